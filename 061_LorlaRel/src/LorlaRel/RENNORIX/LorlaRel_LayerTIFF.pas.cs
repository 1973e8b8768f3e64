/*
 * Reads the layout of a classic TIFF or BigTIFF file and its pages for a pixel layer, picks which
 * page to show, and writes another layer's pixels out as a TIFF. setUp runs the sequence.
 * checkTiff reads the header into the byte order, the BigTIFF flag and the first directory offset.
 * initPageOffsets then follows the chain of image directories, and those of a sibling .ovr file,
 * into offsetValues. isMassiveDEM ranks the pages by width into the level tables HVvk, fVvZ and
 * fVvl. While MVvx stays above one, setFileScale uses those tables to switch, through
 * setPageInternal, to the page whose relative width suits the drawing scale; setPage and
 * setupParams switch pages on request, and importPixelData copies another layer block by block
 * into a new TIFF at this layer's path.
 */
namespace LorlaRel.RENNORIX
{
  using System;
  using System.IO;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Ink;
  using System.Windows.Media;
  using System.Windows.Media.Animation;
  using System.Windows.Media.Media3D;
  using System.Windows.Shapes;
  using LorlaRel.RTL;

  #region ~Unit XE Pragmas

  #pragma warning disable 618      // do not warn on deprecated use
  #pragma warning disable 649      // do not warn on unassigned fields
  #pragma warning disable 109      // do not warn on unnecessary new modifier

  #endregion

