/*
 * Renders a map layer from pre-cut image tiles, fetched either by URL templates or by SQL queries
 * against an MBTiles or GeoPackage SQLite file. setUp parses the layer's ini-style parameters into
 * tile geometry, a table of levels of detail (lstLod), URL templates and cache settings; it must
 * run before any drawing, because every later method indexes lstLod and the templates. When
 * drawing or locating, the code picks a level from the current pixel density (updateLODs or
 * cachedLocateLocation, both through getLevel). It then lists the tiles covering the visible
 * extent and hands each expanded URL to the shared WebTilesProvider (updateToExtent), which
 * assembles the bitmap. FetchTiles and CountTiles reuse the same tile enumeration to prefetch or
 * count tiles over ranges of levels.
 */
namespace LorlaRel.RENNORIX {
    using System ;
    using System.Collections.Generic ;
    using System.Drawing ;
    using LorlaRel.RTL ;


    /// <summary>
    ///   Web tiled layer supporting XYZ, TMS, Google.
    /// </summary>
    public class DRAROVEL_LayerWebTiles : DRAROVEL_LayerPixel
    {
        /// <summary>
        ///   Meta layer information and create routines.
        /// </summary>
        public class MetaClass : DRAROVEL_LayerPixel.MetaClass {

            /// <summary>
            ///   Meta information for internal purposes.
            /// </summary>
            public static readonly new DRAROVEL_LayerWebTiles.MetaClass Instance ;
                /// <summary>
                ///   Object constructor.
                /// </summary>
                protected internal MetaClass(
                    ) : base(
                        ) {}

                /// <summary>
                /// The single shared MetaClass instance is created once, in the static constructor,
                /// and GetMetaClass hands it out for every layer of this type.
                /// </summary>
                static MetaClass() {
                    Instance = new LorlaRel.RENNORIX.DRAROVEL_LayerWebTiles.MetaClass() ;
                }

            /// <summary>
            ///   Actual wrapped type.
            /// </summary>
            /// <returns>
            ///   Type.
            /// </returns>
            public override System.Type ActualType(
                ) {
                // Reports the layer class this meta object stands for, so generic code can learn
                // the concrete type without making a layer.
                return typeof( DRAROVEL_LayerWebTiles ) ;
            }

            /// <summary>
            ///   Object instantiator.
            /// </summary>
            /// <returns>
            ///   Instance.
            /// </returns>
            public override  object @new(
                ) {
                // Factory used through the meta object: it makes a layer with the default
                // constructor, which sets up the provider, queue manager and empty lists but reads
                // no parameters until setUp.
                return new DRAROVEL_LayerWebTiles(
                 ) ;
            }
        }  // END of internal class MetaClass

        #region Private

            /// <summary>
            /// While true, updateToExtent passes this flag to the provider's BeginRequests and
            /// EndRequests, so the provider can tell a bulk prefetch apart from normal drawing.
            /// </summary>
            internal bool                        // set while tiles are being fetched
                isFetching       ;
            /// <summary>
            /// Holds one to four templates (Url1..Url4), or a single SQL query for SQLite-based
            /// storage; updateToExtent picks one by tile column modulo the count.
            /// </summary>
            internal LorlaRel.RTL.TStringList    // list containing Url[_index]
                urlTemplates     ;
            internal int
                xStartLevel      ;                // first zoom level
            internal int
                xEndLevel        ;                // last zoom level
            /// <summary>
            /// A level below this, after adding xOffsetLevel, is raised to it when choosing a
            /// drawing level.
            /// </summary>
            internal int
                xStartLevelForced;                // enforce minimal zoom level
            /// <summary>
            /// Subtracted from the level index before it selects the LOD Id and before the quadkey
            /// is built, so service numbering can differ from lstLod indexing.
            /// </summary>
            internal int
                xOffsetLevel     ;                // default offset for the level value
            internal int
                xOffsetRow       ;                // default offset for the Y value
            internal int
                xOffsetColumn    ;                // default offset for the X value
            internal string
                mimeFmt          ;                // extension for tile service
            internal int
                imgFormat        ;                // image format - 0 jpg, 1 - png, 2 - pbf
            /// <summary>
            /// 0 means rows count down from the top (DOWNRIGHT); 1 means rows are flipped so row 0
            /// is the bottom (UPRIGHT).
            /// </summary>
            internal int
                urlOrder_         ;               // tile order (RIGHT,DOWN, RIGHT,UP)
            /// <summary>
            /// Used to build automatic LODs and their tile ranges; for GeoPackage it comes from
            /// gpkg_tile_matrix_set instead.
            /// </summary>
            internal DRAROVEL_Extent
                worldExtent      ;                // extent at the default (lowest) resolution level
            internal DRAROVEL_Extent
                fullExtent       ;                // default extent taken from the ini file (Extent)
            internal DRAROVEL_Point
                topLeftPoint     ;                // default top-left point for generating URLs
            internal System.Drawing.Point
                tileSize         ;
            /// <summary>
            /// Number of tile columns (X) and rows (Y) at level 0; a value of zero or less in
            /// either turns off tiling, and the whole visible extent is then asked for as one
            /// image.
            /// </summary>
            internal System.Drawing.Point
                rowsAndColumns   ;
            /// <summary>
            /// Divides the viewer PPI in getLevel, so a service made for another pixel density
            /// still maps to sensible levels.
            /// </summary>
            internal int
                DPI              ;                // number of pixels in one inch of image
            internal bool
                expirationsDisabled   ;           // disable expiration of cached tiles
            internal bool
                isOffline        ;                // use offline mode
            internal bool
                fileCache        ;                // use file cache
            internal string
                cachePath        ;                  // cache file path
            internal string
                cacheName        ;                  // cache name derived from the url
            internal string
                userAgent        ;
            internal string
                referer          ;
            internal string
               userLogin         ;
            internal string
               userPassword      ;
            internal string
               proxyUrl          ;
            internal int
               timeOut           ;
            /// <summary>
            /// Typed as object and cast to Internal.WebTilesProvider at each use; it is created in
            /// the constructor and freed in doDestroy.
            /// </summary>
            internal object
                provider                ;
            /// <summary>
            /// Created in the constructor with Layer set to this layer, and initialised at the end
            /// of setUp.
            /// </summary>
            internal object
                managerQueue            ;
            internal TGetStrProc
                logTileRequest          ;
            internal int
                maxThreads        ;
            /// <summary>
            /// Connection parameters for the SQLite file, built in setUp for MBTiles and GeoPackage
            /// and kept for the life of the layer.
            /// </summary>
            internal TStringList
              sqlitedb                  ;
            /// <summary>
            /// Set for both MBTiles and GeoPackage; when true, templates are SQL and are not
            /// resolved as relative file paths.
            /// </summary>
            internal bool
              isMBTiles                 ;
            internal string
                style            ;

            internal string
                stylePassword ;

            internal string
                spritesUrl ;

            /// <summary>
            /// Read from PixelSizeFactor (default 1) and passed to the vector tile styler before it
            /// parses the style.
            /// </summary>
            internal double
                pixelSizeFactor ;
            /// <summary>
            /// Created only when a Style parameter is given; otherwise it stays null.
            /// </summary>
            internal object
                styler                  ;
            /// <summary>
            /// The Progressive value read in setUp, kept apart from the live Progressive property.
            /// </summary>
            internal bool
                isProgressiveDefault    ;

            /// <summary>
            /// Levels of detail ordered from coarse to fine; index i is the level used by
            /// updateToExtent, getLevel and the {level} Id lookup (shifted by xOffsetLevel).
            /// </summary>
            internal protected TList<DRAROVEL_LayerWebTileLod>
                lstLod ;

            /// <summary>
            /// When not empty, setUp reads parameters from this path instead of Path.
            /// </summary>
            internal protected string
                FPathEx ;
        #endregion Private

        #region Private routines

            /// <summary>
            /// Returns the LOD at the given lstLod index with no bounds check beyond that of the
            /// list; used by the Lods indexer.
            /// </summary>
            internal  DRAROVEL_LayerWebTileLod tileLoD(
                int _index
            ) {
                return lstLod[ _index ] ;
            }

            /// <summary>
            /// Number of LODs currently built, exposed through LodsCount.
            /// </summary>
            internal int countLODs(
                               ) {
                return lstLod.Count ;
            }

            /// <summary>
            /// Chooses the lstLod index for the current viewer canvas and queues the tiles covering
            /// it, returning that index, -1 for untiled layers, or 0 when the chosen level falls
            /// under xOffsetLevel (then nothing is queued).
            /// </summary>
            internal int updateLODs(
                ) {
                int ret           ;
                int width         ;
                int height        ;
                DRAROVEL_Extent ext   ;
                double res        ;
                int startLevel    ;

                // Returned unchanged when the level falls under xOffsetLevel, so callers then get
                // level 0.
                ret          = 0 ;

                // Canvas size in pixels; it is both the pixel density base here and the overload
                // limit inside updateToExtent.
                width  = Viewer.Ref.ViewerParent.ControlCanvasWidth() ;
                height = Viewer.Ref.ViewerParent.ControlCanvasHeight() ;

                // The full canvas rectangle in map coordinates, then converted back to the layer's
                // native coordinate system so it matches LOD resolutions and tile origins.
                ext    = Viewer.Ref.ScreenToMapRect( LorlaRel.RTL.__Global.Rect( 0, 0, Viewer.Ref.ViewerParent.ControlCanvasWidth(), Viewer.Ref.ViewerParent.ControlCanvasHeight() ) ) ;
                ext    = UnprojectExtent( ext ) ;

                // Level selection only makes sense for tiled layers; untiled ones use level -1,
                // which updateToExtent reads as a single image request.
                if ( ( rowsAndColumns.X > 0  )
                     && ( rowsAndColumns.Y > 0  ) ) {

                    // Pixels per native map unit, the smaller of the two axes: for example 800x600
                    // pixels over 4000x3000 units gives min(0.2, 0.2) = 0.2.
                    if( ext.XMax - ext.XMin > 1e-10 ) {
                        res  = LorlaRel.RTL.__Global.Min( width  / ( ext.XMax - ext.XMin ) ,
                                                          height / ( ext.YMax - ext.YMin )
                                                        ) ;
                    }
                    else {
                        // A zero-width extent would divide by zero, so a tiny width stands in and
                        // gives a very large density, which getLevel maps to its fallback level.
                        res = Viewer.Ref.ViewerParent.ControlCanvasWidth() / 1e-10 ;
                    }

                    startLevel = getLevel( res ) ;
                    // Clamp order matters: first raise to the forced start level, then give up
                    // under the offset, then cap at the end level and finally at the last built
                    // LOD so lstLod[startLevel] is in range.
                    if     ( startLevel   + xStartLevel < xStartLevelForced + xOffsetLevel )
                             startLevel   = xStartLevelForced + xOffsetLevel - xStartLevel ;
                    // Levels under the offset have no valid LOD Id after subtracting xOffsetLevel,
                    // so nothing is requested and 0 is returned.
                    if     ( startLevel   < xOffsetLevel   )         return ret ;
                    if     ( startLevel   + xStartLevel > xEndLevel   ) startLevel   = xEndLevel   - xStartLevel ;
                    if     ( startLevel       >= lstLod.Count ) startLevel = lstLod.Count - 1 ;
                }
                else {
                    startLevel = -1 ;
                }

                // Uses the canvas size so the overload guard in updateToExtent applies; the last
                // argument false means tiles are really queued, not just counted.
                updateToExtent( width, height, ext, startLevel, false ) ;
                ret        = startLevel ;

                return ret ;
            }

