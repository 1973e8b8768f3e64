using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading.Tasks;
using System.Reflection;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Settings an entity type gives its table: ReadDataOnly keeps storage from writing it and
	/// SkipSchemaChanges keeps schema updates away from it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class TableInitializationAttribute : Attribute
	{
		public bool ReadDataOnly { get; set; }
		public bool SkipSchemaChanges { get; set; }
	}

	/// <summary>
	/// The stored records of one entity type.
	/// </summary>
	public interface IDBSet : IDAL
	{
		IEntityDBInitializer EntityInitializer { get; }
		IStorageContext DBContext { get; set; }
		/// <summary>Adds a clause builder that the set's create, read, update and delete queries take in.</summary>
		void AddBuilder(DALUtils.CrudMechanic builder);
		ICustomFieldHelper CustomFieldHelper { get; }
		/// <summary>Keeps the records read last while the set's UseCachedValues is on.</summary>
		IDBSetCache Cache { get; }
		/// <summary>Whether reads are answered from the records read last.</summary>
		bool UseCachedValues { get; set; }
		/// <summary>The number of stored records, all of them or those a WHERE clause keeps.</summary>
		int Count();
		int CountWhere(string whereClause);
		/// <summary>The statement that reads every record; the same without the columns of properties that carry an excluded attribute.</summary>
		string SelectString { get; }
		string SelectStringMinusExcludes(IEnumerable<Type> excludedAttributes);

		/// <summary>Stores a new record and gives its key.</summary>
		int Create(object item, DbTransaction transaction = null);
		int Create(object item, bool identityInsert);
		int Create(DbTransaction transaction, object item);
		int Create(DbTransaction transaction, object item, bool useIdentityInsert);
		void Delete(object item, DbTransaction transaction = null);
		void Update(object item, DbTransaction transaction = null);
		void Update(DbTransaction transaction, object item);
		/// <summary>Reloads the stored values into the record, dropping unsaved changes.</summary>
		void Revert(object item);
		IEnumerable<object> Retrieve();
		object Retrieve(int id, bool populateCollections = true, DbTransaction transaction = null);
		List<object> Retrieve(string whereExpression, List<object> whereArgs, DbTransaction transaction = null);
	}

	/// <summary>
	/// A record that carries custom-field values.
	/// </summary>
	public interface IInstanceDataEntity
	{
		ICustomFieldTableInstance CustomData { get; set; }
		/// <summary>Whether the user may change the custom fields here.</summary>
		bool AllowCustomization { get; set; }
		/// <summary>Raised when a custom-field value changes.</summary>
		event EventHandler CustomFieldDataChanged;
		/// <summary>Raised when the custom fields of the type are added or removed.</summary>
		event EventHandler<CustomFields.CustomFieldsDefinitionChangedEventArgs> CustomFieldsDefinitionChanged;
		/// <summary>Called to edit the values of a lookup custom field.</summary>
		Action<object, CustomFields.CustomFieldForeignEntityEditEventArgs> EditCustomFieldLookup { get; set; }
	}

	/// <summary>
	/// The records a set read last.
	/// </summary>
	public interface IDBSetCache
	{
		/// <summary>Forgets the records, so the next read goes to storage.</summary>
		void Reset();
	}

	/// <summary>
	/// A set as storage itself uses it.
	/// </summary>
	public interface IDBSetInternal : IDBSet
	{

		/// <summary>The foreign records of a junction table, by host key.</summary>
		Dictionary<int, List<object>> InstantiateForeignCollectionEntities(JunctionTableDefinition junction, IRelationshipRecursionShield recursionShield,
			bool digDeeper, DbTransaction transaction = null, int id = -1);

		/// <summary>As above with a new recursion shield.</summary>
		Dictionary<int, List<object>> InstantiateForeignCollectionEntities(JunctionTableDefinition junction, bool digDeeper, DbTransaction transaction, int id = -1);

		/// <summary>The records that match the condition.</summary>
		System.Collections.IEnumerable Where(System.Linq.Expressions.Expression<Predicate<object>> selector, DbTransaction transaction = null);
	}
}

namespace DALRINOR.Common.DB.PCL.CustomFields
{
	using System.Data;

	/// <summary>
	/// A column that a user added to an entity's custom-fields table.
	/// </summary>
	public interface ICustomColumn
	{
		string Name { get; set; }
		string DisplayName { get; set; }
		/// <summary>The text the column is shown by in lists.</summary>
		string DisplayValue { get; }
		string PropertyName { get; set; }
		SqlDbType DbType { get; }
		ColumnAttribute Attribute { get; }
		bool IsNew { get; set; }
		bool IsUpdated { get; set; }
		bool IsDeleted { get; set; }
		string Description { get; set; }
		DateTime CreatedDate { get; set; }
		ICustomType CustomType { get; set; }
		/// <summary>The lookup table of a lookup column.</summary>
		TableAttribute LookupTable { get; }
		/// <summary>A value of the column's type for test data.</summary>
		object RandomValue(ICustomEntityInstance entityInstance);
	}

