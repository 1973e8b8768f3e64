/*
 * Stores ADT rows for road segments. Delete removes a row of dbo.ROAD_ADT by ID with inline SQL.
 * IsDuplicate looks for another row with the same segment and calendar date. Save passes the
 * fields to a stored procedure and returns its result.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using System;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road
{
    public class ADTDAL: DALBase, IADTDAL
    {
        public ADTDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #region IADT Members

        public void Delete(int id)
        {
            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, "DELETE FROM dbo.ROAD_ADT WHERE ID=@ID",
                "@ID", id);
        }

        public bool IsDuplicate(ADT adt)
        {
            // Style 120 gives yyyy-mm-dd hh:mi:ss, so LEFT(...,10) keeps only the date and matches
            // the parameter formatted the same way. ID<>@ID stops an existing ADT from matching
            // itself.
            Object scalarResult =
                DALUtils.Inline.GetScalar(((IDAL)OM.DAL.OMDAL).ConnectionProvider,
                                             "SELECT ID FROM dbo.ROAD_ADT WHERE SegmentID=@SegmentID AND LEFT(CONVERT(VARCHAR,ADT_Date,120),10)=@ADTDate AND ID<>@ID",
                                             "@SegmentID", adt.SegmentID, "@ADTDate", adt.Date.ToString("yyyy-MM-dd"), "@ID", adt.ID);
            Int32 result = 0;
            // TryParse leaves result at 0 when the scalar doesn't parse, so finding no matching
            // row returns false.
            Int32.TryParse(scalarResult.ToSafeString(), out result);
            return result > 0;
        }

        public int Save(ADT adt)
        {
            // The scalar is unboxed directly to int, so the procedure must return an Int32; a null
            // or any other type throws InvalidCastException.
            return (int)DALUtils.Procs.GetScalar(ConnectionProvider, "dbo.ROAD_ADTSave", 
                "@ID", adt.ID, "@SegmentID", adt.SegmentID, "@ADT", adt.Count, "@ADT_Date", adt.Date, "@Actual", adt.Actual);
        }

        #endregion
    }
}
