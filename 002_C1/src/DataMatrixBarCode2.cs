/*
 * Turns the byte buffer prepared by the base class into a square or rectangular ECC200 Data Matrix
 * symbol and draws it. AllocateBuffer drives the pipeline: it picks or searches a symbol size,
 * splits the input into mode segments (one forced mode, or a mix of ASCII, C40, Text, X12, EDIFACT
 * and Base256 chosen by OptimizeSegments and ChooseMode), writes latch-prefixed codewords into
 * secondaryBytes, pads the rest, and appends interleaved Reed-Solomon codewords. OnEncoded then
 * places those codeword bits diagonally into the modules grid, and DrawSymbol renders each data
 * region with its finder border. GetDataLength and GetCodewordCount are the cost model shared by
 * the segment search, the size selection and the fixed-mode path, so they must stay in step with
 * the Encode* writers. The symbolSize field set in AllocateBuffer is read by every later step.
 */
using System;
using System.Collections.Generic;
using C1.BarCode;

// Implementation of the standard ECC200 encoding scheme.
internal class DataMatrixBarCode2 : DataMatrixBarCode
{
  /// <summary>
  /// Codeword values, limits and the symbol size table shared by the encoders; the shift and
  /// EDIFACT entries are values inside a mode rather than whole codewords.
  /// </summary>
  protected static class DataMatrixConstants
  {
    /// <summary>
    /// Input byte value treated as FNC1 throughout, as opposed to codeword 232 (Fnc1Ascii), which
    /// is what ASCII writes for it.
    /// </summary>
    public const byte Fnc1 = 0xF1; // fnc1
    public const byte MacroHeader05 = 0xF5; // 05 macro
    public const byte MacroHeader06 = 0xF6; // 06 macro
    public const byte StructuredAppend = 0xE9; // structured append
    public const byte Unlatch = 0xFE; // unlatch
    public const byte PadCodeword = 0x81; // padding
    public const byte UpperShift = 0xEB; // upper shift
    public const byte Fnc1Ascii = 0xE8; // fnc1 codeword
    public const byte Macro05Code = 0xEC; // 05 macro codeword
    public const byte Macro06Code = 0xED; // 06 macro codeword
    public const byte UpperShift3 = 0x9E; // upper shift in the shift 3 set
    public const byte Fnc1Replacement = 0x9B; // fnc1 in the shift 3 set
    public const byte Zero = 0x00;
    public const byte InvalidValue = 0xFF;

    public const byte LatchC40 = 0xE6; // latch to c40
    public const byte LatchBase256 = 0xE7; // latch to Base256
    public const byte LatchX12 = 0xEE; // latch to x12
    public const byte LatchText = 0xEF; // latch to text
    public const byte LatchEdifact = 0xF0; // latch to edifact
    public const byte UnlatchEnd = 0xFE; // return to ASCII (latch)
    public const byte EdifactUnlatch = 0x1F; // unlatch 
    public const byte RandomizeMultiplier = 149; // magic value for padding
    public const byte PadRandomMax = 253; // random padding
    public const byte MaxByte = 255;
    public const byte Base256LengthSplit = 249; // number of data bytes in Base256
    public const byte EdifactMask = 0x3F; // mask for EDIFACT values
    public const byte ByteMask = 255;
    /// <summary>
    /// Indexed by the shift level from GetShiftIndex: levels 1, 2 and 3 map to the C40/Text shift
    /// values 0, 1 and 2. Level 0 means no shift, and EncodeCharacter writes an entry only when the
    /// level is above 0, so entry 0 is never written.
    /// </summary>
    public static byte[] ShiftCodewords = new byte[] { 0xFF, 0x00, 0x01, 0x02 }; // shift prefixes

    /// <summary>
    /// Returned by the Capacity property.
    /// </summary>
    public const int CapacityLimit = 2178;
    /// <summary>
    /// Maximum number of symbols in a structured-append set; AllocateBuffer multiplies the byte
    /// limit by it and WriteStructuredAppend subtracts the symbol count from it.
    /// </summary>
    public const int RegionFactor = 16;   // number of structures

    // maximal look-ahead while choosing the encodation
    public const int MaxSegmentSpan = 50;

    /// <summary>
    /// Each entry is rows, columns, data codewords, error correction codewords, interleaved blocks,
    /// data regions, region rows and region columns. Indexes 0 to 23 are square sizes in rising
    /// capacity and 24 to 29 are rectangular; SelectSymbolSize relies on both that order and index
    /// 24, and a non-negative SymbolSize2 is used as a direct index. Region sizes exclude the two
    /// finder modules, e.g. 32x32 has 2x2 regions of 14x14: 2 * (14 + 2) = 32.
    /// </summary>
    internal static SymbolSize[] SymbolSizes = new SymbolSize[] { // square sizes
				new SymbolSize(10, 10, 3, 5, 1, 1, 8, 8),
				new SymbolSize(12, 12, 5, 7, 1, 1, 10, 10),
				new SymbolSize(14, 14, 8, 10, 1, 1, 12, 12),
				new SymbolSize(16, 16, 12, 12, 1, 1, 14, 14),
				new SymbolSize(18, 18, 18, 14, 1, 1, 16, 16),
				new SymbolSize(20, 20, 22, 18, 1, 1, 18, 18),
				new SymbolSize(22, 22, 30, 20, 1, 1, 20, 20),
				new SymbolSize(24, 24, 36, 24, 1, 1, 22, 22),
				new SymbolSize(26, 26, 44, 28, 1, 1, 24, 24),
				new SymbolSize(32, 32, 62, 36, 1, 4, 14, 14),
				new SymbolSize(36, 36, 86, 42, 1, 4, 16, 16),
				new SymbolSize(40, 40, 114, 48, 1, 4, 18, 18),
				new SymbolSize(44, 44, 144, 56, 1, 4, 20, 20),
				new SymbolSize(48, 48, 174, 68, 1, 4, 22, 22),
				new SymbolSize(52, 52, 204, 84, 2, 4, 24, 24),
				new SymbolSize(64, 64, 280, 112, 2, 16, 14, 14),
				new SymbolSize(72, 72, 368, 144, 4, 16, 16, 16),
				new SymbolSize(80, 80, 456, 192, 4, 16, 18, 18),
				new SymbolSize(88, 88, 576, 224, 4, 16, 20, 20),
				new SymbolSize(96, 96, 696, 272, 4, 16, 22, 22),
				new SymbolSize(104, 104, 816, 336, 6, 16, 24, 24),
				new SymbolSize(120, 120, 1050, 408, 6, 36, 18, 18),
				new SymbolSize(132, 132, 1304, 496, 8, 36, 20, 20),
				new SymbolSize(144, 144, 1558, 620, 10, 36, 22, 22),

				// rectangular sizes
				new SymbolSize(8,  18,  5,   7,  1, 1, 6, 16),
				new SymbolSize(8,  32,  10,  11, 1, 2, 6, 14),
				new SymbolSize(12, 26,  16,  14, 1, 1, 10, 24),
				new SymbolSize(12, 36,  22,  18,1, 2, 10, 16),
				new SymbolSize(16, 36,  32,  24,1, 2, 14, 16),
				new SymbolSize(16, 48,  49,  28,1, 2, 14, 22)
    }; // the symbol sizes
  }

  /// <summary>
  /// ClassifyChar never returns Reserved.
  /// </summary>
  private enum CharClass
  {
    Reserved = 0,
    Digit, // number               0-9
    UpperLetter, // capital letter       A-Z
    LowerLetter, // lowercase letter     a-z
    Symbol, // other standard ASCII characters
    Extended, // "other control characters and extended ASCII"
    Fnc1Char, // special char
  }

  private static class DataMatrixCharset
  {
    public const byte MaxBasicAscii = 127;
    public const byte FirstExtendedAscii = 128;
    public const byte SpaceChar = 32;
    public const byte DigitZeroChar = 48;
    public const byte DigitNineChar = 57;
    public const byte LowerAChar = 97;
    public const byte LowerZChar = 122;
    public const byte UpperAChar = 65;
    public const byte UpperZChar = 90;

    /// <summary>
    /// Bytes above 127 are either FNC1 (0xF1) or Extended. In the 0 to 127 range, anything outside
    /// the digit and letter ranges, including control characters and space, is Symbol. EncodeAscii
    /// picks its codeword form from the result.
    /// </summary>
    public static CharClass ClassifyChar(byte value)
    {
      if (value > 127)
      {
        return (value == (byte)DataMatrixConstants.Fnc1) ? CharClass.Fnc1Char : CharClass.Extended; // fnc1 : other control characters and extended ASCII
      }
      else if ((value >= DigitZeroChar) && (value <= DigitNineChar))
      {
        return CharClass.Digit; // number
      }
      else if ((value >= LowerAChar) && (value <= LowerZChar))
      {
        return CharClass.LowerLetter; // lowercase letter
      }
      else if ((value >= UpperAChar) && (value <= UpperZChar))
      {
        return CharClass.UpperLetter; // capital letter
      }
      else
      {
        return CharClass.Symbol; // other standard ASCII characters
      }
    }

    public static bool IsDigitChar(byte value)
    {
      return ((value >= DigitZeroChar) && (value <= DigitNineChar));
    }

    /// <summary>
    /// CR, '*', '&gt;' and space map to 0 to 3, digits to 4 to 13 ('0' (48) becomes 4) and capitals
    /// to 14 to 39 ('A' (65) becomes 14). Anything else yields 255, which callers treat as not
    /// encodable in X12.
    /// </summary>
    public static byte GetX12Value(byte value)
    {
      switch (ClassifyChar(value))
      {
        case CharClass.Digit: // number
          return (byte)(value - 44);
        case CharClass.UpperLetter: // capital letter
          return (byte)(value - 51);
        default: // special: Shift, Termination, etc.
          switch (value)
          {
            case 13:
              return 0; // carriage return
            case 42:
              return 1; // "*"
            case 62:
              return 2; // ">"
            case 32:
              return 3; // space
            default:
              return 255;
          }
      }
    }

    /// <summary>
    /// Keeps the low six bits of bytes 32 to 94, e.g. 'A' (65) becomes 1 and space stays 32; bytes
    /// outside that range give 255.
    /// </summary>
    public static byte GetEdifactValue(byte value)
    {
      if ((value < 32) || (value > 94))
      {
        return 255;
      }
      return (byte)(value & 0x3F);
    }

