using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Third shared integer slot, zero until assigned.
  /// </summary>
  internal static class IntHolder3
  {
    public static int Value;
  } // end of class IntHolder3
} // end of namespace Internal
