using IWshRuntimeLibrary;

namespace ToolbarTerminator.Entities.Windows
{
    /// <summary>
    /// A browser shortcut whose arguments open a definition's address; removal clears them.
    /// </summary>
    public class ShortcutItem : CrapItem
    {
        public ShortcutItem(CrapType crapType, string path)
            : base(crapType)
        {
            Path = path;
        }

        public string Path { get; set; }

        public override bool Remove()
        {
            var shortcut = new WshShell().CreateShortcut(Path);
            shortcut.Arguments = "";
            shortcut.Save();
            return true;
        }
    }
}
