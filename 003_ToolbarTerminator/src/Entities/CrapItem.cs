using System;
using System.IO;
using AbSettings;
using BraveLor;
using BraveLor.AdminCommands;
using Microsoft.Win32;
using TTCommons.Utils;

namespace ToolbarTerminator.Entities
{
    /// <summary>
    /// One thing found by a scan that can be removed. Items are stored as JSON (with their type
    /// names) for removal upon restart, so each keeps its state in public properties named like its
    /// constructor parameters.
    /// </summary>
    public abstract class CrapItem
    {
        protected CrapItem(CrapType crapType)
        {
            CrapType = crapType;
        }

        public CrapType CrapType { get; private set; }

        /// <summary>
        /// Set when the item could not be removed now and needs a Windows restart.
        /// </summary>
        public bool NeedWindowsRestart { get; set; }

        /// <summary>
        /// True when the item is gone.
        /// </summary>
        public abstract bool Remove();

        /// <summary>
        /// Deletes a file or folder, through the admin service when that fails; what stays (a
        /// locked file) needs a restart.
        /// </summary>
        protected bool DeletePath(string path)
        {
            try
            {
                if (Directory.Exists(path))
                    RemoveHelper.DeleteDirectory(path);
                else if (File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception e)
            {
                G.log(e);
                AdminHelper.ExecuteCommand(new FileRemoveCommand(path));
            }

            NeedWindowsRestart = Directory.Exists(path) || File.Exists(path);
            return !NeedWindowsRestart;
        }

        /// <summary>
        /// Deletes a key (valueName null) or a value given by the key's full path: the current
        /// user's directly, the machine's through the admin service.
        /// </summary>
        protected static bool DeleteRegistry(string keyName, string valueName)
        {
            if (!keyName.StartsWith(Registry.CurrentUser.Name, StringComparison.OrdinalIgnoreCase))
                return Equals(AdminHelper.ExecuteCommand(new DeleteRegKeyCommand(keyName, valueName)), true);

            try
            {
                if (valueName == null)
                    RegistryHelper.DeleteRegKey(keyName);
                else
                    using (var key = RegistryHelper.OpenRegKey(keyName, true))
                        key?.DeleteValue(valueName, false);
                return true;
            }
            catch (Exception e)
            {
                G.log(e);
                return false;
            }
        }
    }
}
