using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Sign;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using Xunit;

namespace Tests.ModulesThree
{
	public class SignTests
	{
		// The sign defaults are keyed by sign type and MUTCD code: TYPE_99 (no type) and a missing
		// code reach the procedure as nulls, any other type as its byte and a code as its text.
		[Fact]
		public void SignDefaultsWithoutTypeOrCodeAreReadByNulls()
		{
			var provider = new RecordingProvider();
			var dal = new SignDefaultDAL(provider);
#pragma warning disable CS0618
			dal.GetSignDefault(SignType.TYPE_99, null);
#pragma warning restore CS0618
			dal.GetSignDefault(SignType.UserDefined, new MUTCD("R1-1", "Stop"));

			// Every command is recorded as it is made, so [0] and [1] are the two calls in order.
			// Both use the same procedure.
			Assert.Equal("SIGN_GetSignDefaults", provider.Commands[0].CommandText);
			Assert.Equal(DBNull.Value, provider.Commands[0].Parameters["@SignType"].Value);
			Assert.Equal(DBNull.Value, provider.Commands[0].Parameters["@MUTCD"].Value);
			// The type is boxed as a byte, so it must be compared as a byte, not as the enum or an
			// int.
			Assert.Equal((byte)SignType.UserDefined, provider.Commands[1].Parameters["@SignType"].Value);
			Assert.Equal("R1-1", provider.Commands[1].Parameters["@MUTCD"].Value);
		}

		// A library image larger than 350 by 350 is shrunk to fit, keeping its shape: 700 by 350
		// becomes 350 by 175.
		[Fact]
		public void LibraryImagesAreShrunkToFitKeepingTheirShape()
		{
			// 350 / 700 = 0.5, and both sides take it: 700 × 0.5 = 350, 350 × 0.5 = 175.
			using (System.Drawing.Image resized = SignLibraryItemWindows.GetResizedImage(new System.Drawing.Bitmap(700, 350)))
			{
				Assert.Equal(new System.Drawing.Size(350, 175), resized.Size);
			}
		}

		/// <summary>A provider whose commands are kept and whose queries answer with no rows.</summary>
		private class RecordingProvider : IDBConnectionProvider
		{
			/// <summary>
			/// Every connection this provider makes adds to this one list.
			/// </summary>
			public List<DbCommand> Commands { get; } = new List<DbCommand>();
			public string ADONETConnectionString => "recorded";
			public string Database => "recorded";
			public SqlImplementation Implementation => SqlImplementation.SqlServer;
			public ISQLLanguageService LanguageService => null;
			public DbConnection CreateConnection() => new RecordingConnection(this);
		}

		/// <summary>
		/// Opens and closes without a server. Transactions are not supported.
		/// </summary>
		private class RecordingConnection : DbConnection
		{
			private readonly RecordingProvider _Provider;
			private ConnectionState _State = ConnectionState.Closed;

			public RecordingConnection(RecordingProvider provider) => _Provider = provider;

			public override string ConnectionString { get; set; } = "recorded";
			public override string Database => "recorded";
			public override string DataSource => "recorded";
			public override string ServerVersion => "0";
			public override ConnectionState State => _State;
			public override void ChangeDatabase(string databaseName) { }
			public override void Close() => _State = ConnectionState.Closed;
			public override void Open() => _State = ConnectionState.Open;
			protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();

			protected override DbCommand CreateDbCommand()
			{
				var command = new RecordingCommand { Connection = this };
				// The command is recorded when it is made, before the caller fills it. The list
				// shows its final text and parameters after the call.
				_Provider.Commands.Add(command);
				return command;
			}
		}

		private class RecordingCommand : DbCommand
		{
			/// <summary>
			/// A SqlCommand is kept only for its parameter collection, so tests can index
			/// parameters by name.
			/// </summary>
			private readonly SqlCommand _Parameters = new SqlCommand();

			public override string CommandText { get; set; }
			public override int CommandTimeout { get; set; }
			public override CommandType CommandType { get; set; }
			public override bool DesignTimeVisible { get; set; }
			public override UpdateRowSource UpdatedRowSource { get; set; }
			protected override DbConnection DbConnection { get; set; }
			protected override DbTransaction DbTransaction { get; set; }
			protected override DbParameterCollection DbParameterCollection => _Parameters.Parameters;

			public override void Cancel() { }
			public override void Prepare() { }
			public override int ExecuteNonQuery() => 0;
			public override object ExecuteScalar() => null;
			/// <summary>
			/// A SqlParameterCollection accepts only SqlParameter, so this must match the
			/// collection above.
			/// </summary>
			protected override DbParameter CreateDbParameter() => new SqlParameter();
			/// <summary>
			/// A reader with no columns and no rows, so every query answers empty.
			/// </summary>
			protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new DataTable().CreateDataReader();
		}
	}
}
