using System;
using System.IO;
using AbSettings;
using AbStartup.Interfaces;
using BraveLor;
using BraveLor.AdminCommands;
using Microsoft.Win32;
using TTCommons.Utils;

namespace ToolbarTerminator.Utils
{
    /// <summary>
    /// A Run value (Location is the key's full path) or a file in a startup folder.
    /// </summary>
    public class AutostartEntry : IAutostartEntry
    {
        public AutostartEntry(string name, string location)
        {
            Name = name;
            Location = location;
        }

        public string Name { get; private set; }

        public string Location { get; private set; }
    }

    public static class AutostartHelper
    {
        /// <summary>
        /// Deletes the Run value or the startup file: the current user's directly, the machine's
        /// through the admin service when that fails.
        /// </summary>
        public static void Remove(IAutostartEntry entry)
        {
            try
            {
                if (entry.Location.StartsWith("HKEY_", StringComparison.OrdinalIgnoreCase))
                {
                    if (!entry.Location.StartsWith(Registry.CurrentUser.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        AdminHelper.ExecuteCommand(new DeleteRegKeyCommand(entry.Location, entry.Name));
                        return;
                    }
                    using (var key = RegistryHelper.OpenRegKey(entry.Location, true))
                        key?.DeleteValue(entry.Name, false);
                    return;
                }

                var path = Path.Combine(entry.Location, entry.Name);
                try
                {
                    File.Delete(path);
                }
                catch (UnauthorizedAccessException)
                {
                    AdminHelper.ExecuteCommand(new FileRemoveCommand(path));
                }
            }
            catch (Exception e)
            {
                G.log(e);
            }
        }
    }
}
