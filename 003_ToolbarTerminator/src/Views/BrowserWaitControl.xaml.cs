/*
 * Code-behind for a control shown while browsers have to be closed before removal. It binds to its
 * own BrowserOpenWaitModel and follows OverviewModel.Instance: when ShouldRemove becomes true the
 * model is initialised, and when it becomes false the model is deinitialised. Closing browsers
 * takes two steps: the first click sets RequestConfirmation, and a Yes or No click clears it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TTCommons;
using TTCommons.Utils;
using ToolbarTerminator.Views.ViewModel;

namespace ToolbarTerminator.Views
{
    public partial class BrowserWaitControl: INotifyPropertyChanged
    {
        private readonly BrowserOpenWaitModel _browserOpenWaitModel;

        public BrowserWaitControl()
        {
            InitializeComponent();

            _browserOpenWaitModel = new BrowserOpenWaitModel();

            DataContext = _browserOpenWaitModel;

            // The handler ignores every other property name and reads ShouldRemove from the
            // singleton to choose between Init and Deinit.
            OverviewModel.Instance.PropertyChanged += (sender, args) =>
                                                          {
                                                              if (args.PropertyName == "ShouldRemove")
                                                                  if (OverviewModel.Instance.ShouldRemove)
                                                                          Init(); else Deinit();
                                                          };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void CloseBrowserClick(object sender, RoutedEventArgs e)
        {
            _browserOpenWaitModel.RequestConfirmation = true;
        }

        private void CancelRemovalClick(object sender, RoutedEventArgs e)
        {
            // Turning ShouldRemove off leads to Deinit through the constructor's subscription,
            // provided OverviewModel raises the change.
            OverviewModel.Instance.ShouldRemove = false;
        }

        private void Init()
        {
            _browserOpenWaitModel.Init();
        }


        private void Deinit()
        {
            _browserOpenWaitModel.Deinit();
        }
 
        private void CloseBrowserYesClick(object sender, RoutedEventArgs e)
        {
            // After Yes, all three browser types are closed in turn, and only then is the
            // confirmation request cleared.
            BrowserManager.CloseBrowser(BrowserType.Ie);
            BrowserManager.CloseBrowser(BrowserType.Firefox);
            BrowserManager.CloseBrowser(BrowserType.Chrome);
            _browserOpenWaitModel.RequestConfirmation = false;
        }

        private void CloseBrowserNoClick(object sender, RoutedEventArgs e)
        {
            _browserOpenWaitModel.RequestConfirmation = false;
        }

        protected virtual void InvokePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
