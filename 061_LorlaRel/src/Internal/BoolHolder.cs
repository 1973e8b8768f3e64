using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared flag, false until assigned.
  /// </summary>
  internal static class BoolHolder
  {
    public static bool Value;
  } // end of class BoolHolder
} // end of namespace Internal
