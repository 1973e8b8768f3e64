/*
 * Holds a per-control value that, when not set locally, is inherited from the nearest ancestor
 * control exposing a public property with the same name. GetValue walks up the Parent chain
 * through reflection and converts each candidate to T. SetValue and re-parenting push a
 * notification down the control tree, so descendants relying on the inherited value can react.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

internal class AmbientValue<T>
{
	private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

	private string _propertyName;

	private T _value;

	private T _defaultValue;

	private Control _control;

	private bool _hasValue;

	public AmbientValue(Control control, string propertyName, T defaultValue)
	{
		this._propertyName = propertyName;
		T t = defaultValue;
		this._defaultValue = t;
		this._value = t;
		this._control = control;
		// Re-parenting can change the inherited value, so this control and its subtree are
		// notified.
		this._control.ParentChanged += new EventHandler(this.OnParentChanged);
	}

	private void OnParentChanged(object sender, EventArgs e)
	{
		AmbientValue<T>.NotifyControl(this._control, this._propertyName);
	}

	public void SetValue(T value)
	{
		this._hasValue = true;
		this._value = value;
		AmbientValue<T>.NotifyChildren(this._control, this._propertyName);
	}

	public void ResetValue()
	{
		this._hasValue = false;
		this._value = AmbientValue<T>.FindAmbientValue(this._control, this._propertyName, this._defaultValue);
	}

	public T GetValue()
	{
		// While no local value is set, the ancestors are searched on every call instead of using
		// _value.
		if (!this._hasValue)
		{
			return AmbientValue<T>.FindAmbientValue(this._control, this._propertyName, this._defaultValue);
		}
		return this._value;
	}

	public bool HasValue()
	{
		return this._hasValue;
	}

	private static void NotifyChildren(Control control, string propertyName)
	{
		foreach (Control child in control.Controls)
		{
			AmbientValue<T>.NotifyControl(child, propertyName);
		}
	}

	private static void NotifyControl(Control control, string propertyName)
	{
		Type type = control.GetType();
		// Controls without the property are not notified, but their children still are, so the
		// walk passes through plain containers.
		if (type.GetProperty(propertyName) == null)
		{
			AmbientValue<T>.NotifyChildren(control, propertyName);
			return;
		}
		MethodInfo method = type.GetMethod("ShouldSerialize" + propertyName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
		// Only controls whose bool ShouldSerialize method returns false (no local value) get
		// OnAmbientChanged; a missing or non-bool method means no call.
		if (method != null && method.ReturnType == typeof(bool) && !(bool)method.Invoke(control, null))
		{
			method = type.GetMethod("OnAmbientChanged" + propertyName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			if (method != null)
			{
				method.Invoke(control, null);
			}
		}
		AmbientValue<T>.NotifyChildren(control, propertyName);
	}

	private static T FindAmbientValue(Control control, string propertyName, T defaultValue)
	{
		for (Control parent = control.Parent; parent != null; parent = parent.Parent)
		{
			PropertyInfo property = parent.GetType().GetProperty(propertyName);
			T result;
			// An ancestor whose value fails conversion is skipped and the search continues upward.
			if (property != null && AmbientValue<T>.TryConvert(property.GetValue(parent, null), defaultValue, out result))
			{
				return result;
			}
		}
		return defaultValue;
	}

	private static bool TryConvert(object value, T defaultValue, out T result)
	{
		result = defaultValue;
		// Different enum types match by member name: a value named "Left" maps to T.Left, and a
		// name missing from T returns false.
		if (value != null && value.GetType().IsEnum && typeof(T).IsEnum)
		{
			string text = value.ToString();
			string[] names = Enum.GetNames(typeof(T));
			for (int index = 0; index < names.Length; index++)
			{
				if (text == names[index])
				{
					result = (T)((object)Enum.Parse(typeof(T), text));
					return true;
				}
			}
			return false;
		}
		try
		{
			// The cast throws for mismatched types or for null when T is a value type, and the
			// catch turns that into false.
			result = (T)((object)value);
			return true;
		}
		catch
		{
			return false;
		}
	}
}
