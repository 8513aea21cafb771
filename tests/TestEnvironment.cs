using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Shared helpers: the tests run with HOME set to a fresh temporary folder (see README), so
    /// the profiles they make stay there; HKLM keys they create are removed again.
    /// </summary>
    public static class TestEnvironment
    {
        public static string LocalAppData => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        public static string AppData => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public static string MakeDirectory(params string[] parts)
        {
            var path = Path.Combine(parts);
            Directory.CreateDirectory(path);
            return path;
        }

        public static void DeleteKey(RegistryKey root, string path)
        {
            root.DeleteSubKeyTree(path, false);
        }

        /// <summary>
        /// Starts a process named like a browser (a copy of sleep) that stands in for a running one.
        /// </summary>
        public static Process StartFakeBrowser(string name)
        {
            var folder = MakeDirectory(Path.GetTempPath(), "fakebrowser-" + Guid.NewGuid().ToString("N"));
            var exe = Path.Combine(folder, name);
            File.Copy("/bin/sleep", exe);
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            return Process.Start(new ProcessStartInfo(exe, "60") { UseShellExecute = false });
        }
    }
}
