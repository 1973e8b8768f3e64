/*
 * Turns a WinForms Keys value into a base key, a key location and a modifier mask for key
 * handlers. The constructor splits the modifier bits from the key code and passes the low part to
 * _Init, whose switch picks the CommandId and KeyLocation. Codes the switch does not list keep
 * None for both. The properties read these values back, combine the base key with the modifiers,
 * and carry Handled and Suppressed flags. Static helpers query the current toggle state of four
 * lock keys.
 */
using System;
using Keys = System.Windows.Forms.Keys;

internal class KeyStrokeEventArgs : EventArgs
{
	/// <summary>
	/// Example: Control plus C arrives as the C code with the Control bit set. This gives a mask of
	/// Control, a key value of 0x43, a base key of C, and a KeyWithModifiers of C combined with
	/// Control.
	/// </summary>
	internal KeyStrokeEventArgs(Keys keyCode)
	{
		_modifierMask = CommandId.None;
		if ((keyCode & Keys.Shift) != 0)
			_modifierMask |= CommandId.Shift;
		if ((keyCode & Keys.Control) != 0)
			_modifierMask |= CommandId.Control;
		if ((keyCode & Keys.Alt) != 0)
			_modifierMask |= CommandId.Alt;
		// Keys keeps Shift, Control and Alt above the low 16 bits, so masking with 0xFFFF leaves
		// only the key code. From here on, the modifiers live only in _modifierMask.
		_keyVal = (int)keyCode & 0xFFFF;
		_Init(_keyVal);
	}

