using System.Text;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared encoding reference; null until assigned, so readers must check.
  /// </summary>
  internal static class EncodingHolder
  {
    public static System.Text.Encoding Value;
  } // end of class EncodingHolder
} // end of namespace Internal
