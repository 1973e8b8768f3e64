#pragma warning disable 1591
using System;

namespace Internal
{

  /// <summary>
  /// ECW bit field format.
  /// </summary>
  internal static class EcwBitFields
  {
    // Core input/output flags, which apply to both encoding and decoding
    /// <summary>
    ///   JP2 support
    /// </summary>
    public const Int32   EnableJp2 =    0x0001;    // Enable JP2
    /// <summary>
    ///   JPIP INPUT support
    /// </summary>
    public const Int32   EnableJpip =    0x0002;    // Enable JPIP
    /// <summary>
    ///   Original ECW-JPEG 2000 format
    /// </summary>
    public const Int32   EnableOldEcw =    0x0004;    // Enable old ECW format
    /// <summary>
    ///   JPIP OUTPUT support
    /// </summary>
    public const Int32   EnableJpipEncode =    0x0008;    // Enable JPIP encode
    /// <summary>
    ///   Also include JP2 header
    /// </summary>
    public const Int32   SourceIsJp2 =    0x0010;    // Data source is JP2
    /// <summary>
    ///   Also include JPC header
    /// </summary>
    public const Int32   SourceIsJpc =    0x0020;    // Data source is JPC
    /// <summary>
    ///   Input/Output USES selected rate as a ratio (default is 0)
    /// </summary>
    public const Int32   RatioNotPercent =    0x0040;    // Ratio is not percent
    /// <summary>
    ///   Input/Output USES selected rate as an absolute byte count (default is 0)
    /// </summary>
    public const Int32   RatioAbsoluteSize =    0x0080;    // Ratio as absolute size
    // Core input flags
    /// <summary>
    ///   local file only
    /// </summary>
    public const Int32   LocalFileOnly =    0x0100;    // Open data source for local file access
    /// <summary>
    ///   complete file/data source
    /// </summary>
    public const Int32   CompleteFile =    0x0200;    // Open data source for complete data/file access
    /// <summary>
    ///   original ECW only
    /// </summary>
    public const Int32   OldEcwOnly =    0x0400;    // Open data source for old ECW format access only
    /// <summary>
    ///   auto-detect from contents
    /// </summary>
    public const Int32   AutoDetect =    0x0800;    // Autodetect format type from opened data source
    /// <summary>
    ///   assume ECW always
    /// </summary>
    public const Int32   AssumeEcw =    0x1000;    // Don't autodetect - always assume ECW format data source
    /// <summary>
    ///   assume JPEG2000 always
    /// </summary>
    public const Int32   AssumeJpeg2000 =    0x2000;    // Don't autodetect - always assume JPEG2000 format data source
    /// <summary>
    ///   interactive input file/data source (JPIP)
    /// </summary>
    public const Int32   Interactive =    0x4000;    // Interactive communication with data source (JPIP)
    /// <summary>
    ///   non-blocking input (JPIP)
    /// </summary>
    public const Int32   NonBlocking =    0x8000;    // Open JPIP input in non-blocking mode
    /// <summary>
    ///   non-blocking but don't return until region ready
    /// </summary>
    public const Int32   NonBlockingWait =   0x10000;    // Open JPIP input in non-blocking mode and wait
    /// <summary>
    ///   verbose (JPIP)
    /// </summary>
    public const Int32   Verbose =   0x20000;    // Verbose output (JPIP)
    // Decompression flags
    /// <summary>
    ///   ratio(reQuantize) lower resolution decompression instead of ecwReduce (ECW/JP2 only)
    /// </summary>
    public const Int32   ReQuantize =   0x40000;    // Use reQuantize for lower resolution decompression (ECW/JP2 only)
    /// <summary>
    ///   Force full decompress even if header may indicate image is simple colours
    /// </summary>
    public const Int32   ForceFullDecompress =   0x80000;    // Force full decompress even if header may indicate image is simple colours
    /// <summary>
    ///   iridient decompression output always stored as shorts, but useful to hint default
    /// </summary>
    public const Int32   OutputShort =  0x100000;    // Output is and remains short array - no scaling or rounding
    // Encoding flags
    /// <summary>
    ///   include palette in output file
    /// </summary>
    public const Int32   AddPalette =  0x200000;      // Add palette to output

    // Table of Contents flags
    /// <summary>
    ///   Add Toc chunks in compressed file
    /// </summary>
    public const Int32   AddToc =  0x400000;      // Add Toc chunks in compressed file
    /// <summary>
    ///   Calculate optimal Toc chunk sizes to minimise server overhead
    /// </summary>
    public const Int32   OptimalToc =  0x800000;      // Calculate optimal Toc chunk sizes to minimise server overhead
    /// <summary>
    ///   Toc chunk 'marker resolution' lines shifted up a level from high to low res going down from the top
    /// </summary>
    public const Int32   TocShifted = 0x1000000;      // Toc chunk 'marker resolution' lines shifted up a level from high to low res going down from the top
    /// <summary>
    ///   Calculate optimal Toc chunk size in the presence of this monochrome palette
    /// </summary>
    public const Int32   TocMonochrome = 0x2000000;      // Calculate optimal Toc chunk size in the presence of this monochrome palette
    /// <summary>
    ///   Calculate optimal Toc chunk size in the presence of this colour monochrome palette
    /// </summary>
    public const Int32   TocColourMonochrome = 0x4000000;      // Calculate optimal Toc chunk size in the presence of this colour monochrome palette
    /// <summary>
    /// Bits 27 to 29 have no named meaning here and are not part of any preset combination below.
    /// </summary>
    public const Int32   Bit27 = 0x8000000;
    /// <summary>
    /// MemoryOnly, at bit 30, is a single bit and not a union of the flags above.
    /// </summary>
    public const Int32   Bit28 = 0x10000000;
    /// <summary>
    /// AllFlags is UInt32 because 0x80000000 exceeds Int32.MaxValue. BilFormat shares the value
    /// 0x1000000 with TocShifted, so the meaning of that bit depends on the context. NormalEcwInput
    /// 0x0004802B is EnableJp2 | EnableJpip | EnableJpipEncode | SourceIsJpc | NonBlocking |
    /// ReQuantize, that is 0x1 + 0x2 + 0x8 + 0x20 + 0x8000 + 0x40000.
    /// </summary>
    public const Int32   Bit29 = 0x20000000;
    //
    // Preset Combinations
    //
    /// <summary>
    ///   Memory only flags
    /// </summary>
    public const Int32   MemoryOnly = 0x40000000;      // Memory only flags
    /// <summary>
    ///   All flags
    /// </summary>
    public const UInt32  AllFlags = 0x80000000;      // All flags

    // Display format types
    /// <summary>
    ///   BIL format
    /// </summary>
    public const Int32   BilFormat = 0x1000000;  // BIL format
    /// <summary>
    ///   Normal input data source access as a ECW file
    /// </summary>
    public const Int32   NormalEcwInput = 0x0004802B;   // Normal input data source access as a ECW file
    /// <summary>
    ///   Normal input data source access in original ECW only mode
    /// </summary>
    public const Int32   NormalOldEcwInput = 0x00079ACB;      // Normal input data source access in original ECW only mode
    /// <summary>
    ///   All possible flags
    /// </summary>
    public const Int32   AllPossible = 0x00379ECB;      // All possible flags
  }
}
