using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.GaldaTia.BaseGrid;
using C1.Win.GaldaTia.Util;
using C1.Win.GaldaTia.Localization;
using C1.Win.C1Themes.Shared;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// The <see cref="C1TrueDBDropdown"/> represents a multicolumn drop-down list for a grid column.
	/// </summary>
	[ToolboxItem(true), Designer(typeof(DropdownDesigner)), ToolboxBitmap(typeof(C1TrueDBDropdown), "C1TrueDBDropdown.png")]
	[C1Description("C1TrueDBDropdown", "Represents a multicolumn drop-down list box for a grid column.")]
	public class C1TrueDBDropdown : Frame, IComparable, IC1ThemeControl
	{
		private GridLines m_dropdownDividers;
		private bool m_columnHeaders;
		private bool m_columnFooters;
		private bool m_fIntegralHeight;
		private bool m_fRowTracking;
		
		internal int requestedVisibleRows;
		
		private string m_sDisplayCol;
		private string m_sBoundCol;
		private bool m_fValueTranslate;
		private IStateful m_owner;

		private int m_iMaxHeight;
		
		internal int selectedIndex;
		internal bool updatingText;
		private Point m_pntMouse;
		private bool m_fStopMouseMove;

		private DropdownWidthEnum m_eDropdownWidth;
		private bool m_fNoNotify;
		private bool m_fMouseDownBlocked;

		const int kAdjustForOldScrollBarHeight = 31;
		const int kAdjustWidthForVBar = 6;

		/// <summary>
		/// The <see cref="C1TrueDBDropdown"/> constructor
		/// </summary>
		public C1TrueDBDropdown()
			:base()
		{
			m_columnHeaders = true;
			m_fRowTracking = true;
			requestedVisibleRows = -1;

			m_sDisplayCol = string.Empty;
			m_sBoundCol = string.Empty;
			m_iMaxHeight = -1;
			selectedIndex = -1;
			m_pntMouse = Point.Empty;
			m_fStopMouseMove = true;

			// The dropdown never takes focus, so keyboard input stays with the host editor, which
			// forwards navigation keys.
			this.SetStyle(ControlStyles.Selectable, false);

			// The sub-dividers start as a copy of the row divider lines. Row divider changes come
			// back through LineChanged2 to keep them in step.
			m_dropdownDividers = new GridLines(gridLines);
			gridLines.LineChanged2 += new GridLines.LineChangedHandler(OnRowDividerStyle_PaintLines);

			preserveSplitHeights = false;
			preserveSplitWidths = false;

			// Interactive row resizing is off by default in a dropdown.
			viewManager.ActiveView.AllowRowSizing2 = false;

			// Simple multi-select mode is set here as the dropdown's selection mode.
			multiSelectMode = MultiSelectEnum.Simple;
		}

        internal bool SuppressRowChange
        {
            get
            {
                return m_fNoNotify;
            }

            set
            {
                m_fNoNotify = value;
            }
        }

        /// <summary>
        /// Overridden, Disposes the editor overlay when the dropdown is disposed.
        /// </summary>
        /// <param name="disposing">Flag to indicate whether to dispose the grid.</param>
		protected override void Dispose( bool disposing )
		{
			// The editor overlay is disposed only once, and only on explicit disposal, not from a
			// finalizer.
			if(!isDisposed && disposing)
			{
				if(editorOverlay != null)
				{
					editorOverlay.Dispose();
				}
				
			}
			base.Dispose( disposing );
		}
		
		#region Methods
		internal override void InitializeLayout()
		{

			// At design time with no data source, two placeholder columns at depths 0 and 1 are
			// added so the designer has something to show.
			if(dataSource == null && DesignMode)
			{
				C1DataColumn dColumn = new C1DataColumn();
				dColumn.Depth = 0;
				columnCollection.Add(dColumn);
				dColumn = new C1DataColumn();
				dColumn.Depth = 1;
				columnCollection.Add(dColumn);
			}
			
			// At run time the dropdown starts hidden and is shown only when ShowDropdown places
			// it.
			if(!DesignMode)
			{
				this.Visible = false;
			}
		}
		
		/// <summary>
		/// Applies the header and footer settings to all views of the dropdown.
		/// </summary>
		internal override void ApplyStyles()
		{
			base.ApplyStyles();
			foreach( C1.Win.GaldaTia.BaseGrid.View line in splitCollection ) 
			{
				line.HasColumnHeaders = m_columnHeaders;
				line.HasFooter = m_columnFooters;
			}
			
			viewManager.AdjustAllViews();
			
			Invalidate();
		}

		/// <summary>
		/// Creates the primary <see cref="Split"/> for this control.
		/// </summary>
		/// <returns>The created split.</returns>
		protected internal override C1.Win.GaldaTia.BaseGrid.View CreateView()
		{
			return new DropdownView(this);
		}

		/// <summary>
		/// Build a new <see cref="Split"/> attached to this control
		/// useful for splitting the grid display vertically and
		/// for creating temporary splits
		/// </summary>
		/// <param name="other">Split to copy</param>
		/// <returns>The split being built</returns>
		protected internal override C1.Win.GaldaTia.BaseGrid.View CreateView(C1.Win.GaldaTia.BaseGrid.View other)
		{
			return new DropdownView(other);
		}

		internal override C1DataColumn CreateColumn(System.ComponentModel.PropertyDescriptor dataCol)
		{
			return new C1DropDataColumn(dataCol, this);
		}

		/// <summary>
		/// Create new objects for those ideal styles which may be modified by the designer.
		/// </summary>
		protected override void initializeStyles()
		{
			base.initializeStyles();
		}

		#endregion Methods

		#region Paint
		
		/// <summary>
		/// Overridden, Handles the paint event.
		/// </summary>
		/// <param name="e">Provides data for the paint event.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
		}

		#endregion Paint

		#region Properties

		/// <summary>
		/// Gets the default size of the control.
		/// </summary>
		/// <value><see cref="DefaultSize"/></value>
		protected override Size DefaultSize
		{
			get
			{
				return new Size(100, 150);
			}
		}

		/// <summary>
		/// Lines used for row subdividers in a multi-line grid.
		/// </summary>
		/// <value><see cref="GridLines" /> object.</value>
		internal GridLines RowDividerLines
		{
			get
			{
				return m_dropdownDividers;
			}
		}

		#endregion Properties

		/// <summary>
		/// The sub-divider lines are rebuilt from the row divider whenever it changes, so they
		/// follow its style and width. The sub-divider colour is copied across so it survives the
		/// rebuild.
		/// </summary>
		private void OnRowDividerStyle_PaintLines( object sender, System.EventArgs e )
		{
			Color objectColor = m_dropdownDividers.Color;
			m_dropdownDividers = new GridLines(gridLines);
			m_dropdownDividers.Color = objectColor;
			viewManager.AdjustAllViews();
			Invalidate();
		}

		#region Misc Stuff and Junk

		int System.IComparable.CompareTo(object obj)
		{
			C1TrueDBDropdown objDrop = obj as C1TrueDBDropdown;
			// obj must be another C1TrueDBDropdown, because a null result from the cast throws.
			// Ordering is by Name.
			return this.Name.CompareTo(objDrop.Name);
		}


		#endregion Misc Stuff and Junk

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating the ability to move columns.
		/// </summary>
		/// <value>If a value of <b>True</b> is set, the end user can drag and drop columns on the grid and move them to new positions.</value>
		/// <remarks>
		/// If AllowColMove is True, then the end user can move columns around on your grid with the mouse, 
		/// by clicking the column caption, dragging the header to a new position, and then releasing 
		/// the mouse button.
		/// 
		/// Setting this property is equivalent to setting the AllowColMove property of all 
		/// the grid's splits to the same value.
		/// </remarks>
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.AllowColMove", "Gets or sets a value indicating the ability to move columns.")]
		public bool AllowColMove
		{
			get
			{
				return viewManager.ActiveView.AllowColumnDrag;
			}
			set
			{
				foreach(Split line in splitCollection)
				{
					line.AllowColMove = value;
				}
			}
		}

		/// <summary>
		/// Value indicating the ability to select columns.
		/// </summary>
		/// <value>If a value of <B>True</B> is assigned, end user can select a column or range of columns with the mouse or the keyboard.</value>
		/// <remarks>
		/// Setting the AllowColSelect property is equivalent to setting the AllowColSelect property for all the grid's splits to the same value.
		/// </remarks>
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.AllowColSelect", "Value indicating the ability to select columns.")]
		public bool AllowColSelect
		{
			get
			{
				return viewManager.ActiveView.AllowHeaderClick;
			}
			set
			{
				foreach(Split line in splitCollection)
				{
					line.AllowColSelect = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether dropdown resizing is allowed.
		/// </summary>
		/// <value>If <B>true</B>, allows resizing of dropdown.</value>
		/// <remarks>
		/// If set to False, the end user cannot resize the dropdown.
		/// </remarks>
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.AllowSizing", "Gets or sets a value indicating whether dropdown resizing is allowed.")]
		[DefaultValue(false)]
		public bool AllowSizing
		{
			get; set;
		}

		/// <summary>
		/// How interactive row resizing is performed.
		/// </summary>
		/// <value>0 for no sizing, 1 for normal row sizing, 2 for equal row sizing (all rows forced to be same height as the row being sized).</value>
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.AllowRowSizing", "How interactive row resizing is performed.")]
		public RowSizingEnum AllowRowSizing
		{
			get{return viewManager.ActiveView.RowSizing;}
			set{viewManager.ActiveView.RowSizing = value;}
		}

		/// <summary>
		/// Whether the dropdown uses the OddRowStyle for odd-numbered rows and EvenRowStyle for even-numbered rows.
		/// </summary>
		/// <value>Boolean value indicating whether alternating colors are in effect.</value>
		[C1Category("Appearance")]
		[C1Description("C1TrueDBDropdown.AnchorRightColumn", "Whether the dropdown uses the OddRowStyle for odd-numbered rows and EvenRowStyle for even-numbered rows.")]
		public bool AlternatingRows
		{
			get
			{
				return pendingLayout;
			}
			set
			{
				pendingLayout = value;
				viewManager.SetAllowUpdates( value );
				Invalidate();
			}
		}

		/// <summary>
		/// Specifies a <see cref="Bookmark"/> to navigate the grid.
		/// </summary>
		/// <value>The <see cref="Bookmark"/>.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Bookmark 
		{
			get
			{
				if(boundRowSource != null)
				{
					return boundRowSource.Position;
				}
				return -1;
			}
			set
			{
				if(boundRowSource != null)
				{
					boundRowSource.Position = value;
				}
			}
		}

		/// <summary>
		/// Value indicating the current column.
		/// </summary>
		/// <value>The index of the currently active column.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Col
		{
			get
			{
				return viewManager.ActiveView.CurrentColumn;
			}
			set
			{
				viewManager.ActiveView.SelectColumn( value, true);
			}
		}

		/// <summary>
		/// Visibility of column footers.
		/// </summary>
		/// <value>If True, caption footers for each DataColumn object are visible in the grid.</value>
		/// <remarks>
		/// The ColumnFooters property adds footers to the bottom of the column component(s) 
		/// in the grid.
		/// </remarks>
		[DefaultValue(false)]
		[C1Category("Appearance")]
		[C1Description("C1TrueDBDropdown.ColumnFooters", "Visibility of column footers.")]
		public bool ColumnFooters
		{
			get
			{
				return m_columnFooters;
			}
			set
			{
				if( m_columnFooters != value )
				{
					m_columnFooters = value;
					foreach(C1.Win.GaldaTia.BaseGrid.View line in splitCollection)
					{
						line.HasFooter = value;
					}
					viewManager.AdjustAllViews();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Height of column captions.
		/// </summary>
		/// <value>Height of column captions given in pixels.</value>
		[C1Category("Appearance")]
		[C1Description("C1TrueDBDropdown.ColumnCaptionHeight", "Height of column captions.")]
		public int ColumnCaptionHeight
		{
			get
			{
				return viewManager.ActiveView.CellHeight;
			}
			set
			{
				if( viewManager.ActiveView.CellHeight != value )
				{
					// 0 means automatic. The caption height becomes the caption font height plus 4
					// px of padding.
					if( value == 0 )
					{
						viewManager.ActiveView.CellHeight = viewManager.ActiveView.CaptionStyle3.Font.Height + 4;
					}
					else
					{
						viewManager.ActiveView.CellHeight = value;
					}
					viewManager.ActiveView.RecalculateLayout( false);
					
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Height of column footers.
		/// </summary>
		/// <value>Height of column footers given in pixels.</value>
		[C1Category("Appearance")]
		[C1Description("C1TrueDBDropdown.ColumnFooterHeight", "Height of column footers.")]
		public int ColumnFooterHeight
		{
			get
			{
				return viewManager.ActiveView.CaptionHeight2;
			}
			set
			{
				if( viewManager.ActiveView.CaptionHeight2 != value )
				{
					// 0 means automatic. The footer height becomes the footer font height plus 4
					// px of padding.
					if( value == 0 )
					{
						viewManager.ActiveView.CaptionHeight2 = viewManager.ActiveView.CaptionStyle2.Font.Height + 4;
					}
					else
					{
						viewManager.ActiveView.CaptionHeight2 = value;
					}

					viewManager.ActiveView.RecalculateLayout( false);
					
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Visibility of column headers
		/// </summary>
		/// <value>If True, column headers are visible in the grid.</value>
		/// <remarks>
		/// If the caption of a column is empty, no caption will appear.
		/// </remarks>
		[DefaultValue(true)]
		[C1Category("Appearance")]
		[C1Description("C1TrueDBDropdown.ColumnHeaders", "Visibility of column headers.")]
		public bool ColumnHeaders
		{
			get
			{
				return m_columnHeaders;
			}
			set
			{
				if( m_columnHeaders != value )
				{
					// Each view is updated before the field is stored. ApplyStyles later reapplies
					// the stored value to every view.
					foreach(C1.Win.GaldaTia.BaseGrid.View line in splitCollection)
					{
						line.HasColumnHeaders = value;
					}
					m_columnHeaders = value;
					viewManager.AdjustAllViews();
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Gets the collection of <see cref="C1DataColumn"/> objects.
		/// </summary>
		/// <value>The collection of <see cref="C1DataColumn"/> objects.</value>
		[C1Category("Data")]
		[C1Description("C1TrueDBDropdown.Columns", "Gets the collection of C1DataColumn objects.")]
		[Editor(typeof(ColumnCollectionEditor), typeof(UITypeEditor))]
		public C1DataColumnCollection Columns
		{
			get
			{
				return columnCollection;
			}
		}

		/// <summary>
		/// The collection of <see cref="C1DisplayColumn"/> objects.
		/// </summary>
		/// <value>The collection of <see cref="C1DisplayColumn"/> objects.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[C1Description("C1TrueDBDropdown.DisplayColumns", "The collection of C1DisplayColumn objects.")]
		public C1DisplayColumnCollection DisplayColumns
		{
			get
			{
				return viewManager.ActiveView.DisplayColumns2;
			}
		}

		/// <summary>
		/// Sets/returns the visibility of the current cell
		/// </summary>
		/// <value>If True, the current cell is visible.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[C1Description("C1TrueDBDropdown.CurrentCellVisible", "Sets/returns the visibility of the current cell")]
		public bool CurrentCellVisible
		{
			get
			{
				return ((Split)viewManager.ActiveView).CurrentCellVisible;
			}
			set
			{
				// Only true is passed on to the splits. Setting false has no effect.
				if(value)
				{
					foreach(Split line in splitCollection)
					{
						line.CurrentCellVisible = true;
					}
				}

			}
		}

		/// <summary>
		/// Name of the column in the grid's data source
		/// </summary>
		/// <value><see cref="DataField"/> contains the name of the column in the grid's data source to which a given column is bound. </value>
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(UITypeEditor)), DefaultValue(""), C1Category("Data"), 
			System.Obsolete("Use ValueMember property instead"),
			Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public string DataField
		{
			get{return m_sBoundCol;}
			set
			{
				m_sBoundCol = value;
				if(value==null)
				{
					m_sBoundCol=string.Empty;				
				}
			}
		}

		/// <summary>
		/// Name of the column in the grid's data source
		/// </summary>
		/// <value><see cref="ValueMember"/> contains the name of the column in the grid's data source to which a given column is bound. </value>
		/// <remarks>
		/// The <see cref="ValueMember"/> property is set at design time or at run time to a specific field in the 
		/// dropdown's data source and is also the field that is changed when selecting a new value from the dropdown 
		/// - when the <see cref="ValueTranslate"/> property is False.
		/// </remarks>
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(UITypeEditor)), DefaultValue("")]
		[C1Category("Data")]
		[C1Description("C1TrueDBDropdown.ValueMember", "Background color of the dead area in the grid")]
		public string ValueMember
		{
			get { return m_sBoundCol; }
			set
			{
				m_sBoundCol = value;
				if (value == null)
				{
					m_sBoundCol = string.Empty;
				}
			}
		}

		/// <summary>
		/// Background color of the dead area in the grid
		/// </summary>
		/// <value>Any valid <see cref="Color"/></value>
		[Browsable(false), System.Obsolete("Use the BackColor property"), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[C1Category("Appearance")]
		[C1Description("C1TrueDBDropdown.DeadAreaBackColor", "Background color of the dead area in the grid")]
		public Color DeadAreaBackColor
		{
			get
			{
				return this.BackColor;
			}
			set
			{
				this.BackColor = value;
			}
		}

		/// <summary>
		/// Default width for all grid columns.
		/// </summary>
		/// <value>Default width for all grid columns given in pixels.</value>
		[DefaultValue(0)]
		[C1Category("Appearance")]
		[C1Description("C1TrueDBDropdown.DefColWidth", "Default width for all grid columns.")]
		public int DefColWidth 
		{
			get{return lastRowIndex;}
			set{lastRowIndex = value;}
		}

		/// <summary>
		/// Width of the dropdown.
		/// </summary>
		/// <value>Width of the dropdown.</value>
		/// <remarks>
		///    <list type="table">
		///    <listheader>
		///    <item>This property can be set to any of the following values:</item>
		///    </listheader>
		///    <item>
		///    <term>Default</term>
		///    <description>The width of the dropdown is left unchanged.</description>
		///    </item>
		///    <item>
		///    <term>Column</term>
		///    <description>The width of the dropdown is determined by the width of the column in which the dropdown is opened. </description>
		///    </item>
		///    </list>
		///    </remarks>
		[DefaultValue(DropdownWidthEnum.Default)]
		[C1Category("Appearance")]
		[C1Description("C1TrueDBDropdown.DropdownWidth", "Width of the dropdown.")]
		public DropdownWidthEnum DropdownWidth
		{
			get { return m_eDropdownWidth; }
			set { m_eDropdownWidth = value; }
		}
		
		/// <summary>
		/// Value that determines how the grid displays rows below the last data row.
		/// </summary>
		/// <value>If True, empty rows are displayed in grid below the last data row.</value>
		[DefaultValue(false)]
		[C1Category("Display")]
		[C1Description("C1TrueDBDropdown.EmptyRows", "Value that determines how the grid displays rows below the last data row.")]
		public bool EmptyRows
		{
			get
			{
				return emptyRows;
			}
			set
			{
				if( emptyRows != value )
				{
					emptyRows = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Style object that controls the appearance of an even-numbered row.
		/// </summary>
		/// <value><see cref="Style"/> object used by <see cref="C1TrueDBDropdown"/>.</value>
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.EvenRowStyle", "Style object that controls the appearance of an even-numbered row.")]
		public Style EvenRowStyle
		{
			get
			{
				return evenRowStyle;
			}
			set
			{
				evenRowStyle = value;
			}
		}

		/// <summary>
		/// Extends the right column to the right edge of the controls when all columns are visible
		/// </summary>
		/// <value>If True, the right column extends to the right edge of the control.</value>
		[DefaultValue(false)]
		[C1Category("Display")]
		[C1Description("C1TrueDBDropdown.ExtendRightColumn", "Extends the right column to the right edge of the controls when all columns are visible")]
		public bool ExtendRightColumn
		{
			get
			{
				return viewManager.ActiveView.HasSplitColumns;
			}
			set
			{
				foreach(C1.Win.GaldaTia.BaseGrid.View line in splitCollection)
				{
					line.HasSplitColumns = value;
				}
				viewManager.AdjustAllViews();
				Invalidate();
			}
		}

		/// <summary>
		/// value indication whether the FetchRowStyle event will be raised.
		/// </summary>
		/// <value>If True, <see cref="FetchRowStyle"/> event is enabled.</value>
		/// <remarks>
		/// The FetchRowStyle event enables you to set the Style property of the FetchRowStyleEventArgs 
		/// to a particular Style to display the cell at the specified row and column with the Style specified.
		/// 
		/// Note that this event will only fire when FetchRowStyles is True.
		/// </remarks>
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.FetchRowStyles", "Value indicating whether the FetchRowStyle event will be raised.")]
		public bool FetchRowStyles
		{
			get
			{
				return viewManager.ActiveView.AllowRowSizing3;
			}
			set
			{
				foreach(C1.Win.GaldaTia.BaseGrid.View line in splitCollection)
				{
					line.AllowRowSizing3 = value;
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Gets/sets which row appears at the top of the split
		/// </summary>
		/// <value>Returns the absolute index of the row appearing at the top of the split/control, or sets the row that will appear at the top of the split/control when this property is set.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FirstRow
		{
			get
			{
				return ((Split)viewManager.ActiveView).FirstRow;
			}
			set
			{
				foreach(Split line in splitCollection)
				{
					line.FirstRow = value;
				}
			}
		}
		
		/// <summary>
		/// Style object that controls the appearance of column footers.
		/// </summary>
		/// <value><see cref="Style"/> object applied to column footers.</value>
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.FooterStyle", "Style object that controls the appearance of column footers.")]
		public Style FooterStyle
		{
			get
			{
				return footerStyle;
			}
			set
			{
				footerStyle = value;
			}
		}

		/// <summary>
		/// Style object that controls the appearance of the grids column headers.
		/// </summary>
		/// <value><see cref="Style"/> Object that affects column headers.</value>
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.HeadingStyle", "Style object that controls the appearance of the grids column headers.")]
		public Style HeadingStyle
		{
			get
			{
				return headingStyle;
			}
			set
			{
				headingStyle = value;
			}
		}

		/// <summary>
		/// Style object that controls the appearance of a highlighted row.
		/// </summary>
		/// <value><see cref="Style"/> Object that affects highlighted row.</value>
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.HighLightRowStyle", "Style object that controls the appearance of a highlighted row.")]
		public Style HighLightRowStyle
		{
			get
			{
				return highlightRowStyle;
			}
			set
			{
				highlightRowStyle = value;
			}
		}

		/// <summary>
		/// Value indicating whether the control should resize to avoid showing partial items.
		/// </summary>
		/// <value>The IntegralHeight property determines whether the control should resize when its height is truncating an entry.</value>
		[DefaultValue(false), C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.IntegralHeight", "Value indicating whether the control should resize to avoid showing partial items.")]
		public bool IntegralHeight
		{
			get
			{
				return m_fIntegralHeight;
			}
			set
			{
				m_fIntegralHeight = value;
			}
		}

		/// <summary>
		/// Layout file name used for loading of saving layouts.
		/// </summary>
		/// <value>The name of the file from which the layout should be loaded/saved.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string LayoutFileName
		{
			get
			{
				return "";
			}
			set
			{
			}
		}

		/// <summary>
		/// Current layout name for the grid.
		/// </summary>
		/// <value>Current layout name for the grid; an empty string if no layout applied.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string LayoutName
		{
			get
			{
				return "";
			}
			set
			{
			}
		}

		/// <summary>
		/// Current layout URL for the grid.
		/// </summary>
		/// <value>Current layout URL for the grid.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string LayoutURL
		{
			get
			{
				return "";
			}
			set
			{
			}
		}

		/// <summary>
		/// Value indicating the zero based number of columns scrolled to the left in a grid.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int LeftCol
		{
			get
			{
				return viewManager.ActiveView.GetFirstVisibleColumn(false);
			}
			set
			{
				foreach(Split line in splitCollection)
				{
					line.LeftCol = value;
				}
			}
		}

		/// <summary>
		/// Name of the bound column whose values will be displayed inside the dropdown list box.
		/// </summary>
		/// <value>The name of the field whose values are displayed.</value>
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(UITypeEditor)), DefaultValue("")]
		[C1Category("Data")]
		[System.Obsolete("Use DisplayMember property instead.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string ListField
		{
			get{return m_sDisplayCol; }
			set{m_sDisplayCol = value; if(value==null){m_sDisplayCol=string.Empty;}}
		}

		/// <summary>
		/// Name of the bound column whose values will be displayed inside the dropdown list box.
		/// </summary>
		/// <value>The name of the field bound to the column containing text that the drop-down portion of the combobox displays.
		///	The DisplayMember property is a string.</value>
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(UITypeEditor)), DefaultValue("")]
		[C1Category("Data")]
		[C1Description("C1TrueDBDropdown.DisplayMember", "Property used for incremental search.")]
		public string DisplayMember
		{
			get { return m_sDisplayCol; }
			set { m_sDisplayCol = value; if (value == null) { m_sDisplayCol = string.Empty; } }
		}

		/// <summary>
		/// Style object that controls the appearance of an odd-numbered row.
		/// </summary>
		/// <value><see cref="Style"/> object used by <see cref="C1TrueDBDropdown"/>.</value>
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.OddRowStyle", "Style object that controls the appearance of an odd-numbered row.")]
		public Style OddRowStyle
		{
			get
			{
				return oddRowStyle;
			}
			set
			{
				oddRowStyle = value;
			}
		}

		/// <summary>
		/// Value indicating the current row.
		/// </summary>
		/// <value>Returns the absolute index of the current row.  For C1TrueDBDropdown, it sets the current row when this property is set.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int Row
		{
			get
			{
				return viewManager.ActiveView.CurrentRow;
			}
			set
			{
				foreach(Split aView in splitCollection)
				{
					// Every split moves to the row without committing, and then the dropdown view
					// highlights it.
					aView.MoveToRow(value, false);
				}
				tdd.Highlight(value);
			}
		}

		/// <summary>
		/// Style and color of row dividers
		/// </summary>
		/// <value><see cref="GridLines"/> objects that is used to set the style of row divider.</value>
		[C1Category("Appearance")]
		[C1Description("C1TrueDBDropdown.RowDivider", "Style and color of row dividers")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridLines RowDivider
		{
			get
			{
				return gridLines;
			}
			set
			{
				// This compares references, so assigning the same GridLines object again does not
				// repaint.
				if((object)gridLines != (object)value)
				{
					gridLines = value;
					Invalidate();

				}
			}
		}

		/// <summary>
		/// Color of the subrow divider in a multi-line grid
		/// </summary>
		/// <value>Any valid <see cref="Color"/> for displaying subrow dividers.</value>
		[C1Category("Appearance")]
		[C1Description("C1TrueDBDropdown.RowSubDividerColor", "Color of the subrow divider in a multi-line grid")]
		[Browsable(true)]
		public Color RowSubDividerColor
		{
			get
			{
				return m_dropdownDividers.Color;
			}
			set
			{
				if (m_dropdownDividers.Color != value)
				{
					m_dropdownDividers.Color = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Value that determines if rows are highlighted under the mouse.
		/// </summary>
		/// <value>If <B>True</B>, the row under the mouse is highlighted.</value>
		[DefaultValue(true)]
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.RowTracking", "Value that determines if rows are highlighted under the mouse.")]
		public bool RowTracking
		{
			get
			{
				return m_fRowTracking;
			}
			set
			{
				m_fRowTracking = value;
			}
		}

		/// <summary>
		/// Vertical Scroll Bar
		/// </summary>
		/// <value>The vertical scrollbar <see cref="VBar"/> object that the user can scroll in the dropdown.</value>
		[C1Category("ScrollBars")]
		[C1Description("C1TrueDBDropdown.VScrollBar", "Vertical Scroll Bar")]
		public VBar VScrollBar
		{
			get
			{
				if( viewManager.ActiveView != null)
				{
					return viewManager.ActiveView.VerticalBar;
				}
				else
				{	
					return null;
				}
			}
		}

		/// <summary>
		/// Horizontal Scroll Bar
		/// </summary>
		/// <value>The horizontal scrollbar <see cref="HBar"/> object that the user can scroll in the dropdown.</value>
		[C1Category("ScrollBars" )]
		[C1Description("C1TrueDBDropdown.HScrollBar", "Horizontal Scroll Bar")]
		[Browsable(true)]
		public HBar HScrollBar
		{
			get
			{
				if( viewManager.ActiveView != null)
				{
					return viewManager.ActiveView.HorizontalScrollBar;
				}
				else
				{	
					return null;
				}
			}
		}

		/// <summary>
		/// Enables/disables scroll tips
		/// </summary>
		[C1Description("C1TrueDBDropdown.ScrollTips", "Enables/disables scroll tips")]
		[C1Category("Display")]
		public bool ScrollTips
		{
			get{return this.scrollTips;}
			set{this.scrollTips = value;}
		}
		
		/// <summary>
		/// Root <see cref="Style"/> object.
		/// </summary>
		/// <value>Root <see cref="Style"/> object from <see cref="Styles"/> collection.</value>
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.Style", "Root Style object.")]
		public Style Style
		{
			get
			{
				return m_styleNormal;
			}
			set
			{
				m_styleNormal = value;
			}
		}

		/// <summary>
		/// Collection of named <see cref="Style"/> objects.
		/// </summary>
		/// <value>A <see cref="GridStyleCollection"/>  property.</value>
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.Styles", "Collection of named Style objects.")]
		public GridStyleCollection Styles
		{
			get
			{
				return styleCollection;
			}
		}

		/// <summary>
		/// How the grid displays values in a column.
		/// </summary>
		/// <value>If a value of <b>True</b> is set, Value Translation is turned on.</value>
		[DefaultValue(false)]
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.ValueTranslate", "How the grid displays values in a column.")]
		public bool ValueTranslate
		{
			get{return m_fValueTranslate;}
			set{m_fValueTranslate = value;}
		}

		/// <summary>
		/// Value indicating whether string comparisons are case-sensitive.
		/// </summary>
		/// <value>True if a sensitive search is conducted; otherwise, False. Default: False.</value>
		[DefaultValue(false)]
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.CaseSensitive", "True if string comparisons are case-sensitive; otherwise, False. Default: False")]
		public bool CaseSensitive { get; set; }

		/// <summary>
		/// Value indicating the number of visible columns in a split or control.
		/// </summary>
		/// <value>An int.</value>
		[System.ComponentModel.Browsable( false )]
		public int VisibleCols
		{
			get
			{
				return viewManager.ActiveView.VisibleColumnCount2;
			}
		}

		/// <summary>
		/// Value indicating the number of visible rows in a split or control, including partially visible rows.
		/// </summary>
		/// <value>An int.</value>
		[System.ComponentModel.Browsable( false )]
		public int VisibleRows
		{
			get
			{
				// This is the difference between the last and first visible row indices, which
				// together make up the count of shown rows.
				return viewManager.ActiveView.GetLastVisibleRow() - viewManager.ActiveView.GetFirstVisibleRow();
			}		
		}
		#endregion Properties

		#region Cell Styles
		/// <summary>
		/// Adds a cell condition for the current grid.
		/// </summary>
		/// <param name="condition">The condition.</param>
		/// <param name="style">The style.</param>		
		public void AddCellStyle(CellStyleFlag condition, Style style)
		{
			this.m_styleNormal.AddCellCondition(condition, style);
			Invalidate();
		}

		/// <summary>
		/// Adds a regular expression cell condition to the grid
		/// </summary>
		/// <param name="condition">valid cell style condition</param>
		/// <param name="style">valid cell style condition with regular expresion</param>
		/// <param name="regex">Regular expression</param>
		public void AddRegexCellStyle(CellStyleFlag condition, Style style, string regex)
		{
			this.m_styleNormal.AddTextCondition(condition, regex, style);
			Invalidate();
		}


		/// <summary>
		/// Clears the cell using the specified condition.
		/// </summary>
		/// <param name="Condition">The condition.</param>		
		public void ClearCellStyle(CellStyleFlag Condition)
		{
			this.m_styleNormal.RemoveCellCondition(Condition);
			Invalidate();
		}

		/// <summary>
		/// Removes a regular expression cell condition from the grid
		/// </summary>
		[C1Description("C1TrueDBDropdown.ClearRegexCellStyle", "Removes a regular expression cell condition from the grid")]
		public void ClearRegexCellStyle(CellStyleFlag condition)
		{
			// Passing an empty pattern removes the text condition for this flag whatever its
			// expression was.
			this.m_styleNormal.RemoveTextCondition(condition, "");
			Invalidate();
		}

		#endregion

		#region General Methods
		/// <summary>
		/// Removes all <see cref="C1DataColumn"/> or <see cref="C1DisplayColumn"/> objects from <see cref="C1TrueDBDropdown"/>.
		/// </summary>
		public void ClearFields()
		{
			columnCollection.Clear();
		}


		/// <summary>
		/// Returns the zero-based array index of the column which contains the specified coordinates.
        /// <para>-1 is returned if the coordinates given are not within any column.</para>
		/// </summary>
		/// <param name="x">A horizontal coordinate, in pixels, of a location within the grid or the split. </param>
		/// <returns>The column containing given horizontal coordinate.</returns>
		public int ColContaining( int x )
		{
			int iRetval = -1;
			Point pnt = new Point( x, 0);
			// The first split whose hit test succeeds wins. If none match, the last hit test's
			// output is returned.
			foreach( C1.Win.GaldaTia.BaseGrid.View line in splitCollection ) 
			{
				if(line.HitTestColumn(pnt, out iRetval))
				{
					break;
				}
			}
			return iRetval;
		}


		/// <summary>
		/// Returns the zero-based array index of a row containing the specified coordinates.
        /// <para>-1 is returned if the coordinates given are not within any row.</para>
		/// </summary>
		/// <param name="y">A vertical coordinate, in pixels, of a location within the grid or the split. </param>
		/// <returns>The row containing given vertical coordinate.</returns>
		public int RowContaining( int y )
		{
			int iRetval = -1;
			Point pnt = new Point( 0, y);
			// The first split containing the point wins. If none contain it, the last
			// TryGetRowAtPoint's output is returned.
			foreach( C1.Win.GaldaTia.BaseGrid.View line in splitCollection ) 
			{
				if(line.TryGetRowAtPoint(pnt, out iRetval))
				{
					break;
				}
			}
			return iRetval;
		}
		
		/// <summary>
		/// Holds the current column/field layout
		/// </summary>
		[System.Obsolete("Please use SetDataBinding() or Rebind(bool) instead."), EditorBrowsable(EditorBrowsableState.Never)]
		[C1Description("C1TrueDBDropdown.HoldFields", "Holds the current column/field layout")]
		public void HoldFields()
		{
			layoutDirty = true;
		}

		/// <summary>
		/// Reinitializes grid with data from its data source
		/// </summary>
		[C1Description("C1TrueDBDropdown.Rebind", "Reinitializes grid with data from its data source")]
		new public void Rebind(bool holdFields)
		{
			RebuildColumnLayout(holdFields);
		}

		/// <summary>
		/// Reinitializes grid with data from its data source
		/// </summary>
		[System.Obsolete("Use Rebind(boolean holdFields)", false)]
		[C1Description("C1TrueDBDropdown.Rebind", "Reinitializes grid with data from its data source")]
		new public void Rebind()
		{
			RefreshColumnLayout();
		}

		/// <summary>
		/// Scrolls the grid by the specified number of rows and columns.
		/// </summary>
		/// <param name="Cols">scrolls left or right by the specified number of columns</param>
		/// <param name="Rows">scrolls up or down by the specified number of rows</param>
		public void ScrollCtl(int Cols, int Rows)
		{
			ScrollColumns(Cols, Rows);
		}

		#endregion

		#region Events

		#region Grid
		/// <summary>
		/// Occurs when the user has moved a column.
		/// </summary>
		/// <remarks>
		/// If AllowColMove is True, then the end user can move columns around on your
		/// grid with the mouse, by clicking the column caption, dragging the header to a
		/// new position, and then releasing the mouse button.
		/// </remarks>
		[C1Category("Action")]
		[C1Description("C1TrueDBDropdown.ColMove", "Occurs when the user has moved a column.")]
		public event ColMoveEventHandler ColMove;

		/// <summary>
		/// Raises the ColMove event.
		/// </summary>
		protected override void OnColMove( ColMoveEventArgs e )
		{
			if( ColMove != null ) 
			{
				ColMove( this, e );
			}
		}

		/// <summary>
		/// Occurs when the user has resized a column.
		/// </summary>
		/// <remarks>
		/// The ColResize event occurs when the end user resizes a column with the mouse. 
		/// You can use this event to monitor column size changes.
		/// </remarks>
		[C1Category("Action")]
		[C1Description("C1TrueDBDropdown.ColResize", "Occurs when the user has resized a column.")]
		public event ColResizeEventHandler ColResize;

		/// <summary>
		/// Raises the ColResize event.
		/// </summary>
		protected override void OnColResize(ColResizeEventArgs e)
		{
			if( ColResize !=  null )
			{
				ColResize( this, e );
			}
		}

		/// <summary>
		/// Occurs when the grids DataSource has changed.
		/// </summary>
		[C1Category("Data")]
		[C1Description("C1TrueDBDropdown.DataSourceChanged", "Occurs when the grids DataSource has changed.")]
		public event System.EventHandler DataSourceChanged;

		/// <summary>
		/// Raises the DataSourceChanged event.
		/// </summary>
		protected override void OnDataSourceChanged(EventArgs e)
		{
			if ( null != DataSourceChanged )
			{
				DataSourceChanged( this, e );
			}
		}

		/// <summary>
		/// Occurs before the dropdown is opened.
		/// </summary>
		/// <remarks>
		/// Setting Cancel to True will cancel the opening of the dropdown.
		/// </remarks>
		[C1Category("Action")]
		[C1Description("C1TrueDBDropdown.DropDownOpening", "Occurs before the dropdown is opened.")]
		public event CancelEventHandler DropDownOpening;

		/// <summary>
		/// Raises the DropDownOpening event.
		/// </summary>
		protected virtual void OnDropDownOpening(CancelEventArgs e)
		{
			if (DropDownOpening != null)
			{
				DropDownOpening(this, e);
			}
		}

		internal void RaiseDropDownOpening(CancelEventArgs e)
		{
			OnDropDownOpening(e);
		}

		/// <summary>
		/// Occurs when the dropdown is opened.
		/// </summary>
		[C1Category("Action")]
		[C1Description("C1TrueDBDropdown.DropDownOpen", "Occurs when the dropdown is opened.")]
		public event EventHandler DropDownOpen;

		/// <summary>
		/// Raises the DropDownOpen event.
		/// </summary>
		protected virtual void OnDropDownOpen(EventArgs e)
		{
			if (DropDownOpen != null)
			{
				DropDownOpen(this, e);
			}
		}

		/// <summary>
		/// Occurs when the dropdown closes.
		/// </summary>
		[C1Category("Action")]
		[C1Description("C1TrueDBDropdown.DropDownClose", "Occurs when the dropdown closes.")]
		public event EventHandler DropDownClose;

		/// <summary>
		/// Raises the DropDownClose event.
		/// </summary>
		protected virtual void OnDropDownClose(EventArgs e)
		{
			if (DropDownClose != null)
			{
				DropDownClose(this, e);
			}
		}

		/// <summary>
		/// Occurs whenever the grid is about to display a row of data and the FetchRowStyles property is True.
		/// </summary>
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.FetchRowStyle", "Occurs whenever the grid is about to display a row of data and the FetchRowStyles property is True.")]
		public event FetchRowStyleEventHandler FetchRowStyle;

		/// <summary>
		/// Raises the FetchRowStyle event.
		/// </summary>
		protected override void OnFetchRowStyle( FetchRowStyleEventArgs e)
		{
			if( FetchRowStyle !=  null)
			{
				FetchRowStyle( this, e );
			}
		}

		/// <summary>
		/// Occurs when the first displayed row of a control or split is changed.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.FirstRowChange", "Occurs when the first displayed row of a control or split is changed.")]
		public event SplitEventHandler FirstRowChange;

		/// <summary>
		/// Raises the FirstRowChange event.
		/// </summary>
		protected override void OnFirstRowChange(SplitEventArgs e)
		{
			if( FirstRowChange !=  null)
			{
				FirstRowChange( this, e );
			}
		}

		/// <summary>
		/// Occurs when the user clicks on the column footer.
		/// </summary>
		[C1Category("Action" )]
		[C1Description("C1TrueDBDropdown.FootClick", "Occurs when the user clicks on the column footer.")]
		public event ColEventHandler FootClick;

		/// <summary>
		/// Raises the FootClick event.
		/// </summary>
		protected override void OnFootClick( ColEventArgs e)
		{
			if( FootClick !=  null)
			{
				FootClick( this, e );
			}
		}

		/// <summary>
		/// Occurs when the grid is about to display cell data in a column whose NumberFormat
        /// property is set to the string "FormatText Event".
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.FormatText", "Occurs when the grid is about to display cell data in a column whose NumberFormat property is set to the string FormatText Event.")]
		public event FormatTextEventHandler FormatText;

		/// <summary>
		/// Raises the FormatText event.
		/// </summary>
		protected override void OnFormatText( FormatTextEventArgs e)
		{
			if( FormatText !=  null)
			{
				FormatText( this, e );
			}
		}

		/// <summary>
		/// Occurs when the user clicks on the column header.
		/// </summary>
		[C1Category("Action")]
		[C1Description("C1TrueDBDropdown.HeadClick", "Occurs when the user clicks on the column header.")]
		public event ColEventHandler HeadClick;

		/// <summary>
		/// Raises the HeadClick event.
		/// </summary>
		protected override void OnHeadClick( ColEventArgs e)
		{
			if( HeadClick !=  null)
			{
				HeadClick( this, e );
			}
		}

		/// <summary>
		/// Occurs when the first visible column of a grid or split is changed.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.LeftColChange", "Occurs when the first visible column of a grid or split is changed.")]
		public event SplitEventHandler LeftColChange;

		/// <summary>
		/// Raises the LeftColChange event.
		/// </summary>
		protected override void OnLeftColChange(SplitEventArgs e)
		{
			if( LeftColChange !=  null)
			{
				LeftColChange( this, e );
			}
		}

		/// <summary>
		/// Occurs when the focus moves to a different row.
		/// </summary>
		/// <remarks>
		/// Whenever the focus moves to a different row, the RowChange event will occur.
		/// </remarks>
		[C1Category("Focus")]
		[C1Description("C1TrueDBDropdown.RowChange", "Occurs when the focus moves to a different row.")]
		public event System.EventHandler RowChange;

		/// <summary>
		/// Raises the RowChange event.
		/// </summary>
		protected virtual void OnRowChange(EventArgs e)
		{
			if ( null != RowChange )
			{
				RowChange( this, e );
			}
		}

		/// <summary>
		/// Occurs when the user has finished resizing a grid row.
		/// </summary>
		/// <remarks>
		/// By setting Cancel to True, you can cancel the RowResize event.
		/// </remarks>
		[C1Category("Action" )]
		[C1Description("C1TrueDBDropdown.RowResize", "Occurs when the user has finished resizing a grid row.")]
		public event CancelEventHandler RowResize;

		/// <summary>
		/// Raises the RowResize event.
		/// </summary>
		protected override void OnRowResize( CancelEventArgs e )
		{
			if( RowResize != null )
			{
				RowResize( this, e);
			}
		}
		
		/// <summary>
		/// Occurs when the user scrolls the grid.
		/// </summary>
		[C1Category("Action")]
		[C1Description("C1TrueDBDropdown.Scroll", "Occurs when the user scrolls the grid.")]
		public event CancelEventHandler Scroll;

		/// <summary>
		/// Raises the Scroll event.
		/// </summary>
		protected override void On_Scroll(CancelEventArgs e)
		{
			if( Scroll !=  null)
			{
				Scroll( this, e );
			}
		}

		/// <summary>
		/// Occurs when the user selects a different range of rows or columns.
		/// </summary>
		/// <remarks>
		/// By setting Cancel to True, you can cancel the selection.
		/// </remarks>
		[C1Category("Action")]
		[C1Description("C1TrueDBDropdown.SelChange", "Occurs when the user selects a different range of rows or columns.")]
		public event CancelEventHandler SelChange;

		/// <summary>
		/// Raises the SelChange event.
		/// </summary>
		protected override void OnSelChange(CancelEventArgs e)
		{
			if( SelChange !=  null)
			{
				SelChange( this, e );
			}
		}
		
		/// <summary>
		/// Occurs when the grid needs to display the value of a cell in an unbound column.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.UnboundColumnFetch", "Occurs when the grid needs to display the value of a cell in an unbound column.")]
		public event UnboundColumnFetchEventHandler UnboundColumnFetch;

		/// <summary>
		/// Raises the UnboundColumnFetch event.
		/// </summary>
		protected override void OnUnboundColumnFetch(UnboundColumnFetchEventArgs e)
		{
			if( UnboundColumnFetch !=  null)
			{
				UnboundColumnFetch( this, e );
			}
		}

		/// <summary>
		/// Occurs when the user attempts to enter invalid data into a column that is using value lists.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.ValueItemError", "Occurs when the user attempts to enter invalid data into a column that is using value lists.")]
		public event ColEventHandler ValueItemError;

		/// <summary>
		/// Raises the ValueItemError event.
		/// </summary>
		protected override void OnValueItemError(ColEventArgs e)
		{
			if( ValueItemError !=  null)
			{
				ValueItemError( this, e );
			}
		}


		/// <summary>
		/// Occurs whenever the grid has focus and the scrollbar thumb is moved using the mouse.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("C1TrueDBDropdown.FetchScrollTips", "Occurs whenever the grid has focus and the scrollbar thumb is moved using the mouse.")]
		public event FetchScrollTipsEventHandler FetchScrollTips;

		/// <summary>
		/// Raises the FetchScrollTips event.
		/// </summary> 
		/// <param name="e">The event data.</param>
		protected override void OnFetchScrollTips(FetchScrollTipsEventArgs e)
		{
			if ( null != FetchScrollTips )
			{
				FetchScrollTips( this, e );
			}
		}

		#endregion


		#region Property Changed Events
		#region Common

		/// <summary>
		/// Event raised when the BorderColor property has changed.
		/// </summary>
		[C1Description("Common.BorderColorChanged", "Occurs when the BorderColor property has changed.")]
		[C1Category("Property Changed")]
		public event EventHandler BorderColorChanged;

		/// <summary>
		/// Raises the <see cref="BorderColorChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnBorderColorChanged(EventArgs e)
		{
			if (BorderColorChanged != null)
				BorderColorChanged(this, e);
		}
		#endregion

		#endregion
		#endregion

		#region Styles
		/// <summary>
		/// Style object that controls the appearance of the caption area.
		/// </summary>
		/// <value><see cref="Style"/> object applied to the caption area.</value>
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.CaptionStyle", "Style object that controls the appearance of the caption area.")]
		public Style CaptionStyle
		{
			get
			{
				return captionStyle;
			}
			set
			{
				captionStyle = value;
			}
		}

		/// <summary>
		/// Style object that controls the appearance of the RecordSelectors
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.RecordSelectorStyle", "Style object that controls the appearance of the RecordSelectors.")]
		public Style RecordSelectorStyle
		{
			get
			{
			   return recordSelectorStyle;
			}
			set
			{
			   recordSelectorStyle = value;
			}
		}

		/// <summary>
		/// Style object that controls the appearance of the grids hot column headers.
		/// </summary>
		/// <value><see cref="Style"/> Object that affects hot column headers.</value>
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.HeadingHotStyle", "Style object that controls the appearance of the grids hot column headers.")]
		public Style HeadingHotStyle
		{
			get
			{
				return headingHotStyle;
			}
			set
			{
				headingHotStyle = value;
			}
		}

		/// <summary>
		/// Style object that controls the appearance of the RowSelectors.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.RowSelectorStyle", "Style object that controls the appearance of the RowSelectors.")]
		public Style RowSelectorStyle
		{
			get
			{
				return rowSelectorStyle;
			}
			set
			{
				rowSelectorStyle = value;
			}
		}

		/// <summary>
		/// Style object that controls the appearance of the ColumnSelectors
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[C1Category("Styles")]
		[C1Description("C1TrueDBDropdown.ColumnSelectorStyle", "Style object that controls the appearance of the ColumnSelectors.")]
		public Style ColumnSelectorStyle
		{
			get
			{
				return columnSelectorStyle;
			}
			set
			{
				columnSelectorStyle = value;
			}
		}
		#endregion
		#region Internal

		private DropdownView tdd
		{
			get { return viewManager.ActiveView as DropdownView; }
		}

		private string StripDataMemberFromColName(string strCol)
		{
			string ret = strCol;
			// Column names may carry a "DataMember." prefix. It is removed so that they match the
			// bare property names in the descriptors.
			if( DataMember.Length > 0 ) 
			{
				// Replace removes every occurrence of the prefix, not only a leading one.
				ret = ret.Replace(this.DataMember + ".", "");
			}
			return ret;
		}

		private string sDisplayCol
		{
			get
			{
				if( DisplayMember.Length > 0 )
				{
					return StripDataMemberFromColName( DisplayMember );
				}
				else if( columnCollection.Count > 0 )
				{
					// Without a DisplayMember, a column named "Key" is preferred. Otherwise the
					// first column's field is used.
					if( columnCollection.IndexOf("Key") != -1 )
					{
						return this.columnCollection["Key"].DataField;
					}
					return this.columnCollection[0].DataField;
				}
				return string.Empty;
			}
		}

		private string sBoundCol
		{
			get
			{
				if( ValueMember.Length > 0 )
				{
					return StripDataMemberFromColName( ValueMember );
				}
				// Without a ValueMember this indexes column 0 with no count check, so it requires
				// at least one column.
				return columnCollection[0].DataField;
			}
		}

		private PropertyDescriptor DataColumnFromName ( PropertyDescriptorCollection propGrid, string name ) 
		{

			int count = propGrid.Count;
			for(int x = 0; x < count; x = x + 1 ) 
			{
				// Column names are compared without regard to case. When several names differ only
				// in case, the first one wins.
				if( name.ToUpper() == propGrid[x].Name.ToUpper() )
				{
					return propGrid[x];
				}
			}

			return null;

		}

		private int SearchRowList( string searchStr, bool FromTop, string col)
		{
			PropertyDescriptor desc = null;

			// Only the top descriptor level is searched. A dropdown with no descriptor levels
			// always returns -1.
			if( descriptorLevels.Count > 0 )
			{
				PropertyDescriptorCollection ps = descriptorLevels[0].Descriptors;
				desc = DataColumnFromName( ps , col ); 
			}
			if( desc == null ) 
			{
				return -1;
			}
			int tdbRetVal = -1;
			// Both the search string and each cell value are upper-cased unless CaseSensitive is
			// set, so the comparison ignores case by default.
			searchStr = this.CaseSensitive ? searchStr : searchStr.ToUpper(); //search string for searching
			
			// An empty search string or column name matches nothing and returns -1, even though
			// every value would start with "".
			if( col != "" && searchStr != "")
			{
				int rowCount = CursorKind();
				for( int i = 0; i < rowCount; i++ ) 
				{
					string strVal = GetCellValueByDescriptor(i, desc).ToString();
					strVal = this.CaseSensitive ? strVal: strVal.ToUpper();
					// With FromTop the match is a prefix match, so "ab" matches "Abc". Otherwise
					// the whole value must be equal. The first matching row wins.
					if( (FromTop && strVal.StartsWith(searchStr)) ||
						(!FromTop && strVal == searchStr) ) 
					{
						tdbRetVal = i;
						break;
					}
				}
			}
			return tdbRetVal;
		}

		private int CloseMatch(string searchStr, bool FromTop, bool useBoundColumn)
		{
			string col = useBoundColumn ? sBoundCol : sDisplayCol;

			return SearchRowList( searchStr, FromTop, col);
		}

		/// <summary>
		/// This function allows the caller to
		/// retrieve the current index.  It is useful
		/// when a dropdown needs to track the index
		/// independently of the C1TrueDBDropdown row
		/// currency. 
		/// </summary>
		public int GetCurrentSelIndex()
		{
			return selectedIndex;
		}

		internal string GetValueFromText(string strActual)
		{
			if(DisplayMember.Length > 0)
			{
				// This finds the row whose display text exactly equals the given text and returns
				// that row's bound value. It returns an empty string without a DisplayMember or
				// when nothing matches.
				int bookmark = this.SearchRowList(strActual, false, sDisplayCol);				
				if(bookmark >= 0)
				{
					return GetData(bookmark, this.columnCollection[sBoundCol], -1).ToString();
				}
			}
			return "";
		}


		internal string GetTextAtRow(int bookmark)
		{
			// A negative bookmark or an empty DisplayMember returns an empty string. The text is
			// read from the bound column.
			if(DisplayMember.Length > 0 && bookmark >= 0)
			{
				return GetData(bookmark, this.columnCollection[sBoundCol], -1).ToString();
			}
			return "";
		}


		internal string GetCurrentText()
		{
			return GetTextAtRow(selectedIndex);
		}


		internal string GetValueForText(string strText)
		{
			if(ValueMember.Length > 0)
			{
				string ret = "";
				string formerFilter = "";
				System.Data.DataView dc = GetDataView();
				if(dc != null)
				{
					formerFilter = dc.RowFilter;
				}
				// Any DataView row filter is cleared during the lookup so that rows hidden by the
				// filter can still be found, and the filter is put back afterwards.
				if(formerFilter != "")
				{
					dc.RowFilter = "";
				}
				// This searches the value column for an exact match and returns the display text
				// of that row, the reverse of GetValueFromText.
				int bookmark = this.SearchRowList(strText, false, sBoundCol);
				if(bookmark >= 0)
				{
					ret = GetData(bookmark, this.columnCollection[sDisplayCol], -1).ToString();
				}
				if(formerFilter != "")
				{
					dc.RowFilter = formerFilter;
				}
				return ret;
			}
			return "";
		}


		internal string GetSelectedValue()
		{
			// selectedIndex -1 means nothing is selected, and the result is then the empty string.
			if ( selectedIndex == -1 )
			{
				return "";
			}
			// With ValueTranslate on, or with no ValueMember, the display column's text is
			// returned instead of the bound value.
			if ( ValueMember.Length > 0 && !this.ValueTranslate)
			{
				return GetData(selectedIndex, this.columnCollection[sBoundCol], -1).ToString();
			}
			return GetData(selectedIndex, this.columnCollection[sDisplayCol], -1).ToString();
		}


		internal Point ShowDropdown( Rectangle parentRect, string text, IStateful owner, bool updateSelection )
		{

			m_owner = owner;

			// Every opening starts with no selection. GetSelectedValue returns an empty string
			// until a row is chosen.
			selectedIndex = -1;
            
			// Suppress mouse tracking until the pointer really moves. Otherwise the row that
			// happens to lie under a stationary cursor would be highlighted as the popup appears.
			m_fStopMouseMove = true;
			m_pntMouse = Point.Empty;

			// restore height if it's been changed by
			// IntegralHeight property in a prior call

            if (m_iMaxHeight != -1)
            {
                this.Height = m_iMaxHeight;
            }
			else
			{
				m_iMaxHeight = Height;
			}

			// In Column mode the width follows the host cell's width on every opening. In Default
			// mode the width is left as it is.
			if (m_eDropdownWidth == DropdownWidthEnum.Column)
			{
				Width = parentRect.Width;
			}

			// Layout has to be refreshed here, after the width and height are restored, because
			// the scroll bar visibility and header height read next depend on it.
			UpdateClientArea();
			viewManager.LayoutSplits(clientArea);
			viewManager.AdjustAllViews();
			// Row pitch is the row height plus one divider line. For example, 18 px rows with a 1
			// px divider give a 19 px pitch, and every later height calculation uses this figure.
			int rowHeight = rowHeightPx + RowDivider.LineWidth;
			int adjustment = 0;
			if (viewManager.ActiveView.HorizontalScrollBar.VisibleSet)
			{
				adjustment = viewManager.ActiveView.HorizontalScrollBar.Height;
			}
			if (ColumnHeaders)
			{
				adjustment += viewManager.ActiveView.CellHeight;
			}

			int captionHeight = string.IsNullOrEmpty(this.Caption) ? 0 : this.CaptionHeight;
           
			// This is how many whole rows fit below the scroll bar, the column header and the
			// caption. For example, a client height of 150 with 20 px of adjustment, no caption
			// and a 19 px pitch gives 130 / 19 = 6 rows. Integer division drops any partial row.
			int maxShown = (ClientSize.Height - adjustment - captionHeight) /rowHeight;
			// Clamp to at least one row, so that a very short dropdown still sizes to show one row
			// instead of zero or a negative count.
			if( maxShown < 1 ) 
			{
				maxShown = 1;
			}

			// -1 means the height is left alone. Any other value is the number of rows the client
			// area is resized to hold.
			int realRowCount = -1;
			int recordCount = CursorKind();

			// An explicit requested row count takes priority over IntegralHeight, which trims the
			// height to the whole rows that fit.
			if( requestedVisibleRows != -1 ) 
			{
				realRowCount = requestedVisibleRows;
			}
			else if(IntegralHeight)
			{
				realRowCount = maxShown;
			}

			// This is the height needed to show every record with no empty space.
			int newHeight = adjustment + captionHeight + rowHeight*recordCount ;

			// only resize height when needed.
			if(ClientSize.Height > newHeight)
			{
				realRowCount = recordCount;
			}

			if (realRowCount != -1  )
			{
				// Client size must be set before UpdateClientArea so that the view's client
				// rectangle and column widths are recomputed from the new height.
				SetClientSizeCore( ClientSize.Width, captionHeight + adjustment + rowHeight*realRowCount);
				UpdateClientArea();
				viewManager.ActiveView.ClientRect = clientArea;
				viewManager.AdjustAllViews();
			}

			// The returned point is (left, top) for placement. topVal holds the horizontal
			// position despite its name, and screenBottom holds the vertical position.
			int topVal = parentRect.X;
			int screenBottom = parentRect.Bottom;
			Rectangle screenRect = System.Windows.Forms.SystemInformation.VirtualScreen;
			Rectangle dropRect = new Rectangle(parentRect.X, parentRect.Top, this.Width, this.Height);

			// If Control goes off of the screen envelope, adjust for resizing too
			if ( !screenRect.Contains( dropRect ) )
			{
				// Adjust up 
				if ( dropRect.Bottom > screenRect.Bottom )
				{
					// If the list would run past the bottom of the screen, place it above
					// parentRect.Top instead, moving it up by its own height.
					screenBottom = dropRect.Top - this.Height;
				}

				// Adjust Right/Left
				if ( dropRect.Left < screenRect.Left )
				{
					topVal = screenRect.Left;
				}
				// The right-edge check runs after the left-edge check, so a dropdown wider than
				// the screen ends up aligned to the right edge.
				if ( dropRect.Right > screenRect.Right )
				{
					topVal = screenRect.Right - this.Width;
				}
			}

			// Capture the row before the text lookup so that RowChange fires only when the lookup
			// actually moved the row.
			int currentRow = Row;
			if (updateSelection)
			{
				// Move the list box to whatever is in the dropdown
				SelectItemByText( text, false, true );
			}
			viewManager.AdjustAllViews();
			// DropDownOpen is raised before RowChange, so opening handlers see the new selection
			// before any RowChange handlers run.
			OnDropDownOpen(new EventArgs());
			if (currentRow != Row)
			{
				this.OnRowChange(new EventArgs());
			}
			return new Point( topVal, screenBottom );
		}

		private void MovingSelection()
		{
			// The owner is null until the first ShowDropdown, so closing before any opening
			// notifies no one.
			if ( m_owner != null )
			{
				m_owner.Reset();
			}
		}
		/// <summary>
		///  Hides the dropdown and notifies the owner of the selection if required.
		/// </summary>
		internal void CloseDropdown( bool completeChange = false, bool raiseOnRowChange = false)
		{
			// Nothing happens when the dropdown is already hidden, so DropDownClose never fires
			// twice for one opening.
			if( Visible )
			{
				this.Hide();
				OnDropDownClose(new EventArgs());
				// This reads as (completeChange && !m_fNoNotify) || (!completeChange &&
				// raiseOnRowChange). The owner is reset on a completed change unless notifications
				// are suppressed, or on an incomplete close when a row change was asked for.
				if( completeChange && !m_fNoNotify || !completeChange && raiseOnRowChange)
				{
					MovingSelection();
				}
			}
		}

		/// <summary>
		/// This function is the main method used to advance the datasource
		/// after the positioning of the dropdown list.
		/// </summary>
		internal bool SelectItemByText( string newText, bool fromTop, bool useBoundColumn)
		{
			int currentRow = Row;
			// A result of -1 means no match. MoveToRowAndCommit and Highlight are still called
			// with -1, and the Row property is only set for a real match.
			int iMatch = this.CloseMatch( newText, fromTop, useBoundColumn );
			MoveToRowAndCommit(iMatch);
			// Highlights the match.
			tdd.Highlight(iMatch);

			if(iMatch > -1)
			{
				this.Row = iMatch;
			}

			// RowChange is raised here only for prefix (fromTop) searches. Exact-match callers
			// such as ShowDropdown raise it themselves.
			if(fromTop && (currentRow != Row))
			{
				this.OnRowChange(new EventArgs());
			}

			return !(iMatch == -1); 
		}

		private int SearchRowList1(string searchStr, PropertyDescriptor desc, bool fromTop, int start, int stop)
		{
			for(int i = start; i < stop; i++)
			{
				string strVal = GetCellValueByDescriptor(i, desc).ToString();
				if(fromTop && strVal.ToUpper().StartsWith(searchStr)||
					!fromTop && strVal.ToUpper() == searchStr)
				{
					return i;
				}
			}
			return -1;
		}

		private int PartialMatch(string searchString, bool fromTop)
		{
			string searchStr;
			string colName;
			colName = sDisplayCol;

			PropertyDescriptor desc = null;

			if( descriptorLevels.Count > 0 )
			{
				PropertyDescriptorCollection ps = descriptorLevels[0].Descriptors;
				desc = DataColumnFromName( ps , colName ); 
			}
			if( desc == null ) 
			{
				return -1;
			}
			
			int tdbRetVal = -1;
			
			// PartialMatch always upper-cases and ignores the CaseSensitive setting, unlike
			// SearchRowList.
			searchStr = searchString.ToUpper(); //search string for searching
			if( colName != "" &&
				searchStr != "")
			{

				int currentIndex = GetCurrentSelIndex();
				int rowCount = CursorKind();

				// Searching starts at the row after the current selection and wraps around to the
				// top. Typing the same prefix again therefore moves to the next matching row. For
				// example, with the selection at row 3 of 10, rows 4 to 9 are searched first, then
				// rows 0 to 3.
				tdbRetVal = SearchRowList1(searchStr, desc, fromTop, currentIndex+1, rowCount);
				
				if(tdbRetVal < 0)
				{
					// No current match is found, so search from the top
					tdbRetVal = SearchRowList1(searchStr, desc, fromTop, 0, currentIndex+1);
				}
			}
			return tdbRetVal;
		}

		internal bool SelectRowByText(string searchStr, bool fromTop)
		{
			// Find a row that matches the searchStr, then highlight it.
			int tdbRowPos = this.PartialMatch(searchStr, fromTop);

			MoveToRowAndCommit(tdbRowPos);
			tdd.Highlight(tdbRowPos);

			// Every prefix search raises RowChange, even when the match is the row that was
			// already selected.
			if(fromTop)
			{
				this.OnRowChange(new EventArgs());
			}
			
			// Return the current result		
			return !(tdbRowPos == -1);
		}

		internal void HandleNavigationKey(Keys e)
		{
			KeyEventArgs keys = new KeyEventArgs(e);

			// The navigation starts from the dropdown's own selection, not the grid's current row,
			// since the two can differ after typing.
			int row = selectedIndex;

			// No current selection and down arrow - select the first row.
			if(row < 0 && e == Keys.Down)
			{
				row = 0;
			}
			else
			{
				// Key mapping	
				viewManager.ActiveView.HandleKeyDown(keys);
				row = this.viewManager.ActiveView.CurrentRow;
			}

			// SelChange fires only on the first selection after opening, when there was no
			// previous selection.
			bool fireEvent = (this.selectedIndex < 0);
			if(this.selectedIndex != row)
			{
				tdd.Highlight(row);
				if(fireEvent)
				{
					CancelEventArgs e2 = new CancelEventArgs();
					RaiseSelChange(e2);
				}
				// SuppressRowChange stops the owner from being reset, but RowChange is still
				// raised.
				if(!SuppressRowChange)
				{
					// This requires ShowDropdown to have set m_owner first, because there is no
					// null check here.
					m_owner.Reset();
				}
				this.OnRowChange(new EventArgs());
			}
		}

		internal void AutoCompleteText(EmbeddedEditorHost xtea)
		{
			// Guard against re-entry. Setting xtea.Text below can call back into this method
			// through the text-changed handling.
			if( updatingText )
			{
				return;
			}
			string text = xtea.Text;
            if( this.SelectItemByText(text, true, false) )
            {
				updatingText = true;

				string value = this.GetSelectedValue();
                xtea.Text = value;
                // The typed part stays unselected and the completed remainder is selected, so
                // further typing replaces it. For example, typing "ab" that matches "abcd" gives
                // SelectionStart 2 and SelectionLength 4. The length counts the full value, so the
                // selection reaches past the end of the text, and the end position is clamped.
                xtea.SelectionStart = text.Length;
                xtea.SelectionLength = value.Length;

				updatingText = false;
                this.OnRowChange(new EventArgs());
            }

		}

		/// <summary>
		/// Internal method called whenever the mouse is moved on the dropdown
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			if( this.RowTracking )
			{
				if( !m_fStopMouseMove )
				{
					tdd.HighlightAt(e.X, e.Y);
				}
				else
				{
					// Don't highlight until the Mouse is definitely
					// moved after the popup.
					if( m_pntMouse == Point.Empty)
					{
						m_pntMouse = e.Location;
					}
					if( m_pntMouse != e.Location)
					{
						m_fStopMouseMove = false;
					}
				}
			}
		}		

		/// <summary>
		/// Custom MouseDown event.
		/// </summary>
		/// <param name="e">The mouse event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Capture the row before base handling, because the base mouse-down may move the
			// current row.
			int currentRow = Row;
			
			base.OnMouseDown (e);
			// Clicks outside rows, such as on headers or scroll bars, do nothing here. A blocked
			// mouse-down also does nothing.
			if(tdd.HitTestRow(e.X, e.Y) && !m_fMouseDownBlocked)
			{
				// The mouse-up is simulated straight away, so one click on a row completes the
				// selection and closes the list without waiting for the real button release.
				base.OnMouseUp(e);
				// selectedIndex 0 also raises the events, since clicking the first row may leave
				// Row unchanged and would otherwise go unreported.
				if(currentRow != Row || selectedIndex == 0)
				{
					CancelEventArgs e2 = new CancelEventArgs();
					RaiseSelChange(e2);
					OnRowChange(new EventArgs());
				}
				// The dropdown is closed without owner notification, then the owner is reset
				// explicitly. The owner is reset exactly once whatever CloseDropdown decides.
				CloseDropdown(false, false);
				MovingSelection();
			}
		}

		internal void CommitFirstItem() 
		{
			((SelectableEntry[])DataSource)[0].Selected = true;
			CloseDropdown(false, false);
			MovingSelection();
		}

		internal void CloseWithoutSelection()
		{
			CloseDropdown(false, false);
			MovingSelection();
		}

		/// <summary>
		/// Internal method called when the MouseUp event fires
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			Invalidate();
		}

		internal event ColEventHandler AfterColUpdated;

		/// <summary>
		/// Protected override method of OnAfterColUpdate used
		/// to notify the owner when an update is done to a column.
		/// </summary>
		/// <param name="e">Provides data for the column update events
		/// </param>
		protected override void OnAfterColUpdate(ColEventArgs e)
		{
			base.OnAfterColUpdate(e);
			if( AfterColUpdated != null ) 
			{
				AfterColUpdated( this, e );
			}
			// The owner commits after every column update, so edits made inside the dropdown reach
			// the host cell straight away.
			if( m_owner != null )
			{
				m_owner.Commit();
			}
		}


		/// <summary>
		/// Passes key down along to the dropdown
		/// </summary>
		internal void ForwardAltKeyToParent(KeyEventArgs e)
		{
			// Only Alt combinations are forwarded, and only when the dropdown is hosted in a
			// DropDownForm. Alt+Down or Alt+Up can then close the list from inside it.
			if (e.Alt  && Parent is DropDownForm )
			{
				((DropDownForm)Parent).DropKeyDown(e);
			}
		}

		/// <summary>
		/// Internal method called when the KeyDown event is called to pass
		/// Alt key combinations along to the hosting drop-down form.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			if (e.Alt  && Parent is DropDownForm )
			{
				((DropDownForm)Parent).DropKeyDown(e);
			}
		}

		internal string FormatDisplayValue(object val, int row, C1DataColumn dCol)
		{
			// val must not be null, because ToString is called before any format check.
			string retVal = val.ToString();
			
			string strNumberFormat = dCol.NumberFormat;
			if(strNumberFormat!=null && strNumberFormat.Length>0)
			{
				// This exact literal sends formatting to the FormatText event instead of to a
				// number format.
				if(strNumberFormat=="FormatText Event")
				{
					// The column index is looked up in the column collection. The row index is the
					// data row passed in.
					FormatTextEventArgs e = new FormatTextEventArgs(this.columnCollection.IndexOf( dCol ), // col
						row,       // row
						retVal,  // cellValue
						dCol);     // origVal
					OnFormatText(e);
					retVal = e.Value;
				}
				else
				{
					retVal = Util.NumberFormat.FormatValue(val, strNumberFormat, dCol.propertyDescriptor);
				}
			}

			return retVal;
		}


		/// <summary>
		/// Retrieves the formatted display data of a cell.
		/// </summary>
		/// <param name="row">data row</param>
		/// <param name="dc">data column</param>
		/// <param name="originalRow">original row index.</param>
		/// <returns>The formatted display text.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override object GetDisplayData(int row, C1DataColumn dc, int originalRow = -1)
		{
			// The originalRow argument is ignored, and -1 is always passed to the base.
			object val = base.GetDisplayData(row, dc, -1);
			return FormatDisplayValue(val, row, dc);
		}

		internal void SetMouseDownBlocked(bool isBlocked)
		{
			this.m_fMouseDownBlocked = isBlocked;
		}

		#region context system variables
		private string m_contextHelp;
		private string m_contextHelpKeyword;
		private string m_contextHelpCommand;
		internal string PendingDisplayText
		{
			get
			{
				return m_contextHelp;
			}
			set
			{
				m_contextHelp = value;
			}
		}

		internal string PendingValueText
		{
			get
			{
				return m_contextHelpKeyword;
			}
			set
			{
				m_contextHelpKeyword = value;
			}
		}

		internal string PendingFilterText
		{
			get
			{
				return m_contextHelpCommand;
			}
			set
			{
				m_contextHelpCommand = value;
			}
		}
		#endregion

		/// <summary>
		/// Processes Windows messages.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
		}
		#endregion


		/// <summary>
		/// Changes user-interface theme.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ThemeChanged(object theme)
		{
			// A null theme restores the built-in defaults. Every style is reset and the colours
			// are set to fixed values.
			if (theme == null)
			{
				Style.Reset();
				EvenRowStyle.Reset();
				FooterStyle.Reset();
				HeadingStyle.Reset();
				HighLightRowStyle.Reset();
				OddRowStyle.Reset();
			
				RecordSelectorStyle.Reset();
				RowSelectorStyle.Reset();
				HeadingHotStyle.Reset();
				ColumnSelectorStyle.Reset();

				BackColor = Color.FromArgb(240, 240, 240);
				ForeColor = SystemColors.ControlText;
				BorderColor = SystemColors.WindowFrame;

				RowDivider.Style = LineStyleEnum.Single;
				RowDivider.Color = Color.DarkGray;
				RowSubDividerColor = Color.DarkGray;

				// The font follows the parent when there is one. Otherwise it goes back to the
				// ambient default.
				if (Parent != null)
				{
					this.Font = Parent.Font;
				}
				else
				{
					this.ResetFont();
				}
				
				// The row height has to be reset after the font changes, because the default row
				// height is derived from the font.
				ResetRowHeight();
				BeginViewsUpdate();
				ApplyCaptionStyleHeight();

				return;
			}
			ThemeReader _theme = new ThemeReader(theme);
			Color defaultColor = SystemColors.Control;
			Color defaultBackColor = _theme.GetColor("GaldaTia\\BaseControlProperties\\BackColor", defaultColor);
			try
			{
				BackColor = defaultBackColor;
			}
			catch (ArgumentException)
			{
				BackColor = Color.FromArgb(255, defaultBackColor);
			}
			BorderColor = _theme.GetColor("GaldaTia\\BaseControlProperties\\BorderColor", BorderColor);
			ForeColor = _theme.GetColor("GaldaTia\\BaseControlProperties\\ForeColor", SystemColors.ControlText);
			// A theme font takes priority. Otherwise the parent's font is used. With neither, the
			// current font is kept.
			if (_theme.HasValue("GaldaTia\\Styles\\Normal\\Font"))
			{
				Font = _theme.GetFont("GaldaTia\\Styles\\Normal\\Font");
			}
			else if (Parent != null)
            {
				this.Font = Parent.Font;
			}

			RowDivider.Style = _theme.GetEnum<LineStyleEnum>("GaldaTia\\BaseControlProperties\\RowDividerProperties\\Style", LineStyleEnum.Single);
			RowDivider.Color = _theme.GetColor("GaldaTia\\BaseControlProperties\\RowDividerProperties\\Color", Color.DarkGray);
			RowSubDividerColor = _theme.GetColor("GaldaTia\\BaseControlProperties\\RowDividerProperties\\SubDividerColor", Color.DarkGray);

			GaldaTia.LoadStyle(_theme, Style, "GaldaTia\\Styles\\Normal\\");
			GaldaTia.LoadStyle(_theme, EvenRowStyle, "GaldaTia\\Styles\\EvenRow\\");
			GaldaTia.LoadStyle(_theme, FooterStyle, "GaldaTia\\Styles\\Footer\\");
			GaldaTia.LoadStyle(_theme, HeadingStyle, "GaldaTia\\Styles\\Heading\\");
			GaldaTia.LoadStyle(_theme, HighLightRowStyle, "GaldaTia\\Styles\\HighLightRow\\");
			GaldaTia.LoadStyle(_theme, OddRowStyle, "GaldaTia\\Styles\\OddRow\\");
			GaldaTia.LoadStyle(_theme, RecordSelectorStyle, "GaldaTia\\Styles\\RecordSelector\\");
			GaldaTia.LoadStyle(_theme, RowSelectorStyle, "GaldaTia\\Styles\\RowSelector\\");
			GaldaTia.LoadStyle(_theme, ColumnSelectorStyle, "GaldaTia\\Styles\\ColumnSelector\\");
			GaldaTia.LoadStyle(_theme, HeadingHotStyle, "GaldaTia\\Styles\\HeadingHot\\");

			ResetRowHeight();
			BeginViewsUpdate();
			ApplyCaptionStyleHeight();
		}

	}

}
