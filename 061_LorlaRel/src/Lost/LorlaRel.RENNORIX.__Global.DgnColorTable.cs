namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Default DGN colour table (256 RGB triplets) that DRAROVEL_LayerDGN starts from. Its data
    /// is lost from this build and is not invented: reading it raises EGIS_Exception.
    /// </summary>
    internal static byte[] IRF
    {
      get
      {
        throw new EGIS_Exception( "The default DGN colour table IRF is lost from this build", "IRF", 0 ) ;
      }
    }
  }
}
