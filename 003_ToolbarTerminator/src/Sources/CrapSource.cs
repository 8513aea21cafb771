/*
 * Shared coordinator for scanning and removing unwanted software. Scan resets the results, builds
 * fresh scanners and subscribes FinishedScanner to each; scanners report hits through
 * AddUnwantedStuff, and once every scanner has finished, IsScanning clears and ScanCompleted
 * fires. Remove runs on a pool thread: it removes the marked items, queues items that need a
 * restart as JSON in the settings store, resets homepages and then rescans to show a result
 * balloon. RebootRemove replays that queue after a restart. _lock guards the results and busy
 * flags, while _scannerLock guards the finished map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using AbCommons;
using AbSettings;
using AbSettingsKeeper;
using Newtonsoft.Json;
using ToolbarTerminator.Entities;
using ToolbarTerminator.Scanner;
using ToolbarTerminator.Utils;
using ToolbarTerminator.Views;
using ToolbarTerminator.Views.Forms;
using ToolbarTerminator.Views.Ballons;
using ToolbarTerminator.Views.ViewModel;
using TTCommons.Utils;

namespace ToolbarTerminator.Sources
{
    public class CrapSource : ViewModelBase
    {
        #region Delegates

        public delegate void ScanCompleteHandler(object sender);

        #endregion


        #region constants

        /// <summary>
        /// Cap on counted removals. RemoveStuff skips all items once TotalRemovals reaches it, and
        /// RemovalsLeft is this minus TotalRemovals, so one removal leaves 1.
        /// </summary>
        private const int RemovalTreshold = 2;

        #endregion

        #region static vars

        /// <summary>
        /// Built at type initialization, so the constructor runs SetupScanner and loads the stored
        /// removal count.
        /// </summary>
        private static readonly CrapSource _instance = new CrapSource();

        #endregion


        #region member vars

        private int _totalRemovals;
        private List<CrapScanner> _scannerList = new List<CrapScanner>();
        /// <summary>
        /// Groups found items by definition reference. This dictionary is replaced with a new one
        /// at the start of each scan.
        /// </summary>
        private Dictionary<CrapDefinition, CrapListItem> _unwantedStuffList = new Dictionary<CrapDefinition, CrapListItem>();
        private ScanCompleteHandler _scanCompletedHandler;
        private readonly object _lock = new object();

        /// <summary>
        /// TypeNameHandling.Objects writes type names into the JSON, so the reloaded
        /// List&lt;CrapItem&gt; gets back each item's concrete type.
        /// </summary>
        private readonly JsonSerializerSettings _serializerSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Objects
        };

        /// <summary>
        /// Items to remove after a restart, mirrored in the "RemoveOnReboot" setting.
        /// </summary>
        private readonly List<CrapItem> _removeOnReboot = new List<CrapItem>();

        #endregion


        #region Constructors

        public CrapSource()
        {
            SetupScanner();
            TotalRemovals = G.Sk.GetValue("totalRemovals", 0);
        }

        public int TotalRemovals
        {
            get => _totalRemovals;
            // Each change is written straight to the settings store. RemovalsLeft is raised too,
            // since it is derived from this value.
            private set
            {
                _totalRemovals = value;
                G.Sk.SetEntry("totalRemovals", _totalRemovals);
                InvokePropertyChanged("RemovalsLeft");
                InvokePropertyChanged("TotalRemovals");
            }
        }

        /// <summary>
        /// Makes new scanner instances every time, so the FinishedScanner subscription added in
        /// Scan never piles up on old scanners. Every scanner starts as unfinished.
        /// </summary>
        private void SetupScanner()
        {
            lock (_lock)
            {
                _scannerList = new List<CrapScanner>();
                _finishedList = new Dictionary<CrapScanner, bool>();

                _scannerList.Add(new SystemScanner());
                _scannerList.Add(new FirefoxScanner());
                _scannerList.Add(new ChromeScanner());
                _scannerList.Add(new IeScanner());
                _scannerList.Add(new ShortcutScanner());

                foreach (var scanner in _scannerList)
                {
                    _finishedList.Add(scanner, false);
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Lock-free subscription. The loop reads the current delegate, builds the combined or
        /// reduced one, and swaps it in with CompareExchange, retrying if another thread changed
        /// the field in the meantime.
        /// </summary>
        public event ScanCompleteHandler ScanCompleted
        {
            add
            {
                ScanCompleteHandler previousHandler, newHandler;
                do
                {
                    previousHandler = _scanCompletedHandler;
                    var combinedHandler = (ScanCompleteHandler) Delegate.Combine(previousHandler, value);
                    newHandler = Interlocked.CompareExchange(ref _scanCompletedHandler, combinedHandler, previousHandler);
                } while (newHandler != previousHandler);
            }
            remove
            {
                ScanCompleteHandler previousHandler, newHandler;
                do
                {
                    previousHandler = _scanCompletedHandler;
                    var removedHandler = (ScanCompleteHandler) Delegate.Remove(previousHandler, value);
                    newHandler = Interlocked.CompareExchange(ref _scanCompletedHandler, removedHandler, previousHandler);
                } while (newHandler != previousHandler);
            }
        }

        #endregion


        public static CrapSource Instance => _instance;

        /// <summary>
        /// The first hit for a definition creates its CrapListItem, and later hits are appended to
        /// that same entry.
        /// </summary>
        public void AddUnwantedStuff(CrapDefinition def, CrapItem stuff)
        {
            lock (_lock)
            {
                if (!_unwantedStuffList.ContainsKey(def))
                    _unwantedStuffList.Add(def, new CrapListItem(def));
                _unwantedStuffList[def].AddUnwantedStuff(stuff);
            }
        }

        public void RemoveUnwantedStuff(CrapDefinition def)
        {
            List.Remove(def);
            InvokePropertyChanged("List");
        }

        /// <summary>
        /// Returns null while a scan is running so readers never see a half-filled dictionary.
        /// Callers must handle null.
        /// </summary>
        public Dictionary<CrapDefinition, CrapListItem> List
        {
            get
            {
                lock (_lock)
                {
                    return IsScanning ? null : _unwantedStuffList;
                }
            }
        }

        private bool _scanning;

        public bool IsScanning
        {
            get => _scanning;

            private set
            {
                _scanning = value;
                InvokePropertyChanged("IsScanning");
                InvokePropertyChanged("IsBusy");
            }
        }

        private bool _removing;

        public bool IsRemoving
        {
            get => _removing;

            private set
            {
                _removing = value;
                InvokePropertyChanged("IsRemoving");
                InvokePropertyChanged("IsBusy");
            }
        }

        public bool IsBusy => IsScanning || IsRemoving;

        private readonly object _scannerLock = new object();

        private Dictionary<CrapScanner, bool> _finishedList = new Dictionary<CrapScanner, bool>();

        /// <summary>
        /// Marks the scanner as done and returns until every entry is true. For example, with five
        /// scanners, when the fourth one finishes, one is still false. The last scanner to finish
        /// clears IsScanning, raises ScanCompleted outside the lock and notifies List, which from
        /// then on returns the dictionary.
        /// </summary>
        private void FinishedScanner(CrapScanner scanner)
        {
            lock (_scannerLock)
            {
                _finishedList[scanner] = true;

                if (_finishedList.Any(scannerBool => !scannerBool.Value))
                {
                    return;
                }

                IsScanning = false;
            }

            if (null != _scanCompletedHandler) _scanCompletedHandler(this);

            G.log("Toolbar scan endet.");

            InvokePropertyChanged("List");
        }

        /// <summary>
        /// Called from the rescan handler on a non-UI thread, so the balloon is created and shown
        /// through the application dispatcher.
        /// </summary>
        private static void ShowRemovalResult(bool result)
        {
            Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
            {
                var balloon = new RemovingResultBalloon(result);

                C.N.Balloon(balloon, 8000);
            }));
        }

        /// <summary>
        /// Does nothing if a scan or removal is already running. IsScanning is set before the
        /// dictionary is replaced, so List returns null for the whole scan.
        /// </summary>
        public void Scan()
        {
            lock (_lock)
            {
                if (IsBusy)
                {
                    return;
                }

                G.log("System: " + WindowsVersionInfo.VersionString);
                G.log("Starting toolbar scan...");

                IsScanning = true;

                _unwantedStuffList = new Dictionary<CrapDefinition, CrapListItem>();

                SetupScanner();

                foreach (var scanner in _scannerList)
                {
                    scanner.ScannerCompleted += FinishedScanner;
                    scanner.Scan();
                }
            }
        }

        public void Remove()
        {
            lock (_lock)
            {
                // Everything after this point runs on a pool thread, so Remove returns at once.
                ThreadPool.QueueUserWorkItem(param =>
                {
                    // Checked and set under the lock that Scan takes, so no scan or second
                    // removal starts in between.
                    lock (_lock)
                    {
                        if (IsBusy)
                        {
                            return;
                        }

                        IsRemoving = true;
                    }

                    G.log("Starting toolbar removal...");

                    OverviewModel.Instance.ShouldRemove = false;

                    var removalResult = RemoveStuff();

                    ResetHomepage();

                    // Cleared before the rescan below, because Scan refuses to start while IsBusy
                    // is true.
                    IsRemoving = false;

                    // Item1 is false when no item was attempted, because nothing was marked or the
                    // cap was reached. In that case there is no rescan and no balloon.
                    if (!removalResult.Item1) return;

                    AllRemovalsSuccesful = removalResult.Item2;

                    // Runs once, after the rescan that follows this removal.
                    ScanCompleteHandler showResult = null;
                    // The balloon reports success if every removal succeeded or the rescan found
                    // nothing. List is not null here because FinishedScanner clears IsScanning
                    // before raising the event.
                    showResult = obj =>
                    {
                        ScanCompleted -= showResult;
                        ShowRemovalResult(AllRemovalsSuccesful || !List.Any());
                    };
                    ScanCompleted += showResult;

                    Scan();
                    AutostartModel.Instance.Scan();
                });
            }
        }

        public bool AllRemovalsSuccesful { get; set; }


        /// <summary>
        /// Returns (at least one item attempted, all attempts succeeded). Each marked definition
        /// counts as one removal whether or not it succeeds. For example, with TotalRemovals at 1
        /// and two marked definitions, the first one is processed and raises the count to 2, and
        /// the second is skipped.
        /// </summary>
        private Tuple<bool, bool> RemoveStuff()
        {
            LoadOldRemoveOnReboot();

            var atLeastOneRemoval = false;
            var allSuccesfull = true;
            foreach (var listItem in _unwantedStuffList.Values)
            {
                if (!listItem.ShouldBeRemoved || TotalRemovals >= RemovalTreshold)
                    continue;

                var itemRemovalSuccesfull = true;
                foreach (var crapItem in listItem.GetUnwantedStuff())
                {
                    // Remove is called before the && below, so every item of a definition is
                    // attempted even after an earlier item has failed.
                    var removeValue = crapItem.Remove();

                    itemRemovalSuccesfull = itemRemovalSuccesfull && removeValue;

                    // Means that a removal was attempted, not that it succeeded.
                    atLeastOneRemoval = true;
                }

                allSuccesfull = allSuccesfull && itemRemovalSuccesfull;

                // A failure that does not need a restart only affects allSuccesfull. Nothing is
                // queued for it.
                if (!itemRemovalSuccesfull && listItem.NeedWindowsRestart)
                {
                    G.log("Removing Item " + listItem.Definition.Name + " failed. " +
                                              "Scheduling Reboot.");
                    InvokeRemoveOnReboot(listItem);
                }

                TotalRemovals++;
            }

            PersistRemoveOnReboot();

            // Checked after the loop, so the form also appears on runs that skipped everything
            // because the cap had already been reached.
            if (TotalRemovals >= RemovalTreshold)
                Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    var buyForm = new BuyFormViewer();

                    buyForm.ShowDialog();
                }));

            G.log("Toolbar removal endet.");

            return new Tuple<bool, bool>(atLeastOneRemoval, allSuccesfull);
        }

        public int RemovalsLeft => RemovalTreshold - TotalRemovals;

        private void LoadOldRemoveOnReboot()
        {
            // The "[]" default gives an empty list when nothing is stored.
            var oldList = JsonConvert.DeserializeObject<List<CrapItem>>(
                G.Sk.GetValue("RemoveOnReboot", "[]"), _serializerSettings);

            // The persisted list already holds what an earlier removal of this run queued.
            _removeOnReboot.Clear();
            _removeOnReboot.AddRange(oldList);
        }

        /// <summary>
        /// A non-empty queue is saved and the reboot hook registered. An empty queue deletes the
        /// entry, so RebootRemove finds nothing.
        /// </summary>
        private void PersistRemoveOnReboot()
        {
            if (_removeOnReboot.Any())
            {
                G.Sk.SetEntry("RemoveOnReboot", JsonConvert.SerializeObject(_removeOnReboot,
                    _serializerSettings));

                RebootHelper.Register();
            }
            else
                G.Sk.RemoveEntry("RemoveOnReboot");
        }


        /// <summary>
        /// Queues all of the definition's items, not only the failed ones.
        /// </summary>
        private void InvokeRemoveOnReboot(CrapListItem item)
        {
            _removeOnReboot.AddRange(item.GetUnwantedStuff());

            item.Definition.RemovedOnReboot = true;

            OverviewModel.Instance.ShouldRestart = true;
        }

        /// <summary>
        /// Acts only when the "ResetHomepage" setting is exactly "1". It uses the "HomepageUrl"
        /// setting, or the language default if that is missing, for all three browsers.
        /// </summary>
        public void ResetHomepage()
        {
            var resetSetting = G.Sk.GetEntry("ResetHomepage");

            if (resetSetting == null || resetSetting.Value != "1") return;

            var homepageSetting = G.Sk.GetEntry("HomepageUrl");

            var homepage = homepageSetting != null
                ? homepageSetting.Value
                : Language.Instance.DefaultHomepage;

            HomepageHelper.SetFirefoxHomepage(homepage);

            HomepageHelper.SetChromeHomepage(homepage);

            HomepageHelper.SetIeHomepage(homepage);
        }

        /// <summary>
        /// Reads the stored queue and deletes its entry. If any item fails, the whole list,
        /// including items that succeeded, is written back, and a restart is requested before the
        /// process exits with code 1. On success the homepage is reset and the application shuts
        /// down.
        /// </summary>
        public void RebootRemove()
        {
            var oldEntryValue = G.Sk.GetValue("RemoveOnReboot", "[]");
            G.Sk.RemoveEntry("RemoveOnReboot");

            G.log("Starting toolbar removal upon reboot...");

            var removingWindow = new RemovingWindow();

            var rebootItems = JsonConvert.DeserializeObject<List<CrapItem>>(oldEntryValue, _serializerSettings);

            // The progress window appears only when there is something to remove.
            if (rebootItems.Any()) removingWindow.Show();

            var removalSuccessful = true;

            foreach (var crapItem in rebootItems)
            {
                // Remove comes before the && so a failure does not stop the remaining items from
                // being attempted.
                var removeValue = crapItem.Remove();

                removalSuccessful = removalSuccessful && removeValue;
            }

            if (!removalSuccessful)
            {
                G.Sk.SetEntry("RemoveOnReboot", JsonConvert.SerializeObject(rebootItems,
                    _serializerSettings));

                RebootHelper.AddRuntime();
                RebootHelper.Restart(true);
                Environment.Exit(1);
            }
            else
                ResetHomepage();

            G.log("Toolbar removal upon reboot endet.");

            Application.Current.Shutdown();
        }
    }
}
