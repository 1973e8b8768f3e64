using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// A property that exists at run time only (a custom field, a strategy argument): its label,
	/// name, description, editor kind, position, validation and value.
	/// </summary>
	public abstract class PropertyInstanceBase : INotifyPropertyChanged
	{
		private object _Value;

		protected PropertyInstanceBase(string label, string propertyName, string description, ViewType viewType, float position,
			IEnumerable<ValidationAttribute> attributes, double columnSpan = 1)
		{
			Label = label;
			PropertyName = propertyName;
			Description = description;
			ViewType = viewType;
			Position = position;
			Attributes = new List<ValidationAttribute>(attributes ?? new ValidationAttribute[0]);
			ColumnSpan = columnSpan;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string Label { get; }
		public string PropertyName { get; }
		/// <summary>The property name.</summary>
		public string Name => PropertyName;
		public string Description { get; }
		public ViewType ViewType { get; }
		public float Position { get; }
		public double ColumnSpan { get; }
		public IList<ValidationAttribute> Attributes { get; }

		/// <summary>The value; setting a different one raises PropertyChanged.</summary>
		public object ValueAsObject
		{
			get => _Value;
			set
			{
				if (Equals(_Value, value))
				{
					return;
				}

				_Value = value;
				OnPropertyChanged(nameof(ValueAsObject));
			}
		}

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		public override string ToString() => Label + ": " + ValueAsObject;
	}

	/// <summary>
	/// A run-time property holding any object, with optional choices (picked from ValueOptions)
	/// and child properties such as commands.
	/// </summary>
	public class ObjectPropertyInstance : PropertyInstanceBase
	{
		public ObjectPropertyInstance(string label, string propertyName, string description, ViewType viewType, float position,
			IEnumerable<ValidationAttribute> attributes, double columnSpan = 1)
			: base(label, propertyName, description, viewType, position, attributes, columnSpan) { }

		public object Value { get => ValueAsObject; set => ValueAsObject = value; }
		/// <summary>The choices of a picker.</summary>
		public object ValueOptions { get; set; }
		/// <summary>The name of the property that lists the choices.</summary>
		public string PickerOptions { get; set; }
		/// <summary>Whether the user may edit the list of choices.</summary>
		public bool PickerEditable { get; set; }
		public ObservableCollection<PropertyInstanceBase> ChildNodes { get; } = new ObservableCollection<PropertyInstanceBase>();
	}

	/// <summary>
	/// A run-time text property.
	/// </summary>
	public class StringPropertyInstance : PropertyInstanceBase
	{
		public StringPropertyInstance(string label, string propertyName, string description, ViewType viewType, float position,
			IEnumerable<ValidationAttribute> attributes, double columnSpan = 1)
			: base(label, propertyName, description, viewType, position, attributes, columnSpan) { }

		public string Value { get => ValueAsObject as string; set => ValueAsObject = value; }
	}

	/// <summary>
	/// A run-time date property.
	/// </summary>
	public class DateTimePropertyInstance : PropertyInstanceBase
	{
		public DateTimePropertyInstance(string label, string propertyName, string description, ViewType viewType, float position,
			IEnumerable<ValidationAttribute> attributes, double columnSpan = 1)
			: base(label, propertyName, description, viewType, position, attributes, columnSpan) { }

		public DateTime? Value { get => ValueAsObject as DateTime?; set => ValueAsObject = value; }
	}

	/// <summary>
	/// A named group of run-time properties.
	/// </summary>
	public class DynamicPropertyListBase
	{
		public DynamicPropertyListBase(string name, string description, string displayName)
		{
			Name = name;
			Description = description;
			DisplayName = displayName;
		}

		public string Name { get; }
		public string Description { get; }
		public string DisplayName { get; }
		public IEnumerable<PropertyInstanceBase> InstanceProperties { get; set; } = new List<PropertyInstanceBase>();
	}
}
