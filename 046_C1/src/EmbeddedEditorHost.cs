/*
 * Wraps an arbitrary WinForms control so the grid can use it as a cell editor. The constructor
 * looks up optional hook methods by name and parameter types, first on the control's type and then
 * on an IC1EmbeddedEditor interface it implements, and keeps the MethodInfo of each one found.
 * Each public C1Editor method invokes its hook when present. When the hook is missing or throws,
 * it falls back to plain Control behavior such as setting Text or Bounds. The selection, focus and
 * message helpers work on the control directly.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using System.Collections;

internal class EmbeddedEditorHost
{
	internal EmbeddedEditorHost(Control control)
	{
		this.control = control;
		
		// Lookups run once here; a null field later means the default behavior is used for that
		// operation.
		this.initializeMethod = this.FindEditorMethod("C1EditorInitialize", typeof(void), EmbeddedEditorHost.initializeArgs);
		this.getValueMethod = this.FindEditorMethod("C1EditorGetValue", typeof(object), EmbeddedEditorHost.noArgs);
		this.setValueMethod = this.FindEditorMethod("C1EditorSetValue", typeof(void), EmbeddedEditorHost.valueArgs);
		this.getStyleMethod = this.FindEditorMethod("C1EditorGetStyle", typeof(UITypeEditorEditStyle), EmbeddedEditorHost.noArgs);
		this.valueIsValidMethod = this.FindEditorMethod("C1EditorValueIsValid", typeof(bool), EmbeddedEditorHost.noArgs);
		this.updateBoundsMethod = this.FindEditorMethod("C1EditorUpdateBounds", typeof(void), EmbeddedEditorHost.boundsArgs);
		this.keyDownFinishEditMethod = this.FindEditorMethod("C1EditorKeyDownFinishEdit", typeof(bool), EmbeddedEditorHost.keyArgs);		
		this.formatMethod = this.FindEditorMethod("C1EditorFormat", typeof(string), EmbeddedEditorHost.formatArgs);
	}

	public void C1EditorInitialize(object value, IDictionary attributes)
	{
		// ArrowProcessing is read before any hook runs and feeds the TextBox key handling; a
		// non-bool value under this key throws, since the cast sits outside the try.
		this.arrowProcessing = (bool)EmbeddedEditorHost.GetAttributeOrDefault(attributes, "ArrowProcessing", false);

		if (this.initializeMethod != null)
		{
			try
			{
				object[] arguments = new object[]
				{
					value,
					attributes
				};

				// If the hook or ApplyDetachedValue throws, the exception is swallowed and the
				// Text fallback below runs instead.
				this.initializeMethod.Invoke(this.control, arguments);
				this.ApplyDetachedValue(value);
				return;
			}
			catch (Exception)
			{
			}
		}

		this.control.Text = (value != null ? value.ToString() : string.Empty);
	}

	/// <summary>
	/// Runs only for controls exposing a TextDetached property. With that property set, the value
	/// is cleared through C1EditorSetValue and Text is assigned; the flag is then turned off, and
	/// if a Value property exists the value is assigned to it as well.
	/// </summary>
	private void ApplyDetachedValue(object value)
	{
		//TextDetached
		PropertyInfo propText = this.control.GetType().GetProperty("TextDetached");
		if (propText != null)
		{
			propText.SetValue(this.control, true, null);
			this.C1EditorSetValue(null);
			this.control.Text = (value == null ? string.Empty : value.ToString());
			propText.SetValue(this.control, false, null);

			PropertyInfo propValue = this.control.GetType().GetProperty("Value");
			if (propValue != null)
			{
				propValue.SetValue(this.control, value, null);
			}
			propText.SetValue(this.control, false, null);
		}
	}

	public object C1EditorGetValue()
	{
		if (this.getValueMethod != null)
		{
			try
			{
				return this.getValueMethod.Invoke(this.control, null);
			}
			catch
			{
			}
		}
		return this.control.Text;
	}

	public void C1EditorSetValue(object value)
	{
		if (this.setValueMethod != null)
		{
			try
			{
				object[] arguments = new object[]
				{
					value
				};
				this.setValueMethod.Invoke(this.control, arguments);
				return;
			}
			catch
			{
			}
		}
		// A null value with no working hook throws NullReferenceException at ToString.
		this.control.Text = value.ToString();
	}

	/// <summary>
	/// Unlike C1EditorGetStyle, the fallback depends on the control: ComboBox, DateTimePicker and
	/// UpDownBase controls such as NumericUpDown report DropDown, and every other control reports
	/// None.
	/// </summary>
	public UITypeEditorEditStyle ResolveEditStyle()
	{
		if (this.getStyleMethod != null)
		{
			try
			{
				return (UITypeEditorEditStyle)this.getStyleMethod.Invoke(this.control, null);
			}
			catch
			{
			}
		}
		if (!(this.control is ComboBox) && !(this.control is DateTimePicker) && !(this.control is UpDownBase))
		{
			return UITypeEditorEditStyle.None;
		}
		return UITypeEditorEditStyle.DropDown;
	}

	public bool C1EditorValueIsValid()
	{
		if (this.valueIsValidMethod != null)
		{
			try
			{
				return (bool)this.valueIsValidMethod.Invoke(this.control, null);
			}
			catch
			{
			}
		}
		// Without a hook, every value counts as valid.
		return true;
	}

	public void C1EditorUpdateBounds(Rectangle rc)
	{
		if (this.updateBoundsMethod != null)
		{
			try
			{
				object[] arguments = new object[]
				{
					rc
				};
				this.updateBoundsMethod.Invoke(this.control, arguments);
				return;
			}
			catch
			{
			}
		}
		this.control.Bounds = rc;
	}

	/// <summary>
	/// A hook decides first. Otherwise TextBox, ComboBox and DateTimePicker are handed to
	/// GridTextEditor, and the TextBox case also gets the ArrowProcessing setting. Other controls
	/// finish on Tab, Enter, PageUp or PageDown, and on Escape, which is also marked handled.
	/// </summary>
	public bool C1EditorKeyDownFinishEdit(KeyEventArgs e)
	{
		if (this.keyDownFinishEditMethod != null)
		{
			try
			{
				object[] @object = new object[]
				{
					e
				};
				return (bool)this.keyDownFinishEditMethod.Invoke(this.control, @object);
			}
			catch
			{
			}
		}
		if (this.control is TextBox)
		{
			return GridTextEditor.ShouldFinishTextEdit((TextBox)this.control, e, this.arrowProcessing);
		}
		if (this.control is ComboBox)
		{
			return GridTextEditor.ShouldFinishComboEdit((ComboBox)this.control, e);
		}
		if (this.control is DateTimePicker)
		{
			return GridTextEditor.ShouldFinishDateEdit((DateTimePicker)this.control, e);
		}
		switch (e.KeyCode)
		{
		case Keys.Tab:
		case Keys.Return:
		case Keys.Prior:
		case Keys.Next:
			return true;
		case Keys.Escape:
			e.Handled = true;
			return true;
		default:
			return false;
		}
	}

	public string C1EditorFormat(object value, string mask)
	{
		if (this.formatMethod != null)
		{
			try
			{
				object[] arguments = new object[]
				{
					value,
					mask
				};
				return (string)this.formatMethod.Invoke(this.control, arguments);
			}
			catch
			{
			}
		}
		// Only a hook uses the mask; the fallback ignores it, and a null value throws here.
		return value.ToString();
	}

	public UITypeEditorEditStyle C1EditorGetStyle()
	{
		if (this.getStyleMethod != null)
		{
			try
			{
				return (UITypeEditorEditStyle)this.getStyleMethod.Invoke(this.control, null);
			}
			catch
			{
			}
		}
		return UITypeEditorEditStyle.None;
	}

	/// <summary>
	/// Only TextBoxBase and ComboBox controls have a selection. Other controls read as empty, any
	/// exception during the read also yields an empty string, and the setter does nothing for them.
	/// </summary>
	public string SelectedText
	{
		get
		{
			string result = string.Empty;
			try
			{
				if (this.control is TextBoxBase)
				{
					result = ((TextBoxBase)this.control).SelectedText;
				}
				else if (this.control is ComboBox)
				{
					result = ((ComboBox)this.control).SelectedText;
				}
			}
			catch
			{
			}
			return result;
		}
		set
		{
			if (this.control is TextBoxBase)
			{
				((TextBoxBase)this.control).SelectedText = value;
			}
			if (this.control is ComboBox)
			{
				((ComboBox)this.control).SelectedText = value;
			}
		}
	}

	public void SelectAllText()
	{
		if (this.control is TextBoxBase)
		{
			((TextBoxBase)this.control).SelectAll();
			return;
		}
		if (this.control is ComboBox)
		{
			((ComboBox)this.control).SelectAll();
		}
	}

	public int SelectionLength
	{
		get
		{
			if (this.control is TextBoxBase)
			{
				return ((TextBoxBase)this.control).SelectionLength;
			}
			if (this.control is ComboBox)
			{
				return ((ComboBox)this.control).SelectionLength;
			}
			return 0;
		}
		set
		{
			if (this.control is TextBoxBase)
			{
				((TextBoxBase)this.control).SelectionLength = value;
			}
			if (this.control is ComboBox)
			{
				((ComboBox)this.control).SelectionLength = value;
			}
		}
	}

	public int SelectionStart
	{
		get
		{
			if (this.control is TextBoxBase)
			{
				return ((TextBoxBase)this.control).SelectionStart;
			}
			if (this.control is ComboBox)
			{
				return ((ComboBox)this.control).SelectionStart;
			}
			return 0;
		}
		set
		{
			if (this.control is TextBoxBase)
			{
				((TextBoxBase)this.control).SelectionStart = value;
			}
			if (this.control is ComboBox)
			{
				((ComboBox)this.control).SelectionStart = value;
			}
		}
	}

	public string Text
	{
		get
		{
			return this.control.Text;
		}
		set
		{
			this.control.Text = value;
		}
	}

	public void ShowEditor()
	{
		this.control.Show();
	}

	public void HideEditor()
	{
		this.control.Hide();
	}

	public void FocusEditor()
	{
		this.control.Focus();
	}

	public bool Focused
	{
		get
		{
			return this.control.Focused;
		}
	}

	public bool Visible
	{
		get
		{
			return this.control.Visible;
		}
	}

	public Control HostControl
	{
		get
		{
			return this.control;
		}
	}

	/// <summary>
	/// Picks a visible, focused child with a created handle whose Text equals the parent's; if
	/// several match, the last one wins. Errors during the scan are ignored, and the finally block
	/// falls back to the parent's handle when it has one, so false means neither was available.
	/// </summary>
	private bool TryGetFocusedHandle(Control parent, out IntPtr handle)
	{
		bool result = false;
		handle = IntPtr.Zero;
		try
		{
			foreach (object obj in parent.Controls)
			{
				Control child = (Control)obj;
				if (child.IsHandleCreated && child.Visible && child.Focused && child.Text == parent.Text)
				{
					result = true;
					handle = child.Handle;
				}
			}
		}
		catch
		{
		}
		finally
		{
			if (!result && parent.IsHandleCreated)
			{
				result = true;
				handle = parent.Handle;
			}
		}
		return result;
	}

	public void SendChar(char ch)
	{
		IntPtr intPtr;
		if (this.TryGetFocusedHandle(this.control, out intPtr))
		{
			// Sends to the handle chosen by TryGetFocusedHandle with the character code as wParam;
			// nothing is sent when no handle was found.
			C1.Util.Win.Win32.SendMessage(intPtr, 258, new IntPtr(ch), IntPtr.Zero);
		}
	}

	public void SendFocusedMessage(IntPtr wParam, IntPtr lParam)
	{
		IntPtr intPtr;
		if (this.TryGetFocusedHandle(this.control, out intPtr))
		{
			C1.Util.Win.Win32.SendMessage(intPtr, 646, wParam, lParam);
		}
	}

	public IntPtr SendWin32Message(int message, IntPtr wParam, IntPtr lParam)
	{
		// Reading Control.Handle creates the window handle if it does not exist yet.
		return (IntPtr)C1.Util.Win.Win32.SendMessage(this.control.Handle, message, wParam, lParam);
	}

	public IntPtr PostWin32Message(int message, IntPtr wParam, IntPtr lParam)
	{
		// PostMessage queues the message and returns without waiting for it to be processed,
		// unlike SendWin32Message.
		return (IntPtr)C1.Util.Win.Win32.PostMessage(this.control.Handle, message, wParam, lParam);
	}

	/// <summary>
	/// The type's own public method is tried first, and the interface lookup by name covers hooks
	/// reachable only through IC1EmbeddedEditor. The return type must match exactly, except for
	/// void hooks, whose return type is not checked.
	/// </summary>
	private MethodInfo FindEditorMethod(string name, Type returnType, Type[] parameterTypes)
	{
		MethodInfo method = this.control.GetType().GetMethod(name, parameterTypes);
		if (method == null)
		{
			Type @interface = this.control.GetType().GetInterface("IC1EmbeddedEditor");
			if (@interface == null)
			{
				return null;
			}
			method = @interface.GetMethod(name, parameterTypes);
			if (method == null)
			{
				return null;
			}
		}
		if (returnType != typeof(void) && method.ReturnType != returnType)
		{
			return null;
		}
		return method;
	}

	/// <summary>
	/// An entry that reads as null yields the default; a null dictionary throws
	/// NullReferenceException.
	/// </summary>
	internal static object GetAttributeOrDefault(IDictionary attributes, string key, object defaultValue)
	{
		object result = attributes[key];
		if (result == null)
		{
			return defaultValue;
		}
		return result;
	}

	private bool arrowProcessing;

	private Control control;

	private MethodInfo initializeMethod;

	private MethodInfo getValueMethod;

	private MethodInfo setValueMethod;

	private MethodInfo getStyleMethod;

	private MethodInfo valueIsValidMethod;

	private MethodInfo updateBoundsMethod;

	private MethodInfo keyDownFinishEditMethod;

	private MethodInfo formatMethod;

	/// <summary>
	/// Parameter type lists that GetMethod matches against each hook's signature.
	/// </summary>
	private static Type[] noArgs = new Type[0];

	private static Type[] initializeArgs = new Type[]
	{
		typeof(object),
		typeof(IDictionary)
	};

	private static Type[] boundsArgs = new Type[]
	{
		typeof(Rectangle)
	};

	private static Type[] keyArgs = new Type[]
	{
		typeof(KeyEventArgs)
	};

	private static Type[] formatArgs = new Type[]
	{
		typeof(object),
		typeof(string)
	};

	private static Type[] valueArgs = new Type[]
	{
		typeof(object)
	};
}
