namespace VELVATEC.Roadsoft.Culvert
{
    using System.Data;
    using DALRINOR.Common.DB.PCL;
    using VELVATEC.Roadsoft.Culvert.OM.PCL;
    using VELVATEC.Common.DB.DALUtils;

    /// <summary>
    /// Microsoft SQL Server specific CulvertLocation Data Access Layer
    /// </summary>
    public class CulvertLocationDAL : DALBase, ICulvertLocationDAL
    {

        ///<summary>
        /// Construct a CulvertLocationDAL
        ///</summary>
        ///<param name="connectionProvider"></param>
        public CulvertLocationDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        {
        }

        /// <summary>
        /// Delete the culvert location data for the specified CulvertID
        /// </summary>
        /// <param name="culvertID">The CulvertID</param>
        public void Delete(int culvertID)
        {
            // This stored procedure does not have a prefix, unlike most of the other Culvert stored procs
            Procs.ExecuteNonQuery(ConnectionProvider, true, "Culvert_Delete", "@CulvertID", culvertID);
        }

        /// <summary>
        /// Return CulvertLocation data for the specified CulvertID 
        /// </summary>
        /// <param name="culvertID">The CulvertID</param>
        /// <returns>The CulvertLocation data table</returns>
        public DataTable GetCulvertLocation(int culvertID)
        {
            // Like the delete, this procedure name has no schema prefix, so the name is resolved
            // against the connection's default schema.
            return Procs.GetDataTable(ConnectionProvider, true, "Culvert_SelectLocation", "@CulvertID", culvertID);
        }

        /// <summary>
        /// Return CulvertLocation data for the specified PRNo
        /// </summary>
        /// <param name="prno">The PRNo</param>
        /// <returns>Returns the CulvertLocation data table</returns>
        public DataTable GetCulvertLocations(int prno)
        {
            // This stored procedure does not have a prefix
            return Procs.GetDataTable(ConnectionProvider, true, "Culvert_SelectLocationByPRNo", "@PRNo", prno);
        }
    }
}
