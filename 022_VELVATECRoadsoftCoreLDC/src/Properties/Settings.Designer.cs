namespace VELVATEC.Roadsoft.Core.LDC.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.8.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        public Settings()
        {
        }

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
    }
}
