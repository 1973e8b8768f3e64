using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   JSON value made by DRAROVEL_JSONTokenizer: null, boolean, number, string, array or
    ///   object (named members in their order).
    /// </summary>
    public class DRAROVEL_JSONObject : DRAROVEL_ObjectDisposable
    {
        private readonly DRAROVEL_JSONType FType;
        private readonly object FValue;
        private readonly DRAROVEL_JSONArray FArray;
        private readonly DRAROVEL_JSONTable FObject;

        /// <summary>
        ///   Creates an empty value of the type (an empty array or object, or null).
        /// </summary>
        public DRAROVEL_JSONObject(DRAROVEL_JSONType _type)
        {
            FType = _type;
            if (_type == DRAROVEL_JSONType.Array)
                FArray = new DRAROVEL_JSONArray();
            else if (_type == DRAROVEL_JSONType.Object)
                FObject = new DRAROVEL_JSONTable();
        }

        /// <summary>
        ///   Creates a string value.
        /// </summary>
        public DRAROVEL_JSONObject(string _value)
        {
            FType = DRAROVEL_JSONType.String;
            FValue = _value ?? "";
        }

        /// <summary>
        ///   Creates a boolean value.
        /// </summary>
        public DRAROVEL_JSONObject(bool _value)
        {
            FType = DRAROVEL_JSONType.Boolean;
            FValue = _value;
        }

        /// <summary>
        ///   Creates an integer value.
        /// </summary>
        public DRAROVEL_JSONObject(int _value)
        {
            FType = DRAROVEL_JSONType.Int;
            FValue = (long)_value;
        }

        /// <summary>
        ///   Creates an integer value.
        /// </summary>
        public DRAROVEL_JSONObject(long _value)
        {
            FType = DRAROVEL_JSONType.Int;
            FValue = _value;
        }

        /// <summary>
        ///   Creates a number value.
        /// </summary>
        public DRAROVEL_JSONObject(double _value)
        {
            FType = DRAROVEL_JSONType.Double;
            FValue = _value;
        }

        /// <summary>
        ///   Parses a JSON text; null where it holds no value.
        /// </summary>
        public static DRAROVEL_JSONObject ParseJSON(string _text)
        {
            DRAROVEL_JSONTokenizer tok = new DRAROVEL_JSONTokenizer();
            try
            {
                return tok.Parse(_text);
            }
            finally
            {
                tok.Dispose();
            }
        }

        /// <summary>
        ///   Type of the value.
        /// </summary>
        public DRAROVEL_JSONType JSONType => FType;

        /// <summary>
        ///   True for an array.
        /// </summary>
        public bool IsArray()
        {
            return FType == DRAROVEL_JSONType.Array;
        }

        /// <summary>
        ///   True for an object.
        /// </summary>
        public bool IsObject()
        {
            return FType == DRAROVEL_JSONType.Object;
        }

        /// <summary>
        ///   Items of an array (null for any other type).
        /// </summary>
        public DRAROVEL_JSONArray AsArray => FArray;

        /// <summary>
        ///   Members of an object (null for any other type).
        /// </summary>
        public DRAROVEL_JSONTable AsObject => FObject;

        /// <summary>
        ///   Number of items of an array or members of an object; 0 for other types.
        /// </summary>
        public int Count => FArray != null ? FArray.Count : (FObject != null ? FObject.Count : 0);

        /// <summary>
        ///   Text of a simple value (numbers with a dot, booleans as true/false, null as "");
        ///   the JSON text of an array or object.
        /// </summary>
        public string Value()
        {
            switch (FType)
            {
                case DRAROVEL_JSONType.Null: return "";
                case DRAROVEL_JSONType.Boolean: return (bool)FValue ? "true" : "false";
                case DRAROVEL_JSONType.Int: return ((long)FValue).ToString(CultureInfo.InvariantCulture);
                case DRAROVEL_JSONType.Double: return LorlaRel.RTL.__Global.DotFloatToStr((double)FValue);
                case DRAROVEL_JSONType.String: return (string)FValue;
                default: return ToString();
            }
        }

        /// <summary>
        ///   The value as text.
        /// </summary>
        public string AsString()
        {
            return Value();
        }

        /// <summary>
        ///   The value as a number (0 where it is none).
        /// </summary>
        public double AsDouble()
        {
            switch (FType)
            {
                case DRAROVEL_JSONType.Int: return (long)FValue;
                case DRAROVEL_JSONType.Double: return (double)FValue;
                case DRAROVEL_JSONType.Boolean: return (bool)FValue ? 1 : 0;
                case DRAROVEL_JSONType.String:
                    double d;
                    return double.TryParse((string)FValue, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
                default: return 0;
            }
        }

        /// <summary>
        ///   The value as an integer (numbers are rounded; 0 where it is none).
        /// </summary>
        public long AsInteger()
        {
            return FType == DRAROVEL_JSONType.Int ? (long)FValue : (long)Math.Round(AsDouble());
        }

        /// <summary>
        ///   The value as a boolean (a number is true unless 0, a string unless "" or "false").
        /// </summary>
        public bool AsBoolean()
        {
            switch (FType)
            {
                case DRAROVEL_JSONType.Boolean: return (bool)FValue;
                case DRAROVEL_JSONType.String:
                    string s = (string)FValue;
                    return s.Length > 0 && !string.Equals(s, "false", StringComparison.OrdinalIgnoreCase);
                case DRAROVEL_JSONType.Int:
                case DRAROVEL_JSONType.Double: return AsDouble() != 0;
                default: return false;
            }
        }

        /// <summary>
        ///   Member of an object by name (the first one that has it), or null.
        /// </summary>
        public DRAROVEL_JSONObject FindObject(string _name)
        {
            if (FObject == null)
                return null;
            DRAROVEL_JSONItem item = FObject.Find(_name);
            return item != null ? item.Value : null;
        }

        /// <summary>
        ///   Member of an object converted to T (string, number, integer, boolean, array or
        ///   object); default(T) where it is missing.
        /// </summary>
        public T GetValue<T>(string _name)
        {
            T res;
            TryGetValue(_name, out res);
            return res;
        }

        /// <summary>
        ///   Member of an object converted to T; false where it is missing or null.
        /// </summary>
        public bool TryGetValue<T>(string _name, out T _value)
        {
            _value = default(T);
            DRAROVEL_JSONObject o = FindObject(_name);
            if (o == null || o.FType == DRAROVEL_JSONType.Null)
                return false;
            object v;
            Type t = typeof(T);
            if (t == typeof(string)) v = o.Value();
            else if (t == typeof(double)) v = o.AsDouble();
            else if (t == typeof(float)) v = (float)o.AsDouble();
            else if (t == typeof(int)) v = (int)o.AsInteger();
            else if (t == typeof(long)) v = o.AsInteger();
            else if (t == typeof(bool)) v = o.AsBoolean();
            else if (t == typeof(DRAROVEL_JSONArray)) v = o.AsArray;
            else if (t == typeof(DRAROVEL_JSONObject)) v = o;
            else return false;
            if (v == null)
                return false;
            _value = (T)v;
            return true;
        }

        /// <summary>
        ///   JSON text of the value.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            write(sb);
            return sb.ToString();
        }

        private void write(StringBuilder _sb)
        {
            switch (FType)
            {
                case DRAROVEL_JSONType.Null:
                    _sb.Append("null");
                    break;
                case DRAROVEL_JSONType.String:
                    writeString(_sb, (string)FValue);
                    break;
                case DRAROVEL_JSONType.Array:
                    _sb.Append('[');
                    for (int i = 0; i < FArray.Count; i++)
                    {
                        if (i > 0)
                            _sb.Append(',');
                        if (FArray[i] == null) _sb.Append("null"); else FArray[i].write(_sb);
                    }
                    _sb.Append(']');
                    break;
                case DRAROVEL_JSONType.Object:
                    _sb.Append('{');
                    bool first = true;
                    foreach (DRAROVEL_JSONItem it in FObject.Items)
                    {
                        if (!first)
                            _sb.Append(',');
                        first = false;
                        writeString(_sb, it.Name);
                        _sb.Append(':');
                        if (it.Value == null) _sb.Append("null"); else it.Value.write(_sb);
                    }
                    _sb.Append('}');
                    break;
                default:
                    _sb.Append(Value());
                    break;
            }
        }

        private static void writeString(StringBuilder _sb, string _s)
        {
            _sb.Append('"');
            foreach (char c in _s ?? "")
            {
                switch (c)
                {
                    case '"': _sb.Append("\\\""); break;
                    case '\\': _sb.Append("\\\\"); break;
                    case '\n': _sb.Append("\\n"); break;
                    case '\r': _sb.Append("\\r"); break;
                    case '\t': _sb.Append("\\t"); break;
                    default:
                        if (c < ' ') _sb.Append("\\u").Append(((int)c).ToString("x4")); else _sb.Append(c);
                        break;
                }
            }
            _sb.Append('"');
        }
    }

    /// <summary>
    ///   Items of a JSON array.
    /// </summary>
    public class DRAROVEL_JSONArray : List<DRAROVEL_JSONObject>
    {
    }

    /// <summary>
    ///   Members of a JSON object in their order, found by name.
    /// </summary>
    public class DRAROVEL_JSONTable
    {
        internal readonly List<DRAROVEL_JSONItem> Items = new List<DRAROVEL_JSONItem>();

        /// <summary>
        ///   Number of members.
        /// </summary>
        public int Count => Items.Count;

        /// <summary>
        ///   Adds a member; a name already present is replaced in its place.
        /// </summary>
        public void Add(string _name, DRAROVEL_JSONObject _value)
        {
            int i = IndexOf(_name);
            DRAROVEL_JSONItem item = new DRAROVEL_JSONItem(_name, _value);
            if (i >= 0)
                Items[i] = item;
            else
                Items.Add(item);
        }

        /// <summary>
        ///   Index of the member with the name, or -1.
        /// </summary>
        public int IndexOf(string _name)
        {
            uint h = DRAROVEL_JSONItem.Hash(_name);
            for (int i = 0; i < Items.Count; i++)
                if (Items[i].hash == h && Items[i].Name == _name)
                    return i;
            return -1;
        }

        /// <summary>
        ///   Member with the name, or null.
        /// </summary>
        public DRAROVEL_JSONItem Find(string _name)
        {
            int i = IndexOf(_name);
            return i >= 0 ? Items[i] : null;
        }
    }

    /// <summary>
    ///   Walks the members of a JSON object.
    /// </summary>
    public class DRAROVEL_JSONIterator : DRAROVEL_ObjectDisposable
    {
        private readonly DRAROVEL_JSONTable FTable;
        private int FIndex = -1;

        /// <summary>
        ///   Creates an iterator over the members (none for null).
        /// </summary>
        public DRAROVEL_JSONIterator(DRAROVEL_JSONTable _table)
        {
            FTable = _table;
        }

        /// <summary>
        ///   Member at the iterator, or null past the end.
        /// </summary>
        public DRAROVEL_JSONItem CurrentObj =>
            FTable != null && FIndex >= 0 && FIndex < FTable.Count ? FTable.Items[FIndex] : null;

        /// <summary>
        ///   Goes to the first member.
        /// </summary>
        public void First()
        {
            FIndex = 0;
        }

        /// <summary>
        ///   Goes to the next member.
        /// </summary>
        public void Next()
        {
            FIndex++;
        }

        /// <summary>
        ///   Goes to the member with the name (past the end where there is none).
        /// </summary>
        public void Search(string _name)
        {
            FIndex = FTable != null ? FTable.IndexOf(_name) : -1;
            if (FIndex < 0)
                FIndex = FTable != null ? FTable.Count : 0;
        }

        /// <summary>
        ///   Member at the iterator, or null past the end.
        /// </summary>
        public object GetIter()
        {
            return CurrentObj;
        }
    }
}
