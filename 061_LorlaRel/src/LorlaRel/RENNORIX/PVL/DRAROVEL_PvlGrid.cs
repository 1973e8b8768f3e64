/*
 * Implements a scrollable grid that keeps its own layout, navigation and cell storage, and
 * forwards measuring, drawing, editing, focus and data-set access to a platform object created in
 * doCreate. Columns sit in an array whose slot 0 is the row-header column and whose slots
 * 1..ColumnsCount are data columns. Rows sit in a 0-based array addressed by 1-based row numbers.
 * ScrollTo computes the scroll offset, the range of visible cells and their pixel origin, and
 * CellRect, CellByLocation, DrawAll and AutoSize read these values. BeginUpdate and EndUpdate keep
 * a nesting count that defers realignment and skips drawing until the count returns to zero.
 */
using System;
using System.Drawing;

namespace LorlaRel.RENNORIX.PVL {
    /// <summary>
    /// Grid control that implements IGIS_PvlGrid on top of the shared control base. Every
    /// platform-specific operation goes through PlatformControl, which is the grid-typed view of
    /// oPlatform.
    /// </summary>
    public class DRAROVEL_PvlGrid : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl, IGIS_PvlGrid {
        /// <summary>
        /// Class metadata for platform creation.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlControl.MetaClass {
            /// <summary>
            /// Single shared metaclass object, created once by the static constructor and returned
            /// by GetMetaClass.
            /// </summary>
            public new static readonly DRAROVEL_PvlGrid.MetaClass Instance;

            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass() {
            }

            /// <summary>
            /// The runtime runs the static constructor once, before Instance is first used, so
            /// every caller sees the same metaclass object.
            /// </summary>
            static MetaClass() {
                Instance = new DRAROVEL_PvlGrid.MetaClass();
            }

            /// <inheritdoc/>
            public override Type ActualType() {
                return typeof( DRAROVEL_PvlGrid );
            }

            /// <summary>
            /// Creates new instance.
            /// </summary>
            /// <param name="_context">associated context</param>
            public object @new(
                DRAROVEL_PvlContext _context
            ) {
                // Factory entry used for platform creation; it builds a grid bound to the given
                // context.
                return new DRAROVEL_PvlGrid( _context );
            }
        }

        /// <summary>
        /// Grid-typed cache of oPlatform, filled the first time getPlatformGrid is called.
        /// </summary>
        internal IGIS_PvlGrid g_Platform;
        internal bool lReadOnly;
        /// <summary>
        /// Depth of nested BeginUpdate calls. While it is above zero, AddRow and AddColumn skip
        /// realignment, DrawAll stops after the platform draw, and setActiveCell does not raise
        /// evSelect.
        /// </summary>
        internal Int32 iUpdateCount;
        /// <summary>
        /// Row objects; row number k is stored at index k-1. getRowsCount treats the array as empty
        /// when its first slot is null.
        /// </summary>
        internal DRAROVEL_PvlGridRow[] arRows;
        /// <summary>
        /// Column objects. Slot 0 is the row-header column and data columns use slots 1 and up, so
        /// the length is always ColumnsCount + 1.
        /// </summary>
        internal DRAROVEL_PvlGridColumn[] arColumns;
        internal DRAROVEL_PVlGridHeader eColumnsHeader;
        internal DRAROVEL_PVlGridHeader eRowsHeader;
        internal int iDefaultColumnsWidth;
        internal int iRowsHeight;
        /// <summary>
        /// Active cell as a 1-based (column, row) pair. SetSize stores (-1,-1) here when the pair
        /// falls outside the new size.
        /// </summary>
        internal Point ptActiveCell;
        internal bool bActiveEditor;
        /// <summary>
        /// Inclusive column range (Left..Right) and row range (Top..Bottom) currently on screen,
        /// built by ScrollTo. The loops in this class run from Left to Right and from Top to
        /// Bottom.
        /// </summary>
        internal System.Drawing.Rectangle rctVisibleCells;
        /// <summary>
        /// Unscaled pixel position of the first visible cell's top-left corner inside the client
        /// area. ScrollTo sets it, and it can be negative when that cell is partly scrolled off.
        /// </summary>
        internal Point ptVisibleOrigin;
        /// <summary>
        /// Column whose left edge is held in iCachedLeft. CellRect uses the pair to avoid summing
        /// widths again for consecutive columns, and -1 marks the cache as invalid.
        /// </summary>
        internal Int32 iCachedColumn;
        /// <summary>
        /// Current scroll offset in unscaled pixels. ScrollTo clamps it against ptScrollMax and
        /// ScrollRect.
        /// </summary>
        internal Point ptScrollPos;
        /// <summary>
        /// Total content extent computed by RealignControl. It is the upper bound that ScrollTo
        /// clamps against.
        /// </summary>
        internal Point ptScrollMax;
        internal Int32 iCachedLeft;
        internal LorlaRel.RTL.TNotifyEvent evBeginEdit;
        internal LorlaRel.RTL.TNotifyEvent evEndEdit;
        internal LorlaRel.RTL.TNotifyEvent evSelect;
        /// <summary>
        /// Row-select mode. When it is on, BeginEdit refuses to start, and ScrollRight and
        /// ScrollLeft jump past columns that are already fully in view.
        /// </summary>
        internal bool bRowSelect;

        protected internal override void doCreate(
            DRAROVEL_PvlContext _context
        ) {
            // must be first line
            oPlatform = _context.Platform.CreateObject( this, "Grid" );

            // Defaults start read-write, with 20-pixel rows and a 50-pixel default column width.
            lReadOnly = false;
            iUpdateCount = 0;
            // Right -1 is less than Left 0, so every loop over the visible range runs zero times
            // until ScrollTo fills it in.
            rctVisibleCells = LorlaRel.RTL.__Global.Rect( 0, 0, -1, -1 );
            iRowsHeight = 20;
            iDefaultColumnsWidth = 50;

            // Array.Resize on a null array allocates a new one. This one-slot array holds only the
            // header column, so ColumnsCount is 0 until SetSize or AddColumn adds columns.
            System.Array.Resize<DRAROVEL_PvlGridColumn>( ref arColumns, 1 ) ;
            arColumns[0] = new DRAROVEL_PvlGridColumn( this );
        }

        protected internal override void doDestroy(
        ) {
            // The base teardown runs first. Then every column object, including header slot 0, and
            // every row object is released through FreeObject.
            base.doDestroy();

            var c0 = arColumns == null ? 0 : arColumns.Length;
            for ( int j = 0; j < c0; j++ ) {
                object p0 = arColumns[ j ];
                LorlaRel.RTL.__Global.FreeObject( ref p0 ) ;
            }

            var c1 = arRows == null ? 0 : arRows.Length;
            for ( int j = 0; j < c1; j++ ) {
                object p0 = arRows[ j ];
                LorlaRel.RTL.__Global.FreeObject( ref p0 ) ;
            }
        }

        protected internal override void initControl(
        ) {
            base.initControl();
        }

        internal IGIS_PvlGrid getPlatformGrid(
        ) {
            // Casts lazily and only once. The explicit cast throws InvalidCastException if the
            // platform object does not implement IGIS_PvlGrid.
            if ( g_Platform == null )
                g_Platform = (IGIS_PvlGrid)oPlatform;

            return g_Platform;
        }


        #region properties internal

