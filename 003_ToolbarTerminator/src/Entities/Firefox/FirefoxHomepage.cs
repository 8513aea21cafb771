using ToolbarTerminator.Utils;

namespace ToolbarTerminator.Entities.Firefox
{
    /// <summary>
    /// Firefox's homepage points to a definition's address; removal sets the configured homepage.
    /// </summary>
    public class FirefoxHomepage : CrapItem
    {
        public FirefoxHomepage()
            : base(CrapType.Firefox)
        {
        }

        public override bool Remove()
        {
            return HomepageHelper.SetFirefoxHomepage(HomepageHelper.ConfiguredHomepage);
        }
    }
}
