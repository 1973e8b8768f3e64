using System;

using System.Drawing;
using System.Drawing.Design;

using C1.Win.CybeLor;
using C1.Win.CybeLor.Localization;
using AttributeFlags = C1.Win.GaldaTia.Styles.AttributeFlags;
using C1OwnerDrawPrint = C1.Win.GaldaTia.C1OwnerDrawPrint;

namespace C1.Win.CybeLor
{
	#region EventArgs
	/// <summary>
    /// Provides data for the BeforeColUpdate event.
	/// </summary>
    public class BeforeColUpdateEventArgs : System.EventArgs
    {
        /// <summary>
        /// Holds the index passed to the constructor as row, and ColIndex returns it.
        /// </summary>
        private int             _row;
        private string    _dataText;
        private bool      _cancel;
        private C1DisplayColumn _col;

        /// <summary>
        /// Cancel starts false, so the update goes ahead unless a handler sets it.
        /// </summary>
        internal BeforeColUpdateEventArgs(int row, string dataText, C1DisplayColumn col)
        {
            _row = row;
            _dataText = dataText;
            _col = col;
        }

        /// <summary>
        /// Get the index of the column being updated.  
        /// </summary>
        public int ColIndex
        {
            get { return _row; }
        }

        /// <summary>
        /// Get or set the value the cell is being updated to.
        /// </summary>
        public string OldValue
        {
            // A handler can replace the text that is passed on after the event.
            get { return _dataText; }
            set { _dataText = value; }
    }

    /// <summary>
        /// Get or set whether or not to cancel updating the cell.
    /// </summary>
    public bool Cancel
    {
        get { return _cancel; }
        // This is the only state a handler changes to stop the update.
        set 
        { 
            _cancel = value;
        }
    }

        /// <summary>
        /// Get the DataColumn associated with this column.
        /// </summary>
        public C1DisplayColumn Column
        {
            get { return _col; }
        }
    }	

    /// <summary>
    /// Provides data for the ColResize event of the CybeLor control.
    /// </summary>
    public class ColResizeEventArgs : System.EventArgs
    {
        private int     _colIdx;
        private bool    _cancel;

        internal ColResizeEventArgs(int colIdx)
        {
            _colIdx = colIdx;
        }

        /// <summary>
        /// Get the index of the column being resized.  
        /// </summary>
        public int ColIndex
        {
            get { return _colIdx; }
        }

        /// <summary>
        /// Get or set whether or not to cancel resizing the column.
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }

///<summary>
/// Provides data for the ColWidthChange and ColWidthChanged events of the CybeLor control.
///</summary>
        public class ColEventArgs : EventArgs
        {
            private int _colIdx;

            internal ColEventArgs(int colIdx)
            {
                _colIdx = colIdx;
            }

            /// <summary>
            /// Get the index of the column being resized.  
            /// </summary>
            public int ColIndex
            {
                get { return _colIdx; }
            }
        }

    /// <summary>
    /// Provides data for the OwnerDrawCell event of a <see cref="C1.Win.CybeLor.CybeLor"/> control.
    /// </summary>
    public class OwnerDrawCellEventArgs : EventArgs
    {
        private Graphics _g;
        private Rectangle _cellRect;
        private bool _handled;
        private DrawCellFlags _stat;

        /// <summary>
        /// Starts empty rather than null, although a constructor may later store a null text.
        /// </summary>
        private string _text = "";
        /// <summary>
        /// Stays null when the constructor without a Style is used, so handlers must check it
        /// before use.
        /// </summary>
        private Style _style = null;
        private int _row;
        private int _split;
        private int _col;
        /// <summary>
        /// Stays null unless the three-argument overload with a column is used.
        /// </summary>
        private C1DisplayColumn _dataCol;

        /// <summary>
        /// This overload leaves Style and Column unset.
        /// </summary>
        internal OwnerDrawCellEventArgs(Graphics g, Rectangle r, int split, int row, int col, string text )
        {
            _g = g;
            _cellRect = r;

            _split = split;
            _row = row;
            _col = col;

            _text = text;
        }

