/*
 * Applies the same single-owner rules to a FastList-based list through the hooks of
 * OwnedFastListBase. An insert rejects an item that already has an owner or is not an instance of
 * GetItemType(). A completed insert makes this list the item's Owner, and removal or clearing sets
 * it back to null.
 */
using System;

namespace C1.TalreNex
{
	internal class OwnedFastList : OwnedFastListBase
	{
		protected OwnedFastList()
		{
		}

		public OwnedFastList(ICollectionOwner owner) : base(owner)
		{
		}

		protected override void OnClearing()
		{
			// Owners are cleared before the items leave the list, while Items still enumerates
			// them.
			foreach (var item in Items)
			{
				var oci = item as IOwnedCollectionItem;
				if (oci != null)
					oci.Owner = null;
			}

			base.OnClearing();
		}

		protected override void OnInserting(int index, Object value)
		{
			var oci = value as IOwnedCollectionItem;
			if (oci != null && oci.Owner != null)
				throw new Exception("The added item already has the owner.");

			// Null, the default, accepts any item type.
			var itemType = GetItemType();
			if (itemType != null && !itemType.IsInstanceOfType(value))
				throw new Exception(string.Format("Item of type [{0}] can't be added to the collection, item must be derived from [{1}].", value.GetType().FullName, itemType.FullName));

			base.OnInserting(index, value);
		}

		protected override void OnInserted(int index, Object value)
		{
			var oci = value as IOwnedCollectionItem;
			if (oci != null)
				oci.Owner = this;

			base.OnInserted(index, value);
		}

		protected override void OnRemoved(int index, Object value)
		{
			var oci = value as IOwnedCollectionItem;
			if (oci != null)
				oci.Owner = null;

			base.OnRemoved(index, value);
		}

		protected internal virtual Type GetItemType()
		{
			return null;
		}

		[System.ComponentModel.Browsable(false)]
		public ICollectionOwner Owner
		{
			get { return (ICollectionOwner)OwnerObject;	}
			internal set { OwnerObject = value;			}
		}
	}
}