            /// <summary>
            /// Works out the tile rectangle covering the canvas extent at one level and, unless
            /// only counting, builds one URL per tile and queues it with the provider. It returns
            /// the size of the tile rectangle, or 0 when the visible area would need too many
            /// tiles. Width and height of -1 (used by FetchTiles and CountTiles) turn off that
            /// guard.
            /// </summary>
            internal int updateToExtent(
                          int          _width        ,
                          int          _height       ,
                          DRAROVEL_Extent  _canvas_extent,
                          int          _level        ,
                          bool         _request_cnt
                       ) {
                DRAROVEL_Extent tileExt = new DRAROVEL_Extent() ;
                DRAROVEL_Extent visExt ;
                int level, cI, cJ, y, x, left, right, top, bottom,
                    rangeX, rangeY, ret, requested ;
                string s           ;
                string surl        ;
                double tlX, tlY     ;
                DRAROVEL_LayerWebTileLod webTile = null ;
                bool center           ;
                int fwidth,
                    fheight,
                    tileWidth,
                    tileHeight,
                    pixWidth          ;

                ret    = 0 ;
                level  = _level ;
                y      = 0 ;
                x      = 0 ;
                tlX    = 0 ;
                tlY    = 0 ;
                fwidth     = 0 ;
                fheight     = 0 ;
                rangeY = 0 ;

                // Only the overlap of the requested extent and the layer extent is filled; tiles
                // outside it are skipped below.
                visExt = __Global.GisCommonExtent( _canvas_extent, Extent ) ;

                // For tiled layers, _level must be a valid lstLod index; callers clamp it before
                // calling.
                if   ( ( rowsAndColumns.X > 0) && ( rowsAndColumns.Y > 0 ) ) {
                    webTile     = lstLod[_level] ;
                    rangeX       = webTile.TilesRange.Right  - webTile.TilesRange.Left + 1 ;
                    rangeY       = webTile.TilesRange.Bottom - webTile.TilesRange.Top  + 1 ;
                    // Tile size in map units, i.e. tile pixels times units per pixel: 256 pixels
                    // at resolution 10 gives tlX = 2560.
                    tlX          = webTile.TileSize.X / ( 1.0 / webTile.Resolution )        ;
                    tlY          = webTile.TileSize.Y / ( 1.0 / webTile.Resolution )        ;

                    // Column index of the first visible tile counted from the LOD origin: with
                    // TopLeft.X = 0, XMin = 6000 and tlX = 2560, left = trunc(2.34) = 2; the
                    // visible width 10000 then gives right = 2 + 3 + 1 = 6.
                    left        = (int)LorlaRel.RTL.__Global.TruncS( ( visExt.XMin - webTile.TopLeft.X ) / tlX );
                    right       = (int)LorlaRel.RTL.__Global.Min   ( left + LorlaRel.RTL.__Global.TruncS( ( visExt.XMax - visExt.XMin ) / tlX ) + 1L, (long)( left + rangeX - 1 ) );
                    // Rows grow downward from TopLeft.Y, hence the negated offset; bottom is found
                    // the same way as right, one tile past the span.
                    top         = (int)LorlaRel.RTL.__Global.TruncS( - ( visExt.YMax - webTile.TopLeft.Y ) / tlY );
                    bottom      = (int)LorlaRel.RTL.__Global.Min   ( top  + LorlaRel.RTL.__Global.TruncS( ( visExt.YMax - visExt.YMin ) / tlY ) + 1L, (long)( top  + rangeY - 1 ) );

                    // Keeps the rectangle inside the level's TilesRange so no column or row beyond
                    // the tile matrix is asked for.
                    left        = LorlaRel.RTL.__Global.Max(left, webTile.TilesRange.Left  ) ;
                    right       = LorlaRel.RTL.__Global.Min(right, webTile.TilesRange.Right ) ;
                    top         = LorlaRel.RTL.__Global.Max(top, webTile.TilesRange.Top    ) ;
                    bottom      = LorlaRel.RTL.__Global.Min(bottom, webTile.TilesRange.Bottom) ;

                    // A canvas size of zero or less skips the overload check, so bulk fetching and
                    // counting always list every tile.
                    if( ( _width > 0 ) && ( _height > 0 ) ) {
                        // Gives up when there are more tiles than 4x4-reduced tiles fit on the
                        // canvas: an 800x600 canvas with 256-pixel tiles allows 480000 / (64 * 64)
                        // = 117.19, so a 12x10 span (120) returns 0 and requests nothing.
                        if   ( ( right - left ) * ( bottom - top )
                                 > _width * _height / ( webTile.TileSize.X / 4.0 * webTile.TileSize.Y / 4.0 ) ) {

                            return ret ;
                        }
                    }
                }
                else {
                    // For an untiled layer the request image size is scaled from the canvas width
                    // by how much of the canvas the visible part covers; its height keeps the
                    // canvas aspect ratio.
                    if( ( visExt.XMax - visExt.XMin > 0 ) && ( visExt.YMax - visExt.YMin > 0 ) ) {
                        fwidth  = (int)LorlaRel.RTL.__Global.RoundS( _width * ( visExt.XMax - visExt.XMin ) / ( _canvas_extent.XMax - _canvas_extent.XMin ) ) ;
                        fheight = (int)LorlaRel.RTL.__Global.RoundS( ( _canvas_extent.YMax - _canvas_extent.YMin ) * ( fwidth / ( _canvas_extent.XMax - _canvas_extent.XMin ) ) ) ;
                    }
                    else
                    {
                        fwidth   = 0 ;
                        fheight  = 0 ;
                    }

                    // Level -1 and a 0..0 rectangle yield exactly one request covering the whole
                    // visible extent.
                    level   = -1 ;

                    left    = 0 ;
                    top     = 0 ;
                    right   = 0 ;
                    bottom  = 0 ;
                }

                // Inclusive count: left 2..6 and top 1..3 give 5 * 3 = 15.
                ret = ( right - left + 1 ) * ( bottom - top + 1 ) ;
                // Count-only mode stops here, before the provider is touched.
                if( _request_cnt ) return ret ;

                requested = 0 ;

                ( provider as Internal.WebTilesProvider ).BeginRequests( isFetching ) ;
                // EndRequests sits in finally so the provider is always told the number of tiles
                // queued, even when building a URL throws.
                try {
                    for( cI = left; cI <= right; cI++ ) {
                        for( cJ = top; cJ <= bottom; cJ++ ) {
                            // The loop runs column by column, then row by row, so URLs are issued
                            // in that order.
                            if( level >= 0 ) {
                                // calculate tile extent
                                tileExt.XMin = lstLod[ level ].TopLeft.X + tlX * cI ;
                                // Half a pixel is added on the right and bottom edges, which makes
                                // neighbouring tile extents overlap a little.
                                tileExt.XMax = tileExt.XMin + tlX + webTile.Resolution / 2.0 ;
                                tileExt.YMax = lstLod[ level ].TopLeft.Y - tlY * cJ ;
                                tileExt.YMin = tileExt.YMax - tlY - webTile.Resolution / 2.0 ;

                                // skip tiles outside of the visible extent
                                if( !__Global.GisIsCommonExtent( visExt, tileExt ) ) continue ;

                                // With UPRIGHT order the row is flipped within the level's full
                                // row count: rangeY = 4 and cJ = 0 give y = 3. Other order values
                                // leave x and y unchanged from the previous tile.
                                if     ( urlOrder_ == 0  ) { x = cI                       ; y = cJ                       ; }
                                else if( urlOrder_ == 1  ) { x = cI                       ; y = rangeY - cJ - 1          ; }
                                tileWidth   = tileSize.X ;
                                tileHeight  = tileSize.Y ;
                            }
                            else {
                                tileExt    = visExt ;
                                tileWidth  = fwidth ;
                                tileHeight = fheight ;
                            }

                            // Spreading columns over the templates by modulo: with two templates,
                            // column 5 uses index 1.
                            if( urlTemplates.Count > 0 ) s = urlTemplates[ x % urlTemplates.Count ] ;
                            else                                                           s = "" ;
                            // {level} takes the LOD Id, not the raw index, after shifting by
                            // xOffsetLevel; column and row placeholders also subtract their
                            // offsets.
                            if( lstLod.Count > 0 ) s = LorlaRel.RTL.__Global.StringReplace( s, "{level}", this.lstLod[level - xOffsetLevel].Id                , 3 ) ;
                            s = LorlaRel.RTL.__Global.StringReplace( s, "{col}"    , LorlaRel.RTL.__Global.IntToStr      ( x - xOffsetColumn ), 3 ) ;
                            s = LorlaRel.RTL.__Global.StringReplace( s, "{row}"    , LorlaRel.RTL.__Global.IntToStr      ( y - xOffsetRow    ), 3 ) ;
                            // {quads} is a quadkey built from the same shifted level, column and
                            // row.
                            s = LorlaRel.RTL.__Global.StringReplace( s, "{quads}"  , quadsKey                        ( level - xOffsetLevel, x - xOffsetColumn, y - xOffsetRow ), 3 ) ;
                            // {ext} receives the Format text as written in the parameters;
                            // {width}, {height} and the extent placeholders support services that
                            // draw images on demand.
                            s = LorlaRel.RTL.__Global.StringReplace( s, "{ext}"    , mimeFmt                         , 3 ) ;
                            s = LorlaRel.RTL.__Global.StringReplace( s, "{width}"  , LorlaRel.RTL.__Global.IntToStr( tileWidth )  , 3 ) ;
                            s = LorlaRel.RTL.__Global.StringReplace( s, "{height}" , LorlaRel.RTL.__Global.IntToStr( tileHeight ) , 3 ) ;
                            s = LorlaRel.RTL.__Global.StringReplace( s, "{xmin}"   , LorlaRel.RTL.__Global.DotFloatToStr( tileExt.XMin ) , 3 ) ;
                            s = LorlaRel.RTL.__Global.StringReplace( s, "{ymin}"   , LorlaRel.RTL.__Global.DotFloatToStr( tileExt.YMin ) , 3 ) ;
                            s = LorlaRel.RTL.__Global.StringReplace( s, "{xmax}"   , LorlaRel.RTL.__Global.DotFloatToStr( tileExt.XMax ) , 3 ) ;
                            s = LorlaRel.RTL.__Global.StringReplace( s, "{ymax}"   , LorlaRel.RTL.__Global.DotFloatToStr( tileExt.YMax ) , 3 ) ;
                            s = LorlaRel.RTL.__Global.StringReplace( s, "{epsg}"   , LorlaRel.RTL.__Global.IntToStr( CS.EPSG )           , 3 ) ;

                            // For URL or file templates, relative paths are resolved against the
                            // folder of the layer's path; SQL templates are left as they are.
                            if( !isMBTiles ) { //fix relative URL (for SQLite based will be not changed)

                                surl = __Global.GetPathAbsolute( __Global.GetFileDir(Path), s ) ;
                            }
                            else surl        = s ;

                                // Token expansion in the final URL asks passwordCallBackW for each
                                // token, so credentials can be supplied by the application at
                                // request time.
                                surl = __Global.TemplateProducer( surl, null, new DRAROVEL_TemplateProducerCallBack( passwordCallBackW ), false );

                            // Marks the tile at the rounded middle of the rectangle, which the
                            // provider receives as the center flag.
                            center = LorlaRel.RTL.__Global.RoundS( right / 2.0 + left / 2.0 ) == x && LorlaRel.RTL.__Global.RoundS( bottom / 2.0 + top / 2.0 ) == y ;

                            // Width the tile will take on screen: its share of the canvas extent
                            // width times the canvas width in pixels.
                            pixWidth = (int)LorlaRel.RTL.__Global.RoundS( ( tileExt.XMax - tileExt.XMin ) / ( _canvas_extent.XMax - _canvas_extent.XMin ) * Viewer.Ref.ViewerParent.ControlCanvasWidth() ) ;

                            (provider as Internal.WebTilesProvider).RequestTile(
                                        level, x, y,
                                        surl   ,
                                        tileExt   ,
                                        pixWidth  ,
                                        center
                            ) ;

                            // Counts only tiles that were actually queued; tiles skipped by the
                            // overlap test are left out, unlike the ret count.
                            requested++ ;
                        }
                    }
                } finally {
                    (provider as Internal.WebTilesProvider).EndRequests( isFetching, requested ) ;
                }

                return ret ;
            }
            /// <summary>
            /// Picks a level for a point query and queues the tiles of a small window around the
            /// point, returning the level the same way updateLODs does. The window is 64 pixels at
            /// the current zoom.
            /// </summary>
            internal int cachedLocateLocation(
                                  DRAROVEL_Point _ptg,
                                  double     _pixelsize
                                 ) {
                // fast localization helper function

                double curZoom ;
                int fwidth  = 64 ;
                int fheight = 64 ;
                double lw, lh ;
                DRAROVEL_Extent ext ;
                double res ;
                int level ;
                int ret = 0 ;

                // Zoom is in pixels per map unit; 0 uses the viewer zoom, a positive value
                // rescales that zoom by _pixelsize over the viewer scale, and a negative value is
                // taken directly as the zoom.
                curZoom = 1 ;
                if( _pixelsize == 0 ) {
                    if( Viewer != null ) curZoom = Viewer.Ref.Zoom ;
                }
                else {
                    if( _pixelsize > 0 ) {
                        if( Viewer != null ) {
                            curZoom = Viewer.Ref.Zoom;
                            curZoom = curZoom / Viewer.Ref.ScaleAsFloat * _pixelsize;
                        }
                    }
                    else {
                        // Negative pixel size is used as is, with no viewer needed, for example
                        // -0.5 gives a zoom of 0.5.
                        curZoom =  LorlaRel.RTL.__Global.Abs( _pixelsize ) ;
                    }
                }

                // Window size in map units: at a zoom of 0.5, 64 pixels cover 128 units, so the
                // window spans 64 units on each side of the point.
                lw       = fwidth / curZoom ;
                lh       = fwidth / curZoom ;

                // calculate extent
                ext      = __Global.GisExtent(
                             _ptg.X - lw / 2.0 ,
                             _ptg.Y - lh / 2.0 ,
                             _ptg.X + lw / 2.0 ,
                             _ptg.Y + lh / 2.0
                           );

                // Same level selection and clamping as updateLODs, applied to the 64x64 window
                // instead of the canvas.
                if( ( rowsAndColumns.X > 0  )
                    && ( rowsAndColumns.Y > 0  )
                  ) {
                    if( ext.XMax - ext.XMin > 1e-10 ) {
                        res  = LorlaRel.RTL.__Global.Min( fwidth  / ( ext.XMax - ext.XMin ) ,
                                                          fheight / ( ext.YMax - ext.YMin )
                                                        ) ;
                    }
                    else {
                        res = fwidth / 1e-10 ;
                    }

                    // determine the level
                    level  = this.getLevel( res ) ;

                    // Clamp order matches updateLODs, so point queries and drawing settle on the
                    // same level for the same density.
                    if     ( level + xStartLevel < xStartLevelForced + xOffsetLevel )
                            level = xStartLevelForced + xOffsetLevel - xStartLevel ;
                    if     ( level < xOffsetLevel   )      return ret ;
                    if     ( level + xStartLevel > xEndLevel   ) level = xEndLevel - xStartLevel ;
                    if     ( level >= lstLod.Count ) level = lstLod.Count-1 ;
                }
                else {
                    level = -1 ;
                }

                // The window size feeds the overload guard in updateToExtent, so only a few tiles
                // are ever queued for a point query.
                updateToExtent( fwidth, fheight, ext, level, false ) ;
                ret = level ;

                return ret ;
            }

