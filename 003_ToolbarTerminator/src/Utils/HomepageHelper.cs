using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AbSettings;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using TTCommons.Utils;

namespace ToolbarTerminator.Utils
{
    /// <summary>
    /// Reads and sets the browsers' homepages: IE's Start Page, Firefox's prefs.js of every
    /// profile and Chrome's Preferences.
    /// </summary>
    public static class HomepageHelper
    {
        private const string IeMainKey = @"Software\Microsoft\Internet Explorer\Main";
        private const string FirefoxHomepagePref = "browser.startup.homepage";
        private static readonly Regex FirefoxPref = new Regex("^user_pref\\(\"([^\"]+)\",\\s*\"?(.*?)\"?\\);\\s*$");

        /// <summary>
        /// The homepage a removal or reset sets: the settings' address, else the language's default.
        /// </summary>
        public static string ConfiguredHomepage
        {
            get
            {
                var setting = G.Sk.GetEntry("HomepageUrl");
                return setting != null ? setting.Value : ToolbarTerminator.Language.Instance.DefaultHomepage;
            }
        }

        public static string GetIeHomepage()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(IeMainKey))
                return key?.GetValue("Start Page") as string ?? "";
        }

        public static bool SetIeHomepage(string url)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(IeMainKey))
                key.SetValue("Start Page", url);
            return true;
        }

        public static string GetFirefoxHomepage()
        {
            return GetFirefoxPreference(name => name == FirefoxHomepagePref);
        }

        /// <summary>
        /// The homepage an extension keeps in its preference named for hpr_ff.
        /// </summary>
        public static string GetFirefoxExtensionHprFf()
        {
            return GetFirefoxPreference(name => name.Contains("hpr_ff"));
        }

        public static string GetFirefoxNewTabUrl()
        {
            return GetFirefoxPreference(name => name == "browser.newtab.url");
        }

        /// <summary>
        /// Sets the homepage in every profile; false when there is none.
        /// </summary>
        public static bool SetFirefoxHomepage(string url)
        {
            var prefFiles = GetFirefoxPrefFiles();
            foreach (var prefs in prefFiles)
            {
                var lines = File.ReadAllLines(prefs).Where(line => !IsPreference(line, FirefoxHomepagePref)).ToList();
                lines.Add("user_pref(\"" + FirefoxHomepagePref + "\", \"" + url + "\");");
                File.WriteAllLines(prefs, lines);
            }
            return prefFiles.Any();
        }

        /// <summary>
        /// Chrome's homepage; null when it is not set.
        /// </summary>
        public static string GetChromeHomePage()
        {
            return (string)ReadChromePreferences()?["homepage"];
        }

        public static List<string> GetChromeStartupPages()
        {
            var pages = ReadChromePreferences()?.SelectToken("session.startup_urls") as JArray;
            return pages == null ? new List<string>() : pages.Select(page => (string)page).ToList();
        }

        public static bool SetChromeHomepage(string url)
        {
            var preferences = ReadChromePreferences();
            if (preferences == null)
                return false;
            preferences["homepage"] = url;
            preferences["homepage_is_newtabpage"] = false;
            File.WriteAllText(BrowserManager.GetChromeBrowserAppDataPath("Preferences"), preferences.ToString());
            return true;
        }

        private static JObject ReadChromePreferences()
        {
            var path = BrowserManager.GetChromeBrowserAppDataPath("Preferences");
            return path != null && File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : null;
        }

        public static List<string> GetFirefoxPrefFiles()
        {
            var profiles = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mozilla", "Firefox", "Profiles");
            if (!Directory.Exists(profiles))
                return new List<string>();
            return Directory.GetDirectories(profiles).Select(profile => Path.Combine(profile, "prefs.js")).Where(File.Exists).ToList();
        }

        /// <summary>
        /// The first matching preference of the profiles; "" when none has it.
        /// </summary>
        private static string GetFirefoxPreference(Func<string, bool> isWanted)
        {
            return GetFirefoxPrefFiles().SelectMany(File.ReadAllLines)
                .Select(line => FirefoxPref.Match(line))
                .Where(match => match.Success && isWanted(match.Groups[1].Value))
                .Select(match => match.Groups[2].Value)
                .FirstOrDefault() ?? "";
        }

        private static bool IsPreference(string line, string name)
        {
            var match = FirefoxPref.Match(line);
            return match.Success && match.Groups[1].Value == name;
        }
    }
}
