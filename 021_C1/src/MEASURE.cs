/*
 * Draws pie charts for a chart group and records their layout in a PieGeometry object. Render
 * takes each point index s as one pie, or as one ring of concentric rings when the group is
 * stacked, and sums the visible series' values at that index. AdjustLayout sizes the pies in a
 * grid, and the slices are then painted in 2D at once. In 3D they are first collected as PieSlice
 * objects, then drawn back to front with their side shapes. PieSliceGroups separately buckets
 * visible series points by X value into sorted XGroup entries whose values can be turned into
 * running totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

// Pie chart type
[TypeConverter(typeof(c1ChartTypeConverter))]
internal class PieChartRenderer : SeriesRenderer
{
	/// <summary>
	/// Percentage passed to Canvas.ApplyMargins, so the pies are laid out inside the canvas bounds
	/// less this margin.
	/// </summary>
	private const int PointWidthPercentage = 5;	// 5%

	public PieChartRenderer(ChartPanel panel, ChartGroup group)
		: base(panel, group)
	{
	}

	//------------------------------------------------------------
	// PROPERTIES
	//------------------------------------------------------------
	private int PieStart
	{
		get { return Group.Pie.Start; }
	}
	private int OtherOffset
	{
		get { return Group.Pie.OtherOffset; }
	}
	private int InnerRadius
	{
		get { return Group.Pie.InnerRadius; }
	}

	//------------------------------------------------------------
	// METHODS
	//------------------------------------------------------------
	private int AdjustLayout(	Graphics g,
								int count,
								Rectangle r,
								int width,
								out Rectangle legendMarkerBounds,
								out int numTracks,
								out int numSets,
								out Size vollumeShift)
	{
		// Picks the grid (numSets columns, numTracks rows) that gives the largest square pie side
		// for count pies in r. It returns that side and the spacing in vollumeShift. For each
		// candidate column count t, it derives a row count and a cell size from r. It then takes
		// value-label space off the width or height, depending on axis orientation, and keeps the
		// smaller dimension as the side. Because the test is a strict greater-than, ties keep the
		// smaller t. A return of 0, from no pies or an empty r, makes Render stop without drawing.
		legendMarkerBounds = Rectangle.Empty;
		vollumeShift = Size.Empty;
		numSets = count;
		numTracks = 1;

		if (count < 1)
			return 0;

		if (r.Height <= 0 || r.Width <= 0)
			return 0;

		bool legendVerticalLocation = Layout.PrimaryXAxis.IsVertical;
		// Stacked groups draw every ring in one place, so no per-pie value-label space is reserved
		// for them.
		bool legendOverlaySeries = Group.IsStackable;

		int side = 0;

		for (int t = 1; t <= count; t++)
		{
			int numTmpTracks = ToPixelIntPair(count + t - 1, t);
			int rw = ToPixelIntPair(r.Width, t);
			int rh = ToPixelIntPair(r.Height, numTmpTracks);
			Size s = legendOverlaySeries?Size.Empty:GetLegendMarkerSize(g, new Size(rw, rh));
			
			if (!s.IsEmpty)
			{
				if (legendVerticalLocation)
					rw -= s.Width + width;
				else
					rh -= s.Height + width;
			}

			if (rh < rw)
				rw = rh;

			if (rw > side)
			{
				side = rw;
				numSets = t;
				numTracks = numTmpTracks;
				legendMarkerBounds.Size = s;
			}
		}

		// The side is recomputed from the chosen grid without the label, and the space left after
		// placing numSets by numTracks squares becomes the spare offset.
		Size vSet = new Size(ToPixelIntPair(r.Width, numSets), ToPixelIntPair(r.Height, numTracks));
		side = vSet.Width<vSet.Height?vSet.Width:vSet.Height;
		vollumeShift = r.Size;
		vollumeShift.Width -= numSets * side;
		vollumeShift.Height -= numTracks * side;

		if (!legendMarkerBounds.Size.IsEmpty)
		{
			// adjust top shift:
			if (legendVerticalLocation)
			{
				// If the labels do not fit, the side shrinks by the deficit per column (diff is
				// negative). The other spare dimension grows by the same total so the cells stay
				// square.
				vollumeShift.Width -= numSets * (legendMarkerBounds.Width + width);
				if (vollumeShift.Width < 0)
				{
					int diff = vollumeShift.Width / numSets;
					side += diff;
					vollumeShift.Height -= diff * numTracks;
					vollumeShift.Width = 0;
				}
			}
			else
			{
				vollumeShift.Height -= numTracks * (legendMarkerBounds.Height + width);
				if (vollumeShift.Height < 0)
				{
					int diff = vollumeShift.Height / numTracks;
					side += diff;
					vollumeShift.Width -= diff * numSets;
					vollumeShift.Height = 0;
				}
			}

			// Places the label box relative to the pie's own top-left corner, on the side named by
			// the axis compass, with half the spacing as a gap. A negative X or Y means the label
			// sits before the pie, which Render later offsets for.
			C1.Win.C1Chart.CompassEnum compass = Layout.PrimaryXAxis.AxisCompass;
			switch (compass)
			{
				case C1.Win.C1Chart.CompassEnum.North:
					legendMarkerBounds.Y = -legendMarkerBounds.Height - width / 2;
					break;
				case C1.Win.C1Chart.CompassEnum.South:
					legendMarkerBounds.Y = side + width / 2;
					break;
				case C1.Win.C1Chart.CompassEnum.East:
					legendMarkerBounds.X = side + width / 2;
					break;
				case C1.Win.C1Chart.CompassEnum.West:
					legendMarkerBounds.X = - legendMarkerBounds.Width - width / 2;
					break;
			}
		}
		// move and resize it:
		vollumeShift.Width /= numSets + 1;
		// Dividing the spare space by cells + 1 spreads it evenly before, between and after the
		// pies. For example, 100 px spare width across 2 columns gives 33 px gaps.
		vollumeShift.Height /= numTracks + 1;
		return side;
	}

	/// <summary>
	/// Returns the largest width and largest height among the non-empty value-label texts of the
	/// primary X axis, measured against maxSize. It returns Size.Empty unless that axis is visible
	/// and annotated with at least one value label. When g is null a temporary Graphics is created
	/// from the host control and disposed on both the normal and the exception path. Any exception
	/// during measuring yields Size.Empty.
	/// </summary>
	private Size GetLegendMarkerSize(Graphics g, Size maxSize)
	{
		Size markerSize = Size.Empty;
		ChartAxis nn = Layout.PrimaryXAxis;
		if (nn.Visible && nn.AnnotationMethod == AnnotationMethodEnum.ValueLabels && nn.ValueLabels.Count > 0)
		{
			Graphics tmpGr = null;
			try
			{
				if (g == null)
					tmpGr = HostControl.CreateGraphics();
				else
					tmpGr = g;

				Size lab = markerSize;
				foreach (ValueLabel valLab in nn.ValueLabels)
				{
					string text = valLab.Text;
					if (text != null && text.Length > 0)
					{
						Size cSize = nn.m_ChartStyle.GetContentSize(tmpGr, maxSize, text, (Image)null);
						if (cSize.Width > lab.Width)
							lab.Width = cSize.Width;
						if (cSize.Height > lab.Height)
							lab.Height = cSize.Height;
					}
				}

				// A zero dimension means no text was measured, so no label space is reserved.
				if (lab.Width <= 0 || lab.Height <= 0)
					lab = Size.Empty;

				markerSize = lab;

				if (g == null && tmpGr != null)
				{
					tmpGr.Dispose();
					tmpGr = null;
				}
			}
			catch
			{
				if (g == null && tmpGr != null)
				{
					tmpGr.Dispose();
					tmpGr = null;
				}

				markerSize = Size.Empty;
			}
		}
		return markerSize;
	}

	/// <summary>
	/// Pie sweeps are built as negative angles, which GDI+ draws counterclockwise. Negating them
	/// here turns the direction around when the pie is set to clockwise.
	/// </summary>
	private double AdjustAngle(double a)
	{
		if (Group.Pie.Clockwise)
			return -a;
		return a;
	}

	/// <summary>
	/// Moves a slice outward along its bisector by offs half-percents of the pie width. For
	/// example, with width 200 and offs 10, it moves 10 px toward the middle of the slice's arc.
	/// </summary>
	private Rectangle Shift(Rectangle r, int offs, double startAngle, double sweepAngle)
	{
		double phi = (startAngle + sweepAngle / 2) * Math.PI / 180;
		double l = offs * r.Width * 0.005;
		r.Offset(
			ToPixelDouble(l * Math.Cos(phi)),
			ToPixelDouble(l * Math.Sin(phi)));
		return r;
	}

	/*
	 * Obtain the region and set the clipping area to the ring-like area corresponding to a hole
	 * Returns the old clipping area
	 */
	private Region SetUpHole(Graphics g, ref RectangleF r, int holeLev)
	{
		// Shrinks r in place to the hole rectangle. Each side moves in by 0.5% × (100 − holeLev)
		// of the size, so the hole spans holeLev percent of the pie. For example, width 200 with
		// holeLev 40 loses 60 px per side, leaving 80. XOR-ing the ellipse into the clip keeps
		// later fills out of the hole. The caller must put the returned clip back, and it then
		// draws the inner arc on the updated r.
		if (holeLev <= 0)
			return null;

		Region oldClip = g.Clip;

		float roomLevelWidth = -r.Width * 0.005f * (100 - holeLev);
		float roomLevelHeight = -r.Height * 0.005f * (100 - holeLev);
		r = RectangleF.Inflate(r, roomLevelWidth, roomLevelHeight);
		GraphicsPath path = new GraphicsPath();
		path.AddEllipse(r);
		Region clip = g.Clip;
		clip.Xor(path);
		g.Clip = clip;
		path.Dispose();
		return oldClip;
	}
	//------------------------------------------------------------
	// render
	//------------------------------------------------------------
	public override void Render(Graphics g, Rectangle r)
	{
		// Cleared first so that a hidden canvas or a failed layout leaves no geometry from an
		// earlier render.
		Group.Plot = null;

		if (Canvas.Visible)
		{
			GraphicsState gs = g.Save();
			bool is3d = false;	
			bool stacked = Group.Stacked;
			PieSliceList deferredDepthBorders = null;
			
			// In 3D no slice is painted in the main loop. Each becomes a PieSlice in
			// deferredDepthBorders, drawn in the depth pass at the end of each set.
			is3d = Canvas.view3D.IsDepthVisible && Group.Use3D;
			if (is3d)
			{
				deferredDepthBorders = new PieSliceList();
				Canvas.view3D.RecalculateProjection();
			}
			
			Rectangle plotarea = Canvas.Bounds;	
			Canvas.ApplyMargins(ref plotarea, PointWidthPercentage);
			g.SetClip(plotarea);

			ChartData cd = Group.ChartData;
			int numSeries = cd.SeriesList.Count;
			int numSets = 0;
			int position;
			int holeLev = InnerRadius;
			Rectangle newLegendBounds;
			int chartWidth;
			int otherOffset = OtherOffset;
			Rectangle firstBounds = Rectangle.Empty;
			int dataCount;
			double value = 0;
			int numTracks;
			int numColumns;
			Size vollumeShift;
			// The pie count is the length of the longest visible non-empty series. otherOffset
			// becomes the largest explode offset from the group, any series and any point style,
			// so the pies can be shrunk to leave room for it.
			foreach (ChartDataSeries cds in cd.SeriesList)
			{
				if (cds.Display != SeriesDisplayEnum.Exclude)
				{
					dataCount = cds.PointData.Length;
					if (dataCount > 0)
					{
						if (dataCount > numSets)
							numSets = dataCount;
						if (cds.Offset > otherOffset)
							otherOffset = cds.Offset;
					}
				}
			}
			position = cd.PointStylesList.MaxOffset();
			if (position > otherOffset)
				otherOffset = position;

			newLegendBounds = Rectangle.Empty;
			vollumeShift = Size.Empty;
			// Gap in pixels between a pie and its value label, also used for spacing inside
			// AdjustLayout.
			int width = 10;
			// Stacked rings share one cell, so layout is asked for a single pie.
			int numSetsToUse = ((stacked) ? 1 : numSets);
			chartWidth = AdjustLayout(g, numSetsToUse, plotarea, width, out newLegendBounds, out numTracks, out numColumns, out vollumeShift);
			if (chartWidth <= 0)
			{
				g.Restore(gs);
				return;
			}

			bool newLegendBoundsNotEmpty = !newLegendBounds.Size.IsEmpty;
			Rectangle initialBounds = new Rectangle	(
				plotarea.X, plotarea.Y,
				chartWidth,
				chartWidth);

			float firstSeriesY = 0;

			PieGeometry pieGeometry = new PieGeometry(Canvas, Group, ToRectangleF(plotarea), numTracks, numColumns, numSeries, numSets);
			Group.Plot = pieGeometry;

			bool DoubleBufferringReq = HostControl.HasDrawDataSeriesHandlers;
			FillCollection fills = SuppressFills ? new FillCollection() : null;
			
			for (int s = 0; s < numSets; s++)
			{
				// The pie's total counts only positive non-hole values at index s. A series
				// shorter than s+1 contributes cd.Hole instead of a value.
				double total = 0;
				position = 0;
				foreach (ChartDataSeries cds in cd.SeriesList)
				{
					if (cds.Display != SeriesDisplayEnum.Exclude)
					{
						dataCount = cds.PointData.Length;
						if (dataCount > 0)
						{
							if (s < dataCount)
								value = cds.Y.ValueAt(s);
							else
								value = cd.Hole;
							// accumulate the total of this pie
							if (!cds.IsHole(value) && value > 0)
								total += value;

							position++;
						}
					}
				}
				pieGeometry.AccumulateValue(s, total);
				
				double tempAngle = 0;
				Rectangle bounds = initialBounds;
				
				if (stacked)
				{
					int holeOffset = is3d ? 0:holeLev;
					// Each stacked ring is inset by an equal share of the radius band outside the
					// hole. For example, chartWidth 200, 4 sets and hole 40 give an inset of 15 px
					// per ring index. The hole is ignored in 3D.
					double indent = (double)s * (double)chartWidth * (1 - 0.01 * holeOffset) / (2.0 * numSets);
					bounds.Inflate(-(int)indent, -(int)indent);
					
					bounds.X += vollumeShift.Width;
					bounds.Y += vollumeShift.Height;
					
					// The outermost ring's bounds are kept because every stacked ring clips
					// against that ring's hole.
					if(s == 0)
						firstBounds = bounds;
				}
				else
				{
					// A cell step includes the pie, the spare spacing and, if the label is beside
					// or above/below the pie, the label plus its gap. Labels placed before the pie
					// (negative offset) push the pie further right or down.
					Size step = new Size(chartWidth + vollumeShift.Width +
						(newLegendBounds.X != 0?newLegendBounds.Width + width:0),
						chartWidth + vollumeShift.Height +
						(newLegendBounds.Y != 0?newLegendBounds.Height + width:0));
					bounds.X += (s%numColumns) * step.Width + vollumeShift.Width - (newLegendBounds.X < 0?newLegendBounds.X - width:0);
					bounds.Y += ToPixelIntPair(s, numColumns) * step.Height + vollumeShift.Height - (newLegendBounds.Y < 0?newLegendBounds.Y - width:0);
					bounds.Inflate(ToPixelIntPair(-chartWidth, 20), ToPixelIntPair(-chartWidth, 20));
				}
				// Label anchors are the pie's centre before any shrink for exploded slices.
				pieGeometry.labelAnchors[s].X = bounds.X + bounds.Width / 2;
				pieGeometry.labelAnchors[s].Y = bounds.Y + bounds.Height / 2;
				
				if (!stacked && newLegendBoundsNotEmpty)
				{
					Rectangle locBounds = bounds;
					// An X offset of 0 means the label goes above or below the pie, and it takes
					// the label's height. Otherwise it sits left or right and takes the label's
					// width.
					if (newLegendBounds.X == 0)
					{
						locBounds.Y += newLegendBounds.Y > 0 ? bounds.Height + width/2 :
							newLegendBounds.Y - width/2;
						locBounds.Height = newLegendBounds.Height;
					}
					else
						if (newLegendBounds.Y == 0)
					{
						locBounds.X += newLegendBounds.X > 0 ? bounds.Width + width/2 :
							newLegendBounds.X - width/2;
						locBounds.Width = newLegendBounds.Width;
					}
					// Draw the Pie label here:
					ChartAxis nn = Layout.PrimaryXAxis;
					if (nn.ValueLabels.Count > s)
					{
						ValueLabel valLab = nn.ValueLabels[s];
						if (valLab != null && !string.IsNullOrEmpty(valLab.Text))
							nn.StyleReference.DrawContent(g, locBounds, valLab.Text, null);
					}
				}

				if (otherOffset > 0 && !stacked)
				{
					// Shrinks each side by W·0.5·o/(o+100). Shift measures its offset on the
					// shrunk width, so the largest exploded slice moves exactly as far as the
					// margin made. For example, W 200 and o 25 shrink by 20 px each side, and
					// Shift gives 25·160·0.005 = 20 px.
					int shift = ToPixelDouble(bounds.Width * 0.5 * (otherOffset / (otherOffset + 100.0)));
					bounds.Inflate(-shift, -shift);
				}

				// record this pie's radius
				if (stacked)
				{
					pieGeometry.SetPointValue(s, ToPixelInt(bounds.Width));
				}
				else
				{
					pieGeometry.SetDefaultValue(ToPixelInt(bounds.Width));
				}

				position = 0;
				foreach (ChartDataSeries cds in cd.SeriesList)
				{
					if (cds.Display != SeriesDisplayEnum.Exclude)
					{
						dataCount = cds.PointData.Length;
						if (dataCount > 0)
						{
							if (s < dataCount)
								value = cds.Y.ValueAt(s);
							else
								value = cd.Hole;
							
							// Only positive non-hole values in a pie with a non-zero total get a
							// slice. Others are recorded by the else branch with hole coordinates
							// and zero angles.
							if (!cd.IsHole(value) && value > 0 && total != 0)
							{
								// position is the index in the full series list, so only the last
								// listed series takes the remaining angle. That is 360 less the
								// sweep used so far, for example 60 after 300, which closes the
								// pie despite rounding.
								if (position < numSeries - 1)
									value = value * 360 / total;
								else
									value = 360 + AdjustAngle(tempAngle);
								
								Brush brush = null;
								Pen pen = null;
								// Slices start at the accumulated angle minus the configured
								// start, and their drawn sweep is AdjustAngle(-value).
								double startAngle = tempAngle - PieStart;
								Rectangle sweepBounds = bounds;
								
								PointStyle ps = cd.PointStylesList.FindPointStyle(position, s);

								// A matching point style's offset overrides the series offset.
								// Exploding is skipped for stacked rings.
								int offset = ps != null?ps.Offset:cds.Offset;
								if (offset > 0 && !stacked)
								{
									sweepBounds = Shift(bounds, offset, startAngle, AdjustAngle(-value));
									if (is3d)
									{
										float offsetY = (bounds.Y - sweepBounds.Y);
										// In 3D only the vertical component of the explode shift
										// is scaled by the sine of the elevation, to match the
										// flattened ellipse. Slice geometry for 3D is recorded
										// later in the depth pass.
										offsetY = (float)(Math.Sin(Canvas.view3D.Elevation*Math.PI/180)*offsetY);
										sweepBounds.Y = (int)((bounds.Y - offsetY));
									}
									else
									{
										pieGeometry.SetSliceBounds(position, s, sweepBounds.X + ToPixelInt(sweepBounds.Width), sweepBounds.Y + ToPixelInt(sweepBounds.Height), startAngle, AdjustAngle(-value));
									}
								}
								else
									if (!is3d)
								{
									pieGeometry.SetSliceBounds(position, s, bounds.X + ToPixelInt(bounds.Width), bounds.Y + ToPixelInt(bounds.Height), startAngle, AdjustAngle(-value));
								}
								RectangleF sweepBoundsF = new RectangleF(sweepBounds.X, sweepBounds.Y, sweepBounds.Width, sweepBounds.Height);
								DrawDataSeriesEventArgs dd = null;
								// Event arguments exist only when the host has DrawDataSeries
								// handlers. In 2D the event fires here, and in 3D it fires again
								// when the top faces are drawn.
								if (DoubleBufferringReq)
								{
									dd = new DrawDataSeriesEventArgs(GroupIndex, position, sweepBoundsF);
								}
								// Other display modes leave brush and pen null, so the slice takes
								// up its angle but paints nothing.
								if (cds.Display == SeriesDisplayEnum.Show || cds.Display == SeriesDisplayEnum.ExcludeHoles)
								{
									if (!is3d && DoubleBufferringReq)
									{
										HostControl.OnDrawDataSeries(cds, dd);
									}

									if (dd != null && dd.Brush != null)
									{
										brush = dd.Brush;
									}
									else
									{
										if (ps != null)
										{
											brush = ps.FillStyle.GetBrush(sweepBoundsF);
										}
										else
										{
											brush = cds.FillStyle.GetBrush(sweepBoundsF);
										}
									}
									// Without an outline of its own, the edge is drawn with a pen
									// made from the fill brush so it blends with the slice.
									if (HasOwnOutline)
									{
										ApplyOutline(ref pen, cds.FillStyle);
									}
									else
									{
										pen = new Pen(brush);
									}
								}
								
								if (is3d)
								{
									deferredDepthBorders.Add(new PieSlice(position, s, pen, brush, sweepBounds,
										(float)startAngle, (float)AdjustAngle(-value), holeLev));
								}
								else
								{

									// With fills suppressed, slices become gradient fill items
									// drawn together after all pies. A hole adds the inner
									// rectangle through SpreadGradientFill.
									if (fills != null) {
										System.Drawing.Color color = GetBrushColor(brush);
										if (holeLev > 0 && !stacked) {
											float roomLevelWidth = -sweepBounds.Width * 0.005f * (100 - holeLev);
											float roomLevelHeight = -sweepBounds.Height * 0.005f * (100 - holeLev);
											RectangleF r3d = RectangleF.Inflate((RectangleF)sweepBounds, roomLevelWidth, roomLevelHeight);
											fills.Add(new SpreadGradientFill(color, (RectangleF)sweepBounds, r3d, (float)startAngle, (float)AdjustAngle(-value)));
										}
										else
										{
											fills.Add(new GradientFill(color, (RectangleF)sweepBounds, (float)startAngle, (float)AdjustAngle(-value)));
										}
									}
									else
									{
										Region temp = null;
										RectangleF tmpRectF = sweepBounds;
										// The hole clip is set before the fill and restored after
										// it. The inner arc is then drawn on the hole rectangle so
										// the ring has an inner edge.
										if (holeLev > 0)
										{
											if (stacked)
												tmpRectF = firstBounds;
											temp = SetUpHole(g, ref tmpRectF, holeLev);
										}

										if (brush != null)
											g.FillPie(brush, sweepBounds, (float)startAngle, (float)AdjustAngle(-value));

										if (pen != null)
											g.DrawPie(pen, sweepBounds, (float)startAngle, (float)AdjustAngle(-value));

										if (temp != null)
										{
											Region reg = g.Clip;
											g.Clip = temp;
											reg.Dispose();
											if (pen != null)
												g.DrawArc(pen, tmpRectF, (float)startAngle, (float)AdjustAngle(-value));
										}
									}
								}
								tempAngle += AdjustAngle(-value);
								// In 2D the pen and the event's owned objects are released per
								// slice. In 3D they stay with the PieSlice until the depth pass
								// disposes the pen.
								if (deferredDepthBorders == null)
								{
									if (pen != null)
										pen.Dispose();
									if (brush != null && dd != null)
									{
										dd.DisposeOwnedObjects();
									}
								}
							}
							else
							{
								pieGeometry.SetSliceBounds(position, s, cd.Hole, cd.Hole, 0.0, 0.0);
							}
						}
					}
					position++;
				}
				if (deferredDepthBorders != null)
				{
					// The side depth is Depth percent of the width times cos(elevation), and the
					// top ellipse height is sin(elevation) times the height. If both together
					// exceed the pie height, z scales them down to fit. For example, 200 px, 30°
					// and Depth 20 give depth 34.6 and ellipse 100, so z stays 1 and offsetY is
					// about 33.
					float depth = (float)(Canvas.view3D.Depth * bounds.Width / 100 * Math.Cos(Canvas.view3D.Elevation*Math.PI/180));
					float yd = (float)(Math.Sin(Canvas.view3D.Elevation*Math.PI/180)*bounds.Height);
					float outerhieght = yd+depth;
					float z = 1;
					if (outerhieght > bounds.Height)
					{
						z = bounds.Height/outerhieght;
						depth*=z;
						outerhieght *= z;
					}
					float offsetY = (bounds.Height-outerhieght)/2;

					if (stacked)
						pieGeometry.SetPointAngles(s, bounds.Width*z/2.0, yd*z/2);
					else
						pieGeometry.SetBaseAndTotal(bounds.Width*z/2.0, yd*z/2);

					pieGeometry.labelYOffset = (int)offsetY;

					//Sort the slice shapes by z-axis order
					HitShapeList zBuffer = new HitShapeList();

					foreach (PieSlice pieBorder in deferredDepthBorders)
					{
						// Each slice is drawn in a flattened ellipse of height yd, centred
						// vertically, and centred horizontally when scaled.
						RectangleF tmp = new RectangleF(pieBorder.Bounds.X,pieBorder.Bounds.Y,pieBorder.Bounds.Width,yd);
						tmp.Y+=offsetY;
						if(z!=1)
						{
							tmp.X+=bounds.Width*(1-z)/2;
							tmp.Height*=z;
							tmp.Width*=z;
						}
						// Stacked rings all share the vertical centre of the first ring so they
						// stay concentric.
						if (stacked)
						{
							if (s == 0)
							{
								firstSeriesY = tmp.Y + tmp.Height/2;
							}
							else
							{
								tmp.Y = firstSeriesY - tmp.Height/2;
							}
						}
						// The flat start and end angles are mapped through GetPointAngleAt. If the
						// mapped end falls before the start, a full turn is added so the sweep is
						// never negative. A full circle is forced to 2π, since its start and end
						// would otherwise give a sweep of 0.
						double startAngle = pieGeometry.GetPointAngleAt(s, pieBorder.StartAngle*Math.PI/180, true);
						double endAngle = pieGeometry.GetPointAngleAt(s, (pieBorder.StartAngle+pieBorder.SweepAngle)*Math.PI/180, true);
						if (endAngle < startAngle)
							endAngle += 2*Math.PI;
						if (pieBorder.SweepAngle == 360)
							endAngle = startAngle + 2*Math.PI;

						float tmp_startAngle = (float)(startAngle*180/Math.PI);
						float tmp_sweepAngle = (float)((endAngle-startAngle)*180/Math.PI);

						pieGeometry.SetSliceBounds(pieBorder.SeriesIndex, pieBorder.PointIndex, tmp.X + tmp.Width/2, tmp.Y + tmp.Height/2, tmp_startAngle, tmp_sweepAngle);
						pieBorder.StartAngle = tmp_startAngle;
						pieBorder.SweepAngle = tmp_sweepAngle;


						pieBorder.FloatBounds = tmp;
						// For stacked pies only the first ring produces side shapes, and only its
						// arc shapes are kept below.
						if (!stacked || s <= 0)
						{
							if (!pieBorder.FillColor.IsEmpty || pieBorder.colors != null)
							{
								if (fills == null) {
									// When painting directly, colors are shaded for the front
									// role. A multi-color slice gets a transparent outline and a
									// single-color slice gets an outline in its shaded color,
									// unless the group has its own outline.
									if (pieBorder.colors != null) {
										Color[] alpAr = pieBorder.GetColors();
										for (int i = 0; i < alpAr.Length; i++)
										{
											alpAr[i] = Canvas.view3D.ShadeColor(alpAr[i], ColorRole.Front);
										}
										pieBorder.SetColors(alpAr);
										if (!HasOwnOutline && pieBorder.OutlinePen != null)
										{
											pieBorder.OutlinePen.Color = Color.Transparent;
										}
									}
									else
									{
										Color tmpColor = Canvas.view3D.ShadeColor(pieBorder.FillColor, ColorRole.Front);
										pieBorder.SetColor(tmpColor);
										if (!HasOwnOutline && pieBorder.OutlinePen != null)
										{
											pieBorder.OutlinePen.Color = tmpColor;
										}
									}
								}
							}
							zBuffer.AddRange(pieBorder.CreateShapes(tmp, tmp_startAngle, tmp_sweepAngle, depth));
						}
					}

					if (stacked)
					{
						for (int i = zBuffer.Count - 1; i >= 0; i--)
						{
							if (!(zBuffer[i] is PieArcShape))
								zBuffer.RemoveAt(i);
						}
					}

					zBuffer.Sort();

					foreach (HitShape path in zBuffer)
					{
						if (fills != null) {
							GraphicsPath p = path.GetPath();
							if (p != null) {
								Color c = GetBrushColor(path.FillBrush);
								if (!c.IsEmpty) {
									PathFill chp3d = new PathFill(c, p);
									RectangleF bounds0 = p.GetBounds();
									bounds0.Height += Sizer.ScaleForBounds(Sizer.EdgeWidth);
									chp3d.Bounds = bounds0;
									fills.Add(chp3d);
								}
							}
						} else {
							path.Draw(g);
						}
					}

					// After painting, hidden shapes are dropped and the order reversed before the
					// shapes are handed over for slice labels.
					zBuffer.RemoveHidden();
					zBuffer.Reverse();
					pieGeometry.SetSliceLabels(s, zBuffer);

					// Top faces are drawn after all side shapes so they cover them, using the same
					// hole clipping and inner arc as the 2D path.
					foreach (PieSlice pieBorder in deferredDepthBorders)
					{
						if (fills != null) {
							Color c = GetBrushColor(pieBorder.FillBrush);
							if (!c.IsEmpty) {
								if (holeLev > 0 && !stacked) {
									float roomLevelWidth = -pieBorder.FloatBounds.Width * 0.005f * (100 - holeLev);
									float roomLevelHeight = -pieBorder.FloatBounds.Height * 0.005f * (100 - holeLev);
									RectangleF r3d = RectangleF.Inflate(pieBorder.FloatBounds, roomLevelWidth, roomLevelHeight);
									fills.Add(new SpreadGradientFill(c, pieBorder.FloatBounds, r3d, pieBorder.StartAngle, pieBorder.SweepAngle));
								}
								else
								{
									fills.Add(new GradientFill(c, pieBorder.FloatBounds, pieBorder.StartAngle, pieBorder.SweepAngle));
								}
							}
						} else {
							Region temp = null;
							RectangleF tmpRectF = RectangleF.Empty;
							if (pieBorder.FillBrush != null)
							{
								DrawDataSeriesEventArgs dd = null;
								if (DoubleBufferringReq)
								{
									dd = new DrawDataSeriesEventArgs(GroupIndex, pieBorder.SeriesIndex, pieBorder.FloatBounds);
									HostControl.OnDrawDataSeries(Group.ChartData.SeriesList[pieBorder.SeriesIndex], dd);
								}
								if (holeLev > 0 && !stacked)
								{
									tmpRectF = pieBorder.FloatBounds;
									temp = SetUpHole(g, ref tmpRectF, holeLev);
								}

								Brush brsh = null;
								if (dd != null && dd.Brush != null)
								{
									brsh = dd.Brush;
								}
								else
								{
									pieBorder.RestoreColors();
									brsh = pieBorder.FillBrush;
								}

								g.FillPie(brsh, pieBorder.FloatBounds.X, pieBorder.FloatBounds.Y, pieBorder.FloatBounds.Width, pieBorder.FloatBounds.Height, pieBorder.StartAngle, pieBorder.SweepAngle);

								if (dd != null)
								{
									dd.DisposeOwnedObjects();
								}
							}

							if (pieBorder.OutlinePen != null)
							{
								if (!HasOwnOutline && !pieBorder.FillColor.IsEmpty)
								{
									pieBorder.OutlinePen.Color = pieBorder.FillColor;
								}

								g.DrawPie(pieBorder.OutlinePen, pieBorder.FloatBounds, pieBorder.StartAngle, pieBorder.SweepAngle);
							}

							if (temp != null)
							{
								Region reg = g.Clip;
								g.Clip = temp;
								reg.Dispose();
								temp = null;
								if (pieBorder.OutlinePen != null)
									g.DrawArc(pieBorder.OutlinePen, tmpRectF, pieBorder.StartAngle, pieBorder.SweepAngle);
							}

						}

						if (pieBorder.OutlinePen != null)
							pieBorder.OutlinePen.Dispose();
					}

					// Emptied so the next set collects only its own slices.
					deferredDepthBorders.Clear();
				}
			}

			// Deferred fills are drawn once after every pie, and then disposed.
			if (fills != null) {
				if (is3d) {
					Sizer.DrawItems(g, fills, Sizer.Bounds, ChartResources.Default);
				} else {
					Sizer.Draw(g, fills);
				}
				fills.Dispose();
			}

			g.Restore(gs);
		}
	}
	
	//------------------------------------------------------------
	public override void DrawAlarmZones(Graphics g, Rectangle r)
	{
	}
	
	//------------------------------------------------------------
}

