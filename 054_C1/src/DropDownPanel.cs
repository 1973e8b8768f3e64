/*
 * Builds the list part of a combo drop-down: a vertical scroll panel around a column of option
 * elements, plus a resize grip placed above or below it. The two ApplyStyles overloads style the
 * panel, scroll bar parts and grip, from either input-panel styles or a style set, and then let
 * the base class style each option. UpdateStyle supplies state-dependent brushes and glyphs for
 * the named dynamic styles. Layout re-highlights the current item once after NeedsRelayout is set
 * and, outside drop-down mode, puts a gripper image on the thumb, while the HotChanged handler
 * swaps button and thumb images. ResizeGripPanel reads GripOnTop, ScrollOffset and ScrollBar to
 * resize the popup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

internal class DropDownPanel : DropDownElementBase
{
    private ImageElement arrowUp;
    private ImageElement arrowDown;
    private ScrollBarPanel scrollBarPanel;
    private ColumnPanel contentPanel;
    private ResizeGripPanel gripPanel;
    private RowPanel gripHandle;
    /// <summary>
    /// Scaled copy of the theme's thumb gripper image, owned by this panel; it stays null when the
    /// theme image is used unchanged or no image is shown.
    /// </summary>
    private Image thumbImage;
    /// <summary>
    /// Lower bound on the view height while the grip is dragged; it is set from outside and read by
    /// ResizeGripPanel.
    /// </summary>
    private int scrollOffset;
    /// <summary>
    /// One-shot flag that Layout reads to re-highlight the highlighted item after the next layout
    /// pass.
    /// </summary>
    private bool needsRelayout;
    /// <summary>
    /// Decides whether the grip panel comes before the scroll panel in Children; it also picks the
    /// grip style and the drag arithmetic in ResizeGripPanel.
    /// </summary>
    private bool gripOnTop;

    internal DropDownPanel(ComboBoxInputElement owner)
        : base(owner)
    {
        this.scrollBarPanel = new ScrollBarPanel();
        this.arrowUp = new ImageElement();
        this.arrowDown = new ImageElement();
        this.contentPanel = new ColumnPanel();
        this.gripPanel = new ResizeGripPanel(this);
        this.gripHandle = new RowPanel();
        // The scroll panel wraps the content column, and the grip is added after it, which matches
        // gripOnTop starting as false; the GripOnTop setter rebuilds this order when the flag
        // changes.
        this.scrollBarPanel.ContentElement = this.contentPanel;
        this.Children.Add(this.scrollBarPanel);
        this.Children.Add(this.gripPanel);
        this.gripPanel.Children.Add(this.gripHandle);
        ScrollBarElement scrollBar = this.scrollBarPanel.ScrollBarVertical;
        // The arrow glyph elements live inside the line buttons; UpdateStyle tells them apart by
        // reference to pick the up or down glyph.
        scrollBar.LineUpButton.Children.Add(this.arrowUp);
        scrollBar.LineDownButton.Children.Add(this.arrowDown);
        // Hot-state changes drive the image swap in OnScrollBarHotChanged, which acts only outside
        // drop-down mode.
        scrollBar.HotChanged += new EventHandler(this.OnScrollBarHotChanged);
    }

    internal override void ReleaseResources()
    {
        // The base call releases the popups of the option elements first; then any scaled thumb
        // bitmap is disposed and cleared, so a later Layout builds a fresh one.
        base.ReleaseResources();
        if ((object)this.thumbImage != null)
        {
            this.thumbImage.Dispose();
            this.thumbImage = null;
        }
    }

    internal int ScrollOffset
    {
        get
        {
            return this.scrollOffset;
        }

        set
        {
            this.scrollOffset = value;
        }
    }

    internal bool GripOnTop
    {
        get
        {
            return this.gripOnTop;
        }

        set
        {
            if (this.gripOnTop != value)
            {
                // Children is cleared and refilled so its order matches the new value: grip then
                // scroll panel when true, the reverse when false.
                this.Children.Clear();
                this.gripOnTop = value;
                if (value)
                {
                    this.Children.Add(this.gripPanel);
                    this.Children.Add(this.scrollBarPanel);
                }
                else
                {
                    this.Children.Add(this.scrollBarPanel);
                    this.Children.Add(this.gripPanel);
                }

                // An open popup is resynced so the new order shows at once, while a closed popup
                // is left alone; the grip's top or bottom style is only chosen on the next
                // ApplyStyles.
                if (this.OwnerControl.IsDropDownOpen)
                {
                    this.OwnerControl.Popup.SyncWithInputPanel();
                }
            }
        }
    }

    internal bool NeedsRelayout
    {
        get
        {
            return this.needsRelayout;
        }

        set
        {
            this.needsRelayout = value;
        }
    }

    internal override ElementList GetElements()
    {
        // The options are the content column's children, so the base class's release and styling
        // loops cover only the options, not the scroll bar or the grip.
        return this.contentPanel.Children;
    }

    internal ScrollBarPanel ScrollBar
    {
        get
        {
            return this.scrollBarPanel;
        }
    }

    internal ScrollablePanel ScrollablePanel
    {
        get
        {
            return this.scrollBarPanel.ScrollablePanel;
        }
    }

    internal RowPanel GripPanel
    {
        get
        {
            return this.gripPanel;
        }
    }

    protected override bool UpdateStyle(DynamicStyle style, Element element)
    {
        // The style's owner is cast to InputPanelStyles; its InputStyle supplies the glyph, brush
        // and color sets used below.
        InputStyle inputStyle = ((InputPanelStyles)(object)style.Owner).InputStyle;
        StyleColorSet colorSet = inputStyle.ColorSet;
        // Each name handled here returns true; any other name falls to the default case and
        // returns false.
        switch (style.Name)
        {
            case "VScrollArrow":
                StyleGlyph glyph;
                // Only the arrowUp element gets the up glyph; any other element with this style,
                // here arrowDown, gets the down glyph.
                if (element != this.arrowUp)
                {
                    glyph = StyleGlyph.ArrowDown;
                }
                else
                {
                    glyph = StyleGlyph.ArrowUp;
                }

                // The glyph is colored with the normal or the disabled arrow color, chosen by the
                // arrow element's own enabled state, and is given the style's RightToLeft flag.
                if (element.IsEnabled)
                {
                    style.BackImage = inputStyle.GlyphSet.GetColored(glyph, colorSet[StyleColor.ScrollBarArrow], style.RightToLeft);
                }
                else
                {
                    style.BackImage = inputStyle.GlyphSet.GetColored(glyph, colorSet[StyleColor.ScrollBarArrowDisabled], style.RightToLeft);
                }

                break;
            case "VScrollBarButton":
                style.Border = new Thickness(1);
                StyleColor buttonBorder;
                // States are checked in priority order: disabled, then pressed, then hot, then
                // normal, so a button that is both pressed and hot gets the pressed look.
                if (element.IsEnabled == false)
                {
                    buttonBorder = StyleColor.ScrollBarButtonDisabledBorder;
                    style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarButtonDisabled);
                }
                else if (element.IsPressed)
                {
                    buttonBorder = StyleColor.ScrollBarButtonPressedBorder;
                    style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarButtonPressed);
                }
                else if (element.IsHot)
                {
                    buttonBorder = StyleColor.ScrollBarButtonHotBorder;
                    style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarButtonHot);
                }
                else
                {
                    buttonBorder = StyleColor.ScrollBarButtonBorder;
                    style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarButton);
                }

                style.BorderBrush = colorSet.GetBrush(buttonBorder);
                break;
            case "VScrollBarThumb":
                // A disabled thumb leaves the style untouched, but the method still returns true
                // because the name was handled.
                if (element.IsEnabled == false)
                {
                    break;
                }

                style.Border = new Thickness(1);
                StyleColor thumbBorder;
                // Same order as the buttons without the disabled branch: pressed wins over hot,
                // and hot wins over normal.
                if (element.IsPressed)
                {
                    thumbBorder = StyleColor.ScrollBarThumbPressedBorder;
                    style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarThumbPressed);
                }
                else if (element.IsHot)
                {
                    thumbBorder = StyleColor.ScrollBarThumbHotBorder;
                    style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarThumbHot);
                }
                else
                {
                    thumbBorder = StyleColor.ScrollBarThumbBorder;
                    style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarThumb);
                }

                style.BorderBrush = colorSet.GetBrush(thumbBorder);
                break;
            case "VScrollBarPage":
                style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarTrack);
                break;
            case "ComboGripHandle":
                style.BackImage = inputStyle.GlyphSet.GetColored(StyleGlyph.PopupResizeGripper, colorSet[StyleColor.MenuResizeGripper], style.RightToLeft);
                break;
            case "ComboMainPanel":
                style.Border = (Thickness)1;
                style.BorderBrush = colorSet.GetBrush(StyleColor.DropDownBorder);
                break;
            default:
                return false;
        }

        return true;
    }

    internal override void ApplyStyles(InputPanelStyles styles)
    {
        InputStyle inputStyle = styles.InputStyle;
        // The panel's own style depends on IsDropDownMode: the plain Panel style outside drop-down
        // mode, ComboMainPanel with its one-pixel border inside it.
        if (this.IsDropDownMode == false)
        {
            base.Style = styles[XDropDownStyles.Panel];
            this.OwnerControl.Popup.RoundedCorners = (Corners)0;
        }
        else
        {
            base.Style = styles[XDropDownStyles.ComboMainPanel];
            int corners = styles.InputStyle.ConstSet[StyleConst.DropDownCorners];
            this.OwnerControl.Popup.RoundedCorners = new Corners(0, 0, corners, corners);
        }

        this.scrollBarPanel.Style = styles[XDropDownStyles.Panel];
        this.contentPanel.Style = styles[XDropDownStyles.Panel];
        ScrollBarElement scrollBar = this.scrollBarPanel.ScrollBarVertical;
        // The thumb size is proportional to the visible share of the content, and the scroll bar
        // is zoomed by the styles' scale factor.
        scrollBar.ProportionalThumb = true;
        scrollBar.ZoomFactor = styles.ScaleFactor;
        scrollBar.Style = styles[XDropDownStyles.VScrollBar];
        this.arrowUp.Style = styles[XDropDownStyles.VScrollArrow];
        // Arrow sizes come from the glyph set's sizes, scaled, so they match the glyphs that
        // UpdateStyle draws into them.
        this.arrowUp.Size = styles.ScaleSize(inputStyle.GlyphSet.GetSize(StyleGlyph.ArrowUp));
        this.arrowDown.Style = styles[XDropDownStyles.VScrollArrow];
        this.arrowDown.Size = styles.ScaleSize(inputStyle.GlyphSet.GetSize(StyleGlyph.ArrowDown));
        scrollBar.LineUpButton.Style = styles[XDropDownStyles.VScrollBarButton];
        scrollBar.LineDownButton.Style = styles[XDropDownStyles.VScrollBarButton];
        scrollBar.PageUpButton.Style = styles[XDropDownStyles.VScrollBarPage];
        scrollBar.PageDownButton.Style = styles[XDropDownStyles.VScrollBarPage];
        ScrollBarElement.ScrollBarThumb thumb = scrollBar.Thumb;
        thumb.Style = styles[XDropDownStyles.VScrollBarThumb];
        // Any thumb image is cleared here; Layout sets one again outside drop-down mode when the
        // thumb is tall enough.
        thumb.Image = null;
        // The base call styles each option element in the content column.
        base.ApplyStyles(styles);
        // The grip is hidden and left unstyled unless the owner's IsReadOnly is true.
        if (this.Owner.IsReadOnly == false)
        {
            this.gripPanel.Visible = false;
            return;
        }

        this.gripPanel.Style = this.GripOnTop ? styles[XDropDownStyles.ComboGripTopPanel] : styles[XDropDownStyles.ComboGripPanel];
        // The grip height is the GripPanelHeight constant run through the styles' zoom, and the
        // handle is sized to the scaled gripper glyph.
        this.gripPanel.Height = styles.ApplyZoom(inputStyle.ConstSet[StyleConst.GripPanelHeight]);
        this.gripHandle.Style = styles[XDropDownStyles.ComboGripHandle];
        this.gripHandle.Size = styles.ScaleSize(inputStyle.GlyphSet.GetSize(StyleGlyph.PopupResizeGripper));
        this.gripPanel.Visible = true;
    }

    internal override void ApplyStyles(StyleHost.StyleSet styleSet)
    {
        // The Pane style is cloned before the panel font is set on it, so the font goes onto this
        // panel's copy rather than onto the style held by the set.
        Style style = styleSet[ComboBoxStyles.Pane].Clone();
        BrataRel panel = styleSet.Panel;
        if ((object)panel != null)
        {
            style.Font = panel.Font;
        }

        base.Style = style;
        this.scrollBarPanel.Style = styleSet[ComboBoxStyles.Pane];
        this.contentPanel.Style = styleSet[ComboBoxStyles.Pane];
        ScrollBarElement scrollBar = this.scrollBarPanel.ScrollBarVertical;
        scrollBar.ProportionalThumb = true;
        scrollBar.ZoomFactor = styleSet.ScaleFactor;
        this.arrowUp.Style = styleSet[ScrollBarStyles.ArrowUp];
        // Arrow sizes are taken from the back images of their styles, scaled; the down arrow's
        // size is also passed through its style's Inflate.
        this.arrowUp.Size = styleSet.ScaleSize(this.arrowUp.Style.BackImage.Size);
        this.arrowDown.Style = styleSet[ScrollBarStyles.ArrowDown];
        this.arrowDown.Size = this.arrowDown.Style.Inflate(styleSet.ScaleSize(this.arrowDown.Style.BackImage.Size));
        // Each line button gets its own clone because OnScrollBarHotChanged writes BackImage on
        // these style instances; the two page buttons share one style that nothing here writes to.
        style = styleSet[ScrollBarStyles.VScrollButton];
        scrollBar.LineUpButton.Style = style.Clone();
        scrollBar.LineDownButton.Style = style.Clone();
        style = styleSet[ScrollBarStyles.VScrollPage];
        scrollBar.PageUpButton.Style = style;
        scrollBar.PageDownButton.Style = style;
        // The thumb also gets its own clone for the same reason: the hot handler writes its
        // BackImage.
        scrollBar.Thumb.Style = styleSet[ScrollBarStyles.VScrollThumb].Clone();
        base.ApplyStyles(styleSet);
        if (this.Owner.IsReadOnly == false)
        {
            this.gripPanel.Visible = false;
            return;
        }

        this.gripPanel.Style = this.GripOnTop ? styleSet[ComboBoxStyles.GripTopPanel] : styleSet[ComboBoxStyles.GripPanel];
        // The grip height follows the back image height of the grip style, scaled, and the handle
        // follows its own back image size.
        this.gripPanel.Height = styleSet.ScaleValue(this.gripPanel.Style.BackImage.Height);
        this.gripHandle.Style = styleSet[ComboBoxStyles.GripHandle];
        this.gripHandle.Size = styleSet.ScaleSize(this.gripHandle.Style.BackImage.Size);
        this.gripPanel.Visible = true;
    }

    public override void Layout(Graphics graphics)
    {
        base.Layout(graphics);
        // NeedsRelayout is consumed once: the flag is cleared before HighlightItem runs, and
        // nothing else happens when no item is highlighted.
        if (this.needsRelayout)
        {
            this.needsRelayout = false;
            ComboOptionElement item = this.Owner.HighlightedItem;
            if ((object)item != null)
            {
                this.Owner.HighlightItem(item, true);
            }
        }

        // Outside drop-down mode the thumb shows the theme's gripper image when its height is at
        // least panel.Zoom(14); otherwise it shows no image.
        if (this.IsDropDownMode == false)
        {
            ScrollBarElement.ScrollBarThumb thumb = this.scrollBarPanel.ScrollBarVertical.Thumb;
            BrataRel panel = this.OwnerControl.InputComponent.InputPanel;
            if ((object)panel != null && thumb.Height >= panel.Zoom(14))
            {
                // Any earlier scaled bitmap is disposed first, whether or not a new one is made
                // below.
                if (this.thumbImage != null)
                {
                    this.thumbImage.Dispose();
                    this.thumbImage = null;
                }

                Image image = panel.PointerState.Theme.ScrollTrackGripperImage;
                Size size = panel.ZoomSizeValue(image.Size);
                // When zooming leaves the size unchanged, the theme image is used directly and
                // thumbImage stays null, so ReleaseResources does not dispose an image the theme
                // owns; otherwise a resized Bitmap is made and kept for later disposal.
                if (size == image.Size)
                {
                    thumb.Image = image;
                    return;
                }

                this.thumbImage = new Bitmap(image, size);
                thumb.Image = this.thumbImage;
                return;
            }

            // A thumb shorter than the threshold, or a missing input panel, leaves the thumb with
            // no image.
            thumb.Image = null;
        }
    }

    internal ComboBoxInputElement Owner
    {
        get
        {
            // The constructor accepts only a ComboBoxInputElement and hands it to the base as the
            // owner, so this cast matches what was stored.
            return (ComboBoxInputElement)this.OwnerControl;
        }
    }

    private void OnScrollBarHotChanged(object sender, EventArgs e)
    {
        // Images are swapped only outside drop-down mode, and only when the input panel and all
        // three style instances exist.
        if (this.IsDropDownMode == false)
        {
            ScrollBarElement scrollBar = this.scrollBarPanel.ScrollBarVertical;
            Style lineUpStyle = scrollBar.LineUpButton.Style;
            Style lineDownStyle = scrollBar.LineDownButton.Style;
            Style thumbStyle = scrollBar.Thumb.Style;
            BrataRel panel = this.OwnerControl.InputComponent.InputPanel;
            if ((object)panel != null && (object)lineUpStyle != null && (object)lineDownStyle != null && (object)thumbStyle != null)
            {
                StyleHost styleHost = panel.PointerState.Theme;
                // Both line buttons take the same hot or normal button image, and the thumb takes
                // the matching thumb image; Invalidate then repaints the scroll bar with them.
                if (scrollBar.IsHot)
                {
                    lineUpStyle.BackImage = styleHost.ScrollTrackButtonHotImage;
                    lineDownStyle.BackImage = styleHost.ScrollTrackButtonHotImage;
                    thumbStyle.BackImage = styleHost.ScrollTrackThumbHotImage;
                }
                else
                {
                    lineUpStyle.BackImage = styleHost.ScrollTrackButtonNormalImage;
                    lineDownStyle.BackImage = styleHost.ScrollTrackButtonNormalImage;
                    thumbStyle.BackImage = styleHost.ScrollTrackThumbNormalImage;
                }

                scrollBar.Invalidate();
            }
        }
    }
}
