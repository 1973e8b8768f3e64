/*
 * Wraps one IntPtr handle in a public field; its default value is IntPtr.Zero.
 */
#pragma warning disable 1591
using System;

namespace Internal
{
  internal struct HandleBox4
  {
    public IntPtr  Handle;
  }
}
