/*
 * Backs a balloon whose BalloonModel gets only a UniqueIgnoreKey; this constructor assigns no
 * commands.
 */
using AbGui.Controls.NotifyIcon;
using System.Windows.Controls;

namespace ToolbarTerminator.Views.Ballons
{
    /// <summary>
    /// Interaction logic for NoToolbarsFoundBallon.xaml
    /// </summary>
    public partial class NoToolbarsFoundBallon : UserControl
    {
        public NoToolbarsFoundBallon()
        {
            InitializeComponent();
            var model = new BalloonModel();
            // The key is a fixed string, so every instance of this balloon shares it.
            model.UniqueIgnoreKey = "NoToolbarFoundNotification";
            DataContext = model;
        }
    }
}
