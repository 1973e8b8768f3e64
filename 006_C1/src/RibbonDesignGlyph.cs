/*
 * Provides design-time hover feedback for a ribbon or status bar control. GetHitTest finds the
 * item and sub-area (tab or group caption, item label or text, check box, status bar pane) under
 * the mouse and stores them in the helper's SelectedItem and DesignState. It then tells the
 * sibling glyphs to reapply, invalidates the affected items and returns a cursor. Paint reads that
 * same helper state back: it outlines every listed item, then highlights the hot item with a
 * sub-area outline, a frame or a focus rectangle, plus selection handles. The constructor
 * registers the glyph as the helper's SelectionState, so the helper and its behavior share this
 * one instance.
 */
using System;


using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using C1.Framework;
using C1.Util;
using C1.Win.Ribbon;
using DesignStrings = C1.Win.Ribbon.Localization.DesignStrings;

/// <summary>
/// Covers the whole design view, so every mouse position over the view reaches GetHitTest.
/// </summary>
internal class RibbonDesignGlyph : Glyph
{
    /// <summary>
    /// Shared with the RibbonDesignBehavior passed to the base. It supplies the view, the item
    /// list, the sibling glyphs and the hover state.
    /// </summary>
    private RibbonDesignHelper helper;
    /// <summary>
    /// When the hot item equals this item, Paint draws no sub-area outline and GetHitTest keeps
    /// found false, so no caption, label, text or check box area is reported for it.
    /// </summary>
    private IRibbonItem currentItem;

    public RibbonDesignGlyph(RibbonDesignHelper helper)
        : base(new RibbonDesignBehavior(helper))
    {
        this.helper = helper;
        this.helper.SelectionState = this;
    }

    public override Rectangle Bounds
    {
        get
        {
            // Converts from view-relative to adorner-window coordinates. Example: a display
            // rectangle (0,0,400,120) with AdornerOrigin (10,30) gives (10,30,400,120).
            Rectangle bounds = helper.DesignView.DisplayRectangle;
            bounds.Offset(helper.AdornerOrigin);
            return bounds;
        }
    }

    internal IRibbonItem CurrentItem
    {
        get { return currentItem; }
        set { currentItem = value; }
    }

    /// <summary>
    /// Draws a one-pixel frame around the item's resolved element, shifted by the view's adorner
    /// offset x,y. The frame is skipped for the QAT element when the MellaRa control's Qat is
    /// hidden, for invisible elements, and for elements inside an XRibbonDropDownPane.
    /// </summary>
    private void DrawItemFrame(Graphics g, IRibbonItem item, int x, int y)
    {
        C1.Framework.Element element = helper.ResolveElement(item.ThisElement);
        if (element is XRibbonQat && helper.RibbonControl is MellaRa && !((MellaRa)helper.RibbonControl).Qat.Visible)
        {
            return;
        }
        if (element.IsVisible && element.GetParentOfType(typeof(XRibbonDropDownPane)) == null)
        {
            Rectangle r = helper.DesignView.GetBounds(element);
            // Width-1 and Height-1 keep the outline inside the element, since DrawRectangle covers
            // one extra pixel on the right and bottom.
            g.DrawRectangle(SystemPens.WindowFrame, r.X + x, r.Y + y, r.Width - 1, r.Height - 1);
        }
    }

    /// <summary>
    /// Draws eight handles at the corners and edge midpoints of r. The first pass fills 3x3
    /// squares; the second pass shifts one more pixel and outlines 5x5 squares around them.
    /// Example: r=(100,50,40,20) gives wd=20 and hd=10. The top-right fill lands at (139,49) and
    /// its outline spans x 138..142, enclosing the fill.
    /// </summary>
    private void DrawSelectionHandles(Graphics g, Rectangle r)
    {
        r.X -= 1; r.Y -= 1;
        int wd = r.Width / 2;
        int hd = r.Height / 2;
        Brush bwhite = SystemBrushes.Window;
        g.FillRectangle(bwhite, r.X, r.Y, 3, 3);
        g.FillRectangle(bwhite, r.X + wd, r.Y, 3, 3);
        g.FillRectangle(bwhite, r.X + r.Width, r.Y, 3, 3);
        g.FillRectangle(bwhite, r.X + r.Width, r.Y + hd, 3, 3);
        g.FillRectangle(bwhite, r.X + r.Width, r.Y + r.Height, 3, 3);
        g.FillRectangle(bwhite, r.X + wd, r.Y + r.Height, 3, 3);
        g.FillRectangle(bwhite, r.X, r.Y + r.Height, 3, 3);
        g.FillRectangle(bwhite, r.X, r.Y + hd, 3, 3);
        // This second shift centres each outline on its filled square, which a single shift would
        // not do.
        r.X -= 1; r.Y -= 1;
        Pen pen = SystemPens.WindowFrame;
        g.DrawRectangle(pen, r.X, r.Y, 4, 4);
        g.DrawRectangle(pen, r.X + wd, r.Y, 4, 4);
        g.DrawRectangle(pen, r.X + r.Width, r.Y, 4, 4);
        g.DrawRectangle(pen, r.X + r.Width, r.Y + hd, 4, 4);
        g.DrawRectangle(pen, r.X + r.Width, r.Y + r.Height, 4, 4);
        g.DrawRectangle(pen, r.X + wd, r.Y + r.Height, 4, 4);
        g.DrawRectangle(pen, r.X, r.Y + r.Height, 4, 4);
        g.DrawRectangle(pen, r.X, r.Y + hd, 4, 4);
    }

