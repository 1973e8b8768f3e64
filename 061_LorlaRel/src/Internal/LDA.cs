/*
 * Record of kind Kl5.Polyline holding tangent values, type fields and a vertex list of ulong
 * values.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal class LDA : yDu  {

        public LDA(
        ) {
            clear();
            // clear never touches vertex, so creating it after clear works, and a later clear
            // leaves its items in place.
            vertex = new LorlaRel.RTL.TList<ulong>()  ;
        }

        internal override void clear (
        )
        {
            Kind = Internal.Kl5.Polyline ;
            CommonEntFields          = 0;
            Va_tangent               = 0;
            Vb_tangent               = 0;
            base.clear();
        }

        internal ulong LaSySty;
        internal ulong LaType;
        internal ulong Va_tangent;
        internal ulong Vb_tangent;
        internal LorlaRel.RTL.TList<ulong> vertex;
        public int flags;
        public Hl1 brp_1;
    }
}
