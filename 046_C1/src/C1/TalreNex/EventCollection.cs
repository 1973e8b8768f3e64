/*
 * Raises typed change notifications for an owned collection, two per edit. Each override first
 * runs the inherited hook from OwnedCollection, which validates the item and maintains its owner,
 * and then invokes one handler list: the Owner2 event fires from the pre-change hooks (OnClear,
 * OnInsert, OnRemove, OnSet), and the Changed event fires from the matching completion hooks. Both
 * pass an EventCollectionChangeEventArgs with the change kind, the old and new item, and the
 * index.
 */
using System;

namespace C1.TalreNex
{
	internal class EventCollection : OwnedCollection
	{
		/// <summary>
		/// Handlers for the Owner2 event, invoked from the pre-change hooks.
		/// </summary>
		private EventCollectionChangeEventHandler _typedChanged;
		/// <summary>
		/// Handlers for the Changed event, invoked from the completion hooks.
		/// </summary>
		private EventCollectionChangeEventHandler _typedChanged2;

		internal EventCollection()
		{
		}

		public EventCollection(ICollectionOwner owner) : base(owner)
		{
		}

		/// <summary>
		/// Declared with new, this event hides the inherited Owner2 property of OwnedCollection
		/// wherever the collection is typed as EventCollection.
		/// </summary>
		public new event EventCollectionChangeEventHandler Owner2
		{
			add { _typedChanged += value; }
			remove { _typedChanged -= value; }
		}

		public event EventCollectionChangeEventHandler Changed
		{
			add { _typedChanged2 += value; }
			remove { _typedChanged2 -= value; }
		}

		protected override void OnClear()
		{
			base.OnClear();

			// A clear reports Reset with no items and index -1, because no single position
			// applies.
			if (_typedChanged != null)
				_typedChanged(this, new EventCollectionChangeEventArgs(EventCollectionChangeTypeEnum.Reset, null, null, -1));
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete();

			if (_typedChanged2 != null)
				_typedChanged2(this, new EventCollectionChangeEventArgs(EventCollectionChangeTypeEnum.Reset, null, null, -1));
		}

		protected override void OnInsert(int index, object value)
		{
			base.OnInsert(index, value);

			// Raised only after base.OnInsert returns, so an item rejected for already having an
			// owner or for a wrong type produces no event.
			if (_typedChanged != null)
				_typedChanged(this, new EventCollectionChangeEventArgs(EventCollectionChangeTypeEnum.InsertItem, null, value, index));
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);

			if (_typedChanged2 != null)
				_typedChanged2(this, new EventCollectionChangeEventArgs(EventCollectionChangeTypeEnum.InsertItem, null, value, index));
		}

		protected override void OnRemove(int index, object value)
		{
			base.OnRemove(index, value);

			// A removal passes the removed item as OldItem and leaves NewItem null; an insert does
			// the reverse.
			if (_typedChanged != null)
				_typedChanged(this, new EventCollectionChangeEventArgs(EventCollectionChangeTypeEnum.DeleteItem, value, null, index));
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);

			if (_typedChanged2 != null)
				_typedChanged2(this, new EventCollectionChangeEventArgs(EventCollectionChangeTypeEnum.DeleteItem, value, null, index));
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			base.OnSet(index, oldValue, newValue);

			if (_typedChanged != null)
				_typedChanged(this, new EventCollectionChangeEventArgs(EventCollectionChangeTypeEnum.SetItem, oldValue, newValue, index));
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);

			if (_typedChanged2 != null)
				_typedChanged2(this, new EventCollectionChangeEventArgs(EventCollectionChangeTypeEnum.SetItem, oldValue, newValue, index));
		}
	}

	internal class EventCollectionChangeEventArgs : EventArgs
	{
		private EventCollectionChangeTypeEnum _changeType;
		private object _oldItem, _newItem;
		private int _index;

		public EventCollectionChangeEventArgs(EventCollectionChangeTypeEnum changeType, object oldItem, object newItem, int index)
		{
			_changeType = changeType;
			_oldItem = oldItem;
			_newItem = newItem;
			_index = index;
		}

		public EventCollectionChangeEventArgs() : this(EventCollectionChangeTypeEnum.Reset, null, null, -1)
		{
		}

		public EventCollectionChangeTypeEnum ChangeType
		{
			get { return _changeType; }
		}

		public object OldItem
		{
			get { return _oldItem; }
		}

		public object NewItem
		{
			get { return _newItem; }
		}

		/// <summary>
		/// The index is boxed to object, so callers must unbox it as int; it is -1 for Reset.
		/// </summary>
		public object Index
		{
			get { return _index; }
		}
	}
}
