/*
 * Keeps object items in ascending IComparable order and finds them by binary search, exposing them
 * through the non-generic IList. IList.Add inserts at the sorted position and throws on an item
 * that compares equal to one already present. IList.Insert and the indexer setter throw, since
 * placing an item by index could break the order. Append adds to the end without sorting, and the
 * sorted paths go through the virtual Insert and RemoveAt, which subclasses can override.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace C1.TalreNex.Util
{
  internal class FastList : IList, ICollection, IEnumerable
  {
    private List<object> list = new List<object>();

    /// <summary>
    /// Returns true with the index of an item comparing equal, else false with the insertion point.
    /// Example: with [2, 5, 8] and item 6, the search visits 5 and then 8 and ends with position 2,
    /// before 8. An empty list gives 0.
    /// </summary>
    protected bool FindPosition(object item, out int position)
    {
      if (this.list.Count == 0)
      {
        position = 0;
        return false;
      }
      int num1 = 0;
      int num2 = this.list.Count - 1;
      do
      {
        position = (num2 - num1) / 2 + num1;
        // CompareTo is called on the stored element with the new item as its argument, so stored
        // elements must implement IComparable.
        int num3 = ((IComparable) this.list[position]).CompareTo(item);
        if (num3 == 0)
          return true;
        if (num3 < 0)
          num1 = position + 1;
        else
          num2 = position - 1;
      }
      while (num1 <= num2);
      position = num1;
      return false;
    }

    protected int InsertSorted(IComparable item)
    {
      if (this.FindPosition((object) item, out int position))
        throw new Exception("Same object already exists.");
      this.Insert(position, (object) item);
      return position;
    }

    /// <summary>
    /// Matches by CompareTo equality, not by reference; an item not found leaves the list
    /// unchanged.
    /// </summary>
    protected void Remove(object obj)
    {
      if (!this.FindPosition(obj, out int position))
        return;
      this.RemoveAt(position);
    }

    protected virtual void Insert(int index, object item) => this.list.Insert(index, item);

    protected virtual void RemoveAt(int index) => this.list.RemoveAt(index);

    protected List<object> Items => this.list;

    /// <summary>
    /// Skips sorting and the duplicate check, so callers must append in ascending order for
    /// FindPosition to keep working.
    /// </summary>
    internal void Append(object item) => this.Items.Add(item);

    public virtual void Clear() => this.list.Clear();

    public int IndexOfItem(object item) => !this.FindPosition(item, out int position) ? -1 : position;

    IEnumerator IEnumerable.GetEnumerator() => (IEnumerator) this.list.GetEnumerator();

    /// <summary>
    /// The target array must be an object[], because of the cast.
    /// </summary>
    void ICollection.CopyTo(Array array, int index) => this.list.CopyTo((object[]) array, index);

    int ICollection.Count => this.list.Count;

    bool ICollection.IsSynchronized => ((ICollection) this.list).IsSynchronized;

    object ICollection.SyncRoot => ((ICollection) this.list).SyncRoot;

    int IList.Add(object item) => this.InsertSorted((IComparable) item);

    void IList.Clear() => this.Clear();

    /// <summary>
    /// Uses Equals through List.Contains, while IndexOf uses CompareTo.
    /// </summary>
    bool IList.Contains(object item) => this.list.Contains(item);

    int IList.IndexOf(object item) => this.IndexOfItem(item);

    void IList.Insert(int index, object item) => throw new NotSupportedException();

    bool IList.IsFixedSize => false;

    bool IList.IsReadOnly => false;

    void IList.Remove(object item) => this.Remove(item);

    void IList.RemoveAt(int index) => this.RemoveAt(index);

    object IList.this[int index]
    {
      get => this.list[index];
      set => throw new NotSupportedException();
    }
  }
}
