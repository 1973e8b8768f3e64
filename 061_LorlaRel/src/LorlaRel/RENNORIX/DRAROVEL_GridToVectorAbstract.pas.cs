using System;
using System.Drawing;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   GRID to vector abstract base class - an abstract GRID Layer to a Vector base class.
  /// </summary>
  public abstract class DRAROVEL_GridToVectorAbstract : DRAROVEL_Object
  {
    /// <summary>
    /// Only a documentation constant; the constructor sets ignoreNoData to true directly and does
    /// not read it.
    /// </summary>
    internal const bool IGNORENODATA_DEFAULT = true;
    /// <summary>
    /// Tiles are squares of this many pixels per side; both generators lock and walk the grid one
    /// tile at a time.
    /// </summary>
    internal const int TILE_SIZE = 4096;

    internal bool ignoreNoData;                                                 // ignore nodata in source layer
    internal float tolerance;                                                   // vectorization tolerance
    internal DRAROVEL_BusyEventManager busyEventManager;
    internal float noData;                                                      // source layer nodata
    internal DRAROVEL_Point cellSize;
    internal System.Drawing.Point tilesCount;                                        // number of 4096 x 4096 tiles
    internal int tilesMaxCount;                                                 // number of all tiles
    /// <summary>
    /// Reserved integer code for no-data cells after quantization; ValueToInt never returns it for
    /// real data because it clamps the low end to MinValue + 1.
    /// </summary>
    internal const int NODATA_VALUE = -2147483648;                              // must be represented as No Data

    /// <summary>
    ///   The tolerance of vectorization used by generator.
    /// </summary>
    /// <value>
    ///   tolerance in map units
    /// </value>
    public float Tolerance
    {
      get
      {
        return tolerance;
      }
      set
      {
        // Goes through the virtual hook so a subclass can remap a tolerance, for example replacing
        // zero with one.
        TolerancePrepare(value);
      }
    }

    /// <summary>
    ///   If true the no-data values from grid will no be vectorized.
    ///   Otherwise they would get MIN_INT value.
    /// </summary>
    public bool IgnoreNoData
    {
      get
      {
        return ignoreNoData;
      }
      set
      {
        ignoreNoData = value;
      }
    }

    internal void EnableBusyEvent( DRAROVEL_BusyEvent _value )
    {
      busyEventManager.BusyEvent += _value;
    }

    internal void UnenableBusyEvent( DRAROVEL_BusyEvent _value )
    {
      busyEventManager.BusyEvent -= _value;
    }

    /// <summary>
    ///   Event handler to catch the busy event
    /// </summary>
    public event DRAROVEL_BusyEvent BusyEvent
    {
      add
      {
        EnableBusyEvent(value);
      }
      remove
      {
        UnenableBusyEvent(value);
      }
    } // BusyEvent

    /// <summary>
    ///   Create an instance.
    /// </summary>
    public DRAROVEL_GridToVectorAbstract()
    {
      tolerance = 0;
      ignoreNoData = true;
      // The manager is owned by this object and is released in doDestroy.
      busyEventManager = new DRAROVEL_BusyEventManager(this);
    }

    /// <summary>
    ///   Destroy the object.
    /// </summary>
    protected internal override void doDestroy()
    {
      // FreeObject takes a ref object, so the field goes through a local and the result is copied
      // back to leave the field cleared.
      object manager = busyEventManager;
      LorlaRel.RTL.__Global.FreeObject(ref manager);
      busyEventManager = (DRAROVEL_BusyEventManager)manager;
      base.doDestroy();
    }

    /// <summary>
    ///   Prepare internal state for the selected tolerance.
    /// </summary>
    /// <param name="_value">
    ///   User-defined tolerance
    /// </param>
    internal virtual void TolerancePrepare(float _value)
    {
      tolerance = _value;
    }

    /// <summary>
    /// A field is accepted only if it exists in the layer and is numeric (Number or Float);
    /// otherwise the caller reports a wrong field.
    /// </summary>
    internal bool ValidateField(string _field, DRAROVEL_LayerVector _vector)
    {
      DRAROVEL_FieldInfo fieldInfo;

      int fieldIndex;
      fieldIndex = _vector.FindField(_field);

      if (fieldIndex < 0)
        return false;

      fieldInfo = _vector.FieldInfo(fieldIndex);

      return fieldInfo.FieldType == DRAROVEL_FieldType.Number ||
             fieldInfo.FieldType == DRAROVEL_FieldType.Float;
    }

    /// <summary>
    /// Must run after noData is set and before any tile loop; it fills cellSize, tilesCount and
    /// tilesMaxCount, which the generators read.
    /// </summary>
    internal void Init(DRAROVEL_LayerPixel _grid)
    {
      cellSize = PixelSize(_grid.Extent, _grid.BitWidth, _grid.BitHeight);
      tilesCount = TilesCount(_grid.BitWidth, _grid.BitHeight);
      tilesMaxCount = tilesCount.X * tilesCount.Y;
    }

    internal DRAROVEL_Point PixelSize(DRAROVEL_Extent _extent, int _width, int _height)
    {
      // Cell size is extent divided by pixel count, for example a 1000-unit width over 500 pixels
      // gives 2 units per cell.
      DRAROVEL_Point result = __Global.GisPoint((_extent.XMax - _extent.XMin) / _width, (_extent.YMax - _extent.YMin) / _height);

      return result;
    }

    /// <summary>
    /// Rounds up so a partial last tile is counted: 10000 pixels gives 10000 / 4096 = 2, plus 1 for
    /// the remainder, so 3 tiles.
    /// </summary>
    internal System.Drawing.Point TilesCount(int _width, int _height)
    {
      int tilesCountX;
      int tilesCountY;

      tilesCountX = _width  / TILE_SIZE;
      tilesCountY = _height / TILE_SIZE;

      if (_width  % TILE_SIZE != 0)
        tilesCountX++;

      if (_height % TILE_SIZE != 0)
        tilesCountY++;

      System.Drawing.Point result = LorlaRel.RTL.__Global.Point(tilesCountX, tilesCountY);

      return result;
    }

    /// <summary>
    /// Tiles are numbered row by row: with 3 tiles per row, index 7 is column 1, row 2.
    /// </summary>
    internal System.Drawing.Point TileIndexToTileCoordinates(int _tileIndex, System.Drawing.Point _tilesCount)
    {
      int tileCoordX = _tileIndex % _tilesCount.X;
      int tileCoordY = _tileIndex / _tilesCount.X;

      System.Drawing.Point result = new System.Drawing.Point(tileCoordX, tileCoordY);

      return result;
    }

    internal System.Drawing.Rectangle TileCoordinatesToTileBounds(System.Drawing.Point _tileCoords,
                                                 System.Drawing.Point _tilesCount, int _gridWidth, int _gridHeight)
    {
      int left = _tileCoords.X * TILE_SIZE;
      int top = _tileCoords.Y * TILE_SIZE;

      /* right and bottom are sliglhtly bigger because of points shared
       * between tiles - to avoid "cracks". If particular tile is the
       * last one in the row or column, its Right or Bottom are bound
       * at maximum allowed value. */
      int right = (_tileCoords.X + 1) * TILE_SIZE;
      // This adds one pixel of overlap with the next tile, since Rect is built from right and
      // bottom edges.
      int bottom = (_tileCoords.Y + 1) * TILE_SIZE;

      // Only the last column or row is clamped to the grid size; inner tiles keep the extra
      // overlapping pixel.
      if (_tileCoords.X == _tilesCount.X - 1)
        right = Math.Min(right, _gridWidth);

      if (_tileCoords.Y == _tilesCount.Y - 1)
        bottom = Math.Min(bottom, _gridHeight);

      System.Drawing.Rectangle result = LorlaRel.RTL.__Global.Rect(left, top, right, bottom);

      return result;
    }
    #region ToolsVector

    /// <summary>
    /// Checks for no-data with a tolerance of 1e-7 instead of exact equality, because the values
    /// are floats.
    /// </summary>
    internal int ValueToInt(float _value)
    {
      int result = ValueToInt(_value, __Global.GisIsSameValue(_value, noData, 1e-7f));
      return result;
    } // ValueToInt

    /// <summary>
    /// Quantizes a value into tolerance-sized steps, for example 12.6 with tolerance 0.5 gives
    /// round(25.2) = 25, so equal ints mean the same bucket.
    /// </summary>
    internal int ValueToInt(float _value, bool _isNodata)
    {
      if (_isNodata)
      {
        return NODATA_VALUE;
      }

      // Tolerance must be non-zero here; the point generator calls this only when tolerance is not
      // zero.
      float val = _value / tolerance;

      // The result is clamped so the float-to-int cast cannot overflow, and the low end stays one
      // above NODATA_VALUE.
      if (val <= int.MinValue)
        return Int32.MinValue + 1;
      else if (val >= int.MaxValue)
        return Int32.MaxValue;
      else
        return (int)LorlaRel.RTL.__Global.RoundS(val);
    } // ValueToInt

    /// <summary>
    /// Converts a quantized value back to a real one, for example 25 * 0.5 = 12.5; NODATA_VALUE
    /// maps back to the source no-data value.
    /// </summary>
    internal float ValueInDouble(int _value)
    {
      if (_value == NODATA_VALUE)
      {
        return noData;
      }

      return _value * tolerance;
    } // ValueInDouble

    #endregion ToolsVector

    /// <summary>
    ///   Generate vector shapes from a grid layer.
    /// </summary>
    /// <param name="_grid">
    ///   source grid layer
    /// </param>
    /// <param name="_vector">
    ///   destination vector layer
    /// </param>
    /// <param name="_field">
    ///   numeric field which receives the grid values
    /// </param>
    public virtual void Generate(DRAROVEL_LayerPixel _grid, DRAROVEL_LayerVector _vector, string _field)
    {
      // Checks run in this order, so the vector layer is opened before its fields are looked up.
      if (_grid == null)
        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERNOEXIST), "_grid", 0);

      if (!_grid.IsGridImage)
        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERNOTGRID), _grid.Name, 0);

      if (_vector == null)
        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERNOEXIST), "_vector", 0);

      // The layer has to be open before FindField and FieldInfo can report its fields.
      _vector.Open();

      if (LorlaRel.RTL.__Global.IsStringEmpty(_field) || !ValidateField(_field, _vector))
        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_WRONGFIELD), _field, 0);

      // noData must be set before Init and before any ValueToInt call that compares against it.
      noData = _grid.NoDataValue;
      Init(_grid);
    }
  }// DRAROVEL_GridToVectorAbstract

}
