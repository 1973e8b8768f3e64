/*
 * Handles columns for the table's vector collection: each hook passes the column position and
 * count to the cell and user-group collections as the column arguments, with a row band of zero.
 * Default sizing mode and split behaviour come from the owning table.
 */
using C1.TalreNex.Util;

namespace C1.TalreNex
{
	/// <summary>
	/// Represents the collection of columns of a table.
	/// </summary>
	internal class TableColCollection: TableVectorCollection
	{
		internal TableColCollection(): base()
		{
		}

		internal TableColCollection(RenderTable owner): base(owner)
		{
		}

		#region TableVectorCollection Members

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override void DeleteCells(int ordinal, int count)
		{
			// With a row count of 0, only columns are trimmed.
			Cells.Delete(ordinal, count, 0, 0);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override void DeleteUserCellGroups(int ordinal, int count)
		{
			UserGroups.Delete(ordinal, count, 0, 0);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override int GetMaxCell()
		{
			// Width equals MaxCol + 1 once overlapping cells are dropped, and this call also
			// resets the cell extent.
			return Cells.GetRightBottomBounds().Width;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override int GetMaxUserCellGroup()
		{
			return UserGroups.GetRightBottomBounds().Width;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override TableVector CreateVector(int ordinal)
		{
			return new TableCol(this, ordinal);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override void InsertCells(int ordinal, int count)
		{
			// Row 0 with a count of 0 adds 0 to every cell's row, so only the columns shift or
			// stretch.
			Cells.Insert(ordinal, count, 0, 0);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override void InsertUserCellGroups(int ordinal, int count)
		{
			UserGroups.Insert(ordinal, count, 0, 0);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected internal override TableSizingModeEnum GetDefaultSizingMode()
		{
			// The table's column sizing mode is used unless it is Default, in which case the
			// result is Fixed.
			if (Owner.ColumnSizingMode != TableSizingModeEnum.Default)
			{
				return Owner.ColumnSizingMode;
			}
			return TableSizingModeEnum.Fixed;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected internal override SplitBehaviorEnum GetDefaultSplitBehavior()
		{
			return Owner.ColsSplitBehavior;
		}
		#endregion
		public TableCol FindCol(int index)
		{
			return (TableCol)FindVector(index);
		}

		public override TableVectorGroupCollection Groups
		{
			get
			{
				return Owner.ColGroups;
			}
		}

		/// <summary>
		/// Represents TableCol collection elements.
		/// </summary>
		public TableCol this[int index]
		{
			// Reading by index goes through FindOrCreateVector, whereas FindCol uses FindVector.
			get { return (TableCol)FindOrCreateVector(index); }
		}
	}
}
