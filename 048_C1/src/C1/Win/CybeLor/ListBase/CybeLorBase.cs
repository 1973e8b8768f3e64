using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Data;
using C1.Win.CybeLor.Localization;
using C1.Win.CybeLor.Util;

namespace C1.Win.CybeLor.ListBase
{
	/// <summary>
	/// The list control.
	/// </summary>
	public abstract class CybeLorBase : Frame
	{
		private static readonly object EventColHeadClick
			= new object();
		private static readonly object EventColFootClick
			= new object();
		private static readonly object EventColResize
			= new object();
		private static readonly object EventRowResize
			= new object();
		private static readonly object EventColMove
			= new object();
		private static readonly object EventColSelected
			= new object();
		private static readonly object EventOnScroll
			= new object();
		private static readonly object EventRowChange
			= new object();
		private static readonly object EventRowColChange
			= new object();
		private static readonly object EventTopIndexChange
			= new object();
		private static readonly object EventLeftColChange
			= new object();
		private static readonly object EventSelChange
			= new object();
		private static readonly object EventSplitChange
			= new object();
		private static readonly object EventSplitRemoved
			= new object();
		private static readonly object EventDataSourceChanged
			= new object();
		private static readonly object EventFetchRowStyle
			= new object();
		private static readonly object EventUnboundColumnFetch
			= new object();
		private static readonly object EventFetchCellStyle
			= new object();
		private static readonly object EventFormatText
			= new object();
		private static readonly object EventError
			= new object();
		private static readonly object EventOwnerDrawCell
			= new object();
		private static readonly object EventLayoutReady
			= new object();
		private static readonly object EventFetchScrollTips
			= new object();
		private static readonly object EventFetchCellTips
			= new object();
		private static readonly object EventAfterSort
			= new object();
		internal static readonly object DisplayMemberChangedKey
			= new object();
		internal static readonly object ValueMemberChangedKey
			= new object();
		internal static readonly object SelectedValueChangedKey
			= new object();
		
		private System.ComponentModel.Container components = null;
		internal C1.Win.CybeLor.Util.GridLines	RowSubDividerCopy;
		internal bool						AutoCreateColumns;
		internal int							StoredIndex;

		internal string							DisplayMemberText;
		internal string							ValueMemberText;
		internal bool						ValueTranslateEnabled;
		internal int							WillChangeIndex;
		internal bool						PendingLayoutRefresh;
		internal DataModeEnum				DataModeValue;
		internal System.Data.DataTable		addItemTable;
		internal char						AddItemSeparatorChar;
		internal DataViewEnum				DataViewValue;
		internal object						CurrentDataSource;
		private bool						selChanging = false;	
		private bool						textFilterChange = false;
		private bool						suppressRowChange = false;
		private bool						selectionLocked = false;
		internal System.EventHandler		CustomChangeHandler;
		internal int						ItemHeightValue;
		// IntegralHeight: the list's height is cut to whole rows.
		private bool						_fitHeightEnabled;
		// Backs DeadAreaBackColor, the fill behind the rows.
		private Color						alternatingRowColor;
		// Set while AddItem rows are added between SuspendBinding and ResumeBinding.
		private bool						_addItemInLoading;
		// DataMode is Normal (not AddItem).
		private bool						_normalMode = true;
		private int							_firstRow = -1;
		private int							_defColWidth;
		// Set once row styles have been set up from the defaults.
		private bool						_setRowStylesDef;
		// Set while the error box of a failed message is shown.
		private bool						processMsgError;
		// HoldFields keeps the column layout over the next rebind.
		private bool						holdFields;
		// A filter's pending row; nothing in the list filters yet, so _filtering stays false.
		private bool						_filtering;
		private int							FilterIndex = -1;
		/// <summary>
		/// Initial heights.
		/// </summary>
		private int							_userColumnCaptionHeight;

		/// <summary>
		/// Initial heights.
		/// </summary>
		private int							_userColumnFooterHeight;

		private bool						fontChanging;

		internal void RaiseRowChange()
		{
			System.EventArgs e = new System.EventArgs();
			OnRowChange(e);
		}

		/// <summary>
		/// The SelChange handlers get their own arguments, and the result is read only from the
		/// arguments passed to SelectionChanging. So only a SelectionChanging handler decides
		/// whether the change goes ahead.
		/// </summary>
		internal bool CanChangeSelection()
		{
			OnSelChange(new System.ComponentModel.CancelEventArgs());
			System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
			OnSelectionChanging(e);
			return !e.Cancel;
		}

		/// <summary>
		/// The candidate row is published before asking, so handlers see it. It is reset to -1 on
		/// refusal and left in place on acceptance for the caller to act on.
		/// </summary>
		internal bool TryChangeSelection(int row)
		{
			WillChangeIndex = row;
			bool ok = CanChangeSelection();
			if (!ok)
			{
				WillChangeIndex = -1;
			}
			return ok;
		}

