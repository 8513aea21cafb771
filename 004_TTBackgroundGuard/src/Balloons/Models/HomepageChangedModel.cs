/*
 * Holds the browser and its new homepage for a revert balloon, with one ignore key per browser
 * type.
 */
using TTCommons;

namespace TTBackgroundGuard.Balloons.Models
{
    public class HomepageChangedModel : GenericRevertModel
    {
        public HomepageChangedModel(BrowserType browserType, string homepage) : base(browserType)
        {
            Homepage = homepage;
            // The key uses only the browser type, so every homepage change on one browser shares
            // it.
            this.UniqueIgnoreKey = "TTBG.HomepageChanged." + browserType;
        }

        public HomepageChangedModel() : this(BrowserType.Chrome, "http://www.test.net")
        {
        }

        public string Homepage { get; private set; }
    }
}
