/*
 * Holds wizard presets for chart types and matches them against a chart. Each instance stores a
 * chart type and flags such as stacked, inverted, 3D, 100 percent, lines, symbols, fit, sliced,
 * filled, inner radius and bar appearance. The static arrays group presets into fourteen
 * categories, indexed 0 to 13 in the order FindInGallery tries them. ApplyTo writes a preset onto
 * chart group 0 and its series, and Test reads a chart back against a preset. Find returns the
 * first preset in an array that passes Test. Categories can overlap: a 2D unstacked XYPlot with
 * lines and no symbols is in both propLine and propXY, so FindInGallery always reports it as Line
 * subtype 0.
 */
using System.Windows.Forms;
namespace C1.Win.C1Chart.Designer
{
	/// <summary>
	/// Choose chart type properties
	/// </summary>
	public class WizardProps2
	{
		#region fields

		/// <summary>
		/// Chart type written to group 0 by ApplyTo; Test rejects the chart first if this differs.
		/// </summary>
		private Chart2DTypeEnum _type;
		/// <summary>
		/// Stacking flag. Test compares it only for Area, Bar, XYPlot, Radar and Pie presets.
		/// </summary>
		private bool _stacked;
		/// <summary>
		/// Fit mode for series. It stays at the enum default unless the five-argument constructor
		/// sets it.
		/// </summary>
		private FitTypeEnum _fit;
		/// <summary>
		/// When true, ApplyTo sets every series Offset to 20; otherwise it sets Offset to 0. Test
		/// only checks zero against nonzero, and only for Pie.
		/// </summary>
		private bool _sliced;
		/// <summary>
		/// Radar fill flag. ApplyTo writes it for every chart type, but Test compares it only for
		/// Radar.
		/// </summary>
		private bool _filled;
		/// <summary>
		/// Written to ChartArea.Inverted, which covers the whole chart area and not only group 0.
		/// </summary>
		private bool _inverted;
		/// <summary>
		/// Requests 3D; applied through Set3D and checked in the last block of Test.
		/// </summary>
		private bool _is3d;
		/// <summary>
		/// Set by the 100-percent factories, and by the int-stacked factories when stacked is 2.
		/// </summary>
		private bool _is100;
		/// <summary>
		/// 0 for pie presets and 50 for doughnut presets. Test only checks zero against positive,
		/// so a chart with inner radius 30 matches a doughnut preset.
		/// </summary>
		private int _innerRadius;
		/// <summary>
		/// Stays at the enum default unless a cylinder, cone or pyramid factory sets it. Test
		/// compares it for every Bar preset, so plain column and bar presets reject cylinder
		/// charts.
		/// </summary>
		private BarAppearanceEnum _barAppearance;

		#endregion

		/// <summary>
		/// Set properties from existing chart.
		/// </summary>
		/// <param name="chart"></param>
		/// <param name="lbTypes"></param>
		/// <param name="lbSubtypes"></param>
		public static void FindSubtype(C1Chart chart, ListBox lbTypes, ListBox lbSubtypes)
		{
			// A null chart leaves both list boxes unchanged.
			if (chart == null)
				return;
			bool found = false;
			// The selected type index picks the preset array, in the same 0 to 13 order as
			// FindInGallery. Any other index, including -1 when nothing is selected, matches
			// nothing, so the subtype selection is cleared.
			switch (lbTypes.SelectedIndex)
			{
				case 0:
					// -1 tells Find to leave the type selection alone and set only the subtype.
					found = Find(propLine, -1, chart, lbTypes, lbSubtypes);
					break;
				case 1:
					found = Find(propXY, -1, chart, lbTypes, lbSubtypes);
					break;
				case 2:
					found = Find(propStep, -1, chart, lbTypes, lbSubtypes);
					break;
				case 3:
					found = Find(propColumn, -1, chart, lbTypes, lbSubtypes);
					break;
				case 4:
					found = Find(propBar, -1, chart, lbTypes, lbSubtypes);
					break;
				case 5:
					found = Find(propArea, -1, chart, lbTypes, lbSubtypes);
					break;
				case 6:
					found = Find(propPie, -1, chart, lbTypes, lbSubtypes);
					break;
				case 7:
					found = Find(propDoughnut, -1, chart, lbTypes, lbSubtypes);
					break;
				case 8:
					found = Find(propStock, -1, chart, lbTypes, lbSubtypes);
					break;
				case 9:
					found = Find(propPolar, -1, chart, lbTypes, lbSubtypes);
					break;
				case 10:
					found = Find(propGantt, -1, chart, lbTypes, lbSubtypes);
					break;
				case 11:
					found = Find(propCylindric, -1, chart, lbTypes, lbSubtypes);
					break;
				case 12:
					found = Find(propCone, -1, chart, lbTypes, lbSubtypes);
					break;
				case 13:
					found = Find(propPyramid, -1, chart, lbTypes, lbSubtypes);
					break;
			}
			// When no preset in the current category fits the chart, the subtype list ends with no
			// selection.
			if (found == false)
				lbSubtypes.SelectedIndex = -1;
		}