            /// <summary>
            /// Returns the lstLod index whose pixel density first exceeds the requested one,
            /// stepping one level coarser when it exceeds it by a wide margin, and xEndLevel if no
            /// LOD is fine enough.
            /// </summary>
            internal protected int getLevel(
                                double _res
                              )
            {
                int i ;
                double lodRes    ;
                int res          ;
                double viewerRes;

                // Ratio of screen to service pixel density; at 96 PPI and 96 DPI it is 1, so the
                // requested density is compared unchanged.
                viewerRes  = ( 1.0 * Viewer.Ref.PPI ) / DPI ;

                res      = xEndLevel ;

                // LODs are scanned from coarse to fine, so the first match is the coarsest level
                // that is still fine enough.
                for( i = 0; i <= lstLod.Count - 1; i++ ) {
                    lodRes = 1 / lstLod[i].Resolution ;

                    // Example with resolutions 10, 5 and 2.5 (densities 0.1, 0.2, 0.4): a request
                    // of 0.15 first passes at index 1, and 0.15 / 0.2 = 0.75 keeps index 1.
                    if( _res / viewerRes < lodRes ) {
                        res = i ;
                        // A request of 0.11 also stops at index 1, but 0.11 / 0.2 = 0.55 is under
                        // 0.7, so index 0 is taken instead; index 0 itself never steps back.
                        if( ( _res / viewerRes / lodRes < 0.7 )
                            && ( i > 0 )
                          ) {
                            res = LorlaRel.RTL.__Global.Max( 0, res - 1 ) ;
                        }
                        break ;
                    }
                }

                return res ;
            }

            /// <summary>
            /// Builds a quadkey with one digit per level, from the coarsest bit to the finest, with
            /// the row measured from the bottom. A level of 0 or less gives an empty string.
            /// </summary>
            internal static string quadsKey(
                                int _level,
                                int _col  ,
                                int _row
                              ) {
                int i, tx, ty ;
                char digit ;
                string ret = "" ;

                // Each pass looks at one bit of column and flipped row: the digit is 0 for
                // even/even, 1 for odd column, 2 for odd row and 3 for both odd.
                for( i = 1; i <= _level; i++ ) {
                    tx = LorlaRel.RTL.__Global.FloorS( _col / LorlaRel.RTL.__Global.Power( 2, _level - i ) ) ;
                    // The row is flipped within 2^level rows: level 2, column 1, row 0 gives
                    // flipped row 3, so the passes give digits 2 then 3 and the key "23".
                    ty = LorlaRel.RTL.__Global.FloorS( ( LorlaRel.RTL.__Global.Power( 2, _level ) - 1 - _row ) / LorlaRel.RTL.__Global.Power( 2, _level - i ) ) ;

                    if( tx % 2 == 0 ) {
                        if( ty % 2 == 0 ) digit = '0' ;
                        else              digit = '2' ;
                    }
                    else {
                        if( ty % 2 == 0 ) digit = '1' ;
                        else              digit = '3' ;
                    }

                    ret = ret + new string( digit, 1 ) ;
                }

                return ret ;
            }

