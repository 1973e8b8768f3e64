namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// Where a mile point lies between a segment's beginning and end mile points, as a fraction of
        /// the segment (BMP 2.0, EMP 4.0, mile point 2.5 give 0.25).
        /// </summary>
        public static double PercentOfSegment(double bmp, double emp, double mp)
        {
            return (mp - bmp) / (emp - bmp);
        }

        /// <summary>
        /// Splits the road segment at the mile point in the database, in a transaction of its own; the
        /// new segment's ID, or 0 when the split failed.
        /// </summary>
        public static int SplitSegment(DALRINOR.Common.DB.PCL.IDBConnectionProvider connection, int segmentID, double splitMP, string newFWSegmentSID)
        {
            using (var conn = connection.CreateConnection())
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        int newID = SplitSegment(transaction, segmentID, splitMP, newFWSegmentSID);
                        transaction.Commit();
                        return newID;
                    }
                    catch (System.Exception ex)
                    {
                        transaction.Rollback();
                        throw new RSSharedException("Exception thrown trying to Split a Road Segment", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every file and subfolder in the folder, keeping the folder; a folder that does not
        /// exist is left so.
        /// </summary>
        public static void EmptyFolder(string folder)
        {
            var directory = new System.IO.DirectoryInfo(folder);
            if (!directory.Exists)
                return;
            foreach (System.IO.FileInfo file in directory.GetFiles())
                file.Delete();
            foreach (System.IO.DirectoryInfo subfolder in directory.GetDirectories())
                subfolder.Delete(true);
        }
    }
}
