namespace VELVATEC.Roadsoft.Map.Properties {
    
    
    /// <summary>
    /// The user settings of the map whose types come from the core (selection modes), the WinForms helpers
    /// (tool-strip dock states) and this program (module document states).
    /// </summary>
    internal sealed partial class Settings {
        
        /// <summary>
        /// The default is the enum member's name as text and is converted when no saved value
        /// exists, so renaming that member breaks the default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LinearSegment")]
        public global::VELVATEC.Roadsoft.Core.SelectLMarkByAttributeType LastLMarkSelectByAttribute {
            get {
                // The indexer key must match the property name, since ApplicationSettingsBase
                // looks the setting up by that name and throws for an unknown one.
                return ((global::VELVATEC.Roadsoft.Core.SelectLMarkByAttributeType)(this["LastLMarkSelectByAttribute"]));
            }
            set {
                this["LastLMarkSelectByAttribute"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("RoadSegment")]
        public global::VELVATEC.Roadsoft.Core.SelectRoadByAttributeType LastRoadSelectByAttribute {
            get {
                return ((global::VELVATEC.Roadsoft.Core.SelectRoadByAttributeType)(this["LastRoadSelectByAttribute"]));
            }
            set {
                this["LastRoadSelectByAttribute"] = value;
            }
        }
        
        /// <summary>
        /// This setting has no DefaultSettingValue, so it holds no stored value until one is
        /// assigned and saved. Its type must be one the settings provider can serialize, or Save
        /// cannot keep it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::DALRINOR.WinForms.Controls.ToolStripDockStateHelper MapViewerToolstripState {
            get {
                return ((global::DALRINOR.WinForms.Controls.ToolStripDockStateHelper)(this["MapViewerToolstripState"]));
            }
            set {
                this["MapViewerToolstripState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::DALRINOR.WinForms.Controls.ToolStripDockStateHelper MapLayersToolstripState {
            get {
                return ((global::DALRINOR.WinForms.Controls.ToolStripDockStateHelper)(this["MapLayersToolstripState"]));
            }
            set {
                this["MapLayersToolstripState"] = value;
            }
        }
        
        /// <summary>
        /// Like the tool-strip states, this setting has no default and relies on the settings
        /// provider serializing a program type.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::VELVATEC.Roadsoft.Map.ModuleDocumentStates ModuleDocumentStates {
            get {
                return ((global::VELVATEC.Roadsoft.Map.ModuleDocumentStates)(this["ModuleDocumentStates"]));
            }
            set {
                this["ModuleDocumentStates"] = value;
            }
        }
    }
}
