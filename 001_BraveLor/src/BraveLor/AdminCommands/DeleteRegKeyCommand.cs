using System;
using Microsoft.Win32;

namespace BraveLor.AdminCommands
{
    /// <summary>
    /// Deletes a registry key given by its full path (e.g. HKEY_LOCAL_MACHINE\SOFTWARE\...), or only
    /// the value valueName in it when that is not null.
    /// </summary>
    [Serializable]
    public class DeleteRegKeyCommand : AdminCommand
    {
        public DeleteRegKeyCommand(string keyPath, string valueName)
        {
            KeyPath = keyPath;
            ValueName = valueName;
        }

        public string KeyPath { get; set; }

        public string ValueName { get; set; }

        public override object Execute()
        {
            try
            {
                int separator = KeyPath.IndexOf('\\');
                string subKey = KeyPath.Substring(separator + 1);
                RegistryKey root = KeyPath.StartsWith("HKEY_CURRENT_USER", StringComparison.OrdinalIgnoreCase)
                    ? Registry.CurrentUser
                    : KeyPath.StartsWith("HKEY_CLASSES_ROOT", StringComparison.OrdinalIgnoreCase)
                        ? Registry.ClassesRoot
                        : Registry.LocalMachine;

                if (ValueName == null)
                {
                    root.DeleteSubKeyTree(subKey, false);
                    return true;
                }

                using (RegistryKey key = root.OpenSubKey(subKey, true))
                {
                    if (key != null)
                        key.DeleteValue(ValueName, false);
                }
                return true;
            }
            catch (Exception ex)
            {
                AdminService.Log(ex);
                return false;
            }
        }
    }
}
