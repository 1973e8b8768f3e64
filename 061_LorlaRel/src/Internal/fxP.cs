using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Three-float point.
  /// </summary>
  [System.CLSCompliant(false)]
  internal struct Point3F
  {
    internal float X;

    internal float Y;

    internal float Z;
  } // end of class Point3F

  /// <summary>
  /// Native program build callback carrying an opaque user pointer.
  /// </summary>
  internal unsafe delegate void ProgramBuildCallback(nint _program, void* _user_data);
} // end of namespace Internal
