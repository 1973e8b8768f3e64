/*
 * Wraps four stored procedures that list, select, upsert and delete the maintenance records of a
 * culvert. Each call uses the connection provider held by DALBase. Results come back as raw
 * DataTables, and Save reduces its lookup-valued properties to their IDs before sending them.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;

using VELVATEC.Common.DB.DALUtils;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;

using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Maintenance data access layer
    /// </summary>
    public class MaintenanceDAL : DALBase, IMaintenanceDAL
    {
        #region Constructor        
        public MaintenanceDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }
        #endregion Constructor      

        #region IMaintenanceDAL Members
        /// <summary>
        /// The record to delete is identified by both its own ID and its culvert's ID.
        /// </summary>
        public void Delete(Maintenance maintenance)
        {
            DAL.Procs.ExecuteNonQuery(this.ConnectionProvider, true, "CulvertMaintenance_Delete",
                "@ID", maintenance.ID,
                "@CulvertID", maintenance.CulvertID);
        }
        public DataTable GetMaintenanceItems(int culvertID)
        {
            return DAL.Procs.GetDataTable(this.ConnectionProvider, true, "CulvertMaintenance_List",
                "@ID", culvertID);
        }
        /// <summary>
        /// The result holds the maintenance row matching both IDs. An empty table means the pair
        /// does not match.
        /// </summary>
        public DataTable GetMaintenanceItem(int culvertID, int maintID)
        {
            return DAL.Procs.GetDataTable(this.ConnectionProvider, true, "CulvertMaintenance_Select",
                "@CulvertID", culvertID, "@MaintID", maintID);
        }  
        /// <summary>
        /// Activity, ActivityType and Authorization are each cast to LookupValue, and only their ID
        /// is sent. Each must therefore be a non-null LookupValue: any other type throws
        /// InvalidCastException, and a null value throws when its ID is read.
        /// </summary>
        public void Save(Maintenance maintenance)
        {
            DAL.Procs.ExecuteNonQuery(this.ConnectionProvider, true, "CulvertMaintenance_Upsert",
                "@CulvertID", maintenance.CulvertID,
                "@MaintID", maintenance.ID,
                "@MaintDate", maintenance.Date, 
                "@Activity", ((DALRINOR.Common.DB.PCL.LookupValue)maintenance.Activity).ID, 
                "@ActType", ((DALRINOR.Common.DB.PCL.LookupValue)maintenance.ActivityType).ID,
                "@Authorizat", ((DALRINOR.Common.DB.PCL.LookupValue)maintenance.Authorization).ID, 
                "@Memo", maintenance.Memo);
        }
        #endregion IMaintenanceDAL Members

        #region IAssetActivityDAL Members
        public ObservableCollection<Maintenance> LoadActivities(int assetID)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<Maintenance> LoadActivities(int assetID, int subAssetID)
        {
            throw new NotImplementedException();
        }

        public int Create(Maintenance maint)
        {
            throw new NotImplementedException();
        }
        #endregion IAssetActivityDAL Members
    }
}
