/*
 * Hit tests bars whose rectangles come from cellLayout, looked up by series and point index,
 * rather than from barLayout. GetSymbolBounds is virtual, so the inherited GetPixelPosition also
 * anchors on these rectangles. HitTestFocus measures with this class's own distance method and
 * scans every point, without the base class's hole checks or its stacked, grouped and cone gating.
 * It then lets PointSets.HitTest replace the result. cellLayout must be set first; while it is
 * null every distance is double.MaxValue and the scan finds nothing.
 */
using System;
using System.Drawing;
using C1.Win.C1Chart;

class LayoutHitTester : BarHitTester
{
	/// <summary>
	/// Source of every rectangle; while null, GetSymbolBounds returns an empty rectangle.
	/// </summary>
	internal CellHitList cellLayout;
	#region ** constructor
	//--------------------------------------------------------------
	internal LayoutHitTester(ChartPanel panel, ChartGroup group) : base(panel, group)
	{
	}
	#endregion

	#region ** overrides
	//------------------------------------------------------------------
	public override RectangleF GetSymbolBounds(int index, int pointIndex)
	{
		RectangleF r = Rectangle.Empty;
		if (this.cellLayout != null)
			r = this.cellLayout.FindBounds(index, pointIndex);
		return r;
	}

    /// <summary>
    /// Pixel gap from a point to its cell rectangle, 0 when covered along the focus axis.
    /// </summary>
    private double GetDistanceToBounds(int XPixel, int YPixel, CoordinateFocusEnum coordinateFocus, int sIndex, int pIndex)
    {
        double fp = double.MaxValue;
        RectangleF startRect = GetSymbolBounds(sIndex, pIndex);
        // Only a rectangle with all fields zero counts as missing; one with a position but no size
        // is still measured.
        if (startRect == RectangleF.Empty)
            return fp;

        double dx = 0;
        double dy = 0;
        switch (coordinateFocus)
        {
            // Inside gives 0, level with one side gives the edge gap, otherwise the corner
            // distance: 3 left of and 4 above a corner gives 5.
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
            // Measures along the X axis only, which is YPixel when swapped. Inside the span gives
            // 0, otherwise the smaller edge gap: span 10..30 and pixel 4 give 6.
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
	//------------------------------------------------------------------------
	public override bool HitTestFocus(int XPixel, int YPixel, CoordinateFocusEnum coordinateFocus,	ref int sIndex, out int pIndex, out int fp)
	{
		// A valid sIndex restricts the scan to that series. sIndex and pIndex change only on a
		// hit, and fp stays -1 when nothing is found.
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
		for (; si < sCount; si++) 
		{
			ChartDataSeries cds = SeriesItems[si];			
			// The point count comes from the series' point data, and every index is measured,
			// holes included; only a strictly smaller distance wins, so ties keep the first.
			int pCount = cds.PointData.GetPoints().Length;
			for (int i = 0; i < pCount; i++)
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
		// Rounds half to even, so 2.5 becomes 2.
		if (found)
			fp = (int)Math.Round(minDist);

		// Stacked bar focus
		if (PointSets != null && fp != 0)
		{
			// Runs unless the scan hit a cell exactly. svIndex passes the restricted series or -1,
			// and minDist passes the best distance so far; a hit here replaces the scan's result.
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
