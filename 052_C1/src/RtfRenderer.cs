/*
 * Renders RTF text by sending the rich edit format-range message to a hidden RichTextBox that is
 * created on first use. Sizes are converted from pixels to twips (1440 per inch) using the target
 * device's DPI. MeasureHeight formats without drawing and reads the height back, RenderRange draws
 * straight onto a Graphics, and RenderMetafile draws into an EMF that is then scaled onto the
 * Graphics. ClearCache frees the control's cached formatting data.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal class RtfRenderer : IDisposable
{
	#region ** fields
	private RichTextBox		m_rtb;
	private FormatRange		m_fmt;
	/// <summary>
	/// The rich edit format-range message; a wParam of 0 measures only and 1 draws, and a null
	/// lParam releases cached data.
	/// </summary>
	internal const int		EmFormatRange = 1081;
	#endregion

	#region ** Imports
	[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
	private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref FormatRange lParam);

	[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
	private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
	#endregion

	#region ** ctor & dtor
	public RtfRenderer()
	{
		// A character range from 0 to -1 covers the whole text.
		m_fmt.Range.MinChar = 0;
		m_fmt.Range.MaxChar = -1;
	}

	public void Dispose()
	{
		if(m_rtb != null)
		{
			m_rtb.Dispose();
			m_rtb = null;
		}
	}
	#endregion

	#region ** property
	private RichTextBox Editor
	{
		get
		{
			if(m_rtb == null)
				m_rtb = new RichTextBox();
			return m_rtb;
		}
	}

	public Color Background
	{
		get
		{
			return Editor.BackColor;
		}
		set
		{
			// Transparent is ignored and any other partly transparent color is made opaque; for
			// example ARGB(128,255,0,0) becomes (255,255,0,0).
			if(value == Color.Transparent)
				return;
			if(value.A != 255)
			{
				Editor.BackColor = Color.FromArgb(255, value);
				return;
			}
			if(Editor.BackColor != value)
				Editor.BackColor = value;
		}
	}

	public string RtfText
	{
		get
		{
			return Editor.Rtf;
		}
		set
		{
			if(Editor.Rtf != value)
				Editor.Rtf = value;
		}
	}
	#endregion

	#region ** method
	public int MeasureHeight(Graphics g, int width)
	{
		Graphics gr = null;
		int height = 0;
		try
		{
			gr = Editor.CreateGraphics();
			m_fmt.DrawRect.Left = 0;
			// Example: 300 px at 96 DPI gives 1440*300/96 = 4500 twips; the bottom is fixed at
			// 14400 twips, ten inches, as the most that can be measured.
			m_fmt.DrawRect.Right = (int)(1440 * width / gr.DpiX);
			m_fmt.DrawRect.Top = 0;
			m_fmt.DrawRect.Bottom = 14400;
			m_fmt.PageBounds = m_fmt.DrawRect;
			IntPtr hdc = gr.GetHdc();
			m_fmt.Hdc = hdc;
			m_fmt.HdcTarget = hdc;
			SendMessage(Editor.Handle, EmFormatRange, 0, ref m_fmt);
			gr.ReleaseHdc(hdc);
			// The call updates DrawRect.Bottom through the ref struct, and that value is converted
			// back to pixels; for example 2880 twips at 96 DPI gives 192.
			height = (int)(m_fmt.DrawRect.Bottom * gr.DpiY / 1440f);
		}
		finally
		{
			if(gr != null)
				gr.Dispose();
		}
		return height;
	}

	public void RenderRange(Graphics g, int x, int y, int width, int height)
	{
		// Unlike measuring, the drawing rectangle keeps the x and y offset, so the text lands at
		// that position on the target.
		m_fmt.DrawRect.Left = (int)(1440 * x / g.DpiX);
		m_fmt.DrawRect.Right = (int)(1440 * (x + width) / g.DpiX);
		m_fmt.DrawRect.Top = (int)(1440 * y / g.DpiY);
		m_fmt.DrawRect.Bottom = (int)(1440 * (y + height) / g.DpiY);
		m_fmt.PageBounds = m_fmt.DrawRect;
		IntPtr hdc = g.GetHdc();
		m_fmt.Hdc = hdc;
		m_fmt.HdcTarget = hdc;
		SendMessage(Editor.Handle, EmFormatRange, 1, ref m_fmt);
		g.ReleaseHdc(hdc);
	}

	public void RenderMetafile(Graphics g, int x, int y, int width, int height)
	{
		Metafile mf = null;
		Graphics gMeta = null;
		Graphics gRef = null;
		IntPtr hdcRef = IntPtr.Zero;
		// A zero or negative size returns before any metafile is created.
		if(width <= 0 || height <= 0)
			return;
		try
		{
			gRef = Editor.CreateGraphics();
			hdcRef = gRef.GetHdc();
			// The editor's device context serves only as the reference for the metafile's frame
			// and is released right away.
			mf = new Metafile(hdcRef, new Rectangle(0, 0, width, height), MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
			gRef.ReleaseHdc(hdcRef);
			hdcRef = IntPtr.Zero;
			gRef.Dispose();
			gRef = null;

			gMeta = Graphics.FromImage(mf);
			m_fmt.DrawRect.Left = 0;
			m_fmt.DrawRect.Right = (int)(1440 * width / gMeta.DpiX);
			m_fmt.DrawRect.Top = 0;
			m_fmt.DrawRect.Bottom = (int)(1440 * height / gMeta.DpiY);
			m_fmt.PageBounds = m_fmt.DrawRect;
			IntPtr hdc = gMeta.GetHdc();
			m_fmt.Hdc = hdc;
			m_fmt.HdcTarget = hdc;
			SendMessage(Editor.Handle, EmFormatRange, 1, ref m_fmt);
			gMeta.ReleaseHdc(hdc);
			gMeta.Dispose();
			gMeta = null;

			// Scales the recorded metafile into the requested box; errors during the whole process
			// are swallowed, and the finally block releases whatever is still held.
			g.DrawImage(mf, x, y, width, height);
		}
		catch
		{
		}
		finally
		{
			if(gRef != null)
			{
				if(hdcRef != IntPtr.Zero)
					gRef.ReleaseHdc(hdcRef);
				gRef.Dispose();
			}
			if(gMeta != null)
				gMeta.Dispose();
			if(mf != null)
				mf.Dispose();
		}
	}

	public void ClearCache()
	{
		SendMessage(Editor.Handle, EmFormatRange, 0, IntPtr.Zero);
	}
	#endregion

	#region ** structures
	/// <summary>
	/// Field order and types match the native FORMATRANGE, RECT and CHARRANGE layouts, because the
	/// structs are marshaled by ref to SendMessage.
	/// </summary>
	private struct FormatRange
	{
		public IntPtr Hdc;
		public IntPtr HdcTarget;
		public PageRect DrawRect;
		public PageRect PageBounds;
		public CharRange Range;
	}

	private struct PageRect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}

	private struct CharRange
	{
		public int MinChar;
		public int MaxChar;
	}
	#endregion
}
