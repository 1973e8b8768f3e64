using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Untyped shared slot; readers must cast, and it is null until set.
  /// </summary>
  internal static class ObjectHolder1
  {
    public static object Value;
  } // end of class ObjectHolder1
} // end of namespace Internal
