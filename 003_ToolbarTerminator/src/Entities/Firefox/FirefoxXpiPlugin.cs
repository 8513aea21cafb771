namespace ToolbarTerminator.Entities.Firefox
{
    /// <summary>
    /// A packed extension (.xpi) in a profile's or the install folder's extensions folder.
    /// </summary>
    public class FirefoxXpiPlugin : CrapItem
    {
        public FirefoxXpiPlugin(string path)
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
