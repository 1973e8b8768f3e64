using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
	/// <summary>
	/// The counts of a data-collector database (DBStatisticsModel), as the cloud upload sends them along with
	/// the file. The data-collector database's tables are made by LDCUtils.CreateCommonTables and
	/// CreateModuleDBTables, whose schema no file holds, so which tables and columns the counts are read
	/// from is not known: building one raises NotSupportedException.
	/// </summary>
	public class DBStatisticsViewModel
	{
		public DBStatisticsViewModel(IDBConnectionProvider connectionInfo)
		{
			throw new NotSupportedException("DBStatisticsViewModel is lost: the schema of the data-collector database (LDCUtils.CreateCommonTables, CreateModuleDBTables) is in no file, so which tables its counts are read from is not known.");
		}

		public DBStatisticsModel Stats { get; } = new DBStatisticsModel();
	}
}
