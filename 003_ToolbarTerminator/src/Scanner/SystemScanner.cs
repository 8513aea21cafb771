using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AbSettings;
using TTCommons.Utils;
using ToolbarTerminator.Entities;
using ToolbarTerminator.Entities.Windows;
using ToolbarTerminator.Sources;

namespace ToolbarTerminator.Scanner
{
    /// <summary>
    /// Looks for a definition's Windows parts: processes, services, registry keys and values,
    /// files and folders, Run entries, uninstall entries and DLLs.
    /// </summary>
    class SystemScanner : CrapScanner
    {
        public static readonly string[] RunKeys =
        {
            @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run",
            @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\RunOnce",
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Run",
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce",
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Run",
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\RunOnce"
        };

        private static readonly string[] UninstallKeys =
        {
            @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Uninstall",
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
        };

        protected override void ScanAction()
        {
            foreach (var def in DefinitionSource.Definitions)
            {
                foreach (var name in def.ProcessesToKill ?? new List<string>())
                {
                    var processName = Path.GetFileNameWithoutExtension(name);
                    if (Process.GetProcessesByName(processName).Any())
                        Add(def, new ProcessItem(processName));
                }

                foreach (var name in def.ServicesToKill ?? new List<string>())
                    if (KeyExists(ServiceItem.ServicesKey + @"\" + name))
                        Add(def, new ServiceItem(name));

                foreach (var key in def.RegKeyList ?? new List<string>())
                    if (KeyExists(key))
                        Add(def, new RegistryItem(key, null));

                foreach (var value in def.RegValueList ?? new List<string>())
                {
                    var separator = value.LastIndexOf('\\');
                    if (separator > 0 && ValueExists(value.Substring(0, separator), value.Substring(separator + 1)))
                        Add(def, new RegistryItem(value.Substring(0, separator), value.Substring(separator + 1)));
                }

                var files = (def.FileList ?? new List<string>()).Select(VariableHelper.ReplaceVariables).ToList();
                if (def.AppPath != null)
                    files.Add(def.AppPath);
                foreach (var file in files.Where(f => File.Exists(f) || Directory.Exists(f)))
                    Add(def, new FileItem(file));

                foreach (var name in def.RunRunOnceKeys ?? new List<string>())
                    foreach (var runKey in RunKeys.Where(key => ValueExists(key, name)))
                        Add(def, new RegistryItem(runKey, name));

                foreach (var name in def.UninstallerAppName ?? new List<string>())
                    FindUninstaller(def, name);

                foreach (var dll in (def.DllToUnregister ?? new List<string>()).Select(VariableHelper.ReplaceVariables))
                    if (File.Exists(dll))
                        Add(def, new DllItem(dll));
            }
        }

        private static void FindUninstaller(CrapDefinition def, string appName)
        {
            foreach (var uninstallKey in UninstallKeys)
            {
                using (var key = RegistryHelper.OpenRegKey(uninstallKey))
                {
                    if (key == null)
                        continue;
                    foreach (var subKeyName in key.GetSubKeyNames())
                    {
                        using (var subKey = key.OpenSubKey(subKeyName))
                        {
                            var displayName = subKey?.GetValue("DisplayName") as string;
                            var command = subKey?.GetValue("UninstallString") as string;
                            if (command != null && string.Equals(displayName, appName, StringComparison.OrdinalIgnoreCase))
                                Add(def, new UninstallerItem(uninstallKey + @"\" + subKeyName, command));
                        }
                    }
                }
            }
        }

        private static bool KeyExists(string keyName)
        {
            using (var key = RegistryHelper.OpenRegKey(keyName))
                return key != null;
        }

        private static bool ValueExists(string keyName, string valueName)
        {
            using (var key = RegistryHelper.OpenRegKey(keyName))
                return key?.GetValue(valueName) != null;
        }

        private static void Add(CrapDefinition def, CrapItem item)
        {
            G.log("Found " + item.GetType().Name + " of " + def.Name);
            CrapSource.Instance.AddUnwantedStuff(def, item);
        }
    }
}
