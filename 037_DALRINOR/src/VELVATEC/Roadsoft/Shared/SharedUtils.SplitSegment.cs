namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// Splits the road segment at the mile point inside the caller's transaction; the new segment's ID,
        /// or 0 when the split failed. The procedure follows its neighbours dbo.LMARK_SegmentSplit and
        /// dbo.ROAD_SegmentAdjust (name chosen: dbo.ROAD_SegmentSplit; its @SplitDescription as
        /// dbo.FW_FrameworkSegmentSplit's).
        /// </summary>
        public static int SplitSegment(System.Data.Common.DbTransaction transaction, int segmentID, double splitMP, string newFWSegmentSID)
        {
            object newID = DALRINOR.Common.DB.PCL.DALUtils.Procs.GetScalar(transaction, "dbo.ROAD_SegmentSplit",
                "@ID", segmentID, "@MP", splitMP, "@SplitDescription", newFWSegmentSID ?? string.Empty);
            return newID == null || newID == System.DBNull.Value ? 0 : System.Convert.ToInt32(newID);
        }
    }
}
