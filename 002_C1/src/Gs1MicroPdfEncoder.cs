/*
 * Turns a restricted text value into the bit stream of a GS1 MicroPDF417 symbol and passes it to
 * the base encoder. Value checks the text and keeps both the string and its encoded bytes.
 * BuildSymbol runs EncodeGs1Data, which first writes compact headers for a leading date/lot or AI
 * 90 prefix, then encodes the rest byte by byte in Digit, Upper, Lower or Mixed mode and pads up
 * to the symbol capacity. Every bit goes through SetMxCodeWord into the shared 16-bit word buffer
 * and bit counter, and _eMxMode carries the current mode between the helpers. GetMpdfSize picks
 * the capacity and, as a side effect, the row count that ColumnCount reports and BuildSymbol
 * passes to CreateMatrix, so Value must be set before BuildSymbol.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using C1.BarCode;

/*! Implements GS1 MicroPDF417 data encoding
@brief Member functions for the MicroPDF417 encoding process.
*/
internal class Gs1MicroPdfEncoder : BarcodeEncoder
{
  #region Data Members

  /// <summary>
  /// Raw text as set through Value; separators appear in it as U+2000.
  /// </summary>
  string _stValue;
  /// <summary>
  /// Encoded bytes of the value; EncodeGs1Data may re-encode it with an extra separator inserted,
  /// and the final byte pass reads from it.
  /// </summary>
  byte[] _byteValue;
  /// <summary>
  /// Column selector passed as colCount to GetMpdfSize and to CreateMatrix, and the key for
  /// RowHeight; only 2, 3 and 4 give a nonzero capacity.
  /// </summary>
  int _nRowIndicators;
  /// <summary>
  /// Current compaction mode; the helpers read and switch it, so its value carries over from the
  /// header, through the byte passes, into padding.
  /// </summary>
  EncodingMode _eMxMode;
  /// <summary>
  /// Bit buffer of 16-bit words filled most significant bit first; 197 words bound the stream at
  /// 3152 bits.
  /// </summary>
  int[] _nCodeWords;
  /// <summary>
  /// Bits written so far, which is also the next write position for SetMxCodeWord.
  /// </summary>
  int _numOfBits;
  /// <summary>
  /// Row count chosen by the last GetMpdfSize lookup; 11 until the first lookup.
  /// </summary>
  protected int _nMaxRows = 11;

  /// <summary>
  /// Characters that make EncodeInUpperMode latch to Lower and that keep EncodeInLowerMode from
  /// latching back to Upper.
  /// </summary>
  private const string _tableD = "abcdefghijklmnopqrstuvwxyz!\"%&'()+:;<=>?_ ";

  // The separator (FNC1): the byte that EncodeText gives U+2000.
  protected const byte PadCodeword = 0xf0;

  /// <summary>
  /// Sets the value passed as colCount to GetMpdfSize, so it selects which capacity table applies.
  /// </summary>
  public int SecurityLevel
  {
    get
    {
      return _nRowIndicators;
    }

    set
    {
      _nRowIndicators = value;
    }
  }

  /// <summary>
  /// Reports _nMaxRows, the row count last chosen by GetMpdfSize, so it reflects the symbol only
  /// after BuildSymbol.
  /// </summary>
  public int ColumnCount
  {
    get
    {
      return _nMaxRows;
    }
  }

  #endregion

  /// <summary>
  /// Modes tracked by _eMxMode; GetDataSubEncoding never returns Lower, which is entered only by a
  /// latch from Upper mode.
  /// </summary>
  private enum EncodingMode
  {
    Digit = 0,
    Upper = 1,
    Lower = 2,
    Mixed = 3
  }

  /// <summary>
  /// What follows the AI 90 data, as found by GetSeparatorKind; each kind is written as a 1- or
  /// 2-bit header field.
  /// </summary>
  private enum SeparatorKind
  {
    None = 0,
    Other = 1,
    SerialNumber = 2,
    Gtin = 3
  }

  /*! @param p_val string to be encoded
   */
  public new string Value
  {
    get { return _stValue; }

    // Null becomes empty; text with any character outside the pattern raises BadValue and leaves
    // the stored string and bytes unchanged.
    set
    {
      if ( value == null )
        value = string.Empty;

      // Allows letters, digits, the punctuation of Upper and Lower modes, space and the U+2000
      // separator.
      string regExpr = "^[A-Za-z0-9!\"%&'()+:;<=>?_ *,-./\u2000]*$";

      if ( System.Text.RegularExpressions.Regex.IsMatch( value, regExpr ) )
      {
        _byteValue = BarCodeRenderer.EncodeText( value, _s_encoding );
        _stValue = value;
      }
      else
        throw new BarCodeException( BarCodeException.EnumErrorCode.BadValue );
    }
  }