        /// <summary>
        /// Hides the inherited PlatformControl so that calls inside this class reach the
        /// grid-specific platform members.
        /// </summary>
        internal new IGIS_PvlGrid PlatformControl {
            get {
                return getPlatformGrid();
            }
        }

        #endregion

        /// <inheritdoc/>
        public void Clear(
        ) {
            // Detaches the platform data set, then shrinks to zero data columns and zero rows.
            // Column slot 0 survives, because SetSize always keeps _cols + 1 slots.
            DataSet = null ;
            SetSize( 0, 0 );
        }

        /// <inheritdoc/>
        public void SetSize(
            int _cols,
            int _rows
        ) {
            // The whole resize runs inside an update block so that nested calls do not realign on
            // their own. The finally clause ensures EndUpdate drops the count even if a step
            // throws.
            BeginUpdate();
            try {
                var c0 = ColumnsCount;

                if ( c0 != _cols ) {
                    var l0 = c0;
                    // Frees the columns above the new count. The start index never drops below 1,
                    // so header slot 0 is kept. For example, going from 5 to 3 columns frees slots
                    // 4 and 5, and the array is then resized to 4 slots.
                    for ( int j = LorlaRel.RTL.__Global.Max( 1, _cols + 1 );
                          j <= l0;
                          j++ ) {
                        object p0 = arColumns[ j ];
                        LorlaRel.RTL.__Global.FreeObject( ref p0 ) ;
                        arColumns[ j ] = (DRAROVEL_PvlGridColumn)p0;
                    }
                    var l1 = _cols + 1;
                    System.Array.Resize<DRAROVEL_PvlGridColumn>( ref arColumns, l1 ) ;
                    var l2 = LorlaRel.RTL.__Global.Max( 1, _cols );
                    // Creates each new data column with a caption computed by CNWQ from its index.
                    // For example, going from 2 to 4 columns creates slots 3 and 4. When
                    // shrinking, the start c0 + 1 is above the bound, so the loop runs zero times.
                    for ( int j = c0 + 1;
                          j <= l2;
                          j++ ) {
                        arColumns[ j ] = new DRAROVEL_PvlGridColumn( this );
                        arColumns[ j ].fsCaption = __Global.CNWQ(j);
                    }
                }

                // Row storage has no header slot, so the array length is the physical row count.
                var c1 = arRows == null ? 0 : arRows.Length;
                if ( _rows != c1 ) {
                    var l0 = c1 - 1;

                    // Frees rows at indices _rows..c1-1, which are the row numbers above the new
                    // count. Growing makes the start exceed the bound, so nothing is freed.
                    for ( int j = _rows;
                          j < l0 + 1;
                          j++ ) {
                        object p0 = arRows[ j ];
                        LorlaRel.RTL.__Global.FreeObject( ref p0 ) ;
                        arRows[ j ] = (DRAROVEL_PvlGridRow)p0;
                    }
                    System.Array.Resize<DRAROVEL_PvlGridRow>( ref arRows, _rows ) ;
                    // Appends fresh rows from the old length up to the new one. When shrinking,
                    // this loop runs zero times.
                    for ( int j = c1;
                          j < _rows;
                          j++ ) {
                        arRows[ j ] = new DRAROVEL_PvlGridRow( this );
                    }
                }                

                // Writes the field directly, bypassing setActiveCell. No clamping, evSelect or
                // data-set move happens here.
                var p1 = ActiveCell;
                if ( p1.X > ColumnsCount || p1.Y > RowsCount ) {
                    ptActiveCell = LorlaRel.RTL.__Global.Point( -1, -1 );
                }

                // Moves the active cell to the last row through the setter, unless it is already
                // there. Because the update count is above zero at this point, evSelect is not
                // raised.
                ScrollBottom();

                RealignControl();
            }
            finally {
                EndUpdate();
            }
        }

        /// <inheritdoc/>
        public DRAROVEL_PvlGridRow AddRow(
        ) {

            // Grows the row array by one and stores a new row in the last slot. The new row is
            // returned whether or not layout is refreshed.
            var l0 = arRows == null ? 0 : arRows.Length;
            var _size = l0 + 1;

            // resize array
            System.Array.Resize<DRAROVEL_PvlGridRow>(ref arRows, _size ) ;

            arRows[ arRows == null ? 0 : arRows.Length - 1 ] = new DRAROVEL_PvlGridRow( this );
            var res = arRows[ arRows == null ? 0 : arRows.Length - 1 ] ;

            // Inside BeginUpdate/EndUpdate the relayout is left to the final EndUpdate, which
            // calls RealignControl.
            if ( iUpdateCount > 0 ) return res;

            // ScrollBy(0,0) recomputes the visible range at the current offset, so the added row
            // can enter the view.
            ScrollBy( 0, 0 );
            RealignControl();

            return res;
        }

        /// <inheritdoc/>
        public DRAROVEL_PvlGridColumn AddColumn(
        ) {

            // Appends one column after the existing data columns. The new index equals the new
            // ColumnsCount, and CNWQ of that index becomes its caption.
            var l0 = arColumns == null ? 0 : arColumns.Length;
            var _size = l0 + 1;

            // resize array

            System.Array.Resize<DRAROVEL_PvlGridColumn>(ref arColumns, _size ) ;

            arColumns[ arColumns == null ? 0 : arColumns.Length - 1 ] = new DRAROVEL_PvlGridColumn( this );
            var res = arColumns[ arColumns == null ? 0 : arColumns.Length - 1 ] ;

            var l1 = arColumns == null ? 0 : arColumns.Length;
            arColumns[ arColumns == null ? 0 : arColumns.Length - 1 ].fsCaption = __Global.CNWQ(l1 - 1);

            // Same deferral rule as AddRow: while updates are pending, the column is added without
            // scrolling or realigning.
            if ( iUpdateCount > 0 ) return res;

            ScrollBy( 0, 0 );
            RealignControl();

            return res;
        }

        /// <inheritdoc/>
        public void DeleteRow(
            int _row
        ) {
            // Row numbers are 1-based. Values outside 1..RowsCount are ignored without an error.
            if ( _row < 1 || _row > RowsCount ) return;

            object p0 = arRows[ _row - 1 ];
            LorlaRel.RTL.__Global.FreeObject( ref p0 ) ;
            arRows[ _row - 1 ] = (DRAROVEL_PvlGridRow)p0;

            // For example, deleting row 2 of 4 frees index 1 and copies indices 2 and 3 down one
            // place. Deleting the last row needs no shift, so the loop is skipped.
            if ( _row < arRows.Length ) {
                for ( int j = _row - 1;
                      j < arRows.Length - 2 + 1;
                      j++ ) {
                    arRows[ j] = arRows[ j + 1 ];
                }
            }
            // The active cell follows the deletion. On the deleted row it is reset through the
            // setter; below it, the field is decremented directly, which avoids the clamp and the
            // select event.
            if ( ActiveCell.Y == _row )
                ActiveCell = LorlaRel.RTL.__Global.Point( -1, -1 );
            else if ( ActiveCell.Y > _row )
                ptActiveCell.Y = ptActiveCell.Y - 1;

            // Trimming the now-duplicated last slot happens after the shift, so no row reference
            // is lost.
            var l0 = arRows == null ? 0 : arRows.Length;
            var _size = l0 - 1;

            // finally resize array
            System.Array.Resize<DRAROVEL_PvlGridRow>(ref arRows, _size ) ;

            ScrollToActiveCell();
        }