        /// <summary>
        /// This overload leaves Column unset.
        /// </summary>
        internal OwnerDrawCellEventArgs(Graphics g, Rectangle r, int split, int row, int col, string text, Style s)
        {
            _g = g;
            _cellRect = r;

            _split = split;
            _row = row;
            _col = col;

            _text = text;

            _style = s;
        }

        internal OwnerDrawCellEventArgs(Graphics g, Rectangle r, int split, int row, int col, string text, Style s, C1DisplayColumn dataCol)
        {
            _g = g;
            _cellRect = r;

            _split = split;
            _row = row;
            _col = col;

            _text = text;

            _style = s;

            _dataCol = dataCol;
        }

        /// <summary>
        /// Returns the bounding rectangle of the cell that is being drawn.
        /// </summary>
        public Rectangle CellRect
        {
            get { return _cellRect; }
        }

        /// <summary>
        /// Returns the index of the row containing the cell that is being drawn.
        /// </summary>
        public int Row
        {
            get { return _row; }
        }

        /// <summary>
        /// Returns the index of the split containing the cell that is being drawn.
        /// </summary>
        public int Split
        {
            get { return _split; }
        }

        /// <summary>
        /// Returns the index of the column containing the cell that is being drawn.
        /// </summary>
        public int Col
        {
            get { return _col; }
        }

        /// <summary>
        /// Returns the System.Drawing.Graphics object used to paint the cell.
        /// </summary>
        public Graphics Graphics
        {
            get { return _g; }
        }

        /// <summary>
        /// Returns the value of the cell that is being drawn.
        /// </summary>
        public string Text
        {
            get { return _text; }
        }

        /// <summary>
        /// Returns or sets the style used to draw the cell.
        /// </summary>
        public Style Style
        {
            get { return _style; }
            // Settable so that a handler can replace the style used for the default drawing.
            set { _style = value; }
        }

        /// <summary>
        /// Indicates if the event is handled or not. If true, the grid will not be doing any default drawing.
        /// </summary>
        public bool Handled
        {
            get { return _handled; }
            // Starts false, so default drawing happens unless a handler sets it.
            set { _handled = value; }
        }

        /// <summary>
        /// Returns the data column containing the cell that is being drawn.
        /// </summary>
        public C1DisplayColumn Column
        {
            get { return _dataCol; }
        }

        /// <summary>
        /// Used to be set to indicate a special drawing option to the drawing such Null Node (OutlookstyleExG).
        /// </summary>
        public DrawCellFlags DrawCellFlags
        {
            get { return _stat; }
            set { _stat = value; }
        }

    }

	/// <summary>
	/// Reports the position that was current before the change. The new position has to be read
	/// from the control.
	/// </summary>
	public class RowColChangeEventArgs : EventArgs
	{
		private int _lastRow;
		private int _lastCol;

		internal RowColChangeEventArgs(int lastRow, int lastCol)
		{
			_lastRow = lastRow;
			_lastCol = lastCol;
		}

		/// <summary>
		/// The value of the last row selected.
		/// </summary>
		public int LastRow 
		{
			get { return _lastRow; }
		}

		/// <summary>
		/// The value of the last column selected.
		/// </summary>
		public int LastCol 
		{
			get { return _lastCol; }
		}
    }

    /// <summary>
    /// Provides data for the UnboundColumnFetch and UnboundColumnUpdate events of the CybeLor control.
    /// </summary>
    public class UnboundColumnFetchEventArgs : EventArgs
    {
        private int _row;
        private int _col;
        /// <summary>
        /// Stays null until a fetch handler sets Value.
        /// </summary>
        private string _binding;

        internal UnboundColumnFetchEventArgs(int row, int col)
        {
            _row = row;
            _col = col;
        }

        /// <summary>
        /// Get the row for this unbound column.  
        /// </summary>
        public int Row
        {
            get { return _row; }
        }

