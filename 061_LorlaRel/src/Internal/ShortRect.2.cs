using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Rectangle with 16-bit coordinates, so each value must lie between -32768 and 32767.
  /// </summary>
  internal struct ShortRect
  {
    internal short Left;

    internal short Top;

    internal short Right;

    internal short Bottom;
  } // end of class ShortRect
} // end of namespace Internal
