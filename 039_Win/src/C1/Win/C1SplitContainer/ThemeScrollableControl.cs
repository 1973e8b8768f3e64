/*
 * A scrollable control base that, once a theme is applied, replaces the native scroll bars with
 * `ThemeScrollBars` drawn in the non-client area. `ThemeChanged` first restores any saved native
 * scroll settings. If the new theme is not null, it then snapshots those settings, hides the
 * native bars and creates themed bars sized from the extent of the child controls. While themed
 * bars are in use, `WndProc` routes non-client sizing, hit testing, painting, mouse and scroll
 * messages to them and copies their positions into `AutoScrollPosition`. `autoScroll_` keeps the
 * requested `AutoScroll` value across these switches.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using C1.Util.Core;
using C1.Util.Win;
using C1.Win.C1Themes.Shared;

namespace C1.Win.C1SplitContainer {
  public abstract class ThemeScrollableControl : ScrollableControl, IC1ThemeControl {

    /// <summary>
    /// Holds the value last assigned through `AutoScroll`, so re-enabling the base setting after a
    /// temporary switch-off returns to the user's choice.
    /// </summary>
    private bool autoScroll_ = false;
    /// <summary>
    /// Copies of the native scroll settings taken when themed bars are activated, and null
    /// otherwise; they supply the step sizes for themed scrolling and the values restored when the
    /// theme is removed.
    /// </summary>
    private ScrollPropertiesSnapshot vscroll_ = null;
    private ScrollPropertiesSnapshot hscroll_ = null;
    private const string cBaseThemeScrollBarsPath = "BaseThemeProperties\\ScrollBars";
    private BorderStyle borderstyle_;
    /// <summary>
    /// Null means no theme, in which case `AutoScroll` changes leave the themed bars alone.
    /// </summary>
    private object appliedTheme_ = null;

    // GetDCEx flags
    private const uint DCX_WINDOW = 0x0001;
    /// <summary>
    /// With `DCX_WINDOW`, the device context covers the whole window including the non-client
    /// frame, clipped to the parent and intersected with the update region passed in.
    /// </summary>
    private const uint DCX_PARENTCLIP = 0x0020;
    private const uint DCX_INTERSECTRGN = 0x0080;

    #region ThemeControlImplementation
    // inner details of how we support theming :

    private ThemeScrollBars _bars = null;
    /// <summary>
    /// Checked by `WndProc` and `UpdateScrollSizeForThemes`; while false, both behave like the
    /// plain base control.
    /// </summary>
    private bool DoWeInjectThemeScrollBar {
      get { return _bars != null && _bars.Use; }
    }
    private ThemeScrollBars Bars {
      get { return _bars; }
      set { _bars = value; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue(BorderStyle.None)]
    public BorderStyle BorderStyle {
      get { return borderstyle_; }
      set {
        // Window styles are refreshed only when the value actually changes.
        if (borderstyle_ != value) {
          borderstyle_ = value;
          UpdateStyles();
        }
      }
    }

    protected override void OnSizeChanged(System.EventArgs e) {
      base.OnSizeChanged(e);
      // Child extents relative to the new size decide the themed scroll range, so it is recomputed
      // on every resize.
      UpdateScrollSizeForThemes();
    }

    // implement scrolling
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected override void WndProc(ref Message m) {
      // short circuit unthemed execution
      if (!DoWeInjectThemeScrollBar) {
        base.WndProc(ref m);
        return;
      }

      switch (m.Msg) {

        // The base computes the client area first; the bars then reserve their room out of it.
        case Win32.WM_NCCALCSIZE:
          base.WndProc(ref m);
          Bars.NcCalcSize(ref m);
          break;

        // The bars run after the base so they can replace the hit-test result over their own
        // regions.
        case Win32.WM_NCHITTEST:
          base.WndProc(ref m);
          Bars.NcHitTest(ref m);
          break;

        // do the scroll itself
        case Win32.WM_HSCROLL:
        case Win32.WM_VSCROLL:
          // A non-zero LParam means the message comes from a separate scroll bar control, not the
          // window's own bars, so it is left to the base handling.
          if (m.LParam != IntPtr.Zero) { // a real SB control
            base.WndProc(ref m);
            break;
          }
          hJorVScroll_Scroll(m);
          break;

        // Non-client painting is fully replaced, including the border for `FixedSingle`.
        case Win32.WM_NCPAINT:
          NcPaint(ref m);
          break;

        case Win32.WM_NCMOUSEHOVER:
          base.WndProc(ref m);
          Bars.NcMouseHover(ref m);
          break;
        case Win32.WM_MOUSEMOVE:
          base.WndProc(ref m);
          Bars.MouseMove(ref m);
          break;
        case Win32.WM_NCMOUSEMOVE:
          base.WndProc(ref m);
          Bars.NcMouseMove(ref m);
          break;

        case Win32.WM_MOUSEWHEEL:
          // The delta is subtracted, so a forward notch of 120 lowers the vertical position by
          // 120; the base never sees the message, so no native wheel scrolling happens.
          int nDelta = Win32.GET_WHEEL_DELTA_WPARAM(m.WParam);
          Bars.VerticalPosition -= nDelta;
          this.AutoScrollPosition = new System.Drawing.Point(Bars.HorizontalPosition, Bars.VerticalPosition);
          break;

        case Win32.WM_NCMOUSELEAVE:
          base.WndProc(ref m);
          Bars.NcMouseLeave(ref m);
          break;

        // Handled only by the bars; the base window procedure never receives this message while
        // themed.
        case Win32.WM_NCLBUTTONDOWN:
          Bars.NcLButtonDown(ref m);
          break;
        case Win32.WM_LBUTTONUP:
          base.WndProc(ref m);
          Bars.LButtonUp(ref m);
          break;

        default:
          base.WndProc(ref m);
          break;
      }
    }
    /// <summary>
    /// Immutable copy of the four scroll settings, taken before the native bars are cleared and
    /// written back by `ApplyTo`.
    /// </summary>
    private class ScrollPropertiesSnapshot {
      public ScrollPropertiesSnapshot(ScrollProperties scroll) {
        small_ = scroll.SmallChange;
        large_ = scroll.LargeChange;
        max_ = scroll.Maximum;
        visible_ = scroll.Visible;
      }
      private readonly int  small_, large_, max_;
      private readonly bool visible_;
      public int SmallChange {
        get { return small_ ; }
      }
      public int LargeChange {
        get { return large_; }
      }
      public int Maximum {
        get { return max_; }
      }
      public bool Visible {
        get { return visible_; }
      }
      public void ApplyTo(ScrollProperties scroll) {
        scroll.Visible = Visible;
        scroll.Maximum = Maximum;
        scroll.SmallChange = SmallChange;
        scroll.LargeChange = LargeChange;
      }
    }
    /// <summary>
    /// Restores the native scroll bars from the snapshots and drops the themed bars; it does
    /// nothing if no snapshots exist.
    /// </summary>
    private void ToggleThemeScrollBars() {
      if(vscroll_ == null && hscroll_ == null) return;
      // Automatic scrolling is switched off while the saved values are written, then set back to
      // the user's value.
      base.AutoScroll = false;
      if(vscroll_ != null) vscroll_.ApplyTo(this.VerticalScroll);
      if(hscroll_ != null) hscroll_.ApplyTo(this.HorizontalScroll);
      base.AutoScroll = autoScroll_;
      vscroll_ = null;
      hscroll_ = null;
      // Clearing the bars makes `DoWeInjectThemeScrollBar` false, so later messages take the plain
      // path, and `UpdateStyles` refreshes the window styles.
      Bars = null;
      UpdateStyles();
    }

    private void ActivateScrollBars() {

      // The snapshots must be taken before the settings are zeroed below, or a later restore would
      // bring back the hidden state.
      vscroll_ = new ScrollPropertiesSnapshot(this.VerticalScroll);
      hscroll_ = new ScrollPropertiesSnapshot(this.HorizontalScroll);

      // hide the standard scroll bars while the themed ones are in use
      base.AutoScroll = false;
      VerticalScroll.Maximum = 0;
      VerticalScroll.Visible = false;
      HorizontalScroll.Maximum = 0;
      HorizontalScroll.Visible = false;
      base.AutoScroll = autoScroll_;

      _bars = new ThemeScrollBars(this, true);

      // start with no scroll bars
      _bars.ScrollBars = System.Windows.Forms.ScrollBars.None;

      // Only directions whose native bar was visible get a themed bar.
      if(hscroll_.Visible)
        _bars.ScrollBars |= System.Windows.Forms.ScrollBars.Horizontal;
      if(vscroll_.Visible)
        _bars.ScrollBars |= System.Windows.Forms.ScrollBars.Vertical;

      _bars.Use = true;
      _bars.ApplyScrollBarsStyle(appliedTheme_ , cBaseThemeScrollBarsPath);

      // recompute the scroll size
      UpdateScrollSizeForThemes();
    }


    /// <summary>
    /// The scroll size is the largest right and bottom edge among child controls; children ending
    /// at (300, 120) and (150, 400) give 300 × 400, and no children give 0 × 0.
    /// </summary>
    private void UpdateScrollSizeForThemes() {
      if(!DoWeInjectThemeScrollBar) return;
      // extent of the child controls
      int maxRight = 0, maxBottom = 0;
      foreach(Control c in Controls) {
        maxRight = Math.Max(maxRight, c.Right);
        maxBottom = Math.Max(maxBottom, c.Bottom);
      }
      _bars.SetScrollSize(new Size(maxRight, maxBottom));
    }

    /// <summary>
    /// With `FixedSingle`, either the themed bars paint (without the base) or the base paints, and
    /// then the border is drawn on top. With other styles, the base paints before the bars. A
    /// result of 1 marks the message as handled.
    /// </summary>
    private void NcPaint(ref Message m) {
      IntPtr hdc;
      if (BorderStyle == BorderStyle.FixedSingle) {
        if (Bars != null && Bars.Use) {
          hdc = GetNcDC(ref m);
          Bars.NcPaint(hdc);
        } else {
          if (Bars.ScrollBars != System.Windows.Forms.ScrollBars.None)
            base.WndProc(ref m);
          hdc = GetNcDC(ref m);
        }
        DrawBorder(hdc);
        ReleaseNcDC(ref m, hdc);
      } else {
        base.WndProc(ref m);
        hdc = GetNcDC(ref m);
        Bars.NcPaint(hdc);
        ReleaseNcDC(ref m, hdc);
      }
      m.Result = new IntPtr(1);
    }

    private IntPtr GetNcDC(ref Message m) {
      IntPtr hrgn = m.WParam;
      IntPtr hdc = Win32.GetDCEx(m.HWnd, hrgn, DCX_WINDOW | DCX_PARENTCLIP | DCX_INTERSECTRGN);
      // A region handle of 1 stands for the whole frame, so the whole window's device context is
      // used instead.
      if (m.WParam == new IntPtr(1)) {
        if (hdc != IntPtr.Zero)
          Win32.ReleaseDC(m.HWnd, hdc);
        hdc = Win32.GetWindowDC(m.HWnd);
      }
      return hdc;
    }

    private void ReleaseNcDC(ref Message m, IntPtr hdc) {
      if (hdc != IntPtr.Zero)
        Win32.ReleaseDC(m.HWnd, hdc);
    }

    private void DrawBorder(IntPtr hdc) {
      if (hdc == IntPtr.Zero) return;
      using (Graphics gr = Graphics.FromHdc(hdc)) {
        // Bounds are refreshed so the border rectangle matches the current window size, drawn from
        // the window origin.
        UpdateBounds();
        var rect = new Rectangle(0, 0, Width, Height);
        ControlPaint.DrawBorder(gr, rect, BorderColor, ButtonBorderStyle.Solid);
      }
    }

    /// <summary>
    /// Turns a scroll bar command into a new themed bar position. Step sizes come from the saved
    /// snapshots, and right-to-left layout negates the horizontal steps so the arrows move the
    /// mirrored way.
    /// </summary>
    private void hJorVScroll_Scroll(Message m) {
      bool horizontal;
      int smallChange, largeChange;
      switch(m.Msg) {
        case Win32.WM_HSCROLL:
          horizontal = true;
          smallChange = hscroll_.SmallChange;
          largeChange = hscroll_.LargeChange;
          if(RightToLeft == RightToLeft.Yes) {
            smallChange = -smallChange;
            largeChange = -largeChange;
          }
          break;
        case Win32.WM_VSCROLL:
          horizontal = false;
          smallChange = vscroll_.SmallChange;
          largeChange = vscroll_.LargeChange;
          break;
        default:
          // Only reached if the routine is called for a message other than the two scroll
          // messages; `WndProc` only calls it for those.
          throw new Exception("Unexpected message in scroll routine");
      }

      int nOld = horizontal ? Bars.HorizontalPosition : Bars.VerticalPosition;
      int nPos = nOld;
      // The scroll code is the low word of `WParam`; for example, a vertical line step from
      // position 40 with a small change of 10 gives 50.
      int nSBCode = (int)(m.WParam.ToInt64() & 0x0000ffff);
      switch(nSBCode) {
        case Win32.SB_LEFT: nPos = 0; break;
        // `Int32.MaxValue` is handed to the bars as the far end of the range.
        case Win32.SB_RIGHT: nPos = Int32.MaxValue; break;
        case Win32.SB_LINERIGHT:
          nPos += smallChange;
          break;
        case Win32.SB_LINELEFT:
          nPos -= smallChange;
          break;
        case Win32.SB_PAGERIGHT:
          nPos += largeChange;
          break;
        case Win32.SB_PAGELEFT:
          nPos -= largeChange;
          break;
        case Win32.SB_THUMBPOSITION:
        case Win32.SB_THUMBTRACK:
          nPos = horizontal ? Bars.HorizontalTrackPosition : Bars.VerticalTrackPosition;
          break;
      }
      // An unchanged position causes no update.
      if(nPos == nOld)
        return;
      if(horizontal)
        Bars.HorizontalPosition = nPos;
      else
        Bars.VerticalPosition = nPos;

      // The control's own scroll offset follows the themed bars, so the content moves with them.
      this.AutoScrollPosition = new System.Drawing.Point(Bars.HorizontalPosition, Bars.VerticalPosition);
    }
    #endregion ThemeControlImplementation

    #region Theme Support
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void ThemeChanged(object newTheme) {
      appliedTheme_ = newTheme;

      // Native settings are always restored first, so a theme switch starts from a clean state
      // instead of snapshotting already-hidden bars.
      ToggleThemeScrollBars();
      if(appliedTheme_ != null)
        ActivateScrollBars();
    }
    #endregion Theme Support

    public override bool AutoScroll {
      get { return base.AutoScroll; }
      set {
        if(base.AutoScroll == value) return;
        // The value is recorded in `autoScroll_` as well, so the activate and restore routines
        // re-apply it.
        base.AutoScroll = autoScroll_ = value;

        // we are in a theme context
        if(appliedTheme_ == null) return;

        // Turning the setting on while themed rebuilds the themed bars; turning it off restores
        // the native ones.
        if(value) ActivateScrollBars();
        else ToggleThemeScrollBars();
      }
    }

    /// <summary>
    /// Used by `DrawBorder` for the `FixedSingle` frame; the default is `Color.Empty`.
    /// </summary>
    public virtual System.Drawing.Color BorderColor { get; set; }
      = System.Drawing.Color.Empty;

    protected ThemeScrollableControl() {
    }
  }
}
