using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using TTCommons;
using TTCommons.Utils;
using Xunit;

namespace Tests
{
    public class TTCommonsTests : IDisposable
    {
        private static string ChromeUserData => TestEnvironment.ChromeUserData;
        private static string FirefoxProfiles => TestEnvironment.FirefoxProfiles;

        public void Dispose()
        {
            TestEnvironment.Cleanup();
        }

        [Fact]
        public void InstalledBrowsersVersionsAndRunningState()
        {
            Assert.Empty(InstallManager.GetInstalledBrowser());

            TestEnvironment.InstallChrome();
            TestEnvironment.InstallFirefox();
            TestEnvironment.InstallIe();

            Assert.Equal(new[] { BrowserType.Ie, BrowserType.Firefox, BrowserType.Chrome }, InstallManager.GetInstalledBrowser().ToArray());
            Assert.Equal("11.0", InstallManager.GetBrowserVersion(BrowserType.Ie));
            Assert.Equal("45.0.2", InstallManager.GetBrowserVersion(BrowserType.Firefox));
            Assert.Equal("120.0.6099.71", InstallManager.GetBrowserVersion(BrowserType.Chrome));

            Assert.False(InstallManager.IsBrowserActive(BrowserType.Chrome));
            var chrome = TestEnvironment.StartFakeBrowser("chrome");
            try
            {
                Assert.True(InstallManager.IsBrowserActive(BrowserType.Chrome));
                Assert.False(InstallManager.IsBrowserActive(BrowserType.Firefox));
            }
            finally
            {
                if (!chrome.HasExited) chrome.Kill();
            }
        }

        [Fact]
        public void CloseBrowserEndsItsProcesses()
        {
            var firefox = TestEnvironment.StartFakeBrowser("firefox");
            Assert.True(BrowserManager.CloseBrowser(BrowserType.Firefox));
            Assert.True(firefox.WaitForExit(5000));
        }

        [Fact]
        public void EncryptedTextDecryptsWithTheSameKeyDerivation()
        {
            var cipherText = CryptoHelper.Encrypt("report text ä", "secret");

            var derive = new Rfc2898DeriveBytes("secret", new byte[13]);
            var key = derive.GetBytes(32);
            var iv = derive.GetBytes(16);
            using (var aes = Rijndael.Create())
            using (var decryptor = aes.CreateDecryptor(key, iv))
            {
                var data = Convert.FromBase64String(cipherText);
                var plain = decryptor.TransformFinalBlock(data, 0, data.Length);
                Assert.Equal("report text ä", Encoding.UTF8.GetString(plain));
            }
        }

        [Fact]
        public void PostSubmitterSendsTheFormFields()
        {
            var listener = new HttpListener();
            var port = new Random().Next(20000, 40000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var server = Task.Run(() =>
            {
                var context = listener.GetContext();
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var answer = Encoding.UTF8.GetBytes("got " + context.Request.HttpMethod + " " + body);
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            });

            var submitter = new TtPostSubmitter { Url = "http://127.0.0.1:" + port + "/report.php", Type = TtPostSubmitter.PostTypeEnum.Post };
            submitter.PostItems.Add("em", "a@b.example");
            submitter.PostItems.Add("message", "x y&z");
            var result = submitter.Post();
            server.Wait();
            listener.Stop();

            Assert.Equal("got POST em=a%40b.example&message=x+y%26z", result);
        }

        [Fact]
        public void VersionStringsAreSplitIntoNumbers()
        {
            Assert.Equal(new[] { 34, 0, 1847, 116 }, InstallManager.GetBrowserVersionAsIntArray("34.0.1847.116"));
            Assert.Equal(new[] { 45, 0, 86 }, InstallManager.GetBrowserVersionAsIntArray("45.0 (x86 en-US)"));
            Assert.Empty(InstallManager.GetBrowserVersionAsIntArray(null));
            Assert.Empty(InstallManager.GetBrowserVersionAsIntArray("99999999999.1"));
        }

        [Fact]
        public void MinimumVersionComparison()
        {
            TestEnvironment.InstallChrome("34.0.1847.116");

            Assert.True(InstallManager.IsMinChromeVersionInstalled(true, 33, 5));
            Assert.True(InstallManager.IsMinChromeVersionInstalled(true, 34, 0, 1847));
            Assert.False(InstallManager.IsMinChromeVersionInstalled(true, 34, 1));
            Assert.False(InstallManager.IsMinChromeVersionInstalled(true, 34, 0, 1847, 116, 1));
            Assert.True(InstallManager.IsMinChromeVersionInstalled(false, 34, 0));
            Assert.False(InstallManager.IsMinChromeVersionInstalled(false, 33));
            Assert.True(InstallManager.IsMinBrowserVersionInstalled(BrowserType.Chrome, true, 30));
        }

        [Fact]
        public void ChromeProfileFolderSearchOrder()
        {
            Assert.Null(BrowserManager.GetChromeBrowserAppDataPath());

            TestEnvironment.MakeDirectory(ChromeUserData, "Profil0");
            Assert.EndsWith("Profil0", BrowserManager.GetChromeBrowserAppDataPath());
            TestEnvironment.MakeDirectory(ChromeUserData, "Profile 3");
            Assert.EndsWith("Profile 3", BrowserManager.GetChromeBrowserAppDataPath());
            TestEnvironment.MakeDirectory(ChromeUserData, "Profile");
            Assert.EndsWith("Profile", BrowserManager.GetChromeBrowserAppDataPath());
            TestEnvironment.MakeDirectory(ChromeUserData, "Default");
            Assert.EndsWith(@"User Data\Default/Preferences", BrowserManager.GetChromeBrowserAppDataPath("Preferences"));

            Assert.Null(BrowserManager.GetChromeBrowserAppDataPath("Local State"));
            File.WriteAllText(Path.Combine(ChromeUserData, "Local State"), "{}");
            Assert.EndsWith(@"User Data\Local State", BrowserManager.GetChromeBrowserAppDataPath("Local State"));
        }

        [Fact]
        public void MissingRegistryKeysMeanNotInstalled()
        {
            Assert.False(InstallManager.IsIeBrowserInstalled());
            Assert.Null(InstallManager.GetBrowserVersion(BrowserType.Ie));
            Assert.Null(RegistryHelper.OpenRegKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer"));

            // a Firefox profile without the registry entry, and an IE key without a version
            TestEnvironment.MakeDirectory(FirefoxProfiles, "abc.default");
            Assert.False(InstallManager.IsFirefoxBrowserInstalled());
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer").Close();
            Assert.False(InstallManager.IsIeBrowserInstalled());

            // Chrome's profile without an install path
            Directory.CreateDirectory(Path.Combine(ChromeUserData, "Default"));
            Assert.False(InstallManager.IsChromeBrowserInstalled());
        }
    }
}
