/*
 * Dialog window that can be dragged by its header, closed by a button handler, and opens the
 * string from C.L.GetCompanyWebsiteLink through Process.Start.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace ToolbarTerminator.Views.Forms
{
    public partial class AboutWindow
    {
        public AboutWindow()
        {
            InitializeComponent();
            HeaderBackground.MouseLeftButtonDown += OnMoveWindow;
        }

        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove only works while the left button is held, so the call is skipped when
                // maximized, inactive or with the button up; marking the event handled stops
                // further routing.
                if (WindowState == WindowState.Normal && IsActive && e.LeftButton == MouseButtonState.Pressed)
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

        private void OpenWebsite(object sender, RoutedEventArgs e)
        {
            Process.Start(C.L.GetCompanyWebsiteLink());
        }
    }
}
