using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using C1.Win.BarCode.Localization;
namespace C1.BarCode
{
	/// <summary>
	/// Base class for the different C1BarCode Options class.
	/// </summary>
    public abstract class BarCodeOptionsBase : ICloneable
    {
        /// <summary>
        /// UTF-8 is the default for every encoding setting here, and a null assignment falls back
        /// to it.
        /// </summary>
        internal static readonly Encoding DefaultEncoding = Encoding.UTF8;
        private INotify _notify;

        /// <summary>
        /// This method duplicates this instance and returns the new instance.
        /// </summary>
        /// <returns>A new instance of the <see cref="BarCodeOptionsBase"/> class.</returns>
        public abstract object Clone();

        /// <summary>
        /// This method sets the barCode options from specified <see cref="BarCodeOptionsBase"/> .
        /// </summary>
        /// <param name="source">Options used to set to this instance.</param>
        public abstract void AssignFrom(BarCodeOptionsBase source);

        /// <summary>
        /// Compares by code page, not by reference, so two Encoding instances for the same code
        /// page count as unchanged. A null source means the default UTF-8. Returns true only when
        /// dest was replaced, which callers use to decide whether to notify.
        /// </summary>
        internal static bool SetEncodingIfChanged(ref Encoding dest, Encoding source)
        {
            if ((source == null && dest.CodePage == DefaultEncoding.CodePage) ||
                (source != null && dest.CodePage == source.CodePage))
            {
                return false;
            }
            dest = source ?? DefaultEncoding;
            return true;
        }

        internal static bool AreEncodingsEqual(Encoding enc1, Encoding enc2)
        {
            // A single null is unequal to anything and two nulls are equal. Non-null encodings are
            // equal when their code pages match.
            if ((enc1 == null && enc2 == null) || (enc1 == null && enc2 != null) || (enc1 != null && enc2 == null))
            {
                return (enc1 == null && enc2 == null);
            }
            return (enc1.CodePage == enc2.CodePage);
        }

        internal static bool IsDefaultEncoding(Encoding encoding)
        {
            return (encoding == null || AreEncodingsEqual(encoding, DefaultEncoding));
        }

        /// <summary>
        /// Sets the notify.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetNotify(INotify notify)
        {
            _notify = notify;
        }

        /// <summary>
        /// Notifies the change value.
        /// </summary>
        protected void NotifyChangeValue()
        {
            // Notifications go only to the single sink given to SetNotify. Until one is set,
            // changes are silent.
            if (_notify != null)
            {
                _notify.ChangeValue(this);
            }
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns the equals method value.
        /// </summary>
        /// <param name="obj">The value to be compared.</param>
        /// <returns>Returns true if equals; Returns false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Equality is by runtime type plus the text form from ToString. Any setting that
            // ToString omits (such as the Code25intlv settings, or a Code49 group while grouping
            // is off) does not take part. GetHashCode stays reference-based, so equal instances
            // can hash differently.
            return obj != null && obj.GetType() == this.GetType() && obj.ToString() == this.ToString();
        }

        internal virtual void ApplyToEngine(BarEngine engine)
        {
        }

    }

	/// <summary>
	/// The Code49Options class represents the options that is used for Code49 class.
	/// </summary>
	[TypeConverter(typeof(Code49OptionsConverter))]
    public class Code49Options : BarCodeOptionsBase
    {
        private const bool  DefaultGrouping = false;
        private const int  DefaultGroup = 0;
        private bool  _grouping;
        private int  _group;

        /// <summary>
        /// Initializes a new Code49Options instance.
        /// </summary>
        public Code49Options()
        {
            _grouping = DefaultGrouping;
            _group = DefaultGroup;
        }

        /// <summary>
        /// Initializes a new Code49Options instance with specified options string.
        /// </summary>
        /// <param name="str">Options string used to set this Instance.</param>
        public Code49Options(string str)
            : this()
        {
            if (string.IsNullOrEmpty(str))
                return;

            foreach (string op in str.Split(new char[]{','}))
            {
                // Only entries longer than "group=" with that prefix are read. Any other entry is
                // skipped. A non-numeric value makes int.Parse throw out of the constructor.
                if (op.Length > 6 && op.Substring(0, 6).ToLower(CultureInfo.CurrentCulture) == "group=")
                {
                    // Grouping is switched on before Group is set, because the Group setter
                    // discards values while grouping is off. For example, "Group=3" yields
                    // Grouping true and Group 3, and a value outside 0 to 8 throws.
                    _grouping = true;
                    this.Group = int.Parse(op.Substring(6), CultureInfo.CurrentCulture);
                }
            }
        }


        /// <summary>
        /// Determines if this instance needs to serialize the member.
        /// </summary>
        /// <returns>Returns true if this instance's member is not empty or default value; Returns false otherwise.</returns>
        public bool ShouldSerialize()
        {
            return _grouping || this._group != DefaultGroup;
        }

        /// <summary>
        /// Resets this instance to its default values.
        /// </summary>
        public void Reset()
        {
            // Fields are written directly, so Reset raises no change notification.
            _group = DefaultGroup;
            _grouping = DefaultGrouping;
        }

