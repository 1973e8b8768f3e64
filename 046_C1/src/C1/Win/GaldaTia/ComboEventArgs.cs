using System;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Handles events for the Dropdown Click event.
	/// </summary>
	public class ComboEventArgs :  ColEventArgs 
	{
    /// <summary>
    /// Index of the chosen item as supplied by the grid when the event is raised; this class never
    /// checks it against the list.
    /// </summary>
    private int _selIndex;
		/// <summary>
		/// Row and display column are kept by ColEventArgs; only the selected index is added here.
		/// </summary>
		internal ComboEventArgs(int row, int selIndex,C1DisplayColumn col):base (row, col)
		{
			_selIndex=selIndex;
		}

		/// <summary>
		/// An integer value that indicates the selected item in the list box.
		/// </summary>
		public int SelectedIndex
		{
			get{return _selIndex;}
		}
	}

	/// <summary>
	/// Handles events for the Group column event.
	/// </summary>
	public class GroupColEventArgs : System.EventArgs
	{
		/// <summary>
		/// Both values are fixed at construction and exposed read-only, so a handler cannot
		/// redirect which column is grouped.
		/// </summary>
		private int _colIndex;
		private C1DataColumn _col;
		/// <summary>
		/// Parameter names start with a capital letter here, unlike the other constructors in this
		/// file.
		/// </summary>
		internal GroupColEventArgs(int ColIndex, C1DataColumn Col)
		{
			_colIndex=ColIndex;
			_col=Col;
		}

		/// <summary>
		/// The index of the column in the Columns collection.
		/// </summary>
		public int ColIndex
		{
			get{return _colIndex;}
		}

		/// <summary>
		/// Specifies the column the new Group column occupied.
		/// </summary>
		public C1DataColumn DataColumn
		{
			get{return _col;}
		}
	}

	/// <summary>
	/// Handles events for the OwnerDrawCell event.
	/// </summary>
	public class OwnerDrawCellEventArgs:System.EventArgs
	{
		/// <summary>
		/// All fields except Style, Handled and DrawCellFlags are read-only for handlers. Only
		/// those three can carry a decision back to the grid.
		/// </summary>
		private System.Drawing.Rectangle m_cellRect;
		private int m_row;
		private int m_split;
		private int m_col;
		/// <summary>
		/// The Graphics object is passed in and not disposed here, so a handler should draw on it
		/// without keeping it past the event.
		/// </summary>
		private System.Drawing.Graphics m_graph;
		private string m_text;
		private Style m_cellStyle;
		private bool m_handled;
		private C1DisplayColumn m_col1;
    /// <summary>
    /// Never set by the constructor, so it starts as the enum's default value until a handler
    /// assigns it.
    /// </summary>
    private C1.Win.GaldaTia.Styles.DrawCellFlags _drawCellFlags;

		/// <summary>
		/// The split, row and column indexes are stored next to the display column object; the int
		/// col and col1 come in as separate arguments and are not checked against each other.
		/// </summary>
		internal OwnerDrawCellEventArgs(System.Drawing.Graphics graph,System.Drawing.Rectangle cellrect,int split, int row,int col,
			string text,Style cellstyle,
			C1DisplayColumn col1)
		{
			m_graph=graph;
			m_cellRect=cellrect;
			m_split=split;
			m_row=row;
			m_col=col;
			m_text=text;
			m_cellStyle=cellstyle;
			m_col1=col1;
		}

		/// <summary>
		/// The bounding rectangle of the cell.
		/// </summary>
		public System.Drawing.Rectangle CellRect
		{
			get{return m_cellRect;}
		}

		/// <summary>
		/// The row the cell is in.
		/// </summary>
		public int Row
		{
			get{return m_row;}
		}

		/// <summary>
		/// The split the cell is in.
		/// </summary>
		public int Split
		{
			get{return m_split;}
		}

		/// <summary>
		/// The column the cell is in.
		/// </summary>
		public int Col
		{
			get{return m_col;}
		}

		/// <summary>
		/// The graphics object used to draw the cell.
		/// </summary>
		public System.Drawing.Graphics Graphics
		{
			get{return m_graph;}
		}

		/// <summary>
		/// The text of the cell.
		/// </summary>
		public string Text
		{
			get{return m_text;}
		}

		/// <summary>
		/// The style the cell will be rendered with.
		/// </summary>
		public Style Style
		{
			get{return m_cellStyle;}
			// The setter replaces the whole style reference, so the grid paints with whatever
			// object the handler supplies.
			set{m_cellStyle=value;}
		}

		/// <summary>
		/// If True, the GaldaTia will not attempt to draw the cell.
		/// </summary>
		public bool Handled
		{
			get{return m_handled;}
			// False by default. A handler sets it to true after drawing the cell itself.
			set{m_handled=value;}
		}

		/// <summary>
		/// The column the cell is in.
		/// </summary>
		public C1DisplayColumn Column
		{
			get{return m_col1;}
		}
    /// <summary>
    /// Flags used to control how the grid is painting a cell.
    /// </summary>
    public C1.Win.GaldaTia.Styles.DrawCellFlags DrawCellFlags
    {
      get { return _drawCellFlags; }
      set { _drawCellFlags = value; }
    }
  }

	/// <summary>
	/// Handles events for the OwnerDrawPage event.
	/// Allows manual printing of GaldaTia.
	/// </summary>
	public class OwnerDrawPageEventArgs : System.EventArgs
	{
		/// <summary>
		/// Holds the print helper so the handler can draw the page through it; nothing else is
		/// carried.
		/// </summary>
		private C1OwnerDrawPrint m_owner;
		internal OwnerDrawPageEventArgs(C1OwnerDrawPrint owner)
		{
			m_owner=owner;
		}

		/// <summary>
		/// The owner OwnerDrawPrint object.
		/// </summary>
		public C1OwnerDrawPrint OwnerDrawPrint
		{
			get{return m_owner;}
		}
	}

	/// <summary>
	/// Provides access to properties for Row and Column Change events.
	/// </summary>
	public class RowColChangeEventArgs : System.EventArgs
	{ 
        /// <summary>
        /// Both values describe the position before the change, so a handler compares them with the
        /// grid's current row and column.
        /// </summary>
        private int m_lastrow;
        private int m_lastcol;
        internal RowColChangeEventArgs(int lastRow, int lastCol)
        {
            m_lastrow = lastRow;
            m_lastcol = lastCol;
        }
        /// <summary>
        /// The Last Row property.
        /// </summary>
        public int LastRow
        {
            get
            {
                return m_lastrow;
            }
        }
        /// <summary>
        /// The Last Column property.
        /// </summary>
        public int LastCol
        {
            get
            {
                return m_lastcol;
            }
        }
	}

	/// <summary>
	/// Handles events for when the grid needs data for Unbound column.
	/// </summary>
	public class UnboundColumnFetchEventArgs:System.EventArgs
	{ 
		int m_row;
		int m_col;
		C1DataColumn m_column;
		/// <summary>
		/// Starts empty rather than null, so a handler that never sets Value hands an empty string
		/// back to the grid.
		/// </summary>
		string m_value = string.Empty;

		/// <summary>
		/// This overload leaves Value at its empty default. The other one starts it from a supplied
		/// string.
		/// </summary>
		internal UnboundColumnFetchEventArgs(int rowIndex, int colIndex, C1DataColumn col)
		{
			m_row = rowIndex;
			m_col = colIndex;
			m_column = col;
		}
		internal UnboundColumnFetchEventArgs(int rowIndex, int colIndex, C1DataColumn col, string val)
		{
			m_row = rowIndex;
			m_col = colIndex;
			m_column = col;
			m_value = val;
		}
		
		/// <summary>
		/// The current row
		/// </summary>
		public int Row
		{ 
			get{return m_row;}
		}

		/// <summary>
		/// The index of the column determining where in the table the column appears.
		/// </summary>
		public int Col
		{ 
			get{return m_col;}
		}

    /// <summary>
    /// Unbound Column in DataColumn collection that is associated with this display column.
    /// </summary>
    public C1DataColumn Column
		{ 
			get{return m_column;}
		}

		/// <summary>
		/// The Unbound Value
		/// </summary>
		public string Value
		{ 
			get{return m_value;}
			// The grid reads the value back after the event, so assigning here is how a handler
			// fills the unbound cell.
			set{m_value=value;}
		}
	}

	/// <summary>
	/// Provides access to properties for Split event.
	/// </summary>
	public class SplitEventArgs:System.EventArgs
	{
		private int m_split;
		internal SplitEventArgs(int split)
		{
			m_split=split;
		}
		/// <summary>
		/// Determines the index of the split.
		/// </summary>
		public int SplitIndex
		{
			get{return m_split;}
		}
	}

	/// <summary>
	/// Provides access to properties for the FormatText event.
	/// </summary>
	public class FormatTextEventArgs:System.EventArgs
	{
    /// <summary>
    /// The column index is stored first, and the constructor also takes it before the row, while
    /// most other event data in this file takes row first.
    /// </summary>
    private int _col;
		private int _row;
		/// <summary>
		/// Holds the formatted text; a handler can replace it and the new string is what it passes
		/// on.
		/// </summary>
		private string _value;
		private C1DataColumn _dataCol;
		internal FormatTextEventArgs(int col, int row, string Value, C1DataColumn dataCol)
		{
			_col = col;
			_row = row;
			_value = Value;
			_dataCol=dataCol;
		}
		/// <summary>
		/// Column index.
		/// </summary>
		public int ColIndex { get { return _col; } }

		/// <summary>
		/// Current row.
		/// </summary>
		public int Row { get { return _row; } }

		/// <summary>
		/// String equivilent of the value.
		/// </summary>
		public string Value { get { return _value; } set { _value = value; } }

		/// <summary>
		/// Column in the DataColumns collection the Display Column is associated with.
		/// </summary>
		public C1DataColumn Column { get { return _dataCol; } }
	}

	/// <summary>
	/// Provides access to properties for the FetchCellStyle and FetchGroupCellStyle events.
	/// </summary>
	public class FetchCellStyleEventArgs : System.EventArgs
	{
    /// <summary>
    /// The condition flags describe the cell state (for example focus or selection) that the style
    /// is being fetched for.
    /// </summary>
    private CellStyleFlag _cond;
		private int _split;
		private int _row;
		private int _col;
		/// <summary>
		/// CellStyle has no setter, so a handler changes the style by altering this object's
		/// properties, not by swapping it.
		/// </summary>
		private Style _cellStyle;
		private C1DisplayColumn _col1;
		internal FetchCellStyleEventArgs(CellStyleFlag cond, int split, int row, int col, Style cellstyle, 
			C1DisplayColumn col1)
		{
			_cond=cond;
			_split=split;
			_row=row;
			_col=col;
			_cellStyle=cellstyle;
			_col1=col1;
		}

		/// <summary>
		/// Provides the conditions under which 
		/// the cell or group cell is displayed.
		/// </summary>
		public CellStyleFlag Condition
		{
			get{return _cond;}
		}

		/// <summary>
		/// Determines the index of the split.
		/// </summary>
		public int Split
		{
			get{return _split;}
		}

		/// <summary>
		/// Determines the index of the row.
		/// </summary>
		public int Row
		{
			get{return _row;}
		}

		/// <summary>
		/// Determines the index of the column.
		/// </summary>
		public int Col
		{
			get{return _col;}
		}

		/// <summary>
		/// Determines the style attributes applied to 
		/// the cell's border, text, and background.
		/// </summary>
		public Style CellStyle
		{
			get{return _cellStyle;}
		}

    /// <summary>
    /// Determines column properties.
    /// </summary>
    public C1DisplayColumn Column
		{
			get{return _col1;}
		}
	}

	/// <summary>
	/// Provides access to properties for the FetchGroupCellStyle event.
	/// </summary>
	public class FetchGroupCellStyleEventArgs:FetchCellStyleEventArgs
	{
    /// <summary>
    /// Adds the group value and the row range it covers to the normal cell-style data.
    /// </summary>
    private string _groupText;
		/// <summary>
		/// StartRowIndex and EndRowIndex bound the rows covered by the group; this class does not
		/// check that start is less than or equal to end.
		/// </summary>
		private int _startRow;
		private int _endRow;
		internal FetchGroupCellStyleEventArgs(CellStyleFlag cond, int split, int row, int col, Style cellstyle, 
			C1DisplayColumn col1,
			string groupText,int startrow,int endrow):base(cond,split,row,col,cellstyle,col1)
		{
			_groupText=groupText;
			_startRow=startrow;
			_endRow=endrow;
		}

		/// <summary>
		/// Value that the data is being grouped on.
		/// </summary>
		[C1Description("FetchGroupCellStyleEventArgs.GroupText","Value that the data is being grouped on.")]
		public string GroupText
		{
			get
			{
				return _groupText;
			}
		}

		/// <summary>
		/// First row index that is being grouped.
		/// </summary>
		[C1Description("FetchGroupCellStyleEventArgs.StartRowIndex","First row index that is being grouped.")]
		public int StartRowIndex
		{
			get{return _startRow;}
		}

		/// <summary>
        /// Last row index that is being grouped.
		/// </summary>
		[C1Description("FetchGroupCellStyleEventArgs.EndRowIndex","Last row index that is being grouped.")]
		public int EndRowIndex
		{
			get{return _endRow;}
		}
	}

	/// <summary>
	/// Provides access to properties for the FetchRowStyle event.
	/// </summary>
	public class FetchRowStyleEventArgs:System.EventArgs
	{
		private int _split;
		private int _row;
		/// <summary>
		/// Read-only reference; a handler styles the row by changing properties on the object it is
		/// given.
		/// </summary>
		private Style _cellStyle;
		internal FetchRowStyleEventArgs(int split, int row, Style cellstyle)
		{
			_split=split;
			_row=row;
			_cellStyle=cellstyle;
		}

		/// <summary>
		/// Determines the index of the split.
		/// </summary>
		public int Split
		{
			get {return _split;}
		}

		/// <summary>
		/// Determines the index of the row.
		/// </summary>
		public int Row
		{
			get {return _row;}
		}

		/// <summary>
		/// Determines the style attributes applied to 
		/// the cell's border, text, and background.
		/// </summary>
		public Style CellStyle
		{
			get { return _cellStyle; }
		}
	}

	/// <summary>
	/// Returns the style attributes when the primary focus of the grid is on the FilterBar.
	/// </summary>
	public class FetchFilterStyleEventArgs : System.EventArgs
	{
		/// <summary>
		/// Uses get-only auto properties, so column, split and style are fixed once the event is
		/// created.
		/// </summary>
		internal FetchFilterStyleEventArgs(int split, C1DisplayColumn col, Style cellstyle)
		{
			Column = col;
			Split = split;
			CellStyle = cellstyle;
		}

		/// <summary>
		/// Determines the column property.
		/// </summary>
		public C1DisplayColumn Column { get; }

		/// <summary>
		/// Determines the index of the split.
		/// </summary>
		public int Split { get; }

		/// <summary>
		/// Determines the style attributes applied to 
		/// the cell's border, text, and background.
		/// </summary>
		public Style CellStyle { get; }
	};

	/// <summary>
	/// Provides access to properties for the BeforeColMove and ColMove events.
	/// </summary>
	public class ColMoveEventArgs:System.EventArgs
	{
		/// <summary>
		/// Cancel is not set here and starts false, so the move goes ahead unless a handler sets
		/// it.
		/// </summary>
		internal ColMoveEventArgs(int col, int position, C1DisplayColumn col1)
		{
			ColIndex=col;
			Position=position;
			Column = col1;
		}

		/// <summary>
		/// Gets the position where the column is to be moved within the Columns collection.
		/// </summary>
		public int Position { get; }

		/// <summary>
		/// Gets the index of the column in the C1DisplayColumn collection.
		/// </summary>
		public int ColIndex { get; }

		/// <summary>
		/// Gets or sets a value indicating whether the event should be canceled.
		/// </summary>
		public bool Cancel { get; set; }

		/// <summary>
		/// Gets the column being moved.
		/// </summary>
		public C1DisplayColumn Column { get; }
	}

	/// <summary>
	/// Provides access to properties for the BeforeGroupColMove and GroupColMove events.
	/// </summary>
	public class GroupColMoveEventArgs:ColMoveEventArgs
	{
		/// <summary>
		/// Adds the data column to the display-column move data; Cancel is inherited from
		/// ColMoveEventArgs.
		/// </summary>
		internal GroupColMoveEventArgs(int col, int position, C1DisplayColumn col1, C1DataColumn col2):base (col, position,col1)
		{
			DataColumn = col2;
		}
		/// <summary>
		/// Specifies the column in the DataColumns collection the Display Column is associated with.
		/// </summary>
		public C1DataColumn DataColumn { get;}
	}

	/// <summary>
	/// Provides access to properties for the GroupColMoved event.
	/// </summary>
	public class GroupColMovedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Same data as GroupColMoveEventArgs but without Cancel, since this one reports a move
		/// that has already happened.
		/// </summary>
		internal GroupColMovedEventArgs(int col, int position, C1DisplayColumn col1, C1DataColumn col2)
		{
			ColIndex=col;
			Position=position;
			Column = col1;
			DataColumn = col2;
		}

		/// <summary>
		/// Gets the position where the column is to be moved within the Columns collection.
		/// </summary>
		public int Position { get; }

		/// <summary>
		/// Gets the index of the column in the C1DisplayColumn collection.
		/// </summary>
		public int ColIndex { get;}

		/// <summary>
		/// The column being moved.
		/// </summary>
		public C1DisplayColumn Column { get; }

		/// <summary>
		/// The column in the DataColumns collection the Display Column is associated with.
		/// </summary>
		public C1DataColumn DataColumn { get; }
	}

	/// <summary>
	/// Provides access to enhanced ToolTip properties for the FetchCellTips event.
	/// </summary>
	public class FetchCellTipsEventArgs:System.EventArgs
	{
    private int _split;
    private int _col;
		private int _row;
		private string _cellTip;
		/// <summary>
		/// Lets a handler choose a tip only when the cell text is cut off.
		/// </summary>
		private bool _FullyDisplayed;
		private Style m_tipStyle;
		private C1DisplayColumn m_col1;
		internal FetchCellTipsEventArgs(int split, int col, int row, string text, bool fullyDisplayed, Style tipstyle, C1DisplayColumn col1)
		{
			_split=split;
			_col=col;
			_row=row;
			_cellTip=text;
			_FullyDisplayed=fullyDisplayed;
			m_tipStyle=tipstyle;
			m_col1=col1;
		}

		/// <summary>
		/// Determines the index of the split.
		/// </summary>
		public int SplitIndex
		{
			get{return _split;}
		}

		/// <summary>
		/// Determines the index of the column.
		/// </summary>
		public int ColIndex
		{
			get{return _col;}
		}

        /// <summary>
        /// The current row.
        /// </summary>
		public int Row
		{
			get{return _row;}
		}

        /// <summary>
        /// The text that will be displayed in the ToolTip. 
        /// </summary>
		public string CellTip
		{
			get{return _cellTip;}
			// Whatever string a handler leaves here is what the ToolTip shows.
			set{_cellTip=value;}
		}

        /// <summary>
        /// True if the entire cell is displayed.
        /// </summary>
		public bool FullyDisplayed
		{
			get{return _FullyDisplayed;}
		}

        /// <summary>
        /// The style the ToolTip will be rendered with.
        /// </summary>
		public Style TipStyle
		{
			get{return m_tipStyle;}
		}

    /// <summary>
    /// Determines column property.
    /// </summary>
    public C1DisplayColumn Column
		{
			get{return m_col1;}
		}
	}

	/// <summary>
	/// Provides information about the current band index.
	/// </summary>
	public class BandEventArgs : System.EventArgs	
	{
		/// <summary>
		/// Cancel starts false, so the band change goes ahead unless a handler cancels it.
		/// </summary>
		internal BandEventArgs(int band)
		{
			Band = band;
		}

		/// <summary>
		/// Gets the current band index.
		/// </summary>
		public int Band { get; }

		/// <summary>
		/// Gets or sets a value indicating whether the event should be canceled.
		/// </summary>
		public bool Cancel { get; set; }
	}

	/// <summary>
	/// Provides information about the current band index after it has changed.
	/// </summary>
	public class BandChangedEventArgs : System.EventArgs	
	{
		internal BandChangedEventArgs(int band)
		{
			Band = band;
		}

		/// <summary>
		/// Gets the current band index.
		/// </summary>
		public int Band {get;}
	}

	/// <summary>
	/// Provides access to the text and style of the pop-up shown while scrolling.
	/// </summary>
	public class FetchScrollTipsEventArgs : System.EventArgs
	{
    private int _split;
    private int _col;
		private int _row;
		private ScrollBarEnum _scrollBarType;
		/// <summary>
		/// Starts empty, not null, so no handler means an empty pop-up text.
		/// </summary>
		private string _scrollTip = string.Empty;
		private Style _tipStyle;
		private C1DisplayColumn m_col1;
		internal FetchScrollTipsEventArgs(int split, int col, int row,ScrollBarEnum scrollbar, 
			Style scrollTipStyle, C1DisplayColumn col1)
		{
			_split=split;
			_col=col;
			_row=row;
			_scrollBarType=scrollbar;
			_tipStyle=scrollTipStyle;
			m_col1=col1;
		}
		
		/// <summary>
		/// Determines the index of the split.
		/// </summary>
		public int SplitIndex
		{
			get{return _split;}
		}

		/// <summary>
		/// Determines the index of the column.
		/// </summary>
		public int ColIndex
		{
			get{return _col;}
		}

		/// <summary>
		/// The current row.
		/// </summary>
		public int Row
		{
			get{return _row;}
		}

		/// <summary>
        /// Gets the scroll bar that shows the pop-up.
		/// </summary>
		public ScrollBarEnum ScrollBar
		{
			get{return _scrollBarType;}
		}
		
		/// <summary>
        /// The text that will be displayed on the pop-up.
		/// </summary>
		public string ScrollTip
		{
			get{return _scrollTip;}
			set{_scrollTip=value;}
		}

		/// <summary>
        /// The style the pop-up will be rendered with.
		/// </summary>
		public Style TipStyle
		{
			get{return _tipStyle;}
		}

    /// <summary>
    /// The column the value in the pop-up will come from.
    /// </summary>
    public C1DisplayColumn Column
		{
			get{return m_col1;}
		}
	}	

	/// <summary>
	/// Provides the filter expression the user has entered into the FilterBar.
	/// </summary>
	public class FilterEventArgs:System.EventArgs
	{
		/// <summary>
		/// The initializer is overwritten by the constructor, so Condition can still be null if
		/// null is passed in.
		/// </summary>
		private string m_filter = string.Empty;
		internal FilterEventArgs(string filter)
		{
			m_filter=filter;
		}
		/// <summary>
		/// The filter expression the user has entered into the preformatted filter bar.
		/// </summary>
		public string Condition
		{
			get{return m_filter;}
		}
	}

	/// <summary>
	/// Provides the exception that caused the error and lets the handler
	/// mark it as handled or continue as if no exception was raised.
	/// </summary>
	public class ErrorEventArgs:System.EventArgs
	{
    private Exception _ex;
		/// <summary>
		/// Both flags start false. A handler sets Handled, Continue or both to change how the grid
		/// reacts to the exception.
		/// </summary>
		private bool _bHandled=false;
		private bool _bContinue=false;
		internal ErrorEventArgs(Exception e)
		{
			_ex=e;
		}
		/// <summary>
		/// The exception which caused the Event to be raised.
		/// </summary>
		[C1Description("ErrorEventArgs.Exception","The exception which caused the Event to be raised.")]
		public Exception Exception
		{
			get{return _ex;}
		}
		/// <summary>
		/// True if the exception has been handled.
		/// </summary>
		[C1Description("ErrorEventArgs.Handled","True if the exception has been handled.")]
		public bool Handled
		{
			get{return _bHandled;}
			set{_bHandled=value;}
		}
		/// <summary>
		/// True to continue as if no exception was raised.
		/// </summary>
		[C1Description("ErrorEventArgs.Continue","True to continue as if no exception was raised.")]
		public bool Continue
		{
			get{return _bContinue;}
			set{_bContinue=value;}
		}
	}

  /// <summary>
  /// Provides access to the text shown for a grouped row.
  /// </summary>
  public class GroupTextEventArgs : System.EventArgs
  {
    /// <summary>
    /// RowType, GroupText, the column and the row range are read-only; only Text can be changed by
    /// a handler.
    /// </summary>
    private RowTypeEnum m_type;
    private string m_groupText;
    private string m_text;
    private int m_startRow;
    private int m_endRow;
    private C1DisplayColumn m_col;
    internal GroupTextEventArgs(C1DisplayColumn col, RowTypeEnum type, string groupText, string
      text, int startRow, int endRow)
    {
      m_col = col;
      m_type = type;
      m_groupText = groupText;
      // Starts from text supplied by the caller. A handler overwrites it to change the group row
      // caption.
      m_text = text;
      m_startRow = startRow;
      m_endRow = endRow;

    }

    /// <summary>
    /// Custom text for the grouped row.
    /// </summary>
    [C1Description("GroupTextEventArgs.Text","Custom text for the grouped row.")]
    public string Text
    {
      get { return m_text; }
      set { m_text = value; }
    }

    /// <summary>
    /// Value that the data is being grouped on.
    /// </summary>
    [C1Description("GroupTextEventArgs.GroupText","Value that the data is being grouped on.")]
    public string GroupText
    {
      get { return m_groupText; }
    }

    /// <summary>
    /// Column that is being grouped.
    /// </summary>
    [C1Description("GroupTextEventArgs.Col","Column that is being grouped.")]
    public C1DisplayColumn Col
    {
      get { return m_col; }
    }

		/// <summary>
		/// Type of row being grouped.
		/// </summary>
		[C1Description("GroupTextEventArgs.RowType","Type of row being grouped.")]
		public RowTypeEnum RowType
		{
			get {return m_type;}
		}

    /// <summary>
    /// First row index that is being grouped.
    /// </summary>
    [C1Description("GroupTextEventArgs.StartRowIndex","First row index that is being grouped.")]
    public int StartRowIndex
    {
      get { return m_startRow; }
    }

		/// <summary>
        /// Last row index that is being grouped.
		/// </summary>
		[C1Description("GroupTextEventArgs.EndRowIndex","Last row index that is being grouped.")]
		public int EndRowIndex
		{
			get{return m_endRow;}
		}
	}

  /// <summary>
  /// Provides access to the value used to build a group interval.
  /// </summary>
  public class GroupIntervalEventArgs : EventArgs
  {
    private int m_row;
    private C1DisplayColumn m_col;
    /// <summary>
    /// The field has the same name as the setter keyword, so the constructor and setter qualify it
    /// with this.
    /// </summary>
    private object value;

    internal GroupIntervalEventArgs(int row, C1DisplayColumn col, object value)
    {
      m_col = col;
      m_row = row;
      this.value = value;
    }
    /// <summary>
    /// Value used for the grouped row.
    /// </summary>
    public object Value
    {
      // In the getter the plain name refers to the field, since no parameter hides it here.
      get { return value; }
      // A handler can replace the value, changing the key used to build the group interval.
      set { this.value = value; }
    }

    /// <summary>
    /// Column that is being grouped.
    /// </summary>
    public C1DisplayColumn Col
    {
      get { return m_col; }
    }

    /// <summary>
    /// Index of the row being grouped.
    /// </summary>
    public int Row
    {
      get { return m_row; }
    }
  }

  /// <summary>
  /// Provides access to the editor control used in the filter for a column.
  /// </summary>
  public class CustomizeFilterEditorEventArgs : System.EventArgs
  {
    /// <summary>
    /// The editor control.
    /// </summary>
    public System.Windows.Forms.Control Control { get; set; }

    /// <summary>
    /// Name of the column being filtered.
    /// </summary>
    public string ColumnName { get; private set; }

    /// <summary>
    /// Index of the column being filtered.
    /// </summary>
    public int ColumnIndex { get; private set; }

    /// <summary>
    /// Type of the editor.
    /// </summary>
    public Type EditorType { get; private set; }

    /// <summary>
    /// Creates a new instance for the given column and editor type.
    /// </summary>
    public CustomizeFilterEditorEventArgs(string columnName, int columnIndex, Type editorType)
    {
      // The setters are private, so only Control can be changed by a handler, to supply its own
      // editor.
      ColumnName = columnName;
      ColumnIndex = columnIndex;
      EditorType = editorType;
    }
  }
}
