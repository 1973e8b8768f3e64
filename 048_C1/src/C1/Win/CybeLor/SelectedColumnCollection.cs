/*
 * Tracks the selected columns as a C1DataColumnCollection that sets each column's selected flag
 * when it enters and clears the flag when it leaves. Each change is reported to the frame's layout
 * through NotifyColumnAdded, and notifyChanges is switched off around base calls so the base class
 * sends no attach or removal notices.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;
using C1.Win.CybeLor.Localization;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Collection of selected columns.
	/// </summary>
	public class SelectedColumnCollection : C1DataColumnCollection
	{
		internal SelectedColumnCollection(C1.Win.CybeLor.ListBase.Frame g) : base(g)
		{
		}

		/// <summary>
		/// Unselects every column and empties the list without any layout call.
		/// </summary>
		internal new void Clone()
		{
			for (int i=0; i<InnerList.Count; i++)
			{
				this[i].selected = false;
			}
			notifyChanges = false;
			base.Clear();
			notifyChanges = true;
		}

		///<exclude/> 
		protected override void OnClear()
		{

		}

		///<exclude/>
		public new void Clear()
		{
			for (int i=0; i<InnerList.Count; i++)
			{
				C1DataColumn dc = this[i];
				dc.selected = false;
				frame.Layout.NotifyColumnAdded(dc);
			}
			notifyChanges = false;
			base.Clear();
			notifyChanges = true;
		}
		
		///<exclude/>
		public new void RemoveAt(int index)
		{
			this[index].selected = false;
			C1DataColumn dc = this[index];
			frame.Layout.NotifyColumnAdded(dc);
			notifyChanges = false;
			base.RemoveAt(index);
			notifyChanges = true;
		}

		/// <summary>
		/// Hides the base method, so the base class's own Add, Insert and OnInsert still call the
		/// base version.
		/// </summary>
		internal new int OnColumnAdded(C1DataColumn dc)
		{
			dc.selected = true;
			return InnerList.Add(dc);
		}
		///<exclude/>
		public override int Add(C1DataColumn dc)
		{
			dc.selected = true;
			frame.Layout.NotifyColumnAdded(dc);
			return InnerList.Add(dc);
		}
		
		///<exclude/>
		public override void Insert(int index, C1DataColumn dc)
		{
			dc.selected = true;
			frame.Layout.NotifyColumnAdded(dc);
			notifyChanges = false;
			base.Insert(index, dc);
			notifyChanges = true;
		}
		
	}
}
