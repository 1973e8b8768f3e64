/*
 * Adds lookup by name to an owned collection through a name-to-item dictionary kept beside the
 * list. Inserting or setting an item registers its name and throws if that name is already taken.
 * Removing an item, or replacing it, drops the old name, and clearing drops the whole dictionary.
 * Items with a null or empty name are never registered, so they cannot be found by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Runtime;
using System.Security;
using System.Xml.Serialization;

namespace C1.TalreNex
{
	internal abstract class NamedCollection : OwnedCollection
	{
		/// <summary>
		/// Null until the first non-empty name is registered, and reset to null by a clear; every
		/// reader checks for null.
		/// </summary>
		private Dictionary<string, NamedCollectionItem> _itemsDictionary;

		internal NamedCollection()
		{
		}

		public NamedCollection(ICollectionOwner owner)
			: base(owner)
		{
		}

		protected internal override Type CloneableAttribute()
		{
			return typeof(NamedCollectionItem);
		}

		protected override void OnClearComplete()
		{
			_itemsDictionary = null;
		}

		protected override void OnRemoveComplete(int index, object item)
		{
			base.OnRemoveComplete(index, item);
			if (_itemsDictionary != null)
			{
				// Uses the item's current Name, which NamedCollectionItem.SetName keeps in step
				// with the dictionary key.
				_itemsDictionary.Remove(((NamedCollectionItem)item).Name);
			}
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);
			if (_itemsDictionary != null)
			{
				_itemsDictionary.Remove(((NamedCollectionItem)oldValue).Name);
			}
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			base.OnSet(index, oldValue, newValue);
			// The new item's name is registered here, and the old item's name is dropped later in
			// OnSetComplete.
			RegisterName((NamedCollectionItem)newValue, ((NamedCollectionItem)newValue).Name);
		}

		protected override void OnInsert(int index, object value)
		{
			base.OnInsert(index, value);
			// A duplicate name makes RegisterName throw during the insert.
			RegisterName((NamedCollectionItem)value, ((NamedCollectionItem)value).Name);
		}

		internal bool ContainsName(string name)
		{
			if (_itemsDictionary == null)
			{
				return false;
			}
			return _itemsDictionary.ContainsKey(name);
		}

		internal void RegisterName(NamedCollectionItem item, string name)
		{
			// Unnamed items are skipped, so any number of them can share the collection.
			if (name == null || name.Length == 0)
			{
				return;
			}
			if (_itemsDictionary == null)
			{
				_itemsDictionary = new Dictionary<string, NamedCollectionItem>();
			}
			if (_itemsDictionary.ContainsKey(name))
			{
				throw new Exception(string.Format("Item with name [{0}] already exists.", name));
			}
			_itemsDictionary.Add(name, item);
		}

		internal void UnregisterName(string name)
		{
			if (_itemsDictionary != null)
			{
				_itemsDictionary.Remove(name);
			}
		}

		public int IndexOfName(string name)
		{
			// Example: IndexOfName("") and any lookup on a collection with no registered names
			// return -1 without a search.
			if (name == null || name.Length == 0 || _itemsDictionary == null || _itemsDictionary.Count == 0)
			{
				return -1;
			}
			NamedCollectionItem value;
			if (!_itemsDictionary.TryGetValue(name, out value))
			{
				return -1;
			}
			// The dictionary yields the item, and IndexOf then finds its position in the list.
			return IndexOf(value);
		}

		public NamedCollectionItem GetItemByName(string name)
		{
			int num = IndexOfName(name);
			if (num >= 0)
			{
				return (NamedCollectionItem)GetItem(num);
			}
			return null;
		}
	}
}
