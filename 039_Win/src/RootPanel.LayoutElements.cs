/*
 * Arranges the container's panels along their dock edges. RebuildChildren turns the panel
 * collection into an ordered child list of panel hosts with splitter elements between them.
 * CalculatePanelsSize decides each panel's extent along its docking axis and stores it in
 * SlotIndex. LayoutChildren then walks the child list and hands out the remaining rectangle piece
 * by piece from its edges. When a panel cannot get its minimum or preferred size, the space is
 * taken back from earlier panels that have slack above their minimum; these are tracked in two
 * lists sorted by descending slack. ApplyStyle pushes the container's font, colors, border and
 * corners onto this element and its children.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using C1.Framework;
using C1.Win.C1SplitContainer;
using C1.Win.C1SplitContainer.Localization;

internal partial class SplitContainerElement : BasePanel {
    /// <summary>
    /// The resulting list always ends with a panel host and otherwise alternates panel host and
    /// separator. LayoutChildren relies on this when it pairs each separator with the panel before
    /// it. Example: panels A (visible), B (hidden, collapsible), C (hidden, not collapsible), D
    /// (visible) and E (hidden) give A, A's separator, B, B's fixed line, D.
    /// </summary>
    internal void RebuildChildren() {
        // Clear Root Panel Children
        Children.Clear();

        // Initialize local variables
        PanelCollection panels = _owner.Panels;

        // Get the last visible panel index
        int lastVisible = panels.Count - 1;
        // Hidden panels at the end are dropped entirely; if every panel is hidden, lastVisible
        // ends at -1 and the list stays empty.
        while (lastVisible >= 0 && !panels[lastVisible].Visible) {
            lastVisible--;
        }

        // Add visible Panels and Splitters
        for (int i = 0; i < lastVisible; i++) {
            C1SplitterPanel panel = panels[i];
            bool collapsed = false;
            // A hidden panel that is not collapsible is left out, together with its separator; a
            // hidden collapsible one stays as a collapsed strip.
            if (!panel.Visible) {
                if (!panel.Collapsible) {
                    continue;
                }
                collapsed = true;
            }

            Children.Add(panel.PanelElement);  // Panel sizing area
            Element splitterStyle = null;

            // Add Splitter Element
            switch (panel.Dock) {
                case PanelDockStyle.Top:
                case PanelDockStyle.Bottom:
                    // A collapsed or non-resizable panel gets a static line that cannot be
                    // dragged; only a visible, resizable panel gets a drag handler. The flag
                    // passed to FixedLinePanel is false for Top and Bottom and true for Left and
                    // Right.
                    if (collapsed || !panel.Resizable) {
                        splitterStyle = new FixedLinePanel(panel, false);
                    } else {
                        // Splitter line
                        splitterStyle = new HeightSplitterDragHandler(panel);
                    }
                    break;
                case PanelDockStyle.Left:
                case PanelDockStyle.Right:
                    if (!collapsed && panel.Resizable) {
                        // Splitter line
                        splitterStyle = new WidthSplitterDragHandler(panel);
                    } else {
                        splitterStyle = new FixedLinePanel(panel, true);
                    }
                    break;
            }
            Children.Add(splitterStyle);    // Splitter bar
        }
        // Add the last visible Panel without a Splitter 
        if (lastVisible >= 0) {
            // The last visible panel takes whatever space is left, so no separator follows it.
            Children.Add(panels[lastVisible].PanelElement);
        }

        // The set of elements has changed, so the owner's layout is refreshed.
        _owner.RefreshLayout();
    }

    internal void ApplyStyle() {
        // The style is built from a clone of the theme's ViewPanel style, so the shared theme
        // instance itself is never changed.
        SplitContainerTheme vsStyle = SplitContainerTheme.Instance;
        C1SplitContainer owner = _owner;

        // Apply style to all elements, panel, and splitters present
        RightToLeft = owner.IsRightToLeft;

        Style clone = vsStyle[ScStyles.ViewPanel].Clone();
        clone.Font = ((Control)owner).Font;
        Color borderColor = owner.BorderColor;
        // When no BorderColor is set, the FixedLineColor is used for the border.
        if (borderColor.IsEmpty) {
            borderColor = owner.FixedLineColor;
        }

        // With rounded corners (Corners greater than 0) the background is filled with the border
        // color; otherwise the control's BackColor is used.
        clone.BackColor = (owner.Corners > 0) ? borderColor : ((Control)owner).BackColor;
        clone.BorderColor = borderColor;
        clone.Border = new Thickness(owner.BorderWidth);

        clone.Corners = (Corners)owner.Corners;
        Style = clone;

        // Each child is matched by its type and restyled only when its panel belongs to this
        // owner; any other child is left untouched.
        foreach (Element e in Children) {
            // Case panel host
            PanelHost2 s = e as PanelHost2;
            if (s != null && s.SplitterPanel.SplitContainer == owner) {
                s.ApplyStyle(vsStyle);
            } else {
                SplitterElement vs = e as SplitterElement;
                if (vs != null && vs.Panel.SplitContainer == owner) {
                    vs.ApplyStyle(vsStyle);
                } else {
                    FixedLinePanel ns = e as FixedLinePanel;
                    if (ns != null && ns.SplitterPanel.SplitContainer == owner) {
                        ns.ApplyStyle(vsStyle);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Call Layout related functions.
    /// </summary>
    protected override void LayoutChildren(System.Drawing.Graphics g) {
        // The widths are read from the owner on every pass, before CalculatePanelsSize, which
        // reads these fields.
        C1SplitContainer owner = _owner;

        _splitterWidth = owner.SplitterWidth;
        _distanceBetweenPanels = owner.FixedLineWidth;
        _stripArea = owner.CollapsingHandleSize;

        int captionHeight = owner.HeaderHeight;
        int border = owner.BorderWidth;

        // The inner area is the control size less the border on both sides. For example, a 300 px
        // wide control with BorderWidth 2 gives _totalWidth 296.
        _totalWidth = ((Control)owner).Width - border * 2;
        _totalHeight = ((Control)owner).Height - border * 2;

        // Calculate Fixed Panels Size
        CalculatePanelsSize();

        // Layout each panel
        int paneStartLeft = border;
        // Top and Left elements move the origin of the remaining rectangle forward. Bottom and
        // Right elements only shrink it from the far edge.
        int paneStartTop = border;
        int paneWidthRemaining = _totalWidth;
        int paneHeightRemaining = _totalHeight;

        ElementList elements = Children;
        int last = elements.Count - 1;

        // The panel and splitterWidth carry over from a panel host to the separator that follows
        // it, so the separator gets the thickness chosen for that panel.
        C1SplitterPanel panel = null;
        int splitterWidth = 0;
        for (int i = 0; i <= last; i++) {
            Element e = elements[i];
            Rectangle rect = new Rectangle(paneStartLeft, paneStartTop, 0, 0);   // Element (Splitter or SizingArea) coordinates
            var sizingArea = e as PanelHost2;
            if (sizingArea != null) {
                panel = sizingArea.SplitterPanel;
                // A collapsed panel occupies only a _stripArea band along its dock edge, clamped
                // to the space left. It reports AvailableSize 0 and makes its separator
                // _distanceBetweenPanels thick. Its bounds are set here because continue skips the
                // SetBounds at the end of the loop.
                if (!panel.Visible) {
                    panel.AvailableSize = 0;
                    splitterWidth = _distanceBetweenPanels;

                    switch (panel.LayoutDockStyle) {
                        case PanelDockStyle.Top:
                            rect.Height = Math.Min(_stripArea, paneHeightRemaining);
                            rect.Width = paneWidthRemaining;
                            paneHeightRemaining -= rect.Height;
                            paneStartTop += rect.Height;
                            break;
                        case PanelDockStyle.Bottom:
                            rect.Height = Math.Min(_stripArea, paneHeightRemaining);
                            rect.Y = paneStartTop + paneHeightRemaining - rect.Height;
                            rect.Width = paneWidthRemaining;
                            paneHeightRemaining -= rect.Height;
                            break;
                        case PanelDockStyle.Left:
                            rect.Width = Math.Min(_stripArea, paneWidthRemaining);
                            rect.Height = paneHeightRemaining;
                            paneWidthRemaining -= rect.Width;
                            paneStartLeft += rect.Width;
                            break;
                        case PanelDockStyle.Right:
                            rect.Width = Math.Min(_stripArea, paneWidthRemaining);
                            rect.X = paneStartLeft + paneWidthRemaining - rect.Width;
                            rect.Height = paneHeightRemaining;
                            paneWidthRemaining -= rect.Width;
                            break;
                    }

                    e.SetBounds(g, rect);
                    continue;
                }

                // panelWidth is the most space the panel could take along its axis, which is the
                // space left minus its separator, and it is passed to AvailableSize. It stays 0
                // for the last child, which just takes the whole rest.
                int panelWidth = 0;
                int panelLeft = 0;
                int panelRight = 0;
                int panelTop = 0;
                int panelBottom = 0;

                // Calculate Panel Size
                if (i == last) {
                    // The last visible panel created
                    rect.Width = paneWidthRemaining;
                    rect.Height = paneHeightRemaining;
                } else {
                    // For a panel that is not last, the extent comes from SlotIndex. Example: a
                    // Top panel with SlotIndex 100, 300 px of height left and a 5 px splitter gets
                    // AvailableSize 295 and is 100 tall, leaving 200. The splitter then takes 5
                    // more, leaving 195.
                    splitterWidth = (panel.Resizable ? _splitterWidth : _distanceBetweenPanels);
                    switch (panel.LayoutDockStyle) {
                        case PanelDockStyle.Top:
                            panelWidth = Math.Max(paneHeightRemaining - splitterWidth, 0);     // Panel width
                            rect.Height = panel.SlotIndex;
                            rect.Width = paneWidthRemaining;
                            paneHeightRemaining -= rect.Height;
                            paneStartTop += rect.Height;

                            // A collapsible panel reserves a _stripArea band on the side that
                            // faces its separator. The band stays inside the element rectangle but
                            // is cut out of panel.Bounds.
                            if (panel.Collapsible) {
                                panelBottom = _stripArea;
                            }
                            break;

                        case PanelDockStyle.Bottom:
                            panelWidth = Math.Max(paneHeightRemaining - splitterWidth, 0);
                            rect.Height = panel.SlotIndex;
                            rect.Y = paneStartTop + paneHeightRemaining - rect.Height;
                            rect.Width = paneWidthRemaining;
                            paneHeightRemaining -= rect.Height;

                            if (panel.Collapsible) {
                                panelTop = _stripArea;
                            }
                            break;

                        case PanelDockStyle.Left:
                            panelWidth = Math.Max(paneWidthRemaining - splitterWidth, 0);
                            rect.Width = panel.SlotIndex;
                            rect.Height = paneHeightRemaining;
                            paneWidthRemaining -= rect.Width;
                            paneStartLeft += rect.Width;

                            if (panel.Collapsible) {
                                panelRight = _stripArea;
                            }
                            break;

                        case PanelDockStyle.Right:
                            panelWidth = Math.Max(paneWidthRemaining - splitterWidth, 0);
                            rect.Width = panel.SlotIndex;
                            rect.X = paneStartLeft + paneWidthRemaining - rect.Width;
                            rect.Height = paneHeightRemaining;
                            paneWidthRemaining -= rect.Width;

                            if (panel.Collapsible) {
                                panelLeft = _stripArea;
                            }
                            break;
                    }
                }

                panel.AvailableSize = panelWidth;

                // Position panel
                Rectangle panelBounds = rect;             // Panel coordinates
                // panelBounds becomes the content area: rect less the strip, the border and the
                // header. rect itself is still passed to the element's SetBounds.
                panelBounds.X += panelLeft;
                panelBounds.Width -= panelLeft + panelRight;
                panelBounds.Y += panelTop;
                panelBounds.Height -= panelTop + panelBottom;

                if (panel.BorderWidth > 0) {
                    int w = panel.BorderWidth;
                    // The border inset is capped at half the size, so the width cannot go
                    // negative. For example, BorderWidth 3 on a 4 px wide area insets 2 per side,
                    // leaving 0.
                    int wCorner = Math.Min(w, panelBounds.Width >> 1);
                    panelBounds.X += wCorner;
                    panelBounds.Width -= wCorner + wCorner;

                    int hCorner = Math.Min(w, panelBounds.Height >> 1);
                    panelBounds.Y += hCorner;
                    panelBounds.Height -= hCorner + hCorner;
                }

                // Shrink Panel Height 
                if (panel.HasHeaderText) {
                    // The header height is capped at the height that is left, so a very short
                    // panel gives all of its content height to the header instead of going
                    // negative.
                    int header = Math.Min(captionHeight, panelBounds.Height);
                    panelBounds.Y += header;
                    panelBounds.Height -= header;
                }
                panel.Bounds = panelBounds;
            } else if (panel != null) {
                // A separator takes splitterWidth, capped at the space left, from the same edge as
                // the panel before it.
                switch (panel.LayoutDockStyle) {
                    case PanelDockStyle.Top:
                        rect.Height = Math.Min(splitterWidth, paneHeightRemaining);
                        rect.Width = paneWidthRemaining;
                        paneHeightRemaining -= rect.Height;
                        paneStartTop += rect.Height;
                        break;
                    case PanelDockStyle.Bottom:
                        rect.Height = Math.Min(splitterWidth, paneHeightRemaining);
                        rect.Y = paneStartTop + paneHeightRemaining - rect.Height;
                        rect.Width = paneWidthRemaining;
                        paneHeightRemaining -= rect.Height;
                        break;
                    case PanelDockStyle.Left:
                        rect.Width = Math.Min(splitterWidth, paneWidthRemaining);
                        rect.Height = paneHeightRemaining;
                        paneWidthRemaining -= rect.Width;
                        paneStartLeft += rect.Width;
                        break;
                    case PanelDockStyle.Right:
                        rect.Width = Math.Min(splitterWidth, paneWidthRemaining);
                        rect.X = paneStartLeft + paneWidthRemaining - rect.Width;
                        rect.Height = paneHeightRemaining;
                        paneWidthRemaining -= rect.Width;
                        break;
                }
            }
            e.SetBounds(g, rect);
        }
    }

    /// <summary>
    /// Walks the panels in order and subtracts each panel's size plus its separator from _freeWidth
    /// or _freeHeight. Panels for which IsHorizontalDock is true use up height; the others use up
    /// width. The last visible panel and the hidden panels after it keep SlotIndex 0, because
    /// layout gives the last one all leftover space.
    /// </summary>
    private void CalculatePanelsSize() {
        // Initialize local variables
        PanelCollection panels = _owner.Panels;

        // Set the last visible panel index
        int lastVisible = panels.Count - 1;
        // This loop also sets SlotIndex to 0 on the last visible panel before it breaks.
        for (; lastVisible >= 0; lastVisible--) {
            C1SplitterPanel p = panels[lastVisible];
            p.SlotIndex = 0;
            if (p.Visible) {
                break;
            }
        }

        // Remaining width/height
        _freeWidth = _totalWidth;
        _freeHeight = _totalHeight;

        // Initialize Lists
        _resizableHorizontalPanels.Clear();
        // The donor lists are rebuilt on every pass, so only panels sized in this pass can give up
        // space.
        _resizableVerticalPanels.Clear();

        // Set panels sizes
        for (int i = 0; i < lastVisible; i++) {
            C1SplitterPanel panel = panels[i];
            if (!panel.Visible) {
                panel.SlotIndex = 0;
                // A hidden collapsible panel uses up its strip plus a separator. Before that, its
                // minimum size on the other axis is checked against the space left there.
                if (panel.Collapsible) {
                    if (panel.IsHorizontalDock) {
                        // Cross-axis check: the panel's MinWidth must fit in the width left by
                        // side panels sized earlier. Any shortfall is taken back from those
                        // panels.
                        if (_freeWidth < panel.MinWidth) {
                            DistributeRemainingWidth(i, _freeWidth - panel.MinWidth);
                        }
                        _freeHeight -= _stripArea + _distanceBetweenPanels;
                    } else {
                        if (_freeHeight < panel.MinHeight) {
                            DistributeRemainingHeight(i, _freeHeight - panel.MinHeight);
                        }
                        _freeWidth -= _stripArea + _distanceBetweenPanels;
                    }
                }
                continue;
            }

            // SecondaryOffset records how much a panel gives up during distribution, so it starts
            // at 0 for each panel sized here.
            panel.SecondaryOffset = 0;
            int splitterWidth = (panel.Resizable) ? _splitterWidth : _distanceBetweenPanels;

            if (panel.IsHorizontalDock) {
                if (_freeWidth < panel.MinWidth) {
                    DistributeRemainingWidth(i, _freeWidth - panel.MinWidth);
                }

                int remainingHeight = _freeHeight - splitterWidth;
                int remainingHeightOffset = 0;

                // continue calculation of panel height
                if (remainingHeight > 0) {
                    // With KeepRelativeSize the panel takes SizeRatio percent of the space left
                    // after its splitter: SizeRatio 30 with 400 left gives 120. Otherwise it takes
                    // EffectiveHeight. If that does not fit, it keeps all the space left and asks
                    // earlier panels for half the shortfall: with 400 left and EffectiveHeight
                    // 500, the offset is -50. When no space is left, the value is kept as it is.
                    if (panel.KeepRelativeSize) {
                        remainingHeight = (int)Math.Round(panel.SizeRatio * 0.01 * remainingHeight);
                    } else if (remainingHeight < panel.EffectiveHeight) {
                        remainingHeightOffset = (remainingHeight - panel.EffectiveHeight) / 2;
                    } else {
                        remainingHeight = panel.EffectiveHeight;
                    }
                }

                // Distribute remaining Height to previous Views only if 
                // didn't fit with its MinimumSize
                if (remainingHeightOffset < 0) {
                    // DistributeRemainingHeight returns the pixels it actually freed, which can be
                    // fewer than asked for. Those pixels are added to this panel.
                    remainingHeight += DistributeRemainingHeight(i, remainingHeightOffset);
                }

                // Make sure it stays within it's MinimumSize
                remainingHeightOffset = remainingHeight - panel.MinHeight;
                // Slack above MinHeight makes the panel a donor for later panels, with the slack
                // stored in PrimaryOffset. Below MinHeight, the panel takes the missing pixels
                // from earlier donors and is floored at 0. Example: height 80 with MinHeight 100
                // asks for 20; if it gets 12, it ends at 92.
                if (remainingHeightOffset > 0) {
                    // Adding to an array and found the right location
                    panel.PrimaryOffset = remainingHeightOffset;
                    AddReverseSorted(_resizableVerticalPanels, panel);
                } else if (remainingHeightOffset < 0) {
                    remainingHeightOffset = DistributeRemainingHeight(i, remainingHeightOffset);
                    remainingHeight = Math.Max(remainingHeight + remainingHeightOffset, 0);
                }

                // Save height
                panel.SlotIndex = remainingHeight;

                // If DistributeRemainingHeight has recounted _freeHeight, that count already
                // includes the shrunken earlier panels.
                _freeHeight -= remainingHeight + splitterWidth;
            } else {
                // Same steps as the height branch with the axes swapped: the MinHeight check on
                // the other axis, the preferred width, taking back space, and registering as a
                // donor.
                if (_freeHeight < panel.MinHeight) {
                    DistributeRemainingHeight(i, _freeHeight - panel.MinHeight);
                }

                int remainingWidth = _freeWidth - splitterWidth;
                int remainingWidthOffset = 0;

                // continue calculation of panel width
                if (remainingWidth > 0) {
                    if (panel.KeepRelativeSize) {
                        remainingWidth = (int)Math.Round(panel.SizeRatio * 0.01 * remainingWidth);
                    } else if (remainingWidth < panel.EffectiveWidth) {
                        remainingWidthOffset = (remainingWidth - panel.EffectiveWidth) / 2;
                    } else {
                        remainingWidth = panel.EffectiveWidth;
                    }
                }

                // Distribute remaining Width to previous Views only if 
                // didn't fit with its MinimumSize
                if (remainingWidthOffset < 0) {
                    remainingWidth += DistributeRemainingWidth(i, remainingWidthOffset);
                }

                // Make sure it stays within it's MinimumSize
                remainingWidthOffset = remainingWidth - panel.MinWidth;
                if (remainingWidthOffset > 0) {
                    // Adding to an array and found the right location
                    panel.PrimaryOffset = remainingWidthOffset;
                    AddReverseSorted(_resizableHorizontalPanels, panel);
                } else if (remainingWidthOffset < 0) {
                    remainingWidthOffset = DistributeRemainingWidth(i, remainingWidthOffset);
                    remainingWidth = Math.Max(remainingWidth + remainingWidthOffset, 0);
                }

                // Save width
                panel.SlotIndex = remainingWidth;

                _freeWidth -= remainingWidth + splitterWidth;
            }
        }

        // Check last visible panel Size
        if (lastVisible >= 0) {
            // The last visible panel gets no SlotIndex. Only its minimums are checked against the
            // space left, and earlier panels on either axis shrink if needed.
            var lastPanel = panels[lastVisible];
            if (_freeHeight < lastPanel.MinHeight) {
                DistributeRemainingHeight(lastVisible, _freeHeight - lastPanel.MinHeight);
            }
            if (_freeWidth < lastPanel.MinWidth) {
                DistributeRemainingWidth(lastVisible, _freeWidth - lastPanel.MinWidth);
            }
        }
    }

    /// <summary>
    /// Adds up the slack, PrimaryOffset, of every panel in a donor list.
    /// </summary>
    private static int AddRemainingSpaces(List<C1SplitterPanel> panels) {
        int totalRemaining = 0;
        for (int i = 0, l = panels.Count; i < l; i++) {
            totalRemaining += panels[i].PrimaryOffset;
        }
        return totalRemaining;
    }

    /// <summary>
    /// A binary search keeps the list in descending PrimaryOffset order, with equal values placed
    /// after the existing ones. Example: offsets 50, 30, 30, 10 and a new 30 give insertion index
    /// 3, just before 10.
    /// </summary>
    private static void AddReverseSorted(List<C1SplitterPanel> panels, C1SplitterPanel panel) {
        int l = 0;                  // Initial index 
        int r = panels.Count;       // Last panel index
        int item = panel.PrimaryOffset;

        while (l < r) {
            int m = (l + r) >> 1;
            if (panels[m].PrimaryOffset >= item) {
                l = m + 1;
            } else {
                r = m;
            }
        }
        panels.Insert(l, panel);
    }

    /// <summary>
    /// Takes toDistribute pixels from the donors, starting with the smallest slack. Each donor's
    /// share is stored in SecondaryOffset and taken off its PrimaryOffset, and emptied donors are
    /// removed. It returns the total taken, which is less than asked only when all slack runs out.
    /// </summary>
    private static int DistributeAcrossPanels(List<C1SplitterPanel> panels, int toDistribute) {

        int remainUsed = 0;
        int next = panels.Count;

        // fair is the request divided by the donors left. The last donor, which has the least
        // slack, gives all of it and leaves while it cannot cover fair. After that, every donor
        // gives fair, and the rest (fewer than next pixels) is taken one pixel each from the end.
        // Example: slack 40, 20, 5 and a need of 30 give shares 12, 13 and 5.
        while (next > 0 && toDistribute > 0) {
            C1SplitterPanel panel = panels[next - 1];
            int remainingSpace = panel.PrimaryOffset;

            int fair = toDistribute / next;
            if (remainingSpace <= fair) {
                next--;
                panel.SecondaryOffset = remainingSpace;
                panel.PrimaryOffset = 0;
                remainUsed += remainingSpace;
                toDistribute -= remainingSpace;
                panels.RemoveAt(next);
            } else {
                remainUsed += toDistribute;
                if (fair > 0) {
                    for (int i = 0; i < next; i++) {
                        panel = panels[i];
                        panel.SecondaryOffset = fair;
                        panel.PrimaryOffset -= fair;
                    }
                    toDistribute -= fair * next;
                }
                for (int i = 1; i <= toDistribute; i++) {
                    panel = panels[next - i];
                    panel.SecondaryOffset += 1;
                    if (--panel.PrimaryOffset == 0) {
                        panels.RemoveAt(next - i);
                    }
                }
                break;
            }
        }

        return remainUsed;
    }

    /// <summary>
    /// Reduce/remove the indicated space for all visible Views &lt; index from the List of View space requirements
    /// </summary>
    private int DistributeRemainingHeight(int index, int toDistribute) {
        // The caller passes the shortfall as a negative number. If any pixels were freed,
        // _freeHeight is recounted from _totalHeight over the panels before index. Each donor's
        // SecondaryOffset is applied to its SlotIndex and then cleared.
        int remain = DistributeAcrossPanels(_resizableVerticalPanels, -toDistribute);
        if (remain > 0) {
            _freeHeight = _totalHeight;
            PanelCollection panels = _owner.Panels;
            for (int i = 0; i < index; i++) {
                C1SplitterPanel panel = panels[i];
                // Only panels whose IsSideDocked is false use up height. A hidden collapsible one
                // counts as its strip plus a separator, as in CalculatePanelsSize.
                if (!panel.IsSideDocked) {
                    if (!panel.Visible) {
                        if (panel.Collapsible) {
                            _freeHeight -= _stripArea + _distanceBetweenPanels;
                        }
                    } else {
                        int height = panel.SlotIndex;
                        if (panel.SecondaryOffset > 0) {
                            height -= panel.SecondaryOffset;
                            panel.SecondaryOffset = 0;
                            panel.SlotIndex = height;
                        }
                        _freeHeight -= height + (panel.Resizable ? _splitterWidth : _distanceBetweenPanels);
                    }
                }
            }
        }
        return remain;
    }

    private int DistributeRemainingWidth(int index, int toDistribute) {
        // Width version of DistributeRemainingHeight: it draws on _resizableHorizontalPanels and
        // recounts _freeWidth over earlier panels for which IsHorizontalDock is false.
        int remain = DistributeAcrossPanels(_resizableHorizontalPanels, -toDistribute);
        if (remain > 0) {
            _freeWidth = _totalWidth;
            PanelCollection panels = _owner.Panels;
            for (int i = 0; i < index; i++) {
                C1SplitterPanel panel = panels[i];
                if (!panel.IsHorizontalDock) {
                    if (!panel.Visible) {
                        if (panel.Collapsible) {
                            _freeWidth -= _stripArea + _distanceBetweenPanels;
                        }
                    } else {
                        int width = panel.SlotIndex;
                        if (panel.SecondaryOffset > 0) {
                            width -= panel.SecondaryOffset;
                            panel.SecondaryOffset = 0;
                            panel.SlotIndex = width;
                        }
                        _freeWidth -= width + (panel.Resizable ? _splitterWidth : _distanceBetweenPanels);
                    }
                }
            }
        }
        return remain;
    }
}
