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
    /// <summary>
    /// Global class.
    /// </summary>
    public static partial class __Global
    {
        /// <summary>
        /// Directory for RTree.
        /// Override RTree directory setting.
        /// </summary>
        public static string ForcedRTreePath;

       /// <summary>
       /// Do not verify (nil) for parameters
       /// </summary>
       public const string GIS_PARAM_NIL = "nil";

       /// <summary>
       /// Boolean parameter true
       /// </summary>
       public const string GIS_INI_PARAM_BOOLEAN_YES = "YES";

       /// <summary>
       /// Boolean parameter false
       /// </summary>
       public const string GIS_INI_PARAM_BOOLEAN_NO = "NO";

       /// <summary>
       /// Boolean parameter true
       /// </summary>
       public const string GIS_INI_PARAM_BOOLEAN_TRUE = "TRUE";

       /// <summary>
       /// Boolean parameter false
       /// </summary>
       public const string GIS_INI_PARAM_BOOLEAN_FALSE = "FALSE";

       /// <summary>
       /// Bad parameter %s:%s
       /// </summary>
       public static string GIS_RS_ERR_BADPARAM;

       /// <summary>
       /// string for jpeg content type
       /// </summary>
       public const string GIS_CONTENTTYPE_JPEG = "image/jpeg" ;

       /// <summary>
       /// string for jpeg content type
       /// </summary>
       public const string GIS_CONTENTTYPE_JPG = "image/jpg" ;

       /// <summary>
       /// string for png content type
       /// </summary>
       public const string GIS_CONTENTTYPE_PNG = "image/png" ;

       /// <summary>
       /// string for png content type
       /// </summary>
       public const string GIS_CONTENTTYPE_PNG24 = "image/png; mode=24bit" ;

       /// <summary>
       /// string for gif content type
       /// </summary>
       public const string GIS_CONTENTTYPE_GIF = "image/gif";

       /// <summary>
       /// string for binary stream content type
       /// </summary>
       public const string GIS_CONTENTTYPE_BINARY = "octet-stream";

       /// <summary>
       /// string for binary stream content type
       /// </summary>
       public const string GIS_CONTENTTYPE_BINARY2 = "x-protobuf";

        /// <summary>
       /// string for binary stream content type
       /// </summary>
       public const string GIS_CONTENTTYPE_BINARY3 = "mapbox-vector-tile";
        /// <summary>
        /// Simple wrapper over URL
        /// </summary>
        /// <param name="_url">url</param>
        /// <returns>wrapped string</returns>
        public static string URLFixed(
            string _url
        )
        {
            StringBuilder lcbuf = new StringBuilder();

            try
            {
                int i = 0;
                int l = StringLast(_url) + 1;
                // The first '?' or '&' becomes '?' and every later one becomes '&', so "a&b=1?c=2"
                // becomes "a?b=1&c=2".
                for (int idx = 0; idx < l; ++idx)
                {
                    switch (_url[idx])
                    {
                        case '?':
                            {
                                if (i == 0)
                                    lcbuf.Append('?');
                                else
                                    lcbuf.Append('&');
                                ++i;
                            }
                            break;
                        case '&':
                            {
                                if (i == 0)
                                    lcbuf.Append('?');
                                else
                                    lcbuf.Append('&');
                                ++i;
                            }
                            break;
                        default:
                            {
                                lcbuf.Append(_url[idx]);
                            }
                            break;
                    }
                }

                return lcbuf.ToString();
            }
            finally
            {
                object obj = lcbuf;
                FreeObject(ref obj);
                lcbuf = (StringBuilder)obj;
            }
        }

        /// <summary>
        /// Return relative GMT timezonee bias.
        /// </summary>
        /// <returns>value</returns>
        public static int GetTimeZoneBias()
        {
            // The two clock reads happen a moment apart, so the difference is rounded to whole
            // minutes. For a zone at UTC+2 this gives -120.
            int gtz = Convert.ToInt32(Math.Round((DateTime.UtcNow - DateTime.Now).TotalMinutes));
            return gtz;
        }

        /// <summary>
        /// Read proper string parameter from TGStringList.
        /// </summary>
        /// <param name="_list">parameters</param>
        /// <param name="_name">parameter name</param>
        /// <param name="_default">return value if no param</param>
        /// <returns>
        /// Value obtained from _list; _default if _list doesn't contain _name or value is empty.</returns>
        public static String LstReadString(
            TStringList _list,
            String _name,
            String _default
        )
        {
            string val;

            // Values are trimmed, so a value of only spaces counts as absent.
            val = Trim(_list.get_Values(_name));

            if (IsStringEmpty(val))
            {
                return _default;
            }
            else
            {
                _default = val;
            }

            return _default;
        }

        /// <summary>
        /// Return formatted error system message.
        /// </summary>
        /// <returns>Formatted error system message</returns>
        public static String SystemErrorMessage(
        )
        {

            // This reads the last Win32 error, so it must be called right after the failing call
            // and before any other call that can reset that error.
            int errno = Marshal.GetLastWin32Error();
            string msg = new Win32Exception(errno).Message;
            string format = Format("%s (errno %d)", new object[] { msg, errno });
            return format;
        }

        /// <summary>
        /// Return DRAROVEL_VariantType from variant object.
        /// </summary>
        /// <param name="_var">variant</param>
        /// <returns>converted type</returns>
        public static DRAROVEL_VariantType GetVariantType(
            Object _var
        )
        {
            // Each VarType code maps to one variant kind; codes not listed, and those mapped to
            // Unsupported, have no matching kind.
            switch (VarType(_var))
            {
                case -1:
                    return DRAROVEL_VariantType.Nothing;

                case 0:
                    return DRAROVEL_VariantType.Nothing;

                case 10:
                    return DRAROVEL_VariantType.Int;

                case 11:
                    return DRAROVEL_VariantType.Int;

                case 13:
                    return DRAROVEL_VariantType.Float;

                case 14:
                    return DRAROVEL_VariantType.Float;

                case 16:
                    return DRAROVEL_VariantType.WideString;

                case -13:
                    return DRAROVEL_VariantType.Unsupported;

                case 1:
                    return DRAROVEL_VariantType.Unsupported;

                case 2:
                    return DRAROVEL_VariantType.Boolean;

                case 3:
                    return DRAROVEL_VariantType.Unsupported;

                case -10:
                    return DRAROVEL_VariantType.Unsupported;

                case 4:
                    return DRAROVEL_VariantType.Fixed;

                case 9:
                    return DRAROVEL_VariantType.Int;

                case 5:
                    return DRAROVEL_VariantType.UInt;

                case 6:
                    return DRAROVEL_VariantType.UInt;

                case 7:
                    return DRAROVEL_VariantType.UInt;

                case 12:
                    return DRAROVEL_VariantType.Int64;

                case 8:
                    return DRAROVEL_VariantType.UInt64;

                case 15:
                    return DRAROVEL_VariantType.WideString;

                case -11:
                    return DRAROVEL_VariantType.Unsupported;

                case 17:
                    return DRAROVEL_VariantType.DateTime;

                case -12:
                    return DRAROVEL_VariantType.Unsupported;

                case 18:
                    return DRAROVEL_VariantType.Unsupported;

                default:
                    {
                        if (VarType(_var) == -15)
                            return DRAROVEL_VariantType.Unsupported;
                        else
                            return DRAROVEL_VariantType.Unsupported;
                    }
            }
        }

        /// <summary>
        /// Return default user agent string.
        /// </summary>
        /// <param name="_agnt">user agent name</param>
        /// <returns>user agent string</returns>
        public static string GetDefaultUserAgent(
            string _agnt
        )
        {
            // '_' in the OS name becomes '+', matching the '+' used for spaces in the agent
            // format.
            string arch = StringReplace(System.Environment.GetEnvironmentVariable("OS"), new String('_', 1), new String('+', 1),
                                              DefReplaceFlags(new TReplaceFlag[]{
                                                                                                  LorlaRel.RTL.TReplaceFlag.rfReplaceAll}));
            string archSuffix = "Win32";

            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432") == "AMD64")
            {
                archSuffix = "WOW64";
            }
            // A 64-bit process overrides the WOW64 suffix set just above.
            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                archSuffix = "Win64;+x64";
            }

            string name2;
            // An empty name is replaced by "ttk".
            if (_agnt != "")
                name2 = _agnt;
            else
                name2 = "ttk";
            return Format("Mozilla/4.0+(%s+%d.%d;+%s;+%s)",
                             new Object[] {arch, System.Environment.OSVersion.Version.Major,
                              System.Environment.OSVersion.Version.Minor,
                                 archSuffix, name2});
        }

        /// <summary>
        /// Create a set of allowed characters.
        /// </summary>
        /// <param name="_def">
        /// Array of definitions - far each element a char or char range can be placed:
        /// _def[ 0 ] := "@" - means char '@' is allowed
        /// _def[ 1 ] := "ad" - means chars 'a', 'b', 'c', 'd' are allowed
        /// </param>
        /// <returns>set</returns>
        public static bool[] PrepareCharSet(
            String[] _def
        )
        {
            int i;
            String s;
            int c1,
            c2;
            int ExecVar2;
            // The set covers codes 0..127 only; every entry starts as false.
            bool[] BracketOperator1 = new bool[128];

            ExecVar2= 127;
            i=0;
            if (i<=ExecVar2) {
                ExecVar2++;
             do {
             BracketOperator1[i]=false;
                 i++;
            }while(!( i==ExecVar2));}
            if (_def!=null){
            for (i = 0; i < _def.Length; i++){
                    s= _def[ i];
                    // An empty entry, a character outside 32..127 or an entry longer than two
                    // characters aborts the build.
                    if ((s==null ? 0 : s.Length) == Convert.ToInt32(0))
                        Abort();
                    else if ((s==null ? 0 : s.Length) == Convert.ToInt32(1))
                    {
                        c1=Convert.ToInt32((s)[ 0]);
                        if (c1 < 32)
                            Abort();
                        if (c1 > 127)
                            Abort();
                        BracketOperator1[ c1]=(true);
                    }
                    else
                        if ((s==null ? 0 : s.Length) == Convert.ToInt32(2))
                    {
                        c1=Convert.ToInt32((s)[ 0]);
                        if (c1 < 32)
                            Abort();
                        if (c1 > 127)
                            Abort();
                        c2=Convert.ToInt32((s)[ 1]);
                        if (c2 < 32)
                            Abort();
                        if (c2 > 127)
                            Abort();
                        // A two-character entry is an inclusive ascending range, so "ad" marks
                        // codes 97..100; equal or reversed ends abort.
                        if (c2 <= c1)
                            Abort();
                        ExecVar2=c2;
                        if (c1<=ExecVar2){
                            ExecVar2++;
                        do {
                            BracketOperator1[c1]=(true);
                            c1++;
                        }while(!(c1==ExecVar2));}
                    }
                    else
                        if ((s==null ? 0 : s.Length) > Convert.ToInt32(2))
                        Abort();
            }
            }
            return BracketOperator1;
        }

        /// <summary>
        /// Check if character is in provided array.
        /// </summary>
        /// <param name="_c">character</param>
        /// <param name="_set">set</param>
        /// <returns>true if character is in the set, otherwise false</returns>
        public static Boolean InCharSet(
            char _c,
            bool[] _set
        )
        {
            ushort v;
            Boolean result=false;
                

            {
                v=Convert.ToUInt16(_c);
                // Characters outside 32..127 are reported as absent without indexing the set.
                if (v < 32)
                    return result;

                {
                    if(v > 127)
                        return result;
                }
            }

            result=_set[ v];
            return result;
        }

        /// <summary>
        /// Check if character is in provided array.
        /// </summary>
        /// <param name="_c">character</param>
        /// <param name="_def">
        /// Array of definitions - far each element a char or char range can be placed:
        /// _def[ 0 ] := "@" - means char '@' is allowed
        /// _def[ 1 ] := "ad" - means chars 'a', 'b', 'c', 'd' are allowed
        /// </param>
        /// <returns>true if character is in the array, otherwise false</returns>
        public static Boolean InCharSet(
            char _c,
            String[] _def
        )
        {
            bool[] s =new bool[128];


            // The set is rebuilt on every call; callers that test many characters can use
            // PrepareCharSet once and the array overload.
            s=PrepareCharSet(_def);

            return InCharSet(_c, s);
        }

        /// <summary>
        /// Check if object contains a value that is not null.
        /// </summary>
        /// <param name="_val">object</param>
        /// <returns>true if contains a value that is not null; otherwise, false</returns>
        public static bool AssignedPtr(System.IntPtr _val)
        {
            return _val != IntPtr.Zero;
        }

        /// <summary>
        /// Prepare string parameter from Lines.GeoINI
        /// by transforming \n to CRLF and \\ to \.
        /// </summary>
        /// <param name="_value">parameter</param>
        /// <param name="_default">default value</param>
        /// <returns>converted parameter</returns>
        public static String ConvertParamString(
            String _value,
            String _default
        )
        {
            int i,
            last;
            char c;
            char[] buf = null;

            int ptr;
            int stt;
            bool changed;
            String result;

            // The "nil" marker always yields the default, whatever its contents.
            if (_value==GIS_PARAM_NIL)
                return _default;

            if (IsStringEmpty(_value))
                result = _default;
            else
            {
                last=StringLast(_value);
                // The output is never longer than the input, because every escape pair is replaced
                // by at most two characters, so last+1 slots are always enough.
                Array.Resize<char>(ref buf, (last+1));
                ptr = 0;
                stt = 0;
                changed = false;

                int ExecVar6;
                ExecVar6=last;
                i=0;
                if (i<=ExecVar6){
                    ExecVar6++;
                do {
                c = (_value)[ i];

                    switch (stt)
                    {
                        case 0: // normal state
                            {
                                // A leading '@' switches to a verbatim mode: the '@' is dropped
                                // and the rest is copied without escape handling.
                                if((i==0)& (c=='@'))
                                    stt=2;
                                else if (c=='\\')
                                    stt = 1;
                                else
                                {
                                    buf[ptr] = c;
                                    ++ptr;
                                }
                            }
                            break;
                        case 1:
                            {
                                // "\n" becomes CR LF, so "a\nb" becomes 'a', CR, LF, 'b'. "\\"
                                // becomes a single backslash.
                                if (c=='n')
                                {
                                    buf[ptr] = Convert.ToChar(13);
                                    ++ptr;
                                    buf[ptr] = Convert.ToChar(10);
                                    ++ptr;
                                    stt=0;
                                    changed = true;
                                }
                                else if(c=='\\')
                                {
                                    buf[ptr] = '\\';
                                    ++ptr;
                                    stt=0;
                                    changed =true;
                                }
                                else
                                {
                                    // Any other escape is kept as written, backslash included.
                                    buf[ptr] = '\\';
                                    ++ptr;
                                    buf[ptr] = c;
                                    ++ptr;
                                    stt=0;
                                }
                            }
                            break;
                        case 2: // parameter as wkt
                            {
                                buf[ptr] = c;
                                ++ptr;
                                changed = true;
                            }
                            break;
                    } // case
                i+=1;
                }while(!(i==ExecVar6));
                }
                // A lone backslash at the very end is kept.
                if (stt == 1)
                {
                    buf[ptr] = '\\';
                    ++ptr;
                }

                // If no escape was replaced, the original string is returned and the buffer is
                // discarded.
                if (changed)
                {
                    Array.Resize<char>(ref buf, ptr);

                    result = (new string(buf));
                }
                else
                    result = _value;
            }
            return result;
        }

        /// <summary>
        /// Initialize 2D array.
        /// </summary>
        /// <param name="_height">height of the grid</param>
        /// <param name="_width">width of the grid</param>
        /// <returns>2D array</returns>
        public static float[][] InitializeGrid(
            int _height,
            int _width
        )
        {

            int i;
            int ExecVar3;
            // A height of 0 gives an empty outer array; each row is a separate array of _width
            // floats.
            float[][] result = new float[_height][];

            ExecVar3=_height-1;
            i=0;
            if (i<=ExecVar3){
            ExecVar3++;
            do {
            result[i]=new float[_width];
                i++;

            } while (!( i==ExecVar3));}
            return result;
        }

        /// <summary>
        /// Swap bytes from array to the 16 bits value.
        /// </summary>
        /// <param name="_arr">binary data</param>
        /// <param name="_off">byte offset</param>
        /// <returns>value</returns>
        public static short SwapSmallInt(
            byte[] _arr,
            int _off
        )
        {
            byte[] temp = null;
            Array.Resize<byte>(ref temp, 2);

            // The bytes are read in reverse order, so on a little-endian host the bytes 0x01, 0x02
            // give 0x0102 = 258.
            temp[0] = _arr[_off+1];
            temp[1] = _arr[_off];

            short retVal = BitConverter.ToInt16(temp, 0);

            return retVal;
        }

        /// <summary>
        /// Swap bytes from the 16 bits value.
        /// </summary>
        /// <param name="_val">value</param>
        /// <returns>value</returns>
        public static short SwapSmallint(
            short _val
        )
        {
            byte[] valAsByteArr = BitConverter.GetBytes(_val);

            byte tmp = valAsByteArr[0];
            valAsByteArr[0] = valAsByteArr[1];
            valAsByteArr[1] = tmp;

            short retVal = BitConverter.ToInt16(valAsByteArr, 0);

            return retVal;
        }

        /// <summary>
        /// Swap bytes from the 32 bits value.
        /// </summary>
        /// <param name="_arr">binary data</param>
        /// <param name="_off">byte offset</param>
        /// <returns>value</returns>
        public static float SwapSingle(
            byte[] _arr,
            int _off
        )
        {
            byte[] temp = null;
            Array.Resize<byte>(ref temp, 4);

            // The four bytes at _off are reversed before conversion, so a big-endian float is read
            // correctly on a little-endian host.
            temp[0] = _arr[_off+3];
            temp[1] = _arr[_off+2];
            temp[2] = _arr[_off+1];
            temp[3] = _arr[_off+0];

            float retVal = BitConverter.ToSingle(temp, 0);

            return retVal;
        }

        /// <summary>
        /// Swap bytes from the 32 bits value.
        /// </summary>
        /// <param name="_val">value</param>
        /// <returns>value</returns>
        public static float SwapSingle(
            float _val
        )
         {
            byte[] valAsByteArr = BitConverter.GetBytes(_val);

            byte tmp = valAsByteArr[0];
            valAsByteArr[0] = valAsByteArr[3];
            valAsByteArr[3] = tmp;

            tmp = valAsByteArr[1];
            valAsByteArr[1] = valAsByteArr[2];
            valAsByteArr[2] = tmp;

            float retVal = BitConverter.ToSingle(valAsByteArr, 0);

            return retVal;
        }

        /// <summary>
        /// Convert array of TReplaceFlag values to Integer values
        /// </summary>
        /// <param name="_def">array of flags</param>
        /// <returns>combination of flags</returns>
        public static int DefReplaceFlags(
            TReplaceFlag[] _def
        )
        {
            int i;
            int Result;

            Result=new int();

            if (_def!=null){
            for (i = 0; i < _def.Length; i++){
                switch (_def[i])
                {
                    case LorlaRel.RTL.TReplaceFlag.rfReplaceAll:
                        {
                            // Bit 1 stands for replace-all and bit 2 for ignore-case; both
                            // together give 3.
                            Result|=(1);
                        continue;
                        }
                    case LorlaRel.RTL.TReplaceFlag.rfIgnoreCase:
                        {
                            Result|=(2);
                        continue;
                        }
                }//case
            }
            }

            return Result;
        }

        /// <summary>
        /// String to boolean conversion.
        /// </summary>
        /// <param name="_value">string value</param>
        /// <param name="_default">returned value if _value is empty</param>
        /// <returns>boolean value</returns>
        public static Boolean StrToBoolean(
            String _value,
            Boolean _default
        )
        {
            BooleanMatcher matcher = new BooleanMatcher();
            matcher._value = _value;

            // "nil" returns the default before any matching is tried.
            if (matcher._value == GIS_PARAM_NIL)
                return _default;

            if (IsBooleanText(ref matcher, GIS_INI_PARAM_BOOLEAN_YES))
                return true;
            else if (IsBooleanText(ref matcher, GIS_INI_PARAM_BOOLEAN_NO))
                return false;
            else if (IsBooleanText(ref matcher, GIS_INI_PARAM_BOOLEAN_TRUE))
                return true;
            else if (IsBooleanText(ref matcher, GIS_INI_PARAM_BOOLEAN_FALSE))
                return false;
            else if (IsBooleanText(ref matcher, new String('1', 1)))
                return true;
            else if (IsBooleanText(ref matcher, new String('0', 1)))
                return false;
            else
                return _default;
        }

        /// <summary>
        /// Text being matched by StrToBoolean.
        /// </summary>
        internal struct BooleanMatcher
        {
            internal String _value;
        }

        /// <summary>
        /// True where the matched text is _text, in any letter case.
        /// </summary>
        internal static Boolean IsBooleanText(ref BooleanMatcher _matcher, String _text)
        {
            return String.Equals(_matcher._value, _text, StringComparison.OrdinalIgnoreCase);
        }
    }
}
