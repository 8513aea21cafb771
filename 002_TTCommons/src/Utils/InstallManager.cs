using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using AbProcessManager;
using AbSettings;
using Microsoft.Win32;
using TTCommons.Utils.SettingHelpers;

namespace TTCommons.Utils
{
    public class InstallManager
    {
        private static readonly ChromeSettings ChromeSettings = new ChromeSettings();

        /// <summary>
        /// returns true when browser is installed and active, otherwise false.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsBrowserActive(BrowserType type)
        {
            if (!IsBrowserInstalled(type))
                return false;

            switch (type)
            {
                case BrowserType.Firefox:
                    return ProcessChecker.IsActive(KnownProcess.FIREFOX);
                case BrowserType.Chrome:
                    return ProcessChecker.IsActive(KnownProcess.CHROME);
                case BrowserType.Ie:
                    return ProcessChecker.IsActive(KnownProcess.IE);
                default:
                    throw new ArgumentException("Wrong Browsertype!");
            }
        }

        /// <summary>
        /// Returns all installed browsers
        /// </summary>
        /// <returns></returns>
        public static List<BrowserType> GetInstalledBrowser()
        {
            List<BrowserType> list = new List<BrowserType>();
            foreach (BrowserType browserType in Enum.GetValues(typeof (BrowserType)))
            {
                if(IsBrowserInstalled(browserType))
                    list.Add(browserType);
            }
            return list;
        } 

        /// <summary>
        /// returns true when Firefox or IE or Chrome Browser is installed
        /// </summary>
        public static bool IsBrowserInstalled(BrowserType type)
        {
            switch (type)
            {
                case BrowserType.Firefox:
                    return IsFirefoxBrowserInstalled();
                case BrowserType.Chrome:
                    return IsChromeBrowserInstalled();
                case BrowserType.Ie:
                    return IsIeBrowserInstalled();
                default:
                    throw new Exception("Wrong Browsertype submitted (" + type + ").");
            }
        }

