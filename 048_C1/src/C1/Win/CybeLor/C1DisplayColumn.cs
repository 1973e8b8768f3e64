using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using C1.Win.CybeLor.Util;
using C1.Win.CybeLor.Localization;
using System.Windows.Forms;
using CellConditionKind = C1.Win.CybeLor.CellConditionKind;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// DisplayColumn provides support for customized columns and column headings.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class C1DisplayColumn
			: IDisposable
	{
		#region Variables
		internal Win.CybeLor.ListBase.View OwnerView;
		private bool disposed = false;
		internal bool visibleFlag = true;
		internal bool IsFixed = false;

		/// <summary>
		/// stores the heading style
		/// </summary>
		private Style headingStyle;
		private Style style;
		private Style footerStyle;
		private GridLines columnDivider = new GridLines();

		/// <summary>
		/// determines whether column can receive focus
		/// </summary>
		private bool allowFocus = true;
		private	bool	suppressCellStyle = false;
		private bool allowSizing = true;
		/// <summary>
		/// determines the columns width and height
		/// </summary>
		internal Size extent = new Size(100, 0);

		internal Size DefaultExtent = new Size(100, 0);

		private int minWidth;
		private Point offset = new Point(0,0);
		private System.TypeCode typeCode = System.TypeCode.Object;
		private bool drawBorder;
		private bool hidden;
		private bool multiLine;
		internal int subLineIndex;
		private bool headerDivider = true;
		private bool footerDivider = true;
		internal C1DataColumn dataColumnSource;
		private bool overlay;
		private bool pressed;
		private bool focused;
		private bool transparent;
		private bool fetchStyle;
		private bool buttonHeader;
		private bool buttonFooter;
		private bool selectionLocked;
		private bool autoSized;
		private bool sortLocked;
		private bool ownerDraw;
        private float scaleFactor;
		private int dataColumnIndex = -1;

		internal bool m_serializing;
		internal bool loading;

		#endregion

		#region Constructor/Initialize
		/// <summary>
		/// Parameterless constructor used when cloning and while loading designer data; styles have
		/// no parent yet and m_serializing stays true until Rebind runs.
		/// </summary>
		internal C1DisplayColumn()
		{
			this.headingStyle = new Style((ListBase.Frame)null);
			this.style = new Style((ListBase.Frame)null);
			this.footerStyle = new Style((ListBase.Frame)null);

			// While m_serializing is true, DCIdx returns -1 rather than touching OwnerView, which
			// is still null here.
			m_serializing = true;
		}

		/// <summary>
		/// Creates a new DisplayColumn for a specific C1DataColumn.
		/// </summary>
		/// <param name="view">Reference to the owning view.</param>
		/// <param name="column">Value for the new DisplayColumn.DataColumn.</param>
		internal C1DisplayColumn(Win.CybeLor.ListBase.View view, C1DataColumn column)
		{
			this.OwnerView = view;
			this.CreateStyles();

			// The data column's CLR type picks the default alignment below, so typeCode must be
			// set before SetDefaultAlignment runs.
			this.typeCode = Type.GetTypeCode(column.ColumnType);
			this.SetDefaultAlignment();
			this.extent.Height = this.OwnerView.DefaultRowHeight;
			this.HookEvents();
			this.dataColumnSource = column;
			// A nonzero host value overrides the default width of 100; zero keeps 100.
			int defaultWidth = this.OwnerView.Host is ListBase.CybeLorBase grid ? grid.DefColWidth : 0;
			if(defaultWidth != 0)
			{
				this.extent.Width = defaultWidth;
			}
			
		}

		/// <summary>
		/// Column with no data column: typeCode is forced to String, so alignment stays Near, and
		/// dataColumnSource stays null, so ToString and Name would dereference null.
		/// </summary>
		internal C1DisplayColumn(Win.CybeLor.ListBase.View view)
		{
			this.OwnerView = view;
			this.CreateStyles();
			this.headingStyle.HorizontalAlignment = AlignHorzEnum.Near;
			this.style.HorizontalAlignment = AlignHorzEnum.Near;
			this.typeCode = System.TypeCode.String;
			this.SetDefaultAlignment();
			this.HookEvents();
		}

		#endregion


		/// <summary>
		/// Copy constructor for another view: new styles are parented to the target view's base,
		/// cell and footer styles, then take the source's attributes, so each copy inherits from
		/// its own view.
		/// </summary>
		internal C1DisplayColumn(Win.CybeLor.ListBase.View view, C1DisplayColumn source)
		{
			this.OwnerView = view;
            this.headingStyle = Style.CreateChild(null, this.OwnerView.BaseStyle);
			this.headingStyle.CopyAllAttributes(source.headingStyle);
            this.style = Style.CreateChild(null, this.OwnerView.CellStyle);
			this.style.CopyAllAttributes(source.style);
            this.footerStyle = Style.CreateChild(null, this.OwnerView.FooterStyle2);
			this.footerStyle.CopyAllAttributes(source.footerStyle);
			this.visibleFlag = source.visibleFlag;
			this.allowFocus = source.allowFocus;
			this.suppressCellStyle = source.suppressCellStyle;
			this.allowSizing = source.allowSizing;
			this.extent = source.extent;
			this.DefaultExtent = source.DefaultExtent;

			// private member variables
			this.minWidth = source.minWidth;
			this.offset = source.offset;
			this.typeCode = source.typeCode;
			this.drawBorder = source.drawBorder;
			this.hidden = source.hidden;
			this.multiLine = source.multiLine;
			this.subLineIndex = source.subLineIndex;
			this.dataColumnSource = source.dataColumnSource;
			this.overlay = source.overlay;
			this.pressed = source.pressed;
			this.focused = source.focused;
			this.transparent = source.transparent;
			this.headerDivider = source.headerDivider;
			this.footerDivider = source.footerDivider;
			this.fetchStyle = source.fetchStyle;
			this.buttonHeader = source.buttonHeader;
			this.buttonFooter = source.buttonFooter;
			this.selectionLocked = source.selectionLocked;
			this.autoSized = source.autoSized;
			this.sortLocked = source.sortLocked;
			this.ownerDraw = source.ownerDraw;
			// The divider gets its own GridLines instance so its change events reach only this
			// column.
			this.columnDivider = new GridLines(source.columnDivider);
			this.HookEvents();
		}

		/// <summary>
		/// The clone is built with the parameterless constructor, so it has no OwnerView and stays
		/// in serializing mode until Rebind.
		/// </summary>
		internal C1DisplayColumn Clone()
		{
			C1DisplayColumn _this = new C1DisplayColumn();
			this.CopyProperties(this, _this);
			_this.dataColumnSource = this.dataColumnSource;
			_this.dataColumnIndex = this.m_serializing ? this.dataColumnIndex : this.DCIdx;
			return _this;
		}

		/// <summary>
		/// Style and divider objects are assigned by reference, so source and target share them
		/// afterwards. Setters run, so Width and Height may notify the target's view if it has one.
		/// </summary>
		internal void CopyProperties(C1DisplayColumn source, C1DisplayColumn target) {
			target.allowFocus = source.allowFocus;
			target.allowSizing = source.allowSizing;
			target.ColumnDivider = source.ColumnDivider;
			target.fetchStyle = source.fetchStyle;
			target.footerDivider = source.footerDivider;
			target.headerDivider = source.headerDivider;
			target.FooterStyle = source.FooterStyle;
			target.HeadingStyle = source.HeadingStyle;
			target.Height = source.Height;
			target.MinWidth = source.MinWidth;
			target.OwnerDraw = source.OwnerDraw;
			target.visibleFlag = source.visibleFlag;
			target.Width = source.Width;
			target.Style = source.Style;
		}

		internal void CopyFrom(C1DisplayColumn source) {
			this.CopyProperties(source, this);
		}

		/// <summary>
		/// Completes a column created during loading: reattaches styles to the host, resolves the
		/// data column from the index saved through DCIdx, then leaves serializing mode.
		/// </summary>
		internal void Rebind(Win.CybeLor.ListBase.View view)
		{
			this.OwnerView = view;

			this.headingStyle.AttachToFrame(view.Host);
			this.style.AttachToFrame(view.Host);
			this.footerStyle.AttachToFrame(view.Host);

			// dataColumnIndex must have been set by the DCIdx setter or by Clone; its default of -1 is not a
			// valid index here.
			this.dataColumnSource = (C1DataColumn)this.OwnerView.Host.Columns[this.dataColumnIndex];
			this.m_serializing = false;

			// Handlers are attached here because the parameterless constructor does not attach
			// them.
			this.HookEvents();
		}

		/// <summary>
		/// Standard implementation of IDispose.
		/// </summary>
		public void Dispose() {			
			this.Dispose(true);
		}

		/// <summary>
		/// Overridable implementation of IDispose.
		/// </summary>
		/// <param name="disposing">When true, called by Dispose; otherwise, called by destructor.</param>
		public virtual void Dispose(bool disposing) {
			if (this.disposed == true)
				return;

			if (disposing) {
				this.headingStyle.Modified -= new StyleChangedHandler(this.OnHeaderStyleChanged);
				this.style.Modified -= new StyleChangedHandler(this.OnCellStyleChanged);
				// The footer style was hooked to the header handler, so it is unhooked from that
				// same handler.
				this.footerStyle.Modified -= new StyleChangedHandler(this.OnHeaderStyleChanged);
				this.columnDivider.LineStyleChanged -= new GridLines.LineChangedHandler(this.OnColumnDividerChanged);
				// Removes the three style names from the host's registry; OwnerView must be set,
				// so a column that was never bound would fail here.
				this.OwnerView.Host.StyleTable.Remove(this.headingStyle.Name);
				this.OwnerView.Host.StyleTable.Remove(this.style.Name);
				this.OwnerView.Host.StyleTable.Remove(this.footerStyle.Name);
			}

			this.disposed = true;
		}
		
		/// <summary>
		/// Each style is a child of the matching view-level style, so unset attributes fall back to
		/// the view.
		/// </summary>
		private void CreateStyles() {

            this.headingStyle = Style.CreateChild(null, this.OwnerView.BaseStyle);
            this.style = Style.CreateChild(null, this.OwnerView.CellStyle);
            this.footerStyle = Style.CreateChild(null, this.OwnerView.FooterStyle2);
		}

		/// <summary>
		/// Returns the text of the data column associated with this column.
		/// </summary>
		/// <returns>Returns the text of the data column associated with this column.</returns>
		public override string ToString() {
			return dataColumnSource.ToString();
		}

		/// <summary>
		/// Dispose removes exactly these handlers; keep the two lists in step.
		/// </summary>
		private void HookEvents() {
			this.headingStyle.Modified += new StyleChangedHandler(this.OnHeaderStyleChanged);
			this.style.Modified += new StyleChangedHandler(this.OnCellStyleChanged);
			// Footer changes repaint the header and footer area, not the cells.
			this.footerStyle.Modified += new StyleChangedHandler(this.OnHeaderStyleChanged);
			this.columnDivider.LineStyleChanged += new GridLines.LineChangedHandler(this.OnColumnDividerChanged);
		}

		private void OnHeaderStyleChanged(object sender, AttributeFlagsEventArgs e) {
			if(this.OwnerView != null) {
				this.OwnerView.InvalidateColumnHeaderAndFooter(this);
			}
		}

		private void OnCellStyleChanged(object sender, AttributeFlagsEventArgs e) {
			this.NotifyCellsChanged();
		}

		private void OnColumnDividerChanged(object sender, EventArgs e)
		{
			if(this.OwnerView != null)
			{
				this.OwnerView.OnColumnVisibilityChanged(this);
			}
		}

		private void NotifyCellsChanged() {
			if(this.OwnerView != null)
			{
				this.OwnerView.InvalidateColumnCells(this);
			}
		}

		private void NotifyColumnAndNextChanged() {
			if(this.OwnerView != null)
			{
				this.OwnerView.InvalidateColumnAndNext(this);
			}
		}

		/// <summary>
		/// Boolean columns are centered, numeric and date columns right-aligned (Far), all others
		/// Near. Heading and cell styles are both set; the footer is left alone.
		/// </summary>
		private void SetDefaultAlignment() {
			AlignHorzEnum alignment = AlignHorzEnum.Near;
			bool flag1 = true;
			switch(this.typeCode)
			{
				case System.TypeCode.Boolean:
				{
					alignment = AlignHorzEnum.Center;
					break;
				}
				case System.TypeCode.DateTime:
				{
					alignment = AlignHorzEnum.Far;
					break;
				}
				case System.TypeCode.Decimal:
				{
					alignment = AlignHorzEnum.Far;
					break;
				}
				case System.TypeCode.Double:
				{
					alignment = AlignHorzEnum.Far;
					break;
				}
				case System.TypeCode.Int16:
				{
					alignment = AlignHorzEnum.Far;
					break;
				}
				case System.TypeCode.Int32:
				{
					alignment = AlignHorzEnum.Far;
					break;
				}
				case System.TypeCode.Int64:
				{
					alignment = AlignHorzEnum.Far;
					break;
				}
				case System.TypeCode.Single:
				{
					alignment = AlignHorzEnum.Far;
					break;
				}
				case System.TypeCode.UInt16:
				{
					alignment = AlignHorzEnum.Far;
					break;
				}
				case System.TypeCode.UInt32:
				{
					alignment = AlignHorzEnum.Far;
					break;
				}
				case System.TypeCode.UInt64:
				{
					alignment = AlignHorzEnum.Far;
					break;
				}
			}
			if(flag1)
			{
				this.headingStyle.HorizontalAlignment = alignment;
				this.style.HorizontalAlignment = alignment;
			}
		}

		#region Public Properties
		/// <summary>
		/// Returns the vertical offset of the top of the cell for the current row.
		/// </summary>
		[Browsable(false)]
		[C1Description("C1DisplayColumn.CellTop", "Returns the vertical offset of the top of the cell for the current row.")]
		public int CellTop {
			get {
				return this.OwnerView.GetColumnIndent(this);
			}
		}

		#endregion

		#region Internal Properties
		internal float ScaleFactor {
			get {
				return this.scaleFactor;
			}
			set {
				this.scaleFactor = value;
			}
		}

		[DefaultValue(false)]
		internal bool IsSelectionLocked {
			get {
				return this.selectionLocked;
			}
			set {
				this.selectionLocked = value;
			}
		}
		[DefaultValue(false)]
		internal bool IsSortLocked {
			get {
				return this.sortLocked;
			}
			set {
				this.sortLocked = value;
			}
		}

		[DefaultValue(false)]
		internal bool IsAutoSized {
			get {
				return this.autoSized;
			}
			set {
				this.autoSized = value;
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="C1.Win.CybeLor.Style"/> object that 
		/// represents the formatting attributes of the column heading area.
		/// </summary>
		[C1Description("C1DisplayColumn.HeadingStyle", "Returns the style used to render the column header.")]
		public Style HeadingStyle
		{
			get
			{
				return this.headingStyle;
			}
			set
			{
				this.headingStyle = value;
			}
		}

		/// <summary>
		/// Gets a value indicating the style for this column.
		/// This property is for internal use.
		/// </summary>
		[C1Description("C1DisplayColumn.Style", "Returns the style used to render a column.")]
		public Style Style
		{
			get
			{
				return this.style;
			}
			set
			{
				this.style = value;
				this.NotifyCellsChanged();
			}
		}

		/// <summary>
		/// Gets a value indicating the footing style.
		/// This property is for internal use.
		/// </summary>
		[C1Description("C1DisplayColumn.FooterStyle", "Returns the style used to render the column footer.")]
		public Style FooterStyle
		{
			get
			{
				return this.footerStyle;
			}
			set
			{
				this.footerStyle = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the display column visibility.
		/// </summary>
		[DefaultValue(true)]
		[C1Description("C1DisplayColumn.Visible", "Sets or retrieves the columns visibility.")]
		public bool Visible {
			// An IsHidden column reads as invisible whatever visibleFlag holds.
			get {
				if(this.hidden) {
					return false;
				}
				return this.visibleFlag;
			}
			set {
				if(this.visibleFlag != value) {
					// if the column will be toggling from hidden<->shown,
					// we need to clear the EditBase, and set our curcol
					// to be uninitialized.  we also check to make sure
					// the current column is visible and the display
					// split is our display split
					if(value) {
						// Becoming visible at or before the first visible column invalidates the
						// cached first column, and the host is told which split changed.
						if(this.DCIdx <= this.OwnerView.GetFirstVisibleColumn()) {
							this.OwnerView.FirstColumnCache = -1;
							this.OwnerView.Host.RaiseLeftColChange(new SplitEventArgs(this.OwnerView.Host.Splits.IndexOf(this.OwnerView)));
						}
					} else if(this.OwnerView != null && this.OwnerView.GetFirstVisibleColumn() == this.DCIdx) {
						this.OwnerView.FirstColumnCache = -1;
						this.OwnerView.Host.RaiseLeftColChange(new SplitEventArgs(this.OwnerView.Host.Splits.IndexOf(this.OwnerView)));
					}

					this.visibleFlag = value;

					// it's important to send this notification *after* the value has changed
					if(this.OwnerView != null && this.OwnerView.Host != null) {
						this.OwnerView.Host.Layout.SyncColumnAcrossSplits(this.OwnerView, this.dataColumnSource, this.extent.Width, value);
					}
					// widths of ListBox and DataC1ComboBox may depend upon this column
					if(this.OwnerView != null) {
						// LastRowCount is zeroed so the layout pass below measures again from
						// scratch.
						this.OwnerView.LastRowCount = 0;
						this.OwnerView.RecalculateLayout();
						this.OwnerView.InvalidateHost();
					}
				}
			}
		}

		/// <summary>
		/// Specifies the look for the divider at the top and bottom of the column headers.
		/// </summary>
		[C1Description("C1DisplayColumn.ColumnDivider", "Sets or retrieves the style of the border drawn between columns.")]
		public GridLines ColumnDivider
		{
			get
			{
				return this.columnDivider;
			}
			set
			{
				this.columnDivider = value;
			}
		}

		internal void SetWidth(int width) {
			this.extent.Width = width;
		}

		/// <summary>
		/// Gets or sets the width of the column.
		/// </summary>
		[DefaultValue(100)]
		[C1Description("C1DisplayColumn.Width", "Sets or retrieves the width of a column.")]
		public int Width
		{
			get
			{
				return this.extent.Width;
			}
			set
			{
				// While a column move is in progress the width is stored with no notification or
				// relayout.
				if(this.OwnerView != null && this.OwnerView.ColumnMoved) {
					this.extent.Width = value;
					return;
				}

				if(this.extent.Width != value)
				{
					// if the column will be toggling from hidden<->shown,
					// we need to clear the EditBase, and set our curcol
					// to be uninitialized.  we also check to make sure
					// the current column is visible and the display
					// split is our display split
					bool zero_flag = false;

					// Going to or from zero width acts like a visibility change, so the
					// first-visible-column cache may be stale.
					if(value == 0 || this.extent.Width == 0) {
						zero_flag = true;
					}

					if(zero_flag && this.OwnerView != null && this.OwnerView.GetFirstVisibleColumn() == this.DCIdx) {
						this.OwnerView.FirstColumnCache = -1;
						this.OwnerView.Host.RaiseLeftColChange(new SplitEventArgs(this.OwnerView.Host.Splits.IndexOf(this.OwnerView)));
					}

					this.extent.Width = value;

					// it's important to send this notification *after* the value has changed
					if(this.OwnerView != null && this.OwnerView.Host != null && !this.OwnerView.Recalculating) {
						this.OwnerView.Host.Layout.SyncColumnAcrossSplits(this.OwnerView, this.dataColumnSource, value, this.visibleFlag);
					}
					// widths of ListBox and DataC1ComboBox may depend upon this column
					if(this.OwnerView != null)
					{
						this.OwnerView.RecalculateLayout();
						this.OwnerView.InvalidateHost();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the height of the column.
		/// </summary>
		[DefaultValue(0)]
		[C1Description("C1DisplayColumn.Height", "Sets or retrieves the height of a column.")]
		public int Height
		{
			get
			{
				return this.extent.Height;
			}
			set
			{
				if(this.extent.Height != value)
				{
					this.extent.Height = value;
					this.NotifyCellsChanged();
				}
			}
		}
		internal int OffsetX {
			get {
				return this.offset.X;
			}
			set {
				this.offset.X = value;
			}
		}
		internal int OffsetY {
			get {
				return this.offset.Y;
			}
			set {
				this.offset.Y = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether a column heading will receive
		/// focus when tabbing through the list.
		/// </summary>
		[DefaultValue(true)]
		[C1Description("C1DisplayColumn.AllowFocus", "Sets or retrieves the ability of a column to receive focus.")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool AllowFocus
		{
			get
			{
				return this.allowFocus;
			}
			set
			{
				this.allowFocus = value;
			}
		}

		[DefaultValue(false)]
		internal bool SuppressCellStyle {
			get {
				return this.suppressCellStyle;
			}
			set {
				this.suppressCellStyle = value;
			}
		}

		[DefaultValue(false)]
		internal bool DrawBorder {
			get {
				return this.drawBorder;
			}
			set {
				if(this.drawBorder != value) {
					this.drawBorder = value;
					this.NotifyCellsChanged();
				}
			}
		}
		internal bool IsHidden {
			get {
				return this.hidden;
			}
			set {
				this.hidden = value;
			}
		}

		/// <summary>
		/// Gets or sets whether this dispaly column is a locked column.
		/// </summary>
		/// <param name="v">True to fix the column; false to release it.</param>
		public void FixColumn(bool v) {
            // Fixing places the column first; releasing places it last.
            int length = this.OwnerView.ColumnCount;
			if(v) {
				this.FixColumn(v, 0);
			}
			else {
				this.FixColumn(v, length - 1);
			}
		}

		/// <summary>
		/// Sets or retrieves whether to lock the column, and indicates
		/// the position to place the column.
		/// </summary>
		/// <param name="v">True to fix the column; false to release it.</param>
		/// <param name="pos">The position at which to place the column.</param>
		public void FixColumn(bool v, int pos) {
			int idx = this.DCIdx;
			if(v) {
				// Allowed only while fixed columns number fewer than all columns.
				if(this.OwnerView.FixedColumns.Count + 1 > this.OwnerView.ColumnCount) {
					throw new System.Exception("The fixed columns must be less or equal to the total columns.");
				}
				// A column already fixed is left where it is, so a repeated call does nothing.
				if(this.OwnerView.FixedColumns.Contains(idx)) {
					return;     // LockedCount didn't change
				}
				// see if pos is within the range, if not
				// reset the position to be added
				if(pos > this.OwnerView.FixedColumns.Count)
					pos = this.OwnerView.FixedColumns.Count;
				else if(pos < 0)
					pos = 0;
				// pos is clamped to 0..FixedColumns.Count, which keeps the fixed columns together
				// at the front.
				this.OwnerView.FixedColumns.Add(idx);
				this.OwnerView.DisplayColumns2.RemoveAt(this.OwnerView.DisplayColumns2.IndexOf(this));
				this.OwnerView.DisplayColumns2.Insert(pos, this);
				(this.OwnerView.DisplayColumns2[0] as C1DisplayColumn).IsFixed = true;
				// Fixed columns cannot be resized by the user.
				this.AllowSizing = false;
				this.OwnerView.ComputeFixedColumnsWidth();
				this.OwnerView.LayoutColumns();
				this.OwnerView.ScrollLeftStart = 0;
				this.OwnerView.RecalculateLayout();
				return;
			}
			// Unlocking
			if(!this.OwnerView.FixedColumns.Contains(idx)) {
				return;     // LockedCount didn't change
			}

			this.OwnerView.FixedColumns.Remove(idx);
			// When released, the column must go after the remaining fixed columns and no further
			// than the last index. Example: 2 still fixed, 6 columns, pos 0 becomes 2 and pos 9
			// becomes 5.
			int count = this.OwnerView.FixedColumns.Count;
			
			// put in the proper order
			if(pos < count)
				pos = count;
			else if(pos >= this.OwnerView.ColumnCount - 1)
				pos = this.OwnerView.ColumnCount - 1;
			
			this.OwnerView.DisplayColumns2.RemoveAt(this.OwnerView.DisplayColumns2.IndexOf(this));
			this.OwnerView.DisplayColumns2.Insert(pos, this);
			this.OwnerView.FirstColumnCache = -1;
			this.OwnerView.FrozenColumnCount = 0;
			this.OwnerView.ComputeFixedColumnsWidth();
			this.OwnerView.LayoutColumns();
			this.OwnerView.ScrollLeftStart = 0;
			this.OwnerView.RecalculateLayout();
		}

		private bool IsFixedColumn {
			get {
				return this.IsFixed;
			}
			set {
				if(this.IsFixed == value) {
					return;
				}
				this.IsFixed = value;
			}
		}

		/// <summary>
		/// Specifies the lines (or sub-lines) that the column is in.
		/// This property is for internal use.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int SubLine {
			get {
				return this.subLineIndex;
			}
		}
		[DefaultValue(false)]
		internal bool IsMultiLine {
			get {
				return this.multiLine;
			}
			set {
				this.multiLine = value;
			}
		}

		/// <summary>
		/// Specifies whether a user can resize a column.
		/// </summary>
		[DefaultValue(true)]
		[C1Description("C1DisplayColumn.AllowSizing", "Sets or retrieves interactive column resizing.")]
		public bool AllowSizing
		{
			get
			{
				if(this.hidden)
				{
					return false;
				}
				return this.allowSizing;
			}
			set
			{
				this.allowSizing = value;
			}
		}
		[DefaultValue(false)]
		internal bool IsOverlay {
			get {
				return this.overlay;
			}
			set {
				if(this.overlay != value) {
					this.overlay = value;
					this.NotifyCellsChanged();
				}
			}
		}
		[DefaultValue(false)]
		internal bool IsPressed {
			get {
				return this.pressed;
			}
			set {
				if(this.pressed != value) {
					this.pressed = value;
					this.NotifyCellsChanged();
				}
			}
		}
		[DefaultValue(false)]
		internal bool IsFocused {
			get {
				return this.focused;
			}
			set {
				if(this.focused != value) {
					this.focused = value;
					this.NotifyCellsChanged();
				}
			}
		}

		[DefaultValue(false)]
		internal bool IsTransparent {
			get {
				return this.transparent;
			}
			set {
				if(this.transparent != value) {
					this.transparent = value;
					this.NotifyCellsChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum width of a column when it is being resized in
		/// spring mode.
		/// </summary>
		[DefaultValue(0)]
		[C1Description("C1DisplayColumn.MinWidth", "Sets or retrieves the minimum width a column can resize to when in springmode.")]
		public int MinWidth
		{
			get
			{
				return this.minWidth;
			}
			set
			{
				this.minWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the header divider
		/// should be visible for this column.
		/// </summary>
		[DefaultValue(true)]
		[C1Description("C1DisplayColumn.HeaderDivider", "Sets or retrieves whether to display the divider for this column in the header area.")]
		public bool HeaderDivider
		{
			get
			{
				return this.headerDivider;
			}
			set
			{
				if(this.headerDivider != value)
				{
					this.headerDivider = value;
					this.NotifyColumnAndNextChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the footer divider
		/// should be visible for this column.
		/// </summary>
		[DefaultValue(true)]
		[C1Description("C1DisplayColumn.FooterDivider", "Sets or retrieves whether to display the divider for this column in the footer area.")]
		public bool FooterDivider
		{
			get
			{
				return this.footerDivider;
			}
			set
			{
				if(this.footerDivider != value)
				{
					this.footerDivider = value;
					this.NotifyCellsChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the FetchCellStyle event fires
		/// for this column.
		/// </summary>
		[DefaultValue(false)]
		[C1Description("C1DisplayColumn.FetchStyle", "Sets or retrieves whether the FetchCellStyle event will be raised for a column.")]
		public bool FetchStyle
		{
			get
			{
				return this.fetchStyle;
			}
			set
			{
				if(this.fetchStyle != value)
				{
					this.fetchStyle = value;
					this.NotifyCellsChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether column header will act like a normal 3D button
		/// with the inclusion of stateful behavior.
		/// </summary>
		[DefaultValue(false)]
		[C1Description("C1DisplayColumn.ButtonHeader", "Controls whether a column header will act like a standard button.")]
		public bool ButtonHeader
		{
			get
			{
				return this.buttonHeader;
			}
			set
			{
				this.buttonHeader = value;
			}
		}

		/// <summary>
		/// Gets or sets whether column footer will act like a normal 3D button
		/// with the inclusion of stateful behavior.
		/// </summary>
		[DefaultValue(false)]
		[C1Description("C1DisplayColumn.ButtonFooter", "Controls whether a column footer will act like a standard button.")]
		public bool ButtonFooter
		{
			get
			{
				return this.buttonFooter;
			}
			set
			{
				this.buttonFooter = value;
			}
		}

		/// <summary>
		/// Sets or retrieves whether cells in this column are drawn by the 
		/// user in an OwnerDrawCell event.
		/// </summary>
		[DefaultValue(false)]
		[C1Description("C1DisplayColumn.OwnerDraw", "Sets or retrieves whether cells in this column are drawn by the user in the OwnerDrawCell event.")]
		public bool OwnerDraw
		{
			get
			{
				return this.ownerDraw;
			}
			set 
			{
				this.ownerDraw = value;
			}
		}

		/// <summary>
		/// Returns the <see cref="C1.Win.CybeLor.C1DataColumn"/> associated with
		/// this column.
		/// </summary>
		[Browsable(false)]
		[C1Description("C1DisplayColumn.DataColumn", "Returns the C1DataColumn associated with this column.")]
		public C1DataColumn DataColumn
		{
			get
			{
				return this.dataColumnSource;
			}
		}

		/// <summary>
		/// Gets or set the index of the DataColumn associated with this display
		/// column during serialization.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		protected virtual int DCIdx
		{
			get
			{
				// -1 is returned during loading because OwnerView or the host's column list may
				// not exist yet.
				if(this.m_serializing)
					return -1;

				// The index is taken from the host's data column list, not from the display order.
				return this.OwnerView.Host.Columns.IndexOf(this.dataColumnSource);
			}
			set
			{
				this.dataColumnIndex = value;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Adds a new style to the style list associated with this column.
		/// </summary>
		/// <param name="condition">The cell condition the style applies to.</param>
		/// <param name="style">The style to apply.</param>
		public void AddCellStyle(CellStyleFlag condition, Style style)
		{
			this.style.SetCondition(condition, style);
			this.NotifyCellsChanged();
		}

		/// <summary>
		/// Adds a new style to the style list associated with this column
		/// by using a regular expression. This style is only applied if
		/// the input text matches the pattern defined in regex.
		/// </summary>
		/// <param name="condition">The cell condition the style applies to.</param>
		/// <param name="style">The style to apply.</param>
		/// <param name="regex">The regular expression the cell text must match.</param>
		public void AddRegexCellStyle(CellStyleFlag condition, Style style, string regex)
		{
			this.style.SetTextCondition(condition, regex, style);
			this.NotifyCellsChanged();
		}

		/// <summary>
		/// Removes the style associated with a given state ("condition") from the
		/// column's style list regardless of pattern definition.
		/// </summary>
		/// <param name="condition">The cell condition to clear.</param>
		public void ClearCellStyle(CellStyleFlag condition)
		{
			this.style.RemoveCondition(condition);
			this.NotifyCellsChanged();
		}

		/// <summary>
		/// Clears the style associated with a given state ("condition") from the 
		/// list of styles. This list is dependent upon the regular expression, defined
		/// by regex.
		/// </summary>
		/// <param name="condition">The cell condition to clear.</param>
		public void ClearRegexCellStyle(CellStyleFlag condition)
		{
			// An empty pattern is passed; what this matches within the style is decided by Style.
			this.style.RemoveTextCondition(condition, "");
			this.NotifyCellsChanged();
		}

		/// <summary>
		/// Clears the style associated with a given state ("condition") defined within
		/// the regular expression, defined by regex, from the list of styles.
		/// </summary>
		/// <param name="condition">The cell condition to clear.</param>
		/// <param name="regex">The regular expression of the style to clear.</param>
		public void ClearRegexCellStyle(CellStyleFlag condition, string regex)
		{
			this.style.RemoveTextCondition(condition, regex);
			this.NotifyCellsChanged();
		}

		/// <summary>
		/// Sets column width according to the content, including heading and cells.
		/// </summary>
		public void AutoSize() {
			this.OwnerView.AutoSizeColumn(this);
		}
		#endregion

		/// <summary>
		/// Returns the name of the column.
		/// This property is for internal use.
		/// </summary>
		public string Name
		{
			get
			{
				return this.dataColumnSource.Caption;
			}
		}
	}
}

/// <summary>
/// Cell style rule that matches when the flags are equal, share any bit, or the rule is AllCells.
/// </summary>
internal class CellStyleRule {
	internal C1.Win.CybeLor.CellStyleFlag Condition;
	internal C1.Win.CybeLor.Style CellStyle;
	internal CellStyleRule(C1.Win.CybeLor.CellStyleFlag condition, C1.Win.CybeLor.Style style) {
		this.CellStyle = style;
		this.Condition = condition;
	}
	internal CellStyleRule(CellStyleRule source) {
		this.Condition = source.Condition;
		this.CellStyle = source.CellStyle;
	}
	internal virtual CellConditionKind GetKind() {
        return CellConditionKind.NotRegex;
    }
	internal virtual bool TryGetStyle(out C1.Win.CybeLor.Style style, C1.Win.CybeLor.CellStyleFlag condition, string text) {
        style = null;
        if (this.Condition == condition || (this.Condition & condition) != 0 || C1.Win.CybeLor.CellStyleFlag.AllCells == this.Condition)
        {
            style = this.CellStyle;
            return true;
        }
        return false;
	}
	internal virtual bool IsSameRule(CellStyleRule other) {
        // Plain rules are equal when their conditions match and neither rule is regex based.
        if (this.Condition == other.Condition && this.GetKind() == CellConditionKind.NotRegex && this.GetKind() == other.GetKind())
        {
            return true;
        }
        return false;
	}
}

internal class RegexCellStyleRule : CellStyleRule {
	private System.Text.RegularExpressions.Regex regex;
	internal string patternText;
	internal RegexCellStyleRule(C1.Win.CybeLor.CellStyleFlag condition, C1.Win.CybeLor.Style style, string pattern)
		: base(condition, style)
	{
		this.SetPattern(pattern);
	}
	internal override CellConditionKind GetKind()
	{
		return CellConditionKind.StringBased;
	}
	/// <summary>
	/// An empty or whitespace-only pattern leaves regex null, so TryGetStyle never matches. A
	/// pattern that does not parse throws from the Regex constructor.
	/// </summary>
	private void SetPattern(string pattern) {
        if (pattern != null)
        {
            pattern = pattern.Trim();
            if (pattern.Length > 0)
            {
                this.regex = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.Compiled);
                this.patternText = (string) pattern.Clone();
                return;
            }
        }
        this.patternText = string.Empty;
	}
	internal override bool TryGetStyle(out C1.Win.CybeLor.Style style, C1.Win.CybeLor.CellStyleFlag condition, string text) {
        style = null;
        // Empty text never matches. A null text throws here.
        if (text.Length == 0 || this.regex == null)
        {
            return false;
        }
        if (base.Condition == condition || (base.Condition & condition) != 0 || C1.Win.CybeLor.CellStyleFlag.AllCells == base.Condition)
        {
            if (this.regex.Match(text).Success)
            {
                style = this.CellStyle;
                return true;
            }
        }
        return false;
	}
	internal override bool IsSameRule(CellStyleRule other) {
		// A pair the base class calls equal is never equal here. That case only arises when this
		// rule reports NotRegex, which this type never does.
		if (base.IsSameRule(other))
		{
			return false;
		}
		RegexCellStyleRule obj = other as RegexCellStyleRule;
        if (obj == null)
		{
			return false;
		}
		string str = obj.patternText;
        // Patterns are compared ignoring case with the invariant culture, so "ABC" and "abc" count
        // as the same rule.
        if (str.Length > 0 && this.patternText.Length > 0)
        {
            return string.Compare(str, this.patternText, true, System.Globalization.CultureInfo.InvariantCulture) == 0;
        }
        // Reached only when at least one pattern is empty, so this always returns false.
        return (this.patternText.Length != 0 && str.Length != 0);
	}
}

/// <summary>
/// Tracks column selection by click with Shift and Ctrl modifiers, keeping an anchor column for
/// range selection.
/// </summary>
internal class ColumnSelectionHandler
{
	private C1.Win.CybeLor.C1DataColumn anchorColumn;
	private C1.Win.CybeLor.SelectedColumnCollection selectedColumns;
	private C1.Win.CybeLor.ListBase.View view;
	internal ColumnSelectionHandler(C1.Win.CybeLor.ListBase.View view, C1.Win.CybeLor.SelectedColumnCollection selectedColumns)
	{
		this.view = view;
		this.selectedColumns = selectedColumns;
	}

	internal void HandleClick(int index)
	{
		// Modifier state is read when the click is handled, not when the mouse went down.
		System.Windows.Forms.Keys k = System.Windows.Forms.Control.ModifierKeys;

		if((k & System.Windows.Forms.Keys.Shift) != 0)
		{
			this.SelectRange(index);
		} 
		else if((k & System.Windows.Forms.Keys.Control) != 0)
		{
			// Ctrl-click only adds a column; clicking an already selected column does not deselect
			// it.
			if(!this.view.DisplayColumns2[index].dataColumnSource.selected)
			{
				this.ToggleColumn(index);
			}
		} 
		else 
		{
			this.ClearSelection();
			this.ToggleColumn(index);
		}

		// The host is notified for every click, even when the selection did not change.
		C1.Win.CybeLor.ColEventArgs e = new C1.Win.CybeLor.ColEventArgs(index);
		this.view.Host.RaiseColSelected(e);
	}

	internal void SelectRange(int index)
	{
		C1.Win.CybeLor.C1DisplayColumn _this;

		// With no anchor yet, the clicked column becomes the anchor and the only selection.
		if(this.anchorColumn == null)
		{
			_this = this.view.DisplayColumns2[index] as C1.Win.CybeLor.C1DisplayColumn;
			this.anchorColumn = _this.dataColumnSource;
			_this.dataColumnSource.selected = true;
			this.selectedColumns.Add(_this.dataColumnSource);
			this.view.InvalidateColumn(index);
			return;
		}
		// If the anchor is no longer in the display list, the range starts from column 0.
		int anchorIndex = 0;
		for(int i = 0; i < this.view.DisplayColumns2.Count; i++)
		{
			if(this.anchorColumn == this.view.DisplayColumns2[i].dataColumnSource)
			{
				anchorIndex = i;
				break;
			}
		}
		int start;
		int end;
		this.selectedColumns.Clear();
		// The range covers both ends in either direction. Example: anchor 5 and click 2 select 2
		// through 5.
		for(start = System.Math.Min(index, anchorIndex), end = System.Math.Max(index, anchorIndex); start <= end; start++)
		{
			this.selectedColumns.Add(this.view.DisplayColumns2[start].dataColumnSource);
		}    
	}

	internal void ToggleColumn(int index)
	{
		C1.Win.CybeLor.C1DisplayColumn _this;

		// When a selection exists the column is added without moving the anchor or the current
		// column.
		if(this.selectedColumns.Count > 0)
		{
			_this = this.view.DisplayColumns2[index];
			if(this.selectedColumns.IndexOf(_this.dataColumnSource) == -1)
			{
				this.selectedColumns.Add(_this.dataColumnSource);
			}
		}
		else
		{
			_this = this.view.DisplayColumns2[index];
			// The first column selected becomes both the current column and the anchor.
			this.view.CurrentColumn = index;
			this.anchorColumn = _this.dataColumnSource;
			this.selectedColumns.Add(_this.dataColumnSource);
		}
	}

	internal void ClearSelection()
	{
		this.anchorColumn = null;
		this.selectedColumns.Clear();
	}

	/// <summary>
	/// Drops the list's typed search text, so the next key starts a new search.
	/// </summary>
	internal void CancelIncrementalSearch()
	{
		C1.Win.CybeLor.CybeLor list = this.view.Host as C1.Win.CybeLor.CybeLor;
		if (list != null)
		{
			list.searchText = System.String.Empty;
			list.repeatSearch = false;
		}
	}
}