  /*! returns the row height for the current number of columns
  */
  public int RowHeight
  {
    get
    {
      // Heights are keyed on the column selector; any value but 2, 3 or 4 gives 0.
      switch ( _nRowIndicators )
      {
        case 2:
          return 57;
        case 3:
          return 84;
        case 4:
          return 101;
        default:
          return 0;
      }
    }
  }

  /// <summary>
  /// Defaults to 4 columns and Digit mode, and sets the base encoder to byte data and byte
  /// compaction with zero rows and columns.
  /// </summary>
  public Gs1MicroPdfEncoder( )
  {
    _nCodeWords = new int[197];
    _numOfBits = 0;
    _eMxMode = EncodingMode.Digit;
    _nRowIndicators = 4;
    Rows = 0;
    Columns = 0;
    Caption = string.Empty;
    Mode = DataMode.Byte;
    CompactionMode = MicroPDF417SymbolCompactionMode.ByteCompactionMode;
  }

  /*! Encodes the value and builds the symbol
  */
  internal override void BuildSymbol( )
  {
    // Create bit codewords from string
    EncodeGs1Data( );

    // Must follow EncodeGs1Data, which fills the buffer and, through GetMpdfSize, sets the row
    // count passed to CreateMatrix.
    RawData = ToBytes( _nCodeWords, _numOfBits );
    RawBits = _numOfBits;
    Matrix = CreateMatrix( _nRowIndicators, _nMaxRows );

    base.BuildSymbol( );
  }

  /*! Splits the 16-bit codewords into bytes
  * @param codeWords codeword buffer
  * @param bitCount number of used bits
  * @return byte array
  */
  private object ToBytes( int[] codeWords, int bitCount )
  {
    // Emits the high then the low byte of each word and stops once bitCount is covered, giving
    // ceil(bitCount/8) bytes; 20 bits yield both bytes of word 0 and the high byte of word 1, and
    // 0 bits yield an empty array.
    List<byte> bytes = new List<byte>( );
    int bitsLeft = bitCount;
    for ( int i = 0; i < codeWords.Length; i++ )
    {
      if ( bitsLeft > 0 )
      {
        bytes.Add( (byte)( ( 0xff00 & codeWords[i] ) >> 8 ) );
        bitsLeft -= 8;
      }

      if ( bitsLeft <= 0 )
        break;

      bytes.Add( (byte)( 0xff & codeWords[i] ) );
      bitsLeft -= 8;
    }
    return bytes.ToArray( );
  }

