namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   Boundary path of a DWG hatch: its edges are entities.
    /// </summary>
    internal class gxHatchPath
    {
        public List<gxRecord> Edges;
    }
}
