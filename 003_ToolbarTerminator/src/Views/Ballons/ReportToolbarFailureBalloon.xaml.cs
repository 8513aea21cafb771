/*
 * Binds the XAML to a fresh BalloonModel with no commands or ignore key assigned here.
 */
using AbGui.Controls.NotifyIcon;
using System.Windows.Controls;

namespace ToolbarTerminator.Views.Ballons
{
    /// <summary>
    /// Interaction logic for ReportToolbarFailureBalloon.xaml
    /// </summary>
    public partial class ReportToolbarFailureBalloon : UserControl
    {
        public ReportToolbarFailureBalloon()
        {
            InitializeComponent();
            var model = new BalloonModel();
            // The model is set after InitializeComponent, so the XAML bindings resolve against it.
            DataContext = model;
        }
    }
}
