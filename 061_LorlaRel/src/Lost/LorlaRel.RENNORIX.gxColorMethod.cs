namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   How a DWG colour is given.
    /// </summary>
    internal enum gxColorMethod
    {
        ByLayer,
        ByBlock,
        ByColor
    }
}
