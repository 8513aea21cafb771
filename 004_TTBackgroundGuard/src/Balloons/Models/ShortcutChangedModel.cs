/*
 * Holds the browser plus a shortcut's target name and arguments for a revert balloon.
 */
using TTCommons;

namespace TTBackgroundGuard.Balloons.Models
{
    public class ShortcutChangedModel : GenericRevertModel
    {
        public ShortcutChangedModel() : this(BrowserType.Firefox, "File", "Test-Arguments")
        {
        }

        public ShortcutChangedModel(BrowserType browserType, string file, string arguments) : base(browserType)
        {
            Arguments = arguments;
            // Only the bare name is kept: a file of C:\apps\firefox.exe becomes firefox, with the
            // directory and extension dropped.
            FileName = System.IO.Path.GetFileNameWithoutExtension(file);
        }

        public string FileName { get; private set; }
        public string Arguments { get; private set; }
    }
}
