/*
 * Wraps one native pointer; HandleBox1 through HandleBox5 all share this layout.
 */
#pragma warning disable 1591
using System;

namespace Internal
{
  internal struct HandleBox3
  {
    public IntPtr Handle;
  }
}
