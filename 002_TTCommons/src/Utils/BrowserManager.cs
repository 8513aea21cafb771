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
            var kp = KnownProcess.NONE;
            switch (type)
            {
                case BrowserType.Firefox:
                    kp = KnownProcess.FIREFOX;
                    break;
                case BrowserType.Chrome:
                    kp = KnownProcess.CHROME;
                    break;
                case BrowserType.Ie:
                    kp = KnownProcess.IE;
                    break;
            }

            if (kp != KnownProcess.NONE)
                ProcessChecker.KillProcess(kp);

            return !ProcessChecker.IsActive(kp);
        }

        public static string GetChromeBrowserInstallPath()
        {
            RegistryKey regHlmCurrent = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe") ??
                                        Registry.CurrentUser.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe") ??
                                        Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe") ??
                                        Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe");

            RegistryKey regHklm = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\Google Chrome") ??
                                  Registry.CurrentUser.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Google Chrome") ??
                                  Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\Google Chrome") ??
                                  Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Google Chrome");

            if (regHklm == null)
                return regHlmCurrent != null ? regHlmCurrent.GetValue("Path")?.ToString() : null;

            object installLocation = regHklm.GetValue("InstallLocation");

            if (installLocation == null)
                return regHlmCurrent != null ? regHlmCurrent.GetValue("Path")?.ToString() : null;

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
            string profilePath_2 = Path.Combine(profilePathChrome, "Profile");
            if (Directory.Exists(profilePath_2))
                return string.IsNullOrEmpty(dir) 
                    ? profilePath_2 
                    : Path.Combine(profilePath_2, dir);

            // check if directory "Profile 0" exists
            for (int i = 0; i <= 20; i++)
            {
                string profilePath_3 = Path.Combine(profilePathChrome, "Profile " + i);
                if (Directory.Exists(profilePath_3))
                    return string.IsNullOrEmpty(dir) 
                        ? profilePath_3 
                        : Path.Combine(profilePath_3, dir);
            }

            // check if directory "Profile0" exists
            for (int i = 0; i <= 20; i++)
            {
                string profilePath_4 = Path.Combine(profilePathChrome, "Profile" + i);
                if (Directory.Exists(profilePath_4))
                    return string.IsNullOrEmpty(dir) 
                        ? profilePath_4 
                        : Path.Combine(profilePath_4, dir);
            }

            // check if directory "Profil 0" exists
            for (int i = 0; i <= 20; i++)
            {
                string profilePath_5 = Path.Combine(profilePathChrome, "Profil " + i);
                if (Directory.Exists(profilePath_5))
                    return string.IsNullOrEmpty(dir) 
                        ? profilePath_5 
                        : Path.Combine(profilePath_5, dir);
            }

            // check if directory "Profil0" exists
            for (int i = 0; i <= 20; i++)
            {
                string profilePath_6 = Path.Combine(profilePathChrome, "Profil" + i);
                if (Directory.Exists(profilePath_6))
                    return string.IsNullOrEmpty(dir) 
                        ? profilePath_6 
                        : Path.Combine(profilePath_6, dir);
            }

            G.log("Could not find Google Chrome appdata path.");
            return null;
        }
    }
}
