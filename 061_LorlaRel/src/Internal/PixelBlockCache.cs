/*
 * Keeps a most-recently-used list of data blocks for the owner given to the constructor. Each
 * entry is an iwU keyed by a factor, a position and a band, with its data held in the entry's MV59
 * stream. Store copies one band of the owner into a matching entry, or into a new entry at the
 * front, evicting the last entry when the list is full. TryRead looks up the same key, copies the
 * stream back into a chosen band and promotes the hit. Both copy either as 4-byte singles row by
 * row when the owner's QV5A is set, or as one block of bV5j bytes, so an entry must be read in the
 * mode it was written in.
 */
using System ;
using System . Collections . Generic ;
using System . Collections . ObjectModel ;
using System . Data ;
using System . Drawing ;
using System . Globalization ;
using System . IO ;
using System . Runtime . CompilerServices ;
using System . Runtime . InteropServices ;
using System . Text ;
using System . Threading ;

using LorlaRel . RENNORIX ;
using LorlaRel . RTL ;

namespace Internal
{
    /// <summary>
    /// Order means recency: index 0 holds the entry stored or read most recently, and the last
    /// index is evicted first.
    /// </summary>
    internal class PixelBlockCache : LorlaRel . RTL . TListEx , System . IDisposable
    {
        /// <summary>
        /// Capacity; ApplyMaxCount keeps it at 0 or above, and the constructor never sets it below
        /// 15.
        /// </summary>
        private int maxCount ;

        /// <summary>
        /// Owner whose bands are copied into and out of entries; its QV5A flag picks the copy
        /// format.
        /// </summary>
        private uww source ;

        /// <summary>
        /// Clamps a negative value to 0, then frees and removes entries from the tail until Count
        /// equals the new capacity. With 20 entries and value 15, index starts at 19 and limit
        /// drops to 14, so entries 19 down to 15 go and 15 remain. Value 0 empties the list.
        /// </summary>
        internal void ApplyMaxCount ( int value )
        {
             PixelBlockCache cache = this ;

            if ( value < 0 ) 
                cache . maxCount = 0 ;
            else 
                cache . maxCount = value ;

            int index ;
            int limit = cache . GetMaxCount ( ) ;
            index = cache . Count - 1 ;

            if ( index >= limit )
            {
                // Lowering limit by one makes the loop stop right after it deletes the entry at
                // the new capacity.
                limit -- ;
                do 
                {
                    LorlaRel . RTL . __Global . FreeObjectNotNil ( cache [ index ] ) ;
                    
                    cache . Delete ( index ) ;
                    -- index ;
                }
                while ( index != limit ) ;
            }
        }

        /// <summary>
        /// Moving the entry to index 0 makes it the last to be evicted; each entry that was in
        /// front of it shifts back by one.
        /// </summary>
        internal void MoveToFront ( int index )
        {
             PixelBlockCache cache = this ;

            if ( index == 0 ) 
                return ;

            iwU item = cache [ index ] as iwU ;
            cache . Delete ( index ) ;
            cache . Insert ( 0 , item ) ;
        }

        /// <summary>
        /// Frees every entry from the last index down to 0, with limit dropped to -1 so index 0 is
        /// included, then suppresses finalization.
        /// </summary>
        protected internal virtual void Dispose ( )
        {
             PixelBlockCache cache = this ;

            int index ;
            iwU item ;
            int limit = 0 ;
            index = cache . Count - 1 ;

            if ( index >= limit )
            {
                limit -- ;
                do 
                {
                    item = cache [ index ] as iwU ;
                    object obj = item ;
                    
                    LorlaRel . RTL . __Global . FreeObject ( ref obj ) ;
                    item = ( iwU )obj ;
                    cache . Delete ( index ) ;
                    -- index ;
                }
                while ( index != limit ) ;
            }

            System . GC . SuppressFinalize ( this ) ;
        }

        /// <summary>
        /// Forwards to the virtual Dispose, so a derived class that overrides it changes both
        /// paths.
        /// </summary>
        void System . IDisposable . Dispose ( ) 
        {
            Dispose ( ) ;
        }

