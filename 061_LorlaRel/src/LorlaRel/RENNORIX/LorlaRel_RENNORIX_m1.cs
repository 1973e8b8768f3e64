/*
 * Keeps file blocks in memory and writes features through them. T_BlockRaw holds one block of the
 * stream in pabyBuf, with a cursor (nCurPos), a used-size mark (nSizeUsed) and a dirty flag
 * (bModified); the block reaches the stream only through CommitToFile, and only while bModified is
 * set. GotoByteInFile and the chain logic in T_BlockCoord reposition the block by committing it
 * and then loading or starting another. T_BlockCoord adds an 8-byte header holding a type, a data
 * byte count and the address of the next block, so its writes and reads carry on into linked
 * blocks. T_TABFile creates a T_MAPFile from a path, and for each feature it assigns a sequential
 * id and calls PrepareNewObj, the feature's Write and CommitNewObj. A block needs InitNewBlock,
 * ReadFromFile or InitBlockFromData before writes take effect, because WriteBytes returns when
 * there is no buffer.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Data;
    using System.Device.Location;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using ADODB;
    using DAO;
    using ADOX;
    using System.Management;
    using LorlaRel.RTL;
    using System.Runtime.InteropServices;

    #pragma warning disable 1591

    /// <summary>
    /// The block's file address is nFileOffset and the cursor inside it is nCurPos, so the current
    /// file address is their sum.
    /// </summary>
    public class T_BlockRaw : DRAROVEL_Object
    {
        /// <summary>
        /// Set to -1 by InitNewBlock; InitBlockFromData sets it to the header type at offset 0,
        /// otherwise to the block's first byte.
        /// </summary>
        internal int nBlockType;
        internal byte[] pabyBuf;
        internal int nBlockSize;
        /// <summary>
        /// High-water mark of the cursor, or the byte count loaded; CommitToFile writes only this
        /// many bytes when bHardBlockSize is false.
        /// </summary>
        internal int nSizeUsed;
        /// <summary>
        /// When true, CommitToFile writes the full nBlockSize bytes whatever nSizeUsed is.
        /// </summary>
        internal bool bHardBlockSize;
        internal int nFileOffset;
        internal int nCurPos;
        /// <summary>
        /// Base for block alignment in GotoByteInFile; the constructor sets it to 0 and no shown
        /// code changes it.
        /// </summary>
        internal int nFirstBlockPtr;
        /// <summary>
        /// Set by WriteBytes and cleared by every load or commit; CommitToFile does nothing while
        /// it is false.
        /// </summary>
        internal bool bModified;
        internal DRAROVEL_BufferedFileStream fp;
        /// <summary>
        /// Chooses the branch taken in GotoByteInFile, and is passed on to the non-header blocks
        /// built by TABCreateMAPBlockFromFile.
        /// </summary>
        internal T_TABAccess eAccess;

        protected internal override void doDestroy()
        {
            pabyBuf = null;
            base.doDestroy();
        }

        /// <summary>
        /// No buffer is allocated here, so writes are ignored until a block is initialised or
        /// loaded.
        /// </summary>
        public T_BlockRaw(T_TABAccess _eAccessMode, bool _bHardBlockSize)
        {
            pabyBuf = null;
            nFirstBlockPtr = 0;
            nBlockSize = 0;
            nSizeUsed = 0;
            nFileOffset = 0;
            nCurPos = 0;
            bHardBlockSize = _bHardBlockSize;
            bModified = false;
            eAccess = _eAccessMode;
        }

        /// <summary>
        /// Replaces the block with an empty, zero-filled one at _nFileOffset and always returns 0;
        /// zero and negative offsets both become 0.
        /// </summary>
        public virtual int InitNewBlock(DRAROVEL_BufferedFileStream _fpSrc, int _nBlockSize, int _nFileOffset)
        {
            fp = _fpSrc;
            nBlockSize = _nBlockSize;
            nSizeUsed = 0;
            nCurPos = 0;
            bModified = false;
            if (_nFileOffset > 0) nFileOffset = _nFileOffset; else nFileOffset = 0;
            nBlockType = -1;

            {
                // Array.Resize keeps any existing bytes up to the new length, which is why the
                // loop below clears them.
                Array.Resize(ref pabyBuf, (Int32)(nBlockSize * 1));
                for (int i = 0; i <= (Int32)(nBlockSize - 1); ++i) pabyBuf[i] = (Byte)0;
            }

            return 0;
        }

        /// <summary>
        /// Offsets outside 0..nBlockSize-1 are ignored without error. Moving forward raises
        /// nSizeUsed: seeking to 20 in a block with nSizeUsed 8 makes nSizeUsed 20.
        /// </summary>
        public void GotoByteInBlock(int _nOffset)
        {
            if ((Int32)(_nOffset) < (Int32)nBlockSize && (Int32)(_nOffset) >= (Int32)0)
            {
                nCurPos = _nOffset;
                nSizeUsed = LorlaRel.RTL.__Global.Max(nSizeUsed, nCurPos);
            }
        }

        /// <summary>
        /// A write that does not fit is dropped whole and the cursor stays put. For example, with a
        /// 512-byte block and the cursor at 510, a 4-byte write is ignored.
        /// </summary>
        public virtual void WriteBytes(int _nBytesToWrite, byte[] _pabySrcBuf)
        {
            if (pabyBuf == null) return;
            if ((Int32)(nCurPos + _nBytesToWrite) > (Int32)nBlockSize) return;
            {
                for (int i = 0; i <= (Int32)(_nBytesToWrite - 1); ++i) pabyBuf[(Int32)(nCurPos + i)] = _pabySrcBuf[i];
            }
            nCurPos += _nBytesToWrite;
            nSizeUsed = LorlaRel.RTL.__Global.Max(nSizeUsed, nCurPos);
            bModified = true;
        }

        /// <summary>
        /// Has no bounds check of its own, so Buffer.BlockCopy throws when the range runs past
        /// either array; nSizeUsed is left unchanged.
        /// </summary>
        public virtual void ReadBytes(int _numBytes, int _offset, ref byte[] _pabyDstBuf)
        {
            System.Buffer.BlockCopy(pabyBuf, nCurPos, _pabyDstBuf, _offset, _numBytes);
            nCurPos += _numBytes;
        }

        public void WriteInt32(int _n32Value)
        {
            byte[] pBuf = null;

            Array.Resize(ref pBuf, 4);

            // BitConverter uses the machine's byte order, so on little-endian hosts the low byte
            // is stored first.
            byte[] _pabySrcBuf = BitConverter.GetBytes(_n32Value);
            System.Buffer.BlockCopy(_pabySrcBuf, 0, pBuf, 0, 4);
            WriteBytes(4, pBuf);
           
        }

        public int ReadInt32()
        {
           byte[] _pabyDstBuf = new byte[4];
           ReadBytes(4, 0, ref _pabyDstBuf);

           int n32Value = BitConverter.ToInt32(_pabyDstBuf, 0);
           return n32Value;
        }

        public void WriteInt16(short _n16Value)
        {
            byte[] pBuf = null;

            Array.Resize(ref pBuf, 2);

            byte[] _pabySrcBuf = BitConverter.GetBytes(_n16Value);
            System.Buffer.BlockCopy(_pabySrcBuf, 0, pBuf, 0, 2);
            WriteBytes(2, pBuf);
            
           
        }

        public short ReadInt16()
        {
            byte[] _pabyDstBuf = new byte[2];
            ReadBytes(2, 0, ref _pabyDstBuf);

            short n16Value = BitConverter.ToInt16(_pabyDstBuf, 0);
            return n16Value;
        }
        
        public void WriteDouble(double _dValue)
        {
            byte[] pBuf = null;

            Array.Resize(ref pBuf, 8);

            byte[] _pabySrcBuf = BitConverter.GetBytes(_dValue);
            System.Buffer.BlockCopy(_pabySrcBuf, 0, pBuf, 0, 8); 
            WriteBytes(8, pBuf);
           
        }

        /// <summary>
        /// Writes in chunks of up to 8 bytes, so 20 bytes go out as 8, 8 and 4. Each chunk goes
        /// through the virtual WriteBytes, so a coordinate block may move to its next block partway
        /// through. A count of zero or less writes nothing.
        /// </summary>
        public void WriteZeros(int _nBytesToWrite)
        {
            byte[] pBuf = null;
            Array.Resize(ref pBuf, 8);
            for (int i = 0; i <= 7; ++i) pBuf[i] = (Byte)(0);

            for (int i = 0; (i < _nBytesToWrite); i += 8)
            {
                WriteBytes(LorlaRel.RTL.__Global.Min(8, _nBytesToWrite - i), pBuf);
            }

        }

        public void WriteByte(byte _byValue)
        {
            byte[] pBuf = null;
            Array.Resize(ref pBuf, 1);
            
            pBuf[0] = _byValue;
            WriteBytes(1, pBuf);
        }

        /// <summary>
        /// Moves the cursor to an absolute file address, swapping blocks when the address lies
        /// outside the loaded one. The return path sets nCurPos to _nOffset minus nFileOffset, so
        /// with 512-byte blocks, offset 1300 gives cursor 276 in the block at 1024.
        /// </summary>
        public void GotoByteInFile(int _nOffset, bool _bForceReadFromFile, bool _bOffsetIsEndOfData)
        {
            int nBlockStartAddress = 0;

            if ((Int32)(_nOffset) < 0) return;

            // The quotient is truncated before scaling back. For example, (1300 - 0) / 512 = 2.54
            // truncates to 2, giving a block start of 1024.
            nBlockStartAddress = (int)(LorlaRel.RTL.__Global.TruncS(1.0 * (_nOffset - nFirstBlockPtr) / nBlockSize) * nBlockSize + nFirstBlockPtr);
  
            // In read mode nothing is committed. A reload happens only when the address falls
            // outside the bytes actually loaded (nFileOffset up to nFileOffset + nSizeUsed).
            if (eAccess == T_TABAccess.Read)
            {
                if ((Int32)(_nOffset) < (Int32)nFileOffset || (Int32)(_nOffset) >= (Int32)(nFileOffset + nSizeUsed))
                    ReadFromFile(fp, nBlockStartAddress, nBlockSize);
            }
            else if (eAccess == T_TABAccess.Update)
            {
                // In update mode the whole block span counts. Leaving it writes back the current
                // block and loads the block at the new address from the file, or starts an empty
                // block there when it lies past the end of the file.
                if ((Int32)(_nOffset) < (Int32)nFileOffset || (Int32)(_nOffset) >= (Int32)(nFileOffset + nBlockSize))
                {
                    CommitToFile();
                    if (fp != null && fp.Size > nBlockStartAddress)
                        ReadFromFile(fp, nBlockStartAddress, nBlockSize);
                    else
                        InitNewBlock(fp, nBlockSize, nBlockStartAddress);
                }
            }
            else if (_bOffsetIsEndOfData && (_nOffset) % nBlockSize == 0)
            {
                // An end-of-data address on a block boundary belongs to the previous block, so the
                // start steps back one block. The test below uses > so that such an address can
                // stay in the current block with the cursor at nBlockSize; for example, offset
                // 1024 in the block at 512 gives cursor 512.
                nBlockStartAddress -= nBlockSize;

                if ((Int32)(_nOffset) < (Int32)nFileOffset || (Int32)(_nOffset) > (Int32)(nFileOffset + nBlockSize))
                {
                    CommitToFile();
                    if (!_bForceReadFromFile)
                        InitNewBlock(fp, nBlockSize, nBlockStartAddress);
                    else
                        ReadFromFile(fp, nBlockStartAddress, nBlockSize);
                }
            }
            else if ((Int32)(_nOffset) < (Int32)nFileOffset || (Int32)(_nOffset) >= (Int32)(nFileOffset + nBlockSize))
            {
                // The current block is written back first. Then either an empty block is started
                // at the aligned address, or that block is read from the file when
                // _bForceReadFromFile is set.
                CommitToFile();
                if (!_bForceReadFromFile)
                    InitNewBlock(fp, nBlockSize, nBlockStartAddress);
                else
                    ReadFromFile(fp, nBlockStartAddress, nBlockSize);
            }
            nCurPos = _nOffset - nFileOffset;
            nSizeUsed = LorlaRel.RTL.__Global.Max(nSizeUsed, nCurPos);
        }

        /// <summary>
        /// Reads _nSize bytes at _nOffset and builds a block object whose class depends on the
        /// data. Offset 0 always yields a read-mode T_BlockHeader; otherwise the first byte picks
        /// the class. Type 4 and unknown types both give T_BlockRaw, but only type 4 forces a hard
        /// block size. It returns null for a null stream or zero size, and leaves this instance's
        /// own buffer and cursor untouched.
        /// </summary>
        public T_BlockRaw TABCreateMAPBlockFromFile(DRAROVEL_BufferedFileStream _fpSrc, int _nOffset, int _nSize,bool _bHardBlockSize)
        {
            T_BlockRaw        poBlock;
            // Local buffer that shadows the field of the same name.
            byte[] pabyBuf = null;
            T_BlockRaw        RFetValue;
            
            RFetValue = null;
            if (_fpSrc == null || (Int32)(_nSize) == 0) return RFetValue;
            Array.Resize(ref pabyBuf, (Int32)(_nSize * 1));
            _fpSrc.Position = _nOffset;
            _fpSrc.ReadBuffer(pabyBuf, _nSize);

            if (_nOffset == 0)
                poBlock = new T_BlockHeader(T_TABAccess.Read, true);
            else switch (pabyBuf[0])
                {
                    case 1:
                        poBlock = new T_BlockIndex(eAccess, true);
                        break;
                    case 2:
                        poBlock = new T_BlockObject(eAccess, true);
                        break;
                    case 3:
                        poBlock = new T_BlockCoord(eAccess, true);
                        break;
                    case 4:
                        poBlock = new T_BlockRaw(eAccess, true);
                        break;
                    case 5:
                        poBlock = new T_BlockTool(eAccess, true);
                        break;
                    default:
                        poBlock = new T_BlockRaw(eAccess, _bHardBlockSize);
                        break;
                }

            // Passing false makes the new block copy the bytes into its own array, with nSizeUsed
            // equal to _nSize.
            poBlock.InitBlockFromData(pabyBuf, _nSize, _nSize, false, _fpSrc, _nOffset);
            
            RFetValue = poBlock;         
            return RFetValue;
        }

        /// <summary>
        /// Does not commit the current contents first; callers in this document call CommitToFile
        /// before they reload. The value returned by Read is the number of bytes loaded, and after
        /// a short read at end of file the rest of the fresh buffer stays zero.
        /// </summary>
        public void ReadFromFile(DRAROVEL_BufferedFileStream _fpSrc, int _nOffset, int _nSize)
        {
            byte[] pabyBuf = null;
            if ((Int32)(_nSize) == 0 || _fpSrc == null) return;
            
            fp = _fpSrc;
            nFileOffset = _nOffset;
            nCurPos = 0;
            bModified = false;

            Array.Resize(ref pabyBuf, (Int32)(_nSize * 1));
            _fpSrc.Position = _nOffset;
            nSizeUsed = _fpSrc.Read(pabyBuf, (Int32)(_nSize));
            InitBlockFromData(pabyBuf, _nSize, nSizeUsed, false, _fpSrc, _nOffset);
        }

        /// <summary>
        /// Installs a byte image as the block's contents and resets the cursor and dirty flag. With
        /// _bMakeCopy false, the buffer is replaced by a fresh array holding the first _nBlockSize
        /// bytes of _pabyBuf.
        /// </summary>
        public virtual void InitBlockFromData(byte[] _pabyBuf, int _nBlockSize, int _nSizeUsed,
            bool _bMakeCopy, DRAROVEL_BufferedFileStream _fpSrc, int _nOffset)
        {
            fp = _fpSrc;
            nFileOffset = _nOffset;
            nCurPos = 0;
            bModified = false;

            if (!_bMakeCopy)
            {
                if (pabyBuf != null)
                pabyBuf = null;
  
                Array.Resize(ref pabyBuf, _nBlockSize);
                System.Buffer.BlockCopy(_pabyBuf, 0, pabyBuf, 0, _nBlockSize);
                nBlockSize = _nBlockSize;
                nSizeUsed = _nSizeUsed;
            }
            else if (pabyBuf == null || (Int32)(_nBlockSize) != (Int32)nBlockSize)
            {
                Array.Resize(ref pabyBuf, _nBlockSize);
                nBlockSize = _nBlockSize;
                nSizeUsed = _nSizeUsed;
                System.Buffer.BlockCopy(_pabyBuf, 0, pabyBuf, 0, _nSizeUsed);
            }
            if (nFileOffset == 0)
                nBlockType = (int)T_MapInfoBlockType.Header;
            else
                nBlockType = (int)(pabyBuf[0]);
        }

        /// <summary>
        /// For example, a block at 1024 with the cursor at 276 gives 1300.
        /// </summary>
        public int GetCurAddress()
        {
            int nAddress = nFileOffset + nCurPos;
            return nAddress;
        }

        /// <summary>
        /// Writes the block at nFileOffset only when it is dirty. If the stream is shorter than
        /// that offset, it first pads zeros from the current end: a 512-byte file and a block at
        /// 1024 get 512 zero bytes, then the block. It then flushes and clears bModified.
        /// </summary>
        public virtual void CommitToFile()
        {
            if (fp == null || (Int32)(nBlockSize) <= 0 || pabyBuf == null || (Int32)(nFileOffset) < 0)
            return;

            if (!bModified)
                return;

            if (fp.Size < nFileOffset)
            {
                fp.Position = fp.Size;
                int n = (int)fp.Position;

                if (n < nFileOffset)
                {
                    byte byVal = 0x00;
                    for (int i = n; i < nFileOffset; i++)
                        fp.WriteByte(byVal);
                }
            }
            else
            {
                fp.Position = nFileOffset;
            }
            int numBytes;

            if (bHardBlockSize)
                numBytes = nBlockSize;
            else
                numBytes = nSizeUsed;

            fp.WriteBuffer(pabyBuf, numBytes);
            fp.FlushBuffer();

            bModified = false;
        }

        /// <summary>
        /// -1 marks a plain block; subclasses return their own type.
        /// </summary>
        public virtual int GetBlockClass()
        {
            int nClass = -1;
            return nClass;
        }
   
        public int GetNumUnusedBytes()
        {
            int nUnused = nBlockSize - nSizeUsed;
            return nUnused;
        }

        /// <summary>
        /// Gives the file address of the first free byte, or -1 when the block is full. For
        /// example, a block at 1024 with 100 bytes used gives 1124.
        /// </summary>
        public int GetFirstUnusedByteOffset()
        {
            int nOffset;
            if ((Int32)(nSizeUsed) < (Int32)nBlockSize)
                nOffset = (int)(nFileOffset + nSizeUsed);
            else
                nOffset = -1;

            return nOffset;
        }

        #region MetaClass - for internal purposes only

          public virtual MetaClass GetMetaClass()
          {
            return MetaClass.Instance;
          }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public class MetaClass 
        {
            public static readonly MetaClass Instance = new MetaClass();
            protected internal MetaClass()
            {
            }

            public virtual System.Type ActualType() { return typeof(T_BlockRaw); }

            public virtual object @new(T_TABAccess _eAccessMode, bool _bHardBlockSize) { return new T_BlockRaw(_eAccessMode, _bHardBlockSize); }

        }
        #endregion
    }

    /// <summary>
    /// The block layout is: bytes 0-1 the block type, bytes 2-3 the data byte count (nSizeUsed -
    /// 8), bytes 4-7 the next block's address (0 for none), and data from byte 8. Writes and reads
    /// continue across this chain.
    /// </summary>
    public class T_BlockCoord : T_BlockRaw
    {
        /// <summary>
        /// Starts at 1 and grows each time a new block is allocated or a link is followed while
        /// reading.
        /// </summary>
        internal int              numBlocksInChain;
        internal T_BinBlockManager poBlockManagerRef;
        internal int              nNextCoordBlock;
        /// <summary>
        /// Counts data bytes written since StartNewFeature; nTotalDataSize counts them since
        /// construction. Header bytes are excluded from both.
        /// </summary>
        internal int              nFeatureDataSize;
        /// <summary>
        /// Origin subtracted from points in compressed mode.
        /// </summary>
        internal Point            ComprOrg;
        /// <summary>
        /// The ±1000000000 starting values let the first written point set both the minimum and the
        /// maximum.
        /// </summary>
        internal int              nFeatureXMin, nFeatureYMin, nFeatureXMax, nFeatureYMax;
        internal int              nMinX, nMinY, nMaxX, nMaxY;
        internal int              numDataBytes;
        internal int              nTotalDataSize;

        /// <summary>
        /// The base always receives true for bHardBlockSize, so this block always commits its full
        /// size.
        /// </summary>
        public T_BlockCoord(T_TABAccess _eAccessMode, bool _bHardBlockSize)
        : base(_eAccessMode, true)
        {
            ComprOrg.X = 0;
            ComprOrg.Y = 0;
            nNextCoordBlock = 0;
            numDataBytes = 0;
            numBlocksInChain = 1;
            poBlockManagerRef = null;

            nTotalDataSize = 0;
            nFeatureDataSize = 0;
            nFeatureXMin = (Int32)1000000000; nMinX = (Int32)1000000000;
            nFeatureYMin = (Int32)1000000000; nMinY = (Int32)1000000000;
            nFeatureXMax = (Int32)(-1000000000); nMaxX = (Int32)(-1000000000);
            nFeatureYMax = (Int32)(-1000000000); nMaxY = (Int32)(-1000000000);
        }

       public void SetMAPBlockManagerRef(T_BinBlockManager  _poBlockMgr)
       {
           poBlockManagerRef = _poBlockMgr;
       }

       public void SetNextCoordBlock(int  _nNextCoordBlockAddress)
       {
           nNextCoordBlock = _nNextCoordBlockAddress;
       }

       /// <summary>
       /// Resets only the per-feature size and bounds; the block bounds and nTotalDataSize carry
       /// on.
       /// </summary>
       public void StartNewFeature()
       {
           nFeatureDataSize = 0;
           nFeatureXMin = (Int32)1000000000;
           nFeatureYMin = (Int32)1000000000;
           nFeatureXMax = (Int32)(-1000000000);
           nFeatureYMax = (Int32)(-1000000000);
       }

       public void SetComprCoordOrigin(Point _pt)
       {
           ComprOrg = _pt;
       }

       /// <summary>
       /// Uncompressed mode writes two Int32 values (8 bytes); compressed mode writes two Int16
       /// offsets from ComprOrg (4 bytes). For example, X 100500 with origin 100000 is stored as
       /// 500, and differences outside -32768..32767 wrap in the short cast. Bounds are always
       /// updated with the absolute point.
       /// </summary>
       public void WriteIntCoord(Point _pt, bool _compres)
       {
           if (!_compres)
           {
               WriteInt32(_pt.X);
               WriteInt32(_pt.Y);
           }
           else
           {
               WriteInt16((short)(_pt.X - ComprOrg.X));
               WriteInt16((short)(_pt.Y - ComprOrg.Y));
           }

           if ((Int32)(_pt.X) < (Int32)nMinX)
               nMinX = _pt.X;
           if ((Int32)(_pt.X) > (Int32)nMaxX)
               nMaxX = _pt.X;
           if ((Int32)(_pt.Y) < (Int32)nMinY)
               nMinY = _pt.Y;
           if ((Int32)(_pt.Y) > (Int32)nMaxY)
               nMaxY = _pt.Y;
           if ((Int32)(_pt.X) < (Int32)nFeatureXMin)
               nFeatureXMin = _pt.X;
           if ((Int32)(_pt.X) > (Int32)nFeatureXMax)
               nFeatureXMax = _pt.X;
           if ((Int32)(_pt.Y) < (Int32)nFeatureYMin)
               nFeatureYMin = _pt.Y;
           if ((Int32)(_pt.Y) > (Int32)nFeatureYMax)
               nFeatureYMax = _pt.Y;
       }
        
       /// <summary>
       /// For each of the first _numSections entries, writes the vertex count, the hole count, the
       /// min and max corners and the data offset. That is 26 bytes per section with the Int32
       /// count uncompressed, or 16 bytes with the Int16 count compressed. The corners also widen
       /// the bounds, through WriteIntCoord.
       /// </summary>
       public void WriteCoordSecHdrs(bool _bV450Hdr, int _numSections, T_Section[] _pasHdrs, bool _compres)
       {
           for (int i = 0; i < _numSections; i++)
           {
               if (_bV450Hdr)
                     WriteInt32(_pasHdrs[i].FVertices);
               else
                     WriteInt16((short)_pasHdrs[i].FVertices);

               WriteInt16((short)_pasHdrs[i].FHoles);

               WriteIntCoord(LorlaRel.RTL.__Global.Point(_pasHdrs[i].FBoundingRect.XMin, _pasHdrs[i].FBoundingRect.YMin), _compres);
               WriteIntCoord(LorlaRel.RTL.__Global.Point(_pasHdrs[i].FBoundingRect.XMax, _pasHdrs[i].FBoundingRect.YMax), _compres);

               WriteInt32(_pasHdrs[i].FDataOffset);
           }
       }

       /// <summary>
       /// When a block manager is set and the write does not fit in the rest of the block but fits
       /// in a data area (nBlockSize - 8), the block moves on. It follows an existing link, or
       /// allocates and links a new block. For example, with a 512-byte block, the cursor at 508
       /// and an 8-byte write, 4 bytes remain, so the data goes at byte 8 of the next block. Larger
       /// writes are not chained and are dropped by the base when they do not fit.
       /// </summary>
       public override void WriteBytes(int _nBytesToWrite, byte[] _pBuf)
       {
           if (poBlockManagerRef!=null && (Int32)(nBlockSize - nCurPos) < (Int32)_nBytesToWrite &&
               (Int32)(_nBytesToWrite) <= (Int32)(nBlockSize - 8))
           {
               if ((Int32)(nNextCoordBlock) != 0)
               {
                   CommitToFile();
                   ReadFromFile(fp, nNextCoordBlock, nBlockSize);
               }
               else
               {
                   int nNewBlockAdr;
                   nNewBlockAdr = poBlockManagerRef.AllocNewBlock();
                   // The link is stored before the commit so that the header written to the file
                   // points at the new block.
                   SetNextCoordBlock(nNewBlockAdr);

                   CommitToFile();

                   InitNewBlock(fp, nBlockSize, nNewBlockAdr);
                   numBlocksInChain++;
               }
           }
               
           // Header writes happen at cursor positions 0 to 7, so they are kept out of the data
           // counters.
           if ((Int32)(nCurPos) >= 8)
           {
               nTotalDataSize += _nBytesToWrite;
               nFeatureDataSize += _nBytesToWrite;
           }

           base.WriteBytes(_nBytesToWrite, _pBuf);
       }

       /// <summary>
       /// Resets the link, data count and block bounds, then writes a placeholder header; this
       /// leaves the cursor and nSizeUsed at 8.
       /// </summary>
       public override int InitNewBlock(DRAROVEL_BufferedFileStream _fpSrc, int _nBlockSize, int _nFileOffset)
       {
         base.InitNewBlock(_fpSrc, _nBlockSize, _nFileOffset);
         nNextCoordBlock = 0;
         numDataBytes = 0;
         nMinX = (Int32)1000000000;
         nMinY = (Int32)1000000000;
         nMaxX = (Int32)(-1000000000);
         nMaxY = (Int32)(-1000000000);
         GotoByteInBlock(0);
         WriteInt16((short)T_MapInfoBlockType.CoordData);
         WriteInt16((short)0);
         WriteInt32(0);
         return 0;
       }

       /// <summary>
       /// Rewrites the header from the current state before the base writes the block. These header
       /// writes go through WriteBytes, so they set bModified, and a block with a buffer is always
       /// written; the cursor is left at 8.
       /// </summary>
       public override void CommitToFile()
       {
           if (pabyBuf == null) return;
           GotoByteInBlock(0);
           WriteInt16((short)T_MapInfoBlockType.CoordData);
           // For example, nSizeUsed 200 is stored as 192 data bytes.
           WriteInt16((short)(nSizeUsed - 8));
           WriteInt32(nNextCoordBlock);
           base.CommitToFile();
       }

       /// <summary>
       /// nSizeUsed is taken from the stored data count rather than the bytes loaded; a count of
       /// 100 gives 108. The cursor is left at the first data byte.
       /// </summary>
       public override void InitBlockFromData(byte[] _pabyBuf, int _nBlockSize, int _nSizeUsed, bool _bMakeCopy, DRAROVEL_BufferedFileStream _fpSrc, int _nOffset)
       {
           base.InitBlockFromData(_pabyBuf, _nBlockSize, _nSizeUsed, _bMakeCopy, _fpSrc, _nOffset);
           GotoByteInBlock(2);
           numDataBytes = ReadInt16();
           nNextCoordBlock = ReadInt32();
           nSizeUsed = numDataBytes + 8;
           GotoByteInBlock(8);
       }

       /// <summary>
       /// Reads across the chain. At or past the end of this block's data, the read first jumps to
       /// the linked block. A read that straddles the end is split: with 100 data bytes, the cursor
       /// at 104 and an 8-byte read, 4 bytes come from here and 4 from byte 8 of the next block,
       /// through the recursive call.
       /// </summary>
       public override void ReadBytes(int _numBytes, int _offset, ref byte[] _pabyDstBuf)
       {
           if (pabyBuf != null && nCurPos >= numDataBytes + 8 && nNextCoordBlock > 0)
           {
               // Forcing a read loads the linked block; outside read mode, GotoByteInFile commits
               // the current block first.
               GotoByteInFile(nNextCoordBlock, true, false);
               GotoByteInBlock(8);
               numBlocksInChain++;
           }

           if (pabyBuf != null && (nCurPos < numDataBytes + 8) && (nCurPos + _numBytes > numDataBytes + 8) && nNextCoordBlock > 0)
           {
               int firstSize;
               firstSize = numDataBytes + 8 - nCurPos;
               base.ReadBytes(firstSize, _offset, ref _pabyDstBuf);
               ReadBytes(_numBytes - firstSize, _offset + firstSize, ref _pabyDstBuf);
               return;
           }

           base.ReadBytes(_numBytes, _offset, ref _pabyDstBuf);
       }

       public override int GetBlockClass()
       {
           int nClass = (int)T_MapInfoBlockType.CoordData;
           return nClass;
       }

        #region MetaClass - for internal purposes only

         public override T_BlockRaw.MetaClass GetMetaClass()
         {
            return T_BlockCoord.MetaClass.Instance;
         }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public new class MetaClass : T_BlockRaw.MetaClass
        {
            public static readonly new MetaClass Instance = new MetaClass();
            protected internal MetaClass()
            {

            }

            public override System.Type ActualType() { return typeof(T_BlockCoord); }

            public override object @new(T_TABAccess _eAccessMode, bool _bHardBlockSize) { return new T_BlockCoord(_eAccessMode, _bHardBlockSize); }

        }
  
       #endregion
    }

     /// <summary>
     /// Writes features into a T_MAPFile: OpenEx creates it, each SetFeature adds one object, and
     /// Close finishes it.
     /// </summary>
     public class T_TABFile : T_IMapInfoFile
    {
        
        internal string papszTABFile;
        /// <summary>
        /// Starts at 300; Close raises it to the map file's nMinTABVersion when that is higher.
        /// </summary>
        internal int nVersion;

        internal T_MAPFile poMAPFile;
        public DRAROVEL_LayerVector Layer = null;
        /// <summary>
        /// Last id handed out; ids run 1, 2, 3 and so on in SetFeature order.
        /// </summary>
        internal int nLastFeatureId;
        internal int nFeatureId;

      /// <summary>
      /// Replaces the map file name's extension with .dat, so "roads.map" gives "roads.dat". It
      /// reads poMAPFile, so it needs OpenEx to have run.
      /// </summary>
      protected internal string fget_DATPath() {
         string RResult = "";
         RResult = __Global.GetPathNoExt(poMAPFile.pszFname) + ".dat";
         return RResult; // DATPath
      }

      protected internal string fget_MAPPath() {
         string RResult = "";
         RResult = poMAPFile.pszFname;
         return RResult; // MAPPath
      }

      protected internal string fget_IDPath() {
         string RResult = "";
         RResult = poMAPFile.poIdIndex.pszFname;
         return RResult; // IDPath
      }

    /// <summary>
    /// Releases the map file before base cleanup.
    /// </summary>
    protected internal override void doDestroy()
    {
        object oTemp;
        oTemp = poMAPFile;
        LorlaRel.RTL.__Global.FreeObject(ref oTemp);
        poMAPFile = (T_MAPFile)oTemp;
         base.doDestroy();
     }
      
     public T_TABFile()
     {
        papszTABFile = "";
        nVersion = 300;
        poMAPFile = null;
        poCurFeature = null;
        nLastFeatureId = 0;
     }

    /// <summary>
    /// Resets the id counter, derives the .map path from the given name ("roads.tab" gives
    /// "roads.map") and opens it in Create mode. It always returns 0.
    /// </summary>
    public override int OpenEx(string _pszFname)
    {
        nVersion = 300;
        nLastFeatureId = 0;
        nLastFeatureId = 0;

        poMAPFile = new T_MAPFile(__Global.GetPathNoExt(_pszFname) + ".map", this,
        DRAROVEL_StreamMode.Create, null, null);

        return 0;
    }

    /// <summary>
    /// The version is read from the map file before the map file is closed and freed. Each field
    /// passes through an object temporary because FreeObject takes a ref object, and the result is
    /// cast back.
    /// </summary>
    public override void Close()
    {
        if (poMAPFile != null)
            nVersion = LorlaRel.RTL.__Global.Max(nVersion, poMAPFile.nMinTABVersion);

        object oTemp;

        if (poMAPFile != null)
        {
            poMAPFile.Close();
            oTemp = poMAPFile;
            LorlaRel.RTL.__Global.FreeObject(ref oTemp);
            poMAPFile = (T_MAPFile)oTemp;
        }

        oTemp = poCurFeature;
        LorlaRel.RTL.__Global.FreeObject(ref oTemp);
        poCurFeature = (T_Feature)oTemp;
        oTemp = papszTABFile;
        LorlaRel.RTL.__Global.FreeObject(ref oTemp);
        papszTABFile = (string)oTemp;
    }

    /// <summary>
    /// Takes effect only before the first feature is written; later calls are ignored.
    /// </summary>
    public override void SetBounds(ref DRAROVEL_Extent _ext) 
    {
        if (poMAPFile != null && nLastFeatureId < 1)
            poMAPFile.SetCoordsysBounds(ref _ext);
    }

     /// <summary>
     /// Each call uses up the next id, even when nothing ends up being written.
     /// </summary>
     public override void SetFeature(T_Feature _poFeature)
     {
       base.SetFeature(_poFeature);

       if (nLastFeatureId < 1)
       {
           nLastFeatureId = 1;
           nFeatureId = nLastFeatureId;
       }
       else
       {
           nLastFeatureId += 1;
           nFeatureId = nLastFeatureId;
       }

       // Validate's result, cast to a byte, is the object type passed to NewObj along with the new
       // id.
       T_Object poObjToWrite = T_Object.MetaClass.Instance.NewObj((byte)_poFeature.Validate(poMAPFile), nFeatureId);

       try
       {
           // Object type 0 with feature class 0 writes nothing, but the finally block still frees
           // the object.
           if (poObjToWrite.nType == 0 && _poFeature.FeatureClass == 0)
              return;

           if ((Int32)(poObjToWrite.nType) != 0)
               poObjToWrite.FBoundingRect = _poFeature.FBoundingRect;
           if (poMAPFile != null)
           {
               // The three calls must run in this order: the object is prepared, the feature
               // writes its data, then the object is committed.
               poMAPFile.PrepareNewObj(poObjToWrite);
               _poFeature.Write(poMAPFile, poObjToWrite);
               poMAPFile.CommitNewObj(poObjToWrite);
           }
                   
       }
       finally
       {
           object oTemp;
           oTemp = poObjToWrite;
           LorlaRel.RTL.__Global.FreeObject(ref oTemp);
           poObjToWrite = (T_Object)oTemp;
       }
         
     }

     public string MAPPath
     {
         get { return fget_MAPPath(); }
     }

     public string IDPath
     {
         get { return fget_IDPath(); }
     }

        #region MetaClass - for internal purposes only

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return T_TABFile.MetaClass.Instance;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        new public class MetaClass : T_IMapInfoFile.MetaClass
        {
            public static readonly new MetaClass Instance = new MetaClass();
            protected internal MetaClass()
            {
            }

            public override System.Type ActualType() { return typeof(T_TABFile); }

            public override object @new() { return new T_TABFile(); }

        }

        #endregion
    }

    /// <summary>
    /// Plain integer rectangle; nothing here enforces XMin &lt;= XMax or YMin &lt;= YMax.
    /// </summary>
    public struct T_BoundingRect
    {
        public int XMin, YMin;
        public int XMax, YMax; 
    }

#pragma warning restore 1591
}
