/*
 * Draws selection adornments for the components of an input panel on the designer's adorner layer
 * and turns mouse input on them into resize and reorder operations. ResizeGlyph paints a dotted
 * frame and handles around each component in the shared design context and registers the sizable
 * handles as hit areas. In GetHitTest it picks the cursor and tracks which component the pointer
 * is over. ResizeBehavior reads the same hit areas on mouse down: a press on a handle sets
 * PendingValue (1 width, 2 height, 3 both) and opens a designer transaction. A press on a
 * component hosted in the panel arms a move that starts once the pointer passes the system drag
 * size. Mouse moves then resize every sizable component in Components or reinsert them in the item
 * collection under the pointer, and mouse up commits while the KeyCancel command cancels.
 */
using C1.Framework;
using C1.Win.BrataRel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

/// <summary>
/// Glyph covering the panel's element area plus a 2-pixel margin; all mouse input on it goes to a
/// ResizeBehavior that shares the same design context.
/// </summary>
class ResizeGlyph : Glyph
{
    private InputPanelDesignContext _behavior;

    /// <summary>
    /// Cached on first read of Bounds and kept afterwards; Rectangle.Empty marks it as not yet
    /// computed.
    /// </summary>
    private Rectangle _bounds;

    public ResizeGlyph(InputPanelDesignContext behavior) : base(new ResizeBehavior(behavior))
    {
        _behavior = behavior;
    }

    public override Rectangle Bounds
    {
        get
        {
            // Example: element bounds (0,0,100,40) with adorner offset (10,20) become
            // (10,20,100,40) after Offset and (8,18,104,44) after Inflate(2,2).
            if (_bounds == Rectangle.Empty)
            {
                _bounds = _behavior.InputPanel.GetBounds(_behavior.InputPanel.Element);
                var location = _behavior.AdornerOffset;
                _bounds.Offset(location.X, location.Y);
                _bounds.Inflate(2, 2);
                return _bounds;
            }
            return _bounds;
        }
    }

    /// <summary>
    /// Hit areas are rebuilt on every paint, so handles respond to the mouse only after they have
    /// been painted. Each entry of Components gets RxC-style handles. The hovered component
    /// (ActiveComponent) gets block handles if it is not in Components, and so does its layout
    /// panel parent when it is hosted in one.
    /// </summary>
    public override void Paint(PaintEventArgs pe)
    {
        Graphics graphics = pe.Graphics;

        // DrawRxCStyle adds the hit areas again below; without clearing, handles of components
        // that have since moved or been deselected would still react.
        _behavior.PrimaryHitAreas.Clear();
        _behavior.SecondaryHitAreas.Clear();
        _behavior.TertiaryHitAreas.Clear();

        // Set when the hovered component is already in Components, so it is not drawn a second
        // time in block style below.
        var selectedIntersectsObjectComponents = false;
        for (int i = 0; i < _behavior.Components.Count; i++)
        {
            var component = _behavior.Components[i];

            Draw(graphics, component, false);

            if (component == _behavior.ActiveComponent)
            {
                selectedIntersectsObjectComponents = true;

                // Only the parent's outline is added here, since the component itself already has
                // its RxC handles.
                if (component.XInputElement.IsHostedInLayoutPanel)
                {
                    Draw(graphics, (InputComponent)component.Parent, true);
                }
            }
        }

        // The hovered component is not in Components, so it gets block handles, which register no
        // hit areas.
        if (!selectedIntersectsObjectComponents
            && _behavior.ActiveComponent != null)
        {
            Draw(graphics, _behavior.ActiveComponent, true);

            if (_behavior.ActiveComponent.XInputElement.IsHostedInLayoutPanel)
            {
                Draw(graphics, (InputComponent)_behavior.ActiveComponent.Parent, true);
            }
        }
    }

