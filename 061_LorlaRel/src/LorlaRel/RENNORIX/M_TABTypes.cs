using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	//------------------------------------------------------------------------
	// Interface class for a tool definition block
	//------------------------------------------------------------------------
	internal class T_BlockTool : T_BlockRaw
	{
		/// <summary>
		/// Payload size read from the block header at offset 2; it is only read back here, and
		/// CommitToFile derives the written value from nSizeUsed instead.
		/// </summary>
		internal int numDataBytes;
		/// <summary>
		/// File offset of the next tool block in the chain; 0 marks the last block, and it is
		/// written at offset 4 of the header.
		/// </summary>
		internal int nNextToolBlock;
		/// <summary>
		/// Starts at 1 for the block this object was created on and grows by one for each block
		/// chained on when the current one fills.
		/// </summary>
		internal int numBlocksInChain;

		/// <summary>
		/// Must be set through SetMAPBlockManagerRef before writing; CheckAvailableSpace
		/// dereferences it without a check, and WriteBytes only chains new blocks when it is set.
		/// </summary>
		internal T_BinBlockManager poBlockManagerRef;

		/**********************************************************************
		 *                   T_BlockTool::T_BlockTool()
		 **********************************************************************/
		public T_BlockTool(T_TABAccess _eAccessMode, bool _bHardBlockSize)
			: base(_eAccessMode, true)
		{
			nNextToolBlock = 0;
			numDataBytes = 0;
			numBlocksInChain = 1;

			poBlockManagerRef = null;
		}

		/**********************************************************************
		 *                   T_BlockTool::SetMAPBlockManagerRef()
		 **********************************************************************/
		public void SetMAPBlockManagerRef(T_BinBlockManager _poBlockMgr)
		{
			poBlockManagerRef = _poBlockMgr;
		}

		/**********************************************************************
		 *                   T_BlockTool::CheckAvailableSpace()
		 *
		 * Check that there is still enough space for a tool definition of
		 * type _nToolType in this block, and in case there is not enough
		 * space, allocate a new block.
		 **********************************************************************/
		public void CheckAvailableSpace(int _nToolType)
		{
			int nSpace;

			// Sizes are one type byte plus the record body written in WriteAllToolDefs: pen 1+4+6
			// = 11, brush 1+4+8 = 13, symbol 1+4+2+2+1+3 = 13.
			switch (_nToolType)
			{
				case 1: nSpace = 11; break; // Pen definition
				case 2: nSpace = 13; break; // Brush definition
				case 4: nSpace = 13; break; // Symbol definition
				// Unknown types reserve nothing, so no new block is ever chained for them here.
				default: nSpace = 0; break;
			}

			// Checked before each record so a record is never split across two blocks.
			if (GetNumUnusedBytes() < nSpace)
			{
				// Target block is full
				// Allocate a new block and continue writing in it.

				int nNewBlockAddress;
				nNewBlockAddress = poBlockManagerRef.AllocNewBlock();

				// The next pointer has to be set before CommitToFile, because commit writes it
				// into the header of the block being left.
				nNextToolBlock = nNewBlockAddress;

				// Flushes the full block to its own offset before the buffer is reused for the new
				// block.
				CommitToFile();

				// Init the new block... 
				this.InitNewBlock(fp, 512, nNewBlockAddress);

				this.numBlocksInChain++;
			}
		}

		/**********************************************************************
		 *                   T_BlockTool::SetNextToolBlock()
		 *
		 * Set the value for next block pointer in the linked list of blocks.
		 **********************************************************************/
		public void SetNextToolBlock(int _nNextToolBlockAddress)
		{
			this.nNextToolBlock = _nNextToolBlockAddress;
		}

		/**********************************************************************
		 *                   T_BlockTool::InitNewBlock()
		 *
		 * Init a new block that was just allocated.
		 **********************************************************************/
		public override int InitNewBlock(DRAROVEL_BufferedFileStream _fpSrc, int _nBlockSize, int _nFileOffset)
		{
			// The base call sets up the buffer and offset; the header below is then written into
			// it at position 0.
			base.InitNewBlock(_fpSrc, _nBlockSize, _nFileOffset);

			nNextToolBlock = 0;
			numDataBytes = 0;

			this.GotoByteInBlock(0);
			// 8-byte header: int16 block type, int16 data byte count, int32 next block pointer.
			// Data begins at byte 8.
			this.WriteInt16(5); // Type 5 block
			this.WriteInt16(0); // Data bytes
			this.WriteInt32(0); // nNextToolBlock not set yet

			return 0;
		}

		/**********************************************************************
		 *                   T_BlockTool::CommitToFile()
		 *
		 * Update object counter and write current contents of block to
		 * the file.
		 **********************************************************************/
		public override void CommitToFile()
		{
			if (this.pabyBuf == null)
				return;

			this.GotoByteInBlock(0);
			WriteInt16(5); // Type 5 block
			// Header is 8 bytes, so a block with nSizeUsed = 50 records 42 data bytes.
			WriteInt16((short)(nSizeUsed - 8)); // Data Bytes: Used-8bytes for header ... 
			WriteInt32(nNextToolBlock);			// Next tool block ... 

			base.CommitToFile();
		}

		/**********************************************************************
		 *                   T_BlockTool::WriteBytes()
		 *
		 * Write _nBytesToWrite bytes at current position in the block from
		 * the buffer pBuf.
		 **********************************************************************/
		public override void WriteBytes(int _nBytesToWrite, byte[] _pBuf)
		{
			// See self-consistency check in CheckAvailableSpace()
			if ((this.eAccess == T_TABAccess.Update) && (this.poBlockManagerRef != null) &&
				((this.nBlockSize - this.nCurPos) < _nBytesToWrite))
			{
				// Target block is full
				// Allocate a new block and continue writing in it.

				int nNewBlockAddress;
				nNewBlockAddress = poBlockManagerRef.AllocNewBlock();

				// Pointer set before commit so the old block links to the new one.
				this.SetNextToolBlock(nNewBlockAddress);

				this.CommitToFile();

				// Init the new block... 
				this.InitNewBlock(fp, 512, nNewBlockAddress);

				this.numBlocksInChain++;
			}

			base.WriteBytes(_nBytesToWrite, _pBuf);
		}

		/**********************************************************************
		 *                   T_BlockTool::InitBlockFromData()
		 *
		 * Init block with data copied from a buffer already loaded with
		 * data read from the file.
		 **********************************************************************/
		public override void InitBlockFromData(byte[] _pabyBuf, int _nBlockSize, int _nSizeUsed, bool _bMakeCopy, DRAROVEL_BufferedFileStream _fpSrc, int _nOffset)
		{
			base.InitBlockFromData(_pabyBuf, _nBlockSize, _nSizeUsed, _bMakeCopy, _fpSrc, _nOffset);

			// Skips the 2-byte block type and reads the rest of the header.
			this.GotoByteInBlock(2);
			this.numDataBytes = this.ReadInt16();
			this.nNextToolBlock = this.ReadInt32();

			// Leaves the cursor at the first data byte after the 8-byte header.
			this.GotoByteInBlock(0x8);
		}

		/**********************************************************************
		 *                   T_BlockTool::ReadBytes()
		 **********************************************************************/
		public override void ReadBytes(int _numBytes, int _offset, ref byte[] _pabyDstBuf)
		{
			return;
		}

		/**********************************************************************
		 *                   T_BlockTool::GetBlockClass()
		 *
		 * Returns class 5 ...
		 **********************************************************************/
		public override int GetBlockClass()
		{
			return 5;
		}

		public class MetaClass : T_BlockRaw.MetaClass
		{
			public static readonly MetaClass Instance;

			protected internal MetaClass()
			{
			}

			static MetaClass()
			{
				Instance = new MetaClass();
			}

			public override Type ActualType()
			{
				return typeof(T_BlockTool);
			}

			public override object @new(T_TABAccess _eAccessMode, bool _bHardBlockSize)
			{
				return new T_BlockTool(_eAccessMode, _bHardBlockSize);
			}
		}

		public override T_BlockRaw.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
	}

	//------------------------------------------------------------------------
	// Class used to store tool definition objects
	//------------------------------------------------------------------------
	internal class T_ToolDefTable
	{
		/// <summary>
		/// For each tool kind, num* counts used entries and numAllocated* is the array length;
		/// arrays grow by 20 when full.
		/// </summary>
		internal int numPen;
		internal int numAllocatedPen;
		internal int numBrushes;
		internal int numSymbols;
		internal int numAllocatedBrushes;
		internal int numFonts;
		internal int numAllocatedFonts;
		internal int numAllocatedSymbols;
		/// <summary>
		/// Reference numbers returned by the Add*DefRef methods are 1-based indexes into these
		/// arrays; 0 means no tool.
		/// </summary>
		internal DRAROVEL_TABPenDef[] papsPen;
		internal DRAROVEL_TABBrushDef[] papsBrush;
		internal DRAROVEL_TABSymbolDef[] papsSymbol;
		internal DRAROVEL_TABFontDef[] papsFont;
		/**********************************************************************
		 *                   TAB_ToolDefTable::T_ToolDefTable()
		 **********************************************************************/
		public T_ToolDefTable()
		{
			papsPen = null;
			papsBrush = null;

			numPen = numBrushes = numFonts = numSymbols = 0;
			numAllocatedPen = numAllocatedBrushes = numAllocatedFonts = numAllocatedSymbols = 0;
		}

		/**********************************************************************
		 *                   TAB_ToolDefTable::WriteAllToolDefs()
		 *
		 * Write all tool definition blocks referenced in the table.
		 * This is usually called only at PrepareNewObj() time, just before
		 * the tool ref block pointers are assigned to objects.
		 **********************************************************************/
		public void WriteAllToolDefs(T_BlockTool _poBlock)
		{
			int     i;
			byte    nPenWidth;
			byte    nPointWidth;

			// Records are written in order pens, brushes, symbols, and fonts are not written here;
			// their position in the chain fixes each reference number.
			for (i = 0; i < numPen; i++)
			{
				// Compute nPenWidth
				nPenWidth = 1; // TAB format default 
				nPointWidth = 0;
				// A point width takes precedence over a pixel width.
				if (papsPen[i].nPointWidth > 0)
				{
					// Low byte of the point width; the high part goes into nPenWidth. For 600
					// points: 600 & 0xFF = 88, and nPenWidth = 8 + trunc(600/256) = 10.
					nPointWidth = (byte)(papsPen[i].nPointWidth & 0xFF);

					// Don't set nPenWidth unless linewidth >= 255 points
					if (papsPen[i].nPointWidth >= 255)
						nPenWidth = (byte)(8 + LorlaRel.RTL.__Global.TruncS(1.0 *
							papsPen[i].nPointWidth / 256));
				}
				else
				{
					// Pixel widths are clamped to 1..7, leaving values from 8 up for the
					// point-width encoding above.
					nPenWidth = (byte)LorlaRel.RTL.__Global.Min(Math.Max((int)papsPen[i].nPixelWidth, 1), 7);
				}

				// Type 1 = pen, 2 = brush, 4 = symbol, matching the sizes in CheckAvailableSpace.
				_poBlock.CheckAvailableSpace((1 << 0));
				_poBlock.WriteByte((1 << 0)); // Tool def type
				_poBlock.WriteInt32(papsPen[i].nRefCount);
				_poBlock.WriteByte(nPenWidth);
				_poBlock.WriteByte(papsPen[i].nLinePattern);
				_poBlock.WriteByte(nPointWidth);
				_poBlock.WriteByte(papsPen[i].rgbColor.R);
				_poBlock.WriteByte(papsPen[i].rgbColor.G);
				_poBlock.WriteByte(papsPen[i].rgbColor.B);
			}

			// Brushes
			for (i = 0; i < numBrushes; i++)
			{
				_poBlock.CheckAvailableSpace((1 << 1));
				_poBlock.WriteByte((1 << 1)); // Tool def type
				_poBlock.WriteInt32(papsBrush[i].nRefCount);
				_poBlock.WriteByte(papsBrush[i].nFillPattern);
				_poBlock.WriteByte(papsBrush[i].bTransparentFill);
				_poBlock.WriteByte(papsBrush[i].rgbFGColor.R);
				_poBlock.WriteByte(papsBrush[i].rgbFGColor.G);
				_poBlock.WriteByte(papsBrush[i].rgbFGColor.B);
				_poBlock.WriteByte(papsBrush[i].rgbBGColor.R);
				_poBlock.WriteByte(papsBrush[i].rgbBGColor.G);
				_poBlock.WriteByte(papsBrush[i].rgbBGColor.B);
			}

			// Symbols
			for (i = 0; i < numSymbols; i++)
			{
				_poBlock.CheckAvailableSpace((1 << 2));
				_poBlock.WriteByte((1 << 2)); // Tool def type
				_poBlock.WriteInt32(papsSymbol[i].nRefCount);
				_poBlock.WriteInt16((short)papsSymbol[i].nSymbolNo);
				_poBlock.WriteInt16((short)papsSymbol[i].nPointSize);
				_poBlock.WriteByte(papsSymbol[i].nUnknownValue);
				_poBlock.WriteByte(papsSymbol[i].rgbColor.R);
				_poBlock.WriteByte(papsSymbol[i].rgbColor.G);
				_poBlock.WriteByte(papsSymbol[i].rgbColor.B);
			}

			// Flushes the last, partly filled block.
			_poBlock.CommitToFile();
		}

		/**********************************************************************
		 *                   TAB_ToolDefTable::AddPenDefRef()
		 *
		 * Add a reference to the pen definition in the table and return
		 * a reference number for the pen.
		 **********************************************************************/
		public int AddPenDefRef(DRAROVEL_TABPenDef _poNewPenDef)
		{
			int i, nSet = 0;
			DRAROVEL_TABPenDef poPenDef;

			// Special case... NULLPEN... no need to save a tool def for this one
			if (_poNewPenDef.nLinePattern < 1)
				return 0;

			// Is this pen already in our table?
			for (i = 0; i < numPen; i++)
			{
				poPenDef = papsPen[i];
				// Pens count as equal only if pixel width, pattern, point width and ARGB colour
				// all match.
				if (poPenDef.nPixelWidth == _poNewPenDef.nPixelWidth &&
					poPenDef.nLinePattern == _poNewPenDef.nLinePattern &&
					poPenDef.nPointWidth == _poNewPenDef.nPointWidth &&
					poPenDef.rgbColor.ARGB == _poNewPenDef.rgbColor.ARGB)
				{
					nSet = i + 1;
					papsPen[i].nRefCount = (poPenDef.nRefCount + 1);
					break;
				}
			}

			if (nSet == 0)
			{
				// add to table
				if (numPen >= numAllocatedPen)
				{
					// Grows in steps of 20; the new slots are filled in field by field just below.
					numAllocatedPen += 20;
					Array.Resize<DRAROVEL_TABPenDef>(ref papsPen, numAllocatedPen);
				}

				papsPen[numPen].nPixelWidth = _poNewPenDef.nPixelWidth;
				papsPen[numPen].nLinePattern = _poNewPenDef.nLinePattern;
				papsPen[numPen].nPointWidth = _poNewPenDef.nPointWidth;
				papsPen[numPen].rgbColor = _poNewPenDef.rgbColor;
				papsPen[numPen].nRefCount = 1;

				numPen = numPen + 1;
				// Returns the 1-based index of the new entry.
				nSet = numPen;
			}
			return nSet;
		}

		/**********************************************************************
		 *                   TAB_ToolDefTable::AddBrushDefRef()
		 *
		 * Add a reference to the brush definition in the table and return
		 * a reference number for it.
		 **********************************************************************/
		public int AddBrushDefRef(DRAROVEL_TABBrushDef _poNewBrushDef)
		{
			int i, nSet = 0;
			DRAROVEL_TABBrushDef poBrushDef;

			// Special case... NULLBRUSH... no need to save a tool def for this one
			if (_poNewBrushDef.nFillPattern < 1)
				return 0;

			// Is this brush already in our table?
			for (i = 0; i < numBrushes; i++)
			{
				poBrushDef = papsBrush[i];
				if (poBrushDef.nFillPattern == _poNewBrushDef.nFillPattern &&
					poBrushDef.bTransparentFill == _poNewBrushDef.bTransparentFill &&
					poBrushDef.rgbFGColor.ARGB == _poNewBrushDef.rgbFGColor.ARGB &&
					poBrushDef.rgbBGColor.ARGB == _poNewBrushDef.rgbBGColor.ARGB)
				{
					// There is no break here, unlike for pens, so if duplicates existed the last
					// match would win.
					nSet = i + 1;
					papsBrush[i].nRefCount = (poBrushDef.nRefCount + 1);
				}
			}

			if (nSet == 0)
			{
				// add to table
				if (numBrushes >= numAllocatedBrushes)
				{
					numAllocatedBrushes += 20;
					Array.Resize<DRAROVEL_TABBrushDef>(ref papsBrush, numAllocatedBrushes);
				}

				papsBrush[numBrushes].nFillPattern = _poNewBrushDef.nFillPattern;
				papsBrush[numBrushes].bTransparentFill = _poNewBrushDef.bTransparentFill;
				papsBrush[numBrushes].rgbFGColor = _poNewBrushDef.rgbFGColor;
				papsBrush[numBrushes].rgbBGColor = _poNewBrushDef.rgbBGColor;
				papsBrush[numBrushes].nRefCount = 1;

				numBrushes = numBrushes + 1;
				nSet = numBrushes;
			}

			return nSet;
		}

		/**********************************************************************
		 *                   TAB_ToolDefTable::AddSymbolDefRef()
		 *
		 * Add a reference to the symbol definition in the table and return
		 * a reference number for it.
		 **********************************************************************/
		public int AddSymbolDefRef(DRAROVEL_TABSymbolDef _poNewSymbolDef)
		{
			int i, nSet = 0;
			DRAROVEL_TABSymbolDef poSymbolDef;

			// Is this symbol already in our table?
			for (i = 0; i < numSymbols; i++)
			{
				poSymbolDef = papsSymbol[i];
				if (poSymbolDef.nSymbolNo == _poNewSymbolDef.nSymbolNo &&
					poSymbolDef.nPointSize == _poNewSymbolDef.nPointSize &&
					poSymbolDef.nUnknownValue == _poNewSymbolDef.nUnknownValue &&
					poSymbolDef.rgbColor.ARGB == _poNewSymbolDef.rgbColor.ARGB)
				{
					nSet = i + 1;
					papsSymbol[i].nRefCount = (poSymbolDef.nRefCount + 1);
				}
			}

			if (nSet == 0)
			{
				// add to table
				if (numSymbols >= numAllocatedSymbols)
				{
					// Allocate 20 more entries
					numAllocatedSymbols += 20;
					Array.Resize<DRAROVEL_TABSymbolDef>(ref papsSymbol, numAllocatedSymbols);
				}

				papsSymbol[numSymbols].nSymbolNo = _poNewSymbolDef.nSymbolNo;
				papsSymbol[numSymbols].nPointSize = _poNewSymbolDef.nPointSize;
				papsSymbol[numSymbols].nUnknownValue = _poNewSymbolDef.nUnknownValue;
				papsSymbol[numSymbols].rgbColor = _poNewSymbolDef.rgbColor;
				papsSymbol[numSymbols].nRefCount = 1;

				numSymbols = numSymbols + 1;
				nSet = numSymbols;
			}

			return nSet;
		}

		/**********************************************************************
		 *                   TAB_ToolDefTable::AddFontDefRef()
		 *
		 * Add a reference to the Font definition in the table and return
		 * a reference number for it.
		 **********************************************************************/
		public int AddFontDefRef(DRAROVEL_TABFontDef _poNewFontDef)
		{
			int i, nSet = 0;
			DRAROVEL_TABFontDef poFontDef;

			// Is this font already in our table?
			for (i = 0; i < numFonts; i++)
			{
				poFontDef = papsFont[i];
				// Font names are compared as text through CompareText.
				if (LorlaRel.RTL.__Global.CompareText(poFontDef.szFontName, _poNewFontDef.szFontName) == 0)
				{
					nSet = i + 1;
					papsFont[i].nRefCount = (poFontDef.nRefCount + 1);
				}
			}

			if (nSet == 0)
			{
				// add to table
				if (numFonts >= numAllocatedFonts)
				{
					numAllocatedFonts += 20;
					Array.Resize<DRAROVEL_TABFontDef>(ref papsFont, numAllocatedFonts);
				}

				papsFont[numFonts].szFontName = _poNewFontDef.szFontName;
				papsFont[numFonts].nRefCount = 1;

				numFonts = numFonts + 1;
				nSet = numFonts;
			}

			return nSet;
		}
	}
}
