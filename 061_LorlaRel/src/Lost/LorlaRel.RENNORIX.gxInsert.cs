namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG block reference entity.
    /// </summary>
    internal class gxInsert : gxRecord
    {
        public DRAROVEL_Point3D InsertionPoint;
        /// <summary>
        /// Only X and Y scale are kept; any Z scale is dropped.
        /// </summary>
        public double ScaleX;
        public double ScaleY;
        public double Rotation;
        public string BlockName;
    }
}
