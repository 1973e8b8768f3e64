/*
 * Shows a Windows Forms tooltip over a chart, with text chosen by the region, label, legend entry,
 * series or data point under the mouse. Enabling the tooltip on an attached chart creates the
 * ToolTip and formatter and hooks MouseMove and Click; each event then goes through
 * HandleChartStateChanged, which hit-tests and compares against the last shown item. For an item,
 * the '#' keys are filled from it, its template is expanded, and the text goes to ShowTooltip,
 * which raises the chart's ShowTooltip event so handlers can change the text. The last region,
 * label, group, series and point indices are kept so the text is rebuilt only when the item
 * changes or the tooltip is inactive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// A simple tooltip for data points.
	/// </summary>
	[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
	public class ChartToolTip : IDisposable
	{
		private bool _enabled=false;
		private System.Windows.Forms.ToolTip _toolTip;
		private C1Chart theChart;

		private SelectActionEnum _action;
		private PlotElementEnum _plotelement;

		/// <summary>Suppress design-time constructor from tooltip.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public ChartToolTip()
		{
		}

		/// <summary>Release tooltip resources.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public void Dispose()
		{
			if (_toolTip != null)
			{
				_toolTip.Dispose();
				_toolTip = null;
			}
		}

		/// <summary>
		/// On a chart change, the old chart's handlers are removed through Chart_Disposed before
		/// the new chart is stored.
		/// </summary>
		internal C1Chart Chart
		{
			set
			{
				if (theChart != value)
				{
					if (theChart != null)
					{
						Chart_Disposed(theChart, EventArgs.Empty);
					}
					// Mouse handlers move with the chart: they are removed from the old chart above
					// and attached to the new one below when the tooltip is enabled.
					theChart = value;
					if (theChart != null)
					{
						((C1.Win.C1ChartBase.baseChart)theChart).ResetRequested += new EventHandler(Chart_Disposed);
						// Setting _enabled to false first makes the Enabled setter see a change,
						// so it creates the ToolTip if needed and hooks the new chart's mouse
						// events.
						if (_enabled)
						{
							_enabled = false;
							Enabled = true;
						}
					}
				}
			}
		}
		/// <summary>
		/// Runs on the chart's ResetRequested event and is also called directly by the Chart setter
		/// to detach from the old chart; it removes its own subscription and the mouse handlers but
		/// leaves theChart set.
		/// </summary>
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
		/// Gets or sets the action associated with tooltip.
		/// </summary>
		[LocalizedDescription("Gets or sets the action associated with tooltip.")]
		[DefaultValue(SelectActionEnum.MouseOver)]
		public SelectActionEnum SelectAction
		{
			get
			{
				return _action;
			}
			set
			{
				if (_action != value)
				{
					_action = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the plot element.
		/// </summary>
		[LocalizedDescription("Gets or sets the plot element.")]
		[DefaultValue(PlotElementEnum.Points)]
		public PlotElementEnum PlotElement
		{
			get
			{
				return _plotelement;
			}
			set
			{
				if (_plotelement != value)
				{
					_plotelement = value;
				}
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the tooltip is enabled.
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether the tooltip is enabled.")]
		[DefaultValue(false)]
		public bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				if (value != _enabled)
				{
					_enabled = value;
					// With no chart attached only the flag is stored; the Chart setter applies it
					// once a chart is assigned.
					if (theChart != null)
					{
						if (_toolTip == null)
						{
							// The delays held in the fields are copied in when the ToolTip is
							// created; after that the delay properties read and write the ToolTip
							// directly.
							_toolTip = new System.Windows.Forms.ToolTip();
							_toolTip.AutomaticDelay = _automaticDelay;
							_toolTip.AutoPopDelay = _autoPopDelay;
							_toolTip.InitialDelay = _initialDelay;
							_toolTip.ReshowDelay = _reshowDelay;
						}
						// The formatter is created along with the ToolTip, since every populate
						// step and every template expansion uses it.
						if (_Replaced == null)
						{
							_Replaced = new NamedFormatter();
						}
						// Disabling removes the handlers but keeps the ToolTip and formatter for a
						// later re-enable.
						ConfigureMouseMove();
					}
				}
			}
		}

		/// <summary>
		/// Delay values in milliseconds, used only until the ToolTip exists.
		/// </summary>
		private int _automaticDelay = 500;
		private int _autoPopDelay = 5000;
		private int _initialDelay = 500;
		private int _reshowDelay = 100;


		/// <summary>
		/// Gets or sets the automatic delay for the tooltip.
		/// </summary>
		[LocalizedDescription("Gets or sets the automatic delay for the tooltip.")]
		[DefaultValue(500)]
		public int AutomaticDelay
		{
			get
			{
				if (_toolTip != null)
					return _toolTip.AutomaticDelay;
				else
					return _automaticDelay;
			}
			set
			{
				if (_toolTip != null)
					_toolTip.AutomaticDelay = value;
				else
					_automaticDelay = value;
			}
		}
		/// <summary>
		/// Gets or sets the period of time the ToolTip remains visible if the mouse pointer is stationary within an area with specified tooltip text.
		/// </summary>
        [DefaultValue(5000)]
		[LocalizedDescription("Gets or sets the period of time the tooltip remains visible if the mouse pointer is stationary within an area with specified tooltip text.")]
		public int AutoPopDelay
		{
			get
			{
				if (_toolTip != null)
					return _toolTip.AutoPopDelay;
				else
					return _autoPopDelay;
			}
			set
			{
				if (_toolTip != null)
					_toolTip.AutoPopDelay = value;
				else
					_autoPopDelay = value;
			}
		}
		/// <summary>
		/// Gets or sets the time that passes before the ToolTip appears.
		/// </summary>
		[DefaultValue(500)]
		[LocalizedDescription("Gets or sets the time that passes before the tooltip appears.")]
		public int InitialDelay
		{
			get
			{
				if (_toolTip != null)
					return _toolTip.InitialDelay;
				else
					return _initialDelay;
			}
			set
			{
				if (_toolTip != null)
					_toolTip.InitialDelay = value;
				else
					_initialDelay = value;
			}
		}
		/// <summary>
		/// Gets or sets the length of time that must transpire before subsequent ToolTip windows appear as the mouse pointer moves from one ToolTip region to another.
		/// </summary>
		[DefaultValue(100)]
		[LocalizedDescription("Gets or sets the length of time that must transpire before subsequent tooltip windows appear as the mouse pointer moves from one area to another.")]
		public int ReshowDelay
		{
			get
			{
				if (_toolTip != null)
					return _toolTip.ReshowDelay;
				else
					return _reshowDelay;
			}
			set
			{
				if (_toolTip != null)
					_toolTip.ReshowDelay = value;
				else
					_reshowDelay = value;
			}
		}
		private void ConfigureMouseMove()
		{
			// Nothing is hooked in design mode, so enabling it in the designer never shows
			// tooltips.
			if (theChart.IsDesignMode)
				return;
			if (_enabled)
			{
				theChart.MouseMove += new System.Windows.Forms.MouseEventHandler(OnMouseMove);
				theChart.Click += new EventHandler(OnClick);
			}
			else
			{
				theChart.MouseMove -= new System.Windows.Forms.MouseEventHandler(OnMouseMove);
				theChart.Click -= new EventHandler(OnClick);
			}
		}
		private void OnClick(object sender, EventArgs e)
		{
			if (_action != SelectActionEnum.Click)
				return;

			// Click carries no coordinates, so the current screen mouse position is converted to
			// chart client coordinates.
			Point cpt = theChart.PointToClient(System.Windows.Forms.Control.MousePosition);
			HandleChartStateChanged(cpt.X, cpt.Y);
		}
		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_action != SelectActionEnum.MouseOver)
				return;

			HandleChartStateChanged(e.X, e.Y);
		}

		/// <summary>
		/// Returns true when the hit test finds an element in this group, even if the tooltip is
		/// unchanged, so the caller skips the other group; false lets the caller try the next group
		/// or hide the tooltip.
		/// </summary>
		private bool HandleChartStateChanged(int x, int y, ChartGroup cg, int gidx)
		{
			int seridx = -1;
			int pntidx = -1;
			if (_plotelement == PlotElementEnum.Points)
			{
				if (HitTester.HitTestPoint(cg, x, y, ref seridx, ref pntidx))
				{
					// Moving within the same point does not rebuild the text; a changed group,
					// series or point, or an inactive tooltip, does.
					if (seridx != _seridx || pntidx != _pntidx || _gidx != gidx || !_toolTip.Active)
					{
						_gidx = gidx;
						_seridx = seridx;
						_pntidx = pntidx;
                        if (seridx >= 0)
                        {
                            ChartDataSeries cds = cg.ChartData[seridx];

                            PopulateTextForDataPoint(cds, seridx, pntidx);
                            // The series' TooltipText is the template; '#' keys set just above are
                            // replaced by the point's values.
                            string sToolTipText = _Replaced.FormatTemplate(cds.TooltipText);
                            ShowTooltip(cds, sToolTipText, _gidx, _seridx, _pntidx);
                        }
                        else
                        {
                            HideTooltip();
                        }
					}
					return true;
				}
			}
			else
			{
				if (HitTester.HitTestSeries(cg, x, y, ref seridx))
				{
					// In series mode only the group and series are compared, and the point index
					// is stored as -1.
					if (seridx != _seridx || _gidx != gidx || !_toolTip.Active)
					{
						_gidx = gidx;
						_seridx = seridx;
						_pntidx = -1;
                        if (seridx >= 0)
                        {
                            ChartDataSeries cds = cg.ChartData[seridx];
                            PopulateTextForDataSeries(cds, seridx);
                            string sToolTipText = _Replaced.FormatTemplate(cds.TooltipText);
                            ShowTooltip(cds, sToolTipText, _gidx, _seridx, _pntidx);
                        }
                        else
                        {
                            HideTooltip();
                        }
                    }
					return true;
				}
			}
			return false;
		}
		private void ShowTooltip(object obj_sender, string strText)
		{
			// Null or empty text returns early, so the ToolTip keeps whatever text it had.
			if (string.IsNullOrEmpty(strText))
				return;

			ShowTooltipEventArgs ea = new C1.Win.C1Chart.ShowTooltipEventArgs(strText);
			theChart.RaiseShowTooltip(obj_sender, ea);
			// The text set is the one from the event args, which ShowTooltip handlers may have
			// changed.
			_toolTip.SetToolTip(theChart, ea.TooltipText);
		}
		private void ShowTooltip(object obj_sender, string strText, int group, int series, int point)
		{
			// Unlike the two-argument overload, empty text is passed through, so the handler or an
			// empty ToolTip text decides what appears.
			ShowTooltipEventArgs ea = new C1.Win.C1Chart.ShowTooltipEventArgs(strText, group, series, point);
			theChart.RaiseShowTooltip(obj_sender, ea);
			_toolTip.SetToolTip(theChart, ea.TooltipText);
		}

		private void HideTooltip()
		{
			_toolTip.SetToolTip(theChart, "");
		}
		#region private variables
		/// <summary>
		/// Last shown label, series, group and point; -1 means none.
		/// </summary>
		int _laidx = -1;
		int _seridx = -1;
		int _gidx = -1;
		int _pntidx = -1;
		/// <summary>
		/// Region under the mouse at the previous event, used to act only when the region changes.
		/// </summary>
		ChartRegionEnum _hotregion;
		NamedFormatter _Replaced;
		#endregion
		private void HandleChartStateChanged(int x, int y)
		{
			ChartRegionEnum ht = theChart.ChartRegionFromCoord(x, y);
			// Leaving the label region clears the label index, so coming back to the same label
			// shows its tooltip again.
			if (ht != ChartRegionEnum.ChartLabel)
				_laidx = -1;

			if (ht == ChartRegionEnum.ChartLabel)
			{
				int laidx = -1;
				if (theChart.ChartLabels.LabelFromCoord(x, y, ref laidx))
				{
					if (laidx != _laidx || !_toolTip.Active)
					{
						_laidx = laidx;
						Label lbl = theChart.ChartLabels[laidx];
						PopulateTextForChartLabel(lbl);
						string sToolTipText = _Replaced.FormatTemplate(lbl.TooltipText);
						ShowTooltip(lbl, sToolTipText);
					}
				}
				else
				{
					_laidx = -1;
					HideTooltip();
				}				
			}
			else if (ht == ChartRegionEnum.PlotArea)
			{
				// ReversedDraw decides which group is hit-tested first; the index passed is the
				// position, so with reversed drawing ChartGroups[1] is reported as group 0.
				bool reversed = theChart.ChartGroups.ReversedDraw;
				ChartGroup cgtop = theChart.ChartGroups[reversed ? 1 : 0];
				ChartGroup cgbottom = theChart.ChartGroups[reversed ? 0 : 1];
				// The bottom group is tested only when the top group has no hit; with neither hit
				// the tooltip is hidden and the indices reset.
				if (!HandleChartStateChanged(x, y, cgtop, 0) && !HandleChartStateChanged(x, y, cgbottom, 1))
				{
					HideTooltip();
					_gidx = -1;
					_seridx = -1;
					_pntidx = -1;
				}
			}
			else if (ht == ChartRegionEnum.Legend)
			{
				// Each series of each group is checked against its legend entry rectangle; the
				// first one containing the point wins.
				for (int gi = 0; gi < theChart.ChartGroups.Count; gi++)
				{
					ChartGroup cg = theChart.ChartGroups[gi];
					for (int si = 0; si < cg.ChartData.SeriesList.Count; si++)
					{
						if (theChart.Legend.RectFromSeries(gi, si).Contains(x, y))
						{
							if (_seridx != si || _gidx != gi || !_toolTip.Active)
							{
								_gidx = gi;
								_seridx = si;
								ChartDataSeries cds = cg.ChartData[si];
                                // show ToolTip for ChartDataSeries only if it's not empty
                                if (cds.TooltipTextLegend.Length > 0)
                                {
                                    PopulateTextForDataSeries(cds, si);
                                    string sToolTipText = _Replaced.FormatTemplate(cds.TooltipTextLegend);
                                    ShowTooltip(theChart, sToolTipText, _gidx, _seridx, -1);
                                }
                                else // show ToolTip for Legend
                                {
                                    ShowTooltip(theChart.Legend, theChart.Legend.TooltipText);
                                }
							}
							_hotregion = ht;
							// Returning here skips the reset below, so the stored group and series
							// survive while the mouse stays on that entry.
							return;
						}
					}
				}
				// Over the legend but not an entry, the legend's own text is shown when the legend
				// was just entered or the mouse just left an entry.
				if ((ht != _hotregion) || (_gidx != -1 && _seridx != -1))
				{
					//the mouse isn't over any items but was previously in the legend
					ShowTooltip(theChart.Legend, theChart.Legend.TooltipText);
				}
				_gidx = -1;
				_seridx = -1;
			}
			else if (_hotregion != ht)
			{
				_hotregion = ht;
				switch (ht)
				{
					case ChartRegionEnum.Footer:
						ShowTooltip(theChart.Footer,theChart.Footer.TooltipText);
						break;
					case ChartRegionEnum.Header:
						ShowTooltip(theChart.Header,theChart.Header.TooltipText);
						break;
					case ChartRegionEnum.XAxis:
						ShowTooltip(theChart.ChartArea.AxisX,theChart.ChartArea.AxisX.TooltipText);
						break;
					case ChartRegionEnum.YAxis:
						ShowTooltip(theChart.ChartArea.AxisY,theChart.ChartArea.AxisY.TooltipText);
						break;
					case ChartRegionEnum.Y2Axis:
						ShowTooltip(theChart.ChartArea.AxisY2,theChart.ChartArea.AxisY2.TooltipText);
						break;
					default:
						HideTooltip();
						break;
				}
			}
			_hotregion = ht;
		}
		private void PopulateTextForDataSeries(ChartDataSeries cds, int seridx)
		{
			// Clearing first keeps point keys from an earlier point out of a series template.
			_Replaced.Clear();
			_Replaced["#TEXT"] = cds.Label;
			_Replaced["#ISERIES"] = seridx;
		}
		private void PopulateTextForDataPoint(ChartDataSeries cds, int seridx, int ptidx)
		{
			_Replaced.Clear();
			_Replaced["#TEXT"] = cds.Label;
			_Replaced["#ISERIES"] = seridx;
			_Replaced["#IPOINT"] = ptidx;
			// Each array may be shorter than the point index; a value is added only where the
			// index is inside that array, so missing keys stay unreplaced.
			if (ptidx < cds.X.Length)
				_Replaced["#XVAL"] = cds.X[ptidx];
			if (ptidx < cds.Y.Length)
			{
				_Replaced["#YVAL"] = cds.Y[ptidx];    
				double sum = 0;
				Chart2DTypeEnum chartType=cds.OwnerGroup.ChartType;

				// calculate in percent, for pie and bar charts:
				if (chartType == Chart2DTypeEnum.Pie || chartType == Chart2DTypeEnum.Bar) 
				{
					ChartSeriesRenderer Bar = cds.OwnerGroup.plotEngine as ChartSeriesRenderer;
					if (Bar != null && Bar.AccumulatedValues != null)
					{
						// A pie slice is looked up by point index, a bar by its X value; a NaN X
						// skips the lookup and leaves sum at zero.
						double x=(chartType == Chart2DTypeEnum.Pie)? ptidx : cds.X.ValueAt(ptidx);
						if (!double.IsNaN(x))
							sum = Bar.GetAccumulatedValue(x);
					}
				}
				// A zero sum, including every chart type other than pie and bar, adds no %YVAL
				// key. Example: Y of 50 with an accumulated value of 200 gives %YVAL of 0.25.
				if (sum != 0)
					_Replaced["%YVAL"] = cds.Y.ValueAt(ptidx) / sum;
			}
			if (ptidx < cds.Y1.Length)
				_Replaced["#Y1VAL"] = cds.Y1[ptidx];
			if (ptidx < cds.Y2.Length)
				_Replaced["#Y2VAL"] = cds.Y2[ptidx];
			if (ptidx < cds.Y3.Length)
				_Replaced["#Y3VAL"] = cds.Y3[ptidx];
		}
		private void PopulateTextForChartLabel(Label lbl)
		{
			// Label values come from the label's attach data, using the same key names as data
			// points.
			_Replaced["#TEXT"] = lbl.Text;
			_Replaced["#XVAL"] = lbl.AttachMethodData.X;
			_Replaced["#YVAL"] = lbl.AttachMethodData.Y;
			_Replaced["#ISERIES"] = lbl.AttachMethodData.SeriesIndex;
			_Replaced["#IPOINT"] = lbl.AttachMethodData.PointIndex;
		}
	}

}
