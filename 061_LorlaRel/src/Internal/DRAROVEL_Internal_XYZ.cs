/*
 * Keeps fetched tile data in memory, keyed by URL, for a web tiles layer held in owner, and can
 * mirror each tile to a file on disk. Each entry is stored in a dictionary for lookup and in a
 * doubly linked list ordered by use, with fFirst the newest and fLast the oldest, while
 * fItemsCount tracks the summed stream sizes. Add stores or replaces an entry and, when
 * owner.CacheDisk is set, writes it to disk with the data timestamp as the file's write time. Get
 * serves a fresh memory entry, otherwise tries the disk file, and then trims the oldest entries
 * until the total is at most MAX_MEMORY_SIZE. Both methods hold CachedImagesLock and read owner's
 * settings, so owner must be assigned before either is called.
 */
using System;
using System.Collections.Generic;
using System.IO;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using RTL = LorlaRel.RTL;
using RENNORIX = LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// Pairs a content type string with a format index.
    /// </summary>
    internal struct dataUrl
    {
        public string sContentType;
        public int iFormatIndex;

        public dataUrl(string content_type, int format_index)
        {
            sContentType = content_type;
            iFormatIndex = format_index;
        }
    }

    /// <summary>
    /// One cached tile. It owns DataStream and frees it when it is destroyed, and it is linked into
    /// LocalCache's use-ordered list through fNext and fPrev.
    /// </summary>
    internal class CacheItem : DRAROVEL_ObjectDisposable
    {
        public string URL;
        public string eTag;
        public System.IO.Stream DataStream;
        public string sMime;
        /// <summary>
        /// fTimeStamp is the data's own timestamp, which Get compares with its 60-second window;
        /// fCached is updated each time the entry is stored or served.
        /// </summary>
        public DateTime fTimeStamp;
        public DateTime fCached;
        public CacheItem fNext, fPrev;

        public CacheItem()
            : base()
        {
            eTag = "";
            DataStream = null;
            sMime = "";
            // Both stamps start at the creation time in UTC, and LocalCache overwrites them when
            // it fills the item.
            fTimeStamp = RTL.__Global.DateTimeToUTC(RTL.__Global.Now());
            fCached = RTL.__Global.DateTimeToUTC(RTL.__Global.Now());
            fNext = null;
            fPrev = null;
        }

        #region DRAROVEL_ObjectDisposable

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            object obj;

            obj = DataStream;
            RTL.__Global.FreeObject(ref obj);
            DataStream = (System.IO.Stream)obj;

            base.doDestroy();
        }

        #endregion DRAROVEL_ObjectDisposable
    }


    internal class LocalCache : DRAROVEL_ObjectDisposable
    {
        private const uint FILE_MODE_READ   = 0x0040 ; // open for reading, share deny none
        private const uint FILE_MODE_CREATE = 0xFF40 ; // create, share deny none
        private const long MAX_MEMORY_SIZE  = 20971520 ; // 20 MB

        /// <summary>
        /// fList and the linked list hold the same items; every insert and removal in Get and Add
        /// updates both while CachedImagesLock is held.
        /// </summary>
        internal TDictionary<string, CacheItem> fList;
        internal CacheItem fFirst;
        internal CacheItem fLast;
        /// <summary>
        /// Sum of DataStream.Size() over the cached entries, in bytes, compared with
        /// MAX_MEMORY_SIZE when Get trims.
        /// </summary>
        internal Int64 fItemsCount;
        internal TCriticalSection CachedImagesLock;

        public DRAROVEL_LayerWebTiles owner;

        /// <summary>
        /// Links item in at the head as the newest entry. The item must not already be in the list,
        /// so callers Remove it first when moving it; the first item inserted also becomes fLast.
        /// </summary>
        internal void MoveUpToTop(CacheItem item)
        {
            item.fPrev = null;
            item.fNext = fFirst;
            if (fFirst != null)
                fFirst.fPrev = item;
            fFirst = item;
            if (fLast == null)
                fLast = item;
        }

        /// <summary>
        /// Unlinks item by joining its neighbours, moving fFirst or fLast when item sat at an end.
        /// Item's own links are left unchanged and are reset by the next MoveUpToTop.
        /// </summary>
        internal void Remove(CacheItem item)
        {
            if (item.fPrev != null)
                item.fPrev.fNext = item.fNext;
            else
                fFirst = item.fNext;
            if (item.fNext != null)
                item.fNext.fPrev = item.fPrev;
            else
                fLast = item.fPrev;
        }

        #region DRAROVEL_ObjectDisposable

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            object obj;

            // Clear runs first so that each item and its stream are freed while fList still
            // exists.
            Clear();

            obj = fList;
            RTL.__Global.FreeObject(ref obj);
            fList = (TDictionary<string, CacheItem>)obj;

            obj = CachedImagesLock;
            RTL.__Global.FreeObject(ref obj);
            CachedImagesLock = (TCriticalSection)obj;
        }

        #endregion DRAROVEL_ObjectDisposable

        public LocalCache()
            : base()
        {
            fList = new TDictionary<string, CacheItem>();
            CachedImagesLock = new TCriticalSection();
        }

        /// <summary>
        /// Returns true with stream and mime set when url is cached and still fresh. The stream
        /// handed back is the cached object itself, still owned by the cache, so it is freed later
        /// when the entry is evicted or replaced.
        /// </summary>
        public bool Get(string url, string token, ref System.IO.Stream stream, ref string mime)
        {
            bool res;
            CacheItem lit;
            string sFile;
            System.DateTime dtRemove, cache_time;

            CachedImagesLock.Enter();
            cache_time = RTL.__Global.DateTimeToUTC(RTL.__Global.Now());
            // The freshness window is 60 seconds: at 12:00:00 UTC, entries stamped before 11:59:00
            // are stale unless owner.CacheAlways is set.
            dtRemove = cache_time.AddSeconds(-60);
            try
            {
                object obj;

                res = false;

                // The do-while(false) runs once and lets break jump straight to the size trim that
                // follows.
                do
                {
                    if (fList.TryGetValue(url, out lit))
                    {
                        // A hit moves the entry to the head, and because trimming takes from the
                        // tail, that entry is dropped last.
                        if (lit.fTimeStamp >= dtRemove || owner.CacheAlways)
                        {
                            res = true;
                            stream = lit.DataStream;
                            mime = lit.sMime;

                            lit.fCached = RTL.__Global.DateTimeToUTC(RTL.__Global.Now());
                            Remove(lit);
                            MoveUpToTop(lit);
                        }
                        else
                        {
                            // Stale entry: its size is deducted and it is unlinked and freed, so
                            // the call returns false with stream null and mime "EMPTY"; the disk
                            // copy is not looked at in this case.
                            fItemsCount -= lit.DataStream.Size();

                            fList.Remove(url);
                            stream = null;
                            mime = "EMPTY";
                            Remove(lit);

                            obj = lit;
                            RTL.__Global.FreeObject(ref obj);
                            lit = (CacheItem)obj;
                        }
                        break;
                    }
                    else if (owner.CacheDisk)
                    {
                        var dt = RTL.__Global.EncodeDateTime(1900, 1, 1, 0, 0, 0, 0);

                        // Builds the same path that Add writes: for url "3:5:7" it is
                        // CacheDiskFolder, CacheDiskTile, 3 and 5, then 7.tile, joined by the
                        // directory separator.
                        sFile =
                            owner.CacheDiskFolder +
                            new string(RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) +
                            owner.CacheDiskTile +
                            new string(RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) +
                            url.Replace(':', RENNORIX.__Global.GisEnvironmentInfo().DirSep) + ".tile"
                            ;

                        if (RTL.__Global.FileExists(sFile))
                        {
                            var fi = new System.IO.FileInfo(sFile);
                            // The file's write time is the data timestamp that Add stored, so disk
                            // tiles age by the same 60-second rule as memory entries.
                            dt = fi.LastWriteTime;
                            dt = RTL.__Global.DateTimeToUTC(dt);

                            if (dt >= dtRemove || owner.CacheAlways)
                            {
                                res = true;
                                {
                                    var fs = new DRAROVEL_FileStream(sFile, FILE_MODE_READ);
                                    try
                                    {
                                        // Copies the whole file into a MemoryStream, so the file
                                        // is released in the finally block and the cached stream
                                        // no longer depends on it.
                                        stream = new System.IO.MemoryStream();
                                        stream.CopyFrom(fs, fs.Size);
                                    }
                                    finally
                                    {
                                        obj = fs;
                                        RTL.__Global.FreeObject(ref obj);
                                        fs = (DRAROVEL_FileStream)obj;
                                    }
                                }


                                // The mime type is chosen from the tile source because none is
                                // stored on disk; for any other source, mime keeps the value it
                                // came in with.
                                switch (owner.Source)
                                {
                                    case DRAROVEL_WebTilesSource.Osm:
                                        mime = "image/jpg";
                                        break;
                                    case DRAROVEL_WebTilesSource.Bing:
                                        mime = "image/png";
                                        break;
                                    case DRAROVEL_WebTilesSource.QuadKeys:
                                        mime = "x-protobuf";
                                        break;
                                }

                                // The loaded tile becomes an ordinary memory entry, with the file
                                // time as its timestamp.
                                lit = new CacheItem();
                                lit.URL = url;
                                lit.eTag = token;
                                lit.DataStream = stream;
                                lit.sMime = mime;
                                lit.fTimeStamp = dt;
                                lit.fCached = RTL.__Global.DateTimeToUTC(RTL.__Global.Now());
                                if (stream != null)
                                    fItemsCount += stream.Size();

                                fList.Add(url, lit);
                                MoveUpToTop(lit);
                            }
                        }
                    }
                }
                while (false);

                // check older tiles
                while (fItemsCount > MAX_MEMORY_SIZE)
                {
                    // Stops if the list is empty, even when the counter is still above the limit.
                    if (fLast is null)
                        break;

                    // Takes the tail, the entry least recently served or added, until the total is
                    // at most 20971520 bytes.
                    lit = fLast;

                    fItemsCount -= lit.DataStream.Size();

                    fList.Remove(lit.URL);
                    Remove(lit);
                    obj = lit;
                    RTL.__Global.FreeObject(ref obj);
                    lit = (CacheItem)obj;
                }

            }
            finally
            {
                CachedImagesLock.Leave();
            }

            return res;
        }

        /// <summary>
        /// Stores stream under url, and any existing entry for url is first freed together with its
        /// old stream. The cache takes ownership of stream and frees it on replacement, eviction or
        /// Clear. Add never trims the cache; the size limit is applied only at the end of Get.
        /// </summary>
        public void Add(
            string url, string token, System.IO.Stream stream, string mime, System.DateTime dtTimeStamp)
        {
            CachedImagesLock.Enter();
            try
            {
                CacheItem lit;
                if (fList.TryGetValue(url, out lit))
                {
                    if (lit.DataStream != null)
                        fItemsCount -= lit.DataStream.Size();

                    fList.Remove(url);

                    Remove(lit);
                    object obj = lit;
                    RTL.__Global.FreeObject(ref obj);
                    lit = (CacheItem)obj;
                }
                {
                    lit = new CacheItem();
                    lit.URL = url;
                    lit.eTag = token;
                    lit.DataStream = stream;
                    lit.sMime = mime;
                    lit.fTimeStamp = dtTimeStamp;
                    lit.fCached = RTL.__Global.DateTimeToUTC(RTL.__Global.Now());
                    if (stream != null)
                        fItemsCount += stream.Size();

                    fList.Add(url, lit);
                    if (owner.CacheDisk)
                    {
                        var diskFolder = owner.CacheDiskFolder + new string(RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) + owner.CacheDiskTile ;
                        var tk = new DRAROVEL_Tokenizer();
                        try
                        {
                            // Splits url on ':'. For "3:5:7" the folder gains 3 and then 5, that
                            // folder is created, and the last part makes the file name 7.tile.
                            tk.Execute(url, new[]{ ':' });
                            if (tk.Result.Count > 0)
                                diskFolder += new string(RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) + tk.Result[0];
                            if (tk.Result.Count > 1) {
                                diskFolder += new string(RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) + tk.Result[1];
                                System.IO.Directory.CreateDirectory(diskFolder);
                            }
                            if (tk.Result.Count > 2)
                                diskFolder += new string(RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1) + tk.Result[2];
                        }
                        finally
                        {
                            object obj = tk;
                            RTL.__Global.FreeObject(ref obj);
                            tk = (DRAROVEL_Tokenizer)obj;
                        }

                        diskFolder += ".tile";

                        var fs = new DRAROVEL_FileStream(diskFolder, FILE_MODE_CREATE);
                        try
                        {
                            // Rewinds first, so the whole stream is written however far the caller
                            // had already read it.
                            stream.Position = 0;
                            fs.CopyFrom(stream, stream.Size());
                        }
                        finally
                        {
                            object obj = fs;
                            RTL.__Global.FreeObject(ref obj);
                            fs = (DRAROVEL_FileStream)obj;
                        }

                        // Stamps the file with dtTimeStamp so that Get can judge its age from the
                        // write time.
                        System.IO.File.SetLastWriteTimeUtc(diskFolder, dtTimeStamp);
                    }
                    // The new entry goes in at the head as the newest.
                    MoveUpToTop(lit);
                }
            }
            finally
            {
                CachedImagesLock.Leave();
            }
        }

        /// <summary>
        /// Frees every item, and with it each item's stream, then empties the dictionary and the
        /// list and zeroes the size counter. Clear takes no lock itself.
        /// </summary>
        public void Clear()
        {
            if (fList != null)
                foreach (var image in fList.Values)
                    RTL.__Global.FreeObjectNotNil(image);

            fList.Clear();

            fFirst = null;
            fLast = null;
            fItemsCount = 0;
        }
    }
}
