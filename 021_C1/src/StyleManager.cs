using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using C1.Util.Styles;
using C1.Util.Styles.Borders;

#region Style classes
/// <summary>
/// The StyleManager class keeps a collection of named styles that can be used
/// to customize the appearance of the application.
/// </summary>
internal class StyleManager
{
	#region fields
	protected internal Style2 RootStyle;				// base style
	protected internal Hashtable NamedStyles;			// collection of named styles
	protected internal SizeF DefaultSize;
	protected internal static StringFormat TextFormat = new StringFormat();
	/// <summary>
	/// Shared by every StyleManager instance, so ConfigureStringFormat overwrites it on each call;
	/// callers must use it right after configuring and before another measure or draw call
	/// reconfigures it.
	/// </summary>
	int _baseCount;								// used to generate unique style names
	#endregion

	#region object model
	/// <summary>
	/// Initializes a new instance of the <see cref="StyleManager"/> class.
	/// </summary>
	public StyleManager()
	{
		NamedStyles = new Hashtable();
		// The root style is not added to NamedStyles, so ClearStyles and RemoveStyle never reach
		// it.
		RootStyle = new Style2(this, "Base", (Style2)null);
		ApplyDefaults(); // Create the base style with built-in attributes
	}

	/// <summary>
	/// Creates attributes that are part of the Base style.
	/// </summary>
	public virtual void ApplyDefaults()
	{
		// ForeColor and BackColor are stored as brushes, and the drawing code casts them to
		// SolidBrush. Transparent colours count as unset in _getBgColor.
		RootStyle.Attributes.Add(StyleAttributesEnum.BackColor.ToString(), SystemBrushes.Window);
		RootStyle.Attributes.Add(StyleAttributesEnum.ForeColor.ToString(), SystemBrushes.WindowText);
		RootStyle.Attributes.Add(StyleAttributesEnum.Opaque.ToString(), true);
		RootStyle.Attributes.Add(StyleAttributesEnum.Font.ToString(), Control.DefaultFont);
		RootStyle.Attributes.Add(StyleAttributesEnum.Trimming.ToString(), StringTrimming.Character);
		RootStyle.Attributes.Add(StyleAttributesEnum.Wrap.ToString(), true);
		RootStyle.Attributes.Add(StyleAttributesEnum.VerticalText.ToString(), false);
		RootStyle.Attributes.Add(StyleAttributesEnum.Margins.ToString(), new Margins(0, 0, 0, 0));
		RootStyle.Attributes.Add(StyleAttributesEnum.Padding.ToString(), new Margins(0, 0, 0, 0));
		RootStyle.Attributes.Add(StyleAttributesEnum.Border.ToString(), new Border2());
		RootStyle.Attributes.Add(StyleAttributesEnum.AlignHorz.ToString(), AlignHorzEnum.General);
		RootStyle.Attributes.Add(StyleAttributesEnum.AlignVert.ToString(), AlignVertEnum.Top);
		RootStyle.Attributes.Add(StyleAttributesEnum.AlignImage.ToString(), AlignImageEnum.Left);
		RootStyle.Attributes.Add(StyleAttributesEnum.Spacing.ToString(), 2);
		RootStyle.Attributes.Add(StyleAttributesEnum.Rotation.ToString(), RotationEnum.Rotate0);
		RootStyle.Attributes.Add(StyleAttributesEnum.BackColor2.ToString(), Color.Empty);
		RootStyle.Attributes.Add(StyleAttributesEnum.GradientStyle.ToString(), C1.Win.C1Themes.Shared.C1MapGradientStyle.None);
		RootStyle.Attributes.Add(StyleAttributesEnum.HatchStyle.ToString(), HatchStyleEnum.None);
	}

	internal int Divide(int a, int b)
	{
		return a / b;
	}

	internal int Half(int a)
	{
		return Divide(a, 2);
	}

	internal int TruncateSingle(float a)
	{
		return (int)a;
	}

	internal int TruncateDouble(double a)
	{
		return (int)a;
	}

	/// <summary>
	/// Adds an attribute value to the Base style.
	/// </summary>
	/// <param name="name">The attribute name.</param>
	/// <param name="value">The attribute value.</param>
	protected virtual void AddStyleValue(string name, object value)
	{
		RootStyle.Attributes.Add(name, value);
	}

	#region Events
	/// <summary>
	/// Occurs when any style change occurs in the collection of styles.
	/// </summary>
	public event StyleChangedHandler StyleChanged2;

	/// <summary>
	/// Raises the <see cref="E:StyleChanged2"/> event.
	/// </summary>
	/// <param name="e">The <see cref="DataEventArgs"/> instance containing the event data.</param>
	public virtual void OnStyleChanged(DataEventArgs e)
	{
		if (StyleChanged2 != null)
		{
			StyleChanged2(this, e);
		}
	}

	/// <summary>
	/// Raises the <see cref="E:StyleChanged2"/> event with the specified message.
	/// </summary>
	/// <param name="message">The message to pass to the event handler.</param>
	public virtual void NotifyStyleChanged(string message)
	{
		DataEventArgs e = new DataEventArgs(message);
		this.OnStyleChanged(e);
	}

	#endregion

	#region named styles
	/// <summary>
	/// Adds a new named style.
	/// </summary>
	/// <param name="style">A String that identifies the style; when null a unique name is generated.</param>
	/// <param name="parent">The parent style.</param>
	/// <returns>A Style2 with the specified name.</returns>
	public Style2 CreateStyle(string style, Style2 parent)
	{
		// An explicit name resets the generation counter, so the next generated name searches
		// again from "Style1" and can reuse a gap.
		if (style == null)
			style = GenerateStyleName();
		else
			_clearBaseCount();

		Style2 result = new Style2(this, style, parent);
		// Hashtable.Add throws ArgumentException if the name already exists.
		NamedStyles.Add(style, result);
		return result;
	}

	/// <summary>
	/// Adds a new named style.
	/// </summary>
	/// <param name="style">A String that identifies the style.</param>
	/// <param name="parent">A String that contains a reference to the parent style.</param>
	/// <returns>A Style2 with the specified name.</returns>
	public Style2 CreateStyle(string style, string parent)
	{
		return this.CreateStyle(style, this.GetStyle(parent));
	}
	/// <summary>
	/// Adds a new named style.
	/// </summary>
	/// <param name="style">A String that identifies the style.</param>
	/// <returns>A Style2 with the specified name.</returns>
	public Style2 CreateStyle(string style)
	{
		return this.CreateStyle(style, (Style2)null);
	}
	/// <summary>
	/// Adds a new named style.
	/// </summary>
	/// <returns>A Style2 with a generated name.</returns>
	public Style2 CreateStyle()
	{
		return this.CreateStyle((string)null, (Style2)null);
	}

