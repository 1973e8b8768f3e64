namespace Internal
{
  /// <summary>
  /// Context that Ghy.InitProjections hands by ref to each of its fill steps, written from its
  /// caller: the projection parameter template (_pp) that Ghy.SetParameters starts from, and the
  /// list that the steps fill (_cs).
  /// </summary>
  internal struct ProjectionFillContext
  {
    public LorlaRel.RENNORIX.DRAROVEL_CSProjParameters _pp ;
    public Ghy _cs ;
  }
}
