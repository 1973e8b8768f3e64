using System;
using System.Drawing.Drawing2D;
using C1.Win.C1Themes.Shared;
using System.Drawing;

/// <summary>
/// Reads brush settings from a theme and caches the brush created from them.
/// </summary>
internal class BrushCache : IDisposable
{
	#region Constants

	const string BACKCOLOR = "BackColor";
	const string GRADIENTMODE = "GradientMode";
	const string BACKCOLOR2 = "BackColor2";
	const string BLEND = "Blend";
	const string INTERPOLATIONCOLORS = "InterpolationColors";
	const string GRADIENTCENTER = "GradientCenter";
	const string GAMMACORRECTION = "GammaCorrection";
	const string BACKIMAGE = "BackImage";
	const string BACKIMAGEALIGNMENT = "BackImageAlignment";
	const string BACKIMAGESCALING = "BackImageScaling";

	#endregion //Constants

	#region Fields

	/// <summary>
	/// Holds the brush settings. A null value means there is no brush.
	/// </summary>
	private ThemeBrush painter;
	private Rectangle rect;
	private Brush brush;
	private bool validBrush;
	/// <summary>
	/// Set when the brush came from ForeignBrush. Cleanup never disposes such a brush.
	/// </summary>
	private bool foreign;

	#endregion //Fields

	#region Methods

	/// <summary>
	/// The finalizer releases the brush if Dispose was never called.
	/// </summary>
	~BrushCache()
	{
		this.Cleanup(); 
	}

	private void Cleanup()
	{
		if (this.brush != null)
		{
			if (!this.foreign)
				this.brush.Dispose();
			else
				this.foreign = false;
			this.brush = null;
		}
	}

	/// <summary>
	/// Call this method when the Brush is no longer needed to release resources.
	/// </summary>
	public void Dispose()
	{
		Cleanup();
	}

	/// <summary>
	/// Returns the brush for the given rectangle, or null if there are no settings.
	/// </summary>
	/// <param name="rectangle"></param>
	/// <returns></returns> 
	public Brush GetBrush(Rectangle rectangle)
	{
		// A cached brush is reused unless it is a gradient and the rectangle has changed, because
		// a gradient is built for one specific rectangle.
		if (this.validBrush)
			if (this.painter == null || !this.painter.IsGradient() || this.rect == rectangle)
				return this.brush; // brush is valid
		this.Cleanup();
		if (this.painter == null)
			this.brush = null;
		else
			this.brush = painter.CreateBrush(rectangle);
		this.rect = rectangle;
		this.validBrush = true;
		return this.brush;
	}

	/// <summary>
	/// Returns the brush for the given rectangle, or null if there are no settings.
	/// </summary>
	/// <param name="x"></param>
	/// <param name="y"></param>
	/// <param name="width"></param>
	/// <param name="height"></param>
	/// <returns></returns>
	public Brush GetBrush(int x, int y, int width, int height)
	{
		return GetBrush(new Rectangle(x, y, width, height));
	}

	#endregion

	#region Properties

	/// <summary>
	/// Gets or sets the brush settings.
	/// </summary>
	public ThemeBrush Settings
	{
		get
		{
			return this.painter;
		}
		set
		{
			// The cache is dropped only when the new settings differ by value, so assigning equal
			// settings keeps the cached brush.
			if (!ThemeBrush.AreEqual(this.painter, value))
			{
				this.Cleanup();
				this.painter = value;
				// Null settings count as already valid, so GetBrush then returns the null brush
				// without doing any work.
				this.validBrush = this.painter == null;
				this.foreign = false;
			}
		}
	}

	/// <summary>
	/// Gets or sets foreign brush. Setting a value resets Settings to null.
	/// The foreign brush is not disposed by this object.
	/// </summary>
	/// <exception cref="ArgumentNullException">Throws when value specified is null.</exception>
	public Brush ForeignBrush
	{
		get
		{
			if (this.foreign)
				return this.brush;
			return null;
		}
		set
		{
			if (value == null)
				throw new ArgumentNullException("Foreign brush cannot be null");
			else
			{
				// Clearing Settings first releases any owned brush before the foreign one is
				// stored.
				this.Settings = null;
				this.brush = value;
				this.foreign = true;
				this.validBrush = true;
			}
		}
	}
	#endregion //Properties

	#region Static Methods

	/// <summary>
	/// Solid fallback: BackColor is used if present. Otherwise the first interpolation color is
	/// used. Null is returned when neither exists.
	/// </summary>
	private static ThemeBrush GetElementPainter1(ThemeReader style, string ns)
	{
		if (style.HasValue(ns + BACKCOLOR))
		{
			return new ThemeSolidBrush()
			{
				Color = style.GetColor(ns + BACKCOLOR)
			};
		}
		else if (style.HasValue(ns + INTERPOLATIONCOLORS))
		{
			ColorBlend blend = style.GetColorBlend(ns + INTERPOLATIONCOLORS);
			if (blend != null && blend.Colors.Length > 0)
			{
				return new ThemeSolidBrush() 
				{ 
					Color = blend.Colors[0] 
				};
			}
			else
				return null;
		}
		else
			return null;
	}

