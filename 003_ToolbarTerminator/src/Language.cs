/*
 * Holds every user-visible text of the application as a string property whose name is also its key
 * in the language system. A shared instance is filled by AbSettings.LanguageFactory.FillInstance
 * from the current language and refilled whenever AbSettings.G raises CurrentLanguageChanged; a
 * PropertyChanged event is then raised for each public property so bound views read the new texts.
 * Each text property carries an English default and a German text in attributes, which
 * WriteLanguageFiles collects into two dictionaries and merges into the language files. Helpers
 * build settings property names from the current language code to fetch links and the manual name,
 * and map a toolbar name to its Description_ property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Windows.Media;
using AbFlexTrans;
using ToolbarTerminator.Properties;

namespace ToolbarTerminator
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that bindings on its properties can be refreshed. The
    /// text properties are plain auto-properties and raise nothing when set one by one; views only
    /// see new texts once allPropertyChanged runs, which happens after each fill by the language
    /// factory and at the end of WriteLanguageFiles.
    /// </summary>
    public class Language : INotifyPropertyChanged
    {
        //INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Passes C.VersionInfo through unchanged. It has no setter, so WriteLanguageFiles skips it
        /// through its CanWrite check, but allPropertyChanged still raises a notification for it
        /// after every language change.
        /// </summary>
        public string VersionInfo
        {
            get { return C.VersionInfo; }
        }

        /// <summary>
        /// Backing field for Instance. The constructor also writes it, so whichever Language object
        /// was built last is the one Instance returns.
        /// </summary>
        private static Language _instance;

        /// <summary>
        /// Lazily created shared object, used by IsGermanStatic and by the ChromeManualImage
        /// properties when they pick their resource keys.
        /// </summary>
        public static Language Instance
        {
            get
            {
                // On the first read the constructor runs and already assigns _instance and
                // registers its own refill handler. This branch then registers a second handler
                // that refills whatever _instance points to at the time of the event, so after
                // first access through here each CurrentLanguageChanged fills and notifies that
                // object twice while _instance still refers to it.
                if (_instance == null)
                {
                    _instance = new Language();
                    AbSettings.G.CurrentLanguageChanged += delegate
                    {
                        // The empty string is passed through to FillInstance exactly as the
                        // constructor does; both refill paths use the same call so the object ends
                        // up in the same state either way.
                        AbSettings.LanguageFactory.FillInstance(typeof(Language), _instance, "");
                        // Called after the fill so that listeners read values that are already
                        // updated.
                        _instance.allPropertyChanged();
                    };
                }
                return _instance;
            }
            private set { _instance = value; }
        }

        /// <summary>
        /// Exposes the current language object held by AbSettings.G without copying it; read-only,
        /// so WriteLanguageFiles skips it, and allPropertyChanged refreshes bindings on it after a
        /// switch.
        /// </summary>
        public LanguageInfo LanguageInfo
        {
            get { return AbSettings.G.Language; }
        }


        /// <summary>
        /// Returns true if the current language is english.
        /// </summary>
        /// <returns>True if the current language is english, False otherwise.</returns>
        public bool IsEnglish()
        {
            // Compares the whole lowercased culture name with "en". Worked cases: "EN" becomes
            // "en" and gives true; "en-US" becomes "en-us" and gives false; a missing language
            // gives null and the IsNullOrEmpty test returns false before the comparison.
            return !string.IsNullOrEmpty(GetLanguageShortLettersLowercase()) && GetLanguageShortLettersLowercase() == "en";
        }


        /// <summary>
        /// Returns true if the current language is german.
        /// </summary>
        /// <returns>True if the current language is german, False otherwise.</returns>
        public bool IsGerman()
        {
            // Same rule as IsEnglish with "de": "DE" gives true, "de-AT" becomes "de-at" and gives
            // false, and a missing language or culture name gives false.
            return !string.IsNullOrEmpty(GetLanguageShortLettersLowercase()) && GetLanguageShortLettersLowercase() == "de";
        }

        /// <summary>
        /// Returns true if the current language is german.
        /// </summary>
        /// <returns>True if the current language is german, False otherwise.</returns>
        public static bool IsGermanStatic()
        {
            // Goes through Instance instead of this, so the first call may construct the shared
            // object, fill it and subscribe it to language changes as a side effect.
            return !string.IsNullOrEmpty(Instance.GetLanguageShortLettersLowercase()) && Instance.GetLanguageShortLettersLowercase() == "de";
        }
        
        /// <summary>
        /// Returns the language short letters.
        /// </summary>
        /// <returns>The language short letters.</returns>
        public string GetLanguageShortLettersLowercase()
        {
            // Guards both the language object and its culture name, so callers get null rather
            // than an exception when no language is set yet. The link helpers further down rely on
            // string concatenation turning that null into nothing.
            if (AbSettings.G.Language == null || AbSettings.G.Language.LanguageCultureName == null)
                return null;
            // The returned code is the raw culture name in lowercase; it is appended as-is to
            // settings names such as "BuyLink_", so "DE" looks up "BuyLink_de".
            return AbSettings.G.Language.LanguageCultureName.ToLower();
        }

        /// <summary>
        /// Names of every public instance property, taken by reflection. As a field initializer it
        /// runs before the constructor body, so allPropertyChanged can use it during construction.
        /// The list includes non-text members such as VersionInfo, LanguageInfo, the
        /// ChromeManualImage properties and HasManual; WriteLanguageFiles filters those out itself.
        /// </summary>
        private string[] m_properties = typeof(Language).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Select(item => item.Name).ToArray();

        /// <summary>
        /// Initializes a new instance of the Language class.
        /// </summary>
        public Language()
        {
            //Initialisierung aus Default-Einstellungen
            AbSettings.LanguageFactory.FillInstance(typeof(Language), this, "");
            // Raises change events right after the initial fill; handlers can only be present if
            // something attached during FillInstance, otherwise NotifyPropertyChanged finds the
            // event null and does nothing.
            allPropertyChanged();

            // Every constructed Language becomes the shared instance, replacing any earlier one
            // returned by Instance.
            _instance = this;

            //Initialisierung per Sprachsystem
            AbSettings.G.CurrentLanguageChanged += delegate(object sender, EventArgs args)
            {
                // The handler captures this and is never detached in this class, so each
                // constructed Language keeps being refilled on language changes for as long as
                // AbSettings.G holds the delegate.
                AbSettings.LanguageFactory.FillInstance(typeof(Language), this, "");
                // Notifies after refilling so bound controls read the new language's texts, not
                // the previous ones.
                allPropertyChanged();
            };
        }

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, so the
        /// localized string format converter is pointed at this type before any view can ask it to
        /// convert.
        /// </summary>
        static Language()
        {
            AbGui.Converters.StringToLocalizedStringFormatConverter.DefaultLanguageTypeToApplyToConversions = typeof(Language);
        }

        /// <summary>
        /// Notifies if an item has to be changed.
        /// </summary>
        /// <param name="info">The name of the property</param>
        private void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event field is null and the call is skipped; otherwise one
            // PropertyChangedEventArgs carrying the given property name is sent.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Notifies if a property has to be changed.
        /// </summary>
        private void allPropertyChanged()
        {
            // Sends one event per name in m_properties, text and non-text alike. This also makes
            // bindings re-read the ChromeManualImage properties, which then choose their resource
            // keys for the new language.
            foreach (string prop in m_properties)
            {
                NotifyPropertyChanged(prop);
            }
        }

        /// <summary>
        /// Refreshes each writable string property from the current language, puts the attribute
        /// default into any property left empty, collects the English and German attribute texts
        /// per property name and merges them into the language files. Pass fromApplication as true
        /// to skip the per-property LanguageManager setup. Any exception is logged and rethrown,
        /// and in that case no change notification is sent.
        /// </summary>
        public void WriteLanguageFiles(bool fromApplication = false)
        {
            //store the property values in the attributes of the English language attributes
            try
            {
                // Keyed by property name, which is also the entry key in the language files;
                // reflection yields each property once, so Add never meets a duplicate key here.
                Dictionary<string, string> englishAttributeStrings = new Dictionary<string, string>();
                // Filled only for properties that carry a GermanAttribute; one without it is
                // simply absent from the German file update.
                Dictionary<string, string> germanAttributeStrings = new Dictionary<string, string>();
                //loop over all the string properties
                foreach (string prop in m_properties)
                {
                    // Only string properties are language entries; image, bool and language-info
                    // members are skipped here.
                    if (typeof(Language).GetProperty(prop).PropertyType != typeof(string)) continue;
                    // Read-only strings such as VersionInfo have no setter and would make SetValue
                    // throw, so they are skipped before that call.
                    if (typeof(Language).GetProperty(prop).CanWrite == false) continue;

                    //set the property value
                    typeof(Language).GetProperty(prop).SetValue(this, AbSettings.G.Language.GetEntry(prop), null);
                    // When fromApplication is false the language manager is set up with an
                    // all-users settings keeper and asked for its supported languages. The call
                    // sits inside the loop, so it repeats for every property that passed the two
                    // filters above.
                    if (!fromApplication)
                    {
                        AbFlexTrans.LanguageManager.InitializeLanguageManager(new AbSettingsKeeper.SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.AllUsers, AbSettings.G.S.AppName, true));
                        AbFlexTrans.LanguageManager.Instance.GetSupportedLanguages();
                    }

                    // Reads back what the line above stored from the current language's entry, so
                    // the empty check below tests the value the language actually provided.
                    string value = (string)typeof(Language).GetProperty(prop).GetValue(this, null);
                    // Attributes are looked up on this property only (inherit false). The branches
                    // below act only when exactly one attribute of each kind is found.
                    object[] defaultValue = typeof(Language).GetProperty(prop).GetCustomAttributes(typeof(System.ComponentModel.DefaultValueAttribute), false);
                    object[] germanValue = typeof(Language).GetProperty(prop).GetCustomAttributes(typeof(AbSettings.GermanAttribute), false);

                    // Stays null for properties without a DefaultValueAttribute; in that case
                    // nothing is replaced and no English entry is collected.
                    string defaultValueString = null;

                    //check if the property contains an attribute
                    if (defaultValue.Length == 1)
                    {
                        // DefaultValueAttribute.Value is typed object; the cast to string holds
                        // for every text property in this class because each default is a string
                        // literal.
                        System.ComponentModel.DefaultValueAttribute defaultValueAttr = (System.ComponentModel.DefaultValueAttribute)defaultValue[0];
                        defaultValueString = (string)defaultValueAttr.Value;
                        // Covers both a missing entry (null) and an empty one. Example: if the
                        // current language has no entry for Scanning, the property gets its
                        // default "Scanning..." and a log line names the property.
                        if (string.IsNullOrEmpty(value))
                        {
                            AbSettings.G.log(string.Format("PROPERTY {0} NOT SET! Replacing with DefaultValue ", prop));
                            // Only the property on this object changes here; the English
                            // dictionary below receives the default whether or not the language
                            // had a value.
                            typeof (Language).GetProperty(prop).SetValue(this, defaultValueString, null);
                        }
                        //store it in the dictionary
                        englishAttributeStrings.Add(prop, (string)((System.ComponentModel.DefaultValueAttribute)defaultValue[0]).Value);
                    }
                    
                    //check if the property contains an attribute
                    if (germanValue.Length == 1)
                    { //store it in the dictionary
                        // The German text goes into its own dictionary independent of the English
                        // branch, so a property may end up in one dictionary only.
                        germanAttributeStrings.Add(prop, ((AbSettings.GermanAttribute)germanValue[0]).Value);
                    }
                }

                //write the entries to the language files
                writeAttributeValuesToLangFiles(englishAttributeStrings, germanAttributeStrings);
            }
            catch (Exception ex)
            {
                // Only the message is logged; the bare throw keeps the original stack trace for
                // the caller and skips the final notification.
                AbSettings.G.log(ex.Message);
                throw;
            }

            // Reached only after both files were handled without error, so bindings refresh with
            // the values set or defaulted in the loop.
            allPropertyChanged();
        }

        /// <summary>
        /// Merges the collected texts into the English and German language files. Each file is
        /// handled only when its dictionary is non-empty and the source file already exists under
        /// the lang folder of the current working directory; otherwise that language is skipped
        /// silently. The merged result is written through AbFlexTrans.WriteToFile to a path two
        /// levels above the working directory, not back to the file it was read from.
        /// </summary>
        private void writeAttributeValuesToLangFiles(Dictionary<string, string> EnglishAttributeEntries, Dictionary<string, string> GermanAttributeEntries)
        {
            // Built by string concatenation on the working directory; Path.Combine with a single
            // argument returns that string unchanged, so the result depends on where the process
            // was started, not where the executable lives.
            string strEnglishLanguageFilePath = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory() + @"\lang\default.lang");
            string strGermanLanguageFilePath = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory() + @"\lang\de.lang");

            //if we have some english entries and a file with the same name exists
            if (EnglishAttributeEntries.Count > 0 && System.IO.File.Exists(strEnglishLanguageFilePath))
            {
                //load the language file
                LanguageInfo li = AbFlexTrans.AbFlexTrans.LoadFromFile(strEnglishLanguageFilePath);

                //write all the keys to it
                foreach (KeyValuePair<string, string> attrib in EnglishAttributeEntries)
                {
                    //keys ending on '._+_Immutable' or '._+_noChange' are set to a fix value
                    if (attrib.Key.ToLower().EndsWith("immutable") || attrib.Key.ToLower().EndsWith("nochange"))
                    {
                        // Keys whose lowercased name ends with "immutable" or "nochange" keep
                        // whatever non-empty value the file already has and are only added when
                        // missing or empty. None of this class's property names end that way, so
                        // with the current list every entry takes the overwrite branch.
                        string value = li.GetEntry(attrib.Key);
                        if (string.IsNullOrEmpty(value))
                        {
                            li.Entries.Add(attrib.Key, attrib.Value);
                        }
                    }
                    else
                    {
                        // The indexer adds the key if absent and replaces the value if present, so
                        // attribute texts always win over what was in the file for ordinary keys.
                        li.Entries[attrib.Key] = attrib.Value;
                    }
                }
                //write the file to the appropriate directory (Autorun-Relative)
                AbFlexTrans.AbFlexTrans.WriteToFile(li, "../../default.lang");
            }


            //if we have some german entries and a file with the same name exists
            if (GermanAttributeEntries.Count > 0 && System.IO.File.Exists(strGermanLanguageFilePath))
            {
                // Same location as strGermanLanguageFilePath, built again by plain concatenation;
                // only this value is passed to LoadFromFile.
                string path = System.IO.Directory.GetCurrentDirectory() + "\\lang\\de.lang";

                //load the language file
                LanguageInfo li = AbFlexTrans.AbFlexTrans.LoadFromFile(path);

                //write all the keys to it
                foreach (KeyValuePair<string, string> attrib in GermanAttributeEntries)
                {
                    // Same keep-existing rule as for the English file: for "immutable" or
                    // "nochange" keys an existing non-empty German text is never replaced by the
                    // attribute text.
                    if (attrib.Key.ToLower().EndsWith("immutable") || attrib.Key.ToLower().EndsWith("nochange"))
                    {
                        string value = li.GetEntry(attrib.Key);
                        if (string.IsNullOrEmpty(value))
                        {
                            li.Entries.Add(attrib.Key, attrib.Value);
                        }
                    }
                    else
                    {
                        // Ordinary keys are overwritten with the GermanAttribute text, replacing
                        // any hand-edited translation of that key in the file.
                        li.Entries[attrib.Key] = attrib.Value;
                    }
                }
                //write the file to the appropriate directory (Autorun-Relative)
                AbFlexTrans.AbFlexTrans.WriteToFile(li, "../../de.lang");
            }
        }

        /// <summary>
        /// Pattern for every text property below: the property name is the entry key looked up via
        /// GetEntry and written to the files, DefaultValueAttribute holds the English text and
        /// GermanAttribute the German one. Renaming a property changes its key, so existing
        /// translations stored under the old name are no longer found. Attribute order does not
        /// matter, since each is fetched by its type.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Copyright ©")]
        [AbSettings.GermanAttribute("Copyright ©")]
        public string Copyright { get; set; }

        /// <summary>
        /// Identical in both attributes, so both language files receive the same text for this key.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Alnetor GmbH All rights reserved")]
        [AbSettings.GermanAttribute("Alnetor GmbH All rights reserved")]
        public string CopyrightCompany { get; set; }

        /// <summary>
        /// Holds a composite-format slot {0}; used with string.Format and one argument, the
        /// argument lands inside the quotes. Translations must keep exactly one {0} for the same
        /// use to work.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("The homepage was changed to \"{0}\"!")]
        [AbSettings.GermanAttribute("Die Startseite wurde auf \"{0}\" geändert!")]
        public string HomepageChangedText { get; set; }

        /// <summary>
        /// Same single {0} slot inside quotes as HomepageChangedText; the German text places the
        /// slot earlier in the sentence, which composite formatting handles by index.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("The start shortcut \"{0}\" was changed!")]
        [AbSettings.GermanAttribute("Die Start-Verknüpfung \"{0}\" wurde geändert!")]
        public string ShortcutChangedText { get; set; }

        /// <summary>
        /// Single {0} slot; the argument ends up inside the quotation marks in both language texts.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("The search provider \"{0}\" was added!")]
        [AbSettings.GermanAttribute("Der Suchanbieter \"{0}\" wurde hinzugefügt!")]
        public string SearchProviderAddedText { get; set; }

        /// <summary>
        /// Plain label with no format slot, so it can be shown without string.Format.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Revert changes!")]
        [AbSettings.GermanAttribute("Rückgängig machen!")]
        public string RevertChanges { get; set; }

        /// <summary>
        /// Distinct key from SettingsView_ResetIgnoredDefinitions further down even though the
        /// meaning is close; each view binds to its own key.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Reset ignored Notifications")]
        [AbSettings.GermanAttribute("Ignorierte Benachrichtigungen zurücksetzen")]
        public string ResetIgnoredNotifications { get; set; }

        /// <summary>
        /// Same texts as MainWindow_Close but a separate key, so the two can be translated
        /// independently in a language file.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Close")]
        [AbSettings.GermanAttribute("Schließen")]
        public string CloseBG { get; set; }

        /// <summary>
        /// The \n escapes are real line breaks in the string, giving a paragraph break after the
        /// first sentence. The text refers to three numbered steps, matching ChromeManualStepTitle1
        /// to 3 and ChromeManualImage1 to 3.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("The security settings of Google Chrome prevent the extern change of the homepage.\n\nTo set the homepage manually, please follow the indicated steps.\nThe arrows in step 3 are marking the important settings.")]
        [AbSettings.GermanAttribute("Die Sicherheitseinstellungen von Google Chrome lassen keine Änderung der Startseite von außen zu.\n\nUm die Startseite manuell zu setzen, folgen sie bitte den gezeigten Schritten.\nIn Schritt 3 markieren die Pfeile die wichtigen Einstellungen.")]
        public string ChromeHomepageSettingDescription { get; set; }

        /// <summary>
        /// GermanAttribute is listed before DefaultValueAttribute here; WriteLanguageFiles fetches
        /// each by type, so the order has no effect.
        /// </summary>
        [AbSettings.GermanAttribute("Schritt 1")]
        [System.ComponentModel.DefaultValueAttribute("Step 1")]
        public string ChromeManualStepTitle1 { get; set; }

        [AbSettings.GermanAttribute("Schritt 2")]
        [System.ComponentModel.DefaultValueAttribute("Step 2")]
        public string ChromeManualStepTitle2 { get; set; }

        [AbSettings.GermanAttribute("Schritt 3")]
        [System.ComponentModel.DefaultValueAttribute("Step 3")]
        public string ChromeManualStepTitle3 { get; set; }

        #region System Tray
        /// <summary>
        /// Tray menu label; the German text is what WriteLanguageFiles writes into the German file
        /// for this key.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Open ToolbarTerminator")]
        [AbSettings.GermanAttribute("Öffne ToolbarTerminator")]
        public string OpenMainWindow { get; set; }
        #endregion

        #region Logic Tab
        /// <summary>
        /// Tab titles; the German text for this one is identical to the English default.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Toolbars")]
        [AbSettings.GermanAttribute("Toolbars")]
        public string ToolbarTabTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Autostart")]
        [AbSettings.GermanAttribute("Autostart")]
        public string AutostartTabTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Settings")]
        [AbSettings.GermanAttribute("Einstellungen")]
        public string SettingsTabTitle { get; set; }

        /// <summary>
        /// The property name keeps its own spelling "Titel"; it is the key, so changing it would
        /// orphan existing entries.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Website")]
        [AbSettings.GermanAttribute("Internet-Seite")]
        public string WebsiteTitelText { get; set; }

        /// <summary>
        /// Names use an underscore prefix to group texts by view; the underscore is just part of
        /// the key.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("I use ToolbarTerminator to remove annoying toolbars - and it works great :-)")]
        [AbSettings.GermanAttribute("Ich nutze ToolbarTerminator, um lästige Toolbars mit einem Klick zu entfernen - und es funktioniert super :-)")]
        public string SocialBallon_SocialMessage { get; set; }

        [System.ComponentModel.DefaultValueAttribute("OK")]
        [AbSettings.GermanAttribute("OK")]
        public string PopupBallon_OK { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Easy Toolbar Removal")]
        [AbSettings.GermanAttribute("Einfaches Toolbar entfernen")]
        public string SocialTitle { get; set; }

        /// <summary>
        /// {0} takes the number of toolbars found; the "(s)" wording lets one text serve both
        /// singular and plural.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("{0} Toolbar(s) were found")]
        [AbSettings.GermanAttribute("Es wurden {0} Toolbar(s) gefunden")]
        public string FoundXToolbars { get; set; }

        /// <summary>
        /// Found/NotFound pairs follow per scan target; each pair is two separate keys, so both
        /// must be translated for a complete language file.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Found in Chrome!")]
        [AbSettings.GermanAttribute("In Chrome gefunden!")]
        public string FoundChrome { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Not found in Chrome")]
        [AbSettings.GermanAttribute("Nicht in Chrome gefunden")]
        public string NotFoundChrome { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Found in Firefox!")]
        [AbSettings.GermanAttribute("In Firefox gefunden!")]
        public string FoundFirefox { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Not found in Firefox")]
        [AbSettings.GermanAttribute("Nicht in Firefox gefunden")]
        public string NotFoundFirefox { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Found in Internet Explorer!")]
        [AbSettings.GermanAttribute("In Internet Explorer gefunden!")]
        public string FoundIe { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Not found in Internet Explorer")]
        [AbSettings.GermanAttribute("Nicht in Internet Explorer gefunden")]
        public string NotFoundIe { get; set; }

        /// <summary>
        /// The "System" pair covers findings outside the browsers; same two-key pattern as the
        /// browser pairs above.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Found in Windows!")]
        [AbSettings.GermanAttribute("In Windows gefunden!")]
        public string FoundSystem { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Not found in Windows")]
        [AbSettings.GermanAttribute("Nicht in Windows gefunden")]
        public string NotFoundSystem { get; set; }

        /// <summary>
        /// Status text shown when removal needs a reboot; RestartDescription and RestartWindows
        /// below hold the longer explanation and the button.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Remove requires Windows reboot!")]
        [AbSettings.GermanAttribute("Entfernung benötigt Windows Neustart!")]
        public string RemovedOnReboot { get; set; }

        [System.ComponentModel.DefaultValueAttribute("All fine")]
        [AbSettings.GermanAttribute("Alles gut")]
        public string AllGood { get; set; }

        /// <summary>
        /// The key keeps its triple-n spelling as it stands; the description and tooltip below use
        /// the same stem.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Service is not running")]
        [AbSettings.GermanAttribute("Service nicht gestartet")]
        public string ServiceNotRunnning { get; set; }

        /// <summary>
        /// Contains one \n, splitting the status sentence from the request to start the service.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("The Obrotia Admin Service ist not running/installed.\nTo remove toolbars it is required. Start the service here with just a click.")]
        [AbSettings.GermanAttribute("Der Obrotia Admin Service ist nicht gestartet/installiert.\nUm Toolbars zu entfernen wird dieser jedoch benötigt. Starten Sie den Service hier mit einem Klick.")]
        public string ServiceNotRunnningDescription { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Starts the Obrotia Admin Service")]
        [AbSettings.GermanAttribute("Startet den Obrotia Admin Service")]
        public string ServiceNotRunnningTooltip { get; set; }


        /// <summary>
        /// Result text for a scan with zero findings, a different key from FoundXToolbars.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("No toolbars were found on your system!")]
        [AbSettings.GermanAttribute("Es wurden keine Toolbars in Ihrem System gefunden!")]
        public string NoToolbarsFound { get; set; }

        [System.ComponentModel.DefaultValueAttribute("A toolbar can not be found?")]
        [AbSettings.GermanAttribute("Eine Toolbar kann nicht gefunden werden?")]
        public string ToolbarCantBeFound { get; set; }

        /// <summary>
        /// Progress texts end in an ellipsis in both languages.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Scanning...")]
        [AbSettings.GermanAttribute("Überprüfung läuft...")]
        public string Scanning { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Removing...")]
        [AbSettings.GermanAttribute("Entfernen läuft...")]
        public string Removing { get; set; }

        /// <summary>
        /// Ends with a colon in both languages, so it reads as a heading for text that follows it.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Configurating Windows:")]
        [AbSettings.GermanAttribute("Konfiguriere Windows:")]
        public string SystemPreparation { get; set; }

        /// <summary>
        /// Action labels; the Yes/No pair below belongs to the browser-closing prompt.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Remove selected")]
        [AbSettings.GermanAttribute("Ausgewählte entfernen")]
        public string RemoveSelected { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Select all")]
        [AbSettings.GermanAttribute("Alle auswählen")]
        public string SelectAll { get; set; }

        /// <summary>
        /// BrowserOpenDescription quotes this label inside its own text in both languages; changing
        /// one without the other leaves the description pointing at a button name that no longer
        /// appears.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Close Browsers")]
        [AbSettings.GermanAttribute("Browser schließen")]
        public string CloseAllBrowser { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Yes, close Browsers")]
        [AbSettings.GermanAttribute("Ja, Browser schließen")]
        public string CloseAllBrowserYes { get; set; }

        [System.ComponentModel.DefaultValueAttribute("No, do not close Browsers")]
        [AbSettings.GermanAttribute("Nein, Browser nicht schließen")]
        public string CloseAllBrowserNo { get; set; }

        /// <summary>
        /// RestartDescription quotes this label in both languages, so keep the two in step.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Restart Windows")]
        [AbSettings.GermanAttribute("Windows neu starten")]
        public string RestartWindows { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Restart Windows later")]
        [AbSettings.GermanAttribute("Windows später neu starten")]
        public string DelayRestart { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Cancel Removal")]
        [AbSettings.GermanAttribute("Entfernen abbrechen")]
        public string CancelRemoving { get; set; }

        /// <summary>
        /// Dialog and section titles.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Welcome to ToolbarTerminator!")]
        [AbSettings.GermanAttribute("Willkommen bei ToolbarTerminator!")]
        public string WelcomeTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Open Browser")]
        [AbSettings.GermanAttribute("Offene Browser")]
        public string OpenBrowserTitle { get; set; }

        /// <summary>
        /// SingleBrowserOpenDescription quotes this label in both languages.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Close Browser")]
        [AbSettings.GermanAttribute("Browser schließen")]
        public string CloseBrowserTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Reboot required")]
        [AbSettings.GermanAttribute("Neustart erforderlich")]
        public string RebootTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Remove")]
        [AbSettings.GermanAttribute("Entfernung")]
        public string RemoveTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Set Chrome Homepage")]
        [AbSettings.GermanAttribute("Chrome Homepage setzen")]
        public string ChromeHompageTutorialTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Scan")]
        [AbSettings.GermanAttribute("Überprüfung")]
        public string ScanTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Rescan")]
        [AbSettings.GermanAttribute("Erneut überprüfen")]
        public string Rescan { get; set; }

        /// <summary>
        /// Notice text with no placeholder.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("The toolbar definitions were updated!")]
        [AbSettings.GermanAttribute("Die Toolbar Definitionen wurden aktualisiert!")]
        public string InfoFileUpdated { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Administrator Service")]
        [AbSettings.GermanAttribute("Administrator Service")]
        public string ServiceTitle { get; set; }

        /// <summary>
        /// Two-line welcome text separated by \n.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Declare war on annoying toolbars!\nRemove toolbars with just one click.")]
        [AbSettings.GermanAttribute("Sagen Sie nervigen Toolbars den Kampf an!\nEinfach auf Knopfdruck nervige Toolbars entfernen.")]
        public string WelcomeDescription { get; set; }

        /// <summary>
        /// Text and quoted button name must agree with CloseAllBrowser; the double \n produces an
        /// empty line before the instruction.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("At least one Browser is still open.\nIn order to remove toolbars from browsers, they have to be closed.\n\nPlease close all browsers or click on \"Close Browsers\"")]
        [AbSettings.GermanAttribute("Mind. ein Internet-Browser ist noch geöffnet.\nUm Toolbars aus einem Browser zu entfernen, muss dieser geschlossen sein.\n\nBitte schließen Sie alle Browser, oder klicken Sie auf \"Browser schließen\"")]
        public string BrowserOpenDescription { get; set; }

        [System.ComponentModel.DefaultValueAttribute("The Browser is still open.\nIn order to complete the action, it has to be closed.\n\nPlease close the browser or click on \"Close Browser\"")]
        [AbSettings.GermanAttribute("Der Internet-Browser ist noch geöffnet.\nUm die Aktion durch zu führen, muss dieser geschlossen sein.\n\nBitte schließen Sie den Browser, oder klicken Sie auf \"Browser schließen\"")]
        public string SingleBrowserOpenDescription { get; set; }

        /// <summary>
        /// The \n\n leaves an empty line before the example sentence.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Do you allow \"ToolbarTerminator\" to cloase your Browser?\n\nFor example, Google Chrome could executes some extentions in background which will be closed too.")]
        [AbSettings.GermanAttribute("Darf \"ToolbarTerminator\" ihre Browser schließen?\n\nBeispielsweise Google Chrome könnte Erweiterungen im Hintergrund ausführen, welche hierdurch auch geschlossen werden.")]
        public string CloseBrowserDescription { get; set; }

        /// <summary>
        /// Quotes the RestartWindows label; three sentences across two paragraphs.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("At least one Toolbar requires a Windows restart.\nIn order to complete the removal, please restart Windows or click on \"Restart Windows\".\n\nThe restart could take quite some time and could restart the computer several times automatically.")]
        [AbSettings.GermanAttribute("Mind. eine Toolbar erfordert einen Neustart von Windows.\nUm die Entfernung abzuschließen starten Sie bitte Windows neu, oder klicken Sie auf \"Windows neu starten\".\n\nDer Neustart kann einige Zeit in Anspruch nehmen und den Rechner mehrmals automatisch neu starten.")]
        public string RestartDescription { get; set; }

        /// <summary>
        /// Labels and texts for the ignore-toolbar confirmation.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Ignore?")]
        [AbSettings.GermanAttribute("Ignorieren?")]
        public string IgnoreToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Ignore this toolbar")]
        [AbSettings.GermanAttribute("Ignoriere diese Toolbar")]
        public string IgnoreToolbarTooltip { get; set; }

        /// <summary>
        /// {0} takes a toolbar name, placed before the verb in German and after it in English.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Ignore \"{0}\"")]
        [AbSettings.GermanAttribute("\"{0}\" ignorieren")]
        public string IgnoreToolbarTitle { get; set; }

        /// <summary>
        /// Refers to the settings tab; the reset there is labelled by
        /// SettingsView_ResetIgnoredDefinitions and SettingsView_ResetIgnoredDefinitionsLink.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Do you really want to ignore this toolbar?\n\nIgnored Toolbars are ignored during scan and so they will not be shown for removal.\nThis behaviour can be reset in the settings tab.")]
        [AbSettings.GermanAttribute("Möchten sie diese Toolbar wirklich ignorieren?\n\nIgnorierte Toolbars werden bei der Überprüfung nicht mehr berücksichtigt und können somit auch nicht mehr entfernt werden.\nDiese Einstellung kann im Einstellungs-Reiter wieder zurückgesetzt werden.")]
        public string IgnoreToolbarText { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Yes, ignore this toolbar")]
        [AbSettings.GermanAttribute("Ja, ignoriere diese Toolbar")]
        public string IgnoreToolbarYes { get; set; }

        [System.ComponentModel.DefaultValueAttribute("No, do not ignore this toolbar")]
        [AbSettings.GermanAttribute("Nein, diese Toolbar nicht ignorieren")]
        public string IgnoreToolbarNo { get; set; }
        #endregion

        #region MainWindow
        /// <summary>
        /// Main window texts; same English text as SettingsTabTitle but a separate key.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Settings")]
        [AbSettings.GermanAttribute("Einstellungen")]
        public string MainWindow_Settings { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Close")]
        [AbSettings.GermanAttribute("Schließen")]
        public string MainWindow_Close { get; set; }
        #endregion

        #region SettingsView
        /// <summary>
        /// Settings view texts, prefixed SettingsView_ except where noted.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Language")]
        [AbSettings.GermanAttribute("Sprache")]
        public string SettingsView_LanguageTitel { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Version")]
        [AbSettings.GermanAttribute("Version")]
        public string SettingsView_Version { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Toolbar Definitions")]
        [AbSettings.GermanAttribute("Toolbar Definitionen")]
        public string SettingsView_ToolbarDefinitions { get; set; }

        /// <summary>
        /// The English text ends with a trailing space after the colon, the German one does not;
        /// each is written to its file as it stands.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Please select you favorite language: ")]
        [AbSettings.GermanAttribute("Bitte wählen Sie ihre bevorzugte Sprache aus:")]
        public string SettingsView_LanguageDescription { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Search for update")]
        [AbSettings.GermanAttribute("Jetzt nach Updates suchen")]
        public string SettingsView_CheckForUpdates { get; set; }

        /// <summary>
        /// Removal result texts, one key for success and one for failure.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("The toolbar removal was successful!")]
        [AbSettings.GermanAttribute("Die Toolbar Bereinigung wurde erfolgreich durchgeführt!")]
        public string RemovalResultSuccess { get; set; }

        [System.ComponentModel.DefaultValueAttribute("The toolbar removal could not remove all toolbars completely.")]
        [AbSettings.GermanAttribute("Die Toolbar Bereinigung konnte leider nicht alle Toolbars komplett entfernen.")]
        public string RemovalResultFailure { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Automatically look for Updates")]
        [AbSettings.GermanAttribute("Automatisch nach Updates suchen")]
        public string SettingsView_AutomaticallyLookForUpdates { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Reset ignored Toolbars")]
        [AbSettings.GermanAttribute("Ignorierte Toolbars zurücksetzen")]
        public string SettingsView_ResetIgnoredDefinitions { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Reset")]
        [AbSettings.GermanAttribute("Zurücksetzen")]
        public string SettingsView_ResetIgnoredDefinitionsLink { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Reset Homepage after Toolbar removal")]
        [AbSettings.GermanAttribute("Startseite nach Toolbar-Löschung zurücksetzen")]
        public string SettingsView_ResetHomepage { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Enables the reset of the homepage to the given address")]
        [AbSettings.GermanAttribute("Aktiviert die Rücksetzung der Startseite auf die vorgegebene Adresse")]
        public string SettingsView_ResetHomepageTooltip { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Scan System automatically after user login")]
        [AbSettings.GermanAttribute("System automatisch bei Benutzeranmeldung scannen")]
        public string SettingsView_AutoScanOnLogin { get; set; }

        /// <summary>
        /// The 30-minute interval is literal text in both languages and in the tooltip below;
        /// nothing here reads it from a setting, so a different interval needs all four strings
        /// edited.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Scan System automatically every 30 minutes")]
        [AbSettings.GermanAttribute("System automatisch alle 30 Minuten scannen")]
        public string SettingsView_ContiniousScan { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Enables the automatic scan for toolbars upon login of the user")]
        [AbSettings.GermanAttribute("Aktiviert die automatische Überprüfung auf Toolbars bei Anmeldung des Benutzers")]
        public string SettingsView_AutoScanOnLoginTooltip { get; set; }

        /// <summary>
        /// Tooltip pair of SettingsView_ContiniousScan; repeats the fixed interval.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Enables the automatic scan for toolbars every 30 minutes")]
        [AbSettings.GermanAttribute("Aktiviert die automatische Überprüfung auf Toolbars alle 30 Minuten")]
        public string SettingsView_ContiniousScanTooltip { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Software-Updates")]
        [AbSettings.GermanAttribute("Software-Updates")]
        public string SettingsView_SoftwareUpdatesTitle { get; set; }

        /// <summary>
        /// Tooltip for the automatic update check setting.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Enables the automatic check upon program-start, if there exists a newer program version on the server")]
        [AbSettings.GermanAttribute("Aktiviert die automatisch Überprüfung bei Programm-Start, ob eine neuere Programm-Version auf dem Server vorliegt")]
        public string SettingsView_AutoSoftwareUpdatesTooltip { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Log-Files")]
        [AbSettings.GermanAttribute("Log-Dateien")]
        public string SettingsView_LogsTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Log-Files are containing messages, which could help to find reasons for errors.")]
        [AbSettings.GermanAttribute("Log-Dateien enthalten Meldungen, die bei Fehlern auf die Fehlerquelle hinweisen können.")]
        public string SettingsView_LogsDescription { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Ignored Toolbars")]
        [AbSettings.GermanAttribute("Ignorierte Toolbars")]
        public string SettingsView_IgnoredToolbarsTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Ignored Toolbars are skipped while scanning and won't be shown for removal.")]
        [AbSettings.GermanAttribute("Ignorierte Toolbars werden bei einer Überprüfung übersprungen und somit auch nicht angezeigt.")]
        public string SettingsView_IgnoredToolbarsDescription { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Resets all ignored toolbars")]
        [AbSettings.GermanAttribute("Setzt alle ignorierten Toolbars zurück")]
        public string SettingsView_IgnoredToolbarsDescriptionTooltip { get; set; }

        /// <summary>
        /// Tooltip for creating a language file; the file format is whatever AbFlexTrans writes.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Creates a language file to translate the program to a missing language")]
        [AbSettings.GermanAttribute("Erstellt eine Sprachdatei um das Programm in eine fehlende Sprache zu übersetzen")]
        public string SettingsView_MissingLanguageTooltip { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Opens the log file directory")]
        [AbSettings.GermanAttribute("Öffnet den Log-Datei Ordner")]
        public string SettingsView_LogFolderTooltip { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Checks if a newer program version exists on the server")]
        [AbSettings.GermanAttribute("Überprüft ob eine neue Programm-Version auf dem Server vorliegt")]
        public string SettingsView_CheckUpdateTooltip { get; set; }

        /// <summary>
        /// Tooltip for the field whose default value is DefaultHomepage below.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("The internet adress which will be set as homepage")]
        [AbSettings.GermanAttribute("Die Internet Adresse, welche als Startseite gesetzt wird")]
        public string DefaultHomepageTooltip { get; set; }

        /// <summary>
        /// Running / not-running tooltip pairs, one per browser.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Internet Explorer is running!")]
        [AbSettings.GermanAttribute("Internet Explorer ist aktiv!")]
        public string OpenIeTooltip { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Firefox is running!")]
        [AbSettings.GermanAttribute("Firefox ist aktiv!")]
        public string OpenFirefoxTooltip { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Chrome is running!")]
        [AbSettings.GermanAttribute("Chrome ist aktiv!")]
        public string OpenChromeTooltip { get; set; }

        /// <summary>
        /// Negative counterparts of the tooltips above; the English texts differ in their end
        /// punctuation, as written.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Internet Explorer is not running!")]
        [AbSettings.GermanAttribute("Internet Explorer ist nicht aktiv")]
        public string NotOpenIeTooltip { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Firefox is not running")]
        [AbSettings.GermanAttribute("Firefox ist nicht aktiv")]
        public string NotOpenFirefoxTooltip { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Chrome is not running")]
        [AbSettings.GermanAttribute("Chrome ist nicht aktiv")]
        public string NotOpenChromeTooltip { get; set; }

        /// <summary>
        /// Purchase dialog texts.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Buy full version")]
        [AbSettings.GermanAttribute("Vollversion kaufen")]
        public string Buy_Title { get; set; }

        /// <summary>
        /// {0} takes the number of removals still allowed in the test version.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Test version: removal of {0} toolbar(s) left")]
        [AbSettings.GermanAttribute("Test-Version: Entfernung von {0} Toolbar(s) verbleibend")]
        public string AvailableTbRemovals { get; set; }

        /// <summary>
        /// Text for the test version; Buy_InfoText below is the variant for the LITE version.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("This version of ToolbarTerminator is a trial version.\n\nThe full version \"ToolbarTerminator\" removes the limitation to remove just one toolbar, the system can be scanned upon user login and is a version without this dialog.")]
        [AbSettings.GermanAttribute("Diese Version von ToolbarTerminator ist eine Testversion.\n\nIn der Vollversion \"ToolbarTerminator\" unterliegen Sie nicht mehr der Einschränkung nur zwei Toolbars zu entfernen, das System kann bei Benutzer Anmeldung überprüft werden und ist eine Version ohne diesen Dialog.")]
        public string Buy_InfoText_Test { get; set; }

        [System.ComponentModel.DefaultValueAttribute("This version of ToolbarTerminator is a LITE version.\n\nThe full version \"ToolbarTerminator\", the system can be scanned upon user login and is a version without this dialog.")]
        [AbSettings.GermanAttribute("Diese Version von ToolbarTerminator ist eine LITE-Version.\n\nIn der Vollversion \"ToolbarTerminator\" kann das System auch bei Benutzer Anmeldung überprüft werden und ist eine Version ohne diesen Dialog.")]
        public string Buy_InfoText { get; set; }

        /// <summary>
        /// The English label includes a price, the German label does not; both are written to the
        /// files as they stand.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Yes, I want to buy the full version for 19,90€")]
        [AbSettings.GermanAttribute("Ja, ich möchte die Vollversion kaufen")]
        public string Buy_YesTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("The full version of \"ToolbarTerminator\" for 19,90€ removes all program limitations")]
        [AbSettings.GermanAttribute("Die Vollversion von \"ToolbarTerminator\" für 19,90€ entfernt alle Programm-Einschränkungen")]
        public string Buy_YesText { get; set; }

        [System.ComponentModel.DefaultValueAttribute("No, I don't want to buy \"ToolbarTerminator\"")]
        [AbSettings.GermanAttribute("Nein, ich möchte \"ToolbarTerminator\" nicht kaufen")]
        public string Buy_NoTitle { get; set; }

        /// <summary>
        /// The quotation marks are part of the text itself.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("\"Thanks a lot for your support!\"")]
        [AbSettings.GermanAttribute("\"Vielen Dank für ihre Unterstützung!\"")]
        public string Buy_PersonalNote { get; set; }

        [System.ComponentModel.DefaultValueAttribute("CEO")]
        [AbSettings.GermanAttribute("Geschäftsführer")]
        public string Buy_PersonalPosition { get; set; }

        /// <summary>
        /// Generic "empty" label.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Empty")]
        [AbSettings.GermanAttribute("Leer")]
        public string Empty { get; set; }

        /// <summary>
        /// Window titles for reporting a missing toolbar, the about view and key activation.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Report Missing Toolbar")]
        [AbSettings.GermanAttribute("Fehlende Toolbar melden")]
        public string MissingToolbarTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("About ToolbarTerminator")]
        [AbSettings.GermanAttribute("Über ToolbarTerminator")]
        public string AboutAppTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Key-Activation ToolbarTerminator")]
        [AbSettings.GermanAttribute("Freischaltcode ToolbarTerminator")]
        public string CoBiCodeTitle { get; set; }

        /// <summary>
        /// Labels of the missing-toolbar report form, followed by its success and failure messages.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Report Toolbar")]
        [AbSettings.GermanAttribute("Toolbar melden")]
        public string MissingToolbarSend { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Installed in Browser")]
        [AbSettings.GermanAttribute("Installiert in Browser")]
        public string MissingToolbarBrowserTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Your E-Mail Address")]
        [AbSettings.GermanAttribute("Ihre E-Mail Adresse")]
        public string EmailTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Toolbar Name")]
        [AbSettings.GermanAttribute("Name der Toolbar")]
        public string MissingToolbarNameTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Mandatory")]
        [AbSettings.GermanAttribute("Erforderlich")]
        public string MissingToolbarMandatory { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Probably installed by")]
        [AbSettings.GermanAttribute("Wahrscheinlich installiert durch")]
        public string MissingToolbarInstallationTitle { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Comment")]
        [AbSettings.GermanAttribute("Kommentar")]
        public string MissingToolbarCommentsTitle { get; set; }

        /// <summary>
        /// The German success text carries two extra trailing line breaks.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Thanks for your support.\n\nThe toolbar was reported successfully!")]
        [AbSettings.GermanAttribute("Danke für ihre Unterstützung.\n\nDie Toolbar wurde erfolgreich gemeldet!\n\n")]
        public string MissingToolbarSuccess { get; set; }

        [System.ComponentModel.DefaultValueAttribute("The toolbar could not be reported.\n\nMaybe, it is a problem with your internet connection.")]
        [AbSettings.GermanAttribute("Die Toolbar konnte nicht gemeldet werden.\n\nEs könnte ein Problem mit ihrer Internet Verbindung sein.")]
        public string MissingToolbarFailure { get; set; }

        /// <summary>
        /// {0} takes the update address that could not be reached.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Update URL {0} is not reachable at the moment")]
        [AbSettings.GermanAttribute("Die Update URL {0} ist momentan nicht erreichbar.")]
        public string UpdateUrlNotReachable { get; set; }

        [System.ComponentModel.DefaultValueAttribute("No update was found.")]
        [AbSettings.GermanAttribute("Es wurde kein Update gefunden.")]
        public string NoUpdateFound { get; set; }
        #endregion

        /// <summary>
        /// An address rather than a text: English and German entries differ, so the default
        /// homepage follows the selected language. It passes through the same fill, defaulting and
        /// file-writing path as every text.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("https://www.google.com")]
        [AbSettings.GermanAttribute("https://www.google.de")]
        public string DefaultHomepage { get; set; }

        /// <summary>
        /// Language-dependent contact address, handled like DefaultHomepage.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("https://www.obrotia.net/contact")]
        [AbSettings.GermanAttribute("https://www.obrotia.de/contact")]
        public string ContactWebsite { get; set; }

        /// <summary>
        /// Prompt and header of the search provider dialog.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("A toolbar has been removed. Please select your Standard Search Provider for Internet Explorer:")]
        [AbSettings.GermanAttribute("Eine Toolbar wurde entfernt. Bitte wählen Sie Ihren Standard-Suchanbieter für den Internet Explorer:")]
        public string ResetSearchProviderDialog { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Select Search Provider")]
        [AbSettings.GermanAttribute("Search Provider auswählen")]
        public string ResetSearchProviderHeader { get; set; }

        #region Descriptions

        /// <summary>
        /// Each toolbar description is found by name: GetToolbarDescription builds "Description_"
        /// plus the toolbar name with every character other than ASCII letters and digits removed.
        /// A new toolbar needs a property named that way, or callers fall back to their own text.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Integrates Avast functionalities in browsers")]
        [AbSettings.GermanAttribute("Integriert die Avast Funktionalitäten in Browser")]
        public string Description_AvastBrowserToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates the Yahoo! services into browsers")]
        [AbSettings.GermanAttribute("Integriert die Yahoo! Dienste in Browser")]
        public string Description_YahooToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates the Ask.com services into browsers and changes and changes the standard search to Ask.com")]
        [AbSettings.GermanAttribute("Integriert die Ask.com Dienste in Browser und ändert die Standard-Suche auf Ask.com")]
        public string Description_AskcomToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Offers a movie download and integrates some internet services into browser")]
        [AbSettings.GermanAttribute("Bietet einen Film-Download an und integriert einige Internet-Dienste in Browser")]
        public string Description_MoviesToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Offers a music download and integrates some internet services into browser")]
        [AbSettings.GermanAttribute("Bietet einen Musik-Download an und integriert einige Internet-Dienste in Browser")]
        public string Description_MusicToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to search.conduit.com and protect it for changes")]
        [AbSettings.GermanAttribute("Ändert die Browser Startseite auf search.conduit.com und schützt dies vor Veränderungen")]
        public string Description_ConduitSearch { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to Snap.Do search and integrates some internet services to browser")]
        [AbSettings.GermanAttribute("Ändert die Startseite auf die Snap.Do Suche und integriert einige Internet Dienste in Browser")]
        public string Description_SnapDoToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Detects a browser homepage change and revert it")]
        [AbSettings.GermanAttribute("Erkennt Änderungen von Browser Startseiten macht diese rückgängig")]
        public string Description_SearchProtect { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates advertisement and other Yontoo services into browser")]
        [AbSettings.GermanAttribute("Integriert Werbung und andere Dienste von Yontoo in Browser")]
        public string Description_YontooToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage and shows advertisment in the browser")]
        [AbSettings.GermanAttribute("Ändert die Startseite auf funmoods und zeigt Werbung im Browser an")]
        public string Description_FunmoodsToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates the DealPly services into browser")]
        [AbSettings.GermanAttribute("Integriert die DealPly Dienste in Browser")]
        public string Description_DealPlyToolbar { get; set; }

        /// <summary>
        /// Like every entry here, English and German texts are separate attributes and are stored
        /// without cross-checking each other.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Configures browsers for the Babylon Search")]
        [AbSettings.GermanAttribute("Konfiguriert Browser für die Delta Suche")]
        public string Description_OscarDeltaWebSearch { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to websearches.com")]
        [AbSettings.GermanAttribute("Ändert die Browser Startseite zu websearches.com")]
        public string Description_Webssearches { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage and shows advertisments")]
        [AbSettings.GermanAttribute("Ändert die Browser Startseite und zeigt Werbung im Browser an")]
        public string Description_ValueApps { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the \"New Tab\" settings to QuickStart services")]
        [AbSettings.GermanAttribute("Ändert die Einstellung für neue Karteikarten im Browser auf QuickStart Dienste")]
        public string Description_QuickStart { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to flowsurf.net")]
        [AbSettings.GermanAttribute("Ändert die Browser Startseite zu flowsurf.net")]
        public string Description_FlowsurfSearch { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to buenosearch.com")]
        [AbSettings.GermanAttribute("Ändert die Browser Startseite zu buenosearch.com")]
        public string Description_BuenoSearch { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Configures browsers for the Babylon Search")]
        [AbSettings.GermanAttribute("Konfiguriert Browser auf die Babylon Suche")]
        public string Description_BabylonToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates ICQ functunality into browsers")]
        [AbSettings.GermanAttribute("Integriert ICQ Funktionalitäten in Browser")]
        public string Description_ICQToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to sweetim.com and integrates SweetIM services in browser")]
        [AbSettings.GermanAttribute("Ändert die Browser Startseite auf sweetim.com und integriert SweetIM Dienste in Browser")]
        public string Description_SweetPacksToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates jZip and some internet services in browsers")]
        [AbSettings.GermanAttribute("Integriert jZip und einige Internet-Dienste lin Browser")]
        public string Description_jZIPToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates AllIn1Convert functionality to the browser and changes the browser homepage to Ask.com")]
        [AbSettings.GermanAttribute("Integriert AllIn1Convert Funktionalität in Browser und ändert die Startseite auf Ask.com")]
        public string Description_AllIn1ConvertToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates a toolbar to download Youtube videos into the browser")]
        [AbSettings.GermanAttribute("Integriert eine Toolbar in Browser um Youtube videos herunter zu laden")]
        public string Description_YoutubeDownloadToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to searchqu and integrate some internet services into the browser")]
        [AbSettings.GermanAttribute("Ändert die Browser Startseite zu Searchqu und integriert einige Internet Dienste in Browser")]
        public string Description_Searchqu { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates SupraSavings advertisment display into the browser")]
        [AbSettings.GermanAttribute("Integriert SupraSavings Werbeeinblendungen in Browser")]
        public string Description_SupraSavings { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to search.iminent.com and integrates IMinent services into browsers")]
        [AbSettings.GermanAttribute("Ändert die Browser Startseite zu search.iminent.com und integriert IMinent Dienste in Browser")]
        public string Description_IMinentToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Blocks some websites and changes the default search engine to its own")]
        [AbSettings.GermanAttribute("Blockiert einige Internet Seiten und ändert die Standard-Suche auf ihre eigene")]
        public string Description_WiseConvert { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to alexa.com and integrates Alexa services to browsers")]
        [AbSettings.GermanAttribute("Ändert die Browser Startseite zu Alexa.com und integriert Alexa Dienste in Browser")]
        public string Description_AlexaToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the default search engine to Bing and integrates Bing services to browsers")]
        [AbSettings.GermanAttribute("Ändert die Standard-Suche auf Bing und integriert Bing Dienste in Browser")]
        public string Description_BingToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to MySearch and integrates Incredibar services to browsers")]
        [AbSettings.GermanAttribute("Ändert die Browser Startseite auf MySearch und integriert Incredibar Dienste in Browser")]
        public string Description_Incredibar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to MyWebSearch and integrates Zwinky services to browsers")]
        [AbSettings.GermanAttribute("Ändert die Browser Startseite auf MyWebSearch und integriert Zwinky Dienste in Browser")]
        public string Description_ZwinkyToolbar { get; set; }

        /// <summary>
        /// Same texts as Description_SearchProtect but its own key, so each toolbar name finds its
        /// own property.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Detects a browser homepage change and revert it")]
        [AbSettings.GermanAttribute("Erkennt Änderungen von Browser Startseiten macht diese rückgängig")]
        public string Description_BrowserProtect { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the default search engine to SearchTheWeb")]
        [AbSettings.GermanAttribute("Ändert die Standard-Suche auf SearchTheWeb")]
        public string Description_SearchTheWeb { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to Ask.com and integrates Doc2Pdf functions into browsers")]
        [AbSettings.GermanAttribute("Ändert die Browser Homepage zu Ask.com und integriert Doc2Pdf Funktionalität in Browser")]
        public string Description_DOCtoPDFToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Shows advertisment and adds itself into the adress bar")]
        [AbSettings.GermanAttribute("Zeigt Werbung an und integriert sich selber in die Adress-Zeile")]
        public string Description_BestMarkIt { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates itself into the adress bar and display advertisement")]
        [AbSettings.GermanAttribute("Integriert sich in die Adress-Zeile und zeigt Werbung an")]
        public string Description_WeatherItUp { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates the MIXI.DJ services into browser")]
        [AbSettings.GermanAttribute("Integriert die MIXI.DJ Dienste in Browser")]
        public string Description_MIXIDJToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the homepage to isearch.omiga-plus and protect the setting for changes")]
        [AbSettings.GermanAttribute("Ändert die Startseite zu isearch.omiga-plus und schützt diese Einstellung vor Änderungen")]
        public string Description_isearchomigaplusToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the homepage to search.trovi.com")]
        [AbSettings.GermanAttribute("Ändert die Startseite zu search.trovi.com")]
        public string Description_TroviSearch { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates a toolbar into browser to offer the fbDownloader functionalities")]
        [AbSettings.GermanAttribute("Integriert eine Toolbar um fbDownloader Funktionalitäten an zu bieten")]
        public string Description_FBDownloaderToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates the Yandex services into browser")]
        [AbSettings.GermanAttribute("Integriert die Yandex Dienste in Browser")]
        public string Description_YandexToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the homepage to mywebsearch.com")]
        [AbSettings.GermanAttribute("Ändert die Startseite zu mywebsearch.com")]
        public string Description_MyWebSearchToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the homepage to websearch.com")]
        [AbSettings.GermanAttribute("Ändert die Startseite zu websearch.com")]
        public string Description_WebSearchToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the homepage to default-search.net")]
        [AbSettings.GermanAttribute("Ändert die Startseite zu default-search.net")]
        public string Description_defaultsearchnet { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the homepage and integrates a toolbar for it's services")]
        [AbSettings.GermanAttribute("Ändert die Startseite und integriert eine Toolbar für seine Dienste")]
        public string Description_ABToolsToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Integrates a toolbar to manage the AVG security features")]
        [AbSettings.GermanAttribute("Integriert eine Toolbar in Browser um die AVG Sicherheitsfunktionen zu steuern")]
        public string Description_AVGSecurityToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes browser homepage and redirects searches to omiga-plus.com")]
        [AbSettings.GermanAttribute("Ändert die Startseite auf omiga-plus.com und setzt sich als Standart Suchmaschine")]
        public string Description_OmigaPlusToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to websearches.com")]
        [AbSettings.GermanAttribute("Ändert die Startseite auf websearches.com")]
        public string Description_WebsSearchesToolbar { get; set; }

        [System.ComponentModel.DefaultValueAttribute("Changes the browser homepage to sweet-page.com search and alters the Windows system seriuosly")]
        [AbSettings.GermanAttribute("Ändert die Startseite auf die sweet-page.com Suche und verändert das System enorm")]
        public string Description_SweetPageToolbar { get; set; }

        /// <summary>
        /// A property name may start with a digit after the prefix, since GetPropertyName keeps
        /// digits.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("Changes browser homepage and redirects searches to 22find.com")]
        [AbSettings.GermanAttribute("Ändert die Startseite und leitet Suchanfragen an 22find.com weiter")]
        public string Description_22findToolbar { get; set; }
        #endregion

        /// <summary>
        /// Gives the language specific buy link
        /// </summary>
        public string GetBuyLink()
        {
            // Reads a Settings property named "BuyLink_" plus the current language code from the
            // object C.S. For language "de" the name is "BuyLink_de". A missing property makes
            // GetProperty return null and the chained call throw, which the catch turns into an
            // empty string.
            try
            {
                return (string)typeof(ToolbarTerminator.Properties.Settings).GetProperty("BuyLink_" + this.GetLanguageShortLettersLowercase()).GetValue(C.S, null);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gives the link to the language specific homepage
        /// </summary>
        public string GetProgramWebsiteLink()
        {
            try
            {
                // Same lookup scheme with the "WebsiteLink_" prefix; a language without a matching
                // setting yields an empty string instead of an exception.
                return (string)typeof(ToolbarTerminator.Properties.Settings).GetProperty("WebsiteLink_" + this.GetLanguageShortLettersLowercase()).GetValue(C.S, null);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gives the homepage of the company in the region of the language
        /// </summary>
        public string GetCompanyWebsiteLink()
        {
            try
            {
                // Reads from Settings.Default instead of C.S. On any failure it retries with the
                // "CompanyUrl_en" setting; that second lookup is outside the try, so an exception
                // there reaches the caller.
                return (string)typeof(ToolbarTerminator.Properties.Settings).GetProperty("CompanyUrl_" + this.GetLanguageShortLettersLowercase()).GetValue(ToolbarTerminator.Properties.Settings.Default, null);
            }
            catch (Exception)
            {
                return (string)typeof(ToolbarTerminator.Properties.Settings).GetProperty("CompanyUrl_" + "en").GetValue(ToolbarTerminator.Properties.Settings.Default, null);
            }
        }

        /// <summary>
        /// Gives the name of the language specific manual
        /// </summary>
        public string GetManualName()
        {
            try
            {
                // With no language set the code is null and concatenation gives "ManualName_",
                // which only matches if such a setting exists; otherwise the catch returns an
                // empty string and HasManual reports false.
                string manualSetting = "ManualName_" + this.GetLanguageShortLettersLowercase();
                return (string)typeof(ToolbarTerminator.Properties.Settings).GetProperty(manualSetting).GetValue(C.S, null);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gives the localized description of the specific toolbar
        /// </summary>
        public string GetToolbarDescription(string toolbarName, string fallbackValue)
        {
            try
            {
                // Example: "My-Tool Bar 2" becomes "MyToolBar2", so the lookup is
                // Description_MyToolBar2. If no such property exists, GetProperty returns null and
                // the exception lands in the catch, giving fallbackValue. A null toolbarName also
                // ends in the fallback, since the regex replace throws on null.
                string toolbarProperty = "Description_" + GetPropertyName(toolbarName);
                // An existing property whose value is null returns null, not the fallback; the
                // fallback is used only on exceptions.
                return (string)typeof(ToolbarTerminator.Language).GetProperty(toolbarProperty).GetValue(this, null);
            }
            catch (Exception)
            {
                return fallbackValue;
            }
        }

        #region SettingsView

        public ImageSource ChromeManualImage1
        {
            // Looks up a fixed application resource key; FindResource throws if the key is
            // missing, and the direct cast throws if the resource is not an ImageSource.
            get { return (ImageSource)App.Current.FindResource("TutorialChromeMenu"); }
        }
        public ImageSource ChromeManualImage2
        {
            // The resource key depends on Language.Instance.IsGerman(), not on this object, so it
            // follows the shared instance's language. The "as" cast yields null when the resource
            // is of another type.
            get { return App.Current.FindResource(Language.Instance.IsGerman() ? "TutorialChromeSettingsDe" : "TutorialChromeSettings") as ImageSource; }
        }
        public ImageSource ChromeManualImage3
        {
            // Same key choice as ChromeManualImage2 with the homepage tutorial images;
            // allPropertyChanged makes bindings re-read it after a language change.
            get { return App.Current.FindResource(Language.Instance.IsGerman() ? "TutorialChromeHomepageDe" : "TutorialChromeHomepage") as ImageSource; }
        }

        /// <summary>
        /// Derived on every read from GetManualName, so it changes with the language without its
        /// own backing field.
        /// </summary>
        public bool HasManual { get { return !String.IsNullOrEmpty(GetManualName()); } }

        #endregion


        /// <summary>
        /// Removes every character other than ASCII letters and digits, so spaces, dots, hyphens
        /// and non-ASCII letters all disappear. Example: "a.b c-1" becomes "abc1". Passing null
        /// throws from Regex.Replace.
        /// </summary>
        public static string GetPropertyName(string toolbarName)
        {
            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9]");
            return rgx.Replace(toolbarName, "");
        }
    }
}