        /// <inheritdoc/>
        public System.Drawing.Point CellByLocation(
            int _x,
            int _y
        ) {
            // Returns (-1,-1) when the point hits no cell. Every test uses strict comparisons, so
            // a point lying exactly on a cell border matches neither neighbour.
            Point res = LorlaRel.RTL.__Global.Point( -1, -1 );

            Int32 j, k;
            Rectangle rct;

            // if headers then check if mouse in header
            if ( ColumnsHeader != DRAROVEL_PVlGridHeader.None ||
                 RowsHeader != DRAROVEL_PVlGridHeader.None )
            {
                // A hit on the top-left corner cell (0,0) is treated as no cell and returns
                // (-1,-1) at once.
                rct = CellRect( 0, 0 );
                if ( _x > rct.Left && _x < rct.Right &&
                     _y > rct.Top && _y < rct.Bottom ) {
                    return res;
                }
            }

            // check each grid cell
            // optimized - search at first rect which contains coordinates
            if ( ColumnsHeader != DRAROVEL_PVlGridHeader.None ) {
                #region columns header

                // Column headers are tested first as (j, 0), and only across the visible column
                // range.
                var l0 = rctVisibleCells.Right;
                for ( j = rctVisibleCells.Left; j <= l0; j++ ) {
                    rct = CellRect( j, 0 );
                    if ( _x > rct.Left && _x < rct.Right &&
                         _y > rct.Top && _y < rct.Bottom ) {
                        res = LorlaRel.RTL.__Global.Point( j, 0 );
                        return res;
                    }
                }

                #endregion
            }

            // Row headers are tested next as (0, k), across the visible row range.
            if ( RowsHeader != DRAROVEL_PVlGridHeader.None ) {
                #region rows header

                var l0 = rctVisibleCells.Bottom;
                for ( k = rctVisibleCells.Top; k <= l0; k++ ) {
                    rct = CellRect( 0, k );
                    if ( _x > rct.Left && _x < rct.Right &&
                         _y > rct.Top && _y < rct.Bottom ) {
                        res = LorlaRel.RTL.__Global.Point( 0, k );
                        return res;
                    }
                }

                #endregion
            }

            #region data

            {
                // Data cells are scanned column by column within the visible range. A point over a
                // cell outside that range therefore returns (-1,-1).
                var l0 = rctVisibleCells.Right;
                var l1 = rctVisibleCells.Bottom;
                for ( j = rctVisibleCells.Left; j <= l0; j++ ) {
                    k = rctVisibleCells.Top;
                    while ( k <= l1 ) {
                        rct = CellRect( j, k );
                        if ( _x > rct.Left && _x < rct.Right &&
                             _y > rct.Top && _y < rct.Bottom ) {
                            res = LorlaRel.RTL.__Global.Point( j, k );
                            return res;
                        }
                        k += 1;
                    }
                }
            }

            #endregion

            return res;
        }

        /// <inheritdoc/>
        public System.Drawing.Rectangle CellRect(
            int _col,
            int _row
        ) {

            // Data cells outside the visible range take a slow path. Their position is summed from
            // the scroll offset and is not scaled by PPIFix. The cache and the fast path below
            // serve visible cells and headers.
            if ( _col > 0 && _row > 0 &&
                 ( _col < rctVisibleCells.Left || _col > rctVisibleCells.Right ||
                   _row < rctVisibleCells.Top || _row > rctVisibleCells.Bottom ) ) {
                // cell outside visible range - calculate from scroll position

                int l = -ptScrollPos.X + pHeaderWidth();
                int t = -ptScrollPos.Y + pHeaderHeight();

                // Adds up visible column widths before _col. For example, with header width 50,
                // scroll 0, and columns 1 and 2 at widths 60 and 80, column 3 starts at 50 + 60 +
                // 80 = 190.
                var l0 = _col - 1;
                for ( int j = pFirstColumn();
                      j <= l0;
                      j++ ) {
                    if ( !arColumns[ j ].Visible ) continue;

                    l += arColumns[ j ].Width;
                }
                // Adds one row height for each row before _row. For example, with header height
                // 20, scroll 0 and height 20, row 5 gets top 20 + 4*20 = 100.
                var l1 = _row - 1;
                for ( int j = pFirstRow();
                      j <= l1;
                      j++ ) {
                    t += iRowsHeight;
                }

                System.Drawing.Rectangle rctOut
                    = LorlaRel.RTL.__Global.Rect( l, t, l + arColumns[ _col ].Width, t + iRowsHeight );
                return rctOut;
            }

            // t15 holds the unscaled top edge and w the unscaled width of the cell.
            Int32 t15, w;

            // Column 0 always starts at 0 and invalidates the cache. The next data column then
            // recomputes its position from ptVisibleOrigin.
            if ( _col == 0 ) {
                iCachedLeft = 0;
                iCachedColumn = -1;
            }
            else if ( _col == iCachedColumn ) {
                // to speed up loop for continuous values
            }
            else if ( iCachedColumn > 0 && _col == iCachedColumn + 1 ) {
                if ( arColumns[ iCachedColumn ].Visible )
                    iCachedLeft += arColumns[ iCachedColumn ].Width;
                iCachedColumn += 1;
            }
            else {
                // Full recompute: starts at the visible origin and adds widths of visible columns
                // from rctVisibleCells.Left up to _col - 1. The result is then cached for _col.
                iCachedLeft = ptVisibleOrigin.X ;
                iCachedLeft = ptVisibleOrigin.X;
                var l1 = _col - 1;
                for ( int j = rctVisibleCells.Left; j <= l1; j++ ) {
                    if ( !arColumns[ j ].Visible ) continue;
                    iCachedLeft += arColumns[ j ].Width;
                }
                iCachedColumn = _col;
            }

            if ( _col == 0 && RowsHeader == DRAROVEL_PVlGridHeader.First && ColumnsCount > 0 ) {
                w = arColumns[ 0 ].Width;
            }
            else {
                w = arColumns[ _col ].Width;
            }

            // Header row 0 sits at the top. Other rows are offset from the visible origin by whole
            // row heights; for example, origin 20, top row 3, row 5 and height 20 give 20 + 2*20 =
            // 60.
            if ( _row == 0 ) {
                t15 = 0;
            }
            else {
                t15 = ptVisibleOrigin.Y + ( _row - rctVisibleCells.Top ) * iRowsHeight;
            }

            // All four edges are multiplied by Context.PPIFix and rounded. With a factor of 1.5, a
            // cell at left 100 with width 50 spans 150 to 225.
            System.Drawing.Rectangle res = LorlaRel.RTL.__Global.Rect(
                    (int)LorlaRel.RTL.__Global.RoundS( iCachedLeft * Context.PPIFix ),
                    (int)LorlaRel.RTL.__Global.RoundS( t15 * Context.PPIFix ),
                    (int)LorlaRel.RTL.__Global.RoundS( ( iCachedLeft + w ) * Context.PPIFix ),
                    (int)LorlaRel.RTL.__Global.RoundS( ( t15 + iRowsHeight ) * Context.PPIFix )
                  );
            return res;
        }