		/// <summary>
		/// Set properties from existing chart.
		/// </summary>
		/// <param name="chart"></param>
		/// <param name="lbTypes"></param>
		/// <param name="lbSubtypes"></param>
		public static void FindInGallery(C1Chart chart, ListBox lbTypes, ListBox lbSubtypes)
		{
			if (chart == null)
				return;
			// The categories are tried in order and the first match returns. Earlier arrays
			// therefore win when presets are identical.
			if (Find(propLine, 0, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propXY, 1, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propStep, 2, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propColumn, 3, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propBar, 4, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propArea, 5, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propPie, 6, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propDoughnut, 7, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propStock, 8, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propPolar, 9, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propGantt, 10, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propCylindric, 11, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propCone, 12, chart, lbTypes, lbSubtypes))
				return;
			if (Find(propPyramid, 13, chart, lbTypes, lbSubtypes))
				return;

			// This fallback runs when no preset matches exactly. It picks a category from the raw
			// chart type only: Polar and Radar go to 9, Gantt to 10, Step to 2, and all other
			// types to 0. The subtype selection is left as it was.
			Chart2DTypeEnum type = chart.ChartGroups[0].ChartType;
			switch (type)
			{
			case Chart2DTypeEnum.Polar:
			case Chart2DTypeEnum.Radar:
				lbTypes.SelectedIndex = 9;
				return;
			case Chart2DTypeEnum.Gantt:
				lbTypes.SelectedIndex = 10;
				return;
			case Chart2DTypeEnum.Step:
				lbTypes.SelectedIndex = 2;
				return;
			}	// switch
			lbTypes.SelectedIndex = 0;
		}

		/// <summary>
		/// Scans items in order and stops at the first preset whose Test passes. A negative
		/// selectType keeps the current type selection. Otherwise the type is selected before the
		/// subtype, so SelectedIndexChanged on the type list fires before the subtype index is set.
		/// </summary>
		private static bool Find(WizardProps2[] items, int selectType, C1Chart chart, ListBox lbType, ListBox lbSubtype)
		{
			for (int i = 0; i < items.Length; i++)
				if (items[i].Test(chart))
				{
					if (selectType >= 0)
						lbType.SelectedIndex = selectType;
					lbSubtype.SelectedIndex = i;
					return true;
				}
			return false;
		}

		/// <summary>
		/// Chart type
		/// </summary>
		public Chart2DTypeEnum ChartType { get { return _type; } }

		#region XML

		/// <summary>
		/// Create PropsChartType for a pie chart.
		/// </summary>
		/// <param name="sliced">Sliced chart.</param>
		/// <param name="is3d">Is 3D chart.</param>
		/// <param name="stacked">User stacking.</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createPie(bool sliced, bool is3d, bool stacked)
		{
			// An inner radius of 0 is what separates a pie preset from a doughnut preset in Test
			// and GetInfo.
			return new WizardProps2(Chart2DTypeEnum.Pie, stacked) { _sliced = sliced, _is3d = is3d, _innerRadius = 0 };
		}

		/// <summary>
		/// Create PropsChartType for a doughnut chart.
		/// </summary>
		/// <param name="sliced">Sliced chart.</param>
		/// <param name="is3d">Is 3D chart.</param>
		/// <param name="stacked">User stacking.</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createDoughnut(bool sliced, bool is3d, bool stacked)
		{
			// A doughnut is still ChartType Pie and differs from a pie only by the inner radius of
			// 50.
			return new WizardProps2(Chart2DTypeEnum.Pie, stacked) { _sliced = sliced, _is3d = is3d, _innerRadius = 50 };
		}

		/// <summary>
		/// Create PropsChartType for a radar chart.
		/// </summary>
		/// <param name="lines">Use lines.</param>
		/// <param name="symbols">Use symbols.</param>
		/// <param name="filled">Filled radar chart.</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createRadar(bool lines, bool symbols, bool filled)
		{
			// Stacked stays false here, and Test compares stacking for Radar, so a stacked radar
			// chart matches none of these presets.
			return new WizardProps2(Chart2DTypeEnum.Radar) { _lines = lines, _symbols = symbols, _filled = filled };
		}

		/// <summary>
		/// Create PropsChartType for an inverted column chart.
		/// </summary>
		/// <param name="stacked">Use stacking.</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createInverted(Chart2DTypeEnum type, bool stacked)
		{
			// Marks the preset inverted. Test uses this to tell the horizontal bar category apart
			// from column presets of the same type.
			return new WizardProps2(type, stacked) { _inverted = true };
		}

