namespace ToolbarTerminator.Entities.Firefox
{
    /// <summary>
    /// An unpacked extension folder named by the extension id.
    /// </summary>
    public class FirefoxPluginFolder : CrapItem
    {
        public FirefoxPluginFolder(string path)
            : base(CrapType.Firefox)
        {
            Path = path;
        }

        public string Path { get; set; }

        public override bool Remove()
        {
            return DeletePath(Path);
        }
    }
}
