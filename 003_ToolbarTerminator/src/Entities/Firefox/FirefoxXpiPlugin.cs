using ToolbarTerminator.Entities.Windows;

namespace ToolbarTerminator.Entities.Firefox
{
    /// <summary>
    /// A packed extension (.xpi) in a profile's or the install folder's extensions folder.
    /// </summary>
    public class FirefoxXpiPlugin : FileItem
    {
        public FirefoxXpiPlugin(string path)
            : base(CrapType.Firefox, path)
        {
        }
    }
}
