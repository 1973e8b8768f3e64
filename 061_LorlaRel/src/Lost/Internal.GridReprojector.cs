namespace Internal
{
  using LorlaRel.RENNORIX;

  internal partial class GridReprojector
  {
    /// <summary>
    /// Reprojects the layer's bitmap into _bitmap (ARGB pixels) for _extent; the twin of
    /// ReprojectGrid for image layers. Its body is lost.
    /// </summary>
    internal bool ReprojectBitmap(
      int[] _bitmap,
      DRAROVEL_Extent _extent,
      ref int actWidth,
      ref int actHeight
    )
    {
      throw new EGIS_Exception("GridReprojector.ReprojectBitmap is lost", "", 0);
    }
  }
}
