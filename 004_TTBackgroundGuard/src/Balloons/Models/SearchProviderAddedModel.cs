/*
 * Holds the browser and the added search provider's name for a revert balloon, with one ignore key
 * per browser type.
 */
using TTCommons;

namespace TTBackgroundGuard.Balloons.Models
{
    public class SearchProviderAddedModel : GenericRevertModel
    {
        public SearchProviderAddedModel(BrowserType browserType, string providerName) : base(browserType)
        {
            SearchProviderName = providerName;
            // The key leaves out the provider name, so all added providers on one browser share
            // it.
            this.UniqueIgnoreKey = "TTBG.SearchProvider." + browserType;
        }

        public SearchProviderAddedModel() :this(BrowserType.Chrome, "TestProvider")
        {
        }

        public string SearchProviderName { get; private set; }
    }
}
