using TTCommons;

namespace ToolbarTerminator.Utils
{
    public class BrowserChange
    {
        public BrowserChange(BrowserType browserType, BrowserChangeType browserChangeType)
        {
            BrowserType = browserType;
            BrowserChangeType = browserChangeType;
        }

        public BrowserType BrowserType { get; private set; }

        public BrowserChangeType BrowserChangeType { get; private set; }
    }
}
