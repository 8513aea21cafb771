using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using AbSettings;
using Microsoft.Win32;
using ToolbarTerminator;
using ToolbarTerminator.Sources;
using ToolbarTerminator.Utils;
using ToolbarTerminator.Views.ViewModel;
using TTCommons;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What ToolbarTerminator's screens run that names no WPF type: texts, settings, homepage
    /// reset, autostart, restart registration, browser watching and the missing-toolbar report.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        public ProgramTests()
        {
            TestEnvironment.UseProgramSettings();
        }

        public void Dispose()
        {
            G.Language = G.English;
            TestEnvironment.Cleanup();
        }

        [Fact]
        public void SwitchingTheLanguageRefillsTheTexts()
        {
            Assert.Equal("Revert changes!", Language.Instance.RevertChanges);

            G.Language = G.German;

            Assert.Equal("Rückgängig machen!", Language.Instance.RevertChanges);
            Assert.Equal("Ändert die Startseite und leitet Suchanfragen an 22find.com weiter", Language.Instance.GetToolbarDescription("22find Toolbar", "from file"));
            Assert.Equal("from file", Language.Instance.GetToolbarDescription("Unknown Toolbar", "from file"));
            Assert.True(Language.Instance.IsGerman());
            Assert.Equal(C.S.BuyLink_de, Language.Instance.GetBuyLink());
            Assert.Equal("de", G.Sk.GetValue("Language", ""));
        }

        [Fact]
        public void HomepageResetFollowsTheSettings()
        {
            TestEnvironment.InstallChrome();
            TestEnvironment.InstallFirefox();
            var settings = new SettingsViewModel { ResetHomePage = false, HomepageUrl = "http://mine.example" };

            CrapSource.Instance.ResetHomepage();
            Assert.Equal("http://start.example", HomepageHelper.GetChromeHomePage());

            settings.ResetHomePage = true;
            CrapSource.Instance.ResetHomepage();
            Assert.Equal("http://mine.example", HomepageHelper.GetChromeHomePage());
            Assert.Equal("http://mine.example", HomepageHelper.GetFirefoxHomepage());
            Assert.Equal("http://mine.example", HomepageHelper.GetIeHomepage());
            Assert.True(new SettingsViewModel().ResetHomePage);
        }

        [Fact]
        public void AutostartListsEntriesAndRemovesTheCheckedOnes()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                key.SetValue("Wanted", "wanted.exe");
                key.SetValue("Unwanted", "unwanted.exe");
            }
            var model = AutostartModel.Instance;

            model.Scan();
            TestEnvironment.WaitUntil(() => !model.IsScanning);
            Assert.Equal(new[] { "Unwanted", "Wanted" }, model.AutoStartList.Select(e => e.Item.Name).OrderBy(n => n));

            model.AutoStartList.Single(e => e.Item.Name == "Unwanted").Checked = true;
            model.RemoveSelected();
            TestEnvironment.WaitUntil(() => !model.IsRemoving && !model.IsScanning && model.AutoStartList.Count == 1);

            Assert.Equal("Wanted", model.AutoStartList.Single().Item.Name);
            Assert.Equal(new[] { "Wanted" }, Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValueNames());
        }

        [Fact]
        public void RestartRegistrationStartsTheProgramWithTheRemovalArgument()
        {
            RebootHelper.Register();

            var command = (string)Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\RunOnce").GetValue("ToolbarTerminatorRemoveOnReboot");
            Assert.Equal("\"" + typeof(RebootHelper).Assembly.Location + "\" " + RebootHelper.RemoveOnRebootArgument, command);
        }

        [Fact]
        public void ProcessTimerReportsABrowserThatStartsAndCloses()
        {
            TestEnvironment.InstallFirefox();
            var reports = new List<string>();
            var timer = new ProcessTimer(new List<BrowserType> { BrowserType.Firefox, BrowserType.Chrome });
            timer.BrowserChanges += (changes, active, ignored) =>
            {
                lock (reports)
                    reports.Add(string.Join(",", changes.Select(c => c.BrowserType + " " + c.BrowserChangeType)) + " active:" + string.Join(",", active) + " ignored:" + string.Join(",", ignored));
            };
            timer.Start();
            try
            {
                var firefox = TestEnvironment.StartFakeBrowser("firefox");
                TestEnvironment.WaitUntil(() => timer.FirefoxActive);
                firefox.Kill();
                TestEnvironment.WaitUntil(() => !timer.FirefoxActive);
            }
            finally
            {
                timer.Stop();
            }

            lock (reports)
                Assert.Equal(new[] { "Firefox Started active:Firefox ignored:Chrome", "Firefox Closed active: ignored:Chrome" }, reports);
        }

        [Fact]
        public void MissingToolbarReportIsPostedToTheApiAddress()
        {
            var folder = TestEnvironment.MakeDirectory(TestEnvironment.Scratch, "vendor-" + Guid.NewGuid().ToString("N"));
            var port = new Random().Next(20000, 40000);
            C.S["AbApiUrl"] = "http://127.0.0.1:" + port + "/api/";
            var server = Process.Start(new ProcessStartInfo("mono", "VendorServer.exe " + port + " " + folder) { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                server.StandardOutput.ReadLine();
                var model = new MissingToolbarViewModel { Email = "me@mail.example" };
                var sendData = typeof(MissingToolbarViewModel).GetMethod("SendData", BindingFlags.Instance | BindingFlags.NonPublic);

                Assert.True((bool)sendData.Invoke(model, new object[] { model.Email, "ZW5jcnlwdGVk", "iv" }));

                var report = File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "reports")).Single());
                Assert.Equal("em=me@mail.example\nencrypted=true\nmessage=ZW5jcnlwdGVk\n", report);
            }
            finally
            {
                server.Kill();
            }
        }
    }
}
