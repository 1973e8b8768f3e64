/*
 * Draws a small badge on the top edge of the layout panel that holds the selected input component,
 * showing the flow-panel or grid-panel item image. Paint recomputes the badge rectangle each time
 * it draws and keeps it in _bounds. Bounds and GetHitTest then use that rectangle, so hit testing
 * follows the last painted position. The badge's behaviour is a ParentSelectBehavior, which
 * selects that panel when the badge is clicked.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Text;
using global::System.Drawing.Design;
using global::System.ComponentModel;
using global::C1.Framework;
using global::System.Drawing;
using global::System.Windows.Forms;
using global::System.Diagnostics;
using global::System.Reflection;
using global::System.Windows.Forms.Design;
using global::System.Windows.Forms.Design.Behavior;
using global::System.IO;
using global::C1.Win.BrataRel;
using global::C1.Win.BrataRel.Design;

internal class LayoutPanelGlyph : Glyph
{
    private const int _width = 16;
    private const int _height = 16;
    private const int _margin = 5;
    private const int _borderWidth = 1;

    private readonly InputPanelDesignContext _service;
    /// <summary>
    /// Stays empty until the first Paint that draws the badge, so nothing is hit before then.
    /// </summary>
    private Rectangle _bounds = Rectangle.Empty;

    public LayoutPanelGlyph(InputPanelDesignContext service)
        : base(new ParentSelectBehavior(service))
    {
        _service = service;
    }

    public override Cursor GetHitTest(Point p)
    {
        return _bounds.Contains(p) ? Cursors.Arrow : null;
    }

    public override Rectangle Bounds
    {
        get
        {
            return _bounds;
        }
    }

    public override void Paint(PaintEventArgs pe)
    {
        var component = _service.SelectionService.PrimarySelection as InputComponent;
        if (component != null)
        {
            var panel = component.Parent as InputLayoutPanelBase;

            // Only draws for a panel that belongs to this design context's InputPanel; otherwise
            // _bounds keeps its previous value.
            if (panel != null && panel.InputPanel == _service.InputPanel)
            {
                int w = InputUtil.Scale(_width);
                int h = InputUtil.Scale(_height);
                int m = InputUtil.Scale(_margin);
                int borderWidth = InputUtil.Scale(_borderWidth);

                Rectangle bb = _service.InputPanel.GetBounds(panel.XInputElement);
                Point o = _service.AdornerOffset;
                bb.Offset(o.X, o.Y);

                // Sits m to the right of the panel's left edge and is centred vertically on its
                // top edge. At scale 1, with a panel box at (40, 30), the badge is (45, 22, 16,
                // 16).
                _bounds = new Rectangle(bb.Left + m, 
                    bb.Top - h / 2, 
                    w,
                    h);

                using (var brush = new SolidBrush(Color.White))
                {
                    pe.Graphics.FillRectangle(brush, _bounds);
                }

                var image = BrataRelDesigner.GetItemImage(NewItemType.InputFlowPanel);
                if (panel is InputGridPanel)
                {
                    image = BrataRelDesigner.GetItemImage(NewItemType.InputGridPanel);
                }
                pe.Graphics.DrawImage(image, new Rectangle(_bounds.X + borderWidth, 
                    _bounds.Y + borderWidth, 
                    InputUtil.Scale(image.Width), 
                    InputUtil.Scale(image.Height)));

                using (var pen = new Pen(Color.Black, borderWidth))
                {
                    pe.Graphics.DrawRectangle(pen, _bounds);
                }
            }
        }
    }
}