  /// <summary>
  ///   TIFF layer.
  /// </summary>
  public partial class DRAROVEL_LayerTIFF : DRAROVEL_LayerPixel
  {
    /// <summary>
    ///   Initialize offset tables.
    /// </summary>
    /// <param name="stream">
    ///   specific TIF file stream
    /// </param>
    /// <returns>
    ///   Total pages storred in the file
    /// </returns>
    internal unsafe Int32 initPageOffsets( DRAROVEL_BaseStream stream )
    {
      #region private variables

      DRAROVEL_LayerTIFF self;
      UInt16 numberOfEntries;
      UInt32 offset;
      Int64 offset64;
      Int64 fileSize;
      Int64 tmp;
      Int32 pageIndex;
      Int64[] offsets;
      Int32 j;

      #endregion private variables

      self = this;

      numberOfEntries = 0;
      offset = 0;
      offset64 = 0;
      tmp = 0;

      // Holds the directory offsets found so far, one per page in file order. It starts with 200
      // slots and doubles when full, and offsets[0] is the first directory offset that checkTiff
      // read from the header.
      offsets = new Int64[200];
      if( bigTiff == true )
      {
        offset64 = NVvo;
        offsets[0] = offset64;
      }
      else
      {
        offset = qVvt;
        offsets[0] = (Int64)offset;
      }

      fileSize = LorlaRel.RTL.TStreamExtender.Size( stream );
      pageIndex = 1;
      // Each pass reads one image directory: first its entry count, then the next-directory offset
      // stored right after the entries, which becomes the position for the next pass.
      for( ; ; )
      {
        if( bigTiff == true )
        {
          stream.Position = offset64;
          // BigTIFF stores the entry count in 8 bytes, and only the low 16 bits are kept.
          stream.ReadInt64( ref tmp, 8 );
          numberOfEntries = (UInt16)tmp;
        }
        else
        {
          stream.Position = offset;
          stream.ReadWord( ref numberOfEntries, 2 );
        }

        if ( bigEndian )
          numberOfEntries = (UInt16)LorlaRel.RTL.__Global.Swap( numberOfEntries );

        if ( bigTiff == true )
        {
          // The next-directory offset follows the count field and the tag entries. It lies count ×
          // tag size + 8 bytes after the directory start in BigTIFF and count × tag size + 2 in
          // classic TIFF; a classic directory at 8 with 10 entries of size s has it at 8 + 10·s +
          // 2.
          stream.Position = offset64 + ( numberOfEntries * sizeof( DRAROVEL_FileTIFF_Tag64 ) + 8 );
          stream.ReadInt64( ref offset64, 8 );
        }
        else
        {
          stream.Position = (Int64)(UInt32)( offset + ( numberOfEntries * sizeof( DRAROVEL_FileTIFF_Tag ) + 2 ) );
          stream.ReadCardinal( ref offset, 4 );
        }

        if ( bigEndian )
          offset = __Global.SwapLongInt( offset );

        // The chain ends when the next offset is zero, lies beyond the file size, or repeats an
        // offset already collected; the repeat check keeps a looping chain from running forever.
        if( ( bigTiff == true && ( offset64 <= 0 || offset64 > fileSize ) ) ||
          ( bigTiff != true && ( offset <= 0 || offset > fileSize )) ||
          ( Array.IndexOf<Int64>( offsets, bigTiff == true ? offset64 : (Int64)offset, 0, pageIndex ) >= 0 ) )
        {
            // The collected offsets are appended after any already in offsetValues, so the
            // recursive call for the .ovr file adds its pages behind those of the main file.
            j = 0;
            if ( offsetValues != null )
              j = offsetValues.Length;

            Array.Resize<Int64>( ref offsetValues, pageIndex + j );
            for( int i = 0; i <= ( pageIndex - 1 ); i++ )
            {
              offsetValues[i + j] = offsets[i];
            }
            break;
        }
        else
        {
        // The buffer grows before storing once the count reaches its length; for example, the
        // 201st offset doubles it to 400 slots.
        if ( pageIndex >= offsets.Length )
          Array.Resize<Int64>( ref offsets, offsets.Length * 2 );
        offsets[pageIndex] = bigTiff == true ? offset64 : (Int64)offset;
        pageIndex++;
        }
      }

      // A sibling file named Path plus .ovr is read as extra pages only once. JVvD becomes nonzero
      // before the recursive call, so that call skips this block.
      if( ( JVvD == 0 ) &&
        ( LorlaRel.RTL.__Global.FileExists( self.Path + ".ovr" ) ) )
      {
        // JVvD holds the one-based number of the first .ovr page; with 3 pages in the main file it
        // becomes 4.
        JVvD = pageIndex + 1;

        AVvj = self.openBufferedFileStream( self.Path + ".ovr" );

        // checkTiff overwrites bigTiff with the .ovr header's value, so the main file's flag is
        // saved in bVva and restored on both branches.
        bVva = bigTiff;
        self.checkTiff( AVvj );
        if ( isValid == true )
        {
          tiffFile = stream;
          FVvM = bigTiff;
          // The recursive call returns the .ovr page count, and adding it makes the result count
          // the pages of both files.
          pageIndex += self.initPageOffsets( AVvj );
          bigTiff = bVva;
        }
        else
        {
          // An unreadable .ovr does not invalidate the main file: isValid is set back, JVvD is
          // cleared and the stream is released.
          isValid = true;
          JVvD = 0;
          bigTiff = bVva;
          AVvj.Dispose();
          AVvj = null;
        }
      }

      return pageIndex;
    }