  /*! Creates code words and stores them inside the member buffer
  */
  public void EncodeGs1Data( )
  {
    string s = _stValue;

    // Each call starts from a cleared buffer because SetMxCodeWord ORs bits into place.
    System.Array.Clear( _nCodeWords, 0, _nCodeWords.Length );
    _numOfBits = 0;
    _eMxMode = EncodingMode.Digit;

    // Counts characters of s used by the headers; it later serves as the start offset into
    // _byteValue.
    int sIndex = 0;

    Match myMatch = null;
    // Matches a leading AI 11 or 17 with a six-digit date, or a leading 10, optionally followed by
    // a 10 lot field up to the next separator; this pattern and the AI 90 one are both anchored at
    // the start and begin with different digits, so at most one applies.
    if ( ( myMatch = System.Text.RegularExpressions.Regex.Match( s, @"^(?<DateAI>(((?<ProductDate>11)|(?<ExpireDate>17))[0-9]{6}|(?<NoDate>10)))(?<LotNumber>(10)[^" + '\u2000' + @"]+)?" ) ).Success )
    {
      string gs1dateAI = myMatch.Groups["DateAI"].Value;
      string gs1ProductDateAI = myMatch.Groups["ProductDate"].Value;
      string gs1ExpireDateAI = myMatch.Groups["ExpireDate"].Value;
      string gs1NoDateAI = myMatch.Groups["NoDate"].Value;
      string gs1LotNumber = myMatch.Groups["LotNumber"].Value;

      // Two-bit header 10 marks the date/lot form.
      SetMxCodeWord( 2, 2 );

      if ( !string.IsNullOrEmpty( gs1ProductDateAI ) || !string.IsNullOrEmpty( gs1ExpireDateAI ) )
      {
        sIndex += 2;
        // The date digits are read as YY, MM and DD after the two AI digits.
        int nYear = int.Parse( gs1dateAI.Substring( sIndex, 2 ) );
        int nMonth = int.Parse( gs1dateAI.Substring( sIndex + 2, 2 ) );
        int nDay = int.Parse( gs1dateAI.Substring( sIndex + 4, 2 ) );

        // Packs the date into 16 bits: 250630 gives 25*384 + 5*32 + 30 = 9790, and the largest,
        // 991231, gives 38399.
        int nDate16 = nYear * 384 + ( nMonth - 1 ) * 32 + nDay;
        SetMxCodeWord( nDate16, 16 );
        sIndex += 6;

        // date kind flag
        SetMxCodeWord( string.IsNullOrEmpty( gs1ProductDateAI ) ? 1 : 0, 1 );
      }
      else if ( !string.IsNullOrEmpty( gs1NoDateAI ) )
      {
        // Without a date, header 11 is written in place of the date field.
        SetMxCodeWord( 3, 2 );
        sIndex += 2;
      }

      if ( !string.IsNullOrEmpty( gs1LotNumber ) )
      {
        // Skips only the lot AI digits; the lot text itself is left for the final byte pass.
        sIndex += 2;
      }
      else if ( !string.IsNullOrEmpty( gs1ProductDateAI ) || !string.IsNullOrEmpty( gs1ExpireDateAI ) )
      {
        // With a date but no lot, a separator is inserted into the bytes right after the date so
        // the final pass starts with it; s is unchanged, so sIndex still points at that spot.
        _byteValue = BarCodeRenderer.EncodeText( s.Insert( sIndex, '\u2000'.ToString( ) ), _s_encoding );
      }
    }

    // Matches AI 90, an optional one- to three-digit number without a leading zero, one uppercase
    // letter, and data of digits, uppercase letters and *,-./ characters.
    if ( ( myMatch = System.Text.RegularExpressions.Regex.Match( s, @"^(?<AI90>90)(?<AI90Data>(?<Numeric>[1-9][0-9]?[0-9]?)?(?<UpperCase>[A-Z])[0-9A-Z\*,-./]*)" ) ).Success )
    {
      string gs1Data = myMatch.Groups["AI90Data"].Value;

      // Header 11 marks the AI 90 form.
      SetMxCodeWord( 3, 2 );
      sIndex += 2;

      int n_ai_num = myMatch.Groups["Numeric"].Value != string.Empty ? int.Parse( myMatch.Groups["Numeric"].Value ) : 0;
      char ch_ai_alpha = myMatch.Groups["UpperCase"].Value[0];

      string ai_full = myMatch.Groups["Numeric"].Value + myMatch.Groups["UpperCase"].Value;
      // The mode is chosen from the data after the number-and-letter prefix.
      EncodingMode nSubEncoding = this.GetDataSubEncoding( gs1Data.Substring( ai_full.Length, gs1Data.Length - ai_full.Length ) );
      // Mode field: Digit 10, Upper 0, Mixed 11; Lower cannot be returned here.
      switch ( nSubEncoding )
      {
        case EncodingMode.Digit:
          SetMxCodeWord( 2, 2 );
          break;

        case EncodingMode.Upper:
          SetMxCodeWord( 0, 1 );
          break;

        case EncodingMode.Mixed:
          SetMxCodeWord( 3, 2 );
          break;
      }

      // Decided from what follows the whole match in s, not from the AI 90 data.
      SeparatorKind nGs1Code = this.GetSeparatorKind( s, myMatch.Value );

      switch ( nGs1Code )
      {
        case SeparatorKind.None:
        case SeparatorKind.Other:
          SetMxCodeWord( 0, 1 );
          break;

        case SeparatorKind.SerialNumber:
          SetMxCodeWord( 2, 2 );
          break;

        case SeparatorKind.Gtin:
          SetMxCodeWord( 3, 2 );
          break;
      }

      // A letter from the 16-entry table with a number below 31 fits the 9-bit short form, so 12D
      // gives 12 in 5 bits and 1 in 4 bits; otherwise the 5-bit escape 31 is followed by 10 bits
      // of number and 5 of letter.
      int alphaCodeWord = GetAI90CodeWord( ch_ai_alpha );
      if ( n_ai_num >= 31 || alphaCodeWord == -1 )
      {
        // prefixed by 31 (5-bit)
        SetMxCodeWord( 31, 5 );

        // Numeric part value (10-bit)
        SetMxCodeWord( n_ai_num, 10 );

        // Upper case part value (5-bit)
        SetMxCodeWord( ch_ai_alpha - 'A', 5 );
      }
      else
      {
        // Numeric part (5-bit)
        SetMxCodeWord( n_ai_num, 5 );

        // Upper case part (4-bit)
        SetMxCodeWord( alphaCodeWord, 4 );
      }

      // Moves past the prefix; the chosen mode becomes the starting mode for the AI 90 data.
      sIndex += ai_full.Length;
      _eMxMode = nSubEncoding;

      // Takes the rest of the AI 90 match; anything after the match is left for the final pass.
      string dataSecondPart = s.Substring( sIndex, myMatch.Length - sIndex );
      bool requireShiftPre = false;
      if ( !string.IsNullOrEmpty( dataSecondPart ) )
      {
        // When a separator follows in s, it is added here so this pass encodes it, and the later
        // advance skips it in s.
        if ( nGs1Code != SeparatorKind.None )
        {
          dataSecondPart += "\u2000";
        }
        else if ( _eMxMode == EncodingMode.Mixed )
        {
          // Mixed data with nothing after it still gets a separator to end Mixed mode; since that
          // separator is not in s, sIndex steps back one to balance the later advance.
          dataSecondPart += "\u2000";
          sIndex--;
        }

        byte[] byteStr = BarCodeRenderer.EncodeText( dataSecondPart, _s_encoding );
        int byteSize = 0;
        // lastPart is true when the AI 90 match is the whole value; the call returns true when a
        // trailing separator was dropped in Digit mode.
        requireShiftPre = EncodeByteData( 0, byteStr, ref byteSize, s.Equals( myMatch.Value ) );

        // The length includes any appended separator.
        sIndex += dataSecondPart.Length;
      }
      else
      {
        // Empty data still needs a separator ahead of any later content.
        requireShiftPre = true;
        if ( nGs1Code != SeparatorKind.None )
        {
          sIndex++;
        }
      }

      // Serial number and GTIN AIs are carried by the separator-kind bits, so their digits are
      // skipped in s.
      if ( nGs1Code == SeparatorKind.SerialNumber || nGs1Code == SeparatorKind.Gtin )
      {
        // jump over the structured part.
        sIndex += nGs1Code == SeparatorKind.SerialNumber ? 2 : 4;

        if ( requireShiftPre )
        {
          // A dropped separator is put into the bytes after the skipped AI digits, so the final
          // pass begins with it.
          _byteValue = BarCodeRenderer.EncodeText( s.Insert( sIndex, '\u2000'.ToString( ) ), _s_encoding );
        }

        // The final pass resumes in Digit mode.
        _eMxMode = EncodingMode.Digit;
      }
      else if ( requireShiftPre && nGs1Code != SeparatorKind.None )
      {
        // For other AIs, stepping back one lets the final pass encode the separator already in s.
        sIndex--;
      }
    }

    // encode rest of the string
    int sitter = 0;

    // With no recognized prefix, a single 0 bit is the whole header.
    if ( _numOfBits == 0 )
    {
      SetMxCodeWord( 0, 1 );
    }

    // sitter stays 0 unless a final digit fixed the symbol size, in which case padding reuses that
    // capacity.
    EncodeByteData( sIndex, _byteValue, ref sitter );
    PadCodewords( sitter );
  }

