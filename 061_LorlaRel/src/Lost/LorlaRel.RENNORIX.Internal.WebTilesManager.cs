// Stands in for the lost download queue manager of the web-tiles layer (DRAROVEL_LayerWebTiles).
// The layer creates it, hands it the layer and starts it on open. Nothing of the queue stands in
// the tree, so Init raises EGIS_Exception (opening a web-tiles layer raises).
namespace LorlaRel.RENNORIX.Internal
{
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Download queue of a web-tiles layer.
  /// </summary>
  internal class WebTilesManager
  {
    /// <summary>
    /// Layer whose tiles are queued.
    /// </summary>
    public DRAROVEL_LayerWebTiles Layer ;

    /// <summary>
    /// Starts the queue for the opened layer. Its body is lost: always raises EGIS_Exception.
    /// </summary>
    public void Init()
    {
      throw new EGIS_Exception( "WebTilesManager.Init is lost", "", 0 ) ;
    }
  }
}
