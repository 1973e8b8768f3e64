using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// A property that exists at run time only (a custom field, a strategy argument): its label,
	/// name, description, editor kind, position, validation and value.
	/// </summary>
	public abstract class PropertyInstanceBase : PropertyMetaData, INotifyPropertyChanged
	{
		private object _Value;

		protected PropertyInstanceBase(string label, string propertyName, string description, ViewType viewType, float position,
			IEnumerable<ValidationAttribute> attributes, double columnSpan = 1)
			: base(label, propertyName, viewType)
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
	/// One property of a view: the name it is shown under and the model property behind it.
	/// </summary>
	public class PropertyMetaData
	{
		public PropertyMetaData(string name, string property, ViewType editor = ViewType.Default)
		{
			Name = name;
			Property = property;
			Editor = editor;
		}

		/// <summary>The name shown (a run-time property's label).</summary>
		public string Name { get; }
		/// <summary>The model property's name.</summary>
		public string Property { get; }
		/// <summary>The kind of editor the property is shown with.</summary>
		public ViewType Editor { get; set; }
		public bool IsRequired { get; set; }
		/// <summary>Whether the user may edit the list of choices.</summary>
		public bool PickerEditable { get; set; }
		/// <summary>Properties shown under this one, such as commands.</summary>
		public ObservableCollection<PropertyMetaData> ChildNodes { get; } = new ObservableCollection<PropertyMetaData>();
	}

	/// <summary>
	/// The properties of a view: the model's own, then the run-time ones.
	/// </summary>
	public class PropertyListBase : IEnumerable<PropertyMetaData>
	{
		public PropertyListBase(string name, string description, string displayName)
		{
			Name = name;
			Description = description;
			DisplayName = displayName;
		}

		public string Name { get; }
		public string Description { get; }
		public string DisplayName { get; }
		public List<PropertyMetaData> Properties { get; } = new List<PropertyMetaData>();
		public IEnumerable<PropertyInstanceBase> InstanceProperties { get; set; } = new List<PropertyInstanceBase>();

		public IEnumerator<PropertyMetaData> GetEnumerator() => Properties.Concat(InstanceProperties).GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>
	/// A named group of run-time properties.
	/// </summary>
	public class DynamicPropertyListBase : PropertyListBase
	{
		public DynamicPropertyListBase(string name, string description, string displayName) : base(name, description, displayName) { }
	}

	/// <summary>
	/// Builds the property list of a model type.
	/// </summary>
	public static class CommonPCLTypeExtensions
	{
		/// <summary>
		/// The browsable public properties of the type, by their [View] position; with
		/// viewAttributedOnly only those marked [View]. Each is shown under its display name.
		/// </summary>
		public static PropertyListBase BuildModelForView(this Type type, bool viewAttributedOnly = false, string description = "", string displayName = "")
		{
			var list = new PropertyListBase(type.FullName, description, string.IsNullOrEmpty(displayName) ? type.DisplayName() : displayName);
			var properties = type.GetRuntimeProperties()
				.Where(pi => pi.GetMethod != null && pi.GetMethod.IsPublic && !pi.GetMethod.IsStatic && pi.GetIndexParameters().Length == 0 && pi.IsBrowsable())
				.Select(pi => new { Info = pi, View = pi.GetCustomAttribute<ViewAttribute>() })
				.Where(p => !viewAttributedOnly || p.View != null)
				.OrderBy(p => p.View?.Position ?? float.MaxValue);
			foreach (var p in properties)
			{
				list.Properties.Add(new PropertyMetaData(p.Info.DisplayName(), p.Info.Name, p.View?.Type ?? ViewType.Default)
				{
					IsRequired = p.Info.GetCustomAttribute<RequiredAttribute>() != null
				});
			}

			return list;
		}
	}
}
