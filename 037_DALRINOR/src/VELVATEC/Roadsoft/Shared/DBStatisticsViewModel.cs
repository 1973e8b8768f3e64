using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
	/// <summary>
	/// The counts of a data-collector database (DBStatisticsModel), as the cloud upload sends them along with
	/// the file. Which tables and columns the counts are read from is lost: building one raises
	/// NotSupportedException.
	/// </summary>
	public class DBStatisticsViewModel
	{
		public DBStatisticsViewModel(IDBConnectionProvider connectionInfo)
		{
			throw new NotSupportedException("DBStatisticsViewModel is lost: which tables of the data-collector database its counts are read from is not known.");
		}

		public DBStatisticsModel Stats { get; } = new DBStatisticsModel();
	}
}
