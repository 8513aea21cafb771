/*
 * Removes one Chrome extension, identified by its id, from the local machine. It first deletes its
 * folders under the default Chrome profile's Extensions directory, then its keys under the native
 * and Wow6432Node HKLM Chrome paths and under HKCU. A folder that cannot be deleted in-process is
 * handed to an AdminHelper command.
 */
using System;
using System.IO;
using BraveLor;
using BraveLor.AdminCommands;
using AbSettings;
using TTCommons.Utils;

namespace ToolbarTerminator.Entities.Chrome
{
    class UnwantedChromePlugin : CrapItem
    {
        public UnwantedChromePlugin(string pluginId)
            : base(CrapType.Chrome)
        {
            PluginId = pluginId;
        }

        public string PluginId { get; set; }

        /// <summary>
        /// Returns whatever RemoveRegistrySettings returns, which is always true, so false never
        /// comes from here even when a folder could not be deleted.
        /// </summary>
        public override bool Remove()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Google\Chrome\User Data\Default\Extensions";

            var extensionsFolder = new DirectoryInfo(path);
            if (extensionsFolder.Exists)
            {
                G.log("Looking for " + PluginId + " Directory...");
                // PluginId is passed as the GetDirectories search pattern, so only folders whose
                // name matches it are visited; with no match the loop does nothing.
                foreach (DirectoryInfo pluginDirectory in extensionsFolder.GetDirectories(PluginId))
                {
                    try
                    {
                        G.log("Deleting " + PluginId + " Directory...");
                        RemoveHelper.DeleteDirectory(pluginDirectory.FullName);
                    }
                    catch (Exception)
                    {
                        // Any exception from the direct delete falls back to a FileRemoveCommand
                        // for the same folder, run through AdminHelper.
                        AdminHelper.ExecuteCommand(new FileRemoveCommand(pluginDirectory.FullName));
                    }
                }
            }
            return RemoveRegistrySettings();
        }


        private bool RemoveRegistrySettings()
        {
            string[] registryPaths = new[]{
                "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Google\\Chrome\\Extensions",
                "HKEY_LOCAL_MACHINE\\SOFTWARE\\Google\\Chrome\\Extensions"};

            foreach (string registryPath in registryPaths)
            {
                // The HKLM keys are deleted through AdminHelper commands, while the HKCU key below
                // is deleted directly with RegistryHelper.
                AdminHelper.ExecuteCommand(new DeleteRegKeyCommand(registryPath + @"\" + PluginId, null));
            }

            RegistryHelper.DeleteRegKey(@"HKEY_CURRENT_USER\Software\Google\Chrome\Extensions\" + PluginId);

            return true;
        }
    }
}
