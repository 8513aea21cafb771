using System;
using Microsoft.Win32;

namespace TTCommons.Utils
{
    /// <summary>
    /// Registry access by full key path, e.g. HKEY_LOCAL_MACHINE\SOFTWARE\Google.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// The hive named at the start of fullPath (a fresh handle, so closing it leaves
        /// Registry.CurrentUser and the others usable); subKey gets the rest of the path, with
        /// doubled and trailing separators dropped as Windows does.
        /// </summary>
        public static RegistryKey GetRootKey(string fullPath, out string subKey)
        {
            int separator = fullPath.IndexOf('\\');
            string hiveName = separator < 0 ? fullPath : fullPath.Substring(0, separator);
            subKey = separator < 0 ? "" : fullPath.Substring(separator + 1).Replace(@"\\", @"\").TrimEnd('\\');

            RegistryHive hive;
            switch (hiveName.ToUpperInvariant())
            {
                case "HKEY_CURRENT_USER":
                    hive = RegistryHive.CurrentUser;
                    break;
                case "HKEY_LOCAL_MACHINE":
                    hive = RegistryHive.LocalMachine;
                    break;
                case "HKEY_CLASSES_ROOT":
                    hive = RegistryHive.ClassesRoot;
                    break;
                case "HKEY_USERS":
                    hive = RegistryHive.Users;
                    break;
                default:
                    throw new ArgumentException("Unknown registry hive: " + hiveName);
            }
            return RegistryKey.OpenBaseKey(hive, RegistryView.Default);
        }

        /// <summary>
        /// The key at fullPath, or null when it is missing.
        /// </summary>
        public static RegistryKey OpenRegKey(string fullPath, bool writable = false)
        {
            string subKey;
            return GetRootKey(fullPath, out subKey).OpenSubKey(subKey, writable);
        }

        public static void DeleteRegKey(string fullPath)
        {
            string subKey;
            using (var root = GetRootKey(fullPath, out subKey))
                root.DeleteSubKeyTree(subKey, false);
        }
    }
}
