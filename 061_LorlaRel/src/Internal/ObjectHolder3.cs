using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Third untyped slot, null until assigned.
  /// </summary>
  internal static class ObjectHolder3
  {
    public static object Value;
  } // end of class ObjectHolder3
} // end of namespace Internal
