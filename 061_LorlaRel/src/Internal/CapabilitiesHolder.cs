using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Shared slot for device capabilities, zero-filled until read from a device.
  /// </summary>
  internal static class CapabilitiesHolder
  {
    public static SharpDX.Direct3D9.Capabilities Value;
  } // end of class CapabilitiesHolder
} // end of namespace Internal
