namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   TIFF file header written first by the TIFF writer: little-endian byte order mark ("II"),
    ///   the TIFF version 42 and the first-directory offset, which is patched when the file is closed.
    /// </summary>
    internal static byte[]   QRx = new byte[] { 0x49, 0x49, 42, 0, 0, 0, 0, 0 } ;

    /// <summary>
    ///   Numerator of the X/Y resolution rational written by the TIFF writer (pixels per inch times pRI).
    /// </summary>
    internal static int      nRY ;

    /// <summary>
    ///   Denominator of the X/Y resolution rational written by the TIFF writer.
    /// </summary>
    internal static int      pRI ;

    /// <summary>
    ///   BitsPerSample values of an ARGB TIFF (four 8-bit samples).
    /// </summary>
    internal static ushort[] IRf = new ushort[] { 8, 8, 8, 8 } ;

    /// <summary>
    ///   BitsPerSample values of an RGB TIFF (three 8-bit samples).
    /// </summary>
    internal static ushort[] nRC = new ushort[] { 8, 8, 8 } ;
  }
}
