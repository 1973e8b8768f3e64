/*
 * Subclasses another window by its handle and routes the window's messages through an
 * IComboBoxHost. The host may prefilter a message, otherwise default processing runs, and the host
 * then handles the message. A capture change that comes right after a left button release is
 * dropped.
 */
using System;
using System.Windows.Forms;

internal class MessageHookWindow : NativeWindow, IDisposable
{
	private const int WM_LBUTTONUP = 0x0202;
	private const int WM_CAPTURECHANGED = 0x0215;

	public MessageHookWindow()
	{
	}

	private IComboBoxHost _WindowMessageFilter = null;
	private IntPtr _Handle = IntPtr.Zero;
	public void Dispose()
	{
		_WindowMessageFilter = null;
		_Handle = IntPtr.Zero;
		ReleaseHandle();
	}

	/// <summary>
	/// Static, so every instance shares the left-button-up flag.
	/// </summary>
	private static bool _SuppressCaptureChanged = false;

	public void Attach(IntPtr hWnd, IComboBoxHost windowMessageFilter)
	{
		// Attaching the handle already held keeps the current filter.
		if (hWnd == Handle)
			return;

		_WindowMessageFilter = windowMessageFilter;
		_Handle = hWnd;
		ReleaseHandle();
		AssignHandle(hWnd);
	}

	public void Detach()
	{
		_WindowMessageFilter = null;
		_Handle = IntPtr.Zero;
		ReleaseHandle();
	}

	public IntPtr GetValidHandle()
	{
		if (_Handle != IntPtr.Zero &&
			C1.Util.Win.Win32.IsWindow(_Handle))
			return _Handle;

		return IntPtr.Zero;
	}

	protected override void WndProc(ref Message m)
	{
		// With no filter, messages are dropped without default processing.
		if (_WindowMessageFilter == null)
			return;

		if (m.Msg == WM_LBUTTONUP)
			_SuppressCaptureChanged = true;

		if (m.Msg == WM_CAPTURECHANGED && _SuppressCaptureChanged)
		{
			_SuppressCaptureChanged = false;
			return;
		}

		if (!_WindowMessageFilter.PrefilterMsg(ref m))
			CallBaseWndProc(ref m);

		if (_WindowMessageFilter != null)
			_WindowMessageFilter.HandleMsg(ref m);
	}

	public void CallBaseWndProc(ref Message m)
	{
		base.WndProc(ref m);
	}
}
