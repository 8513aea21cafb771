using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using BraveLor;
using BraveLor.AdminCommands;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class BraveLorTests
    {
        private const string TestKey = @"SOFTWARE\BraveLorTest";

        [Fact]
        public void ServiceCarriesOutTheProgramsCommands()
        {
            using (TestEnvironment.StartAdminService())
            {
                Assert.True(AdminService.IsRunning);

                var folder = TestEnvironment.MakeDirectory(TestEnvironment.Scratch, "bravelor-" + Guid.NewGuid().ToString("N"), "sub");
                File.WriteAllText(Path.Combine(folder, "file.txt"), "x");
                Assert.Equal(true, AdminHelper.ExecuteCommand(new FileRemoveCommand(Path.GetDirectoryName(folder))));
                Assert.False(Directory.Exists(folder));

                using (var key = Registry.LocalMachine.CreateSubKey(TestKey))
                {
                    key.CreateSubKey("first").Close();
                    key.CreateSubKey("second").Close();
                    key.SetValue("Value", "v");
                    key.Flush();
                }
                var subkeys = (string[])AdminHelper.ExecuteCommand(new RetrieveRegistrySubkeysCommand(TestKey));
                Assert.Equal(new[] { "first", "second" }, subkeys);

                Assert.Equal(true, AdminHelper.ExecuteCommand(new DeleteRegKeyCommand(@"HKEY_LOCAL_MACHINE\" + TestKey, "Value")));
                Assert.Equal(true, AdminHelper.ExecuteCommand(new DeleteRegKeyCommand(@"HKEY_LOCAL_MACHINE\" + TestKey + @"\first", null)));
                Assert.Equal(new[] { "second" }, (string[])AdminHelper.ExecuteCommand(new RetrieveRegistrySubkeysCommand(TestKey)));
            }
            Registry.LocalMachine.DeleteSubKeyTree(TestKey, false);
        }

        [Fact]
        public void WithTheServiceStoppedNothingAnswers()
        {
            Assert.False(AdminService.IsRunning);
            Assert.Null(AdminHelper.ExecuteCommand(new FileRemoveCommand("/nonexistent")));
        }
    }
}