		/// <summary>
		/// Create PropsChartType for a column 3D chart.
		/// </summary>
		/// <param name="stacked">Use stacking.</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createBar3D(bool stacked, bool inverted)
		{
			// Sets 3D only; Set3D supplies the view angles and depth when ApplyTo runs.
			return new WizardProps2(Chart2DTypeEnum.Bar, stacked) { _inverted = inverted, _is3d = true };
		}
		/// <summary>
		/// The cylindric chart.
		/// </summary>
		/// <param name="stacked">Stacked chart 0=false 1=true 2=100%.</param>
		/// <param name="inverted">Inverted axes</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createCylindric(int stacked, bool inverted)
		{
			// The int stacked argument maps to two flags: 0 gives neither, 1 gives stacked, and 2
			// gives stacked and 100 percent. Any value above 2 acts like 1, and a negative value
			// acts like 0.
			return new WizardProps2(Chart2DTypeEnum.Bar)
			{
				_inverted = inverted, _is3d = true, _stacked = (stacked > 0), _is100 = (stacked == 2),
				_barAppearance = BarAppearanceEnum.Cylinder
			};
		}
		/// <summary>
		/// The cone chart.
		/// </summary>
		/// <param name="stacked">Stacked chart 0=false 1=true 2=100%.</param>
		/// <param name="inverted">Inverted axes</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createCone(int stacked, bool inverted)
		{
			// Uses the same stacked mapping as createCylindric, with cone bars.
			return new WizardProps2(Chart2DTypeEnum.Bar)
			{
				_inverted = inverted,
				_is3d = true,
				_stacked = (stacked > 0),
				_is100 = (stacked == 2),
				_barAppearance = BarAppearanceEnum.Cone
			};
		}
		/// <summary>
		/// The pyramid chart.
		/// </summary>
		/// <param name="stacked">Stacked chart 0=false 1=true 2=100%.</param>
		/// <param name="inverted">Inverted axes</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createPyramid(int stacked, bool inverted)
		{
			// Uses the same stacked mapping as createCylindric, with pyramid bars.
			return new WizardProps2(Chart2DTypeEnum.Bar)
			{
				_inverted = inverted,
				_is3d = true,
				_stacked = (stacked > 0),
				_is100 = (stacked == 2),
				_barAppearance = BarAppearanceEnum.Pyramid
			};
		}

		/// <summary>
		/// Create PropsChartType for an area 3D chart.
		/// </summary>
		/// <param name="stacked">Use stacking.</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createArea3D(bool stacked)
		{
			// A 3D area preset that leaves _is100 false.
			return new WizardProps2(Chart2DTypeEnum.Area, stacked) { _is3d = true };
		}

		/// <summary>
		/// Create PropsChartType for a column chart.
		/// </summary>
		/// <param name="is3d">Is 3D chart.</param>
		/// <param name="inverted">Is inverted chart</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createBar100(bool is3d, bool inverted)
		{
			// A 100-percent preset is always stacked too, because Test compares both flags for
			// Bar.
			return new WizardProps2(Chart2DTypeEnum.Bar, true) { _is100 = true, _is3d = is3d, _inverted = inverted };
		}

		/// <summary>
		/// Create PropsChartType for an area chart.
		/// </summary>
		/// <param name="is3d">Is 3D chart.</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createArea100(bool is3d)
		{
			// Always stacked, for the same reason as createBar100.
			return new WizardProps2(Chart2DTypeEnum.Area, true) { _is100 = true, _is3d = is3d };
		}

		/// <summary>
		/// Create PropsChartType for an XY 3D chart.
		/// </summary>
		/// <param name="stacked">Use stacking.</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createLine3D(bool stacked)
		{
			// ApplyTo turns symbols off for this preset. Test skips the symbol check for 3D
			// XYPlot, so a 3D line chart that still has symbols also matches.
			return new WizardProps2(Chart2DTypeEnum.XYPlot, stacked) { _symbols = false, _is3d = true };
		}

		/// <summary>
		/// Create PropsChartType for a gantt chart.
		/// </summary>
		/// <param name="is3d">Is 3D chart.</param>
		/// <returns>The new PropsChartType.</returns>
		public static WizardProps2 createGantt(bool is3d)
		{
			// Gantt presets are always inverted, and Test compares Inverted for Gantt.
			return new WizardProps2(Chart2DTypeEnum.Gantt) { _is3d = is3d, _inverted = true };
		}

		/// <summary>
		/// Create PropsChartType for a Step3D chart.
		/// </summary>
		public static WizardProps2 createStep3D()
		{
			// As with createLine3D, symbols are removed by ApplyTo but not checked by Test for 3D
			// Step.
			return new WizardProps2(Chart2DTypeEnum.Step) { _symbols = false, _is3d = true };
		}

		/// <summary>
		/// Both default to true, because field initializers run before any constructor body.
		/// Presets built without these arguments, such as bars, pies and areas, therefore give
		/// every series a solid line and Dot symbol in ApplyTo if it had none.
		/// </summary>
		private bool _lines = true;
		private bool _symbols = true;

