namespace LorlaRel.RTL
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Exception that Abort raises: a silent stop of the running operation.
    /// </summary>
    public class EAbort : Exception
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public EAbort() : base("Operation aborted")
        {
        }
    }

    /// <summary>
    /// Run-time functions of the kernel: object release, strings (0-based), numbers, variants
    /// (object; null is unassigned, DBNull is null), files and a few Win32 calls.
    /// </summary>
    public static partial class __Global
    {
        #region constants

        /// <summary>Pi.</summary>
        public const double PI = Math.PI;
        /// <summary>Pi.</summary>
        public const double Pi = Math.PI;
        /// <summary>Pi / 2.</summary>
        public const double HALFPI = Math.PI / 2;
        /// <summary>2 * Pi.</summary>
        public const double TWOPI = 2 * Math.PI;
        /// <summary>1e-7.</summary>
        public const double EPS7 = 1e-7;
        /// <summary>1e-10.</summary>
        public const double EPS10 = 1e-10;

#pragma warning disable 1591
        public const int varEmpty = 0x0000;
        public const int varNull = 0x0001;
        public const int varSmallint = 0x0002;
        public const int varInteger = 0x0003;
        public const int varInt32 = 0x0003;
        public const int varSingle = 0x0004;
        public const int varDouble = 0x0005;
        public const int varCurrency = 0x0006;
        public const int varDate = 0x0007;
        public const int varOleStr = 0x0008;
        public const int varBoolean = 0x000B;
        public const int varVariant = 0x000C;
        public const int varShortInt = 0x0010;
        public const int varByte = 0x0011;
        public const int varWord = 0x0012;
        public const int varLongWord = 0x0013;
        public const int varInt64 = 0x0014;
        public const int varUInt64 = 0x0015;
        public const int varStrArg = 0x0048;
        public const int varObject = 0x0049;
        public const int varString = 0x0100;
        public const int varArray = 0x2000;
#pragma warning restore 1591

        /// <summary>
        /// True where the kernel runs under WPF; this build runs the WinForms side.
        /// </summary>
        public static bool WPFPlatform = false;

        #endregion

        #region objects

        /// <summary>
        /// Disposes the object (where it is disposable) and clears the reference.
        /// </summary>
        public static void FreeObject<T>(ref T _obj) where T : class
        {
            if (_obj is IDisposable d)
                d.Dispose();
            _obj = null;
        }

        /// <summary>
        /// Disposes the object where it is disposable.
        /// </summary>
        public static void FreeObjectNotNil(object _obj)
        {
            if (_obj is IDisposable d)
                d.Dispose();
        }

        /// <summary>
        /// Releases a COM interface and clears the reference.
        /// </summary>
        public static void ReleaseInterface<T>(ref T _obj) where T : class
        {
            if (_obj != null && Marshal.IsComObject(_obj))
                Marshal.ReleaseComObject(_obj);
            _obj = null;
        }

        /// <summary>
        /// Stops the running operation silently.
        /// </summary>
        public static void Abort()
        {
            throw new EAbort();
        }

        #endregion

        #region numbers

        /// <summary>Rounds half to even, clipped to the int range.</summary>
        public static int RoundS(double _value)
        {
            return ClipInt(Math.Round(_value));
        }

        /// <summary>Truncates, clipped to the int range.</summary>
        public static int TruncS(double _value)
        {
            return ClipInt(Math.Truncate(_value));
        }

        /// <summary>Floor, clipped to the int range.</summary>
        public static int FloorS(double _value)
        {
            return ClipInt(Math.Floor(_value));
        }

        /// <summary>Ceiling, clipped to the int range.</summary>
        public static int CeilS(double _value)
        {
            return ClipInt(Math.Ceiling(_value));
        }

        private static int ClipInt(double _value)
        {
            if (double.IsNaN(_value))
                return 0;
            if (_value >= int.MaxValue)
                return int.MaxValue;
            if (_value <= int.MinValue)
                return int.MinValue;
            return (int)_value;
        }

        /// <summary>Ceiling.</summary>
        public static int Ceil(double _value)
        {
            return (int)Math.Ceiling(_value);
        }

        /// <summary>Integer part.</summary>
        public static double Int(double _value)
        {
            return Math.Truncate(_value);
        }

        /// <summary>Fraction part.</summary>
        public static double Frac(double _value)
        {
            return _value - Math.Truncate(_value);
        }

        /// <summary>Rounds to 10^_digit (Delphi RoundTo).</summary>
        public static double RoundTo(double _value, int _digit)
        {
            double f = Math.Pow(10, _digit);
            return Math.Round(_value / f) * f;
        }

#pragma warning disable 1591
        public static int Abs(int _value) => Math.Abs(_value);
        public static long Abs(long _value) => Math.Abs(_value);
        public static double Abs(double _value) => Math.Abs(_value);
        public static float Abs(float _value) => Math.Abs(_value);
        public static int Max(int _a, int _b) => Math.Max(_a, _b);
        public static long Max(long _a, long _b) => Math.Max(_a, _b);
        public static double Max(double _a, double _b) => Math.Max(_a, _b);
        public static float Max(float _a, float _b) => Math.Max(_a, _b);
        public static int Min(int _a, int _b) => Math.Min(_a, _b);
        public static long Min(long _a, long _b) => Math.Min(_a, _b);
        public static double Min(double _a, double _b) => Math.Min(_a, _b);
        public static float Min(float _a, float _b) => Math.Min(_a, _b);
        public static int Sqr(int _value) => _value * _value;
        public static double Sqr(double _value) => _value * _value;
        public static double Sqrt(double _value) => Math.Sqrt(_value);
        public static double Sin(double _value) => Math.Sin(_value);
        public static double Cos(double _value) => Math.Cos(_value);
        public static double Tan(double _value) => Math.Tan(_value);
        public static double Cot(double _value) => 1 / Math.Tan(_value);
        public static double Sec(double _value) => 1 / Math.Cos(_value);
        public static double Csc(double _value) => 1 / Math.Sin(_value);
        public static double ArcSin(double _value) => Math.Asin(_value);
        public static double ArcCos(double _value) => Math.Acos(_value);
        public static double ArcTan(double _value) => Math.Atan(_value);
        public static double ArcTan2(double _y, double _x) => Math.Atan2(_y, _x);
        public static double ArcCot(double _value) => Math.Atan(1 / _value);
        public static double ArcSec(double _value) => Math.Acos(1 / _value);
        public static double ArcCsc(double _value) => Math.Asin(1 / _value);
        public static double Sinh(double _value) => Math.Sinh(_value);
        public static double Cosh(double _value) => Math.Cosh(_value);
        public static double Tanh(double _value) => Math.Tanh(_value);
        public static double Coth(double _value) => 1 / Math.Tanh(_value);
        public static double Sech(double _value) => 1 / Math.Cosh(_value);
        public static double Csch(double _value) => 1 / Math.Sinh(_value);
        public static double ArcSinh(double _value) => Math.Log(_value + Math.Sqrt(_value * _value + 1));
        public static double ArcCosh(double _value) => Math.Log(_value + Math.Sqrt(_value * _value - 1));
        public static double ArcTanh(double _value) => 0.5 * Math.Log((1 + _value) / (1 - _value));
        public static double ArcCoth(double _value) => 0.5 * Math.Log((_value + 1) / (_value - 1));
        public static double ArcSech(double _value) => ArcCosh(1 / _value);
        public static double ArcCsch(double _value) => ArcSinh(1 / _value);
        public static double Exp(double _value) => Math.Exp(_value);
        public static double Ln(double _value) => Math.Log(_value);
        public static double Log10(double _value) => Math.Log10(_value);
        public static double Log2(double _value) => Math.Log(_value, 2);
        public static double LogN(double _base, double _value) => Math.Log(_value, _base);
        public static double Power(double _base, double _exponent) => Math.Pow(_base, _exponent);
        public static double IntPower(double _base, int _exponent) => Math.Pow(_base, _exponent);
        public static double Hypot(double _x, double _y) => Math.Sqrt(_x * _x + _y * _y);
        public static double DegToRad(double _value) => _value * Math.PI / 180;
        public static double RadToDeg(double _value) => _value * 180 / Math.PI;
        public static bool IsNan(double _value) => double.IsNaN(_value);
        public static bool Odd(long _value) => (_value & 1) != 0;
        public static int Sign(double _value) => Math.Sign(_value);
        public static int Sign(int _value) => Math.Sign(_value);
        public static ushort HiWord(uint _value) => (ushort)(_value >> 16);
        public static ushort Swap(ushort _value) => (ushort)((_value >> 8) | (_value << 8));
        public static short Swap(short _value) => (short)Swap((ushort)_value);
        public static int MulDiv(int _a, int _b, int _c) => _c == 0 ? -1 : (int)Math.Round((long)_a * _b / (double)_c);
#pragma warning restore 1591

        /// <summary>Sine and cosine at once.</summary>
        public static void SinCos(double _angle, ref double _sin, ref double _cos)
        {
            _sin = Math.Sin(_angle);
            _cos = Math.Cos(_angle);
        }

        /// <summary>True where the two values differ by no more than a relative epsilon.</summary>
        public static bool SameValue(double _a, double _b)
        {
            double eps = Math.Max(Math.Min(Math.Abs(_a), Math.Abs(_b)) * 1e-12, 1e-12);
            return Math.Abs(_a - _b) <= eps;
        }

        /// <summary>True where the two values differ by no more than the given tolerance.</summary>
        public static bool SameValue(double _a, double _b, double _epsilon)
        {
            return Math.Abs(_a - _b) <= _epsilon;
        }

        /// <summary>-1, 0 or 1 as the first value is less, equal or greater.</summary>
        public static int CompareValue(double _a, double _b)
        {
            return _a < _b ? -1 : (_a > _b ? 1 : 0);
        }

        private static readonly Random FRandom = new Random();

        /// <summary>Random number in [0, 1).</summary>
        public static double GetRandom()
        {
            lock (FRandom)
                return FRandom.NextDouble();
        }

        /// <summary>Random integer in [0, _range).</summary>
        public static int GetRandom(int _range)
        {
            lock (FRandom)
                return FRandom.Next(_range);
        }

        #endregion

        #region strings

        /// <summary>True for null or "".</summary>
        public static bool IsStringEmpty(string _value)
        {
            return string.IsNullOrEmpty(_value);
        }

        /// <summary>Length; 0 for null.</summary>
        public static int SafeLength(string _value)
        {
            return _value == null ? 0 : _value.Length;
        }

        /// <summary>Length; 0 for null.</summary>
        public static int Length(string _value)
        {
            return SafeLength(_value);
        }

        /// <summary>Length of an array; 0 for null.</summary>
        public static int Length(Array _value)
        {
            return _value == null ? 0 : _value.Length;
        }

        /// <summary>Index of the last character (-1 for an empty string).</summary>
        public static int StringLast(string _value)
        {
            return SafeLength(_value) - 1;
        }

        /// <summary>Part of a string from a 0-based index; clipped to the string.</summary>
        public static string Copy(string _value, int _index, int _count)
        {
            if (_value == null)
                return "";
            if (_index < 0)
            {
                _count += _index;
                _index = 0;
            }
            if (_index >= _value.Length || _count <= 0)
                return "";
            return _value.Substring(_index, Math.Min(_count, _value.Length - _index));
        }

        /// <summary>Part of an array from an index; clipped to the array.</summary>
        public static T[] Copy<T>(T[] _value, int _index, int _count)
        {
            if (_value == null || _index >= _value.Length || _count <= 0)
                return new T[0];
            _count = Math.Min(_count, _value.Length - _index);
            T[] res = new T[_count];
            Array.Copy(_value, _index, res, 0, _count);
            return res;
        }

        /// <summary>0-based index of the substring, or -1.</summary>
        public static int Pos(string _sub, string _value)
        {
            if (string.IsNullOrEmpty(_sub) || _value == null)
                return -1;
            return _value.IndexOf(_sub, StringComparison.Ordinal);
        }

        /// <summary>Deletes _count characters from the 0-based index.</summary>
        public static void Delete(ref string _value, int _index, int _count)
        {
            if (_value == null || _index < 0 || _index >= _value.Length || _count <= 0)
                return;
            _value = _value.Remove(_index, Math.Min(_count, _value.Length - _index));
        }

        /// <summary>Inserts a string at the 0-based index.</summary>
        public static void Insert(string _sub, ref string _value, int _index)
        {
            _value = _value ?? "";
            _index = Math.Max(0, Math.Min(_index, _value.Length));
            _value = _value.Insert(_index, _sub ?? "");
        }

        /// <summary>Sets the length of a string (cut or padded with #0).</summary>
        public static void SetLengthStr(ref string _value, int _length)
        {
            _value = _value ?? "";
            _value = _length <= _value.Length ? _value.Substring(0, Math.Max(0, _length))
                                               : _value.PadRight(_length, '\0');
        }

        /// <summary>Sets the length of an array, keeping its items.</summary>
        public static void SetLength<T>(ref T[] _value, int _length)
        {
            Array.Resize(ref _value, _length);
        }

        /// <summary>String of _count copies of the character.</summary>
        public static string StringOfChar(char _ch, int _count)
        {
            return new string(_ch, Math.Max(0, _count));
        }

#pragma warning disable 1591
        public static string Trim(string _value) => _value == null ? "" : _value.Trim();
        public static string TrimLeft(string _value) => _value == null ? "" : _value.TrimStart();
        public static string TrimRight(string _value) => _value == null ? "" : _value.TrimEnd();
        public static string UpperCase(string _value) => _value == null ? "" : _value.ToUpperInvariant();
        public static string LowerCase(string _value) => _value == null ? "" : _value.ToLowerInvariant();
        public static char UpCase(char _value) => char.ToUpperInvariant(_value);
        public static char LowCase(char _value) => char.ToLowerInvariant(_value);
        public static string IntToStr(int _value) => _value.ToString(CultureInfo.InvariantCulture);
        public static string IntToStr(long _value) => _value.ToString(CultureInfo.InvariantCulture);
        public static string IntToStr(uint _value) => _value.ToString(CultureInfo.InvariantCulture);
        public static string IntToStr(ulong _value) => _value.ToString(CultureInfo.InvariantCulture);
        public static string IntToHex(long _value, int _digits) => _value.ToString("X" + _digits);
        public static string IntToHex(ulong _value, int _digits) => _value.ToString("X" + _digits);
        public static string BoolToStr(bool _value) => _value ? "-1" : "0";
        public static string BoolToStr(bool _value, bool _useBoolStrs) => _useBoolStrs ? (_value ? "True" : "False") : BoolToStr(_value);
        public static string FloatToStr(double _value) => _value.ToString(CultureInfo.CurrentCulture);
        public static double StrToFloat(string _value) => double.Parse(_value, CultureInfo.CurrentCulture);
        public static byte[] BytesOf(string _value) => Encoding.UTF8.GetBytes(_value ?? "");
        public static string QuotedStr(string _value) => "'" + (_value ?? "").Replace("'", "''") + "'";
        public static string QuotedStr(string _value, char _quote) => _quote + (_value ?? "").Replace(_quote.ToString(), new string(_quote, 2)) + _quote;
        public static bool HasStringWhiteSpace(string _value) => _value != null && _value.IndexOfAny(new[] { ' ', '\t', '\r', '\n' }) >= 0;
#pragma warning restore 1591

        /// <summary>Compares two strings without case: negative, 0 or positive.</summary>
        public static int CompareText(string _a, string _b)
        {
            return string.Compare(_a ?? "", _b ?? "", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Integer from a decimal or $hex string; raises on a bad string.</summary>
        public static int StrToInt(string _value)
        {
            int res = 0;
            if (!TryStrToInt(_value, out res))
                throw new FormatException(string.Format("'{0}' is not a valid integer value", _value));
            return res;
        }

        /// <summary>Integer from a string, or the default.</summary>
        public static int StrToIntDef(string _value, int _default)
        {
            int res = 0;
            return TryStrToInt(_value, out res) ? res : _default;
        }

        /// <summary>Integer from a decimal or $hex/0x string.</summary>
        public static bool TryStrToInt(string _value, out int _result)
        {
            long l = 0;
            _result = 0;
            if (!TryStrToInt64(_value, out l) || l < int.MinValue || l > int.MaxValue)
                return false;
            _result = (int)l;
            return true;
        }

        /// <summary>64-bit integer from a string; raises on a bad string.</summary>
        public static long StrToInt64(string _value)
        {
            long res = 0;
            if (!TryStrToInt64(_value, out res))
                throw new FormatException(string.Format("'{0}' is not a valid integer value", _value));
            return res;
        }

        /// <summary>64-bit integer from a decimal or $hex/0x string.</summary>
        public static bool TryStrToInt64(string _value, out long _result)
        {
            _result = 0;
            if (_value == null)
                return false;
            string s = _value.Trim();
            bool neg = s.StartsWith("-");
            string t = neg || s.StartsWith("+") ? s.Substring(1) : s;
            if (t.StartsWith("$") || t.StartsWith("0x") || t.StartsWith("0X"))
            {
                ulong u;
                if (!ulong.TryParse(t.Substring(t[0] == '$' ? 1 : 2), NumberStyles.AllowHexSpecifier,
                                    CultureInfo.InvariantCulture, out u))
                    return false;
                _result = neg ? -(long)u : (long)u;
                return true;
            }
            return long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _result);
        }

        /// <summary>Unsigned 64-bit integer from a string.</summary>
        public static bool TryStrToUInt64(string _value, ref ulong _result)
        {
            return ulong.TryParse((_value ?? "").Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out _result);
        }

        /// <summary>Number from a string in the current culture.</summary>
        public static bool TryStrToFloat(string _value, out double _result)
        {
            return double.TryParse(_value, NumberStyles.Float, CultureInfo.CurrentCulture, out _result);
        }

        /// <summary>Boolean from "true"/"false" or a number.</summary>
        public static bool StrToBool(string _value)
        {
            string s = Trim(_value);
            if (string.Equals(s, "true", StringComparison.OrdinalIgnoreCase))
                return true;
            if (string.Equals(s, "false", StringComparison.OrdinalIgnoreCase))
                return false;
            double d;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d != 0;
            throw new FormatException(string.Format("'{0}' is not a valid boolean value", _value));
        }

        /// <summary>Number from a string with a dot as the decimal separator.</summary>
        public static double DotStrToFloat(string _value)
        {
            return double.Parse(Trim(_value), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>Shortest text of a number with a dot as the decimal separator.</summary>
        public static string DotFloatToStr(double _value)
        {
            return _value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>Text of a number with a dot and at most _prec decimals.</summary>
        public static string DotFloatToStrPrec(double _value, int _prec)
        {
            return Math.Round(_value, Math.Max(0, Math.Min(15, _prec))).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Pascal Val: reads a number; _code gets 0 or the 1-based place of the bad character.</summary>
        public static void Val(string _value, ref double _result, ref int _code)
        {
            string s = _value ?? "";
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _result))
            {
                _code = 0;
                return;
            }
            int i = 0;
            while (i < s.Length && (char.IsDigit(s[i]) || "+-.eE".IndexOf(s[i]) >= 0))
                i++;
            _code = i + 1;
        }

        /// <summary>Pascal Val for an integer.</summary>
        public static void Val(string _value, ref int _result, ref int _code)
        {
            double d = 0;
            Val(_value, ref d, ref _code);
            _result = _code == 0 ? (int)d : 0;
        }

        /// <summary>Replaces the first (or, with flag 1 of DefReplaceFlags, every) match; flag 2 ignores case.</summary>
        public static string StringReplace(string _value, string _old, string _new, int _flags)
        {
            if (string.IsNullOrEmpty(_value) || string.IsNullOrEmpty(_old))
                return _value ?? "";
            bool all = (_flags & 1) != 0;
            StringComparison cmp = (_flags & 2) != 0
                ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            StringBuilder sb = new StringBuilder();
            int start = 0;
            while (true)
            {
                int p = _value.IndexOf(_old, start, cmp);
                if (p < 0)
                    break;
                sb.Append(_value, start, p - start).Append(_new);
                start = p + _old.Length;
                if (!all)
                    break;
            }
            sb.Append(_value, start, _value.Length - start);
            return sb.ToString();
        }

        /// <summary>Replaces every match.</summary>
        public static string StringReplaceAll(string _value, string _old, string _new)
        {
            return StringReplace(_value, _old, _new, 1);
        }

        /// <summary>Removes surrounding quotes and undoubles inner ones.</summary>
        public static string AnsiDequotedStr(string _value, char _quote)
        {
            if (string.IsNullOrEmpty(_value) || _value[0] != _quote)
                return _value ?? "";
            StringBuilder sb = new StringBuilder();
            int i = 1;
            while (i < _value.Length)
            {
                if (_value[i] == _quote)
                {
                    if (i + 1 < _value.Length && _value[i + 1] == _quote)
                    {
                        sb.Append(_quote);
                        i += 2;
                        continue;
                    }
                    return sb.ToString();
                }
                sb.Append(_value[i++]);
            }
            return _value;
        }

        /// <summary>Bytes of the text in the ANSI code page.</summary>
        public static byte[] ConvertAnsiString(string _value)
        {
            if (_value == null)
                return new byte[0];
            return Encoding.GetEncoding(1252).GetBytes(_value);
        }

        /// <summary>Text of the bytes in the ANSI code page.</summary>
        public static string ConvertAnsiString(byte[] _bytes)
        {
            return ConvertAnsiString(_bytes, _bytes != null ? _bytes.Length : 0);
        }

        /// <summary>Text of the first _count bytes of _bytes in the ANSI code page.</summary>
        public static string ConvertAnsiString(byte[] _bytes, int _count)
        {
            if (_bytes == null || _count <= 0)
                return "";
            return Encoding.GetEncoding(1252).GetString(_bytes, 0, Math.Min(_count, _bytes.Length));
        }

        /// <summary>The system's ANSI code page.</summary>
        public static int GetACP() => Encoding.Default.CodePage;

        /// <summary>Stable hash of a string.</summary>
        public static int StringHash(string _value)
        {
            unchecked
            {
                int h = 0;
                foreach (char c in _value ?? "")
                    h = h * 31 + c;
                return h;
            }
        }

        /// <summary>True where the text looks like UTF-16 (holds zero bytes at odd places).</summary>
        public static bool IsTextUnicode(byte[] _buffer, int _size)
        {
            int zeros = 0;
            for (int i = 1; i < Math.Min(_size, _buffer.Length); i += 2)
                if (_buffer[i] == 0)
                    zeros++;
            return _size > 1 && zeros * 4 >= _size / 2;
        }

        /// <summary>
        /// Delphi Format: %[index:][-][width][.prec]type, type one of d u e f g n m p s x.
        /// </summary>
        public static string Format(string _format, params object[] _args)
        {
            if (_format == null)
                return "";
            _args = _args ?? new object[0];
            StringBuilder sb = new StringBuilder();
            int argIdx = 0;
            int i = 0;
            while (i < _format.Length)
            {
                char c = _format[i];
                if (c != '%')
                {
                    sb.Append(c);
                    i++;
                    continue;
                }
                i++;
                if (i < _format.Length && _format[i] == '%')
                {
                    sb.Append('%');
                    i++;
                    continue;
                }
                bool left = false;
                int width = -1;
                int prec = -1;
                int num = ReadFormatNumber(_format, ref i, _args, ref argIdx);
                if (i < _format.Length && _format[i] == ':')
                {
                    argIdx = num;
                    i++;
                    num = -1;
                }
                if (num < 0 && i < _format.Length && _format[i] == '-')
                {
                    left = true;
                    i++;
                }
                if (num < 0)
                    num = ReadFormatNumber(_format, ref i, _args, ref argIdx);
                width = num;
                if (i < _format.Length && _format[i] == '.')
                {
                    i++;
                    prec = ReadFormatNumber(_format, ref i, _args, ref argIdx);
                }
                if (i >= _format.Length)
                    break;
                char t = char.ToLowerInvariant(_format[i++]);
                object arg = argIdx < _args.Length ? _args[argIdx] : null;
                argIdx++;
                string s;
                switch (t)
                {
                    case 'd':
                        s = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                        if (prec > 0)
                            s = s.StartsWith("-") ? "-" + s.Substring(1).PadLeft(prec, '0') : s.PadLeft(prec, '0');
                        break;
                    case 'u':
                        s = Convert.ToUInt64(arg, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                        break;
                    case 'x':
                        s = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString("X");
                        if (prec > 0)
                            s = s.PadLeft(prec, '0');
                        break;
                    case 'f':
                        s = Convert.ToDouble(arg, CultureInfo.InvariantCulture)
                                   .ToString("F" + (prec < 0 ? 2 : prec), CultureInfo.CurrentCulture);
                        break;
                    case 'n':
                        s = Convert.ToDouble(arg, CultureInfo.InvariantCulture)
                                   .ToString("N" + (prec < 0 ? 2 : prec), CultureInfo.CurrentCulture);
                        break;
                    case 'm':
                        s = Convert.ToDouble(arg, CultureInfo.InvariantCulture)
                                   .ToString("C" + (prec < 0 ? 2 : prec), CultureInfo.CurrentCulture);
                        break;
                    case 'e':
                        s = Convert.ToDouble(arg, CultureInfo.InvariantCulture)
                                   .ToString((prec < 0 ? 15 : Math.Max(prec, 1)) - 1 >= 0
                                                 ? "0." + new string('0', Math.Max(0, (prec < 0 ? 15 : prec) - 1)) + "E+000"
                                                 : "0E+000", CultureInfo.CurrentCulture);
                        break;
                    case 'g':
                        s = Convert.ToDouble(arg, CultureInfo.InvariantCulture)
                                   .ToString("G" + (prec < 0 ? 15 : prec), CultureInfo.CurrentCulture);
                        break;
                    case 'p':
                        s = (arg is IntPtr p ? p.ToInt64() : Convert.ToInt64(arg)).ToString("X8");
                        break;
                    default:
                        s = VarToString(arg);
                        if (prec >= 0 && s.Length > prec)
                            s = s.Substring(0, prec);
                        break;
                }
                if (width > s.Length)
                    s = left ? s.PadRight(width) : s.PadLeft(width);
                sb.Append(s);
            }
            return sb.ToString();
        }

        private static int ReadFormatNumber(string _format, ref int _i, object[] _args, ref int _argIdx)
        {
            if (_i < _format.Length && _format[_i] == '*')
            {
                _i++;
                return Convert.ToInt32(_args[_argIdx++]);
            }
            int start = _i;
            while (_i < _format.Length && char.IsDigit(_format[_i]))
                _i++;
            return _i > start ? int.Parse(_format.Substring(start, _i - start)) : -1;
        }

        #endregion

        #region variants

        /// <summary>Unassigned variant (null).</summary>
        public static object Unassigned()
        {
            return null;
        }

        /// <summary>Null variant (DBNull).</summary>
        public static object NullVar()
        {
            return DBNull.Value;
        }

        /// <summary>True for a null variant.</summary>
        public static bool VarIsNull(object _value)
        {
            return _value is DBNull;
        }

        /// <summary>True for an unassigned variant.</summary>
        public static bool VarIsEmpty(object _value)
        {
            return _value == null;
        }

        /// <summary>True for a string variant.</summary>
        public static bool IsVariantString(object _value)
        {
            return _value is string || _value is char;
        }

        /// <summary>True for an integer variant.</summary>
        public static bool VarIsOrdinal(object _value)
        {
            return _value is sbyte || _value is byte || _value is short || _value is ushort || _value is int ||
                   _value is uint || _value is long || _value is ulong || _value is bool || _value is char;
        }

        /// <summary>Variant type code (varXXX) of the value.</summary>
        public static int VarType(object _value)
        {
            switch (_value)
            {
                case null: return varEmpty;
                case DBNull _: return varNull;
                case short _: return varSmallint;
                case int _: return varInteger;
                case float _: return varSingle;
                case double _: return varDouble;
                case decimal _: return varCurrency;
                case DateTime _: return varDate;
                case bool _: return varBoolean;
                case sbyte _: return varShortInt;
                case byte _: return varByte;
                case ushort _: return varWord;
                case uint _: return varLongWord;
                case long _: return varInt64;
                case ulong _: return varUInt64;
                case string _: return varString;
                case char _: return varString;
                case Array _: return varArray | varVariant;
                default: return varObject;
            }
        }

        /// <summary>Variant type code of the value.</summary>
        public static int VarTypeEx(object _value)
        {
            return VarType(_value);
        }

        /// <summary>Value converted to the variant type.</summary>
        public static object VarAsType(object _value, int _varType)
        {
            switch (_varType & 0xFFF)
            {
                case varEmpty: return null;
                case varNull: return DBNull.Value;
                case varSmallint: return VarToInt16(_value);
                case varInteger: return VarToInt32(_value);
                case varSingle: return VarToSingle(_value);
                case varDouble: return VarToDouble(_value);
                case varCurrency: return Convert.ToDecimal(VarToDouble(_value));
                case varDate: return VarToDateTime(_value);
                case varBoolean: return VarToBoolean(_value);
                case varShortInt: return VarToSByte(_value);
                case varByte: return VarToByte(_value);
                case varWord: return VarToUInt16(_value);
                case varLongWord: return VarToUInt32(_value);
                case varInt64: return VarToInt64(_value);
                case varUInt64: return VarToUInt64(_value);
                case varString:
                case varOleStr:
                case varStrArg: return VarToString(_value);
                default: return _value;
            }
        }

        /// <summary>Text of a variant; "" for unassigned or null.</summary>
        public static string VarToString(object _value)
        {
            if (_value == null || _value is DBNull)
                return "";
            if (_value is double d)
                return d.ToString(CultureInfo.CurrentCulture);
            return Convert.ToString(_value, CultureInfo.CurrentCulture);
        }

        private static T VarTo<T>(object _value, Func<object, T> _convert)
        {
            if (_value == null || _value is DBNull)
                return default(T);
            if (_value is string s)
            {
                s = s.Trim();
                if (s.Length == 0)
                    return default(T);
                double d;
                // numbers in text: the current culture first, then with a dot
                if (typeof(T) != typeof(bool) && typeof(T) != typeof(DateTime) &&
                    !double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out d) &&
                    double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return _convert(d);
            }
            return _convert(_value);
        }

#pragma warning disable 1591
        public static double VarToDouble(object _value) => VarTo(_value, v => Convert.ToDouble(v, CultureInfo.CurrentCulture));
        public static float VarToSingle(object _value) => VarTo(_value, v => Convert.ToSingle(v, CultureInfo.CurrentCulture));
        public static int VarToInt32(object _value) => VarTo(_value, v => v is double || v is float ? (int)Math.Round(Convert.ToDouble(v)) : Convert.ToInt32(v, CultureInfo.CurrentCulture));
        public static long VarToInt64(object _value) => VarTo(_value, v => v is double || v is float ? (long)Math.Round(Convert.ToDouble(v)) : Convert.ToInt64(v, CultureInfo.CurrentCulture));
        public static short VarToInt16(object _value) => VarTo(_value, v => Convert.ToInt16(v, CultureInfo.CurrentCulture));
        public static sbyte VarToSByte(object _value) => VarTo(_value, v => Convert.ToSByte(v, CultureInfo.CurrentCulture));
        public static byte VarToByte(object _value) => VarTo(_value, v => Convert.ToByte(v, CultureInfo.CurrentCulture));
        public static ushort VarToUInt16(object _value) => VarTo(_value, v => Convert.ToUInt16(v, CultureInfo.CurrentCulture));
        public static uint VarToUInt32(object _value) => VarTo(_value, v => Convert.ToUInt32(v, CultureInfo.CurrentCulture));
        public static ulong VarToUInt64(object _value) => VarTo(_value, v => Convert.ToUInt64(v, CultureInfo.CurrentCulture));
        public static bool VarToBoolean(object _value) => VarTo(_value, v => v is string s ? StrToBool(s) : Convert.ToBoolean(v, CultureInfo.CurrentCulture));
        public static DateTime VarToDateTime(object _value) => VarTo(_value, v => v is double d ? DateTime.FromOADate(d) : Convert.ToDateTime(v, CultureInfo.CurrentCulture));
        public static object VarFromPtr(IntPtr _value) => _value;
#pragma warning restore 1591

        /// <summary>True where both variants hold an equal value (numbers compared as numbers).</summary>
        public static bool VarEqual(object _a, object _b)
        {
            return VarCompareRel(_a, _b) == TVariantRelationship.vrEqual;
        }

        /// <summary>Order of two variants; null variants are only equal to each other.</summary>
        public static TVariantRelationship VarCompareRel(object _a, object _b)
        {
            bool an = _a == null || _a is DBNull;
            bool bn = _b == null || _b is DBNull;
            if (an || bn)
                return an && bn ? TVariantRelationship.vrEqual : TVariantRelationship.vrNotEqual;
            int c;
            if (IsVariantString(_a) || IsVariantString(_b))
                c = string.Compare(VarToString(_a), VarToString(_b), StringComparison.Ordinal);
            else if (_a is DateTime || _b is DateTime)
                c = VarToDateTime(_a).CompareTo(VarToDateTime(_b));
            else
                c = VarToDouble(_a).CompareTo(VarToDouble(_b));
            return c == 0 ? TVariantRelationship.vrEqual
                          : (c < 0 ? TVariantRelationship.vrLessThan : TVariantRelationship.vrGreaterThan);
        }

        /// <summary>-1, 0 or 1 as two variants compare as integers.</summary>
        public static int VarCompareInt(object _a, object _b)
        {
            return VarToInt64(_a).CompareTo(VarToInt64(_b));
        }

        /// <summary>Variant array of the bounds [lo, hi] and the element type.</summary>
        public static object VarArrayCreate(int[] _bounds, int _varType)
        {
            int n = _bounds[1] - _bounds[0] + 1;
            switch (_varType & 0xFFF)
            {
                case varByte: return new byte[n];
                case varDouble: return new double[n];
                case varSingle: return new float[n];
                case varInteger: return new int[n];
                default: return new object[n];
            }
        }

        /// <summary>Highest index of a variant array.</summary>
        public static int VarArrayHighBound(object _value, int _dim)
        {
            return ((Array)_value).GetUpperBound(_dim - 1);
        }

        /// <summary>Item of a variant array.</summary>
        public static object VarArrayGetItem(object _value, int _index)
        {
            return ((Array)_value).GetValue(_index);
        }

        #endregion

        #region dates

#pragma warning disable 1591
        public static DateTime Now() => DateTime.Now;
        public static DateTime Time() => new DateTime(1899, 12, 30) + DateTime.Now.TimeOfDay;
        public static DateTime EncodeDate(int _y, int _m, int _d) => new DateTime(_y, _m, _d);
        public static DateTime EncodeTime(int _h, int _n, int _s, int _ms) => new DateTime(1899, 12, 30, _h, _n, _s, _ms);
        public static DateTime EncodeDateTime(int _y, int _m, int _d, int _h, int _n, int _s, int _ms) => new DateTime(_y, _m, _d, _h, _n, _s, _ms);
        public static DateTime DateTimeToUTC(DateTime _value) => _value.ToUniversalTime();
        public static int CompareDateTime(DateTime _a, DateTime _b) => _a.CompareTo(_b);
        public static DateTime StrToDateTime(string _value) => DateTime.Parse(_value, CultureInfo.CurrentCulture);
#pragma warning restore 1591

        /// <summary>Year, month and day of a date.</summary>
        public static void DecodeDate(DateTime _value, out ushort _y, out ushort _m, out ushort _d)
        {
            _y = (ushort)_value.Year;
            _m = (ushort)_value.Month;
            _d = (ushort)_value.Day;
        }

        /// <summary>Hour, minute, second and millisecond of a time.</summary>
        public static void DecodeTime(DateTime _value, out ushort _h, out ushort _n, out ushort _s, out ushort _ms)
        {
            _h = (ushort)_value.Hour;
            _n = (ushort)_value.Minute;
            _s = (ushort)_value.Second;
            _ms = (ushort)_value.Millisecond;
        }

        /// <summary>Date formatted with a Delphi format (yyyy, mm, dd, hh, nn, ss, zzz).</summary>
        public static string FormatDateTime(string _format, DateTime _value)
        {
            string net = (_format ?? "").Replace("mm", "MM").Replace("nn", "mm").Replace("zzz", "fff").Replace("ampm", "tt");
            return _value.ToString(net, CultureInfo.InvariantCulture);
        }

        /// <summary>Date formatted with a Delphi format.</summary>
        public static string DateTimeToString(string _format, DateTime _value)
        {
            return FormatDateTime(_format, _value);
        }

        /// <summary>Milliseconds since the system started.</summary>
        public static uint GetTickCount()
        {
            return (uint)Environment.TickCount;
        }

        /// <summary>Waits the milliseconds.</summary>
        public static void Sleep(int _ms)
        {
            System.Threading.Thread.Sleep(_ms);
        }

        #endregion

        #region files

#pragma warning disable 1591
        public static bool FileExists(string _path) => File.Exists(_path);
        public static bool SafeFileExists(string _path) => !string.IsNullOrEmpty(_path) && File.Exists(_path);
        public static bool DirectoryExists(string _path) => Directory.Exists(_path);
        public static string ExtractFileName(string _path) => Path.GetFileName(_path ?? "");
        public static string ExtractFileExt(string _path) => Path.GetExtension(_path ?? "");
        public static string ExtractFilePath(string _path) => string.IsNullOrEmpty(_path) ? "" : _path.Substring(0, _path.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        public static string ExtractFileDir(string _path) => Path.GetDirectoryName(_path ?? "") ?? "";
        public static string GetPathNoExt(string _path) => Path.Combine(ExtractFilePath(_path), Path.GetFileNameWithoutExtension(_path ?? ""));
        public static string GetCurrentDir() => Directory.GetCurrentDirectory();
        public static string ExpandFileName(string _path) => Path.GetFullPath(_path);
        public static bool SetCurrentDir(string _path) { try { Directory.SetCurrentDirectory(_path); return true; } catch (Exception) { return false; } }
        public static string ParamStr(int _index) { string[] a = Environment.GetCommandLineArgs(); return _index < a.Length ? a[_index] : ""; }
#pragma warning restore 1591

        /// <summary>Deletes a file; false where it could not be deleted.</summary>
        public static bool DeleteFile(string _path)
        {
            try
            {
                if (!File.Exists(_path))
                    return false;
                File.Delete(_path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Renames a file; false where it could not be renamed.</summary>
        public static bool RenameFile(string _old, string _new)
        {
            try
            {
                File.Move(_old, _new);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Copies a file; false where it could not be copied.</summary>
        public static bool CopyFile(string _source, string _dest, bool _failIfExists)
        {
            try
            {
                File.Copy(_source, _dest, !_failIfExists);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Changes the current folder; false where it failed.</summary>
        public static bool ChangeDir(string _path)
        {
            try
            {
                Directory.SetCurrentDirectory(_path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region drawing

#pragma warning disable 1591
        public static Point Point(int _x, int _y) => new Point(_x, _y);
        public static PointF PointF(float _x, float _y) => new PointF(_x, _y);
        public static PointF PointF(double _x, double _y) => new PointF((float)_x, (float)_y);
        public static Rectangle Rect(int _left, int _top, int _right, int _bottom) => Rectangle.FromLTRB(_left, _top, _right, _bottom);
        public static RectangleF RectF(float _left, float _top, float _right, float _bottom) => RectangleF.FromLTRB(_left, _top, _right, _bottom);
        public static RectangleF RectF(double _left, double _top, double _right, double _bottom) => RectangleF.FromLTRB((float)_left, (float)_top, (float)_right, (float)_bottom);
        public static uint RGB(byte _r, byte _g, byte _b) => (uint)(_r | (_g << 8) | (_b << 16));
#pragma warning restore 1591

        /// <summary>Private fonts loaded by the application (none unless one is set).</summary>
        public static System.Drawing.Text.PrivateFontCollection FontCollection;

        /// <summary>Fully transparent 32-bit bitmap.</summary>
        public static Bitmap CreateRendererTransparentBitmap(int _width, int _height)
        {
            Bitmap bmp = new Bitmap(Math.Max(1, _width), Math.Max(1, _height),
                                    System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            ClearRendererTransparentBitmap(bmp);
            return bmp;
        }

        /// <summary>Clears a bitmap to transparent.</summary>
        public static void ClearRendererTransparentBitmap(Bitmap _bitmap)
        {
            if (_bitmap == null)
                return;
            using (Graphics g = Graphics.FromImage(_bitmap))
                g.Clear(Color.Transparent);
        }

        /// <summary>
        /// Draws a bitmap at the origin of the graphics, with the given opacity in percent (100 is
        /// opaque).
        /// </summary>
        public static void DrawRendererTransparentBitmap(Graphics _graphics, Bitmap _bitmap, int _transparency)
        {
            if (_graphics == null || _bitmap == null)
                return;
            DrawRendererTransparentBitmap(_graphics, _bitmap,
                new RectangleF(0, 0, _bitmap.Width, _bitmap.Height),
                new RectangleF(0, 0, _bitmap.Width, _bitmap.Height),
                _transparency);
        }

        /// <summary>
        /// Draws the source part of a bitmap into the destination rectangle, with the given opacity
        /// in percent (100 is opaque).
        /// </summary>
        public static void DrawRendererTransparentBitmap(Graphics _graphics, Bitmap _bitmap, RectangleF _dest, RectangleF _src, int _transparency)
        {
            if (_graphics == null || _bitmap == null)
                return;
            if (_transparency >= 100)
            {
                _graphics.DrawImage(_bitmap, _dest, _src, GraphicsUnit.Pixel);
                return;
            }
            System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix();
            cm.Matrix33 = Math.Max(0, _transparency) / 100f;
            using (System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes())
            {
                ia.SetColorMatrix(cm);
                _graphics.DrawImage(_bitmap,
                    new PointF[] { new PointF(_dest.Left, _dest.Top), new PointF(_dest.Right, _dest.Top), new PointF(_dest.Left, _dest.Bottom) },
                    _src, GraphicsUnit.Pixel, ia);
            }
        }

        /// <summary>GDI+ font style of a kernel font style (bold, italic, underline, strikeout).</summary>
        public static FontStyle WinFormsFontStyle(LorlaRel.RENNORIX.DRAROVEL_FontStyle _style)
        {
            FontStyle res = FontStyle.Regular;
            if ((_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold) != 0)
                res |= FontStyle.Bold;
            if ((_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic) != 0)
                res |= FontStyle.Italic;
            if ((_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline) != 0)
                res |= FontStyle.Underline;
            if ((_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut) != 0)
                res |= FontStyle.Strikeout;
            return res;
        }

        #endregion

        #region system

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageW(IntPtr _wnd, int _msg, IntPtr _wparam, IntPtr _lparam);

        /// <summary>Sends a window message (0 where there is no window system to take it).</summary>
        public static int SendMessage(IntPtr _wnd, int _msg, int _wparam, int _lparam)
        {
            try
            {
                return SendMessageW(_wnd, _msg, (IntPtr)_wparam, (IntPtr)_lparam).ToInt32();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        [DllImport("user32.dll", EntryPoint = "GetMessageExtraInfo")]
        private static extern IntPtr GetMessageExtraInfoW();

        /// <summary>Extra information of the last message read (zero where there is no window system).</summary>
        public static IntPtr GetMessageExtraInfo()
        {
            try
            {
                return GetMessageExtraInfoW();
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        [DllImport("user32.dll", EntryPoint = "SetGestureConfig")]
        private static extern bool SetGestureConfigW(IntPtr _wnd, uint _reserved, uint _ids, [In] GESTURECONFIG[] _config, uint _size);

        /// <summary>Configures the gesture messages a window gets (false where there is no window system).</summary>
        public static bool SetGestureConfig(IntPtr _wnd, uint _reserved, uint _ids, GESTURECONFIG[] _config, uint _size)
        {
            try
            {
                return SetGestureConfigW(_wnd, _reserved, _ids, _config, _size);
            }
            catch (Exception)
            {
                return false;
            }
        }

        [DllImport("user32.dll", EntryPoint = "GetGestureInfo")]
        private static extern bool GetGestureInfoW(IntPtr _gestureInfo, ref GESTUREINFO _info);

        /// <summary>Reads the gesture information of a WM_GESTURE message (false where there is no window system).</summary>
        public static bool GetGestureInfo(IntPtr _gestureInfo, ref GESTUREINFO _info)
        {
            try
            {
                return GetGestureInfoW(_gestureInfo, ref _info);
            }
            catch (Exception)
            {
                return false;
            }
        }

        [DllImport("user32.dll", EntryPoint = "SetScrollPos")]
        private static extern int SetScrollPosW(IntPtr _wnd, int _bar, int _pos, bool _redraw);

        /// <summary>Sets a scroll bar position (0 where there is no window system).</summary>
        public static int SetScrollPos(IntPtr _wnd, int _bar, int _pos, bool _redraw)
        {
            try
            {
                return SetScrollPosW(_wnd, _bar, _pos, _redraw);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        [DllImport("user32.dll", EntryPoint = "GetScrollPos")]
        private static extern int GetScrollPosW(IntPtr _wnd, int _bar);

        /// <summary>Position of a scroll bar (0 where there is no window system).</summary>
        public static int GetScrollPos(IntPtr _wnd, int _bar)
        {
            try
            {
                return GetScrollPosW(_wnd, _bar);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        [DllImport("user32.dll", EntryPoint = "SetScrollRange")]
        private static extern bool SetScrollRangeW(IntPtr _wnd, int _bar, int _min, int _max, bool _redraw);

        /// <summary>Sets the range of a scroll bar (false where there is no window system).</summary>
        public static bool SetScrollRange(IntPtr _wnd, int _bar, int _min, int _max, bool _redraw)
        {
            try
            {
                return SetScrollRangeW(_wnd, _bar, _min, _max, _redraw);
            }
            catch (Exception)
            {
                return false;
            }
        }

        [DllImport("user32.dll", EntryPoint = "GetScrollRange")]
        private static extern bool GetScrollRangeW(IntPtr _wnd, int _bar, out int _min, out int _max);

        /// <summary>Range of a scroll bar (false, and the range left as it was, where there is no window system).</summary>
        public static bool GetScrollRange(IntPtr _wnd, int _bar, ref int _min, ref int _max)
        {
            try
            {
                int min, max;
                bool res = GetScrollRangeW(_wnd, _bar, out min, out max);
                if (res)
                {
                    _min = min;
                    _max = max;
                }
                return res;
            }
            catch (Exception)
            {
                return false;
            }
        }

        [DllImport("user32.dll", EntryPoint = "HideCaret")]
        private static extern bool HideCaretW(IntPtr _wnd);

        /// <summary>Hides the caret of a window (false where there is no window system).</summary>
        public static bool HideCaret(IntPtr _wnd)
        {
            try
            {
                return HideCaretW(_wnd);
            }
            catch (Exception)
            {
                return false;
            }
        }

        [DllImport("user32.dll", EntryPoint = "RegisterTouchWindow")]
        private static extern bool RegisterTouchWindowW(IntPtr _wnd, uint _flags);

        /// <summary>Registers a window for touch messages (false where there is no window system).</summary>
        public static bool RegisterTouchWindow(IntPtr _wnd, uint _flags)
        {
            try
            {
                return RegisterTouchWindowW(_wnd, _flags);
            }
            catch (Exception)
            {
                return false;
            }
        }

        [DllImport("user32.dll", EntryPoint = "UnregisterTouchWindow")]
        private static extern bool UnregisterTouchWindowW(IntPtr _wnd);

        /// <summary>Stops touch messages for a window (false where there is no window system).</summary>
        public static bool UnregisterTouchWindow(IntPtr _wnd)
        {
            try
            {
                return UnregisterTouchWindowW(_wnd);
            }
            catch (Exception)
            {
                return false;
            }
        }

        [DllImport("user32.dll", EntryPoint = "GetTouchInputInfo")]
        private static extern bool GetTouchInputInfoW(IntPtr _touchInput, int _inputs, ref TOUCHINPUT _info, int _size);

        /// <summary>Reads the touch points of a WM_TOUCH message (false where there is no window system).</summary>
        public static bool GetTouchInputInfo(IntPtr _touchInput, int _inputs, ref TOUCHINPUT _info, int _size)
        {
            try
            {
                return GetTouchInputInfoW(_touchInput, _inputs, ref _info, _size);
            }
            catch (Exception)
            {
                return false;
            }
        }

        [DllImport("user32.dll", EntryPoint = "CloseTouchInputHandle")]
        private static extern bool CloseTouchInputHandleW(IntPtr _touchInput);

        /// <summary>Releases the touch data of a WM_TOUCH message (false where there is no window system).</summary>
        public static bool CloseTouchInputHandle(IntPtr _touchInput)
        {
            try
            {
                return CloseTouchInputHandleW(_touchInput);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Red part of a COLORREF (0x00BBGGRR).</summary>
        public static byte GetRValue(uint _rgb) => (byte)(_rgb & 0xFF);

        /// <summary>Green part of a COLORREF (0x00BBGGRR).</summary>
        public static byte GetGValue(uint _rgb) => (byte)((_rgb >> 8) & 0xFF);

        /// <summary>Blue part of a COLORREF (0x00BBGGRR).</summary>
        public static byte GetBValue(uint _rgb) => (byte)((_rgb >> 16) & 0xFF);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddressW(IntPtr _module, string _name);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        private static extern bool FreeLibraryW(IntPtr _module);

        /// <summary>Address of a function of a loaded library (zero where not found).</summary>
        public static IntPtr GetProcAddress(IntPtr _module, string _name)
        {
            try
            {
                return GetProcAddressW(_module, _name);
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>Frees a loaded library.</summary>
        public static bool FreeLibrary(IntPtr _module)
        {
            try
            {
                return FreeLibraryW(_module);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Screen width (0) or height (1) in pixels.</summary>
        public static int GetSystemMetrics(int _index)
        {
            Rectangle r = System.Windows.Forms.Screen.PrimaryScreen != null
                ? System.Windows.Forms.Screen.PrimaryScreen.Bounds : new Rectangle(0, 0, 1024, 768);
            return _index == 0 ? r.Width : (_index == 1 ? r.Height : 0);
        }

        /// <summary>Last Win32 error.</summary>
        public static int GetLastError()
        {
            return Marshal.GetLastWin32Error();
        }

        /// <summary>Id of the running thread.</summary>
        public static int GetCurrentThreadId()
        {
            return System.Threading.Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>True for a failing HRESULT.</summary>
        public static bool Failed(int _hresult)
        {
            return _hresult < 0;
        }

        /// <summary>Raises for a failing HRESULT.</summary>
        public static void OleError(int _hresult)
        {
            if (_hresult < 0)
                Marshal.ThrowExceptionForHR(_hresult);
        }

        /// <summary>Shows a message.</summary>
        public static void ShowMessage(string _message)
        {
            System.Windows.Forms.MessageBox.Show(_message);
        }

        /// <summary>Icon of the running application.</summary>
        public static Icon GetApplicationIcon()
        {
            try
            {
                return Icon.ExtractAssociatedIcon(System.Reflection.Assembly.GetEntryAssembly().Location);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
