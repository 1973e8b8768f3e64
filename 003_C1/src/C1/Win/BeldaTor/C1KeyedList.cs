using System;
using System.Collections.Generic;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// Implements simple list of items that uses keys .
	/// </summary>
	/// <typeparam name="TKey">Key type.</typeparam>
	/// <typeparam name="TItem">Item type.</typeparam>
	public class C1KeyedList<TKey, TItem> : IList<TItem> where TKey : IComparable<TKey> where TItem : IC1KeyedItem<TKey>
	{
		#region ** fields

		/// <summary>
		/// Kept sorted ascending by each item's key with no two keys equal; every lookup relies on
		/// this order, which is why Insert and the indexer setter are refused.
		/// </summary>
		private List<TItem> _innerList = new List<TItem>();

		#endregion

		#region ** private methods

		private bool _BinarySearch(TKey key, out int index)
		{
			if (_innerList.Count <= 0)
			{
				// Empty list: insertion point is 0.
				index = 0;
				return false;
			}
			int lower = 0;
			int upper = _innerList.Count - 1;
			do
			{
				// Midpoint computed as offset from lower so lower + upper cannot overflow.
				index = (upper - lower) / 2 + lower;
				// Item key compared to the sought key; negative means the item sorts before it, so
				// search moves right.
				int compare = _innerList[index].GetKey().CompareTo(key);
				if (compare == 0)
				{
					return true;
				}
				else if (compare < 0)
				{
					lower = index + 1;
				}
				else
				{
					upper = index - 1;
				}
			}
			while (lower <= upper);
			// On a miss, lower is the insertion point that keeps order, e.g. keys 1,3,5 searched
			// for 4 give index 2.
			index = lower;
			return false;
		}

		#endregion

		#region ** public methods

		/// <summary>
		/// Gets item by its inmdex.
		/// </summary>
		/// <param name="index">Item's inmdex.</param>
		/// <returns>Item.</returns>
		public TItem GetByIndex(int index)
		{
			return _innerList[index];
		}

		/// <summary>
		/// Finds required item and returns it index in list.
		/// </summary>
		/// <param name="item">Item to find.</param>
		/// <returns>Item index. Returns -1 if item not found.</returns>
		public int IndexOf(TItem item)
		{
			int result;
			// Matches by key only, so a different item with an equal key reports that key's index.
			if (_BinarySearch(item.GetKey(), out result))
			{
				return result;
			}
			return -1;
		}

		/// <summary>
		/// Adds new item to list and returns its index.
		/// </summary>
		/// <param name="item">Item to add.</param>
		/// <returns>Added item index.</returns>
		public int Add(TItem item)
		{
			int index;
			// A hit means the key is already present; duplicates would break the binary search.
			if (_BinarySearch(item.GetKey(), out index))
			{
				throw new Exception(string.Format("Value with key [{0}] already exists.", item.GetKey()));
			}
			// Inserting at the search's insertion point keeps the list sorted.
			_innerList.Insert(index, item);
			return index;
		}

		/// <summary>
		/// Clears list.
		/// </summary>
		public void Clear()
		{
			_innerList.Clear();
		}

		/// <summary>
		/// Searches item by key and returns true if found.
		/// </summary>
		/// <param name="key">Item key.</param>
		/// <param name="item">Returned item.</param>
		/// <returns>True if item was found, otherwise false.</returns>
		public bool TryGetValue(TKey key, out TItem item)
		{
			int index;
			if (_BinarySearch(key, out index))
			{
				item = _innerList[index];
				return true;
			}
			item = default(TItem);
			return false;
		}

		/// <summary>
		/// Removes item by its index.
		/// </summary>
		/// <param name="index">Item's index.</param>
		public void RemoveAt(int index)
		{
			// Removing any position leaves the remaining items still sorted.
			_innerList.RemoveAt(index);
		}

		/// <summary>
		/// Gets number of items in collection.
		/// </summary>
		public int Count
		{
			get { return _innerList.Count; }
		}
		#endregion

		#region ** IList implementation

		int IList<TItem>.IndexOf(TItem item)
		{
			return IndexOf(item);
		}

		void IList<TItem>.Insert(int index, TItem item)
		{
			throw new NotSupportedException();
		}

		void IList<TItem>.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		TItem IList<TItem>.this[int index]
		{
			get { return _innerList[index]; }
			set { throw new NotSupportedException(); }
		}

		#endregion

		#region ** ICollection<TItem> Members

		void ICollection<TItem>.Add(TItem item)
		{
			Add(item);
		}

		void ICollection<TItem>.Clear()
		{
			Clear();
		}

		bool ICollection<TItem>.Contains(TItem item)
		{
			int index;
			// Key equality decides containment, not item equality.
			return _BinarySearch(item.GetKey(), out index);
		}

		void ICollection<TItem>.CopyTo(TItem[] array, int arrayIndex)
		{
			_innerList.CopyTo(array, arrayIndex);
		}

		int ICollection<TItem>.Count
		{
			get { return _innerList.Count; }
		}

		bool ICollection<TItem>.IsReadOnly
		{
			// Reports writable although Insert and the indexer setter throw; only Add, Remove and
			// Clear change contents.
			get { return false; }
		}

		bool ICollection<TItem>.Remove(TItem item)
		{
			int index;
			if (_BinarySearch(item.GetKey(), out index))
			{
				RemoveAt(index);
				return true;
			}
			return false;
		}

		#endregion

		#region ** IEnumerable

		IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator()
		{
			// Enumerates in key order.
			return _innerList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		#endregion
	}
}