    /// <summary>
    /// Builds the level tables from all pages and reports whether enough page widths differ. HVvk
    /// holds each page's width relative to the starting width, and fVvZ holds the matching
    /// one-based page number; both are sorted by falling width. fVvl[0] is set true. The last page
    /// is left selected, because each later page is visited through setPageInternal.
    /// </summary>
    internal Boolean isMassiveDEM()
    {
      #region private variables

      DRAROVEL_LayerTIFF self;
      Double dWidth;
      Boolean isMassive;

      #endregion private variables

      self = this;

      System.Array.Resize(ref HVvk,
              FPagesCount );
      System.Array.Resize(ref fVvZ,
                FPagesCount );
      System.Array.Resize(ref fVvl,
                FPagesCount );

      int t, l;
      int w, a, c, d;
      bool bDone;
      int l1;
      // n is the width in FBitWidth on entry, and every ratio is relative to it.
      int n = FBitWidth;
      HVvk[0] = 1;
      fVvZ[0] = 1;

      /*compute percentages*/
      //first page
      fVvl[0] = true;
      c = 0;
      d = 0;
      l1 = FPagesCount - 1;
      // Pages 2 to FPagesCount are selected in turn; with n = 1000, a page 500 wide gets ratio
      // 0.5. c and d record the size of the widest page that is wider than n.
      for ( int i = 1; i <= l1; i++ ) {
        setPageInternal( i + 1 );

        HVvk[i] = (Double)( ( Double )imageWidth / n );

        fVvZ[i] = (UInt16)( i + 1 );

        if ( imageWidth > FBitWidth )
          if ( imageWidth > c ) {
            c = imageWidth;
            d = imageLength;
          }
      }

      HVvI = HVvk[FPagesCount - 1];

      // Bubble sort by falling ratio that swaps the page numbers along. After each swap the scan
      // restarts from the first element, and the loop ends on a pass with no swap.
      do {
        bDone = true;
        t = FPagesCount - 2;
        for ( int i = 0; i <= t; i++ ) {
          if ( HVvk[i] < HVvk[i + 1] ) {
            dWidth = HVvk[i];
            HVvk[i] = HVvk[i + 1];
            HVvk[i + 1] = dWidth;
            a = fVvZ[i];
            fVvZ[i] = fVvZ[i + 1];
            fVvZ[i + 1] = (UInt16)a;
            bDone = false;
            break;
          }
        }
      }
      while ( !( bDone == true ) );


      // When some page is wider than n, the ratios are rescaled so the widest page is 1, and
      // FBitWidth and FBitHeight take its size. For example, sorted ratios 2, 1, 0.5 become 1,
      // 0.5, 0.25.
      if ( c > 0 )
      {
        dWidth = HVvk[0];
        HVvk[0] = 1;
        l = FPagesCount - 1;
        for ( int i = 1; i <= l; i++ ) {
          HVvk[i] = ( HVvk[i] / dWidth );
        }

        FBitHeight = d;
        FBitWidth = c;
      }

      // w counts distinct ratios by subtracting one for each adjacent equal pair in the sorted
      // list. The threshold uses integer halving: 4 pages with ratios 1, 1, 1, 1 give w = 1 < 2,
      // so false, while 1, 0.5, 0.25, 0.25 give w = 3, so true.
      w = FPagesCount;
      l1 = FPagesCount - 1;
      for ( int i = 1; i <= l1; i++ ) {
        if ( HVvk[i - 1] == HVvk[i] ) w--;
      }


      if ( w < FPagesCount / 2 )
        isMassive = false; //too many
      else
        isMassive = true;



      return isMassive;
    }

    /// <inheritdoc/>
    protected internal override void prepareAltitudeMapTable(
    )
    {
      // setPage raises vVsP when a multi-page native grid changes page and its Z range is reset.
      // In that case, or when the range is empty or inverted, the range is computed again before
      // the base class builds the table.
      if ( vVsP || ( FMinZ >= FMaxZ ) )
        prepareMinMaxZ( -1 );
      base.prepareAltitudeMapTable();
    }

