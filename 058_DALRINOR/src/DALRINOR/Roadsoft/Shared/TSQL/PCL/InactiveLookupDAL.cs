/*
 * Edits rows of a code lookup table whose name travels with each value, using its Code, Inactive
 * and Description columns. The table name is bracket-quoted by QuoteTable and spliced into the SQL
 * text, while every value goes in as a parameter.
 */
using System;
using DALRINOR.Common.DB.PCL;
using DALUtils = DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Shared.TSQL.PCL
{
    public class InactiveLookupDAL : DALBase, IInactiveLookupDAL
    {
        public InactiveLookupDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        {
        }

        /// <summary>
        /// Splits on dots, strips outer brackets from each part, doubles any inner ']' and rewraps
        /// it, e.g. "dbo.My]Tab" becomes "[dbo].[My]]Tab]"; null or empty input comes back
        /// unchanged.
        /// </summary>
        private static string QuoteTable(string table)
        {
            if (string.IsNullOrEmpty(table))
                return table;

            string[] parts = table.Split('.');
            for (int p = 0; p < parts.Length; p++)
                parts[p] = "[" + parts[p].Trim('[', ']').Replace("]", "]]") + "]";
            return string.Join(".", parts);
        }

        #region IInactiveLookupDAL

        public void Update(InactiveLookupValue val)
        {
            // T-SQL identifiers cannot be parameters, which is why the table name is interpolated
            // here.
            string sql = $"UPDATE { QuoteTable(val.Table) } SET Inactive=@Inactive, Description=@Description WHERE Code=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, sql,
               "@Inactive", val.Inactive,
               "@Description", val.Description,
               "@ID", val.ID);
        }

        public void Delete(InactiveLookupValue val)
        {
            string sql = $"DELETE FROM { QuoteTable(val.Table) }  WHERE Code=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, sql, "@ID", val.ID);
        }

        /// <summary>
        /// The new code is Max(code)+1, or 1 in an empty table. Two concurrent inserts
        /// can compute the same code.
        /// </summary>
        public int Create(InactiveLookupValue val)
        {
            string table = QuoteTable(val.Table);
            string sql = $@"INSERT INTO { table } 
                             (Code, Inactive, Description) 
                        VALUES((SELECT ISNULL(Max(code), 0) + 1 FROM { table }), @Inactive, @Description); 
                        SELECT Max(code) AS [Code] FROM { table };";

            // The batch inserts and then selects Max(code), and the text of that scalar is parsed
            // as the new code, e.g. existing codes 1 to 4 give 5.
            return int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, sql,
                "@Inactive", val.Inactive,
                "@Description", val.Description).ToString());
        }

        #endregion//IInactiveLookupDAL
    }
}
