/*
 * Keeps a lock-guarded cache of web map tiles keyed by "level:row:column", or by URL when the
 * level is negative. Each tile is also threaded into a doubly linked recency list that runs from
 * newest to oldest. RequestTile registers or refreshes tiles and queues them in pending.
 * StartDownloads spends a budget derived from layer on queued tiles, then on other tiles in state
 * 0 or 2. getBitmapData paints tiles in state 3 into a pixel buffer, and LocatePixel waits on
 * tiles to query a point. TrimCache evicts from the oldest end, RemoveIdle and Clear free tiles,
 * and doDestroy waits out tiles in state 1 before freeing everything.
 */
namespace Internal {
using System.Collections.Generic ;
using System.Runtime.CompilerServices ;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using p = LorlaRel.RENNORIX;
/// <summary>
/// Most public methods hold criticalSection for their whole body. addFirst and unlink take no lock
/// of their own.
/// </summary>
internal class WebTilesCache : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
/// <summary>
/// Maps each key built in RequestTile to its tile. Tiles are freed through TrimCache, RemoveIdle,
/// Clear and doDestroy.
/// </summary>
internal LorlaRel.RTL.TDictionary<string, Internal.v88> tiles = null;

/// <summary>
/// Tiles queued for the first pass of StartDownloads. RemoveIdle and Clear empty it after freeing
/// tiles, so it doesn't keep freed ones.
/// </summary>
internal LorlaRel.RTL.TList<Internal.v88> pending = null;

/// <summary>
/// Newest end of the recency list; each tile's TN9V points toward this end.
/// </summary>
internal Internal.v88 newest = null;

/// <summary>
/// Oldest end of the recency list, and the first tile TrimCache evicts; QN9Q points toward this
/// end. Both ends are null when the list is empty.
/// </summary>
internal Internal.v88 oldest = null;

/// <summary>
/// The constructor leaves this null. RequestTile copies it into each new tile as PNTL, and
/// StartDownloads reads it to size its budget.
/// </summary>
internal LorlaRel.RENNORIX.DRAROVEL_LayerWebTiles layer = null;

internal LorlaRel.RTL.TCriticalSection criticalSection = null;

/// <summary>
/// Pushes a tile onto the newest end. With A newest and B after it, adding C sets C.QN9Q to A,
/// A.TN9V to C and newest to C; oldest changes only when the list was empty. The tile must not
/// already be linked, or its old neighbours keep pointing at it.
/// </summary>
internal void addFirst(
      Internal.v88 tile
    )
{
    tile.TN9V = null ;
    tile.QN9Q = newest ;
    
    if ( newest != null ) {
        newest.TN9V = tile ;
    }
    
    newest = tile ;
    
    if ( oldest == null ) {
        oldest = tile ;
    }
}

/// <summary>
/// Splices a tile out by pointing its neighbours at each other, and moves newest or oldest when the
/// tile sits at an end. The tile's own links are left unchanged, and the tile must currently be in
/// the list.
/// </summary>
internal void unlink(
      Internal.v88 tile
    )
{
    if ( tile.TN9V != null ) {
        tile.TN9V.QN9Q = tile.QN9Q ;
    } else {
        newest = tile.QN9Q ;
    }
    
    if ( tile.QN9Q != null ) {
        tile.QN9Q.TN9V = tile.TN9V ;
    } else {
        oldest = tile.TN9V ;
    }
}

public WebTilesCache(
    ) : base()  {
    tiles = new LorlaRel.RTL.TDictionary<string, Internal.v88>() ;
    pending = new LorlaRel.RTL.TList<Internal.v88>() ;
    criticalSection = new LorlaRel.RTL.TCriticalSection() ;
}

/// <summary>
/// Sleeps in 100 ms steps for as long as a tile is in state 1, then frees it. There is no limit on
/// the wait, and criticalSection is not taken.
/// </summary>
protected internal override void doDestroy(
    )
{
    Dictionary<string,Internal.v88>.Enumerator enumV ;
    KeyValuePair<string,Internal.v88> pair ;
    object obj ;

    if ( tiles != null ) {
        enumV = tiles.GetEnumerator() ;
        try {
            while( enumV.MoveNext() ) {
                pair = enumV.Current ;
                while( pair.Value.bN9W == 1 ) {
                    LorlaRel.RTL.__Global.Sleep( 100 ) ;
                }
                LorlaRel.RTL.__Global.FreeObjectNotNil( pair.Value ) ;
            }

        }
        finally {
            enumV.Dispose() ;
        }
    }
    // Each field passes through obj by ref, so whatever FreeObject leaves in obj is written back
    // into the field.
    obj = tiles ;
    LorlaRel.RTL.__Global.FreeObject( ref obj  ) ;
    tiles = (LorlaRel.RTL.TDictionary<string, Internal.v88>)obj ;
    obj = pending ;
    LorlaRel.RTL.__Global.FreeObject( ref obj  ) ;
    pending = (LorlaRel.RTL.TList<Internal.v88>)obj ;
    obj = criticalSection ;
    LorlaRel.RTL.__Global.FreeObject( ref obj  ) ;
    criticalSection = (LorlaRel.RTL.TCriticalSection)obj ;
    base.doDestroy();
}

/// <summary>
/// With keepUsage false, clears qN9g on every tile. RequestTile sets it again for each tile
/// requested afterwards, and getBitmapData paints only tiles that have it set. With keepUsage true,
/// the method only takes and releases the lock.
/// </summary>
public void ResetUsage(
      bool keepUsage
    )
{
    criticalSection.Enter() ;
    try {
        if ( !keepUsage ) {
            if ( tiles != null ) {
                Dictionary<string,Internal.v88>.Enumerator enumV = tiles.GetEnumerator() ;
                try {
                    while( enumV.MoveNext() ) {
                     enumV.Current.Value.qN9g = false ;
                    }

                }
                finally {
                    enumV.Dispose() ;
                }
            }
        }

    }
    finally {
        criticalSection.Leave() ;
    }
}

/// <summary>
/// Unless keepAll is true, evicts from the oldest end until at most three times visibleCount tiles
/// remain. With visibleCount 10 and 35 tiles, the five oldest are unlinked, freed and removed, and
/// visibleCount 0 empties the cache.
/// </summary>
public void TrimCache(
      bool keepAll           ,
      int visibleCount
    )
{
    Internal.v88 tile ;
    string key ;
    criticalSection.Enter() ;
    try {
        if ( !keepAll ) {
            while ( tiles.Count  >  (visibleCount * 3 ) ) {
                // The key is read before the tile is freed because the key is stored on the tile
                // itself.
                key = oldest.uN9i ;
                tile = oldest ;
                unlink( oldest  ) ;
                LorlaRel.RTL.__Global.FreeObjectNotNil( tile  ) ;
                tiles.Remove( key ) ;
            }
        }

    }
    finally {
        criticalSection.Leave() ;
    }
}

public void RequestTile(
      int level          ,
      int row            ,
      int column         ,
      string url         ,
      LorlaRel.RENNORIX.DRAROVEL_Extent extent,
      int styleVersion
    )
{
    Internal.v88 tile ;
    string key ;

    // Level 5, row 12, column 7 gives the key "5:12:7".
    if ( level < 0 ) {
        key = url ;
    } else {
        key = LorlaRel.RTL.__Global.IntToStr( level  ) + ":" + LorlaRel.RTL.__Global.IntToStr( row  ) + ":" + LorlaRel.RTL.__Global.IntToStr( column  ) ;
    }
    // On a hit, the tile is marked used (qN9g) and not yet painted (sN9A false), then moved to the
    // newest end. unlink has to come before addFirst so the old neighbours stop pointing at it.
    if ( tiles.TryGetValue( key, out tile ) ) {
        tile.qN9g = true ;
        tile.sN9A = false ;
        unlink( tile ) ;
        addFirst( tile ) ;
        // Only a tile whose pNT5 is a DRAROVEL_LayerMVTPixel is re-queued when styleVersion
        // differs. Its state goes back to 0 and it joins pending, so StartDownloads can pick it up
        // again.
        if( ( tile.pNT5 is LorlaRel.RENNORIX.DRAROVEL_LayerMVTPixel ) && (!(tile.XNTU == styleVersion))){
            tile.CN9b = true ;
            tile.XNTU = styleVersion ;
            tile.bN9W = 0 ;
            pending.Add( tile ) ;
        }
    } else {
        // On a miss, a new tile in state 0 is built with the current layer, then added to tiles,
        // to pending and to the newest end.
        tile = new Internal.v88() ;
        tile.uN9i = key ;
        tile.yN9t = url ;
        tile.ANTO = level ;
        tile.pNTz = row ;
        tile.mN9d = column ;
        tile.PNTL = layer ;
        tile.LNTv = extent ;
        tile.XNTU = styleVersion ;
        tile.pNT5 = null ;
        tile.sN9A = false ;
        tile.qN9g = true ;
        tile.CN9b = false ;
        tile.bN9W = 0 ;
        tiles.Add( tile.uN9i, tile ) ;
        pending.Add( tile ) ;

        addFirst( tile ) ;
    }
}

/// <summary>
/// Frees every tile in state 0 and clears sN9A on the rest, so getBitmapData will paint those
/// again.
/// </summary>
public void RemoveIdle(
    )
{
    Dictionary<string,Internal.v88>.Enumerator enumV ;
    KeyValuePair<string,Internal.v88> pair ;
    LorlaRel.RTL.TList<string> remove = null ;
    string k ;
    object obj ;
    criticalSection.Enter() ;
    try {
        remove = new LorlaRel.RTL.TList<string>() ;

        try {
            if ( tiles != null ) {
                enumV = tiles.GetEnumerator() ;
                try {
                    while( enumV.MoveNext() ) {
                        pair = enumV.Current ;
                        if ( pair.Value.bN9W == 0 ) {
                            unlink( pair.Value  ) ;
                            LorlaRel.RTL.__Global.FreeObjectNotNil( pair.Value  ) ;
                            // Keys are collected and removed after the enumeration ends, because a
                            // Dictionary must not be changed while it is being enumerated.
                            remove.Add( pair.Key ) ;
                        } else {
                            pair.Value.sN9A = false ;
                        }
                    }

                }
                finally {
                    enumV.Dispose() ;
                }
            }

            if ( remove != null ) {
                List<string>.Enumerator enumR = remove.GetEnumerator() ;
                try {
                    while( enumR.MoveNext() ) {
                        k = enumR.Current ;
                        tiles.Remove( k ) ;
                    }
                }
                finally {
                    enumR.Dispose() ;
                }
            }
        }
        finally {
            obj = remove ;
            LorlaRel.RTL.__Global.FreeObject( ref obj  ) ;
            remove = (LorlaRel.RTL.TList<string>)obj ;
        }

        // pending is emptied because it may still hold tiles that were just freed above.
        pending.Clear() ;
    }
    finally {
        criticalSection.Leave() ;
    }
}

/// <summary>
/// Frees every tile regardless of its state and empties the dictionary. Like RemoveIdle, this
/// method also empties the pending list.
/// </summary>
public void Clear(
    )
{
    Dictionary<string,Internal.v88>.Enumerator enumV ;
    KeyValuePair<string,Internal.v88> pair ;
    LorlaRel.RTL.TList<string> remove = null ;
    string k ;
    object obj ;
    criticalSection.Enter() ;
    try {
        remove = new LorlaRel.RTL.TList<string>() ;

        try {
            if ( tiles != null ) {
                enumV = tiles.GetEnumerator() ;
                try {
                    while( enumV.MoveNext() ) {
                        pair = enumV.Current ;
                        // Unlinking every tile in turn leaves both newest and oldest null once the
                        // last one is gone.
                        unlink( pair.Value  ) ;
                        LorlaRel.RTL.__Global.FreeObjectNotNil( pair.Value  ) ;
                        remove.Add( pair.Key ) ;
                    }

                }
                finally {
                    enumV.Dispose() ;
                }
            }

            if ( remove != null ) {
                List<string>.Enumerator enumR = remove.GetEnumerator() ;
                try {
                    while( enumR.MoveNext() ) {
                        k = enumR.Current ;
                        tiles.Remove( k ) ;
                    }
                }
                finally {
                    enumR.Dispose() ;
                }
            }
        }
        finally {
            obj = remove ;
            LorlaRel.RTL.__Global.FreeObject( ref obj  ) ;
            remove = (LorlaRel.RTL.TList<string>)obj ;
        }

        pending.Clear() ;
    }
    finally {
        criticalSection.Leave() ;
    }
}

/// <summary>
/// Counts the tiles in state 1, then calls oNTj on further tiles until a budget runs out. Pending
/// tiles in state 0 go first, in queue order. Then come any tiles in state 0 or 2 at the given
/// level, or at every level when level is negative.
/// </summary>
public void StartDownloads(
      int level
    )
{
    Dictionary<string,Internal.v88>.Enumerator enumV ;
    KeyValuePair<string,Internal.v88> pair ;
    int active ;
    int saldo ;
    criticalSection.Enter() ;
    try {
        active = 0 ;
        if ( tiles != null ) {
            enumV = tiles.GetEnumerator() ;
            try {
                while( enumV.MoveNext() ) {
                    pair = enumV.Current ;
                    if ( pair.Value.bN9W == 1 ) {
                        active++ ;
                    }
                }

            }
            finally {
                enumV.Dispose() ;
            }
        }

        // For example, eNlL.Count 2 and bNTy 3 with four tiles in state 1 give saldo 2, so two
        // more tiles are started. A result of zero or less starts none.
        saldo = ((WebTilesCache)(this)).layer.eNlL.Count * layer.bNTy - active;

        if ( pending != null ) {
            foreach ( Internal.v88 tile in pending ) {
                if ( saldo <= 0 ) {
                    // Returning here skips pending.Clear, so pending keeps its entries for the
                    // next call.
                    return ;
                }
                if ( tile.bN9W == 0 ) {
                    saldo-- ;
                    tile.oNTj() ;
                }
            }
        }
        // This is reached only when the loop went through every pending tile.
        pending.Clear() ;

        if ( tiles != null ) {
            enumV = tiles.GetEnumerator() ;
            try {
                while( enumV.MoveNext() ) {
                    pair = enumV.Current ;
                    if ( saldo <= 0 ) {
                        return ;
                    }
                    if ( (level >= 0 ) && (level != pair.Value.ANTO) ) {
                        continue ;
                    }
                    if ( pair.Value.bN9W == 0 ) {
                        saldo-- ;
                        pair.Value.oNTj() ;
                        continue ;
                    }
                    if ( pair.Value.bN9W == 2 ) {
                        saldo-- ;
                        pair.Value.oNTj() ;
                        continue ;
                    }
                }
            }
            finally {
                enumV.Dispose() ;
            }
        }
    }
    finally {
        criticalSection.Leave() ;
    }
}

/// <summary>
/// Moves every tile in state 2 back to state 0. The scan in StartDownloads starts both states
/// alike, but RemoveIdle frees only state 0 tiles, and getBitmapData, which skips state 2, then
/// counts these tiles as unfinished.
/// </summary>
public void ResetFailed(
    )
{
    Dictionary<string,Internal.v88>.Enumerator enumV ;
    KeyValuePair<string,Internal.v88> pair ;

    criticalSection.Enter() ;
    try {
        if ( tiles != null ) {
            enumV = tiles.GetEnumerator() ;
            try {
                while( enumV.MoveNext() ) {
                    pair = enumV.Current ;
                    if ( pair.Value.bN9W == 2 ) {
                        pair.Value.bN9W = 0 ;
                    }
                }

            }
            finally {
                enumV.Dispose() ;
            }
        }
    }
    finally {
        criticalSection.Leave() ;
    }
}

/// <summary>
/// Paints each tile in state 3 at this level that overlaps extent into pixels, once. Tiles already
/// marked in sN9A and tiles in state 2 or 4 are passed over. Any other state makes the result
/// false, so true means nothing overlapping at this level is still outstanding.
/// </summary>
public virtual bool getBitmapData(
      LorlaRel.RENNORIX.DRAROVEL_Extent extent,
      int[] pixels                   ,
      int width         , int height,
      int level
    ) {
    Dictionary<string,Internal.v88>.Enumerator enumV ;
    Internal.v88 tile ;
    LorlaRel.RENNORIX.DRAROVEL_Extent key ;
    string st ;
    bool entire ;

    criticalSection.Enter() ;
    try {
        entire          = true ;
        key             = extent ;
        if ( tiles != null ) {
            enumV = tiles.GetEnumerator() ;
            try {
                while( enumV.MoveNext() ) {
                    tile = enumV.Current.Value ;
                    if ( tile.ANTO != level     ) {
                        continue ;
                    }
                    if ( !LorlaRel.RENNORIX.__Global.GisIsCommonExtent( tile.LNTv, key ) ) {
                        continue ;
                    }
                    if ( tile.sN9A   ) {
                        continue ;
                    }
                    if ( tile.bN9W == 2  ) {
                        continue ;
                    }
                    if ( tile.bN9W == 4  ) {
                        continue ;
                    }
                    if ( tile.bN9W == 3  ) {
                        if ( !tile.sN9A   ) {
                            if ( (tile.pNT5 != null ) && (tile.qN9g) ) {
                                // Style is saved around Assign so the tile keeps its own style
                                // after taking the parent layer's params.
                                st = tile.pNT5.Params.Style ;
                                tile.pNT5.Params.Assign( tile.PNTL.Params ) ;
                                tile.pNT5.Params.Style = st ;
                                tile.pNT5.CS = tile.PNTL.CS ;
                                if ( LorlaRel.RENNORIX.__Global.GisIsCommonExtent( extent, tile.pNT5.Extent ) ) {
                                    tile.pNT5.ApplyAntialiasSettings( tile.PNTL.Antialias, tile.PNTL.AntialiasFilter  ) ;
                                    tile.pNT5.AssignedParentLayerInternal( tile.PNTL ) ;
                                    tile.pNT5.GetRawBitmap( extent, pixels , width, height ) ;
                                    // A single non-progressive tile is enough to turn off
                                    // Progressive on the parent layer.
                                    if ( !tile.pNT5.Progressive  ) {
                                        tile.PNTL.Progressive = false ;
                                    }
                                }
                            }
                        }
                        // The tile is marked even when nothing was drawn (no pNT5, qN9g false, or
                        // no overlap). Later calls skip it until RequestTile or RemoveIdle clears
                        // sN9A.
                        tile.sN9A = true ;
                        continue ;
                    }
                    entire = false ;
                }
            }
            finally {
                enumV.Dispose() ;
            }
        }
        // Returning inside the try still runs the finally, which releases the lock.
        if ( entire   ) {
            return entire ;
        }
    }
    finally {
        criticalSection.Leave() ;
    }
    // StartDownloads runs after the lock is released and takes it again itself. For example, with
    // one overlapping tile in state 3 and one in state 1, the first is painted, entire becomes
    // false, and downloads are started for this level.
    StartDownloads( level ) ;
    return entire ;
}

/// <summary>
/// Finds the value at a point from the first tile at this level whose extent holds the point and
/// whose Locate succeeds. It blocks until each matching tile reaches state 3 or fails.
/// </summary>
public bool LocatePixel(
      LorlaRel.RENNORIX.DRAROVEL_Point point   ,
      ref LorlaRel.RENNORIX.DRAROVEL_Color color,
      ref double[] values,
      ref bool transparency           ,
      int level
    ) {
    Dictionary<string,Internal.v88>.Enumerator enumV ;
    Internal.v88 tile ;
    bool entire ;

    criticalSection.Enter() ;
    try {
        entire = false ;
        // StartDownloads runs here before the wait below and again after each sleep, so tiles at
        // this level can be started while the wait goes on.
        StartDownloads( level ) ;
        if ( tiles != null ) {
            enumV = tiles.GetEnumerator() ;
            try {
                while( enumV.MoveNext() ) {
                    tile = enumV.Current.Value ;
                    if ( tile.ANTO != level ) {
                        continue ;
                    }
                    if ( !LorlaRel.RENNORIX.__Global.GisIsPointInsideExtent( point, tile.LNTv ) ) {
                        continue ;
                    }
                    // The loop waits with the critical section released, and exits when the
                    // tile reaches state 3 or fails.
                    while ( tile.bN9W != 3 ) {
                        if ( ( tile.bN9W == 2 ) || ( tile.bN9W == 4 ) ) {
                            break ;
                        }
                        criticalSection.Leave() ;
                        LorlaRel.RTL.__Global.Sleep( 100 ) ;
                        criticalSection.Enter() ;
                        StartDownloads( level ) ;
                    }
                    // Tiles that ended in state 2 or 4 are skipped.
                    if ( tile.bN9W != 3 ) {
                        continue ;
                    }
                    if ( tile.pNT5 == null ) {
                        continue ;
                    }
                    // The first tile whose Locate returns true ends the search, and its color,
                    // values and transparency are what the caller receives.
                    entire = tile.pNT5.Locate( point, ref color, ref values , ref transparency );
                    if ( entire ) {
                        break ;
                    }
                }
            }
            finally {
                enumV.Dispose() ;
            }
        }
    }
    finally {
        criticalSection.Leave() ;
    }
    return entire ;
}

}
}
