/*
 * Looks for Chrome leftovers named by each loaded definition, but only when Chrome is installed.
 * It checks the homepage for any of the definition's URL fragments. It also looks for extension
 * ids as folder names in the Default profile's Extensions folder and as subkey names under three
 * Chrome Extensions registry keys. ScanAction reads the homepage once into the url field and
 * reuses it for every definition, so FindHomepageUrls relies on ScanAction having set it first.
 * Every hit is passed with its definition to CrapSource.Instance.AddUnwantedStuff.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using ToolbarTerminator.Entities;
using ToolbarTerminator.Entities.Chrome;
using ToolbarTerminator.Sources;

namespace ToolbarTerminator.Scanner
{
    class ChromeScanner : CrapScanner
    {
        /// <summary>
        /// Homepage read once per scan; when it is null, no homepage check is made for any
        /// definition.
        /// </summary>
        private string url;

        protected override void ScanAction()
        {
            if (!TTCommons.Utils.InstallManager.IsChromeBrowserInstalled())
                return;

            url = Utils.HomepageHelper.GetChromeHomePage();

            // Only the Default profile is searched; other profiles under User Data are not looked
            // at.
            var profilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Google\\Chrome\\User Data\\Default";
            var defs = DefinitionSource.Definitions;

            foreach (var def in defs)
            {
                if (url != null)
                    FindHomepageUrls(def);

                // Definitions without Chrome extension ids skip both plugin searches. An id
                // present in both the profile and the registry is reported once from each place.
                if (def.ChromePluginId != null)
                {
                    FindPluginsByFileSystem(profilePath, def);
                    FindPluginsByRegistry(def);
                }
            }
        }

        private void FindHomepageUrls(CrapDefinition def)
        {
            if (def.HomepageUrls == null)
                return;

            foreach (var homepageUrl in def.HomepageUrls)
            {
                // Case-sensitive substring test against the whole homepage; the break below
                // reports at most one homepage per definition.
                if (!url.Contains(homepageUrl))
                    continue;

                AbSettings.G.log("Found Chrome Homepage: " + url);

                CrapSource.Instance.AddUnwantedStuff(def, new ChromeHomepage());
                break;
            }

        }

        private static void FindPluginsByRegistry(CrapDefinition def)
        {
            // Each key is searched on its own, so the same id under two of these keys is reported
            // twice.
            var extensionKeys = new[] // 32 / 64 bit handling
            {
                @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Google\Chrome\Extensions", 
                @"HKEY_LOCAL_MACHINE\SOFTWARE\Google\Chrome\Extensions", 
                @"HKEY_CURRENT_USER\SOFTWARE\Google\Chrome\Extensions"
            };

            foreach (var extensionKey in extensionKeys)
            {
                var key = TTCommons.Utils.RegistryHelper.OpenRegKey(extensionKey, false);
                if (key == null)
                    continue;

                // Extension ids are the subkey names, compared to the definition's ids ignoring
                // case.
                var regKeys = key.GetSubKeyNames();

                foreach (var regKey in regKeys)
                {
                    foreach (var pluginId in def.ChromePluginId)
                    {
                        if (!string.Equals(regKey, pluginId, StringComparison.OrdinalIgnoreCase))
                            continue;

                        AbSettings.G.log("Found Chrome Plugin in registry: " + pluginId);

                        var unwantedChromePlugin = new UnwantedChromePlugin(pluginId);
                        CrapSource.Instance.AddUnwantedStuff(def, unwantedChromePlugin);
                    }
                }

                key.Close();
            }
        }

        private static void FindPluginsByFileSystem(string profilePath, CrapDefinition def)
        {
            // Each extension lives in a folder named by its id, so only top-level folder names are
            // compared.
            var extensionsPath = profilePath + "\\Extensions";
            var extensionsFolder = new DirectoryInfo(extensionsPath);

            if (!extensionsFolder.Exists)
                return;

            var directories = extensionsFolder.GetDirectories();
            foreach (var directory in directories)
            {
                foreach (var pluginId in def.ChromePluginId)
                {
                    if (!string.Equals(directory.Name, pluginId, StringComparison.OrdinalIgnoreCase))
                        continue;

                    AbSettings.G.log("Found Chrome File-Plugin: " + pluginId);

                    var unwantedChromePlugin = new UnwantedChromePlugin(pluginId);
                    CrapSource.Instance.AddUnwantedStuff(def, unwantedChromePlugin);
                }
            }
        }
    }
}
