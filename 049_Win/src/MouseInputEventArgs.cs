/*
 * Event data for one mouse event. It is built either from an explicit action, position, time and
 * left/right button values, or from a WinForms MouseEventArgs plus the keyboard's current modifier
 * state. Position, time and modifiers are fixed after construction. Click count, scales, target,
 * tag, the middle button and Handled can be changed by whoever processes the event.
 */
using System;
using Message = System.Windows.Forms.Message;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using MouseButtons = System.Windows.Forms.MouseButtons;
using Control = System.Windows.Forms.Control;
using Keys = System.Windows.Forms.Keys;

internal class MouseInputEventArgs : EventArgs
{
	/// <summary>
	/// This form leaves the modifier mask, wheel delta, middle button and both scales at their type
	/// defaults.
	/// </summary>
	internal MouseInputEventArgs(MouseAction action, int x, int y, long timestamp, bool left, bool right)
	{
		this.action = action;
		this.timestamp = timestamp;
		this.left = left;
		this.right = right;
		this.mouseX = x;
		this.mouseY = y;
		this.clicks = 1;
	}

	internal MouseInputEventArgs(long timestamp, MouseEventArgs e)
	{
		this.action = MouseAction.Mouse;
		this.timestamp = timestamp;
		// Modifiers are read from Control.ModifierKeys when this object is built, so they reflect
		// the keyboard at that moment rather than anything stored in e.
		Keys modifiers = Control.ModifierKeys;
		this.modifiersKeyMask = CommandId.None;
		if ((modifiers & Keys.Shift) != 0)
			this.modifiersKeyMask |= CommandId.Shift;
		if ((modifiers & Keys.Control) != 0)
			this.modifiersKeyMask |= CommandId.Control;
		if ((modifiers & Keys.Alt) != 0)
			this.modifiersKeyMask |= CommandId.Alt;
		// Only the sign of the wheel delta is kept: a Delta of 240 or 120 gives 1, -120 gives -1,
		// and 0 gives 0.
		this.mouseW = Math.Sign(e.Delta);
		this.mouseX = e.X;
		this.mouseY = e.Y;
		this.SetButtons(e.Button);
		this.clicks = 1;
	}

	/// <summary>
	/// Each flag is tested separately, so a combined value such as Left with Right sets both;
	/// buttons other than these three are ignored.
	/// </summary>
	internal void SetButtons(MouseButtons button)
	{
		this.left = (button & MouseButtons.Left) != 0;
		this.right = (button & MouseButtons.Right) != 0;
		this.middle = (button & MouseButtons.Middle) != 0;
	}

	public InputAction Target
	{
		get
		{
			return this.target;
		}
		set
		{
			this.target = value;
		}
	}


	public MouseAction Action
	{
		get
		{
			return this.action;
		}
	}

	public bool IsReleaseAction
	{
		get
		{
			return this.action == MouseAction.Touch;
		}
	}

	public bool IsPressAction
	{
		get
		{
			return this.action == MouseAction.Pen;
		}
	}

	public bool IsMoveAction
	{
		get
		{
			return this.action == MouseAction.Mouse;
		}
	}

	public CommandId Modifiers
	{
		get
		{
			return this.modifiersKeyMask;
		}
	}

	public bool NoModifiers
	{
		get
		{
			return this.modifiersKeyMask == CommandId.None;
		}
	}

	public long Timestamp
	{
		get
		{
			return this.timestamp;
		}
	}

	public int WheelDelta
	{
		get
		{
			return this.mouseW;
		}
	}

	public int X
	{
		get
		{
			return this.mouseX;
		}
	}

	public int Y
	{
		get
		{
			return this.mouseY;
		}
	}

	/// <summary>
	/// Both constructors set this to 1, so any other click count must be set afterwards.
	/// </summary>
	public int ClickCount
	{
		get
		{
			return this.clicks;
		}
		set
		{
			this.clicks = value;
		}
	}

	public float HorizontalScale
	{
		get
		{
			return this.horizontalScale;
		}
		set
		{
			this.horizontalScale = value;
		}
	}

	public float VerticalScale
	{
		get
		{
			return this.verticalScale;
		}
		set
		{
			this.verticalScale = value;
		}
	}

	/// <summary>
	/// Uses a non-short-circuit OR over the flags as last set, including a middle flag changed
	/// through MiddleButtonState.
	/// </summary>
	public bool AnyButtonPressed
	{
		get
		{
			return this.left | this.right | this.middle;
		}
	}

	public bool LeftPressed
	{
		get
		{
			return this.left;
		}
	}

	public bool RightPressed
	{
		get
		{
			return this.right;
		}
	}

	public bool MiddlePressed
	{
		get
		{
			return this.middle;
		}
	}

	public bool MiddleButtonState
	{
		get
		{
			return this.middle;
		}
		set
		{
			this.middle = value;
		}
	}

	public object Tag
	{
		get
		{
			return this.tag;
		}
		set
		{
			this.tag = value;
		}
	}

	public bool Handled
	{
		get
		{
			return this.handled;
		}
		set
		{
			this.handled = value;
		}
	}

	private InputAction target;
	private MouseAction action;
	private CommandId modifiersKeyMask;
	private long timestamp;
	private object tag;
	private float horizontalScale;
	private float verticalScale;
	private int mouseW;
	private int mouseX;
	private int mouseY;
	private int clicks;
	private bool left;
	private bool right;
	private bool middle;
	private bool handled;
}