	/// <summary>
	/// Removes a style from the collection.
	/// </summary>
	/// <param name="style">A String value that specifies a named style.</param>
	public void RemoveStyle(string style)
	{
		this.RemoveStyle(this.GetStyle(style));
	}
	/// <summary>
	/// Removes a style from the collection.
	/// </summary>
	/// <param name="style">A Style2 object.</param>
	public void RemoveStyle(Style2 style)
	{
		// Children of the removed style are moved to its parent so inheritance chains stay linked.
		Style2 parent = style.GetParent();
		foreach (Style2 s in this.GetStyleValues())
		{
			if (ReferenceEquals(s.GetParent(), style))
				s.Reparent(parent);
		}
		string name = style.GetName();
		NamedStyles.Remove(name);
		this._clearBaseCount();
		NotifyStyleChanged("removed " + name);
	}
	/// <summary>
	/// Removes all styles from the collection.
	/// </summary>
	public void ClearStyles()
	{
		NamedStyles.Clear();
		this._clearBaseCount();
		NotifyStyleChanged("clear all styles");
	}
	/// <summary>
	/// Gets the number of styles in the collection.
	/// </summary>
	public int GetStyleCount()
	{
		return NamedStyles.Count;
	}
	/// <summary>
	/// Retrieves the Base style.
	/// </summary>
	public Style2 GetRootStyle()
	{
		return RootStyle;
	}

	/// <summary>
	/// Gets the <see cref="Style2"/> with the specified name.
	/// </summary>
	public Style2 GetStyle(string name)
	{
		// Throws for an unknown name instead of returning null, so the CreateStyle and RemoveStyle
		// overloads that take strings fail early.
		if ((Style2)NamedStyles[name] == null)
			throw new ArgumentException(Localizer.GetString("Style") + " '" + name + "' " + Localizer.GetString("not defined"));
		return (Style2)NamedStyles[name];
	}
	/// <summary>
	/// Determines if a style with the specified name exists.
	/// </summary>
	/// <param name="nameOrIndex">The name.</param>
	/// <returns>True if the style exists.</returns>
	public bool ContainsStyle(string nameOrIndex)
	{
		return NamedStyles.Contains(nameOrIndex);
	}
	/// <summary>
	/// Gets a collection that contains all of the named styles.
	/// </summary>
	public ICollection GetStyleValues()
	{
		return NamedStyles.Values;
	}


	#endregion
	#region rendering

	/// <summary>
	/// Calculates the rectangle describing the contents area of a style (applies padding, border etc...)
	/// </summary>
	/// <param name="style">Style to use when calculating rendering rectangle.</param>
	/// <param name="rect">Original rectangle.</param>
	/// <returns>New rectangle describing the contents area of a style.</returns>
	public virtual Rectangle GetInnerRectangle(Style2 style, Rectangle rect)
	{
		Margins margins = (Margins)style.GetAttribute(StyleAttributesEnum.Margins);
		rect = DeflateByMargins(rect, margins);

		Border2 border = (Border2)style.GetAttribute(StyleAttributesEnum.Border);
		if (border.LineStyle != BorderStyleEnum.None)
		{
			rect = border.GetInnerRectangle(rect);
		}

		margins = (Margins)style.GetAttribute(StyleAttributesEnum.Padding);
		rect = DeflateByMargins(rect, margins);
		return rect;
	}

	/// <summary>
	/// Takes the start colour from the BackColor brush, so BackColor must hold a SolidBrush. The
	/// rectangle is shifted by -1 and then inflated by 1, which grows it by one pixel on the left
	/// and top and two on the right and bottom. With rectangle (10,10,100,50) the brush covers
	/// (9,9,102,52), so the gradient reaches the last row and column.
	/// </summary>
	Brush _getGradientBrush(Style2 s, Rectangle rct, C1.Win.C1Themes.Shared.C1MapGradientStyle gdst)
	{
		Color fgc = ((SolidBrush)s.GetAttribute(StyleAttributesEnum.BackColor)).Color;
		Color bgc = (Color)s.GetAttribute(StyleAttributesEnum.BackColor2);
		rct.Offset(-1, -1);
		rct.Inflate(1, 1);
		return CreateGradientBrush(fgc, bgc, rct, gdst);
	}
	/// <summary>
	/// Returns null when there is no hatch or BackColor2 is empty, and the caller then falls back
	/// to a solid BackColor fill. BackColor2 draws the hatch lines and BackColor fills the gaps.
	/// </summary>
	Brush _getHatchBrush(Style2 s, HatchStyleEnum hsty)
	{
		Color fgc = ((SolidBrush)s.GetAttribute(StyleAttributesEnum.BackColor)).Color;
		Color bgc = (Color)s.GetAttribute(StyleAttributesEnum.BackColor2);

		if (hsty == HatchStyleEnum.None || bgc.IsEmpty)
		{
			return null;
		}
		else
		{
			return new HatchBrush((HatchStyle)hsty, bgc, fgc);
		}
	}
	// This is a helper function which makes a gradient Brush.
	// Note that Brush objects are native objects that need to be disposed, so the
	// caller should always wrap this function call in a "using" statement.

