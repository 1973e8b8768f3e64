using System;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// Specifies the border style of the chart.
	/// <seealso cref="C1Chart.Border"/>
	/// </summary>
	public enum BorderStyleEnum
	{
		/// <summary>
		/// Uninitialized value.
		/// </summary>
		NotSet,
		/// <summary>
		/// Display no border.
		/// </summary>
		None,
		/// <summary>
		/// Empty fixed border.
		/// </summary>
		Empty,
		/// <summary>
		/// Normal solid border.
		/// </summary>
		Solid,
		/// <summary>
		/// Raised border style.
		/// </summary>
		Raised,
		/// <summary>
		/// Inset border style.
		/// </summary>
		Inset,
		/// <summary>
		/// Raised border style with beveled corners.
		/// </summary>
		RaisedBevel,
		/// <summary>
		/// Inset border style with beveled corners.
		/// </summary>
		InsetBevel,
		/// <summary>
		/// Display a grouping line around the border of the control.
		/// </summary>
		Groove,
		/// <summary>
		/// Display a fillet around the border of the control.
		/// </summary>
		Fillet,
		/// <summary>
		/// Display a double border around the border of the control.
		/// </summary>
		Double,
		/// <summary>
		/// Displays a dashed border around the control.
		/// </summary>
		Dashed,
		/// <summary>
		/// Display an opaque border around the control.
		/// </summary>
		Opaque,
		Thick = Opaque + 3, // chosen value (the name the sign dashboard uses); drawn solid like the other unlisted styles
		/// <summary>
		/// The dotted border the dashboards name; the chart draws no dotted border, so it is drawn dashed.
		/// </summary>
		Dot = Dashed,
		Rounded = Opaque + 1, ThickOutset = Opaque + 2, // chosen values (names the crash trend chart uses); the border factory draws unlisted styles solid
	};
}
