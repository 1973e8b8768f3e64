using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// The framework segments whose road shapes are to be rebuilt after an import split or changed their
        /// road segments: those holding a road segment that has no shape yet (a split's new piece), so that
        /// the shapes of all road segments on them are built anew (RoadShapeCreator.CreateRoadShapes takes
        /// framework segment IDs).
        /// </summary>
        public static List<int> GetListOfSegmentShapesToRebuild(SqlTransaction transaction)
        {
            const string sql = @"SELECT DISTINCT s.FWSegID
FROM dbo.ROAD_Segment s LEFT JOIN RSUser.TTK_RptSeg_FEA shp ON s.ID=shp.ID
WHERE shp.ID IS NULL AND s.FWSegID IS NOT NULL";
            var ids = new List<int>();
            using (var dt = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(transaction, sql))
            {
                foreach (System.Data.DataRow row in dt.Rows)
                    ids.Add(Convert.ToInt32(row[0]));
            }
            return ids;
        }
    }
}
