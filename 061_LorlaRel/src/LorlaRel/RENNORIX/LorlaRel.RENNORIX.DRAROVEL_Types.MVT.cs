using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX
{


    /// <summary>
    /// Vector tile geometry type.
    /// </summary>
    public enum T_MVTGeomType
    {
        /// <summary>Unknown.</summary>
        Unknown = 0,
        /// <summary>Point.</summary>
        Point = 1,
        /// <summary>Line string.</summary>
        LineString = 2,
        /// <summary>Polygon.</summary>
        Polygon = 3
    }

    /// <summary>
    /// Vector tile value type.
    /// </summary>
    public enum T_MVTValueType
    {
        /// <summary>No value.</summary>
        vtNone = 0,
        /// <summary>String.</summary>
        vtString = 1,
        /// <summary>Float.</summary>
        vtFloat = 2,
        /// <summary>Double.</summary>
        vtDouble = 3,
        /// <summary>Integer.</summary>
        vtInt = 4,
        /// <summary>Unsigned integer.</summary>
        vtUInt = 5,
        /// <summary>Signed integer.</summary>
        vtSInt = 6,
        /// <summary>Boolean.</summary>
        vtBool = 7,
        /// <summary>String list.</summary>
        vtStringS = 8
    }
}
