/*
 * Reads and writes a single-band raster stored as a text header of KEY=VALUE lines plus a raw
 * binary data file of fixed-size cells, and renders its rows as 24-bit colour pixels. setUp parses
 * the header through loadHeaderData and ReadLine, checks that the data file is large enough, opens
 * fstream_grid on it and, if no Z range is known, samples rows through prepareMinMaxZ. getLine,
 * getNativeLine and getNativeValue seek with getLineOffset and decode cells with readValue; the
 * first two share the one-row cache held in lineElevations and currentLine. Writing goes the other
 * way: importPixelData and SaveData fetch blocks of floats and place them with elevationToFile,
 * and writeHeaderData records a matching FLOAT header.
 */
namespace LorlaRel.RENNORIX {
  using System;
  using System.Drawing;
  using System.IO;
  using LorlaRel.RTL;

  using LorlaRel.RENNORIX;

  using static LorlaRel.RTL.__Global;

  using _FileStream = LorlaRel.RENNORIX.DRAROVEL_FileStream;

  /// <summary>
  ///   LayerSGRD - grid layer SGRD.
  /// </summary>
  public class DRAROVEL_LayerSGRD : DRAROVEL_LayerPixel {
        #region Private
         /// <summary>
         /// Reader on the data file, opened by setUp and freed by doDestroy; the row and cell
         /// readers all share its position, so each of them seeks before calling readValue.
         /// </summary>
         internal DRAROVEL_BufferedFileStream fstream_grid ;
         /// <summary>
         /// Cell type codes held in dataFileStored and switched on by readValue; loadHeaderData
         /// maps each DATAFORMAT name to one of them, with BIT, BYTE and BYTE_UNSIGNED all sharing
         /// code 1.
         /// </summary>
         internal const int TypeByteUnsigned = 1 ;
         internal const int TypeShortIntUnsigned = 2 ;
         internal const int TypeShortInt = 3 ;
         internal const int TypeInteger = 5 ;
         internal const int TypeIntegerUnsigned = 4 ;
         internal const int TypeFloat = 6 ;
         internal const int TypeDouble = 7 ;
         /// <summary>
         /// Set from the BYTEORDER_BIG header key; when true, the row readers pass each decoded row
         /// through convertLineToLE.
         /// </summary>
         internal bool byteOrderLittle;
         /// <summary>
         /// One decoded row of cell values, sized to FBitWidth by setUp and Build; currentLine
         /// names the row it holds, and -1 marks it empty so the next read refills it.
         /// </summary>
         internal float[] lineElevations;
         internal byte[] lineBuffer ;
         internal int currentLine;
         /// <summary>
         /// Bytes per cell on disk, used for row offsets and for the data-file size check; it stays
         /// 0 if DATAFORMAT is missing or unrecognised.
         /// </summary>
         internal int dataSize ;
         internal int dataFileStored ;
         /// <summary>
         /// When false, file rows are stored bottom row first, so getLineOffset flips row numbers.
         /// </summary>
         internal bool topToBottom;

        /// <summary>
        /// Carries the open header stream and the last key/value pair from one ReadLine call to the
        /// next.
        /// </summary>
        internal struct sLine {
          public DRAROVEL_BufferedFileStream ffile ;
          public string[] txt ;
        }

        /// <summary>
        /// Reads one header line, trims it and splits it on '=', leaving the key in txt[0] and the
        /// value in txt[1]. At end of file, or for a blank line, txt keeps its previous content. A
        /// value containing '=' is split further, and only the first two pieces are trimmed.
        /// </summary>
        internal static void ReadLine(
          ref sLine _line
        ) {
          string str ;
          if ( _line.ffile.Eof() ) return ;
          str = Trim( _line.ffile.ReadLine() ) ;
          if ( !IsStringEmpty( str ) ) {
            _line.txt = str.Split( new char[] { '=' } ) ;
          }
          // A line without '=' yields a single piece, so trimming is limited to real pairs.
          if ( ( _line.txt != null ) && ( _line.txt.Length >= 2 ) ) {
            _line.txt[0] = Trim( _line.txt[0] ) ;
            _line.txt[1] = Trim( _line.txt[1] ) ;
          }
        }

