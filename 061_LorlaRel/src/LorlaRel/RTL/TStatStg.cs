/*
 * Holds one shared COM STATSTG struct, all fields default until code assigns.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace LorlaRel.RTL
{
    internal static class TStatStg
    {
        public static System.Runtime.InteropServices.ComTypes.STATSTG Value;
    }
}
