using System;
using System.Collections.Generic;
using AbSettings;
using ToolbarTerminator.Utils;
using TTCommons;

namespace TTBackgroundGuard.View.Model
{
    /// <summary>
    /// Waits for one browser to close, then reverts the change and closes the window.
    /// </summary>
    public class WaitSingleBrowserModel : ViewModelBase
    {
        private readonly WaitSingleBrowserWindow _window;
        private readonly Action _revert;
        private readonly ProcessTimer _processTimer;
        private bool _requestConfirmation;

        public WaitSingleBrowserModel(WaitSingleBrowserWindow window, BrowserType browserType, Action revert)
        {
            _window = window;
            _revert = revert;
            _processTimer = new ProcessTimer(new List<BrowserType> { browserType });
            _processTimer.BrowserChanges += (changes, active, ignored) =>
            {
                if (active.Contains(browserType))
                    return;
                _processTimer.Stop();
                _revert();
                _window.Dispatcher.BeginInvoke(new Action(_window.Close));
            };
            _processTimer.Start();
        }

        public bool RequestConfirmation
        {
            get { return _requestConfirmation; }
            set
            {
                _requestConfirmation = value;
                InvokePropertyChanged("RequestConfirmation");
            }
        }

        public void CancelRemoval()
        {
            _processTimer.Stop();
            _window.Close();
        }
    }
}
