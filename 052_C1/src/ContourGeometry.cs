using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// What ContourBuilder.TraceIsoline finds in one cell for one level: the crossings of the level
/// in pairs, each pair one line segment, and the polygons of the cell part at or above the level.
/// </summary>
internal class ContourLineSet
{
	public List<PointF> Points = new List<PointF>();

	public List<PointF[]> PointArrays = new List<PointF[]>();
}

/// <summary>
/// The band polygons that ContourBuilder.LookupCellContours finds in one cell.
/// </summary>
internal class ContourPolygonSet
{
	public List<ContourPolygon> Polygons = new List<ContourPolygon>();
}

/// <summary>
/// One band polygon of a cell. Edges holds pairs of indices into Vertices; each pair is a
/// segment that lies on the low or the high level, the other edges lie on the cell border.
/// </summary>
internal class ContourPolygon
{
	public Vertex3D[] Vertices;

	public int[] Edges;

	public ContourPolygon(Vertex3D[] vertices, int[] edges)
	{
		Vertices = vertices;
		Edges = edges;
	}
}

/// <summary>
/// A point of a contour polygon in data coordinates.
/// </summary>
internal struct Vertex3D
{
	public double X;
	public double Y;
	public double Z;

	public Vertex3D(double x, double y, double z)
	{
		X = x;
		Y = y;
		Z = z;
	}

	public Vertex3D(DepthPoint point)
		: this(point.X, point.Y, point.Z)
	{
	}
}