    // Set file scale.
    //
    // fileDWidth
    //   shape bounds on out file
    // fileSWidth
    //   shape bounds on in file
    // return
    //   computed scale between file dimension and
    //   visible part of the layer
    ///  <inheritdoc/>
    protected internal override double setFileScale(
      double _dwidth,
      double _swidth
    )
    {
      #region private variables

      DRAROVEL_LayerTIFF self;
      double res;
      Int32 tmp;
      Int32 i;
      int oldPage;

      #endregion private variables

      self = this;

      // MVvx above one means the pages are used as levels; setUp leaves it that way when
      // isMassiveDEM is true. Otherwise only the JPEG path or the default scale of 1 applies.
      if ( MVvx > 1 )
      {
        oldPage = FCurrentPage;
        tmp = oldPage;
        if ( _swidth != 0 ) //if swidth = 0 then no need to change the scale
        {
          // res is the ratio of output width to source width; a value between 0 and 1 means the
          // image is drawn smaller than its source.
          res = _dwidth / _swidth;
          if ( HVvk == null )
          {
            return 1;
          }

          if ( ( res > 0 ) && ( res < 1 ) ) {
            // Walks the levels, sorted by falling ratio, and stops at the last one whose ratio is
            // still at least res; if no later ratio is smaller, i ends on the last level. For
            // example, levels 1, 0.5, 0.25 with res 0.4 give i = 1, the 0.5 level.
            for ( i = 0; i <= MVvx - 2; i++ ) {
              if ( HVvk[i + 1] < res )
                break;
            }

            // Steps back toward finer levels until one is flagged in fVvl both by its level index
            // and by its page number; i = 0 is accepted without the check.
            while ( ( !( fVvl[i] ) ) || ( !( fVvl[fVvZ[i] - 1] ) )
              ) {
              if ( i == 0 )
                break;
              i--;
            }

            tmp = fVvZ[i];
            HVvI = HVvk[i];
          }
          else {
            // For a ratio of 1 or more, or one that is not positive, the full-size page 1 is used
            // again, but only if a reduced level is active.
            if ( HVvI != 1 ) {
              HVvI = 1;
              tmp = 1;
            }
          }
        }
        else {
          tmp = oldPage;
        }

        // setPageInternal is called only on an actual change, so repeated calls at the same scale
        // keep the current page.
        if ( FCurrentPage != tmp )
          self.setPageInternal( tmp );
      }
      else if ( compressionType == DRAROVEL_CompressionType.JPEG ) //mark for JPEG treatment
      {
        // The JPEG decoders are created on first use.
        if ( decoders == null )
          self.getJPEGInfo();

        // When the source is wider than the output, the whole-number reduction factor is requested
        // from the first decoder; 1000 over 300 asks for 3. HVvI then becomes the inverse of the
        // factor the decoder returns.
        if ( _swidth > _dwidth )
        {
          AVvz = decoders[0].JpegScale( (int)LorlaRel.RTL.__Global.TruncS( _swidth / _dwidth ) );
        }
        else
          AVvz = decoders[0].JpegScale( 1 );

        HVvI = 1.0 / AVvz;
      }
      else {
        // Single-page images that are not JPEG always draw at scale 1.
        AVvz = 1;
        HVvI = AVvz;
      }

      return HVvI;
    }


