/*
 * Splits the pixel area of a layer that falls inside a given extent into square tiles that overlap
 * by twice the margin. The constructor and Reset compute the pixel borders cut off by the extent,
 * the tile grid and the tile count. Next moves through the tiles in row-major order, and
 * CurrentTile returns the pixel rectangle of the current tile. Iteration starts before the first
 * tile, so Next must be called once before the first CurrentTile.
 */
namespace Internal{
using System.Drawing;
using System.Runtime.CompilerServices;
using LorlaRel.RENNORIX;

internal class TileIterator
{
  private DRAROVEL_LayerPixel layer;

  private int currentIndex;

  private DRAROVEL_Extent extent;

  private int margin;

  private int tileSize;

  private Rectangle area;

  /// <summary>
  /// Pixel counts cut off the left, top, right and bottom of the layer by the extent, passed to
  /// Rect in that order.
  /// </summary>
  private Rectangle borders;

  private DRAROVEL_Point pixelSize;

  private int tileCount;

  private Point grid;

  private int overlap;

  /// <summary>
  /// Distance between tile origins: tileSize minus the overlap, so neighbouring tiles share overlap
  /// pixels.
  /// </summary>
  private int step;

  private int areaWidth;

  private int areaHeight;

  /// <summary>
  /// Restarts iteration, so the next call to Next returns the first tile.
  /// </summary>
  internal void setTileSize(int size) {
		    TileIterator self =this;

	     self.tileSize = size;
	     self.Reset();
  }

  /// <summary>
  /// Row-major order: index 7 on a 5-column grid gives column 2, row 1.
  /// </summary>
  internal Point tileCell(int index, Point gridSize) {
 int col = index % gridSize.X;
 int row = index / gridSize.X;
 Point cell = new System.Drawing.Point(
    col, row);
 return cell;
  }

  /// <summary>
  /// Tiles start every step pixels from the area's top-left corner, and the last column and row are
  /// clipped to the area edge. For example, with step 240, size 256 and width 1000, column 4 spans
  /// 960 to 1216 and is cut to 1000.
  /// </summary>
  internal Rectangle tileRect(Point cell, Point gridSize, int width, int height) {
 int left = cell.X *
    step +
    borders.Left;
 int top = cell.Y *
    step +
    borders.Top;
 int right = left + tileSize;
 int bottom = top + tileSize;
 if(cell.X == gridSize.X - 1)
  right =
    LorlaRel.RTL.__Global.Min(
    right, borders.Left + width);
 if(cell.Y == gridSize.Y -
    1)
  bottom =
    LorlaRel.RTL.__Global.Min(
    bottom, borders.Top + height);
 Rectangle rect = LorlaRel.RTL.__Global.Rect(left,
    top, right, bottom);
 return rect;
  }

  /// <summary>
  /// Counts tiles per axis as ceil((size - overlap) / step), with 0 for a zero-size axis. For
  /// example, width 1000, tile 256 and margin 8 give overlap 16 and step 240; 984/240 gives 4
  /// remainder 24, so there are 5 columns.
  /// </summary>
  internal Point computeGrid(int width, int height) {
 int cols;
 int rows;

			    int innerHeight;

			    int innerWidth = width - overlap;

			    innerHeight = height - overlap;
 cols = innerWidth / step;

 rows = innerHeight / step;
 if(width > 0 && innerWidth % step != 0)
  cols = cols + 1;
 if(height > 0 && innerHeight % step != 0)
  rows = rows + 1;
 System.Drawing.Point gridSize = LorlaRel.RTL.__Global.Point(
    cols, rows);
 return gridSize;
  }

  public TileIterator(DRAROVEL_LayerPixel layer, DRAROVEL_Extent extent, int tileSize, int margin) {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
    this.layer = layer;
    this.extent = extent;
    this.tileSize = tileSize;
    this.margin = margin;
    this.pixelSize = HydrologyUtils.PixelSize(this.layer);
    this.overlap = 2 * this.margin;
    this.step =
     this.tileSize - this.overlap;
    this.Reset();
  }

  public Rectangle CurrentTile() {
   TileIterator self = this;

  Point cell =
    self.tileCell(self.currentIndex, self.grid);
	     Rectangle rect = self.tileRect(cell, self.grid,
    self.areaWidth,
    self.areaHeight);
	     return rect;
  }

  /// <summary>
  /// Returns false and leaves the index unchanged once the last tile is current or when the grid is
  /// empty.
  /// </summary>
  public bool Next() {
 bool ok;
	 ok = this.layer != null &&
    this.currentIndex <
    this.tileCount -
    1;
 if(ok)
  this.currentIndex =
    this.currentIndex + 1;
 return ok;
  }

  /// <summary>
  /// When the extent differs from the layer's, only their common extent is tiled; an empty common
  /// extent gives a zero-size area and no tiles.
  /// </summary>
  public void Reset() {
   TileIterator self = this;

  this.currentIndex = -1;
  this.areaWidth =
    this.layer.BitWidth;
  this.areaHeight =
    this.layer.BitHeight;
  this.borders = LorlaRel.RTL.__Global.Rect(
    0, 0, 0, 0);
  DRAROVEL_Extent layerExtent =
    this.layer.Extent;
  if(!LorlaRel.RENNORIX.__Global.GisIsSameExtent(layerExtent,
    this.extent)) {
   DRAROVEL_Extent common = LorlaRel.RENNORIX.__Global.GisCommonExtent(
   layerExtent, this.extent);
   if(LorlaRel.RENNORIX.__Global.GisIsEmptyExtent(common)) {
    this.areaWidth = 0;
    this.areaHeight = 0;
   } else {
    // Borders are floored to whole pixels; top and bottom are measured from YMax and YMin. For
    // example, layer X 0..100 with 1-unit pixels and common X 10..90 gives 10 pixels on each side
    // and an area width of 80.
    this.borders = LorlaRel.RTL.__Global.Rect(
     LorlaRel.RTL.__Global.FloorS(
     (common.XMin -
     layerExtent.XMin) / this.pixelSize.X),
     LorlaRel.RTL.__Global.FloorS(
     (layerExtent.YMax -
     common.YMax) / this.pixelSize.Y),
     LorlaRel.RTL.__Global.FloorS(
     (layerExtent.XMax -
     common.XMax) / this.pixelSize.X),
     LorlaRel.RTL.__Global.FloorS(
     (common.YMin -
     layerExtent.YMin) / this.pixelSize.Y));
    this.areaWidth = this.areaWidth -
     this.borders.Left -
     this.borders.Right;
    this.areaHeight = this.areaHeight -
     this.borders.Top - this.borders.Bottom;
   }
  }

  // The pixel rectangle covering only the tiled part of the layer.
  this.area = LorlaRel.RTL.__Global.Rect(
    this.borders.Left, this.borders.Top,
    this.borders.Left +
    this.areaWidth,
    this.borders.Top +
    this.areaHeight);
  this.grid = self.computeGrid(this.areaWidth,
    this.areaHeight);
  this.tileCount = this.grid.X * this.grid.Y;

  }

  public int Count {
    get {
 return this.tileCount;
}
  }

  public DRAROVEL_LayerPixel Layer {
    get {
 return this.layer;
}
  }

  public DRAROVEL_Extent Extent {
    get {
 return this.extent;
}
  }

  [SpecialName]
  public int GetMargin() {
    return this.margin;
  }

  [SpecialName]
  public int GetTileSize() {
    return this.tileSize;
  }

  [SpecialName]
  public Rectangle GetArea() {
    return this.area;
  }

}
}
