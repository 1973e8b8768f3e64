/*
 * Provides the interactive parts around a splitter panel: the collapsing strip and its toggle
 * handle, the close button, the host that assembles a panel's frame, and the base for draggable
 * splitters. PanelHost2.ApplyStyle rebuilds its children on every call. It adds the collapsing
 * area only when HasVisiblePanelAbove is true, and the bordered content area with its header only
 * while the panel is visible. The handle flips panel visibility on click and picks its image and
 * tooltip from that state. SplitterElement tracks a left-button drag and leaves the actual move to
 * subclasses through OnDrag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.C1SplitContainer;

internal class CollapsingAreaPanel : RowPanel {
  private C1SplitterPanel panel;
  private CollapsingHandle2 handle;

  internal CollapsingAreaPanel(C1SplitterPanel panel) {
    this.panel = panel;
    handle = new CollapsingHandle2(panel);
    Children.Add(handle);
  }
  
  internal void ApplyStyle(SplitContainerTheme styleProvider) {
    var style = styleProvider[ScStyles.CollapsingArea].Clone();
    var splitContainer = panel.SplitContainer;
    style.BackColor = splitContainer.CollapsingAreaColor;
    // A side-docked panel gets the strip as a column of CollapsingHandleSize width. Any other dock
    // gets a row of that height.
    if (panel.IsSideDocked)
      Width = splitContainer.CollapsingHandleSize;
    else
      Height = splitContainer.CollapsingHandleSize;
    Style = style;
    
    handle.ApplyStyle(styleProvider);
  }
}

internal class CollapsingHandle2 : RowPanel, IToolTipElement {
  private C1SplitterPanel panel;

  internal CollapsingHandle2(C1SplitterPanel panel) {
    this.panel = panel;
    HitTestable = true;
  }

  string IToolTipElement.ToolTipText {
    get {
      // Panel-level text wins, and the container text is used when the panel's text is empty.
      // Every "{0}" is replaced by the panel text and the result trimmed; for example, "Collapse
      // {0}" with empty panel text gives "Collapse".
      var text = string.Empty;
      var splitContainer = panel.SplitContainer;
      if (splitContainer != null) {
        // A visible panel is expanded, so it shows the collapsing tooltip. A hidden panel shows
        // the collapsed tooltip.
        if (panel.Visible) {
          text = panel.CollapsingToolTip;
          if (text.Length == 0)
            text = splitContainer.CollapsingToolTip;
        } else {
          text = panel.CollapsedToolTip;
          if (text.Length == 0)
            text = splitContainer.CollapsedToolTip;
        }
        if (text.Contains("{0}"))
          text = text.Replace("{0}", panel.Text).Trim();
      }
      return text;
    }
  }

  internal void ApplyStyle(SplitContainerTheme styleProvider) {
    var style = styleProvider[ScStyles.CollapsingHandle].Clone();
    Image image = null;

    var localPanel = panel;
    var splitContainer = localPanel.SplitContainer;
    var collapsed = !localPanel.Visible;
    // Each dock side uses one image pair from the container, switched by the collapsed state. For
    // example, a Left panel shows HorizontalImageSecond when expanded and HorizontalImageFirst
    // when collapsed.
    switch (localPanel.Dock) {
    case PanelDockStyle.Left:
      image = collapsed ? splitContainer.HorizontalImageFirst : splitContainer.HorizontalImageSecond;
      break;
    case PanelDockStyle.Right:
      image = collapsed ? splitContainer.HorizontalImageFourth : splitContainer.HorizontalImageThird;
      break;
    case PanelDockStyle.Top:
      image = collapsed ? splitContainer.VerticalImageFirst : splitContainer.VerticalImageSecond;
      break;
    case PanelDockStyle.Bottom:
      image = collapsed ? splitContainer.VerticalImageFourth : splitContainer.VerticalImageThird;
      break;
    }

    style.BackImage = image;
    // The handle is sized exactly to the chosen image.
    Width = image.Width;
    Height = image.Height;
    Style = style;
  }

  public override void OnClick(EventArgs e) {
    // The handle flips visibility directly and does not call the base OnClick.
    panel.Visible = !panel.Visible;
  }
}

internal class CloseButtonElement : ButtonElement, IToolTipElement {
  private C1SplitterPanel panel;
  private bool isMouseDown;

  internal CloseButtonElement(C1SplitterPanel panel) {
    this.panel = panel;
  }

  string IToolTipElement.ToolTipText {
    get {
      // The panel's own tooltip is used unless empty, in which case the container's tooltip
      // applies.
      var toolTip = panel.CloseButtonToolTip;
      if (toolTip.Length == 0)
        toolTip = panel.SplitContainer.CloseButtonToolTip;
      return toolTip;
    }
  }

  protected override void OnClick() {
    if (panel.Enabled)
      panel.RaiseCloseButtonClick();
  }

  /// <summary>
  /// A press starts only on an enabled, hot button. isMouseDown records that the left button went
  /// down here.
  /// </summary>
  public override void OnMouseDown(MouseEventArgs e) {
    if (IsEnabled && IsHot) {
      if (e.Button == MouseButtons.Left)
        isMouseDown = true;
      base.OnMouseDown(e);
    }
  }

  public override void OnMouseMove(MouseEventArgs e) {
    base.OnMouseMove(e);

    // During a press, hot and pressed follow whether the pointer is over the button, so moving off
    // it shows the button released.
    if (isMouseDown)
      IsHot = IsPressed = ScUtil.IsElementHot(this);
  }

  public override void OnMouseUp(MouseEventArgs e) {
    // A click fires only when a left-button release ends a press that began here and the pointer
    // is still over the button. Any left release clears the press flag.
    if (IsPressed && e.Button == MouseButtons.Left) {
      if (isMouseDown && ScUtil.IsElementHot(this))
        OnClick();
      IsPressed = false;
    }

    if (e.Button == MouseButtons.Left)
      isMouseDown = false;
  }
}

internal class PanelHost2 : DockPanel {
  private C1SplitterPanel panel;
  private DockPanel dockPanel;
  private CollapsingAreaPanel collapsingArea;
  private HeaderPanel headerPanel;

  internal PanelHost2(C1SplitterPanel panel) {
    this.panel = panel;

    dockPanel = new DockPanel();
    collapsingArea = new CollapsingAreaPanel(panel);
    headerPanel = new HeaderPanel(panel);
  }

  internal C1SplitterPanel SplitterPanel {
    get {
      return panel;
    }
  }
  
  internal void ApplyStyle(SplitContainerTheme styleProvider) {
    // Both child lists are cleared first, so repeated calls rebuild the layout instead of
    // accumulating children.
    Children.Clear();
    dockPanel.Children.Clear();

    Style = styleProvider[ScStyles.PanelHost];

    // Add the collapsing area if required.
    if (panel.HasVisiblePanelAbove()) {
      collapsingArea.ApplyStyle(styleProvider);
      // The strip docks on the edge opposite the panel's dock side; for example, a Left panel gets
      // it on the right.
      switch (panel.Dock) {
      case PanelDockStyle.Left:
        AddChild(collapsingArea, DockStyle.Right);
        break;
      case PanelDockStyle.Right:
        AddChild(collapsingArea, DockStyle.Left);
        break;
      case PanelDockStyle.Top:
        AddChild(collapsingArea, DockStyle.Bottom);
        break;
      case PanelDockStyle.Bottom:
        AddChild(collapsingArea, DockStyle.Top);
        break;
      }
    }

    // Add the bordered content area for visible panels.
    if (panel.Visible) {
      var style = styleProvider[ScStyles.OuterPanel];
      // The theme style is cloned before it is changed, so the style returned by the provider
      // stays unchanged when there is no border.
      if (panel.BorderWidth > 0) {
        style = style.Clone();
        style.Border = new Thickness(panel.BorderWidth);
        style.BorderColor = panel.GetEffectiveBorderColor();
        style.Corners = (Corners)panel.SplitContainer.Corners;
      }
      dockPanel.Style = style;
      AddChild(dockPanel, DockStyle.Fill);
      
      // Add header if shown.
      if (panel.HasHeaderText) {
        headerPanel.ApplyStyle(styleProvider);
        dockPanel.AddChild(headerPanel, DockStyle.Top);
      } 
    } 
  }
}

internal abstract class SplitterElement : RowPanel {
  private Rectangle splitterRect;
  private C1SplitterPanel panel;
  private TintOverlay moveControl;
  private bool isCapture;
  /// <summary>
  /// This is the pointer position inside the element where the drag began, recorded by BeginDrag.
  /// </summary>
  internal Point dragOrigin;

  internal abstract void ApplyStyle(SplitContainerTheme styleProvider);
  protected abstract void OnDrag(Point newPosition);
  protected abstract bool CanDrag();

  internal SplitterElement(C1SplitterPanel panel) {
    this.panel = panel;
    HitTestable = true;
  }

  internal C1SplitterPanel Panel {
    get {
      return panel;
    }
  }

  protected C1SplitContainer SplitContainer {
    get {
      return panel.SplitContainer;
    }
  }

  internal bool IsDragging {
    get {
      return isCapture;
    }
  }

  /// <summary>
  /// Left and Top only move the overlay. They do nothing when no overlay exists or the value is
  /// unchanged. The rectangle is in screen coordinates.
  /// </summary>
  internal int Left {
    get {
      return splitterRect.X;
    }
    set {
      if (moveControl != null && splitterRect.X != value) {
        splitterRect.X = value;
        moveControl.Bounds = splitterRect;
      }
    }
  }

  internal int Top {
    get {
      return splitterRect.Y;
    }
    set {
      if (moveControl != null && splitterRect.Y != value) {
        splitterRect.Y = value;
        moveControl.Bounds = splitterRect;
      }
    }
  }

  public override void OnMouseDown(MouseEventArgs e) {
    base.OnMouseDown(e);
    if (e.Button == MouseButtons.Left) {
      if (CanDrag())
        BeginDrag(e.Location);
    }
  }

  public override void OnMouseMove(MouseEventArgs e) {
    base.OnMouseMove(e);

    // A move without the left button down means the button was released elsewhere, so the drag
    // ends here.
    if (isCapture) { // Can only be true if CanDrag is true.
      // Move Handle if mouse still down.
      if (e.Button == MouseButtons.Left) {
        OnDrag(e.Location);

      // If mousebutton is released outside the controls (normally handled by OnMouseUp).
      } else {
        EndDrag(e.Location);
      }
    }
  }

  public override void OnMouseUp(MouseEventArgs e) {
    base.OnMouseUp(e);

    if (isCapture) {
      if (e.Button == MouseButtons.Left)
        EndDrag(e.Location);
    }
  }

  protected virtual void BeginDrag(Point point) {
    isCapture = true;
    dragOrigin = point;

    // When the panel does not resize live, a tinted overlay with the container's moving color and
    // opacity marks the splitter's bounds, converted to screen coordinates.
    if (!panel.ResizeWhileDragging) {
      var splitContainer = SplitContainer;

      // Get the splitter rectangle in screen coordinates.
      splitterRect = splitContainer.GetBounds(this);
      splitterRect = splitContainer.RectangleToScreen(splitterRect);

      // Create an overlay with the same bounds.
      moveControl = new TintOverlay(splitContainer.SplitterMovingColor, splitContainer.SplitterMovingOpacity);
      moveControl.Bounds = splitterRect;
      moveControl.Parent = splitContainer;
      moveControl.Visible = true;
    }
  }

  /// <summary>
  /// The overlay is disposed and the capture cleared. Overrides that skip the base call leave
  /// IsDragging true.
  /// </summary>
  protected virtual void EndDrag(Point point) {
    if (moveControl != null) {
      moveControl.Dispose();
      moveControl = null;
    }
    isCapture = false;
  }

  public override void RenderContent(Graphics g, Rectangle rect) {
    base.RenderContent(g, rect);

    var savedClip = g.Clip;
    g.IntersectClip(rect);

    // Handlers receive the clipped graphics and whether the panel is side-docked.
    Panel.RaiseDrawSplitter(new DrawSplitterEventArgs(g, rect, Panel.IsSideDocked));
    g.Clip = savedClip;
  }
}