		/// <summary>
		/// Holds properties of a chart.
		/// </summary>
		/// <param name="type">Chart type.</param>
		public WizardProps2(Chart2DTypeEnum type)
		{
			// Every other flag keeps its default: false, 0, or the enum default.
			_type = type;
		}

		/// <summary>
		/// Holds properties of a chart.
		/// </summary>
		/// <param name="type">Chart type.</param>
		/// <param name="stacked">Stacked chart.</param>
		public WizardProps2(Chart2DTypeEnum type, bool stacked)
		{
			_type = type;
			_stacked = stacked;
		}


		/// <summary>
		/// Holds properties of a chart.
		/// </summary>
		/// <param name="type">Chart type.</param>
		/// <param name="stacked">Stacked chart.</param>
		/// <param name="lines">Use lines.</param>
		/// <param name="symbols">Use symbols.</param>
		public WizardProps2(Chart2DTypeEnum type, bool stacked, bool lines, bool symbols)
		{
			_type = type;
			_stacked = stacked;
			_lines = lines;
			_symbols = symbols;
		}

		/// <summary>
		/// Holds properties of a chart.
		/// </summary>
		/// <param name="type">Chart type.</param>
		/// <param name="stacked">Stacked chart.</param>
		/// <param name="lines">Use lines.</param>
		/// <param name="symbols">Use symbols.</param>
		/// <param name="fit">Fit mode.</param>
		public WizardProps2(Chart2DTypeEnum type, bool stacked, bool lines, bool symbols, FitTypeEnum fit)
		{
			_type = type;
			_stacked = stacked;
			_lines = lines;
			_symbols = symbols;
			_fit = fit;
		}

		/// <summary>
		/// Apply properties to a chart.
		/// </summary>
		/// <param name="chart">The chart.</param>
		public void ApplyTo(C1Chart chart)
		{
			// Only group 0 and the chart area are changed. Other chart groups keep their settings.
			chart.ChartGroups[0].ChartType = _type;
			chart.ChartGroups[0].Stacked = _stacked;
			chart.ChartArea.Inverted = _inverted;
			chart.ChartGroups[0].Is100Percent = _is100;
			chart.ChartGroups[0].Bar.Appearance = _barAppearance;
			// Line, symbol, fit and offset are set per series. An empty series list skips all of
			// them.
			foreach (ChartDataSeries ds in chart.ChartGroups[0].ChartData.SeriesList)
			{
				if (_lines)
				{	// at least show line
					// An existing line pattern is kept. It is replaced only when it is None, so
					// custom dashes survive.
					if (ds.LineStyle.Pattern == LinePatternEnum.None)
						ds.LineStyle.Pattern = LinePatternEnum.Solid;
				}
				else
					ds.LineStyle.Pattern = LinePatternEnum.None;
				if (_symbols)
				{	// at least show symbol
					// The same rule applies to symbols: an existing shape is kept, and Dot is set
					// only when the shape is None.
					if (ds.SymbolStyle.Shape == SymbolShapeEnum.None)
						ds.SymbolStyle.Shape = SymbolShapeEnum.Dot;
				}
				else
					ds.SymbolStyle.Shape = SymbolShapeEnum.None;
				// Fit is written only for presets with lines or for Area. Other presets leave each
				// series' fit as it was.
				if (_lines || _type == Chart2DTypeEnum.Area)
					ds.FitType = _fit;
				// 20 is the slice offset for sliced pies. Writing 0 otherwise resets charts that
				// were sliced before.
				if (_sliced)
					ds.Offset = 20;
				else
					ds.Offset = 0;
			}
			// Fill and inner radius are written for every type, so switching away from a doughnut
			// resets InnerRadius to 0.
			chart.ChartGroups[0].Radar.Filled = _filled;
			chart.ChartGroups[0].Pie.InnerRadius = _innerRadius;
			// 3D is applied last and goes through Set3D so the view defaults are filled in.
			Set3D(_is3d, chart, 0);
		}

		/// <summary>
		/// Set the 3D-ness of a chart.
		/// </summary>
		/// <param name="is3D">Set to 3D.</param>
		/// <param name="chart">Chart.</param>
		public static void Set3D(bool is3D, C1Chart chart, int gi)
		{
			// Angles are replaced only when both rotation and elevation are 0. For example,
			// rotation 30 with elevation 0 is kept. Depth 0 becomes 20. Turning 3D off clears
			// Use3D only and leaves the View3D values alone. gi selects the chart group; ApplyTo
			// passes 0.
			if (is3D)
			{
				if (chart.ChartArea.PlotArea.View3D.Rotation == 0 && chart.ChartArea.PlotArea.View3D.Elevation == 0)
				{
					chart.ChartArea.PlotArea.View3D.Elevation = 45;
					chart.ChartArea.PlotArea.View3D.Rotation = 45;
				}
				if (chart.ChartArea.PlotArea.View3D.Depth == 0)
					chart.ChartArea.PlotArea.View3D.Depth = 20;
				chart.ChartGroups[gi].Use3D = true;
			}
			else
			{
				chart.ChartGroups[gi].Use3D = false;
			}
		}

