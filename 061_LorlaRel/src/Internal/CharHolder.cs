using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared character slot holding the null character until assigned.
  /// </summary>
  internal static class CharHolder
  {
    public static char Value;
  } // end of class CharHolder
} // end of namespace Internal
