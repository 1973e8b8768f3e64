/*
 * Draws a themed separator line for a splitter panel. ApplyStyle takes the color and thickness
 * from the container and sets Width when isLeftRight is true, Height otherwise.
 */
using System.Windows.Forms;
using C1.Framework;
using C1.Win.C1SplitContainer;

internal class FixedLinePanel : RowPanel {
  private C1SplitterPanel panel;
  private bool isLeftRight;

  internal FixedLinePanel(C1SplitterPanel panel, bool isLeftRight)
    : base(null) {
    this.panel = panel;
    this.isLeftRight = isLeftRight;
  }

  internal C1SplitterPanel SplitterPanel {
    get {
      return panel;
    }
  }

  internal void ApplyStyle(SplitContainerTheme styleProvider) {
    var splitContainer = panel.SplitContainer;
    var style = styleProvider[ScStyles.FixedLine].Clone();
    style.BackColor = splitContainer.FixedLineColor;
    
    if (isLeftRight)
      Width = splitContainer.FixedLineWidth;
    else
      Height = splitContainer.FixedLineWidth;
    Style = style;
  }
}
