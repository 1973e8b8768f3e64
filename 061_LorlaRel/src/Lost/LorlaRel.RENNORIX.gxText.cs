namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG text (also mtext, attdef, attrib) entity.
    /// </summary>
    internal class gxText : gxRecord
    {
        public DRAROVEL_Point3D InsertionPoint;
        public double Height;
        public double Rotation;
        public string Text;
        public int HorizontalAlign;
        public int VerticalAlign;
    }
}
