/*
 * Code-behind for a balloon offering two actions through a BalloonModel. Closing ends the whole
 * process with exit code 0, while the button creates a new MainWindow, hands the application to
 * WpfSingleInstance.Make, shows the window and then calls C.N.CloseBalloon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AbGui.Controls.NotifyIcon;
using AbGui.Commands;
using System.Windows.Media.Effects;
using ToolbarTerminator.Views.Forms;
using AbGui;

namespace ToolbarTerminator.Views
{
    public partial class ToolbarsFoundBallon : UserControl
    {
        public ToolbarsFoundBallon()
        {
            this.InitializeComponent();

            // Environment.Exit ends the process at once rather than going through
            // Application.Shutdown.
            BalloonModel model = new BalloonModel()
            {
                CloseCommand = new DelegateCommand( o => Environment.Exit( 0 ) ),
                ButtonCommand = new DelegateCommand( o =>
                {
                    Application.Current.MainWindow = new MainWindow();
                    // Runs after the new window is assigned as MainWindow and before it is shown.
                    WpfSingleInstance.Make( App.MUTEXNAME, Application.Current );
                    Application.Current.MainWindow.Show();
                    C.N.CloseBalloon();
                } )
            };

            this.DataContext = model;
        }
    }
}
