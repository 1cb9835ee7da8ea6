namespace IxroDor.Properties {
    
    
    /// <summary>
    /// Application settings of IxroDor, in the form the settings designer generates. The
    /// connection string comes from the config's connectionStrings entry named
    /// "IxroDor.Properties.Settings.PlexusInterfaceConnectionString"; the default below is used
    /// only when that entry is missing.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=127.0.0.1;Initial Catalog=PlexusInterface;Integrated Security=True")]
        public string PlexusInterfaceConnectionString {
            get {
                // Mono's settings provider does not read connectionStrings: take the entry from the config, else the default.
                global::System.Configuration.ConnectionStringSettings entry = global::System.Configuration.ConfigurationManager.ConnectionStrings["IxroDor.Properties.Settings.PlexusInterfaceConnectionString"];
                if ((entry != null)) {
                    return entry.ConnectionString;
                }
                return ((string)(this["PlexusInterfaceConnectionString"]));
            }
        }
    }
}
