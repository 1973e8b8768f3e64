/*
 * Hit tests high-low series, whose value arrays hold X at [0] and the two range ends at [1] and
 * [2]. GetPointValue reduces a point to X and the middle of its range. GetSymbolBounds builds a
 * pixel rectangle around that middle. HitTestFocus finds the closest displayed, visible point: in
 * pixels against the range segment for XandYCoord, and in data units against the coordinate under
 * the pixel for the single-axis focus modes, converted to pixels at the end.
 */
using System;
using System.Drawing;
using C1.Win.C1Chart;

class HiLoHitTester : ChartPointMapper
{
	#region ** constructor
	//--------------------------------------------------------------
	internal HiLoHitTester(ChartPanel panel, ChartGroup group) : base(panel, group)
	{
	}
	#endregion

	#region ** overrides
	//------------------------------------------------------------------
	public override DataPoint GetPointValue(int index, int pointIndex)
	{
		// Undisplayed series, or a hole in any of the first three values, give EmptyCoord.
		DataPoint p = EmptyCoord;
		ChartDataSeries cds = this.GetSeries(index);
		if (this.IsDisplayed(cds))
		{
			double[] dataValue = cds.GetValueArray(pointIndex);
			if (!cds.IsHole(dataValue[0]) && !cds.IsHole(dataValue[1]) && !cds.IsHole(dataValue[2]))
			{
				p.X = dataValue[0];
				p.Y = 0.5 * (dataValue[1] + dataValue[2]);
			}
		}
		return p;
	}

