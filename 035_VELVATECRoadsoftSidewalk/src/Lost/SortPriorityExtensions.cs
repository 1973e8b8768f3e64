using System;
using System.Collections.Generic;

namespace VELVATEC.Roadsoft.Sidewalk
{
    /// <summary>
    /// The ordering the sidewalk manager gives the sidewalks of a route.
    /// </summary>
    internal static class SortPriorityExtensions
    {
        /// <summary>
        /// The items by lowest sort priority. Lost: no file shows what a sidewalk's sort priority is (neither
        /// SidewalkListItem nor its interfaces hold one).
        /// </summary>
        public static IEnumerable<T> ByLowestSortPriority<T>(this IEnumerable<T> items)
        {
            throw new NotSupportedException("ByLowestSortPriority is lost: no file shows the sort priority it orders by.");
        }
    }
}
