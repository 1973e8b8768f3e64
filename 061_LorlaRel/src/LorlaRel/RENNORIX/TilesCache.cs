/*
 * Keeps downloaded tile bytes in memory, keyed by tile Uid, with an optional copy on disk under
 * cachePath/cacheName. Each entry lives both in a dictionary and in a doubly linked list ordered
 * from most recently used (oFirstLRU) to least recently used (oLastLRU), and iCacheSize holds the
 * summed sizes of the entries' streams. GetUrl and PutUrl each run entirely under oLock, since
 * every T_thread calls them from its own thread. An entry owns its stream, and removing or
 * replacing the entry frees that stream.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.IO ;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
	internal class T_tilesCacheItem : DRAROVEL_ObjectDisposable
	{
		public string  Uid              ;

		public String  Url              ;
		public Stream  ContentStream    ;
		public String  ContentType      ;
		public DateTime ContentExpires  ;

		public DateTime LastAccess      ;
		public T_tilesCacheItem Prev    ;
		public T_tilesCacheItem Next    ;

		public T_tilesCacheItem()
		{
			Url = "";
			ContentStream = null ;
			ContentType = ""     ;
			// New items start with expiry and last access set to the current UTC time, and the
			// cache overwrites both.
			ContentExpires = LorlaRel.RTL.__Global.DateTimeToUTC( LorlaRel.RTL.__Global.Now() ) ;
			LastAccess     = LorlaRel.RTL.__Global.DateTimeToUTC( LorlaRel.RTL.__Global.Now() ) ;
			Prev = null ;
			Next = null;
		}

		protected internal override void doDestroy()
		{
			// The item owns ContentStream, so freeing the item frees the tile bytes too.
			LorlaRel.RTL.__Global.FreeObject(ref ContentStream);

			base.doDestroy();
		}
	}

	internal class T_tilesCache : DRAROVEL_ObjectDisposable
	{
		internal TDictionary<string, T_tilesCacheItem> oCacheItems ;
		internal T_tilesCacheItem oFirstLRU ;
		internal T_tilesCacheItem oLastLRU ;
		internal long iCacheSize ;
		internal TCriticalSection oLock ;
		public DRAROVEL_LayerWebTiles oParent ;

		/// <summary>
		/// Pushes the item onto the head of the list as most recently used. When the list was
		/// empty, the item also becomes the tail. The item must not already be linked.
		/// </summary>
		internal  void addLRU(
			T_tilesCacheItem _item
		)
		{
			_item.Prev = null;
			_item.Next = oFirstLRU;
			if ( oFirstLRU != null ) oFirstLRU.Prev = _item;
			oFirstLRU = _item ;
			if ( oLastLRU == null ) oLastLRU = _item;
		}

		/// <summary>
		/// Unlinks the item and moves the head or tail pointer when the item sat at an end. The
		/// item's own Prev and Next are left as they were, so it must either be re-added through
		/// addLRU, which resets them, or be dropped.
		/// </summary>
		internal  void removeLRU(
			T_tilesCacheItem _item
		)
		{
			if ( _item.Prev != null )
				_item.Prev.Next = _item.Next;
			else
				oFirstLRU = _item.Next ;

			if ( _item.Next != null )
				_item.Next.Prev = _item.Prev ;
			else
				oLastLRU = _item.Prev ;
		}

		protected internal override void doDestroy()
		{
			if ( oCacheItems != null )
			{
				// Frees every item, and with it each stream, before freeing the dictionary and the
				// lock.
				foreach (var o in oCacheItems)
				{
					LorlaRel.RTL.__Global.FreeObjectNotNil( o.Value ) ;
				}
			}
			LorlaRel.RTL.__Global.FreeObject(ref oCacheItems) ;
			LorlaRel.RTL.__Global.FreeObject(ref oLock) ;

			base.doDestroy();
		}

		public T_tilesCache()
			: base()
		{
			oCacheItems = new TDictionary<string, T_tilesCacheItem>() ;
			oLock = new TCriticalSection() ;
		}

		// Get cached tile, (false if not found)
		public bool GetUrl(
			string _uid,
			string _url,
			ref System.IO.Stream _stream,
			ref string _type
		)
		{
			oLock.Enter() ;

			try {
				bool res = false ;
				// An entry still counts as fresh for up to 60 seconds after its expiry. An entry
				// that expired 30 seconds ago is returned, while one that expired 90 seconds ago
				// is dropped. expirationsDisabled skips this check.
				float TolExpires = 60 ; // seconds
				DateTime now = LorlaRel.RTL.__Global.DateTimeToUTC(LorlaRel.RTL.__Global.Now());
				DateTime earliestExpiry = now.AddSeconds(-TolExpires);

				// Check in-memory cache
				T_tilesCacheItem Result;
				if ( oCacheItems.TryGetValue( _uid, out Result ) )
				{
					if ( (Result.ContentExpires >= earliestExpiry) || oParent.expirationsDisabled )
					{
						// Found it and still alive -> Return content
						res   = true;
						_stream = Result.ContentStream;
						_type   = Result.ContentType;
						Result.LastAccess = LorlaRel.RTL.__Global.DateTimeToUTC(LorlaRel.RTL.__Global.Now());

						// Moving the hit to the head puts it last in line for the eviction below.
						removeLRU( Result ) ;
						addLRU( Result ) ;
					}
					else
					{
						// Found, but expired -> Tile (content) will be re-downloaded
						iCacheSize -= TStreamExtender.Size(Result.ContentStream ) ;
						oCacheItems.Remove(_uid);
						_stream  = null;
						// An expired entry is removed and freed. The caller gets a null stream
						// with type "EMPTY", and the false result marks the lookup as a miss.
						_type    = "EMPTY";

						removeLRU(Result) ;
						LorlaRel.RTL.__Global.FreeObject(ref Result) ;
					}
				}
				else if (oParent.fileCache)
				{
					// Not in-memory, check file-cache

					DateTime creationDate = LorlaRel.RTL.__Global.EncodeDateTime(1900,1,1,0,0,0,0) ;
					// The file path is cachePath, then cacheName, then the Uid with each ':'
					// turned into a directory separator, plus ".tile". With '/' as the separator,
					// Uid "5:10:7" becomes cachePath/cacheName/5/10/7.tile.
					string path = oParent.cachePath + new string(__Global.GisEnvironmentInfo().DirSep,1) + oParent.cacheName ;
					path += new string(__Global.GisEnvironmentInfo().DirSep,1) ;
					path += _uid.Replace(':', __Global.GisEnvironmentInfo().DirSep) ;
					path += ".tile" ;
					if (LorlaRel.RTL.__Global.FileExists(path))
					{
						FileInfo fi = new FileInfo(path);
						// PutUrl stamps each file's last write time with its expiry, so that time
						// is read back here as the expiry and checked with the same 60-second
						// tolerance.
						creationDate = fi.LastWriteTime ;
						creationDate = LorlaRel.RTL.__Global.DateTimeToUTC(creationDate) ;
						if ( (creationDate >= earliestExpiry) || oParent.expirationsDisabled )
						{
							// Found in file-cache and still alive -> Return content and also keep it in memory

							res = true ;
							using( DRAROVEL_FileStream fs = new DRAROVEL_FileStream(path, 0x0040u))
							{
								// The file is copied into a fresh memory stream, which then
								// becomes the content of a new in-memory entry, so the returned
								// stream is owned by the cache.
								_stream = new System.IO.MemoryStream();
								TStreamExtender.CopyFrom(_stream, fs, fs.Size);
							}
							switch ((DRAROVEL_TilesServerFormat)oParent.imgFormat)
							{
								case DRAROVEL_TilesServerFormat.Jpg: _type = "image/jpg" ; break;
								case DRAROVEL_TilesServerFormat.Png: _type = "image/png";  break;
								default: _type = "x-protobuf"; break;
							}

							Result = new T_tilesCacheItem();
							Result.Uid = _uid;
							Result.Url = _url;
							Result.ContentStream = _stream;
							Result.ContentType = _type;
							Result.ContentExpires = creationDate;
							Result.LastAccess = LorlaRel.RTL.__Global.DateTimeToUTC(LorlaRel.RTL.__Global.Now());

							if ( _stream != null ) iCacheSize += TStreamExtender.Size( _stream ) ;

							oCacheItems.Add( _uid, Result ) ;
							addLRU( Result ) ;
						}
					}
				}


				// Housekeeping of memory cache
				while ( iCacheSize > 10485760 )
				{
					// Eviction runs at the end of every lookup, not in PutUrl. Least recently used
					// entries are freed from the tail until the summed stream sizes drop to
					// 10485760 or below, or until the list is empty.
					if (oLastLRU == null) break ;
					Result = oLastLRU ;

					iCacheSize -= TStreamExtender.Size( Result.ContentStream ) ;
					oCacheItems.Remove(Result.Uid);

					removeLRU(Result);
					LorlaRel.RTL.__Global.FreeObject(ref Result);
					Result = null;
				}

				return res;
			}
			finally
			{
				oLock.Leave() ;
			}
		}

		// Write content to cache
		public void PutUrl(
			string _uid,
			string _url,
			Stream _stream,
			string _type,
			DateTime _expires
		)
		{
			oLock.Enter() ;

			try {
				T_tilesCacheItem Result;

				// When the Uid is already cached, the old item is dropped and the new content
				// takes its place.
				if (oCacheItems.TryGetValue(_uid, out Result))
				{
					// delete (old) in-memory item
					if (Result.ContentStream != null) iCacheSize -= TStreamExtender.Size(Result.ContentStream) ;
					// The old entry is dropped from the dictionary, from the LRU list and from
					// memory, which also frees its stream.
					oCacheItems.Remove(_uid);
					removeLRU(Result);
					LorlaRel.RTL.__Global.FreeObject(ref Result);
					Result = null ;
				}
				{
					Result = new T_tilesCacheItem() ;
					Result.Uid = _uid;
					Result.Url = _url;
					// The new entry takes ownership of _stream, which is freed when the entry is
					// later replaced, expired or evicted.
					Result.ContentStream = _stream;
					Result.ContentType = _type;
					Result.ContentExpires = _expires;
					Result.LastAccess = LorlaRel.RTL.__Global.DateTimeToUTC(LorlaRel.RTL.__Global.Now());
					if (_stream != null) iCacheSize += TStreamExtender.Size(_stream);
					oCacheItems.Add(_uid, Result);

					if ( oParent.fileCache)
					{
						string path = oParent.cachePath + new string(__Global.GisEnvironmentInfo().DirSep,1) + oParent.cacheName ;

						DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
						try
						{
							// The Uid is split on ':' and up to three parts become directory and
							// file names. The directory through the second part is created only
							// when a second part exists, so "5:10:7" creates
							// cachePath/cacheName/5/10 and writes 7.tile inside it.
							tkn.Execute(_uid, ':') ;
							if ( tkn.Result.Count > 0 )
								path += new string(__Global.GisEnvironmentInfo().DirSep,1) + tkn.Result[0] ;
							if ( tkn.Result.Count > 1 )
							{
								path += new string(__Global.GisEnvironmentInfo().DirSep,1) + tkn.Result[1] ;
								Directory.CreateDirectory( path ) ;
							}
							if ( tkn.Result.Count > 2 )
								path += new string(__Global.GisEnvironmentInfo().DirSep,1) + tkn.Result[2] ;
						}
						finally
						{
							LorlaRel.RTL.__Global.FreeObject( ref tkn ) ;
						}

						path += ".tile" ;

						using (DRAROVEL_FileStream fs = new DRAROVEL_FileStream( path, 0xFF40u ))
						{
							// The stream is rewound so the whole tile is written, whatever
							// position the caller left it at.
							_stream.Position = 0 ;
							TStreamExtender.CopyFrom(fs, _stream, TStreamExtender.Size( _stream ) );
						}

						// The file's last write time is set to the expiry, and GetUrl reads that
						// time back as the disk copy's expiry.
						File.SetLastWriteTimeUtc(path, _expires) ;

					}

					addLRU(Result);
				}
			}
			finally
			{
				oLock.Leave() ;
			}
		}

	}
}
