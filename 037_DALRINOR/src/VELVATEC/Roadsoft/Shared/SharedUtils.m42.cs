using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// The IDs of the road segments whose shapes are to be rebuilt after an import changed them. Lost: no file
        /// shows which segments it picks.
        /// </summary>
        public static List<int> GetListOfSegmentShapesToRebuild(SqlTransaction transaction)
        {
            throw new NotSupportedException("SharedUtils.GetListOfSegmentShapesToRebuild is lost: no file shows which segments it picks.");
        }
    }
}
