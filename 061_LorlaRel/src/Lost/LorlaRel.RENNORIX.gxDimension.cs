namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG dimension entity; RecordType tells the kind.
    /// </summary>
    internal class gxDimension : gxRecord
    {
        public DRAROVEL_Point3D DefPoint1;
        public DRAROVEL_Point3D DefPoint2;
        public DRAROVEL_Point3D DefPoint3;
        public DRAROVEL_Point3D DefPoint4;
        public string Text;
    }
}
