/*
 * Holds the sidewalk module's settings in a serializable form. The constructor that takes a
 * DBSettingsDAL sets the module and layer, while the parameterless one leaves them and the DAL
 * unset. Serialization callbacks use CustomSettingsHelper to flatten the in-memory custom and form
 * settings dictionaries into a string and a list before writing. After reading, the same helper
 * rebuilds both dictionaries from that string and list.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using DALRINOR.Common;
using DALRINOR.Common.Utils;
using VELVATEC.Common.CPLRF;
using DALRINOR.Common.PCL;
using C1.Report;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Geometry.PCL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Core.GlobalUtils;
using DALRINOR.Winforms.Controls;
using C1.Win.FlexReport;
using C1.Win.FlexReport.Design;
using C1.Win.FlexReport.DS;
using VELVATEC.Roadsoft.Core.Reports;
using System.Drawing.Design;
using VELVATEC.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core.EntityMirroring;

namespace VELVATEC.Roadsoft.Sidewalk
{
    [Serializable]
    [XmlInclude(typeof(EntityMirrorReportFormSettings))]
    public class SidewalkSettings : EntityMirrorModuleSettings, ISidewalkAppSettings
    {
        private string _DockPanelState;
        private bool _FormStateReset;
        /// <summary>
        /// Excluded from serialization, so a deserialized instance has a null DAL.
        /// </summary>
        [NonSerialized] private DBSettingsDAL _SettingsDAL;

        public SidewalkSettings(DBSettingsDAL settingsDAL)
        {
            _SettingsDAL = settingsDAL;
            base.Module = RoadsoftModuleType.Sidewalk;
            LayerType = RoadsoftLayerType.Sidewalk;
        }

        public SidewalkSettings()
        {
        }

        /// <summary>
        /// Always true; no stored value backs it.
        /// </summary>
        public bool SidewalkVMShowEditCurbRamp
        {
            get { return true; }
        }

        /// <summary>
        /// Always returns Sidewalk, independent of the base.Module value set in the constructor.
        /// </summary>
        public RoadsoftModuleType Module
        {
            get { return RoadsoftModuleType.Sidewalk; }
        }

        #region Form State Persistence
        /// <summary>
        /// Reads true when either this class's flag or the base flag is set, so base true with own
        /// false gives true. The setter writes both flags, so setting false clears both.
        /// </summary>
        public bool FormStateReset
        {
            get
            {
                return _FormStateReset || base.FormStateReset;
            }
            set
            {
                _FormStateReset = value;
                base.FormStateReset = value;
            }
        }
        #endregion

        #region Serialization Events

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            Dictionary<string, BindingDockContentSettings> newFormSettings;
            Dictionary<string, object> newCustomSettings;
            // Replaces both in-memory dictionaries with ones rebuilt from the serialized string
            // and list.
            CustomSettingsHelper.OnDeserialized(_CustomSettingsString, _SerializableFormSettings, out newCustomSettings, out newFormSettings);

            _FormSettings = newFormSettings;
            _CustomSettings = newCustomSettings;
        }

        [OnSerializing]
        void OnSerializing(StreamingContext context)
        {
            string newCustomSettings;
            List<DictionaryHelper> newSerializableFormSettings;
            // Converts the in-memory dictionaries into the string and list forms just before the
            // fields are written.
            CustomSettingsHelper.OnSerializing((Dictionary<string, object>)_CustomSettings,
                _FormSettings,
                out newCustomSettings,
                out newSerializableFormSettings);

            _CustomSettingsString = newCustomSettings;
            _SerializableFormSettings = newSerializableFormSettings;
        }

        /// <summary>
        /// Runs before the fields are read back and gives ReportFormSettings a fresh instance. A
        /// failure is passed to DisplayException and not rethrown, so deserialization goes on.
        /// </summary>
        [OnDeserializing()]
        void OnDeserializing(StreamingContext context)
        {
            try
            {
                ReportFormSettings = new EntityMirrorReportFormSettings();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        #endregion
        /// <summary>
        /// Empties only the custom settings; form settings, dock state and the reset flag are kept.
        /// </summary>
        public void Clear()
        {
            _CustomSettings.Clear();
        }
    }
}
