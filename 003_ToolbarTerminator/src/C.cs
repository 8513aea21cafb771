using AbGui.Controls.NotifyIcon;
using AbSettings;

namespace ToolbarTerminator
{
    /// <summary>
    /// Short names for what the whole program uses: the notifier (N), the texts (L), the settings
    /// (S) and the options kept in the user's settings (Instance).
    /// </summary>
    public class C
    {
        private static BalloonNotifier _notifier;

        private C()
        {
        }

        public static C Instance { get; } = new C();

        public static BalloonNotifier N => _notifier ?? (_notifier = new BalloonNotifier());

        public static Language L => Language.Instance;

        public static Properties.Settings S => Properties.Settings.Default;

        public static string VersionInfo => S.AppName + " " + S.AppVersion;

        public bool AutomaticUpdatesEnabled
        {
            get { return G.Sk.GetValue("AutomaticUpdatesEnabled", true); }
            set { G.Sk.SetEntry("AutomaticUpdatesEnabled", value); }
        }
    }
}
