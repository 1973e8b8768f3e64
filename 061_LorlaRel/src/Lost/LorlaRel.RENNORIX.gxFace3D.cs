namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG 3D face entity.
    /// </summary>
    internal class gxFace3D : gxRecord
    {
        /// <summary>
        /// Four corners are always stored; a triangular face repeats one corner.
        /// </summary>
        public DRAROVEL_Point3D Corner1;
        public DRAROVEL_Point3D Corner2;
        public DRAROVEL_Point3D Corner3;
        public DRAROVEL_Point3D Corner4;
    }
}
