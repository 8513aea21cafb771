/*
 * View model that waits for Internet Explorer, Firefox and Chrome to close before removal starts.
 * Init reads each browser's current state. If none is open, removal starts at once; otherwise a
 * ProcessTimer is started. Its BrowserChanges events refresh the flags and retry. Once all three
 * are closed, the timer is stopped and CrapSource.Instance.Remove is called.
 */
using System.Collections.Generic;
using AbSettings;
using ToolbarTerminator.Sources;
using ToolbarTerminator.Utils;
using TTCommons;
using TTCommons.Utils;

namespace ToolbarTerminator.Views.ViewModel
{
    internal class BrowserOpenWaitModel : ViewModelBase
    {
        /// <summary>
        /// Only these three browsers are watched, matching the three flags below.
        /// </summary>
        private readonly ProcessTimer _processTimer =
            new ProcessTimer(new List<BrowserType>
            {
                BrowserType.Ie,
                BrowserType.Firefox,
                BrowserType.Chrome
            });

        public BrowserOpenWaitModel()
        {
            _processTimer.BrowserChanges += BrowserHasBeenChanged;
        }

        private bool _ieActive;

        public bool IEActive
        {
            get => _ieActive;
            private set
            {
                _ieActive = value;
                InvokePropertyChanged("IEActive");
            }
        }

        private bool _firefoxActive;

        public bool FirefoxActive
        {
            get => _firefoxActive;
            private set
            {
                _firefoxActive = value;
                InvokePropertyChanged("FirefoxActive");
            }
        }

        private bool _chromeActive;

        public bool ChromeActive
        {
            get => _chromeActive;
            private set
            {
                _chromeActive = value;
                InvokePropertyChanged("ChromeActive");
            }
        }

        private bool _requestConfirmation;

        public bool RequestConfirmation
        {
            get => _requestConfirmation;
            set
            {
                _requestConfirmation = value;
                InvokePropertyChanged("RequestConfirmation");
            }
        }

        /// <summary>
        /// Reads the current state before starting the timer. If no browser is open, removal starts
        /// immediately and the timer never runs.
        /// </summary>
        public void Init()
        {
            RequestConfirmation = false;

            IEActive = InstallManager.IsBrowserActive(BrowserType.Ie);
            FirefoxActive = InstallManager.IsBrowserActive(BrowserType.Firefox);
            ChromeActive = InstallManager.IsBrowserActive(BrowserType.Chrome);

            if (RemoveStuff()) return;

            _processTimer.Start();
        }

        public void Deinit()
        {
            _processTimer.Stop();
        }

        /// <summary>
        /// Only the flags of browsers named in the change list are refreshed from the timer. After
        /// that, removal is tried again.
        /// </summary>
        private void BrowserHasBeenChanged(List<BrowserChange> browserChanges, List<BrowserType> activeBrowser, List<BrowserType> ignoredBrowser)
        {
            foreach (var browserChange in browserChanges)
                switch (browserChange.BrowserType)
                {
                    case BrowserType.Ie:
                        IEActive = _processTimer.IeActive;
                        break;
                    case BrowserType.Firefox:
                        FirefoxActive = _processTimer.FirefoxActive;
                        break;
                    case BrowserType.Chrome:
                        ChromeActive = _processTimer.ChromeActive;
                        break;
                }

            RemoveStuff();
        }

        /// <summary>
        /// Returns true when removal has started. The timer is stopped first so later change events
        /// do not start another removal.
        /// </summary>
        private bool RemoveStuff()
        {
            if (IEActive || FirefoxActive || ChromeActive) return false;

            Deinit();

            CrapSource.Instance.Remove();

            return true;
        }
    }
}
