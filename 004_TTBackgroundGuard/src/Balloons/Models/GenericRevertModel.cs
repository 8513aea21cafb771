using System;
using AbGui.Commands;
using AbGui.Controls.NotifyIcon;
using TTBackgroundGuard.View;
using TTCommons;
using TTCommons.Utils;

namespace TTBackgroundGuard.Balloons.Models
{
    /// <summary>
    /// A change of one browser that the balloon's button reverts: at once when the browser is
    /// closed, else once it has been closed (WaitSingleBrowserWindow).
    /// </summary>
    public class GenericRevertModel : BalloonModel
    {
        public GenericRevertModel(BrowserType browserType)
        {
            BrowserType = browserType;
            ButtonCommand = new DelegateCommand(o =>
            {
                if (!RevertIfClosed())
                    WaitForBrowser();
            });
        }

        public BrowserType BrowserType { get; private set; }

        /// <summary>
        /// Puts back what was seen before the change; set by the guard that noticed it.
        /// </summary>
        public Action Revert { get; set; }

        /// <summary>
        /// Reverts when the browser is not running; false when it is.
        /// </summary>
        public bool RevertIfClosed()
        {
            if (InstallManager.IsBrowserActive(BrowserType))
                return false;
            Revert();
            return true;
        }

        private void WaitForBrowser()
        {
            new WaitSingleBrowserWindow(BrowserType, Revert).Show();
        }
    }
}
