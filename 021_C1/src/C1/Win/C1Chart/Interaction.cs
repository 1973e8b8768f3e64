/*
 * Turns mouse drags over a chart's plot area into translate, scale, zoom and rotate changes.
 * Enabling it hooks the owner chart's MouseDown, MouseMove and MouseUp events. A press inside the
 * plot area asks the action collection which action matches the button and modifier keys, and
 * BeginAction records the anchor point and minimum spans. Moves are then dispatched to the current
 * action, and the release ends it. Translate and scale push new axis limits on every move, zoom
 * only draws a selection rectangle until the release applies it, and rotate changes the 3D view
 * angles directly. Each action's axis, modifier and button can be persisted as an
 * "axis;modifier;button" string.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// The <see cref="Interaction"/> class that represents interaction capability of a chart object.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Interaction
	{
		#region ** fields
		private AxesChartArea _chart;

		/// <summary>
		/// Set by BeginAction and reset to None by EndAction; the move and up handlers do nothing
		/// while it is None.
		/// </summary>
		private ActionResult _mouseAction;		// current action
		private bool _interacting;		// an action is in progress
		private bool _enabled;		// interaction is enabled or not?
		
		/// <summary>
		/// _ptOld is the previous mouse point for translate, rotate and zoom, _ptNew the latest
		/// point seen by MouseMove, and _ptStop the press point that anchors scaling and one corner
		/// of the zoom rectangle.
		/// </summary>
		private Point _ptOld = new Point(0, 0);	// old point
		private Point _ptNew = new Point(0, 0); // new point
		private Point _ptStop = Point.Empty;	// anchor point
		/// <summary>
		/// Client-coordinate rectangle dragged out during a zoom; emptied on release.
		/// </summary>
		internal Rectangle selectionRect = Rectangle.Empty;	// zoom rectangle
		/// <summary>
		/// Saved by GetOldLimits as minimum/maximum pairs: (x1,y1) for X, (x3,y3) for Y and (x4,y4)
		/// for Y2, and written back by ResetLimits when a transform throws.
		/// </summary>
		private double x1, y1, x3, y3, x4, y4;	// axis limits before the transformation
		private InteractionAppearance _appearance = InteractionAppearance.Default;

		/// <summary>
		/// Smallest spans that scaling and zooming may shrink the X, Y and Y2 ranges to, in log
		/// space on logarithmic axes; recomputed at each BeginAction.
		/// </summary>
		private double x_2d_mindist, y_2d_mindist, y_3d_mindist;
		private ActionCollection _actions = new ActionCollection();
	
		private Action _actTranslate, _actScale, _actZoom, _actRotate;
		/// <summary>
		/// When false, the four *Data setters ignore incoming strings.
		/// </summary>
		internal bool isLoadingAllowed = true;
		/// <summary>
		/// Selects the finer factor in CalcMinX; set in UpdateMinMaxDistance from the two groups'
		/// chart types.
		/// </summary>
		private bool _logarithmic = false;
		/// <summary>
		/// Created only for a rubber-band zoom and disposed when the action ends.
		/// </summary>
		private ChartImageBlitter _tracker;

		#endregion end of ** fields

		internal Interaction(AxesChartArea chart)
		{
			_chart = chart;
			// Construct creates the four actions that the *Data getters and the default checks
			// read.
			Construct();
		}

		#region ** public api
		/// <summary>
		/// Gets the collection of actions.
		/// </summary>
		[LocalizedDescription("Gets the collection of actions.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ActionCollection Actions { get { return _actions; } }
		
		/// <summary>
		/// Gets or sets whether the chart interaction is enabled.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the chart interaction is enabled.")]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				// Only an actual change hooks or unhooks, so repeated true assignments do not
				// attach the handlers twice.
				if (value != _enabled)
				{
					_enabled = value;
					HookMouseEvent(_enabled);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the interaction appearance.
		/// </summary>
		[LocalizedDescription("Gets or sets the interaction appearance.")]
		[DefaultValue(InteractionAppearance.Default)]
		[Editor(typeof(C1.Win.C1ChartBase.FlagEditor), typeof(UITypeEditor))]
		public InteractionAppearance Appearance
		{
			get { return _appearance; }
			set { _appearance = value; }
		}

		/// <summary>
		/// Gets or sets whether the interaction settings are default.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the interaction settings are default.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDefault
		{
			get { return IsDefaultSetting(); }
			// Assigning false does nothing; true restores every action's default axis, modifier
			// and button.
			set { if (value) SetDefaultSetting(); }
		}

		#region ** action settings serialization
		/// <summary>
		/// Translation interaction of the chart view.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string TranslationData
		{
			// Yields "axis;modifier;button" through Action.ToString.
			get { return _actTranslate.ToString(); }
			set 
			{ 
				if (!isLoadingAllowed)
					return;
			
				if (_actTranslate != null)
					_actTranslate.ParseSettings(value);
			}
		}

		/// <summary>
		/// Determines whether the <see cref="TranslationData"/> property should be persisted.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeTranslationData()
		{
			// All four strings are persisted together whenever any action differs from its
			// default, not only this one.
			return !IsDefaultSetting();
		}
	
		/// <summary>
		/// Scale interaction of the chart view.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string ScaleData
		{
			get { return _actScale.ToString(); }
			set 
			{ 
				if (!isLoadingAllowed)
					return;
			
				if (_actScale != null)
					_actScale.ParseSettings(value);
			}
		}

		/// <summary>
		/// Determines whether the <see cref="ScaleData"/> property should be persisted.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeScaleData()
		{
			return !IsDefaultSetting();
		}
	
		/// <summary>
		/// Zoom interaction of the chart view.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string ZoomData
		{
			get { return _actZoom.ToString(); }
			set 
			{ 
				if (!isLoadingAllowed)
					return;
			
				if (_actZoom != null)
					_actZoom.ParseSettings(value);
			}
		}

		/// <summary>
		/// Determines whether the <see cref="ZoomData"/> property should be persisted.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeZoomData()
		{
			return !IsDefaultSetting();
		}
	
		/// <summary>
		/// Rotate interaction of the chart view.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string RotateData
		{
			get { return _actRotate.ToString(); }
			set 
			{ 
				if (!isLoadingAllowed)
					return;
			
				if (_actRotate != null)
					_actRotate.ParseSettings(value);
			}
		}
		/// <summary>
		/// Determines whether the <see cref="RotateData"/> property should be persisted.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeRotateData()
		{
			return !IsDefaultSetting();
		}
		#endregion
		#endregion

		internal AxesChartArea Chart { get { return _chart; } set { _chart = value; } }
		internal bool IsDragging { get { return _interacting; } }

		// finds minimum distance for a chart data axis
		private double CalcMinX(double min, double max)
		{
			// Example: a range of 0..500 gives 0.5, or 5e-07 when the flag is set.
			return _logarithmic ? 1e-09 * (max - min) : 0.001 * (max - min);
		}

		private void PreChangeAxis(ChartAxis axis, ref double min, ref double max)
		{
			// NaN tells the overload there is no extra value to convert.
			PreChangeAxis(axis, ref min, ref max, Double.NaN);
		}

		// extracted common code, for enhancing of code lucidity
		private double PreChangeAxis(ChartAxis axis, ref double min, ref double max, double v)
		{
			// pre-calculation
			if (axis.IsLogarithmic)
			{
				// Logarithmic axes work in natural-log space so later arithmetic is linear; for
				// example 10..1000 becomes about 2.30..6.91, and PostChangeAxis maps it back.
				min = Math.Log(min);
				max = Math.Log(max);
				if (!Double.IsNaN(v))
					v = Math.Log(v);
			}
			return v;
		}

		private void PostChangeAxis(ChartAxis axisX, ref double min, ref double max)
		{
			// post-calculation
			if (axisX.IsLogarithmic)
			{
				// Inverse of PreChangeAxis: e raised to each value.
				min = Math.Pow(Math.E, min);
				max = Math.Pow(Math.E, max);
			}
		}

		private void UpdateMinMaxDistance()
		{
			// Group 0 data supplies the X and Y extents, group 1 only the Y2 extent, so
			// ChartGroups must hold both groups.
			var xd = _chart.OwnerChart.ChartGroups[0].ChartData;
			var yd = _chart.OwnerChart.ChartGroups[1].ChartData;
			double x_2d_min = xd.GetMinXValue(true), x_2d_max = xd.GetMaxXValue(true), y_2d_min = xd.GetMinYValue(true), y_2d_max = xd.GetMaxYValue(true);
			double y_3d_min = yd.GetMinYValue(true), y_3d_max = yd.GetMaxYValue(true);

			// finer minimum distance when both groups are XY plots or area charts
			_logarithmic = (_chart.OwnerChart.ChartGroups[0].ChartType == Chart2DTypeEnum.XYPlot || _chart.OwnerChart.ChartGroups[0].ChartType == Chart2DTypeEnum.Area) &&
					(_chart.OwnerChart.ChartGroups[1].ChartType == Chart2DTypeEnum.XYPlot || _chart.OwnerChart.ChartGroups[1].ChartType == Chart2DTypeEnum.Area);

			// Extents are converted first so on log axes the minimum span is a fraction of the
			// logarithmic range.
			PreChangeAxis(_chart.PrimaryXAxis, ref x_2d_min, ref x_2d_max);
			PreChangeAxis(_chart.PrimaryYAxis, ref y_2d_min, ref y_2d_max);
			PreChangeAxis(_chart.PrimaryY2Axis, ref y_3d_min, ref y_3d_max);

			x_2d_mindist = CalcMinX(x_2d_min, x_2d_max);
			y_2d_mindist = CalcMinX(y_2d_min, y_2d_max);
			y_3d_mindist = CalcMinX(y_3d_min, y_3d_max);
		}

		private TransformEventArgs GetOldLimits()
		{
			// Records the current limits in the fields so ResetLimits can restore them, and
			// returns them as event args the caller edits and passes to OnTransform.
			x1 = _chart.PrimaryXAxis.Minimum;
			y1 = _chart.PrimaryXAxis.Maximum;
			x3 = _chart.PrimaryYAxis.Minimum;
			y3 = _chart.PrimaryYAxis.Maximum;
			x4 = _chart.PrimaryY2Axis.Minimum;
			y4 = _chart.PrimaryY2Axis.Maximum;
			TransformEventArgs trans;
			trans = new TransformEventArgs(x1, x3, x4, y1, y3, y4);
			return trans;
		}

		private void ResetLimits()
		{
			// Called from the catch blocks after a transform throws.
			_chart.PrimaryXAxis.Minimum = x1;
			_chart.PrimaryXAxis.Maximum = y1;
			_chart.PrimaryYAxis.Minimum = x3;
			_chart.PrimaryYAxis.Maximum = y3;
			_chart.PrimaryY2Axis.Minimum = x4;
			_chart.PrimaryY2Axis.Maximum = y4;
		}

		private void HookMouseEvent(bool enabled)
		{
			if (enabled)
			{
				_chart.OwnerChart.MouseDown += new MouseEventHandler(this.behaviorFormMouseDown);
				_chart.OwnerChart.MouseUp += new MouseEventHandler(this.behaviorFormMouseUp);
				_chart.OwnerChart.MouseMove += new MouseEventHandler(this.behaviorFormMouseMove);
			}
			else
			{
				// Removing a new delegate instance works because delegates for the same method and
				// target compare equal.
				_chart.OwnerChart.MouseDown -= new MouseEventHandler(this.behaviorFormMouseDown);
				_chart.OwnerChart.MouseUp -= new MouseEventHandler(this.behaviorFormMouseUp);
				_chart.OwnerChart.MouseMove -= new MouseEventHandler(this.behaviorFormMouseMove);
			}
		}

		private void ProcessMouseMove(EventArgs e)
		{
			// The MouseMove handler updates _ptNew before this; None and any other value do
			// nothing.
			switch (_mouseAction)
			{
				case ActionResult.Translate:
					OnTranslateMouseMove(e);
					break;
				case ActionResult.Scale:
					OnScaleMouseMove(e);
					break;
				case ActionResult.Zoom:
					OnZoomMouseMove(e);
					break;
				case ActionResult.Rotate:
					OnRotateMouseMove(e);
					break;
				default:
					break;
			}
		}

		private bool CanUseActionToIntertactWithChart
		{
			get
			{
				// Translate, scale and zoom need Cartesian axes; BeginAction exempts rotation.
				return _chart.PrimaryXAxis.IsCartesian;
			}
		}

		private void BeginAction(ActionResult actType, EventArgs e)
		{
			if (actType != ActionResult.Rotate && !CanUseActionToIntertactWithChart)
				return;

			// Do not transform Rotation if 3D Chart has zero depth
			if (actType == ActionResult.Rotate && (_chart.PlotAreaSetting.view3D.Depth == 0 || 
				!_chart.OwnerChart.ChartGroups[0].Use3D && !_chart.OwnerChart.ChartGroups[1].Use3D))
					return;

			_mouseAction = actType;

			// A fresh blitter for each rubber-band zoom; any leftover one is disposed first.
			if (_mouseAction == ActionResult.Zoom && (_appearance & InteractionAppearance.Rubberband) > 0)
			{
				if (_tracker != null)
					_tracker.Dispose();

				_tracker = new ChartImageBlitter(_chart.OwnerChart);
			}

			// store starting point
			MouseEventArgs me = null;
			if(e is System.Windows.Forms.MouseEventArgs)
				me = (System.Windows.Forms.MouseEventArgs)e;
				
			// A press while already interacting keeps the original points.
			if (!_interacting)
			{
				_interacting = true;
				if (me != null)
				{
					_ptOld.X = me.X; _ptOld.Y = me.Y;
					_ptStop = _ptOld;
				}
				else
				{
					// Without mouse args the last MouseMove point is used and _ptStop is left
					// unchanged.
					_ptOld.X = _ptNew.X; _ptOld.Y = _ptNew.Y;
				}
			}
			// Minimum spans come from the data once per action, so they stay fixed while dragging.
			UpdateMinMaxDistance();
		}

		private void EndAction(EventArgs e)
		{
			System.Windows.Forms.MouseEventArgs me = null;
			if(e is System.Windows.Forms.MouseEventArgs)
				me = (System.Windows.Forms.MouseEventArgs)e;

			// Zoom changes limits only here, on release; translate and scale have already applied
			// theirs during moves.
			if (_interacting)
			{
				if (me != null)
				{
					// The raw release point becomes the zoom's second corner, replacing the
					// clamped point from the last move.
					_ptNew.X = me.X;
					_ptNew.Y = me.Y;
				}
				_interacting = false;
				if (_mouseAction == ActionResult.Zoom)
					ProcessZoomMouseUp();
				_chart.OwnerChart.Invalidate();
			}

            // Disposed even when no drag was in progress.
            if (_tracker != null)
            {
                _tracker.Dispose();
                _tracker= null;
            }
        
            _mouseAction = ActionResult.None;
		}

		private void OnTranslateMouseMove(EventArgs e)
		{
			if (!_interacting) return;
			System.Windows.Forms.MouseEventArgs me = null;
			if(e is System.Windows.Forms.MouseEventArgs)
				me = (System.Windows.Forms.MouseEventArgs)e;

			if (me != null)
			{
				// axis flag defines which axis should be translated
				var axisFlag = _actTranslate.Axis;
				bool needTranslateX = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisX) != 0;
				bool needTranslateY = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisY) != 0;
				bool needTranslateY2 = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisY2) != 0;

				// process minx, maxx, miny, maxy
				bool appliedTrans = false;
				double x = 0, y = 0, xx = 0, yy = 0;
				double dx, dy;
				// e2 starts from the current limits, so axes that are not shifted pass through
				// unchanged.
				var e2 = GetOldLimits();
				try
				{
					// Both the current and the previous mouse points must convert to group 0 data
					// coordinates.
					if ((needTranslateX || needTranslateY) && _chart.OwnerChart.ChartGroups[0].CoordToDataCoord(me.X, me.Y, ref x, ref y) &&
						_chart.OwnerChart.ChartGroups[0].CoordToDataCoord(_ptOld.X, _ptOld.Y, ref xx, ref yy))
					{
						// process minx, maxx
						if (needTranslateX)
						{
							// Subtracting the data delta makes the data follow the cursor:
							// dragging right by 2 units turns an X range of 0..10 into -2..8.
							dx = x - xx;
							e2.MinX -= dx;
							e2.MaxX -= dx;
							appliedTrans = true;
						}
						if (needTranslateY)
						{
							dy = y - yy;
							e2.MinY -= dy;
							e2.MaxY -= dy;
						}
					}
					// process miny2, maxy2
					if ((needTranslateY2 || needTranslateX && appliedTrans == false))
					{
						if (_chart.OwnerChart.ChartGroups[1].CoordToDataCoord(me.X, me.Y, ref x, ref y) &&
							_chart.OwnerChart.ChartGroups[1].CoordToDataCoord(_ptOld.X, _ptOld.Y, ref xx, ref yy))
						{
							if (needTranslateX && appliedTrans == false)
							{
								dx = x - xx;
								e2.MinX -= dx;
								e2.MaxX -= dx;
							}
							dy = y - yy;
							e2.MinY2 -= dy;
							e2.MaxY2 -= dy;
						}
					}
					// OnTransform receives all the new limits at once.
					_chart.OwnerChart.OnTransform(this, e2);
				}
				catch
				{
					// Any exception restores the limits saved by GetOldLimits and requests a
					// repaint.
					ResetLimits();
					_chart.OwnerChart.Repaint = true;
				}
				// Updated even after a failure, so the next move is measured from here.
				_ptOld.X = me.X;
				_ptOld.Y = me.Y;
			}
		}
			
		private void OnScaleMouseMove(EventArgs e)
		{
			if (!_interacting) return;
			System.Windows.Forms.MouseEventArgs me = null;
			if(e is System.Windows.Forms.MouseEventArgs)
				me = (System.Windows.Forms.MouseEventArgs)e;
		
			if (me != null)
			{
				// Only vertical movement scales; horizontal movement is ignored.
				float dy = me.Y - _ptOld.Y;
				// scale only on vertical mouse movement
				if (dy != 0)
				{
					AxisFlagEnum axisFlag = _actScale.Axis;
					bool scaleX = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisX) != 0;
					bool scaleY = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisY) != 0;
					bool scaleY2 = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisY2) != 0;
					bool transY = false;
					// Scale factor for this move: with a chart height of 200, dragging down 20
					// pixels gives 10^0.1 ≈ 1.26 (range grows), and dragging up 20 gives ≈ 0.79
					// (range shrinks).
					double ratio = Math.Pow(10, ((dy) / (_chart.Height)));

					double xx = 0, yy = 0;
					double minx, maxx, miny, maxy, _x_2d_mindist, xm, ym;
					var e2 = GetOldLimits();
					try
					{
						if (scaleX || scaleY)
						{
							// Scaling is centred on the press point _ptStop, not on the current
							// point.
							if (_chart.OwnerChart.ChartGroups[0].CoordToDataCoord(_ptStop.X, 
								_ptStop.Y, ref xx, ref yy))
							{
								if (scaleX)
								{
									minx = _chart.PrimaryXAxis.Minimum;
									maxx = _chart.PrimaryXAxis.Maximum;
									xx = PreChangeAxis(_chart.PrimaryXAxis, ref minx, ref maxx, xx);
									_x_2d_mindist = maxx - minx;
									// xm is the anchor's fraction of the range and is kept fixed,
									// so the anchor stays at the same place. Example: range
									// 0..100, anchor 25, ratio 1.26 gives xm 0.25, span 126 and a
									// new range of about -6.5..119.5.
									xm = (xx - minx) / _x_2d_mindist;
									_x_2d_mindist = _x_2d_mindist * ratio;
									// The span never shrinks below the minimum computed at
									// BeginAction.
									if (_x_2d_mindist < x_2d_mindist)
										_x_2d_mindist = x_2d_mindist;
									minx = xx - xm * _x_2d_mindist;
									maxx = minx + _x_2d_mindist;
									PostChangeAxis(_chart.PrimaryXAxis, ref minx, ref maxx);
									e2.MinX = minx;
									e2.MaxX = maxx;
									// Marks X as scaled from group 0, so the group 1 branch does
									// not scale it again.
									transY = true;
								}
								if (scaleY)
								{
									miny = _chart.PrimaryYAxis.Minimum;
									maxy = _chart.PrimaryYAxis.Maximum;
									yy = PreChangeAxis(_chart.PrimaryYAxis, ref miny, ref maxy, yy);
									_x_2d_mindist = maxy - miny;
									ym = (yy - miny) / _x_2d_mindist;
									_x_2d_mindist = _x_2d_mindist * ratio;
									if (_x_2d_mindist < y_2d_mindist)
										_x_2d_mindist = y_2d_mindist;
									miny = yy - ym * _x_2d_mindist;
									maxy = miny + _x_2d_mindist;
									PostChangeAxis(_chart.PrimaryYAxis, ref miny, ref maxy);
									e2.MinY = miny;
									e2.MaxY = maxy;
								}
							}
						}
						// process miny2, maxy2
						if ((scaleY2 || scaleX && !transY))
						{
							if (_chart.OwnerChart.ChartGroups[1].CoordToDataCoord(_ptStop.X, 
								_ptStop.Y, ref xx, ref yy))
							{
								if (scaleX && !transY)
								{
									minx = _chart.PrimaryXAxis.Minimum;
									maxx = _chart.PrimaryXAxis.Maximum;
									xx = PreChangeAxis(_chart.PrimaryXAxis, ref minx, ref maxx, xx);
									double _2d_mindist = maxx - minx;
									double dis = (xx - minx) / _2d_mindist;
									_2d_mindist = _2d_mindist * ratio;
									if (_2d_mindist < x_2d_mindist)
										_2d_mindist = x_2d_mindist;
									minx = xx - dis * _2d_mindist;
									maxx = minx + _2d_mindist;
									PostChangeAxis(_chart.PrimaryXAxis, ref minx, ref maxx);
									e2.MinX = minx;
									e2.MaxX = maxx;
								}
								miny = _chart.PrimaryY2Axis.Minimum;
								maxy = _chart.PrimaryY2Axis.Maximum;
								yy = PreChangeAxis(_chart.PrimaryY2Axis, ref miny, ref maxy, yy);
								_x_2d_mindist = maxy - miny;
								ym = (yy - miny) / _x_2d_mindist;
								_x_2d_mindist = _x_2d_mindist * ratio;
								if (_x_2d_mindist < y_3d_mindist)
									_x_2d_mindist = y_3d_mindist;
								miny = yy - ym * _x_2d_mindist;
								maxy = miny + _x_2d_mindist;
								PostChangeAxis(_chart.PrimaryY2Axis, ref miny, ref maxy);
								e2.MinY2 = miny;
								e2.MaxY2 = maxy;
							}
						}
						_chart.OwnerChart.OnTransform(this, e2);
					}
					catch
					{
						ResetLimits();
						_chart.OwnerChart.Repaint = true;
					}
				}
				// Updated even when dy is zero, so each move is measured from the previous event.
				_ptOld.X = me.X;
				_ptOld.Y = me.Y;
			}
		}

		private Rectangle getScreenRect(Rectangle r)
		{
			// get screen coordinates
			Rectangle rc = _chart.OwnerChart.RectangleToScreen(r);
			// Screen coordinates are multiplied by the display scale before DrawReversibleFrame
			// receives them.
			float scale = ChartImageBlitter.GetDisplayScale();
			rc.X = (int)(rc.X * scale);
			rc.Y = (int)(rc.Y * scale);
			rc.Height = (int)(rc.Height * scale);
			rc.Width = (int)(rc.Width * scale);
			return rc;
		}

		private void OnZoomMouseMove(EventArgs e)
		{
			if (!_interacting)
				return;
			System.Windows.Forms.MouseEventArgs me = null;
			if(e is System.Windows.Forms.MouseEventArgs)
				me = (System.Windows.Forms.MouseEventArgs)e;

			if (me != null)
			{
				// DrawReversibleFrame inverts pixels, so drawing the previous frame again erases
				// it before the new one is drawn.
				Rectangle oldRect = selectionRect;
				if (!selectionRect.IsEmpty)
					ControlPaint.DrawReversibleFrame(getScreenRect(selectionRect), _chart.PlotAreaRef.StyleReference.BackColor, FrameStyle.Dashed);

				_ptNew.X = me.X;
				_ptNew.Y = me.Y;
				AxisFlagEnum axisFlag = _actZoom.Axis;
				bool zoomX = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisX) != 0;
				bool zoomY = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisY) != 0;
				bool zoomY2 = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisY2) != 0;

				// make sure it is in the plot area
				if (_ptNew.X > _chart.PlotAreaRef.RightEdge)
					_ptNew.X = _chart.PlotAreaRef.RightEdge;
				if (_ptNew.X < _chart.PlotAreaRef.LeftEdge)
					_ptNew.X = _chart.PlotAreaRef.LeftEdge;
				if (_ptNew.Y < _chart.PlotAreaRef.TopEdge)
					_ptNew.Y = _chart.PlotAreaRef.TopEdge;
				if (_ptNew.Y > _chart.PlotAreaRef.BottomEdge)
					_ptNew.Y = _chart.PlotAreaRef.BottomEdge;

				// is the horizontal direction not zoomed? if so, use boundary x values
				if (zoomX == _chart.InvertedAxes)
				{
					_ptNew.X = _chart.PlotAreaRef.RightEdge;
					_ptStop.X = _chart.PlotAreaRef.LeftEdge;
				}
				// is the vertical direction not zoomed? if so, use boundary y values
				if ((!zoomY2 && !zoomY ) == !_chart.InvertedAxes)
				{
					_ptNew.Y = _chart.PlotAreaRef.TopEdge;
					_ptStop.Y = _chart.PlotAreaRef.BottomEdge;
				}

				// Normalized so Width and Height stay non-negative whichever way the mouse is
				// dragged.
				selectionRect.X = Math.Min(_ptNew.X, _ptStop.X);
				selectionRect.Width = Math.Abs(_ptNew.X - _ptStop.X);
				selectionRect.Y = Math.Min(_ptNew.Y, _ptStop.Y);
				selectionRect.Height = Math.Abs(_ptNew.Y - _ptStop.Y);

				// draw rubber band
				if (_tracker != null && (_appearance & InteractionAppearance.Rubberband) > 0)
				{
					using(Graphics g = _chart.OwnerChart.CreateGraphics())
					{
						if (!selectionRect.IsEmpty)
						{
							RectangleF r1, r2;
							r1 = oldRect;
							r2 = selectionRect;
							// Only the area covered by one rectangle but not both needs
							// repainting. The tracker restores it from its copy of the chart
							// image, and the new rectangle is then shaded inside that clip.
							var rclip = RectangleF.Union(r1, r2);
							Region region = new Region(rclip);
							rclip = RectangleF.Intersect(oldRect, selectionRect);
							region.Exclude(rclip);
							if (_tracker != null)
								_tracker.CopyRegion(g, region);
							
							g.Clip = region;
							// Without a second back colour, a 32-alpha black is used on bright
							// backgrounds (brightness above 0.5) and a 32-alpha white otherwise.
							Color shade = _chart.PlotAreaRef.StyleReference.BackColor2;
							if (shade.IsEmpty)
							{
								if (_chart.PlotAreaSetting.StyleReference.BackColor.GetBrightness() > 0.5)
									shade = Color.FromArgb(32,  Color.Black); 
								else
									shade = Color.FromArgb(32,  Color.White); 
							}
							using (SolidBrush b = new SolidBrush(shade))
							{
								g.FillRectangle(b, selectionRect);
							}
							g.ResetClip();
						}
					}
				}
				
                // The new dashed frame is drawn last, over the shading.
                var zoomRect = getScreenRect(this.selectionRect);
				ControlPaint.DrawReversibleFrame(zoomRect, _chart.PlotAreaRef.StyleReference.BackColor, FrameStyle.Dashed);
			}
		}

		private void ProcessZoomMouseUp()
		{
			// Cleared on every release, even when no zoom is applied.
			selectionRect = Rectangle.Empty;
			// there must be two different points
			if ((_ptNew.X == _ptOld.X) && (_ptNew.Y == _ptOld.Y))
				return;

			// These locals hide the saved-limit fields of the same names; x1..y2 receive the two
			// corners' data coordinates.
			double x1, y1, x2, y2, x, y;
			x1 = y1 = x2 = y2 = 0;

			// axis flag defines which axis should be zoomed
			AxisFlagEnum axisFlag = _actZoom.Axis;
			bool zoomX = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisX) != 0;
			bool zoomY = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisY) != 0;
			bool zoomY2 = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisY2) != 0;
			bool processZoomForX = false;
			
			var e = GetOldLimits();
			try
			{
				// _ptNew is the release point and _ptOld the press point stored by BeginAction.
				if ((zoomX || zoomY) && _chart.OwnerChart.ChartGroups[0].CoordToDataCoord(_ptNew.X, _ptNew.Y, ref x1, ref y1) && 
					_chart.OwnerChart.ChartGroups[0].CoordToDataCoord(_ptOld.X, _ptOld.Y, ref x2, ref y2))
				{
					// Caps the number of widening passes.
					var loops = 5;

					if (zoomX)
					{
						x = Math.Min(x1, x2);
						y = Math.Max(x1, x2);
						PreChangeAxis(_chart.PrimaryXAxis, ref x, ref y);
						// A span at or below the minimum is widened and checked again. Example: x
						// = y = 10 with a minimum of 0.5 gives 9.75..10.5 on the first pass, and
						// its span of 0.75 passes the next check.
						do
						{
							x2 = y - x;
							if (x2 <= x_2d_mindist)
							{
								x -= ((x_2d_mindist - x2) * 0.5);
								y += x_2d_mindist;
							}
						} while (x2 <= x_2d_mindist && loops-- > 0);
						// If the range is still too narrow, the zoom is dropped without calling
						// OnTransform and _ptOld is left unchanged.
						if (x2 <= x_2d_mindist)
							return;

						PostChangeAxis(_chart.PrimaryXAxis, ref x, ref y);
						e.MinX = x;
						e.MaxX = y;
						// Marks X as done, so the group 1 branch handles it only when group 0's
						// conversion failed.
						processZoomForX = true;
					}
					if (zoomY)
					{
						loops = 5;
						x = Math.Min(y1, y2);
						y = Math.Max(y1, y2);
						PreChangeAxis(_chart.PrimaryYAxis, ref x, ref y);
						do
						{
							x1 = y - x;
							if (x1 <= y_2d_mindist)
							{
								x -= ((y_2d_mindist - x1) * 0.5);
								y += y_2d_mindist;
							}
						} while (x1 <= y_2d_mindist && loops-- > 0);
						if (x1 <= y_2d_mindist)
							return;
						PostChangeAxis(_chart.PrimaryYAxis, ref x, ref y);
						e.MinY = x;
						e.MaxY = y;
					}
				}

				// process miny2, maxy2
				if ((zoomY2 || zoomX && !processZoomForX))
				{
					// Group 1 supplies the Y2 range, and also the X range when group 0 could not.
					if (_chart.OwnerChart.ChartGroups[1].CoordToDataCoord(_ptNew.X, _ptNew.Y, ref x1, ref y1) && 
						_chart.OwnerChart.ChartGroups[1].CoordToDataCoord(_ptOld.X, _ptOld.Y, ref x2, ref y2))
					{
						var loops = 5;
						if (zoomX && !processZoomForX)
						{
							x = Math.Min(x1, x2);
							y = Math.Max(x1, x2);
							PreChangeAxis(_chart.PrimaryXAxis, ref x, ref y);
							do
							{
								x2 = y - x;
								if (x2 <= x_2d_mindist)
								{
									x -= ((x_2d_mindist - x2) * 0.5);
									y += x_2d_mindist;
								}
							} while (x2 <= x_2d_mindist && loops-- > 0);
							if (x2 <= x_2d_mindist)
								return;
							PostChangeAxis(_chart.PrimaryXAxis, ref x, ref y);
							e.MinX = x;
							e.MaxX = y;
						}
						loops = 5;
						x = Math.Min(y1, y2);
						y = Math.Max(y1, y2);
						PreChangeAxis(_chart.PrimaryY2Axis, ref x, ref y);
						do
						{
							x2 = y - x;
							if (x2 <= y_3d_mindist)
							{
								x -= ((y_3d_mindist - x2) * 0.5);
								y += y_3d_mindist;
							}
						} while (x2 <= y_3d_mindist && loops-- > 0);
						if (x2 <= y_3d_mindist)
							return;
						PostChangeAxis(_chart.PrimaryY2Axis, ref x, ref y);
						e.MinY2 = x;
						e.MaxY2 = y;
					}
				}

				_chart.OwnerChart.OnTransform(this, e);
			}
			catch
			{
				// Restores the saved limits and requests a repaint if the transform throws.
				ResetLimits();
				_chart.OwnerChart.Repaint = true;
			}
			_ptOld.X = _ptNew.X;
			_ptOld.Y = _ptNew.Y;
		}
		
		private void OnRotateMouseMove(EventArgs e)
		{
			if (!_interacting) return;
			System.Windows.Forms.MouseEventArgs me = null;
			if(e is System.Windows.Forms.MouseEventArgs)
				me = (System.Windows.Forms.MouseEventArgs)e;

			if (me != null)
			{
				float dx = me.X - _ptOld.X;
				float dy = me.Y - _ptOld.Y;

				AxisFlagEnum axisFlag = _actRotate.Axis;
				bool rotateX = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisX) != 0;
				bool rotateY = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisY) != 0;
				bool rotateY2 = ChartMath.BitwiseAnd((int)axisFlag, (int)AxisFlagEnum.AxisY2) != 0;

				// Horizontal drag changes Rotation: the Y flags govern it normally, the X flag
				// when axes are inverted.
				if (dx != 0 &&
					(rotateY || rotateY2) && !_chart.InvertedAxes ||
					(rotateX && _chart.InvertedAxes))
				{
					// Example: with a height of 300, dx 30 gives a delta of -18 degrees.
					double delta = -dx / _chart.Height * 180F;
					_chart.PlotAreaSetting.view3D.Rotation += ChartMath.TruncateDouble(delta);
				}
				if (dy != 0)
				{
					if (rotateX && !_chart.InvertedAxes ||
						(rotateY || rotateY2) && _chart.InvertedAxes)
					{
						// Vertical drag changes Elevation scaled by width: a width of 400 and dy
						// 20 give 9 degrees.
						double delta = dy / _chart.Width * 180F;
						_chart.PlotAreaSetting.view3D.Elevation += ChartMath.TruncateDouble(delta);
					}
				}
			}
			// _ptNew already holds this event's point, set by the MouseMove handler, so the next
			// delta starts here.
			_ptOld.X = _ptNew.X;
			_ptOld.Y = _ptNew.Y;
		}
		
		private void Construct()
		{
			// create rotate action
			_actRotate = new RotateAction(MouseButtons.Left, Keys.None);
			_actions.Add(_actRotate);

			// create scale action
			_actScale = new ScaleAction(MouseButtons.Left, Keys.Control);
			_actions.Add(_actScale);

			// create translation action
			_actTranslate = new TranslateAction(MouseButtons.Left, Keys.Shift);
			_actions.Add(_actTranslate);

			// create zoom action
			_actZoom = new ZoomAction(MouseButtons.Left, Keys.Alt);
			_actions.Add(_actZoom);
			
			// Re-applies those defaults and sets every axis flag to AxesXY.
			SetDefaultSetting();
		}

		private void SetDefaultSetting()
		{
			_actTranslate.Axis = AxisFlagEnum.AxesXY;
			_actTranslate.Modifier = Keys.Shift;
			_actTranslate.MouseButton = MouseButtons.Left;
			_actScale.Axis = AxisFlagEnum.AxesXY;
			_actScale.Modifier = Keys.Control;
			_actScale.MouseButton = MouseButtons.Left;
			_actZoom.Axis = AxisFlagEnum.AxesXY;
			_actZoom.Modifier = Keys.Alt;
			_actZoom.MouseButton = MouseButtons.Left;
			_actRotate.Axis = AxisFlagEnum.AxesXY;
			_actRotate.Modifier = Keys.None;
			_actRotate.MouseButton = MouseButtons.Left;
		}

		private bool IsDefaultSetting()
		{
			// Must list the same values as SetDefaultSetting, since IsDefault and the
			// ShouldSerialize methods rely on it.
			return 
			(_actTranslate.Axis == AxisFlagEnum.AxesXY &&
				_actTranslate.Modifier == Keys.Shift &&
				_actTranslate.MouseButton == MouseButtons.Left
			&&
			_actScale.Axis == AxisFlagEnum.AxesXY &&
				_actScale.Modifier == Keys.Control &&
				_actScale.MouseButton == MouseButtons.Left
			&&
			_actZoom.Axis == AxisFlagEnum.AxesXY &&
				_actZoom.Modifier == Keys.Alt &&
				_actZoom.MouseButton == MouseButtons.Left
			&&
			_actRotate.Axis == AxisFlagEnum.AxesXY &&
				_actRotate.Modifier == Keys.None &&
				_actRotate.MouseButton == MouseButtons.Left);
		}
		#region ** Event Listeners
		private void behaviorFormMouseDown(object sender, System.Windows.Forms.MouseEventArgs e )
		{
			// Presses outside the plot area bounds start nothing.
			if (!_chart.PlotAreaRef.Bounds.Contains(e.X, e.Y))
				return;

			ActionResult action = _actions.Execute(e);
			// block user's 2d interactions for 3d chart
			if (action != ActionResult.Rotate && _chart.OwnerChart.ChartGroups.AnyIs3DActive)
				return;

			if (action != ActionResult.None)
				BeginAction(action, e);
		}

		private void behaviorFormMouseUp( object sender, System.Windows.Forms.MouseEventArgs e )
		{
			if (_mouseAction != ActionResult.None)
				EndAction(e);
		}

		private void behaviorFormMouseMove(object sender, System.Windows.Forms.MouseEventArgs e )
		{
			// Recorded on every move, even when idle, because BeginAction and OnRotateMouseMove
			// read _ptNew.
			_ptNew.X = e.X;
			_ptNew.Y = e.Y;
			if (_mouseAction != ActionResult.None)
				ProcessMouseMove(e);
		}
		#endregion 
	}

	/// <summary>
	/// Base class of the interaction actions of a chart object.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class Action : ICloneable
	{
		/// <summary>
		/// Clone matches on this name; it is set only through the constructors.
		/// </summary>
		internal string actionName;
		internal ActionResult actionKind;

		/// <summary>
		/// Gets the name of the action.
		/// </summary>
		[LocalizedDescription("Gets the name of the action.")]
		public string Name { get { return actionName; } }
		/// <summary>
		/// Gets or sets the mouse button that starts this action.
		/// </summary>
		[LocalizedDescription("Gets or sets the mouse button that starts this action.")]
		public MouseButtons MouseButton { get { return m_button; } set { m_button =  value; } }
		/// <summary>
		/// Gets or sets the key modifier.
		/// </summary>
		[LocalizedDescription("Gets or sets the key modifier.")]
		[TypeConverter(typeof(KeysStandardValuesConverter))]
		[Editor(typeof(C1.Win.C1ChartBase.FlagEditor), typeof(UITypeEditor))]
		public Keys Modifier { get { return m_modifier; } set { m_modifier = value; } }
		/// <summary>
		/// Gets or sets the axis or axes that will be used in transformation action.
		/// </summary>
		[LocalizedDescription("Gets or sets the axis or axes that will be used in transformation action.")]
		public AxisFlagEnum Axis { get { return m_axis; } set { m_axis = value; } }

		object ICloneable.Clone()
		{
			// Builds the subclass matching actionName with the same button, modifier and axis; an
			// unrecognized name returns null.
			Action action = null;
			switch (actionName)
			{
				case "Translate":	action = new TranslateAction(m_button, m_modifier);	break;
				case "Scale":		action = new ScaleAction(m_button, m_modifier);	break;
				case "Zoom":		action = new ZoomAction(m_button, m_modifier);	break;
				case "Rotate":		action = new RotateAction(m_button, m_modifier);	break;
				default: return null;
			}
			action.m_axis = this.Axis;
			return action;
		}

		/// <summary>
		/// The axis or axes to be included while performing this action.
		/// </summary>
		protected AxisFlagEnum m_axis = AxisFlagEnum.AxesXY;
		/// <summary>
		/// The allowed <see cref="MouseButton"/> to perform this action.
		/// </summary>
		protected System.Windows.Forms.MouseButtons m_button;
		/// <summary> The allowed <see cref="Modifier"/> to perform this action. </summary>
		protected System.Windows.Forms.Keys m_modifier;

		internal Action() { }
		internal Action(string name, MouseButtons allowedMouseButton, ActionResult actType)
		{
			actionName = name;
			actionKind = actType;
			m_button = allowedMouseButton; 
		}

		internal Action(string name, System.Windows.Forms.MouseButtons allowedMouseButton, 
			Keys allowedModifier, ActionResult actType)
		{
			actionName = name;
			actionKind = actType;
			m_button = allowedMouseButton;
			m_modifier = allowedModifier;
		}

		private bool EqualsModifier()
		{
			// Exact comparison: holding Control+Shift matches neither the Control action nor the
			// Shift action.
			return m_modifier == Control.ModifierKeys;
		}

		internal ActionResult MatchAction(EventArgs e)
		{
			MouseEventArgs me = null;
			if(e is System.Windows.Forms.MouseEventArgs)
				me = (System.Windows.Forms.MouseEventArgs)e;

			// Both the button and the current modifier keys must match; otherwise the result is
			// None.
			if (me != null && m_button == me.Button && EqualsModifier())
			{
				return actionKind;
			}
			else
			{
				return ActionResult.None;
			}
		}

		/// <summary>
		/// Gets string value of the action.
		/// </summary>
		public override string ToString() { return String.Format("{0};{1};{2}", Axis, Modifier, MouseButton); }

		internal void ParseSettings(string s)
		{
			try
			{
				// Parses the ToString format case-insensitively, for example "AxesXY;Shift;Left".
				string[] values = s.Split(new char[1] { ';' });
				// Fields are assigned one by one, so if a later part fails, earlier ones keep
				// their new values; the exception is swallowed.
				this.m_axis = (AxisFlagEnum)Enum.Parse(typeof(AxisFlagEnum), values[0], true);
				this.m_modifier = (Keys)Enum.Parse(typeof(Keys), values[1], true);
				this.m_button = (MouseButtons)Enum.Parse(typeof(MouseButtons), values[2], true);
			}
			catch
			{
			}
		}
	}
}
