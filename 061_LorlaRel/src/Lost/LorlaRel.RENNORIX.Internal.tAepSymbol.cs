namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// One layer symbol of an ArcExplorer project (.aep) as DRAROVEL_ImportProject reads it
  /// (written from that reader): the comma-separated fields of the symbol entry (kind in part 4,
  /// colours in parts 1 and 6, style in part 5, width or size in part 7).
  /// </summary>
  internal struct tAepSymbol
  {
    public string[] parts ;
  }
}