        /// <summary>
        /// Parses the header into size, origin, cell size, cell type, no-data value, byte order and
        /// row order, then derives the full extent; unknown keys are ignored.
        /// </summary>
        void loadHeaderData(
           String _path
        ) {
        sLine  line ;
        String ext ;
        DRAROVEL_Extent ext3D ;
        int rad ;

        line = new sLine() ;
        line.ffile = new DRAROVEL_BufferedFileStream( _path,
                                              DRAROVEL_StreamMode.Read
                                            ) ;
        try {
          // Reset so that a header without CELLSIZE can be detected after the loop.
          scaleY             = 0 ;
          dataSize           = 0 ;
          ext3D              = __Global.GisExtent(0,0,0,0) ;
          topToBottom        = false ;
          do {
            ReadLine(ref line) ;
            // An empty key ends parsing early even if lines remain.
            if ( IsStringEmpty ( line.txt[0] ) ) break ;
            if      ( line.txt[0] == "CELLCOUNT_X" ) {
              FBitWidth  = StrToInt( line.txt[1] );
            }
            else if ( line.txt[0] == "CELLCOUNT_Y" ) {
              FBitHeight = StrToInt( line.txt[1] );
            }
            else if ( line.txt[0] == "POSITION_XMIN" ) {
              ext3D.XMin = DotStrToFloat( line.txt[1] );
            }
            else if ( line.txt[0] == "POSITION_YMIN" ) {
              ext3D.YMin = DotStrToFloat( line.txt[1] );
            }
            else if ( line.txt[0] == "DATAFORMAT" ) {
              ext = line.txt[1] ;
              // Each name sets both the bytes per cell and the readValue type code; an
              // unrecognised name leaves dataSize at 0.
              if      ( ext == "BIT" ) {
                dataSize       = 1 ;
                dataFileStored = 1 ;
              }
              else if ( ext == "BYTE_UNSIGNED" ) {
                dataSize       = 1 ;
                dataFileStored = 1 ;
              }
              else if ( ext == "BYTE" ) {
                dataSize       = 1 ;
                dataFileStored = 1 ;
              }
              else if ( ext == "SHORTINT_UNSIGNED" ) {
                dataSize       = 2 ;
                dataFileStored = 2 ;
              }
              else if ( ext == "SHORTINT" ) {
                dataSize       = 2 ;
                dataFileStored = 3 ;
              }
              else if ( ext == "INTEGER_UNSIGNED" ) {
                dataSize       = 4 ;
                dataFileStored = 4 ;
              }
              else if ( ext == "INTEGER" ) {
                dataSize       = 4 ;
                dataFileStored = 5 ;
              }
              else if ( ext == "FLOAT" ) {
                dataSize       = 4 ;
                dataFileStored = 6 ;
              }
              else if ( ext == "DOUBLE" ) {
                dataSize       = 8 ;
                dataFileStored = 7 ;
              }
            }
            else if ( line.txt[0] == "CELLSIZE" ) {
              scaleX = DotStrToFloat(line.txt[1]) ;
              // Cells are square; the negative Y scale means that rows run from the top down.
              scaleY = -scaleX ;
            }
            else if ( line.txt[0] == "NODATA_VALUE" ) {
              ext = line.txt[1] ;
              // A value containing ';' is cut at that character before it is parsed.
              rad = Pos( new string( ';', 1 ), ext ) ;
              if ( rad > 0 ) {
                FNoDataValue =  (float)DotStrToFloat(Copy(ext, 0, rad - 1));
              }
              else {
                FNoDataValue = (float)DotStrToFloat(ext);
              }
              redTransp[0]   = 1 ;
              greenTransp[0] = 1 ;
              blueTransp[0]  = 1 ;
              Params.Pixel.GridNoValue = NoDataValue;
            }
            else if ( line.txt[0] == "BYTEORDER_BIG" ) {
              if ( line.txt[1] == "TRUE" ) {
                byteOrderLittle = true ;
              }
              else {
                byteOrderLittle = false;
              }
            }
            else if ( line.txt[0] == "TOPTOBOTTOM" ) {
              // Any value other than TRUE means rows are stored bottom row first.
              topToBottom = (line.txt[1] == "TRUE" );
            }
          } while ( !line.ffile.Eof() ) ;
          // Without CELLSIZE, the Y scale falls back to the negated X scale already set on the
          // layer.
          if ( scaleY == 0 ) scaleY = -scaleX;
          // Example: XMin 100, 50 columns and cell size 10 give XMax 600; YMin 200, 20 rows and
          // scaleY -10 give YMax 200 - 20*(-10) = 400.
          ext3D.XMax = ext3D.XMin + FBitWidth * scaleX ;
          ext3D.YMax = ext3D.YMin - FBitHeight * scaleY ;

          Extent = ext3D;
        }
        finally {
          // Frees the header stream even when parsing throws; setUp catches such failures and
          // zeroes the extent.
          object obj = line.ffile ;
          FreeObject( ref obj ) ;
          line.ffile = (DRAROVEL_BufferedFileStream)obj ;
        }
      }

      /// <summary>
      /// Writes a header that declares FLOAT cells, BYTEORDER_BIG FALSE, top-to-bottom rows and a
      /// zero data offset, matching the 4-byte floats that elevationToFile writes from the top row
      /// down.
      /// </summary>
      void writeHeaderData(
        String _path
      ) {
        TStringList ini ;
        ini = new TStringList();
        try {
          ini.set_Values( "NAME", Name ) ;
          ini.set_Values( "DESCRIPTION", Caption ) ;
          ini.set_Values( "UNIT", "" ) ;
          ini.set_Values( "DATAFORMAT", "FLOAT" ) ;
          ini.set_Values( "DATAFILE_OFFSET", new String( '0', 1 )) ;
          ini.set_Values( "BYTEORDER_BIG", "FALSE" ) ;
          ini.set_Values( "TOPTOBOTTOM", "TRUE" ) ;
          ini.set_Values( "POSITION_XMIN", DotFloatToStr(Extent.XMin) ) ;
          ini.set_Values( "POSITION_YMIN", DotFloatToStr(Extent.YMin) ) ;
          ini.set_Values( "CELLCOUNT_X", IntToStr(FBitWidth) ) ;
          ini.set_Values( "CELLCOUNT_Y", IntToStr(FBitHeight) ) ;
          // The cell size comes from the extent width, e.g. 0..1000 over 500 columns gives 2; no Y
          // span is written, as loadHeaderData rebuilds it from CELLCOUNT_Y.
          ini.set_Values( "CELLSIZE",
                         DotFloatToStr((Extent.XMax - Extent.XMin) / FBitWidth)
                       ) ;
          ini.set_Values( "Z_FACTOR", "1.000000" ) ;
          ini.set_Values( "Z_OFFSET", "0.000000" ) ;
          ini.set_Values( "NODATA_VALUE", DotFloatToStr(FNoDataValue) ) ;
          ini.SaveToFile( _path );
        }
        finally {
          object obj = ini ;
          FreeObject( ref obj ) ;
        }
      }

