namespace LorlaRel.RTL
{
    using System.Collections.Generic;

    /// <summary>
    /// Comparer that sorts with a TListSortCompare function.
    /// </summary>
    public class T_listSortCompareWrapper<T> : IComparer<T>
    {
        private readonly TListSortCompare FCompare;

        /// <summary>
        /// Creates the comparer over the function.
        /// </summary>
        public T_listSortCompareWrapper(TListSortCompare _compare)
        {
            FCompare = _compare;
        }

        /// <summary>
        /// Result of the function for the two items.
        /// </summary>
        public int Compare(T _item1, T _item2)
        {
            return FCompare(_item1, _item2);
        }
    }
}
