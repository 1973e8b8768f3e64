using System;

namespace VELVATEC.Roadsoft.Core
{
    public static partial class CoreDBUtils
    {
        /// <summary>
        /// Mends the point records of a table whose framework reference points at an intersection
        /// wrongly. The rule and its SQL are lost (no file holds them), so it raises.
        /// </summary>
        public static void FixBadPointToIntersectionReferences(string tableName)
        {
            throw new NotSupportedException("CoreDBUtils.FixBadPointToIntersectionReferences: the repair of point-to-intersection references is lost.");
        }
    }
}
