using ToolbarTerminator.Entities.Windows;

namespace ToolbarTerminator.Entities.Firefox
{
    /// <summary>
    /// An extension id registered as a value under a Firefox Extensions key.
    /// </summary>
    public class FirefoxRegPlugin : RegistryItem
    {
        public FirefoxRegPlugin(string keyName, string valueName)
            : base(CrapType.Firefox, keyName, valueName)
        {
        }
    }
}
