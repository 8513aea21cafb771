/*
 * Backs a balloon whose close command ends the whole process and whose button builds and shows a
 * MainWindow.
 */
using AbGui;
using AbGui.Commands;
using AbGui.Controls.NotifyIcon;
using System;
using System.Windows.Controls;
using ToolbarTerminator.Views.Forms;

namespace ToolbarTerminator.Views.Ballons
{
    /// <summary>
    /// Interaction logic for ToolbarsFoundBallon.xaml
    /// </summary>
    public partial class ToolbarsFoundBallon : UserControl
    {
        public ToolbarsFoundBallon()
        {
            InitializeComponent();
            var model = new BalloonModel();
            model.CloseCommand = new DelegateCommand((o) =>
                {
                    // Exit(0) ends the process at once with code 0, without going through WPF's
                    // Application shutdown.
                    Environment.Exit(0);
                });
            model.ButtonCommand = new DelegateCommand((o) => {
                // The window is stored as Application.Current.MainWindow before the Make call, and
                // Show reads it back from there.
                System.Windows.Application.Current.MainWindow = new MainWindow();
                WpfSingleInstance.Make(App.MUTEXNAME, System.Windows.Application.Current);
                System.Windows.Application.Current.MainWindow.Show();
                C.N.CloseBalloon();
            });
            DataContext = model;
        }
    }
}
