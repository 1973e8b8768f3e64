/*
 * Holds two DRAROVEL_SingleVector values named First and Second.
 */
#pragma warning disable 1591
using LorlaRel.RENNORIX;

namespace Internal
{
  internal struct VectorPair
  {
    internal DRAROVEL_SingleVector  First;
    internal DRAROVEL_SingleVector  Second;
  }
}
