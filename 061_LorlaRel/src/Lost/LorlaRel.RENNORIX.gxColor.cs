namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG colour: how it is given and its value.
    /// </summary>
    internal class gxColor
    {
        public gxColorMethod Method;
        public DRAROVEL_Color Value;
    }
}
