using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

/// <summary>
/// Renders an <see cref="InputGroupHeader"/>.
/// </summary>
internal class GroupHeaderElement : XInputElement, IImageOptions, IBrushProvider
{
    /// <summary>
    /// Contains all other child elements.
    /// </summary>
    private RowPanel _outer;

    /// <summary>
    /// Defines the caption part of the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    private RowPanel _inner;

    /// <summary>
    /// Defines the expanding/collapsing part of the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    private RowPanel _collapsedPanel;

    /// <summary>
    /// Represents the element for the image that shows the group state.
    /// </summary>
    private ImageElement _collapsedButton;
    
    /// <summary>
    /// Defines the image part of the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    private RowPanel _imagePanel;

    /// <summary>
    /// Represents an element for the image part of the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    private InputImageElement _imageElement;

    /// <summary>
    /// Defines the text part of the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    private RowPanel _textPanel;

    /// <summary>
    /// Represents an element for the caption part of the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    private TextElement _textElement;

    private Brush _backBrush;
    private Point _mouseDownLocation;
    private System.Windows.Forms.HorizontalAlignment _headerAlignment;
    private Image _collapsedGlyph;
    private bool _isToggleButtonVisible;
    private bool _isToggled;
    private Color _backColor = Color.Empty;
    private HotkeyPrefix _showKeyboardCues = HotkeyPrefix.Show;
    private Size _imageSize = InputUtil.NotSetSize;
    private InputImageAlignment _imageAlignment = InputImageAlignment.MiddleCenter;
    private InputImageScaling _imageScaling = InputImageScaling.Scale;
    private int _imageIndex = -1;
    private string _imageKey = string.Empty;

    internal GroupHeaderElement(InputGroupHeader inputComponent)
        : base(inputComponent)
    {
    }

    /// <include file='..\..\Doc\Overrides.xml' path='Overrides/Initialize'/>
    ///
    protected override void Initialize()
    {
        base.Initialize();

        Focusable = false;

        _outer = new RowPanel();
        _inner = new RowPanel();
        _collapsedPanel = new RowPanel();
        _collapsedButton = new ImageElement();
        _imagePanel = new RowPanel();
        _imageElement = new InputImageElement(this, false);
        _textPanel = new RowPanel();
        _textElement = new TextElement();
        _textElement.Text = string.Empty;

        _collapsedPanel.Children.Add(_collapsedButton);
        _imagePanel.Children.Add(_imageElement);
        _textPanel.Children.Add(_textElement);

        _inner.Children.Add(_collapsedPanel);
        _inner.Children.Add(_imagePanel);
        _inner.Children.Add(_textPanel);
        _outer.Children.Add(_inner);

        Children.Add(_outer);

        _collapsedPanel.Visible = false;
        _imagePanel.Visible = false;
    }

    /// <include file='..\..\Doc\Overrides.xml' path='Overrides/DisposeInternal'/>
    /// 
    internal override void ReleasePopup()
    {
        // Only the custom background brush is released here; it is recreated when the back colour
        // is set again.
        if (_backBrush != null)
        {
            _backBrush.Dispose();
            _backBrush = null;
        }
    }

    /// <include file='..\..\Doc\Overrides.xml' path='Overrides/BrushProvider'/>
    ///
    bool IBrushProvider.DisposeBrushAfterUse
    {
        // The brush is owned by this element and reused across paints, so callers must not dispose
        // it.
        get { return false; }
    }

    Brush IBrushProvider.GetBrush(Rectangle bounds)
    {
        return _backBrush;
    }

    Color IBrushProvider.GetBrushColor()
    {
        return _backColor;
    }

    #region Instance API for IImageOptions interface implementation.
    /// <include file='..\..\Doc\Overrides.xml' path='Overrides/ImageSize'/>
    ///
    Size IImageOptions.ImageSize2
    {
        // These explicit interface members forward to the image size, alignment and scaling
        // properties of this element.
        get { return IsSkipped; }
    }

    /// <include file='..\..\Doc\Overrides.xml' path='Overrides/ImageAlignment'/>
    ///
    InputImageAlignment IImageOptions.ImageAlignment2
    {
        get { return IsRequired; }
    }

    /// <include file='..\..\Doc\Overrides.xml' path='Overrides/ImageScaling'/>
    ///
    InputImageScaling IImageOptions.ImageScaling2
    {
        get { return IsHighlighted; }
    }
    #endregion