	public override RectangleF GetSymbolBounds(int index, int pointIndex)
	{
		RectangleF r = Rectangle.Empty;
		ChartDataSeries cds = this.GetSeries(index);
		if (this.IsDisplayed(cds))
		{
			double[] dataValue = cds.GetValueArray(pointIndex);
			if (!cds.IsHole(dataValue[0]) && !cds.IsHole(dataValue[1]) && !cds.IsHole(dataValue[2])) 
			{
				// caclculate rect
				int count = dataValue.Length;
				// Thickness starts at the line thickness. With more than three values it grows by
				// twice the symbol size for HiLoOpenClose (thickness 1, size 5 gives 11), and
				// becomes the symbol size otherwise.
				int closeSize = cds.LineStyle.Thickness;
				if (count > 3)
				{
					if (Group.ChartType.Equals(Chart2DTypeEnum.HiLoOpenClose))
						closeSize += 2 * cds.SymbolStyle.Size;
					else
						closeSize = cds.SymbolStyle.Size;
				}
				double x, y, width, height;	
				double v0 = dataValue[0], v1 = dataValue[1], v2 = dataValue[2];
				// On log axes non-positive values map to 0 before pixel scaling.
				if (LogScaleX)
					v0 = v0 > 0 ? ToAxisX(v0) : 0;
				if (LogScaleY)
				{
					v1 = v1 > 0 ? ToAxisY(v1) : 0;
					v2 = v2 > 0 ? ToAxisY(v2) : 0;
				}
				// Centred on the range's midpoint, spanning the rounded range along the value
				// axis: v1 10, v2 4 and ScaleY -2 give height 12.
				if (SwapAxes)
				{
					height = closeSize;
					width = Math.Round(Math.Abs((v1 - v2) * ScaleX));
					y = v0 * ScaleY + OffsetY;
					x = 0.5 * (v1 + v2) * ScaleX + OffsetX;
				}
				else
				{
					height = Math.Round(Math.Abs((v1 - v2) * ScaleY));
					width = closeSize;
					x = v0 * ScaleX + OffsetX;
					y = 0.5 * (v1 + v2) * ScaleY + OffsetY;
				}
				r = new RectangleF
					((float)(x - width / 2.0),
					(float)(y - height / 2.0),
					  (float)width,
					  (float)height);
			}
		}
		return r;
	}
	//------------------------------------------------------------------
	public override bool HitTestFocus(int XPixel, int YPixel, CoordinateFocusEnum coordinateFocus,	ref int sIndex, out int pIndex, out int fp)
	{
		bool found = false;
		pIndex = -1;
		fp = -1;
		// The data coordinate under the pixel is only needed for XCoord and YCoord.
		DataPoint fCoord = (coordinateFocus != CoordinateFocusEnum.XandYCoord) ? this.GetCoordAt(XPixel, YPixel) : DataPoint.Origin;
		double minDist = double.MaxValue;
		double dist = 0;
		int sCount = SeriesItems.Count;
		int si = 0;
		if (sIndex >= 0 && sIndex < sCount)
		{
			si = sIndex;
			sCount = sIndex+1;
		}
		for (; si < sCount; si++)
		{
			ChartDataSeries cds = SeriesItems[si];
			if (this.IsDisplayed(cds))
			{
				int pCount = cds.DataArrays.Count;
				for (int pi = 0; pi < pCount; pi++) 
				{
				    double[] dataValue = cds.GetValueArray(pi);
					// Needs three values without holes and a visible segment.
					if ((dataValue.Length > 2) && !cds.IsHole(dataValue[0]) && !cds.IsHole(dataValue[1]) && !cds.IsHole(dataValue[2]) && this.IsSegmentVisible(dataValue[0], dataValue[1], dataValue[2]))
					{
						switch (coordinateFocus)
						{
							// The range becomes a pixel segment for ComputeSegmentValue,
							// horizontal when axes are swapped.
							case CoordinateFocusEnum.XandYCoord:
								if (LogScaleX)
									dataValue[0] = dataValue[0] > 0 ? ToAxisX(dataValue[0]) : 0;
								if (LogScaleY)
								{
									dataValue[1] = dataValue[1] > 0 ? ToAxisY(dataValue[1]) : 0;
									dataValue[2] = dataValue[2] > 0 ? ToAxisY(dataValue[2]) : 0;
								}
								if (SwapAxes)
                    			{
									dataValue[0] = dataValue[0]*ScaleY + OffsetY;
									dataValue[1] = dataValue[1]*ScaleX + OffsetX;
									dataValue[2] = dataValue[2]*ScaleX + OffsetX;
                                    dist = ComputeSegmentValue(dataValue[1], dataValue[0], dataValue[2], dataValue[0], XPixel, YPixel);
                    			}
			                    else
			                    {
									dataValue[0] = dataValue[0]*ScaleX + OffsetX;
									dataValue[1] = dataValue[1]*ScaleY + OffsetY;
									dataValue[2] = dataValue[2]*ScaleY + OffsetY;
                                    dist = ComputeSegmentValue(dataValue[0], dataValue[1], dataValue[0], dataValue[2], XPixel, YPixel);
			                    }
								break;
							case CoordinateFocusEnum.XCoord:
								dist = Math.Abs(dataValue[0] - fCoord.X);
								break;
							// A Y inside the range, in either order, gives 0; otherwise the gap to
							// the nearer end.
							case CoordinateFocusEnum.YCoord:
								if (dataValue[2] <= fCoord.Y && fCoord.Y <= dataValue[1])
									dist = 0;
								else if (dataValue[1] <= fCoord.Y && fCoord.Y <= dataValue[2])
									dist = 0;
								else
								{
                                    double dist1 = Math.Abs(dataValue[1] - fCoord.Y);
									dist = Math.Abs(dataValue[2] - fCoord.Y);
                                    if (dist1 < dist)
                                        dist = dist1;
								}
							
								break;
						}
						if (dist < minDist)
						{
							sIndex = si;
							pIndex = pi;
							minDist = dist;
							found = true;
						}
					}
				}
			}
		}
		if (found)
		{
	        // Single-axis distances are data units, so they are scaled by that axis's pixel scale:
	        // 0.5 with ScaleX 40 gives 20.
	        switch (coordinateFocus)
            {
                case CoordinateFocusEnum.XCoord:
                    if (SwapAxes)
						minDist = Math.Abs(ScaleY * minDist);
					else
						minDist = Math.Abs(ScaleX * minDist);
		            break;
                case CoordinateFocusEnum.YCoord:
                    if (SwapAxes)
						minDist = Math.Abs(ScaleX * minDist);
					else
						minDist = Math.Abs(ScaleY * minDist);
		            break;
			}
			fp = (int)Math.Round(minDist);
		}
		return found;
	}
	#endregion
}
