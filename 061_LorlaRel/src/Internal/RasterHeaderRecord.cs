/*
 * Holds five bytes, one ushort, nine doubles and two double arrays. The arrays are references that
 * are null in a default instance, and nothing here fixes their length.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct RasterHeaderRecord
    {

        internal byte Byte1;

        internal byte Byte2;

        internal byte Byte3;

        internal double[] Values1;

        internal ushort Word;

        internal double Double1;

        internal double Double2;

        internal double Double3;

        internal double[] Values2;

        internal byte Byte4;

        internal byte Byte5;

        internal double Double4;

        internal double Double5;

        internal double Double6;

        internal double Double7;

        internal double Double8;

        internal double Double9;

    }

}
