using BranoMex.Elements.System;
using System.IO;
namespace Internal
{
  /// <summary>
  /// Shared seek origin; its zero value is SeekOrigin.Begin.
  /// </summary>
  internal static class SeekOriginHolder
  {
    public static System.IO.SeekOrigin Value;
  } // end of class SeekOriginHolder
} // end of namespace Internal
