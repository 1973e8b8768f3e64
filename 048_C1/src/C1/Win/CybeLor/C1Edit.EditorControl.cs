/*
 * A borderless TextBox that serves as the edit part of a C1Combo and takes over its own non-client
 * handling so a single line of text can sit at the top, middle or bottom of a taller control.
 * WM_NCCALCSIZE stores the window rectangle, and CalcSizeInternal moves the client top down by
 * VerticalAlign. WM_NCPAINT and WM_PRINT then fill the band outside the client area from an
 * off-screen buffer, which OnResize and OnHandleCreated rebuild. Changing VerticalAlign recreates
 * the window handle so the frame is recalculated, deferring the recreate when it is requested
 * during handle creation. The Opaque style follows whether BackColor is the system window colour.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Security.Permissions;

using C1.Win.CybeLor.Util;
using C1.Util.Win;
using System.Runtime.InteropServices;
using C1.Win.CybeLor;

namespace C1.Win.CybeLor
{
	internal class EditorCtrl : System.Windows.Forms.TextBox
	{
		#region fields

		/// <summary>
		/// Returned from WM_NCCALCSIZE when wParam is nonzero, after WmNCCalcSize has written both
		/// rectangles of the NCCALCSIZE_PARAMS block.
		/// </summary>
		private const int WVR_VALIDRECTS = 0x400;
		private const int EM_SETMARGINS = 0xD3;
		private const int EC_LEFTMARGIN = 0x1;
		private const int EC_RIGHTMARGIN = 0x2;

		/// <summary>
		/// Read by CalcSizeInternal each time the frame is recalculated; a change only takes effect
		/// through SafeRecreateHandle.
		/// </summary>
		VerticalAlignEnum _verticalAlign;
		
		/// <summary>
		/// Window rectangle from the last WM_NCCALCSIZE, shifted so its top-left is 0,0; right and
		/// bottom are then the control's width and height.
		/// </summary>
		Win32.RECT _lastNCRect;
		/// <summary>
		/// Client rectangle from CalcSizeInternal, shifted by the same offset as the window
		/// rectangle.
		/// </summary>
		Win32.RECT _lastClientRect;
		Win32.RECT _lastFocusRect;

		/// <summary>
		/// Last size seen by OnResize; base resize handling runs only when this differs from the
		/// current size.
		/// </summary>
		int _oldw;
		int _oldh;
		
		/// <summary>
		/// Set in Dispose so CreateBufferedGraphics ignores paints that still arrive afterwards.
		/// </summary>
		bool _disposed = false;
		bool _firstPaint = true;

		BufferedGraphicsContext _bufferedGraphicsContext = null;
		BufferedGraphics _bufferedGraphics = null;

		/// <summary>
		/// Re-entry guard so a recreate triggered from inside SafeRecreateHandle is ignored.
		/// </summary>
		bool _safeRecreatingHandle;
		/// <summary>
		/// True while base.CreateHandle runs; the previous value is restored afterwards so nested
		/// calls keep it set.
		/// </summary>
		bool _creatingHandle;
		/// <summary>
		/// A recreate requested while the handle was being created; CreateHandle performs it once
		/// creation ends.
		/// </summary>
		bool _deferredRecreateHandle;

		#endregion

		#region ctor

		public EditorCtrl()
		{
			Init();
		}

		private void Init()
		{
			// add support for NC single line painting
			SetStyle(ControlStyles.Opaque | ControlStyles.ResizeRedraw, true);
			
			SetStyle(ControlStyles.AllPaintingInWmPaint, false);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// Height is forced back to FontHeight in OnCreateControl, so vertical alignment only
			// matters when the frame is taller than one text line.
			AutoSize = false;
			BorderStyle = BorderStyle.None;

			// VG#21834: The C1Editor and C1Combo are both in a state 
			// where the size can never be changed
			UpdateBounds(Left, Top, Width, Height);
			// Seeds the remembered size so the first OnResize at the same size skips base resize
			// handling.
			_oldw = Width;
			_oldh = Height;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			
			if (disposing)
			{
				_disposed = true;

				// Only the buffer is disposed; the context comes from
				// BufferedGraphicsManager.Current and is not disposed here.
				if (_bufferedGraphics != null)
				{
					_bufferedGraphics.Dispose();
					_bufferedGraphics = null;
				}

			}
		}

		#endregion

		#region properties
		
		internal VerticalAlignEnum VerticalAlign
		{
			get { return _verticalAlign;  }
			set
			{
				if (_verticalAlign != value)
				{
					_verticalAlign = value;
					SafeRecreateHandle();
				}
			}
		}
		
		#endregion
		
		#region operations

		private void CreateBufferedGraphics()
		{
			// VG#66678 - moved from Singleline setter to this place because control should be
			// enough to call only once (as single-shot buffer)

			// after control dispose the paint still occurs.
			if (_disposed)
				return;

			// With no handle or a zero size the previous buffer is kept, and while it is null
			// NCPaintSingleline draws nothing.
			if (IsHandleCreated && Width > 0 && Height > 0)
			{
				if (_bufferedGraphicsContext == null)
					_bufferedGraphicsContext = BufferedGraphicsManager.Current;

				// The maximum is one pixel larger than the request, so a 120x20 control sets
				// 121x21 and allocates a 120x20 buffer within that limit.
				_bufferedGraphicsContext.MaximumBuffer = new Size(Width + 1, Height + 1);

				if (_bufferedGraphics != null)
				{
					_bufferedGraphics.Dispose();
					_bufferedGraphics = null;
				}
				
				_bufferedGraphics = _bufferedGraphicsContext.Allocate(CreateGraphics(), 
					new Rectangle(0, 0, Width, Height));
			}
		}

		protected override void CreateHandle()
		{
			SetUserPaint();

			// VG#25303 & VG#25429 & VG#26359
			bool prev = _creatingHandle;
			_creatingHandle = true;
			
			try
			{
				base.CreateHandle();
			}
			finally
			{
				_creatingHandle = prev;
			}

			// Only the outermost CreateHandle, once creation has finished, runs the deferred
			// recreate.
			if (!_creatingHandle && _deferredRecreateHandle)
			{
				_deferredRecreateHandle = false;
				RecreateHandle();
			}
		}
		
		// VG#33559
		internal void SafeRecreateHandle()
		{
			if (_safeRecreatingHandle)
				return;
			
			_safeRecreatingHandle = true;
			try
			{
				bool prev = RecreatingHandle;
				
				// Recreates now when neither creating nor recreating, defers during creation, and
				// does nothing if a recreate is already in progress.
				if (!_creatingHandle && !prev)
					RecreateHandle();
				else if (!prev)
					_deferredRecreateHandle = true;
			}
			finally
			{
				_safeRecreatingHandle = false;
			}
		}

        // workaround: SupportsTransparentBackColor doesn't work for TextBox
        // but when Opaque VS doesn't know how to paint Transparent backColor (draws black)
		private void SetUserPaint()
		{
			bool toUpdate = false;
			// Any colour other than SystemColors.Window, Transparent included, makes the control
			// non-opaque.
			bool opaque = BackColor == SystemColors.Window;

			if (GetStyle(ControlStyles.Opaque) != opaque)
			{
				SetStyle(ControlStyles.Opaque, opaque);
				toUpdate = true;
			}
			if (toUpdate)
			{
				UpdateStyles();
				Invalidate(true);
			}
		}

		internal void SendNcPaint()
		{
			if (Visible && IsHandleCreated)
			{
				// SWP_FRAMECHANGED with no move, size or z-order change makes Windows send
				// WM_NCCALCSIZE again, so a new font height re-runs CalcSizeInternal.
				Win32.SetWindowPos(
					Handle,
					IntPtr.Zero,
					0,
					0,
					0,
					0,
					SetWindowPosFlags.SWP_FRAMECHANGED |
						SetWindowPosFlags.SWP_NOZORDER |
						SetWindowPosFlags.SWP_NOACTIVATE |
						SetWindowPosFlags.SWP_NOOWNERZORDER |
						SetWindowPosFlags.SWP_NOMOVE |
						SetWindowPosFlags.SWP_NOSIZE);
			}
		}

		private void WmNCCalcSize(ref Message m)
		{
			_lastNCRect = (Win32.RECT)m.GetLParam(typeof(Win32.RECT));
			CalcSizeInternal();

			// With wParam zero, lParam is a single RECT; otherwise both the new-client and
			// old-client rectangles are set to the computed client rectangle.
			if ((int)m.WParam == 0)
			{
				Marshal.StructureToPtr(_lastClientRect, m.LParam, true);
				m.Result = IntPtr.Zero;
			}
			else
			{
				Win32.NCCALCSIZE_PARAMS @params = (Win32.NCCALCSIZE_PARAMS)m.GetLParam(typeof(Win32.NCCALCSIZE_PARAMS));
				@params.rgrc0 = @params.rgrc1 = _lastClientRect;
				Marshal.StructureToPtr(@params, m.LParam, true);
				m.Result = (IntPtr)WVR_VALIDRECTS;
			}

			// Example: a window rectangle of (100,50,220,80) is shifted by (-100,-50), becoming
			// (0,0,120,30), and the client rectangle moves with it.
			int w = -_lastNCRect.left;
			int h = -_lastNCRect.top;

			_lastClientRect.Offset(w, h);
			_lastFocusRect.Offset(w, h);
			_lastNCRect.Offset(w, h);
		}

		private bool WmNCHitTest(ref Message m)
		{
			Point pt = new Point(Win32.GET_X_LPARAM(m.LParam), Win32.GET_Y_LPARAM(m.LParam));
			pt = Parent.PointToClient(pt);
			// Screen point to parent client coordinates, then minus Left and Top, giving a point
			// relative to the window that can be compared with the shifted _lastNCRect.
			pt.Offset(-Left, -Top);

			if (pt.X < 0 || pt.X >= _lastNCRect.right
				|| pt.Y < 0 || pt.Y >= _lastNCRect.bottom)
			{
				m.Result = (IntPtr)Win32.HTNOWHERE;
			}
			else if (pt.X < 0 || pt.Y < 0 || pt.X >= _lastNCRect.right || pt.Y >= _lastNCRect.bottom)
			{
				m.Result = (IntPtr)(DesignMode ? Win32.HTCLIENT : Win32.HTTRANSPARENT);
			}
			else
			{
				m.Result = (IntPtr)Win32.HTCLIENT;
			}

			// Always reports the message as handled, so WndProc skips base processing for
			// WM_NCHITTEST.
			return true;
		}

		protected virtual void CalcSizeInternal()
		{
			// Only the top edge is moved; with Top alignment, or a frame no taller than
			// FontHeight, the client rectangle equals the window rectangle.
			_lastFocusRect = _lastNCRect;

			Win32.RECT rc1 = _lastFocusRect;

			if (_verticalAlign != VerticalAlignEnum.Top)
			{
				// Example: frame height 30, FontHeight 16 gives 14; Middle moves the top down 7,
				// Bottom moves it down 14 then back 1, to 13.
				int height1 = rc1.bottom - rc1.top - FontHeight;

				if (height1 > 0)
				{
					switch (_verticalAlign)
					{
					case VerticalAlignEnum.Middle:
						rc1.top += (height1 / 2);
						break;

					case VerticalAlignEnum.Bottom:
						rc1.top += height1;
						if (height1 > 0)
							rc1.top--;
						break;
					}
				}
			}

			_lastClientRect = rc1;
		}

		internal void WmNCPaintSingleline(ref Message m)
		{
			IntPtr hdc = IntPtr.Zero;
			// Where the window API is missing (Mono off Windows) there is no window DC and the
			// border is not painted here.
			try
			{
				hdc = Win32.GetWindowDC(m.HWnd);
			}
			catch (EntryPointNotFoundException)
			{
			}

			if (hdc != IntPtr.Zero)
			{
				try
				{
					NCPaintSingleline(hdc, true);
				}
				finally
				{
					Win32.ReleaseDC(m.HWnd, hdc);
				}

				m.Result = IntPtr.Zero;
			}
		}

		protected override void WndProc(ref Message m)
		{
			if (!Disposing)
			{
				switch (m.Msg)
				{
				// The first WM_PAINT re-applies SetUserPaint once before base painting.
				case (int)WindowMessage.WM_PAINT:
					if (_firstPaint)
					{
						_firstPaint = false;
						SetUserPaint();
					}
					break;


				case (int)WindowMessage.WM_NCHITTEST:
					if (WmNCHitTest(ref m))
						return;
					break;

				// Non-client painting and size calculation are handled entirely here, and base
				// processing is skipped.
				case (int)WindowMessage.WM_NCPAINT:
					WmNCPaintSingleline(ref m);
					return;

				case (int)WindowMessage.WM_NCCALCSIZE:
					WmNCCalcSize(ref m);
					return;

				case 0x317: //WM_PRINT
					// WM_PRINT with the non-client flag paints the buffer into the supplied DC
					// unclipped, then base prints the rest.
					if ((((int)m.LParam) & /*PRF_NONCLIENT*/ 0x2) != 0)
					{
						NCPaintSingleline(m.WParam, false);
					}
					break;
				}
			}

			base.WndProc(ref m);

			if (!Disposing)
			{
				switch (m.Msg)
				{
				case 0x7D: //WM_STYLECHANGED
					if (DesignMode)
						return;

					Win32.STYLESTRUCT ss = (Win32.STYLESTRUCT)m.GetLParam(typeof(Win32.STYLESTRUCT));
					// Mirrors a change of WS_EX_RTLREADING in the extended style into RightToLeft;
					// skipped at design time.
					if ((int)m.WParam == unchecked((int)(WindowStyle.GWL_EXSTYLE)) && (((ss.styleNew ^ ss.styleOld) & unchecked((uint)WindowStyle.WS_EX_RTLREADING)) == unchecked((uint)WindowStyle.WS_EX_RTLREADING)))
					{
						if ((ss.styleNew & unchecked((uint)WindowStyle.WS_EX_RTLREADING)) == unchecked((uint)WindowStyle.WS_EX_RTLREADING))
							RightToLeft = RightToLeft.Yes;
						else
							RightToLeft = RightToLeft.No;
					}

					break;

				case (int)WindowMessage.WM_NCPAINT:
					WmNCPaintSingleline(ref m);
					break;
				}
			}
		}

		private void NCPaintSingleline(IntPtr hdc, bool useRegions = true)
		{
			// use double-buffering to avoid flicker
			if (_bufferedGraphics != null)
			{
				Graphics bufferedGraphics = _bufferedGraphics.Graphics;	
				
				if (bufferedGraphics != null)
				{
					// The whole buffer is repainted each time: cleared, then filled over the full
					// window rectangle.
					bufferedGraphics.Clear(Color.Transparent);

					// customization of the Non-client area of text box with single line

					DrawNonClientAreaSingleLine(bufferedGraphics);

					// 1. select correct region over hDC
					IntPtr ncRgn = IntPtr.Zero;
					IntPtr clientRgn = IntPtr.Zero;

					if (useRegions)
					{
						ncRgn = Win32.CreateRectRgnIndirect(ref _lastNCRect);
						clientRgn = Win32.CreateRectRgnIndirect(ref _lastClientRect);

						// XOR of window and client rectangles leaves only the band outside the
						// text area, so Render does not draw over the text.
						Win32.CombineRgn(ncRgn, ncRgn, clientRgn, unchecked((int)RegionCombineMode.RGN_XOR));
						Win32.SelectClipRgn(hdc, ncRgn);
					}

					// 2. paint non-client area on the screen
					_bufferedGraphics.Render(hdc);

					if (useRegions)
					{
						Win32.DeleteObject(ncRgn);
						Win32.DeleteObject(clientRgn);
					}
				}
			}
		}

        // workaround: TextBox doesn't support transparent background for non-Opaque controls
        // therefore we have to paint the background
        internal void DrawNonClientAreaSingleLine(Graphics g)
        {
            Rectangle rect = new Rectangle(0, 0, _lastNCRect.right, _lastNCRect.bottom);
            using (Brush brush = new SolidBrush(BackColor == Color.Transparent ? SystemColors.Window : BackColor))
                g.FillRectangle(brush, rect);
        }


		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			SendNcPaint();
		}

		protected override void OnResize(EventArgs e)
		{
			// Base handling, including the Resize event, runs only on a real size change; the
			// buffer and the frame are refreshed on every call.
			if (_oldw != Width || _oldh != Height)
			{
				base.OnResize(e);
			}
			_oldw = Width;
			_oldh = Height;

			CreateBufferedGraphics();
			
			SendNcPaint();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// set 2-pixel left and right margins
			Win32.SendMessage(Handle, EM_SETMARGINS, (IntPtr)(EC_LEFTMARGIN | EC_RIGHTMARGIN), (IntPtr)131074);
			
			CreateBufferedGraphics();
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
			
			// if height doesn't match - revert the change
			if (Height != FontHeight)
				Height = FontHeight;

			SetUserPaint();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// <ENTER> property page shows message box - force drop
			C1Combo c1owner = Parent as C1Combo;
			// Enter and Escape count as input keys only for a SimpleCombo or an open drop-down;
			// all other keys go to the base rule.
			bool dropDown = c1owner.ComboStyle == ComboStyleEnum.SimpleCombo || c1owner.DroppedDown;

			if (!((keyData & Keys.Escape) == Keys.Escape || (keyData & Keys.Return) == Keys.Return))
				return base.IsInputKey(keyData);
			
			return dropDown;
		}
		#endregion
	}
}
