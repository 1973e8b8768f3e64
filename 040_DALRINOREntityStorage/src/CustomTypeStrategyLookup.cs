namespace DALRINOR.Entity.Storage
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Linq;

    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.DB.PCL.CustomFields;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.PCL;

    /// <summary>
    /// Implementation for the Lookup custom field type.
    /// </summary>
    public sealed class CustomTypeStrategyLookup : CustomTypeStrategyForeignEntity
    {
        /// <summary>
        /// The random number generator.
        /// </summary>
        private readonly Random _Random = new Random();

        /// <summary>
        /// Builds the foreign table attribute.
        /// </summary>
        /// <param name="customFieldsTA">The custom fields ta.</param>
        /// <param name="col">The col.</param>
        /// <returns>DALRINOR.Common.DB.PCL.TableAttribute</returns>
        public override TableAttribute BuildForeignTableAttribute(TableAttribute customFieldsTA, ICustomColumn col)
        {
            // The lookup table name is derived from the custom-fields table and the column, e.g.
            // "Orders" and "Colour" give "Orders_LK_Colour", so two columns on one table never
            // share a lookup table.
            string tableName = customFieldsTA.Name + "_LK_" + col.Name;
            // The lookup table lives in the same schema and gets no custom-fields or settings
            // table of its own, so lookup values cannot themselves carry extra fields.
            TableAttribute toReturn = new TableAttribute(tableName, customFieldsTA.Schema)
            {
                IncludeCustomFieldsTable = false,
                IncludeSettingsTable = false
            };
            return toReturn;
        }

        /// <summary>
        /// Randoms the specified validations.
        /// </summary>
        /// <param name="validations">The validations.</param>
        /// <returns>System.Object</returns>
        /// <exception cref="NotImplementedException">Implementation lookup random.</exception>
        public override object Random(IEnumerable<ICustomColumnValidation> validations)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Whether the property is marked up as a foreign entity lookup value.
        /// </summary>
        /// <returns>A value indicating whether the property is a foreign entity.</returns>
        public override bool IsLookupValueProperty()
        {
            return true;
        }

        /// <summary>
        /// Configures the object property instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <exception cref="NotImplementedException">Configure object property instance is not implemented.</exception>
        public override void ConfigureObjectPropertyInstance(ObjectPropertyInstance instance)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creates the property instance.
        /// </summary>
        /// <param name="col">The col.</param>
        /// <param name="args">The args.</param>
        /// <param name="foreignEntityCommand">The foreign entity command.</param>
        /// <returns>DALRINOR.Common.PCL.PropertyInstanceBase</returns>
        public override PropertyInstanceBase CreatePropertyInstance(ICustomColumn col, CustomFieldForeignEntityEditEventArgs args = null, ICTTCommand foreignEntityCommand = null)
        {
            // The editor reads its choices from the property named "ValueOptions", which must
            // match the name passed to LookupPropertyAttribute in IsLookupValueProperty. args is
            // dereferenced here, so despite the optional parameter a caller must always supply it.
            ObjectPropertyInstance toReturn = new ObjectPropertyInstance(col.DisplayName, col.PropertyName, col.Description, ViewType.Lookup, 0, null, 3)
            {
                PickerOptions = "ValueOptions",
                ValueOptions = args.Lookup,
                Value = CustomLookupValue.Undefined((EntityMirrorLookup<CustomLookupValue>)args.Lookup),
                PickerEditable = true
            };
            // The "Edit Lookup" command child is only added when the connection is not Sqlite, so
            // on Sqlite the lookup list cannot be edited from this editor.
            if (args.DBSet.ConnectionProvider.Implementation != SqlImplementation.Sqlite)
            {
                ObjectPropertyInstance lookupEdit = new ObjectPropertyInstance("Edit Lookup", "EditLookup", string.Empty, ViewType.Command, 0, null, 3)
                {
                    Value = foreignEntityCommand
                };
                toReturn.ChildNodes.Add(lookupEdit);
            }
            return toReturn;
        }

        /// <summary>
        /// Loads the default from settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="item">The item.</param>
        /// <param name="propInst">The property instance.</param>
        /// <param name="lk">The lk.</param>
        public override void LoadDefaultFromSettings(IDBSetSettings settings, ICustomColumn item, PropertyInstanceBase propInst, CustomFieldForeignEntityEditEventArgs lk)
        {
            // The stored default is an ID; when no setting exists, the current value's ID is used,
            // so the value must already be a LookupValue (the Undefined value set at creation).
            int lookupID = (int)Convert.ChangeType(settings.GetValue(@"Default" + item.Name, ((LookupValue)propInst.ValueAsObject).ID), typeof(int));
            // An ID of zero or below leaves the current value untouched, which matches
            // DefaultValue "0" meaning no selection.
            if (lookupID > 0)
            {
                LookupValue val = lk.Lookup.GetByID(lookupID);
                if (val != null)
                {
                    propInst.ValueAsObject = val;
                }
                else
                {
                    // A stored ID that no longer exists in the lookup falls back to the first
                    // entry; this throws if the lookup is empty.
                    propInst.ValueAsObject = lk.Lookup.First();
                }
            }
        }

        /// <summary>
        /// Determine whether the specified property is a valid LookupValue property.
        /// </summary>
        /// <param name="modelInstance">The model instance.</param>
        /// <param name="customColumn">The custom column.</param>
        /// <param name="lookupValueAttribute">The lookup value attribute.</param>
        /// <param name="internalValues">The internal values.</param>
        /// <returns>A value indicating where the model property is a lookup value holder.</returns>
        public override bool IsLookupValueProperty(object modelInstance, ICustomColumn customColumn, out LookupPropertyAttribute lookupValueAttribute, out IEnhancedLookup internalValues)
        {
            // The property name here must match PickerOptions set in CreatePropertyInstance.
            lookupValueAttribute = new LookupPropertyAttribute("ValueOptions", true);
            IInstanceDataEntity model = (IInstanceDataEntity)modelInstance;
            ObjectPropertyInstance prop = (ObjectPropertyInstance)model.CustomData.FieldInstanceForColumn(customColumn);
            // This cast requires the field instance to be an ObjectPropertyInstance whose options
            // hold EnhancedLookupValue items; any other shape throws InvalidCastException.
            internalValues = (IEnhancedLookup<EnhancedLookupValue>)prop.ValueOptions;
            return true;
        }

        /// <summary>
        /// Converts the data value from the database to the imitation type.
        /// </summary>
        /// <param name="dbColumnValue">The data value.</param>
        /// <returns>
        /// The data value converted to a custom type.
        /// </returns>
        public override object DBColumnValueToImitationType(object dbColumnValue)
        {
            // The database holds only the integer ID, so the result is an int, not a LookupValue;
            // turning it into a LookupValue happens elsewhere.
            return Common.DB.PCL.DAL.SQLConvert.ToDotNet(dbColumnValue, this.DbType, typeof(int));
        }

        /// <summary>
        /// Gets a value indicating whether the imitation type is a foreign entity reference.
        /// </summary>
        /// <value><c>true</c> if this instance is foreign entity; otherwise, <c>false</c>.</value>
        public override bool IsForeignEntity
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the type of the imitation.
        /// </summary>
        /// <value>The type of the imitation.</value>
        public override Type ImitationType
        {
            get
            {
                return typeof(LookupValue);
            }
        }

        /// <summary>
        /// Gets the type of the view.
        /// </summary>
        /// <value>The type of the view.</value>
        public override Common.Extensions.PCL.ViewType ViewType
        {
            get
            {
                return ViewType.Lookup;
            }
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public override string DefaultValue
        {
            get
            {
                return "0";
            }
        }

        /// <summary>
        /// Gets the type of the database.
        /// </summary>
        /// <value>The type of the database.</value>
        public override SqlDbType DbType
        {
            get
            {
                return SqlDbType.Int;
            }
        }

        /// <summary>
        /// Converts the imitation type to a datbase data type.
        /// </summary>
        /// <param name="dataValue">The data value.</param>
        /// <returns>
        /// The db equivilant value.
        /// </returns>
        public override object ImitationTypeToDBColumnValue(object dataValue)
        {
            // Only a LookupValue can be written; its ID is what fills the Int column. Anything
            // else, including a raw int or null, throws.
            if (dataValue is LookupValue)
            {
                return ((LookupValue)dataValue).ID;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Attributes the specified value.
        /// </summary>
        /// <returns>
        /// ValidationAttribute
        /// </returns>
        public override IEnumerable<ValidationAttribute> DefaultAttributes()
        {
            // No default validations, so a lookup field starts without range or length rules.
            return new List<ValidationAttribute>();
        }
    }
}
