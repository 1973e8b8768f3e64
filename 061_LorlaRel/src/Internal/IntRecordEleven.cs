/*
 * Groups eleven int fields, Value1 to Value11, with no behavior; in a default instance all of them
 * are zero.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct IntRecordEleven
    {
        internal int Value1;

        internal int Value2;

        internal int Value3;

        internal int Value4;

        internal int Value5;

        internal int Value6;

        internal int Value7;

        internal int Value8;

        internal int Value9;

        internal int Value10;

        internal int Value11;
    }

}
