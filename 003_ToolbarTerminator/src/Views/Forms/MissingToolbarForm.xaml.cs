/*
 * Form for reporting a toolbar, dragged by its header, with a new MissingToolbarViewModel per
 * window. The report handler checks input, calls InvokeReport on that model and then closes the
 * window; the close handler only closes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ToolbarTerminator.Views.ViewModel;

namespace ToolbarTerminator.Views.Forms
{
    public partial class MissingToolbarForm
    {
        public MissingToolbarForm()
        {
            InitializeComponent();
            HeaderBackground.MouseLeftButtonDown += OnMoveWindow;
            // Each window gets its own model, so state is not shared between windows.
            DataContext = new MissingToolbarViewModel();
        }

        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if ((WindowState == WindowState.Normal) && IsActive && (e.LeftButton == MouseButtonState.Pressed))
                {
                    DragMove();
                    e.Handled = true;
                }
            }
            catch (Exception)
            {
                throw new InvalidOperationException("DragMoveFail");
            }
        }

        private void WindowClose(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public void ReportToolbar(object sender, RoutedEventArgs routedEventArgs)
        {
            if (CheckInput())
            {
                // The cast relies on DataContext still being the model set in the constructor;
                // replacing it with another type would throw InvalidCastException.
                MissingToolbarViewModel model = (MissingToolbarViewModel) DataContext;

                model.InvokeReport();
                Close();
            }
        }

        private bool CheckInput()
        {
            return true;
        }
    }
}
