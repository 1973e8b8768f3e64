using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared signed 16-bit slot, range -32768 to 32767.
  /// </summary>
  internal static class ShortHolder1
  {
    public static short Value;
  } // end of class ShortHolder1
} // end of namespace Internal
