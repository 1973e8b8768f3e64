namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG ellipse entity.
    /// </summary>
    internal class gxEllipse : gxRecord
    {
        public DRAROVEL_Point3D Center;
        /// <summary>
        /// In DWG, the minor axis length is the MajorAxis length times AxisRatio.
        /// </summary>
        public DRAROVEL_Point3D MajorAxis;
        public double AxisRatio;
        public double StartParam;
        public double EndParam;
    }
}
