using System.Drawing.Imaging;
using System.Windows.Forms;
using C1.Util.Win;

internal class NoActivateToolStrip : ToolStrip
{
	private const int WM_MOUSEACTIVATE = 0x0021;

	/// <summary>
	/// Processes Windows messages.
	/// </summary>
	/// <param name="m">The Windows <see cref="Message"/> to process.</param>
	protected override void WndProc(ref Message m)
	{
		// Returning 3 (MA_NOACTIVATE) still lets the click reach the strip's buttons, which 4
		// would swallow.
		if (m.Msg == WM_MOUSEACTIVATE)
		{
			// do not bring to foreground if clicked (3)
			// submenu will do that itself, and
			// if user sees our secondary window, it breaks 
			// top-level window integration
			// 
			// 3 = MA_NOACTIVATE - return this for top container only;
			// 4 = MA_NOACTIVATEANDEAT - return this for child windows

			m.Result = (System.IntPtr)3;
		}
		else
		{
			base.WndProc(ref m);
		}
	}
}
