using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Two-float vector.
  /// </summary>
  [System.CLSCompliant(false)]
  internal struct Vector2F
  {
    internal float X;

    internal float Y;
  } // end of class Vector2F
} // end of namespace Internal
