/*
 * Declares an unsafe delegate given an event handle, a 32-bit integer and an untyped pointer,
 * returning nothing.
 */
#pragma warning disable 1591
using System;

using LorlaRel.RENNORIX;

namespace Internal
{
  internal unsafe delegate void EventCallback(
      IntPtr                _event,
      Int32                 _cl_int,
      void*                 _p
  );
}
