using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Resources;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using C1.Win.GaldaTia.Design;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Represents collection of <see cref="C1DataColumn" /> objects.
	/// </summary>
	[Editor(typeof(GridColumnEditorTypeEditor), typeof(UITypeEditor))]
	public class C1DataColumnCollection : CollectionBase
	{
		/// <summary>
		/// Owning frame; when null, columns are stored without being attached.
		/// </summary>
		internal BaseGrid.Frame frame;
		/// <summary>
		/// When false, Add, Insert, RemoveAt and Clear skip view manager updates; subclasses turn
		/// it off around their own list changes.
		/// </summary>
		internal bool autoUpdate = true;
		
		internal C1DataColumnCollection()
		{
		}

		/// <summary>
		/// Create the collection of columns
		/// </summary>
		/// <param name="owner">The grid</param>
		internal C1DataColumnCollection(BaseGrid.Frame owner)
		{
			frame = owner;
		}
		
		/// <summary>
		/// Treats the data column as added.
		/// </summary>
		internal void AttachColumn(C1DataColumn c)
		{
			c.frame = frame;
			frame.columnLayoutState = LayoutEnum.Modified;
			frame.viewManager.AddColumnToAll(c);
		}
		
		protected override void OnInsert(int index, object value)
		{
			C1DataColumn c = value as C1DataColumn;
			
			// Only columns not yet bound to a grid are attached, so one inserted through the base
			// List is attached once.
			if (frame != null && c != null && c.frame == null)
				AttachColumn(c);
		}

		/// <summary>
		/// Gets or sets the <see cref="C1DataColumn" /> element at the specified index.
		/// </summary>
		public C1DataColumn this[int index]
		{
			get
			{
				if (index < 0 || index > InnerList.Count-1)
					return null;
				return (C1DataColumn)InnerList[index];
			}
			set
			{
				// The setter writes the list directly, with no attach or detach.
				InnerList[index] = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="C1DataColumn" /> element by data field or caption.
		/// </summary>
		public C1DataColumn this[string name]
		{
			get
			{
				foreach (C1DataColumn col in InnerList)
				{
					// Case-insensitive match on data field or caption; throws when none matches.
					if(string.Compare(col.DataField, name, true) == 0 || string.Compare(col.Caption, name, true) == 0)
						return col;
				}
				throw new ArgumentException(Strings.DataFieldOrCaptionNotFound);					
			}
		}

		public new void Clear ()
		{
			// Each column is detached before the list empties; the view manager is cleared only
			// when autoUpdate is on.
			if(frame != null)
				for(int i = 0; i < InnerList.Count; i++)
				{
					C1DataColumn col = this[i];
					frame.DetachColumn(col);
				}

			if(autoUpdate && frame != null)
				frame.viewManager.ClearDisplayColumns();
			base.Clear();
		}

		internal void ClearInternal()
		{
			base.Clear();
		}

		/// <summary>
		/// Adds the <see cref="C1DataColumn" /> element to the collection.
		/// </summary>
		/// <param name="dc"><see cref="C1DataColumn" /> element</param>
		public virtual int Add(C1DataColumn dc)		
		{
			int index = InnerList.Add(dc);
			// Depth records the column's position at the time it was added.
			dc.Depth = index;
			if (autoUpdate && frame != null)
				AttachColumn(dc);
			
			if(frame != null) {
				// Detaching first keeps the frame from attaching the same column twice.
				frame.DetachColumn(dc);
				frame.AttachColumn(dc);
			}
			
			return index;
		}

		/// <summary>
		/// Removes the <see cref="C1DataColumn" /> element 
		/// at the specified index.
		/// </summary>
		/// <param name="index">The index of the value to remove.</param>
		public new void RemoveAt(int index)
		{
			C1DataColumn dc = this[index];

			// Expressions registered for the column are dropped before the column leaves the view
			// and the list.
			if (dc.HasExpression)			
				dc.frame.RemoveExpression(dc.EffectiveDataName, BoolMode.Editor2);

			if (!string.IsNullOrEmpty(dc.FooterExpression))			
				dc.frame.RemoveExpression(dc.EffectiveDataName, BoolMode.Calculated);

			if (autoUpdate && frame != null)				
				frame.viewManager.RefreshColumn(dc);

			if(frame != null)
				frame.DetachColumn(dc);

			base.RemoveAt(index);
		}

		/// <summary>
		///Inserts the <see cref="C1DataColumn" /> element into the
		/// collection at the specified index.
		/// </summary>
		/// <param name="index">The index to insert the value.</param>
		/// <param name="dc"><see cref="C1DataColumn" /> element</param>
		public virtual void Insert( int index, C1DataColumn dc )
		{
			InnerList.Insert(index, dc);
			if (autoUpdate && frame != null)
				AttachColumn(dc);

			if(frame != null)
				frame.AttachColumn(dc);
		}

		/// <summary>
		/// Returns the index at which a specified column 
		/// occurs.
		/// </summary>
		/// <param name="dc">The <see cref="C1DataColumn" /> to locate..</param>
		public int IndexOf (C1DataColumn dc)
		{
			return InnerList.IndexOf(dc);
		}

		/// <summary>
		/// Matches data field only, case-sensitively; -1 when absent.
		/// </summary>
		public int IndexOf( string dataField )
		{
			int index = -1;
			for(int i=0; i<InnerList.Count; i++)
			{
				if(string.Compare(((C1DataColumn)InnerList[i]).DataField, dataField, false) == 0)
				{
					index = i;
					break;
				}
			}
			return index;
		}
	}
}
