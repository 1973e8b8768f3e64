namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG line weight.
    /// </summary>
    internal class gxLineWeight
    {
        public double Width;
    }
}
