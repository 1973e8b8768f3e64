using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Provides a base class for theme brushes that can be stored as strings.
/// </summary>
internal abstract class ThemeBrush : System.ICloneable
{
  /// <summary>
  /// Two maps: type to id for writing and id to factory for reading. Their entries are added
  /// together, so each type has exactly one id.
  /// </summary>
  private static Dictionary<Type, string> _knownBackgroundTypeIds = new Dictionary<Type, string>();
  private static Dictionary<string, BrushFactory> _ctorInvokers = new Dictionary<string, BrushFactory>();

  #region Serialization

  static ThemeBrush()
  {
    // The ids are the stored format and must not change. The two radial types are stored under
    // names that differ from their class names.
    Register(typeof(ThemeSolidBrush), "ThemeSolidBrush", delegate() { return new ThemeSolidBrush(); });
    Register(typeof(ThemeTwoColorLinearBrush), "ThemeTwoColorLinearBrush", delegate() { return new ThemeTwoColorLinearBrush(); });
    Register(typeof(ThemeMultiColorLinearBrush), "ThemeMultiColorLinearBrush", delegate() { return new ThemeMultiColorLinearBrush(); });
    Register(typeof(PathGradientBlendBrush), "ThemeTwoColorRadialBrush", delegate() { return new PathGradientBlendBrush(); });
    Register(typeof(PathGradientInterpolationBrush), "ThemeMultiColorRadialBrush", delegate() { return new PathGradientInterpolationBrush(); });
  }

  private static void Register(Type t, string id, BrushFactory ci)
  {
    // Dictionary.Add throws on a duplicate type or id, so registering either twice fails in the
    // static constructor.
    _knownBackgroundTypeIds.Add(t, id);
    _ctorInvokers.Add(id, ci);
  }

  /// <summary>
  /// Returns a new brush with the same properties as this brush.
  /// </summary>
  /// <returns>Returns a copy of current brush.</returns>
  public ThemeBrush CloneBrush()
  {
    // Needs a public parameterless constructor on every subclass.
    ThemeBrush result = (ThemeBrush)Activator.CreateInstance(GetType());
    result.CopyFrom(this);
    return result;
  }

  /// <summary>
  /// Converts current brush object into string 
  /// representation which could be stored into theme or
  /// parsed into a brush by the method TryParse
  /// </summary>
  /// <returns>The string representation of the brush.</returns>
  public string Serialize()
  {
    LineBuffer ss = new LineBuffer();
    // serialize id of brush first
    ss.WriteLine(_knownBackgroundTypeIds[GetType()]);
    // serialize the brush implementation
    WriteValues(ss);
    return ss.GetText();
  }

  /// <summary>
  /// This method is called internally by ThemeBrush.Serialize to 
  /// serialize the current brush into the predefined format.
  /// Derived classes should implement this method to serialize their particular properties.
  /// </summary>
  /// <param name="ss">The buffer that receives the values.</param>
  protected abstract void WriteValues(LineBuffer ss);

  /// <summary>
  /// Safely parses a serialized brush from string created by method Serialize.
  /// </summary>
  /// <param name="stringRepr">The string representation of the brush.</param>
  /// <param name="result">The parsed brush, or null if parsing failed.</param>
  /// <returns>Returns true if the string was parsed successfully.</returns>
  public static bool TryParse(string stringRepr, out ThemeBrush result)
  {
    // result stays null on every failed path.
    result = null;
    // wrap the string in the line buffer
    LineBuffer ss = new LineBuffer(stringRepr);
    
    // deserialize the type
    if (!ss.ReadLine())
      return false;

    BrushFactory ci;
    // An unknown id fails the parse rather than throwing.
    if (!_ctorInvokers.TryGetValue(ss.CurrentLine, out ci))
      return false;

    ThemeBrush backgroundBrush = (ThemeBrush)ci();

    // Each ReadValues reads its lines in the same order that WriteValues wrote them.
    if (!backgroundBrush.ReadValues(ss))
      return false;

    result = backgroundBrush;

    return true;
  }

  /// <summary>
  /// This method is called internally by the method TryParse to deserialize the expected
  /// brush properties from given serialized string.
  /// Derived classes should implement this method to deserialize their particular properties.
  /// </summary>
  /// <param name="p">The buffer that provides the values.</param>
  /// <returns>Returns true if the values were read successfully.</returns>
  protected abstract bool ReadValues(LineBuffer p);

