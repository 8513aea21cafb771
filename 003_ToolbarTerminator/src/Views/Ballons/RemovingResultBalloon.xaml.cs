/*
 * Shows a removal outcome by handing the constructor's result flag to a RemovalResultBallonModel
 * used as DataContext.
 */
using ToolbarTerminator.Views.ViewModel;
using System.Windows.Controls;
using AbGui.Controls.NotifyIcon;

namespace ToolbarTerminator.Views.Ballons
{
    /// <summary>
    /// Interaction logic for RemovingResultBalloon.xaml
    /// </summary>
    public partial class RemovingResultBalloon : UserControl
    {
        /// <summary>
        /// There is no parameterless constructor, so XAML cannot create this control directly; code
        /// must pass result.
        /// </summary>
        public RemovingResultBalloon(bool result)
        {
            InitializeComponent();
            DataContext = new RemovalResultBallonModel(result);
        }
    }
}
