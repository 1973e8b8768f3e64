/*
 * Maps object ids to 4-byte pointers held in one reusable block, so that id N sits at byte offset
 * (N-1)*4 of the file. SetObjPtr moves the block to that offset, keeps the highest id written in
 * nMaxId and writes the pointer. Close commits the block before freeing it, and doDestroy frees
 * the block as well.
 */
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	//------------------------------------------------------------------------
	// T_IDFile Class
	//------------------------------------------------------------------------
	internal class T_IDFile : DRAROVEL_BufferedFileStream
	{
		internal string pszFname;
		internal DRAROVEL_BufferedFileStream fp;
		internal T_BlockRaw           poIDBlock;
		internal int nBlockSize;
		internal int nMaxId;
		internal T_TABAccess eAccessMode;

		/**********************************************************************
		 *                   T_IDFile::doDestroy()
		 **********************************************************************/
		protected internal override void doDestroy()
		{
			object block = poIDBlock;
			LorlaRel.RTL.__Global.FreeObject(ref block);
			poIDBlock = (T_BlockRaw)block;

			base.doDestroy();
		}

		/**********************************************************************
		 *                   T_IDFile::SetObjPtr()
		 *
		 * Store a pointer to an object, in the Nth position of the ID file.
		 * (i.e first entry of ID file has pointer to object id=1, and so on)
		 **********************************************************************/
		public void SetObjPtr(int _nObjId, int _nObjPtr)
		{
			if (poIDBlock == null)
				return;

			if (_nObjId < 1)
				return;

			int lastBlockNo;
			int objIdBlockNo;

			// Block indexes are the byte offset divided by the block size and then truncated. With
			// nBlockSize 512 and nMaxId 200, lastBlockNo is trunc(796/512) = 1, while id 300 lands
			// in block trunc(1196/512) = 2.
			lastBlockNo = (int)LorlaRel.RTL.__Global.TruncS((nMaxId -1) * 4.0 / nBlockSize);
			objIdBlockNo = (int)LorlaRel.RTL.__Global.TruncS((_nObjId - 1) * 4.0 / nBlockSize);

			// The second argument is true only when ids have already been written and the target
			// block is no later than the last block holding them. Ids past that block get false.
			if ((nMaxId > 0) && (objIdBlockNo <= lastBlockNo))
				poIDBlock.GotoByteInFile((_nObjId - 1) * 4, true, false);
			else
				poIDBlock.GotoByteInFile((_nObjId - 1) * 4, false, false);

			nMaxId = LorlaRel.RTL.__Global.Max(nMaxId, _nObjId);

			poIDBlock.WriteInt32(_nObjPtr);
		}

		/**********************************************************************
		 *                   T_IDFile::Close()
		 **********************************************************************/
		public void Close()
		{
			if (fp == null)
				return;

			// The pending block contents are written out before the block is freed, so pointers
			// set since the last commit reach the file.
			poIDBlock.CommitToFile();

			object block = poIDBlock;
			LorlaRel.RTL.__Global.FreeObject(ref block);
			poIDBlock = (T_BlockRaw)block;

			pszFname = "";
			
			base.Close();
		}
	}
}
