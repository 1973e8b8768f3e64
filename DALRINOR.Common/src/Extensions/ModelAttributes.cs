using System;

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// Where a property stands among the columns of a report by default.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class ReportConfigurationAttribute : Attribute
	{
		public int DefaultIndex { get; set; }
	}

	/// <summary>
	/// Marks a property that is listed in the brief (one-line) listing of a model.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class IncludeInBriefListAttribute : Attribute
	{
		public IncludeInBriefListAttribute(bool include = true) { Include = include; }

		public bool Include { get; }
	}

	/// <summary>
	/// The icon of a model: the name of an image in a resources class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class IconAttribute : Attribute
	{
		public IconAttribute(string resourceName, Type resourceType)
		{
			ResourceName = resourceName;
			ResourceType = resourceType;
		}

		public string ResourceName { get; }
		public Type ResourceType { get; }

		/// <summary>The resource's value, read through its static property; null where there is none.</summary>
		public object GetIcon() =>
			ResourceType?.GetProperty(ResourceName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.GetValue(null);
	}

	/// <summary>
	/// Whether a property's value is shown through its format.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class FormatAttribute : Attribute
	{
		public FormatAttribute() { }

		public FormatAttribute(bool applyFormatting) { ApplyFormatting = applyFormatting; }

		public bool ApplyFormatting { get; set; } = true;
		public bool SupportFaults { get; set; }
	}

	/// <summary>
	/// Shows a property's model as a sub-category, named by another property of the host.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class SubCategoryModelAttribute : Attribute
	{
		public SubCategoryModelAttribute(string categoryNameProperty, bool expanded = true, int index = 0, string prefix = "")
		{
			CategoryNameProperty = categoryNameProperty;
			Expanded = expanded;
			Index = index;
			Prefix = prefix;
		}

		public string CategoryNameProperty { get; }
		public bool Expanded { get; }
		public int Index { get; }
		public string Prefix { get; }
	}

	/// <summary>
	/// Whether a property is included by default (in a selection of columns or fields).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class DefaultIncludedAttribute : Attribute
	{
		public DefaultIncludedAttribute(bool included) { Included = included; }

		public bool Included { get; }
	}
}
