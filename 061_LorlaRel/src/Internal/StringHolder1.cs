using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared string slot; null until assigned, which differs from an empty string.
  /// </summary>
  internal static class StringHolder1
  {
    public static string Value;
  } // end of class StringHolder1
} // end of namespace Internal