        public PixelBlockCache
        (
            uww owner
        )
        {
            {
                
                avEuQsNX65nYF5N6Zc . gYLhPW0fJ2M3j1Vv8G . VT0LXwSZPKJ6joXXZh ( ) ;
                wdr . Amo9 ( ) ;
                source = owner ;
                // Capacity is twice the product of system metrics 0 and 1, each divided by 256 and
                // passed through CeilS, and never less than 15. Results of 8 and 5 give 80, while
                // 2 and 2 give 8 and so 15.
                maxCount = LorlaRel . RTL . __Global . Max ( 15 , LorlaRel . RTL . __Global . CeilS ( ( LorlaRel . RTL . __Global . GetSystemMetrics ( 0 ) ) / 256d ) * LorlaRel . RTL . __Global . CeilS ( ( LorlaRel . RTL . __Global . GetSystemMetrics ( 1 ) ) / 256d ) * 2 ) ;
            }
        }

        /// <summary>
        /// Scans from the front for an entry with the same factor, band and position. band is only
        /// the lookup key; the data goes into band targetBand of the owner, counted from 1. On a
        /// miss it returns false and changes nothing.
        /// </summary>
        public bool TryRead
        (
              int      factor
            , System   . Drawing . Point   position
            , int      band
            , int      targetBand
        )
        {
             PixelBlockCache cache = this ;

            int row ;
            int col ;
            int index ;
            iwU item ;
            bool found = false ;

            for ( index = 0 ; index <= cache . Count - 1 ; index++ )
            {
                item = cache [ index ] as iwU ;

                if ( ( item . AV52 == factor && item . vV5L == band && item . GV5d . X == position . X ) && item . GV5d . Y == position . Y ) 
                {
                    ( ( LorlaRel . RTL . DRAROVEL_BaseStream )( item . MV59 ) ) . Position = 0 ;

                    // The stream is rewound so reading starts at the first stored value. In QV5A
                    // mode the loops read yV56 rows of sV5f values, 4 bytes each, in the same
                    // row-major order WriteEntry uses, so 2 rows of 3 values take 24 bytes.
                    if ( source . QV5A ) 
                    {
                        int rowLimit = source . yV56 - 1 ;
                        row = 0 ;

                        if ( row <= rowLimit )
                        {
                            rowLimit++ ;
                            do 
                            {
                                int colLimit = source . sV5f - 1 ;
                                col = 0 ;

                                if ( col <= colLimit )
                                {
                                    colLimit++ ;
                                    do 
                                    {
                                        item . MV59 . ReadSingle ( ref source [ targetBand - 1 ] . EVhO [ row ] [ col ] , 4 ) ;
                                        col++ ;
                                    }
                                    while ( col != colLimit ) ;
                                }

                                row++ ;
                            }
                            while ( row != rowLimit ) ;
                        }
                    }
                    else 
                        item . MV59 . ReadBuffer ( source [ targetBand - 1 ] . wV1d ( ) , source . bV5j ) ;

                    // A hit is promoted before true is returned.
                    cache . MoveToFront ( index ) ;
                    found = true ;
                    return found ;
                }
            }

            return found ;
        }