    ///<inheritdoc cref="DRAROVEL_LayerPixel"/>
    protected internal override Boolean importPixelData(
      DRAROVEL_LayerPixel _layer
    )
    {
      #region private variables

      DRAROVEL_LayerTIFF self;
      int nRow;
      int nCol;
      int nBlockHeight;
      int nBlockWidth;
      int nLastBlockWidth;
      int nLastBlockHeight;
      DRAROVEL_FileTIFF outTiff;
      int[] bmp32 = null;
      float[][] grid;
      DRAROVEL_Extent block;
      double cellWidth;
      double cellHeight;
      DRAROVEL_PixelFormat format;
      int totalWork, done;

      #endregion private variables

      self = this;
      block = new DRAROVEL_Extent();

      Boolean result = false;
      if ( LorlaRel.RTL.__Global.IsStringEmpty( self.Path ) )
        return result;

      // The new file takes this layer's extent, pixel size, sub-format and coordinate system, not
      // those of _layer.
      outTiff = new DRAROVEL_FileTIFF( self.Path, FExtent, FBitWidth, FBitHeight, FSubFormat, 96, self.CS );

      // A busy event with -1, -1 marks the start, and the outer finally raises the same pair
      // again, even when the export fails.
      if ( FOnBusy != null )
        FOnBusy( this, new DRAROVEL_BusyEventArgs( -1, -1, false ) );

      try
      {
        // Blocks are at most 1024 pixels on each side, so a smaller image is a single block wide
        // or high.
        if ( FBitHeight <= 1024 )
          nLastBlockHeight = FBitHeight;
        else
          nLastBlockHeight = 1024;

        if ( FBitWidth <= 1024 )
          nLastBlockWidth = FBitWidth;
        else
          nLastBlockWidth = 1024;

        // Block counts round up: a width of 2500 gives 2 full blocks plus 1 for the 452-pixel
        // remainder, so 3 columns.
        nBlockWidth = FBitWidth / nLastBlockWidth;
        nCol = FBitWidth % nLastBlockWidth;
        if ( nCol > 0 )
        {
          nCol = 0;
          nBlockWidth++;
        }

        nBlockHeight = FBitHeight / nLastBlockHeight;
        nRow = FBitHeight % nLastBlockHeight;
        if ( nRow > 0 )
          nBlockHeight++;

        // Cell size in map units per pixel, used to turn block pixel offsets into map extents.
        cellWidth = ( FExtent.XMax - FExtent.XMin ) / FBitWidth;
        cellHeight = ( FExtent.YMax - FExtent.YMin ) / FBitHeight;

        if ( nBlockWidth == 0 )
        {
          nBlockWidth = 1;
          nLastBlockWidth = nCol;
        }

        try
        {
          totalWork = nBlockHeight * nBlockWidth;
          done = 0;

          // The Custom pixel format is copied as float values through grids; other formats go
          // through an int-per-pixel buffer.
          if ( outTiff.PixelFormat == DRAROVEL_PixelFormat.Custom ) {
            grid = new float[nLastBlockHeight][];
            for ( int i = 0; i <= ( nLastBlockHeight - 1 ); i++ )
              grid[i] = new float[nLastBlockWidth];

            // iterate over all blocks/windows
            for ( int _nRow = 0; _nRow <= ( nBlockHeight - 1 ); _nRow++ ) {
              // Blocks run downward from the top edge and rightward from the left edge. Every
              // block spans the full block size, so blocks in the last row or column reach past
              // the extent; the third column of a 2500-wide image covers pixels 2048 to 3071.
              block.YMax = FExtent.YMax - _nRow * ( nLastBlockHeight * cellHeight );
              block.YMin = block.YMax - nLastBlockHeight * cellHeight;
              for ( int _nCol = 0; _nCol <= ( nBlockWidth - 1 ); _nCol++ ) {
                block.XMin = FExtent.XMin + _nCol * ( nLastBlockWidth * cellWidth );
                block.XMax = block.XMin + nLastBlockWidth * cellWidth;

                // The grid is reset to no-data before each read, so cells that _layer leaves
                // unfilled are not carried over from the previous block.
                self.setNoDataTable( grid );
                _layer.GetGrid( block, grid );

                outTiff.WriteGrid( _nCol * nLastBlockWidth,
                                       _nRow * nLastBlockHeight,
                                       grid
                                      );
                // Progress is reported as the number of blocks finished before this one, out of
                // totalWork.
                if ( FOnBusy != null )
                  FOnBusy( this, new DRAROVEL_BusyEventArgs( done, totalWork, false ) );
                done++;
              }
            }
          }
          else {
            format = outTiff.PixelFormat;

            System.Array.Resize<int>( ref bmp32, nLastBlockWidth * nLastBlockHeight );

            // iterate over all blocks/windows
            for ( int _nRow = 0; _nRow <= ( nBlockHeight - 1 ); _nRow++ ) {
              block.YMax = FExtent.YMax - _nRow * ( nLastBlockHeight * cellHeight );
              block.YMin = block.YMax - nLastBlockHeight * cellHeight;
              for ( int _nCol = 0; _nCol <= ( nBlockWidth - 1 ); _nCol++ ) {
                block.XMin = FExtent.XMin + _nCol * ( nLastBlockWidth * cellWidth );
                block.XMax = block.XMin + nLastBlockWidth * cellWidth;

                // The buffer is cleared to transparent before each read, for the same reason as
                // the grid reset above.
                self.setBmpTransparent( bmp32 );
                _layer.GetBitmap( block, bmp32, nLastBlockWidth, nLastBlockHeight );

                outTiff.Write( _nCol * nLastBlockWidth,
                                       _nRow * nLastBlockHeight,
                                       bmp32,
                                       format,
                                       nLastBlockWidth,
                                       nLastBlockHeight
                                       );

                if ( FOnBusy != null )
                  FOnBusy( this, new DRAROVEL_BusyEventArgs( done, totalWork, false ) );
                done++;
              }
            }
          }
        }
        finally
        {
          if ( outTiff.PixelFormat == DRAROVEL_PixelFormat.Custom )
            grid = null;
          else
            bmp32 = null;
        }
      }
      finally
      {
        // The output file is disposed even when reading or writing fails.
        outTiff.Dispose();
        outTiff = null;
        if ( FOnBusy != null )
          FOnBusy( this, new DRAROVEL_BusyEventArgs( -1, -1, false ) );
      }

      return result;
    }

