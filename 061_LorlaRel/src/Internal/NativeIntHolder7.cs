using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Pointer-sized slot; zero until assigned.
  /// </summary>
  internal static class NativeIntHolder7
  {
    public static nint Value;
  } // end of class NativeIntHolder7
} // end of namespace Internal