  /// <summary>
  /// Maps the 16 letters allowed in the 4-bit short form to 0-15; any other letter gives -1, which
  /// forces the long form.
  /// </summary>
  int GetAI90CodeWord( char ch )
  {
    int nCodeWords = -1;
    switch ( ch )
    {
      case 'B':
        nCodeWords = 0;
        break;
      case 'D':
        nCodeWords = 1;
        break;
      case 'H':
        nCodeWords = 2;
        break;
      case 'I':
        nCodeWords = 3;
        break;
      case 'J':
        nCodeWords = 4;
        break;
      case 'K':
        nCodeWords = 5;
        break;
      case 'L':
        nCodeWords = 6;
        break;
      case 'N':
        nCodeWords = 7;
        break;
      case 'P':
        nCodeWords = 8;
        break;
      case 'Q':
        nCodeWords = 9;
        break;
      case 'R':
        nCodeWords = 10;
        break;
      case 'S':
        nCodeWords = 11;
        break;
      case 'T':
        nCodeWords = 12;
        break;
      case 'V':
        nCodeWords = 13;
        break;
      case 'W':
        nCodeWords = 14;
        break;
      case 'Z':
        nCodeWords = 15;
        break;
    }

    return nCodeWords;
  }

  /// <summary>
  /// Looks only at the character right after the AI 90 match: a separator followed by 21 gives
  /// SerialNumber, by 8004 gives Gtin, and by anything else gives Other; no separator, or nothing
  /// after the match, gives None.
  /// </summary>
  SeparatorKind GetSeparatorKind( string fullData, string ai90Data )
  {
    int nStartCnt = ai90Data.Length;

    if ( ai90Data.Equals( fullData ) )
    {
      return SeparatorKind.None;
    }

    if ( fullData[nStartCnt] == '\u2000' )
    {
      if ( fullData.Length - nStartCnt - 1 >= 2 &&
           fullData.Substring( nStartCnt + 1, 2 ) == "21" )
        return SeparatorKind.SerialNumber;

      if ( fullData.Length - nStartCnt - 1 >= 4 &&
           fullData.Substring( nStartCnt + 1, 4 ) == "8004" )
        return SeparatorKind.Gtin;

      return SeparatorKind.Other;
    }

    return SeparatorKind.None;
  }