        /// <inheritdoc/>
        public System.Drawing.Rectangle CellEditRect(
        ) {
            Rectangle res;

            // An empty rectangle means no editor should be shown. That is the result when there is
            // no active cell, or when the cell is partly under a header or below the client area.
            if ( ActiveCell.X < 1 || ActiveCell.Y < 1 ) {
                return LorlaRel.RTL.__Global.Rect( 0, 0, 0, 0 );
            }

            var rct = CellRect(
                        ActiveCell.X,
                        ActiveCell.Y
                      );

            if ( rct.Top < pHeaderHeight() ) {
                return LorlaRel.RTL.__Global.Rect( 0, 0, 0, 0 );
            }

            if ( rct.Left < pHeaderWidth() ) {
                return LorlaRel.RTL.__Global.Rect( 0, 0, 0, 0 );
            }

            // A cell that sticks out on the right is not rejected. Its right edge is clipped to
            // the scaled client width.
            if ( rct.Right > fget_ClientWidth() * Context.PPIFix ) {
                rct = LorlaRel.RTL.__Global.Rect( rct.Left, rct.Top, (int)LorlaRel.RTL.__Global.RoundS( fget_ClientWidth() * Context.PPIFix ), rct.Bottom );
            }

            if ( rct.Bottom > fget_ClientHeight() * Context.PPIFix ) {
                return LorlaRel.RTL.__Global.Rect( 0, 0, 0, 0 );
            }

            res = LorlaRel.RTL.__Global.Rect( rct.Left, rct.Top, rct.Right, rct.Bottom );

            return res;
        }

        /// <inheritdoc/>
        public void ScrollTo(
            int _x,
            int _y
        ) {
            Int32 i, l, t;

            // A grid without rows keeps its previous scroll state and does not repaint.
            if ( RowsCount < 1 ) return;

            Int32 lf;
            // lf holds the clamped vertical offset. For example, with ScrollMax.Y 500,
            // ScrollRect.Height 200 and a requested 400, it becomes 300. When ScrollMax.Y is 0
            // there is no upper clamp, and negative requests become 0.
            if ( _y < 0 ) {
                lf = 0 ;
            }
            else if ( ScrollMax.Y > 0 && _y > ScrollMax.Y - ScrollRect.Height ) {
                lf = LorlaRel.RTL.__Global.Max( 0, ScrollMax.Y - ScrollRect.Height ) ;
            }
            else {
                lf = _y;
            }
            Int32 tp;
            // tp holds the clamped horizontal offset, following the same rules as the vertical
            // one.
            if ( _x < 0 ) {
                tp = 0 ;
            }
            else if ( ScrollMax.X > 0 && _x > ScrollMax.X - ScrollRect.Width ) {
                tp = LorlaRel.RTL.__Global.Max( 0, ScrollMax.X - ScrollRect.Width ) ;
            }
            else {
                tp = _x;
            }

            // The cached column position refers to the old origin, so it is dropped before
            // anything is recalculated.
            iCachedColumn = -1;

            ptScrollPos = LorlaRel.RTL.__Global.Point( tp, lf );

            // Unscaled pixel position where the first data column and row would start after the
            // offset is applied.
            l = -tp + pHeaderWidth();
            t = -lf + pHeaderHeight();

            // recalculate scroll upper row and column
            rctVisibleCells = LorlaRel.RTL.__Global.Rect( -1, rctVisibleCells.Top, -2, rctVisibleCells.Bottom );
            // Left is reset to -1 so that the first visible column whose right edge lies past 0
            // becomes Left. For example, header 50, scroll 70 and column width 60 give a start of
            // -20, so column 1 ends at 40, becomes Left, and has origin -20.
            var l0 = ColumnsCount;
            for ( i = pFirstColumn(); i <= l0; i++ ) {
                if ( !arColumns[ i ].Visible )
                    continue;

                l += arColumns[ i ].Width;

                if ( l > 0 && rctVisibleCells.Left < 0 ) {
                    rctVisibleCells = LorlaRel.RTL.__Global.Rect( i, rctVisibleCells.Top, rctVisibleCells.Right, rctVisibleCells.Bottom );
                    ptVisibleOrigin.X = l - arColumns[ i ].Width;
                }

                rctVisibleCells = LorlaRel.RTL.__Global.Rect( rctVisibleCells.Left, rctVisibleCells.Top, i, rctVisibleCells.Bottom );

                // Stops after the first column that reaches beyond the control width. That partly
                // shown column still counts as Right.
                if ( l > Width )
                    break;
            }
            // Rows use t >= 0 rather than > 0. For example, header 20, scroll 30 and height 20
            // give t = 10 after row 1, which becomes Top with origin -10.
            rctVisibleCells = LorlaRel.RTL.__Global.Rect( rctVisibleCells.Left, -1, rctVisibleCells.Right, -2 );
            var l1 = RowsCount;
            for ( i = pFirstRow(); i <= l1; i++ ) {
                t = (int)( t + LorlaRel.RTL.__Global.RoundS( iRowsHeight ) );

                if ( t >= 0 && rctVisibleCells.Top < 0 ) {
                    rctVisibleCells = LorlaRel.RTL.__Global.Rect( rctVisibleCells.Left, i, rctVisibleCells.Right, rctVisibleCells.Bottom );
                    ptVisibleOrigin.Y = (int)( t - LorlaRel.RTL.__Global.RoundS( iRowsHeight ) );
                }

                rctVisibleCells = LorlaRel.RTL.__Global.Rect( rctVisibleCells.Left, rctVisibleCells.Top, rctVisibleCells.Right, i );

                if ( t > Height )
                    break;
            }

            // Scroll limits are refreshed first, and then the platform is asked to repaint.
            RealignControl();
            InvalidateControl();
        }

        /// <inheritdoc/>
        public void ScrollBy(
            int _x,
            int _y
        ) {
            // Relative form of ScrollTo. ScrollBy(0,0) is used throughout this class to rebuild
            // the visible range at the current offset after structural changes.
            ScrollTo( ScrollPos.X + _x, ScrollPos.Y + _y );
        }

        #region ScrollActiveCell

        /// <inheritdoc/>
        public bool ScrollToActiveCell() {
            Rectangle rect;
            bool res;
            bool bScroll;

            // Without a valid active cell the method only refreshes the layout and reports false.
            if (
                 ActiveCell.X < 1 ||
                 ActiveCell.X > ColumnsCount ||
                 ActiveCell.Y < 1 ||
                 ActiveCell.Y > RowsCount
               )
            {
                res = false;
                ScrollBy( 0, 0 );
                return res;
            }

            bScroll = false;

            rect = CellRect(
                     ActiveCell.X,
                     ActiveCell.Y
                   );
            // CellRect is called again before each test because every ScrollBy moves the cell. For
            // example, a right edge at 350 with client width 300 scrolls 50 pixels to the right.
            if ( rect.Right > fget_ClientWidth() ) {
                ScrollBy( rect.Right - fget_ClientWidth(), 0 );
                bScroll = true;
            }

            rect = CellRect(
                     ActiveCell.X,
                     ActiveCell.Y
                   );
            // The left test follows the right test, so a cell wider than the viewport ends up with
            // its left edge aligned after the header.
            if ( rect.Left < pHeaderWidth() ) {
                ScrollBy( rect.Left - pHeaderWidth(), 0 ) ;
                bScroll = true;
            }

            rect = CellRect(
                     ActiveCell.X,
                     ActiveCell.Y
                   );
            // The vertical checks mirror the horizontal ones: first bring the bottom edge into
            // view, then make sure the top is not under the column header.
            if ( rect.Bottom > fget_ClientHeight() ) {
                ScrollBy( 0, rect.Bottom - fget_ClientHeight() );
                bScroll = true;
            }

            rect = CellRect(
                     ActiveCell.X,
                     ActiveCell.Y
                   );
            if ( rect.Top < pHeaderHeight() ) {
                ScrollBy( 0, rect.Top - pHeaderHeight() );
                bScroll = true;
            }

            // Even without movement the visible range is rebuilt. The method returns true whether
            // or not it scrolled.
            if ( !bScroll )
                ScrollBy( 0, 0 );

            InvalidateControl();

            res = true;
            return res;
        }

