/*
 * Turns grid cells of a 3D surface data set into screen-projected triangles, orders them by depth
 * and draws them as a shaded, meshed, zoned or contoured surface. Reset sizes or clears the
 * triangle pool. One of BuildMarchingCell, BuildSmoothCell or BuildCrossingCell then fills pool
 * slots at the caller's index for each cell, and SortVisibleCells gathers the filled slots into
 * m_contourNodeList. DrawSurface or DrawContours then paints that list in order, and HitTest
 * searches it. The scratch vectors tmppnt and tmppnt_scale and the contourValues array are reused
 * on every call. The static UseContourStrips switch chooses between single triangles and paired
 * entries throughout.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using C1.Win.C1Chart3D;

internal class SurfaceContourBuilder
{
	/// <summary>
	/// Triangle pool indexed by the caller. BuildMarchingCell writes slots index and index+1, and
	/// the other two builders write index to index+3. A SortDepth of float.MinValue marks a slot
	/// not filled since the last Reset.
	/// </summary>
	private Triangle[] m_contourNodes;
	/// <summary>
	/// Allocated only when UseContourStrips is set. It holds one entry per triangle pair, and the
	/// cell built at index uses entry index/2.
	/// </summary>
	private DepthOrderEntry[] m_contourSquares;
	private Vector4 tmppnt;
	private Vector4 tmppnt_scale;
	/// <summary>
	/// Both flags are set by DrawSurface and read by DrawGridNode, so DrawGridNode gives meaningful
	/// output only when called from DrawSurface.
	/// </summary>
	private bool drawContour;
	private bool zonedCheckCell;
	internal Chart3DView view;
	private Chart3DArea m_chart;
	private Color m_backColor;
	private SolidBrush m_backColorBrush;

	/// <summary>
	/// Tests whether the 3x3 determinant with rows a, b and c is positive. With a=(1,0,0),
	/// b=(0,1,0) and c=(0,0,1) it is 1, so the result is true.
	/// </summary>
	private bool IsCounterClockwise(Vector4 a, Vector4 b, Vector4 c)
	{
		return a.X * (b.Y * c.Z - c.Y * b.Z) - b.X * (a.Y * c.Z - c.Y * a.Z) + c.X * (a.Y * b.Z - b.Y * a.Z) > 0d;
	}

	/// <summary>
	/// Scratch contour values. The smooth and crossing builders put the cell-centre average in slot
	/// 0 and the corners in slots 1 to 4, while the marching builder uses slots 0 to 3 for the
	/// corners.
	/// </summary>
	private double[] contourValues = new double[5];
	/// <summary>
	/// Holds Triangle items, or DepthOrderEntry items when UseContourStrips is set. Every reader
	/// casts by the same switch.
	/// </summary>
	private ArrayList m_contourNodeList = new ArrayList();
	private SolidBrush m_zonedBrush = new SolidBrush(Color.Empty);
	private Pen m_zonedMeshPen = new Pen(Color.Empty, 0f);
	internal List<Triangle> extraCells = new List<Triangle>();

	public SurfaceContourBuilder(Chart3DArea chart, Chart3DView view)
	{
		m_chart = chart;
		this.view = view;
	}

	/// <summary>
	/// Reallocates only when the node count changes. Otherwise it marks every slot unused, so
	/// SortVisibleCells skips cells that no builder fills on this pass. With strips, 10 nodes give
	/// 5 entries and 11 nodes also give 5.
	/// </summary>
	public void Reset(int numNodes)
	{
		if (m_contourNodes == null || m_contourNodes.Length != numNodes)
		{
			m_contourNodes = new Triangle[numNodes];
			m_contourNodeList.Clear();
            
			for (int i = 0; i < numNodes; i++)
			{
				m_contourNodes[i] = new Triangle();
			}
			if (UseContourStrips)
			{
				m_contourSquares = new DepthOrderEntry[numNodes / 2];
				for (int i = 0; i < m_contourSquares.Length; i++)
				{
					m_contourSquares[i] = new DepthOrderEntry();
				}
			}
		}
		else
		{
			for (int i = 0; i < numNodes; i++)
			{
				m_contourNodes[i].SortDepth = float.MinValue;
				m_contourNodes[i].SecondarySortDepth = 0d;
				m_contourNodes[i].Bounds = RectangleF.Empty;
			}
			if (UseContourStrips)
			{
				for (int i = 0; i < m_contourSquares.Length; i++)
				{
					m_contourSquares[i].SortKey = float.MinValue;
				}
			}
		}
	}

	/// <summary>
	/// Keeps only the slots marked as filled, and sorts them only when the view is not
	/// axis-aligned. In an axis-aligned view the drawing order stays pool index order.
	/// </summary>
	internal void SortVisibleCells()
	{
		m_contourNodeList.Clear();
		if (UseContourStrips)
		{
			for (int i = 0; i < m_contourSquares.Length; i++)
			{
				if (m_contourSquares[i].SortKey != float.MinValue)
				{
					m_contourNodeList.Add(m_contourSquares[i]);
				}
			}
			if (!view.IsAxisAligned())
			{
				m_contourNodeList.Sort();
			}
		}
		else
		{
			int count;
			for (int i = 0; i < m_contourNodes.Length; i++)
			{
				if (m_contourNodes[i].SortDepth != float.MinValue)
				{
					m_contourNodeList.Add(m_contourNodes[i]);
				}
			}
			// Quadrant triangles from FillDataQuad are added after the pool. Without sorting they
			// are drawn after every pool triangle.
			count = extraCells.Count;
			for (int i = 0; i < count; i++)
			{
				if (extraCells[i].SortDepth != float.MinValue)
				{
					m_contourNodeList.Add(extraCells[i]);
				}
			}
            
			if (!view.IsAxisAligned())
			{
				// Sorting runs on a typed array copy with ArraySorter, and the sorted items then
				// replace the list contents.
				Triangle[] arr = (Triangle[])m_contourNodeList.ToArray(typeof(Triangle));
				ArraySorter.QuickSortArray(arr);
				m_contourNodeList.Clear();
				m_contourNodeList.AddRange(arr);
			}
		}
	}

	/// <summary>
	/// Each triangle is projected with the current projection transform just before it is drawn, so
	/// its screen coordinates match this pass. The background brush is created here and disposed at
	/// the end.
	/// </summary>
	internal void DrawContours(Graphics g, Chart3DGroup group, double v, bool drawContoured, bool drawZoned, bool drawElevated)
	{
		m_backColor = view.BackColor;
		SolidBrush backBrush = new SolidBrush(m_backColor);
		for (int i = 0; i < m_contourNodeList.Count; i++)
		{
			if (UseContourStrips)
			{
				DepthOrderEntry sq = (DepthOrderEntry)m_contourNodeList[i];
				if (sq.SortKey != float.MinValue)
				{
					sq.Triangle.ProjectScreen(view.projectionTransform, v);
					group.Contour.DrawNode(g, view, null, sq.Triangle, v, drawContoured, drawZoned, drawElevated, backBrush);
					sq.Neighbor.ProjectScreen(view.projectionTransform, v);
					group.Contour.DrawNode(g, view, null, sq.Neighbor, v, drawContoured, drawZoned, drawElevated, backBrush);
				}
			}
			else
			{
				Triangle node = (Triangle)m_contourNodeList[i];
				if (node.SortDepth != float.MinValue)
				{
					node.ProjectScreen(view.projectionTransform, v);
					group.Contour.DrawNode(g, view, null, node, v, drawContoured, drawZoned, drawElevated, backBrush);
				}
			}
		}
		if (backBrush != null)
		{
			backBrush.Dispose();
		}
	}

	/// <summary>
	/// Searches every listed triangle without stopping early, so the last one containing the point
	/// wins. It then returns the Rank of that triangle's vertex nearest to the point, or -1 if no
	/// triangle contains it. With strips on it searches the whole pool. Example: vertices at (0,0),
	/// (10,0) and (0,10) with a hit at (8,1) give squared distances 65, 5 and 145, so vertex 1 is
	/// chosen.
	/// </summary>
	public int HitTest(float x, float y)
	{
		IEnumerator en = null;
		if (UseContourStrips)
		{
			en = m_contourNodes.GetEnumerator();
		}
		else
		{
			en = m_contourNodeList.GetEnumerator();
		}
		int i = -1;
		while (en.MoveNext()) {
			Triangle node = (Triangle)en.Current;
			if (node.ContainsPoint(x, y))
			{
				int index = 0;
				float mindist = float.MaxValue, ftemp1, dx, dy;
				for (int j = 0; j < node.Vertices.Length; j++)
				{
					dx = node.Vertices[j].ScreenX - x;
					dy = node.Vertices[j].ScreenY - y;
					ftemp1 = dx * dx + dy * dy;
					if (ftemp1 < mindist)
					{
						mindist = ftemp1;
						index = j;
					}
				}
				i = node.Vertices[index].Rank;
			}
		}
		return i;
	}

	/// <summary>
	/// Front-facing triangles take the bottom shaded colour, brush and pen, and back-facing ones
	/// take the top set. The backBrush parameter is replaced locally when shading is on.
	/// </summary>
	private void DrawGridNode(Graphics g, Chart3DGroup group, Triangle node, SolidBrush backBrush)
	{
		Pen meshPen = null;
		Color meshColor = m_backColor;
		bool showShaded = group.Elevation.IsShaded;
		bool showMesh = group.Elevation.IsMeshed;
		bool showContour = group.Contour.IsZoned;
		if (showShaded)
		{
			if (node.IsFrontFacing)
			{
				meshColor = group.Elevation.ShadedBottomColor;
			}
			else
			{
				meshColor = group.Elevation.ShadedTopColor;
			}
		}
		if (zonedCheckCell)
		{
			m_zonedBrush.Color = group.Contour.ApplyAlpha(node.AverageDepth, meshColor);
		}
		if (!showShaded && showContour)
		{
			m_zonedMeshPen.Color = group.Contour.ApplyAlpha(node.AverageDepth, view.BackColor);
		}
		if (node.IsFrontFacing)
		{
			if (showShaded)
			{
				backBrush = group.Elevation.shadedBottomBrush;
			}
			if (showMesh)
			{
				meshPen = group.Elevation.meshBottomPen;
			}
		}
		else
		{
			if (showShaded)
			{
				backBrush = group.Elevation.shadedTopBrush;
			}
			if (showMesh)
			{
				meshPen = group.Elevation.meshTopPen;
			}
		}

		if (meshPen != null)
		{
			// Divides by the transform's first element so the mesh line stays about one device
			// pixel wide. At a scale of 4 the width becomes 0.25.
			meshPen.Width = 1f / g.Transform.Elements[0];
		}
		// In the marching-squares branch the method returns right after DrawMesh, so the mesh
		// block below runs only for the other contour methods.
		if (drawContour)
		{
			if (zonedCheckCell && showShaded)
			{
				if (showContour)
				{
					node.Draw(g, m_zonedBrush, null, true, true);
				}
				else
				{
					node.Draw(g, backBrush, null, true, true);
				}
			}
			if (group.Contour.IsContoured || !zonedCheckCell)
			{
				if (zonedCheckCell && showShaded)
				{
					group.Contour.DrawNode(g, view, null, node, float.MaxValue, group.Contour.IsContoured, showContour, showShaded, m_backColorBrush);
				}
				else
				{
					if (group.Contour.ContourMethod == ContourMethodEnum.MarchingSquares)
					{
						if (showContour)
						{
							group.Contour.Contour2(g, view, backBrush, node, float.MaxValue, group.Contour.IsContoured, showContour, showShaded, m_backColorBrush);
						}
						else
						{
							group.Contour.Contour3(g, view, backBrush, node, float.MaxValue, group.Contour.IsContoured, showContour, showShaded, m_backColorBrush);
						}
						group.Contour.DrawMesh(g, node, meshPen, group.Surface.IsRowMeshShowing, group.Surface.IsColumnMeshShowing);
						return;
					}
					group.Contour.DrawNode(g, view, backBrush, node, float.MaxValue, group.Contour.IsContoured, showContour, showShaded, m_backColorBrush);
				}
			}
			if (showMesh)
			{
				if (!showShaded && showContour)
				{
					node.Draw(g, null, m_zonedMeshPen, group.Surface.IsRowMeshShowing, group.Surface.IsColumnMeshShowing);
				}
				else
				{
					node.Draw(g, null, meshPen, group.Surface.IsRowMeshShowing, group.Surface.IsColumnMeshShowing);
				}
			}
			return;
		}
		// Without zones or contours, the triangle is just filled and outlined in one call.
		node.Draw(g, backBrush, meshPen, group.Surface.IsRowMeshShowing, group.Surface.IsColumnMeshShowing);
	}

	/// <summary>
	/// Sets the shared draw state before painting. The group's grayBrush is recoloured to the view
	/// background and used as the default fill, and the background brush made here is disposed once
	/// the list has been drawn.
	/// </summary>
	internal void DrawSurface(Graphics g, Chart3DGroup group)
	{
		m_backColor = view.BackColor;
		m_backColorBrush = new SolidBrush(m_backColor);
		SolidBrush backBrush = group.Elevation.grayBrush;
		backBrush.Color = m_backColor;

		drawContour = group.Contour.IsZoned || group.Contour.IsContoured;
		zonedCheckCell = group.Contour.ZoneMethod == ZoneMethodEnum.Cells;
        
		IEnumerator en = m_contourNodeList.GetEnumerator();
		while (en.MoveNext())
		{
			if (UseContourStrips)
			{
				DepthOrderEntry sq = (DepthOrderEntry)en.Current;
				DrawGridNode(g, group, sq.Triangle, backBrush);
				DrawGridNode(g, group, sq.Neighbor, backBrush);
			}
			else
			{
				Triangle node = (Triangle)en.Current;
				DrawGridNode(g, group, node, backBrush);
			}
		}
		if (m_backColorBrush != null)
		{
			m_backColorBrush.Dispose();
		}
	}

	/// <summary>
	/// CrossProduct2, CrossProduct3 and CrossProduct give the x, y and z parts of the normal of the
	/// plane through a, b and c. For (0,0,0), (1,0,0) and (0,1,0) they give 0, 0 and 1.
	/// </summary>
	private double CrossProduct(DepthPoint a, DepthPoint b, DepthPoint c)
	{
		return (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
	}

	private double CrossProduct2(DepthPoint a, DepthPoint b, DepthPoint c)
	{
		return (a.Y * (b.Z - c.Z) + b.Y * (c.Z - a.Z) + c.Y * (a.Z - b.Z));
	}

	private double CrossProduct3(DepthPoint a, DepthPoint b, DepthPoint c)
	{
		return (a.Z * (b.X - c.X) + b.Z * (c.X - a.X) + c.Z * (a.X - b.X));
	}

	/// <summary>
	/// Stores the plane a1x+a2y+a3z+a4=0 and its value at the eye target. For the normal (0,0,1)
	/// through z=2, a4 is -2, and an eye target at z=5 gives 3. The depth is the squared distance
	/// from the eye to the a–c midpoint, taken after the cube transform with Z cleared. Vertices
	/// are passed as c, a, b, while FillDataForCCW passes a, b, c.
	/// </summary>
	private void FillDataForCW(Triangle node, DepthPoint a, DepthPoint b, DepthPoint c)
	{
		double a1 = CrossProduct2(a, b, c);
		double a2 = CrossProduct3(a, b, c);
		double a3 = CrossProduct(a, b, c);
		double a4 = -(a1 * a.X + a2 * a.Y + a3 * a.Z);
		node.SetPlane(a1, a2, a3, a4);
		double fprord = a1 * view.eyeTarget.X + a2 * view.eyeTarget.Y + a3 * view.eyeTarget.Z + a4;
		tmppnt.Set((a.X + c.X) * 0.5, (a.Y + c.Y) * 0.5, 0d);
		tmppnt.Transform(view.cubeTransform);
		tmppnt.Z = 0d;
		double cosphong = tmppnt.DistanceSquaredTo(view.eyePosition);
		node.SetTriangle(c, a, b, cosphong, fprord);
	}

	private void FillDataForCCW(Triangle node, DepthPoint a, DepthPoint b, DepthPoint c)
	{
		double a1 = CrossProduct2(a, b, c);
		double a2 = CrossProduct3(a, b, c);
		double a3 = CrossProduct(a, b, c);
		double a4 = -(a1 * a.X + a2 * a.Y + a3 * a.Z);
		node.SetPlane(a1, a2, a3, a4);
		double fprord = a1 * view.eyeTarget.X + a2 * view.eyeTarget.Y + a3 * view.eyeTarget.Z + a4;
		tmppnt.Set((a.X + c.X) * 0.5, (a.Y + c.Y) * 0.5, 0d);
		tmppnt.Transform(view.cubeTransform);
		tmppnt.Z = 0d;
		double cosphong = tmppnt.DistanceSquaredTo(view.eyePosition);
		node.SetTriangle(a, b, c, cosphong, fprord);
	}

	/// <summary>
	/// Stores the projected screen position of the point, which the contour and hit-test code read
	/// later.
	/// </summary>
	private void InitializeNode(DepthPoint p)
	{
		tmppnt.SetFrom(p);
		tmppnt.Transform(view.projectionTransform);
		p.ScreenX = (float)tmppnt.X;
		p.ScreenY = (float)tmppnt.Y;
	}

	/// <summary>
	/// Splits a saddle cell into four quadrants of two triangles each. The quadrant at a goes into
	/// pool slots i and i+1, and the others become new triangles in extraCells. Flags mark the
	/// quadrant: 1 at a, 2 at b, 3 at c and 4 at d. Only the first triangle of each pair is
	/// enabled. Example: a=(0,0,0), b=(2,0,2), c=(2,2,4) and d=(0,2,2) give a centre of (1,1,2).
	/// </summary>
	private void FillDataQuad(int i, DepthPoint a, DepthPoint b, DepthPoint c, DepthPoint d)
	{
		DepthPoint cen = a;
		DepthPoint abmid = new DepthPoint(){ X = 0.5 * (a.X + b.X), Y = a.Y, Z = 0.5 * (a.Z + b.Z)}
		;
		DepthPoint centermid = new DepthPoint(){ X = 0.5 * (a.X + b.X), Y = 0.5 * (a.Y + d.Y), Z = 0.25 * (a.Z + b.Z + c.Z + d.Z)}
		;
		DepthPoint adnext = new DepthPoint(){ X = a.X, Y = 0.5 * (a.Y + d.Y), Z = 0.5 * (a.Z + d.Z)}
		;

		InitializeNode(abmid);
		InitializeNode(centermid);
		InitializeNode(adnext);

		FillDataForCW(m_contourNodes[i], cen, abmid, centermid);
		FillDataForCCW(m_contourNodes[i + 1], cen, centermid, adnext);

		m_contourNodes[i].Anchor1 = cen;
		m_contourNodes[i].Anchor2 = abmid;
		m_contourNodes[i].Anchor3 = centermid;
		m_contourNodes[i].Anchor4 = adnext;
        
		m_contourNodes[i + 1].Anchor1 = cen;
		m_contourNodes[i + 1].Anchor2 = abmid;
		m_contourNodes[i + 1].Anchor3 = centermid;
		m_contourNodes[i + 1].Anchor4 = adnext;
        
		m_contourNodes[i].IsEnabled = true;

		m_contourNodes[i + 1].Flags = 1;
		m_contourNodes[i].Flags = 1;

		DepthPoint bm2 = new DepthPoint(){ X = a.X, Y = 0.5 * (a.Y + d.Y), Z = 0.5 * (a.Z + d.Z)}
		;
		DepthPoint center2 = new DepthPoint(){ X = 0.5 * (a.X + b.X), Y = 0.5 * (a.Y + d.Y), Z = 0.25 * (a.Z + b.Z + c.Z + d.Z)}
		;
		DepthPoint cm2 = new DepthPoint(){ X = 0.5 * (c.X + d.X), Y = d.Y, Z = 0.5 * (c.Z + d.Z)}
		;
		DepthPoint c2 = d;

		InitializeNode(bm2);
		InitializeNode(center2);
		InitializeNode(cm2);

		Triangle node1 = new Triangle();
		FillDataForCW(node1, bm2, center2, cm2);
		extraCells.Add(node1);

		Triangle node2 = new Triangle();
		FillDataForCCW(node2, bm2, cm2, c2);
		extraCells.Add(node2);

		node1.Anchor1 = bm2;
		node1.Anchor2 = center2;
		node1.Anchor3 = cm2;
		node1.Anchor4 = c2;
		node1.IsEnabled = true;

		node2.Anchor1 = bm2;
		node2.Anchor2 = center2;
		node2.Anchor3 = cm2;
		node2.Anchor4 = c2;

		node2.Flags = 4;
		node1.Flags = 4;

		DepthPoint ad = new DepthPoint(){ X = 0.5 * (a.X + b.X), Y = 0.5 * (a.Y + b.Y), Z = 0.5 * (a.Z + b.Z)}
		;
		DepthPoint cm = b;
		DepthPoint dc = new DepthPoint(){ X = b.X, Y = 0.5 * (b.Y + c.Y), Z = 0.5 * (b.Z + c.Z)}
		;
		DepthPoint centerc = new DepthPoint(){ X = 0.5 * (a.X + b.X), Y = 0.5 * (a.Y + d.Y), Z = 0.25 * (a.Z + b.Z + c.Z + d.Z)}
		;

		InitializeNode(ad);
		InitializeNode(dc);
		InitializeNode(centerc);

		Triangle node3 = new Triangle();
		FillDataForCW(node3, ad, cm, dc);
		extraCells.Add(node3);
		Triangle node4 = new Triangle();
		FillDataForCCW(node4, ad, dc, centerc);
		extraCells.Add(node4);

		node3.Anchor1 = ad;
		node3.Anchor2 = cm;
		node3.Anchor3 = dc;
		node3.Anchor4 = centerc;
		node3.IsEnabled = true;

		node4.Anchor1 = ad;
		node4.Anchor2 = cm;
		node4.Anchor3 = dc;
		node4.Anchor4 = centerc;

		node4.Flags = 2;
		node3.Flags = 2;

		DepthPoint centerb = new DepthPoint(){ X = 0.5 * (a.X + b.X), Y = 0.5 * (a.Y + d.Y), Z = 0.25 * (a.Z + b.Z + c.Z + d.Z)}
		;
		DepthPoint bd = new DepthPoint(){ X = b.X, Y = 0.5 * (b.Y + c.Y), Z = 0.5 * (b.Z + c.Z)}
		;
		DepthPoint bm = c;
		DepthPoint adc = new DepthPoint(){ X = 0.5 * (c.X + d.X), Y = d.Y, Z = 0.5 * (c.Z + d.Z)}
		;

		InitializeNode(centerb);
		InitializeNode(bd);
		InitializeNode(adc);

		Triangle node5 = new Triangle();
		FillDataForCW(node5, centerb, bd, bm);
		extraCells.Add(node5);
		Triangle node6 = new Triangle();
		FillDataForCCW(node6, centerb, bm, adc);
		extraCells.Add(node6);

		node5.Anchor1 = centerb;
		node5.Anchor2 = bd;
		node5.Anchor3 = bm;
		node5.Anchor4 = adc;
		node5.IsEnabled = true;

		node6.Anchor1 = centerb;
		node6.Anchor2 = bd;
		node6.Anchor3 = bm;
		node6.Anchor4 = adc;

		node6.Flags = 3;
		node5.Flags = 3;
	}

	/// <summary>
	/// Corners are p0 at (x,y), p1 at (x+iw,y), p2 at (x+iw,y+ih) and p3 at (x,y+ih). A cell where
	/// p0 and p2 are both above, or both below, p1 and p3 is a saddle and goes to FillDataQuad. Z
	/// values of 5, 1, 4 and 2 form one. Any other cell becomes two triangles split on the p0–p2
	/// diagonal.
	/// </summary>
	public void BuildMarchingCell(Chart3DGroup group, Chart3DDataSetGrid ds, int x, int y, int iw, int ih, int grid_maxwidth, int grid_maxheight, int index)
	{
		DepthPoint p0 = ((Chart3DDataSet)ds).GetPoint(x, y);
		DepthPoint p1 = ((Chart3DDataSet)ds).GetPoint(x + iw, y);
		DepthPoint p2 = ((Chart3DDataSet)ds).GetPoint(x + iw, y + ih);
		DepthPoint p3 = ((Chart3DDataSet)ds).GetPoint(x, y + ih);

		if (group.Contour.ContourMethod == ContourMethodEnum.MarchingSquares &&
			x + iw <= grid_maxwidth && y + ih <= grid_maxheight && !ds.IsHole(p1.Z) && !ds.IsHole(p3.Z) && !ds.IsHole(p2.Z) &&
			p1.Depth != float.MaxValue && p3.Depth != float.MaxValue && p2.Depth != float.MaxValue)
		{
			if ((p0.Z > p1.Z && p0.Z > p3.Z && p2.Z > p1.Z && p2.Z > p3.Z) ||
				(p0.Z < p1.Z && p0.Z < p3.Z && p2.Z < p1.Z && p2.Z < p3.Z))
			{
				FillDataQuad(index, p0, p1, p2, p3);
				return;
			}
		}
		bool rotated = false;
		if (group.Contour.ContourMethod == ContourMethodEnum.SingleLayerQuadMesh)
		{
			if (!ds.IsHole(p0.Z) && !ds.IsHole(p2.Z) && !ds.IsHole(p1.Z) && !ds.IsHole(p3.Z))
			{
				// Rotates the corners one place when the p0–p2 difference is smaller, so the split
				// runs along the other diagonal. For p0=1, p2=2, p1=0 and p3=5 the split follows
				// the old p1–p3, whose difference is 5.
				if (Math.Abs(p0.Z - p2.Z) < Math.Abs(p1.Z - p3.Z))
				{
					rotated = true;
					DepthPoint ra = p3;
					p3 = p0;
					p0 = p1;
					p1 = p2;
					p2 = ra;
				}
			}
		}
		if (x + iw <= grid_maxwidth &&
			y + ih <= grid_maxheight && !ds.IsHole(p1.Z) && !ds.IsHole(p3.Z) && !ds.IsHole(p2.Z) &&
			p1.Depth != float.MaxValue && p3.Depth != float.MaxValue && p2.Depth != float.MaxValue)
		{
			double a = CrossProduct2(p0, p1, p2);
			double b = CrossProduct3(p0, p1, p2);
			double c = CrossProduct(p0, p1, p2);
			double d = -(a * p0.X + b * p0.Y + c * p0.Z);
			
			m_contourNodes[index].SetPlane(a, b, c, d);
			double fpron = a * view.eyeTarget.X + b * view.eyeTarget.Y + c * view.eyeTarget.Z + d;
			
			tmppnt.Set((p0.X + p2.X) * 0.5, (p0.Y + p2.Y) * 0.5, 0d);
			tmppnt.Transform(view.cubeTransform);
			tmppnt.Z = 0d;
			// Both triangles of the cell share this depth, the squared eye distance to the p0–p2
			// midpoint.
			double cosphon = tmppnt.DistanceSquaredTo(view.eyePosition);
			
			m_contourNodes[index].SetTriangle(p2, p0, p1, cosphon, fpron);
			m_contourNodes[index].Anchor1 = p0;
			m_contourNodes[index].Anchor2 = p1;
			m_contourNodes[index].Anchor3 = p2;
			m_contourNodes[index].Anchor4 = p3;
			m_contourNodes[index + 1].Anchor1 = p0;
			m_contourNodes[index + 1].Anchor2 = p1;
			m_contourNodes[index + 1].Anchor3 = p2;
			m_contourNodes[index + 1].Anchor4 = p3;
			m_contourNodes[index].IsEnabled = true;

			a = CrossProduct2(p0, p2, p3);
			b = CrossProduct3(p0, p2, p3);
			c = CrossProduct(p0, p2, p3);
			d = -(a * p0.X + b * p0.Y + c * p0.Z);
			
			m_contourNodes[index + 1].SetPlane(a, b, c, d);
			fpron = a * view.eyeTarget.X + b * view.eyeTarget.Y + c * view.eyeTarget.Z + d;
			m_contourNodes[index + 1].SetTriangle(p0, p2, p3, cosphon, fpron);
			
			if (ds.OwnerData.ContourData != null)
			{
				contourValues[0] = ds.OwnerData.ContourData[x, y];
				contourValues[1] = ds.OwnerData.ContourData[x + iw, y];
				contourValues[2] = ds.OwnerData.ContourData[x + iw, y + ih];
				contourValues[3] = ds.OwnerData.ContourData[x, y + ih];

				if (group.Contour.ContourMethod == ContourMethodEnum.SingleLayerQuadMesh)
				{
					// Rotates the contour values the same way as the corners, so each value stays
					// with its point.
					if (rotated)
					{
						double rs = contourValues[3];
						contourValues[3] = contourValues[0];
						contourValues[0] = contourValues[1];
						contourValues[1] = contourValues[2];
						contourValues[2] = rs;
					}
				}
			}

			// Values are passed in the same order as the vertices given to SetTriangle, which are
			// p2, p0, p1 and p0, p2, p3. If ContourData is null, the flag is false and any
			// leftover values are passed along anyway.
			m_contourNodes[index].SortVerticesByDepth(ds.OwnerData.ContourData != null, contourValues[2], contourValues[0], contourValues[1]);
			m_contourNodes[index + 1].SortVerticesByDepth(ds.OwnerData.ContourData != null, contourValues[0], contourValues[2], contourValues[3]);

			if (UseContourStrips)
			{
				int ii = index / 2;
				m_contourSquares[ii].SortKey = cosphon;
				// A comparison result of 1 makes the first triangle the Neighbor, which both draw
				// loops paint second.
				if (m_contourNodes[index].CompareTo(m_contourNodes[index + 1]) == 1)
				{
					m_contourSquares[ii].Neighbor = m_contourNodes[index];
					m_contourSquares[ii].Triangle = m_contourNodes[index + 1];
				}
				else
				{
					m_contourSquares[ii].Triangle = m_contourNodes[index];
					m_contourSquares[ii].Neighbor = m_contourNodes[index + 1];
				}
			}
		}
	}

	/// <summary>
	/// Gives a per-triangle secondary depth: the squared eye distance to the triangle's centroid
	/// after the cube transform. The centroid of (0,0,0), (3,0,0) and (0,3,0) is (1,1,0).
	/// </summary>
	private double GetCenter(DepthPoint p0, DepthPoint p1, DepthPoint p2)
	{
		tmppnt_scale.Set((p0.X + p1.X + p2.X) / 3d, (p0.Y + p1.Y + p2.Y) / 3d, (p0.Z + p1.Z + p2.Z) / 3d);
		tmppnt_scale.Transform(view.cubeTransform);
		return tmppnt_scale.DistanceSquaredTo(view.eyePosition);
	}

	/// <summary>
	/// Builds a fan of four triangles in slots index to index+3 around a centre point. The centre's
	/// Z and contour value are corner averages, so contour values 1, 2, 3 and 6 give 3.
	/// </summary>
	public void BuildSmoothCell(Chart3DDataSetGrid ds, int x, int y, int iw, int ih, int grid_maxwidth, int grid_maxheight, int index)
	{
		DepthPoint p0 = ((Chart3DDataSet)ds).GetPoint(x, y);
		DepthPoint p1 = ((Chart3DDataSet)ds).GetPoint(x + iw, y);
		DepthPoint p2 = ((Chart3DDataSet)ds).GetPoint(x + iw, y + ih);
		DepthPoint p3 = ((Chart3DDataSet)ds).GetPoint(x, y + ih);
		if (x + iw <= grid_maxwidth && y + ih <= grid_maxheight && !ds.IsHole(p1.Z) && !ds.IsHole(p3.Z) && !ds.IsHole(p2.Z) &&
			p1.Depth != float.MaxValue && p3.Depth != float.MaxValue && p2.Depth != float.MaxValue)
		{
			DepthPoint center = new DepthPoint();
			center.X = (p0.X + p1.X) * 0.5;
			center.Y = (p0.Y + p3.Y) * 0.5;
			center.Z = (p0.Z + p1.Z + p2.Z + p3.Z) * 0.25;
			tmppnt.SetFrom(center);
			tmppnt.Transform(view.projectionTransform);
			center.ScreenX = (float)tmppnt.X;
			center.ScreenY = (float)tmppnt.Y;
			tmppnt.Set(center.X, center.Y, 0d);
			tmppnt.Transform(view.cubeTransform);
			tmppnt.Z = 0d;
			double cosphong = tmppnt.DistanceSquaredTo(view.eyePosition);

			m_contourNodes[index].SetDoubleSidedTriangle(center, p0, p1, cosphong, GetCenter(center, p0, p1), false);
			m_contourNodes[index + 1].SetDoubleSidedTriangle(center, p1, p2, cosphong, GetCenter(center, p1, p2), false);
			m_contourNodes[index + 2].SetDoubleSidedTriangle(center, p2, p3, cosphong, GetCenter(center, p2, p3), false);
			m_contourNodes[index + 3].SetDoubleSidedTriangle(center, p3, p0, cosphong, GetCenter(center, p3, p0), false);
			if (ds.OwnerData.ContourData != null)
			{
				contourValues[1] = ds.OwnerData.ContourData[x, y];
				contourValues[2] = ds.OwnerData.ContourData[x + iw, y];
				contourValues[3] = ds.OwnerData.ContourData[x + iw, y + ih];
				contourValues[4] = ds.OwnerData.ContourData[x, y + ih];
				contourValues[0] = (contourValues[1] + contourValues[2] + contourValues[3] + contourValues[4]) * 0.25;
			}

			m_contourNodes[index].SortVerticesByDepth(ds.OwnerData.ContourData != null, contourValues[0], contourValues[1], contourValues[2]);
			m_contourNodes[index + 1].SortVerticesByDepth(ds.OwnerData.ContourData != null, contourValues[0], contourValues[2], contourValues[3]);
			m_contourNodes[index + 2].SortVerticesByDepth(ds.OwnerData.ContourData != null, contourValues[0], contourValues[3], contourValues[4]);
			m_contourNodes[index + 3].SortVerticesByDepth(ds.OwnerData.ContourData != null, contourValues[0], contourValues[4], contourValues[1]);
		}
	}

	/// <summary>
	/// Intersects two screen segments. It returns PointF.Empty when they are parallel or meet
	/// outside either segment. The point is built from the first segment's endpoints and Ub, and a
	/// real crossing at exactly (0,0) also reads as empty to callers that test IsEmpty.
	/// </summary>
	private PointF GetCross(float line1x1, float line1y1, float line1x2, float line1y2, float line2x1, float line2y1, float line2x2, float line2y2)
	{
		PointF res = PointF.Empty;
		float Ua = 0f, Ub = 0f;
		float denom = (line1y2 - line1y1) * (line2x1 - line2x2) - (line2y1 - line2y2) * (line1x2 - line1x1);
		float numA = (line1y2 - line1y1) * (line2x1 - line1x1) - (line2y1 - line1y1) * (line1x2 - line1x1);
		float numB = (line2y1 - line1y1) * (line2x1 - line2x2) - (line2y1 - line2y2) * (line2x1 - line1x1);
		if (denom != 0)
		{
			Ua = numA / denom;
			Ub = numB / denom;
			
			if (Ua <= 1 && Ua >= 0 && Ub >= 0 && Ub <= 1)
			{
				res.X = line1x1 + (line1x2 - line1x1) * Ub;
				res.Y = line1y1 + (line1y2 - line1y1) * Ub;
			}
		}
		return res;
	}

	/// <summary>
	/// Solves p1+s(p2-p1)=ln1+t(ln2-ln1) in XY by Cramer's rule and interpolates Z at the same s,
	/// which is not clamped. Example: p1=(0,0,0), p2=(2,0,4), ln1=(1,-1) and ln2=(1,1) give a=-4,
	/// b=-2 and s=0.5, so the point is (1,0,2).
	/// </summary>
	private DepthPoint GetCross3D(DepthPoint p1, DepthPoint p2, Vector4 ln1, Vector4 ln2)
	{
		DepthPoint ret = null;

		double ux = p2.X - p1.X;
		double uy = p2.Y - p1.Y;

		double vx = -(ln2.X - ln1.X);
		double vy = -(ln2.Y - ln1.Y);

		double wx = ln1.X - p1.X;
		double wy = ln1.Y - p1.Y;

		double a = ux * vy - vx * uy;
		double b = wx * vy - wy * vx;

		if (a != 0)
		{
			double s = b / a;
			double cx = p1.X + s * (p2.X - p1.X);
			double cy = p1.Y + s * (p2.Y - p1.Y);
			double cz = p1.Z + s * (p2.Z - p1.Z);
			ret = new DepthPoint();
			ret.X = cx;
			ret.Y = cy;
			ret.Z = cz;
		}
		return ret;
	}

	private enum CellSplit
	{
		None = 0,
		Horizontal = 1,
		Vertical = 2,
	}

	/// <summary>
	/// Tries the screen crossing of edges p1–p2 and p3–p4, then p1–p4 and p2–p3. A crossing point
	/// is mapped back through the inverse rotation, the axis scales and the cube box transform. The
	/// eye-target line through it is then met with the matching cell edge, and the result keeps the
	/// 2D screen coordinates.
	/// </summary>
	private DepthPoint GetPointPlaceCell(DepthPoint p1, DepthPoint p2, DepthPoint p3, DepthPoint p4, ref CellSplit pc)
	{
		DepthPoint ret = null;
		bool t0 = false;
		PointF p = GetCross(p1.ScreenX, p1.ScreenY, p2.ScreenX, p2.ScreenY, p3.ScreenX, p3.ScreenY, p4.ScreenX, p4.ScreenY);
		if (p.IsEmpty)
		{
			p = GetCross(p1.ScreenX, p1.ScreenY, p4.ScreenX, p4.ScreenY, p2.ScreenX, p2.ScreenY, p3.ScreenX, p3.ScreenY);
		}
		else
		{
			t0 = true;
		}
		if (!p.IsEmpty)
		{
			tmppnt_scale.X = p.X;
			tmppnt_scale.Y = p.Y;
			tmppnt_scale.Z = 0d;
			tmppnt_scale.Transform(view.inverseRotationTransform);
			tmppnt_scale.X /= view.XScale;
			tmppnt_scale.Y /= view.YScale;
			tmppnt_scale.Transform(view.cubeBoxTransform);
			if (t0)
			{
				pc = CellSplit.Vertical;
				ret = GetCross3D(p3, p4, view.eyeTarget, tmppnt_scale);
			}
			else
			{
				pc = CellSplit.Horizontal;
				ret = GetCross3D(p2, p3, view.eyeTarget, tmppnt_scale);
			}
			// GetCross3D returns null for parallel lines; the caller then uses the cell centre.
			if (ret != null)
			{
				ret.ScreenX = p.X;
				ret.ScreenY = p.Y;
			}
			else
			{
				pc = CellSplit.None;
			}
		}
		return ret;
	}

	/// <summary>
	/// When no crossing is found, uses the cell centre with its projected screen position. The
	/// split argument is left as the caller set it.
	/// </summary>
	private DepthPoint GetPoint(DepthPoint p1, DepthPoint p2, DepthPoint p3, DepthPoint p4, ref CellSplit pc)
	{
		DepthPoint ret = null;
		ret = GetPointPlaceCell(p1, p2, p3, p4, ref pc);
		if (ret == null)
		{
			ret = new DepthPoint();
			ret.X = (p1.X + p2.X) * 0.5;
			ret.Y = (p1.Y + p4.Y) * 0.5;
			ret.Z = (p1.Z + p2.Z + p3.Z + p4.Z) * 0.25;
			tmppnt.SetFrom(ret);
			tmppnt.Transform(view.projectionTransform);
			ret.ScreenX = (float)tmppnt.X;
			ret.ScreenY = (float)tmppnt.Y;
		}
		return ret;
	}

	/// <summary>
	/// Builds a four-triangle fan around pz. A Horizontal split fills only slots index and index+2,
	/// a Vertical split only index+1 and index+3, and the two remaining slots are not written here.
	/// The last argument is true whenever a split point was found.
	/// </summary>
	public void BuildCrossingCell(Chart3DDataSetGrid ds, int x, int y, int iw, int ih, int grid_maxwidth, int grid_maxheight, int index)
	{
		DepthPoint p1 = ((Chart3DDataSet)ds).GetPoint(x, y);
		DepthPoint p2 = ((Chart3DDataSet)ds).GetPoint(x + iw, y);
		DepthPoint p3 = ((Chart3DDataSet)ds).GetPoint(x + iw, y + ih);
		DepthPoint p4 = ((Chart3DDataSet)ds).GetPoint(x, y + ih);
		if (x + iw <= grid_maxwidth && y + ih <= grid_maxheight && !ds.IsHole(p2.Z) && !ds.IsHole(p4.Z) && !ds.IsHole(p3.Z) &&
			p2.Depth != float.MaxValue && p4.Depth != float.MaxValue && p3.Depth != float.MaxValue)
		{
			CellSplit pc = CellSplit.None;
			DepthPoint pz = GetPoint(p1, p2, p3, p4, ref pc);
			tmppnt.Set((p1.X + p2.X) / 2d, (p1.Y + p4.Y) / 2d, 0d);
			tmppnt.Transform(view.cubeTransform);
			tmppnt.Z = 0d;
			double area = tmppnt.DistanceSquaredTo(view.eyePosition);

			if (pc == CellSplit.None || pc == CellSplit.Horizontal)
			{
				m_contourNodes[index].SetDoubleSidedTriangle(pz, p1, p2, area, GetCenter(pz, p1, p2), pc != CellSplit.None);
				m_contourNodes[index + 2].SetDoubleSidedTriangle(pz, p3, p4, area, GetCenter(pz, p3, p4), pc != CellSplit.None);
			}
			if (pc == CellSplit.None || pc == CellSplit.Vertical)
			{
				m_contourNodes[index + 1].SetDoubleSidedTriangle(pz, p2, p3, area, GetCenter(pz, p2, p3), pc != CellSplit.None);
				m_contourNodes[index + 3].SetDoubleSidedTriangle(pz, p4, p1, area, GetCenter(pz, p4, p1), pc != CellSplit.None);
			}

			if (ds.OwnerData.ContourData != null)
			{
				contourValues[1] = ds.OwnerData.ContourData[x, y];
				contourValues[2] = ds.OwnerData.ContourData[x + iw, y];
				contourValues[3] = ds.OwnerData.ContourData[x + iw, y + ih];
				contourValues[4] = ds.OwnerData.ContourData[x, y + ih];
				contourValues[0] = (contourValues[1] + contourValues[2] + contourValues[3] + contourValues[4]) * 0.25;
			}

			m_contourNodes[index].SortVerticesByDepth(ds.OwnerData.ContourData != null, contourValues[0], contourValues[1], contourValues[2]);
			m_contourNodes[index + 1].SortVerticesByDepth(ds.OwnerData.ContourData != null, contourValues[0], contourValues[2], contourValues[3]);
			m_contourNodes[index + 2].SortVerticesByDepth(ds.OwnerData.ContourData != null, contourValues[0], contourValues[3], contourValues[4]);
			m_contourNodes[index + 3].SortVerticesByDepth(ds.OwnerData.ContourData != null, contourValues[0], contourValues[4], contourValues[1]);
		}
	}

	public static bool UseDepthSort = true;
	/// <summary>
	/// Shared by every instance. Reset allocates m_contourSquares only while this is true, so it
	/// must be set before Reset and kept unchanged through sorting, drawing and hit testing.
	/// </summary>
	public static bool UseContourStrips = false;
}
