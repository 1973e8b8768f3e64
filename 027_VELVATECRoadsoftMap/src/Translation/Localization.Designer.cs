namespace VELVATEC.Roadsoft.Map.Translation {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal static class Localization {
        
        private static global::System.Resources.ResourceManager _ResMan;
        
        private static global::System.Globalization.CultureInfo _CurrentCultureInfo;

        static Localization()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
            _CurrentCultureInfo = System.Globalization.CultureInfo.CurrentCulture;
            _ResMan = new global::System.Resources.ResourceManager("VELVATEC.Roadsoft.Map.Translation.LocalizedStrings", typeof(Localization).Assembly);            
        }

        internal static string About {
            get {
                return _ResMan.GetString("About", _CurrentCultureInfo);
            }
        }
        
        internal static string ActiveLayer {
            get {
                return _ResMan.GetString("ActiveLayer", _CurrentCultureInfo);
            }
        }
        
        internal static string ActiveLayerLabelTooltip {
            get {
                return _ResMan.GetString("ActiveLayerLabelTooltip", _CurrentCultureInfo);
            }
        }
        
        internal static string AddFeature {
            get {
                return _ResMan.GetString("AddFeature", _CurrentCultureInfo);
            }
        }
        
        internal static string AddLayer {
            get {
                return _ResMan.GetString("AddLayer", _CurrentCultureInfo);
            }
        }
        
        internal static string AddLayerToMap {
            get {
                return _ResMan.GetString("AddLayerToMap", _CurrentCultureInfo);
            }
        }
        
        internal static string ApplySavedLegend {
            get {
                return _ResMan.GetString("ApplySavedLegend", _CurrentCultureInfo);
            }
        }
        
        internal static string AssetManagement {
            get {
                return _ResMan.GetString("AssetManagement", _CurrentCultureInfo);
            }
        }
        
        internal static string BackupDatabase {
            get {
                return _ResMan.GetString("BackupDatabase", _CurrentCultureInfo);
            }
        }
        
        internal static string BrowseToLoadFileLayer {
            get {
                return _ResMan.GetString("BrowseToLoadFileLayer", _CurrentCultureInfo);
            }
        }
        
        internal static string BuiltInLayers {
            get {
                return _ResMan.GetString("BuiltInLayers", _CurrentCultureInfo);
            }
        }
        
        internal static string Cancel {
            get {
                return _ResMan.GetString("Cancel", _CurrentCultureInfo);
            }
        }
        
        internal static string ChangePassword {
            get {
                return _ResMan.GetString("ChangePassword", _CurrentCultureInfo);
            }
        }
        
        internal static string ChangeServerDatabase {
            get {
                return _ResMan.GetString("ChangeServerDatabase", _CurrentCultureInfo);
            }
        }
        
        internal static string ChangeToDifferentServer {
            get {
                return _ResMan.GetString("ChangeToDifferentServer", _CurrentCultureInfo);
            }
        }
        
        internal static string ClearLegend {
            get {
                return _ResMan.GetString("ClearLegend", _CurrentCultureInfo);
            }
        }
        
        internal static string ClearSelection {
            get {
                return _ResMan.GetString("ClearSelection", _CurrentCultureInfo);
            }
        }
        
        internal static string ConnectedTo {
            get {
                return _ResMan.GetString("ConnectedTo", _CurrentCultureInfo);
            }
        }
        
        internal static string ConnectingToDatabase {
            get {
                return _ResMan.GetString("ConnectingToDatabase", _CurrentCultureInfo);
            }
        }
        
        internal static string Continue {
            get {
                return _ResMan.GetString("Continue", _CurrentCultureInfo);
            }
        }
        
        internal static string CreatedSuccessfully {
            get {
                return _ResMan.GetString("CreatedSuccessfully", _CurrentCultureInfo);
            }
        }
        
        internal static string CreateNewDatabase {
            get {
                return _ResMan.GetString("CreateNewDatabase", _CurrentCultureInfo);
            }
        }
        
        internal static string DeleteLayersFromMap {
            get {
                return _ResMan.GetString("DeleteLayersFromMap", _CurrentCultureInfo);
            }
        }
        
        internal static string DisplayName {
            get {
                return _ResMan.GetString("DisplayName", _CurrentCultureInfo);
            }
        }
        
        internal static string DisplayNameTooltip {
            get {
                return _ResMan.GetString("DisplayNameTooltip", _CurrentCultureInfo);
            }
        }
        
        internal static string DontShowMessageAgain {
            get {
                return _ResMan.GetString("DontShowMessageAgain", _CurrentCultureInfo);
            }
        }
        
        internal static string EnhancedZoom {
            get {
                return _ResMan.GetString("EnhancedZoom", _CurrentCultureInfo);
            }
        }
        
        internal static string Exit {
            get {
                return _ResMan.GetString("Exit", _CurrentCultureInfo);
            }
        }
        
        internal static string ExitRoadsoftConfirm {
            get {
                return _ResMan.GetString("ExitRoadsoftConfirm", _CurrentCultureInfo);
            }
        }
        
        internal static string Export {
            get {
                return _ResMan.GetString("Export", _CurrentCultureInfo);
            }
        }
        
        internal static string Extents {
            get {
                return _ResMan.GetString("Extents", _CurrentCultureInfo);
            }
        }
        
        internal static string ExternalLayer {
            get {
                return _ResMan.GetString("ExternalLayer", _CurrentCultureInfo);
            }
        }
        
        internal static string ExternalLayerNotFoundMessage {
            get {
                return _ResMan.GetString("ExternalLayerNotFoundMessage", _CurrentCultureInfo);
            }
        }
        
        internal static string ExternalLayerTip1 {
            get {
                return _ResMan.GetString("ExternalLayerTip1", _CurrentCultureInfo);
            }
        }
        
        internal static string ExternalLayerTip2 {
            get {
                return _ResMan.GetString("ExternalLayerTip2", _CurrentCultureInfo);
            }
        }
        
        internal static string ExternalPathRequired {
            get {
                return _ResMan.GetString("ExternalPathRequired", _CurrentCultureInfo);
            }
        }
        
        internal static string FailedToLoadExternal {
            get {
                return _ResMan.GetString("FailedToLoadExternal", _CurrentCultureInfo);
            }
        }
        
        internal static string File {
            get {
                return _ResMan.GetString("File", _CurrentCultureInfo);
            }
        }
        
        internal static string Filter {
            get {
                return _ResMan.GetString("Filter", _CurrentCultureInfo);
            }
        }
        
        internal static string FindShapes {
            get {
                return _ResMan.GetString("FindShapes", _CurrentCultureInfo);
            }
        }
        
        internal static string Help {
            get {
                return _ResMan.GetString("Help", _CurrentCultureInfo);
            }
        }
        
        internal static string Import {
            get {
                return _ResMan.GetString("Import", _CurrentCultureInfo);
            }
        }
        
        internal static string InvalidLogin {
            get {
                return _ResMan.GetString("InvalidLogin", _CurrentCultureInfo);
            }
        }
        
        internal static string Jurisdiction {
            get {
                return _ResMan.GetString("Jurisdiction", _CurrentCultureInfo);
            }
        }
        
        internal static string Labels {
            get {
                return _ResMan.GetString("Labels", _CurrentCultureInfo);
            }
        }
        
        internal static string Layer {
            get {
                return _ResMan.GetString("Layer", _CurrentCultureInfo);
            }
        }
        
        internal static string LayerName {
            get {
                return _ResMan.GetString("LayerName", _CurrentCultureInfo);
            }
        }
        
        internal static string LayerProperties {
            get {
                return _ResMan.GetString("LayerProperties", _CurrentCultureInfo);
            }
        }
        
        internal static string LegendBuilder {
            get {
                return _ResMan.GetString("LegendBuilder", _CurrentCultureInfo);
            }
        }
        
        internal static string LegendOptions {
            get {
                return _ResMan.GetString("LegendOptions", _CurrentCultureInfo);
            }
        }
        
        internal static string LegendsNotApplicable {
            get {
                return _ResMan.GetString("LegendsNotApplicable", _CurrentCultureInfo);
            }
        }
        
        internal static string LocateMissingLayers {
            get {
                return _ResMan.GetString("LocateMissingLayers", _CurrentCultureInfo);
            }
        }
        
        internal static string Login {
            get {
                return _ResMan.GetString("Login", _CurrentCultureInfo);
            }
        }
        
        internal static string LoginFailure {
            get {
                return _ResMan.GetString("LoginFailure", _CurrentCultureInfo);
            }
        }
        
        internal static string LoginFormCaption {
            get {
                return _ResMan.GetString("LoginFormCaption", _CurrentCultureInfo);
            }
        }
        
        internal static string LoginFormOptionsButtonTooltip {
            get {
                return _ResMan.GetString("LoginFormOptionsButtonTooltip", _CurrentCultureInfo);
            }
        }
        
        internal static string LoginFormInvalidConnectionWarning {
            get {
                return _ResMan.GetString("LoginFormInvalidConnectionWarning", _CurrentCultureInfo);
            }
        }
        
        internal static string LoginFormInvalidConnectionWarningLabel {
            get {
                return _ResMan.GetString("LoginFormInvalidConnectionWarningLabel", _CurrentCultureInfo);
            }
        }
        
        internal static string LoginFormServerLabelInvalid {
            get {
                return _ResMan.GetString("LoginFormServerLabelInvalid", _CurrentCultureInfo);
            }
        }
        
        internal static string LoginWithDefaultCredentials {
            get {
                return _ResMan.GetString("LoginWithDefaultCredentials", _CurrentCultureInfo);
            }
        }
        
        internal static string MapCoordinatesLabelTooltip {
            get {
                return _ResMan.GetString("MapCoordinatesLabelTooltip", _CurrentCultureInfo);
            }
        }
        
        internal static string MapLayers {
            get {
                return _ResMan.GetString("MapLayers", _CurrentCultureInfo);
            }
        }
        
        internal static string MapScalebarVisible {
            get {
                return _ResMan.GetString("MapScalebarVisible", _CurrentCultureInfo);
            }
        }
        
        internal static string MeasureTool {
            get {
                return _ResMan.GetString("MeasureTool", _CurrentCultureInfo);
            }
        }
        
        internal static string MissingExternalLayersMessage {
            get {
                return _ResMan.GetString("MissingExternalLayersMessage", _CurrentCultureInfo);
            }
        }
        
        internal static string Module {
            get {
                return _ResMan.GetString("Module", _CurrentCultureInfo);
            }
        }
        
        internal static string NetworkBuilderOptions {
            get {
                return _ResMan.GetString("NetworkBuilderOptions", _CurrentCultureInfo);
            }
        }
        
        internal static string NewDBCreated {
            get {
                return _ResMan.GetString("NewDBCreated", _CurrentCultureInfo);
            }
        }
        
        internal static string Off {
            get {
                return _ResMan.GetString("Off", _CurrentCultureInfo);
            }
        }
        
        internal static string On {
            get {
                return _ResMan.GetString("On", _CurrentCultureInfo);
            }
        }
        
        internal static string Options {
            get {
                return _ResMan.GetString("Options", _CurrentCultureInfo);
            }
        }
        
        internal static string Pan {
            get {
                return _ResMan.GetString("Pan", _CurrentCultureInfo);
            }
        }
        
        internal static string Password {
            get {
                return _ResMan.GetString("Password", _CurrentCultureInfo);
            }
        }
        
        internal static string PasswordRequired {
            get {
                return _ResMan.GetString("PasswordRequired", _CurrentCultureInfo);
            }
        }
        
        internal static string Path {
            get {
                return _ResMan.GetString("Path", _CurrentCultureInfo);
            }
        }
        
        internal static string PreviousExtent {
            get {
                return _ResMan.GetString("PreviousExtent", _CurrentCultureInfo);
            }
        }
        
        internal static string PrintMap {
            get {
                return _ResMan.GetString("PrintMap", _CurrentCultureInfo);
            }
        }
        
        internal static string PromptToConfirmExitRoadsoft {
            get {
                return _ResMan.GetString("PromptToConfirmExitRoadsoft", _CurrentCultureInfo);
            }
        }
        
        internal static string Quit {
            get {
                return _ResMan.GetString("Quit", _CurrentCultureInfo);
            }
        }
        
        internal static string RemoveLayer {
            get {
                return _ResMan.GetString("RemoveLayer", _CurrentCultureInfo);
            }
        }
        
        internal static string RemoveLayerConfirmation {
            get {
                return _ResMan.GetString("RemoveLayerConfirmation", _CurrentCultureInfo);
            }
        }
        
        internal static string RemoveLayerWarning {
            get {
                return _ResMan.GetString("RemoveLayerWarning", _CurrentCultureInfo);
            }
        }
        
        internal static string RemoveLayersFromMap {
            get {
                return _ResMan.GetString("RemoveLayersFromMap", _CurrentCultureInfo);
            }
        }
        
        internal static string RemoveSelectedLayer {
            get {
                return _ResMan.GetString("RemoveSelectedLayer", _CurrentCultureInfo);
            }
        }
        
        internal static string Reporting {
            get {
                return _ResMan.GetString("Reporting", _CurrentCultureInfo);
            }
        }
        
        internal static string RestoreDatabase {
            get {
                return _ResMan.GetString("RestoreDatabase", _CurrentCultureInfo);
            }
        }
        
        internal static string RoadsoftUnableToStart {
            get {
                return _ResMan.GetString("RoadsoftUnableToStart", _CurrentCultureInfo);
            }
        }
        
        internal static string SeeFailureDetails {
            get {
                return _ResMan.GetString("SeeFailureDetails", _CurrentCultureInfo);
            }
        }
        
        internal static string SelectByCircle {
            get {
                return _ResMan.GetString("SelectByCircle", _CurrentCultureInfo);
            }
        }
        
        internal static string SelectByPointRectangle {
            get {
                return _ResMan.GetString("SelectByPointRectangle", _CurrentCultureInfo);
            }
        }
        
        internal static string SelectByLasso {
            get {
                return _ResMan.GetString("SelectByLasso", _CurrentCultureInfo);
            }
        }
        
        internal static string SelectByPolygon {
            get {
                return _ResMan.GetString("SelectByPolygon", _CurrentCultureInfo);
            }
        }
        
        internal static string SelectFeatures {
            get {
                return _ResMan.GetString("Select Features", _CurrentCultureInfo);
            }
        }
        
        internal static string SelectionInformation {
            get {
                return _ResMan.GetString("SelectionInformation", _CurrentCultureInfo);
            }
        }
        
        internal static string SelectLayersToAdd {
            get {
                return _ResMan.GetString("SelectLayersToAdd", _CurrentCultureInfo);
            }
        }
        
        internal static string SelectLayersToRemove {
            get {
                return _ResMan.GetString("SelectLayersToRemove", _CurrentCultureInfo);
            }
        }
        
        internal static string Settings {
            get {
                return _ResMan.GetString("Settings", _CurrentCultureInfo);
            }
        }
        
        internal static string ShowInformationWindow {
            get {
                return _ResMan.GetString("ShowInformationWindow", _CurrentCultureInfo);
            }
        }
        
        internal static string ShowLegend {
            get {
                return _ResMan.GetString("ShowLegend", _CurrentCultureInfo);
            }
        }
        
        internal static string ShowMinimap {
            get {
                return _ResMan.GetString("ShowMinimap", _CurrentCultureInfo);
            }
        }
        
        internal static string StickyMode {
            get {
                return _ResMan.GetString("StickyMode", _CurrentCultureInfo);
            }
        }
        
        internal static string SupportUtilities {
            get {
                return _ResMan.GetString("SupportUtilities", _CurrentCultureInfo);
            }
        }
        
        internal static string ToggleLabelsMessage {
            get {
                return _ResMan.GetString("ToggleLabelsMessage", _CurrentCultureInfo);
            }
        }
        
        internal static string ToggleLabelsOffForVisibleLayers {
            get {
                return _ResMan.GetString("ToggleLabelsOffForVisibleLayers", _CurrentCultureInfo);
            }
        }
        
        internal static string ToggleLabelsOnForVisibleLayers {
            get {
                return _ResMan.GetString("ToggleLabelsOnForVisibleLayers", _CurrentCultureInfo);
            }
        }
        
        internal static string ToggleLayerLabels {
            get {
                return _ResMan.GetString("ToggleLayerLabels", _CurrentCultureInfo);
            }
        }
        
        internal static string Tools {
            get {
                return _ResMan.GetString("Tools", _CurrentCultureInfo);
            }
        }
        
        internal static string UnableToConnect {
            get {
                return _ResMan.GetString("UnableToConnect", _CurrentCultureInfo);
            }
        }
        
        internal static string UnableToContinue {
            get {
                return _ResMan.GetString("UnableToContinue", _CurrentCultureInfo);
            }
        }
        
        internal static string UserID {
            get {
                return _ResMan.GetString("UserID", _CurrentCultureInfo);
            }
        }
        
        internal static string UserIDRequired {
            get {
                return _ResMan.GetString("UserIDRequired", _CurrentCultureInfo);
            }
        }
        
        internal static string ViewEditLayerProperties {
            get {
                return _ResMan.GetString("ViewEditLayerProperties", _CurrentCultureInfo);
            }
        }
        
        internal static string ViewModule {
            get {
                return _ResMan.GetString("ViewModule", _CurrentCultureInfo);
            }
        }
        
        internal static string YouHaveThreeOptions {
            get {
                return _ResMan.GetString("YouHaveThreeOptions", _CurrentCultureInfo);
            }
        }
        
        internal static string YouMustSelectLayerToAdd {
            get {
                return _ResMan.GetString("YouMustSelectLayerToAdd", _CurrentCultureInfo);
            }
        }
        
        internal static string YouShouldChangePassword {
            get {
                return _ResMan.GetString("YouShouldChangePassword", _CurrentCultureInfo);
            }
        }
        
        internal static string Zoom {
            get {
                return _ResMan.GetString("Zoom", _CurrentCultureInfo);
            }
        }
        
        internal static string ZoomOut {
            get {
                return _ResMan.GetString("ZoomOut", _CurrentCultureInfo);
            }
        }
        
        internal static string ZoomTo {
            get {
                return _ResMan.GetString("ZoomTo", _CurrentCultureInfo);
            }
        }
        
        internal static string ZoomToFullExtent {
            get {
                return _ResMan.GetString("ZoomToFullExtent", _CurrentCultureInfo);
            }
        }
        
        internal static string ZoomToJurisdiction {
            get {
                return _ResMan.GetString("ZoomToJurisdiction", _CurrentCultureInfo);
            }
        }
        
        internal static string ZoomToPreviousExtent {
            get {
                return _ResMan.GetString("ZoomToPreviousExtent", _CurrentCultureInfo);
            }
        }
        
        internal static string ZoomToSelection {
            get {
                return _ResMan.GetString("ZoomToSelection", _CurrentCultureInfo);
            }
        }

        internal static string RoutineMaintenanceOptions {
            get {
                return _ResMan.GetString("RoutineMaintenanceOptions", _CurrentCultureInfo);
            }
        }

        internal static string ProjectOptions {
            get {
                return _ResMan.GetString("ProjectOptions", _CurrentCultureInfo);
            }
        }
    }
}
