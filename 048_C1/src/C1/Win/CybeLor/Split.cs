namespace C1.Win.CybeLor
{
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// One pane of the list as the public object model shows it (the frame's Splits); it is a
	/// <see cref="ListBase.View"/>, and the layouts name it as the merge view.
	/// </summary>
	public class Split : ListBase.View
	{
		internal Split()
		{
		}

		internal Split(ListBase.Frame frame) : base(frame)
		{
		}

		internal Split(ListBase.View other) : base(other)
		{
		}

		/// <summary>Gets or sets the caption shown above the split's column headers.</summary>
		public string Caption
		{
			get { return TitleText; }
			set { TitleText = value ?? string.Empty; InvalidateHost(); }
		}

		/// <summary>Gets or sets the style that the caption is drawn with.</summary>
		[Browsable(false)]
		public Style CaptionStyle
		{
			get { return HeaderStyle; }
			set { HeaderStyle = value; }
		}

		/// <summary>Gets or sets whether the split shows its column headers.</summary>
		public bool ColumnHeaders
		{
			get { return ShowColumnHeaders; }
			set { ShowColumnHeaders = value; RecalculateLayout(); InvalidateHost(); }
		}

		/// <summary>Gets or sets whether the user can move columns by dragging their headers.</summary>
		public bool AllowColMove
		{
			get { return AllowColumnMove; }
			set { AllowColumnMove = value; }
		}

		/// <summary>Gets or sets whether a click on a column header selects the column.</summary>
		public bool AllowColSelect
		{
			get { return AllowHeaderClick; }
			set { AllowHeaderClick = value; }
		}

		/// <summary>Gets or sets whether a click on a record selector selects the row.</summary>
		public bool AllowRowSelect
		{
			get { return AllowRowFocus; }
			set { AllowRowFocus = value; }
		}

		/// <summary>Gets or sets how the user can size the split's rows.</summary>
		public RowSizingEnum AllowRowSizing
		{
			get { return RowSizing; }
			set { RowSizing = value; }
		}

		/// <summary>Gets or sets whether even and odd rows take their own styles.</summary>
		public bool AlternatingRowStyle
		{
			get { return AlternatingRows; }
			set { AlternatingRows = value; InvalidateHost(); }
		}

		/// <summary>Gets or sets the row shown at the top of the split.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FirstRow
		{
			get { return GetTopRow(); }
			set { ScrollToRow(value); }
		}

		/// <summary>Gets or sets the leftmost column shown in the split.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int LeftCol
		{
			get { return GetFirstVisibleColumn(); }
			set { ScrollToColumn(value); }
		}

		/// <summary>
		/// Gets whether the current cell is in view; setting it to true scrolls the current cell into
		/// view.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CurrentCellVisible
		{
			get
			{
				return CurrentRow >= GetTopRow() && CurrentRow <= GetBottomRow()
					&& CurrentColumn >= GetFirstVisibleColumn() && CurrentColumn <= GetLastVisibleColumn();
			}
			set
			{
				if (!value || CurrentRow < 0)
					return;
				ScrollToRowIndex(CurrentRow);
				if (CurrentColumn >= 0)
					ScrollToColumn(CurrentColumn);
			}
		}

		/// <summary>
		/// Takes the layout settings of a split saved earlier (its columns, caption, headers and
		/// footers, record selector and row sizing); the rows stay as they are.
		/// </summary>
		internal void CopyFrom(Split source)
		{
			DisplayColumns2 = new C1DisplayColumnCollection(this, source.DisplayColumns2);
			TitleText = source.TitleText;
			ShowColumnHeaders = source.ShowColumnHeaders;
			ShowColumnFooters = source.ShowColumnFooters;
			HeaderHeight = source.HeaderHeight;
			FooterHeight = source.FooterHeight;
			ShowRecordSelector = source.ShowRecordSelector;
			RecordSelectorWidth = source.RecordSelectorWidth;
			RowSizing = source.RowSizing;
			AlternatingRows = source.AlternatingRows;
			RecalculateLayout();
		}

		/// <summary>
		/// Gets the columns that this split shows.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public C1DisplayColumnCollection DisplayColumns
		{
			get { return DisplayColumns2; }
		}

		// The split's styles as a layout stores them (each is named in the layout's style table,
		// so a loaded split finds them again when it is attached to its list).
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal Style Style { get { return CellStyle; } set { CellStyle = value; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal Style HeadingStyle { get { return BaseStyle; } set { BaseStyle = value; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal Style FooterStyle { get { return FooterStyle2; } set { FooterStyle2 = value; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal Style InactiveStyle { get { return DisabledCellStyle; } set { DisabledCellStyle = value; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal Style HighLightRowStyle { get { return CurrentCellStyle; } set { CurrentCellStyle = value; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal Style SelectedStyle { get { return SelectedRowStyle; } set { SelectedRowStyle = value; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal Style EvenRowStyle { get { return EvenRowStyle2; } set { EvenRowStyle2 = value; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal Style OddRowStyle { get { return OddRowStyle2; } set { OddRowStyle2 = value; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal Style RecordSelectorStyle { get { return RecordSelectorStyle2; } set { RecordSelectorStyle2 = value; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal Style GroupStyle { get { return SpecialStyle; } set { SpecialStyle = value; } }

		/// <summary>The columns as a layout stores them.</summary>
		internal virtual C1DisplayColumnCollection internalCols
		{
			get { return DisplayColumns2; }
			set { DisplayColumns2 = value; }
		}

		/// <summary>The record selector width that the split returns to when it is reset.</summary>
		internal virtual int DefRecSelWidth
		{
			get { return DefaultRecordWidth; }
			set { DefaultRecordWidth = value; }
		}

		/// <summary>Whether the split lays out a filter bar under its column headers; the list has no setting that turns it on.</summary>
		internal bool FilterBarOn;

		/// <summary>The filter bar's area, laid out under the column headers while <see cref="FilterBarOn"/>.</summary>
		internal Rectangle FilterBarBounds;

		/// <summary>
		/// Finds the column whose filter cell holds the point; a split without a filter bar has none.
		/// </summary>
		protected virtual bool FilterColumnAt(Point p, out int index)
		{
			index = -1;
			return false;
		}

		/// <summary>The filter cell of a column; empty for a split without a filter bar.</summary>
		protected virtual Rectangle getFilterRect(int column)
		{
			return Rectangle.Empty;
		}
	}
}
