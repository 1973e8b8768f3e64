namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG circle entity.
    /// </summary>
    internal class gxCircle : gxRecord
    {
        /// <summary>
        /// Plain field holder; nothing here checks Radius for zero or negative values.
        /// </summary>
        public DRAROVEL_Point3D Center;
        public double Radius;
    }
}
