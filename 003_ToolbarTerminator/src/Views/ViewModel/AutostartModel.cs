/*
 * Singleton view model for the autostart list. Scan sets IsScanning, runs a fresh AutostartScanner
 * and, when its completion event fires, wraps each found entry in a CheckableItem for
 * AutoStartList before clearing the flag. RemoveSelected works on a thread-pool thread: it removes
 * every checked entry through AutostartHelper and rescans if anything was removed, with IsRemoving
 * raised around the work. Each setter raises a change notification carrying the property name.
 */
using System.Collections.Generic;
using System.Linq;
using AbSettings;
using ToolbarTerminator.Scanner;
using System.Threading;
using ToolbarTerminator.Utils;
using AbStartup.Interfaces;

namespace ToolbarTerminator.Views.ViewModel
{
    internal class AutostartModel : ViewModelBase
    {
        private bool _removing, _scanning;
        private AutostartScanner _scanner;
        private List<CheckableItem<IAutostartEntry>> _autostartEntries;

        /// <summary>
        /// Created once when the type initializes; the private constructor keeps other code from
        /// making more.
        /// </summary>
        private static readonly AutostartModel _instance = new AutostartModel();

        public static AutostartModel Instance
        {
            get { return _instance; }
        }

        private AutostartModel()
        { }

        public bool IsRemoving
        {
            get { return _removing; }
            private set
            {
                _removing = value;
                InvokePropertyChanged( "IsRemoving" );
            }
        }

        public bool IsScanning
        {
            get { return _scanning; }
            private set
            {
                _scanning = value;
                InvokePropertyChanged( "IsScanning" );
            }
        }

        public List<CheckableItem<IAutostartEntry>> AutoStartList
        {
            get { return _autostartEntries; }
            private set
            {
                _autostartEntries = value;
                InvokePropertyChanged( "AutoStartList" );
            }
        }

        public void Scan()
        {
            IsScanning = true;
            // A new scanner is built on every call, and the handler is attached before Scan runs
            // so its completion is not missed.
            _scanner = new AutostartScanner();
            _scanner.ScannerCompleted += FinishedScanner;
            _scanner.Scan();
        }

        /// <summary>
        /// A sender that is not an AutostartScanner yields an empty list instead of keeping the old
        /// one, and IsScanning still drops to false.
        /// </summary>
        private void FinishedScanner( CrapScanner sender )
        {
            AutostartScanner scanner = sender as AutostartScanner;
            if ( scanner != null )
            {
                AutoStartList = scanner.List.Select( entry => new CheckableItem<IAutostartEntry>( entry ) ).ToList();
            }
            else
                AutoStartList = new List<CheckableItem<IAutostartEntry>>();

            IsScanning = false;
        }

        public void RemoveSelected()
        {
            IsRemoving = true;
            ThreadPool.QueueUserWorkItem( ( o ) =>
            {
                bool removed = false;
                // Iterates the list from the last finished scan, checking each item's Checked
                // flag.
                foreach ( CheckableItem<IAutostartEntry> item in _autostartEntries )
                {
                    if ( item.Checked )
                    {
                        removed = true;
                        G.log( "Removing Autostart for \"" + item.Item.Name + "\"" );
                        AutostartHelper.Remove( item.Item );
                    }
                }
                // When no entry was checked, no rescan happens and the list stays as it is.
                if ( removed )
                    Scan();

                IsRemoving = false;
            } );
        }

    }
}
