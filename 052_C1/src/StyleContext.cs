/*
 * Keeps a registry of named styles in a Hashtable, plus a root base style seeded with default
 * attributes, and uses a style's attributes to measure and paint a box of text and an optional
 * image. Painting goes from the outside in: fill the background through the border, deflate by
 * margins, resolve and draw the border, shrink to the border's client area, deflate by padding,
 * then DrawContent places the image first and the text in the rectangle left over. MeasureSize
 * adds up the same layers from the inside out. All text layout goes through one static
 * StringFormat that ApplyStringFormat rewrites just before each measure or draw. Removing or
 * clearing styles raises the Changed event.
 */
using C1.Util.Styles;
using C1.Util.Styles.Borders;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Acts both as the owner of the style registry and as the renderer that turns a style's attributes
/// into drawing calls, so subclasses can override layout and drawing step by step.
/// </summary>
internal class StyleContext
{
    /// <summary>
    /// Root style with no parent that receives every default attribute in InitializeDefaults; it is
    /// reached through GetBaseStyle rather than by name lookup in Styles.
    /// </summary>
    protected internal Style2 BaseStyle;
    /// <summary>
    /// Maps style name to style; Hashtable.Add throws ArgumentException on a duplicate key, so
    /// registering an existing name fails instead of replacing it.
    /// </summary>
    protected internal Hashtable Styles;
    /// <summary>
    /// Where GenerateStyleName starts its search; it is reset to 0 when a named style is added or
    /// any style is removed or cleared, so the next search begins again at "Style1".
    /// </summary>
    private int styleCounter;
    /// <summary>
    /// Shared by every instance; ApplyStringFormat overwrites its trimming, flags, alignments and
    /// tab stops each time, so a format taken from GetStringFormat changes under the caller on the
    /// next measure or draw.
    /// </summary>
    protected internal static StringFormat TextFormat = new StringFormat();
    /// <summary>
    /// Fallback constraint that MeasureSize uses for any requested dimension that is negative or at
    /// least 10000; this class never assigns it, so it stays zero unless other code sets it.
    /// </summary>
    protected internal SizeF DefaultSize;
    /// <summary>
    /// Backing delegate for the Changed event; the event accessors swap it with compare-exchange
    /// loops.
    /// </summary>
    private StateChangedHandler StyleChanged;

    public StyleContext()
    {
        // Styles and BaseStyle must exist before the virtual InitializeDefaults runs, because it
        // writes into BaseStyle's attributes.
        this.Styles = new Hashtable();
        this.BaseStyle = new Style2(this, "Base", null);
        this.InitializeDefaults();
    }

