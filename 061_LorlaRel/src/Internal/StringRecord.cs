/*
 * Holds an int id, five strings, three ints and a sixth string, in that order, as plain data.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct StringRecord
    {
        internal int Id;

        internal string Text1;

        internal string Text2;

        internal string Text3;

        internal string Text4;

        internal string Text5;

        internal int Number1;

        internal int Number2;

        internal int Number3;

        internal string Text6;
    }

}
