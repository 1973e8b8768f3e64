/*
 * Opens and closes the new-item palette for the glyph it is attached to. A left mouse-up on the
 * glyph creates the palette if needed, fills it from the input panel, makes the panel's form its
 * owner and places it at the panel's top-right corner. A 100 ms timer and the
 * active-designer-changed event both call is_disabled and close the palette whenever it returns
 * true. Dispose stops the timer, unhooks the event and closes the palette.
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

internal class PaletteBehavior : Behavior, IDisposable
{
    private const int _delay = 100; // msec

    private readonly InputPanelDesignContext _service;
    private NewItemPalette _popup;
    private Timer _timer;
    private bool _disposed;

    public PaletteBehavior(InputPanelDesignContext service)
    {
        _service = service;
        _service.DesignerEventService.ActiveDesignerChanged += OnActiveDesignerChanged;
        _timer = new Timer();
        _timer.Interval = _delay;
        _timer.Tick += Timer_Tick;
        _timer.Start();
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
        if (is_disabled())
        {
            ClosePalette();
        }
    }

    private void OnActiveDesignerChanged(object sender, ActiveDesignerEventArgs e)
    {
        if (is_disabled())
        {
            ClosePalette();
        }
    }

    public void Dispose()
    {
        if (_disposed == false)
        {
            _timer.Stop();
            _timer.Dispose();
            _service.DesignerEventService.ActiveDesignerChanged -= OnActiveDesignerChanged;
            _popup?.Close();
            _popup?.Dispose();
            _disposed = true;
        }
    }

    public void ClosePalette()
    {
        _popup?.Close();
    }

    public override bool OnMouseUp(Glyph g, MouseButtons button)
    {
        if (button == MouseButtons.Left)
        {
            Rectangle bb = _service.InputPanel.GetBounds(_service.InputPanel.Element);
            // The palette goes at the top-right corner of the panel's element box, grown by 2 on
            // each side.
            bb.Inflate(2, 2);

            // Closing a form shown with Show disposes it, so a closed palette is replaced by a new
            // one here.
            if (_popup == null || (_popup != null && _popup.IsDisposed))
            {
                _popup = new NewItemPalette(_service);
                _popup.LoadItems(_service.InputPanel);
            }

            _popup.Owner = _service.InputPanel.FindForm();

            if (is_disabled() == false)
            {
                _popup.Show();
            }

            _popup.Location = _service.InputPanel.PointToScreen(new Point(bb.Right, bb.Top));
        }

        return base.OnMouseUp(g, button);
    }

    /// <summary>
    /// True when another process is in the foreground, the panel is missing or has no handle, the
    /// designer service reports no active designer, or the panel or one of its children has the
    /// focus.
    /// </summary>
    private bool is_disabled()
    {
        if (ForegroundProcessCheck.IsOwnProcessForeground == false)
        {
            return true;
        }

        if (_service.InputPanel == null ||
            _service.InputPanel.IsHandleCreated == false)
        {
            return true;
        }

        if (_service.DesignerEventService != null &&
            _service.DesignerEventService.ActiveDesigner == null)
        {
            return true;
        }

        if (_service.InputPanel.Focused ||
            _service.InputPanel.ContainsFocus)
        {
            return true;
        }

        return false;
    }
}
