using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Pointer-sized integer slot: 4 bytes in a 32-bit process and 8 bytes in a 64-bit one.
  /// </summary>
  internal static class NativeIntHolder1
  {
    public static nint Value;
  } // end of class NativeIntHolder1
} // end of namespace Internal
