/*
 * Keeps hOo items keyed by string, plus an integer index starting at -1.
 */
namespace Internal
{
  internal partial class NamedItemRegistry
  {
    internal LorlaRel.RTL.TDictionary<string , Internal.hOo> Items;
    internal int CurrentIndex;
    public NamedItemRegistry()
    {
      Items = new LorlaRel.RTL.TDictionary<string , Internal.hOo>();
      // -1 lies outside any zero-based position, so no item counts as current yet.
      CurrentIndex = -1;
    }
  }
}
