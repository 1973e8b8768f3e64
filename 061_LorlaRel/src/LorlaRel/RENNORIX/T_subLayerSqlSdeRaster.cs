/*
 * Presents a raster stored in database tables as a layer. setUp connects, reads every band's
 * metadata through prepareRaster and derives the size, extent, pixel size, palette and value
 * range. Reading always follows one loop: setScope picks a pyramid level from a zoom factor and
 * turns an extent into a rectangle of block indices, and moveFirst and moveNext walk that
 * rectangle row by row. At each position, readCell fetches, decompresses and decodes one block per
 * band into that band's byte buffer or float grid. getLine, getNativeLine and getNativeValue read
 * only from the current block. getBitmapData, getGridData and GetBitmap swap the layer extent for
 * each block's extent around a base-class call and then restore it.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    /// <summary>
    /// Subclass of DRAROVEL_LayerSqlSdeRaster for ArcSDE raster capabilities.
    /// </summary>
    internal partial class T_subLayerSqlSdeRaster : DRAROVEL_LayerSqlSdeRaster
    {
        /// <summary>
        /// Band objects in the order the band query returns them. Index 0 is also FBandR, and it
        /// sets the raster-wide size, extent, cell size and compression in prepareRaster.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<object> FRasterBandList ;
        internal System.Int32 FRasterId ;
        /// <summary>
        /// True when the first band stores more than one byte per cell. Grid bands are decoded into
        /// float grids and the other bands into byte buffers.
        /// </summary>
        internal System.Boolean FIsGrid ;
        internal System.Int32 FRasterColumns ;
        internal System.Int32 FRasterRows ;
        internal System.Int32 FRasterBands ;
        internal System.Int32 FPyramidMaxLevel ;
        /// <summary>
        /// Block width and height in cells, copied from the first band. They size every block
        /// buffer and every scope calculation.
        /// </summary>
        internal System.Int32 FColumnBlockSize ;
        internal System.Int32 FRowBlockSize ;
        /// <summary>
        /// Map units per source pixel at level 0, derived in prepareRaster from the extent and the
        /// raster size.
        /// </summary>
        internal System.Double FPixelSizeX ;
        internal System.Double FPixelSizeY ;
        internal System.Int32 FCellSize ;
        internal DRAROVEL_CompressionType FCompressionType ;
        internal T_SDERasterBand FBandR ;
        internal T_SDERasterBand FBandG ;
        internal T_SDERasterBand FBandB ;
        /// <summary>
        /// Scope iteration state, set by setScope and advanced by moveNext. FScopeRect bounds the
        /// block indices at the chosen level, FScopePos is the current block, and FScopeEof turns
        /// true once the position passes the last row.
        /// </summary>
        internal System.Boolean FScopeEof ;
        internal System.Drawing.Rectangle FScopeRect ;
        internal System.Drawing.Point FScopePos ;
        /// <summary>
        /// Pyramid level chosen by setScope. At this level one block spans 2 to the power of the
        /// level times the map distance of a level-0 block along each axis, as moveNext's extent
        /// formula shows.
        /// </summary>
        internal System.Int32 FScopeFactor ;
        /// <summary>
        /// Block buffers are resized only when FPreparedLevelIO is false or the level changes.
        /// FCurrentLevel keeps the level the buffers were last sized for.
        /// </summary>
        internal System.Boolean FPreparedLevelIO ;
        internal System.Int32 FCurrentLevel ;
        internal System.Int32 FCurrentBlock ;
        internal System.Int32 FCellBufferSize ;
        /// <summary>
        /// FBlockOrigin is the first band's block origin. FBlockOffset is its distance from the
        /// raster's left and top edges, counted in level-0 blocks. readCell adds it to scope
        /// positions to get the stored block indices.
        /// </summary>
        internal DRAROVEL_Point FBlockOrigin;
        internal DRAROVEL_Point FBlockOffset;
        internal System.Int32 FBlockBufferSize ;
        /// <summary>
        /// Created for the first JPEG 2000 block and reused for later ones. doDestroy frees both.
        /// </summary>
        internal DRAROVEL_MemoryStream FJP2Stream ;
        internal DRAROVEL_LayerMrSID FJP2Decoder ;
        /// <summary>
        /// Number of bytes skipped at the start of every block and auxiliary blob. dlb sets it to 4
        /// for each band read.
        /// </summary>
        internal System.Int32 FDataOffset ;
        /// <summary>
        /// Caching is switched on by the constructor. readCell returns early when the cache list
        /// can supply a block, and it stores each block it reads.
        /// </summary>
        internal System.Boolean FCacheMode ;
        internal System.Object FCacheList ;

        /// <summary>
        /// Band table in SDE Schema.
        /// </summary>
        public string RasterBandTable
        {
            get
            {
                return fget_RasterBandTable ();
            }
        }

        /// <summary>
        /// Raster block table in SDE Schema.
        /// </summary>
        public string RasterBlockTable
        {
            get
            {
                return fget_RasterBlockTable ();
            }
        }

        /// <summary>
        /// Raster Band Auxiliary in SDE Schema.
        /// </summary>
        public string RasterBandAuxiliaryTable
        {
            get
            {
                return fget_RasterBandAuxiliaryTable ();
            }
        }

        /// <summary>
        /// Raster id in SDE Schema.
        /// </summary>
        public System.Int32 RasterId
        {
            get
            {
                return FRasterId ;
            }
            set
            {
                FRasterId = value ;
            }
        }


        /// <summary>
        /// Is data a grid.
        /// </summary>
        public bool IsGrid
        {
            get
            {
                return FIsGrid ;
            }
        }

        /// <summary>
        /// Raster columns.
        /// </summary>
        public Int32 RasterColumns
        {
            get
            {
                return FRasterColumns ;
            }
        }

        /// <summary>
        /// Raster rows.
        /// </summary>
        public Int32 RasterRows
        {
            get
            {
                return FRasterRows ;
            }
        }

        /// <summary>
        /// Number of bands.
        /// </summary>
        public Int32 RasterBands
        {
            get
            {
                return FRasterBands ;
            }
        }

        /// <summary>
        /// Number of levels.
        /// </summary>
        public Int32 PyramidMaxLevel
        {
            get
            {
                return FPyramidMaxLevel ;
            }
        }

        /// <summary>
        /// Number of blocks in column.
        /// </summary>
        public Int32 ColumnBlockSize
        {
            get
            {
                return FColumnBlockSize ;
            }
        }

        /// <summary>
        /// Number of blocks in row.
        /// </summary>
        public Int32 RowBlockSize
        {
            get
            {
                return FRowBlockSize ;
            }
        }

        /// <summary>
        /// Pixel size in X direction
        /// </summary>
        public System.Double PixelSizeX
        {
            get
            {
                return FPixelSizeX ;
            }
        }

        /// <summary>
        /// Pixel size in Y direction
        /// </summary>
        public System.Double PixelSizeY
        {
            get
            {
                return FPixelSizeY ;
            }
        }

        /// <summary>
        /// Block cell dimensions in bytes (1,2,4)
        /// </summary>
        public Int32 CellSize
        {
            get
            {
                return FCellSize ;
            }
        }

        /// <summary>
        /// Block compression type.
        /// </summary>
        public DRAROVEL_CompressionType CompressionType
        {
            get
            {
                return FCompressionType ;
            }
        }

        /// <summary>
        /// Band red.
        /// </summary>
        public T_SDERasterBand BandR
        {
            get
            {
                return FBandR ;
            }
        }

        /// <summary>
        /// Band green.
        /// </summary>
        public T_SDERasterBand BandG
        {
            get
            {
                return FBandG ;
            }
        }

        /// <summary>
        /// Band blue.
        /// </summary>
        public T_SDERasterBand BandB
        {
            get
            {
                return FBandB ;
            }
        }

        /// <summary>
        /// Band access by index.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Band")]
        public T_SDERasterBand this[Int32 _idx]
        {
            get
            {
                return fget_Band( _idx ) ;
            }
        }


        /// <summary>
        /// Each table-name getter fills command template 13, 14 or 15 with the schema and the
        /// raster column id. The names are therefore rebuilt on every access.
        /// </summary>
        protected internal string fget_RasterBandTable( )
        {
            return (LorlaRel.RTL.__Global.Format(getCmd(13), new object[]{strSchema, rasterColumnId}));
        }

        protected internal string fget_RasterBlockTable( )
        {
            return (LorlaRel.RTL.__Global.Format(getCmd(14), new object[]{strSchema, rasterColumnId}));
        }

        protected internal string fget_RasterBandAuxiliaryTable( )
        {
            return (LorlaRel.RTL.__Global.Format(getCmd(15), new object[]{strSchema, rasterColumnId}));
        }

        /// <summary>
        /// Reads band rows, then each band's auxiliary blobs, then the caption, all through oGisDb
        /// cursor 0. It needs an open connection, so setUp calls it right after macroConnect.
        /// </summary>
        protected internal void prepareRaster( )
        {
            T_SDERasterBand  band;
            Int32  i ;
            System.Object  objs;
            Int32 flags = 0  ;

            // Query 4 lists the raster's bands. Each row creates one band, which is added to the
            // list before its fields are filled.
            oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(4), new object[]{RasterTable, RasterBandTable, RasterId}),0); // RasterBand
            while( !oGisDb.sqlQueryEof(0))
            {
                band = new T_SDERasterBand( ) ;
                FRasterBandList.Add(band) ;

                band.Id           = LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlQueryGetField("RASTERBAND_ID",0) ) ;
                band.BandFlags    = LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlQueryGetField("BAND_FLAGS",0) ) ;
                band.Width        = LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlQueryGetField("BAND_WIDTH",0) ) ;
                band.Height       = LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlQueryGetField("BAND_HEIGHT",0) ) ;
                band.Types        = LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlQueryGetField("BAND_TYPES",0) ) ;
                band.BlockWidth   = LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlQueryGetField("BLOCK_WIDTH",0) ) ;
                band.BlockHeight  = LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlQueryGetField("BLOCK_HEIGHT",0) ) ;
                band.BlockOrigin.X           = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField("BLOCK_ORIGIN_X",0) ) ;
                band.BlockOrigin.Y           = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField("BLOCK_ORIGIN_Y",0) ) ;
                band.EMinX        = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField("EMINX",0) ) ;
                band.EMinY        = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField("EMINY",0) ) ;
                band.EMaxX        = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField("EMAXX",0) ) ;
                band.EMaxY        = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField("EMAXY",0) ) ;

                // dlb writes the compression id into the local flags and sets the shared
                // FDataOffset to 4 again for each band.
                dlb(band.BandFlags, band.Types, ref band.MaxPyramidLevel, ref band.Interpolation, ref band.HasColormap, ref band.HasStatistics, ref band.HasProjection, ref flags, ref band.CellSizeBits, ref FDataOffset);

                // compression ID from bit 10
                switch( flags )
                {
                    // Ids 0 to 3 map to none, deflate, JPEG and JPEG 2000. Any other id leaves the
                    // band's compression unchanged.
                    case 0 : { band.Compression = DRAROVEL_CompressionType.None ; break ; }
                    case 1 : { band.Compression = DRAROVEL_CompressionType.LZ77 ; break ; } //deflate
                    case 2 : { band.Compression = DRAROVEL_CompressionType.JPEG ; break ; }
                    case 3 : { band.Compression = DRAROVEL_CompressionType.JP2 ; break ; } //jp2k
                }

                // Bits per cell choose CellDepth and bytes per cell. The values 8, 32, 64 and 65
                // all give one-byte cells with depth 1, 4, 8 and 8. The values 129, 257 and 512
                // also set -32767 as the band's no-data sentinel, and 258 sets 0. An unlisted
                // value leaves depth and size unchanged.
                switch( band.CellSizeBits )
                {
                    case 8 :
                        {
                            band.CellDepth = 1 ;
                            band.CellSizeBytes = 1 ;
                            break ;
                        }
                    case 32 :
                        {
                            band.CellDepth = 4 ;
                            band.CellSizeBytes = 1 ;
                            break ;
                        }
                    case 64 :
                        {
                            band.CellDepth = 8 ;
                            band.CellSizeBytes = 1 ;
                            break ;
                        }
                    case 65 :
                        {
                            band.CellDepth = 8 ;
                            band.CellSizeBytes = 1 ;
                            break ;
                        }
                    case 128 :
                        {
                            band.CellDepth = 16 ;
                            band.CellSizeBytes = 2 ;
                            break ;
                        }
                    case 129 :
                        {
                            band.CellDepth = 16 ;
                            band.CellSizeBytes = 2 ;
                            band.FDefaultNoData = -32767 ;
                            break ;
                        }
                    case 256 :
                        {
                            band.CellDepth = 32 ;
                            band.CellSizeBytes = 4 ;
                            break ;
                        }
                    case 257 :
                        {
                            band.CellDepth = 32 ;
                            band.CellSizeBytes = 4 ;
                            band.FDefaultNoData = -32767 ;
                            break ;
                        }
                    case 258 :
                        {
                            band.CellDepth = 32 ;
                            band.CellSizeBytes = 4 ;
                            band.FDefaultNoData = 0 ;
                            break ;
                        }
                    case 512 :
                        {
                            band.CellDepth = 64 ;
                            band.CellSizeBytes = 8 ;
                            band.FDefaultNoData = -32767 ;
                            break ;
                        }
                }
                oGisDb.sqlQueryMoveNext(0);
            }
            oGisDb.sqlQueryClose(0);

            // In this second pass the first band sets the raster-wide values, and every band gets
            // its auxiliary blobs.
            for( i = 0 ; i <= (FRasterBandList.Count-1) ; ++i )
            {
                band = FRasterBandList[i] as T_SDERasterBand ;

                if( i == 0 )
                {
                    // More than one byte per cell marks a grid. One-byte bands, including those
                    // with 1-bit and 4-bit depth, are treated as images.
                    if( band.CellSizeBytes > 1 )
                        FIsGrid = true ;
                    else
                        FIsGrid = false ;

                    FCellSize = band.CellSizeBytes ;

                    FRasterColumns = band.Width  ;
                    FRasterRows    = band.Height ;
                    FPyramidMaxLevel = band.MaxPyramidLevel;
                    FRasterBands   = FRasterBandList.Count  ;
                    FColumnBlockSize = band.BlockWidth     ;
                    FRowBlockSize    = band.BlockHeight    ;
                    FCompressionType = band.Compression    ;
                    DRAROVEL_Extent e = new DRAROVEL_Extent() ;
                    e.XMin = band.EMinX ;
                    e.YMin = band.EMinY ;
                    e.XMax = band.EMaxX ;
                    e.YMax   = band.EMaxY   ;
                    // A zero maximum is replaced by the minimum plus the cell count. Example:
                    // EMinX 100 with 500 columns gives XMax 600, so one unit per pixel.
                    if( e.XMax == 0 )
                        e.XMax = e.XMin + FRasterColumns;
                    if( e.YMax == 0 )
                        e.YMax = e.YMin + FRasterRows;
                    this.Extent = e ;
                    FBlockOrigin    = band.BlockOrigin;
                    // Pixel size is extent width over column count. Example: an extent from 0 to
                    // 1000 with 500 columns gives 2 units per pixel.
                    FPixelSizeX = (FExtent.XMax - FExtent.XMin ) / FRasterColumns ;
                    FPixelSizeY = (FExtent.YMax - FExtent.YMin ) / FRasterRows;
                    // The offset is the distance from the block origin to the left or top edge,
                    // divided by block size and pixel size. Example: an origin 64 units from XMin,
                    // 128-column blocks and pixel size 0.5 give 1 block.
                    FBlockOffset.X = LorlaRel.RTL.__Global.Abs( FBlockOrigin.X - FExtent.XMin ) / FColumnBlockSize / FPixelSizeX ;
                    FBlockOffset.Y = LorlaRel.RTL.__Global.Abs( FBlockOrigin.Y - FExtent.YMax ) / FRowBlockSize    / FPixelSizeY ;
                }

                // The first three bands become the red, green and blue bands. Any further bands
                // stay only in the list.
                switch( i )
                {
                    case 0 : { FBandR = band ; break ; }
                    case 1 : { FBandG = band ; break ; }
                    case 2 : { FBandB = band ; break ; }
                }

                // Query 6 reads the band's auxiliary rows. Type 2 goes to Stats, type 3 to
                // Colormap and type 4 to XForm. Other types are ignored, and a later row of the
                // same type replaces the earlier one.
                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(6), new object[]{RasterBandAuxiliaryTable, band.Id}),0);
                while( !oGisDb.sqlQueryEof(0))
                {
                    objs = oGisDb.sqlQueryGetGeomVAR("OBJECT","",0,false);
                    switch( LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlQueryGetField("TYPE",0) ) )
                    {
                        case 2 : { band.Stats = objs as byte[] ; break ; }
                        case 3 : { band.Colormap = objs as byte[] ; break ; }
                        case 4 : { band.XForm = objs as byte[] ; break ; }
                    }
                    oGisDb.sqlQueryMoveNext(0);
                }
            }


            try
            {
                // The caption is looked up only when rasterColumnMask is 0. A failure here is
                // swallowed, so the layer still opens without a caption.
                if( rasterColumnMask == 0 )
                {
                    oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( getCmd(9),
                                                  new object[]{ strSchema,
                                                                rasterTableName,
                                                                LorlaRel.RTL.__Global.Format( " T WHERE T.OBJECTID=%d", new object[]{ FRasterId } )}),0);
                    while( !oGisDb.sqlQueryEof(0) )
                    {
                        objs = oGisDb.sqlQueryGetField("NAME",0);
                        if( !LorlaRel.RTL.__Global.VarIsNull( objs ) )
                            FCaption = LorlaRel.RTL.__Global.VarToString( objs ) ;

                        oGisDb.sqlQueryMoveNext(0);
                    }
                }
            }
            catch( System.Exception ) { }
        }


        protected internal void readCell(int _band, int _level, int _XOffset, int _YOffset )
        {
            Object    schemaadoData ;
            int       i, j, k ;
            T_SDERasterBand band ;
            System.Byte[] rawBuffer ;
            System.Byte[] buffer ;
            System.Int32 sourceLen ;
            int       blockSizeBytes ;

            int uncompressedSize = 0 ;
            int totalDataSize = 0 ;
            int jp2Length ;
            int mask ;
            object obj ;

            // Here _band is 1-based, while fget_Band and the indexer are 0-based. Any exception
            // that is not caught locally becomes a file-read error naming the raster table.
            try
            {
                band = FRasterBandList[ _band-1 ] as T_SDERasterBand ;

                // read from cache
                if ( FCacheMode && ( FCacheList as T_SDECacheList ).Fetch( _level , FScopePos, _band, _band ) )
                    return ;

                // Stored block index: the level-0 offset divided by 2 to the power of the level
                // and rounded, plus the scope position. Example: offset 4 at level 1 gives 2, and
                // with _XOffset 5 this gives column 7.
                int j2 = (int)( (LorlaRel.RTL.__Global.RoundS( FBlockOffset.X / LorlaRel.RTL.__Global.Power( 2d, _level ) ) ) + _XOffset );
                int j1 = (int)( (LorlaRel.RTL.__Global.RoundS( FBlockOffset.Y / LorlaRel.RTL.__Global.Power( 2d, _level ) ) ) + _YOffset );

                // Query 7 selects one block by band id, level, row index j1 and column index j2,
                // in that order.
                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(7),
                                             new object[]{RasterBlockTable, band.Id, _level, j1, j2 }),0);

                // When no block row exists, the else branch below fills the band with no-data
                // cells or zero bytes instead.
                if( !oGisDb.sqlQueryEof(0))
                {
                    schemaadoData = oGisDb.sqlQueryGetGeomVAR("BLOCK_DATA","",0,false);
                    rawBuffer = schemaadoData as byte[] ;
                    switch(band.Compression)
                    {
                        case DRAROVEL_CompressionType.None : // uncompressed
                            {
                                // An uncompressed block is the blob without its FDataOffset
                                // prefix. Example: a 16388-byte blob gives a 16384-byte buffer.
                                sourceLen = rawBuffer != null ? rawBuffer.Length : 0 ;
                                blockSizeBytes = sourceLen - FDataOffset ;

                                band.ResizeBuffer( blockSizeBytes ) ;
                                FBlockBufferSize = blockSizeBytes ;
                                buffer = band.CellBuffer ;
                                System.Buffer.BlockCopy( rawBuffer, FDataOffset, buffer, 0, blockSizeBytes ) ;
                                break ;
                            }
                        case DRAROVEL_CompressionType.JPEG : // JPEG
                            {
                                // The decoded size is rows times columns times bytes per cell, for
                                // example 128 × 128 × 1 = 16384.
                                blockSizeBytes = FRowBlockSize * FColumnBlockSize * FCellSize ;
                                band.ResizeBuffer( blockSizeBytes ) ;
                                FBlockBufferSize = blockSizeBytes ;

                                var jpegDecoder = new LorlaRel.RENNORIX.DRAROVEL_JPEGDecoder ( ) ;
                                try
                                {
                                    jpegDecoder.Scale = 1 ;

                                    var oStream = new DRAROVEL_MemoryStream ( );
                                    try
                                    {
                                        sourceLen = rawBuffer != null ? rawBuffer.Length : 0 ;
                                        // Searches from FDataOffset for the first place where the
                                        // four listed byte values start. Everything from that
                                        // offset to the end of the blob is handed to the decoder.
                                        for( k = FDataOffset ; k<blockSizeBytes ; k++ )
                                        {
                                            if( ( k + 3 < sourceLen ) &&
                                                ( rawBuffer[k] == 255 ) &&
                                                ( rawBuffer[k+1] == 216 ) &&
                                                ( rawBuffer[k+2] == 255 ) &&
                                                ( rawBuffer[k+3] == 224 ) ) break ;
                                        }

                                        sourceLen = rawBuffer != null ? rawBuffer.Length : 0 ;
                                        oStream.Write( rawBuffer, k, sourceLen - k ) ;
                                        jpegDecoder.LoadFromStream( oStream ) ;
                                        jpegDecoder.Initialize( DRAROVEL_LayerDormantMode.Standard ) ;
                                        // One-byte cells use decode mode 3 and wider cells use
                                        // mode 2.
                                        if( FCellSize == 1 )
                                            jpegDecoder.DecodeMode = 3 ;
                                        else
                                            jpegDecoder.DecodeMode = 2 ;

                                        // mask is the write offset into the cell buffer, advanced
                                        // by FCellSize × FRowBlockSize bytes per decoded line. A
                                        // decoding exception stops the loop and keeps the lines
                                        // already written.
                                        mask = 0 ;
                                        try
                                        {
                                            var m = ( FRowBlockSize-1 ) ;
                                            for ( var l=0; l<=m; l++ )
                                            {
                                                jpegDecoder.DecodeLine( band.CellBuffer , mask , l, 0, FRowBlockSize );
                                                mask += FCellSize * FRowBlockSize ;
                                            }
                                        }
                                        catch( System.Exception ) { }
                                    }
                                    finally
                                    {
                                        // FreeObject takes the object through a ref variable, so
                                        // the stream and the decoder are released even when
                                        // decoding throws.
                                        obj = oStream ;
                                        LorlaRel.RTL.__Global.FreeObject( ref obj );
                                    }
                                }
                                finally
                                {
                                    obj = jpegDecoder ;
                                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                                }
                                break ;
                            }
                        case DRAROVEL_CompressionType.LZ77 : // Deflate
                            {
                                // Deflate output is written straight into the band's FCellBuffer.
                                // The buffer is then resized to the reported uncompressed size,
                                // and FBlockBufferSize is left as it was.
                                LorlaRel.RENNORIX.__Global.DecompressDeflateBuffer( rawBuffer, FDataOffset,
                                                 ( rawBuffer != null ? rawBuffer.Length : 0 ) - FDataOffset, ref band.FCellBuffer , ref uncompressedSize ) ;

                                band.ResizeBuffer( uncompressedSize );
                                break ;
                            }
                        case DRAROVEL_CompressionType.JP2 : // JPEG2000
                            {
                                // The JPEG 2000 stream is created once and reused for every later
                                // block of this layer.
                                if( FJP2Stream == null )
                                {
                                    FJP2Stream = new DRAROVEL_MemoryStream() ;
                                }

                                totalDataSize = rawBuffer != null ? rawBuffer.Length : 0 ;
                                for( k = FDataOffset ; k<totalDataSize; k++ )
                                {
                                    if( ( k + 3 < totalDataSize ) && ( rawBuffer[k] == 255 ) && ( rawBuffer[k+1] == 79 ) && ( rawBuffer[k+2] == 255 ) && ( rawBuffer[k+3] == 81 ) )
                                        break ;
                                }

                                // The shared stream is emptied before each block. If the scan
                                // finds no marker, nothing is written or decoded, and the cell
                                // buffer keeps its earlier contents.
                                FJP2Stream.SetLength( 0 ) ;
                                if( k < totalDataSize )
                                {
                                    jp2Length = totalDataSize - k ;
                                    FJP2Stream.Write( rawBuffer, k, jp2Length ) ;

                                    // The decoder is bound to the shared stream only when it is
                                    // created. Later blocks reach it through that same stream
                                    // object after it has been refilled.
                                    if( FJP2Decoder == null )
                                    {
                                        FJP2Decoder = new DRAROVEL_LayerMrSID ( ) ;
                                        FJP2Decoder.Path = "" ;
                                        FJP2Decoder.Stream = FJP2Stream ;
                                    }
                                    // The buffer holds rows times columns bytes, with no cell-size
                                    // factor, for example 128 × 128 = 16384.
                                    blockSizeBytes = FRowBlockSize * FColumnBlockSize ;
                                    band.ResizeBuffer( blockSizeBytes ) ;
                                    FBlockBufferSize = blockSizeBytes ;
                                    try {
                                        FJP2Decoder.DecodeImageInternal( band.FCellBuffer ) ;
                                    }
                                    catch( System.Exception ) { }
                                }
                                break ;
                            }
                    }

                    // Cells of 1-bit and 4-bit depth are expanded by ExpandPixelBits from
                    // FBlockBufferSize packed bytes to FCellBufferSize bytes.
                    if(          ( band.CellDepth == 1 )
                        ||
                        (        ( band.CellDepth == 4 )
                         )
                      )
                    {
                        __Global.ExpandPixelBits( FBlockBufferSize, FCellBufferSize, ref band.FCellBuffer, band.CellDepth ) ;
                    }

                    // create Grid
                    if( FIsGrid )
                    {
                        // Each cell is read from the row-major buffer at (row × columns + column)
                        // × cell size, using the Swap helper for its CellSizeBits. Example: 2-byte
                        // cells, 256 columns, row 1, column 3 give offset 518.
                        var m = ( FRowBlockSize-1 ) ;
                        for ( var l=0; l<=m; l++ )
                        {
                            var n = ( FColumnBlockSize-1 ) ;
                            for ( k=0; k<=n; k++ )
                            {
                                switch( band.CellSizeBits )
                                {
                                    case 128 :
                                    case 129 : { band.FCellGrid[l][k] = __Global.SwapSmallInt( band.CellBuffer, l*FColumnBlockSize*FCellSize + k*FCellSize ) ; break ; }
                                    case 256 :
                                    case 257 : { band.FCellGrid[l][k] = __Global.swapInteger( band.CellBuffer, l*FColumnBlockSize*FCellSize + k*FCellSize ) ; break ; }
                                    case 258 : { band.FCellGrid[l][k] = __Global.SwapSingle( band.CellBuffer, l*FColumnBlockSize*FCellSize + k*FCellSize ) ; break ; }
                                    case 512 : { band.FCellGrid[l][k] = (float)__Global.swapDouble( band.CellBuffer, l*FColumnBlockSize*FCellSize + k*FCellSize ) ; break ; }
                                }
                                // The band's own sentinel is replaced by the layer's FNoDataValue,
                                // which getLine and prepareMinMaxZ then compare against.
                                if( band.FCellGrid[l][k] == band.FDefaultNoData )
                                    band.FCellGrid[l][k] = FNoDataValue ;
                            }
                        }
                    }
                }
                else
                {
                    // A missing block reads as all no-data for grids, or FBlockBufferSize zero
                    // bytes for images.
                    if( FIsGrid )
                    {
                        for( i = 0 ; i <= (FRowBlockSize-1) ; ++i )
                        for( j = 0 ; j <= (FColumnBlockSize-1) ; ++j )
                        {
                            band.FCellGrid[i][j] = FNoDataValue ;
                        }
                    }
                    else
                    {
                        for(j = 0; j <= FBlockBufferSize-1; j++)
                            band.CellBuffer[j] = 0;
                    }
                }

                // The freshly read block is stored under its level, position and band, so the
                // cache check above can serve it next time.
                if( FCacheMode )
                    ( FCacheList as T_SDECacheList ).Update( _level , FScopePos, _band ) ;
            }
            catch( System.Exception ) {throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_FILEREAD), __Global.GetSafeSQLPath(RasterTable), 0 );}
        }

        /// <summary>
        /// Access to RasterBand by number.
        /// </summary>
        /// <param name="_index">
        /// index 0..RasterBands-1
        /// </param>
        /// <returns>
        /// RasterBand object
        /// </returns>
        protected internal T_SDERasterBand fget_Band( Int32 _index )
        {
            // The index is zero-based, unlike readCell's band argument.
            return ( FRasterBandList[ _index ] as T_SDERasterBand ) ;
        }

        /// <summary>
        /// Fill ColorMap
        /// </summary>
        /// <param name="_colors">
        /// colors table
        /// </param>
        /// <returns>
        /// colors table
        /// </returns>
        protected internal bool fillColorMap( ref DRAROVEL_Color[] _colors )
        {
            // Reads only the first band's colormap blob and fills _colors in place. Returns false
            // when the colormap flag is clear, the blob is missing or shorter than the offset plus
            // a 12-byte header, or _colors is null.
            Int32   c,d;
            UInt16  colorsFormat,colorModel;
            Int32   ar;
            Int32   len;
            Boolean Result = false;

            if( FBandR.HasColormap == 0 )
                return Result ;

            if( ( FBandR.Colormap == null ) || ( FBandR.Colormap.Length < FDataOffset + 12 ) || ( _colors == null ) )
                return Result ;

            c = 15;
            d = 0;

            // The header after the prefix holds the model, the entry format and the entry count as
            // three 32-bit values passed through SwapLongInt. The count goes into the colorsNo
            // field.
            colorModel   = (UInt16)(__Global.SwapLongInt(System.BitConverter.ToUInt32( FBandR.Colormap, FDataOffset + 0 ) )) ;  //colormap model
            colorsFormat = (UInt16)(__Global.SwapLongInt(System.BitConverter.ToUInt32( FBandR.Colormap, FDataOffset + 4 )));  // colors format
            colorsNo     = __Global.SwapLongInt(System.BitConverter.ToUInt32( FBandR.Colormap, FDataOffset + 8 ));                         // no of colors

            // Entries begin after the header. With FDataOffset 4 this is 16, which is 4 prefix
            // bytes plus 12 header bytes. c starts one byte lower and advances with ar.
            ar = FDataOffset * FDataOffset ;
            len = FBandR.Colormap != null ? FBandR.Colormap.Length : 0 ;

            // Model 1 uses entries of 3 bytes (format 0) or 6 bytes (format 1). Model 2 uses 4 or
            // 8 bytes. Format 0 passes the bytes at +2, +1 and +0 to FromBGR, and format 1 passes
            // the bytes at +4, +2 and +0.
            switch( colorModel )
            {
                case 1: // RGB
                    switch( colorsFormat )
                    {
                        case 0:
                        // Each loop copies at most colorsNo entries and stops early at the end of
                        // the blob or of _colors.
                        while ( ( ( (UInt32)d < colorsNo ) || ( d < 0 ) ) && ( c < len - 1 ) && ( d >= 0 ) && ( d < _colors.Length ) && ( ar + 2 < len ) )
                        {
                            _colors[d] = DRAROVEL_Color.FromBGR( FBandR.Colormap[ar+2], FBandR.Colormap[ar+1], FBandR.Colormap[ar] ) ;
                            ar = ar + 3 ;
                            c = c + 3 ;
                            d = d + 1 ;
                        }
                        break ;
                        case 1:
                        while ( ( ( (UInt32)d < colorsNo ) || ( d < 0 ) ) && ( c < len - 1 ) && ( d >= 0 ) && ( d < _colors.Length ) && ( ar + 4 < len ) )
                        {
                            _colors[d] = DRAROVEL_Color.FromBGR( FBandR.Colormap[ar+4], FBandR.Colormap[ar+2], FBandR.Colormap[ar] ) ;
                            ar = ar + 6 ;
                            c = c + 6 ;
                            d = d + 1 ;
                        }
                        break ;
                    }
                break ;
                case 2: // BGRA
                    switch( colorsFormat )
                    {
                        case 0 :
                        while ( ( ( (UInt32)d < colorsNo ) || ( d < 0 ) ) && ( c < len - 1 ) && ( d >= 0 ) && ( d < _colors.Length ) && ( ar + 2 < len ) )
                        {
                            _colors[d] = DRAROVEL_Color.FromBGR( FBandR.Colormap[ar+2], FBandR.Colormap[ar+1], FBandR.Colormap[ar] ) ;
                            ar = ar + 4 ;
                            c = c + 4 ;
                            d = d + 1 ;
                        }
                        break ;
                        case 1 :
                        while ( ( ( (UInt32)d < colorsNo ) || ( d < 0 ) ) && ( c < len - 1 ) && ( d >= 0 ) && ( d < _colors.Length ) && ( ar + 4 < len ) )
                        {
                            _colors[d] = DRAROVEL_Color.FromBGR( FBandR.Colormap[ar+4], FBandR.Colormap[ar+2], FBandR.Colormap[ar] ) ;
                            ar = ar + 8 ;
                            c = c + 8 ;
                            d = d + 1 ;
                        }
                        break ;
                    }
                break ;
            }

            // True is returned whenever the header was read, even for an unknown model or format
            // where no entry was copied.
            Result = true ;

            return Result ;
        }

		/// <summary>
		/// Fills data from statistics.
		/// </summary>
		/// <param name="_minZ">
		/// min height
		/// </param>
		/// <param name="_maxZ">
		/// max height
		/// </param>
		/// <param name="_noData">
		/// no data value
		/// </param>
		/// <returns>
		/// is result found
		/// </returns>
		protected internal bool getStatistic(
			ref float _minZ,
			ref float _maxZ,
			ref float _noData
			)
		{
			// Returns true only when the first band's statistics flag is set. Min and max are read
			// as 8-byte values at FDataOffset and FDataOffset + 8 and narrowed to float. _noData
			// is not changed.
			Boolean Result = false ;

			if( FBandR.HasStatistics == 0 )
				return Result ;

			_minZ = (float)__Global.swapDouble( FBandR.Stats,  FDataOffset +  0 ) ;
			_maxZ = (float)__Global.swapDouble( FBandR.Stats,  FDataOffset +  8 ) ;

			Result = true ;
			return Result ;
		}

		/// <summary>
		/// Prepare basic matrix and positions in file for given cell cell.
		/// </summary>
		protected internal void prepareCell(  )
		{

			// For grid images, gridCol is allocated on the first call only, with FCellHeight rows
			// of two floats. dlc and getLine then write into it per block row.
			if ( IsGridImage )
			{
                if ( gridCol == null)
				{
					int i = 0;
					int j = 0;
					j = 0 ;
					if ( gridCol != null )
					{
						j = gridCol.Length ;
					}
					if ( ( j > 0 ) && ( gridCol[ 0 ].Length != 2 ) )
					{
						j = 0 ;
					}
					System.Array.Resize(ref gridCol, FCellHeight) ;
					var _end = ( FCellHeight-1 ) ;
					for ( i = j ; i <= _end ; i++ )
					{
						System.Array.Resize(ref gridCol[i], 2) ;
					}
				}
			}

			// A cell is always one block at the current level, so cell and base sizes equal the
			// block dimensions.
			FCellWidth       = ColumnBlockSize;
			FCellHeight      = RowBlockSize   ;
			baseCellWidth    = ColumnBlockSize;
			baseCellHeight   = RowBlockSize   ;
			// Line width in bytes is the bit count rounded up to whole bytes. Example: 256 columns
			// at 24 bits give (6144 + 7) / 8 truncated = 768.
			realLineWidth= ( (int) ( LorlaRel.RTL.__Global.TruncS( ((Double)(ColumnBlockSize*realBitCount+7)) / 8 ) ) );
			// Any bit count other than 24 is forced to 8, and the line width is then based on the
			// full raster width FBitWidth instead of the block width.
			if ( realBitCount != 24 )
			{
				realBitCount = 8;
				realLineWidth= ( (int) ( LorlaRel.RTL.__Global.TruncS( ((Double)(FBitWidth*realBitCount+7)) / 8 ) ) );
			}
			else
			{
				intLineWidth = realLineWidth;
			}
			// setUpInternal runs after the sizes above are set, so it sees the block-based cell
			// dimensions.
			setUpInternal(  );
		}


		/// <summary>
		/// Fill Tile Information
		/// </summary>
		/// <param name="_extent">
		/// extent extent object
		/// </param>
		/// <param name="_zoom">
		/// zoom level
		/// </param>
		protected internal void setScope(DRAROVEL_Extent _extent, double _zoom )
		{
			// FScopeEof is set first, so an extent with zero width or height leaves an empty
			// scope.
			double  zoomTmp ;
			zoomTmp = _zoom ;
			FScopeEof = true ;

			if ((( _extent.XMax == _extent.XMin ))
				|| (( _extent.YMax == _extent.YMin ))      )
				return ;

			// A positive zoom is output pixels per map unit, and multiplying by PixelSizeX turns
			// it into output pixels per source pixel. A negative zoom is already per pixel; its
			// absolute value is used, and the search starts one level lower.
			if( _zoom > 0 )
			{
				FScopeFactor = PyramidMaxLevel;
				zoomTmp *= PixelSizeX ;
			}
			else
			{
				FScopeFactor = PyramidMaxLevel-1;
				zoomTmp = LorlaRel.RTL.__Global.Abs( zoomTmp ) ;
			}

			// The level is lowered while 2 to its power exceeds source pixels per output pixel.
			// Example: max level 5 and zoomTmp 0.1 give a limit of 10, and 32 and 16 are rejected,
			// so the level stops at 3.
			while( ( FScopeFactor > 0 ) && ( LorlaRel.RTL.__Global.Power(2d, FScopeFactor) > 1 / zoomTmp ) )
				FScopeFactor--;

			if( !FPreparedLevelIO || FCurrentLevel != FScopeFactor )
			{
				FPreparedLevelIO = true ;
				// Example with 128 × 128 blocks, one band and one-byte cells: FBlockBufferSize
				// 2048 and FCellBufferSize 16384. readCell replaces FBlockBufferSize for
				// uncompressed, JPEG and JPEG 2000 blocks.
				FBlockBufferSize = FColumnBlockSize * FRowBlockSize * FBandsCount * FCellSize / 8 ;
				FCellBufferSize = FColumnBlockSize * FRowBlockSize * FCellSize ;

				FCurrentLevel = FScopeFactor ;
				FCurrentBlock = -1 ;

				var m = RasterBands - 1;
				for( var i = 0; i <= m; i++ )
				{
					// Grid bands get a float grid of block size, and image bands get a byte
					// buffer. Each band is then told the level.
					if( FIsGrid )
						this[i].ResizeGrid( FRowBlockSize, FColumnBlockSize ) ;
					else
						this[i].ResizeBuffer( FCellBufferSize ) ;

					this[i].SetLevel( FCurrentLevel );
				}
			}

			// calculateScope receives the scale factor 2 to the power of the level, not the level
			// number.
			FScopeRect = calculateScope( (int)LorlaRel.RTL.__Global.TruncS( LorlaRel.RTL.__Global.Power(2d, FScopeFactor)), _extent );
			FScopePos.X = FScopeRect.Left;
			FScopePos.Y = FScopeRect.Top;
			// X starts one before the left edge, because moveFirst calls moveNext, which first
			// increments X.
			FScopePos.X = FScopePos.X - 1 ;

			FScopeEof = false ;
		}

		/// <summary>
		/// Calculate Level for given zoom factor
		/// </summary>
		/// <param name="_zoom">
		/// Zoom factor
		/// </param>
		/// <returns>
		/// File Level
		/// </returns>
		protected internal int calculateLevel(  double _zoom  )
		{
			// Starts like setScope but halves the level value instead of decrementing it, and
			// compares the level itself to 1 / zoomTmp. Example: max level 8 and zoomTmp 0.25 give
			// a limit of 4, so 8 becomes 4 and 4 is returned.
			double  zoomTmp ;
			int  level ;
			level = 0 ;
			zoomTmp = _zoom ;
			if( _zoom > 0 )
			{
				level = PyramidMaxLevel ;
				zoomTmp = _zoom * PixelSizeX ;
			}
			else
			{
				level = PyramidMaxLevel-1 ;
				zoomTmp = LorlaRel.RTL.__Global.Abs( _zoom ) ;
			}
			while ( level > 0 )
			{
				if( level <= 1 / zoomTmp )
					break;
				level = level / 2 ;
			}

			return level ;
		}


		/// <summary>
		/// Move to first position in scope.
		/// </summary>
		protected internal void moveFirst(  )
		{
			// Relies on setScope having placed X one column before the scope, so the first
			// moveNext lands on its first block.
			moveNext(  );
		}

		/// <summary>
		/// Move to next position in scope.
		/// </summary>
		protected internal void moveNext(  )
		{
			// Advances column by column and wraps to the next row at the right edge. Right and
			// Bottom act as exclusive limits.
			FScopePos.X = FScopePos.X + 1;
			if( FScopePos.X >= FScopeRect.Right )
			{
				FScopePos.X = FScopeRect.Left ;
				FScopePos.Y = FScopePos.Y + 1 ;
			}
			if( FScopePos.Y >= FScopeRect.Bottom )
				FScopeEof = true ;

			if( !Eof() )
			{
				int i ;
				double   factor;
				factor = LorlaRel.RTL.__Global.Power(2d, FScopeFactor);

				// Every band is read for the new position, using 1-based band numbers for readCell
				// and 0-based ones for the indexer.
				var m = RasterBands;
				for ( i = 1; i <= m; i++ )
				{
					readCell( i, FScopeFactor, FScopePos.X, FScopePos.Y );
					// Block extent runs right from XMin and down from YMax. Example: column 2,
					// 256-column blocks, pixel size 0.5 and factor 2 give XMin + 512 to XMin +
					// 768.
					this[ i - 1 ].SetExtent( LorlaRel.RENNORIX.__Global.GisExtent(
						   ( ( FScopePos.X + 0 ) * ColumnBlockSize * PixelSizeX * factor + Extent.XMin ),
							 ( Extent.YMax - ( FScopePos.Y + 1 ) * RowBlockSize * PixelSizeY * factor ),
							 ( ( FScopePos.X + 1 ) * ColumnBlockSize * PixelSizeX * factor + Extent.XMin ),
							 ( Extent.YMax - ( FScopePos.Y + 0 ) * RowBlockSize * PixelSizeY * factor ) ) );
				}
			}
		}

		/// <summary>
		/// Checks end of scope.
		/// </summary>
		/// <returns>
		/// if end of scope.
		/// </returns>
		protected internal bool Eof(  )
		{
			Boolean  Result ;

			Result = FScopeEof ;

			return Result ;
		}

		/// <summary>
		/// Calculate Scope  based on Extent and Level
		/// </summary>
		/// <param name="_level">
		/// level
		/// </param>
		/// <param name="_extent">
		/// extent object
		/// </param>
		/// <returns>
		/// rectangle (left,top,right,bottom)
		/// </returns>
		protected internal System.Drawing.Rectangle calculateScope( int _level,DRAROVEL_Extent _extent )
		{
			DRAROVEL_Extent  extentTmp ;
			double  value;
			int  v;
			bool  flag ;

			// Coordinates are shifted to the raster's left edge, and Y is measured downward from
			// the top edge, so Top comes from the requested YMax.
			extentTmp.XMin  = _extent.XMin  - Extent.XMin;
			extentTmp.XMax  = _extent.XMax  - Extent.XMin;
			extentTmp.YMin  = Extent.YMax - _extent.YMin;
			extentTmp.YMax  = Extent.YMax - _extent.YMax;
			// Left and Top round and then step down if the rounded value is too high; Right and
			// Bottom truncate and then step up. With a 1e-7 tolerance this covers every partly
			// touched block. Example: relative X 100 to 700, pixel 1, 128-column blocks and scale
			// 2 give columns 0 to 3 exclusive.
			value = extentTmp.XMin / PixelSizeX / FColumnBlockSize / _level;
			v = (int)( LorlaRel.RTL.__Global.RoundS( value ) );
			flag = ( value - v ) < -0.0000001 ;
			if(  flag ) v-- ;
                                int Left = v;

			value = extentTmp.XMax / PixelSizeX / FColumnBlockSize / _level;
			v = (int)( LorlaRel.RTL.__Global.TruncS( value ) );
			flag = ( value - v ) > 0.0000001 ;
			if(  flag ) v++ ;
                                int Right = v;

			value = extentTmp.YMax / PixelSizeY / FRowBlockSize / _level;
			v = (int)( LorlaRel.RTL.__Global.RoundS( value ) );
			flag = ( value - v ) < -0.0000001 ;
			if(  flag ) v-- ;
                                int Top = v;

			value = extentTmp.YMin / PixelSizeY / FRowBlockSize / _level;
			v = (int)( LorlaRel.RTL.__Global.TruncS( value ) );
			flag = ( value - v ) > 0.0000001 ;
			if(  flag ) v++ ;
                                int Bottom = v;
            return( LorlaRel.RTL.__Global.Rect( Left, Top, Right, Bottom ) );
		}

        /// <summary>
        /// Destroy an instance.
        /// </summary>
        protected internal override void doDestroy()
        {
            object obj ;

            // Each owned object is freed through a ref variable, and the field is then set from
            // whatever FreeObject leaves in it. The base class is destroyed last.
            obj = FRasterBandList ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FRasterBandList = obj as LorlaRel.RTL.TObjectList<object> ;
            obj = FJP2Stream ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FJP2Stream = obj as DRAROVEL_MemoryStream ;
            obj = FJP2Decoder ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FJP2Decoder = obj as DRAROVEL_LayerMrSID ;
            obj = FCacheList ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FCacheList = obj ;
            base.doDestroy();
        }

		/// <summary>
		/// Set up the layer (connection, raster structure, palette, projection).
		/// </summary>
		protected internal override void setUp()
		{
		    // Order matters: the connection must exist before prepareRaster queries, and the
		    // raster sizes from prepareRaster feed every width, palette and extent value below.
		    __Global.EnableEnterprise( this );
			try
			{
				// Initialize SDE raster data
				macroConnect() ;

				// prepare raster
				prepareRaster()  ;

				FBitWidth     = this.RasterColumns;
				FBitHeight    = this.RasterRows;

				// Multi-band rasters and grids are drawn as 24-bit BGR, for example 1000 columns
				// give (24000 + 7) / 8 = 3000 bytes per line. Single-band images use 8 bits and
				// 256 palette entries.
				if ( ( this.RasterBands > 1 ) || IsGrid )
				{
					this.realBitCount = 24 ;
					realLineWidth = (int)LorlaRel.RTL.__Global.TruncS(( FBitWidth*realBitCount + 7 )/(double)8) ;
					intLineWidth     = (int)LorlaRel.RTL.__Global.TruncS(( FBitWidth*realBitCount + 7 )/(double)8) ;
				}
				else
				{
					this.realBitCount = 8 ;
					realLineWidth = (int)LorlaRel.RTL.__Global.TruncS(( FBitWidth*realBitCount + 7 )/(double)8) ;
					this.colorsNo    = (UInt32)(1 << realBitCount);
				}

				IsGridImage         = this.IsGrid;
                FIsNativeGridImage = this.IsGrid;
				FAntialias          = this.IsGrid;

				// prepare colors Palette
				if( ( ( realBitCount == 1 ) ||
					  ( realBitCount == 4 ) ||
					  ( realBitCount == 8 )
					  ) // not more than 8bits
					)
				{
					// realBitCount is always 24 or 8 at this point, so only the 8-bit case reaches
					// this branch.
					intLineWidth = FBitWidth*3 ;
					this.setBitmapPalette(  ) ;

					if( realBitCount == 8 )
						isGrayScaleImage = true ;

					// A colormap from the database sets 256 colors. Without one, one-byte cells
					// get a two-entry white and black palette. Otherwise the palette from
					// setBitmapPalette stays in place.
					if( this.fillColorMap( ref bitPalette ) )
					{
						this.colorsNo = (UInt32)(1 << realBitCount);
					}
					else
					{
						if( FCellSize == 1 )
						{
							this.colorsNo = 2;
							bitPalette[0] = DRAROVEL_Color.FromRGB( (byte) 255, (byte) 255, (byte) 255 );
							bitPalette[1] = DRAROVEL_Color.FromRGB( 0, 0, 0 );
						}
					}
				}
				else
					intLineWidth = realLineWidth ;

				// The file info text is built only when it is empty. The compression appears as
				// its numeric enum value.
				var o = (int)( this.CompressionType ) ;
				if( LorlaRel.RTL.__Global.IsStringEmpty( FFileInfo ) )
				{
					if( this.IsGrid == true )
						FFileInfo = LorlaRel.RTL.__Global.Format("ArcSDE Raster Grid Layer\r\nSize: %d x %d; Blocks: %d x %d; Bands: %d; DataSize: %d; Compression: %d",
							new object[]{this.RasterColumns,this.RasterRows,this.ColumnBlockSize,this.RowBlockSize,this.RasterBands,this.CellSize,o});
					else
						FFileInfo = LorlaRel.RTL.__Global.Format("ArcSDE Raster Image Layer\r\nSize: %d x %d; Blocks: %d x %d; Bands: %d; DataSize: %d; Compression: %d",
							new object[]{this.RasterColumns,this.RasterRows,this.ColumnBlockSize,this.RowBlockSize,this.RasterBands,this.CellSize,o});
				}

				// prepare levels
				setUpInternal2( );

				scaleX = this.PixelSizeX ;
				scaleY = this.PixelSizeY ;
				// Y scale is kept negative because rows run downward from the top edge.
				if ( scaleY > 0 )
				{
					scaleY = -scaleY ;
				}

				// The projection is set only when the raster has an SRID other than -1.
				if ( rasterSrid != -1 )
				{
					// projection dependent - set projection only if successfully
					SetCSByWKT(this.getProjectionWKT(rasterSrid));
				}

				if( this.IsGrid == true )
				{
					// A grid draws from one band only, the first one.
					FBandsCount = 1 ;

					switch( this.CellSize)
					{
						// 2-byte grids use -32768 and 4-byte grids use 3.4E+38 as the layer
						// no-data value. Other cell sizes keep the earlier value.
						case 2 : { FNoDataValue = -32768 ; break ; }
						case 4 : { FNoDataValue = 3.4E+38f ; break ; }
					}


					// The range comes from stored statistics when available. Otherwise a full scan
					// runs, and it needs FNoDataValue already set, because readCell maps band
					// sentinels to it.
					if ((( FMinZ >= FMaxZ ))
						&& (!( getStatistic( ref FMinZ , ref FMaxZ , ref FNoDataValue )  ))      )
					{
						prepareMinMaxZ(  ) ;
					}

					this.Extent3D = LorlaRel.RENNORIX.__Global.GisExtent3D(
									this.Extent.XMin, this.Extent.YMin, FMinZ,
									this.Extent.XMax, this.Extent.YMax, FMaxZ );
					this.Params.Pixel.GridNoValue = FNoDataValue ;

					redTransp[0] = 1 ;
					greenTransp[0] = 1 ;
					blueTransp[0] = 1 ;
				}

				FIsOpened = true ;

			}
			catch( System.Exception e )
			{
				// Any setup failure is rethrown as an SQL layer error naming the table, or the
				// path when one is set.
				if( LorlaRel.RTL.__Global.IsStringEmpty( Path ) )
					throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERSQLERROR), LorlaRel.RTL.__Global.Format("%s; %s", new object[]{rasterTableName, e.Message}),0);
				else
   					throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERSQLERROR), LorlaRel.RTL.__Global.Format("%s; %s", new object[]{__Global.GetSafeSQLPath(Path), e.Message}),0);
			}
		}

		/// <summary>
		/// Gets values for a given line number in requested pixel format and return
		/// number of bytes read (internal use only).
		/// Bitmap data are stored in BGR 24-bit format for TrueColor images and in
		/// 8bits for grids.
		/// </summary>
		/// <param name="_buffer">
		/// buffer for read data, must be preallocated; allocation of
		/// buffer of size: [_bytes * 24]
		/// </param>
		/// <param name="_offset">
		/// offset of _buffer where to save data
		/// </param>
		/// <param name="_linenr">
		/// line number
		/// </param>
		/// <param name="_start">
		/// first element as single byte location [0..]
		/// </param>
		/// <param name="_bytes">
		/// number of expected bytes
		/// </param>
		/// <returns>
		/// number of bytes read
		/// </returns>
		protected internal override int getLine(
			byte[] _buffer,
			int _offset,
			int _linenr,
			int _start,
			int _bytes
			)
		{
			Int32 Result;
			Int32   pixelSize , j, i, k,l, m , n, o;
			DRAROVEL_Color col ;


			// For grids, _start and _bytes count BGR bytes, three per cell, and each cell is
			// colored through the color ramp or colorNoData. Example: _start 30 and _bytes 60
			// cover cells 10 to 29.
			if( IsGrid )
			{
				try
				{
					if( _linenr >= ( BandR.CellGrid != null ? BandR.CellGrid.Length : 0 ) )
					{
						Result = 0 ;
						return Result ;
					}

					pixelSize = (_bytes / 3 ) ;
					l = _linenr ;
					Result = _bytes ;
					k = _start / 3;
					n = 0;
					o = BandR.CellGrid[0] != null ? BandR.CellGrid[0].Length : 0 ;
					// The requested cells are clipped to the row length, but the full _bytes is
					// still returned.
					if (k + pixelSize > o)
						pixelSize = o - k;
					// The loop colors all cells but the last. The last one is handled after it,
					// together with writing the shadow state into gridCol for this row.
					m = k + pixelSize-2;
					for ( i = k ; i <= m ; i++ )
					{
						if (BandR.CellGrid[l] [i] == FNoDataValue)
						{
							col = colorNoData ;
							_buffer[_offset+n+0] = col.B ;
							_buffer[_offset+n+1] = col.G ;
							_buffer[_offset+n+2] = col.R ;

							// Any no-data cell turns on makeTransparent for the drawing.
							makeTransparent = true ;
						}
						else
						{
                            col = GetColorRamp(BandR.CellGrid[l][i]);
							_buffer[_offset+n+0] = col.B ;
							_buffer[_offset+n+1] = col.G ;
							_buffer[_offset+n+2] = col.R ;
						}
						n=n+3;
					}

					if( BandR.CellGrid[l] [k+pixelSize-1] == FNoDataValue )
					{
						makeTransparent = true ;
						col = colorNoData ;
					}
					else
						col = GetColorRamp( BandR.CellGrid[ l ][ k + pixelSize - 1 ] ) ;

					gridCol[ l ][ 0 ] = (float)prevShadowValue ;
					gridCol[ l ][ 1 ] = (float)prevShadowDelta ;
					_buffer[ _offset + n + 0 ] = col.B ;
					_buffer[ _offset + n + 1 ] = col.G ;
					_buffer[ _offset + n + 2 ] = col.R ;
				}
			    catch( System.Exception ) { throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_FILEREAD), __Global.GetSafeSQLPath( Path ), 0 );}

			}
			else
			{
				try
				{
					i = 0;
					j = 0;
					// Image lines come from the current block, so line numbers beyond the block
					// height return 0.
					if ( _linenr >= RowBlockSize )
					{
						Result = 0 ;
						return Result ;
					}
					if ( realBitCount == 24 )
					{
						pixelSize = (_bytes / 3 ) ;
						k = _start / 3;
						l = _linenr * ColumnBlockSize + k;
						if (k + pixelSize > ColumnBlockSize)
							pixelSize = ColumnBlockSize - k;
						while(i<pixelSize)
						{
			                _buffer[_offset+j]   = BandB.CellBuffer[i+l];
			                _buffer[_offset+j+1] = BandG.CellBuffer[i+l];
			                _buffer[_offset+j+2] = BandR.CellBuffer[i+l];
                            i++;
                            j=j+3;
						}
					}
					else
					{
			            // 8-bit output copies _bytes straight from the first band, with _start as
			            // a byte offset within the line.
			            m = _linenr * ColumnBlockSize + _start;
						Buffer.BlockCopy(BandR.CellBuffer, m, _buffer, _offset, _bytes);
					}
					Result = _bytes ;
				}
			    catch( System.Exception ) { throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_FILEREAD), __Global.GetSafeSQLPath( Path ), 0 ) ;}
			}

			return Result ;
		}
        /// <summary>
        /// Calculates min and max image values. Can be overriden to provide
        /// some custom strategies of calculation.
        /// </summary>
        /// <param name="_zoom">
        /// zoom factor used to calculate values; if -1 then all
        /// values will be calculated
        /// </param>
        protected internal override void prepareMinMaxZ(double _zoom = -1 ) // for grids and DEMs
        {
            int  j, i;
            double  factor;

            // clean height

            FMaxZ = -3.4E+38f;
            FMinZ =  3.4E+38f;

            // The zoom factor is chosen so that about 500 output pixels span the raster width.
            // Example: 10000 columns at pixel size 1 give 0.05, so the level is at most 4.
            factor = 500 / (this.Extent.XMax - this.Extent.XMin);

            setScope( this.Extent, factor );
            moveFirst(  );
            while( !Eof(  ) )
            {
                prepareCell(  );

                var m = RowBlockSize-1 ;
                for ( i = 0 ; i <= m ; i++ )
                {
                    var n = ColumnBlockSize-1 ;
                    for ( j = 0 ; j <= n ; j++ )
                    {
                        // Cells equal to NoDataValue are skipped. FMinZ and FMaxZ start at the
                        // opposite extremes, so any valid cell replaces both.
                        if (BandR.CellGrid[i][j] != NoDataValue)
                        {
                            if (BandR.CellGrid[i][j] < FMinZ)
                                FMinZ = BandR.CellGrid[i][j];
                            if (BandR.CellGrid[i][j] > FMaxZ)
                                FMaxZ = BandR.CellGrid[i][j];
                        }
                    }
                }
                moveNext(  );
            }
        }
		/// <summary>
		/// Gets values for a given line number in proper pixel format and return number
		/// of bytes read (internal only). Fills data for grids only.
		/// </summary>
		/// <param name="_buffer">
		/// _buffer for read data, allocation of buffer of size: [_bytes * 3]
		/// </param>
		/// <param name="_linenr">
		/// line number
		/// </param>
		/// <param name="_startIdx">
		/// first element as single byte [0..]
		/// </param>
		/// <param name="_count">
		/// number of elements
		/// </param>
		/// <returns>
		/// number of elements read
		/// </returns>
		protected internal override int getNativeLine(
			float[] _buffer,
			int _linenr,
			int _startIdx,
			int _count
			)
		{
			Int32 Result;
			Int32   i ;

			if ( IsGrid )
			{
				Result = 0;
				try
				{
					// For grids this copies _count floats from the current block's row, starting
					// at _startIdx. Images fall back to the base implementation.
					if ((( _linenr < 0 ))
						|| (( _linenr > FBitHeight ))      )
					{
						Result = 0 ;
						return Result ;
					}
					Result = _count;
					var m = _count-1 ;
					for ( i = 0 ; i <= m ; i++ )
					{
						_buffer[i] = BandR.CellGrid[_linenr][i+_startIdx];
					}
				}
			    catch( System.Exception ) {throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_FILEREAD), __Global.GetSafeSQLPath( Path ), 0 ) ;}
			}
			else
			{
				Result = base.getNativeLine( _buffer, _linenr, _startIdx, _count);
			}
			return Result ;
		}
		/// <summary>
		/// Gets value for a given pixel (internal only).
		/// </summary>
		/// <param name="_pt">
		/// pixel coordinates
		/// </param>
		/// <param name="_ar">
		/// values array of height and color bands
		/// </param>
		/// <returns>
		/// true if no error
		/// </returns>
		protected internal override bool getNativeValue(
			System.Drawing.Point _pt,
			double[] _ar )
		{
			Boolean  Result ;

			Result = true ;

			// Reads from the current block only, row _pt.Y and column _pt.X, and always reports
			// success.
			_ar[0] = BandR.CellGrid[ _pt.Y][ _pt.X ] ;

			return Result ;
		}


		/// <summary>
		/// Create an instance.
		/// </summary>
        public T_subLayerSqlSdeRaster()
        {
            // Marks the layer as a native subtype, creates the band list, and turns on the block
            // cache bound to this layer before any scope is set.
            FSubType |= (int)DRAROVEL_LayerSubType.LayerNative;
            FRasterBandList= new LorlaRel.RTL.TObjectList<object>();
            FCacheMode = true;
            FCacheList= new LorlaRel.RENNORIX.T_SDECacheList(this);
            FScopePos =LorlaRel.RTL.__Global.Point(0, 0);
        }

		/// <summary>
		/// Read pixel data as 32bit integer. Return true if operation succeded.
		/// </summary>
		/// <param name="_extent">
		/// area extent, can be a subarea
		/// </param>
		/// <param name="_bitmap">
		/// array to store data, raster's size if _extent parameter is not
		/// specified (optional)
		/// </param>
		/// <param name="_width">
		/// physical width of data to be filled; provide the value if the _bitmap
		/// parameter is specified
		/// </param>
		/// <param name="_height">
		/// physical height of data to be filled; provide the value if the
		/// _bitmap parameter is specified
		/// </param>
		/// <returns>
		/// true if data were set properly at array
		/// </returns>
		protected internal override bool getBitmapData(
			DRAROVEL_Extent _extent,
			int[] _bitmap,
			int _width,
			int _height
			)
		{
			Boolean         Result = true;
			DRAROVEL_Extent     extentTmp, extentPrn ;

			double          factor;

			Int32           baseCellWidthPrn, baseCellHeightPrn, FCellWidthPrn, FCellHeightPrn;

			DRAROVEL_Extent     oldExtent, oldProjectedExtent;

			double          Row;

			// Converts the viewer zoom into pixels per source map unit by scaling with the ratio
			// of projected width to source width.
			factor = Viewer.Ref.Zoom * (baseProjectedExtent.XMax - baseProjectedExtent.XMin) / (FExtent.XMax - FExtent.XMin);

			// store data before clip
			baseCellWidthPrn   = baseCellWidth ;
			baseCellHeightPrn  = baseCellHeight;
			FCellWidthPrn      = FCellWidth ;
			FCellHeightPrn     = FCellHeight;
			oldExtent          = FExtent;
			oldProjectedExtent = FProjectedExtent;

			extentTmp = _extent ;

			// The request is reduced to its common part with the layer extent. If that has no
			// width or height, true is returned without reading.
			extentTmp = __Global.GisCommonExtent( extentTmp, FExtent );

			if( (extentTmp.XMax <= extentTmp.XMin ) ||
				(extentTmp.YMax <= extentTmp.YMin ))
				return Result;

			setScope(extentTmp, factor );

			moveFirst(  );
			Row = 0;
			// For grid images, shading state is reset before the first block, and Row tracks the
			// current block row through its lower Y.
			if(IsGridImage)
			{
				prepareCell(  );
				dlc() ;
				extentPrn = BandR.CellExtent ;
				Row = extentPrn.YMin;
			}
			while( !Eof(  ) )
			{
				// Drawing stops early when HourglassShake returns true, and the saved sizes are
				// still restored below.
				if ( HourglassShake(  ) )
					break ;

				prepareCell(  );
				extentTmp = BandR.CellExtent;
				// The base drawing routine sees one block as the whole layer, and the real extents
				// are restored right after it. Result keeps only the last block's outcome.
				FExtent = extentTmp;
				FProjectedExtent = extentTmp;

                Result = getBitmapDataEx(_extent, _bitmap, _width, _height);

                FExtent = oldExtent ;
				FProjectedExtent = oldProjectedExtent ;
				moveNext(  );
				// The shading state is reset whenever the block row changes, which is detected by
				// a change in the block's lower Y.
				if(IsGridImage)
				{
					extentPrn = BandR.CellExtent ;
					factor = extentPrn.YMin ;
					if( Row != factor ) dlc() ;
					Row = factor ;
				}
			}

			// restore data after clip
			baseCellWidth   = baseCellWidthPrn ;
			baseCellHeight  = baseCellHeightPrn;
			FCellWidth    = FCellWidthPrn ;
			FCellHeight   = FCellHeightPrn;
			FExtent            = oldExtent;
			FProjectedExtent   = oldProjectedExtent;

			return Result;
		}

		/// <summary>
		/// Set grid values to internal cache.
		/// </summary>
		/// <param name="_extent">
		/// area extent, can be a subarea
		/// </param>
		/// <param name="_grid">
		/// array to store data
		/// </param>
		/// <returns>
		/// true if data were set properly at array
		/// </returns>
		protected internal override bool getGridData(
			DRAROVEL_Extent _extent,
			float[][] _grid
			)
		{
			DRAROVEL_Extent oldExtent, prjExtent, ext;
			bool  Result ;
			DRAROVEL_Extent _ext;

			ext = Extent;

			Result = false;
			oldExtent = FExtent;
			prjExtent = FProjectedExtent;

			_ext = _extent ;

			// The factor is grid columns per map unit, which setScope turns into a pyramid level.
			double factor = ( _grid[0] != null ? _grid[0].Length : 0 ) / (_ext.XMax - _ext.XMin) ;
			this.tileRect = LorlaRel.RTL.__Global.Rect(0,0,0,0);
			setScope(  _ext, factor );

			moveFirst(  );
			while( !Eof(  ) )
			{
				prepareCell(  );
				FExtent = BandR.CellExtent;

				Boolean res = getGridDataEx(_ext, _grid);

				// True when at least one block wrote grid data.
				Result = (Result || res);

				FExtent = oldExtent ;
				FProjectedExtent = prjExtent ;
				moveNext(  );
			}

			// FExtent is restored to the extent captured at entry.
			FExtent = ext ;

			return Result;
		}

		/// <summary>
		/// Get layer; reintroduced.
		/// </summary>
		/// <param name="_extent">
		/// extent
		/// </param>
		/// <returns>
		/// True on success, otherwise False
		/// </returns>
		public override bool DrawEx(
			DRAROVEL_Extent _extent
			)
		{
			bool  Result ;

			Result = DrawEx2( _extent ) ;

			return Result ;
		}

		/// <summary>
		/// Get Grid data value from a given area. If possible, a source area
		/// will be mapped to destination area  _bitmap in the same extent. If
		/// this is not posssible, mapping method is choise to obtain best
		/// quality. However this behaivor can be change with custom implementation.
		/// _grid is less priority object then _bitmap
		/// </summary>
		/// <param name="_extent">
		/// area extent, can be a subarea
		/// </param>
		/// <param name="_grid">
		/// array to store data
		/// </param>
		/// <returns>
		/// true if data were set properly at array
		/// </returns>
		public override bool GetGrid(
			DRAROVEL_Extent _extent,
			float[][] _grid
			)
		{
			bool  Result = true ;

			// The outcome of getGridData is ignored, so true is always returned.
			getGridData(_extent, _grid ) ;

			return Result ;
		}

		/// <summary>
		/// Import image. Can be used for grid settings also. Useful to
		/// introduce custom changes in data without any necessity to
		/// create synthetic layer in existing project. Any calls
		/// GridChanged or BitmapChanged provoke grid and image redrawing.
		/// </summary>
		/// <param name="_extent">
		/// area extent, can be a subarea
		/// </param>
		/// <param name="_bitmap">
		/// array to store data, raster's size if _extent parameter is not
		/// specified
		/// </param>
		/// <param name="_width">
		/// physical width of data to be filled; provide the value if the
		/// _bitmap parameter is specified
		/// </param>
		/// <param name="_height">
		/// physical height of data to be filled; provide the value if the
		/// _bitmap parameter is specified
		/// </param>
		/// <returns>
		/// true if data were set properly at array
		/// </returns>
		public override bool GetBitmap(
			DRAROVEL_Extent _extent,
			int[] _bitmap,
			int _width,
			int _height
			)
		{
            bool Result;
            double factor;
            DRAROVEL_Extent prjExtent;
            bool bResult = false ;

            // During the read the projected extent equals the source extent, and it is restored
            // from oldPrjExtent when the loop ends.
            var oldPrjExtent = ProjectedExtent;
            FProjectedExtent = Extent;

            if (_bitmap == null)
                return bResult;


	        // proper projection for reading
            if ((CS.EPSG > 0)
                && (Viewer.Ref.CS.EPSG > 0)
                && (CS.EPSG != Viewer.Ref.CS.EPSG) )
            {
                // When both the layer and the viewer have positive EPSG codes that differ, the
                // request is converted into the layer's system and reduced to the layer extent.
                _extent = CS.ExtentFromCS(Viewer.Ref.CS, _extent);
                _extent = __Global.GisCommonExtent(_extent, this.Extent);
            }

            prjExtent = __Global.GisCommonExtent( _extent, this.Extent );

	        // Output pixels per map unit; setScope turns them into pixels per source pixel. For
	        // example, 500 pixels over 1000 units gives 0.5.
	        factor = _width / (prjExtent.XMax - prjExtent.XMin) ;

            setScope( prjExtent , factor );

            moveFirst();

            while( !Eof(  ) )
            {
                prepareCell(  );
                FProjectedExtent = BandR.CellExtent;
                // Each block's extent becomes the projected extent for one base-class call. The
                // overall result is true if any block drew.
                Result = getBitmapInternal2(_extent, _bitmap, _width, _height);
                bResult = (bResult || Result);

                FProjectedExtent = oldPrjExtent;
                moveNext();
            }

            FProjectedExtent = oldPrjExtent;

            return bResult;
		}
	}
}
