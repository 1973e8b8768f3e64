namespace Internal {

    using System;
    using System.Drawing;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   Single cached tile of a georaster band.
    /// </summary>
    internal class GeorasterTileCacheItem : DRAROVEL_ObjectDisposable {

        public int               Factor ;
        public Point             Position ;
        public int               Band ;
        public DRAROVEL_MemoryStream Data ;

        /// <inheritdoc/>
        protected internal override void doDestroy(
        ) {
            // FreeObject takes a ref object, so the field is copied out and then written back,
            // which lets the field be cleared.
            object data_temp = Data ;
            LorlaRel.RTL.__Global.FreeObject( ref data_temp ) ;
            Data = (DRAROVEL_MemoryStream)data_temp ;

            base.doDestroy(  ) ;
        }

        public GeorasterTileCacheItem(
        ) {
            Data     = new DRAROVEL_MemoryStream(  ) ;
            Position = LorlaRel.RTL.__Global.Point( 0, 0 ) ;
        }
    }

    /// <summary>
    ///   Most recently used list of georaster tiles.
    /// </summary>
    internal class GeorasterTileCache : TListEx {

        /// <summary>
        /// Upper bound on the number of items; the list is kept in most recently used order, with
        /// index 0 the newest.
        /// </summary>
        private int                FCapacity ;
        private DRAROVEL_FileGeoraster FFile ;

        private void setCapacity(
            int _value
        ) {
            if ( _value < 0 )
                 FCapacity = 0 ;
            else
                 FCapacity = _value ;

            // Shrinking frees items from the tail, which holds the least recently used tiles,
            // until Count equals the new capacity.
            for ( int i = Count - 1 ; i >= FCapacity ; i-- ) {
                LorlaRel.RTL.__Global.FreeObjectNotNil( this[ i ] ) ;
                Delete( i ) ;
            }
        }

        private void moveToFront(
            int _index
        ) {
            if ( _index == 0 )
                 return ;

            GeorasterTileCacheItem item = this[ _index ] as GeorasterTileCacheItem ;
            Delete( _index ) ;
            Insert( 0, item ) ;
        }

        /// <summary>
        /// A tile is identified by zoom factor, band and position; all four values must be equal.
        /// </summary>
        private static bool isMatch(
            GeorasterTileCacheItem _item   ,
            int                    _factor ,
            Point                  _pos    ,
            int                    _band
        ) {
            return ( _item.Factor     == _factor ) &&
                   ( _item.Band       == _band   ) &&
                   ( _item.Position.X == _pos.X  ) &&
                   ( _item.Position.Y == _pos.Y  ) ;
        }

        private void fillItem(
            GeorasterTileCacheItem _item   ,
            int                    _factor ,
            Point                  _pos    ,
            int                    _band
        ) {
            _item.Factor     = _factor ;
            _item.Position.X = _pos.X ;
            _item.Position.Y = _pos.Y ;
            _item.Band       = _band ;
            _item.Data.Position = 0 ;

            // Grid data is written cell by cell as doubles, and Restore reads it back as singles
            // of the same width, so both sides must keep the same cell size.
            if ( FFile.IsGrid ) {
                for ( int row = 0 ; row < FFile.RowBlockSize ; row++ )
                    for ( int col = 0 ; col < FFile.ColumnBlockSize ; col++ )
                        _item.Data.WriteDouble( FFile[ _band - 1 ].CellGrid[ row ][ col ], 4 ) ;
            }
            else
                _item.Data.Write( FFile[ _band - 1 ].CellBuffer, FFile.CellBufferSize ) ;
        }

        /// <summary>
        ///   Constructs the cache.
        /// </summary>
        /// <param name="_file">
        ///   georaster file the tiles belong to
        /// </param>
        public GeorasterTileCache(
            DRAROVEL_FileGeoraster _file
        ) {
            FFile     = _file ;
            // Capacity is large enough for two screens of 256-pixel tiles, with at least 15. For
            // example, 1920x1080 gives 8 * 5 * 2 = 80.
            FCapacity = LorlaRel.RTL.__Global.Max(
                          15,
                          LorlaRel.RTL.__Global.CeilS( LorlaRel.RTL.__Global.GetSystemMetrics( 0 ) / 256d ) *
                          LorlaRel.RTL.__Global.CeilS( LorlaRel.RTL.__Global.GetSystemMetrics( 1 ) / 256d ) * 2
                        ) ;
        }

        /// <summary>
        ///   Copies a cached tile into the cell data of a band.
        /// </summary>
        /// <param name="_factor">
        ///   zoom factor of the tile
        /// </param>
        /// <param name="_pos">
        ///   tile position
        /// </param>
        /// <param name="_band">
        ///   band the tile was cached from
        /// </param>
        /// <param name="_target">
        ///   band to be filled
        /// </param>
        /// <returns>
        ///   True if the tile was found in the cache.
        /// </returns>
        public bool Restore(
            int   _factor ,
            Point _pos    ,
            int   _band   ,
            int   _target
        ) {
            // Bands are numbered from 1, so _target - 1 indexes the file's band list.
            for ( int i = 0 ; i < Count ; i++ ) {
                GeorasterTileCacheItem item = this[ i ] as GeorasterTileCacheItem ;
                if ( !isMatch( item, _factor, _pos, _band ) )
                     continue ;

                // The stream is rewound because the same item can be restored many times.
                item.Data.Position = 0 ;
                if ( FFile.IsGrid ) {
                    for ( int row = 0 ; row < FFile.RowBlockSize ; row++ )
                        for ( int col = 0 ; col < FFile.ColumnBlockSize ; col++ )
                            item.Data.ReadSingle( ref FFile[ _target - 1 ].CellGrid[ row ][ col ], 4 ) ;
                }
                else
                    item.Data.ReadBuffer( ref FFile[ _target - 1 ].FCellBuffer, FFile.CellBufferSize ) ;

                // A hit becomes the most recently used entry, so eviction removes the least
                // recently used one.
                moveToFront( i ) ;
                return true ;
            }
            return false ;
        }

        /// <summary>
        ///   Puts the current cell data of a band into the cache.
        /// </summary>
        /// <param name="_factor">
        ///   zoom factor of the tile
        /// </param>
        /// <param name="_pos">
        ///   tile position
        /// </param>
        /// <param name="_band">
        ///   band to be cached
        /// </param>
        /// <returns>
        ///   True if the tile was already in the cache.
        /// </returns>
        public bool Store(
            int   _factor ,
            Point _pos    ,
            int   _band
        ) {
            GeorasterTileCacheItem item ;

            // An existing entry is refilled with the current cell data, not skipped.
            for ( int i = 0 ; i < Count ; i++ ) {
                item = this[ i ] as GeorasterTileCacheItem ;
                if ( isMatch( item, _factor, _pos, _band ) ) {
                    fillItem( item, _factor, _pos, _band ) ;
                    moveToFront( i ) ;
                    return true ;
                }
            }

            // When the cache is full, the last item is evicted before the new one is inserted. The
            // Count > 0 test keeps a capacity of 0 from deleting a nonexistent item.
            if ( ( Count > 0 ) && ( Count >= Capacity ) ) {
                LorlaRel.RTL.__Global.FreeObjectNotNil( this[ Count - 1 ] ) ;
                Delete( Count - 1 ) ;
            }

            item = new GeorasterTileCacheItem(  ) ;
            fillItem( item, _factor, _pos, _band ) ;
            Insert( 0, item ) ;
            return false ;
        }

        /// <summary>
        ///   Maximum number of cached tiles.
        /// </summary>
        public int Capacity {
            get { return FCapacity ; }
            set { setCapacity( value ) ; }
        }
    }
}
