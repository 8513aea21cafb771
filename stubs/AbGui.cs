// Stand-in for the maker's AbGui library, which is not available: shell start, single instance,
// commands, balloon model and the balloon notifier.
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace AbGui
{
    public static class Helper
    {
        /// <summary>
        /// Opens a file, folder or link through the shell.
        /// </summary>
        public static void CreateProcess(string target)
        {
            Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
        }
    }

    public static class WpfSingleInstance
    {
        private static Mutex _mutex;

        /// <summary>
        /// Shuts the application down when another instance holds the mutex.
        /// </summary>
        public static void Make(string mutexName, Application application)
        {
            if (_mutex != null)
                return;
            _mutex = new Mutex(true, mutexName, out bool createdNew);
            if (!createdNew)
                application.Shutdown();
        }
    }
}

namespace AbGui.Converters
{
    /// <summary>
    /// Only the language type that localized format strings are looked up in.
    /// </summary>
    public class StringToLocalizedStringFormatConverter
    {
        public static Type DefaultLanguageTypeToApplyToConversions { get; set; }
    }
}

namespace AbGui.Commands
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;

        public DelegateCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}

namespace AbGui.Controls.NotifyIcon
{
    public class BalloonModel : AbSettings.ViewModelBase
    {
        public string UniqueIgnoreKey { get; set; }

        public ICommand CloseCommand { get; set; }

        public ICommand ButtonCommand { get; set; }
    }

    /// <summary>
    /// Shows a control in a small topmost window at the bottom right of the screen and closes it
    /// after the timeout.
    /// </summary>
    public class BalloonNotifier
    {
        private Window _window;

        public void Balloon(UIElement balloon, int timeout)
        {
            Balloon(balloon, timeout, PopupAnimation.Fade, true);
        }

        public void Balloon(UIElement balloon, int timeout, PopupAnimation animation, bool closeOthers)
        {
            if (closeOthers)
                CloseBalloon();
            var window = new Window
            {
                Content = balloon,
                Topmost = true,
                ShowInTaskbar = false,
                WindowStyle = WindowStyle.ToolWindow,
                SizeToContent = SizeToContent.WidthAndHeight
            };
            window.Loaded += (sender, args) =>
            {
                window.Left = SystemParameters.WorkArea.Right - window.ActualWidth;
                window.Top = SystemParameters.WorkArea.Bottom - window.ActualHeight;
            };
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(timeout) };
            timer.Tick += (sender, args) =>
            {
                timer.Stop();
                window.Close();
            };
            _window = window;
            window.Show();
            timer.Start();
        }

        public void CloseBalloon()
        {
            _window?.Close();
            _window = null;
        }
    }
}
