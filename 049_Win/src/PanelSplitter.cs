/*
 * Lets the user resize either the outline panel or the parameter panel of a C1FlexViewerPane by
 * dragging a thin element, with the mouse or by touch. Both input paths turn the pointer position
 * into an integer X and feed the same three steps. StartDrag records the starting X and the panel
 * width, DoDrag recomputes the width from the total movement, and ResetDrag ends the drag. The
 * fields set by StartDrag are read by the later steps, so a drag has to begin with StartDrag. The
 * element also paints itself in the pane's splitter color.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Util.DX;
using C1.Util.DX.Direct2D;
using System.Drawing.Design;
using C1.Win.FlexViewer;
using C1.Win.Touch;

internal class PanelSplitter : ViewElement, ITouchDestination
{
    /// <summary>
    /// Pointer X at the start of the drag. It is not updated while dragging, so every DoDrag
    /// measures the total movement from this point.
    /// </summary>
    private int _currValue;
    /// <summary>
    /// Panel width captured at drag start. DoDrag applies the movement to this value, not to the
    /// current width.
    /// </summary>
    private float _originValue;
    /// <summary>
    /// Scroll viewer whose tile cache is off for the length of the drag. ResetDrag turns the cache
    /// back on and expects StartDrag to have set this field.
    /// </summary>
    private DxScrollViewer _ctlDown;
    private bool _panLayout;

    /// <summary>
    /// When pan is true the parameter panel is resized; when it is false the outline panel is.
    /// </summary>
    internal PanelSplitter(bool pan)
    {
        _panLayout = pan;
    }

    internal override int LayerOrder
    {
        get
        {
            return 6;
        }
    }

    internal override bool IsPressable
    {
        get
        {
            return true;
        }
    }

    internal override bool AllowsScrolling
    {
        get
        {
            return true;
        }
    }

    void ITouchDestination.StartManipulation(TouchManipulation manip)
    {
        // Touch coordinates are multiplied by Scale over DisplayScale.Factor and rounded by adding
        // 0.5 before truncation, giving the same kind of pixel X the mouse path passes.
        float dpi = Scale / DisplayScale.Factor;

        manip.Configuration.SupportedManipulations = Manipulations.TranslateX;

        StartDrag((int)(manip.OriginX * dpi + 0.5f));
    }

    void ITouchDestination.ProcessManipulation(TouchManipulation manip)
    {
        if (manip.End == true)
        {
            ResetDrag();
            return;
        }

        float dpi = Scale / DisplayScale.Factor;
        DoDrag((int)(manip.OriginX * dpi + 0.5f));
    }

    internal override void HandlePointerInput(MouseInputEventArgs ctx)
    {
        if (ctx.IsMoveAction == true)
        {
            switch (ctx.Target)
            {
                case InputAction.Press:
                    if (ctx.LeftPressed == true)
                    {
                        StartDrag(ctx.X);
                        ctx.Handled = true;
                    }
                    break;

                case InputAction.Release:
                    if (ctx.LeftPressed == true)
                    {
                        ResetDrag();
                        ctx.Handled = true;
                    }
                    break;

                case InputAction.Move:
                    if (ctx.LeftPressed == true)
                    {
                        DoDrag(ctx.X);
                        ctx.Handled = true;
                    }
                    break;
            }
        }

        base.HandlePointerInput(ctx);
    }

    internal override void DrawContent(float x, float y, RectF rcClip)
    {
        RectF rc = LayoutRect;
        rc.Offset(x, y);

        rcClip.IntersectFast(ref rc);
        if (rcClip.HasSpace == true)
        {
            var viewer = Host;
            C1FlexViewerPane viewerPane = (C1FlexViewerPane)viewer;

            if (viewerPane.SplitterColor.A != 0)
            {
                SolidColorBrush brush = viewer.DefaultBrush;
                brush.SetColor(new ColorF(viewerPane.SplitterColor));
                viewer.DeviceContext.FillRectangle(rcClip, brush);
            }
        }
    }

    private void StartDrag(int x)
    {
        _currValue = x;
        var viewerPane = (C1FlexViewerPane)Host;
        _originValue = (_panLayout == false) ? viewerPane.OutlinePanelWidth : viewerPane.ParamPanelWidth;
        _ctlDown = (viewerPane.ThumbViewActive == true) ? viewerPane.ThumbArea : viewerPane.PageViewer;
        _ctlDown.UseTileCache = false;
    }

    private void ResetDrag()
    {
        _ctlDown.UseTileCache = true;
        _ctlDown = null;
    }

    private void DoDrag(int x)
    {
        var viewerPane = (C1FlexViewerPane)Host;
        // Movement is divided by Scale and negated in right-to-left layout, so it is measured in
        // the direction the panel widths use.
        var offset = (x - _currValue) / Scale;
        if (IsRightToLeft == true)
            offset = -offset;

        int wd = viewerPane.Width;

        if (_panLayout == false)
        {
            // A Near-aligned panel grows as the offset grows and a Far-aligned one shrinks. For
            // example, an origin of 200 with Near alignment and 50 px of movement at scale 1 gives
            // 250. The result is never less than 150.
            int nAR = (int)MathHelper.Round((viewerPane.OutlinePanelAlignment == FlexViewerPanelAlignment.Near)
                                        ? _originValue + offset
                                        : _originValue - offset);

            if (nAR < 150)
                nAR = 150;

            if (viewerPane.ParamPanelVisible == true)
                wd -= viewerPane.ParamPanelWidth;

            // The cap is applied after the minimum, so on a narrow pane the cap wins. For example,
            // an 800-wide pane with a visible 200-wide parameter panel allows at most 600 - 0x104
            // = 340.
            viewerPane.OutlinePanelWidth = Math.Min(nAR, wd - 0x104);
        }
        else
        {
            // Mirrors the outline branch for the parameter panel, with a minimum of 120 and the
            // visible outline panel's width subtracted instead.
            int nAL = (int)MathHelper.Round((viewerPane.ParamPanelAlignment == FlexViewerPanelAlignment.Near)
                                        ? _originValue + offset 
                                        : _originValue - offset);
            if (nAL < 120)
                nAL = 120;

            if (viewerPane.OutlinePanelVisible == true)
                wd -= viewerPane.OutlinePanelWidth;

            viewerPane.ParamPanelWidth = Math.Min(nAL, wd - 0x104);
        }
    }
}
