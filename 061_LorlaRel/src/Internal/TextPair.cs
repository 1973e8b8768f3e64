/*
 * Groups two strings, First and Second, as public fields.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct TextPair
    {
        public string First;

        public string Second;
    }

}