        /// <inheritdoc/>
        public bool ScrollRight(
        ) {
            bool found = false;

            var vActiveCell = ActiveCell;
            // Steps one column at a time through the setter. Each step can raise evSelect and move
            // the data set, and hidden columns are skipped.
            while ( ActiveCell.X < ColumnsCount ) {
                ActiveCell = LorlaRel.RTL.__Global.Point( ActiveCell.X + 1, ActiveCell.Y );

                if ( arColumns[ ActiveCell.X ].Visible ) {
                    // In row-select mode, columns whose right edge is still inside the control are
                    // passed over. The cursor lands on the first column that reaches past the
                    // right edge.
                    if ( RowSelect && CellRect(
                                        ActiveCell.X,
                                        ActiveCell.Y
                                      ).Right < Width )
                        continue;

                    found = true;
                    break;
                }
            }
            // When no suitable column exists, the original active cell is restored through the
            // setter and false is returned.
            if ( !found )
            {
                ActiveCell = vActiveCell;
                return found;
            }

            ScrollToActiveCell();
            return found;
        }

        /// <inheritdoc/>
        public bool ScrollLeft(
        ) {
            bool found = false;

            var vActiveCell = ActiveCell;
            // Mirror of ScrollRight. It stops at pFirstColumn, and in row-select mode it passes
            // over columns whose left edge is right of the header.
            while ( ActiveCell.X > pFirstColumn() ) {
                ActiveCell = LorlaRel.RTL.__Global.Point( ActiveCell.X - 1, ActiveCell.Y );

                if ( arColumns[ ActiveCell.X ].Visible ) {
                    if ( RowSelect && CellRect(
                                        ActiveCell.X,
                                        ActiveCell.Y
                                      ).Left > pHeaderWidth() ) {
                        continue;
                    }
                    else {
                        found = true;
                        break;
                    }
                }
            }
            if ( !found )
            {
                ActiveCell = vActiveCell;
                return found;
            }

            ScrollToActiveCell();
            return found;
        }

        /// <inheritdoc/>
        public bool ScrollHome(
        ) {
            bool res;

            // Already in column 1: the method reports false and neither moves nor scrolls.
            if ( ActiveCell.X == 1 ) {
                res = false;
                return res;
            }

            ActiveCell = LorlaRel.RTL.__Global.Point( 1, ActiveCell.Y );

            res = ScrollToActiveCell();
            return res;
        }

        /// <inheritdoc/>
        public bool ScrollEnd(
        ) {
            bool res;

            // Already on the last data column: the method reports false without moving.
            if ( ActiveCell.X == ColumnsCount ) {
                res = false;
                return res;
            }

            ActiveCell = LorlaRel.RTL.__Global.Point( ColumnsCount, ActiveCell.Y );

            res = ScrollToActiveCell();
            return res;
        }

        /// <inheritdoc/>
        public bool ScrollDown(
        ) {
            bool found = false;
            var vActiveCell = ActiveCell;
            // The loop body ends with break, so it moves down exactly one row when a next row
            // exists.
            while ( ActiveCell.Y < RowsCount ) {
                ActiveCell = LorlaRel.RTL.__Global.Point( ActiveCell.X, ActiveCell.Y + 1 );
                found = true;
                break;
            }
            if ( !found )
            {
                ActiveCell = vActiveCell;
                return found;
            }

            ScrollToActiveCell();
            return found;
        }

        /// <inheritdoc/>
        public bool ScrollUp(
        ) {
            bool found = false;
            var vActiveCell = ActiveCell;
            // Moves up exactly one row when the active row is above row 1. Otherwise the cell is
            // restored and the method returns false.
            while ( ActiveCell.Y > 1 ) {
                ActiveCell = LorlaRel.RTL.__Global.Point( ActiveCell.X, ActiveCell.Y - 1 );
                found = true;
                break;
            }
            if ( !found )
            {
                ActiveCell = vActiveCell;
                return found;
            }

            ScrollToActiveCell();
            return found;
        }

        /// <inheritdoc/>
        public bool ScrollPageDown(
        ) {
            int row;
            bool res;

            // A page is the number of whole rows that fit below the header, using integer
            // division. For example, (420 - 20) / 20 = 20 rows, so row 5 moves to 25, capped at
            // RowsCount. A row height of 0 raises DivideByZeroException.
            row = ActiveCell.Y + ( fget_ClientHeight() - pHeaderHeight() ) / iRowsHeight;
            if ( row > RowsCount ) row = RowsCount;

            ActiveCell = LorlaRel.RTL.__Global.Point( ActiveCell.X, row );

            res = ScrollToActiveCell();
            return res;
        }

        /// <inheritdoc/>
        public bool ScrollPageUp(
        ) {
            int row;
            bool res;

            // Moves one page up, using the same page size as ScrollPageDown, and never goes above
            // row 1.
            row = ActiveCell.Y - ( fget_ClientHeight() - pHeaderHeight() ) / iRowsHeight;
            if ( row < 1 ) row = 1;

            ActiveCell = LorlaRel.RTL.__Global.Point( ActiveCell.X, row );

            res = ScrollToActiveCell();
            return res;
        }

        /// <inheritdoc/>
        public bool ScrollTop(
        ) {
            bool res;

            // Already on row 1: the method reports false without moving.
            if ( ActiveCell.Y == 1 ) {
                res = false;
                return res;
            }

            ActiveCell = LorlaRel.RTL.__Global.Point( ActiveCell.X, 1 );

            res = ScrollToActiveCell();
            return res;
        }

        /// <inheritdoc/>
        public bool ScrollBottom(
        ) {
            bool res;

            if ( ActiveCell.Y == RowsCount ) {
                res = false;
                return res;
            }
            // Realigning first refreshes ptScrollMax for the current row count before
            // ScrollToActiveCell clamps the new offset against it.
            RealignControl();
            ActiveCell = LorlaRel.RTL.__Global.Point( ActiveCell.X, RowsCount );

            res = ScrollToActiveCell();
            return res;
        }

        /// <inheritdoc/>
        public bool ScrollNext(
        ) {
            // Moves to the next cell in reading order. It tries the next column first; at the row
            // end it moves down one row and then back to column 1.
            bool found = ScrollRight();
            if ( !found ) {
                found = ScrollDown();
                if ( found ) {
                    found = ScrollHome();
                }
            }
            return found;
        }

