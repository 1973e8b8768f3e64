using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared integer slot, zero until assigned, and visible to every thread.
  /// </summary>
  internal static class IntHolder1
  {
    public static int Value;
  } // end of class IntHolder1
} // end of namespace Internal
