/*
 * Tracks which drag-and-drop target the mouse is over inside one view, and repaints the areas it
 * leaves or enters. TryHit clips a candidate rectangle to the view's data area and tests it
 * against the current mouse position. On a hit it stores the rectangle, target and cell.
 * HandleClick and ReleaseHit read that stored state to invalidate the old highlight and clear the
 * target. HandleClick then invalidates whatever header, footer, selector or overlay cell lies
 * under the new point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.CybeLor;
using C1.Win.CybeLor.ListBase;
using View = C1.Win.CybeLor.ListBase.View;

internal class SplitDragTracker
{
	View parentView;
	DragDropTarget dragTarget;
	/// <summary>
	/// Clipped bounds of the last hit target, kept so the same area can be invalidated when the hit
	/// ends.
	/// </summary>
	Rectangle rectDrawn = Rectangle.Empty;
	int targetCol = -1;
	int targetRow = -1;
	internal SplitDragTracker(View parent) { parentView = parent; }

	/// <summary>
	/// The screen mouse position is converted to client coordinates before the test. A miss leaves
	/// any earlier stored hit untouched and returns false.
	/// </summary>
	internal bool TryHit(DragDropTarget target, Rectangle rect, int col, int row)
	{
		bool bRetVal = false;
		Point pt = Control.MousePosition;
		pt = parentView.PointToClientPoint(pt);

		// Clip to the data area, e.g. Left 200, Width 150 and DataArea.Right 300 gives Width 100.
		// Footer targets are clipped only on the right.
		if (rect.Right > parentView.DataArea.Right)
			rect.Width = parentView.DataArea.Right - rect.Left;
		if (target != DragDropTarget.Footer && rect.Bottom > parentView.DataArea.Bottom)
			rect.Height = parentView.DataArea.Bottom - rect.Top;

		if (rect.Contains(pt))
		{
			bRetVal = true;
			this.rectDrawn = rect;
			this.dragTarget = target;
			this.targetCol = col;
			this.targetRow = row;
		}

		return bRetVal;
	}

	internal void HandleClick(Point pt)
	{
		// take care of still within drag target
		if (dragTarget != DragDropTarget.None && rectDrawn.Contains(pt))
			return;

		if (dragTarget != DragDropTarget.None)
		{
			parentView.InvalidateRect(rectDrawn);
			dragTarget = DragDropTarget.None;
		}

		// check for matching drag target
		int col;
		int row;

		// Only the first matching area is invalidated, checked in this order: record selector,
		// header, footer, overlay cell.
		if (parentView.EnterKeyAction(pt, out row))
			parentView.InvalidateRecordSelector(row);
		else if ((col = parentView.GetHeaderColumnAt(pt)) >= 0)
			parentView.InvalidateHeader(col);
		else if ((col = parentView.GetFooterColumnAt(pt)) >= 0)
			parentView.InvalidateFooter(col);
		else if (parentView.HitTest(pt, out row, out col) && parentView.DisplayColumns2[col].IsOverlay)
			parentView.InvalidateCell(row, col);
	}

	internal void ReleaseHit()
	{
		if (dragTarget != DragDropTarget.None)
		{
			parentView.InvalidateRect(rectDrawn);
			dragTarget = DragDropTarget.None;
		}
	}
}
