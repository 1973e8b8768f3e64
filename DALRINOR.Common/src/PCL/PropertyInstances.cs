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
			PropertyName = propertyName;
			Description = description;
			ViewType = viewType;
			Position = position;
			Attributes = new List<ValidationAttribute>(attributes ?? new ValidationAttribute[0]);
			ColumnSpan = columnSpan;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string PropertyName { get; }
		public ViewType ViewType { get; }
		public float Position { get; }
		public double ColumnSpan { get; }
		public IList<ValidationAttribute> Attributes { get; }

		/// <summary>Whether the value passes every validation attribute of the property.</summary>
		public bool IsValid => Attributes.All(attribute => attribute.IsValid(ValueAsObject));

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
				// The typed classes show the value as Value; its validity follows it.
				OnPropertyChanged("Value");
				OnPropertyChanged(nameof(IsValid));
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
		public ObjectPropertyInstance(string label, string propertyName, string description, ViewType viewType, float position = 0,
			IEnumerable<ValidationAttribute> attributes = null, double columnSpan = 1)
			: base(label, propertyName, description, viewType, position, attributes, columnSpan) { }

		/// <summary>A property that stands for no property of a model: its name is its label.</summary>
		public ObjectPropertyInstance(string label, string description, ViewType viewType, float position = 0,
			IEnumerable<ValidationAttribute> attributes = null, double columnSpan = 1)
			: this(label, label, description, viewType, position, attributes, columnSpan) { }

		/// <summary>A choice (a combo box) that stands for no property of a model: its name is its label.</summary>
		public ObjectPropertyInstance(string label, string description, IEnumerable<ValidationAttribute> validationAttributes = null)
			: this(label, label, description, ViewType.ComboBox, 0, validationAttributes) { }

		public object Value { get => ValueAsObject; set => ValueAsObject = value; }
		/// <summary>The choices of a picker.</summary>
		public System.Collections.IEnumerable ValueOptions { get; set; }
		/// <summary>The name of the property that lists the choices.</summary>
		public string PickerOptions { get; set; }
		/// <summary>
		/// Builds the property's row in place of the grid's own editor (an IViewBuilder of the grid's kind); null for the
		/// editor its view type gives.
		/// </summary>
		public object CustomViewBuilder { get; set; }
	}

	/// <summary>
	/// A run-time text property.
	/// </summary>
	public class StringPropertyInstance : PropertyInstanceBase
	{
		public StringPropertyInstance(string label, string propertyName, string description, ViewType viewType, float position,
			IEnumerable<ValidationAttribute> attributes, double columnSpan = 1)
			: base(label, propertyName, description, viewType, position, attributes, columnSpan) { }

		/// <summary>A text that stands for no property of a model: its name is its label.</summary>
		public StringPropertyInstance(string label, string description, IEnumerable<ValidationAttribute> validationAttributes = null)
			: this(label, label, description, ViewType.String, 0, validationAttributes) { }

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

		/// <summary>A date that stands for no property of a model: its name is its label.</summary>
		public DateTimePropertyInstance(string label, string description, IEnumerable<ValidationAttribute> validationAttributes = null)
			: this(label, label, description, ViewType.Date, 0, validationAttributes) { }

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
			Label = name;
			Property = property;
			Editor = editor;
		}

		/// <summary>The name shown (a run-time property's label).</summary>
		public string Name { get; }
		/// <summary>The label the property's row shows; its name until set otherwise.</summary>
		public string Label { get; set; }
		/// <summary>The model property's name.</summary>
		public string Property { get; }
		/// <summary>The kind of editor the property is shown with.</summary>
		public ViewType Editor { get; set; }
		public bool IsRequired { get; set; }
		/// <summary>Whether the property takes no default value (it is read-only).</summary>
		public bool ReadonlyDefault { get; set; }
		/// <summary>Whether the user may edit the list of choices.</summary>
		public bool PickerEditable { get; set; }
		/// <summary>The property's place among its type's ([Display(Order)], else [View] Order).</summary>
		public int Order { get; set; }
		/// <summary>The property's [Description] (a run-time property's description).</summary>
		public string Description { get; set; }
		/// <summary>Whether a grid built from the view shows the property.</summary>
		public bool Visible { get; set; } = true;
		/// <summary>Where the property's editor goes relative to the one before it.</summary>
		public PropertyGridAppendRule XAppendRule { get; set; }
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

		/// <summary>Takes the property out of the list (the model's own or the run-time ones).</summary>
		public bool Remove(PropertyMetaData property)
		{
			if (Properties.Remove(property))
			{
				return true;
			}

			var instances = InstanceProperties.ToList();
			var removed = instances.Remove(property as PropertyInstanceBase);
			InstanceProperties = instances;
			return removed;
		}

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
		/// viewAttributedOnly only those marked [View]. Each is shown under its display name. The
		/// category string is the list's description, GridTitle (else the type's display name) its title.
		/// </summary>
		public static DynamicPropertyListBase BuildModelForView(this Type type, bool viewAttributedOnly = false, string categoryString = "", string GridTitle = "")
		{
			var list = new DynamicPropertyListBase(type.FullName, categoryString, string.IsNullOrEmpty(GridTitle) ? type.DisplayName() : GridTitle);
			var properties = type.GetRuntimeProperties()
				.Where(pi => pi.GetMethod != null && pi.GetMethod.IsPublic && !pi.GetMethod.IsStatic && pi.GetIndexParameters().Length == 0 && pi.IsBrowsable())
				.Select(pi => new { Info = pi, View = pi.GetCustomAttribute<ViewAttribute>() })
				.Where(p => !viewAttributedOnly || p.View != null)
				.OrderBy(p => p.View?.Position ?? float.MaxValue);
			foreach (var p in properties)
			{
				list.Properties.Add(new PropertyMetaData(p.Info.DisplayName(), p.Info.Name, p.View?.Type ?? ViewType.Default)
				{
					IsRequired = p.Info.GetCustomAttribute<RequiredAttribute>() != null,
					ReadonlyDefault = p.Info.IsReadOnly(),
					Order = p.Info.Order(),
					Description = p.Info.Description()
				});
			}

			return list;
		}

		/// <summary>The label of the type's information view: its display name and "Information".</summary>
		public static string TypeInformationLabel(this Type type) => type.DisplayName() + " Information";

		/// <summary>
		/// Checks the listed properties of the object (run-time ones by their own value) against
		/// their validation attributes and required marks; errorMessage lists each failure on a line.
		/// </summary>
		public static bool ValidateProperties(this object obj, IEnumerable<PropertyMetaData> properties, out string errorMessage)
		{
			var errors = new List<string>();
			foreach (var property in properties)
			{
				object value;
				IEnumerable<ValidationAttribute> attributes;
				var instance = property as PropertyInstanceBase;
				if (instance != null)
				{
					value = instance.ValueAsObject;
					attributes = instance.Attributes;
				}
				else
				{
					var info = obj.GetType().GetRuntimeProperty(property.Property);
					if (info == null || info.GetMethod == null)
					{
						continue;
					}

					value = info.GetValue(obj);
					attributes = info.GetCustomAttributes<ValidationAttribute>();
				}

				if (property.IsRequired && (value == null || value as string == string.Empty))
				{
					errors.Add(property.Name + " is required.");
					continue;
				}

				var context = new ValidationContext(obj) { DisplayName = property.Name, MemberName = property.Property };
				foreach (var attribute in attributes)
				{
					var result = attribute.GetValidationResult(value, context);
					if (result != ValidationResult.Success)
					{
						errors.Add(result.ErrorMessage);
					}
				}
			}

			errorMessage = string.Join(Environment.NewLine, errors);
			return errors.Count == 0;
		}
	}
}
