/*
 * Packs three shorts, a ShortRect and two more shorts with 1-byte packing, so the struct takes 18
 * bytes with no padding.
 */
using System.Runtime.InteropServices;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ShortRecord
    {
        internal short Value1;

        internal short Value2;

        internal short Value3;

        internal ShortRect Bounds;

        internal short Value4;

        internal short Value5;
    }

}
