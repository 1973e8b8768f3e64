/*
 * Stores road-segment history records through two stored procedures. Delete sends the ID to
 * dbo.ROAD_HistoryDelete. Save sends all the record's fields to dbo.ROAD_HistoryCreateUpdate and
 * returns its scalar result.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using System;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road
{
    public class HistoryDAL: DALBase, IHistoryDAL
    {
        #region Constructors

        public HistoryDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #endregion

        #region IHistoryDAL Members

        public void Delete(Int32 id)
        {
            DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, "dbo.ROAD_HistoryDelete", "@ID", id);
        }

        public Int32 Save(History history)
        {
            // SurfaceType, Treatment and Purpose are sent by their ID, so each must be non-null.
            // Rating is narrowed to Int16, and the result must unbox as Int32 or the cast throws.
            return (Int32)DALUtils.Procs.GetScalar(ConnectionProvider, "dbo.ROAD_HistoryCreateUpdate",
                "@ID", history.ID, "@SegmentID", history.SegmentID, "@RSMDate", history.Date,
                "@SurfaceSubType", history.SurfaceType.ID, "@Rating", (Int16)history.Rating,
                "@Treatment", history.Treatment.ID, "@EditedBy", history.EditedBy.ToSafeString(),
                "@Purpose", history.Purpose.ID, "@IncludeInCurve", history.IncludeInCurve,
                "@Memo", history.Memo.ToSafeString());
        }

        #endregion
    }
}
