/*
 * Models one block of a map file held in memory as a byte buffer with a file offset, a cursor
 * (CurrentPos) and a high-water mark (DataSize). Typed writes all go through WriteBytes, which
 * only advances within BlockSize. GotoAddress maps an absolute file address onto the block grid,
 * committing the current block and loading or starting another as the access mode requires.
 * CreateBlockFromStream reads a block and picks a subclass from its first byte. CommitToFile
 * writes a modified block back at its offset.
 */
using System;
using System.Linq;

using LorlaRel.RENNORIX;

namespace Internal {
	//Block class
	internal class TabMapBlock : LorlaRel.RTL.DRAROVEL_Object {
		/// <summary>
		/// Set from the first data byte on read, to 0 for the block at offset 0, and to -1 for a
		/// freshly started block.
		/// </summary>
		internal int BlockType;
		internal byte[] Data;
		internal int BlockSize;
		/// <summary>
		/// Highest position written, seeked or loaded; FreeSpace and GetFreeAddress measure from
		/// it.
		/// </summary>
		internal int DataSize;
		/// <summary>
		/// When true, CommitToFile writes the whole BlockSize buffer instead of only DataSize
		/// bytes.
		/// </summary>
		internal bool HardBlockSize;
		internal int FileOffset;
		internal int CurrentPos;
		/// <summary>
		/// Origin of the block grid in GotoAddress: block starts are BaseOffset plus whole
		/// multiples of BlockSize.
		/// </summary>
		internal int BaseOffset;
		internal bool Modified;
		internal LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream Stream;
		internal YE1 AccessMode;

		protected internal override void doDestroy()
		{
			Data = null ;
			base.doDestroy();
		}
		public TabMapBlock(YE1 aNewAccessMode, bool similarBehaviourToBLOCK)
		{
		  Data = null ;
		  BaseOffset = 0 ;
		  BlockSize = 0 ;
		  DataSize = 0 ;
		  FileOffset = 0 ;
		  CurrentPos = 0 ;
		  HardBlockSize = similarBehaviourToBLOCK ;
		  Modified = false ;
		  AccessMode = aNewAccessMode ;
		}


		/// <summary>
		/// Resets to an empty, zero-filled buffer of aBlockSize bytes at offset aIndex; a zero or
		/// negative index gives offset 0. Always returns 0.
		/// </summary>
		public virtual int InitNewBlock(LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream aBufferedFileStream, int aBlockSize, int aIndex)
		{
			int Result = 0;
		  Stream = aBufferedFileStream ;
		  BlockSize = aBlockSize ;
		  DataSize = 0 ;
		  CurrentPos = 0 ;
		  Modified = false ;
		  if (aIndex > 0) {
			 FileOffset = aIndex ;
			}
		   else {
			 FileOffset = 0 ;
			}
		  BlockType = -1 ;
		  LorlaRel.RTL.__Global.SetLength( ref Data , BlockSize) ;
		 
						for (int i = 0; i <= BlockSize -1 ; i++) {
				Data [i] = 0 ;
			}
		  Result = 0 ;
		  return Result;
		}


		/// <summary>
		/// Out-of-range positions are ignored; a valid one also raises DataSize, so a gap skipped
		/// by seeking counts as used.
		/// </summary>
		public void Seek(int aPtr)
		{
		  if ((aPtr < BlockSize) && (aPtr >= 0)) {
			 CurrentPos = aPtr ;
			 DataSize = LorlaRel.RTL.__Global.Max (DataSize , CurrentPos ) ;
			}
		  
		}

		/// <summary>
		/// All-or-nothing: if the bytes would run past BlockSize nothing is copied and the cursor
		/// stays, e.g. 4 bytes at CurrentPos 510 of a 512 block.
		/// </summary>
		public virtual void WriteBytes(int aCount , byte[] aData)
		{
			if (Data == null) {
			 return ;
			}
		  if ((CurrentPos + aCount) > BlockSize) {
			 return ;
			}
		  
						for (int i = 0; i <= aCount -1 ; i++) {
				Data [CurrentPos + i] = aData [i] ;
			}

		  CurrentPos += aCount ;
		  DataSize = LorlaRel.RTL.__Global.Max (DataSize , CurrentPos ) ;
		  Modified = true ;
		}//procedure Add

