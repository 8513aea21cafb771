using System;
using System.Collections.Generic;
using System.IO;
using AbStartup.Interfaces;
using TTCommons.Utils;
using ToolbarTerminator.Utils;

namespace ToolbarTerminator.Scanner
{
    /// <summary>
    /// Lists the Run and RunOnce values of the current user and the machine, and the files in the
    /// startup folders.
    /// </summary>
    class AutostartScanner : CrapScanner
    {
        public List<IAutostartEntry> List { get; } = new List<IAutostartEntry>();

        protected override void ScanAction()
        {
            foreach (var runKey in SystemScanner.RunKeys)
            {
                using (var key = RegistryHelper.OpenRegKey(runKey))
                {
                    if (key == null)
                        continue;
                    foreach (var valueName in key.GetValueNames())
                        List.Add(new AutostartEntry(valueName, runKey));
                }
            }

            foreach (var folder in new[] { Environment.SpecialFolder.Startup, Environment.SpecialFolder.CommonStartup })
            {
                var path = Environment.GetFolderPath(folder);
                if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                    continue;
                foreach (var file in Directory.GetFiles(path))
                    List.Add(new AutostartEntry(Path.GetFileName(file), path));
            }
        }
    }
}
