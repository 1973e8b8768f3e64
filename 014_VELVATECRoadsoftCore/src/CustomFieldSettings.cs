/*
 * Holds per-module settings for data contract serialization: free-form values and per-form dock
 * settings live in two dictionaries at run time, while only their packed forms, a string and a
 * list, are data members. OnSerializing packs the dictionaries into those fields before writing,
 * and OnDeserialized unpacks them afterwards, both through CustomSettingsHelper.
 */
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
namespace VELVATEC.Roadsoft.Core
{
	[DataContract]
	public class CustomFieldSettings : IRoadsoftModuleSettings, INotifyPropertyChanged
    {
		[DataMember]
		protected string _CustomSettingsString;
		[DataMember]
		protected List<DictionaryHelper> _SerializableFormSettings;

		/// <summary>
		/// These are not data members, and a data contract serializer runs no field initializers,
		/// so after reading they stay unset until OnDeserialized assigns them.
		/// </summary>
		protected Dictionary<string, object> _CustomSettings = new Dictionary<string, object>();
		protected Dictionary<string, BindingDockContentSettings> _FormSettings = new Dictionary<string, BindingDockContentSettings>();

        [DataMember]
		public string DockPanelStateXML {get;set;} = "";
        [DataMember]
        public string ModulePropertyGridAssetFieldViewSettings {get;set;} = "";

        [DataMember]
        public string SelectionInfoAssetFieldViewSettings {get;set;} = "";
        
        [DataMember]
        public string ModuleDataGridAssetFieldViewSettings {get;set;} = "";
        
        public CustomFieldSettings()
        {
        }
        /// <summary>
        /// Reads and writes go through CustomSettingsHelper against the working dictionaries, not
        /// the packed fields, so a change reaches storage only at the next serialization.
        /// </summary>
        public T GetCustomSetting<T>(string key, T def)
        {
            return CustomSettingsHelper.GetCustomSetting<T>(key, def, _CustomSettings, _FormSettings);
        }
        public void SetCustomSetting<T>(string key, T value)
        {
            CustomSettingsHelper.SetCustomSetting<T>(key, value, _CustomSettings, _FormSettings);
        }
        [OnDeserialized()]
        void OnDeserialized(StreamingContext context)
        {
            Dictionary<string, BindingDockContentSettings> formSettings;
            Dictionary<string, object> customSettings;
            // Rebuilds both dictionaries from the packed string and list that were read from the
            // stream.
            CustomSettingsHelper.OnDeserialized(_CustomSettingsString, _SerializableFormSettings, out customSettings, out formSettings);
            _FormSettings = formSettings;
            _CustomSettings = customSettings;
        }
        [OnSerializing()]
        void OnSerializing(StreamingContext context)
        {
            string customSettingsString;
            List<DictionaryHelper> serializableFormSettings;
            // Runs before members are written, so the packed fields reflect the dictionaries at
            // that moment.
            CustomSettingsHelper.OnSerializing(_CustomSettings, _FormSettings, out customSettingsString, out serializableFormSettings);
            _CustomSettingsString = customSettingsString;
            _SerializableFormSettings = serializableFormSettings;

        }
        [OnDeserializing()]
        void OnDeserializing(StreamingContext context)
        {
        }

        /// <summary>
        /// PropertyChanged event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Protected utility method for raising PropertyChanged notifications.
        /// </summary>
        /// <param name="propertyName">Supplied by the C# compiler on automatically supplied to this method with property name.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers the event is null, so this check avoids a
            // NullReferenceException.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        #region IRoadsoftModuleSettings
        /// <summary>
        /// Without [DataMember] these three properties are left out of the data contract and come
        /// back at their defaults after deserialization.
        /// </summary>
        public DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType Module { get; set; }
        public RoadsoftLayerType LayerType { get; set; }
        public RoadsoftSuiteApplicationType ApplicationType { get; set; }
        #endregion
    }
}
