/*
 * Exposes one boundary rectangle or sublayer of a CADRG decoder, owned by a parent layer, as a
 * 24-bit pixel layer. setUp runs after pParent and iBoundary are set. It takes size, extent and
 * pixel intervals from either the sublayer list or the boundary record; in the record case it also
 * parses the scale text into a map entry registered with the decoder's map series. getLine and
 * getDBLine pre-fill a requested line with the transparent color and copy rows from each
 * 1536-pixel frame covering it. getBitmapData clips a requested extent to the cells it touches and
 * renders them, directly or through a buffer enlarged by ctn.
 */
using System;
using LorlaRel.RTL;


namespace LorlaRel.RENNORIX
{
  internal class T_LayerCADRG_Child : DRAROVEL_LayerPixel
  {

    /// <summary>
    /// Decoder shared with the parent; assigned in setUp and read by the line methods.
    /// </summary>
    internal DRAROVEL_FileCADRGDecoder CADRG;
    internal DRAROVEL_LayerCADRG pParent;

    /// <summary>
    /// Index of the boundary rectangle or sublayer this child shows; it selects the entry in
    /// BDSubLayersList or BoundaryRectangleRecords and filters frame index records.
    /// </summary>
    internal int iBoundary;
    /// <summary>
    /// Map entry this child draws from: the sublayer's map in the sublayer scheme, or the entry
    /// returned by AddUniqueMap after scale parsing.
    /// </summary>
    internal DRAROVEL_FileCADRG_Map MapCadrg;

    /// <summary>
    /// Set to 0.5 / dScale only when a nonzero scale was parsed; otherwise it keeps its earlier
    /// value.
    /// </summary>
    internal double dMinScale;

    /// <summary>
    /// Scale denominator parsed from the record's scale text, e.g. 250000 for "1:250K"; 0 when
    /// parsing fails.
    /// </summary>
    internal int dScale;

    #region protected

