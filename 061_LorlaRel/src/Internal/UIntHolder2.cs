using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Second unsigned 32-bit slot, kept separate from the others.
  /// </summary>
  internal static class UIntHolder2
  {
    public static uint Value;
  } // end of class UIntHolder2
} // end of namespace Internal