        /// <summary>
        /// Returns true when an entry with the same key existed and was overwritten in place from
        /// position 0, and false when a new entry was created. The arguments are packed into a
        /// StoreScope so the static WriteEntry can reach both the key and the owner's band data.
        /// </summary>
        public bool Store
        (
              int      factor
            , System   . Drawing . Point   position
            , int      band
        )
        {
             PixelBlockCache cache = this ;

            PixelBlockCache . StoreScope scope ;
            int index ;
            iwU item ;
            PixelBlockCache . StoreScope empty ;
            empty = default ( PixelBlockCache . StoreScope ) ;
            scope = empty ;
            scope . _scopeFactor = factor ;
            scope . _scopePos = position ;
            scope . _scopeBand = band ;
            scope . _scopeOwner = this ;
            bool found = false ;

            for ( index = 0 ; index <= cache . Count - 1 ; index++ )
            {
                item = cache [ index ] as iwU ;

                if ( ( item . AV52 == scope . _scopeFactor && item . vV5L == scope . _scopeBand && item . GV5d . X == scope . _scopePos . X ) && item . GV5d . Y == scope . _scopePos . Y ) 
                {
                    ( ( LorlaRel . RTL . DRAROVEL_BaseStream )( item . MV59 ) ) . Position = 0 ;
                    WriteEntry ( ref scope , item ) ;
                    found = true ;
                    cache . MoveToFront ( index ) ;
                    return found ;
                }
            }

            // Evicts the least recently used tail entry only when the list is non-empty and at
            // capacity. With maxCount 0 the first store still inserts an entry, and each later
            // store evicts it first, so the list holds at most one.
            if ( ( cache . Count > 0 ) && ( cache . Count >= cache . GetMaxCount ( ) ) ) 
            {
                item = cache [ cache . Count - 1 ] as iwU ;
                object obj = item ;
                
                LorlaRel . RTL . __Global . FreeObject ( ref obj ) ;
                item = ( iwU )obj ;
                cache . Delete ( cache . Count - 1 ) ;
            }

            // The new entry is filled before it is inserted at the front.
            item = new iwU ( ) ;
            WriteEntry ( ref scope , item ) ;
            cache . Insert ( 0 , item ) ;
            return found ;
        }

        /// <summary>
        /// SpecialName marks this accessor pair the way property get and set methods are marked.
        /// </summary>
        [ System . Runtime . CompilerServices . SpecialName ]
        public int GetMaxCount
        (
        )
        {
            return maxCount ;
        }

        /// <summary>
        /// Goes through ApplyMaxCount, so a smaller value frees surplus entries at once rather than
        /// at the next Store.
        /// </summary>
        [ System . Runtime . CompilerServices . SpecialName ]
        public void SetMaxCount
        (
              int      value
        )
        {
             PixelBlockCache cache = this ;

            cache . ApplyMaxCount ( value ) ;
        }

        /// <summary>
        /// Copies the key into the entry, then writes band _scopeBand of the owner, counted from 1,
        /// into the entry's stream. In QV5A mode it writes yV56 rows of sV5f 4-byte singles in
        /// row-major order; otherwise it writes bV5j bytes from IVhJ. Writing starts at the
        /// stream's current position, which is why Store rewinds a reused entry first.
        /// </summary>
        internal static void WriteEntry
        (
            ref PixelBlockCache . StoreScope   scope
          , iwU                                item
        )
        {
            {
                item . AV52 = scope . _scopeFactor ;
                item . GV5d . X = scope . _scopePos . X ;
                item . GV5d . Y = scope . _scopePos . Y ;
                item . vV5L = scope . _scopeBand ;

                if ( scope . _scopeOwner . source . QV5A ) 
                {
                    int row ;
                    int col ;
                    int rowLimit = scope . _scopeOwner . source . yV56 - 1 ;
                    row = 0 ;

                    if ( row <= rowLimit )
                    {
                        rowLimit++ ;
                        do 
                        {
                            int colLimit = scope . _scopeOwner . source . sV5f - 1 ;
                            col = 0 ;

                            if ( col <= colLimit )
                            {
                                colLimit++ ;
                                do 
                                {
                                    item . MV59 . WriteSingle ( ref scope . _scopeOwner . source [ scope . _scopeBand - 1 ] . EVhO [ row ] [ col ] , 4 ) ;
                                    col++ ;
                                }
                                while ( col != colLimit ) ;
                            }

                            row++ ;
                        }
                        while ( row != rowLimit ) ;
                    }
                }
                else 
                    item . MV59 . Write ( scope . _scopeOwner . source [ scope . _scopeBand - 1 ] . IVhJ , scope . _scopeOwner . source . bV5j ) ;
            }
        }

        /// <summary>
        /// Carries Store's arguments and the cache itself into WriteEntry by reference.
        /// </summary>
        internal struct StoreScope
        {
            public int _scopeFactor ;
            public System . Drawing . Point _scopePos ;
            public int _scopeBand ;
            public PixelBlockCache _scopeOwner ;
        }
    }
}