    /// <summary>
    /// Returns Arrow while a move is armed or running, without touching the hover state. Otherwise
    /// a pending resize or a handle under the pointer gives a resize cursor. Any other point is
    /// hit-tested against the panel. A sited component there becomes the new ActiveComponent and
    /// gets SizeAll or Arrow. On a handle, or where the point is hidden, the hover is cleared.
    /// </summary>
    public override Cursor GetHitTest(Point p)
    {
        if (_behavior.IsUpdating || _behavior.IsRefreshing)
        {
            return Cursors.Arrow;
        }

        Cursor result = null;
        InputComponent otherComponent = null;
        // Hover before this call, kept so a change can be detected and both components repainted.
        InputComponent cursorOnComponent = _behavior.ActiveComponent;

        if (IsGlyphSiteVisible(p))
        {
            // PendingValue is checked before the hit areas so the resize cursor stays during a
            // drag even after the pointer leaves the small handle.
            if (_behavior.PendingValue == 1
                || _behavior.ContainsPoint(_behavior.PrimaryHitAreas, p))
            {
                result = Cursors.SizeWE;
            }
            else if (_behavior.PendingValue == 2
                || _behavior.ContainsPoint(_behavior.SecondaryHitAreas, p))
            {
                result = Cursors.SizeNS;
            }
            else if (_behavior.PendingValue == 3
                || _behavior.ContainsPoint(_behavior.TertiaryHitAreas, p))
            {
                result = Cursors.SizeNWSE;
            }
            else
            {
                // Hit areas are in adorner window coordinates, while the panel's HitTest expects
                // panel coordinates; p is a struct parameter, so only the local copy is shifted.
                Point locationDisplacement = _behavior.AdornerOffset;
                p.Offset(-locationDisplacement.X, -locationDisplacement.Y);

                Element te = _behavior.InputPanel.HitTest(p);
                // Climbs from the element under the point to the closest XInputElement ancestor,
                // which is the one that carries an InputComponent.
                while (te != null 
                    && !(te is XInputElement))
                {
                    te = te.Parent;
                }

                if (te != null)
                {
                    otherComponent = ((XInputElement)te).InputComponent;
                    // A component without a site is not hovered; clearing otherComponent also
                    // clears ActiveComponent below.
                    if (otherComponent.Site != null)
                    {
                        if (_behavior.IsComponentHostedInPanel(otherComponent))
                        {
                            result = Cursors.SizeAll;
                        }
                        else
                        {
                            result = Cursors.Arrow;
                        }
                    }
                    else
                    {
                        otherComponent = null;
                    }
                }
            }
        }

        // Both the old and the new hover are invalidated so Paint redraws their block handles or
        // removes them.
        if (otherComponent != cursorOnComponent)
        {
            _behavior.ActiveComponent = otherComponent;
            if (cursorOnComponent != null)
            {
                _behavior.InvalidateComponent(cursorOnComponent);
            }
            if (otherComponent != null)
            {
                _behavior.InvalidateComponent(otherComponent);
            }
        }

        // A null cursor tells the BehaviorService that this glyph does not claim the point, the
        // same result as when nothing is under the pointer.
        if (_behavior.HasPendingChange)
        {
            return null;
        }

        return result;
    }

    //------------------------------------------------------------------------------
    private void DrawBlock(Graphics graphics, Rectangle bounds)
    {
        // Zoom(1) is the half-size of a square; shifting bounds by it centres each square on a
        // corner or edge midpoint. Example with Zoom(1)=1 and bounds (8,18,104,44): squares are 3
        // pixels, the top-left one fills (7,17,3,3) around pixel 8,18, and the right ones start at
        // 7+103=110, centred on the last column 111.
        int side = _behavior.InputPanel.Zoom(1);
        bounds.X -= side;
        bounds.Y -= side;
        side = side + side + 1;

        // Halves are taken before Width and Height drop by one, so the midpoint squares use the
        // full size.
        int HalfWidth = bounds.Width / 2;
        int HalfHeight = bounds.Height / 2;
        // Removing one pixel makes the far squares centre on the last pixel row and column instead
        // of just past them.
        bounds.Width -= 1;
        bounds.Height -= 1;

        Brush brush = SystemBrushes.Window;

        graphics.FillRectangle(brush, bounds.X, bounds.Y, side, side);
        graphics.FillRectangle(brush, bounds.X + HalfWidth, bounds.Y, side, side);
        graphics.FillRectangle(brush, bounds.X + bounds.Width, bounds.Y, side, side);
        graphics.FillRectangle(brush, bounds.X + bounds.Width, bounds.Y + HalfHeight, side, side);
        graphics.FillRectangle(brush, bounds.X + bounds.Width, bounds.Y + bounds.Height, side, side);
        graphics.FillRectangle(brush, bounds.X + HalfWidth, bounds.Y + bounds.Height, side, side);
        graphics.FillRectangle(brush, bounds.X, bounds.Y + bounds.Height, side, side);
        graphics.FillRectangle(brush, bounds.X, bounds.Y + HalfHeight, side, side);

        // DrawRectangle covers side+1 pixels, so the outline is moved up-left by one and grown by
        // one to sit just outside the filled square.
        bounds.X -= 1;
        bounds.Y -= 1;
        side++;
        Pen pen = SystemPens.WindowFrame;
        graphics.DrawRectangle(pen, bounds.X, bounds.Y, side, side);
        graphics.DrawRectangle(pen, bounds.X + HalfWidth, bounds.Y, side, side);
        graphics.DrawRectangle(pen, bounds.X + bounds.Width, bounds.Y, side, side);
        graphics.DrawRectangle(pen, bounds.X + bounds.Width, bounds.Y + HalfHeight, side, side);
        graphics.DrawRectangle(pen, bounds.X + bounds.Width, bounds.Y + bounds.Height, side, side);
        graphics.DrawRectangle(pen, bounds.X + HalfWidth, bounds.Y + bounds.Height, side, side);
        graphics.DrawRectangle(pen, bounds.X, bounds.Y + bounds.Height, side, side);
        graphics.DrawRectangle(pen, bounds.X, bounds.Y + HalfHeight, side, side);
    }