        /// <inheritdoc/>
        public bool ScrollPrevious(
        ) {
            // Reverse reading order: it tries the previous column first; at the row start it moves
            // up one row and then to the last column.
            bool found = ScrollLeft();
            if ( !found ) {
                found = ScrollUp();
                if ( found ) {
                    found = ScrollEnd();
                }
            }
            return found;
        }

        #endregion

        #region helpers

        /// <summary>
        /// Client size comes from the platform object. The explicit interface members below route
        /// to these methods.
        /// </summary>
        protected internal int fget_ClientWidth()
        {
            var res = PlatformControl.fget_ClientWidth() ;
            
            return res;
        }

        int IGIS_PvlGrid.fget_ClientWidth()
        {
            return fget_ClientWidth() ;
        }

        protected internal int fget_ClientHeight()
        {
            var res = PlatformControl.fget_ClientHeight() ;
            
            return res;
        }

        int IGIS_PvlGrid.fget_ClientHeight()
        {
            return fget_ClientHeight() ;
        }

        /// <summary>
        /// The data set lives in the platform object; the grid itself keeps no reference to it.
        /// </summary>
        protected internal object fget_DataSet()
        {
            var res = PlatformControl.fget_DataSet() ;
            
            return res;
        }

        object IGIS_PvlGrid.fget_DataSet()
        {
            return fget_DataSet() ;
        }

        protected internal void fset_DataSet(object _value)
        {
            PlatformControl.fset_DataSet( _value ) ;
        }

        void IGIS_PvlGrid.fset_DataSet(object _value)
        {
            fset_DataSet( _value ) ;
        }

        /// <inheritdoc/>
        public override void SetFocus(
        ) {
            PlatformControl.SetFocus() ;
        }

        /// <inheritdoc/>
        public System.Drawing.Point MeasureText(
            string _txt
        ) {
            // Text width is in X and text height is in Y. AutoSize relies on X.
            Point res = PlatformControl.MeasureText( _txt ) ;
            
            return res;
        }

        /// <inheritdoc/>
        public void DrawCell(
            int _col,
            int _row,
            string _txt,
            object _canvas
        ) {
            PlatformControl.DrawCell( _col, _row, _txt, _canvas ) ;
        }

        /// <inheritdoc/>
        public void DrawAll(
            object _canvas
        ) {
            // The platform draws first. Drawing of cells then stops while an update is pending or
            // when there are no data columns or no rows.
            PlatformControl.DrawAll( _canvas ) ;

            if ( iUpdateCount > 0 ) return;
            if ( ColumnsCount < 1 ) return;
            if ( RowsCount < 1 ) return;

            Int32 j, k;
            object val;

            var l0 = rctVisibleCells.Right;
            for ( j = rctVisibleCells.Left; j <= l0; j++ ) {
                var l1 = rctVisibleCells.Bottom;
                for ( k = rctVisibleCells.Top; k <= l1; k++ ) {

                    // The active cell is skipped here and drawn after every other visible cell.
                    if ( j == ActiveCell.X && k == ActiveCell.Y ) continue;

                    DrawCell( j, k, formatValue( j, arRows[ k - 1 ][ j ] ), _canvas );
                }
            }

            if ( ActiveCell.X > 0 && ActiveCell.Y > 0 ) {
                DrawCell( ActiveCell.X, ActiveCell.Y, formatValue(
                                                              ActiveCell.X,
                                                              arRows[ ActiveCell.Y - 1 ][
                                                                ActiveCell.X
                                                              ]
                                                          ), _canvas );
            }

            // Column header captions come from the column objects in Auto mode. In First mode they
            // come from the values of the first row.
            switch ( ColumnsHeader ) {
                case DRAROVEL_PVlGridHeader.Auto :

                    var l2 = rctVisibleCells.Right;
                    for ( j = rctVisibleCells.Left; j <= l2; j++ ) {
                        DrawCell( j, 0, arColumns[ j ].Caption, _canvas );
                    }
                    break;
                case DRAROVEL_PVlGridHeader.First :

                    var l3 = rctVisibleCells.Right;
                    for ( j = rctVisibleCells.Left; j <= l3; j++ ) {
                        val = arRows[ 0 ][ j ];

                        DrawCell( j, 0, val == null ? "" : val.ToString(), _canvas );
                    }
                    break;
            }

            // Row header text is the row number in Auto mode and the value in column 1 in First
            // mode. Both are formatted with column 0's Format.
            switch ( RowsHeader ) {
                case DRAROVEL_PVlGridHeader.Auto :

                    var l4 = rctVisibleCells.Bottom;
                    for ( k = rctVisibleCells.Top; k <= l4; k++ ) {
                        val = k;

                        DrawCell( 0, k, formatValue( 0, val ), _canvas );
                    }
                    break;
                case DRAROVEL_PVlGridHeader.First :

                    var l5 = rctVisibleCells.Bottom;
                    for ( k = rctVisibleCells.Top; k <= l5; k++ ) {
                        val = arRows[ k - 1 ][ 1 ];

                        DrawCell( 0, k, formatValue( 0, val ), _canvas );
                    }
                    break;
            }

            // With both headers present, the corner shows column 1's caption when column headers
            // are Auto, and a single dash otherwise.
            if ( ColumnsHeader != DRAROVEL_PVlGridHeader.None &&
                 RowsHeader != DRAROVEL_PVlGridHeader.None ) {
                if ( ColumnsHeader == DRAROVEL_PVlGridHeader.Auto ) {
                    DrawCell( 0, 0, arColumns[ 1 ].Caption, _canvas );
                }
                else {
                    DrawCell( 0, 0, new string( '-', 1 ), _canvas );
                }
            }
        }

        /// <inheritdoc/>
        public void InvalidateControl(
        ) {
            PlatformControl.InvalidateControl() ;
        }

        /// <inheritdoc/>
        public void RealignControl(
        ) {
            bool first = true;
            // Starts at -ScrollRect.Left and adds visible column widths from pFirstColumn. The
            // first visible column flagged FitWidth is first set to ScrollRect.Width minus the
            // running total, and later FitWidth columns keep their widths.
            Int32 w = -ScrollRect.Left;
            Int32 l0 = ColumnsCount;
            for ( int j = pFirstColumn(); j <= l0; j++ ) {
                if ( !arColumns[ j ].Visible ) continue;

                if ( arColumns[ j ].FitWidth && first ) {
                    arColumns[ j ].fWidth = ScrollRect.Width - w ;
                    first = false ;
                }
                w += arColumns[ j ].Width;

            }

            // Vertical extent is every row at the current height less ScrollRect.Top. Together
            // with the width total it becomes the limit that ScrollTo clamps against.
            var h = RowsCount * RowsHeight - ScrollRect.Top;

            ptScrollMax = LorlaRel.RTL.__Global.Point( w, h );

            PlatformControl.RealignControl() ;
        }