    /// <inheritdoc/>
    protected internal override void setUp()
    {
      // The decoder comes from the parent here, so pParent must be assigned before setUp; the
      // transparent color is built with alpha 0.
      CADRG = pParent.CADRG;
      this.internalTransparentColor = DRAROVEL_Color.FromARGB(0,
                        CADRG.TransparentRed,
                        CADRG.TransparentGreen,
                        CADRG.TransparentBlue);


      // A sublayer list on the decoder selects the sublayer scheme; without it the boundary
      // rectangle records are read.
      if (CADRG.BDSubLayersList != null)
      {
        // new scheme

        FBitHeight = (int)(1536 *
                 (CADRG.BDSubLayersList[iBoundary] as DRAROVEL_FileCADRG_Sublayer).NumberOfFramesNS);
        // Each frame spans 1536 pixels per side, so 3 frames east-west give 4608 columns; both
        // counts are replaced below from the extent whenever the intervals are nonzero.
        FBitWidth = (int)(1536 *
                 (CADRG.BDSubLayersList[iBoundary] as DRAROVEL_FileCADRG_Sublayer).NumberOfFramesEW);
        // Pixels take 3 bytes, in the blue, green, red order getLine writes, so a line of 4608
        // columns is 13824 bytes.
        this.realBitCount = 24;
        this.realLineWidth = 3 * this.FBitWidth;
        this.intLineWidth = this.realLineWidth;
        MapCadrg = (CADRG.BDSubLayersList[iBoundary] as DRAROVEL_FileCADRG_Sublayer).MapCADRG;


        this.FExtent.XMin = (CADRG.BDSubLayersList[iBoundary] as DRAROVEL_FileCADRG_Sublayer).SWLowerLeftLongitude;
        this.FExtent.XMax = (CADRG.BDSubLayersList[iBoundary] as DRAROVEL_FileCADRG_Sublayer).NEUpperRightLongitude;
        this.FExtent.YMax = (CADRG.BDSubLayersList[iBoundary] as DRAROVEL_FileCADRG_Sublayer).NEUpperRightLatitude;
        this.FExtent.YMin = (CADRG.BDSubLayersList[iBoundary] as DRAROVEL_FileCADRG_Sublayer).SWLowerLeftLatitude;
        this.scaleX = (CADRG.BDSubLayersList[iBoundary] as DRAROVEL_FileCADRG_Sublayer).LongitudeHorizontalInterval;
        // The vertical interval is negated because rows run from north to south; the height
        // calculation below negates again to get a positive row count.
        this.scaleY = -(CADRG.BDSubLayersList[iBoundary] as DRAROVEL_FileCADRG_Sublayer).LatitudeVerticalInterval;
      }
      else
      {
        FBitHeight = (int)(1536 *
                       pParent.CADRG.BoundaryRectangleRecords[iBoundary].NumberOfFramesNS);
        FBitWidth = (int)(1536 *
                       pParent.CADRG.BoundaryRectangleRecords[iBoundary].NumberOfFramesEW);
        this.realBitCount = 24;
        this.realLineWidth = 3 * this.FBitWidth;
        this.intLineWidth = this.realLineWidth;


        this.FExtent.XMin = pParent.CADRG.BoundaryRectangleRecords[iBoundary].SWLowerLeftLongitude;
        this.FExtent.XMax = pParent.CADRG.BoundaryRectangleRecords[iBoundary].NEUpperRightLongitude;
        this.FExtent.YMax = pParent.CADRG.BoundaryRectangleRecords[iBoundary].NEUpperRightLatitude;
        this.FExtent.YMin = pParent.CADRG.BoundaryRectangleRecords[iBoundary].SWLowerLeftLatitude;

        {
          // The raw scale field is converted from ANSI and trimmed, then cut at the first NUL or
          // space so padding does not reach the parser.
          string s1 = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.ConvertAnsiString(pParent.CADRG.BoundaryRectangleRecords[iBoundary].ScaleOrResolution));
          int IzStr = LorlaRel.RTL.__Global.StringLast(s1);
          for (int i = 0; i <= IzStr; i++)
          {
            if (s1[i] == 0 || s1[i] == ' ')
            {
              LorlaRel.RTL.__Global.SetLengthStr(ref s1, i);
              break;
            }

          }

          // Uppercasing lets the suffix test below match a lower-case "k" or "m" too.
          System.Text.StringBuilder s = new System.Text.StringBuilder(LorlaRel.RTL.__Global.UpperCase(LorlaRel.RTL.__Global.Trim(s1)));
          System.Text.StringBuilder s0 = new System.Text.StringBuilder();
          DRAROVEL_FileCADRG_Map map;
          try
          {
            int IzCurs = s.Length-1;

            map = new DRAROVEL_FileCADRG_Map();
            // A colon at index 1 marks a CADRG scale such as "1:250K"; digits from index 2 up to the
            // last character are kept and the suffix letter expands to zeros, so "250K" becomes
            // 250000.
            if (s.Length > 1 && s[1] == ':')
            {
              IzStr = IzCurs-1;
              for (int i=2; i<=IzStr; i++)
                s0.Append(s[i]);
              // The last character is never copied; only an M or K suffix adds zeros in its place.
              if (s[IzCurs] =='M')
                s0.Append("000000");
              else
                if (s[IzCurs] =='K')
                  s0.Append("000");
              // The colon form is tagged as product "CADRG" with id 0.
              map.ProductNameId = 0;
              map.ProductName = "CADRG";
            }
            else
            {
              // Without a colon, digits up to the second-to-last character are collected; the
              // first non-digit replaces them with the fixed string "33333" and stops. The entry
              // is tagged as product "CIB" with id 1.
              IzStr = IzCurs-1;
              for (int i = 0; i <= IzStr; i++)
              {
                if (s[i] >= '0' && s[i] <= '9')
                  s0.Append(s[i]);
                else
                {
                  {
                    object obj = s0;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    s0 = new System.Text.StringBuilder("33333");
                  }
                  break;
                }
              }
              map.ProductNameId = 1;
              map.ProductName = "CIB";
            }

            try
            {
              // The collected text is parsed as a float and truncated; an empty or malformed
              // string lands in the catch and leaves the scale at 0.
              dScale = (int)LorlaRel.RTL.__Global.TruncS(LorlaRel.RTL.__Global.DotStrToFloat(s0.ToString()));
            }
            catch (Exception)
            {
              dScale = 0;
            }

          }
          finally
          {
            {
              // Both builders are released whether or not parsing succeeded.
              object obj = s0;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
              obj = s;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }

          // The guard avoids dividing by zero; a scale of 250000 gives a minimum scale of
          // 0.000002.
          if (dScale != 0)
          {
            dMinScale = 0.5 / dScale;
          }
          map.Scale = dScale;
          map.SeriesCode = "  ";
          map.SeriesCodeId = 0;
          // The child keeps whichever entry AddUniqueMap returns and frees its own map when a
          // different one comes back, so only the registered entry stays in use.
          DRAROVEL_FileCADRG_Map localMap = CADRG.MapSeriesCadrg.AddUniqueMap(map);
          localMap.Enabled = true;
          MapCadrg = localMap;
          if ((object)localMap != (object)map)
          {
            object mapObj = map;
            LorlaRel.RTL.__Global.FreeObject(ref mapObj);
          }
         }

        this.scaleX = pParent.CADRG.BoundaryRectangleRecords[iBoundary].LongitudeHorizontalInterval;
        this.scaleY = -pParent.CADRG.BoundaryRectangleRecords[iBoundary].LatitudeVerticalInterval;
      }
      // When intervals are known, pixel counts are recomputed from extent and interval, overriding
      // the frame-based values; e.g. 2 degrees at 0.001 per pixel gives 2000 columns.
      if (scaleX != 0)
        this.FBitWidth = (int)LorlaRel.RTL.__Global.RoundS((this.Extent.XMax - this.Extent.XMin) / scaleX);
      if (scaleY != 0)
        this.FBitHeight = (int)(-LorlaRel.RTL.__Global.RoundS((this.Extent.YMax - this.Extent.YMin) / scaleY));
      // Base setup runs last, with the final size, extent and scales already in place.
      base.setUp();
    }