            /// <summary>
            /// Throws the bad-parameter error with "key=value" as its detail; setUp calls it for
            /// unknown keywords and missing templates.
            /// </summary>
            internal static void RTL_BAD_PARAM(
                                string _key,
                                string _value
                              ) {
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ), _key + "=" + _value, 0 ) ;
            }

            /// <summary>
            /// Keyword test used by setUp for parameter values such as "JPG" or "TMS", true when
            /// CompareText reports a match.
            /// </summary>
            internal static bool ET(
                                string _value,
                                string _text
                              ) {
                return LorlaRel.RTL.__Global.CompareText( _value, _text ) == 0 ;
            }

            /// <summary>
            /// Doubles single quotes so the value can sit inside a single-quoted SQL literal; null
            /// becomes an empty string.
            /// </summary>
            internal static string escapeSqlText(
                                string _value
                              ) {
                if( _value == null ) return "" ;
                return _value.Replace( "'", "''" ) ;
            }

            /// <summary>
            /// Doubles closing brackets so the value can sit inside [ ] in an SQL identifier, as in
            /// the GeoPackage tile query; null becomes an empty string.
            /// </summary>
            internal static string escapeSqlName(
                                string _value
                              ) {
                if( _value == null ) return "" ;
                return _value.Replace( "]", "]]" ) ;
            }

            /// <summary>
            /// Turns the first URL template into a file-name-like cache key. It needs at least one
            /// template, which setUp ensures before calling.
            /// </summary>
            internal void createCacheName(
                              ) {
                char ch ;
                int i, state ;
                string s ;
                System.Text.StringBuilder sb ;

                // Lower-casing comes first so letters survive the a-z filter and keys do not
                // differ by case alone.
                s = LorlaRel.RTL.__Global.LowerCase( urlTemplates[0] ) ;
                s = LorlaRel.RTL.__Global.StringReplace( s, "http://" , "", 0 ) ;
                s = LorlaRel.RTL.__Global.StringReplace( s, "https://", "", 0 ) ;
                s = LorlaRel.RTL.__Global.StringReplace( s, "file://" , "", 0 ) ;

                sb = new System.Text.StringBuilder() ;

                // State 0 copies characters, state 1 skips a {placeholder} up to its closing
                // brace, so per-tile parts never enter the name.
                state = 0 ;
                for( i = 0; i <= LorlaRel.RTL.__Global.StringLast( s ); i++ ) {
                    ch = s[i] ;
                    if( state == 0 ) {
                        if( ch == '{' ) {
                            state = 1 ;
                        }
                        else {
                            // Everything from the query string on is dropped.
                            if( ch == '?' ) break ;

                            // Only dots, digits and lower-case letters are kept; anything else
                            // becomes '_': "c:\tiles\{level}\{col}.png" becomes "c__tiles__.png".
                            if( ( ch == '.' ) || ( ch >= '0' && ch <= '9' ) || ( ch >= 'a' && ch <= 'z' ) )
                                sb.Append( ch ) ;
                            else
                                sb.Append( '_' ) ;
                        }
                    }
                    else if( state == 1 ) {
                        if( ch == '}' ) state = 0 ;
                    }
                }

                // remove trailing separators
                for( i = sb.Length - 1; i >= 0; i-- ) {
                    // Trailing separators are trimmed, so "x/{level}/{col}" becomes "x__" and then
                    // "x".
                    if     ( sb[i] == '_' ) sb.Length = sb.Length - 1 ;
                    else if( sb[i] == '.' ) sb.Length = sb.Length - 1 ;
                    else break ;
                }

                cacheName = sb.ToString() ;
            }
        #endregion Private routines

        #region protected
            /// <summary>
            ///   Create custom LOD table. Example of use can be found in WMTS
            ///   layer implementation.
            /// </summary>
            protected internal virtual void customLod(
                ) {}
        #endregion protected


        #region protected overidden routines

            /// <summary>
            ///   Reads information about layer and prepares it for reading.
            /// </summary>
            protected internal override void setUp(
                ) {
                DRAROVEL_LayerWebTiles self = this ;
                int i                  ;
                string d  ;
                string c  ;
                string u1 ;
                string u2 ;
                string u3 ;
                string u4 ;
                int res                ;
                string sbE             ;
                TStringList lst        ;
                DRAROVEL_LayerWebTileLod lod  ;
                double resolution      ;
                double layerWidth      ;
                double layerHeight     ;
                string order           ;
                double tmp             ;
                string[] sStrParts ;
                DRAROVEL_Extent listExt    ;
                DRAROVEL_Extent noWorld    ;
                double glt, glr, gtb, gbb ;
                int cols, rows         ;
                System.Drawing.Rectangle td           ;
                string s1, s4          ;
                DRAROVEL_DbSqlite dbMB     ;
                object obj             ;

                // Parses the layer parameters in a fixed order: connection settings, world space,
                // format, service type (which may open a SQLite file and read its levels), generic
                // overrides, styling and cache, URL templates, then LODs. Any exception on the way
                // is rethrown as a bad-format error naming the layer.
                FBandsCount   = 4 ;

                // Reset so that only a successful MBTiles or GeoPackage branch marks the templates
                // as SQL.
                isMBTiles     = false ;
                try {
                    // The parameter list is freed in the inner finally, before the provider and
                    // manager are initialised.
                    lst = new LorlaRel.RTL.TStringList () ;
                    try {
                        // import global settings

                        if ( !LorlaRel.RTL.__Global.IsStringEmpty ( FPathEx ) )
                            __Global.ReadParamsFromPath( FPathEx, lst )             ;
                        else
                         __Global.ReadParamsFromPath( self.Path, lst );

                        // Each of these reads keeps the current field value as the default, so
                        // values set through properties before opening survive a parameter file
                        // that omits them.
                        userAgent   = __Global.LstReadString( lst
                                      , "UserAgent"  , userAgent ) ;
                        referer     = __Global.LstReadString( lst
                                      , "Referer"  , referer ) ;
                        userLogin   = __Global.LstReadString( lst
                                      , "User"  , userLogin ) ;
                        userPassword= __Global.LstReadString( lst
                                      , "Pass"  , userPassword ) ;
                        proxyUrl    = __Global.LstReadString( lst
                                      , "ProxyUrl"  , proxyUrl ) ;
                        // A proxy URL is always left ending in '?', so the target URL can be
                        // appended to it directly.
                        if(    !LorlaRel.RTL.__Global.IsStringEmpty ( proxyUrl )
                               && ( proxyUrl[ LorlaRel.RTL.__Global.StringLast( proxyUrl ) ] != '?' )
                          )
                          proxyUrl    = proxyUrl + "?";
                        // Defaults to 20 * 1000 when TimeOut is absent.
                        timeOut     = __Global.LstReadInteger( lst
                                      , "TimeOut"  , 20 * 1000 ) ;
                        maxThreads  = __Global.LstReadInteger( lst
                                      , "MaxThreads"  , 32 ) ;
                        // A zero or negative MaxThreads falls back to 8 rather than the default of
                        // 32.
                        if( maxThreads <= 0 )  maxThreads = 8 ;

                        // default values
                        res          = 3785 ;
                        // res doubles as the default EPSG code for the CS and is replaced by the
                        // GeoPackage srs_id; order is the default for TilesOrder, changed by the
                        // GOOGLE and MBTILES types.
                        order        = "DOWNRIGHT" ;

                        // init everything to default

                        xStartLevel       = 0    ;
                        // Defaults for a CUSTOM service; the type branches and then the explicit
                        // parameters below may override each of them.
                        xStartLevelForced = 0    ;
                        xEndLevel         = 20   ;
                        tileSize          = LorlaRel.RTL.__Global.Point( 256, 256 ) ;
                        rowsAndColumns    = LorlaRel.RTL.__Global.Point( 1, 1 );

                        // Name is read before the GeoPackage branch, which uses it to pick the
                        // tile table.
                        Name      = __Global.LstReadString( lst, "Name"   , Name   ) ;
                        Caption   = __Global.LstReadString( lst, "Caption", Caption  ) ;

                        // Up to four URL templates; empty ones are dropped when urlTemplates is
                        // filled further down.
                        u1        = __Global.URLFixed( __Global.LstReadString( lst, "Url1", "" ) ) ;
                        u2        = __Global.URLFixed( __Global.LstReadString( lst, "Url2", "" ) ) ;
                        u3        = __Global.URLFixed( __Global.LstReadString( lst, "Url3", "" ) ) ;
                        u4        = __Global.URLFixed( __Global.LstReadString( lst, "Url4", "" ) ) ;

                        // s4 holds the key being checked so RTL_BAD_PARAM can name it in the
                        // error.
                        s4        = "Space"                                             ;
                        sbE       = __Global.LstReadString(lst, s4, "WORLDMERCATOR") ;

                        // The Space keyword only sets starting values for worldExtent; XMin, XMax,
                        // YMin and YMax below can still override each side.
                        if     ( ET( sbE, "WGS" ) ) {
                            worldExtent.XMin = -180 ;
                            worldExtent.YMin = -90  ;
                            worldExtent.XMax = 180  ;
                            worldExtent.YMax = 90   ;
                        }
                        else if( ET( sbE, "WORLDMERCATOR" ) ) {
                            // Square world extent used for the WORLDMERCATOR space, which is also
                            // the default.
                            worldExtent.XMin = -20037508.342789244 ;
                            worldExtent.YMin = -20037508.342789244 ;
                            worldExtent.XMax =  20037508.342789244 ;
                            worldExtent.YMax =  20037508.342789244 ;
                        }
                        else if( ET( sbE, "CUSTOM" ) ) {
                            // CUSTOM starts from the no-world extent and expects explicit bounds
                            // in the parameters.
                            noWorld = __Global.GisNoWorld() ;
                            worldExtent.XMin = noWorld.XMin ;
                            noWorld = __Global.GisNoWorld() ;
                            worldExtent.YMin = noWorld.YMin ;
                            noWorld = __Global.GisNoWorld() ;
                            worldExtent.XMax = noWorld.XMax ;
                            noWorld = __Global.GisNoWorld() ;
                            worldExtent.YMax = noWorld.XMax ;
                        }
                        else RTL_BAD_PARAM(s4,sbE) ;

                        // Explicit bounds override the preset space on each side.
                        worldExtent.XMin       = __Global.LstReadFloat( lst, "XMin", worldExtent.XMin ) ;
                        worldExtent.XMax       = __Global.LstReadFloat( lst, "XMax", worldExtent.XMax ) ;
                        worldExtent.YMin       = __Global.LstReadFloat( lst, "YMin", worldExtent.YMin ) ;
                        worldExtent.YMax       = __Global.LstReadFloat( lst, "YMax", worldExtent.YMax ) ;
                        // fullExtent, the extent the layer reports, defaults to the world extent;
                        // MBTiles and GeoPackage replace it with bounds from the file.
                        fullExtent.XMin   = __Global.LstReadFloat( lst, "Extent.XMin", worldExtent.XMin ) ;
                        fullExtent.XMax   = __Global.LstReadFloat( lst, "Extent.XMax", worldExtent.XMax ) ;
                        fullExtent.YMin   = __Global.LstReadFloat( lst, "Extent.YMin", worldExtent.YMin ) ;
                        fullExtent.YMax   = __Global.LstReadFloat( lst, "Extent.YMax", worldExtent.YMax ) ;
                        // The tile origin defaults to the world's top-left corner and is used by
                        // LodN.Resolution levels; automatic LODs use the world corner directly.
                        topLeftPoint.X    = __Global.LstReadFloat( lst, "TopLeft.X", worldExtent.XMin ) ;
                        topLeftPoint.Y    = __Global.LstReadFloat( lst, "TopLeft.Y", worldExtent.YMax ) ;

                        // JPG, PNG, PBF and MVT are accepted in any case; PBF and MVT both map to
                        // the vector format 2.
                        s4        = "Format"                                       ;
                        sbE       = __Global.LstReadString(lst, s4, "jpg") ;

                        if      ( ET( sbE, "JPG") ) { imgFormat = 0; }
                        else if ( ET( sbE, "PNG") ) { imgFormat = 1; }
                        else if ( ET( sbE, "PBF") ) { imgFormat = 2; }
                        else if ( ET( sbE, "MVT") ) { imgFormat = 2; }
                        else RTL_BAD_PARAM(s4,sbE) ;

                        // The raw text is kept for the {ext} placeholder.
                        mimeFmt  = sbE ;

                        s4        = "Type"                                           ;
                        sbE       = __Global.LstReadString(lst, s4, "CUSTOM") ;

                        // CUSTOM keeps the defaults and the templates exactly as given.
                        if      ( ET( sbE, "CUSTOM") ) {
                        }
                        else if ( ET( sbE, "TMS"   ) ) {
                            // TMS appends level/column/row.ext to each non-empty base URL and caps
                            // the end level at 17.
                            xStartLevel       = 0    ;
                            xStartLevelForced = 0    ;
                            xEndLevel         = 17   ;
                            tileSize.X   = 256  ;
                            tileSize.Y  = 256  ;

                            if( !LorlaRel.RTL.__Global.IsStringEmpty( u1 ) ) u1 = u1 + "{level}/{col}/{row}.{ext}";
                            if( !LorlaRel.RTL.__Global.IsStringEmpty( u2 ) ) u2 = u2 + "{level}/{col}/{row}.{ext}";
                            if( !LorlaRel.RTL.__Global.IsStringEmpty( u3 ) ) u3 = u3 + "{level}/{col}/{row}.{ext}";
                            if( !LorlaRel.RTL.__Global.IsStringEmpty( u4 ) ) u4 = u4 + "{level}/{col}/{row}.{ext}";
                        }
                        else if ( ET( sbE, "GOOGLE") )
                        {
                            // GOOGLE flips the default row order and uses dashes between level,
                            // column and row.
                            order        = "UPRIGHT" ;

                            xStartLevel       = 0    ;
                            xStartLevelForced = 0    ;
                            xEndLevel         = 17   ;
                            tileSize.X   = 256  ;
                            tileSize.Y   = 256  ;
                            if( !LorlaRel.RTL.__Global.IsStringEmpty( u1 ) ) u1 = u1 + "{level}-{col}-{row}.{ext}";
                            if( !LorlaRel.RTL.__Global.IsStringEmpty( u2 ) ) u2 = u2 + "{level}-{col}-{row}.{ext}";
                            if( !LorlaRel.RTL.__Global.IsStringEmpty( u3 ) ) u3 = u3 + "{level}-{col}-{row}.{ext}";
                            if( !LorlaRel.RTL.__Global.IsStringEmpty( u4 ) ) u4 = u4 + "{level}-{col}-{row}.{ext}";
                        }
                        else if( ET( sbE,"MBTILES") ) {
                            // MBTILES treats Url1 as the SQLite file path, reads the metadata
                            // table, and then swaps Url1 for an SQL query template.
                            xStartLevel       = 0    ;
                            xStartLevelForced = 0    ;
                            xEndLevel         = 17   ;
                            tileSize.X   = 256  ;
                            tileSize.Y   = 256  ;

                            order    = "UPRIGHT" ;

                            // The database object lives only inside this branch; the finally frees
                            // it even when a query fails.
                            dbMB = new DRAROVEL_DbSqlite() ;
                            try {

                                dbMB.InitializeProvider() ;

                                // The connection parameters stay in sqlitedb, a field, so they
                                // remain available after this local database object is freed.
                                sqlitedb = new TStringList() ;
                                sqlitedb.set_Values( "Sqlite"  , u1     ) ;
                                sqlitedb.Text           = sqlitedb.Text + "\r\n" + __Global.GetSQLDialect("SQLITE") ;

                                dbMB.sqlInitialize( sqlitedb, sqlitedb ) ;

                                dbMB.sqlConnect( dbMB.sqlBaseFolder( this ), sqlitedb ) ;
                                // Set right after connecting, so a failed connection leaves
                                // templates treated as paths.
                                isMBTiles = true ;

                                dbMB.sqlQueryOpen( "SELECT name, value FROM metadata", 0 ) ;
                                try {
                                    while( !dbMB.sqlQueryEof( 0 ) ) {
                                        s1 = LorlaRel.RTL.__Global.VarToString( dbMB.sqlQueryGetFieldById( 0 , 0 ) ) ;
                                        c  = LorlaRel.RTL.__Global.VarToString( dbMB.sqlQueryGetFieldById( 1 , 0 ) ) ;

                                        // Metadata entries override the defaults set above:
                                        // format, zoom range and bounds; unknown names are
                                        // skipped.
                                        if( s1 == "format" ) {
                                            sbE = c ;
                                            if     ( ET( sbE, "JPG")) imgFormat = 0;
                                            else if( ET( sbE, "PNG")) imgFormat = 1;
                                            else if( ET( sbE, "PBF")) imgFormat = 2;
                                        }
                                        else if( s1 == "minzoom") {
                                            // minzoom becomes both the start level and the forced
                                            // start level.
                                            xStartLevel       = LorlaRel.RTL.__Global.StrToInt( c );
                                            xStartLevelForced = xStartLevel;
                                        }
                                        else if( s1 == "maxzoom" ) {
                                            xEndLevel    = LorlaRel.RTL.__Global.StrToInt( c ) ;
                                        }
                                        else if ( s1 == "bounds" ) {
                                            // Bounds are only used when at least four
                                            // comma-separated numbers are present; they are read
                                            // as longitude/latitude and converted from EPSG 4326
                                            // to the CS given by res.
                                            sStrParts = c.Split( new char[] { ',' } ) ;
                                            if( ( sStrParts?.Length ?? 0 ) > 3 ) {
                                                listExt = __Global.GisExtent( LorlaRel.RTL.__Global.DotStrToFloat( sStrParts[ 0 ] ),
                                                                              LorlaRel.RTL.__Global.DotStrToFloat( sStrParts[ 1 ] ),
                                                                              LorlaRel.RTL.__Global.DotStrToFloat( sStrParts[ 2 ] ),
                                                                              LorlaRel.RTL.__Global.DotStrToFloat( sStrParts[ 3 ] )
                                                                            ) ;

                                                this.fullExtent =
                                                    DRAROVEL_CSFactory.ByEPSG( 4326 ).ExtentToCS( DRAROVEL_CSFactory.ByEPSG( res ),
                                                            listExt );
                                            }
                                        }

                                        dbMB.sqlQueryMoveNext( 0 );
                                    }
                                }
                                finally {
                                    // The query is closed in finally so the connection can be
                                    // freed even if reading a row throws.
                                    dbMB.sqlQueryClose( 0 );
                                }
                            }
                            finally {
                                obj = dbMB ;
                                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                            }

                            // Placeholders in this SQL are filled per tile by updateToExtent; the
                            // UPRIGHT order set above flips rows for this table layout.
                            u1 = "select tile_data from tiles where zoom_level={level} and tile_column={col} and tile_row={row}" ;

                        }
                        else if( ET( sbE,"GEOPACKAGE") ) {
                            // Seeds of 21 and 0 let the Min and Max over the tile matrix rows
                            // below narrow the range down to the stored zoom levels.
                            xStartLevel       = 21 ;
                            xStartLevelForced = 0 ;
                            xEndLevel         = 0 ;
                            tileSize.X   = 256  ;
                            tileSize.Y   = 256  ;
                            dbMB = new DRAROVEL_DbSqlite() ;
                            try {
                                dbMB.InitializeProvider() ;

                                sqlitedb = new TStringList() ;
                                sqlitedb.set_Values( "Sqlite"  , u1     ) ;
                                sqlitedb.Text           = sqlitedb.Text + "\r\n" + __Global.GetSQLDialect("SQLITE") ;

                                dbMB.sqlInitialize( sqlitedb, sqlitedb ) ;

                                dbMB.sqlConnect( dbMB.sqlBaseFolder( this ), sqlitedb ) ;

                                isMBTiles = true ;

                                // Looks for a tiles table named like the layer; if none matches,
                                // the first tiles table is used and Name is changed to it, and if
                                // there are none at all a bad-parameter error is raised.
                                dbMB.sqlQueryOpen( "SELECT * FROM gpkg_contents where data_type='tiles' and table_name='" + escapeSqlText( Name ) + "'", 0 ) ;
                                if( dbMB.sqlQueryEof( 0 ) ) {
                                    dbMB.sqlQueryOpen( "SELECT * FROM gpkg_contents where data_type='tiles'", 0 ) ;
                                    if (dbMB.sqlQueryEof(0))
                                    {
                                        RTL_BAD_PARAM("Name", Name);
                                    }
                                      Name = LorlaRel.RTL.__Global.VarToString( dbMB.sqlQueryGetField( "table_name", 0 ) ) ;
                                }

                                try {
                                    if( !dbMB.sqlQueryEof( 0 ) ) {
                                        // srs_id goes into res, so it becomes the default EPSG and
                                        // selects the matching tile matrix set.
                                        res = LorlaRel.RTL.__Global.VarToInt32 ( dbMB.sqlQueryGetField( "srs_id", 0 ) ) ;
                                        glt = LorlaRel.RTL.__Global.VarToDouble( dbMB.sqlQueryGetField( "min_x", 0 ) ) ;
                                        glr = LorlaRel.RTL.__Global.VarToDouble( dbMB.sqlQueryGetField( "max_x", 0 ) ) ;
                                        gtb = LorlaRel.RTL.__Global.VarToDouble( dbMB.sqlQueryGetField( "min_y", 0 ) ) ;
                                        gbb = LorlaRel.RTL.__Global.VarToDouble( dbMB.sqlQueryGetField( "max_y", 0 ) ) ;

                                        // Content bounds become the layer extent.
                                        fullExtent = __Global.GisExtent( glt, gtb, glr, gbb ) ;
                                    }
                                } finally {
                                  dbMB.sqlQueryClose( 0 ) ;
                                }

                                // The tile matrix set bounds become worldExtent, the origin of
                                // every LOD built below.
                                dbMB.sqlQueryOpen( "SELECT * FROM gpkg_tile_matrix_set where table_name='" + escapeSqlText( Name ) + "' and srs_id=" + LorlaRel.RTL.__Global.IntToStr( res ), 0 ) ;
                                try {
                                    if( !dbMB.sqlQueryEof( 0 ) ) {
                                        glt = LorlaRel.RTL.__Global.VarToDouble( dbMB.sqlQueryGetField( "min_x", 0 ) ) ;
                                        glr = LorlaRel.RTL.__Global.VarToDouble( dbMB.sqlQueryGetField( "max_x", 0 ) ) ;
                                        gtb = LorlaRel.RTL.__Global.VarToDouble( dbMB.sqlQueryGetField( "min_y", 0 ) ) ;
                                        gbb = LorlaRel.RTL.__Global.VarToDouble( dbMB.sqlQueryGetField( "max_y", 0 ) ) ;

                                        // Only set when a matrix set row exists; otherwise the
                                        // Space and bounds parameters stay in effect.
                                        worldExtent = __Global.GisExtent( glt, gtb, glr, gbb ) ;
                                    }
                                } finally {
                                   dbMB.sqlQueryClose( 0 ) ;
                                }

                                // One LOD is added per gpkg_tile_matrix row, in the order the rows
                                // come back.
                                dbMB.sqlQueryOpen( "SELECT * FROM gpkg_tile_matrix where table_name='" + escapeSqlText( Name ) + "'", 0 ) ;
                                try {
                                    while( !dbMB.sqlQueryEof( 0 ) ) {

                                        i = LorlaRel.RTL.__Global.VarToInt32( dbMB.sqlQueryGetField( "zoom_level", 0 ) ) ;

                                        // The level range widens with each row; tile size is taken
                                        // from the last row read.
                                        xStartLevel       = LorlaRel.RTL.__Global.Min( xStartLevel, i ) ;
                                        xStartLevelForced = xStartLevel ;
                                        xEndLevel   = LorlaRel.RTL.__Global.Max( xEndLevel, i );
                                        tileSize.X  = LorlaRel.RTL.__Global.VarToInt32( dbMB.sqlQueryGetField( "tile_width" , 0 ) ) ;
                                        tileSize.Y  = LorlaRel.RTL.__Global.VarToInt32( dbMB.sqlQueryGetField( "tile_height", 0 ) ) ;
                                        cols        = LorlaRel.RTL.__Global.VarToInt32( dbMB.sqlQueryGetField( "matrix_width" , 0 ) ) ;
                                        rows        = LorlaRel.RTL.__Global.VarToInt32( dbMB.sqlQueryGetField( "matrix_height", 0 ) ) ;
                                        resolution  = LorlaRel.RTL.__Global.VarToDouble( dbMB.sqlQueryGetField( "pixel_x_size", 0 ) ) ;

                                        // The tile range covers the whole matrix, from 0 to matrix
                                        // width minus 1 and height minus 1.
                                        td          = LorlaRel.RTL.__Global.Rect( 0, 0, cols - 1, rows - 1 ) ;

                                        // Each LOD's Id is the stored zoom level, so {level} in
                                        // the SQL below matches the zoom_level column.
                                        lod         = new DRAROVEL_LayerWebTileLod( i.ToString(), resolution, __Global.GisPoint( worldExtent.XMin, worldExtent.YMax ), tileSize, td ) ;

                                        this.lstLod.Add( lod ) ;

                                        dbMB.sqlQueryMoveNext( 0 );
                                    }
                                } finally {
                                   dbMB.sqlQueryClose( 0 ) ;
                                }

                              // The table name sits inside brackets, with closing brackets doubled
                              // by escapeSqlName.
                              u1 = "select tile_data from [" + escapeSqlName( Name ) + "] where zoom_level={level} and tile_column={col} and tile_row={row}" ;
                            }
                            finally {
                                // The GeoPackage database object is freed here whether or not
                                // reading succeeded.
                                obj = dbMB ;
                                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                            }

                        }
                        else RTL_BAD_PARAM(s4,sbE) ;

                        // The default order comes from the type branch; an explicit TilesOrder
                        // overrides it, and any other value is rejected.
                        s4              = "TilesOrder" ;
                        sbE             = __Global.LstReadString(lst, s4, order) ;

                        if     ( ET( sbE, "DOWNRIGHT") ) urlOrder_ = 0;
                        else if( ET( sbE, "UPRIGHT"  ) ) urlOrder_ = 1;
                        else RTL_BAD_PARAM(s4,sbE) ;

                        // read all propeties
                        xStartLevel        = __Global.LstReadInteger( lst, "StartLevel"      , xStartLevel       ) ;
                        // These explicit parameters are read after the type branches, so they win
                        // over any type or database defaults.
                        xStartLevelForced  = __Global.LstReadInteger( lst, "StartLevelForced", xStartLevelForced ) ;
                        xEndLevel          = __Global.LstReadInteger( lst, "EndLevel"        , xEndLevel         ) ;
                        tileSize.X         = __Global.LstReadInteger( lst, "TileWidth"       , tileSize.X        ) ;
                        // TileHeight falls back to the tile width value read just above.
                        tileSize.Y         = __Global.LstReadInteger( lst, "TileHeight"      , tileSize.X        ) ;
                        // Columns and rows at level 0 default to 1; setting either to 0 makes the
                        // layer untiled.
                        rowsAndColumns.X   = __Global.LstReadInteger( lst, "TilesColumns"    , 1                 ) ;
                        rowsAndColumns.Y   = __Global.LstReadInteger( lst, "TilesRows"       , 1                 ) ;
                        DPI                = __Global.LstReadInteger( lst, "Dpi"            , 96                ) ;
                        // PPI, when present, replaces Dpi.
                        DPI                = __Global.LstReadInteger( lst, "PPI"            , DPI               ) ;
                        // Offsets default to 0 and shift level, column and row numbers in URLs.
                        xOffsetLevel       = __Global.LstReadInteger ( lst, "OffsetLevel"   , 0                 ) ;
                        xOffsetColumn      = __Global.LstReadInteger ( lst, "OffsetColumn"  , 0                 ) ;
                        xOffsetRow         = __Global.LstReadInteger ( lst, "OffsetRow"     , 0                 ) ;
                        isOffline          = __Global.LstReadBoolean ( lst, "Offline"       , false             ) ;
                        // File cache and no-expiration both default to the Offline setting, so
                        // offline mode also turns them on unless set otherwise.
                        fileCache          = __Global.LstReadBoolean ( lst, "FileCache"     , isOffline         ) ;
                        expirationsDisabled= __Global.LstReadBoolean ( lst, "NoExpiration"  , isOffline         ) ;
                        style              = __Global.LstReadString  ( lst, "Style"       , ""                ) ;
                        stylePassword      = __Global.LstReadString  ( lst, "StylePassword", ""                ) ;
                        // The factor is read as text and parsed with a dot as the decimal
                        // separator.
                        pixelSizeFactor    = LorlaRel.RTL.__Global.DotStrToFloat(__Global.LstReadString  ( lst, "PixelSizeFactor"  , new string('1',1)    ));
                        // A style turns on vector styling: the style path is resolved against the
                        // layer's folder, and sprites come from the Sprites parameter or from the
                        // style itself.
                        if( !LorlaRel.RTL.__Global.IsStringEmpty( style ) )
                        {
                            d    = __Global.GetFileDir( self.Path ) ;

                            styler = new DRAROVEL_MVTStyler() ;

                            ( styler as DRAROVEL_MVTStyler ).PixelSizeFactor = pixelSizeFactor ;
                            ( styler as DRAROVEL_MVTStyler ).ParseStyle( __Global.GetPathAbsolute( d, style ) ) ;

                            // The style password can hold tokens resolved through
                            // passwordCallBackW, like the URLs.
                            c          = __Global.TemplateProducer( stylePassword, null, new DRAROVEL_TemplateProducerCallBack( passwordCallBackW ), false );
                            spritesUrl = __Global.LstReadString( lst, "Sprites", ( styler as DRAROVEL_MVTStyler ).SpritesUrl ) ;

                            ( styler as DRAROVEL_MVTStyler ).ParseSprites( spritesUrl, c );
                        }

                        // Cache folder resolution in rising priority: the user's documents folder
                        // plus LorlaRel/WebTilesCache, then the global metadata value, then the
                        // CacheFolder parameter.
                        cachePath = System.Environment.GetFolderPath(
                                      System.Environment.SpecialFolder.Personal
                                    ) ;

                        cachePath = cachePath + new string( __Global.GisEnvironmentInfo().DirSep, 1) + "LorlaRel"
                                              + new string( __Global.GisEnvironmentInfo().DirSep, 1) + "WebTilesCache" ;
                        // cache automatic path override
                        cachePath = __Global.GisMetadataAsString(
                                        "DRAROVEL_LayerWebTiles.CacheFolder",
                                        cachePath
                                    ) ;
                        // cache manual path override
                        cachePath      = __Global.LstReadString( lst, "CacheFolder"  , cachePath ) ;

                        // Cleared so a repeated setUp does not keep the templates of an earlier
                        // run.
                        urlTemplates.Clear();

                        if ( !LorlaRel.RTL.__Global.IsStringEmpty(u1) ) urlTemplates.Add( u1) ;
                        if ( !LorlaRel.RTL.__Global.IsStringEmpty(u2) ) urlTemplates.Add( u2) ;
                        if ( !LorlaRel.RTL.__Global.IsStringEmpty(u3) ) urlTemplates.Add( u3) ;
                        if ( !LorlaRel.RTL.__Global.IsStringEmpty(u4) ) urlTemplates.Add( u4) ;


                        // At least one template is required; with none, the error names Url1.
                        if ( urlTemplates.Count < 1)
                            RTL_BAD_PARAM("Url1","") ;

                        // The cache name derives from the first template and can still be replaced
                        // by CacheName.
                        createCacheName();
                        cacheName      = __Global.LstReadString( lst, "CacheName"  , cacheName ) ;

                        // Bitmap width is the tile width times 2^level, capped at level 15:
                        // 256-pixel tiles with an end level of 17 give min(8388608, 33554432) =
                        // 8388608; an end level of 10 gives 262144.
                        FBitWidth  = (int)LorlaRel.RTL.__Global.Min( LorlaRel.RTL.__Global.RoundS( tileSize.X * LorlaRel.RTL.__Global.Power( 2, 15 ) ), LorlaRel.RTL.__Global.RoundS( tileSize.X * LorlaRel.RTL.__Global.Power( 2, xEndLevel ) ) ) ;
                        FBitHeight = (int)LorlaRel.RTL.__Global.Min( LorlaRel.RTL.__Global.RoundS( tileSize.Y * LorlaRel.RTL.__Global.Power( 2, 15 ) ), LorlaRel.RTL.__Global.RoundS( tileSize.Y * LorlaRel.RTL.__Global.Power( 2, xEndLevel ) ) ) ;

                        // The bitmap size is set before the base setup runs, and adjusted for
                        // aspect ratio afterwards.
                        base.setUp();

                        // Progressive is read after base setup, defaulting to the value current at
                        // that time.
                        isProgressiveDefault  = __Global.LstReadBoolean( lst, "Progressive", Progressive ) ;
                        Progressive           = isProgressiveDefault ;

                        // setup coordinate system
                        CS     = DRAROVEL_CSFactory.ByEPSG( __Global.LstReadInteger( lst, "EPSG", res ) ) ;
                        // The layer extent is the full extent, while worldExtent keeps the tile
                        // grid origin and span.
                        Extent = fullExtent ;
                        layerWidth        = fullExtent.XMax - fullExtent.XMin ;
                        layerHeight       = fullExtent.YMax - fullExtent.YMin ;

                        // A layer noticeably narrower in one direction (ratio under 0.95) has that
                        // bitmap side scaled down: width 2 and height 1 halve FBitHeight.
                        if( layerWidth > layerHeight )  {
                            if( layerHeight / layerWidth < 0.95 )
                                FBitHeight = (int)LorlaRel.RTL.__Global.RoundS(layerHeight / layerWidth * FBitHeight);
                        } else {
                            if( layerWidth / layerHeight < 0.95 )
                                FBitWidth = (int)LorlaRel.RTL.__Global.RoundS(layerWidth / layerHeight * FBitWidth) ;
                        }

                        // Runs after CS and Extent are both set.
                        RecalcProjectedExtent() ;

                        FFileInfo        = "Web Tiles" ;

                        // setup info
                        sbE = __Global.LstReadString(lst, "Info" , "");

                        if( !LorlaRel.RTL.__Global.IsStringEmpty( sbE ) ) {
                            FFileInfo = FFileInfo + "\r\n\r\n"
                                             + sbE ;
                        }
                        // extract copyright

                        sbE = __Global.LstReadString(lst, "Copyright" , "");

                        if( !LorlaRel.RTL.__Global.IsStringEmpty( sbE ) ) {
                            FFileInfo = FFileInfo + "\r\n\r\n"
                                             + sbE ;
                        }
                        // Set even when empty, so it always reflects the current parameters.
                        FFileCopyright = sbE ;

                        // Subclasses can fill lstLod here; the built-in schemes below only run
                        // when the list is still empty.
                        customLod() ;

                        // use classic format if no custom LoD defined

                        if     ( lstLod.Count == 0 ) {

                            // Explicit levels come from Lod0.Resolution, Lod1.Resolution and so
                            // on, stopping at the first missing or zero value or after 100 levels.
                            for( i = 0; i <= 99; i++ ) {
                                // An absent key reads as 0, which ends the list.
                                tmp          = __Global.LstReadFloat( lst, LorlaRel.RTL.__Global.Format("Lod%d.Resolution", new object[] {i}), 0);
                                if( tmp == 0 ) break ;

                                // create new level of detail
                                lod          = new DRAROVEL_LayerWebTileLod(
                                                   LorlaRel.RTL.__Global.IntToStr( i )  ,
                                                   tmp          ,
                                                   topLeftPoint ,
                                                   tileSize     ,
                                                   LorlaRel.RTL.__Global.Rect(
                                                       0                                                   ,
                                                       0                                                   ,
                                                       (int)LorlaRel.RTL.__Global.TruncS( LorlaRel.RTL.__Global.Abs( worldExtent.XMax - topLeftPoint.X ) / tmp / tileSize.X ) ,
                                                       (int)LorlaRel.RTL.__Global.TruncS( LorlaRel.RTL.__Global.Abs( worldExtent.YMin - topLeftPoint.Y ) / tmp / tileSize.Y )
                                                   )
                                               ) ;
                                // Each explicit level shares the top-left origin and tile size;
                                // its tile range runs to the last tile that fits inside the world:
                                // a 1024-unit span at resolution 2 with 256-pixel tiles ends at
                                // column 1024 / 2 / 256 = 2.
                                this.lstLod.Add( lod );
                            }
                        }

                        // autogeneration of LODs

                        if( ( lstLod.Count == 0 ) && ( rowsAndColumns.X > 0 ) && ( rowsAndColumns.Y > 0 ) ) {
                            // Automatic levels double the tile count per step, so lstLod index 0
                            // is xStartLevel; the Id is the level number itself.
                            for( i = xStartLevel; i <= xEndLevel; i++ ) {

                                // Generation stops once level times columns (or rows) minus one
                                // passes 31, and xEndLevel is lowered to the last level built:
                                // with two columns this stops at level 17, leaving an end level of
                                // 16.
                                if( ( i * rowsAndColumns.X - 1) > 31 ) { xEndLevel = i-1 ; break ; }
                                if( ( i * rowsAndColumns.Y - 1) > 31 ) { xEndLevel = i-1 ; break ; }

                                // Level i has 2^i times the level-0 column and row counts, so one
                                // column at level 3 gives columns 0..7.
                                td   = LorlaRel.RTL.__Global.Rect( 0, 0, ( 1 << i ) * rowsAndColumns.X - 1,
                                                   ( 1 << i ) * rowsAndColumns.Y - 1 ) ;

                                // create new level of detail
                                lod  =
                                    new DRAROVEL_LayerWebTileLod(
                                            LorlaRel.RTL.__Global.IntToStr(i),
                                            ( worldExtent.XMax - worldExtent.XMin )
                                            / ( 1.0 * tileSize.X * ( td.Right - td.Left + 1 ) ),
                                            __Global.GisPoint( worldExtent.XMin, worldExtent.YMax ),
                                            tileSize,
                                            td
                                        ) ;
                                // Resolution is world width over total pixels across: a width of
                                // 40075016.685578488 with one 256-pixel tile at level 0 gives
                                // about 156543.03 units per pixel, halving at each level.
                                lstLod.Add( lod ) ;
                            }
                        }
                    } finally {
                        // The parameter list is freed even when parsing fails, before the outer
                        // catch wraps the error.
                        obj = lst ;
                        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                    }


                    (managerQueue as Internal.WebTilesManager).Init() ;
                    (provider as Internal.WebTilesProvider).Init();
                } catch( System.Exception exception ) {
                    // The error names the layer by its file path if that exists, else by Name,
                    // Caption or class name; the original exception is kept as the inner one.
                    if ( LorlaRel.RTL.__Global.FileExists( Path ) )
                        sbE = Path;
                    else if ( !LorlaRel.RTL.__Global.IsStringEmpty( Name ) )
                        sbE = Name;
                    else if ( !LorlaRel.RTL.__Global.IsStringEmpty( Caption ) )
                        sbE = Caption;
                    else
                        sbE = __Global.GetClassName(this);

                    throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERBADFORMAT), sbE, 0, exception) ;
                }
            }

            /// <summary>
            ///   Resolves password tokens of templates.
            /// </summary>
            /// <param name="_token">
            ///   token to be resolved
            /// </param>
            /// <returns>
            ///   resolved value
            /// </returns>
            protected internal virtual string passwordCallBackW(string _token)
            {
                // Without a password handler each token is returned unchanged, so templates
                // without tokens pass through as is.
                return (FOnPassword != null) ? FOnPassword.Invoke(oLayer, new DRAROVEL_TemplateProducerEventArgs(_token)) : _token;
            }

            /// <inheritdoc/>
            protected internal override bool getBitmapData(
                                        DRAROVEL_Extent _extent  ,
                                        int[]       _bitmap  ,
                                        int         _width   ,
                                        int         _height
                                      ) {

                // Draws a region by binding the provider to this layer, dropping stale queued
                // work, choosing a level (which also queues its tiles) and letting the provider
                // compose the bitmap at that level.
                int level           ;    // calculated level
                // Stays false unless the provider reports a result.
                bool ret = false ;

                // notify provider about availability of this layer
                (provider as Internal.WebTilesProvider).Layer = this ;

                (provider as Internal.WebTilesProvider).InvalidateQueue() ;

                // calculate level
                level    = updateLODs() ;

                // ready to calculate bitmap
                ret      =
                    (provider as Internal.WebTilesProvider).getBitmapData(
                        _extent, _bitmap, _width, _height, level
                    ) ;
                // The level passed on may be -1 for untiled layers or 0 when no level was usable.
                return ret ;
            }

            /// <inheritdoc/>
            protected internal override bool getGridData(
                                        DRAROVEL_Extent _extent  ,
                                        float  [][] _grid
                                     ) {
                // Fills a float grid by rendering an ARGB bitmap of the grid size and turning each
                // pixel into a value, with -99999 wherever the pixel's alpha is zero.
                int[] bitmap = null ;
                int width    ;
                int  height   ;
                bool ret   ;
                bool asGrid       ;
                int gridBand        ;

                // Grid-interpreted layers use a weighted sum of all three colours; image layers
                // use only the band chosen in the pixel parameters.
                if( FInterpretation == DRAROVEL_LayerPixelInterpretation.Grid ) {
                    // grid image
                    asGrid    = true ;
                    gridBand  = 0    ;
                }
                else {
                    // image
                    asGrid    = false     ;
                    gridBand  = Params.Pixel.GridBand ;
                }

                // An empty or inverted value range is reset to 0..255, the span of one colour
                // byte.
                if( FMinZ >= FMaxZ ) {
                    FMinZ = 0     ;
                    FMaxZ = 255   ;
                }

                // The grid is row-major: its length is the height and the first row's length is
                // the width.
                width  = _grid[0]?.Length ?? 0 ;
                height = _grid?.Length ?? 0 ;

                Array.Resize( ref bitmap, width * height ) ;

                // Cleared only while the bitmap is rendered, then set again, so the grid request
                // ends with the flag true.
                FIsGridImage = false ;

                ret = getBitmapData( _extent, bitmap, width, height ) ;

                FIsGridImage = true ;

                // When rendering fails the grid is left untouched.
                if( !ret ) return ret ;

                // copy data
                if( asGrid ) {
                    if( _grid != null )
                    for (int i = 0; i < _grid.Length; i++) {

                        for (int j = 0; j < ( _grid[0]?.Length ?? 0 ); j++) {
                          // A pixel 0xFF804020 has red 128, green 64 and blue 32, giving 128 *
                          // 0.35 + 64 * 0.45 + 32 * 0.20 = 80.
                          if((bitmap[i*width + j] & 0xff000000) == 0)
                            _grid[i][j] = -99999f ; else
                            _grid[i][j] =  (float) (((bitmap[i*width + j]>>16) & 0xff) * 0.35 +
                                                    ((bitmap[i*width + j]>>8)  & 0xff) * 0.45 +
                                                    ((bitmap[i*width + j]>>0)  & 0xff) * 0.20) ;
                        }
                    }
                }
                else
                switch (gridBand) {
                    // Bands 1, 2 and 3 take only the red, green or blue term with the same weight;
                    // any other band value leaves the grid unchanged.
                    case 1 :
                        if( _grid != null )
                        for (int i = 0; i < _grid.Length; i++) {

                           for (int j = 0; j < ( _grid[0]?.Length ?? 0 ); j++) {
                              if((bitmap[i*width + j] & 0xff000000) == 0)
                                _grid[i][j] = -99999f ; else
                                _grid[i][j] = (float) (((bitmap[i*width + j]>>16) & 0xff) * 0.35) ;
                            }
                        }
                      break ;
                    case 2 :
                        if( _grid != null )
                        for (int i = 0; i < _grid.Length; i++) {

                           for (int j = 0; j < ( _grid[0]?.Length ?? 0 ); j++) {
                              if((bitmap[i*width + j] & 0xff000000) == 0)
                                _grid[i][j] = -99999f ; else
                                _grid[i][j] = (float) (((bitmap[i*width + j]>>8)  & 0xff) * 0.45) ;
                            }
                        }
                      break ;
                    case 3 :
                        if( _grid != null )
                        for (int i = 0; i < _grid.Length; i++) {

                           for (int j = 0; j < ( _grid[0]?.Length ?? 0 ); j++) {
                              if((bitmap[i*width + j] & 0xff000000) == 0)
                                _grid[i][j] = -99999f ; else
                                _grid[i][j] = (float) (((bitmap[i*width + j]>>0)  & 0xff) * 0.20) ;
                            }
                        }
                      break ;
                }

                // The temporary bitmap is shrunk to zero length once the grid has been filled.
                Array.Resize( ref bitmap, 0 ) ;

                return ret ;
            }
        #endregion protected overidden routines
        #region protected overriden internals
        /// <inheritdoc/>
        public DRAROVEL_LayerWebTiles(
                             )
            : base() {

            // Provider and queue manager are created per layer; the manager is linked back to this
            // layer, while the provider only receives it in getBitmapData.
            provider           = new Internal.WebTilesProvider() ;
            managerQueue       = new Internal.WebTilesManager() ;
            (managerQueue as Internal.WebTilesManager).Layer = this ;

            // Sets bit 1 in the subtype flags, leaving any bits set by the base constructor.
            FSubType     |= 1 ;

            // Tiles are smoothed with a Lanczos3 filter when scaled to the screen.
            FAntialias         = true ;
            FAntialiasFilter   = DRAROVEL_ScalingFilter.Lanczos3;
            FIsTiled           = false ;
            // Lists start empty so that setUp and customLod can add to them, and destroy always
            // has objects to free.
            lstLod             = new TList<DRAROVEL_LayerWebTileLod>();
            urlTemplates       = new TStringList() ;
            sqlitedb           = null ;
            isMBTiles          = false ;
            // The default user agent is built once here; a UserAgent parameter or the property can
            // replace it.
            userAgent          = __Global.GetDefaultUserAgent( "ttkWP" ) ;
            userLogin          = "" ;
            userPassword       = "" ;
            proxyUrl           = "";
            referer            = "" ;
            styler             = null ;

        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
            {
            // Each owned object is freed through a reference and the result written back, so the
            // field holds whatever FreeObject leaves in it.
            object obj ;

            obj = lstLod ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            lstLod = obj as TList<DRAROVEL_LayerWebTileLod> ;

            obj = sqlitedb ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            sqlitedb = obj as TStringList ;

            obj = styler ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            styler = obj ;

            obj = urlTemplates ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            urlTemplates = obj as TStringList ;

            obj = provider ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            provider = obj ;

            obj = managerQueue ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            managerQueue = obj ;

            // The base destroy runs last, after this layer's own objects are released.
            base.doDestroy();
        }


        /// <inheritdoc/>
        public override bool PreRecognize(
                                string  _path,
                                ref string _new_path
                             ) {

            // A path is claimed only when the base check passes and its Storage parameter is
            // exactly "WEBTILES", compared case-sensitively.
            bool ret ;

            ret = base.PreRecognize( _path, ref _new_path );

            return ret && ( __Global.GetParamFromPath( _path, "Storage") == "WEBTILES" ) ;

        }

        /// <inheritdoc/>
        public override bool LocateEx(
                                DRAROVEL_Point _ptg,
                                ref DRAROVEL_Color _rgbMapped,
                                ref double[] _nativesVals,
                                ref bool _transparency,
                                double _pixelsize
                            ) {
            // Reads the value under a point by first queueing the tiles of a small window at the
            // point's level, then asking the provider for that level.
            bool ret ;
            int level       ;

            // A layer that is not opened reports no value.
            if( !IsOpened ) return false ;

            // The level may be -1 for untiled layers or 0 when no level was usable.
            level = cachedLocateLocation( _ptg, _pixelsize ) ;

            ret = ( provider as Internal.WebTilesProvider ).Locate( _ptg, ref _rgbMapped, ref _nativesVals, ref _transparency, level ) ;

            return ret ;
        }

        #endregion protected overriden internals

        #region Properities

            /// <summary>
            ///   User Agent provided to HTTP header for each request.
            /// </summary>
            public string UserAgent
            {
                // Sent with each HTTP request.
                get { return userAgent  ; }
                set { userAgent = value   ; }
            }

            /// <summary>
            ///   Referer of a web page taking part in request.
            /// </summary>
            public string Referer
            {
                // Sent with each HTTP request.
                get { return referer  ; }
                set { referer = value   ; }
            }

            /// <summary>
            ///   ProxyUrl
            /// </summary>
            public string ProxyUrl {
                // A value set here is stored as is; only setUp adds the trailing '?'.
                get { return proxyUrl  ; }
                set { proxyUrl = value   ; }
            }

            /// <summary>
            ///   List of all available LODs.
            /// </summary>
            [System.Runtime.CompilerServices.IndexerName("Lods")]
            public DRAROVEL_LayerWebTileLod this[int _index] {
                // Index is a position in lstLod, from 0 to LodsCount - 1.
                get { return tileLoD( _index ) ; }
            }

            /// <summary>
            ///   Number of all available LODs.
            /// </summary>
            public int LodsCount {
                 // Zero until setUp has built the levels.
                 get { return countLODs() ; }
            }

            /// <summary>
            ///   Event fired each time the URL is logged.
            /// </summary>
            public TGetStrProc OnUrlLog
            {
                // Stored in logTileRequest and passed to nothing in this class; tile URLs are
                // logged through it elsewhere.
                get { return logTileRequest; }
                set { logTileRequest = value; }
            }

            /// <inheritdoc/>
            public override DRAROVEL_Layer.MetaClass GetMetaClass(
                ) {
                // Every layer of this class returns the same shared meta instance.
                return DRAROVEL_LayerWebTiles.MetaClass.Instance ;
            }
        #endregion Properities

        #region Public

        /// <summary>
        ///  Fetches requested tiles. Allows to cache results using local caching mechanism (commonly
        ///  used only by HTTP based tile services).
        /// </summary>
        /// <param name="_extent">
        ///   extent to consider (Native coordinate system)</param>
        /// <param name="_startlevel">
        ///   start level (zoom level) for the extent (inclusive)</param>
        /// <param name="_endlevel">
        ///   end level (zoom level) for the extent (inclusive)</param>
        /// <returns>
        ///   number of tile requests still pending after the operation
        /// </returns>
        public int FetchTiles(
            DRAROVEL_Extent _extent,
            int _startlevel,
            int _endlevel
        ) {
            // The caching and offline flags are saved here and restored in the finally, so the
            // forced settings only last for this call.
            bool prevFileCache  = fileCache ;
            bool _prev_expirations_disabled = expirationsDisabled ;
            bool offlineMode    = isOffline ;
            bool isDone         ;
            int cnt             ;
            int i               ;
            int ret             ;
            object obj          ;
            LorlaRel.RTL.TDictionary<string, Internal.WebTileRequest> requests ;

            try {

                // Progress is reported through the busy events: prepare, then shake with done and
                // total counts, and finally release.
                RaiseBusyPrepare(this, __Global._rsrc(__Global.GIS_RS_BUSY_DATA_LOAD));

                // force full caching
                isFetching          = true ;
                // Prefetching forces file caching, no expiry and online mode, so fetched tiles are
                // written to the cache and kept.
                fileCache           = true ;
                expirationsDisabled = true ;
                isOffline           = false ;

                // Passing -1 as width and height skips the overload guard, so every tile in the
                // extent is queued at each level; the total is only an upper bound, since tiles
                // outside the layer extent are skipped.
                cnt = 0 ;
                for( i = _startlevel; i <= _endlevel; i++ )
                    cnt += updateToExtent( -1, -1, _extent, i, false ) ;

                ret = cnt ;

                // The first progress event reports 0 of cnt done.
                RaiseBusyShake(this, 0, cnt );

                (provider as Internal.WebTilesProvider).CalculateProgress( -1 ) ;

                // Polls the provider's request table until every entry is either in use, has
                // status 2 or 4, or has been removed after finishing with status 3.
                isDone = false ;
                while( !isDone ) {
                    (provider as Internal.WebTilesProvider).RequestsLock.Enter() ;
                    try {
                        isDone = true ;
                        // The table is read under the provider's lock so entries cannot change
                        // while they are inspected.
                        requests = (provider as Internal.WebTilesProvider).Requests ;
                        if( requests != null ) {
                            // A copy of the values is walked, because finished requests are
                            // removed from the dictionary inside the loop.
                            foreach( Internal.WebTileRequest request in new List<Internal.WebTileRequest>( requests.Values ) ) {
                                // Requests in use are left alone and do not block completion.
                                if( request.IsUsed ) continue ;

                                // Status 2 and 4 count as settled and do not keep the loop going.
                                if( request.Status == 2 ) continue ;
                                if( request.Status == 4 ) continue ;

                                // Status 3 requests are finished: progress is reported, then the
                                // request is cleaned up, removed and freed.
                                if( request.Status == 3 ) {
                                    // A busy handler that returns true asks to cancel, which calls
                                    // Abort; the finally still restores the flags.
                                    if( RaiseBusyShake( this, cnt - (provider as Internal.WebTilesProvider).Requests.Count, cnt) ) {
                                        LorlaRel.RTL.__Global.Abort();
                                    }
                                    (provider as Internal.WebTilesProvider).Cleanup( request ) ;
                                    (provider as Internal.WebTilesProvider).Requests.Remove( request.Key ) ;
                                    obj = request ;
                                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                                }
                                else {
                                    // Any other status keeps the outer loop going for another
                                    // pass.
                                    isDone = false ; // not finished - wait for all requests
                                }
                            }
                        }
                    }  finally {
                        (provider as Internal.WebTilesProvider).RequestsLock.Leave() ;
                    }
                    (provider as Internal.WebTilesProvider).CalculateProgress( -1 ) ;
                }
            } finally {
                // Progress is reset and the busy state released even when fetching is aborted.
                RaiseBusyShake(this, -1, -1 ) ;
                RaiseBusyRelease( this ) ;

                // The flags are restored before ret is computed, so a layer set to offline is
                // offline again.
                isFetching          = false ;
                isOffline           = offlineMode ;
                fileCache           = prevFileCache ;
                expirationsDisabled = _prev_expirations_disabled ;

                // Computed in finally, so the result is the number of requests still in the
                // provider's table after the pass.
                ret = (provider as Internal.WebTilesProvider).Requests.Count ;
            }
            // Reached only on normal completion; on abort the exception propagates after the
            // finally.
            return ret ;
        }

        /// <summary>
        ///  Returns count of tiles for the specified extent at the specified level(s)
        ///  without requesting the data.
        /// </summary>
        /// <param name="_extent">the extent to consider (Native coordinate system)</param>
        /// <param name="_startlevel">start level (zoom level) for the extent (inclusive)</param>
        /// <param name="_endlevel">end level (zoom level) for the extent (inclusive)</param>
        /// <returns>count of tiles for the specified extent at the specified level(s)</returns>
        public int CountTiles(
            DRAROVEL_Extent _extent,
            int _startlevel,
            int _endlevel
        ) {
            // Counts tiles per level by running the tile enumeration in count-only mode, so
            // nothing is queued and the provider is not touched.
            int cnt;
            int i;

            // Levels are lstLod indices and must be valid for each call; with -1 sizes no overload
            // limit applies, and tiles outside the layer extent are included in the count.
            cnt = 0;
            for (i = _startlevel; i <= _endlevel; i++ )
                cnt += updateToExtent( -1, -1, _extent, i, true ) ;

            // For example, a span of 5x3 tiles at one level and 9x5 at the next gives 15 + 45 =
            // 60.
            return cnt ;
        }
        #endregion Public
    }

}