/// <summary>
/// Collects the points of all visible series into XGroup buckets kept in ascending X order. Each
/// bucket holds one PointEntry per non-hole point with that X. SeriesIndex is the position in the
/// full series list, so excluded series still take up an index.
/// </summary>
internal class PieSliceGroups
{
	private ArrayList _dataByValue;
	ChartData _cd;
	int _numRecords;

	internal PieSliceGroups(ChartData cd) {
		_dataByValue = new ArrayList();
		_cd = cd;
		_numRecords = 0;
		// _numRecords counts visible series and is used only as the initial capacity of each new
		// bucket.
		foreach(ChartDataSeries cds in cd.SeriesList) {
			if(cds.Display != SeriesDisplayEnum.Exclude)
				_numRecords++;
		}
		int nSeries = 0;

		// have to collect all the uniques
		foreach(ChartDataSeries cds in cd.SeriesList)
		{
			if(cds.Display != SeriesDisplayEnum.Exclude)
				AddPoints(nSeries, cds);
			nSeries++;

		}
	}

	XGroup GroupAt(int i)
	{
		return (XGroup)_dataByValue[i];
	}

	internal XGroup GetGroupAt(int i)
	{
		return GroupAt(i);
	}

	internal int Count 
	{ 
		get 
		{ 
			return _dataByValue.Count;	
		}
	}

