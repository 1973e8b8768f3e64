/*
 * Finds the bar nearest a pixel, and a pixel anchor for each bar, from rectangles looked up in
 * barLayout by X value and series index. GetSymbolBounds supplies each rectangle. GetPixelPosition
 * places an anchor on it, and GetDistanceToBounds measures a pixel's gap to it. HitTestFocus scans
 * the points for the closest rectangle, then lets PointSets.HitTest replace that result. barLayout
 * must be set first: while it is null, every rectangle is empty and the per-point scan finds
 * nothing.
 */
using System;
using System.Drawing;
using C1.Win.C1Chart;

class BarHitTester : ChartPointMapper
{
	/// <summary>
	/// Rectangles grouped by X value, then searched by series index; while null, GetSymbolBounds
	/// returns RectangleF.Empty for every point.
	/// </summary>
	internal PieSliceGroups barLayout;
	#region ** constructor
	//--------------------------------------------------------------
	internal BarHitTester(ChartPanel panel, ChartGroup group) : base(panel, group)
	{
	}
	#endregion

	#region ** overrides
	//------------------------------------------------------------------
    private bool IsReversed
    {
        // A reversed primary Y axis moves the GetPixelPosition anchor to the opposite edge of the
        // bar.
        get { return Host.Model.PrimaryYAxis.Reversed; }
    }

	/// <summary>
	/// Anchors at the horizontal centre of the top edge, or the bottom edge when reversed. With
	/// swapped axes it anchors at the vertical centre of the right edge, or the left edge when
	/// reversed. For example, r = (10, 20, 5, 8), not swapped or reversed, gives (13, 20).
	/// </summary>
	public override Point GetPixelPosition(int index, int pointIndex)
	{
		Point p = EmptyPoint;
		RectangleF rect = this.GetSymbolBounds(index, pointIndex);
		Rectangle r = Rectangle.Round(rect);
		if (rect.Width > 0 && rect.Height > 0)
		{
			p = r.Location;
			if (SwapAxes)
			{
				// Adding 1 before halving rounds odd sizes up, so a height of 5 moves 3 pixels.
				p.Y += (r.Height + 1) / 2;
                if (!IsReversed) p.X = p.X + r.Width;
            }
			else
			{
				p.X += (r.Width + 1) / 2;
                if (IsReversed) p.Y = p.Y + r.Height;
            }
		}
		return p;
	}

	public override RectangleF GetSymbolBounds(int index, int pointIndex)
	{
		RectangleF r = RectangleF.Empty;
		DataPoint point = base.GetPointValue(index, pointIndex);
		if (!this.IsValidCoord(point))
			return r;
		if (barLayout == null)
			return r;
		double x = point.X;
		// Float X values go through RoundForDisplay before the lookup by value; failing either
		// lookup leaves the rectangle empty.
		if (this.GetSeries(index).X.DataType == typeof(float))
			x = C1ChartDataConverter.RoundForDisplay(x);
		PieSliceGroups.XGroup funnelIndex = barLayout.FindGroupByValue(x);
		if (funnelIndex != null)
		{
			PieSliceGroups.PointEntry funnelInfo = funnelIndex.FindPoint(index);
			if (funnelInfo != null)
				r = funnelInfo.Bounds;
		}
		return r;
	}

