using ToolbarTerminator.Utils;

namespace ToolbarTerminator.Entities.Chrome
{
    /// <summary>
    /// Chrome's homepage points to a definition's address; removal sets the configured homepage.
    /// </summary>
    public class ChromeHomepage : CrapItem
    {
        public ChromeHomepage()
            : base(CrapType.Chrome)
        {
        }

        public override bool Remove()
        {
            return HomepageHelper.SetChromeHomepage(HomepageHelper.ConfiguredHomepage);
        }
    }
}
