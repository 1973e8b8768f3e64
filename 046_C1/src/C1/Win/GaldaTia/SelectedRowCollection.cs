using System;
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
	/// Represents the selected rows collection
	/// </summary>
	public class SelectedRowCollection : CollectionBase
	{
		/// <summary>
		/// Owning grid; the methods dereference it without a null check.
		/// </summary>
		private BaseGrid.Frame m_grid;
		private bool m_fireSelChanged = true;
		/// <summary>
		/// When false, Add and ClearCore skip the EndEditRow and TryCommitEdit bracket.
		/// </summary>
		private bool _calcRowCount = true;

		internal SelectedRowCollection(SelectedRowCollection src) 
		{
			m_grid = src.m_grid; 
			InnerList.AddRange(src.InnerList);
		}

		/// <summary>
		/// Created selected rows collection
		/// </summary>
		/// <param name="owner">The grid</param>
		internal SelectedRowCollection(BaseGrid.Frame owner)	
		{
			m_grid = owner; 
		}

		/// <summary>
		/// Indexer - returns selected row number by index
		/// </summary>
		public int this[int index]
		{
			get
			{
				return (int)InnerList[index];
			}
			set
			{
				// Editing is bracketed only when the row number actually changes.
				bool firRes = ((int)InnerList[index] != value);
				if(firRes)
					this.m_grid.EndEditRow();
							
				InnerList[index] = value;

				if(firRes)
					this.m_grid.TryCommitEdit();
			}
		}

		/// <summary>
		/// Both flags are reset after Clear so later calls use defaults.
		/// </summary>
		internal void ClearRows(bool fireSelectionChanged, bool calcRowCount = true)
		{
			_calcRowCount = calcRowCount;
			m_fireSelChanged = fireSelectionChanged;
			Clear();
			m_fireSelChanged = true;
			_calcRowCount = true;
		}
		
		internal void ClearCore(bool finalizeCellEditMode = false)
		{
			if(finalizeCellEditMode)
				m_grid.RefreshViewState();
			// Rows are refreshed only when selection was not already handled elsewhere and
			// notification is on; the handled flag is reset afterwards.
			if(!m_grid.selectionHandled && m_fireSelChanged)
				for(int i=0; i<InnerList.Count; i++)
				{
					int x = this[i];
					m_grid.viewManager.ScrollRowToTop(x);
				}
			m_grid.selectionHandled = false;
			bool cntGtZr = InnerList.Count > 0;
			if(cntGtZr && _calcRowCount)
				m_grid.EndEditRow();
			base.Clear();
			if(cntGtZr && _calcRowCount)
				m_grid.TryCommitEdit();
		}

		/// <summary>
		/// Clear selected rows collection
		/// </summary>
		public new void Clear ()
		{
			ClearCore(true);
		}

		internal void RemoveRow(int index, bool fireSelectionChanged)
		{
			m_fireSelChanged = fireSelectionChanged;
			RemoveAt(index);
			m_fireSelChanged = true;
		}

		/// <summary>
		/// Removes the <see cref="SelectedRowCollection" /> element 
		/// at the specified index.
		/// </summary>
		/// <param name="index">The index of the value to remove.</param>
		public new void RemoveAt(int index)
		{
			if(!m_grid.selectionHandled && m_fireSelChanged)
			{
				int x = this[index];
				m_grid.viewManager.ScrollRowToTop(x);
			}
			m_grid.selectionHandled = false;
			m_grid.EndEditRow();
			base.RemoveAt(index);
			m_grid.TryCommitEdit();
		}

		internal int AddRow (int row, bool fireSelectionChanged, bool calcRowCount = true)
		{
			m_fireSelChanged = fireSelectionChanged;
			_calcRowCount = calcRowCount;
			int r = Add(row);
			m_fireSelChanged = true;
			_calcRowCount = true;
			return r;
		}

		/// <summary>
		/// Adds an element to the collection.
		/// </summary>
		/// <param name="row">Row number</param>
		/// <returns></returns>
		public int Add (int row)
		{
			if( !m_grid.selectionHandled && m_fireSelChanged )
			{
				m_grid.viewManager.ScrollRowToTop(row);
			}
			// The add-new row is never selectable; it returns -1 after the refresh has run.
			if (m_grid != null && m_grid.viewManager.ActiveView.IsAddNewRow(row))
				return -1;
			if (_calcRowCount)
				m_grid.EndEditRow();
			int r = InnerList.Add(row);
			// A failed commit returns -1, but the row stays in the list.
			if (_calcRowCount && !m_grid.TryCommitEdit())
				r = -1;
			return r;
		}

		/// <summary>
		/// Adds several row numbers to the collection.
		/// </summary>
		/// <param name="rows">Row numbers</param>
		public void Add (int[] rows)
		{
			// An empty array adds nothing and skips the edit bracket.
			if (rows.Length != 0)
				m_grid.EndEditRow();
			InnerList.AddRange(rows);
			if (rows.Length != 0)
				m_grid.TryCommitEdit();
		}

		/// <summary>
		/// Inserts the <see cref="SelectedRowCollection" /> element into the
		/// collection at the specified index.
		/// </summary>
		/// <param name="index">The index to insert the value.</param>
		/// <param name="row">Row number</param>
		internal void InsertRow(int index, int row, bool fireSelecitonChanged)
		{
			m_fireSelChanged = fireSelecitonChanged;
			Insert(index, row);
			m_fireSelChanged = true;
		}

		/// <summary>
		/// Inserts the <see cref="SelectedRowCollection" /> element into the
		/// collection at the specified index.
		/// </summary>
		/// <param name="index">The index to insert the value.</param>
		/// <param name="row">Row number</param>
		public void Insert( int index, int row)
		{
			if(!m_grid.selectionHandled && m_fireSelChanged)
			{
				m_grid.viewManager.ScrollRowToTop(row);
			}
			m_grid.EndEditRow();
			InnerList.Insert(index, row);
			m_grid.TryCommitEdit();
		}

		/// <summary>
		/// Returns the index of a specified element.
		/// </summary>
		/// <param name="row">Specified element.</param>
		/// <returns>Index of the specified element.
		///-1 is returned if the specified element was not found.</returns>
		public int IndexOf( int row )
		{
			return InnerList.IndexOf(row);
		}
	}
}