    /// <summary>
    /// Draws eight handles with half-size Zoom(2), larger than the block style. The right-middle,
    /// bottom-middle and bottom-right handles become white with a frame outline when the component
    /// can be sized that way. Each such handle is registered as a hit area: right-middle in
    /// PrimaryHitAreas, bottom-middle in SecondaryHitAreas and bottom-right in TertiaryHitAreas.
    /// OnMouseDownDemailOfSides maps these lists to PendingValue 1, 2 and 3.
    /// </summary>
    private void DrawRxCStyle(Graphics graphics, Rectangle bounds, InputComponent component)
    {
        int side = _behavior.InputPanel.Zoom(2);
        bounds.X -= side;
        bounds.Y -= side;
        side = side + side + 1;

        int halfWidth = bounds.Width / 2;
        int halfHeight = bounds.Height / 2;
        var horzSizable = component.HorizontallySizable;
        var verzSizable = component.VerticallySizable;
        bounds.Width -= 1;
        bounds.Height -= 1;

        Brush whiteBrush = SystemBrushes.Window;
        Brush blackBrush = SystemBrushes.WindowText;
        Pen pen;

        // FIRST DRAW THE BLACK
        // Top row
        graphics.FillRectangle(blackBrush, bounds.X, bounds.Y, side, side);
        // Top and left handles are always black because only the right and bottom edges can be
        // dragged.
        graphics.FillRectangle(blackBrush, bounds.X + halfWidth, bounds.Y, side, side);
        graphics.FillRectangle(blackBrush, bounds.X + bounds.Width, bounds.Y, side, side);

        // Left side
        graphics.FillRectangle(blackBrush, bounds.X, bounds.Y + bounds.Height, side, side);
        graphics.FillRectangle(blackBrush, bounds.X, bounds.Y + halfHeight, side, side);


        // Right side
        if (horzSizable)
        {
            graphics.FillRectangle(whiteBrush, bounds.X + bounds.Width, bounds.Y + halfHeight, side, side);
        }
        else
        {
            graphics.FillRectangle(blackBrush, bounds.X + bounds.Width, bounds.Y + halfHeight, side, side);
        }

        // bottom
        if (verzSizable)
        {
            graphics.FillRectangle(whiteBrush, bounds.X + halfWidth, bounds.Y + bounds.Height, side, side);
        }
        else
        {
            graphics.FillRectangle(blackBrush, bounds.X + halfWidth, bounds.Y + bounds.Height, side, side);
        }

        // Bottom Right
        if (horzSizable && verzSizable)
        {
            graphics.FillRectangle(whiteBrush, bounds.X + bounds.Width, bounds.Y + bounds.Height, side, side);
        }
        else
        {
            graphics.FillRectangle(blackBrush, bounds.X + bounds.Width, bounds.Y + bounds.Height, side, side);
        }

        // Now Draw the Lines
        bounds.X -= 1;
        // Same one-pixel shift as in DrawBlock, so the outlines enclose the filled squares.
        bounds.Y -= 1;

        side++;

        // Pens 
        pen = SystemPens.WindowFrame;
        // Handles that cannot be dragged get a white outline; only sizable handles get the
        // WindowFrame pen.
        Pen whitePen = SystemPens.Window;

        graphics.DrawRectangle(whitePen, bounds.X, bounds.Y, side, side);
        graphics.DrawRectangle(whitePen, bounds.X + halfWidth, bounds.Y, side, side);
        graphics.DrawRectangle(whitePen, bounds.X + bounds.Width, bounds.Y, side, side);
        graphics.DrawRectangle(whitePen, bounds.X, bounds.Y + bounds.Height, side, side);
        graphics.DrawRectangle(whitePen, bounds.X, bounds.Y + halfHeight, side, side);

        // Right side
        if (horzSizable)
        {
            graphics.DrawRectangle(pen, bounds.X + bounds.Width, bounds.Y + halfHeight, side, side);
            // The hit rectangle is side+1 wide because that is the area the outline actually
            // covers.
            _behavior.AddHitArea(_behavior.PrimaryHitAreas, component, new Rectangle(bounds.X + bounds.Width, bounds.Y + halfHeight, side + 1, side + 1));
        }
        else
        {
            graphics.DrawRectangle(whitePen, bounds.X + bounds.Width, bounds.Y + halfHeight, side, side);
        }

        // bottom
        if (verzSizable)
        {
            graphics.DrawRectangle(pen, bounds.X + halfWidth, bounds.Y + bounds.Height, side, side);
            _behavior.AddHitArea(_behavior.SecondaryHitAreas, component, new Rectangle(bounds.X + halfWidth, bounds.Y + bounds.Height, side + 1, side + 1));
        }
        else
        {
            graphics.DrawRectangle(whitePen, bounds.X + halfWidth, bounds.Y + bounds.Height, side, side);
        }

        // Bottom Right
        if (horzSizable && verzSizable)
        {
            graphics.DrawRectangle(pen, bounds.X + bounds.Width, bounds.Y + bounds.Height, side, side);
            // The corner handle is registered only when both directions are sizable, matching the
            // SizeNWSE cursor and the resize of both axes.
            _behavior.AddHitArea(_behavior.TertiaryHitAreas, component, new Rectangle(bounds.X + bounds.Width, bounds.Y + bounds.Height, side + 1, side + 1));
        }
        else
        {
            graphics.DrawRectangle(whitePen, bounds.X + bounds.Width, bounds.Y + bounds.Height, side, side);
        }

    }
    /// <summary>
    /// Shows a component only when it belongs to this panel: by Owner normally, by InputPanel when
    /// hosted in a layout panel. Invisible elements are skipped and so never get hit areas. Only
    /// the RxC style (asFocused false) registers hit areas, so block-style handles cannot be
    /// dragged.
    /// </summary>
    private void Draw(Graphics graphics, InputComponent component, bool asFocused)
    {
        var xElement = component.XInputElement;
        var whatIsDisplayed = Equals(component.Owner, _behavior.InputPanel);
        if (xElement.IsHostedInLayoutPanel)
        {
            whatIsDisplayed = Equals(component.InputPanel, _behavior.InputPanel);
        }
        if (whatIsDisplayed && xElement.IsVisible)
        {
            Rectangle bounds = _behavior.InputPanel.GetBounds(xElement);
            Point location = _behavior.AdornerOffset;
            bounds.Offset(location.X, location.Y);
            // Same offset and 2-pixel margin as Bounds, so handles line up with the glyph area.
            bounds.Inflate(2, 2);
            ControlPaint.DrawFocusRectangle(graphics, bounds);
            if (!asFocused)
            {
                DrawRxCStyle(graphics, bounds, component);
            }
            else
            {
                DrawBlock(graphics, bounds);
            }
        }
    }