        /// <summary>
        /// Get the column for this unbound column.  
        /// </summary>
        public int Col
        {
            get { return _col; }
        }

        /// <summary>
        /// Get or set the Value of this unbound cell.  
        /// </summary>
        public string Value
        {
            get { return _binding; }
            set { _binding = value; }
        }
    }

    /// <summary>
    /// Provides data for the BeforeColEdit event of the CybeLor control.
    /// </summary>
    public class BeforeColEditEventArgs : EventArgs
    {
        private int _colIndex;
        private char _keyChar;
        private bool _cancel;

        /// <summary>
        /// Cancel starts false, so editing starts unless a handler sets it.
        /// </summary>
        internal BeforeColEditEventArgs(int colIndex, char keyChar)
        {
            _colIndex = colIndex;
            _keyChar = keyChar;
        }

        /// <summary>
        /// Get or set whether to cancel the edit. 
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

          /// <summary>
        /// The character the user has pressed to start editing. Read-only.  
        /// </summary>
        public char KeyChar
        {
            get { return _keyChar; }
        }

        /// <summary>
        /// The column index. Read-only. 
        /// </summary>
        public int ColIndex
        {
            get { return _colIndex; }
        }
    }

    /// <summary>
    /// Provides data for the Split-related events raised by the CybeLor control.
    /// </summary>
    public class SplitEventArgs : EventArgs
    {
        #region private vars
        private int _split;
        #endregion

        internal SplitEventArgs(int split)
        {
            _split = split;
        }

        /// <summary>
        /// Gets the 0-based index of a split. Read-only.
        /// </summary>
        public int SplitIndex
        {
            get { return _split; }
        }
    }

    /// <summary>
    /// Provides data for the FormatText event of the CybeLor control.
    /// </summary>
    public class FormatTextEventArgs : EventArgs
    {
        private int _col;
        private int _row;
        private string _value;

        internal FormatTextEventArgs(int col, int row, string value)
        {
            _col = col;
            _row = row;
            _value = value;
        }

        /// <summary>
        /// Gets the 0-based index of the column containing the cell. Read-only.
        /// </summary>
        public int ColIndex
        {
            get { return _col; }
        }

        /// <summary>
        /// Gets the 0-based index of the cell row. Read-only.
        /// </summary>
        public int Row
        {
            get { return _row; }
        }

        /// <summary>
        /// Get or set the value being formatted. Read/write.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    /// <summary>
    /// Provides data for the FetchCellStyle event of the CybeLor control.
    /// </summary>
    public class FetchCellStyleEventArgs : EventArgs
    {
        /// <summary>
        /// The condition and the style are fixed at construction, so a handler changes the existing
        /// Style object's properties rather than replacing it.
        /// </summary>
        private CellStyleFlag _condition;
        private int _split;
        private int _row;
        private int _col;
        private Style _cellStyle;

        internal FetchCellStyleEventArgs(CellStyleFlag condition, int split,
			int row, int col, Style cellStyle)
        {
            _condition = condition;
            _split = split;
            _row = row;
            _col = col;
            _cellStyle = cellStyle;
        }

        /// <summary>
        /// Gets whether the cell is an even or an odd row. Read Only.
        /// </summary>
        public CellStyleFlag Condition
        {
            get { return _condition; }
        }

        /// <summary>
        /// Gets the 0-based split index. Read Only.
        /// </summary>
        public int Split
        {
            get { return _split; }
        }

        /// <summary>
        /// Gets the 0-based row index. Read Only.
        /// </summary>
        public int Row
        {
            get { return _row; }
        }

        /// <summary>
        /// Gets the 0-based col index. Read Only.
        /// </summary>
        public int Col
        {
            get { return _col; }
        }

        /// <summary>
        /// Gets the Style object defining the cell style.
        /// </summary>
        public Style CellStyle
        {
            get { return _cellStyle; }
        }
    }

