/*
 * Turns one requested tile into a drawable layer on a background thread. StartDownload sets State
 * 1 and starts a self-freeing thread. Execute then either re-renders the existing vector layer, or
 * gets data from the cache, from SQLite or over HTTP, builds a layer matching the content type,
 * opens it and adds fresh data to the cache. The thread finishes by setting State 2 to ask for a
 * retry, 3 when done (with or without a layer) or 4 on failure. The WebTileManager reads these
 * values to schedule further downloads and to draw.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.IO;

namespace Internal
{
    /// <summary>
    /// One requested tile: its position (Level, X, Y, Extent, Zoom), request and uid, the layer
    /// built from its data, its State and retry count, its draw flags, and the Prev/Next links for
    /// the manager's recency list.
    /// </summary>
    internal class DRAROVEL_WebTile : DRAROVEL_ObjectDisposable
    {
        internal DRAROVEL_LayerWebTiles Layer;
        internal DRAROVEL_LayerPixel TileLayer;

        internal DRAROVEL_Extent       Extent;
        internal int        Zoom ;
        internal int        Level ;
        internal int        X ;
        internal int        Y ;
        internal string     Uid ;
        internal string     Request ;
        internal int        State ;
        internal int        RetryCount;
        internal bool   Drawn ;
        internal bool		Visible ;
        internal bool       RenderOnly;

        internal DRAROVEL_WebTile Prev;
        internal DRAROVEL_WebTile Next;

        protected internal override void doDestroy()
        {
            DRAROVEL_WebTilesHelper.FreeObject( ref TileLayer );
            base.doDestroy();
        }
        
        public DRAROVEL_WebTile() {
            RetryCount = 0;
        }

        public void StartDownload()
        {
            // State 1 is set before the thread starts, so the manager already counts this tile as
            // running. Trim skips it and doDestroy waits for it.
            State = 1;
            // The thread is created suspended so that Tile is assigned before Execute runs.
            // FreeOnTerminate lets the thread free itself when Execute ends.
            DRAROVEL_WebTileDownloadThread wt = new DRAROVEL_WebTileDownloadThread(true);
            wt.Tile = this;
            wt.FreeOnTerminate = true;
            wt.Start();
        }

    }
}


namespace Internal
{
    internal class DRAROVEL_WebTileDownloadThread : TThread
    {
        internal DRAROVEL_WebTile Tile;

        const int RETRY_DELAY = 500;

        public DRAROVEL_WebTileDownloadThread(bool aCreateSuspended) : base(aCreateSuspended)
        {
        }

        protected internal override void Execute()
        {
            // True once oData belongs to the cache. The outer finally frees oData only while this
            // is false, so every early return drops any stream the cache did not take.
            bool cacheAssigned = false;

            Stream oData = null;

            try
            {
                // RequestTile sets RenderOnly when an existing vector tile is needed at another
                // zoom, so the data already in TileLayer is redrawn without fetching.
                if (Tile.RenderOnly)
                {
                    if (Tile.TileLayer is DRAROVEL_LayerMVTPixel)
                        (Tile.TileLayer as DRAROVEL_LayerMVTPixel).RenderSize(Tile.Zoom, Tile.Layer.yV3P);
                    Tile.State = 3;
                    return;
                }

                bool fromCache = false;

                String lContentType = null;

                DRAROVEL_HttpResponse resp = new DRAROVEL_HttpResponse();

                try
                {
                    // The cache key is the uid. A hit returns the cache's own stream, which is
                    // rewound so reading starts at its first byte.
                    if ((Tile.Layer.AV3q as DRAROVEL_WebTileCache).TryGetTile(
                            Tile.Uid,
                            Tile.Layer.QV35 + Tile.Request,
                            ref oData,
                            ref lContentType)
                        )
                    {
                        fromCache    = true;
                        cacheAssigned  = true;
                        oData.Position = 0;
                    }
                    else
                    {
                        fromCache = false;
                        // When wV31 is set, the tile comes from SQLite instead of HTTP:
                        // Tile.Request is run as the query, and the first row's tile_data blob is
                        // the tile.
                        if (Tile.Layer.wV31)
                        {
                            oData = null;
                            DRAROVEL_DbSqlite db = new DRAROVEL_DbSqlite();
                            try
                            {
                                db.InitializeProvider();
                                db.sqlInitialize(Tile.Layer.mV3c, Tile.Layer.mV3c);
                                db.sqlConnect(db.sqlBaseFolder(Tile.Layer), Tile.Layer.mV3c);
                                db.sqlQueryOpen(Tile.Request, 0);
                                try
                                {
                                    if (!db.sqlQueryEof(0))
                                    {
                                        oData = db.sqlQueryGetBlob("tile_data", 0);
                                    }
                                    else
                                    {
                                        // With no row, the tile is finished without a layer. The
                                        // return still passes through both finally blocks, which
                                        // close the query and free db.
                                        Tile.State = 3;
                                        return;
                                    }
                                }
                                finally
                                {
                                    db.sqlQueryClose(0);
                                }
                            }
                            finally 
                            {
                                DRAROVEL_WebTilesHelper.FreeObject(ref db);
                            }

                            lContentType = "";
                            switch (Tile.Layer.oV02)
                            {
                                case 0:
                                    lContentType = "image/jpg";
                                    break;
                                case 1:
                                    lContentType = "image/png";
                                    break;
                                case 2:
                                    lContentType = "x-protobuf";
                                    break;
                            }
                        }
                        else
                        {
                            // When OV08 is set, a tile missing from the cache is finished without
                            // any network request.
                            if ((Tile.Layer.OV08))
                            {
                                Tile.State = 3;
                                return;
                            }

                            oData = new MemoryStream();
                            lContentType = "";
                            resp = DRAROVEL_WebUtils.HttpFetch(Tile.Layer.QV35 + Tile.Request,
                                                            oData,
                                                            null,
                                                            true,
                                                            Tile.Layer.hV3p,
                                                            Tile.Layer.TV0Q,
                                                            Tile.Layer.cV0K,
                                                            Tile.Layer.cV0z,
                                                            Tile.Layer.MV3b,
                                                            true);

                            // A retry sets State 2, which makes StartDownloads start the tile
                            // again, after a 500 ms pause here. RetryCount takes the values 0 to 3
                            // on retries, so a tile gets at most five attempts before it is
                            // finished with State 3.
                            if (resp.Status == 2)
                            {
                                if (Tile.RetryCount >= 4)
                                {
                                    Tile.State = 3;
                                    return;
                                }
                                Tile.State = 2;
                                LorlaRel.RTL.__Global.Sleep(RETRY_DELAY);
                                Tile.RetryCount = Tile.RetryCount + 1;
                                return;
                            }

                            // Statuses 3, 503, 504 and any other non-200 value finish the tile at
                            // once without a layer.
                            if (resp.Status == 3)
                            {
                                Tile.State = 3;
                                return;
                            }

                            if (resp.Status == 503)
                            {
                                Tile.State = 3;
                                return;
                            }

                            if (resp.Status == 504)
                            {
                                Tile.State = 3;
                                return;
                            }

                            if (resp.Status == 404)
                            {
                                // A 404 for a request without "://" is final; only requests
                                // containing "://" are retried.
                                if (LorlaRel.RTL.__Global.Pos("://", Tile.Request) < 0)
                                {
                                    Tile.State = 3;
                                    return;
                                }

                                if (Tile.RetryCount >= 4)
                                {
                                    Tile.State = 3;
                                    return;
                                }
                                Tile.State = 2;
                                LorlaRel.RTL.__Global.Sleep(RETRY_DELAY);
                                Tile.RetryCount = Tile.RetryCount + 1;
                                return;
                            }

                            if (resp.Status == 200)
                                lContentType = resp.ContentType;
                            else 
                                if (resp.Status != 200)
                                {
                                    Tile.State = 3;
                                    return;
                                }
                        }
                    }
                }
                catch (System.Exception)
                {
                    // Any exception while reading from the cache, the database or the network
                    // marks the tile as failed; the outer finally frees whatever oData holds.
                    Tile.State = 4;
                    return;
                }

                if (Tile.Layer == null)
                    return;

                // The decoded content type picks the layer class. A type that is not mapped marks
                // the tile as failed and lets the finally free the data.
                switch ( LorlaRel.RENNORIX.__Global.DecodeContentType(lContentType, true) )
                {
                    case DRAROVEL_ContentType.PNG:
                        Tile.TileLayer = new DRAROVEL_LayerPNG();
                        break;
                    case DRAROVEL_ContentType.JPG:
                        Tile.TileLayer = new DRAROVEL_LayerJPG();
                        break;
                    case DRAROVEL_ContentType.VecTile:
                        Tile.TileLayer = new DRAROVEL_LayerMVTPixel( Tile.Level );
                        break;
                    default:
                        Tile.State = 4;
                        return;
                }

                if( Tile.Layer.Viewer != null )
                    Tile.TileLayer.BitmapFactory = ( Tile.Layer.Viewer.Ref.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract ).BitmapFactory ;
                
                try
                {
                    
                        // The data is opened into the tile layer only when tV0w is false.
                        if (!Tile.Layer.tV0w)
                        {
                            Tile.TileLayer.Stream = oData;
                            Tile.TileLayer.Caption = LorlaRel.RTL.__Global.Format("%d-%d-%d", Tile.Level, Tile.X, Tile.Y);
                            Tile.TileLayer.Extent = Tile.Extent;
                            Tile.TileLayer.Params.Style = Tile.Layer.sV3S;
                            Tile.TileLayer.Open();
                            // Extent is assigned again after Open, so the tile layer ends with the
                            // tile's own extent whatever Open set.
                            Tile.TileLayer.Extent = Tile.Extent;
                            Tile.TileLayer.Viewer = Tile.Layer.Viewer;

                            if (Tile.TileLayer is DRAROVEL_LayerMVTPixel)
                                (Tile.TileLayer as DRAROVEL_LayerMVTPixel).RenderSize(Tile.Zoom, Tile.Layer.yV3P);

                            Tile.State = 3;
                        }
                }
                catch (System.Exception)
                {
                    // Unlike the HTTP retries there is no pause here. The data is freed by the
                    // outer finally, so a retry fetches it again.
                    DRAROVEL_WebTilesHelper.FreeObject(ref Tile.TileLayer);
                    // A tile that fails to open is marked for retry; after four retries it is
                    // marked as failed.
                    if (Tile.RetryCount >= 4)
                    {
                        Tile.State = 4;
                        return;
                    }
                    Tile.State = 2;
                    Tile.RetryCount = Tile.RetryCount + 1;
                    return;
                }

                if (!fromCache)
                {
                    // cacheAssigned is set before AddTile, so the stream, now used by both the
                    // tile layer and the cache, is not freed here. For SQLite tiles resp is still
                    // the object created before the fetch, and its ContentExpires is what the
                    // cache stores.
                    cacheAssigned = true;
                    (Tile.Layer.AV3q as DRAROVEL_WebTileCache).AddTile(Tile.Uid, Tile.Layer.QV35 + Tile.Request, oData, lContentType, resp.ContentExpires);
                }

            }
            finally
            {
                if (!cacheAssigned)
                    DRAROVEL_WebTilesHelper.FreeObject(ref oData);
            }
        }

    }
}
