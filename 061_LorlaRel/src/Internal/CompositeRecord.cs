/*
 * Bundles a name and a code with two parts, of types DMQ and GMo, and two NamedValue records.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct CompositeRecord
    {
        internal string Name;

        internal int Code;

        internal DMQ PartA;

        internal NamedValueA ValueA;

        internal GMo PartB;

        internal NamedValueB ValueB;
    }

}
