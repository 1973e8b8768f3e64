using System;
using System.Linq;
using System.IO;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Class which stores TAB_ID file data.
    /// </summary>
    public partial class DRAROVEL_FileTAB_ID : DRAROVEL_BufferedFileStream
    {
        internal int recordsCount = 0;

        /// <summary>
        /// Per-cursor state: the in-use flag and the last index record read.
        /// </summary>
        public struct T_cursorStateTAB_ID
        {
            public bool curInUse;
            public DRAROVEL_RecordTAB_ID currRecord;
        };

        internal T_cursorStateTAB_ID[] cursorState;

        /// <summary>
        /// Initialize cursor.
        /// </summary>
        /// <param name="_cursor">
        /// cusror number
        /// </param>
        public void CursorOpen(int _cursor)
        {
            // Opening any cursor number grows the array to that number plus one; entries in
            // between count as unused.
            if ((_cursor) >= (cursorState != null ? cursorState.Length : 0)) {
                int __list = _cursor + 1;
                System.Array.Resize(ref cursorState, __list);
            }
            cursorState[_cursor].curInUse = true;

            //just for safety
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

            cursorState[_cursor].curInUse = false;

            {
                int __stop;
                int __step;
                int i;
                __stop = 0;
                __step = -1;
                // Drops unused entries from the end, stopping at the last cursor in use; closing
                // all leaves an empty array.
                i = (cursorState.Length)-1;
                if (i >= __stop)
                {
                    __stop += __step;
                    do
                    {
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
        /// Reads header from disk.
        /// </summary>
        public void ReadHeader()
        {
        }


        /// <summary>
        /// Reads record.
        /// </summary>
        /// <param name="_uid">
        /// uid of the stream
        /// </param>
        /// <param name="_cursor">
        /// cusror number
        /// </param>
        /// <returns>
        /// record os stream
        /// </returns>
        public unsafe DRAROVEL_RecordTAB_ID ReadRecord(long _uid, int _cursor)
        {
            // Record numbers start at 1: uid 1 reads from position 0, and each further uid is one
            // record size further on.
            Position = (_uid - 1) * sizeof(DRAROVEL_RecordTAB_ID);
            // A uid beyond RecordsCount yields Offset 0 without reading, though the position has
            // already been moved.
            if (_uid <= this.RecordsCount)
            {

                if (ReadInteger(ref this.cursorState[_cursor].currRecord.Offset, 4) != 4)
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEBADFORMAT), Path, 0);
            }
            else
                this.cursorState[_cursor].currRecord.Offset = 0;


            return this.cursorState[_cursor].currRecord;

        }
        /// <summary>
        /// Opens the 'id' file _path: created for writing when _write, else read, and its
        /// record count taken from the file size.
        /// </summary>
        public unsafe DRAROVEL_FileTAB_ID(String _path, Boolean _write)
            : base(_path, _write ? DRAROVEL_StreamMode.Create : DRAROVEL_StreamMode.Read)
        {
            if (!_write)
                recordsCount = (int)(Size / sizeof(DRAROVEL_RecordTAB_ID));
        }

        public int RecordsCount
        {
            get { return recordsCount; }
        }

        public virtual MetaClass GetMetaClass()
        {

            return DRAROVEL_FileTAB_ID.MetaClass.Instance;
        }

        /// <summary>
        /// Factory that creates this file type and converts implicitly to its System.Type.
        /// </summary>
        public class MetaClass

        {
            public static readonly DRAROVEL_FileTAB_ID.MetaClass Instance = new DRAROVEL_FileTAB_ID.MetaClass();
            protected internal MetaClass() { }

            static MetaClass() { }
            public virtual Type ActualType() { return typeof(DRAROVEL_FileTAB_ID); }
            public static implicit operator System.Type(DRAROVEL_FileTAB_ID.MetaClass aInst)
            { return aInst.ActualType(); }

            public virtual object @new(String _path, System.Boolean _write)
            {
                return new DRAROVEL_FileTAB_ID(_path, _write);
            }

        }
    }
}
