/*
 * Vectorizes a grid into polygons of equal quantized value by working tile by tile on locked pixel
 * blocks. Inside a tile, NarrowDown grows a rectangle of matching, unmarked cells from a seed
 * popped off a stack. Flood then marks those cells in a validation map, and ExtendSearchMap pushes
 * new seeds beside the rectangle, so the search spreads outward from the tile centre. Each
 * rectangle becomes a closed polygon grouped by quantized value. Groups are unioned per tile and
 * again across tiles, optionally split into single-part shapes, and added to the target layer with
 * the value written to the field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// GRID to polygon Generator - a class for converting raster GRID Layer vector Polygon Vector.
    /// </summary>
    public class DRAROVEL_GridToPolygon : DRAROVEL_GridToVectorAbstract
    {
      /// <summary>
      /// Default for tolerance value
      /// </summary>
      internal const double VALUE_DEFAULT = 1;

      /// <summary>
      /// Matches the value the constructor gives splitShapes.
      /// </summary>
      internal const bool SPLITSHAPES_DEFAULT = true;

      /// <summary>
      /// A zero tolerance is replaced by 1, so ValueToInt never divides by zero here. Values are
      /// then grouped by whole-number rounding; for example, 2.4 and 1.6 both map to 2.
      /// </summary>
      internal override void TolerancePrepare(float _value)
      {
          if (__Global.GisIsSameValue(_value, 0))
              tolerance = 1;
          else
              tolerance = _value;
      }

      /// <summary>
      /// Read per value group at the end of Generate to decide whether multi-part results are
      /// split.
      /// </summary>
      internal bool splitShapes;

      /// <summary>
      ///   If true, multi-part polygons are split into separate shapes.
      /// </summary>
      public bool SplitShapes
      {
        get
        {
          return splitShapes;
        }
        set
        {
          splitShapes = value;
        }
      }

      /// <summary>
      ///   Create an instance.
      /// </summary>
      public DRAROVEL_GridToPolygon()
        : base()
      {
        // Defaults to tolerance 1 and splitting on, so values are grouped after rounding to whole
        // numbers.
        tolerance = 1;
        splitShapes = true;
      }

      /// <summary>
      /// Returns a width-by-height map indexed [column offset][row offset] with every entry false.
      /// </summary>
      internal bool[][] ResizeValidationMap(int _width, int _height)
      {
        int x, y, sx;
        int oldSize = 0;

        oldSize = 0;
        // result starts as null, so oldSize stays 0 and every column array is allocated fresh
        // below.
        bool[][] result = null;
        if (result != null)
          oldSize = result.Length;

        if (oldSize > 0)
              if (result[0].Length != _height)
                  oldSize = 0;
        
        System.Array.Resize(ref result,
                            _width                                                      );
        for (x = oldSize; x < _width; x++)
        {
          System.Array.Resize(ref result[x],
                            _height                                                      );
        }

        // Clears every entry, giving each tile the all-false start state the search depends on.
        for (y = 0; y < _height; y++)
        {
          for (sx = 0; sx < _width; sx++)
            result[sx][y] = false;
        }
        return result;
      }

      /// <summary>
      /// Turns an absolute grid row and column into offsets from the bounds. X holds the row offset
      /// and Y the column offset, which is why callers index the map as [loc.Y][loc.X]. For
      /// example, row 5 and column 7 with Top 4 and Left 0 give (1, 7) and the entry map[7][1].
      /// </summary>
      internal Point GetLocatorValueValidationMap(int _row, int _column, Rectangle _tilePixelsBounds)
      {
        Point result = LorlaRel.RTL.__Global.Point(_row - _tilePixelsBounds.Top, _column - _tilePixelsBounds.Left);

        return result;
      }

      internal Rectangle NarrowDown(int _val, Point _coords, DRAROVEL_LayerPixelLock _dataPixel,
        bool[][] _validationMap)
      {
        // Starts as the single seed cell, with left and right equal to X and top and bottom equal
        // to Y.
        Rectangle result = LorlaRel.RTL.__Global.Rect(_coords.X, _coords.Y, _coords.X, _coords.Y);

        bool toRight = true;
        bool toBottom = true;
        bool toLeft = true;
        bool toTop = true;

        // Each round tries one step right, down, left and up, in that order. A side that fails
        // once is never retried, and the loop ends when all four have failed. For example, a seed
        // at (1,1) in a 3x3 block of equal values grows to column 2, row 2, column 0 and row 0 in
        // the first round, and then every check fails.
        while (toRight || toBottom || toLeft || toTop)
        {
          if (toRight)
          {
            if (CheckRight(_val, result, _dataPixel, _validationMap))
            {
              result = LorlaRel.RTL.__Global.Rect(result.Left, result.Top, result.Right + 1, result.Bottom);
            }
            else
            {
              toRight = false;
            }
          }

          if (toBottom)
          {
            if (CheckBottom(_val, result, _dataPixel, _validationMap))
            {
              result = LorlaRel.RTL.__Global.Rect(result.Left, result.Top, result.Right, result.Bottom + 1);
            }
            else
            {
              toBottom = false;
            }
          }

          if (toLeft)
          {
            if (CheckLeft(_val, result, _dataPixel, _validationMap))
            {
              result = LorlaRel.RTL.__Global.Rect(result.Left - 1, result.Top, result.Right, result.Bottom);
            }
            else
            {
              toLeft = false;
            }
          }

          if (toTop)
          {
            if (CheckTop(_val, result, _dataPixel, _validationMap))
            {
              result = LorlaRel.RTL.__Global.Rect(result.Left, result.Top - 1, result.Right, result.Bottom);
            }
            else
            {
              toTop = false;
            }
          }
        }

        return result;
      }

      internal bool CheckRight(int _val, Rectangle _locality,
        DRAROVEL_LayerPixelLock _dataPixel, bool[][] _validationMap)
      {
        int row;
        int column;
        int height;
        bool result = false;

        // Here column holds the rectangle's first grid row, and row holds the grid column just
        // right of it.
        column = _locality.Top;
        row = _locality.Right + 1;

        // A column past the right edge of the locked bounds stops growth.
        if (row == _dataPixel.Bounds.Right + 1)
          return result;

        height = _locality.Bottom - _locality.Top + 1;

        // Every cell of that column from Top to Bottom must be unmarked and have the same
        // quantized value; a single failing cell stops growth.
        for (int i = 0; i < height  ; i++)
        {
          if ((Validated(column + i, row, _dataPixel.Bounds, _validationMap)) ||
            (DifferentValues(column + i, row, _val, _dataPixel.Grid)))
            return result;
        }

        result = true;
        return result;
      }

      internal bool CheckBottom(int _val, Rectangle _locality,
        DRAROVEL_LayerPixelLock _dataPixel, bool[][] _validationMap)
      {
        int row;
        int column;
        int width;
        bool result = false;

        // Here column holds the grid row just below the rectangle, and row holds its first grid
        // column. A row past the locked bottom stops growth; otherwise each cell from Left to
        // Right must be unmarked and equal in quantized value.
        column = _locality.Bottom + 1;
        row = _locality.Left;

        if (column == _dataPixel.Bounds.Bottom + 1)
          return result;

        width = _locality.Right - _locality.Left + 1;

        for (int i = 0; i < width; i++)
        {
          if ((Validated(column, row + i, _dataPixel.Bounds, _validationMap)) ||
            (DifferentValues(column, row + i, _val, _dataPixel.Grid)))
            return result;
        }

        result = true;
        return result;
      }

      internal bool CheckLeft(int _val, Rectangle _locality,
        DRAROVEL_LayerPixelLock _dataPixel, bool[][] _validationMap)
      {
        int row;
        int column;
        int height;
        bool result = false;

        // Mirror of CheckRight for the grid column just left of the rectangle, stopping at
        // Bounds.Left - 1.
        column = _locality.Top;
        row = _locality.Left - 1;

        if (row == _dataPixel.Bounds.Left - 1)
          return result;

        height = _locality.Bottom - _locality.Top + 1;

        for (int i = 0; i < height; i++)
        {
          if ((Validated(column + i, row, _dataPixel.Bounds, _validationMap)) ||
            (DifferentValues(column + i, row, _val, _dataPixel.Grid)))
            return result;
        }

        result = true;
        return result;
      }

      internal bool CheckTop(int _val, Rectangle _locality,
        DRAROVEL_LayerPixelLock _dataPixel, bool[][] _validationMap)
      {
        int row;
        int column;
        int width;
        bool result = false;

        // Mirror of CheckBottom for the grid row just above the rectangle, stopping at Bounds.Top
        // - 1.
        column = _locality.Top - 1;
        row = _locality.Left;

        if (column == _dataPixel.Bounds.Top - 1)
          return result;

        width = _locality.Right - _locality.Left + 1;

        for (int i = 0; i < width; i++)
        {
          if ((Validated(column, row + i, _dataPixel.Bounds, _validationMap)) ||
            (DifferentValues(column, row + i, _val, _dataPixel.Grid)))
            return result;
        }

        result = true;
        return result;
      }

      internal bool Validated(int _row, int _column, System.Drawing.Rectangle tilePixelsBounds,
        bool[][] _validationMap)
      {
        // A marked cell already belongs to an earlier rectangle of this tile.
        Point loc = GetLocatorValueValidationMap(_row, _column, tilePixelsBounds);
        bool result = _validationMap[loc.Y][loc.X];

        return result;
      }

      internal bool DifferentValues(int _row, int _column, int _val, float[][] _source)
      {
        int valueVectorizedInt;
        float valueRaw;
        bool result = false;

        valueRaw = _source[_row][_column];

        if (LorlaRel.RTL.__Global.IsNan(valueRaw))
          result = false;
        // The cell is quantized with the same nodata check as the seed value. Because ValueToInt
        // clamps ordinary values to at least Int32.MinValue + 1, nodata cells only ever match a
        // nodata seed. With tolerance 1, the values 3.2 and 2.9 count as equal, since both become
        // 3.
        valueVectorizedInt = ValueToInt(valueRaw);

        if (_val != valueVectorizedInt)
          result = true;

        return result;
      }

      internal int Flood(System.Drawing.Rectangle _locality,
        System.Drawing.Rectangle _tilePixelsBounds, bool[][] _validationMap)
      {
        Point loc;
        int count;

        // Marks every cell of the rectangle, its border rows and columns included.
        for (int i = _locality.Left; i <= _locality.Right; i++)
        {
          for (int j = _locality.Top; j <= _locality.Bottom; j++)
          {
            loc = GetLocatorValueValidationMap(j, i, _tilePixelsBounds);
            _validationMap[loc.Y][loc.X] = true;
          }
        }

        // Counts cells as (Width + 1) * (Height + 1), matching the inclusive loops when Width and
        // Height are Right - Left and Bottom - Top. For example, columns 2..4 and rows 0..1 give 3
        // * 2 = 6.
        count = (_locality.Width + 1) * (_locality.Height + 1);
        return count;
      }

      /// <summary>
      /// Pushes up to eight seeds, two per side, one beside each end of that side, and only where
      /// that side lies inside the covered bounds. The stack is last in, first out, so the cell
      /// below the bottom-right corner is tried first. Seeds may already be marked; Generate drops
      /// those when they are popped.
      /// </summary>
      internal void ExtendSearchMap(
                                    TStack< Point> _searchMap,
                                    Rectangle _locality,
                                    Rectangle _coveredRect
                                    )
      {
          // left
          if (_locality.Left > _coveredRect.Left)
              _searchMap.Push(LorlaRel.RTL.__Global.Point(_locality.Left - 1, _locality.Top));

          // top
          if (_locality.Top > _coveredRect.Top)
              _searchMap.Push(LorlaRel.RTL.__Global.Point(_locality.Left, _locality.Top - 1));

          // right
          if (_locality.Right < _coveredRect.Right)
            _searchMap.Push(LorlaRel.RTL.__Global.Point(_locality.Right + 1, _locality.Top));

          // top (once again)
          if (_locality.Top > _coveredRect.Top)
            _searchMap.Push(LorlaRel.RTL.__Global.Point(_locality.Right, _locality.Top - 1));

          // left (once again)
          if (_locality.Left > _coveredRect.Left)
            _searchMap.Push(LorlaRel.RTL.__Global.Point(_locality.Left - 1, _locality.Bottom));

          // bottom
          if (_locality.Bottom < _coveredRect.Bottom)
            _searchMap.Push(LorlaRel.RTL.__Global.Point(_locality.Left, _locality.Bottom + 1));

          // right (once again)
          if (_locality.Right < _coveredRect.Right)
            _searchMap.Push(LorlaRel.RTL.__Global.Point(_locality.Right + 1, _locality.Bottom));

          // bottom
          if (_locality.Bottom < _coveredRect.Bottom)
            _searchMap.Push(LorlaRel.RTL.__Global.Point(_locality.Right, _locality.Bottom + 1));
      }

      /// <summary>
      /// Builds a standalone polygon for a rectangle of cells; it is not added to any layer here.
      /// </summary>
      internal DRAROVEL_Shape PolygonCreation(
                            Rectangle _val,
                            Rectangle _tilePixelsBounds,
                            DRAROVEL_Extent extent,
                            Rectangle _tileBounds,
                            DRAROVEL_Point _cellSize,
                            float _value,
                            bool _vectorizeAsZ  )
      {
        Rectangle localityInTileCoords;
        localityInTileCoords = GetLocationTileValCoords(_val, _tilePixelsBounds);

        // Edges lie on cell borders, with right and bottom using index + 1 so the far cells are
        // fully covered. For example, XMin 0, cell width 10, tile left 0 and column offsets 2..4
        // give x from 20 to 50. y runs downward from YMax in the same way.
        RectangleF rect = LorlaRel.RTL.__Global.RectF((float)(extent.XMin + ((_tileBounds.Left + localityInTileCoords.Left) * _cellSize.X)),
                                                       (float)(extent.YMax - ((_tileBounds.Top + localityInTileCoords.Top) * _cellSize.Y)),
                                                       (float)(extent.XMin + ((_tileBounds.Left + localityInTileCoords.Right + 1) * _cellSize.X)),
                                                       (float)(extent.YMax - ((_tileBounds.Top + localityInTileCoords.Bottom + 1) * _cellSize.Y)));

        DRAROVEL_Shape shape;
        if (_vectorizeAsZ)
        {
          // Every vertex carries the raw cell value as Z rather than the quantized one. The ring
          // is closed by repeating the first corner.
          shape = new DRAROVEL_ShapePolygon(DRAROVEL_DimensionType.XYZ);
          shape.Lock(DRAROVEL_Lock.Extent);
          shape.AddPart();

          shape.AddPoint3D(__Global.GisPoint3D(rect.Left, rect.Top, _value));
          shape.AddPoint3D(__Global.GisPoint3D(rect.Right, rect.Top, _value));
          shape.AddPoint3D(__Global.GisPoint3D(rect.Right, rect.Bottom, _value));
          shape.AddPoint3D(__Global.GisPoint3D(rect.Left, rect.Bottom, _value));
          shape.AddPoint3D(__Global.GisPoint3D(rect.Left, rect.Top, _value));

          shape.Unlock();
        }
        else
        {
          shape = new DRAROVEL_ShapePolygon(DRAROVEL_DimensionType.XY);
          shape.Lock(DRAROVEL_Lock.Extent);
          shape.AddPart();

          shape.AddPoint(__Global.GisPoint(rect.Left, rect.Top));
          shape.AddPoint(__Global.GisPoint(rect.Right, rect.Top));
          shape.AddPoint(__Global.GisPoint(rect.Right, rect.Bottom));
          shape.AddPoint(__Global.GisPoint(rect.Left, rect.Bottom));
          shape.AddPoint(__Global.GisPoint(rect.Left, rect.Top));

          shape.Unlock();
        }

        return shape;
      }

      /// <summary>
      /// Subtracts the bounds origin from each side, giving tile-relative cell indices.
      /// </summary>
      internal Rectangle GetLocationTileValCoords(Rectangle _val, Rectangle _tilePixelsBounds)
      {
        Rectangle result = LorlaRel.RTL.__Global.Rect(
                      _val.Left   - _tilePixelsBounds.Left,
                      _val.Top    - _tilePixelsBounds.Top,
                      _val.Right  - _tilePixelsBounds.Left,
                      _val.Bottom - _tilePixelsBounds.Top);

        return result;
      }

      /// <summary>
      /// Groups shapes by quantized value, creating a list the first time a value appears.
      /// </summary>
      internal void AddToShapesDictionary(DRAROVEL_Shape _shape,
        TDictionary<int, DRAROVEL_ShapeList> _shapesByval, int _val)
      {
        DRAROVEL_ShapeList shapesList;

        if (!_shapesByval.TryGetValue(_val, out shapesList))
        {
          shapesList = new DRAROVEL_ShapeList();
          _shapesByval.Add(_val, shapesList);
        }
        shapesList.Add(_shape);
      }

      /// <summary>
      /// Frees each list but not the dictionary itself; callers free the dictionary right after.
      /// </summary>
      internal void FreeDictionary(TDictionary<int, DRAROVEL_ShapeList> _shapesByval)
      {
        if (_shapesByval != null)
        {
          DRAROVEL_ShapeList shapeList;
          foreach (KeyValuePair<int, DRAROVEL_ShapeList> shapePair in _shapesByval)
          {
            shapeList = shapePair.Value;
            LorlaRel.RTL.__Global.FreeObjectNotNil(shapeList);
          }
        }
      }

    #region Other

        /// <inheritdoc/>
        public override void Generate(DRAROVEL_LayerPixel _grid, DRAROVEL_LayerVector _vector, string _field)
        {
          // Validates the inputs and fills noData, cellSize and the tile counts before anything
          // else is allocated.
          base.Generate(_grid, _vector, _field);

          int i;
          Point pixInTileInx;
          Point tileCoords;
          System.Drawing.Rectangle tileBounds;
          int pixToProcessCount;
          TDictionary<int, DRAROVEL_ShapeList> shapesByval;
          TDictionary<int, DRAROVEL_ShapeList> shapesByval_;
          DRAROVEL_ShapeList shapeList;
          DRAROVEL_ShapeList shapeList_;
          bool[][] validationMap;
          DRAROVEL_LayerPixelLock pixels;
          int dictionaryCount;
          int tmp;
          int intValueVectorized;
          float val;
          bool shpAsNodata;
          System.Drawing.Rectangle localityRect;
          DRAROVEL_Shape shape;
          DRAROVEL_Shape addedShape;
          Point p;
          object obj;
          bool vectorizeAsZ = _vector.DefaultDimension == DRAROVEL_DimensionType.XYZ;

          // shapesByval collects one merged shape per value and tile across all tiles, while
          // searchMap is cleared and reused for each tile.
          shapesByval = new TDictionary<int, DRAROVEL_ShapeList>();
          TStack<Point> searchMap = new TStack<Point>();

          bool shapeNew;
          DRAROVEL_Shape shapeTmp;
          // The topology object is shared by both union stages and is freed in the outer finally.
          DRAROVEL_Topology top = new DRAROVEL_Topology();

          // The outer progress event has two steps: tiling and the final union.
          busyEventManager.StartEvent( __Global._rsrc( __Global.GIS_RS_BUSY_VECTORIZATION_GRIDTOPOLYGON ) , 2);
          try
          {
            busyEventManager.StartEvent(__Global._rsrc(__Global.GIS_RS_BUSY_TILING),
                                       tilesMaxCount * 2);
            try
            {
              {
                int i2s = 0;
                int i2e = tilesMaxCount;
                int i2d = 1;
                int i2i = i2s;
                // Plain forward loop over tile indices 0..tilesMaxCount - 1.
                while ( ( i2d >= 0 && i2i < i2e ) || ( i2d < 0 && i2i > i2e ) )
                {
                  {
                    {
                      i = i2i;
                      // Aborting here returns before any shape reaches the target layer, so
                      // nothing needs reverting. The finally blocks still free the per-tile and
                      // global structures.
                      if (
                      busyEventManager.PushEvent(LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_TILING_TILEIOFN), new object[] { i + 1, tilesMaxCount })))
                        return; // abort if requested by user
                      tileCoords = TileIndexToTileCoordinates(i, tilesCount);
                      tileBounds = TileCoordinatesToTileBounds(tileCoords, tilesCount,
                                                      _grid.BitWidth, _grid.BitHeight);
                      // The number of cells the seed search must cover before the tile counts as
                      // done.
                      pixToProcessCount = tileBounds.Width * tileBounds.Height;
                      shapesByval_ = new TDictionary<int, DRAROVEL_ShapeList>();
                      pixels = _grid.LockPixels(tileBounds, false);
                      try
                      {
                        tmp = 0;
                        // A fresh all-false map sized to this tile.
                        validationMap = ResizeValidationMap(tileBounds.Width, tileBounds.Height);
                        searchMap.Clear();
                        // The search starts at the rounded centre cell of the locked bounds.
                        p = LorlaRel.RTL.__Global.Point((int)LorlaRel.RTL.__Global.RoundS((pixels.Bounds.Left + pixels.Bounds.Right) / 2.0), (int)LorlaRel.RTL.__Global.RoundS((pixels.Bounds.Bottom + pixels.Bounds.Top) / 2.0));
                        searchMap.Push(p);
                        // Stops once Flood has counted enough cells or no seeds remain.
                        while ((tmp < pixToProcessCount) && (searchMap.Count > 0))
                        {
                          p = searchMap.Pop();
                          pixInTileInx = GetLocatorValueValidationMap(p.Y, p.X, pixels.Bounds);
                          // Seeds that land inside an already covered rectangle are dropped.
                          if (validationMap[pixInTileInx.Y][pixInTileInx.X] == true)
                            continue;

                          val = pixels.Grid[p.Y][p.X];
                          shpAsNodata = __Global.GisIsSameValue(val, noData, 1e-7f);
                          // Nodata cells map to NODATA_VALUE, so they form rectangles of their
                          // own.
                          intValueVectorized = ValueToInt(val, shpAsNodata);

                          localityRect = NarrowDown(intValueVectorized, p, pixels, validationMap);
                          // Marking cells and pushing neighbours happen before the nodata skip.
                          // This keeps nodata areas covered and lets the search continue past
                          // them.
                          tmp += Flood(localityRect, pixels.Bounds, validationMap);

                          ExtendSearchMap(searchMap, localityRect, pixels.Bounds);

                          if ( ignoreNoData && shpAsNodata)
                            continue;

                          // Each rectangle becomes one polygon, stored under its quantized value.
                          shape = PolygonCreation(localityRect, pixels.Bounds
                                , _grid.Extent, tileBounds, cellSize, val, vectorizeAsZ);
                          AddToShapesDictionary(shape, shapesByval_, intValueVectorized);
                        }

                        // Each value's rectangles in this tile are merged into one shape before
                        // the tile's lists are freed, so only that merged shape is carried
                        // forward.
                        dictionaryCount = shapesByval_.Count;
                        busyEventManager.StartEvent(__Global.GIS_RS_BUSY_TOPOLOGY_UNION,
                                                    dictionaryCount);
                        try
                        {
                          if (shapesByval_ != null)
                          {
                            foreach (KeyValuePair<int, DRAROVEL_ShapeList> shapeByVal in shapesByval_)
                            {
                              {
                                if (busyEventManager.PushEvent())
                                  return;
                                intValueVectorized = shapeByVal.Key;
                                shapeList = shapeByVal.Value;

                                shapeTmp = top.UnionOnList(shapeList);

                                AddToShapesDictionary(shapeTmp, shapesByval, intValueVectorized);
                              }
                            }
                          }
                        }
                        finally { busyEventManager.EndEvent(); }
                      } // finish validating pixels
                      finally
                      {
                        // Runs even on abort: it unlocks the tile and frees the tile's lists and
                        // dictionary.
                        _grid.UnlockPixels(ref pixels);

                        FreeDictionary(shapesByval_);
                        obj = shapesByval_;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                      }
                    }
                  }
                  i2i += i2d;
                }
              }
            }
            finally { busyEventManager.EndEvent(); }

            // The second stage merges each value's per-tile shapes across all tiles, so parts
            // meeting at tile borders can join.
            dictionaryCount = shapesByval.Count;
            busyEventManager.StartEvent(__Global.GIS_RS_BUSY_TOPOLOGY_UNION,
                                      dictionaryCount);
            try
            {
              if (shapesByval != null)
              {
                foreach (KeyValuePair<int, DRAROVEL_ShapeList> shapeByVal in shapesByval)
                {
                  shapeNew = false;
                  if (busyEventManager.PushEvent())
                  {
                    // Shapes already added in this stage are discarded before returning.
                    _vector.RevertShapes();
                    return; // abort if requested by user
                  }

                  intValueVectorized = shapeByVal.Key;
                  shapeList = shapeByVal.Value;

                  // A lone shape is used as is; only shapes made by UnionOnList here are freed
                  // after being added.
                  if (shapeList.Count == 1)
                    shape = shapeList[0];
                  else
                  {
                    shape = top.UnionOnList(shapeList);
                    shapeNew = true;
                  }

                  // A union with no result adds nothing for that value.
                  if (shape == null)
                    continue;

                  // The field gets the quantized value, not a raw cell value. For example, with
                  // tolerance 1 a group keyed 4 stores 4, and the nodata group stores noData.
                  val = ValueInDouble(intValueVectorized);

                  // Multi-part results are split so that each part becomes its own record.
                  if (splitShapes && shape.GetNumParts() > 1)
                  {
                    shapeList_ = (shape as DRAROVEL_ShapePolygon).Split(true);
                    try
                    {
                      if (shapeList_ != null)
                      {
                        foreach (DRAROVEL_Shape shp in shapeList_)
                        {
                          // SetField is applied to the shape that AddShape returns.
                          addedShape = _vector.AddShape(shp);
                          addedShape.SetField(_field, val);
                        }
                      }
                    }
                    finally
                    {
                      // Frees the list returned by Split once its parts have been added.
                      obj = shapeList_;
                      LorlaRel.RTL.__Global.FreeObject(ref obj);
                      shapeList_ = null;
                    }
                  }
                  else
                  {
                    addedShape = _vector.AddShape(shape);
                    addedShape.SetField(_field, val);
                  }

                  // Only a union built in this loop is freed; a lone shape from the list is left
                  // to FreeDictionary.
                  if (shapeNew)
                  {
                    obj = shape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                  }
                }
              }
            }
            finally { busyEventManager.EndEvent(); }
          }
          finally
          {
            // On every exit path, frees the global groups, the topology object and the stack, then
            // closes the outer progress event.
            FreeDictionary(shapesByval);
            obj = shapesByval;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            obj = top;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            obj = searchMap;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            busyEventManager.EndEvent();
          }
        } // Generate

    #endregion Other
  } // DRAROVEL_GridToPolygon

}
