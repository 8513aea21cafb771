// Stand-in for the maker's AbFlexTrans translation library, which is not available: a language
// is a set of key=value texts kept in a plain text file.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AbSettings;
using AbSettingsKeeper;

namespace AbFlexTrans
{
    public class LanguageInfo
    {
        public LanguageInfo(string id, string name, string cultureName)
        {
            LanguageId = id;
            LanguageName = name;
            LanguageCultureName = cultureName;
        }

        public string LanguageId { get; set; }

        public string LanguageName { get; set; }

        public string LanguageCultureName { get; set; }

        public Dictionary<string, string> Entries { get; } = new Dictionary<string, string>();

        public string GetEntry(string key)
        {
            return Entries.TryGetValue(key, out var value) ? value : null;
        }
    }

    /// <summary>
    /// File format: the lines LanguageId=, LanguageName= and LanguageCultureName=, then one line
    /// per entry, key=text, with line breaks in texts written as \n.
    /// </summary>
    public static class AbFlexTrans
    {
        public static LanguageInfo LoadFromFile(string path)
        {
            var pairs = File.ReadAllLines(path).Where(l => l.Contains("="))
                .Select(l => new[] { l.Substring(0, l.IndexOf('=')), l.Substring(l.IndexOf('=') + 1).Replace("\\n", "\n") })
                .ToList();
            string Header(string key) => pairs.Where(p => p[0] == key).Select(p => p[1]).FirstOrDefault();

            var info = new LanguageInfo(Header("LanguageId") ?? Path.GetFileNameWithoutExtension(path),
                Header("LanguageName") ?? Path.GetFileNameWithoutExtension(path), Header("LanguageCultureName"));
            foreach (var pair in pairs.Where(p => p[0] != "LanguageId" && p[0] != "LanguageName" && p[0] != "LanguageCultureName"))
                info.Entries[pair[0]] = pair[1];
            return info;
        }

        public static void WriteToFile(LanguageInfo info, string path)
        {
            var lines = new List<string>
            {
                "LanguageId=" + info.LanguageId,
                "LanguageName=" + info.LanguageName,
                "LanguageCultureName=" + info.LanguageCultureName
            };
            lines.AddRange(info.Entries.Select(e => e.Key + "=" + (e.Value ?? "").Replace("\n", "\\n")));
            File.WriteAllLines(path, lines);
        }
    }

    /// <summary>
    /// The languages are those of G.GetLanguages; the choice is kept by G.Language.
    /// </summary>
    public class LanguageManager
    {
        public static LanguageManager Instance { get; private set; }

        public static void InitializeLanguageManager(SettingsKeeper keeper)
        {
            Instance = new LanguageManager();
        }

        public List<LanguageInfo> GetSupportedLanguages()
        {
            return G.GetLanguages();
        }
    }
}
