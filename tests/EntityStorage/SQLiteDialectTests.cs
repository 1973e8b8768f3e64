using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.SQLite;
using Xunit;

namespace Tests.EntityStorage
{
	public class SQLiteDialectTests
	{
		// The data-collector database's dialect: its scripts run on a real SQLite file, a table being named
		// [schema.name], its identity key numbered by SQLite; a table, and a column added later, are found.
		[Fact]
		public void SQLiteDialectScriptsRunOnADataCollectorDatabase()
		{
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ldcdb");
			try
			{
				var db = new SQLiteConnectionInfo(file);
				ISQLLanguageService sql = db.LanguageService;
				Assert.Same(sql, SQLLanguageService.GetImplementation(SqlImplementation.Sqlite));

				var table = new TableAttribute("TestOrderLine");
				PropertyInfo id = typeof(TestOrderLine).GetProperty("ID");
				PropertyInfo item = typeof(TestOrderLine).GetProperty("Item");
				var columns = new Dictionary<PropertyInfo, ColumnAttribute>
				{
					{ id, id.GetCustomAttribute<ColumnAttribute>() },
					{ item, item.GetCustomAttribute<ColumnAttribute>() }
				};
				var quantity = new ColumnAttribute("Quantity", SqlDbType.Int);

				Assert.Equal(0L, Inline.GetScalar(db, sql.TableExists(table)));
				Inline.ExecuteNonQuery(db, sql.CreateTable(table, columns, new KeyValuePair<PropertyInfo, ColumnAttribute>(id, columns[id]), null, false));
				Assert.Equal(1L, Inline.GetScalar(db, sql.TableExists(table)));
				Assert.Equal(1L, Inline.GetScalar(db, sql.IsColumnNotPresent(table, quantity)));
				Inline.ExecuteNonQuery(db, sql.CreateAlterTableAddColumn(table, quantity, 1, false));
				Assert.Equal(1L, Inline.GetScalar(db, sql.IsColumnPresent(table, quantity)));

				Inline.ExecuteNonQuery(db, "INSERT INTO " + sql.TableKey(table) + " ([Item]) VALUES (@Item)", "@Item", "bolt");
				Inline.ExecuteNonQuery(db, "INSERT INTO " + sql.TableKey(table) + " ([Item]) VALUES (@Item)", "@Item", "nut");
				DataTable rows = Inline.GetDataTable(db, "SELECT [ID], [Quantity] FROM [dbo.TestOrderLine] WHERE [Item]=@Item", "@Item", "nut");
				Assert.Equal(2L, rows.Rows[0]["ID"]);
				Assert.Equal(1L, rows.Rows[0]["Quantity"]);
			}
			finally
			{
				System.Data.SQLite.SQLiteConnection.ClearAllPools();
				File.Delete(file);
			}
		}
	}
}
