/*
 * Provides a drop-down list of installed font family names, each drawn in its own typeface at 10
 * points behind a small mark image, plus a host that puts the list on a ToolStrip. Items are added
 * once, in the constructor. The owner-draw measuring step records the widest text plus indent, and
 * opening the list applies that width to the drop-down.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.IO;

class C1FontNameToolHost : ToolStripControlHost
{
    C1FontNamePicker _fontPicker;

    /// <summary>
    /// The base class stores the picker as Control; the cast keeps a typed reference for
    /// FontPicker.
    /// </summary>
    public C1FontNameToolHost() : base(new C1FontNamePicker())
    {
        _fontPicker = Control as C1FontNamePicker;
    }

    public C1FontNamePicker FontPicker
    {
        get { return _fontPicker; }
    }
}

class C1FontNamePicker : ComboBox
{
    Bitmap mark;			// TrueType FontBitmap
    int indent, maxWidth;	// indent of Font, and maximal width in dropdown

    public C1FontNamePicker()
        : base()
    {
        MaxDropDownItems = 20;			// Nr. of visible Fonts
        IntegralHeight = false;			// IntegralHeight off = fast
        Sorted = false;					// sorted = slow
        DropDownStyle = ComboBoxStyle.DropDownList;

        // Variable mode makes OnMeasureItem run for each item, which is where each row height and
        // the drop-down width come from.
        DrawMode = DrawMode.OwnerDrawVariable;

        if (!DesignMode)
        {
            Items.Clear();
            foreach (FontFamily fam in FontFamily.Families)
            {
                // Families without a regular style are skipped, because each item is later drawn
                // with new Font(name, 10), which uses the regular style.
                if (fam.IsStyleAvailable(FontStyle.Regular))
                {
                    Items.Add(fam.Name);
                }
            }
        }

        // initialize
        if (Items.Count > 0)
            SelectedIndex = 0;

        mark = CreateImage();
        // Blue pixels of the mark become transparent.
        mark.MakeTransparent(Color.Blue);
        // Text starts after the mark plus a gap of a quarter of its width; with integer division,
        // a width of 10 gives 12.
        indent = mark.Width + mark.Width / 4;
    }

    // BitMap
    private Bitmap CreateImage()
    {
        // Builds the bitmap from image bytes embedded as base64, so no file or resource is needed.
        var bytes = System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAABAAAAAQBAMAAADt3eJSAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAgY0hSTQAAeiYAAICEAAD6AAAAgOgAAHUwAADqYAAAOpgAABdwnLpRPAAAADBQTFRFAAAAgAAAAIAAgIAAAACAgACAAICAwMDAgICA/wAAAP8A//8AAAD//wD/AP//////TxMmSQAAAEFJREFUGNNjOAMFDAjG8fLy8howo6b8OIRxpvwMlFHAwMDAA1JcwMNwAMIAiqMyykGmARHQHAaYyRgMoDnIlkIBACSnUhNGh1mXAAAAAElFTkSuQmCC");
        return new Bitmap(new MemoryStream(bytes));
    }

    protected override void OnMeasureItem(MeasureItemEventArgs e)
    {
        if (e.Index > -1)
        {
            int stringwidth = 0;					// aktuelle Width

            string name = Items[e.Index].ToString();
            Graphics g = CreateGraphics();
            // Both height and width come from measuring the name in its own font at 10 points.
            e.ItemHeight = (int)g.MeasureString(name, new Font(name, 10)).Height;
            stringwidth = (int)g.MeasureString(name, new Font(name, 10)).Width;	// MeasureString
            stringwidth += indent;
            // maxWidth keeps the largest width measured so far and never shrinks.
            if (stringwidth > maxWidth)
                maxWidth = stringwidth;
            // Row heights are capped at 20 pixels so that tall fonts do not stretch the list.
            if (e.ItemHeight > 20)
                e.ItemHeight = 20;
        }
        base.OnMeasureItem(e);
    }

    /// <summary>
    /// Method is called whenever Items need to be drawn
    /// </summary>
    /// <param name="e">EventArgs</param>
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        if (e.Index > -1)
        {
            Font fname;
            int indentX = indent;		// Offset

            // The edit area shows the selection in the control's own font with no mark; list rows
            // get the indent, their own font and the mark.
            if ((e.State & DrawItemState.ComboBoxEdit) != 0)
                indentX = 0;

            string name = Items[e.Index].ToString();
            if (indentX == 0)
                fname = Font;
            else
                fname = new Font(name, 10);

            SolidBrush fg;
            SolidBrush bg;
            // Focused rows use highlight colors; other rows use window colors.
            if ((e.State & DrawItemState.Focus) == 0)
            {
                bg = new SolidBrush(SystemColors.Window);
                fg = new SolidBrush(SystemColors.WindowText);
            }
            else
            {
                bg = new SolidBrush(SystemColors.Highlight);
                fg = new SolidBrush(SystemColors.HighlightText);
            }

            e.Graphics.FillRectangle(bg, e.Bounds.X, e.Bounds.Y,
                e.Bounds.Width, e.Bounds.Height);

            e.Graphics.DrawString(name,
                fname,
                fg,
                e.Bounds.X + indentX,
                e.Bounds.Y);
            bg.Dispose();
            fg.Dispose();
            // The mark is drawn last, at the row's left edge, over the background already filled.
            if (indentX != 0)
                e.Graphics.DrawImage(mark, new Point(e.Bounds.X, e.Bounds.Y));
        }
        base.OnDrawItem(e);
    }
    protected override void OnDropDown(EventArgs e)
    {
        // Runs as the list opens, so the width covers every item measured by then, plus 5 pixels.
        DropDownWidth = maxWidth + 5;			// Kontroll-Width (in dropdown) is maximalem Text(-width)
    }
}
