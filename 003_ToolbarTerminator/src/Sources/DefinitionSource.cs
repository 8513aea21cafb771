/*
 * Static list of unwanted-software definitions, built on first use from the
 * "UnwantedStuffDefinitions" list of dictionaries. Entries with no name, or whose name is in the
 * ignored list kept as JSON in the settings store, are left out. Ignoring a definition saves its
 * name and drops it from the list. Resetting clears that setting and rebuilds the list, and Reload
 * rebuilds it.
 */
using System.Collections.Generic;
using AbSettings;
using Newtonsoft.Json;
using ToolbarTerminator.Entities;
using TTCommons.Utils;

namespace ToolbarTerminator.Sources
{
    internal static class DefinitionSource
    {
        private const string IgnoreSettingKeyword = "IgnoredDefinitions";
        private static List<string> _ignoredDefinitions = new List<string>();

        private static readonly List<CrapDefinition> _definitions = new List<CrapDefinition>();

        /// <summary>
        /// Runs on first access to the class, so Definitions is filled before it is first read.
        /// </summary>
        static DefinitionSource()
        {
            Init();
        }

        public static List<CrapDefinition> Definitions => _definitions;

        public static void AddDefinition(CrapDefinition def)
        {
            _definitions.Add(def);
        }

        /// <summary>
        /// Removal uses reference equality, because CrapDefinition does not override Equals, so def
        /// must be the instance taken from Definitions. Ignoring the same name twice stores it
        /// twice.
        /// </summary>
        public static void IgnoreDefinition(CrapDefinition def)
        {
            G.log("Ignoring Definition: " + def.Name);

            _ignoredDefinitions.Add(def.Name);

            G.Sk.SetEntry(IgnoreSettingKeyword, JsonConvert.SerializeObject(_ignoredDefinitions));

            _definitions.Remove(def);
        }

        /// <summary>
        /// Returns false and changes nothing when no names are ignored. Otherwise it rebuilds the
        /// list so the previously ignored definitions come back.
        /// </summary>
        public static bool ResetIgnoredDefinitions()
        {
            if (_ignoredDefinitions.Count <= 0) return false;

            _ignoredDefinitions.Clear();

            G.Sk.RemoveEntry(IgnoreSettingKeyword);

            Init();

            return true;
        }

        public static void Reload()
        {
            Init();
        }

        /// <summary>
        /// Clears and refills the same list instance, so anything holding Definitions sees the new
        /// contents. The ignored names are reloaded from settings each time.
        /// </summary>
        private static void Init()
        {
            G.log("Loading toolbar definitions...");

            _definitions.Clear();
            _ignoredDefinitions = JsonConvert.DeserializeObject<List<string>>(G.Sk.GetValue(IgnoreSettingKeyword, "[]"));

            var unwantedStuffList = G.U.GetListOfDicts("UnwantedStuffDefinitions");

            if (unwantedStuffList != null)
            {
                foreach (var unwantedDict in unwantedStuffList)
                {
                    var newDef = new CrapDefinition { Name = GetString(unwantedDict, "Name") };

                    // An entry whose Name is missing or not a string gives null and is skipped.
                    if (newDef.Name == null || _ignoredDefinitions.Contains(newDef.Name)) continue;

                    newDef.Description = GetString(unwantedDict, "Description");

                    newDef.FirefoxPluginId = GetListOfStrings(unwantedDict, "FirefoxId");
                    newDef.ChromePluginId = GetListOfStrings(unwantedDict, "ChromeId");
                    newDef.IEPluginId = GetListOfStrings(unwantedDict, "IEId");

                    newDef.SearchProviderName = GetListOfStrings(unwantedDict, "SearchProviderName");

                    newDef.ProcessesToKill = GetListOfStrings(unwantedDict, "ProcessesToKill");

                    newDef.ServicesToKill = GetListOfStrings(unwantedDict, "ServicesToKill");

                    newDef.UninstallerAppName = GetListOfStrings(unwantedDict, "UninstallerAppName");

                    newDef.AppPath = VariableHelper.ReplaceVariables(GetString(unwantedDict, "AppPath"));

                    newDef.RegKeyList = GetListOfStrings(unwantedDict, "RegKeysToRemove");
                    newDef.RegValueList = GetListOfStrings(unwantedDict, "RegValuesToRemove");

                    newDef.FileList = GetListOfStrings(unwantedDict, "FilesToRemove");

                    newDef.DllToUnregister = GetListOfStrings(unwantedDict, "DllToUnregister");

                    newDef.RunRunOnceKeys = GetListOfStrings(unwantedDict, "RunRunOnceKeys");

                    newDef.HomepageUrls = GetListOfStrings(unwantedDict, "HomepageUrls");

                    AddDefinition(newDef);
                }
            }

            G.log("Toolbar definitions loaded.");
        }

        private static string GetString(IDictionary<string, object> dict,
            string key)
        {
            // Returns null when the key is missing or its value is not a string.
            return dict.ContainsKey(key) ? dict[key] as string : null;
        }

        /// <summary>
        /// Returns null when the key is missing or its value is not a List&lt;object&gt;. Elements
        /// that are not strings become null, so ["a", 5] gives ["a", null].
        /// </summary>
        private static List<string> GetListOfStrings(IDictionary<string, object> dict, string key)
        {
            if (!dict.ContainsKey(key)) return null;

            var objectList = dict[key] as List<object>;
            if (objectList == null) return null;
            return objectList.ConvertAll(input => input as string);
        }
    }
}