    /// <summary>
    /// Returns double.MaxValue for a bar without a rectangle, so such points can never win in
    /// HitTestFocus.
    /// </summary>
    private double GetDistanceToBounds(int XPixel, int YPixel, CoordinateFocusEnum coordinateFocus, int sIndex, int pIndex)
    {
        double fp = double.MaxValue;
        RectangleF startRect = GetSymbolBounds(sIndex, pIndex);
        if (startRect.IsEmpty)
            return fp;

        double dx = 0;
        double dy = 0;
        switch (coordinateFocus)
        {
            // Inside gives 0, level with one side gives the gap to that edge, and diagonal gives
            // the distance to the corner: rect (10, 20)-(30, 40) and pixel (4, 12) give dx 6, dy
            // 8, so 10.
            case CoordinateFocusEnum.XandYCoord:
                if (XPixel < startRect.Left)
                {
                    dx = startRect.Left - XPixel;
                    if (YPixel < startRect.Top)
                    {
                        dy = startRect.Top - YPixel;
                        fp = Math.Sqrt(dx * dx + dy * dy);
                    }
                    else if (YPixel > startRect.Bottom)
                    {
                        dy = YPixel - startRect.Bottom;
                        fp = Math.Sqrt(dx * dx + dy * dy);
                    }
                    else
                        fp = dx;
                }
                else if (XPixel > startRect.Right)
                {
                    dx = XPixel - startRect.Right;
                    if (YPixel < startRect.Top)
                    {
                        dy = startRect.Top - YPixel;
                        fp = Math.Sqrt(dx * dx + dy * dy);
                    }
                    else if (YPixel > startRect.Bottom)
                    {
                        dy = YPixel - startRect.Bottom;
                        fp = Math.Sqrt(dx * dx + dy * dy);
                    }
                    else
                        fp = dx;
                }
                else if (YPixel < startRect.Top)
                    fp = startRect.Top - YPixel;
                else if (YPixel > startRect.Bottom)
                    fp = YPixel - startRect.Bottom;
                else
                    fp = 0;
                break;
            // Only the pixel along the X axis counts, which is YPixel when swapped. Inside the
            // span gives 0, otherwise the smaller edge gap, so span 10..30 and pixel 35 give 5.
            case CoordinateFocusEnum.XCoord:
                // XandYCoord is invert situation
                if (SwapAxes)
                {
                    if (YPixel >= startRect.Top && YPixel <= startRect.Bottom)
                    {
                        dx = 0;
                        dy = 0;
                    }
                    else
                    {
                        dx = Math.Abs(YPixel - startRect.Top);
                        dy = Math.Abs(YPixel - startRect.Bottom);
                    }
                }
                else
                {
                    if (XPixel >= startRect.Left && XPixel <= startRect.Right)
                    {
                        dx = 0;
                        dy = 0;
                    }
                    else
                    {
                        dx = Math.Abs(XPixel - startRect.Left);
                        dy = Math.Abs(XPixel - startRect.Right);
                    }
                }
                if (dx < dy)
                    fp = dx;
                else
                    fp = dy;
                break;

            // Mirrors XCoord along the Y axis, which is XPixel when swapped.
            case CoordinateFocusEnum.YCoord:
                if (SwapAxes)
                {
                    if (XPixel >= startRect.Left && XPixel <= startRect.Right)
                    {
                        dx = 0;
                        dy = 0;
                    }
                    else
                    {
                        dx = Math.Abs(XPixel - startRect.Left);
                        dy = Math.Abs(XPixel - startRect.Right);
                    }
                }
                else
                {
                    if (YPixel >= startRect.Top && YPixel <= startRect.Bottom)
                    {
                        dx = 0;
                        dy = 0;
                    }
                    else
                    {
                        dx = Math.Abs(YPixel - startRect.Top);
                        dy = Math.Abs(YPixel - startRect.Bottom);
                    }
                }
                if (dx < dy)
                    fp = dx;
                else
                    fp = dy;
                break;
        }

        return fp;
    }
	//------------------------------------------------------------------
	public override bool HitTestFocus(int XPixel, int YPixel, CoordinateFocusEnum coordinateFocus,	ref int sIndex, out int pIndex, out int fp)
	{
		// A valid sIndex restricts the search to that series. sIndex and pIndex change only on a
		// hit; otherwise pIndex and fp stay -1.
		bool found = false;
		pIndex = -1;
		fp = -1;
		double minDist = double.MaxValue;
		double dist = 0;
		int sCount = SeriesItems.Count;
		int si = 0;
		int svIndex = -1;
		if (sIndex >= 0 && sIndex < sCount)
		{
			svIndex = si = sIndex;
			sCount = sIndex+1;
		}
		// Stacked shapes, multi-row non-stackable groups and cone or pyramid bars skip the
		// rectangle scan and depend on PointSets.HitTest alone.
		bool isStackedData = PointSets != null && PointSets.Count > 0 && PointSets[0] is PathShape;
		bool isGroupData = PointSets != null && PointSets.Count > 0 && this.Group.Bar.MultiRow && !this.Group.IsStackable;
		bool isCapeData = Group.Bar.Appearance == BarAppearanceEnum.Cone || Group.Bar.Appearance == BarAppearanceEnum.Pyramid;
		if (!isStackedData && !isGroupData && !isCapeData)
		{

			for (; si < sCount; si++) 
			{
				ChartDataSeries cds = SeriesItems[si];				
				DataPoint[] points = cds.PointData.GetPoints();
			    int count = points.Length;
				for (int i = 0; i < count; i++)
				{
					DataPoint pcd = points[i];
					// Hole points are skipped, and only a strictly smaller distance wins, so ties
					// keep the earlier point.
					if (!cds.IsHole(pcd.X) && !cds.IsHole(pcd.Y))
					{
						dist = this.GetDistanceToBounds(XPixel, YPixel, coordinateFocus, si, i);
						if (dist < minDist)
						{
							sIndex = si;
							pIndex = i;
							minDist = dist;
							found = true;
						}
					}
				}
			}
			if (found)
				fp = (int)Math.Round(minDist);
		}
		// Stacked bar focus
		if (PointSets != null && fp != 0)
		{
			// Runs unless the scan hit exactly, including when it was skipped and fp is still -1.
			// svIndex is -1 when no series was chosen, and minDist is double.MaxValue if nothing
			// was found.
			int si2 = svIndex;
			int pIndex2;
			int fp2;
			if (PointSets.HitTest(XPixel, YPixel, minDist, ref si2, out pIndex2, out fp2))
			{
				sIndex = si2;
				pIndex = pIndex2;
				fp = fp2;
				found = true;
			}
		}		
		return found;
	}
	#endregion
}
