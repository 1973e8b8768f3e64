using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared touch input record, zero-filled until assigned.
  /// </summary>
  internal static class TouchInputHolder
  {
    public static LorlaRel.RTL.TOUCHINPUT Value;
  } // end of class TouchInputHolder
} // end of namespace Internal
