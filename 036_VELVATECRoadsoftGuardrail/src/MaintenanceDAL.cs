/*
 * Reads and updates guardrail maintenance records through stored procedures. LoadActivities gets
 * rows from GetMaintenanceList and turns each into a Maintenance whose work type, reason and
 * authorization come from the Lookups tables. It returns them in an ObservableCollection. Save
 * reverses this by reducing each lookup to a byte ID. Delete and Create throw
 * NotSupportedException.
 */
using System;
using System.Data;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.Guardrail
{
    using VELVATEC.Roadsoft.Guardrail.OM;

    public class MaintenanceDAL : DALBase, IMaintenanceDAL
    {
        public MaintenanceDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider) { }

        #region Methods

        public DataTable GetMaintenance(int id, int grailID)
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAILMaintenance_Select", 
                "@ID", id, "@GuardrailID", grailID);
        }

        public DataTable GetMaintenanceList(int grailID)
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAILMaintenance_List",
                "@GuardrailID", grailID);
        }

        public void Save(Maintenance maint)
        {

            // Each lookup ID is turned into text and parsed as a byte: an ID of 12 is sent as 12,
            // but an ID outside 0 to 255, such as 300 or -1, fails to parse and is sent as 0.
            // WorkType, WorkReason and WorkAuth must be non-null for .ID to be read.
            byte type, reason, auth;
            byte.TryParse(maint.WorkType.ID.ToString(), out type);
            byte.TryParse(maint.WorkReason.ID.ToString(), out reason);
            byte.TryParse(maint.WorkAuth.ID.ToString(), out auth);

            Common.DB.DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, true, "GRAILMaintenance_Update",
                "@ID", maint.ID,
                "@GrailID", maint.GuardrailID,
                "@WorkDate", maint.WorkDate,
                "@Crew", maint.Crew,
                "@WorkType", type,
                "@WorkReason", reason,
                "@WorkAuth", auth,
                "@Memo", maint.Memo);
        }

        public System.Collections.ObjectModel.ObservableCollection<Maintenance> LoadActivities(int assetID)
        {
            DataTable dtMaintDetails = GetMaintenanceList(assetID);

            System.Collections.ObjectModel.ObservableCollection<Maintenance> list =
                new System.Collections.ObjectModel.ObservableCollection<Maintenance>();

            foreach (DataRow dr in dtMaintDetails.Rows)
            {
                int id = (int)dr["ID"];
                DateTime workDate = (DateTime)dr["WorkDate"];
                string crew = dr["Crew"].ToString();
                // lk is shared by the three lookups. Each TryParse resets it, to 0 on failure, and
                // the cast to int passes that number to GetByID.
                byte lk;
                byte.TryParse(dr["WorkType"].ToString(), out lk);
                WorkTypeLookupValue workType = Lookups.WorkTypeLookup.GetByID((int)lk);
                byte.TryParse(dr["WorkReason"].ToString(), out lk);
                WorkReasonLookupValue workReason = Lookups.WorkReasonLookup.GetByID((int)lk);
                byte.TryParse(dr["WorkAuth"].ToString(), out lk);
                WorkAuthorizationLookupValue workAuth = Lookups.WorkAuthorizationLookup.GetByID((int)lk);
                string memo = dr["Memo"].ToString();

                // IsNew is optional in the result set; without that column every Maintenance is
                // marked not new.
                bool isNew = false;
                if (dr.Table.Columns.Contains("IsNew"))
                {
                    isNew = (bool)dr["IsNew"];
                }
                list.Add(new Maintenance(id, assetID, workDate, crew, workType, workReason, workAuth, memo, isNew));
            }

            return list;
        }

        /// <summary>
        /// subAssetID is ignored; this returns exactly what LoadActivities(assetID) returns.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Maintenance> LoadActivities(int assetID, int subAssetID)
        {
            return LoadActivities(assetID);
        }

        public void Delete(Maintenance maintenance)
        {
            throw new NotSupportedException();
        }

        public void Create(Maintenance maintenance)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
