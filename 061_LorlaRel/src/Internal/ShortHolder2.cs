using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Second signed 16-bit slot, separate from the first.
  /// </summary>
  internal static class ShortHolder2
  {
    public static short Value;
  } // end of class ShortHolder2
} // end of namespace Internal
