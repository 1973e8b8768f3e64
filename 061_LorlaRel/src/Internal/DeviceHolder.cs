using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Holds a device reference, null until assigned; nothing here disposes it.
  /// </summary>
  internal static class DeviceHolder
  {
    public static SharpDX.Direct3D9.Device Value;
  } // end of class DeviceHolder
} // end of namespace Internal
