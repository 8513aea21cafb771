/*
 * Restart prompt: one button calls RebootHelper.Restart(false), the other clears ShouldRestart on
 * the shared OverviewModel.
 */
using System.Windows;
using System.Windows.Controls;

namespace ToolbarTerminator.Views
{
    public partial class RestartControl
    {
        public RestartControl()
        {
            InitializeComponent();
        }

        private void RestartWindowsClick(object sender, RoutedEventArgs e)
        {
            Utils.RebootHelper.Restart(false);
        }

        private void DelayRestartClick(object sender, RoutedEventArgs e)
        {
            // Only the flag changes here; no reboot is scheduled.
            ViewModel.OverviewModel.Instance.ShouldRestart = false;
        }
    }
}
