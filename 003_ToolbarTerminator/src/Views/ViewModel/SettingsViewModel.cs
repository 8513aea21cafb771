/*
 * View model for the settings screen. The constructor builds one wrapper per available language
 * and loads the ResetHomepage and HomepageUrl entries, falling back to defaults. Property setters
 * write to G.Sk right away and raise change notifications. The two scan properties read whether a
 * per-user scheduled task exists. Turning a scan on only opens the buy form, while turning it off
 * deletes the task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AbFlexTrans;
using AbSettings;

namespace ToolbarTerminator.Views.ViewModel
{
    public class SettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// This list is filled once in the constructor, so it does not change if G.GetLanguages()
        /// later returns something different.
        /// </summary>
        private readonly List<LanguageViewModel> _languages = new List<LanguageViewModel>();
        private bool _resetHomepage;
        private string _homepageUrl;
        /// <summary>
        /// The user name is captured once and appended to both task names, so each user has
        /// separate tasks.
        /// </summary>
        private readonly string _userName;

        public SettingsViewModel()
        {
            _userName = Environment.UserName;
            foreach (LanguageInfo info in G.GetLanguages())
                _languages.Add(new LanguageViewModel(info));

            // Only the stored string "1" reads as true. A missing entry defaults to true.
            var setting = G.Sk.GetEntry("ResetHomepage");
            if (setting != null)
                ResetHomePage = setting.Value == "1";
            else
                ResetHomePage = true; // Default value
            
            var hpsetting = G.Sk.GetEntry("HomepageUrl");
            // The fallback comes from Language.Instance.DefaultHomepage and, like above, is saved
            // by the setter.
            HomepageUrl = hpsetting != null ? hpsetting.Value : Language.Instance.DefaultHomepage; // Default value
        }

        public List<LanguageViewModel> Languages
        {
            get { return _languages; }
        }

        public LanguageViewModel Selected
        {
            get
            {
                // This returns null when no wrapper matches the current language id.
                return _languages.FirstOrDefault(
                    model => model.LanguageInfo.LanguageId == G.Language.LanguageId);
            }
            set
            {
                // Value must not be null, or this line throws NullReferenceException.
                G.Language = value.LanguageInfo;
                InvokePropertyChanged("Selected");
            }
        }

        public string Version
        {
            // This produces "Year (AppVersion)", for example "<Year> (<AppVersion>)".
            get { return string.Format("{0} ({1})", G.S.Year, G.S.AppVersion); }
        }

        public bool ResetHomePage
        {
            get { return _resetHomepage; }
            set
            {
                _resetHomepage = value;
                G.Sk.SetEntry("ResetHomepage", _resetHomepage);
                InvokePropertyChanged("ResetHomePage");
            }
        }

        public string HomepageUrl
        {
            get { return _homepageUrl; }
            set
            {
                _homepageUrl = value;
                G.Sk.SetEntry("HomepageUrl", _homepageUrl);
                InvokePropertyChanged("HomepageUrl");
            }
        }

        public bool StartScan
        {
            get
            {
                // For the user name "admin", the task queried is "Toolbar Terminator
                // AutoScan_admin".
                return TTCommons.Utils.TaskHelper.IsTaskScheduled(
                    "Toolbar Terminator AutoScan_" + _userName);
            }
            set
            {
                // Setting true schedules nothing here; it only shows BuyFormViewer modally. The
                // notification below then makes bindings re-read the getter, so the box shows true
                // only if that task now exists.
                if (value)
                    new Forms.BuyFormViewer().ShowDialog();
                else
                    TTCommons.Utils.TaskHelper.DeleteTask(
                        "Toolbar Terminator AutoScan_" + _userName);
                InvokePropertyChanged("StartScan");
            }
        }

        public bool ContinousScan
        {
            get
            {
                // The exact spelling "Continous" must match the name used by DeleteTask below.
                return TTCommons.Utils.TaskHelper.IsTaskScheduled(
                    "Toolbar Terminator Continous Scan_" + _userName);
            }
            set
            {
                if (value)
                    new Forms.BuyFormViewer().ShowDialog();
                else
                    TTCommons.Utils.TaskHelper.DeleteTask(
                        "Toolbar Terminator Continous Scan_" + _userName);
                InvokePropertyChanged("ContinousScan");
            }
        }

        public bool AutomaticUpdatesEnabled
        {
            get
            {
                return C.Instance.AutomaticUpdatesEnabled;
            }
            set
            {
                // Unlike the other setters, this one raises no property change notification.
                C.Instance.AutomaticUpdatesEnabled = value;
            }
        }
    }
}
