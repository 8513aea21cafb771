/*
 * Backs a balloon whose button command reloads DefinitionSource, runs CrapSource.Instance.Scan,
 * then calls C.N.CloseBalloon.
 */
using AbGui.Commands;
using AbGui.Controls.NotifyIcon;
using System.Windows.Controls;
using ToolbarTerminator.Sources;

namespace ToolbarTerminator.Views.Ballons
{
    /// <summary>
    /// Interaction logic for InfoFileUpdatedBallon.xaml
    /// </summary>
    public partial class InfoFileUpdatedBallon : UserControl
    {
        public InfoFileUpdatedBallon()
        {
            InitializeComponent();
            var model = new BalloonModel();
            // The lambda ignores its parameter o, so the command behaves the same whatever the
            // XAML binding passes.
            model.ButtonCommand = new DelegateCommand((o) =>
            {
                DefinitionSource.Reload();
                CrapSource.Instance.Scan();
                C.N.CloseBalloon();
            });
            DataContext = model;
        }
    }
}
