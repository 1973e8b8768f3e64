namespace C1.Win.C1Chart3D
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Windows.Forms;
	using System.Drawing.Design;

	/// <summary>
	/// Represents the collection of contour levels at which lines are drawn in <see cref="Chart3DContour"/> charts.
	/// </summary>
	[Editor(typeof(Chart3DContourLevelsCollectionEditor), typeof(UITypeEditor))]
	public class Chart3DContourLevelsCollection : CollectionBase
	{
		#region ** fields
		internal Chart3DContour Contour;
		/// <summary>
		/// The flag is inverted: false means the list must be sorted, and true means it is sorted.
		/// </summary>
		private bool _needSort = true;
		#endregion
		#region ** internal stuffs
		/// <summary>
		/// Sorts only when a change has marked the list with false, then marks it sorted. The sort
		/// relies on Chart3DContourLevel comparing through its default comparer.
		/// </summary>
		internal void EnsureSorted()
		{
			if (!_needSort)
			{
				InnerList.Sort();
				_needSort = true;
			}
		}
        /// <summary>
        /// A level whose value changes may now be out of order, so the list is marked for sorting.
        /// </summary>
        private void InternalAdd_Changed(object sender, EventArgs e)
		{
			_needSort = false;
            this.NotifyChanged();
		}
        internal void NotifyChanged()
        {
            if (this.Contour != null)
                this.Contour.NotifyChanges();
        }
		#endregion
		#region ** constructor
		/// <summary>
		/// Initializes a new instance of the Chart3DContourLevelsCollection class.
		/// </summary>
		[ Browsable(false) ]
		[ EditorBrowsable(EditorBrowsableState.Never) ] 
		public Chart3DContourLevelsCollection()
		{
		}
		#endregion
		#region ** object model

		/// <summary>Gets a <see cref="Chart3DContourLevel"/> from Chart3D at a specific index.</summary>
		/// <param name="i">Index of the levels to be returned.</param>
		/// <returns>The <see cref="Chart3DContourLevel"/> at the specified index.</returns>
		public Chart3DContourLevel this[int i]
		{
			get 
			{
				return (Chart3DContourLevel)List[i];
			}
		}

		/// <summary>
		/// Appends a level to the collection.
		/// </summary>
		/// <param name="level">The contour level to be added to the collection.</param>
		public int Add(Chart3DContourLevel level) 
		{
			// Appending a level object marks the list for sorting but raises no change
			// notification, and it leaves auto distribution as it is.
			int pos = this.List.Add(level);
			_needSort = false;
			return pos;
		}
		/// <summary>
		/// Appends a value to the collection.
		/// </summary>
		/// <param name="value">The value of the contour level to be added to the collection.</param>
		public int Add(double value)
		{
			// Adding a raw value means the levels are now chosen by hand, so automatic
			// distribution is switched off.
			int pos = this.Add(new Chart3DContourLevel(value));
            if (this.Contour != null)
                this.Contour.autoDistribution = false;
			_needSort = false;
            this.NotifyChanged();
			return pos;
		}
		/// <summary>
		/// Removes a value from the collection.
		/// </summary>
		/// <param name="value">The value of the contour level to be removed from the collection.</param>
		public void Remove(double value)
		{
			// Matching uses exact double equality and removes only the first match. A value with
			// no match leaves the collection and the auto distribution setting unchanged.
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Level == value)
				{
					this.RemoveAt(i);
                    if (this.Contour != null)
                        this.Contour.autoDistribution = false;
					_needSort = false;
                    this.NotifyChanged();
					return;
				}
			}
		}
		#endregion
		#region ** internal
		/// <summary>
		/// Appends a <see cref="Chart3DContourLevel"/> array to the end of the collection.
		/// </summary>
		/// <remarks>
		/// This internal method should not be accessible to the user (interfaces members only).
		/// </remarks>
		internal void AddRange(double[] items)
		{
			// Goes through the level Add overload, so each item is hooked and the list is marked
			// for sorting, but there is no notification and auto distribution is untouched.
			foreach (double val in items)
			{
				this.Add(new Chart3DContourLevel(val));
			}
		}
        /// <summary>
        /// Returns null when levels are distributed automatically or when no contour owns the
        /// collection. Otherwise it returns the levels in stored order, without sorting.
        /// </summary>
        internal double[] GetManualLevels()
        {
            if (this.Contour == null)
                return null;

            if (this.Contour.AutoDistribution)
            {
                return null;
            }
            double[] items = new double[Count];
			for (int i = 0; i < Count; i++)
			{
				items[i] = this[i].Level;
			}
            return items;
        }
        /// <summary>
        /// Levels are returned in ascending order because the list is sorted first.
        /// </summary>
        internal double[] GetLevels()
        {
			EnsureSorted();

			double[] items = new double[Count];
			for (int i = 0; i < Count; i++)
			{
				items[i] = this[i].Level;
			}
            return items;
        }
        /// <summary>
        /// The caller's array is reused when its length already equals Count; otherwise a new array
        /// is allocated. Either way, the returned array is the one to use.
        /// </summary>
        internal double[] CopyLevels(double[] items)
        {
			EnsureSorted();

			int count = Count;
			if (items == null || items.Length != count)
				items = new double[count];
			for (int i = 0; i < count; i++)
			{
				items[i] = this[i].Level;
			}
            return items;
        }
		#endregion
		#region ** Colleciton  members

		/// <summary>
		/// Performs additional custom processes after inserting a new element into the <see cref="CollectionBase"/> instance.
		/// </summary>
		/// <param name="index">The zero-based index at which to insert value.</param>
		/// <param name="value">The new value of the element at index.</param>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			// Each inserted level reports its own value changes, which triggers re-sorting and
			// notification.
			if (value is Chart3DContourLevel)
				((Chart3DContourLevel)value).Changed += new EventHandler(this.InternalAdd_Changed);
		}
		#endregion

		#region ** Collection interfaces members
		#region ** IList implementation
        /// <summary>Determines whether a <see cref="Chart3DContourLevel"/> is in the collection.</summary>
        /// <param name="lvl">The Chart3D to locate in the collection.</param>
        /// <returns>True if the level is found in the collection. False otherwise.</returns>
        public bool Contains(Chart3DContourLevel lvl)
		{
			return this.List.Contains(lvl);
		}

		/// <summary>Copies all the elements in the collection to a one-dimensional array, starting at the specified index.</summary>
		/// <param name="array">One-dimensional array that is the destination of the elements copied from collection. The array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index of the array at which copying begins.</param>
		public void CopyTo(Chart3DContourLevel[] array, int index)
		{
			this.List.CopyTo(array, index);
		}

		/// <summary>Returns the index of a specific <see cref="Chart3DContourLevel"/> level.</summary>
		/// <param name="lvl">The <see cref="Chart3DContourLevel"/> element to locate.</param>
		/// <returns>The zero-based index of the element or -1 if not found.</returns>
		public int IndexOf(Chart3DContourLevel lvl)
		{
			return this.List.IndexOf(lvl);
		}

		/// <summary>Removes the first occurrence of a specific level from the collection.</summary>
		/// <param name="lvl">The <see cref="Chart3DContourLevel"/> element to remove from the collection.</param>
		public void Remove(Chart3DContourLevel lvl)
		{
			// Removing keeps the order intact, yet the list is still marked for sorting.
			List.Remove(lvl);
			_needSort = false;
		}
		/// <summary>Inserts an element into the collection at the specified index.</summary>
		/// <param name="index">The zero-based index at which the level should be inserted.</param>
		/// <param name="lvl">The <see cref="Chart3DContourLevel"/> object to insert. The value can be null.</param>
		public void Insert(int index, Chart3DContourLevel lvl) 
		{
			// An insert at an arbitrary index can break the order, so the list is marked for
			// sorting.
			this.List.Insert(index, lvl);
			_needSort = false;
		}
		#endregion
		#endregion
	}
}
