using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Fifth untyped slot, null until assigned.
  /// </summary>
  internal static class ObjectHolder5
  {
    public static object Value;
  } // end of class ObjectHolder5
} // end of namespace Internal
