/*
 * Extends FastList so that Insert, RemoveAt and Clear each call a before hook and an after hook
 * around the base operation. Those hooks are forwarded to the owner object when it implements
 * ICollectionOwner; any other owner, or none, makes every hook do nothing. Subclasses override the
 * hooks to add their own checks.
 */
using System;
using C1.TalreNex.Util;

namespace C1.TalreNex
{
	internal class OwnedFastListBase : C1.TalreNex.Util.FastList
	{
		[MemberMarker]
		private object owner_;

		protected OwnedFastListBase()
		{
		}

		public OwnedFastListBase(Object owner)
		{
			owner_ = owner;
		}

		private ICollectionOwner Owner
		{
			get { return owner_ as ICollectionOwner; }
		}

		protected virtual void OnRemoving(int index, object value)
		{
			if (Owner != null)
				Owner.OnRemove(this, index, value);
		}

		protected virtual void OnRemoved(int index, object value)
		{
			if (Owner != null)
				Owner.OnRemoveComplete(this, index, value);
		}

		protected virtual void OnInserting(int index, object value)
		{
			if (Owner != null)
				Owner.OnInsert(this, index, value);
		}

		protected virtual void OnInserted(int index, object value)
		{
			if (Owner != null)
				Owner.OnInsertComplete(this, index, value);
		}

		protected virtual void OnClearing()
		{
			if (Owner != null)
				Owner.OnClear(this);
		}

		protected virtual void OnCleared()
		{
			if (Owner != null)
				Owner.OnClearComplete(this);
		}

		protected override void RemoveAt(int index)
		{
			// The item is read first so that both hooks receive the removed value.
			var oldValue = Items[index];

			OnRemoving(index, oldValue);
			base.RemoveAt(index);
			OnRemoved(index, oldValue);
		}

		protected override void Insert(int index, Object value)
		{
			// An exception here stops the insert before the list changes.
			OnInserting(index, value);
			base.Insert(index, value);
			OnInserted(index, value);
		}

		public override void Clear()
		{
			OnClearing();
			base.Clear();
			OnCleared();
		}

		[System.ComponentModel.Browsable(false)]
		public object OwnerObject
		{
			get { return owner_; }
			internal set { owner_ = value; }
		}
	}
}
