/*
 * Holds two DRAROVEL_SingleVector values, one named Shadow and one named Vector.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct ShadowVectors
    {
        /// <summary>
        /// Shadow.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_SingleVector Shadow;

        internal LorlaRel.RENNORIX.DRAROVEL_SingleVector Vector;
    }
}
