/*
 * A table cell holds a non-negative row and column, spans of one or more rows and columns, an
 * optional render object and two styles that are created on first read. Building a cell with an
 * owner, or widening its span, raises the owner collection's MaxRow and MaxCol so that the
 * collection's extent covers the cell. The RenderObject setter moves content in and out of the
 * table's Children and links it back to the cell through TableCellRef. Ambient style values that
 * the cell lacks are looked up in user cell groups, then in the column, column groups, row and row
 * groups. Native serialization writes numbered properties, and deserialization checks the position
 * and span after all of them are read.
 */
using System;
using C1.TalreNex.Util;
using System.Collections.Generic;

namespace C1.TalreNex
{
	/// <summary>
	/// Represents table cell.
	/// </summary>
	[ClassSerialization(true)]
	internal class TableCell: IComparable, IStyleOwner, IDocumentLocation, C1.TalreNex.NativeSerialization.IC1NativeSerializable
	{
		#region fields & constructors
		/// <summary>
		/// Table is reached through this collection, and its MaxRow and MaxCol are kept in step by
		/// the constructor and the span setters; a cell made with the parameterless constructor
		/// gets it only in NS_Deserialize.
		/// </summary>
		[MemberMarker]
		private TableCellCollection _owner;
		/// <summary>
		/// These defaults match the DefaultValue attributes on the split and grid-line fields
		/// below.
		/// </summary>
		internal const CellSplitBehaviorEnum c_DefSplitBehavior = CellSplitBehaviorEnum.Split;
		internal const ThreeStateEnum c_DefRepeatGridLines = ThreeStateEnum.Undefined;

		[System.Xml.Serialization.XmlAttribute("RowNo")]
		private int _row;
		[System.Xml.Serialization.XmlAttribute("ColNo")]
		private int _col;

		[FieldMarker, System.Xml.Serialization.XmlAttribute("RenderObject")]
		private RenderObject _renderObject;
		/// <summary>
		/// Both styles are left out of the generic type serialization because NS_Serialize writes
		/// them itself through WriteStyleField.
		/// </summary>
		[SerializationType(C1.TalreNex.Serialization.C1TypeSerializationEnum.None),System.Xml.Serialization.XmlElement("Style")]
		[ValueMarker]
		private Style _style;
		[System.Xml.Serialization.XmlElement("CellStyle"), SerializationType(C1.TalreNex.Serialization.C1TypeSerializationEnum.None)]
		[ValueMarker]
		private Style _cellStyle;

		/// <summary>
		/// User data only: NS_Serialize does not write it and AssignFrom does not copy it.
		/// </summary>
		private object _tag;
		[System.Xml.Serialization.XmlAttribute("VertSplitBehavior")]
		[System.ComponentModel.DefaultValue(CellSplitBehaviorEnum.Split)]
		private CellSplitBehaviorEnum _vertSplitBehavior;
		[System.Xml.Serialization.XmlAttribute("HorzSplitBehavior")]
		[System.ComponentModel.DefaultValue(CellSplitBehaviorEnum.Split)]
		private CellSplitBehaviorEnum _horzSplitBehavior;
		[System.Xml.Serialization.XmlAttribute("RepeatGridLinesVert")]
		[System.ComponentModel.DefaultValue(ThreeStateEnum.Undefined)]
		private ThreeStateEnum _repeatGridLinesVert;
		[System.Xml.Serialization.XmlAttribute("RepeatGridLinesHorz")]
		[System.ComponentModel.DefaultValue(ThreeStateEnum.Undefined)]
		private ThreeStateEnum _repeatGridLinesHorz;
		#endregion fields & constructors

		#region Serialization
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		internal const int c_pidFirst = 1;

