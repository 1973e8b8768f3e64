/*
 * Builds the header strip of a splitter panel from theme styles and turns clicks on it into the
 * panel's header events. HeaderPanel holds a HeaderBar with the truncating caption, a row with the
 * close button, and a line panel for the bottom edge. Each ApplyStyle call copies the text,
 * colors, font, padding, corners and heights from the container and panel settings. HeaderBar lets
 * the panel's DrawHeader handlers paint first, and it skips its own children when a handler
 * reports the drawing finished.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Framework;
using C1.Win.C1SplitContainer;

internal class HeaderPanel : DockPanel {
  private C1SplitterPanel panel;
  private EllipsisTextElement textElement;
  private HeaderBar headerBar;
  private CloseButtonElement closeButtonElement;
  private RowPanel closeButtonContainer;
  private FixedLinePanel fixedLine;

  internal HeaderPanel(C1SplitterPanel panel) {
    this.panel = panel;
    closeButtonContainer = new RowPanel();
    closeButtonElement = new CloseButtonElement(panel);
    headerBar = new HeaderBar(panel);
    textElement = new EllipsisTextElement(headerBar);
    fixedLine = new FixedLinePanel(panel, false);

    headerBar.Children.Add(textElement);
    closeButtonContainer.Children.Add(closeButtonElement);

    // Children are added as line, close-button row, then bar, and the bar takes whatever space is
    // left.
    AddChild(fixedLine, DockStyle.Bottom);
    AddChild(closeButtonContainer, DockStyle.Right);
    AddChild(headerBar, DockStyle.Fill);
  }

  public C1SplitterPanel SplitterPanel {
    get {
      return panel;
    }
  }
  
  internal void ApplyStyle(SplitContainerTheme styleProvider) {
    var splitContainer = panel.SplitContainer;

    textElement.Text = panel.Text;

    // The header background takes the container's splitter color and corner radius rather than the
    // theme's values.
    var style = styleProvider[ScStyles.PanelHeader];
    style.BackColor = splitContainer.SplitterColor;
    style.Corners = (Corners)splitContainer.Corners;
    Style = style;

    // Release the bold font created for the previous text style.
    var textElementStyle = textElement.Style;
    // The bold font made on the previous call is disposed here. Disabled.Font is cleared too
    // because it points to that same instance, so no disposed font is left attached to the style.
    if (textElementStyle != null && textElementStyle.Font != null) {
      textElementStyle.Font.Dispose();
      textElementStyle.Font = null;
      if (textElementStyle.Disabled != null)
        textElementStyle.Disabled.Font = null;
    }

    var align = panel.HeaderTextAlign;

    // Setup text element style.
    style = styleProvider[ScStyles.PanelHeaderText].Clone();
    switch (align) {
    case PanelTextAlign.Left: style.HorizontalAlignment = Alignment.Near; break;
    case PanelTextAlign.Right: style.HorizontalAlignment = Alignment.Far; break;
    case PanelTextAlign.Center: style.HorizontalAlignment = Alignment.Center; break;
    }
    // An empty header fore color falls back to the container's ForeColor.
    var color = panel.GetEffectiveHeaderForeColor();
    if (color.IsEmpty)
      color = splitContainer.ForeColor;
    style.ForeColor = color;
    // A new Font is created on every call while BoldHeaderFont is set. The disposal step above
    // releases it on the next call.
    if (splitContainer.BoldHeaderFont) {
      style.Font = new Font(splitContainer.Font, splitContainer.Font.Style | FontStyle.Bold);
      style.Disabled.Font = style.Font;
    }
    textElement.Style = style;
    
    // Setup Text cell.
    style = styleProvider[ScStyles.PanelTextCell].Clone();
    // The first two corner values come from the container. The second is zero while the close
    // button is shown, because the button cell below rounds that corner instead.
    style.Corners = new Corners(splitContainer.Corners, panel.ShowCloseButton ? 0 :splitContainer.Corners , 0, 0);
    switch (align) {
      // The side the text is aligned to gets the scaled HeaderTextOffset, and the other side gets
      // 3 scaled pixels. Centered text gets 3 on both sides.
      case PanelTextAlign.Left: style.Padding = new Thickness(ScUtil.Scale(splitContainer.HeaderTextOffset), 0, ScUtil.Scale(3), 0); break;
      case PanelTextAlign.Right: style.Padding = new Thickness(ScUtil.Scale(3), 0, ScUtil.Scale(splitContainer.HeaderTextOffset), 0); break;
      case PanelTextAlign.Center: style.Padding = new Thickness(ScUtil.Scale(3), 0, ScUtil.Scale(3), 0); break;
    }
    color = panel.GetEffectiveHeaderBackColor();
    if (color.IsEmpty)
      color = Color.Transparent;
    style.BackColor = color;
    headerBar.Style = style;

    // Setup close button style.
    var closeButtonStyle = panel.CloseButtonStyle;
    var closeButtonImageSize = closeButtonStyle.CloseImage.Size;
    // This is half the space left beside the image, computed with a shift. For example, with
    // HeaderHeight 24 and an image width of 10, the result is 7, and a 10x10 image becomes a 17x17
    // button.
    var buttonCellPadding = ((splitContainer.HeaderHeight - closeButtonImageSize.Width) >> 1);
    closeButtonImageSize.Width += buttonCellPadding;
    closeButtonImageSize.Height += buttonCellPadding;

    // Setup button cell visibility.
    closeButtonContainer.Visible = panel.ShowCloseButton;

    // Setup button cell style.
    style = styleProvider[ScStyles.CloseButtonCell].Clone();
    // Right-to-left puts the button on the other side, so it rounds the other top corner.
    if (RightToLeft)
      style.Corners = new Corners(splitContainer.Corners, 0, 0, 0);
    else
      style.Corners = new Corners(0, splitContainer.Corners, 0, 0);
    // The right padding is half of the cell padding computed above: 7 becomes 3 by integer
    // division.
    style.Padding = new Thickness(ScUtil.Scale(2), 0, buttonCellPadding/2, 0);
    style.BackColor = panel.GetEffectiveHeaderButtonBackColor();
    closeButtonContainer.Style = style;
    
    // Setup button style.
    style = styleProvider[ScStyles.CloseButton].Clone();
    style.BackImage = closeButtonStyle.CloseImage;
    style.BackColor = closeButtonStyle.ResolveBackColor();
    style.BorderColor = closeButtonStyle.ResolveBorderColor();
    style.Border = (Thickness)closeButtonStyle.ResolveBorder();
    style.Hot.BackImage = closeButtonStyle.Hot.CloseImage;
    style.Hot.BackColor = closeButtonStyle.Hot.ResolveBackColor();
    style.Hot.BorderColor = closeButtonStyle.Hot.ResolveBorderColor();
    style.Hot.Border = (Thickness)closeButtonStyle.Hot.ResolveBorder();
    style.Pressed.BackImage = closeButtonStyle.Pressed.CloseImage;
    style.Pressed.BackColor = closeButtonStyle.Pressed.ResolveBackColor();
    style.Pressed.BorderColor = closeButtonStyle.Pressed.ResolveBorderColor();
    style.Pressed.Border = (Thickness)closeButtonStyle.Pressed.ResolveBorder();
    closeButtonElement.Style = style;
    closeButtonElement.Size = closeButtonImageSize;

    // Setup dependencies.
    if (splitContainer.LineBelowHeader) {
      // A HeaderLineWidth of 0 means the container's FixedLineWidth is used instead. The bar
      // shrinks by the line width, clamped at 0; for example, 24 minus 1 gives 23.
      var headerLineWidth = splitContainer.HeaderLineWidth;
      if (headerLineWidth == 0)
        headerLineWidth = splitContainer.FixedLineWidth;
      headerBar.Height = Math.Max(0, splitContainer.HeaderHeight - headerLineWidth); // Height without line below header.
      style = styleProvider[ScStyles.FixedLine].Clone();
      style.BackColor = panel.GetEffectiveHeaderLineColor();
      fixedLine.Height = headerLineWidth;
      fixedLine.Style = style;
      // The Parent checks keep repeated calls from adding the line twice or removing it when it is
      // absent.
      if (fixedLine.Parent == null)
        Children.Add(fixedLine);
    } else {
      headerBar.Height = splitContainer.HeaderHeight; // Full header height.
      if (fixedLine.Parent != null)
        Children.Remove(fixedLine);
    }
  }

  /// <summary>
  /// At run time this raises HeaderClick for an enabled panel. In design mode it selects the panel
  /// through the designer's ISelectionService, if the panel is sited.
  /// </summary>
  public override void OnClick(EventArgs e) {
    base.OnClick(e);
    if (!panel.IsInDesignMode) {
      if (panel.Enabled)
        panel.RaiseHeaderClick();
    } else if (panel.Site != null) {
      var selectionService = (System.ComponentModel.Design.ISelectionService)panel.Site.GetService(typeof(System.ComponentModel.Design.ISelectionService));
      if (selectionService != null)
        selectionService.SetSelectedComponents(new IComponent[] { panel }, System.ComponentModel.Design.SelectionTypes.Auto);
    }
  }

  public override void OnDoubleClick(EventArgs e) {
    base.OnDoubleClick(e);
    if (!panel.IsInDesignMode && panel.Enabled)
      panel.RaiseHeaderDoubleClick();
  }
}

internal class HeaderBar : RowPanel, EllipsisHostElement, IToolTipElement {
  private C1SplitterPanel panel;
  private bool isDrawn;
  private string toolTipText = string.Empty;

  internal HeaderBar(C1SplitterPanel panel) {
    HitTestable = true;
    this.panel = panel;
  }

  bool EllipsisHostElement.Truncate {
    get {
      return true;
    }
  }

  /// <summary>
  /// The ellipsis text element hands its full text here, and that text becomes the tooltip.
  /// </summary>
  void EllipsisHostElement.SetHtmlText(string helpString) {
    toolTipText = helpString;
  }

  string IToolTipElement.ToolTipText {
    get {
      return toolTipText;
    }
  }

  public override void RenderContent(Graphics g, Rectangle rect) {
    base.RenderContent(g, rect);
    // Only draw in drawing zone, as it may be called from the preview.
    Region savedClip = g.Clip;
    g.IntersectClip(rect);
    var args = new DrawHeaderEventArgs(g, rect);
    panel.RaiseDrawHeader(args);
    // Finished set by a handler suppresses the caption in RenderChildren.
    isDrawn = args.Finished;
    g.Clip = savedClip;
  }

  public override void RenderChildren(Graphics g, Rectangle rect) {
    if (!isDrawn)
      base.RenderChildren(g, rect);
  }

  public override void OnClick(EventArgs e) {
    if (panel.Enabled)
      panel.RaiseHeaderClick();
    base.OnClick(e);
  }

  public override void OnDoubleClick(EventArgs e) {
    if (panel.Enabled)
      panel.RaiseHeaderDoubleClick();
    base.OnDoubleClick(e);
  }
}