		/// <summary>
		/// Test if chart and properties are same.
		/// </summary>
		/// <param name="chart">The chart.</param>
		/// <returns>True, if they are the same.</returns>
		public bool Test(C1Chart chart)
		{
			// Each property below is compared only for the types where the preset controls it.
			// Everything else about the chart is ignored.
			if (chart.ChartGroups[0].ChartType != _type)
				return false;
			// Step is not listed, so step presets match stacked and unstacked step charts alike.
			if (_type == Chart2DTypeEnum.Area || _type == Chart2DTypeEnum.Bar || _type == Chart2DTypeEnum.XYPlot || _type == Chart2DTypeEnum.Radar || _type == Chart2DTypeEnum.Pie)
				if (chart.ChartGroups[0].Stacked != _stacked)
					return false;
			// Pie, Radar, Polar, Step and stock types ignore ChartArea.Inverted.
			if (_type == Chart2DTypeEnum.Area || _type == Chart2DTypeEnum.Bar || _type == Chart2DTypeEnum.XYPlot || _type == Chart2DTypeEnum.Gantt)
				if (chart.ChartArea.Inverted != _inverted)
					return false;
			// The 100-percent flag is compared only for Area and Bar presets.
			if (_type == Chart2DTypeEnum.Area || _type == Chart2DTypeEnum.Bar)
				if (chart.ChartGroups[0].Is100Percent != _is100)
					return false;
			if ((_type == Chart2DTypeEnum.Bar) && (chart.ChartGroups[0].Bar.Appearance != _barAppearance))
				return false;
			if (_type == Chart2DTypeEnum.Pie)
			{
				// The two checks together compare only whether the inner radius is zero or
				// positive, never its exact size.
				if (_innerRadius == 0 && chart.ChartGroups[0].Pie.InnerRadius > 0)
					return false;
				if (_innerRadius > 0 && chart.ChartGroups[0].Pie.InnerRadius == 0)
					return false;
			}

			// The per-series checks require every series to agree. With no series, all of them
			// pass.
			foreach (ChartDataSeries ds in chart.ChartGroups[0].ChartData.SeriesList)
			{
				// Area presets compare the fit of every series even though they have no lines
				// flag.
				if (_type == Chart2DTypeEnum.Area && ds.FitType != _fit)
					return false;
				if (_type == Chart2DTypeEnum.XYPlot || _type == Chart2DTypeEnum.Bubble 
					|| _type == Chart2DTypeEnum.Polar || _type == Chart2DTypeEnum.Radar)
				{
					// With lines on, a series needs both the preset's fit and a visible line
					// pattern. For example, a Spline series fails a preset with the default fit.
					if (_lines)
					{
						if (ds.FitType != _fit)
							return false;
						if (ds.LineStyle.Pattern == LinePatternEnum.None)
							return false;
					}
					else
					{
						if (ds.LineStyle.Pattern != LinePatternEnum.None)
							return false;
					}
				}

				// Symbols are checked for Bubble, Polar, unfilled Radar, and 2D XYPlot or Step.
				// For a filled radar or a 3D line or step chart, symbols do not matter.
				if (_type == Chart2DTypeEnum.Bubble || _type == Chart2DTypeEnum.Polar 
					|| (_type == Chart2DTypeEnum.Radar && !_filled)
					|| ((_type == Chart2DTypeEnum.XYPlot || _type == Chart2DTypeEnum.Step) && _is3d == false))
				{
					if (_symbols)
					{
						if (ds.SymbolStyle.Shape == SymbolShapeEnum.None)
							return false;
					}
					else
					{
						if (ds.SymbolStyle.Shape != SymbolShapeEnum.None)
							return false;
					}
				}
				if (_type == Chart2DTypeEnum.Pie)
				{
					// Only zero against nonzero is compared. Any offset, not only 20, counts as
					// sliced.
					if (_sliced)
					{
						if (ds.Offset == 0)
							return false;
					}
					else
					{
						if (ds.Offset != 0)
							return false;
					}
				}
			}
			if (_type == Chart2DTypeEnum.Radar)
			{
				// Compared for Radar, so the filled radar preset and the line radar presets never
				// both match.
				if (chart.ChartGroups[0].Radar.Filled != _filled)
					return false;
			}
			// 3D needs Use3D on group 0, a nonzero depth and at least one nonzero view angle.
			// These are the conditions Set3D creates.
			if (_is3d)
			{
				if (!chart.ChartGroups.Group0.Use3D)
					return false;
				if (chart.ChartArea.PlotArea.View3D.Depth == 0)
					return false;
				if (chart.ChartArea.PlotArea.View3D.Rotation == 0 && chart.ChartArea.PlotArea.View3D.Elevation == 0)
					return false;
			}
			else
			{
				// A non-3D preset fails only when all three 3D conditions hold. ApplyTo with 3D
				// off clears Use3D, so it passes even when depth and angles remain.
				if (chart.ChartArea.PlotArea.View3D.Depth != 0)
				{
					if (chart.ChartArea.PlotArea.View3D.Rotation != 0 || chart.ChartArea.PlotArea.View3D.Elevation != 0)
					{
						if (chart.ChartGroups.Group0.Use3D)
							return false;
					}
				}
			}
			// All applicable checks passed.
			return true;
		}