	internal int GetVisibleSeriesCount() {
		return _numRecords;
	}

	/// <summary>
	/// Smallest positive gap between neighbouring X values, or 2 when there are fewer than two
	/// buckets or no positive gap. For example, X values 1, 3 and 4 give 1.
	/// </summary>
	internal double MinGap()
	{
		double step = double.MaxValue;
		for(int sz=_dataByValue.Count, i=1; i<sz; i++) {
			double cur = GroupAt(i).XValue - GroupAt(i-1).XValue;
			if(cur < step && cur > 0) step = cur;
		}
		if(step == double.MaxValue) return 2;
		return step;
	}

	/// <summary>
	/// The linear scan stops at the first X not below x, using the ascending order. It returns null
	/// when that X differs from x or no bucket reaches it.
	/// </summary>
	internal XGroup FindGroupByValue(double x)
	{
		for(int sz=_dataByValue.Count, i=0; i<sz; i++)
		{
			XGroup sb = GroupAt(i);
			if(sb.XValue >= x)
			{
				if(sb.XValue != x) break;
				return sb;
			}
		}
		return null;
	}

	void AddPoints(int s, ChartDataSeries cds)
	{
		DataPoint[] Pnts = cds.GetPoints();
		// Float X values are rounded for display first, so nearly equal values fall into the same
		// bucket.
		if (Pnts != null && cds.X.DataType == typeof(float))
		{
			for (int p = 0; p < Pnts.Length; p++)
			{
				if (!cds.IsHole(Pnts[p].X))
					Pnts[p].X = C1ChartDataConverter.RoundForDisplay(Pnts[p].X);
			}
		}

		XGroup searchSummOB = null;
		int pointCount = 0;
		if (Pnts != null)
			pointCount = Pnts.Length;
		int j = 0;
		int SummsCount = 0;
		if (_dataByValue != null)
			SummsCount = _dataByValue.Count;
		bool FirstTime = true;

		double PrevVal = 0;
		bool doRepetitive = false;
		// SameAsPrevious is set when a point's X equals the previous point's X. Hole points are
		// included in that comparison.
		for(int i=0; i<pointCount; i++)
		{
			if(FirstTime)
			{
				FirstTime = false;
				PrevVal = Pnts[i].X;
			}
			else
			{
				if (PrevVal == Pnts[i].X)
					doRepetitive = true;
				else
					doRepetitive = false;
				PrevVal = Pnts[i].X;
			}
			if(!cds.IsHole(Pnts[i].X))
			{
				if (cds.Display == SeriesDisplayEnum.ExcludeHoles && cds.IsHole(Pnts[i].Y)) continue;
				while(j < SummsCount && GroupAt(j).XValue < Pnts[i].X) j++;
				if (j < SummsCount)
				{
					if (GroupAt(j).XValue != Pnts[i].X)
					{
						searchSummOB = new XGroup(Pnts[i].X, _numRecords);
						_dataByValue.Insert(j, searchSummOB);
						SummsCount = _dataByValue.Count;
					}
					else
					{
						searchSummOB = GroupAt(j);
					}
				}
				else
				{
					searchSummOB = new XGroup(Pnts[i].X, _numRecords);
					_dataByValue.Add(searchSummOB); // Pay attention: Here I suppose that the items are sorted
					SummsCount = _dataByValue.Count;
				}
				// Y is converted to the series Y type only for the hole test. The entry stores the
				// raw Y, and its bucket may stay empty when Y is a hole.
				double data = C1ChartDataConverter.ConvertToType(Pnts[i].Y, cds.Y.DataType);
				if(!cds.IsHole(data))
					searchSummOB.Points.Add(new PointEntry(Pnts[i].Y, s, i, doRepetitive));
			}
		}
	}

