/*
 * A typed list of PageColumnDef built on CollectionBase. Every write goes straight to InnerList,
 * so CollectionBase's OnInsert and OnSet hooks are not raised. ContentEquals compares two lists
 * position by position.
 */
using System;
using System.Collections;
using System.Runtime;
using System.Security;
using System.Xml.Serialization;

namespace C1.TalreNex
{
	[Serializable]
	internal class PageColumnDefCollection : CollectionBase
	{
		internal PageColumnDefCollection()
		{
		}

		public int Add(PageColumnDef pageColumnDef)
		{
			base.InnerList.Add(pageColumnDef);
			// The item is appended, so its index is Count - 1.
			return base.InnerList.Count - 1;
		}

		public int AddWithSizes(Unit width, Unit spacing)
		{
			return Add(new PageColumnDef(width, spacing));
		}

		public int AddDefault()
		{
			return Add(new PageColumnDef());
		}

		public void InsertAt(int index, PageColumnDef pageColumnDef)
		{
			base.InnerList.Insert(index, pageColumnDef);
		}

		public void Remove(PageColumnDef pageColumnDef)
		{
			base.InnerList.Remove(pageColumnDef);
		}

		public int IndexOf(PageColumnDef pageColumnDef)
		{
			return base.InnerList.IndexOf(pageColumnDef);
		}

		public bool ContentEquals(PageColumnDefCollection other)
		{
			// Lists of different lengths are unequal. After that check, order matters: the same
			// columns in another order are unequal.
			if (Count != other.Count)
			{
				return false;
			}
			for (int i = 0; i < Count; i++)
			{
				// Each pair is compared with PageColumnDef.Compare, which compares width and
				// spacing.
				if (!this[i].Compare(other[i]))
				{
					return false;
				}
			}
			return true;
		}

		public PageColumnDef this[int index]
		{
			get
			{
				return (PageColumnDef)base.InnerList[index];
			}
			set
			{
				base.InnerList[index] = value;
			}
		}
	}
}
