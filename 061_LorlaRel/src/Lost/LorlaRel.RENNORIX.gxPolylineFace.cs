namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   Face of a DWG polyface mesh: 1-based vertex indices, negative for an invisible edge, 0 for none.
    /// </summary>
    internal class gxPolylineFace
    {
        public int[] Indices = new int[ 4 ];
    }
}