    /// <inheritdoc/>
    protected internal override void fset_MinHeight(float _value)
    {
      // Only a real change updates the value and sets the modification flag.
      if (this.FMinZ != _value)
      {
        this.FMinZ = _value;
        this.modifiedMinHeight = true;
      }
    }

    /// <inheritdoc/>
    protected internal override void fset_MaxHeight(float _value)
    {
      if (this.FMaxZ != _value)
      {
        this.FMaxZ = _value;
        this.modifiedMinHeight = true;
      }
    }

    /// <inheritdoc/>
    protected internal override int getLine(byte[] _buffer, int _offset,
                          int _linenr, int _start, int _bytes)
    {
      // When the decoder has a frame-read callback, lines are served through the sublayer path in
      // getDBLine instead.
      if (CADRG.ReadFrameEvent != null)
      {
        int result = this.getDBLine(_buffer, _offset,
                          _linenr, _start, _bytes);
        return result;
      }

      int i;
      UInt32 idx;
      UInt16 RowNr, ColumnNr;
      int collapse, fst_x_to_skip;
      bool read;

      int result0;

      {
        // The requested span is first filled with the transparent color, so gaps without frames
        // stay transparent; the loop writes 3 bytes per step, so _bytes is taken as a multiple of
        // 3.
        i = _offset;
        for (int tmp = 0, stop = _bytes; tmp < stop; tmp += 3)
        {
          _buffer[i] = CADRG.TransparentBlue;
          i++;
          _buffer[i] = CADRG.TransparentGreen;
          i++;
          _buffer[i] = CADRG.TransparentRed;
          i++;
        }

        result0 = _bytes;
      }
      // Lines at or beyond the cell height return only the transparent fill.
      if (_linenr >= this.FCellHeight)
        return result0;

      RowNr = (UInt16)((CADRG.BoundaryRectangleRecords[iBoundary].NumberOfFramesNS - 1 -
                 (UInt32)(_linenr) / 1536));
      collapse = _linenr % 1536;

      // _start is a byte offset: dividing by 3 gives the pixel column, and by 1536 the frame
      // column, so byte 4608 is pixel 1536 in frame column 1.
      int coll_start = _start / 3;
      ColumnNr = (UInt16)(coll_start / 1536);

      fst_x_to_skip = 0;

      read = false;
      // The matching frame is found by a linear scan of the index for the same row, column and
      // boundary number.
      for (idx = 0; idx <= (uint)((CADRG.FrameFileIndexRecords == null) ? 0 : CADRG.FrameFileIndexRecords.Length) - 1; idx++)
      {
        if ((CADRG.FrameFileIndexRecords[idx].FrameLocationRowNumber == RowNr) &&
             (CADRG.FrameFileIndexRecords[idx].FrameLocationColumnNumber == ColumnNr) &&
           (CADRG.FrameFileIndexRecords[idx].BoundaryRectangleNumber == iBoundary))
        {
          // The value GetFrameRowRGB returns is used as the byte position reached in the line; the
          // first frame starts at pixel coll_start % 1536 inside it.
          fst_x_to_skip = CADRG.GetFrameRowRGB(idx, (uint)(collapse), coll_start % 1536,
                        _bytes, _buffer, _offset);
          read = true;
          break;
        }
      }

      if (!read)
      {
        // there is no frame, step till the end of the line
        fst_x_to_skip = (1536 - coll_start % 1536) * 3;
      }

      // Frames further east are appended one at a time, each from its pixel 0. This continues
      // until the requested bytes are reached or the frame column count is passed.
      while ((fst_x_to_skip < _bytes) && (ColumnNr < CADRG.BoundaryRectangleRecords[iBoundary].NumberOfFramesEW))
      {
        ColumnNr++;
        read = false;
        for (idx = 0; idx <= (uint)((CADRG.FrameFileIndexRecords == null) ? 0 : CADRG.FrameFileIndexRecords.Length) - 1; idx++)
        {
          if ((CADRG.FrameFileIndexRecords[idx].FrameLocationRowNumber == RowNr) &&
                (CADRG.FrameFileIndexRecords[idx].FrameLocationColumnNumber == ColumnNr) &&
              (CADRG.FrameFileIndexRecords[idx].BoundaryRectangleNumber == iBoundary))
          {
            fst_x_to_skip += CADRG.GetFrameRowRGB(idx, (uint)(collapse), 0,
                        _bytes - fst_x_to_skip, _buffer, _offset + fst_x_to_skip);
            read = true;
            break; 
          }
        }

        if (!read)
        {
          // there is no frame, keep reading
          fst_x_to_skip += 12 * 384; // same as 3 * 1536
        }
      }
      {
        // The full requested length is reported however many frames were found.
        result0 = _bytes;
      }
      return result0;
    }

