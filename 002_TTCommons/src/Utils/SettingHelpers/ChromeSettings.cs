using System.IO;
using Newtonsoft.Json.Linq;

namespace TTCommons.Utils.SettingHelpers
{
    /// <summary>
    /// Reads Chrome's settings from the profile's Preferences file.
    /// </summary>
    public class ChromeSettings
    {
        /// <summary>
        /// The value at a dotted path such as "extensions.last_chrome_version"; null when absent.
        /// </summary>
        public string GetSetting(string dottedPath)
        {
            var preferences = BrowserManager.GetChromeBrowserAppDataPath("Preferences");
            if (preferences == null || !File.Exists(preferences))
                return null;

            JToken token = JObject.Parse(File.ReadAllText(preferences));
            foreach (var part in dottedPath.Split('.'))
            {
                token = (token as JObject)?[part];
                if (token == null)
                    return null;
            }
            return token.ToString();
        }
    }
}