  /// <summary>
  /// Copies all properties from another brush to this instance.
  /// </summary>
  /// <param name="other">The brush to copy from.</param>
  public abstract void CopyFrom(ThemeBrush other);

  /// <summary>
  /// Creates brush used to fill an area within the specified rectangle.
  /// </summary>
  /// <param name="rect">The area to fill.</param>
  /// <returns>The created brush, or null if there is nothing to fill.</returns>
  public abstract Brush CreateBrush(Rectangle rect);

  /// <summary>
  /// Indicates whether the brush fills an area with a gradient.
  /// </summary>
  /// <returns>Returns true if the brush is a gradient, otherwise returns false.
  /// </returns>
  public abstract bool IsGradient();

  #endregion

  /// <summary>
  /// Supports cloning, which creates a new instance of a class with the same value as an
  /// existing instance.
  /// </summary>
  /// <returns>Returns a clone of this object.</returns>
  object System.ICloneable.Clone()
  {
    return CloneBrush();
  }

  /// <summary>
  /// Two nulls are equal, a null and a non-null are not, otherwise the first brush's Equals
  /// decides.
  /// </summary>
  public static bool AreEqual(ThemeBrush a, ThemeBrush b)
  {
    if (a == null && b == null)
      return true;

    if ((a == null && b != null) || (a != null && b == null))
      return false;

    return a.Equals(b);
  }

  private delegate ThemeBrush BrushFactory();
}

/// <summary>
/// Provides a brush that is defined by a solid color.
/// </summary>
internal class ThemeSolidBrush : ThemeBrush
{
  /// <summary>
  /// The default colour is transparent, for which CreateBrush returns null.
  /// </summary>
  private Color _c = Color.Transparent;

  /// <summary>
  /// Initializes a new instance of the ThemeSolidBrush class.
  /// </summary>
  public ThemeSolidBrush()
  {
  }

  /// <summary>
  /// Initializes a new instance of the ThemeSolidBrush class with the specified color.
  /// </summary>
  public ThemeSolidBrush(Color color)
  {
    this._c = color;
  }

  protected override void WriteValues(LineBuffer result)
  {
    result.WriteLine(GradientConverter.ColorToString(this._c));
  }

  protected override bool ReadValues(LineBuffer p)
  {
    // On a failed parse _c may already be overwritten, but TryParse then discards the brush.
    if (!p.ReadLine() || !GradientConverter.TryParseColor(p.CurrentLine, out _c))
      return false;

    return true;
  }

  public override void CopyFrom(ThemeBrush other)
  {
    ThemeSolidBrush o = other as ThemeSolidBrush;
    // Copying from a brush of another type leaves this brush unchanged.
    if (o != null)
      this._c = o._c;
  }

  public override Brush CreateBrush(Rectangle rect)
  {
    // Null means there is nothing to paint; callers must check for it.
    if (this._c.IsEmpty || this._c == Color.Transparent)
      return null;

    return new SolidBrush(this.Color);
  }

  public override bool IsGradient()
  {
    return false;
  }

  public override int GetHashCode()
  {
    return this._c.ToArgb();
  }

  public override bool Equals(object obj)
  {
    ThemeSolidBrush o = obj as ThemeSolidBrush;
    // Colours are compared by ARGB value, so a named and an unnamed colour with the same value are
    // equal.
    return ((o != null) && (this._c.ToArgb() == o._c.ToArgb()));
  }

  /// <summary>
  /// Gets or sets the color of this brush.
  /// </summary>
  public Color Color
  {
    get { return this._c; }
    set { this._c = value; }
  }
}

/// <summary>
/// Provides a base class for brushes that fill an area with a gradient.
/// </summary>
internal abstract class ThemeGradientBrush : ThemeBrush
{
  public override bool IsGradient()
  {
    return true;
  }
}

internal abstract class ThemeLinearGradientBrush : ThemeGradientBrush
{
  private const bool def_GammaCorrection = true;
  private const float def_LinearGradientAngle = 0.0f;

  private bool _gamma = def_GammaCorrection;
  private float _angle = def_LinearGradientAngle;

  /// <summary>
  /// Common header for both linear brushes: gamma flag, then the angle in invariant culture so the
  /// text reads back the same in any locale.
  /// </summary>
  protected override void WriteValues(LineBuffer ss)
  {
    ss.WriteLine(GradientConverter.BoolToString(_gamma));
    ss.WriteLine(_angle.ToString(System.Globalization.CultureInfo.InvariantCulture));
  }

