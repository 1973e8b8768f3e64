/*
 * Draws a drop shadow for a form as a separate layered, non-activating popup window. Attach
 * creates one shadow per form, replacing any earlier one, and a static table maps each form to its
 * shadow. The window is 4 pixels wider and taller than the form and sits directly below it in
 * z-order. It is painted once at creation from the form's outline: the form's region, or the
 * region or rectangles from an IRegionProvider. It is never repainted; any close, visibility or
 * size change of the form detaches and destroys it, so a new Attach is needed to show it again.
 */
using System;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using C1.Util.Win;
using System.Collections.Generic;

internal class FormShadowWindow : NativeWindow
{
	/// <summary>
	/// Shadow reach in pixels, used both for the extra window size and for the largest layer
	/// offset.
	/// </summary>
	private const int _offset = 4;
	/// <summary>
	/// Alpha of each shadow layer; the four layers overlap, so areas covered by several of them
	/// come out darker.
	/// </summary>
	private const int _intensity = 25;
  /// <summary>
  /// Maps each form to its live shadow; the entry is removed on detach.
  /// </summary>
  private static Hashtable _attached = new Hashtable();

  internal const int NoActivateAndEatResult = 4;
  internal const int NoActivateResult = 3;

  private const int WM_ERASEBKGND = 0x0014;
  private const int WM_MOUSEACTIVATE = 0x0021;

  private Form _form;

  public static void Attach(Form form)
  {
    // Detaching first means a form never keeps two shadow windows.
    Detach(form);
    _attached[form] = new FormShadowWindow(form);
  }

  public static void Detach(Form form)
  {
    // Forms without a shadow are ignored, so a repeated Detach does nothing.
    FormShadowWindow shadow = _attached[form] as FormShadowWindow;
    if (shadow != null)
    {
      shadow.DetachFromParent();
    }
  }

  private Rectangle _boundsWithShadow = Rectangle.Empty;

  private FormShadowWindow(Form form)
  {
    _form = form;
    _form.Closed += new EventHandler(_form_Closed);
    _form.VisibleChanged += new EventHandler(_form_VisibleChanged);
    _form.SizeChanged += new EventHandler(_form_SizeChanged);

    // The form's Left and Top serve as screen coordinates, which holds for top-level forms.
    _boundsWithShadow = new Rectangle(_form.Left, _form.Top, _form.Width + _offset, _form.Height + _offset);

    CreateParams parms = new CreateParams();
    // Giving a WS_POPUP window the form as parent makes the form its owner.
    parms.Parent = _form.Handle;
    parms.X = _boundsWithShadow.X;
    parms.Y = _boundsWithShadow.Y;
    parms.Width = _boundsWithShadow.Width;
    parms.Height = _boundsWithShadow.Height;
    parms.Style = unchecked((int)0x80000000); // WS_POPUP
    parms.ExStyle = 0x08080080; // WS_EX_NOACTIVATE | WS_EX_LAYERED | WS_EX_TOOLWINDOW

    CreateHandle(parms);
    // Inserting after the form's handle places the shadow directly below the form in z-order.
    Win32.SetWindowPos(Handle, _form.Handle, parms.X, parms.Y, parms.Width, parms.Height, 0x0050u); // SWP_NOACTIVATE | SWP_SHOWWINDOW
    DrawLayered();
  }

  private void _form_Closed(object sender, EventArgs e)
  {
    DetachFromParent();
  }

  private void _form_SizeChanged(object sender, EventArgs e)
  {
    DetachFromParent();
  }

  private void _form_VisibleChanged(object sender, EventArgs e)
  {
    DetachFromParent();
  }

  /// <summary>
  /// Unhooks all three events, drops the table entry, hides the window (SW_HIDE) and destroys it.
  /// Afterwards _form is null, so this instance cannot draw again.
  /// </summary>
  private void DetachFromParent()
  {
    _form.Closed -= new EventHandler(_form_Closed);
    _form.VisibleChanged -= new EventHandler(_form_VisibleChanged);
    _form.SizeChanged -= new EventHandler(_form_SizeChanged);
    _attached.Remove(_form);
    _form = null;

    Win32.ShowWindow(Handle, 0);
    DestroyHandle();
  }

