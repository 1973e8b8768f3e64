namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG light-weight polyline entity; Flags bit 1 closes it.
    /// </summary>
    internal class gxLwPolyline : gxRecord
    {
        public DRAROVEL_Point3D[] Vertices;
        public int VertexCount;
        public int BulgeCount;
        public int Flags;
    }
}
