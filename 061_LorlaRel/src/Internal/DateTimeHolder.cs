using System;
using BranoMex.Elements.System;
namespace Internal
{
  internal static class DateTimeHolder
  {
    /// <summary>
    /// Shared date slot; defaults to DateTime.MinValue.
    /// </summary>
    public static System.DateTime Value;
  } // end of class DateTimeHolder
} // end of namespace Internal
