/*
 * Keeps the grid's data columns in order and, while a frame is set and notifyChanges is on,
 * reports each change to that frame. An addition attaches the column, marks the layout Modified
 * and forwards the column to the layout; a removal or a clear is forwarded before the list
 * changes. Columns can be found by position, where an out-of-range index gives null, or by data
 * field and then caption, where no match throws. Clone builds a copy with no frame, so copying
 * sends no notifications.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using C1.Win.CybeLor.Localization;
using System.Xml.Serialization;
using C1.Win.GaldaTia.Util.Xml.Serialization;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Collection of C1DataColumns
	/// </summary><!--UndocumentedClass-->
	[Editor(typeof(ColumnEditor), typeof(UITypeEditor))]
	public class C1DataColumnCollection : System.Collections.CollectionBase
	{
		internal C1.Win.CybeLor.ListBase.Frame frame;
		/// <summary>
		/// A subclass turns this off around base calls so that Add, Insert, RemoveAt, Clear and the
		/// indexer setter change the list without telling the frame.
		/// </summary>
		internal bool notifyChanges = true;

        internal C1DataColumnCollection() { }
		internal C1DataColumnCollection(C1.Win.CybeLor.ListBase.Frame g)
		{
			this.frame = g;
		}

		/// <summary>
		/// The copy has no frame, so its Add calls notify nothing; each column is cloned and takes
		/// its new position as DisplayIndex.
		/// </summary>
		internal C1DataColumnCollection Clone()
		{
			C1DataColumnCollection newDCW = new C1DataColumnCollection();
			foreach (C1DataColumn dcw in this)
			{
				newDCW.Add(dcw.Clone());
			}
			return newDCW;
		}

        internal void OnColumnAdded(C1DataColumn obj)
        {
            this.frame.AttachColumn(obj);
            this.frame.LayoutState = LayoutEnum.Modified;
            this.frame.Layout.ForwardColumnAdded(obj);
        }

        /// <summary>
        /// CollectionBase calls this only for inserts made through its IList List view; Add and
        /// Insert here write to InnerList and notify on their own. Columns that already have a
        /// frame are not attached again.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            C1DataColumn column = value as C1DataColumn;
            if (this.frame != null && column != null && column.frame == null)
                this.OnColumnAdded(column);
        }

		/// <summary>
		/// Gets or sets the indexed column.
		/// </summary><!--CodeExampleLookup-->
		public C1DataColumn this[int index]
		{
			get 
			{
				if (index < 0 || index > base.InnerList.Count - 1)
					return null;
				return (C1DataColumn)base.InnerList[index]; 
			}
			set
			{
				C1DataColumn old = this[index];
				// The view is notified of the replaced column while it is still in the list.
				if (notifyChanges && frame != null && old != null)
					frame.Layout.ForwardColumnRemoved(old);
				base.InnerList[index] = value;
				if (notifyChanges && frame != null && value != null)
					OnColumnAdded(value);
			}
		}

		/// <summary>
		/// Gets the column with the specified data field or caption.
		/// </summary>
		public C1DataColumn this[string name]
		{
			get 
			{
				foreach (C1DataColumn dc in InnerList)
				{
					// Every data field is checked before any caption, so if column A has caption
					// "Name" and column B has data field "Name", B is returned.
					if (string.Compare(dc.DataField, name, StringComparison.OrdinalIgnoreCase) == 0)
						return dc;
				}

				foreach (C1DataColumn dc in InnerList)
				{
					if (string.Compare(dc.Caption, name, StringComparison.OrdinalIgnoreCase) == 0)
						return dc;
				}
				throw new ArgumentException(Strings.DataFieldOrCaptionNotFound);
			}
		}

        /// <summary>
        /// Remove all columns and display columns.
        /// </summary>
        public void Clear()
        {
            this.ClearColumns(true);
        }

        internal void ClearColumns(bool clearUIColumns)
        {
            if (notifyChanges && frame != null)
            {
                frame.Layout.ClearDisplayColumns();
                // The cast requires the frame to be a CybeLorBase; the focused split's display
                // columns are then cleared as well.
                if (clearUIColumns)
                    (frame as C1.Win.CybeLor.ListBase.CybeLorBase).FocusedSplit.DisplayColumns.Clear();
            }
            base.Clear();
        }

		internal void SetFrame(C1.Win.CybeLor.ListBase.Frame gr)
		{
			this.frame = gr;
		}

		///<exclude/>
		public virtual int Add(C1DataColumn dc)
		{
			int i = InnerList.Add(dc);
			// DisplayIndex is set to the list position, so a column added to a list of three gets
			// 3.
			dc.DisplayIndex = i;
			if (notifyChanges && frame != null)
            {
                OnColumnAdded(dc);
            }
			return i;
		}
		
		///<exclude/>
		public void RemoveAt(int index)
		{
			C1DataColumn dc = this[index];
			if (notifyChanges && frame != null)
			{
				frame.Layout.ForwardColumnRemoved(dc);
			}
			base.RemoveAt(index);
		}
		
		///<exclude/>
		public void Remove(C1DataColumn dc)
		{
			RemoveAt(IndexOf(dc));
		}
		
		///<exclude/>
		public virtual void Insert(int index, C1DataColumn dc)
		{
			InnerList.Insert(index, dc);
			if (notifyChanges && frame != null)
            {
                OnColumnAdded(dc);
            }
		}
		
		/// <summary>
		/// Returns the index of the specified column.
		/// </summary>
		public int IndexOf(C1DataColumn dc)
		{
			return InnerList.IndexOf(dc);
		}
	}
}
