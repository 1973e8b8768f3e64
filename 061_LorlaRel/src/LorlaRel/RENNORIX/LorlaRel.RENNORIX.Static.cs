/*
 * Static helpers that turn CSS-style color text into DRAROVEL_Color values, map a single UTF-16
 * char to a numbered Unicode block or a text direction, store and read an integer code as text in
 * a file, move strings in and out of unmanaged UTF-8 buffers, and make short GUID text.
 * Function-style colors go through CssFunctionToColor, which splits the arguments with
 * SplitCssFunctionArgs and scales each one with CssValueToFloat. Hex colors go through HexToColor
 * instead. The file code helpers share the textCodes table, which maps text to numbers and is used
 * in both directions. Every non-zero pointer from AllocUnmanaged or StringToUtf8Unmanaged must
 * later be handed to FreeUnmanaged.
 */
using System;
using System.Text;
using LorlaRel.RTL;
using TextCodeEntry = global::Internal.TextCodeEntry;
using CssColorFunction = global::Internal.CssColorFunction;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Provides methods that are not tied to class instances.
  /// </summary>
  public static partial class __Global
  {
    /// <summary>
    /// Block numbers that GetUnicodeBlock returns for these ranges; the other ranges return bare
    /// literals in the same numbering.
    /// </summary>
    public const int Unicode_NumberForms = 54 ;
    public const int Unicode_ControlPictures = 58 ;
    public const int Unicode_EnclosedCJKLettersandMonths = 84 ;
    public const int Unicode_CJKCompatibility = 85 ;
    public const int Unicode_CJKUnifiedIdeographsExtensionA = 86 ;
    public const int Unicode_YiSyllables = 89 ;

    public const string GIS_INI_LAYERSQL_CONNECTOR_LIBPQ = "LIBPQ";
    public const string GIS_INI_LAYERSQL_CONNECTOR_ADO = "ADO";
    public const string GIS_INI_LAYERSQL_CONNECTOR_ADO64 = "ADO64";
    public const string GIS_INI_LAYERSQL_CONNECTOR_ADONET = "ADONET";
    public const string GIS_INI_LAYERSQL_CONNECTOR_DBX = "DBX";
    public const string GIS_INI_LAYERSQL_CONNECTOR_FIREDAC = "FIREDAC";
    public const string GIS_INI_LAYERSQL_CONNECTOR_JDBC = "JDBC";
    public const string GIS_INI_LAYERSQL_CONNECTOR_OCI = "OCI";
    public const string GIS_INI_LAYERSQL_CONNECTOR_SQLITE = "SQLITE";

    public const double NaN = double.NaN ;
    public const int CADRG_RGBMBITMAP_DIMSIZE = 1536 ;
    public const int MAXMAXCODE = 4095 ;
    public const int LS8B = 255 ;

    /// <summary>
    /// Text-to-number table that ReadCodeFromFile and WriteCodeToFile search in order, first match
    /// winning; while it is null, reads return the default and writes do nothing.
    /// </summary>
    internal static TextCodeEntry[] textCodes ;

    public const int OCI_DURATION_INVALID = 65535 ;

    /// <summary>
    /// One channel step of HSL to RGB: the hue fraction picks a segment between the two bounds, and
    /// the result is clamped to 0..1 and scaled to a byte.
    /// </summary>
    internal static byte HueToColorByte(
       double _hue ,
       double _temp2 ,
       double _temp1
      )
    {
      double res;
      // The hue is wrapped by a single +1 or -1 only, so inputs are expected within -1..2.
      if ( _hue < 0 )
        _hue = _hue + 1 ;
      else
      if ( _hue > 1 )
        _hue = _hue - 1 ;

      // Example: hue 0.1, _temp2 0, _temp1 1 gives 6*0.1 = 0.6 < 1, so res = 0.6, which scales to
      // 153.
      if ( 6  * _hue < 1 )
        res = _temp2 + ( _temp1 - _temp2 ) * _hue * 6 ;
      else if ( 2 * _hue < 1 )
        res = _temp1 ;
      else if ( 3 * _hue < 2 )
        res = _temp2 + ( _temp1 - _temp2 ) *
                       (2.0/3.0 - _hue) * 6 ;
      else
        res = _temp2 ;

      return (byte)LorlaRel.RTL.__Global.RoundS(255 * LorlaRel.RTL.__Global.Max(0, LorlaRel.RTL.__Global.Min( 1, res ))) ;
    }

    /// <summary>
    /// Accepts 3, 6 or 8 hex digits with an optional leading '#'. It returns false and leaves
    /// _color unchanged for any other length or for a digit that does not parse.
    /// </summary>
    internal static bool HexToColor(
      String _value ,
      ref DRAROVEL_Color _color
    )
    /* @returns result decoding as rgb */
    {
      bool result ;
      string s;
      string part;
      int i;
      byte r, g, b, a ;

      result = false ;
      s = _value ;
      // Replace removes every '#', not only the first one, before the length is measured.
      if ( s.StartsWith( "#" ) )
        s = s.Replace( "#", "" ) ;
      i = s.Length ;
      // Alpha defaults to opaque, so only the 8-digit form can change it.
      a = 255;
      r = g = b = 0;
      try {
        if ( i == 3 ) {
          part = LorlaRel.RTL.__Global.Copy( s, 0, 1 ) ;
          // Short form doubles each digit, so "#f80" becomes "ff", "88", "00", giving r=255,
          // g=136, b=0. The "$" prefix makes StrToInt read the digits as hex.
          r = (byte)LorlaRel.RTL.__Global.StrToInt( "$" + part + part ) ;
          part = LorlaRel.RTL.__Global.Copy( s, 1, 1 ) ;
          g = (byte)LorlaRel.RTL.__Global.StrToInt( "$" + part + part ) ;
          part = LorlaRel.RTL.__Global.Copy( s, 2, 1 ) ;
          b = (byte)LorlaRel.RTL.__Global.StrToInt( "$" + part + part ) ;
          }
        else
        if ( i == 6 ) {
          part = "$" + LorlaRel.RTL.__Global.Copy( s, 0, 2 ) ;
          r = (byte)LorlaRel.RTL.__Global.StrToInt( part ) ;
          part = "$" + LorlaRel.RTL.__Global.Copy( s, 2, 2 ) ;
          g = (byte)LorlaRel.RTL.__Global.StrToInt( part ) ;
          part = "$" + LorlaRel.RTL.__Global.Copy( s, 4, 2 ) ;
          b = (byte)LorlaRel.RTL.__Global.StrToInt( part ) ;
          }
        else
        if ( i == 8 ) {
          // In the 8-digit form alpha comes first (AARRGGBB), so "80ff0000" is a half-transparent
          // red.
          part = "$" + LorlaRel.RTL.__Global.Copy( s, 0, 2 ) ;
          a = (byte)LorlaRel.RTL.__Global.StrToInt( part ) ;
          part = "$" + LorlaRel.RTL.__Global.Copy( s, 2, 2 ) ;
          r = (byte)LorlaRel.RTL.__Global.StrToInt( part ) ;
          part = "$" + LorlaRel.RTL.__Global.Copy( s, 4, 2 ) ;
          g = (byte)LorlaRel.RTL.__Global.StrToInt( part ) ;
          part = "$" + LorlaRel.RTL.__Global.Copy( s, 6, 2 ) ;
          b = (byte)LorlaRel.RTL.__Global.StrToInt( part ) ;
          }
        else
          return result ;
      }
      catch(Exception)
      {
        return result ;
      }
      _color =  DRAROVEL_Color.FromARGB( a, r, g, b ) ;
      result = true ;
      return result ;
    }

    /// <summary>
    /// Appends the arguments found between the first '(' and the first ')' to _list. Arguments may
    /// be comma-separated, or space-separated with an optional "/ alpha" tail. Returns true only
    /// when at least three entries are in the list.
    /// </summary>
    internal static bool SplitCssFunctionArgs(
           string _value,
           TStringList _list
           )
    {
      // (x,y/opacity)
      int i;
      string s, s2;

      bool result = false;
      int pb = LorlaRel.RTL.__Global.Pos("(", _value) + 1 ;
      int pe = LorlaRel.RTL.__Global.Pos(")", _value) ;
      // Rejects a missing parenthesis, or a ')' that comes before the '('.
      if (pe < pb || pe * pb == 0)
        return result;

      s = LorlaRel.RTL.__Global.Copy(_value, pb, pe - pb);
      s2 = "";

      string[] tab;
      // Comma items are added untrimmed. A '/' inside a comma list is not split off and stays part
      // of its item.
      if (s.Contains(","))
        tab = s.Split(new char[] { ',' });
      else
      {
        // Space syntax: "255 0 0 / 50%" yields s="255 0 0" and s2="50%". The alpha is held back so
        // it is added after the three color values.
        if (s.Contains("/"))
        {
          tab = s.Split(new char[] { '/' });
          s = LorlaRel.RTL.__Global.Trim(tab[0]);
          s2 = LorlaRel.RTL.__Global.Trim(tab[1]);
        }

        // space separated list
        tab = s.Split(new char[] { ' ' });
      }

      if (tab != null)
        for (i = 0; i < tab.Length; i++)
          _list.Add(tab[i]);

      // _list.Count includes any entries the caller already had. On this failure path the split
      // entries have still been added.
      if (_list.Count < 3)
        return result;

      if (!LorlaRel.RTL.__Global.IsStringEmpty(s2))
        _list.Add(s2);

      result = true;
      return result;
    }

    /// <summary>
    /// A percentage always maps to value/100, whatever _factor is. Any other number is divided by
    /// _factor. Examples: "50%" gives 0.5, and "128" with factor 255 gives about 0.502.
    /// </summary>
    internal static double CssValueToFloat(
       string           _value,
       double         _factor = 1 )
    {
      string s;
      double res;

      if (_value.Contains("%" ))
      {
        s = _value.Replace("%", "");
        res = LorlaRel.RTL.__Global.DotStrToFloat(s) / 100;
      }
      else
      {
        res = LorlaRel.RTL.__Global.DotStrToFloat(_value) / _factor ;
      }
      return res;
    }

    /// <summary>
    /// Parses an rgb/rgba/hsl/hsla function string into _color according to _mode. It returns false
    /// if splitting fails, a required argument is missing, or any value fails to parse. The
    /// argument list is freed on every path.
    /// </summary>
    internal static bool CssFunctionToColor(
      string _value,
      CssColorFunction _mode,
      ref DRAROVEL_Color _color
      )
    {
      int i;
      byte r, g, b, a;
      double alpha, H, Sl, L;

      bool result = false;
      TStringList list = new TStringList();
      try
      {
      // CSV (rgb, hsl formats)
      if (!SplitCssFunctionArgs(_value, list))
        return result;

      i = list.Count;
      try
      {
        switch (_mode)
        {
          case CssColorFunction./*rgb*/GIS_CSS_RGB:
            if (i < 3) return result;
            // Plain channels use factor 255 and percentages use 100, so both "128" and "50.2%" end
            // near 0.502; multiplying by 255 and rounding brings them back to about 128.
            r = (byte)LorlaRel.RTL.__Global.RoundS(255 * CssValueToFloat(list[0], 255));
            g = (byte)LorlaRel.RTL.__Global.RoundS(255 * CssValueToFloat(list[1], 255));
            b = (byte)LorlaRel.RTL.__Global.RoundS(255 * CssValueToFloat(list[2], 255));
            a = 255;
            // Alpha is read only when exactly four values exist. A plain alpha such as "0.5" is
            // already a fraction, so it becomes 128.
            if (i == 4)
              a = (byte)LorlaRel.RTL.__Global.RoundS(255 * CssValueToFloat(list[3], 1.0));

            _color = DRAROVEL_Color.FromARGB(a, r, g, b);
            break;

          case CssColorFunction./*rgba*/GIS_CSS_RGBA:
            // Unlike the rgb case, rgba needs an alpha value and fails with only three.
            if (i < 4) return result;
            r = (byte)LorlaRel.RTL.__Global.RoundS(255 * CssValueToFloat(list[0], 255));
            g = (byte)LorlaRel.RTL.__Global.RoundS(255 * CssValueToFloat(list[1], 255));
            b = (byte)LorlaRel.RTL.__Global.RoundS(255 * CssValueToFloat(list[2], 255));
            a = (byte)LorlaRel.RTL.__Global.RoundS(255 * CssValueToFloat(list[3], 1.0));
            _color = DRAROVEL_Color.FromARGB(a, r, g, b);
            break;

          case CssColorFunction./*hsl*/GIS_CSS_HSL:
            if (i < 3) return result;
            // Hue is divided by 360 and passed as a fraction, so "120" becomes 0.333. Saturation
            // and lightness accept either "50%" or "0.5" as 0.5.
            H = CssValueToFloat(list[0], 360.0);
            Sl = CssValueToFloat(list[1], 1.0);
            L = CssValueToFloat(list[2], 1.0);
            alpha = 1.0;
            if (i == 4)
              alpha = CssValueToFloat(list[3], 1.0);
            _color = DRAROVEL_Color.FromAHSL((float)alpha,
                                         (float)H, (float)Sl, (float)L);
            break;

          case CssColorFunction./*hsla*/GIS_CSS_HSLA:
            if (i < 4) return result;
            H = CssValueToFloat(list[0], 360.0);
            Sl = CssValueToFloat(list[1], 1.0);
            L = CssValueToFloat(list[2], 1.0);
            alpha = CssValueToFloat(list[3], 1.0);
            _color = DRAROVEL_Color.FromAHSL((float)alpha,
                                         (float)H, (float)Sl, (float)L);
            break;
          }
        }
        catch (System.Exception)
        {
          return result;
        }
      }
      finally
      {
        object listObj = list ;
        LorlaRel.RTL.__Global.FreeObject( ref listObj ) ;
      }
      // A _mode that matches no case leaves _color unchanged but still reaches this line and
      // returns true.
      result = true;
      return result;
    }

#region Real-Time Interaction

    /// <summary>
    /// Reads the first line of _fname, trimmed, and returns the WV24 of the first textCodes entry
    /// whose aV2n matches it under CompareText. It returns _def if the file is missing, if
    /// textCodes is null, or if nothing matches.
    /// </summary>
    internal static int ReadCodeFromFile(
      string _fname,
      int _def
      )
    {
      TStringList str ;
      string s = "";
      int result = _def;

      if (!LorlaRel.RTL.__Global.FileExists(_fname))
        return result;

      str = new TStringList();
      try
      {
        // Only the first line is used. An empty file yields "" and that is looked up like any
        // other text.
        str.LoadFromFile(_fname);

        if (str.Count >= 1)
          s = LorlaRel.RTL.__Global.Trim(str[0]);
        else
          s = "";
      }
      finally
      {
        // The list is released before the lookup because only s is needed after this point.
        object strObj = str;
        LorlaRel.RTL.__Global.FreeObject(ref strObj);
      }

      if (textCodes != null)
        for (int i = 0; i < textCodes.Length; i++)
        {
          var info = textCodes[i];
          if (LorlaRel.RTL.__Global.CompareText(info.aV2n, s) == 0)
          {
            result = info.WV24;
            break;
          }
        }

      return result;
    }

    /// <summary>
    /// Reverse of ReadCodeFromFile: writes the aV2n text of the first entry whose WV24 equals _res
    /// as the file's only line.
    /// </summary>
    internal static void WriteCodeToFile(
      string _fname,
      int _res
      )
    {
      TStringList str;
      string s = "";

      if (textCodes != null)
        for (int i = 0; i < textCodes.Length; i++)
        {
          var info = textCodes[i];
          if (info.WV24 == _res) { s = info.aV2n; break; }
        }

      // When no entry matches, the file is neither created nor changed, and any older content
      // stays in place.
      if (s != "")
      {
        str = new TStringList();
        try
        {
        str.Text = s;
        str.SaveToFile(_fname);
        }

      finally
        {
          object strObj = str;
          LorlaRel.RTL.__Global.FreeObject(ref strObj);
        }
      }
    }

#endregion

#region Unicode
    /// <summary>
    /// Numbers the block containing c by testing ranges in ascending order. Unlisted gaps return 0:
    /// for example 0x0750 lies between block 14 (ending 0x074F) and block 15 (starting 0x0780). 'A'
    /// (0x41) gives 1.
    /// </summary>
    internal static int GetUnicodeBlock(char c)
    {
      int code = (int)c;

      if (code >= 0x0000 && code <= 0x007F) return 1;
      if (code >= 0x0080 && code <= 0x00FF) return 2;
      if (code >= 0x0100 && code <= 0x017F) return 3;
      if (code >= 0x0180 && code <= 0x024F) return 4;
      if (code >= 0x0250 && code <= 0x02AF) return 5;
      if (code >= 0x02B0 && code <= 0x02FF) return 6;
      if (code >= 0x0300 && code <= 0x036F) return 7;
      if (code >= 0x0370 && code <= 0x03FF) return 8;
      if (code >= 0x0400 && code <= 0x04FF) return 9;
      if (code >= 0x0500 && code <= 0x052F) return 10;
      if (code >= 0x0530 && code <= 0x058F) return 11;
      if (code >= 0x0590 && code <= 0x05FF) return 12;
      if (code >= 0x0600 && code <= 0x06FF) return 13;
      if (code >= 0x0700 && code <= 0x074F) return 14;
      if (code >= 0x0780 && code <= 0x07BF) return 15;
      if (code >= 0x0900 && code <= 0x097F) return 16;
      if (code >= 0x0980 && code <= 0x09FF) return 17;
      if (code >= 0x0A00 && code <= 0x0A7F) return 18;
      if (code >= 0x0A80 && code <= 0x0AFF) return 19;
      if (code >= 0x0B00 && code <= 0x0B7F) return 20;
      if (code >= 0x0B80 && code <= 0x0BFF) return 21;
      if (code >= 0x0C00 && code <= 0x0C7F) return 22;
      if (code >= 0x0C80 && code <= 0x0CFF) return 23;
      if (code >= 0x0D00 && code <= 0x0D7F) return 24;
      if (code >= 0x0D80 && code <= 0x0DFF) return 25;
      if (code >= 0x0E00 && code <= 0x0E7F) return 26;
      if (code >= 0x0E80 && code <= 0x0EFF) return 27;
      if (code >= 0x0F00 && code <= 0x0FFF) return 28;
      if (code >= 0x1000 && code <= 0x109F) return 29;
      if (code >= 0x10A0 && code <= 0x10FF) return 30;
      if (code >= 0x1100 && code <= 0x11FF) return 31;
      if (code >= 0x1200 && code <= 0x137F) return 32;
      if (code >= 0x13A0 && code <= 0x13FF) return 33;
      if (code >= 0x1400 && code <= 0x167F) return 34;
      if (code >= 0x1680 && code <= 0x169F) return 35;
      if (code >= 0x16A0 && code <= 0x16FF) return 36;
      if (code >= 0x1700 && code <= 0x171F) return 37;
      if (code >= 0x1720 && code <= 0x173F) return 38;
      if (code >= 0x1740 && code <= 0x175F) return 39;
      if (code >= 0x1760 && code <= 0x177F) return 40;
      if (code >= 0x1780 && code <= 0x17FF) return 41;
      if (code >= 0x1800 && code <= 0x18AF) return 42;
      if (code >= 0x1900 && code <= 0x194F) return 43;
      if (code >= 0x1950 && code <= 0x197F) return 44;
      if (code >= 0x19E0 && code <= 0x19FF) return 45;
      if (code >= 0x1D00 && code <= 0x1D7F) return 46;
      if (code >= 0x1E00 && code <= 0x1EFF) return 47;
      if (code >= 0x1F00 && code <= 0x1FFF) return 48;
      if (code >= 0x2000 && code <= 0x206F) return 49;
      if (code >= 0x2070 && code <= 0x209F) return 50;
      if (code >= 0x20A0 && code <= 0x20CF) return 51;
      if (code >= 0x20D0 && code <= 0x20FF) return 52;
      if (code >= 0x2100 && code <= 0x214F) return 53;
      if (code >= 0x2150 && code <= 0x218F) return Unicode_NumberForms;
      if (code >= 0x2190 && code <= 0x21FF) return 55;
      if (code >= 0x2200 && code <= 0x22FF) return 56;
      if (code >= 0x2300 && code <= 0x23FF) return 57;
      if (code >= 0x2400 && code <= 0x243F) return Unicode_ControlPictures;
      if (code >= 0x2440 && code <= 0x245F) return 59;
      if (code >= 0x2460 && code <= 0x24FF) return 60;
      if (code >= 0x2500 && code <= 0x257F) return 61;
      if (code >= 0x2580 && code <= 0x259F) return 62;
      if (code >= 0x25A0 && code <= 0x25FF) return 63;
      if (code >= 0x2600 && code <= 0x26FF) return 64;
      if (code >= 0x2700 && code <= 0x27BF) return 65;
      if (code >= 0x27C0 && code <= 0x27EF) return 66;
      if (code >= 0x27F0 && code <= 0x27FF) return 67;
      if (code >= 0x2800 && code <= 0x28FF) return 68;
      if (code >= 0x2900 && code <= 0x297F) return 69;
      if (code >= 0x2980 && code <= 0x29FF) return 70;
      if (code >= 0x2A00 && code <= 0x2AFF) return 71;
      if (code >= 0x2B00 && code <= 0x2BFF) return 72;
      if (code >= 0x2E80 && code <= 0x2EFF) return 73;
      if (code >= 0x2F00 && code <= 0x2FDF) return 74;
      if (code >= 0x2FF0 && code <= 0x2FFF) return 75;
      if (code >= 0x3000 && code <= 0x303F) return 76;
      if (code >= 0x3040 && code <= 0x309F) return 77;
      if (code >= 0x30A0 && code <= 0x30FF) return 78;
      if (code >= 0x3100 && code <= 0x312F) return 79;
      if (code >= 0x3130 && code <= 0x318F) return 80;
      if (code >= 0x3190 && code <= 0x319F) return 81;
      if (code >= 0x31A0 && code <= 0x31BF) return 82;
      if (code >= 0x31F0 && code <= 0x31FF) return 83;
      if (code >= 0x3200 && code <= 0x32FF) return Unicode_EnclosedCJKLettersandMonths;
      if (code >= 0x3300 && code <= 0x33FF) return Unicode_CJKCompatibility;
      if (code >= 0x3400 && code <= 0x4DBF) return Unicode_CJKUnifiedIdeographsExtensionA;
      if (code >= 0x4DC0 && code <= 0x4DFF) return 87;
      if (code >= 0x4E00 && code <= 0x9FFF) return 88;
      if (code >= 0xA000 && code <= 0xA48F) return Unicode_YiSyllables;
      if (code >= 0xA490 && code <= 0xA4CF) return 90;
      if (code >= 0xAC00 && code <= 0xD7AF) return 91;
      // A char is a single UTF-16 code unit, so surrogate halves get their own numbers here (92 to
      // 94) instead of the block of the code point they encode.
      if (code >= 0xD800 && code <= 0xDB7F) return 92;
      if (code >= 0xDB80 && code <= 0xDBFF) return 93;
      if (code >= 0xDC00 && code <= 0xDFFF) return 94;
      if (code >= 0xE000 && code <= 0xF8FF) return 95;
      if (code >= 0xF900 && code <= 0xFAFF) return 96;
      if (code >= 0xFB00 && code <= 0xFB4F) return 97;
      if (code >= 0xFB50 && code <= 0xFDFF) return 98;
      if (code >= 0xFE00 && code <= 0xFE0F) return 99;
      if (code >= 0xFE20 && code <= 0xFE2F) return 100;
      if (code >= 0xFE30 && code <= 0xFE4F) return 101;
      if (code >= 0xFE50 && code <= 0xFE6F) return 102;
      if (code >= 0xFE70 && code <= 0xFEFF) return 103;
      if (code >= 0xFF00 && code <= 0xFFEF) return 104;
      if (code >= 0xFFF0 && code <= 0xFFFF) return 105;

      return 0;
    }

    /// <summary>
    /// Returns 0 below 'A', 2 for the listed right-to-left code points, and 1 for everything else.
    /// For example '0' gives 0, 'A' gives 1, and 0x05D0 gives 2.
    /// </summary>
    internal static int GetTextDirection(char c )
    {
      /*
       0-Uniblock_Unknown ;
       1-Uniblock_Left-to-Right ;
       2-Uniblock_Right-to-Left ;
      */
      int i = (int)c ;
      int dir = 1 ;
      // Every code below 0x41 is reported as unknown, including space, digits and ASCII
      // punctuation.
      if      ( i <    0x41 ) dir = 0 ;
      else if (( i >= 0x05BE ) && ( i <= 0x10B7F )) {
        // 0x200F is the only code in the gap between 0x085F and 0xFB1C that gives 2. All other
        // codes in that gap keep the default of 1.
        if ( i == 0x200F ) dir = 2 ;
        else if ( i <= 0x085E ) {
          if      ( i == 0x05BE ) dir = 2 ;
          else if ( i == 0x05C0 ) dir = 2 ;
          else if ( i == 0x05C3 ) dir = 2 ;
          else if ( i == 0x05C6 ) dir = 2 ;
          else if (( i >= 0x05D0 ) && ( i <= 0x05EA )) dir = 2 ;
          else if (( i >= 0x05F0 ) && ( i <= 0x05F4 )) dir = 2 ;
          else if ( i == 0x0608 ) dir = 2 ;
          else if ( i == 0x060B ) dir = 2 ;
          else if ( i == 0x060D ) dir = 2 ;
          else if ( i == 0x061B ) dir = 2 ;
          else if (( i >= 0x061E ) && ( i <= 0x064A )) dir = 2 ;
          else if (( i >= 0x066D ) && ( i <= 0x066F )) dir = 2 ;
          else if (( i >= 0x0671 ) && ( i <= 0x06D5 )) dir = 2 ;
          else if (( i >= 0x06E5 ) && ( i <= 0x06E6 )) dir = 2 ;
          else if (( i >= 0x06EE ) && ( i <= 0x06EF )) dir = 2 ;
          else if (( i >= 0x06FA ) && ( i <= 0x070D )) dir = 2 ;
          else if ( i == 0x0710 ) dir = 2 ;
          else if (( i >= 0x0712 ) && ( i <= 0x072F )) dir = 2 ;
          else if (( i >= 0x074D ) && ( i <= 0x07A5 )) dir = 2 ;
          else if ( i == 0x07B1 ) dir = 2 ;
          else if (( i >= 0x07C0 ) && ( i <= 0x07EA )) dir = 2 ;
          else if (( i >= 0x07F4 ) && ( i <= 0x07F5 )) dir = 2 ;
          else if ( i == 0x07FA ) dir = 2 ;
          else if (( i >= 0x0800 ) && ( i <= 0x0815 )) dir = 2 ;
          else if ( i == 0x081A ) dir = 2 ;
          else if ( i == 0x0824 ) dir = 2 ;
          else if ( i == 0x0828 ) dir = 2 ;
          else if (( i >= 0x0830 ) && ( i <= 0x083E )) dir = 2 ;
          else if (( i >= 0x0840 ) && ( i <= 0x0858 )) dir = 2 ;
          else if ( i == 0x085E ) dir = 2 ;
        }
        else if ( i >= 0xFB1D ) {
          if      ( i == 0xFB1D ) dir = 2 ;
          else if (( i >= 0xFB1F ) && ( i <= 0xFB28 )) dir = 2 ;
          else if (( i >= 0xFB2A ) && ( i <= 0xFB36 )) dir = 2 ;
          else if (( i >= 0xFB38 ) && ( i <= 0xFB3C )) dir = 2 ;
          else if ( i == 0xFB3E ) dir = 2 ;
          else if (( i >= 0xFB40 ) && ( i <= 0xFB41 )) dir = 2 ;
          else if (( i >= 0xFB43 ) && ( i <= 0xFB44 )) dir = 2 ;
          else if (( i >= 0xFB46 ) && ( i <= 0xFBC1 )) dir = 2 ;
          else if (( i >= 0xFBD3 ) && ( i <= 0xFD3D )) dir = 2 ;
          else if (( i >= 0xFD50 ) && ( i <= 0xFD8F )) dir = 2 ;
          else if (( i >= 0xFD92 ) && ( i <= 0xFDC7 )) dir = 2 ;
          else if (( i >= 0xFDF0 ) && ( i <= 0xFDFC )) dir = 2 ;
          else if (( i >= 0xFE70 ) && ( i <= 0xFE74 )) dir = 2 ;
          else if (( i >= 0xFE76 ) && ( i <= 0xFEFC )) dir = 2 ;
          else if (( i >= 0x10800 ) && ( i <= 0x10805 )) dir = 2 ;
          else if ( i == 0x10808 ) dir = 2 ;
          else if (( i >= 0x1080A ) && ( i <= 0x10835 )) dir = 2 ;
          else if (( i >= 0x10837 ) && ( i <= 0x10838 )) dir = 2 ;
          else if ( i == 0x1083C ) dir = 2 ;
          else if (( i >= 0x1083F ) && ( i <= 0x10855 )) dir = 2 ;
          else if (( i >= 0x10857 ) && ( i <= 0x1085F )) dir = 2 ;
          else if (( i >= 0x10900 ) && ( i <= 0x1091B )) dir = 2 ;
          else if (( i >= 0x10920 ) && ( i <= 0x10939 )) dir = 2 ;
          else if ( i == 0x1093F ) dir = 2 ;
          else if ( i == 0x10A00 ) dir = 2 ;
          else if (( i >= 0x10A10 ) && ( i <= 0x10A13 )) dir = 2 ;
          else if (( i >= 0x10A15 ) && ( i <= 0x10A17 )) dir = 2 ;
          else if (( i >= 0x10A19 ) && ( i <= 0x10A33 )) dir = 2 ;
          else if (( i >= 0x10A40 ) && ( i <= 0x10A47 )) dir = 2 ;
          else if (( i >= 0x10A50 ) && ( i <= 0x10A58 )) dir = 2 ;
          else if (( i >= 0x10A60 ) && ( i <= 0x10A7F )) dir = 2 ;
          else if (( i >= 0x10B00 ) && ( i <= 0x10B35 )) dir = 2 ;
          else if (( i >= 0x10B40 ) && ( i <= 0x10B55 )) dir = 2 ;
          else if (( i >= 0x10B58 ) && ( i <= 0x10B72 )) dir = 2 ;
          else if (( i >= 0x10B78 ) && ( i <= 0x10B7F )) dir = 2 ;
        }
      }

      return dir;
    }
#endregion

#region Internal Unicode
    /// <summary>
    /// Raw AllocHGlobal block with uninitialised contents. The caller owns it and must release it
    /// with FreeUnmanaged.
    /// </summary>
    internal static nint AllocUnmanaged(int _size)
    {
      return System.Runtime.InteropServices.Marshal.AllocHGlobal(_size);
    }

    /// <summary>
    /// Encodes _str as zero-terminated UTF-8 in a new unmanaged block. _size receives the byte
    /// count without the terminator. For an empty string it returns 0 with _size 0, and nothing is
    /// allocated.
    /// </summary>
    internal static nint StringToUtf8Unmanaged(
      string _str,
      ref int _size
    )
    {
      byte[] bytes;
      nint result = 0 ;

      _size = System.Text.Encoding.UTF8.GetByteCount(_str) ;
      if (_size == 0 )
        return result ;

      // The extra byte stays zero because a new array is zero-filled, so the copy ends with a
      // terminator. Example: "é" is 2 bytes, and 3 are allocated.
      bytes = new byte[_size+1];
      System.Text.Encoding.UTF8.GetBytes(_str, 0, _str.Length, bytes, 0);

      result = System.Runtime.InteropServices.Marshal.AllocHGlobal(bytes.Length);
      System.Runtime.InteropServices.Marshal.Copy(bytes, 0, result, bytes.Length);
      return result;
    }

    internal static void FreeUnmanaged(ref nint _p )
    {
      // Zeroing the pointer after freeing makes a repeated call on the same variable a no-op.
      if ( _p != 0 )
        {
          System.Runtime.InteropServices.Marshal.FreeHGlobal( _p );
          _p = 0;
        }
    }

    /// <summary>
    /// Reads zero-terminated UTF-8 from _p, for example from StringToUtf8Unmanaged. It returns ""
    /// when AssignedPtr rejects the pointer or when reading throws.
    /// </summary>
    internal static string Utf8UnmanagedToString(
             nint    _p
           )
    {
      string result = "";
      try
      {
        if (AssignedPtr( _p ) )
        {
          int length = 0;
          // The scan relies on a terminating zero byte being present in the block.
          while (System.Runtime.InteropServices.Marshal.ReadByte(_p, length) != 0)
            ++length;

          byte[] bytes = new byte[length];
          System.Runtime.InteropServices.Marshal.Copy(_p, bytes, 0, bytes.Length);

          result = System.Text.Encoding.UTF8.GetString(bytes);
        }
      }
      catch( System.Exception ) {}

      return result;
    }
#endregion

#region GUID
    /// <summary>
    /// Returns the part of a new GUID in "D" format (8-4-4-4-12 hex groups) that comes before the
    /// first hyphen.
    /// </summary>
    internal static string ShortGuid()
    {
      var result = Guid.NewGuid()
        .ToString( "D" );
      result = LorlaRel.RTL.__Global.Copy(result, 0, LorlaRel.RTL.__Global.Pos("-", result));
      return result;
    }
#endregion


  }
}
