namespace ToolbarTerminator.Entities.Firefox
{
    /// <summary>
    /// A search plugin file in a profile's searchplugins folder.
    /// </summary>
    public class FirefoxSearchProvider : CrapItem
    {
        public FirefoxSearchProvider()
            : base(CrapType.Firefox)
        {
        }

        public string SearchProviderXml { get; set; }

        public override bool Remove()
        {
            return DeletePath(SearchProviderXml);
        }
    }
}
