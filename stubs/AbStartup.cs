// Stand-in for the maker's AbStartup library, which is not available: the autostart entry type.
namespace AbStartup.Interfaces
{
    public interface IAutostartEntry
    {
        /// <summary>
        /// The value name in a Run key, or the file name in a startup folder.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The full path of the Run key (HKEY_...), or of the startup folder.
        /// </summary>
        string Location { get; }
    }
}
