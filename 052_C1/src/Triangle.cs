/*
 * Holds one triangle of a 3D chart, with its screen points, its world vertices with depths, and a
 * plane plus apex used to break sorting ties; it also fills, outlines and hit-tests itself.
 * Callers fill it with SetTriangle or SetDoubleSidedTriangle and add SetPlane when the plane
 * tie-break is used. They then sort with CompareTo, so the largest SortDepth comes first, and draw
 * in that order. DepthOrderEntry sorts a triangle and its neighbour by its own key, also
 * descending.
 */
#pragma warning disable 1591

using C1.Win.C1Chart3D;

internal class Triangle : System.IComparable
{
	public bool IsFrontFacing;
	private Vector4 workVector;
	private double planeA;
	private double planeB;
	private double planeC;
	private double planeD;
	/// <summary>
	/// Sign of SetTriangle's orientation, marking which side of the plane counts as positive.
	/// </summary>
	private int planeSign;
	/// <summary>
	/// Third vertex from the last Set call; another triangle's CompareTo tests it against that
	/// triangle's plane.
	/// </summary>
	private double apexX;
	private double apexY;
	private double apexZ;

	public double SortDepth;

	public double SecondarySortDepth;

	public double AverageDepth;

	internal bool IsEnabled;
	internal DepthPoint Anchor1;
	internal DepthPoint Anchor2;
	internal DepthPoint Anchor3;
	internal DepthPoint Anchor4;
	internal byte Flags;

	private bool wireframe;

	public System.Drawing.PointF[] ScreenPoints = new System.Drawing.PointF[3];

	public System.Drawing.PointF[] ProjectedPoints = new System.Drawing.PointF[3];

	public System.Drawing.RectangleF Bounds = System.Drawing.RectangleF.Empty;

	internal DepthPoint[] Vertices = new DepthPoint[3] { new DepthPoint(), new DepthPoint(), new DepthPoint() };

