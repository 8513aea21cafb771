using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AbSettings;
using IWshRuntimeLibrary;
using ToolbarTerminator.Entities;
using ToolbarTerminator.Entities.Windows;
using ToolbarTerminator.Sources;

namespace ToolbarTerminator.Scanner
{
    /// <summary>
    /// Finds browser shortcuts whose arguments contain one of a definition's homepage addresses.
    /// </summary>
    public class ShortcutScanner : CrapScanner
    {
        private static readonly Dictionary<string, CrapType> BrowserNames = new Dictionary<string, CrapType>
        {
            { "Internet Explorer", CrapType.Ie },
            { "Firefox", CrapType.Firefox },
            { "Chrome", CrapType.Chrome }
        };

        /// <summary>
        /// The *.lnk files of the browsers on the desktops, in the start menus and in quick launch,
        /// with the browser each one starts (by its name).
        /// </summary>
        public static List<KeyValuePair<string, CrapType>> GetBrowserShortcuts()
        {
            var folders = new[]
            {
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory),
                Environment.GetFolderPath(Environment.SpecialFolder.StartMenu),
                Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Internet Explorer", "Quick Launch")
            };

            var shortcuts = new List<KeyValuePair<string, CrapType>>();
            foreach (var folder in folders.Where(f => !string.IsNullOrEmpty(f) && Directory.Exists(f)).Distinct())
            {
                foreach (var file in Directory.GetFiles(folder, "*.lnk", SearchOption.AllDirectories))
                {
                    var browser = BrowserNames.Where(b => Path.GetFileName(file).IndexOf(b.Key, StringComparison.OrdinalIgnoreCase) >= 0);
                    if (browser.Any())
                        shortcuts.Add(new KeyValuePair<string, CrapType>(file, browser.First().Value));
                }
            }
            return shortcuts;
        }

        protected override void ScanAction()
        {
            var shell = new WshShell();
            var shortcuts = GetBrowserShortcuts()
                .Select(s => new { s.Key, s.Value, shell.CreateShortcut(s.Key).Arguments })
                .ToList();

            foreach (var def in DefinitionSource.Definitions.Where(d => d.HomepageUrls != null))
            {
                foreach (var shortcut in shortcuts.Where(s => def.HomepageUrls.Any(url => s.Arguments.Contains(url))))
                {
                    G.log("Found browser shortcut " + shortcut.Key + " with " + shortcut.Arguments);
                    CrapSource.Instance.AddUnwantedStuff(def, new ShortcutItem(shortcut.Value, shortcut.Key));
                }
            }
        }
    }
}
