/*
 * Stores the individual distress entries of a URCI sample, each identified by its own ID together
 * with the owning SampleID. Reads return DataTables from stored procedures, saves go through a
 * stored procedure, and deletion uses inline SQL.
 */
using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road {
    /// <summary>
    /// Data access layer for URCI Sample Data
    /// </summary>
	public class URCISampleDataDAL : DALBase, IURCISampleDataDAL {

        #region * * * Constructors * * *

        /// <summary>
        /// Create a new URCISampleDataDAL object.
        /// </summary>
        /// <param name="connectionProvider">The connection provider to use for all database calls.</param>
        public URCISampleDataDAL( IDBConnectionProvider connectionProvider )
            : base( connectionProvider ) {
            // Nothing to do here.
        }

        #endregion

        #region * * * IURCISampleDataDAL Methods * * *


		public void Delete(URCISampleData sampleData) {

            // Both ID and SampleID must match, so an entry whose SampleID differs from the one on
            // the passed object is left untouched.
            string sql = "DELETE FROM URCI_SampleData WHERE SampleID=@SampleID AND ID=@ID ";

            DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(ConnectionProvider,sql,
								 "@SampleID", sampleData.SampleID,
								 "@ID", sampleData.ID );
		}

		public DataTable GetURCISampleData(int sampleDataID, int sampleID) {
			return DALRINOR.Common.DB.PCL.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "URCI_GetSampleData", "@ID", sampleDataID, "@SampleID", sampleID);
		}

		public DataTable GetURCISampleDataList(int sampleID) {
			return DALRINOR.Common.DB.PCL.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "URCI_GetSampleDataList", "@SampleID", sampleID);
		}

		public void Save(URCISampleData sampleData) {
			// Severity is sent as its ToString text, not as a numeric value.
			DALRINOR.Common.DB.PCL.DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, true, "URCI_SampleDataSave",
								   "@ID", sampleData.ID,
								   "@SampleID", sampleData.SampleID,
								   "@DeductValue", sampleData.DeductValue,
								   "@Density", sampleData.Density,
								   "@DistressType", sampleData.DistressType,
								   "@Quantity", sampleData.Quantity,
								   "@Severity", sampleData.Severity.ToString());
		}

		#endregion

	}
}