    /// <summary>
    /// Uses the helper's SelectedItem and DesignState as last set by GetHitTest.
    /// </summary>
    public override void Paint(PaintEventArgs pe)
    {
        XView view = helper.DesignView;
        // Offset of the view inside the adorner window; every view-relative rectangle below is
        // shifted by it.
        Point t = helper.BehaviorService.ControlToAdornerWindow(view);
        Pen pen = SystemPens.WindowFrame;
        Graphics g = pe.Graphics;
        IRibbonItem hotItem = helper.SelectedItem;
        // Without a hot item, with the designer disabled, or while the in-place editor form is
        // shown, only the plain item frames are drawn.
        if (hotItem == null || !RibbonDesignHelper.IsEnabled || helper.RibbonHost.InplaceFormVisible)
        {
            for (int i = 0; i < helper.Items.Count; i++)
            {
                DrawItemFrame(g, helper.Items[i], t.X, t.Y);
            }
            return;
        }
        // find hot item in the item list
        bool found = false;
        // Frames every listed item except the hot one. found records whether the hot item is in
        // the list: a listed hot item gets a solid frame, while an unlisted one gets a focus
        // rectangle.
        for (int i = 0; i < helper.Items.Count; i++)
        {
            IRibbonItem item = helper.Items[i];
            if (item != hotItem)
            {
                DrawItemFrame(g, item, t.X, t.Y);
            }
            else
            {
                found = true;
            }
        }

        // Set once a sub-area outline is drawn; the solid outer frame is then omitted, leaving
        // only the sub-area outline and the handles.
        bool hotItemRectDrawed = false;
        // The sub-area tests follow the same order as GetHitTest, so the outline matches the area
        // GetHitTest reported.
        if (found && hotItem != currentItem)
        {
            if (hotItem is RibbonTab)
            {
                XRibbonTab tab = ((RibbonTab)hotItem).XRibbonTab;
                if (helper.IsCursorOverTab(tab) && tab.TextElement.Visible)
                {
                    Rectangle r = view.GetBounds(tab.TextElement);
                    // X-1 with Width+1 makes the outline span from r.X-1 to r.X+r.Width, one pixel
                    // outside the text element on every side.
                    g.DrawRectangle(pen, r.X + t.X - 1, r.Y + t.Y - 1, r.Width + 1, r.Height + 1);
                    hotItemRectDrawed = true;
                }
            }
            else if (hotItem is RibbonGroup)
            {
                XRibbonGroup rg = ((RibbonGroup)hotItem).XRibbonGroup;
                if (helper.IsCursorOverGroupLabel(rg))
                {
                    Rectangle r = view.GetBounds(rg.LabelElement);
                    g.DrawRectangle(pen, r.X + t.X - 1, r.Y + t.Y - 1, r.Width + 1, r.Height + 1);
                    hotItemRectDrawed = true;
                }
            }
            else if (hotItem is RibbonContextualTabGroup)
            {
                XRibbonContextualTabGroup group = ((RibbonContextualTabGroup)hotItem).XTabGroup;
                if (helper.IsCursorOverContextualGroup(group) && group.TextElement.Visible)
                {
                    Rectangle r = view.GetBounds(group.TextElement);
                    g.DrawRectangle(pen, r.X + t.X - 1, r.Y + t.Y - 1, r.Width + 1, r.Height + 1);
                    hotItemRectDrawed = true;
                }
            }
            else if (hotItem is RibbonItem)
            {
                XRibbonElement re = ((RibbonItem)hotItem).XRibbonElement as XRibbonElement;
                if (helper.IsCursorOverLabel(re))
                {
                    Rectangle r = re.GetLabelRect(view);
                    g.DrawRectangle(pen, r.X + t.X - 1, r.Y + t.Y - 1, r.Width + 1, r.Height + 1);
                    hotItemRectDrawed = true;
                }
                else if (helper.IsCursorOverText(re))
                {
                    Rectangle r = re.GetTextRect(view);
                    g.DrawRectangle(pen, r.X + t.X - 1, r.Y + t.Y - 1, r.Width + 1, r.Height + 1);
                    hotItemRectDrawed = true;
                }
                else if (helper.IsCursorOverCheckBox(re))
                {
                    // The cast relies on IsCursorOverCheckBox being true only for XRibbonCheckBox
                    // elements. The focus rectangle sits two pixels outside the check glyph.
                    CheckButtonElement be = ((XRibbonCheckBox)re).CheckButton;
                    Rectangle r = view.GetBounds(be.Children[be.CheckBoxIndex]);
                    ControlPaint.DrawFocusRectangle(g, new Rectangle(r.X + t.X - 2, r.Y + t.Y - 2, r.Width + 4, r.Height + 4));
                    hotItemRectDrawed = true;
                }
            }
        }

        // draw hot element rectangle.
        C1.Framework.Element el = null;
        // For a status bar, the hot element is the pane area named by DesignState. Any other state
        // leaves el null and draws nothing.
        C1StatusBar sb = hotItem as C1StatusBar;
        if (sb == null)
        {
            el = helper.ResolveElement(hotItem.ThisElement);
        }
        else
        {
            if (helper.DesignState == DesignStateKind.StatusBarLeft)
            {
                el = sb.XStatusBar.LeftPaneArea;
            }
            else if (helper.DesignState == DesignStateKind.StatusBarRight)
            {
                el = sb.XStatusBar.RightPaneArea;
            }
            // Cleared so the chosen pane area is always drawn with a focus rectangle, never the
            // solid frame.
            found = false;
        }

        // Uses the same visibility and drop-down-pane filters as DrawItemFrame.
        if (el != null && el.IsVisible && el.GetParentOfType(typeof(XRibbonDropDownPane)) == null)
        {
            Rectangle r = view.GetBounds(el);
            r.X += t.X; r.Y += t.Y;
            if (!found)
            {
                // The handles below are drawn in both cases.
                ControlPaint.DrawFocusRectangle(g, r);
            }
            else if (!hotItemRectDrawed)
            {
                g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
            DrawSelectionHandles(g, r);
        }
    }

    /// <summary>
    /// Receives the point in adorner-window coordinates. A null return means this glyph reports no
    /// hit at that point.
    /// </summary>
    public override Cursor GetHitTest(Point pointInControl)
    {
        #region customize cusor
        // While the helper is active, the hover state is left untouched and only a cursor is
        // returned: the drag-move cursor when suspended, otherwise an arrow.
        if (helper.IsActive)
        {
            if (helper.IsSuspended)
            {
                return ImageUtil.DragMoveCursor;
            }
            return Cursors.Arrow;
        }
        #endregion

        IRibbonItem hitItem = null;
        DesignStateKind hitArea = DesignStateKind.None;
        IRibbonItem oldItem = helper.SelectedItem;
        DesignStateKind hotArea = helper.DesignState;
        string itemText = null;
        Cursor cursor = null;
        XView view = helper.DesignView;
        bool enableHotTest = true;
        // If the view or any ancestor is hidden, hit testing is skipped. hitItem then stays null,
        // which clears the selection below.
        for (Control c = view; c != null; c = c.Parent)
        {
            if (c.Visible == false)
            {
                enableHotTest = false;
                break;
            }
        }
        if (enableHotTest)
        {
            Point t = helper.BehaviorService.ControlToAdornerWindow(view);
            // Converts the point to view coordinates, the reverse of the shift Paint applies.
            pointInControl.X -= t.X;
            pointInControl.Y -= t.Y;
            C1.Framework.Element e = view.HitTest(pointInControl);
            // Climbs from the hit element to the nearest IRibbonElement, which carries the
            // RibbonItem.
            while (e != null && !(e is IRibbonElement))
            {
                e = e.Parent;
            }
            // A QAT group button is mapped to its group. qatItem stays set so caption editing is
            // not offered for that group.
            XRibbonGroupButton qatItem = e as XRibbonGroupButton;
            if (qatItem != null)
            {
                e = qatItem.Group;
            }
            if (e != null)
            {
                hitItem = ((IRibbonElement)e).RibbonItem;
                // Only these four item kinds can become hot; any other hit yields null.
                if (!(hitItem is RibbonItem) && !(hitItem is RibbonGroup) && !(hitItem is RibbonTab) && !(hitItem is RibbonContextualTabGroup))
                {
                    hitItem = null;
                }
            }

            // hot rect item
            if (hitItem != null)
            {

                bool found = false;
                // found is true only for a listed item other than currentItem; only then can a
                // caption, label, text or check box area be reported.
                if (hitItem != currentItem)
                {
                    for (int i = 0; i < helper.Items.Count; i++)
                    {
                        if (helper.Items[i] == hitItem)
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (hitItem is RibbonContextualTabGroup)
                {
                    RibbonContextualTabGroup group = (RibbonContextualTabGroup)hitItem;
                    if (found && helper.IsCursorOverContextualGroup(group.XTabGroup))
                    {
                        hitArea = DesignStateKind.ContextTabCaption;
                        itemText = DesignStrings.MiscStrings.EditContextTabCaption;
                        cursor = Cursors.IBeam;
                    }
                    else
                    {
                        itemText = group.ToString();
                        cursor = Cursors.Arrow;
                    }
                }
                else if (hitItem is RibbonTab)
                {
                    // The cast assumes the design view is a MellaRa. A non-selected tab is not
                    // made hot: only the SwitchTabPage text is shown and the cursor stays null.
                    RibbonTab selTab = ((MellaRa)view).SelectedTab;
                    if (selTab == null || hitItem != selTab)
                    {
                        hitItem = null;
                        itemText = DesignStrings.MiscStrings.SwitchTabPage;
                    }
                    else if (found && helper.IsCursorOverTab(((RibbonTab)hitItem).XRibbonTab))
                    {
                        hitArea = DesignStateKind.TabCaption;
                        itemText = DesignStrings.MiscStrings.EditTabCaption;
                        cursor = Cursors.IBeam;
                    }
                    else
                    {
                        itemText = selTab.ToString();
                        cursor = Cursors.Arrow;
                    }
                }
                else if (hitItem is RibbonGroup)
                {
                    RibbonGroup rg = (RibbonGroup)hitItem;
                    if (found && qatItem == null && helper.IsCursorOverGroupLabel(rg.XRibbonGroup))
                    {
                        hitArea = DesignStateKind.GroupCaption;
                        itemText = DesignStrings.MiscStrings.EditGroupCaption;
                        cursor = Cursors.IBeam;
                    }
                    else
                    {
                        itemText = rg.ToString();
                        cursor = Cursors.Arrow;
                    }
                }
                else if (hitItem is RibbonItem)
                {
                    RibbonItem ri = (RibbonItem)hitItem;
                    if (found && helper.IsCursorOverLabel(ri.XRibbonElement as XRibbonElement))
                    {
                        hitArea = DesignStateKind.ItemLabel;
                        itemText = DesignStrings.MiscStrings.EditItemLabel;
                        cursor = Cursors.IBeam;
                    }
                    else if (found && helper.IsCursorOverText(ri.XRibbonElement as XRibbonElement))
                    {
                        hitArea = DesignStateKind.ItemText;
                        itemText = DesignStrings.MiscStrings.EditItemText;
                        cursor = Cursors.IBeam;
                    }
                    else if (found && helper.IsCursorOverCheckBox(ri.XRibbonElement as XRibbonElement))
                    {
                        hitArea = DesignStateKind.CheckBox;
                        itemText = DesignStrings.MiscStrings.ModifyStateOfCheckBox;
                        cursor = Cursors.Arrow;
                    }
                    else if (ri is RibbonQatGroupButton)
                    {
                        itemText = ((RibbonQatGroupButton)ri).InnerGroup.ToString();
                        cursor = Cursors.Arrow;
                    }
                    else
                    {
                        itemText = ri.ToString();
                        cursor = Cursors.Arrow;
                    }
                }
            }

            // hot status bar
            if (helper.RibbonControl is C1StatusBar && hitArea == DesignStateKind.None)
            {
                bool paneHit = false, rightPane = false, fromItem = false;
                if (helper.IsCursorOverGlyph(helper.ExtraGlyph))
                {
                    rightPane = helper.ExtraGlyph.InRightPane;
                    paneHit = true;
                }
                else if (hitItem == null)
                {
                    C1StatusBar sb = (C1StatusBar)helper.DesignView;
                    XStatusBar xsb = sb.XStatusBar;
                    if (sb.GetBounds(xsb.LeftPaneArea).Contains(pointInControl))
                    {
                        fromItem = true;
                        rightPane = false;
                        paneHit = true;
                    }
                    else if (sb.GetBounds(xsb.RightPaneArea).Contains(pointInControl))
                    {
                        fromItem = true;
                        rightPane = true;
                        paneHit = true;
                    }
                }
                if (paneHit)
                {
                    hitItem = (IRibbonItem)helper.RibbonControl;
                    if (!rightPane)
                    {
                        hitArea = DesignStateKind.StatusBarLeft;
                        itemText = DesignStrings.MiscStrings.SbLeftPaneItems;
                    }
                    else
                    {
                        hitArea = DesignStateKind.StatusBarRight;
                        itemText = DesignStrings.MiscStrings.SbRightPaneItems;
                    }
                    // IsRefreshPending is true when a pane was reached through its area rectangle
                    // and false when reached through the extra glyph.
                    helper.IsRefreshPending = fromItem;
                    cursor = Cursors.Arrow;
                }
            }

            // The container glyphs are tried in a fixed order and the first one under the cursor
            // wins. Its container becomes hot only if it is a RibbonItem.
            if (hitArea == DesignStateKind.None)
            {
                RibbonItemContainer container = null;
                if (helper.IsCursorOverGlyph(helper.SecondaryGlyph))
                {
                    container = helper.SecondaryGlyph.CurrentGroup;
                }
                else if (helper.IsCursorOverGlyph(helper.PrimaryGlyph))
                {
                    container = helper.PrimaryGlyph.CurrentToolBar;
                }
                else if (helper.IsCursorOverGlyph(helper.GroupGlyph))
                {
                    container = helper.GroupGlyph.Qat;
                }
                else if (helper.IsCursorOverGlyph(helper.PaneGlyph))
                {
                    container = helper.PaneGlyph.CurrentTopToolBar;
                }
                else if (helper.IsCursorOverGlyph(helper.ContainerGlyph))
                {
                    container = helper.ContainerGlyph.BottomToolBar;
                }
                else if (helper.IsCursorOverGlyph(helper.ToolBarGlyph))
                {
                    container = helper.ToolBarGlyph.ConfigToolBar;
                }

                if (container is RibbonItem)
                {
                    hitItem = container;
                    helper.IsRefreshPending = false;
                    itemText = hitItem.ToString();
                    cursor = Cursors.Arrow;
                }
            }
        }
        // Shared state is rewritten only when the item or area changes. Each present sibling glyph
        // then reapplies against the new selection, and both the old and new items are invalidated
        // so Paint redraws them.
        if (hitItem != oldItem || hitArea != hotArea)
        {
            helper.SelectedItem = hitItem;
            helper.DesignState = hitArea;
            if (helper.SecondaryGlyph != null)
            {
                helper.SecondaryGlyph.ApplyGroup();
            }

            if (helper.PrimaryGlyph != null)
            {
                helper.PrimaryGlyph.ApplyToolBar();
            }

            if (helper.GroupGlyph != null)
            {
                helper.GroupGlyph.ApplyQat();
            }

            if (helper.ToolBarGlyph != null)
            {
                helper.ToolBarGlyph.ApplyConfigToolBar();
            }

            if (helper.PaneGlyph != null)
            {
                helper.PaneGlyph.ApplyTopToolBar();
            }

            if (helper.ContainerGlyph != null)
            {
                helper.ContainerGlyph.ApplyBottomToolBar();
            }

            if (helper.ExtraGlyph != null)
            {
                helper.ExtraGlyph.ApplyPaneState();
            }

            if (oldItem != null && oldItem != hitItem)
            {
                helper.InvalidateItem(oldItem);
            }
            if (hitItem != null)
            {
                helper.InvalidateItem(hitItem);
            }
        }
        // Runs on every call, even without a change, so the status text always matches the current
        // hit; a null text is passed when nothing was hit.
        helper.SetTextAndInvalidate(itemText);
        return cursor;
    }
}
