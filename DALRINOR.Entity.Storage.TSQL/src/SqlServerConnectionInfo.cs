using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Threading;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.View.Core;

namespace DALRINOR.Entity.Storage.TSQL
{
	/// <summary>
	/// The login to a SQL Server database: server, database and a user with password, or Windows
	/// authentication. Changing a value raises PropertyChanged, so a program can keep its settings
	/// in step.
	/// </summary>
	public class SqlServerConnectionInfo : IDBConnectionProvider, INotifyPropertyChanged
	{
		private string _Server = string.Empty;
		private string _Database = string.Empty;
		private string _Username = string.Empty;
		private string _Password = string.Empty;
		private bool _UseWindowsAuthentication;

		public SqlServerConnectionInfo() { }

		public SqlServerConnectionInfo(string server, string database, string username, string password)
		{
			_Server = server ?? string.Empty;
			_Database = database ?? string.Empty;
			_Username = username ?? string.Empty;
			_Password = password ?? string.Empty;
		}

		/// <summary>The login to a server as a whole (no database chosen yet).</summary>
		public SqlServerConnectionInfo(string server)
			: this(server, string.Empty, string.Empty, string.Empty) { }

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Takes the user, password and authentication of another login; server and database stay.</summary>
		public void CopyCredentials(SqlServerConnectionInfo other)
		{
			Username = other.Username;
			Password = other.Password;
			UseWindowsAuthentication = other.UseWindowsAuthentication;
		}

		public string Server { get => _Server; set => Set(ref _Server, value); }
		public string Database { get => _Database; set => Set(ref _Database, value); }
		public string Username { get => _Username; set => Set(ref _Username, value); }
		public string Password { get => _Password; set => Set(ref _Password, value); }
		public bool UseWindowsAuthentication { get => _UseWindowsAuthentication; set => Set(ref _UseWindowsAuthentication, value); }

		/// <summary>Whether a connection may keep several result sets open at once (MARS).</summary>
		public bool MultipleActiveResultSets { get => _MultipleActiveResultSets; set => Set(ref _MultipleActiveResultSets, value); }

		private bool _MultipleActiveResultSets;

		public SqlImplementation Implementation => SqlImplementation.SqlServer;

		public ISQLLanguageService LanguageService => TsqlLanguageService.Current;

		public string ADONETConnectionString => Builder().ConnectionString;

		/// <summary>The connection string with enlisting in an ambient transaction switched off, so a connection is never promoted to a distributed transaction.</summary>
		public string ADONETDTCSafeConnectionString
		{
			get
			{
				var builder = Builder();
				builder.Enlist = false;
				return builder.ConnectionString;
			}
		}

		private SqlConnectionStringBuilder Builder()
		{
			var builder = new SqlConnectionStringBuilder { DataSource = Server, InitialCatalog = Database, MultipleActiveResultSets = MultipleActiveResultSets };
			if (UseWindowsAuthentication)
			{
				builder.IntegratedSecurity = true;
			}
			else
			{
				builder.UserID = Username;
				builder.Password = Password;
			}

			return builder;
		}

		public DbConnection CreateConnection() => new SqlConnection(ADONETConnectionString);

		public DbDataAdapter CreateDataAdapter() => new SqlDataAdapter();

		/// <summary>An adapter that fills from the given select command.</summary>
		public DbDataAdapter CreateDataAdapter(DbCommand selectCommand) => new SqlDataAdapter((SqlCommand)selectCommand);

		/// <summary>Whether a connection can be opened with these values.</summary>
		public bool TestConnection()
		{
			try
			{
				using (var connection = CreateConnection())
				{
					connection.Open();
					return true;
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Connection test failed: " + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Asks the user (through UIHelper.CredentialHelper) for an administrator login to the
		/// server; null when the user cancels or no credential prompt is registered.
		/// </summary>
		public static SqlServerConnectionInfo GetAdminCredentials(string server, SynchronizationContext context, bool tryVELVATECPasswords)
		{
			string username = "sa";
			string password = string.Empty;
			var helper = UIHelper.CredentialHelper;
			if (helper == null || !helper.GetCredentials(ref username, ref password, context,
				"In order to continue, please provide sa or equivalent credentials for connecting to " + server + ".", tryVELVATECPasswords))
			{
				return null;
			}

			return new SqlServerConnectionInfo(server, "master", username, password);
		}

		public override string ToString() => Server + "." + Database;

		public override bool Equals(object obj) =>
			obj is SqlServerConnectionInfo other && other.GetType() == GetType() && other.ADONETConnectionString == ADONETConnectionString;

		public override int GetHashCode() => ADONETConnectionString.GetHashCode();

		private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			if (Equals(field, value))
			{
				return;
			}

			field = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// The login to the program's own database.
	/// </summary>
	public class SqlDBConnectionInfo : SqlServerConnectionInfo
	{
		public SqlDBConnectionInfo() { }

		public SqlDBConnectionInfo(string server, string database, string username, string password)
			: base(server, database, username, password) { }

		/// <summary>The database on the server of the given login, with that login's user and authentication.</summary>
		public SqlDBConnectionInfo(SqlServerConnectionInfo credentials, string database)
			: base(credentials.Server, database, credentials.Username, credentials.Password)
		{
			UseWindowsAuthentication = credentials.UseWindowsAuthentication;
		}
	}
}
