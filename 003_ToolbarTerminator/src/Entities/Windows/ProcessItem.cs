using System.Diagnostics;
using AbSettings;

namespace ToolbarTerminator.Entities.Windows
{
    /// <summary>
    /// A running process of a definition; removal ends it.
    /// </summary>
    public class ProcessItem : CrapItem
    {
        public ProcessItem(string processName)
            : base(CrapType.System)
        {
            ProcessName = processName;
        }

        public string ProcessName { get; set; }

        public override bool Remove()
        {
            foreach (var process in Process.GetProcessesByName(ProcessName))
            {
                try
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
                catch (System.Exception e)
                {
                    G.log(e);
                }
            }
            return Process.GetProcessesByName(ProcessName).Length == 0;
        }
    }
}
