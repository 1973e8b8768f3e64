namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG spline entity.
    /// </summary>
    internal class gxSpline : gxRecord
    {
        /// <summary>
        /// Each count is a separate field; nothing here ties it to its array's length.
        /// </summary>
        public int Degree;
        public DRAROVEL_Point3D[] ControlPoints;
        public int ControlPointCount;
        public DRAROVEL_Point3D[] FitPoints;
        public int FitPointCount;
        public double[] Knots;
        public double[] Weights;
    }
}
