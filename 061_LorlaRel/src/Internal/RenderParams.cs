/*
 * Groups sixteen numeric fields with no behavior: three ints, four doubles, five floats, then four
 * more ints, in that declared order. A default instance is all zeros.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct RenderParams
    {
        internal int IntValue1;

        internal int IntValue2;

        internal int IntValue3;

        internal double DoubleValue1;

        internal double DoubleValue2;

        internal double DoubleValue3;

        internal double DoubleValue4;

        internal float FloatValue1;

        internal float FloatValue2;

        internal float FloatValue3;

        internal float FloatValue4;

        internal float FloatValue5;

        internal int IntValue4;

        internal int IntValue5;

        internal int IntValue6;

        internal int IntValue7;
    }

}
