using System.Configuration;

namespace QG40NConfiguratorTool.Properties
{
    /// <summary>
    /// User settings: the folder of the last opened or saved settings file.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ReadFromTxtDir
        {
            get => (string)this["ReadFromTxtDir"];
            set => this["ReadFromTxtDir"] = value;
        }
    }
}
