/*
 * Each distinct T gets its own shared enumerator field, starting null.
 */
using System.Collections.Generic;

namespace LorlaRel.RTL
{
    internal static class TEnumerator<T>
    {
        public static IEnumerator<T> Value;
    }
}
