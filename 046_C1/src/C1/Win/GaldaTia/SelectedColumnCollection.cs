using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Resources;
using C1.Win.GaldaTia.Util.Xml.Serialization;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Selected columns collection
	/// </summary>
	public class SelectedColumnCollection : C1DataColumnCollection
	{
		private bool m_fireSelChanged = true;
		
		internal SelectedColumnCollection(BaseGrid.Frame owner) : base(owner)
		{
		}
		
		internal void DeselectAll ()
		{
			// Clears selection flags and the list without the view refresh or edit commit done by
			// Clear.
			for (int i = 0; i < InnerList.Count; i++)
				this[i].selected = false;
			autoUpdate = false;
			if (frame != null)
				frame.selectionHandled = false;
			ClearInternal();
			autoUpdate = true;
		}

		internal void ClearWithNotify(bool fireSelectionChanged)
		{
			// The flag is restored after Clear, so suppressing notification affects this one call
			// only.
			m_fireSelChanged = fireSelectionChanged;
			Clear();
			m_fireSelChanged = true;
		}

		#region CollectionBase methods

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		public new void Clear()
		{
			for (int i = 0; i < InnerList.Count; i++)
			{
				C1DataColumn dc = this[i];
				dc.selected = false;
				frame.viewManager.RefreshColumn(dc);
			}
			// Unlike the base class, this dereferences frame without a null check.
			frame.selectionHandled = false;

			autoUpdate = false;
			// EndEditRow and TryCommitEdit bracket the clear only when something was selected and
			// notification is on.
			bool cntGtZrA = Count > 0;
			if(cntGtZrA && m_fireSelChanged)
				frame.EndEditRow();
			ClearInternal();
			if(cntGtZrA && m_fireSelChanged)
				frame.TryCommitEdit();
			autoUpdate = true;
		}

		/// <summary>
		/// Removes the <see cref="C1DataColumn" /> element 
		/// at the specified index.
		/// </summary>
		/// <param name="index">The index of the value to remove.</param>
		public new void RemoveAt(int index)
		{
			this[index].selected = false;
			
			C1DataColumn dc = this[index];
			frame.viewManager.RefreshColumn(dc);
			// autoUpdate stays off during base.RemoveAt so the view manager keeps the column and
			// only the selection changes.
			autoUpdate = false;
			frame.EndEditRow();
			
			base.RemoveAt(index);
			
			frame.TryCommitEdit();
			if (base.InnerList.Count == 0 && frame != null)
				frame.selectionHandled = false;
			autoUpdate = true;
		}

		internal int AddSelected(C1DataColumn value)
		{
			value.selected = true;
			return this.InnerList.Add(value);
		}

		#endregion

		/// <summary>
		/// The flag is restored in finally, so an exception from Add cannot leave notification off.
		/// </summary>
		internal int AddNotifying(C1DataColumn value, bool fireSelChanged)
		{
			m_fireSelChanged = fireSelChanged;
			try
			{
				return Add(value);
			}
			finally
			{
				m_fireSelChanged = true;
			}
		}

		#region CollectionBase methods

		/// <summary>
		/// Inserts the element into the collection.
		/// </summary>
		/// <param name="dc">An <see cref="C1DataColumn" />.</param>
		public override int Add (C1DataColumn dc)
		{
			dc.selected = true;
			frame.viewManager.RefreshColumn(dc);
			frame.EndEditRow();
			// Bypasses the base Add, so the column is not attached to the frame again.
			int index = this.InnerList.Add(dc);
			// When the commit succeeds the selected flag is reset; the column stays in the list
			// either way.
			if(frame.TryCommitEdit())
				dc.selected = false;
			return index;
		}

		/// <summary>
		///Inserts the <see cref="C1DataColumn" /> element into the
		/// collection at the specified index.
		/// </summary>
		/// <param name="index">The index to insert the value.</param>
		/// <param name="dc">An <see cref="C1DataColumn" />.</param>
		public override void Insert (int index, C1DataColumn dc)
		{	
			dc.selected = true;
			frame.viewManager.RefreshColumn(dc);
			autoUpdate = false;
			frame.EndEditRow();
			this.InnerList.Insert(index, dc);
			autoUpdate = true;
			if(frame.TryCommitEdit())
				dc.selected = false;
		}

		#endregion
	}
}
