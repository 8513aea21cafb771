using System.Diagnostics;

namespace ToolbarTerminator.Entities.Windows
{
    /// <summary>
    /// A registered DLL: it is unregistered (regsvr32 /u), then deleted.
    /// </summary>
    public class DllItem : FileItem
    {
        public DllItem(string path)
            : base(path)
        {
        }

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
            return base.Remove();
        }
    }
}
