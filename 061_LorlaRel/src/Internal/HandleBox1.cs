/*
 * Wraps one native pointer; a default instance holds IntPtr.Zero as its handle.
 */
#pragma warning disable 1591
using System;

namespace Internal
{
  internal struct HandleBox1
  {
    public IntPtr  Handle;
  }
}
