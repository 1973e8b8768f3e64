using System;
using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// A native handle with its flags.
  /// </summary>
  internal struct FlaggedHandle
  {
    public uint Flags;

    public nint Handle;
  } // end of class FlaggedHandle
} // end of namespace Internal
