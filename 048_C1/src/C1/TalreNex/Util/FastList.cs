/*
 * Keeps objects in ascending order under IComparable and finds them by binary search. IList.Add
 * inserts at the search position and refuses an item that compares equal, IList.Remove deletes
 * only an item it finds, and IndexOf returns the found index or -1. IList.Insert and the indexer
 * setter throw NotSupportedException. AddItem appends with no ordering, so the search only stays
 * correct if such items arrive already sorted.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace C1.TalreNex.Util
{
	internal class FastList : IList
	{
		/// <summary>
		/// Returns true with the index of the match, or false with the insertion point. For items
		/// 10, 20, 30 and value 25, index 1 moves low to 2, then index 2 moves high to 1, and the
		/// result is index 2.
		/// </summary>
		protected bool FindIndex(object value, out int index) {
			if (this.items.Count == 0) {
				index = 0;
				return false;
			}
			var low = 0;
			var high = this.items.Count - 1;
			int next;
			do {
				index = (high - low) / 2 + low;
				var comparison = ((IComparable)this.items[index]).CompareTo(value);
				if (comparison == 0)
				{
					return true;
				}
				if (comparison < 0)
				{
					low = index + 1;
				}
				else
				{
					high = index - 1;
				}
				next = low;
			} while (next <= high);
			index = low;
			return false;
		}

		protected int InsertSorted(IComparable value) {
			if (this.FindIndex(value, out var index))
			{
				throw new Exception("Same object already exists.");
			}
			this.Insert(index, value);
			return index;
		}

		protected void RemoveSorted(object value) {
			if (this.FindIndex(value, out var index))
			{
				this.RemoveAt(index);
			}
		}

		protected virtual void Insert(int index, object value) {
			this.items.Insert(index, value);
		}

		protected virtual void RemoveAt(int index)
		{
			this.items.RemoveAt(index);
		}

		protected List<object> Items => this.items;

		internal void AddItem(object value) {
			this.Items.Add(value);
		}

		public virtual void Clear()
		{
			this.items.Clear();
		}

		public int IndexOfItem(object value) {
			if (!this.FindIndex(value, out var index))
			{
				return -1;
			}
			return index;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		void ICollection.CopyTo(Array array, int index)
		{
			// Throws InvalidCastException unless the target array is an object array.
			this.items.CopyTo((object[])array, index);
		}

		int ICollection.Count => this.items.Count;

		bool ICollection.IsSynchronized => ((ICollection)this.items).IsSynchronized;

		object ICollection.SyncRoot => ((ICollection)this.items).SyncRoot;

		int IList.Add(object value) {
			return this.InsertSorted((IComparable)value);
		}

		void IList.Clear()
		{
			this.Clear();
		}

		/// <summary>
		/// Uses List.Contains, so it tests with Equals in a linear scan, unlike IndexOf, which
		/// matches by CompareTo.
		/// </summary>
		bool IList.Contains(object value)
		{
			return this.items.Contains(value);
		}

		int IList.IndexOf(object value) {
			return this.IndexOfItem(value);
		}

		void IList.Insert(int index, object value)
		{
			throw new NotSupportedException();
		}

		bool IList.IsFixedSize => false;

		bool IList.IsReadOnly => false;

		void IList.Remove(object value)
		{
			this.RemoveSorted(value);
		}

		void IList.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}

		object IList.this[int index]
		{
			get => this.items[index];
		    set => throw new NotSupportedException();
		}

		private List<object> items = new List<object>();
	}
}
