using System;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Settings an entity type gives its table: ReadDataOnly keeps storage from writing it and
	/// SkipSchemaChanges keeps schema updates away from it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class TableInitializationAttribute : Attribute
	{
		public bool ReadDataOnly { get; set; }
		public bool SkipSchemaChanges { get; set; }
	}

	/// <summary>
	/// The stored records of one entity type.
	/// </summary>
	public interface IDBSet
	{
		IEntityDBInitializer EntityInitializer { get; }
		IDBConnectionProvider ConnectionProvider { get; }
		IStorageContext DBContext { get; }
	}

	/// <summary>
	/// A set as storage itself uses it.
	/// </summary>
	public interface IDBSetInternal : IDBSet
	{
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
		string PropertyName { get; set; }
		SqlDbType DbType { get; }
		ColumnAttribute Attribute { get; }
		bool IsNew { get; set; }
		bool IsUpdated { get; set; }
		bool IsDeleted { get; set; }
	}
}