		/// <summary>
		/// Copies from the cursor into aData at aTarget and advances; DataSize and Modified stay
		/// unchanged.
		/// </summary>
		public virtual void ReadBytes(int aCount , int aTarget , ref byte[] aData)
		{
		  Buffer.BlockCopy(Data , CurrentPos , aData , aTarget , aCount ) ;
		  CurrentPos += aCount ;
		}//procedure Get

		/// <summary>
		/// BitConverter encodes in the platform's byte order; ReadInt decodes the same way.
		/// </summary>
		public void WriteInt(int aValue)
		{
		  byte[] lBuffer = null ;
		  LorlaRel.RTL.__Global.SetLength( ref lBuffer , 4) ;
		  byte[] valueBytes = BitConverter.GetBytes(aValue); 
		  Buffer.BlockCopy(valueBytes , 0 , lBuffer , 0 , 4 ) ;
		  WriteBytes (4 , lBuffer ) ;
		}//procedure WriteInt


		public Int32 ReadInt()
		{
			Int32 Result = 0;
		  byte[] aData = new byte[4];
		  ReadBytes (4 , 0 , ref aData ) ;
		  Result = BitConverter.ToInt32(aData , 0 ) ;
		  return Result;
		}


		public void WriteShort(Int16 aValue)
		{
		  byte[] lBuffer = null ;
		  LorlaRel.RTL.__Global.SetLength( ref lBuffer , 2) ;
			  byte[] valueBytes = BitConverter.GetBytes(aValue);
		  Buffer.BlockCopy(valueBytes , 0 , lBuffer , 0 , 2 ) ;
		  WriteBytes (2 , lBuffer ) ;
		}//procedure WriteWord

		public Int16 ReadShort()
		{
			Int16 Result = 0;
		  byte[] aData = new byte[2];
		  ReadBytes (2 , 0 , ref aData ) ;
		  Result = BitConverter.ToInt16(aData , 0 ) ;
		  return Result;
		}


		public void WriteDouble(double aValue)
		{
		  byte[] lBuffer = null ;
		  LorlaRel.RTL.__Global.SetLength( ref lBuffer , 8) ;
		  byte[] valueBytes = BitConverter.GetBytes(aValue);
		  Buffer.BlockCopy(valueBytes , 0 , lBuffer , 0 , 8 ) ;
		  WriteBytes (8 , lBuffer ) ;
		}


		/// <summary>
		/// Writes zeros in chunks of up to 8 bytes, e.g. 20 gives 8, 8 and 4; each chunk is bound
		/// by WriteBytes' size check.
		/// </summary>
		public void WritePadding(int aCount)
		{
		  byte[] lBuffer = null ;
		  LorlaRel.RTL.__Global.SetLength( ref lBuffer , 8) ;
		  int tmpPadding;
			  for (int i = 0; i <= 8 -1 ; i++) {
					lBuffer [i] = 0 ;
				}
			tmpPadding = 0;
		  while (tmpPadding < aCount) {
			 WriteBytes (LorlaRel.RTL.__Global.Min (8, aCount - tmpPadding), lBuffer ) ;
			 tmpPadding += 8;
			}
		}//procedure WritePadding


		public void WriteByte(byte aValue)
		{
		  byte[] lBuffer = null ;
		  LorlaRel.RTL.__Global.SetLength( ref lBuffer , 1) ;
		  lBuffer [0] = aValue ;
		  WriteBytes (1 , lBuffer ) ;
		}


