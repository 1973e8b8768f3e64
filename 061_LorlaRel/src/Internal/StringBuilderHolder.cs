using System.Text;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared builder; concurrent appends from two threads would mix their text.
  /// </summary>
  internal static class StringBuilderHolder
  {
    public static System.Text.StringBuilder Value;
  } // end of class StringBuilderHolder
} // end of namespace Internal
