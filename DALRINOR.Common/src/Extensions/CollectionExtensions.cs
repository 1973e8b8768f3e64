using System.Collections.Generic;

namespace DALRINOR.Common.Extensions.PCL
{
    /// <summary>
    /// Adding many items to a collection at once.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Adds each item in turn; a set keeps only the items it did not hold.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}
