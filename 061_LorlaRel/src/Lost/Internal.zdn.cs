namespace Internal
{
  /// <summary>
  /// Node of the topology graph at a vertex, written from its callers: the vertex (Spoz), whether
  /// the outline leaves or arrives there (apoK) and the angle used to order the nodes around the
  /// place (vprb).
  /// </summary>
  internal class zdn : LorlaRel.RTL.DRAROVEL_Object
  {
    internal adp Spoz;
    internal Ppz apoK;
    internal double vprb;
  }
}