    /// <summary>
    /// Returns the value within the set that GetShiftIndex picks for the same byte, so the two
    /// methods must change together. C40 puts capitals in the basic set (values 14 to 39), and Text
    /// puts lowercase letters there; the other letter case goes to shift 3 as 1 to 26. Example: 'a'
    /// (97) gives 1 in C40 and 14 in Text. Above 127, only 0x9B and 0x9E are accepted; callers
    /// reduce other upper bytes by 128 first, and any other upper byte throws.
    /// </summary>
    public static byte GetC40TextValue(DataMatrixEcc200EncodingMode mode, byte value)
    {
      if (mode == DataMatrixEcc200EncodingMode.X12)
        return GetX12Value(value);

      if (value < 32)
      {
        // Control characters 0 to 31 map to themselves in the shift 1 set.
        return value;
      }
      else if (value == 32)
      {
        return 3;
      }
      else if (value < 48)
      {
        return (byte)(value - 33);
      }
      else if (value < 58)
      {
        return (byte)(value - 44);
      }
      else if (value < 65)
      {
        return (byte)(value - 43);
      }
      else if (value < 91)
      {
        return (byte)((mode == DataMatrixEcc200EncodingMode.C40) ? value - 51 : value - 64);
      }
      else if (value < 96)
      {
        return (byte)(value - 69);
      }
      else if (value == 96)
      {
        return 0;
      }
      else if (value < 123)
      {
        return (byte)((mode == DataMatrixEcc200EncodingMode.C40) ? value - 96 : value - 83);
      }
      else if (value < 128)
      {
        return (byte)(value - 96);
      }
      else if ((value == 0x9B) || (value == 0x9E))
      {
        // 0x9B gives 27 (FNC1) and 0x9E gives 30 (upper shift), both in the shift 2 set.
        return (byte)(value - 128); // special symbols that takes one shift and one regular symbol
      }
      else
      {
        throw new ArgumentOutOfRangeException("value");
      }
    }

    /// <summary>
    /// Returns 0 for the basic set, or 1, 2 or 3 for the shift needed before the value from
    /// GetC40TextValue. X12 has no shifts, so it always answers 0. The byte ranges match
    /// GetC40TextValue case by case; upper bytes other than 0x9B and 0x9E fall to 3.
    /// </summary>
    public static byte GetShiftIndex(DataMatrixEcc200EncodingMode mode, byte value)
    {
      if (mode == DataMatrixEcc200EncodingMode.X12)
        return 0;

      if (value < 32)
      {
        return 1;
      }
      else if (value == 32)
      {
        return 0;
      }
      else if (value < 48)
      {
        return 2;
      }
      else if (value < 58)
      {
        return 0;
      }
      else if (value < 65)
      {
        return 2;
      }
      else if (value < 91)
      {
        return (byte)((mode == DataMatrixEcc200EncodingMode.C40) ? 0 : 3);
      }
      else if (value < 96)
      {
        return 2;
      }
      else if (value == 96)
      {
        return 3; // Text mode
      }
      else if (value < 123)
      {
        return (byte)((mode == DataMatrixEcc200EncodingMode.C40) ? 3 : 0);
      }
      else if (value == 0x9B || value == 0x9E)
      {
        return 2;
      }
      else
      {
        return 3;
      }
    }

    /// <summary>
    /// Turns one input byte into the C40, Text or X12 values it needs; EncodeTriples later packs
    /// these three to a codeword pair. FNC1 becomes 0x9B, which is encoded as shift 2 plus 27. In
    /// C40 or Text, an upper byte is prefixed with ShiftCodewords[2] and the upper shift value 30,
    /// then encoded as the byte minus 128. For example, 0xE1 in C40 yields 1, 30, 2, 1. X12 throws
    /// BadValue for FNC1, and any mode other than C40 or Text throws BadValue for upper bytes.
    /// </summary>
    public static byte[] EncodeCharacter(DataMatrixEcc200EncodingMode mode, byte value)
    {
      List<byte> result = new List<byte>();

      if (value == DataMatrixConstants.Fnc1) // fnc1?
      { 
        if (mode == DataMatrixEcc200EncodingMode.X12)
          throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue); // not applicable in x12 mode

        value = 0x9B; // fnc1 -> 0x9B
      }
      else if (value > 127)
      {
        if (mode == DataMatrixEcc200EncodingMode.C40 || mode == DataMatrixEcc200EncodingMode.Text)
        {
          result.Add(DataMatrixConstants.ShiftCodewords[2]); // shift 3
          result.Add(GetC40TextValue(mode, 0x9E)); // upper shift
          value -= 128;
        }
        else
        {
          throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue); // chars from 127 to 255 of Base256
        }
      }

      byte shift = GetShiftIndex(mode, value); // plain letter, number or one char
      if (shift > 0)
      {
        result.Add(DataMatrixConstants.ShiftCodewords[shift]);
      }

      result.Add(GetC40TextValue(mode, value));

