namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Order in which DRAROVEL_LayerOSM.setUp sorts the shapes of its polygons sublayer before it
    /// renumbers their uids; written from that caller. The order is in no file: always raises
    /// EGIS_Exception.
    /// </summary>
    internal static int xTM( DRAROVEL_Shape _left, DRAROVEL_Shape _right )
    {
      throw new EGIS_Exception( "__Global.xTM (order of OSM polygons) is lost", "", 0 ) ;
    }
  }
}
