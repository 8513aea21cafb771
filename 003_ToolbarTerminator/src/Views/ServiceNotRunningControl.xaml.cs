/*
 * Code-behind for a control whose click handler launches BraveLor.exe from the assembly's folder
 * with an install argument and an elevation request. It waits up to ten seconds for that process,
 * then calls App.StartService and clears the shared MainModel's stopped flag. Any exception along
 * the way goes to G.log and leaves the flag unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ToolbarTerminator.Views.ViewModel;
using ToolbarTerminator.Scanner;
using AbSettings;
using System.ServiceProcess;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace ToolbarTerminator.Views
{
    public partial class ServiceNotRunningControl : UserControl
    {
        public ServiceNotRunningControl()
        {
            InitializeComponent();
        }

        private void StartServiceClick( object sender, RoutedEventArgs e )
        {
            G.log( "Starting BraveLor..." );
            // Runs the installer elevated through the "runas" verb; BraveLor.exe is looked
            // up in the folder of this assembly.
            ProcessStartInfo proc = new ProcessStartInfo
            {
                FileName = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), "BraveLor.exe" ),
                Verb = "runas",
                Arguments = "/install",
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };

            // If the user declines the elevation prompt, Process.Start throws, so the service
            // start and flag change are skipped.
            try
            {
                Process process = Process.Start( proc );
                // Process.Start can return null when no new process is created, in which case the
                // wait is skipped.
                if ( process != null )
                {
                    // Returns after at most 10 seconds even if the installer is still running, and
                    // the service start below proceeds either way.
                    process.WaitForExit( 10000 );
                    process.Dispose();
                }
                App.StartService();
                ViewModel.MainModel.Instance.IsServiceStopped = false;
            }
            catch ( Exception ex )
            {
                G.log( ex );
            }
        }
    }
}
