using ToolbarTerminator.Entities.Windows;

namespace ToolbarTerminator.Entities.Firefox
{
    /// <summary>
    /// An unpacked extension folder named by the extension id.
    /// </summary>
    public class FirefoxPluginFolder : FileItem
    {
        public FirefoxPluginFolder(string path)
            : base(CrapType.Firefox, path)
        {
        }
    }
}
