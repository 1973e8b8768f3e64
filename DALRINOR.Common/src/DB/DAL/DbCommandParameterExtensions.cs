using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// Parameters of the commands that a data adapter runs for each changed row.
	/// </summary>
	public static class DbCommandParameterExtensions
	{
		/// <summary>
		/// Adds a parameter named name of the given type and size (0: taken from the value) whose
		/// value the data adapter takes from the row's column sourceColumn.
		/// </summary>
		public static DbParameter AddParameter(this DbCommand command, string name, DbType type, int size, string sourceColumn)
		{
			DbParameter parameter = command.AddParameter(name, type);
			if (size != 0)
			{
				parameter.Size = size;
			}
			parameter.SourceColumn = sourceColumn;
			return parameter;
		}
	}
}
