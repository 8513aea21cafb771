using AbSettings;

namespace ToolbarTerminator.Utils
{
    public class CheckableItem<T> : ViewModelBase
    {
        private bool _checked;

        public CheckableItem(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                _checked = value;
                InvokePropertyChanged("Checked");
            }
        }
    }
}
