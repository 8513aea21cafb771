using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using AbGui;
using AbSettings;
using Newtonsoft.Json.Linq;
using ToolbarTerminator.Sources;
using ToolbarTerminator.Utils;
using ToolbarTerminator.Views;
using ToolbarTerminator.Views.Ballons;

namespace ToolbarTerminator
{
    /// <summary>
    /// Start: with the removal-upon-restart argument the queued items are removed; with the
    /// scheduled-scan argument a scan runs and a balloon tells its result; otherwise the main
    /// window opens (one instance), a scan starts and, when enabled, the update check.
    /// </summary>
    public partial class App
    {
        public const string MUTEXNAME = "ToolbarTerminator_SingleInstance";
        public const string ScheduledScanArgument = "/autoscan";

        private void OnStartup(object sender, StartupEventArgs e)
        {
            G.S = ToolbarTerminator.Properties.Settings.Default;

            if (e.Args.Contains(RebootHelper.RemoveOnRebootArgument))
            {
                CrapSource.Instance.RebootRemove();
                return;
            }

            if (e.Args.Contains(ScheduledScanArgument))
            {
                CrapSource.ScanCompleteHandler showResult = null;
                showResult = source =>
                {
                    CrapSource.Instance.ScanCompleted -= showResult;
                    Dispatcher.BeginInvoke(new Action(ShowScheduledScanResult));
                };
                CrapSource.Instance.ScanCompleted += showResult;
                CrapSource.Instance.Scan();
                return;
            }

            MainWindow = new MainWindow();
            WpfSingleInstance.Make(MUTEXNAME, this);
            MainWindow.Show();
            CrapSource.Instance.Scan();
            if (C.Instance.AutomaticUpdatesEnabled)
                ThreadPool.QueueUserWorkItem(state => CheckForUpdates(true));
        }

        private static void ShowScheduledScanResult()
        {
            if (CrapSource.Instance.List.Any())
                C.N.Balloon(new Views.ToolbarsFoundBallon(), 60000);
            else
                C.N.Balloon(new Views.NoToolbarsFoundBallon(), 8000);
        }

        /// <summary>
        /// Starts the admin service BraveLor.
        /// </summary>
        public static void StartService()
        {
            try
            {
                using (var service = new ServiceController("BraveLor"))
                {
                    if (service.Status != ServiceControllerStatus.Running)
                        service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(20));
                }
            }
            catch (Exception ex)
            {
                G.log(ex);
            }
        }

        /// <summary>
        /// Fetches the definitions file from the update address and keeps it when its version is
        /// newer; unless silent, tells when there is no update or the address is not reachable.
        /// </summary>
        public static void CheckForUpdates(bool silent)
        {
            string content;
            int infoVersion;
            try
            {
                using (var client = new WebClient())
                    content = client.DownloadString(C.S.UpdateUrl);
                infoVersion = (int?)JObject.Parse(content)["InfoVersion"] ?? 0;
            }
            catch (Exception ex)
            {
                G.log(ex);
                if (!silent)
                    MessageBox.Show(C.L.UpdateUrlNotReachable);
                return;
            }

            if (infoVersion > G.U.InfoVersion)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(G.U.UserFilePath));
                File.WriteAllText(G.U.UserFilePath, content);
                Current.Dispatcher.BeginInvoke(new Action(() => C.N.Balloon(new InfoFileUpdatedBallon(), 8000)));
            }
            else if (!silent)
                MessageBox.Show(C.L.NoUpdateFound);
        }
    }
}
