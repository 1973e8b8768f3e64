using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Native memory object callback carrying an opaque user pointer.
  /// </summary>
  internal unsafe delegate void MemObjectCallback(nint _memob, void* _user_data);
} // end of namespace Internal