  /// <summary>
  /// Builds one shadow layer: the outline intersected with itself moved by (3, 3), shifted by
  /// offset, minus the original outline so nothing is drawn under the form. For a 100x20 rectangle
  /// and offset 4, this gives (7, 7)-(104, 24) minus (0, 0)-(100, 20): a 4-pixel strip along the
  /// right and the bottom.
  /// </summary>
  private Region BuildRegionWithOffset(int offset)
  {
    Region region;

    IRegionProvider popupFloatie = _form as IRegionProvider;
    if (popupFloatie == null)
    {
      region = _form.Region.Clone();
    }
    else
    {
      region = popupFloatie.GetDisposableRegion();
      if (region == null)
      {
        Rectangle[] rs = popupFloatie.GetRectangles();
        region = new Region();
        region.MakeEmpty();
        foreach (Rectangle r in rs)
        {
          region.Union(r);
        }
      }
    }

    Region toBeCleared = region.Clone();
    Region toBeIntersected = region.Clone();
    toBeIntersected.Translate(3, 3);
    region.Intersect(toBeIntersected);
    toBeIntersected.Dispose();
    region.Translate((int)offset, (int)offset);
    region.Exclude(toBeCleared);
    toBeCleared.Dispose();
    return region;
  }

  private void DrawLayered()
	{
    // Without any outline source there is nothing to draw, and the window stays blank.
    if (_form.Region == null && !(_form is IRegionProvider))
    {
      return;
    }

    Bitmap bmp = new Bitmap(_boundsWithShadow.Width,
                            _boundsWithShadow.Height,
                            PixelFormat.Format32bppArgb);

		Graphics g = Graphics.FromImage(bmp);

		SolidBrush brush = new SolidBrush(Color.FromArgb(_intensity, 0, 0, 0x10));

		// Layers are filled from offset 4 down to 1 with the same translucent brush.
		for (int i = 4; i > 0; --i)
		{
			Region r = BuildRegionWithOffset(i);
			g.FillRegion(brush, r);
			r.Dispose();
		}

		brush.Dispose();

		// GetDC(IntPtr.Zero) returns the screen DC; a memory DC compatible with it holds the
		// bitmap for UpdateLayeredWindow.
		IntPtr hdcMem = Win32.GetDC(IntPtr.Zero);
		IntPtr hdcScr = Win32.CreateCompatibleDC(hdcMem);

		IntPtr hBlend = bmp.GetHbitmap(Color.FromArgb(0));

		IntPtr oldObj = Win32.SelectObject(hdcScr, hBlend);

		Win32.SIZE wndSize;
		wndSize.cx = _boundsWithShadow.Width;
		wndSize.cy = _boundsWithShadow.Height;
		Win32.POINT wndPos;
		wndPos.x = _boundsWithShadow.Left;
		wndPos.y = _boundsWithShadow.Top;
		Win32.POINT wndSrc;
		wndSrc.x = 0;
		wndSrc.y = 0;
		Win32.BLENDFUNCTION blendFunc = new Win32.BLENDFUNCTION();
    blendFunc.BlendOp = Win32.AC_SRC_OVER;
    blendFunc.BlendFlags = 0;
    // Full constant alpha combined with AC_SRC_ALPHA leaves the bitmap's per-pixel alpha alone to
    // decide the shadow strength.
    blendFunc.SourceConstantAlpha = Byte.MaxValue;
    blendFunc.AlphaFormat = Win32.AC_SRC_ALPHA;

    Win32.UpdateLayeredWindow(Handle,
                                            hdcMem,
                                            ref wndPos,
                                            ref wndSize,
                                            hdcScr,
                                            ref wndSrc,
                                            0,
                                            ref blendFunc,
                                            Win32.ULW_ALPHA);

		// The old object is selected back before the bitmap and the DCs are released and deleted.
		Win32.SelectObject(hdcScr, oldObj);

		Win32.ReleaseDC(System.IntPtr.Zero, hdcMem);
		Win32.DeleteObject(hBlend);
		Win32.DeleteDC(hdcScr);

		bmp.Dispose();
		g.Dispose();
	}

  protected override void WndProc(ref Message m)
  {
    switch (m.Msg)
    {
      // Background erasing is skipped. Mouse activation returns 4, so a click on the shadow
      // neither activates it nor is passed on.
      case WM_ERASEBKGND: break;
      case WM_MOUSEACTIVATE: m.Result = (IntPtr)NoActivateAndEatResult; break;
      default: base.WndProc(ref m); break;
    }
  }
}
