using System;
using System.IO;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using System.Text;
using System.Linq;
using LorlaRel.RENNORIX.WinForms;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {

        internal static global::Internal.ThreadClass threadStorageProvider;

        internal static DRAROVEL_ThreadStorage threadStorage;

        /// <summary>
        /// Return a thread proper storage.
        /// </summary>
        /// <returns>storage</returns>
        public static global::LorlaRel.RENNORIX.DRAROVEL_ThreadStorage
         ThreadStorage(
      )
        {

            // Provider and storage are created on the first call and the same static instance is
            // returned afterwards.
            if (threadStorageProvider == null) threadStorageProvider = new global::Internal.ThreadClass();
            if (threadStorage == null) threadStorage = threadStorageProvider.GetThreadStorage();
            return threadStorage;
        }

        /// <summary>
        /// Decode content string to the well known value.
        /// </summary>
        /// <param name="_content">string value from the http response</param>
        /// <param name="_basictypes">if true return only the basic suppored types: Jpg, Png or Gif. In case the content is GIF returns DRAROVEL_ContentType.GIF, in any other possibility returns DRAROVEL_ContentType.PNG</param>
        /// <returns>DRAROVEL_ContentType</returns>
        public static DRAROVEL_ContentType DecodeContentType(
            String _content,
            Boolean _basictypes
        )
        {
            __Global.Vn matcher = new __Global.Vn();
            matcher._content = _content;

            if (_basictypes)
            {
                if (ContentStartsWith(ref matcher,GIS_CONTENTTYPE_GIF))
                    return DRAROVEL_ContentType.Gif;
                else if (ContentStartsWith(ref matcher,GIS_CONTENTTYPE_JPEG))
                    return DRAROVEL_ContentType.Jpg;
                else if (ContentStartsWith(ref matcher,GIS_CONTENTTYPE_JPG))
                    return DRAROVEL_ContentType.Jpg;
                else if (ContentStartsWith(ref matcher,GIS_CONTENTTYPE_PNG24))
                    return DRAROVEL_ContentType.Png;
                else if (ContentStartsWith(ref matcher,GIS_CONTENTTYPE_PNG))
                    return DRAROVEL_ContentType.Png;
                else if (
                    ContentContains(ref matcher,GIS_CONTENTTYPE_BINARY)
                    )
                    return DRAROVEL_ContentType.Binary;
                else if (
                    ContentContains(ref matcher,GIS_CONTENTTYPE_BINARY2)
                    )
                    return DRAROVEL_ContentType.Binary;
                else if (
                    ContentContains(ref matcher,GIS_CONTENTTYPE_BINARY3)
                    )
                    return DRAROVEL_ContentType.Binary;
                else
                    return DRAROVEL_ContentType.Unknown;
            }
            else
            {
                if (ContentStartsWith(ref matcher,GIS_CONTENTTYPE_GIF))
                    return DRAROVEL_ContentType.Gif;
                else if (ContentStartsWith(ref matcher,GIS_CONTENTTYPE_JPEG))
                    return DRAROVEL_ContentType.Jpg;
                else if (ContentStartsWith(ref matcher,GIS_CONTENTTYPE_JPG))
                    return DRAROVEL_ContentType.Jpg;
                else if (ContentStartsWith(ref matcher,GIS_CONTENTTYPE_PNG24))
                    return DRAROVEL_ContentType.Png24;
                else if (ContentStartsWith(ref matcher,GIS_CONTENTTYPE_PNG))
                    return DRAROVEL_ContentType.Png;
                else if (
                    ContentContains(ref matcher,GIS_CONTENTTYPE_BINARY)
                    )
                    return DRAROVEL_ContentType.Binary;
                else if (
                    ContentContains(ref matcher,GIS_CONTENTTYPE_BINARY2)
                    )
                    return DRAROVEL_ContentType.Binary;
                else if (
                    ContentContains(ref matcher,GIS_CONTENTTYPE_BINARY3)
                    )
                    return DRAROVEL_ContentType.Binary;
                else
                    return DRAROVEL_ContentType.Unknown;
            }
        }

        /// <summary>
        /// Return XML string representation of a date.
        /// </summary>
        /// <param name="_dtm">time to convert</param>
        /// <param name="_idt">
        /// 0 - YYYY-MM-DD
        /// 1 - YYYY-MM-DDTHH:MM
        /// 2 - YYYY-MM-DDTHH:MM:SS
        /// else - YYYY-MM-DDTHH:MM:SS.XXX
        /// </param>
        /// <param name="_btz">
        /// if true, time zone is appended:
        /// Z if local time is GMT,
        /// otherwise +/-hh:mm
        /// </param>
        /// <returns>string representation</returns>
        public static String DateTimeToXMLString(
            DateTime _dtm,
            int _idt,
            bool _btz
        )
        {
            ushort year,
            month,
            day,
            hour,
            min,
            sec,
            msec;
            int tzb, tb;
            bool bsign;
            int i;
            int Exec;
            String ystr;
            int ylen;
            __Global.QA writer = new __Global.QA();
            String result = "";

            // A negative format selector is treated as 0, which writes the date only.
            if (_idt < 0)
                Exec = 0;
            else
                Exec = _idt;

            writer.sb = new StringBuilder();
            try
            {
                DecodeDate(_dtm,out year,out month,out day);

                ystr = IntToStr((int) year);
                ylen = (ystr == null ? 0 : ystr.Length);
                // Years are left-padded to four digits, so year 987 is written as "0987".
                if (ylen < 4)
                {
                    for (i = ylen; i <= 3; ++i)
                        writer.sb.Append('0');
                }
                writer.sb.Append(ystr);
                writer.sb.Append('-');
                writer.sb.Append(PadTwoDigits(ref writer, month));
                writer.sb.Append('-');
                writer.sb.Append(PadTwoDigits(ref writer, day));

                if (Exec == 0)
                {
                    result = writer.sb.ToString();
                    return result;
                }

                writer.sb.Append('T');

                DecodeTime(_dtm,out hour,out min,out sec,out msec);

                writer.sb.Append(PadTwoDigits(ref writer, hour));
                writer.sb.Append(':');
                writer.sb.Append(PadTwoDigits(ref writer, min));
                if (Exec > 1)
                {
                    writer.sb.Append(':');
                    writer.sb.Append(PadTwoDigits(ref writer, sec));
                }
                if (Exec > 2)
                {
                    writer.sb.Append('.');
                    writer.sb.Append(IntToStr((int) msec));
                }
                if (_btz)
                {
                    tzb = GetTimeZoneBias();
                    if (tzb == 0)
                    {
                        writer.sb.Append('Z');
                    }
                    else
                    {
                        // The bias is UTC minus local time, so its sign is the opposite of the
                        // offset. For UTC+05:30 the bias is -330, giving tb = 5, '+' and minutes
                        // 330 % 60 = 30, i.e. "+05:30".
                        tb = tzb / -60;
                        bsign = true;
                        if (tb < 0)
                        {
                            tb = Abs(tb);
                            bsign = false;
                        }
                        if (bsign)
                            writer.sb.Append('+');
                        else
                            writer.sb.Append('-');
                        writer.sb.Append(PadTwoDigits(ref writer, tb));
                        writer.sb.Append(':');
                        writer.sb.Append(PadTwoDigits(ref writer, Abs(tzb) % 60));
                    }
                }

                result = writer.sb.ToString();
            }
            finally
            {
                object obj = writer.sb;
                FreeObject(ref obj);
                writer.sb = (StringBuilder)obj;
            }

            return result;
        }

        /// <summary>
        /// Return datetime of a XML defined sLocalDateTime
        /// </summary>
        /// <param name="_str">XML string representation</param>
        /// <returns>date time</returns>
        public static DateTime XMLStringToDateTime(
            String _str
        )
        {
            __Global.Mp reader = new __Global.Mp();
            ushort year, month, day, hour, min, sec, msec;
            bool calc_tz;
            bool finished;
            double num;
            String tz;

            reader._str = _str;
            year = 0;
            month = 0;
            day = 0;

            DateTime default_val = EncodeDateTime(1899, 12, 30, 0, 0, 0, 0);

            // A string without '-' is first tried as a day count from 1899-12-30, so "1.5" gives
            // 1899-12-31 12:00; if it does not parse, XML parsing goes on below.
            if (Pos(new String('-', 1), reader._str) < 0)
            {
                try
                {
                    num = DotStrToFloat(reader._str);
                    return default_val.AddDays(num);
                }
                catch (Exception)
                {
                    // not a number - continue parsing as XML date
                }
            }

            reader.sb = new StringBuilder();
            try
            {
                reader.j = 0;
                // A leading '-' is skipped; j keeps that offset so the length checks below measure
                // from the first digit.
                if ((reader._str)[ 0] == '-')
                    reader.j += 1;

                hour = 0;
                min = 0;
                sec = 0;
                msec = 0;
                reader.stt = 0;
                calc_tz = false;
                finished = false;

                // Even states collect digits and odd states expect a separator after them; each
                // field's value is stored when its separator is consumed.
                reader.last = StringLast(reader._str);
                int ExecVar4;
                ExecVar4 = reader.last;
                reader.i = 0 + reader.j;
                if (reader.i <= ExecVar4)
                {
                    ExecVar4++;
                    // The loop ends at the end of the string or as soon as a state sets finished,
                    // so any text after a trailing 'Z' is ignored.
                    do
                    {
                        switch (reader.stt)
                        {
                            case 0:
                                {
                                    AppendDateChar(ref reader, 3);
                                    if (reader.i == reader.last)
                                        return default_val;
                                }
                                break;
                            case 1:
                                {
                                    if (!ReadDatePart(ref reader, '-', ref year))
                                        return default_val;
                                }
                                break;
                            case 2:
                                {
                                    AppendDateChar(ref reader, 6);
                                    if (reader.i == reader.last)
                                        return default_val;
                                }
                                break;
                            case 3:
                                {
                                    if (!ReadDatePart(ref reader, '-', ref month))
                                        return default_val;
                                }
                                break;
                            case 4:
                                {
                                    AppendDateChar(ref reader, 9);
                                    if (reader.i == reader.last)
                                    {
                                        // Reaching the end with exactly eight characters read
                                        // means a one-digit day, which is rejected.
                                        if ((reader.i - reader.j) == 8)
                                            return default_val;
                                        if (TryStrToInt(reader.sb.ToString(), out reader.v))
                                        {
                                            day = (ushort)reader.v;
                                            finished = true;
                                        }
                                        else
                                            return default_val;
                                    }
                                }
                                break;
                            case 5:
                                {
                                    if (!(ReadDatePart(ref reader, 'T', ref day) ||
                                          ReadDatePart(ref reader, ' ', ref day)))
                                        return default_val;
                                }
                                break;
                            case 6:
                                {
                                    AppendDateChar(ref reader, 12);
                                    if (reader.i == reader.last)
                                        return default_val;
                                }
                                break;
                            case 7:
                                {
                                    if (!ReadDatePart(ref reader, ':', ref hour))
                                        return default_val;
                                }
                                break;
                            case 8:
                                {
                                    AppendDateChar(ref reader, 15);
                                    if (reader.i == reader.last)
                                    {
                                        if ((reader.i - reader.j) == 14)
                                            return default_val;
                                        if (TryStrToInt(reader.sb.ToString(), out reader.v))
                                        {
                                            min = (ushort)reader.v;
                                            finished = true;
                                        }
                                        else
                                            return default_val;
                                    }
                                }
                                break;
                            case 9:
                                {
                                    if (!ReadDatePart(ref reader, ':', ref min))
                                    {
                                        if (ReadDatePart(ref reader, '+', ref min) ||
                                            ReadDatePart(ref reader, '-', ref min))
                                        {
                                            // After '+' or '-' state 13 collects the whole offset
                                            // text, which calc_tz checks after the loop.
                                            reader.stt = 13;
                                            calc_tz = true;
                                        }
                                        else if (ReadDatePart(ref reader, 'Z', ref min))
                                            finished = true;
                                        else
                                            return default_val;
                                    }
                                }
                                break;
                            case 10:
                                {
                                    AppendDateChar(ref reader, 18);
                                    if (reader.i == reader.last)
                                    {
                                        if ((reader.i - reader.j) == 17)
                                            return default_val;
                                        if (TryStrToInt(reader.sb.ToString(), out reader.v))
                                        {
                                            sec = (ushort)reader.v;
                                            finished = true;
                                        }
                                        else
                                            return default_val;
                                    }
                                }
                                break;
                            case 11:
                                {
                                    if (!ReadDatePart(ref reader, '.', ref sec))
                                    {
                                        if (ReadDatePart(ref reader, '+', ref sec) ||
                                            ReadDatePart(ref reader, '-', ref sec))
                                        {
                                            reader.stt = 13;
                                            calc_tz = true;
                                        }
                                        else if (ReadDatePart(ref reader, 'Z', ref sec))
                                            finished = true;
                                        else
                                            return default_val;
                                    }
                                }
                                break;
                            case 12:
                                {
                                    // At the last character the fraction is complete; a trailing
                                    // 'Z' is not added to the digits.
                                    if (reader.i == reader.last)
                                    {
                                        if ((reader._str)[ reader.i] != 'Z')
                                            reader.sb.Append((reader._str)[ reader.i]);
                                        if (TryStrToInt(reader.sb.ToString(), out reader.v))
                                        {
                                            msec = (ushort)reader.v;
                                            if (msec > 999)
                                                msec = cSb(ref reader, reader.sb.ToString());
                                            finished = true;
                                        }
                                        else
                                            return default_val;
                                    }
                                    else if (InCharSet((reader._str)[ reader.i], ( new String[]{ new String('+', 1),
                                                                                                 new String('-', 1)})))
                                    {
                                        try
                                        {
                                            // An offset sign ends the fraction, and the buffer is
                                            // cleared so that state 13 collects only the offset.
                                            msec = cSb(ref reader, reader.sb.ToString());
                                            reader.sb.Length = 0;
                                            calc_tz = true;
                                            reader.stt += 1;
                                        }
                                        catch (Exception)
                                        {
                                            return default_val;
                                        }
                                    }
                                    else
                                        reader.sb.Append((reader._str)[ reader.i]);
                                }
                                break;
                            case 13:
                                {
                                    reader.sb.Append((reader._str)[ reader.i]);
                                }
                                break;
                        }
                        reader.i += 1;

                    } while (!finished && (reader.i != ExecVar4));
                }

                if (calc_tz)
                {
                    tz = reader.sb.ToString();
                    // The offset must look like "hh:mm", e.g. "05:30".
                    if ((tz == null ? 0 : tz.Length) != 5)
                        return default_val;
                    if ((tz)[ 2] != ':')
                        return default_val;

                    reader.sb.Length = 0;
                    // The sign sits five characters before the last one, so "+05:30" becomes
                    // "+05.30" and parses as 5.3 hours.
                    reader.sb.Append((reader._str)[
                                          StringLast(reader._str) - 5]);
                    reader.sb.Append((tz)[ 0]);
                    reader.sb.Append((tz)[ 1]);
                    reader.sb.Append('.');
                    reader.sb.Append((tz)[ 3]);
                    reader.sb.Append((tz)[ 4]);

                    tz = reader.sb.ToString();
                    try
                    {
                        num = DotStrToFloat(tz);
                    }
                    catch (Exception)
                    {
                        return default_val;
                    }

                    // The offset is only range-checked against -12..14 hours; the result is built
                    // from the fields as written.
                    if ((num < -12) || (num > 14))
                        return default_val;
                }

                try
                {
                    // Out-of-range fields such as month 13 make EncodeDateTime fail, and the
                    // 1899-12-30 default is returned instead.
                    return EncodeDateTime(year, month, day, hour, min, sec, msec);
                }
                catch (Exception)
                {
                    return default_val;
                }
            }
            finally
            {
                object obj = reader.sb;
                FreeObject(ref obj);
                reader.sb = (StringBuilder)obj;
            }
        }

        /// <summary>
        /// Read proper integer parameter from TStringList.
        /// </summary>
        /// <param name="_list">parameters</param>
        /// <param name="_name">parameter name</param>
        /// <param name="_default">return value if no param</param>
        /// <returns>
        /// Value obtained from _list; _default if _list doesn't contain _name or value is empty.</returns>
        public static int LstReadInteger(
            TStringList _list,
            String _name,
            int _default
        )
        {
            string val;

            val = LstReadString(_list, _name, "");

            if (IsStringEmpty(val))
                return _default;

            try
            {
                // A value that is present but not an integer throws, and the error text carries
                // "name=value" rather than falling back to the default.
                _default = StrToInt(val);
            }
            catch (Exception)
            {
                throw (new EGIS_Exception(_rsrc(GIS_RS_ERR_BADPARAM),
                                    String.Concat(String.Concat(_name, "="), val),
                                    0));
            }


            return _default;
        }

        /// <summary>
        /// Read proper float parameter from TStringList.
        /// </summary>
        /// <param name="_list">parameters</param>
        /// <param name="_name">parameter name</param>
        /// <param name="_default">return value if no param</param>
        /// <returns>
        /// Value obtained from _list; _default if _list doesn't contain _name or value is empty.</returns>
        public static Double LstReadFloat(
            TStringList _list,
            String _name,
            double _default
        )
        {
            string val;

            val = LstReadString(_list, _name, "");

            if (IsStringEmpty(val))
                return _default;

            try
            {
                _default = DotStrToFloat(val);
            }
            catch (Exception)
            {
                throw (new EGIS_Exception(_rsrc(GIS_RS_ERR_BADPARAM),
                                    String.Concat(String.Concat(_name, "="), val),
                                    0));
            }

            return _default;
        }

        /// <summary>
        /// Linear interpolation of the value between a given color range.
        /// </summary>
        /// <param name="_startColor">minimum color</param>
        /// <param name="_endColor">maximum color</param>
        /// <param name="_minValue">minimum range</param>
        /// <param name="_maxValue">maximum range</param>
        /// <param name="_value">actual value (to calculate the color for)</param>
        /// <param name="_colorSpace">color interpolation space</param>
        /// <param name="_base"> base for exponential interpolation</param>
        /// <returns>interpolated color</returns>
        public static DRAROVEL_Color GradientColor(
            DRAROVEL_Color _startColor,
            DRAROVEL_Color _endColor,
            double _minValue,
            double _maxValue,
            double _value,
            DRAROVEL_ColorInterpolationMode _colorSpace = DRAROVEL_ColorInterpolationMode.HSL,
            double _base = 1
        )
        {
            double v;
            double min_r, max_r;
            DRAROVEL_Color result = new DRAROVEL_Color();

            min_r = 0;
            max_r = 0;

            min_r = _minValue;
            max_r = _maxValue;

            // A reversed range is swapped, and the value is then clamped into it, e.g. range 10..0
            // with value 15 gives 10.
            if (min_r > max_r)
            {
                min_r = _maxValue;
                max_r = _minValue;
            }

            {
                double TempVar1 = 0;
                if (_value < min_r)
                    TempVar1 = min_r;
                else if (_value > max_r)
                    TempVar1 = max_r;
                else TempVar1 = _value;
                v = TempVar1;
            }

            switch (_colorSpace)
            {
                case LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode.RGB:
                    result = GradientColorSimple(_startColor, _endColor, _minValue, _maxValue, v, _base);
                    break;

                case LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode.HSL:
                    result = GradientColorPolar(_startColor, _endColor, _minValue, _maxValue, v, _base, false);
                    break;

                case LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode.HCL:
                    result = GradientColorPolar(_startColor, _endColor, _minValue, _maxValue, v, _base, true);
                    break;

                case LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode.None:
                    result = _startColor;
                    break;

            }

            return result;
        }

        /// <summary>
        /// Convert date, time or datetime to matching sql macro
        /// for proper date conversion.
        /// </summary>
        /// <param name="_dt">Date, time or datetime</param>
        /// <returns>Sql macro as string</returns>
        public static string DecodeDateTimeToSqlMacro(
            Object _dt
        )
        {
            string sResult;
            ushort year,
            month,
            day,
            hour,
            min,
            sec,
            msec;

            DateTime dt = VarToDateTime(_dt);
            int dtLength;

            // A value at exactly midnight is measured by its short date string, and any other
            // value by its full date-time string.
            if (((dt.Hour == 0) & (dt.Minute == 0)) & (dt.Second == 0))
            {
                String Result = dt.ToShortDateString();
                dtLength = (Result==null ? 0 : Result.Length);
            }
            else
            {
                String Result = dt.ToString();
                dtLength = (Result == null ? 0 : Result.Length);
            }

            // The macro is chosen from the length of the culture-formatted text: 8 characters give
            // $time, more than 10 give $datetime, and anything else gives $date. The result
            // therefore depends on the current culture.
            if (dtLength == Convert.ToInt32(8))
            {
                DecodeTime(VarToDateTime(_dt),out hour,out min,out sec,out msec);
                sResult = Format("%s%d,%d,%d,%d)", new Object[] {( "$time(" ),
                                (int) hour,
                                (int) min,
                                (int) sec,
                                (int) msec});
            }
            else
                if (dtLength > Convert.ToInt32(10))
            {
                DecodeDate(VarToDateTime(_dt),out year,out month,out day);
                DecodeTime(VarToDateTime(_dt),out hour,out min,out sec,out msec);
                sResult = Format("%s%d,%d,%d,%d,%d,%d)", new Object[] {( "$datetime(" ),
                                (int) year,
                                (int) month,
                                (int) day,
                                (int) hour,
                                (int) min,
                                (int) sec,
                                (int) msec});
            }
            else
            {
                DecodeDate(VarToDateTime(_dt),out year,out month,out day);
                sResult = Format("%s%d,%d,%d)", new Object[] {( "$date(" ),
                                (int) year,
                                (int) month,
                                (int) day});
            }
            return sResult;
        }

        /// <summary>
        /// Concatenate ForcedRTreePath with normalized path. Do not concatenate
        /// if RTree exists in a normal location.
        /// </summary>
        /// <param name="_path">path for RTree</param>
        /// <returns>path</returns>
        public static String ExpandForcedRTreePath(
            String _path
        )
        {
            String path;
            path = _path;

            if (!IsStringEmpty(ForcedRTreePath))
            {
                // The flattened name under ForcedRTreePath is used only when the file does not
                // exist at its given path.
                if (!SafeFileExists(path))
                {
                    path = _path;
                    // ":\" is replaced before the single characters, so "C:\dir\f" becomes
                    // "C_dir_f" rather than "C__dir_f".
                    path = StringReplace(path,
                                        ":\\",
                                        new String('_', 1),
                                        DefReplaceFlags(new TReplaceFlag[]{
                                                                                            LorlaRel.RTL.TReplaceFlag.rfReplaceAll}));
                    path = StringReplace(path, new String(':', 1), new String('_', 1), DefReplaceFlags(new TReplaceFlag[]{
                                                                                                     LorlaRel.RTL.TReplaceFlag.rfReplaceAll}));
                    path = StringReplace(path, new String('\\', 1), new String('_', 1), DefReplaceFlags(new TReplaceFlag[]{
                                                                                                     LorlaRel.RTL.TReplaceFlag.rfReplaceAll}));
                    path = StringReplace(path, new String('/', 1), new String('_', 1), DefReplaceFlags(new TReplaceFlag[]{
                                                                                                     LorlaRel.RTL.TReplaceFlag.rfReplaceAll}));
                    path = GetPathDirSep(ForcedRTreePath) + path;
                }
            }

            return path;
        }

        /// <summary>
        /// Read proper boolean parameter from TStringList.
        /// </summary>
        /// <param name="_list">parameters</param>
        /// <param name="_name">parameter name</param>
        /// <param name="_default">return value if no param</param>
        /// <returns>
        /// Value obtained from _list; _default if _list doesn't contain _name or value is empty.</returns>
        public static Boolean LstReadBoolean(
            TStringList _list,
            String _name,
            Boolean _default
        )
        {
            string val;

            val = LstReadString(_list, _name, "");
            // Unrecognised text gives the default rather than an error, unlike the integer and
            // float readers.
            _default = StrToBoolean(val, _default);

            return _default;
        }

        /// <summary>
        /// Calculate and return interpolated color according with a given colors ramp.
        /// </summary>
        /// <param name="_colorRamp">
        /// The color ramp from which interpolated color may be picked. Array is sorted by higher value.
        /// </param>
        /// <param name="_min">the minimum amount that may be interpolated</param>
        /// <param name="_max">the maximum amount that may be interpolated</param>
        /// <param name="_value">actual value (to calculate the color for)</param>
        /// <param name="_colorRampZoneIndex">the index of the zone that last used</param>
        /// <returns>interpolated color</returns>
        public static DRAROVEL_Color ColorFromColorRamp(
            DRAROVEL_ColorMap[] _colorRamp,
            double _min,
            double _max,
            double _value,
            ref int _colorRampZoneIndex
        )
        {
            double v;
            DRAROVEL_ColorMap leftZoneVal;
            DRAROVEL_ColorMap rightZoneVal;
            int zoneIdx = 0;
            int i,
            j;
            double v2,
            v3,
            goal;
            double min = 0; 
            double max = 0;
            min = _min;
            max = _max;

            if (min > max)
            {
                min = _max;
                max = _min;
            }

            {
                double TempVar2 = 0;
                if (_value < min)
                    TempVar2 = min;
                else if (_value > max)
                    TempVar2 = max;
                else TempVar2 = _value;
                v = TempVar2;
            }

            // goal is the value as a percentage of the range, e.g. min 0, max 200 and value 50
            // give 25; ramp Index values are compared against this number.
            goal = 100.0 * (_value - _min) / (_max - _min);
            i=0;
            if (_colorRamp==null)
                j=0;
            else j=_colorRamp.Length;
            // j is the last zone index; a ramp of n entries has n-1 zones between neighbouring
            // entries, so at least two entries are needed.
            j=j-2;
            while (i<=j)
            {
                // The zone cached from the previous call is tried once first and then cleared, so
                // a miss falls back to binary search over the zones.
                if ((_colorRampZoneIndex >= 0) & (_colorRampZoneIndex <= j))
                {
                    zoneIdx = _colorRampZoneIndex;
                        _colorRampZoneIndex = -1;
                }
                else
                    zoneIdx = (j + i) / 2;

                v2 = _colorRamp[zoneIdx].Index;
                v3 = _colorRamp[zoneIdx + 1].Index;

                // The search assumes the ramp is sorted by ascending Index; a zone matches when v2
                // <= goal < v3.
                if (goal < v2)
                        j = zoneIdx - 1;
                    else if (goal >= v3)
                            i = zoneIdx + 1;
                    else
                            break;
            }

            // The zone found is handed back so that the next call with a nearby value can start
            // from it.
            _colorRampZoneIndex = zoneIdx;

            leftZoneVal = _colorRamp[zoneIdx];
            rightZoneVal = _colorRamp[zoneIdx + 1];

            return LorlaRel.RENNORIX.__Global.GradientColor(leftZoneVal.RGB, rightZoneVal.RGB,
                                            leftZoneVal.Index, rightZoneVal.Index,
                                            goal, LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode.RGB, 1);
        }
    }
}
