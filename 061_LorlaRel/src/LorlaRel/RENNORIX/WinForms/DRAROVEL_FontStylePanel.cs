/*
 * Paints the panel's Text in its Font and ForeColor, offset by a margin scaled from 96 DPI to the
 * horizontal DPI of the paint surface. With right-to-left layout the text is far-aligned in a box
 * built from the panel's width and height; otherwise it is near-aligned in a box sized to the
 * measured text.
 */
namespace LorlaRel.RENNORIX.WinForms {
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  using LorlaRel.RENNORIX;

  /// <summary>
  ///  Panel drawing its caption text scaled to the screen resolution.
  /// </summary>
  [ToolboxItemAttribute(false)]
  public class DRAROVEL_FontStylePanel : System.Windows.Forms.Panel {

    #region Overrides

    /// <inheritdoc/>
    protected override void OnPaint(PaintEventArgs _e) {
      StringFormat sf    ;
      SizeF        txsize;
      Rectangle    rct   ;

      // The base call paints the background first, so the text drawn afterwards lands on top of
      // it.
      base.OnPaint(_e) ;
      sf     = new StringFormat();
      if (RightToLeft == RightToLeft.Yes) {
        sf.Alignment = StringAlignment.Far;
      }
      else {
        sf.Alignment = StringAlignment.Near;
      }
      // Only the left-to-right branch uses this measured size.
      txsize = _e.Graphics.MeasureString(Text, Font);

      if (RightToLeft == RightToLeft.Yes)
        rct    = LorlaRel.RTL.__Global.Rect(
                        scaleByDpi(_e, 2),
                        scaleByDpi(_e, 2),
                        Width     - scaleByDpi(_e, 4),
                        Height    - scaleByDpi(_e, 2)
                       );
      else
        rct    = new Rectangle(
                        scaleByDpi(_e, 2),
                        scaleByDpi(_e, 2),
                        (int)LorlaRel.RTL.__Global.RoundS(txsize.Width) + 1,
                        (int)LorlaRel.RTL.__Global.RoundS(txsize.Height)
                       );
      _e.Graphics.DrawString(
        Text, Font, new SolidBrush(ForeColor), rct, sf
      );
    }
    #endregion

    #region Private methods

    /// <summary>
    ///   Scales a value from 96 DPI to the resolution of the paint surface.
    /// </summary>
    private static int scaleByDpi(PaintEventArgs _e, int _value) {
      // At 144 DPI a value of 2 becomes 2 * 144 / 96 = 3 pixels.
      return (int)LorlaRel.RTL.__Global.RoundS(_value * _e.Graphics.DpiX / 96f);
    }
    #endregion
  }
}
