/*
 * Keeps a table's cells in the order TableCell's comparison gives (row, then column) and tracks
 * MaxRow and MaxCol as the extent that all cells cover. The row/column indexer returns a cell or
 * inserts a new one at the position FindPosition reports, so reading it can add cells. Insert and
 * Delete shift, stretch or drop cells when columns or rows are added or removed, and they update
 * the extent as they go. BuildVisibleCellsList skips cells that overlap earlier ones and resets
 * the extent to the cells it keeps.
 */
using System;
using C1.TalreNex.Util;
using System.Collections.Generic;

namespace C1.TalreNex
{
	/// <summary>
	/// Represents a collection of cells inside a table.
	/// </summary>
	[ClassSerialization(true)]
	internal class TableCellCollection: FastList, IDesignTimeParent
	{
		private int _maxCol;
		private int _maxRow;
		private RenderTable _owner;

		internal TableCellCollection()
		{
		}

		internal TableCellCollection(RenderTable owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// Each new cell is created at the source cell's position, which raises the extent, and
		/// then copies spans and content. The source extent is copied last because the span copies
		/// do not update it.
		/// </summary>
		internal void AssignFrom(TableCellCollection source, bool assignDataBinding, bool assignChildren, bool assignAnchors, bool assignHyperlink)
		{
			Clear();
			foreach (TableCell sourceCell in source)
			{
				TableCell c = new TableCell(this, sourceCell.Row, sourceCell.Col);
				c.AssignFrom(sourceCell, assignDataBinding, assignChildren, assignAnchors, assignHyperlink);
				Items.Add(c);
			}
			_maxCol = source._maxCol;
			_maxRow = source._maxRow;
		}

		/// <summary>
		/// An empty collection gives 0 and 0, the same result as one cell at [0, 0].
		/// </summary>
		internal void RecalcMaxColRow()
		{
			_maxRow = 0;
			_maxCol = 0;
			foreach (TableCell c in Items)
			{
				_maxCol = Math.Max(_maxCol, c.LastCol);
				_maxRow = Math.Max(_maxRow, c.LastRow);
			}
		}

		/// <summary>
		/// The extent is rebuilt from the cells that survive. When ExcludeRectangleRegion returns
		/// true, the cell keeps the adjusted rectangle; otherwise its content is detached from the
		/// table and the cell is removed. The index advances only for survivors, because RemoveAt
		/// shifts the next cell into the same slot.
		/// </summary>
		internal void Delete(int col, int colCount, int row, int rowCount)
		{
			int index = 0;
			_maxCol = 0;
			_maxRow = 0;
			while (index < Count)
			{
				TableCell c = this[index];
				System.Drawing.Rectangle b = c.Bounds;
				if (ConversionHelpers.ExcludeRectangleRegion(ref b, col, colCount, row, rowCount))
				{
					c.ColInt = b.Left;
					c.RowInt = b.Top;
					c.SpanColsInt = b.Width;
					c.SpanRowsInt = b.Height;
					_maxCol = Math.Max(_maxCol, c.LastCol);
					_maxRow = Math.Max(_maxRow, c.LastRow);
					index++;
				}
				else
				{
					c.RenderObject = null;
					Items.RemoveAt(index);
				}
			}
		}

		/// <summary>
		/// Cells that end before the insertion point stay in place, a cell that starts before it
		/// and reaches it grows, and cells that start at or after it move. Example: inserting 2
		/// columns at 3 stretches a cell covering columns 1-4 to span 6 and moves a cell at column
		/// 3 to column 5.
		/// </summary>
		internal void Insert(int col, int colCount, int row, int rowCount)
		{
			foreach (TableCell c in Items)
			{
				if (c.LastCol >= col)
				{
					if (c.Col < col)
					{
						c.SpanColsInt += colCount;
					}
					else
					{
						c.ColInt += colCount;
					}
					_maxCol = Math.Max(_maxCol, c.LastCol);
				}
				if (c.LastRow >= row)
				{
					if (c.Row < row)
					{
						c.SpanRowsInt += rowCount;
					}
					else
					{
						c.RowInt += rowCount;
					}
					_maxRow = Math.Max(_maxRow, c.LastRow);
				}
			}
		}

		/// <summary>
		/// Keeps each cell whose area in flags is still free, in list order, and marks that area; a
		/// cell at [1, 1] is skipped if an earlier cell at [0, 0] spans 2×2. The flags array is
		/// sized from the current extent, so the extent must already cover every cell. With no
		/// cells, flags is null and the list is empty.
		/// </summary>
		internal List<TableCell> BuildVisibleCellsList(out bool[,] flags)
		{
			List<TableCell> res = new List<TableCell>();
			flags = null;
			if (Count == 0)
			{
				return res;
			}
			flags = new bool[_maxRow + 1, _maxCol + 1];
			TableCell f = this[0];
			res.Add(f);
			_maxCol = f.LastCol;
			_maxRow = f.LastRow;
			for (int row = f.Row; row <= f.LastRow; row++)
			{
				for (int col = f.Col; col <= f.LastCol; col++)
				{
					flags[row, col] = true;
				}
			}
			for (int index = 1; index < Count; index++)
			{
				f = this[index];
				bool overlaps = false;
				for (int row = f.Row; row <= f.LastRow && !overlaps; row++)
				{
					for (int col = f.Col; col <= f.LastCol; col++)
					{
						if (flags[row, col])
						{
							overlaps = true;
							break;
						}
					}
				}
				if (overlaps)
				{
					continue;
				}
				res.Add(f);
				_maxCol = Math.Max(_maxCol, f.LastCol);
				_maxRow = Math.Max(_maxRow, f.LastRow);
				for (int row = f.Row; row <= f.LastRow; row++)
				{
					for (int col = f.Col; col <= f.LastCol; col++)
					{
						flags[row, col] = true;
					}
				}
			}
			return res;
		}

		internal int Count
		{
			get
			{
				return Items.Count;
			}
		}

		internal TableCell this[int index]
		{
			get { return (TableCell)Items[index]; }
		}

		internal int MaxCol
		{
			get
			{
				return _maxCol;
			}
			set
			{
				_maxCol = value;
			}
		}
		internal int MaxRow
		{
			get
			{
				return _maxRow;
			}
			set
			{
				_maxRow = value;
			}
		}

		/// <summary>
		/// Returns null for a missing cell instead of creating one.
		/// </summary>
		public TableCell FindCell(int row, int col)
		{
			int index = IndexOfItem(new System.Drawing.Point(col, row));
			if (index == -1)
			{
				return null;
			}
			return this[index];
		}

		/// <summary>
		/// Rebuilds the extent as a side effect and returns counts, not indexes: MaxCol 4 gives
		/// width 5.
		/// </summary>
		public System.Drawing.Size GetRightBottomBounds()
		{
			bool[,] flags;
			BuildVisibleCellsList(out flags);
			return new System.Drawing.Size(_maxCol + 1, _maxRow + 1);
		}

		public void AssignFrom(TableCellCollection source)
		{
			AssignFrom(source, true, true, true, true);
		}

		/// <summary>
		/// Gets the render table.
		/// </summary>
		public RenderTable Owner
		{
			get
			{
				return _owner;
			}
		}
		/// <summary>
		/// A missing cell is created and inserted at the ordinal FindPosition reports.
		/// </summary>
		public TableCell this[int row, int col]
		{
			get
			{
				int ordinal;
				if (FindPosition(new System.Drawing.Point(col, row), out ordinal))
				{
					return this[ordinal];
				}
				TableCell c = new TableCell(this, row, col);
				Items.Insert(ordinal, c);
				return c;
			}
		}

		#region IDesignTimeParent members
		void IDesignTimeParent.SetParent(object parent)
		{
		}
		/// <summary>
		/// Deserialized cells set their fields directly and do not raise the extent, so it is
		/// recomputed here.
		/// </summary>
		void IDesignTimeParent.AfterDeserialization(DocumentWriterBase serializer)
		{
			RecalcMaxColRow();
		}
		string IDesignTimeParent.Text
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
		#endregion
	}
}