		/// <summary>
		/// Get description of some chart parameters.
		/// </summary>
		/// <returns></returns>
		public string GetInfo()
		{
			// The result starts with the localized type name, then localized fragments are added
			// in a fixed order. For example, an XYPlot preset with lines, Spline fit and symbols
			// gives "X-Y chart, smooth lines, symbols". Types without a case return an empty
			// string.
			string res = "";
			switch (_type)
			{
				case Chart2DTypeEnum.XYPlot:
					res = Localizer.GetString("X-Y chart");
					if (_lines)
					{
						if (_fit == FitTypeEnum.Spline)
							res += Localizer.GetString(", smooth lines");
						else
							res += Localizer.GetString(", lines");
					}
					if (_symbols)
						res += Localizer.GetString(", symbols");
					if (_stacked)
						res += Localizer.GetString(", stacked");
					if (_is3d)
						res += Localizer.GetString(", 3D");
					break;
				case Chart2DTypeEnum.Area:
					res = Localizer.GetString("Area chart");
					if (_stacked)
						res += Localizer.GetString(", stacked");
					if (_is3d)
						res += Localizer.GetString(", 3D");
					if (_is100)
						res += Localizer.GetString(", 100 %");
					break;
				case Chart2DTypeEnum.Bar:
					// A bar appearance other than the four listed leaves res empty, so the result
					// would start with the first added fragment.
					if (_barAppearance == BarAppearanceEnum.None)
						res = Localizer.GetString("Bar chart");
					else if (_barAppearance == BarAppearanceEnum.Cylinder)
						res = Localizer.GetString("Cylindric chart");
					else if (_barAppearance == BarAppearanceEnum.Cone)
						res = Localizer.GetString("Cone chart");
					else if (_barAppearance == BarAppearanceEnum.Pyramid)
						res = Localizer.GetString("Pyramidal chart");
					if (_stacked)
						res += Localizer.GetString(", stacked");
					if (_is3d)
						res += Localizer.GetString(", 3D");
					if (_is100)
						res += Localizer.GetString(", 100 %");
					break;
				case Chart2DTypeEnum.Bubble:
					res = Localizer.GetString("Bubble chart");
					if (_lines)
						res += Localizer.GetString(", lines");
					break;
				case Chart2DTypeEnum.Candle:
					res = Localizer.GetString("Candle chart");
					break;
				case Chart2DTypeEnum.HiLo:
					res = Localizer.GetString("Hi-low chart");
					break;
				case Chart2DTypeEnum.HiLoOpenClose:
					res = Localizer.GetString("Hi-low-open-close chart");
					break;
				case Chart2DTypeEnum.Pie:
					res = Localizer.GetString("Pie chart");
					if (_sliced)
						res += Localizer.GetString(", sliced");
					if (_innerRadius > 0)
						res += Localizer.GetString(", with hole");
					if (_is3d)
						res += Localizer.GetString(", 3D");
					if (_stacked)
						res += Localizer.GetString(", stacked");
					break;
				case Chart2DTypeEnum.Polar:
					res = Localizer.GetString("Polar chart");
					if (_lines)
						res += Localizer.GetString(", lines");
					if (_symbols)
						res += Localizer.GetString(", symbols");
					break;
				case Chart2DTypeEnum.Radar:
					res = Localizer.GetString("Radar chart");
					// A filled radar describes only the fill and omits the line and symbol
					// fragments.
					if (_filled)
						res += Localizer.GetString(", filled");
					else
					{
						if (_lines)
							res += Localizer.GetString(", lines");
						if (_symbols)
							res += Localizer.GetString(", symbols");
					}
					break;
				case Chart2DTypeEnum.Gantt:
					res = Localizer.GetString("Gantt chart");
					if (_is3d)
						res += Localizer.GetString(", 3D");
					break;
				case Chart2DTypeEnum.Step:
					res = Localizer.GetString("Step chart");
					if (_symbols)
						res += Localizer.GetString(", symbols");
					if (_stacked)
						res += Localizer.GetString(", stacked");
					if (_is3d)
						res += Localizer.GetString(", 3D");
					break;
			}	// switch
			return res;
		}

