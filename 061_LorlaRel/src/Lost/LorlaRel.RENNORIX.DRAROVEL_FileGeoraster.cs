namespace LorlaRel.RENNORIX
{
  using System;

  using LorlaRel.RTL;

  /// <summary>
  ///   Oracle GeoRaster reader of a georaster layer, written from its callers
  ///   (DRAROVEL_LayerGeoraster and its sub-layer, the georaster tile caches). The layer sets the
  ///   connection (Db, SQLParameters) and the raster table (TableName, WhereFilter); Open reads
  ///   the raster description (size, blocks, bands, cell depth, compression, pixel size, extent),
  ///   SetScope/MoveFirst/MoveNext/Eof walk the blocks of a window into the band buffers
  ///   (BandR, BandG, BandB, this[band]). The reading of the GeoRaster metadata and blocks from
  ///   the server is lost: those members raise; until a raster is read the description stays
  ///   empty (no bands), which the layer takes as nothing to draw.
  /// </summary>
  internal class DRAROVEL_FileGeoraster : DRAROVEL_ObjectDisposable
  {
    internal DRAROVEL_LayerGeoraster Layer ;
    private T_SDERasterBand[] FBands ;

    /// <summary>
    ///   Creates the reader of a layer.
    /// </summary>
    /// <param name="_layer">
    ///   layer that owns the reader
    /// </param>
    public DRAROVEL_FileGeoraster( DRAROVEL_LayerGeoraster _layer )
    {
      Layer = _layer ;
      RasterIdList = new TStringList() ;
      FBands = new T_SDERasterBand[0] ;
      Extent = __Global.GisNoWorld() ;
    }

    /// <inheritdoc/>
    protected internal override void doDestroy()
    {
      object obj = RasterIdList ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      RasterIdList = null ;
      base.doDestroy() ;
    }

    /// <summary>Database connection used for the queries.</summary>
    public DRAROVEL_DbAbstract Db { get ; set ; }

    /// <summary>Connection parameters of the layer.</summary>
    public TStringList SQLParameters { get ; set ; }

    /// <summary>Table holding the GeoRaster objects.</summary>
    public String TableName { get ; set ; }

    /// <summary>Condition that picks one raster of the table.</summary>
    public String WhereFilter { get ; set ; }

    /// <summary>GeoRaster column of the table.</summary>
    public String ColumnName { get ; set ; }

    /// <summary>Raster ids found by OpenFull, one per raster of the table.</summary>
    public TStringList RasterIdList { get ; private set ; }

    /// <summary>Width of the raster in cells.</summary>
    public int RasterColumns { get ; private set ; }

    /// <summary>Height of the raster in cells.</summary>
    public int RasterRows { get ; private set ; }

    /// <summary>Number of bands; 0 while no raster is read.</summary>
    public int RasterBands { get ; private set ; }

    /// <summary>Width of a block in cells.</summary>
    public int ColumnBlockSize { get ; private set ; }

    /// <summary>Height of a block in cells.</summary>
    public int RowBlockSize { get ; private set ; }

    /// <summary>Size in bytes of the cell buffer of a band.</summary>
    public int CellBufferSize { get ; private set ; }

    /// <summary>Cell depth as the GeoRaster names it.</summary>
    public String CellDepth { get ; private set ; }

    /// <summary>Compression as the GeoRaster names it.</summary>
    public String CompressionType { get ; private set ; }

    /// <summary>True for a grid (a single band of values), false for an image.</summary>
    public bool IsGrid { get ; private set ; }

    /// <summary>Size of a cell along X.</summary>
    public double PixelSizeX { get ; private set ; }

    /// <summary>Size of a cell along Y.</summary>
    public double PixelSizeY { get ; private set ; }

    /// <summary>Extent of the raster.</summary>
    public DRAROVEL_Extent Extent { get ; private set ; }

    /// <summary>Buffers of band _index (from 0) for the current block.</summary>
    internal T_SDERasterBand this[ int _index ]
    {
      get { return FBands[ _index ] ; }
    }

    /// <summary>Red band (or the only band) of the current block.</summary>
    internal T_SDERasterBand BandR
    {
      get { return FBands.Length > 0 ? FBands[ 0 ] : null ; }
    }

    /// <summary>Green band of the current block; the red one for a single band.</summary>
    internal T_SDERasterBand BandG
    {
      get { return FBands.Length > 1 ? FBands[ 1 ] : BandR ; }
    }

    /// <summary>Blue band of the current block; the red one for a single band.</summary>
    internal T_SDERasterBand BandB
    {
      get { return FBands.Length > 2 ? FBands[ 2 ] : BandR ; }
    }

    private static EGIS_Exception lost( String _member )
    {
      return new EGIS_Exception(
        "DRAROVEL_FileGeoraster." + _member + " is lost: the GeoRaster reader is not in this build",
        "", 0 ) ;
    }

    /// <summary>Reads the description of the raster picked by TableName and WhereFilter.</summary>
    public void Open()
    {
      throw lost( "Open" ) ;
    }

    /// <summary>Reads the raster ids of the table (RasterIdList) and the GeoRaster column.</summary>
    public void OpenFull()
    {
      throw lost( "OpenFull" ) ;
    }

    /// <summary>Layers (rasters) that the connection offers.</summary>
    public TList<DRAROVEL_LayerInfo> GetAvailableLayers()
    {
      throw lost( "GetAvailableLayers" ) ;
    }

    /// <summary>Fills the palette from the raster's colour map; false when it has none.</summary>
    public bool FillColorMap( ref DRAROVEL_Color[] _palette )
    {
      throw lost( "FillColorMap" ) ;
    }

    /// <summary>Coordinate system of the raster as WKT.</summary>
    public String GetProjectionWKT()
    {
      throw lost( "GetProjectionWKT" ) ;
    }

    /// <summary>Minimum, maximum and no-data value from the raster's statistics; false when it has none.</summary>
    public bool GetStatistic( ref float _min, ref float _max, ref float _nodata )
    {
      throw lost( "GetStatistic" ) ;
    }

    /// <summary>Sets the window and the zoom of the block walk.</summary>
    public void SetScope( DRAROVEL_Extent _extent, double _zoom )
    {
      throw lost( "SetScope" ) ;
    }

    /// <summary>Reads the first block of the window.</summary>
    public void MoveFirst()
    {
      throw lost( "MoveFirst" ) ;
    }

    /// <summary>Reads the next block of the window.</summary>
    public void MoveNext()
    {
      throw lost( "MoveNext" ) ;
    }

    /// <summary>True after the last block of the window.</summary>
    public bool Eof()
    {
      throw lost( "Eof" ) ;
    }
  }
}
