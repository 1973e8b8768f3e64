using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Three-float vector.
  /// </summary>
  [System.CLSCompliant(false)]
  internal struct Vector3F
  {
    internal float X;

    internal float Y;

    internal float Z;
  } // end of class Vector3F
} // end of namespace Internal
