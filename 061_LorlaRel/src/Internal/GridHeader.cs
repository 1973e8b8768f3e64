using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Grid header with extents in X, Y and Z. CellWidth is normally (MaxX-MinX)/columns. Cells equal
  /// to NoDataValue hold no data.
  /// </summary>
  internal struct GridHeader
  {
    internal double MinX;

    internal double MinY;

    internal double MaxX;

    internal double MaxY;

    internal double CellWidth;

    internal double CellHeight;

    internal double MinZ;

    internal double MaxZ;

    internal double NoDataValue;
  } // end of class GridHeader
} // end of namespace Internal
