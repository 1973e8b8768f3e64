/*
 * Makes a collection the sole owner of the items it holds. An insert or replacement rejects an
 * item that already has an owner, or one that is not an instance of the type returned by
 * CloneableAttribute. Once the change completes, the item's Owner is set to this collection;
 * removing, replacing or clearing resets the displaced items' Owner to null.
 */
using System;

namespace C1.TalreNex
{
	internal class OwnedCollection : OwnedCollectionBase
	{
		protected OwnedCollection()
		{
		}

		public OwnedCollection(ICollectionOwner owner) : base(owner)
		{
		}

		protected override void OnClear()
		{
			// Owners are released before base.OnClear runs, while InnerList still holds the items.
			foreach (var item in InnerList)
			{
				var oci = item as IOwnedCollectionItem;
				if (oci != null)
					oci.Owner = null;
			}

			base.OnClear();
		}

		protected override void OnInsert(int index, object value)
		{
			var oci = value as IOwnedCollectionItem;
			if (oci != null && oci.Owner != null)
				throw new Exception("The added item already has the owner.");

			// A null result, the default here, disables the type check; subclasses override
			// CloneableAttribute to restrict items.
			var itemType = CloneableAttribute();
			if (itemType != null && !itemType.IsInstanceOfType(value))
				throw new Exception(string.Format("Item of type [{0}] can't be added to the collection, item must be derived from [{1}].", value.GetType().FullName, itemType.FullName));

			base.OnInsert(index, value);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			var oci = value as IOwnedCollectionItem;
			if (oci != null)
				oci.Owner = this;

			base.OnInsertComplete(index, value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			var oci = value as IOwnedCollectionItem;
			if (oci != null)
				oci.Owner = null;

			base.OnRemoveComplete(index, value);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			var oci = newValue as IOwnedCollectionItem;
			if (oci != null && oci.Owner != null)
				throw new Exception("The added item already has the owner.");

			var itemType = CloneableAttribute();
			if(itemType != null && !itemType.IsInstanceOfType(newValue))
				throw new Exception(string.Format("Item of type [{0}] can't be added to the collection, item must be derived from [{1}].", newValue.GetType().FullName, itemType.FullName));

			base.OnSet(index, oldValue, newValue);
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			var oci = newValue as IOwnedCollectionItem;
			if (oci != null)
				oci.Owner = this;

			// The displaced item loses its owner after the new item gains it.
			oci = oldValue as IOwnedCollectionItem;
			if (oci != null)
				oci.Owner = null;

			base.OnSetComplete(index, oldValue, newValue);
		}

		protected internal virtual Type CloneableAttribute()
		{
			return null;
		}

		[System.ComponentModel.Browsable(false)]
		public ICollectionOwner Owner2
		{
			get { return (ICollectionOwner)Owner3;	}
			internal set { Owner3 = value;			}
		}
	}
}