  protected override bool ReadValues(LineBuffer ss)
  {
    if (!ss.ReadLine() || !GradientConverter.TryParseBool(ss.CurrentLine, out _gamma))
      return false;

    // Parsed with the invariant culture to match how the angle is written.
    if (!ss.ReadLine() || !float.TryParse(ss.CurrentLine, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _angle))
      return false;

    return true;
  }

  public override void CopyFrom(ThemeBrush other)
  {
    ThemeLinearGradientBrush linearBrush = other as ThemeLinearGradientBrush;
    if (linearBrush != null)
    {
      this._gamma = linearBrush._gamma;
      this._angle = linearBrush._angle;
    }
  }

  public bool GammaCorrection
  {
    get { return this._gamma; }
    set { this._gamma = value; }
  }

  public float Angle
  {
    get { return this._angle; }
    set { this._angle = value; }
  }
}

internal class ThemeTwoColorLinearBrush : ThemeLinearGradientBrush
{
  private Color _c1 = defc1;
  private Color _c2 = defc2;
  private Blend _bl = null;

  protected override void WriteValues(LineBuffer ss)
  {
    // The base header is written first; ReadValues reads it back in the same order.
    base.WriteValues(ss);
    ss.WriteLine(GradientConverter.ColorToString(this._c1));
    ss.WriteLine(GradientConverter.ColorToString(this._c2));
    ss.WriteLine(GradientConverter.BlendToString(_bl));
  }

  protected override bool ReadValues(LineBuffer p)
  {
    if (!base.ReadValues(p))
      return false;

    if (!p.ReadLine() || !GradientConverter.TryParseColor(((string)p.CurrentLine), out _c1))
      return false;
    if (!p.ReadLine() || !GradientConverter.TryParseColor(((string)p.CurrentLine), out _c2))
      return false;
    if (!p.ReadLine() || !GradientConverter.TryParseBlend(((string)p.CurrentLine), out _bl))
      return false;

    return true;
  }

  public override void CopyFrom(ThemeBrush other)
  {
    // Copies gamma and angle whenever the source is any linear brush, even if the colour part does
    // not match.
    base.CopyFrom(other);
    ThemeTwoColorLinearBrush otherL = other as ThemeTwoColorLinearBrush;
    if (otherL != null)
    {
      this._c1 = otherL._c1;
      this._c2 = otherL._c2;
      this._bl = otherL._bl;
    }
  }

  public override Brush CreateBrush(Rectangle rect)
  {
    // A zero width or height returns null, since LinearGradientBrush cannot be built on an empty
    // rectangle.
    if (rect.Width == 0 || rect.Height == 0)
      return null;

    var res = new System.Drawing.Drawing2D.LinearGradientBrush(rect, _c1, _c2, base.Angle);
    res.GammaCorrection = base.GammaCorrection;
    // A null blend keeps the brush's default linear falloff.
    if (_bl != null)
      res.Blend = _bl;
    return res;
  }

  public override int GetHashCode()
  {
    // Angle is truncated to int for hashing, which agrees with Equals because equal angles
    // truncate the same way.
    return (int)base.Angle
      ^ (base.GammaCorrection ? 1 : 0)
      ^ _c1.ToArgb()
      ^ _c2.ToArgb()
      ;
  }

  public override bool Equals(object obj)
  {
    ThemeTwoColorLinearBrush g = obj as ThemeTwoColorLinearBrush;
    // The casts reach the inherited gamma and angle, since this class hides those names with
    // colour properties.
    return (g != null
      && base.GammaCorrection == ((ThemeLinearGradientBrush)g).GammaCorrection
      && base.Angle == ((ThemeLinearGradientBrush)g).Angle
      && this._c1.ToArgb() == g._c1.ToArgb()
      && this._c2.ToArgb() == g._c2.ToArgb()
      && GradientConverter.BlendsEqual(_bl, g._bl)
      );
  }

  /// <summary>
  /// Gets or sets the starting color of this brush.
  /// </summary>
  public new Color GammaCorrection
  {
    // Despite its name, this property holds the start colour.
    get { return this._c1; }
    set { this._c1 = value; }
  }

  /// <summary>
  /// Gets or sets the ending color of this brush.
  /// </summary>
  public new Color Angle
  {
    // Despite its name, this property holds the end colour.
    get { return this._c2; }
    set { this._c2 = value; }
  }

  /// <summary>
  /// Gets or sets the blend pattern for as an instance of class Blend.
  /// </summary>
  public Blend Blend
  {
    get { return this._bl; }
    set { this._bl = value; }
  }

