using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared integer point, (0,0) until assigned.
  /// </summary>
  internal static class PointHolder
  {
    public static System.Drawing.Point Value;
  } // end of class PointHolder
} // end of namespace Internal