    // Set particular page.
    //
    // _value
    //   page number
    protected internal void setPageInternal(
      Int32 _value
    )
    {
      #region private variables

      DRAROVEL_LayerTIFF self;

      #endregion private variables

      self = this;

      // Switches page without the bounds check, RevertAll, grid-flag resets and cell-size updates
      // that setPage performs; setFileScale and isMassiveDEM use it to move between levels. The
      // projected-extent state is cleared before the page is loaded, so RecalcProjectedExtent
      // works from the new page.
      self.deleteFileSKIA();

      FProjectedExtentRotationAngle = 0;
      FProjectedExtentViewerEPSG = -1;
      FProjectedExtentEPSG = -1;
      self.setPageRaw( _value );
      FCurrentPage = _value;
      RecalcProjectedExtent();
    }

    // Check if given stream is valid Tiff.
    // If valid then set bigEndian property.
    //
    // stream
    //   stream to be checked
    protected internal void checkTiff(
       DRAROVEL_BaseStream _stream
    )
    {
      // Reads a 4-byte header, a byte-order mark and a version number, from the stream's current
      // position, so callers must place the stream at offset 0 first.
      _stream.ReadWord( ref AVvR, 2 );
      _stream.ReadWord( ref oVvP, 2 );

      if ( AVvR == 0x4949 ) //II Intel format
      {
        bigEndian = false;
        isValid = true;
      }
      else if ( AVvR == 0x4D4D ) //MM Motorola format - big endian
      {
        bigEndian = true;
        isValid = true;
        // The version word is swapped for big-endian files before it is compared.
        oVvP = (UInt16)LorlaRel.RTL.__Global.Swap( oVvP );
      }
      else
        isValid = false;

      if ( isValid == true )
      {
        // Version 42 marks classic TIFF and 43 marks BigTIFF. Any other version leaves bigTiff
        // false and isValid true here, and setUp rejects it afterwards.
        if ( oVvP == 42 ) //classic file TIFF
          bigTiff = false;
        else if ( oVvP == 43 ) //BigTIFF file
          bigTiff = true;
        else
          bigTiff = false; //invalid

        if ( bigTiff == true ) //read BigTIFF Header
        {
          _stream.ReadWord( ref RVvr, 2 ); //they should be 0x8 and 0x0
          _stream.ReadWord( ref rVvH, 2 );
          // NVvo and qVvt receive the first directory offset that initPageOffsets starts from.
          // qVvt is not byte-swapped here; setUp does that for the main file.
          _stream.ReadInt64( ref NVvo, 8 );
        }
        else
          _stream.ReadCardinal( ref qVvt, 4 );
      }
    }

    protected internal override void setUp()
    {
      #region private variables

      DRAROVEL_LayerTIFF self;

      #endregion private variables

      self = this;

      // setUp runs only once per built layer.
      if( isBuilt )
        return ;

      // A Stream supplied by the caller is copied whole into memory from position 0. Otherwise the
      // file at Path is opened, or reused if it is already open.
      if ( self.Stream != null ) {
        self.Stream.Position = 0;
        fileStream = new DRAROVEL_MemoryStream();
        LorlaRel.RTL.TStreamExtender.CopyFrom( fileStream, self.Stream, LorlaRel.RTL.TStreamExtender.Size( self.Stream ) );
        fileStream.Position = 0;
      }
      else {
        if ( fileStream == null )
          fileStream = self.openBufferedFileStream( self.Path );

        fileStream.Position = 0;
      }

      //detect if the stream is a TIFF or TIFF+
      self.checkTiff(fileStream);

      // checkTiff must run first, because it sets bigEndian, bigTiff and the first directory
      // offset that the steps below use.
      if ( isValid )
      {
        FIsGridImage = false;

        nVs1 = false;

        YVsS = false;

        hVsO = false;

        FBandsCount = 3; //assume 3 (can be modified below)

        // The classic first-directory offset is swapped here, before initPageOffsets reads from
        // it.
        if(bigEndian) //convert Offset from Intel to Motorolla
          qVvt = __Global.SwapLongInt(qVvt);


        if ( ( oVvP != 42 ) && ( oVvP != 43 ) ) //if !TIFF then
         isValid = false;
      }

      // FPagesCount includes any pages from a .ovr file, and MVvx keeps that full count for level
      // selection.
      FPagesCount = initPageOffsets( fileStream );
      MVvx = FPagesCount;

      HVvI = 1;
      FCurrentPage = 1;
      self.setPageRaw(FCurrentPage);

      if ( isValid == true) {

        /*read pyramids*/
        OVvw = true;
        // When the pages have enough distinct widths, the layer shows one page and keeps MVvx so
        // setFileScale can pick levels. Otherwise pages whose fVvl flag is false are dropped from
        // the count, and MVvx = 1 turns level switching off.
        if ( FPagesCount > 1 ) {
          if ( self.isMassiveDEM() ) {
            FPagesCount = 1;
            setPage( 1 );
          }
          else {
            int lastPage = FPagesCount - 1;
            for ( int i = 1; i <= lastPage; i++ ) {
              if ( !fVvl[i] )
                FPagesCount--;
            }
            MVvx = 1;
            setPage( 1 );
            FCurrentPage = 1;
          }
        }

        // OVvw is set only while the pages are examined above.
        OVvw = false;

        // FAge records the file time only when Path names an existing file.
        if ( __Global.SafeFileExists( self.Path ) )
          FAge = __Global.GisFileAge( self.Path );

        // Native grid images get a single-band float GRID sub-format.
        if ( self.IsNativeGridImage )
          FSubFormat = new DRAROVEL_LayerPixelSubFormat( DRAROVEL_PixelFormat.Custom, false, DRAROVEL_PixelSubFormat.GRID, DRAROVEL_CompressionType.None, 1 );
      }
    }

