using System.Collections.Generic;
using System.IO;
using Xunit;
using datenzugriff;

namespace Tests.Parcoursplaner
{
    public class DatenzugriffTests
    {
        [Fact]
        public void CreatesWritesAndReadsACourseTable()
        {
            // The access layer lower-cases its connection string, so the file's path is lower case.
            string file = Path.Combine(Path.GetTempPath(), "parcours_test_" + System.Guid.NewGuid().ToString("N") + ".db");
            string conn = "Data Source=" + file;
            try
            {
                // SQLite creates the database file on first open; the table must exist before the
                // insert.
                datenzugriff_sqlite.execute_nonquery(conn, "CREATE TABLE parcours (id INTEGER PRIMARY KEY, name TEXT)");
                // The values go in as raw SQL text, so the string needs its single quotes. One row
                // is affected.
                Assert.Equal(1, datenzugriff_sqlite.ds_einfuegen(conn, "parcours", "id, name", "1, 'Waldlauf'"));

                var table = datenzugriff_sqlite.tabelle(conn, "parcours", new List<string> { "id", "name" }, "id = 1");

                Assert.Single(table.Rows);
                Assert.Equal("Waldlauf", table.Rows[0]["name"]);
            }
            finally
            {
                // Deleted in finally, so a failed assertion leaves no database behind.
                File.Delete(file);
            }
        }

        [Fact]
        public void BackslashesAreStoredAsGiven()
        {
            string file = Path.Combine(Path.GetTempPath(), "parcours_test_" + System.Guid.NewGuid().ToString("N") + ".db");
            string conn = "Data Source=" + file;
            try
            {
                datenzugriff_sqlite.execute_nonquery(conn, "CREATE TABLE parcours (id INTEGER PRIMARY KEY, name TEXT)");
                // A verbatim string, so the backslash reaches SQL unchanged. SQLite string
                // literals have no backslash escapes.
                Assert.Equal(1, datenzugriff_sqlite.ds_einfuegen(conn, "parcours", "id, name", @"1, 'Bilder\Oxer.png'"));

                var table = datenzugriff_sqlite.tabelle(conn, "parcours", new List<string> { "id", "name" }, "id = 1");

                Assert.Equal(@"Bilder\Oxer.png", table.Rows[0]["name"]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DataRowIsInserted()
        {
            string file = Path.Combine(Path.GetTempPath(), "parcours_test_" + System.Guid.NewGuid().ToString("N") + ".db");
            string conn = "Data Source=" + file;
            try
            {
                // The table's column names differ from the DataRow's id and name. The row still
                // lands in feld0 and feld1, so it is inserted by position.
                datenzugriff_sqlite.execute_nonquery(conn, "CREATE TABLE parcours (feld0 INTEGER PRIMARY KEY, feld1 TEXT)");
                var zeilen = new System.Data.DataTable();
                zeilen.Columns.Add("id", typeof(int));
                zeilen.Columns.Add("name", typeof(string));
                var zeile = zeilen.Rows.Add(2, "Wassergraben");

                Assert.Equal(1, datenzugriff_sqlite.ds_einfuegen(conn, "parcours", zeile));

                var table = datenzugriff_sqlite.tabelle(conn, "parcours", new List<string> { "feld0", "feld1" }, "feld0 = 2");
                Assert.Equal("Wassergraben", table.Rows[0]["feld1"]);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
