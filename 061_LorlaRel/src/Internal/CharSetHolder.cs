using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared character set slot.
  /// </summary>
  internal static class CharSetHolder
  {
    public static BranoMex.Elements.System.Set<char> Value;
  } // end of class CharSetHolder
} // end of namespace Internal