        /// <summary>
        /// The string expression of this instance.
        /// </summary>
        /// <returns>The String of expression.</returns>
        public override string ToString()
        {

            // Returns an empty string when grouping is off, so the group number never appears in
            // the text form unless grouping is enabled.
            if (_grouping)
                return "Group=" + _group.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Gets or sets a value indicating whether grouping is set for the barcode.
        /// </summary>
        [C1Description("Desc_Code49Options_Grouping", "Gets or sets a value indicating whether grouping is set for the barcode.")]
        [DefaultValue(DefaultGrouping)]
        [NotifyParentProperty(true)]
        public bool Grouping
        {
            get 
            {
                return _grouping;
            }
            set 
            {
                if (_grouping == value)
                    return;
                _grouping = value;
                // Turning grouping off also clears the group number. This keeps ToString and
                // ShouldSerialize from carrying a stale group.
                if (!_grouping)
                {
                    _group = DefaultGroup;
                }
                this.NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets groups number. The Default Group is 0. The scope of Group is 0 to 8.
        /// </summary>
        [C1Description("Desc_Code49Options_GroupNo", "Gets or sets groups number.")]
        [DefaultValue(DefaultGroup)]
        [NotifyParentProperty(true)]
        public int Group
        {
            get 
            {
                return _group;
            }
            set 
            {
                // The group number is kept only while grouping is on, and must be 0 to 8. With
                // grouping off, any assignment forces the group back to 0 and notifies only if it
                // was not already 0.
                if (_grouping)
                {
                    if (_group == value)
                        return;

                    if (value < 0 || value > 8)
                    {
                        throw new BarCodeException(BarCodeException.EnumErrorCode.Code49GroupNo);
                    }
                    _group = value;
                }
                else
                {
                    if (_group != DefaultGroup)
                        _group = DefaultGroup;
                    else
                        return;
                }
                this.NotifyChangeValue();
            }
        }

        /// <summary>
        /// This method duplicates this instance and returns the new instance.
        /// </summary>
        /// <returns>A new instance of the <see cref="Code49Options"/> class.</returns>
        public override object Clone()
        {
            // The copy is built by AssignFrom, which raises a notification on the new instance. No
            // sink is set on it yet, so nothing is sent.
            Code49Options opt = new Code49Options();
            opt.AssignFrom(this);
            return opt;
        }


        /// <summary>
        /// This method sets the barCode options from specified <see cref="BarCodeOptionsBase"/> .
        /// </summary>
        /// <param name="source">Options used to set to this instance.</param>
        public override void AssignFrom(BarCodeOptionsBase source)
        {
            // A source of another options type, or null, is ignored without raising an error. On a
            // match, all fields are copied raw without range checks, and one notification is
            // raised.
            Code49Options opt = source as Code49Options;
            if (opt == null)
                return;

            this._grouping = opt._grouping;
            this._group = opt._group;
            NotifyChangeValue();
        }

        internal override void ApplyToEngine(BarEngine engine)
        {
            if (engine == null)
                return;

            // Group is pushed before Grouping. Both values come from this instance, so the engine
            // receives the pair as stored here.
            engine.Code49Group = this.Group;
            engine.Code49Grouping = this.Grouping;
        }
    }

	/// <summary>
	/// The Ean128Fnc1Options class represents the options that is used for Ean128 class.
	/// </summary>
	[TypeConverter(typeof(Ean128Fnc1OptionsConverter))]
    public class Ean128Fnc1Options : BarCodeOptionsBase
    {
        internal const string Code128AttributeName = "CODE128";
        internal const char EnQuadChar = (char)0x2000;
        internal const char EmQuadChar = (char)0x2001;
        internal const char EnSpaceChar = (char)0x2002;
        internal const char EmSpaceChar = (char)0x2003;

        int _dpi;
        int _barAdjust;
        int _moduleSize;

        /// <summary>
        /// Initializes a new Ean128Fnc1Options instance.
        /// </summary>
        public Ean128Fnc1Options()
        {
            _dpi = 0;
            _barAdjust = 0;
            _moduleSize = 0;
        }

        /// <summary>
        /// Initializes a new Ean128Fnc1Options instance with specified options string.
        /// </summary>
        /// <param name="options">Options string used to set this instance.</param>
        public Ean128Fnc1Options(string options)
            : this()
        {
            ParseOptions(options);
        }

        internal void AppendToXml(XmlElement node)
        {
            // The whole option set is stored as one attribute holding the
            // "dpi;barAdjust;moduleSize" text from ToString.
            XmlAttribute attr = node.OwnerDocument.CreateAttribute(Code128AttributeName);
            attr.Value = ToString();
            node.Attributes.Append(attr);
        }

        internal void ReadFromXml(XmlNode node)
        {
            // Every value is cleared first, so a missing node, attribute or value leaves the
            // options at 0;0;0 rather than keeping earlier settings.
            _dpi = _barAdjust = _moduleSize = 0;
            if (node == null || node.Attributes == null) return;
            XmlNode n128 = node.Attributes.GetNamedItem(Code128AttributeName);
            if (n128 == null) return;
            string str = n128.Value;
            if (str == null) return;
            ParseOptions(str);
        }

        /// <summary>
        /// Gets or sets the resolution of the printer (dpi). 
        /// </summary>
        [C1Description("Desc_Ean128Fnc1Options_Dpi", "Gets or sets the resolution of the printer.")]
        [DefaultValue(0)]
        public int Dpi
        {
            get
            {
                return _dpi;
            }
            set
            {
                if (_dpi == value)
                    return;

                _dpi = value;
                this.NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the adjustments, in dots, of the bars widths to compensate for printer spread.
        /// </summary>
        [C1Description("Desc_Ean128Fnc1Options_BarAdjust", "Gets or sets the adjustment size by dot.")]
        [DefaultValue(0)]
        public int BarAdjust
        {
            get
            {
                return _barAdjust;
            }
            set
            {
                if (_barAdjust == value)
                    return;

                _barAdjust = value;
                this.NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the horizontal size, in dots, of the barcode module.
        /// </summary>
        [C1Description("Desc_Ean128Fnc1Options_ModuleSize", "Gets or sets the horizontal size of the barcode module.")]
        [DefaultValue(0)]
        public int ModuleSize
        {
            get
            {
                return _moduleSize;
            }
            set
            {
                if (_moduleSize == value)
                    return;

                _moduleSize = value;
                this.NotifyChangeValue();
            }
        }

        void ParseOptions(string str)
        {
            if (string.IsNullOrEmpty(str))
                return;

            // The expected form is "dpi;barAdjust;moduleSize" in invariant culture, for example
            // "300;-1;4". Parse errors are swallowed. Fields are assigned in order, so input with
            // too few parts or a bad number keeps the fields parsed before the failure; for
            // example, "300" sets only the dpi. Fields are written directly, without notifying.
            string[] valus = str.Split(new char[] { ';' });
            try
            {
                _dpi = int.Parse(valus[0], CultureInfo.InvariantCulture);
                _barAdjust = int.Parse(valus[1], CultureInfo.InvariantCulture);
                _moduleSize = int.Parse(valus[2], CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// The string expression of this instance.
        /// </summary>
        /// <returns>The String of expression.</returns>
        public override string ToString()
        {
            // Always writes all three values, even when they are 0, so the output can be read back
            // by ParseOptions. For example, "0;0;0".
            return string.Empty +
                    _dpi.ToString(CultureInfo.InvariantCulture) + ";" +
                    _barAdjust.ToString(CultureInfo.InvariantCulture) + ";" +
                    _moduleSize.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// This method duplicates this instance and returns the new instance.
        /// </summary>
        /// <returns>A new instance of the <see cref="Ean128Fnc1Options"/> class.</returns>
        public override object Clone()
        {
            Ean128Fnc1Options opt = new Ean128Fnc1Options();
            opt.AssignFrom(this);
            return opt;
        }


        /// <summary>
        /// This method sets the barCode options from specified <see cref="BarCodeOptionsBase"/> .
        /// </summary>
        /// <param name="source">Options used to set to this instance.</param>
        public override void AssignFrom(BarCodeOptionsBase source)
        {
            Ean128Fnc1Options opt = source as Ean128Fnc1Options;
            if (opt == null)
                return;

            _barAdjust = opt._barAdjust;
            _dpi = opt._dpi;
            _moduleSize = opt._moduleSize;
            NotifyChangeValue();
        }

        internal override void ApplyToEngine(BarEngine engine)
        {
            if (engine == null)
                return;

            engine.Code128BarAdjust = this.BarAdjust;
            engine.Code128Dpi = Dpi;
            engine.Code128ModuleSize = this.ModuleSize;
        }
    }

	/// <summary>
	/// The Code25intlvOptions class represents the options that is used for Code25intlv class.
	/// </summary>
    public class Code25intlvOptions : BarCodeOptionsBase
    {
        private const bool DefaultBearBar = false;
        private const int DefaultLineStrokeThickness = 1;
        private static readonly Color DefaultLineStroke = Color.Black;
        private bool _bearBar;
        private int _lineStrokeThickness;
        private Color _lineStroke;

        /// <summary>
        /// Initializes a new Code25intlvOptions instance.
        /// </summary>
        public Code25intlvOptions()
        {
            _lineStrokeThickness = DefaultLineStrokeThickness;
            _bearBar = DefaultBearBar;
            _lineStroke = DefaultLineStroke;
        }


        /// <summary>
        /// Determines if this instance needs to serialize the <see cref="LineStroke"/> property.
        /// </summary>
        /// <returns>True if the <see cref="LineStroke"/> property differs from the default value; false otherwise.</returns>
        protected bool ShouldSerializeLineStroke()
        {
            // Color comparison also compares the name and kind of color, so a color with the same
            // ARGB value as black, created by another route, still counts as non-default.
            return _lineStroke != DefaultLineStroke;
        }

        /// <summary>
        /// Resets the the <see cref="LineStroke"/> property to its default values.
        /// </summary>
        protected void ResetLineStroke()
        {
            _lineStroke = DefaultLineStroke;
        }


        /// <summary>
        /// Determines if this instance needs to serialize the member.
        /// </summary>
        /// <returns>Returns true if this instance's member is not empty or default value; Returns false otherwise.</returns>
        public bool ShouldSerialize()
        {
            return _bearBar || _lineStrokeThickness != DefaultLineStrokeThickness || _lineStroke != DefaultLineStroke;
        }

        /// <summary>
        /// Resets this instance to its default values.
        /// </summary>
        public void Reset()
        {
            _bearBar = DefaultBearBar;
            _lineStrokeThickness = DefaultLineStrokeThickness;
            _lineStroke = DefaultLineStroke;
        }


        /// <summary>
        /// Gets or sets a value indicating whether the bearer bar is used.
        /// </summary>
        [DefaultValue(DefaultBearBar)]
        public bool BearBar
        {
            get
            {
                return _bearBar;
            }
            set
            {
                // Unlike the other options, these setters notify on every assignment, including
                // when the value is unchanged.
                _bearBar = value;
                this.NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the thickness of the line stroke.
        /// </summary>
        [DefaultValue(DefaultLineStrokeThickness)]
        public int LineStrokeThickness
        {
            get
            {
                return _lineStrokeThickness;
            }
            set
            {
                _lineStrokeThickness = value;
                this.NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the color of the line stroke.
        /// </summary>
        public Color LineStroke
        {
            get
            {
                return _lineStroke;
            }
            set
            {
                _lineStroke = value;
                this.NotifyChangeValue();
            }
        }

        /// <summary>
        /// This method duplicates this instance and returns the new instance.
        /// </summary>
        /// <returns>A new instance of the <see cref="Code25intlvOptions"/> class.</returns>
        public override object Clone()
        {
            Code25intlvOptions opt = new Code25intlvOptions();
            opt.AssignFrom(this);
            return opt;
        }

        /// <summary>
        /// This method sets the barCode options from specified <see cref="BarCodeOptionsBase"/> .
        /// </summary>
        /// <param name="source">Options used to set to this instance.</param>
        public override void AssignFrom(BarCodeOptionsBase source)
        {
            Code25intlvOptions opt = source as Code25intlvOptions;
            if (opt == null)
                return;

            _bearBar = opt._bearBar;
            _lineStrokeThickness = opt._lineStrokeThickness;
            _lineStroke = opt._lineStroke;
            NotifyChangeValue();
        }

        internal override void ApplyToEngine(BarEngine engine)
        {
            if (engine == null)
                return;

            engine.Code25IntlvBearBar = BearBar;
            engine.Code25IntlvLineStrokeThickness = LineStrokeThickness;
            engine.Code25IntlvLineStroke = LineStroke;
        }
    }

	/// <summary>
	/// The PDF417Options class represents the options that is used for PDF417 class.
	/// </summary>
	[TypeConverter(typeof(PDF417OptionsConverter))]
    public class PDF417Options : BarCodeOptionsBase
    {
        private const int DefaultErrorLevel = -1;
        private const int DefaultColumn = -1;
        private const int DefaultRow = -1;
        private const PDF417Type DefaultPDF417Type = PDF417Type.Normal;

        private int _errorLevel;
        private int _col;
        private int _row;
        private Encoding _encoding;
        private PDF417Type _type;

		/// <summary>
		/// Initializes a new PDF417Options instance.
		/// </summary>
        public PDF417Options()
        {
            _col = -1;
            _row = -1;
            _errorLevel = -1;
            _type = PDF417Type.Normal;
            _encoding = BarCodeOptionsBase.DefaultEncoding;
        }


		/// <summary>
		/// Initializes a new PDF417Options instance with specified options string.
		/// </summary>
		/// <param name="str">Options string used to set this instance.</param>
        public PDF417Options(string str)
            : this()
        {
            // The entry name is taken from the first three characters, and the value from the
            // fifth character onward. The character in between is skipped whatever it is, so
            // "Col=5" and "Col:5" both give 5. Entries shorter than five characters are ignored,
            // and a non-numeric value throws.
            _encoding = BarCodeOptionsBase.DefaultEncoding;
            if (string.IsNullOrEmpty(str))
                return;
            foreach (string op in str.Split(new char[] { ',' }))
            {
                if (op.Length < 5)
                    continue;

                switch (op.Substring(0, 3).ToLower(CultureInfo.CurrentCulture))
                {
                    case "col":
                        // Values are stored without the range checks that the Column, Row and
                        // ErrorLevel setters apply.
                        _col = int.Parse(op.Substring(4), CultureInfo.CurrentCulture);
                        break;

                    case "row":
                        _row = int.Parse(op.Substring(4), CultureInfo.CurrentCulture);
                        break;

                    case "err":
                        _errorLevel = int.Parse(op.Substring(4), CultureInfo.CurrentCulture);
                        break;
                }
                // These checks run on every entry after the switch. "Simple" selects the simple
                // type, and "EncodingCodePage=n" loads that code page. An unknown code page makes
                // Encoding.GetEncoding throw.
                if (op.ToLower(CultureInfo.CurrentCulture) == "simple")
                    _type = PDF417Type.Simple;
                else if (op.Length > 17 && op.Substring(0, 17).ToLower(CultureInfo.CurrentCulture) == "encodingcodepage=")
                    _encoding = Encoding.GetEncoding(int.Parse(op.Substring(17), CultureInfo.CurrentCulture));
            }

        }

        /// <summary>
        /// Determines if this instance needs to serialize the member.
        /// </summary>
        /// <returns>Returns true if this instance's member is not empty or default value; Returns false otherwise.</returns>
        public bool ShouldSerialize()
        {
            return _col != DefaultColumn || _row != DefaultRow || _errorLevel != DefaultErrorLevel
                    || _type != DefaultPDF417Type || !AreEncodingsEqual(_encoding, DefaultEncoding);
        }

        /// <summary>
        /// Resets this instance to its default values.
        /// </summary>
        public void Reset()
        {
            _col = DefaultColumn;
            _row = DefaultRow;
            _errorLevel = DefaultErrorLevel;
            _type = DefaultPDF417Type;
            _encoding = DefaultEncoding;
        }

        /// <summary>
        /// Determines if this instance needs to serialize the encoding.
        /// </summary>
        /// <returns>True if the encoding differs from the default value; false otherwise.</returns>
        protected bool ShouldSerializeEncoding()
        {
            return !IsDefaultEncoding(_encoding);
        }

        /// <summary>
        /// Resets the encoding to its default value.
        /// </summary>
        protected void ResetEncoding()
        {
            _encoding = DefaultEncoding;
        }

        /// <summary>
        /// The string expression of this instance.
        /// </summary>
        /// <returns>The String of expression.</returns>
        public override string ToString()
        {
            string str = "";
            if (this._col != DefaultColumn)
                str += ",Col=" + this._col.ToString();
            if (this._row != DefaultRow)
                str += ",Row=" + this._row.ToString();
            if (this._errorLevel != DefaultErrorLevel)
                str += ",Err=" + this._errorLevel.ToString();
            if (this._type != DefaultPDF417Type)
                str += ",Simple";
            // Entries are written in a fixed order with a leading comma each, and the first comma
            // is then removed. For example, Col 5 with ErrLevel 2 gives "Col=5,Err=2", which the
            // string constructor reads back. All defaults give an empty string.
            if (this._encoding.CodePage != DefaultEncoding.CodePage)
                str += ",EncodingCodePage=" + this._encoding.CodePage.ToString();
            if (str.Length == 0)
                return string.Empty;
            else
                return str.Substring(1);
        }

        /// <summary>
        /// Gets or sets the error level. The Default ErroLevel is -1. The scope of ErrorLevel is -1 to 8. 
        /// </summary>
        [DefaultValue(DefaultErrorLevel)]
        [NotifyParentProperty(true)]
        public int ErrorLevel
        {
            get 
            { 
                return _errorLevel; 
            }
            set 
            {
                if (_errorLevel == value)
                    return;

                // -1 is the default. Values from 0 to 8 are accepted, and anything else throws.
                if (value < -1 || value > 8)
                {
                    throw new BarCodeException(BarCodeException.EnumErrorCode.PDF417ErrorLevel);
                }

                _errorLevel = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the number of PDF417 columns. The Default Column is -1. The scope of Column is 1 to 30.
        /// </summary>
        [DefaultValue(DefaultColumn)]
        [NotifyParentProperty(true)]
        public int Column
        {
            get 
            { 
                return _col; 
            }
            set 
            {
                if (_col == value)
                    return;
                // -1 means automatic and is always accepted. Other values must be 1 to 30.
                if (value != -1)
                {
                    if (value < 1 || value > 30)
                    {
                        throw new BarCodeException(BarCodeException.EnumErrorCode.PDF417Col);
                    }
                }
                _col = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the number of PDF417 rows. The Default Row is -1. The scope of Row is 3 to 90.
        /// </summary>
        [DefaultValue(DefaultRow)]
        [NotifyParentProperty(true)]
        public int Row
        {
            get 
            { 
                return _row; 
            }
            set 
            {
                if (_row == value)
                    return;

                // -1 means automatic. Other values must be 3 to 90.
                if (value != -1)
                {
                    if (value < 3 || value > 90)
                    {
                        throw new BarCodeException(BarCodeException.EnumErrorCode.PDF417Row);
                    }
                }

                _row = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or set the PDF417 barCode's type.
        /// </summary>
        [C1Description("Desc_PDF417Options_Type", "Gets or set the PDF417 barcode's type.")]
        [DefaultValue(DefaultPDF417Type)]
        [NotifyParentProperty(true)]
        public PDF417Type Type
        {
            get { return _type; }
            set
            {
                if (_type == value)
                    return;
                _type = value;
                NotifyChangeValue();
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Encoding EncodingValue
        {
            get { return _encoding; }
            set { if (SetEncodingIfChanged(ref _encoding, value)) { NotifyChangeValue(); } }
        }

		/// <summary>
		/// This method duplicates this instance and returns the new instance.
		/// </summary>
		/// <returns>A new instance of the <see cref="PDF417Options"/> class.</returns>
        public override object Clone()
        {
            PDF417Options opt = new PDF417Options();
            opt.AssignFrom(this);
            return opt;
        }


		/// <summary>
		/// This method sets the barCode options from specified <see cref="BarCodeOptionsBase"/> .
		/// </summary>
		/// <param name="source">Options used to set to this instance.</param>
        public override void AssignFrom(BarCodeOptionsBase source)
        {
            PDF417Options opt = source as PDF417Options;
            if (opt == null)
                return;

            this._col = opt._col;
            this._errorLevel = opt._errorLevel;
            this._row = opt._row;
            _encoding = opt._encoding;
            _type = opt._type;
            NotifyChangeValue();
        }

        internal override void ApplyToEngine(BarEngine engine)
        {
            if (engine == null)
                return;

            engine.PDF417Col = Column;
            engine.PDF417Row = Row;
            // The encoding is not passed to the engine here. Only the column, row, type and error
            // level reach it.
            engine.PDF417Type = Convert.ToInt32(Type);
            engine.PDF417ErrorLevel = ErrorLevel;
        }
    }

	/// <summary>
	/// The QRCodeOptions class represents the options that is used for QRCode class.
	/// </summary>
	[TypeConverter(typeof(QRCodeOptionsConverter))]
    public class QRCodeOptions : BarCodeOptionsBase
    {
        private QRCodeErrorLevel _errorLevel;
        private QRCodeModel _qrCodeModel = QRCodeModel.Model2;

        private int _version;
        private QRCodeMask _mask;
        private bool _connection;
        private int _connectionNumber;

        private Encoding _encoding;

        private const QRCodeModel DEFAULT_QRCODE_MODEL = QRCodeModel.Model2;
        private const QRCodeErrorLevel DefaultErrorLevel = QRCodeErrorLevel.Low;
        private const int DefaultVersion = -1;
        private const QRCodeMask DefaultMask = QRCodeMask.Auto;
        private const bool DefaultConnection = false;
        private const int DefaultConnectionNumber = 0;

		/// <summary>
		/// Initializes a new QRCodeOptions instance.
		/// </summary>
        public QRCodeOptions()
        {
            _qrCodeModel = DEFAULT_QRCODE_MODEL;
            _errorLevel = DefaultErrorLevel;

            _version = DefaultVersion;
            _mask = DefaultMask;
            _connection = DefaultConnection;
            _connectionNumber = DefaultConnectionNumber;
            _encoding = DefaultEncoding;
        }

        /// <summary>
        /// Determines if this instance needs to serialize the member.
        /// </summary>
        /// <returns>Returns true if this instance's member is not empty or default value; Returns false otherwise.</returns>
        public bool ShouldSerialize()
        {
            return _qrCodeModel != DEFAULT_QRCODE_MODEL || _errorLevel != DefaultErrorLevel
                || _version != DefaultVersion || _mask != DefaultMask || _connection != DefaultConnection
                || _connectionNumber != DefaultConnectionNumber || !AreEncodingsEqual(_encoding, DefaultEncoding);
        }

        /// <summary>
        /// Resets this instance to its default values.
        /// </summary>
        public void Reset()
        {
            _qrCodeModel = DEFAULT_QRCODE_MODEL;
            _errorLevel = DefaultErrorLevel;

            _version = DefaultVersion;
            _mask = DefaultMask;
            _connection = DefaultConnection;
            _connectionNumber = DefaultConnectionNumber;
            _encoding = DefaultEncoding;
        }

        /// <summary>
        /// Determines if this instance needs to serialize the <see cref="Encoding"/> property.
        /// </summary>
        /// <returns>True if the <see cref="Encoding"/> property differs from the default value; false otherwise.</returns>
        protected bool ShouldSerializeEncoding()
        {
            return !IsDefaultEncoding(_encoding);
        }

        /// <summary>
        /// Resets the the <see cref="Encoding"/> property to its default values.
        /// </summary>
        protected void ResetEncoding()
        {
            _encoding = DefaultEncoding;
        }

        /// <summary>
        /// Initializes a new QRCodeOptions instance with specified options string.
        /// </summary>
        /// <param name="str">Options string used to set this instance.</param>
        public QRCodeOptions(string str)
            : this()
        {
            _encoding = DefaultEncoding;
            if (string.IsNullOrEmpty(str))
                return;
            foreach (string op in str.Split(new char[] { ',' }))
            {
                // Prefixes are tested in order, and the first match wins. "mask" is matched
                // without "=", and the whole entry is handed to the enum converter, which matches
                // the form ToString writes, a bare mask name. Both "EncodingCodePage=" and "Enc="
                // set the code page. Parse or conversion failures throw out of the constructor.
                if (op.Length > 6 && op.Substring(0, 6).ToLower(CultureInfo.CurrentCulture) == "model=")
                {
                    // The model number is cast without validation, and the version is not clamped
                    // the way the Model setter does it.
                    _qrCodeModel = (QRCodeModel)int.Parse(op.Substring(6), CultureInfo.CurrentCulture);
                }
                else if (op.Length > 4 && op.Substring(0, 4).ToLower(CultureInfo.CurrentCulture) == "err=")
                {
                    _errorLevel = (QRCodeErrorLevel)TypeDescriptor.GetConverter(typeof(QRCodeErrorLevel)).ConvertFrom(null, CultureInfo.CurrentCulture,
                        op.Substring(4));
                }
                else if (op.Length > 4 && op.Substring(0, 4).ToLower(CultureInfo.CurrentCulture) == "ver=")
                {
                    _version = int.Parse(op.Substring(4), CultureInfo.CurrentCulture);
                }
                else if (op.Length > 4 && op.Substring(0, 4).ToLower(CultureInfo.CurrentCulture) == "mask")
                {
                    _mask = (QRCodeMask)TypeDescriptor.GetConverter(typeof(QRCodeMask)).ConvertFrom(null, CultureInfo.CurrentCulture, op);
                }
                else if (op.Length > 4 && op.Substring(0, 4).ToLower(CultureInfo.CurrentCulture) == "con=")
                {
                    // Connection is switched on directly, without the Connection setter's rule
                    // that an automatic version becomes 1.
                    _connection = true;
                    _connectionNumber = int.Parse(op.Substring(4), CultureInfo.CurrentCulture);
                }
                else if (op.Length > 17 && op.Substring(0, 17).ToLower(CultureInfo.CurrentCulture) == "encodingcodepage=")
                {
                    _encoding = Encoding.GetEncoding(int.Parse(op.Substring(17), CultureInfo.CurrentCulture));
                }
                else if (op.Length > 4 && op.Substring(0, 4).ToLower(CultureInfo.CurrentCulture) == "enc=")
                {
                    _encoding = Encoding.GetEncoding(int.Parse(op.Substring(4), CultureInfo.CurrentCulture));
                }
            }
        }

        /// <summary>
        /// The string expression of this instance.
        /// </summary>
        /// <returns>The String of expression.</returns>
        public override string ToString()
        {
            string str = "";
            if (this._qrCodeModel != DEFAULT_QRCODE_MODEL)
                str += ",Model=" + ((int)this._qrCodeModel).ToString();
            if (this._errorLevel != DefaultErrorLevel)
                str += ",Err=" + this._errorLevel.ToString();
            if (this._version != DefaultVersion)
                str += ",Ver=" + this._version.ToString();
            // The mask is written as its bare enum name, without a key, which the "mask" prefix
            // test in the parser relies on.
            if (this._mask != DefaultMask)
                str += "," + this._mask.ToString();
            if (this._connection)
                str += ",Con=" + this._connectionNumber.ToString();
            if (this._encoding.CodePage != DefaultEncoding.CodePage)
                str += ",EncodingCodePage=" + this._encoding.CodePage.ToString();
            if (str.Length == 0)
                return string.Empty;
            else
                return str.Substring(1);
        }

        /// <summary>
        /// Gets or sets the error correction level for the barcode.
        /// </summary>
        [C1Description("Desc_QRCodeOptions_ErrorLevel", "Gets or sets the error correction level for the barcode.")]
        [DefaultValue(DefaultErrorLevel)]
        [NotifyParentProperty(true)]
        public QRCodeErrorLevel ErrorLevel
        {
            get
            {
                return _errorLevel;
            }
            set
            {
                if (_errorLevel == value)
                    return;
                _errorLevel = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the QRCode model.
        /// </summary>
        [C1Description("Desc_QRCodeOptions_Model", "Gets or sets the QRCode model.")]
        [DefaultValue(DEFAULT_QRCODE_MODEL)]
        [NotifyParentProperty(true)]
        public QRCodeModel Model
        {
            get
            {
                return _qrCodeModel;
            }
            set
            {
                if (_qrCodeModel == value)
                    return;
                // Switching to Model1 clamps any version above 14 down to 14, so the version stays
                // inside the Model1 range of 1 to 14 without throwing. The clamp happens before
                // the model changes, and only one change notification is raised for both.
                if ((_version > 14) && (value == QRCodeModel.Model1))
                {
                    _version = 14;
                }
                _qrCodeModel = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the version for the barcode.
        /// </summary>
        [DefaultValue(DefaultVersion)]
        [NotifyParentProperty(true)]
        public int Version
        {
            get 
            {
                return _version; 
            }
            set 
            {
                if (_version == value)
                    return;

                // -1 means automatic. Explicit versions must fit the current model: 1 to 14 for
                // Model1 and 1 to 40 for Model2.
                if (value != -1)
                {
                    if (_qrCodeModel == QRCodeModel.Model1)
                    {
                        if (value < 1 || value > 14)
                        {
                            throw new BarCodeException(BarCodeException.EnumErrorCode.QRCodeModel1Version);
                        }
                    }
                    if (_qrCodeModel == QRCodeModel.Model2)
                    {
                        if (value < 1 || value > 40)
                        {
                            throw new BarCodeException(BarCodeException.EnumErrorCode.QRCodeModel2Version);
                        }
                    }
                }
                else
                {
                    // While connection is on, resetting the version to -1 (automatic) is ignored
                    // silently. The Connection setter forces at least version 1, and this keeps
                    // that rule from being undone.
                    if (_connection)
                        return;
                }

                _version = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the pattern used for the barcode masking.
        /// </summary>
        [C1Description("Desc_QRCodeOptions_Mask", "Gets or sets the pattern used for the barcode masking.")]
        [DefaultValue(DefaultMask)]
        [NotifyParentProperty(true)]
        public QRCodeMask Mask
        {
            get
            {
                return _mask;
            }
            set
            {
                if (_mask == value)
                    return;
                _mask = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets whether connection is used for the barcode.
        /// </summary>
        [C1Description("Desc_QRCodeOptions_Connection", "Gets or sets whether connection is used for the barcode.")]
        [DefaultValue(DefaultConnection)]
        [NotifyParentProperty(true)]
        public bool Connection
        {
            get
            {
                return _connection;
            }
            set
            {
                if (_connection == value)
                    return;
                _connection = value;
                // Turning connection on with an automatic version (-1) sets the version to 1, so a
                // connected symbol always has an explicit version. Turning connection off leaves
                // the version as it is.
                if (_connection && (_version == -1))
                    _version = 1;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the connection number for the barcode.
        /// </summary>
        [C1Description("Desc_QRCodeOptions_ConnectionNumber", "Gets or sets the connection number for the barcode.")]
        [DefaultValue(DefaultConnectionNumber)]
        [NotifyParentProperty(true)]
        public int ConnectionNumber
        {
            get
            {
                return _connectionNumber;
            }
            set
            {
                // A connection number is kept only while connection is on, and must be 0 to 15.
                // With connection off, any assignment resets the number to 0 and notifies only if
                // it was not already 0.
                if (_connection)
                {
                    if (_connectionNumber == value)
                        return;

                    if (value < 0 || value > 15)
                    {
                        throw new BarCodeException(BarCodeException.EnumErrorCode.QRCodeConnectionNo);
                    }
                    _connectionNumber = value;
                }
                else
                {
                    if (_connectionNumber != DefaultConnectionNumber)
                        _connectionNumber = DefaultConnectionNumber;
                    else
                        return;
                }
                NotifyChangeValue();
            }
        }

        int _Encoding
        {
            get
            {
                return _encoding.CodePage;
            }
            set
            {
                // Switches by code page number. An unknown code page makes Encoding.GetEncoding
                // throw and leaves the current encoding in place.
                if (_encoding.CodePage == value)
                    return;

                _encoding = Encoding.GetEncoding(value);
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the Encoding of the barcode data. The default value of this property is UTF8(65001).
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [C1Description("C1BarCode.Encoding", "Gets or sets the Encoding of the barcode data.")]
        [NotifyParentProperty(true)]
        public Encoding Encoding
        {
            get
            {
                return _encoding;
            }
            set
            {
                if (SetEncodingIfChanged(ref _encoding, value))
                {
                    NotifyChangeValue();
                }
            }
        }

		/// <summary>
		/// This method duplicates this instance and returns the new instance.
		/// </summary>
		/// <returns>A new instance of the <see cref="QRCodeOptions"/> class.</returns>
        public override object Clone()
        {
            QRCodeOptions opt = new QRCodeOptions();
            opt.AssignFrom(this);
            return opt;
        }

        /// <summary>
        /// This method sets the barCode options from specified <see cref="BarCodeOptionsBase"/> .
        /// </summary>
        /// <param name="source">Options used to set to this instance.</param>
        public override void AssignFrom(BarCodeOptionsBase source)
        {
            QRCodeOptions opt = source as QRCodeOptions;
            if (opt == null)
                return;

            // Fields are copied raw, so cross-field rules (such as the version limit for Model1)
            // hold only as far as they held in the source.
            this._connection = opt._connection;
            this._connectionNumber = opt._connectionNumber;
            _encoding = opt._encoding;
            _errorLevel = opt._errorLevel;
            _mask = opt._mask;
            _qrCodeModel = opt._qrCodeModel;
            _version = opt._version;
            NotifyChangeValue();
        }

        internal override void ApplyToEngine(BarEngine engine)
        {
            if (engine == null)
                return;

            engine.QRErrorLevel = Convert.ToInt32(ErrorLevel);
            engine.QRCodeModel = Convert.ToInt32(Model);
            engine.QRVersion = Version;
            engine.QRCodeMask = Convert.ToInt32(Mask);
            engine.QRConnection = Connection;
            engine.QRConnectionNo = ConnectionNumber;
            // The Encoding instance itself is passed to the engine rather than its code page.
            engine.QRCodeEncoding = Encoding;
        }
    }
}
