namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG layer table entry; Tag holds the sublayer built for it.
    /// </summary>
    internal class gxLayer
    {
        public string Name;
        public bool Visible;
        public gxStyle Style;
        public object Tag;
    }
}
