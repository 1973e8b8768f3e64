/*
 * Keeps tile streams in memory, keyed by uid, with an optional copy on disk. Each item sits both
 * in the items dictionary and in a doubly linked recency list that runs from newest to oldest;
 * addFirst and unlink maintain that list. TryGetTile and AddTile hold criticalSection while they
 * change the dictionary, the list and totalSize together. TryGetTile serves memory hits, drops
 * items more than 60 seconds past their expiry, then falls back to the disk copy, and finally
 * evicts from the oldest end. The cache owns each item's Data stream and frees it together with
 * the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.IO;

namespace Internal
{
    internal static class DRAROVEL_WebTilesHelper
    {
        /// <summary>
        /// Boxes the typed reference so it can be passed to the RTL FreeObject, which takes a ref
        /// object. It then casts whatever that call left in the variable back into the caller's
        /// typed field or local.
        /// </summary>
        public static void FreeObject<T>(ref T aObject) where T : class
        {
            object obj = aObject;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            aObject = (T)obj;
        }
    }

    /// <summary>
    /// One cached tile: its stream, content type, and expiry and last access in UTC, plus Prev/Next
    /// links used by the owning cache's recency list.
    /// </summary>
    internal class DRAROVEL_WebTileCacheItem : DRAROVEL_ObjectDisposable
    {
        public DRAROVEL_WebTileCacheItem()
        {
            CacheId = "";
            Data = null;
            ContentType = "";
            Expires = LorlaRel.RTL.__Global.DateTimeToUTC(LorlaRel.RTL.__Global.Now());
            LastAccess = LorlaRel.RTL.__Global.DateTimeToUTC(LorlaRel.RTL.__Global.Now());
            Prev = null;
            Next = null;
        }
        protected internal override void doDestroy()
        {
            // The item owns Data, so freeing an item also frees its stream.
            DRAROVEL_WebTilesHelper.FreeObject(ref Data);
            base.doDestroy();
        }
        public string Uid;
        public string CacheId;
        public Stream Data;
        public string ContentType;
        public DateTime Expires;
        public DateTime LastAccess;
        public DRAROVEL_WebTileCacheItem Prev;
        public DRAROVEL_WebTileCacheItem Next;
    }

    internal class DRAROVEL_WebTileCache : DRAROVEL_ObjectDisposable
    {
        private const int FILE_MODE_OPEN_SHARED = 64;
        private const int FILE_MODE_CREATE_SHARED = 65344;

        /// <summary>
        /// Every cached item is in both this dictionary and the recency list. Each removal must
        /// update both of them and totalSize.
        /// </summary>
        internal TDictionary<string, DRAROVEL_WebTileCacheItem> items;
        internal DRAROVEL_WebTileCacheItem newest;
        internal DRAROVEL_WebTileCacheItem oldest;
        /// <summary>
        /// Sum in bytes of the Data sizes of all items in memory. It is adjusted on every add and
        /// remove, and TryGetTile checks it against the eviction cap.
        /// </summary>
        internal Int64 totalSize;
        internal TCriticalSection criticalSection;
        public DRAROVEL_LayerWebTiles Layer;

        /// <summary>
        /// Pushes e onto the newest end and overwrites its old links, so e must not already be in
        /// the list. Example: with list A…B, addFirst(C) gives C, A, …, B; on an empty list C
        /// becomes both newest and oldest.
        /// </summary>
        internal void addFirst (DRAROVEL_WebTileCacheItem e)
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
        /// Joins e's neighbours; when e is at an end, newest or oldest moves to its neighbour. e
        /// keeps its stale Prev/Next, so it may be re-added only through addFirst, which resets
        /// them.
        /// </summary>
        internal void unlink (DRAROVEL_WebTileCacheItem e)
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

        protected internal override void doDestroy()
        {
            Clear();
            DRAROVEL_WebTilesHelper.FreeObject(ref items);
            DRAROVEL_WebTilesHelper.FreeObject(ref criticalSection);
        }

        public DRAROVEL_WebTileCache()
        {
            items = new TDictionary<string, DRAROVEL_WebTileCacheItem>();
            criticalSection = new TCriticalSection();
        }

        /// <summary>
        /// A memory hit returns the cache's own stream, which stays owned by the cache. A disk hit
        /// returns a new MemoryStream that is also handed to the cache. A miss returns false and
        /// leaves oData untouched; a stale hit returns false with null data and "EMPTY".
        /// </summary>
        public bool TryGetTile(string aUid, string aCacheId, ref Stream oData, ref string oContentType)
        {
            bool Result = false;

            criticalSection.Enter();
            try
            {
                DateTime now = LorlaRel.RTL.__Global.DateTimeToUTC(LorlaRel.RTL.__Global.Now());
                // Items count as fresh until 60 seconds after their expiry. Example: an item that
                // expired 45 s ago still satisfies Expires >= now−60 s and is a hit. One that
                // expired 90 s ago fails the test and is removed.
                DateTime lastCacheExpire = now.AddSeconds(-60);

                DRAROVEL_WebTileCacheItem item;
                if (items.TryGetValue(aUid, out item))
                {
                    if ( ( item.Expires >= lastCacheExpire ) || ( Layer.expirationsDisabled ) )
                    {
                        Result = true;
                        oData = item.Data;
                        oContentType = item.ContentType;
                        item.LastAccess = LorlaRel.RTL.__Global.DateTimeToUTC(LorlaRel.RTL.__Global.Now());
                        unlink(item);
                        addFirst(item);
                    }
                    else
                    {
                        // For a stale item, its size, dictionary entry and list links are all
                        // removed before the item and its stream are freed, so oData is set to
                        // null rather than to the freed stream.
                        totalSize -= item.Data.Size();
                        items.Remove(aUid);								// forced remove if too old
                        oData = null;
                        oContentType = "EMPTY";
                        unlink(item);
                        DRAROVEL_WebTilesHelper.FreeObject(ref item);
                    }
                }
                else
                {
                    // try take from disk
                    if (Layer.fileCache)
                    {
                        DateTime LastWriteTimeUTC = LorlaRel.RTL.__Global.EncodeDateTime(1900, 1, 1, 0, 0, 0, 0);
                        // The disk path is cachePath, then cacheName, then the uid with every ':'
                        // turned into a directory separator, plus ".tile". Example: uid "5:10:12"
                        // maps to cachePath/cacheName/5/10/12.tile.
                        String cachedFileName = Layer.cachePath + new String(LorlaRel.RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) + Layer.cacheName + new String(LorlaRel.RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) +
                            aUid.Replace((char)':', LorlaRel.RENNORIX.__Global.GisEnvironmentInfo().DirSep) + ".tile";
                        if (LorlaRel.RTL.__Global.FileExists(cachedFileName))
                        {
                            System.IO.FileInfo fi = new System.IO.FileInfo(cachedFileName);
                            // AddTile stores the tile's expiry as the file's write time, so the
                            // time read back here acts as the expiry. It is converted to UTC and
                            // put through the same 60-second test as memory items.
                            LastWriteTimeUTC = fi.LastWriteTime;
                            LastWriteTimeUTC = LorlaRel.RTL.__Global.DateTimeToUTC(LastWriteTimeUTC);
                            if ((LastWriteTimeUTC >= lastCacheExpire) || (Layer.expirationsDisabled))
                            {
                                Result = true;
                                DRAROVEL_FileStream fs = new DRAROVEL_FileStream(cachedFileName, FILE_MODE_OPEN_SHARED);
                                try
                                {
                                    oData = new MemoryStream();
                                    ((Stream)oData).CopyFrom(fs, fs.Size);
                                }
                                finally
                                {
                                    DRAROVEL_WebTilesHelper.FreeObject(ref fs);
                                }
                                // The content type follows the layer's imgFormat; any other value
                                // leaves oContentType as the caller passed it.
                                switch (Layer.imgFormat)
                                {
                                    case 0:
                                        oContentType = "image/jpg";
                                        break;
                                    case 1:
                                        oContentType = "image/png";
                                        break;
                                    case 2:
                                        oContentType = "x-protobuf";
                                        break;
                                }
                                // A disk hit is promoted into memory with the file time as its
                                // expiry, so later requests for it skip the disk.
                                item = new DRAROVEL_WebTileCacheItem();
                                item.Uid = aUid;
                                item.CacheId = aCacheId;
                                item.Data = oData;
                                item.ContentType = oContentType;
                                item.Expires = LastWriteTimeUTC;
                                item.LastAccess = LorlaRel.RTL.__Global.DateTimeToUTC(LorlaRel.RTL.__Global.Now());

                                if (oData != null)
                                    totalSize += oData.Size();
                                items.Add(aUid, item);
                                addFirst(item);
                            }
                        }
                    }
                }
                // This is a cap on total bytes in memory: 10485760 = 10 × 1024 × 1024. Items are
                // evicted from the oldest end until the total is at or below the cap. The loop
                // runs after every lookup, hit or miss, and AddTile does not trim, so an overshoot
                // from AddTile is removed on the next lookup.
                while (totalSize > 10485760)
                {
                    if (oldest == null)
                        break;

                    item = oldest;
                    totalSize -= item.Data.Size();
                    items.Remove(item.Uid);
                    unlink(item);
                    DRAROVEL_WebTilesHelper.FreeObject(ref item);
                }
            }
            finally
            {
                criticalSection.Leave();
            }
            return Result;
        }

        /// <summary>
        /// Adds a freshly downloaded tile to memory and, when disk caching is on, writes it to disk
        /// with the expiry as the file time. If the uid is already cached, the old item is
        /// replaced.
        /// </summary>
        public void AddTile(string aUid, string aCacheId, Stream aData, string aContentType, DateTime aContentExpires)
        {
            criticalSection.Enter();
            try
            {
                DRAROVEL_WebTileCacheItem item;
                if (items.TryGetValue(aUid, out item))
                {
                    // this function should normally not be called for a cached tile, but just in case
                    if (item.Data != null)
                        totalSize -= item.Data.Size();
                    items.Remove(aUid);
                    unlink(item);
                    DRAROVEL_WebTilesHelper.FreeObject(ref item);
                }
                {
                    item = new DRAROVEL_WebTileCacheItem();
                    item.Uid = aUid;
                    item.CacheId = aCacheId;
                    // The cache takes ownership of aData from here on.
                    item.Data = aData;
                    item.ContentType = aContentType;
                    item.Expires = aContentExpires;
                    item.LastAccess = LorlaRel.RTL.__Global.DateTimeToUTC(LorlaRel.RTL.__Global.Now());

                    if (aData != null)
                        totalSize += aData.Size();
                    items.Add(aUid, item);

                    // caching to disk
                    if (this.Layer.fileCache)
                    {
                        // Builds the same layout that TryGetTile reads, using the first three
                        // ':'-separated parts of the uid. Example: "5:10:12" makes the directory
                        // cachePath/cacheName/5/10, including any missing parents, and writes
                        // 12.tile inside it.
                        string cachedFileName = Layer.cachePath + new String(LorlaRel.RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) + Layer.cacheName;
                        DRAROVEL_Tokenizer tk = new DRAROVEL_Tokenizer();
                        try
                        {
                            tk.Execute(aUid, new char[] { ':' });
                            if (tk.Result.Count > 0)
                                cachedFileName += new String(LorlaRel.RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) + tk.Result[0];
                            if (tk.Result.Count > 1)
                            {
                                cachedFileName += new String(LorlaRel.RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) + tk.Result[1];
                                Directory.CreateDirectory(cachedFileName);
                            }
                            if (tk.Result.Count > 2)
                                cachedFileName += new String(LorlaRel.RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) + tk.Result[2];
                        }
                        finally
                        {
                            DRAROVEL_WebTilesHelper.FreeObject( ref tk );
                        }
                        cachedFileName += ".tile";

                        DRAROVEL_FileStream fs = new DRAROVEL_FileStream(cachedFileName, FILE_MODE_CREATE_SHARED);
                        try
                        {
                            // Rewinds aData so that the copy of aData.Size() bytes starts at its
                            // first byte.
                            aData.Position = 0;
                            fs.CopyFrom(aData, aData.Size());
                        }
                        finally
                        {
                            DRAROVEL_WebTilesHelper.FreeObject(ref fs);
                        }
                        // Set once the file stream has been freed; TryGetTile reads this write
                        // time back as the tile's expiry.
                        File.SetLastWriteTimeUtc(cachedFileName, aContentExpires);
                    }

                    addFirst(item);
                }
            }
            finally
            {
                criticalSection.Leave();
            }
        }

        /// <summary>
        /// Frees every item and therefore its stream, then resets the dictionary, the list ends and
        /// the byte count. Clear takes no lock itself.
        /// </summary>
        public void Clear()
        {
            if (items != null)
            {
                foreach (DRAROVEL_WebTileCacheItem bitmap in items.Values)
                    LorlaRel.RTL.__Global.FreeObjectNotNil(bitmap);
            }
            items.Clear();
            newest = null;
            oldest = null;
            totalSize = 0;
        }
        
    }
}
