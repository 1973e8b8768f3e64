/*
 * Draws one chart group's series and alarm zones onto a GDI+ Graphics. It takes the panel and
 * group it draws, builds data-to-pixel transforms that swap axes when the chart is inverted, and
 * paints Cartesian and radar/polar alarm zones. Series outlines are drawn as depth-extruded strips
 * with side faces, base faces and leader lines, and each drawn polygon is recorded for hit
 * testing. Clip edges, direction flags, Origin, ForcesEdgeCaps and NeedsLeaderLine are instance
 * fields, so SetClipBounds and those fields must be set before DrawSeriesSegments runs. The
 * constructor may swap in a visual-effects preset, which Dispose puts back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Resources;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Collections.Generic;
using C1.Win.C1Chart;

#region SeriesRenderer
/// <summary>
/// Base renderer for one ChartGroup on one ChartPanel; derived renderers override Render and reuse
/// the geometry and clipping helpers below.
/// </summary>
internal class SeriesRenderer : IDisposable
{
	#region Protected/Internal Fields

	/// <summary>
	/// Panel being drawn: source of the axes model, style colors, 3D view settings, bounds and
	/// alarm zones.
	/// </summary>
	internal ChartPanel Canvas;

	internal ChartGroup Group;

	#endregion Protected/Internal Fields

	#region Protected/Internal Properties

	/// <summary>
	/// Position of Group in the host's group collection, set in the constructor; Cartesian alarm
	/// zones are drawn only when their own GroupIndex equals it.
	/// </summary>
	internal int GroupIndex;

	internal AxesChartArea Layout => Canvas.Model;

	internal C1.Win.C1Chart.C1Chart HostControl => Canvas.ChartControl;

	/// <summary>
	/// When false, the face-drawing code recolors the pen to the current fill shade so edges blend
	/// into the faces.
	/// </summary>
	internal bool HasOwnOutline => Group.showOutline;

	/// <summary>
	/// The group's outline color, falling back to the panel style's ForeColor when that color is
	/// empty.
	/// </summary>
	internal Color DefaultColor
	{
		get
		{
			Color c = Group.outlineColor;
			if (c.IsEmpty)
				c = Canvas.StyleReference.ForeColor;
			return c;
		}
	}

	#endregion Protected/Internal Properties
	#region Protected/Internal Methods

	/// <summary>
	/// Picks one representative color per brush type: hatch gives its background, linear gradient
	/// its first color, path gradient its center. Any other brush gives Color.Empty and breaks into
	/// the debugger only when one is attached.
	/// </summary>
	internal Color GetBrushColor(
		Brush brush)
	{
		Color color = Color.Empty;
		if(brush is SolidBrush)
			color = ((SolidBrush)brush).Color;
		else if(brush is HatchBrush)
			color = ((HatchBrush)brush).BackgroundColor;
		else if(brush is LinearGradientBrush)
			color = ((LinearGradientBrush)brush).LinearColors[0];
		else if(brush is PathGradientBrush)
			color = ((PathGradientBrush)brush).CenterColor;
		else if(Debugger.IsAttached)
			Debugger.Break();
		return color;
	}

	internal void ApplyOutline(
		ref Pen pen,
		FillStyle fillStyle)
	{
		ApplyOutlinePen(ref pen, fillStyle, DefaultColor);
	}

	/// <summary>
	/// Resolves color and width from fillStyle over the defaults (width 1) and replaces pen only
	/// when one of them differs, disposing the caller's old pen. For example, a red outline of
	/// thickness 3 gives new Pen(red, 3). If the resolved color is empty the pen is left as passed,
	/// possibly null.
	/// </summary>
	internal static void ApplyOutlinePen(
		ref Pen pen,
		FillStyle fillStyle,
		Color defaultColor)
	{
		Color color = defaultColor;
		int num = 1;
		if(fillStyle != null)
		{
			if(!fillStyle.OutlineColor.IsEmpty)
				color = fillStyle.OutlineColor;
			if(fillStyle.OutlineThickness != num)
				num = fillStyle.OutlineThickness;
		}
		if(!color.IsEmpty)
		{
			if(pen == null || color != pen.Color || pen.Width != num)
			{
				if(pen != null)
					pen.Dispose();
				if(num > 1)
					pen = new Pen(color, num);
				else
					pen = new Pen(color);
			}
		}
	}

	internal bool IsInverted => Layout.InvertedAxes;

	public virtual void Render(
		Graphics graphics,
		Rectangle bounds
		)
	{
	}

	/// <summary>
	/// Thin wrappers that route pixel conversions through ChartMath.
	/// </summary>
	internal int ToPixelIntPair(
		int numerator,
		int denominator
		) => ChartMath.IntegerDivide(numerator, denominator);

	internal int ToPixelInt(
		int value) => ChartMath.Halve(value);

	internal int ToPixelFloat(
		float value) => ChartMath.TruncateSingle(value);

	internal int ToPixelDouble(
		double value) => ChartMath.TruncateDouble(value);

	internal RectangleF ToRectangleF(
		Rectangle rect
		)
		=>
		new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);

	internal PointF ToPointF(
		Point point
		)
		=>
		new PointF(point.X, point.Y);

	/// <summary>
	/// Builds the data-to-pixel affine map. When inverted, data X feeds device Y and data Y feeds
	/// device X. With scale (10, -4), offset (50, 300) and data (2, 5), the normal map gives (70,
	/// 280) and the inverted one gives (280, 70).
	/// </summary>
	internal Matrix CreateMatrix(
		double scaleX,
		double scaleY,
		double offsetX,
		double offsetY,
		bool inverted)
	{
		Matrix matrix = null;
		if(inverted)
			matrix = new Matrix(0f, (float)scaleX, (float)scaleY, 0f, (float)offsetY, (float)offsetX);
		else
			matrix = new Matrix((float)scaleX, 0f, 0f, (float)scaleY, (float)offsetX, (float)offsetY);
		return matrix;
	}

	internal Matrix CreateOrientedMatrix(
		double scaleX,
		double scaleY,
		double offsetX,
		double offsetY
		)
		=>
		CreateMatrix(scaleX, scaleY, offsetX, offsetY, IsInverted);

	/// <summary>
	/// Same coefficient layout as CreateMatrix, in the BarGeometryBuilder type that DrawAlarmZones
	/// uses for rectangles and point arrays.
	/// </summary>
	internal BarGeometryBuilder CreateTransform(
		double scaleX,
		double scaleY,
		double offsetX,
		double offsetY,
		bool inverted)
	{
		BarGeometryBuilder ce1 = null;
		if(inverted)
			ce1 = new BarGeometryBuilder(0.0, scaleX, scaleY, 0.0, offsetY, offsetX);
		else
			ce1 = new BarGeometryBuilder(scaleX, 0.0, 0.0, scaleY, offsetX, offsetY);
		return ce1;
	}

	/// <summary>
	/// For a group that is not itself 3D and is not the first group, while depth is visible, the 3D
	/// view offset is added. When inverted the two offsets are swapped beforehand, because
	/// CreateTransform swaps them again, so the view's OffsetX still lands on device X.
	/// </summary>
	internal BarGeometryBuilder CreateOffsetTransform(
		double scaleX,
		double scaleY,
		double offsetX,
		double offsetY
		)
	{
		if(!Group.Is3DActive && Canvas.view3D.IsDepthVisible && HostControl.ChartGroups.ChartGroupsCollection.IndexOfGroup(Group) != 0)
		{
			float x = Canvas.view3D.OffsetX;
			float y = Canvas.view3D.OffsetY;
			if(IsInverted)
			{
				x = y;
				y = Canvas.view3D.OffsetX;
			}
			return CreateTransform(scaleX, scaleY, offsetX + (double)x, offsetY + (double)y, IsInverted);
		}
		return CreateTransform(scaleX, scaleY, offsetX, offsetY, IsInverted);
	}

	/// <summary>
	/// Paints Cartesian alarm zones inside the padded plot rectangle grown by 2 pixels, then
	/// restores the previous clip. Zones are walked from the last index down, so lower-indexed
	/// zones paint over higher ones. Each zone's stored geometry is cleared first, so hidden zones
	/// and zones of other groups end with none.
	/// </summary>
	public virtual void DrawAlarmZones(
		Graphics graphics,
		Rectangle bounds
		)
	{
		ChartAxis bo1 = Layout.PrimaryXAxis;
		if(bo1.IsCartesian)
		{
			AlarmZonesCollection alarmZonesCollection = Canvas.AlarmZones;
			int count = alarmZonesCollection.Count;
			if(count > 0)
			{
				ChartAxis bo2;
				// DrawingOrder 0 measures zones against the primary Y axis; any other value uses
				// Y2.
				if(Group.DrawingOrder == 0)
					bo2 = Layout.PrimaryYAxis;
				else
					bo2 = Layout.PrimaryY2Axis;
				BarGeometryBuilder ce1 = CreateOffsetTransform(bo1.PixelsPerUnit, bo2.PixelsPerUnit, bo1.PixelOffset, bo2.PixelOffset);
				Region clip = graphics.Clip;
				Rectangle clipRect = Layout.GetPaddedRect(Canvas.Bounds);
				clipRect.Inflate(2, 2);
				graphics.SetClip(clipRect);
				for(int index = count - 1; index >= 0; --index)
				{
					AlarmZone alarmZone = alarmZonesCollection[index];
					bool num1 = false;
					bool num2 = false;
					alarmZone.SetGeometry(null);
					if(alarmZone.Visible && alarmZone.GroupIndex == GroupIndex)
					{
						Brush brush = alarmZone.CreateFillBrush();
						Pen pen = alarmZone.CreateBorderPen();
						double num3 = 0.0;
						if(brush != null && pen != null)
						{
							AxisRangePair cd1 = alarmZone.Extents;
							// Extents hold a start and an end on each axis until the subtraction
							// below turns the end into a width. A 0/0 pair means the whole axis
							// range, and a start above the end is swapped: 8..3 becomes X = 3,
							// width 5.
							if(cd1.Left == 0.0 && cd1.Width == 0.0)
							{
								cd1.X = bo1.Minimum;
								cd1.Width = bo1.Maximum;
							}
							else if(cd1.Left > cd1.Width)
							{
								num3 = cd1.Width;
								cd1.Width = cd1.X;
								cd1.X = num3;
							}
							cd1.Width -= cd1.X;
							if(cd1.Top == 0.0 && cd1.Height == 0.0)
							{
								cd1.Y = bo2.Minimum;
								cd1.Height = bo2.Maximum;
							}
							else if(cd1.Top > cd1.Height)
							{
								num3 = cd1.Height;
								cd1.Height = cd1.Y;
								cd1.Y = num3;
							}
							cd1.Height -= cd1.Y;
							// num1/num2 note a nonzero data width/height. After pixel sizing they
							// come to mean the zone is visible but at most one pixel across, so it
							// is drawn as a thin outline.
							AxisRangePair cd2 = ClipToAxes(cd1, bo1, bo2);
							num1 = cd2.Width != 0.0;
							num2 = cd2.Height != 0.0;
							if(!cd2.IsEmpty)
							{
								// Width is set to the log of the right edge before X is rescaled,
								// because Right is derived from the current X and width and would
								// be wrong once X changed.
								if(bo1.IsLogarithmic)
								{
									cd2.Width = bo1.ToLogScale(cd2.Right);
									cd2.X = bo1.ToLogScale(cd2.X);
									cd2.Width -= cd2.X;
								}
								if(bo2.IsLogarithmic)
								{
									cd2.Height = bo2.ToLogScale(cd2.Bottom);
									cd2.Y = bo2.ToLogScale(cd2.Y);
									cd2.Height -= cd2.Y;
								}
								AxisRangePair cd3 = ce1.TransformRectangle(cd2);
								// With a shadow showing, the pixel rectangle shifts by the 3D view
								// offset.
								if(Canvas.ShowsShadow)
								{
									View3D view = Canvas.view3D;
									int num4 = ToPixelFloat(view.OffsetX);
									int num5 = ToPixelFloat(view.OffsetY);
									cd3.X += num4;
									cd3.Y += num5;
								}
								bool flag1 = false;
								bool flag2 = false;
								if(alarmZone.Shape != AlarmZoneShapeEnum.Polygon)
								{
									// A zone narrower than MinWidth is widened about its center.
									// For X = 100, width 2 and MinWidth 6, the center 101 rounds
									// via 101.5 to 102, so X becomes 99 and the zone spans
									// 99..105.
									if(alarmZone.MinWidth > cd3.Width)
									{
										cd3.X = cd3.X + 0.5 * cd3.Width;
										cd3.Width = alarmZone.MinWidth;
										cd3.X = Math.Round(cd3.X + 0.5);
										cd3.X -= alarmZone.MinWidth / 2;
										num1 = flag1 = true;
									}
									if(alarmZone.MinHeight > cd3.Height)
									{
										cd3.Y = cd3.Y + 0.5 * cd3.Height;
										cd3.Height = alarmZone.MinHeight;
										cd3.Y = Math.Round(cd3.Y + 0.5);
										cd3.Y -= alarmZone.MinHeight / 2;
										num2 = flag2 = true;
									}
									// Edges not widened are snapped to whole pixels.
									if(num1 && !flag1)
										cd3.X = Math.Round(cd3.X);
									if(num2 && !flag2)
										cd3.Y = Math.Round(cd3.Y);
									num1 = num1 && cd3.Width <= 1.0;
									num2 = num2 && cd3.Height <= 1.0;
								}
								switch(alarmZone.Shape)
								{
									// Polygon vertices come from the chart data, are log-scaled if
									// either axis needs it, mapped to pixels and clipped to the
									// zone rectangle. The clipped shape is stored as geometry even
									// when it has too few points to draw.
									case AlarmZoneShapeEnum.Polygon:
										DataPoint[] polygon = alarmZone.GetValidVertices(Group.ChartData);
										if(polygon == null)
											break;
										if(bo1.IsLogarithmic || bo2.IsLogarithmic)
											polygon = ScalePoints(polygon, Group.ChartData.Hole, bo1, bo2);
										PointF[] transformed = ce1.TransformToPointFs(polygon);
										PointF[] clipped = PolygonClipper.ClipPointsF(transformed, cd3.ToRectangleF());
										alarmZone.SetGeometry(clipped);
										if(clipped == null || clipped.Length <= 2)
											break;
										graphics.FillPolygon(brush, clipped);
										graphics.DrawPolygon(pen, clipped);
										break;
									case AlarmZoneShapeEnum.Ellipse:
										RectangleF rectangleF1 = cd3.ToRectangleF();
										// A thin zone is drawn as an outline rectangle only, half
										// a pixel smaller with a 0.5 floor, because a filled
										// ellipse that small would not show.
										if(num2 | num1)
										{
											rectangleF1.Width -= 0.5f;
											rectangleF1.Height -= 0.5f;
											if(num1 && (double)rectangleF1.Width < 0.5)
												rectangleF1.Width = 0.5f;
											if(num2 && (double)rectangleF1.Height < 0.5)
												rectangleF1.Height = 0.5f;
											graphics.DrawRectangle(pen, rectangleF1.X, rectangleF1.Y, rectangleF1.Width, rectangleF1.Height);
										}
										else
										{
											graphics.FillEllipse(brush, rectangleF1.X, rectangleF1.Y, rectangleF1.Width, rectangleF1.Height);
											graphics.DrawEllipse(pen, rectangleF1.X, rectangleF1.Y, rectangleF1.Width, rectangleF1.Height);
										}
										alarmZone.SetGeometry(rectangleF1);
										break;
									default:
										RectangleF rectangleF2 = cd3.ToRectangleF();
										if(num2 | num1)
										{
											rectangleF2.Width -= 0.5f;
											rectangleF2.Height -= 0.5f;
											if(num1 && (double)rectangleF2.Width < 0.5)
												rectangleF2.Width = 0.5f;
											if(num2 && (double)rectangleF2.Height < 0.5)
												rectangleF2.Height = 0.5f;
											graphics.DrawRectangle(pen, rectangleF2.X, rectangleF2.Y, rectangleF2.Width, rectangleF2.Height);
										}
										else
										{
											// A rectangle widened to its minimum size loses half a
											// pixel on that side, never going below 0.5.
											if(flag1)
											{
												rectangleF2.Width -= 0.5f;
												if((double)rectangleF2.Width < 0.5)
													rectangleF2.Width = 0.5f;
											}
											if(flag2)
											{
												rectangleF2.Height -= 0.5f;
												if((double)rectangleF2.Height < 0.5)
													rectangleF2.Height = 0.5f;
											}
											graphics.FillRectangle(brush, rectangleF2.X, rectangleF2.Y, rectangleF2.Width, rectangleF2.Height);
											graphics.DrawRectangle(pen, rectangleF2.X, rectangleF2.Y, rectangleF2.Width, rectangleF2.Height);
										}
										alarmZone.SetGeometry(rectangleF2);
										break;
								}
							}
						}
						// Brush and pen are disposed for every visible zone, even when only one of
						// them was created.
						if(brush != null)
							brush.Dispose();
						if(pen != null)
							pen.Dispose();
					}
				}
				// The transform is reset before the saved clip is put back.
				if(ce1 != null)
					ce1.Reset();
				graphics.SetClip(clip, CombineMode.Replace);
			}
		}
	}

	/// <summary>
	/// Paints alarm zones as ring sectors around the axis center on radar or polar charts, clipped
	/// to the plot ellipse. Here zones are not filtered by group and no geometry is stored. Angles
	/// run over the X axis range (polar) or one full turn (radar), and radii over the primary Y
	/// axis range.
	/// </summary>
	public virtual void DrawRadarAlarmZones(
		Graphics graphics,
		Rectangle bounds
		)
	{
		ChartAxis bo = Layout.PrimaryXAxis;
		if(bo.IsRadar || bo.IsPolar)
		{
			AlarmZonesCollection zones = Canvas.AlarmZones;
			int count = zones.Count;
			if(count > 0)
			{
				ChartAxis zone = Layout.PrimaryYAxis;
				double num1 = zone.Minimum;
				double num2 = zone.Maximum;
				double num3 = 0.0;
				double num4 = 0.0;
				bool flag1 = false;
				double x = bo.CenterPoint.X;
				double y = bo.CenterPoint.Y;
				double num5 = 0.0;
				int num6 = 0;
				// Radar uses 0 to 360 or 0 to 2π. With flat grid lines the ring becomes a polygon
				// with one side per major X value, each spanning 2π / count radians.
				if(bo.IsPolar)
				{
					num3 = bo.Minimum;
					num4 = bo.Maximum;
				}
				else
				{
					num3 = 0.0;
					num4 = bo.UsesDegrees ? 360.0 : 2.0 * Math.PI;
					flag1 = Group.Radar.FlatGridLines;
					if(flag1)
					{
						num6 = bo.GetMajorValues().Length;
						if(num6 > 0)
							num5 = 2.0 * Math.PI / (double)num6;
					}
				}
				// GDI+ y grows downward, so with the -1 factor on sines angles advance
				// counterclockwise on screen; a reversed X axis makes them advance clockwise.
				int num7;
				if(bo.Reversed)
					num7 = 1;
				else
					num7 = -1;
				bool flag2 = zone.Reversed;
				double num8 = zone.PixelsPerUnit;
				Region clip = graphics.Clip;
				// The clip path is disposed right away because SetClip has already taken the
				// shape.
				System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
				graphicsPath1.AddEllipse(bo.PlotRectangle);
				graphics.SetClip(graphicsPath1);
				graphicsPath1.Dispose();
				for(int index = count - 1; index >= 0; --index)
				{
					AlarmZone alarmZone = zones[index];
					if(alarmZone.Visible)
					{
						Brush brush = alarmZone.CreateFillBrush();
						Pen pen = alarmZone.CreateBorderPen();
						if(brush != null && pen != null)
						{
							AxisRangePair cd1 = alarmZone.Extents;
							double num9 = 0.0;
							// Same start/end normalization as the Cartesian zones, but only the
							// angular pair becomes a width; Height stays the radial end value,
							// used below.
							if(cd1.Left == 0.0 && cd1.Width == 0.0)
							{
								cd1.X = num3;
								cd1.Width = num4;
							}
							else if(cd1.Left > cd1.Width)
							{
								num9 = cd1.Width;
								cd1.Width = cd1.X;
								cd1.X = num9;
							}
							cd1.Width -= cd1.X;
							if(cd1.Top == 0.0 && cd1.Height == 0.0)
							{
								cd1.Y = num1;
								cd1.Height = num2;
							}
							else if(cd1.Top > cd1.Height)
							{
								num9 = cd1.Height;
								cd1.Height = cd1.Y;
								cd1.Y = num9;
							}
							// Radar angles are offset by a quarter of the sweep on top of the axis
							// start angle. Values are turned into degrees because AddArc and the
							// later DegreesToRadians calls expect degrees.
							double val1_1 = cd1.X + bo.StartAngle + (bo.IsRadar ? bo.SweepAngle / 4.0 : 0.0);
							double num10 = cd1.Width;
							if(!bo.UsesDegrees)
							{
								val1_1 = bo.CircularSettings.ToDegreesIfRadians(val1_1);
								num10 = bo.CircularSettings.ToDegreesIfRadians(num10);
							}
							double num11 = 0.0;
							double num12 = 0.0;
							// num11 is the outer and num12 the inner radius in pixels. Not
							// reversed, with Y minimum 0, 20 pixels per unit and a zone 2..5:
							// outer 100, inner 40. Reversed, radii are measured from the maximum,
							// and a start below the minimum uses the full range.
							if(flag2)
							{
								num12 = (num2 - cd1.Height) * num8;
								num11 = num8;
								if(cd1.Y < num1)
									num11 *= num2 - num1;
								else
									num11 *= num2 - cd1.Y;
							}
							else
							{
								num11 = (cd1.Height - zone.Minimum) * num8;
								num12 = 0.0;
								if(cd1.Y >= num1)
									num12 = (cd1.Y - num1) * num8;
							}
							double num13 = 0.0;
							double num14 = 0.0;
							double num15 = 0.0;
							double val1_2 = 0.0;
							// Zones with no positive outer radius are skipped.
							if(num11 > 0.0)
							{
								GraphicsPath graphicsPath2 = new GraphicsPath();
								graphicsPath2.StartFigure();
								double angle = 0.0;
								if(flag1)
								{
									double radius = num11;
									angle = bo.CircularSettings.DegreesToRadians(val1_1);
									// Flat mode traces every side of the grid polygon at the outer
									// radius, starting from the zone's start angle.
									for(int index1 = 0; index1 < num6; ++index1)
									{
										double num16 = radius * Math.Cos(angle) + x;
										double num17 = num7 * radius * Math.Sin(angle) + y;
										angle += num5;
										double num18 = radius * Math.Cos(angle) + x;
										double num19 = num7 * radius * Math.Sin(angle) + y;
										graphicsPath2.AddLine(new DataPoint(num16, num17).ToPointF(), new DataPoint(num18, num19).ToPointF());
									}
								}
								else
								{
									// Arc mode uses a square of side twice the outer radius
									// centered on the axis center and sweeps the zone's angular
									// width.
									cd1.Width = num11 * 2.0;
									cd1.Height = cd1.Width;
									cd1.X = bo.CenterPoint.X - cd1.Width / 2.0;
									cd1.Y = bo.CenterPoint.Y - cd1.Width / 2.0;
									graphicsPath2.AddArc(cd1.ToRectangleF(), (float)(num7 * val1_1), (float)(num7 * num10));
								}
								// The closing radial edge runs at the end angle from the outer
								// radius to the inner one, scaled by inner/outer. At angle 0 with
								// radii 100 and 40 it goes from (cx+100, cy) to (cx+40, cy).
								val1_1 += num10;
								angle = bo.CircularSettings.DegreesToRadians(val1_1);
								num13 = num11 * Math.Cos(angle);
								num14 = num7 * num11 * Math.Sin(angle);
								num15 = num13 * num12 / num11;
								val1_2 = num14 * num12 / num11;
								double num20 = num13 + bo.CenterPoint.X;
								double num21 = num14 + bo.CenterPoint.Y;
								double num22 = num15 + bo.CenterPoint.X;
								double num23 = val1_2 + bo.CenterPoint.Y;
								graphicsPath2.AddLine(new DataPoint(num20, num21).ToPointF(), new DataPoint(num22, num23).ToPointF());
								if(num12 > 0.0)
								{
									if(flag1)
									{
										double radius = num12;
										angle = bo.CircularSettings.DegreesToRadians(val1_1);
										for(int index2 = 0; index2 < num6; ++index2)
										{
											double num24 = radius * Math.Cos(angle) + x;
											double num25 = num7 * radius * Math.Sin(angle) + y;
											angle += num5;
											double num26 = radius * Math.Cos(angle) + x;
											double num27 = num7 * radius * Math.Sin(angle) + y;
											graphicsPath2.AddLine(new DataPoint(num24, num25).ToPointF(), new DataPoint(num26, num27).ToPointF());
										}
									}
									else
									{
										// The inner arc sits in the outer square shrunk by outer
										// minus inner on each side and sweeps backward toward the
										// start angle. With no inner radius CloseFigure joins the
										// center to the start, giving a pie slice.
										double num28 = num11 - num12;
										double inset = num28 * 2.0;
										cd1.X += num28;
										cd1.Y += num28;
										cd1.Width -= inset;
										cd1.Height -= inset;
										graphicsPath2.AddArc(cd1.ToRectangleF(), (float)(num7 * val1_1), (float)(-num7 * num10));
									}
								}
								graphicsPath2.CloseFigure();
								graphics.FillPath(brush, graphicsPath2);
								graphics.DrawPath(pen, graphicsPath2);
								graphicsPath2.Dispose();
							}
						}
						if(brush != null)
							brush.Dispose();
						if(pen != null)
							pen.Dispose();
					}
				}
				graphics.SetClip(clip, CombineMode.Replace);
			}
		}
	}

	/// <summary>
	/// Trims a data-space range to the axes' minimum/maximum; for X axis 0..10, X = -2 with width 5
	/// becomes X = 0, width 3. A range wholly outside on any side returns the all-zero range, which
	/// callers treat as empty.
	/// </summary>
	private AxisRangePair ClipToAxes(
		AxisRangePair range,
		ChartAxis xAxis,
		ChartAxis yAxis
		)
	{
		bool flag = true;
		if(range.Left < xAxis.Minimum)
		{
			if(range.Right < xAxis.Minimum)
				flag = false;
			else
			{
				range.Width -= xAxis.Minimum - range.X;
				range.X = xAxis.Minimum;
			}
		}
		if(range.Right > xAxis.Maximum)
		{
			if(range.Left > xAxis.Maximum)
				flag = false;
			else
				range.Width -= range.Right - xAxis.Maximum;
		}
		if(range.Top < yAxis.Minimum)
		{
			if(range.Bottom < yAxis.Minimum)
				flag = false;
			else
			{
				range.Height -= yAxis.Minimum - range.Top;
				range.Y = yAxis.Minimum;
			}
		}
		if(range.Bottom > yAxis.Maximum)
		{
			if(range.Top > yAxis.Maximum)
				flag = false;
			else
				range.Height -= range.Bottom - yAxis.Maximum;
		}
		if(flag)
			return range;
		return new AxisRangePair(0.0, 0.0, 0.0, 0.0);
	}

	/// <summary>
	/// Rewrites points in place and returns the same array. On a log axis, holes and non-positive
	/// values, which have no logarithm, become holeValue.
	/// </summary>
	protected DataPoint[] ScalePoints(
		DataPoint[] points,
		double holeValue,
		ChartAxis xAxis,
		ChartAxis yAxis)
	{
		for(int index = 0; index < points.Length; ++index)
		{
			if(xAxis.IsLogarithmic)
			{
				if(!Group.ChartData.IsHole(points[index].X) && points[index].X > 0.0)
					points[index].X = xAxis.ToLogScale(points[index].X);
				else
					points[index].X = holeValue;
			}
			if(yAxis.IsLogarithmic)
			{
				if(!Group.ChartData.IsHole(points[index].Y) && points[index].Y > 0.0)
					points[index].Y = yAxis.ToLogScale(points[index].Y);
				else
					points[index].Y = holeValue;
			}
		}
		return points;
	}

	/// <summary>
	/// Single-point form of ScalePoints with the same hole and non-positive rules.
	/// </summary>
	protected DataPoint ScalePoint(
		DataPoint point,
		double holeValue,
		ChartAxis xAxis,
		ChartAxis yAxis)
	{
		if(xAxis.IsLogarithmic)
		{
			if(!Group.ChartData.IsHole(point.X) && point.X > 0.0)
				point.X = xAxis.ToLogScale(point.X);
			else
				point.X = holeValue;
		}
		if(yAxis.IsLogarithmic)
		{
			if(!Group.ChartData.IsHole(point.Y) && point.Y > 0.0)
				point.Y = yAxis.ToLogScale(point.Y);
			else
				point.Y = holeValue;
		}
		return point;
	}

	/// <summary>
	/// Marks non-positive values on the chosen axes as holes in place without rescaling; values
	/// already holes are left alone.
	/// </summary>
	protected DataPoint[] ReplaceNonPositive(
		DataPoint[] points,
		double holeValue,
		bool checkX,
		bool checkY)
	{
		for(int index = 0; index < points.Length; ++index)
		{
			if(checkX)
			{
				if(!Group.ChartData.IsHole(points[index].X) && points[index].X <= 0.0)
					points[index].X = holeValue;
			}
			if(checkY)
			{
				if(!Group.ChartData.IsHole(points[index].Y) && points[index].Y <= 0.0)
					points[index].Y = holeValue;
			}
		}
		return points;
	}

	/// <summary>
	/// Judges a displacement by dy when axes are inverted and by dx otherwise: positive dx
	/// (negative dy when inverted) counts, the sign flips when the X axis is reversed, and zero
	/// never counts.
	/// </summary>
	protected bool IsClipped(
		float dx,
		float dy)
	{
		bool reversed = Layout.PrimaryXAxis.Reversed;
		if(Layout.InvertedAxes)
		{
			if(dy < 0.0f && !reversed || dy > 0.0f & reversed)
				return true;
		}
		else if(dx > 0.0f && !reversed || dx < 0.0f & reversed)
			return true;
		return false;
	}

	/// <summary>
	/// Maps two data corners to pixels and stores the clip edges sorted so that ClipLeft &lt;=
	/// ClipRight and ClipTop &lt;= ClipBottom. The direction flags record whether the first
	/// corner's pixel X is greater, and its pixel Y smaller, than the second's.
	/// </summary>
	protected void SetClipBounds(
		double x1,
		double y1,
		double x2,
		double y2,
		BarGeometryBuilder transform)
	{
		PointF pointF1 = transform.TransformToPointF(new DataPoint(x1, y1));
		PointF pointF2 = transform.TransformToPointF(new DataPoint(x2, y2));
		IsXAscending = pointF1.X > (double)pointF2.X;
		IsYAscending = pointF1.Y < (double)pointF2.Y;
		ClipLeft = Math.Min(pointF1.X, pointF2.X);
		ClipRight = Math.Max(pointF1.X, pointF2.X);
		ClipTop = Math.Min(pointF1.Y, pointF2.Y);
		ClipBottom = Math.Max(pointF1.Y, pointF2.Y);
	}

	/// <summary>
	/// Extrudes face[0]..face[1] by the depth vector into a four-point quad in place, so face must
	/// have four slots. The quad is filled in the Top shade and outlined in that fill color, then
	/// the pen color is restored. Edge 1 adds the face[0]-face[3] depth edge, edge 2 the
	/// face[1]-face[2] one; the quad is kept as LastPolygon.
	/// </summary>
	private void DrawSideFace(
		Graphics graphics,
		Brush brush,
		SolidBrush solidBrush,
		Pen pen,
		Color baseColor,
		PointF[] face,
		float depthX,
		float depthY,
		int edge)
	{
		face[2].X = face[1].X + depthX;
		face[2].Y = face[1].Y + depthY;
		face[3].X = face[0].X + depthX;
		face[3].Y = face[0].Y + depthY;
		if(brush != null)
		{
			if(solidBrush != null)
			{
				solidBrush.Color = Canvas.view3D.ShadeColor(baseColor, ColorRole.Top);
				if(!HasOwnOutline)
					pen.Color = solidBrush.Color;
			}
			graphics.FillPolygon(brush, face);
			Color color = pen.Color;
			if(solidBrush != null)
				pen.Color = solidBrush.Color;
			graphics.DrawPolygon(pen, face);
			pen.Color = color;
		}
		if(pen != null)
		{
			if(edge == 1)
				graphics.DrawLine(pen, face[0], face[3]);
			else if(edge == 2)
				graphics.DrawLine(pen, face[1], face[2]);
		}
		LastPolygon = (PointF[])face.Clone();
	}

	/// <summary>
	/// Clips a two-point segment in place to ClipLeft..ClipRight by linear interpolation. For
	/// (0,0)-(10,10) with ClipLeft 4 the first point becomes (4,4). The strict comparisons ensure
	/// the X values differ, so the slope never divides by zero. A segment wholly outside is left
	/// unchanged; callers test for that afterwards.
	/// </summary>
	private void ClipSegmentX(
		PointF[] segment)
	{
		if(segment[0].X < ClipLeft && segment[1].X > ClipLeft)
		{
			segment[0].Y = segment[0].Y + (segment[1].Y - segment[0].Y) / (segment[1].X - segment[0].X) * (ClipLeft - segment[0].X);
			segment[0].X = ClipLeft;
		}
		else if(segment[0].X > ClipLeft && segment[1].X < ClipLeft)
		{
			segment[1].Y = segment[1].Y + (segment[1].Y - segment[0].Y) / (segment[1].X - segment[0].X) * (ClipLeft - segment[1].X);
			segment[1].X = ClipLeft;
		}
		if(segment[0].X < ClipRight && segment[1].X > ClipRight)
		{
			segment[1].Y = segment[1].Y + (segment[1].Y - segment[0].Y) / (segment[1].X - segment[0].X) * (ClipRight - segment[1].X);
			segment[1].X = ClipRight;
		}
		else
		{
			if(segment[0].X <= ClipRight || segment[1].X >= ClipRight)
				return;
			segment[0].Y = segment[0].Y + (segment[1].Y - segment[0].Y) / (segment[1].X - segment[0].X) * (ClipRight - segment[0].X);
			segment[0].X = ClipRight;
		}
	}

	/// <summary>
	/// Vertical counterpart of ClipSegmentX, interpolating X against ClipTop..ClipBottom.
	/// </summary>
	private void ClipSegmentY(
		PointF[] segment)
	{
		if(segment[0].Y < ClipTop && segment[1].Y > ClipTop)
		{
			segment[0].X = segment[0].X + (segment[1].X - segment[0].X) / (segment[1].Y - segment[0].Y) * (ClipTop - segment[0].Y);
			segment[0].Y = ClipTop;
		}
		else if(segment[0].Y > ClipTop && segment[1].Y < ClipTop)
		{
			segment[1].X = segment[1].X + (segment[1].X - segment[0].X) / (segment[1].Y - segment[0].Y) * (ClipTop - segment[1].Y);
			segment[1].Y = ClipTop;
		}
		if(segment[0].Y < ClipBottom && segment[1].Y > ClipBottom)
		{
			segment[1].X = segment[1].X + (segment[1].X - segment[0].X) / (segment[1].Y - segment[0].Y) * (ClipBottom - segment[1].Y);
			segment[1].Y = ClipBottom;
		}
		else
		{
			if(segment[0].Y <= ClipBottom || segment[1].Y >= ClipBottom)
				return;
			segment[0].X = segment[0].X + (segment[1].X - segment[0].X) / (segment[1].Y - segment[0].Y) * (ClipBottom - segment[0].Y);
			segment[0].Y = ClipBottom;
		}
	}

	/// <summary>
	/// Extrudes a base segment like DrawSideFace. The front and back edges are always outlined,
	/// plus the face[0]-face[3] depth edge when |side| is 1 or face[1]-face[2] when it is 2.
	/// </summary>
	private void DrawBaseFace(
		Graphics graphics,
		Brush brush,
		SolidBrush solidBrush,
		Pen pen,
		Color baseColor,
		PointF[] face,
		float depthX,
		float depthY,
		int side)
	{
		face[2].X = face[1].X + depthX;
		face[2].Y = face[1].Y + depthY;
		face[3].X = face[0].X + depthX;
		face[3].Y = face[0].Y + depthY;
		if(brush != null)
		{
			if(solidBrush != null)
			{
				solidBrush.Color = Canvas.view3D.ShadeColor(baseColor, ColorRole.Top);
				if(!HasOwnOutline)
					pen.Color = solidBrush.Color;
			}
			graphics.FillPolygon(brush, face);
			Color color = pen.Color;
			if(solidBrush != null)
				pen.Color = solidBrush.Color;
			graphics.DrawPolygon(pen, face);
			pen.Color = color;
		}
		if(pen == null)
			return;
		graphics.DrawLine(pen, face[0], face[1]);
		graphics.DrawLine(pen, face[2], face[3]);
		if(Math.Abs(side) == 1)
			graphics.DrawLine(pen, face[0], face[3]);
		if(Math.Abs(side) != 2)
			return;
		graphics.DrawLine(pen, face[1], face[2]);
	}

	/// <summary>
	/// Drops a line from the clamped start point, or end point when useEnd, to the Origin baseline,
	/// horizontal when inverted and vertical otherwise. Clearing NeedsLeaderLine limits it to once
	/// per DrawSeriesSegments call; a null pen returns without clearing it.
	/// </summary>
	private void DrawLeaderLine(
		Graphics graphics,
		Pen pen,
		PointF[] segment,
		float offsetX,
		float offsetY,
		bool useEnd)
	{
		if(pen == null)
			return;
		if(IsInverted)
		{
			if(useEnd)
			{
				float num = ChartMath.ClampSingle(segment[1].Y, ClipTop, ClipBottom) + offsetY;
				graphics.DrawLine(pen, ChartMath.ClampSingle(segment[1].X, ClipLeft, ClipRight) + offsetX, num, Origin.X + offsetX, num);
			}
			else
			{
				float num = ChartMath.ClampSingle(segment[0].Y, ClipTop, ClipBottom) + offsetY;
				graphics.DrawLine(pen, ChartMath.ClampSingle(segment[0].X, ClipLeft, ClipRight) + offsetX, num, Origin.X + offsetX, num);
			}
		}
		else if(useEnd)
		{
			float num = ChartMath.ClampSingle(segment[1].X, ClipLeft, ClipRight) + offsetX;
			graphics.DrawLine(pen, num, ChartMath.ClampSingle(segment[1].Y, ClipTop, ClipBottom) + offsetY, num, Origin.Y + offsetY);
		}
		else
		{
			float num = ChartMath.ClampSingle(segment[0].X, ClipLeft, ClipRight) + offsetX;
			graphics.DrawLine(pen, num, ChartMath.ClampSingle(segment[0].Y, ClipTop, ClipBottom) + offsetY, num, Origin.Y + offsetY);
		}
		NeedsLeaderLine = false;
	}

	/// <summary>
	/// Projects the part of a segment on the drawing side of the Origin baseline onto that
	/// baseline, giving points 0 and 1 of a four-slot array (DrawBaseFace fills 2 and 3). It
	/// returns null when the segment lies wholly past one clip edge or on the other side.
	/// </summary>
	private PointF[] GetBaseSegment(
		PointF[] segment,
		float offsetX,
		float offsetY,
		ref int side
		)
	{
		PointF[] pointFArray = null;
		bool r;
		if(IsInverted)
		{
			if(segment[0].Y >= ClipBottom && segment[1].Y >= ClipBottom)
				return null;
			if(segment[0].Y <= ClipTop && segment[1].Y <= ClipTop)
				return null;
			// A positive depth offset across the value axis selects the side below the baseline in
			// screen terms.
			r = offsetX > 0.0f;
			if(segment[0].X >= Origin.X && segment[1].X >= Origin.X && !r)
			{
				pointFArray = (PointF[])Array.CreateInstance(typeof(PointF), 4);
				pointFArray[0].Y = segment[0].Y;
				pointFArray[1].Y = segment[1].Y;
				side = 0;
			}
			else if((segment[0].X <= Origin.X && segment[1].X <= Origin.X) & r)
			{
				pointFArray = (PointF[])Array.CreateInstance(typeof(PointF), 4);
				pointFArray[0].Y = segment[0].Y;
				pointFArray[1].Y = segment[1].Y;
				side = 0;
			}
			else if(segment[0].X < Origin.X && segment[1].X > Origin.X)
			{
				pointFArray = (PointF[])Array.CreateInstance(typeof(PointF), 4);
				float num4 = segment[0].Y + (segment[1].Y - segment[0].Y) * (Origin.X - segment[0].X) / (segment[1].X - segment[0].X);
				if(r)
				{
					pointFArray[0].Y = segment[0].Y;
					pointFArray[1].Y = num4;
					side = 2;
				}
				else
				{
					pointFArray[0].Y = num4;
					pointFArray[1].Y = segment[1].Y;
					side = 1;
				}
			}
			else if(segment[0].X > Origin.X && segment[1].X < Origin.X)
			{
				pointFArray = (PointF[])Array.CreateInstance(typeof(PointF), 4);
				float num4 = segment[0].Y + (segment[1].Y - segment[0].Y) * (Origin.X - segment[0].X) / (segment[1].X - segment[0].X);
				if(r)
				{
					pointFArray[0].Y = num4;
					pointFArray[1].Y = segment[1].Y;
					side = -1;
				}
				else
				{
					pointFArray[0].Y = segment[0].Y;
					pointFArray[1].Y = num4;
					side = -2;
				}
			}
			if(pointFArray != null)
			{
				pointFArray[0].Y = ChartMath.ClampSingle(pointFArray[0].Y, ClipTop, ClipBottom) + offsetY;
				pointFArray[1].Y = ChartMath.ClampSingle(pointFArray[1].Y, ClipTop, ClipBottom) + offsetY;
				pointFArray[0].X = Origin.X + offsetX;
				pointFArray[1].X = Origin.X + offsetX;
			}
		}
		else
		{
			if(segment[0].X >= ClipRight && segment[1].X >= ClipRight)
				return null;
			if(segment[0].X <= ClipLeft && segment[1].X <= ClipLeft)
				return null;
			r = offsetY > 0.0f;
			if(segment[0].Y >= Origin.Y && segment[1].Y >= Origin.Y && !r)
			{
				pointFArray = (PointF[])Array.CreateInstance(typeof(PointF), 4);
				pointFArray[0].X = segment[0].X;
				pointFArray[1].X = segment[1].X;
				side = 0;
			}
			else if((segment[0].Y <= Origin.Y && segment[1].Y <= Origin.Y) & r)
			{
				pointFArray = (PointF[])Array.CreateInstance(typeof(PointF), 4);
				pointFArray[0].X = segment[0].X;
				pointFArray[1].X = segment[1].X;
				side = 0;
			}
			else if(segment[0].Y < Origin.Y && segment[1].Y > Origin.Y)
			{
				pointFArray = (PointF[])Array.CreateInstance(typeof(PointF), 4);
				// Where the segment crosses the baseline only the qualifying part is kept. For
				// Origin.Y 200, segment (10,150)-(30,250) and offsetY 0, the crossing is at x =
				// 20, the base runs 20..30 and side is 1.
				float num = segment[0].X + (segment[1].X - segment[0].X) * (Origin.Y - segment[0].Y) / (segment[1].Y - segment[0].Y);
				if(r)
				{
					pointFArray[0].X = segment[0].X;
					pointFArray[1].X = num;
					side = 2;
				}
				else
				{
					pointFArray[0].X = num;
					pointFArray[1].X = segment[1].X;
					side = 1;
				}
			}
			else if(segment[0].Y > Origin.Y && segment[1].Y < Origin.Y)
			{
				pointFArray = (PointF[])Array.CreateInstance(typeof(PointF), 4);
				float num = segment[0].X + (segment[1].X - segment[0].X) * (Origin.Y - segment[0].Y) / (segment[1].Y - segment[0].Y);
				if(r)
				{
					pointFArray[0].X = num;
					pointFArray[1].X = segment[1].X;
					side = -1;
				}
				else
				{
					pointFArray[0].X = segment[0].X;
					pointFArray[1].X = num;
					side = -2;
				}
			}
			if(pointFArray != null)
			{
				pointFArray[0].X = ChartMath.ClampSingle(pointFArray[0].X, ClipLeft, ClipRight) + offsetX;
				pointFArray[1].X = ChartMath.ClampSingle(pointFArray[1].X, ClipLeft, ClipRight) + offsetX;
				pointFArray[0].Y = Origin.Y + offsetY;
				pointFArray[1].Y = Origin.Y + offsetY;
			}
		}
		// side 0 means the whole segment was used and 1 or 2 tells which end was cut. In
		// DrawSeriesSegments a negative side, after this flip and the reverse flip, paints the
		// base face before the strip.
		if(r)
			side = -side;
		return pointFArray;
	}

	/// <summary>
	/// Draws a polyline as a depth-extruded ribbon, one quad per consecutive point pair, clipped to
	/// the ClipLeft..ClipBottom box. Segments cut by the clip get side faces, and segments wholly
	/// outside may get a cap face along the clip edge. Faces are shaded by facing direction, and
	/// each quad is added to shapes for hit testing.
	/// </summary>
	protected void DrawSeriesSegments(
		Graphics graphics,
		Brush brush,
		Pen pen,
		PointF[] points,
		float offsetX,
		float offsetY,
		float depthX,
		float depthY,
		bool reverse,
		int seriesIndex,
		int[] pointIndices,
		PolygonShapeList shapes,
		bool shadeAll)
	{
		// With fills suppressed nothing is painted, but hit shapes are still recorded.
		if(SuppressFills)
		{
			brush = null;
			pen = null;
		}
		LastPolygon = null;
		if(points == null || points.Length < 2)
			return;
		PointF[] pointFArray1 = (PointF[])Array.CreateInstance(typeof(PointF), 4);
		PointF[] src = null;
		PointF[] pointFArray2 = null;
		PointF[] pointFArray3 = null;
		// Side faces, caps and leader lines apply only when this is a Chart2DRenderer.
		bool flag = this is Chart2DRenderer;
		if(flag)
		{
			src = (PointF[])Array.CreateInstance(typeof(PointF), 4);
			pointFArray2 = (PointF[])Array.CreateInstance(typeof(PointF), 4);
		}
		SolidBrush solidBrush = null;
		Color color = Color.Empty;
		// Only a SolidBrush can be reshaded; its base color is kept so it can be restored after
		// each face.
		if(brush is SolidBrush)
		{
			solidBrush = (SolidBrush)brush;
			color = solidBrush.Color;
		}
		bool o = Layout.InvertedAxes;
		if(flag)
			NeedsLeaderLine = true;
		for(int index1 = 0; index1 < points.Length - 1; ++index1)
		{
			bool flag1 = false;
			bool flag2 = false;
			bool flag3 = false;
			bool flag4 = false;
			bool flag5 = false;
			int baseSide = 0;
			int index2 = index1;
			// In reverse, segments run back to front: with 5 points, step 0 uses points 3 and 4.
			if(reverse)
				index2 = points.Length - 2 - index1;
			pointFArray1[0].X = points[index2].X;
			pointFArray1[0].Y = points[index2].Y;
			pointFArray1[1].X = points[index2 + 1].X;
			pointFArray1[1].Y = points[index2 + 1].Y;
			// The base segment is taken from the unclipped points, before clipping rewrites
			// pointFArray1.
			if(ForcesEdgeCaps)
			{
				pointFArray3 = GetBaseSegment(pointFArray1, offsetX, offsetY, ref baseSide);
				if(reverse)
					baseSide = -baseSide;
				flag5 = baseSide < 0;
				if(offsetX == 0.0f)
					flag5 = false;
			}
			// Inverted charts clip along Y first, others along X first.
			if(o)
			{
				ClipSegmentY(pointFArray1);
				ClipSegmentX(pointFArray1);
			}
			else
			{
				ClipSegmentX(pointFArray1);
				ClipSegmentY(pointFArray1);
			}
			// A segment lying left of the clip box, touching the edge at most at one end, either
			// becomes a cap face along that edge (2D inverted, when ascending or forced) or is
			// skipped after drawing its base face. The next three checks do the same for the
			// right, bottom and top edges.
			if(pointFArray1[0].X < ClipLeft && pointFArray1[1].X <= ClipLeft || pointFArray1[0].X <= ClipLeft && pointFArray1[1].X < ClipLeft)
			{
				if(flag && IsInverted && (IsXAscending || ForcesEdgeCaps))
				{
					src[0].X = ClipLeft + offsetX;
					src[0].Y = pointFArray1[0].Y + offsetY;
					src[1].X = src[0].X;
					src[1].Y = pointFArray1[1].Y + offsetY;
					flag2 = true;
					flag4 = true;
				}
				else
				{
					if(pointFArray3 != null)
						DrawBaseFace(graphics, brush, solidBrush, pen, color, pointFArray3, depthX, depthY, baseSide);
					continue;
				}
			}
			if(pointFArray1[0].X >= ClipRight && pointFArray1[1].X > ClipRight || pointFArray1[0].X > ClipRight && pointFArray1[1].X >= ClipRight)
			{
				if(flag && IsInverted && (!IsXAscending || ForcesEdgeCaps))
				{
					src[0].X = ClipRight + offsetX;
					src[0].Y = pointFArray1[0].Y + offsetY;
					src[1].X = src[0].X;
					src[1].Y = pointFArray1[1].Y + offsetY;
					flag2 = true;
					flag4 = true;
				}
				else
				{
					if(pointFArray3 != null)
						DrawBaseFace(graphics, brush, solidBrush, pen, color, pointFArray3, depthX, depthY, baseSide);
					continue;
				}
			}
			if(pointFArray1[0].Y > ClipBottom && pointFArray1[1].Y >= ClipBottom || pointFArray1[0].Y >= ClipBottom && pointFArray1[1].Y > ClipBottom)
			{
				if(flag && !IsInverted && (IsYAscending || ForcesEdgeCaps))
				{
					src[0].X = pointFArray1[0].X + offsetX;
					src[0].Y = ClipBottom + offsetY;
					src[1].X = pointFArray1[1].X + offsetX;
					src[1].Y = src[0].Y;
					flag2 = true;
					flag4 = true;
				}
				else
				{
					if(pointFArray3 != null)
						DrawBaseFace(graphics, brush, solidBrush, pen, color, pointFArray3, depthX, depthY, baseSide);
					continue;
				}
			}
			if(pointFArray1[0].Y <= ClipTop && pointFArray1[1].Y < ClipTop || pointFArray1[0].Y < ClipTop && pointFArray1[1].Y <= ClipTop)
			{
				if(flag && !IsInverted && (!IsYAscending || ForcesEdgeCaps))
				{
					src[0].X = pointFArray1[0].X + offsetX;
					src[0].Y = ClipTop + offsetY;
					src[1].X = pointFArray1[1].X + offsetX;
					src[1].Y = src[0].Y;
					flag2 = true;
					flag4 = true;
				}
				else
				{
					if(pointFArray3 != null)
						DrawBaseFace(graphics, brush, solidBrush, pen, color, pointFArray3, depthX, depthY, baseSide);
					continue;
				}
			}
			if(flag)
			{
				if(!flag4)
				{
					// An end Y changed by clipping means that end was cut. The side face then runs
					// from the cut point to the unclipped point clamped into the box, unless edge
					// caps are off and the unclipped point lies beyond the edge the data runs
					// toward.
					if(pointFArray1[1].Y != points[index2 + 1].Y && pointFArray1[1].X <= ClipRight)
					{
						src[0].X = pointFArray1[1].X + offsetX;
						src[0].Y = pointFArray1[1].Y + offsetY;
						if(IsInverted)
						{
							src[1].X = pointFArray1[1].X + offsetX;
							src[1].Y = ChartMath.ClampSingle(points[index2 + 1].Y, ClipTop, ClipBottom) + offsetY;
						}
						else
						{
							src[1].X = ChartMath.ClampSingle(points[index2 + 1].X, ClipLeft, ClipRight) + offsetX;
							src[1].Y = pointFArray1[1].Y + offsetY;
						}
						flag2 = true;
						if(!ForcesEdgeCaps)
						{
							if(IsInverted)
							{
								if(points[index2 + 1].X > ClipRight && IsXAscending || points[index2 + 1].X < ClipLeft && !IsXAscending)
									flag2 = false;
							}
							else if(points[index2 + 1].Y > ClipBottom && !IsYAscending || points[index2 + 1].Y < ClipTop && IsYAscending)
								flag2 = false;
						}
					}
					if(pointFArray1[0].Y != points[index2].Y && pointFArray1[0].X >= ClipLeft)
					{
						if(IsInverted)
						{
							pointFArray2[0].X = pointFArray1[0].X + offsetX;
							pointFArray2[0].Y = ChartMath.ClampSingle(points[index2].Y, ClipTop, ClipBottom) + offsetY;
						}
						else
						{
							pointFArray2[0].X = ChartMath.ClampSingle(points[index2].X, ClipLeft, ClipRight) + offsetX;
							pointFArray2[0].Y = pointFArray1[0].Y + offsetY;
						}
						pointFArray2[1].X = pointFArray1[0].X + offsetX;
						pointFArray2[1].Y = pointFArray1[0].Y + offsetY;
						flag3 = true;
						if(!ForcesEdgeCaps)
						{
							if(IsInverted)
							{
								if(points[index2].X > ClipRight && IsXAscending || points[index2].X < ClipLeft && !IsXAscending)
									flag3 = false;
							}
							else if(points[index2].Y > ClipBottom && !IsYAscending || points[index2].Y < ClipTop && IsYAscending)
								flag3 = false;
						}
					}
				}
				// A cap segment draws only its cap face, with the base face before or after
				// according to the sign of its side.
				if(flag2 & flag4)
				{
					if(pointFArray3 != null & flag5)
						DrawBaseFace(graphics, brush, solidBrush, pen, color, pointFArray3, depthX, depthY, baseSide);
					if(NeedsLeaderLine)
						DrawLeaderLine(graphics, pen, pointFArray1, offsetX, offsetY, reverse);
					DrawSideFace(graphics, brush, solidBrush, pen, color, src, depthX, depthY, 0);
					AddHitShape(seriesIndex, -2, shapes, src);
					if(pointFArray3 != null && !flag5)
						DrawBaseFace(graphics, brush, solidBrush, pen, color, pointFArray3, depthX, depthY, baseSide);
					continue;
				}
				// Forward order paints the start-side face before the strip and the end-side face
				// after it; reverse order swaps them.
				if(reverse)
				{
					if(flag2)
					{
						if(NeedsLeaderLine)
							DrawLeaderLine(graphics, pen, pointFArray1, offsetX, offsetY, reverse);
						DrawSideFace(graphics, brush, solidBrush, pen, color, src, depthX, depthY, 1);
						AddHitShape(seriesIndex, -2, shapes, src);
					}
				}
				else if(flag3)
				{
					if(NeedsLeaderLine)
						DrawLeaderLine(graphics, pen, pointFArray1, offsetX, offsetY, reverse);
					DrawSideFace(graphics, brush, solidBrush, pen, color, pointFArray2, depthX, depthY, 2);
					AddHitShape(seriesIndex, -2, shapes, pointFArray2);
				}
			}
			if(pointFArray3 != null & flag5)
			{
				DrawBaseFace(graphics, brush, solidBrush, pen, color, pointFArray3, depthX, depthY, baseSide);
				if(solidBrush != null)
				{
					solidBrush.Color = color;
					if(!HasOwnOutline)
						pen.Color = solidBrush.Color;
				}
			}
			if(NeedsLeaderLine)
				DrawLeaderLine(graphics, pen, pointFArray1, offsetX, offsetY, reverse);
			// The offset is applied only after clipping, then corners 2 and 3 are built by adding
			// depth to the shifted ends.
			pointFArray1[0].X += offsetX;
			pointFArray1[0].Y += offsetY;
			pointFArray1[1].X += offsetX;
			pointFArray1[1].Y += offsetY;
			pointFArray1[2].X = pointFArray1[1].X + depthX;
			pointFArray1[2].Y = pointFArray1[1].Y + depthY;
			pointFArray1[3].X = pointFArray1[0].X + depthX;
			pointFArray1[3].Y = pointFArray1[0].Y + depthY;
			if(brush != null)
			{
				if(shadeAll)
				{
					flag1 = true;
				}
				else
				{
					// Twice the signed area of corners 0, 1 and 2 (order 0, 2, 1 when inverted)
					// gives the winding. For (0,0), (10,0), (15,-5) the non-inverted sum is -50,
					// which ascending X flips to 50, so that face keeps the base color.
					float num1 = 0.0f;
					if(o)
					{
						num1 = pointFArray1[0].X * pointFArray1[2].Y - pointFArray1[2].X * pointFArray1[0].Y + pointFArray1[2].X * pointFArray1[1].Y - pointFArray1[1].X * pointFArray1[2].Y + pointFArray1[1].X * pointFArray1[0].Y - pointFArray1[0].X * pointFArray1[1].Y;
						if(IsXAscending)
							num1 = -num1;
					}
					else
					{
						num1 = pointFArray1[0].X * pointFArray1[1].Y - pointFArray1[1].X * pointFArray1[0].Y + pointFArray1[1].X * pointFArray1[2].Y - pointFArray1[2].X * pointFArray1[1].Y + pointFArray1[2].X * pointFArray1[0].Y - pointFArray1[0].X * pointFArray1[2].Y;
						if(IsXAscending)
							num1 = -num1;
					}
					// A negative area marks a face seen from behind, which is drawn in the darker
					// ColorRole.Front shade. With shadeAll every face takes the ColorRole.Top shade,
					// whatever its area.
					if(num1 < 0.0f)
						flag1 = true;
				}
				if(flag1 && solidBrush != null)
				{
					if(shadeAll)
						solidBrush.Color = Canvas.view3D.ShadeColor(color, ColorRole.Top);
					else
						solidBrush.Color = Canvas.view3D.ShadeColor(color, ColorRole.Front);
					if(!HasOwnOutline)
						pen.Color = solidBrush.Color;
				}
				graphics.FillPolygon(brush, pointFArray1);
			}
			if(pen != null)
			{
				// Without an own outline only the front and back edges are stroked, so adjacent
				// quads join without visible seams.
				if(HasOwnOutline)
				{
					graphics.DrawPolygon(pen, pointFArray1);
				}
				else
				{
					graphics.DrawLine(pen, pointFArray1[0], pointFArray1[1]);
					graphics.DrawLine(pen, pointFArray1[2], pointFArray1[3]);
				}
			}
			if(flag)
				LastPolygon = (PointF[])pointFArray1.Clone();
			// Strips are tagged with the data point index (or -1 without indices); side faces
			// above use -2.
			AddHitShape(seriesIndex, pointIndices != null ? pointIndices[index2] : -1, shapes, pointFArray1);
			if(pointFArray3 != null && !flag5)
				DrawBaseFace(graphics, brush, solidBrush, pen, color, pointFArray3, depthX, depthY, baseSide);
			if(reverse)
			{
				if(flag3)
				{
					DrawSideFace(graphics, brush, solidBrush, pen, color, pointFArray2, depthX, depthY, 2);
					AddHitShape(seriesIndex, -2, shapes, pointFArray2);
				}
			}
			else if(flag2)
			{
				DrawSideFace(graphics, brush, solidBrush, pen, color, src, depthX, depthY, 1);
				AddHitShape(seriesIndex, -2, shapes, src);
			}
			// The base color is restored so the next segment's shading starts from it.
			if(flag1 && solidBrush != null)
			{
				solidBrush.Color = color;
				if(!HasOwnOutline)
					pen.Color = solidBrush.Color;
			}
		}
	}

	/// <summary>
	/// Polygons with fewer than four points are ignored. A clone is stored because callers reuse
	/// their point arrays on every iteration.
	/// </summary>
	private void AddHitShape(
		int seriesIndex,
		int pointIndex,
		PolygonShapeList shapes,
		PointF[] polygon)
	{
		if(polygon == null || polygon.Length <= 3)
			return;
		PolygonShape dw1 = new PolygonShape(seriesIndex, pointIndex, (PointF[])polygon.Clone());
		shapes.Add(dw1);
	}

	/// <summary>
	/// Pixel bounding box of the series' cached extents. Empty when either corner fails to convert
	/// or the box has zero width or height. Stacked groups stretch across the full panel height, or
	/// full width when inverted.
	/// </summary>
	internal RectangleF GetBarRectangle(
		ChartDataSeries series)
	{
		int num1 = 0;
		int num2 = 0;
		if(Group.DataCoordToCoord(series.MinXCached, series.MinYCached, ref num1, ref num2))
		{
			int num3 = 0;
			int num4 = 0;
			if(Group.DataCoordToCoord(series.MaxXCached, series.MaxYCached, ref num3, ref num4))
			{
				int num5 = Math.Min(num1, num3);
				int num6 = Math.Min(num2, num4);
				int num7 = Math.Abs(num1 - num3);
				int num8 = Math.Abs(num2 - num4);
				if(num7 != 0 && num8 != 0)
				{
					if(Group.Stacked)
					{
						if(IsInverted)
							return new RectangleF((float)((C1.Win.C1ChartBase.baseChartRect)Canvas).LeftPosition, (float)num6, (float)Canvas.Width, (float)num8);
						return new RectangleF((float)num5, (float)Canvas.TopPosition, (float)num7, (float)Canvas.Height);
					}
					return new RectangleF((float)num5, (float)num6, (float)num7, (float)num8);
				}
			}
		}
		return RectangleF.Empty;
	}

	/// <summary>
	/// As GetBarRectangle, but the Y range is widened to include origin; Y extents 3..8 with origin
	/// 0 use 0..8.
	/// </summary>
	internal RectangleF GetBarRectangleClamped(
		ChartDataSeries series,
		double origin)
	{
		int num1 = 0;
		int num2 = 0;
		if(Group.DataCoordToCoord(series.MinXCached, Math.Min(series.MinYCached, origin), ref num1, ref num2))
		{
			int num3 = 0;
			int num4 = 0;
			if(Group.DataCoordToCoord(series.MaxXCached, Math.Max(series.MaxYCached, origin), ref num3, ref num4))
			{
				int num5 = Math.Min(num1, num3);
				int num6 = Math.Min(num2, num4);
				int num7 = Math.Abs(num1 - num3);
				int num8 = Math.Abs(num2 - num4);
				if(num7 != 0 && num8 != 0)
				{
					if(Group.Stacked)
					{
						if(IsInverted)
							return new RectangleF((float)((C1.Win.C1ChartBase.baseChartRect)Canvas).LeftPosition, (float)num6, (float)Canvas.Width, (float)num8);
						return new RectangleF((float)num5, (float)Canvas.TopPosition, (float)num7, (float)Canvas.Height);
					}
					return new RectangleF((float)num5, (float)num6, (float)num7, (float)num8);
				}
			}
		}
		return RectangleF.Empty;
	}

	/// <summary>
	/// Clips each segment separately and appends what survives, so the result is a list of pieces
	/// rather than one connected line. Null for fewer than two points; possibly empty.
	/// </summary>
	protected PointF[] ClipPolyline(
		RectangleF bounds,
		PointF[] points)
	{
		if(points.Length <= 1)
			return null;
		ArrayList arrayList = new ArrayList();
		for(int index = 0; index < points.Length - 1; ++index)
		{
			PointF[] pointFArray = ChartMath.ClipSegment(bounds, new PointF[2]
			{
				points[index],
				points[index + 1]
			});
			if(pointFArray != null)
				arrayList.AddRange((ICollection)pointFArray);
		}
		return (PointF[])arrayList.ToArray(typeof(PointF));
	}

	/// <summary>
	/// Clips in double precision and narrows to float only afterward, always appending pairs of
	/// endpoints.
	/// </summary>
	protected PointF[] ClipDataPolyline(
		RectangleF bounds,
		DataPoint[] points)
	{
		if(points.Length <= 1)
			return null;
		ArrayList arrayList = new ArrayList();
		for(int index = 0; index < points.Length - 1; ++index)
		{
			DataPoint cc1 = points[index];
			DataPoint cc2 = points[index + 1];
			double x1 = cc1.X;
			double y1 = cc1.Y;
			double x2 = cc2.X;
			double y2 = cc2.Y;
			if (!ChartMath.ClipSegmentInPlace(bounds, ref x1, ref y1, ref x2, ref y2))
				continue;
			arrayList.AddRange(new PointF[2]
			{
				new PointF((float) x1, (float) y1),
				new PointF((float) x2, (float) y2)
			});
		}
		return (PointF[])arrayList.ToArray(typeof(PointF));
	}

	/// <summary>
	/// True when no cached extent is a hole and the series spans more than 10000 times the axis
	/// range on either axis; for example, series X 0..20000 on an axis 0..1.
	/// </summary>
	protected bool IsOversized(
		ChartAxis xAxis,
		ChartAxis yAxis,
		ChartDataSeries series)
	{
		double maxX = series.MaxXCached;
		double maxY = series.MaxYCached;
		double minX = series.MinXCached;
		double minY = series.MinYCached;
		return !series.IsHole(maxX) && !series.IsHole(maxY) && !series.IsHole(minX) && !series.IsHole(minY) && ((maxX - minX) / (xAxis.Maximum - xAxis.Minimum) > 10000.0 || (maxY - minY) / (yAxis.Maximum - yAxis.Minimum) > 10000.0);
	}

	/// <summary>
	/// Lines longer than 2000 points go out in chunks of 2001 points that share their end point, so
	/// the line stays continuous. 4500 points give chunks 0-2000, 2000-4000 and 4000-4499, the last
	/// reallocated to 500 points. Straight mode rounds Y to whole pixels, in the caller's own array
	/// when not chunked.
	/// </summary>
	protected void DrawPolyline(
		Graphics graphics,
		Pen pen,
		PointF[] points,
		bool straight)
	{
		int length = points.Length;
		if(length > 2000)
		{
			PointF[] chunk = new PointF[2001];
			int num1 = 0;
			while(num1 < length - 1)
			{
				int num2 = num1 + 2000;
				if(num2 >= length)
				{
					num2 = length - 1;
					chunk = new PointF[num2 - num1 + 1];
				}
				Array.Copy(points, num1, chunk, 0, num2 - num1 + 1);
				if(straight)
				{
					for(int index = 0; index < chunk.Length; ++index)
						chunk[index].Y = (float)Math.Round(chunk[index].Y);
					graphics.DrawLines(pen, chunk);
				}
				else
				{
					try
					{
						// If DrawCurve throws, the chunk is drawn as rounded straight lines
						// instead.
						graphics.DrawCurve(pen, chunk);
					}
					catch
					{
						for(int index = 0; index < chunk.Length; ++index)
							chunk[index].Y = (float)Math.Round(chunk[index].Y);
						graphics.DrawLines(pen, chunk);
					}
				}
				num1 = num2;
			}
		}
		else if(straight)
		{
			for(int index = 0; index < points.Length; ++index)
				points[index].Y = (float)Math.Round(points[index].Y);
			graphics.DrawLines(pen, points);
		}
		else
		{
			try
			{
				graphics.DrawCurve(pen, points);
			}
			catch
			{
				for(int index = 0; index < points.Length; ++index)
					points[index].Y = (float)Math.Round(points[index].Y);
				graphics.DrawLines(pen, points);
			}
		}
	}

	protected void DrawSnappedLines(
		Graphics graphics,
		Pen pen,
		PointF[] points)
	{
		DrawPolyline(graphics, pen, points, true);
	}

	protected void DrawSmoothCurve(
		Graphics graphics,
		Pen pen,
		PointF[] points)
	{
		DrawPolyline(graphics, pen, points, false);
	}

	/// <summary>
	/// A point style, when present, overrides the series marker; the size is passed through
	/// Sizer.ScaleForBounds.
	/// </summary>
	internal void DrawSymbol(
		FillCollection items,
		Marker marker,
		PointStyle pointStyle,
		PointF point)
	{
		if(pointStyle != null)
			items.Add(new SymbolPainter(pointStyle.SymbolStyle.Color, point, pointStyle.SymbolStyle.Shape, Sizer.ScaleForBounds(pointStyle.SymbolStyle.Size)));
		else
			items.Add(new SymbolPainter(marker.MarkerColor, point, (SymbolShapeEnum)marker.Shape, Sizer.ScaleForBounds(marker.Size)));
	}

	/// <summary>
	/// Group 0 and group 1 look up presets "Group0" and "Group1". When the preset is enabled, the
	/// host's current effect values are saved and replaced by the preset's, so the renderer must be
	/// disposed to put them back. Sizer is assigned only while effects are active.
	/// </summary>
	internal SeriesRenderer(
		ChartPanel panel,
		ChartGroup group)
	{
		Canvas = panel;
		Group = group;
		this.GroupIndex = HostControl.ChartGroups.ChartGroupsCollection.IndexOfGroup(this.Group);
		PlotBounds = new RectangleF((float)Canvas.Location.X, (float)Canvas.Location.Y, (float)Canvas.Size.Width, (float)Canvas.Size.Height);
		EffectPreset ac1 = (EffectPreset)null;
		if(this.GroupIndex == 0)
		{
			ac1 = HostControl.VisualEffectsData2.GetPreset("Group0");
			if(ac1.Enabled)
			{
				this.savedEffectValues = HostControl.VisualEffectsData2.GetAllValues();
				HostControl.VisualEffectsData2.SetAllValues(ac1.Values);
			}
		}
		else if(this.GroupIndex == 1)
		{
			ac1 = HostControl.VisualEffectsData2.GetPreset("Group1");
			if(ac1.Enabled)
			{
				this.savedEffectValues = HostControl.VisualEffectsData2.GetAllValues();
				HostControl.VisualEffectsData2.SetAllValues(ac1.Values);
			}
		}
		this.SuppressFills = HostControl.VisualEffectsData2.Active;
		if(!this.SuppressFills)
			return;
		this.Sizer = HostControl.VisualEffectsData2;
	}

	#endregion Protected/Internal Methods

	#region IDisposable Members

	/// <summary>
	/// The field is cleared before restoring, so a second Dispose does nothing.
	/// </summary>
	void IDisposable.Dispose()
	{
		if (savedEffectValues != null)
		{
			var arr = savedEffectValues;
			this.savedEffectValues = (float[])null;
			HostControl.VisualEffectsData2.SetAllValues(arr);
		}
	}

	#endregion IDisposable Members
	internal RectangleF PlotBounds = RectangleF.Empty;
	/// <summary>
	/// Non-null only while a group preset is applied.
	/// </summary>
	private float[] savedEffectValues;

	/// <summary>
	/// Mirrors whether host visual effects are active; DrawSeriesSegments then paints nothing.
	/// </summary>
	protected bool SuppressFills;

	protected SmartPainter2 Sizer;

	/// <summary>
	/// Pixel clip box written by SetClipBounds and read by the clipping, leader and base-face code.
	/// </summary>
	protected float ClipLeft;

	protected float ClipRight;

	protected float ClipTop;

	protected float ClipBottom;

	/// <summary>
	/// Direction flags from SetClipBounds; they choose which clip edge gets cap faces and when side
	/// faces are suppressed.
	/// </summary>
	protected bool IsXAscending = true;

	protected bool IsYAscending = true;

	/// <summary>
	/// When set, base faces are computed and cap and side faces are drawn even where direction
	/// checks would skip them.
	/// </summary>
	protected bool ForcesEdgeCaps;

	/// <summary>
	/// Set at the start of 2D segment drawing and cleared by DrawLeaderLine after one line.
	/// </summary>
	protected bool NeedsLeaderLine;

	/// <summary>
	/// Pixel baseline for base faces and leader lines; X is used when axes are inverted, Y
	/// otherwise.
	/// </summary>
	protected PointF Origin = PointF.Empty;

	/// <summary>
	/// Last extruded face drawn, cleared at the start of each DrawSeriesSegments call.
	/// </summary>
	protected PointF[] LastPolygon;
}
#endregion SeriesRenderer
