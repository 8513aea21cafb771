using System.Threading;
using System.Windows;
using BraveLor;
using ToolbarTerminator.Views.Forms;
using ToolbarTerminator.Views.ViewModel;

namespace ToolbarTerminator
{
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            ThreadPool.QueueUserWorkItem(state => MainModel.Instance.IsServiceStopped = !AdminService.IsRunning);
        }

        private void AboutClick(object sender, RoutedEventArgs e)
        {
            new AboutWindow { Owner = this }.ShowDialog();
        }
    }
}
