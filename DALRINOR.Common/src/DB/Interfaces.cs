using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// The database engine a connection provider talks to. Some callers spell SQLite and SQL
	/// Server differently; those spellings share a value.
	/// </summary>
	public enum SqlImplementation
	{
		Unknown = 0,
		None = Unknown,
		Invalid = Unknown,
		SqlServer = 1,
		TSQL = SqlServer,
		MSSQL = SqlServer,
		Default = SqlServer,
		SQLite = 2,
		Sqlite = SQLite,
		GLOBALSELECTION = 3
	}

	/// <summary>
	/// Hands out connections to one database together with the SQL dialect that database speaks.
	/// </summary>
	public interface IDBConnectionProvider
	{
		/// <summary>The ADO.NET connection string of the database.</summary>
		string ADONETConnectionString { get; }

		/// <summary>The database name within the server.</summary>
		string Database { get; }

		SqlImplementation Implementation { get; }

		/// <summary>The dialect's language service.</summary>
		ISQLLanguageService LanguageService { get; }

		/// <summary>Creates a new, not yet opened, connection.</summary>
		DbConnection CreateConnection();
	}

	/// <summary>
	/// A model that a list shows by one text.
	/// </summary>
	public interface IDisplayModel
	{
		string DisplayValue { get; }
	}

	/// <summary>
	/// A record with an integer key.
	/// </summary>
	public interface IEntityModel
	{
		int ID { get; set; }
		/// <summary>True once the record was loaded from or written to storage.</summary>
		bool IsDatabaseStateInitialized { get; }
		/// <summary>Marks the record as loaded from storage.</summary>
		void DatabaseStateInitialized();
	}

	/// <summary>
	/// A record that knows the set and context it is stored through.
	/// </summary>
	public interface IDatabaseEntity : IEntityModel, IDisposable, System.ComponentModel.INotifyPropertyChanged
	{
		string Guid { get; set; }
		IDBSet DBSet { get; set; }
		IStorageContext StorageContext { get; }
		bool IsDirty { get; }
		bool ShowNonEditWindowFeatures { get; set; }
		string DisplayValue { get; }
		event EventHandler Saved;
		void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet);
		void InitializeStorageContext(IDBSet dbSet);
		void InitializeStorageContext(IStorageContext storageContext);
		void InitializeStorageContext(IStorageContext storageContext, TableAttribute table);
		void Save();
		void Save(DbTransaction transaction);
		void Delete();
		void Undo();
	}

	/// <summary>
	/// A group of sets that share one connection.
	/// </summary>
	public interface IStorageContext
	{
		IDBConnectionProvider ConnectionProvider { get; }
		IEnumerable<IDBSet> DBSets { get; }
		IDBSet GetDBSet(Type t);
		IDBSet GetDBSet(IEntityDBInitializer init);
		IDBSet GetDBSet(TableAttribute table);
		IDBSetInternal GetDBSetInternal(Type t, IEntityDBInitializer init);
		bool Exists();
		/// <summary>Adds a set built at run time to the sets of the context.</summary>
		void AddDynamicDBSet(IDBSet dbSet);
	}
}
