namespace C1.TalreNex
{
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.TalreNex.NativeSerialization;
using System.Text;
using System.ComponentModel;

/// <summary>
/// The <b>LineDef</b> class contains attributes that describe a border/line.
/// </summary>
[TypeConverterAttribute(typeof(LineDef.TypeConverter))]
internal class LineDef : IC1NativeSerializable
{
    /// <summary>
    /// These initial values match the defaults passed to the IfChanged writers in NS_Serialize. A
    /// value equal to its default is not written and is restored from this initializer on read, so
    /// the two must change together.
    /// </summary>
    private Color _color = Color.Black;
    private Color _backColor = Color.Transparent;
    private Unit _width = Unit.LineWidth;
    /// <summary>
    /// Defaults to 0, which is DashStyle.Solid, matching the default of 0 used when writing this
    /// field.
    /// </summary>
    private DashStyle _dashStyle;
    private float[] _dashPattern;

    /// <summary>
    /// Shared instances are returned directly by Empty, Default and DefaultBold. LineDef has no
    /// public setters, so these instances are not changed through its public members.
    /// </summary>
    static private LineDef s_Empty = new LineDef(Unit.Empty, Color.Empty);
    static private LineDef s_Default = new LineDef(Unit.LineWidth, Color.Black);
    static private LineDef s_DefaultBold = new LineDef(Unit.BoldLineWidth, Color.Black);

    #region native serialization
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal const int c_pidFirst = 1;
    /// <summary>
    /// Property ids are stored in saved data. Renumbering them breaks reading existing output.
    /// </summary>
    private const int c_pidWidth = 1;
    private const int c_pidDashStyle = 2;
    private const int c_pidDashPattern = 3;
    private const int c_pidColor = 4;
    private const int c_pidBackColor = 5;

    /// <summary>
    /// Width, dash style and both colors are written only when they differ from their defaults. The
    /// dash pattern is always handed to the writer.
    /// </summary>
    internal virtual void NS_Serialize(NativeWriter writer)
    {
        writer.WriteSerializableFieldIfChanged(c_pidWidth, _width, Unit.LineWidth);
        writer.WriteVarInt64FieldIfChanged(c_pidDashStyle, (int)_dashStyle, 0);
        writer.WriteSingleArrayField(c_pidDashPattern, _dashPattern);
        writer.WriteColorFieldIfChanged(c_pidColor, _color, Color.Black);
        writer.WriteColorFieldIfChanged(c_pidBackColor, _backColor, Color.Transparent);
    }

    /// <summary>
    /// Reads property records until the reader's flag reports that there are no more.
    /// </summary>
    internal virtual void NS_Deserialize(NativeReader reader)
    {
        while (reader.ReadFlag())
        {
            NS_DeserializeProp(reader);
        }
    }

    internal virtual void NS_DeserializeProp(NativeReader reader)
    {
        // Dispatches on the property id currently held by the reader. Ids not listed here are not
        // read by this method.
        switch (reader.Position)
        {
            case c_pidWidth:        reader.ReadSerializable(ref this._width); break;
            // The value is stored as a 64-bit varint and narrowed to int before the cast to the
            // enum.
            case c_pidDashStyle:    this._dashStyle = (DashStyle)(int)reader.ReadVarInt64(); break;
            case c_pidDashPattern:  this._dashPattern = reader.ReadSingleArray(); break;
            case c_pidColor:        this._color = reader.ReadColor(); break;
            case c_pidBackColor:    this._backColor = reader.ReadColor(); break;
            default: break;
        }
    }

    void IC1NativeSerializable.Serialize(NativeWriter writer)
    {
        this.NS_Serialize(writer);
    }

    void IC1NativeSerializable.Deserialize(NativeReader reader)
    {
        this.NS_Deserialize(reader);
    }
    #endregion
    #region ctor
    /// <summary>
    /// Initializes a new instance of the <b>LineDef</b> class.
    /// </summary>
    public LineDef()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <b>LineDef</b> class.
    /// </summary>
    /// <param name="color">Color of an instance.</param>
    public LineDef(Color color)
    {
        this._color = color;
    }

    /// <summary>
    /// Initializes a new instance of the <b>LineDef</b> class.
    /// </summary>
    /// <param name="width">Width of an instance.</param>
    /// <param name="color">Color of an instance.</param>
    public LineDef(Unit width, Color color) : this(
        width, color, Color.Transparent, DashStyle.Solid)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <b>LineDef</b> class.
    /// </summary>
    /// <param name="width">Width of an instance.</param>
    /// <param name="color">Color of an instance.</param>
    /// <param name="style">DashStyle.</param>
    public LineDef(Unit width, Color color, DashStyle style) : this(
        width, color, Color.Transparent, style)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <b>LineDef</b> class.
    /// </summary>
    /// <param name="width">Width of an instance.</param>
    /// <param name="color">Color of an instance.</param>
    /// <param name="dashPattern">DashPattern.</param>
    public LineDef(Unit width, Color color, float[] dashPattern) : this(
        width, color, Color.Transparent, dashPattern)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <b>LineDef</b> class.
    /// </summary>
    /// <param name="width">Width of an instance.</param>
    /// <param name="color">Color of an instance.</param>
    /// <param name="backColor">BackColor of an instance.</param>
    public LineDef(Unit width, Color color, Color backColor, DashStyle style)
    {
        // Only absolute widths are accepted. A relative width throws before any field is assigned.
        CheckWidth(width);
        this._width = width;
        this._color = color;
        this._backColor = backColor;
        this._dashStyle = style;
    }