    /// <inheritdoc/>
    protected internal int getDBLine(byte[] _buffer, int _offset, int _linenr, int _start, int _bytes)
    {
      try
      {
        int i;

        UInt32 idx;
        UInt16 RowNr, ColumnNr;
        int fst_x_to_skip;

        i = _offset;
        for (int tmp = 0, stop = _bytes; tmp < stop; tmp += 3)
        {
          _buffer[i] = CADRG.TransparentBlue;
          i++;
          _buffer[i] = CADRG.TransparentGreen;
          i++;
          _buffer[i] = CADRG.TransparentRed;
          i++;
        }

        DRAROVEL_FileCADRG_Sublayer sub_layer =
             CADRG.BDSubLayersList[iBoundary] as DRAROVEL_FileCADRG_Sublayer;
        // The decoder is told which sublayer is active before any frame row is requested.
        CADRG.CurrentLayer = sub_layer; // set current layer

        RowNr = (UInt16)(sub_layer.NumberOfFramesNS - 1 - (UInt32)(_linenr) / 1536);
        int collapse = _linenr % 1536;
        int coll_start = _start / 3;
        ColumnNr = (UInt16)(coll_start / 1536);
        fst_x_to_skip = 0;

        // A sublayer's frames are stored row by row from FrameStartIndex, so one frame row spans
        // idx_l to idx_r; start 10, 5 frames east-west and row 2 give indices 20 to 24.
        int idx_l = RowNr * sub_layer.NumberOfFramesEW + sub_layer.FrameStartIndex;
        int idx_r = idx_l + sub_layer.NumberOfFramesEW - 1;
        // For a later frame column the left index moves right, and the pixel offset becomes local
        // to that frame.
        if (ColumnNr > 0)
        {
          coll_start = coll_start % 1536;
          idx_l = idx_l + ColumnNr;
        }

        DRAROVEL_FileCADRG_SimpleFrame simple_frame;

        for (idx = (uint)idx_l; idx <= idx_r; idx++)
        {
          simple_frame = CADRG.BDSimpleFramesList[(int)idx] as DRAROVEL_FileCADRG_SimpleFrame;

          // Unavailable frames are passed over by their remaining width in bytes, leaving the
          // transparent fill in place.
          if (simple_frame.Available)
            fst_x_to_skip += CADRG.GetFrameRowRGB(idx, (uint)(collapse), coll_start,
                      _bytes - fst_x_to_skip, _buffer, _offset + fst_x_to_skip);
          else
            fst_x_to_skip += (1536 - coll_start) * 3;

          // Only the first frame can start mid-frame; each later one starts at its pixel 0.
          coll_start = 0;
          if (fst_x_to_skip >= _bytes)
            break;
        }

        return _bytes; 
      }
      catch (Exception)
      {
        // Any failure while reading a line surfaces as a file read error carrying this layer's
        // path.
        throw new EGIS_Exception(__Global.GIS_RS_ERR_FILEREAD, Path, 0);
      }
    }