  private static readonly System.Drawing.Color defc1 = System.Drawing.Color.Transparent;
  private static readonly System.Drawing.Color defc2 = System.Drawing.Color.Transparent;
}

internal class ThemeMultiColorLinearBrush : ThemeLinearGradientBrush
{
  private ColorBlend _cb;

  protected override void WriteValues(LineBuffer ss)
  {
    base.WriteValues(ss);
    ss.WriteLine(GradientConverter.ColorBlendToString(this._cb));
  }
  protected override bool ReadValues(LineBuffer p)
  {
    if (!base.ReadValues(p))
      return false;

    if (!p.ReadLine() || !GradientConverter.TryParseColorBlend(p.CurrentLine, out _cb))
      return false;

    return true;
  }

  public override void CopyFrom(ThemeBrush other)
  {
    base.CopyFrom(other);
    ThemeMultiColorLinearBrush o = other as ThemeMultiColorLinearBrush;
    if (o != null)
    {
      this._cb = o._cb;
    }
  }

  public override Brush CreateBrush(Rectangle rect)
  {
    if (rect.Width == 0 || rect.Height == 0 || _cb == null)
      return null;

    // The two colours only satisfy the constructor; InterpolationColors then defines the actual
    // gradient.
    return new System.Drawing.Drawing2D.LinearGradientBrush(rect, Color.White, Color.Black,
      this.Angle) { GammaCorrection = base.GammaCorrection, InterpolationColors = _cb };
  }

  public override int GetHashCode()
  {
    return (base.GammaCorrection ? 1 : 0)
      ^ (int)this.Angle;
  }

  public override bool Equals(object obj)
  {
    ThemeMultiColorLinearBrush o = obj as ThemeMultiColorLinearBrush;
    return (o != null
      && base.GammaCorrection == ((ThemeLinearGradientBrush)o).GammaCorrection
      && Angle == o.Angle
      && GradientConverter.ColorBlendsEqual(this._cb, o._cb)
      );
  }

  /// <summary>
  /// Gets or sets the InterpolationColors for this brush, 
  /// which defines a multicolor linear gradient.
  /// </summary>
  public new ColorBlend GammaCorrection
  {
    // Despite its name, this property holds the interpolation colours.
    get { return this._cb; }
    set { this._cb = value; }
  }
}

/// <summary>
/// Provides a base class for path gradient brush implementations. 
/// </summary>
internal abstract class ThemePathGradientBrush : ThemeBrush
{
  protected System.Drawing.Drawing2D.PathGradientBrush CreateGradientBrush(Rectangle bounds)
  {
    System.Drawing.Drawing2D.PathGradientBrush pgb;
    using (GraphicsPath gp = new GraphicsPath())
    {
      // The ellipse is enlarged by a quarter on each side so it reaches past the corners. Example:
      // 100x40 becomes 150x60 at (-25,-10).
      bounds.Inflate(bounds.Width / 4, bounds.Height / 4);
      gp.AddEllipse(bounds);
      pgb = new System.Drawing.Drawing2D.PathGradientBrush(gp);
    }
    // Center is a percentage of the enlarged bounds; the default (50,50) places the focus in the
    // middle.
    pgb.CenterPoint = new System.Drawing.Point(bounds.Left + (int)(this.Center.X * bounds.Width / 100.0f), bounds.Top + (int)(this.Center.Y * bounds.Height / 100.0f));
    return pgb;
  }

  #region Serialization

  protected override void WriteValues(LineBuffer ss)
  {
    ss.WriteLine(GradientConverter.PointToString(this._center));
  }

  protected override bool ReadValues(LineBuffer p)
  {
    if (!p.ReadLine() || !GradientConverter.TryParsePoint(p.CurrentLine, out _center))
      return false;

    return true;
  }

  public override void CopyFrom(ThemeBrush other)
  {
    ThemePathGradientBrush o = other as ThemePathGradientBrush;
    if (o != null)
    {
      this._center = o._center;
    }
  }

  public override bool IsGradient()
  {
    return true;
  }

  /// <summary>
  /// Gets or sets the center for this brush, 
  /// which defines the focus center of the radial gradient.
  /// </summary>
  public Point Center
  {
    get { return this._center; }
    set { this._center = value; }
  }

  #endregion

  
  private Point _center = def_RadialCenter;

  /// <summary>
  /// Percent coordinates: the middle of the gradient area.
  /// </summary>
  private static readonly Point def_RadialCenter = new Point(50, 50);
}
