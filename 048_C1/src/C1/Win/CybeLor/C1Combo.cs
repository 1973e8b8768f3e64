using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using C1.Win.CybeLor.Localization;
using C1.Win.C1Themes.Shared;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Represents a multicolumn drop-down list box.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(C1.Win.CybeLor.C1Combo), "C1Combo.png")]
	[LicenseProvider(typeof(LicenseProvider))]
	[DefaultEvent("TextChanged")]
	[DefaultProperty("Text")]
	[ComplexBindingProperties("DataSource", "DataMember")]
	[Designer(typeof(C1ComboDesigner))]
	[C1Description("C1Combo", "Represents a multicolumn drop-down list box.")]
    [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Design.C1ComboCodeDomSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	public class C1Combo :  ComboBoxContainer, ISupportInitialize, IC1ThemeControl
	{
        #region Fields

        /// <summary>
        /// These are Windows message identifiers used by PrefilterMsg. Their values are fixed by
        /// the Win32 API.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_CHAR = 0x0102;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSCHAR = 0x0106;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_RBUTTONUP = 0x0205;
        private const int WM_MBUTTONDOWN = 0x0207;
        private const int WM_MBUTTONUP = 0x0208;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int WM_IME_CHAR = 0x0286;
        private const int WM_CUT = 0x0300;
        private const int WM_PASTE = 0x0302;
        private const int WM_CLEAR = 0x0303;
        private const int EM_CHARFROMPOS = 0x00D7;

        internal EditorCtrl           EditorControl;
        [EditorBrowsable(EditorBrowsableState.Never)]
		internal DropDownList _dropDownList;

        short _maxDropDownItems = 5;
        private DrawMode _drawMode;
        internal bool SuperBackFlag = false;
        bool _autoCompletion = false;
		bool _autoDropDown = false;
        bool _limitToList = false;
        bool _canSelectAll = false;
        bool _keepForeColor = false;
       
        Color _editorBackColor;

        private DragModeEnum _dragMode;
        private DropModeEnum _dropMode;
        private bool _allowDrag = false;
        /// <summary>
        /// This flag is true in normal operation. It is false only while this class changes the
        /// selection itself and the editor text must be left as it is.
        /// </summary>
        private bool _explicitRaiseTextChanged = true;

        /// <summary>
        /// -1 means not set: the getters then report the list's own computed heights.
        /// </summary>
        int _itemHeight = -1;
        int _columnCaptionHeight = -1;
        int _columnFooterHeight = -1;
        int _captionHeight = -1;

        private VisualStyleTracker _visualStyleManager;
        /// <summary>
        /// This is set by a left press over the selection and cleared by release or drop. While it
        /// is set, a mouse move with a button held starts a drag.
        /// </summary>
        internal bool isDragPending;
        /// <summary>
        /// This holds the font last applied from a theme, or null when the current font did not
        /// come from one.
        /// </summary>
        Font _defaultFont;

        #endregion

        #region Events (public)

	    /// <summary>
        /// Fires when the user changes the text in the text box portion of the control.
        /// </summary>
        [C1Description("C1Combo.Change", "Fires only if the ComboStyle property is set to 0-Dropdown Combo or 1-Simple Combo, and the user changes the text by typing into the text box portion of the C1Combo control.")]
        public event C1.Win.CybeLor.ChangeEventHandler Change;

		/// <summary>
		/// A handler for the ColMove event
		/// </summary>
		[C1Description("C1Combo.ColMove", "Fires when the user has finished moving the selected columns.")]
		public event ColMoveEventHandler ColMove;

		/// <summary>
		/// A handler for the ColResize event
		/// </summary>
		[C1Description("C1Combo.ColResize", "Fires after the user has finished resizing a column.")]
		public event ColResizeEventHandler ColResize;

		/// <summary>
		/// A handler for the ColFootClick event
		/// </summary>
		[C1Description("C1Combo.ColFootClick", "Fires when the footer of the control is clicked.")]
		public event C1.Win.CybeLor.ColEventHandler ColFootClick;

		/// <summary>
		/// A handler for the ColHeadClick event
		/// </summary>
		[C1Description("C1Combo.ColHeadClick", "Fires when the headers of the control is clicked.")]
		public event C1.Win.CybeLor.ColEventHandler ColHeadClick;

		/// <summary>
		/// A handler for the AfterSort event
		/// </summary>
		[C1Description("C1Combo.AfterSort", "Fires after a column is sorted by clicking the column header.")]
		public event C1.Win.CybeLor.FilterEventHandler AfterSort;

        /// <summary>
        /// A handler for the ItemChanged event
        /// </summary>
		[C1Description("C1Combo.ItemChanged", "Fires when the contents of the text box portion of a combo box and the current row in the list portion change simultaneously.")]
        public event EventHandler ItemChanged;

		/// <summary>
		/// A handler for the Scroll event
		/// </summary>
        [C1Description("C1Combo.Scroll", "Fires when the user scrolls the control horizontally or vertically using the scroll bars.")]
		public event CancelEventHandler Scroll;

        /// <summary>
        /// A handler for the DataSourceChanged event
        /// </summary>
        [C1Description("C1Combo.DataSourceChanged", "Fires when a bound data source is changed or requeried.")]
        public event EventHandler DataSourceChanged;

        /// <summary>
        /// A handler for the LeftColChange event
        /// </summary>
        [C1Description("C1Combo.LeftColChange", "Fires when the first visible column of a list or split is changed.")]
        public event SplitEventHandler LeftColChange;

        /// <summary>
        /// A handler for the NotInList event
        /// </summary>
        [C1Description("C1Combo.NotInList", "Fires when the user enters a value in the text portion of a combo box that is not found in the list portion.")]
        public event NotInListEventHandler NotInList;

        /// <summary>
        /// A handler for the Mismatch event
        /// </summary>
        [C1Description("C1Combo.Mismatch", "Fires when the user enters a value in the text portion of a combo box that is not found in the list portion.")]
        public event MismatchEventHandler Mismatch;

        /// <summary>
        /// A handler for the RowChange event
        /// </summary>
        [C1Description("C1Combo.RowChange", "Fires when the user changes a row in the list.")]
        public event EventHandler RowChange;

        /// <summary>
        /// A handler for the RowResize event
        /// </summary>
        [C1Description("C1Combo.RowResize", "Fires when the user has finished resizing a list row.")]
        [Obsolete("This event is obselected.")]
        public event CancelEventHandler RowResize;

		/// <summary>
		/// A handler for the SelChange event
		/// </summary>
		[C1Description("C1Combo.SelChange", "Fires when the user selects a different range of rows or columns.")]
        [Obsolete("Please use SelectionChanging instead.")]
		public event CancelEventHandler SelChange;

        /// <summary>
        /// A handler for the SelectionChanging event
        /// </summary>
        [C1Description("C1Combo.SelectionChanging", "Fires when the user is being selects a different range of rows or columns.")]
        public event CancelEventHandler SelectionChanging;
        
        /// <summary>
        /// A handler for the SelectionChangeCommitted event
        /// </summary>
        [C1Description("C1Combo.SelectionChangeCommitted", "Fires when the selected item has changed and that change is displayed.")]
        public event EventHandler SelectionChangeCommitted;
	    
        /// <summary>
        /// A handler for the ReadOnlyChanged event
        /// </summary>
        [C1Description("C1Combo.ReadOnlyChanged", "Fires when the readonly property has changed.")]
        public event EventHandler ReadOnlyChanged;
        
		/// <summary>A handler for the Error event.</summary>
		[C1Description("C1Combo.Error", "Fires when a data access error occurs.")]
		public event ErrorEventHandler Error;

        /// <summary>
        /// A handler for the FormatText event
        /// </summary>
        [C1Description("C1Combo.FormatText", "Fires when the list is about to display cell data in a column whose NumberFormat property is set.")]
        public event FormatTextEventHandler FormatText;

        /// <summary>
        /// A handler for the DrawItem event
        /// </summary>
        [C1Description("C1Combo.DrawItem", "Fires when any cell is required to be redrawn and DrawMode is set to OwnerDrawFixed or OwnerDrawVariable.")]
        public event OwnerDrawCellEventHandler DrawItem;

		/// <summary>
		/// A handler for the UnboundColumnFetch event
		/// </summary>
		[C1Description("C1Combo.UnboundColumnFetch", "Fires when the control needs to display the value of a cell in an unbound column.")]
		public event UnboundColumnFetchEventHandler UnboundColumnFetch;

        /// <summary>
        /// A handler for the FetchCellTips event
        /// </summary>
        [C1Description("C1Combo.FetchCellTips", "Fires when the control has focus and the cursor is idle for a small amount of time (defined by the CellTipsDelay property) over a data cell, column header, column footer, split header or control caption bar.")]
        public event FetchCellTipsEventHandler FetchCellTips;

        /// <summary>
        /// A handler for the FetchCellStyle event
        /// </summary>
        [C1Description("C1Combo.FetchCellStyle", "Fires when the list is about to display cell data in a column whose FetchStyle property is set to True.")]
        public event FetchCellStyleEventHandler FetchCellStyle;

        /// <summary>
        /// A handler for the FetchRowStyle event
        /// </summary>
        [C1Description("C1Combo.FetchRowStyle", "Fires whenever the list is about to display a row of data and the FetchRowStyles property is True.")]
        public event FetchRowStyleEventHandler FetchRowStyle;

        /// <summary>
        /// A handler for the FetchScrollTips event
        /// </summary>
        [C1Description("C1Combo.FetchScrollTips", "Fires whenever the list has focus and the scrollbar thumb is moved using the mouse.")]
        public event FetchScrollTipsEventHandler FetchScrollTips;

        /// <summary>
        /// A handler for the TopIndexChange event
        /// </summary>
        [C1Description("C1Combo.TopIndexChange", "Fires when the first displayed row of a control or split is changed.")]
        public event SplitEventHandler TopIndexChange;

        /// <summary>
        /// A handler for the SelectedValueChanged event
        /// </summary>
        [C1Description("C1Combo.SelectedValueChanged", "Occurs when the SelectedValue property changes.")]
        public event EventHandler SelectedValueChanged;

        /// <summary>
        /// A handler for the DisplayMemberChanged event
        /// </summary>
        [C1Description("C1Combo.DisplayMemberChanged", "Occurs when the DisplayMember property changes.")]
        public event EventHandler DisplayMemberChanged;

        /// <summary>
        /// A handler for the ValueMemberChanged event
        /// </summary>
        [C1Description("C1Combo.ValueMemberChanged", "Occurs when the ValueMember property changes.")]
        public event EventHandler ValueMemberChanged;
        
        #endregion Events (public)

        #region Compatibility with control states 5.2

        [Obsolete("Use ComboStyleChanged")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public event EventHandler ComboStyleChange;

        #endregion


        #region Constructor

        /// <include file='CPDocs/C1Combo.xml' path='docs/doc[@name="C1Combo"]/*'/>
        public C1Combo() : base()
		{
            // License validation runs before any child control is created.
            C1.Util.Licensing.ProviderInfo.Validate(typeof(C1.Win.CybeLor.C1Combo), this);

			//*** base controls
			
			EditorControl = new EditorCtrl();
			// AutoSize is off so the container decides the editor height. There is no border
			// because the container draws the frame.
			EditorControl.AutoSize = false;
			EditorControl.BorderStyle = BorderStyle.None;
			// Because the editor does not cause validation, focus moving into it does not validate
			// the control losing focus.
			EditorControl.CausesValidation = false;
			// The editor's initial color becomes the EditorBackColor baseline, which RefreshColors
			// compares with SystemColors.Window.
			_editorBackColor = EditorControl.BackColor;
			VerticalAlign = GetVerticalAlign();

            this.SetTextChangedHandler();
			
			ContentControl = EditorControl;
			
			//-- the next three statements must not be reordered for Rebind support
			_dropDownList = new DropDownList(this);
			_dropDownList.Height = 200;
            InitializeDropDownList();
            SetDropDownListEvents();

			// The list becomes the drop-down only after it is configured and its events are wired.
			DropDownControl = _dropDownList;
			_visualStyleManager = new VisualStyleTracker(this, "VisualStyle");
		}

		#endregion Constructor

		#region destruction

        /// <summary>
        /// Disposes of the resources (other than memory) used by the control.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{            
			// Handlers are detached before the base disposes the children, so the editor and list
			// no longer call back into this control.
			this.RemoveTextChangedHandler();
            this.RemoveDropDownListEvents();

			base.Dispose(disposing);
		}

		#endregion destruction

		#region AccessibilityObject
		/// <summary>
		/// <para>Gets the AccessibilityObject assigned to the control.</para>
		/// </summary>
		/// <value>
		/// 	<para>The AccessibilityObject assigned to the control.</para>
		/// </value>
		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance() 
		{
			return new ComboAccessibleObject(this);
		}
		#endregion

      #region Layout (public)

		/// <summary>
		/// Loads a saved layout from the given file
		/// </summary>
		/// <param name="filename">String containing the path to the layout file</param>
		[C1Description("C1Combo.LoadLayout", "Loads a saved layout from the given file")]
		public void LoadLayout(string filename)
        {
            if (_dropDownList != null)
                _dropDownList.LoadLayout(filename);
		}

		/// <summary>
		/// Loads a saved layout from the given stream
		/// </summary>
		/// <param name="stream">The stream of the saved layout</param>
		[C1Description("C1Combo.LoadLayout2", "Loads a saved layout from the given stream")]
		public void LoadLayout( Stream stream )
		{
            if (_dropDownList != null)
                _dropDownList.LoadLayout(stream);
		}

		/// <summary>
		/// Saves the grids layout to the given stream
		/// </summary>
		/// <param name="stream">The stream the layout will be written to</param>
		[C1Description("C1Combo.SaveLayout", "Saves the grids layout to the given stream")]
		public void SaveLayout( Stream stream )
		{
            if (_dropDownList != null)
                _dropDownList.SaveLayout(stream);
		}

		/// <summary>
		/// Saves the grids layout to the given file
		/// </summary>
		/// <param name="filename">path to the layout file</param>
		/// <param name="defaultValues">specifies if default values need to be saved</param>
		[C1Description("C1Combo.SaveLayout2", "Saves the grids layout to the given file")]
		public void SaveLayout(string filename, bool defaultValues)
		{
            if (_dropDownList != null)
                _dropDownList.SaveLayout(filename, defaultValues);
		}

		/// <summary>
		/// Saves the grids layout to the given stream
		/// </summary>
		/// <param name="stream">The stream the layout will be written to</param>
		/// <param name="defaultValues">specifies if default values need to be saved</param>
		[C1Description("C1Combo.SaveLayout", "Saves the grids layout to the given stream")]
		public void SaveLayout(Stream stream, bool defaultValues)
		{
            if (_dropDownList != null)
                _dropDownList.SaveLayout(stream, defaultValues);
		}

	  #endregion

	  #region ISupportInitialize Members (public)

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
		[C1Description("C1Combo.BeginInit", "Signals the object that initialization is starting.")]
		public void BeginInit()
        {
            // BeginInit sets the list's own init flag as well as calling its ISupportInitialize.
            if (_dropDownList != null)
            {
                _dropDownList.bInit = true;
                ((ISupportInitialize)_dropDownList).BeginInit();
            }
		}

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
		[C1Description("C1Combo.EndInit", "Signals the object that initialization is complete.")]
		public void EndInit()
        {
            ((ISupportInitialize)_dropDownList).EndInit();
			// After designer properties are loaded, the editor's visibility and name follow
			// ComboStyle and Name. Columns created during init get OwnerDraw from DrawMode.
			this.ApplyContentControl(EditorControl);
            this.UpdateChildrenDrawMode();  
        }

	  #endregion ISupportInitialize Members (public)

        #region public properties (sort by alfabet)

        /// <summary>
		/// Indicates if automatic scaling of the control is enabled.  Automatic scaling is disabled in this control.
		/// </summary>
		protected override bool ScaleChildren
		{
			get
			{
				// Child controls are never scaled automatically with this control.
				return false;
			}
		}

	    /// <summary>
        /// Returns or sets the column number for the AddItem mode.
        /// </summary>
        /// <remarks>
        /// The AddItemCols property allows the AddItem method to fill the rows in an available number of columns.  
        /// It works like a command in DOS that puts the ouput in four columns across.
        /// </remarks>
        [Browsable(false), C1Category("Data"), C1Description("C1Combo.AddItemCols", "Returns or sets the column number for the AddItem mode.")]
        [DefaultValue(0)]
        public int AddItemCols
        {
            get
            {
                return _dropDownList.AddItemCols;
            }
            set
            {
                _dropDownList.AddItemCols = value;
            }
        }

        /// <summary>
        /// Determines the separation string for columns when using the AddItem method in AddItem mode.
        /// </summary>
        [C1Category("Data"), C1Description("C1Combo.AddItemSeparator", "Determines the separation string for columns when using the AddItem method in AddItem mode.")]
        [DefaultValue(';')]
        public char AddItemSeparator
        {
            get
            {
                return _dropDownList.AddItemSeparator;
            }
            set
            {
                _dropDownList.AddItemSeparator = value;
            }
        }

        /// <summary>
        /// Enables/disables interactive column movement.
        /// </summary>
        /// <remarks>
        /// Toggle this property in the ColMove event to affect a single column movement.
        /// </remarks>
        [C1Category("Behavior"), C1Description("C1Combo.AllowColMove", "Enables/disables interactive column movement.")]
        [DefaultValue(true)]
        public bool AllowColMove
        {
            get
            {
                return _dropDownList.AllowColMove;
            }
            set
            {
                _dropDownList.AllowColMove = value;
            }
        }

        /// <summary>
        /// Enables/disables interactive column selection.
        /// </summary>
        /// <remarks>
        /// Column selection can be programmed by using the SelectedCols methods on the list.  
        /// Once columns have been selected, all data within them is highlighted.  Clicking on a column header will unselect all prior selections by default.
        /// Holding down the SHIFT key will allow you to select a contiguous area while holding down the CTRL key will allow you to select non-contiguous areas.
        /// The SelectionMode property specifies whether users can select rows, columns, or cells.
        /// </remarks>
        [DefaultValue(false), C1Category("Behavior"), C1Description("C1Combo.AllowColSelect", "Enables/disables interactive column selection.")]
        public bool AllowColSelect
        {
            get
            {
                return _dropDownList.AllowColSelect;
            }
            set
            {
                _dropDownList.AllowColSelect = value;
            }
        }

        /// <summary>
        /// Specifies if a user is allowed to create horizontal splits.
        /// </summary>
        [DefaultValue(false), C1Category("Display"), C1Description("C1Combo.AllowHorizontalSplit", "Specifies if a user is allowed to create horizontal splits.")]
        public bool AllowHorizontalSplit
        {
            get
            {
                return _dropDownList.AllowHorizontalSplit;
            }
            set
            {
                _dropDownList.AllowHorizontalSplit = value;
            }
        }

        /// <summary>
        /// Specifies if a user is allowed to create vertical splits.
        /// </summary>
        [DefaultValue(false), C1Category("Display"), C1Description("C1Combo.AllowVerticalSplit", "Specifies if a user is allowed to create vertical splits.")]
        public bool AllowVerticalSplit
        {
            get
            {
                return _dropDownList.AllowVerticalSplit;
            }
            set
            {
                _dropDownList.AllowVerticalSplit = value;
            }
        }

        /// <summary>
        /// Specifies if a user is allowed to resize the rows in the list.
        /// </summary>
        [Obsolete("To be deleted.")]
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(true), C1Category("Behavior"), C1Description("C1Combo.AllowRowSizing", "Specifies if a user is allowed to resize the rows in the list.")]
        public RowSizingEnum AllowRowSizing
        {
            get
            {
                return _dropDownList.AllowRowSizing;
            }
            set
            {
                _dropDownList.AllowRowSizing = value;
            }
        }

        /// <summary>
        /// Returns or sets whether or not column sort is allowed.
        /// </summary>
        /// <value>
        /// When this property is set to False, the Sort method will still work and users can still sort by clicking on a column header if the ColumnFooter property is also set to True.
        /// When the ColumnFooter property is, set to False and the AllowSort property is set to False, the sort indicator chevrons are not displayed while sorting can still occur.
        /// </value>
        [C1Category("Behavior"), C1Description("C1Combo.AllowSort", "Returns or sets whether or not column sort is allowed.")]
        [DefaultValue(true)]
        public bool AllowSort
        {
            get
            {
                return _dropDownList.AllowSort;
            }
            set
            {
                _dropDownList.AllowSort = value;
            }
        }

        /// <summary>
        /// Determines if a list or split displays odd-numbered 
        /// rows in one style and even-numbered rows in another.
        /// </summary>
        [C1Category("Appearance"), C1Description("C1Combo.AlternatingRows", "Determines if a list or split displays odd-numbered rows in one style and even-numbered rows in another.")]
        [DefaultValue(false)]
        public bool AlternatingRows
        {
            get
            {
                return _dropDownList.AlternatingRows;
            }
            set
            {
                _dropDownList.AlternatingRows = value;
            }
        }

        /// <summary>
        /// Determines whether matching incremental search values 
        /// are automatically copied to the text portion of 
        /// a combo during editing.
        /// </summary>
        /// <remarks>
        /// When this property is set to True, the combo will 
        /// automatically select the first item in the dropdown list that 
        /// contains the same alphabets that are typed in the combo.
        /// </remarks>
        [DefaultValue(false)]
        [C1Category("Behavior"), C1Description("C1Combo.AutoCompletion", "Determines whether matching incremental search values are automatically copied to the text portion of a combo during editing.")]
        public bool AutoCompletion
        {
            get
            {
                return _autoCompletion;
            }
            set
            {
                _autoCompletion = value;
            }
        }

        /// <summary>
		/// Determines whether the control automatically opens 
		/// when the user types a character.
		/// </summary>
        [DefaultValue(false)]
        [C1Category("Behavior"), C1Description("C1Combo.AutoDropDown", "Determines whether the control automatically opens when the user types a character into a cell.")]
        public bool AutoDropDown
        {
            get
            {
                return _autoDropDown;
            }
            set
            {
                _autoDropDown = value;
            }
        }

        /// <summary>
        /// Returns or sets the flag indicating if text can be taken from the editor by drag and drop.
        /// </summary>
        [C1Category("Drag and Drop"), C1Description("C1Combo.AllowDrag", "Returns or sets the flag indicating if text can be taken from the editor by drag and drop.")]
        [DefaultValue(false)]
        public bool AllowDrag
        {
            get
            {
                return _allowDrag;
            }
            set
            {
                _allowDrag = value;
            }
        }

        /// <summary>
        /// Returns or sets the value that indicates whether the combo box or the programmer handles a drag operation.
        /// </summary>
        /// <value>
        /// The DragModeEnum that indicates whether the combo box or the programmer handles a drag operation. 
        /// The default is Automatic.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [C1Category("Drag and Drop"), C1Description("C1Combo.DragMode", "Returns or sets the value that indicates whether the combo box or the programmer handles a drag operation.")]
        [DefaultValue(DragModeEnum.Automatic)]
        public DragModeEnum DragMode
        {
            get
            {
                return _dragMode;
            }
            set
            {
                _dragMode = value;
            }
        }


        /// <summary>
        /// Gets or sets a value that indicates whether and how a combo box accepts a drop when a drag-and-drop operation occurs over the combo box.
        /// </summary>
        /// <value>
        /// The DropModeEnum that indicates how the combo box handles drop operations. 
        /// The default is Automatic.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [C1Category("Drag and Drop"), C1Description("C1Combo.DropMode", "Returns or sets a value that indicates how the combo box handles drop operations.")]
        [DefaultValue(DropModeEnum.Automatic)]
        public DropModeEnum DropMode
        {
            get
            {
                return _dropMode;
            }
            set
            {
                _dropMode = value;
            }
        }

        /// <summary>
        /// Controls the background color of the list portion of the control.
        /// </summary>
        [C1Category("Appearance"), C1Description("C1Combo.BackColor", "Controls the background color of the list portion of the control.")]
        public new Color BackColor
        {
            get
            {
                return _dropDownList.BackColor;
            }
            set
            {
                _dropDownList.BackColor = value;
            }
        }

        /// <summary>
        /// Specifies whether the FetchRowStyle event will be fired.
        /// </summary>
        /// <remarks>
        /// The FetchRowStyle event fires for every row that is drawn if this property is set to True.
        /// For unbounded grids, this event will fire every time a combo box item is called and it costs performance a lot.
        /// In this case, the FetchRowStyle event will only fire for the visible items when this property sets to False.
        /// </remarks>
        [C1Category("Behavior"), DefaultValue(false), C1Description("C1Combo.FetchRowStyles", "Specifies whether the FetchRowStyle event will be fired.")]
        public bool FetchRowStyles
        {
            get
            {
                return _dropDownList.FetchRowStyles;
            }
            set
            {
                _dropDownList.FetchRowStyles = value;
            }
        }

        /// <summary>
        /// Hides the BackgroundImage property
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Returns or sets the bookmark identifying the current row in the list.
        /// </summary>
        /// <remarks>
        /// The Bookmark property identifies the current row in the list.
        /// In dropdown and simple combo boxes, the Bookmark property will be the computed value 
        /// obtained by searching for the string in the current row.  
        /// The computed value follows the setting of the MatchEntry property.
        /// Bookmarks start with zero, so a value of 49 is the fiftieth row.
        /// When retrieving the value of the Bookmark property, if there is not yet a current row 
        /// (for example, when the form first loads) the value will be zero.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), C1Description("C1Combo.Bookmark", "Returns or sets the bookmark identifying the current row in the list.")]
        public int Bookmark 
        {
            get
            {
                return _dropDownList.Bookmark;
            }
            set 
            {
                 _dropDownList.Bookmark = value;
            }
        }

        /// <summary>
        /// Returns or sets the caption for list.
        /// </summary>
        /// <remarks>
        /// The list's caption appears above the title bar and the columns.
        /// </remarks>
        [C1Category("Display"), C1Description("C1Combo.Caption", "Returns or sets the caption for list.")]
        [Localizable(true)]
        public string Caption
        {
            get
            {
                return _dropDownList.Caption;
            }
            set
            {
                _dropDownList.Caption = value;
                _dropDownList.PreviousClientArea = Rectangle.Empty;
            }
        }

        /// <summary>
        /// Returns or sets the height of the list caption area.
        /// </summary>
        /// <value>
        /// Normally, this property is set to -1 at design time to specify automatic sizing of the caption.  
        /// If the CaptionStyle.Font property is set to Nothing, then the height of the caption is automatically computed.  
        /// If the CaptionStyle.Font property is set to specify the font, 
        /// set the CaptionHeight property to the font's height * +4.
        /// </value>
        [C1Category("Display"), C1Description("C1Combo.CaptionHeight", "Returns or sets the height of the list caption area.")]
        public int CaptionHeight
        {
            get
            {
                // A negative value means not set, and the getter reports the list's computed
                // height. 0 is an explicit value that hides the caption (see CaptionVisible).
                if (_captionHeight < 0)
                    return _dropDownList.CaptionHeight;
                return _captionHeight;
            }
            set
            {
                // The value is stored both here and on the list, so an explicit height is
                // remembered apart from the list's own.
                _captionHeight = _dropDownList.CaptionHeight = value;
            }
        }

        /// <summary>
        /// Reset the value of the <see cref="CaptionHeight"/> property.
        /// </summary>
        protected virtual void ResetCaptionHeight()
        {
            // An explicit height is never reset. The automatic -1 is applied only when the caption
            // style has a font.
            if (!ShouldSerializeCaptionHeight())
            {
                if (_dropDownList.CaptionStyle != null && _dropDownList.CaptionStyle.Font != null)
                {
                    _dropDownList.CaptionHeight = -1;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="CaptionHeight"/> property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldSerializeCaptionHeight()
        {
            // 0 counts as explicit and is persisted; only negative values are not.
            return _captionHeight >= 0;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.FontChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // The list style follows the control font. Heights that were not set explicitly are
            // then recomputed, and only after that is the drop-down resized, since DropDownHeight
            // sums those heights.
            _dropDownList.Style.Font = Font;
            ResetItemHeight();
            ResetCaptionHeight();
            ResetColumnCaptionHeight();
            ResetColumnFooterHeight();
            _dropDownList.Height = DropDownHeight;
            _dropDownList.Invalidate();
            Invalidate();
        }
		
	    /// <summary>
        /// Returns or sets the Style object that controls the appearance of the caption area.
        /// </summary>
        /// <value>
        /// The Style object has four elements to set style for the caption area: 
        /// AlignHorz, BackColor, Font, and ForeColor.  
        /// When you access any of these style elements for the first time, 
        /// a new style is created using the default style settings.  
        /// Once the style has been customized, you no longer inherit changes to the 
        /// underlying default style object transparently.  
        /// Therefore, you can build up user defined styles that are related to each other, 
        /// and the appearance of your list can change per user or through your application logic.
        /// Unlike other styles, the caption area is displayed using <see cref="CaptionStyle"/>
        /// </value>
        [C1Category("Styles"), C1Description("C1Combo.CaptionStyle", "Returns or sets the Style object that controls the appearance of the caption area.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style CaptionStyle
		{
			get { return _dropDownList.CaptionStyle; }
			set { _dropDownList.CaptionStyle = value; }
		}

        /// <summary>
        /// Returns or sets the flag indicating if list's caption is visible.
        /// </summary>
        [C1Category("Display"), C1Description("C1Combo.CaptionVisible", "Returns or sets the flag indicating if list's caption is visible.")]
        [DefaultValue(true)]
        [Obsolete("This property is obsolete. To hide list caption, set CaptionHeight property to 0.")]
        public bool CaptionVisible
        {
            get
            {
                return (CaptionHeight != 0);
            }
            set
            {
                // true maps to -1 (automatic) and false to 0. Nothing changes if the visibility
                // already matches.
                if (value != (CaptionHeight > 0))
                    CaptionHeight = (value) ? -1 : 0;
            }
        }

        /// <summary>
        /// Determines whether the list displays a pop-up text window when the cursor is idle. 
        /// The pop-up text window will display the contents of a cell, column header, 
        /// column footer, split header or control caption bar.
        /// </summary>
        /// <remarks>
        /// With this property, the contents of cells are monitored as the grid scrolls. 
        /// When the cursor is idle, a pop-up notification displays the contents of the 
        /// truncated cell, column header, column footer, split header or control's caption bar.  
        /// This can also be used to display addition information for a cell, 
        /// since the CellTips can display multiline notes and bitmaps.
        /// <para>
        /// On control load, when this property is set to C1CellTipsWithCompleteText.CellTip, 
        /// the control will fire the FetchCellTips event to generate multi-line or formatted 
        /// notification pop-ups that also display a bitmap next to the message.  
        /// The pop-up note can be customized and will remain as long as the cursor remains 
        /// in the cell and does not idle for longer than that specified in the CellTipsDelay property.
        /// </para> 
        /// <para>
        /// You can use Windows High Contrast Mode to invert the background and foreground colors 
        /// of the cell tip, when the control's VisualStyle property is set to VisualStyle.System.
        /// </para>
        /// </remarks>
        [DefaultValue(CellTipEnum.NoCellTips)]
        [C1Category("Display"), C1Description("C1Combo.CellTips", "Determines whether the list displays a pop-up text window when the cursor is idle.")]
        public CellTipEnum CellTips
        {
            get
            {
                return _dropDownList.CellTips;
            }
            set
            {
                _dropDownList.CellTips = value;
            }
        }

        /// <summary>
        /// Determines the amount of time before the cell tip window is displayed.
        /// </summary>
        /// <remarks>
        /// The value of this property is a Single value that indicates the amount of time, in seconds.
        /// </remarks>
        [DefaultValue(500)]
        [C1Category("Display"), C1Description("C1Combo.CellTipsDelay", "Determines the amount of time before the cell tip window is displayed.")]
        public int CellTipsDelay
        {
            get
            {
                return _dropDownList.CellTipsDelay;
            }
            set
            {
                _dropDownList.CellTipsDelay = value;
            }
        }

        /// <summary>
        /// Returns or sets the width of the cell tip window.
        /// </summary>
        [DefaultValue(0)]
        [C1Category("Display"), C1Description("C1Combo.CellTipsWidth", "Returns or sets the width of the cell tip window.")]
        public int CellTipsWidth
        {
            get
            {
                return _dropDownList.CellTipsWidth;
            }
            set
            {
                _dropDownList.CellTipsWidth = value;
            }
        }

        /// <summary>
        /// Returns or sets the column position of the current cell.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        [C1Description("C1Combo.Col", "Returns or sets the column position of the current cell.")]
        public int Col
        {
            get
            {
                return _dropDownList.Col;
            }
            set
            {
                _dropDownList.Col = value;
            }
        }

        /// <summary>
        /// Specifies whether footers are displayed.
        /// </summary>
        [C1Category("Display"), DefaultValue(false), C1Description("C1Combo.ColumnFooters", "Specifies whether footers are displayed.")]
        public bool ColumnFooters
        {
            get
            {
                        return _dropDownList.ColumnFooters;
            }
            set
            {
                        _dropDownList.ColumnFooters = value;
            }
        }

        /// <summary>
        /// Specifies whether headers are displayed.
        /// </summary>
        [C1Category("Display"), DefaultValue(true), C1Description("C1Combo.ColumnHeaders", "Specifies whether headers are displayed.")]
        public bool ColumnHeaders
        {
            get
            {
                        return _dropDownList.ColumnHeaders;
            }
            set
            {
                        _dropDownList.ColumnHeaders = value;
            }
        }

        /// <summary>
        /// Returns or sets the height of the column headers.
        /// </summary>
        /// <value>
        /// Normally, this property is set to -1 at design time to specify automatic sizing of the header.  
        /// If the HeadingStyle.Font property is set to Nothing, then the height of the column caption is 
        /// automatically computed.  If the HeadingStyle.Font property is set to specify the font, 
        /// set the ColumnCaptionHeight property to the font's height + 4.
        /// </value>
        [C1Category("Display"), C1Description("C1Combo.ColumnCaptionHeight", "Returns or sets the height of the column headers.")]
        public int ColumnCaptionHeight
        {
            get
            {
                // Unlike CaptionHeight, 0 also counts as not set here.
                if (_columnCaptionHeight <= 0)
                    return _dropDownList.ColumnCaptionHeight;
                return _columnCaptionHeight;
            }
            set { _columnCaptionHeight = _dropDownList.ColumnCaptionHeight = value; }
        }

        /// <summary>
        /// Resets the value of the <see cref="ColumnCaptionHeight"/> property.
        /// </summary>
        protected virtual void ResetColumnCaptionHeight()
        {
            if (!ShouldSerializeColumnCaptionHeight())
            {
                if (_dropDownList.HeadingStyle != null && _dropDownList.HeadingStyle.Font != null)
                {
                    // The automatic header height is the heading font height plus 4, so a 15-pixel
                    // font gives 19.
                    _dropDownList.ColumnCaptionHeight = _dropDownList.HeadingStyle.Font.Height + 4;
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="ColumnCaptionHeight"/> property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldSerializeColumnCaptionHeight()
        {
            return _columnCaptionHeight > 0;
        }

        /// <summary>
        /// Returns or sets the height of the column footers.
        /// </summary>
        /// <value>
        /// Normally, this property is set to -1 at design time to specify automatic sizing of the footer.  
        /// If the FooterStyle.Font property is set to Nothing, then the height of the column footer is automatically computed.  
        /// If the FooterStyle.Font property is set to specify the font, set the ColumnFooterHeight property to the font's height + 4.
        /// </value>
        [C1Category("Display"), C1Description("C1Combo.ColumnFooterHeight", "Returns or sets the height of the column footers.")]
        public int ColumnFooterHeight
        {
            get
            {
                if (_columnFooterHeight <= 0)
                    return _dropDownList.ColumnFooterHeight;
                return _columnFooterHeight;
            }
            set { _columnFooterHeight = _dropDownList.ColumnFooterHeight = value; }
        }

        /// <summary>
        /// Resets the value of the <see cref="ColumnFooterHeight"/> property.
        /// </summary>
        protected virtual void ResetColumnFooterHeight()
        {
            if (!ShouldSerializeColumnFooterHeight())
            {
                if (_dropDownList.FooterStyle != null && _dropDownList.FooterStyle.Font != null)
                {
                    // The automatic footer height is the footer font height plus 4, so a 15-pixel
                    // font gives 19.
                    _dropDownList.ColumnFooterHeight = _dropDownList.FooterStyle.Font.Height + 4;
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="ColumnFooterHeight"/> property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldSerializeColumnFooterHeight()
        {
            return _columnFooterHeight > 0;
        }

        /// <summary>
        /// Returns a collection of C1DataColumn objects.
        /// </summary>
        /// <remarks>
        /// The Columns collection is used to manage properties that pertain directly to each column.   
        /// This object is independent of the source of data so there are no linkages to tables or columns in a database.  
        /// Use the Column's ValueItems property to set the DataMode.
        /// </remarks>
        [Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Category("Data"), C1Description("C1Combo.Columns", "Returns a collection of C1DataColumn objects.")]
        public C1DataColumnCollection Columns
        {
            get
            {
                return _dropDownList.Columns;
            }
        }

        /// <summary>
        /// Returns or sets the column width for each column in the control.
        /// </summary>
        /// <value>
        /// Setting the ColumnWidth property to -1 will cause the column widths to 
        /// be computed using the longest string in the first 100 rows 
        /// or single page of data starting from the first row 
        /// multiplied by an additional one-sixth length of the string.
        /// </value>
        [C1Category("Appearance"), C1Description("C1Combo.ColumnWidth", "Returns or sets the column width for each column in the control.")]
        [DefaultValue(-1)]
        public int ColumnWidth
        {
            get
            {
                return _dropDownList.ColumnWidth;
            }
            set
            {
                _dropDownList.ColumnWidth = value;
            }
        }

		/// <summary>Indicates if all characters should be left alone or converted to uppercase or lowercase.</summary>
		[C1Category("Behavior"), C1Description("C1Combo.CharacterCasing", "Indicates if all characters should be left alone or converted to uppercase or lowercase.")]
		public CharacterCasing CharacterCasing
		{
			get
			{
				return EditorControl.CharacterCasing;
			}
			set
			{
				EditorControl.CharacterCasing = value;
			}
		}

        /// <summary>
        /// Specifies the normal or additem mode.
        /// </summary>
        /// <remarks>
        /// The DataMode determines how the control will retrieve data.  
        /// Use normal to bind the control to the data source.  
        /// Use AddItem to fill the control with cells and entries without using a
        /// data source. 
        /// The Column object's MaxSize property determines the maximum length of the entry for each column.
        /// In AddItem mode, the list width, number of columns to display, the heading, and the column widths, 
        /// maximum entry lengths and column separators for each column are set using the Columns object.
        /// In AddItem mode, the ReadOnly property must be set to True.
        /// </remarks>
        [C1Category("Data"), C1Description("C1Combo.DataMode", "Specifies the normal or additem mode.")]
        [DefaultValue(DataModeEnum.Normal)]
        public DataModeEnum DataMode
        {
            get
            {
                return _dropDownList.DataMode;
            }
            set
            {
                _dropDownList.DataMode = value;
            }
        }

        /// <summary>
        /// Controls the background color of the dead area in the list.
        /// </summary>
        /// <value>
        /// When this property is Empty, the color depends on the VisualStyle property.
        /// </value>
        [C1Category("Appearance"), C1Description("C1Combo.DeadAreaBackColor", "Controls the background color of the dead area in the list.")]
        public Color DeadAreaBackColor
        {
            get
            {
                return _dropDownList.DeadAreaBackColor;
            }
            set
            {
                _dropDownList.DeadAreaBackColor = value;
            }
        }

        /// <summary>
        /// Specifies column width for auto-created columns.
        /// </summary>
        /// <remarks>
        /// The DefColWidth property sets default column width for columns that are auto-created. 
        /// For example, this property will apply to columns in multiColumn list boxes whose ColumnWidth property is set to -1 (the default value).
        /// </remarks>
        [DefaultValue(0)]
        [C1Category("Data"), C1Description("C1Combo.DefColWidth", "Specifies column width for auto-created columns.")]
        public int DefColWidth
        {
            get
            {
                return _dropDownList.DefColWidth;
            }
            set
            {
                _dropDownList.DefColWidth = value;
            }
        }

        /// <summary>
		/// Returns or sets the DataSource field used for incremental search.
		/// </summary>
        /// <remarks>
        /// The default value for this property is an empty string (""). 
        /// When the default value is used, it references the first visible column.
        /// </remarks>
        [C1Category("Data"), C1Description("C1Combo.DisplayMember", "Returns or sets the DataSource field used for incremental search.")]
        [DefaultValue("")]
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string DisplayMember
        {
            get
            {
                return _dropDownList.DisplayMember;
            }
            set
            {
                _dropDownList.DisplayMember = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether your code or the 
        /// operating system will handle drawing of elements in the list.
        /// </summary>
        /// <remarks>
        /// Use the DrawItem event to customize the appearance of individual cells in the control.
        /// </remarks>
        [DefaultValue(DrawMode.Normal), C1Category("Appearance"), C1Description("C1Combo.DrawMode", "Gets or sets a value indicating whether your code or the operating system will handle drawing of elements in the list.")]
        public DrawMode DrawMode
        {
            get
            {
                return _drawMode;
            }
            set
            {
                if (value != _drawMode)
                {
                    _drawMode = value;
                    // Every display column of every split gets OwnerDraw whenever DrawMode is not
                    // Normal.
                    this.UpdateChildrenDrawMode();
                }
            }
        }

		/// <summary>
		/// Hide the DropDownHeight property
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override int DropDownHeight
		{
			get
			{
				// This is the height needed to show up to MaxDropDownItems rows plus every visible
				// band. For example, 12 items, a maximum of 5 and a row height of 17 give 85.
				// Column headers of 19 make 104, Single dividers add 5 for 109, and the final 2
				// gives 111.
				int lstCnt = _dropDownList.ListCount;

				// Fewer rows than the maximum shrinks the list to fit, unless EmptyRows asks for
				// blank filler rows; then it is sized for the full maximum. More rows than the
				// maximum are capped, and the rest are reached by scrolling.
				if (lstCnt < _maxDropDownItems)
				{
					if (EmptyRows)
						lstCnt = _maxDropDownItems;
				}
				else
					lstCnt = _maxDropDownItems;

				// Zero rows happens with an empty list without EmptyRows, or with a maximum of 0.
				// Then the height is a fixed 100 pixels and none of the band additions below
				// apply.
				if (lstCnt == 0)
					return 100;
				
				int h = lstCnt * _dropDownList.RowHeight;

				// The horizontal scrollbar takes its height only while it is actually shown.
				if (_dropDownList.HScrollBar.VisibleFlag)
					h += _dropDownList.HScrollBar.Height;

				if ((Caption != null) && (Caption.Length > 0))
					h += _dropDownList.CaptionHeight;

				// The split caption band is counted once, however many splits have a caption, and
				// it uses the list's CaptionHeight.
				bool captionExists = false;
				foreach (Split s in Splits)
				{
					if (s.Caption.Length > 0)
					{
						captionExists = true;
						break;
					}
				}
							   
				if (captionExists)
					h += _dropDownList.CaptionHeight;

				if (ColumnHeaders)
					h += ColumnCaptionHeight;

				if (ColumnFooters)
					h += ColumnFooterHeight;

				// Dividers cost pixels per counted row: 1 for Single, 2 for Raised or Inset, 3 for
				// Double; other styles add nothing. Five rows with Double lines add 15.
				if ((RowDivider.Style != LineStyleEnum.None) && (lstCnt > 0))
				{
					switch(RowDivider.Style)
					{
						case LineStyleEnum.Single:
							h += lstCnt;
							break;
						case LineStyleEnum.Raised:
						case LineStyleEnum.Inset:
							h += 2 * lstCnt;
							break;
						case LineStyleEnum.Double:
							h += 3 * lstCnt;
							break;
						default:
							break;
					}
				}

				// Two pixels are always added on top of the summed height.
				return (h + 2);
			}
		}

        /// <summary>
        /// Controls the background color of the editor portion of the control.
        /// </summary>
        [C1Category("Appearance"), C1Description("C1Combo.EditorBackColor", "Controls the background color of the editor portion of the control.")]
        public Color EditorBackColor
        {
 	        get
	        {
		        return _editorBackColor;
	        }
	        set
	        {
                // The requested color is stored as given. RefreshColors may show a different one,
                // for example Control while read-only.
                _editorBackColor = value;
		        EditorControl.BackColor = _editorBackColor;
                this.RefreshColors();
		        this.Refresh();
	        }
        }

	    /// <summary>
	    /// Resets the <see cref="EditorBackColor"/> value to the default.
	    /// </summary>
	    protected virtual void ResetEditorBackColor()
	    {
		    EditorBackColor = GetBackgroundColor();
	    }
	    /// <summary>
	    /// Gets a value indicating whether the <see cref="EditorBackColor"/> property should be persisted.
	    /// </summary>
	    protected virtual bool ShouldSerializeEditorBackColor()
	    {
		    return !Equals(this.EditorBackColor, GetBackgroundColor());
	    }

        /// <summary>
        /// Use EditorBackColor
        /// </summary>
        [Obsolete("Use EditorBackColor"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color EditBackColor
        {
            get { return EditorBackColor; }
            set { EditorBackColor = value; }
        }

        /// <summary>
		/// Controls the foreground color of the editor portion of the control.
		/// </summary>
		[C1Category("Appearance"), C1Description("C1Combo.EditorForeColor", "Controls the foreground color of the editor portion of the control.")]
		public Color EditorForeColor
		{
			get{return EditorControl.ForeColor;}
			set{EditorControl.ForeColor = value;}
		}

	    /// <summary>
	    /// Resets the <see cref="EditorForeColor"/> value to the default.
	    /// </summary>
	    protected virtual void ResetEditorForeColor()
	    {
		    EditorForeColor = GetTextColor();
	    }
	    /// <summary>
	    /// Gets a value indicating whether the <see cref="EditorForeColor"/> property should be persisted.
	    /// </summary>
	    protected virtual bool ShouldSerializeEditorForeColor()
	    {
		    return !Equals(this.EditorForeColor, GetTextColor());
	    }

        /// <summary>
        /// Controls the border color of the editor portion of the control.
        /// </summary>
        [C1Category("Appearance"), C1Description("C1Combo.EditorBorderColor", "Controls the border color of the editor portion of the control.")]
        public Color EditorBorderColor
        {
            get { return this.normalBorderColor; }
            set
            {
                if (this.normalBorderColor != value)
                {
                    this.normalBorderColor = value;
                    // The focus border gets the same color, so a custom border color does not
                    // change on focus.
                    this.focusBorderColor = value;

                    // A non-default border color forces a FixedSingle border.
                    if (this.ShouldSerializeEditorBorderColor())
                        this.BorderStyle = BorderStyle.FixedSingle;

                    this.Invalidate();
                }
            }
        }

	    /// <summary>
	    /// Resets the <see cref="EditorBorderColor"/> value to the default.
	    /// </summary>
        protected internal virtual void ResetEditorBorderColor()
	    {
		    EditorBorderColor = GetBorderColor();
	    }
	    /// <summary>
	    /// Gets a value indicating whether the <see cref="EditorBorderColor"/> property should be persisted.
	    /// </summary>
        protected internal virtual bool ShouldSerializeEditorBorderColor()
	    {
		    return !Equals(this.EditorBorderColor, GetBorderColor());
	    }


        /// <summary>
        /// Use EditorForeColor
        /// </summary>
        [Obsolete("Use EditorForeColor"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color EditForeColor
        {
            get { return EditorForeColor; }
            set {  EditorForeColor = value; }
        }
        
        /// <summary>
		/// Returns or sets the font associated with the text box portion of a C1Combo control.
		/// </summary>
		[C1Category("Appearance"), C1Description("C1Combo.EditorFont", "Returns or sets the font associated with the text box portion of a C1Combo control.")]
		[RefreshProperties(RefreshProperties.All)]
		public Font EditorFont
		{
			get
			{
				return EditorControl.Font;
			}
			set
			{
				EditorControl.Font = value;
				UpdateHeight();
			}
		}

	    /// <summary>
	    /// Resets the <see cref="EditorFont"/> value to the default.
	    /// </summary>
	    protected virtual void ResetEditorFont()
	    {
		    EditorFont = this.Font;
	    }
	    /// <summary>
	    /// Gets a value indicating whether the <see cref="EditorFont"/> property should be persisted.
	    /// </summary>
	    protected virtual bool ShouldSerializeEditorFont()
	    {
		    return !this.Font.Equals(this.EditorFont);
	    }

        /// <summary>
        /// Returns or sets the font associated with the text box portion of a C1Combo control.
        /// </summary>
        [Obsolete("Use EditorFont"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[C1Category("Appearance"), C1Description("C1Combo.EditFont", "Returns or sets the font associated with the text box portion of a C1Combo control.")]
		[RefreshProperties(RefreshProperties.All)]
		public Font EditFont
		{
			get
			{
				return EditorControl.Font;
			}
			set
			{
				EditorControl.Font = value;
				UpdateHeight();
			}
		}

        /// <summary>
		/// Gets/Sets the editor height.
		/// </summary>
        [C1Category("Appearance"), C1Description("C1Combo.EditorHeight", "Gets/Sets the editor height.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int EditorHeight
		{
		    get
		    {
		        return this.ContentHeight;
		    }
		    set
		    {
                this.ContentHeight = value;
		    }
		}

        /// <summary>
        /// Gets a value indicating whether the <see cref="EditorHeight"/> property should be persisted.
        /// </summary>
        protected virtual bool ShouldSerializeEditorHeight()
        {
            return base.ShouldSerializeContentHeight();
        }

        /// <summary>
        /// Resets the value of the <see cref="EditorHeight"/> property.
        /// </summary>
        protected virtual void ResetEditorHeight()
        {
            base.ResetContentHeight();
        }

		/// <summary>
		/// Hide the Height attribute
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override int ContentHeight
		{
		    get
		    {
		        return base.ContentHeight;
		    }
		    set
		    {
                base.ContentHeight = value;
		    }
		}

        /// <summary>
        /// Returns or sets a value that determines how the list displays
        /// rows below the last data row.
        /// </summary>
        [C1Category("Display"), DefaultValue(false), C1Description("C1Combo.EmptyRows", "Returns or sets a value that determines how the list displays rows below the last data row.")]
        public bool EmptyRows
        {
            get
            {
                        return _dropDownList.EmptyRows;
        }
            set
            {
                        _dropDownList.EmptyRows = value;
                    }
        }

        /// <summary>
        /// Returns or sets whether the last column will extend to fill the dead area of the list.
        /// </summary>
        [C1Category("Display"), DefaultValue(false), C1Description("C1Combo.ExtendRightColumn", "Returns or sets whether the last column will extend to fill the dead area of the list.")]
        public bool ExtendRightColumn
        {
            get
            {
                        return _dropDownList.ExtendRightColumn;
            }
            set
            {
                        _dropDownList.ExtendRightColumn = value;
            }
        }

        /// <summary>
        /// Determines the appearance of the list.
        /// </summary>
        [C1Category("Appearance"), DefaultValue(FlatModeEnum.System), C1Description("C1Combo.FlatStyle", "Determines the appearance of the list.")]
        public new FlatModeEnum FlatStyle
        {
            get
            {
                return base.FlatStyle;
            }
            set
            {
                if (value != this.FlatStyle)
                {
                    _dropDownList.FlatStyle = value;
                    base.FlatStyle = value;
                }
            }
        }

		/// <summary>
		/// Controls the foreground color of the list portion of the control.
		/// </summary>
        [C1Category("Appearance"), C1Description("C1Combo.ForeColor", "Controls the foreground color of the list portion of the control.")]
        public new Color ForeColor
        {
            get { return _dropDownList.ForeColor; }
            set { _dropDownList.ForeColor = value; }
        }

	    /// <summary>
        /// Returns or sets the font associated with the list portion of a C1Combo control.
        /// </summary>
        [C1Category("Appearance"), C1Description("C1Combo.Font", "Returns or sets the font associated with the list portion of a C1Combo control.")]
        [RefreshProperties(RefreshProperties.All)]
		public override Font Font
        {
	        get
	        {
		        return base.Font;
	        }
	        set
	        {
		        if (_dropDownList != null)
			        _dropDownList.Font = value;
		        // This must be decided before base.Font changes, because ShouldSerializeEditorFont
		        // compares against the current Font. The editor font follows only if it matched
		        // the old control font.
		        var editorFontSerialize = !this.ShouldSerializeEditorFont();
		        base.Font = value;
		        if (editorFontSerialize)
			        this.EditorFont = value;

                if (_dropDownList != null)
                {
                    // Width and height are recomputed after the font change, since row and band
                    // heights depend on it.
                    _dropDownList.Width     = GetDropDownWidth();
                    _dropDownList.Height    = DropDownHeight;
                }

	        }
        }

		/// <summary>
		/// Hide the Font attribute
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override void ResetFont()
		{
			base.ResetFont();
            if (_dropDownList != null) _dropDownList.ResetFont();
		}

		/// <summary>
		/// Returns the Style object that controls the appearance of column footers.
		/// </summary>
		[C1Category("Styles"), C1Description("C1Combo.FooterStyle", "Returns the Style object that controls the appearance of column footers.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Style FooterStyle
        {
	        get
	        {
				return _dropDownList.FooterStyle;
	        }
	        set
	        {
				_dropDownList.FooterStyle = value;
	        }
        }

		/// <summary>
        /// Returns a Split object that represents the focused Split object.
        /// </summary>
		/// <remarks>
		/// A Split object is a portion of the display that has its own Style, 
		/// caption, column widths and heading styles.
		/// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Split FocusedSplit
        {
            get
            {
                return _dropDownList.FocusedSplit;
            }
        }

	    /// <summary>
		/// Returns the Style object that controls the appearance of column heading.
		/// </summary>
		[C1Category("Styles"), C1Description("C1Combo.HeadingStyle", "Returns the Style object that controls the appearance of column heading.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Style HeadingStyle
        {
	        get
	        {
		        return _dropDownList.HeadingStyle;
	        }
	        set
	        {
		        _dropDownList.HeadingStyle = value;
	        }
		}
		   
		/// <summary>
		/// Returns the Style object that controls the appearance of hight light row.
		/// </summary>
		[C1Category("Styles"), C1Description("C1Combo.HighLightRowStyle", "Returns the Style object that controls the appearance of hight light row.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style HighLightRowStyle
		{
			get { return _dropDownList.HighLightRowStyle; }
			set { _dropDownList.HighLightRowStyle = value; }
		}

		/// <summary>
		/// Returns the HBar object that controls the appearance of the horizontal scrollbar.
		/// </summary>
		[C1Category("ScrollBars"), C1Description("C1Combo.HScrollBar", "Returns the HBar object that controls the appearance of the horizontal scrollbar.")]
		public C1.Win.CybeLor.Util.HBar HScrollBar
		{
			get
			{
				return _dropDownList.HScrollBar;
			}
		}

		/// <summary>
        /// Controls whether partial rows are displayed.
        /// </summary>
        /// <remarks>
        /// When set to True (default), the control adjusts its height to eliminate part of a row or column.
        /// When set to False, the control allows partial rows to be displayed.
        /// </remarks>
        [C1Description("C1Combo.IntegralHeight", "Controls whether partial rows are displayed.")]
        [DefaultValue(false)]
		[Browsable(false)]
        public bool IntegralHeight
        {
            get
            {
                return _dropDownList.IntegralHeight;
            }
            set
            {
                _dropDownList.IntegralHeight = value;
            }
        }

        /// <summary>
        /// Returns or sets the height of all list rows.
        /// </summary>
        [C1Category("Appearance"), C1Description("C1Combo.ItemHeight", "Returns or sets the height of all list rows.")]
        public int ItemHeight
        {
            get
            {
                // A value of 0 or less means not set, and the list's own height is reported.
                if (this._itemHeight <= 0)
                    return _dropDownList.ItemHeight;
                return this._itemHeight;
            }
            set { this._itemHeight = _dropDownList.ItemHeight = value; }
        }

        /// <summary>
        /// Resets the value of the <see cref="ItemHeight"/> property.
        /// </summary>
        protected virtual void ResetItemHeight()
        {
            // A reset stores 0, which the getter and ShouldSerializeItemHeight treat as not set.
            this._itemHeight = 0;
            _dropDownList.ResetItemHeight();
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="ItemHeight"/> property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldSerializeItemHeight()
        {
            return this._itemHeight > 0;
        }

        /// <summary>
        /// Determines whether the fore ground color of text box 
        /// keeps unchanged when the combo is disabled, this only takes
        /// effect when the ComboStyle is DropdownList.
        /// </summary>
        [DefaultValue(false), C1Category("Behavior"), C1Description("C1Combo.KeepForeColor", "Determines whether the fore ground color of text box keeps unchanged when the combo is disabled, this only takes effect when the ComboStyle is DropdownList.")]
        public bool KeepForeColor
        {
            get
            {
                return _keepForeColor;
            }
            set
            {
                _keepForeColor = value;
            }
        }

        /// <summary>
        /// Returns or sets the zero-based index of the leftmost column 
        /// in a list or split.
        /// </summary>
        /// <remarks>
        /// Assigning a value to the LeftCol property does not affect the LeftCol property of the last active column.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), C1Description("C1Combo.LeftCol", "Returns or sets the zero-based index of the leftmost column in a list or split.")]
        public int LeftCol
        {
            get
            {
                return _dropDownList.LeftCol;
            }
            set
            {
                _dropDownList.LeftCol = value;
            }
        }

        /// <summary>
		/// Determines if users can enter an entry which is not in the list.
		/// </summary>
		/// <remarks>
		/// In this mode, a Mismatch event will be fired if user enters an entry that is not in the list.
		/// </remarks>
        [DefaultValue(false)]
        [C1Category("Behavior"), C1Description("C1Combo.LimitToList", "Determines if users can enter an entry which is not in the list.")]
        public bool LimitToList
        {
            get
            {
                return _limitToList;
            }
            set
            {
                _limitToList = value;
            }
        }

        /// <summary>
        /// Returns the total row number for the control.
        /// </summary>
        [Browsable(false), C1Description("C1Combo.ListCount", "Returns the total row number for the control.")]
        public int ListCount
        {
            get
            {
                        return _dropDownList.ListCount;
            }
        }

        /// <summary>
        /// Specifies the column where the incremental search is 
        /// performed on.
        /// </summary>
        [C1Category("Behavior"), C1Description("C1Combo.MatchCol", "Specifies the column where the incremental search is performed on.")]
        [DefaultValue(MatchColEnum.DisplayMember)]
        public MatchColEnum MatchCol
        {
            get
            {
                return _dropDownList.MatchCol;
            }
            set
            {
                _dropDownList.MatchCol = value;
            }
        }

        /// <summary>
        /// Returns or sets the comparing mode for a search.
        /// </summary>
        /// <value>
        /// Search values can be matched exactly, starting at the beginning of the string or anywhere in the string. 
        /// </value>
        [C1Category("Behavior"), C1Description("C1Combo.MatchCompare", "Returns or sets the comparing mode for a search.")]
        [DefaultValue(MatchCompareEnum.PartiallyEqual)]
        public MatchCompareEnum MatchCompare
        {
            get
            {
                return _dropDownList.MatchCompare;
            }
            set
            {
                _dropDownList.MatchCompare = value;
            }
        }

        /// <summary>
        /// Returns or sets a value indicating how the control performs searches based on user's input.
        /// </summary>
        [C1Category("Behavior"), C1Description("C1Combo.MatchEntry", "Returns or sets a value indicating how the control performs searches based on user's input."), DefaultValue(MatchEntryEnum.Standard)]
        public MatchEntryEnum MatchEntry
        {
            get
            {
                        return _dropDownList.MatchEntry;
            }
            set
            {
                        _dropDownList.MatchEntry = value;
                    }
        }

        /// <summary>
        /// Returns or sets a value indicating the timeout, in
        /// milliseconds, for incremental searching.
        /// </summary>
        /// <remarks>
        /// When the MatchEntry property is set to 2 (manual or extended), 
        /// this property sets the timeout for a search only when an incremental search value is changed.  
        /// At that time, characters will continue to be added to the search string until the timeout has been met. 
        /// This property sets the timeout in milliseconds. The default value is two seconds.
        /// </remarks>
        [C1Category("Behavior"), C1Description("C1Combo.MatchEntryTimeout", "Returns or sets a value indicating the timeout, in milliseconds, for incremental searching."), DefaultValue(2000)]
        public long MatchEntryTimeout
        {
            get
            {
                        return _dropDownList.MatchEntryTimeout;
            }
            set
            {
                        _dropDownList.MatchEntryTimeout = value;
                    }
        }

	    /// <summary>
		/// The maximum number of items of in the drop-down portion of the combo box.
		/// </summary>
        [C1Category("Display"), DefaultValue(5)]
        [C1Description("C1Combo.MaxDropDownItems", "The maximum number of items of in the drop-down portion of the combo box.")]
		public short MaxDropDownItems
	    {
		    get { return _maxDropDownItems; }
		    set
		    {
			    _maxDropDownItems = value;
			    // The drop-down is resized immediately for the new row limit.
			    _dropDownList.Height = DropDownHeight;
		    }
	    }

        /// <summary>
        /// Gets or sets the maximum number of characters allowed in 
        /// the editable portion of a combo box.
        /// </summary>
        /// <value>
        /// The default is 0, which specifies that the text box portion of the combo box has no maximum length.
        /// </value>
        [C1Category("Behavior"), C1Description("C1Combo.MaxLength", "Gets or sets the maximum number of characters allowed in the editable portion of a combo box.")]
        public int MaxLength
        {
            get
            {
                return EditorControl.MaxLength;
            }
            set
            {
                EditorControl.MaxLength = value;
            }
        }

        /// <summary>
        /// Determines the style of the mouse cursor when it is over 
        /// list portion of the control.
        /// </summary>
        [C1Category("Appearance"), C1Description("C1Combo.MouseCursor", "Determines the style of the mouse cursor when it is over list portion of the control.")]
        public Cursor MouseCursor
        {
            get
            {
                return _dropDownList.Cursor;
            }
            set
            {
                _dropDownList.Cursor = value;
                // The cursor is applied both to the list and to the drop-down window that hosts
                // it.
                this.dropDownForm.Cursor = value;
            }
        }

        /// <summary>
        /// Hide the Enabled attribute
        /// </summary>
        [DefaultValue(true), C1Category("Behavior"), C1Description("C1Combo.Enabled", "Indicates whether the control is enabled.")]
        public new bool Enabled
	    {
		    get
		    {
			    return EditorControl.Enabled;
		    }
		    set
		    {
			    // The editor is switched before the base so RefreshColors sees both in their new
			    // state.
			    EditorControl.Enabled = value;
			    base.Enabled = value;
			    this.RefreshColors();
			    this.Refresh();
            }
	    }

        /// <summary>
        /// Returns or sets the Style object that controls the appearance of an even-numbered
        /// row.
        /// </summary>
        /// <remarks>
        /// This Style is useful for banding the rows of a list with different 
        /// colors.  This helps distinguish one row from another if AlternateRows property is
        /// True.
        /// </remarks>
        [Browsable(true), C1Category("Styles"), C1Description("C1Combo.EvenRowStyle", "Returns or sets the Style object that controls the appearance of an even-numbered row."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Style EvenRowStyle
        {
            get
            {
                return _dropDownList.EvenRowStyle;
            }
            set
            {
                _dropDownList.EvenRowStyle = value;
            }
        }

        /// <summary>
        /// Returns or sets the Style object that controls the appearance of an odd-numbered
        /// row.
        /// </summary>
        /// <remarks>
        /// This Style is useful for banding the rows of a list with different 
        /// colors.  This helps distinguish one row from another if AlternateRows property is
        /// True.
        /// </remarks>
		[C1Category("Styles"), C1Description("C1Combo.OddRowStyle", "Returns or sets the Style object that controls the appearance of an odd-numbered row."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Style OddRowStyle
        {
            get
            {
                return _dropDownList.OddRowStyle;
            }
            set
            {
                _dropDownList.OddRowStyle = value;
            }
        }


        /// <summary>
        /// True if rightmost column can be clipped to the edge of a split.
        /// </summary>
        [DefaultValue(false), Browsable(false), C1Description("C1Combo.PartialRightColumn", "True if rightmost column can be clipped to the edge of a split."), Obsolete("This property is obsolete.")]
        public bool PartialRightColumn
        {
            get
            {
                        return _dropDownList.PartialRightColumn;
            }
            set
            {
                        _dropDownList.PartialRightColumn = value;
            }
        }

        /// <summary>
		/// Gets the preferred height of the item area of the combo box.
		/// </summary>
        [Browsable(false), C1Description("C1Combo.PreferredHeight", "Gets the preferred height of the item area of the combo box.")]
		public int PreferredHeight => (int)(9 + EditorFont.GetHeight());

        /// <summary>
        /// You can use this property to save any changes to the control to a "string" 
        /// that can later be retrieved and used to (re) initialize the combobox.  Changes 
        /// include column order, visibility, width, formatting, etc.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Design.PropBag, DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string PropBag
        {
            get
            {
                // Required so the design time columns will be serialized when the control is loaded. 
                if (DesignMode)
                {
                    _dropDownList.HasLayoutChanges = true;
                }
                return _dropDownList.PropBag;
			}
            set
            {
				_dropDownList.PropBag = value;
				// The stored caption rectangle is cleared after loading a layout, as it is when
				// Caption changes.
				_dropDownList.PreviousClientArea = Rectangle.Empty;
			}
        }

		/// <summary>
		/// Controls whether the text in the control can be changed or not.
		/// </summary>
		[C1Category("Behavior"), DefaultValue(false), C1Description("C1Combo.ReadOnly", "Controls whether the text in the control can be changed or not.")]
		public new bool ReadOnly
		{
			get 
			{ 
				return base.ReadOnly;
			}
			set
			{
				EditorControl.ReadOnly = value;
				this.RefreshColors();
				// ReadOnlyChanged fires before base.ReadOnly is updated, so a handler reading
				// ReadOnly still sees the previous value.
				this.OnReadOnlyChanged();
				base.ReadOnly = value;
			}
		}

        /// <summary>
        /// Returns or sets the position of current list row relative to the first displayed row.
        /// </summary>
        /// <value>
        /// Row and Col determine the current cell.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), C1Description("C1Combo.Row", "Returns or sets the position of current list row relative to the first displayed row.")]
        public int Row
        {
            get
            {
                        return _dropDownList.Row;
            }
            set
            {
                        _dropDownList.Row = value;
                    }
       }

        /// <summary>
        /// Determines the style of the border drawn between list rows.
        /// </summary>
        [C1Category("Appearance"), C1Description("C1Combo.RowDivider", "Determines the style of the border drawn between list rows.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public C1.Win.CybeLor.Util.GridLines RowDivider
        {
            get
            {
                        return _dropDownList.RowDivider;
            }
            set
            {
                        _dropDownList.RowDivider = value;
                    }
        }

        /// <summary>
        /// Returns or sets the color of a RowSubDivider.
        /// </summary>
        [C1Category("Appearance"), C1Description("C1Combo.RowSubDividerColor", "Returns or sets the color of a RowSubDivider.")]
        public Color RowSubDividerColor
        {
            get
            {
                return _dropDownList.RowSubDividerColor;
            }
            set
            {
                _dropDownList.RowSubDividerColor = value;
            }
        }

        /// <summary>
        /// Controls whether rows are automatically highlighted as 
        /// the mouse is moved over the CybeLor control.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(true), C1Description("C1Combo.RowTracking", "Controls whether rows are automatically highlighted as the mouse is moved over the CybeLor control.")]
        public bool RowTracking
        {
            get
            {
                        return _dropDownList.HotTracking;
            }
            set
            {
                        _dropDownList.HotTracking = value;
            }
       }

        /// <summary>
        /// Determines whether the list displays a pop-up text 
        /// window when the scrollbar thumb is dragged.
        /// </summary>
        /// <remarks>
        /// This property is useful in providing information to the user about the current position in a list that uses a calculated or non-date column for the vertical scrollbar.
        /// By using the FetchScrollTips event, the Scroll tips can be used to show alpha order such as last name sorted in a name list, or the number of the list or similar information that is not otherwise display in a truncated form.
        /// </remarks>
        [C1Category("Display"), C1Description("C1Combo.ScrollTips", "Determines whether the list displays a pop-up text window when the scrollbar thumb is dragged."), DefaultValue(false)]
        public bool ScrollTips
        {
            get
            {
                        return _dropDownList.ScrollTips;
            }
            set
            {
                        _dropDownList.ScrollTips = value;
            }
        }

        /// <summary>
        /// Determines whether the list constantly displays information as it scrolls.
        /// </summary>
        /// <remarks>
        ///   When set to True, the list tracks the scrolling position and constantly displays the data in the list as the scroll thumb tab is moved. 
        /// When set to False, the user will have to release the thumb over the scrollbar area to refresh the list.  False
        /// is useful for networks that can't read random record numbers, or client/server applications with a large number of
        /// records.
        /// </remarks>
        [C1Category("Behavior"), DefaultValue(true), C1Description("C1Combo.ScrollTrack", "Determines whether the list constantly displays information as it scrolls.")]
        public bool ScrollTrack
        {
            get
            {
                        return _dropDownList.ScrollTrack;
            }
            set
            {
                        _dropDownList.ScrollTrack = value;
            }
       }

        /// <summary>
        /// Returns the SelectedColumnCollection object.
        /// </summary>
        /// <remarks>
        /// Use methods of the SelectedColumnCollection object to manipulate the selection of columns in code.
        /// </remarks>
        [Browsable(false), C1Description("C1Combo.SelectedCols", "Returns the SelectedColumnCollection object.")]
        public C1.Win.CybeLor.SelectedColumnCollection SelectedCols
        {
            get
            {
                        return _dropDownList.SelectedCols;
            }
        }

        /// <summary>
        /// Returns or sets the bookmark of the currently selected item.
        /// </summary>
        /// <remarks>
        /// This property is accessible at run time.
        /// Initially, the SelectedIndex is -1 or invalid if the user has not selected an item yet.
        /// </remarks>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true), C1Description("C1Combo.SelectedIndex", "Returns or sets the bookmark of the currently selected item.")]
        public int SelectedIndex
        {
            get
            {
                return _dropDownList.SelectedIndex;
            }
            set 
            {
                // Valid values run from -1, meaning none, to the bookmark count minus one; with 10
                // rows, 10 throws.
                if (value < -1 || value >= _dropDownList.GetRowCount())
                    throw new ArgumentOutOfRangeException();

                _dropDownList.SelectedIndex = value;
            }
        }


        /// <summary>
        /// Returns the Style object that controls the 
        /// appearance of selected cells.
        /// </summary>
		[C1Category("Styles"), C1Description("C1Combo.SelectedStyle", "Returns the Style object that controls the appearance of selected cells.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Style SelectedStyle
        {
            get
            {
                return _dropDownList.SelectedStyle;  
            }
            set
            {
                _dropDownList.SelectedStyle = value;
            }
        }

        /// <summary>
        /// Returns or sets the string containing the currently selected 
        /// text within the combo box editing window.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), C1Description("C1Combo.SelectedText", "Returns or sets the string containing the currently selected text within the combo box editing window.")]
        public string SelectedText
        {
            get
            {
                        return EditorControl.SelectedText;
            }
            set
            {
                        // Exceptions from the editor are ignored, and the text stays as it was.
                        try
                        {
                            EditorControl.SelectedText = value;
                        }
                        catch{ }
                    }
        }


        /// <summary>
        /// Gets or sets the value of the member property (specified in the ValueMember property) of the selected item. 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Bindable(true), C1Description("C1Combo.SelectedValue", "Gets or sets the value of the member property specified by the ValueMember property.")]
        public object SelectedValue
        {
            get
            {
                        return _dropDownList.SelectedValue;
            }
            set
            {
                        _dropDownList.SelectedValue = value;
                    }
        }

        /// <summary>
        /// Returns or sets the number of characters selected 
        /// within the editing window.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), C1Description("C1Combo.SelectionLength", "Returns or sets the number of characters selected within the editing window.")]
        public int SelectionLength
        {
            get
            {
                return EditorControl.SelectionLength;
            }
            set
            {
                EditorControl.SelectionLength = value;
            }
        }

        /// <summary>
        /// Returns or sets the starting point of the text selection 
        /// within the editing window.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), C1Description("C1Combo.SelectionStart", "Returns or sets the starting point of the text selection within the editing window.")]
        public int SelectionStart
        {
            get
            {
                return EditorControl.SelectionStart;
            }
            set
            {
                EditorControl.SelectionStart = value;
            }
        }

        /// <summary>
        /// Returns current split number.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), C1Description("C1Combo.Split", "Returns current split number.")]
        public int Split
        {
            get
            {
                        return _dropDownList.Split;
            }
        }

        /// <summary>
        /// Returns a Collection of Split objects.
        /// </summary>
        /// <remarks>
        /// A Split object is a portion of the display that has its own Style, 
        /// caption, column widths and heading styles.
        /// </remarks>
        [C1Category("Display"), C1Description("C1Combo.Splits", "Returns a Collection of Split objects.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SplitCollection Splits
        {
            get
            {
                        return _dropDownList.Splits;
            }
        }

	    /// <summary>
        /// Returns or sets the normal Style object for the list.
        /// </summary>
		[C1Category("Styles"), C1Description("C1Combo.Style", "Returns or sets the normal Style object for the list.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Style Style
        {
	        get
	        {
		        return _dropDownList.Style;
	        }
	        set
	        {
		        _dropDownList.Style = value;
	        }
        }

	    /// <summary>
        /// Returns a collection of named Style objects.
        /// </summary>
        /// <remarks>
        /// By using a Style object you can enhance your list's ease of use, readability and giving you a professional look.  
        /// Indicated style should be applied to the appropriate element or item of the control as defined by the name.  
        /// These style override any settings previously applied to the control.  
        /// For example, to change the color of all controls of the same class throughout the project you can 
        /// simply change the setting of one item.
        /// These items correspond to the Style (normal) object, the CaptionStyle, AlternatingRow Style, 
        /// HeadingStyle, FooterStyle, StyleRow style, HilightRow style or SelectedStyle.
        /// </remarks>
		[C1Category("Styles"), C1Description("C1Combo.Styles", "Returns a collection of named Style objects.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridStyleCollection Styles
        {
			get
			{
		        return _dropDownList.Styles;
	        }
        }

        /// <summary>
        /// Controls the BackSpace behavior when AutoCompletion and 
        /// LimitToList are set to true.
        /// </summary>
        [DefaultValue(false)]
        [C1Category("Behavior"), C1Description("C1Combo.SuperBack", "Controls the BackSpace behavior when AutoCompletion and LimitToList are set to true.")]
        public bool SuperBack
        {
            get
            {
                return SuperBackFlag;
            }
            set
            {
                SuperBackFlag = value;
            }
        }

        /// <summary>
        /// Returns or sets the text displayed in the editor.
        /// </summary>
		[C1Category("Appearance"), C1Description("C1Combo.Text", "Returns or sets the text displayed in the editor.")]
        public override string Text
        {
	        get
	        {
		        return EditorControl.Text;
	        }
	        set
	        {
		        // The editor is written first; the list selection is then brought in line with
		        // what the editor actually holds.
		        EditorControl.Text = value;

                // This is re-read instead of using value, because the editor may store something
                // else. For example, a null assignment is stored as an empty string, which the
                // Length test below relies on.
                string editorText = EditorControl.Text;
                if (editorText != CurrentItemText)
                {
                    // An exact match wins. A partial match under MatchCompare is tried only for
                    // non-empty text. No match gives -1, which clears the selection and is inside
                    // the range SelectedIndex accepts.
                    int rec = HitTestExact(editorText);
                    if (rec == -1 && editorText.Length > 0)
                        rec = HitTest(editorText);
                    // With the flag off, the resulting row change does not rewrite the editor with
                    // the row's own text, so partially matched text stays as assigned. RowChange
                    // and SelectionChangeCommitted are not raised for this change.
                    _explicitRaiseTextChanged = false;
                    SelectedIndex = rec;
                    _explicitRaiseTextChanged = true;
                }
            }
        }

        /// <summary>
        /// Determines how the text will be aligned within the editor.
        /// </summary>
		[C1Category("Appearance"), DefaultValue(HorizontalAlignment.Left), C1Description("C1Combo.TextAlign", "Determines how the text will be aligned within the editor.")]
        public System.Windows.Forms.HorizontalAlignment TextAlign
        {
            get
            {
                return EditorControl.TextAlign;
            }

            set
            {
                EditorControl.TextAlign = value;
                Refresh();
            }
        }

       /// <summary>
       /// Returns or sets a value containing the bookmark for the 
       /// first visible row in a list or split.
       /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), C1Description("C1Combo.TopIndex", "Returns or sets a value containing the bookmark for the first visible row in a list or split.")]
		public int TopIndex
		{
			get
			{
                        return _dropDownList.TopIndex;
            }
			set
			{
                        _dropDownList.TopIndex = value;
            }
		}

        /// <summary>
        /// Returns the bookmark identifying the will-be selected item in a control.
        /// </summary>
        [Browsable(false), C1Description("C1Combo.WillChangeToIndex", "Returns the bookmark identifying the will-be selected item in a control.")]
        public int WillChangeToIndex
        {
            get
            {
                return _dropDownList.WillChangeIndex;
            }
        }

        /// <summary>
        /// Returns the string identifying the text for the item to be selected.
        /// </summary>
        [Browsable(false), C1Description("C1Combo.WillChangeToText", "Returns the string identifying the text for the item to be selected.")]
        public string WillChangeToText
        {
            get
            {
                return _dropDownList.WillChangeToText;
            }
        }

        /// <summary>
        /// Returns the object identifying the value to be selected.
        /// </summary>
        [Browsable(false), C1Description("C1Combo.WillChangeToValue", "Returns the object identifying the value to be selected.")]
        public object WillChangeToValue
        {
            get
            {
                return _dropDownList.WillChangeToValue;
            }
        }

        /// <summary>
        /// Use SelectedValue
        /// </summary>
        [Browsable(false), C1Category("Data"), Obsolete("Use SelectedValue"), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            get
            {
                return SelectedValue;
            }
        }

        /// <summary>
        /// Specifies the field name for binding purposes.
        /// </summary>
        [C1Category("Data"), DefaultValue(""), C1Description("C1Combo.ValueMember", "Specifies the field name for binding purposes.")]
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ValueMember
        {
            get
            {
                return _dropDownList.ValueMember;
            }
            set
            {
                _dropDownList.ValueMember = value;
            }
        }
                
        /// <summary>
		/// Specifies the vertical alignment of the content in the editor.
		/// </summary>
		[C1Category("Appearance"), C1Description("C1Combo.VerticalAlign", "Specifies the vertical alignment of the content in the editor."), Localizable(true)]
		public VerticalAlignEnum VerticalAlign
        {
            get
            {
                return EditorControl.VerticalAlign;
            }
            set
            {
                if (EditorControl.VerticalAlign != value)
                {
                    EditorControl.VerticalAlign = value;
                    this.Invalidate();
                }
            }
		}

        /// <summary>
        /// Resets the <see cref="VerticalAlign"/> value to the default.
        /// </summary>
        protected virtual void ResetVerticalAlign()
        {
            VerticalAlign = GetVerticalAlign();
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="VerticalAlign"/> property should be persisted.
        /// </summary>
        protected virtual bool ShouldSerializeVerticalAlign()
        {
            return !Equals(this.VerticalAlign, GetVerticalAlign());
        }

        /// <summary>
		/// Returns the number of visible columns in the current split.
		/// </summary>
		[Browsable(false), C1Description("C1Combo.VisibleCols", "Returns the number of visible columns in the current split.")]
		public int VisibleCols
	    {
		    get
		    {
                return _dropDownList.VisibleCols;
		    }
	    }

        /// <summary>
        /// Returns the number of visible rows in the list.
        /// </summary>
        [Browsable(false), C1Description("C1Combo.VisibleRows", "Returns the number of visible rows in the list.")]
        public int VisibleRows
        {
            get
            {
                        return _dropDownList.VisibleRows;
            }
        }

        /// <summary>
        /// Returns or sets the VBar object that controls the appearance of the vertical scrollbar.
        /// </summary>
        [C1Category("ScrollBars"), C1Description("C1Combo.VScrollBar", "Returns or sets the VBar object that controls the appearance of the vertical scrollbar.")]
        public C1.Win.CybeLor.Util.VBar VScrollBar
        {
            get
            {
                return _dropDownList.VScrollBar;
            }
        }

		/// <summary>
		/// Indicates whether to reset VisualStyle to the default value.
		/// </summary>
		protected virtual void ResetVisualStyle()
		{
			// When the style manager holds a stored value, reset leaves VisualStyle untouched.
			if (this._visualStyleManager.IsInherited) return;
			this.VisualStyle = VisualStyle.Custom;
			this._visualStyleManager.Reset();
		}

		/// <summary>
		/// Indicates whether the value of the VisualStyle property should be persisted. 
		/// </summary>
		protected virtual bool ShouldSerializeVisualStyle()
		{
			// With a stored value in the manager, VisualStyle is never persisted.
			if (this._visualStyleManager.IsInherited) return false;
			return (VisualStyle != VisualStyle.Custom);
		}

        /// <summary>
        /// Gets or sets a value that determines the overall appearance of the control.
        /// This property is used in conjunction with the VisualStylesEnabled property to
        /// determine whether the control is drawn Visual Style-aware.
        /// </summary>
        /// <value>The default value is <see cref="C1.Win.CybeLor.VisualStyle.Custom"/>.</value>
		[C1Description("C1Combo.VisualStyle", "Gets or sets a value that determines the overall appearance of the control."), Browsable(true), Category("Appearance")]
		public override VisualStyle VisualStyle
		{
			get
			{
				return base.VisualStyle;
			}
			set
			{
				if (value != base.VisualStyle)
				{
					base.VisualStyle = value;
				}
                // The list always receives the value, even when the base already had it, so the
                // two stay in step.
                if (_dropDownList != null)
                    _dropDownList.VisualStyle = value;
			}
		}

        /// <summary>
		/// Gets <b>C1PropImagesCollection</b> object which keeps images to be displayed within the columns.
		/// </summary>
		/// <remarks>
		/// <para>Note that in order for tags to work, you should explicitly set <see cref="DataMode"/> to <see cref="DataModeEnum.AddItem"/>.</para>
		/// </remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), C1.Win.GaldaTia.Util.Xml.Serialization.CollectionElementType(typeof(Image))]
		public new C1PropImagesCollection Images
		{
			get
			{
				return _dropDownList.Images;
			}
			set
			{
			}
		}

        #endregion public properties

        #region reference-type properties

        /// <summary>
        /// Specifies the data source object used to bind the control to.
        /// </summary>
        /// <remarks>
        /// A data source must have an underlying IList interface.
        /// If a base table has not been established in the DataSource property, 
        /// at run-time the BOF and EOF properties will be true, and the
        /// position will be invalid.
        /// </remarks>
        [C1Category("Data"), DefaultValue(null), C1Description("C1Combo.DataSource", "Specifies the data source object used to bind the control to."), RefreshProperties(RefreshProperties.Repaint), AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get
            {
                return _dropDownList.DataSource;
            }
            set
            {
                _dropDownList.DataSource = value;

                // The drop-down is resized for the new row count only at run time.
                if (!this.DesignMode)
                    _dropDownList.Height = DropDownHeight;

                // Columns created by the new binding get OwnerDraw from the current DrawMode.
                UpdateChildrenDrawMode();
            }
        }


        /// <summary>
        /// Returns or sets the name of the data member used to populate the control.
        /// </summary>
        [C1Category("Data"), DefaultValue(""), Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor)), C1Description("C1Combo.DataMember", "Returns or sets the name of the data member used to populate the control.")]
        public string DataMember
        {
            get
            {
                return _dropDownList.DataMember;
            }
            set
            {
                _dropDownList.DataMember = value;

                UpdateChildrenDrawMode();
            }
        }

		/// <summary>
		/// Occures when the control becomes bound to the new system.windows.forms.datamanager object
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged(e);
			// The list manager is set up only once the control has a parent, then the new columns
			// get OwnerDraw.
			if (_dropDownList != null && Parent != null)
			{
				_dropDownList.RebindIfChanged();

                UpdateChildrenDrawMode();
			}
		}


        #endregion reference-type properties

        #region protected event raisers

        /// <summary>
        /// Raises the <see cref="ReadOnlyChanged"/> event.
        /// </summary>
        protected virtual void OnReadOnlyChanged() 
		{
			if( ReadOnlyChanged != null )
				ReadOnlyChanged( this, new System.EventArgs() );
		}

		/// <summary>
		/// Raises the <see cref="Change"/> event.
		/// </summary>
		protected virtual void OnChange(EventArgs e)
        {
            if (this.Change != null)
                this.Change(this, e);
        }

        void _dropDownList_LeftColChange(object sender, SplitEventArgs e)
        {
            this.OnLeftColChange(e);
        }

		/// <summary>
		/// Raises the <see cref="LeftColChange"/> event.
		/// </summary>
		protected virtual void OnLeftColChange(SplitEventArgs e)
        {
            if (this.LeftColChange != null)
                this.LeftColChange(this, e);
        }

        private void _dropDownList_Click(object sender, System.EventArgs e)
        {
            // Only clicks the list marks as handled close the drop-down.
            if (_dropDownList.clickHandled)
                DroppedDown = false;
        }

        private void _dropDownList_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicks are forwarded only in SimpleCombo, where the list is part of the
            // visible control.
            if (this.ComboStyle == ComboStyleEnum.SimpleCombo)
                this.OnDoubleClick(e);
        }

        private void _dropDownList_ColFootClick(object sender, ColEventArgs e)
        {
            this.OnColFootClick(e);
        }

		/// <summary>
		/// Raises the <see cref="ColFootClick"/> event.
		/// </summary>
		protected virtual void OnColFootClick(ColEventArgs e)
        {
            if (this.ColFootClick != null)
                this.ColFootClick(this, e);
        }

        private void _dropDownList_ColHeadClick(object sender, ColEventArgs e)
        {
            this.OnColHeadClick(e);
        }

		/// <summary>
		/// Raises the <see cref="ColHeadClick"/> event.
		/// </summary>
		protected virtual void OnColHeadClick(ColEventArgs e)
        {
            if (this.ColHeadClick != null)
                this.ColHeadClick(this, e);
        }

        private void _dropDownList_AfterSort(object sender, FilterEventArgs e)
        {
            this.OnAfterSort(e);
        }

		/// <summary>
		/// Raises the <see cref="AfterSort"/> event.
		/// </summary>
		protected virtual void OnAfterSort(FilterEventArgs e)
        {
            if (this.AfterSort != null)
                this.AfterSort(this, e);
        }

        private void _dropDownList_ColMove(object sender, ColMoveEventArgs e)
        {
            this.OnColMove(e);
        }

		/// <summary>
		/// Raises the <see cref="ColMove"/> event.
		/// </summary>
		protected virtual void OnColMove(ColMoveEventArgs e)
	    {
		    if( this.ColMove != null ) 
			    this.ColMove(this, e);
	    }

        private void _dropDownList_ColResize(object sender, ColResizeEventArgs e)
        {
            this.OnColResize(e);
        }

		/// <summary>
		/// Raises the <see cref="ColResize"/> event.
		/// </summary>
		protected virtual void OnColResize(ColResizeEventArgs e)
	    {
		    if( this.ColResize != null ) 
			    this.ColResize(this, e);
	    }

        /// <summary>
        /// Raises the <see cref="ComboBoxContainer.ComboBoxStyleChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnComboBoxStyleChanged(EventArgs e)
        {
            // The base event is raised first, then the legacy ComboStyleChange event.
            base.OnComboBoxStyleChanged(e);
            this.OnComboBoxStyleChange(EventArgs.Empty);
        }

        /// <summary>
        /// Please use OnComboBoxStyleChanged(), this method will be removed in next release.
        /// </summary>
        [Obsolete("Please use OnComboBoxStyleChanged(), this method will be removed in next release.")]
        protected virtual void OnComboBoxStyleChange(EventArgs e)
        {
            if (this.ComboStyleChange != null)
                this.ComboStyleChange(this, e);
        }

        private void _dropDownList_DataSourceChanged(object sender, EventArgs e)
        {
            this.OnDataSourceChanged(e);
        }

		/// <summary>
		/// Raises the <see cref="DataSourceChanged"/> event.
		/// </summary>
		protected virtual void OnDataSourceChanged(EventArgs e)
        {
            if (this.DataSourceChanged != null)
                this.DataSourceChanged(this, e);
        }

        private void _dropDownList_DisplayMemberChanged(object sender, EventArgs e)
        {
            this.OnDisplayMemberChanged(e);
        }

        private void _dropDownList_Error(object sender, ErrorEventArgs e)
        {
            this.OnError(e);
        }

        /// <summary>
        /// Occurs when a data access error occurs. 
        /// </summary>
        protected virtual void OnError(ErrorEventArgs e)
        {
            if (Error != null)
                Error(this, e);
        }

        /// <summary>
        /// Raises the <see cref="C1Combo.DisplayMemberChanged"/> event.
        /// </summary>
        protected virtual void OnDisplayMemberChanged(EventArgs e)
        {
            if (this.DisplayMemberChanged != null)
                this.DisplayMemberChanged(this, e);
        }

        void _combo_FetchRowStyle(object sender, FetchRowStyleEventArgs e)
        {
            this.OnFetchRowStyle(e);
        }

        /// <summary>
        /// Raises the <see cref="FetchRowStyle"/> event.
        /// </summary>
        protected virtual void OnFetchRowStyle(FetchRowStyleEventArgs e)
        {
            if (this.FetchRowStyle != null)
                this.FetchRowStyle(this, e);
        }

        void _combo_FetchCellStyle(object sender, FetchCellStyleEventArgs e)
        {
            this.OnFetchCellStyle(e);
        }

        /// <summary>
        /// Raises the <see cref="FetchCellStyle"/> event.
        /// </summary>
        protected virtual void OnFetchCellStyle(FetchCellStyleEventArgs e)
        {
            if (this.FetchCellStyle != null)
                this.FetchCellStyle(this, e);
        }

        void _dropDownList_FetchCellTips(object sender, FetchCellTipsEventArgs e)
        {
            this.OnFetchCellTips(e);
        }

        /// <summary>
        /// Raises the <see cref="FetchCellTips"/> event.
        /// </summary>
        protected virtual void OnFetchCellTips(FetchCellTipsEventArgs e)
        {
            if (this.FetchCellTips != null)
                this.FetchCellTips(this, e);
        }

        void _dropDownList_FetchScrollTips(object sender, FetchScrollTipsEventArgs e)
        {
            this.OnFetchScrollTips(e);
        }

        /// <summary>
        /// Raises the <see cref="FetchScrollTips"/> event.
        /// </summary>
        protected virtual void OnFetchScrollTips(FetchScrollTipsEventArgs e)
        {
            if (this.FetchScrollTips != null)
                this.FetchScrollTips(this, e);
        }

		/// <summary>
		/// Raises the <see cref="Control.GotFocus"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

            // The next mouse press after gaining focus selects all again, because the click that
            // gave focus would otherwise place the caret and lose the select-all.
            _canSelectAll = true;

			//-- give focus to text box
            if (this.ComboStyle != ComboStyleEnum.DropdownList)
            {
                EditorControl.Focus();
                EditorControl.SelectAll();

                this.RefreshColors();
            }
        }

		/// <summary>
		/// Raises the <see cref="Control.LostFocus"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);

            _canSelectAll = false;

            if (this.ComboStyle != ComboStyleEnum.DropdownList)
            {
                // On losing focus the selection collapses to the start, so the combo shows the
                // beginning of its text without highlight.
                EditorControl.SelectionLength = 0;
                EditorControl.SelectionStart = 0;
            }

            this.RefreshColors();
		}

        /// <summary>
        /// Raises the <see cref="Control.MouseDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
		{
			// Only the first press after focus selects all; later presses position the caret
			// normally.
			if (_canSelectAll)
            {
                if (this.ComboStyle != ComboStyleEnum.DropdownList)
				{
                    EditorControl.Focus();
                    EditorControl.SelectAll();
                }

                _canSelectAll = false;
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.MouseWheel"/> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // With wheel handling off, the wheel is ignored entirely and not even the base
            // MouseWheel event is raised.
            if (allowMouseWheel)
            {
                base.OnMouseWheel(e);

                // Handled is read after the base call, so a MouseWheel handler that sets it stops
                // the selection step below.
                HandledMouseEventArgs m = e as HandledMouseEventArgs;
                if (this.ComboStyle != ComboStyleEnum.SimpleCombo)
                {
                    // if the droplist is dropped down, scroll the list              
                    if (DroppedDown)
                    {
                        _dropDownList.ForwardMouseWheel(e);
                        return;
                    }

                    // if the control is readonly or was already handled, no more processing is necessary
                    if (ReadOnly || (m != null && m.Handled))
                        return;

                    KeyEventArgs kea;
                    // On a closed list the wheel acts like an arrow key, one row per wheel message
                    // whatever the delta. A negative delta (wheel toward the user) moves down.
                    if (e.Delta < 0)
                        kea = new KeyEventArgs(Keys.Down);
                    else
                        kea = new KeyEventArgs(Keys.Up);
                    _dropDownList.ForwardKeyDownToList(kea);
                }
                else
                {
                    // A SimpleCombo list is always shown, so the wheel always scrolls it.
                    _dropDownList.ForwardMouseWheel(e);
                }
            }
        }

        private void _dropDownList_FormatText(object sender, FormatTextEventArgs e)
        {
            this.OnFormatText(e);
        }

		/// <summary>
		/// Raises the <see cref="FormatText"/> event.
		/// </summary>
		protected virtual void OnFormatText(FormatTextEventArgs e)
        {
            if (this.FormatText != null)
                this.FormatText(this, e);
        }

        /// <summary>
        /// Updates the editor text and raises the <see cref="ItemChanged"/> event.
        /// </summary>
        private void _dropDownList_ItemChanged(object sender, EventArgs e)
        {
            // The editor text is written before ItemChanged is raised, so handlers already see the
            // new text. Design mode skips both.
            if (this.DesignMode)
                return;

            EditorControl.Text = this.CurrentItemText;
            this.OnItemChanged(e);
        }
        
        /// <summary>
        /// Raises the <see cref="ItemChanged"/> event.
        /// </summary>
        protected virtual void OnItemChanged(EventArgs e)
        {
            if (this.ItemChanged != null)
                this.ItemChanged(this, e);
        }

        private void _UpdateSelection()
        {
            // While the flag is off, a selection change made by this class itself must not
            // overwrite the editor text it just set.
            if (!_explicitRaiseTextChanged)
                return;
            // update the editor text
            string s = this.CurrentItemText;
            if( s != EditorControl.Text )
                EditorControl.Text = s;

            // Editable styles without focus show the start of the text with nothing highlighted.
            // When focused, or in DropdownList, the whole text is selected so typing replaces it.
            if (this.ComboStyle != ComboStyleEnum.DropdownList && !this.ContainsFocus)
            {
                EditorControl.SelectionLength = 0;
                EditorControl.SelectionStart = 0;
            }
            else
                EditorControl.SelectAll();
        }

        void _dropDownList_RowChange(object sender, EventArgs e)
        {
            // A row change in design mode, or one made internally with the flag off, is not echoed
            // to the editor and raises no events.
            if (this.DesignMode)
                return;

            if (!_explicitRaiseTextChanged)
                return;

			_UpdateSelection();
			// A commit is raised only for a mouse click in the list or a keyboard move while the
			// list is closed. Keyboard moves inside an open list are committed later by Enter in
			// OnKeyDown.
			if (_dropDownList.clickHandled || (_dropDownList.keyHandling && !this.DroppedDown))
				OnSelectionChangeCommitted(EventArgs.Empty);

            OnRowChange(e);
        }

        /// <summary>
        /// Raises the <see cref="RowChange"/> event.
        /// </summary>
        protected virtual void OnRowChange(EventArgs e)
        {
            if (this.RowChange != null)
                this.RowChange(this, e);
        }

        void _dropDownList_RowResize(object sender, CancelEventArgs e)
        {
            this.OnRowResize(e);
        }

        /// <summary>
        /// Raises the <see cref="RowResize"/> event.
        /// </summary>
        [Obsolete("This method is obselected.")]
        protected virtual void OnRowResize(CancelEventArgs e)
        {
            if (this.RowResize != null)
                this.RowResize(this, e);
        }

        void _dropDownList_OnScroll(object sender, CancelEventArgs e)
        {
            this.OnScroll(e);
        }

        /// <summary>
        /// Raises the <see cref="Scroll"/> event.
        /// </summary>
        protected virtual void OnScroll(CancelEventArgs e)
        {
            if (this.Scroll != null)
                this.Scroll(this, e);
        }

        void _dropDownList_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            this.OnDrawItem(e);
        }

        /// <summary>
        /// Raises the <see cref="DrawItem"/> event.
        /// </summary>
        protected virtual void OnDrawItem(OwnerDrawCellEventArgs e)
        {
            if (DrawItem != null)
                DrawItem(this, e);
        }

        /// <summary>
        /// Raises the <see cref="Control.DragDrop"/> event.
        /// </summary>
        /// <param name="drgevent">A <see cref="DragEventArgs" /> that contains the event data. </param>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // A drop always ends a pending internal drag, even when the drop itself is rejected
            // below.
            this.isDragPending = false;

			// Nothing is dropped when AllowDrop is off or the editor is hidden, as in
			// DropdownList.
			if (!this.AllowDrop || !EditorControl.Visible)
				return;

            base.OnDragDrop(drgevent);

            // The drop position is taken from the current cursor location, converted to editor
            // coordinates, not from the event's coordinates.
            Point p = Control.MousePosition;

            p = EditorControl.PointToClient(p);

            try
            {
                string str =
                    drgevent.Data.GetData(DataFormats.Text).ToString();

                if (str != null && str.Length > 0)
                {
                    // The text is inserted at the character under the cursor and nothing existing
                    // is replaced, the selection included. For example, "hello" with "XY" dropped
                    // at 2 gives "heXYllo", with the caret left at 2.
                    int start = this.Pos(p);

                    if (start >= 0)
                    {
                        string aText = EditorControl.Text;
                        aText = aText.Insert(start, str);
                        EditorControl.Text = aText;
                        EditorControl.SelectionLength = 0;
                        EditorControl.SelectionStart = start;
                    }
                }
            }
            catch { }
        }
        
        private bool DD_OP(DragEventArgs drgevent)
        {
            // The result is true when the drag effect was decided here. OnDragEnter and OnDragOver
            // then skip the base handler and user events; Manual mode returns false and leaves the
            // decision to them.
            if (!this.AllowDrop || !EditorControl.Visible)
                return false;

            if (this.DragMode == DragModeEnum.Automatic)
            {
                if (drgevent.Data.GetDataPresent(DataFormats.Text))
                {
                    Point p = Control.MousePosition;
                    p = EditorControl.PointToClient(p);
                    // Dropping onto the current selection is refused, so selected text cannot be
                    // dropped into itself.
                    if (IsPointOverSelection(p))
                        drgevent.Effect = DragDropEffects.None;
                    else
                        drgevent.Effect = DragDropEffects.Copy;
                }
                else
                {
                    drgevent.Effect = DragDropEffects.None;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Occurs when an object is dragged into the control's bounds.
        /// </summary>
        /// <param name="drgevent">A <see cref="DragEventArgs"/> that contains the event data. </param>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
			if (!this.AllowDrop || !EditorControl.Visible)
				return;

			if (!this.DD_OP(drgevent))	// should we do something? 
                base.OnDragEnter(drgevent);
        }
        /// <summary>
        /// Occurs when an object is dragged over the control's bounds.
        /// </summary>
        /// <param name="drgevent">A <see cref="DragEventArgs"/> that contains the event data. </param>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
			if (!this.AllowDrop || !EditorControl.Visible)
				return;

            if (!this.DD_OP(drgevent))	// should we do something?
                base.OnDragOver(drgevent);
        }

        /// <summary>
        /// Occurs before the System.Windows.Forms.ComboBox selection changes.
        /// </summary>
        /// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
        protected internal virtual void OnSelectionChanging(CancelEventArgs e)
        {
            if (SelectionChanging != null)
                SelectionChanging(this, e);
        }

        private void _dropDownList_SelectionChanging(object sender, CancelEventArgs e)
        {
            // SelectionChanging is raised directly here, so an override of OnSelectionChanging is
            // not called for changes coming from the list.
            if (SelectionChanging != null)
                SelectionChanging(this, e);
        }

        /// <summary>
        /// Raises the <see cref="SelChange" /> event.
        /// </summary>
        void _dropDownList_SelChange(object sender, CancelEventArgs e)
        {
            this.OnSelChange(e);
        }

        /// <summary>
        /// Please use OnSelectionChanging instead.
        /// </summary>
        [Obsolete("Please use OnSelectionChanging instead.")]
        protected virtual void OnSelChange(CancelEventArgs e)
        {
            if (SelChange != null)
                SelChange(this, e);
        }

        /// <summary>
        /// Raises the <see cref="SelectionChangeCommitted" /> event.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
        protected virtual void OnSelectionChangeCommitted(EventArgs e)
        {
            if (this.SelectionChangeCommitted != null)
                this.SelectionChangeCommitted(this, e);
        }

        private void CloseDropDownOnMouseUp()
        {
            if (this.ComboStyle != ComboStyleEnum.SimpleCombo)
            {
					if (this.DroppedDown)
						this.DroppedDown = false;
            }
        }

        private void _dropDownList_SelectedValueChanged(object sender, EventArgs e)
        {
            this.OnSelectedValueChanged(e);
        }

		/// <summary>
		/// Raises the <see cref="SelectedValueChanged"/> event.
		/// </summary>
		protected virtual void OnSelectedValueChanged(EventArgs e)
        {
            if (this.SelectedValueChanged != null)
                this.SelectedValueChanged(this, e);
        }

        /// <summary>
        /// Handles the editor's TextChanged.  Does 2 things: 
        /// 1) need to detect if the editbox is focused, and if yes - need to prevent recursion
        /// 2) raise
        /// </summary>
        void _editBox_TextChanged(object sender, EventArgs e)
        {
            // While the user types, TextChanged handlers run with the flag off, so a selection
            // change they trigger leaves the typed text alone. When the editor is unfocused, the
            // flag stays on.
            if ((sender as Control).Focused)
            {
                _explicitRaiseTextChanged = false;
                base.OnTextChanged(e);
                _explicitRaiseTextChanged = true;
            }
            else
            {
                base.OnTextChanged(e);
            }
            // Change is raised for every editor text change, programmatic ones included.
            OnChange(e);
            
            // In DropdownList the editor is hidden and its text is painted by PaintOverlay. That
            // area is therefore repainted explicitly.
            if (ComboStyle == ComboStyleEnum.DropdownList)
                this.Invalidate(EditorControl.Bounds);
        }

        void _dropDownList_TopIndexChange(object sender, SplitEventArgs e)
        {
            this.OnTopIndexChange(e);
        }

		/// <summary>
		/// Raises the <see cref="TopIndexChange"/> event.
		/// </summary>
		protected virtual void OnTopIndexChange(SplitEventArgs e)
        {
            if (this.TopIndexChange != null)
                this.TopIndexChange(this, e);
        }

        private void _dropDownList_UnboundColumnFetch(object sender, UnboundColumnFetchEventArgs e)
		{
            this.OnUnboundColumnFetch(e);
		}

		/// <summary>
		/// Raises the <see cref="UnboundColumnFetch"/> event.
		/// </summary>
		protected virtual void OnUnboundColumnFetch(UnboundColumnFetchEventArgs e)
		{
			if (UnboundColumnFetch != null)
				UnboundColumnFetch(this, e);
		}

		private void _dropDownList_ValueMemberChanged(object sender, EventArgs e)
        {
            this.OnValueMemberChanged(e);
        }

        private void _dropDownList_UpdateSelection(object sender, EventArgs e)
        {
            _UpdateSelection();
        }

        /// <summary>
        /// Raises the <see cref="NotInList"/> event.
        /// </summary>
        protected void OnNotInList(NotInListEventArgs e)
        {
            if (this.NotInList != null)
                this.NotInList(this, e);
        }

        /// <summary>
        /// Raises the <see cref="Mismatch"/> event.
        /// </summary>
        protected void OnMismatch(MismatchEventArgs e)
        {
            if (this.Mismatch != null)
                this.Mismatch(this, e);
        }

        /// <summary>
        /// Raises the <see cref="ValueMemberChanged"/> event.
        /// </summary>
        protected virtual void OnValueMemberChanged(EventArgs e)
        {
            if (this.ValueMemberChanged != null)
                this.ValueMemberChanged(this, e);
        }

        /// <summary>
        /// Raises the <see cref="Control.KeyDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
            // The base runs first, so a user KeyDown handler that sets Handled suppresses all the
            // keyboard selection below.
            base.OnKeyDown(e);

            // handle keyboard selection
            if (ReadOnly || e.Handled)
                return;

            Keys key = e.KeyCode;
            switch (key)
            {
                // the combo that dropped down behaves differently than when not dropped down
                case Keys.Return:
                    // With the list open, Enter takes the highlighted row. The row text is copied
                    // only when a row is selected, but SelectionChangeCommitted is raised and the
                    // list closes either way.
                    if (this.ComboStyle != ComboStyleEnum.SimpleCombo && this.DroppedDown)
                    {
                        if (SelectedIndex >= 0)
                            Text = this.CurrentItemText;
						OnSelectionChangeCommitted(EventArgs.Empty);
                        this.DroppedDown = false;
                    }
                    else
                    {
                        // With the list closed, or in SimpleCombo, Enter on empty text does
                        // nothing.
                        if (EditorControl.Text == "")
                            return;

                        int rec = -1;

                        // Only an exact match selects a row here; partial text is not completed by
                        // Enter.
                        rec = HitTestExact(EditorControl.Text);

                        if( rec == -1)
                        {
                            // NotInList lets a handler add the missing item and set Retry, which
                            // searches exactly once more. If there is still no match, the
                            // selection is left unchanged.
                            NotInListEventArgs args = new NotInListEventArgs(EditorControl.Text, false);
                            OnNotInList(args);

                            if (args.Retry)
                                rec = HitTestExact(EditorControl.Text);
                        }

                        if (rec >= 0)
                            SelectedIndex = rec;
                    }
                    break;

                // up/down, pageup/pagedown are scrolling the list
                case Keys.Up:
                case Keys.Down:
                    // Alt+Up or Alt+Down toggles the drop-down. Without Alt the arrow moves the
                    // list's selection even while the list is closed, and is marked handled so
                    // nothing else processes it.
                    if (e.Alt)
                    {
                        Capture = true;
                        DroppedDown = !DroppedDown;
                    }
                    else
                    {
                        _dropDownList.ForwardKeyDownToList(e);
                        e.Handled = true;
                    }
                    break;

                case Keys.F4:
                    // Alt+F4 and Ctrl+F4 are left alone so the form can act on them.
                    if (e.Alt || e.Control)
                        break;

                    Capture = true;
                    DroppedDown = !DroppedDown;
					this.Cursor = this.Cursor;
                    break;

                case Keys.PageDown:
                case Keys.PageUp:
                    // Page keys scroll only an open list; with the list closed they are not
                    // consumed.
                    if (DroppedDown)
                    {
                        _dropDownList.ForwardKeyDownToList(e);
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Raises the <see cref="Control.KeyPress"/> event.
        /// </summary>
        /// <param name="e">A <see cref="KeyPressEventArgs"/> that contains the event data.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress (e);

			if (ReadOnly || e.Handled)
				return;

			// Esc and Enter neither open the list nor reach its incremental search. Enter is
			// handled in OnKeyDown.
			if (e.KeyChar == 27) // VK_ESC
			{
				return;
			}

			if (e.KeyChar == 13)
				return;

			// AutoDropDown opens the list on the first key that gets this far.
			if (this.AutoDropDown)
				if (!this.DroppedDown)
				{
					this.DroppedDown = true;
					this.Capture = true;
					this.Cursor = null;
				}

            // In DropdownList the editor is hidden, so typed characters drive the list's
            // incremental search instead.
            if (ComboStyle == ComboStyleEnum.DropdownList)
            {
                _dropDownList.ForwardKeyPress(e);
            }
        }

        /// <summary>
        /// Searches the drop-down list for an item that matches the specified 
        /// string, using the current comparison type.
        /// </summary>
        /// <param name="a">The <see cref="String" /> to search for.</param>
        /// <returns>The zero-based index of the first item found; returns -1 if no match is found.</returns>
        private int HitTest(string a)
        {
            return this._dropDownList.SearchEntry(a, this.MatchCol, this.MatchCompare, false, true);
        }
        private int HitTestExact(string a) {
            return this._dropDownList.SearchEntry(a, this.MatchCol, MatchCompareEnum.Equal, false, true);
        }

		/// <summary>
		/// Gets the text which will be set if the current pressed key is handled.
		/// </summary>
        private string GetPrefilterNewStringOnBack()
		{
            string context = EditorControl.Text;
			string newWord = context;

            int selStart = EditorControl.SelectionStart;
            int selLength = EditorControl.SelectionLength;

            // With a selection, the selection is removed. Otherwise the character before the caret
            // goes, for example "abc" with the caret at 2 gives "ac". With the caret at 0 the text
            // is unchanged.
            if (selLength > 0)
                newWord = context.Remove(selStart, selLength);
            else if (selStart > 0)
                newWord = context.Remove(selStart - 1, 1);

			return newWord;
		}

		private string GetPrefilterNewStringOnDelete(Keys key)
        {
            string context = EditorControl.Text;
            string newWord = context;

            int selStart = EditorControl.SelectionStart;
            int selLength = EditorControl.SelectionLength;

            // Empty text stays empty whatever key is pressed.
            if (context == String.Empty) { return String.Empty; }

            switch (key)
            {
                case Keys.Delete:
                    // Plain Delete removes the selection, or the single character after the caret:
                    // "abcd" with the caret at 1 gives "acd". At the end of the text nothing
                    // changes.
                    if (selStart < context.Length)
                    {
                        int charsToRemove = (selLength > 0) ? selLength : 1;
                        newWord = context.Remove(selStart, charsToRemove);
                    }
                    break;

                case Keys.Control | Keys.Delete:
                    // Ctrl+Delete removes the selection. With nothing selected, selLength is 0, so
                    // Substring(0, 0) empties the whole text.
                    if (selLength > 0)
                        newWord = context.Remove(selStart, selLength);
                    else
                        newWord = context.Substring(0, selLength);
                    break;

                // Shift+Delete is computed exactly like a backspace.
                case Keys.Shift | Keys.Delete:
                    newWord = GetPrefilterNewStringOnBack();
                    break;
            }

            return newWord;
        }

		/// <summary>
		/// Gets the text that would appear in the control if the pressed
		/// key is handled.
		/// </summary>
		/// <param name="stringToInsert">The text to insert into the editor.</param>
		/// <param name="insert"> True to only remove the selected text, false for replacing the
		/// selected text with the inserted one
		/// </param>
        private string GetPrefilterNewStringOnPress(string stringToInsert, bool insert)
        {
            string context = EditorControl.Text;
            string newWord = context;

            int selStart = EditorControl.SelectionStart;
            int selLength = EditorControl.SelectionLength;

            // Worked case for "abcdef" with start 2 and length 2. insert = true (Cut or Clear)
            // gives "abef"; replacing with "X" gives "abXef". With no selection, the string is
            // inserted at the caret.
            if (insert)
            {
                if (selLength > 0)
                    newWord = context.Remove(selStart, selLength);
            }
            else
            {
                //-- removes the selected text (if any)
                if (selLength > 0)
                    newWord = context.Remove(selStart, selLength);

                //-- puts the typed character into the selection
                newWord = newWord.Insert(selStart, stringToInsert);
            }

            return newWord;
        }

        /// <summary>
        /// Calculates the text that would appear in the editor after the
        /// specified character is typed; handles the backspace character.
        /// </summary>
        private string GetPrefilterNewString(char ch)
        {
            bool isBackspace = false;

            // Character code 8 is backspace; everything else counts as a typed string.
            if (ch == 8)
            {
                isBackspace = true;
            }

            if (isBackspace)
            {
                return GetPrefilterNewStringOnBack();
            }

            return GetPrefilterNewStringOnPress(ch.ToString(), false);
        }

        /// <summary>
        /// Preprocesses keyboard, clipboard and mouse messages of the editor.
        /// </summary>
        /// <param name="m">The message to process.</param>
        /// <returns>True if the message was handled.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool PrefilterMsg(ref Message m)
        {
            // The base container gets the first chance. If it handles the message, none of the
            // editor filtering below runs.
            if (base.PrefilterMsg(ref m))
                return true;

            int x, y;
            Point p;
            IDataObject data = null;
            switch (m.Msg)
            {
                case WM_CHAR:
                case WM_SYSCHAR:
                case WM_IME_CHAR:
                    // For character messages WParam holds the character code, including characters
                    // composed through the IME.
                    char ch = (char)(int)m.WParam;
                    return this.ProcessCharMessage(ch);

                case WM_KEYDOWN:
                case WM_SYSKEYDOWN:
                    // For key-down, WParam holds the virtual-key code. The current modifier state
                    // is OR'ed in so Ctrl+Delete and Shift+Delete reach their own cases in the
                    // delete filter.
                    Keys key = (Keys)((int)m.WParam | (int)Control.ModifierKeys);
                    return this.ProcessKeyMessage(key);

                // Only plain text on the clipboard is filtered. Any other format breaks out and
                // returns false, so the editor performs the paste itself.
                case WM_PASTE:
                    data = Clipboard.GetDataObject();
                    if (data != null && data.GetDataPresent(DataFormats.Text))
                    {
                        string text = (string)data.GetData(DataFormats.Text);
                        return this.ProcessTextEdit(text, false);
                    }
                    break;

                // Cut and Clear both count as deleting the selection. The clipboard copy for Cut
                // is not done here.
                case WM_CLEAR:
                case WM_CUT:
                    return this.ProcessTextEdit(string.Empty, true);

                case WM_RBUTTONDOWN:
                case WM_RBUTTONUP:
                case WM_MBUTTONDOWN:
                case WM_MBUTTONUP:
                    // With a ContextMenuStrip assigned, right and middle button messages go to
                    // this control's WndProc instead of the editor. At run time they are then
                    // swallowed; in design mode they are passed on as well.
                    if (ContextMenuStrip != null)
                    {
                        WndProc(ref m);
                        if (this.DesignMode)
                            return false;
                        return true;
                    }
                    break;

                case WM_LBUTTONDOWN:
                    // The Arrow cursor is set by the mouse-move case only while hovering over a
                    // selection with AllowDrag on. A press there arms a drag and is swallowed, so
                    // the editor keeps the selection instead of moving the caret.
                    if (EditorControl.Visible && EditorControl.Cursor == Cursors.Arrow)
                    {
                        isDragPending = true;
                        return true;
                    }
                    break;

                case WM_LBUTTONUP:
                    // Because the press was swallowed, a release without a drag places the caret
                    // at the click point by hand. If the position lookup fails, only the selection
                    // is cleared.
                    if (EditorControl.Cursor == Cursors.Arrow)
                    {
                        x = C1.Util.Win.Win32.GET_X_LPARAM(m.LParam);
                        y = C1.Util.Win.Win32.GET_Y_LPARAM(m.LParam);
                        p = new Point(x, y);
                        try
                        {
                            int pos = this.Pos(p);
                            if (pos >= 0)
                                EditorControl.SelectionStart = pos;
                        }
                        catch
                        {
                        }
                        EditorControl.SelectionLength = 0;
                    }
                    // Any left-button release ends a pending drag, whether or not it started over
                    // the selection.
                    isDragPending = false;
                    break;

                case WM_MOUSEWHEEL:
                    // While wheel handling is allowed, the editor never sees the wheel; this
                    // control's OnMouseWheel does the work instead.
                    if (allowMouseWheel)
                        return true;
                    break;

                case WM_MOUSEMOVE:
                    if (EditorControl.Visible)
                    {
                        x = C1.Util.Win.Win32.GET_X_LPARAM(m.LParam);
                        y = C1.Util.Win.Win32.GET_Y_LPARAM(m.LParam);
                        p = new Point(x, y);
                        // With no button held, the cursor shows what a press would do: Arrow
                        // starts a drag of the selection, IBeam starts a text selection.
                        if (Control.MouseButtons == MouseButtons.None)
                        {
                            if (this.IsPointOverSelection(p))
                                EditorControl.Cursor = Cursors.Arrow;
                            else
                                EditorControl.Cursor = Cursors.IBeam;
                        }
                        else if (isDragPending && EditorControl.SelectionLength > 0)
                        {
                            EditorControl.DoDragDrop(EditorControl.SelectedText, DragDropEffects.Copy | DragDropEffects.Move);
                        }
                    }
                    break;
            }
            return false;
        }

        private bool ProcessCharMessage(char ch)
        {
            if (ReadOnly)
                return false;

            // Control characters below 0x20 other than backspace (Enter, Esc, Ctrl+letter codes)
            // are not pre-filtered and reach the editor untouched.
            if (ch < ' ' && ch != 8)
                return false;

            bool isBackspace = false;
            if (ch == 8)
                isBackspace = true;

            // With AutoCompletion and LimitToList, a backspace is allowed only if the shortened
            // text exactly matches an item. For example, "Banana" with "nana" selected would
            // become "Ba"; if no item is exactly "Ba", the key is swallowed.
            if (isBackspace && AutoCompletion && LimitToList && EditorControl.Text.Length >= 1)
            {
                string newText = this.GetPrefilterNewStringOnBack();
                if (this.HitTestExact(newText) == -1)
                {
                    // SuperBack turns a refused backspace into a one-character extension of the
                    // selection to the left. Start 2 and length 4 becomes start 1 and length 5, so
                    // repeated backspaces walk back over the completed text.
                    if (SuperBack && EditorControl.SelectionStart > 0)
                    {
                        EditorControl.SelectionStart--;
                        EditorControl.SelectionLength++;
                    }
                    return true;
                }
            }

            string text = this.GetPrefilterNewString(ch);
            // An edit that leaves the text unchanged, such as backspace with the caret at 0 and
            // nothing selected, skips the list logic and goes straight to the editor.
            return text != EditorControl.Text && this.UpdateFromText(text, isBackspace);
        }

        private bool ProcessKeyMessage(Keys key)
        {
            if (ReadOnly)
                return false;

            // Only Delete and its Shift and Ctrl variants are pre-filtered. The key already
            // carries the modifier bits added in PrefilterMsg; all other keys reach the editor
            // unfiltered.
            if ((key & Keys.KeyCode) == Keys.Delete)
            {
                string text = this.GetPrefilterNewStringOnDelete(key);
                if (text != EditorControl.Text)
                {
                    bool handled = this.UpdateFromText(text, true);
                    // A swallowed delete never reaches the editor, so KeyDown is raised here to
                    // keep key handlers informed.
                    if (handled)
                        OnKeyDown(new KeyEventArgs(key));
                    return handled;
                }
            }
            return false;
        }

        private bool ProcessTextEdit(string stringToInsert, bool remove)
        {
            if (ReadOnly)
                return false;

            // remove is passed as the insert argument. It is true for Cut and Clear, which only
            // drop the selection, and false for Paste, which replaces the selection with the
            // clipboard text.
            string text = this.GetPrefilterNewStringOnPress(stringToInsert, remove);
            return text != EditorControl.Text && this.UpdateFromText(text, false);
        }

        private bool ProcessText(string text)
        {
            return this.UpdateFromText(text, false);
        }

        /// <summary>
        /// Synchronizes the list with the text that is about to appear in the editor.
        /// Returns true if the pending edit is handled here and must not reach the editor.
        /// </summary>
        private bool UpdateFromText(string text, bool isDelete)
        {
            if (text == null)
            {
                SelectedIndex = -1;
                return false;
            }

            // In Normal mode with no DataSource there is nothing to search, so the edit goes to
            // the editor unfiltered.
            if (DataMode == DataModeEnum.Normal && DataSource == null)
                return false;

            int index = -1;
            bool limitToList = LimitToList;
            bool autoCompletion = AutoCompletion;
            bool exact = false;

            // An exact match is tried first. A partial match, using MatchCompare, is tried only
            // for non-empty text. exact is true after an exact hit; for empty text with no hit it
            // is also true, but index stays -1 and the flag is never read.
            index = this.HitTestExact(text);
            if (index == -1 && text.Length > 0)
                index = this.HitTest(text);
            else
                exact = true;

            if (index == -1)
            {
                // Under LimitToList, text that matches nothing is never let through as typed.
                // Mismatch is raised first and its handler chooses the outcome.
                if (limitToList)
                {
                    MismatchEventArgs args = new MismatchEventArgs(text, false);
                    OnMismatch(args);
                    if (args.Reposition)
                    {
                        // If the handler asks to reposition, the first row is selected, or -1 when
                        // the list is empty. If that row is already selected, no row change will
                        // fire, so the editor is rewritten with its text directly.
                        int first = ListCount > 0 ? 0 : -1;
                        if (SelectedIndex != first)
                            SelectedIndex = first;
                        else
                            EditorControl.Text = this.CurrentItemText;
                    }
                    else if (isDelete && text.Length == 0)
                    {
                        // Deleting down to an empty editor is the one unmatched edit allowed under
                        // LimitToList. The selection is cleared, the editor is emptied
                        // (CurrentItemText is "" for -1), and the delete still reaches the editor.
                        SelectedIndex = -1;
                        EditorControl.Text = this.CurrentItemText;
                        return false;
                    }
                    // Any other unmatched edit under LimitToList is swallowed. The editor keeps
                    // its previous text, or the row text written just above.
                    return true;
                }

                // Without LimitToList, unmatched text is kept as typed. The selection is cleared
                // with the flag off, so the resulting row change does not overwrite the editor.
                _explicitRaiseTextChanged = false;
                SelectedIndex = -1;
                _explicitRaiseTextChanged = true;
            }
            else
            {
                // A partial-only match under LimitToList is refused unless AutoCompletion is on,
                // because nothing would complete the text to a real item.
                if (!exact && limitToList && !autoCompletion)
                {
                    MismatchEventArgs args = new MismatchEventArgs(text, false);
                    OnMismatch(args);
                    return true;
                }

                if (autoCompletion)
                {
                    if (isDelete)
                    {
                        // A delete whose result exactly matches a different row switches to that
                        // row silently and lets the delete apply. For example, items "Ban" and
                        // "Banana": deleting "ana" from "Banana" leaves "Ban" and selects that
                        // row.
                        if (SelectedIndex != index && exact)
                        {
                            _explicitRaiseTextChanged = false;
                            SelectedIndex = index;
                            _explicitRaiseTextChanged = true;
                            return false;
                        }
                        // Under LimitToList every other delete is refused with Mismatch. This
                        // includes one whose result exactly matches the row already selected.
                        // Without LimitToList the delete falls through and applies with the
                        // selection unchanged.
                        if (limitToList)
                        {
                            MismatchEventArgs args = new MismatchEventArgs(text, false);
                            OnMismatch(args);
                            return true;
                        }
                    }
                    else
                    {
                        // Typing with AutoCompletion selects the matched row. Because the flag is
                        // on, the row change writes the row's full text into the editor. If the
                        // row is already selected no change fires, so the text is written here.
                        if (SelectedIndex != index)
                            SelectedIndex = index;
                        else
                            EditorControl.Text = this.CurrentItemText;

                        // The completed tail is selected so the next keystroke replaces it. For
                        // example, typed "ba" and editor "Banana": a case-insensitive IndexOf
                        // gives 0, start is 2, and "nana" is selected. If the typed text is not
                        // found, Max turns -1 into 0 and start is just its length.
                        if (EditorControl.Text.Length > text.Length)
                        {
                            int start = Math.Max(EditorControl.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase), 0) + text.Length;
                            EditorControl.Select(start, EditorControl.Text.Length - start);
                        }
                        else
                        {
                            // If the row text is no longer than the typed text, there is no tail,
                            // so the caret simply goes to the end.
                            EditorControl.Select(EditorControl.Text.Length, 0);
                        }
                        // The editor already holds the final text, so the original keystroke is
                        // swallowed.
                        return true;
                    }
                }
                else
                {
                    // Without AutoCompletion a match only moves the list selection quietly. The
                    // typed text reaches the editor unchanged.
                    _explicitRaiseTextChanged = false;
                    SelectedIndex = index;
                    _explicitRaiseTextChanged = true;
                }
            }
            return false;
        }

        private void UpdateChildrenDrawMode()
        {
            if (_dropDownList != null)
            {
                foreach (Split split in _dropDownList.Splits)
                {
                    foreach (C1DisplayColumn column in split.DisplayColumns)
                    {
                        column.OwnerDraw = _drawMode != DrawMode.Normal;
                    }
                }
            }
        }

        private int Pos(Point p)
        {
            // EM_CHARFROMPOS takes the editor client point in LParam. It returns the character
            // index in the low word and the line index in the high word.
            int iPos = C1.Util.Win.Win32.SendMessage(EditorControl.Handle, EM_CHARFROMPOS, IntPtr.Zero, C1.Util.Win.Win32.IntPtrFromPoint(p));
            return iPos;
        }

        internal bool IsPointOverSelection(Point p)
        {
            int iStart = EditorControl.SelectionStart;
            int iLen = EditorControl.SelectionLength;

            // A point counts as over the selection only when AllowDrag is on and something is
            // selected. Any failure of the position lookup counts as not over it.
            if (_allowDrag && iLen > 0)
            {
                try
                {
                    int pos = Pos(p);
                    int charIndex = C1.Util.Win.Win32.LOWORD(pos);
                    // The end is inclusive: with start 2 and length 3, indices 2 through 5 count,
                    // so the spot just after the last selected character still counts.
                    if (charIndex >= iStart && charIndex <= iStart + iLen)
                        return true;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// figure out if form is in design mode and if it is raise ComponentChanged event
        /// </summary>
        internal void NotifyComponentChanged()
        {
            // The designer is notified only in design mode. Errors from the change service are
            // ignored.
            if (this.DesignMode)
            {
                IComponentChangeService dSvc = (IComponentChangeService)this.Site.GetService(typeof(IComponentChangeService));
                if (dSvc != null)
                {
                    try
                    {
                        dSvc.OnComponentChanging(this, null);
                        dSvc.OnComponentChanged(this, null, null, null);
                    }
                    catch
                    {
                    }
                }
            }
        }

		/// <summary>
		/// Closes the dropdown window.
		/// </summary>
		protected override void PerformCloseUp()
		{
			if (_dropDownList != null)
			{
				// Any multi-row selection in the list is cleared on every close-up.
				_dropDownList.SelectedIndices.Clear();

				// The drop-down stays open while the list's cell tip is shown and pinned (it takes
				// the focus for a moment).
				if (_dropDownList.CellTip != null && _dropDownList.CellTip.Visible && _dropDownList.CellTip.IsPinned)
					return;
			}

			base.PerformCloseUp();
		}
        #endregion protected event raisers

        #region public methods

        /// <summary>
        /// Sets input focus to the control.
        /// </summary>
        public new void Select()
        {
            base.Select();
            // In editable styles focus goes on to the editor; DropdownList keeps it on the
            // container.
            if (ComboStyle != ComboStyleEnum.DropdownList && EditorControl != null)
                EditorControl.Select();
        }

        /// <summary>
        /// Controls the font and color of cells within a list, column, or split according to value.
        /// </summary>
        [C1Description("C1Combo.AddCellStyle", "Controls the font and color of cells within a list, column, or split according to value.")]
        public void AddCellStyle(CellStyleFlag conditional, Style style)
        {
            _dropDownList.AddCellStyle(conditional, style);
        }

        /// <summary>
        /// Adds a new item to the end in the AddItem mode.
        /// </summary>
        [C1Description("C1Combo.AddItem", "Add a new item to the end in the AddItem mode.")]
        public void AddItem(string newItem)
        {
            _dropDownList.AddItem(newItem);
        }

        /// <summary>
        /// Sets the column titles in the AddItem mode.
        /// </summary>
        [C1Description("C1Combo.AddItemTitles", "Sets the column titles in the AddItem mode.")]
        public void AddItemTitles(string titles)
        {
            _dropDownList.AddItemTitles(titles);
        }

        /// <summary>
        /// Please use SuspendBinding().
        /// </summary>
        [Browsable(false)]
        [Obsolete("Please use SuspendBinding(), this method will be removed in next release.")]
        public void AddItemBegin()
        {
            _dropDownList.SuspendBinding();
        }

        /// <summary>
        /// Please use AddItem().
        /// </summary>
        [Browsable(false)]
        [Obsolete("Please use AddItem(), this method will be removed in next release.")]
        public void AddItemF(string newItem)
        {
            AddItem(newItem);
        }

        /// <summary>
        /// Please use ResumeBinding().
        /// </summary>
        [Browsable(false)]
        [Obsolete("Please use ResumeBinding(), this method will be removed in next release.")]
        public void AddItemEnd()
        {
            _dropDownList.ResumeBinding();
        }

        /// <summary>
        /// Temporary suspension of data binding notifications from the datasource.
        /// </summary>
        [C1Description("C1Combo.SuspendBinding", "Temporary suspension of data binding notifications from the datasource.")]
        public void SuspendBinding()
        {
            _dropDownList.SuspendBinding();
        }

        /// <summary>
        /// Resumes data binding notification from the datasource.
        /// </summary>
        [C1Description("C1Combo.ResumeBinding", "Resumes data binding notification from the datasource.")]
        public void ResumeBinding()
        {
            _dropDownList.ResumeBinding();
        }

        /// <summary>
        /// Controls the font and color of cells within a list, column, or split according to their contents.
        /// </summary>
        [C1Description("C1Combo.AddRegexCellStyle", "Controls the font and color of cells within a list, column, or split according to their contents.")]
        public void AddRegexCellStyle(CellStyleFlag conditional, Style style, string regex)
        {
            _dropDownList.AddRegexCellStyle(conditional, style, regex);
        }

        /// <summary>
        /// Removes the regular expression cell conditions for the given condition.
        /// </summary>
        public void ClearRegexCellStyle(CellStyleFlag condition)
        {
            _dropDownList.ClearRegexCellStyle(condition);
        }

        /// <summary>
        /// Removes the regular expression cell condition for the given condition and expression.
        /// </summary>
        public void ClearRegexCellStyle(CellStyleFlag condition, string regex)
        {
            _dropDownList.ClearRegexCellStyle(condition, regex);
        }

        /// <summary>
        /// Captures an image of the drop down list control.
        /// </summary>
        [C1Description("C1Combo.CaptureImage", "Returns an image of the drop down list control.")]
        public void CaptureImage()
        {
            _dropDownList.CaptureImage();
        }

        /// <summary>
        /// Returns the cell position for a set of coordinates.
        /// </summary>
        [C1Description("C1Combo.CellContaining", "Returns the cell position for a set of coordinates.")]
        public bool CellContaining(int x, int y, out int rowAt, out int colAt)
        {
            return _dropDownList.CellContaining(x, y, out rowAt, out colAt);
        }

        /// <summary>
        /// Returns the column index containing the specified coordinate.
        /// </summary>
        [C1Description("C1Combo.ColContaining", "Returns the column index containing the specified coordinate.")]
        public int ColContaining(int x)
        {
            return _dropDownList.ColContaining(x);
        }

        /// <summary>
        /// Removes a cell condition established with a previous call to the AddCellStyle method.
        /// </summary>
        [C1Description("C1Combo.ClearCellStyle", "Removes a cell condition established with a previous call to the AddCellStyle method.")]
        public void ClearCellStyle(CellStyleFlag conditional)
        {
            _dropDownList.ClearCellStyle(conditional);
        }

        /// <summary>
        /// Restores the default list layout.
        /// </summary>
        [C1Description("C1Combo.ClearFields", "Restores the default list layout.")]
        public void ClearFields()
        {
            _dropDownList.ClearFields();
        }

        /// <summary>
        /// Clears all of the items in the AddItem mode.
        /// </summary>
        [C1Description("C1Combo.ClearItems", "Clear all of the items in the AddItem mode.")]
        public void ClearItems()
        {
            _dropDownList.ClearItems();
        }

        /// <summary>
        /// Deselects all selected columns in the current split.
        /// </summary>
        [C1Description("C1Combo.ClearSelCols", "Deselects all selected columns in the current split.")]
        public void ClearSelCols()
        {
            _dropDownList.ClearSelCols();
        }

        /// <summary>
        /// Clears all selected rows.
        /// </summary>
        [C1Description("C1Combo.ClearSelected", "Clears all selected rows.")]
        public void ClearSelected()
        {
            // Clearing the single selection does not clear the multi-row selection, so both are
            // reset.
            _dropDownList.SelectedIndex = -1;
            _dropDownList.SelectedIndices.Clear();
        }

        /// <summary>
        /// Closes the dropdown list of the combo.
        /// </summary>
        [C1Description("C1Combo.CloseCombo", "Closes the dropdown list of the combo.")]
        public void CloseCombo()
        {
            DroppedDown = false;
        }

        /// <summary>
        /// Finds the first row index such that the cell text starts with string s in the column specified by the DisplayMember property.
        /// </summary>
        [C1Description("C1Combo.FindString", "Finds the first row index such that the cell text starts with string s in the column specified by the DisplayMember property.")]
        public int FindString(string s)
        {
            return _dropDownList.FindString(s);
        }

        /// <summary>
        /// Finds the first row index after startIndex such that the cell text starts with string s in the column specified by the DisplayMember property.
        /// </summary>
        [C1Description("C1Combo.FindString2", "Finds the first row index after startIndex such that the cell text starts with string s in the column specified by the DisplayMember property.")]
        public int FindString(string s, int startIndex)
        {
            return _dropDownList.FindString(s, startIndex);
        }

        /// <summary>
        /// Finds the first row index after startIndex such that the cell text starts with string s in the given column.
        /// </summary>
        [C1Description("C1Combo.FindString3", "Finds the first row index after startIndex such that the cell text starts with string s in the given column.")]
        public int FindString(string s, int startIndex, int col)
        {
            return _dropDownList.FindString(s, startIndex, col);
        }

        /// <summary>
        /// Finds the first row index after startIndex such that the cell text starts with string s in the given column.
        /// </summary>
        [C1Description("C1Combo.FindString3", "Finds the first row index after startIndex such that the cell text starts with string s in the given column.")]
        public int FindString(string s, int startIndex, string field)
        {
            return _dropDownList.FindString(s, startIndex, field);
        }

        /// <summary>
        /// Finds the first row index such that the cell text is exactly same with string s in the column specified by the DisplayMember property.
        /// </summary>
        [C1Description("C1Combo.FindStringExact", "Finds the first row index such that the cell text is exactly same with string s in the column specified by the DisplayMember property.")]
        public int FindStringExact(string s)
        {
            return _dropDownList.FindStringExact(s);
        }

        /// <summary>
        /// Finds the first row index after startIndex such that the cell text is exactly same with string s in the given column.
        /// </summary>
        [C1Description("C1Combo.FindStringExact2", "Finds the first row index after startIndex such that the cell text is exactly same with string s in the given column.")]
        public int FindStringExact(string s, int startIndex, int col)
        {
            return _dropDownList.FindStringExact(s, startIndex, col);
        }

        /// <summary>
        /// Finds the first row index after startIndex such that the cell text is exactly same with string s in the given column.
        /// </summary>
        [C1Description("C1Combo.FindStringExact2", "Finds the first row index after startIndex such that the cell text is exactly same with string s in the given column.")]
        public int FindStringExact(string s, int startIndex, string field)
        {
            return _dropDownList.FindStringExact(s, startIndex, field);
        }

        /// <summary>
        /// Finds the first row index after startIndex such that the cell text is exactly same with string s in the column specified by the DisplayMember property.
        /// </summary>
        [C1Description("C1Combo.FindStringExact3", "Finds the first row index after startIndex such that the cell text is exactly same with string s in the column specified by the DisplayMember property.")]
        public int FindStringExact(string s, int startIndex)
        {
            return _dropDownList.FindStringExact(s, startIndex);
        }

        /// <summary>
        /// Gets the cell text.
        /// </summary>
        [C1Description("C1Combo.GetItemText", "Get the cell text for C1Combo.")]
        public string GetItemText(int rowIndex, int colIndex)
        {
            return _dropDownList.GetItemText(rowIndex, colIndex);
        }

        /// <summary>
        /// Gets the cell text for any cell.
        /// </summary>
        [C1Description("C1Combo.GetItemText2", "Gets the cell text for any cell.")]
        public string GetItemText(int rowIndex, string colName)
        {
            return _dropDownList.GetItemText(rowIndex, colName);
        }

        /// <summary>
        /// Holds the current column/field layout.
        /// </summary>
        [C1Description("C1Combo.HoldFields", "Holds the current column/field layout.")]
        public void HoldFields()
        {
            _dropDownList.HoldFields();
        }

        /// <summary>
        /// Will be removed in next release.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Will be removed in next release.")]
        public void HideDefaultContextMenu()
        {
        }

        /// <summary>
        /// Will be removed in next release.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Will be removed in next release.")]
        public void ShowDefaultContextMenu()
        {
        }

        /// <summary>
        /// Inserts a horizontal split at the specified index.
        /// </summary>
        [C1Description("C1Combo.InsertHorizontalSplit", "Inserts a horizontal split at the specified index.")]
        public void InsertHorizontalSplit(int idx)
        {
            _dropDownList.InsertHorizontalSplit(idx);
        }

        /// <summary>
        /// Inserts a new item at the index position in the AddItem mode.
        /// </summary>
        [C1Description("C1Combo.InsertItem", "Inserts a new item at the index position in the AddItem mode.")]
        public void InsertItem(string newItem, int index)
        {
            _dropDownList.InsertItem(newItem, index);
        }

        /// <summary>
        /// Inserts a vertical split at the specified index.
        /// </summary>
        [C1Description("C1Combo.InsertVerticalSplit", "Inserts a vertical split at the specified index.")]
        public void InsertVerticalSplit(int idx)
        {
            _dropDownList.InsertVerticalSplit(idx);
        }

        /// <summary>
        /// Drops down the list of the combo.
        /// </summary>
        [C1Description("C1Combo.OpenCombo", "Drops down the list of the combo.")]
        public void OpenCombo()
        {
            // A disabled combo does not open.
            if (!Enabled)
                return;

            Capture = true;
            DroppedDown = true;
        }

        /// <summary>
        /// Returns the kind of list element beneath the specified coordinate pair.
        /// </summary>
        [C1Description("C1Combo.PointAt", "Returns one of the PointAtEnum constants, which indicates the kind of list element beneath the specified coordinate pair.")]
        public PointAtEnum PointAt(int x, int y)
        {
            return _dropDownList.PointAt(x, y);
        }

        /// <summary>
        /// Re-establishes the connection with the bound data source.
        /// </summary>
        [C1Description("C1Combo.Rebind", "Re-establishes the connection with the bound data source.")]
        public void Rebind()
        {
            _dropDownList.Rebind();
            // The drop-down height is recomputed because rebinding can change the row count.
            DropDownControl.Height = DropDownHeight;
        }

        /// <summary>
        /// Re-establishes the connection with the bound data source.
        /// </summary>
        [C1Description("C1Combo.Rebind", "Re-establishes the connection with the bound data source.")]
        public void Rebind(bool holdFields)
        {
            _dropDownList.Rebind(holdFields);
            DropDownControl.Height = DropDownHeight;
        }

        /// <summary>
        /// Removes a horizontal split at the specified index.
        /// </summary>
        [C1Description("C1Combo.RemoveHorizontalSplit", "Removes a horizontal split at the specified index.")]
        public void RemoveHorizontalSplit(int idx)
        {
            _dropDownList.RemoveHorizontalSplit(idx);
        }

        /// <summary>
        /// Removes the item at the given position in the AddItem mode.
        /// </summary>
        [C1Description("C1Combo.RemoveItem", "Removes the item at the given position in the AddItem mode.")]
        public void RemoveItem(int index)
        {
            // Items can be removed only in AddItem mode; otherwise the call does nothing.
            if (_dropDownList.DataMode != DataModeEnum.AddItem)
                return;

            // If the removed row was the selected one, the editor text is refreshed from the new
            // selection.
            int selected = SelectedIndex;
            _dropDownList.RemoveItem(index);
            if (selected >= 0 && selected == index)
                _UpdateSelection();
        }

        /// <summary>
        /// Removes a vertical split at the specified index.
        /// </summary>
        [C1Description("C1Combo.RemoveVerticalSplit", "Removes a vertical split at the specified index.")]
        public void RemoveVerticalSplit(int idx)
        {
            _dropDownList.RemoveVerticalSplit(idx);
        }

        /// <summary>
        /// Returns the zero-based index of the display row containing the specified coordinate.
        /// </summary>
        [C1Description("C1Combo.RowContaining", "Returns the zero-based index of the display row containing the specified coordinate.")]
        public int RowContaining(int y)
        {
            return _dropDownList.RowContaining(y);
        }

        /// <summary>
        /// Returns the Y coordinate of the top of a visible row.
        /// </summary>
        [C1Description("C1Combo.RowTop", "Returns the Y coordinate of the top of a visible row.")]
        public int RowTop(int y)
        {
            return _dropDownList.RowTop(y);
        }

        /// <summary>
        /// Scrolls the list data area by the specified number of rows and columns.
        /// </summary>
        [C1Description("C1Combo.ScrollCtl", "Scrolls the list data area by the specified number of rows and columns.")]
        public void ScrollCtl(int cols, int rows)
        {
            _dropDownList.ScrollCtl(cols, rows);
        }

        /// <summary>
        /// Selects specified text in a combo box's text box.
        /// </summary>
        [C1Description("C1Combo.Select", "Selects specified text in a combo box's text box.")]
        public void Select(int start, int length)
        {
            // Focus comes first, so the selection is made in a focused editor.
            EditorControl.Focus();
            EditorControl.Select(start, length);
        }

        /// <summary>
        /// Determines whether the combo sets its index to the current position of the datasource when it is firstly filled with data.
        /// </summary>
        [C1Description("C1Combo.AutoSelect", "Determines whether the combo sets its index to the current position of the datasource when it is firstly filled with data.")]
        [DefaultValue(false)]
        public bool AutoSelect
        {
            get
            {
                return _dropDownList.autoSelect;
            }
            set
            {
                _dropDownList.autoSelect = value;
                // Turning AutoSelect on selects the data source's current position immediately,
                // not only on the next fill.
                if (value)
                    _dropDownList.SelectCurrentPosition();
            }
        }

        /// <summary>
        /// Selects all of the text in a combo box's text box.
        /// </summary>
        [C1Description("C1Combo.SelectAll", "Selects all of the text in a combo box's text box.")]
        public void SelectAll()
        {
            EditorControl.Focus();
            EditorControl.SelectAll();
        }

        /// <summary>
        /// Updates the cell data for the AddItem mode.
        /// </summary>
        [C1Description("C1Combo.SetAddItemData", "Updates the cell data for the AddItem mode.")]
        public void SetAddItemData(int row, int col, string data)
        {
            _dropDownList.SetAddItemData(row, col, data);
        }

        /// <summary>
        /// Sorts a specific column for the control.
        /// </summary>
        [C1Description("C1Combo.Sort", "Sorts a specific column for the control.")]
        public void Sort(int col, SortDirEnum dir)
        {
            _dropDownList.Sort(col, dir);
        }

        /// <summary>
        /// Sorts a specific column for the control.
        /// </summary>
        [C1Description("C1Combo.Sort", "Sorts a specific column for the control.")]
        public void Sort(string colName, SortDirEnum dir)
        {
            _dropDownList.Sort(colName, dir);
        }

        /// <summary>
        /// Returns the Index value of the split containing the specified coordinate pair.
        /// </summary>
        [C1Description("C1Combo.SplitContaining", "Returns the Index value of the split containing the specified coordinate pair.")]
        public int SplitContaining(int x, int y)
        {
            return _dropDownList.SplitContaining(x, y);
        }

        #endregion public methods

        #region internal helpers

        internal override int GetDropDownWidth()
        {
            // A negative DropDownWidth means automatic. Either way the width is capped at the
            // largest window width the system allows.
            if (DropDownWidth >= 0)
                return Math.Min(base.GetDropDownWidth(), SystemInformation.MaxWindowTrackSize.Width);

            if (_dropDownList != null)
                return Math.Min(_dropDownList.GetDisplayedItemCount(), SystemInformation.MaxWindowTrackSize.Width);

            return 0;
        }

        private void InitializeDropDownList()
        {
            // The list stays hidden and out of the tab order; it is shown only inside the
            // drop-down.
            _dropDownList.Visible = false;
            _dropDownList.TabStop = false;
            _dropDownList.AllowColSelect = false;
            _dropDownList.Text = "_dropDownList";
            _dropDownList.SpringMode = false;
            _dropDownList.SelectionMode = SelectionModeEnum.One;
            _dropDownList.CausesValidation = false;
            _dropDownList.autoSelect = false;
            _dropDownList.AddItemSeparator = ';';
            _dropDownList.AllowRowSizing = RowSizingEnum.AllRows;
            _dropDownList.BackColor = SystemColors.Window;
            _dropDownList.Caption = "";
            // The caption height is the caption font height plus 4.
            _dropDownList.CaptionHeight = _dropDownList.CaptionStyle.Font.Height + 4;
            _dropDownList.DeadAreaBackColor = Color.Empty;
            _dropDownList.MatchCompare = MatchCompareEnum.PartiallyEqual;
            _dropDownList.MatchEntry = MatchEntryEnum.Standard;
            // The row height is the font height plus 2, so a 15-pixel font gives 17.
            _dropDownList.ItemHeight = _dropDownList.Style.Font.Height + 2;
            _dropDownList.ScrollTips = false;
            _dropDownList.Size = new Size(120, 160);
        }

        private void SetDropDownListEvents()
        {
            _dropDownList.Click += new EventHandler(_dropDownList_Click);
            _dropDownList.DoubleClick += new EventHandler(_dropDownList_DoubleClick);
            _dropDownList.ColFootClick += new ColEventHandler(_dropDownList_ColFootClick);
            _dropDownList.ColHeadClick += new ColEventHandler(_dropDownList_ColHeadClick);
            _dropDownList.ColMove += new ColMoveEventHandler(_dropDownList_ColMove);
            _dropDownList.ColResize += new ColResizeEventHandler(_dropDownList_ColResize);
            _dropDownList.AfterSort += new FilterEventHandler(_dropDownList_AfterSort);
            _dropDownList.DataSourceChanged += new EventHandler(_dropDownList_DataSourceChanged);
            _dropDownList.DisplayMemberChanged += new EventHandler(_dropDownList_DisplayMemberChanged);
            _dropDownList.Error += new ErrorEventHandler(_dropDownList_Error);
            _dropDownList.FetchCellStyle += new FetchCellStyleEventHandler(_combo_FetchCellStyle);
            _dropDownList.FetchCellTips += new FetchCellTipsEventHandler(_dropDownList_FetchCellTips);
            _dropDownList.FetchRowStyle += new FetchRowStyleEventHandler(_combo_FetchRowStyle);
            _dropDownList.FetchScrollTips += new FetchScrollTipsEventHandler(_dropDownList_FetchScrollTips);
            _dropDownList.FormatText += new FormatTextEventHandler(_dropDownList_FormatText);
            _dropDownList.changeHandler += new EventHandler(_dropDownList_ItemChanged);
            _dropDownList.LeftColChange += new SplitEventHandler(_dropDownList_LeftColChange);
            _dropDownList.RowChange += new EventHandler(_dropDownList_RowChange);
            _dropDownList.RowResize += new CancelEventHandler(_dropDownList_RowResize);
            _dropDownList.OnScroll += new CancelEventHandler(_dropDownList_OnScroll);
            _dropDownList.OwnerDrawCell += new OwnerDrawCellEventHandler(_dropDownList_OwnerDrawCell);
            _dropDownList.SelChange += new CancelEventHandler(_dropDownList_SelChange);
            _dropDownList.SelectionChanging += new CancelEventHandler(_dropDownList_SelectionChanging);
            _dropDownList.SelectedValueChanged += new EventHandler(_dropDownList_SelectedValueChanged);
            _dropDownList.TopIndexChange += new SplitEventHandler(_dropDownList_TopIndexChange);
            _dropDownList.UnboundColumnFetch += new UnboundColumnFetchEventHandler(_dropDownList_UnboundColumnFetch);
            _dropDownList.ValueMemberChanged += new EventHandler(_dropDownList_ValueMemberChanged);
            _dropDownList.RefreshTextRequested += new EventHandler(_dropDownList_UpdateSelection);
        }

        private void RemoveDropDownListEvents()
        {
            if (_dropDownList != null)
            {
                // Delegates compare by target and method, so fresh delegate instances remove the
                // ones added in SetDropDownListEvents.
                _dropDownList.Click -= new EventHandler(_dropDownList_Click);
                _dropDownList.DoubleClick -= new EventHandler(_dropDownList_DoubleClick);
                _dropDownList.ColFootClick -= new ColEventHandler(_dropDownList_ColFootClick);
                _dropDownList.ColHeadClick -= new ColEventHandler(_dropDownList_ColHeadClick);
                _dropDownList.ColMove -= new ColMoveEventHandler(_dropDownList_ColMove);
                _dropDownList.ColResize -= new ColResizeEventHandler(_dropDownList_ColResize);
                _dropDownList.AfterSort -= new FilterEventHandler(_dropDownList_AfterSort);
                _dropDownList.DataSourceChanged -= new EventHandler(_dropDownList_DataSourceChanged);
                _dropDownList.DisplayMemberChanged -= new EventHandler(_dropDownList_DisplayMemberChanged);
                _dropDownList.Error -= new ErrorEventHandler(_dropDownList_Error);
                _dropDownList.FetchCellStyle -= new FetchCellStyleEventHandler(_combo_FetchCellStyle);
                _dropDownList.FetchCellTips -= new FetchCellTipsEventHandler(_dropDownList_FetchCellTips);
                _dropDownList.FetchRowStyle -= new FetchRowStyleEventHandler(_combo_FetchRowStyle);
                _dropDownList.FetchScrollTips -= new FetchScrollTipsEventHandler(_dropDownList_FetchScrollTips);
                _dropDownList.FormatText -= new FormatTextEventHandler(_dropDownList_FormatText);
                _dropDownList.changeHandler -= new EventHandler(_dropDownList_ItemChanged);
                _dropDownList.LeftColChange -= new SplitEventHandler(_dropDownList_LeftColChange);
                _dropDownList.RowChange -= new EventHandler(_dropDownList_RowChange);
                _dropDownList.RowResize -= new CancelEventHandler(_dropDownList_RowResize);
                _dropDownList.OnScroll -= new CancelEventHandler(_dropDownList_OnScroll);
                _dropDownList.OwnerDrawCell -= new OwnerDrawCellEventHandler(_dropDownList_OwnerDrawCell);
                _dropDownList.SelChange -= new CancelEventHandler(_dropDownList_SelChange);
                _dropDownList.SelectionChanging -= new CancelEventHandler(_dropDownList_SelectionChanging);
                _dropDownList.SelectedValueChanged -= new EventHandler(_dropDownList_SelectedValueChanged);
                _dropDownList.TopIndexChange -= new SplitEventHandler(_dropDownList_TopIndexChange);
                _dropDownList.UnboundColumnFetch -= new UnboundColumnFetchEventHandler(_dropDownList_UnboundColumnFetch);
                _dropDownList.ValueMemberChanged -= new EventHandler(_dropDownList_ValueMemberChanged);
                _dropDownList.RefreshTextRequested -= new EventHandler(_dropDownList_UpdateSelection);
            }
        }

        private void SetTextChangedHandler()
        {
            EditorControl.TextChanged += new EventHandler(_editBox_TextChanged);
        }

        private void RemoveTextChangedHandler()
        {
            if (EditorControl != null)
                EditorControl.TextChanged -= new EventHandler(_editBox_TextChanged);
        }

        internal override void ApplyContentControl(Control control)
        {
            EditorCtrl editor = control as EditorCtrl;
            if (editor == null)
                return;

            // DropdownList hides the editor; its text is then painted by PaintOverlay.
            editor.Visible = !(ComboStyle == ComboStyleEnum.DropdownList);
            editor.Name = Name;
        }

        internal override void ApplyDropDownControl(Control control)
        {
            DropDownList list = control as DropDownList;
            if (list == null)
                return;

            // SimpleCombo shows its list inside the control with a 3D border; the drop-down styles
            // use a single-line border.
            if (ComboStyle == ComboStyleEnum.SimpleCombo)
            {
                list.BorderStyle = BorderStyle.Fixed3D;
                return;
            }
            list.BorderStyle = BorderStyle.FixedSingle;
        }

        internal override void PaintOverlay(Graphics g, Rectangle bounds, bool focused)
        {
            // Only DropdownList, whose editor is hidden, has its text painted here.
            if (ComboStyle == ComboStyleEnum.DropdownList && EditorControl != null && !EditorControl.Visible)
            {
                // A zero-sized area is skipped, so no brush or format is created for it.
                if (bounds.Width > 0 && bounds.Height > 0)
                {
                    bool handled = false;
                    Color backColor;
                    // Focus paints the ActiveCaption highlight. When disabled, a themed control
                    // (custom colors on) keeps EditorBackColor, while otherwise the system Control
                    // color is used.
                    if (useCustomColors)
                        backColor = Enabled ? (focused ? SystemColors.ActiveCaption : EditorBackColor) : EditorBackColor;
                    else
                        backColor = Enabled ? (focused ? SystemColors.ActiveCaption : EditorBackColor) : SystemColors.Control;

                    // Disabled text is drawn in GrayText unless KeepForeColor keeps the editor's
                    // own color.
                    Color foreColor = Enabled ? (focused ? SystemColors.ActiveCaptionText : EditorForeColor) : (KeepForeColor ? EditorForeColor : SystemColors.GrayText);

                    AlignHorzEnum horzAlign = AlignHorzEnum.General;
                    StringAlignment alignment = StringAlignment.Near;
                    switch (TextAlign)
                    {
                        case HorizontalAlignment.Left:
                            alignment = StringAlignment.Near;
                            horzAlign = AlignHorzEnum.Near;
                            break;
                        case HorizontalAlignment.Center:
                            alignment = StringAlignment.Center;
                            horzAlign = AlignHorzEnum.Center;
                            break;
                        case HorizontalAlignment.Right:
                            alignment = StringAlignment.Far;
                            horzAlign = AlignHorzEnum.Far;
                            break;
                    }

                    // Owner drawing applies only with a non-Normal DrawMode and a current row. The
                    // handler must set Handled, or the default text is drawn over it.
                    if (DrawMode != DrawMode.Normal && Row >= 0)
                    {
                        Style style = new Style();
                        style.BackColor = backColor;
                        style.ForeColor = foreColor;
                        style.Font = EditorControl.Font;
                        style.HorizontalAlignment = horzAlign;
                        switch (VerticalAlign)
                        {
                            case VerticalAlignEnum.Top:
                                style.VerticalAlignment = AlignVertEnum.Top;
                                break;
                            case VerticalAlignEnum.Middle:
                                style.VerticalAlignment = AlignVertEnum.Center;
                                break;
                            case VerticalAlignEnum.Bottom:
                                style.VerticalAlignment = AlignVertEnum.Bottom;
                                break;
                        }

                        OwnerDrawCellEventArgs args = new OwnerDrawCellEventArgs(g, bounds, this.Split, Row, Col, EditorControl.Text, style);
                        args.DrawCellFlags = C1.Win.CybeLor.DrawCellFlags.All;
                        _dropDownList_OwnerDrawCell(this, args);
                        handled = args.Handled;
                    }

                    if (!handled)
                    {
                        // The text is drawn on one line, with right-to-left direction when
                        // RightToLeft is Yes.
                        StringFormat format = new StringFormat(StringFormatFlags.NoWrap | (RightToLeft == RightToLeft.Yes ? StringFormatFlags.DirectionRightToLeft : 0));
                        format.Alignment = alignment;
                        switch (VerticalAlign)
                        {
                            case VerticalAlignEnum.Top:
                                format.LineAlignment = StringAlignment.Near;
                                break;
                            case VerticalAlignEnum.Middle:
                                format.LineAlignment = StringAlignment.Center;
                                break;
                            case VerticalAlignEnum.Bottom:
                                format.LineAlignment = StringAlignment.Far;
                                break;
                        }

                        using (Brush backBrush = new SolidBrush(backColor))
                        {
                            g.FillRectangle(backBrush, bounds);
                        }
                        using (Brush foreBrush = new SolidBrush(foreColor))
                        {
                            g.DrawString(EditorControl.Text, EditorControl.Font, foreBrush, bounds, format);
                        }
                    }
                }
            }
            else if (ComboStyle == ComboStyleEnum.DropdownCombo && EditorControl != null)
            {
                // A DropdownCombo paints nothing here; its editor is only invalidated so it
                // repaints over the frame.
                EditorControl.Invalidate();
            }
        }

        internal override void RefreshColors()
        {
            if (EditorControl == null)
                return;

            Color windowColor = SystemColors.Window;
            Color backColor = Color.Empty;
            // An editor left at the Window color shows Control while read-only or disabled. In an
            // Office style it follows the theme, with the hot color while hovered or focused; any
            // other color is shown as set.
            if (_editorBackColor == windowColor && (EditorControl.ReadOnly || !Enabled))
            {
                backColor = SystemColors.Control;
            }
            else if (UsesOfficeStyle && _editorBackColor == windowColor)
            {
                bool hot = IsMouseHovering() || Focused || EditorControl.Focused;
                backColor = Theme.BackColor(hot ? ThemeState.Focused : ThemeState.Normal);
            }
            else
            {
                backColor = _editorBackColor;
            }

            // The editor's BackColor is assigned only when it differs, avoiding a repaint for no
            // change.
            if (EditorControl.BackColor != backColor)
                EditorControl.BackColor = backColor;

            Invalidate();
        }

        internal override bool ContainsHandle(IntPtr handle)
        {
            // While the list is processing a mouse press, every handle is reported as belonging to
            // this control.
            if (_dropDownList.inMouseDown)
                return true;

            return base.ContainsHandle(handle);
        }

        internal string GetLastSegment(string value)
        {
            // Split always returns at least one element, so the last segment is always returned.
            // For example, "Orders.Name" gives "Name" and "" gives "".
            string[] parts = value.Split(new char[] { '.' });
            if (parts.GetLength(0) > 0)
                return parts[parts.GetLength(0) - 1];

            return value;
        }

        private string GetItemTextAt(int index)
        {
            // A negative index (no selection) yields empty text.
            if (index < 0)
                return "";

            try
            {
                // The DisplayMember column is found by its last segment, so a dotted path still
                // names a column. With no DisplayMember, column 0 is used.
                string member = GetLastSegment(DisplayMember);
                if (member != null && member.Length > 0)
                    return _dropDownList.GetItemText(index, member);

                return _dropDownList.GetItemText(index, 0);
            }
            catch
            {
                // Any failure reading the cell yields empty text rather than an exception.
                return "";
            }
        }

        private string CurrentItemText
        {
            get { return GetItemTextAt(SelectedIndex); }
        }

        #endregion internal helpers

        #region IC1ThemeControl Members

        /// <summary>
        /// Applies the specified theme to the control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ThemeChanged(object theme)
        {
            // A null theme falls back to a fixed visual style instead of theme values.
            if (theme == null)
            {
                this.ApplyVS(VisualStyle.Office2010Blue);
                return;
            }

            ThemeReader reader = new ThemeReader(theme);
            // If the theme names a visual style, that style is applied and no individual theme
            // values are read.
            VisualStyle themeStyle = reader.GetEnum<VisualStyle>(@"GaldaTia\VisualStyle", VisualStyle.Custom);
            if (themeStyle != VisualStyle.Custom)
            {
                this.ApplyVS(themeStyle);
                return;
            }

            // base control's colors
            this.VisualStyle = VisualStyle.Office2010Blue;
            this.VisualStyle = VisualStyle.Custom;

            // theme's default colors
            var dac = reader.GetColor(@"GaldaTia\BaseControlProperties\BackColor", SystemColors.Control);
            // The control's BackColor throws ArgumentException for a color with transparency, so
            // the same color is retried fully opaque.
            try
            {
                this.BackColor = dac;
            }
            catch (ArgumentException)
            {
                this.BackColor = Color.FromArgb(255, dac);
            }
            this.DeadAreaBackColor = this.BackColor;
            this.ForeColor = reader.GetColor(@"GaldaTia\BaseControlProperties\ForeColor", SystemColors.ControlText);

            // font
            if (reader.HasValue(@"GaldaTia\Styles\Normal\Font"))
            {
                // The themed font is remembered so a later theme change can tell whether the user
                // has replaced it since.
                this.Font = this._defaultFont = reader.GetFont(@"GaldaTia\Styles\Normal\Font");
            }
            else
            {
                // If the theme has no font, the previous theme font is dropped, but only if it is
                // still the one in use.
                this.ThemeChangedResetFont();
            }

            // editor specific properties
            this.FlatStyle = FlatModeEnum.Flat;
            this.EditorForeColor = reader.GetColor(@"C1Input\C1TextBox\Default\ForeColor", SystemColors.WindowText);
            // Only a solid background yields an editor color. Other backgrounds leave
            // EditorBackColor unchanged.
            var editorBackground = StyleValueLoader.GetValue(reader, @"C1Input\C1TextBox\Default\Background", null) as SolidBackground;
            if (editorBackground != null)
                this.EditorBackColor = editorBackground.Color;

            this.BorderStyle = BorderStyle.FixedSingle;

            string
                dropDownPath = @"C1Input\C1DropDownControl",
                dbgClrPath = dropDownPath + @"\Buttons",
                dddDefaultPath = @"\Default",
                dddHotPath = @"\Hot",
                dddHotPressedPath = @"\HotPressed",
                dddDisabledPath = @"\Disabled",
                underlinePath = dropDownPath + @"\Underline",

                // colors
                dbgDefBorderColorPath = dbgClrPath + dddDefaultPath + @"\Border\Color",
                dbgDefBorderThicknessPath = dbgClrPath + dddDefaultPath + @"\Border\Thickness",
                dbgDefBackgroundPath = dbgClrPath + dddDefaultPath + @"\Background",
                dbgDefArrowColorPath = dbgClrPath + dddDefaultPath + @"\ArrowColor",

                dbgHotBorderColorPath = dbgClrPath + dddHotPath + @"\Border\Color",
                dbgHotBorderThicknessPath = dbgClrPath + dddHotPath + @"\Border\Thickness",
                dbgHotBackgroundPath = dbgClrPath + dddHotPath + @"\Background",
                dbgHotArrowColorPath = dbgClrPath + dddHotPath + @"\ArrowColor",

                dbgHotPressedBorderColorPath = dbgClrPath + dddHotPressedPath + @"\Border\Color",
                dbgHotPressedBorderThicknessPath = dbgClrPath + dddHotPressedPath + @"\Border\Thickness",
                dbgHotPressedBackgroundPath = dbgClrPath + dddHotPressedPath + @"\Background",
                dbgHotPressedArrowColorPath = dbgClrPath + dddHotPressedPath + @"\ArrowColor",

                dbgDisabledBorderColorPath = dbgClrPath + dddDisabledPath + @"\Border\Color",
                dbgDisabledBorderThicknessPath = dbgClrPath + dddDisabledPath + @"\Border\Thickness",
                dbgDisabledBackgroundPath = dbgClrPath + dddDisabledPath + @"\Background",
                dbgDisabledArrowColorPath = dbgClrPath + dddDisabledPath + @"\ArrowColor",

                dbgBorderColorPath = dropDownPath + dddDefaultPath + @"\Border\Color",

                hotBorderColorPath = dddDefaultPath + dddHotPath + @"\Border\Color",

                underlineDefaultColorPath = underlinePath + "\\DefaultColor",
                underlineHotColorPath = underlinePath + "\\HotColor",
                underlineFocusedColorPath = underlinePath + "\\FocusedColor",
                underlineReadonlyColorPath = underlinePath + "\\ReadonlyColor",
                underlineDisabledColorPath = underlinePath + "\\DisabledColor",

                CS_Background = @"C1CalendarView\C1DateEdit\Calendar\BackColor",
                CS_Selection = @"C1CalendarView\C1DateEdit\Calendar\SelectionBackColor";

            var underlineVisible = reader.GetBool(underlinePath + "\\Visible", false);
            // Underline thickness is 2 when focused and 1 in the other states, and 0 in all of
            // them when the theme hides the underline.
            this.Colors.OuterBorder.Width = underlineVisible ? 1 : 0;
            this.Colors.SecondBorder.Width = underlineVisible ? 1 : 0;
            this.Colors.ThirdBorder.Width = underlineVisible ? 2 : 0;
            this.Colors.FourthBorder.Width = underlineVisible ? 1 : 0;
            this.Colors.FifthBorder.Width = underlineVisible ? 1 : 0;

            this.Corners = reader.GetInt("BaseThemeProperties\\Geometry\\Corners\\Smallest", 0);
            this.DropDownCorners = reader.GetInt("BaseThemeProperties\\Geometry\\Corners\\Smallest", 0);

            // resetting button fills
            var buttons = base.Images;
            buttons.DefaultState.ForeColor = reader.GetColor(dbgDefArrowColorPath, SystemColors.ControlText);
            var c = SystemColors.Control;

            // The default button background falls back to the calendar background when the theme
            // has no button background.
            var defaultBackground = StyleValueLoader.GetValue(reader, dbgDefBackgroundPath, null) as SolidBackground;
            if (defaultBackground != null) buttons.DefaultState.BackColor = defaultBackground.Color;
            else
            {
                var calendarBackground = StyleValueLoader.GetValue(reader, CS_Background, null) as SolidBackground;
                if (calendarBackground != null) buttons.DefaultState.BackColor = calendarBackground.Color;
            }

            // If the button background equals the arrow color, the selection color is used instead
            // so the arrow stays visible against it.
            if (buttons.DefaultState.BackColor == buttons.DefaultState.ForeColor)
                buttons.DefaultState.BackColor = reader.GetColor(CS_Selection, SystemColors.Control);

            // c is the fallback background for the hot, pressed and disabled states below.
            c = buttons.DefaultState.BackColor;

            buttons.DefaultState.BorderColor = reader.GetColor(dbgDefBorderColorPath, buttons.DefaultState.ForeColor);
            // The margins of 1 are provisional; they are overwritten below by the theme's border
            // thickness, which also defaults to 1.
            buttons.DefaultState.Margin = (C1.Framework.Thickness)1;

            var hotBackground = StyleValueLoader.GetValue(reader, dbgHotBackgroundPath, null) as SolidBackground;
            buttons.HotState.BackColor = hotBackground != null ? hotBackground.Color : c;
            buttons.HotState.ForeColor = reader.GetColor(dbgHotArrowColorPath, SystemColors.ControlText);
            buttons.HotState.BorderColor = reader.GetColor(dbgHotBorderColorPath, buttons.HotState.ForeColor);
            buttons.HotState.Margin = (C1.Framework.Thickness)1;

            var hotPressedBackground = StyleValueLoader.GetValue(reader, dbgHotPressedBackgroundPath, null) as SolidBackground;
            buttons.SelectedState.BackColor = hotPressedBackground != null ? hotPressedBackground.Color : c;
            buttons.SelectedState.ForeColor = reader.GetColor(dbgHotPressedArrowColorPath, SystemColors.ControlText);
            buttons.SelectedState.BorderColor = reader.GetColor(dbgHotPressedBorderColorPath, buttons.SelectedState.ForeColor);
            buttons.SelectedState.Margin = (C1.Framework.Thickness)1;

            var disabledBackground = StyleValueLoader.GetValue(reader, dbgDisabledBackgroundPath, null) as SolidBackground;
            buttons.DisabledState.BackColor = disabledBackground != null ? disabledBackground.Color : c;
            buttons.DisabledState.ForeColor = reader.GetColor(dbgDisabledArrowColorPath, SystemColors.ControlText);
            buttons.DisabledState.BorderColor = reader.GetColor(dbgDisabledBorderColorPath, buttons.DisabledState.ForeColor);
            buttons.DisabledState.Margin = (C1.Framework.Thickness)1;

            buttons.DefaultState.Margin = (C1.Framework.Thickness)reader.GetThickness(dbgDefBorderThicknessPath, new Padding(1));
            buttons.HotState.Margin = (C1.Framework.Thickness)reader.GetThickness(dbgHotBorderThicknessPath, new Padding(1));
            buttons.SelectedState.Margin = (C1.Framework.Thickness)reader.GetThickness(dbgHotPressedBorderThicknessPath, new Padding(1));
            buttons.DisabledState.Margin = (C1.Framework.Thickness)reader.GetThickness(dbgDisabledBorderThicknessPath, new Padding(1));

            // other
            buttons.BaseImage = reader.GetImage(@"BrataRel\Elements\Miscellaneous\ArrowDownGlyph", null);
            this.Colors.OuterBorder.Color = reader.GetColor(underlineDefaultColorPath, Color.Transparent);
            this.Colors.SecondBorder.Color = reader.GetColor(underlineHotColorPath, Color.Transparent);
            this.Colors.ThirdBorder.Color = reader.GetColor(underlineFocusedColorPath, Color.Transparent);
            this.Colors.FourthBorder.Color = reader.GetColor(underlineReadonlyColorPath, Color.Transparent);
            this.Colors.FifthBorder.Color = reader.GetColor(underlineDisabledColorPath, Color.Transparent);

            // A user-set editor border color is kept, and only the frame color follows the theme.
            // Otherwise the normal and focus borders both come from the theme.
            if (!this.ShouldSerializeEditorBorderColor())
            {
                this.normalBorderColor = this.customFrameColor = reader.GetColor(dbgBorderColorPath, SystemColors.WindowFrame);
                this.focusBorderColor = reader.GetColor(hotBorderColorPath, SystemColors.WindowFrame);
            }
            else
            {
                this.customFrameColor = reader.GetColor(dbgBorderColorPath, SystemColors.WindowFrame);
            }

            // styles
            CybeLor.ApplyStyleTheme(reader, this.Style, @"GaldaTia\Styles\Normal\");
            CybeLor.ApplyStyleTheme(reader, this.EvenRowStyle, @"GaldaTia\Styles\EvenRow\");
            CybeLor.ApplyStyleTheme(reader, this.FooterStyle, @"GaldaTia\Styles\Footer\");
            CybeLor.ApplyStyleTheme(reader, this.HeadingStyle, @"GaldaTia\Styles\Heading\");

            CybeLor.ApplyStyleTheme(reader, this.HighLightRowStyle, @"GaldaTia\Styles\HighLightRow\");

            CybeLor.ApplyStyleTheme(reader, this.OddRowStyle, @"GaldaTia\Styles\OddRow\");
            CybeLor.ApplyStyleTheme(reader, this.SelectedStyle, @"GaldaTia\Styles\Selected\");

            // From here on, PaintOverlay keeps EditorBackColor for a disabled DropdownList.
            this.useCustomColors = true;
        }

        private void ThemeChangedResetFont()
        {
            // The font is reset only if it is still the one a theme set, so a user-chosen font
            // survives.
            if (object.Equals(this.Font, this._defaultFont))
                this.ResetFont();
            this._defaultFont = null;
        }

        private void ApplyVS(VisualStyle vs)
        {
            this.Style.Reset(); // (destructive)
            this.EvenRowStyle.Reset();
            this.FooterStyle.Reset();
            this.HeadingStyle.Reset();

            this.HighLightRowStyle.Reset();

            this.OddRowStyle.Reset();
            this.SelectedStyle.Reset();

            this.ThemeChangedResetFont();

            // A user-set editor border color survives a visual style change; otherwise it returns
            // to the default.
            if (!this.ShouldSerializeEditorBorderColor())
            {
                this.useCustomColors = false;
                this.ResetEditorBorderColor();
            }

            // base control's colors
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.ForeColor = SystemColors.ControlText;

            // row dividers
            this.RowDivider.Style = LineStyleEnum.Single;
            this.RowDivider.Color = Color.DarkGray;
            this.RowSubDividerColor = Color.DarkGray;

            // editor specific properties
            this.EditorForeColor = SystemColors.WindowText;
            this.EditorBackColor = SystemColors.Window;
            this.FlatStyle = FlatModeEnum.System;
            this.DeadAreaBackColor = this.BackColor;

            // The visual style is applied after the fixed colors above, and custom colors are
            // turned off afterwards.
            this.VisualStyle = vs;

            this.useCustomColors = false;
        }
        #endregion

        #region Undocumented properties
        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        /// <summary>
        /// Occurs when the <see cref="Padding" /> property value changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new event EventHandler PaddingChanged
        {
            add
            {
                base.PaddingChanged += value;
            }
            remove
            {
                base.PaddingChanged -= value;
            }
        }

        /// <summary>
        /// Gets or sets the background image layout as defined in the <see cref="ImageLayout" /> enumeration.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// Occurs when the <see cref="BackgroundImageLayout" /> property value changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new event EventHandler BackgroundImageLayoutChanged
        {
            add
            {
                base.BackgroundImageLayoutChanged += value;
            }
            remove
            {
                base.BackgroundImageLayoutChanged -= value;
            }
        }

        /// <summary>
        /// Occurs when the value of the <see cref="Control.BackgroundImage" /> property changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new event EventHandler BackgroundImageChanged
        {
            add
            {
                base.BackgroundImageChanged += value;
            }
            remove
            {
                base.BackgroundImageChanged -= value;
            }
        }
        #endregion
        #region editor
		#region IC1TypeEditor Members

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void C1EditorInitialize(Object value, System.Collections.IDictionary atts)
        {
            // Attribute values win; otherwise the parent's values are used, or the current ones
            // when there is no parent.
            Font = (Font)GetPropVal(atts, "Font", (Parent != null) ? Parent.Font : Font);
            BackColor = (Color)GetPropVal(atts, "BackColor", (Parent != null) ? Parent.BackColor : BackColor);
            ForeColor = (Color)GetPropVal(atts, "ForeColor", (Parent != null) ? Parent.ForeColor : ForeColor);

            this.Text = (value is String) ? (value as String) : value.ToString();
        }

        static Object GetPropVal(System.Collections.IDictionary dict, String key, Object defVal)
        {
            // A missing key gives the default, but a key present with a null value returns null.
            if (!dict.Contains(key)) { return defVal; }

            return dict[key];
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public UITypeEditorEditStyle C1EditorGetStyle()
        {
            return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
        }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Object C1EditorGetValue()
        {
			return this.Text;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool C1EditorValueIsValid()
        {
            // A value is valid when a row is selected, or when free text is allowed because
            // LimitToList is off.
            return (SelectedIndex > -1) || !LimitToList;
        }

		#endregion
        #endregion
    }
}
