/*
 * Holds a single native handle and has the same shape as HandleBox4.
 */
#pragma warning disable 1591
using System;

namespace Internal
{
  internal struct HandleBox5
  {
    public IntPtr  Handle;
  }
}
