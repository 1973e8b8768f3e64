namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   MrSID / JPEG 2000 pixel layer. The SDE raster layer uses it to decode JPEG 2000
  ///   compressed raster blocks read into its Stream. Its decoder binding is lost; only the
  ///   members the callers use stand here.
  /// </summary>
  public class DRAROVEL_LayerMrSID : DRAROVEL_LayerPixel
  {
    /// <summary>
    ///   Create the layer.
    /// </summary>
    public DRAROVEL_LayerMrSID() : base()
    {
    }

    /// <summary>
    ///   Decode the whole image held in Stream into _buffer.
    /// </summary>
    internal void DecodeImageInternal( byte[] _buffer )
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_LayerMrSID.DecodeImageInternal", "", 0 ) ;
    }
  }
}
