/*
 * Surrounds a MellaRaForm with four separate popup strips, one per side, that draw a translucent
 * frame outside its bounds and let the user resize it by dragging. RibbonResizeBorders owns the
 * strips and passes form-level changes on to them: Show positions them from the form's bounds,
 * colours them and shows them, and UpdateBounds, UpdateColor and UpdateTopMost keep them in step
 * later. Each ResizeEdgeWindow paints itself as a layered window from a cached bitmap and maps the
 * mouse to a side or corner. On drag it computes a new form rectangle clamped to the form's track
 * limits, buffers it, and applies it through a short timer or on mouse release, with enter and
 * exit size-move messages sent to the form around the drag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using C1.Util.Win;
using C1.Win.Ribbon;

// sizing capability for RibbonForm:

internal class RibbonResizeBorders
{
	/// <summary>
	/// Set to null by Release, so no other member may be called after Release.
	/// </summary>
	private MellaRaForm m_form;
	private ResizeEdgeWindow m_shBottom;
	private ResizeEdgeWindow m_shTop;
	private ResizeEdgeWindow m_shLeft;
	private ResizeEdgeWindow m_shRight;
	/// <summary>
	/// True between Show and Hide; WndProc refuses show requests while this is false.
	/// </summary>
	private bool m_fShown;
	private bool m_fSuspended;
	/// <summary>
	/// Active state and frame colour last used to paint the strips, so UpdateColor can tell whether
	/// a repaint is needed.
	/// </summary>
	private bool m_fActive;
	private Color m_cFrame = Color.Empty;
	/// <summary>
	/// All four strips are created hidden; their window handles are made later, on first use of
	/// Handle.
	/// </summary>
	internal RibbonResizeBorders(MellaRaForm f)
	{
		m_form = f;
		m_shLeft = new ResizeEdgeWindow(this, EdgeSide.Left);
		m_shRight = new ResizeEdgeWindow(this, EdgeSide.Right);
		m_shTop = new ResizeEdgeWindow(this, EdgeSide.Top);
		m_shBottom = new ResizeEdgeWindow(this, EdgeSide.Bottom);
	}
	/// <summary>
	/// Disposes each strip once and nulls it, so a second call does nothing to the strips.
	/// </summary>
	internal void Release()
	{
		IsSuspended = false;
		m_fShown = false;
		m_form = null;
		if (m_shLeft != null)
		{
			m_shLeft.Dispose();
			m_shLeft = null;
		}
		if (m_shRight != null)
		{
			m_shRight.Dispose();
			m_shRight = null;
		}
		if (m_shTop != null)
		{
			m_shTop.Dispose();
			m_shTop = null;
		}
		if (m_shBottom != null)
		{
			m_shBottom.Dispose();
			m_shBottom = null;
		}
	}

	internal bool IsShown
	{
		get { return m_fShown; }
	}

	internal bool IsSuspended
	{
		get { return m_fSuspended; }
		set { m_fSuspended = value; }
	}

	/// <summary>
	/// m_fShown is set before any strip is shown, because WndProc lets a show message through only
	/// while IsShown is true. Bounds must be set before UpdateColor, since the layered update
	/// places the bitmap at the origin that PositionEdge stored.
	/// </summary>
	internal void Show(bool f)
	{
		IsSuspended = false;
		m_fShown = true;
		UpdateBounds();
		UpdateColor(f);
		m_shLeft.ShowEdge();
		m_shRight.ShowEdge();
		m_shTop.ShowEdge();
		m_shBottom.ShowEdge();
	}

	/// <summary>
	/// Calling Hide while not shown only clears IsSuspended.
	/// </summary>
	internal void Hide()
	{
		IsSuspended = false;
		if (m_fShown)
		{
			m_shLeft.Visible = false;
			m_shRight.Visible = false;
			m_shTop.Visible = false;
			m_shBottom.Visible = false;
			m_fShown = false;
		}
	}

	internal void UpdateBounds()
	{
		Rectangle rectangle = m_form.Bounds;
		m_shLeft.PositionEdge(rectangle);
		m_shRight.PositionEdge(rectangle);
		m_shTop.PositionEdge(rectangle);
		m_shBottom.PositionEdge(rectangle);
	}

	/// <summary>
	/// Asks the form for the colour that goes with state f. Strips are fully redrawn only if the
	/// state or the colour changed; otherwise GetEdgeBitmap redraws only when the form size changed
	/// the bitmap size.
	/// </summary>
	internal void UpdateColor(bool f)
	{
		bool flag = false;
		Color color = m_form.ResizingFrameColor(f);
		if (f != m_fActive || color != m_cFrame)
		{
			m_cFrame = color;
			m_fActive = f;
			flag = true;
		}
		m_shLeft.UpdateLayeredBitmap(flag);
		m_shRight.UpdateLayeredBitmap(flag);
		m_shTop.UpdateLayeredBitmap(flag);
		m_shBottom.UpdateLayeredBitmap(flag);
	}

	/// <summary>
	/// Reads TopMost once and applies the same value to all four strips.
	/// </summary>
	internal void UpdateTopMost()
	{
		bool topmost = m_form.TopMost;
		m_shLeft.SetTopMost(topmost);
		m_shRight.SetTopMost(topmost);
		m_shTop.SetTopMost(topmost);
		m_shBottom.SetTopMost(topmost);
	}

	/// <summary>
	/// Activates the form only when the last painted state was inactive, so a click on a strip
	/// focuses an inactive form.
	/// </summary>
	internal void ActivateRibbon()
	{
		if (!IsActive)
			m_form.Activate();
	}

	private Color FrameColor
	{
		get { return m_cFrame; }
	}

	private bool IsActive
	{
		get { return m_fActive; }
	}

	private IntPtr FormHandle
	{
		get { return m_form.Handle; }
	}

	private bool IsFormHandleCreated
	{
		get { return m_form.IsHandleCreated; }
	}

	private int FormWidth
	{
		get { return m_form.Width; }
	}

	private int FormHeight
	{
		get { return m_form.Height; }
	}

	private Rectangle FormBounds
	{
		get { return m_form.Bounds; }
		set { m_form.Bounds = value; }
	}

	private bool IsRealized
	{
		get { return m_form.RealizedWindow; }
	}

	/// <summary>
	/// The larger of the form's MinimumSize width and the system minimum width, raised to the
	/// preferred width when AutoSize is on. Example: minimum 200 and system 150 give 200; with
	/// AutoSize and a preferred width of 320, 320 is returned.
	/// </summary>
	private int MinTrackWidth
	{
		get
		{
			Size tmp_PS = m_form.PreferredSize;
			int tmp_minWidth = Math.Max(m_form.MinimumSize.Width, SystemInformation.MinimumWindowSize.Width);
			if (m_form.AutoSize && tmp_PS.Width > tmp_minWidth)
			{
				return tmp_PS.Width;
			}
			else
			{
				return tmp_minWidth;
			}
		}
	}

	private int MinTrackHeight
	{
		get
		{
			Size tmp_PS = m_form.PreferredSize;
			int tmp_minHeight = Math.Max(m_form.MinimumSize.Height, SystemInformation.MinimumWindowSize.Height);
			if (m_form.AutoSize && tmp_PS.Height > tmp_minHeight)
			{
				return tmp_PS.Height;
			}
			else
			{
				return tmp_minHeight;
			}
		}
	}

	/// <summary>
	/// Zero means no maximum; the drag code applies this limit only when it is positive.
	/// </summary>
	private int MaxTrackWidth
	{
		get { return m_form.MaximumSize.Width; }
	}

	private int MaxTrackHeight
	{
		get { return m_form.MaximumSize.Height; }
	}

	private bool IsTopMost
	{
		get { return m_form.TopMost; }
	}
	/// <summary>
	/// Runs from each strip's OnHandleCreated. It links the new strip window to the form through
	/// SetWindowLongPtr and reloads the active state and frame colour from the form. If the borders
	/// are already shown, it paints the strip at once, because no later UpdateColor call may come.
	/// </summary>
	private void AfterCreateSizingHandle(ResizeEdgeWindow sizingHandle)
	{
		Win32.SetWindowLongPtr(sizingHandle.Handle, -8, m_form.Handle);
		m_fActive = m_form.IsFormActive;
		m_cFrame = m_form.ResizingFrameColor(m_fActive);
		if (m_fShown)
			sizingHandle.UpdateLayeredBitmap(true);
	}

	private void RefreshCursor()
	{
		m_form.RefreshCursor();
	}

	#region nested class: ResizeEdgeWindow

	/// <summary>
	/// One popup strip along one side of the form, EdgeSize pixels thick; left and right strips
	/// also cover the corners above and below the form.
	/// </summary>
	private class ResizeEdgeWindow : Control
	{
		/// <summary>
		/// Strip thickness in pixels; the drawing and positioning code also uses the literal 9 for
		/// the same size.
		/// </summary>
		private const int EdgeSize = 9;

		/// <summary>
		/// Length of the corner zone at each end of a left or right strip, capped at half the strip
		/// height.
		/// </summary>
		private const int CornerHeight = 29;

		private const int CornerWidth = 20;

		private const int ResizeThreshold = 3;

		private RibbonResizeBorders m_owner;

		private EdgeSide m_side;

		private HitZone m_hitZone;

		private CursorKind m_cursorKind;

		/// <summary>
		/// Screen point and form bounds saved at mouse down; every move measures its delta from
		/// these, not from the previous move.
		/// </summary>
		private Point m_ptDragStart;

		private Rectangle m_rcDragStart;

		private Bitmap m_bmp;

		/// <summary>
		/// Screen origin stored by PositionEdge, used as the layered window position.
		/// </summary>
		private int m_nLeft;

		private int m_nTop;

		/// <summary>
		/// Size of the cached bitmap, set by GetEdgeBitmap and used as the layered window size.
		/// </summary>
		private int m_nWidth;

		private int m_nHeight;

		private bool m_fDragging;

		/// <summary>
		/// True between sending the enter and the exit size-move message, so exit is sent only once
		/// per drag.
		/// </summary>
		private bool m_fSizeMove;

		private Timer m_timer;

		/// <summary>
		/// Latest drag rectangle not yet applied to the form; m_fPending tells whether it still has
		/// to be applied.
		/// </summary>
		private Rectangle m_rcPending;

		private bool m_fPending;
		/// <summary>
		/// A 20 ms one-shot timer spaces out form resizes during a drag.
		/// </summary>
		internal ResizeEdgeWindow(RibbonResizeBorders owner, EdgeSide phSide)
		{
			m_timer = new Timer();
			m_timer.Interval = 20;
			m_timer.Tick += new EventHandler(m_timer_Tick);
			m_owner = owner;
			m_side = phSide;
			Visible = false;
		}

		/// <summary>
		/// Stops and unhooks the timer before disposing it so no tick can run on a disposed strip.
		/// </summary>
		protected override void Dispose(bool f)
		{
			if (f)
			{
				if (m_bmp != null)
				{
					m_bmp.Dispose();
					m_bmp = null;
				}
				if (m_timer != null)
				{
					m_timer.Stop();
					m_timer.Tick -= new EventHandler(m_timer_Tick);
					m_timer.Dispose();
					m_timer = null;
				}
			}
			base.Dispose(f);
		}

		/// <summary>
		/// Applies the pending rectangle only if its width or height differs from the form's
		/// current size by at least 3 pixels, then stops, so each drag move gives at most one
		/// resize per timer start.
		/// </summary>
		private void m_timer_Tick(object sender, EventArgs e)
		{
			if (Math.Abs(m_owner.FormHeight - m_rcPending.Height) >= 3 || Math.Abs(m_owner.FormWidth - m_rcPending.Width) >= 3)
				RefreshSize();
			m_timer.Stop();
		}

		/// <summary>
		/// Moves the form only when a rectangle is pending and the form has a handle; the pending
		/// flag is cleared either way.
		/// </summary>
		private void RefreshSize()
		{
			if (m_fPending && m_owner.IsFormHandleCreated)
				Win32.MoveWindow(m_owner.FormHandle, m_rcPending.X, m_rcPending.Y, m_rcPending.Width, m_rcPending.Height, true);
			m_fPending = false;
		}

		/// <summary>
		/// Example for form bounds (100, 50, 400, 300): Left gives (91, 41, 9, 318), Right gives
		/// (500, 41, 9, 318), Top gives (100, 41, 400, 9), Bottom gives (100, 350, 400, 9).
		/// </summary>
		internal void PositionEdge(Rectangle rectangle)
		{
			switch (m_side)
			{
				case EdgeSide.Left:
					m_nLeft = rectangle.X - 9;
					m_nTop = rectangle.Y - 9;
					Bounds = new Rectangle(m_nLeft, m_nTop, 9, rectangle.Height + 9 + 9);
					break;

				case EdgeSide.Right:
					m_nLeft = rectangle.Right;
					m_nTop = rectangle.Y - 9;
					Bounds = new Rectangle(m_nLeft, m_nTop, 9, rectangle.Height + 9 + 9);
					break;

				case EdgeSide.Top:
					m_nLeft = rectangle.X;
					m_nTop = rectangle.Y - 9;
					Bounds = new Rectangle(m_nLeft, m_nTop, rectangle.Width, 9);
					break;

				case EdgeSide.Bottom:
					m_nLeft = rectangle.X;
					m_nTop = rectangle.Bottom;
					Bounds = new Rectangle(m_nLeft, m_nTop, rectangle.Width, 9);
					break;

				default:
					return;
			}
		}

		/// <summary>
		/// Changes only the z-order; the current bounds are passed together with fixed flags.
		/// </summary>
		internal void SetTopMost(bool topmost)
		{
			Win32.SetWindowPos(Handle, (System.IntPtr)(topmost ? (-1) : 0), Left, Top, Width, Height, (0x0200U | 0x0010U | 0x0002U | 0x0001U));
		}

		/// <summary>
		/// Shows through a direct ShowWindow call with a fixed command instead of setting Visible.
		/// </summary>
		internal void ShowEdge()
		{
			Win32.ShowWindow(Handle, 4);
		}

		/// <summary>
		/// The window is built from fixed style and extended style values, with one extra extended
		/// bit added when the form is TopMost at creation; later changes go through SetTopMost.
		/// </summary>
		protected override CreateParams CreateParams
		{
			[SecurityPermission(SecurityAction.LinkDemand)]
			get
			{
				CreateParams tmp = base.CreateParams;
				tmp.Style = unchecked((int)0x80000000);
				int exstyle = unchecked((int)0x08080000);
				if (m_owner.IsTopMost)
					exstyle |= 0x00000008;
				tmp.ExStyle = exstyle;
				tmp.ClassStyle = 0;
				return tmp;
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			m_owner.AfterCreateSizingHandle(this);
		}

		#region Overridden window management methods

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			// A request to show the strip is swallowed while the owner is not shown.
			if (m.Msg == 0x0018) // WM_SHOWWINDOW
			{
				if (m.WParam.ToInt32() != 0 && !m_owner.IsShown)
				{
					m.Result = IntPtr.Zero;
					return;
				}
			}

			// The hit-test result is chosen only by the owner's IsRealized, and the default hit
			// test is never run.
			if (m.Msg == 0x0084) // WM_NCHITTEST
			{
				m.Result = new IntPtr(m_owner.IsRealized ? 1 : -1);
				return;
			}
			base.WndProc(ref m);
			// After default processing, the mouse-activation result is replaced with a fixed
			// value.
			if (m.Msg == 0x21) // WM_MOUSEACTIVATE
			{
				m.Result = new System.IntPtr(3);
			}
		}

		#endregion

		/// <summary>
		/// Left press activates the form if needed, fixes the hit zone from the press point and
		/// records the drag start. The form then gets the enter size-move message.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				m_owner.ActivateRibbon();
				m_owner.RefreshCursor();

				SetCursor(e);
				m_ptDragStart = PointToScreen(e.Location);
				m_rcDragStart = m_owner.FormBounds;
				m_fDragging = true;
				Win32.SendMessage(m_owner.FormHandle, 0x0231/*WM_ENTERSIZEMOVE*/, System.IntPtr.Zero, System.IntPtr.Zero);
				m_fSizeMove = true;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left)
			{
				m_fDragging = false;
				// The last buffered rectangle is applied at once, so the final size does not
				// depend on the timer.
				RefreshSize();
				m_fSizeMove = false;
				Win32.SendMessage(m_owner.FormHandle, 0x0232/*WM_EXITSIZEMOVE*/, System.IntPtr.Zero, System.IntPtr.Zero);
			}
		}

		/// <summary>
		/// With no button pressed, a move ends any drag and sends the exit size-move message if a
		/// press was never followed by a release here. While dragging with the left button and an
		/// active form, it computes the new form rectangle and buffers it.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			MouseButtons button = (MouseButtons)e.Button;
			if (button == MouseButtons.None)
			{
				SetCursor(e);
				m_fDragging = false;
				if (m_fSizeMove)
				{
					m_fSizeMove = false;
					Win32.SendMessage(m_owner.FormHandle, 0x0232/*WM_EXITSIZEMOVE*/, System.IntPtr.Zero, System.IntPtr.Zero);
				}
			}
			else if (m_fDragging && e.Button == MouseButtons.Left && m_owner.IsActive)
			{
				// Horizontal and vertical changes are handled in two separate switches, so a
				// corner zone changes both width and height.
				Rectangle rectangle = m_rcDragStart;
				Point point = PointToScreen(e.Location);
				int x = point.X - m_ptDragStart.X;
				int y = point.Y - m_ptDragStart.Y;
				int adjust;
				switch (m_hitZone)
				{
					case HitZone.BottomLeft:
					case HitZone.Left:
					case HitZone.TopLeft:
						adjust = m_owner.MaxTrackWidth;
						// For left zones, x is clamped so that width minus x stays within the
						// track limits, and X moves by the same amount so the right edge stays
						// fixed. Example: width 400 at X 100, x 350, minimum 200: x becomes 200,
						// giving width 200 at X 300.
						if (adjust > 0 && (rectangle.Width - x) > adjust)
							x = rectangle.Width - adjust;
						// The minimum is applied after the maximum, so it wins if the two
						// conflict.
						adjust = m_owner.MinTrackWidth;
						if ((rectangle.Width - x) < adjust)
							x = rectangle.Width - adjust;
						rectangle.Width -= x;
						rectangle.X += x;
						break;
					case HitZone.BottomRight:
					case HitZone.Right:
					case HitZone.TopRight:
						adjust = m_owner.MaxTrackWidth;
						if (adjust > 0 && (rectangle.Width + x) > adjust)
							x = (adjust - rectangle.Width);
						adjust = m_owner.MinTrackWidth;
						if ((rectangle.Width + x) < adjust)
							x = (adjust - rectangle.Width);
						rectangle.Width += x;
						break;
				}
				// Top zones mirror the left case: Y moves by y so the bottom edge stays fixed.
				switch (m_hitZone)
				{
					case HitZone.Top:
					case HitZone.TopLeft:
					case HitZone.TopRight:
						adjust = m_owner.MaxTrackHeight;
						if (adjust > 0 && (rectangle.Height - y) > adjust)
							y = rectangle.Height - adjust;
						adjust = m_owner.MinTrackHeight;
						if ((rectangle.Height - y) < adjust)
							y = rectangle.Height - adjust;
						rectangle.Height -= y;
						rectangle.Y += y;
						break;
					case HitZone.Bottom:
					case HitZone.BottomLeft:
					case HitZone.BottomRight:
						adjust = m_owner.MaxTrackHeight;
						if (adjust > 0 && (rectangle.Height + y) > adjust)
							y = (adjust - rectangle.Height);
						adjust = m_owner.MinTrackHeight;
						if ((rectangle.Height + y) < adjust)
							y = (adjust - rectangle.Height);
						rectangle.Height += y;
						break;
				}

				// The timer is only started, never restarted, so the form is resized at most every
				// 20 ms while the pointer moves.
				if (!m_timer.Enabled)
					m_timer.Start();
				m_fPending = true;
				m_rcPending = rectangle;
			}
		}
		/// <summary>
		/// Picks the hit zone from the point inside this strip and changes Cursor only when the
		/// cursor kind changes.
		/// </summary>
		private void SetCursor(MouseEventArgs e)
		{
			m_hitZone = HitZone.None;
			int resizingRegion;
			switch (m_side)
			{
				case EdgeSide.Left:
					// Example: a strip of height 318 gives a corner zone of min(159, 29) = 29, so
					// y below 29 is top-left, y from 289 is bottom-left, and the rest is the left
					// side.
					resizingRegion = Math.Min(Height / 2, CornerHeight);
					if (e.Y < resizingRegion)
						m_hitZone = HitZone.TopLeft;
					else if (e.Y >= (Height - resizingRegion))
						m_hitZone = HitZone.BottomLeft;
					else
						m_hitZone = HitZone.Left;
					break;
				case EdgeSide.Right:
					resizingRegion = Math.Min(Height / 2, CornerHeight);
					if (e.Y < resizingRegion)
						m_hitZone = HitZone.TopRight;
					else if (e.Y >= (Height - resizingRegion))
						m_hitZone = HitZone.BottomRight;
					else
						m_hitZone = HitZone.Right;
					break;
				case EdgeSide.Top:
					// For top and bottom strips the corner zone is up to 20 pixels of the width,
					// again capped at half the strip.
					resizingRegion = Math.Min(Width / 2, CornerWidth);
					if (e.X < resizingRegion)
						m_hitZone = HitZone.TopLeft;
					else if (e.X >= (Width - resizingRegion))
						m_hitZone = HitZone.TopRight;
					else
						m_hitZone = HitZone.Top;
					break;
				case EdgeSide.Bottom:
					resizingRegion = Math.Min(Width / 2, CornerWidth);
					if (e.X < resizingRegion)
						m_hitZone = HitZone.BottomLeft;
					else if (e.X >= (Width - resizingRegion))
						m_hitZone = HitZone.BottomRight;
					else
						m_hitZone = HitZone.Bottom;
					break;
			}
			switch (m_hitZone)
			{
				case HitZone.Top:
				case HitZone.Bottom:
					if (m_cursorKind != CursorKind.SizeNS)
					{
						m_cursorKind = CursorKind.SizeNS;
						Cursor = Cursors.SizeNS;
						break;
					}
					break;
				case HitZone.Left:
				case HitZone.Right:
					if (m_cursorKind != CursorKind.SizeWE)
					{
						m_cursorKind = CursorKind.SizeWE;
						Cursor = Cursors.SizeWE;
						break;
					}
					break;
				case HitZone.TopLeft:
				case HitZone.BottomRight:
					if (m_cursorKind != CursorKind.SizeNWSE)
					{
						m_cursorKind = CursorKind.SizeNWSE;
						Cursor = Cursors.SizeNWSE;
						break;
					}
					break;
				case HitZone.TopRight:
				case HitZone.BottomLeft:
					if (m_cursorKind != CursorKind.SizeNESW)
					{
						m_cursorKind = CursorKind.SizeNESW;
						Cursor = Cursors.SizeNESW;
						break;
					}
					break;
				default:
					if (m_cursorKind != CursorKind.Default)
					{
						m_cursorKind = CursorKind.Default;
						Cursor = null;
					}
					break;
			}
		}

		/// <summary>
		/// Pushes the bitmap to the screen with UpdateLayeredWindow, using per-pixel alpha, at the
		/// position from PositionEdge and the size from GetEdgeBitmap.
		/// </summary>
		internal void UpdateLayeredBitmap(bool f)
		{
			Bitmap bitmap = GetEdgeBitmap(f);
			IntPtr dC = Win32.GetDC(IntPtr.Zero);
			IntPtr handle = Win32.CreateCompatibleDC(dC);
			IntPtr hbitmap = IntPtr.Zero;
			IntPtr hObject = IntPtr.Zero;
			try
			{
				// The GDI bitmap handle is selected into a memory DC that is compatible with the
				// screen DC.
				hbitmap = bitmap.GetHbitmap(Color.FromArgb(0));
				hObject = Win32.SelectObject(handle, hbitmap);
				Win32.SIZE pSize = new Win32.SIZE(m_nWidth, m_nHeight);
				Win32.POINT pPoint = new Win32.POINT(m_nLeft, m_nTop);
				Win32.POINT pointSrc = new Win32.POINT(0, 0);
				Win32.BLENDFUNCTION pBlend = new Win32.BLENDFUNCTION();
				pBlend.BlendOp = 0;// AC_SRC_OVER
				pBlend.BlendFlags = 0;
				pBlend.SourceConstantAlpha = 255;
				pBlend.AlphaFormat = 1;// AC_SRC_ALPHA
				Win32.UpdateLayeredWindow(Handle, dC, ref pPoint, ref pSize, handle, ref pointSrc, 0, ref pBlend, 2);
			}
			finally
			{
				// Cleanup runs even if a call in the try block throws: the screen DC is released,
				// the previous object is restored before the bitmap is deleted, and the memory DC
				// is deleted.
				Win32.ReleaseDC(System.IntPtr.Zero, dC);
				if (hbitmap != System.IntPtr.Zero)
				{
					Win32.SelectObject(handle, hObject);
					Win32.DeleteObject(hbitmap);
				}
				Win32.DeleteDC(handle);
			}
		}

		/// <summary>
		/// Top and bottom bitmaps are the form width by 9; left and right ones are 9 by the form
		/// height plus 18. A new bitmap is made and drawn whenever that size changes; otherwise it
		/// is redrawn only when f is true.
		/// </summary>
		private Bitmap GetEdgeBitmap(bool f)
		{
			int width = EdgeSize, height = EdgeSize;
			if (m_side == EdgeSide.Top || m_side == EdgeSide.Bottom)
			{
				width = m_owner.FormWidth;
			}
			else
			{
				height = m_owner.FormHeight + EdgeSize + EdgeSize;
			}
			if (m_bmp == null || m_nWidth != width || m_nHeight != height)
			{
				if (m_bmp != null)
				{
					m_bmp.Dispose();
					m_bmp = null;
				}
				m_bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
				m_nWidth = width;
				m_nHeight = height;
			}
			else if (!f)
				return m_bmp;

			// Everything is cleared to transparent before drawing, so an active frame drawn
			// earlier does not remain when the form is inactive.
			Color color = m_owner.FrameColor;
			using (Graphics graphics = Graphics.FromImage(m_bmp))
			{
				using (Pen pen = new Pen(color))
				{
					graphics.Clear(Color.Transparent);
					// The solid frame line runs along the side that touches the form; for left and
					// right strips it spans the form height only.
					switch (m_side)
					{
						case EdgeSide.Left:
							height -= EdgeSize;
							graphics.DrawLine(pen, EdgeSize - 1, EdgeSize - 1, EdgeSize - 1, height);
							break;
						case EdgeSide.Right:
							height -= EdgeSize;
							graphics.DrawLine(pen, 0, EdgeSize - 1, 0, height);
							break;
						case EdgeSide.Top:
							width--;
							graphics.DrawLine(pen, 0, EdgeSize - 1, width, EdgeSize - 1);
							break;
						case EdgeSide.Bottom:
							width--;
							graphics.DrawLine(pen, 0, 0, width, 0);
							break;
					}
					// When active, eight more lines fade outward from alpha 65 down to 2, and the
					// left and right strips add diagonal fades into the corners.
					if (m_owner.IsActive)
					{
						Color color2 = Color.FromArgb(65, color);
						Color color3 = Color.FromArgb(46, color);
						Color color4 = Color.FromArgb(30, color);
						Color color5 = Color.FromArgb(19, color);
						Color color6 = Color.FromArgb(11, color);
						Color color7 = Color.FromArgb(8, color);
						Color color8 = Color.FromArgb(5, color);
						Color color9 = Color.FromArgb(2, color);
						pen.Color = color2;
						switch (m_side)
						{
							case EdgeSide.Left:
								graphics.DrawLine(pen, 7, EdgeSize - 1, EdgeSize - 1, 7);
								graphics.DrawLine(pen, 7, height, EdgeSize - 1, height + 1);
								graphics.DrawLine(pen, 7, EdgeSize, 7, height - 1);
								pen.Color = color3;
								graphics.DrawLine(pen, 6, EdgeSize - 1, EdgeSize - 1, 6);
								graphics.DrawLine(pen, 6, height, EdgeSize - 1, height + 2);
								graphics.DrawLine(pen, 6, EdgeSize, 6, height - 1);
								pen.Color = color4;
								graphics.DrawLine(pen, 5, EdgeSize - 1, EdgeSize - 1, 5);
								graphics.DrawLine(pen, 5, height, EdgeSize - 1, height + 3);
								graphics.DrawLine(pen, 5, EdgeSize, 5, height - 1);
								pen.Color = color5;
								graphics.DrawLine(pen, 4, EdgeSize - 1, EdgeSize - 1, 4);
								graphics.DrawLine(pen, 4, height, EdgeSize - 1, height + 4);
								graphics.DrawLine(pen, 4, EdgeSize, 4, height - 1);
								pen.Color = color6;
								graphics.DrawLine(pen, 3, EdgeSize - 1, EdgeSize - 1, 3);
								graphics.DrawLine(pen, 3, height, EdgeSize - 1, height + 5);
								graphics.DrawLine(pen, 3, EdgeSize, 3, height - 1);
								pen.Color = color7;
								graphics.DrawLine(pen, 2, EdgeSize - 1, EdgeSize - 1, 2);
								graphics.DrawLine(pen, 2, height, EdgeSize - 1, height + 6);
								graphics.DrawLine(pen, 2, EdgeSize, 2, height - 1);
								pen.Color = color8;
								graphics.DrawLine(pen, 1, EdgeSize - 1, EdgeSize - 1, 1);
								graphics.DrawLine(pen, 1, height, EdgeSize - 1, height + 7);
								graphics.DrawLine(pen, 1, EdgeSize, 1, height - 1);
								pen.Color = color9;
								graphics.DrawLine(pen, 0, EdgeSize - 1, EdgeSize - 1, 0);
								graphics.DrawLine(pen, 0, height, EdgeSize - 1, height + 8);
								graphics.DrawLine(pen, 0, EdgeSize, 0, height - 1);
								break;
							case EdgeSide.Right:
								graphics.DrawLine(pen, 0, 7, 1, EdgeSize - 1);
								graphics.DrawLine(pen, 0, height + 1, 1, height);
								graphics.DrawLine(pen, 1, EdgeSize, 1, height - 1);
								pen.Color = color3;
								graphics.DrawLine(pen, 0, 6, 2, EdgeSize - 1);
								graphics.DrawLine(pen, 0, height + 2, 2, height);
								graphics.DrawLine(pen, 2, EdgeSize, 2, height - 1);
								pen.Color = color4;
								graphics.DrawLine(pen, 0, 5, 3, EdgeSize - 1);
								graphics.DrawLine(pen, 0, height + 3, 3, height);
								graphics.DrawLine(pen, 3, EdgeSize, 3, height - 1);
								pen.Color = color5;
								graphics.DrawLine(pen, 0, 4, 4, EdgeSize - 1);
								graphics.DrawLine(pen, 0, height + 4, 4, height);
								graphics.DrawLine(pen, 4, EdgeSize, 4, height - 1);
								pen.Color = color6;
								graphics.DrawLine(pen, 0, 3, 5, EdgeSize - 1);
								graphics.DrawLine(pen, 0, height + 5, 5, height);
								graphics.DrawLine(pen, 5, EdgeSize, 5, height - 1);
								pen.Color = color7;
								graphics.DrawLine(pen, 0, 2, 6, EdgeSize - 1);
								graphics.DrawLine(pen, 0, height + 6, 6, height);
								graphics.DrawLine(pen, 6, EdgeSize, 6, height - 1);
								pen.Color = color8;
								graphics.DrawLine(pen, 0, 1, 7, EdgeSize - 1);
								graphics.DrawLine(pen, 0, height + 7, 7, height);
								graphics.DrawLine(pen, 7, EdgeSize, 7, height - 1);
								pen.Color = color9;
								graphics.DrawLine(pen, 0, 0, EdgeSize - 1, EdgeSize - 1);
								graphics.DrawLine(pen, 0, height + EdgeSize - 1, EdgeSize - 1, height);
								graphics.DrawLine(pen, EdgeSize - 1, EdgeSize, EdgeSize - 1, height - 1);
								break;
							case EdgeSide.Top:
								graphics.DrawLine(pen, 0, 7, width, 7);
								pen.Color = color3;
								graphics.DrawLine(pen, 0, 6, width, 6);
								pen.Color = color4;
								graphics.DrawLine(pen, 0, 5, width, 5);
								pen.Color = color5;
								graphics.DrawLine(pen, 0, 4, width, 4);
								pen.Color = color6;
								graphics.DrawLine(pen, 0, 3, width, 3);
								pen.Color = color7;
								graphics.DrawLine(pen, 0, 2, width, 2);
								pen.Color = color8;
								graphics.DrawLine(pen, 0, 1, width, 1);
								pen.Color = color9;
								graphics.DrawLine(pen, 0, 0, width, 0);
								break;
							case EdgeSide.Bottom:
								graphics.DrawLine(pen, 0, 1, width, 1);
								pen.Color = color3;
								graphics.DrawLine(pen, 0, 2, width, 2);
								pen.Color = color4;
								graphics.DrawLine(pen, 0, 3, width, 3);
								pen.Color = color5;
								graphics.DrawLine(pen, 0, 4, width, 4);
								pen.Color = color6;
								graphics.DrawLine(pen, 0, 5, width, 5);
								pen.Color = color7;
								graphics.DrawLine(pen, 0, 6, width, 6);
								pen.Color = color8;
								graphics.DrawLine(pen, 0, 7, width, 7);
								pen.Color = color9;
								graphics.DrawLine(pen, 0, 8, width, 8);
								break;
						}
					}
				}
			}
			return m_bmp;
		}

		/// <summary>
		/// Left, right, top and bottom come from the middle of a strip, and the four corners from
		/// its ends.
		/// </summary>
		private enum HitZone
		{
			None,
			Left,
			TopLeft,
			Top,
			TopRight,
			Right,
			BottomLeft,
			Bottom,
			BottomRight
		}

		/// <summary>
		/// Tracks which cursor was last set, so Cursor is assigned only when the kind changes.
		/// </summary>
		private enum CursorKind
		{
			Default,
			SizeNS,
			SizeWE,
			SizeNWSE,
			SizeNESW
		}
	}

	#endregion

	private enum EdgeSide
	{
		Left,
		Right,
		Top,
		Bottom
	}
}
