using System.Collections.Generic;
using LorlaRel.DK;
using LorlaRel.DK.Silverlight.CS;

namespace LorlaRel.RTL
{
    internal static class TPair<T, U>
    {
        /// <summary>
        /// One field per T,U pair; starts with default key and default value.
        /// </summary>
        public static KeyValuePair<T, U> Value;
    }
}
