/*
 * Static raster helpers: pixel size from a layer's extent, conversions between indexes 0..7 and
 * the codes in __Global.wSe, neighbour offsets, and queue emptiness checks.
 */
namespace Internal{
using LorlaRel.RENNORIX;

internal class PixelUtils
{
  /// <summary>
  /// True only for 1, 2, 4 and so on up to 128; zero, negatives and values above 128 give false.
  /// </summary>
  public static bool IsPowerOfTwo(int value) {
 if(value < 0 || value > 128) return false;

	 return (value != 0) && ((value & (value - 1)) == 0);
  }

  /// <summary>
  /// Scans all eight entries and returns the last index whose code equals code, or -1 if none does.
  /// </summary>
  public static int DirectionIndex(int code) {
 int idx;
 int result = -1;
 int last = 7;

			    idx = 0;
 if(idx<=last){
	     last++;
	     do{
   if(code == LorlaRel.RENNORIX.__Global.wSe[idx])
    result = idx;
	    } while (!(++idx == last));
	   }
 return result;
  }

  /// <summary>
  /// Extent width over BitWidth and height over BitHeight; for example, 100 map units across 50
  /// pixels gives 2.
  /// </summary>
  public static DRAROVEL_Point PixelSize(DRAROVEL_LayerPixel layer) {
 DRAROVEL_Point size;
 DRAROVEL_Extent ext = layer.Extent;
 size =
    LorlaRel.RENNORIX.__Global.GisPoint((ext.XMax - layer.Extent.XMin) / layer.BitWidth,
    (layer.Extent.YMax - layer.Extent.YMin) / layer.BitHeight);
 return size;
  }

  /// <summary>
  /// direction is a table index 0..7, not a code; the row and column offsets come from two parallel
  /// tables.
  /// </summary>
  public static void Neighbour(int col, int row, int direction, ref int newCol, ref int newRow) {
 newRow = row + LorlaRel.RENNORIX.__Global.ISi[direction];
 newCol = col + LorlaRel.RENNORIX.__Global.ySB[direction];
  }

  public static int DirectionCode(int index) {
 int code;
 if(index < 0 || index > 7)
 return -1;
 code = LorlaRel.RENNORIX.__Global.wSe[index];
	 return code;
  }

  /// <summary>
  /// Codes below 16 are multiplied by 16 and the rest are divided by 16, so 1 becomes 16 and 32
  /// becomes 2; values that are not powers of two give -1.
  /// </summary>
  public static int OppositeDirection(int code) {
 int result;
 if(!PixelUtils.IsPowerOfTwo(code))
  return -1;
 if(code < 16)
  result = code * 16;
 else
  result = code / 16;
	 return result;
  }

  public static bool IsPointQueueEmpty(LorlaRel.RTL.TQueue<System.Drawing.Point> queue) {
 bool empty= queue.Count == 0;
 return empty;
  }

  public static bool IsPoint3DQueueEmpty(LorlaRel.RTL.TQueue<DRAROVEL_Point3DInt> queue) {
 bool empty= queue.Count == 0;
 return empty;
  }

  public PixelUtils() {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
  }

}
}
