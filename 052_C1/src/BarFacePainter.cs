/*
 * Paints a bar as an eight-corner box, filling and outlining only the three faces around the
 * corner nearest the eye. It also records those faces so FaceAt can map a screen position back to
 * the bar's data point. PrepareFaces must run before DrawBar, because it allocates the face store
 * that DrawBar appends to through AddFace.
 */
#pragma warning disable 1591

using C1.Win.C1Chart3D;

internal class BarFacePainter
{
	internal Chart3DView ChartView;
	private PolygonFace[] faces;
	private int faceCount;

	internal PolygonFace[] Faces
	{
		get
		{
			return faces;
		}
	}

	internal int FaceCount
	{
		get
		{
			return faceCount;
		}
	}

	/// <summary>
	/// Only a missing or too short store is replaced, and only then are new faces created. A longer
	/// store is kept, and its extra slots are ignored because faceCount restarts at 0.
	/// </summary>
	public void PrepareFaces(int count)
	{
		bool created = false;
		if (faces == null || faces.Length < count)
		{
			faces = new PolygonFace[count];
			created = true;
		}
		for (int i = 0; i < count; i++)
		{
			if (created)
			{
				faces[i] = new PolygonFace();
			}
			faces[i].Depth = System.Single.MaxValue;
		}
		faceCount = 0;
	}

	/// <summary>
	/// Copies the values instead of keeping the face, because DrawBar reuses its visibleFaces
	/// objects for every bar. Faces past the store's capacity are dropped without error.
	/// </summary>
	private void AddFace(PolygonFace face, int pointIndex)
	{
		if (faceCount >= faces.Length)
		{
			return;
		}
		for (int i = 0; i < 4; i++)
		{
			faces[faceCount].Vertices[i] = face.Vertices[i];
		}
		faces[faceCount].Depth = face.Depth;
		faces[faceCount].PointIndex = pointIndex;
		faceCount++;
	}

	/// <summary>
	/// Searches newest first, so where bars overlap, the one painted last (and so on top) wins; -1
	/// means no face was hit.
	/// </summary>
	public int FaceAt(float x, float y)
	{
		for (int i = faceCount - 1; i >= 0; i--)
		{
			if (faces[i].HitTest(x, y))
			{
				return faces[i].PointIndex;
			}
		}
		return -1;
	}

	/// <summary>
	/// Corners 0 to 3 sit at the left X and 4 to 7 at the right. faceCorners gives each face's four
	/// corners (0 left, 1 right, 2 front, 3 back, 4 base, 5 top), and cornerFaces gives the three
	/// faces meeting at each corner; for example, corner 1 touches faces 0, 2 and 5.
	/// </summary>
	private void InitializeFaceTables()
	{
		faceCorners[0, 0] = 1;
		faceCorners[0, 1] = 2;
		faceCorners[0, 2] = 3;
		faceCorners[0, 3] = 0;
		faceCorners[1, 0] = 5;
		faceCorners[1, 1] = 6;
		faceCorners[1, 2] = 7;
		faceCorners[1, 3] = 4;
		faceCorners[2, 0] = 0;
		faceCorners[2, 1] = 7;
		faceCorners[2, 2] = 6;
		faceCorners[2, 3] = 1;
		faceCorners[3, 0] = 2;
		faceCorners[3, 1] = 5;
		faceCorners[3, 2] = 4;
		faceCorners[3, 3] = 3;
		faceCorners[4, 0] = 3;
		faceCorners[4, 1] = 4;
		faceCorners[4, 2] = 7;
		faceCorners[4, 3] = 0;
		faceCorners[5, 0] = 6;
		faceCorners[5, 1] = 5;
		faceCorners[5, 2] = 2;
		faceCorners[5, 3] = 1;
		cornerFaces[0, 0] = 0;
		cornerFaces[0, 1] = 2;
		cornerFaces[0, 2] = 4;
		cornerFaces[1, 0] = 0;
		cornerFaces[1, 1] = 2;
		cornerFaces[1, 2] = 5;
		cornerFaces[2, 0] = 0;
		cornerFaces[2, 1] = 3;
		cornerFaces[2, 2] = 5;
		cornerFaces[3, 0] = 0;
		cornerFaces[3, 1] = 3;
		cornerFaces[3, 2] = 4;
		cornerFaces[4, 0] = 1;
		cornerFaces[4, 1] = 3;
		cornerFaces[4, 2] = 4;
		cornerFaces[5, 0] = 1;
		cornerFaces[5, 1] = 3;
		cornerFaces[5, 2] = 5;
		cornerFaces[6, 0] = 1;
		cornerFaces[6, 1] = 2;
		cornerFaces[6, 2] = 5;
		cornerFaces[7, 0] = 1;
		cornerFaces[7, 1] = 2;
		cornerFaces[7, 2] = 4;
	}

