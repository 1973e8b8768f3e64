using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Occurs every time when DataHighlight settings are changed.
	/// </summary>
	public class HighlightChangedEventArgs : EventArgs
	{
		/// <summary>Chart group that contains the highlighted series.</summary>
		private ChartGroup Views;
		/// <summary>Highlighted series.</summary>
        private ChartDataSeries CDS;
		/// <summary>Index of the series that was hit during the last MouseMove event. Will be -1 if the last MouseMove event missed all data series.</summary>
		private int _series = -1;
		/// <summary>Index of the data point that was hit during the last MouseMove event. Will be -1 if the last MouseMove event missed all data points.</summary>
		private int _point = -1;

		internal HighlightChangedEventArgs(ChartGroup cg, int seriesIdx, int pointIdx)
		{
			Views = cg;
			_series = seriesIdx;
			_point = pointIdx;

			// Out-of-range or negative indexes leave Series null while SeriesIndex still reports
			// the raw value.
			if (_series >= 0 && _series< Views.ChartData.SeriesList.Count)
                CDS = Views.ChartData[_series];
		}

		/// <summary>
		/// Gets the chart group that contains highlighted data series.
		/// </summary>
		public ChartGroup Group
		{
			get
			{
				return Views;
			}
		}

		/// <summary>
		/// Gets the highlighted data series.
		/// </summary>
		public ChartDataSeries Series
		{
			get
			{
				return CDS;
			}
		}
		/// <summary>
		/// Gets the data series index of the last <see cref="C1.Win.C1Chart.C1Chart.MouseMove"/> event. Will be -1 if the last MouseMove event missed all data series.
		/// </summary>
		/// <remarks>
		/// You can use <see cref="P:C1.Win.C1Chart.HighlightChangedEventArgs.SeriesIndex"/> and <see cref="P:C1.Win.C1Chart.HighlightChangedEventArgs.PointIndex"/> properties to get the coordinates of a data point or data series under the mouse.
		/// 
		/// This information can be used for displaying data information in a ToolTip window.
		/// </remarks>
		[LocalizedDescription("Gets the data series index.")]
		public int SeriesIndex
		{
			get
			{
				return _series;
			}
		}
		/// <summary>
		/// Gets the data point index of the last <see cref="C1.Win.C1Chart.C1Chart.MouseMove"/> event. Will be -1 if the last MouseMove event missed all data points.
		/// </summary>
		/// <remarks>
		/// You can use <see cref="P:C1.Win.C1Chart.HighlightChangedEventArgs.SeriesIndex"/> and <see cref="P:C1.Win.C1Chart.HighlightChangedEventArgs.PointIndex"/> properties to get the coordinates of a data point or data series under the mouse.
		///  
		/// This information can be used for displaying data information in a ToolTip window.
		/// </remarks>
		[LocalizedDescription("Gets the data point index.")]
		public int PointIndex
		{
			get
			{
				return _point;
			}
		}
	}

	/// <summary>
	/// DataHighlightConverter converts properties of <see cref="C1.Win.C1Chart.DataHighlight"/> to a string.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class DataHighlightConverter : C1.Win.C1ChartBase.c1ChartTypeConverter
	{

		/// <summary>Returns all PropertyDescriptors of subproperties.</summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="value">A value object that defines setting.</param>
		/// <param name="attributes">An array of type Attribute that defines filter.</param>
		/// <returns>PropertyDescriptorCollection that represents subproperties.</returns>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(DataHighlight), attributes);
			// Fixes the order in which subproperties appear in the property grid instead of
			// alphabetical order.
			string[] propsOrder =
				{"Activation",
				 "PlotElement",
				 "SeriesIndex",
				 "PointIndex",
				 "Appearance",
				 "FillStyle",
				 "LineStyle",
				 "SymbolStyle"
				};
			return pdc.Sort(propsOrder);
		}
		/// <summary>Returns if this object supports properties.</summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <returns>Returns true if GetProperties method should be called to find the properties of this object.</returns>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}

	/// <summary>
	/// Determines the appearance of the data points when the DataHighlight appearance is active.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Always)]
	[Browsable(true)]
	[TypeConverter(typeof(DataHighlightConverter))]
	public class DataHighlight : iNotifyChanges
	{
		#region fields
		private ChartData _data;
		private ChartGroup _gv;
		private C1Chart theChart;
		private PlotElementEnum _element;
		private HighlightActivationEnum _activation;
		/// <summary>
		/// Default set of style parts taken from the highlight styles. It must match the
		/// DefaultValue attribute on Appearance and the comparison in ShouldSerialize; otherwise
		/// the default gets serialized or is lost.
		/// </summary>
		private DataAppearanceEnum _appearance = (DataAppearanceEnum.SymbolSize
				| DataAppearanceEnum.SymbolColor
                | DataAppearanceEnum.LineColor
				| DataAppearanceEnum.LineThickness
				| DataAppearanceEnum.FillColor1
				| DataAppearanceEnum.Offset);
		private int _seriesHighlighted = -1;
		private int _pointHighlighted = -1;

		private ChartSymbolStyle _symbol = new ChartSymbolStyle();
		private ChartLineStyle _line = new ChartLineStyle();
		private FillStyle _fill = new FillStyle();

		private PointStyle _pentity = new PointStyle();
		private RectangleF _lastHighlightRect = RectangleF.Empty;
		#endregion

		#region object model
		/// <summary>Suppress design-time constructor from DataHighlight.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public DataHighlight()
		{
			_symbol.Color = DefaultColor;
			_symbol.Size = 10;
			_line.Color = DefaultColor;
			_line.Thickness = 2;
			_fill.Color1 = DefaultColor;
			_pentity.SeriesIndex = -1;
			_pentity.PointIndex = -1;

			// Detaches the composed point style's fill from any owner so its edits, made on every
			// update, do not start change notifications.
			_pentity.FillStyle.owner = null;

			// look for property change events
			_symbol.SetNotifier(this);
			_line.SetNotifier(this);
			// Edits to the highlight's own styles call back into NotifyChanges, so the composed
			// point style is rebuilt.
			_fill.owner = this;
		}
		/// <summary>
		/// Gets or sets the highlight activation method.
		/// </summary>
		[LocalizedDescription("Gets or sets the highlight activation method.")]
		[DefaultValue(HighlightActivationEnum.Disabled)]
		[XmlAttribute]
		public HighlightActivationEnum Activation
		{
			get
			{
				return _activation;
			}
			set
			{
				if (value != _activation)
				{
					_activation = value;
					// Switching modes swaps the handlers. Removing a handler that was never added
					// has no effect, so every transition leaves at most one handler attached.
					if (theChart != null && !theChart.IsDesignMode)
					{
						if (_activation == HighlightActivationEnum.Click)
						{
							theChart.MouseMove -= new System.Windows.Forms.MouseEventHandler(OnMouseMove);
							theChart.Click += new EventHandler(OnClick);
						}
						else if (_activation == HighlightActivationEnum.MouseOver)
						{
							theChart.Click -= new EventHandler(OnClick);
							theChart.MouseMove += new System.Windows.Forms.MouseEventHandler(OnMouseMove);
						}
						else // no highlight
						{
							theChart.MouseMove -= new System.Windows.Forms.MouseEventHandler(OnMouseMove);
							theChart.Click -= new EventHandler(OnClick);
						}
					}
					// Passes false because the appearance did not change and the composed style
					// needs no rebuild.
					NotifyChanges(false);
				}
			}
		}
		/// <summary>
		/// Gets or sets the highlight appearance.
		/// </summary>
		[LocalizedDescription("Gets or sets the highlight appearance.")]
		[DefaultValue(DataAppearanceEnum.SymbolSize
				| DataAppearanceEnum.SymbolColor
                | DataAppearanceEnum.LineColor
				| DataAppearanceEnum.LineThickness
				| DataAppearanceEnum.FillColor1
				| DataAppearanceEnum.Offset)]
		[XmlAttribute]
		[Editor(typeof(C1.Win.C1ChartBase.FlagEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public DataAppearanceEnum Appearance
		{
			get
			{
				return _appearance;
			}
			set
			{
				if (_appearance != value)
				{
					_appearance = value;
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Tests whether a specified highlight element is true.
		/// </summary>
		/// <param name="da">Highlight element you want to test.</param>
		/// <returns>A boolean value indicating whether the test is true.</returns>
		private bool HasEnum(DataAppearanceEnum da)
		{
			// True when any bit of da is set in _appearance. Each flag is tested singly here.
			return (((int)_appearance & (int)da) > 0);
		}
		/// <summary>
		/// Gets or sets the highlight symbol style.
		/// </summary>
		[LocalizedDescription("Gets or sets the highlight symbol style.")]
		public ChartSymbolStyle SymbolStyle
		{
			get
			{
				return _symbol;
			}
			set
			{
				_symbol = value;
			}
		}
		/// <summary>For internal use.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeSymbolStyle()
		{
			// The checks below compare against the constructor defaults (size 10, thickness 2,
			// DefaultColor); changing a constructor default requires changing these too.
			if (_symbol == null)
				return false;
			if (_symbol.Color != DefaultColor)
				return true;
			if (!_symbol.OutlineColor.IsEmpty)
				return true;
			if (_symbol.OutlineWidth != 1)
				return true;
			if (_symbol.Shape != SymbolShapeEnum.None)
				return true;
			if (_symbol.Size != 10)
				return true;

			return false;
		}
		/// <summary>
		/// Gets or sets the highlight line style.
		/// </summary>
		[LocalizedDescription("Gets or sets the highlight line style.")]
		public ChartLineStyle LineStyle
		{
			get
			{
				return _line;
			}
			set
			{
				_line = value;
				// A style assigned from outside has joinHidden cleared, so the highlight line
				// joins are drawn.
				_line.joinHidden = false;
			}
		}
		/// <summary>For internal use.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeLineStyle()
		{
			if (_line == null)
				return false;
			if (_line.Color != DefaultColor)
				return true;
			if (_line.Pattern != LinePatternEnum.Solid)
				return true;
			if (_line.Thickness != 2)
				return true;
			if (_line.MiterLimit != 10)
				return true;
			if (_line.LineJoin != System.Drawing.Drawing2D.LineJoin.Round)
				return true;

			return false;
		}
		/// <summary>
		/// Gets or sets the highlight fill style.
		/// </summary>
		[LocalizedDescription("Gets or sets the highlight fill style.")]
		public FillStyle FillStyle
		{
			get
			{
				return _fill;
			}
			set
			{
				_fill = value;
			}
		}
		/// <summary>For internal use.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFillStyle()
		{
			if (_fill == null)
				return false;
			if (_fill.Alpha != 255)
				return true;
			if (_fill.Color1 != DefaultColor)
				return true;
			if (_fill.Color2 != Color.White)
				return true;
			if (_fill.FillType != FillTypeEnum.Solid)
				return true;
			if (_fill.GradientStyle != GradientStyleEnum.Horizontal)
				return true;
			if (_fill.HatchStyle != HatchStyleEnum.Horizontal)
				return true;

			return false;
		}

		#region members
		/// <summary>
		/// Gets or sets the index of highlighted data series.
		/// </summary>
		[LocalizedDescription("Gets or sets the index of highlighted data series.")]
		[XmlAttribute]
		[DefaultValue(-1)]
		public int SeriesIndex
		{
			get
			{
				return _seriesHighlighted;
			}
			set
			{
				if (_seriesHighlighted != value)
				{
					_seriesHighlighted = value;
					// GiveHighlight assigns the field again and raises HighlightChanged. It
					// returns early while no group is attached, which is the case during
					// deserialization.
					GiveHighlight(_seriesHighlighted, _pointHighlighted);
					NotifyChanges(false);
				}
			}
		}
		/// <summary>
		/// Gets or sets the index of highlighted data point.
		/// </summary>
		[LocalizedDescription("Gets or sets the index of highlighted data point.")]
		[XmlAttribute]
		[DefaultValue(-1)]
		public int PointIndex
		{
			get
			{
				return _pointHighlighted;
			}
			set
			{
				if (_pointHighlighted != value)
				{
					_pointHighlighted = value;
					GiveHighlight(_seriesHighlighted, _pointHighlighted);
					NotifyChanges(false);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the plot element which will be used in highlighting.
		/// </summary>
		[LocalizedDescription("Gets or sets the plot element which will be used in highlighting.")]
		[XmlAttribute]
		[DefaultValue(PlotElementEnum.Points)]
		public PlotElementEnum PlotElement
		{
			get
			{
				return _element;
			}
			set
			{
				if (_element != value)
				{
					_element = value;
					// Changing only the element while highlighting is disabled needs no repaint.
					if (_activation != HighlightActivationEnum.Disabled)
						NotifyChanges(false);
				}
			}
		}
		#endregion
		internal PointStyle HighlightPointStyle
		{
			get
			{
				return _pentity;
			}
		}
		#endregion

		private void Chart_Disposed(object sender, EventArgs e)
		{
			if (theChart != null)
			{
				((C1.Win.C1ChartBase.baseChart)theChart).ResetRequested -= new EventHandler(Chart_Disposed);
				if (!theChart.IsDesignMode)
				{
					theChart.MouseMove -= new System.Windows.Forms.MouseEventHandler(OnMouseMove);
					theChart.Click -= new EventHandler(OnClick);
				}
			}
		}

		/// <summary>
		/// Sets back pointers to interface with surrounding environment.
		/// </summary>
		internal ChartData Data
		{
			// Requires a value whose group (dj_) is set; a null value throws. The ResetRequested
			// subscription follows the group's chart the same way ChartToolTip.Chart does.
			set
			{
				_data = value;
				// A change of chart moves the mouse handlers of the current Activation from the
				// old chart to the new one.
				_gv = _data.Group;
				if (theChart != _gv.Chart)
				{
					if (theChart != null)
					{
						((C1.Win.C1ChartBase.baseChart)theChart).ResetRequested -= new EventHandler(Chart_Disposed);
						theChart.MouseMove -= new System.Windows.Forms.MouseEventHandler(OnMouseMove);
						theChart.Click -= new EventHandler(OnClick);
					}
					theChart = _gv.Chart;
					if (theChart != null)
					{
						((C1.Win.C1ChartBase.baseChart)theChart).ResetRequested += new EventHandler(Chart_Disposed);
						if (!theChart.IsDesignMode)
						{
							if (_activation == HighlightActivationEnum.Click)
								theChart.Click += new EventHandler(OnClick);
							else if (_activation == HighlightActivationEnum.MouseOver)
								theChart.MouseMove += new System.Windows.Forms.MouseEventHandler(OnMouseMove);
						}
					}
				}

				UpdatePointEntity();
			}
		}

		/// <summary>For internal use.</summary>
		internal bool ShouldSerialize()
		{
			// Each term must agree with the matching default above, so a default highlight adds
			// nothing to serialized output.
			return Activation != HighlightActivationEnum.Disabled
				|| Appearance != (DataAppearanceEnum.SymbolSize
					| DataAppearanceEnum.SymbolColor
					| DataAppearanceEnum.LineColor
					| DataAppearanceEnum.LineThickness
					| DataAppearanceEnum.FillColor1
					| DataAppearanceEnum.Offset)
				|| ShouldSerializeFillStyle()
				|| ShouldSerializeLineStyle()
				|| PlotElement != PlotElementEnum.Points
				|| SeriesIndex != -1
				|| PointIndex != -1
				|| ShouldSerializeSymbolStyle();
		}

		/// <summary>Tests for a value that determines if the highlight feature is enabled.</summary>
		/// <returns>A value that determines if the highlight feature is enabled.</returns>
		internal bool HasActivation
		{
			get
			{
				return _activation != HighlightActivationEnum.Disabled;
			}
		}

		/// <summary>
		/// Builds the style used to draw the highlighted item. Each appearance flag chooses between
		/// the highlight value and the series' own value. Nothing changes when no valid series is
		/// highlighted, so the last composed style is kept.
		/// </summary>
		private void UpdatePointEntity()
		{
			int si = _pentity.SeriesIndex;

			if (_gv != null && si >= 0 && si < _gv.ChartData.SeriesList.Count)
			{
				ChartDataSeries cds = _gv.ChartData[si];
				_pentity.SymbolStyle.Color = HasEnum(DataAppearanceEnum.SymbolColor) ? _symbol.Color : cds.SymbolStyle.Color;
				_pentity.SymbolStyle.Shape = HasEnum(DataAppearanceEnum.SymbolShape) ? _symbol.Shape : cds.SymbolStyle.Shape;
				_pentity.SymbolStyle.Size = HasEnum(DataAppearanceEnum.SymbolSize) ? _symbol.Size : cds.SymbolStyle.Size;
				_pentity.SymbolStyle.OutlineColor = HasEnum(DataAppearanceEnum.SymbolOutlineColor) ? _symbol.OutlineColor : cds.SymbolStyle.OutlineColor;
				
				_pentity.LineStyle.Color = HasEnum(DataAppearanceEnum.LineColor) ? _line.Color : cds.LineStyle.Color;
				_pentity.LineStyle.Pattern = HasEnum(DataAppearanceEnum.LinePattern) ? _line.Pattern : cds.LineStyle.Pattern;
				_pentity.LineStyle.Thickness = HasEnum(DataAppearanceEnum.LineThickness) ? _line.Thickness : cds.LineStyle.Thickness;
				_pentity.LineStyle.MiterLimit = HasEnum(DataAppearanceEnum.LineMiterLimit) ? _line.MiterLimit : cds.LineStyle.MiterLimit;
				_pentity.LineStyle.LineJoin = HasEnum(DataAppearanceEnum.LineLineJoin) ? _line.LineJoin : cds.LineStyle.LineJoin;

				_pentity.FillStyle.Alpha = HasEnum(DataAppearanceEnum.FillAlpha) ? _fill.Alpha : cds.FillStyle.Alpha;
				_pentity.FillStyle.Color1 = HasEnum(DataAppearanceEnum.FillColor1) ? _fill.Color1 : cds.FillStyle.Color1;
				_pentity.FillStyle.Color2 = HasEnum(DataAppearanceEnum.FillColor2) ? _fill.Color2 : cds.FillStyle.Color2;
				_pentity.FillStyle.FillType = HasEnum(DataAppearanceEnum.FillType) ? _fill.FillType : cds.FillStyle.FillType;
				_pentity.FillStyle.GradientStyle = HasEnum(DataAppearanceEnum.FillGradientStyle) ? _fill.GradientStyle : cds.FillStyle.GradientStyle;
				_pentity.FillStyle.HatchStyle = HasEnum(DataAppearanceEnum.FillHatchStyle) ? _fill.HatchStyle : cds.FillStyle.HatchStyle;
				_pentity.FillStyle.Image = HasEnum(DataAppearanceEnum.FillImage) ? _fill.Image : cds.FillStyle.Image;

				// With the Offset flag the highlighted item is drawn 10 units further out than the
				// series' offset, for example 5 becomes 15.
				_pentity.Offset = HasEnum(DataAppearanceEnum.Offset) ? cds.Offset + 10 : cds.Offset;
			}
		}
		private void GiveHighlight(int seridx, int ptidx)
		{
			// The fields are written directly, so the property setters are not re-entered.
			_pentity.SeriesIndex = _seriesHighlighted = seridx;
			_pentity.PointIndex = _pointHighlighted = ptidx;
			if (_gv == null)
				return;
			UpdatePointEntity();
			// The update depth keeps handlers of HighlightChanged from forcing separate repaints.
			// The Decrement call repaints once after the event.
			theChart.IncrementUpdateDepth();
			HighlightChangedEventArgs se = new HighlightChangedEventArgs(_gv,_seriesHighlighted, _pointHighlighted);
			theChart.RaiseHighlightChanged(this, se);
			theChart.Dirty = true;
			theChart.DecrementUpdateAndInvalidate();
		}

		private void HandleHighlightChanged(int x, int y)
		{
			// search highlighted data point
			int idx = -1;
			int pdx = -1;
			// In series mode over the legend, the entry under the mouse selects the series. Empty
			// legend space gives -1 and clears the highlight.
			if (PlotElement == PlotElementEnum.Series && theChart.ChartRegionFromCoord(x, y) == ChartRegionEnum.Legend)
			{
				for (int si = 0; si < _gv.ChartData.SeriesList.Count; si++)
				{
					if (theChart.Legend.RectFromSeries(_gv.DrawingOrder, si).Contains(x, y))
					{
						idx = si;
						break;
					}
				}
			}
			else if (MapCoordinates(x, y, ref idx, ref pdx))
			{
				// try hit another data point
				if (_seriesHighlighted != idx || _pointHighlighted != pdx)
				{
					PieGeometry pie = _gv.plotEngine as PieGeometry;
					// On pies, adjacent slices can both report a hit. The current slice is kept
					// unless the new one is strictly closer, which stops flicker along slice
					// edges.
					if (pie != null && _seriesHighlighted != -1 && _pointHighlighted != -1)
					{
						int lastdistance = pie.GetSliceDistance(_seriesHighlighted, _pointHighlighted, x, y, true);
						int thisdistance = pie.GetSliceDistance(idx, pdx, x, y, true);
						if (lastdistance <= thisdistance)
							return;
					}
					// GiveHighlight has already updated both fields, so the check below does not
					// repeat it.
					GiveHighlight(idx, pdx);
				}
			}
			else
			{
				PieGeometry pie = _gv.plotEngine as PieGeometry;
				// A miss that still lies on the highlighted slice, at distance 0, keeps the
				// highlight.
				if (pie != null && _seriesHighlighted != -1 && _pointHighlighted != -1
					&& pie.GetSliceDistance(_seriesHighlighted, _pointHighlighted, x, y, true) == 0)
					return;
				_pentity.SeriesIndex = -1;
				idx = -1;
				pdx = -1;
			}
			if (_seriesHighlighted != idx || _pointHighlighted != pdx)
			{
				GiveHighlight(idx, pdx);
				NotifyChanges(false);
			}
		}

		/// <summary>For internal use.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void NotifyChanges()
		{
			NotifyChanges(true);
		}

		/// <summary>
		/// false is used when only the indexes changed and the composed style is already current.
		/// Without a chart nothing is repainted.
		/// </summary>
		private void NotifyChanges(bool updatePointStyle)
		{
			if (theChart != null)
			{
				if (updatePointStyle)
					UpdatePointEntity();
				theChart.Dirty = true;
				theChart.Invalidate();
			}
		}

		private void OnClick(object sender, EventArgs e)
		{
			if (_activation != HighlightActivationEnum.Click)
				return;

			Point cpt = theChart.PointToClient(System.Windows.Forms.Control.MousePosition);
			HandleHighlightChanged(cpt.X, cpt.Y);
		}

		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_activation != HighlightActivationEnum.MouseOver)
				return;

			HandleHighlightChanged(e.X, e.Y);
		}

		#region private helper methods
		/// <summary>
		/// Maps mouse coordinates according to the type of plot element the highlight is configured for.
		/// If PlotElement == PlotElementEnum.Points, the method will attempt to find the nearest data point to the passed coordinates.
		/// If PlotElement == PlotElementEnum.Series, the method will attempt to find the nearest data series to the passed coordinates.
		/// </summary>
		/// <param name="x">Horizontal client coordinate.</param>
		/// <param name="y">Vertical client coordinate.</param>
		/// <param name="seriesIdx">Data series hit.</param>
		/// <param name="pointIdx">Data point index hit.</param>
		/// <returns>Returns true if the method succeeds.</returns>
		private bool MapCoordinates(int x, int y, ref int seriesIdx, ref int pointIdx)
		{
			if (_element == PlotElementEnum.Series)
			{
				// Other chart types in series mode fall back to point hit-testing, which still
				// reports the series index.
				if (_isSeriesOriented || _isFlatChart)
					return MapCoordForSeries(x, y, ref seriesIdx);
			}
			return MapCoordForData(x, y, ref seriesIdx, ref pointIdx);
		}

		#region MapCoordForSeries
		private bool MapCoordForSeries(int x, int y, ref int seriesIdx)
		{
			// The highlighted series is checked first using the enlarged highlight symbol and
			// line. The pointer then stays on an item that grew while highlighted instead of
			// missing it near its edge. For example, size 10 accepts distances below 6.
			if (_gv != null && _seriesHighlighted > -1 && !_isFlatChart)
			{
				// Try to find the current point to be highlighted.
				int ptdistance = int.MaxValue;
				int seridx = -1;
				int ptidx = -1;
				if (_gv.CoordToDataIndex(x, y, CoordinateFocusEnum.XandYCoord, ref seridx, ref ptidx, ref ptdistance)
					&& seridx == _seriesHighlighted &&
					this._pentity.SymbolStyle.Shape != SymbolShapeEnum.None &&
					(_pentity.SymbolStyle.Size + 2) / 2 > ptdistance)
				{
					seriesIdx = _seriesHighlighted;
					return true;
				}
				if (_gv.CoordToSeriesIndex(x, y, PlotElementEnum.Series, ref seridx, ref ptdistance)
					&& seridx == _seriesHighlighted &&
					(_pentity.LineStyle.Thickness + 2) / 2 > ptdistance)
				{
					seriesIdx = _seriesHighlighted;
					return true;
				}
			}

			// If the point highlighted isn't found, look for those that aren't highlighted.
			return HitTester.HitTestSeries(_gv, x, y, ref seriesIdx);
		}
		#endregion

		private bool MapCoordForData(int x, int y, ref int seriesIdx, ref int pointIdx)
		{
			// The condition requires a point index above 0, so point 0 is never checked against
			// the enlarged symbol and goes straight to the normal hit test.
			if (_gv != null && _seriesHighlighted > -1 && _pointHighlighted > 0)
			{
				// Try to find the current point to be highlighted.
				int ptdistance = int.MaxValue;
				int seridx = -1;
				int ptidx = -1;
				if (_gv.CoordToDataIndex(x, y, CoordinateFocusEnum.XandYCoord, ref seridx, ref ptidx, ref ptdistance)
					&& seridx == _seriesHighlighted && ptidx == _pointHighlighted &&
					this._pentity.SymbolStyle.Shape != SymbolShapeEnum.None && (_pentity.SymbolStyle.Size + 2) / 2 > ptdistance)
				{
					seriesIdx = _seriesHighlighted;
					pointIdx = _pointHighlighted;
					return true;
				}
			}

			// If the point highlighted isn't found, look for those that aren't highlighted.
			return HitTester.HitTestPoint(_gv, x, y, ref seriesIdx, ref pointIdx);
		}
		#endregion
		#region private variables
		private bool _isSeriesOriented
		{
			get
			{
				return _gv.ChartType == Chart2DTypeEnum.Line
					|| _gv.ChartType == Chart2DTypeEnum.Polar
					|| _gv.ChartType == Chart2DTypeEnum.Radar;
			}
		}
		private bool _isFlatChart
		{
			get
			{
				bool result = (_gv.ChartType == Chart2DTypeEnum.Area);
				if (!result)
				{
					// The casts assume the plot engine of these chart types is a ChartPointMapper;
					// another engine type throws InvalidCastException.
					result = (_gv.ChartType == Chart2DTypeEnum.XYPlot && _gv.Is3DActive &&
						_gv.plotEngine != null && ((ChartPointMapper)_gv.plotEngine).PointSets != null);
				}
				if (!result)
				{
					result = (_gv.ChartType == Chart2DTypeEnum.Histogram && _gv.plotEngine != null
						&& (((ChartPointMapper)_gv.plotEngine).Pending != null || ((ChartPointMapper)_gv.plotEngine).PointSets != null));
				}
				return result;
			}
		}
		#endregion
		/// <summary>Default highlight color.</summary>
		static internal Color DefaultColor = Color.LightCoral;
	}
}
