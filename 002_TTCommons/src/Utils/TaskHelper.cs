using System.Diagnostics;

namespace TTCommons.Utils
{
    /// <summary>
    /// Scheduled tasks through Windows' task scheduler (schtasks.exe).
    /// </summary>
    public static class TaskHelper
    {
        public static bool IsTaskScheduled(string name)
        {
            return RunSchtasks("/Query /TN \"" + name + "\"") == 0;
        }

        public static void DeleteTask(string name)
        {
            RunSchtasks("/Delete /F /TN \"" + name + "\"");
        }

        private static int RunSchtasks(string arguments)
        {
            try
            {
                using (var process = Process.Start(new ProcessStartInfo("schtasks.exe", arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }))
                {
                    process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return process.ExitCode;
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                AbSettings.G.log(ex);
                return -1;
            }
        }
    }
}
