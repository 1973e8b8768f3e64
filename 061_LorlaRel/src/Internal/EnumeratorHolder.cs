using System.Collections;
using System.Collections.Generic;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Each closed type argument gets its own static slot, so the slot for int is separate from the
  /// one for string.
  /// </summary>
  internal static class EnumeratorHolder<T>
  {
    public static System.Collections.Generic.IEnumerator<T> Value;
  } // end of class EnumeratorHolder
} // end of namespace Internal
