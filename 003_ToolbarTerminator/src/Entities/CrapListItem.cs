/*
 * Groups the CrapItems found for one CrapDefinition so the view can show them as one entry. The
 * user can toggle ShouldBeRemoved on that entry, and the entry reports which kinds of item it
 * holds and whether any item needs a Windows restart. Scanners add items, and those flags are
 * recomputed from the list on every read.
 */
using System.Collections.Generic;
using System.Linq;
using AbSettings;

namespace ToolbarTerminator.Entities
{
    public class CrapListItem : ViewModelBase
    {
        private List<CrapItem> _unwanted = new List<CrapItem>();
        /// <summary>
        /// Starts true, so every new entry is selected for removal until the user clears it.
        /// </summary>
        private bool _shouldBeRemoved = true;
        public CrapListItem(CrapDefinition def)
        {
            Definition = def;
        }

        public CrapDefinition Definition { get; private set; }

        public void AddUnwantedStuff(CrapItem stuff)
        {
            _unwanted.Add(stuff);
        }

        /// <summary>
        /// List.Remove drops only the first equal item per call, and an item that is not in the
        /// list is ignored.
        /// </summary>
        public void RemoveUnwantedStuff(List<CrapItem> stuff)
        {
            foreach (var crapItem in stuff)
            {
                _unwanted.Remove(crapItem);
            }
        }

        /// <summary>
        /// Returns the internal list itself, so changes a caller makes show up in this entry.
        /// </summary>
        public List<CrapItem> GetUnwantedStuff()
        {
            return _unwanted;
        }

        public bool ShouldBeRemoved
        {
            get { return _shouldBeRemoved; }
            set { _shouldBeRemoved = value;
                InvokePropertyChanged("ShouldBeRemoved");
            }
        }

        public bool NeedWindowsRestart
        {
            get { return GetUnwantedStuff().Any(crapItem => crapItem.NeedWindowsRestart); }
        }

        /// <summary>
        /// True when at least one item has the given type; false for an empty list.
        /// </summary>
        public bool MatchType(CrapType parameter)
        {
            return GetUnwantedStuff().Any(stuff => stuff.CrapType == parameter);
        }

        public bool MatchInternetExplorer
        {
            get { return MatchType(CrapType.Ie); }
        }

        public bool MatchFirefox
        {
            get { return MatchType(CrapType.Firefox); }
        }

        public bool MatchChrome
        {
            get { return MatchType(CrapType.Chrome); }
        }

        public bool MatchSystem
        {
            get { return MatchType(CrapType.System); }
        }
    }
}
