using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IWshRuntimeLibrary;
using TTBackgroundGuard;
using TTBackgroundGuard.Balloons.Models;
using TTCommons;
using ToolbarTerminator.Utils;
using Xunit;

namespace Tests
{
    public class GuardTests : IDisposable
    {
        private readonly Guard _guard = new Guard();
        private readonly List<GenericRevertModel> _found = new List<GenericRevertModel>();

        public GuardTests()
        {
            TestEnvironment.UseProgramSettings();
            _guard.ChangeFound += _found.Add;
        }

        public void Dispose()
        {
            TestEnvironment.Cleanup();
        }

        [Fact]
        public void ChangedHomepageIsNoticedAndRevertedOnceTheBrowserIsClosed()
        {
            TestEnvironment.InstallChrome();
            _guard.Check();
            Assert.Empty(_found);

            HomepageHelper.SetChromeHomepage("http://hijack.example");
            _guard.Check();

            var model = Assert.IsType<HomepageChangedModel>(Assert.Single(_found));
            Assert.Equal(BrowserType.Chrome, model.BrowserType);
            Assert.Equal("http://hijack.example", model.Homepage);

            var chrome = TestEnvironment.StartFakeBrowser("chrome");
            Assert.False(model.RevertIfClosed());
            Assert.Equal("http://hijack.example", HomepageHelper.GetChromeHomePage());
            chrome.Kill();
            chrome.WaitForExit();

            Assert.True(model.RevertIfClosed());
            Assert.Equal("http://start.example", HomepageHelper.GetChromeHomePage());
            _guard.Check();
            Assert.Single(_found);
        }

        [Fact]
        public void AddedSearchPluginAndChangedShortcutAreNoticed()
        {
            var searchPlugins = TestEnvironment.MakeDirectory(TestEnvironment.InstallFirefox(), "searchplugins");
            File.WriteAllText(Path.Combine(searchPlugins, "google.xml"), "<SearchPlugin/>");
            var link = Path.Combine(TestEnvironment.MakeDirectory(TestEnvironment.Desktop), "Google Chrome.lnk");
            File.WriteAllText(link, "Target=chrome.exe\nArguments=\n");
            _guard.Check();

            File.WriteAllText(Path.Combine(searchPlugins, "hijack.xml"), "<SearchPlugin/>");
            var shortcut = new WshShell().CreateShortcut(link);
            shortcut.Arguments = "http://hijack.example";
            shortcut.Save();
            _guard.Check();

            var provider = _found.OfType<SearchProviderAddedModel>().Single();
            Assert.Equal(BrowserType.Firefox, provider.BrowserType);
            Assert.Equal("hijack", provider.SearchProviderName);
            var changed = _found.OfType<ShortcutChangedModel>().Single();
            Assert.Equal(BrowserType.Chrome, changed.BrowserType);
            Assert.Equal("Google Chrome", changed.FileName);
            Assert.Equal("http://hijack.example", changed.Arguments);

            Assert.True(provider.RevertIfClosed());
            Assert.True(changed.RevertIfClosed());
            Assert.Equal(new[] { "google.xml" }, Directory.GetFiles(searchPlugins).Select(Path.GetFileName));
            Assert.Equal("", new WshShell().CreateShortcut(link).Arguments);
            Assert.Contains("Target=chrome.exe", File.ReadAllText(link));
        }
    }
}
