using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Represents a single field in the legend.
    /// </summary>
    [Serializable]
    public class RSLegendField : LegendField, IEquatable<RSLegendField>
    {
        #region Members

        private int _ID;

        private string _DataSource;

        private int _FieldPrecision;

        private DRAROVEL_FieldType _FieldType;

        private int _FieldWidth;

        private string _ValueSource;

        #endregion Members

        #region Properties

        /// <summary>
        /// Returns an empty field, for selecting a field placeholder.
        /// </summary>
        public static RSLegendField EmptyField
        {
            get
            {
                // A new instance is built on each call. Because equality is by value, any two
                // placeholders compare equal to each other. Its ID is 0 and its sources are null.
                return new RSLegendField
                {
                    Name = "<select a field>"
                };
            }
        }

        /// <summary>
        /// The ID of the field as defined in the database.
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set
            {
                if (_ID != value)
                {
                    _ID = value;
                    // Only ID raises a change notification. The other setters update silently, so
                    // bound views will not refresh when they change.
                    OnPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// The precision (decimal places) of the field. Used for floating point and double fields. Long fields should
        /// use 0 precision.
        /// </summary>
        public int FieldPrecision
        {
            get { return _FieldPrecision; }
            set
            {
                if (_FieldPrecision != value)
                {
                    _FieldPrecision = value;
                }
            }
        }

        /// <summary>
        /// The underlying data type of the field. Used for capping and trimming values for storage in the shape file.
        /// </summary>
        public DRAROVEL_FieldType FieldType
        {
            get { return _FieldType; }
            set
            {
                if (_FieldType != value)
                {
                    _FieldType = value;
                }
            }
        }

        /// <summary>
        /// the length of the field. This property is used for capping and trimming values for storage in the shape file. A
        /// value of 0 denotes that the field is not capped.
        /// </summary>
        public int FieldWidth
        {
            get { return _FieldWidth; }
            set
            {
                if (_FieldWidth != value)
                {
                    _FieldWidth = value;
                }
            }
        }

        /// <summary>
        /// The SQL to retrieve the distinct values this field can have.
        /// </summary>
        public string ValueSource
        {
            get { return _ValueSource; }
            set
            {
                if (_ValueSource != value)
                {
                    _ValueSource = value;
                }
            }
        }

        public string DataSource
        {

            get { return _DataSource;}
            set
            {
                if(_DataSource != value)
                {
                    _DataSource = value;
                }
            }
        }

        #endregion Properties

        #region Construction

        /// <summary>
        /// Used only by the EmptyField initializer, which sets Name alone.
        /// </summary>
        private RSLegendField() { }

        /// <summary>
        /// Initializes a new instance of the field.
        /// </summary>
        /// <param name="type">The field legend type.</param>
        /// <param name="name">The name or data source of the field.</param>
        /// <param name="friendlyName">The friendly value for the field type.</param>
        /// <param name="id">The ID of the field in the database.</param>
        /// <param name="dataSource">The column name of the field.</param>
        /// <param name="valueSource">The SQL to retrieve the field values.</param>
        /// <param name="fieldType">The field type.</param>
        /// <param name="fieldWidth">The field width.</param>
        /// <param name="fieldPrecision">The field precision.</param>
        public RSLegendField(LegendFieldType type, string name, string friendlyName, int id,
            string dataSource, string valueSource, DRAROVEL_FieldType fieldType, int fieldWidth, int fieldPrecision)
            : base(type, name, friendlyName)
        {
            _ID = id;
            _DataSource = dataSource;
            _ValueSource = valueSource;
            _FieldType = fieldType;
            _FieldWidth = fieldWidth;
            _FieldPrecision = fieldPrecision;

        }


        #endregion Construction

        #region Methods

        /// <summary>
        /// For Business Selection, the RSLegendField name needs to have the user id appended to the end.
        /// </summary>
        /// <returns></returns>
        internal string DataSourceForUser()
        {
            // Every "_FEA" in the column name gets the current user ID appended, zero-padded to at
            // least three digits. For example, with ID 7, "X_FEA" becomes "X_FEA007", and with ID
            // 1234 it becomes "X_FEA1234". DataSource must be non-null here, or the call throws.
            return _DataSource.Replace("_FEA", "_FEA" + CoreUtils.GlobalUserInfo.ID.ToString("000"));
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an RSLegendField becomes null through "as" and so compares
            // unequal.
            return Equals(obj as RSLegendField);
        }

        /// <summary>
        /// Returns a list of RSLegendFields for the specified layer type.
        /// </summary>
        /// <param name="connectionInfo">The database connection information.</param>
        /// <param name="layerType">The layer type.</param>
        public static IEnumerable<RSLegendField> GetFieldsList(IDBConnectionProvider connectionInfo, RoadsoftLayerType layerType)
        {
            if (connectionInfo == null)
            {
                // The connection is checked up front so a missing provider fails here rather than
                // inside the data call.
                throw new ArgumentNullException("connectionInfo", "Parameter 'connectionInfo' can not be null.");
            }

            var retVal = new List<RSLegendField>();
            // The using block disposes the table once all rows have been copied into new
            // RSLegendField instances.
            using (var dt = Procs.GetDataTable(connectionInfo, "LEGEND_ListLegendFields", "@LayerType", layerType.ID))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // The direct casts expect a tinyint column here and in FieldType and
                    // FieldPrecision, and a smallint for FieldWidth. A null or differently typed
                    // value throws InvalidCastException instead of being skipped.
                    var type = (LegendFieldType)((byte)dr["LegendFieldType"]);
                    var name = ObjectExtensions.ToSafeString(dr["Name"]);
                    var friendlyName = ObjectExtensions.ToSafeString(dr["FriendlyName"]);
                    var id = (int)dr["ID"];
                    var dataSource = ObjectExtensions.ToSafeString(dr["DataSource"]);

                    if (!dataSource.IsNullOrEmpty())
                    {
                        // When the row has a data source column, the stored name is replaced with
                        // "LegendValue". Name then no longer holds the database name, and the
                        // column is read through DataSource instead.
                        name = "LegendValue";
                    }

                    var ValueSource = ObjectExtensions.ToSafeString(dr["ValueSource"]); 
                    var fieldType = (DRAROVEL_FieldType)((byte)dr["FieldType"]);
                    // The short is widened to int by the constructor. A width of 0 means the field
                    // is not capped.
                    var fieldWidth = (short)dr["FieldWidth"];
                    var fieldPrecision = (byte)dr["FieldPrecision"];
                    var field = new RSLegendField(type, name, friendlyName, id, dataSource, ValueSource, fieldType, fieldWidth, fieldPrecision);
                        retVal.Add(field);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns a list of RSLegendValue items for the specified layer type.
        /// </summary>
        /// <param name="connectionInfo">The database connection information.</param>
        /// <param name="field">Legend field</param>
        public static IEnumerable<LegendValue> GetFieldValueList(IDBConnectionProvider connectionInfo, RSLegendField field)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo", "Parameter 'connectionInfo' can not be null.");
            }

            if (field == null)
            {
                throw new ArgumentNullException("field", "Parameter 'field' can not be null.");
            }

            var sql = field.ValueSource;
            // An empty or null ValueSource returns an empty list without opening a transaction.
            if ( string.IsNullOrEmpty(sql))
            {
                //No source for value info
                return new BindingList<LegendValue>();
            }

            // The query needs to run inside an implicit transaction context open on the secondary database connection.
            // Otherwise the query will run in a different connection.

            var values = new List<LegendValue>();

            DALBase.ExecuteDbTransaction((transaction) =>
            {
                using (var dt = Inline.GetDataTable(transaction, sql))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        LegendValue value = null;
                        var valueText = ObjectExtensions.ToSafeString(dr["Value"]);
                        // Rows whose value text is empty are dropped, so the result can have fewer
                        // entries than the query returned rows.
                        if (!valueText.IsNullOrEmpty())
                        {
                            // When there's only one column in the result set, build the legend value with just a value, otherwise build the legend value with the value and description
                            if (dt.Columns.Count == 1)
                            {
                                value = new LegendValue(valueText);
                            }
                            else
                            {
                                // A result set with two or more columns must include a column
                                // named "ValueDescription". Columns beyond Value and
                                // ValueDescription are ignored.
                                var valueDesc = ObjectExtensions.ToSafeString(dr["ValueDescription"]);
                                value = new LegendValue(valueText, valueDesc);
                            }


                            values.Add(value);

                        }

                    }
                }
                                              }, connectionInfo);


            // The list is filled inside the transaction callback. It is complete here only because
            // ExecuteDbTransaction runs the callback before returning.
            return values;
        }

        #endregion Methods

        #region IEquatable Members

        public bool Equals(RSLegendField LegendField)
        {
            // A null argument is never equal. The object cast keeps the overloaded == from being
            // called.
            if (((object)LegendField) == null)
            {
                return false;
            }

            // Equality is by value over Type, Name, FriendlyName, ID, DataSource and ValueSource
            // only. FieldType, FieldWidth and FieldPrecision do not take part, so two fields that
            // differ only in storage settings compare equal.
            return (Type == LegendField.Type
                    && Name == LegendField.Name
                    && FriendlyName == LegendField.FriendlyName
                    && ID == LegendField.ID
                    && DataSource == LegendField.DataSource
                    && ValueSource == LegendField.ValueSource);
        }

        public static bool operator ==(RSLegendField lhs, RSLegendField rhs)
        {
            // Two null references are equal, and a null never equals a non-null field. Casting to
            // object avoids recursing into this operator.
            if (((object)lhs) == null)
            {
                return (((object)rhs) == null);
            }

            if (((object)rhs) == null)
            {
                return (((object)lhs) == null);
            }

            return lhs.Equals(rhs);

        }

        public static bool operator !=(RSLegendField lhs, RSLegendField rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion IEquatable Members

    }
}
