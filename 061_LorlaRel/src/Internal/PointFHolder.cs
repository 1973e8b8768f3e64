using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared floating-point point, (0,0) until assigned.
  /// </summary>
  internal static class PointFHolder
  {
    public static System.Drawing.PointF Value;
  } // end of class PointFHolder
} // end of namespace Internal
