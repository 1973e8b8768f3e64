namespace Internal
{
  /// <summary>
  /// One colour of the WinForms colour wheel's hue table (DRAROVEL_ColorWheel.FColors), written
  /// from its callers: the red, green and blue bytes that prepareColors fills from its colour
  /// steps (pg9j red, Yg92 green, Og9P blue) and that the wheel fades toward white by distance.
  /// </summary>
  internal struct ColorWheelColor
  {
    public byte pg9j ;
    public byte Yg92 ;
    public byte Og9P ;
  }
}
