namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG line type as a pen style.
    /// </summary>
    internal class gxLineType
    {
        public DRAROVEL_PenStyle PenStyle;
    }
}
