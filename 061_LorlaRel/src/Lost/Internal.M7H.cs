namespace Internal
{
  /// <summary>
  /// One entry of the colour wheel's rainbow palette, written from its callers: ColorWheel fills
  /// the red, green and blue parts (WNMj, jNMM, KNMa) step by step and HueToColor hands one entry
  /// back; the colour dialog scales the three parts to the chroma it wants.
  /// </summary>
  internal struct M7H
  {
    public byte WNMj ;
    public byte jNMM ;
    public byte KNMa ;
  }
}
