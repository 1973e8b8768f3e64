using System;
using System.Collections;
using System.Xml.Serialization;
using System.ComponentModel;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	/// <summary>
	/// Represents grid-like tables with rows and columns.
	/// </summary>
	internal class RenderTable : RenderObject
	{
		#region definitions
		/// <summary>
		/// Flag bits from 0x10 up are owned by this class; the base flags used by GetDefaultFlags
		/// (bit 1) sit below them, so new table flags must not reuse a lower bit.
		/// </summary>
		internal const int c_flgVertPageHeaderOnFirstPage = 0x10;
		internal const int c_flgHorzPageHeaderOnFirstPage = 0x20;
		internal const int c_flgVertPageFooterOnLastPage = 0x40;
		internal const int c_flgHorzPageFooterOnLastPage = 0x80;
		/// <summary>
		/// The grid-line repeat flags are stored directly, unlike the inverted header and footer
		/// flags above.
		/// </summary>
		internal const int c_flgRepeatGridLinesVert = 0x100;
		internal const int c_flgRepeatGridLinesHorz = 0x200;
		/// <summary>
		/// These two bits are read only by SetSerializeFlags, which maps them onto the split
		/// behavior fields; nothing else in this class reads them.
		/// </summary>
		internal const int c_flgRowsCanSplit = 0x400;
		internal const int c_flgColsCanSplit = 0x800;
		internal const int c_flgMaxRenderTable = 0x1000;
		#endregion definitions

		#region serialization

		/// <summary>
		/// The cell style is created lazily by CellStyle, so this field stays null until first
		/// asked for; serialization and font collection must tolerate null.
		/// </summary>
		[ValueMarker, SerializationType(C1TypeSerializationEnum.None), XmlElement("CellStyle")]
		private Style _cellStyle;

		[SerializationType(C1TypeSerializationEnum.Content), XmlElement("Rows"), SerializationOptions(false, true)]
		private TableRowCollection _rows;
		[SerializationType(C1TypeSerializationEnum.Content), XmlElement("Cols"), SerializationOptions(false, true)]
		private TableColCollection _cols;
		[SerializationType(C1TypeSerializationEnum.Content), XmlElement("Cells"), SerializationOptions(false, true)]
		private TableCellCollection _cells;
		[SerializationType(C1TypeSerializationEnum.Content), XmlElement("RowGroups"), SerializationOptions(false, true)]
		private TableVectorGroupCollection _rowGroups;
		[SerializationType(C1TypeSerializationEnum.Content), XmlElement("ColGroups"), SerializationOptions(false, true)]
		private TableVectorGroupCollection _colGroups;
		[SerializationType(C1TypeSerializationEnum.Content), XmlElement("UserGroups"), SerializationOptions(false, true)]
		private UserCellGroupCollection _userCellGroups;

		internal const StretchTableEnum c_DefStretchColumns = StretchTableEnum.None;
		[XmlAttribute("Stretch"), DefaultValue(StretchTableEnum.None)]
		private StretchTableEnum _stretchColumns;
		
		internal const StretchTableEnum c_DefStretchRows = StretchTableEnum.None;
		[XmlAttribute("StretchRows"), DefaultValue(StretchTableEnum.None)]
		private StretchTableEnum _stretchRows;

		internal const TableSizingModeEnum c_DefRowSizingMode = TableSizingModeEnum.Default;
		[XmlAttribute("RowSizingMode"), DefaultValue(TableSizingModeEnum.Default)]
		private TableSizingModeEnum _rowSizingMode;

		internal const TableSizingModeEnum c_DefColumnSizingMode = TableSizingModeEnum.Default;
		[XmlAttribute("ColumnSizingMode"), DefaultValue(TableSizingModeEnum.Default)]
		private TableSizingModeEnum _columnSizingMode;

		[XmlAttribute("SuppressReresolvingHorz"), DefaultValue(false)]
		private bool _suppressReresolvingHorz;

		internal const SplitBehaviorEnum c_DefRowsSplitBehavior = SplitBehaviorEnum.Never;
		[XmlAttribute("RowsSplitBehavior"), DefaultValue(SplitBehaviorEnum.Never)]
		private SplitBehaviorEnum _rowsSplitBehavior;

		internal const SplitBehaviorEnum c_DefColsSplitBehavior = SplitBehaviorEnum.Never;
		[XmlAttribute("ColsSplitBehavior"), DefaultValue(SplitBehaviorEnum.Never)]
		private SplitBehaviorEnum _colsSplitBehavior;

		#region private prop handling

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int c_pidFirst = 1001;
		/// <summary>
		/// Property ids are contiguous from c_pidFirst (1001 = 0x3E9); a derived class must start
		/// its own ids past 0x3F6 so the switch in NS_DeserializeProp never captures them.
		/// </summary>
		private const int c_pidCellStyle = 0x3E9;
		private const int c_pidRows = 0x3EA;
		private const int c_pidCols = 0x3EB;
		private const int c_pidCells = 0x3EC;
		private const int c_pidRowGroups = 0x3ED;
		private const int c_pidColGroups = 0x3EE;
		private const int c_pidUserCellGroups = 0x3EF;
		private const int c_pidStretchColumns = 0x3F0;
		private const int c_pidStretchRows = 0x3F1;
		private const int c_pidRowSizingMode = 0x3F2;
		private const int c_pidColumnSizingMode = 0x3F3;
		private const int c_pidSuppressReresolvingHorz = 0x3F4;
		private const int c_pidRowsSplitBehavior = 0x3F5;
		private const int c_pidColsSplitBehavior = 0x3F6;
		#endregion private prop handling
		#endregion serialization

		#region construction

		public RenderTable()
			: this(null)
		{
		}

		public RenderTable(int rowCount, int colCount)
			: this(null, rowCount, colCount)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderTable(C1PrintDocument document)
			: base(document)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderTable(C1PrintDocument document, int rowCount, int colCount)
			: this(document)
		{
			Rows.Count = rowCount;
			Cols.Count = colCount;
		}

		#endregion construction

		#region serialization overrides

		/// <summary>
		/// Cells are written before rows and columns, but reading dispatches by id, so write order
		/// alone does not fix read order.
		/// </summary>
		internal override void NS_Serialize(NativeWriter writer)
		{
			base.NS_Serialize(writer);

			writer.WriteStyleField(c_pidCellStyle, _cellStyle);

			writer.WriteListField(c_pidCells, _cells, CollectionSerializer.Instance, false);
			writer.WriteListField(c_pidRows, _rows, CollectionSerializer.Instance, false);
			writer.WriteListField(c_pidCols, _cols, CollectionSerializer.Instance, false);
			writer.WriteListField(c_pidRowGroups, _rowGroups, CollectionSerializer.Instance, false);
			writer.WriteListField(c_pidColGroups, _colGroups, CollectionSerializer.Instance, false);
			writer.WriteListField(c_pidUserCellGroups, _userCellGroups, CollectionSerializer.Instance, false);

			// Enum fields are written only when they differ from their defaults; a missing field
			// on read leaves the value set by InitRenderObject, which must therefore stay equal to
			// these defaults.
			writer.WriteVarInt64FieldIfChanged(c_pidStretchColumns, (int)_stretchColumns, (int)StretchTableEnum.None);

			writer.WriteVarInt64FieldIfChanged(c_pidStretchRows, (int)_stretchRows, (int)StretchTableEnum.None);

			writer.WriteVarInt64FieldIfChanged(c_pidRowSizingMode, (int)_rowSizingMode, (int)TableSizingModeEnum.Default);

			writer.WriteVarInt64FieldIfChanged(c_pidColumnSizingMode, (int)_columnSizingMode, (int)TableSizingModeEnum.Default);

			writer.WriteBooleanFieldIfChanged(c_pidSuppressReresolvingHorz, _suppressReresolvingHorz, false);

			writer.WriteVarInt64FieldIfChanged(c_pidRowsSplitBehavior, (int)_rowsSplitBehavior, (int)SplitBehaviorEnum.Never);

			writer.WriteVarInt64FieldIfChanged(c_pidColsSplitBehavior, (int)_colsSplitBehavior, (int)SplitBehaviorEnum.Never);
		}

		/// <summary>
		/// Group caches and the cell extent are rebuilt only after every property has been read,
		/// because they depend on the deserialized collections being complete.
		/// </summary>
		internal override void NS_Deserialize(NativeReader reader)
		{
			base.NS_Deserialize(reader);
			if (_rowGroups != null)
				_rowGroups.BuildCache();
			if (_colGroups != null)
				_colGroups.BuildCache();
			// _cells is created in InitRenderObject, so it is assumed to be non-null here.
			_cells.RecalcMaxColRow();
		}

		internal override void NS_DeserializeProp(NativeReader reader)
		{
			switch (reader.Position)
			{
				case c_pidCellStyle:
					_cellStyle = reader.ReadStyle(_cellStyle);
					break;
				case c_pidRows:
					// Collections are read into the instances made by InitRenderObject rather than
					// replaced, so their owner links to this table survive deserialization.
					reader.ReadObject(_rows, CollectionSerializer.Instance, typeof(TableRowCollection));
					break;
				case c_pidCols:
					reader.ReadObject(_cols, CollectionSerializer.Instance, typeof(TableColCollection));
					break;
				case c_pidCells:
					reader.ReadObject(_cells, CollectionSerializer.Instance, typeof(TableCellCollection));
					break;
				case c_pidRowGroups:
					reader.ReadObject(_rowGroups, CollectionSerializer.Instance, typeof(TableVectorGroupCollection));
					break;
				case c_pidColGroups:
					reader.ReadObject(_colGroups, CollectionSerializer.Instance, typeof(TableVectorGroupCollection));
					break;
				case c_pidUserCellGroups:
					reader.ReadObject(_userCellGroups, CollectionSerializer.Instance, typeof(UserCellGroupCollection));
					break;
				case c_pidStretchColumns:
					// Stored as a variable-length 64-bit integer and narrowed to int; the value is
					// not checked against the enum's defined members.
					_stretchColumns = (StretchTableEnum)(int)reader.ReadVarInt64();
					break;
				case c_pidStretchRows:
					_stretchRows = (StretchTableEnum)(int)reader.ReadVarInt64();
					break;
				case c_pidRowSizingMode:
					_rowSizingMode = (TableSizingModeEnum)(int)reader.ReadVarInt64();
					break;
				case c_pidColumnSizingMode:
					_columnSizingMode = (TableSizingModeEnum)(int)reader.ReadVarInt64();
					break;
				case c_pidSuppressReresolvingHorz:
					_suppressReresolvingHorz = reader.ReadBoolean();
					break;
				case c_pidRowsSplitBehavior:
					_rowsSplitBehavior = (SplitBehaviorEnum)(int)reader.ReadVarInt64();
					break;
				case c_pidColsSplitBehavior:
					_colsSplitBehavior = (SplitBehaviorEnum)(int)reader.ReadVarInt64();
					break;

				default:
					base.NS_DeserializeProp(reader);
					break;
			}
		}

		/// <summary>
		/// Compatibility with C1Report.
		/// </summary>
		/// <param name="value">Flags value.</param>
		internal override void SetSerializeFlags(int value)
		{
			base.SetSerializeFlags(value);
			int oldFlags = GetDefaultFlags();
			// Only bits that differ from the defaults change the split behavior, so a flags word
			// equal to the defaults leaves any explicit RowsSplitBehavior setting intact.
			if ((value & c_flgRowsCanSplit) != (oldFlags & c_flgRowsCanSplit))
			{
				// A set bit maps to SplitIfNeeded, matching the obsolete RowsCanSplit setter.
				if ((value & c_flgRowsCanSplit) == 0)
					_rowsSplitBehavior = SplitBehaviorEnum.Never;
				else
					_rowsSplitBehavior = SplitBehaviorEnum.SplitIfNeeded;
			}
			if ((value & c_flgColsCanSplit) != (oldFlags & c_flgColsCanSplit))
			{
				if ((value & c_flgColsCanSplit) == 0)
					_colsSplitBehavior = SplitBehaviorEnum.Never;
				else
					_colsSplitBehavior = SplitBehaviorEnum.SplitIfNeeded;
			}
		}

		#endregion serialization overrides

		#region serialization helpers

		protected bool ShouldSerializeCellStyle()
		{
			return _cellStyle != null && _cellStyle.ShouldSerialize();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("ColCount"), DefaultValue(-1)]
		protected int SerializeColCount
		{
			get
			{
				// CountInt rather than Count is used for the XML attribute, whose default of -1
				// keeps it from being written when unchanged.
				return _cols.CountInt;
			}
			set
			{
				_cols.CountInt = value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("RowCount"), DefaultValue(-1)]
		protected int SerializeRowCount
		{
			get
			{
				return _rows.CountInt;
			}
			set
			{
				_rows.CountInt = value;
			}
		}
		#endregion serialization helpers

		protected override RenderObject CreateSame()
		{
			return new RenderTable(Document);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override void OnChildRemove(RenderObject child)
		{
			base.OnChildRemove(child);
			// Clearing the cell's back-reference keeps a removed child from still being reported
			// as that cell's content.
			if (child.TableCellRef != null)
				child.TableCellRef.RenderObject = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void InitRenderObject()
		{
			base.InitRenderObject();
			_rowsSplitBehavior = SplitBehaviorEnum.Never;
			_colsSplitBehavior = SplitBehaviorEnum.Never;
			_stretchColumns = StretchTableEnum.None;
			_stretchRows = StretchTableEnum.None;
			// Order matters: the group collections wrap _rows and _cols, so those must exist
			// first.
			_rows = new TableRowCollection(this);
			_cols = new TableColCollection(this);
			_cells = new TableCellCollection(this);
			_rowGroups = new TableVectorGroupCollection(_rows);
			_colGroups = new TableVectorGroupCollection(_cols);
			_userCellGroups = new UserCellGroupCollection(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override Unit GetDefaultWidth()
		{
			return new Unit(LengthRef.Predefined.ParentWidth);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override int GetDefaultFlags()
		{
			// Bit 1 is set by default for tables; SetSerializeFlags compares incoming flags
			// against this value.
			return base.GetDefaultFlags() | 1;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override SplitBehaviorEnum GetDefaultSplitVertBehavior()
		{
			// Unlike rows and columns inside it, the table as a whole may split vertically by
			// default.
			return SplitBehaviorEnum.SplitIfNeeded;
		}

		/// <summary>
		/// Ambient properties are resolved most specific first: cell style, user cell groups,
		/// column, column groups, row, row groups, then the base lookup. Columns win over rows; for
		/// example a font set on column 2 beats one set on row 0 for cell (0, 2).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override object GetAmbientPropValueForChild(RenderObject roChild, int propKey, PropertyContext context)
		{
			TableCell cell = roChild.TableCellRef;
			if (cell == null)
				return base.GetAmbientPropValueForChild(roChild, propKey, context);

			object value;
			if (cell.HasStyle)
			{
				// The NoDefTable lookups return null for unset values so the search can fall
				// through to the next layer instead of stopping at a default.
				value = cell.Style.GetPropValueNoDefTable(propKey, context);
				if (value != null)
					return value;
			}

			// User groups are passed row and column together, since a user group covers a
			// two-dimensional region.
			value = _userCellGroups.GetPropValueNoDefTable(cell.Row, cell.Col, propKey, context);
			if (value != null)
				return value;

			TableCol col = _cols.FindCol(cell.Col);
			if (col != null && col.HasStyle)
			{
				value = col.Style.GetPropValueNoDefTable(propKey, context);
				if (value != null)
					return value;
			}

			value = _colGroups.GetPropValueNoDefTable(cell.Col, propKey, context);
			if (value != null)
				return value;

			TableRow row = _rows.FindRow(cell.Row);
			if (row != null && row.HasStyle)
			{
				value = row.Style.GetPropValueNoDefTable(propKey, context);
				if (value != null)
					return value;
			}

			value = _rowGroups.GetPropValueNoDefTable(cell.Row, propKey, context);
			if (value != null)
				return value;

			return base.GetAmbientPropValueForChild(roChild, propKey, context);
		}

		/// <summary>
		/// Non-ambient properties follow the same layer order but read each level's CellStyle,
		/// ending with the table's own CellStyle before the base lookup.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override object GetNonAmbientPropValueForChild(RenderObject roChild, int propKey, PropertyContext context)
		{
			TableCell cell = roChild.TableCellRef;
			if (cell == null)
				return base.GetNonAmbientPropValueForChild(roChild, propKey, context);
			
			// CellStyle is used without a HasStyle check, unlike the ambient lookup above.
			object value = cell.CellStyle.GetPropValueNoDefTable(propKey, context);
			if (value != null)
				return value;

			value = _userCellGroups.GetPropValueNoDefTableFromCellStyle(cell.Row, cell.Col, propKey, context);
			if (value != null)
				return value;
			
			TableCol col = _cols.FindCol(cell.Col);
			if (col != null)
			{
				value = col.CellStyle.GetPropValueNoDefTable(propKey, context);
				if (value != null)
					return value;
			}
			value = _colGroups.GetPropValueNoDefTableFromCellStyle(cell.Col, propKey, context);
			if (value != null)
				return value;

			TableRow row = _rows.FindRow(cell.Row);
			if (row != null)
			{
				value = row.CellStyle.GetPropValueNoDefTable(propKey, context);
				if (value != null)
					return value;
			}
			value = _rowGroups.GetPropValueNoDefTableFromCellStyle(cell.Row, propKey, context);
			if (value != null)
				return value;

			// Reading CellStyle here creates the table's inline cell style if it does not exist
			// yet.
			value = this.CellStyle.GetPropValueNoDefTable(propKey, context);
			if (value != null)
				return value;

			return base.GetNonAmbientPropValueForChild(roChild, propKey, context);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool GetAssignChildren()
		{
			// Children are not assigned generically by the base; the cell collection copies them
			// in AssignFrom instead.
			return false;
		}

		internal RenderObject GetCellRenderObject(int row, int col)
		{
			TableCell cell = Cells.FindCell(row, col);
			if (cell != null)
				return cell.RenderObject;
			else
				return null;
		}

		/// <summary>
		/// Returns the first style found in the same layer order as the ambient lookup; when
		/// several groups cover the position, only the first in the returned list is used. With
		/// nothing defined the table's own Style is returned.
		/// </summary>
		internal Style GetCellStyle(int row, int col)
		{
			TableCell cell = _cells.FindCell(row, col);
			if (cell != null)
				return cell.Style;
			ArrayList cgArr = _userCellGroups.FindGroupsAtPos(row, col);
			if (cgArr != null)
				return ((UserCellGroup)cgArr[0]).Style;
			TableCol col2 = _cols.FindCol(col);
			if (col2 != null)
				return col2.Style;
			cgArr = _colGroups.FindGroupsAtPos(col);
			if (cgArr != null)
				return ((TableVectorGroup)cgArr[0]).Style;
			TableRow row2 = _rows.FindRow(row);
			if (row2 != null)
				return row2.Style;
			cgArr = _rowGroups.FindGroupsAtPos(row);
			if (cgArr != null)
				return ((TableVectorGroup)cgArr[0]).Style;

			return Style;
		}

		/// <summary>
		/// Every style layer is visited so any font it names is collected, including fonts that no
		/// cell ends up using.
		/// </summary>
		internal override void GetFonts(C1PrintDocument.FontCollector fonts)
		{
			base.GetFonts(fonts);
			if (_cellStyle != null)
				fonts.AddStyleFonts(_cellStyle);
			foreach (TableCell cell in _cells)
				cell.GetFonts(fonts);
			foreach (TableRow row in _rows)
				row.GetFonts(fonts);
			foreach (TableCol col in _cols)
				col.GetFonts(fonts);
			foreach (TableVectorGroup cg in _rowGroups)
				cg.GetFonts(fonts);
			foreach (TableVectorGroup cg in _colGroups)
				cg.GetFonts(fonts);
			foreach (UserCellGroup cg in _userCellGroups)
				cg.GetFonts(fonts);
		}

		/// <summary>
		/// Assigns the <see cref="RenderObject"/> properties from another one.
		/// </summary>
		/// <remarks>
		/// Pretty much copies everything from the source object regardless of its class.
		/// To make a partial assignment use the <see cref="AssignFrom(RenderObject source, bool assignDataBinding, bool assignChildren, bool assignAnchors, bool assignHyperlink, bool assignElements, bool assignName, bool assignStyle)"/> overload.
		/// </remarks>
		/// <param name="source">A <see cref="RenderObject"/> to copy from.</param>
		/// <param name="assignDataBinding">indicates whether to assign the DataSource, DataMember, and Filter properties.</param>
		/// <param name="assignChildren">Indicates whether to clone children.</param>
		/// <param name="assignAnchors">Indicates whether to assign the anchor information.</param>
		/// <param name="assignHyperlink">Indicates whether to assign the hyperlink information.</param>
		/// <param name="assignElements">Indicates whether to assign the internal elements information.</param>
		/// <param name="assignName">Indicates whether to assign the name of the element.</param>
		/// <param name="assignStyle">Indicates whether to assign the style of the element.</param>
		public virtual void AssignFrom(RenderObject source, bool assignDataBinding, bool assignChildren, bool assignAnchors, bool assignHyperlink, bool assignElements, bool assignName, bool assignStyle)
		{
			// assignElements is consumed here and not forwarded to the base.
			base.AssignFrom(source, assignDataBinding, assignChildren, assignAnchors, assignHyperlink, assignName, assignStyle);
			RenderTable src = source as RenderTable;
			if (src != null)
			{
				_stretchColumns = src._stretchColumns;
				_stretchRows = src._stretchRows;
				_rowSizingMode = src._rowSizingMode;
				_columnSizingMode = src._columnSizingMode;
				_rowsSplitBehavior = src._rowsSplitBehavior;
				_colsSplitBehavior = src._colsSplitBehavior;
				// A null source cell style resets ours to null so it is recreated empty on demand;
				// a non-null one is copied into our existing inline style, keeping its owner.
				if (src._cellStyle != null)
					CellStyle.AssignNonInheritedFrom(src.CellStyle);
				else
					_cellStyle = null;
				if (assignElements)
				{
					this.Rows.AssignFrom(src.Rows);
					this.Cols.AssignFrom(src.Cols);
					this.Cells.AssignFrom(src.Cells, assignDataBinding, assignChildren, assignAnchors, assignHyperlink);
					this.RowGroups.AssignFrom(src.RowGroups);
					this.ColGroups.AssignFrom(src.ColGroups);
					this.UserCellGroups.AssignFrom(src.UserCellGroups);
				}
			}
		}

		/// <summary>
		/// Assigns the <see cref="RenderObject"/> properties from another one.
		/// </summary>
		/// <remarks>
		/// Pretty much copies everything from the source object regardless of its class.
		/// </remarks>
		/// <param name="source">A <see cref="RenderObject"/> to copy from.</param>
		/// <param name="assignDataBinding">indicates whether to assign the DataSource, DataMember, and Filter properties.</param>
		/// <param name="assignChildren">Indicates whether to clone children.</param>
		/// <param name="assignAnchors">Indicates whether to assign the anchor information.</param>
		/// <param name="assignHyperlink">Indicates whether to assign the hyperlink information.</param>
		/// <param name="assignName">Indicates whether to assign the name of the element.</param>
		/// <param name="assignStyle">Indicates whether to assign the style of the element.</param>
		public override void AssignFrom(RenderObject source, bool assignDataBinding, bool assignChildren, bool assignAnchors, bool assignHyperlink, bool assignName, bool assignStyle)
		{
			// The shorter overload always copies rows, columns, cells and groups.
			AssignFrom(source, assignDataBinding, assignChildren, assignAnchors, assignHyperlink, true, assignName, assignStyle);
		}

		#region public properties

		#region internal

		/// <summary>
		/// Controls whether the table's width is reresolved horizontally when its rows are being resolved.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool SuppressReresolvingHorz
		{
			get
			{
				return _suppressReresolvingHorz;
			}
			set
			{
				_suppressReresolvingHorz = value;
			}
		}

		/// <summary>
		/// Indicates how the <see cref="RenderTable"/> row sizes are to be determined.
		/// </summary>
		public TableSizingModeEnum RowSizingMode
		{
			get
			{
				return _rowSizingMode;
			}
			set
			{
				_rowSizingMode = value;
			}
		}

		/// <summary>
		/// Indicates how the <see cref="RenderTable"/> column sizes are to be determined.
		/// </summary>
		public TableSizingModeEnum ColumnSizingMode
		{
			get
			{
				return _columnSizingMode;
			}
			set
			{
				_columnSizingMode = value;
			}
		}
		#endregion internal

		#region table collections

		/// <summary>
		/// Gets the <see cref="TableRowCollection"/> object that contains all rows in the table.
		/// </summary>
		public TableRowCollection Rows
		{
			get
			{
				return _rows;
			}
		}

		/// <summary>
		/// Gets the <see cref="TableColCollection"/> object that contains all columns in the table.
		/// </summary>
		public TableColCollection Cols
		{
			get
			{
				return _cols;
			}
		}
		
		/// <summary>
		/// Gets the <see cref="TableVectorGroupCollection"/> object that contains all row groups in the table.
		/// </summary>
		public TableVectorGroupCollection RowGroups
		{
			get
			{
				return _rowGroups;
			}
		}

		/// <summary>
		/// Gets the <see cref="TableVectorGroupCollection"/> object that contains all column groups in the table.
		/// </summary>
		public TableVectorGroupCollection ColGroups
		{
			get
			{
				return _colGroups;
			}
		}

		/// <summary>
		/// Gets the <see cref="TableCellCollection"/> object in the table.
		/// </summary>
		public TableCellCollection Cells
		{
			get
			{
				return _cells;
			}
		}

		/// <summary>
		/// Gets the <see cref="UserCellGroupCollection"/> object in the table.
		/// </summary>
		public UserCellGroupCollection UserCellGroups
		{
			get
			{
				return _userCellGroups;
			}
		}
		#endregion table collections

		/// <summary>
		/// Specifies whether columns stretch to fill the container or form-level layout margins.
		/// </summary>
		/// <seealso cref="StretchTableEnum"/>
		[Obsolete("Use StretchColumns instead.")]
		public StretchTableEnum Stretch
		{
			get
			{
				return _stretchColumns;
			}
			set
			{
				_stretchColumns = value;
			}
		}
		
		/// <summary>
		/// Specifies whether columns stretch to fill the container or form-level layout margins.
		/// </summary>
		/// <seealso cref="StretchTableEnum"/>
		public StretchTableEnum StretchColumns
		{
			get
			{
				return _stretchColumns;
			}
			set
			{
				_stretchColumns = value;
			}
		}

		/// <summary>
		/// Specifies whether rows stretch to fill the container or form-level layout margins.
		/// </summary>
		/// <seealso cref="StretchTableEnum"/>
		public StretchTableEnum StretchRows
		{
			get
			{
				return _stretchRows;
			}
			set
			{
				_stretchRows = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="Style"/> for the cell which cannot be reset to inherited and whose properties that can be overridden by the individual group styles and cell styles.
		/// </summary>
		public Style CellStyle
		{
			get
			{
				if (_cellStyle == null)
					_cellStyle = Style.CreateInlineStyle(this);
				return _cellStyle;
			}
		}

		#region old obsolete
		/// <summary>
		/// Displays the header The page header
		/// on the first page of the report only. This is the default value.
		/// </summary>
		public bool VertPageHeaderOnFirstPage
		{
			get
			{
				return !HasFlag(c_flgVertPageHeaderOnFirstPage);
			}
			set
			{
				SetFlag(c_flgVertPageHeaderOnFirstPage, !value);
			}
		}

		/// <summary>
		/// Determines whether to apply horizontal page headers in the external table (on residual parts of the table) or not.
		/// </summary>
		/// <remarks>
		/// If it set to <see cref="HorzPageHeaderOnFirstPage"/> then horizontal page header applies on any incomplete pieces of the <b>Table</b> (horizontal split)
		/// Otherwise if it is false - page header not applies on incomplete pieces of the <b>Table</b>.
		/// This is the default value.
		/// </remarks>
		public bool HorzPageHeaderOnFirstPage
		{
			get
			{
				return !HasFlag(c_flgHorzPageHeaderOnFirstPage);
			}
			set
			{
				SetFlag(c_flgHorzPageHeaderOnFirstPage, !value);
			}
		}

		/// <summary>
		/// Determines whether to apply vertical page footers in the external table (on residual parts of the table) or not.
		/// </summary>
		/// <remarks>
		/// If it set to true then vertical page footer applies on any incomplete pieces of the <b>Table</b> (vertical split).
		/// Otherwise if it is false - page footer not applies on incomplete pieces of the <b>Table</b> (vertical split).
		/// This is the default value.
		/// </remarks>
		public bool VertPageFooterOnLastPage
		{
			get
			{
				return !HasFlag(c_flgVertPageFooterOnLastPage);
			}
			set
			{
				SetFlag(c_flgVertPageFooterOnLastPage, !value);
			}
		}

		/// <summary>
		/// Determines whether to apply horizontal page headers in the external table (on residual parts of the table) or not.
		/// </summary>
		/// <remarks>
		/// If it set to true then vertical page footer applies on any incomplete pieces of the <b>Table</b> (horizontal split).
		/// Otherwise if it is false - page footer not applies on incomplete pieces of the <b>Table</b> (horizontal split).
		/// This is the default value.
		/// </remarks>
		public bool HorzPageFooterOnLastPage
		{
			get
			{
				return !HasFlag(c_flgHorzPageFooterOnLastPage);
			}
			set
			{
				SetFlag(c_flgHorzPageFooterOnLastPage, !value);
			}
		}
		#endregion old obsolete

		/// <summary>
		/// Determines whether to repeat grid lines on residue slices on horizontal split or not.
		/// </summary>
		public bool RepeatGridLinesVert
		{
			get
			{
				return HasFlag(c_flgRepeatGridLinesVert);
			}
			set
			{
				SetFlag(c_flgRepeatGridLinesVert, value);
			}
		}

		/// <summary>
		/// Determines whether to repeat grid lines on residue slices on vertical split or not.
		/// </summary>
		public bool RepeatGridLinesHorz
		{
			get
			{
				return HasFlag(c_flgRepeatGridLinesHorz);
			}
			set
			{
				SetFlag(c_flgRepeatGridLinesHorz, value);
			}
		}

		/// <summary>
		/// Indicates whether and how rows can be split across pages. See <see cref="SplitBehaviorEnum"/>.
		/// </summary>
		/// <remarks>
		/// The default value is '<b>Never</b>' — cannot be split.
		/// </remarks>
		public SplitBehaviorEnum RowsSplitBehavior
		{
			get
			{
				return _rowsSplitBehavior;
			}
			set
			{
				_rowsSplitBehavior = value;
			}
		}

		/// <summary>
		/// Determines whether rows can be split across pages. If true - rows can split, false - otherwise.
		/// The default value is false.
		/// </summary>
		[Obsolete("Use RowsSplitBehavior instead.")]
		public bool RowsCanSplit
		{
			get
			{
				// SplitIfLarge, SplitIfNeeded and SplitNewPage all count as true; any other value
				// reads as false, and writing true always stores SplitIfNeeded.
				return (_rowsSplitBehavior == SplitBehaviorEnum.SplitIfLarge ||
					_rowsSplitBehavior == SplitBehaviorEnum.SplitIfNeeded ||
					_rowsSplitBehavior == SplitBehaviorEnum.SplitNewPage);
			}
			set
			{
				_rowsSplitBehavior = value ? SplitBehaviorEnum.SplitIfNeeded : SplitBehaviorEnum.Never;
			}
		}

		/// <summary>
		/// Indicates whether and how columns can be split across pages. See <see cref="SplitBehaviorEnum"/>.
		/// </summary>
		/// <remarks>
		/// The default value is '<b>Never</b>' — cannot be split.
		/// </remarks>
		public SplitBehaviorEnum ColsSplitBehavior
		{
			get
			{
				return _colsSplitBehavior;
			}
			set
			{
				_colsSplitBehavior = value;
			}
		}

		/// <summary>
		/// Determines whether columns can be split across pages. If true - columns can split, false - otherwise.
		/// The default value is false.
		/// </summary>
		[Obsolete("Use ColsSplitBehavior instead.")]
		public bool ColsCanSplit
		{
			get
			{
				return (_colsSplitBehavior == SplitBehaviorEnum.SplitIfLarge ||
					_colsSplitBehavior == SplitBehaviorEnum.SplitIfNeeded ||
					_colsSplitBehavior == SplitBehaviorEnum.SplitNewPage);
			}
			set
			{
				_colsSplitBehavior = value ? SplitBehaviorEnum.SplitIfNeeded : SplitBehaviorEnum.Never;
			}
		}
		#endregion public properties
	}
}