  /// <summary>
  /// Any of *,-./ forces Upper at once; otherwise more uppercase letters than digits gives Mixed,
  /// else Digit, so AB1 is Mixed while 12A and an empty string are Digit.
  /// </summary>
  EncodingMode GetDataSubEncoding( string data )
  {
    int nUpperCount = 0;
    int nNumericCount = 0;
    List<char> quadCharList = new List<char>( ) { '*', ',', '-', '.', '/' };

    foreach ( char chr in data )
    {
      if ( quadCharList.Contains( chr ) )
        return EncodingMode.Upper;

      if ( chr >= 'A' && chr <= 'Z' )
        ++nUpperCount;

      if ( chr >= '0' && chr <= '9' )
        ++nNumericCount;
    }

    if ( nUpperCount > nNumericCount )
      return EncodingMode.Mixed;

    return EncodingMode.Digit;
  }

  /*! Encodes the data bytes starting at the given position
  * @param byteStart first byte to encode
  * @param byteString data bytes
  * @param capacity symbol capacity in bits, updated when determined
  */
  void EncodeByteData( int byteStart, byte[] byteString, ref int capacity )
  {
    for ( int byteLen = byteString.Length - byteStart; byteLen > 0; byteLen = byteString.Length - byteStart )
    {
      byte chr = byteString[byteStart];

      switch ( _eMxMode )
      {
        case EncodingMode.Digit:
          // A lone last byte cannot form a pair, so a digit goes through EncodeFinalDigit and
          // anything else latches to Upper.
          if ( byteLen == 1 )
          {
            // The separator byte 0xf0 passes IsNumber but cannot be the single trailing digit.
            if ( IsNumber( chr ) && chr != PadCodeword )
            {
              EncodeFinalDigit( chr, ref capacity );
              ++byteStart;
              continue;
            }

            LatchToUpper( );
            continue;
          }

          // Two numbers take one 7-bit pair; anything else latches to Upper and is encoded there
          // on the next step.
          if ( EncodeDigitPair( byteString, ref byteStart ) )
            continue;

          LatchToUpper( );
          continue;

        case EncodingMode.Upper:
          EncodeInUpperMode( byteString, ref byteStart );
          continue;

        case EncodingMode.Lower:
          EncodeInLowerMode( byteString, ref byteStart );
          continue;

        default:
          continue;
      }
    }
  }

  /*! Encodes the AI 90 data part
  * @param byteStart first byte to encode
  * @param byteString data bytes
  * @param capacity symbol capacity in bits, updated when determined
  * @param lastPart true when the AI 90 data is the whole value
  * @return true when a trailing separator was left out
  */
  bool EncodeByteData( int byteStart, byte[] byteString, ref int capacity, bool lastPart )
  {
    // Works like the other overload but also handles Mixed mode, reports a dropped trailing
    // separator, and closes a lone final digit only when lastPart is set.
    bool requireShift = false;

    for ( int byteLen = byteString.Length - byteStart; byteLen > 0; byteLen = byteString.Length - byteStart )
    {
      byte chr = byteString[byteStart];

      switch ( _eMxMode )
      {
        case EncodingMode.Digit:
          if ( byteLen == 1 )
          {
            // When this is not the last part, a lone digit latches to Upper instead.
            if ( IsNumber( chr ) && chr != PadCodeword && lastPart )
            {
              EncodeFinalDigit( chr, ref capacity );
              ++byteStart;
              continue;
            }

            // A trailing separator in Digit mode is dropped and reported, so the caller can put it
            // back before the data that follows.
            if ( chr == PadCodeword )
            {
              requireShift = true;
              ++byteStart;
              continue;
            }

            LatchToUpper( );
            continue;
          }

          if ( EncodeDigitPair( byteString, ref byteStart ) )
            continue;

          LatchToUpper( );
          continue;

        case EncodingMode.Upper:
          EncodeInUpperMode( byteString, ref byteStart );
          continue;

        case EncodingMode.Mixed:
          // Digits take 6 bits as the byte value plus 4, giving 52-61; their first five bits,
          // 26-30, never clash with the 5-bit letter codes 0-25.
          if ( chr >= '0' && chr <= '9' )
          {
            SetMxCodeWord( chr + 4, 6 );
          }

          if ( chr >= 'A' && chr <= 'Z' )
          {
            SetMxCodeWord( chr - 'A', 5 );
          }

          // The separator ends Mixed mode with code 31 and returns to Digit; as the last part, it
          // is dropped instead if fewer than 5 bits remain in the chosen size, and that lookup
          // also sets the row count.
          if ( chr == PadCodeword )
          {
            if ( lastPart )
            {
              capacity = GetMpdfSize( _nRowIndicators, _numOfBits );
              if ( capacity - _numOfBits < 5 )
              {
                ++byteStart;
                continue;
              }
            }

            SetMxCodeWord( 31, 5 );
            _eMxMode = EncodingMode.Digit;
          }

          // Bytes of any other kind are passed over without output.
          ++byteStart;
          continue;

        default:
          continue;
      }
    }

    return requireShift;
  }

