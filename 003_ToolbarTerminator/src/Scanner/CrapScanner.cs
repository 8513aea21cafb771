using System;
using System.Threading;
using AbSettings;

namespace ToolbarTerminator.Scanner
{
    /// <summary>
    /// Runs its ScanAction on a background thread and raises ScannerCompleted afterwards, also when
    /// the action failed.
    /// </summary>
    public abstract class CrapScanner
    {
        public delegate void ScannerCompleteHandler(CrapScanner sender);

        public event ScannerCompleteHandler ScannerCompleted;

        public void Scan()
        {
            new Thread(() =>
            {
                try
                {
                    ScanAction();
                }
                catch (Exception e)
                {
                    G.log(GetType().Name + " failed:");
                    G.log(e);
                }
                ScannerCompleted?.Invoke(this);
            }) { IsBackground = true }.Start();
        }

        protected abstract void ScanAction();
    }
}
