using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Sidewalk
{
    /// <summary>
    /// The ordering the sidewalk manager gives the sidewalks of a route.
    /// </summary>
    internal static class SortPriorityExtensions
    {
        /// <summary>
        /// The items ordered by the properties their type marks with a Sort attribute, the lowest
        /// sort priority (Order) first, each in its direction (a sidewalk: by BMP, then by EMP).
        /// </summary>
        public static IEnumerable<T> ByLowestSortPriority<T>(this IEnumerable<T> items)
        {
            var keys = typeof(T).GetProperties()
                .Select(property => new { Property = property, Sort = property.GetCustomAttribute<SortAttribute>(true) })
                .Where(key => key.Sort != null)
                .OrderBy(key => key.Sort.Order);
            IOrderedEnumerable<T> ordered = null;
            foreach (var key in keys)
            {
                PropertyInfo property = key.Property;
                bool descending = key.Sort.Direction == ListSortDirection.Descending;
                if (ordered == null)
                    ordered = descending ? items.OrderByDescending(item => property.GetValue(item)) : items.OrderBy(item => property.GetValue(item));
                else
                    ordered = descending ? ordered.ThenByDescending(item => property.GetValue(item)) : ordered.ThenBy(item => property.GetValue(item));
            }
            return ordered ?? items;
        }
    }
}
