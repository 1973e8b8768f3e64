/*
 * Holds SQL text templates for reading raster data kept in database tables, each paired with a
 * numeric ID, plus integer codes for pixel types, compression, colormaps and auxiliary data. It
 * also defines a raster band record that keeps band metadata and a cache for one decoded cell. The
 * templates carry printf-style %s and %d slots and <#...#> markers, so they are not valid SQL
 * until those are substituted. The band's cached cell is made of an extent, a pyramid level, a
 * byte buffer and a float grid. SetExtent and SetLevel set the extent and level, and ResizeGrid
 * and ResizeBuffer grow or shrink the grid and buffer.
 */
using System;
using System.Data.Common;

namespace LorlaRel.RENNORIX
{
    internal class T_SQLSDER
    {
        /// <summary>
        /// Each template is followed by its ID, from 1 through 15, so ID_SQL_END equals the last ID
        /// itself rather than one past it.
        /// </summary>
        public const int    ID_SQL_START                                  =  0 ;
        /// <summary>
        /// The %s takes an object name, and OBJECTPROPERTY with IsUserTable restricts the match to
        /// user tables, so a view or system object of that name returns no rows.
        /// </summary>
        public const string SQL_SELECT_SYSOBJECTS_TABLE                   = "SELECT * FROM DBO.SYSOBJECTS WHERE ID = object_id(N'%s') AND OBJECTPROPERTY(id, N'IsUserTable') = 1" ;
        public const int    ID_SQL_SELECT_SYSOBJECTS_TABLE                =  1 ;
        /// <summary>
        /// The first %s sits before OWNER and must be empty or a fragment ending in AND, as
        /// SQL_TABLE_CATALOG and SQL_DATABASE_NAME are; the &lt;#SDE.#&gt; and &lt;#SDE_#&gt;
        /// markers must be replaced before the text is run.
        /// </summary>
        public const string SQL_SELECT_SDE_RASTER_COLUMNS_TABLE           = "SELECT * FROM <#SDE.#><#SDE_#>RASTER_COLUMNS SRC WHERE %s OWNER='%s' AND TABLE_NAME='%s' " ;
        public const int    ID_SQL_SELECT_SDE_RASTER_COLUMNS_TABLE        =  2 ;
        public const string SQL_SELECT_SDE_RASTER_COLUMNS_TABLE_ALL       = "SELECT * FROM <#SDE.#><#SDE_#>RASTER_COLUMNS SRC " ;
        public const int    ID_SQL_SELECT_SDE_RASTER_COLUMNS_TABLE_ALL    =  3 ;
        /// <summary>
        /// The first two %s take a raster table and a band table, in the shape SQL_RASTER_TABLE and
        /// SQL_RASTER_BAND_TABLE produce, joined on RASTER_ID; the %d is the raster id.
        /// </summary>
        public const string SQL_SELECT_RASTER_BANDS_TABLE                 = "SELECT * FROM %s RAS, %s BND WHERE RAS.RASTER_ID = %d AND RAS.RASTER_ID = BND.RASTER_ID" ;
        public const int    ID_SQL_SELECT_RASTER_BANDS_TABLE              =  4 ;
        public const string SQL_SELECT_RASTER_TABLE                       = "SELECT * FROM %s RAS" ;
        public const int    ID_SQL_SELECT_RASTER_TABLE                    =  5 ;
        public const string SQL_SELECT_AUXILIARY_TABLE                    = "SELECT * FROM %s AUX WHERE AUX.RASTERBAND_ID = %d " ;
        public const int    ID_SQL_SELECT_AUXILIARY_TABLE                 =  6 ;
        /// <summary>
        /// Slots in order: block table name, band id, pyramid factor, row, column; for example band
        /// 3, factor 0, row 2, column 5 selects the single BLOCK_DATA at that position.
        /// </summary>
        public const string SQL_SELECT_RASTER_BLOCK                       = "SELECT BLOCK_DATA FROM %s BLK WHERE BLK.RASTERBAND_ID = %d AND BLK.RRD_FACTOR = %d AND BLK.ROW_NBR = %d and BLK.COL_NBR = %d" ;
        public const int    ID_SQL_SELECT_RASTER_BLOCK                    =  7 ;
        /// <summary>
        /// The &lt;#SSR#&gt; and &lt;#SRID#&gt; markers, like the &lt;#SDE...#&gt; ones, are
        /// substituted text, not SQL, and the %d is the spatial reference id.
        /// </summary>
        public const string SQL_SELECT_SDE_SPATIAL_REFERENCES             = "SELECT * FROM <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE <#SSR#>.<#SRID#> = %d";
        public const int    ID_SQL_SELECT_SDE_SPATIAL_REFERENCES          =  8 ;
        /// <summary>
        /// Three %s slots; the first two are joined by a dot and the third follows after a space.
        /// </summary>
        public const string SQL_SELECT_TABLE                              = "SELECT * FROM %s.%s %s" ;
        public const int    ID_SQL_SELECT_TABLE                           =  9 ;
        /// <summary>
        /// Ends with AND so it can fill the leading slot of SQL_SELECT_SDE_RASTER_COLUMNS_TABLE,
        /// directly ahead of the OWNER condition.
        /// </summary>
        public const string SQL_TABLE_CATALOG                             = "DATABASE_NAME='%s' AND" ;
        public const int    ID_SQL_TABLE_CATALOG                          = 10 ;
        public const string SQL_DATABASE_NAME                             = "DATABASE_NAME='%s' AND" ;
        public const int    ID_SQL_DATABASE_NAME                          = 11 ;
        /// <summary>
        /// Table-name builders: %s takes a schema or owner and %d a numeric id, so "GIS" and 42
        /// yield GIS.SDE_RAS_42, and the other three give GIS.SDE_BND_42, GIS.SDE_BLK_42 and
        /// GIS.SDE_AUX_42.
        /// </summary>
        public const string SQL_RASTER_TABLE                              = "%s.SDE_RAS_%d" ;
        public const int    ID_SQL_RASTER_TABLE                           = 12 ;
        public const string SQL_RASTER_BAND_TABLE                         = "%s.SDE_BND_%d" ;
        public const int    ID_SQL_RASTER_BAND_TABLE                      = 13 ;
        public const string SQL_RASTER_BLOCK_TABLE                        = "%s.SDE_BLK_%d" ;
        public const int    ID_SQL_RASTER_BLOCK_TABLE                     = 14 ;
        public const string SQL_RASTER_BAND_AUXILIARY_TABLE               = "%s.SDE_AUX_%d" ;
        public const int    ID_SQL_RASTER_BAND_AUXILIARY_TABLE            = 15 ;
        public const int    ID_SQL_END                                    = 15 ;
        /// <summary>
        /// Names are separated by CRLF, and the last entry also ends with CRLF.
        /// </summary>
        public const string SQL_ALLOWABLE_SYNONYMS =
            "SDE.SDE_LAYERS\r\n"+
            "SDE.SDE_SPATIAL_REFERENCES\r\n"+
            "SDE.SDE_RASTER_COLUMNS\r\n";

