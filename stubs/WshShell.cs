// Stand-in for the Windows Script Host's WshShell COM server, which is not available: shortcuts
// are plain text files of key=value lines, of which Arguments is read and written.
using System.IO;
using System.Linq;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public IWshShortcut CreateShortcut(string path)
        {
            return new WshShortcut(path);
        }

        private class WshShortcut : IWshShortcut
        {
            private const string ArgumentsKey = "Arguments=";
            private readonly string _path;

            public WshShortcut(string path)
            {
                _path = path;
                Arguments = File.Exists(path)
                    ? File.ReadAllLines(path).Where(l => l.StartsWith(ArgumentsKey)).Select(l => l.Substring(ArgumentsKey.Length)).FirstOrDefault() ?? ""
                    : "";
            }

            public string Arguments { get; set; }

            public void Save()
            {
                var lines = File.Exists(_path) ? File.ReadAllLines(_path).Where(l => !l.StartsWith(ArgumentsKey)).ToList() : new System.Collections.Generic.List<string>();
                lines.Add(ArgumentsKey + Arguments);
                File.WriteAllLines(_path, lines);
            }
        }
    }
}
