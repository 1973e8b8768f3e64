/*
 * Holds one shared int, starting at zero, visible throughout this assembly.
 */
using System.Runtime.InteropServices.ComTypes;

namespace LorlaRel.RTL
{
    internal static class TVarType
    {
        public static int Value;
    }
}