		/// <summary>
		/// Same scan as the ListBox overload, but it writes indices into the ref ints instead of
		/// list selections.
		/// </summary>
		private static bool Find(WizardProps2[] items, int selectType, C1Chart chart, ref int type, ref int subtype)
		{
			for (int i = 0; i < items.Length; i++)
				if (items[i].Test(chart))
				{
					if (selectType >= 0)
						type = selectType;
					subtype = i;
					return true;
				}
			return false;
		}
		/// <summary>
		/// Set properties from existing chart.
		/// </summary>
		/// <param name="chart"></param>
		/// <param name="type"></param>
		/// <param name="subtype"></param>
		public static void FindSubtype(C1Chart chart, ref int type, ref int subtype)
		{
			if (chart == null)
				return;
			bool found = false;
			// type is read to choose the category and is not changed, because every call passes
			// -1.
			switch (type)
			{
			case 0:
				found = Find(propLine, -1, chart, ref type, ref subtype);
				break;
			case 1:
				found = Find(propXY, -1, chart, ref type, ref subtype);
				break;
			case 2:
				found = Find(propStep, -1, chart, ref type, ref subtype);
				break;
			case 3:
				found = Find(propColumn, -1, chart, ref type, ref subtype);
				break;
			case 4:
				found = Find(propBar, -1, chart, ref type, ref subtype);
				break;
			case 5:
				found = Find(propArea, -1, chart, ref type, ref subtype);
				break;
			case 6:
				found = Find(propPie, -1, chart, ref type, ref subtype);
				break;
			case 7:
				found = Find(propDoughnut, -1, chart, ref type, ref subtype);
				break;
			case 8:
				found = Find(propStock, -1, chart, ref type, ref subtype);
				break;
			case 9:
				found = Find(propPolar, -1, chart, ref type, ref subtype);
				break;
			case 10:
				found = Find(propGantt, -1, chart, ref type, ref subtype);
				break;
			case 11:
				found = Find(propCylindric, -1, chart, ref type, ref subtype);
				break;
			case 12:
				found = Find(propCone, -1, chart, ref type, ref subtype);
				break;
			case 13:
				found = Find(propPyramid, -1, chart, ref type, ref subtype);
				break;
			}
			// -1 signals that nothing in the chosen category matches.
			if (found == false)
				subtype = -1;
		}
		/// <summary>
		/// Set properties from existing chart.
		/// </summary>
		/// <param name="chart"></param>
		/// <param name="type"></param>
		/// <param name="subtype"></param>
		public static void FindInGallery(C1Chart chart, ref int type, ref int subtype)
		{
			// The same ordered search as the ListBox overload. Its fallback differs: only Gantt
			// maps to 10, and every other type, including Polar, Radar and Step, becomes 0.
			// subtype is left unchanged when the fallback runs.
			if (chart == null)
				return;
			if (Find(propLine, 0, chart, ref type, ref subtype))
				return;
			if (Find(propXY, 1, chart, ref type, ref subtype))
				return;
			if (Find(propStep, 2, chart, ref type, ref subtype))
				return;
			if (Find(propColumn, 3, chart, ref type, ref subtype))
				return;
			if (Find(propBar, 4, chart, ref type, ref subtype))
				return;
			if (Find(propArea, 5, chart, ref type, ref subtype))
				return;
			if (Find(propPie, 6, chart, ref type, ref subtype))
				return;
			if (Find(propDoughnut, 7, chart, ref type, ref subtype))
				return;
			if (Find(propStock, 8, chart, ref type, ref subtype))
				return;
			if (Find(propPolar, 9, chart, ref type, ref subtype))
				return;
			if (Find(propGantt, 10, chart, ref type, ref subtype))
				return;
			if (Find(propCylindric, 11, chart, ref type, ref subtype))
				return;
			if (Find(propCone, 12, chart, ref type, ref subtype))
				return;
			if (Find(propPyramid, 13, chart, ref type, ref subtype))
				return;

			Chart2DTypeEnum t = chart.ChartGroups[0].ChartType;
			switch (t)
			{
			case Chart2DTypeEnum.Gantt:
				type = 10;
				return;
			}	// switch
			type = 0;
		}
		
		#endregion
		#region chart lines, XY, etc.

		/// <summary>
		/// The Line charts.
		/// </summary>
		public static WizardProps2[] propLine = new WizardProps2[]
		{
			new WizardProps2(Chart2DTypeEnum.XYPlot, false, true, false),
			new WizardProps2(Chart2DTypeEnum.XYPlot, false, true, true),
			createLine3D(false),
			new WizardProps2(Chart2DTypeEnum.XYPlot, true, true, false),
			new WizardProps2(Chart2DTypeEnum.XYPlot, true, true, true),
			createLine3D(true),
		};