	private int SideOfPlane(Chart3DPoint point)
	{
		var sign = System.Math.Sign(planeA * point.X + planeB * point.Y + planeC * point.Z + planeD);
		if (sign == planeSign)
		{
			return 1;
		}
		if (sign == -planeSign)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Returns 1 for the side matching planeSign, -1 for the other side and 0 on the plane. With
	/// planeSign 0, points on the plane give 1 and all others give 0.
	/// </summary>
	private int SideOfPlane(double x, double y, double z)
	{
		var sign = System.Math.Sign(planeA * x + planeB * y + planeC * z + planeD);
		if (sign == planeSign)
		{
			return 1;
		}
		if (sign == -planeSign)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Sorts descending by SortDepth: 5 against 3 gives -1, so 5 sorts first. On a tie with
	/// SurfaceContourBuilder.UseDepthSort set, the side of this triangle's plane holding the
	/// other's apex decides, and the matching side puts this one first; otherwise
	/// SecondarySortDepth decides, also descending.
	/// </summary>
	public int CompareTo(object obj)
	{
		var other = (Triangle)obj;
		if (SortDepth > other.SortDepth)
		{
			return -1;
		}
		if (SortDepth < other.SortDepth)
		{
			return 1;
		}
		if (SurfaceContourBuilder.UseDepthSort)
		{
			var side = SideOfPlane(other.apexX, other.apexY, other.apexZ);
			if (side > 0)
			{
				return -1;
			}
			if (side < 0)
			{
				return 1;
			}
			return 0;
		}
		if (SecondarySortDepth > other.SecondarySortDepth)
		{
			return -1;
		}
		if (SecondarySortDepth < other.SecondarySortDepth)
		{
			return 1;
		}
		return 0;
	}

	public Triangle()
	{
		// Single.MinValue sends never-set triangles to the end of the sort, and the empty Bounds
		// makes ContainsPoint compute them on first use.
		SortDepth = System.Single.MinValue;
		SecondarySortDepth = 0.0;
		Bounds = System.Drawing.Rectangle.Empty;
	}

	/// <summary>
	/// Bounds are computed only while empty and then reused as a quick reject; the exact test
	/// receives the triangle as a closed ring with the first point repeated. If all three points
	/// share an X or a Y, the bounds have zero size and no point is inside.
	/// </summary>
	public bool ContainsPoint(float x, float y)
	{
		if (Bounds.IsEmpty)
		{
			var maxX = System.Math.Max(ScreenPoints[0].X, System.Math.Max(ScreenPoints[1].X, ScreenPoints[2].X));
			var minX = System.Math.Min(ScreenPoints[0].X, System.Math.Min(ScreenPoints[1].X, ScreenPoints[2].X));
			var maxY = System.Math.Max(ScreenPoints[0].Y, System.Math.Max(ScreenPoints[1].Y, ScreenPoints[2].Y));
			var minY = System.Math.Min(ScreenPoints[0].Y, System.Math.Min(ScreenPoints[1].Y, ScreenPoints[2].Y));
			Bounds = new System.Drawing.RectangleF(minX, minY, maxX - minX, maxY - minY);
		}
		if (Bounds.Contains(x, y))
		{
			var polygon = new System.Drawing.PointF[4];
			polygon[0] = ScreenPoints[0];
			polygon[1] = ScreenPoints[1];
			polygon[2] = ScreenPoints[2];
			polygon[3] = ScreenPoints[0];
			if (NumericHelpers.IsConvexPolygon(4, polygon, x, y))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reorders the Vertices references so depth descends from index 0, leaving ScreenPoints in
	/// their old order. For example, depths 1, 3, 2 become 3, 1, 2 after the swap, then the third
	/// is inserted in the middle, giving 3, 2, 1. With assign set, the depths are first taken from
	/// the arguments and AverageDepth is the mean of the first two only.
	/// </summary>
	public void SortVerticesByDepth(bool assign, double depth0, double depth1, double depth2)
	{
		if (assign)
		{
			Vertices[0].Depth = depth0;
			Vertices[1].Depth = depth1;
			Vertices[2].Depth = depth2;
			AverageDepth = (depth0 + depth1) / 2.0;
		}
		var temp = Vertices[0];
		if (Vertices[0].Depth < Vertices[1].Depth)
		{
			Vertices[0] = Vertices[1];
			Vertices[1] = temp;
		}
		if (Vertices[2].Depth > Vertices[1].Depth)
		{
			if (Vertices[2].Depth > Vertices[0].Depth)
			{
				temp = Vertices[2];
				Vertices[2] = Vertices[1];
				Vertices[1] = Vertices[0];
				Vertices[0] = temp;
			}
			else
			{
				temp = Vertices[2];
				Vertices[2] = Vertices[1];
				Vertices[1] = temp;
			}
		}
	}

	/// <summary>
	/// Each depth starts as its point's Z, and p3 becomes the apex. area is twice the signed screen
	/// area, and a positive value means front-facing: (0,0), (1,0), (0,1) gives 1 and faces front.
	/// </summary>
	public void SetTriangle(DepthPoint p1, DepthPoint p2, DepthPoint p3, double sortDepth, double orientation)
	{
		ScreenPoints[0].X = p1.ScreenX;
		ScreenPoints[0].Y = p1.ScreenY;
		ScreenPoints[1].X = p2.ScreenX;
		ScreenPoints[1].Y = p2.ScreenY;
		ScreenPoints[2].X = p3.ScreenX;
		ScreenPoints[2].Y = p3.ScreenY;
		Vertices[0].SetPosition(p1.X, p1.Y, p1.Z);
		Vertices[0].Depth = p1.Z;
		Vertices[0].ScreenX = p1.ScreenX;
		Vertices[0].ScreenY = p1.ScreenY;
		Vertices[0].Rank = p1.Rank;
		Vertices[1].SetPosition(p2.X, p2.Y, p2.Z);
		Vertices[1].Depth = p2.Z;
		Vertices[1].ScreenX = p2.ScreenX;
		Vertices[1].ScreenY = p2.ScreenY;
		Vertices[1].Rank = p2.Rank;
		Vertices[2].SetPosition(p3.X, p3.Y, p3.Z);
		Vertices[2].Depth = p3.Z;
		Vertices[2].ScreenX = p3.ScreenX;
		Vertices[2].ScreenY = p3.ScreenY;
		Vertices[2].Rank = p3.Rank;
		planeSign = System.Math.Sign(orientation);
		SortDepth = sortDepth;
		AverageDepth = (p1.Z + p2.Z) * 0.5;
		apexX = p3.X;
		apexY = p3.Y;
		apexZ = p3.Z;
		var area = ScreenPoints[0].X * ScreenPoints[1].Y - ScreenPoints[1].X * ScreenPoints[0].Y + ScreenPoints[1].X * ScreenPoints[2].Y - ScreenPoints[2].X * ScreenPoints[1].Y + ScreenPoints[2].X * ScreenPoints[0].Y - ScreenPoints[0].X * ScreenPoints[2].Y;
		IsFrontFacing = (area > 0.0);
	}

	/// <summary>
	/// Like SetTriangle, but without rank or planeSign, with AverageDepth taken from p1 alone, and
	/// with the opposite winding rule. A negative area is front-facing, so (0,0), (1,0), (0,1)
	/// faces back. It also sets the secondary sort key and Draw's wireframe mode.
	/// </summary>
	public void SetDoubleSidedTriangle(DepthPoint p1, DepthPoint p2, DepthPoint p3, double sortDepth, double secondaryDepth, bool isWireframe)
	{
		ScreenPoints[0].X = p1.ScreenX;
		ScreenPoints[0].Y = p1.ScreenY;
		ScreenPoints[1].X = p2.ScreenX;
		ScreenPoints[1].Y = p2.ScreenY;
		ScreenPoints[2].X = p3.ScreenX;
		ScreenPoints[2].Y = p3.ScreenY;
		Vertices[0].SetPosition(p1.X, p1.Y, p1.Z);
		Vertices[0].Depth = p1.Z;
		Vertices[0].ScreenX = p1.ScreenX;
		Vertices[0].ScreenY = p1.ScreenY;
		Vertices[1].SetPosition(p2.X, p2.Y, p2.Z);
		Vertices[1].Depth = p2.Z;
		Vertices[1].ScreenX = p2.ScreenX;
		Vertices[1].ScreenY = p2.ScreenY;
		Vertices[2].SetPosition(p3.X, p3.Y, p3.Z);
		Vertices[2].Depth = p3.Z;
		Vertices[2].ScreenX = p3.ScreenX;
		Vertices[2].ScreenY = p3.ScreenY;
		AverageDepth = p1.Z;
		SortDepth = sortDepth;
		SecondarySortDepth = secondaryDepth;
		apexX = p3.X;
		apexY = p3.Y;
		apexZ = p3.Z;
		var area = ScreenPoints[0].X * ScreenPoints[1].Y - ScreenPoints[1].X * ScreenPoints[0].Y + ScreenPoints[1].X * ScreenPoints[2].Y - ScreenPoints[2].X * ScreenPoints[1].Y + ScreenPoints[2].X * ScreenPoints[0].Y - ScreenPoints[0].X * ScreenPoints[2].Y;
		IsFrontFacing = (area < 0.0);
		wireframe = isWireframe;
	}

	/// <summary>
	/// Coefficients of the plane a*x + b*y + c*z + d = 0 used by SideOfPlane, set separately from
	/// the vertices.
	/// </summary>
	public void SetPlane(double a, double b, double c, double d)
	{
		planeA = a;
		planeB = b;
		planeC = c;
		planeD = d;
	}

	/// <summary>
	/// The fill comes first. When depth sorting uses even-odd fill, or in wireframe mode, the pen
	/// draws the first edge whose world vertices share X, and for bar charts the first edge sharing
	/// Y. Only wireframe mode then draws the remaining edges, so otherwise at most those two
	/// appear. Edges are found in Vertices order, which SortVerticesByDepth may have changed.
	/// </summary>
	public void Draw(System.Drawing.Graphics graphics, System.Drawing.Brush brush, System.Drawing.Pen pen, bool IsBarChart, bool evenOddFillMode)
	{
		if (brush != null)
		{
			graphics.FillPolygon(brush, ScreenPoints);
		}
		if (pen != null)
		{
			var drawEdge01 = true;
			var drawEdge12 = true;
			var drawEdge02 = true;
			if ((SurfaceContourBuilder.UseDepthSort && evenOddFillMode) || wireframe)
			{
				if (Vertices[0].X == Vertices[1].X)
				{
					graphics.DrawLine(pen, Vertices[0].ScreenX, Vertices[0].ScreenY, Vertices[1].ScreenX, Vertices[1].ScreenY);
					drawEdge01 = false;
				}
				else if (Vertices[1].X == Vertices[2].X)
				{
					graphics.DrawLine(pen, Vertices[1].ScreenX, Vertices[1].ScreenY, Vertices[2].ScreenX, Vertices[2].ScreenY);
					drawEdge12 = false;
				}
				else if (Vertices[0].X == Vertices[2].X)
				{
					graphics.DrawLine(pen, Vertices[0].ScreenX, Vertices[0].ScreenY, Vertices[2].ScreenX, Vertices[2].ScreenY);
					drawEdge02 = false;
				}
			}
			if (IsBarChart)
			{
				if (Vertices[0].Y == Vertices[1].Y)
				{
					graphics.DrawLine(pen, Vertices[0].ScreenX, Vertices[0].ScreenY, Vertices[1].ScreenX, Vertices[1].ScreenY);
					drawEdge01 = false;
				}
				else if (Vertices[1].Y == Vertices[2].Y)
				{
					graphics.DrawLine(pen, Vertices[1].ScreenX, Vertices[1].ScreenY, Vertices[2].ScreenX, Vertices[2].ScreenY);
					drawEdge12 = false;
				}
				else if (Vertices[0].Y == Vertices[2].Y)
				{
					graphics.DrawLine(pen, Vertices[0].ScreenX, Vertices[0].ScreenY, Vertices[2].ScreenX, Vertices[2].ScreenY);
					drawEdge02 = false;
				}
			}
			if (wireframe)
			{
				if (drawEdge01)
				{
					graphics.DrawLine(pen, Vertices[0].ScreenX, Vertices[0].ScreenY, Vertices[1].ScreenX, Vertices[1].ScreenY);
				}
				if (drawEdge12)
				{
					graphics.DrawLine(pen, Vertices[1].ScreenX, Vertices[1].ScreenY, Vertices[2].ScreenX, Vertices[2].ScreenY);
				}
				if (drawEdge02)
				{
					graphics.DrawLine(pen, Vertices[0].ScreenX, Vertices[0].ScreenY, Vertices[2].ScreenX, Vertices[2].ScreenY);
				}
			}
		}
	}

	/// <summary>
	/// Every vertex is projected at the same height z, keeping only X and Y. Index i follows the
	/// current Vertices order, and ScreenPoints stay unchanged.
	/// </summary>
	internal void ProjectScreen(Matrix4 transform, double z)
	{
		for (var i = 0; i < ScreenPoints.Length; i++)
		{
			workVector.SetFrom(Vertices[i]);
			workVector.Z = z;
			workVector.Transform(transform);
			ProjectedPoints[i].X = (float)workVector.X;
			ProjectedPoints[i].Y = (float)workVector.Y;
		}
	}
}
#pragma warning restore 1591

/// <summary>
/// Sorted by SortKey descending; the Single.MinValue default sends entries without a key to the
/// end.
/// </summary>
internal class DepthOrderEntry : System.IComparable
{
	public Triangle Triangle;

	public Triangle Neighbor;

	public int CompareTo(object obj)
	{
		var other = (DepthOrderEntry)obj;
		if (SortKey > other.SortKey)
		{
			return -1;
		}
		if (SortKey < other.SortKey)
		{
			return 1;
		}
		return 0;
	}

	public double SortKey = System.Single.MinValue;
}
