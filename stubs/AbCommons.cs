// Stand-in for the maker's AbCommons library, which is not available: Windows version text and
// the user's stored contact record.
using System;
using System.IO;
using Newtonsoft.Json;

namespace AbCommons
{
    public static class WindowsVersionInfo
    {
        public static string VersionString
        {
            get { return Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " 64-bit" : " 32-bit"); }
        }
    }
}

namespace AbCommons.UserIdent
{
    public class UserInfo
    {
        public string email { get; set; }
    }

    public static class UserInfoHelper
    {
        /// <summary>
        /// The stored user record; an empty one is created when there is none.
        /// </summary>
        public static UserInfo SetAndReturnUserInfoFromObrotiaFolderFile()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UserIdent", "userinfo.json");
            if (File.Exists(path))
                return JsonConvert.DeserializeObject<UserInfo>(File.ReadAllText(path)) ?? new UserInfo();

            var info = new UserInfo();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(info));
            return info;
        }
    }
}
