using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using C1.Win.CybeLor.Util;
using C1.Win.CybeLor.Localization;

namespace C1.Win.CybeLor {
    /// <summary>
    /// Sets or retrieves a data column in a list.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class C1DataColumn {
        internal C1.Win.CybeLor.ListBase.Frame frame = null;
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
        internal C1DataColumn(PropertyDescriptor descriptor, C1.Win.CybeLor.ListBase.Frame c1Owner) {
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
        internal void AttachFrame(C1.Win.CybeLor.ListBase.Frame owner) {
            this.frame = owner;
            this.valueitems.AttachColumn(this);
        }

        internal void UpdateFromControl(System.Windows.Forms.Control owner) {
            this.valueitems.AttachColumn(this);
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
            this.frame.Layout.SetColumnVisibility(this, select);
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
            get { return this.frame.IsCellEdited(this); }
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
        [ Editor(typeof(C1.Win.CybeLor.Util.NumberFormatTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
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
                // A pending edit value takes precedence over the stored cell text.
                if(this.frame.CachedLayout != null)
                    return this.frame.CachedLayout.First;
                else
                    return this.frame.GetCellText(this);
            }
            set {
                // Under the condition checked here the frame is prepared before the text is
                // written.
                if(this.frame.Layout.FocusedView.IsNewRowCurrent())
                    this.frame.AddNewRecord();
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
                this.frame.Layout.NotifyColumnAdded(this);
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
                if(this.frame.CachedLayout != null)
                    return this.frame.CachedLayout.Second;
                else
                    return this.frame.GetCurrentCellValue(this);
                
            }
            set {
                if(this.frame.Layout.FocusedView.IsNewRowCurrent())
                    this.frame.AddNewRecord();
                // The value is stored as its string form; null is stored as an empty string.
                this.frame.SetCellValue(this, Convert.ToString(value));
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
            return this.frame.GetCellString(row, this);
        }
        
        /// <summary>
		/// Retrieves the value of the cell at the specified position within the dataview.
		/// </summary>
		/// <param name="row">The cell's row position within the data view.</param>
		/// <returns>Object containing the value for the specified cell.</returns>
		public object CellValue(int row) {
            return this.frame.GetCellValue(row, this);

        }

        /// <summary>
		/// Refreshes the display of the column.
		/// </summary>
		public void Refresh() {
            this.frame.Layout.NotifyColumnAdded(this);
        }
        
        /// <summary>
		/// Refreshes the current cell of the column.
		/// </summary>
		public void RefreshCell() {
            this.frame.Layout.InvalidateCurrentCell(this);
        }

        /// <summary>
		/// Refreshes the specified cell of the column.
		/// </summary>
		/// <param name="row">The cell's row position within the data view.</param>
		public void RefreshCell(int row) {
            this.frame.Layout.NotifyColumnInserted(row, this);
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

        internal delegate void ColumnChangedHandler(object sender, global::ColumnEventArgs e);
    }
}