        /// <inheritdoc/>
        public void BeginEdit(
            string _txt,
            char _char
        ) {
            // Editing is refused for a read-only grid, in row-select mode, and for a read-only
            // active column.
            if ( ReadOnly )
                return;
            if ( RowSelect )
                return;
            if ( arColumns[ ActiveCell.X ].ReadOnly )
                return;

            // The begin event fires after those checks but before any value conversion. A
            // conversion failure below therefore leaves the event raised without an editor.
            if ( evBeginEdit != null )
                evBeginEdit( this );

            // The editor normally starts with the stored cell value of the active cell.
            object val = arRows[ ActiveCell.Y - 1 ][ ActiveCell.X ];

            // When a key character is passed, it replaces the starting value after conversion to
            // the column's field type. Any conversion exception ends the method silently.
            if ( _char != 0 ) {
                try {
                    switch ( arColumns[ ActiveCell.X ].FieldType ) {

                        case DRAROVEL_PvlGridColumnType.String:
                            val = _char;
                            break;

                        case DRAROVEL_PvlGridColumnType.Number:
                            val = LorlaRel.RTL.__Global.VarToInt64( _char );
                            break;

                        case DRAROVEL_PvlGridColumnType.Float:
                            val = LorlaRel.RTL.__Global.VarToDouble( _char );
                            break;

                        case DRAROVEL_PvlGridColumnType.Boolean:
                            val = LorlaRel.RTL.__Global.VarToBoolean( _char );
                            break;

                        case DRAROVEL_PvlGridColumnType.Date:
                            val = LorlaRel.RTL.__Global.VarToDateTime( _char );
                            break;
                    }
                }
                catch ( Exception ) {
                    return;
                }
            }

            // The platform receives the formatted start text and always gets character 0.
            PlatformControl.BeginEdit( formatValue( ActiveCell.X, val ), (char)0 ) ;
        }

        /// <inheritdoc/>
        public void EndEdit(
            bool _commit
        ) {
            // The platform closes its editor first, then the end event fires.
            PlatformControl.EndEdit( _commit ) ;

            if ( evEndEdit != null ) evEndEdit( this );
        }

        /// <inheritdoc/>
        public void First(
        ) {
            // First and MoveBy move the platform data set. setActiveCell combines them to put the
            // data set on the record of the active row.
            PlatformControl.First() ;
        }

        /// <inheritdoc/>
        public void MoveBy(
            int _dist
        ) {
            PlatformControl.MoveBy( _dist ) ;
        }

        #endregion

        #region properties internal

        internal Rectangle getScrollRect(
        ) {
            // Area right of the row header and below the column header, rebuilt on each read from
            // the current client size.
            Rectangle res = LorlaRel.RTL.__Global.Rect( pHeaderWidth(), pHeaderHeight(), fget_ClientWidth() - pHeaderWidth(), fget_ClientHeight() - pHeaderHeight() );

            return res;
        }



        internal int getColumnsCount(
        ) {
            // The header slot is excluded from the count. A null array gives -1.
            var l0 = arColumns == null ? 0 : arColumns.Length;
            var res = l0 - 1;

            return res;
        }



        internal int getRowsCount(
        ) {
            var l0 = arRows == null ? 0 : arRows.Length;
            var res = l0;
            // A first slot that is null makes the whole row array count as empty.
            if ( res > 0 && arRows[ 0 ] == null ) res = 0;

            return res;
        }



        internal DRAROVEL_PvlGridColumn getColumn(
            int _index
        ) {
            // The raw index is used, so index 0 returns the header column.
            DRAROVEL_PvlGridColumn res = arColumns[ _index ];
            return res;
        }

        internal DRAROVEL_PvlGridRow getRow(
            int _index
        ) {
            // Takes a 1-based row number; row 1 is array index 0.
            DRAROVEL_PvlGridRow res = arRows[ _index - 1 ];
            return res;
        }

        internal object getCell(
            int _col,
            int _row
        ) {
            // Reads through get_Row with a 1-based row, then indexes the row object by column
            // number.
            object res = get_Row( _row )[ _col ] ;
            return res;
        }

        internal void setCell(
            int _col,
            int _row,
            object value
        ) {
            get_Row( _row )[ _col ] = value ;
        }



        internal void setReadOnly(
            bool value
        ) {
            // Only stores the flag. BeginEdit reads it on the next call.
            if ( lReadOnly == value )
                return;

            lReadOnly = value;
        }



        internal void setColumnsHeader(
            DRAROVEL_PVlGridHeader value
        ) {
            // Only stores the mode. Header sizes and the first row or column index are re-read
            // from it by the next ScrollTo, CellRect or DrawAll.
            eColumnsHeader = value;
        }



        internal void setRowsHeader(
            DRAROVEL_PVlGridHeader value
        ) {
            eRowsHeader = value;
        }



        internal void setActiveCell(
            Point value
        ) {
            // Setting the current value again changes nothing and raises no event.
            if ( value == ActiveCell )
                return;

            ptActiveCell = value;
            // The else-if chain applies at most one correction, and column bounds are checked
            // before row bounds. For example, (-1,-1) with pFirstColumn 1 becomes (1,-1).
            if ( ptActiveCell.X < pFirstColumn() )
                ptActiveCell.X = pFirstColumn();
            else if ( ptActiveCell.X > ColumnsCount )
                ptActiveCell.X = ColumnsCount;
            else if ( ptActiveCell.Y < pFirstRow() )
                ptActiveCell.Y = pFirstRow();
            else if ( ptActiveCell.Y > RowsCount )
                ptActiveCell.Y = RowsCount;

            // Selection is announced only outside an update block.
            if ( evSelect != null && iUpdateCount == 0 )
                evSelect( this ) ;

            // With a data set attached, it is rewound and advanced by row - 1. For example, row 4
            // moves three records past the first.
            if ( DataSet != null ) {
                First();
                MoveBy( ptActiveCell.Y - 1 ) ;
            }
        }



        internal int pHeaderWidth(
        ) {
            int res = new int() ;

            // Row-header width: 0 in None mode, column 0's width in Auto mode, and column 1's
            // width in First mode, falling back to column 0 when there are no data columns.
            switch ( RowsHeader ) {
                case DRAROVEL_PVlGridHeader.None:
                    res = 0;
                    break;
                case DRAROVEL_PVlGridHeader.Auto:
                    res = arColumns[ 0 ].Width;
                    break;
                case DRAROVEL_PVlGridHeader.First:
                    if ( ColumnsCount > 0 ) res = arColumns[ 1 ].Width;
                    else res = arColumns[ 0 ].Width;
                    break;
            }
            return res;
        }



        internal int pHeaderHeight(
        ) {
            int res = new int() ;

            // Every header mode other than None reserves one row height.
            switch ( ColumnsHeader ) {
                case DRAROVEL_PVlGridHeader.None:
                    res = 0;
                    break;
                case DRAROVEL_PVlGridHeader.Auto:
                    res = iRowsHeight;
                    break;
                case DRAROVEL_PVlGridHeader.First:
                    res = iRowsHeight;
                    break;
            }
            return res;
        }



        internal int pFirstColumn(
        ) {
            int res = new int() ;

            // In First mode column 1 serves as the row header, so data starts at column 2.
            switch ( RowsHeader ) {
                case DRAROVEL_PVlGridHeader.None:
                    res = 1;
                    break;
                case DRAROVEL_PVlGridHeader.Auto:
                    res = 1;
                    break;
                case DRAROVEL_PVlGridHeader.First:
                    res = 2;
                    break;
            }
            return res;
        }



        internal int pFirstRow(
        ) {
            int res = new int() ;

            // In First mode row 1 supplies the column captions, so data starts at row 2.
            switch ( ColumnsHeader ) {
                case DRAROVEL_PVlGridHeader.None:
                    res = 1;
                    break;
                case DRAROVEL_PVlGridHeader.Auto:
                    res = 1;
                    break;
                case DRAROVEL_PVlGridHeader.First:
                    res = 2;
                    break;
            }
            return res;
        }



