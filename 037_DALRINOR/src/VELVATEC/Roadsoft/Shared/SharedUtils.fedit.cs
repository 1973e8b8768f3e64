namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// Splits the road segment at the mile point inside the caller's transaction; the new segment's ID,
        /// or 0 when the split failed. Lost: the procedure it runs is not known.
        /// </summary>
        public static int SplitSegment(System.Data.Common.DbTransaction transaction, int segmentID, double splitMP, string newFWSegmentSID)
        {
            throw new System.NotSupportedException("SharedUtils.SplitSegment is lost: the procedure that splits a road segment is not known.");
        }
    }
}
