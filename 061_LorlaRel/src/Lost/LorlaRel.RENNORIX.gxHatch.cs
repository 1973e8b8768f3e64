namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG hatch entity.
    /// </summary>
    internal class gxHatch : gxRecord
    {
        public List<gxHatchPath> Paths;
    }
}
