using System.Data;
using System.IO;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.SQLite;
using Xunit;

namespace Tests.EntityStorage
{
	public class SQLiteDialectTests
	{
		// The data-collector database's dialect: its scripts run on a real SQLite file, a table being named
		// [schema.name]; a table, and a column added later, are found; records stored through entity storage
		// get their keys in turn.
		[Fact]
		public void SQLiteDialectScriptsRunOnADataCollectorDatabase()
		{
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ldcdb");
			try
			{
				var db = new SQLiteConnectionInfo(file);
				ISQLLanguageService sql = db.LanguageService;
				Assert.Same(sql, SQLLanguageService.GetImplementation(SqlImplementation.Sqlite));

				EntityDBInitializer init = EntityDBInitializer.GetOrCreate(typeof(TestOrderLine), SQLiteLanguageService.Current);
				init.EnsureInitialized();
				TableAttribute table = init.Table;
				var quantity = new ColumnAttribute("Quantity", SqlDbType.Int);

				Assert.Equal(0L, Inline.GetScalar(db, sql.TableExists(table)));
				Inline.ExecuteNonQuery(db, init.CreateSqlScript);
				Assert.Equal(1L, Inline.GetScalar(db, sql.TableExists(table)));
				Assert.Equal(1L, Inline.GetScalar(db, sql.IsColumnNotPresent(table, quantity)));
				Inline.ExecuteNonQuery(db, sql.CreateAlterTableAddColumn(table, quantity, 1, false));
				Assert.Equal(1L, Inline.GetScalar(db, sql.IsColumnPresent(table, quantity)));

				// Records go in through entity storage, which numbers them in the statement for SQLite.
				EntityStorageManager.Initialize(new CustomFieldDBContext(db, SQLiteLanguageService.Current));
				var lines = new DBSet<TestOrderLine>(db, SQLiteLanguageService.Current);
				lines.Create(new TestOrderLine { TestOrderID = 3, Item = "bolt" });
				var nut = new TestOrderLine { TestOrderID = 3, Item = "nut" };
				lines.Create(nut);
				Assert.Equal(2, nut.ID);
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