        /*Pixel values*/
        public const int    GIS_SE_PIXEL_TYPE_1BIT                  =  8 ;
        /// <summary>
        /// Signed variants are the unsigned code plus one, for example 8BIT_U 64 and 8BIT_S 65,
        /// while 32BIT_REAL is 256 plus two.
        /// </summary>
        public const int    GIS_SE_PIXEL_TYPE_4BIT                  = 32 ;
        public const int    GIS_SE_PIXEL_TYPE_8BIT_U                = 64 ;
        public const int    GIS_SE_PIXEL_TYPE_8BIT_S                = 65 ;
        public const int    GIS_SE_PIXEL_TYPE_16BIT_U               = 128 ;
        public const int    GIS_SE_PIXEL_TYPE_16BIT_S               = 129 ;
        public const int    GIS_SE_PIXEL_TYPE_32BIT_U               = 256 ;
        public const int    GIS_SE_PIXEL_TYPE_32BIT_S               = 257 ;
        public const int    GIS_SE_PIXEL_TYPE_32BIT_REAL            = 258 ;
        public const int    GIS_SE_PIXEL_TYPE_64BIT_REAL            = 512 ;

        /*Compression Types*/
        public const int    GIS_SE_COMPRESSION_NONE                = 0 ;
        /// <summary>
        /// Codes run 0 to 3, with 0 meaning no compression.
        /// </summary>
        public const int    GIS_SE_COMPRESSION_LZ77                = 1 ;
        public const int    GIS_SE_COMPRESSION_JPEG                = 2 ;
        public const int    GIS_SE_COMPRESSION_JP2                 = 3 ;

        /*Colormap Data Types*/
        public const int    GIS_SE_COLORMAP_DATA_BYTE              = 0 ;
        public const int    GIS_SE_COLORMAP_DATA_SHORT             = 1 ;
        /// <summary>
        /// These codes overlap the data-type codes above, since NONE and DATA_BYTE are both 0, so a
        /// value means something only together with the field it was read from.
        /// </summary>
        public const int    GIS_SE_COLORMAP_NONE                   = 0 ;
        public const int    GIS_SE_COLORMAP_RGB                    = 1 ;
        public const int    GIS_SE_COLORMAP_RGBA                   = 2 ;

        /*Auxiliary Data Types*/
        public const int    GIS_SE_AUX_TYPE_STATS                  = 2 ;
        /// <summary>
        /// Codes 2 to 4 only; this group defines no 0 or 1.
        /// </summary>
        public const int    GIS_SE_AUX_TYPE_COLORMAP               = 3 ;
        public const int    GIS_SE_AUX_TYPE_XFORM                  = 4 ;
    } // T_SQLSDER