	/// <summary>
	/// Reads brush settings in the older path-based key layout, where every key is the namespace
	/// plus a backslash plus a name.
	/// </summary>
	private static ThemeBrush GetElementPainter(ThemeReader style, string ns)
	{
		if (!ns.EndsWith(@"\"))
			ns += @"\";
		if (!style.IsHidden(ns + GRADIENTMODE))
		{
			GradientMode mode = style.GetEnum<GradientMode>(ns + GRADIENTMODE, GradientMode.None);
			if (mode == GradientMode.None)
				return GetElementPainter1(style, ns);
			ColorBlend cb = style.GetColorBlend(ns + INTERPOLATIONCOLORS, null);
			if (mode == GradientMode.Radial)
			{
				Color start, end;
				// Interpolation colors take precedence over BackColor and BackColor2 unless that
				// key is hidden.
				if (cb != null && !style.IsHidden(ns + INTERPOLATIONCOLORS))
				{
					// we ignore Blend and gammacorrection params for Radial gradients with INTERPOLATIONCOLORS specified obviously
					Point gradientCenter = style.GetPoint(ns + GRADIENTCENTER, new Point(50, 50));
					return new InterpolatedRadialGradientSettings()
					{
						Colors = cb,
						Center = gradientCenter
					};
				}
				if (style.HasValue(ns + BACKCOLOR) && style.HasValue(ns + BACKCOLOR2))
				{
					start = style.GetColor(ns + BACKCOLOR);
					end = style.GetColor(ns + BACKCOLOR2);
				}
				else
				{
					// Without both back colors, the endpoints come from the first and last
					// interpolation colors.
					if (cb == null)
						return null;
					start = cb.Colors[0];
					end = cb.Colors[cb.Colors.Length - 1];
				}
				Blend blend = style.GetBlend(ns + BLEND, null);
				Point grCenter = style.GetPoint(ns + GRADIENTCENTER, new Point(50, 50));
				return new RadialGradientSettings()
				{
					StartColor = start,
					SurroundColor = end,
					Blend = blend,
					Center = grCenter
				};
			}
			// else - linear
			float angle;
			bool gammaCorrection;
			if (cb != null && !style.IsHidden(ns + INTERPOLATIONCOLORS))
			{
				angle = GradientConverter.GradientModeToAngle(mode);
				gammaCorrection = style.GetBool(ns + GAMMACORRECTION, true);
				return new InterpolatedLinearGradientSettings()
				{
					Colors = cb,
					Angle = angle,
					GammaCorrection = gammaCorrection
				};
			}
			Color startC, endC;
			if (style.HasValue(ns + BACKCOLOR) && style.HasValue(ns + BACKCOLOR2))
			{
				startC = style.GetColor(ns + BACKCOLOR);
				endC = style.GetColor(ns + BACKCOLOR2);
			}
			else
			{
				if (cb == null)
					return null;
				startC = cb.Colors[0];
				endC = cb.Colors[cb.Colors.Length - 1];
			}
			Blend b = style.GetBlend(ns + BLEND, null);
			angle = GradientConverter.GradientModeToAngle(mode);
			gammaCorrection = style.GetBool(ns + GAMMACORRECTION, true);
			return new LinearGradientSettings()
			{
				StartColor = startC,
				EndColor = endC,
				Blend = b,
				Angle = angle,
				GammaCorrection = gammaCorrection
			};
		}
		else
			return GetElementPainter1(style, ns);
	}

	/// <summary>
	/// Newer formats store the whole brush under one key, so the trailing backslash is removed.
	/// </summary>
	private static ThemeBrush GetElementPainter1101(ThemeReader style, string ns)
	{
		if (ns.EndsWith(@"\"))
			ns = ns.Substring(0, ns.Length - 1);
		return style.GetBrush(ns, null);
	}

	/// <summary>
	/// Gets the brush settings using the specified theme reader and resource key/name.
	/// </summary>
	/// <param name="style">The theme reader.</param>
	/// <param name="ns">Namespace - a resource key or name.</param>
	/// <returns>
	/// Brush settings specified in the theme for element specified by given namespace.
	/// </returns>
	public static ThemeBrush ReadSettings(ThemeReader style, string ns)
	{           
		// Themes older than format version 1.1 use the per-property layout.
		if (style.FormatVersion < FormatVersions.ParsedVersion11)
			return GetElementPainter(style, ns);
		else
			return GetElementPainter1101(style, ns);
	}

	/// <summary>
	/// Gets the brush settings using the specified theme reader, resource key/name and default value.
	/// </summary>
	/// <param name="style">The theme reader.</param>
	/// <param name="ns">Namespace - a resource key or name.</param>
	/// <param name="def">Default brush settings used if brush settings not specified in the theme.</param>
	/// <returns>
	/// Brush settings specified in the theme for element specified by given namespace or default settings if namespace is not specified in the theme.
	/// </returns>
	public static ThemeBrush ReadSettingsOrDefault(ThemeReader style, string ns, ThemeBrush def)
	{
		ThemeBrush painter = ReadSettings(style, ns);
		if (painter == null)
			return def;
		else
			return painter;
	}

	/// <summary>
	/// Gets the brush settings using the specified theme reader, resource key/name and default value.
	/// If settings specified in the theme are not a ThemeSolidBrush, then these settings are returned.
	/// If settings are a ThemeSolidBrush and its color is Transparent or Empty, then returns the default settings.
	/// </summary>
	/// <param name="style">The theme reader.</param>
	/// <param name="ns">Namespace - a resource key or name.</param>
	/// <param name="def">Default brush settings used if settings not specified in the theme or are an empty ThemeSolidBrush.</param>
	/// <returns></returns>
	public static ThemeBrush ReadOpaqueSettingsOrDefault(ThemeReader style, string ns, ThemeBrush def)
	{
		ThemeBrush painter = ReadSettings(style, ns);
		if (painter == null)
			return def;
		ThemeSolidBrush scep = painter as ThemeSolidBrush;
		if (scep == null)
			return painter;
		// Transparent and Empty both count as "no fill", so the default settings are used.
		if (scep.Color == Color.Transparent || scep.Color == Color.Empty)
			return def;
		return painter;
	}

	#endregion
}
