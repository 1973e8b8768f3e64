namespace Internal
{
  /// <summary>
  /// State of the LZW decoder of DRAROVEL_LayerGIF (GifLzwDecoder.dec_state), written from its use:
  /// the minimum code size (yVxJ), the current code size (yVxd), the clear code (sVxy), the end
  /// code (wVxG), the highest literal code (GVxW), the count of data bytes read (bVxo), the
  /// read position in them (QVxr, with bitsUsed bits of that byte taken) and the line being
  /// written (bVxH, with step and pass of the interlace order).
  /// </summary>
  internal struct GifLzwState
  {
    internal int yVxJ ;
    internal int yVxd ;
    internal int sVxy ;
    internal int wVxG ;
    internal int GVxW ;
    internal int bVxo ;
    internal int QVxr ;
    internal int bitsUsed ;
    internal int bVxH ;
    internal int step ;
    internal int pass ;
  }
}
