namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   Vertex of a DWG polyline.
    /// </summary>
    internal class gxPolylineVertex
    {
        public DRAROVEL_Point3D Point;
    }
}
