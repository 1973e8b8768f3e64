using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Resources;
using System.Timers;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using C1.Win.GaldaTia.Design;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Collection of C1DisplayColumn elements
	/// used by ColumnCollection.
	/// </summary>
	[Editor(typeof(DisplayColumnCollectionEditor2), typeof(UITypeEditor))]
	public class C1DisplayColumnCollection : CollectionBase
	{
		/// <summary>
		/// Owning view, notified of visible additions, removals and clears; null when built without
		/// one.
		/// </summary>
		private BaseGrid.View m_view;
		
		internal C1DisplayColumnCollection()
		{
		}

		internal C1DisplayColumnCollection(BaseGrid.View view)
		{
			m_view = view;
		}

		/// <summary>
		/// Copies each display column into new objects bound to the given view.
		/// </summary>
		internal C1DisplayColumnCollection(BaseGrid.View view, C1DisplayColumnCollection collection)
		{
			m_view = view;
			for (int i = 0; i < collection.Count; i++)
				AddDisplayColumn(new C1DisplayColumn(view, collection[i]));
		}

		/// <summary>
		/// Return item by index
		/// </summary>
		public C1DisplayColumn this[int index]
		{
			// Out-of-range indexes return null instead of throwing.
			get
			{
				if (index < 0 || index > InnerList.Count-1)
					return null;
				return(C1DisplayColumn)List[index];
			}
		}

		/// <summary>
		/// Return item by data column
		/// </summary>
		public C1DisplayColumn this[C1DataColumn dc]
		{
			get
			{
				foreach (C1DisplayColumn col in List)
					if (col.m_dataCol == dc)
						return col;
				throw new ArgumentException(Strings.DataColumnNotFound);
			}
		}

		/// <summary>
		/// Return item by name
		/// </summary>
		public C1DisplayColumn this[string name]
		{
			get
			{
				// Case-insensitive match on data field first, then caption; the first column
				// matching either wins, and a miss throws.
				foreach (C1DisplayColumn col in List)
					if(col.m_dataCol.DataField.ToUpper() == name.ToUpper() || col.m_dataCol.Caption.ToUpper() == name.ToUpper())
						return col;
				throw new ArgumentException(Strings.DataFieldOrCaptionNotFound);
			}
		}

		internal int AddDisplayColumn (C1DisplayColumn vc)
		{
			int i = List.Add(vc);
			// Only visible columns notify the view; hidden columns are added silently.
			if (m_view != null && vc != null && vc.Visible)				
				m_view.displayCollectionAdded(this);

			return i;
		}

		/// <summary>
		/// Inserts the C1DisplayColumn element at the specified index.
		/// </summary>
		/// <param name="index">Index to insert at.</param>
		/// <param name="vc">C1DisplayColumn element.</param>
		public void Insert( int index, C1DisplayColumn vc )
		{
			List.Insert(index, vc);
			if (m_view != null && vc != null && vc.Visible)				
				m_view.displayCollectionAdded(this);
		}

		/// <summary>
		/// Returns the index of the specified C1DisplayColumn element.
		/// </summary>
		/// <param name="vc">C1DisplayColumn element.</param>
		public int IndexOf( C1DisplayColumn vc )
		{
			return List.IndexOf(vc);
		}

		/// <summary>
		/// Returns the index of the display column linked to the specified data column.
		/// </summary>
		/// <param name="dc">C1DataColumn element.</param>
		public int IndexOf( C1DataColumn dc )
		{
			// Returns -1 when no display column is linked to the given data column.
			foreach (C1DisplayColumn col in InnerList)
			{
				if (col.m_dataCol == dc)
					return this.InnerList.IndexOf(col);
			}
			return -1;
		}
		#region Events

		/// <summary>
		/// Overrides <see cref="CollectionBase.OnRemove"/>.
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			if (m_view != null)
				m_view.displayCollectionRemoved(this, index, value);
		}

		/// <summary>
		/// Overrides <see cref="CollectionBase.OnRemoveComplete"/>.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			if (m_view != null)
				m_view.displayCollectionRemoveComplete(this);
		}

		/// <summary>
		/// Overrides <see cref="CollectionBase.OnClear"/>.
		/// </summary>
		protected override void OnClear()
		{
			if(m_view != null)
				m_view.displayCollectionCleared(this);
		}

		protected override void OnClearComplete()
		{
			if(m_view != null)
				m_view.displayCollectionClearedComplete(this);
		}
		#endregion
	}
}
