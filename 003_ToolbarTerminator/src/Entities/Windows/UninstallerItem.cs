using System.Diagnostics;
using AbSettings;

namespace ToolbarTerminator.Entities.Windows
{
    /// <summary>
    /// A program's uninstall entry; removal runs its uninstall command.
    /// </summary>
    public class UninstallerItem : CrapItem
    {
        public UninstallerItem(string keyName, string uninstallString)
            : base(CrapType.System)
        {
            KeyName = keyName;
            UninstallString = uninstallString;
        }

        public string KeyName { get; set; }

        public string UninstallString { get; set; }

        public override bool Remove()
        {
            try
            {
                using (var process = Process.Start(new ProcessStartInfo("cmd.exe", "/c \"" + UninstallString + "\"")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true
                }))
                {
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                G.log(e);
                return false;
            }
        }
    }
}
