using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Label manager for a built-in layer; label fields come from a lookup table and are written
    /// into the per-user feature table's UserLabel column.
    /// </summary>
    public class RSLabelManager : LabelManager
    {
        private RoadsoftLayerType _LayerType;
        private Dictionary<string, string> _RSLabelFields;
        private BuiltinMapLayer _MapLayer;

        /// <summary>
        /// Lazily loaded so the lookup query runs only on first use; afterwards the dictionary maps
        /// field name to its SQL data source.
        /// </summary>
        private Dictionary<string, string> RSLabelFields
        {
            get
            {
                if (_RSLabelFields == null)
                {
                    LoadLabelFields();
                }

                return _RSLabelFields;
            }
        }

        public RSLabelManager(BuiltinMapLayer mapLayer) : base(mapLayer)
        {
            _LayerType = mapLayer.RSLayerType;
            _MapLayer = mapLayer;
        }

        public override void ApplyLabelFieldDataToLayer(string labelFieldName)
        {
            if (RSLabelFields.ContainsKey(labelFieldName))
            {
                // Read the backing field directly; the ContainsKey check above has already forced
                // the load.
                var dataSource = _RSLabelFields[labelFieldName];

                // A field with no SQL data source is passed to the base class under its own name;
                // only data-sourced fields are redirected to UserLabel.
                if (!dataSource.IsNullOrEmpty())
                {
                    //Leverage the user-specific label field by writing the data into it.

                    string updSQL = string.Format("BEGIN TRANSACTION;{1}UPDATE {0} SET UserLabel=NULL;{1}" +
                        "{2}{1}COMMIT TRANSACTION;", _MapLayer.UserFeatureTableName,
                        Environment.NewLine, DataSourceForUser(dataSource));

                    // Clearing UserLabel first keeps shapes the data source does not update from
                    // keeping a stale label from the previous field.
                    DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, updSQL);
                    // From here the layer labels from the column just filled, not the named field.
                    labelFieldName = "UserLabel";
                }
            }

            //Let our parent handle it
            base.ApplyLabelFieldDataToLayer(labelFieldName);
        }

        /// <summary>
        /// Rewrites every "_FEA" in the SQL to the user-specific table suffix, with the user ID
        /// padded to three digits: ID 7 gives "_FEA007".
        /// </summary>
        private string DataSourceForUser(string sqlDataSource)
        {
            string userExtn = "_FEA" + CoreUtils.GlobalUserInfo.ID.ToString("000");

            // This is a plain text replace, so any other "_FEA" in the data source text is
            // rewritten too.
            return sqlDataSource.Replace("_FEA", userExtn);
        }

        /// <summary>
        /// Loads all label fields available for this layer's built-in type.
        /// </summary>
        protected override void LoadLabelFields()
        {
            var labelFields = new List<LabelField>();
            // Rebuilt on every call, so repeated loads never hit a duplicate key from earlier
            // rows.
            _RSLabelFields = new Dictionary<string, string>();

            using (var dataTable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "SELECT Name, FriendlyName, DataSource FROM dbo.zlkMAP_LabelFields WITH (NOLOCK) " +
                "WHERE LayerID=@ID ORDER BY FriendlyName", "@ID", (int)_LayerType))
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    LabelField labelField = new LabelField(row["Name"].ToString(), row["FriendlyName"].ToString());
                    labelFields.Add(labelField);
                    // A duplicate Name in the lookup rows for one layer throws here.
                    _RSLabelFields.Add(labelField.FieldName, row["DataSource"].ToSafeString());
                }
            }

            //*********************************************************************
            //WARNING: nasty-ass hack follows from this point to end of method...

            if (_RSLabelFields.Count == 0)
            {
                // No lookup rows for this layer: fall back to the base field list, with no data
                // sources, so those fields pass straight through.
                base.LoadLabelFields();

                foreach (var labelField in this.LabelFieldList)
                {
                    _RSLabelFields.Add(labelField.FieldName, string.Empty);
                }
            }
            else
            {
                // The EMPTY entry goes first so it appears at the top of the list, and it gets a
                // key so ContainsKey finds it.
                labelFields.Insert(0, LabelField.EMPTY);
                _RSLabelFields.Add(LabelField.EMPTY.FieldName, string.Empty);
                this.LabelFieldList = labelFields;
            }
        }

        /// <summary>
        /// Updates the label field data for all shapes or a single shape.
        /// </summary>
        /// <param name="shapeUID">The UID of the shape to update.  Use 0 to update all shapes in the table.</param>
        public void UpdateLabelFieldData(int shapeUID)
        {
            // Fields have never been loaded, so no label can have been applied yet.
            if (_RSLabelFields == null) return; //nothing to do

            string selectedLabelFieldName = this.UserLabelFieldName;

            if (selectedLabelFieldName.IsNullOrEmpty()) return; //nothing to do

            if (!_RSLabelFields.ContainsKey(selectedLabelFieldName)) return; //nothing to do

            string dataSource = _RSLabelFields[selectedLabelFieldName];

            if (dataSource.IsNullOrEmpty()) return; //nothing to do

            if (shapeUID == 0)
            {
                // Update the entire layer's features.
                string updSQL = string.Format("BEGIN TRANSACTION;{1}UPDATE {0} SET UserLabel=NULL;{1}" +
                    "{2}{1}COMMIT TRANSACTION;", _MapLayer.UserFeatureTableName,
                    Environment.NewLine, DataSourceForUser(dataSource));

                DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, updSQL);
            }
            else
            {
                // Update only one feature.
                dataSource += " WHERE shp.UID=@uid";

                // UserLabel is not cleared here, so other shapes keep their current labels.
                string updSQL = string.Format("BEGIN TRANSACTION;{1}{2}{1}COMMIT TRANSACTION;",
                    _MapLayer.UserFeatureTableName, Environment.NewLine, DataSourceForUser(dataSource));

                DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, updSQL, "@uid", shapeUID);
            }

            //Draw the updated labels
            _MapLayer.Update();
        }

        /// <summary>
        /// Updates the label field data for all shapes.
        /// </summary>
        public void UpdateLabelFieldData()
        {
            UpdateLabelFieldData(0);
        }
    }
}
