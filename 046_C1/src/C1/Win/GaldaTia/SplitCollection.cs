using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using C1.Win.GaldaTia.Util;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using C1.Win.GaldaTia.Design;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Collection used to hold grid splits.
	/// </summary>
	[Editor(typeof(SplitCollectionEditor), typeof(UITypeEditor))]
	public class SplitCollection : CollectionBase, IMemberTypeEncoder
	{
		internal BaseGrid.Frame frame;

		/// <summary>
		/// Obsolete
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string TypeToString(object o)
		{
			// Types not listed in the table encode as full name and assembly name joined by two
			// dashes.
			string str = m_class2string.TypeToString(o);
			if(str == null)
			{
				Type type = o.GetType();
				str = type.FullName + "--" + type.Assembly.GetName().Name;
			}
			return str;
		}
		/// <summary>
		/// Obsolete
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Type StringToType(string str)
		{
			Type type = m_class2string.StringToType(str);
			if(type == null)
			{
				// Turns the two dashes back into a comma to form an assembly-qualified name for
				// Type.GetType.
				str = str.Replace("--", ",");
				type = Type.GetType(str);
			}
			return type;
		}
		/// <summary>
		/// Grid dimensions used by the row/column indexers; row-major layout, so with 3 columns,
		/// row 1 col 2 maps to index 5.
		/// </summary>
		internal int rowTotal;
		internal int colTotal;

		/// <summary>
		/// Fixed table pairing split types with the stored type names used by TypeToString and
		/// StringToType.
		/// </summary>
		static MemberTypeEncoderHelper m_class2string = new MemberTypeEncoderHelper(
			new object[,] {
								{typeof(Split), "C1.Win.GaldaTia.MergeView"},
								{typeof(MultiRowSplit), "C1.Win.GaldaTia.MultipleLinesView"},
								{typeof(ColumnSplit), "C1.Win.GaldaTia.MultipleLinesFixedView"},
								{typeof(SplitView), "C1.Win.GaldaTia.InvertedView"},
								{typeof(HierarchicalView), "C1.Win.GaldaTia.HierarchicalView"},
								{typeof(ColumnHeaderView), "C1.Win.GaldaTia.FormView"},
								{typeof(GroupByView), "C1.Win.GaldaTia.GroupByView"},
								{typeof(DropdownView), "C1.Win.GaldaTia.DropdownView"}
											});

		internal SplitCollection(){}
		/// <summary>
		/// Create a of splits in the parent grid.
		/// </summary>
		/// <param name="owner">Owner grid</param>
		internal SplitCollection(BaseGrid.Frame owner)
		{
			frame = owner;
		}

		protected override void OnInsert(int index, object value)
		{
			Split s = value as Split;
			if (frame != null && s != null && s.Grid == null)
				s.Grid = frame;
		}

		/// <summary>
		/// Accesses the split at the specified index
		/// </summary>
		public Split this[int index]
		{
			get
			{
				return (Split)InnerList[index];
			}
			set
			{
				InnerList[index] = value;
			}
		}

		/// <summary>
		/// Accesses the split by its name.
		/// </summary>
		public Split this[string name]
		{
			get
			{
				foreach (BaseGrid.View view in this.InnerList)
				{
					// Matches DefaultCaption exactly and case-sensitively; a miss throws.
					if (view.DefaultCaption == name)
						return (Split)view;
				}
				throw new ArgumentException(Localization.Strings.InvalidSplitName);
			}
		}

		/// <summary>
		/// Indexer of splits collection. Sorted by row and column.
		/// </summary>
		public Split this[int row, int col]
		{
			get
			{
				return (Split)InnerList[colTotal * row + col];
			}
			set
			{
				InnerList[colTotal * row + col] = value;
			}
		}
	
		internal BaseGrid.View GetView(int row, int col)
		{
			return (BaseGrid.View)InnerList[colTotal * row + col];
		}

		internal int AddView(BaseGrid.View view)
		{
			view.Grid = frame;
			// The first added view makes the layout 1 by 1; later adds leave the totals unchanged.
			if (colTotal == 0 || rowTotal == 0)
				colTotal = rowTotal = 1;
			return InnerList.Add(view);
		}

		/// <summary>
		/// Inserting does not update rowTotal or colTotal.
		/// </summary>
		internal void InsertView(int index, BaseGrid.View view)
		{
			view.Grid = frame;
			InnerList.Insert(index, view);
		}

		/// <summary>
		/// Returns the index of the specified split.
		/// </summary>
		public int IndexOf(BaseGrid.View v)
		{
			return InnerList.IndexOf(v);
		}

		/// <summary>
		///Gets the number of split rows
		/// </summary>
		public int RowCount
		{
			get
			{
				return rowTotal;
			}
		}

		/// <summary>
		///Gets the number of split columns
		/// </summary>
		public int ColCount
		{
			get
			{
				return colTotal;
			}
		}
	}
}
