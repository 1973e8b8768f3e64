using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	public abstract partial class Procs
	{
		/// <summary>Every result of the procedure, run inside the transaction, as the tables of a data set (Table, Table1, ...); args are name/value pairs.</summary>
		public static DataSet GetDataSet(DbTransaction transaction, string procedureName, params object[] args)
		{
			using (DbCommand cmd = Inline.CreateCommand(transaction.Connection, transaction, procedureName, Inline.DefaultTimeout, args, Proc))
			using (DbDataReader reader = cmd.ExecuteReader())
			{
				var set = new DataSet();
				while (!reader.IsClosed)
				{
					var table = new DataTable(set.Tables.Count == 0 ? "Table" : "Table" + set.Tables.Count);
					table.Load(reader);
					set.Tables.Add(table);
				}

				return set;
			}
		}
	}
}
