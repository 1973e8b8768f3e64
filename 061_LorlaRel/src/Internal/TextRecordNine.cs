/*
 * Groups nine strings, Text1 to Text9, with no behavior; every field is null in a default
 * instance.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct TextRecordNine
    {
        internal string Text1;

        internal string Text2;

        internal string Text3;

        internal string Text4;

        internal string Text5;

        internal string Text6;

        internal string Text7;

        internal string Text8;

        internal string Text9;
    }

}
