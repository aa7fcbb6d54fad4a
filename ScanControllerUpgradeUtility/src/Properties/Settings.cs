/*
 * Holds the user-scoped Language setting, which defaults to "en-US". Default gives one shared
 * instance, wrapped by Synchronized so it can be used from several threads.
 */
using System.Configuration;

namespace ScanControllerUpgradeUtility.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("en-US")]
        public string Language
        {
            get { return (string)this["Language"]; }
            set { this["Language"] = value; }
        }
    }
}