	private Vector4[] corners = new Vector4[8];

	private PolygonFace[] visibleFaces = new PolygonFace[3] { new PolygonFace(), new PolygonFace(), new PolygonFace() };

	private System.Drawing.PointF[] contourPoints = new System.Drawing.PointF[3];

	/// <summary>
	/// Squared eye distances, taken in world space before each corner is overwritten by its
	/// view-transformed position.
	/// </summary>
	private double[] cornerDistances = new double[8];

	private System.Drawing.SolidBrush fillBrush =
  new System.Drawing.SolidBrush(System.Drawing.Color.Empty);

	public BarFacePainter(Chart3DView view)
	{
		InitializeFaceTables();
		ChartView = view;
	}

	public void DrawBar(System.Drawing.Graphics graphics, Chart3DGroup group, Vector4 center, System.Drawing.Pen pen,
	  System.Drawing.Color faceColor, System.Drawing.Color sideColor, float left, float front
	  , float right, float back, bool uniformColor, bool contourOption, int pointIndex)
	{
		// The box runs in Z from the group's bar origin to center.Z, which can lie on either side
		// of the origin.
		var origin = ChartView.ToAxisCoordinate(AxisTypeEnum.AxisZ, group.Bar.Origin);
		corners[0].Set(center.X - left, center.Y - front, origin);
		corners[1].Set(center.X - left, center.Y - front, center.Z);
		corners[2].Set(center.X - left, center.Y + back, center.Z);
		corners[3].Set(center.X - left, center.Y + back, origin);
		corners[4].Set(center.X + right, center.Y + back, origin);
		corners[5].Set(center.X + right, center.Y + back, center.Z);
		corners[6].Set(center.X + right, center.Y - front, center.Z);
		corners[7].Set(center.X + right, center.Y - front, origin);

		// Only the three faces meeting at the nearest corner are drawn; when distances are equal,
		// the lower corner index wins.
		var nearest = 0;
		cornerDistances[0] = corners[0].DistanceSquaredTo(ChartView.eyePosition);
		corners[0].Transform(ChartView.viewTransform);
		var minDistance = cornerDistances[0];
		for (var n = 1; n < 8; n++)
		{
			cornerDistances[n] = corners[n].DistanceSquaredTo(ChartView.eyePosition);
			if (cornerDistances[n] < minDistance)
			{
				minDistance = cornerDistances[n];
				nearest = n;
			}
			corners[n].Transform(ChartView.viewTransform);
		}
		// Each face also collects flags for the vertical edges it touches (corners 0/1 give 1, 2/3
		// give 2, 4/5 give 4, 6/7 give 8). A side face gets two flags, while the base and top
		// touch all four and reach 15.
		for (var f = 0; f < 3; f++)
		{
			visibleFaces[f].Depth = System.Single.MinValue;
			visibleFaces[f].SeriesIndex = 0;
			for (var v = 0; v < 4; v++)
			{
				var corner = faceCorners[cornerFaces[nearest, f], v];
				visibleFaces[f].Vertices[v].X = (float)corners[corner].X;
				visibleFaces[f].Vertices[v].Y = (float)corners[corner].Y;
				if (visibleFaces[f].Depth > cornerDistances[corner])
				{
					visibleFaces[f].Depth = cornerDistances[corner];
				}
				if (corner == 0 || corner == 1)
				{
					visibleFaces[f].SeriesIndex = NumericHelpers.BitwiseOr(visibleFaces[f].SeriesIndex, 1);
				}
				if (corner == 2 || corner == 3)
				{
					visibleFaces[f].SeriesIndex = NumericHelpers.BitwiseOr(visibleFaces[f].SeriesIndex, 2);
				}
				if (corner == 4 || corner == 5)
				{
					visibleFaces[f].SeriesIndex = NumericHelpers.BitwiseOr(visibleFaces[f].SeriesIndex, 4);
				}
				if (corner == 6 || corner == 7)
				{
					visibleFaces[f].SeriesIndex = NumericHelpers.BitwiseOr(visibleFaces[f].SeriesIndex, 8);
				}
			}
		}
		System.Array.Sort(visibleFaces);
		// With nearest corner 1, faces 0, 2 and 5 give 3, 9 and 15, so sideMask is 11 and flag 4
		// marks the edge out of sight.
		int sideMask = 0;
		fillBrush.Color = faceColor;
		for (var f = 0; f < 3; f++)
		{
			if (visibleFaces[f].SeriesIndex != 15)
			{
				sideMask = NumericHelpers.BitwiseOr(sideMask, visibleFaces[f].SeriesIndex);
			}
		}
		// Fills come before outlines so edges stay visible; the first sorted face takes faceColor,
		// and the others take sideColor unless uniformColor is set.
		visibleFaces[0].Draw(graphics, null, fillBrush);
		if (!uniformColor)
		{
			fillBrush.Color = sideColor;
		}
		visibleFaces[1].Draw(graphics, null, fillBrush);
		visibleFaces[2].Draw(graphics, null, fillBrush);
		// The contour uses the world X/Y of the three visible vertical edges, leaving out the one
		// whose flag is missing from sideMask; sideMask 11 reaches the third branch and yields
		// right-front, left-front and left-back.
		if (NumericHelpers.BitwiseAnd(sideMask, 1) == 0)
		{
			contourPoints[0].X = (float)center.X - left;
			contourPoints[0].Y = (float)center.Y + back;
			contourPoints[1].X = (float)center.X + right;
			contourPoints[1].Y = (float)center.Y + back;
			contourPoints[2].X = (float)center.X + right;
			contourPoints[2].Y = (float)center.Y - front;
		}
		else if (NumericHelpers.BitwiseAnd(sideMask, 2) == 0)
		{
			contourPoints[0].X = (float)center.X + right;
			contourPoints[0].Y = (float)center.Y + back;
			contourPoints[1].X = (float)center.X + right;
			contourPoints[1].Y = (float)center.Y - front;
			contourPoints[2].X = (float)center.X - left;
			contourPoints[2].Y = (float)center.Y - front;
		}
		else if (NumericHelpers.BitwiseAnd(sideMask, 4) == 0)
		{
			contourPoints[0].X = (float)center.X + right;
			contourPoints[0].Y = (float)center.Y - front;
			contourPoints[1].X = (float)center.X - left;
			contourPoints[1].Y = (float)center.Y - front;
			contourPoints[2].X = (float)center.X - left;
			contourPoints[2].Y = (float)center.Y + back;
		}
		else
		{
			contourPoints[0].X = (float)center.X - left;
			contourPoints[0].Y = (float)center.Y - front;
			contourPoints[1].X = (float)center.X - left;
			contourPoints[1].Y = (float)center.Y + back;
			contourPoints[2].X = (float)center.X + right;
			contourPoints[2].Y = (float)center.Y + back;
		}
		// The contour is drawn only when sides have their own colour, with the lower of the two
		// heights passed first.
		if (!uniformColor)
		{
			if (center.Z > origin)
			{
				group.Contour.DrawBarContour(graphics, ChartView, contourPoints, origin, center.Z, contourOption);
			}
			else
			{
				group.Contour.DrawBarContour(graphics, ChartView, contourPoints, center.Z, origin, contourOption);
			}
		}
		// Outlines go over the fills and contour, and each face is stored against pointIndex for
		// FaceAt.
		for (var f = 0; f < 3; f++)
		{
			visibleFaces[f].Draw(graphics, pen, null);
			AddFace(visibleFaces[f], pointIndex);
		}
	}

	private static int[,] faceCorners = new int[6, 4];
	private static int[,] cornerFaces = new int[8, 3];
}
#pragma warning restore 1591
