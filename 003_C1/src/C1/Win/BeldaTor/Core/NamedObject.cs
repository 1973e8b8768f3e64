using System;
using System.Collections.ObjectModel;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// An owned object with a name, by which its collection finds it.
	/// </summary>
	public abstract class NamedObject : OwnedObject
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// A collection of named objects; each added object gets the collection as owner.
	/// </summary>
	public class NamedCollection<T> : Collection<T> where T : NamedObject
	{
		/// <summary>
		/// The object holding the collection.
		/// </summary>
		public object Owner { get; set; }

		/// <summary>
		/// Gets the object with the name (case-insensitive), or null.
		/// </summary>
		public T this[string name]
		{
			get
			{
				int i = IndexByName(name);
				return i >= 0 ? this[i] : null;
			}
		}

		public int IndexByName(string name)
		{
			for (int i = 0; i < Count; i++)
				if (string.Equals(this[i].Name, name, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		protected override void InsertItem(int index, T item)
		{
			item.Owner = this;
			base.InsertItem(index, item);
		}

		protected override void SetItem(int index, T item)
		{
			this[index].Owner = null;
			item.Owner = this;
			base.SetItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			this[index].Owner = null;
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			foreach (T item in this)
				item.Owner = null;
			base.ClearItems();
		}
	}
}

namespace C1.Win.BeldaTor.Export
{
	/// <summary>
	/// Base class of the filters that export a document source; the export completion event names
	/// the filter that ran.
	/// </summary>
	public abstract class ExportFilter
	{
	}
}
