namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   Kind of a DWG entity.
    /// </summary>
    internal enum gxRecordType
    {
        /// <summary>
        /// Members take the values 0 upward in declaration order, so inserting or reordering one
        /// renumbers the rest. Solid and Trace share gxSolid.
        /// </summary>
        Point,
        Line,
        Ray,
        XLine,
        Insert,
        Circle,
        Arc,
        Ellipse,
        LwPolyline,
        AttDef,
        Attrib,
        MText,
        Text,
        Solid,
        Trace,
        Face3D,
        Spline,
        Polyline,
        Hatch,
        MLine,
        DimensionAligned,
        DimensionLinear,
        DimensionOrdinate,
        DimensionRadial
    }
}
