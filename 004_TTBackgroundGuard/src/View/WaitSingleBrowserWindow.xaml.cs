/*
 * Window that waits on one browser before a revert, with its bound state held in a
 * WaitSingleBrowserModel. The close button only sets RequestConfirmation. Yes then closes the
 * browser through BrowserManager, and No clears the flag again. Cancel is handed to the model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TTBackgroundGuard.View.Model;
using TTCommons;
using TTCommons.Utils;

namespace TTBackgroundGuard.View
{
    public partial class WaitSingleBrowserWindow : Window
    {
        private readonly BrowserType _browserType;
        private readonly WaitSingleBrowserModel _waitSingleBrowserModel;

        public WaitSingleBrowserWindow(BrowserType browserType, Action revertCommand)
        {
            InitializeComponent();
            _browserType = browserType;
            // The model gets this window, the browser type and the revert action. The XAML binds
            // to it through DataContext, set on the next line.
            _waitSingleBrowserModel = new WaitSingleBrowserModel(this, browserType, revertCommand);
            this.DataContext = _waitSingleBrowserModel;

            // Brings the new window to the foreground.
            this.Activate();
        }

        private void CloseBrowserClick(object sender, RoutedEventArgs e)
        {
            _waitSingleBrowserModel.RequestConfirmation = true;
        }

        private void CancelRemovalClick(object sender, RoutedEventArgs e)
        {
            _waitSingleBrowserModel.CancelRemoval();
        }

        private void CloseBrowserYesClick(object sender, RoutedEventArgs e)
        {
            // Ends the chosen browser's process.
            BrowserManager.CloseBrowser(_browserType);
        }

        private void CloseBrowserNoClick(object sender, RoutedEventArgs e)
        {
            _waitSingleBrowserModel.RequestConfirmation = false;
        }
    }
}
