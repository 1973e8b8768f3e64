using System;
using System.Linq;
using System.IO;
#if !GIS_RENNORIX
#else
using System.Drawing;
#endif

using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;

namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_RTree : DRAROVEL_ObjectDisposable
    {
        #region Properties
        /// <summary>
        /// Path. 
        /// </summary>
        public string Path
        {
            get
            {
                return fPath;
            }
        }

        /// <summary>
        /// Age.
        /// </summary>
        public DateTime Age
        {
            get
            {
                return fAge;
            }
        }

        /// <summary>
        /// ReadOnly.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return fIsReadOnly;
            }
        }

        /// <summary>
        /// InMemory.
        /// </summary>
        public bool InMemory
        {
            get
            {
                return fInMemory;
            }
        }

        /// <summary>
        /// IsEmpty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return isEmpty();
            }
        }

        /// <summary>
        /// IsCommited.
        /// </summary>
        public bool IsCommited
        {
            get
            {
                return isCommited();
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Creates RTree object.
        /// </summary>
        /// <param name="_path">file path</param>
        public DRAROVEL_RTree( string _path
                         )
            : this( _path,
                    false
                  )
        {

        }

        /// <summary>
        /// Creates RTree object.
        /// </summary>
        /// <param name="_path">file path</param>
        /// <param name="_readonly">if true forces open as read only</param>
        public DRAROVEL_RTree( string _path,
                           bool   _readonly
                         )
        {
            fPath = _path;
            fIsReadOnly = _readonly;

            doOpen();
            commitChanged = false;
        }
        #endregion
        #region Public
        /// <summary>
        /// Sets (un)commited state. Optimize using if no additional data 
        /// will be inserted.
        /// </summary>
        /// <param name="_state">If true state is commited</param>
        public void Commit( bool _state )
        {
            if( _state )
                prepareCommited();
        }

        /// <summary>
        /// Add a shape UID with its extent. The item goes to the leaf whose extent grows least;
        /// a leaf that fills up is split.
        /// </summary>
        /// <param name="_ext">extent of the shape</param>
        /// <param name="_uid">UID of the shape</param>
        public void Insert( DRAROVEL_Extent _ext, Int64 _uid )
        {
            var itm = new DRAROVEL_RTreeItem();
            itm.Extent = _ext;
            itm.Uid = (int)_uid;

            doUpdate();
            var g = new DRAROVEL_RTreePage();
            readPage( ref g, tHeader.Root );
            while( !g.IsLeaf && g.Count > 0 )
            {
                int best = 0;
                double bestGrow = double.MaxValue, bestArea = double.MaxValue;
                for( int i = 0; i < g.Count; i++ )
                {
                    var e = g.get_Extent( i );
                    var m = GisMaxExtent( e, _ext );
                    double area = ( e.XMax - e.XMin ) * ( e.YMax - e.YMin );
                    double grow = ( m.XMax - m.XMin ) * ( m.YMax - m.YMin ) - area;
                    if( grow < bestGrow || ( grow == bestGrow && area < bestArea ) )
                    {
                        best = i; bestGrow = grow; bestArea = area;
                    }
                }
                g.stack.Push( (int)g.Page );
                readPage( ref g, g.get_Item( best ).Uid );
            }
            // a fresh page holds no type yet: an empty page is a leaf
            if( g.Count == 0 )
                g.pghdr.PageType = 2;

            g.InsertOnPos( itm, g.Count );
            tHeader.ItemCount = tHeader.ItemCount + 1;
            headerChanged = true;

            if( g.IsFull )
                splitPage( itm, ref g );
            else
            {
                writePage( ref g );
                updateTree( ref g );
            }
            g.Dispose();
        }

        /// <summary>
        /// Remove a shape UID stored under given extent.
        /// </summary>
        /// <param name="_ext">extent under which the UID was inserted</param>
        /// <param name="_uid">UID of the shape</param>
        /// <returns>true if the item was found and removed</returns>
        public bool Delete( DRAROVEL_Extent _ext, Int64 _uid )
        {
            var itm = new DRAROVEL_RTreeItem();
            itm.Extent = _ext;
            itm.Uid = (int)_uid;

            var g = new DRAROVEL_RTreePage();
            readPage( ref g, tHeader.Root );
            bool res = findLeaf( ref g, itm );
            if( res )
            {
                doUpdate();
                deletePage( ref g, itm );
                tHeader.ItemCount = tHeader.ItemCount - 1;
                headerChanged = true;
            }
            g.Dispose();
            return res;
        }

        /// <summary>
        /// Erase all content 
        /// </summary>
        public void Clear()
        {
            if( IsEmpty )
                return;
                
            if(IsReadOnly)
                return;
            
            prepareCommited();

            stream?.Dispose();
            stream = null;
            cleanupStack();
            if( LorlaRel.RENNORIX.__Global.SafeFileExists(fPath) && !DeleteFile(fPath) )
                fPath = "";
            doOpen();
        }

        /// <summary>
        /// Find shapes with UID with given Extent.
        /// </summary>
        /// <param name="_cursor">cursor index</param>
        /// <param name="_ext">shapes with UID within given extent</param>
        /// <returns>UID of shape</returns>
        public Int64 FindFirst( int _cursor,
                                DRAROVEL_Extent _ext
                              )
        {
            return FindFirst( _cursor, _ext, -1 );
        }

        /// <summary>
        /// Find shapes with UID with given Extent.
        /// </summary>
        /// <param name="_cursor">cursor index</param>
        /// <param name="_ext">shapes with UID within given extent</param>
        /// <param name="_uid">all shapes with given UID or (-1) for any UID</param>
        /// <returns>UID of shape</returns>
        public Int64 FindFirst( int _cursor,
                                DRAROVEL_Extent _ext,
                                Int64 _uid )
        {
            prepareSearchResources(_cursor);

            cursorState[_cursor].searchStack.Clear();
            cursorState[_cursor].searchItm.Extent = _ext;
            cursorState[_cursor].searchItm.Uid = (int)_uid;

            cursorState[_cursor].searchStack.Push( tHeader.Root );
            cursorState[_cursor].searchStack.Push( -1 );

            cursorState[_cursor].lastUid = -1;

            var RetVal = FindNext( _cursor );
            cursorState[_cursor].lastUid = RetVal;

            return RetVal;
        }

        /// <summary>
        /// Find next shape within given extent/uid. 
        /// </summary>
        /// <param name="_cursor">cursor index</param>
        /// <returns>UID of shape or -1 if not found</returns>
        public Int64 FindNext( int _cursor )
        {
            if( tHeader.ItemCount <= 0 )
                return -1;

            DRAROVEL_RTreeItem itm = new DRAROVEL_RTreeItem();

            long RetVal;
            int pg;
            int pos;
            int pgDone = 0;

            while( true )
            {
                pgDone++;
                if( pgDone >= int.MaxValue )
                    throw new EGIS_Exception
                    (
                       _rsrc( GIS_RS_ERR_FILEBADFORMAT ), getRealPath(), 0
                    );

                RetVal = -1;

                pg = cursorState[_cursor].searchStack.Pop();
                pos = cursorState[_cursor].searchStack.Top();
                if( cursorState[_cursor].searchStack.IsEmpty() )
                    return RetVal;
                readPage( ref cursorState[_cursor].searchPage, pos );
                itm.Uid = pg;
                var T = cursorState[_cursor].searchPage.Count - 1;
                pg = (int)cursorState[_cursor].searchPage.FindUid( itm ) + 1;

                if( pg <= T )
                    do
                    {
                        var ptg = cursorState[_cursor].searchPage.get_Item( pg );

                        if( GisIsCommonExtent( ptg.Extent, cursorState[_cursor].searchItm.Extent ) &&
                            (
                                ( !cursorState[_cursor].searchPage.IsLeaf )
                                || ( cursorState[_cursor].searchItm.Uid < 0 )
                                || ( ptg.Uid == cursorState[_cursor].searchItm.Uid )
                            )
                          )
                        {
                            RetVal = ptg.Uid;

                            if( cursorState[_cursor].searchPage.IsLeaf )
                            {
                                cursorState[_cursor].searchStack.Push( (int)RetVal );
                                if(RetVal == cursorState[_cursor].lastUid)
                                    throw new EGIS_Exception
                                        (
                                            _rsrc( GIS_RS_ERR_FILEBADFORMAT ), getRealPath(), 0
                                        );
                                cursorState[_cursor].lastUid = RetVal;
                                return RetVal;
                            }

                            cursorState[_cursor].searchStack.Push( (int)RetVal );
                            cursorState[_cursor].searchStack.Push( -1 );

                            if( cursorState[_cursor].searchPage.IsLeaf )
                                return RetVal;

                            break;
                        }

                        pg++;
                    } while( pg <= T );
            };
        }

        /// <summary>
        /// Checks whether the underlying file was not modified since it was opened.
        /// </summary>
        /// <returns>true if still valid</returns>
        public bool Valid()
        {
            if( !IsReadOnly )
                return true;

            return GisFileAge( fPath ) == Age;
        }
        #endregion


        #region Internals
        public struct T_cursorState_RTree
        {
            public long lastUid;
            public DRAROVEL_Stack<int> searchStack;
            public DRAROVEL_RTreeItem searchItm;
            public DRAROVEL_RTreePage searchPage;

            public T_cursorState_RTree()
            {
                lastUid = 0;
                searchStack = null;
                searchItm = new DRAROVEL_RTreeItem();
                searchPage = null;
            }
        }
        internal string fPath;
        internal DateTime fAge;
        internal bool fIsReadOnly;
        internal bool fInMemory;
        internal Stream stream;
        internal DRAROVEL_RTreeHeader tHeader;

        internal bool headerChanged;
        internal bool commitChanged;

        internal T_cursorState_RTree[] cursorState;

        internal bool isEmpty()
        {
            return ( tHeader.ItemCount <= 0 );
        }

        internal bool isCommited()
        {
            return ( tHeader.Committed == 73 );
        }

        internal void doOpen()
        {
            stream = null;

            cleanupStack();

            if( !IsStringEmpty( fPath ) )
            {
                if (LorlaRel.RENNORIX.__Global.SafeFileExists(fPath))
                {
                    fAge = GisFileAge(fPath);

                    try
                    {
                        if (fIsReadOnly)
                            stream = new DRAROVEL_FileStream(fPath, 64u);
                        else
                        {
                            stream = new DRAROVEL_FileStream(fPath, 34u);
                            fIsReadOnly = false;
                        }
                        ((DRAROVEL_FileStream)(object)stream).PatrolRead = true;
                        stream.Seek(0, SeekOrigin.Begin);
                    }
                    catch (Exception pr)
                    {
                        stream = new DRAROVEL_FileStream(fPath, 64u);
                        ((DRAROVEL_FileStream)(object)stream).PatrolRead = true;

                        fIsReadOnly = true;
                    }
                }
                else
                {
                    stream = new DRAROVEL_FileStream(
                                 fPath,
                                 65312u
                               );
                    fAge = Now();
                    initialize();
                    fIsReadOnly = false;
                }

                try
                {
                    readHeader();
                }
                catch (EGIS_Exception)
                {
                    throw;
                }
                catch (Exception)
                {
                    fAge = Now();
                    initialize();
                    fIsReadOnly = false;
                    readHeader();
                }

                fInMemory = false;
            }
            else
            {
                stream = new MemoryStream();
                fAge = Now();
                initialize();
                fInMemory = true;
                fIsReadOnly = false;
            }

            prepareSearchResources(0);
        }

        internal void cWrite( int _res )
        {
            if( _res != 512 )
                throw new EGIS_Exception(
                    _rsrc( GIS_RS_ERR_FILEWRITE ), getRealPath(), 0
                  );
        }

        internal void initialize()
        {
            tHeader.Clear();
            allocatePage(false);

            tHeader.Magic = 71334573;
            tHeader.Version = 6;
            tHeader.Subversion = 2;
            tHeader.Copyright = "LorlaRel DK RTree";
            tHeader.Committed = 0;
            tHeader.PageCount = 1;
            tHeader.ItemCount = 0;
            tHeader.LastFree = 0;
            headerChanged = true;
            allocatePage(true);

            prepareCommited();
        }

        internal int allocateFreePage()
        {
            var pg = new DRAROVEL_RTreePage();

            var RetVal = tHeader.LastFree;
            if (RetVal != 0)
            {
                readPage(ref pg, RetVal);
                tHeader.LastFree = pg.pghdr.PageType;
                headerChanged = true;
            }
            pg.Dispose();
            return RetVal;
        }

        internal int allocatePage (bool _root)
        {
            tHeader.PageCount = tHeader.PageCount + 1;
            headerChanged = true;

            var pg = new DRAROVEL_RTreePage();

            var RetVal = allocateFreePage();
            if (RetVal == 0)
            {
                RetVal = tHeader.PageCount - 1;
                    if (fInMemory)
                        TStreamExtender.SetSize(stream as MemoryStream, TStreamExtender.Size(stream) + 512);
                    else
                        if (tHeader.PageCount * 512 > TStreamExtender.Size(stream))
                        {
                            pg.pghdr.PageType = 2;
                            stream.Seek(0, SeekOrigin.End);
                            cWrite(pg.pghdr.Write(stream));
                        }
            }
            pg.Dispose();

            if (_root)
            {
                tHeader.Root = RetVal;
                headerChanged = true;
            }

            doUpdate();

            return RetVal;
        }

        internal void readPage(
          ref DRAROVEL_RTreePage pg,
          int addr
        )
        {
            stream.Seek(addr * 512, SeekOrigin.Begin);
            cWrite(pg.pghdr.Read(stream));
            pg.Page = addr;
        }

        internal void writePage(
            ref DRAROVEL_RTreePage pg
        )
        {
            stream.Seek((int)pg.Page * 512, SeekOrigin.Begin);
            cWrite(pg.pghdr.Write(stream));
        }

        internal void deallocatePage(
            int addr
        )
        {
            var pg = new DRAROVEL_RTreePage();
            pg.Page = addr;
            pg.pghdr.PageType = tHeader.LastFree;
            writePage(ref pg);
            pg.Dispose();
            tHeader.LastFree = addr;
            tHeader.PageCount = tHeader.PageCount - 1;
            headerChanged = true;
        }

        internal void splitPage(
            DRAROVEL_RTreeItem _item,
            ref DRAROVEL_RTreePage g
        )
        {
            var pg = new DRAROVEL_RTreePage();
            pg.pghdr.PageType = g.pghdr.PageType;
            pg.Page = allocatePage(false);
            pg.stack.Assign(g.stack);

            g.Split(pg);

            writePage(ref g);
            writePage(ref pg);

            var gItm = new DRAROVEL_RTreeItem();
            gItm.Extent = g.MaxExtent();
            gItm.Uid = (int)g.Page;

            var pgItm = new DRAROVEL_RTreeItem();
            pgItm.Extent = pg.MaxExtent();
            pgItm.Uid = (int)pg.Page;
            if (g.IsRoot)
            {
                var t = new DRAROVEL_RTreePage();
                t.pghdr.PageType = 1;
                t.Page = allocatePage(true);
                t.InsertOnPos(pgItm, 0);
                t.InsertOnPos(gItm, 0);
                writePage(ref t);
                t.stack.Push((int)t.Page);

                g.stack.Clear();
                g.stack.Push((int)t.Page);

                pg.stack.Clear();
                pg.stack.Push((int)t.Page);

                t.Dispose();
            }
            else
            {
                var t = new DRAROVEL_RTreePage();
                t.pghdr.PageType = 1;
                t.stack.Assign(g.stack);
                readPage(ref t, t.stack.Pop());
                var newPos = new DRAROVEL_RTreeItem();
                newPos.Uid = (int)g.Page;
                int pos = (int)t.FindUid(newPos);
                t.DeleteOnPos(pos);
                t.InsertOnPos(pgItm, pos);
                t.InsertOnPos(gItm, pos);

                if (t.IsFull)
                {
                    if (g.FindUid(_item) >= 0)
                        splitPage(gItm, ref t);
                    else
                        splitPage(pgItm, ref t);

                    g.stack.Assign(t.stack);
                    g.stack.Push((int)g.Page);
                    pg.stack.Assign(t.stack);
                    pg.stack.Push((int)pg.Page);
                }
                else
                {
                    writePage(ref t);
                    updateTree(ref t);
                }

                t.Dispose();
            }

            pg.Dispose();
        }

        internal void deletePage(
            ref DRAROVEL_RTreePage g,
            DRAROVEL_RTreeItem _item
        )
        {
            int ptr, pg;

            var MyMaxExtent = g.MaxExtent();
            var pgItm = new DRAROVEL_RTreeItem();

            int pos = (int)g.FindUid(_item);
            g.DeleteOnPos(pos);
            writePage(ref g);

            if (g.Count <= 0)
            {
                if (g.IsRoot)
                {
                    g.pghdr.PageType = 2;
                    writePage(ref g);
                }
                else
                {
                    ptr = (int)g.Page;
                    pg = g.stack.Pop();
                    if (pg == ptr)
                        pg = g.stack.Pop();

                    readPage(ref g, pg);
                    deallocatePage(ptr);
                    pgItm.Extent = MyMaxExtent;
                    pgItm.Uid = ptr;
                    deletePage(ref g, pgItm);
                }
            }
            else
                updateTree(ref g);
        }

        internal void updateTree(ref DRAROVEL_RTreePage _pg)
        {
            if (_pg.IsRoot)
                return;

            int pg;
            int ptr = (int)_pg.Page;

            pg = _pg.stack.Pop();
            if (pg == ptr)
                return;

            var g = _pg.MaxExtent();
            readPage(ref _pg, pg);
            var pos = new DRAROVEL_RTreeItem();
            pos.Extent = g;
            pos.Uid = ptr;
            int bpos = (int)_pg.FindUid(pos);
            if (GisIsSameExtent(_pg.get_Extent(bpos), g))
                return;

            _pg.DeleteOnPos(bpos);
            _pg.InsertOnPos(pos, bpos);
            writePage(ref _pg);
            updateTree(ref _pg);
        }

        /// <summary>
        /// Descends from the page in _pg to the leaf that holds the UID of _item, visiting only
        /// pages whose extent meets the item's; _pg.stack keeps the path of parent pages.
        /// </summary>
        internal bool findLeaf( ref DRAROVEL_RTreePage _pg, DRAROVEL_RTreeItem _item )
        {
            if( _pg.IsLeaf || _pg.Count == 0 )
                return _pg.FindUid( _item ) >= 0;

            int self = (int)_pg.Page;
            for( int i = 0; i < _pg.Count; i++ )
            {
                var child = _pg.get_Item( i );
                if( !GisIsCommonExtent( child.Extent, _item.Extent ) )
                    continue;
                _pg.stack.Push( self );
                readPage( ref _pg, child.Uid );
                if( findLeaf( ref _pg, _item ) )
                    return true;
                _pg.stack.Pop();
                readPage( ref _pg, self );
            }
            return false;
        }

        internal void cleanupStack()
        {
            if (cursorState == null)
                return;

            for (int i = 0, cnt = cursorState.Length; i != cnt; ++i)
            
                {
                    cursorState[i].searchStack?.Clear();
                    cursorState[i].searchStack = null;
                    cursorState[i].searchPage?.Dispose();
                    cursorState[i].searchPage = null;
                }
        }

        internal void readHeader()
        {
            int res;
            byte[] buf = null;
            if (stream != null)
            {
                stream.Seek(0, SeekOrigin.Begin);
                res = DRAROVEL_RTreeHeader.SizeOf();
                Array.Resize(ref buf, res);
                cWrite(TStreamExtender.Read(stream, buf, res));
                tHeader.BytesToStructure(buf);
            }
        }

        internal void flush()
        {
            if (headerChanged && (!IsReadOnly) && (stream != null))
            {
                try
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    TStreamExtender.Write(stream, tHeader.StructureToBytes(), DRAROVEL_RTreeHeader.SizeOf());
                }
                catch (Exception)
                {
                }

                headerChanged = false;
            }
        }

        internal void prepareCommited()
        {
            if (!commitChanged)
                return;

            tHeader.Committed = 73;
            headerChanged = true;
            flush();
        }

        internal void doUpdate()
        {
            tHeader.Committed = 0;
            headerChanged = true;
            flush();

            commitChanged = true;
        }

        internal void prepareSearchResources(int _cursor)
        {
            int cntToUpdate = (cursorState == null) ? 0 : cursorState.Length;

            Array.Resize(ref cursorState, LorlaRel.RTL.__Global.Max(cntToUpdate, _cursor + 1));
            cursorState[_cursor].searchStack?.Clear();
            cursorState[_cursor].searchStack = new DRAROVEL_Stack<int>();
            cursorState[_cursor].searchPage?.Dispose();
            cursorState[_cursor].searchPage = new DRAROVEL_RTreePage();
        }

        internal string getRealPath()
        {
            if (IsStringEmpty(fPath))
                return "In-memory RTree" ;
            else
                return fPath;
        }
        #endregion Internals
        #region DoDestroy

        /// <summary>
        /// Destructor.
        /// </summary>
        protected internal override void doDestroy()
        {
            flush();
            stream?.Dispose();
            stream = null;
            cleanupStack();
            cursorState = null;
            if ((tHeader.Committed != 73) && (!IsStringEmpty(fPath)) && (LorlaRel.RENNORIX.__Global.SafeFileExists(fPath)))
                DeleteFile(fPath);
            base.doDestroy();
        }
        #endregion DoDestroy
    }
}
