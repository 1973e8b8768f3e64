/*
 * Keeps a most-recently-used list of cached raster blocks for one owning raster, keyed by scope
 * factor, position and band. Update copies the owner's current cell grid or buffer into a matching
 * item, or into a new front item, evicting the tail when full. Fetch copies a matching item's
 * stream back into the owner and moves the item to the front. Hits and inserts both go to index 0,
 * so the tail is the least recently used item.
 */
using System;
using System.Drawing;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    internal class T_SDECacheList : TListEx, IDisposable
    {
        internal int FMaxSize;
        internal T_subLayerSqlSdeRaster FSDERaster;

        /// <summary>
        /// A negative size is clamped to 0. Items past the new size are freed from the end, so
        /// shrinking drops the least recently used ones first.
        /// </summary>
        internal void fset_MaxSize ( int _value )
        {
                    if ( _value < 0 )
                        FMaxSize = 0;
                    else
                        FMaxSize = _value;

                    for (int _i = Count - 1; _i >= MaxSize; _i-- )
                    {
                            FreeObjectNotNil( this[_i] ) ;
                            Delete ( _i ) ;
                    }
        }

        /// <summary>
        /// Removes the item and reinserts it at index 0, shifting the ones before it down one
        /// place. For example, [A,B,C,D] with index 3 becomes [D,A,B,C].
        /// </summary>
        internal void moveTop(int _idx)
        {
                    if ( _idx == 0 )
                        return;

                    var obj = this[_idx] as T_SDECacheItem ;
                    Delete ( _idx ) ;
                    Insert ( 0, obj ) ;
        }

        /// <summary>
        /// Frees every item from the end backward and removes it, leaving the list empty.
        /// </summary>
        protected internal virtual  void Dispose()
        {
            T_SDECacheItem itm;
			int _i;
            for ( _i = Count - 1; _i >=0; _i-- )
            {
                itm = (T_SDECacheItem)this [_i];
                object obj = itm;
                FreeObject(ref obj);
                itm = (T_SDECacheItem)obj;
                this .Delete (_i) ;
            }
			
						GC.SuppressFinalize(this);
        }

    		void IDisposable.Dispose()
		{
			this.Dispose ();
		}

        public T_SDECacheList(T_subLayerSqlSdeRaster _pixelStore)
        {
            FSDERaster = _pixelStore;

            // Default capacity is the two metrics divided by 256 and rounded up, multiplied and
            // doubled, with a floor of 15. For example, 1920 and 1080 give 8 and 5, so 8*5*2 = 80.
            FMaxSize = Math.Max(15, Ceil((GetSystemMetrics(0) / 256.0)) * Ceil((GetSystemMetrics(1) / 256.0)) * 2);
        }

        /// <summary>
        /// Returns true on a hit after loading the stream into the band _descBand - 1, which may
        /// differ from the band used in the key. Returns false with nothing changed on a miss.
        /// </summary>
        public bool Fetch(int _scopeFactor, Point _scopePos, int _scopeBand, int _descBand)
        {
            int _i, _j, _k;
            T_SDECacheItem itm;
            bool _result = false;

            for ( _i = 0; _i <= Count-1; _i++ )
            {
                itm = (T_SDECacheItem) this [_i];
                if ( ( itm.ScopeFactor == _scopeFactor ) && (itm.ScopeBand == _scopeBand) &&
                    ( itm.ScopePos.X == _scopePos.X ) && (itm.ScopePos.Y == _scopePos.Y ) )
                {
                    // Reading must start at 0 and go row by row, then column by column, in 4-byte
                    // singles, matching the layout dld writes.
                    itm.ObjStream.Position = 0 ;
                    if (FSDERaster.FIsGrid)
                    {
                        for (_j = 0; _j <= FSDERaster.FRowBlockSize - 1; _j++)
                        {
                            for (_k = 0; _k <= FSDERaster.FColumnBlockSize - 1; _k++)
                                itm.ObjStream.ReadSingle(
                                    ref this.FSDERaster[_descBand - 1].FCellGrid[_j][_k], 4);
                        }
                    }
                    else
                        itm.ObjStream.ReadBuffer(ref this.FSDERaster[_descBand - 1].FCellBuffer, this.FSDERaster.FCellBufferSize);
                    moveTop(_i);
                    _result = true;
                    return _result;
                }
            }

            return _result;
        }

        internal struct SdeCacheScope {
            public int _scopeFactor;
            public Point _scopePos;
            public int _scopeBand;
            public T_SDECacheList dle;
            }

        /// <summary>
        /// Returns true only when an existing item was overwritten. A new item returns false even
        /// though it was cached.
        /// </summary>
        public bool Update(int _scopeFactor, Point _scopePos, int _scopeBand)
        {
                    SdeCacheScope a;
                    a._scopeFactor = _scopeFactor;
                    a._scopePos = _scopePos;
                    a._scopeBand = _scopeBand;
                    a.dle = this; 
            int _i;
            T_SDECacheItem itm;
            bool _result = false;
            for(_i =0 ;_i<=Count-1;_i++)
            {
                itm = (T_SDECacheItem) this [_i];
                if ( ( itm.ScopeFactor == a._scopeFactor ) && (itm.ScopeBand == a._scopeBand) &&
                    ( itm.ScopePos.X == a._scopePos.X ) && (itm.ScopePos.Y == a._scopePos.Y ) )
                {
                    // Rewinding makes dld overwrite the old contents from the start rather than
                    // append after them.
                    itm.ObjStream.Position = 0 ;
                    dld ( ref a, itm ) ;
                    _result = true;
                    moveTop(_i);	
                    return _result;
                }
            }

            // Eviction happens only when the list already holds MaxSize items, and the tail is the
            // least recently used entry.
            if ( (Count>0) &&(Count>=MaxSize ) )
            {
                itm = (T_SDECacheItem)this [Count - 1];
                object obj = itm;
                FreeObject(ref obj);
                itm = (T_SDECacheItem)obj;
                this.Delete(Count - 1);
            }

            itm = new T_SDECacheItem();
            dld ( ref a, itm ) ;
            Insert(0, itm);

			return _result;
        }

        public int MaxSize
        {
            get { return FMaxSize; }
            set { T_SDECacheList a = this ;
            a.fset_MaxSize (value) ; }
        }

    /// <summary>
    /// Copies the key into the item, then writes the owner's band _scopeBand - 1 to the item's
    /// stream. Grids are written as FRowBlockSize by FColumnBlockSize 4-byte singles; otherwise
    /// FCellBufferSize bytes of the raw buffer are written.
    /// </summary>
    public static void dld ( ref T_SDECacheList.SdeCacheScope a, T_SDECacheItem itm )
    {
                itm.ScopeFactor = a._scopeFactor;
                itm.ScopePos.X = a._scopePos.X;
                itm.ScopePos.Y = a._scopePos.Y;
                itm.ScopeBand = a._scopeBand;

                if ( a.dle .FSDERaster.FIsGrid)
                {
                    for (int j = 0; j <= a.dle .FSDERaster.FRowBlockSize - 1; j++)
                    {
                        for (int k = 0; k <= a.dle .FSDERaster.FColumnBlockSize - 1; k++)
                            itm.ObjStream.WriteSingle(
                                ref a.dle .FSDERaster[a._scopeBand - 1].FCellGrid[j][k], 4);
                    }
                }
                else
                    itm.ObjStream.Write (a.dle .FSDERaster[a._scopeBand - 1].FCellBuffer, a.dle .FSDERaster.FCellBufferSize);
    
    }
    }
}
