using System;
using System.Collections.Generic;

namespace VELVATEC.Roadsoft.Interchange {
    /// <summary>
    /// Provides comparer functions for sorting <see cref="ElementBase"/> objects.
    /// </summary>
    public class ElementBaseTypeComparer : IComparer<ElementBase> {

        /// <summary>
        /// Compares x vs y per Type, PR, and Length.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(ElementBase x, ElementBase y) {
            // Null elements are rejected rather than sorted to either end of the list.
            if (x == null)
                throw new ArgumentNullException("x", "Parameter 'x' can not be null.");
            if (y == null)
                throw new ArgumentNullException("y", "Parameter 'y' can not be null.");

            return x.CompareTo(y);
        }

    }
}
