namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG block: its entities placed relative to BasePoint.
    /// </summary>
    internal class gxModelBlock
    {
        public List<gxRecord> Records;
        public DRAROVEL_Point3D BasePoint;
        public gxLayer Layer;
    }
}
