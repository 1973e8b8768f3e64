namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// A view of an ArcView project (.apr) as DRAROVEL_ImportProject reads it (written from that
  /// reader): the view's name.
  /// </summary>
  internal struct tAprView
  {
    public string name ;
  }
}