  /// <summary>
  /// Four zero bits cannot begin a 7-bit pair, whose values run from 8 to 127, so they mark the
  /// switch to Upper.
  /// </summary>
  void LatchToUpper( )
  {
    SetMxCodeWord( 0, 4 );
    _eMxMode = EncodingMode.Upper;
  }

  /// <summary>
  /// Sizes the code by the bits left in the current symbol: 4-6 free bits take the digit plus 1 in
  /// 4 bits with zero fill, 7 or more take a 7-bit pair with a separator, and fewer than 4 move to
  /// a larger size first; a 7 with 5 free bits writes 8 in 4 bits and one 0 bit.
  /// </summary>
  void EncodeFinalDigit( byte chr, ref int capacity )
  {
    capacity = GetMpdfSize( _nRowIndicators, _numOfBits );
    int freeBits = capacity - _numOfBits;

    if ( freeBits >= 4 && freeBits <= 6 )
    {
      SetMxCodeWord( chr - '0' + 1, 4 );
      SetMxCodeWord( 0, freeBits - 4 );
    }
    else if ( freeBits >= 7 )
    {
      // 11*d + 10 + 8 is the digit paired with a separator, so 7 gives 95.
      SetMxCodeWord( 11 * ( chr - '0' ) + 10 + 8, 7 );
    }
    else
    {
      // Asking for four more bits than the current size holds makes GetMpdfSize pick the next size
      // up, which also updates the row count.
      capacity = GetMpdfSize( _nRowIndicators, _numOfBits + 4 );
      SetMxCodeWord( 11 * ( chr - '0' ) + 10 + 8, 7 );
    }
  }

  /// <summary>
  /// Packs two numbers as 11*a + b + 8, with a separator counting as 10, so 42 gives 54; two
  /// separators are refused, which leaves byteStart unchanged, and at least two bytes must remain.
  /// </summary>
  bool EncodeDigitPair( byte[] byteString, ref int byteStart )
  {
    byte first = byteString[byteStart];
    byte second = byteString[byteStart + 1];

    if ( !IsNumber( first ) || !IsNumber( second ) || ( first == PadCodeword && second == PadCodeword ) )
      return false;

    int shortWord1 = first == PadCodeword ? 10 : first - '0';
    int shortWord2 = second == PadCodeword ? 10 : second - '0';
    byteStart += 2;

    SetMxCodeWord( 11 * shortWord1 + shortWord2 + 8, 7 );
    return true;
  }

  /// <summary>
  /// Encodes one byte in Upper mode, or writes a latch without consuming it: 5-bit 4 goes to Lower
  /// and 3-bit 000 goes to Digit.
  /// </summary>
  void EncodeInUpperMode( byte[] byteString, ref int byteStart )
  {
    byte chr = byteString[byteStart];

    if ( chr == PadCodeword )
    {
      SetMxCodeWord( 15, 5 );
      _eMxMode = EncodingMode.Digit;
      ++byteStart;
      return;
    }

    // A run of numbers, separators included, of six or more, or of four or more reaching the end,
    // switches to Digit and leaves the byte for that mode.
    if ( chr >= '0' && chr <= '9' )
    {
      int end = byteStart + 1;
      while ( end < byteString.Length && IsNumber( byteString[end] ) )
        ++end;

      if ( end - byteStart >= 6 || ( end - byteStart >= 4 && end == byteString.Length ) )
      {
        SetMxCodeWord( 0, 3 );
        _eMxMode = EncodingMode.Digit;
        return;
      }

      // A single digit takes 5 bits, 5-14.
      SetMxCodeWord( chr - '0' + 5, 5 );
      ++byteStart;
      return;
    }

    if ( chr >= 'A' && chr <= 'Z' )
    {
      // Letters take 6 bits, 32-57.
      SetMxCodeWord( chr - 'A' + 32, 6 );
      ++byteStart;
      return;
    }

    // A Lower-table character latches to Lower and is encoded there on the next step.
    if ( _tableD.IndexOf( (char)chr ) != -1 )
    {
      SetMxCodeWord( 4, 5 );
      _eMxMode = EncodingMode.Lower;
      return;
    }

    // The characters *,-./ take 6 bits, 58-62; a byte of no known kind is skipped without output.
    int punctuation = "*,-./".IndexOf( (char)chr );
    if ( punctuation != -1 )
    {
      SetMxCodeWord( punctuation + 58, 6 );
    }

    ++byteStart;
  }