       /// <summary>
       /// Decodes one cell at the stream's current position according to dataFileStored and
       /// advances past it; doubles are narrowed to float, and large 32-bit integers may lose
       /// precision. An unrecognised type reads nothing and returns 0.
       /// </summary>
       private float readValue() {
        byte v1 ;
        short v2 ;
        ushort v3 ;
        float v4 ;
        double v5 ;
        int v6 ;
        uint v7 ;
        float l ;
        v1 = 0 ;v2 = 0 ;v3 = 0 ;v4 = 0 ;v5 = 0 ;v6 = 0 ;v7 = 0 ;l = 0 ;

        switch (dataFileStored) {
          case TypeByteUnsigned:
            fstream_grid.ReadByte( ref v1, 1 ) ;
            l = (float)((UInt32)(v1)) ;
          break ;
          case TypeShortIntUnsigned:
            fstream_grid.ReadWord( ref v3, 2 ) ;
            l = (float)((UInt32)(v3)) ;
          break ;
          case TypeShortInt:
            fstream_grid.ReadSmallInt( ref v2, 2 ) ;
            l = v2 ;
          break ;
          case TypeIntegerUnsigned:
            fstream_grid.ReadCardinal( ref v7, 4 ) ;
            l = (float)v7 ;
          break ;
          case TypeInteger:
            fstream_grid.ReadInteger( ref v6, 4 ) ;
            l = v6 ;
          break ;
          case TypeFloat:
            fstream_grid.ReadSingle( ref v4, 4 ) ;
            l = v4 ;
          break ;
          case TypeDouble:
            fstream_grid.ReadDouble( ref v5, 8 ) ;
            l = (float)v5 ;
          break ;
        }
        return l ;
      }

      /// <summary>
      /// Writes a block of floats into a row-major file of FBitWidth 4-byte cells, putting block
      /// row i at file row _startY + i. Each block row seeks to its own start and then advances one
      /// full file row. Example: width 3000, _startX 1024 and _startY 1024 give a first offset of
      /// 4*(3000*1024 + 1024) = 12,292,096.
      /// </summary>
      private void elevationToFile(
        DRAROVEL_FileStream _file,
        int _startX,
        int _startY,
        float[][] _elevations
       ) {
        long position ;
        int yWindowSize;
        int xWindowSize ;
        const int FLOAT_SIZE = 4 ;
        // The outer array length is the block's row count and the inner length is its column
        // count.
        int xElevCount = ( _elevations != null ) ? _elevations.GetLength(0) : 0;
        int yElevCount = ( _elevations[0] != null ) ? _elevations[0].GetLength(0) : 0 ;
        yWindowSize = xElevCount ;
        xWindowSize = yElevCount ;
        // Blocks that overhang the right or bottom edge are clipped so nothing is written past the
        // grid.
        if ((yWindowSize + _startY) > FBitHeight) {
            yWindowSize = FBitHeight - _startY;
        }
        if ((xWindowSize + _startX) > FBitWidth) {
             xWindowSize = FBitWidth - _startX ;
        }
        position = (long)FLOAT_SIZE * FBitWidth * _startY + (long)FLOAT_SIZE * _startX ;

        unchecked {

          byte[] data;
          for ( int i = 0; i < yWindowSize; i++ ) {
            _file.Position = position ;
            for (int j = 0; j < xWindowSize; j++) {
              data = BitConverter.GetBytes( _elevations[i][j] );
              _file.Write( data, data.Length );
            }
            position += FBitWidth * FLOAT_SIZE;
          }
        }
      }

       /// <summary>
       /// Converts a display row number to a byte offset in the data file, using baseCellWidth
       /// cells of dataSize bytes each. Bottom-up files are flipped: with 100 rows of 200 two-byte
       /// cells, row 0 maps to 99*200*2 = 39,600.
       /// </summary>
       private long getLineOffset( int _line ) {
         long offset ;
         if (topToBottom) {
           offset = (long)_line * (long)baseCellWidth * dataSize ;
         }
         else {
           offset = (long)( FBitHeight - _line - 1 ) * (long)baseCellWidth * dataSize;
         }
         return offset;
       }

     #endregion Private

