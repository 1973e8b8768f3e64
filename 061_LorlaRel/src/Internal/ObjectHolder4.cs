using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Fourth untyped slot, null until assigned.
  /// </summary>
  internal static class ObjectHolder4
  {
    public static object Value;
  } // end of class ObjectHolder4
} // end of namespace Internal
