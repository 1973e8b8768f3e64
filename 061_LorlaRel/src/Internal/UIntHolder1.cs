using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared unsigned 32-bit slot, zero until assigned.
  /// </summary>
  internal static class UIntHolder1
  {
    public static uint Value;
  } // end of class UIntHolder1
} // end of namespace Internal
