using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using C1.Win.Localization;

namespace C1.Win.Chart.Localization
{
	/// <summary>
	/// Overrides DescriptionAttribute to look the text up in <see cref="DesignStrings"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
	{
		/// <summary>
		/// Without a fallback description the empty string is passed on.
		/// </summary>
		public C1DescriptionAttribute(string key) : base(typeof(DesignStrings), key, string.Empty) { }
		public C1DescriptionAttribute(string key, string description) : base(typeof(DesignStrings), key, description) { }
	}

	/// <summary>
	/// Overrides CategoryAttribute to look the name up in <see cref="DesignStrings"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class C1CategoryAttribute : C1.Win.Localization.C1CategoryAttribute
	{
		public C1CategoryAttribute(string categoryName) : base(typeof(DesignStrings), categoryName) { }
		public C1CategoryAttribute(string key, string categoryName) : base(typeof(DesignStrings), key, categoryName) { }
	}

	/// <summary>
	/// Designer texts of the charts; the property name is the resource key, the English text the fallback.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public static class DesignStrings
	{
		/// <summary>Settable so another resource source can be plugged in; starts out null.</summary>
		public static ResourceManager ResourceManager { get; set; }

		/// <summary>The thread's UI culture.</summary>
		public static CultureInfo UICulture
		{
			// Read on each access, so a change of the thread's UI culture shows at once.
			get { return CultureInfo.CurrentUICulture; }
		}

		public static string AboutChartVerb
		{
			// In a getter GetCurrentMethod yields the accessor, get_AboutChartVerb here, so
			// renaming the property changes its resource key. {0} is a format placeholder the
			// caller fills, and a translation must keep it.
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "About {0}..."); }
		}

		public static string Add
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add"); }
		}

		public static string AddFooter
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add Footer"); }
		}

		public static string AddHeader
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add Header"); }
		}

		public static string AddRibbonVerb
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add Ribbon"); }
		}

		public static string AddSeries
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add Series"); }
		}

		public static string AddToolbarVerb
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add Toolbar"); }
		}

		public static string Alignment
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Alignment"); }
		}

		public static string Auto
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Auto"); }
		}

		public static string Axes
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Axes"); }
		}

		public static string AxesDataLabelsLegendTitles
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Axes, Data Labels, Legend, Titles"); }
		}

		public static string AxisLine
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Axis Line"); }
		}

		public static string AxisX
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Axis X"); }
		}

		public static string AxisY
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Axis Y"); }
		}

		public static string BackToElementsGroup
		{
			// The key is the property name BackToElementsGroup, not the text; the English text is
			// only the fallback.
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Back to Elements"); }
		}

		public static string BindingName
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Binding Name"); }
		}

		public static string BindingValue
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Binding Value"); }
		}

		public static string BindingX
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Binding X"); }
		}

		public static string BindingY
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Binding Y"); }
		}

		public static string BorderLine
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Border Line"); }
		}

		public static string Chart
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Chart"); }
		}

		public static string ChartType
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Chart Type"); }
		}

		public static string Color
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Color"); }
		}

		public static string ConcentricGrid
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Concentric Grid"); }
		}

		public static string Content
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Content"); }
		}

		public static string DataBinding
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Data Binding"); }
		}

		public static string DataLabels
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Data Labels"); }
		}

		public static string DataLabelsLegendTitles
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Data Labels, Legend, Titles"); }
		}

		public static string DataSource
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Data Source"); }
		}

		public static string DeleteSeries
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Delete Series"); }
		}

		public static string Dock
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Dock"); }
		}

		public static string EditSeries
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit Series"); }
		}

		public static string Fill
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Fill"); }
		}

		public static string Footer
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Footer"); }
		}

		public static string Format
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Format"); }
		}

		public static string Header
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Header"); }
		}

		public static string InnerRadius
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Inner Radius"); }
		}

		public static string Legend
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Legend"); }
		}

		public static string LegendToggle
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Legend Toggle"); }
		}

		public static string LinePattern
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Line Pattern"); }
		}

		public static string MajorGrid
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Major Grid"); }
		}

		public static string Marker
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Marker"); }
		}

		public static string MinorGrid
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Minor Grid"); }
		}

		public static string More
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "More..."); }
		}

		public static string Name
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Name"); }
		}

		public static string Offset
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Offset"); }
		}

		public static string Orientation
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Orientation"); }
		}

		public static string Palette
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Palette"); }
		}

		public static string Position
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Position"); }
		}

		public static string RadialGrid
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Radial Grid"); }
		}

		public static string Remove
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Remove"); }
		}

		public static string RemoveFooter
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Remove Footer"); }
		}

		public static string RemoveHeader
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Remove Header"); }
		}

		public static string RemoveRibbonVerb
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Remove Ribbon"); }
		}

		public static string RemoveToolbarVerb
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Remove Toolbar"); }
		}

		public static string Reversed
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Reversed"); }
		}

		public static string Rotated
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Rotated"); }
		}

		public static string Series
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Series"); }
		}

		public static string Size
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Size"); }
		}

		public static string Stacking
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Stacking"); }
		}

		public static string StartAngle
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Start Angle"); }
		}

		public static string Stroke
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Stroke"); }
		}

		public static string Symbol
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Symbol"); }
		}

		public static string Title
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Title"); }
		}

		public static string Titles
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Titles"); }
		}

		public static string ToChartGroup
		{
			// The key ToChartGroup and the text "Chart..." differ; changing the text leaves the
			// key alone.
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Chart..."); }
		}

		public static string ToElementsGroup
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Elements..."); }
		}

		public static string TreeMapType
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Tree Map Type"); }
		}

		public static string Undock
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Undock"); }
		}

		public static string Width
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Width"); }
		}
	}

	/// <summary>
	/// Runtime message texts of the charts, looked up the same way as DesignStrings.
	/// </summary>
	public static class Strings
	{
		/// <summary>Settable so another resource source can be plugged in; starts out null.</summary>
		public static ResourceManager ResourceManager { get; set; }

		/// <summary>The thread's UI culture.</summary>
		public static CultureInfo UICulture
		{
			get { return CultureInfo.CurrentUICulture; }
		}

		/// <summary>Exceptions of MathUtils.</summary>
		public static class MathUtilsExceptions
		{
			public static string AmbiguousVerticalIntersection
			{
				get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The intersection with a vertical line is ambiguous."); }
			}

			public static string AmbiguousHorizontalIntersection
			{
				get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The intersection with a horizontal line is ambiguous."); }
			}
		}
	}
}
