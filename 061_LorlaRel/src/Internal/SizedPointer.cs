using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Native pointer together with its byte size.
  /// </summary>
  [System.CLSCompliant(false)]
  internal struct SizedPointer
  {
    internal uint Size;

    internal nint Pointer;
  } // end of class SizedPointer
} // end of namespace Internal
