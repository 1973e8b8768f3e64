namespace Internal
{
  /// <summary>
  /// State of the LZW decoder of DRAROVEL_LayerGIF (GifLzwDecoder.dec_state), written from its use:
  /// the minimum code size (minCodeSize), the current code size (codeSize), the clear code (clearCode), the end
  /// code (endCode), the highest literal code (lastLiteral), the count of data bytes read (dataCount), the
  /// read position in them (dataPos, with bitsUsed bits of that byte taken) and the line being
  /// written (row, with step and pass of the interlace order).
  /// </summary>
  internal struct GifLzwState
  {
    internal int minCodeSize ;
    internal int codeSize ;
    internal int clearCode ;
    internal int endCode ;
    internal int lastLiteral ;
    internal int dataCount ;
    internal int dataPos ;
    internal int bitsUsed ;
    internal int row ;
    internal int step ;
    internal int pass ;
  }
}
