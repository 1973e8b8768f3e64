/*
 * Data access for exporting rows to a shapefile: it fetches the export data as a table or a
 * reader, reads the export field list, loads shapes and fields into a named table, and saves the
 * user's field choices.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IExportToShapeFileDAL
    {
        DataTable RetrieveExportToFileDataTable(IEnumerable<DataRow> selectedRows, bool isFiltered, string userFeatureTable, Guid sessionID);
        /// <summary>
        /// The reader runs on a connection the caller passes in and keeps open.
        /// </summary>
        DbDataReader RetrieveExportToFileDataReader(DbConnection connection, IEnumerable<DataRow> selectedRows, bool isFiltered, string userFeatureTable, Guid sessionID);
        DataTable RetrieveExportToFileFields();
        void LoadShapesAndFieldsToShapeFileTable(IEnumerable<DataRow> selectedRows, string loadToTableName, bool selectedCheckboxChecked, Guid sessionID, string userFeatureTable);
        void SavedUserData(DataTable fieldsDT);
    }
}