    /// <summary>
    /// Walks from the panel up through its parents and reports the point hidden if any of them is
    /// invisible or covered there by a sibling in front of it. The loop stops at the control with
    /// no parent, so the top-level control itself is not tested.
    /// </summary>
    private bool IsGlyphSiteVisible(Point point)
    {
        for (Control site = _behavior.InputPanel; site.Parent != null; site = site.Parent)
        {
            if (!site.Visible || IsSiblingBeforeOverlap(site, point))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// In Windows Forms z-order, controls earlier in Parent.Controls are in front, so the loop
    /// stops at the control itself and only siblings in front are tested.
    /// </summary>
    private bool IsSiblingBeforeOverlap(Control control, Point point)
    {
        bool result = false;

        //There is an overlap, if a sibling control before the toplevel 
        //control of the adorner window covers the given point
        foreach (Control sibling in control.Parent.Controls)
        {
            if (sibling == control)
            {
                break;
            }

            if (sibling.Visible)
            {
                var siblingBounds = sibling.Bounds;

                //Convert the sibling's location to a client of the adornner window
                var location = _behavior.BehaviorService.ControlToAdornerWindow(sibling);

                // Only the location is replaced with adorner window coordinates; the size is kept
                // from Bounds and then widened by the same 2-pixel margin as the glyph.
                siblingBounds.X = location.X;
                siblingBounds.Y = location.Y;

                siblingBounds.Inflate(2, 2);

                if (siblingBounds.Contains(point))
                {
                    result = true;
                    break;
                }
            }
        }

        return result;
    }
}

/// <summary>
/// Mouse behavior for ResizeGlyph. It keeps the drag anchor and the open transaction, and it swaps
/// the KeyCancel command during a drag. The shared flags PendingValue, IsUpdating and IsRefreshing
/// in the design context mark a pending resize, an armed move and a running move.
/// </summary>
class ResizeBehavior : Behavior
{
    private InputPanelDesignContext _behavior;

    /// <summary>
    /// Anchor in adorner coordinates, used for the drag threshold and for resize deltas.
    /// </summary>
    private Point _lastMouseDown;

    /// <summary>
    /// KeyCancel command that was registered before a drag; it is put back when the drag stops.
    /// </summary>
    private MenuCommand _oldCancelCommand;

    /// <summary>
    /// Created once and reused for every later resize or move.
    /// </summary>
    private MenuCommand _cancelCommand;

    /// <summary>
    /// Serves both resize and move; the Stop methods commit or cancel it and then null it.
    /// </summary>
    private DesignerTransaction _componentResizingTransaction;

    //Member to keep track of current resized or moved component
    private InputComponent _resizableComponent;

    //Member to see what was last referenced on mouse Down. If there is no mouse up is is reset 
    private InputComponent _lastNotNullOnMouseDown;

    /// <summary>
    /// Element width and height at the start of a resize, in zoomed element units;
    /// HandleComponentResize adds the pointer delta to them.
    /// </summary>
    private int _saveSpaceWidth;

    private int _saveSpaceHeight;

    public ResizeBehavior(InputPanelDesignContext behavior)
    {
        _behavior = behavior;
    }

    /// <summary>
    /// Any resize or move still running is cancelled first. A left press on a handle starts a
    /// resize; otherwise the hovered component may be selected and a move armed.
    /// </summary>
    public override bool OnMouseDown(Glyph glyph,
                                     MouseButtons button,
                                     Point e)
    {
        //Reset the flag variables 
        StopIndicatedResizing(false);
        StopIndicatedMoving(false);
        ClearMouseDownFlagVariables();

        // Handles are only checked for a left press and only when Components is non-empty.
        var leftButton = ((button & MouseButtons.Left) == MouseButtons.Left);
        var isMouseAHandle = false;
        if (leftButton && _behavior.Components.Count > 0)
        {
            isMouseAHandle = OnMouseDownDemailOfSides(e);
        }

        if (!isMouseAHandle)
        {
            var cursorOnComponent = _behavior.ActiveComponent;
            if (cursorOnComponent != null)
            {
                Keys modifiers = Control.ModifierKeys;
                bool isOnSelection = _behavior.ContainsComponent(cursorOnComponent);

                // Selection changes on a left press with Ctrl or Shift or on an unselected
                // component, or on a right press on an unselected component. SelectionTypes.Auto
                // lets the selection service apply Ctrl and Shift itself.
                if ((leftButton && ((modifiers & Keys.Control) == Keys.Control
                                    || (modifiers & Keys.Shift) == Keys.Shift
                                    || !isOnSelection))
                    || ((button & MouseButtons.Right) == MouseButtons.Right) && !isOnSelection)
                {
                    _behavior.SelectionService.SetSelectedComponents(new IComponent[] { cursorOnComponent }, SelectionTypes.Auto);
                    // Records that mouse down already selected, so OnMouseUp does not select
                    // again.
                    _lastNotNullOnMouseDown = cursorOnComponent;
                }

                // Only arms the move; OnMouseMove starts it once the pointer passes the drag
                // threshold.
                if (leftButton && _behavior.IsComponentHostedInPanel(cursorOnComponent))
                {
                    _lastMouseDown = e;
                    _behavior.IsUpdating = true;
                    _resizableComponent = cursorOnComponent;
                }
            }
        }

        return base.OnMouseDown(glyph, button, e);
    }

    /// <summary>
    /// Ends a pending resize or running move by committing it. A plain click on a component that is
    /// already selected, where mouse down made no selection, selects that component on release. The
    /// mouse-down flags are cleared for any button.
    /// </summary>
    public override bool OnMouseUp(Glyph glyph, MouseButtons button)
    {
        if ((button & MouseButtons.Left) == MouseButtons.Left)
        {
            if (_behavior.PendingValue > 0
                || _behavior.IsRefreshing)
            {
                // this tells it to stop the resize and accept the change
                StopIndicatedResizing(true);
                StopIndicatedMoving(true);
            }
            else if (_lastNotNullOnMouseDown == null
                     && _behavior.ContainsComponent(_behavior.ActiveComponent))
            {
                _behavior.SelectionService.SetSelectedComponents(new IComponent[] { _behavior.ActiveComponent }, SelectionTypes.Auto);
            }
        }

        ClearMouseDownFlagVariables();
        return base.OnMouseUp(glyph, button);
    }

    /// <summary>
    /// The checks run in order on the same event: when HandleComponentIndicatedMoveStart sets
    /// IsRefreshing, the first move step runs right away.
    /// </summary>
    public override bool OnMouseMove(Glyph glyph,
                                     MouseButtons button,
                                     Point mouseLoc)
    {
        if ((button & MouseButtons.Left) == MouseButtons.Left)
        {
            if (_behavior.PendingValue > 0)
            {
                HandleComponentResize(mouseLoc);
            }
            if (_behavior.IsUpdating)
            {
                HandleComponentIndicatedMoveStart(mouseLoc);
            }
            if (_behavior.IsRefreshing)
            {
                HandleComponentIndicatedMove(mouseLoc);
            }
        }

        return base.OnMouseMove(glyph, button, mouseLoc);
    }

    public override bool OnMouseDoubleClick(Glyph glyph,
                                            MouseButtons button,
                                            Point mouseLoc)
    {
        // Acts only when the hovered component has a default event; its ComponentDesigner is then
        // asked to perform its default action.
        if ((button & MouseButtons.Left) == MouseButtons.Left
            && _behavior.ActiveComponent != null)
        {
            object eventDefaultName = TypeDescriptor.GetDefaultEvent(_behavior.ActiveComponent);
            if (eventDefaultName != null)
            {
                if (_behavior.DesignerHost.GetDesigner(_behavior.ActiveComponent) is ComponentDesigner designer)
                {
                    designer.DoDefaultAction();
                }
            }
        }
        return base.OnMouseDoubleClick(glyph, button, mouseLoc);
    }

    /// <summary>
    /// Runs on KeyCancel during a drag. Both Stop calls cancel the transaction, undoing the
    /// changes. Setting _lastNotNullOnMouseDown keeps OnMouseUp from changing the selection
    /// afterwards.
    /// </summary>
    private void HandleCancelCommand(object sender, EventArgs e)
    {
        StopIndicatedResizing(false);
        StopIndicatedMoving(false);

        _lastNotNullOnMouseDown = _resizableComponent;
    }

    /// <summary>
    /// PendingValue and IsRefreshing are not touched here; only the Stop methods reset them.
    /// </summary>
    private void ClearMouseDownFlagVariables()
    {
        _behavior.IsUpdating = false;
        _lastNotNullOnMouseDown = null;
        _resizableComponent = null;
    }

    /// <summary>
    /// PendingValue is 0 on entry because OnMouseDown's StopIndicatedResizing reset it. The lists
    /// are tried in order Primary, Secondary, Tertiary, and the first match fills
    /// _resizableComponent through ref. Returns true when a resize has started or its checkout was
    /// cancelled, so OnMouseDown does not treat the press as a selection click.
    /// </summary>
    private bool OnMouseDownDemailOfSides(Point e)
    {
        var result = false;

        if (_behavior.TryGetComponentAt(_behavior.PrimaryHitAreas, e, ref _resizableComponent))
        {
            _behavior.PendingValue = 1;
        }
        else if (_behavior.TryGetComponentAt(_behavior.SecondaryHitAreas, e, ref _resizableComponent))
        {
            _behavior.PendingValue = 2;
        }
        else if (_behavior.TryGetComponentAt(_behavior.TertiaryHitAreas, e, ref _resizableComponent))
        {
            _behavior.PendingValue = 3;
        }

        if (_behavior.PendingValue > 0)
        {
            try
            {
                _componentResizingTransaction = _behavior.DesignerHost.CreateTransaction(string.Format(C1.Win.BrataRel.Localization.DesignStrings.Misc.ResizeX, _resizableComponent.Site.Name));
            }
            catch (CheckoutException checkoutException)
            {
                // The resize is dropped before deciding; a cancelled checkout ends quietly, and
                // any other checkout error propagates.
                _behavior.PendingValue = 0;
                _resizableComponent = null;
                if (checkoutException.Equals(CheckoutException.Canceled))
                {
                    // The checkout was cancled
                    return true;
                }
                throw checkoutException;
            }
            // Saved before any change, so every mouse move computes the size from the same
            // starting value.
            _saveSpaceWidth = _resizableComponent.XInputElement.Width;
            _saveSpaceHeight = _resizableComponent.XInputElement.Height;
            _lastMouseDown = e;

            var menuService = _behavior.MenuCommandService;

            // The current KeyCancel handler is replaced by HandleCancelCommand for the length of
            // the drag.
            _oldCancelCommand = menuService.FindCommand(MenuCommands.KeyCancel);

            if (_cancelCommand == null)
            {
                _cancelCommand = new MenuCommand(HandleCancelCommand, MenuCommands.KeyCancel);
            }

            if (_oldCancelCommand != null)
            {
                menuService.RemoveCommand(_oldCancelCommand);
            }

            menuService.AddCommand(_cancelCommand);

            result = true;
        }

        return result;
    }

    //
    // Stop Resizing
    //
    private void StopIndicatedResizing(bool commit)
    {
        // Acts only while a resize is pending. The old KeyCancel command is restored only if no
        // other handler took that slot. A failed Commit falls back to Cancel, so the transaction
        // is closed either way.
        if (_behavior.PendingValue > 0)
        {
            IMenuCommandService menus = _behavior.MenuCommandService;

            menus.RemoveCommand(_cancelCommand);
            if (_oldCancelCommand != null && menus.FindCommand(MenuCommands.KeyCancel) == null)
            {
                menus.AddCommand(_oldCancelCommand);
            }

            if (commit)
            {
                try
                {
                    _componentResizingTransaction.Commit();
                }
                catch
                {
                    commit = false;
                }
            }

            if (!commit)
            {
                _componentResizingTransaction.Cancel();
            }

            _behavior.PendingValue = 0;
            _componentResizingTransaction = null;
        }
    }

    //
    // Handle Resizing 
    //
    private void HandleComponentResize(Point p)
    {
        // The axis not being dragged gets -1, which ResizeInputComponentsPair ignores because it
        // applies only positive sizes. Example: PendingValue 1, saved width 80, press at x=100,
        // pointer at 130 gives xOffset 110 and yOffset -1.
        var xOffset = _behavior.PendingValue != 2 ? _saveSpaceWidth + p.X - _lastMouseDown.X : -1;
        var yOffset = _behavior.PendingValue != 1 ? _saveSpaceHeight + p.Y - _lastMouseDown.Y : -1;

        ResizeInputComponentsPair(xOffset, yOffset);
    }

    //
    // Handle Move
    //
    private void HandleComponentIndicatedMoveStart(Point p)
    { 
        // The move starts only after the pointer leaves the system drag rectangle around the
        // press, so small jitter during a click does not reorder items.
        Size dragSize = SystemInformation.DragSize;
        if (Math.Abs(p.X - _lastMouseDown.X) >= dragSize.Width ||
            Math.Abs(p.Y - _lastMouseDown.Y) >= dragSize.Height)
        {
            // Cleared before the checkout, so a cancelled checkout disarms the move instead of
            // retrying on every later mouse move.
            _behavior.IsUpdating = false;
            try
            {
                _componentResizingTransaction = _behavior.DesignerHost.CreateTransaction(string.Format(C1.Win.BrataRel.Localization.DesignStrings.Misc.MoveX, _resizableComponent.Site.Name));
            }
            catch (CheckoutException checkoutException)
            {
                _resizableComponent = null;
                if (checkoutException.Equals(CheckoutException.Canceled))
                {
                    // The checkout was cancled
                    return;
                }
                throw checkoutException;
            }
            var menuService = _behavior.MenuCommandService;

            _oldCancelCommand = menuService.FindCommand(MenuCommands.KeyCancel);

            if (_cancelCommand == null)
            {
                _cancelCommand = new MenuCommand(HandleCancelCommand, MenuCommands.KeyCancel);
            }

            if (_oldCancelCommand != null)
            {
                menuService.RemoveCommand(_oldCancelCommand);
            }

            menuService.AddCommand(_cancelCommand);
            // From now on OnMouseMove calls HandleComponentIndicatedMove, and mouse up commits.
            _behavior.IsRefreshing = true;
        }
    }
    private void StopIndicatedMoving(bool commit)
    {
        // Same pattern as StopIndicatedResizing, but guarded by IsRefreshing.
        if (_behavior.IsRefreshing)
        {
            IMenuCommandService menus = _behavior.MenuCommandService;

            menus.RemoveCommand(_cancelCommand);
            if (_oldCancelCommand != null && menus.FindCommand(MenuCommands.KeyCancel) == null)
            {
                menus.AddCommand(_oldCancelCommand);
            }

            if (commit)
            {
                try
                {
                    _componentResizingTransaction.Commit();
                }
                catch
                {
                    commit = false;
                }
            }

            if (!commit)
            {
                _componentResizingTransaction.Cancel();
            }

            _behavior.IsRefreshing = false;
            _componentResizingTransaction = null;
        }
    }

    /// <summary>
    /// Runs on each mouse move while a move is running, so items are rearranged live under the
    /// pointer. Finds the component under the pointer and refuses a drop inside any moved
    /// component. It then picks the target collection: inside a layout panel that is itself the
    /// target, beside a component hosted in a layout panel, or at panel top level.
    /// </summary>
    private void HandleComponentIndicatedMove(Point p)
    {
        // Same adorner-to-panel conversion as in GetHitTest.
        int controlHostX = p.X - _behavior.AdornerOffset.X;
        int controlHostY = p.Y - _behavior.AdornerOffset.Y;

        Point controlHostLocation = new Point(controlHostX, controlHostY);

        Element te = _behavior.InputPanel.HitTest(controlHostLocation);
        while (te != null
            && !(te is XInputElement))
        {
            te = te.Parent;
        }

        if (te == null)
        {
            return;
        }

        InputComponent componentAfter = ((XInputElement)te).InputComponent;
        object componentAfterParent = componentAfter.Parent;


        // Walks the target's parent chain up to the panel; if any ancestor is being moved,
        // dropping there would put a component inside itself.
        while (componentAfterParent != _behavior.InputPanel)
        {
            if (_behavior.Components.Contains<object>(componentAfterParent))
            {
                //We can't drop components at their own child location
                return;
            }

            componentAfterParent = ((InputComponent)componentAfterParent).Parent;
        }

        InputComponentCollection uberItems = _behavior.InputPanel.Items;
        Component uberOwner = _behavior.InputPanel;
        bool isDoubleHosted = false;

        // Dropping on a layout panel puts the components inside it, so its own Items and the panel
        // itself become the target collection and owner.
        if (componentAfter.XInputElement.IsLayoutPanel)
        {
            uberItems = ((InputLayoutPanelBase)componentAfter).Items;
            uberOwner = componentAfter;
        }
        else if (componentAfter.XInputElement.IsHostedInLayoutPanel)
        {
            uberItems = ((InputLayoutPanelBase)componentAfter.Parent).Items;
            uberOwner = (Component)componentAfter.Parent;
        }

        // Makes RearrangeItemsCollectionInHost append at the end of the layout panel's items.
        if (componentAfter.XInputElement.IsLayoutPanel)
        {
            isDoubleHosted = true;
        }

        RearrangeItemsCollectionInHost(componentAfter, uberItems, uberOwner, isDoubleHosted, controlHostLocation);
    }

    // Helper methods
    private void ResizeInputComponentsPair(int width, int height)
    {
        // The target size is in element units. The difference from the dragged component's current
        // element size is added to each sizable component in Components and converted back with
        // Unzoom. Example: dragged width 100, target 110 gives diff 10; another element 60 wide
        // becomes Unzoom(70). Because diff is measured against the current width on every move,
        // repeated moves do not accumulate.
        int newWidth;
        int compWidth;
        int diffWidth;

        PropertyDescriptor widthProp;
        InputComponent objComponentToResize;

        compWidth = _resizableComponent.XInputElement.Width;
        diffWidth = width - compWidth;
        // width is -1 when this axis is not dragged or not positive when dragged past the left
        // edge; diff 0 means the width already matches.
        if (width > 0 && diffWidth != 0)
        {
            for (int i = 0; i < _behavior.Components.Count; i++)
            {
                objComponentToResize = _behavior.Components[i];
                if (objComponentToResize.HorizontallySizable)
                {
                    compWidth = objComponentToResize.Width;
                    newWidth = _behavior.InputPanel.Unzoom(objComponentToResize.XInputElement.Width + diffWidth);

                    // Results that are not positive are skipped so no component gets zero or
                    // negative size.
                    if (newWidth > 0)
                    {
                        widthProp = TypeDescriptor.GetProperties(objComponentToResize)["Width"];
                        // Each change is announced before and after, so the designer records it in
                        // the open transaction and Cancel can undo it.
                        if (_behavior.TryComponentChanging(objComponentToResize, widthProp))
                        {
                            objComponentToResize.Width = newWidth;
                            _behavior.ChangeService.OnComponentChanged(objComponentToResize, widthProp, compWidth, newWidth);
                        }
                    }
                }
            }
        }

        int compHeight;
        int newHeight;
        int diffHeight;

        PropertyDescriptor heightProp;
        InputComponent objComponentToResize1;

        // Same steps as the width pass, applied to heights of vertically sizable components.
        compHeight = _resizableComponent.XInputElement.Height;
        diffHeight = height - compHeight;
        if (height > 0 && diffHeight != 0)
        {
            for (int i = 0; i < _behavior.Components.Count; i++)
            {
                objComponentToResize1 = _behavior.Components[i];
                if (objComponentToResize1.VerticallySizable)
                {
                    compHeight = objComponentToResize1.Height;
                    newHeight = _behavior.InputPanel.Unzoom(objComponentToResize1.XInputElement.Height + diffHeight);

                    if (newHeight > 0)
                    {
                        heightProp = TypeDescriptor.GetProperties(objComponentToResize1)["Height"];
                        if (_behavior.TryComponentChanging(objComponentToResize1, heightProp))
                        {
                            objComponentToResize1.Height = newHeight;
                            _behavior.ChangeService.OnComponentChanged(objComponentToResize1, heightProp, compHeight, newHeight);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Moves every component in Components to sit before 'before' in coll, or at its end. If the
    /// dragged component is earlier in the same collection, the insertion point moves past the
    /// target and any selected items after it, so moving down lands after the target. Example:
    /// [A,B,C,D], drag A onto C: index 3 gives before=D; after removal [B,C,D], and inserting at 2
    /// gives [B,C,A,D].
    /// </summary>
    private void RearrangeItemsCollectionInHost(InputComponent before,
                                                InputComponentCollection coll,
                                                Component comp,
                                                bool doubleHosted,
                                                Point point)
    {
        if (_behavior.ContainsComponent(before))
        {
            // Dropping onto a selected component changes nothing
            return;
        }

        var indexBefore = coll.IndexOf(before);
        bool before2 = false;


        // Is the previous indexed item off the before one must be moved
        if (!doubleHosted)
        {
            // A target outside coll cannot be used as an insertion point.
            if (indexBefore < 0)
            {
                return;
            }

            if (coll.IndexOf(_resizableComponent) < indexBefore)
            {
                while (++indexBefore < coll.Count
                       && _behavior.ContainsComponent(coll[indexBefore]))
                {
                    // Skip all the selected components
                }
                if (indexBefore == coll.Count)
                {
                    before2 = true;
                }
                else
                {
                    before = coll[indexBefore];
                }
            }
        }
        else
        {
            // Layout panel targets always receive the components at the end.
            before2 = true;
        }

        // Copy of the selection order, taken before removal, and used to reinsert the components
        // in the same order.
        int count = _behavior.Components.Count;
        List<InputComponent> objComps = new List<InputComponent>(count);
        objComps.AddRange(_behavior.Components);

        // Prepare the whole multiple selection to be reparented
        PropertyDescriptor propItems = TypeDescriptor.GetProperties(comp)["Items"];
        // Nothing is removed unless the change to the target's Items is allowed.
        if (_behavior.TryComponentChanging(comp, propItems))
        {
            // Removes all components from their parent.
            foreach (InputComponent ic in _behavior.Components)
            {
                InputComponentCollection items = GetInputComponentCollection(ic);
                // Each component leaves its own current collection, which can differ from coll.
                items.Remove(ic);
            }

            // Now get the place to put the all multiple selection objects
            if (before2)
            {
                indexBefore = coll.Count;
            }
            else
            {
                // Looked up again because removing components can shift the target's index.
                indexBefore = coll.IndexOf(before);
            }

            // Insert the components one at a time into the parent if collection.
            for (int i = 0; i < count; ++i)
            {
                coll.Insert(indexBefore, objComps[i]);
                // In a grid panel, each inserted component is snapped to the cell at the drop
                // point.
                if (comp is InputGridPanel grid) {
                    InputGridPanelDesignHelper.SnapComponent(grid, _behavior, point, objComps[i]);
                }
                indexBefore++;
            }
            
            // Completes the change announced by TryComponentChanging for the target's Items.
            _behavior.NotifyComponentChanged(comp, propItems);
        }
    }

    private InputComponentCollection GetInputComponentCollection(InputComponent inputComponent)
    {
        // The owning collection is the parent layout panel's Items, or the panel's top-level Items
        // when the parent is not a layout panel.
        var inputPanelBase = inputComponent.Parent as InputLayoutPanelBase;
        if (inputPanelBase != null)
        {
            return inputPanelBase.Items;
        }
        return _behavior.InputPanel.Items;
    }
}
