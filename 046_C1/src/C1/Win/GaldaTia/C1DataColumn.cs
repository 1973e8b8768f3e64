using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using C1.Win.GaldaTia.Util;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia {
    /// <summary>
    /// Sets or retrieves a data column in a list.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class C1DataColumn {
        internal C1.Win.GaldaTia.BaseGrid.Frame frame = null;
        internal PropertyDescriptor propertyDescriptor = null;
        private bool relation = false;
        private RelationState _relationState;
        private int level = 0;
        private int displayIndex = 0;
        private string filterText = string.Empty;
        private string footerText = string.Empty;
        private Image img = null;
        private int dataWidth = 0;
        private Image footerImg = null;
        private ValueItems valueitems;
        private object tag = null;
        internal SortDirEnum sortIndicator;
        internal bool selected = false;
        internal string caption = string.Empty;
        internal string dataField = string.Empty;
        private string defaultValue = string.Empty;
        private string numberFormat = string.Empty;
        private ColumnChangedHandler DataColumnChanged;
        #region Constructors
        /// <summary>
        /// Binds to a data property right away; the field name and caption come from the
        /// descriptor.
        /// </summary>
        internal C1DataColumn(PropertyDescriptor descriptor, C1.Win.GaldaTia.BaseGrid.Frame c1Owner) {
            this.frame = c1Owner;
            this.propertyDescriptor = descriptor;
            this.dataField  = descriptor.Name;
            this.caption = descriptor.DisplayName;
            this.valueitems = new ValueItems(this);
        }

        /// <summary>
        /// Initializes a new C1DataColumn.
        /// </summary>
        public C1DataColumn() {
            this.valueitems = new ValueItems(this);
        }
        #endregion
        /// <summary>
        /// Copies only value items, caption, footer text, data width and number format; the frame,
        /// binding and other settings are left unset.
        /// </summary>
        internal C1DataColumn Clone() {
            C1DataColumn col = new C1DataColumn();
            // The value items are cloned so the copy does not share them with this column.
            col.valueitems = this.valueitems.Clone();
            col.caption = caption;
            col.footerText = footerText;
            col.dataWidth = dataWidth;
            col.numberFormat = numberFormat;
            return col;
        }

        /// <summary>
        /// Goes through the property setters, so caption, footer and format changes raise change
        /// notification.
        /// </summary>
        internal void CopyFrom(C1DataColumn col) {
            this.ValueItems.CopySettingsFrom(col.ValueItems);
            Caption = col.Caption;
            FooterText = col.FooterText;
            DataWidth = col.DataWidth;
            NumberFormat = col.NumberFormat;
        }



        /// <summary>
        /// The value items are pointed back at this column after the frame changes.
        /// </summary>
        internal void AttachFrame(C1.Win.GaldaTia.BaseGrid.Frame owner) {
            this.frame = owner;
            this.valueitems.AttachToColumn(this);
        }

        internal void UpdateFromControl(System.Windows.Forms.Control owner) {
            this.valueitems.AttachToColumn(this);
        }

        internal void BindProperty(PropertyDescriptorCollection collection) {
            // An empty field name or a missing collection leaves the current descriptor in place.
            if(collection != null && this.dataField.Length > 0) {
                // A name not in the collection gives null, so the column type falls back to
                // string.
                this.propertyDescriptor = collection[this.dataField];
            }
        }

        ///<exclude/>
        public override string ToString() {
            return this.caption;
        }

       
        /// <summary>
        /// Lock-free add: retries until no other thread has changed the handler list in between.
        /// </summary>
        internal event ColumnChangedHandler ColumnChanged {
            add {
                ColumnChangedHandler handler = this.DataColumnChanged;
                ColumnChangedHandler previous;
                do {
                    previous = handler;
                    ColumnChangedHandler combined = (ColumnChangedHandler)Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange<ColumnChangedHandler>(ref this.DataColumnChanged, combined, previous);
                } 
                while (handler != previous);
            }
            // Lock-free remove with the same retry as add.
            remove {
                ColumnChangedHandler handler = this.DataColumnChanged;
                ColumnChangedHandler previous;
                do {
                    previous = handler;
                    ColumnChangedHandler remaining = (ColumnChangedHandler)Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange<ColumnChangedHandler>(ref this.DataColumnChanged, remaining, previous);
                } 
                while (handler != previous);
            }
        }

        /// <summary>
        /// Raises on whatever handlers are attached right now; the null check and the call read the
        /// field separately.
        /// </summary>
        internal void OnColumnChanged() {
            if(this.DataColumnChanged != null)
                this.DataColumnChanged(this, new global::ColumnEventArgs(this));
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [XmlAttribute]
        protected internal int Level {
            get {
                return this.level;
            }
            set {
                this.level = value;
            }
        }

        internal int DisplayIndex {
            get {
                return this.displayIndex;
            }
            set {
                this.displayIndex = value;
            }
        }
        internal Type ColumnType {
            get {
                // With no bound property the column is treated as text.
                if(this.propertyDescriptor == null)
                    return typeof(string);
                return this.propertyDescriptor.PropertyType;
            }
        }
        internal void NotifyRelation(bool select) {
            // Needs an attached frame.
            this.frame.viewManager.SetColumnSelected(this, select);
        }


        /// <exclude/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        [XmlAttribute]
        protected internal bool Relation {
            get {
                return this.relation;
            }
            set {
                this.relation = value;
            }
        }

        /// <exclude/>
        protected internal RelationState RelationState {
            get {
                return this._relationState;
            }
            set {
                this._relationState = value;
            }
        }

        internal Image HeaderImage {
            get {
                return this.img;
            }
            set {
                this.img = value;
                this.OnColumnChanged();
            }
        }

        /// <summary>
        /// Sets or retrieves column heading text.
        /// </summary>
        [XmlAttribute]
        [C1Description("C1DataColumn.Caption", "Sets or retrieves column heading text.")]
		public string Caption {
            get {
                return this.caption;
            }
            set {
                this.caption = value;
                this.OnColumnChanged();
            }
        }

        /// <summary>
        /// Sets or retrieves whether data in this column has been modified by the user.
        /// </summary>
		[ Browsable( false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		[ C1Description("C1DataColumn.DataChanged", "Sets or retrieves whether data in this column has been modified by the user.")]
        public bool DataChanged {
            // Needs an attached frame.
            get { return this.frame.IsCellPending(this); }
        }

        /// <summary>
        /// Sets or retrieves the database field name for a column.
        /// </summary>
        [XmlAttribute]
        [C1Description("C1DataColumn.DataField", "Sets or retrieves the database field name for a column.")]
		public string DataField {
            get {
                return this.dataField;
            }
            set {
                // An unchanged name neither rebinds nor notifies.
                if(this.dataField != value) {
                    this.dataField = value;
                    if(this.frame != null) {
                        // Rebinds only when attached to a frame; an unattached column keeps its
                        // old descriptor.
                        this.propertyDescriptor = this.frame.FindPropertyDescriptor(this);
                    }
                    this.OnColumnChanged();
                }
            }
        }

        /// <summary>
        /// Sets or retrieves the maximum number of characters which may be entered for cells in this column.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        [C1Description("C1DataColumn.DataWidth", "Sets or retrieves the maximum number of characters which may be entered for cells in this column.")]
		public int DataWidth {
            get {
                return this.dataWidth;
            }
            set {
                this.dataWidth = value;
            }
        }

        /// <summary>
        /// Sets or retrieves the default cell value for a column.
        /// </summary>
        [XmlAttribute]
        [DefaultValue("")]
        [C1Description("C1DataColumn.DefaultValue", "Sets or retrieves the default cell value for a column.")]
		public string DefaultValue {
            get {
                return this.defaultValue;
            }
            set {
                this.defaultValue = value;
            }
        }

        internal Image FooterImage {
            get {
                return this.footerImg;
            }
            set {
                this.footerImg = value;
            }
        }

        /// <summary>
        /// Sets or retrieves the text displayed in the footer.
        /// </summary>
        [XmlAttribute]
        [DefaultValue("")]
        [C1Description("C1DataColumn.FooterText", "Sets or retrieves the text displayed in the footer.")]
		public string FooterText {
            get {
                return this.footerText;
            }
            set {
                this.footerText = value;
                this.OnColumnChanged();
            }
        }

        /// <summary>
        /// Sets or retrieves the data associated with the value of the filter for a column.
        /// </summary>
        [XmlAttribute]
		[ DefaultValue("")]
		[ C1Description("C1DataColumn.FilterText", "Sets or retrieves the data associated with the value of the filter for a column.")]
		internal string FilterText {
			get{
				return this.filterText;
			}
			set{
				this.filterText = value;
			}
		}

		/// <summary>
		/// Sets or retrieves the formatting string for a column.
		/// </summary>
		[XmlAttribute]
        [DefaultValue("")]
        [ Editor(typeof(C1.Win.GaldaTia.Util.NumberFormatTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [C1Description("C1DataColumn.NumberFormat", "Sets or retrieves the formatting string for a column.")]
		public string NumberFormat {
            get {
                return this.numberFormat;
            }
            set {
                // Notifies only on a real change.
                if(this.numberFormat != value) {
                    this.numberFormat = value;
                    this.OnColumnChanged();
                }
            }
        }

        /// <summary>
        /// Returns a ValueItems object for a column.
        /// </summary>
        [NotifyParentProperty(true)]
        [C1Description("C1DataColumn.ValueItems", "Returns a ValueItems object for a column.")]
	public ValueItems ValueItems {
            get {
                return this.valueitems;
            }
            set {
                this.valueitems = value;
                this.OnColumnChanged();
            }
        }

        /// <summary>
        /// Sets or retrieves the display contents of the current cell.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [C1Description("C1DataColumn.Text", "Sets or retrieves the display contents of the current cell.")]
		public string Text {
            get {
                // The current row's cell; a null value reads as empty text.
                return Convert.ToString(this.frame.GetDisplayData(this));
            }
            set {
                this.frame.SetCellValue(this, value);
            }
        }

        /// <summary>
        /// Sets or retrieves the state of the sort direction indicators in the column caption.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [C1Description("C1DataColumn.SortIndicator", "Sets or retrieves the state of the sort direction indicators in the column caption.")]
		public SortDirEnum SortIndicator {
            get {
                return this.sortIndicator;
            }
            // Needs an attached frame; the display is refreshed after the new indicator is stored.
            set {
                this.sortIndicator = value;
                this.frame.Invalidate();
            }
        }

        /// <summary>
        /// Sets or retrieves the value of the current cell.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [C1Description("C1DataColumn.Value", "Sets or retrieves the value of the current cell.")]
		public object Value {
            get {
                return this.frame.GetData(this);
            }
            set {
                this.frame.SetCellValue(this, value);
            }
        }

        /// <summary>
		/// Sets or retrieves data associated with a specific column heading or cell.
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Tag {
            get {
                return this.tag;
            }
            set {
                this.tag = value;
            }
        }

        /// <summary>
		/// Retrieves the display text for the cell at the specified position within the dataview.
		/// </summary>
		/// <param name="row">The cell's row position within the data view.</param>
		/// <returns>String containing the display text for the specified cell.</returns>
        public string CellText(int row) {
            return Convert.ToString(this.frame.GetDisplayData(row, this));
        }
        
        /// <summary>
		/// Retrieves the value of the cell at the specified position within the dataview.
		/// </summary>
		/// <param name="row">The cell's row position within the data view.</param>
		/// <returns>Object containing the value for the specified cell.</returns>
		public object CellValue(int row) {
            return this.frame.GetData(row, this);

        }

        /// <summary>
		/// Refreshes the display of the column.
		/// </summary>
		public void Refresh() {
            this.frame.Invalidate();
        }
        
        /// <summary>
		/// Refreshes the current cell of the column.
		/// </summary>
		public void RefreshCell() {
            this.frame.viewManager.ActiveView.RefreshCurrentCellColumn(this);
        }

        /// <summary>
		/// Refreshes the specified cell of the column.
		/// </summary>
		/// <param name="row">The cell's row position within the data view.</param>
		public void RefreshCell(int row) {
            this.frame.viewManager.InsertColumn(row, this);
        }

        /// <summary>
		/// Same as <see cref="Refresh"/>.
		/// </summary>
		public void Refetch() {
            // The Refetch methods only call the matching Refresh methods.
            Refresh();
        }
		
        /// <summary>
		/// Same as <see cref="RefreshCell()"/>.
		/// </summary>
		public void RefetchCell() {
            RefreshCell();
        }

        /// <summary>
		/// Same as <see cref="RefreshCell(int)"/>.
		/// </summary>
		/// <param name="row">The cell's row position within the data view.</param>
		public void RefetchCell(int row) {
            RefreshCell(row);
        }

        #region grid column settings

        /// <summary>
        /// Layout settings a column can carry for its display columns; each value applies only
        /// where its has-flag is set.
        /// </summary>
        internal class ColumnLayoutSettings {
            internal bool IsLoaded;
            internal bool hasButton;
            internal bool hasVisible;
            internal bool Visible = true;
            internal bool hasWidth;
            internal int Width;
            internal bool hasAlign;
            internal AlignHorzEnum Align;
            internal AlignHorzEnum currentAlign;
        }

        internal ColumnLayoutSettings settings = new ColumnLayoutSettings();
        internal SortDirEnum sortDirection;
        internal int Depth;
        internal C1TrueDBDropdown filterDropdownControl;
        internal EmbeddedEditorHost editorHost;
        internal IFilterContext filterImpl;
        internal SelectableEntry[] columnStyles;
        internal System.Collections.Generic.SortedList<object, string> filterValueMap;
        internal bool NeedsRefresh;
        internal bool NeedsResort;
        internal bool NeedsRedraw;
        internal bool NeedsFooterUpdate;
        internal bool NeedsMeasure;
        internal bool NeedsFilterUpdate;
        internal bool NeedsLayout;
        internal bool IsFilterLocked;
        internal bool IsSizeLocked;
        internal bool IsSelectionLocked;
        internal bool IsEditLocked;
        internal bool IsFilterDropdownShown;
        internal IFilterContext FilterStrategy;
        internal string MultiSelectKey = string.Empty;
        internal string SeparatorReplacement = string.Empty;
        internal object FooterTag;
        internal C1.Framework.Stretch ButtonStretch = C1.Framework.Stretch.Fill;
        internal C1.Framework.Stretch ButtonPictureStretch = C1.Framework.Stretch.None;
        internal C1.Framework.ImageAlignment ButtonPictureAlignment = C1.Framework.ImageAlignment.TopCenter;
        internal Color ButtonPictureBackColor = Color.Empty;
        private C1TrueDBDropdown dropDown;
        private System.Windows.Forms.Control editor;
        private GroupInfo groupInfo;
        private string expression = string.Empty;
        private string footerExpression = string.Empty;
        private ColumnChangedHandler expressionModified;
        private ColumnChangedHandler footerExpressionModified;

        internal event ColumnChangedHandler ExpressionModified {
            add { this.expressionModified += value; }
            remove { this.expressionModified -= value; }
        }

        internal event ColumnChangedHandler FooterExpressionModified {
            add { this.footerExpressionModified += value; }
            remove { this.footerExpressionModified -= value; }
        }

        /// <summary>
        /// The data field names the column in expressions; an unbound column goes by its caption.
        /// </summary>
        internal string EffectiveDataName {
            get { return this.dataField.Length > 0 ? this.dataField : this.caption; }
        }

        internal bool HasExpression {
            get { return !string.IsNullOrEmpty(this.expression); }
        }

        /// <summary>
        /// Translated values stand in for the data only while translation is on and items exist.
        /// </summary>
        internal bool HasTranslatedValues {
            get { return this.valueitems.Translate && this.valueitems.Values.Count > 0; }
        }

        internal bool IsFilterDropdownActive {
            get { return this.filterDropdownControl != null && this.IsFilterDropdownShown; }
        }

        /// <summary>
        /// The filter built from the column's value items; rebuilt after it is cleared (for
        /// example when translation changes).
        /// </summary>
        internal IFilterContext ActiveFilter {
            get {
                if (this.filterImpl == null && this.AllowFiltering != C1.Win.GaldaTia.AllowFiltering.None)
                    this.filterImpl = new CompositeFilter();
                return this.filterImpl;
            }
        }

        internal void SetFilterDropdownVisible(bool visible) {
            this.IsFilterDropdownShown = visible;
        }

        internal void SetFilterText(string text) {
            this.filterText = text;
            this.NeedsFilterUpdate = true;
        }

        internal void SetDescriptor(PropertyDescriptor descriptor) {
            this.propertyDescriptor = descriptor;
        }

        /// <summary>
        /// A drop-down named by the designer is looked up among the controls of the form that
        /// holds the grid.
        /// </summary>
        internal void ResolveReferences(System.Windows.Forms.Control container) {
            if (this.dropDown != null || container == null || string.IsNullOrEmpty(this.dropDownName))
                return;
            System.Windows.Forms.Control[] found = container.Controls.Find(this.dropDownName, true);
            if (found.Length > 0)
                this.DropDown = found[0] as C1TrueDBDropdown;
        }

        internal void RefreshStyles(bool useColumnStyles) {
            this.NeedsRedraw = true;
            if (!useColumnStyles)
                this.columnStyles = null;
        }

        public object CellValue(int row, bool isDataSource) {
            // From the data source the bound property is read directly, without the grid's
            // pending edits or translation.
            if (isDataSource && this.propertyDescriptor != null)
                return this.frame.GetCellValueByDescriptor(row, this.propertyDescriptor);
            return CellValue(row);
        }

        private string dropDownName;

        [DefaultValue(null)]
        [C1Description("C1DataColumn.DropDown", "Sets or retrieves the C1TrueDBDropdown control associated with this column.")]
        public C1TrueDBDropdown DropDown {
            get { return this.dropDown; }
            set {
                this.dropDown = value;
                this.dropDownName = value != null ? value.Name : null;
                this.OnColumnChanged();
            }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        [C1Description("C1DataColumn.Editor", "Sets or retrieves the external editor control for cells in this column.")]
        public System.Windows.Forms.Control Editor {
            get { return this.editor; }
            set {
                this.editor = value;
                this.editorHost = value != null ? new EmbeddedEditorHost(value) : null;
            }
        }

        [C1Description("C1DataColumn.GroupInfo", "Sets or retrieves how rows are grouped by this column.")]
        public GroupInfo GroupInfo {
            get {
                if (this.groupInfo == null)
                    this.groupInfo = new GroupInfo(this);
                return this.groupInfo;
            }
        }

        [DefaultValue("")]
        [C1Description("C1DataColumn.Expression", "Sets or retrieves the expression that calculates the column's values.")]
        public string Expression {
            get { return this.expression; }
            set {
                value = value ?? string.Empty;
                if (this.expression != value) {
                    this.expression = value;
                    if (this.expressionModified != null)
                        this.expressionModified(this, new global::ColumnEventArgs(this));
                }
            }
        }

        [DefaultValue("")]
        [C1Description("C1DataColumn.FooterExpression", "Sets or retrieves the expression that calculates the footer.")]
        public string FooterExpression {
            get { return this.footerExpression; }
            set {
                value = value ?? string.Empty;
                if (this.footerExpression != value) {
                    this.footerExpression = value;
                    if (this.footerExpressionModified != null)
                        this.footerExpressionModified(this, new global::ColumnEventArgs(this));
                }
            }
        }

        [DefaultValue(SortDirEnum.None)]
        [C1Description("C1DataColumn.SortDirection", "Sets or retrieves the sort direction of the column; setting it sorts the grid.")]
        public SortDirEnum SortDirection {
            get { return this.sortDirection; }
            set {
                this.sortDirection = value;
                if (value != SortDirEnum.None && this.frame != null)
                    this.frame.SortByColumn(this);
            }
        }

        [DefaultValue(AggregateEnum.None)]
        [C1Description("C1DataColumn.Aggregate", "Sets or retrieves the aggregate shown in group footers.")]
        public AggregateEnum Aggregate { get; set; }

        [DefaultValue(C1.Win.GaldaTia.AllowFiltering.Default)]
        [C1Description("C1DataColumn.AllowFiltering", "Sets or retrieves how the column can be filtered.")]
        public C1.Win.GaldaTia.AllowFiltering AllowFiltering { get; set; }

        [DefaultValue(false)]
        public bool FilterMultiSelect { get; set; }

        [DefaultValue(false)]
        public bool FilterCascade { get; set; }

        [DefaultValue("")]
        public string FilterOperator { get; set; } = string.Empty;

        [DefaultValue(',')]
        public char FilterSeparator { get; set; } = ',';

        [DefaultValue("")]
        public string FilterEscape { get; set; } = string.Empty;

        [DefaultValue(System.Windows.Forms.Keys.None)]
        public System.Windows.Forms.Keys FilterKeys { get; set; }

        [DefaultValue(FilterSortType.Default)]
        public FilterSortType FilterSortType { get; set; }

        [DefaultValue("")]
        public string FilterWatermark { get; set; } = string.Empty;

        [DefaultValue("")]
        public string FilterDropdownText { get; set; } = string.Empty;

        [DefaultValue("")]
        public string FilterApplyText { get; set; } = string.Empty;

        [DefaultValue("")]
        public string FilterCancelText { get; set; } = string.Empty;

        [DefaultValue("")]
        public string FilterClearText { get; set; } = string.Empty;

        [DefaultValue(null)]
        public Image FilterButtonPicture { get; set; }

        [DefaultValue(null)]
        public Image ButtonPicture { get; set; }

        [DefaultValue("")]
        public string EditMask { get; set; } = string.Empty;

        [DefaultValue(false)]
        public bool EditMaskUpdate { get; set; }

        [DefaultValue(false)]
        public bool EnableDateTimeEditor { get; set; }

        [DefaultValue(System.Windows.Forms.ImeMode.NoControl)]
        public System.Windows.Forms.ImeMode ImeMode { get; set; } = System.Windows.Forms.ImeMode.NoControl;

        #endregion

        internal delegate void ColumnChangedHandler(object sender, global::ColumnEventArgs e);
    }
}
