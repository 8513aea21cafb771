using ToolbarTerminator.Utils;

namespace ToolbarTerminator.Entities.IE
{
    /// <summary>
    /// IE's start page points to a definition's address; removal sets the configured homepage.
    /// </summary>
    public class IEHomepage : CrapItem
    {
        public IEHomepage()
            : base(CrapType.Ie)
        {
        }

        public override bool Remove()
        {
            return HomepageHelper.SetIeHomepage(HomepageHelper.ConfiguredHomepage);
        }
    }
}
