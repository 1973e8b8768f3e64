// Stands in for the lost Mapbox-style engine T_MVTStyler behind DRAROVEL_MVTStyler.
//
// DRAROVEL_MVTStyler wraps it: the web-tiles and MVT layers set its pixel size factor, parse a
// style and sprites with it, let it sort and style the sub-layers and read its background colour
// and sprites. Nothing of the engine stands in the tree, so every member but the pixel size factor
// raises EGIS_Exception("MVT styling is not available").
namespace LorlaRel.Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// Vector tile style engine used by DRAROVEL_MVTStyler. Plain stand-in: nothing is parsed.
  /// </summary>
  internal class T_MVTStyler
  {
    /// <summary>
    /// Message of the error that every styling member raises.
    /// </summary>
    internal const String NOT_AVAILABLE = "MVT styling is not available" ;

    /// <summary>
    /// Factor applied to pixel sizes of the style.
    /// </summary>
    public double PixelSizeFactor { get ; set ; }

    /// <summary>
    /// Clears the parsed style. Always raises EGIS_Exception.
    /// </summary>
    public void Clear()
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "", 0 ) ;
    }

    /// <summary>
    /// Parses the style file _path. Always raises EGIS_Exception.
    /// </summary>
    public void ParseStyle( String _path )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, _path, 0 ) ;
    }

    /// <summary>
    /// Parses the sprites at _path. Always raises EGIS_Exception.
    /// </summary>
    public void ParseSprites( String _path, String _key )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, _path, 0 ) ;
    }

    /// <summary>
    /// Builds the params of _layer for zoom level _level. Always raises EGIS_Exception.
    /// </summary>
    public void BuildParams( DRAROVEL_Layer _layer, int _level )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "", 0 ) ;
    }

    /// <summary>
    /// Sorts _layers in style order. Always raises EGIS_Exception.
    /// </summary>
    public void SortLayers( LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract> _layers )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "", 0 ) ;
    }

    /// <summary>
    /// Sprite named _name. Always raises EGIS_Exception.
    /// </summary>
    public DRAROVEL_SymbolAbstract GetSprite( String _name )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, _name, 0 ) ;
    }

    /// <summary>
    /// Url of the style's sprites. Always raises EGIS_Exception.
    /// </summary>
    public String GetSpritesUrl()
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "", 0 ) ;
    }

    /// <summary>
    /// Background colour of the style. Always raises EGIS_Exception.
    /// </summary>
    public DRAROVEL_Color BackgroundColor
    {
      get { throw new EGIS_Exception( NOT_AVAILABLE, "", 0 ) ; }
    }
  }
}
