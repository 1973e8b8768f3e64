using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Fourth shared integer slot, zero until assigned.
  /// </summary>
  internal static class IntHolder4
  {
    public static int Value;
  } // end of class IntHolder4
} // end of namespace Internal
