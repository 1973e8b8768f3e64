using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Called with an MCU offset at a restart.
  /// </summary>
  internal delegate void RestartFunction(int _offset_mcu);
} // end of namespace Internal
