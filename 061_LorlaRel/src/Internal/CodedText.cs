/*
 * Holds a name, an int code and a description string.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct CodedText
    {
        internal string Name;

        internal int Code;

        internal string Description;
    }

}
