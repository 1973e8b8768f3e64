using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Settings kept per entity table, as key and value pairs.
	/// </summary>
	public interface IDBSetSettings
	{
		/// <summary>The stored value of key, or def when there is none.</summary>
		object GetValue(string key, object def);
		void SetValue(string key, object value);
		T GetCustomSetting<T>(string key, T def);
		void SetCustomSetting<T>(string key, T value);
	}

	/// <summary>
	/// The scripts that create and drop one schema.
	/// </summary>
	public class SchemaInitializer
	{
		public SchemaInitializer(TableAttribute table, ISQLLanguageService languageService)
		{
			Schema = table.Schema;
			CreateSqlScript = languageService.EnsureSchemaExists(Schema);
			DropSqlScript = languageService.EnsureSchemaDropped(Schema);
		}

		public string Schema { get; }
		public string CreateSqlScript { get; }
		public string DropSqlScript { get; }
	}

	/// <summary>
	/// Marks a model (or one of its columns) as changed in a version of the database: the table or
	/// column is created or removed when a database older than Version is brought up to date.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
	public class DBContextUpdateAttribute : Attribute
	{
		public enum UpdateType { Create, Remove }

		public DBContextUpdateAttribute(string version, UpdateType type = UpdateType.Create)
		{
			Version = version;
			Type = type;
		}

		public string Version { get; }
		public UpdateType Type { get; }
	}

	/// <summary>
	/// One pending change of a database update: a whole table (PropInfo null) or one column.
	/// </summary>
	public class DBContextUpdate
	{
		public DBContextUpdate(DBContextUpdateAttribute updateAttribute, IEntityDBInitializer initer, PropertyInfo propInfo = null)
		{
			UpdateAttribute = updateAttribute;
			Initer = initer;
			PropInfo = propInfo;
		}

		public DBContextUpdateAttribute UpdateAttribute { get; }
		public IEntityDBInitializer Initer { get; }
		public PropertyInfo PropInfo { get; }
	}

	/// <summary>
	/// The signed-in user, as settings see it.
	/// </summary>
	public interface IUserInfo
	{
		int ID { get; }

		/// <summary>
		/// The session of this sign-in (the key of its row in dbo.UserSessions).
		/// </summary>
		Guid SessionID { get; }
	}

	/// <summary>
	/// A store of records of one type with the basic reads and writes.
	/// </summary>
	public abstract class GenericDAL<T> : DALBase
	{
		protected GenericDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

		public abstract List<T> Retrieve();

		public abstract void Update(T item, System.Data.Common.DbTransaction transaction = null);

		public abstract void Delete(T item, System.Data.Common.DbTransaction transaction = null);
	}

	/// <summary>
	/// SQL literals for the default value of a column type.
	/// </summary>
	public static class CustomTypeHelper
	{
		/// <summary>The SQL default of a column of this type: 0 for numbers and bits, '' for text, 1900-01-01 for dates.</summary>
		public static string GetDefaultValue(SqlDbType type)
		{
			switch (type)
			{
				case SqlDbType.Bit:
				case SqlDbType.TinyInt:
				case SqlDbType.SmallInt:
				case SqlDbType.Int:
				case SqlDbType.BigInt:
				case SqlDbType.Decimal:
				case SqlDbType.Float:
				case SqlDbType.Real:
				case SqlDbType.Money:
				case SqlDbType.SmallMoney:
					return "0";
				case SqlDbType.Date:
				case SqlDbType.DateTime:
				case SqlDbType.DateTime2:
				case SqlDbType.SmallDateTime:
					return "'1900-01-01'";
				case SqlDbType.UniqueIdentifier:
					return "'00000000-0000-0000-0000-000000000000'";
				default:
					return "''";
			}
		}
	}

	/// <summary>
	/// An argument of a database view's column.
	/// </summary>
	public class DBViewArgument
	{
		public DBViewArgument(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; }
		public object Value { get; }
	}

	/// <summary>
	/// An attribute that puts a property into a database view, under DisplayName.
	/// </summary>
	public interface IDBViewInitializerAttribute<T> where T : Attribute
	{
		string DisplayName { get; }
		IEnumerable<DBViewArgument> Arguments { get; }
	}
}
