using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// How a property is shown in a property view.
	/// </summary>
	[Flags]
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
		File,
		Detail,
		LookupControl,
		EntityKeyedLookup,
		ListDetail,
		Text,
		ComboBox,
		Edit,
		Heading,
		TextBox,
		NoStructureTab,
		MultilineText,
		Enumerable,
		Controls,
		LabelEdit,
		Decimal,
		Combobox,
		ToolStrip,
		LabelOnly,
		JustTitle,
		Information,
		Group,
		DisplayOrEdit,
		CategoryHeading,
		Boolean,
		TextArea,
		Static,
		GPSCoordinates,
		DateTimePicker,
		ReadOnlyBoolean,
		ReadOnly,
		PropertyGridOrGridViewColumn,
		PropertyGridGroup,
		PropertyGridButton,
		PropertyGridAndCustomization,
		OuterNow,
		NumericUpDown,
		Memo,
		MauiCalendarTime,
		LookupString,
		LookupBoolean,
		JustString,
		Info,
		Hidden,
		Grid,
		FullSize,
		ForeignEditButton,
		EntityGridList,
		DisplayOnly,
		DisplayLabel,
		DatePicker,
		CheckedTreeView,
		ExpandableList,
		Immutable,
		CalendarDate,
		AssetAssociation,
		Map,
		ObjectComboBox,
		Header,
		Picker,
		FileName,
		ImageFileName,
		UnforcedHyperlinkDropDownList,
		RichTextComboBox,
		LookupComboBox,
		MemberOrNestedModel,
		None = Default,

		// The views a property is shown in; combined with | and with one editor kind above.
		DataGrid = 1 << 20,
		PropertyGrid = 1 << 21,
		Details = 1 << 22,
		Summary = 1 << 23,
		Report = 1 << 24,
		All = DataGrid | PropertyGrid | Details | Summary | Report
	}

	/// <summary>
	/// Where a property's editor goes relative to the one before it.
	/// </summary>
	public enum PropertyGridAppendRule
	{
		Default,
		FollowsTarget,
		Append,
		None,
		BottomAlways,
		Never,
		AppendNew,
		AddOnInterval,
		LeftSide,
		AppendToNewLine,
		NextColumnSpan,
		AfterLast,
		/// <summary>Shown as part of the editor of the property it is the parent of (a value's unit).</summary>
		As,
		WithPrevious,
		SortedAppend,
		NewRow,
		MergeToPreviousRow,
		Last,
		Combine,
		AppendToPrior
	}

	/// <summary>
	/// What a property takes from the property it depends on.
	/// </summary>
	public enum PropertyDependency
	{
		/// <summary>The property is shown only while the other property is true.</summary>
		DefinitionVisible,
		/// <summary>The other property switches the property (a command) on and off.</summary>
		DefinitionSwitch,
		/// <summary>The property takes the other property's value.</summary>
		Value,
		/// <summary>The property is shown while the other property is true.</summary>
		Visible,
		Visibility = Visible,
		/// <summary>The property is read-only while the other property is true.</summary>
		ReadOnly,
		/// <summary>The property counts only while the other property is true.</summary>
		MustEqualTrue,
		/// <summary>The property is expanded while the other property is true.</summary>
		Expanded,
		/// <summary>The property does not depend on the other property.</summary>
		DoesNotDependsOn
	}

	/// <summary>
	/// How a filter criterion is entered.
	/// </summary>
	public enum EntityCriteriaDisplayType
	{
		Value,
		Range,
		SearchField,
		/// <summary>Value under the name the search-and-filter forms use: a row that picks one value.</summary>
		SelectValue = Value,
		/// <summary>SearchField under the name the search-and-filter forms use: a field with no row that the free text searches.</summary>
		Hidden = SearchField
	}

	/// <summary>
	/// Places a property in a property view: its kind of editor, how it is appended and its
	/// position.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ViewAttribute : Attribute
	{
		public ViewAttribute() { }

		public ViewAttribute(ViewType type, PropertyGridAppendRule appendRule = PropertyGridAppendRule.Default, double position = 0,
			int order = 0, double height = 0, double padding = 0)
		{
			Type = type;
			AppendRule = appendRule;
			Position = (float)position;
			Order = order;
			Height = height;
			Padding = padding;
		}

		public ViewType Type { get; set; }
		/// <summary>Type, by the name the report code reads.</summary>
		public ViewType View => Type;
		public PropertyGridAppendRule AppendRule { get; set; }
		/// <summary>How the editor is placed beside the one before it in the same row.</summary>
		public PropertyGridAppendRule XAppend { get; set; }
		public float Position { get; set; }
		/// <summary>The position among the properties of the same view.</summary>
		public int Order { get; set; }
		/// <summary>The index of the property grid the property is shown in.</summary>
		public double PropertyGridIndex { get; set; }
		/// <summary>The editor's height in rows and the space above it.</summary>
		public double Height { get; set; }
		public double Padding { get; set; }
		/// <summary>How many times the usual row height the property's editor takes.</summary>
		public double HeightMultiplier { get; set; } = 1;
		/// <summary>How many columns the editor spans.</summary>
		public double Width { get; set; }
		/// <summary>The share of the free height the editor takes.</summary>
		public double YWeight { get; set; }
		/// <summary>With AppendRule AddOnInterval: how many editors share a row before a new one starts.</summary>
		public double InspectionInterval { get; set; }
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
		public LookupPropertyAttribute(string propertyName, bool editable = false)
		{
			PropertyName = propertyName;
			IsEditable = editable;
		}

		/// <summary>The values listed by PropertyName, narrowed by the lookup value's filter named FilterName.</summary>
		public LookupPropertyAttribute(string propertyName, string filterName) : this(propertyName)
		{
			FilterName = filterName;
		}

		public string PropertyName { get; }
		public bool IsEditable { get; }
		public string FilterName { get; }

		/// <summary>The property that lists the values (PropertyName), and whether they may be edited (IsEditable).</summary>
		public string ValuesPropertyName => PropertyName;
		public bool Editable => IsEditable;

		/// <summary>The name the list is shown under; empty gives the property's own name.</summary>
		public string LookupDisplayName { get; set; }
	}

	/// <summary>
	/// How the items of a list property are put in order before the list is stored.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ListValidationAttribute : Attribute
	{
		public enum ValidationType { None, SortAndTrim }

		public ListValidationAttribute(ValidationType validation)
		{
			Validation = validation;
		}

		public ValidationType Validation { get; }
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
		/// <summary>TrueString and FalseString, by the names the report code reads.</summary>
		public string True => TrueString;
		public string False => FalseString;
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

	/// <summary>
	/// Names the member of a property's value that is shown for it (a lookup's Description, say).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class DisplayValueAttribute : Attribute
	{
		public DisplayValueAttribute(string memberName)
		{
			MemberName = memberName;
		}

		public string MemberName { get; }
	}

	/// <summary>
	/// Whether a property is shown on the entity's edit form.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ViewFormAttribute : Attribute
	{
		public bool Show { get; set; } = true;
	}

	/// <summary>
	/// Puts a list in order by this property: its direction, and its place (Order) among the
	/// properties sorted by.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class SortAttribute : Attribute
	{
		public SortAttribute(System.ComponentModel.ListSortDirection direction, int order)
		{
			Direction = direction;
			Order = order;
		}

		public System.ComponentModel.ListSortDirection Direction { get; }
		public int Order { get; }
	}
}
