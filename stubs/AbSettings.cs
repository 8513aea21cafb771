// Stand-in for the maker's AbSettings library, which is not available: the program's global
// settings, log, definitions file and language switch, written from the project's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using AbFlexTrans;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;
using Newtonsoft.Json.Linq;

namespace AbSettings
{
    public enum LicenseType
    {
        TestVersion,
        FullVersion
    }

    public static class G
    {
        private const int LogHistoryLength = 50;
        private static readonly object LogLock = new object();
        private static SettingsKeeper _sk;
        private static LanguageInfo _language;

        public static readonly LanguageInfo English = new LanguageInfo("en", "English", "en");
        public static readonly LanguageInfo German = new LanguageInfo("de", "Deutsch", "de");

        /// <summary>
        /// The program's own settings object (AppName, AppVersion, Year, BuyLink_de, BuyLink_en),
        /// set by each program at start.
        /// </summary>
        public static dynamic S { get; set; }

        /// <summary>
        /// Only a test's own call changes it; the product is a test version.
        /// </summary>
        public static LicenseType LicenseType { get; set; } = LicenseType.TestVersion;

        public static List<string> LogHistory { get; } = new List<string>();

        public static event EventHandler CurrentLanguageChanged;

        private static string AppName
        {
            get { return S == null ? "AbSettings" : (string)S.AppName; }
        }

        /// <summary>
        /// The current user's settings of the program named by S.AppName.
        /// </summary>
        public static SettingsKeeper Sk
        {
            get { return _sk ?? (_sk = new SettingsKeeper(ManagerType.CurrentUser, AppName, false)); }
        }

        public static InfoFile U { get; } = new InfoFile("ToolbarDefinitions.json");

        public static LanguageInfo Language
        {
            get
            {
                if (_language == null)
                {
                    var id = Sk.GetValue("Language", English.LanguageId);
                    _language = GetLanguages().FirstOrDefault(l => l.LanguageId == id) ?? English;
                }
                return _language;
            }
            set
            {
                _language = value;
                Sk.SetEntry("Language", value.LanguageId);
                CurrentLanguageChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// English and German (their texts are the attributes of the language class) and every
        /// *.lang file in the language folder.
        /// </summary>
        public static List<LanguageInfo> GetLanguages()
        {
            var languages = new List<LanguageInfo> { English, German };
            var path = GetLocalAppDataLangPath();
            if (Directory.Exists(path))
                languages.AddRange(Directory.GetFiles(path, "*.lang").Select(AbFlexTrans.AbFlexTrans.LoadFromFile));
            return languages;
        }

        public static void log(string text)
        {
            var line = DateTime.Now.ToString("s") + " " + text;
            lock (LogLock)
            {
                LogHistory.Add(line);
                if (LogHistory.Count > LogHistoryLength)
                    LogHistory.RemoveAt(0);
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(GetLogFilePath()));
                    File.AppendAllText(GetLogFilePath(), line + Environment.NewLine);
                }
                catch (IOException)
                {
                }
            }
        }

        public static void log(Exception ex)
        {
            log(ex.ToString());
        }

        internal static string GetLocalAppDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppName);
        }

        public static string GetLogFilePath()
        {
            return Path.Combine(GetLocalAppDataPath(), AppName + ".log");
        }

        public static string GetAppDirectory()
        {
            var assembly = Assembly.GetEntryAssembly() ?? typeof(G).Assembly;
            return Path.GetDirectoryName(assembly.Location);
        }

        /// <summary>
        /// Ends with a directory separator.
        /// </summary>
        public static string GetLocalAppDataLangPath()
        {
            return Path.Combine(GetLocalAppDataPath(), "lang") + Path.DirectorySeparatorChar;
        }
    }

    /// <summary>
    /// The toolbar definitions file (JSON): the user's copy in the local application data folder
    /// when there is one (updates are written there), else the one shipped beside the program.
    /// </summary>
    public class InfoFile
    {
        private readonly string _fileName;

        public InfoFile(string fileName)
        {
            _fileName = fileName;
        }

        public string UserFilePath
        {
            get { return Path.Combine(G.GetLocalAppDataPath(), _fileName); }
        }

        public int InfoVersion
        {
            get { return (int?)Read()["InfoVersion"] ?? 0; }
        }

        /// <summary>
        /// The list under key, with arrays as List&lt;object&gt; and strings as string; null when
        /// there is none.
        /// </summary>
        public List<Dictionary<string, object>> GetListOfDicts(string key)
        {
            var list = Read()[key] as JArray;
            return list?.OfType<JObject>().Select(o => (Dictionary<string, object>)ToPlain(o)).ToList();
        }

        private JObject Read()
        {
            var path = File.Exists(UserFilePath) ? UserFilePath : Path.Combine(G.GetAppDirectory(), _fileName);
            return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JTokenType.Array:
                    return token.Select(ToPlain).ToList();
                default:
                    return ((JValue)token).Value;
            }
        }
    }

    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void InvokePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class GermanAttribute : Attribute
    {
        public GermanAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }

    public static class LanguageFactory
    {
        /// <summary>
        /// Sets every public writable string property to the current language's entry (key: prefix
        /// and property name), else its German attribute when German is chosen, else its
        /// DefaultValue.
        /// </summary>
        public static void FillInstance(Type type, object instance, string prefix)
        {
            var language = G.Language;
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!property.CanWrite || property.PropertyType != typeof(string))
                    continue;

                var value = language.GetEntry(prefix + property.Name);
                if (string.IsNullOrEmpty(value) && language.LanguageCultureName == "de")
                    value = property.GetCustomAttributes(typeof(GermanAttribute), false).Cast<GermanAttribute>().FirstOrDefault()?.Value;
                if (string.IsNullOrEmpty(value))
                    value = property.GetCustomAttributes(typeof(DefaultValueAttribute), false).Cast<DefaultValueAttribute>().FirstOrDefault()?.Value as string;
                property.SetValue(instance, value, null);
            }
        }
    }
}
