/*
 * Draws tree-view item parts (check boxes, item text and expand/collapse glyphs) onto a Graphics
 * surface, and measures item text. The text and glyph methods pick a VisualStyleElement from a
 * bool flag. They render through the current visual style when it is supported and that element is
 * defined, and otherwise fall back to plain GDI+ drawing. The methods keep no shared state between
 * calls, so they can be called in any order.
 */
using System;
using System.Diagnostics.CodeAnalysis ;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles ;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
    internal class T_styleLayer
    {
        public double ScaleFactor ;

        /// <summary>
        /// Only the rectangle's top-left corner is used, so CheckBoxRenderer draws the box at its
        /// own natural size there, whatever the width and height of _rct.
        /// </summary>
        public void DrawCheckBox(
            Graphics _canvas,
            bool     _isChecked,
            Rectangle _rct
        ) {
            CheckBoxState cbState;
            if ( _isChecked )
                cbState = CheckBoxState.CheckedNormal;
            else
                cbState = CheckBoxState.UncheckedNormal;

            var pt = new Point( _rct.Left, _rct.Top );
            CheckBoxRenderer.DrawCheckBox( _canvas, pt, cbState ) ;
        }

        public void DrawText(
            System.Drawing.Graphics _canvas,
            bool _selected, string _text,
            System.Drawing.Rectangle _rct, System.Drawing.Font _font,
            System.Drawing.Color _color,   bool _rtl
        )
        {
            VisualStyleElement style ;
            if     ( _selected )
                style = VisualStyleElement.TreeView.Item.Selected ;
            else
                style = VisualStyleElement.TreeView.Item.Normal   ;

            // Both checks are needed. IsSupported is false when visual styles are off, and
            // IsElementDefined guards the VisualStyleRenderer constructor, which throws for an
            // element the current theme lacks.
            if ( VisualStyleRenderer.IsSupported && VisualStyleRenderer.IsElementDefined( style ) )
            {
                VisualStyleRenderer renderer = new VisualStyleRenderer( style ) ;

                if ( !_rtl )
                    renderer.DrawText( _canvas, _rct, _text, false, TextFormatFlags.SingleLine ) ;
                else
                    renderer.DrawText( _canvas, _rct, _text, false, TextFormatFlags.SingleLine ) ;
            }
            else
            {
                // _font and _color are read only in this fallback branch. Text is placed at the
                // rectangle's top-left without being clipped to its size.
                if ( !_rtl )
                    _canvas.DrawString( _text, _font, new SolidBrush( _color ), _rct.X, _rct.Y );
                else
                {
                    var sf = StringFormat.GenericDefault ;
                    _canvas.DrawString( _text, _font, new SolidBrush( _color ), _rct.X, _rct.Y, sf ) ;
                }
            }
        }

        /// <summary>
        /// Chooses the element and branch exactly as DrawText does, so the measured size matches
        /// the path the text will actually be drawn with.
        /// </summary>
        public System.Drawing.Size GetTextExtent(
            Graphics _canvas,
            bool _selected, string _text, System.Drawing.Font _font
        ) {
            VisualStyleElement style ;
            if ( _selected )
                style = VisualStyleElement.TreeView.Item.Selected ;
            else
                style = VisualStyleElement.TreeView.Item.Normal   ;

            System.Drawing.Size textSize ;
            if ( VisualStyleRenderer.IsSupported && VisualStyleRenderer.IsElementDefined( style ))
            {
                var renderer = new VisualStyleRenderer( style ) ;
                var rctText = renderer.GetTextExtent(
                    _canvas, _text, TextFormatFlags.SingleLine
                ) ;

                textSize = new Size( rctText.Width, rctText.Height ) ;
            }
            else
            {
                var sizeF = _canvas.MeasureString( _text, _font ) ;
                // Convert.ToInt32 rounds to the nearest integer with ties to even. A measured
                // width of 37.6 becomes 38, and 12.5 becomes 12.
                textSize = new Size( Convert.ToInt32( sizeF.Width ), Convert.ToInt32( sizeF.Height ) ) ;
            }

            return textSize ;
        }

        public void DrawExpandCollapseMarker(
            Graphics _canvas,
            bool     _expanded,
            Rectangle _rct
        ) {
            VisualStyleElement style ;
            if ( _expanded )
                style = VisualStyleElement.TreeView.Glyph.Opened ;
            else
                style = VisualStyleElement.TreeView.Glyph.Closed ;

            if ( VisualStyleRenderer.IsSupported && VisualStyleRenderer.IsElementDefined( style ) )
            {
                VisualStyleRenderer renderer = new VisualStyleRenderer( style ) ;
                renderer.DrawBackground( _canvas, _rct ) ;
            }
            else
            {
                // The pen width follows the surface DPI relative to 96. At 96 DPI it is 1; at 144
                // DPI, 1.5 rounds to 2; at 48 DPI, 0.5 rounds to 0 and the Max clamps it back to
                // 1.
                int iPenWidth = LorlaRel.RTL.__Global.Max( 1, Convert.ToInt32( Math.Max( _canvas.DpiX, _canvas.DpiY ) / 96 ) ) ;

                // draw border rectangle
                _canvas.DrawRectangle(
                    new System.Drawing.Pen( Color.Gray, (float) iPenWidth ),
                    new Rectangle( _rct.Left, _rct.Top, _rct.Width - iPenWidth, _rct.Height - iPenWidth )
                ) ;

                // draw minus sign
                var color = Color.FromArgb( 5, 59, 112 ) ;
                // The horizontal bar sits on the vertical midpoint, inset 2 pen widths from the
                // left and 3 from the right. For a rectangle spanning 0 to 16 with a 1-pixel pen,
                // it runs from x=2 to x=13 at y=8.
                _canvas.DrawLine(
                    new Pen( color, iPenWidth ),
                    new Point( _rct.Left  + 2 * iPenWidth, ( _rct.Top + _rct.Bottom ) / 2 ),
                    new Point( _rct.Right - 3 * iPenWidth, ( _rct.Top + _rct.Bottom ) / 2 )
                ) ;

                // draw plus sign
                if ( !_expanded )
                {
                    // A vertical bar through the horizontal midpoint is added only for a collapsed
                    // node. It uses the same insets as the horizontal bar, turning the minus into
                    // a plus.
                    _canvas.DrawLine(
                        new Pen( color, iPenWidth ),
                        new Point( ( _rct.Left + _rct.Right  ) / 2, _rct.Top    + 2 * iPenWidth ),
                        new Point( ( _rct.Left + _rct.Right  ) / 2, _rct.Bottom - 3 * iPenWidth )
                    ) ;
                }
            }
        }

    }
}
