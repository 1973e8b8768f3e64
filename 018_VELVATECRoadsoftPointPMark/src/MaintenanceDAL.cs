/*
 * Stores and reads maintenance records of point markings in dbo.PMARK_Maintenance through
 * VELVATEC.Common.DB.DALUtils.Inline, using the ConnectionProvider from DALBase. Queries take
 * their parameters as alternating name and value arguments. LoadActivities builds Maintenance
 * objects from the rows returned by GetMaintenanceList, in that query's order.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using System;
using System.Collections.ObjectModel;
using System.Data;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.PointPMark.OM;

namespace VELVATEC.Roadsoft.PointPMark
{
    public class MaintenanceDAL : DALBase, IMaintenanceDAL
    {
        public MaintenanceDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        /// <summary>
        /// Only the ID of the passed object is used.
        /// </summary>
        public void Delete(VELVATEC.Roadsoft.PointPMark.OM.Maintenance maintenance)
        {
            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, true,
                "DELETE FROM dbo.PMARK_Maintenance WHERE ID = @ID ",
                "@ID", maintenance.ID);
        }

        public System.Data.DataTable GetMaintenance(int id)
        {
            return DALUtils.Inline.GetDataTable(ConnectionProvider, true, "SELECT * FROM dbo.PMARK_Maintenance m WHERE m.ID = @ID",
                    "@ID", id);
        }

        public System.Data.DataTable GetMaintenanceList(int pmarkID)
        {
            // Newest work first, so LoadActivities yields records in descending WorkDate order.
            return DALUtils.Inline.GetDataTable(ConnectionProvider, true, "SELECT * FROM dbo.PMARK_Maintenance m WHERE m.PMarkID=@PMarkID ORDER BY WorkDate DESC",
                    "@PMarkID", pmarkID);
        }

        /// <summary>
        /// Saving updates the row with this ID, or inserts a new one when no such row exists; an
        /// inserted row gets a new ID when the table generates it and not maint.ID.
        /// </summary>
        public void Save(VELVATEC.Roadsoft.PointPMark.OM.Maintenance maint)
        {
            string sql = @"UPDATE dbo.PMARK_Maintenance SET PMarkID = @PMarkID, WorkDate = @WorkDate, WorkType = @WorkType, Crew = @Crew, Memo = @Memo WHERE ID = @ID;
                        IF @@ROWCOUNT = 0
                        INSERT INTO dbo.PMARK_Maintenance (PMarkID, WorkDate, WorkType, Crew, Memo)
                        VALUES (@PMarkID, @WorkDate, @WorkType, @Crew, @Memo)";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, true, sql,
                "@ID", maint.ID,
                "@PMarkID", maint.PMarkID,
                "@WorkDate", maint.WorkDate,
                "@Crew", maint.Crew,
                "@WorkType", maint.WorkType.ID,
                "@Memo", maint.Memo);
        }

        #region IAssetActivityDAL<Maintenance> Members

        /// <summary>
        /// ID and WorkDate are cast directly, so a NULL in either column throws
        /// InvalidCastException. A NULL Crew or Memo becomes an empty string through
        /// DBNull.ToString.
        /// </summary>
        public ObservableCollection<VELVATEC.Roadsoft.PointPMark.OM.Maintenance> LoadActivities(int assetID)
        {
            DataTable dt = GetMaintenanceList(assetID);
            ObservableCollection<VELVATEC.Roadsoft.PointPMark.OM.Maintenance> retVal = new ObservableCollection<VELVATEC.Roadsoft.PointPMark.OM.Maintenance>();

            foreach (DataRow row in dt.Rows)
            {
                int id = (int)row["ID"];
                DateTime workDate = (DateTime)row["WorkDate"];
                string crew = row["Crew"].ToString();

                byte workTypeByte;
                // If the text isn't a valid byte, for example empty or "300", TryParse leaves
                // workTypeByte at 0 and the lookup runs with ID 0.
                byte.TryParse(row["WorkType"].ToString(), out workTypeByte);

                VELVATEC.Roadsoft.PointPMark.OM.WorkTypeLookupValue workType = VELVATEC.Roadsoft.PointPMark.OM.Lookups.WorkTypeLookup.GetByID((int)workTypeByte);

                string memo = row["Memo"].ToString();
                bool isNew = false;
                // isNew stays false unless the row set has an IsNew column; a NULL in that column
                // would fail the bool cast.
                if (row.Table.Columns.Contains("IsNew"))
                {
                    isNew = (bool)row["IsNew"];
                }

                retVal.Add(new VELVATEC.Roadsoft.PointPMark.OM.Maintenance(id, assetID, workDate, crew, workType, memo, isNew));
            }

            return retVal;
        }

        /// <summary>
        /// subAssetID is not used; the result is the same as the single-argument overload.
        /// </summary>
        public ObservableCollection<VELVATEC.Roadsoft.PointPMark.OM.Maintenance> LoadActivities(int assetID, int subAssetID)
        {
            return LoadActivities(assetID);
        }

        #endregion

        #region IAssetActivityDAL<Maintenance> Members


        public void Create(VELVATEC.Roadsoft.PointPMark.OM.Maintenance maintenance)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
