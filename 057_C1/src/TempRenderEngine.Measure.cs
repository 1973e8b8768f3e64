/*
 * Produces SVG through SvgRenderEngine while using GDI+ for what SVG output can't do itself. Text
 * is measured on a private 1×1 bitmap, fonts are turned into the base class's font fields, colors
 * become hex strings with a separate opacity, and bitmaps are embedded as base64 image patterns.
 * Dispose releases the measuring Graphics and bitmap. SeriesCollection keeps chart series in an
 * observable list that disposes series when they are removed or cleared, and caches a list view
 * that every collection change discards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;
using C1.Chart;
using System.Drawing.Drawing2D;
using System.Xml.Linq;
using System.Collections.ObjectModel;

internal class SvgRenderEngine2 : SvgRenderEngine, IDisposable, IImageRenderEngine, IRenderEngine
{
	private Font _font;
	/// <summary>
	/// Points per pixel at 96 DPI; SetFont divides point sizes by it.
	/// </summary>
	internal const float PointSize = 0.75f;

    /// <summary>
    /// Measuring surface only: nothing is drawn on it, and it lives until Dispose.
    /// </summary>
    private Graphics _measureGraphics;
    private Bitmap _measureBitmap;

	public SvgRenderEngine2(double width, double height)
		: base(width, height)
	{
		// Font used for measuring until SetFont supplies one.
		_font = new Font(FontFamily.GenericSansSerif, 10f);

        _measureBitmap = new Bitmap(1, 1);
        _measureGraphics = Graphics.FromImage(_measureBitmap);
    }

    public override _Size MeasureString(string text)
	{
        // Null or empty text measures as an empty size without calling GDI+.
        if (string.IsNullOrEmpty(text))
        {
            return new _Size();
        }
        var size = _measureGraphics.MeasureString(text, _font);
		return new _Size(size.Width, size.Height);
	}

	public override _Size MeasureString(string text, _Size layoutRect)
	{
        if (string.IsNullOrEmpty(text))
        {
            return new _Size();
        }
        var size = _measureGraphics.MeasureString(text, _font, new SizeF((float)layoutRect.Width, (float)layoutRect.Height));
		return new _Size(size.Width, size.Height);
	}

    /// <summary>
    /// An int is an ARGB color and a SolidBrush gives its color. Null passes 0, the value GetColor
    /// writes as none, and other objects leave the stroke unchanged.
    /// </summary>
    public override void SetStroke(object stroke)
    {
        if (stroke is int)
        {
            SetStrokeColorIndex((int)stroke);
        }
        else if (stroke is SolidBrush)
        {
            SetStrokeColorIndex(((SolidBrush)stroke).Color.ToArgb());
        }
		else if (stroke == null)
		{
			SetStrokeColorIndex(0);
		}
    }
    /// <summary>
    /// Anything but an int or a SolidBrush, gradient brushes included, becomes 0, the value
    /// GetColor writes as none.
    /// </summary>
    public override void SetFill(object fill)
    {
        if (fill is int)
        {
            SetFillColorIndex((int)fill);
        }
		else if (fill is SolidBrush)
		{
			SetFillColorIndex(((SolidBrush)fill).Color.ToArgb());
		}
        else
        {
            SetFillColorIndex(0);
        }
    }
    /// <summary>
    /// Copies the font into the base class's text settings. Point sizes are converted for the
    /// vertical offset, so 10 pt gives 10 / 0.75 ≈ 13.33. Units other than points are labeled px.
    /// </summary>
    public override void SetFont(object font)
    {
        var f = font as Font;
        if (f != null)
        {
            _font = f;

            fontSize = _font.Size;
            textOffsetY = _font.Unit == GraphicsUnit.Point ? fontSize / PointSize : fontSize;
            fontUnit = _font.Unit == GraphicsUnit.Point ? "pt" : "px";
            fontFamily = _font.FontFamily.Name;

            italic = f.Italic;
            bold = f.Bold;
        }
    }
    /// <summary>
    /// Returns null for anything that isn't a Bitmap; otherwise ImageConverter encodes the bitmap
    /// to a byte array.
    /// </summary>
    protected override byte[] GetImageBytes(object image)
    {
        byte[] data = null;
        var bmp = image as Bitmap;
        if (bmp != null)
        {
            var converter = new ImageConverter();
            data = (byte[])converter.ConvertTo(bmp, typeof(byte[]));
        }
        return data;
    }

    private int _patternId;
    /// <summary>
    /// Each call adds a new pattern to a shared defs element, created on first need at the start of
    /// the root, with ids pattern0, pattern1 and so on. It then adds a rect filled from that
    /// pattern. Tiles are the bitmap's size in user units and start at the origin, not at x and y.
    /// </summary>
    public void DrawImagePattern(object texture, double x, double y, double w, double h)
    {
        var image64 = GetImageBytes(texture);
        if (image64 != null)
        {
            if (pendingElement == null)
            {
                pendingElement = new XElement(svgNamespace + "defs");
                root.AddFirst(pendingElement);
            }

            // Not null here, because GetImageBytes only returns data for a Bitmap.
            var bmp = texture as Bitmap;
            XElement image = new XElement(svgNamespace + "image");
            image.SetAttributeValue("x", 0);
            image.SetAttributeValue("y", 0);
            image.SetAttributeValue("width", bmp.Width);
            image.SetAttributeValue("height", bmp.Height);
            string base64String = Convert.ToBase64String(image64);
            image.SetAttributeValue("href", string.Format("data:image/png;base64,{0}", base64String));

            XElement pattern = new XElement(svgNamespace + "pattern");
            pattern.SetAttributeValue("width", bmp.Width);
            pattern.SetAttributeValue("height", bmp.Height);
            pattern.SetAttributeValue("patternUnits", "userSpaceOnUse");
            var patternName = string.Format("pattern{0}", _patternId++);
            pattern.SetAttributeValue("id", patternName);
            pattern.Add(image);

            pendingElement.Add(pattern);

            XElement rect = new XElement(svgNamespace + "rect");
            rect.SetAttributeValue("fill", string.Format("url(#{0})", patternName));
            rect.SetAttributeValue("x", RoundCoordinate(x));
            rect.SetAttributeValue("y", RoundCoordinate(y));
            rect.SetAttributeValue("width", RoundCoordinate(w));
            rect.SetAttributeValue("height", RoundCoordinate(h));
            root.Add(rect);
        }
    }

	/// <summary>
	/// Alpha is dropped here and returned by GetColorOpacity instead, so 0x80336699 gives #336699
	/// with opacity 128/255 ≈ 0.5. An ARGB value of 0 means no color.
	/// </summary>
	protected override string GetColor(int color)
	{
        if (color != 0)
        {
            var c1 = Color.FromArgb(color);
            return string.Format("#{0:X2}{1:X2}{2:X2}", c1.R, c1.G, c1.B);
        }
        else
        {
            return "none";
        }
	}

    /// <summary>
    /// Returns 1 for 0, since that color is already written as none.
    /// </summary>
    protected override double GetColorOpacity(int color)
    {
        if (color != 0)
        {
            var c1 = Color.FromArgb(color);
            return (double)c1.A / 255;
        }
        else
        {
            return 1;
        }
    }

    public void Dispose()
    {
        if (_measureGraphics != null)
        {
            _measureGraphics.Dispose();
            _measureGraphics = null;
        }
        if (_measureBitmap != null)
        {
            _measureBitmap.Dispose();
            _measureBitmap = null;
        }
    }
}

/// <summary>
/// System.Collections.ObjectModel.ObservableCollection of series, which disposes the items removed from it.
/// </summary>
[System.ComponentModel.ListBindable(false)]
internal class SeriesCollection : ObservableCollection<C1.Win.Chart.Series>
{
	/// <summary>
	/// Gets the list of C1.Win.Chart.Series items.
	/// </summary>
	public System.Collections.Generic.IList<C1.Chart.ISeries> SeriesView
	{
		get
		{
			// Built on first read as a list copy and reused until OnCollectionChanged clears it.
			if (_seriesList == null)
			{
				_seriesList = this.ToList<C1.Chart.ISeries>();
			}
			return _seriesList;
		}
	}
	IList<C1.Chart.ISeries> _seriesList;

	/// <summary>
	/// Clears the collection and disposes all its items.
	/// </summary>
	protected override void ClearItems()
	{
		// Each series is disposed before the base class clears the list and raises its Reset
		// notification.
		foreach (var ser in this)
		{
			ser.Dispose();
		}
		base.ClearItems();
	}
	/// <summary>
	/// Removes an item from the collection and disposes it.
	/// </summary>
	protected override void RemoveItem(int index)
	{
		// The series is disposed before removal, so handlers of the removal event receive an
		// already disposed series.
		this[index].Dispose();
		base.RemoveItem(index);
	}
	/// <summary>
	/// Updates the SeriesView after collection changes.
	/// </summary>
	protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
	{
		// The cache is cleared before handlers run, so a handler that reads SeriesView during the
		// event gets the changed list.
		_seriesList = null;
		base.OnCollectionChanged(e);
	}
}