    /// <summary>
    /// Provides data for the FetchRowStyle event of the CybeLor control.
    /// </summary>
    public class FetchRowStyleEventArgs : EventArgs
    {
        private int _split;
        private int _row;
        private Style _cellStyle;

        /// <summary>
        /// The style object cannot be replaced, only changed in place, just as in the cell style
        /// event.
        /// </summary>
        internal FetchRowStyleEventArgs(int split,
			int row, Style cellStyle)
        {
            _split = split;
            _row = row;
            _cellStyle = cellStyle;
        }

        /// <summary>
        /// Gets the 0-based split index. Read Only.
        /// </summary>
        public int Split
        {
            get { return _split; }
        }

        /// <summary>
        /// Gets the 0-based row index. Read Only.
        /// </summary>
        public int Row
        {
            get { return _row; }
        }

        /// <summary>
        /// Gets the Style object defining the cell style.
        /// </summary>
        public Style CellStyle
        {
            get { return _cellStyle; }
        }
    }

    /// <summary>
    /// Provides data for the ColMove event of a <see cref="CybeLor.CybeLor" /> control.
    /// </summary>
    public class ColMoveEventArgs : EventArgs
    {
        private int     _colIndex;
        private int     _position;
        private bool    _cancel;

        /// <summary>
        /// Cancel starts false, so the move goes ahead unless a handler sets it.
        /// </summary>
        internal ColMoveEventArgs(int colIndex, int position)
        {
            _position = position;
            _colIndex = colIndex;
        }

        /// <summary>
        /// Gets the new position of the column.
        /// </summary>
        public int Position
        {
            get { return _position; }
        }

        /// <summary>
        /// Get the index of the column being moved.  
        /// </summary>
        public int ColIndex
        {
            get { return _colIndex; }
        }

        /// <summary>
        /// Get or set whether or not to cancel moving the column.
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }

    /// <summary>
    /// Provides data for the FetchCellTips event of the CybeLor control.
    /// </summary>
    public class FetchCellTipsEventArgs : EventArgs
    {
        private int _splitIndex;
        private int _colIndex;
        private int _row;
        private string _cellTip;
        private bool _fullyDisplayed;
        private Style _tipStyle;

        /// <summary>
        /// The tip text can be replaced by a handler. The style can only be changed in place.
        /// </summary>
        internal FetchCellTipsEventArgs(int splitIndex, int colIndex, int row, 
            string cellTip, bool fullyDisplayed, Style tipStyle)
        {
            _splitIndex = splitIndex;
            _colIndex = colIndex;
            _row = row;
            _cellTip = cellTip;
            _fullyDisplayed = fullyDisplayed;
            _tipStyle = tipStyle;
        }

        /// <summary>
        /// Gets the 0-based index of the split containing the cell. Read only.
        /// </summary>
        public int SplitIndex
        {
            get { return _splitIndex; }
        }

        /// <summary>
        /// Gets the 0-based index of the cell column. Read-only.
        /// </summary>
        public int ColIndex
        {
            get { return _colIndex; }
        }

        /// <summary>
        /// Gets the 0-based index of the cell row. Read-only.
        /// </summary>
        public int Row
        {
            get { return _row; }
        }

        /// <summary>
        /// Gets whether the cell is fully displayed. Read-only.
        /// </summary>
        public bool FullyDisplayed
        {
            get { return _fullyDisplayed; }
        }

        /// <summary>
        /// Gets or sets the text of the cell tip. Read-write.
        /// </summary>
        public string CellTip
        {
            get { return _cellTip; }
            set { _cellTip = value; }
        }

        /// <summary>
        /// Gets a Style object defining cell tip appearance. Read-only.
        /// </summary>
        public Style TipStyle
        {
            get { return _tipStyle; }
        }
    }

    /// <summary>
    /// Provides data for the FetchScrollTips event of the CybeLor control.
    /// </summary>
    public class FetchScrollTipsEventArgs : EventArgs
    {
        private int _splitIndex;
        private int _colIndex;
        private int _row;
        /// <summary>
        /// Starts as an empty string, so when no handler sets a tip the caller never receives null.
        /// </summary>
        private string _scrollTip = string.Empty;
        private ScrollBarEnum _scrollBar;
        private Style _tipStyle;