      return result.ToArray();
    }
  }

  /// <summary>
  /// Module grid of the data area without finder borders, indexed [row, column]. Null marks a cell
  /// not yet placed, which PlaceModules tests so it does not overwrite cells.
  /// </summary>
  private bool?[,] modules;
  /// <summary>
  /// Starts as the 144x144 entry; AllocateBuffer may replace it, and the segment search budgets
  /// against whatever it holds at that point.
  /// </summary>
  private SymbolSize symbolSize = new SymbolSize(144, 144, 1558, 620, 10, 36, 22, 22);

  #region Overrides

  public override int Capacity { get { return DataMatrixConstants.CapacityLimit; } }

  // Encodes the data into the codewords of the symbol.
  protected override void AllocateBuffer()
  {
    base.AllocateBuffer();

    // The byte limit applies per symbol and is multiplied by 16 when structured append (IsEnabled)
    // spreads the data over several symbols.
    if (encodedBytes.Length > 3116 * (IsEnabled ? DataMatrixConstants.RegionFactor : 1))
      throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);

    // bytesAvailable is the write position in secondaryBytes and is passed by reference to every
    // writer below; dataInAllCodes is the read position in encodedBytes.
    int bytesAvailable = 0;
    int encodedDataSize = 0;
    int structure;
    int dataInAllCodes = 0;
    // XOR parity of the first byte of each structure's data; it is later mixed with the last input
    // byte to form the structured-append identifier.
    int crc = 0;
    int encCodeSize;
    int structuredCodes;

    // fixed symbol size, or the largest rectangular one
    if ((int)SymbolSize2 >= 0)
      symbolSize = DataMatrixConstants.SymbolSizes[(int)SymbolSize2];
    else if (SymbolSize2 == DataMatrixEcc200SymbolSize.RectangularAuto)
      symbolSize = DataMatrixConstants.SymbolSizes[DataMatrixConstants.SymbolSizes.Length - 1];

    // Without structured append, a leading macro 05/06 byte becomes its codeword at position 0 and
    // is skipped by the data search.
    if (!IsEnabled)
      CheckMacroPrefix(ref bytesAvailable, ref dataInAllCodes); // macro 05/06 prefix

    // Codeword budget for data after any header; e.g. the default 144x144 entry without a macro
    // leaves 1558.
    encCodeSize = symbolSize.DataCodewords;

    if (IsEnabled)
    {
      // the structured append header takes 4 codewords
      encCodeSize -= 4;
      encodedDataSize = 4;
    }
    else
    {
      encCodeSize -= bytesAvailable;
      encodedDataSize = bytesAvailable;
    }

    // Only X12 and EDIFACT are checked here, because those modes reject bytes outright.
    if (!CanEncodeAll(dataInAllCodes))
        throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);

    EncodedSegment[] resultStructure = null;

    structure = 0;

    structuredCodes = IsEnabled ? DataMatrixConstants.RegionFactor : 1;
    // All structures are walked in turn, including those before and after the requested one, so
    // the read position and parity cover every symbol's data.
    while (structure < structuredCodes && dataInAllCodes < encodedBytes.Length)
    {
      // parity over the data of all symbols
      crc ^= encodedBytes[dataInAllCodes];

      int segmentCodewords, segmentLength;
      // Each structure gets the same budget; segmentLength is the number of input bytes consumed
      // and segmentCodewords the number of codewords they need.
      EncodedSegment[] segments = EncodeSegments(dataInAllCodes, encCodeSize, out segmentCodewords, out segmentLength);
      dataInAllCodes += segmentLength;

      // keep the segments of this structure
      if (structure == ModuleCount)
      {
        resultStructure = segments;
        // encodedDataSize then holds header plus data codewords, which drives the automatic size
        // choice below.
        encodedDataSize += segmentCodewords;
      }
      structure++;
    }

    // Null means the data or the 16 structures ran out before ModuleCount was reached.
    if (resultStructure == null)
      throw new BarCodeException(BarCodeException.EnumErrorCode.InvalidStructureNumberDM);
    // Data left after all allowed structures does not fit.
    if (dataInAllCodes < encodedBytes.Length)
      throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);

    // The segment writers read symbolSize.DataCodewords, so an automatic size must be final before
    // they run.
    if ((int)SymbolSize2 < 0)
      symbolSize = SelectSymbolSize(SymbolSize2, encodedDataSize);

    // Fills positions 0 to 3, which were reserved earlier by encodedDataSize = 4; at this point
    // structure equals the number of symbols used.
    if (IsEnabled)
    {
      // structured append header
      WriteStructuredAppend(ref bytesAvailable, structure, (byte)(crc ^ encodedBytes[encodedBytes.Length - 1]));
    }

    // copying data codes to real codes array
    for (int i = 0; i < resultStructure.Length; ++i)
    {
      // Each non-ASCII writer starts with its own latch, and every writer advances bytesAvailable.
      EncodeSegment(resultStructure[i], ref bytesAvailable);
    }

    // Unused data codewords are filled with pad codewords before error correction runs.
    if (bytesAvailable < symbolSize.DataCodewords)
      AddPadding(bytesAvailable); // padding

    // Must run last: it reads all data codewords and writes the error correction codewords after
    // them.
    ComputeErrorCorrection(); // ECC calculation
  }

  #endregion

  #region Additional methods
  /// <summary>
  /// 236 and 237 are the macro 05 and macro 06 codewords (Macro05Code, Macro06Code). Both counters
  /// advance, so the header is charged to the budget and the prefix byte is not encoded again.
  /// </summary>
  private void CheckMacroPrefix(ref int numberOfBytes, ref int startdataChar) // check for first symbol with macro
  {
    byte prefix = encodedBytes[0];
    if (prefix == DataMatrixConstants.MacroHeader05 || prefix == DataMatrixConstants.MacroHeader06)
    {
      secondaryBytes[numberOfBytes++] = (prefix == DataMatrixConstants.MacroHeader05) ? (byte)236 : (byte)237;
      startdataChar++;
    }
  }

  /// <summary>
  /// In X12 or EDIFACT mode, passes every byte from from onward through GetC40TextValue and reports
  /// false on the first 255; other modes are accepted without checking.
  /// </summary>
  private bool CanEncodeAll(int from)
  {
    if (EncodingMode == DataMatrixEcc200EncodingMode.X12 || EncodingMode == DataMatrixEcc200EncodingMode.EDIFACT)
    {
      for (int i = from; i < encodedBytes.Length; ++i)
      {
        if (DataMatrixCharset.GetC40TextValue(EncodingMode, encodedBytes[i]) == 255)
          return false;
      }
    }

    return true;
  }

  /// <summary>
  /// Writes four codewords at pos: 233, then position and count, then two identifier bytes. The
  /// second codeword holds ModuleCount in the high nibble and 17 minus the symbol count in the low
  /// nibble; e.g. the first of three symbols gives 0 &lt;&lt; 4 | 14 = 14.
  /// </summary>
  private void WriteStructuredAppend(ref int pos, int dataCodes, byte crc)
  {
    secondaryBytes[pos++] = (byte)(DataMatrixConstants.StructuredAppend); // 233  -- structured append
    secondaryBytes[pos++] = (byte)(ModuleCount << 4 | (DataMatrixConstants.RegionFactor - dataCodes + 1));
    ushort addon = GetStructuredAppendId(dataCodes, crc);
    secondaryBytes[pos++] = (byte)(addon >> 8);
    secondaryBytes[pos++] = (byte)addon;
  }

  /// <summary>
  /// The high byte is parity % 254 + 1, which lies in 1 to 254 (parity 255 gives 2). The low byte
  /// is input length % 254 + 1, unless DataMode is nonzero, in which case DataMode is used as is.
  /// </summary>
  private ushort GetStructuredAppendId(int dataCodes, int crc)
  {
    byte mc = (byte)(crc % 254 + 1);
    byte tc = (DataMode == 0) ? (byte)(encodedBytes.Length % 254 + 1) : DataMode;

    return (ushort)((mc << 8) | tc);
  }

  /// <summary>
  /// A null limit counts as -2, and a non-negative value is a table index. -2 scans from index 0,
  /// while any other negative value scans only the rectangular entries from index 24. The first
  /// entry with enough data codewords wins, which relies on the table order. If none fits,
  /// ArgumentOutOfRangeException is thrown.
  /// </summary>
  private SymbolSize SelectSymbolSize(DataMatrixEcc200SymbolSize? limit, int requestedTotal)
  {
    int lim = (limit == null) ? -2 : (int)limit.Value;

    if (lim >= 0)
    { // known symbol size
      return DataMatrixConstants.SymbolSizes[lim];
    }
    else 
    {
      int i = ((lim == -2) ? 0 : 24); // square sizes, or rectangular sizes from 24

      for (; i < DataMatrixConstants.SymbolSizes.Length; ++i) // search smallest symbol in list
      {
        if (DataMatrixConstants.SymbolSizes[i].DataCodewords >= requestedTotal)
        {
          return DataMatrixConstants.SymbolSizes[i];
        }
      }

      throw new ArgumentOutOfRangeException("codeLength");
    }
  }

  // splits the data into encoded segments;
  // codewords is the number of codewords needed by the segments,
  // length is the number of data bytes taken
  private EncodedSegment[] EncodeSegments(int dataIndex, int bytesPerRegion, out int codewords, out int length)
  {
    EncodedSegment[] resultRegion = null; // null is returned here, when dataIndex exceeds Length
    codewords = 0;
    length = 0;

    if (dataIndex < encodedBytes.Length)
    {
      // A fixed mode yields a single segment covering as many bytes as fit; Auto delegates to
      // OptimizeSegments.
      if (EncodingMode != DataMatrixEcc200EncodingMode.Auto)
      {
        if (EncodingMode == DataMatrixEcc200EncodingMode.C40 || EncodingMode == DataMatrixEcc200EncodingMode.Text || EncodingMode == DataMatrixEcc200EncodingMode.X12)
        {
          bytesPerRegion++; // the closing unlatch may be left out
        }

        length = FindMaximalLength(dataIndex, bytesPerRegion);
        EncodedSegment tr = new EncodedSegment(EncodingMode, dataIndex, length);
        // Cost is in mode units from GetDataLength, and Extra holds the codewords that
        // GetCodewordCount gives for that cost.
        tr.Cost = GetDataLength(tr.Mode, tr.Start, tr.Length);
        tr.Extra = GetCodewordCount(tr.Mode, tr.Cost, tr.Start, tr.Length);

        // An X12 segment that fills the raised budget exactly, with Cost % 3 equal to 2, is
        // shortened by one byte, and Length, Cost and Extra each drop by one to match.
        if (tr.Mode == DataMatrixEcc200EncodingMode.X12 && tr.Extra == bytesPerRegion && (tr.Cost % 3) == 2)
        {
          length -= 1;
          tr.Length -= 1;
          tr.Cost -= 1;
          tr.Extra -= 1;
        }

        resultRegion = new EncodedSegment[] { tr };
      }
      else
      {
        resultRegion = OptimizeSegments(dataIndex, bytesPerRegion, out length);
      }

      // Codewords are recounted from each segment's bytes, independent of Cost and Extra.
      for (int i = 0; i < resultRegion.Length; ++i)
      {
        codewords += GetSegmentCodewords(resultRegion[i]);

        if (i == resultRegion.Length - 1)
        {
          // A final C40 or Text segment, or an X12 segment with odd cost, is counted one codeword
          // less than GetCodewordCount gives.
          if (resultRegion[i].Mode == DataMatrixEcc200EncodingMode.C40 || resultRegion[i].Mode == DataMatrixEcc200EncodingMode.Text || (resultRegion[i].Mode == DataMatrixEcc200EncodingMode.X12 && (resultRegion[i].Cost & 1) == 1))
            codewords--; // while encoding these characters, length is always number of characters + 1
        }
      }
    }

    return resultRegion;
  }

  #endregion

  #region "Optimal" mode encodation

  /// <summary>
  /// Binary search for the longest run starting at from whose codeword count in EncodingMode is
  /// valid and at most maximalEncodedData. encodedIndex and last are the lower and upper absolute
  /// bounds. A length that makes GetDataLength negative, as when X12 or EDIFACT reject a byte,
  /// counts as too long, and the search assumes the count grows with length. The bounds move by
  /// sample plus or minus one, so the section after the loop re-tests the final candidate and falls
  /// back one byte if it does not fit.
  /// </summary>
  private int FindMaximalLength(int from, int maximalEncodedData) // lookup for data with max size, by aproximate method
  {
    int encodedIndex = from + 1;
    int last = encodedBytes.Length;
    int sample = (encodedIndex + last) / 2;
    int result = 0;
    int encodedLength = 0;

    #region very simple searching -- about log2 iterations
    while (encodedIndex < last)
    {
      sample = (encodedIndex + last) / 2;

      encodedLength = GetCodewordCount(this.EncodingMode, this.GetDataLength(this.EncodingMode, from, sample - from), from, sample - from);

      if (encodedLength < 0 || encodedLength > maximalEncodedData)
      {
        last = sample - 1; // prevent going out the upper bound
      }
      else
      {
        encodedIndex = sample + 1; // prevent going out the lower bound
      }
    }
    #endregion

    #region make sure that the length of data is the maximum possible
    if (encodedIndex > from)
    {
      if (sample < encodedIndex)
      {
        encodedLength = GetCodewordCount(this.EncodingMode, this.GetDataLength(this.EncodingMode, from, encodedIndex - from), from, encodedIndex - from);

        if (encodedLength < 0 || encodedLength > maximalEncodedData)
        {
          result = sample - from;
        }
        else
        {
          result = encodedIndex - from;
        }
      }
      else
      {
        sample = Math.Min(sample, encodedIndex);
        encodedLength = GetCodewordCount(this.EncodingMode, this.GetDataLength(this.EncodingMode, from, sample - from), from, sample - from);
        // still can go out the upper bound. Doing total checking
        if (encodedLength < 0 || encodedLength > maximalEncodedData)
        {
          result = sample - from - 1;
        }
        else
        {
          result = sample - from; // just safely exit
        }
      }
    }
    #endregion

    return Math.Max(0, result); // may appear negative
  }

  /// <summary>
  /// Extends the running segment while the mode repeats, adding lengths but not costs, and drops
  /// segments of length 0. An empty input gives an empty array. Only the first Start of a run is
  /// kept, so the input must be contiguous. Example: ASCII 3, ASCII 2, C40 6 becomes ASCII 5, C40
  /// 6.
  /// </summary>
  private EncodedSegment[] MergeSegments(EncodedSegment[] encoded) // joins neighbouring regions with the same encodation
  {
    List<EncodedSegment> result = new List<EncodedSegment>();

    if (encoded.Length != 0)
    {
      EncodedSegment merged = encoded[0];

      for (int i = 1; i < encoded.Length; ++i)
      {
        if (encoded[i].Mode != merged.Mode)
        {
          if (merged.Length > 0)
          {
            result.Add(merged);
          }

          merged.Mode = encoded[i].Mode;
          merged.Start = encoded[i].Start;
          merged.Length = encoded[i].Length;
        }
        else
        {
          merged.Length += encoded[i].Length;
        }
      }

      if (merged.Length > 0)
      {
        result.Add(merged);
      }
    }

    return result.ToArray();
  }

  /// <summary>
  /// Walks the input from from in the current mode, one step at a time: digit pairs in ASCII, a
  /// full triple in C40/Text/X12, four values in EDIFACT, or one byte in Base256. After each step
  /// it asks ChooseMode whether to switch. symbolsCount holds the codewords of closed segments
  /// against the dataPerRegion budget, and the walk stops when nothing fits or the open segment
  /// nears the budget. Any remaining budget is filled with ASCII bytes. length returns the bytes
  /// consumed, and the segments are returned merged.
  /// </summary>
  private EncodedSegment[] OptimizeSegments(int from, int dataPerRegion, out int length)
  {
    length = 0;
    List<EncodedSegment> result = new List<EncodedSegment>();

    #region Basic variables

    EncodedSegment crgn = new EncodedSegment(DataMatrixEcc200EncodingMode.ASCII, from, 0);
    int symbolsCount = 0;
    int current = from;
    bool switchedLatch = false;

    int barcodeLength = encodedBytes.Length;

    #endregion

    #region The actual algorythm begins here

    while (current < barcodeLength)
    {
      switchedLatch = false;

      switch (crgn.Mode)
      {
        #region Currently processing ASCII encodation
        case DataMatrixEcc200EncodingMode.ASCII:
          int nbDigits = 0;
					// Advances nbDigits by two while a full digit pair lies inside the data and
					// each pair, at one codeword, still fits in the budget.
					for ( ; current + nbDigits < encodedBytes.Length - 1 && symbolsCount + nbDigits / 2 < dataPerRegion && DataMatrixCharset.IsDigitChar(encodedBytes[current + nbDigits]) && DataMatrixCharset.IsDigitChar(encodedBytes[current + nbDigits + 1]); nbDigits += 2) { }

          if (nbDigits > 0) // 2 and more
          {
            crgn.Cost += nbDigits >> 1;
            current += nbDigits; // 2 and more 
            // With room left, the mode switch is skipped and the next pass resumes in ASCII, where
            // a non-digit ends the run.
            if (symbolsCount + nbDigits / 2 < dataPerRegion)
              continue; // regular finish
          }
          break;
        #endregion

        #region Currently processing C40, Text and X12 encodations
        case DataMatrixEcc200EncodingMode.C40:
        case DataMatrixEcc200EncodingMode.Text:
        case DataMatrixEcc200EncodingMode.X12:
          // Each byte adds 1, plus 1 for a shift, plus 2 more for the shift and upper shift of an
          // upper byte; e.g. 'a' in C40 adds 2. The step ends on a full triple (Cost divisible by
          // 3) or at the end of the data.
          while (true)
          {
            if (encodedBytes[current] > 127)
              crgn.Cost += 2; // two shifts for upper chars

            if (DataMatrixCharset.GetShiftIndex(crgn.Mode, encodedBytes[current]) > 0) // shift one
              crgn.Cost += 1;

            crgn.Cost += 1;
            current += 1;

            if (crgn.Cost % 3 == 0 || current >= barcodeLength)
            {
              break; // the end
            }
          }
          break;
        #endregion

        #region Currently pocessing EDIFACT
        case DataMatrixEcc200EncodingMode.EDIFACT:
          while (true)
          {
            crgn.Cost += 1;
            current += 1;

            // Four EDIFACT values share three codewords, so the step ends when Cost is a multiple
            // of 4.
            int nbDiff = crgn.Cost & 3;
            if (nbDiff == 0 || current >= barcodeLength)
              break;
          }
          break;
        #endregion

        #region Currently processing base256
        case DataMatrixEcc200EncodingMode.Base256:
          crgn.Cost += 1;
          current += 1;
          break;
        #endregion
      }

      #region Switching the mode
      int tmp = 0;
      // toSwitch is the budget still free once the open segment is counted.
      int toSwitch = dataPerRegion - (symbolsCount + GetCodewordCount(crgn.Mode, crgn.Cost, crgn.Start, current - crgn.Start));
      int inMinute = toSwitch;

      DataMatrixEcc200EncodingMode cto;

      // ChooseMode is retried with a shrinking threshold until the chosen mode's count for the tmp
      // bytes it examined fits in toSwitch.
      do
      {
        cto = ChooseMode(crgn.Mode, current, inMinute, out tmp);

        inMinute--;
      }
      while (inMinute > 0 && GetCodewordCount(cto, GetDataLength(cto, current, tmp), current, tmp) > toSwitch);

      // The counter always reaches zero here when toSwitch was 1 or less; the open segment is then
      // closed after the loop.
      if (inMinute <= 0)
        break; // no room left in the region

      // A mode change closes the open segment at current and opens an empty one in the new mode;
      // the closed segment's codewords move into symbolsCount.
      if (crgn.Mode != cto)
      {
        crgn.Length = current - crgn.Start;

        if (crgn.Length > 0)
        {
          result.Add(crgn);
          symbolsCount += GetCodewordCount(crgn.Mode, crgn.Cost, crgn.Start, crgn.Length);
        }

        crgn = new EncodedSegment(cto, current, 0);
        switchedLatch = true;
      }
      #endregion

      #region Regular ending (for x12 and edifact maximum size is dataPerRegion - 1)
      // The open segment may grow only while the total stays below dataPerRegion - 1 (one less for
      // EDIFACT, one more for Base256).
      tmp = dataPerRegion - 1;
      if (crgn.Mode == DataMatrixEcc200EncodingMode.EDIFACT)
        tmp--;
      if (crgn.Mode == DataMatrixEcc200EncodingMode.Base256)
        tmp++;

      if (symbolsCount + GetCodewordCount(crgn.Mode, crgn.Cost, crgn.Start, crgn.Length) >= tmp)
        break;

      // After an ASCII step without a switch, the next byte joins the ASCII segment at one unit,
      // so the walk moves past a byte that started no digit pair.
      if (switchedLatch == false && crgn.Mode == DataMatrixEcc200EncodingMode.ASCII) // in ASCII take the next byte as well
      {
        crgn.Cost += 1;
        current += 1;
      }
      #endregion
    }
    #endregion

    crgn.Length = current - crgn.Start;
    if (crgn.Length > 0)
    {
      result.Add(crgn);
      symbolsCount += GetCodewordCount(crgn.Mode, crgn.Cost, crgn.Start, crgn.Length); // need to know in case more region requested.
    }

    crgn = new EncodedSegment(DataMatrixEcc200EncodingMode.ASCII, current, 0);
    // Each leftover byte costs one codeword, or two for an upper byte other than FNC1 (241). Such
    // a byte is left out when only one codeword remains.
    for (; symbolsCount < dataPerRegion && current < encodedBytes.Length; symbolsCount++, current++)
    {
      if (encodedBytes[current] > 127 && encodedBytes[current] != 241)
      {
        if (symbolsCount < dataPerRegion - 1)
          symbolsCount++;
        else
          break;
      }
    }
    if (current > crgn.Start)
    {
      crgn.Length = current - crgn.Start;
      result.Add(crgn);
    }

    length = current - from;
    return MergeSegments(result.ToArray());
  }

  /// <summary>
  /// Look-ahead that estimates, byte by byte from current, the cost of continuing in each mode and
  /// returns the mode to use next; newData returns how many bytes were examined. Costs are held in
  /// encodersData, indexed by each mode's integer value. The current mode starts at 0, and outside
  /// ASCII every other mode starts one higher to pay for leaving. The scan stops at the end of the
  /// data, after about MaxSegmentSpan bytes, or once the cheapest rounded cost reaches maximalYet.
  /// C40 is returned when no rule picks a mode.
  /// </summary>
  private DataMatrixEcc200EncodingMode ChooseMode(DataMatrixEcc200EncodingMode currentMode, int current, int maximalYet, out int newData)
  {
    newData = 0; // length of untouched data in other than currentMode encodation

    bool isFaster = false;
    int totalData = current;

    #region Initialization of encodation methods
    double[] encodersData = new double[6] // these initial values casting (1, 1, 1, 1, 1, 1.25) to "ceiling decimals"
		{ 0, 1, 1, 1, 1, 1.25 };

    DataMatrixEcc200EncodingMode cPrefered = DataMatrixEcc200EncodingMode.C40;

    if (currentMode != DataMatrixEcc200EncodingMode.ASCII)
    {
      for (int i = 0; i < encodersData.Length; ++i)
        encodersData[i] += 1;
    }

    encodersData[(int)currentMode] = 0; // fixing current mode for better encodation
		#endregion

		while (current < encodedBytes.Length && current - totalData <= DataMatrixConstants.MaxSegmentSpan) // max size of encodation block, because of long decodation time on 144x144
    {
      newData++;

      byte bcurrent = encodedBytes[current];

      bool isTransparent = bcurrent == DataMatrixConstants.Fnc1; //checking during switching only
      bool isUpper = bcurrent > 127;

			int[] jumpPriority;
			int offsetting;

      #region Processing all encoders
      for (int i = 0; i < encodersData.Length; ++i)
      {
        switch ((DataMatrixEcc200EncodingMode)i)
        {
          case DataMatrixEcc200EncodingMode.ASCII:
            // A digit costs half a codeword because pairs share one, so '1' then '2' add 1 in
            // total. An upper byte first rounds the running cost up, then adds two for the upper
            // shift and the value.
            if (isUpper && !isTransparent)
              encodersData[i] = CeilRounded(encodersData[i]) + 2.0;
            else if (DataMatrixCharset.IsDigitChar(bcurrent))
              encodersData[i] += 0.5;
            else
              encodersData[i]++;
            break;

          // A basic value costs 2/3 codeword and a shifted one 4/3. An upper byte (four values)
          // costs 8/3, and FNC1 (shift plus value) costs 4/3.
          case DataMatrixEcc200EncodingMode.C40:
          case DataMatrixEcc200EncodingMode.Text:
            if (isTransparent)
              encodersData[i] += 4 / 3d;
            else if (isUpper)
              encodersData[i] += 8 / 3d;
            else
              encodersData[i] += DataMatrixCharset.GetShiftIndex((DataMatrixEcc200EncodingMode)(i), bcurrent) == 0 ? 2 / 3d : 4 / 3d;
            break;

          // X12 values cost 2/3; bytes outside the set cost 10/3, and upper bytes cost 13/3.
          case DataMatrixEcc200EncodingMode.X12:
            if (isUpper)
              encodersData[i] += 13 / 3d;
            else if (DataMatrixCharset.GetX12Value(bcurrent) != 255)
              encodersData[i] += 2 / 3d;
            else
              encodersData[i] += 10 / 3d;
            break;

          // EDIFACT values cost 3/4, since four values fit in three codewords; other bytes cost
          // 13/4 and upper bytes 17/4.
          case DataMatrixEcc200EncodingMode.EDIFACT:
            if (isUpper)
              encodersData[i] += 17 / 4d;
            else if (DataMatrixCharset.GetEdifactValue(bcurrent) != 255)
              encodersData[i] += 3 / 4d;
            else
              encodersData[i] += 13 / 4d;
            break;

          case DataMatrixEcc200EncodingMode.Base256:
            encodersData[i]++;
            break;
        }
      }
      #endregion

      #region Preventing going to the next encodation
			// Once at least four bytes are seen, candidates are tried in this order against every
			// entry, including their own, with their cost plus one. The first one that passes goes
			// into cPrefered, and the scan carries on, so later passes or the final choice can
			// replace it.
			jumpPriority = new int[] { (int)DataMatrixEcc200EncodingMode.ASCII, (int)DataMatrixEcc200EncodingMode.Base256, (int)DataMatrixEcc200EncodingMode.EDIFACT, (int)DataMatrixEcc200EncodingMode.Text, (int)DataMatrixEcc200EncodingMode.X12, (int)DataMatrixEcc200EncodingMode.C40 };

      if (newData > 3) // check only within 4+ bytes
      {
        for (int i = 0; i < jumpPriority.Length; ++i)
        {
          bool smallest = true;
          var tmp = jumpPriority[i];
          var minimum = encodersData[tmp] + 1; // plus upper shift

          for (int j = 0; j < encodersData.Length; ++j)
          {
            switch ((DataMatrixEcc200EncodingMode)tmp)
            {
              case DataMatrixEcc200EncodingMode.ASCII:
                // ASCII passes when no entry is below its cost plus one.
                if (encodersData[j] < minimum)
                  smallest = false;
                break;

              case DataMatrixEcc200EncodingMode.Base256:
                if ((j == 0 && encodersData[j] < minimum) || encodersData[j] <= minimum)
                  smallest = false;
                break;

              case DataMatrixEcc200EncodingMode.Text:
              case DataMatrixEcc200EncodingMode.X12:
              case DataMatrixEcc200EncodingMode.EDIFACT:
                if (encodersData[j] <= minimum) // encodeMode must be less than any other
                  smallest = false;
                break;

              case DataMatrixEcc200EncodingMode.C40:
                // For C40, when the entry is X12 or lies above the current minimum, minimum drops
                // by one and the entry is checked against it. A tie is settled by scanning this
                // look-ahead's bytes: the first byte with an X12 value below 3 (CR, '*' or '>')
                // returns X12 at once, a byte with no X12 value ends the scan, and otherwise C40
                // is returned.
                if (j != (int)DataMatrixEcc200EncodingMode.X12 && encodersData[j] <= minimum)
                  smallest = false;
                else
                {
                  minimum -= 1;

                  if (encodersData[j] < minimum) // c40 is smallest
                    smallest = false;
                  else if (encodersData[j] == minimum) // Check if a tie. Use X12 if the following bytes are in its charset
                  {
                    int tIdx = totalData;

                    while (tIdx <= current)
                    {
                      byte tChar = DataMatrixCharset.GetX12Value(encodedBytes[tIdx++]);
                      if (tChar < 3)
                      {
                        return DataMatrixEcc200EncodingMode.X12; // stop detecting procedure
                      }
                      else if (tChar == 255)
                      {
                        break; // stop detecting X12 in current subset
                      }
                    }

                    return DataMatrixEcc200EncodingMode.C40;
                  }
                }
                break;
            }

            if (!smallest) break; // no need to check anymore
          }

          if (smallest) // subset tmp can be chosen
          {
            cPrefered = (DataMatrixEcc200EncodingMode)tmp;
            break;
          }
        }
      }
      #endregion

      // and test if we can switch to another encodation
      current++;

      // offsetting finds the lowest rounded cost; reaching maximalYet with data still ahead ends
      // the scan with isFaster set.
      offsetting = 0;
      for (int i = 0; i < encodersData.Length; ++i)
      {
        if (CeilRounded(encodersData[i]) < CeilRounded(encodersData[offsetting]))
          offsetting = i; // try find the minimal value
      }

      if (current < encodedBytes.Length && CeilRounded(encodersData[offsetting]) >= maximalYet)
      {
        isFaster = true;
        break;
      }
    }

    // This block runs after every exit from the loop, since each exit meets one of its conditions.
    // Costs are rounded up, and the lowest wins, with the first index winning ties. ASCII or C40
    // is taken at once, while any other mode is taken only when strictly below every other entry;
    // otherwise cPrefered keeps its earlier value.
    if (current == encodedBytes.Length || current - totalData >= DataMatrixConstants.MaxSegmentSpan || isFaster)
    {
      int schoice = 0;

      for (int i = 0; i < encodersData.Length; ++i) // preparing data for better operation
      {
        encodersData[i] = CeilRounded(encodersData[i]); // set up all encoders to their data length in CEIL floor

        if (encodersData[i] < encodersData[schoice])
          schoice = i;
      }

      if (schoice == (int)DataMatrixEcc200EncodingMode.ASCII || schoice == (int)DataMatrixEcc200EncodingMode.C40)
      { // encoding with these encodings is always safe
        cPrefered = (DataMatrixEcc200EncodingMode)schoice; // ASCII or C40
      }
      else
      {
        bool smallest = true;
        double minimum = encodersData[schoice];

        for (int i = 0; i < encodersData.Length; ++i)
        {
          if (i != schoice && encodersData[i] <= minimum)
          {
            smallest = false;
            break;
          }
        }

        if (smallest) // encoding to the most space saving method
        {
          cPrefered = (DataMatrixEcc200EncodingMode)schoice;
        }
      }
    }

    return cPrefered;
  }

  /// <summary>
  /// Counts mode units for length bytes from index, before latches and packing; GetCodewordCount
  /// turns the count into codewords. ASCII counts a digit pair as 1 and an upper byte other than
  /// FNC1 as 2. C40 and Text add the shifts and the two extra values of an upper byte. X12 and
  /// EDIFACT return -1 at the first byte outside their set. Example: "AB12" in ASCII counts 1 + 1 +
  /// 1 = 3.
  /// </summary>
  private int GetDataLength(DataMatrixEcc200EncodingMode mode, int index, int length)
  {
    int tempLength = 0;
    byte symbol;

    for (int i = index; i < index + length; ++i)
    {
      symbol = encodedBytes[i];

      switch (mode)
      {
        case DataMatrixEcc200EncodingMode.ASCII:
          tempLength += (symbol > 127 && symbol != DataMatrixConstants.Fnc1) ? 2 : 1; // two ascii for an upper shift, excluding fnc1 symbol
          if (i < index + length - 1 && DataMatrixCharset.IsDigitChar(symbol) && DataMatrixCharset.IsDigitChar(encodedBytes[i + 1])) // for special pairs that takes 2 symbols and encoded as one
            i++; // skip next symbol
          break;

        case DataMatrixEcc200EncodingMode.C40:
        case DataMatrixEcc200EncodingMode.Text:
          if (symbol == DataMatrixConstants.Fnc1) // fnc1
          {
            symbol = 0x9B; // see EncodeCharacter for details
          }
          else if (symbol > 127)
          {
            tempLength += 2; // shift 3 and upper shift are included here
            symbol -= 128;
          }

          tempLength += (DataMatrixCharset.GetShiftIndex(mode, symbol) == 0) ? 1 : 2;
          break;

        case DataMatrixEcc200EncodingMode.X12:
          if (DataMatrixCharset.GetX12Value(symbol) == 255)
          {
            tempLength = -1; // not applicable for all ASCIIs
          }
          else
          {
            tempLength++;
          }
          break;

        case DataMatrixEcc200EncodingMode.EDIFACT:
          if (DataMatrixCharset.GetEdifactValue(symbol) == 255)
          {
            tempLength = -1; // not applicable for all ASCIIs
          }
          else
          {
            tempLength++;
          }
          break;

        case DataMatrixEcc200EncodingMode.Base256:
          tempLength++;
          break;
      }

      if (tempLength < 0) // x12 or edifact cannot encode this charset
      {
        return tempLength;
      }
    }

    return tempLength;
  }

  /// <summary>
  /// Converts a unit count into codewords including the latch, and passes -1 through. C40 and Text
  /// pack three values into two codewords and add a latch and an unlatch, so 5 values give 2 * 2 +
  /// 2 = 6. X12 subtracts one when a single value trails the last full triple, or when two trail
  /// and both bytes are digits. EDIFACT counts the unlatch as a value: 4 values give 5 / 4 * 3 + 1
  /// + 1 = 5. Base256 adds the latch and a length field, which takes two bytes above 249, so 300
  /// bytes give 303.
  /// </summary>
  private int GetCodewordCount(DataMatrixEcc200EncodingMode enc, int length, int index, int count) // get additional data length for encodation based on input
  {
    if (length < 0) return -1;

		int resultLength = 0;

    switch (enc)
    {
      case DataMatrixEcc200EncodingMode.ASCII:
        resultLength = length;
        break;

			case DataMatrixEcc200EncodingMode.C40:
			case DataMatrixEcc200EncodingMode.Text:
        resultLength = ((length + 2) / 3) * 2 + 2; // length of data in codewords + maximal shift back to ASCII
        break;

      case DataMatrixEcc200EncodingMode.X12:
        resultLength = ((length + 2) / 3) * 2 + 2;
        #region "No unlatching possible In X12"
        if (length % 3 == 1 || (length % 3 == 2 && DataMatrixCharset.IsDigitChar(encodedBytes[index + count - 2]) && DataMatrixCharset.IsDigitChar(encodedBytes[index + count - 1])))
              resultLength--;
        #endregion
        break;

      case DataMatrixEcc200EncodingMode.EDIFACT:
        length += 1;
        resultLength = (length / 4) * 3 + (length % 4) + 1; // +1 : for last 1, 2, 3, 4 symbols
        break;

      case DataMatrixEcc200EncodingMode.Base256:
        resultLength = length + 1 + ((length > 249) ? 2 : 1); // two characters for length between 250 and 1555
        break;
    }

    return resultLength;
  }

  /// <summary>
  /// Absorbs binary fraction error: three C40 values at 2/3 each can sum slightly above 2, and this
  /// still rounds to 2 rather than 3.
  /// </summary>
  private double CeilRounded(double value) // ceiling with a small tolerance
  {
    return Math.Ceiling(value - 0.00001);
  }
	#endregion

	#region "Free" routines
	/// <summary>
	/// Recomputed from the segment's own bytes, so merged segments, whose Cost is not summed, are
	/// counted in full.
	/// </summary>
	private int GetSegmentCodewords(EncodedSegment region) // get region data min length
  {
    return GetCodewordCount(region.Mode, GetDataLength(region.Mode, region.Start, region.Length), region.Start, region.Length);
  }

  private void EncodeSegment(EncodedSegment region, ref int symbols) // encode region array
  {
    switch (region.Mode)
    {
      case DataMatrixEcc200EncodingMode.ASCII:
        EncodeAscii(region.Start, region.Length, ref symbols);
        break;

      case DataMatrixEcc200EncodingMode.C40:
        EncodeC40(region.Start, region.Length, ref symbols);
        break;

      case DataMatrixEcc200EncodingMode.Text:
        EncodeTextMode(region.Start, region.Length, ref symbols);
        break;

      case DataMatrixEcc200EncodingMode.X12:
        EncodeX12(region.Start, region.Length, ref symbols);
        break;

      case DataMatrixEcc200EncodingMode.EDIFACT:
        EncodeEdifact(region.Start, region.Length, ref symbols);
        break;

      case DataMatrixEcc200EncodingMode.Base256:
        EncodeBase256(region.Start, region.Length, ref symbols);
        break;
    }
  }

  /// <summary>
  /// Writes one codeword per byte, two for upper bytes and one per digit pair, and a pair never
  /// reaches past from + length. Examples: 'A' (65) gives 66, "42" gives 4 * 10 + 2 + 130 = 172,
  /// 0xE9 gives 235 and then 233 - 127 = 106, and FNC1 gives 232.
  /// </summary>
  private void EncodeAscii(int from, int length, ref int symbols) // encoding ASCII
  {
    for (int i = from; i < from + length; ++i)
    {
      CharClass encodationClass = DataMatrixCharset.ClassifyChar(encodedBytes[i]);

      if (encodationClass == CharClass.Fnc1Char)
      {
        secondaryBytes[symbols++] = (byte)(DataMatrixConstants.Fnc1Ascii); // 232 fnc1
      }
      else if (encodationClass == CharClass.Extended)
      { // code extended: upper shift, then the symbol-127
        secondaryBytes[symbols++] = (byte)(DataMatrixConstants.UpperShift); // 235 upper shift
        secondaryBytes[symbols++] = (byte)(encodedBytes[i] - 127);
      }
      else if (i < from + length - 1 && encodationClass == CharClass.Digit && DataMatrixCharset.ClassifyChar(encodedBytes[i + 1]) == CharClass.Digit)
      {
        // 2 numeric symbols
        secondaryBytes[symbols++] = (byte)((encodedBytes[i] - 0x30) * 10 + (encodedBytes[i + 1] - 0x30) + 130);
        i += 1;
      }
      else
      {
        secondaryBytes[symbols++] = (byte)(encodedBytes[i] + 1); // ASCII value + 1
      }
    }
  }

  private void EncodeC40(int from, int length, ref int symbols) // encoding C40
  {
    EncodeTriples(DataMatrixEcc200EncodingMode.C40, from, length, ref symbols);
  }

  private void EncodeTextMode(int from, int length, ref int symbols) // encoding Text
  {
    EncodeTriples(DataMatrixEcc200EncodingMode.Text, from, length, ref symbols);
  }

  private void EncodeX12(int from, int length, ref int symbols) // encoding X12
  {
    EncodeTriples(DataMatrixEcc200EncodingMode.X12, from, length, ref symbols);
  }

  /// <summary>
  /// Writes the latch, converts all bytes to values through EncodeCharacter, then packs each three
  /// values v1, v2, v3 into 1600 * v1 + 40 * v2 + v3 + 1 as two codewords while at least two data
  /// codewords are free. Example: "ABC" in C40 is 14, 15, 16, giving 23017, written as 89 and 233.
  /// The tail handles values left over or a full symbol, and needsUnlatch decides whether 254
  /// closes the segment.
  /// </summary>
  private void EncodeTriples(DataMatrixEcc200EncodingMode mode, int from, int length, ref int symbols) // encoding C40/Text/X12
  {
    uint temp1 = 0;
    byte temp2 = 0;
    byte[] temp3 = null;
    Queue<byte> bytes = new Queue<byte>(); // saves bytes as they are readed

    int current = from;
    switch (mode)
    {
      case DataMatrixEcc200EncodingMode.C40:
        secondaryBytes[symbols++] = (byte)(DataMatrixConstants.LatchC40); // 230 latch to c40
        break;

      case DataMatrixEcc200EncodingMode.Text:
        secondaryBytes[symbols++] = (byte)(DataMatrixConstants.LatchText); // 239 latch to text 
        break;

      case DataMatrixEcc200EncodingMode.X12:
        secondaryBytes[symbols++] = (byte)(DataMatrixConstants.LatchX12); // 238 latch to x12 
        break;
    }

    while (current < from + length)
    {
      temp3 = DataMatrixCharset.EncodeCharacter(mode, encodedBytes[current++]); // get the "translation" between ASCII and the encodation mode
      for (int i = 0; i < temp3.Length; ++i)
      {
        bytes.Enqueue(temp3[i]);
      }
    }

    while ((symbols <= symbolSize.DataCodewords - 2) && // 2 for ecc200 filler
            (bytes.Count >= 3)) //  body loop
    {
      temp1 = 0;
      for (temp2 = 0; temp2 < 3; ++temp2) // forming triple
      {
        temp1 *= 40;
        temp1 += (uint)((bytes.Count > 0) ? bytes.Dequeue() : 0);
      }

      temp1 += 1;
      secondaryBytes[symbols++] = (byte)(temp1 >> 8);
      secondaryBytes[symbols++] = (byte)(temp1 & 0xFF);
    }

    // padding
    bool needsUnlatch = true;

    if (bytes.Count > 0)
    {
      // Leftover values (one or two, or more when space ran out) are handled according to how many
      // codewords remain.
      int available = symbolSize.DataCodewords - symbols;

      needsUnlatch = false;

      if (available >= 2)
      {
        // Re-encodes the last bytes.Count input bytes as ASCII, which relies on X12 producing
        // exactly one value per byte.
        if (mode == DataMatrixEcc200EncodingMode.X12)
        {
          secondaryBytes[symbols++] = (byte)DataMatrixConstants.Unlatch; // 254 unlatch
          EncodeAscii(current - bytes.Count, bytes.Count, ref symbols);
        }
        else
        {
          // C40 and Text fill the last triple with zero values and still add the unlatch if room
          // allows.
          needsUnlatch = true;
          // This part is for encodation methods C40 and Text
          temp2 = 0;
          temp1 = 0;

          for (; temp2 < 3; ++temp2) // forming triple
          {
            temp1 *= 40;
            temp1 += (uint)((bytes.Count > 0) ? bytes.Dequeue() : 0); // remaining places are filled with zeroes
          }

          temp1 += 1;
          secondaryBytes[symbols++] = (byte)(temp1 >> 8);
          secondaryBytes[symbols++] = (byte)(temp1 & 0xFF);
        }
      }
      else
      {
        // With fewer than two codewords free, only the last input byte is written, as ASCII.
        temp2 = encodedBytes[current - 1];

        // go back for 1 byte in x12, c40 or text
        if (mode == DataMatrixEcc200EncodingMode.X12)
        {
          EncodeAscii(current - 1, 1, ref symbols); // no additional unlatch required
        }
        else
        {
          // not x12, so c40 or text
          if (temp2 > 127) // unlatching with two shifts is useless
          {
            // For an upper last byte, the codeword at symbols - 2 becomes the unlatch and symbols
            // moves back one before the ASCII codewords are written.
            secondaryBytes[symbols - 2] = (byte)DataMatrixConstants.Unlatch; // unlatch 254
            symbols -= 1;
          }
          EncodeAscii(current - 1, 1, ref symbols);
        }
      }
    }

    // The unlatch is written only while a data codeword is still free.
    if (needsUnlatch && symbols < symbolSize.DataCodewords)
    {
      secondaryBytes[symbols++] = (byte)DataMatrixConstants.Unlatch; // 254 unlatch
    }
  }

  /// <summary>
  /// Writes latch 240, then packs four 6-bit values into three codewords while more than two data
  /// codewords are free. The unlatch value 31 follows the last data value inside the same block and
  /// sets emptyLast. A partial block is left-aligned into one, two or three codewords. Example:
  /// "ABC" gives 1, 2, 3, 31, i.e. 0x420DF, written as 4, 32 and 223.
  /// </summary>
  private void EncodeEdifact(int from, int length, ref int symbols)
  {
    secondaryBytes[symbols++] = (byte)DataMatrixConstants.LatchEdifact; // 240	Latch to EDIFACT encodation
    int inBlock = 0; // count of symbols readed (maximum 4)
    int block = 0; // 24 bits needed
    int i = from;
    bool emptyLast = false; // for padding

    while (i < from + length && symbolSize.DataCodewords - symbols > 2)
    {
      inBlock = 0;
      block = 0;
      while (inBlock < 4)
      {
        inBlock += 1;
        byte val = 0;

        if (i < from + length)
        {
          val = DataMatrixCharset.GetEdifactValue(encodedBytes[i++]);
          if (val == 255)
            throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);
        }
        else if (i == from + length)
        {
          val = (byte)DataMatrixConstants.EdifactUnlatch;
          emptyLast = true;
          i++;
        }
        else
        {
          // Past the unlatch there is nothing more to add, so the block closes short.
          inBlock--;
          break;
        }

        block <<= 6;
        block |= (byte)val;
      }

      switch (inBlock)
      {
        case 1: // 6 bits remains
          secondaryBytes[symbols++] = (byte)(block << 2);
          break;

        case 2: // 12 bits remains
          secondaryBytes[symbols++] = (byte)(block >> 4);
          secondaryBytes[symbols++] = (byte)(block << 4);
          break;

        case 3: // 18 bits remains
          secondaryBytes[symbols++] = (byte)(block >> 10);
          secondaryBytes[symbols++] = (byte)(block >> 2);
          secondaryBytes[symbols++] = (byte)(block << 6);
          break;

        case 4: // 24 bits remains == full block
          secondaryBytes[symbols++] = (byte)(block >> 16);
          secondaryBytes[symbols++] = (byte)(block >> 8);
          secondaryBytes[symbols++] = (byte)(block >> 0);
          break;
      }
    }

    if (i < from + length)
    {
      // Data that does not fit before the last two codewords is sent as ASCII from this point up
      // to the end of the segment.
      EncodeAscii(i, from + length - i, ref symbols); // encoding the tail that does not fit
    }
    else
    {
      // finalizing encodation
      if (!emptyLast && (symbols < symbolSize.DataCodewords - 2))
      { // need to check unlatch needed or not
        // Reached when the data ended on a block boundary: the unlatch 31 stands alone as 31 << 2
        // = 124.
        secondaryBytes[symbols++] = (byte)124; // 124	Unlatch from EDIFACT in a codeword of its own
      }
    }
  }

  /// <summary>
  /// Writes latch 231, a length field and the bytes, each randomized with the 255-state scheme
  /// keyed on its 1-based position. The index expression symbols++ runs before Randomize reads
  /// symbols. Lengths above 249 take two field bytes, 249 + length / 250 and then length % 250, so
  /// 300 gives 250 and 50.
  /// </summary>
  private void EncodeBase256(int from, int length, ref int symbols) // encoding Base256
  {
    secondaryBytes[symbols++] = (byte)DataMatrixConstants.LatchBase256; // 231 latch to base256
    if (length > DataMatrixConstants.Base256LengthSplit)
      secondaryBytes[symbols++] = Randomize((byte)(DataMatrixConstants.Base256LengthSplit + length / 250), symbols, 255); // 249

    secondaryBytes[symbols++] = Randomize((byte)(length % 250), symbols, 255);

    for (int i = from; i < from + length; ++i)
    {
      secondaryBytes[symbols++] = Randomize(encodedBytes[i], symbols, 255);
    }
  }

  /// <summary>
  /// The first pad codeword is 129 unchanged; later ones are randomized with the 253-state scheme
  /// at 1-based position i + 1. Example: index 11 gives 149 * 12 % 253 = 17, so 129 + 17 + 1 = 147.
  /// </summary>
  private void AddPadding(int pos) // padding
  {
    for (int i = pos; i < symbolSize.DataCodewords; ++i)
    {
      secondaryBytes[i] = (i == pos) ? DataMatrixConstants.PadCodeword : Randomize(DataMatrixConstants.PadCodeword, i + 1, 253);
    }
  }

  /// <summary>
  /// Splits the data codewords into BlockCount interleaved blocks, where block k takes codewords k,
  /// k + BlockCount and so on. Each block is encoded with ReedSolomonCoder, and its correction
  /// codewords are written back after the data with the same interleave. Example: 52x52 has 204
  /// data and 84 correction codewords in 2 blocks, so each block takes 102 and gets 42. For
  /// 144x144, 1558 / 10 = 155 is raised to 156, and the inner loop stops at DataCodewords, so the
  /// last two blocks take 155.
  /// </summary>
  private void ComputeErrorCorrection() // ECC calculation
  {
    // now slice all this data stream to interleaved blocks
    int inBlock = symbolSize.DataCodewords / symbolSize.BlockCount; // splitted data
    int size = symbolSize.EccCodewords / symbolSize.BlockCount; // all erasurecodes
    int i; // iterator

    if (symbolSize.Rows == 0x90) // 144? one data codeword more per block for 144x144
      inBlock++;

    byte[] tempData = new byte[inBlock];

    for (int interlace = 0; interlace < symbolSize.BlockCount; ++interlace)
    {
      int j = 0, pos = interlace;

      while (j < inBlock && pos < symbolSize.DataCodewords)
      {
        tempData[j] = secondaryBytes[pos];
        j++;
        pos += symbolSize.BlockCount;
      }

      // j is the actual block length, which may be below inBlock.
      byte[] erasureCode = ReedSolomonCoder.EncodeDataMatrix(tempData, 0, j, size); // encoding one stream
      
      // write result back to data

      pos = interlace;

      // With UseRectangular set on the 144x144 size, each block's correction codewords start two
      // block positions further on, modulo BlockCount.
      if (this.UseRectangular == true && symbolSize.Rows == 0x90) // 144x144
        pos = (pos + 2) % symbolSize.BlockCount;

      i = 0;
      while (i < erasureCode.Length)
      {
        secondaryBytes[symbolSize.DataCodewords + pos] = erasureCode[i];
        i++;
        pos += symbolSize.BlockCount;
      }
    }
  }
  #endregion

  #region Drawing routines

  /// <summary>
  /// Sizes the module grid after encoding. The number of regions along a side comes from
  /// RegionTotal, and the grid drops two finder modules per region in each direction. Example:
  /// 32x32 has 4 regions, 2 per side, giving 28x28; 8x32 has 2 regions in one row, giving 6 rows by
  /// 32 - 4 = 28 columns.
  /// </summary>
  protected override void OnEncoded()
  {
    base.OnEncoded();

    int savedRegions = this.GetRegionsPerSide(symbolSize.RegionTotal);

    // size of the data area without finders
    int dataInRow = symbolSize.RegionTotal / savedRegions;
    int dataInColumn = symbolSize.Rows - savedRegions * 2; // internal data square height
    int dataInRow2 = symbolSize.Columns - dataInRow * 2; // internal data square width 

    modules = new bool?[dataInColumn, dataInRow2];

    PlaceModules(dataInColumn, dataInRow2);
  }

  #region Drawing internal routines

  /// <summary>
  /// x is the row count and y the column count. Codewords are placed in order as 8-module shapes
  /// along diagonals that alternate up-right and down-left, starting at row 4, column 0, with
  /// corner shapes at fixed points chosen by the grid size. A cell that already has a value is
  /// skipped, and a bottom-right 2x2 left empty gets a fixed dark-on-diagonal pattern.
  /// </summary>
  private void PlaceModules(int x, int y)
  {
    int data = 0;
    int posX = 4;
    int posY = 0;

    #region Drawing that makes barcode image from the codewords

    do
    {
      #region Special cases: the corners
      if (posX == x && posY == 0)
        this.PlaceCorner1(x, y, data++);

      if (posX == x - 2 && posY == 0 && (y % 4) != 0)
        this.PlaceCorner2(x, y, data++);

      if (posX == x - 2 && posY == 0 && (y % 8) == 4)
        this.PlaceCorner3(x, y, data++);

      if (posX == x + 4 && posY == 2 && (y % 8) == 0)
        this.PlaceCorner4(x, y, data++);
      #endregion

      while (true)
      {
        #region Upper going to the end of the square
        if (posX < x && posY >= 0 && this.modules[posX, posY].HasValue == false)
          this.PlaceUtah(x, y, posX, posY, data++);
        
        // switching directions
        posX -= 2;
        posY += 2;
        #endregion

        if (posX < 0 || posY >= y)
          break;
      }

      posX += 1;
      posY += 3;

      #region Bottom going to the end of the square
      while (true)
      {
        if (posX >= 0 && posY < y && this.modules[posX, posY].HasValue == false)
          this.PlaceUtah(x, y, posX, posY, data++);

        // switching directions
        posX += 2;
        posY -= 2;

        if (posX >= x || posY < 0)
          break;
      }

      posX += 3;
      posY += 1;
      #endregion
    }
    while (posX < x || posY < y);
    #endregion

    #region Missed pixel needs to be filled!
    if (this.modules[x - 1, y - 1].HasValue == false)
    {
      this.modules[x - 1, y - 1] = this.modules[x - 2, y - 2] = new bool?(true);
      this.modules[x - 2, y - 1] = this.modules[x - 1, y - 2] = new bool?(false);
    }
		#endregion
	}

	/// <summary>
	/// Wraps coordinates that fall outside the grid: a negative row moves to the bottom with a
	/// column shift of 4 - ((x + 4) % 8), and a negative column moves to the right edge in the same
	/// way. Bit 1 is the most significant, because 1 &lt;&lt; 8 - text parses as 1 &lt;&lt; (8 -
	/// text).
	/// </summary>
	private void PlaceBit(int x, int y, int nbx, int nby, int pos, int text) // get the proper bit on the place
  {
    if (nbx < 0)
    {
      nbx += x;
      nby += 4 - (x + 4) % 8;
    }
    if (nby < 0)
    {
      nby += y;
      nbx += 4 - (y + 4) % 8;
    }

    byte mask = (byte)(1 << 8 - text); // variable "text" is 1 to 8, so mask is 128, 64, 32, 16, 8, 4, 2, 1

    this.modules[nbx, nby] = new bool?((this.secondaryBytes[pos] & mask) != 0);
  }

  /// <summary>
  /// Places a codeword's eight bits, row by row, in a 3x3 block ending at (posX, posY) without its
  /// top-right cell.
  /// </summary>
  private void PlaceUtah(int x, int y, int posX, int posY, int pos) // Standard base block
  {
    this.PlaceBit(x, y, posX - 2, posY - 2, pos, 1);
    this.PlaceBit(x, y, posX - 2, posY - 1, pos, 2);
    this.PlaceBit(x, y, posX - 1, posY - 2, pos, 3);
    this.PlaceBit(x, y, posX - 1, posY - 1, pos, 4);
    this.PlaceBit(x, y, posX - 1, posY, pos, 5);
    this.PlaceBit(x, y, posX, posY - 2, pos, 6);
    this.PlaceBit(x, y, posX, posY - 1, pos, 7);
    this.PlaceBit(x, y, posX, posY, pos, 8);
  }

  /// <summary>
  /// Used when the walk reaches (x, 0): the first three cells of the bottom row, then the last two
  /// cells of the top row and three cells down the last column.
  /// </summary>
  private void PlaceCorner1(int x, int y, int pos) // Edge case 1
  {
    this.PlaceBit(x, y, x - 1, 0, pos, 1);
    this.PlaceBit(x, y, x - 1, 1, pos, 2);
    this.PlaceBit(x, y, x - 1, 2, pos, 3);
    this.PlaceBit(x, y, 0, y - 2, pos, 4);
    this.PlaceBit(x, y, 0, y - 1, pos, 5);
    this.PlaceBit(x, y, 1, y - 1, pos, 6);
    this.PlaceBit(x, y, 2, y - 1, pos, 7);
    this.PlaceBit(x, y, 3, y - 1, pos, 8);
  }

  /// <summary>
  /// Used when the column count is not a multiple of 4: the last three cells of the bottom row,
  /// then the last four cells of the top row and one cell below its end.
  /// </summary>
  private void PlaceCorner2(int x, int y, int pos) // Edge case 2
  {
    this.PlaceBit(x, y, x - 3, 0, pos, 1);
    this.PlaceBit(x, y, x - 2, 0, pos, 2);
    this.PlaceBit(x, y, x - 1, 0, pos, 3);
    this.PlaceBit(x, y, 0, y - 4, pos, 4);
    this.PlaceBit(x, y, 0, y - 3, pos, 5);
    this.PlaceBit(x, y, 0, y - 2, pos, 6);
    this.PlaceBit(x, y, 0, y - 1, pos, 7);
    this.PlaceBit(x, y, 1, y - 1, pos, 8);
  }

  /// <summary>
  /// Used when the column count leaves 4 modulo 8: the last three cells of the bottom row, then the
  /// top-right cells as in PlaceCorner1.
  /// </summary>
  private void PlaceCorner3(int x, int y, int pos) // Edge case 3
  {
    this.PlaceBit(x, y, x - 3, 0, pos, 1);
    this.PlaceBit(x, y, x - 2, 0, pos, 2);
    this.PlaceBit(x, y, x - 1, 0, pos, 3);
    this.PlaceBit(x, y, 0, y - 2, pos, 4);
    this.PlaceBit(x, y, 0, y - 1, pos, 5);
    this.PlaceBit(x, y, 1, y - 1, pos, 6);
    this.PlaceBit(x, y, 2, y - 1, pos, 7);
    this.PlaceBit(x, y, 3, y - 1, pos, 8);
  }

  /// <summary>
  /// Used when the column count is a multiple of 8: the two bottom corners, then a 2x3 block at the
  /// top right.
  /// </summary>
  private void PlaceCorner4(int x, int y, int pos) // Edge case 4
  {
    this.PlaceBit(x, y, x - 1, 0, pos, 1);
    this.PlaceBit(x, y, x - 1, y - 1, pos, 2);
    this.PlaceBit(x, y, 0, y - 3, pos, 3);
    this.PlaceBit(x, y, 0, y - 2, pos, 4);
    this.PlaceBit(x, y, 0, y - 1, pos, 5);
    this.PlaceBit(x, y, 1, y - 3, pos, 6);
    this.PlaceBit(x, y, 1, y - 2, pos, 7);
    this.PlaceBit(x, y, 1, y - 1, pos, 8);
  }
  #endregion

  #region Additional for drawing

  /// <summary>
  /// The table holds only region totals 1, 2, 4, 16 and 36; the rectangular totals 1 and 2 both
  /// have one region vertically.
  /// </summary>
  private int GetRegionsPerSide(int fsize) // number of regions along one side
  {
    switch (fsize)
    {
      case 1: // 1 region
      case 2: // 2 regions side by side
        return 1;

      case 4: // 4 regions 2x2
        return 2;

      case 16: // 16 regions 4x4
        return 4;

      case 36: // 36 regions 6x6
        return 6;

      default:
        throw new ArgumentException("regions");
    }
  }

  /// <summary>
  /// temp1 is the value, temp2 the 1-based position and temp3 the state count (255 for Base256, 253
  /// for padding). The result is value + (149 * position) % states + 1, with states + 1 subtracted
  /// when it exceeds states + 1.
  /// </summary>
  private static byte Randomize(byte temp1, int temp2, byte temp3) // pseudo random state algorithm
  {
    int rand = (temp1 + ((149 * temp2) % temp3) + 1); // offset the remainder by data byte

    return ((byte)((rand > (temp3 + 1)) ? rand - temp3 - 1 : rand));
  }

  #endregion

  /// <summary>
  /// Resets ModuleSize to 250 and lets ApplyResolution adjust it when a Dpi is set. It then widens
  /// the module to RequestedSize.Width / columns when that is larger; a Width of -1 keeps the base
  /// size.
  /// </summary>
  protected override void ApplyMargins() // piece preparing for drawing
  {
    int numOfColumns = symbolSize.Columns;
    ModuleSize = 250; // x-type module base size

		if (Dpi != -1)
    {
      ApplyResolution();
		}

    double x = (RequestedSize.Width != -1) ? RequestedSize.Width / numOfColumns : ModuleSize;
    
    if (x < ModuleSize)
    {
      x = ModuleSize;
    }

    ModuleSize = x;

    base.ApplyMargins();
  }

  /// <summary>
  /// baseHeight, the drawn module height, is ModuleSize scaled by ScreenDpi / Dpi when a Dpi is
  /// set, and is at least 1. The returned size is columns and rows times ModuleSize, and baseWidth
  /// keeps the full width.
  /// </summary>
  protected override C1.Win.Interop.Size MeasureSymbol() // size calculation for line and piece
  {
    C1.Win.Interop.Size result = new C1.Win.Interop.Size(0, 0);
    int nc = this.symbolSize.Columns, mr = symbolSize.Rows; // columns, rows -- total symbol size both in units

    baseHeight = ModuleSize; // vertical rendering unit

    if (Dpi != -1)
    {
			baseHeight = baseHeight * ScreenDpi / Dpi; // recalculate minimum unit
    }

    if (baseHeight < 1)
    {
      baseHeight = 1; // at least 1 pixel per module
    }

    baseWidth = nc * ModuleSize;
    result.Width = (int)baseWidth;
    result.Height = (int)(mr * ModuleSize);

    return result;
  }

  /// <summary>
  /// Draws the regions row by row. Each region gets its finder border at (x, y) and its data one
  /// module in, read from modules at the region's row and column offset. A region steps right by
  /// RegionColumns + 2 modules and down by RegionColumns + 2 module heights.
  /// </summary>
  protected override void DrawSymbol(C1.BarCode.IDrawingDevice dev, System.Drawing.Color pref) // special code for drawing
  {
    int savedRegions = this.GetRegionsPerSide(symbolSize.RegionTotal);
		int dataInRow = symbolSize.RegionTotal / savedRegions; // means the number border columns/rows along X and Y coordinates
		
		double x = (0) * baseHeight, y = (0) * ModuleSize;

		for (int vector = 0; vector < savedRegions; ++vector)
		{
			x = (0) * ModuleSize;

			for (int column = 0; column < dataInRow; ++column)
			{
				this.DrawFinderPattern(dev, pref, x, y);
				this.DrawRegionData(dev, pref, x + ModuleSize, y + baseHeight, vector * symbolSize.RegionRows, column * symbolSize.RegionColumns);

				x += (symbolSize.RegionColumns + 2) * ModuleSize;
			}

			y += (symbolSize.RegionColumns + 2) * baseHeight;
		}
  }

  /// <summary>
  /// Draws one region's border, RegionColumns + 2 modules wide. The top row is dark at even
  /// positions, the bottom row and left column are solid, and the right column is dark on odd rows.
  /// </summary>
  private void DrawFinderPattern(C1.BarCode.IDrawingDevice dev, System.Drawing.Color pref, double x, double y)
  {
    double i = x, j = y;
    double secondVectorToX = x + (symbolSize.RegionColumns + 1) * ModuleSize;
    double secondVectorToY = y + (symbolSize.RegionRows + 1) * baseHeight;

    // draw the dotted line and its solid counterpart
    for (int dot = 0; dot <= symbolSize.RegionColumns + 1; dot++)
    {
      // render dotted line
      if ((dot & 1) == 0)
        this.DrawBar(dev, pref, x, j, x + ModuleSize, j + baseHeight);

      // render solid line
      this.DrawBar(dev, pref, x, secondVectorToY, x + ModuleSize, secondVectorToY + baseHeight);

      x += ModuleSize;
    }

    for (int dot = 1; dot <= symbolSize.RegionRows; dot++) // for the height of the square
    {
      y += baseHeight;

      // render left most main line
      this.DrawBar(dev, pref, i, y, i + ModuleSize, y + baseHeight);

      if ((dot & 1) != 0)
      {
        // render second dotted line
        this.DrawBar(dev, pref, secondVectorToX, y, secondVectorToX + ModuleSize, y + baseHeight);
      }
    }
  }

  /// <summary>
  /// begin and vector are the region's row and column offsets in modules; only cells that are true
  /// are drawn, and null or false cells stay blank.
  /// </summary>
  private void DrawRegionData(C1.BarCode.IDrawingDevice dev, System.Drawing.Color pref, double x, double y, int begin, int vector)
  {
    for (int dot = 0; dot < symbolSize.RegionRows; dot++)
    {
      for (int number = 0; number < symbolSize.RegionColumns; number++)
      {
        if (this.modules[dot + begin, number + vector] == true)
        {
          double px = x + number * ModuleSize;
          double py = y + dot * baseHeight;

          this.DrawBar(dev, pref, px, py, px + ModuleSize, py + baseHeight);
        }
      }
    }
  }
  #endregion

  public DataMatrixBarCode2() : base()
  {
  }

  #region Multiencoding support

  /// <summary>
  /// A run of input bytes in one mode. Cost, in mode units, is filled during the search; Extra is
  /// filled only on the fixed-mode path.
  /// </summary>
  private struct EncodedSegment
  {
    public DataMatrixEcc200EncodingMode Mode; // encode type
    public int Start; // offset of the data
    public int Length; // length of the data in the current encode type
    public int Cost; // length of the data in units of the encodation
    public int Extra; // number of codewords of the region

    public EncodedSegment(DataMatrixEcc200EncodingMode a, int b, int c)
    { this.Mode = a; this.Start = b; this.Length = c; this.Cost = 0; this.Extra = 0; }

    public EncodedSegment(DataMatrixEcc200EncodingMode a, int b, int c, int d, int e)
    { this.Mode = a; this.Start = b; this.Length = c; this.Cost = d; this.Extra = e; }
  }
  #endregion

  internal struct SymbolSize
  { // internal symbol representation
		public int Rows; // number of rows
		public int Columns; // number of columns
		public int DataCodewords; // data words
		public int EccCodewords; // error correcting codes
		public int BlockCount; // erasure code blocks
		public int RegionTotal; // number of regions
		public int RegionRows; // region rows
		public int RegionColumns; // region columns

		/// <summary>
		/// Arguments are taken in field order, matching the table rows in DataMatrixConstants.
		/// </summary>
		public SymbolSize(int a, int b, int c, int d, int e, int f, int g, int h) // symbol descriptor
    {
      this.Rows = a;
      this.Columns = b;
      this.DataCodewords = c;
      this.EccCodewords = d;
      this.BlockCount = e;
      this.RegionTotal = f;
      this.RegionRows = g;
      this.RegionColumns = h;
    }
	}
}
