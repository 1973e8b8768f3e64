using System.Collections.ObjectModel;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// A collection that tells of each item inserted, removed or replaced, before and after the change.
	/// </summary>
	public class NotifyCollection<T> : Collection<T>, INotifyCollection
	{
		public event NotifyCollectionEventHandler CollectionChanging;
		public event NotifyCollectionEventHandler CollectionChanged;

		/// <summary>
		/// Handlers run in line, so an exception from a CollectionChanging handler stops the
		/// change.
		/// </summary>
		void Notify(NotifyCollectionEventHandler handler, object item, int index)
		{
			if (handler != null)
				handler(this, new NotifyCollectionEventArgs(item, index));
		}

		protected override void InsertItem(int index, T item)
		{
			Notify(CollectionChanging, item, index);
			base.InsertItem(index, item);
			Notify(CollectionChanged, item, index);
		}

		protected override void RemoveItem(int index)
		{
			// The item is taken before removal so that both events carry it.
			T item = this[index];
			Notify(CollectionChanging, item, index);
			base.RemoveItem(index);
			Notify(CollectionChanged, item, index);
		}

		protected override void SetItem(int index, T item)
		{
			// Both events carry the new item; the replaced one is not passed.
			Notify(CollectionChanging, item, index);
			base.SetItem(index, item);
			Notify(CollectionChanged, item, index);
		}

		protected override void ClearItems()
		{
			// A clear raises one pair of events with no item and index -1, not one pair per item.
			Notify(CollectionChanging, null, -1);
			base.ClearItems();
			Notify(CollectionChanged, null, -1);
		}
	}
}
