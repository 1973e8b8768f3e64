using System;
using LorlaRel.DK;
using LorlaRel.DK.Silverlight.CS;

namespace LorlaRel.RTL
{
    internal static class TValueSign
    {
        /// <summary>
        /// One shared Int32; starts at 0 until a caller assigns it.
        /// </summary>
        public static Int32 Value;
    }
}
