using System.IO;

namespace TTCommons.Utils
{
    public static class RemoveHelper
    {
        /// <summary>
        /// Deletes the folder with everything in it, read-only files included; throws on failure.
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            var directory = new DirectoryInfo(path);
            foreach (var file in directory.GetFiles("*", SearchOption.AllDirectories))
                file.Attributes = FileAttributes.Normal;
            directory.Delete(true);
        }
    }
}
