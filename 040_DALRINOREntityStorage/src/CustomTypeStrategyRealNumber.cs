namespace DALRINOR.Entity.Storage
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Data;

    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.DB.PCL.CustomFields;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.PCL;

    /// <summary>
    /// Custom strategy for the RealNumber custom field type.
    /// </summary>
    public sealed class CustomTypeStrategyRealNumber : CustomTypeStrategy
    {
        /// <summary>
        /// The random number generator.
        /// </summary>
        private readonly Random _Random = new Random();

        /// <summary>
        /// Randoms the specified validations.
        /// </summary>
        /// <param name="validations">The validations.</param>
        /// <returns>System.Object</returns>
        public override object Random(IEnumerable<ICustomColumnValidation> validations)
        {
            // The validations are not consulted, so the sample always falls in [0, 1) and may lie
            // outside a configured range.
            return _Random.NextDouble();
        }

        /// <summary>
        /// Determine whether the specified property is a valid LookupValue property.
        /// </summary>
        /// <param name="modelInstance">The model instance.</param>
        /// <param name="customColumn">The custom column.</param>
        /// <param name="lookupValueAttribute">The lookup value attribute.</param>
        /// <param name="internalValues">The internal values.</param>
        /// <returns>A value indicating where the model property is a lookup value holder.</returns>
        /// <exception cref="ArgumentNullException">model instance or custom column</exception>
        public override bool IsLookupValueProperty(object modelInstance, ICustomColumn customColumn, out LookupPropertyAttribute lookupValueAttribute, out IEnhancedLookup internalValues)
        {
            if (modelInstance == null)
            {
                throw new ArgumentNullException("modelInstance");
            }
            if (customColumn == null)
            {
                throw new ArgumentNullException("customColumn");
            }
            lookupValueAttribute = null;
            internalValues = null;
            return false;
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
            // When no default is saved, the current value is kept by passing it back as the
            // fallback.
            object settingVal = settings.GetValue(@"Default" + item.Name, propInst.ValueAsObject);
            propInst.ValueAsObject = settingVal;
        }

        /// <summary>
        /// Creates the property instance.
        /// </summary>
        /// <param name="col">The col.</param>
        /// <param name="customForeignEntityArgs">The custom foreign entity arguments.</param>
        /// <param name="foreignEntityCommand">The foreign entity command.</param>
        /// <returns>PropertyInstanceBase</returns>
        public override PropertyInstanceBase CreatePropertyInstance(ICustomColumn col, CustomFieldForeignEntityEditEventArgs customForeignEntityArgs = null, ICTTCommand foreignEntityCommand = null)
        {
            // The editor is a text box; the default-attribute range check applies to the entered
            // text.
            StringPropertyInstance toReturn = new StringPropertyInstance(col.DisplayName, col.PropertyName, col.Description, ViewType.String, 0, col.CustomType.DefaultAttributes())
            {
                ValueAsObject = @"0"
            };
            return toReturn;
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
            // Converted to double although the column is Decimal, so very large or very precise
            // decimals can lose digits.
            return Common.DB.PCL.DAL.SQLConvert.ToDotNet(dbColumnValue, this.DbType, this.ImitationType);
        }

        /// <summary>
        /// Gets a value indicating whether the imitation type is a foreign entity reference.
        /// </summary>
        /// <value><c>true</c> if this instance is foreign entity; otherwise, <c>false</c>.</value>
        public override bool IsForeignEntity
        {
            get
            {
                return false;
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
                return typeof(double);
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
                return ViewType.String;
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
                // Used as the column's database default; "0.0" is a literal SQL number.
                return @"0.0";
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
                return SqlDbType.Decimal;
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
            if (dataValue is double)
            {
                return dataValue;
            }
            else
            {
                return Convert.ToDouble(dataValue);
            }
        }

        /// <summary>
        /// Attributes the specified value.
        /// </summary>
        /// <returns>ValidationAttribute</returns>
        public override IEnumerable<ValidationAttribute> DefaultAttributes()
        {
            // Spans every double, so it only rejects values that cannot be read as a double.
            yield return new RangeAttribute(double.MinValue, double.MaxValue);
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
    }
}
