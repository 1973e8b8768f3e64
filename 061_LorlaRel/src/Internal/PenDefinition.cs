/*
 * Describes a pen by its int width, DRAROVEL_PenStyle, DRAROVEL_Color and an extra XfU value.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct PenDefinition
    {
        public int Width;

        public LorlaRel.RENNORIX.DRAROVEL_PenStyle Style;

        public LorlaRel.RENNORIX.DRAROVEL_Color Color;

        public XfU Extra;
    }
}
