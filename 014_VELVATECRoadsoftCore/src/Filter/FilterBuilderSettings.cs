using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core.Filter
{
    /// <summary>
    /// Stores the settings for the layer filter including a dictionary of saved filters together will exclusions on a
    /// per layer type basis.
    /// </summary>
    [Serializable]
    public class FilterBuilderSettings
    {
        #region Public Functions

        /// <summary>
        /// Gets the saved settings from the database or a new empty settings if they don't exist.
        /// </summary>
        /// <returns>The FilterBuilderSettings object which contains the yours user saved saved filters and layer display group filter groups exclusions</returns>
        public static FilterBuilderSettings GetSettings()
        {
            FilterBuilderSettings settings = null;

            try
            {
                object scalar = VELVATEC.Common.DB.DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT FilterSettings FROM dbo.UserInfo WHERE ID=@ID", "@ID", CoreUtils.GlobalUserInfo.ID);
                // Both null and DBNull mean nothing is stored, and either falls through to a new
                // empty instance.
                if (scalar != null && scalar != DBNull.Value)
                {
                    // The column holds this whole object as serialized bytes. A cast or
                    // deserialization failure falls into the catch below, so the caller gets empty
                    // settings rather than an exception.
                    settings = (FilterBuilderSettings)PortableUtils.DeserializeByteArray((byte[])scalar);
                }
            }
            catch (Exception)
            {
                //all good...create new settings...happens usually from old version that doesn't have the filter
                //settings saved in the info and so will give an exception trying to deserialize the settings
                //from the old builder.
                settings = null;
            }

            // This is reached for missing data and for any failure above, so GetSettings never
            // returns null.
            if (settings == null)
            {
                settings = new FilterBuilderSettings();
            }

            return settings;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The last save filter group that was used.
        /// </summary>
        public string LastSavedFilterGroup
        {
            get { return _LastSavedFilterGroup; }
            set
            {
                // Only a real change triggers a database UPDATE; assigning the current name again
                // writes nothing.
                if (_LastSavedFilterGroup != value)
                {
                    _LastSavedFilterGroup = value;
                    // Save serializes the whole object, so exclusions changed in memory since the
                    // last save are persisted here too.
                    this.Save();
                }
            }
        }

        #endregion

        #region Private Data Fields

        Dictionary<int, string> _DisplayGroups;
        /// <summary>
        /// These are keyed by RoadsoftLayerType.ID. A missing key means no exclusions for that
        /// layer type.
        /// </summary>
        Dictionary<int, List<string>> _ExcludedDisplayGroups;
        Dictionary<int, List<FilterField>> _ExcludedFilterFields;

        private string _LastSavedFilterGroup;

        #endregion

        #region Constructor

        /// <summary>
        /// Default private constructor used by the factory method <see cref="GetSettings"/>
        /// </summary>
        private FilterBuilderSettings()
        {
            _DisplayGroups = new Dictionary<int, string>();
            _ExcludedDisplayGroups = new Dictionary<int, List<string>>();
            _ExcludedFilterFields = new Dictionary<int, List<FilterField>>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the excluded display groups for the filter fields for specific road layer type
        /// </summary>
        /// <param name="rsLayerType">The road layer type to get the exclusions fo.</param>
        /// <returns>A list of display group names that are to be excluded for the road layer type.</returns>
        public List<string> GetExcludedDisplayGroups(RoadsoftLayerType rsLayerType)
        {
            if (_ExcludedDisplayGroups == null)
            {
                _ExcludedDisplayGroups = new Dictionary<int, List<string>>();
            }

            if (_ExcludedDisplayGroups.ContainsKey(rsLayerType.ID))
            {
                // This returns the stored list itself. Caller edits change these settings in
                // memory but are not written to the database until a later Save.
                return _ExcludedDisplayGroups[rsLayerType.ID];
            }

            // An unknown layer type gets a fresh empty list that is never stored, so adding to it
            // has no effect.
            return new List<string>();
        }

        /// <summary>
        /// Gets the excluded fields for the filter fields for specific road layer type
        /// </summary>
        /// <param name="rsLayerType">The road layer type to exclude the filter fields from.</param>
        /// <returns>A list of filter fields that are to be excluded for the road layer type.</returns>
        public List<FilterField> GetExcludedFilterFields(RoadsoftLayerType rsLayerType)
        {
            if (_ExcludedFilterFields == null)
            {
                _ExcludedFilterFields = new Dictionary<int, List<FilterField>>();
            }

            if (_ExcludedFilterFields.ContainsKey(rsLayerType.ID))
            {
                return _ExcludedFilterFields[rsLayerType.ID];
            }

            return new List<FilterField>();
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Called when the filter builder is deserialized from the database in order to handle backward compatibility as
        /// members are added.
        /// </summary>
        /// <param name="contextIsUseless"></param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext contextIsUseless)
        {
            // Rows saved before a field existed come back with that field null. This restores the
            // same empty state the constructor gives.
            if (_DisplayGroups == null)
            {
                _DisplayGroups = new Dictionary<int, string>();
            }

            if (_ExcludedDisplayGroups == null)
            {
                _ExcludedDisplayGroups = new Dictionary<int, List<string>>();
            }

            if (_ExcludedFilterFields == null)
            {
                _ExcludedFilterFields = new Dictionary<int, List<FilterField>>();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Saves the current settings to the database
        /// </summary>
        private void Save()
        {
            try
            {
                //update the database and save the dictionary of saved filters by name for the user
                byte[] serializedSettings = PortableUtils.SerializeToByteArray(this);
                // Only the current user's row is updated.
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UPDATE dbo.UserInfo SET FilterSettings=@Settings WHERE ID=@ID", "@Settings", serializedSettings, "@ID", CoreUtils.GlobalUserInfo.ID);
            }
            catch (Exception ex)
            {
                //swallow it...bummer!
                Trace.WriteLine(string.Format("Swallowed exception ({0}) Saving FilterBuilderSettings: {1}", ex.GetType().Name, ex.ToString()), this.GetType().Name);
            }
        }

        /// <summary>
        /// Sets the exceptions (excluded display groups and excluded filter fields) for a specific road layer type on an
        /// as saved basis.
        /// </summary>
        /// <param name="rsLayerTypeID">The road layer type id to save the exclusions for.</param>
        /// <param name="excludedDisplayGroups">The excluded display groups to save for the road layer type.</param>
        /// <param name="excludedFilterFields">The excluded filter fields to specify for the road layer type.</param>
        public void SetExclusions(int rsLayerTypeID, List<string> excludedDisplayGroups, List<FilterField> excludedFilterFields)
        {
            if (_ExcludedDisplayGroups == null)
            {
                _ExcludedDisplayGroups = new Dictionary<int, List<string>>();
            }

            if (_ExcludedFilterFields == null)
            {
                _ExcludedFilterFields = new Dictionary<int, List<FilterField>>();
            }

            // This replaces the whole list for the layer type rather than merging into it. Passing
            // null stores null, and the Get methods will then return that null.
            if (_ExcludedDisplayGroups.ContainsKey(rsLayerTypeID))
            {
                _ExcludedDisplayGroups[rsLayerTypeID] = excludedDisplayGroups;
            }
            else
            {
                _ExcludedDisplayGroups.Add(rsLayerTypeID, excludedDisplayGroups);
            }

            if (_ExcludedFilterFields.ContainsKey(rsLayerTypeID))
            {
                _ExcludedFilterFields[rsLayerTypeID] = excludedFilterFields;
            }
            else
            {
                _ExcludedFilterFields.Add(rsLayerTypeID, excludedFilterFields);
            }

            // This saves on every call, even when the lists passed in match what is stored.
            this.Save();
        }

        #endregion
    }
}
