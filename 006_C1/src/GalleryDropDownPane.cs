/*
 * Hosts a gallery's drop-down: a control panel holding a GalleryItemHost, a separator, a
 * scrollable area for the gallery items, a separator, an extra-items column and a grip panel that
 * sits either first or last among the children. ApplyStyleSet assigns the fixed styles and shows
 * or hides each part, while UpdateStyle supplies state-dependent looks for the scroll bar and the
 * gripper. Layout handles a pending scroll-into-view request and sets a flag that the next Render
 * consumes to move focus to the gallery's ItemToFocus. GripResizer snapshots the pane, host
 * control, scroll bar and content sizes on a left press, applies clamped deltas to all of them
 * while the mouse moves, and ends the resize on release.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using C1.Framework;
using C1.Win.Ribbon;


	internal class GalleryDropDownPane : XRibbonDropDownPane
	{
		private ValueElement scrollArrowUp;
		private ValueElement scrollArrowDown;
		private GripResizer gripPanel;
		/// <summary>
		/// Backs IsGripAtTop; it also decides which gripper glyph, cursor and grip style are used.
		/// </summary>
		private bool topGripPanelCreated;
		/// <summary>
		/// Set by Layout after it handles a pending scroll and cleared by Render, so focus is moved
		/// once per request rather than on every paint.
		/// </summary>
		private bool widthToFocus;
		private readonly GalleryItemHost controlButtonPanel;
		/// <summary>
		/// Lower limits that GripResizer clamps the host control's height and width to while
		/// dragging.
		/// </summary>
		private int minHeight;
		private int minWidth;
		private readonly ScrollBarPanel scrollBarPanel;
		private readonly RowPanel controlSeparator;
		private readonly RowPanel filterSeparator;
		private readonly ColumnPanel extraItemPanel;
		private readonly RowPanel topGripPanel;
		private readonly XRibbonGallery gallery;
		private readonly RowPanel controlPanel;
		private long layoutStamp;
		/// <summary>
		/// Backs PendingScrollIntoView; it is consumed and reset in Layout.
		/// </summary>
		private bool newTopIndex;

		/// <summary>
		/// The children are added in the bottom-grip order, which matches the false branch of
		/// IsGripAtTop. The setter rebuilds only when the value changes, so this order must stay
		/// equal to that branch while the flag starts out false.
		/// </summary>
		internal GalleryDropDownPane(XRibbonGallery gallery) : base(gallery)
		{
			this.gallery = gallery;
			this.controlPanel = new RowPanel();

			this.controlButtonPanel = new GalleryItemHost(gallery.RibbonItem);
			ItemsPanel.Children.Add(this.controlButtonPanel);

			this.scrollBarPanel = new ScrollBarPanel();

			this.scrollArrowUp = new ValueElement();
			this.scrollArrowDown = new ValueElement();

			this.controlSeparator = new RowPanel();
			this.filterSeparator = new RowPanel();
            this.extraItemPanel = new ColumnPanel();
            this.topGripPanel = new RowPanel();
			// The resizer gets this pane so it can read MinWidth, MinHeight, IsGripAtTop and
			// ScrollBarHost during a drag.
			this.gripPanel = new GripResizer(this);

			this.topGripPanel.Children.Add(this.gripPanel);

			this.Children.Add(this.ItemsPanel);
			this.Children.Add(this.ItemsSeparator);
			this.Children.Add(this.ScrollBarHost);
			this.Children.Add(this.ExtraItemsSeparator);	// no need to add ExtraItemLine as a child
			this.Children.Add(this.ExtraItemsPanel);
			this.Children.Add(this.GripPanel);

			// The arrows become children of the line buttons so that UpdateStyle can tell them
			// apart by reference and Layout can size them to fill their buttons.
			ScrollBarElement scrollBar = this.ScrollBarHost.ScrollBarVertical;
			scrollBar.LineUpButton.Children.Add(this.scrollArrowUp);
			scrollBar.LineDownButton.Children.Add(this.scrollArrowDown);
		}

		// controls in the control panel
		internal GalleryItemHost ItemHost
		{
			get
			{
				return this.controlButtonPanel;
			}
		}

		// minimum control height while resizing
		internal int MinHeight
		{
			get
			{
				return this.minHeight;
			}
			set
			{
				this.minHeight = value;
			}
		}

		// minimum control width while resizing
		internal int MinWidth
		{
			get
			{
				return this.minWidth;
			}
			set
			{
				this.minWidth = value;
			}
		}

		// galley items
		internal ElementList Items
		{
			get
			{
				return Gallery.ItemElements;
			}
		}

		// extra items
		internal ElementList ExtraItems
		{
			get
			{
				return this.ExtraItemsPanel.Children;
			}
		}

		// vertical scrollbar
		internal ScrollBarPanel ScrollBarHost
		{
			get
			{
				return this.scrollBarPanel;
			}
		}
		
		// scrollable panel
		internal ScrollablePanel Scroller
		{
			get
			{
				return this.ScrollBarHost.ScrollablePanel;
			}
		}

		// separator between galley items panel and extra items panel
		internal RowPanel ExtraItemsSeparator
		{
			get
			{
				return this.controlSeparator;
			}
		}

		// separator between control panel and galley items panel
		internal RowPanel ItemsSeparator
		{
			get
			{
				return this.filterSeparator;
			}
		}

		// extra items panel
		internal ColumnPanel ExtraItemsPanel
		{
			get
			{
				return this.extraItemPanel;
			}
		}

		// top grip panel
		internal RowPanel GripPanel
		{
			get
			{
				return this.topGripPanel;
			}
		}

		// owner gallery
		internal XRibbonGallery Gallery
		{
			get
			{
				return this.gallery;
			}
		}

		// control panel
		internal RowPanel ItemsPanel
		{
			get
			{
				return this.controlPanel;
			}
		}

		internal long LayoutStamp
		{
			get
			{
				return this.layoutStamp;
			}
			set
			{
				this.layoutStamp = value;
			}
		}

		// grip panel placed at the top
		internal bool IsGripAtTop
		{
			get
			{
				return this.topGripPanelCreated;
			}
			set
			{
                // Only a real change rebuilds the list. Clearing first keeps the six panels from
                // being added twice, and the two orders differ only in whether GripPanel comes
                // first or last. The grip cursor and size are set from this flag in ApplyStyleSet,
                // so they change only when styles are applied again.
                if (this.topGripPanelCreated != value)
                {
                    this.Children.Clear();
                    this.topGripPanelCreated = value;

                    // insert top grip panel
                    if (value)
                    {
                        this.Children.Add(this.GripPanel);
                        this.Children.Add(this.ItemsPanel);
                        this.Children.Add(this.ItemsSeparator);
                        this.Children.Add(this.ScrollBarHost);
                        this.Children.Add(this.ExtraItemsSeparator);	// no need to add ExtraItemLine as a child
                        this.Children.Add(this.ExtraItemsPanel);
                    }

                    // remove top grip panel
                    else
                    {
                        this.Children.Add(this.ItemsPanel);
                        this.Children.Add(this.ItemsSeparator);
                        this.Children.Add(this.ScrollBarHost);
                        this.Children.Add(this.ExtraItemsSeparator);	// no need to add ExtraItemLine as a child
                        this.Children.Add(this.ExtraItemsPanel);
                        this.Children.Add(this.GripPanel);
                    }

					Invalidate();
				}
			}
		}

		// indicates new top index (see the OnLayout code)
		internal bool PendingScrollIntoView
		{
			get
			{
				return this.newTopIndex;
			}
			set
			{
				this.newTopIndex = value;
			}
		}

        // updates the filter button if visible
		internal void RefreshItemHost()
		{
			ItemHost.RefreshItems();
		}

        // returns a list of this pane's items
        internal override ArrayList CollectItems()
        {
            // Every gallery item element is added as is, while the extra items are first passed
            // through RibbonUtil.CollectVisibleElements.
            ArrayList items = new ArrayList();
            items.AddRange(Gallery.ItemElements);
            RibbonUtil.CollectVisibleElements(items, this.GetItemList(ItemListType.ExtraItems));
            return items;
        }

        // returns the list of the specified type
        internal override ElementList GetItemList(ItemListType type)
        {
            // Any list type other than Items or ExtraItems yields null, so callers must handle a
            // missing list.
            switch (type)
            {
                case ItemListType.Items:
                    return this.Items;

                case ItemListType.ExtraItems:
                    return this.ExtraItems;
            }
            return null;
        }

		// custom styling
		protected override bool UpdateStyle(DynamicStyle style, Element e)
		{
			// This assumes the style's owner is an XStyleSet. The method returns false only for
			// names it does not recognise, and it returns true for a recognised name even when a
			// disabled element is left unstyled.
			XStyleSet styleSet = (XStyleSet)style.Owner;
			RibbonStyle ribbon = styleSet.RibbonStyle;
			string name = style.Name;

			// The up arrow uses SmallArrowUp and the down arrow SmallArrowDown; disabled arrows keep
			// their style unchanged.
			if (name == "ScrollArrow")
			{
				if (e.IsEnabled == true)
				{
					StyleGlyph arrow;

                    // Any ScrollArrow element other than scrollArrowUp, in practice
                    // scrollArrowDown, gets the down glyph.
                    if (e == this.scrollArrowUp) arrow = StyleGlyph.SmallArrowUp;
					else arrow = StyleGlyph.SmallArrowDown;

					// arrow color
					Color arrowColor = ribbon.ColorSet[StyleColor.ScrollBarArrow];

					// The parent line button's state picks the color, and pressed is tested before
					// hot, so a button that is both pressed and hot uses the pressed color.
					if (e.Parent.IsPressed == true)
						arrowColor = ribbon.ColorSet[StyleColor.ScrollBarArrowPressed];
					else if (e.Parent.IsHot == true)
						arrowColor = ribbon.ColorSet[StyleColor.ScrollBarArrowHot];

					style.BackImage = ribbon.GlyphSet.GetColored(arrow, arrowColor, style.RightToLeft);
				}
			}
			else if (name == "ScrollBarButtonUp" ||
					 name == "ScrollBarButtonDown")
			{
				if (e.IsEnabled == true)
				{
					// The 1-unit border is scaled to device units so it stays proportional at
					// higher DPI.
					style.Border = this.OwnerItem.LogicalToDeviceUnits(1);

					StyleColor borderColor;
					// Pressed takes priority over hot, and hot over normal, for both the border
					// color and the background brush.
					if (e.IsPressed == true)
					{
						borderColor = StyleColor.ScrollBarButtonPressedBorder;
						style.BackBrushProvider = ribbon.BrushSet.CreateProvider(StyleBrush.ScrollBarButtonPressed);
					}
					else
					{
						if (e.IsHot == true)
						{
							borderColor = StyleColor.ScrollBarButtonHotBorder;
							style.BackBrushProvider = ribbon.BrushSet.CreateProvider(StyleBrush.ScrollBarButtonHot);
						}
						else
						{
							borderColor = StyleColor.ScrollBarButtonBorder;
							style.BackBrushProvider = ribbon.BrushSet.CreateProvider(StyleBrush.ScrollBarButton);
						}
					}
					style.BorderBrush = ribbon.ColorSet.GetBrush(borderColor);
				}
			}
			else if (name == "ScrollBarThumb")
			{
				if (e.IsEnabled == true)
				{
					style.Border = this.OwnerItem.LogicalToDeviceUnits(1);

					StyleColor borderColor;
					if (e.IsPressed == true)
					{
						borderColor = StyleColor.ScrollBarThumbPressedBorder;
						style.BackBrushProvider = ribbon.BrushSet.CreateProvider(StyleBrush.ScrollBarThumbPressed);
					}
					else
					{
						if (e.IsHot == true)
						{
							borderColor = StyleColor.ScrollBarThumbHotBorder;
							style.BackBrushProvider = ribbon.BrushSet.CreateProvider(StyleBrush.ScrollBarThumbHot);
						}
						else
						{
							borderColor = StyleColor.ScrollBarThumbBorder;
							style.BackBrushProvider = ribbon.BrushSet.CreateProvider(StyleBrush.ScrollBarThumb);
						}
					}
					style.BorderBrush = ribbon.ColorSet.GetBrush(borderColor);
				}
			}
			else if (name == "ScrollBarPage")
			{
				// The track is painted only when the thumb is enabled, whatever the state of the
				// page element being styled.
				if (this.ScrollBarHost.ScrollBarVertical.Thumb.IsEnabled == true)
				{
					style.BackBrushProvider = ribbon.BrushSet.CreateProvider(StyleBrush.ScrollBarTrack);
				}
			}
			else if (name == "GripHandle")
			{
				// The glyph is chosen from the grip position each time the style updates, so the
				// gripper image follows IsGripAtTop without waiting for ApplyStyleSet.
				style.BackImage = ribbon.GlyphSet.GetColored(this.topGripPanelCreated == true ? StyleGlyph.GalleryTopGripper : StyleGlyph.GalleryBottomGripper,
					ribbon.ColorSet[StyleColor.GalleryResizeGripper], style.RightToLeft);
			}
			else
				return false;

			// the element's been styled
			return true;
		}

		// style this pane and child elements
		internal override void ApplyStyleSet(XStyleSet styleSet)
		{
            RibbonStyle ribbonStyle = styleSet.RibbonStyle;

			// set for best match
			this.Style = styleSet[XDropDownStyles.Panel];

			// styling
			this.ScrollBarHost.Style = styleSet[XDropDownStyles.Panel];

			// scrollbar
			ScrollBarElement scrollBar = this.ScrollBarHost.ScrollBarVertical;
			// The thumb length reflects how much of the content is visible.
			scrollBar.ProportionalThumb = true;

			scrollBar.Style = styleSet[XDropDownStyles.ScrollBar];
			this.scrollArrowUp.Style = styleSet[XDropDownStyles.ScrollArrow];
			this.scrollArrowDown.Style = styleSet[XDropDownStyles.ScrollArrow];
			scrollBar.LineUpButton.Style = styleSet[XDropDownStyles.ScrollBarButtonUp];
			scrollBar.LineDownButton.Style = styleSet[XDropDownStyles.ScrollBarButtonDown];
			scrollBar.PageUpButton.Style = styleSet[XDropDownStyles.ScrollBarPage];
			scrollBar.PageDownButton.Style = styleSet[XDropDownStyles.ScrollBarPage];
			scrollBar.Thumb.Style = styleSet[XDropDownStyles.ScrollBarThumb];
			// remove pre-defined icons
			scrollBar.Thumb.Image = null;

			// galley items
			foreach (Element e in this.Items)
			{
				// Only items that are XRibbonElement get styled; any other element in the list is
				// skipped.
				XRibbonElement e2 = e as XRibbonElement;
                if (e2 != null)
					e2.ApplyStyle2(styleSet);
			}

			// control panel
			if (this.gallery.HasControlPanel == false)
			{
				// The control panel and the separator below it are hidden together so no orphan
				// separator is drawn.
				this.controlPanel.Visible = false;
				this.filterSeparator.Visible = false;
			}
			else
			{
				this.controlPanel.Visible = true;
				this.controlPanel.Style = styleSet[XDropDownStyles.Panel];
				this.controlButtonPanel.ApplyStyle2(styleSet);
				
				this.filterSeparator.Style = styleSet[XDropDownStyles.PanelSeparator];
				// The separator is 3 logical units tall, converted to device pixels by the owner
				// item.
				this.filterSeparator.Height = this.OwnerItem.LogicalToDeviceUnits(3);
				this.filterSeparator.Visible = true;
			}

			// extra items
            if (this.extraItemPanel.HasChildren == false)
			{
				this.extraItemPanel.Visible = false;
				this.controlSeparator.Visible = false;
			}
			else
			{
				this.extraItemPanel.Style = styleSet[XDropDownStyles.Panel];
				this.extraItemPanel.Visible = true;

				this.controlSeparator.Style = styleSet[XDropDownStyles.PanelSeparator];
				this.controlSeparator.Height = this.OwnerItem.LogicalToDeviceUnits(3);
				this.controlSeparator.Visible = true;

				// styling
                foreach (Element e in this.extraItemPanel.Children)
				{
					XRibbonElement e2 = e as XRibbonElement;
                    if (e2 != null)
						e2.ApplyStyle2(styleSet);
				}
			}

			// grip panel
			if (this.gallery.IsResizable == false)
				this.topGripPanel.Visible = false;
			else
			{
				// set up styling for GripHandle which's child of GripPanel
				this.gripPanel.Style = styleSet[XGalleryStyles.GripHandle].Clone();

				if (this.topGripPanelCreated == true)
				{
                    this.topGripPanel.Style = styleSet[XGalleryStyles.TopGripPanel];
                    // With the grip at the top, the opposite diagonal cursor is used, and
                    // right-to-left mirrors it, because the resizer then moves the pane's top edge
                    // instead of its bottom edge.
                    this.gripPanel.Style.Cursor = this.RightToLeft == true ? Cursors.SizeNWSE : Cursors.SizeNESW;

					Size size = ribbonStyle.GlyphSet.GetSize(StyleGlyph.GalleryTopGripper);
					// The resizer's size is the gripper glyph's size enlarged by the style's own
					// insets.
					this.gripPanel.Size = this.gripPanel.Style.Inflate(size);
				}
				else
				{
                    this.topGripPanel.Style = styleSet[XGalleryStyles.GripPanel];
                    this.gripPanel.Style.Cursor = this.RightToLeft == true ? Cursors.SizeNESW : Cursors.SizeNWSE;

					Size size = ribbonStyle.GlyphSet.GetSize(StyleGlyph.GalleryBottomGripper);
					this.gripPanel.Size = this.gripPanel.Style.Inflate(size);
				}

				this.topGripPanel.Height = -1;
				this.topGripPanel.Visible = true;
			}

		}

		// override OnLayout
		public override void Layout(Graphics g)
		{
			// The base layout runs first so the scroller has its final sizes before ScrollIntoView
			// works out the offset.
			base.Layout(g);

			// process a new top index if set
			if (this.newTopIndex == true)
			{
				// The focus request is raised even when no element is selected and nothing is
				// scrolled.
				this.widthToFocus = true;
				this.newTopIndex = false;

				if (this.gallery.SelectedElement != null)
					this.Scroller.ScrollIntoView(this.gallery.SelectedElement);
			}

			// calculate scrollbar button size here b/c cannot be done in UpdateStyle, and can't do in OnSizeChanged b/c control size is always (0,0), not assigned yes.
			ScrollBarElement scrollBar = this.ScrollBarHost.ScrollBarVertical;
			this.scrollArrowUp.Size = scrollBar.LineUpButton.Size;
			this.scrollArrowDown.Size = scrollBar.LineDownButton.Size;
		}

        // override OnRender
        public override void Render(Graphics g, Rectangle clipRectangle)
        {
            // The flag is cleared only when the gallery has an items panel, so without one the
            // request stays pending for a later render.
            base.Render(g, clipRectangle);

			// set focust to focus wanted item's (item wants focus)
            if (this.widthToFocus == true && this.gallery.HasItemsPanel == true)
            {
                this.widthToFocus = false;

                object itemToFocus = this.gallery.ItemToFocus;
                // try setting focus to gallery items (but if failed, try it to Ribbon-Panel (may not be, but...))
                if (itemToFocus != null && this.gallery.ItemsPanel.FocusItem(itemToFocus) == false)
                {
                    Control c = itemToFocus as Control;
                    if (c != null)
                    {
                        c.Focus();
                    }
                }
            }
        }

    }


	// the element for gripping
	internal class GripResizer : RowPanel
	{
		private GalleryDropDownPane owner;
		/// <summary>
		/// Everything from here to viewHeight is captured at mouse down. Every move computes sizes
		/// from these originals plus the total delta rather than adding to the current sizes, so
		/// moving the mouse back restores the starting sizes.
		/// </summary>
		private Point downPoint;
		private int paneTop;
		private int paneLeft;
		private int paneHeight;
		private int paneWidth;
		private int controlHeight;
		private int controlWidth;
		private int scrollBarHeight;
		private int scrollBarWidth;
		private int viewWidth;
		private int viewHeight;
		/// <summary>
		/// True from a successful left press until the left-button release; OnMouseMove ignores
		/// motion while it is false.
		/// </summary>
		private bool capture;

		internal GripResizer(GalleryDropDownPane owner)
		{
			this.owner = owner;
			this.HitTestable = true;	// hittestable for resizing cursor
		}

		// mouse down
		public override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button == MouseButtons.Left)
			{
				ContainerStateData dd = owner.OwnerDropDown.DropDownHost;
				XView cHost = owner.HostControl as XView;

				// If either the drop-down host or an XView host control is missing, no resize
				// starts and capture stays false.
				if (dd != null && cHost != null)
				{
					// pane's not visible on screen initially
					dd.Region = null;

					// Screen coordinates are used because the pane itself moves while a top grip
					// is dragged, and a client-relative point would shift with it.
					this.downPoint = ((Control)cHost).PointToScreen(e.Location);
					this.paneTop = dd.Top;
					this.paneLeft = dd.Left;
					this.paneHeight = dd.Height;
					this.paneWidth = dd.Width;
					this.controlHeight = ((Control)cHost).Height;
					this.controlWidth = ((Control)cHost).Width;
					this.scrollBarHeight = owner.ScrollBarHost.Height;
					this.scrollBarWidth = owner.ScrollBarHost.Width;
					this.viewWidth = owner.ScrollBarHost.ContentElement.Width;
					this.viewHeight = owner.ScrollBarHost.ContentElement.Height;

                    dd.IsResizing = true;
					this.capture = true;
				}
			}
		}

		// mouse up
		public override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (e.Button == MouseButtons.Left)
			{
				// Capture is cleared even when the drop-down host is gone, so a later move cannot
				// continue a stale drag.
				ContainerStateData dd = owner.OwnerDropDown.DropDownHost;

				if (dd != null)
				{
                    dd.IsResizing = false;
					dd.UpdateContent();	// causes layout update
				}

				this.capture = false;
			}
		}

		// mouse capture lost
		public override void OnMouseLostCapture(MouseEventArgs e)
		{
			// Losing capture is handled as a release, so the resize ends and the content is
			// updated. This happens only when the event reports the left button, since OnMouseUp
			// checks for it.
			OnMouseUp(e);
		}

		// mouse move
		public override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (this.capture == true)
			{
				ContainerStateData dd = owner.OwnerDropDown.DropDownHost;
				XView cHost = owner.HostControl as XView;

				if (dd != null && cHost != null)
				{
					bool rtl = owner.OwnerDropDown.IsRightToLeft;

                    Point p = ((Control)cHost).PointToScreen(e.Location);
					// Both deltas are measured from the press point, not from the previous move.
					int xDelta = p.X - this.downPoint.X;
					int yDelta = p.Y - this.downPoint.Y;

                    // The sign is flipped in right-to-left layout, so dragging toward the left
                    // edge widens the pane there.
                    if (rtl == true) xDelta = -xDelta;	// left/right changed for rtl.

					// restrict x movement so galley item can show at least one column
					if (this.controlWidth + xDelta < owner.MinWidth)
						xDelta = owner.MinWidth - this.controlWidth;

					// continueous resize (h & w: dropdown height / width, control height / width, scrollbar height / width)
					if (owner.IsGripAtTop)
					{
						// restrict y movement (down only) so galley item can show at least one column
						if (this.controlHeight - yDelta < owner.MinHeight)
							yDelta = this.controlHeight - owner.MinHeight;

						// left, top is not moved but resized unless RTL layout.
						if (rtl == false)
						{
                            // The x argument of 0 is ignored because BoundsSpecified leaves X out,
                            // so the left edge stays put while the width grows to the right.
                            dd.SetBounds(0, this.paneTop + yDelta, this.paneWidth + xDelta, this.paneHeight - yDelta, BoundsSpecified.Y | BoundsSpecified.Width | BoundsSpecified.Height);
						}
						else
						{
                            // In right-to-left layout the left edge moves by -xDelta as the width
                            // grows by xDelta, which keeps the right edge fixed.
                            dd.SetBounds(this.paneLeft - xDelta, this.paneTop + yDelta, this.paneWidth + xDelta, this.paneHeight - yDelta, BoundsSpecified.All);
						}

						((Control)cHost).Size = new Size(this.controlWidth + xDelta, this.controlHeight - yDelta);
						owner.ScrollBarHost.Height = this.scrollBarHeight - yDelta;
					}
					else
					{
						// restrict y movement (up only) so galley item can show at least one column
						if (this.controlHeight + yDelta < owner.MinHeight)
							yDelta = owner.MinHeight - this.controlHeight;

						// With a bottom grip the top stays fixed; in right-to-left layout the left
						// edge shifts so the right edge stays where it was.
						if (rtl == true)
							dd.Left = this.paneLeft - xDelta;	// resize with left->left fixed

						dd.Size = new Size(this.paneWidth + xDelta, this.paneHeight + yDelta);
						((Control)cHost).Size = new Size(this.controlWidth + xDelta, this.controlHeight + yDelta);
						owner.ScrollBarHost.Height = this.scrollBarHeight + yDelta;
					}

					// common
					owner.ScrollBarHost.Width = this.scrollBarWidth + xDelta;
					// The content width follows the drag; content height only does so when the gallery hosts
					// an items panel.
					owner.ScrollBarHost.ContentElement.Width = this.viewWidth + xDelta;
                    if (owner.Gallery.HasItemsPanel == true)
						owner.ScrollBarHost.ContentElement.Height = this.viewHeight + (owner.IsGripAtTop ? -yDelta : yDelta);
					owner.Width = -1;
				}
			}
		}

	}
