/*
 * Reads a binary map file whose data runs through a chain of BlockSize-byte blocks: NextBlock
 * reads a 4-byte link at byte 4 of a block header, and data resumes 8 bytes after the offset that
 * link holds. Each typed reader calls NextBlock before reading, so a value that would cross a
 * block end is read from the linked block instead. Cursor state holds the current record per
 * cursor number; ReadRecord clears its center, ReadCenter or ReadCenterFromBlock set it, and
 * ReadCoordinate and ReadExtent add compressed 16-bit deltas to that center before applying
 * quadrant, displacement and scale. CursorOpen must come before any call that indexes cursorState
 * with that cursor.
 */
using System;
using System.Linq;
using System.IO;

using LorlaRel.RTL;


namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Access to the binary .MAP file(s); stores the data of graphical
    /// layers; it handles the geometry part
    /// </summary>
    public class DRAROVEL_FileTAB_MAP : DRAROVEL_FileTAB_MAPInternal
    {
        /// <summary>
        /// State kept per cursor number, so several cursors can read the same file without sharing
        /// the current record or its center.
        /// </summary>
        public struct T_cursorStateTAB_MAP 
        {
            public bool curInUse;
            /// <summary>
            /// Last record read on this cursor; its CenterX and CenterY are the base that
            /// compressed coordinates are added to.
            /// </summary>
            public DRAROVEL_RecordTAB_MAP currRecord;
        };

        /// <summary>
        /// Indexed by cursor number and null until the first CursorOpen; slots between used numbers
        /// stay allocated but not in use.
        /// </summary>
        internal T_cursorStateTAB_MAP[] cursorState;


        /// <summary>
        /// Initialize cursor.
        /// </summary>
        /// <param name="_cursor">
        /// cusror number
        /// </param>
        public void CursorOpen(int _cursor)
        {
            // Grows the array only when the cursor number is past its end, so reopening an
            // existing slot keeps its size.
            if (_cursor >= (cursorState != null ? cursorState.Length : 0)) {
                int __list = _cursor + 1;
                System.Array.Resize(ref cursorState, __list);
            }
            cursorState[_cursor].curInUse = true;

            // just for safety
            ReadHeader();
        }

        /// <summary>
        /// Free cursor.
        /// </summary>
        /// <param name="_cursor">
        /// cusror number
        /// </param>
        public void CursorClose(int _cursor)
        {

            // After freeing the slot, trailing unused slots are trimmed from the end until an
            // in-use one is met; e.g. slots [in, out, in, out] with cursor 2 closed shrink to
            // length 1, and closing the last in-use cursor leaves an empty array.
            cursorState[_cursor].curInUse = false;


            {
                int __stop;
                int __step;
                int i;
                __stop = 0;
                __step = -1;
                i = cursorState.Length - 1;
                if (i >= __stop) {
                    __stop += __step;
                    do {
                        if (!cursorState[i].curInUse)
                            System.Array.Resize(ref cursorState, i);
                        else
                            break;

                        i += __step;
                    }
                    while (i != __stop);
                }
            }
        }

        /// <summary>
        /// Seek the stream pointer to the offset taking into account the
        /// block headers.
        /// </summary>
        /// <param name="_offset">
        /// offset from beginning of file
        /// </param>
        public void NextBlock(int _offset)
        {
            uint offset;
            int remain;
            int mask;

            // Masking gives the in-block remainder only when BlockSize is a power of two.
            mask = BlockSize - 1;
            offset = (uint)Position;

            // remain is where the read of _offset bytes would end inside a block; e.g. with
            // BlockSize 512, Position 500 and 4 bytes, remain is 504, which exceeds 4, so the
            // value fits and nothing moves. At Position 510, remain is 2, so the read would cross
            // and the link is followed.
            if (_offset > 0) {
                remain = (int)(((uint)offset + (uint)_offset) & mask);

                // remain equal to 0 means the read ends exactly at the block end, which still
                // fits.
                if ((remain == 0) || (remain > _offset))
                    return;
            }
            else {
                // A negative argument returns at once; zero falls through and always follows the
                // link.
                if (_offset < 0)
                    return;
            }

            // A single byte uses the block Position lies in, so at Position 512 it reads the
            // header at 516; wider values use the block holding the byte just before Position.
            if (_offset == 1) {
                Position = (offset / BlockSize) * BlockSize + (uint)4;
            }
            else {
                Position = ((((offset - 1)) / BlockSize) * BlockSize + 4);
            }

            // offset is reused to hold the link read from the block header; reading it leaves
            // Position 8 bytes into that block.
            ReadCardinal(ref offset, 4);

            // With the high bit set, the link is skipped: Position moves one block further and the
            // link of that following block is read instead.
            if ((offset & 0x80000000) == 0x80000000) {
                Position = Position + BlockSize;

                NextBlock(0);
            }
            else {
                // A zero link or one beyond the file size leaves Position just after the header
                // link.
                if ((offset <= this.Size) && (offset != 0)) {
                    Position = offset + 8;
                }
            }
        }
        /// <summary>
        /// Advances Position by _offset data bytes, following block links instead of stepping over
        /// block headers.
        /// </summary>
        public void Move(int _offset)
        {
            int offset;
            int remain;

            offset = _offset;

            while (offset > 0) {
                remain = (int)(Position - (Position / BlockSize) *
                BlockSize);

                // When the move reaches the block end, only the bytes left in this block, rounded
                // down to a multiple of 4, are counted; e.g. BlockSize 512, in-block remainder 500
                // and offset 20 consume 12 bytes, then 8 more are taken after the link.
                if (offset + remain >= BlockSize)
                {
                    offset = offset - ((BlockSize - remain) / 4) * 4;

                    NextBlock(0);
                }
                else {
                    Position = Position + offset;

                    offset = 0;
                }
            }
        }
        /// <summary>
        /// The typed readers share one pattern: NextBlock with the value's size, a read that must
        /// return that many bytes or throw a bad-format error, then NextBlock(-1).
        /// </summary>
        public byte ReadByte()
        {
            byte Val = 0;

            NextBlock(1);

            if (ReadByte(ref Val, 1) != 1)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEBADFORMAT), Path, 0);

            // A negative argument makes NextBlock return immediately.
            NextBlock(-1);

            return Val;
        }
        public uint ReadLongword()
        {
            uint Val = 0;

            NextBlock(4);

            if (ReadCardinal(ref Val, 4) != 4)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEBADFORMAT), Path, 4);


            NextBlock(-1);
            return Val;
        }
        public ushort ReadWord()
        {
            ushort Val = 0;

            NextBlock(2);

            if (ReadWord(ref Val, 2) != 2)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEBADFORMAT), Path, 2);

            NextBlock(-1);

            return Val;
        }
        public int ReadLongint()
        {
            int Val = 0;

            NextBlock(4);

            if (ReadInteger(ref Val, 4) != 4)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEBADFORMAT), Path, 4);

            NextBlock(-1);

            return Val;
        }
        public short ReadSmallint()
        {
            short Val = 0;

            NextBlock(2);

            if (ReadSmallInt(ref Val, 2) != 2)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEBADFORMAT), Path, 2);

            NextBlock(-1);

            return Val;
        }
        /// <summary>
        /// Reads the record type byte and 4-byte record number, and clears the center so later
        /// compressed coordinates start from zero until a center is read.
        /// </summary>
        public DRAROVEL_RecordTAB_MAP ReadRecord(int _cursor)
        {
            cursorState[_cursor].currRecord.RecordType = ReadByte();
            cursorState[_cursor].currRecord.RecordNumber = (int)ReadLongword();
            cursorState[_cursor].currRecord.CenterX = 0;
            cursorState[_cursor].currRecord.CenterY = 0;

            return cursorState[_cursor].currRecord;
        }

        /// <summary>
        /// Adds two ints, clamping to int.MinValue or int.MaxValue instead of wrapping; e.g.
        /// int.MaxValue - 5 plus 10 gives int.MaxValue.
        /// </summary>
        internal static int SaturatedAdd(int _left, int _right)
        {
            if ((_right >= 0) && (_left > (int.MaxValue - _right))) {
                return int.MaxValue;
            }

            // Handled apart because negating int.MinValue in the next test would overflow.
            if ((_right == (int.MinValue)) && (_left < 0)) {
                return int.MinValue;
            }

            // Example: -2000000000 plus -2000000000 is below int.MinValue - _right, so
            // int.MinValue is returned.
            if ((_right != (int.MinValue)) && (_right < 0) && (_left < ((int.MinValue) - _right))) {
                return int.MinValue;
            }

            return _left + _right;
        }

        /// <summary>
        /// Compressed coordinates are 16-bit offsets from the cursor's current center; uncompressed
        /// ones are full 32-bit values.
        /// </summary>
        public DRAROVEL_Point ReadCoordinate(bool _compression, int _cursor)
        {
            DRAROVEL_Point Result;
            int x, y;
            if (_compression)
            {
                x = SaturatedAdd(ReadSmallint(), cursorState[_cursor].currRecord.CenterX);
                y = SaturatedAdd(ReadSmallint(), cursorState[_cursor].currRecord.CenterY);
            }
            else
            {


                x = ReadLongint();
                y = ReadLongint();
            }

            // Quadrants 0, 2 and 3 negate X, adding the displacement before negation; the others
            // subtract it.
            if ((CoordOriginQuadrant == 2) || (CoordOriginQuadrant == 3) || (CoordOriginQuadrant == 0))
                Result.X = -(x + XDispl) / XScale;
            else
                Result.X = (x - XDispl) / XScale;

            // Quadrants 0, 3 and 4 negate Y in the same way.
            if ((CoordOriginQuadrant == 3) || (CoordOriginQuadrant == 4) || (CoordOriginQuadrant == 0))
                Result.Y = -(y + YDispl) / YScale;
            else
                Result.Y = (y - YDispl) / YScale;

            return Result;
        }
        /// <summary>
        /// Stores the 32-bit center in the cursor's record, where later compressed coordinates on
        /// that cursor use it, and also returns it.
        /// </summary>
        public System.Drawing.Point ReadCenter(int _cursor)
        {
            cursorState[_cursor].currRecord.CenterX = ReadLongint();
            cursorState[_cursor].currRecord.CenterY = ReadLongint();

            System.Drawing.Point res = new System.Drawing.Point();

            res.X = cursorState[_cursor].currRecord.CenterX;
            res.Y = cursorState[_cursor].currRecord.CenterY;


            return res;
        }
        /// <summary>
        /// Reads the record center stored at the start of the current
        /// 512-byte block and restores the stream position.
        /// </summary>
        /// <param name="_cursor">
        /// cusror number
        /// </param>
        /// <returns>
        /// empty point
        /// </returns>
        public System.Drawing.Point ReadCenterFromBlock(int _cursor)
        {
            int orig_pos;
            int current_pos;

            orig_pos = (int)Position;

            // Uses orig_pos - 1 so a position exactly at a block boundary refers to the previous
            // block; e.g. Position 1024 gives block 1 and seeks to 514.
            current_pos = (orig_pos - 1) /512;
            current_pos = (current_pos * 512) + 2;

            Position = current_pos;

            // The 2-byte word read here is discarded; only the center after it is kept.
            ReadWord();

            cursorState[_cursor].currRecord.CenterX = ReadLongint();
            cursorState[_cursor].currRecord.CenterY = ReadLongint();

            // The caller's position is restored, and the center is available only in the cursor's
            // record, not in the returned point.
            Position = orig_pos;

            return new System.Drawing.Point();
           
        }

        /// <summary>
        /// Minimum corner is read first, then maximum, both with the same compression and cursor
        /// center.
        /// </summary>
        public DRAROVEL_Extent ReadExtent(bool _compression,int _cursor)
        {
            DRAROVEL_Extent Result;

            DRAROVEL_Point p = ReadCoordinate(_compression,_cursor);

            Result.XMin = p.X;
            Result.YMin = p.Y;

            p = ReadCoordinate(_compression,_cursor);

            Result.XMax = p.X;
            Result.YMax = p.Y;
            

            return Result;
        }

        /// <summary>
        /// Reads tool definitions in sequence, appending each to its array by type byte: 1 pen, 2
        /// brush, 3 font, 4 symbol.
        /// </summary>
        public override void ReadAllToolDefs()
        {
            byte ToolType;
            int indeks;
            byte r,g,b;
            byte[] buf = null;
            bool finished = false;


            while (!finished)
            {
                ToolType = ReadByte();

                switch (ToolType)
                {
                    case 1:
                        if (TabPenDef != null)
                            indeks = TabPenDef != null ? TabPenDef.Length : 0;
                        else
                        {
                            TabPenDef = (DRAROVEL_TABPenDef[])System.Array.CreateInstance(typeof(DRAROVEL_TABPenDef), 1);
                            indeks = 0;
                        }

                        // On the first definition the array was just created with length 1, so
                        // this resize keeps it at length 1.
                        System.Array.Resize(ref TabPenDef, indeks + 1);
                        TabPenDef[indeks].nRefCount = ReadLongint();
                        TabPenDef[indeks].nPixelWidth = ReadByte();
                        TabPenDef[indeks].nLinePattern = ReadByte();
                        TabPenDef[indeks].nPointWidth = ReadByte();
                        r = ReadByte();
                        g = ReadByte();
                        b = ReadByte();
                        TabPenDef[indeks].rgbColor = DRAROVEL_Color.FromBGR(b, g, r);
                        // A pixel width above 7 carries the high part of the point width; e.g.
                        // pixel width 9 and point width 20 give point width 276 and pixel width 1.
                        if (TabPenDef[indeks].nPixelWidth > 7)
                        {
                            TabPenDef[indeks].nPointWidth = TabPenDef[indeks].nPointWidth + ((TabPenDef[indeks].nPixelWidth - 8) * 256);
                            TabPenDef[indeks].nPixelWidth = 1;
                        }
                        break;
                    case 2:
                        if (TabBrushDef != null)
                            indeks = TabBrushDef != null ? TabBrushDef.Length : 0;
                        else
                        {
                            TabBrushDef = (DRAROVEL_TABBrushDef[])System.Array.CreateInstance(typeof(DRAROVEL_TABBrushDef), 1);
                            indeks = 0;
                        }

                        System.Array.Resize(ref TabBrushDef, indeks + 1);
                        TabBrushDef[indeks].nRefCount = ReadLongint();
                        TabBrushDef[indeks].nFillPattern = ReadByte();
                        TabBrushDef[indeks].bTransparentFill = ReadByte();
                        r = ReadByte();
                        g = ReadByte();
                        b = ReadByte();
                        TabBrushDef[indeks].rgbFGColor = DRAROVEL_Color.FromBGR(b, g, r);
                        r = ReadByte();
                        g = ReadByte();
                        b = ReadByte();
                        TabBrushDef[indeks].rgbBGColor = DRAROVEL_Color.FromBGR(b, g, r);

                        break;
                    case 3:
                        if (TabFontDef != null)
                            indeks = TabFontDef != null ? TabFontDef.Length : 0;
                        else
                        {
                            TabFontDef = (DRAROVEL_TABFontDef[])System.Array.CreateInstance(typeof(DRAROVEL_TABFontDef), 1);
                            indeks = 0;
                        }

                        System.Array.Resize(ref TabFontDef, indeks + 1);
                        TabFontDef[indeks].nRefCount = ReadLongint();

                        // Font names are a fixed 32-byte field converted from an ANSI string.
                        System.Array.Resize(ref buf, 32);
                        this.ReadBuffer(ref buf, 32);
                        TabFontDef[indeks].szFontName = LorlaRel.RTL.__Global.ConvertAnsiString(buf);
                        break;
                    case 4:
                        if (TabSymbolDef != null)
                            indeks = TabSymbolDef != null ? TabSymbolDef.Length : 0;
                        else
                        {
                            TabSymbolDef = (DRAROVEL_TABSymbolDef[])System.Array.CreateInstance(typeof(DRAROVEL_TABSymbolDef), 1);
                            indeks = 0;
                        }

                        System.Array.Resize(ref TabSymbolDef, indeks + 1);
                        TabSymbolDef[indeks].nRefCount = ReadLongint();
                        TabSymbolDef[indeks].nSymbolNo = ReadWord();
                        TabSymbolDef[indeks].nPointSize = ReadWord();
                        // One byte between the point size and the color is read and dropped.
                        ReadByte();
                        r = ReadByte();
                        g = ReadByte();
                        b = ReadByte();
                        TabSymbolDef[indeks].rgbColor = DRAROVEL_Color.FromBGR(b, g, r);
                        break;
                    // Any other type byte ends the list; that byte has already been consumed.
                    default:
                        finished = true;
                        break;

                }
            }
        }

        /// <inheritdoc/>
        public override DRAROVEL_FileTAB_MAPInternal.MetaClass GetMetaClass()
        {
            return DRAROVEL_FileTAB_MAP.MetaClass.Instance;
        }

        /// <summary>
        /// Factory for this class, so code holding the base MetaClass creates and reports
        /// DRAROVEL_FileTAB_MAP.
        /// </summary>
        public new class MetaClass :
           DRAROVEL_FileTAB_MAPInternal.MetaClass
        {

            new public static readonly DRAROVEL_FileTAB_MAP.MetaClass Instance = new DRAROVEL_FileTAB_MAP.MetaClass();
            protected internal MetaClass() { }

            static MetaClass() { }

            /// <inheritdoc/>
            public override Type ActualType() { return typeof(DRAROVEL_FileTAB_MAP); }

            /// <inheritdoc/>
            public override object @new(String _path, System.Boolean _write) {
                // Passes the path and write flag unchanged to the constructor.
                return new DRAROVEL_FileTAB_MAP(_path, _write);
            }
	    }

        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="_path">
        /// path of the file
        /// </param>
        /// <param name="_write">
        /// if true, then open write mode
        /// </param>
        public DRAROVEL_FileTAB_MAP( String _path,
                                bool _write
                              ) : base (_path, _write )
        {
        }
    }
}
