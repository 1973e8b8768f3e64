using System.Collections.Generic;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// One slot for each distinct pair of type arguments; a default pair holds default key and value.
  /// </summary>
  internal static class KeyValuePairHolder<T,U>
  {
    public static System.Collections.Generic.KeyValuePair<T,U> Value;
  } // end of class KeyValuePairHolder
} // end of namespace Internal
