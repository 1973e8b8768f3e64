namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG arc entity; angles in radians.
    /// </summary>
    internal class gxArc : gxRecord
    {
        public DRAROVEL_Point3D Center;
        public double Radius;
        public double StartAngle;
        public double EndAngle;
    }
}
