namespace C1.Win.CybeLor
{
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// One pane of the list as the public object model shows it (the frame's Splits); it is a
	/// <see cref="ListBase.View"/>, and the layouts name it as the merge view.
	/// </summary>
	public class Split : ListBase.View
	{
		internal Split()
		{
		}

		internal Split(ListBase.Frame frame) : base(frame)
		{
		}

		internal Split(ListBase.View other) : base(other)
		{
		}

		/// <summary>
		/// Gets the columns that this split shows.
		/// </summary>
		[Browsable(false)]
		public C1DisplayColumnCollection DisplayColumns
		{
			get { return DisplayColumns2; }
		}

		/// <summary>The columns as a layout stores them.</summary>
		internal virtual C1DisplayColumnCollection internalCols
		{
			get { return DisplayColumns2; }
			set { DisplayColumns2 = value; }
		}

		/// <summary>The record selector width that the split returns to when it is reset.</summary>
		internal virtual int DefRecSelWidth
		{
			get { return DefaultRecordWidth; }
			set { DefaultRecordWidth = value; }
		}

		/// <summary>
		/// Finds the column whose filter cell holds the point; a split without a filter bar has none.
		/// </summary>
		protected virtual bool FilterColumnAt(Point p, out int index)
		{
			index = -1;
			return false;
		}

		/// <summary>The filter cell of a column; empty for a split without a filter bar.</summary>
		protected virtual Rectangle getFilterRect(int column)
		{
			return Rectangle.Empty;
		}
	}
}
