/*
 * Binds the XAML to a plain BalloonModel, setting neither a command nor an ignore key.
 */
using AbGui.Controls.NotifyIcon;
using System.Windows.Controls;

namespace ToolbarTerminator.Views.Ballons
{
    /// <summary>
    /// Interaction logic for ReportToolbarSuccessBalloon.xaml
    /// </summary>
    public partial class ReportToolbarSuccessBalloon : UserControl
    {
        public ReportToolbarSuccessBalloon()
        {
            InitializeComponent();
            var model = new BalloonModel();
            // This model keeps whatever defaults BalloonModel has.
            DataContext = model;
        }
    }
}
