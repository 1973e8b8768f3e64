//=============================================================================
//   Unit         : Unit_GisLayerDTED
//   Description  : DTED layer implementation.
//=============================================================================
using System ;
using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.Drawing.Imaging ;
using System.IO ;
using System.Windows.Forms ;
using System.ComponentModel ;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  public class Unit_GisLayerDTED
  {
    public static void SelfRegisterLayer()
    {
      __Global.RegisterLayer("DK-DTED", "Digital Terrain Elevation Data", (DRAROVEL_Layer.MetaClass)DRAROVEL_LayerDTED.MetaClass.Instance, ".dt0;.dt1;.dt2", DRAROVEL_RegisteredLayerType.Grid, DRAROVEL_RegisteredFormatType.Local, 1, true);
    }
  }

  // User Header Label
  internal struct DRAROVEL_FileUHL
  {
    internal byte[] Identifier;
    internal byte TypeCode;
    /// <summary>
    /// Eight ASCII bytes that setUp splits into three degree digits, two minute digits, two second
    /// digits and a hemisphere letter.
    /// </summary>
    internal byte[] LongWCoord;
    internal byte[] LatSCoord;
    /// <summary>
    /// ASCII number in tenths of a second; setUp divides it by 10 to get the column spacing.
    /// </summary>
    internal byte[] LongInterval;
    internal byte[] LatInterval;
    internal byte[] VerticalAccuracy;
    internal byte[] SecurityCode;
    internal byte[] RefNumber;
    /// <summary>
    /// ASCII count of columns; setUp rounds it into FBitWidth. NoLatPoints becomes FBitHeight in
    /// the same way.
    /// </summary>
    internal byte[] NoLongLines;
    internal byte[] NoLatPoints;
    internal byte MultipleAccuracy;
    internal byte[] Reserved;
    /// <summary>
    /// Fills the header fields in order from the stream's current position, so it must run before
    /// the data set header is read; 80 bytes are requested in total. It returns the sum of the
    /// counts reported by each read and does not check it.
    /// </summary>
    public int Load(LorlaRel.RTL.DRAROVEL_BaseStream _stream)
    {
      Identifier = new byte[3];
      LongWCoord = new byte[8];
      LatSCoord = new byte[8];
      LongInterval = new byte[4];
      LatInterval = new byte[4];
      VerticalAccuracy = new byte[4];
      SecurityCode = new byte[3];
      RefNumber = new byte[12];
      NoLongLines = new byte[4];
      NoLatPoints = new byte[4];
      Reserved = new byte[24];
      int size = _stream.Read(Identifier, 0, 3) + _stream.ReadByte(ref TypeCode, 1) + _stream.Read(LongWCoord, 0, 8) + _stream.Read(LatSCoord, 0, 8) + _stream.Read(LongInterval, 0, 4) + _stream.Read(LatInterval, 0, 4) + _stream.Read(VerticalAccuracy, 0, 4) + _stream.Read(SecurityCode, 0, 3) + _stream.Read(RefNumber, 0, 12) + _stream.Read(NoLongLines, 0, 4) + _stream.Read(NoLatPoints, 0, 4) + _stream.ReadByte(ref MultipleAccuracy, 1) + _stream.Read(Reserved, 0, 24);
      return size;
    }
  }

  // Data Set Identification
  internal struct DRAROVEL_FileDSI
  {
    internal byte[] Identifier;
    internal byte SecurityClass;
    internal byte[] SecurityControl;
    internal byte[] SecurityHandling;
    internal byte[] Reserved1;
    internal byte[] SeriesDesignator;
    internal byte[] RefNumber;
    internal byte[] Reserved2;
    internal byte[] DataEdition;
    internal byte MergeVersion;
    internal byte[] MaintenanceDate;
    internal byte[] MergeDate;
    internal byte[] MaintenanceCode;
    internal byte[] ProducerCode;
    internal byte[] Reserved3;
    internal byte[] ProductSpec;
    internal byte SpecAmendment;
    internal byte SpecChange;
    internal byte[] SpecDate;
    internal byte[] VerticalDatum;
    /// <summary>
    /// Compared as a whole five-character string with "WGS84" and "WGS72" to pick the coordinate
    /// system.
    /// </summary>
    internal byte[] HorizontalDatum;
    internal byte[] CollectionSystem;
    internal byte[] CompilationDate;
    internal byte[] Reserved4;
    internal byte[] LatOrigin;
    internal byte[] LongOrigin;
    internal byte[] LatSW;
    internal byte[] LongSW;
    internal byte[] LatNW;
    internal byte[] LongNW;
    internal byte[] LatNE;
    internal byte[] LongNE;
    internal byte[] LatSE;
    internal byte[] LongSE;
    internal byte[] Orientation;
    internal byte[] LatInterval;
    internal byte[] LongInterval;
    internal byte[] NoLatLines;
    internal byte[] NoLongLines;
    internal byte[] PartialCell;
    internal byte[] Reserved5;
    internal byte[] Reserved6;
    internal byte[] Reserved7;
    /// <summary>
    /// Reads the data set header straight after the user header; 648 bytes are requested. Of these
    /// fields, only Identifier and HorizontalDatum are used by setUp. The result is the sum of the
    /// per-read counts.
    /// </summary>
    public int Load(LorlaRel.RTL.DRAROVEL_BaseStream _stream)
    {
      Identifier = new byte[3];
      SecurityControl = new byte[2];
      SecurityHandling = new byte[27];
      Reserved1 = new byte[26];
      SeriesDesignator = new byte[5];
      RefNumber = new byte[15];
      Reserved2 = new byte[8];
      DataEdition = new byte[2];
      MaintenanceDate = new byte[4];
      MergeDate = new byte[4];
      MaintenanceCode = new byte[4];
      ProducerCode = new byte[8];
      Reserved3 = new byte[16];
      ProductSpec = new byte[9];
      SpecDate = new byte[4];
      VerticalDatum = new byte[3];
      HorizontalDatum = new byte[5];
      CollectionSystem = new byte[10];
      CompilationDate = new byte[4];
      Reserved4 = new byte[22];
      LatOrigin = new byte[9];
      LongOrigin = new byte[10];
      LatSW = new byte[7];
      LongSW = new byte[8];
      LatNW = new byte[7];
      LongNW = new byte[8];
      LatNE = new byte[7];
      LongNE = new byte[8];
      LatSE = new byte[7];
      LongSE = new byte[8];
      Orientation = new byte[9];
      LatInterval = new byte[4];
      LongInterval = new byte[4];
      NoLatLines = new byte[4];
      NoLongLines = new byte[4];
      PartialCell = new byte[2];
      Reserved5 = new byte[101];
      Reserved6 = new byte[100];
      Reserved7 = new byte[156];
      int size = _stream.Read(Identifier, 0, 3) + _stream.ReadByte(ref SecurityClass, 1) + _stream.Read(SecurityControl, 0, 2) + _stream.Read(SecurityHandling, 0, 27) + _stream.Read(Reserved1, 0, 26) + _stream.Read(SeriesDesignator, 0, 5) + _stream.Read(RefNumber, 0, 15) + _stream.Read(Reserved2, 0, 8) + _stream.Read(DataEdition, 0, 2) + _stream.ReadByte(ref MergeVersion, 1) + _stream.Read(MaintenanceDate, 0, 4) + _stream.Read(MergeDate, 0, 4) + _stream.Read(MaintenanceCode, 0, 4) + _stream.Read(ProducerCode, 0, 8) + _stream.Read(Reserved3, 0, 16) + _stream.Read(ProductSpec, 0, 9) + _stream.ReadByte(ref SpecAmendment, 1) + _stream.ReadByte(ref SpecChange, 1) + _stream.Read(SpecDate, 0, 4) + _stream.Read(VerticalDatum, 0, 3) + _stream.Read(HorizontalDatum, 0, 5) + _stream.Read(CollectionSystem, 0, 10) + _stream.Read(CompilationDate, 0, 4) + _stream.Read(Reserved4, 0, 22) + _stream.Read(LatOrigin, 0, 9) + _stream.Read(LongOrigin, 0, 10) + _stream.Read(LatSW, 0, 7) + _stream.Read(LongSW, 0, 8) + _stream.Read(LatNW, 0, 7) + _stream.Read(LongNW, 0, 8) + _stream.Read(LatNE, 0, 7) + _stream.Read(LongNE, 0, 8) + _stream.Read(LatSE, 0, 7) + _stream.Read(LongSE, 0, 8) + _stream.Read(Orientation, 0, 9) + _stream.Read(LatInterval, 0, 4) + _stream.Read(LongInterval, 0, 4) + _stream.Read(NoLatLines, 0, 4) + _stream.Read(NoLongLines, 0, 4) + _stream.Read(PartialCell, 0, 2) + _stream.Read(Reserved5, 0, 101) + _stream.Read(Reserved6, 0, 100) + _stream.Read(Reserved7, 0, 156);
      return size;
    }
  }

  /// <summary>
  ///   Class implementing DTED layer.
  /// </summary>
  public class DRAROVEL_LayerDTED : DRAROVEL_LayerPixel
  {
    /// <summary>
    /// Byte length of one column record: 8 leading bytes, 2 bytes per elevation, 4 trailing bytes.
    /// For example, with FBitHeight 1201 it is 8 + 2402 + 4 = 2414.
    /// </summary>
    internal int NCountX;
    /// <summary>
    /// One sampled row of elevations for row uLine, sized to FBitWidth. prepareMinMaxZ grows it to
    /// hold a whole column and then shrinks it back.
    /// </summary>
    internal short[] viewX;
    internal short[] viewXRaw;
    internal double locZoom;
    /// <summary>
    /// Zoom accepted by setFileScale. locZoom is the zoom the cached data was built for, and a
    /// cache is used only while the two are equal.
    /// </summary>
    internal double viewZoom;
    internal System.Drawing.Rectangle viewRect;
    /// <summary>
    /// Elevations, not colours, for the whole viewRect area, stored row by row. getLine maps them
    /// through the colour ramp, and getNativeLine returns them directly.
    /// </summary>
    internal short[] viewColorsX;
    /// <summary>
    /// Source row currently held in viewX. The value -1 means none, so the first line request
    /// always reads the file.
    /// </summary>
    internal int uLine;

    /// <summary>
    /// Runs every sample of the first _length entries of viewX through SwapSmallint, so only the
    /// entries actually filled by a read are converted.
    /// </summary>
    protected internal void convertLineToLE(int _length)
    {
      for (int i = 0; i < _length; i++)
      {
        viewX[i] = __Global.SwapSmallint(viewX[i]);
      }
    }

    protected internal override void setUp()
    {
      DRAROVEL_Extent ext;
      DRAROVEL_FileUHL head1 = default(DRAROVEL_FileUHL);
      DRAROVEL_FileDSI head2 = default(DRAROVEL_FileDSI);
      int sign;
      double posit, minutes, seconds;
      byte[] sub3 = new byte[3];
      double spaceX, spaceY;

      // -32767 is the no-data marker. prepareMinMaxZ skips it, since it ignores anything at or
      // below -32500.
      Params.Pixel.GridNoValue = -32767d;
      FNoDataValue = (float)Params.Pixel.GridNoValue;
      ext = __Global.GisExtent(0d, 0d, 0d, 0d);
      try
      {
        scaleX = 0d;
        scaleY = 0d;
        Extent = ext;
        realBitCount = 24;
        colorsNo = 0u;
        viewZoom = 1d;
        locZoom = 1d;
        // The two headers are read back to back from the start of the file, so the user header has
        // to be loaded first. Later reads all use absolute seeks.
        fileStream = openBufferedFileStream(Path);
        head1.Load(fileStream);
        // Any exception raised inside this try block, whether from a failed check or from a read,
        // is replaced by a file-read EGIS_Exception that carries Path.
        if (LorlaRel.RTL.__Global.ConvertAnsiString(head1.Identifier) != "UHL")
        {
          LorlaRel.RTL.__Global.Abort();
        }
        head2.Load(fileStream);
        if (LorlaRel.RTL.__Global.ConvertAnsiString(head2.Identifier) != "DSI")
        {
          LorlaRel.RTL.__Global.Abort();
        }
        FBitWidth = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.ConvertAnsiString(head1.NoLongLines)));
        FBitHeight = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.ConvertAnsiString(head1.NoLatPoints)));
        FAntialias = true;
        // The column record length must be set before any data read, because every file offset
        // used later steps by NCountX.
        NCountX = 8 + FBitHeight * 2 + 4;
        // 24 bits per pixel, so this equals FBitWidth * 3 bytes, the same as intLineWidth.
        realLineWidth = (FBitWidth * realBitCount + 7) / 8;
        intLineWidth = FBitWidth * 3;
        System.Array.Resize<short>(ref viewX, FBitWidth);
        // Forces the next getLine or getNativeLine call to read its row from the file.
        uLine = -1;

        // longitude of origin DDDMMSSH
        for (int k = 0; k < 3; k++)
        {
          sub3[k] = head1.LongWCoord[k];
        }
        // The three degree digits are parsed first. After that, the same buffer is reused with its
        // first byte overwritten by a fixed value and the next two bytes replaced by the minute
        // digits, then by the second digits.
        posit = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.ConvertAnsiString(sub3));
        sub3[0] = 48;
        for (int k = 0; k < 2; k++)
        {
          sub3[k + 1] = head1.LongWCoord[k + 3];
        }
        minutes = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.ConvertAnsiString(sub3));
        for (int k = 0; k < 2; k++)
        {
          sub3[k + 1] = head1.LongWCoord[k + 5];
        }
        seconds = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.ConvertAnsiString(sub3));
        // Only a trailing 'W' makes the longitude negative. Any other letter is treated as east.
        if (head1.LongWCoord[7] == 87) // 'W'
        {
          sign = -1;
        }
        else
        {
          sign = 1;
        }
        ext.XMin = __Global.GisEncodeLongitude(posit, minutes, seconds, sign);

        // latitude of origin DDDMMSSH
        for (int k = 0; k < 3; k++)
        {
          sub3[k] = head1.LatSCoord[k];
        }
        posit = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.ConvertAnsiString(sub3));
        sub3[0] = 48;
        for (int k = 0; k < 2; k++)
        {
          sub3[k + 1] = head1.LatSCoord[k + 3];
        }
        minutes = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.ConvertAnsiString(sub3));
        for (int k = 0; k < 2; k++)
        {
          sub3[k + 1] = head1.LatSCoord[k + 5];
        }
        seconds = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.ConvertAnsiString(sub3));
        // Only a trailing 'S' makes the latitude negative.
        if (head1.LatSCoord[7] == 83) // 'S'
        {
          sign = -1;
        }
        else
        {
          sign = 1;
        }
        ext.YMin = __Global.GisEncodeLatitude(posit, minutes, seconds, sign);

        // Intervals are stored in tenths of a second. For example, "0030" gives 3 seconds, so 1201
        // columns span 3603 seconds, about 1.0008 degrees.
        seconds = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.ConvertAnsiString(head1.LongInterval)) / 10d;
        spaceX = __Global.GisEncodeLongitude(0d, 0d, seconds);
        seconds = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.ConvertAnsiString(head1.LatInterval)) / 10d;
        spaceY = __Global.GisEncodeLatitude(0d, 0d, seconds);
        scaleX = spaceX;
        // A negative Y scale means rows run downward on screen. YMax = YMin - height * scaleY
        // therefore lies above YMin by height * spaceY.
        scaleY = -spaceY;
        ext.XMax = ext.XMin + FBitWidth * scaleX;
        ext.YMax = ext.YMin - FBitHeight * scaleY;
        // The encoded coordinates are passed through RadToDeg, so the stored extent is in degrees.
        ext.XMin = LorlaRel.RTL.__Global.RadToDeg(ext.XMin);
        ext.YMin = LorlaRel.RTL.__Global.RadToDeg(ext.YMin);
        ext.XMax = LorlaRel.RTL.__Global.RadToDeg(ext.XMax);
        ext.YMax = LorlaRel.RTL.__Global.RadToDeg(ext.YMax);
        Extent = ext;
        // If the datum is neither WGS84 nor WGS72, CS keeps whatever value it already had.
        if (LorlaRel.RTL.__Global.ConvertAnsiString(head2.HorizontalDatum) == "WGS84")
        {
          CS = __Global.CSGeographicCoordinateSystemList().ByEPSG(4326);
        }
        else if (LorlaRel.RTL.__Global.ConvertAnsiString(head2.HorizontalDatum) == "WGS72")
        {
          CS = __Global.CSGeographicCoordinateSystemList().ByEPSG(4322);
        }
        // Equal bounds mean no range has been found yet. The bounds are seeded inverted so the
        // first valid sample sets both, and then every column is scanned.
        if (FMaxZ == FMinZ)
        {
          FMaxZ = -32766f;
          FMinZ = 32767f;
          prepareMinMaxZ(1d);
        }
        Extent3D = __Global.GisExtent3D(Extent.XMin, Extent.YMin, FMinZ, Extent.XMax, Extent.YMax, FMaxZ);
        // The base setup runs only after Extent, Extent3D and the scales are final.
        base.setUp();
        if (__Global.SafeFileExists(Path))
        {
          FAge = __Global.GisFileAge(Path);
        }
        FFileInfo = LorlaRel.RTL.__Global.Format("DTED - Digital Terrain Elevation Data %d x %d, 2 byte integers", new object[]{FBitWidth, FBitHeight});
      }
      catch (System.Exception)
      {
        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0);
      }
    }

    /// <summary>
    /// Turns the ratio of drawn width to source width into a zoom clamped to the range (0, 1]; a
    /// zero source width or a zero ratio gives 1. viewZoom changes only when the new scale differs
    /// by more than half a pixel of the full width. For example, with 1201 columns the threshold is
    /// about 0.000416. Smaller changes return the held zoom, so the caches keyed on locZoom stay
    /// valid.
    /// </summary>
    protected internal override double setFileScale(double _dwidth, double _swidth)
    {
      double scale;
      if (_swidth != 0d)
      {
        scale = _dwidth / _swidth;
      }
      else
      {
        scale = 1d;
      }
      if (scale > 1d || scale == 0d)
      {
        scale = 1d;
      }
      if (LorlaRel.RTL.__Global.Abs(viewZoom - scale) > 1d / (2 * FBitWidth))
      {
        viewZoom = scale;
      }
      else
      {
        scale = viewZoom;
      }
      return scale;
    }

    /// <summary>
    /// Builds viewColorsX for the requested area. It reads every column record in one pass and then
    /// picks the sample for each area cell. If the cached rectangle already covers the request at
    /// the same zoom, nothing is read again.
    /// </summary>
    protected internal override void setFileView(System.Drawing.Rectangle _viewRect)
    {
      if (viewRect.Top <= _viewRect.Top &&
          viewRect.Bottom >= _viewRect.Bottom &&
          viewRect.Left <= _viewRect.Left &&
          viewRect.Right >= _viewRect.Right &&
          locZoom == viewZoom)
      {
        return;
      }
      int viewTop = _viewRect.Top;
      // Adds two extra rows below the requested bottom and clamps the result to the last row of
      // the zoomed height. At zoom 1, fullHeight equals FBitHeight.
      int viewBottom = viewTop + _viewRect.Bottom - _viewRect.Top + 2;
      int fullHeight = (int)LorlaRel.RTL.__Global.RoundS((FBitHeight + viewZoom - 1d) / viewZoom);
      if (viewBottom >= fullHeight)
      {
        viewBottom = fullHeight - 1;
      }
      viewRect = LorlaRel.RTL.__Global.Rect(_viewRect.Left, viewTop, _viewRect.Right, viewBottom);

      int oriX = (int)LorlaRel.RTL.__Global.RoundS(_viewRect.Left / viewZoom);
      // The raw buffer is allocated at NCountX shorts per column. Only FBitWidth * colStep shorts,
      // which is NCountX bytes per column, are filled below.
      int rawSize = NCountX * FBitWidth;
      System.Array.Resize<short>(ref viewXRaw, rawSize);
      int areaWidth = viewRect.Right - viewRect.Left + 1;
      int areaHeight = viewRect.Bottom - viewRect.Top + 1;
      System.Array.Resize<short>(ref viewColorsX, areaWidth * areaHeight);

      // values per column record
      int colStep = NCountX / 2;
      fileStream.Seek(3436L, System.IO.SeekOrigin.Begin);
      for (int ix = 0; ix < FBitWidth * colStep; ix++)
      {
        fileStream.ReadSmallInt(ref viewXRaw[ix], 2);
      }

      // Read required data
      for (int iy = 0; iy < areaHeight; iy++)
      {
        int idxY = iy * areaWidth;
        // Screen rows are flipped against the file order, so view row 0 maps to the last sample of
        // the column. For example, with FBitHeight 1201, zoom 1 and oriX 0, this gives index 1200.
        int jyR = (int)(FBitHeight - LorlaRel.RTL.__Global.RoundS((viewTop + iy) / viewZoom) - 1L + colStep * oriX);
        if (jyR < 0)
        {
          jyR = 0;
        }
        for (int ix = 0; ix < areaWidth; ix++)
        {
          // Each screen column advances by whole column records. Indexes at or beyond rawSize
          // leave their cells at the values they already held.
          int jxR = (int)(jyR + LorlaRel.RTL.__Global.RoundS(ix / viewZoom) * colStep);
          if (jxR < rawSize) // limit to view/size
          {
            viewColorsX[ix + idxY] = __Global.SwapSmallint(viewXRaw[jxR]);
          }
        }
      }

      // Release extra buffer
      System.Array.Resize<short>(ref viewXRaw, 0);
      locZoom = viewZoom;
    }

    /// <summary>
    /// Fills one screen line as BGR triples taken from the colour ramp. It uses the cached area
    /// when that cache matches the current zoom. Otherwise it reads one sampled row from the file
    /// into viewX, reusing that row while uLine and the zoom are unchanged. It always returns
    /// _bytes.
    /// </summary>
    protected internal override int getLine(byte[] _buffer, int _offset, int _linenr, int _start, int _bytes)
    {
      int result = _bytes;
      DRAROVEL_Color cl;
      try
      {
        int count = _bytes / 3;
        int start = _start / 3;
        int colorsCount = viewColorsX != null ? viewColorsX.Length : 0;
        int y;
        int pos;
        if (colorsCount > 0 && viewZoom == locZoom)
        {
          y = _linenr;
          if (y > viewRect.Bottom)
          {
            y = viewRect.Bottom;
          }
          // Converts the screen column and clamped row into an index within the row-major area. y
          // is only clamped at the bottom.
          start = start - viewRect.Left + (y - viewRect.Top) * (viewRect.Right - viewRect.Left + 1);
          pos = 0;
          // The loop covers pixels up to count - 2, and the final pixel is written separately
          // below, so every one of the count pixels is filled.
          for (int i = 0; i <= count - 2; i++)
          {
            cl = GetColorRamp(viewColorsX[start + i]);
            _buffer[_offset + pos] = cl.B;
            _buffer[_offset + pos + 1] = cl.G;
            _buffer[_offset + pos + 2] = cl.R;
            pos += 3;
          }
          cl = GetColorRamp(viewColorsX[start + count - 1]);
          _buffer[_offset + pos] = cl.B;
          _buffer[_offset + pos + 1] = cl.G;
          _buffer[_offset + pos + 2] = cl.R;
        }
        else
        {
          // Maps the screen line to a file row counted from the end of each column. Negative
          // results are clamped to row 0.
          y = (int)(FBitHeight - LorlaRel.RTL.__Global.RoundS(_linenr / viewZoom) - 1L);
          if (y < 0)
          {
            y = 0;
          }
          if (uLine != y || locZoom != viewZoom)
          {
            // The accumulator starts at half a step and takes a sample each time it reaches 1. At
            // zoom 1 every column is read. At zoom 0.5, columns 1, 3, 5 and so on are read, which
            // fills about half of viewX.
            double pp = viewZoom / 2d;
            // Offset of row y in column 0. filePos then advances by one record length per column,
            // and each sample needs its own seek.
            long filePos = y * 2L + 3428L + 8L;
            int jj = 0;
            for (int i = 0; i < FBitWidth; i++)
            {
              pp += viewZoom;
              if (pp >= 1d)
              {
                fileStream.Seek(filePos, System.IO.SeekOrigin.Begin);
                fileStream.ReadSmallInt(ref viewX[jj], 2);
                pp--;
                jj++;
              }
              filePos += NCountX; // go to next
            }
            uLine = y;
            locZoom = viewZoom;
            convertLineToLE(jj);
          }
          pos = 0;
          for (int i = start; i <= start + count - 2; i++)
          {
            cl = GetColorRamp(viewX[i]);
            _buffer[_offset + pos] = cl.B;
            _buffer[_offset + pos + 1] = cl.G;
            _buffer[_offset + pos + 2] = cl.R;
            pos += 3;
          }
          cl = GetColorRamp(viewX[start + count - 1]);
          _buffer[_offset + pos] = cl.B;
          _buffer[_offset + pos + 1] = cl.G;
          _buffer[_offset + pos + 2] = cl.R;
        }
      }
      catch (System.Exception)
      {
        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0);
      }
      return result;
    }

    /// <summary>
    /// Returns raw elevations as floats rather than colours, using the same two sources as getLine.
    /// It returns _count even when the cached path has clamped or skipped the copy.
    /// </summary>
    protected internal override int getNativeLine(float[] _buffer, int _linenr, int _startIdx, int _count)
    {
      int result = _count;
      try
      {
        int startIdx = _startIdx;
        int len = _count;
        int colorsCount = viewColorsX != null ? viewColorsX.Length : 0;
        int y;
        if (colorsCount > 0 && viewZoom == locZoom)
        {
          y = _linenr;
          if (y > viewRect.Bottom)
          {
            y = viewRect.Bottom;
          }
          // Shifts the range left so that it ends at viewRect.Right. If that would start before 0,
          // the length is shortened instead, and nothing is copied once it reaches 0.
          if (startIdx + _count > viewRect.Right)
          {
            startIdx = viewRect.Right - len;
            if (startIdx < 0)
            {
              len += startIdx;
              startIdx = 0;
              if (len <= 0)
              {
                return result;
              }
            }
          }
          int start = startIdx - viewRect.Left + (y - viewRect.Top) * (viewRect.Right - viewRect.Left + 1);
          if (start < 0)
          {
            start = 0;
          }
          for (int i = 0; i < len; i++)
          {
            _buffer[i] = viewColorsX[i + start];
          }
        }
        else
        {
          y = (int)(FBitHeight - LorlaRel.RTL.__Global.RoundS(_linenr / viewZoom) - 1L);
          if (y < 0)
          {
            y = 0;
          }
          if (uLine != y || locZoom != viewZoom)
          {
            double pp = viewZoom / 2d;
            long filePos = y * 2L + 3428L + 8L;
            int jj = 0;
            for (int i = 0; i < FBitWidth; i++)
            {
              pp += viewZoom;
              if (pp >= 1d)
              {
                fileStream.Seek(filePos, System.IO.SeekOrigin.Begin);
                fileStream.ReadSmallInt(ref viewX[jj], 2);
                pp--;
                jj++;
              }
              filePos += NCountX; // go to next
            }
            uLine = y;
            locZoom = viewZoom;
            convertLineToLE(jj);
          }
          // Copies from the unclamped _startIdx in viewX, whose entries follow the zoom sampling
          // of the row.
          for (int i = 0; i < _count; i++)
          {
            _buffer[i] = viewX[i + _startIdx];
          }
        }
      }
      catch (System.Exception)
      {
        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0);
      }
      return result;
    }

    /// <summary>
    /// Scans sampled whole columns to widen FMinZ and FMaxZ. With a _zoom in (0, 1], the number of
    /// columns is round(width * zoom), at least 1. Otherwise it is the width, capped at 200. For
    /// example, 1201 columns with the default sample about 200.
    /// </summary>
    protected internal override void prepareMinMaxZ(double _zoom = -1d)
    {
      if (FBitHeight > FBitWidth)
      {
        // A whole column needs FBitHeight entries, so viewX is grown temporarily and shrunk back
        // at the end.
        System.Array.Resize<short>(ref viewX, FBitHeight);
      }
      double zoomX;
      if (_zoom > 0d && _zoom <= 1d)
      {
        zoomX = LorlaRel.RTL.__Global.RoundS(FBitWidth * _zoom);
        if (zoomX == 0d)
        {
          zoomX = 1d;
        }
      }
      else if (200 > FBitWidth)
      {
        zoomX = FBitWidth;
      }
      else
      {
        zoomX = 200d;
      }
      double zoom = zoomX / FBitWidth;
      double x1 = zoom / 2d;
      for (int i = 0; i < FBitWidth; i++)
      {
        x1 += zoom;
        if (x1 >= 1d)
        {
          x1--;
          // Column i's elevations are contiguous from this offset, so one seek reads all
          // FBitHeight values in order.
          fileStream.Seek((long)i * NCountX + 3428L + 8L, System.IO.SeekOrigin.Begin);
          for (int j = 0; j < FBitHeight; j++)
          {
            fileStream.ReadSmallInt(ref viewX[j], 2);
          }
          convertLineToLE(FBitHeight);
          for (int j = 0; j < FBitHeight; j++)
          {
            // Values at or below -32500, which include the -32767 no-data marker, are left out of
            // the range.
            if (viewX[j] > -32500)
            {
              if (viewX[j] < FMinZ)
              {
                FMinZ = viewX[j];
              }
              if (viewX[j] > FMaxZ)
              {
                FMaxZ = viewX[j];
              }
            }
          }
        }
      }
      if (FBitHeight > FBitWidth)
      {
        System.Array.Resize<short>(ref viewX, FBitWidth);
      }
    }

    protected internal override void doDestroy()
    {
      base.doDestroy();
    }

    public DRAROVEL_LayerDTED()
    {
      // Marks the layer as a native single-band grid, so its pixels come from elevations through
      // getNativeLine.
      FSubType |= 1; // grid image
      FIsGridImage = true;
      FIsNativeGridImage = true;
      FBandsCount = 1;
    }
    public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return DRAROVEL_LayerDTED.MetaClass.Instance;
    }

    /// <summary>
    ///   Metaclass for DRAROVEL_LayerDTED.
    /// </summary>
    public class MetaClass : DRAROVEL_LayerPixel.MetaClass
    {
      /// <summary>
      ///   Metaclass instance.
      /// </summary>
      public static readonly DRAROVEL_LayerDTED.MetaClass Instance;
      protected internal MetaClass()
      {
      }
      /// <summary>
      /// Creates the single shared metaclass instance that SelfRegisterLayer passes when
      /// registering the .dt0, .dt1 and .dt2 extensions.
      /// </summary>
      static MetaClass()
      {
        Instance = new DRAROVEL_LayerDTED.MetaClass();
      }
      public override System.Type ActualType()
      {
        return typeof(DRAROVEL_LayerDTED);
      }
      public override object @new()
      {
        return new DRAROVEL_LayerDTED();
      }
    }
  }
}
