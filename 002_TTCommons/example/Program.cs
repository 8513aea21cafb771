using System;
using TTCommons;
using TTCommons.Utils;

namespace TTCommonsExample
{
    /// <summary>
    /// Lists the installed browsers with version and running state; with a browser name
    /// (Ie, Firefox, Chrome) on the command line it closes that browser first.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length > 0)
            {
                BrowserType toClose;
                if (!Enum.TryParse(args[0], true, out toClose))
                {
                    Console.Error.WriteLine("Unknown browser: " + args[0] + " (Ie, Firefox, Chrome)");
                    return 1;
                }
                Console.WriteLine("Closing " + toClose + ": " + (BrowserManager.CloseBrowser(toClose) ? "closed" : "still running"));
            }

            foreach (var browser in InstallManager.GetInstalledBrowser())
                Console.WriteLine(browser + " " + InstallManager.GetBrowserVersion(browser) +
                                  (InstallManager.IsBrowserActive(browser) ? " running" : " not running"));
            return 0;
        }
    }
}
