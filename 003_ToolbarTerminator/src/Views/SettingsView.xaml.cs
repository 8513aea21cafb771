/*
 * Code-behind for the settings screen, with one handler per link. The handlers check for updates,
 * open the log folder, start the external language editor with arguments that depend on whether
 * default.lang exists, and reset ignored definitions, rescanning afterwards.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AbFlexTrans;
using AbSettings;
using ToolbarTerminator.Sources;
using ToolbarTerminator.Views.ViewModel;

namespace ToolbarTerminator.Views
{
	public partial class SettingsView
	{
		public SettingsView()
		{
		    InitializeComponent();
		}

		private void Link_Check_For_Updates(object sender, EventArgs e)
		{
			// The wait cursor is shown while the update check runs synchronously on the UI thread.
			Cursor = Cursors.Wait;
			App.CheckForUpdates(false);
			Cursor = Cursors.Arrow;
		}

		private void Link_Open_Logs(object sender, EventArgs e)
		{
		    // This opens the folder that contains the log file, not the file itself.
		    AbGui.Helper.CreateProcess(Path.GetDirectoryName(AbSettings.G.GetLogFilePath()));
		}

	    private void Link_Click_Language_Missing(object sender, EventArgs e)
        {
            Cursor = Cursors.Wait;
            var path = Path.Combine(G.GetAppDirectory(), "AbFlexTransEditor.exe");
            try
            {
                // The path is joined by plain concatenation, so GetLocalAppDataLangPath must
                // already end with a directory separator.
                if (!File.Exists(G.GetLocalAppDataLangPath() + "default.lang"))
                {
                    // With no default.lang, the editor gets only the argument "default". Otherwise
                    // it gets the quoted file path, the quoted app name and showinstructions=true.
                    Process.Start(path, "default");
                }
                else
                {
                    Process.Start(path, "filepath=\"" + G.GetLocalAppDataLangPath() +
                                          "default.lang\" appName=\"" + G.S.AppName +
                                          "\" showinstructions=true");
                }
            }
            catch (Win32Exception)
            {
            }
            // This runs after a successful start or a swallowed Win32Exception, for example when
            // the editor executable cannot be started.
            Cursor = Cursors.Arrow;
        }

        private void Link_Reset_Ignored_Definitions(object sender, RoutedEventArgs e)
        {
            // The rescan runs only when the reset reports true, so definitions that were ignored
            // can appear in the scan results again.
            bool reset = DefinitionSource.ResetIgnoredDefinitions();
            if (reset)
                CrapSource.Instance.Scan();
        }
	}
}
