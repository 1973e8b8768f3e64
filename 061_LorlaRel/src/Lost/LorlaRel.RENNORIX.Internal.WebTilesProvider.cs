// Stands in for the lost tile provider of the web-tiles layer (DRAROVEL_LayerWebTiles). The layer
// hands it the tile URLs it builds for the view, asks it for the composed bitmap and for pixel
// values, and waits on its requests while fetching. Only the layer reference, the request list and
// its lock are plain; every member that does the provider's work is lost and raises
// EGIS_Exception (opening a web-tiles layer raises in Init).
namespace LorlaRel.RENNORIX.Internal
{
  using System;

  using LorlaRel.RTL;
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Tile provider of a web-tiles layer.
  /// </summary>
  internal class WebTilesProvider
  {
    /// <summary>
    /// Layer whose tiles are provided.
    /// </summary>
    public DRAROVEL_LayerWebTiles Layer ;

    /// <summary>
    /// Pending requests by their key; guarded by RequestsLock.
    /// </summary>
    public TDictionary<String, WebTileRequest> Requests = new TDictionary<String, WebTileRequest>() ;

    /// <summary>
    /// Lock of Requests.
    /// </summary>
    public TCriticalSection RequestsLock = new TCriticalSection() ;

    /// <summary>
    /// Prepares the provider for the opened layer. Its body is lost: always raises EGIS_Exception.
    /// </summary>
    public void Init()
    {
      throw new EGIS_Exception( "WebTilesProvider.Init is lost", "", 0 ) ;
    }

    /// <summary>
    /// Marks the tiles held so far as not wanted for the next drawing. Its body is lost: always
    /// raises EGIS_Exception.
    /// </summary>
    public void InvalidateQueue()
    {
      throw new EGIS_Exception( "WebTilesProvider.InvalidateQueue is lost", "", 0 ) ;
    }

    /// <summary>
    /// Opens a series of tile requests (_fetching while FetchTiles runs). Its body is lost: always
    /// raises EGIS_Exception.
    /// </summary>
    public void BeginRequests( bool _fetching )
    {
      throw new EGIS_Exception( "WebTilesProvider.BeginRequests is lost", "", 0 ) ;
    }

    /// <summary>
    /// Requests tile _x, _y of level _level from URL _url, covering _extent, _pixwidth pixels wide
    /// on screen (_center: the tile nearest the view centre). Its body is lost: always raises
    /// EGIS_Exception.
    /// </summary>
    public void RequestTile(
      int             _level,
      int             _x,
      int             _y,
      String          _url,
      DRAROVEL_Extent _extent,
      int             _pixwidth,
      bool            _center
    )
    {
      throw new EGIS_Exception( "WebTilesProvider.RequestTile is lost", _url, 0 ) ;
    }

    /// <summary>
    /// Closes the series opened by BeginRequests after _requested requests. Its body is lost:
    /// always raises EGIS_Exception.
    /// </summary>
    public void EndRequests( bool _fetching, int _requested )
    {
      throw new EGIS_Exception( "WebTilesProvider.EndRequests is lost", "", 0 ) ;
    }

    /// <summary>
    /// Composes the tiles of level _level into _bitmap (ARGB pixels, _width x _height) for
    /// _extent. Its body is lost: always raises EGIS_Exception.
    /// </summary>
    public bool getBitmapData(
      DRAROVEL_Extent _extent,
      int[]           _bitmap,
      int             _width,
      int             _height,
      int             _level
    )
    {
      throw new EGIS_Exception( "WebTilesProvider.getBitmapData is lost", "", 0 ) ;
    }

    /// <summary>
    /// Reads the colour and values of the tile pixel at _ptg on level _level. Its body is lost:
    /// always raises EGIS_Exception.
    /// </summary>
    public bool Locate(
      DRAROVEL_Point     _ptg,
      ref DRAROVEL_Color _rgbMapped,
      ref double[]       _nativesVals,
      ref bool           _transparency,
      int                _level
    )
    {
      throw new EGIS_Exception( "WebTilesProvider.Locate is lost", "", 0 ) ;
    }

    /// <summary>
    /// Updates the progress of the pending requests. Its body is lost: always raises
    /// EGIS_Exception.
    /// </summary>
    public void CalculateProgress( int _count )
    {
      throw new EGIS_Exception( "WebTilesProvider.CalculateProgress is lost", "", 0 ) ;
    }

    /// <summary>
    /// Releases what _request holds once it is done. Its body is lost: always raises
    /// EGIS_Exception.
    /// </summary>
    public void Cleanup( WebTileRequest _request )
    {
      throw new EGIS_Exception( "WebTilesProvider.Cleanup is lost", "", 0 ) ;
    }
  }
}
