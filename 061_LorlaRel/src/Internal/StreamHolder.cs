using BranoMex.Elements.System;
using System.IO;
namespace Internal
{
  /// <summary>
  /// Shared stream reference; nothing here closes it.
  /// </summary>
  internal static class StreamHolder
  {
    public static System.IO.Stream Value;
  } // end of class StreamHolder
} // end of namespace Internal
