using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;

namespace ToolbarTerminator.Utils
{
    /// <summary>
    /// Runs the program once more after the next Windows start, to remove what was locked.
    /// </summary>
    public static class RebootHelper
    {
        public const string RemoveOnRebootArgument = "/removeonreboot";
        private const string RunOnceKey = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";
        private const string EntryName = "ToolbarTerminatorRemoveOnReboot";

        /// <summary>
        /// A RunOnce entry that starts the program with the removal-upon-restart argument.
        /// </summary>
        public static void Register()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(RunOnceKey))
                key.SetValue(EntryName, "\"" + Assembly.GetExecutingAssembly().Location + "\" " + RemoveOnRebootArgument);
        }

        /// <summary>
        /// Registers the run again after a pass that failed (RunOnce entries are used up).
        /// </summary>
        public static void AddRuntime()
        {
            Register();
        }

        public static void Restart(bool force)
        {
            Process.Start(new ProcessStartInfo("shutdown.exe", "/r /t 0" + (force ? " /f" : "")) { CreateNoWindow = true, UseShellExecute = false });
        }
    }
}
