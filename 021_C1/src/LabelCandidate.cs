using System;
using System.Drawing;

/// <summary>
/// A label of a given size that the label arranger can place around its anchor point. The
/// placement picks the side; the "Outer" placements keep the offset between anchor and label.
/// </summary>
internal class LabelCandidate
{
	internal Point Anchor;
	internal Size Size;
	internal int Offset;
	internal LabelPlacement Placement = LabelPlacement.Top2;
	internal int Conflicts;
	internal int SeriesIndex = -1;
	internal int PointIndex = -1;
	internal bool IsHidden;
	/// <summary>The object the label belongs to.</summary>
	internal object Tag;
	/// <summary>Offset given by the chart labels' arrangement settings.</summary>
	internal int m_ClippingMethod;
	/// <summary>Text to give back to the label after arranging; null keeps the label's text.</summary>
	internal string m_addtionalPointer;

	internal LabelCandidate(Point anchor, Size size, int offset)
	{
		Anchor = anchor;
		Size = size;
		Offset = offset;
		m_ClippingMethod = offset;
	}

	internal LabelCandidate(Point anchor, Size size, string text)
	{
		Anchor = anchor;
		Size = size;
		m_addtionalPointer = text;
	}

	/// <summary>
	/// Rectangle the label takes at its current placement.
	/// </summary>
	internal Rectangle Bounds
	{
		get
		{
			int w = Size.Width, h = Size.Height;
			int gap = 0;
			LabelPlacement p = Placement;
			switch (p)
			{
				case LabelPlacement.CenterOuter: p = LabelPlacement.Center2; gap = Offset; break;
				case LabelPlacement.TopOuter: p = LabelPlacement.Top2; gap = Offset; break;
				case LabelPlacement.BottomOuter: p = LabelPlacement.Bottom2; gap = Offset; break;
				case LabelPlacement.LeftOuter: p = LabelPlacement.Left2; gap = Offset; break;
				case LabelPlacement.RightOuter: p = LabelPlacement.Right2; gap = Offset; break;
				case LabelPlacement.TopLeftOuter: p = LabelPlacement.TopLeft2; gap = Offset; break;
				case LabelPlacement.TopRightOuter: p = LabelPlacement.TopRight2; gap = Offset; break;
				case LabelPlacement.BottomLeftOuter: p = LabelPlacement.BottomLeft; gap = Offset; break;
			}
			int x = Anchor.X - w / 2, y = Anchor.Y - h / 2;
			switch (p)
			{
				case LabelPlacement.Top2: y = Anchor.Y - gap - h; break;
				case LabelPlacement.Bottom2: y = Anchor.Y + gap; break;
				case LabelPlacement.Left2: x = Anchor.X - gap - w; break;
				case LabelPlacement.Right2: x = Anchor.X + gap; break;
				case LabelPlacement.TopLeft2: x = Anchor.X - gap - w; y = Anchor.Y - gap - h; break;
				case LabelPlacement.TopRight2: x = Anchor.X + gap; y = Anchor.Y - gap - h; break;
				case LabelPlacement.BottomLeft: x = Anchor.X - gap - w; y = Anchor.Y + gap; break;
				case LabelPlacement.Center2: y -= gap; break;
			}
			return new Rectangle(x, y, w, h);
		}
	}

	internal bool CoversAnchorOf(LabelCandidate other)
	{
		return Bounds.Contains(other.Anchor);
	}

	internal bool IntersectsLabel(LabelCandidate other)
	{
		return Bounds.IntersectsWith(other.Bounds);
	}

	/// <summary>
	/// Outlines the label's rectangle; hidden labels are not drawn.
	/// </summary>
	internal void Draw(Graphics g)
	{
		if (!IsHidden)
			g.DrawRectangle(Pens.Black, Bounds);
	}
}
