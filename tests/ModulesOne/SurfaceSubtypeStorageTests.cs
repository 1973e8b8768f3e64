using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Road;
using VELVATEC.Roadsoft.Road.OM;
using Xunit;

namespace Tests.ModulesOne
{
	public class SurfaceSubtypeStorageTests
	{
		/// <summary>The scripted database whose procedures set each output parameter to 12.</summary>
		private class OutputDatabase : ScriptedProvider, IDBConnectionProvider
		{
			public new DbConnection CreateConnection() => new OutputConnection(this);
		}

		private class OutputConnection : ScriptedConnection
		{
			private readonly ScriptedProvider _Db;
			public OutputConnection(ScriptedProvider db) : base(db) => _Db = db;
			protected override DbCommand CreateDbCommand() => new OutputCommand(_Db) { Connection = this };
		}

		private class OutputCommand : ScriptedCommand
		{
			public OutputCommand(ScriptedProvider db) : base(db) { }

			public override int ExecuteNonQuery()
			{
				foreach (DbParameter parameter in Parameters)
					if (parameter.Direction == ParameterDirection.Output)
						parameter.Value = (short)12;
				return 1;
			}
		}

		// A new surface subtype takes the code the insert procedure gives it.
		[Fact]
		public void InsertedSubtypeTakesTheProcedureCode()
		{
			var subtype = new SurfaceSubtype { Description = "Chip seal", Abbreviation = "CHP", SurfTypeID = 2 };

			new SurfaceSubtypeDAL(new OutputDatabase()).Insert(subtype);

			Assert.Equal(12, subtype.ID);
		}
	}
}
