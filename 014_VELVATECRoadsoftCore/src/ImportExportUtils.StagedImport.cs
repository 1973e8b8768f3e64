using System.Collections.Generic;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace VELVATEC.Roadsoft.Core
{
    public static partial class ImportExportUtils
    {
        /// <summary>
        /// The temp table that a table of an export is staged in before its data type is imported (see
        /// MakeTempImportTempTableName); the import of a data-collector (LDC) database stages its tables there too.
        /// </summary>
        internal static string StagedImportTableName(string tableName) => MakeTempImportTempTableName(tableName);

        /// <summary>
        /// Imports the tables of a data type that are staged in their temp tables, as a Roadsoft import does;
        /// the data-collector (LDC) import has no view manager, no export contents and no documents folder.
        /// </summary>
        internal static void ImportStagedData(SqlTransaction trans, bool jurisdictionMatch, string dataType, out List<ICustomFieldHelper> dbSetsToRefresh) =>
            ImportData(null, trans, jurisdictionMatch, null, dataType, false, out dbSetsToRefresh);
    }
}