        internal string formatValue(
            int _col,
            object _value
        ) {
            string res = "";

            // A null variant becomes an empty string before the column's Format is looked at.
            if ( LorlaRel.RTL.__Global.VarIsNull( _value ) ) {
                return res;
            }

            // A non-empty column Format goes through DRAROVEL_StringFormat. Any exception from it
            // shows the text ERR instead of failing the draw.
            if ( arColumns[ _col ].Format != "" ) {
                try {
                    res = DRAROVEL_StringFormat.Format( arColumns[ _col ].Format, _value );
                }
                catch ( Exception ) {
                    res = "ERR";
                }
            }
            else {
                if ( _value != null )
                    res = _value.ToString();
                else
                    res = "";
            }
            return res;
        }

        /// <inheritdoc/>
        public void AutoSize(
        ) {
            int i, j, l;

            // Without data columns there is nothing to measure.
            if ( ColumnsCount < 1 ) return;

            var l0 = ColumnsCount;
            // Each data column width becomes the widest of its caption and its visible rows'
            // formatted values, capped at 150. Rows outside the visible range are not measured.
            for ( j = 1; j <= l0; j++ ) {
                var size = MeasureText( arColumns[ j ].Caption );

                l = size.X;

                var l1 = rctVisibleCells.Bottom;
                for ( i = rctVisibleCells.Top; i <= l1; i++ ) {
                    size = MeasureText( formatValue( j, arRows[ i - 1 ][ j ] ) );

                    l = LorlaRel.RTL.__Global.Max( l, size.X );
                }

                // For example, caption 40 with values 70 and 180 gives min(150, 180) = 150.
                arColumns[ j ].Width = LorlaRel.RTL.__Global.Min( 150, l );
            }

            // The header column copies column 1's width, and ScrollBy(0,0) then rebuilds the
            // visible range for the new widths.
            arColumns[ 0 ].Width = arColumns[ 1 ].Width;

            ScrollBy( 0, 0 );
        }

        /// <inheritdoc/>
        public void BeginUpdate(
        ) {
            // Calls nest, and each one needs a matching EndUpdate before layout resumes.
            iUpdateCount++;
        }

        /// <inheritdoc/>
        public void EndUpdate(
        ) {
            // The count never drops below zero. Even an unmatched call realigns when the count is
            // 0.
            iUpdateCount = iUpdateCount - 1;
            if ( iUpdateCount < 0 ) iUpdateCount = 0;

            if ( iUpdateCount == 0 )
                RealignControl();
        }

        #endregion

        #region properties

        /// <inheritdoc/>
        public bool ReadOnly {
            get {
                return lReadOnly;
            }
        
            set {
                setReadOnly(  value );
            }
        }

        /// <inheritdoc/>
        public DRAROVEL_PVlGridHeader ColumnsHeader {
            get {
                return eColumnsHeader;
            }
        
            // Header setters only store the mode and do not realign or scroll.
            set {
                setColumnsHeader(  value );
            }
        }

        /// <inheritdoc/>
        public DRAROVEL_PVlGridHeader RowsHeader {
            get {
                return eRowsHeader;
            }
        
            set {
                setRowsHeader(  value );
            }
        }

        /// <inheritdoc/>
        public bool RowSelect {
            get {
                return bRowSelect;
            }
        
            set {
                bRowSelect = value ;
            }
        }

        /// <inheritdoc/>
        public int ColumnsCount {
            get {
                return getColumnsCount();
            }
        }

        /// <inheritdoc/>
        public int DefaultColumnsWidth {
            get {
                return iDefaultColumnsWidth;
            }
        
            set {
                iDefaultColumnsWidth = value ;
            }
        }

        /// <inheritdoc/>
        public int RowsHeight {
            get {
                return iRowsHeight;
            }
        
            // Stores the new height without realigning. Scroll limits and positions pick it up on
            // the next ScrollTo or RealignControl.
            set {
                iRowsHeight = value ;
            }
        }

        /// <inheritdoc/>
        public int RowsCount {
            get {
                return getRowsCount();
            }
        }

        /// <inheritdoc/>
        [System.Runtime.CompilerServices.IndexerName("Column")]
        public DRAROVEL_PvlGridColumn this[int _index] {
            // Index 0 is the header column. IndexerName exposes this indexer as Column to other
            // .NET languages.
            get {
                return getColumn( _index );
            }
        }

        /// <inheritdoc/>
        [System.Runtime.CompilerServices.SpecialName]
        public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridRow get_Row(
            int _index
        ) {
            // SpecialName marks this as an accessor-style member. Rows are numbered from 1.
            return getRow(_index);
        }

        /// <inheritdoc/>
        [System.Runtime.CompilerServices.SpecialName]
        public object get_Cell(
            int _col,
            int _row
        ) {
            return getCell(_col, _row);
        }

        /// <inheritdoc/>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_Cell(
            int _col,
            int _row,
            object value
        ) {
            setCell(_col, _row, value);
        }

        /// <inheritdoc/>
        public object DataSet {
            get {
                return fget_DataSet();
            }
        
            // Assigning forwards straight to the platform object.
            set {
                fset_DataSet( value );
            }
        }

        /// <inheritdoc/>
        public System.Drawing.Point ActiveCell {
            get {
                return ptActiveCell;
            }
        
            // Assignments pass through setActiveCell, which clamps, may raise evSelect and moves
            // the data set.
            set {
                setActiveCell( value );
            }
        }

        /// <summary>
        /// True where the active cell lies inside the grid (column and row from 1).
        /// </summary>
        public bool IsActiveCell {
            get {
                return ActiveCell.X >= 1 && ActiveCell.X <= ColumnsCount &&
                       ActiveCell.Y >= 1 && ActiveCell.Y <= RowsCount;
            }
        }

        /// <inheritdoc/>
        public bool ActiveEditor {
            get {
                return bActiveEditor;
            }
        }

        /// <inheritdoc/>
        public System.Drawing.Point ScrollPos {
            get {
                return ptScrollPos;
            }
        }

        /// <inheritdoc/>
        public System.Drawing.Point ScrollMax {
            get {
                return ptScrollMax;
            }
        }

        /// <inheritdoc/>
        public System.Drawing.Rectangle ScrollRect {
            get {
                // Recomputed on every read from the current client size and header sizes.
                return getScrollRect();
            }
        }

        /// <inheritdoc/>
        public LorlaRel.RTL.TNotifyEvent BeginEditEvent {
            get {
                return evBeginEdit;
            }
        
            set {
                evBeginEdit = value;
            }
        }

        /// <inheritdoc/>
        public LorlaRel.RTL.TNotifyEvent EndEditEvent {
            get {
                return evEndEdit;
            }
        
            set {
                evEndEdit = value;
            }
        }

        /// <inheritdoc/>
        public LorlaRel.RTL.TNotifyEvent SelectEvent {
            get {
                return evSelect;
            }
        
            set {
                evSelect = value;
            }
        }

        #endregion

        /// <inheritdoc/>
        public DRAROVEL_PvlGrid(
            DRAROVEL_PvlContext _context
        ) : base( _context ){
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass(
        ) {
            // Returns the shared metaclass, not a new one per grid.
            return DRAROVEL_PvlGrid.MetaClass.Instance;
        }
    }

}
