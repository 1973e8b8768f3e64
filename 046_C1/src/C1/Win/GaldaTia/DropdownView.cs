using System.Drawing;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Split of a <see cref="C1TrueDBDropdown"/>: the row under the mouse or the matched row is
	/// highlighted by making it the current row.
	/// </summary>
	internal class DropdownView : Split
	{
		public DropdownView(BaseGrid.Frame f)
			: base(f)
		{
		}

		public DropdownView(BaseGrid.View other)
			: base(other)
		{
		}

		/// <summary>Highlights row (nothing for a negative row).</summary>
		internal void Highlight(int row)
		{
			if (row < 0)
				return;
			if (row != CurrentRow)
				MoveToRow(row, false);
			Grid.Invalidate();
		}

		/// <summary>Highlights the row at the client point x, y, if any.</summary>
		internal void HighlightAt(int x, int y)
		{
			int row;
			if (TryGetRowAtPoint(new Point(x, y), out row))
				Highlight(row);
		}

		/// <summary>Whether the client point x, y is on a data row.</summary>
		internal bool HitTestRow(int x, int y)
		{
			int row;
			return TryGetRowAtPoint(new Point(x, y), out row);
		}
	}
}
