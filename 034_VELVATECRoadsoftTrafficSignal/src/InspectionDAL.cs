using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.TrafficSignal.OM;
using System.Data.SqlClient;
using VELVATEC.Common.DB.DALUtils;
using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// Reads and writes signal inspection records, which are grouped by location rather than by
    /// signal.
    /// </summary>
    public class InspectionDAL : DALBase, IInspectionDAL
    {
        #region  ---- Constructors ----

        /// <summary>
        /// The connection provider is held by the base class and used for each stored procedure
        /// call.
        /// </summary>
        public InspectionDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #endregion

        /// <summary>
        /// Looks up a single inspection by its own ID, whatever location it belongs to.
        /// </summary>
        public DataTable GetInspection(int inspectionID)
        {
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_Inspection_Select", "@ID", inspectionID);
        }

        /// <summary>
        /// Lists inspections by location ID, so every signal at one location shares the same
        /// inspection list.
        /// </summary>
        public DataTable GetInspectionList(int locationID)
        {
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_Inspection_List", "@LocationID", locationID);
        }

        /// <summary>
        /// Write the values in the signal Inspection object into the database.
        /// </summary>
        /// <param name="inspection"></param>
        public void Save(Inspection inspection)
        {

            // insert the parameters for the stored procedure.
            object[] SignalParams = new object[]
			{
				"@ID", inspection.ID,
				"@LocationID", inspection.LocationID,
                "@WorkDate", inspection.WorkDate,
                "@Inspectors", inspection.Inspectors,
                "@TestType", inspection.TestType.ID,
                "@TestFailed", inspection.TestFailed,
                "@InspectionMemo", inspection.InspectionMemo
			};

            // add Signal Inspection
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGNAL_Inspection_Update", SignalParams);

        }

        /// <summary>
        /// Deletes the specified signal Inspection record.
        /// </summary>
        /// <param name="id">Inspection ID</param>
        public void Delete(int id)
        {
            // delete Signal Inspection
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGNAL_Inspection_Delete", "@ID", id);
        }

    }
}
