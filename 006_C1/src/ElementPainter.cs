#region Using directives

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

#endregion

#region BrushSettingsBase

/// <summary>
/// Base for the linear gradient settings. It writes and reads gamma correction first and the angle
/// second, so derived classes must call this implementation before handling their own members.
/// </summary>
internal abstract class BrushSettingsBase : ThemeGradientBrush
{
	#region Constants

	/// <summary>
	/// Holds default value for GammaCorrection.
	/// </summary>
	private const bool defGammaCorrection = true;

	/// <summary>
	/// Holds default value for Angle.
	/// </summary>
	private const float defGradientAngle = 0f;

	#endregion

	#region Fields

	private float gradientAngle;
	private bool gammaCorrection = defGammaCorrection;

	#endregion

	#region Methods

	#region Protected

	protected override void WriteTo(SettingsTextBuffer writer)
	{
		writer.Add(GradientConverter.BoolToString(gammaCorrection));
		writer.Add(gradientAngle.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Reads exactly two lines, in the order WriteTo wrote them. A missing or malformed line
	/// returns false and may leave the fields partly updated.
	/// </summary>
	protected override bool ReadFrom(SettingsTextBuffer reader)
	{
		if (!reader.ReadLine() || !GradientConverter.TryParseBool(reader.CurrentLine, out gammaCorrection))
			return false;

		// The invariant culture matches WriteTo, so "22.5" round-trips whatever the current
		// culture is.
		if (!reader.ReadLine() || !float.TryParse(reader.CurrentLine, NumberStyles.Any, CultureInfo.InvariantCulture,
			out gradientAngle))
			return false;

		return true;
	}

	#endregion

	#region Public

	/// <summary>
	/// Copies only when the source is another BrushSettingsBase. Any other ThemeBrush leaves these
	/// fields unchanged.
	/// </summary>
	public override void CopyFrom(ThemeBrush source)
	{
		BrushSettingsBase painter = source as BrushSettingsBase;
		if (painter != null)
		{
			gammaCorrection = painter.gammaCorrection;
			gradientAngle = painter.gradientAngle;
		}
	}

	#endregion

	#endregion

	#region Properties

	#region Public

	/// <summary>
	/// Hides the inherited GammaCorrection member, so a caller that holds the base type sees that
	/// member and not this one.
	/// </summary>
	new public bool GammaCorrection
	{
		get
		{
			return gammaCorrection;
		}
		set
		{
			gammaCorrection = value;
		}
	}

	public float Angle
	{
		get
		{
			return gradientAngle;
		}
		set
		{
			gradientAngle = value;
		}
	}

	#endregion

	#endregion
}

#endregion

#region LinearGradientSettings

/// <summary>
/// Represents the LinearGradientSettings class.
/// </summary>
internal class LinearGradientSettings : BrushSettingsBase
{
	#region Fields

	private static readonly Color defStartColor = Color.Transparent;
	private static readonly Color defEndColor = Color.Transparent;

	private Color startColor = defStartColor;
	private Color endColor = defEndColor;
	private Blend blend;

	#endregion

	#region Methods

	#region Protected

	/// <summary>
	/// Line order is gamma, angle, start color, end color, blend. ReadFrom depends on this order.
	/// </summary>
	protected override void WriteTo(SettingsTextBuffer writer)
	{
		base.WriteTo(writer);
		writer.Add(GradientConverter.ColorToString(startColor));
		writer.Add(GradientConverter.ColorToString(endColor));
		// A null or invalid blend makes Add write an empty line, and TryParseBlend reads an empty
		// line back as a null blend.
		writer.Add(GradientConverter.BlendToString(blend));
	}

	protected override bool ReadFrom(SettingsTextBuffer reader)
	{
		if (!base.ReadFrom(reader))
			return false;

		// The lines come after the two base lines, so base.ReadFrom must consume those first.
		if (!reader.ReadLine() || !GradientConverter.TryParseColor(reader.CurrentLine, out startColor))
			return false;

		if (!reader.ReadLine() || !GradientConverter.TryParseColor(reader.CurrentLine, out endColor))
			return false;

		if (!reader.ReadLine() || !GradientConverter.TryParseBlend(reader.CurrentLine, out blend))
			return false;

		return true;
	}

	#endregion

	#region Public

	public override void CopyFrom(ThemeBrush source)
	{
		base.CopyFrom(source);
		LinearGradientSettings painter = source as LinearGradientSettings;
		if (painter != null)
		{
			startColor = painter.startColor;
			endColor = painter.endColor;
			blend = painter.blend; // always immutable or null
		}
	}

	/// <summary>
	/// Returns gradient brush for specified rectangle.
	/// </summary>
	/// <param name="rectangle">Rectangle to create gradient for.</param>
	/// <returns>Linear gradient brush.</returns>
	public override Brush CreateBrush(Rectangle rectangle)
	{
		// A zero width or height returns null instead of a brush, so callers must handle a null
		// brush.
		if (rectangle.Width == 0 || rectangle.Height == 0)
			return null;
		LinearGradientBrush lgb =
			new LinearGradientBrush(rectangle, startColor, endColor, Angle);
		// The caller owns the returned brush and must dispose it.
		lgb.GammaCorrection = this.GammaCorrection;
		if (blend != null)
			lgb.Blend = blend;
		return lgb;
	}

	/// <summary>
	/// The angle is truncated to int, so 10.2 and 10.7 share a hash. That is still consistent with
	/// Equals, which compares the exact floats. Colors are hashed by ARGB to match Equals; the blend
	/// is left out because Equals compares its content.
	/// </summary>
	public override int GetHashCode()
	{
		return ((int)this.Angle) ^
			(this.GammaCorrection ? 1 : 0) ^
			this.startColor.ToArgb() ^
			this.endColor.ToArgb();
	}

	public override bool Equals(object obj)
	{
		LinearGradientSettings painter = obj as LinearGradientSettings;
		// Colors are compared by ARGB value, so a named color and the same unnamed ARGB value
		// count as equal.
		return painter != null
			&& this.GammaCorrection == painter.GammaCorrection
			&& this.Angle == painter.Angle
			&& this.startColor.ToArgb() == painter.startColor.ToArgb()
			&& this.endColor.ToArgb() == painter.endColor.ToArgb()
			&& GradientConverter.BlendsEqual(this.blend, painter.blend);
	}

	#endregion

	#endregion

	#region Properties

	#region Public

	/// <summary>
	/// Gets or sets start gradient color.
	/// </summary>
	public Color StartColor
	{
		get
		{
			return startColor;
		}
		set
		{
			startColor = value;
		}
	}

	/// <summary>
	/// Gets or sets end gradient color
	/// </summary>
	public Color EndColor
	{
		get
		{
			return endColor;
		}
		set
		{
			endColor = value;
		}
	}

	/// <summary>
	/// Gets or sets the color blend.
	/// </summary>
	public Blend Blend
	{
		get
		{
			return blend;
		}
		set
		{
			blend = value;
		}
	}

	#endregion

	#endregion
}

#endregion

#region InterpolatedLinearGradientSettings

/// <summary>
/// Represents the InterpolatedLinearGradientSettings class.
/// </summary>
internal class InterpolatedLinearGradientSettings : BrushSettingsBase
{
	#region Fields

	private ColorBlend colors;

	#endregion

	#region Methods

	#region Protected

	/// <summary>
	/// Writes the base lines, then one line for the whole color blend.
	/// </summary>
	protected override void WriteTo(SettingsTextBuffer writer)
	{
		base.WriteTo(writer);
		writer.Add(GradientConverter.ColorBlendToString(colors));
	}

	protected override bool ReadFrom(SettingsTextBuffer reader)
	{
		if (!base.ReadFrom(reader))
			return false;

		if (!reader.ReadLine() || !GradientConverter.TryParseColorBlend(reader.CurrentLine, out colors))
			return false;

		return true;
	}

	#endregion

	#region Public

	public override void CopyFrom(ThemeBrush source)
	{
		base.CopyFrom(source);
		InterpolatedLinearGradientSettings painter = source as InterpolatedLinearGradientSettings;
		if (painter != null)
			colors = painter.colors; // always immutable
	}

	/// <summary>
	/// Returns gradient brush for specified rectangle.
	/// </summary>
	/// <param name="rectangle">Rectangle to create gradient for.</param>
	/// <returns>Linear gradient brush.</returns>
	public override Brush CreateBrush(Rectangle rectangle)
	{
		// A zero-size rectangle yields a null brush.
		if (rectangle.Width == 0 || rectangle.Height == 0)
			return null;
		// White and Black are only placeholders. Setting InterpolationColors replaces them with
		// the blend's colors.
		LinearGradientBrush lgb =
			new LinearGradientBrush(rectangle, Color.White, Color.Black, Angle);
		lgb.GammaCorrection = this.GammaCorrection;
		// The blend goes to GDI+ as it is. Its positions should start at 0 and end at 1.
		lgb.InterpolationColors = colors;
		return lgb;
	}

	public override int GetHashCode()
	{
		// The color blend is left out because Equals compares its content.
		return (this.GammaCorrection ? 1 : 0) ^
			(int)this.Angle;
	}

	public override bool Equals(object obj)
	{
		InterpolatedLinearGradientSettings painter = obj as InterpolatedLinearGradientSettings;
		return painter != null
			&& this.GammaCorrection == painter.GammaCorrection
			&& this.Angle == painter.Angle
			&& GradientConverter.ColorBlendsEqual(this.colors, painter.colors);
	}

	#endregion

	#endregion

	#region Properties

	#region Public

	/// <summary>
	/// Gets or sets color blend.
	/// </summary>
	public ColorBlend Colors
	{
		get
		{
			return colors;
		}
		set
		{
			colors = value;
		}
	}

	#endregion

	#endregion
}

#endregion

#region PathGradientSettingsBase

/// <summary>
/// Represents the PathGradientSettingsBase class.
/// </summary>
internal abstract class PathGradientSettingsBase : ThemeBrush
{
	#region Fields

	private static readonly Point defGradientCenter = new Point(50, 50);

	private Point gradientCenter = defGradientCenter;

	#endregion

	#region Methods

	#region Protected

	/// <summary>
	/// Builds an ellipse brush over a rectangle grown by a quarter of its size on each side. For
	/// 100x40 at (0,0), Inflate(25,10) gives 150x60 at (-25,-10), so the ellipse reaches the
	/// corners of the original rectangle.
	/// </summary>
	protected PathGradientBrush CreatePathBrush(Rectangle rectangle)
	{
		PathGradientBrush brush;
		// The brush keeps its own copy of the path geometry, so the path can be disposed once the
		// brush exists.
		using (GraphicsPath path = new GraphicsPath())
		{
			rectangle.Inflate(rectangle.Width / 4, rectangle.Height / 4);
			path.AddEllipse(rectangle);
			brush = new PathGradientBrush(path);
		}
		// Center is in percent of the inflated rectangle. The default (50,50) on 150x60 at
		// (-25,-10) gives the point (50,20).
		brush.CenterPoint =
			new Point(
				rectangle.Left + (int)(gradientCenter.X * rectangle.Width / 100f),
				rectangle.Top + (int)(gradientCenter.Y * rectangle.Height / 100f));
		return brush;
	}

	/// <summary>
	/// When overridden in a derived class, writes all of the ThemeBrush-derived type's members to the SettingsTextBuffer instance.
	/// </summary>
	/// <remarks>
	/// This method is required to support custom serialization. All descendant classes should override this method to add own members.
	/// Base class immplementation must be called before other members are written.
	/// </remarks>
	/// <param name="writer">SettingsTextBuffer instance to write members to.</param>
	protected override void WriteTo(SettingsTextBuffer writer)
	{
		// Writes a single line. PointToString writes "50" when X equals Y and "30,70" otherwise.
		writer.Add(GradientConverter.PointToString(gradientCenter));
	}

	/// <summary>
	/// When overridden in a derived class, reads all of the ThemeBrush-derived type's members from the SettingsTextBuffer instance.
	/// </summary>
	/// <remarks>
	/// This method is required to support custom serialization. All descendant classes should override this method to read own members.
	/// Base class immplementation must be called before other members are read.
	/// </remarks>
	/// <param name="reader">SettingsTextBuffer instance to read members from.</param>
	/// <returns>true if all members were successfully read.</returns>
	protected override bool ReadFrom(SettingsTextBuffer reader)
	{
		// An empty line fails here, unlike the blend lines, where an empty line means null.
		if (!reader.ReadLine() || !GradientConverter.TryParsePoint(reader.CurrentLine, out gradientCenter))
			return false;

		return true;
	}

	#endregion

	#region Public

	/// <summary>
	/// Copies all of the ThemeBrush-derived type's members from the source instance to the current instance.
	/// </summary>
	/// <remarks>
	/// Derived types should always call the base class immplementation before copying own members.
	/// </remarks>
	/// <param name="source">ThemeBrush instance to copy members from.</param>
	public override void CopyFrom(ThemeBrush source)
	{
		PathGradientSettingsBase painter = source as PathGradientSettingsBase;
		if (painter != null)
			gradientCenter = painter.gradientCenter;
	}

	/// <summary>
	/// Determines whether the created brush depends on the filled rectangle.
	/// </summary>
	/// <returns>Always true.</returns>
	public override bool IsGradient()
	{
		return true;
	}

	#endregion

	#endregion

	#region Properties

	#region Public

	/// <summary>
	/// Gets or sets gradient relative center point. [0..100][0..100]
	/// </summary>
	public Point Center
	{
		get
		{
			return gradientCenter;
		}
		set
		{
			gradientCenter = value;
		}
	}

	#endregion

	#endregion
}

#endregion

#region RadialGradientSettings

/// <summary>
/// Represents the RadialGradientSettings class.
/// </summary>
internal class RadialGradientSettings : PathGradientSettingsBase
{
	#region Fields

	private static readonly Color defStartColor = Color.Transparent;
	private static readonly Color defEndColor = Color.Transparent;

	private Color startColor = defStartColor;
	private Color endColor = defEndColor;
	private Blend blend;

	#endregion

	#region Methods

	#region Protected

	/// <summary>
	/// Line order is center, start color, surround color, blend. ReadFrom must mirror this order.
	/// </summary>
	protected override void WriteTo(SettingsTextBuffer writer)
	{
		base.WriteTo(writer);
		writer.Add(GradientConverter.ColorToString(startColor));
		writer.Add(GradientConverter.ColorToString(endColor));
		writer.Add(GradientConverter.BlendToString(blend));
	}

	protected override bool ReadFrom(SettingsTextBuffer reader)
	{
		if (!base.ReadFrom(reader))
			return false;

		if (!reader.ReadLine() || !GradientConverter.TryParseColor(reader.CurrentLine, out startColor))
			return false;

		if (!reader.ReadLine() || !GradientConverter.TryParseColor(reader.CurrentLine, out endColor))
			return false;

		if (!reader.ReadLine() || !GradientConverter.TryParseBlend(reader.CurrentLine, out blend))
			return false;

		return true;
	}

	#endregion

	#region Public

	/// <summary>
	/// base.CopyFrom copies the center first, and the colors and blend are copied only if the
	/// source is the same type.
	/// </summary>
	public override void CopyFrom(ThemeBrush source)
	{
		base.CopyFrom(source);
		RadialGradientSettings painter = source as RadialGradientSettings;
		if (painter != null)
		{
			startColor = painter.startColor;
			endColor = painter.endColor;
			blend = painter.blend; // always immutable or null
		}
	}

	/// <summary>
	/// Returns gradient brush for specified rectangle.
	/// </summary>
	/// <param name="rectangle">Rectangle to create gradient for.</param>
	/// <returns>Path gradient brush.</returns>
	public override Brush CreateBrush(Rectangle rectangle)
	{
		// A zero-size rectangle returns null before any GDI+ path is built.
		if (rectangle.Width == 0 || rectangle.Height == 0)
			return null;
		PathGradientBrush pgb = CreatePathBrush(rectangle);
		pgb.CenterColor = this.startColor;
		// A single surround color applies to every point of the ellipse.
		pgb.SurroundColors = new Color[] { this.endColor };
		if (blend != null)
			pgb.Blend = blend;
		return pgb;
	}

	/// <summary>
	/// Equality uses the center, the ARGB colors and the blend. There is no angle or gamma on path
	/// gradients.
	/// </summary>
	public override bool Equals(object obj)
	{
		RadialGradientSettings painter = obj as RadialGradientSettings;
		return painter != null
			&& base.Center == painter.Center
			&& this.startColor.ToArgb() == painter.startColor.ToArgb()
			&& this.endColor.ToArgb() == painter.endColor.ToArgb()
			&& GradientConverter.BlendsEqual(this.blend, painter.blend);
	}

	/// <summary>
	/// Uses the center coordinates and the ARGB colors; the blend is left out because Equals
	/// compares its content.
	/// </summary>
	public override int GetHashCode()
	{
		return this.Center.X ^
			this.Center.Y ^
			this.startColor.ToArgb() ^
			this.endColor.ToArgb();
	}

	#endregion

	#endregion

	#region Properties

	#region Public

	/// <summary>
	/// Gets ot sets start gradient color.
	/// </summary>
	public Color StartColor
	{
		get
		{
			return startColor;
		}
		set
		{
			startColor = value;
		}
	}

	/// <summary>
	/// Gets or sets surround gradient color.
	/// </summary>
	public Color SurroundColor
	{
		get
		{
			return endColor;
		}
		set
		{
			endColor = value;
		}
	}

	/// <summary>
	/// Gets or sets the color blend.
	/// </summary>
	public Blend Blend
	{
		get
		{
			return blend;
		}
		set
		{
			blend = value;
		}
	}

	#endregion

	#endregion
}

#endregion

#region InterpolatedRadialGradientSettings

/// <summary>
/// Represents the InterpolatedRadialGradientSettings class.
/// </summary>
internal class InterpolatedRadialGradientSettings : PathGradientSettingsBase
{
	#region Fields

	private ColorBlend colors;

	#endregion

	#region Methods

	#region Protected

	protected override void WriteTo(SettingsTextBuffer writer)
	{
		base.WriteTo(writer);
		writer.Add(GradientConverter.ColorBlendToString(colors));
	}

	/// <summary>
	/// The center line comes first, then the color blend line.
	/// </summary>
	protected override bool ReadFrom(SettingsTextBuffer reader)
	{
		if (!base.ReadFrom(reader))
			return false;

		if (!reader.ReadLine() || !GradientConverter.TryParseColorBlend(reader.CurrentLine, out colors))
			return false;

		return true;
	}

	#endregion

	#region Public

	public override void CopyFrom(ThemeBrush source)
	{
		base.CopyFrom(source);
		InterpolatedRadialGradientSettings painter = source as InterpolatedRadialGradientSettings;
		if (painter != null)
			colors = painter.colors; // always immutable
	}

	/// <summary>
	/// Returns gradient brush for specified rectangle.
	/// </summary>
	/// <param name="rectangle">Rectangle to create gradient for.</param>
	/// <returns>Path gradient brush.</returns>
	public override Brush CreateBrush(Rectangle rectangle)
	{
		// A zero-size rectangle returns null.
		if (rectangle.Width == 0 || rectangle.Height == 0)
			return null;
		PathGradientBrush pgb = CreatePathBrush(rectangle);
		// Only the color blend drives the colors here. No separate center color or surround color
		// is set.
		pgb.InterpolationColors = this.colors;
		return pgb;
	}

	/// <summary>
	/// Two instances are equal when both the center and the blended colors match.
	/// </summary>
	public override bool Equals(object obj)
	{
		InterpolatedRadialGradientSettings painter = obj as InterpolatedRadialGradientSettings;
		return painter != null
			&& base.Center == painter.Center
			&& GradientConverter.ColorBlendsEqual(this.colors, painter.colors);
	}

	public override int GetHashCode()
	{
		// The color blend is left out because Equals compares its content.
		return this.Center.X ^
			this.Center.Y;
	}

	#endregion

	#endregion

	#region Properties

	#region Public

	/// <summary>
	/// Gets or sets color blend.
	/// </summary>
	public ColorBlend Colors
	{
		get
		{
			return colors;
		}
		set
		{
			colors = value;
		}
	}

	#endregion

	#endregion
}

#endregion
