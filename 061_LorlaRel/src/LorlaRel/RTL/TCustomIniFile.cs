namespace LorlaRel.RTL
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Root of INI files: sections of name=value lines. Typed values are written as text.
    /// </summary>
    public abstract class TCustomIniFile : IDisposable
    {
        /// <summary>
        /// Creates the file object for a file name.
        /// </summary>
        protected TCustomIniFile(string _fileName)
        {
            FileName = _fileName ?? "";
        }

        /// <summary>
        /// Name of the file.
        /// </summary>
        public string FileName { get; }

#pragma warning disable 1591
        public abstract string ReadString(string _section, string _ident, string _default);
        public abstract void WriteString(string _section, string _ident, string _value);
        public abstract void ReadSection(string _section, TStrings _strings);
        public abstract void ReadSections(TStrings _strings);
        public abstract void ReadSectionValues(string _section, TStrings _strings);
        public abstract void EraseSection(string _section);
        public abstract void DeleteKey(string _section, string _ident);
        public abstract void UpdateFile();
#pragma warning restore 1591

        /// <summary>
        /// Integer value, or the default where it is missing or not a number.
        /// </summary>
        public virtual int ReadInteger(string _section, string _ident, int _default)
        {
            return __Global.StrToIntDef(ReadString(_section, _ident, ""), _default);
        }

        /// <summary>
        /// Writes an integer value.
        /// </summary>
        public virtual void WriteInteger(string _section, string _ident, int _value)
        {
            WriteString(_section, _ident, _value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Boolean value ("0" is false, any other number true), or the default.
        /// </summary>
        public virtual bool ReadBool(string _section, string _ident, bool _default)
        {
            return ReadInteger(_section, _ident, _default ? 1 : 0) != 0;
        }

        /// <summary>
        /// Writes a boolean value as 1 or 0.
        /// </summary>
        public virtual void WriteBool(string _section, string _ident, bool _value)
        {
            WriteString(_section, _ident, _value ? "1" : "0");
        }

        /// <summary>
        /// Number value (a dot or the current culture's separator), or the default.
        /// </summary>
        public virtual double ReadFloat(string _section, string _ident, double _default)
        {
            string s = ReadString(_section, _ident, "");
            double d = 0;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ||
                __Global.TryStrToFloat(s, out d))
                return d;
            return _default;
        }

        /// <summary>
        /// Writes a number value with a dot.
        /// </summary>
        public virtual void WriteFloat(string _section, string _ident, double _value)
        {
            WriteString(_section, _ident, __Global.DotFloatToStr(_value));
        }

        /// <summary>
        /// True if the section holds any line.
        /// </summary>
        public virtual bool SectionExists(string _section)
        {
            TStringList lst = new TStringList();
            ReadSection(_section, lst);
            return lst.Count > 0;
        }

        /// <summary>
        /// True if the section holds the name.
        /// </summary>
        public virtual bool ValueExists(string _section, string _ident)
        {
            TStringList lst = new TStringList();
            ReadSection(_section, lst);
            return lst.IndexOf(_ident) >= 0;
        }

        /// <summary>
        /// Frees the object.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
