namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG polyline entity (2D, 3D, polygon mesh, polyface mesh).
    /// </summary>
    internal class gxPolyline : gxRecord
    {
        public gxPolylineKind Kind;
        public gxPolylineVertex[] Vertices;
        public int VertexCount;
        public gxPolylineFace[] Faces;
        public int FaceCount;
        public int Flags;
        public int MCount;
        public int NCount;
        public int SmoothMCount;
        public int SmoothNCount;
    }
}
