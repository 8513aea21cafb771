/*
 * Builds a plain-text diagnostic report about a toolbar the user says was not detected, encrypts
 * it, posts it to a report endpoint, and then shows a success or failure balloon. The bindable
 * properties hold the user's answers, and Email is prefilled from stored user info when the model
 * is created. InvokeReport does the work on a thread-pool thread. There, GetMessage calls the Add*
 * methods in a fixed order, each appending one section to a shared StringBuilder with the same
 * layout: a header line, entries indented by four spaces, and a blank line. Only the balloon is
 * created on the UI thread, through the application dispatcher.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;
using Microsoft.Win32;
using ToolbarTerminator.Utils;
using ToolbarTerminator.Views.Ballons;
using AbCommons;
using AbCommons.UserIdent;
using AbGui;
using AbGui.Controls.NotifyIcon;
using AbSettings;
using TTCommons;
using TTCommons.Utils;

namespace ToolbarTerminator.Views.ViewModel
{
    /// <summary>
    /// Every property setter stores the value and raises PropertyChanged with the property's name
    /// as a literal string, so a renamed property needs its string renamed too or bindings stop
    /// updating. Setters raise the event even when the value is unchanged.
    /// </summary>
    public class MissingToolbarViewModel : ViewModelBase
    {
        /// <summary>
        /// Read once, when the type is initialised, so later changes to C.S.AbApiUrl are not picked
        /// up.
        /// </summary>
        private static readonly string AbApiUrl = C.S.AbApiUrl;
        /// <summary>
        /// The same constant is passed to both CryptoHelper.Encrypt and CryptoHelper.Iv in
        /// InvokeReport.
        /// </summary>
        private const string Password = "ENCRYPTION_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Static fields are initialised before any instance field, so AbApiUrl is already set
        /// here. The app name is lower-cased: an AppName of "Foo" gives AbApiUrl +
        /// "foo/report.php".
        /// </summary>
        protected string ReportUrl = AbApiUrl + G.S.AppName.ToLower() + "/report.php";

        private string _email;
        private string _toolbarName;
        private bool _inIe;
        private bool _inFirefox;
        private bool _inChrome;
        private string _probablyInstalledBy;
        private string _comment;

        public MissingToolbarViewModel()
        {
            // Goes through the Email setter, so a change notification is raised during
            // construction. This address also appears in the report body and is sent as a separate
            // post field.
            Email = UserInfoHelper.SetAndReturnUserInfoFromObrotiaFolderFile().email;
        }

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                InvokePropertyChanged("Email");
            }
        }

        public string ToolbarName
        {
            get { return _toolbarName; }
            set
            {
                _toolbarName = value;
                InvokePropertyChanged("ToolbarName");
            }
        }

        public bool InIe
        {
            get { return _inIe; }
            set
            {
                _inIe = value;
                InvokePropertyChanged("InIe");
            }
        }

        public bool InFirefox
        {
            get { return _inFirefox; }
            set
            {
                _inFirefox = value;
                InvokePropertyChanged("InFirefox");
            }
        }

        public bool InChrome
        {
            get { return _inChrome; }
            set
            {
                _inChrome = value;
                InvokePropertyChanged("InChrome");
            }
        }

        public string ProbablyInstalledBy
        {
            get { return _probablyInstalledBy; }
            set
            {
                _probablyInstalledBy = value;
                InvokePropertyChanged("ProbablyInstalledBy");
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                InvokePropertyChanged("Comment");
            }
        }

        #region request

        /// <summary>
        /// Returns at once, because gathering the report scans the registry, disk, services and
        /// WMI, and would otherwise block the UI. The properties are read on the worker thread
        /// while the report is built. Any exception from building, encrypting or sending is logged
        /// and counted as a failure, so the user always gets exactly one balloon.
        /// </summary>
        public void InvokeReport()
        {
            ThreadPool.QueueUserWorkItem(
                param =>
                    {
                        bool success;
                        try
                        {
                            var message = GetMessage();

                            message = CryptoHelper.Encrypt(message, Password);
                            var iv = CryptoHelper.Iv(Password);

                            success = SendData(Email, message, iv);
                        }
                        catch (Exception e)
                        {
                            G.log(e);
                            success = false;
                        }

                        // The balloon controls are WPF UserControls, so they must be created on
                        // the UI thread, not on the pool thread.
                        Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                        {
                            UserControl balloonControl;
                            if (success)
                            {
                                balloonControl = new ReportToolbarSuccessBalloon();
                            }
                            else
                            {
                                balloonControl = new ReportToolbarFailureBalloon();
                            }

                            // The balloon stays for 8000 ms, which is 8 seconds, and slides in.
                            C.N.Balloon(balloonControl, 8000, PopupAnimation.Slide, false);
                        }));
                    });
        }

        /// <summary>
        /// Posts the encrypted report and reports whether the server accepted it. "em" is added
        /// only for a non-empty email, "message" carries the ciphertext, and "encrypted" is always
        /// "true". Exceptions are logged and turned into false, so the caller never sees them.
        /// </summary>
        private bool SendData(string email, string msg, string iv)
        {
            try
            {
                var httpRequest = new TtPostSubmitter()
                {
                    Url = ReportUrl
                };

                if (!string.IsNullOrEmpty(email))
                {
                    httpRequest.PostItems.Add("em", email);
                }
                httpRequest.Type = TtPostSubmitter.PostTypeEnum.Post;
                httpRequest.PostItems.Add("message", msg);
                httpRequest.PostItems.Add("encrypted", "true");
                var result = httpRequest.Post();

                // Only a reply of "true" after lower-casing and trimming counts as success: "
                // TRUE\r\n" gives true, while "1" or "ok" gives false. A null reply throws here
                // and is caught below as false.
                return result.ToLower().Trim().Equals("true");
            }
            catch (Exception e)
            {
                G.log(e);
                return false;
            }
        }
        #endregion

        #region messageData
        /// <summary>
        /// The sections always appear in this order, starting with the user's own answers, then
        /// system info, and ending with recent log lines. Any exception from a section aborts the
        /// whole report and is handled by the caller.
        /// </summary>
        private string GetMessage()
        {
            var message = new StringBuilder();

            AddToolbarInformation(message);
            AddSystemInformation(message);
            AddHomepages(message);
            AddServices(message);
            AddProcesses(message);
            AddRunRunOnce(message);
            AddProgramFiles(message);
            AddProgramFiles64(message);
            AddAppDataDir(message);
            AddUninstallerEntries(message);
            AddPlugins(message);
            AddLastLogs(message);

            return message.ToString();
        }

        /// <summary>
        /// The section is left out entirely when there is no log history. Each entry becomes one
        /// indented line.
        /// </summary>
        private void AddLastLogs(StringBuilder message)
        {
            if (G.LogHistory != null)
            {
                message.AppendLine("Last LogItems:");
                foreach (var logItem in G.LogHistory)
                {
                    message.AppendLine("    " + logItem);
                }
                message.AppendLine();
            }
        }

        /// <summary>
        /// Lists installed programs from three Uninstall keys: the native HKLM one, the 32-bit
        /// WOW6432Node one, and the current user's own hive, reached under HKEY_USERS by the user's
        /// SID. Each subkey is written as "name: DisplayName", or as just the name when DisplayName
        /// is missing. Unlike the other sections, a blank line is written even when a key cannot be
        /// opened.
        /// </summary>
        private void AddUninstallerEntries(StringBuilder message)
        {
            string[] keys = new string[]
                {
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall",
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall",
                    "HKEY_USERS\\" + System.Security.Principal.WindowsIdentity.GetCurrent().User.Value + "\\Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall"
                };

            foreach (string name in keys)
            {
                RegistryKey key = RegistryHelper.OpenRegKey(name);
                if (key != null)
                {
                    message.AppendLine(name + ":");
                    string[] subNames = key.GetSubKeyNames();
                    foreach (string subKey in subNames)
                    {
                        RegistryKey subOpen = key.OpenSubKey(subKey);
                        var displayName = (string)subOpen.GetValue("DisplayName");
                        if (displayName != null)
                        {
                            message.AppendLine("    " + subKey + ": " + displayName);
                        }
                        else
                        {
                            message.AppendLine("    " + subKey);
                        }

                        subOpen.Close();
                    }

                    key.Close();
                }

                message.AppendLine();
            }
        }

        /// <summary>
        /// Each browser's sections are added only when InstallManager reports that browser
        /// installed. Chrome has no search section.
        /// </summary>
        private static void AddPlugins(StringBuilder message)
        {
            if (InstallManager.IsIeBrowserInstalled())
            {
                AddIeRegistryKeys(message);
                AddIeRegistryValues(message);
                AddIeSearches(message);
            }

            if (InstallManager.IsFirefoxBrowserInstalled())
            {
                AddFirefoxProfileDir(message);
                AddFirefoxRegistry(message);
                AddFirefoxSearches(message);
            }

            if (InstallManager.IsChromeBrowserInstalled())
            {
                AddChromeProfileDir(message);
                AddChromeRegistry(message);
            }
        }

        /// <summary>
        /// Checks SearchScopes under both HKCU and HKLM, each in native and WOW6432Node form. The
        /// header is the opened key's Name, and only scopes that have a DisplayName are listed;
        /// scopes without one produce no line.
        /// </summary>
        private static void AddIeSearches(StringBuilder message)
        {
            var keys = new string[] {
                    "HKEY_CURRENT_USER\\Software\\Microsoft\\Internet Explorer\\SearchScopes",
                    "HKEY_LOCAL_MACHINE\\Software\\Microsoft\\Internet Explorer\\SearchScopes",
                    "HKEY_CURRENT_USER\\Software\\Wow6432Node\\Microsoft\\Internet Explorer\\SearchScopes",
                    "HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Microsoft\\Internet Explorer\\SearchScopes",
                };

            foreach (var keyStr in keys)
            {
                RegistryKey key = RegistryHelper.OpenRegKey(keyStr);
                if (key != null)
                {
                    message.AppendLine(key.Name);

                    var subKeyNames = key.GetSubKeyNames();
                    foreach (var subKeyStr in subKeyNames)
                    {
                        var subKey = key.OpenSubKey(subKeyStr);
                        var displayName = (string)subKey.GetValue("DisplayName");
                        if (displayName != null)
                        {
                            message.AppendLine("    " + subKeyStr + ": " + displayName);
                        }

                        subKey.Close();
                    }

                    message.AppendLine();
                    key.Close();
                }
            }
        }

        /// <summary>
        /// For every Firefox profile folder under roaming AppData, only the first "searchplugins"
        /// subfolder is read. Each file's whole text is searched for the first ShortName element.
        /// For example, a file containing "&lt;os:ShortName&gt;Foo&lt;/os:ShortName&gt;" yields
        /// "Foo". Files without a match are left out, and profiles without searchplugins add
        /// nothing.
        /// </summary>
        private static void AddFirefoxSearches(StringBuilder message)
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mozilla", "Firefox", "Profiles");
            var folder = new DirectoryInfo(dir);
            if (folder.Exists)
            {
                foreach (DirectoryInfo profile in folder.GetDirectories())
                {
                    var searchDirs = profile.GetDirectories("searchplugins");
                    if (searchDirs.Length > 0)
                    {
                        DirectoryInfo search = searchDirs[0];
                        message.AppendLine(search.FullName + ":");
                        foreach (FileInfo file in search.GetFiles())
                        {
                            var content = File.ReadAllText(file.FullName);
                            // '.' does not match a newline, so the name and its closing tag must
                            // be on one line.
                            var regex = new Regex("ShortName>(.*)</.*ShortName>");
                            var match = regex.Match(content);
                            if (match.Success)
                            {
                                message.AppendLine("    " + file.Name + ": " + match.Groups[1]);
                            }
                        }
                        message.AppendLine();
                    }
                }
            }
        }

        /// <summary>
        /// Lists every value under the Firefox Extensions keys in HKCU, HKLM and HKLM WOW6432Node
        /// as "name: data". A value that is not a string throws on the cast, and because nothing
        /// here catches it, the whole report fails.
        /// </summary>
        private static void AddFirefoxRegistry(StringBuilder message)
        {
            var keys = new string[] {
                    "HKEY_CURRENT_USER\\Software\\Mozilla\\Firefox\\Extensions",
                    "HKEY_LOCAL_MACHINE\\Software\\Mozilla\\Firefox\\Extensions",
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Mozilla\\Firefox\\Extensions"
                };

            foreach (var name in keys)
            {
                RegistryKey key = RegistryHelper.OpenRegKey(name);
                if (key != null)
                {
                    message.AppendLine(name + ": ");
                    foreach (string valueString in key.GetValueNames())
                    {
                        var value = (string)key.GetValue(valueString);
                        message.AppendLine("    " + valueString + ": " + value);
                    }
                    message.AppendLine();
                    key.Close();
                }
            }
        }

        /// <summary>
        /// Dumps six autostart keys in turn: HKLM Run, WOW6432Node Run, HKLM RunOnce, WOW6432Node
        /// RunOnce, HKCU Run and HKCU RunOnce. Each value is written as name: "data". A key that
        /// cannot be opened is skipped with no header.
        /// </summary>
        private static void AddRunRunOnce(StringBuilder message)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
            if (key != null)
            {
                message.AppendLine("Local Maschine Run Registry Values: ");
                foreach (string valueString in key.GetValueNames())
                {
                    message.AppendLine("    " + valueString + ": \"" + (string)key.GetValue(valueString) + "\"");
                }

                message.AppendLine();
                key.Close();
            }

            RegistryKey key2 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run");
            if (key2 != null)
            {
                message.AppendLine("Local Maschine WOW3264 Run Registry Values: ");
                foreach (string valueString in key2.GetValueNames())
                {
                    message.AppendLine("    " + valueString + ": \"" + (string)key2.GetValue(valueString) + "\"");
                }

                message.AppendLine();
                key2.Close();
            }

            RegistryKey key3 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\RunOnce");
            if (key3 != null)
            {
                message.AppendLine("Local Maschine RunOnce Registry Values: ");
                foreach (string valueString in key3.GetValueNames())
                {
                    message.AppendLine("    " + valueString + ": \"" + (string)key3.GetValue(valueString) + "\"");
                }

                message.AppendLine();
                key3.Close();
            }

            RegistryKey key4 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\RunOnce");
            if (key4 != null)
            {
                message.AppendLine("Local Maschine WOW3264 RunOnce Registry Values: ");
                foreach (string valueString in key4.GetValueNames())
                {
                    message.AppendLine("    " + valueString + ": \"" + (string)key4.GetValue(valueString) + "\"");
                }

                message.AppendLine();
                key4.Close();
            }

            RegistryKey key5 = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
            if (key5 != null)
            {
                message.AppendLine("Current User Run Registry Values: ");
                foreach (string valueString in key5.GetValueNames())
                {
                    message.AppendLine("    " + valueString + ": \"" + (string)key5.GetValue(valueString) + "\"");
                }

                message.AppendLine();
                key5.Close();
            }

            RegistryKey key6 = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\RunOnce");
            if (key6 != null)
            {
                message.AppendLine("Current User RunOnce Registry Values: ");
                foreach (string valueString in key6.GetValueNames())
                {
                    message.AppendLine("    " + valueString + ": \"" + (string)key6.GetValue(valueString) + "\"");
                }

                message.AppendLine();
                key6.Close();
            }
        }

        /// <summary>
        /// Every service is listed, whatever its state, as "ServiceName: DisplayName (Status)".
        /// </summary>
        private static void AddServices(StringBuilder message)
        {
            message.AppendLine("Installed Services: ");

            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                message.AppendLine("    " + service.ServiceName + ": " + service.DisplayName + " (" + service.Status + ")");
            }

            message.AppendLine();
        }

        /// <summary>
        /// One line each for the IE, Firefox and Chrome homepages, plus one line per Chrome startup
        /// page. A null homepage leaves just the label on the line.
        /// </summary>
        private static void AddHomepages(StringBuilder message)
        {
            message.AppendLine("Homepages: ");
            message.Append("    Internet Explorer: ");
            message.AppendLine(HomepageHelper.GetIeHomepage());
            message.Append("    Firefox: ");
            message.AppendLine(HomepageHelper.GetFirefoxHomepage());
            message.Append("    Chrome Homepage: ");
            message.AppendLine(HomepageHelper.GetChromeHomePage());
            foreach (var startupPage in HomepageHelper.GetChromeStartupPages())
            {
                message.Append("    Chrome Startup Page: ");
                message.AppendLine(startupPage);
            }

            message.AppendLine();
        }

        /// <summary>
        /// Reads the application settings, the toolbar definition version, language, license type
        /// and Windows version, plus the Email property. A null Email gives an empty value after
        /// the label.
        /// </summary>
        private void AddSystemInformation(StringBuilder message)
        {
            message.AppendLine("System Information: ");
            message.Append("    Application: ");
            message.AppendLine(G.S.AppName);
            message.Append("    Version: ");
            message.AppendLine(G.S.AppVersion);
            message.Append("    Toolbar Definition Version: ");
            message.AppendLine(G.U.InfoVersion.ToString());
            message.Append("    Language: ");
            message.AppendLine(G.Language.LanguageName);
            message.Append("    License: ");
            message.AppendLine(G.LicenseType.ToString());
            message.Append("    Email: ");
            message.AppendLine(Email);
            message.Append("    System: ");
            message.AppendLine(WindowsVersionInfo.VersionString);
            message.AppendLine();
        }

        /// <summary>
        /// Writes the user's answers as given. The browser flags appear as "True" or "False", and
        /// null text fields leave an empty value after their label.
        /// </summary>
        private void AddToolbarInformation(StringBuilder message)
        {
            message.AppendLine("Missing Toolbar:");
            message.Append("    Toolbar Name: ");
            message.AppendLine(ToolbarName);
            message.Append("    In IE: ");
            message.AppendLine(InIe.ToString());
            message.Append("    In Firefox: ");
            message.AppendLine(InFirefox.ToString());
            message.Append("    In Chrome: ");
            message.AppendLine(InChrome.ToString());
            message.Append("    Probably installed by: ");
            message.AppendLine(ProbablyInstalledBy);
            message.Append("    User Comment: ");
            message.AppendLine(Comment);
            message.AppendLine();
        }

        /// <summary>
        /// Uses WMI to list running processes with their command lines. A process whose Name or
        /// CommandLine comes back null is skipped, not written with a blank. Each result object is
        /// disposed inside the loop, and the collection and searcher after it.
        /// </summary>
        private static void AddProcesses(StringBuilder message)
        {
            message.AppendLine("Running Processes: ");

            var wmiQuery = "select Name, CommandLine from Win32_Process";
            var searcher = new ManagementObjectSearcher(wmiQuery);
            var retObjectCollection = searcher.Get();
            foreach (ManagementObject retObject in retObjectCollection)
            {
                if (retObject != null && retObject["Name"] != null && retObject["CommandLine"] != null)
                {
                    var name = retObject["Name"].ToString();
                    var cmdLine = retObject["CommandLine"].ToString();
                    message.AppendLine("    " + name + " (" + cmdLine + ")");
                }

                retObject?.Dispose();
            }

            retObjectCollection.Dispose();
            searcher.Dispose();

            message.AppendLine();
        }

        /// <summary>
        /// Only the names of the top-level folders are listed, not their contents.
        /// </summary>
        private static void AddProgramFiles(StringBuilder message)
        {
            var programFilesDir = new DirectoryInfo(VariableHelper.ProgramFiles);
            if (programFilesDir.Exists)
            {
                message.AppendLine(programFilesDir.FullName + ": ");
                var dirs = programFilesDir.GetDirectories();
                foreach (DirectoryInfo dir in dirs)
                {
                    message.AppendLine("    " + dir.Name);
                }

                message.AppendLine();
            }
        }

        /// <summary>
        /// Returns early when ProgramFiles64 is null, so the 64-bit section is simply absent.
        /// </summary>
        private static void AddProgramFiles64(StringBuilder message)
        {
            if (VariableHelper.ProgramFiles64 == null)
            {
                return;
            }

            var programFilesDir = new DirectoryInfo(VariableHelper.ProgramFiles64);
            if (programFilesDir.Exists)
            {
                message.AppendLine(programFilesDir.FullName + ": ");
                var dirs = programFilesDir.GetDirectories();
                foreach (DirectoryInfo dir in dirs)
                {
                    message.AppendLine("    " + dir.Name);
                }

                message.AppendLine();
            }
        }

        /// <summary>
        /// Like the Program Files sections, but for the AppData folder given by VariableHelper.
        /// </summary>
        private static void AddAppDataDir(StringBuilder message)
        {
            var appDataDir = new DirectoryInfo(VariableHelper.AppData);
            if (appDataDir.Exists)
            {
                message.AppendLine(appDataDir.FullName + ": ");
                var dirs = appDataDir.GetDirectories();
                foreach (DirectoryInfo dir in dirs)
                {
                    message.AppendLine("    " + dir.Name);
                }

                message.AppendLine();
            }
        }

        /// <summary>
        /// For each Firefox profile with an "extensions" folder, lists its subfolder names first
        /// and then its file names, under a header naming the profile. Profiles without that folder
        /// add nothing.
        /// </summary>
        private static void AddFirefoxProfileDir(StringBuilder message)
        {
            var appDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mozilla", "Firefox", "Profiles");
            var folder = new DirectoryInfo(appDataDir);
            if (folder.Exists)
            {
                foreach (DirectoryInfo profile in folder.GetDirectories())
                {
                    var extFolder = new DirectoryInfo(Path.Combine(profile.FullName, "extensions"));
                    if (extFolder.Exists)
                    {
                        message.AppendLine("Firefox Extension Dir \"" + profile.Name + "\": ");
                        foreach (DirectoryInfo dir in extFolder.GetDirectories())
                        {
                            message.AppendLine("    " + dir.Name);
                        }
                        foreach (FileInfo file in extFolder.GetFiles())
                        {
                            message.AppendLine("    " + file.Name);
                        }
                        message.AppendLine();
                    }
                }
            }
        }

        /// <summary>
        /// Looks only at the "Default" Chrome profile under local AppData. Other profiles are not
        /// listed.
        /// </summary>
        private static void AddChromeProfileDir(StringBuilder message)
        {
            var profileDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Google\\Chrome\\User Data\\Default\\Extensions";

            var folder = new DirectoryInfo(profileDir);
            if (folder.Exists)
            {
                message.AppendLine("Chrome Extension Dir: ");
                foreach (DirectoryInfo dir in folder.GetDirectories())
                {
                    message.AppendLine("    " + dir.Name);
                }
                foreach (FileInfo file in folder.GetFiles())
                {
                    message.AppendLine("    " + file.Name);
                }
                message.AppendLine();
            }
        }

        /// <summary>
        /// For each subkey of the Chrome Extensions keys in HKLM and WOW6432Node, writes the subkey
        /// name and its "Path" value. A missing Path leaves the part after the colon empty.
        /// </summary>
        private static void AddChromeRegistry(StringBuilder message)
        {
            var keys = new string[] {
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Google\\Chrome\\Extensions",
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Google\\Chrome\\Extensions"
                };

            foreach (var keyStr in keys)
            {
                RegistryKey key = RegistryHelper.OpenRegKey(keyStr);
                if (key != null)
                {
                    message.AppendLine(keyStr + ": ");
                    string[] subKeyNames = key.GetSubKeyNames();
                    foreach (string subKeyStr in subKeyNames)
                    {
                        RegistryKey subKey = key.OpenSubKey(subKeyStr);
                        message.AppendLine("    " + subKeyStr + ": " + subKey.GetValue("Path"));
                        subKey.Close();
                    }
                    message.AppendLine();
                    key.Close();
                }
            }
        }

        /// <summary>
        /// GetRootKey splits the full path into a root key and the remaining subkey path returned
        /// through the out parameter, which is then opened. Only value names are written, not their
        /// data. The header uses the key's string form.
        /// </summary>
        private static void AddIeRegistryValues(StringBuilder message)
        {
            var keys = new string[]
                {
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\Toolbar",
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Internet Explorer\\Toolbar"
                };

            foreach (var keyStr in keys)
            {
                string subKey;
                RegistryKey key = RegistryHelper.GetRootKey(keyStr, out subKey).OpenSubKey(subKey);

                if (key != null)
                {
                    message.AppendLine(key + ": ");
                    foreach (string valueString in key.GetValueNames())
                    {
                        message.AppendLine("    " + valueString);
                    }

                    message.AppendLine();
                    key.Close();
                }
            }
        }

        /// <summary>
        /// Uses the same split-and-open step as AddIeRegistryValues, but for the IE Extensions and
        /// Browser Helper Objects keys in native and WOW6432Node form. Only subkey names are
        /// listed.
        /// </summary>
        private static void AddIeRegistryKeys(StringBuilder message)
        {
            var keys = new string[]
                {
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\Extensions",
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Browser Helper Objects",
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Internet Explorer\\Extensions",
                    "HKEY_LOCAL_MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Browser Helper Objects"
                };

            foreach (var keyStr in keys)
            {
                string subKey;
                RegistryKey key = RegistryHelper.GetRootKey(keyStr, out subKey).OpenSubKey(subKey);

                if (key != null)
                {
                    message.AppendLine(key.Name + ": ");
                    string[] subKeyNames = key.GetSubKeyNames();
                    foreach (string subKeyStr in subKeyNames)
                    {
                        message.AppendLine("    " + subKeyStr);
                    }

                    message.AppendLine();
                    key.Close();
                }
            }
        }
        #endregion
    }
}
