/*
 * Looks for Firefox leftovers named by each loaded definition, but only when Firefox is installed.
 * ScanAction first reads the homepage, an extension homepage value and the new-tab URL into
 * fields. For each definition it checks those values for URL fragments, then walks every profile
 * folder under the roaming Mozilla\Firefox\Profiles folder plus the browser folder of the Program
 * Files (x86) install. In each folder, CheckFolder sends the searchplugins folder to
 * FindSearchProvider and the extensions folder to FindPlugins. FindPluginsByRegistry then looks
 * for extension ids as registry value names. Every hit goes to
 * CrapSource.Instance.AddUnwantedStuff with its definition.
 */
using System.IO;
using Microsoft.Win32;
using ToolbarTerminator.Entities;
using ToolbarTerminator.Entities.Firefox;
using ToolbarTerminator.Sources;
using ToolbarTerminator.Utils;

namespace ToolbarTerminator.Scanner
{
    class FirefoxScanner : CrapScanner
    {
        private string _url;
        private string _hprFf;
        private string _newTabUrl;

        protected override void ScanAction()
        {
            if (!TTCommons.Utils.InstallManager.IsFirefoxBrowserInstalled())
                return;

            _url = HomepageHelper.GetFirefoxHomepage();
            _hprFf = HomepageHelper.GetFirefoxExtensionHprFf();
            _newTabUrl = HomepageHelper.GetFirefoxNewTabUrl();

            var defs = DefinitionSource.Definitions;

            foreach (var def in defs)
            {
                FindHomepageUrls(def);

                // Paths are rebuilt and folders re-listed for each definition, so every profile is
                // scanned once per definition.
                var applicationDataPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Mozilla", "Firefox", "Profiles");
                var appData = new DirectoryInfo(applicationDataPath);

                if (appData.Exists)
                {
                    foreach (var folder in appData.GetDirectories())
                        CheckFolder(folder, def);
                }

                var programFilesPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86), "Mozilla Firefox", "browser");
                var programFiles = new DirectoryInfo(programFilesPath);

                if (programFiles.Exists)
                    CheckFolder(programFiles, def);

                FindPluginsByRegistry(def);
            }
        }

        private void FindHomepageUrls(CrapDefinition def)
        {
            if (def.HomepageUrls == null)
                return;

            foreach (var homepageUrl in def.HomepageUrls)
            {
                // FindHomepageUrls calls Contains on all three fields, so it relies on ScanAction
                // having set them. A fragment counts when it appears case-sensitively in any of
                // them, and the break adds at most one FirefoxHomepage per definition.
                if (!_url.Contains(homepageUrl) && !_hprFf.Contains(homepageUrl) && !_newTabUrl.Contains(homepageUrl))
                    continue;

                CrapSource.Instance.AddUnwantedStuff(def, new FirefoxHomepage());

                break;
            }
        }

        private static void CheckFolder(DirectoryInfo folder, CrapDefinition def)
        {
            // The name has no wildcards, so only a child folder with exactly that name matches;
            // only the first result is used.
            var searchPlugins = folder.GetDirectories("searchplugins");
            if (searchPlugins.Length > 0)
                FindSearchProvider(def, searchPlugins[0]);

            var extensions = folder.GetDirectories("extensions");
            if (extensions.Length > 0)
                FindPlugins(def, extensions[0]);
        }

        private static void FindPluginsByRegistry(CrapDefinition def)
        {
            if (def.FirefoxPluginId == null)
                return;

            var extensionKeys = new[] // 32 / 64 bit handling
            {
                @"HKEY_CURRENT_USER\Software\Mozilla\Firefox\Extensions",
                @"HKEY_LOCAL_MACHINE\Software\Mozilla\Firefox\Extensions",
                @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Mozilla\Firefox\Extensions"
            };

            foreach (var extensionKey in extensionKeys)
            {
                var key = TTCommons.Utils.RegistryHelper.OpenRegKey(extensionKey, false);
                if (key == null)
                    continue;

                // Ids are value names on the key itself, not subkeys; key.Name supplies the full
                // key path stored with the id.
                foreach (var pluginId in def.FirefoxPluginId)
                {
                    if (key.GetValue(pluginId) != null)
                    {
                        AbSettings.G.log("Found Reg Key: " + key.Name + "\\" + pluginId);

                        var regPlugin = new FirefoxRegPlugin(key.Name, pluginId);
                        CrapSource.Instance.AddUnwantedStuff(def, regPlugin);
                    }
                }

                key.Close();
            }
        }

        private static void FindPlugins(CrapDefinition def, DirectoryInfo dir)
        {
            if (def.FirefoxPluginId == null)
                return;

            foreach (var pluginId in def.FirefoxPluginId)
            {
                // Each id becomes a file and folder search pattern, so blank ids are skipped.
                // Wildcard characters in an id would act as wildcards.
                if (string.IsNullOrWhiteSpace(pluginId))
                    continue;

                // Matches a packed extension file named <id>.xpi; the GetDirectories call below
                // matches an unpacked folder named after the id.
                var xpis = dir.GetFiles(pluginId + ".xpi");

                foreach (var xpi in xpis)
                {
                    AbSettings.G.log("Found Firefox Plugin .xpi: " + xpi.FullName);

                    var plugin = new FirefoxXpiPlugin(xpi.FullName);
                    CrapSource.Instance.AddUnwantedStuff(def, plugin);
                }

                var pluginFolders = dir.GetDirectories(pluginId);
                foreach (var pluginFolder in pluginFolders)
                {
                    AbSettings.G.log("Found Firefox Plugin Folder: " + pluginFolder.FullName);

                    var plugin = new FirefoxPluginFolder(pluginFolder.FullName);
                    CrapSource.Instance.AddUnwantedStuff(def, plugin);
                }
            }
        }

        private static void FindSearchProvider(CrapDefinition def, DirectoryInfo dir)
        {
            if (def.SearchProviderName == null)
                return;

            foreach (var searchProviderName in def.SearchProviderName)
            {
                // The folder is listed and each file read in full once per provider name.
                var files = dir.GetFiles();

                foreach (var file in files)
                {
                    var content = File.ReadAllText(file.FullName);
                    // For the name "Foo", a file containing <ShortName>Foo</ShortName> matches.
                    // Each matching file is added as its own provider.
                    if (!content.Contains("ShortName>" + searchProviderName + "</"))
                        continue;

                    AbSettings.G.log("Found Firefox Search Provider \"" + searchProviderName + "\"");

                    var provider = new FirefoxSearchProvider
                    {
                        SearchProviderXml = file.FullName
                    };
                    CrapSource.Instance.AddUnwantedStuff(def, provider);
                }
            }
        }
    }
}