		/// <summary>
		/// </summary>
		protected CybeLorBase()
		{
			AutoCreateColumns = true;
			this.StoredIndex = -1;
			this.DisplayMemberText = string.Empty;
			this.ValueMemberText = string.Empty;
			this.WillChangeIndex = -1;
			this.AddItemSeparatorChar = ';';
			this.addItemTable = new System.Data.DataTable();
			this.DataModeValue = DataModeEnum.Normal;
			// The change handler is attached only on the next line, so this first change to the
			// divider style does not run OnRowDividerStyleRuleChanged.
			RowDivider.Style = LineStyleEnum.None;
			GridLineOptions.LineStyleChanged += new GridLines.LineChangedHandler(OnRowDividerStyleRuleChanged);
			// The sub-divider starts out built from the divider. OnRowDividerStyleRuleChanged
			// rebuilds it on every divider change but keeps its own color.
			this.RowSubDividerCopy = new GridLines(GridLineOptions);
			// This field backs DeadAreaBackColor. OnPaint fills the area behind the list with it.
			alternatingRowColor = SystemColors.ControlDark;
			if (Splits[0] != null && DisplayMember != string.Empty)
			{
				if (Splits[0].DisplayColumns.Count > 0)
				{
					Splits[0].DisplayColumns[DisplayMember].Style.BackColor = SystemColors.Info;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Detaches from the divider style on every Dispose call. The removal matches because
			// delegates built from the same instance method on the same object compare equal.
			GridLineOptions.LineStyleChanged -= new GridLines.LineChangedHandler(OnRowDividerStyleRuleChanged);
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Signals the object that initialization is complete.
		/// </summary>
		[
		C1Description("CybeLorBase.EndInit", "Signals the object that initialization is complete.")
		]
		public override void EndInit()
		{
			// The base finishes initialization first. The height fit that IntegralHeight put off
			// during initialization then runs, followed by the spring ratios.
			base.EndInit();
			if (_fitHeightEnabled)
			{
				FitHeightToRows();
			}
			if (SpringMode)
			{
				// resize columns
				foreach (View view in Splits)
				{
					view.UpdateSizeRatios();
				}
			}
			RefreshDesignState();
		}

		internal override View GetActiveView()
		{
			return new ListViewBase(this);
		}

		internal override View GetActiveView(View view)
		{
			return new ListViewBase(view);
		}

		/// <summary>
		/// Initializes the styles of the list.
		/// </summary>
		protected override void InitializeStyles()
		{
			base.InitializeStyles();
		}

		internal override void InitializeLayout()
		{
			// With nothing bound during initialization, two empty columns with display indexes 0
			// and 1 are added before the base fills in its defaults.
			if (BindingList == null && IsInitializing())
			{
				C1DataColumn c1dc0 = new C1DataColumn();
				c1dc0.DisplayIndex = 0;
				Columns.Add(c1dc0);
				C1DataColumn c1dc1 = new C1DataColumn();
				c1dc1.DisplayIndex = 1;
				Columns.Add(c1dc1);
			}
			base.InitializeLayout();
		}

		internal override void OnCurrentRowChanged(int row)
		{
			// Compared first so the SelectedIndex setter, and the events it raises, run only when
			// the row actually differs.
			if (SelectedIndex != row)
			{
				SelectedIndex = row;
			}
			base.OnCurrentRowChanged(row);
		}

		/// <summary>
		/// Binds the list to a data source.
		/// </summary>
		protected override void SetDataSource(object datasource, System.Windows.Forms.BindingMemberInfo newDisplayMember, bool force)
		{
			base.SetDataSource (datasource, newDisplayMember, force);
			RefreshDesignState();
		}

		internal void RefreshDesignState()
		{
			_ = DesignMode;
		}

		#endregion
		/// <summary>
		/// True if a user is allowed to create horizontal splits.
		/// </summary>
		[DefaultValue(false),
		C1Category("Display"),
		C1Description("CybeLorBase.AllowHorizontalSplit", "Specifies if a user is allowed to create horizontal splits."),
		C1.Win.CybeLor.Design.Layout()]
		public bool AllowHorizontalSplit
		{
			get { return AllowHorizontalSplitting; }
			set
			{
				AllowHorizontalSplitting = value;
				Layout.AllowHorizontalSplit = value;
				if (DesignMode == true)
				{
					RefreshDesignState();
				}
			}
		}

		/// <summary>
		/// True if a user is allowed to create vertical splits.
		/// </summary>
		[DefaultValue(false),
		C1Category("Display"),
		C1Description("CybeLorBase.AllowVerticalSplit", "Specifies if a user is allowed to create vertical splits."),
		C1.Win.CybeLor.Design.Layout()]
		public bool AllowVerticalSplit
		{
			get { return AllowVerticalSplitting; }
			set
			{
				AllowVerticalSplitting = value;
				Layout.AllowVerticalSplit = value;
				if (DesignMode == true)
				{
					RefreshDesignState();
				}
			}
		}
		
		/// <summary>
		/// True if the user is allowed to resize rows.
		/// </summary>
		[DefaultValue(RowSizingEnum.AllRows),
		C1Category("Behavior"),
		Browsable(false),
		C1Description("CybeLorBase.AllowRowSizing", "Specifies if a user is allowed to resize the rows in the list."),
		C1.Win.CybeLor.Design.Layout()]
		public RowSizingEnum AllowRowSizing
		{
			get { return Layout.FocusedView.RowSizing; }
			set
			{
				// The getter reads only the current view. When that view already has the value,
				// the loop is skipped even if other splits differ.
				if(value != AllowRowSizing)
				{
					foreach(Split split in Splits)
					{
						split.AllowRowSizing = value;
					}
				}
			}
		}
		
		/// <summary>
		/// True if the user is able to drag-and-drop headers to move columns.
		/// </summary>
		[C1Category("Behavior"), 
		DefaultValue(true), 
		C1Description("CybeLorBase.AllowColMove", "Enables/disables interactive column movement.")]
		public bool AllowColMove
		{
			get { return Layout.FocusedView.AllowColumnMove; }
			set
			{
				foreach (Split split in Splits)
				{
					split.AllowColMove = value;
				}
			}
		}

		/// <summary>
		/// Determines if odd-numbered rows are displayed in a different style than even-numbered rows.
		/// </summary>
		[C1Category("Appearance"), 
		C1Description("CybeLorBase.AlternatingRows", "Determines if a list or split displays odd-numbered rows in one style and even-numbered rows in another."),
		DefaultValue(false),
		C1.Win.CybeLor.Design.Layout]
		public bool AlternatingRows
		{
			get { return Layout.FocusedView.AlternatingRows; }
			set 
			{
				foreach (Split split in Splits)
				{
					split.AlternatingRowStyle = value;
				}

				Invalidate();
			}
		}

		/// <summary>
		/// Sets/gets the character used as a delimiter between strings when the AddItem
		/// method is being used to add multi-column BindingList.
		/// </summary>
		[C1Category("Data"), 
		C1Description("CybeLorBase.AddItemSeparator", "Determines the separation string for columns when using the AddItem method in AddItem mode."),
		DefaultValue(';')]
		public char AddItemSeparator
		{
			get {return this.AddItemSeparatorChar;}
			set {this.AddItemSeparatorChar = value;}
		}

		/// <summary>
		/// Returns or sets the bookmark identifying the current row in the grid.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("CybeLorBase.Bookmark", "Returns or sets the bookmark identifying the current row in the list.")]
		public int Bookmark
		{
			// Without a data view, -1 is reported and assignments are ignored.
			get { return ListBinding == null ? -1 : ListBinding.Position; }
			set { if (ListBinding != null) ListBinding.Position = value; }
		}

		/// <summary>
		/// Returns a reference to the Style object that controls the appearance of the caption area.
		/// </summary>
		[C1Category("Styles"),
		C1Description("CybeLorBase.CaptionStyle", "Returns or sets the Style object that controls the appearance of the caption area."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style CaptionStyle
		{
			get { return base.CaptionStyle; }
			set { base.CaptionStyle = value; }
		}

		/// <summary>
		/// CellTips determines when cell tips are shown. Cell tips are small windows near the
		/// cell that display the full value of the cell.
		/// </summary>
		[
		DefaultValue(CellTipEnum.NoCellTips),
		C1Description("CybeLorBase.CellTips", "Determines whether the list displays a pop-up text window when the cursor is idle."),
		C1Category("Display"), 
		C1.Win.CybeLor.Design.Layout()
		]
		public CellTipEnum CellTips
		{
			get { return CellTipMode; }
			set 
			{ 
				CellTipMode = value; 		
				// Resetting Cell Tips timer in case cell tips will be switched 
				// in the design time, from No Cell Tips to some Cell Tips mode
				// in order to make cell tips work immediately.
				if (value != CellTipEnum.NoCellTips)
				{
					// Stop followed by Start restarts the countdown, so tips appear one full delay
					// after the mode is switched on.
					ScrollTimer.Stop();
					ScrollTimer.Start();
				}
				else
				{
					ScrollTimer.Stop();
				}
			}
		}
		
		/// <summary>
		/// CellTipsDelay determines the amount of time before the cell tip window is displayed.
		/// </summary>
		[DefaultValue(500),
		C1Description("CybeLorBase.CellTipsDelay", "Determines the amount of time before the cell tip window is displayed."),
		C1Category("Display"), 
		C1.Win.CybeLor.Design.Layout()]
		public int CellTipsDelay
		{
			get { return ToolTipDelay; }
			set
			{
				if (ToolTipDelay != value)
				{
					// Zero or a negative delay becomes 500 ms. The comparison above uses the raw
					// value, so setting 0 while the delay is 500 stores 500 again.
					if (value <= 0)
					{
						value = 500;
					}
					ToolTipDelay = value;
					ScrollTimer.Interval = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value that determines the width of the cell tip window.
		/// </summary>
		[DefaultValue(0),
		C1Description("CybeLorBase.CellTipsWidth", "Returns or sets the width of the cell tip window."),
		C1Category("Display"), 
		C1.Win.CybeLor.Design.Layout()]
		public int CellTipsWidth
		{
			get { return _cellTipsWidth; }
			set
			{
				// -1 and 0 are accepted. Anything below -1 throws.
				if (value < -1)
				{
					throw new System.ArgumentOutOfRangeException(Strings.ValueShouldBeGreater);
				}
				else
				{
					_cellTipsWidth = value;
				}
			}
		}

		#region Column property

		/// <summary>
		/// Returns or sets the column position of the current cell.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("CybeLorBase.Col", "Returns or sets the column position of the current cell.")]
		public int Col
		{
			get { return Layout.FocusedView.CurrentColumn; }
			set { Layout.FocusedView.SetCurrentColumn(value); }
		}

		/// <summary>
		/// Specifies if footers are displayed.
		/// </summary>
		[DefaultValue(false),
		C1Category("Display"),
		C1Description("CybeLorBase.ColumnFooters", "Specifies whether footers are displayed."),
		C1.Win.CybeLor.Design.Layout()
		]
		public bool ColumnFooters
		{
			get { return _columnFooters; }
			set
			{
				if (_columnFooters != value)
				{
					_columnFooters = value;
					foreach (View view in Splits)
					{
						view.ShowColumnFooters = value;
					}
					Layout.RecalcLayoutDimensions();
				
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Specifies if headers are displayed.
		/// </summary>
		[DefaultValue(true),
		C1Category("Display"),
		C1Description("CybeLorBase.ColumnHeaders", "Specifies whether headers are displayed."),
		C1.Win.CybeLor.Design.Layout()
		]
		public bool ColumnHeaders
		{
			get { return _columnHeaders; }
			set
			{
				if (_columnHeaders != value)
				{
					foreach (View view in Splits)
					{
						view.ShowColumnHeaders = value;
					}
					_columnHeaders = value;
					Layout.RecalcLayoutDimensions();
					
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Returns or sets the height of the column headers.
		/// </summary>
		[C1Category("Display"),
		C1Description("CybeLorBase.ColumnCaptionHeight", "Returns or sets the height of the column headers.")]
		public int ColumnCaptionHeight
		{
			// A stored height of 0 means the user never set one, so the view's current header
			// height is reported instead.
			get
			{
				//get by user height or if not set get it from the list
				return (_userColumnCaptionHeight > 0) ? _userColumnCaptionHeight : Layout.FocusedView.HeaderHeight;
			}

			set
			{
				if (value < 0)
				    throw new System.ArgumentOutOfRangeException("ColumnCaptionHeight");

				//save the height set by the user
				this._userColumnCaptionHeight = value;
				// Storing 0 also turns off serialization, so the height goes back to following the
				// font.
				if (Layout.FocusedView.HeaderHeight != value)
				{
					if (value == 0)
					{
						// Zero means font height plus 4: a 13-pixel header font gives 17.
						Layout.FocusedView.HeaderHeight = Layout.FocusedView.HeaderStyle.Font.Height + 4;
					}
					else
					{
						Layout.FocusedView.HeaderHeight = value;
					}
					Layout.FocusedView.RecalculateLayout();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Determines if header height should be serialized
		/// </summary>
		/// <returns></returns>
		protected virtual bool ShouldSerializeColumnCaptionHeight()
		{
			return _userColumnCaptionHeight > 0;
		}


		/// <summary>
		/// Returns the user's initial height set.
		/// </summary>
		protected virtual void ResetColumnCaptionHeight()
		{
			// Only a height the user never set follows the font here: base style font height + 4,
			// e.g. 13 + 4 = 17.
			if (!ShouldSerializeColumnCaptionHeight())
			{
                if (Layout.FocusedView.BaseStyle != null &&
					                   Layout.FocusedView.BaseStyle.Font != null)
				{
					//setting the height according to the font size.
					Layout.FocusedView.HeaderHeight = Layout.FocusedView.BaseStyle.Font.Height + 4;
				}
			}
		}

		/// <summary>
		/// Returns or sets the height of the column footers.
		/// </summary>
		[C1Category("Display"),
		C1Description("CybeLorBase.ColumnFooterHeight", "Returns or sets the height of the column footers.")]
		public int ColumnFooterHeight
		{
			get
			{
				//get by user height or if not set get it from the list
				return (_userColumnFooterHeight > 0) ? _userColumnFooterHeight : Layout.FocusedView.FooterHeight;
			}
			set
			{
				if (value < 0)
				{
					throw new System.ArgumentOutOfRangeException("ColumnFooterHeight");
				}

				//save the height set by the user
				this._userColumnFooterHeight = value;
				// Same rule as the caption height. 0 is stored as "not set", and the footer then
				// uses footer font height + 4.
				if (Layout.FocusedView.FooterHeight != value)
				{
					if (value == 0)
					{
						Layout.FocusedView.FooterHeight = Layout.FocusedView.FooterStyle2.Font.Height + 4;
					}
					else
					{
						Layout.FocusedView.FooterHeight = value;
					}
					Layout.FocusedView.RecalculateLayout();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Determines if footer height should be serialized
		/// </summary>
		/// <returns></returns>
		protected virtual bool ShouldSerializeColumnFooterHeight()
		{
			return _userColumnFooterHeight > 0;
		}

		/// <summary>
		/// Returns the user's initial height set.
		/// </summary>
		protected virtual void ResetColumnFooterHeight()
		{
			// A footer height the user set is kept. Otherwise the footer height follows the footer
			// style font.
			if (!ShouldSerializeColumnFooterHeight())
			{
				if (Layout.FocusedView.FooterStyle2 != null && 
					Layout.FocusedView.FooterStyle2.Font != null)
				{
					//setting the height according to the font size.
					Layout.FocusedView.FooterHeight = Layout.FocusedView.FooterStyle2.Font.Height + 4;
				}
			}
		}
		#endregion

		/// <summary>
		/// Returns a collection of C1DataColumn objects.
		/// </summary>
		[
		C1Category("Data"),
		C1Description("CybeLorBase.Columns", "Returns a collection of C1DataColumn objects."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public C1DataColumnCollection Columns
		{
			get { return base.Columns; }
		}

		/// <summary>
		/// Returns or sets the visibility of the current cell. Obsolete.
		/// </summary>
		[Browsable(false),
		Obsolete("Will be removed."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("CybeLorBase.CurrentCellVisible", "Returns or sets the visibility of the current cell.")]
		public bool CurrentCellVisible
		{
			get { return ((Split)Layout.FocusedView).CurrentCellVisible; }
			set { if (value) foreach(Split split in this.Splits) { split.CurrentCellVisible = true; } }
		}
		#region Data property

		/// <summary>
		/// Sets/gets whether the list shows the bound data source (Normal) or
		/// the items added with the AddItem methods (AddItem).
		/// </summary>
		[C1Category("Data"),
		C1Description("CybeLorBase.DataMode", "Specifies the normal or additem mode."),
		DefaultValue(DataModeEnum.Normal)]
		public DataModeEnum DataMode
		{
			get {return this.DataModeValue;}
			set
			{
				if (this.DataModeValue != value)
				{
					// Switching to AddItem always throws away the BindingList. A new empty table is
					// created and bound. Switching back to Normal only flips _normalMode and binds
					// nothing.
					this.DataModeValue = value;
					if (this.DataModeValue == DataModeEnum.Normal)
					{
						_normalMode = true;
					}
					else
					{
						_normalMode = false;
						this.addItemTable = new System.Data.DataTable();
						SetDataSource(this.addItemTable, new System.Windows.Forms.BindingMemberInfo(""), false);
					}
				}
			}
		}

		#endregion data

		#region Datar
		/// <summary>
		/// Returns or sets the method by which the list will display data. See type DataViewEnum.
		/// </summary>
		[
		C1Category("Display"),
		C1Description("CybeLorBase.DataView", "Returns or sets the method by which the list will display data."),
		DefaultValue(DataViewEnum.Normal),
		C1.Win.CybeLor.Design.Layout()]
		public DataViewEnum DataView
		{
			get {return this.DataViewValue;}
			set 
			{
				if (this.DataViewValue != value)
				{
					// Every split is replaced by a view of the new kind, so anything held on the
					// old split objects is lost.
					this.DataViewValue = value;
					this.RebuildViews();
					Invalidate();
				}
			}
		}
		#endregion Data

		#region Deadareadisplay

		/// <summary>
		/// Sets/gets the background color of the dead area in the grid.
		/// </summary>
		[
		C1Category("Appearance"),
		C1Description("CybeLorBase.DeadAreaBackColor", "Controls the background color of the dead area in the list.")
		]
		public System.Drawing.Color DeadAreaBackColor
		{
			get { return this.alternatingRowColor; }
			set 
			{
				if (alternatingRowColor != value)
				{
					alternatingRowColor = value;
					Invalidate();
				}
			}
		}
		#endregion deaddisplay
			
		/// <summary>
		/// Specifies column width for auto-created columns.
		/// </summary>
		[DefaultValue(0),
		C1Description("CybeLorBase.DefColWidth", "Specifies column width for auto-created columns."),
		C1Category("Data"), 
		C1.Win.CybeLor.Design.Layout()]
		public int DefColWidth
		{
			get { return _defColWidth; }
			set { _defColWidth = value; }
		}

		/// <summary>
		/// Indicates which grid column will be the destination after cell movement.
		/// </summary>
		[Browsable(false),
		Obsolete("Will be removed."),
		C1Description("CybeLorBase.DestinationCol", "Indicates which list column will be the destination after cell movement.")]
		public int DestinationCol
		{
			get { return this.Formatter.Col;	}
		}

		/// <summary>
		/// Indicates which grid row will be the destination after cell movement.
		/// </summary>
		[Browsable(false),
		Obsolete("Will be removed."),
		C1Description("CybeLorBase.DestinationRow", "Indicates which list row will be the destination after cell movement.")]
		public int DestinationRow
		{
			get { return this.Formatter.Row; }
		}

		/// <summary>
		/// Indicates which grid split will be the destination after cell movement.
		/// </summary>
		[Browsable(false),
		Obsolete("Will be removed."),
		C1Description("CybeLorBase.DestinationSplit", "Indicates which list split will be the destination after cell movement.")]
		public int DestinationSplit
		{
			get { return this.Formatter.Split; }
		}

		#region Emptyrows Display


		/// <summary>
		/// Returns or sets a value that determines how the grid displays rows below the last data row.
		/// </summary>
		[C1Category("Display"), DefaultValue(false),
		C1Description("CybeLorBase.EmptyRows", "Returns or sets a value that determines how the list displays rows below the last data row."),
		C1.Win.CybeLor.Design.Layout()
		]
		public bool EmptyRows
		{
			get { return this._blank_rows_flag; }
			set 
			{ 
				if (_blank_rows_flag != value)
				{
					_blank_rows_flag = value;
					Invalidate();
				}
			}
		}
		#endregion EmptyRows Display

		/// <summary>
		/// Returns or sets the Style object that controls the appearance of an even-numbered row.
		/// </summary>
		[C1Category("Styles"),
		C1Description("CybeLorBase.EvenRowStyle", "Returns or sets the Style object that controls the appearance of an even-numbered row."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style EvenRowStyle
		{
			get 
			{
				_setRowStylesDef = true; 
				return base.EvenRowStyle; 
			}
			set { base.EvenRowStyle = value; }
		}

		/// <summary>
		/// True when right to left text functionality.
		/// </summary>
		[
		C1Category("Appearance"),
		C1Description("CybeLorBase.RightToLeft", "When True, applies right to left text functionality.")
		]
		public override System.Windows.Forms.RightToLeft RightToLeft
		{
			get {return base.RightToLeft;}
			set
			{
				base.RightToLeft = value;
				// Update the grid to show the change.
				Layout.RecalcLayoutDimensions();
				Invalidate();
			}
		}

		#region Right & filledAreaHeight property

		/// <summary>
		/// True if the grid should make the last column fill the right side of the split.
		/// </summary>
		[
		DefaultValue(false),
		C1Category("Display"),
		C1Description("CybeLorBase.ExtendRightColumn", "Returns or sets whether the last column will extend to fill the dead area of the list."),
		C1.Win.CybeLor.Design.Layout()
		]
		public bool ExtendRightColumn
		{
			get { return Layout.FocusedView.StretchLastColumn; }
			set 
			{ 
				foreach (View view in Splits)
				{
					view.StretchLastColumn = value;
				}
				
				Layout.RecalcLayoutDimensions();
				Invalidate();
			}
		}
		#endregion right property

		/// <summary>
		/// Specifies whether or not to fire the FetchRowStyle event for the visible rows (VisibleRowCount).
		/// </summary>
		[C1Category("Behavior"), DefaultValue(false),
		C1Description("CybeLorBase.FetchRowStyles", "Specifies whether the FetchRowStyle event will be fired.")
		]
		public bool FetchRowStyles
		{
			get { return Layout.FocusedView.RowStyleFetching; }
			set 
			{ 
				foreach(View view in Splits)
				{
					view.RowStyleFetching = value;
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Returns or sets a value containing the bookmark for the first visible row in the grid.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		C1Description("CybeLorBase.TopIndex", "Returns or sets a value containing the bookmark for the first visible row in a list or split.")
		]
		public int TopIndex
		{
			get { return ((Split)Layout.FocusedView).FirstRow; }
			set
			{
				foreach(Split split in Splits)
				{
					split.FirstRow = value;
				}
			}
		}

		/// <summary>
		/// Returns or sets the column width for <b>each</b> column in the control. If columns do not have the same width, returns -1.
		/// </summary>
		[C1Category("Appearance"), 
		C1Description("CybeLorBase.ColumnWidth", "Returns or sets the column width for each column in the control."),
		DefaultValue(-1)]
		public int ColumnWidth
		{
			get
			{
				// Reports a width only when every display column in every split has the same
				// width. With no columns, no splits, or differing widths, the result is -1.
				if (this.Columns.Count == 0)
					return -1;
				else if (this.Splits.Count <= 0 || this.Splits[0] == null)
					return -1;
				else if (this.IsColumnWidthEqual())
				{
					return (this.FocusedSplit != null && 
							this.FocusedSplit.DisplayColumns.Count > 0) ?
							this.Splits[0].DisplayColumns[0].Width : -1;
				}
				
				return -1;
			}
			set
			{
				// Accepts -1 up to 1073741823 and applies it to every display column of every
				// split.
				if(value < -1 || value > 1073741823)
					throw new ArgumentOutOfRangeException();
				for(int i=0; i<this.Splits.Count;i++)
				{
					Split split = this.Splits[i];
					for(int j=0; j < split.DisplayColumns.Count ; j++)
					{
						split.DisplayColumns[j].Width = value;
					}
				}

			}
		}

		private bool IsColumnWidthEqual()
		{
			// -1 stands for "no width seen yet". With no display columns at all, the result is
			// true.
			int width = -1;
			foreach(Split split in this.Splits)
			{
				foreach(C1DisplayColumn col in split.DisplayColumns)
				{
					if (width != -1 && width != col.Width) 
						return false;
					width = col.Width;
				}
			}

			return true;
		}
		/// <summary>
		/// Determines the appearance of the list.
		/// Standard flat mode.
		/// Flat buttons, borders, scroll buttons.
		/// Flat mode and popup like scrollbar/header behavior.
		/// </summary>
		[
		C1Category("Appearance"),
		C1Description("CybeLorBase.FlatStyle", "Determines the appearance of the list."),
		DefaultValue(FlatModeEnum.System),
		C1.Win.CybeLor.Design.Layout()]
		public FlatModeEnum FlatStyle
		{
			get {return FlatMode;}
			set 
			{
				if (FlatMode != value)
				{
					// Fix the scroll buttons.
					if (VisualStyleHelper.VisualStylesSupported)
					{
						// Entering System redraws both scroll images at the current thumb size:
						// ScrollBarThumb with the themed thumb and ScrollBarButton with the plain
						// one.
						if (value == FlatModeEnum.System)
						{
							System.Drawing.Bitmap thumb = (System.Drawing.Bitmap)ImageTable[global::ImageKeys.ScrollBarThumb];
							int tw = thumb.Width;
							int th = thumb.Height;
							System.Drawing.Bitmap normalThumb = new System.Drawing.Bitmap(tw, th);
							using (Graphics graphics = System.Drawing.Graphics.FromImage(normalThumb))
							{
								_scrollPainter.DrawScrollThumb(graphics, new System.Drawing.Rectangle(0, 0, tw, th), true);
							}
							ImageTable[global::ImageKeys.ScrollBarThumb] = normalThumb;

							System.Drawing.Bitmap flatThumb = new System.Drawing.Bitmap(tw, th);
							using (Graphics graphics = System.Drawing.Graphics.FromImage(flatThumb))
							{
								_scrollPainter.DrawScrollThumb(graphics, new System.Drawing.Rectangle(0, 0, tw, th), false);
							}
							ImageTable[global::ImageKeys.ScrollBarButton] = flatThumb;
						}
						else if (FlatMode == FlatModeEnum.System)
						{
							// Leaving System redraws the flat scroll images. This test reads the
							// old mode, so it must stay before FlatMode is assigned.
							DrawScrollButtons();
							DrawScrollThumb();
						}
					}

					FlatMode = value;

					// Standard and System headings get raised borders. Flat and Popup headings get
					// flat borders with zero left and top widths.
					switch (value)
					{
						case FlatModeEnum.Standard:
						case FlatModeEnum.System:
							HeadingStyle.Borders.BorderType = BorderTypeEnum.Raised;
							break;
						case FlatModeEnum.Flat:
						case FlatModeEnum.Popup:
							HeadingStyle.Borders.BorderType = BorderTypeEnum.Flat;
							HeadingStyle.Borders.Left = 0;
							HeadingStyle.Borders.Top = 0;
							break;
					}
					Invalidate();
				}
			}
		}

		// Paints the scroll bar pieces behind the flat styles' images.
		private readonly ScrollPainter _scrollPainter = new ScrollPainter();

		/// <summary>Draws the flat scroll button image, a square of the scroll bar's width.</summary>
		private void DrawScrollButtons()
		{
			ImageTable[global::ImageKeys.ScrollBarButton] = _scrollPainter.CreateImage(false);
		}

		/// <summary>Draws the flat scroll thumb image, a square of the scroll bar's width.</summary>
		private void DrawScrollThumb()
		{
			ImageTable[global::ImageKeys.ScrollBarThumb] = _scrollPainter.CreateImage(false);
		}

		/// <summary>
		/// Draws a scroll bar thumb: themed by the visual style where it has one, else as a raised
		/// button; flat as a filled box with a dark border.
		/// </summary>
		private class ScrollPainter
		{
			internal Bitmap CreateImage(bool themed)
			{
				int w = SystemInformation.VerticalScrollBarWidth;
				Bitmap image = new Bitmap(w, w);
				using (Graphics g = Graphics.FromImage(image))
					DrawScrollThumb(g, new Rectangle(0, 0, w, w), themed);
				return image;
			}

			internal void DrawScrollThumb(Graphics g, Rectangle r, bool themed)
			{
				if (themed && System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported)
					System.Windows.Forms.ScrollBarRenderer.DrawVerticalThumb(g, r, System.Windows.Forms.VisualStyles.ScrollBarState.Normal);
				else if (themed)
					ControlPaint.DrawButton(g, r, ButtonState.Normal);
				else
				{
					g.FillRectangle(SystemBrushes.Control, r);
					g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
				}
			}
		}

		/// <summary>
		/// Returns the Style object that controls the appearance of column footers.
		/// </summary>
		[C1Category("Styles"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("CybeLorBase.FooterStyle", "Returns the Style object that controls the appearance of column footers.")]
		public Style FooterStyle
		{
			get { return base.FooterStyle; }
			set { base.FooterStyle = value; }
		}

		/// <summary>
		/// Returns the Style object that controls the appearance of column heading.
		/// </summary>
		[C1Category("Styles"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("CybeLorBase.HeadingStyle", "Returns the Style object that controls the appearance of column heading.")]
		public Style HeadingStyle
		{
			get { return base.HeadingStyle; }
			set { base.HeadingStyle = value; }
		}

		/// <summary>
		/// Returns the style of the highlighted row.
		/// </summary>
		[C1Category("Styles"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("CybeLorBase.HighLightRowStyle", "Returns the Style object that controls the appearance of hight light row.")]
		public Style HighLightRowStyle
		{
			get { return HighlightRowStyle; }
			set { HighlightRowStyle = value; }
		}

		/// <summary>
		/// [Read-only] Returns the HBar object that controls the appearance of the horizontal scrollbar.
		/// You can set HScrollBar.Style properties.
		/// </summary>
		[
		C1Category("ScrollBars"),
		C1Description("CybeLorBase.HScrollBar", "Returns the HBar object that controls the appearance of the horizontal scrollbar."),
		Browsable(true)
		]
		public C1.Win.CybeLor.Util.HBar HScrollBar
		{
			get { return (Layout.FocusedView != null) ? Layout.FocusedView.HorizontalScrollBar : null; }
		}

		/// <summary>
		/// [Read-only] Returns the VBar object that controls the appearance of the vertical scrollbar.
		/// You can set VScrollBar.Style properties.
		/// </summary>
		[
		C1Category("ScrollBars"),
		C1Description("CybeLorBase.VScrollBar", "Returns or sets the VBar object that controls the appearance of the vertical scrollbar.")
		]
		public C1.Win.CybeLor.Util.VBar VScrollBar
		{
			get { return (Layout.FocusedView != null) ? Layout.FocusedView.VerticalScrollBar : null; }
		}
								
		/// <summary>
		/// Controls resizing of the grid. If IntegralHeight is True, the grid will be
		/// resized to avoid showing partial rows when the grid is sized or less data is displayed.
		/// </summary>
		[DefaultValue(false),
		Browsable(false),
		C1Description("CybeLorBase.IntegralHeight", "Controls whether partial rows are displayed.")
		]
		public bool IntegralHeight
		{
			get { return _fitHeightEnabled; }
			set 
			{
				// While initialization is running the fit is put off. EndInit performs it.
				_fitHeightEnabled = value;
				
				// The height will be fit to the rows as soon as the initialization is complete
				if (!IsInitializing())
				{
					this.FitHeightToRows();
				}
			}
		}

		/// <summary>
		/// Returns or sets the position of the leftmost column in the grid relative to visible columns.
		/// <b>Note:</b> When columns are scrolled horizontally the LeftCol value is non-zero.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		C1Description("CybeLorBase.LeftCol", "Returns or sets the zero-based index of the leftmost column in a list or split.")
		]
		public int LeftCol
		{
			get { return Layout.FocusedView.GetFirstVisibleColumn(); }
			set 
			{ 
				foreach(Split split in Splits)
				{
					split.LeftCol = value;
				}
			}
		}

		/// <summary>
		/// DisplayMember is the DataSource field used for incremental search.
		/// </summary>
		[
		C1Category("Data"),
		C1Description("CybeLorBase.DisplayMember", "Returns or sets the DataSource field used for incremental search."),
		DefaultValue(""),
		Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(System.Drawing.Design.UITypeEditor))
		]
		public string DisplayMember
		{
			get {return this.DisplayMemberText;}
			set
			{
				// Null is stored as empty text. The changed event is raised only when the text
				// really differs.
				if(value == null)
				{
					value = string.Empty;
				}

				if(this.DisplayMemberText != value)
				{
					this.DisplayMemberText = value;
					System.EventArgs e = new System.EventArgs();
					OnDisplayMemberChanged(e);
				}
			}
		}

		/// <summary>
		/// Linear scan for the first row whose value in the column equals col_value. Returns its
		/// index, or -1 when no row matches or the list is empty. Cost grows with ListCount.
		/// </summary>
		private int AttemptApproximateMatch(object col_value, C1DataColumn c1dc)
		{
			int attempt = -1;
			int	rows	= this.ListCount;

			for (int i = 0; i < rows; i++)
			{
				object dvalue = GetCellValue(i, c1dc);
				
				System.Type t = c1dc.ColumnType;
				System.Type c = col_value.GetType();	
				bool ok = false;

				// A DBNull search value matches the first DBNull cell and nothing else. It never
				// goes through the typed comparisons below.
				if (System.Convert.IsDBNull(col_value))
				{
					if (!System.Convert.IsDBNull(dvalue))
						continue;
					attempt = i;		// Missing/empty column spec refers
					break;				// to first null in indicated column
				}

				// Evaluate equivalence in specific terms
				try
				{
					// Both sides are converted to the column's declared type with the invariant
					// culture. An int column holding 5 therefore matches a search value of "5" or
					// 5L.
					if (t == typeof(int))
					{
						ok = (System.Convert.ToInt32(dvalue, CultureInfo.InvariantCulture) == 
							System.Convert.ToInt32(col_value, CultureInfo.InvariantCulture));
					}
					else if (t == typeof(short))
					{
						ok = (System.Convert.ToInt16(dvalue, CultureInfo.InvariantCulture) == 
							System.Convert.ToInt16(col_value, CultureInfo.InvariantCulture));
					}
					else if (t == typeof(long))
					{
						ok = (System.Convert.ToInt64(dvalue, CultureInfo.InvariantCulture) == 
							System.Convert.ToInt64(col_value, CultureInfo.InvariantCulture));
					}
					else if (t == typeof(string))
					{
						// String columns compare without regard to case, so "abc" matches a cell
						// holding "ABC".
						ok = (string.Compare(System.Convert.ToString(dvalue, CultureInfo.InvariantCulture), 
							System.Convert.ToString(col_value, CultureInfo.InvariantCulture), 
							true, CultureInfo.InvariantCulture) == 0);
					}
					else if (t == typeof(bool))
					{
						ok = (System.Convert.ToBoolean(dvalue, CultureInfo.InvariantCulture) == 
							System.Convert.ToBoolean(col_value, CultureInfo.InvariantCulture));
					}
					else if (t == typeof(float))
					{
						ok = (System.Convert.ToSingle(dvalue, CultureInfo.InvariantCulture) == 
							System.Convert.ToSingle(col_value, CultureInfo.InvariantCulture));
					}
					else if (t == typeof(double))
					{
						ok = (System.Convert.ToDouble(dvalue, CultureInfo.InvariantCulture) == 
							System.Convert.ToDouble(col_value, CultureInfo.InvariantCulture));
					}
					else if (t == typeof(decimal))
					{
						ok = (System.Convert.ToDecimal(dvalue, CultureInfo.InvariantCulture) == 
							System.Convert.ToDecimal(col_value, CultureInfo.InvariantCulture));
					}
					else if (t == typeof(System.DateTime))
					{
						ok = (System.Convert.ToDateTime(dvalue, CultureInfo.InvariantCulture) == 
							System.Convert.ToDateTime(col_value, CultureInfo.InvariantCulture));
					}
					else if (t == typeof(byte))
					{
						ok = (System.Convert.ToByte(dvalue, CultureInfo.InvariantCulture) == 
							System.Convert.ToByte(col_value, CultureInfo.InvariantCulture));
					}
					else if (t == typeof(char))
					{
						ok = (System.Convert.ToChar(dvalue, CultureInfo.InvariantCulture) == 
							System.Convert.ToChar(col_value, CultureInfo.InvariantCulture));
					}
					else if (t == typeof(System.Guid))
					{
						// Guid.CompareTo(object) throws for a non-Guid argument. The catch below
						// then skips the row, so such a search value matches nothing.
						ok = (((System.Guid)dvalue).CompareTo(col_value) == 0);
					}
					else if (t.IsEnum && t == c)
					{
						// Enums are compared by their text, and only when the search value has
						// exactly the column's enum type.
						ok = (System.Convert.ToString(dvalue, CultureInfo.InvariantCulture) == 
							System.Convert.ToString(col_value, CultureInfo.InvariantCulture));
					}
					else
					{
						ok = (dvalue == col_value);
					}
				}
				catch
				{
					// A value that cannot be converted only skips that row. The scan goes on with
					// the next one.
					continue;
				}

				if (ok)
				{
					attempt = i;
					break;
				}
			}

			return attempt;
		}

		/// <summary>
		/// Returns or sets the selected item by the value of the column named by ValueMember.
		/// </summary>
		/// <remarks>
		/// In order to use SelectedValue, set ValueMember property.
		/// If SelectedValue does not exist, SelectedIndex is set to -1.
		/// </remarks>
		[Browsable(false),
		Bindable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("CybeLorBase.SelectedValue", "Gets or sets the value of the member property specified by the ValueMember property.")]
		public object SelectedValue
		{
			get 
			{
				// With no ValueMember, or no selected row, the getter returns null rather than
				// throwing.
				if (ValueMember == string.Empty)
				{
					return null;
				}

				// If no rows are selected, return null.
				if (SelectedIndex < 0)
				{
					return null;
				}
				
				// Only the part after the last dot names the column. "Orders.CustomerID" looks up
				// the column "CustomerID".
				string		valueMemberLastName = GetLastSegment(ValueMember);
				C1DataColumn c1Column		= this.Columns[valueMemberLastName];

				// Return the value of the field represented by ValueMember
				// for the currently selected row.
				if (c1Column != null)
				{
					return c1Column.CellValue(this.SelectedIndex);
				}
	
				return null;
			}
			
			set
			{
				// Null is rejected. To clear the selection, set SelectedIndex to -1 or assign a
				// value that no row holds.
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				if (ValueMember == string.Empty)
				{
					return;
				}
							
				string			valueMemberLastName = GetLastSegment(ValueMemberText);
				C1DataColumn	c1Column		= this.Columns[valueMemberLastName];
 
				// Goes through the SelectedIndex setter below, so the selection-mode, range and
				// veto rules apply. A vetoed change leaves the old row selected.
				int item = AttemptApproximateMatch(value, c1Column); 

				// Resetting the selected index
				if(item == -1)
				{
					this.SelectedIndex = -1;
					return;
				}

				// Setting the selected index
				if (this.SelectedIndex != item)
				{
					this.SelectedIndex = item;
				}
			}
		}

		/// <summary>
		/// Returns the text for the currently selected item specified by the DisplayMember property.
		/// </summary>
		[Browsable(false),
		Bindable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("CybeLorBase.SelectedText",
			 "Gets or sets the text of the current selected row specified by the DisplayMember property.")]
		public string SelectedText
		{
			get { return GetItemTextAt(SelectedIndex);	}
		}

		/// <summary>
		/// Specifies the field name for binding purposes.
		/// </summary>
		[
		C1Category("Data"),
		DefaultValue(""),
		C1Description("CybeLorBase.ValueMember", "Specifies the field name for binding purposes."),
		Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(System.Drawing.Design.UITypeEditor))
		]
		public string ValueMember
		{
			get {return this.ValueMemberText;}
			set {
				if(value == null)
				{
					value = string.Empty;
				}

				if(this.ValueMemberText != value)
				{
					this.ValueMemberText = value;
					System.EventArgs e = new System.EventArgs();
					OnValueMemberChanged(e);
				}
			}
		}

		/// <summary>
		/// Returns or sets the Style object that controls the appearance of an odd-numbered row.
		/// </summary>
		[C1Category("Styles"),
		C1Description("CybeLorBase.OddRowStyle", "Returns or sets the Style object that controls the appearance of an odd-numbered row."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style OddRowStyle
		{
			get 
			{ 
				_setRowStylesDef = true; 
				return base.OddRowStyle; 
			}
			
			set { base.OddRowStyle = value; }
		}

		/// <summary>
		/// True if rightmost column can be clipped to the edge of a split.
		/// </summary>
		[Obsolete("This property is obsolete."),
		Browsable(false),
		DefaultValue(false),
		C1Description("CybeLorBase.PartialRightColumn", "True if rightmost column can be clipped to the edge of a split.")
		]
		public bool PartialRightColumn
		{
			get { return Layout.FocusedView.ContentChanged; }
			set
			{
				if (value != this.PartialRightColumn)
				{
					foreach(Split split in this.Splits)
					{
						split.ContentChanged = value;
					}
				}
			}
		}

		/// <summary>
		/// Returns or sets the position of current row relative to the first displayed row.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		C1Description("CybeLorBase.Row", "Returns or sets the position of current list row relative to the first displayed row.")
		]
		public int Row
		{
			// Relative to the top displayed row: current row 12 with top row 10 gives 2.
			get { return Layout.FocusedView.CurrentRow - Layout.FocusedView.GetTopRow(); }
			set { Layout.FocusedView.SetCurrentRow(Layout.FocusedView.GetTopRow() + value); }
		}

		/// <summary>
		/// Determines the style of the border drawn between grid rows.
		/// </summary>
		[
		C1Category("Appearance"),
		C1Description("CybeLorBase.RowDivider", "Determines the style of the border drawn between list rows."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		C1.Win.CybeLor.Design.Layout()
		]
		public C1.Win.CybeLor.Util.GridLines RowDivider
		{
			get {return GridLineOptions;}
			set 
			{
				if (value != GridLineOptions)
				{
					if (GridLineOptions != null)
						GridLineOptions.LineStyleChanged -= new GridLines.LineChangedHandler(OnRowDividerStyleRuleChanged);
					// The change handler is attached to the new object created here, so changes
					// made later through the passed value do not call
					// OnRowDividerStyleRuleChanged.
					GridLineOptions = new C1.Win.CybeLor.Util.GridLines(value);
					GridLineOptions.LineStyleChanged += new GridLines.LineChangedHandler(OnRowDividerStyleRuleChanged);
					Invalidate();
				}
			}
		}

		internal C1.Win.CybeLor.Util.GridLines RowSubDividerGrid
		{
			get {return RowSubDividerCopy;}
			set 
			{
				if (this.RowSubDividerCopy != value)
				{
					this.RowSubDividerCopy = new C1.Win.CybeLor.Util.GridLines(value);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Returns or sets the color of a RowSubDivider.
		/// </summary>
		[C1Category("Appearance"),
		C1Description("CybeLorBase.RowSubDividerColor", "Returns or sets the color of a RowSubDivider."),
		Browsable(false)]
		public System.Drawing.Color RowSubDividerColor
		{
			get { return RowSubDividerCopy.Color; }
			set
			{
				if (RowSubDividerCopy.Color != value)
				{
					RowSubDividerCopy.Color = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Returns or sets the height of all grid rows. <b>ItemHeight</b> is
		/// the height all grid rows, without any padding between rows.
		/// </summary>
		[C1Category("Appearance"),
		C1Description("CybeLorBase.ItemHeight", "Returns or sets the height of all list rows."),
		C1.Win.CybeLor.Design.Layout()
		]
		public int ItemHeight
		{
			// A stored height of 0 means "follow the font", and the row height derived from it is
			// reported.
			get { return (ItemHeightValue <= 0) ? RowHeight : ItemHeightValue; }
			set 
			{ 
				if (value < 0)
				{
					throw new System.ArgumentOutOfRangeException("ItemHeight");
				}
				// The raw value is stored before zero is replaced, so ShouldSerializeItemHeight
				// stays false for 0.
				this.ItemHeightValue = value;
				if (value <= 0)
				{
					//a zero height means two pixels higher than the font height
					value = this.NormalStyle.Font.Height + 2;
				}
				// 0 becomes font height + 2: a 13-pixel font gives 15-pixel rows. The layout is
				// recalculated only when the row height really changes.
				if (RowHeight != value)
				{
					RowHeight = value;
					Layout.RecalcLayoutDimensions();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Determines if the item height should be serialized
		/// </summary>
		/// <returns></returns>
		protected virtual bool ShouldSerializeItemHeight()
		{
			return ItemHeightValue > 0;
		}

		/// <summary>
		/// Resets the height to the one given by the font.
		/// </summary>
		protected internal virtual void ResetItemHeight()
		{
			// Clears any height the user set. A font change therefore always goes back to font
			// height + 2.
			this.ItemHeightValue = 0;
			if (NormalStyle != null && NormalStyle.Font != null)
			{
				RowHeight = NormalStyle.Font.Height + 2;
			}
		}

		internal bool IsFontChanging
		{
			get { return fontChanging; }
			set { fontChanging = value; }
		}

		/// <summary>
		/// Updates the heights that depend on the font.
		/// </summary>
		protected override void OnFontChanged(System.EventArgs e)
		{
			// IsFontChanging stays true while the base and the resets run, so code that reacts to
			// the change can tell it is font-driven.
			IsFontChanging = true;
			
			base.OnFontChanged (e);

			// Row height is reset before the header and footer heights, so UpdateLayouts at the
			// end works from all the new sizes.
			ResetItemHeight();
			
			ResetDimensions();
			
			IsFontChanging = false;
		}

		/// <summary>
		/// Updates the relevant properties for the font change.
		/// </summary>
		internal void ResetDimensions()
		{
			//setting height according to font size
			//if it was not set by the user
			if(!this.ShouldSerializeCaptionHeight())
			{
				this.ResetCaptionHeight();
			}

			// The column caption and footer resets keep heights the user set and only follow the
			// font otherwise.
			this.ResetColumnCaptionHeight();
								
			this.ResetColumnFooterHeight();

			RefreshLayoutSize();
		}

		/// <summary>
		/// Returns the current split.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Split FocusedSplit
		{
			get { return (Split)Layout.FocusedView; }
		}
			
		[DefaultValue(true)]
		internal bool AutoCreateColumnsEnabled
		{
			get { return AutoCreateColumns; }
			set { AutoCreateColumns = value; }
		}

		/// <summary>
		/// Determines whether rows are automatically highlighted as the mouse is moved.
		/// </summary>
		[
		C1Category("Behavior"),
		C1Description("CybeLorBase.HotTracking", "Controls whether rows are automatically highlighted as the mouse is moved over the CybeLor control."),
		DefaultValue(false)]
		public bool HotTracking
		{
			get { return _hotTracking; }
			set { _hotTracking = value; }
		}

		/// <summary>
		/// Determines whether or not to use scroll tips.
		/// </summary>
		[
		C1Category("Display"),
		DefaultValue(false),
		C1Description("CybeLorBase.ScrollTips", "Determines whether the list displays a pop-up text window when the scrollbar thumb is dragged."),
		C1.Win.CybeLor.Design.Layout()
		]
		public bool ScrollTips
		{
			get { return _showScrollTip; }
			set { _showScrollTip = value; }
		}

		/// <summary>
		/// Returns the bookmark of the currently selected item.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		Bindable(true),
		C1Description("CybeLorBase.SelectedIndex", "Returns or sets the bookmark of the currently selected item.")]
		public int SelectedIndex
		{
		    get { return Layout.FocusedView.CurrentRow; }
		    
			set
			{
				// selChanging is true only while Row and Bookmark are assigned further down. A
				// call that comes back into this setter from those assignments returns here, so
				// the selection work and its events run once.
				if (this.selChanging == true)
					return;        //if this method was activated by Row setter escape.
				
				this.selChanging = false;
					
				if (base.SelectionMode == SelectionModeEnum.None)
				{
					return;       //if no selection return.
				}
				
				// -1 clears the current row. Values below -1, or at or above ListCount, are
				// dropped without an exception, so a caller cannot tell a rejected value from an
				// applied one except by reading SelectedIndex back.
				if (value < -1 || value >= this.ListCount)
				{
					return;
				}
				
				// A second bound, against the rows the current view holds. An index the view has
				// no row for yet is ignored even when it is below ListCount.
				if (value >= this.Layout.FocusedView.Rows.Count)
				{
					return;
				}
				
				// Assigning the index that is already current moves nothing. It only puts the row
				// back into the selection collection, after asking SelectionChanging, and in
				// CheckBox mode it raises SelectionChanged again. ApplyPendingSelection relies on
				// this path when it assigns SelectedIndex to itself.
				if (value == this.SelectedIndex)
				{
					if (value != -1)
					{
						if (!this.SelectedRows.Contains(value))
						{
							if (CanChangeSelection())
							{
								this.AddSelectedRow(value); //update the row's selection
							}
							else
							{
								WillChangeIndex = -1;
							}
						}
						if (base.SelectionMode == SelectionModeEnum.CheckBox)
						{
							OnSelectionChanged(System.EventArgs.Empty);	
						}
					}
					return;
				}

				// WillChangeIndex is set before the cancel events so handlers can read the
				// candidate row through WillChangeToIndex, WillChangeToText and WillChangeToValue.
				// It goes back to -1 when the change is refused. While LockSelection is in effect,
				// no cancel event is raised and the change cannot be vetoed.
				WillChangeIndex = value;	
				if (!selectionLocked && !CanChangeSelection())
				{
					WillChangeIndex = -1;
					return;
				} 		 

				// If the selectMode is one, remove the pre-existing selection
				if (base.SelectionMode == SelectionModeEnum.One)
				{
					this.SelectedRows.ClearSilently(true);
				}
		
				// If the selectMode is multiExtended and ctrl isn't pressed, remove the 
				// pre-existing selection 
				if (base.SelectionMode == SelectionModeEnum.MultiExtended)
				{
					// The modifier state is read live from the keyboard. A value set from code
					// while the user holds Ctrl therefore also keeps the earlier rows selected.
					if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == 0)
					{
						this.SelectedRows.ClearSilently(true);
					}
				}
				
				// A failure while adding the row is swallowed. The current row and the bookmark
				// still move, and the events below still fire.
				try
				{
					if (value != -1)
					{
						this.AddSelectedRow(value);
					}
				}
				catch
				{
				}

				// Avoid potential recursion
				this.selChanging = true;
				// Update the row/column positions (and therefore, the marquee)
				this.Row = value;
				// Moves the data view's position to the same index so the bound position follows
				// the list. It does nothing when there is no data view.
				this.Bookmark = value;
				// Prevent recursion
				this.selChanging = false;

				// Event order is fixed: SelectionChanged, then RowChange unless
				// BeginSuppressRowChange is in effect, then SelectedValueChanged only when
				// ValueMember is not blank.
				OnSelectionChanged(System.EventArgs.Empty);
				
				if (!this.suppressRowChange)
				{
					this.RaiseRowChange();
				}

				if (ValueMember.Trim() != string.Empty)
				{
					System.EventArgs e = new System.EventArgs();
					OnSelectedValueChanged(e);
				}
				
				// Records whether a real row was chosen. ApplyPendingSelection uses this to raise
				// the sync events once when filtering later leaves no row selected.
				textFilterChange = (value != -1);
			}
		}

		/// <summary>
		/// The bookmark of the row specified in the SelChange event. This is the row the list
		/// wants to move to as a result of the user's current movement into the grid.
		/// </summary>
		[Browsable(false),
		C1Description("CybeLorBase.WillChangeToIndex", "Returns the bookmark identifying the will-be selected item in a control.")]
		public int WillChangeToIndex
		{
			get 
			{
			// During initialization, -1 is reported whatever is pending.
			if (this.IsInitializing())
			{
				return -1;
			}
			return this.WillChangeIndex ; 
			}
		}

		/// <summary>
		/// The text for the specified row as specified in SelChange event. This is the row the list
		/// wants to move to as a result of the user's current movement into the grid. 
		/// </summary>
		[Browsable(false),
		C1Description("CybeLorBase.GetDisplayText", "Returns the string identifying the text for the item to be selected.")]
		public string WillChangeToText
		{
			get { return GetItemTextAt(this.WillChangeIndex ); }
		}

		/// <summary>
		/// The text for the specified row in the DisplayMember column.
		/// </summary>
		internal string GetItemTextAt(int row)
		{
			// Empty text during initialization or for a negative row. With no DisplayMember, the
			// first column supplies the text.
			if (this.IsInitializing())
			{
				return string.Empty;
			}
				
			if (row < 0)
			{
				return string.Empty;
			}
			if (this.DisplayMember.Length == 0)
			{
				return this.GetItemText(row, 0);
			}

			return this.GetItemText(row, this.DisplayMember);
		}

		/// <summary>
		/// The value as specified in the ValueMember for the specified row. 
		/// This is the row the list wants to move to as a result of the user's
		/// current movement into the grid.
		/// </summary>
		[Browsable(false),
		C1Description("CybeLorBase.WillChangeToValue", "Returns the object identifying the value to be selected.")]
		public object WillChangeToValue
		{
			get 
			{
			if (this.IsInitializing())
			{
				return null;
			}
			if (this.ValueMemberText.Length == 0)
			{
				return null;
			}
				string col = GetLastSegment(this.ValueMemberText);
				C1DataColumn c1Column = this.Columns[col];
				if (this.WillChangeToIndex == -1)
				{
					return null;
				}
				C1.Win.CybeLor.C1DataColumn c1dc = this.Columns[col];
				return c1dc.CellValue(this.WillChangeIndex);
			}
		}
		/// <summary>
		/// Returns the SelectedRowCollection object.
		/// </summary>
		[Browsable(false),
		C1Description("CybeLorBase.SelectedIndices", "Returns the SelectedRowCollection object.")
		]
		public SelectedRowCollection SelectedIndices
		{
			get { return SelectedRows; }
		}
		/// <summary>
		/// Returns the SelectedColumnCollection object.
		/// </summary>
		[Browsable(false),
		C1Description("CybeLorBase.SelectedCols", "Returns the SelectedColumnCollection object.")
		]
		public SelectedColumnCollection SelectedCols
		{
			get { return SelectedColumns; }
		}

		/// <summary>
		/// Returns a reference to the Style object that controls the appearance of selected cells.
		/// </summary>
		[
		C1Category("Styles"),
		C1Description("CybeLorBase.SelectedStyle", "Returns the Style object that controls the appearance of selected cells."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style SelectedStyle
		{
			get { return base.SelectedStyle; }
			set { base.SelectedStyle = value; }
		}

		/// <summary>
		/// [Read-only] Returns the current split number.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("CybeLorBase.Split", "Returns current split number."),
		C1Category("Display")]
		public int Split
		{
			get { return Splits.IndexOf(Layout.FocusedView); }
		}

		/// <summary>
		/// Collection of Split objects.
		/// </summary>
		[
		C1Category("Display"),
		C1Description("CybeLorBase.Splits", "Returns a Collection of Split objects."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public SplitCollection Splits
		{
			get {return base.Splits;}
		}

		/// <summary>
		/// Returns or sets the index of the current split.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		C1Description("CybeLorBase.SplitIndex", "Sets/returns index of the current split in the grid"),
		C1Category("Display")]
		public int SplitIndex
		{
			get { return Splits.IndexOf(Layout.FocusedView); }
			set { Layout.ChangeFocusedView(Splits[value]); }
		}


		/// <summary>
		/// Determines whether the numbers of the displayed columns are increased or decreased 
		/// when the size of the control is changed.
		/// </summary>
		[C1Category("Behavior"),
		DefaultValue(false),
		C1Description("CybeLorBase.SpringMode", "Specifies whether the columns will resize when the list is resized.")]
		public bool SpringMode
		{
			get { return Layout.FocusedView.IsSized; }
			set 
			{ 
				foreach (View view in Splits)
				{
					view.IsSized = value;
				}
				// Applied immediately only at run time. At design time, EndInit updates the
				// ratios.
				if (DesignMode == false && value == true)
				{
					Layout.ForwardRecalculate(); 
				}
			}
		}

		/// <summary>
		/// Returns a reference to the Style object for the grid. 
		/// </summary>
		[C1Category("Styles"),
		C1Description("CybeLorBase.Style", "Returns or sets the normal Style object for the list."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style Style
		{
			get { return NormalStyle; }
			set 
			{
				NormalStyle = value;
			}
		}
		
		/// <summary>
		/// Style collection for the list.
		/// </summary>
		[C1Category("Styles"),
		C1Description("CybeLorBase.Styles", "Returns a collection of named Style objects."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public C1.Win.CybeLor.GridStyleCollection Styles
		{
			get {return GridStyles;}
		}

		/// <summary>
		/// Specifies whether ValueItems should be translated at the list level,
		/// as opposed to the Column level.  
		/// Note: This property was obsoleted.
		/// </summary>
		[
		DefaultValue(false),
		Browsable(false),
		Obsolete("Will be removed.")
		]
		public bool ValueTranslate
		{
			get { return ValueTranslateEnabled; }
			set { ValueTranslateEnabled = value; }
		}

		/// <summary>
		/// Returns the number of visible columns in the grid.
		/// </summary>
		[Browsable(false),
		C1Description("CybeLorBase.VisibleCols", "Returns the number of visible columns in the current split.")
		]
		public int VisibleCols
		{
			get { return Layout.FocusedView.VisibleColumnCount; }
		}

		/// <summary>
		/// Returns the number of visible rows in the grid.
		/// </summary>
		[Browsable(false),
		C1Description("CybeLorBase.VisibleRows", "Returns the number of visible rows in the list.")
		]
		public int VisibleRows
		{
			get
			{
				int last = Layout.FocusedView.GetBottomRow();
				int first = Layout.FocusedView.GetTopRow();

				// 15 rows from top row 10 to bottom row 24. Either end at -1 gives 0.
				if(last == -1 || first == -1)
					return 0;
				else
					return last - first + 1;
			}
		}

		/// <summary>
		/// Controls the font and color of cells within a grid, column, or split
		/// according to their value.
		/// </summary>
		[C1Description("CybeLorBase.AddCellStyle", "Controls the font and color of cells within a list, column, or split according to value.")]
		public void AddCellStyle(CellStyleFlag condition, Style style)
		{
			NormalStyle.SetCondition(condition, style);
			Invalidate();
		}

		/// <summary>
		/// Controls the font and color of cells within a grid, column, or split according to
		/// their contents.
		/// </summary>
		[C1Description("CybeLorBase.AddRegexCellStyle", "Controls the font and color of cells within a list, column, or split according to their contents.")]
		public void AddRegexCellStyle(CellStyleFlag condition, Style style, string regex)
		{
			NormalStyle.SetTextCondition(condition, regex, style);
			Invalidate();
		}

		/// <summary>
		/// ClearRegexCellStyle removes all regular expression cell styles that have been added to a
		/// certain condition. For example, all the odd row styles can be removed using this.
		/// </summary>
		public void ClearRegexCellStyle(CellStyleFlag condition)
		{
			NormalStyle.RemoveTextCondition(condition, "");
			Invalidate();
		}

		/// <summary>
		/// ClearRegexCellStyle removes a regular expression cell style that has been added to a
		/// certain condition.
		/// </summary>
		public void ClearRegexCellStyle(CellStyleFlag condition, string regex)
		{
			NormalStyle.RemoveTextCondition(condition, regex);
			Invalidate();
		}

		/// <summary>
		/// Sets the titles of column headings to the strings contained in title for multi-field
		/// list apps. Used with the AddItem method.
		/// </summary>
		[C1Description("CybeLorBase.AddItemTitles", "Sets the column titles in the AddItem mode.")]
		public void AddItemTitles(string titles)
		{
			// Titles are always split on ';', not on AddItemSeparator.
			if (this.DataModeValue != DataModeEnum.AddItem) return;
			string[] ArrayString = titles.Split(new char[]{';'});
			int tableLength = ArrayString.Length;
			int itemColumns = this.AddItemCols;	
			// More titles than columns widens the table first. Fewer titles rename only the
			// leading columns: "Name;Age" on three columns renames the first two.
			if (tableLength > itemColumns)
			{
				this.AddItemCols = tableLength;
			}
			for (int j = 0; j < tableLength; j++)
			{
				this.addItemTable.Columns[j].ColumnName = ArrayString[j];
			}
			RefreshLayoutSize();
		}

		/// <summary>
		/// Add a new item at the end of the data collection. If an item is composed of multiple
		/// strings, the strings must be separated by the character contained in the
		/// AddItemSeparator property. This method is used with the AddItem data mode.
		/// </summary>
		[C1Description("CybeLorBase.AddItem", "Add a new item to the end in the AddItem mode.")]
		public void AddItem(string newItem)
		{
			if (this.DataModeValue != DataModeEnum.AddItem) return;
			int row = this.addItemTable.Rows.Count;
			this.InsertItem (newItem, row);
		}
		
		/// <summary>
		/// Inserts a new item into the data collection at the index position.
		/// This method is used with the AddItem data mode.
		/// </summary>
		[C1Description("CybeLorBase.InsertItem", "Inserts a new item at the index position in the AddItem mode.")]
		public void InsertItem(string item, int index)
		{
			if (this.DataModeValue != DataModeEnum.AddItem) return;
			if (index < 0)
			{
				throw new System.ArgumentOutOfRangeException();
			}
			// "a;b;c" with ';' as separator fills three cells. The table widens when an item has
			// more parts than columns.
			string[] ArrayString = item.Split(new char[]{this.AddItemSeparatorChar});
			int itemLength = ArrayString.Length;
			if (itemLength > AddItemCols)
			{
				this.AddItemCols = itemLength;
			}
			// Cells past the item's last part keep the new row's defaults.
			DataRow dtrow = this.addItemTable.NewRow();
			for (int j = 0; j < itemLength; j++)
			{
				dtrow[j] = ArrayString[j];
			}
			// An index past the last row appends. Only a negative index throws, above.
			this.addItemTable.Rows.InsertAt(dtrow, index);
			// While binding is suspended, AcceptChanges is left to ResumeBinding.
			if(_addItemInLoading == false)
			{
				this.addItemTable.AcceptChanges();
			}
			OnListCountChanged();
		}

		/// <summary>
		/// Removes the item at the given bookmark from the data collection. This method is used
		/// with the AddItem data mode.
		/// </summary>
		[C1Description("CybeLorBase.RemoveItem", "Removes the item at the given position in the AddItem mode.")]
		public void RemoveItem(int index)
		{
			if (this.DataModeValue != DataModeEnum.AddItem) return;
			
			System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
			// A BeforeDelete handler that sets Cancel stops the removal before anything changes.
			this.OnBeforeDelete(e);
			if (e.Cancel)
			{
				return;
			}
			
			try
			{
				// The selection follows the removal. With row 5 selected, removing row 2 selects
				// row 4. Removing the selected last row selects the new last row.
				int tempCurrentItem = SelectedIndex;
				this.BindingList.RemoveAt(index);
				this.addItemTable.AcceptChanges();
				OnAfterDelete(System.EventArgs.Empty);
				if (index < tempCurrentItem)
				{
					tempCurrentItem--;
				}
				if (tempCurrentItem >= this.ListCount)
				{
					tempCurrentItem = this.ListCount - 1;
				}
				if (tempCurrentItem >= 0)
				{
					SelectedIndex = tempCurrentItem;
				}
			}
			catch
			{
			}
			// Raised even when the removal or the reselection failed, since failures above are
			// swallowed.
			OnListCountChanged();
		}

		/// <summary>
		/// Clear all of the BindingList. This method is used with the AddItem data mode.
		/// </summary>
		[C1Description("CybeLorBase.ClearItems", "Clear all of the items in the AddItem mode.")]
		public void ClearItems()
		{
			if (this.DataModeValue != DataModeEnum.AddItem) return;

			// The sort is removed before the rows are cleared.
			if (this.BindingList != null)
			{
				this.BindingList.RemoveSort();
			}
			if (this.addItemTable.Rows.Count > 0)
			{
				// In AddItem mode the first displayed row is reset so the next items start from
				// the top.
				if (!_normalMode)
				{
					this._firstRow = -1;
				}
				this.addItemTable.Rows.Clear();
				this.addItemTable.AcceptChanges();
				OnListCountChanged();
			}
		}

		/// <summary>
		/// Override this function if you want to handle the list item count changed.
		/// </summary>
		protected virtual void OnListCountChanged()
		{
		}

		/// <summary>
		/// Temporary suspends binding notifications from the datasource.
		/// </summary>
		[C1Description("CybeLorBase.SuspendBinding", "Temporary suspension of data binding notifications from the datasource.")]
		public override void SuspendBinding()
		{
			if (ListBinding != null)
			{
				// _addItemInLoading makes InsertItem skip AcceptChanges until ResumeBinding, so
				// one call covers a whole batch.
				this._addItemInLoading = true;
				ListBinding.SuspendBinding();
			}
		}

		/// <summary>
		/// Resumes data binding notification from the datasource.
		/// </summary>
		[C1Description("CybeLorBase.ResumeBinding", "Resumes data binding notification from the datasource.")]
		public override void ResumeBinding()
		{
			try
			{
				if (this.ListBinding != null)
				{
					// Changes are accepted once and the caches are re-read, then both scroll bars
					// go back to the start.
					this.ListBinding.ResumeBinding();
					this.addItemTable.AcceptChanges();
					this.Layout.RefreshSplits();
					this.VScrollBar.Value = 0;
					this.HScrollBar.Value = 0;
				}
				return;
			}
			catch
			{
				return;
			}
			finally
			{
				// The loading flag is always cleared, even when resuming throws. The exception
				// itself is swallowed.
				_addItemInLoading = false;
			}
		}

		/// <summary>
		/// Returns the total row number for the grid.
		/// </summary>
		[Browsable(false),
		C1Description("CybeLorBase.ListCount", "Returns the total row number for the control.")]
		public int ListCount
		{
			get { return GetRowCount(); }
		}
		/// <summary>
		/// Returns or sets the number of columns for the AddItem data mode.
		/// </summary>
		[Browsable(false),
		C1Category("Data"),
		C1Description("CybeLorBase.AddItemCols", "Returns or sets the column number for the AddItem mode."),
		DefaultValue(0)]
		public int AddItemCols
		{
			get {return this.addItemTable.Columns.Count;}
			set 
			{
				if (value < 0)
				{
					throw new System.ArgumentOutOfRangeException();
				}
				int tableColumns =  this.addItemTable.Columns.Count;
				if (value == tableColumns)
				{
					return;
				}
				else if(value > tableColumns)
				{
					// Growing from 2 to 4 columns with no list columns adds "Column 2" and "Column
					// 3".
					for(int j = tableColumns; j < value; j++)
					{
						System.Data.DataColumn dtc = new System.Data.DataColumn();
						// When a list column exists at this index, its caption names the new table
						// column and its NumberFormat sets the type. An empty DataField takes the
						// caption.
						if (Columns != null && j < Columns.Count)
						{
							C1DataColumn c1dc = Columns[j];
							if(String.IsNullOrEmpty(c1dc.DataField))
								c1dc.DataField = c1dc.Caption;
							dtc.ColumnName = c1dc.Caption;
							DisplayFormatter.ApplyColumnType(dtc, this.Columns[j].NumberFormat);
						}
						else
						{
							dtc.ColumnName = "Column " + j.ToString(CultureInfo.InvariantCulture);
							DisplayFormatter.ApplyColumnType(dtc, "");
						}
						this.addItemTable.Columns.Add(dtc);
					}
				}
				else
				{
					// Removing at the same index repeatedly drops the trailing columns: going from
					// 5 to 3 removes index 3 twice.
					int n = value;
					for(int m = 0; m < tableColumns - value; m++)
					{
						this.addItemTable.Columns.RemoveAt(n);
					}
				}
				RefreshLayoutSize();
			}
		}

		/// <summary>
		/// Returns the cell location for a set of coordinates.
		/// </summary>
		[C1Description("CybeLorBase.CellContaining", "Returns the cell position for a set of coordinates.")]
		public bool CellContaining(int x, int y, out int rowAt, out int colAt)
		{
			rowAt = colAt = -1;
			int spltAt = SplitContaining(x, y);
			if (spltAt != -1)
			{
				Split c1spliAt = Splits[spltAt];
				System.Drawing.Point point = new Point(x, y);
				return c1spliAt.HitTestCell(point, out rowAt, out colAt);
			}
			
			return false;
		}

		/// <summary>
		/// Updates the cell data for the AddItem mode. The row and col position
		/// must identify an existing cell.
		/// </summary>
		[C1Description("CybeLorBase.SetAddItemData", "Updates the cell data for the AddItem mode.")]
		public void SetAddItemData (int row, int col, string data)
		{
			if (this.DataModeValue != DataModeEnum.AddItem)
			return;
			if (this.addItemTable == null) return;
			int tableRows = this.addItemTable.Rows.Count;
			int tableColumn = this.addItemTable.Columns.Count;
			
			// Row and column must both name an existing cell. Anything else throws.
			if (row < 0 || col < 0 || row > tableRows - 1 || col > tableColumn - 1)
			{
				throw new ArgumentOutOfRangeException();
			}
			this.addItemTable.Rows[row][col] = data;
		}

		/// <summary>
		/// This method is not used.
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Image CaptureImage()
		{
			return null;
		}

		/// <summary>
		/// Removes a cell condition established with a previous call to the
		/// AddCellStyle method.
		/// </summary>
		[C1Description("CybeLorBase.ClearCellStyle", "Removes a cell condition established with a previous call to the AddCellStyle method.")]
		public void ClearCellStyle(CellStyleFlag condition)
		{
			NormalStyle.RemoveCondition(condition);
			Invalidate();
		}

		/// <summary>
		/// Deselects all currently selected columns in the current split.
		/// </summary>
		[C1Description("CybeLorBase.ClearSelCols", "Deselects all selected columns in the current split.")]
		public void ClearSelCols()
		{
			SelectedColumns.Clear();
		}

		/// <summary>
		/// Deselects all rows currently selected.
		/// </summary>
		[C1Description("CybeLorBase.ClearSelected", "Clears all selected rows.")]
		public void ClearSelected()
		{
			this.SelectedRows.Clear();
		}

		/// <summary>
		/// Returns the index of the column displayed at the specified horizontal screen coordinate.
		/// </summary>
		[C1Description("CybeLorBase.ColContaining", "Returns the column index containing the specified coordinate.")]
		public int ColContaining(int x)
		{
			int which = -1;
			System.Drawing.Point point = new Point(x, 0);

			foreach (View view in Splits)
			{
				if (view.HitTestColumn(point, out which))
				{
					break;
				}
			}
			return which;
		}

		internal override string GetCellString(int row, C1DataColumn c1dc)
		{
			// NumberFormat decides the text. "FormatText Event" hands the text to FormatText
			// handlers and uses their Value. Any other non-empty format is applied to the raw data
			// value, not to the base text.
			string s = base.GetCellString(row, c1dc).ToString(CultureInfo.InvariantCulture);
			string fmt = c1dc.NumberFormat;
			if (fmt != null && fmt.Length > 0)
			{
				if (fmt == "FormatText Event")
				{
					// Send a FormatText event:
					FormatTextEventArgs e = new FormatTextEventArgs(this.Columns.IndexOf(c1dc), row, s);
					this.OnFormatText (e);
					s = e.Value;
				}
				else
				{
					// Apply number format:
					return DisplayFormatter.FormatValue(base.GetCellValue(row, c1dc), fmt);
				}
			}
			return s;
		}

		/// <summary>
		/// Retrieves the text displayed in a particular cell.
		/// </summary>
		[C1Description("CybeLorBase.GetDisplayText", "Gets the display text for the specified row and column.")]
		public string GetDisplayText(int rowIndex, int colIndex)
		{
			// colIndex counts display columns of the first split, which may be ordered differently
			// from Columns.
			C1DataColumn c1dc = this.Splits[0].DisplayColumns[colIndex].DataColumn;
			return GetCellString(rowIndex, c1dc);
		}

		internal string GetTranslatedItemText(int row, int col)
		{
			string s = GetItemText(row, col);	
			ValueItems vi = Columns[col].ValueItems;
			if (vi != null)
			{
				if (vi.Translate)
				{
					// The translated item must be a string or null. Any other type makes this cast
					// throw.
					s = (string)vi.GetItemObject(s);
				}
			}
			return s;
		}

		internal string GetTranslatedItemTextByName (int row, string col)
		{
			string s = GetItemText(row, col);
			ValueItems vi = Columns[col].ValueItems;
			if (vi != null)
			{
				if (vi.Translate)
				{
					s = (string)vi.GetItemObject(s);
				}
			}
			return s;
		}

		/// <summary>
		/// Retrieves the text of a given cell. This is the text the cell would display in normal
		/// circumstances.
		/// </summary>
		[C1Description("CybeLorBase.GetItemText", "Gets the cell text for any cell.")]
		public string GetItemText(int rowIndex, int colIndex)
		{
			return Columns[colIndex].CellText(rowIndex);
		}

		/// <summary>
		/// Retrieves the text of a given cell. This is the text the cell would display in normal
		/// circumstances.
		/// </summary>
		[C1Description("CybeLorBase.GetItemText", "Gets the cell text for any cell.")]
		public string GetItemText(int rowIndex, string colName)
		{
			// An empty name reads the first column.
			if(colName.Length == 0)
			{
				return Columns[0].CellText(rowIndex);
			}
			return Columns[colName].CellText(rowIndex);
		}

		/// <summary>
		/// Sorts a specific column.
		/// </summary>
		[C1Description("CybeLorBase.Sort", "Sorts a specific column for the control.")]
		public void Sort(int col, SortDirEnum dir)
		{
			// Focus handling and column deselection happen before the column is looked up, even
			// when no sort follows.
			Layout.ResetLayout();
			ClearSelCols();	
			
			C1DataColumn c = Columns[col];	// Get reference to column	
			
			// When the list is not mappable or the column has no property descriptor, nothing
			// changes, not even the sort indicator.
			if (IsSortSupported() && c.propertyDescriptor != null)
			{
				// Set the sort state flag for this column
				c.sortIndicator = dir;	
	
				// NONE removes any sort and returns without raising AfterSort.
				if (dir == SortDirEnum.None)
				{
					if (BindingList.IsSorted == true)
					{	
						BindingList.RemoveSort();			// Remove the sort index
					}
					return;
				}
	
				BindingList.ApplySort(c.propertyDescriptor, (dir == SortDirEnum.Ascending) ? ListSortDirection.Ascending : ListSortDirection.Descending);		
				OnAfterSort(new FilterEventArgs(""));
			}
		}

		/// <summary>
		/// Sorts a specific column.
		/// </summary>
		[C1Description("CybeLorBase.Sort", "Sorts a specific column for the control.")]
		public void Sort(string colName, SortDirEnum dir)
		{
			Layout.ResetLayout();
			ClearSelCols();	
			
			C1DataColumn c = Columns[colName];	// Get reference to column	
			
			if (IsSortSupported() && c.propertyDescriptor != null)
			{
				// Set the sort state flag for this column
				c.sortIndicator = dir;	
	
				// Here NONE only records the indicator. The current order stays in place and
				// AfterSort is not raised.
				if (dir == SortDirEnum.None)
				{
					return;
				}

				BindingList.ApplySort(c.propertyDescriptor, (dir == SortDirEnum.Ascending) ? ListSortDirection.Ascending : ListSortDirection.Descending);		
				OnAfterSort(new FilterEventArgs(""));
			}
		}
		
		#region events
		#region events occure after sort
		/// <summary>
		/// Fires after a column is sorted by clicking the column header.
		/// </summary>
		[C1Description("CybeLorBase.AfterSort", "Fires after a column is sorted by clicking the column header.")
		]
		public event FilterEventHandler AfterSort
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventAfterSort, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventAfterSort, value);
			}
		}
		/// <summary>
		/// Raises the AfterSort event.
		/// </summary>
		/// <param name="e">Provides data for the <b>AfterSort</b> event. </param>
		protected override void OnAfterSort(FilterEventArgs e)
		{
			FilterEventHandler ee = Events[CybeLorBase.EventAfterSort] as FilterEventHandler;
			if(ee != null)
				ee(this, e);
		}
		#endregion
		#region Hold Filelds

		/// <summary>
		/// Holds the current column/field layout.
		/// </summary>
		[C1Description("CybeLorBase.HoldFields", "Holds the current column/field layout.")]
		public void HoldFields()
		{
			holdFields = true;
		}

		#endregion

		/// <summary>
		/// Returns the kind of list element beneath the specified coordinate pair.
		/// </summary>
		[C1Description("CybeLorBase.PointAt", "Returns one of the PointAtEnum constants, which indicates the kind of list element beneath the specified coordinate pair.")]
		public PointAtEnum PointAt(int x, int y)
		{
			if (!ClientRectangle.Contains(x, y))
			{
				return PointAtEnum.NotInGrid;
			}
			// The caption is the band above the data area, so when the data area starts at the top
			// there is no caption to hit.
			System.Drawing.Rectangle dataArea = ClientArea;
			System.Drawing.Rectangle captionArea = new System.Drawing.Rectangle(0, 0, dataArea.Width, dataArea.Y);
			if (dataArea.Y > 0 && captionArea.Contains(x, y))
			{
				return PointAtEnum.AtCaption;
			}
			// Splits are tested before the size boxes, so a point inside a split never reports
			// AtSplitSizeBox.
			int splitAt = SplitContaining(x, y);
			if (splitAt >= 0)
			{
				return Splits[splitAt].GetPointArea(x, y);
			}
			// While a split is being dragged, any point outside the splits reports the size box.
			if (Drag == DragMode.HorizontalSplit || Drag == DragMode.VerticalSplit
				|| IsOnHorizontalSplitter(x, y) || IsOnVerticalSplitter(x, y))
			{
				return PointAtEnum.AtSplitSizeBox;
			}
			if (dataArea.Contains(x, y))
			{
				return PointAtEnum.AtDataArea;
			}
			return PointAtEnum.NotInGrid;
		}

		/// <summary>
		/// Returns the Y coordinate of the top of a visible row.
		/// </summary>
		[C1Description("CybeLorBase.RowTop", "Returns the Y coordinate of the top of a visible row.")]
		public int RowTop(int row)
		{
			return Layout.FocusedView.GetRowTop(row);
		}

		/// <summary>
		/// Re-establishes the connection with the bound data source.
		/// </summary>
		[C1Description("CybeLorBase.Rebind", "Re-establishes the connection with the bound data source.")]
		public void Rebind()
		{
			RefreshColumns(holdFields);
		}

		/// <summary>
		/// Re-establishes the connection with the bound data source.
		/// </summary>
		[C1Description("CybeLorBase.Rebind", "Re-establishes the connection with the bound data source.")]
		public void Rebind(bool holdFields)
		{
			RefreshColumns(holdFields);
		}

		/// <summary>
		/// Returns the index of the display row containing the specified vertical coordinate.
		/// </summary>
		[C1Description("CybeLorBase.RowContaining", "Returns the zero-based index of the display row containing the specified coordinate.")]
		public int RowContaining(int y)
		{
			int which = -1;
			System.Drawing.Point point = new Point(0, y);

			foreach (View view in Splits)
			{
				if (view.HitTestRow(point, out which))
				{
					break;
				}
			}
			return which;
		}

		internal void ProcessHeaderClick(System.Drawing.Point point)
		{
			int col = -1;
			foreach (View view in Splits)
			{
				if (view.HitTestColumnHeader(point, out col))
				{
					RaiseHeadClick(new ColEventArgs(col));
					// ColHeadClick is raised first. When the view shows a cursor other than the
					// header or default one, the click stops there and no sort happens.
					if (view.CurrentCursor != view.GetHeaderCursor() && view.CurrentCursor != Cursors.Default)
					{
						break;
					}
					view.ColumnHeaderClicked = true;
					view.SortColumnOnClick(col);
					view.HandleColumnHeaderClick(col);
					return;
				}
				// Footers are tested only in views whose header was not hit. Every view with a
				// footer under the point raises its own ColFootClick.
				int footerCol = view.GetFooterColumnAt(point);
				if (footerCol != -1)
				{
					RaiseFootClick(new ColEventArgs(footerCol));
				}
			}
		}

		/// <summary>
		/// Returns the row index for a given point.
		/// </summary>
		[C1Description("CybeLorBase.IndexFromPoint", "Returns the row index for a given point.")]
		public int IndexFromPoint(System.Drawing.Point p)
		{
			return RowContaining(p.Y);
		}

		/// <summary>
		/// Returns the index of the split containing the specified coordinate pair, or -1.
		/// </summary>
		[C1Description("CybeLorBase.SplitContaining", "Returns the Index value of the split containing the specified coordinate pair.")]
		public int SplitContaining(int x, int y)
		{
			for (int i = 0; i < Splits.Count; i++)
			{
				if (Splits[i].ClientRect.Contains(x, y))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Scrolls the data area by the specified number of rows and columns.
		/// </summary>
		[C1Description("CybeLorBase.ScrollCtl", "Scrolls the list data area by the specified number of rows and columns.")]
		public void ScrollCtl(int cols, int rows)
		{
			ScrollColumns(cols, rows);
		}

		/// <summary>
		/// Exports the specified rows to a delimited text file.
		/// </summary>
		[C1Description("CybeLorBase.ExportToDelimitedFile", "Exports the specified rows from the list to the specified file as delimited ASCII text.")]
		public void ExportToDelimitedFile(string outPath, RowSelectorEnum selector)
		{
			DelimitedFileExporter exporter = new DelimitedFileExporter(outPath);
			if (!exporter.IsPathValid())
			{
				throw new System.Exception(Strings.FilePathCanNotBeFound);
			}
			exporter.Export(this, selector);
		}

		/// <summary>
		/// Exports the specified rows to a delimited text file using the given delimiter.
		/// </summary>
		[C1Description("CybeLorBase.ExportToDelimitedFile", "Exports the specified rows from the list to the specified file as delimited ASCII text.")]
		public void ExportToDelimitedFile(string outPath, RowSelectorEnum selector, string delim)
		{
			DelimitedFileExporter exporter = new DelimitedFileExporter(outPath);
			if (!exporter.IsPathValid())
			{
				throw new System.Exception(Strings.FilePathCanNotBeFound);
			}
			exporter.Export(this, selector, delim);
		}

		/// <summary>
		/// Exports the specified rows to a delimited text file using the given delimiter and prefix.
		/// </summary>
		[C1Description("CybeLorBase.ExportToDelimitedFile", "Exports the specified rows from the list to the specified file as delimited ASCII text.")]
		public void ExportToDelimitedFile(string outPath, RowSelectorEnum selector, string delim, string prefix)
		{
			DelimitedFileExporter exporter = new DelimitedFileExporter(outPath);
			if (!exporter.IsPathValid())
			{
				throw new System.Exception(Strings.FilePathCanNotBeFound);
			}
			exporter.Export(this, selector, delim, prefix);
		}

		/// <summary>
		/// Exports the specified rows to a delimited text file using the given delimiter, prefix and suffix.
		/// </summary>
		[C1Description("CybeLorBase.ExportToDelimitedFile", "Exports the specified rows from the list to the specified file as delimited ASCII text.")]
		public void ExportToDelimitedFile(string outPath, RowSelectorEnum selector, string delim, string prefix, string suffix)
		{
			DelimitedFileExporter exporter = new DelimitedFileExporter(outPath);
			if (!exporter.IsPathValid())
			{
				throw new System.Exception(Strings.FilePathCanNotBeFound);
			}
			exporter.Export(this, selector, delim, prefix, suffix);
		}

		/// <summary>
		/// Exports the specified rows to a delimited text file, optionally with column headers.
		/// </summary>
		[C1Description("CybeLorBase.ExportToDelimitedFile", "Exports the specified rows from the list to the specified file as delimited ASCII text.")]
		public void ExportToDelimitedFile(string outPath, RowSelectorEnum selector, string delim, string prefix, string suffix, bool headers)
		{
			DelimitedFileExporter exporter = new DelimitedFileExporter(outPath);
			if (!exporter.IsPathValid())
			{
				throw new System.Exception(Strings.FilePathCanNotBeFound);
			}
			exporter.Export(this, selector, delim, prefix, suffix, headers);
		}

		/// <summary>
		/// Inserts a vertical split at the specified index.
		/// </summary>
		[C1Description("CybeLorBase.InsertVerticalSplit", "Inserts a vertical split at the specified index.")]
		public void InsertVerticalSplit(int idx)
		{
			System.Drawing.Rectangle area = ClientArea;
			int remaining = area.Height;
			Layout.InsertSplitRow(idx);
			int count = Splits.rowCount;
			// Height is shared equally after 5-pixel gaps, and the last row takes the remainder.
			// With 300 pixels and 2 rows, each gets (300 - 5) / 2 = 147, and the last row gets
			// 148.
			int size = (remaining - (count - 1) * 5) / count;
			for (int i = 0; i < count; i++)
			{
				Layout.SetRowHeight(i, size);
				remaining -= size;
			}
			// The gaps are subtracted only after the loop, so remaining holds what integer
			// division lost.
			remaining -= (count - 1) * 5;
			if (remaining != 0)
			{
				Layout.SetRowHeight(Splits.rowCount - 1, size + remaining);
			}
			Layout.AllowVerticalSplit = AllowVerticalSplitting;
			Layout.LayoutSplits(ClientArea);
			Layout.RecalcLayoutDimensions();
			Layout.RefreshSplits();
			Invalidate();
		}

		/// <summary>
		/// Removes a vertical split at the specified index.
		/// </summary>
		[C1Description("CybeLorBase.RemoveVerticalSplit", "Removes a vertical split at the specified index.")]
		public void RemoveVerticalSplit(int idx)
		{
			// At least one row of splits must stay. Removing the last throws.
			if (Splits.rowCount == 1)
			{
				throw new System.Exception(Strings.CantRemoveLastVerticalSplit);
			}
			System.Drawing.Rectangle area = ClientArea;
			int remaining = area.Height;
			Layout.RemoveSplitRow(idx);
			int count = Splits.rowCount;
			int size = (remaining - (count - 1) * 5) / count;
			for (int i = 0; i < count; i++)
			{
				Layout.SetRowHeight(i, size);
				remaining -= size;
			}
			remaining -= (count - 1) * 5;
			if (remaining != 0)
			{
				Layout.SetRowHeight(Splits.rowCount - 1, size + remaining);
			}
			Layout.AllowVerticalSplit = AllowVerticalSplitting;
			Layout.LayoutSplits(ClientArea);
			Layout.RecalcLayoutDimensions();
			Invalidate();
		}

		/// <summary>
		/// Inserts a horizontal split at the specified index.
		/// </summary>
		[C1Description("CybeLorBase.InsertHorizontalSplit", "Inserts a horizontal split at the specified index.")]
		public void InsertHorizontalSplit(int idx)
		{
			System.Drawing.Rectangle area = ClientArea;
			int remaining = area.Width;
			Layout.InsertSplitColumn(idx);
			int count = Splits.colCount;
			// With 400 pixels and 3 columns, each gets (400 - 10) / 3 = 130, and nothing is left
			// over.
			int size = (remaining - (count - 1) * 5) / count;
			for (int i = 0; i < count; i++)
			{
				Layout.SetColumnWidth(i, size);
				remaining -= size;
			}
			remaining -= (count - 1) * 5;
			if (remaining != 0)
			{
				Layout.SetColumnWidth(count - 1, size + remaining);
			}
			Layout.AllowHorizontalSplit = AllowHorizontalSplitting;
			Layout.LayoutSplits(ClientArea);
			Layout.RecalcLayoutDimensions();
			Layout.RefreshSplits();
			Invalidate();
		}

		/// <summary>
		/// Removes a horizontal split at the specified index.
		/// </summary>
		[C1Description("CybeLorBase.RemoveHorizontalSplit", "Removes a horizontal split at the specified index.")]
		public void RemoveHorizontalSplit(int idx)
		{
			if (Splits.colCount == 1)
			{
				throw new System.Exception(Strings.CantRemoveLastHorizontalSplit);
			}
			System.Drawing.Rectangle area = ClientArea;
			int remaining = area.Width;
			Layout.RemoveSplitColumn(idx);
			int count = Splits.colCount;
			int size = (remaining - (count - 1) * 5) / count;
			for (int i = 0; i < count; i++)
			{
				Layout.SetColumnWidth(i, size);
				remaining -= size;
			}
			remaining -= (count - 1) * 5;
			if (remaining != 0)
			{
				Layout.SetColumnWidth(count - 1, size + remaining);
			}
			// With a single column left, its size mode becomes Scalable.
			if (Splits.colCount == 1)
			{
				Layout.SetColumnSize(0, 1, SizeModeEnum.Scalable);
			}
			Layout.AllowHorizontalSplit = AllowHorizontalSplitting;
			Layout.LayoutSplits(ClientArea);
			Layout.RecalcLayoutDimensions();
			Invalidate();
		}

		internal void RaiseColEvent(object key, ColEventArgs e)
		{
			// With no handler stored under the key, nothing is raised.
			ColEventHandler ee = Events[key] as ColEventHandler;
			if(ee != null)
				ee(this, e);
		}

		internal void RaiseCancelEvent(object key, System.ComponentModel.CancelEventArgs e)
		{
			System.ComponentModel.CancelEventHandler ee = Events[key] as System.ComponentModel.CancelEventHandler;
			if(ee != null)
				ee(this, e);
		}

		internal void RaiseSimpleEvent(object key, System.EventArgs e)
		{
			System.EventHandler ee = Events[key] as System.EventHandler;
			if(ee != null)
				ee(this, e);
		}

		#region fires when the headers of the grid is clicked
	/// <summary>
	/// Fires when the headers of the grid is clicked.
	/// </summary>
	[
	C1Description("CybeLorBase.ColHeadClick", "Fires when the headers of the control is clicked.")
	]
	public event ColEventHandler ColHeadClick
	{
		add
		{
			this.Events.AddHandler(CybeLorBase.EventColHeadClick, value);
		}
		remove
		{
			this.Events.RemoveHandler(CybeLorBase.EventColHeadClick, value);
		}
	}
		/// <summary>
		/// Raises the ColHeadClick event.
		/// </summary>
		/// <param name="e">Provides data for the <b>ColHeadClick</b> event.</param>
		protected override void OnHeadClick(ColEventArgs e)
		{
			RaiseColEvent(CybeLorBase.EventColHeadClick, e);
		}
		#endregion

	/// <summary>
	/// Fires when the footer of the control is clicked.
	/// </summary>
	[
	C1Description("CybeLorBase.ColFootClick", "Fires when the footer of the control is clicked.")
	]
	public event ColEventHandler ColFootClick
	{
		add
		{
			this.Events.AddHandler(CybeLorBase.EventColFootClick, value);
		}
		remove
		{
			this.Events.RemoveHandler(CybeLorBase.EventColFootClick, value);
		}
	}
		/// <summary>
		/// Raises the ColFootClick event.
		/// </summary>
		/// <param name="e">Provides data for the <b>ColFootClick</b> event.</param>
		protected override void OnFootClick(ColEventArgs e)
		{
			RaiseColEvent(CybeLorBase.EventColFootClick, e);
		}

		/// <summary>
		/// Fires when the user has finished moving the selected columns.
		/// </summary>
		[
		C1Description("CybeLorBase.ColMove", "Fires when the user has finished moving the selected columns.")
		]
		public event ColMoveEventHandler ColMove
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventColMove, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventColMove, value);
			}
		}

		/// <summary>
		/// Raises the ColMove event.
		/// </summary>
		/// <param name="e">Provides data for the <b>ColMove</b> event.</param>
		protected override void OnColMove(ColMoveEventArgs e)
		{
			ColMoveEventHandler ee = Events[CybeLorBase.EventColMove] as ColMoveEventHandler;
			if(ee != null)
				ee(this, e);
		}

		/// <summary>
		/// Fires when a column is selected.
		/// </summary>
		[
		C1Description("CybeLorBase.ColSelected", "Fires when a column is selected.")
		]
		public event ColEventHandler ColSelected
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventColSelected, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventColSelected, value);
			}
		}

		/// <summary>
		/// Raises the ColSelected event.
		/// </summary>
		/// <param name="e">Provides data for the <b>ColSelected</b> event.</param>
		protected override void OnColSelected(ColEventArgs e)
		{
			ColEventHandler ee = Events[CybeLorBase.EventColSelected] as ColEventHandler;
			if(ee != null)
				ee(this, e);
		}
		/// <summary>
		/// Fires after the user has resized a column.
		/// </summary>
		[
		C1Description("CybeLorBase.ColResize", "Fires after the user has finished resizing a column.")
		]
		public event ColResizeEventHandler ColResize
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventColResize, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventColResize, value);
			}
		}
		
		/// <summary>
		/// Raises the ColResize event.
		/// </summary>
		/// <param name="e">Provides data for the <b>ColResize</b> event.</param>
		protected override void OnColResize(ColResizeEventArgs e)
		{
			ColResizeEventHandler ee = Events[CybeLorBase.EventColResize] as ColResizeEventHandler;
			if(ee != null)
				ee(this, e);
		}

		/// <summary>
		/// Fires when the user has finished resizing a grid row.
		/// </summary>
		[C1Description("CybeLorBase.RowResize", "Fires when the user has finished resizing a list row.")]
		public event System.ComponentModel.CancelEventHandler RowResize
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventRowResize, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventRowResize, value);
			}
		}

		/// <summary>
		/// Raises the RowResize event.
		/// </summary>
		/// <param name="e">Provides data for the <b>RowResize</b> event.</param>
		protected override void OnRowResize(System.ComponentModel.CancelEventArgs e)
		{
			RaiseCancelEvent(CybeLorBase.EventRowResize, e);
		}

		/// <summary>
		/// Fires when the user scrolls the grid horizontally or vertically using the scroll bars.
		/// </summary>
		[C1Description("CybeLorBase.OnScroll", "Fires when the user scrolls the list horizontally or vertically using the scroll bars.")]
		public event System.ComponentModel.CancelEventHandler OnScroll
		{
			add
			{
				this.Events.AddHandler(EventOnScroll, value);
			}
			remove
			{
				this.Events.RemoveHandler(EventOnScroll, value);
			}
		}

		/// <summary>
		/// Raises the OnScroll event.
		/// </summary>
		/// <param name="e">Provides data for the <b>OnScroll</b> event.</param>
		protected override void OnScroll1(System.ComponentModel.CancelEventArgs e)
		{
			RaiseCancelEvent(CybeLorBase.EventOnScroll, e);
		}

		/// <summary>
		/// Fires when the user changes a row in the list.
		/// </summary>
		[C1Description("CybeLorBase.RowChange", "Fires when the user changes a row in the list.")]
		public event System.EventHandler RowChange
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventRowChange, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventRowChange, value);
			}
		}

		/// <summary>
		/// Raises the RowChange event.
		/// </summary>
		/// <param name="e">Provides data for the <b>RowChange</b> event.</param>
		protected virtual void OnRowChange(System.EventArgs e)
		{
			RaiseSimpleEvent(CybeLorBase.EventRowChange, e);
		}

		internal event RowColChangeEventHandler RowColChange
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventRowColChange, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventRowColChange, value);
			}
		}
		/// <summary>
		/// Raises the RowColChange event.
		/// </summary>
		/// <param name="e">Provides data for the <b>RowColChange</b> event.</param>
		protected override void OnRowColChange(RowColChangeEventArgs e)
		{
			RowColChangeEventHandler ee = Events[CybeLorBase.EventRowColChange] as RowColChangeEventHandler;
			if(ee != null)
				ee(this, e);
		}

		/// <summary>
		/// Fires when the first displayed row of a grid or split is changed.
		/// </summary>
		[C1Description("CybeLorBase.TopIndexChange", "Fires when the first displayed row of a control or split is changed.")]
		public event SplitEventHandler TopIndexChange
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventTopIndexChange, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventTopIndexChange, value);
			}
		}

		/// <summary>
		/// Raises the TopIndexChange event.
		/// </summary>
		/// <param name="e">Provides data for the <b>TopIndexChange</b> event.</param>
		protected override void OnTopIndexChange(SplitEventArgs e)
		{
			SplitEventHandler ee = Events[CybeLorBase.EventTopIndexChange] as SplitEventHandler;
			if(ee != null)
				ee(this, e);
		}

		/// <summary>
		/// Fires when the first visible column of a grid or split is changed.
		/// </summary>
		[C1Description("CybeLorBase.LeftColChange", "Fires when the first visible column of a list or split is changed.")]
		public event SplitEventHandler LeftColChange
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventLeftColChange, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventLeftColChange, value);
			}
		}
		/// <summary>
		/// Raises the LeftColChange event.
		/// </summary>
		/// <param name="e">Provides data for the <b>LeftColChange</b> event.</param>
		protected override void OnLeftColChange(SplitEventArgs e)
		{
			SplitEventHandler ee = Events[CybeLorBase.EventLeftColChange] as SplitEventHandler;
			if(ee != null)
				ee(this, e);
		}
		/// <summary>
		/// Fires when the user selects a different range of rows or columns.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Obsolete("Use 'SelectionChanging' or 'SelectionChanged'."),
		C1Description("CybeLorBase.SelChange", "Fires when the user selects a different range of rows or columns.")]
		public event System.ComponentModel.CancelEventHandler SelChange
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventSelChange, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventSelChange, value);
			}
		}
		/// <summary>
		/// Raises the SelChange event.
		/// </summary>
		/// <param name="e">Provides data for the <b>SelChange</b> event.</param>
		[Obsolete("Use 'OnSelectionChanging' or 'OnSelectionChanged'.")]
		protected override void OnSelChange(System.ComponentModel.CancelEventArgs e)
		{
			RaiseCancelEvent(CybeLorBase.EventSelChange, e);
		}

		internal override bool HasSelChangeHandlers()
		{
			return Events[CybeLorBase.EventSelChange] != null;
		}

		/// <summary>
		/// Occurs whenever a Split changes focus.
		/// </summary>
		[C1Description("CybeLorBase.SplitChange", "Occurs whenever a Split changes focus.")]
		public event System.EventHandler SplitChange
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventSplitChange, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventSplitChange, value);
			}
		}

		/// <summary>
		/// Raises the SplitChange event.
		/// </summary>
		/// <param name="e">Provides data for the <b>SplitChange</b> event.</param>
		protected override void OnSplitChange(System.EventArgs e)
		{
			RaiseSimpleEvent(CybeLorBase.EventSplitChange, e);
		}

		/// <summary>
		/// Occurs whenever horizontal or vertical splits are removed.
		/// </summary>
		[C1Description("CybeLorBase.SplitRemoved", "Occurs whenever horizontal or vertical splits are removed.")]
		public event System.EventHandler SplitRemoved
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventSplitRemoved, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventSplitRemoved, value);
			}
		}

		/// <summary>
		/// Raises the SplitRemoved event.
		/// </summary>
		/// <param name="e">Provides data for the <b>SplitRemoved</b> event.</param>
		protected override void OnSplitRemoved(System.EventArgs e)
		{
			RaiseSimpleEvent(CybeLorBase.EventSplitRemoved, e);
		}

		/// <summary>
		/// Occurs when the DisplayMember property changes.
		/// </summary>
		[C1Description("CybeLorBase.DisplayMemberChanged", "Occurs when the DisplayMember property changes.")]
		public event System.EventHandler DisplayMemberChanged
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.DisplayMemberChangedKey, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.DisplayMemberChangedKey, value);
			}
		}

		/// <summary>
		/// Raises the DisplayMemberChanged event.
		/// </summary>
		/// <param name="e">Provides data for the <b>DisplayMemberChanged</b> event.</param>
		protected virtual void OnDisplayMemberChanged(System.EventArgs e)
		{
			RaiseSimpleEvent(CybeLorBase.DisplayMemberChangedKey, e);
		}

		/// <summary>
		/// Fires when a bound data source is changed or requeried.
		/// </summary>
		[C1Description("CybeLorBase.DataSourceChanged", "Fires when a bound data source is changed or requeried.")]
		public event System.EventHandler DataSourceChanged
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventDataSourceChanged, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventDataSourceChanged, value);
			}
		}

		/// <summary>
		/// Raises the DataSourceChanged event.
		/// </summary>
		/// <param name="e">Provides data for the <b>DataSourceChanged</b> event.</param>
		protected override void OnDataSourceChanged(System.EventArgs e)
		{
			RaiseSimpleEvent(CybeLorBase.EventDataSourceChanged, e);
		}

		/// <summary>
		/// Occurs when the ValueMember property changes.
		/// </summary>
		[C1Description("CybeLorBase.ValueMemberChanged", "Occurs when the ValueMember property changes.")]
		public event System.EventHandler ValueMemberChanged
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.ValueMemberChangedKey, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.ValueMemberChangedKey, value);
			}
		}
		
		/// <summary>
		/// Raises the ValueMemberChanged event.
		/// </summary>
		/// <param name="e">Provides data for the <b>ValueMemberChanged</b> event.</param>		
		protected virtual void OnValueMemberChanged(System.EventArgs e)
		{
			RaiseSimpleEvent(CybeLorBase.ValueMemberChangedKey, e);
		}

		/// <summary>
		/// Occurs when the SelectedValue property changes.
		/// </summary>
		[C1Description("CybeLorBase.SelectedValueChanged", "Occurs when the SelectedValue property changes.")]
		public event System.EventHandler SelectedValueChanged
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.SelectedValueChangedKey, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.SelectedValueChangedKey, value);
			}
		}

		/// <summary>
		/// Raises the SelectedValueChanged event.
		/// </summary>
		/// <param name="e">Provides data for the <b>SelectedValueChanged</b> event.</param>
		protected virtual void OnSelectedValueChanged(System.EventArgs e)
		{
			RaiseSimpleEvent(CybeLorBase.SelectedValueChangedKey, e);
		}

		internal void RaiseSelectionSyncEvents()
		{
			// No row is pending in this path, so WillChangeToIndex reads -1 for any handler.
			WillChangeIndex = -1;

			// Only SelectionChanged depends on the veto. RowChange and SelectedValueChanged below
			// are raised even when a handler cancels.
			if (this.CanChangeSelection())
			{
				OnSelectionChanged(System.EventArgs.Empty);
			}

			this.RaiseRowChange();

			if (ValueMember.Trim() != string.Empty)
			{
				System.EventArgs e = new System.EventArgs();
				OnSelectedValueChanged(e);
			}
		}

		/// <summary>
		/// Fires whenever the grid is about to display a row of data and the FetchRowStyles property is True.
		/// </summary>
		[C1Description("CybeLorBase.FetchRowStyle", "Fires whenever the list is about to display a row of data and the FetchRowStyles property is True.")]
		public event FetchRowStyleEventHandler FetchRowStyle
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventFetchRowStyle, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventFetchRowStyle, value);
			}
		}

		/// <summary>
		/// Raises the FetchRowStyle event.
		/// </summary>
		/// <param name="e">Provides data for the <b>FetchRowStyle</b> event.</param>
		protected override void OnFetchRowStyle(FetchRowStyleEventArgs e)
		{
			FetchRowStyleEventHandler ee = Events[CybeLorBase.EventFetchRowStyle] as FetchRowStyleEventHandler;
			if(ee != null)
				ee(this, e);
		}

		/// <summary>
		/// Fires when the grid needs to display the value of a cell in an unbound column.
		/// </summary>
		[C1Description("CybeLorBase.UnboundColumnFetch", "Fires when the control needs to display the value of a cell in an unbound column.")]
		public event UnboundColumnFetchEventHandler UnboundColumnFetch
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventUnboundColumnFetch, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventUnboundColumnFetch, value);
			}
		}

		/// <summary>
		/// Raises the UnboundColumnFetch event.
		/// </summary>
		/// <param name="e">Provides data for the <b>UnboundColumnFetch</b> event.</param>
		protected override void OnUnboundColumnFetch(UnboundColumnFetchEventArgs e)
		{
			UnboundColumnFetchEventHandler ee = Events[CybeLorBase.EventUnboundColumnFetch] as UnboundColumnFetchEventHandler;
			if(ee != null)
				ee(this, e);
		}

		/// <summary>
		/// Fires when the grid is about to display cell data in a column whose FetchStyle property is set to True.
		/// </summary>
		[C1Description("CybeLorBase.FetchCellStyle", "Fires when the list is about to display cell data in a column whose FetchStyle property is set to True.")]
		public event FetchCellStyleEventHandler FetchCellStyle
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventFetchCellStyle, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventFetchCellStyle, value);
			}
		}

		/// <summary>
		/// Raises the FetchCellStyle event.
		/// </summary>
		/// <param name="e">Provides data for the <b>FetchCellStyle</b> event.</param>
		protected override void OnFetchCellStyle(FetchCellStyleEventArgs e)
		{
			FetchCellStyleEventHandler ee = Events[CybeLorBase.EventFetchCellStyle] as FetchCellStyleEventHandler;
			if(ee != null)
				ee(this, e);
		}

		/// <summary>
		/// Fires when the grid has focus and the cursor is idle for a small 
		/// amount of time (defined by the <b>CellTipsDelay</b> property) over a data cell, column header, column footer,
		/// split header or grid caption bar.
		/// </summary>
		[C1Description("CybeLorBase.FetchCellTips", "Fires when the control has focus and the cursor is idle for a small amount of time (defined by the CellTipsDelay property) over a data cell, column header, column footer, split header or control caption bar.")]
		public event FetchCellTipsEventHandler FetchCellTips
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventFetchCellTips, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventFetchCellTips, value);
			}
		}

		/// <summary>
		/// Raises the FetchCellTips event.
		/// </summary>
		/// <param name="e">Provides data for the <b>FetchCellTips</b> event.</param>
		protected override void OnFetchCellTips(FetchCellTipsEventArgs e)
		{
			FetchCellTipsEventHandler ee = Events[CybeLorBase.EventFetchCellTips] as FetchCellTipsEventHandler;
			if(ee != null)
				ee(this, e);
		}
		#endregion
		private void OnRowDividerStyleRuleChanged(object sender, EventArgs e)
		{
			// The sub-divider color survives the rebuild. Only the style comes from the divider.
			System.Drawing.Color tmpColor = this.RowSubDividerCopy.Color;
			this.RowSubDividerCopy = new GridLines(GridLineOptions);
			this.RowSubDividerCopy.Color = tmpColor;
			Layout.RecalcLayoutDimensions();
			Invalidate();
		}

		/// <summary>
		/// Resizes the window of the list so no dead area (bottom 
		/// part of the list in which there are no rows and columns) will appear.
		/// </summary>
		internal void FitHeightToRows()
		{
			// Counts the height left for rows: caption, split title, headers, footers and
			// horizontal scroll bar are taken off the client height.
			if (!_fitHeightEnabled) return;
			int height = this.ClientRectangle.Height;	
			if (this.CaptionText.Length > 0)
			{
				height -= this.CaptionHeight;
			}
			
			if (Layout.FocusedView.TitleText.Length > 0)
			{
				height -= Layout.FocusedView.TitleHeight;
			}
			
			if (this._columnHeaders)
			{
				height -= Layout.FocusedView.HeaderHeight;
			}
			
			if (this._columnFooters)
			{
				height -= Layout.FocusedView.FooterHeight;
			}
			
			if (Layout.FocusedView.HorizontalScrollBar.Visible)
			{
				height -= Layout.FocusedView.HorizontalScrollBar.Height;
			}

			int visbleRows = GetVisibleRowCount();
			// Each row takes its height plus the divider thickness. 10 rows of 15 pixels with a
			// 1-pixel divider need 160 pixels.
			int Totalheight = (RowHeight + RowDivider.Thickness) * visbleRows;
			// Fewer than two visible rows leave the size alone.
			if (visbleRows <= 1) return;
			
			int sizeByRcs = Totalheight - height;
			if (sizeByRcs < 0) sizeByRcs = -sizeByRcs;
			System.Drawing.Size siz = new Size(this.Size.Width, this.Size.Height - sizeByRcs);
			this.Size = siz;
			Invalidate();
		}

		/// <summary>
		/// Fires when the grid is about to display cell data in a column whose NumberFormat property is set.
		/// </summary>
		[C1Description("CybeLorBase.FormatText", "Fires when the list is about to display cell data in a column whose NumberFormat property is set.")]
		public event FormatTextEventHandler FormatText
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventFormatText, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventFormatText, value);
			}
		}
		
		/// <summary>
		/// Raises the FormatText event.
		/// </summary>
		/// <param name="e">Provides data for the <b>FormatText</b> event.</param>
		protected override void OnFormatText(FormatTextEventArgs e)
		{
			FormatTextEventHandler ee = Events[CybeLorBase.EventFormatText] as FormatTextEventHandler;
			if(ee != null)
				ee(this, e);
		}

		/// <summary>
		/// Fires when a data access error occurs.
		/// </summary>
		[C1Description("CybeLorBase.Error", "Fires when a data access error occurs.")]
		public event ErrorEventHandler Error
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventError, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventError, value);
			}
		}
		/// <summary>
		/// Raises the Error event.
		/// </summary>
		/// <param name="e">Provides data for the <b>Error</b> event.</param>
		protected override void OnError(ErrorEventArgs e)
		{
			ErrorEventHandler ee = Events[CybeLorBase.EventError] as ErrorEventHandler;
			if(ee != null)
				ee(this, e);
			
			// The message box appears only when no handler set Handled.
			if (!e.Handled)
			{
				// processMsgError is true for as long as the modal box is open.
				processMsgError = true;
				MessageBox.Show(e.Exception.Message, "CybeLor", MessageBoxButtons.OK, MessageBoxIcon.Error);
				processMsgError = false;
			}
	}

		/// <summary>
		/// Fires when the grid is about to display cell data in a column whose OwnerDraw property is set.
		/// </summary>
		[C1Description("CybeLorBase.OwnerDrawCell", "Fires just before the cell is to be painted when the column's OwnerDraw is true.")]
		public event OwnerDrawCellEventHandler OwnerDrawCell
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventOwnerDrawCell, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventOwnerDrawCell, value);
			}
		}
		
		/// <summary>
		/// Raises the OwnerDrawCell event.
		/// </summary>
		/// <param name="e">Provides data for the <b>OwnerDrawCell</b> event.</param>
		protected override void OnOwnerDrawCell(OwnerDrawCellEventArgs e)
		{
			OwnerDrawCellEventHandler ee = Events[CybeLorBase.EventOwnerDrawCell] as OwnerDrawCellEventHandler;
			if(ee != null)
				ee(this, e);
	}
		/// <summary>
		/// Fires when asynchronous downloading of a control layout file has been completed.
		/// </summary>
		[C1Description("CybeLorBase.LayoutReady", "Fires when asynchronous downloading of a control layout file has been completed.")]
		public event System.EventHandler LayoutReady
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventLayoutReady, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventLayoutReady, value);
			}
		}

		/// <summary>
		/// Raises the LayoutReady event.
		/// </summary>
		/// <param name="e">Provides data for the <b>LayoutReady</b> event.</param>
		protected override void OnLayoutReady(System.EventArgs e)
		{
			RaiseSimpleEvent(CybeLorBase.EventLayoutReady,e);
		}

		/// <summary>
		/// Fires whenever the grid has focus and the scrollbar thumb is moved using the mouse.
		/// </summary>
		[C1Description("CybeLorBase.FetchScrollTips", "Fires whenever the list has focus and the scrollbar thumb is moved using the mouse.")]
		public event FetchScrollTipsEventHandler FetchScrollTips
		{
			add
			{
				this.Events.AddHandler(CybeLorBase.EventFetchScrollTips, value);
			}
			remove
			{
				this.Events.RemoveHandler(CybeLorBase.EventFetchScrollTips, value);
			}
		}
		/// <summary>
		/// Raises the FetchScrollTips event.
		/// </summary>
		/// <param name="e">Provides data for the <b>FetchScrollTips</b> event.</param>
		protected override void OnFetchScrollTips(FetchScrollTipsEventArgs e)
		{
			FetchScrollTipsEventHandler ee = Events[CybeLorBase.EventFetchScrollTips] as FetchScrollTipsEventHandler;
			if(ee != null)
				ee(this, e);
		}

		/// <summary>
		/// Returns the maximum number of rows in all splits.
		/// </summary>
		private int GetMaxRows()
		{
			int rows = 0;
			foreach (Split split in Splits)
			{
				if (split.Rows.Count > rows)
				{
					rows = split.Rows.Count;
				}
			}

			return rows;
		}

		/// <summary>
		/// Returns the index of the selected row, relative 
		/// to other selected rows (0 to x).
		/// </summary>
		/// <param name="bookmark">The bookmark of the row.</param>
		/// <returns>The index of the selected row, relative to 
		/// other selected rows. Returns -1 if not found.</returns>
		internal int FindSelectedPosition(int bookmark)
		{
			// The result is the position in SelectedIndices, not a row index. With rows 7, 2 and 9
			// stored in that order, bookmark 2 gives 1.
			int count = SelectedIndices.Count;
			if (count == 0)
			{
				return -1;
			}
			
			int relativeIndex = -1;

			for (int i = 0; i < count; i++)
			{
				if (bookmark == SelectedIndices[i])
				{
					relativeIndex = i;
					break;
				}
			}

			return relativeIndex;
		}

	/// <summary>
	/// Returns true if the specified bookmark is in the <b>SelectedIndices</b>.
	/// </summary>
		/// <param name="bookmark">The bookmark to check.</param>
		/// <returns>True or false.</returns>
		internal bool IsRowSelected(int bookmark)
		{
			if (this.SelectedIndices.Count == 0)
			{
				return false;
			}
			return this.SelectedIndices.Contains(bookmark);
			}
				
		/// <summary>
		/// Returns true or false depending on whether the specified
		/// bookmark is selected.
		/// </summary>
		/// <param name="index">index of the row.</param>
		[C1Description("CybeLorBase.GetSelected", "Checks whether the given row is selected.")]
		public bool GetSelected(int index)
			{
			return this.IsRowSelected(index);
			}
				
		/// <summary>
		/// Selects or unselects a row by specifying its bookmark.
		/// </summary>
		[C1Description("CybeLorBase.SetSelected", "Selects or unselects a row from the code.")]
		public void SetSelected(int index, bool value)
		{
			// In None mode the call is ignored.
			if (base.SelectionMode == SelectionModeEnum.None)
			{
				return;
			}
						
			if (value == true)
			{
				if (!IsRowSelected(index))
				{
				// Neither SelectedIndex nor the current row changes. Only the selection collection
				// is updated.
				this.SelectedRows.AddSilently(index, true);				
			}
			}
			else
			{
				RemoveSelectedRow(index);
			}
			}
				
		/// <summary>
		/// Adds the row bookmark to selected row collection.
		/// </summary>
		internal void AddSelectedRow(int row)
		{
			if (this.SelectedIndices.IndexOf(row) == -1)
			{
				this.SelectedIndices.Add(row);
			}
		}

		/// <summary>
		/// Removes the row bookmark from selected row collection.
		/// </summary>
		internal void RemoveSelectedRow(int row)
		{
			int index = this.SelectedIndices.IndexOf(row);
			if (index >= 0)
			{
				this.SelectedIndices.RemoveAtSilently(index, true);
			}
		}

		/// <summary>
		/// Clear the rows in selected row collection.
		/// </summary>
		internal void ClearSelectedRows()
		{
			this.SelectedIndices.Clear();
		}

		/// <summary>
		/// Unselects row at the prevSelected position, and then selects the row at 
		/// the current position.
		/// </summary>
		internal void ChangeSelectedRow(int prevSelected, int curSelected)
		{
			if (prevSelected != curSelected)
			{
				// The previous row is removed before moving, so a single-selection mode does not
				// keep it.
				if (prevSelected >= 0)
				{
				RemoveSelectedRow(prevSelected);
			}
				SelectedIndex = curSelected;

				// When the setter refused the move, SelectedIndex is still the previous row, and
				// it is put back into the selection so it is not lost.
				if (this.SelectedIndex == prevSelected)
				{
					this.AddSelectedRow(prevSelected);
				}
			}
		}

		internal void RebuildViews()
		{
				for (int i = 0; i < Splits.rowCount; i++)
				{
					for (int j = 0; j < Splits.colCount; j++)
					{
						View split = Splits[i, j];
						View newView = null;

						switch(DataViewValue)
						{
							case DataViewEnum.Normal:
							newView = new ListBoxView(split);
							break;
							case DataViewEnum.MultipleLines:
							newView = new MultiLineColumnSplit(split);
							break;
						}

						// The new view keeps the split permissions. The old view is disposed only
						// after they are read.
						newView.AllowHorizontalSplit = split.AllowHorizontalSplit;
						newView.AllowVerticalSplit = split.AllowVerticalSplit;
						split.Dispose(true);
						Splits[i, j] = (Split)newView;
						// If the replaced view was the current one, the layout is pointed at its
						// replacement.
						if (this.Layout.FocusedView == split)
						{
							Layout.ChangeFocusedView(newView);
						}
					}
				}
				// Initialize and recalculation run once, after every split has been replaced.
				Layout.UpdateBorders();
				Layout.RecalcLayoutDimensions();
		}

		#region Paint

		/// <summary>
		/// Fills the background with DeadAreaBackColor before painting.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			SolidBrush sb = new SolidBrush(alternatingRowColor);
			// With a background image set, no fill is done so the image is not covered. Otherwise
			// the clip area is filled before the base paints.
			if (this.BackgroundImage == null)
			{
				e.Graphics.FillRectangle(sb, e.ClipRectangle);
			}
			sb.Dispose();

			base.OnPaint (e);
		}
		#endregion

		internal string GetLastSegment(string valueString)
		{
			// "a.b.c" gives "c". A string without a dot is returned trimmed. The text after a dot
			// is returned as it is.
			int lastIndex = valueString.LastIndexOf(".");
			if(lastIndex<0)
			{
				return valueString.Trim();
			}
			return valueString.Substring(lastIndex + 1);
		}

		/// <summary>
		/// Sets/gets a value indicating whether or not the user may select one or multiple
		/// items from the list by clicking the left mouse button.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		[
		C1Category("Behavior"),
		C1Description("CybeLorBase.SelectionMode", "Returns or sets the type of selection allowed in the list."),
		DefaultValue(SelectionModeEnum.One)]
		public SelectionModeEnum SelectionMode
		{
			get {return base.SelectionMode;}
			set 
			{
				if(value != base.SelectionMode)
				{
					//Changing the selection mode to none or one removes all the selected rows
					if(value == SelectionModeEnum.None
						|| value == SelectionModeEnum.One)
					{
						// The selection is cleared while the old mode is still in effect, so
						// setting SelectedIndex to -1 follows the old mode's rules.
						if(SelectedRows.Count > 0)
						{
							SelectedRows.Clear();
							this.SelectedIndex = -1;
						}
					}
					SelectionModeEnum oldMode = base.SelectionMode;

					base.SelectionMode = value;
					bool inCheckBoxMode = (value == SelectionModeEnum.CheckBox);

					// Update the grid to show the change.
					foreach (Split split in Splits)
					{
						// The record selector is shown only in CheckBox mode.
						split.ShowRecordSelector = inCheckBoxMode;

						// Leaving CheckBox mode scrolls each split back to its first visible
						// column once the record selector is gone.
						if (oldMode == SelectionModeEnum.CheckBox && split.DisplayColumns2.Count > 0)
						{
							split.ScrollToColumn(split.GetFirstVisibleColumn());
						}

						split.RecalculateLayout();
					}

					Invalidate(false);
				}
			}
		}

		#region PropertyChanged
		internal override void ApplyPendingSelection()
		{			
			if (_filtering)
			{
				// While filtering, the row chosen by the filter is applied. When the filter
				// matched nothing and a real row had been picked before, the sync events are
				// raised once so listeners learn that the selection is gone.
				SelectedIndex = FilterIndex;
				if (FilterIndex == -1 && this.textFilterChange)
				{
					RaiseSelectionSyncEvents();
					textFilterChange = false;
				}
			}
			else
			{
				// Assigning the current index to itself takes the same-index path of the setter,
				// which re-adds the row to the selection collection without moving it.
				SelectedIndex = SelectedIndex;
				if (textFilterChange)
				{
					RaiseSelectionSyncEvents();
					textFilterChange = false;
				}	
			}			
		}
		#endregion

		#region canCreateSplits
		/// <summary>
		/// Returns true; the list allows splits.
		/// </summary>
		protected internal override bool canCreateSplits()
		{
			return true;
		}
		#endregion
		internal void BeginSuppressRowChange()
		{
			suppressRowChange = true;
		}
		internal void EndSuppressRowChange()
		{
			suppressRowChange = false;
		}
		internal void LockSelection()
		{
			selectionLocked = true;
		}
		internal void UnlockSelection()
		{
			selectionLocked = false;
		}
	}
}
