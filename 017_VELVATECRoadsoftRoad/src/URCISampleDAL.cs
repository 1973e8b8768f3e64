/*
 * Reads and writes URCI sample records and their links to road segments through the connection
 * provider inherited from DALBase. Sample rows are loaded and saved through stored procedures. The
 * applies-to links, the segment lookup and the deduct-value totals use inline parameterized SQL.
 * InsertSegmentToAppliesTo adds rows to URCI_SampleAppliesTo and DeleteAllSegmentsFromAppliesTo
 * clears them, and GetSegments joins against that table to find matching segments.
 */
using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road {

    /// <summary>
    /// Data access layer for URCI Samples
    /// </summary>
	public class URCISampleDAL : DALBase, IURCISampleDAL {

        #region * * * Constructors * * *

        /// <summary>
        /// Create a new URCISampleDAL object.
        /// </summary>
        /// <param name="connectionProvider">The connection provider to use for all database calls.</param>
        public URCISampleDAL( IDBConnectionProvider connectionProvider )
            : base( connectionProvider ) {
            // Nothing to do here.
        }

        #endregion

        #region * * * IURCISampleDAL Methods * * *


        public void Delete(URCISample sample) {
			throw new NotImplementedException("Delete Code should be added.");
		}

        public void DeleteAllSegmentsFromAppliesTo(int sampleID) {

            // Removes every applies-to link for the sample in one statement, whatever segments
            // they came from.
            string sql = "DELETE FROM URCI_SampleAppliesTo WHERE SampleID=@SampleID";

            DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, sql,
                                 "@SampleID", sampleID);
        }

        public DataTable GetSegments(int sampleID) {
            // A segment matches when it shares the PRNo and either its begin or end milepost
            // equals the sample's, or it lies strictly inside the sample range. For example, with
            // a sample from 1.0 to 3.0, a segment from 1.5 to 2.5 matches, but one from 0.5 to 1.5
            // does not.
            string sql = @"SELECT fea.ID, fea.UID 
              FROM URCI_SampleAppliesTo app 
                  INNER JOIN dbo.ROAD_Segment seg ON app.PRNo=seg.PRNo
                  INNER JOIN RSUser.TTK_RptSeg_FEA fea ON fea.ID=seg.ID
              WHERE app.SampleID=@SampleID
                     AND ((app.Bmp=seg.bmp or app.Emp=seg.Emp) or (app.bmp<seg.bmp and app.emp>seg.emp))";

            return DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(ConnectionProvider, sql, "@SampleID", sampleID);
        }

		public short GetqValue(int sampleID) {
			// Counts the sample's data rows whose DeductValue is above 5. For deduct values 3, 6
			// and 12 the result is 2.
			object result = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetScalar(ConnectionProvider, "SELECT count(id) as qValue FROM URCI_SampleData WHERE SampleID=@ID and DeductValue > 5", "@ID", sampleID);

			short qValue;
			// If the scalar text does not parse as a short, TryParse leaves qValue at 0.
			Int16.TryParse(result.ToString(), out qValue);

			return qValue;
		}

        public short GetTotalDeductValue(int sampleID) {
            // COALESCE turns the NULL sum of a sample with no data rows into 0, so the parse below
            // yields 0 rather than failing.
            object result = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetScalar(ConnectionProvider, "SELECT COALESCE (sum(DeductValue), 0) as total FROM URCI_SampleData WHERE SampleID=@ID ", "@ID", sampleID);

            short qValue;
            Int16.TryParse(result.ToString(), out qValue);

            return qValue;
        }

		public DataTable GetURCISample(int id) {
			return DALRINOR.Common.DB.PCL.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "URCI_GetSample", "@ID", id);
		}

		public void InsertSegmentToAppliesTo(int segmentID, int sampleID) {

			// Copies FWSegID, PRNo, BMP and EMP from the ROAD_Segment row with the given ID. If no
			// such row exists, the SELECT returns nothing and no link is inserted.
			string sql = @"INSERT INTO URCI_SampleAppliesTo (FWSegID, SampleID, PRNo, BMP, EMP) 
              SELECT FWSegID, @SampleID, PRNo, BMP, EMP FROM dbo.ROAD_Segment WHERE ID=@SegmentID ";

			DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, sql,
								 "@SampleID", sampleID,
								 "@SegmentID", segmentID);
		}

        public void Save(URCISample sample) {
            // Every sample field is passed to the stored procedure. PRNo is read through
            // sample.PR, so PR must be set before calling.
            DALRINOR.Common.DB.PCL.DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, true, "URCI_SampleSave",
                                   "@ID", sample.ID,
                                   "@Area", sample.Area,
                                   "@TotalDeductValue", sample.TotalDeductValue,
                                   "@BegLatitude", sample.BegLatitude,
                                   "@BegLongitude", sample.BegLongitude,
                                   "@EndLatitude", sample.EndLatitude,
                                   "@EndLongitude", sample.EndLongitude,
                                   "@BMP", sample.BMP,
                                   "@EMP", sample.EMP,
                                   "@InspectionDate", sample.InspectionDate,
                                   "@Inspector", sample.Inspector,
                                   "@Length", sample.Length,
                                   "@PRNo", sample.PR.PRNo,
                                   "@qValue", sample.qValue,
                                   "@Rating", sample.RatingDescription,
                                   "@Remarks", sample.Remarks,
                                   "@URCI", sample.URCI,
                                   "@Width", sample.Width);
        }

		#endregion

	}
}
