/*
 * Remembers one hover region of a view and repaints only what the mouse enters or leaves.
 * TryRegisterHit records a region when it holds the cursor, HandleMouse repaints the old region
 * once the pointer leaves it and then the first element the view finds under it, and ResetHover
 * clears the record.
 */
using System.Drawing;
using System.Windows.Forms;

using C1.Win.GaldaTia;
using C1.Win.GaldaTia.BaseGrid;

internal class HitTestTracker
{
	private C1.Win.GaldaTia.BaseGrid.View view;
	private ExportFormat hoverKind;
	private Rectangle hoverRect = Rectangle.Empty;
	private int hoverRow = -1;
	private int hoverColumn = -1;

	internal HitTestTracker(C1.Win.GaldaTia.BaseGrid.View view)
	{
		this.view = view;
	}

	/// <summary>
	/// Bounds are clipped to the data area, except that footers may extend below it. A later hit
	/// overwrites an earlier one.
	/// </summary>
	internal bool TryRegisterHit(ExportFormat kind, Rectangle bounds, int row, int column)
	{
		bool hit = false;
		Point point = Control.MousePosition;
		point = view.ToClientPoint(point);

		if (bounds.Right > view.DataRect.Right)
			bounds.Width = view.DataRect.Right - bounds.Left;
		if (kind != ExportFormat.Footer && bounds.Bottom > view.DataRect.Bottom)
			bounds.Height = view.DataRect.Bottom - bounds.Top;

		if (bounds.Contains(point))
		{
			hit = true;
			hoverRect = bounds;
			hoverKind = kind;
			hoverRow = row;
			hoverColumn = column;
		}
		return hit;
	}

	internal void HandleMouse(Point point)
	{
		// While the pointer stays inside the remembered region, nothing is repainted.
		if (hoverKind != ExportFormat.None && hoverRect.Contains(point))
			return;

		if (hoverKind != ExportFormat.None)
		{
			view.InvalidateRect(hoverRect);
			hoverKind = ExportFormat.None;
		}

		int row;
		if (view.TryGetRowRectAt(point, out row))
		{
			view.InvalidateRowRect(row);
			return;
		}

		int col;
		if ((col = view.GetColumnAtPoint2(point)) >= 0)
		{
			view.InvalidateRow(col);
			return;
		}

		if ((col = view.GetPrintColumnAtPoint(point)) >= 0)
		{
			view.InvalidateFooter(col);
			return;
		}

		// Cells are repainted only when their column shows button text or the pointer is on the
		// cell button.
		if (view.TryGetCellAt(point, out row, out col))
		{
			C1DisplayColumn column = view.DisplayColumns2[col];
			if (column.ButtonText)
			{
				view.InvalidateCell(row, col);
				return;
			}
			if (column.Button && view.IsPointOnButton(point, row, col))
				view.InvalidateCell(row, col);
		}
	}

	internal void ResetHover()
	{
		if (hoverKind != ExportFormat.None)
		{
			view.InvalidateRect(hoverRect);
			hoverKind = ExportFormat.None;
		}
	}
}
