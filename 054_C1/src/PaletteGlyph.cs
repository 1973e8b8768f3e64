/*
 * Draws the button that opens the new-item palette in the top-right corner of the input panel and
 * routes clicks on it to a PaletteBehavior. The button is drawn only while the panel or one of its
 * components is the primary selection and the designer action UI has not been hidden. GetHitTest
 * and Paint both recompute the button rectangle from the panel's element bounds. GetHitTest also
 * tracks hovering, which Paint shows as a light blue background.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Text;
using global::System.Drawing.Design;
using global::System.ComponentModel;
using global::System.ComponentModel.Design;
using global::C1.Framework;
using global::System.Drawing;
using global::System.Windows.Forms;
using global::System.Diagnostics;
using global::System.Reflection;
using global::System.Windows.Forms.Design;
using global::System.Windows.Forms.Design.Behavior;
using global::System.IO;
using global::C1.Win.BrataRel;

internal class PaletteGlyph : Glyph, IDisposable
{
    private const int _width = 20;
    private const int _height = 18;
    private const int _margin = 5;
    private const int _borderWidth = 1;

    private InputPanelDesignContext _service;
    private bool _hovered;
    private Rectangle _bounds = Rectangle.Empty;
    private readonly Image _image;
    private readonly PaletteBehavior _behavior;
    /// <summary>
    /// Follows the designer action UI's show and hide notifications; starts out true.
    /// </summary>
    bool _visible = true;

    public PaletteGlyph(InputPanelDesignContext service) : base(new PaletteBehavior(service))
    {
        _image = InputUtil.GetImageFromResource("ToolboxItems.png", Assembly.GetExecutingAssembly());
        _service = service;
        _service.DesignerActionUiService.DesignerActionUIStateChange += OnDesignerActionUIStateChange;
        // The same PaletteBehavior passed to the base constructor, kept so the glyph can close the
        // palette and dispose the behaviour.
        _behavior = Behavior as PaletteBehavior;
    }

    public void Dispose()
    {
        if (_service != null)
        {
            _service.DesignerActionUiService.DesignerActionUIStateChange -= OnDesignerActionUIStateChange;
            _service = null;
        }
        // Disposing the behaviour stops its timer and closes the palette along with the glyph.
        _image?.Dispose();
        _behavior?.Dispose();
    }

    public override Cursor GetHitTest(Point p)
    {
        // An open palette is closed as soon as hit testing finds the panel unselected.
        if (is_selected() == false)
        {
            if (_behavior != null)
            {
                _behavior.ClosePalette();
            }

            return null;
        }

        Update_bounds();

        if (_bounds.Contains(p))
        {
            // Invalidation happens only when the hover state flips, so moving within or outside
            // the button repaints nothing.
            if (_hovered == false)
            {
                _hovered = true;
                _service.BehaviorService.Invalidate(_bounds);
            }

            return System.Windows.Forms.Cursors.Arrow;
        }
        else
        {
            if (_hovered == true)
            {
                _hovered = false;
                _service.BehaviorService.Invalidate(_bounds);
            }
        }

        return null;
    }

    public override Rectangle Bounds
    {
        get
        {
            return _bounds;
        }
    }

    public override void Paint(System.Windows.Forms.PaintEventArgs pe)
    {
        if (is_selected() == false)
        {
            return;
        }

        Update_bounds();

        using (var brush = new SolidBrush(_hovered ? Color.LightBlue : Color.White))
        {
            pe.Graphics.FillRectangle(brush, _bounds);
        }

        using (var pen = new Pen(Color.Black, borderWidth))
        {
            pe.Graphics.DrawRectangle(pen, _bounds);
        }

        if (_image != null)
        {
            pe.Graphics.DrawImage(_image, new Rectangle(
                    _bounds.X + borderWidth, 
                    _bounds.Y + borderWidth, 
                    InputUtil.Scale(_image.Width), 
                    InputUtil.Scale(_image.Height)));
        }
    }

    private void OnDesignerActionUIStateChange(object sender, DesignerActionUIStateChangeEventArgs e)
    {
        switch (e.ChangeType)
        {
            case DesignerActionUIStateChangeType.Show:
                _visible = true;
                break;
            case DesignerActionUIStateChangeType.Hide: 
                _visible = false;
                break;
        }
    }

    private bool is_selected()
    {
        if (!_visible)
        {
            return false;
        }

        // Any InputComponent whose InputPanel is this panel also counts as selected; every other
        // selection returns false.
        if (_service.SelectionService.PrimarySelection != _service.InputPanel)
        {
            InputComponent component = _service.SelectionService.PrimarySelection as InputComponent;
            return component != null && component.InputPanel == _service.InputPanel;
        }

        return true;
    }

    private void Update_bounds()
    {
        Rectangle bb = _service.InputPanel.GetBounds(_service.InputPanel.Element);
        Point o = _service.AdornerOffset;
        bb.Offset(o.X, o.Y);

        // The button sits margin units inside the top-right corner. At scale 1, a panel box (0, 0,
        // 300, 200) offset by (10, 10) gives (285, 15, 20, 18).
        _bounds = new Rectangle(
            bb.Right - width - margin, 
            bb.Top + margin, 
            width, 
            height);
    }

    /// <summary>
    /// These sizes are scaled with InputUtil.Scale on every read.
    /// </summary>
    private int width
    {
        get
        {
            return InputUtil.Scale(_width);
        }
    }

    private int height
    {
        get
        {
            return InputUtil.Scale(_height);
        }
    }

    private int margin
    {
        get
        {
            return InputUtil.Scale(_margin);
        }
    }

    private int borderWidth
    {
        get
        {
            return InputUtil.Scale(_borderWidth);
        }
    }
}