		/// <summary>
		/// Moves to absolute address aPtr. Example: BaseOffset 0, BlockSize 512, aPtr 1300 gives
		/// block start 1024 and CurrentPos 276 once that block is held.
		/// </summary>
		public void GotoAddress(int aPtr, bool aForceWrite, bool aOnBorderOptimization)
		{
		  int blockIdx ;
		  if (aPtr < 0) {
			 return ;
			}
		  blockIdx = (int)LorlaRel.RTL.__Global.TruncS( (1.0 * (aPtr - BaseOffset) / BlockSize ) ) * BlockSize + BaseOffset;
		  // Read-only mode reloads only when aPtr falls outside the bytes actually held, and never
		  // commits.
		  if (AccessMode == YE1 .emReadOnly) {
			 if ((aPtr < FileOffset) || (aPtr >= (FileOffset + DataSize))) {
				 LoadFromStream (Stream , blockIdx , BlockSize ) ;
				}
			}

		   else if (AccessMode == YE1 .emWrite) {
			 if ((aPtr < FileOffset) || (aPtr >= (FileOffset + BlockSize))) {
				CommitToFile ();
				InitNewBlock(Stream , BlockSize , blockIdx ) ;
				}
			}
		   else {
			 // With the border option, an address exactly on a boundary maps to the previous
			 // block, and an address equal to the current block's end keeps it; FileOffset 512 and
			 // aPtr 1024 stays with CurrentPos 512.
			 if (aOnBorderOptimization && ((aPtr % BlockSize) == 0)) {
				blockIdx -= BlockSize;
				if ((aPtr < FileOffset) || (aPtr > (FileOffset + BlockSize))) {
				   CommitToFile ();
				   // aForceWrite chooses between reading the existing block and starting an empty
				   // one.
				   if (!aForceWrite) {
					  InitNewBlock(Stream , BlockSize , blockIdx ) ;
					 }
					else {
					  LoadFromStream (Stream , blockIdx , BlockSize ) ;
					 }
				  }
				}
			 else {
				if ((aPtr < FileOffset) || (aPtr >= (FileOffset + BlockSize))) {
				   CommitToFile ();
				   if (!aForceWrite) {
					  InitNewBlock(Stream , BlockSize , blockIdx ) ;
					 }
					else {
					  LoadFromStream (Stream , blockIdx , BlockSize ) ;
					 }
				  }
				}
			}
		  // Done after any switch so CurrentPos is relative to the block now held.
		  CurrentPos = aPtr - FileOffset ;
		  DataSize = LorlaRel.RTL.__Global.Max (DataSize , CurrentPos ) ;
		}
		/// <summary>
		/// Returns null for a null stream or zero size. Address 0 always yields a read-only nrF;
		/// otherwise the first byte picks the subclass, and only unlisted codes take HardBlockSize
		/// from the caller. The new block uses this block's AccessMode.
		/// </summary>
		public TabMapBlock CreateBlockFromStream(LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream aStream, int aBlockAddr, int aBlockSize, bool similarBehaviourToBLOCK)
		{
			TabMapBlock Result = default(TabMapBlock);
			TabMapBlock lBlock ;
			byte[] lBytes = null;
			Result = null ;
		  if ( (aStream == null) || (aBlockSize == 0)) {
			 return Result;
			}
		  LorlaRel.RTL.__Global.SetLength( ref lBytes , aBlockSize) ;
		  aStream.Position =aBlockAddr;
		  aStream .ReadBuffer (lBytes , aBlockSize ) ;
		  if (aBlockAddr == 0) {
			 lBlock = new nrF (YE1 .emReadOnly , true ) ;
			}
		   else {
			switch (lBytes [0]) {
			 case 1 :
				lBlock = new Urj (AccessMode , true ) ;
				break;
			 case 2 :
				lBlock = new srX (AccessMode , true ) ;
				break;
			 case 3 :
				lBlock = new wES (AccessMode , true ) ;
				break;
			 case 5 :
				lBlock = new zr7 (AccessMode , true ) ;
				break;
			 case 4 :
				lBlock = new TabMapBlock (AccessMode , true ) ;
				break;
			 default :
				lBlock = new TabMapBlock (AccessMode , similarBehaviourToBLOCK ) ;
				break;
			}//switch
			}
		  lBlock.ReadFromStream(lBytes , aBlockSize , aBlockSize , false , aStream , aBlockAddr ) ;
		  Result = lBlock ;
		  return Result;
		}


		/// <summary>
		/// DataSize becomes the count the stream returned, which can fall below aSize near the
		/// file's end, while BlockSize becomes aSize.
		/// </summary>
		public void LoadFromStream(LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream aInStream, int aPtr, int aSize)
		{
		  byte[] lBytes = null ;
		  if ((aInStream == null) || (aSize == 0)) {
			 return ;
			}
		  Stream = aInStream ;
		  FileOffset = aPtr;
		  CurrentPos = 0;
		  Modified = false;
		  LorlaRel.RTL.__Global.SetLength( ref lBytes , aSize) ;
		  aInStream.Position =aPtr;
		  DataSize = aInStream .Read(lBytes , aSize ) ;
		  ReadFromStream (lBytes , aSize , DataSize , false , aInStream , aPtr ) ;
		}//procedure LoadFromStream


