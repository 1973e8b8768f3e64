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

    /// <summary>
    ///   Tile types met while ADF grids are read, one slot per type (13 types and an end
    ///   slot); 51 marks a free slot. NR2 counts the tiles of each type.
    /// </summary>
    internal static byte[]   uRD = new byte[] { 51, 51, 51, 51, 51, 51, 51, 51, 51, 51, 51, 51, 51, 51 } ;

    /// <summary>
    ///   Number of ADF tiles read of each type listed in uRD.
    /// </summary>
    internal static int[]    NR2 = new int[ 14 ] ;
  }
}