    protected internal override void setupParams()
    {
      #region private variables

      DRAROVEL_LayerTIFF self;

      #endregion private variables
      self = this;

      // A page from Params is applied only to multi-page layers, and only when it lies between 1
      // and FPagesCount and differs from the current page.
      if ( FPagesCount > 1 )
      {

        if ( self.Params.Pixel.Page > 0 ) {
          if ( self.Params.Pixel.Page <= FPagesCount )
            if ( self.Params.Pixel.Page != FCurrentPage )
              setPage( self.Params.Pixel.Page );
        }
      }

      base.setupParams();

      if ( isPartialTransparent )
        alphaAssociated = true;

      if ( bandsDefinition.Bands.Count == 0 ) {//extra if needed
        self.setBands();
      }
      // The forced band definition is tested again after resolving, so the override applies
      // whenever the string is non-empty at that point.
      if ( FForcedBandsDefinition == "" )
        self.resolveBandDefintion();

      if ( FForcedBandsDefinition != "" )
        self.overrideBandDefinition();
    }

    protected internal override void setPage(
      Int32 _value
    )
    {
      #region private variables

      DRAROVEL_LayerTIFF self;

      #endregion private variables

      self = this;

      // Out-of-range pages such as 0 or FPagesCount + 1 are ignored.
      if ( ( _value > FPagesCount ) || ( _value < 1 ) )
        return;

      // The guard compares the page in Params, not _value, with the current page, so setPage does
      // nothing while Params still names the current page.
      if ( self.Params.Pixel.Page != FCurrentPage ) {
        self.deleteFileSKIA();
        FBitWidth = 0;
        FBitHeight = 0;
        FProjectedExtentRotationAngle = 0;

        if ( FPagesCount != 1 )
          RevertAll();

        // For a multi-page native grid, the Z range is set to inverted extremes and vVsP is
        // raised, so prepareAltitudeMapTable computes the range again for the new page.
        if ( FIsNativeGridImage && ( FPagesCount > 1 ) ) {
          vVsP = true;
          FMaxZ = -3.4e+38f;
          FMinZ = 3.4e+38f;
        }

        nVs1 = false;
        FIsGridImage = false;
        FIsNativeGridImage = false;

        self.setPageRaw( _value );
        // Cell sizes are copied from FBitWidth and FBitHeight after setPageRaw, since both were
        // zeroed above.
        FCellWidth = FBitWidth;
        baseCellWidth = FBitWidth;
        FCellHeight = FBitHeight;
        baseCellHeight = FBitHeight;
        FCurrentPage = _value;
        RecalcProjectedExtent();
      }
    }

  }
}

//--------------------------- end of file ------------------------------------