		/// <summary>
		/// With the flag false, Data becomes a copy of all aSize bytes. With it true, a buffer
		/// already of aSize bytes is kept unchanged; otherwise aValidSize bytes go into a new one.
		/// </summary>
		public virtual void ReadFromStream(byte[] aBytes, int aSize, int aValidSize, bool similarBehaviourToBLOCK, LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream aInStream, int aPtr)
		{
		  Stream = aInStream;
		  FileOffset = aPtr;
		  CurrentPos = 0;
		  Modified = false;

		  if (!(similarBehaviourToBLOCK)) {
			 if (Data != null) {
				Data = null ;
			}
			LorlaRel.RTL.__Global.SetLength( ref Data , aSize) ;
			Buffer.BlockCopy(aBytes , 0 , Data , 0 , aSize ) ;
			BlockSize = aSize;
			DataSize = aValidSize;
		   }
		  
		  else if ((Data == null) || (aSize != BlockSize)) {
			LorlaRel.RTL.__Global.SetLength( ref Data , aSize) ;
			BlockSize = aSize;
			DataSize = aValidSize;
			Buffer.BlockCopy(aBytes , 0 , Data , 0 , aValidSize) ;
		    }
		  // The file's first block is typed 0 whatever its contents.
		  if (FileOffset == 0) {
			 BlockType = 0 ;
			}
		   else {
			 BlockType = Data [0] ;
			}
		}//procedure ReadFromStream


		public Int32 GetAbsolutePos()
		{
			Int32 Result = 0;
		  Result = FileOffset + CurrentPos ;
		  return Result;
		}


		/// <summary>
		/// Does nothing without a stream, a positive size, data, a non-negative offset and pending
		/// changes.
		/// </summary>
		public virtual void CommitToFile()
		{
			if ((Stream == null) || (BlockSize <= 0) || (Data == null) || (FileOffset < 0)) {
			 return ;
			}
		  
		  if (!(Modified)) {
			 return ;
			}
		  int lSizeInt;
		  byte lFill;
		  // If the file ends before FileOffset, zeros fill the gap first; e.g. size 1000 and
		  // offset 1536 write 536 zeros so the block lands at its address.
		  if (Stream.Size < FileOffset) {
			Stream.Position =Stream.Size;
			lSizeInt = (int)Stream.Position;
			if (lSizeInt < FileOffset) {
				 lFill = 0 ;
				while (lSizeInt < FileOffset) {
					Stream.WriteByte(lFill);
					lSizeInt += 1;
				}
				
			  }
			}
		   else {
			Stream.Position =FileOffset;
			}
		  if (HardBlockSize) {
			 Stream .WriteBuffer (Data , BlockSize ) ;
			}
		   else {
			 Stream .WriteBuffer (Data , DataSize ) ;
			}
		  Stream .FlushBuffer ();
		  Modified = false ;
		}


		public virtual Int32 GetBlockKind()
		{
			Int32 Result = 0;
		  Result = -1;
		  return Result;
		}


		public Int32 FreeSpace()
		{
			Int32 Result = 0;
			Result = BlockSize - DataSize;
			return Result;
		}


		/// <summary>
		/// Address of the first unused byte, e.g. FileOffset 1024 and DataSize 300 give 1324; -1
		/// when the block is full.
		/// </summary>
		public Int32 GetFreeAddress()
		{
			Int32 Result = 0;
		  if (DataSize < BlockSize) {
			 Result = FileOffset + DataSize ;
			}
		   else {
			 Result = -1 ;
			}
		  return Result;
		}
		public virtual TabMapBlock.MetaClass GetMetaClass()
		{
			return TabMapBlock.MetaClass.Instance;
		}

public class MetaClass
{
  public static readonly TabMapBlock.MetaClass Instance;
  static MetaClass()
  {
    Instance = new TabMapBlock.MetaClass();
  }

  protected internal MetaClass()
  {
  }

  public virtual Type ActualType()
  {
    return typeof (TabMapBlock);
  }
  
  public static implicit operator Type(TabMapBlock.MetaClass aInst)
  {
    return aInst.ActualType();
  }

  public virtual object @new(YE1 _eAccessMode, bool _bHardBlockSize)
  {
    return new TabMapBlock(_eAccessMode, _bHardBlockSize);
  }
}
	}
}
