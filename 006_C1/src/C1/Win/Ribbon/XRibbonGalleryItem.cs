/*
 * Shows one gallery item as a ribbon element that holds a nested GalleryItemContent button, which
 * in turn holds an icon and a text element. Mouse input arrives at the content element. It copies
 * its pressed and hot state up to the parent item, clears hot on sibling items, shows the zoom
 * popup while the gallery is dropped down, and forwards clicks to the parent. The parent then
 * raises its own click, performs the RibbonGalleryItem click and notifies the owning gallery
 * element. The parent also copies hot changes down into the content, and the IsHotUpdating flag
 * stops the two copies from echoing back. Styling picks brushes and text colors from the enabled,
 * pressed, hot and selected states, and rendering goes to the gallery's OnDrawItem when owner
 * drawing is on.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Drawing;
using C1.Framework;
using C1.Win.Localization;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// Element for one RibbonGalleryItem; the icon, text and content elements exist only after
    /// Initialize has run.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class XRibbonGalleryItem : XRibbonElement
    {
        /// <summary>
        /// Selected (toggled) flag, changed only through SetToggled and read by UpdateStyle to
        /// choose toggled brushes and the hot-toggled border.
        /// </summary>
        private bool _isSelectedItem;

        /// <summary>
        /// The IRibbonItem given here is later read back through RibbonItem and cast to
        /// RibbonGalleryItem and ISupportDpi.
        /// </summary>
        internal XRibbonGalleryItem(IRibbonItem ri)
            : base(ri)
        {
        }

        /// <summary>
        /// Every method here casts Parent to XRibbonGalleryItem, so this element must only be
        /// placed inside one.
        /// </summary>
        internal class GalleryItemContent : ButtonElement
        {
            private IconElementWithStates _iconElement;
            private TextElement _textElement;
            public GalleryItemContent(IconElementWithStates iconElement, TextElement textElement)
            {
                _iconElement = iconElement;
                _textElement = textElement;

                // The icon is added first, so the starting order is image before text until
                // ApplyImageTextRelation rearranges it.
                Children.Add(iconElement);
                Children.Add(textElement);
            }
            protected override void OnClick()
            {
                // Hot is cleared before the click is raised, so that a handler which moves or
                // hides the item does not leave it highlighted; hot is set back only if the cursor
                // is still over this element afterwards.
                IsHot = false;

                ((XRibbonGalleryItem)Parent).RaiseClick();

                bool pressed = RibbonUtil.IsCursorOverElement(this);

                if (pressed)
                    IsHot = true;
            }
            protected override void OnStateChanged(ElementFlags oldFlags)
            {
                base.OnStateChanged(oldFlags);

                XRibbonGalleryItem xItem = (XRibbonGalleryItem)Parent;
                
                // Pressed is copied to the parent only when it really changed, found by comparing
                // it with the Pressed bit of the old flags.
                if (IsPressed != ((oldFlags & ElementFlags.Pressed) == ElementFlags.Pressed))
                {
                    xItem.IsPressed = IsPressed;
                }

                if (IsHot != ((oldFlags & ElementFlags.Hot) == ElementFlags.Hot))
                {
                    // While this flag is set, the parent's OnStateChanged skips pushing hot back
                    // into this element, which would otherwise bounce the change between the two.
                    xItem.IsHotUpdating = true;
                    xItem.IsHot = IsHot;
                    if (IsHot && xItem.Visible)
                    {
                        // When this item becomes hot, every other gallery item under the same
                        // parent loses hot, so at most one of them is highlighted at a time.
                        foreach (Element e in xItem.Parent.Children)
                        {
                            if ((e is XRibbonGalleryItem) && e != xItem)
                                ((XRibbonGalleryItem)e).ContentElement.IsHot = false;
                        }
                    }
                    xItem.UpdateHotState();
                    xItem.IsHotUpdating = false;
                }
            }
            public override void OnMouseDown(MouseEventArgs e)
            {
                XRibbonGalleryItem xItem = (XRibbonGalleryItem)Parent;

                // A press on an element that is not yet hot first asks the host to recheck hover,
                // which can make it hot so that the next check accepts the press.
                if (IsEnabled && !IsHot)
                {
                    HostView.CheckHover();
                }

                if (IsEnabled && IsHot)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        xItem.FocusNativeTextBox();
                    }
                    base.OnMouseDown(e);
                }

                // A right press starts a press on the parent whatever the enabled or hot state;
                // the right release in OnMouseUp finishes it with CompleteClick.
                if (e.Button == MouseButtons.Right)
                {
                    xItem.BeginPress(e);
                }
            }

            public override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                if (e.Button == MouseButtons.Left && IsEnabled)
                {
                    // While dragging with the left button, hot and pressed both follow whether the
                    // cursor is over the element, so leaving it drops the visual press and coming
                    // back restores it.
                    IsHot = IsPressed = RibbonUtil.IsCursorOverElement(this);
                }

                ShowZoomItem();
            }

            private void ShowZoomItem()
            {
                XRibbonGalleryItem xItem = (XRibbonGalleryItem)Parent;

                RibbonGallery gallery = xItem.Gallery;
                // Zoom acts only while the gallery is dropped down, allows zooming and this item
                // has a non-default image.
                if (gallery != null && gallery.DroppedDown && gallery.AllowZooming && xItem.HasImage)
                {
                    XRibbonGallery owner = gallery.XRibbonGallery;
                    if (IsHot)
                    {
                        ZoomGalleryItemPopup zoomForm = owner.ZoomForm;
                        // The popup is shared by the owning gallery element, so it is closed and
                        // pointed at this item first, and it is shown at the returned location
                        // only when SetCurrentItem reports that zooming is needed.
                        zoomForm.Close();

                        Point location = zoomForm.SetCurrentItem(xItem);
                        if (zoomForm.IsNeedZooming)
                        {
                            zoomForm.Show(location);
                        }
                    }
                }
            }

            public override void OnMouseUp(MouseEventArgs e)
            {
                // Disabled: hot passes to the nearest enabled parent. Enabled but not hot: the
                // release only makes it hot. Only an already hot element runs the base release
                // handling.
                if (!IsEnabled)
                {
                    Element hotL1 = RibbonUtil.GetEnabledParent(this);
                    if (hotL1 != null)
                    {
                        hotL1.IsHot = true;
                    }
                }
                else if (!IsHot)
                {
                    IsHot = true;
                }
                else
                {
                    base.OnMouseUp(e);
                }

                // The right release completes the press begun in OnMouseDown, and this happens in
                // each of the three branches above.
                if (e.Button == MouseButtons.Right)
                {
                    ((XRibbonElement)Parent).CompleteClick(e);
                }
            }

            public void ApplyImageTextRelation(GalleryItemTextImageRelation textImageRelation)
            {
                // Overlay stacks the children vertically with the text after the icon; both other
                // relations lay them out horizontally.
                if (textImageRelation == GalleryItemTextImageRelation.Overlay)
                {
                    Orientation = Orientation.Vertical;
                    if (Children[0] == _textElement)
                    {
                        Children.Remove(_textElement);
                        Children.Add(_textElement);
                    }
                }
                else
                {
                    Orientation = Orientation.Horizontal;
                }

                // With two children, removing one and appending it swaps them. For example, [icon,
                // text] with ImageAfterText becomes [text, icon]. The Children[0] check stops a
                // repeated call from swapping them back.
                if (Children.Count > 1)
                {
                    if (textImageRelation == GalleryItemTextImageRelation.ImageAfterText && Children[0] == _iconElement)
                    {
                        Children.Remove(_iconElement);
                        Children.Add(_iconElement);
                    }
                    if (textImageRelation == GalleryItemTextImageRelation.ImageBeforeText && Children[0] == _textElement)
                    {
                        Children.Remove(_textElement);
                        Children.Add(_textElement);
                    }
                }
            }
        }
        
        /// <summary>
        /// Set by GalleryItemContent while it copies its hot state up to this element; read by
        /// OnStateChanged.
        /// </summary>
        internal bool IsHotUpdating;
        protected override void Initialize()
        {
            base.Initialize();

            // Text and icon start hidden. The Text setter shows the text once it is non-empty, and
            // UpdateIconElement shows the icon once a non-default image exists.
            TextElement = new TextElement();
            TextElement.Visible = false;
            IconElement = new IconElementWithStates(RibbonItem);
            IconElement.Visible = false;

            _buttonElement = new GalleryItemContent(IconElement, TextElement);

            Children.Add(ContentElement);
            // Vertical is the same layout that ApplyImageTextRelation gives Overlay.
            ContentElement.Orientation = Orientation.Vertical;
        }

        internal override bool IsGalleryElement()
        {
            return true;
        }

        public override bool SupportsImageProperty()
        {
            return true;
        }

        #region Properties
        /// <summary>
        /// Null when RibbonItem is not a RibbonGalleryItem.
        /// </summary>
        protected RibbonGalleryItem GalleryItem
        {
            get
            {
                return this.RibbonItem as RibbonGalleryItem;
            }
        }

        /// <summary>
        /// Null when there is no gallery item or its ItemOwner is not a RibbonGallery; Render and
        /// UpdateIconElement read it directly, so they need an owning gallery.
        /// </summary>
        protected RibbonGallery Gallery
        {
            get
            {
                RibbonGalleryItem ri = GalleryItem;
                if (ri != null)
                {
                    return ri.ItemOwner as RibbonGallery;
                }
                return null;
            }
        }
        /// <summary>
        /// True only when the icon holds an image other than its default; it decides icon
        /// visibility and whether zooming is offered.
        /// </summary>
        protected bool HasImage
        {
            get
            {
                return IconElement.IsDefaultImage == false;
            }
        }
        protected IconElementWithStates IconElement
        {
            get;
            private set;
        }
        protected TextElement TextElement
        {
            get;
            private set;
        }
        #endregion

        #region internal API
        internal ButtonElement ContentElement
        {
            get { return _buttonElement; }
        }

        private GalleryItemContent _buttonElement;

        /// <summary>
        /// Write-only: the value is applied at once to the content layout and is not stored.
        /// </summary>
        internal GalleryItemTextImageRelation ImageTextRelation
        {
            set { ((GalleryItemContent)_buttonElement).ApplyImageTextRelation(value); }
        }

        private string _itemKey;

        internal string ItemKey
        {
            get { return _itemKey; }
            set { _itemKey = value; }
        }


        internal string Text
        {
            get
            {
                return this.TextElement.Text;
            }
            set
            {
                this.TextElement.Text = value;
                // The value must not be null, since its Length decides visibility; an empty string
                // hides the text element.
                TextElement.Visible = value.Length > 0;
            }
        }

        /// <summary>
        /// Returns null before Initialize has created the icon element.
        /// </summary>
        internal override Image GetDefaultImage()
        {
            if (IconElement != null)
                return IconElement.GetImage();
            return null;
        }

        /// <summary>
        /// Takes the smaller icon size that fits Gallery.ItemSize in logical units, converts it to
        /// device pixels through the item's DPI support, and then shows the icon only when there is
        /// a non-default image.
        /// </summary>
        protected virtual void UpdateIconElement()
        {
            Size logicalSize = IconElement.GetSmallerSize(IconVisualState.Normal, Gallery.ItemSize);
            Size deviceSize = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(logicalSize);
            IconElement.SetIconSize(deviceSize);
            IconElement.Visible = HasImage;
        }

        public override Rectangle GetTextRect(XView xView)
        {
            return xView.GetBounds(TextElement);
        }
        #endregion

        #region rendering logic
        /// <summary>
        /// Order: this element's Clicked event, then the RibbonGalleryItem's PerformClick, then the
        /// owning gallery element's click; GalleryItemContent.OnClick is what calls this.
        /// </summary>
        internal override void RaiseClick()
        {
            RaiseClicked();
            PerformClickCommon();
            if (Gallery != null)
            {
                Gallery.XRibbonGallery.RaiseClick();
            }
        }
        /// <summary>
        /// Repaints only on a real change, so repeated calls with the same value do nothing.
        /// </summary>
        internal void SetToggled(bool value)
        {
            if (_isSelectedItem != value)
            {
                _isSelectedItem = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Returns false for any style name other than the three handled here, leaving that style
        /// untouched.
        /// </summary>
        protected override bool UpdateStyle(DynamicStyle ds, Element te)
        {
            RibbonStyle sm = ((XStyleSet)ds.Owner).RibbonStyle;
            StyleColorSet sc = sm.ColorSet;

            switch (ds.Name)
            {
                // Outer: pressed ranks over hot, and hot over the plain brush. A selected hot item
                // also gets a one-logical-pixel hot-toggled border converted to device units. A
                // disabled item gets no brush change here.
                case "ItemOuter":
                    if (IsEnabled)
                    {
                        if (_isSelectedItem)
                        {
                            if (IsPressed)
                            {
                                ds.BackBrushProvider = sm.BrushSet.CreateProvider(StyleBrush.GalleryItemPressed);
                            }
                            else if (IsHot)
                            {
                                ds.Border = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(1);
                                ds.BorderBrush = sc.GetBrush(StyleColor.HotToggledBorder);
                                ds.BackBrushProvider = sm.BrushSet.CreateProvider(StyleBrush.GalleryItemHot);
                            }
                            else
                            {
                                ds.BackBrushProvider = sm.BrushSet.CreateProvider(StyleBrush.GalleryItemToggled);
                            }
                        }
                        else
                        {
                            if (IsPressed)
                            {
                                ds.BackBrushProvider = sm.BrushSet.CreateProvider(StyleBrush.GalleryItemPressed);
                            }
                            else if (IsHot)
                            {
                                ds.BackBrushProvider = sm.BrushSet.CreateProvider(StyleBrush.GalleryItemHot);
                            }
                            else
                            {
                                ds.BackBrushProvider = sm.BrushSet.CreateProvider(StyleBrush.GalleryItem);
                            }
                        }
                    }
                    break;
                
				// Inner: the ranking is pressed, then hot, then selected, then plain, so unlike
				// the outer style, selection ranks below hot. The text color is updated even when
				// the item is disabled.
				case "ItemInner":
					if (IsEnabled)
					{
						if (IsPressed)
						{
							ds.BackBrushProvider = sm.BrushSet.CreateProvider(StyleBrush.GalleryItemPressed);
						}
						else if (IsHot)
						{
							ds.BackBrushProvider = sm.BrushSet.CreateProvider(StyleBrush.GalleryItemHot);
						}
						else if (_isSelectedItem)
						{
							ds.BackBrushProvider = sm.BrushSet.CreateProvider(StyleBrush.GalleryItemToggled);
						}
						else
						{
							ds.BackBrushProvider = sm.BrushSet.CreateProvider(StyleBrush.GalleryItem);
						}
					}
					UpdateItemForeColor(ds, sc);
					break;

                case "CenteredText":
                    UpdateItemForeColor(ds, sc);
                    break;

                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Disabled overrides every other state, then pressed, then hot, then normal; selection
        /// never changes the text color.
        /// </summary>
        private void UpdateItemForeColor(DynamicStyle ds, StyleColorSet sc)
        {
            if (!IsEnabled)
            {
                ds.ForeColor = sc[StyleColor.DropDownDisabledText];
            }
            else if (IsPressed)
            {
                ds.ForeColor = sc[StyleColor.GalleryItemPressedText];
            }
            else if (IsHot)
            {
                ds.ForeColor = sc[StyleColor.GalleryItemHotText];
            }
            else
            {
                ds.ForeColor = sc[StyleColor.GalleryItemText];
            }
        }

        internal void ApplyIconStyle(RibbonStyle rs, StyleImagePalette imagePalette = StyleImagePalette.RibbonItem)
        {
            Color col = Color.Transparent;
            // The fore color is reset to transparent first and replaced only by a style color with
            // non-zero alpha, so a null style or a transparent palette color leaves the icon
            // without a tint color.
            IconElement.Style.ForeColor = col;
            if (rs != null)
                col = rs.GetColor(imagePalette);
            if (col.A != 0)
                IconElement.Style.ForeColor = col;

            IconElement.ShowAsMonochrome = ShowAsMonochrome.SpecifiedColorOnly;
            IconSet iconSet = GetIconSet();
            if(iconSet != null)
                IconElement.SetIconSet(IconVisualState.Normal, iconSet);
                
            // Image scaling is allowed only when the element is not focusable.
            IconElement.AllowImageScaling = IsNotFocusable;

            UpdateIconElement();
        }

        /// <summary>
        /// Applies the icon style with the gallery-item palette, then gives the outer, inner and
        /// text styles to this element, its content and its text, and finally resizes the icon.
        /// </summary>
        internal override void ApplyStyle2(XStyleSet ss)
        {
            RibbonStyle rs = ss.RibbonStyle;
            ApplyIconStyle(rs, StyleImagePalette.GalleryItem);
            base.Style = ss[XGalleryStyles.ItemOuter];
            ContentElement.Style = ss[XGalleryStyles.ItemInner];
            TextElement.Style = ss[XCommonStyles.CenteredText];

            UpdateIconElement();
        }

        protected override void OnStateChanged(ElementFlags oldFlags)
        {
            base.OnStateChanged(oldFlags);

            // A hot change that came up from the content (IsHotUpdating) is not pushed back down;
            // any other hot change is copied into the content.
            if (!IsHotUpdating)
            {
                if (this.IsHot != ((oldFlags & ElementFlags.Hot) == ElementFlags.Hot))
                {
                    ContentElement.IsHot = IsHot; 
                }
            }
        }

        /// <summary>
        /// Besides the base event, passes this item's RibbonGalleryItem to the owning gallery
        /// element through GalleryParentItemClicked.
        /// </summary>
        internal override void RaiseHotChanged()
        {
            base.RaiseHotChanged();
            if (Gallery != null)
            {
                Gallery.XRibbonGallery.GalleryParentItemClicked(GalleryItem);
            }
        }

        private void PerformClickCommon()
        {
            if (GalleryItem != null)
                GalleryItem.PerformClick();
        }

        private void OnShowContextMenu2(MouseEventArgs e)
        {
            if (GalleryItem != null)
                GalleryItem.OnShowContextMenu(e);
        }

        /// <summary>
        /// The context menu request goes to the RibbonGalleryItem and does nothing when there is
        /// none.
        /// </summary>
        internal override void OnShowContextMenu(MouseEventArgs e)
        {
            OnShowContextMenu2(e);
        }

        public override void Render(Graphics g, Rectangle r)
        {
            // With owner draw on, hot maps to HotLight and pressed to Selected, so an item that is
            // both gives HotLight|Selected. The font and fore color come from the text element,
            // and the gallery's OnDrawItem paints instead of the base rendering. The selected flag
            // is not passed.
            if (this.Gallery.OwnerDraw)
            {
                DrawItemState state = DrawItemState.None;
                if (IsHot)
                {
                    state |= DrawItemState.HotLight;
                }
                if (IsPressed)
                {
                    state |= DrawItemState.Selected;
                }

                Font font = Element.GetFont(TextElement);
                Color foreColor = Element.GetForeColor(TextElement, false);
                DrawItemEventArgs e = new DrawItemEventArgs(g, r, font, foreColor, this.RibbonItem as RibbonGalleryItem, state);
                Gallery.OnDrawItem(e);
            }
            else
            {
                base.Render(g, r);
            }
        }
        #endregion
    }
}