  /// <summary>
  /// Looks ahead first: four or more numbers followed only by non-Lower bytes to the end, or
  /// spanning more than ten bytes, latch to Digit; more than ten non-Lower bytes in a row latch
  /// back to Upper.
  /// </summary>
  void EncodeInLowerMode( byte[] byteString, ref int byteStart )
  {
    byte chr = byteString[byteStart];

    if ( IsNumber( chr ) )
    {
      int end = byteStart + 1;
      while ( end < byteString.Length && IsNumber( byteString[end] ) )
        ++end;

      if ( end - byteStart >= 4 )
      {
        while ( end < byteString.Length && _tableD.IndexOf( (char)byteString[end] ) == -1 )
          ++end;

        if ( end == byteString.Length || end - byteStart > 10 )
        {
          SetMxCodeWord( 0, 3 );
          _eMxMode = EncodingMode.Digit;
          return;
        }
      }
    }
    else
    {
      int end = byteStart;
      while ( end < byteString.Length && _tableD.IndexOf( (char)byteString[end] ) == -1 )
        ++end;

      if ( end - byteStart > 10 )
      {
        SetMxCodeWord( 4, 5 );
        _eMxMode = EncodingMode.Upper;
        return;
      }
    }

    if ( chr == PadCodeword )
    {
      SetMxCodeWord( 15, 5 );
      _eMxMode = EncodingMode.Digit;
    }
    else if ( chr >= '0' && chr <= '9' )
    {
      SetMxCodeWord( chr - '0' + 5, 5 );
    }
    else if ( chr >= 'A' && chr <= 'Z' )
    {
      // Uppercase letters take 7 bits, 64-89, lowercase 90-115, and the 21 punctuation characters
      // take 8 bits, 232-252.
      SetMxCodeWord( chr - 'A' + 64, 7 );
    }
    else if ( chr >= 'a' && chr <= 'z' )
    {
      SetMxCodeWord( chr - 'a' + 90, 7 );
    }
    else
    {
      int mixedCodeWord = "!\"%&'()*+,-./:;<=>?_ ".IndexOf( (char)chr );
      if ( mixedCodeWord != -1 )
      {
        SetMxCodeWord( mixedCodeWord + 232, 8 );
      }
    }

    ++byteStart;
  }

  /*! Pads the unused bits up to the symbol capacity
  * @param capacity symbol capacity in bits, 0 to compute it
  */
  private void PadCodewords( int capacity )
  {
    // A capacity of 0 means no final digit fixed the size yet, so it is looked up now, which also
    // sets the row count.
    if ( capacity == 0 )
    {
      capacity = GetMpdfSize( _nRowIndicators, _numOfBits );
    }

    int padBits = capacity - _numOfBits;

    // From Digit mode the fill first writes the 4-bit Upper latch, then repeats 5-bit 4 and ends
    // with 0010, 001 or zero bits; 11 free bits in Digit mode become 0000, 00100 and 00.
    while ( padBits > 0 )
    {
      if ( _eMxMode == EncodingMode.Digit )
      {
        _eMxMode = EncodingMode.Upper;
        if ( padBits >= 4 )
        {
          SetMxCodeWord( 0, 4 );
          padBits -= 4;
        }
        else
        {
          SetMxCodeWord( 0, padBits );
          padBits = 0;
        }
      }
      else if ( padBits >= 5 )
      {
        SetMxCodeWord( 4, 5 );
        padBits -= 5;
      }
      else if ( padBits == 4 )
      {
        SetMxCodeWord( 2, 4 );
        padBits -= 4;
      }
      else if ( padBits == 3 )
      {
        SetMxCodeWord( 1, 3 );
        padBits -= 3;
      }
      else
      {
        SetMxCodeWord( 0, padBits );
        padBits = 0;
      }
    }
  }