    /// <summary>
    /// Throws when width.IsAbs is false. Every constructor that takes a width goes through this
    /// check, and so does Parse2.
    /// </summary>
    static private void CheckWidth(Unit width)
    {
        if (!width.IsAbs)
        {
            throw new Exception(
                string.Format("Width of LineDef object defined as [{0}] but it must be specified in absolute units.",
                width));
        }
    }

    /// <summary>
    /// Initializes a new instance of the <b>LineDef</b> class.
    /// </summary>
    /// <param name="width">Width of an instance.</param>
    /// <param name="color">Color of an instance.</param>
    /// <param name="backColor">BackColor of an instance.</param>
    /// <param name="dashPattern">DashPattern.</param>
    public LineDef(Unit width, Color color, Color backColor, float[] dashPattern)
    {
        CheckWidth(width);
        this._width = width;
        this._color = color;
        this._backColor = backColor;
        // Passing a pattern always selects DashStyle.Custom.
        this._dashStyle = DashStyle.Custom;
        this._dashPattern = dashPattern;
    }
    #endregion
    #region public
    /// <summary>
    /// True when both colors count as empty. The width is not considered.
    /// </summary>
    internal bool IsEmpty()
    {
        return ConversionHelpers.IsEmptyColor(_color) && ConversionHelpers.IsEmptyColor(_backColor);
    }

    /// <summary>
    /// Produces "width;color;backColor;dashStyle;pattern", with the pattern values separated by
    /// commas. The semicolon branch of Parse reads this layout.
    /// </summary>
    internal string ToString(ITypeDescriptorContext context)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(this._width.ToString());
        sb.Append(';');
        sb.Append(ConversionHelpers.ColorToStringWithContext(_color, context));
        sb.Append(';');
        sb.Append(ConversionHelpers.ColorToStringWithContext(_backColor, context));
        sb.Append(';');
        sb.Append(_dashStyle.ToString());
        sb.Append(';');
        sb.Append(ConversionHelpers.FloatsToStringWithSeparator(_dashPattern, ','));

        return sb.ToString();
    }

    /// <summary>
    /// Compares everything except width, with dash patterns compared element by element.
    /// </summary>
    public bool IsSameStyle(LineDef line)
    {
        return this.Color == line.Color
            && this.BackColor == line.BackColor
            && this.DashStyle == line.DashStyle
            && ConversionHelpers.FloatArraysEqual(this.DashPattern, line.DashPattern);
    }

    public override bool Equals(object obj)
    {
        LineDef line = obj as LineDef;
        if (line != null)
        {
            return this.Width.Equals(line.Width) && this.IsSameStyle(line);
        }
        else
        {
            // For any object that is not a LineDef, this falls back to object.Equals, which is
            // reference equality.
            return base.Equals(obj);
        }
    }

    public override int GetHashCode()
    {
        return
            this._color.GetHashCode() ^
            this._width.GetHashCode() ^
            this._backColor.GetHashCode() ^
            (int)this._dashStyle ^
            (this._dashPattern != null ? this._dashPattern.GetHashCode() : 0);
    }

    public override string ToString()
    {
        return ToString(null);
    }

    /// <summary>
    /// Parses without a type descriptor context.
    /// </summary>
    public static LineDef Parse(string s, bool throwOnError)
    {
        return Parse(s, throwOnError, null);
    }

    /// <summary>
    /// Two formats are accepted. A short comma form such as "1pt,Black" is tried first, and the
    /// full semicolon form written by ToString is the fallback.
    /// </summary>
    public static LineDef Parse(string s, bool throwOnError, ITypeDescriptorContext context)
    {
        string[] tokens = s.Split(',');
        LengthBase width;
        // The comma form needs 2 or 5 parts, and it is used only when the first part parses as an
        // absolute length. Any other input falls through to the semicolon split.
        if (
            tokens.Length == 2 ||
            tokens.Length == 5
            )
        {
            double doubleValue = 0;
            UnitTypeEnum utEnum = UnitTypeEnum.Default;
            bool b = LengthBase.ParseLengthAbs(tokens[0], false, ref doubleValue, ref utEnum);
            if (b)
            {
                width = new LengthAbs(doubleValue, utEnum);
                return Parse2(s, tokens, context, throwOnError, width);
            }
        }
        // Semicolon form. At least width and color are required.
        tokens = s.Split(';');
        if (tokens.Length < 2)
        {
            if (throwOnError)
            {
                throw new Exception(string.Format(
                    SerializationResources.InvalidStringInstanceMessage, s, typeof(LineDef).Name));
            }
            else
            {
                return null;
            }
        }

        // Unlike the comma branch, any LengthBase is accepted here. A non-absolute width is later
        // rejected by the constructor check in Parse2.
        width = LengthBase.Parse(tokens[0], false);
        if (width == null)
        {
            if (throwOnError)
            {
                throw new Exception(string.Format(
                    SerializationResources.InvalidStringInstanceMessage, s, typeof(LineDef).Name));
            }
            else
            {
                return null;
            }
        }

        return Parse2(s, tokens, context, throwOnError, width);
    }

