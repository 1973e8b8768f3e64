/*
 * Gathers statistics for a pixel layer over the part of the statistics extent that overlaps the
 * layer. MakeCalculation sizes the work in layer pixels. Above 2048² cells it either samples at a
 * coarser pixel size or splits the area into tiles. It then binds the requested band names to band
 * indices and runs Collect once per tile. Collect runs CollectBand in mapped mode, native mode, or
 * both, and CollectBand feeds each pixel value into the matching result's Update. The static
 * helpers share state through a LoopContext passed by ref, and the whole run is wrapped in a busy
 * event whose PushEvent can abort it.
 */
namespace LorlaRel.RENNORIX
{
  #region DRAROVEL_StatisticsPixel.MetaClass
  public class DRAROVEL_StatisticsPixel
      : DRAROVEL_StatisticsLayer
  {
    /// <summary>
    /// Singleton metaclass, created once in the static constructor, that reports
    /// DRAROVEL_StatisticsPixel as the actual type and builds new instances for a layer.
    /// </summary>
    public new class MetaClass : DRAROVEL_StatisticsLayer.MetaClass
    {
         public new static readonly DRAROVEL_StatisticsPixel.MetaClass Instance;
      static MetaClass

        (
        )
      {

        DRAROVEL_StatisticsPixel.MetaClass.Instance
              = new DRAROVEL_StatisticsPixel.MetaClass()
             ;
      }

      protected internal MetaClass(
        ) :
        base()
      {
      }

      public override System.Type ActualType
        (
        )
      {
        return typeof(LorlaRel.RENNORIX.DRAROVEL_StatisticsPixel);
      }

      public override object @new(
         DRAROVEL_LayerAbstract _layer
        )
      {
        return
          new LorlaRel.RENNORIX.DRAROVEL_StatisticsPixel(
            _layer
           );
      }

    } // MetaClass

    #region Contexts

    /// <summary>
    /// Carries only the pixel layer, for the band-name checks.
    /// </summary>
    internal struct BandContext
    {
      public DRAROVEL_LayerPixel lp;
    }

    /// <summary>
    /// State for one MakeCalculation run, passed by ref so that BindBands can set the need flags
    /// and the tile loop can move ext_loop.
    /// </summary>
    internal struct LoopContext
    {
      public DRAROVEL_LayerPixel lp;
      /// <summary>
      /// Size of one layer pixel in map units, as computed by PixelSize.
      /// </summary>
      public DRAROVEL_Point lp_px_size;
      public DRAROVEL_StatisticsPixel stats;
      /// <summary>
      /// Set by BindBands when a named band (Value, 0, A, R, G, B, H, S, L) is requested.
      /// </summary>
      public bool need_mapped;
      /// <summary>
      /// Set by BindBands when a numeric band in 1..BandsCount is requested.
      /// </summary>
      public bool need_native;
      /// <summary>
      /// Extent handed to the layer loop: the statistics extent when there is a single tile, and
      /// the current tile's extent otherwise.
      /// </summary>
      public DRAROVEL_Extent ext_loop;
      /// <summary>
      /// Stays 0.0 unless fast statistics sets a coarser sampling size.
      /// </summary>
      public double px_size_loop;
      /// <summary>
      /// Maps each result key to a zero-based band index, or to -1 for named or unrecognised keys.
      /// </summary>
      public LorlaRel.RTL.TDictionary<string, int> binded_bands_dct;
    }

    #endregion

    #region Constants

    /// <summary>
    ///   To how many tiles use small extent
    /// </summary>
    internal const int TILES_LIMIT
     = 2048
    ;

    /// <summary>
    ///   Max number of rows.
    /// </summary>
    internal const int MAX_ROWS
     = 4194304
    ;

    #endregion

    #region Constructor

    /// <summary>
    ///   Create statistics for a pixel layer.
    /// </summary>
    /// <param name="_layer">
    ///   layer reference
    /// </param>
    public DRAROVEL_StatisticsPixel(
       DRAROVEL_LayerAbstract _layer
      ) : base( _layer )
    {
      if ( !(_layer is DRAROVEL_LayerPixel))
        throw new LorlaRel.RENNORIX.EGIS_Exception(
          __Global._rsrc(
            __Global.GIS_RS_ERR_LAYERBADFORMAT
          ),
          (_layer as DRAROVEL_Layer).Name,
          0
        );
    }

    #endregion

    #region EnableStatistics

    /// <summary>
    /// Returns true only when the busy event reports an abort. An empty overlap and a completed run
    /// both return false.
    /// </summary>
    internal override bool MakeCalculation
      (
      )
    {
      DRAROVEL_StatisticsPixel s = this;

      LoopContext ctx = default( LoopContext );
      ctx.stats = s;
      bool aborted = false;
      ctx.lp = (s.Layer as DRAROVEL_LayerPixel);
      ctx.lp_px_size = PixelSize(
        ref ctx ,
        ctx.lp
       );
      // Pixels are only read where the statistics extent overlaps the layer extent.
      var extent
       =  __Global.GisCommonExtent(
        s.eExtent ,
        ctx.lp.Extent
       );
      var extentSize
       = ExtentSize(
        ref ctx ,
        extent
       );
      // Partial pixels count as whole ones, so zero here means there is no overlap and nothing is
      // read.
      var cellsCount
       = CellsCount(
        ref ctx ,
        extentSize ,
        ctx.lp_px_size.X ,
        ctx.lp_px_size.Y
       );
      if (cellsCount == 0)
      {
        return aborted;
      }
      ctx.ext_loop = s.eExtent;
      ctx.px_size_loop = 0.0;

      double ratio = 1;
      var tiles = new System.Drawing.Point(1, 1);

      // tiles size (for max 2048 tiles)
      var tileSize
        = TileSize(
        ref ctx ,
        ctx.lp_px_size ,
        TILES_LIMIT
       );
      // The threshold is 2048² = 4,194,304 cells. For example, a 6000×6000-pixel layer has
      // 36,000,000 cells, which exceeds it.
      if (cellsCount > LorlaRel.RTL.__Global.Power( TILES_LIMIT , 2 ))
      {
        if (s.FastStatistics)
        {
          // This samples about 2048 columns across the extent. For a square extent 10,000 units
          // wide, px_size_loop is 4.8828125, fastCount is 2048 × 2048 = 4,194,304, and with
          // 36,000,000 cells ratio ≈ 0.1165.
          ctx.px_size_loop = ( extentSize.X / TILES_LIMIT );
          var fastCount
            = CellsCount(
            ref ctx ,
            extentSize ,
            ctx.px_size_loop ,
            ctx.px_size_loop
           );
          ratio
            = fastCount * 1.0 / cellsCount;
          cellsCount = fastCount;
        }
        else // dessamble loop to tiles
        {
          // columns and rows
          tiles = TilesGrid(ref ctx ,
            extent ,
            tileSize
           );
        }
      }
      else // it's fast
      {
        // The whole area is read at full resolution, so the fast flag is cleared.
        s.bFastStatistics
         = false;
      }
      s.RegisterStatistic(
        ratio
       );
      // Must run before the doubling below, because it is what sets need_mapped and need_native.
      ctx.binded_bands_dct = BindBands(
         ref ctx
       );
      // Each mode makes its own pass over every pixel, so the progress total counts the cells
      // twice.
      if ( ctx.need_native && ctx.need_mapped)
      {
        cellsCount = 2 * cellsCount;
      }

      s.bBusyEvent.StartEvent(
        __Global._rsrc(
          __Global.GIS_RS_BUSY_STATISTICS_COLLECT
         ),
        cellsCount,
        null
       );
      try
      {
        // With a single tile the loop runs once over the ext_loop set above.
        var tilesCount
         = tiles.X * tiles.Y;
        var lastTile = tilesCount - 1;
        for (int tile = 0; tile <= lastTile; tile ++)
        {
          if (tilesCount > 1)
          {
            // bbox of tile
            var tilePos
              = TilePosition(
              ref ctx ,
              tile ,
              tiles
               );
            ctx.ext_loop
              = TileExtent(
              ref ctx ,
              tilePos ,
              extent ,
              tileSize ,
              ctx.lp_px_size
             );
          }

          // Returning from inside try still runs the finally block, so the band dictionary is
          // freed and EndEvent fires on abort too.
          if (Collect(
            ref ctx ,
            ctx.need_mapped ,
            ctx.need_native
           ))
          {
            aborted = true;
            return aborted;
          }
        }
      }
      finally
      {
        // FreeObject takes a ref object, so the dictionary goes through an object local and the
        // result is written back.
        object bands = ctx.binded_bands_dct;
        LorlaRel.RTL.__Global.FreeObject( ref bands ) ;
        ctx.binded_bands_dct = (LorlaRel.RTL.TDictionary<string,int>)bands;
        s.bBusyEvent.EndEvent();
      }

      return aborted;
    }

    internal override object GetIgnoreValue
      (
      )
    {
      DRAROVEL_StatisticsPixel a = this;

      object noData = (a.Layer as DRAROVEL_LayerPixel).NoDataValue;
      return noData;
    }

    // Returns maximum number of rows.
    internal override int GetFastStatisticsSize
      (
      )
    {
      return
        MAX_ROWS
       ;
    }

    /// <summary>
    /// Every valid band reports Float. Unknown names throw a bad-band error instead of returning
    /// false as CheckField does.
    /// </summary>
    internal override LorlaRel.RENNORIX.DRAROVEL_FieldType VerifyField
      (
        string _name
      )
    {
      DRAROVEL_FieldType fieldType = default( DRAROVEL_FieldType );
      if ( !CheckField(_name, ref fieldType))
        throw new LorlaRel.RENNORIX.EGIS_Exception(
          __Global._rsrc(
            __Global.GIS_RS_ERR_BADPIXELBAND
          ),
          _name,
          0
        );

      return fieldType;
    }

    /// <summary>
    /// A name is valid when it is a numeric band 1..BandsCount, "Value" or "0" on a grid layer, or
    /// one of A, R, G, B, H, S, L on a pixel layer. _type is set to Float even when the name is
    /// invalid.
    /// </summary>
    internal override bool CheckField
      (
        string _name,
        ref  DRAROVEL_FieldType _type
      )
    {
      BandContext ctx = default( BandContext );
      bool valid = true;

      _type  = DRAROVEL_FieldType.Float;

      ctx.lp = fLayer as DRAROVEL_LayerPixel;
      if ( !(IsNativeBand(
        ref ctx ,
        _name
       ) || IsGridBand(
        ref ctx ,
        _name
       ) || IsPixelBand(
        ref ctx ,
        _name
       )))
      {
        valid = false;
      }

      return valid;
    }


    #endregion

    #region DRAROVEL_Statistics

    #region WriteAllFunctions

    /// <inheritdoc/>
    public override void AddAll(

      )
    {
      DRAROVEL_StatisticsPixel stats = this;

      stats.AddAllBands(
        );
    }

    /// <inheritdoc/>
    public override void AddAll(
        DRAROVEL_StatisticalFunctions _functions
      )
    {
      DRAROVEL_StatisticsPixel stats = this;

      stats.AddAllBands(
        _functions
       );
    }

    #endregion

    #region WriteAllBands

    /// <summary>
    ///   Include all bands for Pixel layer.
    /// </summary>
    public void AddAllBands(

      )
    {
      DRAROVEL_StatisticsPixel stats = this;

      stats.AddAllBands(
        DRAROVEL_StatisticalFunctions.StandardStatistics(
        )
       );
    }

    /// <summary>
    ///   Include all bands for Pixel layer.
    /// </summary>
    /// <param name="_functions">
    ///   collection of statistical functions to be used for layer
    /// </param>
    public void AddAllBands(
       DRAROVEL_StatisticalFunctions _functions
      )
    {
      DRAROVEL_StatisticsPixel stats = this;

      stats.Reset(
        );

      DRAROVEL_LayerPixel layer = (stats.Layer as DRAROVEL_LayerPixel);

      // A grid layer gets one "Value" band, and a pixel layer gets A, R, G and B. H, S and L pass
      // CheckField but are not added here. Any other layer throws.
      if (layer.IsGrid(
        ))
      {
        stats.Add(
          "Value",
          _functions,
          layer.NoDataValue
         );
      }
      else if (layer.IsPixel(
        ))
      {
        stats.Add(
          "A",
          _functions,
          layer.NoDataValue
         );
        stats.Add(
          "R",
          _functions,
          layer.NoDataValue
         );
        stats.Add(
          "G",
          _functions,
          layer.NoDataValue
         );
        stats.Add(
          "B",
          _functions,
          layer.NoDataValue
         );
      }
      else
        throw new LorlaRel.RENNORIX.EGIS_Exception(
          __Global._rsrc(
            __Global.GIS_RS_ERR_LAYERBADFORMAT
          ),
          (stats.Layer as DRAROVEL_Layer).Name,
          0
        );
    }

    #endregion

    #region DRAROVEL_Statistics

    /// <inheritdoc/>
    public override bool LoadFromFile(
       string _path
      )
    {
      // The .aux.xml reader is tried on the same path only when the base loader returns false.
      return

         base.LoadFromFile( _path ) ||
         T_StatisticsIO.ReadAuxXml(
         _path ,
        fLayer as DRAROVEL_LayerPixel
       )
      ;
    }

    /// <inheritdoc/>
    public override bool LoadFromFile(

      )
    {
      bool loaded = base.LoadFromFile();

      if ( !loaded)
      {
        // The suffix is appended to the full layer path, so "dem.tif" becomes "dem.tif.aux.xml".
        string auxPath = AuxFilePath(
          (fLayer as DRAROVEL_Layer).Path
         );
        loaded = LoadFromFile(auxPath);
      }
      return loaded;
    }

    #region DRAROVEL_Statistics

    /// <inheritdoc/>
    public override LorlaRel.RENNORIX
    .DRAROVEL_StatisticsLayer.MetaClass
     GetMetaClass
        (

        )
    {
      return
        LorlaRel.RENNORIX.DRAROVEL_StatisticsPixel.MetaClass.Instance;
    }
    #endregion
    #endregion
    #endregion

    #region INTERNAL METHODS

    #region Statistics

    /// <summary>
    /// Absolute differences keep width and height positive even when min and max are swapped.
    /// </summary>
    internal static DRAROVEL_Point ExtentSize(
        ref  LoopContext a ,
       LorlaRel.RENNORIX.DRAROVEL_Extent b
      )
    {
      DRAROVEL_Point size = new LorlaRel.RENNORIX.DRAROVEL_Point();
      size.X = LorlaRel.RTL.__Global.Abs(
        b.XMax - b.XMin
       );
      size.Y = LorlaRel.RTL.__Global.Abs(
        b.YMax - b.YMin
       );
      return size;
    }

    /// <summary>
    /// Divides the layer extent by its bitmap size. For example, a 1000×500 extent at 2000×1000
    /// pixels gives 0.5×0.5.
    /// </summary>
    internal static DRAROVEL_Point PixelSize(
        ref  LoopContext a ,
       DRAROVEL_LayerPixel b
      )
    {
      DRAROVEL_Point extentSize = ExtentSize(
        ref a ,
        a.lp.Extent
       );
      DRAROVEL_Point pixelSize = new LorlaRel.RENNORIX.DRAROVEL_Point();
      pixelSize.X = extentSize.X / a.lp.BitWidth;
      pixelSize.Y = extentSize.Y / a.lp.BitHeight;

      return pixelSize;
    }

    /// <summary>
    /// Counts the cells needed to cover the size, rounding each axis up unless it is already whole
    /// within GisIsSameValue tolerance. For example, 10.2×5 units with 1-unit cells gives 11 × 5 =
    /// 55.
    /// </summary>
    internal static long CellsCount(
        ref  LoopContext a ,
        DRAROVEL_Point b ,
       double c ,
       double d
      )
    {
      double cols = b.X / c;
      double rows = b.Y / d;
      long colsCount =
        LorlaRel.RTL.__Global.TruncS(cols);
      if ( !__Global.GisIsSameValue(
        cols ,
        (double)colsCount
       )) colsCount ++;
      long rowsCount =
        LorlaRel.RTL.__Global.TruncS(rows);
      if ( !__Global.GisIsSameValue(
        rows ,
        (double)rowsCount
       )) rowsCount ++;
      long count = colsCount *
        rowsCount ;
      return count;
    }

    /// <summary>
    /// The tile side is always TILES_LIMIT layer pixels, taken from the context pixel size;
    /// 0.5-unit pixels give 1024-unit tiles.
    /// </summary>
    internal static DRAROVEL_Point TileSize(
        ref  LoopContext a ,
        DRAROVEL_Point b ,
       int c
      )
    {
      DRAROVEL_Point size = new LorlaRel.RENNORIX.DRAROVEL_Point();
      size.X = a.lp_px_size.X * TILES_LIMIT;
      size.Y = a.lp_px_size.Y * TILES_LIMIT;
      return size;
    }

    /// <summary>
    /// Each axis gets floor(size / tile) + 1 tiles. For example, a width of 2500 with 1024-unit
    /// tiles gives floor(2.44) + 1 = 3 columns.
    /// </summary>
    internal static System.Drawing.Point TilesGrid(
        ref  LoopContext a ,
       DRAROVEL_Extent b ,
        DRAROVEL_Point c
      )
    {
      int cols;

      int rows;

      DRAROVEL_Point extentSize = ExtentSize(
        ref a ,
        b
       );
      cols
        =   (   LorlaRel.RTL.__Global.FloorS(
        extentSize.X / c.X
        )  + 1);
      if (__Global.GisIsSameValue(
        extentSize.X ,
        cols * c.X
       )) cols --;
      rows
        =   (   LorlaRel.RTL.__Global.FloorS(
        extentSize.Y / c.Y
        )  + 1);
      if (__Global.GisIsSameValue(
        extentSize.Y ,
        rows * c.Y
       )) rows --;

      var grid = new System.Drawing.Point(
        cols ,
       rows
      );
      return grid;
    }

    /// <summary>
    /// Tiles are numbered row by row; with 3 columns, tile 7 is column 1, row 2.
    /// </summary>
    internal static System.Drawing.Point TilePosition(
        ref  LoopContext a ,
       int b ,
        System.Drawing.Point c
      )
    {
      int col = b % c.X;
      int row = b / c.X;
      var position = new System.Drawing.Point(
        col ,
       row
      );
      return position;
    }

    /// <summary>
    /// The tile origin is measured from the overlap extent, and the result is clipped to the
    /// statistics extent. With origin 0, 1024-unit tiles, 0.5-unit pixels and column 1, xmin =
    /// 1024.0005 and xmax = 2047.7505.
    /// </summary>
    internal static DRAROVEL_Extent TileExtent(
        ref  LoopContext a ,
        System.Drawing.Point
         b ,
        DRAROVEL_Extent c ,
        DRAROVEL_Point d ,
        DRAROVEL_Point e
      )
    {
      double xmin =
        c.XMin
        + b.X * d.X
        + 0.001  * e.X
       ;
        double ymin;


      double xmax =
        xmin
        + d.X - 0.5 * e.X
       ;
        ymin =
        c.YMin
        + b.Y * d.Y
        + 0.001  * e.Y
       ;


      double ymax =
        ymin
        + d.Y - 0.5 * e.Y
       ;
      DRAROVEL_Extent extent
        =  __Global.GisCommonExtent(
        a.stats.eExtent ,
        __Global.GisExtent(
          xmin ,
          ymin ,
          xmax ,
          ymax
        )
       );
      return extent;
    }

    /// <summary>
    /// Each key is bound as follows. A named band maps to -1 and sets need_mapped. A numeric key
    /// 1..BandsCount maps to its zero-based index, so "3" becomes 2, and sets need_native. Anything
    /// else maps to -1 and sets no flag.
    /// </summary>
    internal static LorlaRel.RTL.TDictionary<string, int>
     BindBands(
        ref  LoopContext a
       )
    {

      int bandNo;

      var bands
        = new LorlaRel.RTL.TDictionary<string, int>();
      a.need_mapped = false;
      a.need_native = false;
      var keys = a.stats.dStatisticResults.Keys;
      if (keys != null)
      {
        var keysEnum = keys.GetEnumerator();
        try
        {
          while (keysEnum.MoveNext())
          {
            var item = keysEnum.Current;
            if ((item == "Value")
              ||
              (item == "0")
              ||
              (item == "A")
              ||
              (item == "R")
              ||
              (item == "G")
              ||
              (item == "B")
              ||
              (item == "H")
              ||
              (item == "S")
              ||
              (item == "L")
              )
            {
              a.need_mapped = true;
              bands.Add(item, -1);
            }
            else if (LorlaRel.RTL.__Global.TryStrToInt(
              item , out bandNo
             ) &&  ! (bandNo > a.lp.BandsCount
            )
            && bandNo > 0)
            {
              a.need_native = true;
              bands.Add(item, bandNo - 1);
            }
            else
            {
              bands.Add(item, -1);
            }
          }
        }
        finally
        {
          keysEnum.Dispose();
        }
      }

      return bands;
    }

    /// <summary>
    /// Walks the pixels of ext_loop in mode b, where 0 reads named values and -1 reads native
    /// bands. For each pixel it updates every result that applies in that mode and skips the rest
    /// with continue. Any other b value feeds NaN to every result.
    /// </summary>
    internal static bool CollectBand(
        ref  LoopContext a ,
       int b
      )
    {
      DRAROVEL_PixelItem pixel;

      LorlaRel.RENNORIX.DRAROVEL_StatisticsResult result;

      string band;

      double value;

      int bandIndex;

      LorlaRel.RTL.TDictionary<string, DRAROVEL_StatisticsLayerResult>
       results;

      bool aborted = false;
      result = null ;

      var loop = a.lp.Loop(
        a.ext_loop ,
        a.px_size_loop ,
       false ,
        a.stats.fShape as DRAROVEL_Shape ,
       a.stats.sDe9im ,
        b ,
       false
      );
      if (loop != null)
      {
        var pixelsEnum = loop.GetEnumerator();
        if (pixelsEnum != null)
        {
          try
          {
            while (pixelsEnum.MoveNext())
            {
              var item = pixelsEnum.Current;
              // Checked per pixel; on abort the result touched last gets Complete called before
              // returning.
              if (a.stats.bBusyEvent.PushEvent())
              {
                aborted = true;
                if (result != null)
                {
                  result.Complete();
                }
                return aborted;
              }
              pixel = item as DRAROVEL_PixelItem;
              result = null;

              // get all known bands
              results = a.stats.dStatisticResults;

              if (results != null)
              {
                var resultsEnum = results.GetEnumerator();
                try
                {
                  while (resultsEnum.MoveNext())
                  {
                    var pair = resultsEnum.Current; result = pair.Value;
                    band = pair.Key;

                    switch (b)
                    {
                      // A -1 entry is a named or unrecognised key, so it is skipped in this mode.
                      case -1 : // native bands
                      bandIndex
                        = a.binded_bands_dct[
                        band ];
                      if (bandIndex > - 1)
                      { value
                        = pixel.Bands[
                        bandIndex ];
                      }
                      else
                      {
                        continue ;
                      }
                      break ;

                      case 0 : // classic bands

                      // "Value" and "0" both read the single grid value, while A through L read
                      // colour channels.
                      if (band == "Value")
                      { value
                        = pixel.Value ;
                      }
                      else

                      if (band == "0")
                      { value
                        = pixel.Value ;
                      }
                      else
                      if (band == "A")
                      {
                        value
                        = pixel.Color.A ;
                      }
                      else
                      if (band == "R")
                      {
                        value
                        = pixel.Color.R ;
                      }
                      else
                      if (band == "G")
                      {
                        value
                        = pixel.Color.G ;
                      }
                      else
                      if (band == "B")
                      {
                        value
                        = pixel.Color.B ;
                      }
                      else
                      if (band == "H")
                      {
                        value
                        = pixel.Color.H ;
                      }
                      else
                      if (band == "S")
                      {
                        value
                        = pixel.Color.S ;
                      }
                      else
                      if (band == "L")
                      {
                        value
                        = pixel.Color.L ;
                      }
                      else
                      {
                        // Numeric band keys land here and are skipped in mapped mode.
                        continue ;
                      }

                      break;

                      default :
                        value = System.Double.NaN;
                      break;
                    }
                    result.Update(
                      (object)value
                    );
                  }
                }
                finally
                {
                  resultsEnum.Dispose();
                }
              }
            }
          }
          finally
          {
            pixelsEnum.Dispose();
          }
        }
      }

      return aborted;
    }

    /// <summary>
    /// The mapped pass runs before the native pass, each over the whole tile. The first abort stops
    /// the work and returns true.
    /// </summary>
    internal static bool Collect(
        ref  LoopContext a ,
       bool b ,
       bool c
      )
    {
      if (b)
      {
        int mappedMode = 0;

        bool abortedMapped = CollectBand(
          ref a ,
          mappedMode
         );
        if (abortedMapped) return abortedMapped;
      }

      if (c)
      {
        int nativeMode = - 1;

        bool abortedNative = CollectBand(
          ref a ,
          nativeMode
         );
        if (abortedNative) return abortedNative;
      }

      return false;
    }

    #region Bands

    /// <summary>
    /// Accepts numbers 1..BandsCount. For example, with 3 bands "2" is native but "0" is not,
    /// because "0" is a grid band name.
    /// </summary>
    internal static bool IsNativeBand(
        ref  BandContext a ,
       string b
      )
    {
      int bandNo = - 1;
      LorlaRel.RTL.__Global.TryStrToInt(
        b , out bandNo
       );
      return
        bandNo <= a.lp.BandsCount
        && bandNo > 0
       ;
    }

    /// <summary>
    /// "0" is accepted as another name for "Value" on grid layers.
    /// </summary>
    internal static bool IsGridBand(
        ref  BandContext a ,
       string b
      )
    {
      return a.lp.IsGrid() && (
        ( b == "Value")
        || ( b == "0")
        )
       ;
    }

    internal static bool IsPixelBand(
        ref  BandContext a ,
       string b
      )
    {
      return a.lp.IsPixel(
        ) && (
        ( b == "A")
        || ( b == "R")
        || ( b == "G")
        || ( b == "B")
        || ( b == "H")
        || ( b == "S")
        || ( b == "L")
        )
       ;
    }
    #endregion

    #region Other

    /// <summary>
    /// Appends the sidecar suffix to the full path, keeping the original extension.
    /// </summary>
    internal static string AuxFilePath(
       string a
      )
    {
      return
        a
        +".aux.xml"
       ;
    }

    #endregion
    #endregion

    #endregion

  }
  #endregion
}
