/*
 * Holds an int placed among three ushort words, in declared order Word1, Value, Word2, Word3.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct WordRecord
    {
        internal ushort Word1;

        internal int Value;

        internal ushort Word2;

        internal ushort Word3;
    }

}
