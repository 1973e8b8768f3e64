namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG point entity.
    /// </summary>
    internal class gxPoint : gxRecord
    {
        public DRAROVEL_Point3D Position;
    }
}
