using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Entity.Storage.TSQL;
using Xunit;

namespace Tests.EntityStorage
{
	public class SqlHelperTests
	{
		[Fact]
		public void OlderProcsNameRunsTheProcedureWithItsParameters()
		{
			var provider = new RecordingProvider();

			// The arguments after the procedure name are name/value pairs. "@Empty" is given null.
			VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(provider, "dbo.FW_DeleteShapeTables", "@ShapeTableName", "Roads", "@Empty", null);

			var command = provider.Commands.Single();
			Assert.Equal(CommandType.StoredProcedure, command.CommandType);
			Assert.Equal("dbo.FW_DeleteShapeTables", command.CommandText);
			Assert.Equal("Roads", command.Parameters["@ShapeTableName"].Value);
			// A null value is sent as DBNull.Value.
			Assert.Equal(System.DBNull.Value, command.Parameters["@Empty"].Value);
		}

		[Fact]
		public void ConnectionStringUsesTheLoginOrWindowsAuthentication()
		{
			var info = new SqlDBConnectionInfo("srv", "Roadsoft", "rsuser", "pw");
			var login = new SqlConnectionStringBuilder(info.ADONETConnectionString);
			Assert.Equal("rsuser", login.UserID);
			Assert.False(login.IntegratedSecurity);

			string changed = null;
			info.PropertyChanged += (s, e) => changed = e.PropertyName;
			// Switching this on must raise PropertyChanged with this name. The rebuilt string uses
			// integrated security and has no user ID.
			info.UseWindowsAuthentication = true;
			var windows = new SqlConnectionStringBuilder(info.ADONETConnectionString);
			Assert.Equal("UseWindowsAuthentication", changed);
			Assert.True(windows.IntegratedSecurity);
			Assert.Equal("", windows.UserID);
			// The DTC-safe string has Enlist off.
			Assert.False(new SqlConnectionStringBuilder(info.ADONETDTCSafeConnectionString).Enlist);
		}
	}
}
