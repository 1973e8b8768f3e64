using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Third unsigned 32-bit slot, kept separate from the others.
  /// </summary>
  internal static class UIntHolder3
  {
    public static uint Value;
  } // end of class UIntHolder3
} // end of namespace Internal