    /// <inheritdoc/>
    protected internal override bool getBitmapData(DRAROVEL_Extent _extent, int[] _bitmap, int _width, int _height)
    {
      bool result = true;
      int[] tmpbuf = null;
      int left, top, row;
      double cell_x_real, cell_y_real, curr_x_real, curr_y_real, aux_x,
          aux_y, excess_x, excess_y;
      int aux_x_cell, aux_y_cell, int_x_cell, int_y_cell;
      DRAROVEL_Extent ext, eproj;
      int tmp_width, tmp_height, img_1_width, img_1_height, img_2_width, img_2_height;
      int img_cols, img_rows;
      float img_width_db_factor, img_height_db_factor;
      int pixelstep, lenbuff;
      bool rescaled_pixel;
      System.Drawing.Point point;
      float main_w, main_h;

      // Nothing is drawn, though true is still returned, when the request misses the layer, the
      // layer has no cells, or the target bitmap is empty.
      if ((_extent.XMin > this.FExtent.XMax) || (_extent.XMax < this.FExtent.XMin) ||
          (_extent.YMin > this.FExtent.YMax) || (_extent.YMax < this.FExtent.YMin))
        return result;

      if ((this.FCellWidth == 0) || (this.FCellHeight == 0))
        return result;

      if ((_width <= 0) || (_height <= 0))
        return result;

      eproj = this.pParent.Extent;

      tmp_height = _height;
      tmp_width = _width;

      // cell_* are map units per layer cell and curr_* map units per output pixel; a 1-degree
      // extent over 1000 cells gives 0.001.
      cell_y_real = this.FExtent.YMax - this.FExtent.YMin;
      cell_y_real /= this.baseCellHeight;
      cell_x_real = this.FExtent.XMax - this.FExtent.XMin;
      cell_x_real /= this.baseCellWidth;
      curr_x_real = _extent.XMax - _extent.XMin;
      curr_x_real /= tmp_width;
      curr_y_real = _extent.YMax - _extent.YMin;
      curr_y_real /= tmp_height;

      // calc the column where we should start to draw
      if (_extent.XMin >= this.FExtent.XMin)
      {
        // int_x_cell is the first cell column the request touches; when pixels are finer than
        // cells, aux_x is the part of that cell still inside the request.
        ext.XMin = _extent.XMin;
        left = 0;
        int_x_cell = (int)LorlaRel.RTL.__Global.TruncS((_extent.XMin - this.FExtent.XMin) / cell_x_real);
        if (curr_x_real < cell_x_real)
          aux_x = cell_x_real - (
            _extent.XMin - this.FExtent.XMin - int_x_cell * cell_x_real);
        else
          aux_x = cell_x_real;
        if (aux_x < 0.0)
          aux_x = 0.0;
      }
      else
      {
        ext.XMin = this.FExtent.XMin;
        int_x_cell = 0;
        // When the request starts west of the layer, drawing begins at the output column matching
        // the layer's west edge; 0.1 units at 0.001 per pixel gives left 100.
        left = (int)LorlaRel.RTL.__Global.TruncS((this.FExtent.XMin - _extent.XMin) / curr_x_real);
        if (curr_x_real < cell_x_real)
          aux_x = curr_x_real;
        else
          aux_x = cell_x_real;
      }

      if (_extent.YMin > this.FExtent.YMin)
        ext.YMin = _extent.YMin;
      else
        ext.YMin = this.FExtent.YMin;

      if (_extent.XMax < this.FExtent.XMax)
        ext.XMax = _extent.XMax;
      else
        ext.XMax = this.FExtent.XMax;


      if (_extent.YMax <= this.FExtent.YMax)
      {
        ext.YMax = _extent.YMax;
        // Rows count down from the north edge, so the first cell row and the top offset are
        // measured from YMax.
        int_y_cell = (int)LorlaRel.RTL.__Global.TruncS((this.FExtent.YMax - _extent.YMax) / cell_y_real);
        top = 0;
        if (curr_y_real < cell_y_real)
          aux_y = cell_y_real - (this.FExtent.YMax
            - int_y_cell * cell_y_real - _extent.YMax);
        else
          aux_y = cell_y_real;
      }
      else
      {
        ext.YMax = this.FExtent.YMax;
        int_y_cell = 0;
        top = (int)LorlaRel.RTL.__Global.TruncS((_extent.YMax - this.FExtent.YMax) / curr_y_real);
        if (curr_y_real < cell_y_real)
          aux_y = curr_y_real;
        else
          aux_y = cell_y_real;
      }

      // Cell counts for the clipped extent are rounded, then widened one cell at a time so a
      // partly covered edge cell is included, without exceeding the layer's cell count.
      aux_x_cell = (int)LorlaRel.RTL.__Global.RoundS((ext.XMax - ext.XMin) / cell_x_real);
      aux_y_cell = (int)LorlaRel.RTL.__Global.RoundS((ext.YMax - ext.YMin) / cell_y_real);
      
      while (ext.XMax - ext.XMin +
             cell_x_real > aux_x_cell * cell_x_real)
      { 
        if (int_x_cell + aux_x_cell < this.baseCellWidth)
          aux_x_cell++;
        else
          break;
      }

      while (ext.YMax - ext.YMin +
             cell_y_real > aux_y_cell * cell_y_real)
      { 
        if (int_y_cell + aux_y_cell < this.baseCellHeight)
          aux_y_cell++;
        else
          break;
      }

      // Output columns and rows covered by the clipped extent are grown to the truncated edge
      // position, but kept inside the target bitmap.
      img_cols = (int)LorlaRel.RTL.__Global.RoundS((ext.XMax - ext.XMin) / curr_x_real);
      while (left + img_cols <
             LorlaRel.RTL.__Global.TruncS((ext.XMax - _extent.XMin) / curr_x_real))
      {
        if (left + img_cols < tmp_width)
          img_cols++;
        else
          break;
      }

      img_rows = (int)LorlaRel.RTL.__Global.RoundS((ext.YMax - ext.YMin) / curr_y_real);
      while (top + img_rows <
             LorlaRel.RTL.__Global.TruncS((_extent.YMax - this.FExtent.YMin) / curr_y_real))
      {
        if (top + img_rows < tmp_height)
          img_rows++;
        else
          break;
      }

      img_1_height = this.baseCellHeight - 1;
      img_1_width = 0;
      img_2_height = int_y_cell;
      img_2_width = aux_x_cell * 3;
      // These factors are output pixels per cell on each axis; a 0.002 cell over a 0.001 pixel
      // gives 2.
      img_width_db_factor = (float)(cell_x_real / curr_x_real);
      img_height_db_factor = (float)(cell_y_real / curr_y_real);
      main_w = img_width_db_factor;
      main_h = img_height_db_factor;

      rescaled_pixel = false;
      // If the larger factor exceeds 1, both factors are divided by it, so the image is first
      // drawn at reduced size; factors 4 and 2 become 1 and 0.5.
      if (img_width_db_factor >= img_height_db_factor)
      {
        if (img_width_db_factor > 1)
        {
          img_height_db_factor /= img_width_db_factor;
          img_width_db_factor = 1;
          rescaled_pixel = true;
        }
      } else
      {
        if (img_height_db_factor > 1)
        {
          img_width_db_factor /= img_height_db_factor;
          img_height_db_factor = 1;
          rescaled_pixel = true;
        }
      }

      if (rescaled_pixel)
      {
        // The temporary buffer and the offsets shrink by the same ratio; 800 pixels with width
        // factor 4 gives 200 columns, and a zero is raised to 1 so the buffer is never empty.
        pixelstep = (int)LorlaRel.RTL.__Global.RoundS((double)(_width * (img_width_db_factor / main_w)));
        if (pixelstep == 0)
          pixelstep++;

        lenbuff = (int)LorlaRel.RTL.__Global.RoundS((double)(_height * (img_height_db_factor / main_h)));
        if (lenbuff == 0)
          lenbuff++;

        left = (int)LorlaRel.RTL.__Global.RoundS((double)(left * (img_width_db_factor / main_w)));
        top = (int)LorlaRel.RTL.__Global.RoundS((double)(top * (img_height_db_factor / main_h)));

        int cnt = pixelstep * lenbuff;
        System.Array.Resize(ref tmpbuf, cnt);

        // Filling with 0x00FFFFFF leaves each pixel's top byte zero, which ctn treats as empty and
        // does not copy.
        for (row = 0; row <= pixelstep * lenbuff - 1; row++)
          tmpbuf[row] = unchecked((int)0x00FFFFFF);

        point = getScaledBlockPixels(tmpbuf, pixelstep,
              lenbuff, left, top, img_2_height, aux_y_cell,
              int_x_cell, aux_x_cell, img_height_db_factor, img_width_db_factor);

        // excess_* are whole output pixels of the first cell lying before the request's edge; they
        // are passed to ctn as the offset into the enlarged image.
        excess_x = (int)LorlaRel.RTL.__Global.TruncS((cell_x_real - aux_x) / curr_x_real);
        excess_y = (int)LorlaRel.RTL.__Global.TruncS((cell_y_real - aux_y) / curr_y_real);
            
        ctn(tmpbuf, pixelstep, lenbuff,
          _bitmap, _width, _height,
          (int)excess_x, (int)excess_y);

          System.Array.Resize(ref tmpbuf, 0);
        }
      else
      {
        // Without rescaling, cells are drawn straight into the caller's bitmap at its full size.
        tmpbuf = _bitmap;
        pixelstep = _width;
        lenbuff = _height;

        point = getScaledBlockPixels(tmpbuf, pixelstep,
              lenbuff, left, top, img_2_height, aux_y_cell,
              int_x_cell, aux_x_cell, img_height_db_factor, img_width_db_factor);
      }

      return result;
    }
    #endregion

