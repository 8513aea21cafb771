using System;
using System.IO;
using AbProcessManager;
using AbSettings;
using Microsoft.Win32;

namespace TTCommons.Utils
{
    public class BrowserManager
    {
        /// <summary>
        /// Close all open windows of browser_type
        /// </summary>
        /// <param name="type">BrowserType of windows to close</param>
        /// <returns>True if window is closed and wont opened again, false in case of an error or window will be opened again</returns>
        public static bool CloseBrowser(BrowserType type)
        {
            var knownProcess = KnownProcess.NONE;
            switch (type)
            {
                case BrowserType.Firefox:
                    knownProcess = KnownProcess.FIREFOX;
                    break;
                case BrowserType.Chrome:
                    knownProcess = KnownProcess.CHROME;
                    break;
                case BrowserType.Ie:
                    knownProcess = KnownProcess.IE;
                    break;
            }

            if (knownProcess != KnownProcess.NONE)
                ProcessChecker.KillProcess(knownProcess);

            return !ProcessChecker.IsActive(knownProcess);
        }

        public static string GetChromeBrowserInstallPath()
        {
            RegistryKey appPathsKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe") ??
                                      Registry.CurrentUser.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe") ??
                                      Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe") ??
                                      Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe");

            RegistryKey uninstallKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\Google Chrome") ??
                                       Registry.CurrentUser.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Google Chrome") ??
                                       Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\Google Chrome") ??
                                       Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Google Chrome");

            if (uninstallKey == null)
                return appPathsKey != null ? appPathsKey.GetValue("Path")?.ToString() : null;

            object installLocation = uninstallKey.GetValue("InstallLocation");

            if (installLocation == null)
                return appPathsKey != null ? appPathsKey.GetValue("Path")?.ToString() : null;

            // Normalisation
            string returnValue = installLocation.ToString();
            returnValue = returnValue.ToLower().Trim();
            if (returnValue.EndsWith(@"\application"))
                returnValue = returnValue.Substring(0, returnValue.Length - @"\application".Length);
            else if (returnValue.EndsWith(@"\application\"))
                returnValue = returnValue.Substring(0, returnValue.Length - @"\application\".Length);
            if (returnValue.EndsWith(@"\"))
                returnValue = returnValue.Substring(0, returnValue.Length - 1);

            return returnValue;
        }

        public static string GetChromeBrowserAppDataPath(string dir = "")
        {
            const string profilePath = @"Google\Chrome\User Data\";
            string profilePathChrome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), profilePath);
            // check if main directory exists
            if (string.IsNullOrWhiteSpace(profilePathChrome) || !Directory.Exists(profilePathChrome))
                return null;

            if (dir.Equals("Local State", StringComparison.OrdinalIgnoreCase))
            {
                string filePath = Path.Combine(profilePathChrome, dir);

                return !File.Exists(filePath) ? null : filePath;
            }

            string profilePathDefault = Path.Combine(profilePathChrome, "Default");
            // check if directory "Default" exists
            if (Directory.Exists(profilePathDefault))
                return string.IsNullOrEmpty(dir) 
                    ? profilePathDefault 
                    : Path.Combine(profilePathDefault, dir);
            
            // check if directory "Profile" exists
            string profilePathProfile = Path.Combine(profilePathChrome, "Profile");
            if (Directory.Exists(profilePathProfile))
                return string.IsNullOrEmpty(dir) 
                    ? profilePathProfile 
                    : Path.Combine(profilePathProfile, dir);

            // check if directory "Profile 0" exists
            for (int i = 0; i <= 20; i++)
            {
                string numberedProfilePath = Path.Combine(profilePathChrome, "Profile " + i);
                if (Directory.Exists(numberedProfilePath))
                    return string.IsNullOrEmpty(dir) 
                        ? numberedProfilePath 
                        : Path.Combine(numberedProfilePath, dir);
            }

            // check if directory "Profile0" exists
            for (int i = 0; i <= 20; i++)
            {
                string numberedProfilePath = Path.Combine(profilePathChrome, "Profile" + i);
                if (Directory.Exists(numberedProfilePath))
                    return string.IsNullOrEmpty(dir) 
                        ? numberedProfilePath 
                        : Path.Combine(numberedProfilePath, dir);
            }

            // check if directory "Profil 0" exists
            for (int i = 0; i <= 20; i++)
            {
                string numberedProfilePath = Path.Combine(profilePathChrome, "Profil " + i);
                if (Directory.Exists(numberedProfilePath))
                    return string.IsNullOrEmpty(dir) 
                        ? numberedProfilePath 
                        : Path.Combine(numberedProfilePath, dir);
            }

            // check if directory "Profil0" exists
            for (int i = 0; i <= 20; i++)
            {
                string numberedProfilePath = Path.Combine(profilePathChrome, "Profil" + i);
                if (Directory.Exists(numberedProfilePath))
                    return string.IsNullOrEmpty(dir) 
                        ? numberedProfilePath 
                        : Path.Combine(numberedProfilePath, dir);
            }

            G.log("Could not find Google Chrome appdata path.");
            return null;
        }
    }
}
