namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Written from its callers: the cell item that the square binning, the square clustering grid
  /// and the hexagonal binning create for every cell in LagsResetItems. It adds nothing to
  /// DRAROVEL_AggregateItem: Add only counts the member shapes, so the position of a clustering
  /// cell stays at the centre that LagsResetItems gives it.
  /// </summary>
  internal class DRAROVEL_AggregateGridItem : DRAROVEL_AggregateItem
  {
  }
}