    /// <summary>
    /// Raster Band.
    /// </summary>
    internal class T_SDERasterBand
    {
        /// <summary>
        /// Plain metadata fields with no checks; Width, Height and the block sizes are stored as
        /// given.
        /// </summary>
        internal int                            Id                  ;
        internal int                            BandFlags           ;
        internal int                            Width               ;
        internal int                            Height              ;
        internal int                            Types               ;
        internal int                            BlockWidth          ;
        internal int                            BlockHeight         ;
        internal DRAROVEL_Point                         BlockOrigin         ;
        /// <summary>
        /// Band extent held as two corners, minimum and maximum, in doubles.
        /// </summary>
        internal double                         EMinX               ;
        internal double                         EMinY               ;
        internal double                         EMaxX               ;
        internal double                         EMaxY               ;
        /// <summary>
        /// Raw bytes for statistics, colormap and transform, matching the three GIS_SE_AUX_TYPE
        /// codes; nothing here decodes them.
        /// </summary>
        internal byte[]                         Stats               ;
        internal byte[]                         Colormap            ;
        internal byte[]                         XForm               ;
        internal DRAROVEL_CompressionType           Compression         ;
        internal int                            MaxPyramidLevel     ;
        internal int                            Interpolation       ;
        internal int                            HasColormap         ;
        internal int                            HasStatistics       ;
        internal int                            HasProjection       ;
        internal int                            CellSizeBits        ;
        internal int                            CellSizeBytes       ;
        internal int                            CellDepth           ;
        /// <summary>
        /// F-prefixed fields form the cached cell, reached through SetExtent, SetLevel, the resize
        /// methods and the properties below.
        /// </summary>
        internal DRAROVEL_Extent                        FCellExtent         ;
        internal byte[]                         FCellBuffer         ;
        internal float[][]                      FCellGrid           ;
        internal int                            FCellLevel          ;
        internal float                          FDefaultNoData      ;

        #region Public

        /// <summary>
        /// Set the bounding rectangle for this tile (related to cache).
        /// </summary>
        /// <param name="_extent">
        /// bounding rectangle
        /// </param>
        public void SetExtent( DRAROVEL_Extent _extent )
        {
            FCellExtent = _extent ;
        }

        /// <summary>
        /// Set the level of pyramid for this tile (related to cache).
        /// </summary>
        /// <param name="_level">
        /// pyramid level
        /// </param>
        public void SetLevel( int _level )
        {
            // Level and extent are set separately, and nothing here checks that they describe the
            // same cell.
            FCellLevel = _level ;
        }

        /// <summary>
        /// Resize the size of the grid.
        /// </summary>
        /// <param name="_height">
        /// new height
        /// </param>
        /// <param name="_width">
        /// new width
        /// </param>
        public void ResizeGrid( int _height, int _width )
        {
            int i ;
            int c ;

            // c counts the existing rows that already have the right width and so can be kept as
            // they are.
            c = 0 ;
            if( FCellGrid != null )
                c = FCellGrid.Length ;
            // When the width changes, c drops to 0 so every row gets resized, not only new ones;
            // this assumes row 0's width stands for all rows.
            if( ( c > 0 ) && ( FCellGrid[0].Length != _width ) )
                c = 0 ;
            
            // Array.Resize allocates when the grid is null, keeps leading rows and drops the rest
            // when shrinking, and throws on a negative height.
            Array.Resize<float[]>( ref FCellGrid, _height ) ;
            // Example: a 4x10 grid and ResizeGrid(6,10) gives c=4, so only rows 4 and 5 are
            // allocated with 10 zeros. ResizeGrid(6,12) gives c=0, and all six rows become 12
            // wide, with the old values kept in the first 10 columns. When the grid shrinks at the
            // same width, c is at least _height, so the loop does not run.
            for( i = c ; i <= _height-1 ; i++ )
                Array.Resize<float>( ref FCellGrid[i], _width ) ;
        }

        /// <summary>
        /// Resize the buffer.
        /// </summary>
        /// <param name="_width">
        /// new width
        /// </param>
        public void ResizeBuffer( int _width )
        {
            // Keeps existing bytes up to the new length and zero-fills any growth; a null buffer
            // becomes a new zeroed array.
            Array.Resize<byte>( ref FCellBuffer, _width ) ;
        }

        #endregion//Public

        #region Public properties

        /// <summary>
        /// Extent rectangle of pyramid cell.
        /// </summary>
        public DRAROVEL_Extent CellExtent
        {
            get { return FCellExtent ; }
            set { FCellExtent = value ; }
        }

        /// <summary>
        /// Buffer of grid.
        /// </summary>
        public Byte[] CellBuffer
        {
            get { return FCellBuffer ; }
            // Replaces the buffer reference outright; the length is not tied to the grid width.
            set { FCellBuffer = value ; }
        }

        /// <summary>
        /// Cached grid.
        /// </summary>
        public float[][] CellGrid
        {
            // Returns the live array, so writes through it change the cache. There is no setter,
            // so within this class only ResizeGrid allocates it.
            get { return FCellGrid ; }
        }

        /// <summary>
        /// Current pyramid level.
        /// </summary>
        public int CellLevel
        {
            get {return FCellLevel ; }
        }

        #endregion//Public properties
    } // T_SDERasterBand
} // namespace LorlaRel.RENNORIX
