namespace ObteVia.Properties {


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=127.0.0.1;Initial Catalog=ObteVia;Integrated Security=True")]
        public string ObteViaConnectionString {
            get {
                // Mono's settings provider does not read connectionStrings: take the entry from the config, else the default.
                global::System.Configuration.ConnectionStringSettings entry = global::System.Configuration.ConfigurationManager.ConnectionStrings["ObteViaConnectionString"];
                if ((entry != null)) {
                    return entry.ConnectionString;
                }
                return ((string)(this["ObteViaConnectionString"]));
            }
        }
    }
}