		/// <summary>
		/// The XY charts.
		/// </summary>
		public static WizardProps2[] propXY = new WizardProps2[]
		{
			new WizardProps2(Chart2DTypeEnum.XYPlot, false, false, true),
			new WizardProps2(Chart2DTypeEnum.XYPlot, false, true, false),
			new WizardProps2(Chart2DTypeEnum.XYPlot, false, true, true),
			new WizardProps2(Chart2DTypeEnum.XYPlot, false, true, false, FitTypeEnum.Spline),
			new WizardProps2(Chart2DTypeEnum.XYPlot, false, true, true, FitTypeEnum.Spline),
			new WizardProps2(Chart2DTypeEnum.Bubble, false, false, true),
			new WizardProps2(Chart2DTypeEnum.Bubble, false, true, true),
		};

		/// <summary>
		/// The Step charts.
		/// </summary>
		public static WizardProps2[] propStep = new WizardProps2[]
		{
			new WizardProps2(Chart2DTypeEnum.Step, false, true, false),
			new WizardProps2(Chart2DTypeEnum.Step, false, true, true),
			createStep3D()
		};

		#endregion
		#region chart columns

		/// <summary>
		/// The Column chart.
		/// </summary>
		public static WizardProps2[] propColumn = new WizardProps2[]
		{
			new WizardProps2(Chart2DTypeEnum.Bar, false),
			createBar3D(false, false),
			new WizardProps2(Chart2DTypeEnum.Bar, true),
			createBar3D(true, false),
			createBar100(false, false),
			createBar100(true, false)
		};

		/// <summary>
		/// The Bar chart.
		/// </summary>
		public static WizardProps2[] propBar = new WizardProps2[]
		{
			createInverted(Chart2DTypeEnum.Bar, false),
			createBar3D(false, true),
			createInverted(Chart2DTypeEnum.Bar, true),
			createBar3D(true, true),
			createBar100(false, true),
			createBar100(true, true)
		};

		/// <summary>
		/// The Cylindric chart.
		/// </summary>
		public static WizardProps2[] propCylindric = new WizardProps2[]
		{
			createCylindric(0, false),
			createCylindric(1, false),
			createCylindric(2, false),
			createCylindric(0, true),
			createCylindric(1, true),
			createCylindric(2, true),
		};

		/// <summary>
		/// The Cone chart.
		/// </summary>
		public static WizardProps2[] propCone = new WizardProps2[]
		{
			createCone(0, false),
			createCone(1, false),
			createCone(2, false),
			createCone(0, true),
			createCone(1, true),
			createCone(2, true),
		};

		/// <summary>
		/// The Pyramid chart.
		/// </summary>
		public static WizardProps2[] propPyramid = new WizardProps2[]
		{
			createPyramid(0, false),
			createPyramid(1, false),
			createPyramid(2, false),
			createPyramid(0, true),
			createPyramid(1, true),
			createPyramid(2, true),
		};
		
		/// <summary>
		/// The chart area charts.
		/// </summary>
		public static WizardProps2[] propArea = new WizardProps2[]
		{
			new WizardProps2(Chart2DTypeEnum.Area, false),
			createArea3D(false),
			new WizardProps2(Chart2DTypeEnum.Area, true),
			createArea3D(true),
			createArea100(false),
			createArea100(true)
		};

		#endregion
		#region chart round

		/// <summary>
		/// The Pie chart.
		/// </summary>
		public static WizardProps2[] propPie = new WizardProps2[]
		{
			createPie(false, false, false),
			createPie(false, true, false),
			createPie(true, false, false),
			createPie(true, true, false),
			createPie(false, false, true),
			createPie(false, true, true),
		};

		/// <summary>
		/// The Stock charts.
		/// </summary>
		public static WizardProps2[] propStock = new WizardProps2[]
		{
			new WizardProps2(Chart2DTypeEnum.HiLo),
			new WizardProps2(Chart2DTypeEnum.HiLoOpenClose),
			new WizardProps2(Chart2DTypeEnum.Candle),
		};

		/// <summary>
		/// The Polar charts.
		/// </summary>
		public static WizardProps2[] propPolar = new WizardProps2[]
		{
			new WizardProps2(Chart2DTypeEnum.Polar, false, false, true),
			new WizardProps2(Chart2DTypeEnum.Polar, false, true, false),
			new WizardProps2(Chart2DTypeEnum.Polar, false, true, true),
			createRadar(true, false, false),
			createRadar(true, true, false),
			createRadar(true, false, true), 
		};

		/// <summary>
		/// The Gantt charts.
		/// </summary>
		public static WizardProps2[] propGantt = new WizardProps2[]
		{
			createGantt(false),
			createGantt(true),
		};

		/// <summary>
		/// The Doughnut chart.
		/// </summary>
		public static WizardProps2[] propDoughnut = new WizardProps2[]
		{
			createDoughnut(false, false, false),
			createDoughnut(false, true, false),
			createDoughnut(true, false, false),
			createDoughnut(true, true, false),
			createDoughnut(false, false, true),
		};

		#endregion
	}
}
