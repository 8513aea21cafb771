using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using AbGui;
using AbSettings;
using TTBackgroundGuard.Balloons;
using TTBackgroundGuard.Balloons.Models;

namespace TTBackgroundGuard
{
    /// <summary>
    /// Runs in the background (one instance) and shows a balloon for every change the guard
    /// notices. It shares ToolbarTerminator's settings and log.
    /// </summary>
    public partial class App
    {
        public const string MUTEXNAME = "TTBackgroundGuard_SingleInstance";
        private readonly Guard _guard = new Guard();

        private void OnStartup(object sender, StartupEventArgs e)
        {
            G.S = ToolbarTerminator.Properties.Settings.Default;
            WpfSingleInstance.Make(MUTEXNAME, this);
            _guard.ChangeFound += model => Dispatcher.BeginInvoke(new Action(() => ShowBalloon(model)));
            _guard.Start();
        }

        private static void ShowBalloon(GenericRevertModel model)
        {
            UserControl balloon;
            if (model is HomepageChangedModel)
                balloon = new HomepageChangedBalloon();
            else if (model is SearchProviderAddedModel)
                balloon = new SearchProviderAddedBalloon();
            else
                balloon = new ShortcutArgumentBalloon();
            balloon.DataContext = model;
            ToolbarTerminator.C.N.Balloon(balloon, 30000, PopupAnimation.Slide, false);
        }
    }
}
