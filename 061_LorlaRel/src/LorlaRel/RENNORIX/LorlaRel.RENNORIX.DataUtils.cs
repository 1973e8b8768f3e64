using System;
using System.Text;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  internal class DataUtils
  {

    /// <summary>
    /// Despite the name, this just reverses the byte order, so it flips big-endian to little-endian
    /// and back. A null input gives an empty array.
    /// </summary>
    public static byte[] toBigEndian(byte[] _bytes)
    {
      byte[] result = null;

      System.Array.Resize<byte>(ref result,((_bytes == null) ? 0 :  _bytes.Length));
      for (int i = 0; i <= ((_bytes == null) ? 0 : _bytes.Length) - 1; i++)
      {
        result[i] = _bytes[((_bytes == null) ? 0 : _bytes.Length) - (i + 1)];
      }
      return result;
    }
    /// <summary>
    /// Big-endian: the first byte is the high byte. With bytes 0x01 0x02 the result is 0x0102 =
    /// 258. Extra bytes are ignored; a shorter input leaves the low bytes zero.
    /// </summary>
    public static ushort decodeShort(byte[] _bytes)
    {
      ushort result = 0;
      int shift = 8;
      int i = 0;
      while ((i < ((_bytes == null) ? 0 : _bytes.Length)) && (shift >= 0))
      {
        result = (ushort)(result | (_bytes[i] & 0xFF) << shift);
        shift = shift - 8;
        i = i + 1;
      }
      return result;
    }
    /// <summary>
    /// The first byte goes to bits 24..31, so 00 00 01 00 gives 256. The sign bit comes from the
    /// first byte.
    /// </summary>
    public static int decodeInt(byte[] _bytes)
    {
      int result = 0;
      int shift = 24;
      int i = 0;
      while ((i < ((_bytes == null) ? 0 : _bytes.Length)) && (shift >= 0))
      {
        result = result | (_bytes[i] & 0xFF) << shift;
        shift = shift - 8;
        i = i + 1;
      }
      return result;
    }
    /// <summary>
    /// Builds the 64-bit IEEE pattern big-endian first, then reinterprets the bits as a double.
    /// </summary>
    public static double decodeDouble(byte[] _bytes)
    {
      long lResult = 0;
      int shift = 56;
      int i = 0;
      while ((i < ((_bytes == null) ? 0 : _bytes.Length)) && (shift >= 0))
      {
        lResult = lResult | (_bytes[i] & (long)0xFF) << shift;
        shift = shift - 8;
        i = i + 1;
      }
      double result = System.BitConverter.Int64BitsToDouble(lResult);
      return result;
    }
    public static float decodeFloat(byte[] _bytes)
    {
      int lResult = 0;
      int shift = 24;
      int i = 0;
      while ((i < ((_bytes == null) ? 0 : _bytes.Length)) && (shift >= 0))
      {
        lResult = lResult | (_bytes[i] & 0xFF) << shift;
        shift = shift - 8;
        i = i + 1;
      }
      // GetBytes uses machine byte order, and so does ToSingle, so the round trip keeps the
      // assembled bit pattern whatever the platform.
      float result = System.BitConverter.ToSingle(System.BitConverter.GetBytes(lResult), 0);
      return result;
    }
    /// <summary>
    /// Parses text "YYYYMMDDhhmmss..." in that order. An all-zero stamp, a parse failure or a bad
    /// date all give 1899-12-30, the zero date.
    /// </summary>
    public static System.DateTime decodeDate(byte[] _bytes)
    {
      string Value;
      System.DateTime Date;
      System.DateTime Time;
      System.DateTime Result;

      try
      {
        Value = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.ConvertAnsiString(_bytes));
        if (Value == "00000000000000.00000")
        {
          Result = new System.DateTime(1899, 12, 30, 0, 0, 0);
        }
        else
        {
          // The time part is read only when at least 14 characters are present; otherwise midnight
          // is used.
          if ((Value == null ? 0 : (int)Value.Length) >= 14)
            Time = LorlaRel.RTL.__Global.EncodeTime(
              (ushort)LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(Value, 8, 2), 0),
              (ushort)LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(Value, 10, 2), 0),
              (ushort)LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(Value, 12, 2), 0), 0);
          else
            Time = new System.DateTime(1899, 12, 30, 0, 0, 0);
          Date = LorlaRel.RTL.__Global.EncodeDate(
            (ushort)LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(Value, 0, 4), 0),
            (ushort)LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(Value, 4, 2), 0),
            (ushort)LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(Value, 6, 2), 0));
          // The time of day is added on both sides of the zero date, since the timeline here is
          // linear.
          if (Date < new System.DateTime(1899, 12, 30, 0, 0, 0))
          {
            Result = Date.AddHours(Time.Hour);
            Result = Result.AddMinutes(Time.Minute);
            Result = Result.AddSeconds(Time.Second);
          }
          else
          {
            Result = Date.AddHours(Time.Hour);
            Result = Result.AddMinutes(Time.Minute);
            Result = Result.AddSeconds(Time.Second);
          }
        }
      }
      catch (System.Exception)
      {
        Result = new System.DateTime(1899, 12, 30, 0, 0, 0);
      }
      return Result;
    }
    /// <summary>
    /// The type letter picks the decoder. Text types map the listed null spellings to a null
    /// variant; unknown letters give unassigned.
    /// </summary>
    public static object decodeData(byte[] _bytes, char _type)
    {
      int i; bool b;
      string S;
      object result;

      switch (_type) {
        case 'L':
        case 'M':
        case 'N':
        case 'T':
          {
            S = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.ConvertAnsiString(_bytes));

            b = false;
            // Checks the first three entries of STRING_NULL_VALUES, ignoring case.
            for (i = 0; i <= 2; i++)
            {
              b = b || (LorlaRel.RTL.__Global.CompareText(S, __Global.STRING_NULL_VALUES[i]) == 0);
            }
            if (b)
              result = LorlaRel.RTL.__Global.NullVar();
            else
              result = S;
            break;
          }
        case 'F': result = DataUtils.decodeFloat(_bytes); break;
        case 'R': result = DataUtils.decodeDouble(_bytes); break;
        case 'S': result = DataUtils.decodeShort(_bytes); break;
        case 'I': result = DataUtils.decodeInt(_bytes); break;
        case 'D': result = DataUtils.decodeDate(_bytes); break;
        default: result = LorlaRel.RTL.__Global.Unassigned(); break;
      }
      return result;
    }
    /// <summary>
    /// Field size in bytes per type letter. -1 marks a variable or unsupported type, -2 marks K,
    /// and 0 marks X; callers must handle these instead of reading bytes.
    /// </summary>
    public static int getDataTypeSize(char _type)
    {
      int result;
      switch (_type)
      {
        case 'B':
          result = 16;
          break;
        case 'C':
          result = 8;
          break;
        case 'D':
          result = 20;
          break;
        case 'E':
        case 'G':
        case 'H':
        case 'J':
        case 'O':
        case 'P':
        case 'Q':
        case 'U':
        case 'V':
        case 'W':
          result = -1;
          break;
        case 'F':
          result = 4;
          break;
        case 'I':
          result = 4;
          break;
        case 'K':
          result = -2;
          break;
        case 'L':
        case 'M':
        case 'N':
        case 'T':
          result = 1;
          break;
        case 'R':
          result = 8;
          break;
        case 'S':
          result = 2;
          break;
        case 'X':
          result = 0;
          break;
        case 'Y':
          result = 24;
          break;
        case 'Z':
          result = 12;
          break;
        default:
          result = -1;
          break;
      }
      return result;
    }
  }
}
