/*
 * Each distinct T and U combination holds its own default-initialized pair.
 */
using System.Collections.Generic;

namespace LorlaRel.RTL
{
    internal static class TPair<T, U>
    {
        public static KeyValuePair<T, U> Value;
    }
}
