using System.Configuration;

namespace ToolbarTerminator.Properties
{
    /// <summary>
    /// The program's settings. The addresses can be changed in ToolbarTerminator.exe.config
    /// (applicationSettings), e.g. to point them at the stand-in vendor server.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting, DefaultSettingValue("ToolbarTerminator")]
        public string AppName => (string)this["AppName"];

        [ApplicationScopedSetting, DefaultSettingValue("1.0")]
        public string AppVersion => (string)this["AppVersion"];

        [ApplicationScopedSetting, DefaultSettingValue("2014")]
        public string Year => (string)this["Year"];

        [ApplicationScopedSetting, DefaultSettingValue("https://www.vendor.example/de/kaufen")]
        public string BuyLink_de => (string)this["BuyLink_de"];

        [ApplicationScopedSetting, DefaultSettingValue("https://www.vendor.example/en/buy")]
        public string BuyLink_en => (string)this["BuyLink_en"];

        [ApplicationScopedSetting, DefaultSettingValue("https://www.vendor.example/de/toolbarterminator")]
        public string WebsiteLink_de => (string)this["WebsiteLink_de"];

        [ApplicationScopedSetting, DefaultSettingValue("https://www.vendor.example/en/toolbarterminator")]
        public string WebsiteLink_en => (string)this["WebsiteLink_en"];

        [ApplicationScopedSetting, DefaultSettingValue("https://www.vendor.example/de/")]
        public string CompanyUrl_de => (string)this["CompanyUrl_de"];

        [ApplicationScopedSetting, DefaultSettingValue("https://www.vendor.example/en/")]
        public string CompanyUrl_en => (string)this["CompanyUrl_en"];

        /// <summary>
        /// Missing-toolbar reports go to AbApiUrl + appname/report.php.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("https://api.vendor.example/api/")]
        public string AbApiUrl => (string)this["AbApiUrl"];

        [ApplicationScopedSetting, DefaultSettingValue("https://update.vendor.example/toolbarterminator/ToolbarDefinitions.json")]
        public string UpdateUrl => (string)this["UpdateUrl"];
    }
}
