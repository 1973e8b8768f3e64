using System;
using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Marked as not CLS-compliant because of the type of its Kind field.
  /// </summary>
  [System.CLSCompliant(false)]
  internal struct TypedHandle
  {
    public cvK Kind;

    public nint Handle;
  } // end of class TypedHandle
} // end of namespace Internal
