/*
 * Scans the Internet Explorer homepage and the registry for the entries described by each
 * CrapDefinition. Every hit is reported to CrapSource.Instance as an IE-specific CrapItem.
 * ScanAction reads the homepage once, then checks each definition for search providers and
 * homepage URLs. When the definition has IEPluginId values, it also checks CLSID class
 * registrations, extension and Browser Helper Object subkeys, and toolbar values. The CLSID subkey
 * names are gathered once per scan into static fields shared by all definitions and cleared when
 * the scan ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using BraveLor;
using BraveLor.AdminCommands;
using AbSettings;

using Microsoft.Win32;

using TTCommons.Utils;
using ToolbarTerminator.Entities;
using ToolbarTerminator.Entities.IE;
using ToolbarTerminator.Sources;
using ToolbarTerminator.Utils;

namespace ToolbarTerminator.Scanner
{
    class IeScanner : CrapScanner
    {
        /// <summary>
        /// Homepage read at the start of ScanAction; FindHomepageUrls depends on it being set
        /// before the loop.
        /// </summary>
        private string _url;

        /// <summary>
        /// Holds the non-empty CLSID name arrays from HKCU and HKLM; it is rebuilt together with
        /// the two arrays below, and ResetCrapLists does not clear it.
        /// </summary>
        public static List<string[]> SubKeyNamesList;
        public static string[] CurrentUserClsidSubKeyList;
        public static string[] LocalMachineClsidSubKeyList;
        protected override void ScanAction()
        {
            _url = HomepageHelper.GetIeHomepage();

            var definitions = DefinitionSource.Definitions;
            // The administrator check only feeds this log line; scanning continues the same way
            // either way.
            G.log(IsAnAdministrator() ? "User has administrator privileges. " : "User doesn't have administrator privileges. ");

            foreach (var def in definitions)
            {
                FindSearchProvider(def);
                FindHomepageUrls(def);
                if (def.IEPluginId != null)
                {
                    FindClassRegistration(def);
                    FindSubKeys(def);
                    FindValues(def);
                }
            }
            // Clearing the cached CLSID arrays makes the next scan read the registry again instead
            // of reusing this scan's names.
            ResetCrapLists();
        }

        private void ResetCrapLists()
        {
            CurrentUserClsidSubKeyList = null;
            LocalMachineClsidSubKeyList = null;
        }


        /// <summary>
        /// A definition with several matching URLs still gets one IEHomepage item, because the loop
        /// returns on the first match.
        /// </summary>
        private void FindHomepageUrls(CrapDefinition def)
        {
            if (def.HomepageUrls == null)
                return;

            foreach (string url in def.HomepageUrls)
            {
                // Case-sensitive substring test: a definition entry that appears anywhere inside
                // the homepage string counts, but a difference in letter case does not.
                if (_url.Contains(url))
                {
                    var ieHomepage = new IEHomepage();
                    CrapSource.Instance.AddUnwantedStuff(def, ieHomepage);
                    return;
                }
            }
        }

        private static void FindClassRegistration(CrapDefinition def)
        {
            // The cache is built only while both arrays are null, which is the state after
            // ResetCrapLists; if both reads come back null, the next definition builds it again.
            if (CurrentUserClsidSubKeyList == null && LocalMachineClsidSubKeyList == null)
            {
                // Registry.CurrentUser.Name supplies the HKEY_CURRENT_USER prefix so GetRootKey
                // can split the path into root key and subkey; the HKLM path has no hive prefix
                // because it goes to the admin command instead.
                string currentUserClsidPath = Registry.CurrentUser.Name + @"\Software\Classes\CLSID";
                string localMachineClsidPath = @"Software\Classes\CLSID";
                string subKey;
                RegistryKey currentUserRootKey = RegistryHelper.GetRootKey(currentUserClsidPath, out subKey);
                RegistryKey currentUserClsidRegKey = currentUserRootKey.OpenSubKey(subKey);
                // the key can be missing or exist but be empty
                if (currentUserClsidRegKey != null && currentUserClsidRegKey.SubKeyCount > 0)
                {
                    try
                    {
                        CurrentUserClsidSubKeyList = currentUserClsidRegKey.GetSubKeyNames();
                    }
                    catch (Exception e)
                    {
                        G.log("Exception in line CurrentUserClsidSubKeyList = currentUserClsidRegKey.GetSubKeyNames(); " + e.ToString());
                    }
                }

                currentUserClsidRegKey?.Close();
                currentUserRootKey.Close();

                var getSubkeysCommand = new RetrieveRegistrySubkeysCommand(localMachineClsidPath);
                // HKLM CLSID names are read through an AdminHelper command rather than opened
                // here; the result is cast to string[], so a null result leaves this array null.
                LocalMachineClsidSubKeyList = (string[])AdminHelper.ExecuteCommand(getSubkeysCommand);

                // Only non-empty arrays are added, so the matching loop below never walks a null
                // or empty array.
                SubKeyNamesList = new List<string[]>();

                if (CurrentUserClsidSubKeyList != null && CurrentUserClsidSubKeyList.Any())
                {
                    SubKeyNamesList.Add(CurrentUserClsidSubKeyList);

                    G.log("Number of Subkeys HKCU: " + CurrentUserClsidSubKeyList.Length);
                }
                if (LocalMachineClsidSubKeyList != null && LocalMachineClsidSubKeyList.Any())
                {
                    SubKeyNamesList.Add(LocalMachineClsidSubKeyList);
                    G.log("Number of Subkeys HKLM: " + LocalMachineClsidSubKeyList.Length);
                }
            }

            try
            {
                // Every CLSID name is compared with every plugin id, ignoring letter case, so an
                // id present under both HKCU and HKLM adds two IEExtension items.
                foreach (string[] subKeyNames in SubKeyNamesList)
                {
                    foreach (string subKeyName in subKeyNames)
                    {
                        foreach (string id in def.IEPluginId)
                        {
                            if (string.Equals(subKeyName, id, StringComparison.OrdinalIgnoreCase))
                            {
                                G.log("Found IE Class Registration: " + def.Name);

                                var ieExtension = new IEExtension(subKeyName);

                                CrapSource.Instance.AddUnwantedStuff(def, ieExtension);
                            }
                        }
                    }
                }
            }
            catch (IOException)
            {
                // An IOException raised during matching is logged and ends matching for this
                // definition; items added before it stay.
                G.log("Error while trying to execute pluginKey.GetSubKeyNames()");
            }
        }

        /// <summary>
        /// Looks for plugin ids as subkey names under the IE Extensions and Browser Helper Objects
        /// keys, in both the Wow6432Node and the native HKLM view.
        /// </summary>
        private static void FindSubKeys(CrapDefinition def)
        {
            // Wow6432Node if exists - additional x86 keys
            string[] subkeyRegPaths = new[]
                                        {
                                            @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Internet Explorer\Extensions",
                                            @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects",
                                            @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer\Extensions",
                                            @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects"
                                        };


            foreach (string subkeyRegistryPath in subkeyRegPaths)
            {
                string registryPath;

                // OpenSubKey returns null when the key is absent, and that case is skipped by the
                // check below.
                RegistryKey key = RegistryHelper.GetRootKey(subkeyRegistryPath, out registryPath).OpenSubKey(registryPath);

                if (key != null)
                {
                    string[] subkeyNames = key.GetSubKeyNames();

                    foreach (string subkeyName in subkeyNames)
                    {
                        foreach (string id in def.IEPluginId)
                        {
                            if (string.Equals(subkeyName, id, StringComparison.OrdinalIgnoreCase))
                            {
                                G.log("Found IE Plugin: " + key.Name + @"\" + subkeyName);

                                var ieExtension = new IEExtension(subkeyName);

                                CrapSource.Instance.AddUnwantedStuff(def, ieExtension);
                            }
                        }
                    }

                    key.Close();
                }
            }
        }

        /// <summary>
        /// Same matching as FindSubKeys, but against the value names of the IE Toolbar key rather
        /// than its subkeys.
        /// </summary>
        private static void FindValues(CrapDefinition def)
        {
            // Wow6432Node if exists - additional x86 keys
            string[] subkeyRegPaths = new[]
                                        {
                                            @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Internet Explorer\Toolbar",
                                            @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer\Toolbar"
                                        };


            foreach (string subkeyRegistryPath in subkeyRegPaths)
            {
                string registryPath;

                RegistryKey key = RegistryHelper.GetRootKey(subkeyRegistryPath, out registryPath).OpenSubKey(registryPath);
                if (key != null)
                {
                    string[] realValueNames = key.GetValueNames();

                    foreach (string valueName in realValueNames)
                    {
                        foreach (string id in def.IEPluginId)
                        {
                            if (string.Equals(valueName, id, StringComparison.OrdinalIgnoreCase))
                            {
                                G.log("Found IE Toolbar: " + key.Name + @"\" + valueName);
                                var ieExtension = new IEExtension(valueName);
                                CrapSource.Instance.AddUnwantedStuff(def, ieExtension);
                            }
                        }
                    }

                    key.Close();
                }
            }
        }

        /// <summary>
        /// Checks the SearchScopes key in HKCU and HKLM, each in native and Wow6432Node form; a
        /// missing key opens as null and FindSearchScopeInKey returns at once.
        /// </summary>
        private static void FindSearchProvider(CrapDefinition def)
        {
            if (def.SearchProviderName != null)
            {
                RegistryKey rootKeyCurrentUser = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\SearchScopes\");
                FindSearchScopeInKey(def, rootKeyCurrentUser);
                rootKeyCurrentUser?.Close();

                RegistryKey rootKeyLocalMachine = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer\SearchScopes\");
                FindSearchScopeInKey(def, rootKeyLocalMachine);
                rootKeyLocalMachine?.Close();

                RegistryKey rootKeyCurrentUserWow6432 = Registry.CurrentUser.OpenSubKey(@"Software\Wow6432Node\Microsoft\Internet Explorer\SearchScopes\");
                FindSearchScopeInKey(def, rootKeyCurrentUserWow6432);
                rootKeyCurrentUserWow6432?.Close();

                RegistryKey rootKeyLocalMachineWow6432 = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Internet Explorer\SearchScopes\");
                FindSearchScopeInKey(def, rootKeyLocalMachineWow6432);
                rootKeyLocalMachineWow6432?.Close();
            }
        }
        /// <summary>
        /// For each sought name, walks every search scope subkey and compares its DisplayName
        /// ignoring letter case. A match records the scope key's full path in an IESearchProvider.
        /// For example, a sought name of Foo Search matches a scope whose DisplayName is foo
        /// search.
        /// </summary>
        private static void FindSearchScopeInKey(CrapDefinition def, RegistryKey searchKey)
        {
            if (searchKey == null)
                return;

            foreach (string soughtSearchProviderName in def.SearchProviderName)
            {
                // The subkey list is read again for each sought name, so with three sought names
                // every scope key is opened three times.
                string[] subKeys = searchKey.GetSubKeyNames();

                foreach (string subKeyName in subKeys)
                {
                    RegistryKey searchProviderKey = searchKey.OpenSubKey(subKeyName);
                    // Scopes with no DisplayName value are skipped.
                    var searchProviderName = (string)searchProviderKey.GetValue(@"DisplayName");

                    if (searchProviderName != null)
                    {
                        if (string.Equals(soughtSearchProviderName, searchProviderName, StringComparison.OrdinalIgnoreCase))
                        {
                            G.log("Found IE Search Scope \"" + searchProviderName + "\"");
                            var ieSearchProvider = new IESearchProvider(searchProviderKey.Name);

                            CrapSource.Instance.AddUnwantedStuff(def, ieSearchProvider);
                        }
                    }

                    // Each opened scope key is closed whether or not it matched.
                    searchProviderKey.Close();
                }
            }
        }

        /// <summary>
        /// Checks whether the current Windows identity is in the built-in Administrators role.
        /// </summary>
        public static bool IsAnAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
