namespace TexTricot.Properties
{
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Numbers the front bars of a tricot project as guide bars instead of layers.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool GB
        {
            get { return (bool)this["GB"]; }
            set { this["GB"] = value; }
        }
    }
}
