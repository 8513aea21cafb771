using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using AbSettings;
using BraveLor;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Shared helpers: the tests run with HOME set to a fresh temporary folder (see README), so
    /// the profiles they make stay there; Cleanup removes them and the registry keys the tests
    /// create, HKLM ones included.
    /// </summary>
    public static class TestEnvironment
    {
        public static string LocalAppData => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        public static string AppData => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        public static string ChromeUserData => Path.Combine(LocalAppData, "Google", "Chrome", "User Data");
        public static string FirefoxProfiles => Path.Combine(AppData, "Mozilla", "Firefox", "Profiles");
        public static string Desktop => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        /// <summary>
        /// Folders and files the tests make outside the profiles, inside the temporary HOME.
        /// </summary>
        public static string Scratch => Path.Combine(Environment.GetEnvironmentVariable("HOME"), "scratch");

        private static readonly string[] UserKeys =
        {
            @"Software\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe", @"Software\Google", @"Software\Mozilla",
            @"Software\Microsoft\Internet Explorer", @"Software\Classes\CLSID", @"Software\Microsoft\Windows\CurrentVersion\Run",
            @"Software\Microsoft\Windows\CurrentVersion\RunOnce", @"Software\Microsoft\Windows\CurrentVersion\Uninstall",
            @"Software\ToolbarTerminator", @"Software\BadToolbar"
        };

        private static readonly string[] MachineKeys =
        {
            @"SOFTWARE\Microsoft\Internet Explorer", @"Software\Mozilla", @"SOFTWARE\Google", @"SOFTWARE\BadToolbar"
        };

        /// <summary>
        /// Cleanup deletes the desktop, the browsers' profiles and registry keys under HOME: unless
        /// HOME is a temporary folder, every test fails at its first use of these helpers, before
        /// it makes or deletes anything.
        /// </summary>
        static TestEnvironment()
        {
            var home = Path.GetFullPath(Environment.GetEnvironmentVariable("HOME") ?? "/");
            if (!home.StartsWith(Path.GetFullPath(Path.GetTempPath())))
                throw new InvalidOperationException("HOME (" + home + ") is not under the temporary folder; run the tests as the README says.");
        }

        /// <summary>
        /// What the program sets at start.
        /// </summary>
        public static void UseProgramSettings()
        {
            G.S = ToolbarTerminator.Properties.Settings.Default;
        }

        public static void Cleanup()
        {
            foreach (var folder in new[] { Path.Combine(LocalAppData, "Google"), Path.Combine(AppData, "Mozilla"), Desktop, Path.Combine(LocalAppData, "ToolbarTerminator") })
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            foreach (var key in UserKeys)
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            foreach (var key in MachineKeys)
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
        }

        public static string MakeDirectory(params string[] parts)
        {
            var path = Path.Combine(parts);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Chrome: install path in the registry, a profile with Preferences; returns the profile.
        /// </summary>
        public static string InstallChrome(string version = "120.0.6099.71", string profile = "Default")
        {
            var install = MakeDirectory(Scratch, "chrome-" + Guid.NewGuid().ToString("N"));
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe"))
                key.SetValue("Path", install);
            var profilePath = MakeDirectory(ChromeUserData, profile);
            File.WriteAllText(Path.Combine(profilePath, "Preferences"),
                "{\"extensions\":{\"last_chrome_version\":\"" + version + "\"},\"homepage\":\"http://start.example\"}");
            return profilePath;
        }

        /// <summary>
        /// Firefox: the registry entry and one profile with a prefs.js; returns the profile.
        /// </summary>
        public static string InstallFirefox(string homepage = "http://start.example")
        {
            var profile = MakeDirectory(FirefoxProfiles, "abc.default");
            File.WriteAllText(Path.Combine(profile, "prefs.js"), "user_pref(\"browser.startup.homepage\", \"" + homepage + "\");\n");
            Registry.LocalMachine.CreateSubKey(@"Software\Mozilla\Mozilla Firefox\45.0.2 (x86 en-US)").Close();
            return profile;
        }

        public static void InstallIe()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer"))
                key.SetValue("svcVersion", "11.0.9600.17843");
        }

        /// <summary>
        /// Starts a process named like a browser (a copy of sleep) that stands in for a running one.
        /// </summary>
        public static Process StartFakeBrowser(string name)
        {
            var folder = MakeDirectory(Scratch, "fakebrowser-" + Guid.NewGuid().ToString("N"));
            var exe = Path.Combine(folder, name);
            File.Copy("/bin/sleep", exe);
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            return Process.Start(new ProcessStartInfo(exe, "60") { UseShellExecute = false });
        }

        /// <summary>
        /// Starts the admin service the way the README does; disposing it stops the service.
        /// </summary>
        public static IDisposable StartAdminService()
        {
            var serviceDir = Path.GetDirectoryName(typeof(AdminService).Assembly.Location);
            var lockFile = Path.Combine(MakeDirectory(Scratch), "bravelor-" + Guid.NewGuid().ToString("N") + ".lock");
            Process.Start(new ProcessStartInfo("mono-service", "-l:" + lockFile + " -d:" + serviceDir + " BraveLor.exe") { UseShellExecute = false }).WaitForExit();
            for (int i = 0; i < 50 && !AdminService.IsRunning; i++)
                Thread.Sleep(200);
            return new Stopper(() =>
            {
                Process.Start("kill", File.ReadAllText(lockFile).Trim()).WaitForExit();
                WaitUntil(() => !AdminService.IsRunning);
            });
        }

        public static void WaitUntil(Func<bool> condition, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        private class Stopper : IDisposable
        {
            private readonly Action _stop;

            public Stopper(Action stop)
            {
                _stop = stop;
            }

            public void Dispose()
            {
                _stop();
            }
        }
    }
}
