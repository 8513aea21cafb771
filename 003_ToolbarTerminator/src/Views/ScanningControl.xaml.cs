/*
 * Loads the control's XAML content and adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace ToolbarTerminator.Views
{
    public partial class ScanningControl : UserControl
    {
        public ScanningControl()
        {
            InitializeComponent();
        }
    }
}
