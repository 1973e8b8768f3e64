using System.ComponentModel;

namespace DALRINOR.Common.PCL.BindingLists
{
	/// <summary>
	/// A binding list that keeps at most MaximumCount items: adding one more drops the oldest.
	/// Pop takes the newest item off, so the list serves as a bounded history.
	/// </summary>
	public class TrimableBindingList<T> : BindingList<T>
	{
		public TrimableBindingList(int maximumCount)
		{
			MaximumCount = maximumCount;
		}

		public int MaximumCount { get; }

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			while (Count > MaximumCount)
			{
				RemoveAt(0);
			}
		}

		/// <summary>Removes and gives the newest item.</summary>
		public T Pop()
		{
			var item = this[Count - 1];
			RemoveAt(Count - 1);
			return item;
		}
	}
}