	/// <summary>
	/// Makes the gradient brush.
	/// </summary>
	/// <param name="startColor">Color of the start.</param>
	/// <param name="endColor">Color of the end.</param>
	/// <param name="rect">The rectangle delimiting the gradient.</param>
	/// <param name="gradStyle">The kind of gradient to create.</param>
	/// <returns>The brush, or null when no gradient can be made.</returns>
	public static Brush CreateGradientBrush(Color startColor, Color endColor, Rectangle rect, C1.Win.C1Themes.Shared.C1MapGradientStyle gradStyle)
	{
		Point start = Point.Empty;
		Point end = Point.Empty;
		if (startColor.IsEmpty || endColor.IsEmpty)
			return null;
		if (rect.Width <= 1 || rect.Height <= 1)
			return null;
		switch (gradStyle)
		{
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.Horizontal:
				start.X = rect.Left;
				start.Y = rect.Top;
				end.X = rect.Right;
				end.Y = rect.Top;
				break;
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.Vertical:
				start.X = rect.Left;
				start.Y = rect.Top;
				end.X = rect.Left;
				end.Y = rect.Bottom;
				break;
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.Diagonal:
				start.X = rect.Left;
				start.Y = rect.Bottom;
				end.X = rect.Right;
				end.Y = rect.Top;
				break;
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.DiagonalBack:
				start.X = rect.Left;
				start.Y = rect.Top;
				end.X = rect.Right;
				end.Y = rect.Bottom;
				break;
			// The ellipse is scaled so it passes through the rectangle's corners and keeps its
			// aspect ratio. With k=(w/h)^2 and half-width rx and half-height ry, the semi-axes are
			// sqrt(rx²+k·ry²) and sqrt(rx²/k+ry²), plus 1. For a 100x50 rectangle, k=4, rx=50 and
			// ry=25, giving dx=71 and dy=36.
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.Radial:
				int dlx = (rect.Left + rect.Right) / 2;
				int dly = (rect.Top + rect.Bottom) / 2;

				GraphicsPath pathGradient = new GraphicsPath();
				double k = (((double)rect.Width) / ((double)rect.Height));
				k *= k;

				// Integer division happens before the conversion to double, so an odd width or
				// height loses its half pixel.
				double rx = rect.Width / 2;
				double trx = rx * rx;
				double ry = rect.Height / 2;
				ry *= ry;
				int dx = (int)Math.Sqrt(trx + k * ry) + 1;
				int dy = (int)Math.Sqrt(trx / k + ry) + 1;

				pathGradient.AddEllipse(dlx - dx, dly - dy, dx * 2, dy * 2);

				PathGradientBrush pgBrush = new PathGradientBrush(pathGradient);
				// The brush keeps its own copy of the path geometry, so the path can be disposed
				// at once.
				pathGradient.Dispose();
				pgBrush.CenterPoint = new PointF(dlx, dly);
				pgBrush.CenterColor = startColor;
				pgBrush.SurroundColors = new Color[] { endColor };

				return pgBrush;

			case C1.Win.C1Themes.Shared.C1MapGradientStyle.FromCenter:
				Point[] path = new Point[4];
				path[0] = new Point(rect.Left, rect.Top);
				path[1] = new Point(rect.Left, rect.Bottom);
				path[2] = new Point(rect.Right, rect.Bottom);
				path[3] = new Point(rect.Right, rect.Top);
				pgBrush = new PathGradientBrush(path);
				pgBrush.CenterPoint = new PointF((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
				pgBrush.CenterColor = startColor;
				pgBrush.SurroundColors = new Color[] { endColor, endColor, endColor, endColor };
				return pgBrush;
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.VerticalCenter:
				int centy = (rect.Top + rect.Bottom) / 2;
				path = new Point[6];
				path[0] = new Point(rect.Left, rect.Top);
				path[1] = new Point(rect.Left, centy);
				path[2] = new Point(rect.Left, rect.Bottom);
				path[3] = new Point(rect.Right, rect.Bottom);
				path[4] = new Point(rect.Right, centy);
				path[5] = new Point(rect.Right, rect.Top);
				pgBrush = new PathGradientBrush(path);
				pgBrush.CenterColor = startColor;
				// The six points include midpoints on the left and right edges coloured
				// startColor, which produces a band through the vertical middle. The colours are
				// listed in the same order as the points.
				pgBrush.SurroundColors = new Color[] { endColor, startColor, endColor, endColor, startColor, endColor };
				return pgBrush;
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.HorizontalCenter:
				int centx = (rect.Left + rect.Right) / 2;
				path = new Point[6];
				path[0] = new Point(rect.Left, rect.Top);
				path[1] = new Point(rect.Left, rect.Bottom);
				path[2] = new Point(centx, rect.Bottom);
				path[3] = new Point(rect.Right, rect.Bottom);
				path[4] = new Point(rect.Right, rect.Top);
				path[5] = new Point(centx, rect.Top);
				pgBrush = new PathGradientBrush(path);
				pgBrush.CenterColor = startColor;
				pgBrush.SurroundColors = new Color[] { endColor, endColor, startColor, endColor, endColor, startColor };
				return pgBrush;
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.DiagonalCenter:
				path = new Point[4];
				path[0] = new Point(rect.Left, rect.Top);
				path[1] = new Point(rect.Left, rect.Bottom);
				path[2] = new Point(rect.Right, rect.Bottom);
				path[3] = new Point(rect.Right, rect.Top);
				pgBrush = new PathGradientBrush(path);
				pgBrush.CenterColor = startColor;
				// Corners alternate start and end colours in path order (top-left, bottom-left,
				// bottom-right, top-right), which produces a diagonal band.
				pgBrush.SurroundColors = new Color[] { startColor, endColor, startColor, endColor };
				return pgBrush;
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.DiagonalBackCenter:
				path = new Point[4];
				path[0] = new Point(rect.Left, rect.Top);
				path[1] = new Point(rect.Left, rect.Bottom);
				path[2] = new Point(rect.Right, rect.Bottom);
				path[3] = new Point(rect.Right, rect.Top);
				pgBrush = new PathGradientBrush(path);
				pgBrush.CenterColor = startColor;
				pgBrush.SurroundColors = new Color[] { endColor, startColor, endColor, startColor };
				return pgBrush;
			default:
				return null;
		}

		// Only the four linear styles reach this line; every path-gradient case returns inside the
		// switch.
		return new LinearGradientBrush(start, end, startColor, endColor);
	}

	/// <summary>
	/// Walks up the parent chain until it finds a brush colour that is not Transparent, because
	/// Transparent marks a colour that was not set explicitly. Returns Transparent if no ancestor
	/// sets one or if the attribute is missing or not a SolidBrush, which the catch absorbs.
	/// </summary>
	Color _getBgColor(Style2 s, string att)
	{
		Color color = Color.Transparent;
		while (true)
		{
			try
			{
				color = ((SolidBrush)s.GetAttribute(att)).Color;
			}
			catch (Exception)
			{
				break;
			}
			// we do not accept transparent colors as they are used when a color attribute is not explicitly set
			if (!color.Equals(Color.Transparent))
			{
				break;
			}
			s = s.GetParent();
			if (s == null)
				break;
		}
		return color;
	}

	/// <summary>
	/// When the border's GradientEnd is Transparent, fills it in temporarily: the ForeColor for
	/// Solid, Raised and Sunken lines, otherwise the BackColor. Returns true only if it changed the
	/// value, so the caller can put Transparent back after use.
	/// </summary>
	bool _specifyBorderColor(Style2 s, Border2 b)
	{
		if (b.GradientEnd.Equals(Color.Transparent))
		{
			Color color = b.GradientEnd;
			switch (b.LineStyle)
			{
				case BorderStyleEnum.Solid:
				case BorderStyleEnum.Raised:
				case BorderStyleEnum.Sunken:
					color = _getBgColor(s, "ForeColor");
					break;
				default:
					color = _getBgColor(s, "BackColor");
					break;
			}

			if (!b.GradientEnd.Equals(color))
			{
				b.GradientEnd = color;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Draws the border of the cell, respecting the border style.
	/// </summary>
	/// <param name="style">The style used for border information.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="rect">The rectangle where the border should be painted.</param>
	public virtual void DrawBorder(Style2 style, Graphics g, Rectangle rect)
	{
		Margins margins = (Margins)style.GetAttribute(StyleAttributesEnum.Margins);
		rect = DeflateByMargins(rect, margins);
		Border2 border = (Border2)style.GetAttribute(StyleAttributesEnum.Border);
		border.Draw(g, rect);
	}
	/// <summary>
	/// Draws the background of the specified style and its content, without painting the border.
	/// </summary>
	/// <param name="style">The style to paint.</param>
	/// <param name="g">The Graphics object to paint on.</param>
	/// <param name="rect">The rectangle where the style should be rendered.</param>
	/// <param name="text">The text that should be rendered on the canvas using the font from the style.</param>
	/// <param name="image">The image that will be rendered on the canvas.</param>
	public virtual void DrawCell(Style2 style, Graphics g, Rectangle rect, string text, Image image)
	{
		// Unlike Draw, this method fills the background but does not draw the border; the border
		// still shrinks the content area.
		Border2 border = (Border2)style.GetAttribute(StyleAttributesEnum.Border);
		if ((bool)style.GetAttribute(StyleAttributesEnum.Opaque) == true)
		{
			// Only brushes created here are disposed; the BackColor brush belongs to the style and
			// is left alone.
			Brush bkgbrush = null;
			Brush fillbr = null;
			C1.Win.C1Themes.Shared.C1MapGradientStyle gradst = ((C1.Win.C1Themes.Shared.C1MapGradientStyle)style.GetAttribute(StyleAttributesEnum.GradientStyle));
			HatchStyleEnum hatchst = ((HatchStyleEnum)style.GetAttribute(StyleAttributesEnum.HatchStyle));
			if (gradst != C1.Win.C1Themes.Shared.C1MapGradientStyle.None)
				fillbr = _getGradientBrush(style, rect, gradst);
			else
				fillbr = _getHatchBrush(style, hatchst);
			if ((fillbr == null))
			{
				bkgbrush = (Brush)style.GetAttribute(StyleAttributesEnum.BackColor);
				border.FillRoundedRectangle(g, bkgbrush, rect);
			}
			else
			{
				border.FillRoundedRectangle(g, fillbr, rect);
				fillbr.Dispose();
			}

		}
		Margins margins = (Margins)style.GetAttribute(StyleAttributesEnum.Margins);
		rect = DeflateByMargins(rect, margins);
		// The Border2 instance is shared through the style, so the colour written here must be
		// reset to Transparent afterwards, as done below when autoBorder is true.
		bool autoBorder = _specifyBorderColor(style, border);

		if (border.LineStyle != BorderStyleEnum.None)
			rect = border.GetInnerRectangle(rect);
		if (autoBorder)
			border.GradientEnd = Color.Transparent;

		margins = (Margins)style.GetAttribute(StyleAttributesEnum.Padding);
		rect = DeflateByMargins(rect, margins);
		DrawContent(style, g, rect, text, image);
	}
	/// <summary>
	/// Draws the specified style, using its properties to paint the background and border.
	/// </summary>
	/// <param name="style">The style to paint.</param>
	/// <param name="g">The Graphics object to paint on.</param>
	/// <param name="rect">The rectangle where the style should be rendered.</param>
	/// <param name="text">The text that should be rendered on the canvas using the font from the style.</param>
	/// <param name="image">The image that will be rendered on the canvas.</param>
	public virtual void Draw(Style2 style, Graphics g, Rectangle rect, string text, Image image)
	{
		this.Draw(style, g, rect, text, image, double.NaN);
	}
	/// <summary>
	/// Draws the specified style, using its properties to paint the background and border,
	/// rotated by the given angle.
	/// </summary>
	/// <param name="style">The style to paint.</param>
	/// <param name="g">The Graphics object to paint on.</param>
	/// <param name="rect">The rectangle where the style should be rendered.</param>
	/// <param name="text">The text that should be rendered on the canvas using the font from the style.</param>
	/// <param name="image">The image that will be rendered on the canvas.</param>
	/// <param name="angle">Angle value for the text; NaN for no rotation.</param>
	public virtual void Draw(Style2 style, Graphics g, Rectangle rect, string text, Image image, double angle)
	{
		this.Draw(style, g, rect, text, image, angle, new PointF(float.NaN, float.NaN));
	}
	/// <summary>
	/// Draws the specified style, using its properties to paint the background
	/// and also renders a rotated text
	/// </summary>
	/// <param name="style">The style to paint.</param>
	/// <param name="g">The Graphics object to paint on.</param>
	/// <param name="rect">The rectangle where the style should be rendered.</param>
	/// <param name="text">The text that should be rendered on the canvas using the font from the style.</param>
	/// <param name="image">The image that will be rendered on the canvas.</param>
	/// <param name="angle">Angle value for the text.</param>
	/// <param name="pt">The start point of the rotated text.</param>
	public virtual void Draw(Style2 style, Graphics g, Rectangle rect, string text, Image image, double angle, PointF pt)
	{
		// angle NaN means no rotation. Otherwise the whole cell is rotated about pt, or about the
		// left-middle of rect when pt has a NaN component. Angles between 90 and 270 degrees get
		// an extra 180-degree turn about the rectangle centre so the text does not end up upside
		// down.
		Border2 border = (Border2)style.GetAttribute(StyleAttributesEnum.Border);
		System.Drawing.Drawing2D.GraphicsState g_state = null;
		System.Drawing.Drawing2D.Matrix g_matrix = null;
		if (Double.IsNaN(angle) == false)
		{
			g_state = g.Save();
			g_matrix = g.Transform.Clone();
			PointF ptCent = (Single.IsNaN(pt.X) || Single.IsNaN(pt.Y)) ? new PointF(rect.X, rect.Y + 0.5f * rect.Height) : pt;

			float rot = (float)angle;
			g_matrix.RotateAt(rot, ptCent);
			// Normalises negative angles for the range test only; the matrix was already rotated
			// with the original value. For example -120 becomes 240, which receives the flip.
			if (rot < 0f) rot += 360;
			if (rot > 90f && rot < 270f)
			{
				PointF rotCenter = new PointF(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
				g_matrix.RotateAt(180f, rotCenter);
			}
			g.Transform = g_matrix;
		}

		if ((bool)style.GetAttribute(StyleAttributesEnum.Opaque) == true)
		{
			Brush bkgbrush = null;
			Brush fillbr = null;
			C1.Win.C1Themes.Shared.C1MapGradientStyle gradst = ((C1.Win.C1Themes.Shared.C1MapGradientStyle)style.GetAttribute(StyleAttributesEnum.GradientStyle));
			HatchStyleEnum hatchst = ((HatchStyleEnum)style.GetAttribute(StyleAttributesEnum.HatchStyle));
			if (gradst != C1.Win.C1Themes.Shared.C1MapGradientStyle.None)
				fillbr = _getGradientBrush(style, rect, gradst);
			else
				fillbr = _getHatchBrush(style, hatchst);
			if ((fillbr == null))
			{
				bkgbrush = (Brush)style.GetAttribute(StyleAttributesEnum.BackColor);
				border.FillRoundedRectangle(g, bkgbrush, rect);
			}
			else
			{
				border.FillRoundedRectangle(g, fillbr, rect);
				fillbr.Dispose();
			}

		}
		Margins margins = (Margins)style.GetAttribute(StyleAttributesEnum.Margins);
		rect = DeflateByMargins(rect, margins);
		// The border is drawn while the computed colour is in place; resetting it below keeps it
		// automatic for later draws or for styles that inherit this border.
		bool autoBorder = _specifyBorderColor(style, border);

		border.Draw(g, rect);

		if (border.LineStyle != BorderStyleEnum.None)
			rect = border.GetInnerRectangle(rect);
		if (autoBorder)
			border.GradientEnd = Color.Transparent;

		margins = (Margins)style.GetAttribute(StyleAttributesEnum.Padding);
		rect = DeflateByMargins(rect, margins);
		// With an explicit angle, the style's RotationEnum is ignored so the two rotations do not
		// stack.
		DrawContent(style, g, rect, text, image, Double.IsNaN(angle));
		if (g_matrix != null)
			g_matrix.Dispose();
		// Restoring the saved state returns the Graphics transform to what it was on entry.
		if (g_state != null)
			g.Restore(g_state);

	}
	/// <summary>
	/// Draws the specified style with the given text, using its properties to paint the background.
	/// </summary>
	/// <param name="style">The style to paint.</param>
	/// <param name="g">The Graphics object to paint on.</param>
	/// <param name="rect">The rectangle where the style should be rendered.</param>
	/// <param name="text">The text that should be rendered on the canvas using the font from the style.</param>
	public virtual void Draw(Style2 style, Graphics g, Rectangle rect, string text)
	{
		this.Draw(style, g, rect, text, (Image)null);
	}
	/// <summary>
	/// Draws the specified style with the given image, using its properties to paint the background.
	/// </summary>
	/// <param name="style">The style to paint.</param>
	/// <param name="g">The Graphics object to paint on.</param>
	/// <param name="rect">The rectangle where the style should be rendered.</param>
	/// <param name="image">The image that will be rendered on the canvas.</param>
	public virtual void Draw(Style2 style, Graphics g, Rectangle rect, Image image)
	{
		this.Draw(style, g, rect, (string)null, image);
	}

	/// <summary>
	/// Computes the size for a style applied to a text with an image specified.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="provided">The max size that can be occupied.</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	/// <param name="image">The image that will be rendered.</param>
	/// <returns>A SizeF that specifies the required size for the content, including margins and padding.</returns>
	public virtual SizeF MeasureSize(Style2 style, Graphics g, SizeF provided, string text, Image image)
	{
		// Sizes below zero or at 10000 and above count as unconstrained and are replaced with
		// DefaultSize. The original value is kept in availableSpace for Scale images.
		SizeF result = SizeF.Empty;
		SizeF availableSpace = provided;
		if (provided.Height < 0 || provided.Height >= 10000f)
			provided.Height = DefaultSize.Height;
		if (provided.Width < 0 || provided.Width >= 10000f)
			provided.Width = DefaultSize.Width;

		Margins margins = (Margins)style.GetAttribute(StyleAttributesEnum.Margins);
		result.Width += margins.Left + margins.Right;
		result.Height += margins.Top + margins.Bottom;

		margins = (Margins)style.GetAttribute(StyleAttributesEnum.Padding);
		result.Width += margins.Left + margins.Right;
		result.Height += margins.Top + margins.Bottom;

		// add text size
		if (text != null && text.Length > 0)
		{
			Font font = (Font)style.GetAttribute(StyleAttributesEnum.Font);

			ConfigureStringFormat(style, text, g, font);
			RotationEnum rotft = (RotationEnum)style.GetAttribute(StyleAttributesEnum.Rotation);
			// For 90 and 270 degree rotation the text is measured in the swapped box, and the
			// result is swapped back so it is in screen orientation.
			if (rotft == RotationEnum.Rotate90 || rotft == RotationEnum.Rotate270)
			{
				float h;
				// swap height and width
				if (rotft == RotationEnum.Rotate90 || rotft == RotationEnum.Rotate270)
				{
					h = provided.Height;
					provided.Height = provided.Width;
					provided.Width = h;
				}
				provided = g.MeasureString(text, font, provided, TextFormat);
				// switch back
				if (rotft == RotationEnum.Rotate90 || rotft == RotationEnum.Rotate270)
				{
					h = provided.Height;
					provided.Height = provided.Width;
					provided.Width = h;
				}
			}
			else
			{
				provided = g.MeasureString(text, font, provided, TextFormat);
			}
			// Rounds up to whole pixels so integer callers do not truncate the text away.
			provided.Width = (float)Math.Ceiling(provided.Width);
			provided.Height = (float)Math.Ceiling(provided.Height);
			result.Width += provided.Width;
			result.Height += provided.Height;
		}

		// add image size
		if (image != null)
		{
			AlignImageEnum align = (AlignImageEnum)style.GetAttribute(StyleAttributesEnum.AlignImage);
			int spacing = (int)style.GetAttribute(StyleAttributesEnum.Spacing);

			// A side image adds its width plus the spacing, and adds height only where it is
			// taller than the measured text. When there is no text, provided still holds the
			// constraint, so the height comparison is made against that.
			if (align == AlignImageEnum.Left || align == AlignImageEnum.Right)
			{
				result.Width += image.Width + spacing;
				if (image.Height > provided.Height)
					result.Height += image.Height - provided.Height;
			}
			else if (align == AlignImageEnum.Top || align == AlignImageEnum.Bottom)
			{
				result.Height += image.Height + spacing;
				if (image.Width > provided.Width)
					result.Width += image.Width - provided.Width;
			}
			else if (align == AlignImageEnum.Scale)
			{
				// Scale fits the image inside the original space while keeping its aspect ratio.
				// For example, a 200x100 box with a 50x50 image gives 100x100. The result is at
				// least the margins and text size. A zero or negative availableSpace yields zero
				// or negative sizes.
				provided = availableSpace;

				if (provided.Width * image.Height > provided.Height * image.Width)
				{
					provided.Width = provided.Height * image.Width / image.Height;
				}
				else
				{
					provided.Height = provided.Width * image.Height / image.Width;
				}

				if (result.IsEmpty)
				{
					result = provided;
				}
				else
				{
					if (result.Width < provided.Width)
						result.Width = provided.Width;
					if (result.Height < provided.Height)
						result.Height = provided.Height;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Gets the minimum width required to paint the canvas when applying the specified style
	/// to the text, image and canvas given.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="height">The available height for painting (it's the constraint to width)</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	/// <param name="image">The image that will be rendered.</param>
	/// <returns>An int that contains the minimum width necessary to paint the canvas.</returns>
	public virtual int MeasureWidth(Style2 style, Graphics g, int height, string text, Image image)
	{
		return (int)MeasureSize(style, g, new SizeF(-1, height), text, image).Width;
	}
	/// <summary>
	/// Gets the minimum width required to paint the canvas when applying the specified style
	/// to the text pased in.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	/// <param name="image">The image that will be rendered.</param>
	/// <returns>An int that contains the minimum width necessary to paint the canvas.</returns>
	public virtual int MeasureWidth(Style2 style, Graphics g, string text, Image image)
	{
		return (int)this.MeasureSize(style, g, new SizeF(-1, -1), text, image).Width;
	}
	/// <summary>
	/// Returns the total width including padding, margins and borders.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="height">The available height for painting (it's the constraint to width).</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	/// <param name="image">The image that will be rendered.</param>
	/// <returns>An int that contains the minimum width necessary to paint the canvas including the border and padding.</returns>
	public virtual int MeasureWidthWithBorder(Style2 style, Graphics g, int height, string text, Image image)
	{
		int result = MeasureWidth(style, g, height, text, image);
		// add border
		Border2 b = (Border2)style.GetAttribute(StyleAttributesEnum.Border);
		if (b.LineStyle != BorderStyleEnum.None)
		{
			Margins m = b.GetMargins();
			// The corner allowance is capped at the content width and added once;
			// MeasureHeightWithBorder caps it at half the height instead.
			int width = Math.Min(b.GetMaxCornerRadius(), result);
			result += m.Left + m.Right + width;
		}
		return result;
	}
	/// <summary>
	/// Returns the total width including padding, margins and borders.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	/// <param name="image">The image that will be rendered.</param>
	/// <returns>An int that contains the minimum width necessary to paint the canvas including the border and padding.</returns>
	public virtual int MeasureWidthWithBorder(Style2 style, Graphics g, string text, Image image)
	{
		return MeasureWidthWithBorder(style, g, -1, text, image);
	}
	/// <summary>
	/// Gets the minimum height required to paint the canvas when applying the specified style
	/// to the text given.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="width">The available width for painting (it's the constraint to height).</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	/// <param name="image">The image that will be rendered.</param>
	/// <returns>An int that contains the minimum height necessary to paint the canvas.</returns>
	public virtual int MeasureHeight(Style2 style, Graphics g, int width, string text, Image image)
	{
		return (int)MeasureSize(style, g, new SizeF(width, -1), text, image).Height;
	}
	/// <summary>
	/// Returns the total height including padding, margins and borders.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="width">The available width for painting (it's the constraint to height).</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	/// <param name="image">The image that will be rendered.</param>
	/// <returns>An int that contains the minimum height necessary to paint the canvas including the border.</returns>
	public virtual int MeasureHeightWithBorder(Style2 style, Graphics g, int width, string text, Image image)
	{
		int result = MeasureHeight(style, g, width, text, image);
		// add border
		Border2 b = (Border2)style.GetAttribute(StyleAttributesEnum.Border);
		if (b.LineStyle != BorderStyleEnum.None)
		{
			Margins m = b.GetMargins();
			int height = Math.Min(b.GetMaxCornerRadius(), result / 2);
			result += m.Top + m.Bottom + height;
		}
		return result;
	}

	/// <summary>
	/// Returns the total size including padding, margins and borders.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="size">The max size that can be occupied.</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	/// <param name="image">The image that will be rendered.</param>
	/// <returns>A SizeF that contains the size necessary to paint the canvas including the border.</returns>
	public virtual SizeF MeasureSizeWithBorder(Style2 style, Graphics g, SizeF size, string text, Image image)
	{
		SizeF result = MeasureSize(style, g, size, text, image);
		// add border
		Border2 b = (Border2)style.GetAttribute(StyleAttributesEnum.Border);
		if (b.LineStyle != BorderStyleEnum.None)
		{
			Margins m = b.GetMargins();
			int width = b.GetMaxCornerRadius();
			// Here the full corner radius is added twice to the width and once to the height, with
			// no cap, so the result can exceed the single-axis measurements.
			result.Width += m.Left + m.Right + width * 2;
			result.Height += m.Top + m.Bottom + width;
		}
		return result;
	}


	/// <summary>
	/// Paints a specified text and image with the given style
	/// into the given rectangle.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="rect">The rectangle in which the text and image will be rendered.</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	/// <param name="image">The image that will be rendered.</param>
	public virtual void DrawContent(Style2 style, Graphics g, Rectangle rect, string text, Image image)
	{
		DrawContent(style, g, rect, text, image, true);
	}

	/// <summary>
	/// Paints a specified text and image with the given style
	/// into the given rectangle.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="rect">The rectangle in which the text and image will be rendered.</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	/// <param name="image">The image that will be rendered.</param>
	/// <param name="drawRotatedText">Draws rotated text (true, default) or straight text.</param>
	public virtual void DrawContent(Style2 style, Graphics g, Rectangle rect, string text, Image image, bool drawRotatedText)
	{
		if (rect.Width <= 0 || rect.Height <= 0)
			return;
		bool hasImage = (image != null);
		bool hasText = (text != null && text.Length > 0);
		if (!(hasImage || hasText))
			return;

		// The image is drawn in the full rectangle, and the text is then confined to what is left.
		// Stretch and Tile leave the rectangle unchanged, so the text overlays the image.
		if (hasImage)
			DrawImage(style, g, rect, image);
		if (hasImage)
		{
			if (hasText)
			{
				rect = AdjustRectangleForImage(style, rect, image);
			}
		}
		if (hasText)
			DrawText(style, g, rect, text, drawRotatedText);
	}
	/// <summary>
	/// Renders an image with the specified style parameters.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="rect">The rectangle where the image should be rendered.</param>
	/// <param name="image">The image that will be rendered.</param>
	public virtual void DrawImage(Style2 style, Graphics g, Rectangle rect, Image image)
	{
		AlignImageEnum align = (AlignImageEnum)style.GetAttribute(StyleAttributesEnum.AlignImage);

		if (align == AlignImageEnum.Stretch)
			g.DrawImage(image, rect);
		else if (align == AlignImageEnum.Tile)
		{
			// A TextureBrush tiles from the Graphics origin, not from rect, so the tiling pattern
			// stays fixed when rect moves.
			TextureBrush tb = new TextureBrush(image);
			g.FillRectangle(tb, rect);
		}
		else if (align != AlignImageEnum.Hide)
		{
			Rectangle rctImg = GetImageRectangle(style, rect, image);
			if (rctImg.Width > 0 && rctImg.Height > 0)
			{
				if (align == AlignImageEnum.Scale)
					g.DrawImage(image, rctImg);
				else
				{
					// Non-scaled images are cropped, not shrunk: only the top-left part that fits
					// in rctImg is copied, at pixel size.
					Rectangle rctSrc = new Rectangle(0, 0, rctImg.Width, rctImg.Height);
					g.DrawImage(image, rctImg, rctSrc, GraphicsUnit.Pixel);
				}
			}
		}
	}
	/// <summary>
	/// Renders text with the specified style.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="rect">The rectangle where the text should be rendered.</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	public virtual void DrawText(Style2 style, Graphics g, Rectangle rect, string text)
	{
		this.DrawText(style, g, rect, text, true);
	}

	/// <summary>
	/// Renders text with the specified style.
	/// </summary>
	/// <param name="style">The style to apply.</param>
	/// <param name="g">The Graphics object used to paint on.</param>
	/// <param name="rect">The rectangle where the text should be rendered.</param>
	/// <param name="text">The text that should be rendered using the font from the style.</param>
	/// <param name="drawRotatedText">Draws rotated text (true, default) or straight text.</param>
	public virtual void DrawText(Style2 style, Graphics g, Rectangle rect, string text, bool drawRotatedText)
	{
		if (text.Length == 0)
			return;
		if (rect.Width <= 0 || rect.Height <= 0)
			return;
		Font fnt = (Font)style.GetAttribute(StyleAttributesEnum.Font);
		Brush fgbrush = (Brush)style.GetAttribute(StyleAttributesEnum.ForeColor);
		ConfigureStringFormat(style, text, g, fnt);
		// When drawRotatedText is false, Rotate0 is used, even though ConfigureStringFormat has
		// already set alignment for the style's rotation.
		RotationEnum rot = drawRotatedText ? (RotationEnum)style.GetAttribute(StyleAttributesEnum.Rotation) : RotationEnum.Rotate0;
		bool isvertical = ((TextFormat.FormatFlags & StringFormatFlags.DirectionVertical) != 0);
		if (drawRotatedText && rot != RotationEnum.Rotate0)
		{
			GraphicsState g_state = g.Save();
			Matrix g_matrix = g.Transform.Clone();
			RectangleF drw = rect;
			PointF pt = new PointF(rect.X + 0.5f * rect.Width, rect.Y + 0.5f * rect.Height);
			float rot_angle = 0f;
			switch (rot)
			{
				case RotationEnum.Rotate90:
					rot_angle = 90f;
					// For 90 and 270 degrees the draw box swaps width and height around the
					// centre, so after the rotation about pt it covers rect.
					drw.Width = rect.Height;
					drw.X = pt.X - drw.Width / 2;
					drw.Height = rect.Width;
					drw.Y = pt.Y - drw.Height / 2; ;
					if (isvertical)
						drw.Y += 2f;		// empirical corrections for Rotate90 and Rotate270
					break;
				case RotationEnum.Rotate180:
					rot_angle = 180f;
					if (isvertical)
						drw.X -= 3f;		// empirical correction for Rotate180
					break;
				case RotationEnum.Rotate270:
					rot_angle = 270f;
					drw.Width = rect.Height;
					drw.X = pt.X - drw.Width / 2;
					drw.Height = rect.Width;
					drw.Y = pt.Y - drw.Height / 2; ;
					if (isvertical)
					{
						drw.X -= 1f;		// empirical corrections for Rotate90 and Rotate270
						drw.Y += 1f;
					}
					break;
			}
			g_matrix.RotateAt(rot_angle, pt);
			g.Transform = g_matrix;
			g.DrawString(text, fnt, fgbrush, drw, TextFormat);
			g_matrix.Dispose();
			g.Restore(g_state);
		}
		else
		{
			// rct is now our visible text rect, so just output - we don't really need clipping in this case either.
			if (isvertical)
				rect.X -= 2;
			g.DrawString(text, fnt, fgbrush, rect, TextFormat);
		}
	}

	void _clearBaseCount()
	{
		_baseCount = 0;
	}

	/// <summary>
	/// Produces "StyleN" with N above the last generated number, skipping names already in use. For
	/// example, with Style1 and Style2 present and the counter at 0, the result is Style3.
	/// </summary>
	protected virtual string GenerateStyleName()
	{
		int i = _baseCount;
		string s = null;
		while (true)
		{
			i += 1;
			s = "Style" + i.ToString();
			if (!ContainsStyle(s))
				break;
		}
		_baseCount = i;
		return s;
	}

	/// <summary>
	/// Clamps the image size to rect and places it according to the alignment. Scale keeps the
	/// aspect ratio, grows to fill the limiting side and is centred. Hide, Stretch and Tile return
	/// rect unchanged.
	/// </summary>
	protected virtual Rectangle GetImageRectangle(Style2 style, Rectangle rect, Image image)
	{
		AlignImageEnum align = (AlignImageEnum)style.GetAttribute(StyleAttributesEnum.AlignImage);
		if (align == AlignImageEnum.Hide || align == AlignImageEnum.Stretch || align == AlignImageEnum.Tile)
		{
			return rect;
		}

		Rectangle result = rect;
		Size sz = image.Size;

		if (sz.Width < result.Width)
			result.Width = sz.Width;
		if (sz.Height < result.Height)
			result.Height = sz.Height;
		int dh = rect.Height - result.Height;
		int dw = rect.Width - result.Width;
		switch (align)
		{
			case AlignImageEnum.Left:
				result.Offset(0, Half(dh));
				break;
			case AlignImageEnum.Top:
				result.Offset(Half(dw), 0);
				break;
			case AlignImageEnum.Right:
				result.Offset(dw, Half(dh));
				break;
			case AlignImageEnum.Bottom:
				result.Offset(Half(dw), dh);
				break;
			case AlignImageEnum.Center:
				result.Offset(Half(dw), Half(dh));
				break;
			case AlignImageEnum.Scale:
				// Shrinks one side to match the image's aspect ratio. Divide uses integer division
				// and throws if the image has a zero dimension.
				if (result.Width * sz.Height > result.Height * sz.Width)
				{
					result.Width = Divide(result.Height * sz.Width, sz.Height);
				}
				else
				{
					result.Height = Divide(result.Width * sz.Height, sz.Width);
				}
				// An image smaller than rect in both directions is enlarged. It first tries
				// filling the width; if the height would overflow, it fills the height instead.
				// For example, rect 100x60 with a 20x20 image tries 100x100, which is too tall, so
				// it becomes 60x60.
				if (result.Width < rect.Width && result.Height < rect.Height)
				{
					int hold = result.Height;
					result.Height = Divide(rect.Width * result.Height, result.Width);
					if (result.Height <= rect.Height)
					{
						result.Width = rect.Width;
					}
					else
					{
						result.Width = Divide(result.Width * rect.Height, hold);
						result.Height = rect.Height;
					}
				}
				dh = rect.Height - result.Height;
				dw = rect.Width - result.Width;
				result.Offset(Half(dw), Half(dh));
				break;
		}
		return result;
	}

	/// <summary>
	/// Removes the image's side plus spacing from the text area. The Center, Scale and Hide cases
	/// leave the rectangle unchanged, so text shares the space. The width or height can go
	/// negative, and DrawText then draws nothing.
	/// </summary>
	protected virtual Rectangle AdjustRectangleForImage(Style2 style, Rectangle rect, Image image)
	{
		AlignImageEnum align = (AlignImageEnum)style.GetAttribute(StyleAttributesEnum.AlignImage);
		if (align == AlignImageEnum.Stretch || align == AlignImageEnum.Tile)
		{
			return rect;
		}

		int spc = (int)style.GetAttribute(StyleAttributesEnum.Spacing);
		int tw = image.Width + spc;
		int th = image.Height + spc;
		switch (align)
		{
			case AlignImageEnum.Left:
				rect.X += tw;
				rect.Width -= tw;
				break;
			case AlignImageEnum.Top:
				rect.Y += th;
				rect.Height -= th;
				break;
			case AlignImageEnum.Right:
				rect.Width -= tw;
				break;
			case AlignImageEnum.Bottom:
				rect.Height -= th;
				break;
		}
		return rect;
	}

	StringAlignment _invertAlign(StringAlignment align)
	{
		if (align == StringAlignment.Near)
			align = StringAlignment.Far;
		else if (align == StringAlignment.Far)
			align = StringAlignment.Near;
		return align;
	}

	internal StringFormat GetStringFormat(Style2 style, string text, Graphics g, Font fnt)
	{
		ConfigureStringFormat(style, text, g, fnt);
		return TextFormat;
	}

	/// <summary>
	/// Rewrites the shared TextFormat from the style: trimming, wrap, vertical direction, alignment
	/// adjusted for rotation and vertical text, and tab stops. Every flag is reset first so no
	/// setting from an earlier style carries over.
	/// </summary>
	protected virtual void ConfigureStringFormat(Style2 style, string text, Graphics g, Font fnt)
	{
		TextFormat.Trimming = (StringTrimming)style.GetAttribute(StyleAttributesEnum.Trimming);

		// Clears all flags so the wrap and direction settings below start from nothing; without
		// this, NoWrap or DirectionVertical from an earlier style would persist.
		TextFormat.FormatFlags = 0;
		if ((bool)style.GetAttribute(StyleAttributesEnum.Wrap))
		{
			TextFormat.FormatFlags &= ~StringFormatFlags.NoWrap;
		}
		else
		{
			TextFormat.FormatFlags |= StringFormatFlags.NoWrap;
		}
		bool isvertical = (bool)style.GetAttribute(StyleAttributesEnum.VerticalText);
		if (isvertical)
		{
			TextFormat.FormatFlags |= StringFormatFlags.DirectionVertical;
		}
		else
		{
			TextFormat.FormatFlags &= ~StringFormatFlags.DirectionVertical;
		}

		AlignHorzEnum haln = (AlignHorzEnum)style.GetAttribute(StyleAttributesEnum.AlignHorz);
		AlignVertEnum alnv = (AlignVertEnum)style.GetAttribute(StyleAttributesEnum.AlignVert);

		RotationEnum _Rotation = (RotationEnum)style.GetAttribute(StyleAttributesEnum.Rotation);

		// For 90 and 270 degree rotation the horizontal setting drives LineAlignment and the
		// vertical setting drives Alignment, because the text is laid out in a frame turned a
		// quarter turn. Near maps to Far here so the text keeps its on-screen side after rotation.
		switch (_Rotation)
		{
			case RotationEnum.Rotate0:
			case RotationEnum.Rotate180:
				switch (haln)
				{
					case AlignHorzEnum.Near:
						TextFormat.Alignment = StringAlignment.Near;
						break;
					case AlignHorzEnum.Far:
						TextFormat.Alignment = StringAlignment.Far;
						break;
					case AlignHorzEnum.Center:
						TextFormat.Alignment = StringAlignment.Center;
						break;
					case AlignHorzEnum.Justify:
						TextFormat.Alignment = StringAlignment.Near;
						break;
					case AlignHorzEnum.General:
						TextFormat.Alignment = GetGeneralAlignment(style, text);
						break;
				}

				switch (alnv)
				{
					case AlignVertEnum.Top:
						TextFormat.LineAlignment = StringAlignment.Near;
						break;
					case AlignVertEnum.Center:
						TextFormat.LineAlignment = StringAlignment.Center;
						break;
					case AlignVertEnum.Bottom:
						TextFormat.LineAlignment = StringAlignment.Far;
						break;
				}
				break;
			case RotationEnum.Rotate90:
			case RotationEnum.Rotate270:
				switch (haln)
				{
					case AlignHorzEnum.Near:
						TextFormat.LineAlignment = StringAlignment.Far;
						break;
					case AlignHorzEnum.Far:
						TextFormat.LineAlignment = StringAlignment.Near;
						break;
					case AlignHorzEnum.Center:
						TextFormat.LineAlignment = StringAlignment.Center;
						break;
					case AlignHorzEnum.Justify:
						TextFormat.LineAlignment = StringAlignment.Far;
						break;
					case AlignHorzEnum.General:
						TextFormat.LineAlignment = GetGeneralAlignment(style, text);
						break;
				}

				switch (alnv)
				{
					case AlignVertEnum.Top:
						TextFormat.Alignment = StringAlignment.Near;
						break;
					case AlignVertEnum.Center:
						TextFormat.Alignment = StringAlignment.Center;
						break;
					case AlignVertEnum.Bottom:
						TextFormat.Alignment = StringAlignment.Far;
						break;
				}
				break;
		}
		// vertical text (left or right) reverts horz <=> vert alignment
		if (isvertical)
		{
			StringAlignment altmp = TextFormat.Alignment;
			TextFormat.Alignment = TextFormat.LineAlignment;
			TextFormat.LineAlignment = altmp;
		}
		// rotation 180° and 270° revert alignment (far=near) like vertical text
		if (_Rotation == RotationEnum.Rotate180 || _Rotation == RotationEnum.Rotate270)
		{
			TextFormat.Alignment = _invertAlign(TextFormat.Alignment);
			TextFormat.LineAlignment = _invertAlign(TextFormat.LineAlignment);
		}

		// Tab stops are eight space widths of the current font; for example a 4-pixel space gives
		// a 32-pixel tab.
		SizeF smes = g.MeasureString(" ", fnt);
		TextFormat.SetTabStops(0f, new float[] { smes.Width * 8f });
	}

	internal StringAlignment GetNumericAlignment(string text)
	{
		Double val;
		// NumberStyles.Any with the current culture accepts currency symbols, thousands separators
		// and exponents, so text such as "1,234" counts as numeric.
		bool parsed = Double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out val);
		if (parsed)
			return StringAlignment.Far;
		return StringAlignment.Near;
	}

	protected virtual StringAlignment GetGeneralAlignment(string text)
	{
		return GetNumericAlignment(text);
	}

	/// <summary>
	/// Numeric text aligns Far and other text Near; for 90 and 270 degree rotation the result is
	/// inverted again, to match the Near/Far mapping in ConfigureStringFormat.
	/// </summary>
	protected virtual StringAlignment GetGeneralAlignment(Style2 style, string text)
	{
		StringAlignment align = GetNumericAlignment(text);
		RotationEnum rot = (RotationEnum)style.GetAttribute(StyleAttributesEnum.Rotation);
		if (rot == RotationEnum.Rotate90 || rot == RotationEnum.Rotate270)
		{
			align = _invertAlign(align);
		}
		return align;
	}

	/// <summary>
	/// Margins larger than the rectangle give a negative width or height, and the drawing methods
	/// then skip the content.
	/// </summary>
	public static Rectangle DeflateByMargins(Rectangle rc, Margins margins)
	{
		rc.X += margins.Left;
		rc.Y += margins.Top;
		rc.Width -= (margins.Left + margins.Right);
		rc.Height -= (margins.Top + margins.Bottom);
		return rc;
	}
	#endregion
	#endregion
}
#endregion
