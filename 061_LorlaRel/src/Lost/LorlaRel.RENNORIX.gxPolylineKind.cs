namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   Kind of a DWG polyline.
    /// </summary>
    internal enum gxPolylineKind
    {
        Polyline2D,
        Polyline3D,
        PolygonMesh,
        PolyfaceMesh
    }
}
