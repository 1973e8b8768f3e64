/*
 * Holds a chart panel's 3D view settings (elevation, rotation, depth, shading), turns them into a
 * screen-space depth offset, and uses that offset to paint extruded bars, cylinders and cone or
 * pyramid segments with GDI+. The public setters clamp their input and call NotifyChanges so
 * labels, model and legend refresh. RecalculateProjection must run before any drawing method,
 * because every drawer reads the offsets and per-group steps it stores. Each drawer picks a case
 * index from the signs of the offsets and from axis inversion, paints the faces, and returns the
 * painted outlines as PolygonShape or PathShape objects. Face colours come from ShadeColor and
 * GetShadedBrush, which scale brightness by a fixed factor for each face role.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;


namespace C1.Win.C1Chart
{
	/// <summary>
	/// Allows setting the 3D View Properties of the chart.
	/// </summary>
	[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
    public class View3D
	{
		/// <summary>
		/// Elevation angle in degrees; ClampElevation holds it to 5..85 when either of the first
		/// two chart groups is a pie, otherwise to -45..45.
		/// </summary>
		private int _elevation;
		/// <summary>
		/// Angle in degrees exposed as Rotation; every setter path clamps it to -45..45.
		/// </summary>
		private int _inclination;
		/// <summary>
		/// Depth as a percentage of the panel width, clamped to 0..100.
		/// </summary>
		private int _depth;
		/// <summary>
		/// Total projected depth in pixels along X and Y, written by RecalculateProjection; the
		/// signs of these two values pick the drawing case in every drawer.
		/// </summary>
		private float _offsetX;
		private float _offsetY;
		/// <summary>
		/// Share of the total offset given to one 3D-active chart group; the drawers multiply it by
		/// their coeff argument.
		/// </summary>
		private float _offsetDepthX;
		private float _offsetDepthY;
		/// <summary>
		/// Number of 3D-active chart groups counted by the last RecalculateProjection.
		/// </summary>
		private int _numChartGroups;

		internal ChartPanel chartContext;
		/// <summary>
		/// Brightness factors: the larger one shades Top faces and the smaller one shades Front
		/// faces (30% and 10%).
		/// </summary>
		private float _valueShading = 0.3f;
		private float _areaShading = 0.1f;
		private ShadingEnum _shading = ShadingEnum.ColorDark;

		/// <summary>
		/// True when depth should be drawn: for pies a nonzero depth is enough, while other chart
		/// types also need a nonzero elevation or rotation, since a zero view angle leaves the
		/// depth edge-on.
		/// </summary>
		internal bool IsDepthVisible
		{
			get
			{
				// Only the first chart group's type is checked here, so the pie rule follows group
				// 0 alone.
				if (chartContext.ChartControl.ChartGroups[0].ChartType == Chart2DTypeEnum.Pie)
					return _depth > 0;
				else
					return _depth > 0 && (_elevation != 0 || _inclination != 0);
			}
		}

		/// <summary>
		/// Decides whether the side face is visible from the sign of the projected offset along the
		/// category axis; inverted axes use the Y offset instead of X, and a reversed primary X
		/// axis flips the test.
		/// </summary>
		internal bool IsFaceVisible
		{
			get
			{
				if (!IsDepthVisible) 
					return false;
				if (chartContext.Model.InvertedAxes)
				{
					if (chartContext.Model.PrimaryXAxis.Reversed)
						return _offsetY < 0f; 
					else
						return _offsetY > 0f; 
				}
				else
				{
					if (chartContext.Model.PrimaryXAxis.Reversed)
						return _offsetX > 0f; 
					else
						return _offsetX < 0f; 
				}
			}
		}

		/// <summary>
		/// Mirror of IsFaceVisible for a given axis: the other offset component is tested, and that
		/// axis's own Reversed flag flips the sign test.
		/// </summary>
		internal bool IsAxisVisible(ChartAxis axis)
		{
			if (!IsDepthVisible) 
				return false;
			if (chartContext.Model.InvertedAxes)
			{
				if (axis.Reversed)
					return _offsetX > 0f; 
				else
					return _offsetX < 0f;
			}
			else
			{
				if (axis.Reversed)
					return _offsetY < 0f; 
				else
					return _offsetY > 0f; 
			}
		}

		internal float OffsetX
		{
			get 
			{
				return _offsetX;
			}
		}

		internal float OffsetY
		{
			get 
			{
				return _offsetY;
			}
		}

		/// <summary>
		/// Per-group depth step; see _offsetDepthX.
		/// </summary>
		internal float StepX
		{
			get 
			{
				return _offsetDepthX;
			}
		}

		internal float StepY
		{
			get 
			{
				return _offsetDepthY;
			}
		}

		internal int GroupCount
		{
			get 
			{
				return _numChartGroups;
			}
		}

		/// <summary>
		/// The panel gives access to the chart control, the model and the panel size that every
		/// projection and drawing step reads.
		/// </summary>
		internal View3D(ChartPanel ca)
		{
			chartContext = ca;
		}

		/// <summary>
		/// Zeroes the total offsets only; the per-group steps and group count stay as they were
		/// until the next RecalculateProjection.
		/// </summary>
		internal void ResetOffsets()
		{
			_offsetX = 0f;
			_offsetY = 0f;
		}

		/// <summary>
		/// Converts elevation, rotation and depth into pixel offsets, caps their height, and splits
		/// them evenly among the chart groups that draw in 3D.
		/// </summary>
		internal void RecalculateProjection()
		{
			// Elevation is clamped here too because Configure stores it without clamping, and the
			// pie limits depend on chart types that can change after it was set.
			ClampElevation();
			
			double sinalpha = Math.Sin(_inclination * Math.PI / 180);
			double sinbeta = Math.Sin(_elevation * Math.PI / 180);
			double cosbeta = Math.Cos(_elevation * Math.PI / 180);
			
			// Depth length in pixels, shrunk so that the width plus its horizontal projection fits
			// the panel; e.g. width 400, depth 20, rotation 30, elevation 30: 400 / (1 + 0.5 *
			// 0.866 * 0.2) = 368.1, times 0.2 = 73.6, giving offsetX 31.9 and offsetY -36.8.
			double size = (chartContext.Size.Width / (1 + Math.Abs(sinalpha) * cosbeta * _depth * 0.01)) * _depth * 0.01;

			_offsetX = (float)(size * sinalpha * cosbeta);
			// Negative for positive elevation because screen Y grows downward, so the depth
			// recedes upward.
			_offsetY = (float)(-size * sinbeta);
			float hOffset = (float)Math.Abs(_offsetY);
			// Caps the vertical offset at 75% of panel height and scales X by the same factor to
			// keep the direction; e.g. height 40 with offsetY -36.8 gives coeff 30 / 36.8 = 0.815,
			// so offsetY becomes -30 and offsetX 26.0.
			if (hOffset > chartContext.Size.Height * 0.75f)
			{
				float coeff = chartContext.Size.Height * 0.75f / hOffset;
				_offsetY *= coeff;
				_offsetX *= coeff;
			}
			ChartGroups curChartGroups = chartContext.ChartControl.ChartGroups;
			int numVisibleChartGroup = 0;
			// Only groups with Is3DActive get a depth slot; e.g. two active groups and offsetX
			// 31.9 give a step of 15.95 each.
			foreach (ChartGroup cc in curChartGroups.ChartGroupsCollection)
			{
   				if (cc.Is3DActive)
					numVisibleChartGroup++;
			}
			if (numVisibleChartGroup > 0)
			{
				_offsetDepthX = _offsetX / numVisibleChartGroup;
				_offsetDepthY = _offsetY / numVisibleChartGroup;
			}
			else
			{
				// With no 3D group there is nothing to extrude, so both totals and both steps are
				// zeroed; this also avoids dividing by zero.
				_offsetDepthX = 0;
				_offsetDepthY = 0;
				_offsetY = 0f;
				_offsetX = 0f;
			}
			_numChartGroups = numVisibleChartGroup;
		}

		/// <summary>
		/// The null check allows calls before a panel is attached; otherwise the label cache is
		/// invalidated before the model and the legend are notified.
		/// </summary>
		private void NotifyChanges()
		{
			if (chartContext != null)
			{
				C1Chart c1chart = chartContext.ChartControl;

				if (c1chart.ChartLabels != null)
					c1chart.ChartLabels.InvalidateCache();
				chartContext.Model.NotifyChanges();
				c1chart.LegendControl.NotifyChanges();
			}
		}

		/// <summary>
		/// Reads ChartGroups[0] and ChartGroups[1], so both groups must exist; a pie in either one
		/// narrows elevation to 5..85 degrees.
		/// </summary>
		internal void ClampElevation()
		{
			if (chartContext.ChartControl.ChartGroups[0].ChartType == Chart2DTypeEnum.Pie || 
				chartContext.ChartControl.ChartGroups[1].ChartType == Chart2DTypeEnum.Pie)
				_elevation = MinMax(_elevation, 5, 85);
			else
				_elevation = MinMax(_elevation, -45, 45);
		}
		/// <summary>
		/// Gets or sets the apparent degree of inclination of the eye-point above the X-axis.
		/// </summary>
		[LocalizedDescription("Gets or sets the apparent degree of inclination of the eye-point above the X-axis."), RefreshProperties(RefreshProperties.Repaint)]
		public int Elevation
		{
			get
			{
				return _elevation;
			}
			// The value is stored first and then clamped, because the allowed range depends on the
			// current chart types.
			set
			{
				_elevation = value;
				ClampElevation();
				NotifyChanges();
			}
		}
		/// <summary>
		/// Gets or sets the apparent degree of rotation of the eye-point to the right of the Y-axis.
		/// </summary>
		[LocalizedDescription("Gets or sets the apparent degree of rotation of the eye-point to the right of the Y-axis."), RefreshProperties(RefreshProperties.Repaint)]
		public int Rotation
		{
			get
			{
				return _inclination;
			}
			set
			{
				// Out-of-range values are clamped, not rejected; e.g. 60 is stored as 45.
				_inclination = MinMax(value, -45, 45);
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets the apparent chart depth as a percentage of chart width.
		/// </summary>
		[LocalizedDescription("Gets or sets the apparent chart depth as a percentage of chart width."), RefreshProperties(RefreshProperties.Repaint)]
		public int Depth
		{
			get
			{
				return _depth;
			}
			set
			{
				// ClampElevation runs again so elevation stays inside the range the current chart
				// types allow.
				_depth = MinMax(value, 0, 100);
				ClampElevation();
				NotifyChanges();
			}
		}	

		/// <summary>
		/// Gets or sets the type of shading applied to 3D areas of the chart.
		/// </summary>
		[LocalizedDescription("Gets or sets the type of shading applied to 3D areas of the chart."), RefreshProperties(RefreshProperties.Repaint)]
		public ShadingEnum Shading
		{
			get
			{
				return _shading;
			}
			set
			{
				_shading = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Maps the offset signs to four cases (0: right/up, 1: left/up, 2: right/down, 3:
		/// left/down) and draws the box faces of one bar; a zero offset counts as positive X but as
		/// downward Y.
		/// </summary>
		internal PolygonShape[] DrawWallsByQuadrant(Graphics g, Pen pen, Brush br, RectangleF rect, bool alwaysDraw, float coeff)
		{
			if (_offsetX >= 0f && _offsetY < 0f)
				return Draw3DBarInternal(g, pen, br, rect, 0, alwaysDraw, coeff);
			else if (_offsetX < 0f && _offsetY < 0f)
				return Draw3DBarInternal(g, pen, br, rect, 1, alwaysDraw, coeff);
			else if (_offsetX >= 0f && _offsetY >= 0f)
				return Draw3DBarInternal(g, pen, br, rect, 2, alwaysDraw, coeff);
			else if (_offsetX < 0f && _offsetY >= 0f)
				return Draw3DBarInternal(g, pen, br, rect, 3, alwaysDraw, coeff);
			return null;
		}

		/// <summary>
		/// Draws the visible depth faces of a rectangular bar as parallelograms anchored at
		/// topPoint; returns one face normally, or both faces when alwaysDraw is set.
		/// </summary>
		private PolygonShape[] Draw3DBarInternal(Graphics g, Pen pen, Brush br, RectangleF rect, int idx, bool alwaysDraw, float coeff)
		{
			float offsetWidthNorm = _offsetDepthX * coeff;
			float offestHeightNorm = _offsetDepthY * coeff;
			PointF[] points = new PointF[5];
			PointF topPoint = PointF.Empty;
			PointF bottomPoint = PointF.Empty;
			// topPoint is the corner of rect nearest the depth direction, where both extruded
			// faces meet, and bottomPoint is the opposite corner, whose hidden edges are outlined.
			switch (idx)
			{
				case 0:
					topPoint = new PointF(rect.Right, rect.Top);
					bottomPoint = new PointF(rect.Left, rect.Bottom);
					break;
				case 1:
					topPoint = new PointF(rect.Left, rect.Top);
					bottomPoint = new PointF(rect.Right, rect.Bottom);
					break;
				case 2:
					topPoint = new PointF(rect.Right, rect.Bottom);
					bottomPoint = new PointF(rect.Left, rect.Top);
					break;
				case 3:
					topPoint = new PointF(rect.Left, rect.Bottom);
					bottomPoint = new PointF(rect.Right, rect.Top);
					break;
			}
			PolygonShape[] resRect = null;
			// With alwaysDraw both faces are kept (array of 2); otherwise only one face is drawn,
			// and it lands at index 0 whichever branch draws it.
			int baseIdx = 2;
			if (!alwaysDraw)
				baseIdx = 1;
			resRect = new PolygonShape[baseIdx];

			bool drawOutlines = true;

			ShadeBrush tb = new ShadeBrush(br);
			// From the far corner behind bottomPoint, draws the depth edge and then the two back
			// edges; the signs of width and height point them back toward the box, e.g. case 0
			// runs them right and up.
			if (pen != null && drawOutlines)
			{
				g.DrawLine(pen, bottomPoint.X, bottomPoint.Y, bottomPoint.X + offsetWidthNorm, bottomPoint.Y + offestHeightNorm);
				bottomPoint.X += offsetWidthNorm;
				bottomPoint.Y += offestHeightNorm;

				float width = rect.Width;
				float height = rect.Height;
				if (offsetWidthNorm < 0f)
					width = -width;
				if (offestHeightNorm >= 0f)
					height = -height;

				g.DrawLine(pen, bottomPoint.X, bottomPoint.Y, bottomPoint.X + width, bottomPoint.Y);
				g.DrawLine(pen, bottomPoint.X, bottomPoint.Y, bottomPoint.X, bottomPoint.Y - height);
			}
			// points[4] repeats points[0] so the polygon closes; points[1] is topPoint pushed back
			// by the scaled depth step.
			points[0].X = topPoint.X;
			points[0].Y = topPoint.Y;
			points[4].X = topPoint.X;
			points[4].Y = topPoint.Y;		
			points[1].X = topPoint.X + offsetWidthNorm;
			points[1].Y = topPoint.Y + offestHeightNorm;			


			// Face built on the horizontal edge through topPoint, shifted across the bar width
			// against the X offset; it is the only face drawn for inverted axes unless alwaysDraw
			// is set.
			if (alwaysDraw || chartContext.Model.InvertedAxes)
			{
				if (_offsetX >= 0f)
				{
					points[2].X = points[1].X - rect.Width;
					points[3].X = points[0].X - rect.Width;
				}
				else
				{
					points[2].X = points[1].X + rect.Width;
					points[3].X = points[0].X + rect.Width;
				}
				points[2].Y = points[1].Y;
				points[3].Y = points[0].Y;
				Brush frontBr = this.GetShadedBrush(tb, ColorRole.Front);
				if (frontBr != null)
				{
					g.FillPolygon(frontBr, points);
					if (!frontBr.Equals(br))
						frontBr.Dispose();
				}
				if (pen != null)
					g.DrawPolygon(pen, points);
				// Cloned because the same points array is reused for the second face just below.
				resRect[baseIdx - 1] = new PolygonShape((PointF[])points.Clone());
			}
			// Face built on the vertical edge through topPoint, spanning the bar height; it is the
			// only face drawn for normal axes unless alwaysDraw is set.
			if (alwaysDraw || !chartContext.Model.InvertedAxes)
			{
				if (_offsetY >= 0f)
				{
					points[2].Y = points[1].Y - rect.Height;
					points[3].Y = points[0].Y - rect.Height;
				}
				else
				{
					points[2].Y = points[1].Y + rect.Height;
					points[3].Y = points[0].Y + rect.Height;
				}
				points[2].X = points[1].X;
				points[3].X = points[0].X;
				Brush topBr = this.GetShadedBrush(tb, ColorRole.Top);
				if (topBr != null)
				{
					g.FillPolygon(topBr, points);
					if (!topBr.Equals(br))
						topBr.Dispose();
				}
				if (pen != null)
					g.DrawPolygon(pen, points);
				resRect[0] = new PolygonShape(points);
			}
			// Restore is called once, after both faces have taken their shaded brushes from tb.
			tb.Restore();
 
			return resRect;
		}

		/// <summary>
		/// Cylinder bars need only two cases for each axis orientation: vertical bars choose by the
		/// Y offset sign (0 or 2), inverted bars by the X offset sign (1 or 3). Rectangles 1 px or
		/// smaller in either dimension draw nothing and return null.
		/// </summary>
		internal PolygonShape[] DrawCylinderBars(Graphics g, Pen pen, Brush br, RectangleF rect, float coeff)
		{
			if (rect.Width <= 1f || rect.Height <= 1f)
				return null;
			else if (chartContext.Model.InvertedAxes)
			{
				if (_offsetX >= 0f && _offsetY < 0f)
					return DrawBarPieInternal(g, pen, br, rect, 1, coeff);
				else if (_offsetX < 0f && _offsetY < 0f)
					return DrawBarPieInternal(g, pen, br, rect, 3, coeff);
				else if (_offsetX >= 0f && _offsetY >= 0f)
					return DrawBarPieInternal(g, pen, br, rect, 1, coeff);
				else if (_offsetX < 0f && _offsetY >= 0f)
					return DrawBarPieInternal(g, pen, br, rect, 3, coeff);
			}
			else
			{
				if (_offsetX >= 0f && _offsetY < 0f)
					return DrawBarPieInternal(g, pen, br, rect, 0, coeff);
				else if (_offsetX < 0f && _offsetY < 0f)
					return DrawBarPieInternal(g, pen, br, rect, 0, coeff);
				else if (_offsetX >= 0f && _offsetY >= 0f)
					return DrawBarPieInternal(g, pen, br, rect, 2, coeff);
				else if (_offsetX < 0f && _offsetY >= 0f)
					return DrawBarPieInternal(g, pen, br, rect, 2, coeff);
			}
			return null;
		}

		/// <summary>
		/// Draws a cylinder: an end ellipse, skewed by the depth step, is copied to the far end of
		/// the bar, and the band between the two copies' extreme points forms the body; returns the
		/// body path and the visible cap.
		/// </summary>
		private PolygonShape[] DrawBarPieInternal(Graphics g, Pen pen, Brush br, RectangleF rect, int idx, float coeff)
		{
			float offsetWidthNorm = _offsetDepthX * coeff;
			float offestHeightNorm = _offsetDepthY * coeff;
			RectangleF normalRect = RectangleF.Empty;
			Matrix normalTransformMatrix = null;
			Matrix translateRectMatrix = new Matrix();

			// Arc start angle per case, chosen so both extreme points fall inside the path rather
			// than at its start, making the run of points between them one unbroken half of the
			// ellipse.
			float pieStart = -90f;			
			
			// draw depth
			switch (idx)
			{
				case 0:
				{
					// The ellipse box spans the bar width and the vertical depth; FixRect keeps it
					// at least 1 px so the matrix and the arc stay valid when the depth is near
					// zero.
					normalRect = FixRect(new RectangleF(rect.X, rect.Y + offestHeightNorm, rect.Width, Math.Abs(offestHeightNorm)));
					// Maps the box to a parallelogram whose top edge is shifted by the X depth,
					// which shears the ellipse into its projected position.
					normalTransformMatrix = new Matrix(normalRect, new PointF[]{new PointF(normalRect.X + offsetWidthNorm, normalRect.Y), new PointF(normalRect.Right + offsetWidthNorm, normalRect.Y), new PointF(normalRect.Left, normalRect.Bottom)});
					// Moves the cap along the bar length, to the opposite end of the bar.
					translateRectMatrix.Translate(0f, rect.Height);

					break;
				}
				case 1:
				{
					normalRect = FixRect(new RectangleF(rect.X, rect.Y, Math.Abs(offsetWidthNorm), rect.Height));
					normalTransformMatrix = new Matrix(normalRect, new PointF[]{new PointF(normalRect.X, normalRect.Y), new PointF(normalRect.Right, normalRect.Y + offestHeightNorm), new PointF(normalRect.Left, normalRect.Bottom)});
					translateRectMatrix.Translate(rect.Width, 0f);
					pieStart = 0f;
					break;
				}
				case 2:
				{
					normalRect = FixRect(new RectangleF(rect.X, rect.Y, rect.Width, Math.Abs(offestHeightNorm)));
					normalTransformMatrix = new Matrix(normalRect, new PointF[]{new PointF(normalRect.X, normalRect.Y), new PointF(normalRect.Right, normalRect.Y), new PointF(normalRect.Left + offsetWidthNorm, normalRect.Bottom)});

					translateRectMatrix.Translate(0f, rect.Height);
					
					pieStart = 90f;
					break;
				}
				case 3:
				{
					normalRect = FixRect(new RectangleF(rect.X + offsetWidthNorm, rect.Y, Math.Abs(offsetWidthNorm), rect.Height));
					normalTransformMatrix = new Matrix(normalRect, new PointF[]{new PointF(normalRect.X, normalRect.Y + offestHeightNorm), new PointF(normalRect.Right, normalRect.Y), new PointF(normalRect.Left, normalRect.Bottom + offestHeightNorm)});
					translateRectMatrix.Translate(rect.Width, 0);
					pieStart = 180f;
					break;
				}
				default:
					return null;
			}
			GraphicsPath gp = new GraphicsPath(FillMode.Winding);
			GraphicsPath topPath = null;
			PointF[] basePoints = new PointF[4];
			// The arc is flattened after transforming so PathPoints hold line vertices whose
			// extremes can be searched directly.
			gp.AddArc(normalRect, pieStart, 360f);
			gp.Transform(normalTransformMatrix);
			gp.Flatten();

			PointF[] gpPoints = gp.PathPoints;
			byte[] gpTypes = gp.PathTypes;
			
			int minPointIdx = 0;
			int maxPointIdx = 0;
			// Vertical cases take the leftmost and rightmost ellipse points as silhouette edges;
			// horizontal cases take the topmost and bottommost.
			switch (idx)
			{
				default:
				case 0:
				case 2:
				{
					for (int i = 0; i < gpPoints.Length; i++)
					{
						if (i == 0 || gpPoints[i].X < basePoints[0].X)
						{
							basePoints[0].X = gpPoints[i].X;
							basePoints[0].Y = gpPoints[i].Y;
							minPointIdx = i;
						}
						if (i == 0 || gpPoints[i].X > basePoints[1].X)
						{
							basePoints[1].X = gpPoints[i].X;
							basePoints[1].Y = gpPoints[i].Y;
							maxPointIdx = i;
						}
					}
					basePoints[2] = new PointF(basePoints[1].X, basePoints[1].Y + rect.Height);
					basePoints[3] = new PointF(basePoints[0].X, basePoints[0].Y + rect.Height);
				}break;
				case 1:
				case 3:
				{
					for (int i = 0; i < gpPoints.Length; i++)
					{
						if (i == 0 || gpPoints[i].Y < basePoints[0].Y)
						{
							basePoints[0].X = gpPoints[i].X;
							basePoints[0].Y = gpPoints[i].Y;
							minPointIdx = i;
						}
						if (i == 0 || gpPoints[i].Y > basePoints[1].Y)
						{
							basePoints[1].X = gpPoints[i].X;
							basePoints[1].Y = gpPoints[i].Y;
							maxPointIdx = i;
						}
					}
					basePoints[2] = new PointF(basePoints[1].X + rect.Width, basePoints[1].Y);
					basePoints[3] = new PointF(basePoints[0].X + rect.Width, basePoints[0].Y);
				}break;
			}
					
			topPath = (GraphicsPath)gp.Clone();
			topPath.Transform(translateRectMatrix);
			// For cases 1 and 2 the translated copy becomes gp, the cap filled last and left
			// visible, and the original becomes the outline-only far cap.
			if (idx == 1 || idx == 2)
			{
				GraphicsPath tmp = gp;
				gp = topPath;
				topPath = tmp;
			}

			ArrayList points = new ArrayList();
			ArrayList types = new ArrayList();
			// Takes the points between the two extremes in index order, whichever of the two comes
			// first.
			if (maxPointIdx < minPointIdx)
			{
				for (int i = maxPointIdx; i <= minPointIdx; i++)
				{
					points.Add(gpPoints[i]);
					types.Add(gpTypes[i]);
				}
			}
			else
			{
				for (int i = minPointIdx; i <= maxPointIdx; i++)
				{
					points.Add(gpPoints[i]);
					types.Add(gpTypes[i]);
				}
			}
			// The half outline plus its translated and reversed copy make one closed band, the
			// visible cylinder body.
			GraphicsPath sidePath = new GraphicsPath((PointF[])points.ToArray(typeof(PointF)), (byte[])types.ToArray(typeof(byte)));
			GraphicsPath sidePath2 = (GraphicsPath)sidePath.Clone();
			sidePath2.Transform(translateRectMatrix);
			sidePath2.Reverse();
			sidePath.AddPath(sidePath2, true);
			sidePath.CloseFigure();
			
			if (pen != null)
				g.DrawPath(pen, topPath);

			// A FillStyleBrush builds its brush from the band's bounds for the body and is rebuilt
			// without bounds for the cap.
			FillStyleBrush tb = null;
			if (br != null && br is FillStyleBrush)
			{
				tb = (FillStyleBrush)br;
				br = tb.GetBrush(sidePath.GetBounds());
			}
			if (br != null)
				g.FillPath(br, sidePath);
			if (pen != null)
				g.DrawPath(pen, sidePath);

			if (br != null)
			{
				if (tb != null)
					br = tb.GetBrush();
				ShadeBrush frontTb = new ShadeBrush(br);
				frontTb.Enabled = false;
				Brush frontBr = this.GetShadedBrush(frontTb, ColorRole.Front);
				if (frontBr != null)
				{
					g.FillPath(frontBr, gp);
					// The shaded brush is disposed only if it is a new object, never the caller's
					// brush.
					if (!frontBr.Equals(br))
						frontBr.Dispose();
				}
				frontTb.Restore();
			}
			if (pen != null)
				g.DrawPath(pen, gp);
			
			// sidePath and gp are not disposed because they are returned inside the shapes.
			topPath.Dispose();
			normalTransformMatrix.Dispose();
			translateRectMatrix.Dispose();
			sidePath2.Dispose();

			return new PolygonShape[]{new PathShape(sidePath), new PathShape(gp)};
		}

		/// <summary>
		/// Same case choice as DrawCylinderBars, forwarding the stacking values to
		/// DrawBarPieStackInternal.
		/// </summary>
		internal PolygonShape[] DrawPies(Graphics g, Pen pen, Brush br, RectangleF rect, float coeff, float prevSum, float totalSum, bool alwaysDraw, bool fullStack)
		{
			if (rect.Width <= 1f || rect.Height <= 1f)
				return null;
			else if (chartContext.Model.InvertedAxes)
			{
				if (_offsetX >= 0f && _offsetY < 0f)
					return DrawBarPieStackInternal(g, pen, br, rect, 1, coeff, prevSum, totalSum, alwaysDraw, fullStack);
				else if (_offsetX < 0f && _offsetY < 0f)
					return DrawBarPieStackInternal(g, pen, br, rect, 3, coeff, prevSum, totalSum, alwaysDraw, fullStack);
				else if (_offsetX >= 0f && _offsetY >= 0f)
					return DrawBarPieStackInternal(g, pen, br, rect, 1, coeff, prevSum, totalSum, alwaysDraw, fullStack);
				else if (_offsetX < 0f && _offsetY >= 0f)
					return DrawBarPieStackInternal(g, pen, br, rect, 3, coeff, prevSum, totalSum, alwaysDraw, fullStack);
			}
			else
			{
				if (_offsetX >= 0f && _offsetY < 0f)
					return DrawBarPieStackInternal(g, pen, br, rect, 0, coeff, prevSum, totalSum, alwaysDraw, fullStack);
				else if (_offsetX < 0f && _offsetY < 0f)
					return DrawBarPieStackInternal(g, pen, br, rect, 0, coeff, prevSum, totalSum, alwaysDraw, fullStack);
				else if (_offsetX >= 0f && _offsetY >= 0f)
					return DrawBarPieStackInternal(g, pen, br, rect, 2, coeff, prevSum, totalSum, alwaysDraw, fullStack);
				else if (_offsetX < 0f && _offsetY >= 0f)
					return DrawBarPieStackInternal(g, pen, br, rect, 2, coeff, prevSum, totalSum, alwaysDraw, fullStack);
			}
			return null;
		}

		/// <summary>
		/// Returns the open run of base-outline points between the two silhouette points, as seen
		/// from origin (the apex); also fills sideBaseRect with those points and their copies
		/// shifted one bar length.
		/// </summary>
		private GraphicsPath GetSidePath(RectangleF origRect, GraphicsPath pieGP, PointF origin, ref PointF[] sideBaseRect, int rectIdx, bool alwaysDraw)
		{
			PointF[] gpPoints = pieGP.PathPoints;
			byte[] gpTypes = pieGP.PathTypes;
			
			int minPointIdx = 0;
			int maxPointIdx = 0;
			double minAngle = 0;
			double maxAngle = 0;
			switch (rectIdx)
			{
				default:
				case 0:
				case 2:
				{
					for (int i = 0; i < gpPoints.Length; i++)
					{
						// For vertical cases the silhouette points are the minimum and maximum
						// angles from the apex; unless the flag is set, the apex is lifted by the
						// bar height first.
						double pointAngle = Math.Atan2(origin.Y - gpPoints[i].Y - (alwaysDraw ? 0f : origRect.Height), origin.X - gpPoints[i].X);
						if (i == 0 || pointAngle < minAngle)
						{
							sideBaseRect[0].X = gpPoints[i].X;
							sideBaseRect[0].Y = gpPoints[i].Y;
							minPointIdx = i;
							minAngle = pointAngle;
						}
						if (i == 0 || pointAngle > maxAngle)
						{
							sideBaseRect[1].X = gpPoints[i].X;
							sideBaseRect[1].Y = gpPoints[i].Y;
							maxPointIdx = i;
							maxAngle = pointAngle;
						}
					}
					sideBaseRect[2] = new PointF(sideBaseRect[1].X, sideBaseRect[1].Y + origRect.Height);
					sideBaseRect[3] = new PointF(sideBaseRect[0].X, sideBaseRect[0].Y + origRect.Height);
					break;
				}
				case 1:
				case 3:
				{
					// Horizontal cases use the topmost and bottommost outline points, as the
					// cylinder code does.
					for (int i = 0; i < gpPoints.Length; i++)
					{
						if (i == 0 || gpPoints[i].Y < sideBaseRect[0].Y)
						{
							sideBaseRect[0].X = gpPoints[i].X;
							sideBaseRect[0].Y = gpPoints[i].Y;
							minPointIdx = i;
						}
						if (i == 0 || gpPoints[i].Y > sideBaseRect[1].Y)
						{
							sideBaseRect[1].X = gpPoints[i].X;
							sideBaseRect[1].Y = gpPoints[i].Y;
							maxPointIdx = i;
						}
					}
					sideBaseRect[2] = new PointF(sideBaseRect[1].X + origRect.Width, sideBaseRect[1].Y);
					sideBaseRect[3] = new PointF(sideBaseRect[0].X + origRect.Width, sideBaseRect[0].Y);
					break;
				}
			}

			ArrayList points = new ArrayList();
			ArrayList types = new ArrayList();
			// Points are copied in index order between the two extremes, whichever comes first.
			if (maxPointIdx < minPointIdx)
			{
				for (int i = maxPointIdx; i <= minPointIdx; i++)
				{
					points.Add(gpPoints[i]);
					types.Add(gpTypes[i]);
				}
			}
			else
			{
				for (int i = minPointIdx; i <= maxPointIdx; i++)
				{
					points.Add(gpPoints[i]);
					types.Add(gpTypes[i]);
				}
			}
			return new GraphicsPath((PointF[])points.ToArray(typeof(PointF)), (byte[])types.ToArray(typeof(byte)));
		}

		/// <summary>
		/// Widens or heightens a rectangle to at least 1 px; a smaller rectangle could give a
		/// degenerate affine matrix.
		/// </summary>
		private RectangleF FixRect(RectangleF rect)
		{
			if (rect.Width < 1f)
				rect.Width = 1f;
			if (rect.Height < 1f)
				rect.Height = 1f;
			return rect;
		}

		/// <summary>
		/// Draws one segment of a cone, or with alwaysDraw a pyramid; the apex sits at prevSum and
		/// the full base at totalSum. When the two differ the segment is a frustum whose end sizes
		/// scale linearly with position; returns the painted paths.
		/// </summary>
		private PolygonShape[] DrawBarPieStackInternal(Graphics g, Pen pen, Brush br, RectangleF rect, int idx, float coeff, float prevSum, float totalSum, bool alwaysDraw, bool stacked100)
		{
			float offsetWidthNorm = _offsetDepthX * coeff;
			float offestHeightNorm = _offsetDepthY * coeff;
			RectangleF normalRect = RectangleF.Empty;
			RectangleF prevRect = RectangleF.Empty;
			Matrix normalTransformMatrix = null;
			Matrix translateRectMatrix = new Matrix();
			Matrix prevTransformMatrix = null;

			float pieStart = -90f;			

			// Equal sums mean a whole cone with its apex at the far end of the bar; otherwise the
			// segment is a slice between prevSum and totalSum.
			bool stack100 = !(prevSum == totalSum);
			
			// Size ratio at the segment's base end; e.g. prevSum 100, totalSum 300, rect.Bottom
			// 200 gives 0.5, so the ellipse shrinks by a quarter of its width on each side. A zero
			// ratio is reset to 1.
			float concreteSum = stack100 ? (rect.Bottom - prevSum) / (totalSum - prevSum) : 1;
			if (concreteSum == 0)
				concreteSum = 1;
			float concretePrevSum = 1;
			if (stack100)
				concretePrevSum = (rect.Top - prevSum) / (totalSum - prevSum);
			
			// draw depth
			switch (idx)
			{
				case 0:
				{
					normalRect = FixRect(new RectangleF(rect.X, rect.Y + offestHeightNorm + rect.Height, rect.Width, Math.Abs(offestHeightNorm)));
					normalTransformMatrix = new Matrix(normalRect, new PointF[]{new PointF(normalRect.X + offsetWidthNorm, normalRect.Y), new PointF(normalRect.Right + offsetWidthNorm, normalRect.Y), new PointF(normalRect.Left, normalRect.Bottom)});
					
						// The shrink comes after the matrix is built from the full box, so the
						// smaller ellipse keeps the same centre and skew.
						normalRect.Inflate(-0.5f * (1 - concreteSum) * normalRect.Width, -0.5f * (1 - concreteSum) * normalRect.Height);
						translateRectMatrix.Translate(0f, rect.Height);
				
					if (stack100)
					{
						prevRect = FixRect(new RectangleF(rect.X, rect.Y + offestHeightNorm, rect.Width, Math.Abs(offestHeightNorm)));
						prevTransformMatrix = new Matrix(prevRect, new PointF[]{new PointF(prevRect.X + offsetWidthNorm, prevRect.Y), new PointF(prevRect.Right + offsetWidthNorm, prevRect.Y), new PointF(prevRect.Left, prevRect.Bottom)});

						prevRect.Inflate(-0.5f * (1 - concretePrevSum) * prevRect.Width, -0.5f * (1 - concretePrevSum) * prevRect.Height);
					}
					break;
				}
				case 1:
				{
						// Horizontal cases measure the ratio from rect.Left and the previous end
						// from rect.Right instead of Bottom and Top.
						concreteSum = stack100 ? (rect.Left - prevSum) / (totalSum - prevSum) : 1;
						normalRect = FixRect(new RectangleF(rect.X, rect.Y, Math.Abs(offsetWidthNorm), rect.Height));
						normalTransformMatrix = new Matrix(normalRect, new PointF[]{new PointF(normalRect.X, normalRect.Y), new PointF(normalRect.Right, normalRect.Y + offestHeightNorm), new PointF(normalRect.Left, normalRect.Bottom)});

						normalRect.Inflate(-0.5f * (1 - concreteSum) * normalRect.Width, -0.5f * (1 - concreteSum) * normalRect.Height);
						translateRectMatrix.Translate(rect.Width, 0f);
						pieStart = 0f;
					if (stack100)
					{
						concretePrevSum = stack100 ? (rect.Right - prevSum) / (totalSum - prevSum) : 1;
						prevRect = FixRect(new RectangleF(rect.X + rect.Width, rect.Y, Math.Abs(offsetWidthNorm), rect.Height));
						prevTransformMatrix = new Matrix(prevRect, new PointF[]{new PointF(prevRect.X, prevRect.Y), new PointF(prevRect.Right, prevRect.Y + offestHeightNorm), new PointF(prevRect.Left, prevRect.Bottom)});

						prevRect.Inflate(-0.5f * (1 - concretePrevSum) * prevRect.Width, -0.5f * (1 - concretePrevSum) * prevRect.Height);
					}
					break;
				}
				case 2:
				{
						normalRect = FixRect(new RectangleF(rect.X, rect.Y + rect.Height, rect.Width, Math.Abs(offestHeightNorm)));
						normalTransformMatrix = new Matrix(normalRect, new PointF[]{new PointF(normalRect.X, normalRect.Y), new PointF(normalRect.Right, normalRect.Y), new PointF(normalRect.Left + offsetWidthNorm, normalRect.Bottom)});

						normalRect.Inflate(-0.5f * (1 - concreteSum) * normalRect.Width, -0.5f * (1 - concreteSum) * normalRect.Height);
						translateRectMatrix.Translate(0f, rect.Height);

					if (stack100)
					{
						prevRect = FixRect(new RectangleF(rect.X, rect.Y, rect.Width, Math.Abs(offestHeightNorm)));
						prevTransformMatrix = new Matrix(prevRect, new PointF[]{new PointF(prevRect.X, prevRect.Y), new PointF(prevRect.Right, prevRect.Y), new PointF(prevRect.Left + offsetWidthNorm, prevRect.Bottom)});
						prevRect.Inflate(-0.5f * (1 - concretePrevSum) * prevRect.Width, -0.5f * (1 - concretePrevSum) * prevRect.Height);
					}
					// When stacked100 is set with equal sums the arc start turns half a circle,
					// matching the cone drawn reversed further down.
					pieStart = stacked100 && !stack100 ? 270 : 90;
					break;
				}
				case 3:
				{
						concreteSum = stack100 ? (rect.Left - prevSum) / (totalSum - prevSum) : 1;
						normalRect = FixRect(new RectangleF(rect.X + offsetWidthNorm, rect.Y, Math.Abs(offsetWidthNorm), rect.Height));
						normalTransformMatrix = new Matrix(normalRect, new PointF[]{new PointF(normalRect.X, normalRect.Y + offestHeightNorm), new PointF(normalRect.Right, normalRect.Y), new PointF(normalRect.Left, normalRect.Bottom + offestHeightNorm)});
						normalRect.Inflate(-0.5f * (1 - concreteSum) * normalRect.Width, -0.5f * (1 - concreteSum) * normalRect.Height);
						translateRectMatrix.Translate(rect.Width, 0);
						pieStart = stacked100 && !stack100 ? 0 : 180;

					if (stack100)
					{
						concretePrevSum = stack100 ? (rect.Right - prevSum) / (totalSum - prevSum) : 1;
						prevRect = FixRect(new RectangleF(rect.X + rect.Width + offsetWidthNorm, rect.Y, Math.Abs(offsetWidthNorm), rect.Height));
						prevTransformMatrix = new Matrix(prevRect, new PointF[]{new PointF(prevRect.X, prevRect.Y + offestHeightNorm), new PointF(prevRect.Right, prevRect.Y), new PointF(prevRect.Left, prevRect.Bottom + offestHeightNorm)});
						prevRect.Inflate(-0.5f * (1 - concretePrevSum) * prevRect.Width, -0.5f * (1 - concretePrevSum) * prevRect.Height);
					}
					break;
				}
				default:
					return null;
			}
			GraphicsPath ndGP = null;
			GraphicsPath gp = new GraphicsPath(FillMode.Winding);
			GraphicsPath topPath = null;
			PointF[] sideBaseRect = new PointF[4];
			// Apex starts at the centre of the projected base ellipse and is then moved along the
			// bar.
			PointF[] sidePoints = new PointF[]{new PointF(normalRect.X + normalRect.Width * 0.5f, normalRect.Y + normalRect.Height * 0.5f)};
			normalTransformMatrix.TransformPoints(sidePoints);
			// For a slice the apex is at the prevSum coordinate plus half the depth; for a whole
			// cone it moves one bar length from the base.
			if (stack100)
			{
				if (idx == 0 || idx == 2)
					sidePoints[0].Y = prevSum + offestHeightNorm * 0.5f;
				else
					sidePoints[0].X = prevSum + offsetWidthNorm * 0.5f;
			}
			else
			{
				if (idx == 0 || idx == 2)
					sidePoints[0].Y -= rect.Height;
				else
					sidePoints[0].X += rect.Width;
			}			

			GraphicsPath sidePath = null;
			// When the ratio is exactly 1 or 0, the previous-end ellipse replaces the current one
			// and prevRect is emptied, so the frustum branches, which need a prevRect over 1 px,
			// are skipped.
			if (stack100 && stacked100)
			{
				if (concreteSum == 1 || concreteSum == 0)
				{
					normalRect = prevRect;
					normalTransformMatrix = prevTransformMatrix;
					prevRect = RectangleF.Empty;
				}
			}

			// Pyramid mode: the base is the projected rectangle and the sloped faces are triangles
			// to the apex, or quadrilaterals to a smaller rectangle for slices.
			if (alwaysDraw)
			{

				int iPoint = 0;
				// Offset signs pick a row of the corner table; inverted axes use the second four
				// rows. If either offset is zero, the first row of the set is used.
				if (offsetWidthNorm > 0 && offestHeightNorm < 0)
					iPoint = 0;
				else if (offsetWidthNorm > 0 && offestHeightNorm > 0)
					iPoint = 1;
				else if (offsetWidthNorm < 0 && offestHeightNorm > 0)
					iPoint = 2;
				else if (offsetWidthNorm < 0 && offestHeightNorm < 0)
					iPoint = 3;
				if (chartContext.Model.InvertedAxes)
					iPoint += 4;
				// Each row gives two pairs of corner indices into the transformed rectangle's four
				// path points: the first pair forms the side face, the second the top face.
				int[][] points = new int[][] {
					new int[]{3, 2, 2, 1},
					new int[]{0, 1, 1, 2},
					new int[]{1, 0, 0, 3},
					new int[]{2, 3, 3, 0},
					new int[]{0, 3, 1, 0},
					new int[]{3, 0, 2, 3},
					new int[]{2, 3, 1, 2},
					new int[]{1, 0, 2, 1}
				};
				gp.AddRectangle(normalRect);
				gp.Transform(normalTransformMatrix);
				// With stacked100 and equal sums, the base moves one bar length back and the apex
				// moves forward, so the pyramid points the other way.
				if (stacked100 && !stack100)
				{
					using (Matrix stackMx = new Matrix())
					{
						if (idx % 2 == 0)
						{
							stackMx.Translate(0, -rect.Height);
							sidePoints[0].Y += rect.Height;
						}
						else
						{
							stackMx.Translate(rect.Width, 0);
							sidePoints[0].X -= rect.Width;
						}
						gp.Transform(stackMx);
					}
				}

				PointF[] gpPoints = gp.PathPoints;

				sidePath = new GraphicsPath();
				int idx1 = points[iPoint][0];
				int idx2 = points[iPoint][1];
				int idx3 = points[iPoint][2];
				int idx4 = points[iPoint][3];
				topPath = new GraphicsPath();
				if (stack100 && prevRect.Width > 1 && prevRect.Height > 1)
				{
					ndGP = new GraphicsPath();
					ndGP.AddRectangle(prevRect);
					ndGP.Transform(prevTransformMatrix);
					PointF[] ndGPPoints = ndGP.PathPoints;
					// For stacked100 slices the previous rectangle becomes the painted base, and
					// the current one becomes the far end of the faces.
					if (stacked100)
					{
						PointF[] tmpVar = ndGPPoints;
						ndGPPoints = gpPoints;
						gpPoints = tmpVar;
						gp.Dispose();
						gp = ndGP;
					}
					else
						ndGP.Dispose();

					sidePath.AddPolygon(new PointF[]{gpPoints[idx1], gpPoints[idx2], ndGPPoints[idx2], ndGPPoints[idx1]});
					topPath.AddPolygon(new PointF[]{gpPoints[idx3], gpPoints[idx4], ndGPPoints[idx4], ndGPPoints[idx3]});
				}
				else
				{

					// Whole pyramid: each face is a triangle from a base edge to the apex.
					sidePath.AddPolygon(new PointF[]{gpPoints[idx1], sidePoints[0], gpPoints[idx2]});
					topPath.AddPolygon(new PointF[]{gpPoints[idx3], sidePoints[0], gpPoints[idx4]});
				}

				// Paint order is base, side face (brush sized to its bounds), then top face with
				// the Top role shade.
				FillStyleBrush tb = null;
				if (br != null && br is FillStyleBrush)
				{
					tb = (FillStyleBrush)br;
					br = tb.GetBrush();
				}
				if (br != null)
					g.FillPath(br, gp);
				if (pen != null)
					g.DrawPath(pen, gp);
				if (br != null)
				{
					if (tb != null)
						br = tb.GetBrush(sidePath.GetBounds());
					g.FillPath(br, sidePath);
				}
				if (pen != null)
					g.DrawPath(pen, sidePath);
				if (br != null)
				{
					if (tb != null)
						br = tb.GetBrush();
					ShadeBrush frontTb = new ShadeBrush(br);
					frontTb.Enabled = false;
					Brush frontBr = this.GetShadedBrush(frontTb, ColorRole.Top);
					if (frontBr != null)
					{
						g.FillPath(frontBr, topPath);
						if (!frontBr.Equals(br))
							frontBr.Dispose();
					}
					frontTb.Restore();
				}
				if (pen != null)
					g.DrawPath(pen, topPath);

				// Returns base, side and top paths in that order.
				return new PolygonShape[]{new PathShape(gp), new PathShape(sidePath), new PathShape(topPath)};
			}
			else
			{
				// Cone mode: flattened base ellipse, then the silhouette run seen from the apex.
				gp.AddArc(normalRect, pieStart, 360f);
				gp.Transform(normalTransformMatrix);
				gp.Flatten();
				sidePath = GetSidePath(rect, gp, sidePoints[0], ref sideBaseRect, idx, stacked100);
			}

			

			// Frustum: the previous-end silhouette is reversed and appended so the side becomes a
			// closed band between the two ellipses.
			if (stack100 && prevRect.Width > 1 && prevRect.Height > 1)
			{
				ndGP = new GraphicsPath(FillMode.Winding);
				ndGP.AddArc(prevRect, pieStart, 360f);
				ndGP.Transform(prevTransformMatrix);
				ndGP.Flatten();
				GraphicsPath ndSidePath = GetSidePath(rect, ndGP, sidePoints[0], ref sideBaseRect, idx, stacked100);
				ndSidePath.Reverse();
				sidePath.AddPath(ndSidePath, true);
				sidePath.CloseFigure();
				if (stacked100)
				{
					gp.Dispose();
					gp = ndGP;
				}
				else
					ndGP.Dispose();
			}
			else if (!gp.IsVisible(sidePoints[0]))
			{
				// When the apex lies outside the base ellipse, lines to and from it close the side
				// into a cone shape; an apex inside the ellipse leaves only the arc.
				sidePath.AddLine(sidePath.GetLastPoint(), sidePoints[0]);
				sidePath.AddLine(sidePoints[0], sidePath.PathPoints[0]);
			}
				

			if (stacked100)
			{
				if (!stack100)
				{
					float sideTranslateX = 0f;
					float sideTranslateY = 0f;
					Matrix topPathMatrix = new Matrix();
					if (idx % 2 == 0)
					{
						sideTranslateY = rect.Height;
						// With stacked100 and equal sums, the side turns 180 degrees about a point
						// half a bar length from the apex and the base moves along, so the cone
						// points the other way.
						topPathMatrix.RotateAt(180f, new PointF(sidePoints[0].X, sidePoints[0].Y + rect.Height * 0.5f), MatrixOrder.Append);
					}
					else
					{
						sideTranslateX = rect.Width;
						topPathMatrix.RotateAt(180f, new PointF(sidePoints[0].X - rect.Width * 0.5f, sidePoints[0].Y), MatrixOrder.Append);
					}
					sidePath.Transform(topPathMatrix);
					topPathMatrix.Reset();
					topPathMatrix.Translate(sideTranslateX, -sideTranslateY);
					gp.Transform(topPathMatrix);
					
					// gp is filled before sidePath, so swapping them decides which one is painted
					// on top.
					if (idx != 2 && idx != 3)
					{
						GraphicsPath tmp = gp;
						gp = sidePath;
						sidePath = tmp;
					}

				}

			}
			else if (idx == 2)
			{
				// Viewed from below (case 2), the side is painted first so the base ellipse covers
				// it.
				GraphicsPath tmp = gp;
				gp = sidePath;
				sidePath = tmp;
			}
					
			{
				// A FillStyleBrush gives the side a brush fitted to the side's bounds and gp its
				// brush built without bounds.
				FillStyleBrush tbb = null;
				if (br != null && br is FillStyleBrush)
				{
					tbb = (FillStyleBrush)br;
					br = tbb.GetBrush(sidePath.GetBounds());
				}
				if (br != null)
					g.FillPath(tbb != null ? tbb.GetBrush() : br, gp);
				if (pen != null)
					g.DrawPath(pen, gp);

				if (br != null)
					g.FillPath(br, sidePath);
				if (pen != null)
					g.DrawPath(pen, sidePath);

				return new PolygonShape[]{new PathShape(gp), new PathShape(sidePath)};
			}
		}

		/// <summary>
		/// Scales R, G and B by coeff, clamps each to 0..255 and keeps alpha; e.g. (200,100,50) at
		/// 0.7 gives (140,70,35), and at 1.3 gives (255,130,65).
		/// </summary>
		Color ModifyBright(Color clr, float coeff)
		{
			return Color.FromArgb(clr.A,
				MinMax((int)(clr.R * coeff), 0, 255),
				MinMax((int)(clr.G * coeff), 0, 255),
				MinMax((int)(clr.B * coeff), 0, 255));
		}

		/// <summary>
		/// Clamp to [min, max]; min is tested first.
		/// </summary>
		int MinMax(int value, int min, int max)
		{
			if (value < min)
				return min;
			else if (value > max)
				return max;
			return value;
		}

		/// <summary>
		/// With shading on, Top faces change by 30% and Front faces by 10%: darker under ColorDark,
		/// lighter under any other shading value. Other roles keep the base colour.
		/// </summary>
		internal Color ShadeColor(Color baseColor, ColorRole drawPart)
		{
			if (this._shading == ShadingEnum.None)
				return baseColor;
			switch (drawPart)
			{
				case ColorRole.Top:
					if (this._shading == ShadingEnum.ColorDark)
						return ModifyBright(baseColor, (1 - _valueShading));
					return ModifyBright(baseColor, (1 + _valueShading));
				case ColorRole.Front:
					if (this._shading == ShadingEnum.ColorDark)
						return ModifyBright(baseColor, (1 - _areaShading));
					return ModifyBright(baseColor, (1 + _areaShading));
			}
			return baseColor;
		}

		/// <summary>
		/// Brush version of ShadeColor, with the same factors. It returns the wrapped brush when
		/// shading is None and null for other roles, so callers check for null, and dispose only a
		/// brush that differs from their own.
		/// </summary>
		internal Brush GetShadedBrush(ShadeBrush brush, ColorRole drawPart)
		{
			if (this._shading == ShadingEnum.None)
				return brush.Brush;
			switch (drawPart)
			{
				case ColorRole.Top:
					if (this._shading == ShadingEnum.ColorDark)
						return brush.Apply(1 - _valueShading);
					return brush.Apply(1 + _valueShading);
				case ColorRole.Front:
					if (this._shading == ShadingEnum.ColorDark)
						return brush.Apply(1 - _areaShading);
					return brush.Apply(1 + _areaShading);
			}
			return null;
		}

		/// <summary>
		/// Sets every view value at once without NotifyChanges; depth and rotation are clamped
		/// here, while elevation is clamped later by ClampElevation in RecalculateProjection.
		/// </summary>
		internal void Configure(int depth, int elevation, int inclination, ShadingEnum shading)
		{
			_depth = MinMax(depth, 0, 100);
			_elevation = elevation;
			_inclination = MinMax(inclination, -45, 45);
			_shading = shading;
		}
	}
}
