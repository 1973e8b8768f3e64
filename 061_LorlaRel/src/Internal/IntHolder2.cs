using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Second shared integer slot, kept separate from the other integer slots.
  /// </summary>
  internal static class IntHolder2
  {
    public static int Value;
  } // end of class IntHolder2
} // end of namespace Internal
