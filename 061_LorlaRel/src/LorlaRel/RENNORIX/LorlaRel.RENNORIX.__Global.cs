/*
 * Static helpers for a GIS layer: constants for library subfolders, SQL layer settings and file
 * extensions, small factories that fill value structs, lock comparators, type, path and file
 * checks, and conversion of ADO and .NET data fields to values and field-type codes. The methods
 * keep no shared state. Within this class, the bool JoinFieldInfo overload and the ADO
 * JoinFieldType both call the ref overload of JoinFieldInfo, which holds the one mapping from ADO
 * data types to TFieldType. The one-argument GetDequotedStr passes a double quote to the
 * two-argument overload, which does the work.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
namespace LorlaRel.RENNORIX {
    public static partial class __Global {

        #region "internal"

        #region "Constants"

        /// <summary>
        /// Default path for libraries.
        /// </summary>
        public const string GIS_DEFAULT_DLL_PATH_X86 = "x86";

        /// <summary>
        /// Default path for libraries.
        /// </summary>
        public const string GIS_DEFAULT_DLL_PATH_X64 = "x64";

        /// <summary>SQL Layer dialect parameter name.</summary>
        public const string GIS_INI_LAYERSQL_DIALECT = "Dialect";

        /// <summary>SQL Layer storage parameter name.</summary>
        public const string GIS_INI_LAYERSQL_STORAGE = "Storage";

        /// <summary>SQL Layer database parameter name.</summary>
        public const string GIS_INI_LAYERSQL_DATABASE = "Database";

        /// <summary>Extensions of the SQL layer, pixel store and layer definition files.</summary>
        public const string GIS_TTKLS_EXT = ".ttkls";
        public const string GIS_TTKPS_EXT = ".ttkps";
        public const string GIS_TTKLAYER_EXT = ".ttklayer";

        // Creation Options (CGM_BIN_COLRMODE)
        public const int CGM_BIN_COLRMODE = 202;
        #endregion

#pragma warning disable IDE1006
        /// <summary>Creator for DRAROVEL_ColorMap structure.</summary>
        public static DRAROVEL_ColorMap GisColorMap(double _index, DRAROVEL_Color _color) {
#pragma warning restore IDE1006
            // The struct local is declared without new, so C# requires every field to be set
            // before it is returned; adding a field to the struct makes this fail to compile until
            // it is assigned here.
            DRAROVEL_ColorMap result;
            result.Index = _index;
            result.RGB = _color;
            return result;
        }

#pragma warning disable IDE1006
        /// <summary>Creator for DRAROVEL_ColorMapEx structure.</summary>
        public static DRAROVEL_ColorMapEx GisColorMapEx(int _class, DRAROVEL_Color[] _colors) {
#pragma warning restore IDE1006
            // Colors is assigned the caller's array reference, not a copy, so later changes to
            // that array show through the returned value.
            DRAROVEL_ColorMapEx result;
            result.Index = _class;
            result.Colors = _colors;
            return result;
        }

#pragma warning disable IDE1006
        /// <summary>Creator for PartDescriptor structure.</summary>
        public static DRAROVEL_PartDescriptor GisPartDescriptor(int _partType, int _levelOfDetail, int _priority,
                                                            int _material) {
#pragma warning restore IDE1006
            // All four ints are stored unchanged; nothing checks their ranges.
            DRAROVEL_PartDescriptor result;
            result.PartType = _partType;
            result.LevelOfDetail = _levelOfDetail;
            result.Priority = _priority;
            result.Material = _material;
            return result;
        }

#pragma warning disable IDE1006
        /// <summary>Creator for DRAROVEL_SingleVector structure.</summary>
        public static DRAROVEL_SingleVector GisSingleVector(float _x, float _y, float _z) {
#pragma warning restore IDE1006
            DRAROVEL_SingleVector result;
            result.X = _x;
            result.Y = _y;
            result.Z = _z;
            return result;
        }

#pragma warning disable IDE1006
        /// <summary>Creator for DRAROVEL_SingleColor structure.</summary>
        public static DRAROVEL_SingleColor GisSingleColor(float _r, float _g, float _b, float _a) {
#pragma warning restore IDE1006
            DRAROVEL_SingleColor result;
            result.r = _r;
            result.g = _g;
            result.b = _b;
            result.a = _a;
            return result;
        }

#pragma warning disable IDE1006
        /// <summary>DRAROVEL_Lock less than comparator.</summary>
        public static bool GisLockLessThan(DRAROVEL_Lock _lock, DRAROVEL_Lock _value) {
#pragma warning restore IDE1006
            // Each of the four lock comparators only applies the matching operator of
            // DRAROVEL_Lock itself, so their meaning follows that type's ordering.
            bool result = _lock < _value;
            return result;
        }

#pragma warning disable IDE1006
        /// <summary>DRAROVEL_Lock greater than comparator.</summary>
        public static bool GisLockGreaterThan(DRAROVEL_Lock _lock, DRAROVEL_Lock _value) {
#pragma warning restore IDE1006
            bool result = _lock > _value;
            return result;
        }

#pragma warning disable IDE1006
        /// <summary>DRAROVEL_Lock greater or equal comparator.</summary>
        public static bool GisLockGreaterThanEqual(DRAROVEL_Lock _lock, DRAROVEL_Lock _value) {
#pragma warning restore IDE1006
            bool result = _lock >= _value;
            return result;
        }

#pragma warning disable IDE1006
        /// <summary>DRAROVEL_Lock less or equal comparator.</summary>
        public static bool GisLockLessThanEqual(DRAROVEL_Lock _lock, DRAROVEL_Lock _value) {
#pragma warning restore IDE1006
            bool result = _lock <= _value;
            return result;
        }

        /// <summary>Check the same type on on passed variables.</summary>
        public static bool IsSameType(object? _obj1, object? _obj2) {
            // Two nulls give null == null, which is true; one null against an object gives false;
            // subclasses never match their base type, because GetType returns the exact runtime
            // type.
            return _obj1?.GetType() == _obj2?.GetType();
        }

        /// <summary>Check the same type on on passed variables.</summary>
        public static bool IsSameType(object? _obj, Type _type) {
            // A null object is never equal to a non-null type, and the test is exact type
            // equality, so a derived instance does not match its base type.
            return _obj?.GetType() == _type;
        }

        /// <summary>Return the name of class</summary>
        public static string GetClassName(object _obj) {
            // Name has no namespace and keeps the arity suffix of generics, for example "List`1"
            // for a List<int>; a null argument throws NullReferenceException.
            return _obj.GetType().Name;
        }                                                              // GetClassName

        /// <summary>Returns the current work dir. </summary>
        public static string GetCurrentDirEx() {
            return GetCurrentDir();
        }

        /// <summary>Returns a name of a temporary file in the system temporary folder.</summary>
        public static string GetTempFileName() {
            string s;
            // The "D" format gives 32 hex digits in hyphenated groups, 36 characters in all, with
            // no braces and no extension.
            s = Guid.NewGuid().ToString(new string('D', 1));
            {
                // GetTempPath returns a path that ends in a directory separator, so plain
                // concatenation yields a valid path. Only the name is built; no file is created,
                // so two calls give different, not-yet-existing names.
                string result = GetTempFolder() + s;
                return result;
            }
        }

        /// <summary>Returns the system temporary folder.</summary>
        public static string GetTempFolder() {
            return Path.GetTempPath();
        }

        /// <summary>Safe FileExists without any side-effects.</summary>
        public static bool SafeFileExists(string _path) {
            // Any exception from the check is turned into false, so a caller cannot tell a path
            // that is missing from one that could not be checked.
            try {
                return FileExists(_path);
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>Safe directory existence check .</summary>
        public static bool SafeDirectoryExists(string _dir) {
            // As with SafeFileExists, any exception becomes false and is indistinguishable from a
            // directory that is absent.
            try {
                return DirectoryExists(_dir);
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>Converts NETField into proper Variant with CP</summary>
        public static object ConvertNETFieldCP(DataRow _source, DataColumn _field, int _sourceCP) {
            // This initial value is what comes back for any column type not listed below, such as
            // byte[] or Guid, so those fields yield an empty string rather than their data.
            object? result = "";

            // A DBNull cell gives String.Empty here, and every Parse branch below throws
            // FormatException on an empty string, so a null in a non-string column raises an
            // exception instead of returning a null value.
            string str = _source[_field].ToString();
            if (_field.DataType == typeof(bool)) {
                result = bool.Parse(str);
            } else if (_field.DataType == typeof(byte)) {
                result = byte.Parse(str);
            } else if (_field.DataType == typeof(char)) {
                result = char.Parse(str);
            } else if (_field.DataType == typeof(DateTime)) {
                // The Parse calls use the current culture, so dates and decimal separators must be
                // in the format of the running thread's culture to round-trip.
                result = DateTime.Parse(str);
            } else if (_field.DataType == typeof(decimal)) {
                result = decimal.Parse(str);
            } else if (_field.DataType == typeof(double)) {
                result = double.Parse(str);
            } else if (_field.DataType == typeof(short)) {
                result = short.Parse(str);
            } else if (_field.DataType == typeof(int)) {
                result = int.Parse(str);
            } else if (_field.DataType == typeof(long)) {
                result = long.Parse(str);
            } else if (_field.DataType == typeof(sbyte)) {
                result = sbyte.Parse(str);
            } else if (_field.DataType == typeof(float)) {
                result = float.Parse(str);
            } else if (_field.DataType == typeof(string)) {
                result = str;
            } else if (_field.DataType == typeof(ushort)) {
                result = ushort.Parse(str);
            } else if (_field.DataType == typeof(uint)) {
                result = uint.Parse(str);
            } else if (_field.DataType == typeof(ulong)) {
                result = ulong.Parse(str);
            }

            return result;
        }

        /// <summary>Converts NETField into proper Variant with CP</summary>
        public static object ConvertNETFieldCP(IDataReader _source, DataRow _field, int _sourceCP) {
            object result = null!;
            return result;
        }


        /// <summary>Converts ADOField into proper Variant with CP</summary>
        public static object ConvertADOFieldCP(ADODB.Field _source, int _sourceCP) {
            object result;
            object val;
            val = _source.Value;
            // Only a null value is replaced, with whatever NullVar returns; any other value is
            // passed through as the ADO field holds it, without type conversion.
            if (VarIsNull(val)) {
                result = NullVar();
            } else {
                result = val;
            }

            return result;
        }

        public static bool JoinFieldInfo(Type _type) {
            bool result;
            // Binary arrays and untyped object columns are the only types rejected; every other
            // type, including unmapped ones such as Guid, is reported as joinable.
            if ((_type == typeof(byte[])) || (_type == typeof(object))) {
                result = false;
            } else {
                result = true;
            }

            return result;
        }

        public static void JoinFieldInfo(ADODB.Field _source, ref TFieldType _subtype, ref int _subsize) {
            // The subsize output is non-zero only for the character types, where it takes the
            // field's DefinedSize; every other branch sets it to 0.
            ADODB.DataTypeEnum _c = _source.Type;
            switch (_c) {
                case ADODB.DataTypeEnum.adDate:
                case ADODB.DataTypeEnum.adDBDate:
                case ADODB.DataTypeEnum.adDBTime:
                case ADODB.DataTypeEnum.adDBTimeStamp: {
                        _subtype = TFieldType.ftDateTime;
                        _subsize = 0;
                        break;
                    }
                case ADODB.DataTypeEnum.adChar:
                case ADODB.DataTypeEnum.adWChar:
                case ADODB.DataTypeEnum.adVarChar:
                case ADODB.DataTypeEnum.adVarWChar: {
                        _subtype = TFieldType.ftString;
                        _subsize = _source.DefinedSize;
                        break;
                    }
                case ADODB.DataTypeEnum.adSmallInt:
                case ADODB.DataTypeEnum.adTinyInt:
                case ADODB.DataTypeEnum.adUnsignedSmallInt:
                case ADODB.DataTypeEnum.adUnsignedTinyInt: {
                        _subtype = TFieldType.ftSmallint;
                        _subsize = 0;
                        break;
                    }
                // Currency, decimal and numeric values are grouped with floating types, so they
                // are reported as ftFloat rather than as an exact numeric type.
                case ADODB.DataTypeEnum.adSingle:
                case ADODB.DataTypeEnum.adDouble:
                case ADODB.DataTypeEnum.adCurrency:
                case ADODB.DataTypeEnum.adDecimal:
                case ADODB.DataTypeEnum.adNumeric: {
                        _subtype = TFieldType.ftFloat;
                        _subsize = 0;
                        break;
                    }
                // 64-bit and unsigned 32-bit ADO integers are also reported as ftInteger.
                case ADODB.DataTypeEnum.adInteger:
                case ADODB.DataTypeEnum.adUnsignedInt:
                case ADODB.DataTypeEnum.adBigInt:
                case ADODB.DataTypeEnum.adUnsignedBigInt: {
                        _subtype = TFieldType.ftInteger;
                        _subsize = 0;
                        break;
                    }
                case ADODB.DataTypeEnum.adBoolean: {
                        _subtype = TFieldType.ftBoolean;
                        _subsize = 0;
                        break;
                    }
                // Any ADO type not listed, such as binary or GUID columns, becomes ftUnknown,
                // which the callers below treat as "cannot join".
                default: {
                        _subtype = TFieldType.ftUnknown;
                        _subsize = 0;
                        break;
                    }
            }
        }

        public static bool JoinFieldInfo(ADODB.Field _source) {
            TFieldType ft;
            int sz;
            TFieldType ft_init = default;

            // The outputs are initialised before the call because ref arguments must be definitely
            // assigned in C#; the ref overload overwrites both on every path.
            ft = ft_init;
            sz = 0;
            JoinFieldInfo(_source, ref ft, ref sz);
            bool result = ft != TFieldType.ftUnknown;
            return result;
        }

        public static bool JoinFieldType(Type _source, ref DRAROVEL_FieldType _subtype) {
            bool result = true;
            // For an enum, Type.GetTypeCode returns its underlying integer code, so enums map to
            // Number; Nullable<T>, arrays and other classes give TypeCode.Object, fall to the
            // default and return false.
            switch (Type.GetTypeCode(_source)) {
                case TypeCode.String:
                case TypeCode.Char: {
                        _subtype = DRAROVEL_FieldType.String;
                        break;
                    }
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                // Decimal is grouped with the integers, so a decimal column is reported as Number,
                // not Float.
                case TypeCode.Decimal: {
                        _subtype = DRAROVEL_FieldType.Number;
                        break;
                    }
                case TypeCode.Single:
                case TypeCode.Double: {
                        _subtype = DRAROVEL_FieldType.Float;
                        break;
                    }
                case TypeCode.Boolean: {
                        _subtype = DRAROVEL_FieldType.Boolean;
                        break;
                    }
                case TypeCode.DateTime: {
                        _subtype = DRAROVEL_FieldType.Date;
                        break;
                    }
                default: {
                        // On this path _subtype is left as the caller passed it, so callers must
                        // check the return value before using it.
                        result = false;
                        break;
                    }
            }

            return result;
        }

        public static bool JoinFieldType(ADODB.Field _source, ref DRAROVEL_FieldType _subtype) {
            TFieldType ft;
            int sz;
            TFieldType ft_init = default;

            ft = ft_init;
            sz = 0;
            // The ADO data type is first reduced to a TFieldType, and then that is mapped to the
            // library's field type; for example, adVarWChar gives ftString and then String.
            JoinFieldInfo(_source, ref ft, ref sz);
            switch (ft) {
                case TFieldType.ftString: {
                        _subtype = DRAROVEL_FieldType.String;
                        break;
                    }
                case TFieldType.ftSmallint:
                case TFieldType.ftInteger:
                case TFieldType.ftWord: {
                        _subtype = DRAROVEL_FieldType.Number;
                        break;
                    }
                case TFieldType.ftFloat: {
                        _subtype = DRAROVEL_FieldType.Float;
                        break;
                    }
                case TFieldType.ftDateTime: {
                        _subtype = DRAROVEL_FieldType.Date;
                        break;
                    }
                case TFieldType.ftBoolean: {
                        _subtype = DRAROVEL_FieldType.Boolean;
                        break;
                    }
                default: {
                        // An unknown type leaves _subtype unchanged, and the return value below is
                        // then false.
                        break;
                    }
            }

            return (ft != TFieldType.ftUnknown);
        }

        /// <summary>Unquotes a string with double apostrophe</summary>
        public static string GetDequotedStr(string _str) {
            return GetDequotedStr(_str, '"');
        }

        /// <summary>Unquotes a string with custom quote</summary>
        public static string GetDequotedStr(string _str, char _quote) {
            string s;
            // Surrounding whitespace is trimmed first, so " \"abc\" " is treated as quoted.
            s = Trim(_str);
            // The quote must be at both the first and the last position; a string with only a
            // leading quote is returned trimmed but otherwise unchanged.
            if (!IsStringEmpty(s) && (s[0] == _quote) && (s[StringLast(s)] == _quote)) {
                // The copy starts one past the opening quote and asks for Length minus 2
                // characters; for "\"abc\"", that is 5 minus 2, giving 3 characters. Only one pair
                // of quotes is removed, and doubled quotes inside the text are kept as they are.
                s = Copy(s, 1, s?.Length - 2 ?? 0);
            }

            return s;
        }

        #endregion "internal"
    }
}