  /*! returns the bit capacity for the number of columns and sets the matching size
  * @param colCount number of columns
  * @param bitCount number of bits to hold
  * @return capacity in bits
  * @exception BarCodeException
  */
  protected virtual int GetMpdfSize( int colCount, int bitCount )
  {
    // Each later test overrides the earlier one, so the smallest listed capacity that still holds
    // bitCount wins along with its row count; 4 columns and 100 bits give 152 bits and 8 rows. Any
    // colCount but 2, 3 or 4 returns 0 and leaves _nMaxRows as it was.
    int capacity = 0;

    switch ( colCount )
    {
      case 2:
        // More bits than the largest size for this column count raise TooBigValue.
        if ( bitCount > 336 )
          throw new BarCodeException( BarCodeException.EnumErrorCode.TooBigValue );

        if ( bitCount <= 336 )
        {
          capacity = 336;
          _nMaxRows = 26;
        }

        if ( bitCount <= 296 )
        {
          capacity = 296;
          _nMaxRows = 23;
        }

        if ( bitCount <= 256 )
        {
          capacity = 256;
          _nMaxRows = 20;
        }

        if ( bitCount <= 208 )
        {
          capacity = 208;
          _nMaxRows = 17;
        }

        if ( bitCount <= 160 )
        {
          capacity = 160;
          _nMaxRows = 14;
        }

        if ( bitCount <= 104 )
        {
          capacity = 104;
          _nMaxRows = 11;
        }

        if ( bitCount <= 56 )
        {
          capacity = 56;
          _nMaxRows = 8;
        }

        break;

      case 3:
        if ( bitCount > 768 )
          throw new BarCodeException( BarCodeException.EnumErrorCode.TooBigValue );

        if ( bitCount <= 768 )
        {
          capacity = 768;
          _nMaxRows = 44;
        }

        if ( bitCount <= 648 )
        {
          capacity = 648;
          _nMaxRows = 38;
        }

        if ( bitCount <= 536 )
        {
          capacity = 536;
          _nMaxRows = 32;
        }

        if ( bitCount <= 416 )
        {
          capacity = 416;
          _nMaxRows = 26;
        }

        if ( bitCount <= 304 )
        {
          capacity = 304;
          _nMaxRows = 20;
        }

        if ( bitCount <= 208 )
        {
          capacity = 208;
          _nMaxRows = 15;
        }

        if ( bitCount <= 152 )
        {
          capacity = 152;
          _nMaxRows = 12;
        }

        if ( bitCount <= 112 )
        {
          capacity = 112;
          _nMaxRows = 10;
        }

        if ( bitCount <= 72 )
        {
          capacity = 72;
          _nMaxRows = 8;
        }

        if ( bitCount <= 32 )
        {
          capacity = 32;
          _nMaxRows = 6;
        }

        break;

      case 4:
        if ( bitCount > 1184 )
          throw new BarCodeException( BarCodeException.EnumErrorCode.TooBigValue );

        if ( bitCount <= 1184 )
        {
          capacity = 1184;
          _nMaxRows = 44;
        }

        if ( bitCount <= 1016 )
        {
          capacity = 1016;
          _nMaxRows = 38;
        }

        if ( bitCount <= 840 )
        {
          capacity = 840;
          _nMaxRows = 32;
        }

        if ( bitCount <= 672 )
        {
          capacity = 672;
          _nMaxRows = 26;
        }

        if ( bitCount <= 496 )
        {
          capacity = 496;
          _nMaxRows = 20;
        }

        if ( bitCount <= 352 )
        {
          capacity = 352;
          _nMaxRows = 15;
        }

        if ( bitCount <= 264 )
        {
          capacity = 264;
          _nMaxRows = 12;
        }

        if ( bitCount <= 208 )
        {
          capacity = 208;
          _nMaxRows = 10;
        }

        if ( bitCount <= 152 )
        {
          capacity = 152;
          _nMaxRows = 8;
        }

        if ( bitCount <= 96 )
        {
          capacity = 96;
          _nMaxRows = 6;
        }

        if ( bitCount <= 56 )
        {
          capacity = 56;
          _nMaxRows = 4;
        }

        break;
    }

    return capacity;
  }

  /*! determines whether byte value represents a number
  * @param b number in byte format
  * @return true if byte value is between '0' and '9' or the separator byte
  */
  bool IsNumber( byte b )
  {
    // Counting the separator as a number lets digit runs and pairs include it.
    return ( ( b >= '0' && b <= '9' ) || ( b == PadCodeword ) );
  }

  /*! Appends a value to the bit buffer
  * @param val value
  * @param num_of_bits number of bits to be occupied by the value
  * @exception BarCodeException
  */
  void SetMxCodeWord( int val, int num_of_bits )
  {
    // Writes the low num_of_bits of val at the current bit position, high bit first, splitting
    // across words as needed, so val must fit in num_of_bits; with 12 bits used, writing 21 in 5
    // bits puts 1010 in the last four bits of word 0 and sets the top bit of word 1.
    int bitpos = _numOfBits / 16;
    int len = 16 - _numOfBits % 16;
    // The counter moves before the loop; the loop works on its local copies.
    _numOfBits += num_of_bits;

    while ( num_of_bits > 0 )
    {
      int frac = num_of_bits - len;

      if ( bitpos >= this._nCodeWords.Length )
        throw new BarCodeException( BarCodeException.EnumErrorCode.TooBigValue );

      // A negative frac means the rest of val fits in this word and is shifted up into the free
      // bits; otherwise only its top part goes here. Bits are ORed in, so the buffer must start
      // cleared.
      this._nCodeWords[bitpos] |= ( ( frac < 0 ) ? ( val << ( -frac ) ) : ( val >> frac ) ) & 0xffff;

      num_of_bits -= len;
      len = 16;
      ++bitpos;
    }
  }
}