        /// <summary>
        /// Checks if chrome is installed and up to date with the given version numbers
        /// </summary>
        /// <param name="installedVersionMayBeGreater">true when a chrome version with a greater number is acceptable</param>
        /// <param name="versionNumberParts">sub version numbers</param>
        /// <returns>true if wanted chrome version is installed</returns>
        public static bool IsMinChromeVersionInstalled(bool installedVersionMayBeGreater, params int[] versionNumberParts)
        {
            //Check if browser is installed at all
            string browserVersion = GetChromeBrowserVersion();
            int[] installedVersion = GetBrowserVersionAsIntArray(browserVersion);

            //check if installed version is of same depth
            if (installedVersion.Length < versionNumberParts.Length)
                return false;
            
            //Loop all version sub numbers
            for (int i = 0; i < versionNumberParts.Length; i++)
            {
                //Exist greater versions also acceptable
                if (installedVersionMayBeGreater)
                {
                    //If the requested part is bigger then the installed we don't have to proceed anymore because the requested version is not installed
                    if (installedVersion[i] < versionNumberParts[i])
                        return false;
                    //If the requested part is smaller then the installed we don't have to proceed anymore because the requested version must be installed
                    if (installedVersion[i] > versionNumberParts[i])
                        return true;
                }
                else if (installedVersion[i] != versionNumberParts[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Splits a version string in all sub version numbers
        /// </summary>
        /// <param name="version">version string</param>
        /// <returns>Array that consists all sub version numbers</returns>
        public static int[] GetBrowserVersionAsIntArray(string version)
        {
            try
            {
                if (string.IsNullOrEmpty(version))
                    return new int[] { };

                var versionStrings = Regex.Split(version, @"[^0-9]+");
                var integerList = new List<int>();

                foreach (var versionString in versionStrings)
                {
                    if(!string.IsNullOrEmpty(versionString))
                        integerList.Add(int.Parse(versionString));
                }

                return integerList.ToArray();
            }
            catch
            {
                return new int[] { };
            }
        }

        /// <summary>
        /// Checks major version of a string  e.g 3.6 major version 3
        /// </summary>
        /// <param name="keyName">Complete version string</param>
        /// <param name="majorVersionNumber">Major version number that shold be checked for</param>
        /// <param name="allowGreaterVersionNumbers">Are higher versions acceptable</param>
        /// <returns>True if major version over all matches</returns>
        private static bool CheckMatchesMajorVersion(string keyName, int majorVersionNumber, bool allowGreaterVersionNumbers)
        {
            //Null or empty is no category
            if (string.IsNullOrEmpty(keyName))
            {
                G.log("Firefox Check: keyName is null or empty");
                return false;
            }

            //This is no version
            if (!keyName.Contains("."))
            {
                G.log("Firefox Check: keyName contains no '.'");
                return false;
            }

            string[] splitString = keyName.Split(new[] { '.' });

            if (splitString.Length == 0)
            {
                G.log("Firefox Check: splitString.Length is 0");
                return false;
            }

            try
            {
                int installedVersion = int.Parse(splitString[0]);

                if (allowGreaterVersionNumbers)
                    return installedVersion >= majorVersionNumber;

                return installedVersion == majorVersionNumber;
            }
            catch (Exception ex)
            {
                G.log("Firefox Check: Can't parse " + splitString[0] + " to Int32");
                G.log(ex);
                return false;
            }
        }

        /// <summary>
        /// Checks if at least 1 chrome profile has been present
        /// </summary>
        /// <returns>True if chrome is installed</returns>
        public static bool IsChromeBrowserInstalled()
        {
            G.log("Checking Chrome installation");
            //If we can find chrome install path it should be installed
            try
            {
                string chromeInstallationPath = BrowserManager.GetChromeBrowserInstallPath();
                if (string.IsNullOrWhiteSpace(chromeInstallationPath) || !Directory.Exists(chromeInstallationPath))
                {
                    G.log("No Chrome installation found. #1");
                    return false;
                }
            }
            catch (Exception e)
            {
                G.log("No Chrome installation found. #1");
                G.log(e);
            }

            //Else look at the profile directory
            string chromeAppDataPath = BrowserManager.GetChromeBrowserAppDataPath();

            if (!Directory.Exists(chromeAppDataPath))
            {
                G.log("No Chrome installation found. #2");
                return false;
            }

            bool accessWithoutException;
            FileStream stream = null;
            try
            {
                stream = File.OpenWrite(chromeAppDataPath + "\\Local State");
                accessWithoutException = true;
            }
            catch (Exception e)
            {
                G.log("No Chrome installation found. #3");
                G.log(e);
                accessWithoutException = false;
            }
            finally
            {
                try
                {
                    if (stream != null)
                        stream.Close();
                }
                catch (Exception e)
                {
                    G.log("No Chrome installation found. #4");
                    G.log(e);
                }
            }

            if (!accessWithoutException)
            {
                G.log("No Chrome installation found. #6");
                return false;
            }

            string version = GetBrowserVersion(BrowserType.Chrome);
            if (string.IsNullOrEmpty(version))
            {
                G.log("No Chrome installation found. #7");
            }
            return !string.IsNullOrEmpty(version);
        }


        /// <summary>
        /// Checks if at least 1 firefox profile has been present
        /// </summary>
        /// <returns>True if firefox is installed</returns>
        public static bool IsFirefoxBrowserInstalled()
        {
            G.log("Checking Firefox installation");
            try
            {
                string applicationFirefoxProfiles = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Mozilla\Firefox\Profiles";
                bool firefoxProfileFound = Directory.Exists(applicationFirefoxProfiles);

                if (firefoxProfileFound)
                {
                    try
                    {
                        string[] profiles = Directory.GetDirectories(applicationFirefoxProfiles);
                        //One profile has been found, don't stop
                        firefoxProfileFound = profiles.Length > 0;
                    }
                    catch
                    {
                        G.log("No Firefox installation found. #1");
                        firefoxProfileFound = false;
                    }
                }

                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Mozilla\Mozilla Firefox") ??
                                     Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Mozilla\Mozilla Firefox");

                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.OpenSubKey(@"Software\Mozilla\Mozilla Firefox") ??
                             Registry.CurrentUser.OpenSubKey(@"Software\Wow6432Node\Mozilla\Mozilla Firefox");
                }

                if (regKey == null)
                {
                    G.log("No Firefox installation found. #2");
                    return false;
                }

                string[] names = regKey.GetSubKeyNames();
                foreach (var keyName in names)
                {
                    if (CheckMatchesMajorVersion(keyName, 3, true))
                    {
                        //Exist so check for profiles
                        return firefoxProfileFound;
                    }
                }

                G.log("No Firefox installation found. #3");
                return false;
            }
            catch (Exception e)
            {
                G.log("No Firefox installation found. #4");
                G.log(e);
                return false;
            }
        }


        /// <summary>
        /// Checks if IE is at least version 8.0, it is impossible to install lesser versions 
        /// in Windows 7 IE8 is default 
        /// </summary>
        /// <returns></returns>
        public static bool IsIeBrowserInstalled()
        {
            G.log("Checking IE installation");
            try
            {
                RegistryKey regKeyIe = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer");

                if (regKeyIe != null)
                {
                    return IsMinBrowserVersionInstalled(BrowserType.Ie, true, new[] { 8 });
                }
                G.log("No IE installation found. #1");
                return false;
            }
            catch (Exception e)
            {
                G.log("No IE installation found. #2");
                G.log(e);
                return false;
            }
        }
        
        /// <summary>
        /// Checks if browser is installed and up to date with the given version numbers
        /// </summary>
        /// <param name="type">Browser for check</param>
        /// <param name="installedVersionMayBeGreater">true when a chrome version with a greater number is acceptable</param>
        /// <param name="versionNumberParts">sub version numbers</param>
        /// <returns>true if wanted browser version is installed</returns>
        public static bool IsMinBrowserVersionInstalled(BrowserType type, bool installedVersionMayBeGreater, params int[] versionNumberParts)
        {
            //Check if browser is installed at all
            string browserVersion = GetBrowserVersion(type) ?? "";
            int[] installedVersion = GetBrowserVersionAsIntArray(browserVersion);

            //check if installed version is of same depth
            if (installedVersion.Length < versionNumberParts.Length)
                return false;

            //Loop all version sub numbers
            for (int i = 0; i < versionNumberParts.Length; i++)
            {
                //Exist greater versions also acceptable
                if (installedVersionMayBeGreater)
                {
                    //If the requested part is bigger then the installed we don't have to proceed anymore because the requested version is not installed
                    if (installedVersion[i] < versionNumberParts[i])
                        return false;
                    //If the requested part is smaller then the installed we don't have to proceed anymore because the requested version must be installed
                    if (installedVersion[i] > versionNumberParts[i])
                        return true;
                }
                else if (installedVersion[i] != versionNumberParts[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns located browser version e.g "34.0.1847.116"
        /// </summary>
        /// <param name="type">Browser version to detect</param>
        /// <returns>Version string</returns>
        public static string GetBrowserVersion(BrowserType type)
        {
            switch (type)
            {
                    case BrowserType.Firefox:
                    return GetFirefoxBrowserVersion();
                    case BrowserType.Chrome:
                    return GetChromeBrowserVersion();
                    case BrowserType.Ie:
                    return GetIeBrowserVersion();
                default:
                    throw new Exception("Wrong Browsertype submitted (" + type + "). #5");
            }
        }

        private static string GetChromeBrowserVersion()
        {
            return ChromeSettings.GetSetting("extensions.last_chrome_version");
        }

        private static string GetFirefoxBrowserVersion()
        {
            //Registry wiki https://developer.mozilla.org/en-US/docs/Mozilla/Thunderbird_and_other_Mozilla_application_registry_keys

            string fireFoxInstalledVersion = null;

            try
            {
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Mozilla\Mozilla Firefox") ??
                                     Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Mozilla\Mozilla Firefox");

                if (regKey != null)
                {
                    string[] names = regKey.GetSubKeyNames();
                    string highestFirefoxCategoryString = "";
                    int highestFirefoxCategory = 0;

                    foreach (var keyName in names)
                    {
                        if (string.IsNullOrEmpty(keyName))
                            continue;

                        try
                        {
                            int firefoxCategoryVersion = int.Parse(keyName.Substring(0, 2));

                            if (firefoxCategoryVersion <= highestFirefoxCategory) continue;

                            highestFirefoxCategory = firefoxCategoryVersion;
                            highestFirefoxCategoryString = keyName;
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }

                    //Version has been found update
                    fireFoxInstalledVersion = string.IsNullOrEmpty(highestFirefoxCategoryString) ? null : highestFirefoxCategoryString.Substring(0, 6);
                }
            }
            catch
            {
                return fireFoxInstalledVersion;
            }
            return fireFoxInstalledVersion;
        }

        private static string GetIeBrowserVersion()
        {
            string ieInstalledVersion = null;
            try
            {
                RegistryKey regKeyIe = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer");

                if (regKeyIe != null)
                {
                    object svcVersion = regKeyIe.GetValue("svcVersion");
                    if (svcVersion != null)
                    {
                        ieInstalledVersion = svcVersion.ToString();
                    }
                    else
                    {
                        object version = regKeyIe.GetValue("Version");
                        ieInstalledVersion = version.ToString();
                    }
                }
            }
            catch
            {
                
            }
            if (!string.IsNullOrEmpty(ieInstalledVersion))
            {
                int dot3 = ieInstalledVersion.IndexOf('.', 3);
                if (dot3 >= 0)
                {
                    ieInstalledVersion = ieInstalledVersion.Substring(0, dot3);
                }
            }

            return ieInstalledVersion;
        }
    }
}
