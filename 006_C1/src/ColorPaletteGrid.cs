/*
 * Lays out a ribbon color palette as a grid of clickable color swatches and tracks which color is
 * selected. Rebuild clears the grid and refills it from the RibbonColorPalette. In fixed layout it
 * uses large swatches wrapped at ColumnCount; otherwise it uses small swatches, placed on one row
 * with five lighter or darker shades under each when shades are enabled. Every filled cell holds a
 * StackPanel whose first child is a ColorSwatch, and the lookup and check-state loops cast on that
 * shape. Clicking a swatch sets SelectedColor, which re-checks the matching swatches and notifies
 * the PaletteHost, and then closes that host.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;
using ColorPickerStrings = C1.Win.Ribbon.Localization.Strings.ColorPickerStrings;

internal class ColorPaletteGrid : GridPanel
{
    private const int LargeSwatchSize = 26;
    private const int SmallSwatchSize = 13;

    private static Style _itemStyle;
    internal static Style SwatchStyle;

    /// <summary>
    /// Border colors read by ColorSwatch.RenderContent; Rebuild fills them from the ribbon style or
    /// from fixed fallbacks.
    /// </summary>
    internal Color InnerHotBorderColor;
    internal Color HotBorderColor;
    internal Color PressedBorderColor;
    internal Color BorderColor;

    private readonly PaletteHost _owner;
    internal PaletteHost Owner { get { return _owner; } }

    private Color _vColor = Color.Empty;
    /// <summary>
    /// Setting a different color re-checks every swatch whose color is equal and asks the owner to
    /// update its custom color; setting the same color does nothing.
    /// </summary>
    public Color SelectedColor
    {
        get { return this._vColor; }
        set
        {
            if (_vColor != value)
            {
                _vColor = value;
                UpdateCheckState();
                _owner.UpdateCustomColor();
            }
        }
    }

    private RibbonColorPalette _palette;
    /// <summary>
    /// This setter and the layout setters below only mark the owner dirty; the grid itself changes
    /// only when Rebuild runs.
    /// </summary>
    public RibbonColorPalette ColorPalette
    {
        get
        {
            return _palette;
        }
        set
        {
            if (_palette != value)
            {
                _palette = value;
                _owner.SetDirty();
            }
        }
    }

    private bool _useFixedLayout = true;
    public bool UseFixedLayout
    {
        get
        {
            return this._useFixedLayout;
        }
        set
        {
            if (_useFixedLayout != value)
            {
                _useFixedLayout = value;
                _owner.SetDirty();
            }
        }
    }

    private int _columns = 5;
    public int ColumnCount
    {
        get
        {
            return this._columns;
        }
        set
        {
            if (_columns != value)
            {
                _columns = value;
                _owner.SetDirty();
            }
        }
    }

    private bool _shadesEnabled;
    public bool ShadesEnabled
    {
        get { return _shadesEnabled; }
        set
        {
            if (_shadesEnabled != value)
            {
                _shadesEnabled = value;
                _owner.SetDirty();
            }
        }
    }

	private bool _showToolTips = true;
	/// <summary>
	/// Not marked dirty because ColorSwatch reads this flag each time a tooltip is requested.
	/// </summary>
	public bool ShowTooltips
	{
		get { return _showToolTips; }
		set
		{
			_showToolTips = value;
		}
	}

    /// <summary>
    /// The swatch style derives from the centered item style and is frozen once, so all swatches
    /// share one instance.
    /// </summary>
    static ColorPaletteGrid()
    {
        _itemStyle = new Style();
        _itemStyle.VerticalAlignment = Alignment.Center;
        _itemStyle.HorizontalAlignment = Alignment.Center;
        SwatchStyle = new Style(_itemStyle);
        SwatchStyle.Freeze(DynamicStyle.Empty);
    }

    internal ColorPaletteGrid(PaletteHost owner)
    {
        _owner = owner;
    }

    /// <summary>
    /// Scans rows top to bottom and returns the column of the first swatch with an equal color, not
    /// a flat index; -1 when none matches or the grid is empty.
    /// </summary>
    public int IndexOfColor(Color color)
    {
        int rCount = _rows.Count;
        int cCount = _cols.Count;
        for (int r = 0; r < rCount; ++r)
        {
            for (int c = 0; c < cCount; ++c)
            {
                Element element = this[r, c].Element;
                if (element != null && element.HasChildren)
                {
                    if (((ColorSwatch)element.Children[0]).Color.Equals(color))
                        return c;
                }
            }
        }
        return -1;
    }

    protected override void OnRightToLeftChanged()
    {
        _owner.SetDirty();
    }

    /// <summary>
    /// Checks each swatch whose color equals SelectedColor, including generated shades, and
    /// unchecks the rest.
    /// </summary>
    private void UpdateCheckState()
    {
        int rCount = _rows.Count;
        int cCount = _cols.Count;
        Color color = SelectedColor;
        for (int r = 0; r < rCount; ++r)
        {
            for (int c = 0; c < cCount; ++c)
            {
                Element element = this[r, c].Element;
                if (element != null && element.HasChildren)
                {
                    ColorSwatch data = (ColorSwatch)element.Children[0];
                    data.Checked = data.Color.Equals(color);
                }
            }
        }
    }

    /// <summary>
    /// Rows and columns are cleared before the null check, so a null palette leaves an empty grid.
    /// </summary>
    internal void Rebuild(RibbonStyle style)
    {
        _rows.Clear();
        _cols.Clear();

        if (_palette == null)
            return;

        // Without a ribbon style, fixed border colors are used so rendering still has values.
        if (style == null)
        {
            InnerHotBorderColor = Color.FromArgb(255, 226, 148);
            HotBorderColor = Color.FromArgb(242, 148, 54);
            PressedBorderColor = Color.FromArgb(239, 72, 16);
            BorderColor = Color.FromArgb(197, 197, 197);
        }
        else
        {
            StyleColorSet colorSet = style.ColorSet;
            InnerHotBorderColor = colorSet[StyleColor.ColorInnerHotBorder];
            HotBorderColor = colorSet[StyleColor.ColorHotBorder];
            PressedBorderColor = colorSet[StyleColor.ColorPressedBorder];
            BorderColor = colorSet[StyleColor.ColorBorder];
        }

        int colorsAmount = _palette.Count;
        int cpcols = _columns;
        bool rtl = _owner.RightToLeft;
        // Swatch positions: with 5 columns, entry 8 goes to row 8/5 = 1, column 8%5 = 3; in
        // right-to-left mode the column is mirrored to 5-1-3 = 1.
        if (_useFixedLayout)
        {
            // A non-positive column count falls back to 5 to avoid division by zero.
            if (cpcols <= 0)
                cpcols = 5;
            for (int i = 0; i < colorsAmount; ++i)
            {
                RibbonColorPaletteEntry color = _palette[i];
                string text = string.Empty;
                if (!string.IsNullOrEmpty(color.ColorName))
                {
                    if (!string.IsNullOrEmpty(color.Description))
                    {
                        text = string.Format(ColorPickerStrings.ColorWithDescription, color.ColorName, color.Description);
                    }
                    else
                    {
                        text = color.ColorName;
                    }
                }
                ColorSwatch ccp = new ColorSwatch(this, color.Color, text, ((ISupportDpi)_owner.RibbonItem).LogicalToDeviceUnits(LargeSwatchSize), true, true);
                SetElementToCell(ccp, i/cpcols, rtl? (cpcols - 1 - (i % cpcols)) : (i % cpcols));
            }

            // Cells are 30 logical units around 26-unit swatches, leaving a small gap between
            // them.
            foreach (GridRow row in _rows)
            {
                row.Height = ((ISupportDpi)_owner.RibbonItem).LogicalToDeviceUnits(30);
            }
            foreach (GridColumn column in _cols)
            {
                column.Width = ((ISupportDpi)_owner.RibbonItem).LogicalToDeviceUnits(30);
            }
        }
        else
        {
            // With shades, all base colors must share row 0 so that each column can carry its
            // shades beneath it.
            if (_shadesEnabled || cpcols <= 0)
                cpcols = colorsAmount;
            for (int i = 0; i < colorsAmount; ++i)
            {
                RibbonColorPaletteEntry rcpe = _palette[i];
                string text = String.Empty;
                if (!String.IsNullOrEmpty(rcpe.ColorName))
                {
                    if (!String.IsNullOrEmpty(rcpe.Description))
                    {
                        text = String.Format(ColorPickerStrings.ColorWithDescription, rcpe.ColorName, rcpe.Description);
                    }
                    else
                    {
                        text = rcpe.ColorName;
                    }
                }
                ColorSwatch ccp = new ColorSwatch(this, rcpe.Color, text, ((ISupportDpi)_owner.RibbonItem).LogicalToDeviceUnits(SmallSwatchSize), true, true);
                SetElementToCell(ccp, i/cpcols, rtl ? (cpcols - 1 - (i % cpcols)) : (i % cpcols));
            }

            foreach (GridRow row in _rows)
            {
                row.Height = ((ISupportDpi)_owner.RibbonItem).LogicalToDeviceUnits(17);
            }
            foreach (GridColumn column in _cols)
            {
                column.Width = ((ISupportDpi)_owner.RibbonItem).LogicalToDeviceUnits(17);
            }

            // Each base color gets five shade swatches in its own column. The delta set depends on
            // its HSL lightness byte: pure black only lightens, very dark colors lighten strongly,
            // mid tones lighten three steps then darken two, light colors only darken, and pure
            // white darkens mildly. For example, lightness 100 yields +80, +60, +40, -25, -50.
            if (_shadesEnabled && colorsAmount > 0)
            {
                for (int i = 0; i < colorsAmount; ++i)
                {
                    RibbonColorPaletteEntry rcpe = _palette[i];
                    HslColor hsl = new HslColor(rcpe.Color);

                    // Despite its name, r is the column index here, mirrored in right-to-left mode
                    // so shades line up under the mirrored base row.
                    int r = rtl ? (colorsAmount - 1 - i) : i;
                    int brightness = hsl.LightnessByte;
					if (brightness == 0)
					{
						CreateUpdateShade(1, r, rcpe, hsl, 50);
						CreateUpdateShade(2, r, rcpe, hsl, 35);
						CreateUpdateShade(3, r, rcpe, hsl, 25);
						CreateUpdateShade(4, r, rcpe, hsl, 15);
						CreateUpdateShade(5, r, rcpe, hsl, 5);
					}
					else if (brightness < 51)
					{
						CreateUpdateShade(1, r, rcpe, hsl, 90);
						CreateUpdateShade(2, r, rcpe, hsl, 75);
						CreateUpdateShade(3, r, rcpe, hsl, 50);
						CreateUpdateShade(4, r, rcpe, hsl, 25);
						CreateUpdateShade(5, r, rcpe, hsl, 10);
					}
					else if (brightness < 204)
					{
						CreateUpdateShade(1, r, rcpe, hsl, 80);
						CreateUpdateShade(2, r, rcpe, hsl, 60);
						CreateUpdateShade(3, r, rcpe, hsl, 40);
						CreateUpdateShade(4, r, rcpe, hsl, -25);
						CreateUpdateShade(5, r, rcpe, hsl, -50);
					}
					else if (brightness < 255)
					{
						CreateUpdateShade(1, r, rcpe, hsl, -10);
						CreateUpdateShade(2, r, rcpe, hsl, -25);
						CreateUpdateShade(3, r, rcpe, hsl, -50);
						CreateUpdateShade(4, r, rcpe, hsl, -75);
						CreateUpdateShade(5, r, rcpe, hsl, -90);
					}
					else
					{
						CreateUpdateShade(1, r, rcpe, hsl, -5);
						CreateUpdateShade(2, r, rcpe, hsl, -15);
						CreateUpdateShade(3, r, rcpe, hsl, -25);
						CreateUpdateShade(4, r, rcpe, hsl, -35);
						CreateUpdateShade(5, r, rcpe, hsl, -50);
					}
				}
                // Shades occupy rows 2 to 6, so row 1 stays empty and is shrunk to a 3-unit
                // separator; the added last row adds 2 units of bottom padding.
                this._rows[1].Height = ((ISupportDpi)_owner.RibbonItem).LogicalToDeviceUnits(3);
                this._rows[this._rows.Add()].Height = ((ISupportDpi)_owner.RibbonItem).LogicalToDeviceUnits(2);
            }
        }
        // Newly created swatches start unchecked, so the current selection must be reapplied after
        // every rebuild.
        UpdateCheckState();
    }

    /// <summary>
    /// Places one shade at grid row r + 1 and column c. Positive delta lightens and negative
    /// darkens, and the tooltip quotes the absolute percentage. Only the first shade draws a top
    /// edge and only the fifth a bottom edge, so the five read as one framed column.
    /// </summary>
    private void CreateUpdateShade(int r, int c, RibbonColorPaletteEntry rcpe, HslColor hsl, int delta)
    {
		string text = String.Empty;
		if (!String.IsNullOrEmpty(rcpe.ColorName))
		{
			if (!String.IsNullOrEmpty(rcpe.Description))
			{
				if (delta > 0)
				{
					text = String.Format(ColorPickerStrings.LighterColorWithDescription, rcpe.ColorName, rcpe.Description, delta);
				}
				else
				{
					text = String.Format(ColorPickerStrings.DarkerColorWithDescription, rcpe.ColorName, rcpe.Description, -delta);
				}
			}
			else if (delta > 0)
			{
					text = String.Format(ColorPickerStrings.LighterColor, rcpe.ColorName, delta);
			}
			else
			{
					text = String.Format(ColorPickerStrings.DarkerColor, rcpe.ColorName, -delta);
			}
		}

		ColorSwatch ccp = new ColorSwatch(this, hsl.Lighten(delta).ToColor(), text, ((ISupportDpi)_owner.RibbonItem).LogicalToDeviceUnits(SmallSwatchSize), r == 1,  r == 5);
		SetElementToCell(ccp, r + 1, c);
    }

    /// <summary>
    /// Grows the row and column collections on demand so callers can place cells in any order. Each
    /// cell wraps the element in a StackPanel, which is why the loops read Children[0].
    /// </summary>
    private void SetElementToCell(Element el, int r, int c)
    {
        while (r >= _rows.Count)
        {
            _rows.Add();
        }
        while (c >= _cols.Count)
        {
            _cols.Add();
        }
        StackPanel sp = new StackPanel(_itemStyle, false);
        sp.Children.Add(el);
        this[r, c].Element = sp;
    }

	/// <summary>
	/// A checkable swatch that paints its color, supplies a tooltip and accessibility data, and
	/// reports clicks back to the grid.
	/// </summary>
	private class ColorSwatch: CheckButtonElement, 
		IToolTipElement,
		IAccessibleItem
	{
		private FloatieAccessibleObject _accessibleObject;
		private ColorPaletteGrid _owner;
		private Color _color;
		private bool _highlightVertical;
		private bool _highlightHorizontal;
		private string _toolTipText;
		internal ColorSwatch(ColorPaletteGrid owner, Color color, string toolTipText, int size, bool highlightVertical, bool highlightHorizontal)
		{
			_owner = owner;
			_color = color;
            _toolTipText = toolTipText;
			_highlightVertical = highlightVertical;
			_highlightHorizontal = highlightHorizontal;
			this.Style = ColorPaletteGrid.SwatchStyle;
			this.Size = new Size(size, size);
		}

		string IToolTipElement.ToolTipText
		{
			// Returns an empty string when tooltips are off, so the setting takes effect without
			// rebuilding.
			get { return _owner.ShowTooltips ? _toolTipText : String.Empty; }
		}

		internal Color Color
		{
			get { return this._color; }
		}

		#region IAccessibleItem
		
		Element IAccessibleItem.Element
		{
			get { return this; }
		}

		/// <summary>
		/// Created lazily on first request and then reused for this swatch.
		/// </summary>
		AccessibleObject IAccessibleItem.AccessibilityObject
		{
			get
			{
				if (this._accessibleObject == null)
					_accessibleObject = new FloatieAccessibleObject(this);
				return this._accessibleObject;
			}
		}

		AccessibleRole IAccessibleItem.AccessibilityRole
		{
			get
			{
				return AccessibleRole.ListItem;
			}
		}

		string IAccessibleItem.Name
		{
			get
			{
				return this.Color.ToString();
			}
		}

		string IAccessibleItem.Value
		{
			get { return string.Empty; }
			set { }
		}

		/// <summary>
		/// Reports Selected only while the swatch is checked, that is, while it matches
		/// SelectedColor.
		/// </summary>
		AccessibleStates IAccessibleItem.AccessibilityStates
		{
			get
			{
				AccessibleStates ret = AccessibleStates.None;
				if (Checked)
					ret |= AccessibleStates.Selected;
				return ret;
			}
		}

		ArrayList IAccessibleItem.ChildAccessibles
		{
			get { return null; }
		}

		string IAccessibleItem.HelpText
		{
			get { return "Click"; }
		}

		/// <summary>
		/// Ignored while the swatch is disabled or hidden, so accessibility tools cannot click it
		/// then.
		/// </summary>
		void IAccessibleItem.Invoke2()
		{
			if (IsEnabled && IsVisible)
				PerformClick();
		}

		void IAccessibleItem.Select()
		{
		}

		#endregion

		/// <summary>
		/// Fills the whole cell first, then draws borders inside it. fullBorder is one pixel scaled
		/// to DPI; halfBorder truncates, so it is 0 at 1 pixel and 1 at 2 pixels.
		/// </summary>
		public override void RenderContent(Graphics g, System.Drawing.Rectangle rect)
		{
			int fullBorder = ScaleToDeviceDPI(1);
			int halfBorder = (int)(fullBorder / 2f);

			using (Brush brush = new SolidBrush(this.Color))
				g.FillRectangle(brush, rect);

			// Shrinking by the pen width keeps the right and bottom strokes inside the cell.
			rect.Width -= fullBorder;
			rect.Height -= fullBorder;
			rect.X += halfBorder;
			rect.Y += halfBorder;
			// Hot or pressed swatches get a double frame: an outer line in the pressed or hot
			// color and an inner line inset by one device unit.
			if (IsPressed || IsHot)
			{
				Pen pen = new Pen(IsPressed ? _owner.PressedBorderColor : _owner.HotBorderColor, fullBorder);
				g.DrawRectangle(pen, rect);
				pen.Color = _owner.InnerHotBorderColor;
                rect.Inflate(ScaleToDeviceDPI(-1), ScaleToDeviceDPI(-1));
				g.DrawRectangle(pen, rect);
                pen.Dispose();
			}
			else
			{
				Pen pen = new Pen(_owner.BorderColor, fullBorder);
				// Normal borders depend on the shade position: a full box for standalone swatches,
				// top plus sides for the first shade, bottom plus sides for the last, and sides
				// only in between. The halfBorder offsets extend the side lines so neighboring
				// swatches join without gaps.
				if (_highlightHorizontal && _highlightVertical)
					g.DrawRectangle(pen, rect);
				else if (_highlightVertical)
				{
					g.DrawLines(pen, new Point[] {
						new Point(rect.Left, rect.Bottom + halfBorder),
						new Point(rect.Left, rect.Top - halfBorder),
						new Point(rect.Right, rect.Top - halfBorder),
						new Point(rect.Right, rect.Bottom + halfBorder) });
				}
				else if (_highlightHorizontal)
				{
					g.DrawLines(pen, new Point[] {
						new Point(rect.Right, rect.Top - halfBorder),
						new Point(rect.Right, rect.Bottom + halfBorder),
						new Point(rect.Left, rect.Bottom + halfBorder),
						new Point(rect.Left, rect.Top - halfBorder) });
				}
				else
				{
					g.DrawLine(pen, new Point(rect.Left, rect.Bottom + halfBorder), new Point(rect.Left, rect.Top - halfBorder));
					g.DrawLine(pen, new Point(rect.Right, rect.Top - halfBorder), new Point(rect.Right, rect.Bottom + halfBorder));
				}

				pen.Dispose();
			}
		}

		/// <summary>
		/// The color is stored first, which updates check marks and the host, and then the owning
		/// host is closed.
		/// </summary>
		protected override void OnClick()
		{
			_owner.SelectedColor = this._color;
			this._owner.Owner.Close();
		}
	}
}
