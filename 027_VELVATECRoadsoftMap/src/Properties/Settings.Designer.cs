namespace VELVATEC.Roadsoft.Map.Properties {
    
    
    /// <summary>
    /// The map's user settings (per user, saved by Save), one property for each value the program reads and writes.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CallUpgrade {
            get {
                return ((bool)(this["CallUpgrade"]));
            }
            set {
                this["CallUpgrade"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ClearedLegacySettings {
            get {
                return ((bool)(this["ClearedLegacySettings"]));
            }
            set {
                this["ClearedLegacySettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TraceEnabled {
            get {
                return ((bool)(this["TraceEnabled"]));
            }
            set {
                this["TraceEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LTSTraceEnabled {
            get {
                return ((bool)(this["LTSTraceEnabled"]));
            }
            set {
                this["LTSTraceEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RSServer {
            get {
                return ((string)(this["RSServer"]));
            }
            set {
                this["RSServer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RSDatabase {
            get {
                return ((string)(this["RSDatabase"]));
            }
            set {
                this["RSDatabase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RSUser {
            get {
                return ((string)(this["RSUser"]));
            }
            set {
                this["RSUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RSUserPassword {
            get {
                return ((string)(this["RSUserPassword"]));
            }
            set {
                this["RSUserPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserName {
            get {
                return ((string)(this["UserName"]));
            }
            set {
                this["UserName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserPassword {
            get {
                return ((string)(this["UserPassword"]));
            }
            set {
                this["UserPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PluginsPath {
            get {
                return ((string)(this["PluginsPath"]));
            }
            set {
                this["PluginsPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Light")]
        public global::DALRINOR.DockPanelSuite.DockTheme DockPanelTheme {
            get {
                return ((global::DALRINOR.DockPanelSuite.DockTheme)(this["DockPanelTheme"]));
            }
            set {
                this["DockPanelTheme"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DockPanelStateXML {
            get {
                return ((string)(this["DockPanelStateXML"]));
            }
            set {
                this["DockPanelStateXML"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MapDockPanelStateXML {
            get {
                return ((string)(this["MapDockPanelStateXML"]));
            }
            set {
                this["MapDockPanelStateXML"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::DALRINOR.DockPanelSuite.FormState MainFormState {
            get {
                return ((global::DALRINOR.DockPanelSuite.FormState)(this["MainFormState"]));
            }
            set {
                this["MainFormState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::DALRINOR.DockPanelSuite.FormState MapFormState {
            get {
                return ((global::DALRINOR.DockPanelSuite.FormState)(this["MapFormState"]));
            }
            set {
                this["MapFormState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::DALRINOR.DockPanelSuite.FormState MapPrintFormState {
            get {
                return ((global::DALRINOR.DockPanelSuite.FormState)(this["MapPrintFormState"]));
            }
            set {
                this["MapPrintFormState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::DALRINOR.DockPanelSuite.FormState SystemInfoFormState {
            get {
                return ((global::DALRINOR.DockPanelSuite.FormState)(this["SystemInfoFormState"]));
            }
            set {
                this["SystemInfoFormState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::DALRINOR.DockPanelSuite.FormState UpdateHistoryFormState {
            get {
                return ((global::DALRINOR.DockPanelSuite.FormState)(this["UpdateHistoryFormState"]));
            }
            set {
                this["UpdateHistoryFormState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CoordinateFormat {
            get {
                return ((int)(this["CoordinateFormat"]));
            }
            set {
                this["CoordinateFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ScalebarVisible {
            get {
                return ((bool)(this["ScalebarVisible"]));
            }
            set {
                this["ScalebarVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ScalebarUnits {
            get {
                return ((string)(this["ScalebarUnits"]));
            }
            set {
                this["ScalebarUnits"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool MapScrollbarsVisible {
            get {
                return ((bool)(this["MapScrollbarsVisible"]));
            }
            set {
                this["MapScrollbarsVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Red")]
        public global::System.Drawing.Color SpatialSelectionInfoColor {
            get {
                return ((global::System.Drawing.Color)(this["SpatialSelectionInfoColor"]));
            }
            set {
                this["SpatialSelectionInfoColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SpatialSelectionInfoDistance {
            get {
                return ((int)(this["SpatialSelectionInfoDistance"]));
            }
            set {
                this["SpatialSelectionInfoDistance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpatialSelectionInfoUnits {
            get {
                return ((string)(this["SpatialSelectionInfoUnits"]));
            }
            set {
                this["SpatialSelectionInfoUnits"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReferenceDistanceUnits {
            get {
                return ((string)(this["ReferenceDistanceUnits"]));
            }
            set {
                this["ReferenceDistanceUnits"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool StickyMode {
            get {
                return ((bool)(this["StickyMode"]));
            }
            set {
                this["StickyMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastBackupRestorePath {
            get {
                return ((string)(this["LastBackupRestorePath"]));
            }
            set {
                this["LastBackupRestorePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastExternalFilePath {
            get {
                return ((string)(this["LastExternalFilePath"]));
            }
            set {
                this["LastExternalFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MapPrintTitle {
            get {
                return ((string)(this["MapPrintTitle"]));
            }
            set {
                this["MapPrintTitle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Microsoft Sans Serif, 14.25pt, style=Bold")]
        public global::System.Drawing.Font MapPrintTitleFont {
            get {
                return ((global::System.Drawing.Font)(this["MapPrintTitleFont"]));
            }
            set {
                this["MapPrintTitleFont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color MapPrintTitleColor {
            get {
                return ((global::System.Drawing.Color)(this["MapPrintTitleColor"]));
            }
            set {
                this["MapPrintTitleColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MapPrintSubtitle {
            get {
                return ((string)(this["MapPrintSubtitle"]));
            }
            set {
                this["MapPrintSubtitle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Microsoft Sans Serif, 9.75pt")]
        public global::System.Drawing.Font MapPrintSubtitleFont {
            get {
                return ((global::System.Drawing.Font)(this["MapPrintSubtitleFont"]));
            }
            set {
                this["MapPrintSubtitleFont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color MapPrintSubtitleColor {
            get {
                return ((global::System.Drawing.Color)(this["MapPrintSubtitleColor"]));
            }
            set {
                this["MapPrintSubtitleColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PromptToExitRoadsoft {
            get {
                return ((bool)(this["PromptToExitRoadsoft"]));
            }
            set {
                this["PromptToExitRoadsoft"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DontShowCondVisMsg {
            get {
                return ((bool)(this["DontShowCondVisMsg"]));
            }
            set {
                this["DontShowCondVisMsg"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SeenModuleDockingNag {
            get {
                return ((bool)(this["SeenModuleDockingNag"]));
            }
            set {
                this["SeenModuleDockingNag"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NonMiCheckedIntShapes {
            get {
                return ((bool)(this["NonMiCheckedIntShapes"]));
            }
            set {
                this["NonMiCheckedIntShapes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime NextLicenseNagDate {
            get {
                return ((global::System.DateTime)(this["NextLicenseNagDate"]));
            }
            set {
                this["NextLicenseNagDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OnlineBackupConnectionString {
            get {
                return ((string)(this["OnlineBackupConnectionString"]));
            }
            set {
                this["OnlineBackupConnectionString"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OnlineBackupKey {
            get {
                return ((string)(this["OnlineBackupKey"]));
            }
            set {
                this["OnlineBackupKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UpdatesConnString {
            get {
                return ((string)(this["UpdatesConnString"]));
            }
            set {
                this["UpdatesConnString"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UpdatesContainer {
            get {
                return ((string)(this["UpdatesContainer"]));
            }
            set {
                this["UpdatesContainer"] = value;
            }
        }
    }
}
