/*
 * Builds a GraphicsPath for one chart symbol, centred on a point. In every shape, radius is the
 * symbol's full width, not its half-width. Open variants (Square, Circle, OpenDiamond, OpenTri,
 * OpenInvertedTri) add a smaller inner figure to the same path, so under the path's default
 * alternate fill mode only a ring is filled. A shape that no case handles yields a null path.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Util.VisualEffects;
using C1.Win.C1Chart;

#region SymbolPainter
internal class SymbolPainter : PathFill
{
	public SymbolPainter(Color color, PointF point, SymbolShapeEnum shape, float radius) : base(color, SymbolPainter.CreatePath(point, shape, radius))
	{
	}

	private static GraphicsPath CreatePath(PointF pointF, SymbolShapeEnum symbolShapeEnum, float radius)
	{
		switch (symbolShapeEnum)
		{
			case SymbolShapeEnum.Box:
			case SymbolShapeEnum.Square:
			{
				GraphicsPath gp = new GraphicsPath();
				// For radius 10 at (50,50), the outer square spans 45 to 55 on both axes. Square
				// then insets by f2 = 2, giving an inner 6x6 square at (47,47).
				float f = radius * 0.5f;
				gp.AddRectangle(new RectangleF(pointF.X - f, pointF.Y - f, radius, radius));
				float f2 = 0.2f * radius;
				if (symbolShapeEnum == SymbolShapeEnum.Square)
				{
					gp.AddRectangle(new RectangleF(pointF.X - f + f2, pointF.Y - f + f2, radius - f2 * 2.0f, radius - f2 * 2.0f));
				}
				return gp;
			}
			case SymbolShapeEnum.Dot:
			case SymbolShapeEnum.Circle:
			{
				GraphicsPath gp = new GraphicsPath();
				float f = radius * 0.5f;
				// The ellipses follow the same rule as the squares: a radius x radius outer circle
				// and, for Circle, an inner circle inset by 0.2 * radius.
				gp.AddEllipse(new RectangleF(pointF.X - f, pointF.Y - f, radius, radius));
				float f2 = 0.2f * radius;
				if (symbolShapeEnum == SymbolShapeEnum.Circle)
				{
					gp.AddEllipse(new RectangleF(pointF.X - f + f2, pointF.Y - f + f2, radius - f2 * 2.0f, radius - f2 * 2.0f));
				}
				return gp;
			}
			case SymbolShapeEnum.Cross:
			{
				float f = radius * 0.5f;
				float f2 = 0.2f * radius;
				// f3 is half the arm thickness. For radius 10, f = 5 and f3 = 1, so each arm is 2
				// wide and reaches 5 from the centre. The polygon traces the twelve corners
				// clockwise from the top arm, then repeats the first point.
				float f3 = 0.5f * f2;
				PointF[] pointFArray = new PointF[] 
					{
						new PointF(pointF.X-f3,pointF.Y-f),
						new PointF(pointF.X+f3,pointF.Y-f),
						new PointF(pointF.X+f3,pointF.Y-f3),
						new PointF(pointF.X+f,pointF.Y-f3),
						new PointF(pointF.X+f,pointF.Y+f3),
						new PointF(pointF.X+f3,pointF.Y+f3),
						new PointF(pointF.X+f3,pointF.Y+f),
						new PointF(pointF.X-f3,pointF.Y+f),
						new PointF(pointF.X-f3,pointF.Y+f3),
						new PointF(pointF.X-f,pointF.Y+f3),
						new PointF(pointF.X-f,pointF.Y-f3),
						new PointF(pointF.X-f3,pointF.Y-f3),
						new PointF(pointF.X-f3,pointF.Y-f)
					};
				GraphicsPath gp = new GraphicsPath();
				gp.AddPolygon(pointFArray);
				return gp;
			}
			case SymbolShapeEnum.DiagCross:
			{
				GraphicsPath gp = new GraphicsPath();
				// Scaling by sqrt(2)/2 puts the corner tips at (±f, ±f), which lie radius/2 from
				// the centre. For radius 10, f is about 3.54 and the arm inset f2 is about 1.41.
				float f = radius * 0.5f * SQRT2_DIV2;
				float f2 = 0.4f * f;
				PointF[] pointFArray = new PointF[] 
					{
						new PointF(pointF.X-f+f2,pointF.Y-f),
						new PointF(pointF.X,pointF.Y-f2),
						new PointF(pointF.X+f-f2,pointF.Y-f),
						new PointF(pointF.X+f,pointF.Y-f+f2),
						new PointF(pointF.X+f2,pointF.Y),

						new PointF(pointF.X+f,pointF.Y+f-f2),
						new PointF(pointF.X+f-f2,pointF.Y+f),
						new PointF(pointF.X,pointF.Y+f2),

						new PointF(pointF.X-f+f2,pointF.Y+f),
						new PointF(pointF.X-f,pointF.Y+f-f2),
						new PointF(pointF.X-f2,pointF.Y),

						new PointF(pointF.X-f,pointF.Y-f+f2),
						new PointF(pointF.X-f+f2,pointF.Y-f)
					};
				gp.AddPolygon(pointFArray);
				return gp;
			}
			case SymbolShapeEnum.Star:
			{
				GraphicsPath gp = new GraphicsPath();
				float f = radius * 0.5f;
				float f2 = 0.2f * radius;
				float f3 = 0.5f * f2;
				// The star overlays the Cross arms (half-thickness f3) with diagonal corner arms
				// of inset f4 = f2 * sqrt(2)/2. For radius 10 that gives f = 5, f3 = 1 and f4
				// about 1.41. The inner notch points are pulled in by f - f3 - f4.
				float f4 = f2 * SQRT2_DIV2;
				PointF[] pointFArray = new PointF[] 
					{
						new PointF(pointF.X - f + f4, pointF.Y - f),
						new PointF(pointF.X - f3, pointF.Y - f + f3 + f4),
						new PointF(pointF.X - f3, pointF.Y - f),
						new PointF(pointF.X + f3, pointF.Y - f),
						new PointF(pointF.X + f3, pointF.Y - f + f3 + f4),
						new PointF(pointF.X + f - f4, pointF.Y - f),
						new PointF(pointF.X + f, pointF.Y - f + f4),
						new PointF(pointF.X + (f - f3 - f4), pointF.Y - f3),
						new PointF(pointF.X + f, pointF.Y - f3),
						new PointF(pointF.X + f, pointF.Y + f3),
						new PointF(pointF.X + (f - f3 - f4), pointF.Y + f3),
						new PointF(pointF.X + f, pointF.Y + f - f4),
						new PointF(pointF.X + f - f4, pointF.Y + f),
						new PointF(pointF.X + f3, pointF.Y + f - f3 - f4),
						new PointF(pointF.X + f3, pointF.Y + f),
						new PointF(pointF.X - f3, pointF.Y + f),
						new PointF(pointF.X - f3, pointF.Y + f - f3 - f4),
						new PointF(pointF.X - f + f4, pointF.Y + f),
						new PointF(pointF.X - f, pointF.Y + f - f4),
						new PointF(pointF.X - (f - f3 - f4), pointF.Y + f3),
						new PointF(pointF.X - f, pointF.Y + f3),
						new PointF(pointF.X - f, pointF.Y - f3),
						new PointF(pointF.X - (f - f3 - f4), pointF.Y - f3),
						new PointF(pointF.X - f, pointF.Y - f + f4),
						new PointF(pointF.X - f + f4, pointF.Y - f)
					};
				gp.AddPolygon(pointFArray);
				return gp;
			}
			case SymbolShapeEnum.Diamond:
			case SymbolShapeEnum.OpenDiamond:
			{
				GraphicsPath gp = new GraphicsPath();
				float f = radius * 0.5f;
				// The vertices sit f from the centre on each axis, so the diagonals equal radius.
				// OpenDiamond repeats the shape with each tip moved in by 0.2 * radius; for radius
				// 10, the inner tips are 3 from the centre.
				PointF[] pointFArray = new PointF[] 
					{
						new PointF(pointF.X - f, pointF.Y),
						new PointF(pointF.X, pointF.Y - f),
						new PointF(pointF.X + f, pointF.Y),
						new PointF(pointF.X, pointF.Y + f),
						new PointF(pointF.X - f, pointF.Y)
					};
				gp.AddPolygon(pointFArray);
				if (symbolShapeEnum == SymbolShapeEnum.OpenDiamond)
				{
					float f2 = 0.2f * radius;
					pointFArray = new PointF[] 
						{
							new PointF(pointF.X - f + f2, pointF.Y),
							new PointF(pointF.X, pointF.Y - f + f2),
							new PointF(pointF.X + f - f2, pointF.Y),
							new PointF(pointF.X, pointF.Y + f - f2),
							new PointF(pointF.X - f + f2, pointF.Y)
						};
					gp.AddPolygon(pointFArray);
				}
				return gp;
			}
			case SymbolShapeEnum.Tri:
			case SymbolShapeEnum.OpenTri:
			{
				GraphicsPath gp = new GraphicsPath();
				float f = radius * 0.5f;
				float f2 = f * 0.5f;
				// With apex at y - f and base corners at (±f*sqrt(3)/2, y + f/2), every vertex is
				// f from the centre, giving an equilateral triangle inscribed in a circle of
				// radius f. The y axis grows downward, so the apex points up on screen.
				float f3 = f * SQRT3_DIV2;
				PointF[] pointFArray = new PointF[] 
					{
						new PointF(pointF.X , pointF.Y - f),
						new PointF(pointF.X + f3, pointF.Y + f2),
						new PointF(pointF.X - f3, pointF.Y + f2),
						new PointF(pointF.X , pointF.Y - f)
					};
				gp.AddPolygon(pointFArray);
				if (symbolShapeEnum == SymbolShapeEnum.OpenTri)
				{
					// Scaling all three offsets by 0.6 gives a concentric inner triangle at 60%
					// size.
					f *= 0.6f;
					f2 *= 0.6f;
					f3 *= 0.6f;
					pointFArray = new PointF[] 
						{
							new PointF(pointF.X , pointF.Y - f),
							new PointF(pointF.X + f3, pointF.Y + f2),
							new PointF(pointF.X - f3, pointF.Y + f2),
							new PointF(pointF.X , pointF.Y - f)
						};
					gp.AddPolygon(pointFArray);
				}
				return gp;
			}
			case SymbolShapeEnum.InvertedTri:
			case SymbolShapeEnum.OpenInvertedTri:
			{
				GraphicsPath gp = new GraphicsPath();
				float f = radius * 0.5f;
				float f2 = f * 0.5f;
				// This mirrors the Tri case vertically, so the apex sits below the centre at y +
				// f.
				float f3 = f * SQRT3_DIV2;
				PointF[] pointFArray = new PointF[] 
					{
						new PointF(pointF.X , pointF.Y + f),
						new PointF(pointF.X + f3, pointF.Y - f2),
						new PointF(pointF.X - f3, pointF.Y - f2),
						new PointF(pointF.X , pointF.Y + f)
					};
				gp.AddPolygon(pointFArray);
				if (symbolShapeEnum == SymbolShapeEnum.OpenInvertedTri)
				{
					f *= 0.6f;
					f2 *= 0.6f;
					f3 *= 0.6f;
					pointFArray = new PointF[] 
						{
							new PointF(pointF.X , pointF.Y + f),
							new PointF(pointF.X + f3, pointF.Y - f2),
							new PointF(pointF.X - f3, pointF.Y - f2),
							new PointF(pointF.X , pointF.Y + f)
						};
					gp.AddPolygon(pointFArray);
				}
				return gp;
			}
			case SymbolShapeEnum.HorizontalLine:
			{
				float f = radius * 0.5f;
				float f2 = 0.2f * radius;
				// The bar is radius long and 0.2 * radius thick. For radius 10 it is a 10x2
				// rectangle centred on the point.
				float f3 = 0.5f * f2;
				PointF[] pointFArray = new PointF[] 
					{
						new PointF(pointF.X - f , pointF.Y - f3),
						new PointF(pointF.X + f , pointF.Y - f3),
						new PointF(pointF.X + f , pointF.Y+f3),
						new PointF(pointF.X - f,pointF.Y+f3),
						new PointF(pointF.X - f , pointF.Y - f3)
					};
				GraphicsPath gp = new GraphicsPath();
				gp.AddPolygon(pointFArray);
				return gp;
			}
			case SymbolShapeEnum.VerticalLine:
			{
				float f = radius * 0.5f;
				float f2 = 0.2f * radius;
				// This is the HorizontalLine bar turned upright: 0.2 * radius wide and radius
				// tall.
				float f3 = 0.5f * f2;
				PointF[] pointFArray = new PointF[] 
					{
						new PointF(pointF.X-f3 , pointF.Y - f),
						new PointF(pointF.X + f3 , pointF.Y - f),
						new PointF(pointF.X + f3 , pointF.Y+f),
						new PointF(pointF.X - f3,pointF.Y+f),
						new PointF(pointF.X - f3 , pointF.Y - f)
					};
				GraphicsPath gp = new GraphicsPath();
				gp.AddPolygon(pointFArray);
				return gp;
			}
		}
		return null;
	}

	/// <summary>
	/// Static initializers run before CreatePath can first use these constants.
	/// </summary>
	private static float SQRT3_DIV2 = (float)(Math.Sqrt(3) * 0.5);
	private static float SQRT2_DIV2 = (float)(Math.Sqrt(2) * 0.5);
}
#endregion
