/*
 * Code-behind for the overview screen, bound to the shared OverviewModel instance. Its button
 * handlers start a rescan through CrapSource, mark entries for removal, or set flags on the model
 * (ShouldRemove, IgnoreToolbarDef). They also open the MissingToolbarForm dialog.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ToolbarTerminator.Entities;
using ToolbarTerminator.Sources;
using ToolbarTerminator.Views.Forms;
using ToolbarTerminator.Views.ViewModel;

namespace ToolbarTerminator.Views
{
    public partial class Overview
    {
        /// <summary>
        /// OverviewModel.Instance is shared, so anything else that reads it sees the flags set
        /// here.
        /// </summary>
        private readonly OverviewModel _model = OverviewModel.Instance;

        public Overview()
        {
            InitializeComponent();

            DataContext = _model;
        }

        private void RescanClick(object sender, RoutedEventArgs e)
        {
            CrapSource.Instance.Scan();
        }

        private void RemoveSelectedClick(object sender, RoutedEventArgs e)
        {
            // This only raises a flag on the model; the handler itself removes nothing.
            _model.ShouldRemove = true;
        }

        private void SelectAllClick(object sender, RoutedEventArgs e)
        {
            var list = CrapSource.Instance.List;
            foreach (var item in list)
            {
                // This marks every entry in CrapSource's list, including ones already marked; none
                // is removed at this point.
                item.Value.ShouldBeRemoved = true;
            }
        }

        private void Link_Ignore_Toolbar(object sender, RoutedEventArgs e)
        {
            Button link = (Button)sender;
            // The button's DataContext must be one entry of the list, a definition paired with its
            // list item; any other DataContext makes this cast throw InvalidCastException.
            var entry = (KeyValuePair<CrapDefinition, CrapListItem>)link.DataContext;
            var toolbar = entry.Key;
            // This is the same object as _model.
            OverviewModel.Instance.IgnoreToolbarDef = toolbar;
        }

        private void ToolbarCantBeFound(object sender, RoutedEventArgs e)
        {
            new MissingToolbarForm().ShowDialog();
        }
    }
}
