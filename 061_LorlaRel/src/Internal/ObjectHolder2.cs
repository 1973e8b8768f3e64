using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Second untyped slot, kept separate from the other object slots.
  /// </summary>
  internal static class ObjectHolder2
  {
    public static object Value;
  } // end of class ObjectHolder2
} // end of namespace Internal
