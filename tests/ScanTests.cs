using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AbSettings;
using Microsoft.Win32;
using Newtonsoft.Json;
using ToolbarTerminator.Entities;
using ToolbarTerminator.Entities.Chrome;
using ToolbarTerminator.Entities.Firefox;
using ToolbarTerminator.Entities.IE;
using ToolbarTerminator.Entities.Windows;
using ToolbarTerminator.Sources;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Scan and removal through CrapSource with definitions written into the definitions file and
    /// a toolbar planted in every place the scanners look.
    /// </summary>
    public class ScanTests : IDisposable
    {
        private const string ChromeId = "abcdefghijklmnopabcdefghijklmnop";
        private const string IeId = "{AAAAAAAA-2222-3333-4444-BBBBBBBBBBBB}";
        private readonly string _folder = TestEnvironment.MakeDirectory(TestEnvironment.Scratch, "bad-" + Guid.NewGuid().ToString("N"));
        private Process _process;

        public ScanTests()
        {
            TestEnvironment.UseProgramSettings();
        }

        public void Dispose()
        {
            if (_process != null && !_process.HasExited) _process.Kill();
            DefinitionSource.ResetIgnoredDefinitions();
            TestEnvironment.Cleanup();
        }

        private static void WriteDefinitions(params object[] definitions)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(G.U.UserFilePath));
            File.WriteAllText(G.U.UserFilePath, JsonConvert.SerializeObject(new { InfoVersion = 1, UnwantedStuffDefinitions = definitions }));
            DefinitionSource.Reload();
        }

        private static Dictionary<CrapDefinition, CrapListItem> ScanNow()
        {
            CrapSource.Instance.Scan();
            TestEnvironment.WaitUntil(() => !CrapSource.Instance.IsScanning);
            return CrapSource.Instance.List;
        }

        /// <summary>
        /// One definition with every field, and its toolbar in every place.
        /// </summary>
        private void PlantToolbar()
        {
            WriteDefinitions(new
            {
                Name = "Bad Toolbar",
                Description = "Changes everything",
                ChromeId = new[] { ChromeId },
                FirefoxId = new[] { "bad@toolbar", "badfolder@toolbar" },
                IEId = new[] { IeId },
                SearchProviderName = new[] { "Bad Search" },
                HomepageUrls = new[] { "bad.example", "www.bad.example" },
                ProcessesToKill = new[] { "badproc.exe" },
                RegKeysToRemove = new[] { @"HKEY_CURRENT_USER\Software\BadToolbar\Key" },
                RegValuesToRemove = new[] { @"HKEY_CURRENT_USER\Software\BadToolbar\Values\Setting" },
                FilesToRemove = new[] { Path.Combine(_folder, "bad.dat"), Path.Combine(_folder, "data") },
                AppPath = Path.Combine(_folder, "app"),
                RunRunOnceKeys = new[] { "BadRun" },
                UninstallerAppName = new[] { "Bad Toolbar" }
            }, new { Name = "Nothing Here" });

            var chromeProfile = TestEnvironment.InstallChrome();
            TestEnvironment.MakeDirectory(chromeProfile, "Extensions", ChromeId);
            Registry.CurrentUser.CreateSubKey(@"Software\Google\Chrome\Extensions\" + ChromeId).Close();
            File.WriteAllText(Path.Combine(chromeProfile, "Preferences"),
                "{\"extensions\":{\"last_chrome_version\":\"120.0\"},\"homepage\":\"http://www.bad.example/?q\"}");

            var firefoxProfile = TestEnvironment.InstallFirefox("http://www.bad.example/home");
            File.WriteAllText(Path.Combine(TestEnvironment.MakeDirectory(firefoxProfile, "extensions"), "bad@toolbar.xpi"), "xpi");
            TestEnvironment.MakeDirectory(firefoxProfile, "extensions", "badfolder@toolbar");
            File.WriteAllText(Path.Combine(TestEnvironment.MakeDirectory(firefoxProfile, "searchplugins"), "bad.xml"),
                "<SearchPlugin><os:ShortName>Bad Search</os:ShortName></SearchPlugin>");
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Mozilla\Firefox\Extensions"))
                key.SetValue("bad@toolbar", "/somewhere");

            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\SearchScopes\{bad}"))
                key.SetValue("DisplayName", "bad search");
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main"))
                key.SetValue("Start Page", "http://bad.example");
            Registry.CurrentUser.CreateSubKey(@"Software\Classes\CLSID\" + IeId).Close();

            _process = TestEnvironment.StartFakeBrowser("badproc");
            Registry.CurrentUser.CreateSubKey(@"Software\BadToolbar\Key").Close();
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\BadToolbar\Values"))
                key.SetValue("Setting", "1");
            File.WriteAllText(Path.Combine(_folder, "bad.dat"), "x");
            TestEnvironment.MakeDirectory(_folder, "data", "more");
            TestEnvironment.MakeDirectory(_folder, "app");
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                key.SetValue("BadRun", "bad.exe");
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\BadToolbar"))
            {
                key.SetValue("DisplayName", "Bad Toolbar");
                key.SetValue("UninstallString", "true");
            }

            File.WriteAllText(Path.Combine(TestEnvironment.MakeDirectory(TestEnvironment.Desktop), "Mozilla Firefox.lnk"), "Arguments=http://bad.example/start\n");
            File.WriteAllText(Path.Combine(TestEnvironment.Desktop, "Google Chrome.lnk"), "Arguments=--incognito\n");
        }

        /// <summary>
        /// Windows runs uninstall commands through cmd.exe; here a cmd.exe on the PATH hands them to sh.
        /// </summary>
        private void UseCmdShim()
        {
            var shim = Path.Combine(_folder, "cmd.exe");
            File.WriteAllText(shim, "#!/bin/sh\nshift\nexec sh -c \"$*\"\n");
            Process.Start("chmod", "+x " + shim).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", _folder + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        [Fact]
        public void ScanFindsEveryKindOfItemGroupedByDefinition()
        {
            PlantToolbar();

            var list = ScanNow();

            var entry = Assert.Single(list);
            Assert.Equal("Bad Toolbar", entry.Key.Name);
            var found = entry.Value;
            Assert.True(found.MatchChrome && found.MatchFirefox && found.MatchInternetExplorer && found.MatchSystem);
            var counts = found.GetUnwantedStuff().GroupBy(i => i.GetType().Name).ToDictionary(g => g.Key, g => g.Count());
            Assert.Equal(new Dictionary<string, int>
            {
                { "ChromeHomepage", 1 }, { "UnwantedChromePlugin", 2 },
                { "FirefoxHomepage", 1 }, { "FirefoxXpiPlugin", 1 }, { "FirefoxPluginFolder", 1 }, { "FirefoxSearchProvider", 1 }, { "FirefoxRegPlugin", 1 },
                { "IEHomepage", 1 }, { "IESearchProvider", 1 }, { "IEExtension", 1 },
                { "ProcessItem", 1 }, { "RegistryItem", 3 }, { "FileItem", 3 }, { "UninstallerItem", 1 }, { "ShortcutItem", 1 }
            }.OrderBy(c => c.Key), counts.OrderBy(c => c.Key));
            Assert.Equal(CrapType.Firefox, found.GetUnwantedStuff().OfType<ShortcutItem>().Single().CrapType);
        }

        [Fact]
        public void RemovingEachItemDeletesWhatTheScanFound()
        {
            PlantToolbar();
            var items = ScanNow().Single().Value.GetUnwantedStuff();
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\BadToolbar\Values"))
                key.SetValue("Kept", "1");
            var uninstalled = Path.Combine(_folder, "uninstalled");
            items.OfType<UninstallerItem>().Single().UninstallString = "touch " + uninstalled;
            UseCmdShim();

            using (TestEnvironment.StartAdminService())
                Assert.All(items, item => Assert.True(item.Remove(), item.GetType().Name));

            Assert.True(_process.WaitForExit(5000));
            Assert.True(File.Exists(uninstalled));
            Assert.False(File.Exists(Path.Combine(_folder, "bad.dat")) || Directory.Exists(Path.Combine(_folder, "data")) || Directory.Exists(Path.Combine(_folder, "app")));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\BadToolbar\Key"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\BadToolbar\Values").GetValue("Setting"));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(@"Software\BadToolbar\Values").GetValue("Kept"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValue("BadRun"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Google\Chrome\Extensions\" + ChromeId));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Mozilla\Firefox\Extensions").GetValue("bad@toolbar"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\SearchScopes\{bad}"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Classes\CLSID\" + IeId));
            Assert.Equal("https://www.google.com", ToolbarTerminator.Utils.HomepageHelper.GetIeHomepage());
            Assert.Equal("https://www.google.com", ToolbarTerminator.Utils.HomepageHelper.GetFirefoxHomepage());
            Assert.Equal("https://www.google.com", ToolbarTerminator.Utils.HomepageHelper.GetChromeHomePage());
            Assert.Equal("Arguments=", File.ReadAllText(Path.Combine(TestEnvironment.Desktop, "Mozilla Firefox.lnk")).Trim());

            // the rescan finds only the uninstall entry, which a real uninstaller deletes
            Assert.Equal(new[] { "UninstallerItem" }, ScanNow().Single().Value.GetUnwantedStuff().Select(i => i.GetType().Name));
        }

        [Fact]
        public void MachineWideItemsAreRemovedThroughTheAdminService()
        {
            var file = Path.Combine(_folder, "locked.dll");
            File.WriteAllText(file, "x");
            Process.Start("chattr", "+i \"" + file + "\"").WaitForExit();
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\BadToolbar\Machine"))
                key.Flush();
            try
            {
                using (TestEnvironment.StartAdminService())
                {
                    var machineKey = new RegistryItem(@"HKEY_LOCAL_MACHINE\SOFTWARE\BadToolbar\Machine", null);
                    Assert.True(machineKey.Remove());
                    Assert.False(machineKey.NeedWindowsRestart);

                    var locked = new FileItem(file);
                    Assert.False(locked.Remove());
                    Assert.True(locked.NeedWindowsRestart);
                }
                Assert.False(new RegistryItem(@"HKEY_LOCAL_MACHINE\SOFTWARE\BadToolbar\Other", null).Remove());
            }
            finally
            {
                Process.Start("chattr", "-i \"" + file + "\"").WaitForExit();
            }
        }

        [Fact]
        public void IgnoredDefinitionIsSkippedUntilTheReset()
        {
            WriteDefinitions(new { Name = "Bad Toolbar", RegKeysToRemove = new[] { @"HKEY_CURRENT_USER\Software\BadToolbar\Key" } });
            Registry.CurrentUser.CreateSubKey(@"Software\BadToolbar\Key").Close();
            var def = ScanNow().Single().Key;

            DefinitionSource.IgnoreDefinition(def);
            CrapSource.Instance.RemoveUnwantedStuff(def);
            Assert.Empty(CrapSource.Instance.List);
            Assert.Empty(ScanNow());
            DefinitionSource.Reload();
            Assert.Empty(ScanNow());

            Assert.True(DefinitionSource.ResetIgnoredDefinitions());
            Assert.Equal("Bad Toolbar", ScanNow().Single().Key.Name);
            Assert.False(DefinitionSource.ResetIgnoredDefinitions());
        }

        [Fact]
        public void DefinitionsWithoutFieldsFindNothingAndAFailingScannerStillCompletes()
        {
            WriteDefinitions(new { Name = "Only A Name" }, new { Description = "no name" }, new { Name = "Odd", FilesToRemove = "not a list" });
            Assert.Equal(new[] { "Only A Name", "Odd" }, DefinitionSource.Definitions.Select(d => d.Name));
            Assert.Null(DefinitionSource.Definitions[1].FileList);
            TestEnvironment.InstallChrome();
            TestEnvironment.InstallFirefox();
            Assert.Empty(ScanNow());

            // unreadable Chrome preferences make the Chrome scanner fail
            File.WriteAllText(Path.Combine(TestEnvironment.ChromeUserData, "Default", "Preferences"), "{ broken");
            Assert.Empty(ScanNow());
        }

        [Fact]
        public void ItemsQueuedForTheRestartKeepTheirState()
        {
            var items = new List<CrapItem>
            {
                new UnwantedChromePlugin("abc"), new FirefoxRegPlugin(@"HKEY_CURRENT_USER\Software\Mozilla", "x@y"),
                new FirefoxSearchProvider { SearchProviderXml = "/p/s.xml" }, new IEExtension("{id}"), new ShortcutItem(CrapType.Chrome, "/d/c.lnk"),
                new FirefoxXpiPlugin("/x.xpi"), new FileItem("/f") { NeedWindowsRestart = true }
            };
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };

            var restored = JsonConvert.DeserializeObject<List<CrapItem>>(JsonConvert.SerializeObject(items, settings), settings);

            Assert.Equal(JsonConvert.SerializeObject(items, settings), JsonConvert.SerializeObject(restored, settings));
            Assert.Equal(CrapType.Chrome, restored[4].CrapType);
            Assert.True(restored[6].NeedWindowsRestart);
            Assert.Equal(CrapType.Firefox, restored[5].CrapType);
        }
    }
}
