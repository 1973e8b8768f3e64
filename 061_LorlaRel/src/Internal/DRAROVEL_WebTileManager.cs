/*
 * Tracks the WebTile objects of one layer, keyed by uid, together with a recency list whose newest
 * end holds the most recently requested tiles. RequestTile creates or refreshes tiles.
 * StartDownloads launches threads within a budget, and the threads report back through each tile's
 * State. getBitmapData draws finished tiles of one level into a pixel buffer and triggers more
 * downloads while some remain unsettled. Trim, ClearPending and ClearAll remove tiles from both
 * the dictionary and the list. Every method except RequestTile holds criticalSection while it
 * runs.
 */
using System;
using System.Collections.Generic;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
    internal class DRAROVEL_WebTileManager : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Every tile is in both this dictionary and the recency list. RequestTile moves a tile to
        /// the newest end, and Trim removes tiles from the oldest end.
        /// </summary>
        internal TDictionary<string, DRAROVEL_WebTile> tiles;
        internal DRAROVEL_WebTile newest;
        internal DRAROVEL_WebTile oldest;

        internal DRAROVEL_LayerWebTiles Layer;

        /// <summary>
        /// e must not already be in the list; its links are overwritten and it becomes the newest.
        /// </summary>
        internal void addFirst(DRAROVEL_WebTile e)
        {
            e.Prev = null;
            e.Next = newest;
            if (newest != null)
                newest.Prev = e;
            newest = e;
            if (oldest == null)
                oldest = e;
        }

        /// <summary>
        /// Leaves e's own links stale, so e must be re-added only through addFirst.
        /// </summary>
        internal void unlink(DRAROVEL_WebTile e)
        {
            if (e.Prev != null)
                e.Prev.Next = e.Next;
            else
                newest = e.Next;
            if (e.Next != null)
                e.Next.Prev = e.Prev;
            else
                oldest = e.Prev;
        }

        internal TCriticalSection criticalSection;

        public DRAROVEL_WebTileManager()
        {
            tiles = new TDictionary<string, DRAROVEL_WebTile>();
            criticalSection = new TCriticalSection();
        }

        protected internal override void doDestroy()
        {
            if (tiles != null)
            {
                foreach (KeyValuePair<string, DRAROVEL_WebTile> value in tiles)
                {
                    // Polls every 100 ms while a tile's download thread is still running (State
                    // 1), because that thread still uses the tile; only then is the tile freed.
                    while (value.Value.State == 1)
                        LorlaRel.RTL.__Global.Sleep(100);
                    LorlaRel.RTL.__Global.FreeObjectNotNil(value.Value);
                }
            }
            DRAROVEL_WebTilesHelper.FreeObject(ref tiles);

            DRAROVEL_WebTilesHelper.FreeObject(ref criticalSection);

            base.doDestroy();
        }

        /// <summary>
        /// Does nothing when aKeepVisible is true. Otherwise it hides every tile, and getBitmapData
        /// then marks hidden tiles as drawn without drawing them until RequestTile shows them
        /// again.
        /// </summary>
        public void HideAll(bool aKeepVisible)
        {
            criticalSection.Enter();
            try
            {
                if (!aKeepVisible)
                {
                    if (tiles != null)
                    {
                        foreach (KeyValuePair<string, DRAROVEL_WebTile> value in tiles)
                        {
                            value.Value.Visible = false;
                        }
                    }
                }
            }
            finally
            {
                criticalSection.Leave();
            }
        }

        /// <summary>
        /// Keeps at most aCount × 3 tiles; for example, aCount 20 trims the set down to 60. When
        /// aKeepAll is true, nothing is removed.
        /// </summary>
        public void Trim(bool aKeepAll, int aCount)
        {
            criticalSection.Enter();
            try
            {
                TList<String> removeList = new TList<String>();
                try
                {
                    if (!aKeepAll)
                    {
                        while (tiles.Count > aCount * 3)
                        {
                            // Tiles whose download thread is still running are skipped.
                            DRAROVEL_WebTile victim = oldest;
                            // Walks from the oldest end toward newer tiles until it finds one
                            // whose thread is not running. If every remaining tile is running, the
                            // loop stops above the limit.
                            while ((victim != null) && (victim.State == 1))
                                victim = victim.Prev;
                            if (victim == null)
                                break;
                            // The uid is read before the tile is freed, so the dictionary removal
                            // does not touch the freed object.
                            String uid = (String)victim.Uid;
                            DRAROVEL_WebTile obj = (DRAROVEL_WebTile)victim;
                            this.unlink(victim);

                            LorlaRel.RTL.__Global.FreeObjectNotNil(obj);
                            tiles.Remove(uid);
                        }
                    }
                }
                finally
                {
                    DRAROVEL_WebTilesHelper.FreeObject(ref removeList);
                }
            }
            finally
            {
                criticalSection.Leave();
            }
        }

        /// <summary>
        /// The uid is "level:x:y" for tiles with a level; for example, level 5, x 10, y 12 gives
        /// "5:10:12". A negative level uses the request string itself. This method takes no lock.
        /// </summary>
        public void RequestTile(int aLevel, int aX, int aY, string aRequest, DRAROVEL_Extent aExtent, Int32 zodinRequired, bool fetchData)
        {
            DRAROVEL_WebTile obj;
            String uid;
            if (aLevel < 0)
                uid = aRequest;
            else
                uid = LorlaRel.RTL.__Global.IntToStr(aLevel) + ":" + LorlaRel.RTL.__Global.IntToStr(aX) + ":" + LorlaRel.RTL.__Global.IntToStr(aY);
            if (tiles.TryGetValue(uid, out obj))
            {
                // An existing tile is shown again, marked for redrawing and moved to the newest
                // end, so Trim removes it last.
                obj.Visible = true;
                obj.Drawn = false;
                this.unlink(obj);
                this.addFirst(obj);
                // A vector tile already built for another zoom goes back to State 0 with
                // RenderOnly set, so its next thread redraws the existing data at the new zoom
                // instead of downloading.
                if ( (obj.TileLayer is DRAROVEL_LayerMVTPixel) && 
                    (obj.Zoom != zodinRequired))
                {
                    obj.RenderOnly = true;
                    obj.Zoom = zodinRequired;
                    obj.State = 0;
                    if (fetchData)
                        obj.StartDownload();
                }
                return;
            }

            String layerName =  Layer.WV0D;

            obj = new DRAROVEL_WebTile();
            obj.Uid = uid;
            obj.Request = aRequest ;
            obj.Level = aLevel;
            obj.X = aX;
            obj.Y = aY;
            obj.Layer = Layer;

            obj.Extent = aExtent;
            obj.Zoom = zodinRequired;
            obj.TileLayer = null;
            obj.Drawn = false;
            obj.Visible = true;
            obj.RenderOnly = false;
            // The new tile starts in State 0 with no layer; when fetchData is false,
            // StartDownloads starts it later.
            obj.State = 0;
            tiles.Add(obj.Uid, obj);
            this.addFirst(obj);
            if (fetchData)
                obj.StartDownload();

        }

        /// <summary>
        /// Drops tiles whose download never started (State 0) and marks every other tile as not
        /// drawn, so the next getBitmapData draws it again. Keys are collected and removed after
        /// the loop, so the dictionary is not changed while it is being enumerated.
        /// </summary>
        public void ClearPending()
        {
            criticalSection.Enter();
            try
            {
                TList<String> removeList = new TList<String>();
                try
                {
                    if (tiles != null)
                    {
                        foreach (KeyValuePair<string, DRAROVEL_WebTile> value in tiles)
                        {
                            if (value.Value.State == 0)
                            {
                                this.unlink(value.Value);
                                LorlaRel.RTL.__Global.FreeObjectNotNil(value.Value);
                                removeList.Add(value.Key);
                            }
                            else
                            {
                                value.Value.Drawn = false;
                            }
                        }
                    }

                    if (removeList != null)
                    {
                        foreach (String key in removeList)
                        {
                            tiles.Remove(key);
                        }
                    }
                }
                finally
                {
                    DRAROVEL_WebTilesHelper.FreeObject ( ref removeList );
                }
            }
            finally
            {
                criticalSection.Leave();
            }
        }

        /// <summary>
        /// Unlinks and frees every tile, whatever its State, and removes the keys after the loop
        /// for the same reason as ClearPending.
        /// </summary>
        public void ClearAll()
        {
            criticalSection.Enter();
            try
            {
                TList<String> removeList = new TList<String>();
                try
                {
                    if (tiles != null)
                    {
                        foreach (KeyValuePair<string, DRAROVEL_WebTile> value in tiles)
                        {
                            this.unlink(value.Value);
                            LorlaRel.RTL.__Global.FreeObjectNotNil(value.Value);
                            removeList.Add(value.Key);
                        }
                    }

                    if (removeList != null)
                    {
                        foreach (String key in removeList)
                        {
                            tiles.Remove(key);
                        }
                    }
                }
                finally
                {
                    DRAROVEL_WebTilesHelper.FreeObject ( ref removeList );
                }
            }
            finally
            {
                criticalSection.Leave();
            }
        }
        
        /// <summary>
        /// The thread budget is sV0n.Count × nV3T minus the tiles already running. Example: 2 × 4 =
        /// 8 with 3 running leaves 5, so at most five tiles in State 0 or 2 are started. A negative
        /// uprLayer allows any level. Tiles are taken in dictionary order, not recency order.
        /// </summary>
        public void StartDownloads(Int32 uprLayer)
        {
            criticalSection.Enter();
            try
            {
                Int32 busyThreads = 0;
                if (tiles != null)
                {
                    foreach (KeyValuePair<string, DRAROVEL_WebTile> value in tiles)
                    {
                        if (value.Value.State == 1)
                            busyThreads++;
                    }
                }
                Int32 newThreads = Layer.sV0n.Count * Layer.nV3T - busyThreads;
                if (tiles != null)
                {
                    foreach (KeyValuePair<string, DRAROVEL_WebTile> value in tiles)
                    {
                        // This return is inside the try, so the finally still releases the lock.
                        if (newThreads <= 0)
                            return;

                        if ((uprLayer >= 0) && (uprLayer != value.Value.Level))
                            continue;

                        if (value.Value.State == 0)
                        {
                            newThreads--;
                            value.Value.StartDownload();
                        }
                        else
                        if (value.Value.State == 2)
                        {
                            newThreads--;
                            value.Value.StartDownload();
                        }
                    }
                }
            }
            finally
            {
                criticalSection.Leave();
            }
        }

        /// <summary>
        /// Puts every tile waiting for a retry back to State 0. RetryCount is kept, so earlier
        /// attempts still count toward the limit of four retries.
        /// </summary>
        public void ResetRetries()
        {
            criticalSection.Enter();
            try
            {
                if (tiles != null)
                {
                    foreach (KeyValuePair<string, DRAROVEL_WebTile> value in tiles)
                    {
                        if (value.Value.State == 2)
                            value.Value.State = 0;
                    }
                }
            }
            finally
            {
                criticalSection.Leave();
            }
        }

        /// <summary>
        /// Draws each finished, not yet drawn tile of level aUprLayer that overlaps aExtent into
        /// aData, and marks it drawn. It returns true when no tile in view is still in State 0 or
        /// 1. Otherwise it returns false and starts downloads for that level after the lock is
        /// released.
        /// </summary>
        public virtual bool getBitmapData(DRAROVEL_Extent aExtent, int[] aData, int aWidth, int aHeight, int aUprLayer)
        {
            criticalSection.Enter();
            bool UnGenerated;

            try
            {
                UnGenerated = true;
                DRAROVEL_Extent lExtent = aExtent;

                if (tiles != null)
                {
                    foreach (KeyValuePair<string, DRAROVEL_WebTile> pair in tiles)
                    {

                        DRAROVEL_WebTile obj = pair.Value;
                        if (obj.Level != aUprLayer)
                            continue;

                        if (!LorlaRel.RENNORIX.__Global.GisIsCommonExtent(obj.Extent, lExtent))
                            continue;

                        // Drawn tiles are skipped, so each tile is drawn once until ClearPending
                        // or RequestTile clears the flag.
                        if (obj.Drawn)
                            continue;

                        if (obj.State == 2)
                            continue;

                        if (obj.State == 4)
                            continue;

                        if (obj.State == 3)
                        {
                            if (!obj.Drawn)
                            {
                                if ((obj.TileLayer != null) && (obj.Visible))
                                {
                                    // The tile takes the parent layer's parameters but keeps its
                                    // own style, which the download thread set from the layer's
                                    // sV3S.
                                    String orgStyle = obj.TileLayer.Params.Style;
                                    obj.TileLayer.Params.Assign(obj.Layer.Params);
                                    obj.TileLayer.Params.Style = orgStyle;
                                    obj.TileLayer.CS = obj.Layer.CS;
                                    if (LorlaRel.RENNORIX.__Global.GisIsCommonExtent(aExtent, obj.TileLayer.Extent))
                                    {
                                        obj.TileLayer.ApplyAntialiasSettings(obj.Layer.Antialias, obj.Layer.AntialiasFilter);
                                        obj.TileLayer.AssignedParentLayerInternal( obj.Layer );
                                        obj.TileLayer.GetRawBitmap(aExtent, aData, aWidth, aHeight);
                                        // A single non-progressive tile is enough to make the
                                        // whole layer non-progressive.
                                        if (!obj.TileLayer.Progressive)
                                            obj.Layer.Progressive = false;
                                    }
                                }
                            }
                            obj.Drawn = true;
                        }
                        else
                            UnGenerated = false;
                    }
                }
                // When everything is settled, the method returns inside the try, so no downloads
                // are started.
                if (UnGenerated)
                    return UnGenerated;
            }
            finally
            {
                criticalSection.Leave();
            }
            this.StartDownloads(aUprLayer);

            return UnGenerated;
        }

        /// <summary>
        /// Starts pending downloads for the level first. It then asks each tile of that level whose
        /// extent holds the point and that has a layer, and stops at the first one that reports a
        /// hit. Returns false if none does.
        /// </summary>
        public bool Locate(DRAROVEL_Point aPt, ref DRAROVEL_Color aColor , ref double[] oValueField, ref Boolean oHasNoData, Int32 aUprLayer)
        {
            criticalSection.Enter();
            try
            {
                bool Result = false;
                this.StartDownloads(aUprLayer);

                if (tiles != null)
                {
                    foreach (KeyValuePair<string, DRAROVEL_WebTile> pair in tiles)
                    {
                        DRAROVEL_WebTile obj = pair.Value;
                        if (obj.Level != aUprLayer)
                            continue;

                        if (!LorlaRel.RENNORIX.__Global.GisIsPointInsideExtent( aPt, obj.Extent))
                            continue;

                        // tile not available at all, we cannot wait for it
                        if ((obj.State != 3) && (obj.State != 4))
                            continue;

                        if (obj.TileLayer == null)
                            continue;

                        Result = obj.TileLayer.Locate(aPt, ref aColor, ref oValueField, ref oHasNoData);

                        if (Result)
                            break;
                    }
                }
                return Result;
            }
            finally
            {
                criticalSection.Leave();
            }
        }
    }
}
