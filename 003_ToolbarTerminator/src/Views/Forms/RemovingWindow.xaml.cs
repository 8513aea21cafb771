/*
 * Window with no behaviour beyond loading its XAML layout.
 */
using System.Windows;

namespace ToolbarTerminator.Views.Forms
{

    public partial class RemovingWindow
    {
        public RemovingWindow()
        {
            InitializeComponent();
        }
    }
}