		/// <summary>
		/// Each id is written as the tag before its value and is matched in NS_DeserializeProp, so
		/// changing or reusing a number changes how stored cells are read back.
		/// </summary>
		private const int c_pidRow = 1;
		private const int c_pidCol = 2;
		private const int c_pidSpanRows = 3;
		private const int c_pidSpanCols = 4;
		private const int c_pidRenderObject = 5;
		private const int c_pidStyle = 6;
		private const int c_pidCellStyle = 7;
		private const int c_pidVertSplitBehavior = 8;
		private const int c_pidHorzSplitBehavior = 9;
		private const int c_pidRepeatGridLinesVert = 10;
		private const int c_pidRepeatGridLinesHorz = 11;

		/// <summary>
		/// This constructor leaves owner, row and column unset; NS_Deserialize takes the owner from
		/// the reader context and reads the rest.
		/// </summary>
		internal TableCell()
		{
		}

		/// <summary>
		/// Only the top-left position is checked here because the span is still 1. Example:
		/// creating cell (row 5, col 2) in a collection with MaxRow 3 and MaxCol 4 raises MaxRow to
		/// 5 and leaves MaxCol at 4.
		/// </summary>
		internal TableCell(TableCellCollection owner, int row, int col)
		{
			_owner = owner;
			_row = row;
			_col = col;
			if (_col > _owner.MaxCol)
			{
				_owner.MaxCol = _col;
			}
			if (_row > _owner.MaxRow)
			{
				_owner.MaxRow = _row;
			}
		}

		/// <summary>
		/// Row and column are written only when they are not 0, spans only when they are not 1, and
		/// the four enums only when their integer value is not 0; the render object and both styles
		/// go through their own writers.
		/// </summary>
		internal virtual void NS_Serialize(NativeWriter writer)
		{
			writer.WriteInt32FieldIfChanged(c_pidRow, _row, 0);
			writer.WriteInt32FieldIfChanged(c_pidCol, _col, 0);
			writer.WriteInt32FieldIfChanged(c_pidSpanRows, _spanRows, 1);
			writer.WriteInt32FieldIfChanged(c_pidSpanCols, _spanCols, 1);
			writer.SerializedObject(c_pidRenderObject, _renderObject);
			writer.WriteStyleField(c_pidStyle, _style);
			writer.WriteStyleField(c_pidCellStyle, _cellStyle);
			writer.WriteVarInt64FieldIfChanged(c_pidVertSplitBehavior, (int)_vertSplitBehavior, 0);
			writer.WriteVarInt64FieldIfChanged(c_pidHorzSplitBehavior, (int)_horzSplitBehavior, 0);
			writer.WriteVarInt64FieldIfChanged(c_pidRepeatGridLinesVert, (int)_repeatGridLinesVert, 0);
			writer.WriteVarInt64FieldIfChanged(c_pidRepeatGridLinesHorz, (int)_repeatGridLinesHorz, 0);
		}
		/// <summary>
		/// Reads tagged properties until ReadFlag returns false, then rejects a negative position,
		/// a span below 1, or a position whose end would overflow int. Example: row int.MaxValue -
		/// 1 with span 2 fails because int.MaxValue - 1 &gt; int.MaxValue - 2, while the same row
		/// with span 1 passes.
		/// </summary>
		internal virtual void NS_Deserialize(NativeReader reader)
		{
			// The cast fails if the parent object recorded in the context is of another type, so a
			// cell has to be read inside its collection.
			_owner = (TableCellCollection)((NativeReaderContext)reader).Context.ParentObject;
			while (reader.ReadFlag())
			{
				NS_DeserializeProp(reader);
			}
			if (_row < 0 || _col < 0 || _spanRows < 1 || _spanCols < 1
				|| _row > int.MaxValue - _spanRows || _col > int.MaxValue - _spanCols)
			{
				throw new Exception(string.Format("Cell position [{0}, {1}] with span [{2}, {3}] is incorrect.", _row, _col, _spanRows, _spanCols));
			}
		}
		/// <summary>
		/// An id that no case matches reads nothing here.
		/// </summary>
		internal virtual void NS_DeserializeProp(NativeReader reader)
		{
			switch (reader.Position)
			{
				case c_pidRow:
					_row = reader.ReadInt32();
					break;
				case c_pidCol:
					_col = reader.ReadInt32();
					break;
				case c_pidSpanRows:
					_spanRows = reader.ReadInt32();
					break;
				case c_pidSpanCols:
					_spanCols = reader.ReadInt32();
					break;
				case c_pidRenderObject:
					// The value arrives through a callback and is stored straight into the field,
					// bypassing the RenderObject setter, so Table.Children and TableCellRef are
					// not updated at this point.
					reader.ReadIntoObject(new ObjectHandler(delegate(object v) {
						_renderObject = (RenderObject)v;
						}
					));
					break;
				case c_pidStyle:
					// ReadStyle receives the current style, which may be null, and its result
					// replaces it.
					_style = reader.ReadStyle(_style);
					break;
				case c_pidCellStyle:
					_cellStyle = reader.ReadStyle(_cellStyle);
					break;
				case c_pidVertSplitBehavior:
					_vertSplitBehavior = (CellSplitBehaviorEnum)reader.ReadVarInt64();
					break;
				case c_pidHorzSplitBehavior:
					_horzSplitBehavior = (CellSplitBehaviorEnum)reader.ReadVarInt64();
					break;
				case c_pidRepeatGridLinesVert:
					_repeatGridLinesVert = (ThreeStateEnum)reader.ReadVarInt64();
					break;
				case c_pidRepeatGridLinesHorz:
					_repeatGridLinesHorz = (ThreeStateEnum)reader.ReadVarInt64();
					break;
			}
		}
		#endregion

