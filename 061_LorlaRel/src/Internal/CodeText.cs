/*
 * Pairs an int code with a text string, as plain data.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct CodeText
    {
        internal int Code;

        internal string Text;
    }

}
