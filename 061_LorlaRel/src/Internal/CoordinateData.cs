using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Structure to carry a data.
    /// </summary>
    internal struct CoordinateData
    {
        /// <summary>
        /// Coordinate.
        /// </summary>
        internal oMm Coordinate;

        /// <summary>
        /// Data.
        /// </summary>
        internal Object Data;
    }

}
