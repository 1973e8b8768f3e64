using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared image reference; null until set, and disposal belongs elsewhere.
  /// </summary>
  internal static class ImageHolder
  {
    public static System.Drawing.Image Value;
  } // end of class ImageHolder
} // end of namespace Internal
