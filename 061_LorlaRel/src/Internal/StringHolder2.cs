using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Second string slot, kept separate from the first.
  /// </summary>
  internal static class StringHolder2
  {
    public static string Value;
  } // end of class StringHolder2
} // end of namespace Internal
