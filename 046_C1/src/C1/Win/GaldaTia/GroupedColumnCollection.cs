using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Resources;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Collection used to hold the grouped columns of the grid.
	/// </summary>
	/// <example>
	/// The following example groups grid column by Year.
	/// This example assumes you have placed a <see cref="GaldaTia" />: <c>GaldaTia1</c> and a Db_NwindDataSet1 variable on the form.
	/// <code>
	///	Private Sub Form1_Load(Byval sender As System.Object, Byval e As System.EventArgs)Handles Me.Load		
	///		Me.GaldaTia1.GroupedColumns.Add(Me.GaldaTia1.Columns("Year"))
	///	End Sub
	/// </code>
	///	OR
	/// <code>
	///	private void Form1_Load(object sender, System.EventArgs e)
	///	{
	///		this.galdaTia1.GroupedColumns.Add(this.galdaTia1.Columns["Year"]);		
	///	}
	/// </code>
	///	</example>
	///	<seealso cref="GaldaTia.GroupedColumns" />
	/// <seealso cref="GroupedColumnCollection" />
	[Editor(typeof(GroupedColumnCollectionEditor), typeof(UITypeEditor))]
	public class GroupedColumnCollection : C1DataColumnCollection
	{
		internal GroupedColumnCollection(BaseGrid.Frame owner) : base(owner)
		{
		}

		/// <summary>
		/// Empties the list without ungrouping columns in the view or refreshing the grouped view.
		/// </summary>
		internal void ClearInner()
		{
			InnerList.Clear();
		}

		#region CollectionBase methods

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		public new void Clear()
		{
			// Each column is ungrouped in the view before the list empties, then the grouped view
			// is rebuilt.
			for (int i = 0; i < InnerList.Count; i++)
			{
				C1DataColumn col = this[i];
				frame.viewManager.SetColumnSortState(col, false);
			}

			InnerList.Clear();
			if(frame != null)
				((GaldaTia)frame).UpdateGroupedView();
		}

		/// <summary>
		/// Inserts before removing, so i1 must already count the inserted item: with i2 below i1,
		/// the original sits at i1 + 1.
		/// </summary>
		internal void MoveItem(int i1, int i2, C1DataColumn dst)
		{
			InnerList.Insert(i2, dst);
			InnerList.RemoveAt(i1);
		}

		/// <summary>
		/// The Inner methods change grouping state but do not rebuild the grouped view; callers
		/// must do that.
		/// </summary>
		internal void RemoveInner(int index)
		{
			C1DataColumn dc = this[index];
			frame.viewManager.SetColumnSortState(dc, false);
			InnerList.RemoveAt(index);
		}

		internal int AddInner(C1DataColumn dc)
		{
			int index = InnerList.Add(dc);
			frame.viewManager.SetColumnSortState(dc, true);
			return index;
		}

		internal void InsertInner(int index, C1DataColumn dc)
		{
			InnerList.Insert(index, dc);
			frame.viewManager.SetColumnSortState(dc, true);
		}

		/// <summary>
		/// Exchange two columns in collection
		/// </summary>
		/// <param name="src">Src column index</param>
		/// <param name="dst">Dst column index</param>
		public void Exchange(int src, int dst)
		{
			// Removal shifts later items, so dst is an index in the list after removal.
			object obj = InnerList[src];
			InnerList.RemoveAt(src);
			InnerList.Insert(dst, obj);
			((GaldaTia)frame).UpdateGroupedView();
		}

		/// <summary>
		/// Remove the <see cref="C1DataColumn" /> element
		///	from the collection.
		/// </summary>
		/// <param name="index">The index of the value to remove.</param>
		new public void RemoveAt (int index)
		{
			C1DataColumn dc = this[index];
			frame.viewManager.SetColumnSortState(dc, false);
			// A column leaving the group loses its sort direction.
			dc.sortDirection = SortDirEnum.None;
			InnerList.RemoveAt(index);
			((GaldaTia)frame).UpdateGroupedView();
		}

		/// <summary>
		/// Inserts the <see cref="C1DataColumn" /> element into the
		/// collection.
		/// </summary>
		/// <param name="dc"><see cref="C1DataColumn" />.</param>
		public override int Add (C1DataColumn dc)
		{
			CheckColumnHierarchy(dc);
			int index = InnerList.Add (dc);
			frame.viewManager.SetColumnSortState(dc, true);
			((GaldaTia)frame).UpdateGroupedView();
			return index;
		}

		/// <summary>
		/// Inserts the <see cref="C1DataColumn" /> element into the
		/// collection.
		/// </summary>
		/// <param name="index">The index to insert the value.</param>
		/// <param name="dc"><see cref="C1DataColumn" />.</param>
		public override void Insert (int index, C1DataColumn dc)
		{
			CheckColumnHierarchy(dc);
			InnerList.Insert(index, dc);
			frame.viewManager.SetColumnSortState(dc, true);
			// Insert sets ascending sort, but Add leaves the sort direction unchanged.
			dc.sortDirection = SortDirEnum.Ascending;
			((GaldaTia)frame).UpdateGroupedView();
		}

		/// <summary>
		/// Checks collectipn has duplicate columns
		/// </summary>
		void CheckColumnHierarchy(C1DataColumn dc)
		{
			// Duplicates are rejected, and so is a column whose grouping would leave no ungrouped
			// column: with three grid columns and two grouped, the third throws.
			if(InnerList.Contains(dc))
				throw new System.ArgumentException(Strings.ColumnAlreadyExistsInCollection);

			// #35919. Ensuring all columns can not be grouped.
			bool isLastColumn = true;
			foreach(C1DataColumn col in ((GaldaTia)frame).Columns)
			{
				if(col == dc)
					continue;
				if(!InnerList.Contains(col))
				{
					isLastColumn = false;
					break;
				}
			}
			if(isLastColumn)
				throw new System.InvalidOperationException(Strings.LastColumnCanNotBeGrouped);
		} 

		#endregion
	}
}
