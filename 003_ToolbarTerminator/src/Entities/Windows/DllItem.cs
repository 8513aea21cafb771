using System.Diagnostics;

namespace ToolbarTerminator.Entities.Windows
{
    /// <summary>
    /// A registered DLL: it is unregistered (regsvr32 /u), then deleted.
    /// </summary>
    public class DllItem : CrapItem
    {
        public DllItem(string path)
            : base(CrapType.System)
        {
            Path = path;
        }

        public string Path { get; set; }

        public override bool Remove()
        {
            try
            {
                Process.Start("regsvr32.exe", "/u /s \"" + Path + "\"")?.WaitForExit(30000);
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                AbSettings.G.log(e);
            }
            return DeletePath(Path);
        }
    }
}
