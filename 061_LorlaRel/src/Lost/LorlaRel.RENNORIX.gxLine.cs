namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG line (also ray and xline) entity.
    /// </summary>
    internal class gxLine : gxRecord
    {
        public DRAROVEL_Point3D StartPoint;
        public DRAROVEL_Point3D EndPoint;
    }
}
