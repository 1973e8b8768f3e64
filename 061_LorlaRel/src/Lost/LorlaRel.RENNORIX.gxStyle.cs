namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   Drawing properties of a DWG entity or layer.
    /// </summary>
    internal class gxStyle
    {
        public gxColor Color;
        public gxLineType LineType;
        public gxLineWeight LineWeight;
    }
}
