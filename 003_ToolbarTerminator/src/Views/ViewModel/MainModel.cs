using AbSettings;

namespace ToolbarTerminator.Views.ViewModel
{
    public class MainModel : ViewModelBase
    {
        private bool _isServiceStopped;

        private MainModel()
        {
        }

        public static MainModel Instance { get; } = new MainModel();

        /// <summary>
        /// True while the admin service BraveLor does not answer; the main window then offers to
        /// start it.
        /// </summary>
        public bool IsServiceStopped
        {
            get { return _isServiceStopped; }
            set
            {
                _isServiceStopped = value;
                InvokePropertyChanged("IsServiceStopped");
            }
        }
    }
}
