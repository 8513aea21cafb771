using System;
using System.IO;

namespace BraveLor.AdminCommands
{
    /// <summary>
    /// Deletes a file or a folder with everything in it. Gives true when nothing is left.
    /// </summary>
    [Serializable]
    public class FileRemoveCommand : AdminCommand
    {
        public FileRemoveCommand(string path)
        {
            Path = path;
        }

        public string Path { get; set; }

        public override object Execute()
        {
            try
            {
                if (Directory.Exists(Path))
                    Directory.Delete(Path, true);
                else if (File.Exists(Path))
                    File.Delete(Path);
            }
            catch (Exception ex)
            {
                AdminService.Log(ex);
            }
            return !Directory.Exists(Path) && !File.Exists(Path);
        }
    }
}