    /// <summary>
    /// Shared by both formats. Tokens beyond index 1 are optional: a missing back color becomes
    /// Transparent, a missing style becomes Solid and a missing pattern becomes null.
    /// </summary>
    private static LineDef Parse2(string s, string[] tokens, ITypeDescriptorContext context, bool throwOnError, LengthBase width)
    {
        Color color = Color.Empty;
        try
        {
            // A color that fails to parse throws or returns null, depending on throwOnError.
            ConversionHelpers.ParseColor(tokens[1], out color);
        }
        catch
        {
            if (throwOnError != false) { throw new Exception(string.Format(SerializationResources.InvalidStringInstanceMessage, s, typeof(LineDef).Name)); }
            return null;
        }

        Color backColor = Color.Transparent;
        if (tokens.Length > 2)
        {
            try
            {
                ConversionHelpers.ParseColor(tokens[2], out backColor);
            }
            catch
            {
                if (throwOnError != false) { throw new Exception(string.Format(SerializationResources.InvalidStringInstanceMessage, s, typeof(LineDef).Name)); }
                return null;
            }
        }

        DashStyle dashStyle = DashStyle.Solid;
        if (tokens.Length > 3)
        {
            // The style token must be a DashStyle member name. Enum.Parse raises its own exception
            // whatever throwOnError says.
            dashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), tokens[3]);
        }
        float[] dashPattern = null;
        if (tokens.Length > 4)
        {
            // In the comma form the pattern is a single token, so it can yield only one value.
            dashPattern = ConversionHelpers.StringToFloatsWithSeparator(tokens[4], ',');
        }

        // The constructor applies the width check and sets Solid, and the initializer then
        // overwrites back color, style and pattern. As a result the style does not switch to
        // Custom automatically here.
        return new LineDef(new Unit(width), color)
        {
            _backColor = backColor,
            _dashStyle = dashStyle,
            _dashPattern = dashPattern
        };
    }
    #endregion
    #region public properties
    /// <summary>
    /// Gets the color of the <see cref="LineDef"/>.
    /// </summary>
    public Color Color { get { return this._color; } }

    /// <summary>
    /// Gets the width of the <see cref="LineDef"/>.
    /// </summary>
    public Unit Width { get { return this._width; } }

    /// <summary>
    /// Gets the background color of the <see cref="LineDef"/>.
    /// </summary>
    public Color BackColor { get { return this._backColor; } }

    /// <summary>
    /// Gets the <b>DashStyle</b> of the <see cref="LineDef"/>.
    /// </summary>
    public DashStyle DashStyle { get { return this._dashStyle; } }

    /// <summary>
    /// Gets the dash pattern of the <see cref="LineDef"/>.
    /// </summary>
    public float[] DashPattern { get { return this._dashPattern; } }

    /// <summary>
    /// Gets the <see cref="LineDef"/> object with <see cref="Empty"/> style.
    /// </summary>
    static public LineDef Empty { get { return s_Empty; } }

    /// <summary>
    /// Gets the <see cref="LineDef"/> object with <see cref="Default"/> style.
    /// </summary>
    static public LineDef Default { get { return s_Default; } }

    /// <summary>
    /// Gets the <see cref="LineDef"/> object with <see cref="DefaultBold"/> style.
    /// </summary>
    static public LineDef DefaultBold { get { return s_DefaultBold; } }
    #endregion

    #region TypeConverter
    /// <summary>
    /// Converts between LineDef and text through Parse, with throwOnError set, and
    /// ToString(context).
    /// </summary>
    public class TypeConverter : TypeConverterBase
    {
        protected override object ObjFromString(ITypeDescriptorContext context, string str)
        {
            // Passes throwOnError as true, so text that cannot be parsed raises an exception
            // instead of producing null.
            return LineDef.Parse(str, true, context);
        }

        protected override string StringFromObj(ITypeDescriptorContext context, object o)
        {
            LineDef onl = o as LineDef;
            if (onl != null)
            {
                return onl.ToString(context);
            }
            else
            {
                // Objects that are not a LineDef fall back to their own ToString.
                return o.ToString();
            }
        }
    }
    #endregion TypeConverter
}
}
