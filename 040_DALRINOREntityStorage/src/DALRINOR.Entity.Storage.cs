/*
 * Builds the database plumbing for entity relationships and maps custom-field value types to SQL
 * columns and editor property instances. RelationshipTypeStrategy declares what each relationship
 * kind must provide: join SQL, initialization, loading of related objects and insert fragments.
 * Its shared BuildJunction helper derives the junction table, key columns and create/drop scripts
 * that link a host entity to a foreign one. The CustomTypeStrategy family gives, per value type,
 * the SQL type and default, conversion between column values and .NET values, default validation,
 * an initial editor property instance, settings-based defaults and random sample values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Entity.Storage;
namespace DALRINOR.Entity.Storage
{
	/// <summary>
	/// Base for the kinds of relationship between a host entity and a foreign entity; each derived
	/// kind supplies its own join SQL, initialization and loading of related objects, working from
	/// a RelationshipResolver that describes the relationship.
	/// </summary>
	public abstract class RelationshipTypeStrategy
	{
		protected abstract RelationshipTypeData CreateRelationshipData();

		/// <summary>
		/// The alias and flag parameters let callers rename both sides of the join, reverse its
		/// direction, or leave out the host-to-junction hop when that table is already joined.
		/// </summary>
		public abstract string BuildInnerJoin(RelationshipResolver res, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false);

		public abstract string BuildJoin(RelationshipResolver res, JoinType joinType = JoinType.InnerJoin, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false);

		public abstract string BuildLeftOuterJoin(RelationshipResolver res, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false);

      public abstract bool DoesHostHaveRelationshipToForeignValue(RelationshipResolver res,
         IDBConnectionProvider connectionProvider,
         IEntityModel foreignEntity);

      public abstract RelationshipTypeData Initialize(IRelationshipInputData inputData);

		public abstract RelationshipTypeData Initialize(IEntityDBInitializer entityInitializer,
			Type foreignRelationshipPropertyType, ForeignAttribute foreignAttribute,
			TableAttribute customForeignTable, string inputDataRelationshipName);
      
      /// <summary>
      /// Older loading overload without a recursion shield; the overload below takes an
      /// IRelationshipRecursionShield in addition.
      /// </summary>
      [Obsolete]
      public abstract Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver res,
         IStorageContext dbContext,
			bool populateAdditionalCollections, System.Data.Common.DbTransaction transaction, int id);

      public abstract string ToString(RelationshipResolver res);

      /// <summary>
      /// Adds this relationship's columns to an INSERT being built for the host: column names and
      /// value text are appended through the ref strings, parameter values go into tempParms, names
      /// into addedCols, and paramCount is advanced so later parameters keep unique numbers.
      /// </summary>
      public abstract void AppendForeignInsertQueryElementsToHostInsert(RelationshipResolver relationshipResolver,
         IDatabaseEntity model, ref string insertColNames, ref string insertColValues, 
         List<object> tempParms, List<string> addedCols, ref int paramCount);

      public abstract Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver res,
			IStorageContext dbContext, bool populateAdditionalCollections,
			IRelationshipRecursionShield recursionShield, System.Data.Common.DbTransaction transaction, int id);

		public abstract CustomEntityRelationship BuildCustomRelationship(CustomFieldDBContext dbc, CustomEntity host,
			CustomEntity foreign, CustomEntityRelationshipType relationshipType);

		public abstract void AssignDataFromDataSet(RelationshipResolver relationshipResolver,
			IEntityModel hostEntity, DataRow hostEntityDataRow, DataSet dataSet,
			IEnumerable<object> foreignObjects);

		/// <summary>
		/// Derives the junction table linking host and foreign tables and returns its definition;
		/// through the out parameters it also hands back the initialized foreign initializer and
		/// the create/drop/index SQL. Only the foreign type is searched for a
		/// JunctionTableAttribute property; without one a default two-column table is generated.
		/// </summary>
		protected static JunctionTableDefinition BuildJunction(IEntityDBInitializer entityInitializer,
			Type foreignRelationshipPropertyType, string relationshipName, bool isOneToMany,
			TableAttribute customForeignTable, ISQLLanguageService languageService,
			out IEntityDBInitializer foreignInitializer, out RelationshipQueries queries)
		{
			var hostTable = entityInitializer.Table;
			var hostKey = entityInitializer.KeyPair.Value;

			Type t = foreignRelationshipPropertyType;

			foreignInitializer = EntityDBInitializer.GetOrCreate(t, languageService, null, customForeignTable);

			// Initialization is only triggered when the foreign initializer is not already in the
			// middle of initializing, so a type whose own setup led here is not initialized again
			// from inside that setup.
			if (!foreignInitializer.IsInitializing)
			{
				foreignInitializer.EnsureInitialized();
			}

			//search for opposite junctiontable rp
			var foreignJunctionPropertyInfo = t.GetRuntimeProperties().FirstOrDefault(rp => rp.GetCustomAttribute<JunctionTableAttribute>() != null);

			Type junctionFrom = null;
			JunctionTableAttribute junctionTableAttribute = null;
			EntityDBInitializer junctionTableInitializer = null;

			if (foreignJunctionPropertyInfo != null)
			{
				junctionFrom = RelationshipResolver.GetForeignType(null, foreignJunctionPropertyInfo);
				junctionTableAttribute = foreignJunctionPropertyInfo.GetCustomAttribute<JunctionTableAttribute>();
			}

			var foreignTable = foreignInitializer.Table;
			var foreignPrimaryKey = foreignInitializer.KeyPair.Value;
			TableAttribute table;
			// Provisional local key named after the foreign table; the branches below replace it,
			// but the unnamed declared-junction case uses this name when it builds the table name.
			var localKey = new ColumnAttribute(foreignTable.Name + "ID", SqlDbType.Int);
			ColumnAttribute foreignKey;

			// Default layout, e.g. host Order and foreign Product in schema dbo: table
			// dbo.Order_JoinTo_Product with columns OrderID and ProductID. No settings or
			// custom-fields side tables are attached to it.
			if (junctionTableAttribute == null)
			{
				table = new TableAttribute(hostTable.Name + "_JoinTo_" + foreignTable.Name, hostTable.Schema)
				        	{
				        		IncludeSettingsTable = false,
				        		IncludeCustomFieldsTable = false
				        	};

				table.IsDataCollectEditable = foreignTable.IsDataCollectEditable;

				localKey = new ColumnAttribute(hostTable.Name + "ID", SqlDbType.Int);
				foreignKey = new ColumnAttribute(foreignTable.Name + "ID", SqlDbType.Int);
			}
			else
			{
				// A declared junction type's own TableAttribute wins; the name is only built from
				// the attribute's properties when the type has none.
				table = junctionFrom.GetTypeInfo().GetCustomAttribute<TableAttribute>();

				if(table==null)
				{
					// Base name uses the provisional key, so Order with Product gives
					// Order_ProductID_Product in the host schema. AppendName then switches to
					// foreign name plus suffix in the foreign schema, and TableName and SchemaName
					// override name and schema last, in that order.
					string name = hostTable.Name + "_" + localKey.Name + "_" + foreignTable.Name;
					string schema = hostTable.Schema;
					if (!junctionTableAttribute.AppendName.IsNullOrEmpty())
					{
						name = foreignTable.Name + junctionTableAttribute.AppendName;
						schema = foreignTable.Schema;
					}
					if (!junctionTableAttribute.TableName.IsNullOrEmpty())
					{
						name = junctionTableAttribute.TableName;
					}

					if (!junctionTableAttribute.SchemaName.IsNullOrEmpty())
					{
						schema = junctionTableAttribute.SchemaName;
					}

					table = new TableAttribute(name, schema)
						        {
							        IncludeSettingsTable = false,
							        IncludeCustomFieldsTable = false
						        };
				}

				table.IsDataCollectEditable = foreignTable.IsDataCollectEditable;
				junctionTableInitializer = (EntityDBInitializer)
				                           EntityDBInitializer.GetOrCreate(junctionFrom, languageService, null, table);

				// Key columns are matched by the attribute's PrimaryColumn and ForeignColumn
				// names; First throws InvalidOperationException when the junction type has no
				// column of that name.
				localKey = junctionTableInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == junctionTableAttribute.PrimaryColumn).Value;
				foreignKey = junctionTableInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == junctionTableAttribute.ForeignColumn).Value;
			}

			var creatingFreshJunctionTable = true;
			var creatingSymmetricJunctionProperties = false;

			// Self-referencing relationship, e.g. Person to Person: without a declared junction
			// the keys become PersonID and AffiliatedPersonID so the two columns differ, and the
			// relationship is flagged symmetric instead of a fresh junction table.
			if (ReferenceEquals(foreignInitializer, entityInitializer))
			{
				if (junctionTableInitializer == null)
				{
					localKey = new ColumnAttribute(hostTable.Name + "ID", SqlDbType.Int);
					foreignKey = new ColumnAttribute("Affiliated" + foreignTable.Name + "ID", SqlDbType.Int);
				}

				creatingFreshJunctionTable = false;
				creatingSymmetricJunctionProperties = true;
			}

			List<ColumnAttribute> initialColumns;
			if (junctionTableInitializer == null)
			{
				initialColumns = new List<ColumnAttribute> { localKey, foreignKey };
			}
			else
			{
				initialColumns = junctionTableInitializer.ColumnAttributes.Values.ToList();
			}

			string junctionColDefinition;

			// Identifier for this relationship, e.g.
			// dbo_Order_Lines_JunctionedWith_dbo_Product_ProductID for relationship name Lines.
			string tsqlContent =
				hostTable.Schema + "_" + hostTable.Name + "_" + relationshipName
				+ "_JunctionedWith_" + foreignTable.Schema + "_" + foreignTable.Name + "_"
								+ foreignKey.Name;

			
			List<ColumnAttribute> primaryKeys;

			// One-to-many keys the junction on the foreign column alone, so each foreign row can
			// be linked to at most one host; many-to-many uses the composite key so each
			// host/foreign pair occurs once. These keys only shape a generated table, since a
			// declared junction supplies its own script.
			if (isOneToMany)
			{
				primaryKeys = new List<ColumnAttribute> { foreignKey };
			}
			else
			{
				primaryKeys = new List<ColumnAttribute> { localKey, foreignKey };
			}
			
			if(junctionTableInitializer == null)
				junctionColDefinition = languageService.CreateJunctionTable(table, initialColumns, primaryKeys);
			else
			{
				junctionColDefinition = junctionTableInitializer.CreateSqlScript;
			}

			var localFKConstraint = string.Empty;
			var referencedPKConstraint = string.Empty;
			var localIdx = string.Empty;
			var referencedIdx = string.Empty;
			var foreignLocalIdx = string.Empty;
			var foreignReferencedIdx = string.Empty;
			string foreignKeyDropSql;

			var dropIfExistsSql = string.Empty;

			dropIfExistsSql = languageService.DropTable(table);

			// One foreign key ties the local column to the host key and one ties the foreign
			// column to the foreign primary key; each call also returns the constraint-drop SQL
			// and index scripts through its out parameters.
			var fk1 = languageService.CreateForeignKey(table, localKey, hostTable, hostKey, creatingFreshJunctionTable, out localFKConstraint, out foreignKeyDropSql, out localIdx, out referencedIdx);
			var fk2 = languageService.CreateForeignKey(table, foreignKey, foreignTable, foreignPrimaryKey, creatingFreshJunctionTable, out referencedPKConstraint, out foreignKeyDropSql, out foreignLocalIdx, out foreignReferencedIdx);

			string createTableSql = junctionColDefinition + Environment.NewLine + fk1 + Environment.NewLine + fk2;
			// Constraint drops are placed ahead of the table drop because the table cannot be
			// dropped while its foreign keys still reference the host and foreign tables.
			string dropTableSql = localFKConstraint + Environment.NewLine + referencedPKConstraint + dropIfExistsSql + Environment.NewLine;

			// Both index scripts passed on come from the host-side foreign key call.
			string createForeignRelationshipKeyIdxSql = localIdx;
			string createLocalRelationshipKeyIdxSql = referencedIdx;

			queries = new RelationshipQueries(dropTableSql, createTableSql, tsqlContent,
				createForeignRelationshipKeyIdxSql, createLocalRelationshipKeyIdxSql);

			// Generated junctions are backed by DefaultJunctionTable, with HostID mapped to the
			// local key and ForeignID to the foreign key; this path returns before anything is
			// registered on the foreign initializer.
			if (junctionTableInitializer == null)
			{
				var jType = typeof(DefaultJunctionTable);

				var jOverrideProps = new Dictionary<PropertyInfo, ColumnAttribute>();

				jOverrideProps.Add(jType.GetRuntimeProperty("ForeignID"), foreignKey);
				jOverrideProps.Add(jType.GetRuntimeProperty("HostID"), localKey);

				junctionTableInitializer = (EntityDBInitializer)
										  EntityDBInitializer.CreateCustom(jType,
										  languageService,
										  table, jOverrideProps);

				junctionTableInitializer.EnsureInitialized();

				return new JunctionTableDefinition(junctionTableInitializer,
					localKey, foreignKey, creatingSymmetricJunctionProperties, languageService,
					true);
			}

			// Declared junctions are registered on the foreign initializer; DefinedJunctionTables
			// is deduplicated by table, and a second distinct table only produces a trace message.
			foreignInitializer.ManyToManyPropertyInitializers.Add(junctionTableInitializer);

			var jun = new JunctionTableDefinition(junctionTableInitializer,
				localKey, foreignKey, creatingSymmetricJunctionProperties, languageService,
				false);

			if (!foreignInitializer.DefinedJunctionTables.Any(j => j.Table.Equals(jun.Table)))
			{
				foreignInitializer.DefinedJunctionTables.Add(jun);

				//only one table supported currently
				if (foreignInitializer.DefinedJunctionTables.Count > 1)
				{
					Trace.WriteLine("Found undefined behavior, only a single defined junction table is supported at this time.");
				}
			}

			return jun;
		}

      /// <summary>
      /// Row type behind generated junction tables; BuildJunction looks up HostID and ForeignID by
      /// name, so renaming them makes GetRuntimeProperty return null and the dictionary Add throw.
      /// </summary>
      private class DefaultJunctionTable : DatabaseEntity
	   {
	      public int HostID { get; set; }

	      public int ForeignID { get; set; }

	      /// <summary>
	      /// ID and Guid are overridden only to hide them from browsable views via
	      /// Browsable(false).
	      /// </summary>
	      [System.ComponentModel.Browsable(false)]
	      public override int ID { get; set; }

	      [System.ComponentModel.Browsable(false)]
	      public override string Guid { get; set; }
	   }

		
	}
   /// <summary>
   /// Per-value-type behaviour for custom fields: SQL type and default literal, conversion between
   /// column values and the .NET type named by ImitationType, default validation, editor property
   /// instance, defaults from settings and random sample data.
   /// </summary>
   public abstract class CustomTypeStrategy
   {
		public abstract bool IsForeignEntity { get; }

      public abstract Type ImitationType { get; }

      public abstract ViewType ViewType { get; }

      /// <summary>
      /// Parameterless check defaults to false; the overload further down is the one each type must
      /// implement.
      /// </summary>
      public virtual bool IsLookupValueProperty()
      {
         return false;
      }

      /// <summary>
      /// Throws unless a derived type overrides it.
      /// </summary>
      public virtual TableAttribute BuildForeignTableAttribute(TableAttribute customFieldsTa, ICustomColumn col)
      {
         throw new NotImplementedException();
      }

      public abstract string DefaultValue { get; }

      public abstract SqlDbType DbType { get; }

      /// <summary>
      /// Converts a .NET value into what is stored in the column; DBColumnValueToImitationType goes
      /// the other way.
      /// </summary>
      public abstract object ImitationTypeToDBColumnValue(object dataValue);

      public abstract object DBColumnValueToImitationType(object dbColumnValue);

      public abstract IEnumerable<ValidationAttribute> DefaultAttributes();

      public abstract void ConfigureObjectPropertyInstance(ObjectPropertyInstance instance);

      public abstract PropertyInstanceBase CreatePropertyInstance(ICustomColumn col,
         CustomFieldForeignEntityEditEventArgs customForeignEntityArgs = null, ICTTCommand editForeignEntityValuesCommand = null);

      public abstract void LoadDefaultFromSettings(IDBSetSettings settings, ICustomColumn item, PropertyInstanceBase propInst, CustomFieldForeignEntityEditEventArgs lk = null);

      public abstract bool IsLookupValueProperty(object modelInstance, ICustomColumn customColumn,
         out LookupPropertyAttribute lookupValueAttribute, out IEnhancedLookup internalValues);

      public abstract object Random(IEnumerable<ICustomColumnValidation> validations);
   }
   
   /// <summary>
   /// Custom fields stored as SQL bit and edited as a check box.
   /// </summary>
   public sealed class CustomTypeStrategyBoolean : CustomTypeStrategy
   {
      private readonly Random _Random = new Random();

      public override object DBColumnValueToImitationType(object dbColumnValue)
      {
         return SQLConvert.ToDotNet(dbColumnValue, DbType, ImitationType);
      }

      public override bool IsForeignEntity
      {
         get { return false; }
      }

      public override Type ImitationType
      {
         get { return typeof(bool); }
      }

      public override ViewType ViewType
      {
         get { return ViewType.CheckBox; }
      }

      public override string DefaultValue
      {
         get { return CustomTypeHelper.GetDefaultValue(SqlDbType.Bit); }
      }

      public override SqlDbType DbType
      {
         get { return SqlDbType.Bit; }
      }


      /// <summary>
      /// Convert.ToBoolean accepts numbers (nonzero is true) and the strings true/false in any
      /// case; a null value gives false and any other string throws FormatException.
      /// </summary>
      public override object ImitationTypeToDBColumnValue(object dataValue)
      {
         if (dataValue is bool)
            return dataValue;
         return Convert.ToBoolean(dataValue);
      }

      public override IEnumerable<ValidationAttribute> DefaultAttributes()
      {
         return new List<ValidationAttribute>();
      }

      public override void ConfigureObjectPropertyInstance(ObjectPropertyInstance instance)
      {
         throw new NotImplementedException();
      }

      public override PropertyInstanceBase CreatePropertyInstance(ICustomColumn col,
         CustomFieldForeignEntityEditEventArgs customForeignEntityArgs = null, ICTTCommand foreignEntityCommand = null)
      {
         // New editors start unchecked, set right after construction.
         var ret = new ObjectPropertyInstance(col.DisplayName, col.PropertyName, col.Description,
            ViewType.CheckBox, 0, col.CustomType.DefaultAttributes(), 3);
         ret.ValueAsObject = false;
         return ret;
      }

      public override void LoadDefaultFromSettings(IDBSetSettings settings, ICustomColumn item,
         PropertyInstanceBase propInst, CustomFieldForeignEntityEditEventArgs lk)
      {
         // The stored default goes through int so both numeric and boolean settings work: 1 or
         // true becomes 1 and maps to true, 0 maps to false. The current value is passed as
         // GetValue's fallback.
         var propValue = settings.GetValue("Default" + item.Name, propInst.ValueAsObject);
         propValue = Convert.ChangeType(propValue, typeof(int));
         propValue = ((int)propValue) != 0;
         propInst.ValueAsObject = propValue;
      }

      public override bool IsLookupValueProperty(object modelInstance,
         ICustomColumn customColumn, out LookupPropertyAttribute lookupValueAttribute,
         out IEnhancedLookup internalValues)
      {
         lookupValueAttribute = null;
         internalValues = null;
         return false;
      }

      public override object Random(IEnumerable<ICustomColumnValidation> validations)
      {
         // Next(0, 2) returns 0 or 1, giving true or false with equal chance.
         var dt = _Random.Next(0, 2) != 0;
         return dt;
      }
   }

   /// <summary>
   /// Custom fields stored as SQL datetime and edited with a date view.
   /// </summary>
   public sealed class CustomTypeStrategyDateTime : CustomTypeStrategy
   {
      private readonly Random _Random = new Random();

      public override bool IsLookupValueProperty(object modelInstance,
         ICustomColumn customColumn, out LookupPropertyAttribute lookupValueAttribute,
         out IEnhancedLookup internalValues)
      {
         lookupValueAttribute = null;
         internalValues = null;
         return false;
      }

      public override void ConfigureObjectPropertyInstance(ObjectPropertyInstance instance)
      {
         throw new NotImplementedException();
      }

      public override PropertyInstanceBase CreatePropertyInstance(ICustomColumn col,
         CustomFieldForeignEntityEditEventArgs customForeignEntityArgs = null, ICTTCommand foreignEntityCommand = null)
      {
         var ret = new DateTimePropertyInstance(col.DisplayName, col.PropertyName, col.Description,
            ViewType.Date, 0, col.CustomType.DefaultAttributes(), 1);
         // Initial editor value of 1 January 1900 is the same date as the DefaultValue literal.
         ret.ValueAsObject = new DateTime(1900, 1, 1);
         return ret;
      }

      public override void LoadDefaultFromSettings(IDBSetSettings settings, ICustomColumn item,
         PropertyInstanceBase propInst, CustomFieldForeignEntityEditEventArgs lk)
      {
         var propValue = settings.GetValue("Default" + item.Name, propInst.ValueAsObject);
         propValue = Convert.ChangeType(propValue, typeof(DateTime));
         propInst.ValueAsObject = propValue;
      }

      public override object DBColumnValueToImitationType(object dbColumnValue)
      {
         return SQLConvert.ToDotNet(dbColumnValue, DbType, ImitationType);
      }

      public override bool IsForeignEntity
      {
         get { return false; }
      }

      public override Type ImitationType
      {
         get { return typeof(DateTime); }
      }

      public override ViewType ViewType
      {
         get { return ViewType.Date; }
      }

      public override string DefaultValue
      {
         get { return "'1/1/1900'"; }
      }

      public override SqlDbType DbType
      {
         get { return SqlDbType.DateTime; }
      }


      public override object ImitationTypeToDBColumnValue(object dataValue)
      {
         if (dataValue is DateTime)
            return dataValue;
         // Non-DateTime input is converted with Convert.ToDateTime, which parses strings by the
         // current culture and turns null into DateTime.MinValue.
         return Convert.ToDateTime(dataValue);
      }

      public override IEnumerable<ValidationAttribute> DefaultAttributes()
      {
         // Range matches the span SQL Server's datetime type can store, so earlier dates are
         // rejected before reaching the column.
         yield return new RangeAttribute(typeof(DateTime), "1/1/1753", "12/31/9999");
      }

      public override object Random(IEnumerable<ICustomColumnValidation> validations)
      {
         // Offsets are applied one unit at a time from now, each Next excluding its upper bound:
         // seconds and minutes -59..58, hours -23..22, days -30..29, months -12..11, years
         // -30..29. Validations are not consulted.
         var dt = DateTime.Now;
         dt = dt.AddSeconds(_Random.Next(-59, 59));
         dt = dt.AddMinutes(_Random.Next(-59, 59));
         dt = dt.AddHours(_Random.Next(-23, 23));
         dt = dt.AddDays(_Random.Next(-30, 30));
         dt = dt.AddMonths(_Random.Next(-12, 12));
         dt = dt.AddYears(_Random.Next(-30, 30));
         return dt;
      }
   }
   
   /// <summary>
   /// Custom fields stored as SQL int and edited with a numeric view whose property instance holds
   /// text.
   /// </summary>
   public sealed class CustomTypeStrategyInteger : CustomTypeStrategy
   {
      private readonly Random _Random = new Random();

      public override bool IsLookupValueProperty(object modelInstance,
         ICustomColumn customColumn, out LookupPropertyAttribute lookupValueAttribute,
         out IEnhancedLookup internalValues)
      {
         lookupValueAttribute = null;
         internalValues = null;
         return false;
      }

      public override object Random(IEnumerable<ICustomColumnValidation> validations)
      {
         // Covers int.MinValue up to int.MaxValue - 1, because Next excludes its upper bound;
         // validations are not consulted.
         return _Random.Next(int.MinValue, int.MaxValue);
      }

      public override void ConfigureObjectPropertyInstance(ObjectPropertyInstance instance)
      {
         throw new NotImplementedException();
      }

      public override PropertyInstanceBase CreatePropertyInstance(ICustomColumn col,
         CustomFieldForeignEntityEditEventArgs customForeignEntityArgs = null, ICTTCommand foreignEntityCommand = null)
      {
         var ret = new StringPropertyInstance(col.DisplayName, col.PropertyName, col.Description,
            ViewType.Numeric, 0, col.CustomType.DefaultAttributes(), 3);
         // The editor holds the number as text, starting at "0".
         ret.ValueAsObject = "0";
         return ret;
      }

      public override void LoadDefaultFromSettings(IDBSetSettings settings, ICustomColumn item,
         PropertyInstanceBase propInst, CustomFieldForeignEntityEditEventArgs lk)
      {
         var propValue = settings.GetValue("Default" + item.Name, propInst.ValueAsObject);
         propInst.ValueAsObject = propValue;
      }

      public override object DBColumnValueToImitationType(object dbColumnValue)
      {
         // Column values come back in string form, in line with the text-valued editor created
         // above; a null value throws here.
         return dbColumnValue.ToString();
      }

      public override bool IsForeignEntity
      {
         get { return false; }
      }

      public override Type ImitationType
      {
         get { return typeof(int); }
      }

      public override ViewType ViewType
      {
         get { return ViewType.Numeric; }
      }

      public override string DefaultValue
      {
         get { return CustomTypeHelper.GetDefaultValue(SqlDbType.Int); }
      }

      public override SqlDbType DbType
      {
         get { return SqlDbType.Int; }
      }


      public override object ImitationTypeToDBColumnValue(object dataValue)
      {
         if (dataValue is int)
            return dataValue;
         // Strings are parsed and must be whole numbers ("12.5" throws FormatException); a double
         // 12.5 rounds to even and gives 12, and null gives 0.
         return Convert.ToInt32(dataValue);
      }

      public override IEnumerable<ValidationAttribute> DefaultAttributes()
      {
         yield return new RangeAttribute(int.MinValue, int.MaxValue);
      }
   }

   /// <summary>
   /// Custom fields stored as SQL varchar, edited as a long note.
   /// </summary>
   public sealed class CustomTypeStrategyLongNote : CustomTypeStrategy
   {
      /// <summary>
      /// Random text draws from these 62 letters and digits.
      /// </summary>
      private const string CHARACTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
      private readonly Random _Random = new Random();

      public override object Random(IEnumerable<ICustomColumnValidation> validations)
      {
         //find and store a stringlength val if one 
         if (validations.Any(val => val.ValidationType.Strategy is StringLengthValidationStrategy))
         {
            var slv = validations.First(val => val.ValidationType.Strategy is StringLengthValidationStrategy);
            var slva = (StringLengthAttribute)slv.ValidationAttribute;


            return RandomString(_Random.Next(1, slva.MaximumLength));
         }

         return RandomString(_Random.Next(1, 50));
      }

      private string RandomString(int stringLength)
      {
         var stringChars = new char[stringLength];

         for (var i = 0; i < stringLength; i++)
         {
            stringChars[i] = CHARACTERS[_Random.Next(CHARACTERS.Length)];
         }

         return new string(stringChars);
      }

      public override bool IsLookupValueProperty(object modelInstance,
         ICustomColumn customColumn, out LookupPropertyAttribute lookupValueAttribute,
         out IEnhancedLookup internalValues)
      {
         lookupValueAttribute = null;
         internalValues = null;
         return false;
      }

      public override void LoadDefaultFromSettings(IDBSetSettings settings, ICustomColumn item,
         PropertyInstanceBase propInst, CustomFieldForeignEntityEditEventArgs lk)
      {
         var propValue = settings.GetValue("Default" + item.Name, propInst.ValueAsObject);
         propInst.ValueAsObject = propValue;
      }

      public override object DBColumnValueToImitationType(object dbColumnValue)
      {
         return SQLConvert.ToDotNet(dbColumnValue, DbType, ImitationType);
      }

      public override bool IsForeignEntity
      {
         get { return false; }
      }

      public override Type ImitationType
      {
         get { return typeof(string); }
      }

      public override ViewType ViewType
      {
         get { return ViewType.LongNote; }
      }

      public override string DefaultValue
      {
         // SQL literal for an empty string.
         get { return "''"; }
      }

      public override SqlDbType DbType
      {
         get { return SqlDbType.VarChar; }
      }


      public override object ImitationTypeToDBColumnValue(object dataValue)
      {
         if (dataValue is string)
            return dataValue;
         // Any other value is stored as its ToString text; null throws here.
         return dataValue.ToString();
      }

      public override IEnumerable<ValidationAttribute> DefaultAttributes()
      {
         return new List<ValidationAttribute>();
      }

      public override void ConfigureObjectPropertyInstance(ObjectPropertyInstance instance)
      {
         throw new NotImplementedException();
      }

      public override PropertyInstanceBase CreatePropertyInstance(ICustomColumn col,
         CustomFieldForeignEntityEditEventArgs customForeignEntityArgs = null, ICTTCommand foreignEntityCommand = null)
      {
         var ret = new StringPropertyInstance(col.DisplayName, col.PropertyName, col.Description,
            ViewType.LongNote, 0, col.CustomType.DefaultAttributes(), 3);
         ret.ValueAsObject = "";
         return ret;
      }
   }

   /// <summary>
   /// Base for custom types whose value refers to another entity; it adds no members, so derived
   /// types must implement every abstract member of CustomTypeStrategy.
   /// </summary>
   public abstract class CustomTypeStrategyForeignEntity : CustomTypeStrategy
   {
   }
}
