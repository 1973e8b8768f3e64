/*
 * Holds an owner's child render objects together with a name index that is created when the first
 * named item arrives. Insert and set hooks register names and throw on a duplicate; remove and
 * clear hooks drop them. Lookup by name uses only that index. Anchor search walks the items and
 * their children depth-first, and TotalCount adds up every item and its descendants.
 */
using System;
using System.Collections;

namespace C1.TalreNex
{
	//----------------------------------------
	// RenderObject collection
	//----------------------------------------
	internal class RenderObjectCollection
		: OwnedCollection
		, IRenderObjectList
	{
		/// <summary>
		/// Null until RegisterName indexes a name; lookups treat null as having no names. The index
		/// covers only this collection's own items, not their children.
		/// </summary>
		private NameIndex _htNames;
		
		internal RenderObjectCollection()
		{
		}

		internal RenderObjectCollection(ICollectionOwner owner)
			: base(owner)
		{
		}

		protected override void OnClearComplete()
		{
			// Clearing drops the whole index. A new one is created when the next named item is
			// registered.
			_htNames = null;
		}

		protected override void OnRemoveComplete(int index, object item)
		{
			base.OnRemoveComplete(index, item);
			// Removes the item's name. An unnamed item has nothing to remove.
			if (_htNames != null)
				_htNames.Remove(((RenderObject)item).Name);
		}

		/// <summary>
		/// By this point the new value was registered in OnSet, so removing the old name only
		/// matters when the two names differ; if they match, the entry is pointed at the new value.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);
			if (_htNames != null)
			{
				string oldName = ((RenderObject)oldValue).Name;
				if (oldName == ((RenderObject)newValue).Name)
				{
					if (oldName != null && oldName.Length > 0)
						_htNames[oldName] = newValue;
				}
				else
					_htNames.Remove(oldName);
			}
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			base.OnSet(index, oldValue, newValue);

			// Only a changed name is registered. When the name is unchanged, the index already
			// holds it under the old object, and registering it again would throw the duplicate
			// error.
			if (((RenderObject)newValue).Name != ((RenderObject)oldValue).Name)
				RegisterName((RenderObject)newValue, ((RenderObject)newValue).Name);
		}

		protected override void OnInsert(int index, object value)
		{
			base.OnInsert(index, value);

			// A null or empty name is skipped; a name already in the index throws.
			RegisterName((RenderObject)value, ((RenderObject)value).Name);
		}

		protected internal override Type CloneableAttribute()
		{
			return typeof(RenderObject);
		}

        internal int TotalCount()
        {
            int count = 0;
            foreach (RenderObject ro in this)
            {
                // Example: two items, where the first has CountChildren 3 and the second 0, gives
                // (1+3)+(1+0) = 5.
                count += 1 + ro.CountChildren();
            }
            return count;
        }

		internal void RegisterName(RenderObject ro, string name)
		{
			// Objects without a name are never indexed, so FindByName and this[string] cannot find
			// them.
			if (name == null || name.Length == 0)
				return;
			if (_htNames == null)
				_htNames = new NameIndex();
			// Duplicates are checked only within this collection, so two different collections may
			// each hold the same name.
			if (_htNames.ContainsKey(name))
				throw new Exception(string.Format("Item with name [{0}] already exists.", name));
			_htNames.Add(name, ro);
		}

		/// <summary>
		/// Returns the position of the object in the collection.
		/// </summary>
		public int IndexOfItem(RenderObject ro)
		{
			return base.IndexOf(ro);
		}

		public void Remove(RenderObject ro)
		{
			RemoveItem(ro);
		}

		public int Add(RenderObject ro)
		{
			return AddItem(ro);
		}

		public void AddAt(int index, RenderObject ro)
		{
			InsertItem(index, ro);
		}

		public int IndexOfName(string name)
		{
			RenderObject ro = FindByName(name);
			return base.IndexOf(ro);
		}

		public RenderObject FindByName(string name)
		{
			if (name == null || name.Length == 0 || _htNames == null || _htNames.Count == 0)
				return null;
			return (RenderObject)_htNames[name];
		}

		/// <summary>
		/// Depth-first search: each item's own anchors are checked before its children, and
		/// children before the next sibling. The first match is returned with its anchor. With no
		/// match, both are null.
		/// </summary>
		public RenderObject FindWithAnchor(string name, out C1Anchor anchor)
		{
			foreach (RenderObject ro in this)
			{
				//find in anchors
				if (ro.HasAnchors)
				{
					anchor = ro.Anchors.FindByName(name);
					if (anchor != null)
						return ro;
				}

				//find in inner objects
				if (ro.HasChildren)
				{
					RenderObject found = ro.Children.FindWithAnchor(name, out anchor);
					if (found != null)
						return found;
				}
			}

			anchor = null;
			return null;
		}

		/// <summary>
		/// Looks only in the index, so objects nested in children are not found here; use
		/// FindWithAnchor for a deep search.
		/// </summary>
		public RenderObject this[string name]
		{
			get
			{
				if (name == null || name.Length == 0 || _htNames == null)
					return null;
				return (RenderObject)_htNames[name];
			}
		}

		public new RenderObject this[int index]
		{
			get { return (RenderObject)GetItem(index); }
			set { SetItem(index, value); }
		}

		//explicit implementation of 'IRenderObjectList'
		RenderObject IRenderObjectList.Owner
		{
			// Null when the collection's owner is not a RenderObject.
			get { return Owner2 as RenderObject; }
		}
		int IRenderObjectList.Count
		{
			get { return Count; }
		}
		RenderObject IRenderObjectList.this[int index]
		{
			get { return this[index]; }
		}
		int IRenderObjectList.IndexOf(RenderObject ro)
		{
			return base.IndexOf(ro);
		}
		void IRenderObjectList.Register(RenderObject ro, string name)
		{
			RegisterName(ro, name);
		}

		private class NameIndex : Hashtable
		{
			public NameIndex()
			{
			}
		}
	}
}
