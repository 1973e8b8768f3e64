using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Raster grid: cell (c, r) is positioned from the origin by c times CellSizeX and r times
  /// CellSizeY, with Rotation applied.
  /// </summary>
  internal struct GridDefinition
  {
    internal int Columns;

    internal int Rows;

    internal double OriginX;

    internal double OriginY;

    internal double CellSizeX;

    internal double CellSizeY;

    internal double Rotation;

    internal int DataType;
  } // end of class GridDefinition
} // end of namespace Internal