    /// <summary>
    /// Attribute keys are the enum member names as strings. BackColor and ForeColor are stored as
    /// brushes, not colors, which the SolidBrush casts in the gradient, hatch and border-color code
    /// rely on. BackColor2 starts as Color.Empty, so gradients and hatches draw nothing special
    /// until it is set, and Spacing is a boxed int that the layout code unboxes as int.
    /// </summary>
    public virtual void InitializeDefaults()
    {
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.BackColor.ToString(), SystemBrushes.Window);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.ForeColor.ToString(), SystemBrushes.WindowText);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.Opaque.ToString(), true);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.Font.ToString(), Control.DefaultFont);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.Trimming.ToString(), StringTrimming.Character);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.Wrap.ToString(), true);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.VerticalText.ToString(), false);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.Margins.ToString(), new Margins(0, 0, 0, 0));
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.Padding.ToString(), new Margins(0, 0, 0, 0));
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.Border.ToString(), new Border2());
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.AlignHorz.ToString(), C1.Util.Styles.AlignHorzEnum.General);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.AlignVert.ToString(), C1.Util.Styles.AlignVertEnum.Top);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.AlignImage.ToString(), C1.Util.Styles.AlignImageEnum.Left);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.Spacing.ToString(), 2);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.Rotation.ToString(), C1.Util.Styles.RotationEnum.Rotate0);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.BackColor2.ToString(), Color.Empty);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.GradientStyle.ToString(), C1.Util.Styles.GradientStyleEnum.None);
        this.BaseStyle.Attributes.Add(C1.Util.Styles.StyleAttributesEnum.HatchStyle.ToString(), C1.Util.Styles.HatchStyleEnum.None);
    }

    /// <summary>
    /// Integer division truncating toward zero; a zero divisor throws DivideByZeroException.
    /// </summary>
    internal int Divide(int dividend, int divisor)
    {
        return (dividend / divisor);
    }

    /// <summary>
    /// Rounds toward zero: Half(7) is 3 and Half(-7) is -3, which is how GetImageRectangle splits
    /// odd free space.
    /// </summary>
    internal int Half(int value)
    {
        return this.Divide(value, 2);
    }

    /// <summary>
    /// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
    /// </summary>
    internal int ToInt(float value)
    {
        return (int) value;
    }

    internal int TruncateToInt(double value)
    {
        return (int) value;
    }

    /// <summary>
    /// Writes straight into the base style's attribute collection, so the value applies to every
    /// style that inherits from the base.
    /// </summary>
    protected virtual void AddAttribute(string name, object value)
    {
        this.BaseStyle.Attributes.Add(name, value);
    }

    /// <summary>
    /// Raises the event with this context as sender; nothing happens when no handler is attached.
    /// </summary>
    public virtual void OnStyleChanged(ValueChangedEventArgs args)
    {
        if (this.StyleChanged != null)
        {
            this.StyleChanged(this, args);
        }
    }

    /// <summary>
    /// Wraps a plain text description of the change in ValueChangedEventArgs and raises
    /// StyleChanged with it.
    /// </summary>
    public virtual void NotifyMessage(string message)
    {
        ValueChangedEventArgs args = new ValueChangedEventArgs(message);
        this.OnStyleChanged(args);
    }

    /// <summary>
    /// A null name gets a generated "StyleN" name; an explicit name resets the counter instead. The
    /// parent may be null. A duplicate name throws from Hashtable.Add, and unlike removal, adding
    /// raises no Changed event.
    /// </summary>
    public Style2 AddStyle(string name, Style2 parent)
    {
        if (name != null)
        {
            this.ResetStyleCounter();
        }
        else
        {
            name = this.GenerateStyleName();
        }
        Style2 style = new Style2(this, name, parent);
        this.Styles.Add(name, style);
        return style;
    }

    /// <summary>
    /// GetStyle throws ArgumentException for an unknown parent name before any style is created, so
    /// a failed call leaves the registry unchanged.
    /// </summary>
    public Style2 AddChildStyle(string name, string parentName)
    {
        return this.AddStyle(name, this.GetStyle(parentName));
    }

    /// <summary>
    /// Creates a registered style with no parent.
    /// </summary>
    public Style2 CreateStyle(string name)
    {
        return this.AddStyle(name, null);
    }

    /// <summary>
    /// Both arguments null, so the name comes from GenerateStyleName; for example, with Style1 and
    /// Style2 taken and the counter at 0, it returns a style named Style3.
    /// </summary>
    public Style2 AddAnonymousStyle()
    {
        return this.AddStyle(null, null);
    }

    /// <summary>
    /// Throws ArgumentException through GetStyle when the name is not registered.
    /// </summary>
    public void RemoveStyleByName(string name)
    {
        this.RemoveStyle(this.GetStyle(name));
    }

    /// <summary>
    /// Children of the removed style are re-parented to its own parent so their inheritance chain
    /// skips it: with A as parent of B and B as parent of C, removing B makes A the parent of C.
    /// Removal is keyed by the style's own name, and the Changed event reports "removed " plus that
    /// name.
    /// </summary>
    public void RemoveStyle(Style2 style)
    {
        Style2 parent = style.GetParent();
        foreach (Style2 child in this.GetStyles())
        {
            if (child.GetParent() == style)
            {
                child.SetParent(parent);
            }
        }
        string key = style.GetName();
        this.Styles.Remove(key);
        this.ResetStyleCounter();
        this.NotifyMessage("removed " + key);
    }

    /// <summary>
    /// Empties the registry; BaseStyle is held in its own field and is not cleared.
    /// </summary>
    public void ClearStyles()
    {
        this.Styles.Clear();
        this.ResetStyleCounter();
        this.NotifyMessage("clear all styles");
    }

    public int GetStyleCount()
    {
        return this.Styles.Count;
    }

    public Style2 GetBaseStyle()
    {
        return this.BaseStyle;
    }

    /// <summary>
    /// The Hashtable indexer returns null for a missing key, which is turned into an
    /// ArgumentException with a localized message; a null name makes the indexer throw
    /// ArgumentNullException instead.
    /// </summary>
    public Style2 GetStyle(string name)
    {
        if (this.Styles[name] == null)
        {
            throw new ArgumentException(Localizer.GetString("Style") + " '" + name + "' " + Localizer.GetString("not defined"));
        }
        return (Style2) this.Styles[name];
    }

    public bool HasStyle(string name)
    {
        return this.Styles.Contains(name);
    }

    /// <summary>
    /// Returns the live Values collection, not a copy, so adding or removing styles while
    /// enumerating it breaks the enumeration.
    /// </summary>
    public ICollection GetStyles()
    {
        return this.Styles.Values;
    }

    /// <summary>
    /// Applies the same layering as Draw without painting. For example, bounds (0,0,100,40) with
    /// margins of 2 and padding of 3 on every side and no border give (5,5,90,30).
    /// </summary>
    public virtual Rectangle GetContentRectangle(Style2 style, Rectangle bounds)
    {
        Margins margins = (Margins) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Margins);
        bounds = DeflateByMargins(bounds, margins);
        Border2 border = (Border2) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Border);
        if (border.Style != C1.Util.Styles.Borders.BorderStyleEnum.None)
        {
            bounds = border.GetClientRectangle(bounds);
        }
        margins = (Margins) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Padding);
        return DeflateByMargins(bounds, margins);
    }

    /// <summary>
    /// BackColor must hold a SolidBrush or the cast throws. The offset and inflate together move
    /// the left and top edges out by 2 and leave the right and bottom edges where they were:
    /// (10,10,50,20) becomes (8,8,52,22).
    /// </summary>
    private Brush CreateBackGradientBrush(Style2 style, Rectangle bounds, GradientStyleEnum gradientStyle)
    {
        Color color = ((SolidBrush) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor)).Color;
        Color color2 = (Color) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor2);
        bounds.Offset(-1, -1);
        bounds.Inflate(1, 1);
        return CreateGradientBrush(color, color2, bounds, gradientStyle);
    }

    /// <summary>
    /// Returns null when there is no hatch style or BackColor2 is empty, so the caller falls back
    /// to the plain BackColor brush. BackColor2 is the hatch foreground and BackColor its
    /// background, and the enum value is cast to HatchStyle by number.
    /// </summary>
    private Brush CreateHatchBrush(Style2 style, HatchStyleEnum hatchStyle)
    {
        Color color = ((SolidBrush) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor)).Color;
        Color color2 = (Color) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor2);
        if ((hatchStyle == C1.Util.Styles.HatchStyleEnum.None) || color2.IsEmpty)
        {
            return null;
        }
        return new HatchBrush((HatchStyle) hatchStyle, color2, color);
    }

    /// <summary>
    /// Returns null when either color is empty or the bounds are 1 pixel or less in either
    /// direction, and also for any style not handled below, including None. Linear styles only set
    /// the start and end points and fall through to the LinearGradientBrush at the end, while the
    /// path styles return their brush from inside the switch. The caller owns the returned brush
    /// and disposes it.
    /// </summary>
    public static Brush CreateGradientBrush(Color color1, Color color2, Rectangle bounds, C1.Util.Styles.GradientStyleEnum gradientStyle)
    {
        Point start = new Point();
        Point end = new Point();
        if ((color1.IsEmpty || color2.IsEmpty) || ((bounds.Width <= 1) || (bounds.Height <= 1)))
        {
            return null;
        }
        switch (gradientStyle)
        {
            case C1.Util.Styles.GradientStyleEnum.Horizontal:
                start.X = bounds.Left;
                start.Y = bounds.Top;
                end.X = bounds.Right;
                end.Y = bounds.Top;
                break;

            case C1.Util.Styles.GradientStyleEnum.Vertical:
                start.X = bounds.Left;
                start.Y = bounds.Top;
                end.X = bounds.Left;
                end.Y = bounds.Bottom;
                break;

            // Runs from the bottom-left corner to the top-right corner; DiagonalBack below runs
            // from top-left to bottom-right.
            case C1.Util.Styles.GradientStyleEnum.Diagonal:
                start.X = bounds.Left;
                start.Y = bounds.Bottom;
                end.X = bounds.Right;
                end.Y = bounds.Top;
                break;

            case C1.Util.Styles.GradientStyleEnum.DiagonalBack:
                start.X = bounds.Left;
                start.Y = bounds.Top;
                end.X = bounds.Right;
                end.Y = bounds.Bottom;
                break;

            // Builds an ellipse whose axes keep the rectangle's aspect ratio and pass through its
            // corners, so color2 reaches the corners. For 100x50 bounds the half sizes are 50 and
            // 25 and the ratio squared is 4, so the width is sqrt(2500+2500), truncated to 70,
            // plus 1, giving 71, and the height is sqrt(625+625), truncated to 35, plus 1, giving
            // 36. The result is a 142x72 ellipse centered on the bounds.
            case C1.Util.Styles.GradientStyleEnum.Radial:
            {
                int x = (bounds.Left + bounds.Right) / 2;
                int y = (bounds.Top + bounds.Bottom) / 2;
                GraphicsPath path = new GraphicsPath();
                double ratio = ((double) bounds.Width) / ((double) bounds.Height);
                ratio *= ratio;
                // bounds.Width / 2 is integer division done before the conversion to double, so
                // odd sizes lose their half pixel.
                double halfWidth = bounds.Width / 2;
                halfWidth *= halfWidth;
                double halfHeight = bounds.Height / 2;
                halfHeight *= halfHeight;
                int width = ((int) Math.Sqrt(halfWidth + (ratio * halfHeight))) + 1;
                int height = ((int) Math.Sqrt((halfWidth / ratio) + halfHeight)) + 1;
                path.AddEllipse(x - width, y - height, width * 2, height * 2);
                PathGradientBrush radialBrush = new PathGradientBrush(path);
                path.Dispose();
                radialBrush.CenterPoint = new PointF((float) x, (float) y);
                radialBrush.CenterColor = color1;
                radialBrush.SurroundColors = new Color[] { color2 };
                return radialBrush;
            }
            // Four corner points, all color2, with color1 at the rectangle's midpoint, so the
            // color fades outward toward every edge.
            case C1.Util.Styles.GradientStyleEnum.FromCenter:
            {
                PathGradientBrush centerBrush = new PathGradientBrush(new Point[] { new Point(bounds.Left, bounds.Top), new Point(bounds.Left, bounds.Bottom), new Point(bounds.Right, bounds.Bottom), new Point(bounds.Right, bounds.Top) }) {
                    CenterPoint = new PointF((float) ((bounds.Left + bounds.Right) / 2), (float) ((bounds.Top + bounds.Bottom) / 2)),
                    CenterColor = color1,
                    SurroundColors = new Color[] { color2, color2, color2, color2 }
                };
                return centerBrush;
            }
            // Adds midpoints on the left and right edges colored color1 while the corners get
            // color2, so color1 runs along the horizontal middle line and fades to color2 at the
            // top and bottom. CenterPoint is left at the brush's default.
            case C1.Util.Styles.GradientStyleEnum.VerticalCenter:
            {
                int y = (bounds.Top + bounds.Bottom) / 2;
                PathGradientBrush verticalBrush = new PathGradientBrush(new Point[] { new Point(bounds.Left, bounds.Top), new Point(bounds.Left, y), new Point(bounds.Left, bounds.Bottom), new Point(bounds.Right, bounds.Bottom), new Point(bounds.Right, y), new Point(bounds.Right, bounds.Top) }) {
                    CenterColor = color1,
                    SurroundColors = new Color[] { color2, color1, color2, color2, color1, color2 }
                };
                return verticalBrush;
            }
            // Mirrors VerticalCenter with midpoints on the top and bottom edges, so color1 runs
            // down the vertical middle line and fades to color2 at the left and right edges.
            case C1.Util.Styles.GradientStyleEnum.HorizontalCenter:
            {
                int x = (bounds.Left + bounds.Right) / 2;
                PathGradientBrush horizontalBrush = new PathGradientBrush(new Point[] { new Point(bounds.Left, bounds.Top), new Point(bounds.Left, bounds.Bottom), new Point(x, bounds.Bottom), new Point(bounds.Right, bounds.Bottom), new Point(bounds.Right, bounds.Top), new Point(x, bounds.Top) }) {
                    CenterColor = color1,
                    SurroundColors = new Color[] { color2, color2, color1, color2, color2, color1 }
                };
                return horizontalBrush;
            }
            // The top-left and bottom-right corners get color1, so color1 lies along that diagonal
            // and fades toward the other two corners; DiagonalBackCenter below swaps which pair of
            // corners gets color1.
            case C1.Util.Styles.GradientStyleEnum.DiagonalCenter:
            {
                PathGradientBrush diagonalBrush = new PathGradientBrush(new Point[] { new Point(bounds.Left, bounds.Top), new Point(bounds.Left, bounds.Bottom), new Point(bounds.Right, bounds.Bottom), new Point(bounds.Right, bounds.Top) }) {
                    CenterColor = color1,
                    SurroundColors = new Color[] { color1, color2, color1, color2 }
                };
                return diagonalBrush;
            }
            case C1.Util.Styles.GradientStyleEnum.DiagonalBackCenter:
            {
                PathGradientBrush diagonalBackBrush = new PathGradientBrush(new Point[] { new Point(bounds.Left, bounds.Top), new Point(bounds.Left, bounds.Bottom), new Point(bounds.Right, bounds.Bottom), new Point(bounds.Right, bounds.Top) }) {
                    CenterColor = color1,
                    SurroundColors = new Color[] { color2, color1, color2, color1 }
                };
                return diagonalBackBrush;
            }
            default:
                return null;
        }
        // Only the four linear styles reach this point, because every path style returns inside
        // the switch.
        return new LinearGradientBrush(start, end, color1, color2);
    }

    /// <summary>
    /// Walks up the parent chain until the named brush attribute gives a color that is not
    /// Transparent. Any exception, such as a brush that is not a SolidBrush or a null style, stops
    /// the walk and returns the color reached so far. It returns Transparent if no style in the
    /// chain has a color.
    /// </summary>
    private Color GetInheritedColor(Style2 style, string attributeName)
    {
        Color color = Color.Transparent;
        do
        {
            try
            {
                color = ((SolidBrush) style.GetAttribute(attributeName)).Color;
            }
            catch (Exception)
            {
                break;
            }
            if (!color.Equals(Color.Transparent))
            {
                break;
            }
            style = style.GetParent();
        }
        while (style != null);
        return color;
    }

    /// <summary>
    /// Acts only on a Transparent border color. Solid, dotted and dashed borders take the inherited
    /// ForeColor; every other style takes the inherited BackColor. It changes the Border2 object
    /// held by the style in place and returns true only when the color actually changed, so the
    /// caller knows to set it back to Transparent after drawing.
    /// </summary>
    private bool ResolveBorderColor(Style2 style, Border2 border)
    {
        if (border.Color.Equals(Color.Transparent))
        {
            Color color = border.Color;
            switch (border.Style)
            {
                case C1.Util.Styles.Borders.BorderStyleEnum.Solid:
                case C1.Util.Styles.Borders.BorderStyleEnum.Dot:
                case C1.Util.Styles.Borders.BorderStyleEnum.Dash:
                    color = this.GetInheritedColor(style, "ForeColor");
                    break;

                default:
                    color = this.GetInheritedColor(style, "BackColor");
                    break;
            }
            if (!border.Color.Equals(color))
            {
                border.Color = color;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Paints only the border inside the margin-deflated bounds; there is no background fill and no
    /// resolution of a Transparent border color here.
    /// </summary>
    public virtual void DrawBorder(Style2 style, Graphics graphics, Rectangle bounds)
    {
        Margins margins = (Margins) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Margins);
        bounds = StyleContext.DeflateByMargins(bounds, margins);
        Border2 border = (Border2) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Border);
        border.Draw(graphics, bounds);
    }

    /// <summary>
    /// Same layout as Draw without rotation, except that border.Draw is never called, so the
    /// border's space is taken out of the content area but no border is painted.
    /// </summary>
    public virtual void DrawBox(Style2 style, Graphics graphics, Rectangle bounds, string text, Image image)
    {
        Border2 border = (Border2) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Border);
        // When Opaque is false no background is painted and only the content is drawn.
        if ((bool) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Opaque))
        {
            Brush backBrush;
            Brush brush;
            GradientStyleEnum gradientStyle = (GradientStyleEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.GradientStyle);
            HatchStyleEnum hatchStyle = (HatchStyleEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.HatchStyle);
            if (gradientStyle != GradientStyleEnum.None)
            {
                brush = this.CreateBackGradientBrush(style, bounds, gradientStyle);
            }
            else
            {
                brush = this.CreateHatchBrush(style, hatchStyle);
            }
            // The fallback BackColor brush belongs to the style and is not disposed; only a brush
            // created here is disposed after the fill.
            if (brush == null)
            {
                backBrush = (Brush) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor);
                border.Fill(graphics, backBrush, bounds);
            }
            else
            {
                border.Fill(graphics, brush, bounds);
                brush.Dispose();
            }
        }
        Margins margins = (Margins) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Margins);
        bounds = DeflateByMargins(bounds, margins);
        bool colorResolved = this.ResolveBorderColor(style, border);
        if (border.Style != C1.Util.Styles.Borders.BorderStyleEnum.None)
        {
            bounds = border.GetClientRectangle(bounds);
        }
        // Puts the border color back to Transparent so the next draw resolves it again from the
        // style chain.
        if (colorResolved)
        {
            border.Color = Color.Transparent;
        }
        margins = (Margins) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Padding);
        bounds = DeflateByMargins(bounds, margins);
        this.DrawContent(style, graphics, bounds, text, image);
    }

    /// <summary>
    /// NaN as the angle means no extra rotation is applied.
    /// </summary>
    public virtual void Draw(Style2 style, Graphics graphics, Rectangle bounds, string text, Image image)
    {
        this.Draw(style, graphics, bounds, text, image, double.NaN);
    }

    /// <summary>
    /// A NaN center makes the main overload rotate about the left edge at mid-height.
    /// </summary>
    public virtual void Draw(Style2 style, Graphics graphics, Rectangle bounds, string text, Image image, double angle)
    {
        this.Draw(style, graphics, bounds, text, image, angle, new PointF(float.NaN, float.NaN));
    }

    /// <summary>
    /// With an angle, the graphics state is saved and the transform is rotated about the given
    /// center, or about the left edge at mid-height. Angles between 90 and 270 degrees, after
    /// negative values are normalized, get an extra 180-degree turn about the middle of the bounds.
    /// For example, -120 becomes 240 for this test, so the content is flipped as well. The state is
    /// restored at the end.
    /// </summary>
    public virtual void Draw(Style2 style, Graphics graphics, Rectangle bounds, string text, Image image, double angle, PointF center)
    {
        Margins margins;
        Border2 border = (Border2) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Border);
        GraphicsState state = null;
        Matrix matrix = null;
        if (!double.IsNaN(angle))
        {
            state = graphics.Save();
            matrix = graphics.Transform.Clone();
            PointF rotationCenter = (float.IsNaN(center.X) || float.IsNaN(center.Y)) ? new PointF(((float) bounds.X), ((float) bounds.Y) + (0.5f * bounds.Height)) : center;
            float degrees = (float) angle;
            matrix.RotateAt(degrees, rotationCenter);
            // Only the flip test uses the normalized value; RotateAt above already used the
            // original angle.
            if (degrees < 0f)
            {
                degrees += 360f;
            }
            if ((degrees > 90f) && (degrees < 270f))
            {
                PointF midPoint = new PointF((float) (bounds.Left + (bounds.Width / 2)), (float) (bounds.Top + (bounds.Height / 2)));
                matrix.RotateAt(180f, midPoint);
            }
            graphics.Transform = matrix;
        }
        // The background fill uses the same order as DrawBox: gradient first, then hatch, then the
        // solid BackColor brush when neither produced a brush.
        if ((bool) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Opaque))
        {
            Brush backBrush;
            Brush brush;
            GradientStyleEnum gradientStyle = (GradientStyleEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.GradientStyle);
            HatchStyleEnum hatchStyle = (HatchStyleEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.HatchStyle);
            if (gradientStyle != GradientStyleEnum.None)
            {
                brush = this.CreateBackGradientBrush(style, bounds, gradientStyle);
            }
            else
            {
                brush = this.CreateHatchBrush(style, hatchStyle);
            }
            if (brush == null)
            {
                backBrush = (Brush) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor);
                border.Fill(graphics, backBrush, bounds);
            }
            else
            {
                border.Fill(graphics, brush, bounds);
                brush.Dispose();
            }
        }
        margins = (Margins) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Margins);
        bounds = DeflateByMargins(bounds, margins);
        bool colorResolved = this.ResolveBorderColor(style, border);
        // The border is drawn on the margin-deflated bounds, using the color resolved just above,
        // before the rectangle is shrunk to the border's client area.
        border.Draw(graphics, bounds);
        if (border.Style != C1.Util.Styles.Borders.BorderStyleEnum.None)
        {
            bounds = border.GetClientRectangle(bounds);
        }
        if (colorResolved)
        {
            border.Color = Color.Transparent;
        }
        margins = (Margins) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Padding);
        bounds = DeflateByMargins(bounds, margins);
        // The rotate flag is true only when no angle was given, so an explicit angle turns off the
        // style's Rotation attribute in DrawText, though ApplyStringFormat still uses that
        // attribute for alignment.
        this.DrawContent(style, graphics, bounds, text, image, double.IsNaN(angle));
        // Dispose the cloned matrix and restore the saved state only when the rotation branch
        // created them.
        if (matrix != null)
        {
            matrix.Dispose();
        }
        if (state != null)
        {
            graphics.Restore(state);
        }
    }

    public virtual void Draw(Style2 style, Graphics graphics, Rectangle bounds, string text)
    {
        this.Draw(style, graphics, bounds, text, null);
    }

    public virtual void Draw(Style2 style, Graphics graphics, Rectangle bounds, Image image)
    {
        this.Draw(style, graphics, bounds, null, image);
    }

    /// <summary>
    /// The size argument is a constraint for text measuring; any dimension that is negative or at
    /// least 10000 is replaced by DefaultSize. The result is margins plus padding plus the ceiling
    /// of the measured text, plus the image. For example, margins of 1 and padding of 2 with text
    /// measuring 40.3x13.2 round up to 41x14 and give 47x20.
    /// </summary>
    public virtual SizeF MeasureSize(Style2 style, Graphics graphics, SizeF size, string text, Image image)
    {
        SizeF result = SizeF.Empty;
        // Keeps the constraint from before the DefaultSize substitution; only the Scale image
        // branch uses it.
        SizeF requested = size;
        if ((size.Height < 0f) || (size.Height >= 10000f))
        {
            size.Height = this.DefaultSize.Height;
        }
        if ((size.Width < 0f) || (size.Width >= 10000f))
        {
            size.Width = this.DefaultSize.Width;
        }
        Margins margins = (Margins) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Margins);
        result.Width += margins.Left + margins.Right;
        result.Height += margins.Top + margins.Bottom;
        margins = (Margins) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Padding);
        result.Width += margins.Left + margins.Right;
        result.Height += margins.Top + margins.Bottom;
        if ((text != null) && (text.Length > 0))
        {
            Font font = (Font) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Font);
            this.ApplyStringFormat(style, text, graphics, font);
            RotationEnum rotation = (RotationEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Rotation);
            // For quarter-turn rotations the constraint is swapped before measuring and the
            // measured size swapped back, so the text is wrapped against the dimension it will
            // actually run along.
            if ((rotation == RotationEnum.Rotate90) || (rotation == RotationEnum.Rotate270))
            {
                if ((rotation == RotationEnum.Rotate90) || (rotation == RotationEnum.Rotate270))
                {
                    float height = size.Height;
                    size.Height = size.Width;
                    size.Width = height;
                }
                size = graphics.MeasureString(text, font, size, TextFormat);
                if ((rotation == RotationEnum.Rotate90) || (rotation == RotationEnum.Rotate270))
                {
                    float measuredHeight = size.Height;
                    size.Height = size.Width;
                    size.Width = measuredHeight;
                }
            }
            else
            {
                size = graphics.MeasureString(text, font, size, TextFormat);
            }
            size.Width = (float) Math.Ceiling((double) size.Width);
            size.Height = (float) Math.Ceiling((double) size.Height);
            result.Width += size.Width;
            result.Height += size.Height;
        }
        // When there is no text, size still holds the constraint, and the image branches compare
        // the image against that instead of a measured text size.
        if (image != null)
        {
            AlignImageEnum alignImage = (AlignImageEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignImage);
            int spacing = (int) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Spacing);
            // A side image adds its width plus spacing and raises the height only by the amount it
            // is taller than the text. With 41x14 text, a 16x16 image and spacing 2, the width
            // grows by 18 and the height by 2.
            if ((alignImage == AlignImageEnum.Left) || (alignImage == AlignImageEnum.Right))
            {
                result.Width += image.Width + spacing;
                if (image.Height > size.Height)
                {
                    result.Height += image.Height - size.Height;
                }
            }
            else if ((alignImage == AlignImageEnum.Top) || (alignImage == AlignImageEnum.Bottom))
            {
                result.Height += image.Height + spacing;
                if (image.Width > size.Width)
                {
                    result.Width += image.Width - size.Width;
                }
            }
            else if (alignImage == AlignImageEnum.Scale)
            {
                size = requested;
                if ((size.Width * image.Height) > (size.Height * image.Width))
                {
                    size.Width = (size.Height * image.Width) / image.Height;
                }
                else
                {
                    size.Height = (size.Width * image.Height) / image.Width;
                }
                // IsEmpty holds only when both dimensions are zero, that is when margins, padding
                // and text added nothing.
                if (result.IsEmpty)
                {
                    result = size;
                }
                else
                {
                    if (result.Width < size.Width)
                    {
                        result.Width = size.Width;
                    }
                    if (result.Height < size.Height)
                    {
                        result.Height = size.Height;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// A width of -1 is below zero, so MeasureSize substitutes DefaultSize.Width; the float result
    /// is truncated to int.
    /// </summary>
    public virtual int MeasureWidth(Style2 style, Graphics graphics, int height, string text, Image image)
    {
        return (int) this.MeasureSize(style, graphics, new SizeF(-1f, (float) height), text, image).Width;
    }

    public virtual int MeasureWidth(Style2 style, Graphics graphics, string text, Image image)
    {
        return (int) this.MeasureSize(style, graphics, new SizeF(-1f, -1f), text, image).Width;
    }

    /// <summary>
    /// Adds the border's margins plus its largest radius, capped at the content width. With a width
    /// of 50, side margins of 1 and a radius of 8, the result is 50+2+8 = 60.
    /// </summary>
    public virtual int MeasureWidthWithBorder(Style2 style, Graphics graphics, int height, string text, Image image)
    {
        int width = this.MeasureWidth(style, graphics, height, text, image);
        Border2 border = (Border2) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Border);
        if (border.Style != C1.Util.Styles.Borders.BorderStyleEnum.None)
        {
            Margins margins = border.GetMargins();
            int radius = Math.Min(border.GetMaxRadius(), width);
            width += (margins.Left + margins.Right) + radius;
        }
        return width;
    }

    public virtual int MeasureWidthWithBorder(Style2 style, Graphics graphics, string text, Image image)
    {
        // Passes -1 as the height so MeasureSize substitutes DefaultSize.Height.
        return this.MeasureWidthWithBorder(style, graphics, -1, text, image);
    }

    public virtual int MeasureHeight(Style2 style, Graphics graphics, int width, string text, Image image)
    {
        return (int) this.MeasureSize(style, graphics, new SizeF(width, -1f), text, image).Height;
    }

    /// <summary>
    /// Here the radius is capped at half the content height: a height of 10 with a radius of 8 adds
    /// only 5 besides the margins.
    /// </summary>
    public virtual int MeasureHeightWithBorder(Style2 style, Graphics graphics, int width, string text, Image image)
    {
        int height = this.MeasureHeight(style, graphics, width, text, image);
        Border2 border = (Border2) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Border);
        if (border.Style != C1.Util.Styles.Borders.BorderStyleEnum.None)
        {
            Margins margins = border.GetMargins();
            int radius = Math.Min(border.GetMaxRadius(), height / 2);
            height += (margins.Top + margins.Bottom) + radius;
        }
        return height;
    }

    /// <summary>
    /// Unlike the width and height variants, the radius is not capped here; it is added twice to
    /// the width and once to the height.
    /// </summary>
    public virtual SizeF MeasureSizeWithBorder(Style2 style, Graphics graphics, SizeF size, string text, Image image)
    {
        SizeF result = this.MeasureSize(style, graphics, size, text, image);
        Border2 border = (Border2) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Border);
        if (border.Style != C1.Util.Styles.Borders.BorderStyleEnum.None)
        {
            Margins margins = border.GetMargins();
            int radius = border.GetMaxRadius();
            result.Width += (margins.Left + margins.Right) + (radius * 2);
            result.Height += (margins.Top + margins.Bottom) + radius;
        }
        return result;
    }

    public virtual void DrawContent(Style2 style, Graphics graphics, Rectangle bounds, string text, Image image)
    {
        this.DrawContent(style, graphics, bounds, text, image, true);
    }

    /// <summary>
    /// Does nothing when the bounds are empty or there is neither text nor image. The image is
    /// drawn in the full bounds, and the text area is reduced by GetRemainingRectangle only when
    /// both are present.
    /// </summary>
    public virtual void DrawContent(Style2 style, Graphics graphics, Rectangle bounds, string text, Image image, bool rotate)
    {
        if ((bounds.Width > 0) && (bounds.Height > 0))
        {
            bool hasImage = image != null;
            bool hasText = (text != null) && (text.Length > 0);
            if (hasImage || hasText)
            {
                if (hasImage)
                {
                    this.DrawImage(style, graphics, bounds, image);
                }
                if (hasImage && hasText)
                {
                    bounds = this.GetRemainingRectangle(style, bounds, image);
                }
                if (hasText)
                {
                    this.DrawText(style, graphics, bounds, text, rotate);
                }
            }
        }
    }

    /// <summary>
    /// Stretch scales the image to the bounds, Tile fills them with a texture brush and Hide draws
    /// nothing. Every other alignment draws into the rectangle from GetImageRectangle. Scale
    /// resizes the whole image into that rectangle, while the rest copy the image's top-left part
    /// at 1:1, cropping whatever does not fit.
    /// </summary>
    public virtual void DrawImage(Style2 style, Graphics graphics, Rectangle bounds, Image image)
    {
        AlignImageEnum alignImage = (AlignImageEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignImage);
        switch (alignImage)
        {
            case AlignImageEnum.Stretch:
                graphics.DrawImage(image, bounds);
                break;

            case AlignImageEnum.Tile:
            {
                // The TextureBrush is created here and disposed once the fill is done.
                using (TextureBrush brush = new TextureBrush(image))
                {
                    graphics.FillRectangle(brush, bounds);
                }
                break;
            }
            case AlignImageEnum.Hide:
                break;

            default:
            {
                Rectangle imageRect = this.GetImageRectangle(style, bounds, image);
                if ((imageRect.Width > 0) && (imageRect.Height > 0))
                {
                    if (alignImage == AlignImageEnum.Scale)
                    {
                        graphics.DrawImage(image, imageRect);
                        break;
                    }
                    // The source rectangle has the destination's size in pixels, so the image is
                    // never resized here, only cropped.
                    Rectangle srcRect = new Rectangle(0, 0, imageRect.Width, imageRect.Height);
                    graphics.DrawImage(image, imageRect, srcRect, GraphicsUnit.Pixel);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Uses the style's Rotation attribute.
    /// </summary>
    public virtual void DrawText(Style2 style, Graphics graphics, Rectangle bounds, string text)
    {
        this.DrawText(style, graphics, bounds, text, true);
    }

    /// <summary>
    /// The text must not be null because text.Length is read first; DrawContent checks this before
    /// calling. ApplyStringFormat runs before the vertical flag is read, so the flag reflects this
    /// style.
    /// </summary>
    public virtual void DrawText(Style2 style, Graphics graphics, Rectangle bounds, string text, bool rotate)
    {
        if (((text.Length != 0) && (bounds.Width > 0)) && (bounds.Height > 0))
        {
            Font font = (Font) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Font);
            Brush brush = (Brush) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.ForeColor);
            this.ApplyStringFormat(style, text, graphics, font);
            RotationEnum rotation = rotate ? ((RotationEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Rotation)) : RotationEnum.Rotate0;
            bool vertical = (TextFormat.FormatFlags & StringFormatFlags.DirectionVertical) != 0;
            // Rotates about the center of the bounds. For 90 and 270 degrees the text rectangle is
            // given swapped dimensions around the same center, so that once rotated it covers the
            // original bounds. Bounds (0,0,100,20) give a center of (50,10) and a text rectangle
            // of (40,-40,20,100).
            if (rotate && (rotation != RotationEnum.Rotate0))
            {
                GraphicsState state = graphics.Save();
                Matrix matrix = graphics.Transform.Clone();
                RectangleF textBounds = bounds;
                PointF rotationCenter = new PointF(bounds.X + (0.5f * bounds.Width), bounds.Y + (0.5f * bounds.Height));
                float angle = 0f;
                switch (rotation)
                {
                    case RotationEnum.Rotate90:
                        angle = 90f;
                        textBounds.Width = bounds.Height;
                        textBounds.X = rotationCenter.X - (textBounds.Width / 2f);
                        textBounds.Height = bounds.Width;
                        textBounds.Y = rotationCenter.Y - (textBounds.Height / 2f);
                        // Vertical text gets fixed pixel shifts that differ for each rotation.
                        if (vertical)
                        {
                            textBounds.Y += 2f;
                        }
                        break;

                    case RotationEnum.Rotate180:
                        angle = 180f;
                        if (vertical)
                        {
                            textBounds.X -= 3f;
                        }
                        break;

                    case RotationEnum.Rotate270:
                        angle = 270f;
                        textBounds.Width = bounds.Height;
                        textBounds.X = rotationCenter.X - (textBounds.Width / 2f);
                        textBounds.Height = bounds.Width;
                        textBounds.Y = rotationCenter.Y - (textBounds.Height / 2f);
                        if (vertical)
                        {
                            textBounds.X -= 1f;
                            textBounds.Y += 1f;
                        }
                        break;
                }
                // The rotated transform is set only for this DrawString call; the matrix is
                // disposed and the saved state restored at once.
                matrix.RotateAt(angle, rotationCenter);
                graphics.Transform = matrix;
                graphics.DrawString(text, font, brush, textBounds, TextFormat);
                matrix.Dispose();
                graphics.Restore(state);
            }
            else
            {
                if (vertical)
                {
                    bounds.X -= 2;
                }
                graphics.DrawString(text, font, brush, bounds, TextFormat);
            }
        }
    }

    private void ResetStyleCounter()
    {
        this.styleCounter = 0;
    }

    /// <summary>
    /// Counts upward from the stored counter until a free name is found and stores the last number
    /// tried, so later calls resume from there without checking lower numbers again.
    /// </summary>
    protected virtual string GenerateStyleName()
    {
        int counter = this.styleCounter;
        string name = null;
        do
        {
            name = "Style" + (++counter);
        }
        while (this.HasStyle(name));
        this.styleCounter = counter;
        return name;
    }

    /// <summary>
    /// Returns the bounds unchanged for Hide, Stretch and Tile. Otherwise the image size is clipped
    /// to the bounds and shifted by half the free space on each axis that is not pinned by the
    /// alignment. Bounds (0,0,100,20) with a 16x16 image give (0,2,16,16) for Left and (42,2,16,16)
    /// for Center.
    /// </summary>
    protected virtual Rectangle GetImageRectangle(Style2 style, Rectangle bounds, Image image)
    {
        AlignImageEnum alignImage = (AlignImageEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignImage);
        if (((alignImage != AlignImageEnum.Hide) && (alignImage != AlignImageEnum.Stretch)) && (alignImage != AlignImageEnum.Tile))
        {
            int previousHeight;
            Rectangle rectangle = bounds;
            Size size = image.Size;
            if (size.Width < rectangle.Width)
            {
                rectangle.Width = size.Width;
            }
            if (size.Height < rectangle.Height)
            {
                rectangle.Height = size.Height;
            }
            int spaceY = bounds.Height - rectangle.Height;
            int spaceX = bounds.Width - rectangle.Width;
            switch (alignImage)
            {
                case AlignImageEnum.Left:
                    rectangle.Offset(0, this.Half(spaceY));
                    break;

                case AlignImageEnum.Top:
                    rectangle.Offset(this.Half(spaceX), 0);
                    break;

                case AlignImageEnum.Right:
                    rectangle.Offset(spaceX, this.Half(spaceY));
                    break;

                case AlignImageEnum.Bottom:
                    rectangle.Offset(this.Half(spaceX), spaceY);
                    break;

                case AlignImageEnum.Center:
                    rectangle.Offset(this.Half(spaceX), this.Half(spaceY));
                    break;

                // Fits the aspect ratio, then scales up when the image is smaller than the bounds
                // both ways. A 10x10 image in 100x50 bounds first tries a height of 100*10/10 =
                // 100, which is too tall, so it becomes 50x50, centered at (25,0). An image with
                // zero width or height makes Divide throw.
                case AlignImageEnum.Scale:
                    if ((rectangle.Width * size.Height) > (rectangle.Height * size.Width))
                    {
                        rectangle.Width = this.Divide(rectangle.Height * size.Width, size.Height);
                    }
                    else
                    {
                        rectangle.Height = this.Divide(rectangle.Width * size.Height, size.Width);
                    }
                    if ((rectangle.Width < bounds.Width) && (rectangle.Height < bounds.Height))
                    {
                        previousHeight = rectangle.Height;
                        rectangle.Height = (bounds.Width * rectangle.Height) / rectangle.Width;
                        if (rectangle.Height <= bounds.Height)
                        {
                            rectangle.Width = bounds.Width;
                        }
                        else
                        {
                            rectangle.Width = (rectangle.Width * bounds.Height) / previousHeight;
                            rectangle.Height = bounds.Height;
                        }
                    }
                    spaceY = bounds.Height - rectangle.Height;
                    spaceX = bounds.Width - rectangle.Width;
                    rectangle.Offset(this.Half(spaceX), this.Half(spaceY));
                    break;
            }
            return rectangle;
        }
        return bounds;
    }

    /// <summary>
    /// Removes the full image size plus spacing, not the clipped image rectangle, from the side the
    /// image is on. Bounds (0,0,100,20) with a 16-wide image and spacing 2 become (18,0,82,20) for
    /// Left. Center, Scale and Hide leave the bounds unchanged. The result can go negative, which
    /// DrawText treats as nothing to draw.
    /// </summary>
    protected virtual Rectangle GetRemainingRectangle(Style2 style, Rectangle bounds, Image image)
    {
        AlignImageEnum alignImage = (AlignImageEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignImage);
        if ((alignImage != AlignImageEnum.Stretch) && (alignImage != AlignImageEnum.Tile))
        {
            int spacing = (int) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Spacing);
            int imageWidth = image.Width + spacing;
            int imageHeight = image.Height + spacing;
            switch (alignImage)
            {
                case AlignImageEnum.Left:
                    bounds.X += imageWidth;
                    bounds.Width -= imageWidth;
                    break;

                case AlignImageEnum.Top:
                    bounds.Y += imageHeight;
                    bounds.Height -= imageHeight;
                    break;

                case AlignImageEnum.Right:
                    bounds.Width -= imageWidth;
                    break;

                case AlignImageEnum.Bottom:
                    bounds.Height -= imageHeight;
                    break;
            }
        }
        return bounds;
    }

    /// <summary>
    /// Swaps Near and Far; Center is returned unchanged.
    /// </summary>
    private StringAlignment FlipAlignment(StringAlignment alignment)
    {
        if (alignment == StringAlignment.Near)
        {
            alignment = StringAlignment.Far;
            return alignment;
        }
        if (alignment == StringAlignment.Far)
        {
            alignment = StringAlignment.Near;
        }
        return alignment;
    }

    /// <summary>
    /// Returns the shared static format after rewriting it for this style, not a separate copy.
    /// </summary>
    internal StringFormat GetStringFormat(Style2 style, string text, Graphics graphics, Font font)
    {
        this.ApplyStringFormat(style, text, graphics, font);
        return TextFormat;
    }

    /// <summary>
    /// FormatFlags is reset to 0 first so flags from the previous style do not carry over. With
    /// rotation 0 or 180, the horizontal alignment maps to Alignment and the vertical alignment to
    /// LineAlignment; with 90 or 270 the two axes swap and horizontal Near maps to LineAlignment
    /// Far. Vertical text then swaps the two, and 180 or 270 flips both. For example, Rotate270
    /// with Near and Top ends as LineAlignment Near and Alignment Far.
    /// </summary>
    protected virtual void ApplyStringFormat(Style2 style, string text, Graphics graphics, Font font)
    {
        TextFormat.Trimming = (StringTrimming) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Trimming);
        TextFormat.FormatFlags = 0;
        if ((bool) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Wrap))
        {
            TextFormat.FormatFlags &= ~StringFormatFlags.NoWrap;
        }
        else
        {
            TextFormat.FormatFlags |= StringFormatFlags.NoWrap;
        }
        bool vertical = (bool) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.VerticalText);
        if (vertical)
        {
            TextFormat.FormatFlags |= StringFormatFlags.DirectionVertical;
        }
        else
        {
            TextFormat.FormatFlags &= ~StringFormatFlags.DirectionVertical;
        }
        AlignHorzEnum alignHorz = (AlignHorzEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignHorz);
        AlignVertEnum alignVert = (AlignVertEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignVert);
        RotationEnum rotation = (RotationEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Rotation);
        switch (rotation)
        {
            case RotationEnum.Rotate0:
            case RotationEnum.Rotate180:
                switch (alignHorz)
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

                    // StringFormat has no justification, so Justify is laid out as Near, or as Far
                    // on the line axis when rotated.
                    case AlignHorzEnum.Justify:
                        TextFormat.Alignment = StringAlignment.Near;
                        break;

                    case AlignHorzEnum.General:
                        TextFormat.Alignment = this.GetGeneralAlignment(style, text);
                        break;
                }
                switch (alignVert)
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
                switch (alignHorz)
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
                        TextFormat.LineAlignment = this.GetGeneralAlignment(style, text);
                        break;
                }
                switch (alignVert)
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
        // Vertical text runs along the other axis, so the two alignments trade places before any
        // rotation flip.
        if (vertical)
        {
            StringAlignment alignment = TextFormat.Alignment;
            TextFormat.Alignment = TextFormat.LineAlignment;
            TextFormat.LineAlignment = alignment;
        }
        if ((rotation == RotationEnum.Rotate180) || (rotation == RotationEnum.Rotate270))
        {
            TextFormat.Alignment = this.FlipAlignment(TextFormat.Alignment);
            TextFormat.LineAlignment = this.FlipAlignment(TextFormat.LineAlignment);
        }
        // Sets tab stops every eight space widths, measured in this font, so the graphics argument
        // must not be null.
        SizeF spaceSize = graphics.MeasureString(" ", font);
        TextFormat.SetTabStops(0f, new float[] { 8f * spaceSize.Width });
    }

    /// <summary>
    /// Text that parses as a number under the current culture with NumberStyles.Any, which also
    /// accepts currency symbols, thousands separators and parentheses, aligns Far; anything else
    /// aligns Near. The outcome depends on the culture: "1,234.50" aligns Far under en-US.
    /// </summary>
    internal StringAlignment GetNumericAlignment(string text)
    {
        double value;
        if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value))
        {
            return StringAlignment.Far;
        }
        return StringAlignment.Near;
    }

    /// <summary>
    /// Ignores rotation; the style-aware overload below is the one ApplyStringFormat calls.
    /// </summary>
    protected virtual StringAlignment GetGeneralAlignment(string text)
    {
        return this.GetNumericAlignment(text);
    }

    /// <summary>
    /// The flip for 90 and 270 degrees matches ApplyStringFormat, where horizontal Far becomes
    /// LineAlignment Near, so numeric text still behaves like AlignHorz.Far when rotated.
    /// </summary>
    protected virtual StringAlignment GetGeneralAlignment(Style2 style, string text)
    {
        StringAlignment alignment = this.GetNumericAlignment(text);
        RotationEnum rotation = (RotationEnum) style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Rotation);
        if ((rotation == RotationEnum.Rotate90) || (rotation == RotationEnum.Rotate270))
        {
            alignment = this.FlipAlignment(alignment);
        }
        return alignment;
    }

    /// <summary>
    /// Rectangle is a struct, so only the copy is changed. (0,0,100,40) with left 2, top 3, right 4
    /// and bottom 5 becomes (2,3,94,32); large margins can leave a negative width or height.
    /// </summary>
    public static Rectangle DeflateByMargins(Rectangle bounds, Margins margins)
    {
        bounds.X += margins.Left;
        bounds.Y += margins.Top;
        bounds.Width -= margins.Left + margins.Right;
        bounds.Height -= margins.Top + margins.Bottom;
        return bounds;
    }

    public event StateChangedHandler Changed
    {
        // Combines the handler with the delegate it read and stores the result only if the field
        // still holds that delegate, retrying from the newer value when another thread changed it
        // in between.
        add
        {
            StateChangedHandler previous;
            StateChangedHandler current = this.StyleChanged;
            do
            {
                previous = current;
                StateChangedHandler combined = (StateChangedHandler) Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange<StateChangedHandler>(ref this.StyleChanged, combined, previous);
            }
            while (current != previous);
        }
        // Same compare-exchange retry loop as add, using Delegate.Remove; removing a handler that
        // is not attached leaves the delegate as it was.
        remove
        {
            StateChangedHandler previous;
            StateChangedHandler current = this.StyleChanged;
            do
            {
                previous = current;
                StateChangedHandler reduced = (StateChangedHandler) Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange<StateChangedHandler>(ref this.StyleChanged, reduced, previous);
            }
            while (current != previous);
        }
    }
}
