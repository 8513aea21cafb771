// Stand-in for the maker's AbSettingsKeeper library, which is not available: settings kept in
// the registry under Software\<appName> of the current user or of the machine.
using System;
using System.ComponentModel;
using AbSettingsKeeper.Managers;
using Microsoft.Win32;

namespace AbSettingsKeeper.Managers
{
    public enum ManagerType
    {
        CurrentUser,
        AllUsers
    }
}

namespace AbSettingsKeeper
{
    public class SettingsEntry
    {
        public SettingsEntry(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }

        public string Value { get; }
    }

    public class SettingsKeeper
    {
        private readonly RegistryKey _root;
        private readonly string _keyPath;

        /// <param name="createKey">create the settings key at once rather than on the first write</param>
        public SettingsKeeper(ManagerType type, string appName, bool createKey)
        {
            _root = type == ManagerType.AllUsers ? Registry.LocalMachine : Registry.CurrentUser;
            _keyPath = @"Software\" + appName;
            if (createKey)
                _root.CreateSubKey(_keyPath)?.Close();
        }

        public SettingsEntry GetEntry(string key)
        {
            using (var regKey = _root.OpenSubKey(_keyPath))
            {
                var value = regKey?.GetValue(key);
                return value == null ? null : new SettingsEntry(key, value.ToString());
            }
        }

        public T GetValue<T>(string key, T defaultValue)
        {
            var entry = GetEntry(key);
            if (entry == null)
                return defaultValue;
            if (typeof(T) == typeof(bool))
                return (T)(object)(entry.Value == "1");
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(entry.Value);
        }

        /// <summary>
        /// A bool is stored as "1" or "0", everything else as its text.
        /// </summary>
        public void SetEntry(string key, object value)
        {
            var text = value is bool b ? (b ? "1" : "0") : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            using (var regKey = _root.CreateSubKey(_keyPath))
                regKey.SetValue(key, text ?? "");
        }

        public void RemoveEntry(string key)
        {
            using (var regKey = _root.OpenSubKey(_keyPath, true))
                regKey?.DeleteValue(key, false);
        }
    }
}
