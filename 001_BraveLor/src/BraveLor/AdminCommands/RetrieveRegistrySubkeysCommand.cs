using System;
using Microsoft.Win32;

namespace BraveLor.AdminCommands
{
    /// <summary>
    /// Lists the subkeys of an HKEY_LOCAL_MACHINE key (path relative to it); null when the key is
    /// missing.
    /// </summary>
    [Serializable]
    public class RetrieveRegistrySubkeysCommand : AdminCommand
    {
        public RetrieveRegistrySubkeysCommand(string path)
        {
            Path = path;
        }

        public string Path { get; set; }

        public override object Execute()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Path))
            {
                return key == null ? null : key.GetSubKeyNames();
            }
        }
    }
}
