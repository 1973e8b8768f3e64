namespace C1.Win.GaldaTia.BaseGrid
{
	/// <summary>
	/// The ViewRow class manages the metrics and layout of a single Row in the GaldaTia.
	/// </summary>
	public class ViewRow 
	{
		/// <summary>
		/// Owning list; when null, size and visibility changes are stored but nothing is notified
		/// or refreshed.
		/// </summary>
		internal ViewRowList RowList;
		private object tag;

		private bool visible = true;
		private bool selected;
		
		/// <summary>
		/// size of the row in pixels.
		/// </summary>
		internal System.Drawing.Size RowSize = new System.Drawing.Size(-1, -1);
		
		/// <summary>
		/// position of internal cells.
		/// </summary>
		private System.Drawing.Point cellOffset = new System.Drawing.Point(0, 0);

		/// <summary>
		/// Data index; -1 until assigned.
		/// </summary>
		private int index = -1;

		internal ViewRow() : base()
		{
		}

		/// <summary>
		/// Copy constructor; RowList and the cell offset are not copied, so a clone starts detached
		/// with offset (0,0).
		/// </summary>
		internal ViewRow(ViewRow other)
		{
			this.tag = other.tag;
			this.visible = other.visible;
			this.selected = other.selected;
			this.RowSize = other.RowSize;
			this.index = other.index;
		}

		internal virtual ViewRow Clone()
		{
			return new ViewRow(this);
		}

		/// <summary>
		/// The data associated with this ViewRow.
		/// </summary>
		internal object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		
		/// <summary>
		/// Retrieve whether or not this ViewRow is visible.
		/// </summary>
		internal bool IsShown
		{
			get { return visible; }
			set { visible = value; }
		}

		/// <summary>
		/// Retrieve whether or not this ViewRow is visible.
		/// </summary>
		public bool Visible 
		{
			get { return visible; }
			set
			{
				// Notifies the list only on an actual change, so setting the same value twice
				// raises nothing.
				if (visible != value)
				{
					visible = value;
					if (RowList != null)
					{
						RowList.NotifyRowVisibilityChanged(this);
					}
				}
			}
		}

		/// <summary>
		/// Determines what type of row this object represents.
		/// </summary>
		[
		Localization.C1Description("ViewRow.RowType", "Type of row that this object represents")
		]
		public virtual RowTypeEnum RowType
		{
			get { return RowTypeEnum.DataRow; }
		}

		
		/// <summary>
		/// Retrieve whether or not this ViewRow is selected.
		/// </summary>
		internal bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}
		
		/// <summary>
		/// Gets or sets the height in pixels of this ViewRow.
		/// </summary>
		public int Height 
		{
			get { return RowSize.Height; }
			set
			{
				// Refreshes the owner only when the height really changes.
				if (RowSize.Height != value)
				{
					RowSize.Height = value;
					if (RowList != null)
					{
						RowList.RefreshOwner();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the width in pixels of this ViewRow.
		/// </summary>
		public int Width 
		{
			get { return RowSize.Width; }
			set
			{
				if (RowSize.Width != value)
				{
					RowSize.Width = value;
					if (RowList != null)
					{
						RowList.RefreshOwner();
					}
				}
			}
		}

		/// <summary>
		/// Returns the zero-based index of the data row.
		/// </summary>
		public int DataRowIndex
		{
			get 
			{
				// Requires RowList to be set; for a GroupByView owner, or no owner, the stored
				// Index is returned instead of a position looked up in the list.
				if (RowList.Owner != null)
					if (!(RowList.Owner is C1.Win.GaldaTia.GroupByView))
					{
						int tmprow = RowList.IndexOfRow(this);
						return RowList.Owner.CheckRowIndex(tmprow);
					}
				return Index;
			}
		}

		/// <summary>
		/// Temporary x position of internal cell for use during Draw routine.
		/// </summary>
		internal int OffsetX
		{
			get { return cellOffset.X; }
			set { cellOffset.X = value; }
		}

		/// <summary>
		/// Temporary y position of internal cell for use during Draw routine.
		/// </summary>
		internal int OffsetY
		{
			get { return cellOffset.Y; }
			set { cellOffset.Y = value; }
		}

		/// <summary>
		/// Bookmark holds the data index of this row.
		/// </summary>
		internal int Index
		{
			get {return this.index;}
			set {this.index = value;}
		}

		/// <summary>
		/// Local helper AutoSize function.
		/// </summary>
		public void AutoSize()
		{
			if (RowList != null)
				RowList.AutoSizeRow(this);
		}

		/// <summary>
		/// RowError returns the error if the underlying data object
		/// implements the IDataErrorInfo interface
		/// </summary>
		public string RowError
		{
			get
			{
				// Reads the list item at DataRowIndex; a null Error is reported as an empty
				// string.
				if (RowList.Owner!=null)
				{
					System.ComponentModel.IDataErrorInfo dataErrorInfo = 
				RowList.Owner.Grid.boundRowSource.List[DataRowIndex] as System.ComponentModel.IDataErrorInfo;
					if ((dataErrorInfo != null) && (dataErrorInfo.Error != null))
						return dataErrorInfo.Error;
				}
				return string.Empty;
			}
			set
			{
				if (RowList.Owner!=null)
				{
					// Writes only when the grid's DataSource is a DataTable, and only when the
					// text differs; other sources ignore the value.
					System.Data.DataTable tab = RowList.Owner.Grid.DataSource as System.Data.DataTable;
					System.Data.DataRowView rowView = (tab != null) ?
						RowList.Owner.Grid.boundRowSource.List[DataRowIndex] as System.Data.DataRowView : null;
					if ((rowView != null) && (value != rowView.Row.RowError))
						rowView.Row.RowError = value;
				}
			}
		}

	}
}