    /// <summary>
    /// Gets or sets a caption of the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    internal string Caption
    {
        get
        {
            return _textElement.Text;
        }
        set
        {
            _textElement.Text = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating when underlined characters displayed on the element
    /// that represent, and can be used as, keyboard shortcuts.
    /// </summary>
    internal HotkeyPrefix KeyPrefix
    {
        get
        {
            return _showKeyboardCues;
        }
        set
        {
            // Each setter re-applies the theme only on a real change, avoiding redundant style
            // passes.
            if (_showKeyboardCues != value)
            {
                _showKeyboardCues = value;
                ReapplyTheme();
            }
        }
    }

    /// <summary>
    /// Gets or sets the horizontal alignment of a caption of the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    internal System.Windows.Forms.HorizontalAlignment HeaderAlignment
    {
        get
        {
            return _headerAlignment;
        }
        set
        {
            if (_headerAlignment != value)
            {
                _headerAlignment = value;

                // The parts are re-added in a new order: the collapse glyph goes last for right
                // alignment and first otherwise.
                _inner.Children.Clear();
                if (value == System.Windows.Forms.HorizontalAlignment.Right)
                {
                    _inner.Children.Add(_imagePanel);
                    _inner.Children.Add(_textPanel);
                    _inner.Children.Add(_collapsedPanel);
                }
                else
                {
                    _inner.Children.Add(_collapsedPanel);
                    _inner.Children.Add(_imagePanel);
                    _inner.Children.Add(_textPanel);
                }

                ReapplyTheme();
            }
        }
    }

    /// <summary>
    /// Gets or sets the image currently shown on the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    internal Image HeaderImage
    {
        get
        {
            return _imageElement.Image;
        }
        set
        {
            _imageElement.Image = value;
            // The image cell is hidden when there is no image so it takes no space.
            _imagePanel.Visible = value != null;
        }
    }

    /// <summary>
    /// Gets or sets the image assigned to the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    internal Image IsChecked
    {
        get
        {
            return _collapsedGlyph;
        }
        set
        {
            if (_collapsedGlyph != value)
            {
                _collapsedGlyph = value;
                ReapplyTheme();
            }
        }
    }

    /// <summary>
    /// Gets or sets the index value that is associated to the image related an <see cref="GroupHeaderElement"/> object.
    /// </summary>
    /// 
    /// <remarks>
    /// This property indicates the caption index in the ImageCollection respectively assigned to 
    /// the <see cref="BrataRel"/>.<see cref="BrataRel.ImageList"/> property.
    /// 
    /// Note, if the <see cref="IsEditing"/> property sets to a string non empty it will take precedence over the ImageIndex property.
    /// </remarks>
    /// 
    internal int ImageIndex
    {
        get
        {
            return _imageIndex;
        }
        set
        {
            if (value != _imageIndex)
            {
                // A non-negative index clears the image key, so index and key never both select an
                // image.
                if (value >= 0)
                {
                    _imageKey = string.Empty;
                }

                _imageIndex = value;
                ReapplyTheme();
            }
        }
    }

    /// <summary>
    /// Gets or sets the name of the associated image in the <see cref="BrataRel.ImageList"/> object
    /// that is used for displaying an icon on an <see cref="GroupHeaderElement"/> object.
    /// </summary>
    /// 
    /// <remarks>
    /// This property indicates the caption image name in respectively to assigned ImageCollection to 
    /// the <see cref="BrataRel"/>.<see cref="BrataRel.ImageList"/> property.
    /// 
    /// Note, if this property sets to a string non empty it take priority versus ImageIndex property.
    /// </remarks>
    /// 
    internal string IsEditing
    {
        get
        {
            return _imageKey;
        }
        set
        {
            if (value != _imageKey)
            {
                // A non-empty key resets the index to -1; setting the key to null throws here,
                // because its length is read.
                if (value.Length > 0)
                {
                    _imageIndex = -1;
                }

                _imageKey = value;
                ReapplyTheme();
            }
        }
    }

    /// <summary>
    /// Gets or sets the size of the image associated to an <see cref="GroupHeaderElement"/> object.
    /// </summary>
    internal Size IsSkipped
    {
        get
        {
            return _imageSize;
        }
        set
        {
            if (_imageSize.Width != value.Width || _imageSize.Height != value.Height)
            {
                _imageSize = value;
                ReapplyTheme();
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating how image should be aligned on the element.
    /// </summary>
    internal InputImageAlignment IsRequired
    {
        get
        {
            return _imageAlignment;
        }
        set
        {
            if (_imageAlignment != value)
            {
                _imageAlignment = value;
                ReapplyTheme();
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating how image should be scaled.
    /// </summary>
    internal InputImageScaling IsHighlighted
    {
        get
        {
            return _imageScaling;
        }
        set
        {
            if (_imageScaling != value)
            {
                _imageScaling = value;
                ReapplyTheme();
            }
        }
    }

    /// <summary>
    /// Gets or sets a custom background color for the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    internal Color IsSelected
    {
        get
        {
            return _backColor;
        }
        set
        {
            if (_backColor != value)
            {
                // The previous brush is disposed before being replaced; an empty colour leaves no
                // brush, which makes the theme brush apply again.
                if (_backBrush != null)
                {
                    _backBrush.Dispose();
                    _backBrush = null;
                }

                _backColor = value;
                if (!value.IsEmpty)
                {
                    _backBrush = new SolidBrush(value);
                }

                ReapplyTheme();
                Header.RaiseBackColorChanged();
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to draw collapsing glyph on the <see cref="GroupHeaderElement"/> object.
    /// </summary>
    internal bool IsFocusSuppressed
    {
        get
        {
            return _isToggleButtonVisible;
        }
        set
        {
            if (_isToggleButtonVisible != value)
            {
                _isToggleButtonVisible = value;

                // Showing or hiding the glyph cell follows this flag directly, then the theme is
                // re-applied to size it.
                _collapsedPanel.Visible = value;
                ReapplyTheme();
            }
        }
    }

    /// <summary>
    /// Gets or sets the toggle state of an <see cref="GroupHeaderElement"/> object. This determines 
    /// which glyph has to show on the element.
    /// </summary>
    internal bool IsTabStop
    {
        get
        {
            return _isToggled;
        }
        set
        {
            if (_isToggled != value)
            {
                _isToggled = value;

                BrataRel inputPanel = InputComponent.InputPanel;
                if (inputPanel != null)
                {
                    // Collapsing first clears focus so a control inside the group that is now
                    // hidden does not keep it.
                    if (value)
                    {
                        inputPanel.Focus(null);
                    }
                    inputPanel.RefreshLayout();
                }

                Header.RaiseCollapsedChanged();
            }
        }
    }

    /// <include file='..\..\Doc\Overrides.xml' path='Overrides/Height'/>
    ///
    internal override int ElementHeight
    {
        get
        {
            // -1 signals automatic height to the caller.
            if (!_outer.AutoHeight)
            {
                return _outer.Height;
            }
            return -1;
        }
        set
        {
            _outer.Height = value;
        }
    }

    /// <include file='..\..\Doc\Overrides.xml' path='Overrides/RealElement'/>
    ///
    internal override Element LayoutElement
    {
        get
        {
            return _outer;
        }
    }

    /// <include file='..\..\Doc\Overrides.xml' path='Overrides/UpdateStyle'/>
    ///
    protected override bool UpdateStyle(DynamicStyle style, Element element)
    {
        InputStyle inputStyle = ((InputPanelStyles)style.Owner).InputStyle;
        StyleColorSet colors = inputStyle.ColorSet;

        switch (style.Name)
        {
            case "CollapsingGlyph":
                {
                    StyleGlyph styleGlyph = _isToggled ? StyleGlyph.Collapsed : StyleGlyph.Expanded;
                    StyleColor col = IsEnabled ? StyleColor.HeaderGlyph : StyleColor.HeaderGlyphDisabled;
                    style.BackImage = inputStyle.GlyphSet.GetColored(styleGlyph, colors[col], style.RightToLeft);
                }
                break;

            case "HeaderText":
                if (IsEnabled)
                    style.ForeColor = InputComponent.Style.ResolveForeColor(colors[StyleColor.HeaderText]);
                else
                    style.ForeColor = colors[StyleColor.HeaderDisabledText];
                break;

            case "MenuHeaderText":
                if (IsEnabled)
                    style.ForeColor = InputComponent.Style.ResolveForeColor(colors[StyleColor.MenuHeaderText]);
                else
                    style.ForeColor = colors[StyleColor.MenuDisabledText];
                break;

            case "GroupHeaderOuter":
                // Without a custom colour, the background comes from the theme brush set, which
                // differs in menu mode.
                if (_backBrush == null)
                    style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(IsPointerDriven ? StyleBrush.MenuHeader : StyleBrush.GroupHeader);
                else
                    style.BackBrushProvider = this;
                break;

            default:
                return false;
        }

        return true;
    }

    internal override void ApplyStyles(InputPanelStyles s)
    {
        // On the first theme pass the glyph image set by the style-set path is cleared, so the
        // themed glyph from UpdateStyle is used.
        if (!IsClickPending)
        {
            IsClickPending = true;
            _collapsedButton.Image = null;
        }

        this.ApplyComponentSize();

        var inputStyle = s.InputStyle;

        this.HeaderImage = this.ResolveImage(this.IsChecked, ImageIndex, IsEditing);

        InputStyleAdapter adapter = InputComponent.Style;

        // In a modal or transient popup the header acts as a menu header: no collapse glyph and
        // menu styles.
        if (IsModalPopupActive || IsTransientPopupActive)
        {
            // menu mode
            IsPointerDriven = true;
            _collapsedPanel.Visible = false;
            _isToggleButtonVisible = false;
            
            Style = s[XMenuStyles.GroupHeader];
            _inner.Style = s[XMenuStyles.GroupHeaderInner];
            
            _textPanel.Style = s[XMenuStyles.HeaderTextCell];
            Style style = adapter.ApplyFontOverrides(s[XCoreStyles.MenuHeaderText], true);
            style.HotkeyPrefix = _showKeyboardCues;
            _textElement.Style = style;
            _outer.Style = s[XMenuStyles.GroupHeaderOuter];
        }
        else
        {
            IsPointerDriven = false;
            this.Style = adapter.ApplyElementStyle(this, s[XCoreStyles.TopAlignedContents]);

            _inner.Style = s[XElementStyles.GroupHeaderInner];
            _textPanel.Style = s[XElementStyles.HeaderTextCell];
            
            Style style = adapter.ApplyFontOverrides(s[XCoreStyles.HeaderText], true);
            style.HotkeyPrefix = _showKeyboardCues;
            _textElement.Style = style;
            
            _outer.Style = s[XElementStyles.GroupHeaderOuter];
        }

        // Shared styles are cloned before alignment changes so other headers using the same style
        // are unaffected.
        if (_headerAlignment != System.Windows.Forms.HorizontalAlignment.Left)
        {
            _outer.Style = _outer.Style.Clone();
            _outer.Style.HorizontalAlignment = _headerAlignment == System.Windows.Forms.HorizontalAlignment.Right 
                ? Alignment.Far : Alignment.Center;
        }

        if (this._isToggleButtonVisible)
        {
            this._collapsedPanel.Style = s[XElementStyles.CollapsingCell];
            this._collapsedButton.Style = s[XElementStyles.CollapsingGlyph];
            this._collapsedButton.Size = this._collapsedButton.Style.Inflate(s.ScaleSize(inputStyle.GlyphSet.GetSize(StyleGlyph.CollapseGroup)));
        }

        this._imagePanel.Style = s[XCoreStyles.ImageCell];

        _imageElement.ApplyCoreStyle(s);
    }

    internal override void ApplyStyles(StyleHost.StyleSet styles)
    {
        Style s;

        // Switching back from theme styles restores dynamic, inherited styling on the glyph before
        // plain styles are applied.
        if (IsClickPending)
        {
            IsClickPending = false;
            _collapsedButton.SetFlags(Element.ElementFlags.DynamicStyle, true);
            _collapsedButton.SetFlags(Element.ElementFlags.StyleInherited, true);
            _collapsedButton.Style = null;
        }

        this.ApplyComponentSize();

        this.HeaderImage = this.ResolveImage(this.IsChecked, ImageIndex, IsEditing);
        InputStyleAdapter adapter = InputComponent.Style;
        this.Style = adapter.ApplyToAllStates(styles[CoreStyles.TopAlignedElement]);

        bool menuMode = IsModalPopupActive || IsTransientPopupActive;

        if (menuMode)
        {
            s = styles[GroupStyles.MenuGroupHeader].Clone();
        }
        else
        {
            s = styles[GroupStyles.GroupHeader].Clone();
        }

        _outer.Style = s;

        // A custom back colour overrides the style-set colour on the cloned style only.
        if (_backColor.IsEmpty == false)
            s.BackColor = _backColor;

        switch (_headerAlignment)
        {
            case System.Windows.Forms.HorizontalAlignment.Left:
                s.HorizontalAlignment = Alignment.Near;
                break;
            case System.Windows.Forms.HorizontalAlignment.Center:
                s.HorizontalAlignment = Alignment.Center;
                break;
            case System.Windows.Forms.HorizontalAlignment.Right:
                s.HorizontalAlignment = Alignment.Far;
                break;
        }

        if (menuMode)
        {
            _isToggleButtonVisible = false;
            _collapsedPanel.Visible = false;
        }
        else
        {
            GetPaddedStyle();
        }

        _inner.Style = styles[CoreStyles.CenterAlignedElement];
        _textPanel.Style = styles[GroupStyles.TextCell];

        s = adapter.GetTextStyle(styles, this, false);
        _textElement.Style = s;
        s.HotkeyPrefix = _showKeyboardCues;
        if (s.Disabled != null)
            s.Disabled.HotkeyPrefix = _showKeyboardCues;
        // With no font override, the caption uses a bold form of the inherited font, for both
        // normal and disabled states.
        if (adapter.Font == null)
        {
            Font fnt = Element.GetFont(this);
            fnt = new Font(fnt, fnt.Style | FontStyle.Bold);
            s.Font = fnt;
            if (s.Disabled != null)
                s.Disabled.Font = fnt;
        }

        if (_isToggleButtonVisible == false)
            _imagePanel.Style = styles[GroupStyles.ImageCell];
        else
        {
            _collapsedPanel.Style = styles[GroupStyles.CollapseCell];
            _collapsedButton.Style = styles[GroupStyles.CollapseElement];
            // The glyph image follows the toggled state, and its size is scaled from that image.
            _collapsedButton.Image = _isToggled ? styles.Theme.GroupPlusImage : styles.Theme.GroupMinusImage;
            _collapsedButton.Size = styles.ScaleSize(_collapsedButton.Image.Size);
            _imagePanel.Style = styles[GroupStyles.ImageCellCollapsible];
        }

        _imageElement.ApplyOuterStyle(styles);
    }

    public override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        _mouseDownLocation = e.Location;
    }

    public override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        if (IsFocusSuppressed)
        {
            BrataRel inputPanel = InputComponent.InputPanel;
            if (inputPanel != null)
            {
                Rectangle bounds = inputPanel.GetBounds(_collapsedPanel);
                // The group toggles only when both press and release fall inside the glyph cell,
                // so a drag onto or off it is ignored.
                if (bounds.Contains(_mouseDownLocation) && bounds.Contains(e.Location))
                {
                    IsTabStop = !IsTabStop;
                }
            }
        }
        // Resetting the stored location keeps a stale press from counting with a later release.
        _mouseDownLocation = Point.Empty;
    }

    public override void OnClick(EventArgs e)
    {
        InputComponent.RaiseClick(true);
    }

    public override void OnDoubleClick(EventArgs e)
    {
        if (IsFocusSuppressed)
        {
            IsTabStop = !IsTabStop;
        }
    }

    internal override bool ProcessCharInput(char charCode)
    {
        // A mnemonic on a collapsed header is not handled, since the items it would focus are
        // hidden.
        return IsEnabled && IsVisible && !IsTabStop && System.Windows.Forms.Control.IsMnemonic(charCode, Caption);
    }

    internal override bool ProcessCharPreview(char charCode)
    {
        ElementList siblings = Parent.Children;
        int index = siblings.IndexOf(this);
        if (index >= 0)
        {
            // The mnemonic moves focus to the first following sibling that accepts focus; none
            // accepting returns false.
            for (index++; index < siblings.Count; index++)
            {
                XInputElement element = siblings[index] as XInputElement;
                if (element != null && element.TryFocus(false))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Gets the <see cref="InputGroupHeader"/> that owns this element.
    /// </summary>
    private InputGroupHeader Header
    {
        get
        {
            return (InputGroupHeader)InputComponent;
        }
    }
}
