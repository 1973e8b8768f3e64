namespace Internal
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    
    /// <summary>
    /// List of tiles in internal cache with LRU type cache algorithm
    /// </summary>
    internal class PixelStoreTileCache : LorlaRel.RTL.TList<Internal.PixelStoreTile>, System.IDisposable
    {
        /// <summary>
        /// Object owner.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_FilePixelStoreAbstract FOwner;
        
        /// <summary>
        /// Size.
        /// </summary>
        private int FSize = 0;
        
        /// <summary>
        /// Set new size and free tiles beyond it.
        /// </summary>
        /// <param name="_newsize">New size to set.</param>
        internal void setSize(
           int _newsize
        )
        {
            // A negative size is clamped to zero, which empties the cache completely in the loop
            // below.
            if( _newsize < 0 )
                FSize = 0;
            else
                FSize = _newsize;
            
            {
                int i = 0;
                Internal.PixelStoreTile tile;

                // The walk goes from the tail, the least recently used end, down to the new size,
                // so removing by index never shifts an entry that has not yet been visited. For
                // example, with 20 tiles and a new size of 15, indexes 19 to 15 are freed.
                for( i = base.Count - 1; i >= this.fget_Size(); --i )
                {
                    tile = this[i];
                    
                    // Each tile is freed before it is removed from the list, because the list
                    // itself does not release the tile's stream.
                    System.Object obj = tile;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    tile = (Internal.PixelStoreTile)obj;
                    
                    base.RemoveAt( i );
                }
            }
        }
        /// <summary>
        /// Move tile to the top.
        /// </summary>
        internal void moveToTop(
           int _index
        )
        {
            // Index 0 is already the most recently used position, so nothing needs to move.
            if( _index == 0 )
                return ;
            
            // move to the beginning
            Internal.PixelStoreTile tile = this[_index];
            // Removing and then reinserting at the front keeps the list ordered from newest to
            // oldest. Eviction in ProcessScope relies on this order.
            RemoveAt( _index );
            Insert( 0, tile );
        }
        
        #region IDisposable

        protected internal virtual void Dispose()
        {
            Internal.PixelStoreTile mix;
            
            // destroy all
            int i = 0;
            // The loop walks backwards so that RemoveAt does not shift the entries that have not
            // yet been freed.
            for( i = Count - 1; i >= 0; i -= 1 )
            {
                mix = this[i];
                
                System.Object obj = mix;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                mix = (Internal.PixelStoreTile)obj;
                
                RemoveAt( i );
            }
            System.GC.SuppressFinalize( this );
        }

        void System.IDisposable.Dispose()
        {
            this.Dispose();
        }
        
        #endregion
        
        /// <summary>
        /// Default internal constructor.
        /// </summary>
        /// <param name="_owner">
        /// object calling constructor
        /// </param>
        public PixelStoreTileCache(
           LorlaRel.RENNORIX.DRAROVEL_FilePixelStoreAbstract _owner
        )
        {
            FOwner = _owner;
            // The default capacity is twice the number of 512-pixel tiles needed to cover the
            // screen, plus one extra row and one extra column, with a minimum of 15. For example,
            // a 1920x1080 screen gives (4+1)*(3+1)*2 = 40 tiles.
            FSize = ( Math.Max( 15, (((LorlaRel.RTL.__Global.CeilS( (1.0 * LorlaRel.RTL.__Global.GetSystemMetrics( 0 ) ) / 512.0 ) + 1)) * ((LorlaRel.RTL.__Global.CeilS( (1.0 * LorlaRel.RTL.__Global.GetSystemMetrics( 1 ) ) / 512.0 ) + 1)) * 2 ) ) );
        }
        
        /// <summary>
        /// Load map with given ScopeFactor and ScopePos from cache
        /// </summary>
        /// <param name="_scopeFactor">
        /// ScopeFactor
        /// </param>
        /// <param name="_scopePos">
        /// point to search for
        /// </param>
        /// <returns>
        /// true if scope was loaded successfully
        /// </returns>
        public bool LoadScope(
           int _scopeFactor,
           System.Drawing.Point _scopePos
        )
        {
            int i = 0 ;
            bool result = false ;
            Internal.PixelStoreTile item;
            
            for(  i = 0; i <= Count - 1; i++ )
            {
                item = this[i];
                // A tile matches only when the scope factor and both coordinates of the position
                // are all equal.
                if( ( ( item.ScopeFactor == _scopeFactor ) && ( item.ScopePos.X == _scopePos.X ) ) && ( item.ScopePos.Y == _scopePos.Y ) )
                {
                    if( FOwner.IsGrid )
                    {
                        // The stream is rewound because a previous save or load leaves its
                        // position at the end.
                        item.Image.Position = 0;
                        FOwner.Vq07.LoadFromStream( item.Image );
                    }
                    else
                    {
                        // The owner's previous bitmap is freed before a new one is created, so
                        // each cache hit replaces the bitmap instead of leaking the old one.
                        System.Object obj = FOwner.wq0a; LorlaRel.RTL.__Global.FreeObject( ref obj ); FOwner.wq0a = (LorlaRel.RENNORIX.DRAROVEL_Bitmap)obj;
                        FOwner.wq0a = new LorlaRel.RENNORIX.DRAROVEL_Bitmap();
                        item.Image.Position = 0;
                        FOwner.wq0a.LoadFromStream(item.Image);
                    }
                
                    // A hit is promoted to the front, so it becomes the last tile to be evicted.
                    moveToTop( i );
                    result = true ;
                    return result;
                }
            }
            return result;
        }
        /// <summary>
        /// Process the scope.
        /// Load from file or from cache
        /// </summary>
        /// <returns>
        /// true is scope inside cache, false if new
        /// </returns>
        public bool ProcessScope(
           int _scopeFactor,
           System.Drawing.Point _scopePos
        )
        {
            #region __Locals
            
            ScopeParams prm = default( ScopeParams );
            int i = 0 ;
            bool result = false ;
            
            // temporary
            Internal.PixelStoreTile item ;
            #endregion

            prm._scopeFactor = _scopeFactor;
            prm._scopePos = _scopePos;
            prm.ph = this;
            
            for( i = 0; i <= base.Count - 1; i++ )
            {
                item=this[i];
                
                if (item.ScopeFactor == prm._scopeFactor && item.ScopePos.X == prm._scopePos.X && item.ScopePos.Y == prm._scopePos.Y)
                {
                    // On a hit, the owner's current image is saved over the tile before the tile
                    // is promoted. This keeps the cached copy in step with what the owner holds.
                    item.Image.Position = 0;
                    item.Image.SetLength( 0 );
                    doWriteScopeToItem(ref prm, item);
                    moveToTop( i );
                    result = true ;
                    return result;
                }
            }
            // When the cache is full, the last entry, which is the oldest, is evicted. The Count >
            // 0 check keeps a size of zero from indexing into an empty list.
            if( ( Count > 0 ) && ( this.Count >= this.fget_Size() ) )
            {
                item = this[ ( base.Count - 1 ) ];
                System.Object obj = item; 
                LorlaRel.RTL.__Global.FreeObject( ref obj ); 
                item = (Internal.PixelStoreTile)obj;
                RemoveAt( ( base.Count - 1 ) );
            }

            item = new Internal.PixelStoreTile();
            doWriteScopeToItem(ref prm, item);
            // The new tile goes to the front as the most recently used entry. The method still
            // returns false, which signals that this scope was not found in the cache.
            Insert( 0, item );
            return result;
        }
        /// <summary>
        /// Property Size read implementation.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public int fget_Size()
        {
            return FSize;
        }
        /// <summary>
        /// Property Size write implementation.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void fset_Size(
           int value
        )
        {
            this.setSize( value );
        }
        /// <summary>
        /// Write the current scope image into a cache item.
        /// </summary>
        /// <param name="_params">
        /// ScopeFactor, ScopePos and the cache list
        /// </param>
        /// <param name="item">
        /// scope to process
        /// </param>
        internal static void doWriteScopeToItem(
           ref ScopeParams _params,
           Internal.PixelStoreTile item
        )
        {
            // The key is written before the image, so the tile is identified by the scope it is
            // saving, whichever image type is stored.
            item.ScopeFactor = _params._scopeFactor;
            item.ScopePos.X = _params._scopePos.X;
            item.ScopePos.Y = _params._scopePos.Y;
            
            if( _params.ph.FOwner.IsGrid )
            {
                // Grid stores save the grid object, and raster stores save the bitmap. Only one of
                // the two is written, selected by IsGrid.
                _params.ph.FOwner.Vq07.SaveToStream( item.Image );
            }
            else
            {
                _params.ph.FOwner.wq0a.SaveToStream( item.Image );
            }
        }
        
        /// <summary>
        /// Wrapper for HELPER METHOD
        /// </summary>
        internal struct ScopeParams
        {
            public Int32 _scopeFactor ;
            public System.Drawing.Point _scopePos ;
            public Internal.PixelStoreTileCache ph ;
        }
    }
}
