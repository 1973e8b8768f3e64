namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   Resolved drawing style of a DWG entity (colour, pen, width).
    /// </summary>
    internal class gxDrawStyle
    {
        public DRAROVEL_Color Color;
        public DRAROVEL_PenStyle PenStyle;
        public int Width;
    }
}
