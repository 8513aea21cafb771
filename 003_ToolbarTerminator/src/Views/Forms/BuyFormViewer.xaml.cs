/*
 * Shows a purchase prompt window. Its constructor fills the info text and lets the header drag the
 * window. Yes opens a purchase link chosen by UI language and then closes, while No only closes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AbGui;
using AbSettings;
using TTCommons;

namespace ToolbarTerminator.Views.Forms
{
    /// <summary>
    /// Interaction logic for BuyFormViewer.xaml
    /// </summary>
    public partial class BuyFormViewer : Window
    {
        public BuyFormViewer()
        {
            InitializeComponent();

            // Pressing the left button on the header area moves the whole window through
            // OnMoveWindow.
            HeaderBackground.MouseLeftButtonDown += OnMoveWindow;

            m_infoText.Text = C.L.Buy_InfoText_Test;

        }

        private void NoClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void YesClick(object sender, RoutedEventArgs e)
        {
            // A German UI gets the German purchase link, and every other language gets the English
            // one.
            if (C.L.IsGerman())
            {
                Helper.CreateProcess(G.S.BuyLink_de);
            }
            else
            {
                Helper.CreateProcess(G.S.BuyLink_en);
            }
            Close();
        }

        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove is only valid while the left button is held, so this is checked first.
                // A maximized or inactive window is not moved.
                if (WindowState == WindowState.Normal
                    && IsActive
                    && e.LeftButton == MouseButtonState.Pressed)
                {
                    DragMove();
                    e.Handled = true;
                }
            }
            catch (System.Exception)
            {
                // Any failure from DragMove is rethrown as an InvalidOperationException with a
                // fixed message, and the original exception is not attached.
                throw new System.InvalidOperationException("DragMoveFail");
            }
        }
    }
}