    /// <inheritdoc/>
    public override bool Locate(DRAROVEL_Point _ptg, ref DRAROVEL_Color _rgbMapped,
                                ref double[] _nativesVals, ref bool _transparency)
    {
      // Locating is left entirely to the base pixel layer.
      bool result = base.Locate(_ptg, ref _rgbMapped, ref _nativesVals, ref _transparency);
      return result;
    }

    /// <inheritdoc/>
    public override bool LocateEx(DRAROVEL_Point _ptg, ref DRAROVEL_Color _rgbMapped,
                                  ref double[] _nativesVals, ref bool _transparency,
                                  double _pixelsize)
    {
      bool result = base.LocateEx(_ptg, ref _rgbMapped, ref _nativesVals,
                                  ref _transparency, _pixelsize);
      return result;
    }

    /// <inheritdoc/>
    public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      // Returns the shared instance, whose @new builds a fresh T_LayerCADRG_Child.
      return MetaClass.Instance;
    }

    /// <summary>
    /// Enlarges _buf_in onto _buf_out by nearest-pixel sampling. Each output pixel, shifted by
    /// _left and _top, maps back through the size ratio and is clamped to the last input row or
    /// column; 200 to 800 columns makes output column 5 read input 1. Only input pixels with a
    /// nonzero top byte are copied, so the output keeps its content where the input is empty.
    /// </summary>
    internal static void ctn(int[] _buf_in, int _w_buf_in, int _h_buf_in,
                       int[] _buf_out, int _w_buf_out, int _h_buf_out,
                       int _left, int _top)
    {
      int row, col, col_in, row_in;
      float x_fact = (float)((double)_h_buf_out / (double)_h_buf_in);
      float y_fact = (float)((double)_w_buf_out / (double)_w_buf_in);

      int start_idx_row_out;
      int start_idx_row_in;

      for (row = 0; row <= _h_buf_out - 1; row++)
      {
        row_in = (int)LorlaRel.RTL.__Global.TruncS((double)(row + _top) / (double)x_fact);
        if (row_in >= _h_buf_in)
          row_in = _h_buf_in - 1;

        start_idx_row_in = row_in * _w_buf_in;
        start_idx_row_out = row * _w_buf_out;

        for (col = 0; col <= _w_buf_out - 1; col++)
        {
          col_in = (int)LorlaRel.RTL.__Global.TruncS((double)(col + _left) / (double)y_fact);
          if (col_in >= _w_buf_in)
            col_in = _w_buf_in - 1;

          if ((_buf_in[start_idx_row_in + col_in] & unchecked((int)0xFF000000)) != 0)
            _buf_out[start_idx_row_out + col] = _buf_in[start_idx_row_in + col_in];
        }
      }
    }

    #region MetaClass

    /// <summary>
    /// Meta info class.
    /// </summary>
    public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
    {
      /// <summary>
      /// Shared instance.
      /// </summary>
      public static readonly new MetaClass Instance = new MetaClass();

      /// <summary>
      /// Create meta class.
      /// </summary>
      protected internal MetaClass()
      {
      }

      /// <summary>
      /// Create new instance.
      /// </summary>
      /// <returns>Class instance</returns>
      public override object @new()
      {
        return new T_LayerCADRG_Child();
      }

      /// <summary>
      /// Type.
      /// </summary>
      /// <returns>Type</returns>
      public override Type ActualType()
      {
        return typeof(T_LayerCADRG_Child);
      }

    }
    #endregion MetaClass
  }
}
