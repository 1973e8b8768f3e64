/*
 * A top-most layered popup that fills itself with one color. The opacity, given from 0 to 1, is
 * converted to a byte and applied once the window handle exists. The overlay starts hidden and
 * never takes focus.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using C1.Framework;
using C1.Util.Win;
using System.Diagnostics.CodeAnalysis;
using C1.Util.Core;

// Layered popup window painted in a single color with the given opacity
internal class TintOverlay : System.Windows.Forms.Control {
  private const int WS_POPUP = unchecked((int)0x80000000);
  private const int WS_EX_TOPMOST = 0x00000008;
  private const int WS_EX_LAYERED = 0x00080000;
  private const int WS_EX_NOACTIVATE = 0x08000000;
  private const int CS_SAVEBITS = 0x00000800;

  private Color backColor_;
  private byte alpha_;

  public TintOverlay(Color backColor, double alpha) {
    backColor_ = backColor;
    // Scaled to 0–255 with `Math.Round`'s default to-even rounding: 0.5 gives 127.5, which becomes
    // 128.
    alpha_ = (byte)System.Math.Round(alpha * 255.0);
    SetStyle(ControlStyles.Selectable, false);
    SetStyle(ControlStyles.AllPaintingInWmPaint, true);
    SetStyle(ControlStyles.UserPaint, true);
    // With `Opaque` and `UserPaint`, no background is painted; `OnPaint` covers the whole client
    // area.
    SetStyle(ControlStyles.Opaque, true);
    Visible = false;
  }

  protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe) {
    pe.Graphics.Clear(backColor_);
  }

  protected override CreateParams CreateParams {
    [SecurityPermission(SecurityAction.LinkDemand)]
    get {
      CreateParams cp = base.CreateParams;
      // The style is replaced outright by a bare popup. The no-activate flag keeps focus
      // elsewhere, and the layered flag is required for the alpha call below.
      cp.Style = WS_POPUP;
      cp.ExStyle = WS_EX_NOACTIVATE
        | WS_EX_LAYERED
        | WS_EX_TOPMOST;
      cp.ClassStyle = CS_SAVEBITS;
      return cp;
    }
  }
  protected override void OnHandleCreated(EventArgs e) {
    base.OnHandleCreated(e);
    // apply the opacity
    Win32.SetLayeredWindowAttributes(Handle, 0, alpha_, Win32.LWA_ALPHA);
  }
  [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
  protected override void WndProc(ref Message m) {
    switch (m.Msg) {
      case Win32.WM_ERASEBKGND:
        // Erasing is reported as done, leaving all drawing to `OnPaint`.
        m.Result = new IntPtr(1);
        break;
      default:
        base.WndProc(ref m);
        break;
    }
  }
}
