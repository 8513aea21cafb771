// Stand-in for the maker's AbProcessManager library, which is not available: finds and ends the
// browsers' processes.
using System;
using System.Diagnostics;

namespace AbProcessManager
{
    public enum KnownProcess
    {
        NONE,
        FIREFOX,
        CHROME,
        IE
    }

    public static class ProcessChecker
    {
        private static string ProcessName(KnownProcess process)
        {
            switch (process)
            {
                case KnownProcess.FIREFOX:
                    return "firefox";
                case KnownProcess.CHROME:
                    return "chrome";
                case KnownProcess.IE:
                    return "iexplore";
                default:
                    return null;
            }
        }

        public static bool IsActive(KnownProcess process)
        {
            var name = ProcessName(process);
            return name != null && Process.GetProcessesByName(name).Length > 0;
        }

        public static void KillProcess(KnownProcess process)
        {
            var name = ProcessName(process);
            if (name == null)
                return;
            foreach (var running in Process.GetProcessesByName(name))
            {
                try
                {
                    running.Kill();
                    running.WaitForExit(5000);
                }
                catch (InvalidOperationException)
                {
                    // already ended
                }
            }
        }
    }
}
