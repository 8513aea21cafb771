/*
 * Exposes one shared overview state to the UI. It passes CrapSource's scan list and its scanning
 * and removing flags through, and holds the user's removal choices. The private constructor
 * subscribes once to CrapSource.Instance. It re-raises that source's "List", "IsScanning" and
 * "IsRemoving" changes as its own "UnwantedStuffList", "IsScanning" and "IsRemoving"
 * notifications, so bindings on this model refresh when the source changes. The other properties
 * are plain fields or direct reads of global state.
 */
using System.Collections.Generic;
using System.ComponentModel;
using BraveLor;
using AbGui;
using AbSettings;
using System.Windows;
using ToolbarTerminator.Entities;

using ToolbarTerminator.Sources;
using TTCommons;

namespace ToolbarTerminator.Views.ViewModel
{
    public class OverviewModel : ViewModelBase
    {
        private readonly List<BrowserType> _removeInBrowser = new List<BrowserType>();
        private bool _shouldRemove;
        private bool _shouldRestart;
        private CrapDefinition _ignoreToolbarDef;

        private OverviewModel()
        {
            CrapSource.Instance.PropertyChanged += delegate(object sender, PropertyChangedEventArgs args)
                {
                    if (args.PropertyName == "List")
                    {
                        InvokePropertyChanged("UnwantedStuffList");
                    }

                    if (args.PropertyName == "IsScanning")
                    {
                        InvokePropertyChanged("IsScanning");
                    }

                    if (args.PropertyName == "IsRemoving")
                    {
                        InvokePropertyChanged("IsRemoving");
                    }
                };
        }

        public static OverviewModel Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns a new dictionary copied from the source on each read, so the caller never holds
        /// or changes CrapSource's own dictionary. It returns null while the source list is null.
        /// </summary>
        public Dictionary<CrapDefinition, CrapListItem> UnwantedStuffList
        {
            get
            {
                var list = CrapSource.Instance.List;
                if (list == null)
                {
                    return null;
                }
                return new Dictionary<CrapDefinition, CrapListItem>(list);
            }
        }

        public bool IsScanning
        {
            get { return CrapSource.Instance.IsScanning; }
        }

        public bool IsRemoving
        {
            get { return CrapSource.Instance.IsRemoving; }
        }

        public bool ShouldRemove
        {
            get { return _shouldRemove; }
            set
            {
                _shouldRemove = value;

                // Each time ShouldRemove is set, MainModel's service-stopped flag is also
                // refreshed from AdminService.IsRunning.
                MainModel.Instance.IsServiceStopped = !AdminService.IsRunning;

                InvokePropertyChanged("ShouldRemove");
            }
        }

        /// <summary>
        /// Hands out the single mutable list. Callers add or remove browsers directly, and no
        /// change notification is raised for that.
        /// </summary>
        public List<BrowserType> RemoveInBrowser
        {
            get { return _removeInBrowser; }
        }

        public bool ShouldRestart
        {
            get { return _shouldRestart; }
            set
            {
                _shouldRestart = value;
                InvokePropertyChanged("ShouldRestart");
            }
        }

        public bool IsTestVersion
        {
            get { return G.LicenseType == LicenseType.TestVersion; }
        }

        public CrapSource CrapListSource
        {
            get { return CrapSource.Instance; }
        }

        public CrapDefinition IgnoreToolbarDef
        {
            get { return _ignoreToolbarDef; }
            set
            {
                _ignoreToolbarDef = value;
                InvokePropertyChanged("IgnoreToolbarDef");
            }
        }

        /// <summary>
        /// Created during type initialisation, so the CrapSource subscription is in place before
        /// Instance is first used. The handler is never removed.
        /// </summary>
        private static readonly OverviewModel _instance = new OverviewModel();
    }
}
