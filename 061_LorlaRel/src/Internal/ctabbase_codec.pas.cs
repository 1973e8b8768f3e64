/*
 * Collects pen, brush, symbol and font styles into deduplicated, reference-counted tables and
 * writes the pen, brush and symbol tables out as style records. It also turns layer shapes into
 * typed map records with their pen, brush and symbol settings, records 4-byte values per ID in an
 * ID file, and writes point, line, poly and text object records field by field. Style codes from
 * the Find methods are 1-based positions in their table; 0 means no style. Object records switch
 * between full 32-bit coordinates and 16-bit offsets from an origin, depending on IsCompressed.
 */
using System;

namespace Internal
{
	using LorlaRel.RENNORIX;
	using __Global = LorlaRel.RTL.__Global;

	/// <summary>
	/// Four growable tables that assign each distinct style a 1-based code and count how often each
	/// code was requested; WriteStyleTable later writes the entries in code order.
	/// </summary>
	internal class TabStyleTable
	{
		internal int penCount; // Pen
		internal int penCapacity; // Pen
		internal int brushCount; // Brush
		internal int symbolCount; // Symbol
		internal int brushCapacity; // Brush
		internal int fontCount; // Font
		internal int fontCapacity; // Font
		internal int symbolCapacity; // Symbol
		/// <summary>
		/// Each array holds Count used entries out of Capacity slots; slots past the count are
		/// spare room left by Array.Resize and are never written.
		/// </summary>
		internal DRAROVEL_TABPenDef[] pens;
		internal DRAROVEL_TABBrushDef[] brushes;
		internal DRAROVEL_TABSymbolDef[] symbols;
		internal DRAROVEL_TABFontDef[] fonts;
		/// <summary>
		/// All four arrays start as null (symbols and fonts keep the field default). Array.Resize
		/// creates each array on the first add, so an empty table needs no allocation.
		/// </summary>
		public TabStyleTable() // constructor
		{
			unchecked
			{
				pens = null;
				brushes = null;
				penCount = 0;
				brushCount = 0;
				fontCount = 0;
				symbolCount = 0;
				penCapacity = 0;
				brushCapacity = 0;
				fontCapacity = 0;
				symbolCapacity = 0;
			} // unchecked
		} // constructor TabStyleTable
		/// <summary>
		/// Writes every pen, then every brush, then every symbol, in table order, so a record's
		/// position within its type matches the code the Find methods returned for it. Each record
		/// starts with its type number, given once through VVck and once through oVVe.
		/// </summary>
		public void WriteStyleTable(lbw writer) // StyleTable_Write
		{
			unchecked
			{
				int i;
				byte pixelWidth, pointWidth;

				// The if guard before each do-while makes a zero count write nothing; without it,
				// the loop body would run once with index 0.
				int last = penCount - 1;
				i = 0;
				if (i <= last)
				{
					do
					{
						// When a point width is set, it replaces the pixel width. Only its low
						// byte is stored, and widths of 255 or more also encode the high part in
						// the pixel byte. Example: nPointWidth 600 gives pointWidth 600 & 255 = 88
						// and pixelWidth 8 + trunc(600 / 256) = 10. Point widths from 1 to 254
						// leave pixelWidth at 1.
						pixelWidth = (byte)1; // pen size in pixels
						pointWidth = (byte)0; // no point size
						if (pens[i].nPointWidth > 0)
						{
							pointWidth = (byte)(pens[i].nPointWidth & 255);
							if (pens[i].nPointWidth >= 255)
								pixelWidth = (byte)(8L + LorlaRel.RTL.__Global.TruncS(1d * pens[i].nPointWidth / 256d));
						}
						else
							pixelWidth = (byte)(LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Max((int)pens[i].nPixelWidth, 1), 7));
						writer.VVck(1); // StyleType = Pen
						writer.oVVe(1); // StyleRecord StyleType = Pen
						writer.FVV0(pens[i].nRefCount); // Reference count
						writer.oVVe(pixelWidth); // Pixel width
						writer.oVVe(pens[i].nLinePattern); // Line pattern
						writer.oVVe(pointWidth); // Point width
						writer.oVVe(pens[i].rgbColor.R); // R
						writer.oVVe(pens[i].rgbColor.G); // G
						writer.oVVe(pens[i].rgbColor.B); // B
						i++;
					}
					while (i <= last);
				}
				// brush table
				last = brushCount - 1;
				i = 0;
				if (i <= last)
				{
					do
					{
						writer.VVck(2); // StyleType = Brush
						writer.oVVe(2); // StyleRecord StyleType = Brush
						writer.FVV0(brushes[i].nRefCount); // Reference count
						writer.oVVe(brushes[i].nFillPattern);
						writer.oVVe(brushes[i].bTransparentFill);
						writer.oVVe(brushes[i].rgbFGColor.R);
						writer.oVVe(brushes[i].rgbFGColor.G);
						writer.oVVe(brushes[i].rgbFGColor.B);
						writer.oVVe(brushes[i].rgbBGColor.R);
						writer.oVVe(brushes[i].rgbBGColor.G);
						writer.oVVe(brushes[i].rgbBGColor.B);
						i++;
					}
					while (i <= last);
				}
				last = symbolCount - 1;
				i = 0;
				if (i <= last)
				{
					do
					{
						writer.VVck(4); // StyleType = Symbol
						writer.oVVe(4); // StyleRecord StyleType = Symbol
						writer.FVV0(symbols[i].nRefCount); // Reference count
						writer.QVVm((short)symbols[i].nSymbolNo);
						writer.QVVm((short)symbols[i].nPointSize);
						writer.oVVe(symbols[i].nUnknownValue);
						writer.oVVe(symbols[i].rgbColor.R);
						writer.oVVe(symbols[i].rgbColor.G);
						writer.oVVe(symbols[i].rgbColor.B);
						i++;
					}
					while (i <= last);
				}
				// pKCo is called once, after the last symbol record, and not after each table.
				writer.pKCo();
			} // unchecked
		} // StyleTable_Write
		/// <summary>
		/// Returns the 1-based code of a pen equal in pixel width, pattern, point width and ARGB
		/// colour, raising its reference count. If no pen matches, it appends a copy with count 1.
		/// Example: on an empty table the first pen gets code 1; asking again for an identical pen
		/// returns 1 and sets its count to 2.
		/// </summary>
		public int FindPenCode(DRAROVEL_TABPenDef pen) // FindPenCode
		{
			unchecked
			{
				int i, code;
				DRAROVEL_TABPenDef existing;

				// A line pattern below 1 means no pen. It returns 0 without touching the table, so
				// such a pen never gets an entry or a count.
				if (pen.nLinePattern < 1)
				{
					return 0;
				}
				code = 0;
				int last = penCount - 1;
				i = 0;
				if (i <= last)
				{
					do
					{
						existing = pens[i];
						if ((existing.nPixelWidth == pen.nPixelWidth) && (existing.nLinePattern == pen.nLinePattern) &&
							(existing.nPointWidth == pen.nPointWidth) && (existing.rgbColor.ARGB == pen.rgbColor.ARGB))
						{
							// Codes are the index plus one, which keeps 0 free as the no-pen code.
							code = i + 1;
							pens[i].nRefCount++;
							break;
						}
						i++;
					}
					while (i <= last);
				}
				if (code == 0)
				{
					// The table grows in steps of 20 slots. For example, the 21st distinct pen
					// raises the capacity from 20 to 40 before being stored at index 20.
					if (penCount >= penCapacity)
					{
						penCapacity += 20;
						Array.Resize(ref pens, penCapacity);
					}
					pens[penCount].nPixelWidth = pen.nPixelWidth;
					pens[penCount].nLinePattern = pen.nLinePattern;
					pens[penCount].nPointWidth = pen.nPointWidth;
					pens[penCount].rgbColor = pen.rgbColor;
					pens[penCount].nRefCount = 1;
					penCount++;
					// After the increment, the count equals the new entry's index plus one, so it
					// is that entry's code.
					code = penCount;
				}
				return code;
			} // unchecked
		} // FindPenCode
		/// <summary>
		/// Works like FindPenCode for brushes, matching on fill pattern, transparency and both ARGB
		/// colours; a fill pattern below 1 gives code 0 and no entry.
		/// </summary>
		public int FindBrushCode(DRAROVEL_TABBrushDef brush) // FindBrushCode
		{
			unchecked
			{
				int i, code;
				DRAROVEL_TABBrushDef existing;

				if (brush.nFillPattern < 1)
				{
					return 0;
				}
				code = 0;
				int last = brushCount - 1;
				i = 0;
				if (i <= last)
				{
					do
					{
						existing = brushes[i];
						if ((existing.nFillPattern == brush.nFillPattern) &&
							(existing.bTransparentFill == brush.bTransparentFill) &&
							(existing.rgbFGColor.ARGB == brush.rgbFGColor.ARGB) && (existing.rgbBGColor.ARGB == brush.rgbBGColor.ARGB))
						{
							// This loop has no break, so it scans the whole table. Every matching
							// entry has its count raised, and code ends up holding the last match.
							// Because entries are only appended when nothing matches, the table
							// normally holds at most one match.
							code = i + 1;
							brushes[i].nRefCount++;
						}
						i++;
					}
					while (i <= last);
				}
				if (code == 0)
				{
					if (brushCount >= brushCapacity)
					{
						brushCapacity += 20;
						Array.Resize(ref brushes, brushCapacity);
					}
					brushes[brushCount].nFillPattern = brush.nFillPattern;
					brushes[brushCount].bTransparentFill = brush.bTransparentFill;
					brushes[brushCount].rgbFGColor = brush.rgbFGColor;
					brushes[brushCount].rgbBGColor = brush.rgbBGColor;
					brushes[brushCount].nRefCount = 1;
					brushCount++;
					code = brushCount;
				}
				return code;
			} // unchecked
		} // FindBrushCode
		/// <summary>
		/// Matches on symbol number, point size, nUnknownValue and ARGB colour. Unlike pens and
		/// brushes there is no value that means "none", so every call returns a code of 1 or more.
		/// </summary>
		public int FindSymbolCode(DRAROVEL_TABSymbolDef symbol) // FindSymbolCode
		{
			unchecked
			{
				int i;
				int code = 0;
				DRAROVEL_TABSymbolDef existing;

				int last = symbolCount - 1;
				i = 0;
				if (i <= last)
				{
					do
					{
						existing = symbols[i];
						if ((existing.nSymbolNo == symbol.nSymbolNo) && (existing.nPointSize == symbol.nPointSize) &&
							(existing.nUnknownValue == symbol.nUnknownValue) && (existing.rgbColor.ARGB == symbol.rgbColor.ARGB))
						{
							// As with brushes, scanning continues after a match, and the last
							// matching index decides the code.
							code = i + 1;
							symbols[i].nRefCount++;
						}
						i++;
					}
					while (i <= last);
				}
				if (code == 0)
				{
					if (symbolCount >= symbolCapacity)
					{
						symbolCapacity += 20;
						Array.Resize(ref symbols, symbolCapacity);
					}
					symbols[symbolCount].nSymbolNo = symbol.nSymbolNo;
					symbols[symbolCount].nPointSize = symbol.nPointSize;
					symbols[symbolCount].nUnknownValue = symbol.nUnknownValue;
					symbols[symbolCount].rgbColor = symbol.rgbColor;
					symbols[symbolCount].nRefCount = 1;
					symbolCount++;
					code = symbolCount;
				}
				return code;
			} // unchecked
		} // FindSymbolCode
		/// <summary>
		/// Fonts are matched only by name, through CompareText, so two requests that differ in
		/// anything else share one code. A new name is appended with count 1 and gets the next
		/// code.
		/// </summary>
		public int FindFontCode(DRAROVEL_TABFontDef font) // FindFontCode
		{
			unchecked
			{
				int i;
				int code = 0;
				DRAROVEL_TABFontDef existing;

				int last = fontCount - 1;
				i = 0;
				if (i <= last)
				{
					do
					{
						existing = fonts[i];
						if (LorlaRel.RTL.__Global.CompareText(existing.szFontName, font.szFontName) == 0)
						{
							code = i + 1;
							fonts[i].nRefCount++;
						}
						i++;
					}
					while (i <= last);
				}
				if (code == 0)
				{
					if (fontCount >= fontCapacity)
					{
						fontCapacity += 20;
						Array.Resize(ref fonts, fontCapacity);
					}
					fonts[fontCount].szFontName = font.szFontName;
					fonts[fontCount].nRefCount = 1;
					fontCount++;
					code = fontCount;
				}
				return code;
			} // unchecked
		} // FindFontCode
	} // end of class TabStyleTable

	/// <summary>
	/// Shared base for TAB layers. It holds the shape-to-record mapping and the conversions from
	/// layer styles to TAB codes. Its open, close, extent and read members do nothing here, so a
	/// derived layer has to override them to be usable.
	/// </summary>
	internal class TabLayerBase : DRAROVEL_LayerVector
	{
		protected MapRecordWriter currentRecord;
		protected internal override void doDestroy() // destructor
		{
			unchecked
			{
				base.doDestroy();
			} // unchecked
		} // doDestroy
		public TabLayerBase() // constructor
		{
			unchecked
			{
			} // unchecked
		} // constructor TabLayerBase
		/// <summary>
		/// Returns -1 and performs no open; any other result has to come from an override.
		/// </summary>
		public virtual int OpenEx(string path) // OpenEx
		{
			unchecked
			{
				int result = -1;
				return result;
			} // unchecked
		} // OpenEx
		public virtual void Close() // Close
		{
			unchecked
			{
			} // unchecked
		} // Close
		public virtual void GetTabExtent(ref DRAROVEL_Extent extent) // GetExtent_Mapinfo
		{
			unchecked
			{
			} // unchecked
		} // GetExtent_Mapinfo
		public virtual void ReadRecord(MapRecordWriter record) // ReadRecord
		{
			unchecked
			{
			} // unchecked
		} // ReadRecord
		/// <summary>
		/// Builds a new record for one shape. It picks the record class from the shape type and
		/// label, links the shape, and then copies the style settings that belong to that kind of
		/// geometry. Shape types outside the listed cases get a plain MapRecordWriter and no style
		/// calls.
		/// </summary>
		public MapRecordWriter ShapeToRecord(DRAROVEL_Shape shape) // ShpToRec
		{
			unchecked
			{
				// The "DRAROVEL_LayerTAB.ExportLabelAsPoint" metadata flag defaults to false; when
				// set, labelled points are written as plain point records and the label is dropped
				// from the object.
				bool labelAsPoint = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_LayerTAB.ExportLabelAsPoint", false);
				MapRecordWriter record;
				// A point becomes a text record only when it has a non-empty label and the
				// export-as-point flag is off. Otherwise it stays a point record, even when it has
				// a label.
				switch (shape.ShapeType)
				{
					case DRAROVEL_ShapeType.Point:
						if (labelAsPoint)
							record = new MapPointRecord();
						else if (!LorlaRel.RTL.__Global.IsStringEmpty(shape.GetLabel()))
							record = new MapTextRecord();
						else
							record = new MapPointRecord();
						break;
					case DRAROVEL_ShapeType.Arc:
						record = new MapPolylineRecord(); // TObjPolyline.Create
						break;
					case DRAROVEL_ShapeType.Polygon:
					case DRAROVEL_ShapeType.MultiPatch:
						record = new mbS(); // TObjRegion.Create
						break;
					case DRAROVEL_ShapeType.MultiPoint:
						record = new MapMultiPointRecord(); // TObjMultipoint.Create
						break;
					case DRAROVEL_ShapeType.Null:
						record = new MapRecordWriter(); // TObjGenericRecord.Create
						break;
					case DRAROVEL_ShapeType.Complex:
						record = new MapRecordWriter(); // TObjGenericRecord.Create
						break;
					default:
						record = new MapRecordWriter(); // TObjGenericRecord.Create
						break;
				} // endif
				// The shape is attached before any setter runs, and SetTextDef also receives the
				// shape itself.
				record.featureShape = shape;
				switch (shape.ShapeType)
				{
					case DRAROVEL_ShapeType.Point:
					case DRAROVEL_ShapeType.MultiPoint:
						// Points and multipoints always get symbol number 32. Their marker size
						// goes through ConvertSize and is then narrowed to ushort.
						record.SetSymbolNo(32);
						record.SetSymbolSize((ushort)ConvertSize(shape.Params.Marker.Size)); // Symbol Size
						record.SetSymbolColor(shape.Params.Marker.Color); // Symbol Color

						// This test must match the one that chose the record class above, because
						// the cast to MapTextRecord is valid only when that class was created.
						if ((shape.ShapeType == DRAROVEL_ShapeType.Point) && (!labelAsPoint) && (!LorlaRel.RTL.__Global.IsStringEmpty(shape.GetLabel())))
						{
							// For labelled points, the pen colour also takes the marker colour,
							// and the text rotation is converted from the layer's label radians to
							// degrees.
							record.SetPenColor(shape.Params.Marker.Color);
							(record as MapTextRecord).SetTextDef( // TObjGenericText.SetTextDef
								LorlaRel.RTL.__Global.RadToDeg(shape.Layer.Params.Labels.Rotate), 0d, 0d,
								shape.Layer.Params.Labels.FontColor, shape.Layer.Params.Labels.Color, -1, -1, -1,
								shape); // Font Params
						} // endif
						break;
					case DRAROVEL_ShapeType.Arc:
						record.SetPenColor(shape.Params.Line.Color); // Line Color
						record.SetPenPattern((byte)ConvertPenStyle(shape.Params.Line.Style)); // Line Style
						record.SetPenWidth(ConvertSize(shape.Params.Line.Width)); // Line Width
						break;
					case DRAROVEL_ShapeType.Polygon:
					case DRAROVEL_ShapeType.MultiPatch:
						// Foreground and background brush colour both take the same area colour,
						// and the brush transparency is set to 0, so the area's pattern is drawn
						// over that single colour.
						record.SetBrushFGColor(shape.Params.Area.Color); // Background Color
						record.SetBrushBGColor(shape.Params.Area.Color); // Fill Color
						record.SetBrushPattern((byte)ConvertBrushStyle(shape.Params.Area.Pattern)); // Fill Style
						record.SetBrushTransparent(0);
						record.SetPenColor(shape.Params.Area.OutlineColor); // Line Color
						record.SetPenPattern((byte)ConvertPenStyle(shape.Params.Area.OutlineStyle)); // Line Style
						record.SetPenWidth(ConvertSize(shape.Params.Area.OutlineWidth)); // Line Width
						break;
				} // endif
				return record;
			} // unchecked
		} // ShpToRec
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public new class MetaClass : DRAROVEL_LayerVector.MetaClass
		{
			protected internal MetaClass() // ctor
			{
				unchecked
				{
				} // unchecked
			} // constructor MetaClass

			public static readonly MetaClass Instance;
			static MetaClass()
			{
				unchecked
				{
					Instance = new MetaClass();
				} // unchecked
			} // MetaClass ctor

			public override System.Type ActualType() { return typeof(TabLayerBase); }
			public override object @new() { return new TabLayerBase(); }
		} // MetaClass ctor MetaClass
		/// <summary>
		/// Maps the eight listed brush styles to TAB pattern numbers 1 to 8, in the order shown.
		/// Any other style gives 0, which FindBrushCode would treat as no brush if it reached it as
		/// the fill pattern.
		/// </summary>
		internal static int ConvertBrushStyle(DRAROVEL_BrushStyle style) // Convert_StyleToTAB
		{
			unchecked
			{
				int result;
				switch (style)
				{
					case DRAROVEL_BrushStyle.Clear:
						result = 1;
						break;
					case DRAROVEL_BrushStyle.Solid:
						result = 2;
						break;
					case DRAROVEL_BrushStyle.Horizontal:
						result = 3;
						break;
					case DRAROVEL_BrushStyle.Vertical:
						result = 4;
						break;
					case DRAROVEL_BrushStyle.BDiagonal:
						result = 5;
						break;
					case DRAROVEL_BrushStyle.FDiagonal:
						result = 6;
						break;
					case DRAROVEL_BrushStyle.Cross:
						result = 7;
						break;
					case DRAROVEL_BrushStyle.DiagCross:
						result = 8;
						break;
					default:
						result = 0;
						break;
				} // endif
				return result;
			} // unchecked
		} // Convert_StyleToTAB
		/// <summary>
		/// Maps the listed pen styles to TAB line pattern numbers; Clear maps to 1 and Solid to 2.
		/// Any other style gives 0, below the minimum of 1 that FindPenCode needs to store a pen.
		/// </summary>
		internal static int ConvertPenStyle(DRAROVEL_PenStyle style) // Convert_LineStyleToTAB
		{
			unchecked
			{
				int result;
				switch (style)
				{
					case DRAROVEL_PenStyle.Solid:
						result = 2;
						break;
					case DRAROVEL_PenStyle.Dot:
						result = 3;
						break;
					case DRAROVEL_PenStyle.Dash:
						result = 5;
						break;
					case DRAROVEL_PenStyle.DashDot:
						result = 14;
						break;
					case DRAROVEL_PenStyle.DashDotDot:
						result = 20;
						break;
					case DRAROVEL_PenStyle.Clear:
						result = 1;
						break;
					default:
						result = 0;
						break;
				} // endif
				return result;
			} // unchecked
		} // Convert_LineStyleToTAB
		/// <summary>
		/// Negative sizes are returned as their absolute value unchanged, for example -3 gives 3.
		/// Positive sizes are scaled by 96/1440 and rounded, with a floor of 1. For example, 30
		/// gives 2880 / 1440 = 2, while 10 gives 960 (not above 1440), so it returns 1. Zero gives
		/// 0.
		/// </summary>
		internal static int ConvertSize(int size) // Convert_SizeToTAB
		{
			unchecked
			{
				int result;
				if (size < 0)
				{
					result = -size;
				}
				else
				{
					if (size > 0)
					{
						double scaled = 1d * size * 96d;
						if (scaled > 1440d)
						{
							result = (int)(LorlaRel.RTL.__Global.RoundS(scaled / 1440d));
						}
						else
						{
							result = 1;
						}
					}
					else
					{
						result = 0;
					}
				}
				return result;
			} // unchecked
		} // Convert_SizeToTAB
	} // end of class TabLayerBase
	/// <summary>
	/// Writes one 4-byte value per 1-based ID, ID n going at byte offset (n - 1) * 4 of the block
	/// object. lastId tracks the highest ID written so far, which decides how each position is
	/// requested.
	/// </summary>
	internal class TabIdFile : DRAROVEL_BufferedFileStream
	{
		internal string fileName;
		internal DRAROVEL_BufferedFileStream stream;
		internal Kbf block;
		internal int blockSize;
		internal int lastId;
		internal MapBlockManager blockManager;
		/// <summary>
		/// The base stream opens the path in the given mode; this constructor only records the
		/// path.
		/// </summary>
		public TabIdFile(string path, DRAROVEL_StreamMode mode) : base(path, mode) // constructor: the file holds none; opens the .ID file path
		{
			fileName = path;
		}
		/// <summary>
		/// The block is released through FreeObject before the base stream is destroyed, and the
		/// result is written back into the field.
		/// </summary>
		protected internal override void doDestroy() // destructor
		{
			unchecked
			{
				object obj = block;
				__Global.FreeObject(ref obj);
				block = (Kbf)obj;
				base.doDestroy();
			} // unchecked
		} // doDestroy
		/// <summary>
		/// Does nothing when no block is attached or the ID is below 1. Otherwise it positions the
		/// block at the ID's slot and writes the value there.
		/// </summary>
		public void Put(int id, int value) // Put
		{
			unchecked
			{
				if (block == null)
				{
					return;
				} // endif
				if (id < 1)
				{
					return;
				} // endif
				// Both values are block indexes, found by dividing the slot's byte offset by
				// blockSize. Example with blockSize 512: lastId 100 gives trunc(396 / 512) = 0,
				// and id 200 gives trunc(796 / 512) = 1. Since 1 is past block 0, zVVQ is called
				// with false.
				int lastBlock = (int)(LorlaRel.RTL.__Global.TruncS((lastId - 1) * 4d / blockSize));
				int targetBlock = (int)(LorlaRel.RTL.__Global.TruncS((id - 1) * 4d / blockSize));
				// The second argument to zVVQ is true only when something has already been written
				// and the target lies in a block at or before the last one used.
				if ((lastId > 0) && (targetBlock <= lastBlock))
				{
					block.zVVQ((id - 1) * 4, true, false);
				}
				else
				{
					block.zVVQ((id - 1) * 4, false, false);
				} // endif
				// lastId only grows, so writing a lower ID afterwards does not move the boundary
				// used for later calls.
				lastId = LorlaRel.RTL.__Global.Max(lastId, id);
				block.FVV0(value);
			} // unchecked
		} // Put
		/// <summary>
		/// Returns at once when the stream field is null. Otherwise it calls pKCo on the block
		/// before freeing it, then clears the name and closes the base stream; the block must still
		/// exist at this point.
		/// </summary>
		public void CloseFile() // Close
		{
			unchecked
			{
				if (stream == null)
				{
					return;
				} // endif
				block.pKCo();
				object obj = block;
				__Global.FreeObject(ref obj);
				block = (Kbf)obj;
				fileName = "";
				base.Close();
			} // unchecked
		} // Close
	} // end of class TabIdFile
	/// <summary>
	/// Adds a data pointer and size to an object record; the poly and text records write these two
	/// fields right after their header.
	/// </summary>
	internal class TabDataObject : MapObjectRecord
	{
		public int DataPointer;
		public uint DataSize;
		public override MapObjectRecord.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public new class MetaClass : MapObjectRecord.MetaClass
		{
			protected internal MetaClass() // ctor
			{
				unchecked
				{
				} // unchecked
			} // constructor MetaClass

			public static readonly MetaClass Instance;
			static MetaClass()
			{
				unchecked
				{
					Instance = new MetaClass();
				} // unchecked
			} // MetaClass ctor

			public override System.Type ActualType() { return typeof(TabDataObject); }
			public override object @new() { return new TabDataObject(); }
		} // MetaClass ctor MetaClass
		public TabDataObject() // constructor
		{
			unchecked
			{
			} // unchecked
		} // constructor TabDataObject
	} // end of class TabDataObject
	/// <summary>
	/// Its Write override is empty, so a record of this class emits no bytes, not even the header.
	/// </summary>
	internal class TabEmptyObjectA : MapObjectRecord
	{
		public override void Write(Tb5 writer) // Update
		{
			unchecked
			{
			} // unchecked
		} // Update
		public override MapObjectRecord.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public new class MetaClass : MapObjectRecord.MetaClass
		{
			protected internal MetaClass() // ctor
			{
				unchecked
				{
				} // unchecked
			} // constructor MetaClass

			public static readonly MetaClass Instance;
			static MetaClass()
			{
				unchecked
				{
					Instance = new MetaClass();
				} // unchecked
			} // MetaClass ctor

			public override System.Type ActualType() { return typeof(TabEmptyObjectA); }
			public override object @new() { return new TabEmptyObjectA(); }
		} // MetaClass ctor MetaClass
		public TabEmptyObjectA() // constructor
		{
			unchecked
			{
			} // unchecked
		} // constructor TabEmptyObjectA
	} // end of class TabEmptyObjectA
	/// <summary>
	/// A point record: the header, the location (in compressed or full form, as IsCompressed
	/// decides), then a one-byte symbol ID.
	/// </summary>
	internal class TabPointObject : MapObjectRecord
	{
		public System.Drawing.Point Location;
		public byte SymbolId;
		public override void Write(Tb5 writer) // Update
		{
			unchecked
			{
				this.WriteHeader(writer);
				writer.kVcJ(Location, this.IsCompressed());
				writer.oVVe(SymbolId);
			} // unchecked
		} // Update
		public override MapObjectRecord.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public new class MetaClass : MapObjectRecord.MetaClass
		{
			protected internal MetaClass() // ctor
			{
				unchecked
				{
				} // unchecked
			} // constructor MetaClass

			public static readonly MetaClass Instance;
			static MetaClass()
			{
				unchecked
				{
					Instance = new MetaClass();
				} // unchecked
			} // MetaClass ctor

			public override System.Type ActualType() { return typeof(TabPointObject); }
			public override object @new() { return new TabPointObject(); }
		} // MetaClass ctor MetaClass
		public TabPointObject() // constructor
		{
			unchecked
			{
			} // unchecked
		} // constructor TabPointObject
	} // end of class TabPointObject
	/// <summary>
	/// Like TabEmptyObjectA, its Write emits no bytes at all.
	/// </summary>
	internal class TabEmptyObjectB : MapObjectRecord
	{
		public override void Write(Tb5 writer) // Update
		{
			unchecked
			{
			} // unchecked
		} // Update
		public override MapObjectRecord.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public new class MetaClass : MapObjectRecord.MetaClass
		{
			protected internal MetaClass() // ctor
			{
				unchecked
				{
				} // unchecked
			} // constructor MetaClass

			public static readonly MetaClass Instance;
			static MetaClass()
			{
				unchecked
				{
					Instance = new MetaClass();
				} // unchecked
			} // MetaClass ctor

			public override System.Type ActualType() { return typeof(TabEmptyObjectB); }
			public override object @new() { return new TabEmptyObjectB(); }
		} // MetaClass ctor MetaClass
		public TabEmptyObjectB() // constructor
		{
			unchecked
			{
			} // unchecked
		} // constructor TabEmptyObjectB
	} // end of class TabEmptyObjectB
	/// <summary>
	/// Its Write is empty too, so nothing is written for this record.
	/// </summary>
	internal class TabEmptyObjectC : MapObjectRecord
	{
		public override void Write(Tb5 writer) // Update
		{
			unchecked
			{
			} // unchecked
		} // Update
		public override MapObjectRecord.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public new class MetaClass : MapObjectRecord.MetaClass
		{
			protected internal MetaClass() // ctor
			{
				unchecked
				{
				} // unchecked
			} // constructor MetaClass

			public static readonly MetaClass Instance;
			static MetaClass()
			{
				unchecked
				{
					Instance = new MetaClass();
				} // unchecked
			} // MetaClass ctor

			public override System.Type ActualType() { return typeof(TabEmptyObjectC); }
			public override object @new() { return new TabEmptyObjectC(); }
		} // MetaClass ctor MetaClass
		public TabEmptyObjectC() // constructor
		{
			unchecked
			{
			} // unchecked
		} // constructor TabEmptyObjectC
	} // end of class TabEmptyObjectC
	/// <summary>
	/// A line record: the header, the start and end points in the same coordinate form, then a
	/// one-byte pen ID.
	/// </summary>
	internal class TabLineObject : MapObjectRecord
	{
		public System.Drawing.Point StartPoint;
		public System.Drawing.Point EndPoint;
		public byte PenId;
		public override void Write(Tb5 writer) // Update
		{
			unchecked
			{
				this.WriteHeader(writer);
				writer.kVcJ(StartPoint, this.IsCompressed());
				writer.kVcJ(EndPoint, this.IsCompressed());
				writer.oVVe(PenId);
			} // unchecked
		} // Update
		public override MapObjectRecord.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public new class MetaClass : MapObjectRecord.MetaClass
		{
			protected internal MetaClass() // ctor
			{
				unchecked
				{
				} // unchecked
			} // constructor MetaClass

			public static readonly MetaClass Instance;
			static MetaClass()
			{
				unchecked
				{
					Instance = new MetaClass();
				} // unchecked
			} // MetaClass ctor

			public override System.Type ActualType() { return typeof(TabLineObject); }
			public override object @new() { return new TabLineObject(); }
		} // MetaClass ctor MetaClass
		public TabLineObject() // constructor
		{
			unchecked
			{
			} // unchecked
		} // constructor TabLineObject
	} // end of class TabLineObject
	/// <summary>
	/// Writes a poly-type record: the header, then the data pointer and size, an optional section
	/// count, the label point and bounds (as 16-bit offsets from CompressedOrigin when compressed,
	/// 32-bit values otherwise), the pen ID and, for some object types, a brush ID.
	/// </summary>
	internal class TabPolyObject : TabDataObject
	{
		public ushort SectionCount;
		public System.Drawing.Point LabelPoint;
		public System.Drawing.Point CompressedOrigin;
		public byte PenId;
		public byte BrushId;
		public bool Smooth;
		public override void Write(Tb5 writer) // Update
		{
			unchecked
			{
				this.WriteHeader(writer);
				writer.FVV0(DataPointer);
				if (Smooth)
				{
					// Smooth is carried in the top bit of the size field. For example, DataSize
					// 100 with Smooth set is written as 0x80000064, so real sizes must stay below
					// 2^31.
					writer.FVV0((int)(DataSize | 2147483648u));
				}
				else
				{
					writer.FVV0((int)DataSize);
				}
				// The section count is written for every object type except 7 and 8, so readers of
				// those types see one 16-bit field fewer.
				if ((ObjectType != 7) && (ObjectType != 8))
				{
					writer.QVVm((short)SectionCount);
				}
				if (this.IsCompressed())
				{
					// In compressed form, the label is written as offsets from the origin,
					// followed by the origin itself at full width. Example: label X 1,000,500 with
					// origin X 1,000,000 is written as 500, then 1,000,000. Offsets that do not
					// fit in a short wrap because of the cast.
					writer.QVVm((short)(LabelPoint.X - CompressedOrigin.X));
					writer.QVVm((short)(LabelPoint.Y - CompressedOrigin.Y));
					writer.FVV0(CompressedOrigin.X);
					writer.FVV0(CompressedOrigin.Y);
				}
				else
				{
					writer.FVV0(LabelPoint.X);
					writer.FVV0(LabelPoint.Y);
				}
				if (this.IsCompressed())
				{
					// The bounds use the same origin as the label, and again every offset has to
					// fit in 16 bits.
					writer.QVVm((short)(Bounds.XMin - CompressedOrigin.X));
					writer.QVVm((short)(Bounds.YMin - CompressedOrigin.Y));
					writer.QVVm((short)(Bounds.XMax - CompressedOrigin.X));
					writer.QVVm((short)(Bounds.YMax - CompressedOrigin.Y));
				}
				else
				{
					writer.FVV0(Bounds.XMin);
					writer.FVV0(Bounds.YMin);
					writer.FVV0(Bounds.XMax);
					writer.FVV0(Bounds.YMax);
				}
				writer.oVVe(PenId);
				// Only object types 13, 14, 46 and 47 carry a brush byte; all other types end at
				// the pen ID.
				switch (ObjectType)
				{
					case 14:
					case 13:
					case 47:
					case 46:
						writer.oVVe(BrushId);
						break;
				} // endif
			} // unchecked
		} // Update
		public override MapObjectRecord.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public new class MetaClass : TabDataObject.MetaClass
		{
			protected internal MetaClass() // ctor
			{
				unchecked
				{
				} // unchecked
			} // constructor MetaClass

			public static readonly MetaClass Instance;
			static MetaClass()
			{
				unchecked
				{
					Instance = new MetaClass();
				} // unchecked
			} // MetaClass ctor

			public override System.Type ActualType() { return typeof(TabPolyObject); }
			public override object @new() { return new TabPolyObject(); }
		} // MetaClass ctor MetaClass
		public TabPolyObject() // constructor
		{
			unchecked
			{
			} // unchecked
		} // constructor TabPolyObject
	} // end of class TabPolyObject
	/// <summary>
	/// Write is an empty override, so this record adds nothing to the output.
	/// </summary>
	internal class TabEmptyObjectD : MapObjectRecord
	{
		public override void Write(Tb5 writer) // Update
		{
			unchecked
			{
			} // unchecked
		} // Update
		public override MapObjectRecord.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public new class MetaClass : MapObjectRecord.MetaClass
		{
			protected internal MetaClass() // ctor
			{
				unchecked
				{
				} // unchecked
			} // constructor MetaClass

			public static readonly MetaClass Instance;
			static MetaClass()
			{
				unchecked
				{
					Instance = new MetaClass();
				} // unchecked
			} // MetaClass ctor

			public override System.Type ActualType() { return typeof(TabEmptyObjectD); }
			public override object @new() { return new TabEmptyObjectD(); }
		} // MetaClass ctor MetaClass
		public TabEmptyObjectD() // constructor
		{
			unchecked
			{
			} // unchecked
		} // constructor TabEmptyObjectD
	} // end of class TabEmptyObjectD
	/// <summary>
	/// Write is empty here as well; the record writes no header and no fields.
	/// </summary>
	internal class TabEmptyObjectE : MapObjectRecord
	{
		public override void Write(Tb5 writer) // Update
		{
			unchecked
			{
			} // unchecked
		} // Update
		public override MapObjectRecord.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public new class MetaClass : MapObjectRecord.MetaClass
		{
			protected internal MetaClass() // ctor
			{
				unchecked
				{
				} // unchecked
			} // constructor MetaClass

			public static readonly MetaClass Instance;
			static MetaClass()
			{
				unchecked
				{
					Instance = new MetaClass();
				} // unchecked
			} // MetaClass ctor

			public override System.Type ActualType() { return typeof(TabEmptyObjectE); }
			public override object @new() { return new TabEmptyObjectE(); }
		} // MetaClass ctor MetaClass
		public TabEmptyObjectE() // constructor
		{
			unchecked
			{
			} // unchecked
		} // constructor TabEmptyObjectE
	} // end of class TabEmptyObjectE
	/// <summary>
	/// A text record: the header, data pointer and length, justification, angle and font style,
	/// foreground and background RGB bytes, the label line end, the text height, font ID, bounds
	/// and pen ID, in that order.
	/// </summary>
	internal class TabTextObject : TabDataObject
	{
		public short Justification;
		public int Angle;
		public short FontStyle;
		public byte ForeRed;
		public byte ForeGreen;
		public byte ForeBlue;
		public byte BackRed;
		public byte BackGreen;
		public byte BackBlue;
		public int LineEndX;
		public int LineEndY;
		public int TextHeight;
		public byte FontId;
		public byte PenId;
		public override void Write(Tb5 writer) // Update
		{
			unchecked
			{
				this.WriteHeader(writer);
				writer.FVV0(DataPointer);
				// The size and angle are narrowed to 16 bits here, while the poly record writes
				// its size as 32 bits.
				writer.QVVm((short)DataSize);
				writer.QVVm(Justification);
				writer.QVVm((short)Angle);
				writer.QVVm(FontStyle);
				writer.oVVe(ForeRed);
				writer.oVVe(ForeGreen);
				writer.oVVe(ForeBlue);
				writer.oVVe(BackRed);
				writer.oVVe(BackGreen);
				writer.oVVe(BackBlue);
				writer.kVcJ(LorlaRel.RTL.__Global.Point(LineEndX, LineEndY), this.IsCompressed());
				// The text height follows the same compressed-versus-full choice as the
				// coordinates: 16 bits when compressed, 32 bits otherwise.
				if (this.IsCompressed())
				{
					writer.QVVm((short)TextHeight);
				}
				else
				{
					writer.FVV0(TextHeight);
				}
				writer.oVVe(FontId);
				writer.QVcd(Bounds, this.IsCompressed());
				writer.oVVe(PenId);
			} // unchecked
		} // Update
		public override MapObjectRecord.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public new class MetaClass : TabDataObject.MetaClass
		{
			protected internal MetaClass() // ctor
			{
				unchecked
				{
				} // unchecked
			} // constructor MetaClass

			public static readonly MetaClass Instance;
			static MetaClass()
			{
				unchecked
				{
					Instance = new MetaClass();
				} // unchecked
			} // MetaClass ctor

			public override System.Type ActualType() { return typeof(TabTextObject); }
			public override object @new() { return new TabTextObject(); }
		} // MetaClass ctor MetaClass
		public TabTextObject() // constructor
		{
			unchecked
			{
			} // unchecked
		} // constructor TabTextObject
	} // end of class TabTextObject
} // end of namespace Internal