		#region XML serialization
		/// <summary>
		/// Both spans start at 1 so that a new or deserialized cell covers one cell unless a span
		/// is set or read; 1 is also the default NS_Serialize compares against.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("SpanRows")]
		[System.ComponentModel.DefaultValue(1)]
		private int _spanRows = 1;
		[System.Xml.Serialization.XmlAttribute("SpanCols")]
		[System.ComponentModel.DefaultValue(1)]
		private int _spanCols = 1;
		/// <summary>
		/// This is a second XML name for the same field as VertSplitBehavior, and
		/// ShouldSerializeSplitVertBehavior returns false for it.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("SplitVertBehavior")]
		private CellSplitBehaviorEnum SerializeSplitVertBehavior
		{
			get
			{
				return _vertSplitBehavior;
			}
			set
			{
				_vertSplitBehavior = value;
			}
		}
		[System.Xml.Serialization.XmlAttribute("SplitHorzBehavior")]
		private CellSplitBehaviorEnum SerializeSplitHorzBehavior
		{
			get
			{
				return _horzSplitBehavior;
			}
			set
			{
				_horzSplitBehavior = value;
			}
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected bool ShouldSerializeSplitVertBehavior()
		{
			return false;
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected bool ShouldSerializeSplitHorzBehavior()
		{
			return false;
		}
		/// <summary>
		/// A style is written only if it exists and reports something to serialize.
		/// </summary>
		protected bool ShouldSerializeStyle()
		{
			return _style != null && _style.ShouldSerialize();
		}
		protected bool ShouldSerializeCellStyle()
		{
			return _cellStyle != null && _cellStyle.ShouldSerialize();
		}
		#endregion

		/// <summary>
		/// The fields are read instead of Style and CellStyle because those getters would create
		/// empty styles as a side effect.
		/// </summary>
		internal void GetFonts(C1PrintDocument.FontCollector fonts)
		{
			if (_style != null)
			{
				fonts.AddStyleFonts(_style);
			}
			if (_cellStyle != null)
			{
				fonts.AddStyleFonts(_cellStyle);
			}
		}

		/// <summary>
		/// Copies spans, split behaviours and styles, and copies the render object only when
		/// assignChildren is set. Position, owner, tag and the grid-line repeat settings stay
		/// unchanged, and the owner's MaxRow and MaxCol are not updated here.
		/// </summary>
		internal void AssignFrom(TableCell source, bool assignDataBinding, bool assignChildren, bool assignAnchors, bool assignHyperlink)
		{
			_spanCols = source._spanCols;
			_spanRows = source._spanRows;
			_vertSplitBehavior = source._vertSplitBehavior;
			_horzSplitBehavior = source._horzSplitBehavior;
			if (source._style != null)
			{
				// The Style getter creates the target style if it is missing, and then only the
				// source's non-inherited settings are copied into it.
				Style.AssignNonInheritedFrom(source.Style);
			}
			else
			{
				_style = null;
			}
			if (source._cellStyle != null)
			{
				CellStyle.AssignNonInheritedFrom(source.CellStyle);
			}
			else
			{
				_cellStyle = null;
			}
			if (assignChildren)
			{
				if (source._renderObject == null)
				{
					RenderObject = null;
				}
				else
				{
					// The content is cloned, not shared, and the flags select what the clone
					// carries; the setter then adds the clone to this cell's table and removes the
					// previous object.
					RenderObject = source.RenderObject.CloneSelective(assignDataBinding, assignChildren, assignAnchors, assignHyperlink);
				}
			}
		}

		#region internal members
		internal bool HasStyle
		{
			get
			{
				return _style != null;
			}
		}

		internal bool HasCellStyle
		{
			get
			{
				return _cellStyle != null;
			}
		}

		/// <summary>
		/// These raw setters are used when the collection shifts cells. Unlike SpanCols and
		/// SpanRows they neither validate nor touch the owner's extent, so callers recompute MaxCol
		/// and MaxRow themselves.
		/// </summary>
		internal int ColInt
		{
			get
			{
				return _col;
			}
			set
			{
				_col = value;
			}
		}
		internal int RowInt
		{
			get
			{
				return _row;
			}
			set
			{
				_row = value;
			}
		}
		internal int SpanColsInt
		{
			get
			{
				return _spanCols;
			}
			set
			{
				_spanCols = value;
			}
		}
		internal int SpanRowsInt
		{
			get
			{
				return _spanRows;
			}
			set
			{
				_spanRows = value;
			}
		}
		#endregion
		#region public members
		public void AssignFrom(TableCell source)
		{
			AssignFrom(source, true, true, true, true);
		}

		/// <summary>
		/// Finds the first visible column in the span and then tests the rows only for that column,
		/// because row visibility does not depend on the column. Example: cols 2-3 with col 2
		/// hidden, rows 4-5 with row 5 visible gives true at column 3, row 5.
		/// </summary>
		public bool IsVisible()
		{
			for (int column = Col; column <= LastCol; column++)
			{
				if (Table.Cols.GetVectorVisible(column))
				{
					for (int row = Row; row <= LastRow; row++)
					{
						if (Table.Rows.GetVectorVisible(row))
						{
							return true;
						}
					}
					return false;
				}
			}
			return false;
		}

		#region properties
		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}
		public TableCellCollection Owner
		{
			get { return _owner; }
		}
		/// <summary>
		/// This needs an owner, because the table is read from the owner collection.
		/// </summary>
		public RenderTable Table
		{
			get
			{
				return _owner.Owner;
			}
		}
		public int Row
		{
			get
			{
				return _row;
			}
		}
		public int Col
		{
			get
			{
				return _col;
			}
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[Obsolete("Use Row instead.")]
		public int RowNo
		{
			get
			{
				return _row;
			}
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[Obsolete("Use Col instead.")]
		public int ColNo
		{
			get
			{
				return _col;
			}
		}
		/// <summary>
		/// Values below 1 are rejected. A larger span pushes MaxCol out, and a smaller one never
		/// lowers it. Example: Col 3 with SpanCols 4 gives LastCol 6, which raises MaxCol from 5 to
		/// 6.
		/// </summary>
		public int SpanCols
		{
			get
			{
				return _spanCols;
			}
			set
			{
				if (value <= 0)
				{
					throw new Exception(string.Format("Value [{0}] is incorrect for RenderCell.SpanCols property it can't be less than 1.", value));
				}
				_spanCols = value;
				if (LastCol > _owner.MaxCol)
				{
					_owner.MaxCol = LastCol;
				}
			}
		}
		public int SpanRows
		{
			get
			{
				return _spanRows;
			}
			set
			{
				if (value <= 0)
				{
					throw new Exception(string.Format("Value [{0}] is incorrect for RenderCell.SpanRows property it can't be less than 1.", value));
				}
				_spanRows = value;
				if (LastRow > _owner.MaxRow)
				{
					_owner.MaxRow = LastRow;
				}
			}
		}
		/// <summary>
		/// The last column is inclusive: a cell at column 3 spanning 2 ends at column 4.
		/// </summary>
		public int LastCol
		{
			get
			{
				return _col + _spanCols - 1;
			}
		}
		public int LastRow
		{
			get
			{
				return _row + _spanRows - 1;
			}
		}
		public RenderObject RenderObject
		{
			get
			{
				return _renderObject;
			}
			set
			{
				// Reassigning the same object returns here, so it is not removed from and re-added
				// to Table.Children.
				if ((object)value == (object)_renderObject)
				{
					return;
				}
				// The old object is unlinked and removed from the table's children before the new
				// one is added and linked back to this cell.
				if (_renderObject != null)
				{
					_renderObject.TableCellRef = null;
					Table.Children.Remove(_renderObject);
				}
				_renderObject = value;
				if (_renderObject != null)
				{
					Table.Children.Add(_renderObject);
					_renderObject.TableCellRef = this;
				}
			}
		}
		/// <summary>
		/// Returns an empty string when the content is not a RenderText. Setting text on a cell
		/// with other content builds a new RenderText, copies what CopyFromAll takes from the old
		/// object, and swaps it in through RenderObject.
		/// </summary>
		public string Text
		{
			get
			{
				RenderText text = _renderObject as RenderText;
				if (text == null)
				{
					return string.Empty;
				}
				return text.Text;
			}
			set
			{
				RenderText text = _renderObject as RenderText;
				if (text == null)
				{
					text = new RenderText(Table.Document);
					if (_renderObject != null)
					{
						text.CopyFromAll(_renderObject);
					}
					text.Text = value;
					RenderObject = text;
				}
				else
				{
					text.Text = value;
				}
			}
		}
		/// <summary>
		/// Works the same way as Text: the getter returns null for content that is not an image,
		/// and the setter replaces other content with a RenderImage.
		/// </summary>
		public System.Drawing.Image Image
		{
			get
			{
				RenderImage rimg = _renderObject as RenderImage;
				if (rimg == null)
				{
					return null;
				}
				return rimg.Picture;
			}
			set
			{
				RenderImage rimg = _renderObject as RenderImage;
				if (rimg == null)
				{
					rimg = new RenderImage(Table.Document);
					if (_renderObject != null)
					{
						rimg.CopyFromAll(_renderObject);
					}
					rimg.Picture = value;
					RenderObject = rimg;
				}
				else
				{
					rimg.Picture = value;
				}
			}
		}
		/// <summary>
		/// Reading this property can change the cell: when the content is not a RenderArea, a new
		/// area is built, takes the old content's settings and replaces it.
		/// </summary>
		public RenderArea Area
		{
			get
			{
				RenderArea renderArea = _renderObject as RenderArea;
				if (renderArea != null)
				{
					return renderArea;
				}
				renderArea = new RenderArea(Table.Document);
				if (_renderObject != null)
				{
					renderArea.CopyFromAll(_renderObject);
				}
				RenderObject = renderArea;
				return renderArea;
			}
		}
		/// <summary>
		/// The style is created on first read, so use HasStyle to test for a style without creating
		/// one; CellStyle behaves the same way.
		/// </summary>
		public Style Style
		{
			get
			{
				if (_style == null)
				{
					_style = Style.CreateInlineStyle(this);
				}
				return _style;
			}
		}
		public Style CellStyle
		{
			get
			{
				if (_cellStyle == null)
				{
					_cellStyle = Style.CreateInlineStyle(this);
				}
				return _cellStyle;
			}
		}
		/// <summary>
		/// Columns map to X and Width and rows to Y and Height. Example: row 1, col 2, spanning 3
		/// rows and 1 column gives Rectangle(2, 1, 1, 3).
		/// </summary>
		public System.Drawing.Rectangle Bounds
		{
			get
			{
				return new System.Drawing.Rectangle(_col, _row, _spanCols, _spanRows);
			}
		}
		public CellSplitBehaviorEnum HorzSplitBehavior
		{
			get
			{
				return _horzSplitBehavior;
			}
			set
			{
				_horzSplitBehavior = value;
			}
		}
		public CellSplitBehaviorEnum VertSplitBehavior
		{
			get
			{
				return _vertSplitBehavior;
			}
			set
			{
				_vertSplitBehavior = value;
			}
		}
		public ThreeStateEnum RepeatGridLinesVert
		{
			get
			{
				return _repeatGridLinesVert;
			}
			set
			{
				_repeatGridLinesVert = value;
			}
		}
		public ThreeStateEnum RepeatGridLinesHorz
		{
			get
			{
				return _repeatGridLinesHorz;
			}
			set
			{
				_repeatGridLinesHorz = value;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Orders cells by row and then by column. A Point (X column, Y row) is also accepted, so
		/// the collection can look up a position without a cell. Example: row 2 against row 5 gives
		/// -3.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			System.Drawing.Point pnt;
			TableCell tc = obj as TableCell;
			if (tc != null)
			{
				pnt = new System.Drawing.Point(tc._col, tc._row);
			}
			else
			{
				pnt = (System.Drawing.Point)obj;
			}
			int v = _row - pnt.Y;
			if (v == 0)
			{
				return _col - pnt.X;
			}
			return v;
		}

		object IStyleOwner.GetProp(int propKey, PropertyContext context)
		{
			return null;
		}

		/// <summary>
		/// Returns the first non-null value in this order: user cell groups at this cell, the
		/// column's style, column groups, the row's style, and finally row groups, whose result is
		/// returned even when null. Only the top-left row and column are used, so a spanned cell
		/// takes values from its first row and column only.
		/// </summary>
		object IStyleOwner.GetAmbientPropValue(int propKey, PropertyContext context)
		{
			object result = Table.UserCellGroups.GetPropValueNoDefTable(_row, _col, propKey, context);
			if (result != null)
			{
				return result;
			}
			TableCol c = Table.Cols.FindCol(_col);
			if (c != null && c.HasStyle)
			{
				result = c.Style.GetPropValueNoDefTable(propKey, context);
				if (result != null)
				{
					return result;
				}
			}
			result = Table.ColGroups.GetPropValueNoDefTable(_col, propKey, context);
			if (result != null)
			{
				return result;
			}
			TableRow r = Table.Rows.FindRow(_row);
			if (r != null && r.HasStyle)
			{
				result = r.Style.GetPropValueNoDefTable(propKey, context);
				if (result != null)
				{
					return result;
				}
			}
			return Table.RowGroups.GetPropValueNoDefTable(_row, propKey, context);
		}

		object IStyleOwner.GetNonAmbientPropValue(int propKey, PropertyContext context)
		{
			return null;
		}

		bool IStyleOwner.HasStyle
		{
			get { return HasStyle; }
		}

		Style IStyleOwner.Style
		{
			get { return Style; }
		}

		IStyleOwner IStyleOwner.AmbientParent
		{
			get { return Table; }
		}

		/// <summary>
		/// The cell has no dictionary of its own and uses the table's.
		/// </summary>
		Dictionary IStyleOwner.Dictionary
		{
			get { return ((IStyleOwner)Table).Dictionary; }
		}

		#region IC1NativeSerializable Members

		void C1.TalreNex.NativeSerialization.IC1NativeSerializable.Serialize(NativeWriter writer)
		{
			NS_Serialize(writer);
		}

		void C1.TalreNex.NativeSerialization.IC1NativeSerializable.Deserialize(NativeReader reader)
		{
			NS_Deserialize(reader);
		}
		#endregion
	}
}