        internal FetchScrollTipsEventArgs(int splitIndex, int colIndex, int row,
            ScrollBarEnum scrollBar, Style tipStyle)
        {
            _splitIndex = splitIndex;
            _colIndex = colIndex;
            _row = row;
            _scrollBar = scrollBar;
            _tipStyle = tipStyle;
        }

        /// <summary>
        /// Gets the 0-based index of the split containing the cell. Read only.
        /// </summary>
        public int SplitIndex
        {
            get { return _splitIndex; }
        }

        /// <summary>
        /// Gets the 0-based index of the cell column. Read-only.
        /// </summary>
        public int ColIndex
        {
            get { return _colIndex; }
        }

        /// <summary>
        /// Gets the 0-based index of the cell row. Read-only.
        /// </summary>
        public int Row
        {
            get { return _row; }
        }

        /// <summary>
        /// Gets a ScrollBarEnum enumeration representing the scroll bar op which the scroll tip appears. Read-only.
        /// </summary>
        public ScrollBarEnum ScrollBar
        {
            get { return _scrollBar; }
        }

        /// <summary>
        /// Gets or sets the text of the scroll tip. Read-write.
        /// </summary>
        public string ScrollTip
        {
            get { return _scrollTip; }
            set { _scrollTip = value; }
        }

        /// <summary>
        /// Gets a Style object defining scroll tip appearance. Read-only.
        /// </summary>
        public Style TipStyle
        {
            get { return _tipStyle; }
        }
    }

    /// <summary>
    /// Provides data for the FilterApply event raised by a <see cref="CybeLor.CybeLor" /> control.
    /// </summary>
    public class FilterEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor, so a handler cannot change the applied expression.
        /// </summary>
        string _condition;

        /// <summary>
        /// The filter expression
        /// </summary>
        public string Condition
        {
            get { return _condition; }
        }

        internal FilterEventArgs(string condition)
        {
            _condition = condition;
        }
    }

    /// <summary>
    /// Provides data for the CybeLor control's <see cref="CybeLor.CybeLor.Error" /> event.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        private Exception _exception;
        private bool _handled;

        /// <summary>
        /// Creates a new instance of the <see cref="CybeLor.ErrorEventArgs" /> class.
        /// </summary>
        internal ErrorEventArgs()
        {
            this._exception = null;
            this._handled = false;
        }

        /// <summary>
        /// Gets the exception that was thrown.
        /// </summary>
        [C1Description("ErrorEventArgs.Exception",
		   "The exception which caused the Event to be raised.")]
        public Exception Exception
        {
            get { return _exception; }
        }

        /// <summary>
        /// Gets or sets whether the exception has been handled.
        /// </summary>
        [C1Description("ErrorEventArgs.Handled",
		   "True if the exception has been handled.")]
        public bool Handled
        {
            get { return _handled; }
            set { _handled = value; }
        }

        /// <summary>
        /// Handled keeps its default of false here, so the error counts as unhandled unless a
        /// handler sets it.
        /// </summary>
        internal ErrorEventArgs(Exception e)
        {
            _exception = e;
        }
    }

	/// <summary>
	/// Provides OwnerDrawPage event data.
	/// </summary>
	public class OwnerDrawPageEventArgs : System.EventArgs
	{
		/// <summary>
		/// Gives handlers the print object used to draw the page.
		/// </summary>
		private C1OwnerDrawPrint _odp;
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="odp">C1PrintOwnerDraw object</param>
		internal OwnerDrawPageEventArgs(C1OwnerDrawPrint odp)
		{
			_odp = odp;
		}
		/// <summary>
		/// Gets the object used to draw the page.
		/// </summary>
		public C1OwnerDrawPrint OwnerDrawPrint
		{
			get { return _odp; } 
		}
	}
	#endregion
}
