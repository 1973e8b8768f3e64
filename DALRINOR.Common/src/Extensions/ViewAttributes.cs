using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// How a property is shown in a property view.
	/// </summary>
	public enum ViewType
	{
		Default,
		NonDefault,
		Expanded,
		Lookup,
		Command,
		String,
		CheckBox,
		Date,
		DateTime,
		Numeric,
		LongNote,
		Entry,
		ListView,
		GridView,
		Button,
		Custom,
		File
	}

	/// <summary>
	/// Where a property's editor goes relative to the one before it.
	/// </summary>
	public enum PropertyGridAppendRule
	{
		Default,
		FollowsTarget
	}

	/// <summary>
	/// What a property takes from the property it depends on.
	/// </summary>
	public enum PropertyDependency
	{
		/// <summary>The property is shown only while the other property is true.</summary>
		DefinitionVisible,
		/// <summary>The other property switches the property (a command) on and off.</summary>
		DefinitionSwitch
	}

	/// <summary>
	/// How a filter criterion is entered.
	/// </summary>
	public enum EntityCriteriaDisplayType
	{
		Value,
		Range,
		SearchField
	}

	/// <summary>
	/// Places a property in a property view: its kind of editor, how it is appended and its
	/// position.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ViewAttribute : Attribute
	{
		public ViewAttribute() { }

		public ViewAttribute(ViewType type, PropertyGridAppendRule appendRule = PropertyGridAppendRule.Default, float position = 0)
		{
			Type = type;
			AppendRule = appendRule;
			Position = position;
		}

		public ViewType Type { get; set; }
		public PropertyGridAppendRule AppendRule { get; set; }
		public float Position { get; set; }
	}

	/// <summary>
	/// Ties a property's display to another property of the same object.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
	public class DependencyAttribute : Attribute
	{
		public DependencyAttribute(string propertyName, PropertyDependency dependency = PropertyDependency.DefinitionVisible)
		{
			PropertyName = propertyName;
			Dependency = dependency;
		}

		public string PropertyName { get; }
		public PropertyDependency Dependency { get; }
	}

	/// <summary>
	/// Marks a property the user cannot edit.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ReadOnlyAttribute : Attribute
	{
		public ReadOnlyAttribute(bool isReadOnly = true)
		{
			IsReadOnly = isReadOnly;
		}

		public bool IsReadOnly { get; }
	}

	/// <summary>
	/// Marks a property whose allowed values are listed by another property of the object
	/// (PropertyName).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class LookupPropertyAttribute : Attribute
	{
		public LookupPropertyAttribute(string propertyName, bool isEditable = false)
		{
			PropertyName = propertyName;
			IsEditable = isEditable;
		}

		public string PropertyName { get; }
		public bool IsEditable { get; }
	}

	/// <summary>
	/// Keeps a property out of the values a new record takes from the defaults.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ExcludeFromDefaultsAttribute : Attribute
	{
	}

	/// <summary>
	/// The texts a yes/no property is shown with instead of true and false; with showCheckBox the
	/// view keeps a checkbox.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class BooleanDisplayStringsAttribute : Attribute
	{
		public BooleanDisplayStringsAttribute(string trueString, string falseString, bool showCheckBox = true)
		{
			TrueString = trueString;
			FalseString = falseString;
			ShowCheckBox = showCheckBox;
		}

		public string TrueString { get; }
		public string FalseString { get; }
		public bool ShowCheckBox { get; }

		public string DisplayString(bool value) => value ? TrueString : FalseString;
	}

	/// <summary>
	/// Rejects a lookup value that the object lists as not selectable: the object's property
	/// named InvalidValuesPropertyName gives the values (one value or a list of them).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class InvalidLookupSelectionAttribute : ValidationAttribute
	{
		public InvalidLookupSelectionAttribute(string invalidValuesPropertyName, string errorMessage = null)
			: base(errorMessage ?? "Select another value for {0}.")
		{
			InvalidValuesPropertyName = invalidValuesPropertyName;
		}

		public string InvalidValuesPropertyName { get; }

		protected override ValidationResult IsValid(object value, ValidationContext validationContext)
		{
			var host = validationContext?.ObjectInstance;
			var invalid = host?.GetType().GetProperty(InvalidValuesPropertyName)?.GetValue(host);
			var values = invalid as IEnumerable;
			bool isInvalid = value != null && (values != null && !(invalid is string)
				? System.Linq.Enumerable.Contains(System.Linq.Enumerable.Cast<object>(values), value)
				: Equals(invalid, value));
			return isInvalid ? new ValidationResult(FormatErrorMessage(validationContext.DisplayName)) : ValidationResult.Success;
		}
	}
}
