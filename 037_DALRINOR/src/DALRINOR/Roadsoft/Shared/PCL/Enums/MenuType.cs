using System.ComponentModel;

namespace DALRINOR.Roadsoft.Shared.PCL.Enums
{
    /// <summary>
    /// Values are implicit from 0, so keep the member order fixed.
    /// </summary>
    public enum MenuType
    {
        [Description("Undefined")]
        Undefined = 0,
        [Description("File")]
        File,
        [Description("Tools")]
        Tools,
        [Description("Settings")]
        Settings,
        [Description("Help")]
        Help,
        [Description("Root")]
        Root,
        [Description("Foo")]
        Foo,
        [Description("Reporting")]
        Reporting,
        [Description("Map Context")]
        MapContext,
        [Description("Map Context : Add Feature")]
        MapContextAddFeature,
        [Description("Network Drop Down")]
        NetworkDropDown,
        [Description("Import")]
        Import,
        [Description("Add Feature")]
        AddFeature,
        [Description("Export")]
        Export,
        [Description("LDC")]
        LDC,
        [Description("Asset Management")]
        AssetManagement,
        [Description("Safety Analysis")]
        SafetyAnalysis,
        [Description("Help : Support Utilities")]
        HelpSupportUtils,
        [Description("Labs")]
        Labs,
        [Description("Project Drop Down")]
        ProjectDropDown,
        [Description("Routine Maintenance Drop Down")]
        RMaintDropDown,
        [Description("SettingsReset")]
        SettingsReset,
        [Description("Reset Module Settings")]
        ModuleSettingsReset,
        [Description("Pavement Management")]
        PavementManagement,
        [Description("Module : Add or Draw Feature")]
        ADD_VECTOR_MENU,
        [Description("Module : Add Records")]
        ADD_RECORDS_MENU,
        [Description("Module : Management")]
        ADD_MODULE_MANAGEMENT_MENU,
        [Description("Module : Export")]
        ADD_MODULE_EXPORT_MENU,
        [Description("Module : Popular Tools")]
        ADD_BUILTIN_POPULAR_MENU,
        [Description("Module : More Tools")]
        ADD_BUILTIN_OVERFLOW_MENU,
        /// <summary>
        /// The names the map annotations give the map viewer's Add Feature button and its menu's Add Feature item.
        /// </summary>
        Layer = AddFeature,
        View = MapContextAddFeature,
        /// <summary>
        /// The names the modules give the Reporting menu that their report entries go to.
        /// </summary>
        Reports = Reporting,
        ReportsMenu = Reporting,
        [Description("Third Party")]
        ThirdParty,
        [Description("Bridges")]
        Bridges,
        [Description("Windows")]
        Windows,
        // The names the Interchange module gives its menus; no file shows their values: chosen (management menu,
        // the dock layout reset under Windows as the Sign module has it, the module settings reset under Settings).
        [Description("Asset Management")]
        DataMenu = AssetManagement,
        [Description("Windows")]
        ViewMenu = Windows,
        [Description("Settings")]
        SettingsMenu = Settings,
        // The names the map program and the core menus give the menus above (the menus of the main form,
        // the map viewer and its context menu); each shares its menu's value and description.
        [Description("Settings")]
        Options = Settings,
        [Description("File")]
        FileMenu = File,
        [Description("Tools")]
        ToolsMenu = Tools,
        [Description("Tools")]
        Tool = Tools,
        [Description("Root")]
        TopLevel = Root,
        [Description("Settings")]
        ParentMenu = Settings,
        [Description("Help")]
        ParentMenu_2 = Help,
        [Description("Foo")]
        ParentMenu_3 = Foo,
        [Description("Reporting")]
        ReportMenu = Reporting,
        [Description("Map Context")]
        MapMenu = MapContext,
        [Description("Map Context")]
        Map = MapContext,
        [Description("Map Context : Add Feature")]
        AddFeatureMenuItem = MapContextAddFeature,
        [Description("Network Drop Down")]
        AddNetworkMenuItem = NetworkDropDown,
        [Description("Network Drop Down")]
        Network = NetworkDropDown,
        [Description("Import")]
        ImportMenu = Import,
        [Description("Import")]
        RoadFile = Import,
        // The data menu the crash import and Sign name; no file shows a menu of its own for it: chosen to be Import.
        [Description("Import")]
        Data = Import,
        // The names the bridge module gives its management menu and the two reset menus of Settings.
        [Description("Asset Management")]
        ModuleMenuContainer = AssetManagement,
        [Description("SettingsReset")]
        OptionsResetDockWindowState = SettingsReset,
        [Description("Reset Module Settings")]
        OptionsResetModuleSettings = ModuleSettingsReset,
        [Description("Add Feature")]
        AddFeatureMenu = AddFeature,
        [Description("Export")]
        ExportMenu = Export,
        [Description("Export")]
        MapFile = Export,
        [Description("LDC")]
        ParentLDCMenu = LDC,
        [Description("Asset Management")]
        ParentAMMenu = AssetManagement,
        [Description("Safety Analysis")]
        ParentSAMenu = SafetyAnalysis,
        [Description("Help : Support Utilities")]
        SupportUtility = HelpSupportUtils,
        [Description("Project Drop Down")]
        AddProjectMenuItem = ProjectDropDown,
        [Description("Routine Maintenance Drop Down")]
        AddRoutineMaintenanceMenuItem = RMaintDropDown,
        [Description("SettingsReset")]
        ModuleSettings = SettingsReset,
        [Description("Pavement Management")]
        ParentPMMenu = PavementManagement,
        // The names the Driveway module gives its menus; no file shows their values: chosen (its Tools, Edit, Reports,
        // Synch and Window regions: Tools, Add Feature, Reporting, the management menu, Windows).
        [Description("Tools")]
        Process = Tools,
        [Description("Add Feature")]
        Edit = AddFeature,
        [Description("Reporting")]
        Evaluations = Reporting,
        [Description("Asset Management")]
        Actions = AssetManagement,
        [Description("Windows")]
        Window = Windows,
        // The names the point marking module gives its add and map context menus and its two reset items.
        [Description("Add Feature")]
        AddMenu = AddFeature,
        [Description("Map Context")]
        MapContextMenu = MapContext,
        [Description("SettingsReset")]
        ResetModuleDockPanelSettingsMenuItem = SettingsReset,
        [Description("Reset Module Settings")]
        ResetModuleSettingsMenuItem = ModuleSettingsReset,
        // The names the Sign module gives its menus: its add tool and the clone of it, as the shared add-feature
        // builder puts them in the vector and records menus; its validation/rebuild utilities: chosen to be the
        // support utilities of Help.
        [Description("Module : Add or Draw Feature")]
        MainTool = ADD_VECTOR_MENU,
        [Description("Module : Add Records")]
        DBAppBar = ADD_RECORDS_MENU,
        [Description("Help : Support Utilities")]
        UtilitiesSub = HelpSupportUtils,
        // The intersection module's management menu; no file shows its value: chosen to be the module management menu.
        [Description("Module : Management")]
        ModuleSpecific = ADD_MODULE_MANAGEMENT_MENU,
        // The names the traffic count module gives its menus; no file shows their values: chosen (its add-station item,
        // the map context menu, the dock layout and settings resets, its jurisdiction export, its management menu).
        [Description("Module : Add or Draw Feature")]
        OpenModules = ADD_VECTOR_MENU,
        [Description("Map Context")]
        ModuleContext = MapContext,
        [Description("SettingsReset")]
        Advanced = SettingsReset,
        [Description("Reset Module Settings")]
        OptionsSettings = ModuleSettingsReset,
        [Description("Module : Export")]
        JurisdictionSpecific = ADD_MODULE_EXPORT_MENU,
        [Description("Module : Management")]
        Module = ADD_MODULE_MANAGEMENT_MENU,
        // The crash module's names for its module-management subset, its module-settings reset and its map-rendering (debug) entry; no file shows their values: chosen.
        [Description("Module : Management")] Modules_AddModule = ADD_MODULE_MANAGEMENT_MENU, [Description("Reset Module Settings")] Modules_RemoveModule = ModuleSettingsReset, [Description("Foo")] Debug = Foo,
        // The culvert and sidewalk modules' names (add tool and its clone in the vector and records menus, management menu, debug entry, dock-layout and settings resets, data tools (the tools menu: the linear marking module adds its own module-window reset beside it), shape rebuild as Driveway's Actions, data import); no file shows their values: chosen; Prometric (a disabled placeholder item) a free chosen value.
        [Description("Module : Add or Draw Feature")] EditMenuMapUnder = ADD_VECTOR_MENU, [Description("Module : Add Records")] DataInterface = ADD_RECORDS_MENU, [Description("Module : Management")] ModuleMenu = ADD_MODULE_MANAGEMENT_MENU, [Description("Foo")] DebugMenu = Foo, [Description("SettingsReset")] MDToolsModules = SettingsReset, [Description("Reset Module Settings")] MDToolsSettings = ModuleSettingsReset, [Description("Asset Management")] MdToolsFmsToFw2 = AssetManagement, [Description("Module : Add or Draw Feature")] EditTools = ADD_VECTOR_MENU, [Description("Module : Add Records")] BaseLayer = ADD_RECORDS_MENU, [Description("Module : Management")] Management = ADD_MODULE_MANAGEMENT_MENU, [Description("Tools")] DataTools = Tools, [Description("Asset Management")] ShapeManagement = AssetManagement, [Description("Import")] DataImport = Import, [Description("Prometric")] Prometric = 105,
        // The road module's menus; no file shows their values: chosen (its management menu, map context menu, project and routine maintenance drop downs, its power-user tools).
        [Description("Module : Management")] Road = ADD_MODULE_MANAGEMENT_MENU, [Description("Map Context")] WidgetMap = MapContext, [Description("Project Drop Down")] ProjectIcons = ProjectDropDown, [Description("Routine Maintenance Drop Down")] RMaintIcons = RMaintDropDown, [Description("Admin Tools")] Other = AdminTools,
        // The map-tools and database menus of the core menus: no file shows their values; chosen (free) ones.
        [Description("Map Tools")]
        MapTools = 100,
        [Description("Database")]
        Database = 101,
        AddRoadData = AddFeature, SetToDefaults_ModuleWindow = SettingsReset, SetToDefaults_Settings = ModuleSettingsReset, ModuleTools = ADD_MODULE_MANAGEMENT_MENU, // the linear marking module's menus; no file shows their values: chosen (its add item, the two resets, its management menu)
        // The admin-tools, crash-tools and utilities menus the RALLANEX/migration module names: no file shows their values; chosen (free) ones.
        // The traffic signal module's feature and feature context menus (its management menu: Management, above); no file shows their values: chosen aliases. 
        [Description("Add Feature")] Feature = AddFeature, [Description("Map Context : Add Feature")] FeatureContext = MapContextAddFeature,
        // The guardrail module's add, context, management, settings-reset and shape-rebuild menus; no file shows their values: chosen aliases.
        [Description("Add Feature")] ModuleLayer = AddFeature, [Description("Map Context : Add Feature")] ModuleLayerContext = MapContextAddFeature, [Description("Module : Management")] Roadsoft = ADD_MODULE_MANAGEMENT_MENU, [Description("SettingsReset")] RSModuleSettings = SettingsReset, [Description("Reset Module Settings")] RSModuleSettingsContext = ModuleSettingsReset, [Description("Tools")] ShapeFileMenu = Tools,
        [Description("Admin Tools")] AdminTools = 102, [Description("Crash Tools")] CrashTools = 103, [Description("Utilities")] Utilities = 104
    }
}
