/*
 * Keeps the display columns of one view, each tied to a data column through dataColumnSource. The
 * view refreshes its layout and repaints when a visible column is added or inserted and whenever a
 * column is removed. Lookups go by position, which returns null out of range, or by data column,
 * data field or caption, which throw when nothing matches. Clearing is handed to the view's
 * displayCollectionClearedComplete once the list is empty.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using C1.Win.CybeLor.Localization;
using System.Xml.Serialization;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Collection of C1DisplayColumns
	/// </summary><!--UndocumentedClass-->
	[Editor(typeof(DisplayColumnCollectionEditor), typeof(UITypeEditor))]
	public class C1DisplayColumnCollection : System.Collections.CollectionBase
	{
		private C1.Win.CybeLor.ListBase.View grid;
		private bool suppressLayout;

		internal C1DisplayColumnCollection() { }
		internal C1DisplayColumnCollection(C1.Win.CybeLor.ListBase.View g)
		{
			this.grid = g;
		}
		/// <summary>
		/// Copies another collection's columns as new C1DisplayColumn objects bound to view g;
		/// suppressLayout holds back the per-column refresh in AddColumn until the copy is
		/// complete.
		/// </summary>
		internal C1DisplayColumnCollection(C1.Win.CybeLor.ListBase.View g, C1DisplayColumnCollection dcw)
		{
			this.grid = g;
			this.suppressLayout = true;
			for (int i = 0; i < dcw.Count; i++)
			{
				AddColumn(new C1DisplayColumn(g, dcw[i]));
			}
			this.suppressLayout = false;
		}

		/// <summary>
		/// Gets the indexed column.
		/// </summary>
		public C1DisplayColumn this[int index]
		{
			get 
			{
				if (index < 0 || index > base.InnerList.Count - 1)
					return null;
				return (C1DisplayColumn)base.InnerList[index]; 
			}
		}

		/// <summary>
		/// Gets the display column which references a DataColumn.
		/// </summary>
		public C1DisplayColumn this[C1DataColumn dc]
		{
			get 
			{
				foreach (C1DisplayColumn vc in InnerList)
				{
					if (vc.dataColumnSource == dc)
						return vc;
				}
				throw new ArgumentException("DataColumn not found");
			}
		}

		/// <summary>
		/// Gets the display column which references a data column that has the specified dataField or caption. 
		/// </summary>
		public C1DisplayColumn this[string name]
		{
			get 
			{
				foreach (C1DisplayColumn vc in InnerList)
				{
					// Unlike the data column collection, data field and caption are tested in one
					// pass, so the first column matching either one wins.
					if (string.Compare(vc.dataColumnSource.DataField, name, StringComparison.OrdinalIgnoreCase) == 0 ||
						string.Compare(vc.dataColumnSource.Caption, name, StringComparison.OrdinalIgnoreCase) == 0)
						return vc;
				}
				throw new ArgumentException(Strings.DataFieldOrCaptionNotFound);
			}
		}

		
		internal int AddColumn(C1DisplayColumn vc)
		{
			int i = InnerList.Add(vc);
			// A hidden or null column does not change the layout, so no refresh is needed; Insert
			// follows the same rule but ignores suppressLayout.
			if (!suppressLayout && grid != null)
			{
				if (vc != null && vc.Visible)
				{
					grid.RefreshLayoutAfterClear();
					grid.InvalidateHost();
				}
			}
			return i;
		}
		
		///<exclude/>
		public void Insert(int index, C1DisplayColumn vc)
		{
			InnerList.Insert(index, vc);
			if (grid != null)
			{
				if (vc != null && vc.Visible)
				{
					grid.RefreshLayoutAfterClear();
					grid.InvalidateHost();
				}
			}
		}
		
		/// <summary>
		/// Returns the index of the specified C1DisplayColumn.
		/// </summary>
		public int IndexOf(C1DisplayColumn vc)
		{
			return InnerList.IndexOf(vc);
		}
		
		/// <summary>
		/// Returns the index of the C1DisplayColumn which references the specified DataColumn.
		/// </summary>
		public int IndexOf(C1DataColumn dc)
		{
			// Matches by reference and returns the first column that shows dc, or -1 when none
			// does.
			foreach (C1DisplayColumn vc in InnerList)
			{
				if (vc.dataColumnSource == dc)
				{
					return InnerList.IndexOf(vc);
				}
			}
			return -1;
		}

		
		///<exclude/>
		protected override void OnRemove(int index, object value)
		{
			// CollectionBase.RemoveAt and List.Remove run both OnRemove and OnRemoveComplete, so
			// the view is refreshed once before the column leaves and once after.
			if (grid != null)
			{
				grid.RefreshLayoutAfterClear();
				grid.InvalidateHost();
			}
		}
		
		///<exclude/>
		protected override void OnRemoveComplete(int index, object value)
		{
			if (grid != null)
			{
				grid.RefreshLayoutAfterClear();
				grid.InvalidateHost();
			}
		}
		
		///<exclude/> 
		protected override void OnClear()
		{

		}

		///<exclude/>
		protected override void OnClearComplete()
		{
			// The view receives the now empty collection; OnClear does nothing beforehand.
			if (grid != null)
			{
				grid.displayCollectionClearedComplete(this);
			}
		}
	}
}
