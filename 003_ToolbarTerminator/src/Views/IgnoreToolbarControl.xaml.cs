using System.Windows;
using ToolbarTerminator.Sources;
using ToolbarTerminator.Views.ViewModel;

namespace ToolbarTerminator.Views
{
    /// <summary>
    /// Asks whether OverviewModel.IgnoreToolbarDef is to be ignored; yes ignores it and drops it
    /// from the list. Both answers close the question.
    /// </summary>
    public partial class IgnoreToolbarControl
    {
        public IgnoreToolbarControl()
        {
            InitializeComponent();
        }

        private void YesClick(object sender, RoutedEventArgs e)
        {
            var def = OverviewModel.Instance.IgnoreToolbarDef;
            DefinitionSource.IgnoreDefinition(def);
            CrapSource.Instance.RemoveUnwantedStuff(def);
            OverviewModel.Instance.IgnoreToolbarDef = null;
        }

        private void NoClick(object sender, RoutedEventArgs e)
        {
            OverviewModel.Instance.IgnoreToolbarDef = null;
        }
    }
}
