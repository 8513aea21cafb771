using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AbSettings;
using IWshRuntimeLibrary;
using Newtonsoft.Json;
using TTBackgroundGuard.Balloons.Models;
using TTCommons;
using TTCommons.Utils;
using ToolbarTerminator.Scanner;
using ToolbarTerminator.Utils;

namespace TTBackgroundGuard
{
    /// <summary>
    /// Compares each installed browser's homepage, IE's search scopes, Firefox's search plugins and
    /// the browser shortcuts' arguments with what it saw last (kept in G.Sk) and reports every
    /// change with the model of its balloon; the model's revert puts back what was seen before.
    /// </summary>
    public class Guard
    {
        private const int Interval = 5000;
        private const string IeSearchScopes = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\SearchScopes";
        private Timer _timer;

        public event Action<GenericRevertModel> ChangeFound;

        public void Start()
        {
            _timer = new Timer(state => Check(), null, 0, Interval);
        }

        public void Check()
        {
            try
            {
                var installed = InstallManager.GetInstalledBrowser();
                foreach (var browser in installed)
                    CheckHomepage(browser);
                if (installed.Contains(BrowserType.Ie))
                    CheckIeSearchScopes();
                if (installed.Contains(BrowserType.Firefox))
                    CheckFirefoxSearchPlugins();
                CheckShortcuts();
            }
            catch (Exception e)
            {
                G.log(e);
            }
        }

        private void CheckHomepage(BrowserType browser)
        {
            var key = "Guard.Homepage." + browser;
            var seen = G.Sk.GetEntry(key)?.Value;
            var current = GetHomepage(browser) ?? "";
            G.Sk.SetEntry(key, current);
            if (seen == null || seen == current)
                return;

            Report(new HomepageChangedModel(browser, current), () =>
            {
                SetHomepage(browser, seen);
                G.Sk.SetEntry(key, seen);
            });
        }

        private void CheckIeSearchScopes()
        {
            List<string> scopes;
            using (var key = RegistryHelper.OpenRegKey(IeSearchScopes))
                scopes = key?.GetSubKeyNames().ToList() ?? new List<string>();

            foreach (var added in NewSince("Guard.SearchScopes", scopes))
            {
                string name;
                using (var key = RegistryHelper.OpenRegKey(IeSearchScopes + @"\" + added))
                    name = key?.GetValue("DisplayName") as string ?? added;
                Report(new SearchProviderAddedModel(BrowserType.Ie, name), () => RegistryHelper.DeleteRegKey(IeSearchScopes + @"\" + added));
            }
        }

        private void CheckFirefoxSearchPlugins()
        {
            var plugins = HomepageHelper.GetFirefoxPrefFiles()
                .Select(prefs => Path.Combine(Path.GetDirectoryName(prefs), "searchplugins"))
                .Where(Directory.Exists)
                .SelectMany(Directory.GetFiles)
                .ToList();

            foreach (var added in NewSince("Guard.SearchPlugins", plugins))
                Report(new SearchProviderAddedModel(BrowserType.Firefox, Path.GetFileNameWithoutExtension(added)), () => System.IO.File.Delete(added));
        }

        private void CheckShortcuts()
        {
            var shell = new WshShell();
            foreach (var shortcut in ShortcutScanner.GetBrowserShortcuts())
            {
                var key = "Guard.Shortcut." + shortcut.Key;
                var seen = G.Sk.GetEntry(key)?.Value;
                var current = shell.CreateShortcut(shortcut.Key).Arguments;
                G.Sk.SetEntry(key, current);
                if (seen == null || seen == current)
                    continue;

                Report(new ShortcutChangedModel((BrowserType)(int)shortcut.Value, shortcut.Key, current), () =>
                {
                    var link = shell.CreateShortcut(shortcut.Key);
                    link.Arguments = seen;
                    link.Save();
                    G.Sk.SetEntry(key, seen);
                });
            }
        }

        /// <summary>
        /// The entries of current that were not there last time; the first time, none.
        /// </summary>
        private static List<string> NewSince(string key, List<string> current)
        {
            var seen = G.Sk.GetEntry(key);
            G.Sk.SetEntry(key, JsonConvert.SerializeObject(current));
            return seen == null ? new List<string>() : current.Except(JsonConvert.DeserializeObject<List<string>>(seen.Value)).ToList();
        }

        private void Report(GenericRevertModel model, Action revert)
        {
            G.log("Change found: " + model.GetType().Name + " (" + model.BrowserType + ")");
            model.Revert = revert;
            ChangeFound?.Invoke(model);
        }

        private static string GetHomepage(BrowserType browser)
        {
            switch (browser)
            {
                case BrowserType.Ie:
                    return HomepageHelper.GetIeHomepage();
                case BrowserType.Firefox:
                    return HomepageHelper.GetFirefoxHomepage();
                default:
                    return HomepageHelper.GetChromeHomePage();
            }
        }

        private static void SetHomepage(BrowserType browser, string url)
        {
            switch (browser)
            {
                case BrowserType.Ie:
                    HomepageHelper.SetIeHomepage(url);
                    break;
                case BrowserType.Firefox:
                    HomepageHelper.SetFirefoxHomepage(url);
                    break;
                default:
                    HomepageHelper.SetChromeHomepage(url);
                    break;
            }
        }
    }
}
