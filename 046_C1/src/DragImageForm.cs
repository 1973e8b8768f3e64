/// <summary>
/// Semi-transparent borderless window that follows the cursor while dragging.
/// </summary>
internal class DragImageForm : System.Windows.Forms.Form
{
	private const int SWP_NOSIZE = 0x0001;
	private const int SWP_NOMOVE = 0x0002;
	private const int SWP_NOZORDER = 0x0004;
	private const int SWP_NOACTIVATE = 0x0010;
	private const int SWP_SHOWWINDOW = 0x0040;

	public DragImageForm()
	{
		// set our style
		Visible = false;
		Size = System.Drawing.Size.Empty;
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		WindowState = System.Windows.Forms.FormWindowState.Normal;
		ShowInTaskbar = false;

		// The focused window is saved and restored so creating this form does not take focus.
		// Where the window API is missing (Mono on Linux) nothing is saved or moved.
		System.IntPtr fw = System.IntPtr.Zero;
		try 
		{
			fw = C1.Util.Win.Win32.GetFocus();
			// don't move, don't size, don't activate
			C1.Util.Win.Win32.SetWindowPos(Handle, (System.IntPtr)(-1), 0, 0, 0, 0, 
				SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE);
		} 
		catch (System.Exception /* e */) 
		{
		}

		Opacity = 0.8;

		// reset our focus
		if (fw != System.IntPtr.Zero)
			C1.Util.Win.Win32.SetFocus(fw);
	}

	public void ShowImage(System.Drawing.Bitmap image)
	{
		// set our size
		Size = image.Size;
		BackgroundImage = image;

		// set our location to that of the mouse cursor (which we should have since we capture it)
		System.Drawing.Point mousepos = MousePosition;

		// set it's position (top most, don't size, show window)
		C1.Util.Win.Win32.SetWindowPos(Handle, (System.IntPtr)(-1), mousepos.X - Size.Width / 2, mousepos.Y - Size.Height / 2,
			0, 0, SWP_NOSIZE | SWP_NOACTIVATE | SWP_SHOWWINDOW);

		// Capture keeps mouse moves and the release coming here during the drag.
		Capture = true;
	}

	public void HideImage()
	{
		// hide it
		Visible = false;
		Capture = false;
	}

	protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
	{
		System.Drawing.Point mousepos = MousePosition;
		Location = new System.Drawing.Point(mousepos.X - Size.Width / 2, mousepos.Y - Size.Height / 2);
		base.OnMouseMove(e);
	}

	/// <summary>
	/// Releasing the button ends the drag and hides the image.
	/// </summary>
	protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
	{
		base.OnMouseUp(e);
		HideImage();
	}
}
