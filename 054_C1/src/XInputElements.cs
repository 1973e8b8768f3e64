/*
 * Defines the elements behind an input panel: an HTML label, an image, a plain text label that
 * shortens itself with an ellipsis, and the panel that positions them. Each input element wraps
 * one inner element, returned by LayoutElement, and styles it either from a theme
 * (InputPanelStyles) or from a style cache (StyleHost.StyleSet). Clicks are forwarded to the
 * owning input component through RaiseClick. The labels react to their mnemonic character by
 * passing focus to a neighbouring input element. InputPanelLayout places its children in rows,
 * columns and groups in LayoutChildren, widens headers and auto-width items in a second pass,
 * mirrors positions for right-to-left, and then centres each row vertically in AlignBreaks.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using C1.Framework;
using C1.Framework.Html;
using C1.Win.BrataRel;

/// <summary>
/// Non-focusable label that shows HTML content inside a RowPanel. The RowPanel, not the HTML
/// element, is the layout element, so ElementWidth and ElementHeight size the panel.
/// </summary>
class ApplyHtmlLabelElement :
  XInputElement
{
  /// <summary>
  /// Holds the parsed HTML; created in Initialize and reused for every HtmlText change and style
  /// pass.
  /// </summary>
  C1.Framework.Html.HtmlElement _outerTextElement;
  /// <summary>
  /// Sole child of this element and sole parent of the HTML element; its AutoWidth/AutoHeight flags
  /// decide whether the size getters report -1.
  /// </summary>
  private RowPanel _layoutPanel;

  internal ApplyHtmlLabelElement(InputHtmlLabel inputComponent)
    : base(inputComponent)
  {
  }

  protected override void Initialize()
  {
    base.Initialize();

    Focusable = false;
    LineBreakMode = BreakType.None;

    _outerTextElement = new C1.Framework.Html.HtmlElement(new Style(), false);
    _outerTextElement.ShowHotKeys = true;

    _outerTextElement.Html = string.Empty;

    _layoutPanel = new RowPanel();
    _layoutPanel.Children.Add(_outerTextElement);

    Children.Add(_layoutPanel);
  }

  /// <summary>
  /// The setter keeps the style that the markup produces only while SuppressStyle is true. It then
  /// pushes the component's FontPadding flag into every descendant and recalculates the automatic
  /// width, because new markup can change the natural width.
  /// </summary>
  internal string HtmlText
  {
    get { return _outerTextElement.Html; }
    set
    {
      Style style = _outerTextElement.Style;

      _outerTextElement.Html = value;

      if (!SuppressStyle)
      {
        // Assigning the HTML replaces the style, so restore it
        _outerTextElement.Style = style;
      }

      InputStyleAdapter inputStyle = InputComponent.Style;

      // ApplyFontPadding reads Children.Count without a null check, so it is only called when the
      // HTML element has a child list.
      if (!(_outerTextElement.Children == null))
      {
        // Apply the font emphasis to the child elements
        ApplyFontPadding(_outerTextElement, inputStyle.FontPadding);
      }

      RefreshAutoWidth();
    }
  }

  /// <summary>
  /// Does nothing while the component is still initializing or when the panel has a fixed width.
  /// </summary>
  internal void RefreshAutoWidth()
  {
    if (!InputComponent.IsInitializing && _layoutPanel.AutoWidth)
    {
      // With Spread alignment and no AutoWidth on this element, the current width is kept; in
      // every other case the width is recomputed.
      if (AutoWidth || InputComponent.EffectiveHorizontalAlign != InputContentAlignment.Spread)
      {
        // Calculate the natural width first.
        _layoutPanel.Width = 10000;
        // -1 is the value the size getters report for automatic sizing, so this returns the panel
        // to automatic width after the temporary large value.
        _layoutPanel.Width = -1;
      }
    }
  }

  private bool _suppressStyle;
  /// <summary>
  /// When true, HtmlText and both ApplyStyles overloads leave the HTML element with the style it
  /// already has. Changing the value calls ReapplyTheme so the choice takes effect at once.
  /// </summary>
  internal bool SuppressStyle
  {
    get { return _suppressStyle; }
    set
    {
      if (_suppressStyle != value)
      {
        _suppressStyle = value;
        ReapplyTheme();
      }
    }
  }

  /// <summary>
  /// -1 means automatic height. The setter passes through 10000 before -1, the same two-step
  /// sequence RefreshAutoWidth uses for the width.
  /// </summary>
  internal override int ElementHeight
  {
    get
    {
      if (!_layoutPanel.AutoHeight)
      {
        return _layoutPanel.Height;
      }
      return -1;
    }
    set
    {
      if (value == -1)
      {
        _layoutPanel.Height = 10000;
      }

      _layoutPanel.Height = value;
    }
  }

  /// <summary>
  /// Mirrors ElementHeight for the width: -1 reports and requests automatic sizing.
  /// </summary>
  internal override int ElementWidth
  {
    get
    {
      if (!_layoutPanel.AutoWidth)
      {
        return _layoutPanel.Width;
      }
      return -1;
    }
    set
    {
      if (value == -1)
      {
        _layoutPanel.Width = 10000;
      }
      _layoutPanel.Width = value;
    }
  }

  internal override Element LayoutElement
  {
    get
    {
      return _layoutPanel;
    }
  }

  /// <summary>
  /// Handles only the dynamic style named "OuterText" and returns true for it. A disabled element
  /// gets the theme's DisabledText colour; otherwise the theme's Text colour is passed to the
  /// component's ResolveForeColor. Any other name returns false.
  /// </summary>
  protected override bool UpdateStyle(DynamicStyle dynamic, Element element)
  {
    // The cast requires dynamic.Owner to be an InputPanelStyles; any other owner raises
    // InvalidCastException.
    StyleColorSet styleColors = ((InputPanelStyles)dynamic.Owner).InputStyle.ColorSet;

    if (dynamic.Name == "OuterText")
    {
      if (!element.IsEnabled)
      {
        dynamic.ForeColor = styleColors[StyleColor.DisabledText];
      } else
      {
        dynamic.ForeColor = InputComponent.Style.ResolveForeColor(styleColors[StyleColor.Text]);
      }
      return true;
    }
    return false;
  }

  /// <summary>
  /// Theme path. The order is: component size, automatic width, this element's style, panel style,
  /// HTML reassignment, text style, then font padding on the freshly created children.
  /// </summary>
  internal override void ApplyStyles(InputPanelStyles theme)
  {
    ApplyComponentSize();
    RefreshAutoWidth();

    InputStyleAdapter inputStyle = InputComponent.Style;
    base.Style = inputStyle.ApplyElementStyle(this, theme[XCoreStyles.SpreadContents]);

    _layoutPanel.Style = theme[XCoreStyles.SpreadContents];

    // Reassign the HTML so that its elements pick up the new styles
    string html = _outerTextElement.Html;
    _outerTextElement.Html = string.Empty;
    _outerTextElement.Html = html;

    // While SuppressStyle is true, the HTML element keeps the style produced by the reassignment
    // above.
    if (!SuppressStyle)
    {
      _outerTextElement.Style = inputStyle.ApplyFontOverrides(theme[XCoreStyles.OuterText], false);
    }

    if (!(_outerTextElement.Children == null))
    {
      // Apply the font emphasis to the child elements
      ApplyFontPadding(_outerTextElement, inputStyle.FontPadding);
    }
  }

  /// <summary>
  /// Cache path with the same order as the theme overload, using the InputLabel, OuterElement and
  /// text styles from the cache.
  /// </summary>
  internal override void ApplyStyles(StyleHost.StyleSet cache)
  {
    ApplyComponentSize();
    RefreshAutoWidth();

    InputStyleAdapter inputStyle = InputComponent.Style;

    base.Style = inputStyle.ApplyToAllStates(cache[CoreStyles.InputLabel]);

    GetPaddedStyle();

    _layoutPanel.Style = cache[CoreStyles.OuterElement];

    // Reassign the HTML so that its elements pick up the new styles
    string html = _outerTextElement.Html;
    _outerTextElement.Html = string.Empty;
    _outerTextElement.Html = html;

    if (!SuppressStyle)
    {
      _outerTextElement.Style = inputStyle.GetTextStyle(cache, this, true);
    }

    if (!(_outerTextElement.Children == null))
    {
      // Apply the font emphasis to the child elements
      ApplyFontPadding(_outerTextElement, inputStyle.FontPadding);
    }
  }

  /// <summary>
  /// Walks the whole subtree depth first, setting FontPadding on each element that has an unlocked
  /// style. Elements with a locked or null style are left alone, but their children are still
  /// visited. The count check before the do-while makes an empty list a no-op, while a null
  /// Children on the element passed in would throw, which is why callers and the recursion test for
  /// null first.
  /// </summary>
  private static void ApplyFontPadding(Element element, bool value)
  {
    ElementList children = element.Children;
    int num = 0;

    if ((0 < children.Count))
    {
      do
      {
        Element child = children[num];

        if ((child.Style != null) && !child.Style.Locked)
        {
          child.Style.FontPadding = value;
        }

        if (!(child.Children == null))
        {
          // Apply the font emphasis to the child elements
          ApplyFontPadding(child, value);
        }
        num++;
      }
      while (num < children.Count);
    }
  }

  /// <summary>
  /// Forwards to the component instead of calling the base implementation.
  /// </summary>
  public override void OnClick(EventArgs e)
  {
    InputComponent.RaiseClick(true);
  }

  /// <summary>
  /// True only when this element is enabled and visible and Control.IsMnemonic finds keyChar marked
  /// with '&amp;' in HtmlText. The markup string is searched as it is, tags included.
  /// </summary>
  internal override bool ProcessCharInput(char keyChar)
  {
    return !(!IsEnabled || !IsVisible) && Control.IsMnemonic(keyChar, HtmlText);
  }

  /// <summary>
  /// Moves focus off the label: the next sibling is tried first, then the previous one, each only
  /// if it is an XInputElement whose TryFocus(false) succeeds. Returns false when neither takes
  /// focus or this element is not in its parent's list.
  /// </summary>
  internal override bool ProcessCharPreview(char keyChar)
  {
    // Relies on the element having a parent.
    ElementList elements = Parent.Children;
    int index = elements.IndexOf(this);

    if (-1 < index)
    {
      XInputElement input;
      if ((index < (elements.Count - 1)))
      {
        // Pick the next element
        input = elements[(index + 1)] as XInputElement;
        if (input != null && input.TryFocus(false))
        {
          return true;
        }
      }

      // Otherwise the previous element
      if ((1 < index))
      {
        input = elements[(index - 1)] as XInputElement;
        if (input != null && input.TryFocus(false))
        {
          return true;
        }
      }
    }

    return false;
  }
}

/// <summary>
/// Shows a single image through an ImageHitArea child and drives frame animation with ImageAnimator
/// while rendering.
/// </summary>
class ImageInputElement :
  XInputElement
{
  private ImageElement _imageElement;
  private InputImageAlignment _imageAlignment;
  /// <summary>
  /// True when the current picture can be animated; set only by the Picture setter.
  /// </summary>
  private bool _isAnimated;
  /// <summary>
  /// True while OnAnimateComplete is registered with ImageAnimator for the current picture;
  /// StopAnimate and Render keep it in step with that registration.
  /// </summary>
  private bool _isAnimating;
  private InputImageScaling _imageScaling = InputImageScaling.Scale;

  internal ImageInputElement(InputImage inputComponent)
    : base(inputComponent)
  {
  }

  protected override void Initialize()
  {
    base.Initialize();

    Focusable = false;

    _imageElement = new ImageHitArea(this);
    Children.Add(_imageElement);
  }

  /// <summary>
  /// Stops a running animation; nothing happens for still images.
  /// </summary>
  internal override void ReleasePopup()
  {
    if (_isAnimated)
    {
      StopAnimate();
    }
  }

  /// <summary>
  /// Setting the same image does nothing. A new image only records whether it can animate; the
  /// animation itself starts at the next Render.
  /// </summary>
  internal Image Picture
  {
    get { return _imageElement.Image; }
    set
    {
      if (Picture != value)
      {
        // Must run before the new image is assigned, because StopAnimate unregisters Picture,
        // which at this point still returns the old image.
        StopAnimate();

        // A null picture is never animated. ImageAnimator.CanAnimate is true for images with
        // time-based frames.
        _isAnimated = value != null && ImageAnimator.CanAnimate(value);
        _imageElement.Image = value;

        Element.RaiseImageChanged();
      }
    }
  }

  /// <summary>
  /// A change calls ReapplyTheme, and ApplyStyles then writes the new alignment into the image
  /// element's style.
  /// </summary>
  internal InputImageAlignment Alignment
  {
    get { return _imageAlignment; }
    set
    {
      if (_imageAlignment != value)
      {
        _imageAlignment = value;

        ReapplyTheme();

        Element.RaiseImageAlignChanged();
      }
    }
  }

  /// <summary>
  /// Like Alignment, a change is carried into the image style by ReapplyTheme.
  /// </summary>
  internal InputImageScaling Scaling
  {
    get { return _imageScaling; }
    set
    {
      if (_imageScaling != value)
      {
        _imageScaling = value;

        ReapplyTheme();

        Element.RefreshBindings();
      }
    }
  }

  /// <summary>
  /// Unlike the HTML label, the setter assigns the value straight to the image element.
  /// </summary>
  internal override int ElementHeight
  {
    get
    {
      if (!_imageElement.AutoHeight)
      {
        return _imageElement.Height;
      }
      return -1;
    }
    set
    {
      _imageElement.Height = value;
    }
  }

  internal override int ElementWidth
  {
    get
    {
      if (!_imageElement.AutoWidth)
      {
        return _imageElement.Width;
      }
      return -1;
    }
    set
    {
      _imageElement.Width = value;
    }
  }

  internal override Element LayoutElement
  {
    get
    {
      return _imageElement;
    }
  }

  /// <summary>
  /// Theme path: applies this element's style, sizes the image element to the scaled image when
  /// nothing else fixes its size, then gives the image element its own style with the current
  /// alignment and scaling.
  /// </summary>
  internal override void ApplyStyles(InputPanelStyles theme)
  {
    ApplyComponentSize();

    InputStyleAdapter inputStyle = InputComponent.Style;
    base.Style = inputStyle.ApplyElementStyle(this, theme[XElementStyles.InputImage]);

    Image image = _imageElement.Image;
    InputComponent inputImage = InputComponent;

    // Sizes from the image only when there is an image, neither ElementHeight nor ElementWidth is
    // set, and on each axis the component either has no fixed size or is not Spread-aligned.
    if ((image != null) && (inputImage.ElementHeight < 0) && (inputImage.ElementWidth < 0) && (inputImage.Height < 0 || inputImage.EffectiveVerticalAlign != InputContentAlignment.Spread) && (inputImage.Width < 0 || inputImage.EffectiveHorizontalAlign != InputContentAlignment.Spread))
    {
      // Size the element to the scaled image
      Size size = theme.ScaleSize(image.Size);

      _imageElement.Width = size.Width;
      _imageElement.Height = size.Height;
    }

    // Cloned so that writing alignment and scaling does not change the theme's shared style.
    Style style = theme[XElementStyles.ImageElement].Clone();

    // The conversion goes through the underlying number, so the values of the two enums must
    // correspond.
    style.ImageAlignment = (ImageAlignment)(byte)_imageAlignment;
    style.ImageScaling = (ImageScaling)(byte)_imageScaling;

    _imageElement.Style = style;
  }

  /// <summary>
  /// Cache path with the same steps as the theme overload, using the cache's ScaleSize and
  /// ImageElement style.
  /// </summary>
  internal override void ApplyStyles(StyleHost.StyleSet cache)
  {
    ApplyComponentSize();

    InputStyleAdapter inputStyle = InputComponent.Style;
    base.Style = inputStyle.ApplyToAllStates(cache[CoreStyles.InputImage]);

    GetPaddedStyle();

    Image image = _imageElement.Image;
    InputComponent inputImage = InputComponent;

    if ((image != null) && (inputImage.ElementHeight < 0) && (inputImage.ElementWidth < 0) && (inputImage.Height < 0 || inputImage.EffectiveVerticalAlign != InputContentAlignment.Spread) && (inputImage.Width < 0 || inputImage.EffectiveHorizontalAlign != InputContentAlignment.Spread))
    {
      // Size the element to the scaled image
      Size size = cache.ScaleSize(image.Size);

      _imageElement.Width = size.Width;
      _imageElement.Height = size.Height;
    }

    Style style = cache[CoreStyles.ImageElement].Clone();

    style.ImageAlignment = (ImageAlignment)(byte)_imageAlignment;
    style.ImageScaling = (ImageScaling)(byte)_imageScaling;

    _imageElement.Style = style;
  }

  /// <summary>
  /// Resets automatically sized dimensions to -1 before the base layout, so the image element is
  /// laid out with automatic size again; then marks this element clean.
  /// </summary>
  public override void Layout(Graphics g)
  {
    if (_imageElement.AutoWidth)
    {
      _imageElement.Width = -1;
    }

    if (_imageElement.AutoHeight)
    {
      _imageElement.Height = -1;
    }

    base.Layout(g);

    SetDirty(false);
  }

  /// <summary>
  /// Animation is skipped in panel layout hit-test mode, which draws dashed bounds instead. A
  /// disabled element stops its animation. The first enabled render registers with
  /// ImageAnimator.Animate, and later renders call UpdateFrames to advance to the current frame.
  /// </summary>
  public override void Render(Graphics g, Rectangle bounds)
  {
    bool drawDebuggingBounds = IsPanelLayoutHitTest;

    if (_isAnimated && !drawDebuggingBounds)
    {
      if (!IsEnabled)
      {
        StopAnimate();
      } else
      {
        if (_isAnimating)
        {
          ImageAnimator.UpdateFrames();
        } else
        {
          ImageAnimator.Animate(Picture, OnAnimateComplete);
          _isAnimating = true;
        }
      }
    }

    base.Render(g, bounds);
    if (drawDebuggingBounds)
    {
      DrawBounds(g);
    }
  }

  /// <summary>
  /// Typed view of InputComponent; the cast fails if the component is not an InputImage.
  /// </summary>
  private InputImage Element
  {
    get { return (InputImage)InputComponent; }
  }

  /// <summary>
  /// Draws a dashed dark cyan outline around the image element's bounds.
  /// </summary>
  private void DrawBounds(Graphics g)
  {
    Rectangle rectangle = _imageElement.GetBounds(null);
    ControlPaint.DrawBorder(g, rectangle, Color.DarkCyan, ButtonBorderStyle.Dashed);
  }

  /// <summary>
  /// Unregisters only while registered, so repeated calls do nothing.
  /// </summary>
  private void StopAnimate()
  {
    if (_isAnimating)
    {
      ImageAnimator.StopAnimate(Picture, OnAnimateComplete);
      _isAnimating = false;
    }
  }

  /// <summary>
  /// ImageAnimator's frame-change callback. It stops the animation once the component has no panel,
  /// is disposed, has no owner, or this element is hidden. Otherwise it invalidates the panel so
  /// the next Render shows the new frame.
  /// </summary>
  private void OnAnimateComplete(object sender, EventArgs e)
  {
    InputComponent component = InputComponent;
    if (component.InputPanel == null || component.IsDisposed || component.Owner == null || !IsVisible)
    {
      StopAnimate();
      return;
    }

    component.InputPanel.Invalidate();
  }

  /// <summary>
  /// Hit-testable image element that reports clicks to the owning input component.
  /// </summary>
  private class ImageHitArea :
    ImageElement
  {
    private ImageInputElement _element;

    internal ImageHitArea(ImageInputElement element)
    {
      _element = element;
      HitTestable = true;
    }

    public override void OnClick(EventArgs e)
    {
      _element.InputComponent.RaiseClick(true);
    }
  }
}

/// <summary>
/// Non-focusable plain text label. Its EllipsisTextElement shortens the text to fit and keeps the
/// full text as a fallback tooltip.
/// </summary>
class LabelInputElement :
  XInputElement
{
  private EllipsisTextElement _outerTextElement;
  /// <summary>
  /// Default shows hotkey prefixes; written into the text style by ApplyStyles.
  /// </summary>
  private HotkeyPrefix _hotkeyPrefix = HotkeyPrefix.Show;
  private bool _wordWrap = true;

  internal LabelInputElement(InputLabel inputComponent)
    : base(inputComponent)
  {
  }

  protected override void Initialize()
  {
    base.Initialize();

    // RenderContent only shortens text while this flag is set.
    IsMouseCaptured = true;
    LineBreakMode = BreakType.None;
    Focusable = false;

    _outerTextElement = new EllipsisTextElement(this);
    _outerTextElement.Text = string.Empty;
    Children.Add(_outerTextElement);
  }

  internal override int ElementHeight
  {
    get
    {
      if (!_outerTextElement.AutoHeight)
      {
        return _outerTextElement.Height;
      }
      return -1;
    }
    set
    {
      _outerTextElement.Height = value;
    }
  }

  internal override int ElementWidth
  {
    get
    {
      if (!_outerTextElement.AutoWidth)
      {
        return _outerTextElement.Width;
      }
      return -1;
    }
    set
    {
      _outerTextElement.Width = value;
    }
  }

  internal override Element LayoutElement
  {
    get
    {
      return _outerTextElement;
    }
  }

  /// <summary>
  /// Stored directly on the text element, so the next render measures the new text.
  /// </summary>
  internal string LabelText
  {
    get { return _outerTextElement.Text; }
    set { _outerTextElement.Text = value; }
  }

  /// <summary>
  /// A change calls ReapplyTheme so the new prefix mode reaches the text style.
  /// </summary>
  internal HotkeyPrefix HotkeyMode
  {
    get
    {
      return _hotkeyPrefix;
    }
    set
    {
      if (_hotkeyPrefix != value)
      {
        _hotkeyPrefix = value;

        ReapplyTheme();
      }
    }
  }

  /// <summary>
  /// Controls both the text style and how EllipsisTextElement measures: when true, text is measured
  /// at the content width and only the height has to fit.
  /// </summary>
  internal bool WordWrap
  {
    get { return _wordWrap; }
    set
    {
      if (_wordWrap != value)
      {
        _wordWrap = value;

        ReapplyTheme();
      }
    }
  }

  /// <summary>
  /// Same colour rules as the HTML label: the "OuterText" style gets a disabled or resolved text
  /// colour and returns true; other names return false.
  /// </summary>
  protected override bool UpdateStyle(DynamicStyle dynamic, Element element)
  {
    StyleColorSet styleColors = ((InputPanelStyles)dynamic.Owner).InputStyle.ColorSet;

    if (dynamic.Name == "OuterText")
    {
      if (!element.IsEnabled)
      {
        dynamic.ForeColor = styleColors[StyleColor.DisabledText];
      } else
      {
        dynamic.ForeColor = InputComponent.Style.ResolveForeColor(styleColors[StyleColor.Text]);
      }
      return true;
    }
    return false;
  }

  /// <summary>
  /// Theme path: applies this element's style, then gives the text element a style with font
  /// overrides, word wrap and hotkey prefix.
  /// </summary>
  internal override void ApplyStyles(InputPanelStyles theme)
  {
    ApplyComponentSize();

    InputStyleAdapter inputStyle = InputComponent.Style;

    base.Style = inputStyle.ApplyElementStyle(this, theme[XCoreStyles.SpreadContents]);

    Style style = inputStyle.ApplyFontOverrides(theme[XCoreStyles.OuterText], true);
    style.WordWrap = WordWrap;
    style.HotkeyPrefix = _hotkeyPrefix;

    _outerTextElement.Style = style;
  }

  /// <summary>
  /// Cache path. The disabled sub-style gets the same word wrap and prefix settings, so a disabled
  /// label wraps and shows prefixes the same way.
  /// </summary>
  internal override void ApplyStyles(StyleHost.StyleSet cache)
  {
    ApplyComponentSize();

    InputStyleAdapter inputStyle = InputComponent.Style;

    base.Style = inputStyle.ApplyToAllStates(cache[CoreStyles.InputLabel]);

    GetPaddedStyle();

    Style style = inputStyle.GetTextStyle(cache, this, true);

    _outerTextElement.Style = style;

    style.WordWrap = WordWrap;
    style.HotkeyPrefix = _hotkeyPrefix;

    if (style.Disabled != null)
    {
      style.Disabled.WordWrap = WordWrap;
      style.Disabled.HotkeyPrefix = _hotkeyPrefix;
    }
  }

  private InputLabel Element
  {
    get { return (InputLabel)InputComponent; }
  }

  /// <summary>
  /// Same rule as the HTML label, applied to the plain label text.
  /// </summary>
  internal override bool ProcessCharInput(char keyChar)
  {
    return !(!IsEnabled || !IsVisible) && Control.IsMnemonic(keyChar, LabelText);
  }

  /// <summary>
  /// Same focus handoff as the HTML label: next sibling first, then the previous one, which is only
  /// tried from index 2 upward.
  /// </summary>
  internal override bool ProcessCharPreview(char keyChar)
  {
    ElementList elements = Parent.Children;
    int index = elements.IndexOf(this);

    if (-1 < index)
    {
      XInputElement input;
      if ((index < (elements.Count - 1)))
      {
        // Pick the next element
        input = elements[(index + 1)] as XInputElement;
        if (input != null && input.TryFocus(false))
        {
          return true;
        }
      }

      // Otherwise the previous element
      if ((1 < index))
      {
        input = elements[(index - 1)] as XInputElement;
        if (input != null && input.TryFocus(false))
        {
          return true;
        }
      }
    }

    return false;
  }

  /// <summary>
  /// Text element that replaces the end of its text with '…' until it fits and forwards clicks to
  /// the component.
  /// </summary>
  private class EllipsisTextElement :
    TextElement
  {
    private LabelInputElement _element;

    internal EllipsisTextElement(LabelInputElement element)
    {
      _element = element;
      HitTestable = true;
    }

    public override void OnClick(EventArgs e)
    {
      _element.InputComponent.RaiseClick(true);
    }

    /// <summary>
    /// Repeatedly measures the current text, inflated by the style, and stops once the height fits
    /// and either wrapping is on or the width fits. Each failed attempt drops a character and
    /// writes '…' in the last remaining position. Text of length 0 or 1 is never shortened, and the
    /// loop ends with a single '…' at the latest.
    /// </summary>
    public override void RenderContent(Graphics g, Rectangle bounds)
    {
      string text = Text;
      Style renderStyle = RenderStyle;

      bool toolTipSet = false;

      if ((_element.IsMouseCaptured))
      {
        StringBuilder stringBuilder = new StringBuilder(text);
        int lastIndex = text.Length;

        // -1 measures without a width limit, for single-line text.
        int width = _element.WordWrap ? ContentBounds.Width : -1;
        while (lastIndex > 1)
        {
          Rectangle rectangle = Rectangle.Empty;
          rectangle.Size = Measure(renderStyle, g, text, width);
          rectangle = renderStyle.Inflate(rectangle);

          if ((rectangle.Height <= Height) && ((_element.WordWrap) || (rectangle.Width <= Width)))
          {
            break;
          }

          // The tooltip gets the full, unshortened text, and only on the first attempt that fails.
          // Text that fits at once clears the tooltip at the end instead.
          if (!toolTipSet)
          {
            _element.FallbackToolTipText = InputUtil.StringToToolTip(text);

            toolTipSet = true;
          }

          lastIndex--;

          // Does the character before the (last) index signify the beginning of a hotkey?
          bool mnemonicSign = true;
          // Counts the run of '&' just before the position that will hold '…'. An odd count means
          // an unpaired hotkey prefix would precede the ellipsis. For example, "Save &As" cut to 7
          // characters leaves a single '&' at index 5, so one more character is dropped and the
          // result is "Save …" rather than "Save &…". A doubled "&&" is a literal ampersand and is
          // kept.
          int index = (lastIndex - 2);
          while (0 <= index && stringBuilder[index] == '&')
          {
            index--;
            mnemonicSign = !mnemonicSign;
          }

          // The actual end of the string is a bit further back
          if (!mnemonicSign)
          {
            lastIndex--;
          }

          // Clip text at given index
          stringBuilder.Length = lastIndex;
          // Earlier ellipses lie beyond the new length, so only one '…' remains.
          stringBuilder[lastIndex - 1] = '…';

          text = stringBuilder.ToString();
        }
      }

      if (!toolTipSet)
      {
        _element.FallbackToolTipText = string.Empty;
      }

      base.RenderContent(renderStyle, g, text, bounds);
    }
  }
}

/// <summary>
/// Panel that positions XInputElement children and, outside design mode, draws error frames around
/// inputs that carry tooltip text.
/// </summary>
class InputPanelLayout :
  BasePanel
{
  private XInputPanel _owner;
  /// <summary>
  /// One style reused for every error frame; its colour and corners are refreshed on each render.
  /// </summary>
  private Style _borderStyle;

  internal InputPanelLayout(XInputPanel owner)
  {
    _owner = owner;

    _borderStyle = new Style();
    _borderStyle.GradientMode = GradientMode.VertDD;

    HitTestable = true;
  }

  /// <summary>
  /// Runs only when dirty. AlignBreaks must follow LayoutChildren because it only moves the Top of
  /// items already positioned.
  /// </summary>
  public override void Layout(Graphics g)
  {
    if (IsDirty)
    {
      LayoutChildren(g);
      AlignBreaks();

      SetDirty(false);
    }
  }

  /// <summary>
  /// Frames are drawn after the normal content, only when the owning panel is visible, not in
  /// design mode, and the frame thickness is non-zero. Corners are empty when a style is applied
  /// and otherwise built from the thickness.
  /// </summary>
  public override void RenderContent(Graphics g, Rectangle bounds)
  {
    base.RenderContent(g, bounds);

    BrataRel brataRel = _owner.OwningPanel;

    int borderThickness = brataRel.errorFrameThicknessValue;

    if (brataRel.Visible && !brataRel.IsDesignMode && borderThickness != 0)
    {
      _borderStyle.BackColor = brataRel.errorFrameColorValue;

      _borderStyle.Corners = brataRel.IsStyleApplied ? Corners.Empty : new Corners(borderThickness);

      foreach (Element element in Children)
      {
        XInputElement input = element as XInputElement;
        if (input != null)
        {
          RenderFlipBorders(g, input, borderThickness);
        }
      }
    }
  }

  /// <summary>
  /// Frames the inputs wrapped in grid and flow containers first, recursively, then the element
  /// itself if it is visible and has non-empty CustomToolTipText. The frame rectangle is the layout
  /// element's bounds grown by the thickness on every side: thickness 2 turns a 100×20 box into
  /// 104×24 starting 2 pixels up and left.
  /// </summary>
  private void RenderFlipBorders(Graphics g, XInputElement element, int borderThickness)
  {
    GridPanelElement container1 = element as GridPanelElement;
    if (container1 != null)
    {
      foreach (Element wrappedElement in container1.GetChildElements())
      {
        XInputElement wrappedInput = wrappedElement as XInputElement;
        if (wrappedInput != null)
        {
          RenderFlipBorders(g, wrappedInput, borderThickness);
        }
      }
    }

    FlowPanelElement container2 = element as FlowPanelElement;
    if (container2 != null)
    {
      foreach (Element wrappedElement in container2.GetChildElements())
      {
        XInputElement wrappedInput = wrappedElement as XInputElement;
        if (wrappedInput != null)
        {
          RenderFlipBorders(g, wrappedInput, borderThickness);
        }
      }
    }

    if (element != null)
    {
      XInputElement hostedElement = element;
      if (hostedElement.Visible && (0 < hostedElement.CustomToolTipText.Length))
      {
        // Expand the bounds to make the border visible
        Rectangle outerBounds = hostedElement.LayoutElement.GetBounds(null);
        outerBounds.Inflate(borderThickness, borderThickness);

        hostedElement.RenderContent(_borderStyle, g, null, outerBounds);
      }
    }
  }

  /// <summary>
  /// Positions every child in one pass. contentLeft and yColumnTop are the left edge and top of the
  /// current column, xAlpha is the rightmost edge reached, used to start the next column, yBravo is
  /// the bottom of the current column, and yAlpha is the bottom of everything placed so far. Every
  /// child must be an XInputElement, or the cast throws.
  /// </summary>
  protected override void LayoutChildren(Graphics g)
  {
    Size spacing = RenderStyle.ChildSpacing;

    BrataRel brataRel = _owner.OwningPanel;
    int indentWidth = brataRel.Zoom(brataRel.GroupIndent);
    bool isDesignMode = brataRel.IsDesignMode;

    Rectangle clientRectangle = ContentBounds;
    int contentLeft = clientRectangle.X;

    int xAlpha = contentLeft;
    int yColumnTop = clientRectangle.Y;

    int yAlpha = yColumnTop;
    int yBravo = yColumnTop;

    bool firstElement = true;

    bool horizontalLayoutConfinement = false;

    ElementList children = Children;
    // Ordinary items are indented by the zoomed group indent; headers start at the left edge.
    Point location = new Point(contentLeft + indentWidth, clientRectangle.Y);

    // Collapsed items are skipped without moving the position; outside design mode, Hidden items
    // are placed but made invisible.
    for (int i = 0; i < children.Count; i++)
    {
      XInputElement item = (XInputElement)children[i];

      // Non-visible (yet present) elements are positioned as well.
      Visibility hiddenValue = Visibility.Visible;
      if (!isDesignMode)
      {
        hiddenValue = item.InputComponent.Visibility;
      }

      if (hiddenValue != Visibility.Collapsed)
      {
        bool acceptsSizing = false;

        // Headers and auto-width items get automatic width here and a final width in the second
        // pass; they also reset the column to the left edge.
        if (item is GroupHeaderElement || item.IsWidthAutoAdjusted)
        {
          item.Width = -1;

          // Start at the left edge again
          contentLeft = clientRectangle.X;

          xAlpha = contentLeft;
        }

        GroupHeaderElement groupHeader = item as GroupHeaderElement;
        // A header goes below everything laid out so far, with a gap of half the indent unless it
        // is the first item (indent 20 gives 10 pixels), and starts a fresh column top.
        if (groupHeader != null)
        {
          acceptsSizing = true;

          location.X = clientRectangle.X;

          location.Y = yAlpha;
          if (!firstElement)
          {
            location.Y += indentWidth / 2;
          }

          yColumnTop = yAlpha = location.Y;
          yBravo = yColumnTop;

          // While the last header's IsTabStop is true, the non-header items after it are hidden
          // and not positioned until the next header.
          horizontalLayoutConfinement = groupHeader.IsTabStop;
        } else
        {
          if (horizontalLayoutConfinement)
          {
            item.Visible = false;
            continue;
          }

          item.Visible = hiddenValue == Visibility.Visible;
        }

        firstElement = false;

        // Dirty items are laid out before their size is read.
        if (item.IsDirty)
        {
          item.Layout(g);
        }

        item.Location = location;

        yAlpha = Math.Max(yAlpha, location.Y + item.Height);
        yBravo = Math.Max(yBravo, location.Y + item.Height);

        BreakType breakType = item.LineBreakMode;

        // Headers and auto-width items do not widen xAlpha. Any other item ends its row when the
        // next non-collapsed item is a header or auto-width item, whatever its own break mode.
        if (!acceptsSizing && !item.IsWidthAutoAdjusted)
        {
          xAlpha = Math.Max(xAlpha, location.X + item.Width);

          if (ApplyAutoWrap(children, i, isDesignMode))
          {
            breakType = BreakType.Row;
          }
        }

        switch (breakType)
        {
          case BreakType.None:
            location.X += item.Width + spacing.Width;
            break;

          // For example, items 20 and 30 high at y 0 with spacing 4 start the next row at y 34.
          case BreakType.Row:
            if (!acceptsSizing && !item.IsWidthAutoAdjusted)
            {
              xAlpha = Math.Max(xAlpha, location.X + item.Width);
            }
            location.X = contentLeft + indentWidth;
            location.Y = yBravo + spacing.Height;
            yAlpha = Math.Max(yAlpha, location.Y);
            break;

          // The new column starts to the right of the widest item so far, at the current column
          // top.
          case BreakType.Column:
            // Set up an entirely new column
            contentLeft = xAlpha + spacing.Width;
            yAlpha = Math.Max(yAlpha, yBravo + spacing.Height);
            location = new Point(contentLeft + indentWidth, yColumnTop);

            yBravo = location.Y;
            break;

          case BreakType.Group:
            // Start a new group below everything laid out so far
            contentLeft = clientRectangle.X;

            xAlpha = contentLeft;
            location.X = contentLeft + indentWidth;

            location.Y = yAlpha;
            yColumnTop = yAlpha;
            yBravo = location.Y;
            break;
        }

        // After a header, the column top becomes the position its break produced, so columns
        // started later in the group begin below the header.
        if (acceptsSizing)
        {
          yColumnTop = location.Y;
        }
      }
    }

    // First sizing pass, giving the natural width before headers and auto-width items are
    // stretched.
    SizeToContent(g, false);

    clientRectangle = ContentBounds;
    int elementsWrapWidth = clientRectangle.Width;

    Rectangle r = _owner.RenderStyle.Deflate(brataRel.ClientRectangle);
    int panelWrapWidth = r.Width;

    // A visible vertical scroll bar takes its width plus 2 pixels from the panel width and 2
    // pixels from the content width.
    if (_owner.ScrollBarVertical.Visible)
    {
      panelWrapWidth -= (_owner.ScrollBarVertical.Width + 2);
      elementsWrapWidth -= 2;
    }

    // Without AutoSize, stretched items span the wider of the content and the visible panel; with
    // AutoSize, only the content width is used.
    if (!_owner.OwningPanel.AutoSize)
    {
      clientRectangle.Width = Math.Max(elementsWrapWidth, panelWrapWidth);
    }

    // Computed once from the first qualifying item. Headers get the full width and auto-width
    // items lose an indent on both sides: a width of 400 with indent 20 gives 360.
    int horizontalLineWidth = -1;

    foreach (XInputElement item in children)
    {
      if ((item is GroupHeaderElement && (isDesignMode || item.InputComponent.Visibility != Visibility.Collapsed)) || item.IsWidthAutoAdjusted)
      {
        if (horizontalLineWidth < 0)
        {
          horizontalLineWidth = clientRectangle.Width;
        }

        if (item.IsWidthAutoAdjusted)
        {
          item.Width = horizontalLineWidth - (indentWidth * 2);
        } else
        {
          item.Width = horizontalLineWidth;
        }

        item.Layout(g);
      }
    }

    // Second sizing pass, since the stretched items change the bounds.
    SizeToContent(g, false);

    // With AutoSize, the owning panel is resized to the element panel plus the owner's margins and
    // padding and the panel's padding. SetSizeInternal is only called when the size actually
    // differs.
    if (_owner.OwningPanel.AutoSize)
    {
      Size elementPanelSize = Size;

      elementPanelSize.Width += _owner.Style.Margins.Width + _owner.Style.Padding.Width + _owner.OwningPanel.Padding.Size.Width;
      elementPanelSize.Height += _owner.Style.Margins.Height + _owner.Style.Padding.Height + _owner.OwningPanel.Padding.Size.Height;

      // Adjust the panel size
      if (elementPanelSize != _owner.OwningPanel.Size)
      {
        _owner.OwningPanel.SetSizeInternal(elementPanelSize);
      }
    }

    // Right-to-left support
    if (brataRel.IsRightToLeft)
    {
      Rectangle bounds = this.Bounds;

      int availableWidth = bounds.Width + (_owner.ScrollBarVertical.Visible ? 2 : 0);

      foreach (XInputElement item in children)
      {
        if (isDesignMode || item.InputComponent.Visibility != Visibility.Collapsed)
        {
          item.Left = availableWidth - item.Left - item.Width;
        }
      }
    }

    // Lays out every child again after its final position and width are known.
    foreach (Element element in Children)
    {
      element.Layout(g);
    }
  }

  /// <summary>
  /// Only for AutoSize. The size covers the right and bottom edges of children that are visible or
  /// Hidden, so Hidden items reserve space while collapsed or confined ones do not. The result is
  /// made relative to the content origin; with no such children, an empty size is passed.
  /// </summary>
  protected override void SizeToContent(Graphics g, bool force)
  {
    if (AutoSize)
    {
      Size sizeToContentSize = Size.Empty;

      bool anyVisibleElements = false;

      foreach (XInputElement child in Children)
      {
        if (child.Visible || child.InputComponent.Visibility == Visibility.Hidden)
        {
          Rectangle elementBounds = child.Bounds;
          sizeToContentSize.Width = Math.Max(sizeToContentSize.Width, elementBounds.Right);
          sizeToContentSize.Height = Math.Max(sizeToContentSize.Height, elementBounds.Bottom);

          anyVisibleElements = true;
        }
      }

      if (anyVisibleElements)
      {
        Rectangle bounds = ContentBounds;
        sizeToContentSize.Width -= bounds.X;
        sizeToContentSize.Height -= bounds.Y;
      }

      base.SizeToContent(g, force, sizeToContentSize);
    }
  }

  /// <summary>
  /// Centres items that share a row vertically. Starting at a non-collapsed item whose effective
  /// break is None, it scans forward to the first item that breaks (Row, Column or Group) or, if
  /// none does, to the last child. It then centres every item in that range between the lowest top
  /// and the highest bottom: items 20 and 30 high at top 0 move the 20-high one to top 5.
  /// </summary>
  private void AlignBreaks()
  {
    bool isDesignMode = _owner.OwningPanel.IsDesignMode;
    ElementList children = Children;

    for (int i = 0; i < children.Count - 1; i++)
    {
      XInputElement item = (XInputElement)children[i];

      if (isDesignMode || item.InputComponent.Visibility != Visibility.Collapsed)
      {
        BreakType breakType = item.LineBreakMode;

        if (breakType != BreakType.Row && ApplyAutoWrap(children, i, isDesignMode))
        {
          breakType = BreakType.Row;
        }

        if (breakType == BreakType.None)
        {
          int row;
          // Find next breaks
          for (row = i + 1; row < children.Count - 1; row++)
          {
            item = (XInputElement)children[row];

            if (isDesignMode || item.InputComponent.Visibility != Visibility.Collapsed)
            {
              breakType = item.LineBreakMode;

              if (breakType != BreakType.Row && ApplyAutoWrap(children, row, isDesignMode))
              {
                breakType = BreakType.Row;
              }

              if (breakType != BreakType.None)
              {
                break;
              }
            }
          }

          // Find lowest top and highest bottom
          int topmost = children[i].Top;

          int bottommost = topmost + children[i].Height;
          for (int j = i + 1; j <= row; j++)
          {
            item = (XInputElement)children[j];

            if (isDesignMode || item.InputComponent.Visibility != Visibility.Collapsed)
            {
              topmost = Math.Min(topmost, item.Top);
              bottommost = Math.Max(bottommost, item.Top + item.Height);
            }
          }

          // Center the elements of the row vertically
          for (int j = i; j <= row; j++)
          {
            item = (XInputElement)children[j];

            if (isDesignMode || item.InputComponent.Visibility != Visibility.Collapsed)
            {
              item.Top = topmost + (bottommost - topmost - item.Height) / 2;
            }
          }
          // Continues after the item that ended the row; the loop's increment moves past it.
          i = row;
        }
      }
    }
  }

  // Checks whether the next laid out element starts a row of its own
  private static bool ApplyAutoWrap(ElementList children, int ix, bool isDesignMode)
  {
    // Collapsed items are skipped except in design mode; returns false when no later item counts.
    for (int next = ix + 1; next < children.Count; next++)
    {
      XInputElement item = (XInputElement)children[next];

      if (isDesignMode || item.InputComponent.Visibility != Visibility.Collapsed)
      {
        return item is GroupHeaderElement || item.IsWidthAutoAdjusted;
      }
    }

    return false;
  }
}
