/*
 * Adds mouse-driven editing on top of a chart. Hovering classifies the point as a region, a label,
 * a label anchor or a data series, and painting then outlines the hit element and shows a floating
 * element toolbar beside it. One constructor hooks only the designer control's Click, and the
 * other hooks the chart's own mouse events for run-time use; both call Init, which builds the two
 * toolbars and subscribes to painting and change events. GetHitTest is the hub: it stores the
 * hovered region in m_drag_area and r_bound, updates the label and series trackers, and sets the
 * status text, and clicks, drags and toolbar commands later act on that stored state. Mouse down,
 * move and up drive a label drag that commits only on release, and most chart edits are made
 * inside IncrementUpdateDepth/DecrementUpdateAndInvalidate and reported through NotifyChanges.
 */
namespace C1.Win.C1Chart.Designer
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing.Drawing2D;
	using C1.Win.C1ChartBase.Designer;
	using ComponentModel = System.ComponentModel.Design;
	using Label = C1.Win.C1Chart.Label;

	/// <summary>
	/// Provides the interface to the data selection by mouse operation and editing window.</summary>
	/// <definition>
	/// public class DesignerUI : <see cref="C1.Win.C1ChartBase.Designer.BaseDesignerUI"/>
	/// </definition>
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public class DesignerUI : BaseDesignerUI
	{
		#region Internal Classes
		/// <summary>
		/// Which kind of drag DragBegin started. None means no label drag, MoveLabel repositions a
		/// label around its anchor, and MoveAttachPoint moves the anchor itself. DragMove and
		/// DragEnd branch on it, and DragEnd sets it back to None.
		/// </summary>
		private enum DragMode
		{
			None,
			MoveLabel,
			MoveAttachPoint
		}

		/// <summary>
		/// Working copy of a label's placement during a drag. compass and offset are read from the
		/// label at drag start, rewritten by UpdateCompass on every move and copied back only on
		/// release. anchorX and anchorY hold the series and point index that a DataIndex anchor
		/// last snapped to.
		/// </summary>
		private struct LabelDragState
		{
			public LabelCompassEnum compass;
			public int offset;
			public int anchorX;
			public int anchorY;

			/// <summary>
			/// Copies only compass and offset; DragBegin fills the anchor fields separately for
			/// anchor moves.
			/// </summary>
			public void ReadFromLabel(Label l)
			{
				this.compass = l.Compass;
				this.offset = l.Offset;
			}

			/// <summary>
			/// DragEnd calls this inside an update-depth bracket, so the label is redrawn once with
			/// both values applied.
			/// </summary>
			public void WriteToLabel(Label l)
			{
				l.Compass = this.compass;
				l.Offset = this.offset;
			}
		}

		/// <summary>
		/// Tracks the label whose anchor is under the mouse and draws label anchors.
		/// </summary>
		private class LabelHandles
		{
			/// <summary>
			/// Label whose first anchor point is under the mouse, or null. DragBegin reads it to
			/// start an anchor move, and GetHitTest uses it to suppress the series highlight.
			/// </summary>
			public Label selectedLabel;
			private C1Chart chart;

			public LabelHandles(C1Chart chart)
			{
				this.chart = chart;
			}

			/// <summary>
			/// Scans labels in collection order and takes the first whose anchor lies strictly
			/// within a 5-pixel radius, because the squared distance must be below 25. For example,
			/// a mouse 3 px right and 4 px down gives 9 + 16 = 25 and misses. Returns true only
			/// when the hovered label changes, including a change to null, so callers repaint only
			/// on transitions.
			/// </summary>
			public bool UpdateHoveredLabel(int x, int y)
			{
				Label hit = null;
				LabelsCollection labels = chart.ChartLabels.LabelsCollection;
				for (int i = 0; i < labels.Count; i++)
				{
					Point anchor = labels[i].State.anchorPoints[0];
					float dx = anchor.X - x;
					float dy = anchor.Y - y;
					if (dx * dx + dy * dy < 25f)
					{
						hit = labels[i];
						break;
					}
				}
				if (selectedLabel != hit)
				{
					selectedLabel = hit;
					return true;
				}
				return false;
			}

			public void DrawSelectedLabel(Graphics g)
			{
				this.DrawLabelAnchor(g, selectedLabel);
			}

			/// <summary>
			/// Draws a 10-pixel circle and a 14-pixel cross at the anchor, then selection handles
			/// around the label bounds. An anchor with int.MinValue in either coordinate draws
			/// nothing.
			/// </summary>
			public void DrawLabelAnchor(Graphics g, Label l)
			{
				if (l != null)
				{
					Point anchor = l.State.anchorPoints[0];
					if (anchor.X != int.MinValue && anchor.Y != int.MinValue)
					{
						Pen pen = SystemPens.ControlText;
						g.DrawEllipse(pen, anchor.X - 5, anchor.Y - 5, 10, 10);
						g.DrawLine(pen, anchor.X - 7, anchor.Y, anchor.X + 7, anchor.Y);
						g.DrawLine(pen, anchor.X, anchor.Y - 7, anchor.X, anchor.Y + 7);
						SelectionFrame.DrawHandles(g, ((C1.Win.C1ChartBase.baseChartRect)l.State).Bounds);
					}
				}
			}
		}

		/// <summary>
		/// Tracks the data series under the mouse and draws its highlight.
		/// </summary>
		private class SeriesHighlighter
		{
			private C1Chart chart;
			/// <summary>
			/// GroupIndex and SeriesIndex identify the highlighted series, and -1 means none; both
			/// must be set for HasSeriesHighlight.
			/// </summary>
			public int GroupIndex = -1;
			public int SeriesIndex = -1;
			public int PointIndex = -1;

			public SeriesHighlighter(C1Chart chart)
			{
				this.chart = chart;
			}

			/// <summary>
			/// Recomputes the series under (x, y) and returns true only if the highlight changed.
			/// With clear set, it drops any highlight without hit-testing. Inside the plot area,
			/// groups are tried in order and the first hit wins. Inside the legend, a series counts
			/// only when the point is also within that series' ViewBounds. If neither area hits,
			/// the highlight is reset to -1.
			/// </summary>
			public bool UpdateHighlight(int x, int y, bool clear)
			{
				if (clear)
				{
					if (!HasSeriesHighlight)
					{
						return false;
					}
					GroupIndex = -1;
					SeriesIndex = -1;
					return true;
				}

				if (chart.ChartAreaCore.PlotAreaRef.Bounds.Contains(x, y))
				{
					for (int i = 0; i < chart.ChartGroups.ChartGroupsCollection.Count; i++)
					{
						int series = -1;
						ChartGroup group = chart.ChartGroups[i];
						bool hit = false;
						// Area charts, and histograms whose point mapper holds pending or built
						// point sets, are hit-tested as filled regions with HitTestSeries; every
						// other type goes through HitTestLine.
						bool isFilledHistogram = group.ChartType == Chart2DTypeEnum.Histogram && group.plotEngine != null &&
							(((ChartPointMapper)group.plotEngine).Pending != null || ((ChartPointMapper)group.plotEngine).PointSets != null);
						if (group.ChartType == Chart2DTypeEnum.Area || isFilledHistogram)
						{
							hit = HitTester.HitTestSeries(group, x, y, ref series);
						}
						else
						{
							hit = HitTester.HitTestLine(group, x, y, 3, ref series);
						}
						if (hit)
						{
							// A change is reported only when the hit differs from the stored one;
							// in both cases, later groups are not scanned.
							if (GroupIndex != i || SeriesIndex != series)
							{
								GroupIndex = i;
								SeriesIndex = series;
								return true;
							}
							return false;
						}
					}
				}
				else if (chart.Legend.baseLegend.Bounds.Contains(x, y))
				{
					int group = -1;
					int series = -1;
					if (chart.Legend.SeriesFromCoord(x, y, ref group, ref series) && chart.ChartGroups[group].ChartData[series].ViewBounds.Contains(x, y))
					{
						if (GroupIndex != group || SeriesIndex != series)
						{
							GroupIndex = group;
							SeriesIndex = series;
							return true;
						}
						return false;
					}
				}

				// No hit anywhere: clear the previous highlight, reporting a change only if there
				// was one.
				if (GroupIndex != -1 || SeriesIndex != -1)
				{
					GroupIndex = -1;
					SeriesIndex = -1;
					return true;
				}
				return false;
			}

			/// <summary>
			/// Draws handles on every element of the highlighted series, choosing the shape by
			/// chart type, and then frames its legend entry when the legend is visible. The index
			/// check against the group's series count makes a stale index draw nothing after the
			/// series list shrinks.
			/// </summary>
			public void DrawHighlight(Graphics g)
			{
				if (GroupIndex == -1 || SeriesIndex == -1)
				{
					return;
				}
				ChartGroup group = chart.ChartGroups[GroupIndex];
				if (SeriesIndex >= group.ChartData.SeriesList.Count)
				{
					return;
				}
				ChartDataSeries series = group.ChartData[SeriesIndex];
				Rectangle plot = chart.ChartAreaCore.PlotAreaRef.Bounds;
				// Points up to 2 pixels outside the plot bounds still get handles, so markers
				// lying on the plot edge are included.
				plot.Inflate(2, 2);
				Chart2DTypeEnum chartType = group.ChartType;
				// Bars drawn with the cylinder appearance use the point-handle branch instead of
				// rectangle handles.
				if (group.Bar.Appearance == BarAppearanceEnum.Cylinder)
				{
					chartType = Chart2DTypeEnum.XYPlot;
				}

				switch (chartType)
				{
					// Point-based types get a 14-pixel handle box around each data point whose
					// pixel position falls inside the widened plot.
					case Chart2DTypeEnum.XYPlot:
					case Chart2DTypeEnum.Polar:
					case Chart2DTypeEnum.Radar:
					case Chart2DTypeEnum.Bubble:
					case Chart2DTypeEnum.Step:
						{
							int count = series.PointData.Length;
							for (int i = 0; i < count; i++)
							{
								int px = -1;
								int py = -1;
								if (group.DataIndexToCoord(SeriesIndex, i, ref px, ref py) && plot.Contains(px, py))
								{
									this.DrawPointHandles(g, px, py);
								}
							}
						}
						break;
					case Chart2DTypeEnum.Bar:
					case Chart2DTypeEnum.HiLo:
					case Chart2DTypeEnum.HiLoOpenClose:
					case Chart2DTypeEnum.Candle:
					case Chart2DTypeEnum.Gantt:
						{
							int count = series.PointData.Length;
							for (int i = 0; i < count; i++)
							{
								RectangleF r = group.GetDataRect(SeriesIndex, i);
								// Empty rectangles are skipped. A Gantt rectangle is still drawn
								// when it merely differs from RectangleF.Empty, for example (10,
								// 20, 0, 8), a bar with zero width but a real location.
								if (!r.IsEmpty || r != RectangleF.Empty && chartType == Chart2DTypeEnum.Gantt)
								{
									// Each rectangle grows by 3 pixels per side, so the handles
									// sit just outside the bar rather than on its border.
									r.Inflate(3f, 3f);
									this.DrawRectHandles(g, r);
								}
							}
						}
						break;
					// Each pie slice gets a line from its data rectangle's location to the point
					// coordinate, with a handle at both ends. A slice is skipped when its location
					// is (0, 0) or its size is 0×0.
					case Chart2DTypeEnum.Pie:
						{
							int count = series.PointData.Length;
							for (int i = 0; i < count; i++)
							{
								RectangleF r = group.GetDataRect(SeriesIndex, i);
								if (!r.Location.IsEmpty && !r.Size.IsEmpty)
								{
									int px = -1;
									int py = -1;
									if (group.DataIndexToCoord(SeriesIndex, i, ref px, ref py))
									{
										this.DrawLineHandles(g, r.X, r.Y, px, py);
									}
								}
							}
						}
						break;
					case Chart2DTypeEnum.Area:
					case Chart2DTypeEnum.Histogram:
						{
							// Area and histogram outlines come from the rendered segments held by
							// the plot engine. Every segment whose Index matches the highlighted
							// series has its polygon outlined, scanning from the last segment to
							// the first.
							ChartPointMapper mapper = group.plotEngine as ChartPointMapper;
							if (mapper.Shapes != null && mapper.Shapes.Count != 0)
							{
								for (int i = mapper.Shapes.Count - 1; i >= 0; i--)
								{
									ChartSeriesRenderer.PointSegment segment = mapper.Shapes[i] as ChartSeriesRenderer.PointSegment;
									if (segment != null && segment.Index == SeriesIndex)
									{
										this.DrawPolygonHandles(g, segment.Points);
									}
								}
							}
						}
						break;
				}

				// The legend entry frame is the series' ViewBounds narrowed by 4 pixels on each
				// side, so it is 8 pixels narrower in total.
				if (chart.Legend.Visible)
				{
					Rectangle legendRect = series.ViewBounds;
					legendRect.Inflate(-4, 0);
					this.DrawRectHandles(g, legendRect);
				}
			}

			/// <summary>
			/// Outlines the polygon and puts a white 4×4 square with an outline on every vertex.
			/// </summary>
			private void DrawPolygonHandles(Graphics g, PointF[] points)
			{
				Pen pen = SystemPens.ControlText;
				Brush brush = Brushes.White;
				g.DrawPolygon(pen, points);
				foreach (PointF p in points)
				{
					g.FillRectangle(brush, p.X - 2f, p.Y - 2f, 4f, 4f);
					g.DrawRectangle(pen, p.X - 2f, p.Y - 2f, 4f, 4f);
				}
			}

			/// <summary>
			/// Draws the segment and a white 4×4 handle centred on each end.
			/// </summary>
			private void DrawLineHandles(Graphics g, float x1, float y1, float x2, float y2)
			{
				Pen pen = SystemPens.ControlText;
				Brush brush = Brushes.White;
				g.DrawLine(pen, x1, y1, x2, y2);
				g.FillRectangle(brush, x1 - 2f, y1 - 2f, 4f, 4f);
				g.DrawRectangle(pen, x1 - 2f, y1 - 2f, 4f, 4f);
				g.FillRectangle(brush, x2 - 2f, y2 - 2f, 4f, 4f);
				g.DrawRectangle(pen, x2 - 2f, y2 - 2f, 4f, 4f);
			}

			/// <summary>
			/// Draws the rectangle and a white 4×4 handle centred on each of its four corners.
			/// </summary>
			private void DrawRectHandles(Graphics g, RectangleF r)
			{
				Pen pen = SystemPens.ControlText;
				Brush brush = Brushes.White;
				g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
				g.FillRectangle(brush, r.Left - 2f, r.Top - 2f, 4f, 4f);
				g.DrawRectangle(pen, r.Left - 2f, r.Top - 2f, 4f, 4f);
				g.FillRectangle(brush, r.Left - 2f, r.Bottom - 2f, 4f, 4f);
				g.DrawRectangle(pen, r.Left - 2f, r.Bottom - 2f, 4f, 4f);
				g.FillRectangle(brush, r.Right - 2f, r.Bottom - 2f, 4f, 4f);
				g.DrawRectangle(pen, r.Right - 2f, r.Bottom - 2f, 4f, 4f);
				g.FillRectangle(brush, r.Right - 2f, r.Top - 2f, 4f, 4f);
				g.DrawRectangle(pen, r.Right - 2f, r.Top - 2f, 4f, 4f);
			}

			/// <summary>
			/// Builds a 14×14 box centred on the point; for example, (100, 50) gives a box from
			/// (93, 43) to (107, 57).
			/// </summary>
			private void DrawPointHandles(Graphics g, int x, int y)
			{
				RectangleF r = new RectangleF(x - 7, y - 7, 14f, 14f);
				this.DrawRectHandles(g, r);
			}

			/// <summary>
			/// chart_Click uses this to send a legend click to series editing instead of text
			/// editing, and GetHitTest uses it to report the point as editable.
			/// </summary>
			public bool HasSeriesHighlight
			{
				get
				{
					return GroupIndex != -1 && SeriesIndex != -1;
				}
			}
		}
		#endregion Internal Classes

		#region Field
		/// <summary>
		/// Set only by the design-time constructor and cleared by Dispose. It is null in run-time
		/// mode, where fm_chart holds the chart instead.
		/// </summary>
		private ChartDesigner m_designer;
		/// <summary>
		/// Region under the mouse as last classified by GetHitTest. Click handling, toolbar button
		/// states, status text, the selection and the wizard start page all switch on it.
		/// MouseLeave and DragMove reset it to None.
		/// </summary>
		private ChartRegionEnum m_drag_area;
		private C1Chart fm_chart;
		/// <summary>
		/// Series hover tracker; its GroupIndex and SeriesIndex choose the series that chart_Click
		/// opens in the data editor.
		/// </summary>
		private SeriesHighlighter m_LegendsEditor;
		/// <summary>
		/// Whether the text editor window is open.
		/// </summary>
		private bool editorDataSeries;

		//----- Chart ---------------
		ContextMenuStrip m_chartMenu; 
		private ContextMenuStrip dataMenu;
		private ContextMenuStrip tipMenu;
		private ContextMenuStrip tipMenu1;
		/// <summary>
		/// True while a menu set up through InitializeContextMenu is open; GetHitTest returns early
		/// so hovering does not move the selection the menu acts on.
		/// </summary>
		private bool m_menu;
		ContextMenuStrip m_compassMenu;
		/// <summary>
		/// Axis captured when the compass menu opens. menu_item_Click applies compass items to it
		/// in preference to m_rect and then clears it.
		/// </summary>
		private Axis m_axis;
		//----- Labels ---------------
		private Label m_LabelForSelection;
		ContextMenuStrip m_utility;
		ContextMenuStrip m_labelsEditorMenu;
		/// <summary>
		/// Label being dragged, set by DragBegin and cleared by DragEnd. While it is null,
		/// MouseHover is allowed to clear m_dragging.
		/// </summary>
		private Label dragLabel;
		/// <summary>
		/// Snapshot of the whole chart taken at the start of a MoveLabel drag. DragMove draws it
		/// every step to erase the previous feedback before drawing the new one.
		/// </summary>
		private Bitmap frontbitmap;
		private DragMode m_dragLabelFlag;
		private LabelDragState m_draglabelinfo;
		/// <summary>
		/// True while the mouse is over the chart; together with m_inUI it makes PaintAdornments
		/// draw a dashed border in run-time mode.
		/// </summary>
		private bool m_enter;
		private LabelHandles m_LabelsEditor;
		private ChartWizard2Form wizform;
		/// <summary>
		/// Axis matching m_drag_area, refreshed by DisplaySelection during painting and null for
		/// non-axis regions.
		/// </summary>
		private Axis m_selaxis;
		/// <summary>
		/// Series whose legend label the open text editor is changing. When set,
		/// EditorLabel_Closing writes to it instead of the element text, then clears it.
		/// </summary>
		private ChartDataSeries ch_cs;

		/// <summary>
		/// Selection frame drawn around r_bound; its area also counts as toolbar space in
		/// GetHitTest.
		/// </summary>
		private SelectionFrame s_ChipTips = new SelectionFrame();
		/// <summary>
		/// Bounds of the hovered element from the last hit test. A change restarts the popup timer
		/// and hides the element toolbar, and SelectedLabel finds the label at its centre.
		/// </summary>
		private Rectangle r_bound = Rectangle.Empty;
		/// <summary>
		/// Screen position of the mouse when the drag began; every drag delta is measured from it.
		/// </summary>
		private Point m_mousepos = Point.Empty;
		/// <summary>
		/// Last drag frame drawn. For anchor moves it is a reversible screen frame, so it must be
		/// drawn once more to erase it before the next one.
		/// </summary>
		private Rectangle m_dragFrame = Rectangle.Empty;
		/// <summary>
		/// Screen point of the reversible cross drawn during an anchor move, or Point.Empty when
		/// none is on screen.
		/// </summary>
		private Point dragmark = Point.Empty;

		#endregion


		#region public
		/// <summary>
		/// Initializes designer's User interface.
		/// </summary>
		protected void Init()
		{
			// The trackers and toolbars need the chart, so Init runs after the constructor has set
			// m_designer or fm_chart, which m_chart reads.
			this.m_LegendsEditor = new SeriesHighlighter(m_chart);
			this.m_LabelsEditor = new LabelHandles(m_chart);
			toolTip = new BaseDesignerUI.ToolTipHelper(this);

			// GetHitTest stops and restarts this timer, running at PopupTime, whenever the hovered
			// element changes.
			m_timer.Tick += new System.EventHandler(this.timer_Tick);
			m_timer.Interval = PopupTime;
			this.InitializeToolbar();

			// The series highlight is drawn from ResetRequested and the adornments from Paint.
			// ChartChanged only flags the gallery buttons for a refresh at the next toolbar
			// layout.
			m_chart.ResetRequested += new System.Windows.Forms.PaintEventHandler(this.chart_Paint);
			m_chart.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintChart_TD);
			m_chart.ChartChanged += new System.EventHandler(this.fm_chart_ChunkBoundsInvalidated);
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="DesignerUI"/> class.
		/// </summary>
		/// <param name="designer">The <see cref="ChartDesigner"/> instance for the designer's UI.</param>
		internal DesignerUI(ChartDesigner designer)
		{
			m_basedesigner = designer; // assign the base class variable
			m_designer = designer;
			// At design time only Click is hooked here; the mouse move, down and up handlers are
			// not subscribed in this mode.
			m_designer.Control.Click += new System.EventHandler(this.chart_Click);

			this.Init();
		}

		/// <summary>
		/// Draw DataSelection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chart_Paint(object sender, PaintEventArgs e)
		{
			// In web mode the highlight is not drawn from this event.
			if (!m_isweb) this.Draw_DataSelection(e.Graphics);
		}

		/// <summary>
		/// Draws DataSelection
		/// </summary>
		/// <param name="g"></param>
		protected void Draw_DataSelection(System.Drawing.Graphics g)
		{
			// m_drawUI also gates PaintChart_TD. Adornments appear only when the chart is selected
			// in the designer (always at run time) and no drag is under way, except in web mode,
			// where a drag does not hide them.
			m_drawUI = dragging_isenable && (!m_dragging || m_isweb);
            if (m_drawUI)
            {
                m_LegendsEditor.DrawHighlight(g);
            }
		}

		void fm_chart_ChunkBoundsInvalidated(object sender, EventArgs e)
		{
			// Only raises the flag; UpdateGallery does the work when the main toolbar next lays
			// out.
			m_updateGallery = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DesignerUI"/> class.
		/// </summary>
		/// <param name="chart">The <see cref="C1Chart"/> to link with.</param>
		public DesignerUI(C1Chart chart)
		{
			// Run-time mode: the chart itself supplies mouse events, and because m_runtime is set,
			// Dispose later removes these handlers.
			m_runtime = true;
			m_basechart = chart;

			fm_chart = chart;
			fm_chart.Click			+= new System.EventHandler(this.chart_Click);
			fm_chart.MouseMove		+= new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);
			fm_chart.MouseEnter		+= new System.EventHandler(this.MouseEnter);
			fm_chart.MouseLeave		+= new System.EventHandler(this.MouseLeave);
			fm_chart.MouseDown		+= new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			fm_chart.MouseUp		+= new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);

			this.Init();
		}
		/// <summary>
		/// Releases the resources used by the DesignerUI.
		/// </summary>
		public override void Dispose()
		{
			// Unsubscribing with newly built delegates works because delegates compare equal by
			// target and method.
			if (m_chart != null)
			{
				m_chart.Paint -= new System.Windows.Forms.PaintEventHandler(this.PaintChart_TD);
			}
			if (m_runtime)
			{
				if (fm_chart != null)
				{
					fm_chart.Click		-= new System.EventHandler(this.chart_Click);
					fm_chart.MouseMove	-= new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);
					fm_chart.MouseEnter	-= new System.EventHandler(this.MouseEnter);
					fm_chart.MouseLeave	-= new System.EventHandler(this.MouseLeave);
					fm_chart.MouseDown	-= new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
					fm_chart.MouseUp	-= new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
					fm_chart = null;
				}
			}
			else
			{
				if (m_designer != null)
				{
					if (m_designer.Control != null)
					{
						m_designer.Control.Click -= new System.EventHandler(this.chart_Click);
					}
					m_designer = null;
				}
			}

			base.Dispose();
		}
    
		/// <summary>
		/// Paints the adornments.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="pe"></param>
		private void PaintChart_TD(object sender, System.Windows.Forms.PaintEventArgs pe)
		{
			// Nothing is painted when the designer disables its UI, in web mode, or when
			// Draw_DataSelection last found drawing disallowed.
			if (m_designer != null && !m_designer.EnableUI) return;
			if (m_isweb) return;

			if (m_drawUI) this.PaintAdornments(pe);
		}
		
		/// <summary>
		/// The events relating to the mouse move.
		/// </summary>
		/// <param name="sender">The event source object.</param>
		/// <param name="e">The EventArgs that contain the event data.</param>
		public void Mouse_Move(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// While dragging, moves feed the drag; otherwise the point is hit-tested, although
			// outside web mode GetHitTest reads the live cursor position instead.
			if (m_dragging)
			{
				this.DragMove(e.X, e.Y);
			}
			else
			{
				Point pt = new Point(e.X, e.Y);
				this.GetHitTest(pt);
			}
		}

		/// <summary>
		/// The events relating to the mouse down.
		/// </summary>
		/// <param name="sender">The event source object.</param>
		/// <param name="e">The MouseEventArgs that contain the event data.</param>
		public void Mouse_Down(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Presses on the main toolbar, or on the element toolbar while it is shown, are left
			// to chart_Click so they do not start a drag.
			if (mainToolbar != null)
			{
				if (mainToolbar.HitBounds.Contains(e.X, e.Y))
				{
					return;
				}
			}
			if (secondaryToolbar != null)
			{
				if (secondaryToolbar.HitBounds.Contains(e.X, e.Y) && m_btn_visible)
				{
					return;
				}
			}

			// DragBegin sets m_dragging even when nothing is under the mouse, which pauses hover
			// tracking and adornments until release.
			this.DragBegin(e.X, e.Y);
		}
		/// <summary>
		/// The events relating to the mouse up.
		/// </summary>
		/// <param name="sender">The event source object.</param>
		/// <param name="e">The MouseEventArgs that contain the event data.</param>
		public void Mouse_Up(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Every release runs DragEnd, which writes the drag result back to the label.
			this.DragEnd(false);
		}
		#endregion

		/// <summary>
		/// At design time this is the designer's control if it is a chart, otherwise null; at run
		/// time it is fm_chart. Many methods return early when it is null.
		/// </summary>
		private C1Chart m_chart { get {
			if (m_designer != null && m_designer.Control != null)
			{
				object evt = m_designer.Control;
				Type t1 = typeof(C1Chart);
				Type t2 = evt.GetType();
				if (t1.IsAssignableFrom(t2)) return (C1Chart)evt;
				return null;
			}
			return fm_chart;} }
		/// <summary>
		/// True when the chart is the selected component in the designer's selection service, and
		/// also when there is no designer or no service, so run-time mode always qualifies.
		/// </summary>
		private bool dragging_isenable { get {
			if (m_designer != null)
			{
				ComponentModel.ISelectionService selSvc = (ComponentModel.ISelectionService)(m_designer as IChartDesigner).GetServiceInternal(typeof(ComponentModel.ISelectionService));
				if (selSvc != null)
				{
					return selSvc.GetComponentSelected(m_designer.Component);
				}
			}
			return true;} }

		#region Event Recieveing
		/// <summary>
		/// Handles a click in priority order. It ignores the click when the designer forbids
		/// changes and swallows one click while m_inUI is set. Next come the toolbar buttons, then
		/// in-place text editing for header, footer, axes and legend, and last the data editor for
		/// a highlighted series.
		/// </summary>
		protected void chart_Click(object sender, System.EventArgs e)
		{
			if (!m_isweb && m_designer != null && !m_designer.CanChangeComponent())
			{
				return;
			}
			toolTip.TipText = "";
			// A click arriving while a menu or dialog has set m_inUI only clears the flag, so the
			// following click is handled normally.
			if (m_inUI)
			{
				m_inUI = false;
				return;
			}

			Point pt = this.GetCursorPosition();

			Rectangle r;
			if (mainToolbar != null)
			{
				r = mainToolbar.HitBounds;
				if (r.Contains(pt))
				{
					mainToolbar.OnButtonEvent(pt);
					return;
				}
			}
			if (secondaryToolbar != null)
			{
				r = secondaryToolbar.HitBounds;
				if (r.Contains(pt) && m_btn_visible)
				{
					secondaryToolbar.OnButtonEvent(pt);
					return;
				}
			}
			C1.Win.C1ChartBase.baseChartRect br = this.Selection;
			if (br != null)
			{
				// The legend goes to text editing only when no series is highlighted; otherwise
				// the click falls through to series editing below.
				if (m_drag_area == ChartRegionEnum.Header ||
					m_drag_area == ChartRegionEnum.Footer ||
					(m_drag_area == ChartRegionEnum.Legend && !m_LegendsEditor.HasSeriesHighlight) ||
					m_drag_area == ChartRegionEnum.XAxis ||
					m_drag_area == ChartRegionEnum.YAxis ||
					m_drag_area == ChartRegionEnum.Y2Axis)
				{
					this.OnBaseRect(br, pt);
					return;
				}
			}

			if (m_LegendsEditor.HasSeriesHighlight)
			{
				// Only groups 0 and 1 have data pages; any other group index opens nothing.
				switch (m_LegendsEditor.GroupIndex)
				{
					case 0:
						this.OnEditData(PropertyPageFlags.Group0Data, m_LegendsEditor.SeriesIndex);
						break;
					case 1:
						this.OnEditData(PropertyPageFlags.Group1Data, m_LegendsEditor.SeriesIndex);
						break;
				}
			}
		}
		/// <summary>
		/// Opens the in-place text editor over the clicked element. A legend click on a series
		/// entry places the editor over that entry's text part and edits the series label. For an
		/// axis, the editor covers the axis with its labels. Otherwise it covers the element bounds
		/// and edits its Text. EditorLabel_Closing commits the result.
		/// </summary>
		void OnBaseRect(C1.Win.C1ChartBase.baseChartRect br, Point pt)
		{
			m_btn_visible = false;
			m_inUI = true;

			TextEditorForm res = new TextEditorForm();

			Rectangle rect = new Rectangle();
			ChartDataSeries cs = null;
			Rectangle r2 = Rectangle.Empty;
			if (m_drag_area == ChartRegionEnum.Legend)
			{
				int dx = -1;
				int jn = -1;
				if (m_chart.Legend.SeriesFromCoord(pt.X, pt.Y, ref dx, ref jn))
				{
					cs = m_chart.ChartGroups[dx].ChartData[jn];
					ch_cs = cs;
					r2 = m_chart.Legend.RectFromSeries(dx, jn);
					// The editor spans from the series' ViewBounds right edge to the entry's right
					// edge. For an entry at X = 10 with width 80 and ViewBounds ending at 30, the
					// width becomes 90 - 30 = 60 and X becomes 30.
					r2.Width = r2.Right - cs.ViewBounds.Right;
					r2.X = cs.ViewBounds.Right;
				}
			}
			res.EditorText = (cs != null) ? cs.Label : br.Text;
			res.EditorFont = br.StyleReference.Font;
			m_crect = br;

			rect = br.Bounds; 
			Axis a = this.SelectedAxis;
			if (a != null)
            {
				rect = a.Core.GetBoundsWithLabels();
            }
			else if (!r2.IsEmpty)
			{
				rect = r2;
			}
			rect = RectangleToScreen(rect);
			res.Location = rect.Location;
			if (a != null && a.Core.IsVertical)
			{
				// For a vertical axis the width and height are swapped: an axis 20 wide and 200
				// tall gives an editor 200 wide and 20 tall at the same top-left corner.
				rect.Size = new System.Drawing.Size(rect.Height, rect.Width);
			}
			res.Size = rect.Size;
			res.Closing += new System.ComponentModel.CancelEventHandler(this.EditorLabel_Closing);
			// While editorDataSeries is set, PaintAdornments skips the main toolbar and
			// Draw_r_bound skips the element toolbar; the repaint takes effect before the editor
			// is shown.
			editorDataSeries = true;
			this.InvalidateNotFireChanged();

			res.ShowModal();
		}

		/// <summary>
		/// The events relating to the mouse entering the control.
		/// </summary>
		/// <param name="sender">The event source object.</param>
		/// <param name="e">The EventArgs that contain the event data.</param>
		public void MouseEnter(object sender, System.EventArgs e)
		{
			m_enter = true;
			this.InvalidateNotFireChanged();
		}

		/// <summary>
		/// Receives a notification that the mouse pointer has remained in the same general location for a period of time.
		/// </summary>
		/// <param name="sender">The event source object.</param>
		/// <param name="e">The EventArgs that contain the event data.</param>
		/// <returns>A boolean value that indicates whether the designer handles this event or not. the subsequent operation is prohibited by TRUE.</returns>
		public bool MouseHover(object sender, System.EventArgs e)
		{
			// Clears an m_dragging left by a press that grabbed no label, which resumes hover
			// tracking; a real label drag is kept.
			if (dragLabel == null)
			{
				m_dragging = false;
			}
			return true;
		}

		/// <summary>
		/// The events relating to the mouse cursor leaving the control.
		/// </summary>
		/// <param name="sender">The event source object.</param>
		/// <param name="e">The EventArgs that contain the event data.</param>
		public void MouseLeave(object sender, System.EventArgs e)
		{
			// Resetting the region disables region-based click actions until the next hit test.
			m_enter = false;
			this.InvalidateNotFireChanged();
			m_drag_area = ChartRegionEnum.None;
		}

		#endregion

		#region Popup Menu
		/// <summary>
		/// Makes the menu 80% opaque and tracks its open state in m_menu. The compass, utility and
		/// labels menus are built without this call, so they do not set m_menu.
		/// </summary>
		private void InitializeContextMenu(ContextMenuStrip menu)
		{
			if (menu != null)
			{
				menu.AllowTransparency = true;
				menu.Opacity = 0.8;
				menu.Opened += new System.EventHandler(this.menu_Opened);
				menu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.menu_Closed);
			}
		}
		private void menu_Opened(object sender, System.EventArgs e)
		{
			m_menu = true;
		}
		private void menu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			m_menu = false;
		}

		/// <summary>
		/// Built once on first use. menu_item_Click tells the items apart by their localized text,
		/// so these strings must match the ones compared there.
		/// </summary>
		private ContextMenuStrip LegendMenu
		{
			get
			{
				if (m_chartMenu == null)
				{
					m_chartMenu = new ContextMenuStrip();
					m_chartMenu.Items.Add(Localizer.GetString("Header"), null, 
						new System.EventHandler(this.menu_item_Click));
					m_chartMenu.Items.Add(Localizer.GetString("Footer"), null,
						new System.EventHandler(this.menu_item_Click));
					m_chartMenu.Items.Add(Localizer.GetString("Legend"), null, 
						new System.EventHandler(this.menu_item_Click));
					m_chartMenu.Opened += new System.EventHandler(this.ChartMenu_Opened);
					InitializeContextMenu(m_chartMenu);
				}
				return m_chartMenu;
			}
		}

		/// <summary>
		/// Header and footer show as checked only when they are visible and have text. This lets
		/// the toggle in menu_item_Click, which inverts the check, turn on an empty title and give
		/// it default text.
		/// </summary>
		private void ChartMenu_Opened(object sender, EventArgs e)
		{
			if (m_chart != null)
			{
				((ToolStripMenuItem)m_chartMenu.Items[0]).Checked = (m_chart.Header.Visible && m_chart.Header.Text.Length > 0);
				((ToolStripMenuItem)m_chartMenu.Items[1]).Checked = (m_chart.Footer.Visible && m_chart.Footer.Text.Length > 0);
				((ToolStripMenuItem)m_chartMenu.Items[2]).Checked = (m_chart.Legend.Visible);
				m_inUI = true;
				m_menu = true;
			}
		}

		/// <summary>
		/// Localized chart-type names in gallery order. The index must match
		/// ChartImageResources.ChartTypeImages and the case numbers in GetWizardProps and
		/// GetGalleryImages, and there must be at least as many names as images.
		/// </summary>
		static string[] itemname = { 
				Localizer.GetString("Line"),
				Localizer.GetString("X-Y"),
				Localizer.GetString("Step"),
				Localizer.GetString("Column"),
				Localizer.GetString("Bar"),
				Localizer.GetString("Area"),
				Localizer.GetString("Pie"),
				Localizer.GetString("Doughnut"),
				Localizer.GetString("Financial"),
				Localizer.GetString("Polar/Radar"),
				Localizer.GetString("Gantt"),
				Localizer.GetString("Cylindric"),
				Localizer.GetString("Cone"),
				Localizer.GetString("Pyramid")
								 };

		/// <summary>
		/// Built once; menu_item_Click identifies these items by the same localized strings.
		/// </summary>
		private ContextMenuStrip DataMenu
		{
			get
			{
				if (dataMenu == null)
				{
					dataMenu = new ContextMenuStrip();
					dataMenu.Items.Add(Localizer.GetString("Edit data series..."), null, 
						new System.EventHandler(this.menu_item_Click));
					dataMenu.Items.Add(Localizer.GetString("Edit data table..."), null, 
						new System.EventHandler(this.menu_item_Click));
					dataMenu.Items.Add(Localizer.GetString("Edit data binding..."), null, 
						new System.EventHandler(this.menu_item_Click));
					dataMenu.Items.Add(Localizer.GetString("Add ChartType sample data"), null, 
						new System.EventHandler(this.menu_item_Click));
					InitializeContextMenu(dataMenu);
				}
				return dataMenu;
			}
		}


		/// <summary>
		/// Every read adds one item per chart-type image and subscribes the open and close handlers
		/// again; InitializeToolbar is the only reader. An item's position in tipMenu is later used
		/// as the type index.
		/// </summary>
		private ContextMenuStrip ChipTips 
		{
			get
			{
				if (tipMenu == null)
				{
					tipMenu = new ContextMenuStrip();
				}
				Image[] gal = ChartImageResources.ChartTypeImages;
				for(int i = 0; i < gal.Length; i++)
				{
					tipMenu.Items.Add(
						itemname[i],
						gal[i],
						new System.EventHandler(this.changeChipMenu_Click));
				}

				InitializeContextMenu(tipMenu);
				tipMenu.ImageScalingSize = new Size(24, 24);
				return tipMenu;
			}
		}

		/// <summary>
		/// Starts empty; UpdateGallery fills it with the sub-type images of the current chart type.
		/// InitializeToolbar and changeChipMenu1_Click read it, and each read subscribes the open
		/// and close handlers again.
		/// </summary>
		private ContextMenuStrip ChipTips1 
		{
			get
			{
				if (tipMenu1 == null)
				{
					tipMenu1 = new ContextMenuStrip();
				}
				InitializeContextMenu(tipMenu1);
				tipMenu1.ImageScalingSize = new Size(48, 48);
				return tipMenu1;
			}
		}

		/// <summary>
		/// Shared handler for all text menus. It identifies the command by comparing the item text
		/// with the localized strings used to build the menus. Afterwards it always clears the
		/// state captured when a menu opened (m_LabelForSelection, m_rect, m_axis) and the m_inUI
		/// and m_menu flags.
		/// </summary>
		private void menu_item_Click(object sender, System.EventArgs e)
		{
			string s = null;
			bool c = false;
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
			{
				s	= item.Text;
				c	= item.Checked;
			}

			if (s != null && m_chart != null)
			{
				if (s == Localizer.GetString("Header"))
				{
					// Checked was computed when the menu opened, so an empty but visible header
					// shows unchecked; clicking it keeps it visible and gives it default text.
					m_chart.Header.Visible					= !c;
					if (m_chart.Header.Visible && m_chart.Header.Text.Length == 0)
						m_chart.Header.Text = Localizer.GetString("Header");
				}
				else if (s == Localizer.GetString("Footer"))
				{
					m_chart.Footer.Visible					= !c;
					if (m_chart.Footer.Visible && m_chart.Footer.Text.Length == 0)
						m_chart.Footer.Text = Localizer.GetString("Footer");
				}
				else if (s == Localizer.GetString("Legend"))
				{
					m_chart.Legend.Visible					= !c;
				}
				else if (s == Localizer.GetString("Edit data series..."))
				{
					this.OnEditData(PropertyPageFlags.Group0Data);
				}
				else if (s == Localizer.GetString("Edit data table..."))
				{
					this.OnEditData(PropertyPageFlags.Group0DataTable);
				}
				else if (s == Localizer.GetString("Edit data binding..."))
				{
					// m_inUI is held while the modal binding dialog is open, so hit-testing leaves
					// the current state alone.
					m_inUI = true;
					if (m_designer != null)
					{
						m_designer.OnDataBindingClick(this, EventArgs.Empty);
					}
					else
					{
						m_chart.ShowDataBindingDialog();
					}
					m_inUI = false;
				}
				else if (s == Localizer.GetString("Add ChartType sample data"))
				{
					// Sample data for the current type is loaded into group 0 only after the user
					// accepts losing the existing data, and the change is then reported.
					if (ChartWizard2Form.ConfirmDataLoss())
					{
						((C1.Win.C1ChartBase.baseChart)m_chart).IncrementUpdateDepth();
						m_chart.DecrementUpdateAndInvalidate();
						m_chart.ChartGroups.Group0.ChartData.LoadSampleData();
						((C1.Win.C1ChartBase.baseChart)m_chart).DecrementUpdateAndInvalidate();

						this.NotifyChanges();
					}
				}
				else if (s == Localizer.GetString("North"))
				{
					// Compass items apply to the axis captured when the compass menu opened;
					// otherwise they apply to the captured chart rectangle. With neither captured,
					// nothing changes.
					if (m_axis != null)
					{
						m_axis.Compass = CompassEnum.North;
					}
					else if (m_rect != null)
					{
						m_rect.Compass = C1.Win.C1ChartBase.CompassEnum.North;
					}
				}
				else if (s == Localizer.GetString("South"))
				{
					if (m_axis != null)
					{
						m_axis.Compass = CompassEnum.South;
					}
					else if (m_rect != null)
					{
						m_rect.Compass = C1.Win.C1ChartBase.CompassEnum.South;
					}
				}
				else if (s == Localizer.GetString("West"))
				{
					if (m_axis != null)
					{
						m_axis.Compass = CompassEnum.West;
					}
					else if (m_rect != null)
					{
						m_rect.Compass = C1.Win.C1ChartBase.CompassEnum.West;
					}
				}
				else if (s == Localizer.GetString("East"))
				{
					if (m_axis != null)
					{
						m_axis.Compass = CompassEnum.East;
					}
					else if (m_rect != null)
					{
						m_rect.Compass = C1.Win.C1ChartBase.CompassEnum.East;
					}
				}
				else if (s == Localizer.GetString("Inverted"))
				{
					// The item's check mirrors the current setting (see UtilityMenu_Opening), so
					// setting the inverse toggles it.
					m_chart.ChartArea.Inverted = !item.Checked;
				}
				else if (s == Localizer.GetString("Add/Edit labels..."))
				{
					ChartLabelsEditorForm le = new ChartLabelsEditorForm();
					le.Source = m_chart.ChartLabels.LabelsCollection;
					this.PlaceDialog(le);
					if (le.ShowDialog() == DialogResult.Cancel)
					{
						// Cancelling the labels editor runs the hit test again. Outside web mode,
						// GetHitTest ignores the (-1, -1) argument and uses the real cursor, so
						// this simply refreshes the hover state.
						this.GetHitTest(new Point(-1, -1));
					}
				}
				else if (s == Localizer.GetString("Attached By Coordinate"))
				{
					// Attach commands act on the label captured when the labels menu opened, and
					// do nothing if none was captured.
					if (m_LabelForSelection != null)
					{
						this.AttachLabelToTitle(m_LabelForSelection, AttachMethodEnum.Coordinate);
					}
				}
				else if (s == Localizer.GetString("Attached By Data Coordinate"))
				{
					if (m_LabelForSelection != null)
					{
						this.AttachLabelToTitle(m_LabelForSelection, AttachMethodEnum.DataCoordinate);
					}
				}
				else if (s == Localizer.GetString("Attached By Data Index"))
				{
					if (m_LabelForSelection != null)
					{
						this.AttachLabelToTitle(m_LabelForSelection, AttachMethodEnum.DataIndex);
					}
				}
			}

			// This reset runs for every item, so state captured at one menu opening never carries
			// into the next command.
			m_LabelForSelection = null;
			m_rect = null;
			m_axis = null;
			m_inUI = false;
			m_menu = false;
		}

		/// <summary>
		/// Maps a gallery type index t (0..13, in itemname order) and a sub-type index i to a
		/// preset. Any other t returns null, which callers treat as nothing to apply, and i must be
		/// within that type's preset array.
		/// </summary>
		internal WizardProps2 GetWizardProps(int t, int i)
		{
			WizardProps2 r = null;
			switch (t)
			{
				case 0:
					r = WizardProps2.propLine[i]; break;
				case 1:
					r = WizardProps2.propXY[i]; break;
				case 2:
					r = WizardProps2.propStep[i]; break;
				case 3:
					r = WizardProps2.propColumn[i]; break;
				case 4:
					r = WizardProps2.propBar[i]; break;
				case 5:
					r = WizardProps2.propArea[i]; break;
				case 6:
					r = WizardProps2.propPie[i]; break;
				case 7:
					r = WizardProps2.propDoughnut[i]; break;
				case 8:
					r = WizardProps2.propStock[i]; break;
				case 9:
					r = WizardProps2.propPolar[i]; break;
				case 10:
					r = WizardProps2.propGantt[i]; break;
				case 11:
					r = WizardProps2.propCylindric[i]; break;
				case 12:
					r = WizardProps2.propCone[i]; break;
				case 13:
					r = WizardProps2.propPyramid[i]; break;
			}
			return r;
		}

		/// <summary>
		/// Returns the sub-type images for a type index in itemname order, or null for an index
		/// outside 0..13.
		/// </summary>
		private Image[] GetGalleryImages(int i)
		{
			Image[] r = null;
			switch (i)
			{
				case 0:
					r = ChartImageResources.LineImages; break;
				case 1:
					r = ChartImageResources.XYImages; break;
				case 2:
					r = ChartImageResources.StepImages; break;
				case 3:
					r = ChartImageResources.ColumnImages; break;
				case 4:
					r = ChartImageResources.BarImages; break;
				case 5:
					r = ChartImageResources.AreaImages; break;
				case 6:
					r = ChartImageResources.PieImages; break;
				case 7:
					r = ChartImageResources.DoughnutImages; break;
				case 8:
					r = ChartImageResources.StockImages; break;
				case 9:
					r = ChartImageResources.PolarImages; break;
				case 10:
					r = ChartImageResources.GanttImages; break;
				case 11:
					r = ChartImageResources.CylinderImages; break;
				case 12:
					r = ChartImageResources.ConeImages; break;
				case 13:
					r = ChartImageResources.PyramidImages; break;
			}
			return r;
		}

		/// <summary>
		/// A chart type was picked. The type button shows the picked image, the sub-type button
		/// switches to that type's images with the first one selected, and the type's first preset
		/// is applied in one update batch and reported.
		/// </summary>
		private void changeChipMenu_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
			{
				// The item's position in tipMenu is the type index, because ChipTips added the
				// items in image order.
				int cti = tipMenu.Items.IndexOf(item);
				if (cti >= 0)
				{
					Image[] img = this.GetGalleryImages(cti);
					mainToolbar.Buttons[1].ImageIndex = cti;
					mainToolbar.Buttons[2].Images = img;
					mainToolbar.Buttons[2].ImageIndex = 0;
					WizardProps2 wp = this.GetWizardProps(cti, 0);
					if (wp != null)
					{
						((C1.Win.C1ChartBase.baseChart)m_chart).IncrementUpdateDepth();
						wp.ApplyTo(m_chart);
						((C1.Win.C1ChartBase.baseChart)m_chart).DecrementUpdateAndInvalidate();
						this.NotifyChanges();
					}
				}
			}
		}

		/// <summary>
		/// Paints the chart type gallery in the task pain and context menu.
		/// </summary>
		/// <param name="g">The Graphics instance.</param>
		/// <param name="r">The Rectangle area instance for painting.</param>
		/// <param name="text">The displaying text in the chart type gallery item.</param>
		protected void PaintChartTypeTip(System.Drawing.Graphics g, Rectangle r, string text)
		{
			// Draws a rounded box with the window background and a highlight border, then centres
			// the text in r both ways.
			ChartHelpers.DrawRoundedRectangle(g, SystemBrushes.Window, SystemPens.Highlight, r, 3);
			StringFormat sf = new StringFormat();
			sf.Alignment = System.Drawing.StringAlignment.Center;
			sf.LineAlignment = System.Drawing.StringAlignment.Center;
			g.DrawString(
				text,
				Control.DefaultFont,
				SystemBrushes.ControlText,
				r,
				sf);
			sf.Dispose();
		}

		private void changeChipMenu1_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
			{
				// The sub-type's position in the menu is combined with the type index held in the
				// type button's ImageIndex to choose the preset.
				int gi = this.ChipTips1.Items.IndexOf(item);
				if (gi >= 0)
				{
					mainToolbar.Buttons[2].ImageIndex = gi;
					WizardProps2 wp = this.GetWizardProps(mainToolbar.Buttons[1].ImageIndex, gi);
					if (wp != null)
					{
						((C1.Win.C1ChartBase.baseChart)m_chart).IncrementUpdateDepth();
						wp.ApplyTo(m_chart);
						((C1.Win.C1ChartBase.baseChart)m_chart).DecrementUpdateAndInvalidate();
						this.NotifyChanges();
					}
				}
			}
		}

		protected virtual void PaintChartTypeTip(System.Drawing.Rectangle r, string s)
		{
			// Draws directly on a new Graphics for the chart, outside the paint cycle, and
			// disposes it afterwards.
			System.Drawing.Graphics g = m_chart.CreateGraphics();
			this.PaintChartTypeTip(g, r, s);
			g.Dispose();
		}
		#endregion

		#region Compass Menu

		/// <summary>
		/// Built once with check-on-click items in the order North, South, West, East;
		/// CompassMenu_Opening indexes them by that order, and menu_item_Click matches their text.
		/// </summary>
		private ContextMenuStrip CompassMenu
		{
			get
			{
				if (m_compassMenu == null)
				{
					m_compassMenu = new ContextMenuStrip();
					m_compassMenu.Items.Add(Localizer.GetString("North"),	null, 
						new System.EventHandler(this.menu_item_Click));
					m_compassMenu.Items.Add(Localizer.GetString("South"), null, 
						new System.EventHandler(this.menu_item_Click));
					m_compassMenu.Items.Add(Localizer.GetString("West"), null, 
						new System.EventHandler(this.menu_item_Click));
					m_compassMenu.Items.Add(Localizer.GetString("East"), null, 
						new System.EventHandler(this.menu_item_Click));
					foreach (ToolStripMenuItem item in m_compassMenu.Items)
					{
						item.CheckOnClick = true;
					}
					m_compassMenu.Opening += new System.ComponentModel.CancelEventHandler(this.CompassMenu_Opening);
				}

				return m_compassMenu;
			}
		}

		/// <summary>
		/// Event called just before showing the compass menu.
		/// </summary>
		/// <param name="sender">Indicates who specifies compass menu.</param>
		/// <param name="e">Event information about cancellation attributes.</param>
		private void CompassMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The selection is captured at opening, so the later command applies to the element
			// the menu was opened for.
			m_rect = this.Selection;
			m_axis = this.SelectedAxis;

			if (m_rect != null)
			{
				foreach (ToolStripMenuItem item in m_compassMenu.Items)
				{
					item.Checked = false;
					item.Enabled = true;
					item.Visible = true;
				}
				// A vertical axis is offered only West and East, and a horizontal axis only North
				// and South.
				if (m_axis != null)
				{
					if (m_axis.Data.IsVertical)
					{
						this.CompassMenu.Items[0].Visible = false;
						this.CompassMenu.Items[1].Visible = false;
					}
					else
					{
						this.CompassMenu.Items[2].Visible = false;
						this.CompassMenu.Items[3].Visible = false;
					}
				}

				// The item matching the current compass is checked. When m_rect is null, the items
				// are not reset and m_inUI is not set.
				switch (m_rect.Compass)
				{
					case C1.Win.C1ChartBase.CompassEnum.North:
						((ToolStripMenuItem)this.CompassMenu.Items[0]).Checked = true;
						break;
					case C1.Win.C1ChartBase.CompassEnum.South:
						((ToolStripMenuItem)this.CompassMenu.Items[1]).Checked = true;
						break;
					case C1.Win.C1ChartBase.CompassEnum.West:
						((ToolStripMenuItem)this.CompassMenu.Items[2]).Checked = true;
						break;
					case C1.Win.C1ChartBase.CompassEnum.East:
						((ToolStripMenuItem)this.CompassMenu.Items[3]).Checked = true;
						break;
				}
				m_inUI = true;

			}
		}

		#endregion
		
		#region Utility Menu

		private ContextMenuStrip UtilityMenu
		{
			get
			{
				if (m_utility == null)
				{
					m_utility = new ContextMenuStrip();
					m_utility.Items.Add(Localizer.GetString("Inverted"), null, 
						new System.EventHandler(this.menu_item_Click));
					m_utility.Items.Add(new System.Windows.Forms.ToolStripSeparator());
					m_utility.Items.Add(Localizer.GetString("Add/Edit labels..."), null, 
						new System.EventHandler(this.menu_item_Click));

					m_utility.Opening += new System.ComponentModel.CancelEventHandler(this.UtilityMenu_Opening);
				}

				return m_utility;
			}
		}

		private void UtilityMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			((ToolStripMenuItem)this.UtilityMenu.Items[0]).Checked = m_chart.ChartArea.Inverted;
			m_inUI = true;
		}
		#endregion

		#region Labels Editor
		private ContextMenuStrip LabelsEditorMenu
		{
			get
			{
				if (m_labelsEditorMenu == null)
				{
					m_labelsEditorMenu = new ContextMenuStrip();
					m_labelsEditorMenu.Items.Add(Localizer.GetString("Attached By Coordinate"), null, 
						new System.EventHandler(this.menu_item_Click));
					m_labelsEditorMenu.Items.Add(Localizer.GetString("Attached By Data Coordinate"), null, 
						new System.EventHandler(this.menu_item_Click));
					m_labelsEditorMenu.Items.Add(Localizer.GetString("Attached By Data Index"), null, 
						new System.EventHandler(this.menu_item_Click));
					foreach (ToolStripMenuItem item in m_labelsEditorMenu.Items)
					{
						item.CheckOnClick = true;
					}
					m_labelsEditorMenu.Opening += new System.ComponentModel.CancelEventHandler(this.LabelsEditorMenu_Opening);
				}

				return m_labelsEditorMenu;
			}
		}

		private void LabelsEditorMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Captures the label the attach commands will act on and checks the item for its
			// current attach method. Turning CheckOnClick off means clicks no longer toggle the
			// marks; from then on they come only from this switch.
			m_LabelForSelection = this.SelectedLabel;
			if (m_LabelForSelection != null)
			{
				foreach (ToolStripMenuItem item in m_labelsEditorMenu.Items)
				{
					item.CheckOnClick = false;
				}

				switch (m_LabelForSelection.AttachMethod)
				{
					case AttachMethodEnum.Coordinate:
						((ToolStripMenuItem)this.m_labelsEditorMenu.Items[0]).Checked = true;
						break;
					case AttachMethodEnum.DataCoordinate:
						((ToolStripMenuItem)this.m_labelsEditorMenu.Items[1]).Checked = true;
						break;
					case AttachMethodEnum.DataIndex:
						((ToolStripMenuItem)this.m_labelsEditorMenu.Items[2]).Checked = true;
						break;
				}
			}
			m_inUI = true;
		}


		/// <summary>
		/// Returns if the LabelEditor is Dragging
		/// </summary>
		public bool Dragging
		{
			get
			{
				// True only during a label drag, not for the m_dragging set by a press on empty
				// space.
				return m_dragging && dragLabel != null;
			}
		}

		/// <summary>
		/// Event relating to the beginning of drag for the label editor.
		/// </summary>
		public bool DragBegin(int x, int y)
		{
			// Set before any check, so hover tracking and adornments pause even when nothing is
			// dragged. A hovered label body (SelectedLabel, non-null only while the region is
			// ChartLabel) wins over a hovered anchor. For a body, the chart is captured as a
			// bitmap and the label's compass and offset are copied. For an anchor, the current
			// series and point index become the snap target. Returns false when neither is
			// hovered.
			m_dragging = true;

			if (m_chart == null)
			{
				return false;
			}

			Label l = this.SelectedLabel;
			if (l != null)
			{
				// The previous snapshot is disposed before a new one replaces it.
				if (frontbitmap != null)
				{
                    frontbitmap.Dispose();
				}
				if (m_isweb)
				{
					// Web mode captures at the GetSize size, and DragMove then draws that capture
					// offset by 2 pixels.
					frontbitmap = (Bitmap)m_chart.GetImage(System.Drawing.Imaging.ImageFormat.Bmp, GetSize());
				}
				else
				{
					frontbitmap = (Bitmap)m_chart.GetImage(System.Drawing.Imaging.ImageFormat.Bmp);
				}

				m_mousepos = System.Windows.Forms.Control.MousePosition;
				dragLabel = l;
				m_draglabelinfo.ReadFromLabel(l);
				m_dragLabelFlag = DragMode.MoveLabel;
				return true;
			}
			else if (m_LabelsEditor.selectedLabel != null)
			{
				m_mousepos = System.Windows.Forms.Control.MousePosition;
				dragLabel = m_LabelsEditor.selectedLabel;
				// anchorX and anchorY start at the label's current series and point, so DragMove
				// moves the cursor only after the snap target changes.
				m_draglabelinfo.anchorX = dragLabel.AttachMethodData.SeriesIndex;
				m_draglabelinfo.anchorY = dragLabel.AttachMethodData.PointIndex;
				m_dragLabelFlag = DragMode.MoveAttachPoint;
				return true;
			}
			return false;
		}

		
		/// <summary>
		/// Event relating to the dragging of the label editor.
		/// </summary>
		public bool DragMove(int x, int y)
		{
			if (m_chart == null)
			{
				return false;
			}

			if (dragLabel != null)
			{
				// Hides the element toolbar and clears the hover bounds and region, so
				// region-based painting and clicks do not react during the drag.
				m_btn_visible = false;
				r_bound = Rectangle.Empty;
				m_drag_area = ChartRegionEnum.None;

				if (m_dragLabelFlag == DragMode.MoveLabel)
				{
					// MoveLabel feedback. The snapshot is drawn to erase the last frame, then blue
					// double arrows of the current offset length are drawn through the anchor in
					// eight directions. Last comes a 2-pixel frame where the label would land
					// after snapping to a compass position.
					Graphics g = CreateGraphics();
					if (frontbitmap != null)
					{
						if (m_isweb)
						{
							g.DrawImageUnscaled(frontbitmap, 2, 2, frontbitmap.Width, frontbitmap.Height);
						}
						else
						{
							g.DrawImageUnscaled(frontbitmap, 0, 0, frontbitmap.Width, frontbitmap.Height);
						}
					}

					Point pt = dragLabel.State.anchorPoints[0];
					int offset = m_draglabelinfo.offset;
					// Diagonal arrows use offset/√2 on each axis so they match the straight ones
					// in length; an offset of 20 gives 14.
					int offset1 = (int)(offset/Math.Sqrt(2));
					Pen p = new Pen(System.Drawing.Color.Blue);
					p.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(4, 6, false);
					p.CustomStartCap = new System.Drawing.Drawing2D.AdjustableArrowCap(4, 6, false);
					g.DrawLine(p, new Point(pt.X, pt.Y - offset), new Point(pt.X, pt.Y + offset));
					g.DrawLine(p, new Point(pt.X - offset, pt.Y), new Point(pt.X + offset, pt.Y));
					g.DrawLine(p, new Point(pt.X - offset1, pt.Y - offset1), new Point(pt.X + offset1, pt.Y + offset1));
					g.DrawLine(p, new Point(pt.X - offset1, pt.Y + offset1), new Point(pt.X + offset1, pt.Y - offset1));
				
					Point m = System.Windows.Forms.Control.MousePosition;
					// The mouse delta since DragBegin, in screen space, shifts the label bounds,
					// and UpdateCompass then snaps them around the anchor.
					int m_dx = m_mousepos.X - m.X;
					int m_dy = m_mousepos.Y - m.Y;
					Rectangle dr = ((C1.Win.C1ChartBase.baseChartRect)dragLabel.State).Bounds;
					dr.Offset(-m_dx, -m_dy);
					dr = UpdateCompass(dragLabel, dr);
					p.Width = 2;
					g.DrawRectangle(p, dr);
					p.Dispose();
					g.Dispose();
					m_dragFrame = dr;
					return true;
				}

				// MoveAttachPoint feedback uses reversible screen drawing. Each step first redraws
				// the previous frame and cross to erase them, then draws new ones, so every frame
				// and cross is drawn exactly twice in total.
				if (m_dragLabelFlag == DragMode.MoveAttachPoint)
				{
					Point m1 = System.Windows.Forms.Control.MousePosition;
					if (!m_dragFrame.IsEmpty)
					{
						System.Windows.Forms.ControlPaint.DrawReversibleFrame(m_dragFrame, SystemColors.Control, System.Windows.Forms.FrameStyle.Thick);
						m_dragFrame = Rectangle.Empty;
					}
					if (!dragmark.IsEmpty)
					{
						Point pjo = dragmark;
						System.Windows.Forms.ControlPaint.DrawReversibleLine(new Point(pjo.X - 5, pjo.Y), new Point(pjo.X + 5, pjo.Y), SystemColors.Control);
						System.Windows.Forms.ControlPaint.DrawReversibleLine(new Point(pjo.X, pjo.Y - 5), new Point(pjo.X, pjo.Y + 5), SystemColors.Control);
						dragmark = Point.Empty;
					}
					Rectangle b = Rectangle.Empty;
					Point pt1 = Point.Empty;
					
					// DataIndex labels snap to the nearest data point in their group. The mouse is
					// mapped to a series and point index and then back to that point's pixel
					// position, and the cursor is moved there only when the target changes.
					if (dragLabel.AttachMethod == AttachMethodEnum.DataIndex)
					{
						int views = dragLabel.AttachMethodData.GroupIndex;
						if (views >= 0)
						{
							pt1 = m1;
							m1 = m_chart.PointToClient(m1);
							int s1 = -1;
							int s2 = -1;
							int s3 = -1;
							// x and y are reused only as outputs of DataIndexToCoord; their
							// passed-in values are not read in this method.
							if (m_chart.ChartGroups[views].CoordToDataIndex(m1.X, m1.Y, CoordinateFocusEnum.XandYCoord, ref s1, ref s2, ref s3) &&
								s1 >= 0 && s2 >= 0 &&
								m_chart.ChartGroups[views].DataIndexToCoord(s1, s2, ref x, ref y))
							{
								pt1.X = x;
								pt1.Y = y;
								pt1 = m_chart.PointToScreen(pt1);

								if (s1 != m_draglabelinfo.anchorX || s2 != m_draglabelinfo.anchorY)
								{
									System.Windows.Forms.Cursor.Position = pt1;
									m_draglabelinfo.anchorX = s1;
									m_draglabelinfo.anchorY = s2;
								}
								// The frame keeps the label's offset from its anchor and moves it
								// by the anchor's shift to the snapped point.
								int df = dragLabel.State.anchorPoints[0].X - x;
								int df1 = dragLabel.State.anchorPoints[0].Y - y;
								b = ((C1.Win.C1ChartBase.baseChartRect)dragLabel.State).Bounds;
								b.Offset(-df, -df1);
							}
						}
					}
					else
					{
						// Other attach methods follow the mouse freely, shifting the label bounds
						// by the screen delta.
						int d = m_mousepos.X - m1.X;
						int dy2 = m_mousepos.Y - m1.Y;
						b = ((C1.Win.C1ChartBase.baseChartRect)dragLabel.State).Bounds;
						b.Offset(-d, -dy2);
						pt1 = m1;
					}
					if (!pt1.IsEmpty)
					{
						System.Windows.Forms.ControlPaint.DrawReversibleLine(new Point(pt1.X - 5, pt1.Y), new Point(pt1.X + 5, pt1.Y), SystemColors.Control);
						System.Windows.Forms.ControlPaint.DrawReversibleLine(new Point(pt1.X, pt1.Y - 5), new Point(pt1.X, pt1.Y + 5), SystemColors.Control);
						dragmark = pt1;
					}
					if (!b.IsEmpty)
					{
						// The label bounds are client coordinates, but reversible frames are drawn
						// in screen coordinates.
						b = RectangleToScreen(b);
						System.Windows.Forms.ControlPaint.DrawReversibleFrame(b, SystemColors.Control, System.Windows.Forms.FrameStyle.Thick);
						m_dragFrame = b;
					}
					return true;
				}
			}
            return false;
		}

		/// <summary>
		/// Snaps a dragged label rectangle to one of eight compass positions around its anchor and
		/// stores the compass and new offset in m_draglabelinfo. The direction is the angle from
		/// the rectangle's centre to the anchor, split into 45° sectors, and the label sits on the
		/// opposite side. For example, a centre directly left of the anchor gives 0°, which is
		/// West. The rectangle is then rebuilt at that compass and offset.
		/// </summary>
		Rectangle UpdateCompass(Label l, Rectangle r)
		{
			Point o = l.State.anchorPoints[0];
			float offsetX = r.Width * 0.5f;
			float offsetY = r.Height * 0.5f;
			Point p = r.Location;
			p.Offset((int)offsetX, (int)offsetY);

			double h = o.X - p.X;
			double v = o.Y - p.Y;
			double a = Math.Atan2(v, h) * 180 / Math.PI;

			// A value exactly on a boundary such as 22.5° falls to the earlier branch, and
			// anything beyond ±157.5° becomes East.
			if (a >= -22.5 && a <= 22.5)
			{
				m_draglabelinfo.compass = LabelCompassEnum.West;
			}
			else if (a >= 22.5 && a <= 67.5)
			{
				m_draglabelinfo.compass = LabelCompassEnum.NorthWest;
			}
			else if (a >= 67.5 && a <= 112.5)
			{
				m_draglabelinfo.compass = LabelCompassEnum.North;
			}
			else if (a >= 112.5 && a <= 157.5)
			{
				m_draglabelinfo.compass = LabelCompassEnum.NorthEast;
			}
			else if (a >= -67.5 && a <= -22.5)
			{
				m_draglabelinfo.compass = LabelCompassEnum.SouthWest;
			}
			else if (a >= -112.5 && a <= -67.5)
			{
				m_draglabelinfo.compass = LabelCompassEnum.South;
			}
			else if (a >= -157.5 && a <= -112.5)
			{
				m_draglabelinfo.compass = LabelCompassEnum.SouthEast;
			}
			else
			{
				m_draglabelinfo.compass = LabelCompassEnum.East;
			}

			int df;
			switch (m_draglabelinfo.compass)
			{
				case LabelCompassEnum.South:
					// South: the offset is the gap from the anchor down to the label top, and the
					// label is recentred horizontally. A 60×20 rectangle at (60, 120) with the
					// anchor at (100, 100) has its centre at (90, 130), giving −71.6°, which is
					// South; the offset is 20 and the rectangle moves to (70, 120).
					m_draglabelinfo.offset = r.Top - o.Y;
					r.X = o.X - (int)offsetX;
					r.Y = o.Y + m_draglabelinfo.offset;
					break;
				case LabelCompassEnum.North:
					m_draglabelinfo.offset = o.Y - r.Bottom;
					r.X = o.X - (int)offsetX;
					r.Y = o.Y - m_draglabelinfo.offset - r.Height;
					break;
				case LabelCompassEnum.East:
					m_draglabelinfo.offset = r.Left - o.X;
					r.X = o.X + m_draglabelinfo.offset;
					r.Y = o.Y - (int)offsetY;
					break;
				case LabelCompassEnum.West:
					m_draglabelinfo.offset = o.X - r.Right;
					r.X = o.X - m_draglabelinfo.offset - r.Width;
					r.Y = o.Y - (int)offsetY;
					break;
				case LabelCompassEnum.NorthWest:
					// Diagonals: the offset is the distance from the anchor to the label's nearest
					// corner, split back into equal x and y gaps of offset/√2 so that corner lands
					// on the 45° line. A corner 6 and 8 pixels away gives an offset of 10 and gaps
					// of 7.
					h = r.Right - o.X;
					v = r.Bottom - o.Y;
					m_draglabelinfo.offset = (int)Math.Sqrt(h * h + v * v);
					df = (int)(m_draglabelinfo.offset / Math.Sqrt(2));
					r.X = o.X - df - r.Width;
					r.Y = o.Y - df - r.Height;
					break;
				case LabelCompassEnum.NorthEast:
					h = r.Left - o.X;
					v = r.Bottom - o.Y;
					m_draglabelinfo.offset = (int)Math.Sqrt(h * h + v * v);
					df = (int)(m_draglabelinfo.offset / Math.Sqrt(2));
					r.X = o.X + df;
					r.Y = o.Y - df - r.Height;
					break;
				case LabelCompassEnum.SouthWest:
					h = r.Right - o.X;
					v = r.Top - o.Y;
					m_draglabelinfo.offset = (int)Math.Sqrt(h * h + v * v);
					df = (int)(m_draglabelinfo.offset / Math.Sqrt(2));
					r.X = o.X - df - r.Width;
					r.Y = o.Y + df;
					break;
				case LabelCompassEnum.SouthEast:
					h = r.Left - o.X;
					v = r.Top - o.Y;
					m_draglabelinfo.offset = (int)Math.Sqrt(h * h + v * v);
					df = (int)(m_draglabelinfo.offset / Math.Sqrt(2));
					r.X = o.X + df;
					r.Y = o.Y + df;
					break;
			}
			return r;
		}

		/// <summary>
		/// Event relating to the end of drag for the label editor.
		/// </summary>
		public bool DragEnd(bool cancel)
		{
			// Commits the drag on release. MoveLabel writes back the snapped compass and offset.
			// MoveAttachPoint updates the attach data according to the method: Coordinate shifts X
			// and Y by the mouse delta, and DataCoordinate converts the old data point to pixels,
			// shifts it and converts it back. DataIndex takes the series and point under the
			// mouse. Afterwards all drag state is cleared.
			m_dragging = false;

			if (m_chart == null)
			{
				return false;
			}

			if (dragLabel != null)
			{
				Point pt = System.Windows.Forms.Control.MousePosition;
				// The delta is start minus end, so it is subtracted: a drag 15 pixels to the right
				// gives dx = -15, and X grows by 15.
				int dx = m_mousepos.X - pt.X;
				int dy = m_mousepos.Y - pt.Y;

				if (m_dragLabelFlag == DragMode.MoveLabel)
				{
					((C1.Win.C1ChartBase.baseChart)m_chart).IncrementUpdateDepth();
					m_draglabelinfo.WriteToLabel(dragLabel);
					((C1.Win.C1ChartBase.baseChart)m_chart).DecrementUpdateAndInvalidate();
				}
				else if (m_dragLabelFlag == DragMode.MoveAttachPoint)
				{
					int views;
					switch (dragLabel.AttachMethod)
					{
						case AttachMethodEnum.Coordinate:
							((C1.Win.C1ChartBase.baseChart)m_chart).IncrementUpdateDepth();
							dragLabel.AttachMethodData.X -= dx;
							dragLabel.AttachMethodData.Y -= dy;
							((C1.Win.C1ChartBase.baseChart)m_chart).DecrementUpdateAndInvalidate();
							break;

						case AttachMethodEnum.DataCoordinate:
							views = dragLabel.AttachMethodData.GroupIndex;
							if (views >= 0)
							{
								int cx = -1;
								int cy = -1;
								if (m_chart.ChartGroups[views].DataCoordToCoord(dragLabel.AttachMethodData.X, dragLabel.AttachMethodData.Y, ref cx, ref cy))
								{
									cx -= dx;
									cy -= dy;
									double vx = -1.0;
									double vy = -1.0;
									if (m_chart.ChartGroups[views].CoordToDataCoord(cx, cy, ref vx, ref vy))
									{
										Axis axisX = m_chart.ChartArea.AxisX;
										// Group 0 is measured against Y, and every other group
										// against Y2.
										Axis axisY = (views == 0) ? m_chart.ChartArea.AxisY : m_chart.ChartArea.AxisY2;
										// Clamping keeps the attach point within the axis Min..Max
										// range; with an X maximum of 10, a drop at 12.5 stores
										// 10.
										if (vx < axisX.Min)
											vx = axisX.Min;
										else if (vx > axisX.Max)
											vx = axisX.Max;
										if (vy < axisY.Min)
											vy = axisY.Min;
										else if (vy > axisY.Max)
											vy = axisY.Max;
										((C1.Win.C1ChartBase.baseChart)m_chart).IncrementUpdateDepth();
										dragLabel.AttachMethodData.X = vx;
										dragLabel.AttachMethodData.Y = vy;
										((C1.Win.C1ChartBase.baseChart)m_chart).DecrementUpdateAndInvalidate();
									}
								}
							}
							break;

						case AttachMethodEnum.DataIndex:
							views = dragLabel.AttachMethodData.GroupIndex;
							if (views >= 0)
							{
								// DataIndex uses the release point itself, converted to client
								// coordinates, rather than the delta. A miss or a negative index
								// leaves the attachment unchanged.
								pt = m_chart.PointToClient(pt);
								int dx1 = -1; int dy1 = -1; int gi1 = -1;
								if (m_chart.ChartGroups[views].CoordToDataIndex(pt.X, pt.Y, CoordinateFocusEnum.XandYCoord, ref dx1, ref dy1, ref gi1) &&
									dx1 >= 0 && dy1 >= 0)
								{
									((C1.Win.C1ChartBase.baseChart)m_chart).IncrementUpdateDepth();
									dragLabel.AttachMethodData.SeriesIndex = dx1;
									dragLabel.AttachMethodData.PointIndex = dy1;
									((C1.Win.C1ChartBase.baseChart)m_chart).DecrementUpdateAndInvalidate();
								}
							}
							break;
					}
				}
				m_dragFrame = Rectangle.Empty;
				dragmark = Point.Empty;
				m_dragLabelFlag = DragMode.None;
				dragLabel = null;
				return true;
			}
			return false;
		}

		private ChartRegionEnum GetRegion(int x, int y)
		{
			// Refines the chart's own region classification. Inside the chart or plot area, a
			// point within an axis's bounds including its labels is reported as that axis, checked
			// in the order X, Y, Y2.
			ChartRegionEnum d = m_chart.ChartRegionFromCoord(x, y);
			if (d == ChartRegionEnum.ChartArea || d == ChartRegionEnum.PlotArea)
			{
				if (m_chart.ChartArea.AxisX.Core.GetBoundsWithLabels().Contains(x, y))
					d = ChartRegionEnum.XAxis;
				else if (m_chart.ChartArea.AxisY.Core.GetBoundsWithLabels().Contains(x, y))
					d = ChartRegionEnum.YAxis;
				else if (m_chart.ChartArea.AxisY2.Core.GetBoundsWithLabels().Contains(x, y))
					d = ChartRegionEnum.Y2Axis;
			}
			return d;
		}

		/// <summary>
		/// The hit test for this depends on the given point.
		/// </summary>
		/// <returns>This function returns TRUE if the given point is over an editable part of the C1Chart control.</returns>
		public override bool GetHitTest(System.Drawing.Point point)
		{
			// Returns false with no status text when the chart is not selected or absent, false
			// while a tracked menu is open, true while m_inUI is set, and false during a desktop
			// drag. Otherwise it classifies the region, stores its bounds, updates the label and
			// series trackers and status text, and invalidates once if anything changed. True
			// means the point is over an editable element.
			if (!dragging_isenable || m_chart == null)
			{
				StatusText = "";
				return false;
			}
			if (m_menu)
			{
				return false;
			}
			if (m_inUI)
			{
				return true;
			}

			if (m_dragging && !m_isweb)
			{
				return false;
			}
			Point pt = point;
			if (!m_isweb)
			{
				// Outside web mode the argument is ignored and the live cursor position is used
				// instead, which is why callers can pass (-1, -1) just to refresh.
				pt = System.Windows.Forms.Control.MousePosition;
				pt = m_chart.PointToClient(pt);
			}
			// Over the toolbars or the selection frame, the region and trackers are not
			// recomputed, so the current selection stays as it was.
			if (s_ChipTips.ContainsPoint(pt) || mainToolbar.HitBounds.Contains(pt) || (m_btn_visible && secondaryToolbar.HitBounds.Contains(pt)))
			{
				toolTip.TipText = GetToolTipText(pt.X, pt.Y);

				// Over the main toolbar the hover bounds are cleared, so moving back onto the
				// element counts as a change and restarts the timer.
				if (mainToolbar.HitBounds.Contains(pt)) r_bound = Rectangle.Empty;
				if (this.HitTestTip(pt.X, pt.Y))
				{
					this.InvalidateNotFireChanged();
				}

				return true;
			}
			
			m_drag_area = GetRegion(pt.X, pt.Y);

			Rectangle rb = Rectangle.Empty;
			bool b1 = false;
			// b1 marks regions with in-place actions. The plot and chart areas get bounds but are
			// reported as editable only when a series is highlighted.
			switch (m_drag_area)
			{
				case ChartRegionEnum.XAxis:
					rb = m_chart.ChartArea.AxisX.Core.GetBoundsWithLabels();
					b1 = true;
					break;
				case ChartRegionEnum.YAxis:
					rb = m_chart.ChartArea.AxisY.Core.GetBoundsWithLabels();
					b1 = true;
					break;
				case ChartRegionEnum.Y2Axis:
					rb = m_chart.ChartArea.AxisY2.Core.GetBoundsWithLabels();
					b1 = true;
					break;
				case ChartRegionEnum.PlotArea:
					rb = m_chart.ChartArea.PlotArea.Model.Bounds;
					break;
				case ChartRegionEnum.Header:
					rb = m_chart.Header.baseTitle.Bounds;
					b1 = true;
					break;
				case ChartRegionEnum.Footer:
					rb = m_chart.Footer.baseTitle.Bounds;
					b1 = true;
					break;
				case ChartRegionEnum.Legend:
					rb = m_chart.Legend.baseLegend.Bounds;
					b1 = true;
					break;
				// A point in ChartArea that lies inside the plot model's bounds is treated as
				// PlotArea.
				case ChartRegionEnum.ChartArea:
					if (m_chart.ChartArea.PlotArea.Model.Bounds.Contains(pt.X, pt.Y))
					{
						m_drag_area = ChartRegionEnum.PlotArea;
						rb = m_chart.ChartArea.PlotArea.Model.Bounds;
					}
					else
					{
						rb = m_chart.ChartArea.Model.Bounds;
					}
					break;
				
				case ChartRegionEnum.ChartLabel:
					int lri = -1;
					// Hidden labels are ignored, and the region becomes None.
					if (m_chart.ChartLabels.LabelFromCoord(pt.X, pt.Y, ref lri) && lri >= 0)
					{
						if (m_chart.ChartLabels[lri].State.Visible)
						{
							rb = ((C1.Win.C1ChartBase.baseChartRect)m_chart.ChartLabels[lri].State).Bounds;
						}
						else
						{
							rb = Rectangle.Empty;
							m_drag_area = ChartRegionEnum.None;
						}
					}
					break;
				default:
					rb = Rectangle.Empty;
					break;
			}

			// check selecting diagram part
			bool rech = false;
			// A new element hides the element toolbar and restarts the popup timer from zero.
			if (rb != r_bound)
			{
				m_timer.Stop();
				m_btn_visible = false;
				m_timer.Start();
				r_bound = rb;
				rech = true;
			}

			// label anchors
			if (m_LabelsEditor.UpdateHoveredLabel(pt.X, pt.Y))
				rech = true;

			// data series
			bool clearSeries = m_LabelsEditor.selectedLabel != null || m_drag_area == ChartRegionEnum.ChartLabel;
			// A hovered anchor or label body clears the series highlight, so the label interaction
			// takes precedence.
			if (m_LegendsEditor.UpdateHighlight(pt.X, pt.Y, clearSeries))
				rech = true;
			if (m_LegendsEditor.HasSeriesHighlight)
				b1 = true;

			toolTip.TipText = GetToolTipText(pt.X, pt.Y);
			if (this.HitTestTip(pt.X, pt.Y))
			{
				rech = true;
			}
			if (rech)
			{
				this.InvalidateNotFireChanged();
			}
			return b1;
		}

		/// <summary>
		/// Changes the way a label is attached, keeping its current position.
		/// </summary>
		/// <param name="l">The label instance to attach.</param>
		/// <param name="bf">The attach method to use.</param>
		private void AttachLabelToTitle(Label l, AttachMethodEnum bf)
		{
			// Converts only visible labels whose method actually changes. The anchor's current
			// pixel position is expressed in the new method's terms so the label stays in place:
			// raw pixels for Coordinate, the group's data values for DataCoordinate, and the
			// nearest series and point for DataIndex. A negative group index becomes 0. If a
			// conversion fails, the old values remain but the method still switches.
			if ((l != null) && l.Visible && (bf != l.AttachMethod))
			{
				((C1.Win.C1ChartBase.baseChart)m_chart).IncrementUpdateDepth();
				Point rs = l.State.anchorPoints[0];
				int ri = -1;
				switch (bf)
				{
					case AttachMethodEnum.Coordinate:
						l.AttachMethodData.X = rs.X;
						l.AttachMethodData.Y = rs.Y;
						break;
					case AttachMethodEnum.DataCoordinate:
						{
							if (l.AttachMethodData.GroupIndex < 0)
							{
								l.AttachMethodData.GroupIndex = 0;
							}
							ri = l.AttachMethodData.GroupIndex;
							double djx = 0.0;
							double djy = 0.0;
							if (m_chart.ChartGroups[ri].CoordToDataCoord(rs.X, rs.Y, ref djx, ref djy))
							{
								l.AttachMethodData.X = djx;
								l.AttachMethodData.Y = djy;
							}
						}
						break;
					case AttachMethodEnum.DataIndex:
						{
							if (l.AttachMethodData.GroupIndex < 0)
							{
								l.AttachMethodData.GroupIndex = 0;
							}
							ri = l.AttachMethodData.GroupIndex;
							int rd = -1;
							int rj = -1;
							int rk = -1;
							if (m_chart.ChartGroups[ri].CoordToDataIndex(rs.X, rs.Y, CoordinateFocusEnum.XandYCoord, ref rd, ref rj, ref rk))
							{
								l.AttachMethodData.SeriesIndex = rd;
								l.AttachMethodData.PointIndex = rj;
							}
						}
						break;
				}
				l.AttachMethod = bf;
				((C1.Win.C1ChartBase.baseChart)m_chart).DecrementUpdateAndInvalidate();
			}
		}

		/// <summary>
		/// Chooses the status text. Over the element toolbar it names the hovered element;
		/// otherwise it gives the anchor hint, the series hint or a per-region hint, in that
		/// priority. Returns true only when the text differs from m_statusText, which the caller
		/// treats as a reason to repaint.
		/// </summary>
		private bool HitTestTip(int x, int y)
		{
			string nt = "";
			if (secondaryToolbar.HitBounds.Contains(x, y))
			{
				switch (m_drag_area)
				{
					case ChartRegionEnum.XAxis:
						nt = Localizer.GetString("Axis") + "X";
						break;
					case ChartRegionEnum.YAxis:
						nt = Localizer.GetString("Axis") + "Y";
						break;
					case ChartRegionEnum.Y2Axis:
						nt = Localizer.GetString("Axis") + "Y2";
						break;
					case ChartRegionEnum.PlotArea:
						nt = Localizer.GetString("PlotArea");
						break;
					case ChartRegionEnum.Header:
						nt = Localizer.GetString("Header");
						break;
					case ChartRegionEnum.Footer:
						nt = Localizer.GetString("Footer");
						break;
					case ChartRegionEnum.Legend:
						nt = Localizer.GetString("Legend");
						break;
					case ChartRegionEnum.ChartArea:
						nt = Localizer.GetString("ChartArea");
						break;
					case ChartRegionEnum.ChartLabel:
						nt = Localizer.GetString("Label");
						break;
				}
			}
			else if (m_LabelsEditor.selectedLabel != null)
			{
				nt = Localizer.GetString("LabelAnchor: Drag to move label");
			}
			else if (m_LegendsEditor.HasSeriesHighlight)
			{
				nt = Localizer.GetString("Data") + ": " + Localizer.GetString("Click to edit");
			}
			else
			{
				switch (m_drag_area)
				{
					case ChartRegionEnum.XAxis:
						nt = Localizer.GetString("Axis") + "X: " + Localizer.GetString("Click to edit text");
						break;
					case ChartRegionEnum.YAxis:
						nt = Localizer.GetString("Axis") + "Y: " + Localizer.GetString("Click to edit text");
						break;
					case ChartRegionEnum.Y2Axis:
						nt = Localizer.GetString("Axis") + "Y2: " + Localizer.GetString("Click to edit text");
						break;
					case ChartRegionEnum.PlotArea:
						nt = Localizer.GetString("PlotArea");
						break;
					case ChartRegionEnum.Header:
						nt = Localizer.GetString("Header") + ": " + Localizer.GetString("Click to edit text");
						break;
					case ChartRegionEnum.Footer:
						nt = Localizer.GetString("Footer") + ": " + Localizer.GetString("Click to edit text");
						break;
					case ChartRegionEnum.Legend:
						nt = Localizer.GetString("Legend") + ": " + Localizer.GetString("Click to edit text");
						break;
					case ChartRegionEnum.ChartArea:
						nt = Localizer.GetString("ChartArea");
						break;
					case ChartRegionEnum.ChartLabel:
						nt = Localizer.GetString("Label: Drag to change compass and offset");
						break;
				}
			}
			if (nt != m_statusText)
			{
				m_statusText = nt;
				return true;
			}
			return false;
		}

		#endregion

		#region Painting
		/// <summary>
		/// Paints the adornments of the designer.
		/// </summary>
		/// <param name="pe">The paint event data.</param>
		public void PaintAdornments(System.Windows.Forms.PaintEventArgs pe)
		{
			// Adornments are painted in this order: dashed border, label anchor, toolbar layout,
			// selection frame with element toolbar, main toolbar, status bar. Later items paint
			// over earlier ones.
			if (!dragging_isenable || m_chart == null || m_dragging && !m_isweb)
			{
				return;
			}
			Graphics gObj = pe.Graphics;

			if (m_enter || m_inUI)
			{
				// The dashed border is drawn only at run time outside web mode, when there is no
				// designer.
				if (m_designer == null && !m_isweb)
				{
					ControlPaint.DrawBorder(
						gObj,
						m_chart.ClientRectangle,
						SystemColors.ControlText,
						ButtonBorderStyle.Dashed);
				}
			}

            // label anchor
            m_LabelsEditor.DrawSelectedLabel(gObj);
			// Layout raises Layouting, where UpdateGallery syncs the type buttons with the chart
			// when m_updateGallery is set.
			mainToolbar.Layout(gObj);

			if (!r_bound.IsEmpty)
			{
				// r_bound is refreshed from the selected axis or selection recorded at the
				// previous paint, so the frame follows layout changes made since the hit test.
				Axis a = this.SelectedAxis;
				Pen gp;
				if (a != null)
				{
					r_bound = a.Core.GetBoundsWithLabels();
				}
				else
				{
					C1.Win.C1ChartBase.baseChartRect br = this.Selection;
					if (br != null)
					{
						r_bound = br.Bounds;
					}
				}
				gp = SystemPens.ControlText;
				this.Draw_r_bound(gObj, gp, r_bound);
			}

			// The main toolbar is hidden while the legend text editor is open.
			if (!editorDataSeries)
			{
				if (m_isweb)
				{
					mainToolbar.Draw(gObj, Point.Empty);
				}
				else
				{
					mainToolbar.Draw(gObj, m_chart);
				}
			}

			PaintStatusBar(gObj);
		}

		private void Draw_r_bound(System.Drawing.Graphics g, System.Drawing.Pen p, System.Drawing.Rectangle rc)
		{
			// Draws the selection frame and enables the element toolbar buttons for the region.
			// The buttons are, in order: Properties, Edit text, Font, Background, Border, compass
			// menu, utility menu and labels menu, as built in InitializeToolbar.
			s_ChipTips.Frame = rc;
			string text = "";

			Label l = null;
			switch (m_drag_area)
			{
				// Header and footer get every action except the Edit text button and the utility
				// and labels menus.
				case ChartRegionEnum.Header:
				case ChartRegionEnum.Footer:
					secondaryToolbar.Buttons[0].Enabled = true;
					secondaryToolbar.Buttons[1].Enabled = false;
					secondaryToolbar.Buttons[2].Enabled = true;
					secondaryToolbar.Buttons[3].Enabled = true;
					secondaryToolbar.Buttons[4].Enabled = true;
					secondaryToolbar.Buttons[5].Enabled = true;
					secondaryToolbar.Buttons[6].Enabled = false;
					secondaryToolbar.Buttons[7].Enabled = false;
					break;
				case ChartRegionEnum.Legend:
					secondaryToolbar.Buttons[0].Enabled = true;
					secondaryToolbar.Buttons[1].Enabled = true;
					secondaryToolbar.Buttons[2].Enabled = true;
					secondaryToolbar.Buttons[3].Enabled = true;
					secondaryToolbar.Buttons[4].Enabled = true;
					secondaryToolbar.Buttons[5].Enabled = true;
					secondaryToolbar.Buttons[6].Enabled = false;
					secondaryToolbar.Buttons[7].Enabled = false;
					break;
				// The plot area offers only Properties, Background and the utility menu (Inverted
				// and the labels editor).
				case ChartRegionEnum.PlotArea:
					secondaryToolbar.Buttons[0].Enabled = true;
					secondaryToolbar.Buttons[1].Enabled = false;
					secondaryToolbar.Buttons[2].Enabled = false;
					secondaryToolbar.Buttons[3].Enabled = true;
					secondaryToolbar.Buttons[4].Enabled = false;
					secondaryToolbar.Buttons[5].Enabled = false;
					secondaryToolbar.Buttons[6].Enabled = true;
					secondaryToolbar.Buttons[7].Enabled = false;
					text = "Edit plot area ...";
					break;
				case ChartRegionEnum.XAxis:
				case ChartRegionEnum.YAxis:
				case ChartRegionEnum.Y2Axis:
					secondaryToolbar.Buttons[0].Enabled = true;
					secondaryToolbar.Buttons[1].Enabled = false;
					secondaryToolbar.Buttons[2].Enabled = true;
					secondaryToolbar.Buttons[3].Enabled = false;
					secondaryToolbar.Buttons[4].Enabled = false;
					secondaryToolbar.Buttons[5].Enabled = true;
					secondaryToolbar.Buttons[6].Enabled = false;
					secondaryToolbar.Buttons[7].Enabled = false;
					text = "Edit x-axis ...";
					break;
				case ChartRegionEnum.ChartArea:
					secondaryToolbar.Buttons[0].Enabled = true;
					secondaryToolbar.Buttons[1].Enabled = false;
					secondaryToolbar.Buttons[2].Enabled = false;
					secondaryToolbar.Buttons[3].Enabled = true;
					secondaryToolbar.Buttons[4].Enabled = true;
					secondaryToolbar.Buttons[5].Enabled = false;
					secondaryToolbar.Buttons[6].Enabled = false;
					secondaryToolbar.Buttons[7].Enabled = false;
					text = "Edit chart area ...";
					break;
				// Labels get every button except the compass and utility menus, and their anchor
				// is drawn as well.
				case ChartRegionEnum.ChartLabel:
					secondaryToolbar.Buttons[0].Enabled = true;
					secondaryToolbar.Buttons[1].Enabled = true;
					secondaryToolbar.Buttons[2].Enabled = true;
					secondaryToolbar.Buttons[3].Enabled = true;
					secondaryToolbar.Buttons[4].Enabled = true;
					secondaryToolbar.Buttons[5].Enabled = false;
					secondaryToolbar.Buttons[6].Enabled = false;
					secondaryToolbar.Buttons[7].Enabled = true;
					l = this.SelectedLabel;
					break;
			}

			s_ChipTips.Draw(g, text);
			if (l != null)
			{
				m_LabelsEditor.DrawLabelAnchor(g, l);
			}

			// DisplaySelection runs before the toolbar is placed, so Selection and SelectedAxis
			// match the region drawn here.
			this.DisplaySelection();
			// If the element toolbar overlaps the main one, it is tried at the frame's top-right,
			// then bottom-left, then bottom-right. If all three overlap, it is hidden.
			if (m_btn_visible && !editorDataSeries)
			{
				if (!m_inUI)
				{
					this.PositionButtons(g, rc);
				}
				if (secondaryToolbar.HitBounds.IntersectsWith(mainToolbar.HitBounds))
				{
					secondaryToolbar.Location = new Point(rc.Right - secondaryToolbar.HitBounds.Width, rc.Location.Y);
					if (secondaryToolbar.HitBounds.IntersectsWith(mainToolbar.HitBounds))
					{
						secondaryToolbar.Location = new Point(rc.Left, rc.Bottom - secondaryToolbar.HitBounds.Height);
						if (secondaryToolbar.HitBounds.IntersectsWith(mainToolbar.HitBounds))
						{
							secondaryToolbar.Location = new Point(rc.Right - secondaryToolbar.HitBounds.Width, rc.Bottom - secondaryToolbar.HitBounds.Height);
							if (secondaryToolbar.HitBounds.IntersectsWith(mainToolbar.HitBounds))
							{
								m_btn_visible = false;
							}
						}
					}
				}
				if (m_btn_visible)
				{
					if (m_isweb)
					{
						secondaryToolbar.Draw(g, Point.Empty);
					}
					else
					{
						secondaryToolbar.Draw(g, m_chart);
					}
				}
			}
		}

		/// <summary>
		/// Places the element toolbar next to the selected rectangle.
		/// </summary>
		private void PositionButtons(Graphics g, Rectangle r)
		{
			// Starts at the frame's top-left. If the toolbar is taller than half the frame, or the
			// frame is the legend, it moves outside to whichever side has more room. For example,
			// a 30-pixel toolbar on a 40-pixel header at y = 10 in a 300-pixel chart has 10 pixels
			// above and 250 below, so it goes to y = 50. It then shifts left to end at the frame's
			// right edge if it would run past the chart width.
			secondaryToolbar.Location = r.Location;
			secondaryToolbar.Layout(g);
			Rectangle bounds = secondaryToolbar.HitBounds;
			Size size = m_chart.Size;
			if (bounds.Height > r.Height / 2 || m_drag_area == ChartRegionEnum.Legend)
			{
				int above = r.Top;
				int below = size.Height - r.Bottom;
				if (above > below)
				{
					secondaryToolbar.Location = new Point(bounds.X, r.Top - bounds.Height);
				}
				else
				{
					secondaryToolbar.Location = new Point(bounds.X, r.Bottom);
				}
			}
			if (secondaryToolbar.Location.X + bounds.Width > size.Width)
			{
				secondaryToolbar.Location = new Point(r.Right - bounds.Width, secondaryToolbar.Location.Y);
			}
		}

		/// <summary>
		/// Shows the data editor.
		/// </summary>
		private void OnEditData(PropertyPageFlags ppf)
		{
			// -1 means no particular series is preselected.
			this.OnEditData(ppf, -1);
		}

		/// <summary>
		/// Shows the data editor for the given series.
		/// </summary>
		private void OnEditData(PropertyPageFlags ppf, int index)
		{
			// Opens the wizard on the requested page with its tree hidden, preselecting the
			// series. m_inUI blocks re-entry and freezes hover tracking until the modal dialog
			// closes.
			if ((m_chart == null) || m_inUI)
			{
				return;
			}
			m_inUI = true;
			wizform = new ChartWizard2Form(m_chart, null, false);
			wizform.InitialPageFlags = ppf;
			wizform.IsTreeHidden = true;
			wizform.PendingSeriesIndex = index;
			wizform.Designer = m_designer;
			this.PlaceDialog(wizform);
			wizform.ShowDialog();
			m_inUI = false;
		}

		/// <summary>
		/// Shows the detailed editor for the selected chart element.
		/// </summary>
		private void OnEditChart()
		{
			// Works like OnEditData, but the start page follows the hovered region; labels and
			// other unmatched regions open all pages.
			if ((m_chart == null) || m_inUI)
			{
				return;
			}
			m_inUI = true;

			wizform = new ChartWizard2Form(m_chart, null, false);
			switch (m_drag_area)
			{
				case ChartRegionEnum.XAxis:
					wizform.InitialPageFlags = PropertyPageFlags.AxisX;
					break;
				case ChartRegionEnum.YAxis:
					wizform.InitialPageFlags = PropertyPageFlags.AxisY;
					break;
				case ChartRegionEnum.Y2Axis:
					wizform.InitialPageFlags = PropertyPageFlags.AxisY2;
					break;
				case ChartRegionEnum.PlotArea:
					wizform.InitialPageFlags = PropertyPageFlags.AppearancePlotArea;
					break;
				case ChartRegionEnum.Header:
					wizform.InitialPageFlags = PropertyPageFlags.AppearanceHeader;
					break;
				case ChartRegionEnum.Footer:
					wizform.InitialPageFlags = PropertyPageFlags.AppearanceFooter;
					break;
				case ChartRegionEnum.Legend:
					wizform.InitialPageFlags = PropertyPageFlags.AppearanceLegend;
					break;
				case ChartRegionEnum.ChartArea:
					wizform.InitialPageFlags = PropertyPageFlags.AppearanceChartArea;
					break;
				default:
					wizform.InitialPageFlags = PropertyPageFlags.All;
					break;
			}
			wizform.IsTreeHidden = true;
			wizform.Designer = m_designer;
			this.PlaceDialog(wizform);
			wizform.ShowDialog();
			m_inUI = false;
		}
		Label SelectedLabel 
		{
			get
			{
				// Found by hit-testing the centre of r_bound, so it is non-null only while the
				// region is ChartLabel and some label covers that centre point.
				if (m_drag_area == ChartRegionEnum.ChartLabel)
				{
					int cx = r_bound.X + r_bound.Width / 2;
					int cy = r_bound.Y + r_bound.Height / 2;
					int i = -1;
					if (m_chart.ChartLabels.LabelFromCoord(cx, cy, ref i) && i >= 0)
					{
						return m_chart.ChartLabels[i];
					}
				}
				return null;
			}
		}

		Axis SelectedAxis
		{
			get
			{
				// Set only by DisplaySelection, so it reflects the region at the last paint.
				return m_selaxis;
			}
		}

		private void DisplaySelection()
		{
			// Both values are reset first, so a region of None, or a label region with no label at
			// the centre, leaves no selection.
			m_selection = null;
			m_selaxis = null;
			switch (m_drag_area)
			{
				case ChartRegionEnum.XAxis:
					m_selection = m_chart.ChartAreaCore.PrimaryXAxis;
					m_selaxis = m_chart.ChartArea.AxisX;
					break;
				case ChartRegionEnum.YAxis:
					m_selection = m_chart.ChartAreaCore.PrimaryYAxis;
					m_selaxis = m_chart.ChartArea.AxisY;
					break;
				case ChartRegionEnum.Y2Axis:
					m_selection = m_chart.ChartAreaCore.PrimaryY2Axis;
					m_selaxis = m_chart.ChartArea.AxisY2;
					break;
				case ChartRegionEnum.PlotArea:
					m_selection = m_chart.ChartAreaCore.PlotAreaRef;
					break;
				case ChartRegionEnum.Header:
					m_selection = ((C1.Win.C1ChartBase.baseChart)m_chart).Header;
					break;
				case ChartRegionEnum.Footer:
					m_selection = ((C1.Win.C1ChartBase.baseChart)m_chart).Footer;
					break;
				case ChartRegionEnum.Legend:
					m_selection = ((C1.Win.C1ChartBase.baseChart)m_chart).Legend;
					break;
				case ChartRegionEnum.ChartArea:
					m_selection = m_chart.ChartAreaCore;
					break;
				case ChartRegionEnum.ChartLabel:
					Label l = this.SelectedLabel;
					if (l != null)
					{
						m_selection = l.State;
					}
					break;
			}
		}
		#endregion


		#region label editor toobar
		void InitializeToolbar() 
		{
			// Builds the main toolbar at (8, 8) with toggle, chart type, sub-type, layout and data
			// buttons, the last four starting disabled. Then it builds the element toolbar in the
			// order that Draw_r_bound and OnToolButton index. Buttons that have a context menu
			// also get cItems_Command.
			mainToolbar = new Toolbar(m_chart);
			mainToolbar.Location = new Point(8, 8);
			ToolbarButton bt = new ToolbarButton(">");
			bt.ToolTipText = Localizer.GetString("Open toolbar");
			bt.Images = ChartImageResources.ToolbarButtonImages;
			bt.ImageIndex = 0;
			bt.Clicked += new System.EventHandler(this.OnToggleToolbar);
			mainToolbar.Buttons.Add(bt);

			ToolbarButton bt1 = new ToolbarButton(ChartImageResources.ChartTypeImages, true);
			bt1.ToolTipText = Localizer.GetString("Chart type");
			bt1.ContextMenu = this.ChipTips;
			bt1.ImageSize = new Size(24, 24);
			bt1.Enabled = false;
			mainToolbar.Buttons.Add(bt1);

			ToolbarButton bt2 = new ToolbarButton(ChartImageResources.LineImages, true);
			bt2.ToolTipText = Localizer.GetString("Chart sub-type");
			bt2.ContextMenu = this.ChipTips1;
			bt2.ImageSize = new Size(24, 24);
			bt2.Enabled = false;
			mainToolbar.Buttons.Add(bt2);

			ToolbarButton bt3 = new ToolbarButton(ChartImageResources.ToolbarImages, true);
			bt3.ImageIndex = 5;
			bt3.ToolTipText = Localizer.GetString("Layout");
			bt3.Enabled = false;
			bt3.ContextMenu = LegendMenu;
			mainToolbar.Buttons.Add(bt3);

			ToolbarButton bt4 = new ToolbarButton(ChartImageResources.ToolbarImages, true);
			bt4.ImageIndex = 6;
			bt4.ToolTipText = Localizer.GetString("Data");
			bt4.Enabled = false;
			bt4.ContextMenu = DataMenu;
			mainToolbar.Buttons.Add(bt4);

			// Gallery sync runs during toolbar layout and is driven by m_updateGallery.
			mainToolbar.Layouting += new System.EventHandler(this.UpdateGallery);

			secondaryToolbar = new Toolbar(m_chart);
			ToolbarButton bt5 = new ToolbarButton(ChartImageResources.ToolbarImages, false);
			bt5.ToolTipText = Localizer.GetString("Properties");
			bt5.ImageIndex = 0;
			bt5.Clicked += new System.EventHandler(this.OnToolButton);
			secondaryToolbar.Buttons.Add(bt5);

			bt5 = new ToolbarButton(ChartImageResources.ToolbarImages, false);
			bt5.ToolTipText = Localizer.GetString("Edit text");
			bt5.ImageIndex = 1;
			bt5.Clicked += new System.EventHandler(this.OnToolButton);
			secondaryToolbar.Buttons.Add(bt5);

			bt5 = new ToolbarButton(ChartImageResources.ToolbarImages, false);
			bt5.ToolTipText = Localizer.GetString("Font");
			bt5.ImageIndex = 2;
			bt5.Clicked += new System.EventHandler(this.OnToolButton);
			secondaryToolbar.Buttons.Add(bt5);

			bt5 = new ToolbarButton(ChartImageResources.ToolbarImages, false);
			bt5.ToolTipText = Localizer.GetString("Background");
			bt5.ImageIndex = 3;
			bt5.Clicked += new System.EventHandler(this.OnToolButton);
			secondaryToolbar.Buttons.Add(bt5);

			bt5 = new ToolbarButton(ChartImageResources.ToolbarImages, false);
			bt5.ToolTipText = Localizer.GetString("Border");
			bt5.ImageIndex = 4;
			bt5.Clicked += new System.EventHandler(this.OnToolButton);
			secondaryToolbar.Buttons.Add(bt5);

			bt5 = new ToolbarButton("", true);
			bt5.ContextMenu = this.CompassMenu;
			secondaryToolbar.Buttons.Add(bt5);

			bt5 = new ToolbarButton("", true);
			bt5.ContextMenu = this.UtilityMenu;
			secondaryToolbar.Buttons.Add(bt5);

			bt5 = new ToolbarButton("", true);
			bt5.ContextMenu = this.LabelsEditorMenu;
			secondaryToolbar.Buttons.Add(bt5);

			// Menu buttons on both toolbars get cItems_Command in addition to any handler attached
			// above.
			foreach (ToolbarButton tb in mainToolbar.Buttons)
			{
				if (tb.ContextMenu != null)
				{
					tb.Clicked += new System.EventHandler(this.cItems_Command);
				}
			}
			foreach (ToolbarButton tb in secondaryToolbar.Buttons)
			{
				if (tb.ContextMenu != null)
				{
					tb.Clicked += new System.EventHandler(this.cItems_Command);
				}
			}
		}

		void cItems_Command(object sender, System.EventArgs e)
		{
			// In web mode, sets the button's Location to the screen point at its bottom-left
			// corner, raised by the window caption height.
			if (m_isweb)
			{
				ToolbarButton b = sender as ToolbarButton;
				if (b != null)
				{
					b.Location = PointToScreen(new Point(b.VisibleBounds.Left, b.VisibleBounds.Bottom - SystemInformation.CaptionHeight));
				}
			}
		}

		void OnToggleToolbar(object sender, System.EventArgs e)
		{
			ToolbarButton b = sender as ToolbarButton;
			if (b != null)
			{
				// The button text carries the state: '>' means collapsed and '<' means expanded.
				// Each click flips the text, icon and tooltip and calls ShowToolbar.
				if (b.Text == "<")
				{
					b.Text = ">";
					b.ImageIndex = 0;
					ShowToolbar(false);
					b.ToolTipText = Localizer.GetString("Open toolbar");
				}
				else if (b.Text == ">")
				{
					b.Text = "<";
					b.ImageIndex = 1;
					b.ToolTipText = Localizer.GetString("Close toolbar");
					ShowToolbar(true);
				}
			}
		}

		void UpdateGallery(object sender, System.EventArgs e)
		{
			// Runs once per chart change. It finds the gallery type and sub-type matching the
			// chart, shows them on the type buttons, and rebuilds the sub-type menu from that
			// type's images. The images come from GetGalleryImages, so the type index is expected
			// to be in 0..13.
			if (m_updateGallery)
			{
				m_updateGallery = false;
				int typeIndex = -1;
				int subTypeIndex = -1;
				WizardProps2.FindInGallery(m_chart, ref typeIndex, ref subTypeIndex);
				mainToolbar.Buttons[1].ImageIndex = typeIndex;
				Image[] images = this.GetGalleryImages(typeIndex);
				mainToolbar.Buttons[2].Images = images;
				mainToolbar.Buttons[2].ImageIndex = subTypeIndex;
				tipMenu1.Items.Clear();
				for (int i = 0; i < images.Length; i++)
				{
					tipMenu1.Items.Add("", images[i], new System.EventHandler(this.changeChipMenu1_Click));
				}
			}
		}

		private void NotifyChanges()
		{
			// Reports changes to the designer; at run time there is no designer to notify.
			if (m_designer != null)
			{
				m_designer.NotifyChanges();
			}
		}

		#endregion

		#region label editor command handler
		void OnToolButton(object sender, System.EventArgs e)
		{
			// Handles the five command buttons of the element toolbar by their position; the three
			// menu buttons (5 to 7) have no handler here.
			ToolbarButton b = sender as ToolbarButton;
			if (b != null)
			{
				Label l;
				C1.Win.C1ChartBase.baseChartRect br;

				switch (secondaryToolbar.Buttons.IndexOf(b))
				{
					case 0: // Properties
						// Properties opens the labels editor on the hovered label, or otherwise
						// the wizard page for the region. Cancelling the labels editor refreshes
						// the hover state.
						l = this.SelectedLabel;
						if (l != null)
						{
							ChartLabelsEditorForm f = new ChartLabelsEditorForm();
							f.Source = m_chart.ChartLabels.LabelsCollection;
							f.SelectedItem = l;
							if (f.ShowDialog() == DialogResult.Cancel)
							{
								this.GetHitTest(new Point(-1, -1));
							}
						}
						else
						{
							this.OnEditChart();
						}
						break;
					case 1: // Edit Text
						br = this.Selection;
						if (br != null)
						{
							m_inUI = true;
							// The text editor is sized exactly to the element and cannot grow
							// beyond it; EditorLabel_Closing commits the text.
							TextEditorForm te = new TextEditorForm();
							te.EditorText = br.Text;
							te.EditorFont = br.StyleReference.Font;
							m_crect = br;
							Rectangle rb = br.Bounds;
							rb = RectangleToScreen(rb);
							te.Location = rb.Location;
							te.Size = rb.Size;
							te.MaximumSize = te.Size;
							te.Closing += new System.ComponentModel.CancelEventHandler(this.EditorLabel_Closing);
							m_btn_visible = false;
							te.ShowModal();
						}
						break;
					case 2: // Font Editor
						br = this.Selection;
						if (br != null)
						{
							m_inUI = true;
							// The font dialog is modal, and only OK applies the font and colour
							// together in one update batch.
							FontDialog form = new FontDialog();
							form.Font = br.StyleReference.Font;
							form.Color = br.StyleReference.ForeColor;
							form.ShowColor = true;
							if (form.ShowDialog() == DialogResult.OK)
							{
								((C1.Win.C1ChartBase.baseChart)m_chart).IncrementUpdateDepth();
								br.StyleReference.Font = form.Font;
								br.StyleReference.ForeColor = form.Color;
								((C1.Win.C1ChartBase.baseChart)m_chart).DecrementUpdateAndInvalidate();
								this.NotifyChanges();
							}
							m_inUI = false;
						}
						break;
					case 3: // Background
						br = this.Selection;
						if (br != null)
						{
							m_inUI = true;
							// The background picker does not block. It opens under the button, and
							// r_colors_Closing applies its values to m_crect, so m_inUI stays set
							// until it closes.
							FillPickerForm r_colors = new FillPickerForm(null);
							r_colors.FillColor1 = br.StyleReference.BackColor;
							r_colors.FillColor2 = br.StyleReference.BackColor2;
							r_colors.GradientStyle = (GradientStyleEnum)br.StyleReference.GradientStyle;
							r_colors.PatternStyle = (HatchStyleEnum)br.StyleReference.HatchStyle;
							r_colors.IsOpaque = br.StyleReference.Opaque;
							m_crect = br;
							Rectangle rb1 = b.VisibleBounds;
							rb1 = RectangleToScreen(rb1);
							r_colors.Location = new System.Drawing.Point(rb1.Left, rb1.Bottom);
							((PopupDialogForm)r_colors).BlocksUntilClosed = false;
							r_colors.Closing += new System.ComponentModel.CancelEventHandler(this.r_colors_Closing);
							PlaceDialog(r_colors);
							r_colors.ShowFillPicker();
						}
						break;
					case 4: // Border
						br = this.Selection;
						if (br != null)
						{
							m_inUI = true;
							// The border picker does not block either; r_Border_Closing writes all
							// of its values back to m_crect.
							BorderPickerForm r_Border = new BorderPickerForm(null);
							r_Border.SetMaximums(br.StyleReference.Border.MaxThickness, br.StyleReference.Border.MaxRadius);
							r_Border.Height += 8;
							r_Border.LineStyle = (C1.Win.C1ChartBase.BorderStyleEnum)br.StyleReference.Border.BorderStyle;
							r_Border.BorderColor = br.StyleReference.Border.Color;
							r_Border.Thickness = br.StyleReference.Border.Thickness;
							r_Border.LeftTop = br.StyleReference.Border.TopLeftRadius;
							r_Border.RightTop = br.StyleReference.Border.TopRightRadius;
							r_Border.RightBottom = br.StyleReference.Border.BottomRightRadius;
							r_Border.LeftBottom = br.StyleReference.Border.BottomLeftRadius;
							m_crect = br;
							Rectangle rb1 = b.VisibleBounds;
							rb1 = RectangleToScreen(rb1);
							r_Border.Location = new System.Drawing.Point(rb1.Left, rb1.Bottom);
							r_Border.BlocksUntilClosed = false;
							r_Border.Closing += new System.ComponentModel.CancelEventHandler(this.r_Border_Closing);
							PlaceDialog(r_Border);
							r_Border.ShowPicker();
						}
						break;
				}
			}
		}

		void r_colors_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Copies every picker value to the captured rectangle in one update batch, then clears
			// m_inUI and reports the change.
			FillPickerForm chiClrs = sender as FillPickerForm;
			if (chiClrs != null && m_crect != null)
			{
				((C1.Win.C1ChartBase.baseChart)m_chart).IncrementUpdateDepth();
				m_crect.StyleReference.BackColor				= chiClrs.FillColor1;
				m_crect.StyleReference.BackColor2				= chiClrs.FillColor2;
				m_crect.StyleReference.Opaque					= chiClrs.IsOpaque;
				m_crect.StyleReference.GradientStyle	= (C1.Win.C1Themes.Shared.C1MapGradientStyle)chiClrs.GradientStyle;
				m_crect.StyleReference.HatchStyle		= (C1.Util.Styles.HatchStyleEnum)chiClrs.PatternStyle;
				m_inUI											= false;
				((C1.Win.C1ChartBase.baseChart)m_chart).DecrementUpdateAndInvalidate();
				this.NotifyChanges();
			}
		}

		void EditorLabel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Commits the text editor: it sets the legend series label when ch_cs is set, or
			// otherwise the element text. Editing state is cleared in both cases, and a change is
			// reported only if the text actually differs.
			TextEditorForm editor = sender as TextEditorForm;
			if (editor != null && m_crect != null)
			{
				bool changed = false;
				if (ch_cs != null)
				{
					if (ch_cs.Label != editor.EditorText)
					{
						ch_cs.Label = editor.EditorText;
						changed = true;
					}
				}
				else if (m_crect.Text != editor.EditorText)
				{
					m_crect.Text = editor.EditorText;
					changed = true;
				}
				m_crect = null;
				ch_cs = null;
				m_inUI = false;
				editorDataSeries = false;
				if (changed)
				{
					this.NotifyChanges();
				}
			}
		}

		void r_Border_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Writes the border style, colour, thickness and all four corner radii back in one
			// update batch, then clears m_inUI and reports the change.
			BorderPickerForm chiB = sender as BorderPickerForm;
			if (chiB != null && m_crect != null)
			{
				((C1.Win.C1ChartBase.baseChart)m_chart).IncrementUpdateDepth();
				m_crect.StyleReference.Border.BorderStyle = (C1.Win.C1ChartBase.BorderStyleEnum)chiB.LineStyle;
				m_crect.StyleReference.Border.Color = chiB.BorderColor;
				m_crect.StyleReference.Border.Thickness = chiB.Thickness;
				m_crect.StyleReference.Border.TopLeftRadius = chiB.LeftTop;
				m_crect.StyleReference.Border.TopRightRadius = chiB.RightTop;
				m_crect.StyleReference.Border.BottomRightRadius = chiB.RightBottom;
				m_crect.StyleReference.Border.BottomLeftRadius = chiB.LeftBottom;
				((C1.Win.C1ChartBase.baseChart)m_chart).DecrementUpdateAndInvalidate();
				m_inUI = false;
				this.NotifyChanges();
			}
		}

		/// <summary>
		/// Sets the highlighted series directly so the next paint draws its handles; a later hover
		/// may replace it.
		/// </summary>
		internal void SetSelectedSeries(int i, int j)
		{
			m_LegendsEditor.GroupIndex = i;
			m_LegendsEditor.SeriesIndex = j;

			this.InvalidateNotFireChanged();
		}

		#endregion
	}
}
