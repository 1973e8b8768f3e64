using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Settings for Roadsoft Entity Mirroring Modules
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(EntityMirrorReportFormSettings))]
    public class EntityMirrorModuleSettings : ModuleSettingsBase, ICTTSettings, IRoadsoftModuleSettings
    {
        /// <summary>
        /// private roadsoft layer type, declared as non-serializable since the properties relevant to this are non-serializable
        /// </summary>
        [NonSerialized] private RoadsoftLayerType _LayerType;

        /// <summary>
        /// The RoadsoftLayerType associated with this settings object
        /// </summary>
        [XmlIgnore]
        public RoadsoftLayerType LayerType
        {
            get => _LayerType;
            protected internal set => this._LayerType = value;
        }

        ///<summary>
        /// Determines whether this Module was built or modified completely based on its installed version;
        /// This can be used to display migration and compatibility information, if needed, and can be changed programmatically
        /// </summary>
        public SchemaStatus ModuleSchemaStatus { get; set; }

        /// <summary>
        /// private field used to store custom module-wide setting objects
        /// </summary>
        protected Dictionary<string, object> _CustomSettings = new Dictionary<string, object>();

        /// <summary>
        /// Starting splitter width for the module panel; ResetDockPanelSettings restores this same
        /// 200, so change both together.
        /// </summary>
        private int _ModuleSplitterDistance = 200; //minimal default value for data grid and property views
        /// <summary>
        /// Starting splitter width for the selection panel; ResetDockPanelSettings restores this
        /// same 250, so change both together.
        /// </summary>
        private int _SelectionSplitterDistance = 250; //minimal default value for data grid and property views

        /// <summary>
        /// protected dictionary that stores BindingDockContentSettings for each form instance using the 
        /// assigned unique key value identifying each BindingDockContentSettings.
        /// </summary>
        protected Dictionary<string, BindingDockContentSettings> _FormSettings = new Dictionary<string, BindingDockContentSettings>();

        /// <summary>
        /// Creates the settings with new report form settings
        /// </summary>
        public EntityMirrorModuleSettings()
        {
            // Created here because a new instance needs one; binary deserialization skips the
            // constructor, so OnDeserializing makes it again.
            this.ReportFormSettings = new EntityMirrorReportFormSettings();
        }

        /// <summary>
        /// Which application(s) (C4000 or LRSManager) this module is available in
        /// </summary>
        public RoadsoftSuiteApplicationType ApplicationType => RoadsoftSuiteApplicationType.Both;

        private string _PropertyGridAssetFieldViewSettings = null;
        /// <summary>
        /// the serialized AssetFieldViewSettting that is stored for the module's CurrentFeaturePropertyGrid (and CurrentNetworkFeaturePropertyGrid if applicable)
        /// </summary>
        public string ModulePropertyGridAssetFieldViewSettings
        {
            get => this._PropertyGridAssetFieldViewSettings;
            set 
            {
                this._PropertyGridAssetFieldViewSettings = value;
                this.OnPropertyChanged(nameof(ModulePropertyGridAssetFieldViewSettings));
            }
        }

        private string _SelectionInfoAssetFieldViewSettings = null;
        /// <summary>
        /// the serialized AssetFieldViewSettting that is stored for the module's SelectionInfoPropertyGrid (and SelectionNetworkInfoPropertyGrid if applicable)
        /// </summary>
        public string SelectionInfoAssetFieldViewSettings
        {
            get => this._SelectionInfoAssetFieldViewSettings;
            set 
            {
                this._SelectionInfoAssetFieldViewSettings = value;
                this.OnPropertyChanged(nameof(SelectionInfoAssetFieldViewSettings));
            }
        }

        private string _ModuleDataGridAssetFieldViewSettings = null;
        /// <summary>
        /// the serialized AssetFieldViewSettting that is stored for the module's CurrentModuleCentricDataGrid (and NetworkModuleCentricDataGrid if applicable)
        /// </summary>
        public string ModuleDataGridAssetFieldViewSettings
        {
            get => this._ModuleDataGridAssetFieldViewSettings;
            set 
            {
                this._ModuleDataGridAssetFieldViewSettings = value;
                this.OnPropertyChanged(nameof(ModuleDataGridAssetFieldViewSettings));
            }
        }

        private bool? _ModuleNetworkMode = null;
        /// <summary>
        /// required flag for storing network mode settings
        /// </summary>
        public bool ModuleNetworkMode
        {
            get
            {
                // A null backing value means "never set" and is stored as false on first read, so
                // the getter never returns null.
                if (this._ModuleNetworkMode == null) this._ModuleNetworkMode = false;
                return this._ModuleNetworkMode.Value;
            }
            set
            {
                // Comparing bool to bool? lifts the comparison, so the first set of false on a
                // null field still counts as a change and raises the notification.
                if (value != this._ModuleNetworkMode)
                {
                    this._ModuleNetworkMode = value;
                    this.OnPropertyChanged(nameof(ModuleNetworkMode));
                }
            }
        }
		
        /// <summary>
        /// Returns the default value if null, otherwise value of given custom setting
        /// </summary>
        /// <typeparam name="T">type of the setting value</typeparam>
        /// <param name="key">name of setting</param>
        /// <param name="def">default value</param>
        /// <returns></returns>
        public T GetCustomSetting<T>(string key, T def)
        {
            // Reads go through the helper together with the form settings dictionary, so a key may
            // be resolved against either store.
            return CustomSettingsHelper.GetCustomSetting<T>(key, def, _CustomSettings, _FormSettings);
        }

        /// <summary>
        /// Sets the key-value setting in the custom settings dictionary
        /// </summary>
        /// <typeparam name="T">type of the setting value</typeparam>
        /// <param name="key">setting key</param>
        /// <param name="value">setting value</param>
        public void SetCustomSetting<T>(string key, T value)
        {
            CustomSettingsHelper.SetCustomSetting<T>(key, value, _CustomSettings, _FormSettings);
        }

        /// <summary>
        /// Serialized custom setting objects divided by new line 
        /// </summary>
        protected string _CustomSettingsString = null;

        /// <summary>
        /// Composite list of dictionary helpers that represent serialized versions of BindingDockContentSettings objects.
        /// </summary>
        protected List<DictionaryHelper> _SerializableFormSettings;

        /// <summary>
        /// Dictionaries are not stored directly; after load the string and helper list are turned
        /// back into _CustomSettings and _FormSettings, replacing whatever the fields held.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            CustomSettingsHelper.OnDeserialized(this._CustomSettingsString, this._SerializableFormSettings, out var customsettings, out var settingsforms);
            this._FormSettings = settingsforms;
            this._CustomSettings = customsettings;
        }
        /// <summary>
        /// Flattens both dictionaries into _CustomSettingsString and _SerializableFormSettings just
        /// before writing, so those fields hold current data only during a save.
        /// </summary>
        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            CustomSettingsHelper.OnSerializing(this._CustomSettings, this._FormSettings, out var customsettings, out var forminfo);
            this._CustomSettingsString = customsettings;
            this._SerializableFormSettings = forminfo;
        }
        /// <summary>
        /// Runs before fields are filled, since the constructor is not called on this path;
        /// ReportFormSettings would otherwise stay null if the stream lacks it.
        /// </summary>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext context)
        {
            ReportFormSettings = new EntityMirrorReportFormSettings();
        }

        public int ModuleSplitterDistance
        {
            get { return _ModuleSplitterDistance; }
            set { _ModuleSplitterDistance = value; }
        }

        public int SelectionSplitterDistance
        {
            get { return _SelectionSplitterDistance; }
            set { _SelectionSplitterDistance = value; }
        }

        /// <summary>
        /// Restores the splitter defaults and clears the saved dock layout; an empty
        /// DockPanelStateXML stands for no saved layout.
        /// </summary>
        public void ResetDockPanelSettings()
        {
            this._ModuleSplitterDistance = 200;
            this._SelectionSplitterDistance = 250;
            // The backing fields are assigned directly, so no change notification is raised here.
            this.DockPanelStateXML = "";
        }
    }
}
