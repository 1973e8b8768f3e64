/*
 * Draws and hit-tests the plot area of a chart. DrawContentOnly paints the background, either
 * clipped to an ellipse when the X axis is circular or with a pseudo-3D depth frame built by
 * DrawDepthFrame and DrawDepthWalls. It then raises the plot-area paint event and draws alarm
 * zones and background normal curves. Draw renders every chart group through a renderer picked by
 * CreateRenderer and draws the data labels; groups other than the first are rendered only when
 * AreCompatible accepts their type against the first group's type. AutoPosition and the bound
 * helpers treat -1 in the default location or size as not set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

/// <summary>
/// The plot area panel of the chart.
/// </summary>
[TypeConverter(typeof(c1ChartTypeConverter))]
internal class ChartPanel : baseChartRect
{		
	protected AxesChartArea	chartModel				= null;
	protected	C1Chart					chartControl					= null;		
	/// <summary>
	/// Supplies the depth offsets, the depth visibility and the face shading used by the depth
	/// frame; it is created for this panel in the constructor.
	/// </summary>
	internal	  View3D						view3D			=	null;
	/// <summary>
	/// Number of 3D-active groups seen during the last Draw; Draw resets it to zero before it
	/// counts.
	/// </summary>
	internal int visibleGroupCount;
	/// <summary>
	/// When set, Draw and DrawContentOnly switch the Graphics to antialiased smoothing and put the
	/// previous mode back before they return.
	/// </summary>
	internal bool antiAlias;

	/// <summary>
	/// Stays null until AlarmZones is first read.
	/// </summary>
	private C1.Win.C1Chart.AlarmZonesCollection alarmZones;

	public ChartPanel( baseChartStyle style, AxesChartArea area, C1Chart chart )
		: base(style, area)
	{			
		m_visible = true;	
		chartControl = chart;
		chartModel = area;	
		hitIndex = 9;
		view3D = new View3D(this);
	}

	internal AxesChartArea Model
	{
		get { return chartModel; }
	}


	internal C1Chart ChartControl
	{
		get { return chartControl; }
	}

	/// <summary>
	/// True when any coordinate of the default location or size differs from -1, the value these
	/// members use for not set.
	/// </summary>
	internal bool HasCustomBounds
	{
		get
		{
			return (this.m_locationDefault.X != -1 ||
				this.m_locationDefault.Y != -1 ||
				this.m_sizeDefault.Width != -1 ||
				this.m_sizeDefault.Height != -1);
		}
	}

	/// <summary>
	/// Zeroes each part of the current bounds whose default counterpart is -1; parts with a custom
	/// default keep their current value.
	/// </summary>
	internal void ResetUnsetBounds()
	{
		if( this.m_locationDefault.X == -1 )
			this.m_location.X = 0;

		if( this.m_locationDefault.Y == -1 )
			this.m_location.Y = 0;

		if( this.m_sizeDefault.Width == -1 )
			this.m_size.Width = 0;

		if( this.m_sizeDefault.Height == -1 )
			this.m_size.Height = 0;
	}

	/// <summary>
	/// Fits the panel into b and lets the defaults override parts of it. A default location at or
	/// past b's edge moves that edge and shrinks the extent by the shift, and a default size other
	/// than -1 replaces the extent outright. Example: b = (10, 20, 300, 200) with default location
	/// (30, -1) and default size (-1, -1) moves X to 30 and makes the width 280; -1 is below 20, so
	/// Y stays 20 and the height stays 200.
	/// </summary>
	public override void AutoPosition(System.Drawing.Graphics a, Rectangle b)
	{
		int	width	= b.Width;
		int height = b.Height;
		int loc_x	=	b.Left;
		int loc_y	=	b.Top;

		if( m_locationDefault.X >= loc_x )
		{
			width -= m_locationDefault.X - loc_x;
			loc_x = m_locationDefault.X;
		}	

		if( m_locationDefault.Y >= loc_y )
		{	
			height -= m_locationDefault.Y - loc_y;
			loc_y = m_locationDefault.Y;
		}	

		if( m_sizeDefault.Width != -1 )
		{
			width = m_sizeDefault.Width;
		}

		if( m_sizeDefault.Height != -1 )
		{
			height = m_sizeDefault.Height;
		}

		m_location.X	=	loc_x;
		m_location.Y	=	loc_y;

		m_size.Width	=	width;
		m_size.Height	=	height;
	}

	/// <summary>
	/// Returns hitIndex or 0, and always 0 while hidden. With a circular X axis a point counts only
	/// if it lies in the axis plot rectangle and its squared distance from the axis center is below
	/// a limit that CombinePixels computes from the rectangle width; otherwise the base rectangle
	/// test decides.
	/// </summary>
	internal override int HitTest(int x, int y)
	{
		int ret=0;
		if(Visible)
		{
			if(chartModel.PrimaryXAxis.IsCircular)
			{
				ChartAxis	axis		=	chartModel.PrimaryXAxis;
				Rectangle	bounds = axis.PlotRectangle;
				if( bounds.Contains(x, y) )
				{
					Point	center = axis.CenterPoint;
					double	dx = center.X - x;
					double	dy = center.Y - y;
					double	dist = dx*dx + dy*dy;
					double	limit = CombinePixels( (bounds.Width + 1)*(bounds.Width  + 1), 4 );
					if( dist < limit )
						ret = this.hitIndex;
				}
			}
			else
				ret = base.HitTest( x, y );
		}

		return ret;
	}

	internal void SetVisible(bool visible)
	{
		m_visible = visible;
	}

	/// <summary>
	/// Creates the collection on first read and returns that same instance afterward.
	/// </summary>
	public C1.Win.C1Chart.AlarmZonesCollection AlarmZones
	{
		get
		{
			if (this.alarmZones == null)
			{
				this.alarmZones = new C1.Win.C1Chart.AlarmZonesCollection(this);
			}
			return this.alarmZones;
		}
	}

	/// <summary>
	/// Picks a renderer by the group's chart type. It returns null for a null or hidden group, for
	/// a group with neither series nor functions, and for any type not listed, so callers check for
	/// null; the callers shown dispose the result through using.
	/// </summary>
	private SeriesRenderer CreateRenderer(ChartGroup group)
	{
		SeriesRenderer ret = null;

		if( group == null || group.Visible == false )
			return ret;

		if( group.ChartData.SeriesList.Count > 0 ||
			group.ChartData.FunctionsList.Count > 0 )
		{
			switch( group.ChartType )
			{
				case Chart2DTypeEnum.XYPlot:
				case Chart2DTypeEnum.Bubble:
				case Chart2DTypeEnum.Step:
					ret = new XySeriesRenderer(this, group);
					break;
				case Chart2DTypeEnum.Area:
				case Chart2DTypeEnum.Histogram:
					ret = new Chart2DRenderer(this, group);
					break;
				case Chart2DTypeEnum.Pie:
					ret = new PieChartRenderer(this, group);
					break; 
				case Chart2DTypeEnum.Bar:
					ret = new BarChartRenderer(this, group);
					break;
				case Chart2DTypeEnum.HiLo:
				case Chart2DTypeEnum.HiLoOpenClose:
				case Chart2DTypeEnum.Candle:
					ret = new HiLoSeriesRenderer(this, group);
					break;
				case Chart2DTypeEnum.Polar:
					ret = new PolarRenderer(this, group);
					break;
				case Chart2DTypeEnum.Radar:
					ret = new RadarRenderer(this, group);
					break;
				
				case Chart2DTypeEnum.Gantt:
					ret = new GanttChartRenderer(this, group);
					break;

				default:
					ret = null;
					break;
			}
		}
		return ret;
	}

	/// <summary>
	/// Draws the alarm zones of group 1 and then those of group 0, each through a temporary
	/// renderer that is disposed right after; both indexes are read directly from the group
	/// collection.
	/// </summary>
	private void DrawAlarmZones(System.Drawing.Graphics g, System.Drawing.Rectangle rect)
	{
		using( SeriesRenderer r1 = CreateRenderer(ChartControl.ChartGroups[1]) )
		{
			if(r1!=null)
				r1.DrawAlarmZones(g, rect);
		}
		using( SeriesRenderer r2 = CreateRenderer(ChartControl.ChartGroups[0]) )
		{
			if(r2!=null)
				r2.DrawAlarmZones(g, rect);
		}
	}

	/// <summary>
	/// Fills and outlines two faces as closed five-point polygons that begin and end at (x, y). The
	/// first face runs along height and is shifted back by the offsets, shaded with the Front role;
	/// the second runs along width with the same shift, shaded with the Top role. A negative width
	/// or height flips the direction of a face. The brush color is changed for shading and restored
	/// at the end because the caller owns the brush.
	/// </summary>
	private void DrawDepthWalls(System.Drawing.Graphics graphics, int x, int y, int offsetX, int offsetY, int width, int height, System.Drawing.SolidBrush brush, System.Drawing.Pen	pen )
	{
		Point[] p = new Point[5];
		p[0].X = x;
		p[0].Y = y;
		p[4].X = x;
		p[4].Y = y;
		p[1].X = p[0].X;
		p[1].Y = p[0].Y - height;
		p[2].X = p[1].X - offsetX;
		p[2].Y = p[1].Y - offsetY;
		p[3].X = p[0].X - offsetX;
		p[3].Y = p[0].Y - offsetY;
		Color	cl = brush.Color;
		brush.Color = view3D.ShadeColor(cl, ColorRole.Front);
		graphics.FillPolygon(brush, p);
		graphics.DrawPolygon(pen, p);

		p[1].X = p[0].X + width;
		p[1].Y = p[0].Y ;
		p[2].X = p[1].X - offsetX;
		p[2].Y = p[1].Y - offsetY;
		brush.Color = view3D.ShadeColor(cl, ColorRole.Top);
		graphics.FillPolygon(brush, p);
		graphics.DrawPolygon(pen, p);
		brush.Color = cl;
	}

	/// <summary>
	/// Returns rect unchanged when no depth is shown. Otherwise it widens rect to cover the primary
	/// axes' bounds, shrinks it by the absolute depth offsets to get the front target, and draws
	/// walls from the target corner opposite the one it shares with the widened rect. Example: rect
	/// (0, 0, 200, 100) with offsets (10, -5) gives a 190 by 95 target at (10, 0), which shares the
	/// top-right corner, so the walls start at the target's left and bottom.
	/// </summary>
	private Rectangle DrawDepthFrame(System.Drawing.Graphics g, System.Drawing.Rectangle rect)
	{
		// Min and max object coordinates:
		if( !this.ShowsShadow )
			return rect;

		int	left = rect.Left, right = rect.Right, top = rect.Top, bottom = rect.Bottom;
		// With inverted axes the Y axis runs horizontally, so it supplies the left and right
		// limits and the X axis supplies the top and bottom.
		if( this.Model.InvertedAxes )
		{
			left = System.Math.Min( left, ((baseChartRect)this.Model.PrimaryYAxis).Bounds.Left);
			right = System.Math.Max( right, ((baseChartRect)this.Model.PrimaryYAxis).Bounds.Right ); 

			top = System.Math.Min( top, ((baseChartRect)this.Model.PrimaryXAxis).Bounds.Top ); 
			bottom = System.Math.Max( bottom, ((baseChartRect)this.Model.PrimaryXAxis).Bounds.Bottom );
		}
		else
		{
			left = System.Math.Min( left, ((baseChartRect)this.Model.PrimaryXAxis).Bounds.Left ); 
			right = System.Math.Max( right, ((baseChartRect)this.Model.PrimaryXAxis).Bounds.Right ); 

			top = System.Math.Min( top, ((baseChartRect)this.Model.PrimaryYAxis).Bounds.Top ); 
			bottom = System.Math.Max( bottom, ((baseChartRect)this.Model.PrimaryYAxis).Bounds.Bottom );
		}
		rect = new Rectangle(left,top,right-left,bottom-top);

		// The contents of the plot area:

		Rectangle	target = Rectangle.Empty;
		int off_x = (int)this.view3D.OffsetX;
		int off_y = (int)this.view3D.OffsetY;
		target.Size = new Size( rect.Size.Width - System.Math.Abs(off_x), rect.Size.Height - System.Math.Abs(off_y) );
		// A positive X offset pushes the target right; a Y offset of zero or more pushes it down,
		// while a negative one keeps the top edge.
		int	targetX = off_x>0 ? off_x + rect.Location.X : rect.Location.X;
		int targetY = off_y<0 ? rect.Location.Y : off_y + rect.Location.Y;
		target.Location = new Point(targetX, targetY);

		// Draw plot area
		SolidBrush	brush = new SolidBrush( StyleReference.BackColor );
		Pen		pen = new Pen( StyleReference.ForeColor );

		// The first shared corner that matches decides where the walls start, and width or height
		// is negated so the faces extend toward the exposed sides.
		if( rect.Left == target.Left && rect.Top == target.Top)
		{			
			//UL
			this.DrawDepthWalls(g, target.Right, target.Bottom, off_x, off_y, -target.Width , target.Height, brush, pen);
		}					

		else if( rect.Right == target.Right && rect.Top == target.Top)
		{			
			// UR
			this.DrawDepthWalls(g, target.Left, target.Bottom, off_x, off_y, target.Width, target.Height, brush, pen);
		}

		else if( rect.Right == target.Right && rect.Bottom == target.Bottom)
		{				
			//DR
			this.DrawDepthWalls(g, target.Left, target.Top, off_x, off_y, target.Width, -target.Height, brush, pen);
		}

		else if( rect.Left == target.Left && rect.Bottom == target.Bottom)
		{			
			//DL
			this.DrawDepthWalls(g, target.Right, target.Top, off_x, off_y, -target.Width, -target.Height, brush, pen);
		}

		if (brush!=null) brush.Dispose();
		if (pen!=null) pen.Dispose();

		return target;			
	}

	/// <summary>
	/// Paints only the plot-area background and its overlays, not the series. In the border and
	/// shadow branches the style is drawn into the inset rect returned by DrawDepthFrame, and that
	/// inset rect, not the full bounds, is what the paint-event handlers receive.
	/// </summary>
	public virtual void DrawContentOnly( Graphics a, Rectangle b )
	{
		if( Visible )
		{
			Rectangle	rect = new Rectangle(m_location, m_size);
			SmoothingMode	prevSm = a.SmoothingMode;
			if (antiAlias)
				a.SmoothingMode = SmoothingMode.AntiAlias;

			// Circular plot area
			if(chartModel.PrimaryXAxis.IsCircular)
			{
				// The current clip is saved and then restored with Replace, so the ellipse limits
				// only the base background drawing.
				Region		clip = a.Clip;
				GraphicsPath path = new GraphicsPath();
				path.AddEllipse(chartModel.PrimaryXAxis.PlotRectangle);		
				a.SetClip (path);
				base.Draw( a, b );
				a.SetClip(clip, CombineMode.Replace);
				path.Dispose();
			}
			// Border painting
			else if(m_ChartStyle.Border.BorderStyle != BorderStyleEnum.None)
			{
				rect.Inflate(1, 1);
				rect = DrawDepthFrame(a, rect);		// Draw a gap on the plot area background					
				m_ChartStyle.Border.SetBorderColor( StyleReference.ForeColor );
				m_ChartStyle.Draw(a, rect, m_text, null);
			}
			// Transparent plot area
			else if( ShowsShadow )
			{
				rect = DrawDepthFrame(a, rect);			// Get the rect of the plot area inset and draw a gap
				m_ChartStyle.Draw(a, rect, m_text, null);
			}
			else
				base.Draw( a, b );

			// Raise the plot area paint event
			if (chartControl.HasPlotAreaHandlers)
				chartControl.RaisePaintPlotArea(chartControl.ChartArea.PlotArea, new PaintEventArgs(a, rect));

			// Draw alarm zones
			DrawAlarmZones(a, b);

			// Standalone plot area functions
			DrawNormalCurves(a, b, false);

			// Restore smoothing mode
			if (a.SmoothingMode != prevSm)
				a.SmoothingMode = prevSm;
		}
	}

	/// <summary>
	/// Draws the normal density curve of each histogram group whose curve is visible and whose
	/// ForegroundDisplay equals foreground; DrawContentOnly passes false and Draw passes true. The
	/// fill brush stays null when the fill color is empty or transparent. The mode adds 1 for
	/// inverted axes and 2 when the axis at i + 1 is reversed, so it ranges from 0 to 3.
	/// </summary>
	private void DrawNormalCurves(Graphics g, Rectangle rect, bool foreground)
	{
		// Draw Standalone functions
		ChartGroups	groups = this.ChartControl.ChartGroups;
		int		i = 0;
		foreach (ChartGroup r in groups.ChartGroupsCollection)
		{
			if (r.IsHistogram)
			{
				NormalCurve	curve = r.Histogram.NormalDisplay;
				if (curve != null && curve.Visible && curve.ForegroundDisplay.Equals(foreground))
				{
					Pen		linePen	=	curve.LineStyle.CreatePen();
					Brush	fillBrush	=	null;
					if (!curve.FillStyle.Color1.Equals(Color.Empty))
					{
						if (!curve.FillStyle.Color1.Equals(Color.Transparent))
							fillBrush	=	curve.FillStyle.GetBrush(rect);
					}
					int mode = ChartControl.ChartAreaCore.InvertedAxes ? 1 : 0;
					if (r.IsHistogram && ChartControl.ChartAreaCore.Axes[i + 1].Reversed)
						mode += 2;
					Histogram2.DrawDensity(linePen, fillBrush, g, rect, curve.UseAntiAlias, mode);
				}
			}
			// i tracks the group's position in the collection, so it advances for every group,
			// histogram or not.
			i ++;

		}
	}

	/// <summary>
	/// By default groups are rendered from the last index down to 0, so group 0 is drawn last and
	/// lies on top; with ReversedDraw the order runs from 0 upward. A group other than group 0 is
	/// rendered only if it is compatible with group 0's type, but foreground normal curves and data
	/// labels are drawn for every group.
	/// </summary>
	public override void Draw( Graphics a, Rectangle b )
	{
		if( Visible )
		{
			ChartGroups	groups		=  ChartControl.ChartGroups;
			visibleGroupCount = 0;
			Chart2DTypeEnum	firstType	=	groups[0].ChartType;

			System.Collections.ArrayList	firstLabels		=	ChartControl.ChartLabels.fixedItems;
			System.Collections.ArrayList	secondLabels		=	ChartControl.ChartLabels.fixedRects;

			// Antialiasing
			SmoothingMode	prevSm			=	a.SmoothingMode;
			if (antiAlias)
				a.SmoothingMode = SmoothingMode.AntiAlias;

			// Draw ChartGroup

			SeriesRenderer		renderer		=	null;

			bool	reversed = false;
			int			step = -1;
			int		remaining = groups.Count;
			if (groups.ReversedDraw)
			{
				reversed	=	true;
				step		=	1;
			}
			// The start index matches the direction: 0 when stepping up and the last index when
			// stepping down, while remaining limits the loop to exactly Count passes.
			int i = (reversed ? 0 : (int)groups.Count - 1);
			while (remaining > 0)
			{
				remaining--;
				using( renderer = CreateRenderer(groups[i]) )
				{
					// Group 0 always counts as compatible, since it defines firstType.
					bool compatible	=	(i == 0) || AreCompatible(firstType, groups[i].ChartType);
					if ( renderer != null && compatible)
						renderer.Render(a, b);

					DrawNormalCurves(a, b, true);

					if( groups[i].Is3DActive )
						visibleGroupCount++;

					ChartDataSeriesCollection	seriesList	=	groups[i].ChartData.SeriesList;
					Rectangle	areaBounds	=	ChartControl.ChartAreaCore.Bounds;
					for (int s = 0; s < seriesList.Count; s++)
						seriesList[s].DrawDataLabels(a, areaBounds, i, s, firstLabels, secondLabels);
				}
				i	=	i + step;
			}
			// Restore original smoothing mode
			if (a.SmoothingMode != prevSm)
				a.SmoothingMode = prevSm;
		}
	}

	/// <summary>
	/// Types drawn on X and Y axes; Pie, Polar, Radar, Gantt and any other value return false.
	/// </summary>
	internal bool IsCartesian(Chart2DTypeEnum type)
	{
		switch (type)
		{
			case Chart2DTypeEnum.XYPlot:
			case Chart2DTypeEnum.Bar:
			case Chart2DTypeEnum.Bubble:
			case Chart2DTypeEnum.Candle:
			case Chart2DTypeEnum.HiLo:
			case Chart2DTypeEnum.HiLoOpenClose:
			case Chart2DTypeEnum.Area:
			case Chart2DTypeEnum.Step:
			case Chart2DTypeEnum.Histogram:
				return true;
		}
		return false;
	}

	internal bool IsPolar(Chart2DTypeEnum type)
	{
		return (type == Chart2DTypeEnum.Polar || type == Chart2DTypeEnum.Radar);
	}
	/// <summary>
	/// Indicates that the specified chart groups can be overlayed.
	/// </summary>
	/// <param name="first">First chart group type.</param>
	/// <param name="second">Second chart group type.</param>
	/// <returns>True if both types can be overlayed.</returns>
	internal bool AreCompatible(Chart2DTypeEnum first, Chart2DTypeEnum second)
	{
		//
		// Compatibility group ComplexType with 
		// types:  Scatter, Bar, Candle, Area	
		// Area2D, Histogram, HiLo, Step
		//
		if (IsCartesian(first) && IsCartesian(second))
			return true;
		//
		// For Pie any chart type is valid
		//
		if (first == Chart2DTypeEnum.Pie || second == Chart2DTypeEnum.Pie)
			return true;
		//
		// Polar and Radar are compatible between them
		//
		if (IsPolar(first) && IsPolar(second))
			return true;

		return false;
	}

	/// <summary>
	/// Indicates complex charts groups.
	/// </summary>
	/// <returns>True if first and second chart groups are overlayed.</returns>
	internal bool HasCompatibleGroups()
	{
		// Compares only groups 0 and 1; groups beyond index 1 play no part.
		ChartGroups	groups = ChartControl.ChartGroups;
		return AreCompatible(groups[0].ChartType, groups[1].ChartType);
	}

	/// <summary>
	/// Depth is drawn only when the 3D view shows depth and at least one group has 3D active; both
	/// DrawContentOnly and DrawDepthFrame depend on it.
	/// </summary>
	internal bool ShowsShadow
	{
		get { return	this.view3D.IsDepthVisible && this.chartControl.ChartGroups.AnyIs3DActive; }
	}

	/// <summary>
	/// Counts the 3D-active groups with a higher index than group by scanning down from the last,
	/// which are the groups Draw renders before it unless ReversedDraw is set. Returns 0 when group
	/// is not in the collection, the same result as for the last group.
	/// </summary>
	internal int CountGroupsAbove(ChartGroup group)
	{
		ChartGroups	groups		=	ChartControl.ChartGroups;
		int		i = 0;
		for (int r = groups.Count-1; r >= 0; r--)
		{
			if (groups[r].Equals(group))
				return i;
			if (groups[r].Is3DActive)
				i++;
		}
		return 0;
	}
}