    /// <inheritdoc/>
    protected internal override bool importPixelData(
      DRAROVEL_LayerPixel _layer
    ) {
      float[][] elevations = null ;
      long size ;
      int i ;
      int j ;
      int blockWidth ;
      int blockHeight ;
      int restWidth ;
      int restHeight ;
      int blockNoWidth ;
      int blockNoHeight ;
      DRAROVEL_Extent extWin = new DRAROVEL_Extent() ;
      double dX ;
      double dY ;
      double cellSize ;
      _FileStream fs ;

      // Nothing is written without a target path, and the caller gets false.
      if ( IsStringEmpty( Path ) ) return false ;

      // The row count is derived again from the Y span so that cells stay square: an X span of
      // 1000 over 500 columns gives cell size 2, and a Y span of 700 then gives 350 rows.
      cellSize = ( FExtent.XMax - FExtent.XMin ) / FBitWidth ;
      if ( RoundS( ( FExtent.YMax - FExtent.YMin ) / cellSize ) != FBitHeight ) {
        FBitHeight = (int)RoundS( ( FExtent.YMax - FExtent.YMin ) / cellSize ) ;
      }

      // The header and, unless the path is embedded SQL, a .prj projection file are written beside
      // the data file.
      writeHeaderData( __Global.GetPathNoExt( Path ) + ".sgrd" ) ;
      if ( ( CS != null ) && !__Global.IsEmbeddedSQLPath( Path ) ) {
        CS.SaveAsWKTFile( __Global.GetPathNoExt( Path ) + ".prj" ) ;
      }

      fs = new DRAROVEL_FileStream( Path, 0xFF00u ) ;
      try {
        // The data file is sized up front at 4 bytes per cell so that elevationToFile can seek to
        // any block.
        size = 4L * FBitWidth * FBitHeight ;
        TStreamExtender.SetSize( fs, size ) ;
        fs.Position = 0 ;

        // The source is read in tiles of at most 1024 by 1024 cells; e.g. 2500 x 1500 gives 2 full
        // tile columns plus a 452-cell rest, and one full tile row plus a 476-row rest.
        if ( FBitHeight <= 1024 ) blockHeight = FBitHeight ;
        else                      blockHeight = 1024 ;
        if ( FBitWidth <= 1024 )  blockWidth  = FBitWidth ;
        else                      blockWidth  = 1024 ;

        blockNoWidth  = FBitWidth / blockWidth ;
        restWidth     = FBitWidth % blockWidth ;
        blockNoHeight = FBitHeight / blockHeight ;
        restHeight    = FBitHeight % blockHeight ;

        // Map units per cell, used to turn tile cell positions into extents.
        dX = ( FExtent.XMax - FExtent.XMin ) / FBitWidth ;
        dY = ( FExtent.YMax - FExtent.YMin ) / FBitHeight ;

        if ( blockNoHeight > 0 ) {
          if ( blockNoWidth == 0 ) {
            blockNoWidth = 1 ;
            blockWidth   = restWidth ;
            restWidth    = 0 ;
          }
          // One buffer serves all full tiles; it is allocated only when at least one full tile row
          // exists.
          elevations = __Global.InitializeGrid( blockHeight, blockWidth ) ;
        }

        for ( i = 0; i < blockNoHeight; i++ ) {
          // Tile rows run from the top of the extent downwards, matching the top-to-bottom order
          // the header declares.
          extWin.YMax = FExtent.YMax - i * ( blockHeight * dY ) ;
          extWin.YMin = extWin.YMax - blockHeight * dY ;
          for ( j = 0; j < blockNoWidth; j++ ) {
            extWin.XMin = FExtent.XMin + j * ( blockWidth * dX ) ;
            extWin.XMax = extWin.XMin + blockWidth * dX ;
            // The buffer is filled with no-data before the source fills it, so any cells the
            // source leaves untouched are written as no-data.
            setNoDataTable( elevations ) ;
            _layer.GetGrid( extWin, elevations ) ;
            elevationToFile( fs, j * blockWidth, i * blockHeight, elevations ) ;
          }
          // The narrower rest column uses its own buffer aligned to the right edge; the full-width
          // buffer is then rebuilt for the next tile row.
          if ( restWidth != 0 ) {
            elevations = null ;
            elevations = __Global.InitializeGrid( blockHeight, restWidth ) ;
            extWin.XMin = FExtent.XMax - restWidth * dX ;
            extWin.XMax = FExtent.XMax ;
            setNoDataTable( elevations ) ;
            _layer.GetGrid( extWin, elevations ) ;
            elevationToFile( fs, blockNoWidth * blockWidth, i * blockHeight, elevations ) ;
            elevations = null ;
            elevations = __Global.InitializeGrid( blockHeight, blockWidth ) ;
          }
        }

        // The leftover bottom strip is anchored at YMin and written below the last full tile row,
        // again split into full-width tiles and a corner rest.
        if ( restHeight != 0 ) {
          extWin.YMin = FExtent.YMin ;
          extWin.YMax = FExtent.YMin + restHeight * dY ;
          if ( blockNoWidth > 0 ) {
            elevations = null ;
            elevations = __Global.InitializeGrid( restHeight, blockWidth ) ;
            for ( j = 0; j < blockNoWidth; j++ ) {
              extWin.XMin = FExtent.XMin + j * ( blockWidth * dX ) ;
              extWin.XMax = extWin.XMin + blockWidth * dX ;
              setNoDataTable( elevations ) ;
              _layer.GetGrid( extWin, elevations ) ;
              elevationToFile( fs, j * blockWidth, blockNoHeight * blockHeight, elevations ) ;
            }
          }

          if ( restWidth != 0 ) {
            extWin.XMin = FExtent.XMax - restWidth * dX ;
            extWin.XMax = FExtent.XMax ;
            elevations = null ;
            elevations = __Global.InitializeGrid( restHeight, restWidth ) ;
            setNoDataTable( elevations ) ;
            _layer.GetGrid( extWin, elevations ) ;
            elevationToFile( fs, blockNoWidth * blockWidth, blockNoHeight * blockHeight, elevations ) ;
          }
        }
        elevations = null ;
      }
      finally {
        object obj = fs ;
        FreeObject( ref obj ) ;
      }
      return true ;
    }

