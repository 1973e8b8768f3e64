/*
 * Wraps one native pointer in a public field, laid out like HandleBox1.
 */
#pragma warning disable 1591
using System;

namespace Internal
{
  internal struct HandleBox2
  {
    public IntPtr  Handle;
  }
}
