namespace ToolbarTerminator.Entities.Windows
{
    /// <summary>
    /// A file or folder of a definition.
    /// </summary>
    public class FileItem : CrapItem
    {
        public FileItem(string path)
            : this(CrapType.System, path)
        {
        }

        protected FileItem(CrapType crapType, string path)
            : base(crapType)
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
