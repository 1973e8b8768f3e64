using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace DALRINOR.Entity.Storage.TSQL
{
	/// <summary>
	/// The release of a SQL Server; the description is the name a user knows it by.
	/// </summary>
	public enum SqlServerVersion
	{
		[Description("Undetermined")]
		Undetermined = 0,
		[Description("SQL 2000")]
		SQL2000,
		[Description("SQL 2005")]
		SQL2005,
		[Description("SQL 2008")]
		SQL2008,
		[Description("SQL 2008 R2")]
		SQL2008R2,
		[Description("SQL 2012")]
		SQL2012,
		[Description("SQL 2014")]
		SQL2014,
		[Description("SQL 2016")]
		SQL2016,
		[Description("SQL 2017")]
		SQL2017,
		[Description("SQL 2019")]
		SQL2019,
		[Description("SQL 2022")]
		SQL2022,
	}

	/// <summary>
	/// Facts about the server of a login.
	/// </summary>
	public static class SMO
	{
		/// <summary>
		/// Connects with the given login and names the release of its server from the version the
		/// server reports; Undetermined for a version it does not know. Throws when the server
		/// cannot be reached.
		/// </summary>
		public static SqlServerVersion GetServerVersion(SqlServerConnectionInfo connectionInfo)
		{
			using (SqlConnection connection = new SqlConnection(connectionInfo.ADONETConnectionString))
			{
				connection.Open();
				Version version = new Version(connection.ServerVersion);
				switch (version.Major)
				{
					case 8: return SqlServerVersion.SQL2000;
					case 9: return SqlServerVersion.SQL2005;
					case 10: return version.Minor >= 50 ? SqlServerVersion.SQL2008R2 : SqlServerVersion.SQL2008;
					case 11: return SqlServerVersion.SQL2012;
					case 12: return SqlServerVersion.SQL2014;
					case 13: return SqlServerVersion.SQL2016;
					case 14: return SqlServerVersion.SQL2017;
					case 15: return SqlServerVersion.SQL2019;
					case 16: return SqlServerVersion.SQL2022;
					default: return SqlServerVersion.Undetermined;
				}
			}
		}
	}
}
