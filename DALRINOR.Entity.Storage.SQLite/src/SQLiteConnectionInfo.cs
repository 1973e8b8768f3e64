using System;
using System.Data.Common;
using System.Data.SQLite;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage.SQLite
{
	/// <summary>
	/// The connection to a SQLite database file, such as the data-collector database that an LDC
	/// export writes.
	/// </summary>
	public class SQLiteConnectionInfo : IDBConnectionProvider
	{
		public SQLiteConnectionInfo(string filePath)
		{
			FilePath = filePath ?? throw new ArgumentNullException(nameof(filePath));
		}

		/// <summary>The path of the database file.</summary>
		public string FilePath { get; }

		/// <summary>The database of a SQLite connection is its file.</summary>
		public string Database => FilePath;

		public SqlImplementation Implementation => SqlImplementation.SQLite;

		/// <summary>The SQLite dialect of entity storage.</summary>
		public ISQLLanguageService LanguageService => SQLiteLanguageService.Current;

		public string ADONETConnectionString =>
			new SQLiteConnectionStringBuilder { DataSource = FilePath, Version = 3 }.ConnectionString;

		public DbConnection CreateConnection() => new SQLiteConnection(ADONETConnectionString);

		public override string ToString() => FilePath;
	}
}
