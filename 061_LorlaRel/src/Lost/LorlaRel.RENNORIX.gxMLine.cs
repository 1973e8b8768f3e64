namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG multiline entity.
    /// </summary>
    internal class gxMLine : gxRecord
    {
        /// <summary>
        /// VertexCount and Vertices.Length are separate fields; nothing here keeps them equal.
        /// </summary>
        public DRAROVEL_Point3D[] Vertices;
        public int VertexCount;
    }
}