    /// <inheritdoc/>
    protected internal override void setUp(
    ) {
      string ext ;
      string path ;
      string dataPath ;

      // A layer created through Build keeps its own state and is not reopened.
      if ( isBuilt ) return ;

      try {
        // An .sdat path is read through its .sgrd header; any other path is taken as the header
        // itself, with its .sdat sibling as the data.
        ext = UpperCase( __Global.GetFileExt( Path ) ) ;
        if ( ext == ".SDAT" ) {
          path = __Global.GetPathNoExt( Path ) + ".sgrd" ;
        }
        else {
          path = Path ;
        }

        // A missing or unreadable header leaves a zero extent instead of failing here.
        if ( __Global.SafeFileExists( path ) ) {
          try {
            loadHeaderData( path ) ;
          }
          catch ( Exception ) {
            scaleX = 0 ;
            scaleY = 0 ;
            Extent = __Global.GisExtent( 0, 0, 0, 0 ) ;
          }
        }
        else {
          Extent = __Global.GisExtent( 0, 0, 0, 0 ) ;
        }

        if ( ext == ".SDAT" ) {
          dataPath = Path ;
        }
        else {
          dataPath = __Global.GetPathNoExt( Path ) + ".sdat" ;
        }

        if ( ( FBitWidth < 0 ) || ( FBitHeight < 0 ) ) {
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 ) ;
        }
        // The data file must hold at least width x height x dataSize bytes; e.g. 1000 x 500 FLOAT
        // cells need 2,000,000 bytes.
        if ( __Global.SafeFileExists( dataPath ) &&
             ( (long)FBitWidth * (long)FBitHeight * (long)dataSize >
               new FileInfo( dataPath ).Length
             )
           ) {
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 ) ;
        }

        // Rendered rows are 24-bit, so a row takes 3 bytes per cell: (W*24+7)/8 = 3W.
        realBitCount  = 24 ;
        colorsNo      = 0 ;
        FAntialias    = true ;
        realLineWidth = ( FBitWidth * realBitCount + 7 ) / 8 ;
        // Sized once here and reused by every row read; -1 then clears the row cache before any
        // read.
        Array.Resize<float>( ref lineElevations, FBitWidth ) ;
        currentLine   = -1 ;

        if ( ext == ".SDAT" ) {
          fstream_grid = new DRAROVEL_BufferedFileStream( Path, DRAROVEL_StreamMode.Read ) ;
        }
        else {
          path = __Global.GetPathNoExt( Path ) + ".sdat" ;
          fstream_grid = new DRAROVEL_BufferedFileStream( path, DRAROVEL_StreamMode.Read ) ;
        }

        // Equal min and max mean that no Z range is known, so rows are sampled with the bounds
        // started at opposite extremes.
        if ( FMinZ == FMaxZ ) {
          FMaxZ = -3.4e+38f ;
          FMinZ =  3.4e+38f ;
          prepareMinMaxZ( -1 ) ;
        }

        Extent3D = __Global.GisExtent3D( Extent.XMin, Extent.YMin, FMinZ,
                                         Extent.XMax, Extent.YMax, FMaxZ
                                       ) ;

        base.setUp() ;

        if ( __Global.SafeFileExists( Path ) ) {
          FAge = __Global.GisFileAge( Path ) ;
        }

