using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Native-style callback that passes an event handle, a status code and an opaque user pointer.
  /// </summary>
  internal unsafe delegate void EventCallback(nint _event, int _cl_int, void* _p);
} // end of namespace Internal
