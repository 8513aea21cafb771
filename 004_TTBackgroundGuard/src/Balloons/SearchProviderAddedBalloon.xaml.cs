/*
 * Code-behind for a WPF user control whose layout InitializeComponent loads from XAML.
 */
using System.Windows.Controls;

namespace TTBackgroundGuard.Balloons
{
    public partial class SearchProviderAddedBalloon : UserControl
    {
        public SearchProviderAddedBalloon()
        {
            InitializeComponent();
        }
    }
}
