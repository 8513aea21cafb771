/*
 * Builds the view from its XAML, then sets a BalloonModel carrying a fixed ignore key as its data
 * context, so the control's bindings read from that model.
 */
using System.Windows;
using System.Windows.Controls;
using AbGui.Controls.NotifyIcon;
using AbGui.Commands;
using System.Windows.Media.Effects;
using ToolbarTerminator.Views.Forms;
using AbGui;

namespace ToolbarTerminator.Views
{
    public partial class NoToolbarsFoundBallon : UserControl
    {
        public NoToolbarsFoundBallon()
        {
            this.InitializeComponent();

            BalloonModel model = new BalloonModel()
            {
                UniqueIgnoreKey = "NoToolbarFoundNotification",
            };

            this.DataContext = model;
        }
    }
}