        FFileInfo = Format( "SAGA GIS Binary Grid (SGRD)\r\n(%d x %d %d byte)",
                            new object[] { FBitWidth, FBitHeight, dataSize }
                          ) ;
      }
      catch ( Exception ) {
        // Every failure during set-up is reported as one file-read error for Path.
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 ) ;
      }
    }

    /// <summary>
    ///   Convert the line buffer into line elevations.
    /// </summary>
    protected internal void convertLineToLE(
    ) {
      // Refills lineElevations from lineBuffer, reading one 4-byte single per column through
      // DRAROVEL_Bytes.
      DRAROVEL_Bytes bytes = new DRAROVEL_Bytes( lineBuffer, 0, 4 * FBitWidth ) ;
      try {
        for ( int i = 0; i < FBitWidth; i++ ) {
          lineElevations[i] = bytes.ReadSingle( 4 * i ) ;
        }
      }
      finally {
        object obj = bytes ;
        FreeObject( ref obj ) ;
      }
    }

    /// <inheritdoc/>
    protected internal override int getLine(
      byte[] _buffer,
      int    _offset,
      int    _linenr,
      int    _start,
      int    _bytes
    ) {
      int i ;
      int first ;
      int last ;
      int pos ;
      long offset ;
      DRAROVEL_Color color ;
      int result ;

      try {
        // _start and _bytes count output bytes at 3 per pixel: _start 30 and _bytes 15 give pixels
        // 10 to 14.
        last   = _bytes / 3 ;
        result = _bytes ;

        // The decoded row is cached, so repeated calls for the same row read the file only once.
        if ( currentLine != _linenr ) {
          offset = getLineOffset( _linenr ) ;
          fstream_grid.Seek( offset, SeekOrigin.Begin ) ;
          // The whole row of baseCellWidth cells is decoded, not only the requested span.
          for ( i = 0; i < baseCellWidth; i++ ) {
            lineElevations[i] = readValue() ;
          }
          if ( byteOrderLittle ) {
            convertLineToLE() ;
          }
          currentLine = _linenr ;
        }

        first = _start / 3 ;
        pos   = 0 ;
        last += first ;

        for ( i = first; i < last - 1; i++ ) {
          // No-data cells take colorNoData and set makeTransparent; other cells go through the
          // colour ramp.
          if ( lineElevations[i] == NoDataValue ) {
            color = colorNoData ;
            makeTransparent = true ;
          }
          else {
            color = GetColorRamp( lineElevations[i] ) ;
          }
          // Pixels are stored in blue, green, red order.
          _buffer[ _offset + pos     ] = color.B ;
          _buffer[ _offset + pos + 1 ] = color.G ;
          _buffer[ _offset + pos + 2 ] = color.R ;
          pos += 3 ;
        }

        // The final pixel is written from the packed ARGB value, low byte first.
        if ( lineElevations[last - 1] == NoDataValue ) {
          color = colorNoData ;
          makeTransparent = true ;
        }
        else {
          color = GetColorRamp( lineElevations[last - 1] ) ;
        }
        _buffer[ _offset + pos     ] = (byte)(   color.ARGB          & 0xFF ) ;
        _buffer[ _offset + pos + 1 ] = (byte)( ( color.ARGB >> 8 )  & 0xFF ) ;
        _buffer[ _offset + pos + 2 ] = (byte)( ( color.ARGB >> 16 ) & 0xFF ) ;
      }
      catch ( Exception ) {
        // Any failure is reported as a file-read error for Path.
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 ) ;
      }
      return result ;
    }

    /// <inheritdoc/>
    protected internal override bool getNativeValue(
      Point    _pt,
      double[] _ar
    ) {
      long offset ;
      bool result = true ;

      try {
        // Seeks straight to the cell: on a top-down file with 200 four-byte cells per row, point
        // (5, 2) is at 2*200*4 + 5*4 = 1620. This moves the shared stream but leaves the row cache
        // untouched.
        offset = getLineOffset( _pt.Y ) + _pt.X * dataSize ;
        fstream_grid.Seek( offset, SeekOrigin.Begin ) ;
        _ar[0] = readValue() ;
        // The value is still returned in _ar[0] when it is no-data; only the result flags it.
        if ( _ar[0] == NoDataValue ) {
          result = false ;
        }
      }
      catch ( Exception ) {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 ) ;
      }
      return result ;
    }

    /// <inheritdoc/>
    protected internal override int getNativeLine(
      float[] _buffer,
      int     _linenr,
      int     _startIdx,
      int     _count
    ) {
      long offset ;
      int i ;
      int result = 0 ;

      try {
        // Rows outside the grid copy nothing and return 0.
        if ( ( _linenr < 0 ) || ( _linenr >= FBitHeight ) ) return result ;

        // A built layer answers from the base class.
        if ( isBuilt ) {
          return base.getNativeLine( _buffer, _linenr, _startIdx, _count ) ;
        }

        // Shares the getLine cache, so mixed calls on one row decode it only once.
        if ( currentLine != _linenr ) {
          offset = getLineOffset( _linenr ) ;
          fstream_grid.Seek( offset, SeekOrigin.Begin ) ;
          for ( i = 0; i < baseCellWidth; i++ ) {
            lineElevations[i] = readValue() ;
          }
          if ( byteOrderLittle ) {
            convertLineToLE() ;
          }
          currentLine = _linenr ;
        }

        // Copies _count cached values starting at column _startIdx and returns _count.
        for ( i = 0; i < _count; i++ ) {
          _buffer[i] = lineElevations[_startIdx + i] ;
        }
        result = _count ;
      }
      catch ( Exception ) {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 ) ;
      }
      return result ;
    }

    /// <inheritdoc/>
    protected internal override void prepareMinMaxZ(
      double _zoom = -1
    ) {
      long   lineSize ;
      double linesCount ;
      double step ;
      double accum ;
      int    i ;
      int    j ;

      // Needs the open data file; until setUp opens it, nothing is scanned.
      if ( fstream_grid == null ) return ;

      // Rows are read in file order, since row order does not affect the range.
      lineSize = FBitWidth * dataSize ;

      // A zoom in (0, 1] samples that share of the rows, at least one; otherwise up to 750 rows
      // are sampled.
      if ( ( _zoom > 0 ) && ( _zoom <= 1 ) ) {
        linesCount = RoundS( FBitHeight * _zoom ) ;
        if ( linesCount == 0 ) linesCount = 1 ;
      }
      else if ( FBitHeight < 750 ) {
        linesCount = FBitHeight ;
      }
      else {
        linesCount = 750 ;
      }

      // A fractional accumulator spreads the sampled rows evenly: with 3000 rows and 750 samples,
      // step 0.25 starts accum at 0.125, so rows 3, 7, 11 and so on are read.
      step  = linesCount / FBitHeight ;
      accum = step / 2 ;

      for ( i = 0; i < FBitHeight; i++ ) {
        accum += step ;
        if ( accum < 1 ) continue ;
        accum -= 1 ;

        fstream_grid.Seek( lineSize * i, SeekOrigin.Begin ) ;
        for ( j = 0; j < FBitWidth; j++ ) {
          lineElevations[j] = readValue() ;
        }
        if ( byteOrderLittle ) {
          convertLineToLE() ;
        }

        for ( j = 0; j < FBitWidth; j++ ) {
          // No-data cells are kept out of the range; FMinZ and FMaxZ are only widened here, never
          // reset.
          if ( lineElevations[j] == NoDataValue ) continue ;
          if ( lineElevations[j] < FMinZ ) FMinZ = lineElevations[j] ;
          if ( lineElevations[j] > FMaxZ ) FMaxZ = lineElevations[j] ;
        }
      }
    }

    /// <inheritdoc/>
    protected internal override TList<DRAROVEL_LayerPixelSubFormat> fget_Capabilities(
    ) {
      TList<DRAROVEL_LayerPixelSubFormat> result = base.fget_Capabilities() ;
      // Replaces the base list with a single uncompressed custom grid subformat.
      result.Clear() ;
      result.Add( new DRAROVEL_LayerPixelSubFormat( DRAROVEL_PixelFormat.Custom,
                                                false,
                                                DRAROVEL_PixelSubFormat.GRID,
                                                DRAROVEL_CompressionType.None,
                                                0
                                              )
                ) ;
      return result ;
    }

    /// <inheritdoc/>
    protected internal override void doDestroy(
    ) {
      // Frees the data file reader before the base class tears down.
      Dormant() ;
      object obj = fstream_grid ;
      FreeObject( ref obj ) ;
      fstream_grid = (DRAROVEL_BufferedFileStream)obj ;
      base.doDestroy() ;
    }

    /// <summary>
    ///   Creta new instance of the class.
    ///   <returns>New instance.</returns>
    /// </summary>
    public DRAROVEL_LayerSGRD(
    ) : base() {
      FSubType      |= 3 ;
      FIsGridImage   = true ;
      FIsNativeGridImage = true ;
      FBandsCount = 1 ;

    }

    /// <inheritdoc/>
    public override void Build(
       String                 _path,
       Boolean                _grid,
       DRAROVEL_CSCoordinateSystem _cs,
       DRAROVEL_Extent           _ext,
       Int32                  _width,
       Int32                  _height  ,
       DRAROVEL_LayerPixelSubFormat _subformat
    ) {

      // Refuses to overwrite an existing file.
      if ( __Global.SafeFileExists( _path ) ) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEEXIST ), _path, 0 ) ;

      base.Build( _path,  _grid, _cs, _ext,  _width, _height, _subformat ) ;

      if ( !IsStringEmpty( _path ) ) {
        long size ;
        // Creates the data file at 4 bytes per cell and writes its header, so later writes can
        // seek to any cell.
        DRAROVEL_FileStream fs = new DRAROVEL_FileStream( _path, 0xFF00u ) ;
        try {
          size = 4L * FBitWidth * FBitHeight ;
          TStreamExtender.SetSize(fs, size );
          fs.Position = 0 ;
        }
        finally {
          object obj = fs ;
          FreeObject( ref obj ) ;
        }
        writeHeaderData(__Global.GetPathNoExt(_path)+".sgrd" ) ;
      }

      // The reader state is set to FLOAT cells, matching the file and header just written; -1
      // clears the row cache.
      dataSize = 4 ;
      dataFileStored = 6 ;
      currentLine = -1 ;
      Array.Resize<float>( ref lineElevations, FBitWidth ) ;
    }

    /// <inheritdoc/>
    public override void SaveData(
    ) {
      // Saves only when there is a path and MustSave reports pending changes.
      if ( IsStringEmpty( Path ) ) return ;
      if ( !MustSave() ) return ;
      if ( !isBuilt && IsStringEmpty( Path ) ) return ;

      DRAROVEL_Extent _extWin   ;
      _FileStream _fsLayer ;
      float[][] _elevations  ;
      long _size ;
      int _blockWidth  ;
      int _restWidth  ;
      int _restHeight  ;
      int _blockNoWidth  ;
      int _blockNoHeight  ;
      int bw ;
      int bh ;
      double dX  ;
      double dY  ;
      int i ;
      int j ;
      _elevations =  null;
      _extWin = new DRAROVEL_Extent() ;

      // The data file is resized to 4 bytes per cell and rewritten from this layer's own
      // getGridData.
      _fsLayer = new DRAROVEL_FileStream( Path, 0xFF00u );
      try {
        _size = 4L * FBitWidth * FBitHeight ;
        TStreamExtender.SetSize(_fsLayer, _size );
        _fsLayer.Position = 0 ;


        // The block size equals the full raster, so the whole grid is fetched and written as one
        // block.
        bw = FBitWidth;
        bh = FBitHeight;

        _blockWidth =  bw;

        _blockNoWidth = FBitWidth / bw ;
        _restWidth    = FBitWidth % bw ;
        _blockNoHeight = FBitHeight / bh ;
        _restHeight    = FBitHeight % bh ;

        dX = ( FExtent.XMax - FExtent.XMin ) / FBitWidth;
        dY = ( FExtent.YMax - FExtent.YMin ) / FBitHeight;

        if ( _blockNoHeight > 0 ) {
          if ( _blockNoWidth == 0 ) {
            _blockNoWidth = 1;
            _blockWidth = _restWidth;
            _restWidth = 0;
          }
          _elevations = __Global.InitializeGrid(bh, _blockWidth)  ;
        }

        for ( i = 0; i < _blockNoHeight; i++ ) {
          _extWin.YMax = FExtent.YMax - i * (bh * dY);
          _extWin.YMin = _extWin.YMax - bh * dY;
          for (j = 0; j < _blockNoWidth; j++ ) {
            _extWin.XMin = FExtent.XMin + j * ( _blockWidth * dX ) ;
            _extWin.XMax = _extWin.XMin + _blockWidth * dX ;
            setNoDataTable(_elevations);
            this.getGridData(
                 _extWin
                ,_elevations
            );
            elevationToFile( _fsLayer, j  * _blockWidth , i * bh, _elevations ) ;

          }
          if ( _restWidth != 0 ) {
            _elevations = null  ;
            _elevations = __Global.InitializeGrid(bh, _restWidth)  ;
            _extWin.XMin = FExtent.XMax - _restWidth * dX ;
            _extWin.XMax = FExtent.XMax ;
            setNoDataTable(_elevations);
            this.getGridData(
                 _extWin,
                 _elevations
            );
            elevationToFile( _fsLayer,_blockNoWidth * _blockWidth , i * bh, _elevations ) ;
            _elevations = null ;
            _elevations = __Global.InitializeGrid(bh, _blockWidth)  ;
          }
        }

        if ( _restHeight != 0 ) {
          _extWin.YMin = FExtent.YMin  ;
          _extWin.YMax = FExtent.YMin + _restHeight * dY     ;
          if ( _blockNoWidth > 0 ) {
            _elevations = null  ;
            _elevations = __Global.InitializeGrid(_restHeight, _blockWidth)  ;
            for (j = 0; j < _blockNoWidth; j++ ) {
              _extWin.XMin = FExtent.XMin + j * ( _blockWidth * dX ) ;
              _extWin.XMax = _extWin.XMin + _blockWidth * dX ;
              this.getGridData(
                   _extWin,
                   _elevations
              );
              elevationToFile( _fsLayer, j * _blockWidth , _blockNoHeight * bh, _elevations ) ;
            }

          }

          if ( _restWidth != 0 ) {
            _extWin.XMin = FExtent.XMax - _restWidth * dX ;
            _extWin.XMax = FExtent.XMax ;
            _elevations = null  ;
            _elevations = __Global.InitializeGrid(_restHeight, _restWidth)  ;
            setNoDataTable(_elevations);
            this.getGridData(
                 _extWin,
                 _elevations
            );
            elevationToFile( _fsLayer, _blockNoWidth * _blockWidth , _blockNoHeight * bh, _elevations ) ;
          }
        }
        _elevations = null;
      }
      finally {
        object obj = _fsLayer ;
        FreeObject( ref obj ) ;
      }
      // The header and projection are rewritten after the data file is closed.
      writeHeaderData(__Global.GetPathNoExt(Path)+".sgrd");
      if ( ( CS != null ) && !__Global.IsEmbeddedSQLPath( Path ) ) {
        CS.SaveAsWKTFile( __Global.GetPathNoExt( Path ) + ".prj" ) ;
      }
    }

    /// <inheritdoc/>
    public override DRAROVEL_Layer.MetaClass GetMetaClass(
    ) {
      return MetaClass.Instance ;
    }



    #region MetaClass

    /// <summary>
    ///   Class name helper.
    /// </summary>
    new public class MetaClass : DRAROVEL_LayerPixel.MetaClass {

      /// <summary>
      ///  Class instance.
      /// </summary>
      public static readonly DRAROVEL_LayerSGRD.MetaClass Instance ;

      static MetaClass() {
        Instance = new DRAROVEL_LayerSGRD.MetaClass();
      }


      /// <summary>
      ///   Default constructor.
      /// </summary>
      protected internal MetaClass(
      ) : base(
      ) {
      }

      /// <summary>
      ///   Create object.
      /// </summary>
      /// <returns>
      ///   Newly created object.
      /// </returns>
      public override Object @new() {
        // Each call builds a new layer carrying only the constructor's grid settings.
        return new DRAROVEL_LayerSGRD() ;
      }
      /// <summary>
      ///   Actual C# type of the object.
      /// </summary>
      /// <returns>
      ///   Type.
      /// </returns>
      public override Type ActualType(){
        return typeof(DRAROVEL_LayerSGRD);
      }

    }

    #endregion MetaClass

  }
}
