/*
 * Defines the column types a custom field can take, as a StrategyModel that links each built-in
 * type to a CustomTypeStrategy. Seven built-in types are created lazily in DefaultCustomTypes,
 * each with a fixed ID, display name and BuiltIn GUID string, and the static constructor registers
 * each one with ToolBox together with its strategy. Nearly every instance member forwards to
 * Strategy, so the SQL type, the default value, conversion between database and in-memory values,
 * property-instance creation and random values all come from the strategy. The class also acts as
 * its own lookup source and lists the built-in types as Values, sorted by display name.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL.CustomFields;
using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Entity.Storage
{
    [Table("CustomColumnTypeLookup", "CustomFields", IncludeCustomFieldsTable = false, IncludeSettingsTable = false)]
    public sealed class CustomType : StrategyModel<CustomType, CustomTypeStrategy>,
        ICustomType
    {
        #region Defaults
        /// <summary>
        /// Lookup is the default type, the same cached instance that DefaultCustomTypes.LookupType
        /// returns.
        /// </summary>
        public static CustomType Default
        {
            get
            {
                return DefaultCustomTypes.LookupType;
            }
        }

        /// <summary>
        /// Each property builds its instance on first read and keeps it, so the objects registered
        /// in the static constructor are the same ones TypeValues lists and Default returns. The
        /// IDs in use are 1, 2, 3, 4, 6, 7 and 8.
        /// </summary>
        public static class DefaultCustomTypes
        {
            private static CustomType _Lookup;
            private static CustomType _String;
            private static CustomType _Boolean;
            private static CustomType _RealNumber;
            private static CustomType _Integer;
            private static CustomType _LongNote;
            private static CustomType _DateTime;

            public static CustomType Boolean
            {
                get
                {
                    return _Boolean = _Boolean ?? new CustomType()
                    {
                        ID = 8,
                        DisplayName = "Yes/No Flag",
                        Guid = BuiltIn.BOOLEAN
                    };
                }
            }

            public static CustomType DateTime
            {
                get
                {
                    return _DateTime = _DateTime ?? new CustomType()
                    {
                        ID = 7,
                        DisplayName = "Date",
                        Guid = BuiltIn.DATE_TIME
                    };
                }
            }

            public static CustomType Integer
            {
                get
                {
                    return _Integer = _Integer ?? new CustomType()
                    {
                        ID = 2,
                        DisplayName = "Whole Number",
                        Guid = BuiltIn.INTEGER
                    };
                }
            }

            public static CustomType LongNote
            {
                get
                {
                    return _LongNote = _LongNote ?? new CustomType()
                    {
                        ID = 6,
                        DisplayName = "Long Note",
                        Guid = BuiltIn.LONG_NOTE
                    };
                }
            }

            public static CustomType LookupType
            {
                get
                {
                    return _Lookup = _Lookup ?? new CustomType()
                    {
                        ID = 1,
                        DisplayName = "Lookup",
                        Guid = BuiltIn.LOOKUP
                    };
                }
            }

            public static CustomType RealNumber
            {
                get
                {
                    return _RealNumber = _RealNumber ?? new CustomType()
                    {
                        ID = 3,
                        DisplayName = "Decimal",
                        Guid = BuiltIn.REAL_NUMBER
                    };
                }

            }

            public static CustomType String
            {
                get
                {
                    return _String = _String ?? new CustomType()
                    {
                        ID = 4,
                        DisplayName = "Short String",
                        Guid = BuiltIn.STRING
                    };
                }

            }
        }

        /// <summary>
        /// These GUID strings are stored on the built-in types' Guid property. They are fixed text
        /// and are never derived from the numeric IDs.
        /// </summary>
        public static class BuiltIn
        {
            public const string LOOKUP = "96D26ABC-D99C-44B1-9AFE-BB017E780058";
            public const string STRING = "4A972F72-9FF3-4CDC-A948-A70EF0622805";
            public const string BOOLEAN = "C4E36411-56F4-41A3-AF6F-78D88789A7AB";
            public const string REAL_NUMBER = "9C91DA56-0EC4-4792-B32E-F43ED067B2FD";
            public const string INTEGER = "F6586089-8A9B-477A-A44F-02ED947CAE77";
            public const string DATE_TIME = "88E5F9DF-5F24-4C9C-916F-FE4CBE950248";
            public const string LONG_NOTE = "B93D39D6-4BA1-4F13-A888-6946F832E782";
        }
        #endregion

        /// <summary>
        /// Runs once before the type is first used. Registration order here is Lookup, Integer,
        /// RealNumber, String, LongNote, DateTime, Boolean, which differs from the order TypeValues
        /// returns.
        /// </summary>
        static CustomType()
        {
            ToolBox.RegisterDefault(DefaultCustomTypes.LookupType, new CustomTypeStrategyLookup());
            ToolBox.RegisterDefault(DefaultCustomTypes.Integer, new CustomTypeStrategyInteger());
            ToolBox.RegisterDefault(DefaultCustomTypes.RealNumber, new CustomTypeStrategyRealNumber());
            ToolBox.RegisterDefault(DefaultCustomTypes.String, new CustomTypeStrategyString());
            ToolBox.RegisterDefault(DefaultCustomTypes.LongNote, new CustomTypeStrategyLongNote());
            ToolBox.RegisterDefault(DefaultCustomTypes.DateTime, new CustomTypeStrategyDateTime());
            ToolBox.RegisterDefault(DefaultCustomTypes.Boolean, new CustomTypeStrategyBoolean());
        }

        /// <summary>
        /// A plain new CustomType gets the Lookup ID and name but no Guid, so it is a separate
        /// object from DefaultCustomTypes.LookupType.
        /// </summary>
        public CustomType()
        {
            ID = 1;
            DisplayName = "Lookup";
        }

        /// <summary>
        /// Both two-argument constructors set the same two values; they differ only in the order of
        /// their parameters.
        /// </summary>
        public CustomType(int id, string description)
        {
            ID = id;
            DisplayName = description;
        }

        public CustomType(string description, int id)
        {
            ID = id;
            DisplayName = description;
        }

        #region ISqlTable
        /// <summary>
        /// The new modifier hides the base DbType. The strategy's SQL type is seen only through a
        /// CustomType reference, while a base-typed reference still reaches the hidden member.
        /// </summary>
        public new SqlDbType DbType
        {
            get
            {
                return Strategy.DbType;
                
            }
        }

        [Browsable(false)]
        public string DefaultValue
        {
            get
            {
                return Strategy.DefaultValue;
            }
        }

        [Browsable(false)]
        public Type ImitationType
        {
            get
            {
                return Strategy.ImitationType;
                
            }
        }

        public bool IsForeignEntity
        {
            get
            {
                return Strategy.IsForeignEntity;
            }
        }

        /// <summary>
        /// The cast does not check that ID is a defined CustomFieldTypes member; an ID with no
        /// matching member yields an unnamed enum value.
        /// </summary>
        [Obsolete]
        public CustomFieldTypes Type
        {
            get
            {
                return (CustomFieldTypes)ID;
            }
        }

        /// <summary>
        /// Builds and sorts a new list on each read, giving Date, Decimal, Long Note, Lookup, Short
        /// String, Whole Number, Yes/No Flag. Long Note comes before Lookup because n sorts before
        /// o.
        /// </summary>
        public static IEnumerable<CustomType> TypeValues
        {
            get
            {
                return new List<CustomType>()
                {
                    DefaultCustomTypes.LookupType,
                    DefaultCustomTypes.String,
                    DefaultCustomTypes.RealNumber,
                    DefaultCustomTypes.Integer,
                    DefaultCustomTypes.Boolean,
                    DefaultCustomTypes.LongNote,
                    (DefaultCustomTypes.DateTime)
                }.OrderBy(ct => ct.DisplayName);
            }
        }

        [Browsable(false)]

        public Common.Extensions.PCL.ViewType ViewType
        {
            get
            {
                return Strategy.ViewType;
            }
        }

        /// <summary>
        /// This method and those that follow pass every argument to Strategy unchanged and return
        /// its result, including the out values of IsLookupValueProperty.
        /// </summary>
        public void ConfigureObjectPropertyInstance(DALRINOR.Common.PCL.ObjectPropertyInstance instance)
        {
            Strategy.ConfigureObjectPropertyInstance(instance);
        }

        public PropertyInstanceBase CreatePropertyInstance(ICustomColumn col, CustomFieldForeignEntityEditEventArgs customForeignEntityArgs = null, ICTTCommand editForeignEntityValuesCommand = null)
        {
            return Strategy.CreatePropertyInstance(col, customForeignEntityArgs, editForeignEntityValuesCommand);
        }

        public object DBColumnValueToImitationType(object imitationType)
        {
            return Strategy.DBColumnValueToImitationType(imitationType);
        }

        public IEnumerable<ValidationAttribute> DefaultAttributes()
        {
            return Strategy.DefaultAttributes();
        }

        public object ImitationTypeToDBColumnValue(object dataValue)
        {
            return Strategy.ImitationTypeToDBColumnValue(dataValue);
        }

        public bool IsLookupValueProperty(object modelInstance, ICustomColumn customColumn, 
            out Common.Extensions.PCL.LookupPropertyAttribute lookupValueAttribute, out IEnhancedLookup internalValues)
        {
            return Strategy.IsLookupValueProperty(modelInstance, customColumn, out lookupValueAttribute, out internalValues);
        }

        public bool IsLookupValueProperty()
        {
            return Strategy.IsLookupValueProperty();
        }

        public TableAttribute BuildForeignTableAttribute(TableAttribute customFieldsTa, ICustomColumn col)
        {
            return Strategy.BuildForeignTableAttribute(customFieldsTa, col);
        }

        public object Random(IEnumerable<ICustomColumnValidation> validations)
        {
            return Strategy.Random(validations);
        }

        #endregion
        /// <summary>
        /// Passes the settings, the column, the property instance and the optional event arguments
        /// to Strategy, which does the actual loading.
        /// </summary>
        public void LoadDefaultFromSettings(IDBSetSettings settings, ICustomColumn item, PropertyInstanceBase propInst, CustomFieldForeignEntityEditEventArgs lk = null)
        {
            Strategy.LoadDefaultFromSettings(settings, item, propInst, lk);
        }


        /// <summary>
        /// Returns the display name, so any text rendering of a type shows the same name that
        /// TypeValues sorts on.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }

        #region Enhanced Lookup

        /// <summary>
        /// Description is an alias for DisplayName, so setting it renames the type.
        /// </summary>
        public string Description
        {
            get
            {
                return DisplayName;
            }
            set
            {
                DisplayName = value;
            }
        }

        /// <summary>
        /// Serves the sorted built-in types as the lookup values, so every instance, built-in or
        /// not, lists the same seven entries, freshly built on each read.
        /// </summary>
        public IEnumerable<ILookupValue> Values
        {
            get { return TypeValues; }
        }

        public event EventHandler LookupRefreshed;

        #endregion
    }
}
