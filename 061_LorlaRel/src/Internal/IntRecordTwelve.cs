/*
 * Holds ten ints, with a byte after Value7 and a ushort at the end; because C# structs default to
 * sequential layout, the declared order matters if the struct is marshaled.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct IntRecordTwelve
    {
        internal int Value1;

        internal int Value2;

        internal int Value3;

        internal int Value4;

        internal int Value5;

        internal int Value6;

        internal int Value7;

        internal byte ByteValue;

        internal int Value8;

        internal int Value9;

        internal int Value10;

        internal ushort WordValue;

    }

}
