/*
 * Paints and measures the parts of a legend entry (check box, caption text and expand/collapse
 * glyph) using the current Windows visual style when it is available. DrawText, MeasureText and
 * DrawExpandGlyph each pick a TreeView element from their flag. When visual styles are unsupported
 * or that element is not defined, they fall back to plain GDI+ drawing with the given font, color
 * and display DPI. Calls share no state, so each one receives the Graphics and the target
 * rectangle it works on.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

 
namespace Internal
{
    using System.Windows.Forms.VisualStyles;
    using LorlaRel.RTL;
    internal class LegendStyleRenderer
    {
        public double ScaleFactor;

        /// <summary>
        /// Draws the themed check box at the rectangle's top-left corner only; the rectangle's
        /// width and height are not used, so the glyph keeps the size CheckBoxRenderer gives it.
        /// </summary>
        public void DrawCheckBox(
            System.Drawing.Graphics _graphics,
            bool _checked,
            System.Drawing.Rectangle _rect
        )
        {
            CheckBoxState state;

            if (_checked)
                state = CheckBoxState.CheckedNormal;
            else
                state = CheckBoxState.UncheckedNormal;

            CheckBoxRenderer.DrawCheckBox(
                _graphics,
                new System.Drawing.Point(_rect.Left, _rect.Top), state
            );
        }

        /// <summary>
        /// Draws one caption line inside _rect, styled as a selected or a normal tree item.
        /// </summary>
        public void DrawText(
            System.Drawing.Graphics _graphics,
            bool _selected,
            string _text,
            System.Drawing.Rectangle _rect,
            System.Drawing.Font _font,
            System.Drawing.Color _color,
            bool _useFormat
        )
        {
            VisualStyleElement element;
            if (_selected)
                element = VisualStyleElement.TreeView.Item.Selected;
            else
                element = VisualStyleElement.TreeView.Item.Normal;

            // Both checks are needed because visual styles may be off entirely, or the active
            // theme may lack this TreeView part; either case takes the GDI+ branch.
            if (VisualStyleRenderer.IsSupported &&
                VisualStyleRenderer.IsElementDefined(element)
             )
            {
                // The theme renderer draws with the element's own font and text color, so _font
                // and _color take effect only in the fallback branch.
                var renderer = new VisualStyleRenderer(element);
                if (!_useFormat)
                    renderer.DrawText(
                        _graphics,
                        _rect, _text, false, TextFormatFlags.SingleLine
                    );
                else
                    renderer.DrawText(
                        _graphics,
                        _rect, _text, false, TextFormatFlags.SingleLine
                    );
            }
            else
            {
                if (!_useFormat)
                {
                    // The fallback draws from the rectangle's top-left corner in the caller's font
                    // and color, without clipping to the rectangle's size.
                    _graphics.DrawString(
                        _text,
                        _font,
                        new SolidBrush(_color),
                        _rect.X,
                        _rect.Y);
                }
                else
                {
                    var format = StringFormat.GenericDefault;
                    _graphics.DrawString(
                        _text,
                        _font,
                        new SolidBrush(_color),
                        _rect.X,
                        _rect.Y,
                        format);
                }
            }
        }

        /// <summary>
        /// Returns the size the caption needs, choosing the element the same way DrawText does so
        /// that measured and drawn text agree.
        /// </summary>
        public System.Drawing.Size MeasureText(
            System.Drawing.Graphics _graphics,
            bool _selected,
            string _text,
            System.Drawing.Font _font
        )
        {
            VisualStyleElement element;
            if (_selected)
                element = VisualStyleElement.TreeView.Item.Selected;
            else
                element = VisualStyleElement.TreeView.Item.Normal;

            System.Drawing.Size size;
            if (VisualStyleRenderer.IsSupported
                && VisualStyleRenderer.IsElementDefined(element))
            {
                var renderer = new VisualStyleRenderer(element);
                // GetTextExtent measures single-line text in the theme font, so _font is not used
                // on this path.
                System.Drawing.Rectangle extent = renderer.GetTextExtent(
                    _graphics,
                    _text,
                    TextFormatFlags.SingleLine
                );
                size = new System.Drawing.Size(extent.Width, extent.Height);
            }
            else
            {
                SizeF measured = _graphics.MeasureString(_text, _font);
                // Convert.ToInt32 rounds half to even, so a measured width of 10.5 becomes 10 and
                // 11.5 becomes 12.
                size = new Size(Convert.ToInt32(measured.Width),
                             Convert.ToInt32(measured.Height));
            }

            return size;
        }

        /// <summary>
        /// Draws the expand/collapse box: either the theme's opened or closed glyph, or a
        /// hand-drawn box with a minus sign when opened and a plus sign when closed.
        /// </summary>
        public void DrawExpandGlyph(
            System.Drawing.Graphics _graphics,
            bool _opened,
            System.Drawing.Rectangle _rect
        )
        {
            VisualStyleElement element;
            if (_opened)
                element = VisualStyleElement.TreeView.Glyph.Opened;
            else
                element = VisualStyleElement.TreeView.Glyph.Closed;


            if (VisualStyleRenderer.IsSupported &&
                VisualStyleRenderer.IsElementDefined(element)
               )
            {
                var renderer = new VisualStyleRenderer(element);
                renderer.DrawBackground(_graphics, _rect);
            }
            else
            {
                // Pen width follows the larger display DPI relative to 96 and is passed to
                // __Global.Max together with 1. The float ratio is rounded half to even, so 96 dpi
                // gives 1, 144 dpi (1.5) gives 2 and 240 dpi (2.5) also gives 2.
                int width = __Global.Max(
                    1,
                    Convert.ToInt32(Math.Max(_graphics.DpiX, _graphics.DpiY) / 96)
                );

                // The outline is shrunk by the pen width so the stroke stays within _rect instead
                // of spilling past its right and bottom edges.
                _graphics.DrawRectangle(
                    new Pen(Color.Gray, width),
                    new System.Drawing.Rectangle(_rect.Left,
                                                 _rect.Top,
                                                 _rect.Width - width,
                                                 _rect.Height - width)
                    );

                Color sColor = Color.FromArgb(5, 59, 112); // point color
                // Draws a horizontal bar through the vertical middle, inset 2 pen widths from the
                // left and 3 from the right; on its own this bar forms the minus sign.
                _graphics.DrawLine(new Pen(sColor, width),
                    new System.Drawing.Point(_rect.Left + 2 * width,
                                             (_rect.Top + _rect.Bottom) / 2),
                    new System.Drawing.Point(_rect.Right - 3 * width,
                                             (_rect.Top + _rect.Bottom) / 2));

                // Only a closed node adds the vertical bar through the horizontal middle, which
                // turns the minus into a plus.
                if (!_opened)
                {
                    _graphics.DrawLine(new Pen(sColor, width),
                        new System.Drawing.Point((_rect.Left + _rect.Right) / 2,
                                                 _rect.Top + 2 * width),
                        new System.Drawing.Point((_rect.Left + _rect.Right) / 2,
                                                 _rect.Bottom - 3 * width));
                }
            }
        }
    }
}
