using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared unsigned 16-bit slot, range 0 to 65535.
  /// </summary>
  internal static class UShortHolder
  {
    public static ushort Value;
  } // end of class UShortHolder
} // end of namespace Internal
