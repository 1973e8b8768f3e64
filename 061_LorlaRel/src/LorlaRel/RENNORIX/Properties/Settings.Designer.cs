// @file Properties\Settings.Designer.cs


namespace LorlaRel.RENNORIX.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.7.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        internal static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        public Settings(global::System.ComponentModel.IComponent owner, string settingsKey) : base(owner, settingsKey) {
        }
        
        public Settings(string settingsKey) : base(settingsKey) {
        }
        
        public Settings(global::System.ComponentModel.IComponent owner) : base(owner) {
        }
        
        public Settings() {
        }
    }
}
