/*
 * Draws and measures tree-view pieces (check boxes, item text and expand/collapse glyphs) onto a
 * Graphics supplied by the caller. The text and glyph methods first pick a TreeView visual-style
 * element from a boolean flag. They use VisualStyleRenderer when visual styles are supported and
 * that element is defined, and otherwise fall back to plain GDI+ drawing. MeasureItemText applies
 * the same test as DrawItemText, so a measured size comes from the same path that later draws the
 * text. Check boxes always go through CheckBoxRenderer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Internal
{
    /// <summary>
    /// Each call creates its own renderer, pens and brushes, so an instance keeps no drawing state
    /// between calls.
    /// </summary>
    internal class TreeViewThemePainter
    {
        public void DrawCheckBox(System.Drawing.Graphics graphics, bool isChecked, System.Drawing.Rectangle bounds)
        {
            System.Windows.Forms.VisualStyles.CheckBoxState state;
            if (isChecked)
            {
                state = System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal;
            }
            else
            {
                state = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
            }
            // The glyph is anchored at the top-left of bounds and keeps the renderer's own
            // check-box size, so bounds width and height do not scale it. Only the Normal states
            // are used, never hot or pressed.
            System.Windows.Forms.CheckBoxRenderer.DrawCheckBox(graphics, new System.Drawing.Point(bounds.Left, bounds.Top), state);
        }

        public void DrawItemText(System.Drawing.Graphics graphics, bool selected, string text, System.Drawing.Rectangle bounds, System.Drawing.Font font, System.Drawing.Color color, bool ellipsis)
        {
            System.Windows.Forms.VisualStyles.VisualStyleElement element;
            if (selected)
            {
                element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Item.Selected;
            }
            else
            {
                element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Item.Normal;
            }
            System.Windows.Forms.VisualStyles.VisualStyleRenderer renderer;
            System.Drawing.StringFormat format;
            // Because || binds tighter than ?:, this reads (false || IsSupported) ?
            // IsElementDefined(element) : false, which is IsSupported && IsElementDefined.
            // Checking IsSupported first matters because IsElementDefined throws when visual
            // styles are not enabled.
            if (false || System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported ? System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsElementDefined(element) : false)
            {
                renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(element);
                System.Windows.Forms.TextFormatFlags flags;
                if (!ellipsis)
                {
                    System.Windows.Forms.VisualStyles.VisualStyleRenderer textRenderer = renderer;
                    System.Drawing.Graphics target = graphics;
                    System.Drawing.Rectangle textBounds = bounds;
                    string drawnText = text;
                    bool drawDisabled = false;
                    flags = System.Windows.Forms.TextFormatFlags.Default;
                    // SingleLine keeps the label on one row inside bounds. In this styled path the
                    // font and color arguments are not applied; the theme supplies them.
                    textRenderer.DrawText((System.Drawing.IDeviceContext)target, textBounds, drawnText, drawDisabled, flags | System.Windows.Forms.TextFormatFlags.SingleLine);
                }
                else
                {
                    System.Windows.Forms.VisualStyles.VisualStyleRenderer textRenderer = renderer;
                    System.Drawing.Graphics target = graphics;
                    System.Drawing.Rectangle textBounds = bounds;
                    string drawnText = text;
                    bool drawDisabled = false;
                    flags = System.Windows.Forms.TextFormatFlags.Default;
                    textRenderer.DrawText((System.Drawing.IDeviceContext)target, textBounds, drawnText, drawDisabled, flags | System.Windows.Forms.TextFormatFlags.SingleLine);
                }
            }
            else
            {
                if (!ellipsis)
                {
                    // Font and color are honoured only here, in the fallback. Text starts at the
                    // top-left of bounds and is not limited to its width.
                    graphics.DrawString(text, font, (System.Drawing.Brush)new System.Drawing.SolidBrush(color), (float)bounds.X, (float)bounds.Y);
                }
                else
                {
                    // The point overload of DrawString is used, so the format gets no layout
                    // rectangle to fit the text into.
                    format = System.Drawing.StringFormat.GenericDefault;
                    graphics.DrawString(text, font, (System.Drawing.Brush)new System.Drawing.SolidBrush(color), (float)bounds.X, (float)bounds.Y, format);
                }
            }
        }

        public System.Drawing.Size MeasureItemText(System.Drawing.Graphics graphics, bool selected, string text, System.Drawing.Font font)
        {
            System.Windows.Forms.VisualStyles.VisualStyleElement element;
            if (selected)
            {
                element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Item.Selected;
            }
            else
            {
                element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Item.Normal;
            }
            System.Windows.Forms.VisualStyles.VisualStyleRenderer renderer;
            System.Drawing.Rectangle extent;
            System.Drawing.SizeF measured;
            System.Drawing.Size result;
            if (false || System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported ? System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsElementDefined(element) : false)
            {
                renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(element);
                // Only the extent's Width and Height are kept; its location is discarded.
                extent = renderer.GetTextExtent((System.Drawing.IDeviceContext)graphics, text, System.Windows.Forms.TextFormatFlags.SingleLine);
                result = new System.Drawing.Size(extent.Width, extent.Height);
            }
            else
            {
                measured = graphics.MeasureString(text, font);
                // Convert.ToInt32 rounds half to even. A measured width of 41.5 becomes 42, while
                // 40.5 becomes 40.
                result = new System.Drawing.Size(System.Convert.ToInt32(measured.Width), System.Convert.ToInt32(measured.Height));
            }
            return result;
        }

        public void DrawExpandGlyph(System.Drawing.Graphics graphics, bool expanded, System.Drawing.Rectangle bounds)
        {
            System.Windows.Forms.VisualStyles.VisualStyleElement element;
            if (expanded)
            {
                element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Glyph.Opened;
            }
            else
            {
                element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Glyph.Closed;
            }
            if (false || System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported ? System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsElementDefined(element) : false)
            {
                System.Windows.Forms.VisualStyles.VisualStyleRenderer renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(element);
                renderer.DrawBackground((System.Drawing.IDeviceContext)graphics, bounds);
            }
            else
            {
                int penWidth;
                // Pen width follows the larger DPI axis relative to 96, and the ratio is rounded
                // half to even. At 96 dpi the ratio is 1, at 120 dpi 1.25 gives 1, and at 144 dpi
                // 1.5 gives 2. The floor of 1 covers screens below 96 dpi, where the ratio would
                // round down to 0.
                penWidth = LorlaRel.RTL.__Global.Max(1, System.Convert.ToInt32(System.Math.Max(graphics.DpiX, graphics.DpiY) / 96f));
                // The outline is shrunk by one pen width because a drawn rectangle spans width
                // plus the pen. A 9x9 bounds at pen 1 is drawn as 8x8 so that it stays inside
                // bounds.
                graphics.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Gray, (float)penWidth), new System.Drawing.Rectangle(bounds.Left, bounds.Top, bounds.Width - penWidth, bounds.Height - penWidth));
                System.Drawing.Color glyphColor;
                glyphColor = System.Drawing.Color.FromArgb(5, 59, 112);
                // The minus stroke sits at the vertical midpoint, found by integer division. For
                // Left 0, Right 9, Top 0, Bottom 9 and pen 1, it runs from x 2 to x 6 at y 4.
                graphics.DrawLine(new System.Drawing.Pen(glyphColor, (float)penWidth), new System.Drawing.Point(bounds.Left + 2 * penWidth, (bounds.Top + bounds.Bottom) / 2), new System.Drawing.Point(bounds.Right - 3 * penWidth, (bounds.Top + bounds.Bottom) / 2));
                if (!expanded)
                {
                    // The vertical stroke is added only when the node is collapsed, which turns
                    // the minus into a plus. It uses the same insets as the minus stroke.
                    graphics.DrawLine(new System.Drawing.Pen(glyphColor, (float)penWidth), new System.Drawing.Point((bounds.Left + bounds.Right) / 2, bounds.Top + 2 * penWidth), new System.Drawing.Point((bounds.Left + bounds.Right) / 2, bounds.Bottom - 3 * penWidth));
                }
            }
        }

        public double ScaleFactor;
        
		#region .ctor
		public TreeViewThemePainter()
            : base()
		{
		}
		#endregion .ctor
    }
}
