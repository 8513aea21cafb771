/*
 * Binds the view to the shared AutostartModel instance, scans on construction and passes the
 * remove button to the model's RemoveSelected.
 */
using System.Windows;
using System.Windows.Controls;
using ToolbarTerminator.Views.ViewModel;

namespace ToolbarTerminator.Views
{
    public partial class Autostart
    {
        private readonly AutostartModel _model;

        public Autostart()
        {
            InitializeComponent();
            _model = AutostartModel.Instance;
            DataContext = _model;
            // Runs on every construction, so each new view rescans the shared model.
            _model.Scan();
        }

        private void RemoveSelectedClick(object sender, RoutedEventArgs e)
        {
            _model.RemoveSelected();
        }
    }
}
