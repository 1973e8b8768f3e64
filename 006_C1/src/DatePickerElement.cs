/*
 * Implements a ribbon date-picker item whose text box shows a date split into segments: day
 * number, day name, month, year, date separator and literal text. UpdateFormat builds those
 * segments from the format string, and each segment renders itself and edits one field of a shared
 * DateState. Keyboard, mouse and text-change handlers act on the active segment and mark the
 * working date as having a pending edit. Enter, losing focus or a drop-down commit copies the
 * working date into the committed value (_dateTime/_isNull) and notifies the owning
 * RibbonDatePicker; Escape restores the committed value instead. ApplyStyle2 and UpdateStyle
 * choose sizes, styles and colors for each place the item can be hosted: ribbon group, simplified
 * layout, application panel, toolbars, status bar or QAT.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Framework;
using C1.Win.Ribbon;

/// <summary>
/// Keeps two copies of the date: the committed value in _dateTime/_isNull, and the working copy in
/// _dtInfo that the segments edit while the box has focus. Most edit paths end in
/// UpdateSectionText, which rebuilds the box text from _sections and re-selects the active segment.
/// </summary>
internal class DatePickerElement : XRibbonDropDownBase, IFocusableRibbonItem
{

    #region Fields

    // elements
    private ComboPanelElement _to;
    /// <summary>
    /// Initialize nests these elements: _to holds _th and the drop-down button, _th holds _ti, and
    /// the button holds _ar; _ti.TextBox is the edit box whose events drive all editing.
    /// </summary>
    private ComboTextPanel2 _th;
    private LabelElement _lbl;
    private TextBoxElement2 _ti;
    private Element _ar;
    private RowPanel _imagePanel;

    // host
    private XView _hostTooltip;

    // overrides
    private HorizontalAlignment _ha;
    private int _buttonOffset;
    /// <summary>
    /// Stored in logical units; the setter, RescaleConstantsForDpi and OnRibbonLoaded convert it to
    /// device units for the label, and -1 is what LabelWidth reports while the label sizes itself.
    /// </summary>
    private int _labelWidth = -1;
    /// <summary>
    /// An empty string is handled by UpdateFormat like "d", so the culture's short date pattern is
    /// used.
    /// </summary>
    private string _format = string.Empty;
    private bool _isEditable = true;

    // state data
    private DateTime _dateTime;
    /// <summary>
    /// Working copy of the date. Segments change its year, month and day fields directly, and its
    /// isEmpty and hasPendingEdit flags decide whether the text is blank and whether a commit or
    /// restore is needed.
    /// </summary>
    private DateState _dtInfo;
    /// <summary>
    /// Rebuilt by UpdateFormat in format order. UpdateSectionText concatenates the segments, so
    /// each segment's start and length are offsets into the current box text.
    /// </summary>
    private List<DateSegment> _sections = new List<DateSegment>();
    /// <summary>
    /// The segment currently being edited, or null; _activeSectionIndex is its position in
    /// _sections and is -1 when none is selected.
    /// </summary>
    private DateSegment _section;
    private int _activeSectionIndex = -1;
    private bool _isNull;
    /// <summary>
    /// Set on a left-button MouseDown so that OnMouseUp reacts only to a release that belongs to a
    /// press in this box; _mouseSelectAll makes that release keep the whole text selected after a
    /// double-click.
    /// </summary>
    private bool _mouseCaptured;
    private bool _mouseSelectAll;

    #endregion

    /// <summary>
    /// Initializes a new instance of the DatePickerElement class with specified RibbonDatePicker
    /// (the owner of the item) as parameter.
    /// </summary>
    /// <param name="owner">RibbonDatePicker (the owner of the item).</param>
    internal DatePickerElement(RibbonDatePicker owner)
        : base(owner)
    {
        // The committed value starts at the helper's minimum supported date, and the new DateState
        // starts empty. SetDate, SelectedDate or IsNullDate later bring both copies in line
        // through UpdateInternal.
        _dateTime = UiHelpers.MinSupportedDateTime();
        _dtInfo = new DateState();
    }

    #region Create child elements

    /// <summary>
    /// The element tree is built here rather than in the constructor; base.Initialize runs first,
    /// and the handlers are attached last, once _ti exists.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();

        // create label element
        _lbl = new LabelElement(null);

        // create other element
        _ti = new TextBoxElement2(this);
        _ar = new Element();
        _to = new ComboPanelElement(this);
        _th = new ComboTextPanel2(this);
        // Order matters for layout: image, then label, then the combo panel that holds the text
        // area and the drop-down button. CreateImagePanel and RemoveImagePanel rebuild this same
        // order.
        Children.Add(ImageElement);
        Children.Add(_lbl);
        Children.Add(_to);
        _to.Children.Add(_th);
        _to.Children.Add(DropDownButton);
        _th.Children.Add(_ti);
        DropDownButton.Children.Add(_ar);

        _ti.MaxLength = 80;

        // label is off by default
        _lbl.Visible = false;

        // setup event handlers
        TextBox tb = _ti.TextBox;
        // The key handlers run the segment editing; DatePicker.DoKeyDown/DoKeyPress/DoKeyUp get
        // the first chance at each key.
        tb.KeyDown += OnKeyDown;
        tb.KeyPress += OnKeyPress;
        tb.KeyUp += OnKeyUp;
        tb.GotFocus += OnGotFocus;
        // LostFocus and Leave both go to OnLostFocus. When the second call arrives, the first has
        // already cleared hasPendingEdit and IsSizeRefreshing, so the value is not applied twice
        // and RaiseLostFocus is not raised twice.
        tb.LostFocus += OnLostFocus;
        tb.Leave += OnLostFocus;
        tb.TextChanged += OnTextChanged;
        tb.MouseDown += OnMouseDown;
        tb.MouseUp += OnMouseUp;
        tb.ParentChanged += OnParentChanged;
    }

    public override bool CanBeAddedToQat { get { return true; } }

    bool IFocusableRibbonItem.Focused { get { return base.Focused; } }

    C1.Win.Ribbon.RibbonItem IFocusableRibbonItem.RibbonItem
    {
        get
        {
            return (C1.Win.Ribbon.RibbonItem)(object)RibbonItem;
        }
    }

    internal TextBox EditBox { get { return _ti.TextBox; } }

    internal bool IsTextLocked
    {
        get { return _ti.ReadOnly; }
        set { _ti.ReadOnly = value; }
    }

    internal string Text
    {
        get { return _ti.TextBox.Text; }
    }

    internal override string ToolTip
    {
        get
        {
            return base.ToolTip;
        }
        // Moves the edit box's tooltip to the current host view. If the host changed, the old
        // view's tooltip for the box is cleared. The new view is kept in _hostTooltip only when
        // the text is non-empty, so clearing the tooltip also forgets the host.
        set
        {
            if (base.ToolTip != value)
            {
                base.ToolTip = value;
                XView xview = HostControl as XView;
                if (xview != _hostTooltip && _hostTooltip != null)
                {
                    if (_hostTooltip.ShowToolTips)
                        _hostTooltip.EffectiveTooltip.SetToolTip(this.EditBox, null);
                    _hostTooltip = null;
                }
                if (xview != null && xview.ShowToolTips)
                {
                    xview.EffectiveTooltip.SetToolTip(this.EditBox, value);
                    if (!string.IsNullOrEmpty(value))
                        _hostTooltip = xview;
                    else
                        _hostTooltip = null;
                }
            }
        }
    }
    #endregion

    #region Properties

    internal string Label
    {
        get { return _lbl.Text; }
        // The label is shown exactly when its text is non-empty, and RefreshStyles runs so the
        // layout accounts for the label appearing or disappearing.
        set
        {
            if (_lbl.Text != value)
            {
                _lbl.Text = value;
                _lbl.Visible = value.Length > 0;
                RefreshStyles();
            }
        }
    }

    internal int LabelWidth
    {
        get
        {
            if (!_lbl.AutoWidth)
                return _labelWidth;
            return -1;
        }
        // The change is skipped when the logical width is unchanged. Otherwise the device width is
        // derived from the logical value at the item's current DPI.
        set
        {
            if (_labelWidth != value)
            {
                _labelWidth = value;
                _lbl.Width = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(value);
                RefreshIfVisible();
            }
        }
    }

    internal int LeftMargin
    {
        get { return _buttonOffset; }
        // The offset becomes the left margin of the combo panel in CanFitInSize, and only while
        // the item is at home size.
        set
        {
            if (_buttonOffset != value)
            {
                _buttonOffset = value;
                RefreshIfVisible();
            }
        }
    }

    internal HorizontalAlignment TextAlignment
    {
        get { return _ha; }
        // Read by ApplyStyle2, which turns Center and Right into the box text style's alignment;
        // RefreshStyles re-runs that.
        set
        {
            if (_ha != value)
            {
                _ha = value;
                RefreshStyles();
            }
        }
    }

    internal int MaxLength
    {
        get { return _ti.MaxLength; }
        set
        {
            if (_ti.MaxLength != value)
            {
                _ti.MaxLength = value;
                RefreshIfVisible();
            }
        }
    }

    internal string Placeholder
    {
        get { return _ti.CueText; }
        set { _ti.CueText = value; }
    }

    internal DateTime SelectedDate
    {
        get
        {
            return _dateTime;
        }
        // Any half-typed segment input is discarded (Deactivate(false)) before the new value
        // lands, and the time of day is dropped. Both the committed and the working copies are
        // updated, and the text is redrawn.
        set
        {
            UnselectCurrentSection(false);
            _isNull = false;
            _dateTime = value.Date;
            UpdateInternal();
        }
    }

    internal DateTime CurrentDate
    {
        // Commits the active segment's typed input as a side effect, then returns the working
        // date. An empty working date yields today's date instead of the minimum supported date.
        get
        {
            UnselectCurrentSection(true);
            if (!_dtInfo.isEmpty)
                return _dtInfo.ResolveDate();
            return DateTime.Now.Date;
        }
        // Ignored while the text is locked. A value equal to the current working date leaves
        // hasPendingEdit alone, so re-assigning the same date creates no edit to commit.
        set
        {
            if (!this.IsTextLocked)
            {
                if (_dtInfo.isEmpty || value != _dtInfo.ResolveDate())
                {
                    _dtInfo.SetAnchorDate(value);
                    _dtInfo.isEmpty = false;
                    _dtInfo.hasPendingEdit = true;
                    UpdateSectionText();
                }
            }
        }
    }

    internal bool IsNullDate
    {
        // While the box has focus (IsSizeRefreshing, set in OnGotFocus) or the drop-down is open,
        // it reports the working copy, which may hold an uncommitted clear; otherwise it reports
        // the committed flag.
        get
        {
            if (!IsSizeRefreshing && !IsDroppedDown)
                return _isNull;
            return _dtInfo.isEmpty;
        }
        set
        {
            UnselectCurrentSection(false);
            _isNull = value;
            UpdateInternal();
        }
    }

    /// <summary>
    /// Unlike SelectedDate, this keeps the time part of dateTime and sets the null flag in the same
    /// step, with one text refresh.
    /// </summary>
    internal void SetDate(DateTime dateTime, bool isNull)
    {
        UnselectCurrentSection(false);
        _isNull = isNull;
        _dateTime = dateTime;
        UpdateInternal();
    }

    /// <summary>
    /// Gets or sets a format string used to display the date.
    /// The standard patterns "d", "D", "m"/"M" and "y"/"Y" map to the patterns of the current culture;
    /// runs of d, M and y become editable day, month and year fields, '/' is the date separator,
    /// and everything else is literal text.
    /// </summary>
    internal string DateFormat
    {
        // While the ribbon item is initializing, only the string is stored; OnBeforeLayout later
        // calls UpdateFormat anyway, so the segments are built before the first layout.
        get { return _format; }
        set
        {
            _format = value;
            if (!RibbonItem.Initializing)
                UpdateFormat();
        }
    }

    internal bool IsEditable
    {
        get
        {
            return _isEditable;
        }
        set
        {
            _isEditable = value;
        }
    }

    internal DateTimeFormatInfo FormatInfo { get { return _dtInfo.DateFormat; } }

    #endregion

    #region Overrides

    internal override System.Windows.Forms.Control GetInputControl()
    {
        return this.EditBox;
    }

    /// <summary>
    /// A fixed label width is kept in logical units, so after a DPI change the device width is
    /// derived again; an auto-width label (-1) needs nothing.
    /// </summary>
    protected override void RescaleConstantsForDpi(int oldDpi, int newDpi)
    {
        base.RescaleConstantsForDpi(oldDpi, newDpi);

        if (this.LabelWidth > -1)
        {
            _lbl.Width = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(this.LabelWidth);
            RefreshIfVisible();
        }
    }

    internal override string GetFallbackText()
    {
        return this.Label;
    }

    internal override Element SelfElement
    {
        get { return _to; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool DropDownIsEmpty
    {
        get { return false; }
    }

    internal override XRibbonDropDownPane CreateDropDownPane()
    {
        return new DatePickerDropDownPane(this);
    }

    internal override ContainerStateData CreateDropDownHost()
    {
        return new RibbonMenuPanel(this);
    }

    #endregion

    #region Layout and Style update

    internal override void OnEnabledChanged(bool isEnabled)
    {
        if (_ti != null)
        {
            if (isEnabled)
            {
                Invalidate();
            }
        }
    }

    /// <summary>
    /// atHome is true unless the check is for the SmallToCG sizing and SupportedSizing is zero. At
    /// home the label is shown, and a tooltip that came from the label is removed. Otherwise the
    /// label text, without accelerator marks, becomes the tooltip, and IsVerticalOverflow records
    /// that so it can be undone later. The method reports that the item fits in every case.
    /// </summary>
    internal override bool CanFitInSize(GroupSizing flagToCheck, XStyleSet sset)
    {
        bool atHome = (flagToCheck & GroupSizing.SmallToCG) == 0 || SupportedSizing != 0;
        _lbl.Visible = atHome && Label.Length > 0;

        if (atHome)
        {
            if (IsVerticalOverflow)
            {
                ToolTip = string.Empty;
                IsVerticalOverflow = false;
            }
        }
        else if (IsVerticalOverflow || ToolTip.Length == 0)
        {
            ToolTip = UiHelpers.RemoveAccelerators(Label);
            IsVerticalOverflow = true;
        }

        Style panelStyle = _to.Style;
        // Example: with _buttonOffset 4 at twice the logical DPI, the panel gets a left margin of
        // 8 device pixels at home and no margin elsewhere; the style is touched and marked dirty
        // only when the left margin differs.
        Thickness newPanelMargins = atHome ? new Thickness(((ISupportDpi)RibbonItem).LogicalToDeviceUnits(_buttonOffset), 0, 0, 0) : Thickness.Empty;
        if (panelStyle != null)
        {
            if (panelStyle.Margins.Left != newPanelMargins.Left)
            {
                panelStyle.Margins = newPanelMargins;
                _to.SetDirty();
            }
        }
        return true;
    }

    /// <summary>
    /// Fills in a dynamic style by its name. The text and box-text cases first pick a theme color,
    /// then raise UpdatingItemStyle so the application can replace it, and take the color back from
    /// the event args. The method returns true for every name it handles and false for any other
    /// name, so that name gets no change here.
    /// </summary>
    protected override bool UpdateStyle(DynamicStyle ds, Element elem)
    {
        UpdatingItemStyleEventArgs barg = new UpdatingItemStyleEventArgs(RibbonItem as RibbonItem);
        barg.IsEnabled = IsEnabled;
        RibbonStyle style = ((XStyleSet)ds.Owner).RibbonStyle;
        StyleColorSet cs = style.ColorSet;
        ISupportDpi dpi = (ISupportDpi)RibbonItem;

        switch (ds.Name)
        {
            #region Normal items in ribbon
            // item's images:
            case "ButtonImage":
            case "ButtonImageFlip":
            case "InnerButtonImage":
            case "InnerButtonImageFlip":
                ds.ForeColor = cs[StyleColor.Text];
                return true;
            case "QatButtonImage":
            case "QatButtonImageFlip":
                if (this.IsInTopOrBelowQat)
                    ds.ForeColor = cs[StyleColor.FormActiveTitleText];
                else
                    ds.ForeColor = cs[IsInQatPopup ? StyleColor.QatPopupText : StyleColor.QatText];
                return true;
            case "OuterButtonImage":
            case "OuterButtonImageFlip":
                ds.ForeColor = cs[StyleColor.StatusBarText];
                return true;
            // item's text
            case "OuterText":
            case "OuterTextWithHotKey":
                if (!this.IsEnabled)
                    barg.ForeColor = cs[StyleColor.StatusBarDisabledText];
                else
                    barg.ForeColor = cs[StyleColor.StatusBarText];

                RibbonItem.RibbonControl.RaiseUpdatingItemStyle(barg);
                ds.ForeColor = barg.ForeColor;
                return true;
            case "NormalText":
                if (!this.IsEnabled)
                    barg.ForeColor = cs[StyleColor.DisabledText];
                else
                    barg.ForeColor = cs[StyleColor.Text];
                RibbonItem.RibbonControl.RaiseUpdatingItemStyle(barg);
                ds.ForeColor = barg.ForeColor;
                return true;
            case "ConfigText":
                if (!this.IsEnabled)
                    barg.ForeColor = cs[StyleColor.ToolBarDisabledText];
                else
                    barg.ForeColor = cs[StyleColor.ToolBarText];
                RibbonItem.RibbonControl.RaiseUpdatingItemStyle(barg);
                ds.ForeColor = barg.ForeColor;
                return true;
            case "QatText":
                if (this.IsInTopOrBelowQat)
                    barg.ForeColor = cs[IsEnabled ? StyleColor.FormActiveTitleText : StyleColor.BoxDisabledText];
                else if (!this.IsEnabled)
                    barg.ForeColor = cs[StyleColor.FormItemDisabledText];
                else
                    barg.ForeColor = cs[StyleColor.FormItemText];
                RibbonItem.RibbonControl.RaiseUpdatingItemStyle(barg);
                ds.ForeColor = barg.ForeColor;
                return true;

            // The border is 1 device pixel by default. The focused look applies when the drop-down
            // is open, or when the box has focus and the item is not in gallery layout or is hot;
            // it is 2 pixels wide when the theme sets BoxBoldBorder. Disabled wins over all other
            // states; a hot panel without focus gets only the hot border color.
            case "ComboPanel":
                ds.Border = (Thickness)dpi.LogicalToDeviceUnits(1);
                if (!this.IsEnabled)
                {
                    ds.BorderBrush = cs.GetBrush(StyleColor.BoxDisabledBorder);
                    ds.BackBrushProvider = cs.CreateProvider(StyleColor.BoxDisabledBackground);
                }
                else if (this.IsDroppedDown || IsSizeRefreshing
                    && (!IsInGalleryLayout || this.IsHot)
                    )
                {
                    ds.Border = (Thickness)dpi.LogicalToDeviceUnits(style.FlagSet[StyleFlag.BoxBoldBorder] ? 2 : 1);
                    ds.BorderBrush = cs.GetBrush(StyleColor.BoxFocusedBorder);
                    ds.BackBrushProvider = cs.CreateProvider(StyleColor.BoxBackground);
                }
                else if (_to.IsHot && !this.IsSizeRefreshing)
                {
                    ds.BorderBrush = cs.GetBrush(StyleColor.BoxHotBorder);
                    ds.BackBrushProvider = cs.CreateProvider(StyleColor.BoxBackground);
                }
                else
                {
                    ds.BorderBrush = cs.GetBrush(StyleColor.BoxBorder);
                    ds.BackBrushProvider = cs.CreateProvider(StyleColor.BoxBackground);
                }
                return true;

            case "BoxText":
                if (!this.IsEnabled)
                {
                    barg.ForeColorEditor = cs[StyleColor.BoxDisabledText];
                    ds.BackBrushProvider = cs.CreateProvider(StyleColor.BoxDisabledBackground);
                }
                else
                {
                    barg.ForeColorEditor = cs[StyleColor.BoxText];
                    ds.BackBrushProvider = cs.CreateProvider(StyleColor.BoxBackground);
                }
                RibbonItem.RibbonControl.RaiseUpdatingItemStyle(barg);
                ds.ForeColor = barg.ForeColorEditor;
                return true;

            // Open or focused-and-hot buttons get a border: with a bold theme, a hot-colored left
            // edge and focus-colored other edges; otherwise a 1-pixel hot left edge only. The
            // background is pressed while open and hot while hovered. A disabled button keeps the
            // style unchanged.
            case "CalendarDropDown":
                if (this.IsEnabled)
                {
                    if (this.IsDroppedDown || DropDownButton.IsHot && IsSizeRefreshing)
                    {
                        if (style.FlagSet[StyleFlag.BoxBoldBorder])
                        {
                            ds.Border = dpi.LogicalToDeviceUnits(0, 1, 1, 1);
                            ds.BorderLeft = cs.GetBrush(StyleColor.BoxHotBorder);
                            ds.BorderTop = cs.GetBrush(StyleColor.BoxFocusedBorder);
                            ds.BorderRight = cs.GetBrush(StyleColor.BoxFocusedBorder);
                            ds.BorderBottom = cs.GetBrush(StyleColor.BoxFocusedBorder);
                        }
                        else
                        {
                            ds.Border = dpi.LogicalToDeviceUnits(1, 0, 0, 0);
                            ds.BorderBrush = cs.GetBrush(StyleColor.BoxHotBorder);
                        }
                    }

                    if (this.IsDroppedDown)
                    {
                        ds.BackBrushProvider = style.BrushSet.CreateProvider(StyleBrush.Pressed);
                    }
                    else if (DropDownButton.IsHot && IsSizeRefreshing)
                    {
                        ds.BackBrushProvider = style.BrushSet.CreateProvider(StyleBrush.Hot);
                    }
                    else if (DropDownButton.IsHot)
                    {
                        ds.Border = dpi.LogicalToDeviceUnits(1, 0, 0, 0);
                        ds.BorderBrush = cs.GetBrush(StyleColor.BoxHotBorder);
                        ds.BackBrushProvider = style.BrushSet.CreateProvider(StyleBrush.Hot);
                    }
                }
                return true;
            // The arrow glyph color follows the first state that applies, in this order: dropped
            // down, disabled, hot, normal.
            case "DropDownArrow":
                ds.BackImage = style.GlyphSet.GetColored(StyleGlyph.CalendarDropDown,
                    cs[IsDroppedDown ? StyleColor.ComboPressed : (!IsEnabled ? StyleColor.ComboDisabled : DropDownButton.IsHot ? StyleColor.ComboHot : StyleColor.ComboNormal)],
                    false);
                return true;
            #endregion
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Common styles are applied first, then the layout branch for the item's placement. The
    /// branches are tested in the order written and the first match returns. The QAT branch hides
    /// the image and label and shows the label through the tooltip instead.
    /// </summary>
    internal override void ApplyStyle2(XStyleSet sset)
    {
        var style = sset.RibbonStyle;
        var ts = sset[XComboEditStyles.BoxText];

        // Left alignment keeps the box text style's own alignment; Center maps to Center and Right
        // maps to Far.
        if (_ha == HorizontalAlignment.Center)
        {
            ts = ts.Clone();
            ts.HorizontalAlignment = C1.Framework.Alignment.Center;
        }
        else if (_ha == HorizontalAlignment.Right)
        {
            ts = ts.Clone();
            ts.HorizontalAlignment = C1.Framework.Alignment.Far;
        }

        _ti.Style = ts;
        _ar.Style = sset[XCommonStyles.DropDownArrow];
        _ar.Size = _ar.Style.Inflate(style.GlyphSet.GetSize(StyleGlyph.CalendarDropDown));

        _th.Style = sset[XComboEditStyles.ComboTextPanel];
        DropDownButton.Width = -1;
        DropDownButton.Style = sset[XComboEditStyles.CalendarDropDown];
        AutoWidth = true;

        ISupportDpi dpi = (ISupportDpi)RibbonItem;

        // collapsed into a popup group
        if (IsCollapsedToPopup && !IsRefreshSuppressed)
        {
            if (IsInGalleryLayout)
                RemoveImagePanel();
            this.Width = 0;
            return;
        }

        // inside the application panel
        if (IsInsideApplicationPanel)
        {
            if (!IsInGalleryLayout)
                CreateImagePanel();
            UpdateImages(style, StyleImagePalette.RibbonItem);
            int imageSize = dpi.LogicalToDeviceUnits(16);
            this.Height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.SmallItemHeight]);
            _to.Height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.SmallItemHeight]);
            _lbl.Style = sset[XCommonStyles.NormalText];
            _lbl.Height = _lbl.Style.InflateHeight(sset.TextHeight);
            this.Style = sset[XComboEditStyles.MorePaneComboBox];
            // The item height grows by the more-pane style's padding and margins. For example, a
            // 22-pixel small item height with 2 pixels of padding and 2 of margin gives an item 26
            // pixels tall, while the combo panel stays 22.
            this.Height += this.Style.Padding.Height + this.Style.Margins.Height;
            ImagePanel.Visible = true;
            ImagePanel.Style = sset[XMenuStyles.MenuImageCell];
            ImagePanel.Size = ImagePanel.Style.Inflate(imageSize, imageSize);
            ImageElement.Style = sset[IsHotGroup ? XCommonStyles.ButtonImageFlip : XCommonStyles.ButtonImage];
            _to.Style = sset[XComboEditStyles.ComboPanel].Clone();
            CanFitInSize(GroupSizingMode, sset);
            OnLayoutInvalidated();
            return;
        }

        // ribbon group in simplified layout
        if (IsInGroup && IsCollapsedToPopup)
        {
            if (IsInGalleryLayout)
                RemoveImagePanel();
            UpdateImages(style, StyleImagePalette.RibbonItem);
            // The item is as tall as a simplified-layout row, while the combo panel is the medium
            // height minus twice the simplified edit padding; with 30 and 3 that is 24 pixels.
            this.Height = sset.SimplifiedItemHeight;
            _to.Height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.MediumItemHeight]);
            if (IsCollapsedToPopup)
                _to.Height -= 2 * dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.SimplifiedEditPadding]);
            _lbl.Style = sset[XCommonStyles.NormalText];
            _lbl.Height = _lbl.Style.InflateHeight(sset.TextHeight);
            this.Style = sset[XComboEditStyles.ComboEdit];
            ImageElement.Style = sset[IsHotGroup ? XCommonStyles.ButtonImageFlip : XCommonStyles.ButtonImage];
            _to.Style = sset[XComboEditStyles.ComboPanel].Clone();
            CanFitInSize(GroupSizingMode, sset);
            ApplySimplifiedLayout();
            return;
        }

        // ribbon group
        if (IsInGroup)
        {
            if (IsInGalleryLayout)
                RemoveImagePanel();
            UpdateImages(style, StyleImagePalette.RibbonItem);
            this.Height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.SmallItemHeight]);
            _to.Height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.SmallItemHeight]);
            _lbl.Style = sset[XCommonStyles.NormalText];
            _lbl.Height = _lbl.Style.InflateHeight(sset.TextHeight);
            this.Style = sset[XComboEditStyles.ComboEdit];
            ImageElement.Style = sset[IsHotGroup ? XCommonStyles.ButtonImageFlip : XCommonStyles.ButtonImage];
            _to.Style = sset[XComboEditStyles.ComboPanel].Clone();
            CanFitInSize(GroupSizingMode, sset);
            OnLayoutInvalidated();
            return;
        }

        // top or bottom tool bar
        if (IsInTopOrBottomToolBar)
        {
            if (IsInGalleryLayout)
                RemoveImagePanel();
            UpdateImages(style, StyleImagePalette.FormItem);
            this.Height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.QatItemHeight]);
            _lbl.Style = sset[XQatStyles.QatText];
            _lbl.Height = _lbl.Style.InflateHeight(sset.TextHeight);
            this.Style = sset[XComboEditStyles.ComboEdit];
            ImageElement.Style = sset[IsHotGroup ? XQatStyles.QatButtonImageFlip : XQatStyles.QatButtonImage];
            _to.Height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.QatItemHeight]);
            _to.Style = sset[XComboEditStyles.ComboPanel];
            OnLayoutInvalidated();
            return;
        }

        // tool bar or configuration tool bar
        if (IsInToolBarOrConfig)
        {
            if (IsInGalleryLayout)
                RemoveImagePanel();
            // In a collapsed toolbar the height is the medium item height minus twice the
            // simplified edit padding; otherwise it is the small item height. The configuration
            // toolbar uses form-item images and ConfigText for the label.
            int height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.SmallItemHeight]);
            if (IsInConfigToolBar)
            {
                UpdateImages(style, StyleImagePalette.FormItem);
                _lbl.Style = sset[XCommonStyles.ConfigText];
            }
            else
            {
                UpdateImages(style, StyleImagePalette.RibbonItem);
                _lbl.Style = sset[XCommonStyles.NormalText];
                if (IsCollapsedToPopup)
                    height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.MediumItemHeight]) - 2 * dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.SimplifiedEditPadding]);
            }
            this.Height = height;
            _lbl.Height = _lbl.Style.InflateHeight(sset.TextHeight);
            this.Style = sset[XComboEditStyles.ComboEdit];
            ImageElement.Style = sset[IsHotGroup ? XCommonStyles.ButtonImageFlip : XCommonStyles.ButtonImage];
            _to.Height = height;
            _to.Style = sset[XComboEditStyles.ComboPanel];
            OnLayoutInvalidated();
            return;
        }

        // status bar
        if (IsFollowedByStatusBar)
        {
            if (IsInGalleryLayout)
                RemoveImagePanel();
            UpdateImages(style, StyleImagePalette.StatusBar);
            this.Height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.StatusBarHeight]);
            // The label uses the hot-key variant of the outer text style only when the hosting
            // control is a C1StatusBar with ShowHotKeys on.
            C1StatusBar statusBar = RibbonItem.RibbonControl as C1StatusBar;
            if (statusBar != null && statusBar.ShowHotKeys)
                _lbl.Style = sset[XCommonStyles.OuterTextWithHotKey];
            else
                _lbl.Style = sset[XCommonStyles.OuterText];
            _lbl.Height = _lbl.Style.InflateHeight(sset.TextHeight);
            this.Style = sset[XComboEditStyles.ComboEdit];
            ImageElement.Style = sset[IsHotGroup ? XCommonStyles.OuterButtonImageFlip : XCommonStyles.OuterButtonImage];
            _to.Height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.StatusBarHeight]);
            _to.Style = sset[XComboEditStyles.ComboPanel];
            OnLayoutInvalidated();
            return;
        }

        // quick access tool bar
        if (IsHostedInQAT)
        {
            if (IsInGalleryLayout)
                RemoveImagePanel();
            UpdateImages(style, StyleImagePalette.FormItem);
            this.Height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.QatItemHeight]);
            this.Style = sset[XComboEditStyles.ComboEdit];
            _to.Height = dpi.LogicalToDeviceUnits(style.ConstSet[StyleConst.QatItemHeight]);
            _to.Style = sset[XComboEditStyles.ComboPanel];
            ImageElement.Visible = false;
            _lbl.Visible = false;
            if (IsVerticalOverflow || ToolTip.Length == 0)
            {
                ToolTip = UiHelpers.RemoveAccelerators(Label);
                IsVerticalOverflow = true;
            }
        }
    }
    #endregion

    #region Geometry support

    /// <summary>
    /// A hidden label reports an empty rectangle, so callers see no label area.
    /// </summary>
    public override Rectangle GetLabelRect(XView v)
    {
        if (!_lbl.Visible)
            return Rectangle.Empty;

        return v.GetBounds(_lbl);
    }

    public override Rectangle GetTextRect(XView v)
    {
        return v.GetBounds(_ti);
    }

    public override Element GetDropDownSpot()
    {
        return _ar;
    }

    #endregion

    #region Popup/PopDown

    /// <summary>
    /// After a drag-and-drop ends on an enabled item, focus returns to the edit box and the whole
    /// text is selected. IsHorizontalOverflow is cleared so the focus handling does not treat this
    /// as a mouse click.
    /// </summary>
    internal override void OnDragDropEnded()
    {
        if (IsEnabled)
        {
            if (!EditBox.Focused)
                EditBox.Focus();
            IsHorizontalOverflow = false;
            EditBox.SelectAll();
        }
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Calls UpdateHotState only when the hot state flips. Example: the Hot bit is set in the flags
    /// passed in and IsHot is now false, so false ^ true is true; when both agree the XOR is false
    /// and nothing happens.
    /// </summary>
    protected override void OnStateChanged(ElementFlags oldFromNewFlags)
    {
        base.OnStateChanged(oldFromNewFlags);
        if (IsHot ^ (((int)oldFromNewFlags & (int)ElementFlags.Hot) == (int)ElementFlags.Hot))
            UpdateHotState();
    }

    /// <summary>
    /// While the text can be edited, the arrows, Delete, Home and End count as input keys, so they
    /// arrive at OnKeyDown for segment navigation. Return and Escape count as input keys only while
    /// the box has focus and an edit is pending, so they can commit or revert it.
    /// </summary>
    public override bool IsInputKey(Keys keyData)
    {
        if (!IsTextLocked)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Delete:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
        }
        if (IsSizeRefreshing && _dtInfo.hasPendingEdit)
        {
            // process Return (Enter) and Escape
            if (keyData == Keys.Return || keyData == Keys.Escape)
                return true;
        }
        return base.IsInputKey(keyData);
    }

    /// <summary>
    /// The active segment's typed input is committed and the calendar is refreshed from the working
    /// date before the base deactivation runs.
    /// </summary>
    internal override void OnDeactivate()
    {
        UnselectCurrentSection(true);
        CalendarPane.Calendar.UpdateCalendar(true);
        base.OnDeactivate();
    }

    internal override void OnEnterElement()
    {
        base.OnEnterElement();
        CalendarPane.Calendar.Focus();
        OnEnabledChanged(true);
    }

    internal override void OnLeaveElement()
    {
        base.OnLeaveElement();
        _ti.ResetControl();
        OnEnabledChanged(true);
    }

    /// <summary>
    /// IsImageScaled is set around UpdateFormat so that UpdateSectionText does not push the rebuilt
    /// text to the owner or refresh the drop-down during layout; the previous value is restored
    /// afterwards.
    /// </summary>
    internal override void OnBeforeLayout()
    {
        bool oldDFBS = IsImageScaled;
        IsImageScaled = true;
        this.UpdateFormat();
        IsImageScaled = oldDFBS;
    }

    internal override void OnRibbonLoaded()
    {
        base.OnRibbonLoaded();
        // adjust the label width to the current DPI
        if (this.LabelWidth > -1)
            _lbl.Width = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(_labelWidth);
    }

    /// <summary>
    /// Used when the drop-down commits: it closes, commits the segment, raises Clicked, applies the
    /// pending edit and moves focus out of the box. RevertAndClose is the Escape counterpart and
    /// raises Clicked last.
    /// </summary>
    internal void CommitAndClose()
    {
        IsDroppedDown = false;
        UnselectCurrentSection(true);
        RaiseClicked();
        if (_dtInfo.hasPendingEdit)
            ApplyEditedValue();
        MoveFocusFromTextBox(EditBox);
    }

    internal void RevertAndClose()
    {
        IsDroppedDown = false;
        UnselectCurrentSection(false);
        if (_dtInfo.hasPendingEdit)
            RestoreValue();
        MoveFocusFromTextBox(EditBox);
        RaiseClicked();
    }

    /// <summary>
    /// Returns true only when there was a pending edit to apply; the active segment is committed in
    /// every case.
    /// </summary>
    internal bool TryCommitEdit()
    {
        bool result = false;
        UnselectCurrentSection(true);
        if (_dtInfo.hasPendingEdit)
        {
            ApplyEditedValue();
            result = true;
        }
        return result;
    }

    private RowPanel ImagePanel
    {
        get { return _imagePanel; }
        set { _imagePanel = value; }
    }

    /// <summary>
    /// Replaces the children so that ImageElement sits inside a RowPanel cell, keeping the image,
    /// label, panel order. Setting IsInGalleryLayout lets the other ApplyStyle2 branches know to
    /// call RemoveImagePanel.
    /// </summary>
    private void CreateImagePanel()
    {
        ImagePanel = new RowPanel();
        Children.Clear();
        Children.Add(ImagePanel);
        Children.Add(_lbl);
        Children.Add(_to);
        ImagePanel.Children.Add(ImageElement);
        IsInGalleryLayout = true;
    }

    /// <summary>
    /// Undoes CreateImagePanel: the image is moved out of the cell and the flat image, label, panel
    /// order is restored.
    /// </summary>
    private void RemoveImagePanel()
    {
        if (ImagePanel != null)
            ImagePanel.Children.Clear();
        ImagePanel = null;
        Children.Clear();
        Children.Add(ImageElement);
        Children.Add(_lbl);
        Children.Add(_to);
        IsInGalleryLayout = false;
    }

    private DatePickerDropDownPane CalendarPane
    {
        get { return (DatePickerDropDownPane)DropDownPane; }
    }

    private RibbonDatePicker DatePicker
    {
        get { return (RibbonDatePicker)RibbonItem; }
    }

    /// <summary>
    /// Fills an empty, editable working date with today and marks it pending. The true result tells
    /// the arrow handlers not to also step the segment. Example: pressing Up in an empty box shows
    /// today, not tomorrow.
    /// </summary>
    private bool ResetToToday()
    {
        bool result = false;
        if (_dtInfo.isEmpty && !this.IsTextLocked)
        {
            _dtInfo.SetAnchorDate(DateTime.Now);
            _dtInfo.isEmpty = false;
            _dtInfo.hasPendingEdit = true;
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Copies the committed value into the working copy, which clears isEmpty/hasPendingEdit as
    /// SetDate sets them, then redraws the text.
    /// </summary>
    private void UpdateInternal()
    {
        _dtInfo.SetDate(_dateTime, _isNull);
        UpdateSectionText();
    }

    /// <summary>
    /// Builds the display text from all segments, or an empty string when the working date is
    /// empty. The box text is written, and the owner notified, only when the text actually differs.
    /// The active segment's range is then re-selected, or the caret is placed at 0.
    /// </summary>
    private void UpdateSectionText()
    {
        string text;
        if (_dtInfo.isEmpty)
        {
            this.UnselectCurrentSection(false);
            text = string.Empty;
        }
        else
        {
            StringBuilder text0 = new StringBuilder();
            for (int i = 0; i < _sections.Count; i++)
                _sections[i].AppendTo(text0);
            text = text0.ToString();
        }
        if (Text != text)
        {
            // OnTextChanged does nothing while IsStyleRefreshing is set, so raising it here stops
            // this programmatic text change from being parsed back as user input; the previous
            // value is restored afterwards.
            bool itc = IsStyleRefreshing;
            IsStyleRefreshing = true;
            _ti.TextBox.Text = text;
            IsStyleRefreshing = itc;
            // Skipped during layout (see OnBeforeLayout); otherwise the owner picks up the new
            // text and an open calendar follows the working date.
            if (!IsImageScaled)
            {
                DatePicker.ValueToControl(this);
                RefreshDropDown();
            }
        }
        if (_section != null)
        {
            _ti.TextBox.Select(_section.start, _section.length);
        }
        else
            _ti.TextBox.Select(0, 0);
    }

    /// <summary>
    /// Returns true only when a segment was actually stepped. If the date was empty, ResetToToday
    /// fills it and that counts as the whole step. With no active segment, the first editable one
    /// is selected first. The text is redrawn in every unlocked case.
    /// </summary>
    private bool IncrementSection()
    {
        bool result = false;
        if (!IsTextLocked)
        {
            bool reset = ResetToToday();
            if (_section == null)
                SelectFirstSection();
            if (!reset && _section != null)
            {
                _section.IncrementValue();
                result = true;
            }
            UpdateSectionText();
        }
        return result;
    }

    private bool DecrementSection()
    {
        bool result = false;
        if (!IsTextLocked)
        {
            bool reset = ResetToToday();
            if (_section == null)
                SelectFirstSection();
            if (!reset && _section != null)
            {
                _section.DecrementValue();
                result = true;
            }
            UpdateSectionText();
        }
        return result;
    }

    /// <summary>
    /// With apply true, Deactivate commits the segment's typed input into the working date; with
    /// false, the input is discarded. Both clear the active reference.
    /// </summary>
    private void UnselectCurrentSection(bool apply)
    {
        if (_section != null)
        {
            _section.Deactivate(apply);
            _section = null;
        }
    }

    /// <summary>
    /// Only segments marked IsActive can be edited: day numbers, months and years. Literals,
    /// separators and day names are skipped. If none exists, the selection ends up cleared.
    /// </summary>
    private void SelectFirstSection()
    {
        for (int i = 0; i < _sections.Count; i++)
        {
            _section = _sections[i];
            if (_section.IsActive)
            {
                _activeSectionIndex = i;
                _section.Activate();
                return;
            }
        }
        _activeSectionIndex = -1;
        _section = null;
    }

    private void SelectLastSection()
    {
        for (int i = _sections.Count - 1; i >= 0; i--)
        {
            _section = _sections[i];
            if (_section.IsActive)
            {
                _activeSectionIndex = i;
                _section.Activate();
                return;
            }
        }
        _activeSectionIndex = -1;
        _section = null;
    }

    /// <summary>
    /// Moves to the next editable segment, committing the current one first. Past the last one it
    /// wraps to the first when wrap is true, or else stays on the last. Example with M / d / y at
    /// indices 0 to 4: from 4, Right wraps to 0, while a completed year entry (wrap false) stays on
    /// 4.
    /// </summary>
    private void SelectNextSection(bool wrap)
    {
        if (_section == null)
        {
            SelectFirstSection();
            return;
        }
        for (int i = _activeSectionIndex + 1; i < _sections.Count; i++)
        {
            if (_sections[i].IsActive)
            {
                UnselectCurrentSection(true);
                _section = _sections[i];
                _activeSectionIndex = i;
                _section.Activate();
                return;
            }
        }
        UnselectCurrentSection(true);
        if (wrap)
            SelectFirstSection();
        else
            SelectLastSection();
    }

    /// <summary>
    /// Mirror of SelectNextSection: with no selection it starts from the last editable segment, and
    /// with wrap false it stops at the first.
    /// </summary>
    private void SelectPreviousSection(bool wrap)
    {
        if (_section == null)
        {
            SelectLastSection();
            return;
        }
        for (int i = _activeSectionIndex - 1; i >= 0; i--)
        {
            if (_sections[i].IsActive)
            {
                UnselectCurrentSection(true);
                _section = _sections[i];
                _activeSectionIndex = i;
                _section.Activate();
                return;
            }
        }
        UnselectCurrentSection(true);
        if (wrap)
            SelectLastSection();
        else
            SelectFirstSection();
    }

    /// <summary>
    /// Maps a caret offset to a segment by accumulating lengths, which matches the order in which
    /// UpdateSectionText laid them out. Example with lengths 2,1,2,1,4 and caret 3: the totals are
    /// 2 (too small), 3 (a separator, not editable) and 5, so the day segment is selected. A click
    /// inside the current segment keeps its typed input.
    /// </summary>
    private void SelectSectionAt(int index)
    {
        int lastIndex = 0;
        for (int i = 0; i < _sections.Count; i++)
        {
            DateSegment section = _sections[i];
            lastIndex += section.length;
            if (index <= lastIndex && section.IsActive)
            {
                if (section == _section)
                    break;
                UnselectCurrentSection(true);
                _section = section;
                _activeSectionIndex = i;
                _section.Activate();
                break;
            }
        }
        UpdateSectionText();
    }

    /// <summary>
    /// Only an open drop-down needs refreshing: its calendar is updated from the working date and
    /// its host content is refreshed.
    /// </summary>
    private void RefreshDropDown()
    {
        if (IsDroppedDown)
        {
            CalendarPane.Calendar.UpdateCalendar(true);
            DropDownHost.UpdateContent();
        }
    }

    /// <summary>
    /// Takes the edited date over as the value of the item.
    /// </summary>
    private void ApplyEditedValue()
    {
        // ResolveDate gives the minimum supported date for an empty working date, so clearing
        // stores that together with _isNull true. A change counts when the null state differs, or
        // when both are non-null and the dates differ.
        bool isEmpty = _dtInfo.isEmpty;
        DateTime date = _dtInfo.ResolveDate();
        bool changed = false;
        if (_isNull != isEmpty || !isEmpty && _dateTime != date)
        {
            _isNull = isEmpty;
            _dateTime = date;
            changed = true;
        }
        // The pending flag is cleared before the redraw and the notifications, so the owner is not
        // told twice and a later focus loss finds nothing left to apply.
        _dtInfo.hasPendingEdit = false;
        UpdateSectionText();
        if (changed)
        {
            DatePicker.UpdateValue(_isNull, _dateTime);
            DatePicker.RaiseValueChanged();
        }
    }

    /// <summary>
    /// Drops the edited date and shows the value of the item again.
    /// </summary>
    private void RestoreValue()
    {
        // Reloading the committed value also clears hasPendingEdit through DateState.SetDate; then
        // the owner is told the edit was canceled.
        UpdateInternal();
        DatePicker.OnEditCanceled();
    }

    /// <summary>
    /// Fill sections list according to date format.
    /// </summary>
    private void UpdateFormat()
    {
        // The culture's date format is copied again on every call, so a change of CurrentCulture
        // appears on the next layout. The two flags are recomputed while the month segment is
        // parsed.
        _dtInfo.UseCulture(CultureInfo.CurrentCulture);
        DatePicker.UpdateFormat();
        string format = _format;
        _dtInfo.hasDayNumber = false;
        _dtInfo.hasYearField = false;
        if (format.Length == 0 || format == "d")
            format = _dtInfo.DateFormat.ShortDatePattern;
        else if (format == "D")
            format = _dtInfo.DateFormat.LongDatePattern;
        else if (format == "m" || format == "M")
            format = _dtInfo.DateFormat.MonthDayPattern;
        else if (format == "y" || format == "Y")
            format = _dtInfo.DateFormat.YearMonthPattern;

        // Example: "dd/MM/yyyy" becomes a padded day number, a separator, a padded numeric month,
        // a separator and a four-digit year, with count set to the number of characters each one
        // consumed.
        StringBuilder separator = new StringBuilder(30);
        _sections.Clear();
        DateSegment section;
        int formatLength = format.Length;
        while (formatLength > 0)
        {
            // A leading '%' before a field letter is removed so the letter starts its own segment;
            // a '%' before anything else falls through to the literal case and stays in the text.
            if (format[0] == '%' && formatLength > 1)
            {
                // ignore a '%' in front of a field character.
                char f = format[1];
                if (f == 'd' || f == 'D' || f == 'm' || f == 'M' || f == 'y' || f == 'Y')
                {
                    format = format.Remove(0, 1);
                    formatLength -= 1;
                }
            }
            int count = 1;
            switch (format[0])
            {
                // "d" and "dd" give an editable day number, padded for "dd"; "ddd" gives an
                // abbreviated day name and longer runs a full day name, with the whole run
                // consumed.
                case 'd':
                    while (count < formatLength && format[count] == 'd')
                        count += 1;
                    if (count < 3)
                        section = new DayNumberSegment(count == 2);
                    else
                        section = new DayNameSegment(count == 3);
                    break;
                // At most four M's are consumed per segment: one or two give a numeric month
                // (padded for two), "MMM" an abbreviated name and "MMMM" a full name.
                case 'M':
                    while (count < formatLength && (count < 4 && format[count] == 'M'))
                        count += 1;
                    if (count < 3)
                        section = new MonthSegment(true, count > 1, false);
                    else
                        section = new MonthSegment(false, false, count == 3);
                    // These flags are set only for day-number and year segments that come before
                    // the month in the format. DayNumberSegment and MonthSegment use them to
                    // decide which months and years a typed day may move into.
                    foreach (DateSegment s in _sections)
                    {
                        if (s is DayNumberSegment)
                            _dtInfo.hasDayNumber = true;
                        if (s is YearSegment)
                            _dtInfo.hasYearField = true;
                    }
                    break;
                case 'y':
                    // At most four y's are consumed, so one or two give a two-digit year (padded
                    // for two) and four give a four-digit year.
                    while (count < formatLength && (count < 4 && format[count] == 'y'))
                        count++;
                    if (count == 3) // process undocumented 3-digit year format
                        count = 2;
                    if (count < 4)
                        section = new YearSegment(false, count > 1);
                    else
                        section = new YearSegment(true, false);
                    break;
                case '/':
                    section = new DateSeparatorSegment();
                    break;
                // Collects literal text up to the next field letter, '/' or '%'. A backslash takes
                // the next character as it is. Quoted runs are copied without their quotes, and an
                // unclosed quote runs to the end. Example: in "d 'de' MMMM", the text after d
                // becomes the literal " de ".
                default: // literal separator between other sections
                    separator.Length = 0;
                    count = 0;
                    while (count < formatLength)
                    {
                        char q = format[count];
                        if (count > 0 && (q == 'd' || q == 'M' || q == 'y' || q == '/' || q == '%'))
                            break;
                        count++;
                        if (q == '\\' && count < formatLength) // escape character
                        {
                            separator.Append(format[count]);
                            count++;
                        }
                        else if (q == '"') // quote
                        {
                            while (count < formatLength && format[count] != '"')
                                separator.Append(format[count++]);
                            if (count < formatLength)
                                count++;
                        }
                        else if (q == '\'') // another quote
                        {
                            while (count < formatLength && format[count] != '\'')
                                separator.Append(format[count++]);
                            if (count < formatLength)
                                count++;
                        }
                        else
                            separator.Append(q);
                    }
                    section = new LiteralSegment(separator.ToString());
                    break;
            }
            // Each segment reads and writes the shared working date, so the reference is set
            // before the first AppendTo.
            section.dateState = _dtInfo;
            _sections.Add(section);
            format = format.Remove(0, count);
            formatLength -= count;
        }
        // Old indexes point into the discarded list, so the selection is cleared before the text
        // is rebuilt.
        _activeSectionIndex = -1;
        _section = null;
        UpdateSectionText();
    }

    /// <summary>
    /// Handles text that reaches the box by other means, such as typed characters the key handlers
    /// left alone or a paste. Without focus, an empty box sets the owner's value to null and parsed
    /// text sets its value directly. With focus, the working copy is updated and marked pending.
    /// Text that does not parse is replaced by the segment text again.
    /// </summary>
    private void OnTextChanged(object sender, EventArgs e)
    {
        if (!IsStyleRefreshing)
        {
            DateTime dt;
            string txt = EditBox.Text;
            if (txt.Length == 0)
            {
                if (!IsSizeRefreshing)
                {
                    DatePicker.ValueIsNull = true;
                    return;
                }
                UnselectCurrentSection(false);
                _dtInfo.isEmpty = true;
                _dtInfo.hasPendingEdit = true;
                if (!IsImageScaled)
                {
                    DatePicker.ValueToControl(this);
                    RefreshDropDown();
                    return;
                }
            }
            else if (DateTime.TryParse(txt, FormatInfo, DateTimeStyles.NoCurrentDateDefault, out dt))
            {
                if (!IsSizeRefreshing)
                {
                    DatePicker.Value = dt;
                    return;
                }
                UnselectCurrentSection(false);
                _dtInfo.SetDate(dt, false);
                _dtInfo.hasPendingEdit = true;
                if (!IsImageScaled)
                {
                    DatePicker.ValueToControl(this);
                    RefreshDropDown();
                }
                EditBox.SelectAll();
            }
            else
                UpdateSectionText();
        }
    }

    /// <summary>
    /// The owner sees the key first and any key it handles is left alone. Return commits and leaves
    /// the box, and Escape reverts and leaves; both are marked handled.
    /// </summary>
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        DatePicker.DoKeyDown(e);
        if (!e.Handled)
        {
            Keys k = e.KeyData;
            switch (k)
            {
                case Keys.Return:
                    UnselectCurrentSection(true);
                    RaiseClicked();
                    if (_dtInfo.hasPendingEdit)
                        ApplyEditedValue();
                    MoveFocusFromTextBox(EditBox);
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    UnselectCurrentSection(false);
                    if (_dtInfo.hasPendingEdit)
                        RestoreValue();
                    MoveFocusFromTextBox(EditBox);
                    RaiseClicked();
                    e.Handled = true;
                    break;
                case Keys.Up:
                    IncrementSection();
                    e.Handled = true;
                    break;
                case Keys.Down:
                    DecrementSection();
                    e.Handled = true;
                    break;
                // Left and Right move between editable segments with wrap-around, committing the
                // segment being left. On locked text they fall through unhandled.
                case Keys.Left:
                    if (IsTextLocked)
                        break;
                    SelectPreviousSection(true);
                    UpdateSectionText();
                    e.Handled = true;
                    break;
                case Keys.Right:
                    if (IsTextLocked)
                        break;
                    SelectNextSection(true);
                    UpdateSectionText();
                    e.Handled = true;
                    break;
                // Home and End commit the current segment, fill an empty date with today, and jump
                // to the first or last editable segment.
                case Keys.Home:
                    if (IsTextLocked)
                        break;
                    UnselectCurrentSection(true);
                    ResetToToday();
                    SelectFirstSection();
                    UpdateSectionText();
                    e.Handled = true;
                    break;
                case Keys.End:
                    if (IsTextLocked)
                        break;
                    UnselectCurrentSection(true);
                    ResetToToday();
                    SelectLastSection();
                    UpdateSectionText();
                    e.Handled = true;
                    break;
                // Delete clears the date only when the entire non-empty text is selected from
                // offset 0. Every other Delete is still marked handled, so the text box never
                // deletes part of a segment.
                case Keys.Delete:
                    if (!IsTextLocked && EditBox.SelectionStart == 0)
                    {
                        int textLength = EditBox.Text.Length;
                        if (textLength > 0
                            && EditBox.SelectionLength == textLength)
                        {
                            UnselectCurrentSection(false);
                            _dtInfo.isEmpty = true;
                            _dtInfo.hasPendingEdit = true;
                            UpdateSectionText();
                        }
                    }
                    e.Handled = true;
                    break;
                // Ctrl+A commits the segment and selects all text, so a later Delete can clear the
                // date.
                case Keys.Control | Keys.A:
                    UnselectCurrentSection(true);
                    EditBox.SelectAll();
                    e.Handled = true;
                    break;
                case Keys.F4:
                case Keys.Alt | Keys.Down:
                    DropDownButton.PerformClick();
                    e.Handled = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Ctrl+A, Enter and Escape characters are swallowed here because OnKeyDown already handled
    /// those keys. Ctrl+C is left alone so copying still works. On an empty date, control
    /// characters such as backspace do nothing.
    /// </summary>
    private void OnKeyPress(object sender, KeyPressEventArgs e)
    {
        DatePicker.DoKeyPress(e);
        if (!e.Handled)
        {
            const char ctrlA = (char)1, ctrlC = (char)3;
            switch (e.KeyChar)
            {
                case ctrlA:
                case (char)13: // Enter
                case (char)27: // Escape
                    e.Handled = true;
                    break;
                default:
                    if ((e.KeyChar != ctrlC) && !IsTextLocked)
                    {
                        if (!_dtInfo.isEmpty || !char.IsControl(e.KeyChar))
                        {
                            ResetToToday();
                            if (_section == null)
                                SelectFirstSection();
                            DateSegment section = _section;
                            if (section != null)
                            {
                                // The segment's result decides what happens next: Manual keeps
                                // editing the same segment, Disabled means the field is complete
                                // and focus moves to the next segment without wrapping, and Auto
                                // means the segment did not use the key.
                                ScrollMode status = section.HandleKeyPress(e);
                                if (status == ScrollMode.Manual)
                                {
                                    _dtInfo.hasPendingEdit = true;
                                    e.Handled = true;
                                }
                                else if (status == ScrollMode.Disabled)
                                {
                                    _dtInfo.hasPendingEdit = true;
                                    SelectNextSection(false);
                                    e.Handled = true;
                                }
                                else if (char.IsControl(e.KeyChar))
                                {
                                    if (e.KeyChar == '\b')
                                        e.Handled = true;
                                    return;
                                }
                                else if (_activeSectionIndex + 1 < _sections.Count && _sections[_activeSectionIndex + 1].MatchesChar(e.KeyChar))
                                {
                                    SelectNextSection(false);
                                    e.Handled = true;
                                }
                            }
                            UpdateSectionText();
                        }
                    }
                    break;
            }
        }
    }

    private void OnKeyUp(object sender, KeyEventArgs e)
    {
        DatePicker.DoKeyUp(e);
    }

    /// <summary>
    /// Returns early while focus is being handled already, while the drop-down closes, before the
    /// box has a parent, or while the drop-down host is notifying. IsSizeRefreshing is set here and
    /// serves as the "box has focus" flag used by IsNullDate, IsInputKey and OnTextChanged.
    /// </summary>
    private void OnGotFocus(object sender, EventArgs e)
    {
        if (IsDrawingSuppressed || IsClosingDropDown || EditBox.Parent == null)
        {
            return;
        }
        if (DropDownHost != null && DropDownHost.IsNotifying)
        {
            return;
        }

        IsDrawingSuppressed = true;
        IsSizeRefreshing = true;
        OnEnabledChanged(true);
        DatePicker.RaiseGotFocus();

        // Keyboard focus selects all text. Focus from a left click sets IsHorizontalOverflow, so
        // OnMouseDown skips segment picking and OnMouseUp selects all instead. Programmatic focus
        // or an open drop-down selects nothing.
        if (IsFocusingProgrammatically || IsDroppedDown)
            IsHorizontalOverflow = false;
        else if (!UiHelpers.IsLeftButtonOver(EditBox))
            EditBox.SelectAll();
        else
            IsHorizontalOverflow = true;

        IsDrawingSuppressed = false;
    }

    private void OnLostFocus(object sender, EventArgs e)
    {
        if (IsDrawingSuppressed)
        {
            return;
        }
        // Focus that moves into the drop-down while it closes or notifies only clears the focus
        // flag; the pending edit is kept for the drop-down to commit or revert.
        if (IsClosingDropDown || DropDownHost != null && DropDownHost.IsNotifying)
        {
            if (IsSizeRefreshing)
            {
                IsSizeRefreshing = false;
                OnEnabledChanged(false);
                DatePicker.RaiseLostFocus();
            }
            return;
        }

        // A real focus loss commits the active segment and any pending edit, then collapses the
        // selection before raising LostFocus.
        UnselectCurrentSection(true);
        if (_dtInfo.hasPendingEdit)
            ApplyEditedValue();
        EditBox.Select(0, 0);
        if (IsSizeRefreshing)
        {
            IsSizeRefreshing = false;
            OnEnabledChanged(true);
            DatePicker.RaiseLostFocus();
        }
    }

    /// <summary>
    /// A double-click commits the segment, fills an empty date with today and selects all. A single
    /// click selects the segment under EditBox.SelectionStart, unless the click that gave focus is
    /// still being handled (IsHorizontalOverflow).
    /// </summary>
    private void OnMouseDown(object sender, MouseEventArgs e)
    {
        _mouseSelectAll = false;
        if (e.Button == MouseButtons.Left)
        {
            _mouseCaptured = true;
            if (!IsHorizontalOverflow)
            {
                if (e.Clicks > 1)
                {
                    UnselectCurrentSection(true);
                    if (ResetToToday())
                        UpdateSectionText();
                    EditBox.SelectAll();
                    _mouseSelectAll = true;
                    return;
                }
                if (!_dtInfo.isEmpty)
                    SelectSectionAt(EditBox.SelectionStart);
            }
        }
    }

    /// <summary>
    /// A release paired with a press in this box either selects everything (focusing click or
    /// double-click) or re-selects the active segment's range. IsHorizontalOverflow is reset after
    /// every release.
    /// </summary>
    private void OnMouseUp(object sender, MouseEventArgs e)
    {
        if (_mouseCaptured && e.Button == MouseButtons.Left)
        {
            _mouseCaptured = false;
            if (IsHorizontalOverflow || _mouseSelectAll)
            {
                EditBox.SelectAll();
                _mouseSelectAll = false;
            }
            else if (!_dtInfo.isEmpty)
                UpdateSectionText();
        }
        IsHorizontalOverflow = false;
    }

    /// <summary>
    /// Creates a tooltip for the TextBox
    /// </summary>
    private void OnParentChanged(object sender, EventArgs e)
    {
        if (this.ToolTip.Length != 0)
        {
            if (_hostTooltip != null)
            {
                if (_hostTooltip.ShowToolTips)
                    _hostTooltip.EffectiveTooltip.SetToolTip(EditBox, null);
                _hostTooltip = null;
            }
            XView xview = HostControl as XView;
            if (xview != null && xview.ShowToolTips)
            {
                xview.EffectiveTooltip.SetToolTip(EditBox, this.ToolTip);
                _hostTooltip = xview;
            }
        }
    }

    #endregion

    #region Date state

    /// <summary>
    /// Working date kept as year, month and day numbers of the culture's calendar, so segments can
    /// set fields one at a time, even to combinations that are not valid yet. anchorDate holds the
    /// last valid date; ResolveDate turns the fields back into a DateTime.
    /// </summary>
    private class DateState
    {
        private TextInfo _textInfo;
        private DateTimeFormatInfo _formatInfo;
        internal DateTime anchorDate;
        internal int year;
        internal int month;
        internal int day;
        internal DayOfWeek dayOfWeek;
        internal bool hasDayNumber;
        internal bool hasYearField;
        internal bool isEmpty;
        internal bool hasPendingEdit;

        internal DateState()
        {
            UseCulture(CultureInfo.CurrentCulture);
            SetDate(UiHelpers.MinSupportedDateTime(), true);
        }

        internal TextInfo CultureTextInfo { get { return _textInfo; } }

        internal DateTimeFormatInfo DateFormat { get { return _formatInfo; } }

        internal Calendar ActiveCalendar { get { return _formatInfo.Calendar; } }

        internal void UseCulture(CultureInfo culture)
        {
            _textInfo = culture.TextInfo;
            // The cloned format info belongs to this state; the segments read month and day names
            // and the date separator from it.
            _formatInfo = (DateTimeFormatInfo)culture.DateTimeFormat.Clone();
        }

        internal void SetDate(DateTime date, bool empty)
        {
            SetAnchorDate(date);
            isEmpty = empty;
            hasPendingEdit = false;
        }

        /// <summary>
        /// All fields, including the day of week shown by DayNameSegment, are taken from the active
        /// calendar so they stay consistent with one real date.
        /// </summary>
        internal void SetAnchorDate(DateTime date)
        {
            anchorDate = date;
            Calendar cd = ActiveCalendar;
            year = cd.GetYear(date);
            month = cd.GetMonth(date);
            day = cd.GetDayOfMonth(date);
            dayOfWeek = cd.GetDayOfWeek(date);
        }

        /// <summary>
        /// Calendar.ToDateTime throws ArgumentOutOfRangeException for an impossible combination
        /// such as day 31 in a 30-day month; DateSegment.CommitValue catches that.
        /// </summary>
        internal DateTime ResolveDate()
        {
            if (!isEmpty)
                return ActiveCalendar.ToDateTime(year, month, day, 0, 0, 0, 0, 0);
            return UiHelpers.MinSupportedDateTime();
        }

        /// <summary>
        /// Compares characters case-insensitively by upper-casing them with the culture's text
        /// rules; used when matching typed characters against literal text and names.
        /// </summary>
        internal bool CharsEqualIgnoreCase(char a, char b)
        {
            return a == b || _textInfo.ToUpper(a) == _textInfo.ToUpper(b);
        }
    }

    #endregion

    #region Sections
    /// <summary>
    /// One piece of the display text. AppendTo records start and length. IsActive marks editable
    /// segments, and IsEditing lasts from Activate to Deactivate, during which a segment shows its
    /// typed value instead of the state's. HasTypedInput and IsZeroPending track partial numeric
    /// entry.
    /// </summary>
    private abstract class DateSegment
    {
        #region Fields
        internal DateState dateState;
        internal int start;
        internal int length;

        private bool _isActive;
        private bool _isEditing;
        private bool _hasTypedInput;
        private bool _isZeroPending;
        private bool _useAbbreviation;
        private bool _padsWithZero;
        private bool _isNumeric;
        private bool _isTypingName;
        private bool _isDirty;
        #endregion

        internal abstract void AppendTo(StringBuilder sb);

        internal bool IsActive { get { return _isActive; } set { _isActive = value; } }

        internal bool IsEditing { get { return _isEditing; } set { _isEditing = value; } }

        internal bool HasTypedInput { get { return _hasTypedInput; } set { _hasTypedInput = value; } }

        internal bool IsZeroPending { get { return _isZeroPending; } set { _isZeroPending = value; } }

        internal bool UseAbbreviation { get { return _useAbbreviation; } set { _useAbbreviation = value; } }

        internal bool PadsWithZero { get { return _padsWithZero; } set { _padsWithZero = value; } }

        internal bool IsNumeric { get { return _isNumeric; } set { _isNumeric = value; } }

        internal bool IsTypingName { get { return _isTypingName; } set { _isTypingName = value; } }

        internal bool IsDirty { get { return _isDirty; } set { _isDirty = value; } }

        internal virtual void Activate()
        {
            IsEditing = true;
            HasTypedInput = false;
            IsZeroPending = false;
        }

        /// <summary>
        /// With commit false the typed value is dropped; the next AppendTo shows the state's value
        /// again because IsEditing is cleared.
        /// </summary>
        internal virtual void Deactivate(bool commit)
        {
            if (commit)
                CommitValue(true);
            IsEditing = false;
            HasTypedInput = false;
            IsZeroPending = false;
        }

        /// <summary>
        /// Applies the internal value of the section to the date structure.
        /// </summary>
        /// <param name="clearInput">Clears the typed input flag.</param>
        internal virtual void CommitValue(bool clearInput)
        {
            if (clearInput)
                HasTypedInput = false;
            DateTime nd;
            try
            {
                nd = dateState.ResolveDate();
            }
            catch (ArgumentOutOfRangeException)
            {
                nd = dateState.anchorDate;
            }
            dateState.SetAnchorDate(nd);
            IsZeroPending = false;
        }

        internal virtual void IncrementValue()
        {
        }

        internal virtual void DecrementValue()
        {
        }

        /// <summary>
        /// Returning Auto means the segment did not use the key; OnKeyPress then tries the next
        /// literal or lets the text box have it.
        /// </summary>
        internal virtual ScrollMode HandleKeyPress(KeyPressEventArgs e)
        {
            return ScrollMode.Auto;
        }

        internal virtual bool MatchesChar(char c)
        {
            return false;
        }
    }

    private class LiteralSegment : DateSegment
    {
        private string _text;

        internal LiteralSegment(string s)
        {
            _text = s;
        }

        internal override void AppendTo(StringBuilder sb)
        {
            start = sb.Length;
            sb.Append(_text);
            length = sb.Length - start;
        }

        /// <summary>
        /// Matches the first character, or the first non-blank one when the text starts with white
        /// space. Example: for " de ", typing 'd' or 'D' moves past the literal.
        /// </summary>
        internal override bool MatchesChar(char c)
        {
            if (string.IsNullOrEmpty(_text))
                return false;
            if (dateState.CharsEqualIgnoreCase(c, _text[0]))
                return true;
            // try skipping over leading white space
            if (Char.IsWhiteSpace(_text, 0))
            {
                int i = 1;
                int length = _text.Length;
                while (i < length && Char.IsWhiteSpace(_text, i)) i++;
                if (i < length && dateState.CharsEqualIgnoreCase(c, _text[i]))
                    return true;
            }
            return false;
        }
    }

    private class DateSeparatorSegment : DateSegment
    {
        internal override void AppendTo(StringBuilder sb)
        {
            start = sb.Length;
            // The separator is read from the culture at render time, so "/" in the format shows
            // the culture's own separator.
            sb.Append(dateState.DateFormat.DateSeparator);
            length = sb.Length - start;
        }

        internal override bool MatchesChar(char c)
        {
            string s = dateState.DateFormat.DateSeparator;
            return !String.IsNullOrEmpty(s) && dateState.CharsEqualIgnoreCase(c, s[0]);
        }
    }

    /// <summary>
    /// Display only: it is not marked IsActive, so navigation skips it, and its text follows
    /// dayOfWeek whenever the anchor date changes.
    /// </summary>
    private class DayNameSegment : DateSegment
    {
        internal DayNameSegment(bool abbreviated)
        {
            UseAbbreviation = abbreviated;
        }

        internal override void AppendTo(StringBuilder sb)
        {
            start = sb.Length;
            sb.Append(GetText());
            length = sb.Length - start;
        }

        internal override bool MatchesChar(char c)
        {
            string s = GetText();
            return !String.IsNullOrEmpty(s) && dateState.CharsEqualIgnoreCase(c, s[0]);
        }

        private string GetText()
        {
            if (!UseAbbreviation)
                return dateState.DateFormat.GetDayName(dateState.dayOfWeek);
            return dateState.DateFormat.GetAbbreviatedDayName(dateState.dayOfWeek);
        }
    }

    private class DayNumberSegment : DateSegment
    {
        private int _value;
        private int _maxDays;

        internal DayNumberSegment(bool padsWithZero)
        {
            PadsWithZero = padsWithZero;
            IsActive = true;
        }

        /// <summary>
        /// Zero padding is applied only when no digits have been typed, so while typing "1" of a
        /// two-digit day the box shows "1" and not "01".
        /// </summary>
        internal override void AppendTo(StringBuilder sb)
        {
            start = sb.Length;
            if (!IsEditing)
                _value = dateState.day;
            if (!HasTypedInput && PadsWithZero && _value < 10)
                sb.Append('0');
            sb.Append(_value);
            length = sb.Length - start;
        }

        /// <summary>
        /// _maxDays is the largest day a typed entry could reach, used to decide whether a second
        /// digit may follow. It checks the current month, or every month when hasDayNumber is set.
        /// Without a year field it also checks the next three years, for example so that a February
        /// entry can accept 29.
        /// </summary>
        internal override void Activate()
        {
            base.Activate();
            _value = dateState.day;
            Calendar cd = dateState.ActiveCalendar;
            _maxDays = 1;
            for (int i = dateState.year; i - dateState.year < 4; i++)
            {
                int ds;
                if (!dateState.hasDayNumber)
                {
                    ds = cd.GetDaysInMonth(i, dateState.month, 0);
                    if (_maxDays < ds)
                        _maxDays = ds;
                }
                else
                {
                    int nm = cd.GetMonthsInYear(i, 0);
                    for (int j = 1; j <= nm; j++)
                    {
                        ds = cd.GetDaysInMonth(i, j, 0);
                        if (_maxDays < ds)
                            _maxDays = ds;
                    }
                }
                if (dateState.hasYearField)
                    break;
            }
        }

        /// <summary>
        /// Only typed input is written into the state. After base.CommitValue a rejected day
        /// reverts, so _value is read back from the state.
        /// </summary>
        internal override void CommitValue(bool clearInput)
        {
            if (HasTypedInput)
            {
                dateState.day = _value;
                base.CommitValue(clearInput);
                _value = dateState.day;
            }
        }

        /// <summary>
        /// Wraps within the current month: on a 30-day month, 30 steps to 1. DecrementValue steps 1
        /// to 0 and then to the last day.
        /// </summary>
        internal override void IncrementValue()
        {
            _value += 1;
            if (_value > dateState.ActiveCalendar.GetDaysInMonth(dateState.year, dateState.month, 0))
                _value = 1;
            HasTypedInput = true;
            dateState.hasPendingEdit = true;
            CommitValue(true);
        }

        internal override void DecrementValue()
        {
            _value -= 1;
            int numDays = dateState.ActiveCalendar.GetDaysInMonth(dateState.year, dateState.month, 0);
            if (_value == 0 || _value > numDays)
                _value = numDays;
            HasTypedInput = true;
            dateState.hasPendingEdit = true;
            CommitValue(true);
        }

        /// <summary>
        /// Digits build up the day. With HasTypedInput and value 3, typing 1 gives 31 when the
        /// month has 31 days. Otherwise the 31 may move the date to another month (hasDayNumber) or
        /// a later year (no year field). Failing that, the digit starts a new day.
        /// </summary>
        internal override ScrollMode HandleKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                int k = e.KeyChar - '0';
                int t = _value * 10 + k;
                Calendar cd = dateState.ActiveCalendar;
                int daysInMonth = cd.GetDaysInMonth(dateState.year, dateState.month, 0);
                bool done = false;
                if (HasTypedInput)
                {
                    if (t <= daysInMonth)
                    {
                        _value = t;
                        done = true;
                    }
                    else
                    {
                        int y = dateState.year;
                        if (dateState.hasDayNumber)
                        {
                            int c = cd.GetMonthsInYear(y, 0);
                            for (int m = 1; m <= c; m++)
                                if (t <= cd.GetDaysInMonth(y, m, 0))
                                {
                                    dateState.month = m;
                                    _value = t;
                                    done = true;
                                    break;
                                }
                        }
                        if (!dateState.hasYearField)
                            while (!done && y - dateState.year < 3)
                            {
                                y += 1;
                                if (!dateState.hasDayNumber)
                                {
                                    if (t <= cd.GetDaysInMonth(y, dateState.month, 0))
                                    {
                                        dateState.year = y;
                                        _value = t;
                                        done = true;
                                    }
                                }
                                else
                                {
                                    int c = cd.GetMonthsInYear(y, 0);
                                    for (int m = 1; m <= c; m++)
                                        if (t <= cd.GetDaysInMonth(y, m, 0))
                                        {
                                            dateState.month = m;
                                            dateState.year = y;
                                            _value = t;
                                            done = true;
                                            break;
                                        }
                                }
                            }
                    }
                }
                // A single digit that cannot start a day is rejected. A first 0 only sets
                // IsZeroPending and waits, so "0" then "5" gives day 5 and completes the field.
                if (!done)
                {
                    if (k > 0 && k <= daysInMonth)
                        _value = k;
                    else
                    {
                        if (k == 0)
                        {
                            IsZeroPending = true;
                            return ScrollMode.Manual;
                        }
                        return ScrollMode.Auto;
                    }
                }
                // The field is complete when another digit would exceed _maxDays. With _maxDays
                // 31, typing 4 (40 > 31) moves on at once, while typing 3 (30 ≤ 31) waits for a
                // second digit.
                HasTypedInput = true;
                // Are we done? (Is another digit not possible?)
                if (IsZeroPending || _value * 10 > _maxDays)
                {
                    IsZeroPending = false;
                    return ScrollMode.Disabled;
                }
            }
            else if (e.KeyChar == '\b' && HasTypedInput)
            {
                // Backspace removes the last typed digit: 23 becomes 2. A value of 10 or less
                // returns to the state's day and ends typing; a pending zero is simply dropped.
                if (IsZeroPending)
                {
                    IsZeroPending = false;
                    HasTypedInput = false;
                    return ScrollMode.Manual;
                }
                if (_value > 10)
                    _value /= 10;
                else
                {
                    _value = dateState.day;
                    HasTypedInput = false;
                }
            }
            else
                return ScrollMode.Auto;
            return ScrollMode.Manual;
        }
    }

    /// <summary>
    /// Month field, shown as a number or as a full or abbreviated name. Activate saves the day and
    /// year, so a day that was clamped while changing months can return within the same activation.
    /// </summary>
    private class MonthSegment : DateSegment
    {
        private string _typedText;
        private string[] _names;
        private int _value;
        private int _savedDay;
        private int _savedYear;

        internal MonthSegment(bool numeric, bool padsWithZero, bool abbreviated)
        {
            IsNumeric = numeric;
            PadsWithZero = padsWithZero;
            UseAbbreviation = abbreviated;
            IsActive = true;
        }

        internal override void AppendTo(StringBuilder sb)
        {
            start = sb.Length;
            if (!IsEditing)
                _value = dateState.month;
            if (!HasTypedInput && IsNumeric && PadsWithZero && _value < 10)
                sb.Append('0');
            if (IsNumeric)
                sb.Append(_value);
            else
                sb.Append(UseAbbreviation ? dateState.DateFormat.GetAbbreviatedMonthName(_value) : dateState.DateFormat.GetMonthName(_value));
            length = sb.Length - start;
        }

        internal override void Activate()
        {
            base.Activate();
            _value = dateState.month;
            _savedDay = dateState.day;
            _savedYear = dateState.year;
            IsTypingName = false;
            if (!IsNumeric)
            {
                // The name list is upper-cased once per activation so the typed prefix, also
                // upper-cased, can be compared directly.
                _names = UseAbbreviation ? dateState.DateFormat.AbbreviatedMonthNames : dateState.DateFormat.MonthNames;
                TextInfo ti = dateState.CultureTextInfo;
                for (int i = 0; i < _names.Length; i++)
                    _names[i] = ti.ToUpper(_names[i]);
            }
        }

        /// <summary>
        /// Applies the typed month with the saved year. A day too large for the new month is
        /// clamped to its last day unless a later year is applied. Example: day 31 moved to a
        /// 30-day month becomes 30, and moving on to a 31-day month restores 31 from _savedDay.
        /// </summary>
        internal override void CommitValue(bool clearInput)
        {
            if (HasTypedInput)
            {
                dateState.month = _value;
                dateState.year = _savedYear;
                int days = dateState.ActiveCalendar.GetDaysInMonth(dateState.year, _value, 0);
                if (dateState.day > days)
                {
                    bool applied = false;
                    if (dateState.hasDayNumber && !dateState.hasYearField)
                        for (int year = dateState.year + 1; year - dateState.year < 4; year++)
                        {
                            days = dateState.ActiveCalendar.GetDaysInMonth(year, _value, 0);
                            if (dateState.day <= days)
                            {
                                dateState.year = year;
                                applied = true;
                            }
                        }
                    if (!applied)
                        dateState.day = days;
                }
                else if (_savedDay <= days)
                    dateState.day = _savedDay;
                base.CommitValue(clearInput);
                _value = dateState.month;
                IsTypingName = false;
            }
        }

        /// <summary>
        /// Wraps within the year's month count (for example 12 steps to 1) and commits at once, so
        /// the day is clamped or restored as in CommitValue.
        /// </summary>
        internal override void IncrementValue()
        {
            _value += 1;
            if (_value > dateState.ActiveCalendar.GetMonthsInYear(dateState.year, 0))
                _value = 1;
            HasTypedInput = true;
            dateState.hasPendingEdit = true;
            CommitValue(true);
        }

        internal override void DecrementValue()
        {
            _value -= 1;
            if (_value == 0)
                _value = dateState.ActiveCalendar.GetMonthsInYear(dateState.year, 0);
            HasTypedInput = true;
            dateState.hasPendingEdit = true;
            CommitValue(true);
        }

        /// <summary>
        /// Numeric entry follows the day rules with the year's month count as the limit. Example
        /// with 12 months: typing 1 waits, because 10 ≤ 12; typing 2 then gives 12 and completes.
        /// </summary>
        internal override ScrollMode HandleKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                IsTypingName = false;
                int k = e.KeyChar - '0';
                int t = _value * 10 + k;
                int c = dateState.ActiveCalendar.GetMonthsInYear(dateState.year, 0);
                if (HasTypedInput && t <= c)
                    _value = t;
                else if (k >= 1 && k <= c)
                    _value = k;
                else
                {
                    if (k == 0)
                    {
                        IsZeroPending = true;
                        return ScrollMode.Manual;
                    }
                    return ScrollMode.Auto;
                }
                HasTypedInput = true;
                if (IsZeroPending || _value * 10 > c)
                {
                    IsZeroPending = false;
                    return ScrollMode.Disabled;
                }
            }
            else if (!IsNumeric && char.IsLetter(e.KeyChar)) // Letter
            {
                // Typed letters narrow the month names by prefix. A single match selects that
                // month and completes the field; several matches keep collecting letters; no match
                // starts over. Example with English names: "J" and "JU" are ambiguous, and "JUN"
                // selects month 6.
                if (!IsTypingName)
                {
                    IsTypingName = true;
                    _typedText = "";
                }
                _typedText += dateState.CultureTextInfo.ToUpper(e.KeyChar).ToString();
                int c = dateState.ActiveCalendar.GetMonthsInYear(dateState.year, 0);
                int s = 0;
                for (int i = 0; i < c; i++)
                {
                    if (_names[i].StartsWith(_typedText)) // string comparison method depends on the culture
                    {
                        if (s == 0)
                            s = i + 1;
                        else
                        {
                            s = -1;
                            break;
                        }
                    }
                }
                if (s > 0)
                {
                    _value = s;
                    IsTypingName = false;
                    HasTypedInput = true;
                    return ScrollMode.Disabled;
                }
                if (s == 0)
                    IsTypingName = false;
            }
            else if (e.KeyChar == '\b')
            {
                // Backspace first abandons a name being typed; otherwise it trims typed digits
                // like the day segment.
                if (IsTypingName)
                    IsTypingName = false;
                else if (HasTypedInput)
                {
                    if (IsZeroPending)
                    {
                        IsZeroPending = false;
                        HasTypedInput = false;
                        return ScrollMode.Manual;
                    }
                    if (_value > 10)
                        _value /= 10;
                    else
                    {
                        _value = dateState.month;
                        HasTypedInput = false;
                    }
                }
                else
                    return ScrollMode.Auto;
            }
            else
                return ScrollMode.Auto;
            return ScrollMode.Manual;
        }
    }

    /// <summary>
    /// Year field. IsDirty holds the constructor's hasFourDigits and selects four-digit display and
    /// entry; otherwise the last two digits are shown. _text holds the display and the digits typed
    /// so far.
    /// </summary>
    private class YearSegment : DateSegment
    {
        private int _savedDay;
        private int _savedMonth;
        private string _text;

        internal YearSegment(bool hasFourDigits, bool padsWithZero)
        {
            IsDirty = hasFourDigits;
            PadsWithZero = padsWithZero;
            IsActive = true;
        }

        /// <summary>
        /// Example for year 5: four-digit mode gives "0005", padded two-digit mode "05", and
        /// unpadded "5". The invariant culture keeps the digits ASCII.
        /// </summary>
        private void UpdateText()
        {
            if (IsDirty)
                _text = dateState.year.ToString("d4", CultureInfo.InvariantCulture);
            else if (PadsWithZero)
                _text = (dateState.year % 100).ToString("d2", CultureInfo.InvariantCulture);
            else
                _text = (dateState.year % 100).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts typed text into the state's year. In two-digit mode, and in four-digit mode for
        /// values below 300, fewer than four typed digits are mapped through the calendar's
        /// ToFourDigitYear, with 2000 used if that throws. Example: "150" typed in four-digit mode
        /// is ignored, while "0150" keeps year 150.
        /// </summary>
        private void ParseTypedYear()
        {
            if (HasTypedInput)
            {
                int num = int.Parse(_text, CultureInfo.InvariantCulture);
                int digits = _text.Length;
                if (!IsDirty || num < 300)
                {
                    if (num < 0 || (num > 99 && digits < 4))
                        return;
                    if (digits < 4)
                    {
                        try
                        {
                            num = dateState.ActiveCalendar.ToFourDigitYear(num);
                        }
                        catch
                        {
                            num = 2000;
                        }
                    }
                }
                if (num > 0)
                    dateState.year = num;
            }
        }

        /// <summary>
        /// After a year change the month and day are clamped to what that year allows, and the
        /// values saved at activation are restored when they fit again. ArgumentException from the
        /// calendar leaves the fields as they are.
        /// </summary>
        private void AdjustMonthAndDay()
        {
            try
            {
                int monthsInYear = dateState.ActiveCalendar.GetMonthsInYear(dateState.year, 0);
                if (dateState.month > monthsInYear)
                    dateState.month = monthsInYear;
                else if (_savedMonth <= monthsInYear)
                    dateState.month = _savedMonth;
                int daysInMonth = dateState.ActiveCalendar.GetDaysInMonth(dateState.year, dateState.month, 0);
                if (dateState.day > daysInMonth)
                    dateState.day = daysInMonth;
                else if (_savedDay <= daysInMonth)
                    dateState.day = _savedDay;
            }
            catch (ArgumentException)
            {
            }
        }

        internal override void AppendTo(StringBuilder sb)
        {
            start = sb.Length;
            if (!IsEditing)
                UpdateText();
            sb.Append(_text);
            length = sb.Length - start;
        }

        internal override void Activate()
        {
            base.Activate();
            _savedDay = dateState.day;
            _savedMonth = dateState.month;
            UpdateText();
        }

        /// <summary>
        /// Only typed digits are parsed; with clearInput the display is rebuilt from the resulting
        /// year, so partial digits give way to the formatted year.
        /// </summary>
        internal override void CommitValue(bool clearInput)
        {
            if (HasTypedInput)
            {
                ParseTypedYear();
                AdjustMonthAndDay();
                base.CommitValue(clearInput);
                if (clearInput)
                    UpdateText();
            }
        }

        /// <summary>
        /// Pending typed digits are applied first, then the year steps by one within the range the
        /// code allows (no higher than 9999, no lower than 1). At a bound nothing changes and no
        /// edit is marked pending.
        /// </summary>
        internal override void IncrementValue()
        {
            ParseTypedYear();
            if (dateState.year < 9998)
            {
                dateState.year += 1;
                dateState.hasPendingEdit = true;
            }
            AdjustMonthAndDay();
            base.CommitValue(true);
            UpdateText();
        }

        internal override void DecrementValue()
        {
            ParseTypedYear();
            if (dateState.year > 2)
            {
                dateState.year -= 1;
                dateState.hasPendingEdit = true;
            }
            AdjustMonthAndDay();
            base.CommitValue(true);
            UpdateText();
        }

        /// <summary>
        /// A digit starts a new entry or is appended while the typed text is shorter than the field
        /// width, so in two-digit mode "7" then "3" gives "73". The field completes (Disabled) at
        /// two or four characters. Backspace trims one digit, and trimming the last one ends typing
        /// and shows the state's year again.
        /// </summary>
        internal override ScrollMode HandleKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                if (HasTypedInput && ((IsDirty && _text.Length < 4) || (!IsDirty && _text.Length < 2)))
                    _text += e.KeyChar.ToString();
                else
                    _text = e.KeyChar.ToString(CultureInfo.InvariantCulture);
                HasTypedInput = true;
                if ((IsDirty && _text.Length == 4) || (!IsDirty && _text.Length == 2))
                    return ScrollMode.Disabled;
            }
            else if (e.KeyChar == '\b' && HasTypedInput)
            {
                if (_text.Length > 1)
                    _text = _text.Substring(0, _text.Length - 1);
                else
                {
                    HasTypedInput = false;
                    UpdateText();
                }
            }
            else
                return ScrollMode.Auto;
            return ScrollMode.Manual;
        }
    }
    #endregion
}