	/// <summary>
	/// A validation a custom column carries.
	/// </summary>
	public interface ICustomColumnValidation
	{
		ICustomValidationType ValidationType { get; set; }
		System.ComponentModel.DataAnnotations.ValidationAttribute ValidationAttribute { get; }
	}

	/// <summary>
	/// A kind of validation, with the strategy that builds it.
	/// </summary>
	public interface ICustomValidationType
	{
		IValidationTypeStrategy Strategy { get; }
	}

	/// <summary>
	/// Builds the validation attribute of a kind of validation.
	/// </summary>
	public interface IValidationTypeStrategy
	{
	}

	/// <summary>
	/// The kind of a custom column: its SQL type, the .NET type it stands for and its default.
	/// </summary>
	public interface ICustomType : ILookupValue
	{
		string DisplayName { get; set; }
		/// <summary>The key that names the type the same in every database.</summary>
		string Guid { get; }
		/// <summary>The built-in kind of the type; its ID read as a CustomFieldTypes value.</summary>
		CustomFields.CustomFieldTypes Type { get; }
		SqlDbType DbType { get; }
		string DefaultValue { get; }
		/// <summary>The .NET type a value of this kind is given as.</summary>
		Type ImitationType { get; }
		/// <summary>True when the column refers to another entity (a lookup).</summary>
		bool IsForeignEntity { get; }
		IEnumerable<System.ComponentModel.DataAnnotations.ValidationAttribute> DefaultAttributes();
		object ImitationTypeToDBColumnValue(object dataValue);
		TableAttribute BuildForeignTableAttribute(TableAttribute customFieldsTa, ICustomColumn col);
		bool IsLookupValueProperty();
		bool IsLookupValueProperty(object modelInstance, ICustomColumn customColumn,
			out DALRINOR.Common.Extensions.PCL.LookupPropertyAttribute lookupValueAttribute, out IEnhancedLookup internalValues);
		void LoadDefaultFromSettings(IDBSetSettings settings, ICustomColumn item, DALRINOR.Common.PCL.PropertyInstanceBase propInst, CustomFieldForeignEntityEditEventArgs lk = null);
	}

	/// <summary>
	/// Reaches the custom fields of one entity set.
	/// </summary>
	public interface ICustomFieldHelper
	{
		bool HasCustomFields { get; }
		ICustomFieldsDBSet CustomFieldsDBSet { get; set; }
		bool HasCustomField(PropertyInfo property, out ICustomColumn column);
		Task EditCustomFields();
		Task<ICustomColumn> AddCustomField(string seedName, bool noInterface = false);
		Task<ICustomColumn> AddCustomField(ICustomColumn newColumn, bool noInterface = false);
		/// <summary>Tells the users of the set that its columns and definitions changed.</summary>
		void CallCustomFieldUpdateTriggers();
		/// <summary>The set whose custom fields these are.</summary>
		IDBSet HostDBSet { get; }
		/// <summary>Raised inside the transaction that changes the definitions, then after it.</summary>
		event EventHandler<CustomFieldsDefinitionChangingEventArgs> CustomFieldsDefinitionChanging;
		event EventHandler<CustomFieldsDefinitionChangedEventArgs> CustomFieldsDefinitionChanged;
	}

	/// <summary>
	/// The set holding the custom-field values of one entity table.
	/// </summary>
	public interface ICustomFieldsDBSet : IDBSetInternal
	{
		IDBSetInternal HostDBSet { get; set; }
		IEnumerable<ICustomColumn> CustomColumns { get; set; }
		bool DisableInitialize { get; set; }
		void ReInitialize(IEnumerable<ICustomColumn> customColumns);
		void ReInitialize(DbTransaction transaction = null);
		bool DataRowContainsCustomFields(DataRow dr);
		new ICustomFieldTableInstance Retrieve(int id, bool populateCollections = true, DbTransaction transaction = null);
		ICustomFieldTableInstance ToEntity(DataRow dr, bool enforceColumnPropertyPresence);
		ICustomFieldTableInstance Default();
	}

	/// <summary>
	/// The custom-field values of one record.
	/// </summary>
	public interface ICustomFieldTableInstance : IEntityModel
	{
		string Guid { get; set; }
		/// <summary>Whether a custom field value changed since the values were stored.</summary>
		bool IsDirty { get; set; }
		IEnumerable<ICustomColumn> CustomColumns { get; }
		IEnumerable<DALRINOR.Common.PCL.PropertyInstanceBase> CustomFields { get; }
		DALRINOR.Common.PCL.PropertyInstanceBase FieldInstanceForColumn(ICustomColumn custColumn);
		/// <summary>Adds a value named fieldName to the lookup table of the custom column.</summary>
		ICustomLookupValue CreateLookupValue(ICustomColumn propInfoCustomColumn, string fieldName);
		/// <summary>Adds a custom column to the table (asking the user unless noInterface); null when none was added.</summary>
		Task<ICustomColumn> AddCustomField(string seedName, bool noInterface = false);
		/// <summary>Lets the user edit the table's custom columns.</summary>
		Task EditCustomFields();
		/// <summary>Raised when IsDirty changes.</summary>
		event EventHandler DirtyStateChanged;
	}
}
