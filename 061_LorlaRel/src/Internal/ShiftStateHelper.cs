/*
 * Packs modifier keys, pressed buttons and the current pointer mode into one integer bit mask for
 * three kinds of input event. All three methods use the same bits: Shift 1, Alt 2, Control 4, left
 * 8, right 16, middle 32, Touch 128 and Pen 256. Only the mouse version sets 64, for a double
 * click. Modifiers come from Control.ModifierKeys at the moment of the call, not from the event.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Internal
{
	internal class ShiftStateHelper
	{
		public static int MouseShiftState(
			System.Windows.Forms.MouseEventArgs _e
		)
		{
			// Starts at zero. For example, a double left click with Control held and a mouse
			// pointer gives 4 | 8 | 64 = 76.
			int result, 
			writeResult = default(int);
			result = writeResult;
			if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0)
				result |= 1;
			if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
				result |= 4;
			if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0)
				result |= 2;
			if ((_e.Button & System.Windows.Forms.MouseButtons.Left) != 0)
				result |= 8;
			if ((_e.Button & System.Windows.Forms.MouseButtons.Right) != 0)
				result |= 16;
			if ((_e.Button & System.Windows.Forms.MouseButtons.Middle) != 0)
				result |= 32;
			// Only a click count of exactly 2 sets this bit; a triple click with Clicks 3 does
			// not.
			if (_e.Clicks == 2)
				result |= 64;
			// Touch adds 128 and Pen adds 256; any other pointer mode adds neither.
			if (LorlaRel.RENNORIX.PVL.__Global.GetPointerMode() == LorlaRel.RENNORIX.DRAROVEL_PointerMode.Touch) 
			    result |= 128;
			if (LorlaRel.RENNORIX.PVL.__Global.GetPointerMode() == LorlaRel.RENNORIX.DRAROVEL_PointerMode.Pen) 
			    result |= 256;

			return result;
		}

		public static int TapShiftState(
			LorlaRel.RTL.DRAROVEL_TapEventArgs _e
		)
		{
			int result, 
			writeResult = default(int);
			result = writeResult;
			if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0)
				result |= 1;
			if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
				result |= 4;
			if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0)
				result |= 2;
			// Buttons is a flags value, so several button bits can be set at once.
			if ((_e.Buttons & System.Windows.Forms.MouseButtons.Left) != 0)
				result |= 8;

			if ((_e.Buttons & System.Windows.Forms.MouseButtons.Right) != 0)
				result |= 16;

			if ((_e.Buttons & System.Windows.Forms.MouseButtons.Middle) != 0)
				result |= 32;

			if (LorlaRel.RENNORIX.PVL.__Global.GetPointerMode() == LorlaRel.RENNORIX.DRAROVEL_PointerMode.Touch) 
			    result |= 128;
			if (LorlaRel.RENNORIX.PVL.__Global.GetPointerMode() == LorlaRel.RENNORIX.DRAROVEL_PointerMode.Pen) 
			    result |= 256;

			return result;
		}

        public static int RoutedTapShiftState(
            LorlaRel.RENNORIX.WPF.DRAROVEL_TapRoutedEventArgs _e
        )
        {
            int result,
            writeResult = default(int);
            result = writeResult;
            // Modifiers are read from WinForms Control.ModifierKeys even though the event carries
            // WPF input types.
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0)
                result |= 1;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
                result |= 4;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0)
                result |= 2;
            // The routed event carries a single MouseButton compared by equality, so at most one
            // of 8, 16 and 32 is set.
            if (System.Windows.Input.MouseButton.Left == _e.Button)
                result |= 8;
            if (System.Windows.Input.MouseButton.Right == _e.Button)
                result |= 16;
            if (System.Windows.Input.MouseButton.Middle == _e.Button)
                result |= 32;

            if (LorlaRel.RENNORIX.PVL.__Global.GetPointerMode() == LorlaRel.RENNORIX.DRAROVEL_PointerMode.Touch) 
                result |= 128;
            if (LorlaRel.RENNORIX.PVL.__Global.GetPointerMode() == LorlaRel.RENNORIX.DRAROVEL_PointerMode.Pen) 
                result |= 256;

            return result;
        }
	}
}
