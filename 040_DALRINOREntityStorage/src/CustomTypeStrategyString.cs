namespace DALRINOR.Entity.Storage
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Linq;

    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.DB.PCL.CustomFields;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.PCL;

    /// <summary>
    /// Implementation for the string custom field type.
    /// </summary>
    public sealed class CustomTypeStrategyString : CustomTypeStrategy
    {
        /// <summary>
        /// The character set
        /// </summary>
        private const string CHARACTERS = @"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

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
            // Only the first StringLength rule is used when several exist.
            if (validations.Any(val => val.ValidationType.Strategy is StringLengthValidationStrategy))
            {
                ICustomColumnValidation validation = validations.First(val => val.ValidationType.Strategy is StringLengthValidationStrategy);
                StringLengthAttribute attr = (StringLengthAttribute)validation.ValidationAttribute;
                // Random.Next excludes its upper bound, so the length runs from 1 to MaximumLength
                // - 1, e.g. 1 to 79 for the default 80. A MaximumLength below 1 throws
                // ArgumentOutOfRangeException.
                return this.RandomString(_Random.Next(1, attr.MaximumLength));
            }
            // With no length rule, samples are 1 to 49 characters long.
            return this.RandomString(_Random.Next(1, 50));
        }

        /// <summary>
        /// Randoms the string.
        /// </summary>
        /// <param name="stringLength">Length of the string.</param>
        /// <returns>A random string.</returns>
        private string RandomString(int stringLength)
        {
            char[] stringChars = new char[stringLength];
            for (int i = 0; i < stringLength; i++)
            {
                // Only ASCII letters and digits are drawn, so samples never contain spaces or
                // quote characters.
                stringChars[i] = CHARACTERS[_Random.Next(CHARACTERS.Length)];
            }
            return new string(stringChars);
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
        /// Converts the data value from the database to the imitation type.
        /// </summary>
        /// <param name="dbColumnValue">The data value.</param>
        /// <returns>
        /// The data value converted to a custom type.
        /// </returns>
        public override object DBColumnValueToImitationType(object dbColumnValue)
        {
            // The VarChar value is read back as a .NET string.
            return Common.DB.PCL.DAL.SQLConvert.ToDotNet(dbColumnValue, this.DbType, typeof(string));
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
                return typeof(string);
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
                // Written as a quoted SQL literal, so it serves as the column's database default
                // of an empty string.
                return @"''";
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
                return SqlDbType.VarChar;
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
            if (dataValue is string)
            {
                return dataValue;
            }
            else
            {
                // Non-string values are stored as their ToString text; null stays null, which the
                // callers store as NULL.
                return dataValue?.ToString();
            }
        }

        /// <summary>
        /// Attributes the specified value.
        /// </summary>
        /// <returns>ValidationAttribute</returns>
        public override IEnumerable<ValidationAttribute> DefaultAttributes()
        {
            // Caps new text fields at 80 characters; Random uses this limit when the rule is
            // attached to the column.
            yield return new StringLengthAttribute(80);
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
        /// <param name="customForeignEntityArgs">The custom foreign entity arguments.</param>
        /// <param name="foreignEntityCommand">The foreign entity command.</param>
        /// <returns>PropertyInstanceBase</returns>
        public override PropertyInstanceBase CreatePropertyInstance(ICustomColumn col, CustomFieldForeignEntityEditEventArgs customForeignEntityArgs = null, ICTTCommand foreignEntityCommand = null)
        {
            StringPropertyInstance toReturn = new StringPropertyInstance(col.DisplayName, col.PropertyName, col.Description, ViewType.String, 0, col.CustomType.DefaultAttributes())
            {
                ValueAsObject = string.Empty
            };
            return toReturn;
        }
    }
}