	/// <summary>
	/// These read the live keyboard toggle state at the time of the call, not any state captured
	/// with the event.
	/// </summary>
	public static bool IsInsertKeyLocked()
	{
		return System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.Insert);
	}

	public static bool IsNumLockKeyLocked()
	{
		return System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.NumLock);
	}

	public static bool IsCapsLockKeyLocked()
	{
		return System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.CapsLock);
	}

	public static bool IsScrollLockKeyLocked()
	{
		return System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.Scroll);
	}

	public CommandId BaseKey
	{
		get { return _baseKey; }
	}

	public KeyLocation Location
	{
		get { return _location; }
	}

	public int KeyCode
	{
		get { return _keyVal; }
	}

	/// <summary>
	/// Base key and mask are combined bitwise, so callers can compare against a single CommandId
	/// such as a letter ORed with Control. For a code _Init did not map, the result is just the
	/// modifiers.
	/// </summary>
	public CommandId KeyWithModifiers
	{
		get { return _baseKey | _modifierMask; }
	}

	public CommandId Modifiers
	{
		get { return _modifierMask; }
	}

	public bool HasNoModifiers
	{
		get { return _modifierMask == CommandId.None; }
	}

	public bool IsShiftDown
	{
		get { return (_modifierMask & CommandId.Shift) != 0; }
	}

	public bool IsControlDown
	{
		get { return (_modifierMask & CommandId.Control) != 0; }
	}

	public bool IsAltDown
	{
		get { return (_modifierMask & CommandId.Alt) != 0; }
	}

	/// <summary>
	/// Setting Handled also overwrites Suppressed with the same value; set Suppressed afterwards to
	/// give it a different value.
	/// </summary>
	public bool Handled
	{
		get { return _handled; }
		set
		{
			_handled = value;
			this.Suppressed = value;
		}
	}

	public bool Suppressed
	{
		get { return _suppressed; }
		set { _suppressed = value; }
	}

	/// <summary>
	/// Every code with a case sets the base key, but only some cases set a location other than
	/// None. Both results are written to the fields after the switch.
	/// </summary>
	private void _Init(int keyValue)
	{
		CommandId mod = CommandId.None;
		KeyLocation type = KeyLocation.None;
		switch (keyValue)
		{
			// Codes 0x01 to 0x06, except 0x03, are mouse buttons and get the Mouse location; 0x03
			// maps to Cancel with no location.
			case 0x01:
				mod = CommandId.MouseLeft;
				type = KeyLocation.Mouse;
				break;
			case 0x02:
				mod = CommandId.MouseRight;
				type = KeyLocation.Mouse;
				break;
			case 0x03:
				mod = CommandId.Cancel;
				break;
			case 0x04:
				mod = CommandId.MouseMiddle;
				type = KeyLocation.Mouse;
				break;
			case 0x05:
				mod = CommandId.MouseXbutton1;
				type = KeyLocation.Mouse;
				break;
			case 0x06:
				mod = CommandId.MouseXbutton2;
				type = KeyLocation.Mouse;
				break;
			// Codes 0x07, 0x0B, 0x0E, 0x0F and other gaps have no case and leave both values None.
			case 0x08:
				mod = CommandId.Backspace;
				break;
			case 0x09:
				mod = CommandId.Tab;
				break;
			case 0x0A:
				mod = CommandId.Linefeed;
				break;
			case 0x0C:
				mod = CommandId.Clear;
				break;
			case 0x0D:
				mod = CommandId.Enter;
				break;
			// Codes 0x10, 0x11 and 0x12 keep location None. The codes at 0xA0 to 0xA5 reuse the
			// same Shift, Control and Menu values but add Left or Right.
			case 0x10:
				mod = CommandId.Shift;
				break;
			case 0x11:
				mod = CommandId.Control;
				break;
			case 0x12:
				mod = CommandId.Menu;
				break;
			case 0x13:
				mod = CommandId.Pause;
				break;
			case 0x14:
				mod = CommandId.CapsLock;
				break;
			// The IME mode keys get the Ime location; 0x16 and 0x1A have no case.
			case 0x15:
				mod = CommandId.KanaMode;
				type = KeyLocation.Ime;
				break;
			case 0x17:
				mod = CommandId.JunjaMode;
				type = KeyLocation.Ime;
				break;
			case 0x18:
				mod = CommandId.FinalMode;
				type = KeyLocation.Ime;
				break;
			case 0x19:
				mod = CommandId.KanjiMode;
				type = KeyLocation.Ime;
				break;
			case 0x1B:
				mod = CommandId.Escape;
				break;
			case 0x1C:
				mod = CommandId.ConvertCode;
				type = KeyLocation.Ime;
				break;
			case 0x1D:
				mod = CommandId.NonConvertCode;
				type = KeyLocation.Ime;
				break;
			case 0x1E:
				mod = CommandId.AcceptCode;
				type = KeyLocation.Ime;
				break;
			case 0x1F:
				mod = CommandId.ModeChangeRequest;
				type = KeyLocation.Ime;
				break;
			// Navigation and editing keys from Space to Help get no location.
			case 0x20:
				mod = CommandId.Space;
				break;
			case 0x21:
				mod = CommandId.PageUp;
				break;
			case 0x22:
				mod = CommandId.PageDown;
				break;
			case 0x23:
				mod = CommandId.End;
				break;
			case 0x24:
				mod = CommandId.Home;
				break;
			case 0x25:
				mod = CommandId.Left;
				break;
			case 0x26:
				mod = CommandId.Up;
				break;
			case 0x27:
				mod = CommandId.Right;
				break;
			case 0x28:
				mod = CommandId.Down;
				break;
			case 0x29:
				mod = CommandId.Select;
				break;
			case 0x2A:
				mod = CommandId.Print;
				break;
			case 0x2B:
				mod = CommandId.Execute;
				break;
			case 0x2C:
				mod = CommandId.Snapshot;
				break;
			case 0x2D:
				mod = CommandId.Insert;
				break;
			case 0x2E:
				mod = CommandId.Delete;
				break;
			case 0x2F:
				mod = CommandId.Help;
				break;
			// Top-row digits map to D0 through D9 with location None. The keypad cases below reuse
			// these same values with NumPad, so only Location tells them apart.
			case 0x30:
				mod = CommandId.D0;
				break;
			case 0x31:
				mod = CommandId.D1;
				break;
			case 0x32:
				mod = CommandId.D2;
				break;
			case 0x33:
				mod = CommandId.D3;
				break;
			case 0x34:
				mod = CommandId.D4;
				break;
			case 0x35:
				mod = CommandId.D5;
				break;
			case 0x36:
				mod = CommandId.D6;
				break;
			case 0x37:
				mod = CommandId.D7;
				break;
			case 0x38:
				mod = CommandId.D8;
				break;
			case 0x39:
				mod = CommandId.D9;
				break;
			// Letters 0x41 to 0x5A map in order to A through Z; codes 0x3A to 0x40, between the
			// digits and the letters, have no case.
			case 0x41:
				mod = CommandId.A;
				break;
			case 0x42:
				mod = CommandId.B;
				break;
			case 0x43:
				mod = CommandId.C;
				break;
			case 0x44:
				mod = CommandId.D;
				break;
			case 0x45:
				mod = CommandId.E;
				break;
			case 0x46:
				mod = CommandId.F;
				break;
			case 0x47:
				mod = CommandId.G;
				break;
			case 0x48:
				mod = CommandId.H;
				break;
			case 0x49:
				mod = CommandId.I;
				break;
			case 0x4A:
				mod = CommandId.J;
				break;
			case 0x4B:
				mod = CommandId.K;
				break;
			case 0x4C:
				mod = CommandId.L;
				break;
			case 0x4D:
				mod = CommandId.M;
				break;
			case 0x4E:
				mod = CommandId.N;
				break;
			case 0x4F:
				mod = CommandId.O;
				break;
			case 0x50:
				mod = CommandId.P;
				break;
			case 0x51:
				mod = CommandId.Q;
				break;
			case 0x52:
				mod = CommandId.R;
				break;
			case 0x53:
				mod = CommandId.S;
				break;
			case 0x54:
				mod = CommandId.T;
				break;
			case 0x55:
				mod = CommandId.U;
				break;
			case 0x56:
				mod = CommandId.V;
				break;
			case 0x57:
				mod = CommandId.W;
				break;
			case 0x58:
				mod = CommandId.X;
				break;
			case 0x59:
				mod = CommandId.Y;
				break;
			case 0x5A:
				mod = CommandId.Z;
				break;
			// Both codes give the same Win value, told apart only by a Left or Right location.
			case 0x5B:
				mod = CommandId.Win;
				type = KeyLocation.Left;
				break;
			case 0x5C:
				mod = CommandId.Win;
				type = KeyLocation.Right;
				break;
			case 0x5D:
				mod = CommandId.Apps;
				break;
			case 0x5F:
				mod = CommandId.Sleep;
				break;
			// Example: 0x60 gives D0 with NumPad while 0x30 gives D0 with None, so a handler that
			// checks only BaseKey treats the two alike.
			case 0x60:
				mod = CommandId.D0;
				type = KeyLocation.NumPad;
				break;
			case 0x61:
				mod = CommandId.D1;
				type = KeyLocation.NumPad;
				break;
			case 0x62:
				mod = CommandId.D2;
				type = KeyLocation.NumPad;
				break;
			case 0x63:
				mod = CommandId.D3;
				type = KeyLocation.NumPad;
				break;
			case 0x64:
				mod = CommandId.D4;
				type = KeyLocation.NumPad;
				break;
			case 0x65:
				mod = CommandId.D5;
				type = KeyLocation.NumPad;
				break;
			case 0x66:
				mod = CommandId.D6;
				type = KeyLocation.NumPad;
				break;
			case 0x67:
				mod = CommandId.D7;
				type = KeyLocation.NumPad;
				break;
			case 0x68:
				mod = CommandId.D8;
				type = KeyLocation.NumPad;
				break;
			case 0x69:
				mod = CommandId.D9;
				type = KeyLocation.NumPad;
				break;
			// Keypad operator keys also get NumPad.
			case 0x6A:
				mod = CommandId.Multiply;
				type = KeyLocation.NumPad;
				break;
			case 0x6B:
				mod = CommandId.Add;
				type = KeyLocation.NumPad;
				break;
			case 0x6C:
				mod = CommandId.Separator;
				type = KeyLocation.NumPad;
				break;
			case 0x6D:
				mod = CommandId.Subtract;
				type = KeyLocation.NumPad;
				break;
			case 0x6E:
				mod = CommandId.Decimal;
				type = KeyLocation.NumPad;
				break;
			case 0x6F:
				mod = CommandId.Divide;
				type = KeyLocation.NumPad;
				break;
			// Function keys F1 to F24 occupy 0x70 to 0x87 in order, with no location.
			case 0x70:
				mod = CommandId.F1;
				break;
			case 0x71:
				mod = CommandId.F2;
				break;
			case 0x72:
				mod = CommandId.F3;
				break;
			case 0x73:
				mod = CommandId.F4;
				break;
			case 0x74:
				mod = CommandId.F5;
				break;
			case 0x75:
				mod = CommandId.F6;
				break;
			case 0x76:
				mod = CommandId.F7;
				break;
			case 0x77:
				mod = CommandId.F8;
				break;
			case 0x78:
				mod = CommandId.F9;
				break;
			case 0x79:
				mod = CommandId.F10;
				break;
			case 0x7A:
				mod = CommandId.F11;
				break;
			case 0x7B:
				mod = CommandId.F12;
				break;
			case 0x7C:
				mod = CommandId.F13;
				break;
			case 0x7D:
				mod = CommandId.F14;
				break;
			case 0x7E:
				mod = CommandId.F15;
				break;
			case 0x7F:
				mod = CommandId.F16;
				break;
			case 0x80:
				mod = CommandId.F17;
				break;
			case 0x81:
				mod = CommandId.F18;
				break;
			case 0x82:
				mod = CommandId.F19;
				break;
			case 0x83:
				mod = CommandId.F20;
				break;
			case 0x84:
				mod = CommandId.F21;
				break;
			case 0x85:
				mod = CommandId.F22;
				break;
			case 0x86:
				mod = CommandId.F23;
				break;
			case 0x87:
				mod = CommandId.F24;
				break;
			// These cases report the key press itself; the toggle state is read through the static
			// helpers.
			case 0x90:
				mod = CommandId.NumLock;
				break;
			case 0x91:
				mod = CommandId.ScrollLock;
				break;
			// Example: 0xA0 and 0xA1 both give Shift, with Left and Right. The modifier mask comes
			// only from the modifier bits in the constructor, not from these codes.
			case 0xA0:
				mod = CommandId.Shift;
				type = KeyLocation.Left;
				break;
			case 0xA1:
				mod = CommandId.Shift;
				type = KeyLocation.Right;
				break;
			case 0xA2:
				mod = CommandId.Control;
				type = KeyLocation.Left;
				break;
			case 0xA3:
				mod = CommandId.Control;
				type = KeyLocation.Right;
				break;
			case 0xA4:
				mod = CommandId.Menu;
				type = KeyLocation.Left;
				break;
			case 0xA5:
				mod = CommandId.Menu;
				type = KeyLocation.Right;
				break;
			// Browser keys get their own location.
			case 0xA6:
				mod = CommandId.BrowserBack;
				type = KeyLocation.Browser;
				break;
			case 0xA7:
				mod = CommandId.BrowserForward;
				type = KeyLocation.Browser;
				break;
			case 0xA8:
				mod = CommandId.BrowserRefresh;
				type = KeyLocation.Browser;
				break;
			case 0xA9:
				mod = CommandId.BrowserStop;
				type = KeyLocation.Browser;
				break;
			case 0xAA:
				mod = CommandId.BrowserSearch;
				type = KeyLocation.Browser;
				break;
			case 0xAB:
				mod = CommandId.BrowserFavorites;
				type = KeyLocation.Browser;
				break;
			case 0xAC:
				mod = CommandId.BrowserHome;
				type = KeyLocation.Browser;
				break;
			// Volume, media and launch keys all share the Media location.
			case 0xAD:
				mod = CommandId.VolumeMute;
				type = KeyLocation.Media;
				break;
			case 0xAE:
				mod = CommandId.VolumeDown;
				type = KeyLocation.Media;
				break;
			case 0xAF:
				mod = CommandId.VolumeUp;
				type = KeyLocation.Media;
				break;
			case 0xB0:
				mod = CommandId.MediaNextTrack;
				type = KeyLocation.Media;
				break;
			case 0xB1:
				mod = CommandId.MediaPreviousTrack;
				type = KeyLocation.Media;
				break;
			case 0xB2:
				mod = CommandId.MediaStop;
				type = KeyLocation.Media;
				break;
			case 0xB3:
				mod = CommandId.MediaPlayPause;
				type = KeyLocation.Media;
				break;
			case 0xB4:
				mod = CommandId.LaunchMail;
				type = KeyLocation.Media;
				break;
			case 0xB5:
				mod = CommandId.SelectMedia;
				type = KeyLocation.Media;
				break;
			case 0xB6:
				mod = CommandId.LaunchApplication1;
				type = KeyLocation.Media;
				break;
			case 0xB7:
				mod = CommandId.LaunchApplication2;
				type = KeyLocation.Media;
				break;
			// OEM punctuation keys get the Oem location. Codes 0xBB to 0xBE get Plus, Comma, Minus
			// and Period, while the rest keep numbered Oem names.
			case 0xBA:
				mod = CommandId.Oem1;
				type = KeyLocation.Oem;
				break;
			case 0xBB:
				mod = CommandId.Plus;
				type = KeyLocation.Oem;
				break;
			case 0xBC:
				mod = CommandId.Comma;
				type = KeyLocation.Oem;
				break;
			case 0xBD:
				mod = CommandId.Minus;
				type = KeyLocation.Oem;
				break;
			case 0xBE:
				mod = CommandId.Period;
				type = KeyLocation.Oem;
				break;
			case 0xBF:
				mod = CommandId.Oem2;
				type = KeyLocation.Oem;
				break;
			case 0xC0:
				mod = CommandId.Oem3;
				type = KeyLocation.Oem;
				break;
			case 0xC1:
				mod = CommandId.OemAbnt1;
				type = KeyLocation.Oem;
				break;
			case 0xC2:
				mod = CommandId.OemAbnt2;
				type = KeyLocation.Oem;
				break;
			case 0xDB:
				mod = CommandId.Oem4;
				type = KeyLocation.Oem;
				break;
			case 0xDC:
				mod = CommandId.Oem5;
				type = KeyLocation.Oem;
				break;
			case 0xDD:
				mod = CommandId.Oem6;
				type = KeyLocation.Oem;
				break;
			case 0xDE:
				mod = CommandId.Oem7;
				type = KeyLocation.Oem;
				break;
			case 0xDF:
				mod = CommandId.Oem8;
				type = KeyLocation.Oem;
				break;
			case 0xE2:
				mod = CommandId.Oem102;
				type = KeyLocation.Oem;
				break;
			// ProcessKey and every case from 0xF0 to 0xFD get the Ime location, including Attn,
			// Play and Zoom.
			case 0xE5:
				mod = CommandId.ProcessKey;
				type = KeyLocation.Ime;
				break;
			case 0xF0:
				mod = CommandId.DbeAlphanumeric;
				type = KeyLocation.Ime;
				break;
			case 0xF1:
				mod = CommandId.DbeKatakana;
				type = KeyLocation.Ime;
				break;
			case 0xF2:
				mod = CommandId.DbeHiragana;
				type = KeyLocation.Ime;
				break;
			case 0xF3:
				mod = CommandId.DbeSbcsChar;
				type = KeyLocation.Ime;
				break;
			case 0xF4:
				mod = CommandId.DbeDbcsChar;
				type = KeyLocation.Ime;
				break;
			case 0xF5:
				mod = CommandId.DbeRoman;
				type = KeyLocation.Ime;
				break;
			case 0xF6:
				mod = CommandId.Attn;
				type = KeyLocation.Ime;
				break;
			case 0xF7:
				mod = CommandId.Crsel;
				type = KeyLocation.Ime;
				break;
			case 0xF8:
				mod = CommandId.Exsel;
				type = KeyLocation.Ime;
				break;
			case 0xF9:
				mod = CommandId.EraseEof;
				type = KeyLocation.Ime;
				break;
			case 0xFA:
				mod = CommandId.Play;
				type = KeyLocation.Ime;
				break;
			case 0xFB:
				mod = CommandId.Zoom;
				type = KeyLocation.Ime;
				break;
			case 0xFC:
				mod = CommandId.NoName;
				type = KeyLocation.Ime;
				break;
			case 0xFD:
				mod = CommandId.Pa1;
				type = KeyLocation.Ime;
				break;
			// OemClear is the last case. Any key part above 0xFE, up to the mask's 0xFFFF, ends
			// with None and None.
			case 0xFE:
				mod = CommandId.OemClear;
				type = KeyLocation.Oem;
				break;
		}

		_location = type;
		_baseKey = mod;
	}

	private int _keyVal;
	private KeyLocation _location;
	private CommandId _baseKey;
	/// <summary>
	/// Holds only the Shift, Control and Alt bits taken from the constructor's argument.
	/// </summary>
	private CommandId _modifierMask;

	/// <summary>
	/// The two flags are separate fields; only the Handled setter links them.
	/// </summary>
	private bool _handled;
	private bool _suppressed;
}
