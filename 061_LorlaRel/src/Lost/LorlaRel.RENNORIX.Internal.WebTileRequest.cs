// Stands in for the lost tile request of the web-tiles layer (DRAROVEL_LayerWebTiles). The layer
// reads only its key, its status and its in-use flag while it waits for fetched tiles; nothing
// of the request's own work stands in the tree.
namespace LorlaRel.RENNORIX.Internal
{
  using System;

  /// <summary>
  /// One tile requested through WebTilesProvider.
  /// </summary>
  internal class WebTileRequest
  {
    /// <summary>
    /// Key of the request in WebTilesProvider.Requests.
    /// </summary>
    public String Key ;

    /// <summary>
    /// State of the request: FetchTiles skips 2 and 4, takes 3 as done and waits on any other.
    /// </summary>
    public int Status ;

    /// <summary>
    /// True while the request is in use; FetchTiles leaves it alone then.
    /// </summary>
    public bool IsUsed ;
  }
}
