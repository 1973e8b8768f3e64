using System;
using System.Collections;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Collection of the indices of the selected rows.
	/// </summary>
	public class SelectedRowCollection : CollectionBase 
	{
		private ListBase.Frame _frame;
		private bool _add = true;

		/// <summary>
		/// Copies the owner frame and the row indices; notifications from the copy go to the same
		/// list.
		/// </summary>
		internal SelectedRowCollection(SelectedRowCollection srcoll)
		{
			_frame = srcoll._frame;
			InnerList.AddRange( srcoll.InnerList );
		}

		internal SelectedRowCollection(ListBase.Frame frame)
		{
			_frame = frame;
		}

		/// <summary>
		/// Gets or sets the index of the selected row.
		/// </summary>
		public int this[int index]
		{
			get { return (int)InnerList[index]; }
			set { InnerList[index] = value; }
		}

		/// <summary>
		/// With clearAdd false the clear raises no change notification; the flag is set back to
		/// true afterwards, so later calls notify again.
		/// </summary>
		internal void ClearSilently(bool clearAdd)
		{
			_add = clearAdd;
			Clear();
			_add = true;
		}

		/// <summary>
		/// Removes all the objects from the CollectionBase instance.
		/// </summary>
		public void Clear()
		{
			// The old rows are copied first because base.Clear empties InnerList before any row
			// can be reported.
			ArrayList removed = (ArrayList)InnerList.Clone();
			base.Clear();

			// While the frame is updating, or when a silent call turned _add off, removed rows are
			// dropped without a notice.
			if( !_frame.IsUpdating && _add )
			{
				for( int l=0; l<removed.Count; l++ )
				{
					int row = (int)removed[l];
					_frame.Layout.NotifyItemRemoved(row);
				}
			}
		}

		internal void RemoveAtSilently(int index, bool state)
		{
			_add = state;
			RemoveAt(index);
			_add = true;
		}

		/// <summary>
		/// Removes the element at the specified index
		/// </summary>
		public new void RemoveAt(int index)
		{
			// The row value is read before removal, since the index no longer refers to it
			// afterwards.
			int row = this[index];
			base.RemoveAt (index);
			if( !_frame.IsUpdating && _add )
				_frame.Layout.NotifyItemRemoved(row);
		}

		internal int AddSilently(int row, bool state)
		{
			_add = state;
			int result = Add(row);
			_add = true;
			return result;
		}

		/// <summary>
		/// Adds an item to the collection
		/// </summary>
		/// <returns>The position into which the new element was inserted</returns>
		public int Add(int row)
		{
			// Rows outside 0 to frame.Count - 1, or a collection without a frame, are ignored and
			// -1 is returned; duplicates are not checked.
			if( _frame == null || (row < 0 || row >= _frame.GetRowCount()) )
				return -1;

			int result = InnerList.Add(row);
			if( !_frame.IsUpdating && _add )
				_frame.Layout.NotifyItemRemoved(row);
			return result;
		}

		internal void InsertSilently(int index, int row, bool state)
		{
			_add = state;
			Insert(index, row);
			_add = true;
		}

		/// <summary>
		/// Inserts an element into the CollectionBase instance at the specified index.
		/// </summary>
		public new void Insert(int index, int row)
		{
			// An out-of-range row is silently ignored, the same rule Add uses.
			if( _frame == null || (row < 0 || row >= _frame.GetRowCount()) )
				return;

			InnerList.Insert(index, row);
			if( !_frame.IsUpdating && _add )
				_frame.Layout.NotifyItemRemoved(row);
		}

		/// <summary>
		/// Adds rows with no range check and no notification.
		/// </summary>
		internal void AddRange(ICollection rows)
		{
			InnerList.AddRange( rows );
		}

		/// <summary>
		/// Searches for the specified Object and returns the zero-based index of the first occurrence within the entire CollectionBase.
		/// </summary>
		public int IndexOf(int row)
		{
			return InnerList.IndexOf(row);
		}

		/// <summary>
		/// Determines whether an element is in the CollectionBase instance.
		/// </summary>
		public bool Contains(int row)
		{
			return InnerList.Contains(row);
		}
	}
}
