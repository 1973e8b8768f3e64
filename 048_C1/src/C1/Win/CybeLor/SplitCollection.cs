using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Microsoft.Win32;
using C1.Win.GaldaTia.Util.Xml.Serialization;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// List views collection in real row and col
	/// </summary>
	[Editor(typeof(C1.Win.CybeLor.Design.SplitCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class SplitCollection : CollectionBase, IMemberTypeEncoder
	{
		internal ListBase.Frame owner;
		internal int rowCount;
		internal int colCount;

		#region IMemberTypeEncoder implementation

		[EditorBrowsable(EditorBrowsableState.Never)]
			public string TypeToString(object o)
		{
			return _memberTypeEncoder.TypeToString(o);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
			public Type StringToType(string str)
		{
			return _memberTypeEncoder.StringToType(str);
		}
		
		/// <summary>
		/// Maps each view type to the type name stored when the layout is serialized; changing a
		/// name breaks reading layouts saved with the old one.
		/// </summary>
		static private MemberTypeEncoderHelper _memberTypeEncoder =
			new MemberTypeEncoderHelper
			(
			new object[,]
			{ 
				{typeof(Split), "C1.Win.CybeLor.MergeView"},
				{typeof(MultiLineColumnSplit), "C1.Win.CybeLor.MultipleLinesView"},
				{typeof(ListBoxView), "C1.Win.CybeLor.ListBoxView"}
			} );
		#endregion

		/// <summary>
		/// For internal use.
		/// </summary>
		internal SplitCollection() {}
		/// <summary>
		/// For internal use.
		/// </summary>
		internal SplitCollection(ListBase.Frame frame) { owner = frame; }

		public Split this[int index]
		{
			get { return (Split)InnerList[index]; }
			set { InnerList[index] = value; }
		}

		/// <summary>
		/// Matches on Caption2 and returns the first view with that name; an unknown name throws
		/// ArgumentException.
		/// </summary>
		public Split this[string name]
		{
			get 
			{
				foreach( ListBase.View view in InnerList)
					if( view.Caption2 == name )
						return (Split)view;
				throw new ArgumentException( Localization.Strings.InvalidSplitName );
			}
		}

		/// <summary>
		/// Views are stored row by row, so with colCount 3 the view at row 1, col 2 sits at index
		/// 5.
		/// </summary>
		public Split this[int row, int col]
		{
			get { return (Split)InnerList[colCount*row + col]; }
			set { InnerList[colCount*row + col] = value; }
		}

		/// <summary>
		/// Removes the object from this collection if it is possible
		/// </summary>
		[Obsolete("This method is not allowed to call from user's code.")]
		public new void RemoveAt(int index)
		{
			base.RemoveAt (index);
		}

		internal ListBase.View GetView(int row, int col)
		{
			return (ListBase.View)InnerList[colCount*row + col];
		}

		/// <summary>
		/// Adds a new View into real view collection
		/// </summary>
		/// <param name="view"></param>
		/// <returns></returns>
		internal int AddView(ListBase.View view)
		{
			// The view is attached to this collection's frame before it is stored.
			view.Host = owner;
			// a single view means one row and one column.
			if (colCount == 0 || rowCount == 0) colCount = rowCount = 1;
			return InnerList.Add(view);
		}

		/// <summary>
		/// Unlike AddView, this leaves rowCount and colCount unchanged.
		/// </summary>
		internal void InsertView(int index, ListBase.View view)
		{
			view.Host = owner;
			InnerList.Insert(index, view);
		}

		public int IndexOf(ListBase.View v)
		{
			return InnerList.IndexOf(v);
		}

		/// <summary>
		/// Gets the number of rows in this merged view
		/// </summary>
		public int RowCount{get{return rowCount;}}
		/// <summary>
		/// Gets the number of columns in this merged view
		/// </summary>
		public int ColCount{get{return colCount;}}
	}
}