	internal void Accumulate()
	{
		AccumulateGroups(false, false);
	}
	internal void AccumulateNonNegative(bool separateNegatives)
	{
		AccumulateGroups(separateNegatives, false);
	}
	/// <summary>
	/// Turns every bucket's values into running totals in place, in the order their entries are
	/// held.
	/// </summary>
	internal void AccumulateGroups(bool separateNegatives, bool absoluteValues)
	{
		foreach (XGroup sb in _dataByValue) {
			sb.Accumulate(separateNegatives, absoluteValues);
		}
	}
	internal void ValidatePoints()
	{
		foreach (XGroup sb in _dataByValue) {
			foreach (PointEntry entry in sb.Points) {
			}
		}
	}

	/// <summary>
	/// Bounds starts empty and is not set within this class.
	/// </summary>
	internal class PointEntry {
		internal double Value;
		internal int SeriesIndex;
		internal int PointIndex;
		internal bool SameAsPrevious;
		internal RectangleF Bounds = RectangleF.Empty;

		internal PointEntry(double v, int s, int i, bool rep) {
			Value = v;
			SeriesIndex = s;
			PointIndex = i;
			SameAsPrevious = rep;
		}
	}
	internal class XGroup
	{
		internal double XValue;
		internal ArrayList Points;

		internal XGroup(double x, int records)
		{
			XValue = x;
			Points = new ArrayList(records);
		}
		internal PointEntry[] GetPointsArray() {
			PointEntry[] result = (PointEntry[])Array.CreateInstance(typeof(PointEntry), Points.Count);
			Points.CopyTo(result);
			return result;
		}
		internal PointEntry FindPoint(int s) {
			foreach(PointEntry sp in Points) {
				if(sp.SeriesIndex == s) return sp;
			}
			return null;
		}
		/// <summary>
		/// Plain running sum over the entries. For example, 1, 2 and 3 become 1, 3 and 6.
		/// </summary>
		internal void AccumulateRunning()
		{
			int n = Points.Count;
			if(n < 2) return;
			PointEntry cd, cdPrev = (PointEntry)Points[0];
			for(int i=1; i<n; i++)
			{
				cd = (PointEntry)Points[i];
				cd.Value += cdPrev.Value;
				cdPrev = cd;
			}
		}
		private void TotalizePositiveNegativeSequencies(List<PointEntry> neg) {
			if(neg.Count > 0)
			{
				PointEntry previous = neg[0];
				for(int i=1; i<neg.Count;i++)
				{
					PointEntry current = neg[i];
					current.Value += previous.Value;
					previous = current;
				}
			}
		}
		internal void Accumulate (bool separateNegatives, bool absoluteValues)
		{
			int n = Points.Count;
			// Absolute mode sums magnitudes. For example, 3, −2 and 5 become 3, 5 and 10.
			if(absoluteValues)
			{
				if(n > 0)
				{
					PointEntry cd = (PointEntry)Points[0];
					if (cd.Value < 0)
						cd.Value =-cd.Value;
					for(int i=1; i<n; i++)
					{
						PointEntry cur = (PointEntry)Points[i];
						if (cur.Value < 0)
							cur.Value =-cur.Value;
						cur.Value += cd.Value;
						cd = cur;
					}
				}
			}
			else
			{
				List<PointEntry> sblistNeg = new List<PointEntry>();
				List<PointEntry> sblistPos = new List<PointEntry>();
				// With separateNegatives, negative and non-negative values get separate running
				// sums, and the list is rebuilt with negatives first. For example, 3, −2, 5 and −1
				// become −2, −3, 3 and 8. Otherwise all entries are summed together in their
				// existing order.
				for (int i=0; i<n; i++)
				{
					PointEntry cur = (PointEntry)Points[i];
					if (cur.Value >= 0 || !separateNegatives)
						sblistPos.Add(cur);
					else
						sblistNeg.Add(cur);
				}

				TotalizePositiveNegativeSequencies(sblistNeg);
				TotalizePositiveNegativeSequencies(sblistPos);
				if(sblistNeg.Count > 0)
				{
					ArrayList al = new ArrayList();
					al.AddRange(sblistNeg);
					al.AddRange(sblistPos);
					Points = al;
				}

			}
		}
	}
}
