/*
 * Gives the filter editor one way to read and write a typed value through any control. Each call
 * tries, in order, the control's own IConditionValueEditor, then a public instance Value property
 * whose type equals the column type exactly, then the control's Text, parsed into that type on
 * read. For example, a DateTimePicker's DateTime Value serves a DateTime column directly, while a
 * TextBox falls through to parsing.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using C1.Win.GaldaTia;

internal class ConditionValueWrapper : IConditionValueEditor
{
	private IConditionValueEditor _valueEditor;
	private Type _type;
	private bool _hasValueProperty;
	private PropertyInfo _valueProperty;
	private Control _editorControl;

	public ConditionValueWrapper(Control control, Type type)
	{
		if (control is IConditionValueEditor)
			_valueEditor = (IConditionValueEditor)control;
		this.EditorControl = control;
		this._type = type;
		this._valueProperty = this.EditorControl.GetType().GetProperty("Value", BindingFlags.Public | BindingFlags.Instance);
		this._hasValueProperty = (this._valueProperty != null);
	}

	public void SetValue(object value)
	{
		if (_valueEditor != null)
		{
			_valueEditor.SetValue(value);
		}
		else if (this._hasValueProperty && this._valueProperty.CanWrite && this._valueProperty.PropertyType == this._type)
		{
			this._valueProperty.SetValue(this.EditorControl, value, null);
		}
		else
		{
			this.EditorControl.Text = (value ?? string.Empty).ToString();
		}
	}

	public object GetValue()
	{
		if (_valueEditor != null)
		{
			return _valueEditor.GetValue();
		}
		if (this._hasValueProperty && this._valueProperty.CanRead && this._valueProperty.PropertyType == this._type)
		{
			return this._valueProperty.GetValue(this.EditorControl, null);
		}
		return this.ParseText(this.EditorControl.Text);
	}

	public bool IsDroppedDown
	{
		get
		{
			return _valueEditor != null && _valueEditor.IsDroppedDown;
		}
	}

	public Control EditorControl
	{
		get
		{
			return _editorControl;
		}
		private set
		{
			_editorControl = value;
		}
	}

	/// <summary>
	/// A null or object type keeps the text and enums parse ignoring case. Other types go through
	/// Convert.ChangeType with the current culture, so "1,5" reads differently across cultures.
	/// Text that cannot be parsed throws, which the editor reports as a validation error.
	/// </summary>
	private object ParseText(string text)
	{
		if (this._type == null || this._type == typeof(object))
		{
			return text;
		}
		if (this._type.IsEnum)
		{
			return Enum.Parse(this._type, text, true);
		}
		if (this._type == typeof(TimeSpan))
		{
			return TimeSpan.Parse(text);
		}
		return Convert.ChangeType(text, this._type);
	}
}
