using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TTCommons;
using TTCommons.Utils;

namespace ToolbarTerminator.Utils
{
    /// <summary>
    /// Watches the given browsers once a second and reports those that started or closed, with the
    /// ones now running and the ones ignored because they are not installed.
    /// </summary>
    public class ProcessTimer
    {
        public delegate void BrowserChangesHandler(List<BrowserChange> browserChanges, List<BrowserType> activeBrowser, List<BrowserType> ignoredBrowser);

        private const int Interval = 1000;
        private readonly List<BrowserType> _browsers;
        private readonly Dictionary<BrowserType, bool> _active = new Dictionary<BrowserType, bool>();
        private List<BrowserType> _ignored = new List<BrowserType>();
        private Timer _timer;

        public ProcessTimer(List<BrowserType> browsers)
        {
            _browsers = browsers;
        }

        public event BrowserChangesHandler BrowserChanges;

        public bool IeActive => IsActive(BrowserType.Ie);

        public bool FirefoxActive => IsActive(BrowserType.Firefox);

        public bool ChromeActive => IsActive(BrowserType.Chrome);

        public void Start()
        {
            lock (_active)
            {
                _ignored = _browsers.Where(b => !InstallManager.IsBrowserInstalled(b)).ToList();
                foreach (var browser in _browsers.Except(_ignored))
                    _active[browser] = InstallManager.IsBrowserActive(browser);
            }
            _timer = new Timer(Tick, null, Interval, Interval);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        private bool IsActive(BrowserType browser)
        {
            lock (_active)
                return _active.TryGetValue(browser, out var active) && active;
        }

        private void Tick(object state)
        {
            var changes = new List<BrowserChange>();
            List<BrowserType> running;
            lock (_active)
            {
                foreach (var browser in _active.Keys.ToList())
                {
                    var active = InstallManager.IsBrowserActive(browser);
                    if (active != _active[browser])
                        changes.Add(new BrowserChange(browser, active ? BrowserChangeType.Started : BrowserChangeType.Closed));
                    _active[browser] = active;
                }
                running = _active.Where(a => a.Value).Select(a => a.Key).ToList();
            }

            if (changes.Any())
                BrowserChanges?.Invoke(changes, running, _ignored);
        }
    }
}
