using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Sixth untyped slot, null until assigned.
  /// </summary>
  internal static class ObjectHolder6
  {
    public static object Value;
  } // end of class ObjectHolder6
} // end of namespace Internal
