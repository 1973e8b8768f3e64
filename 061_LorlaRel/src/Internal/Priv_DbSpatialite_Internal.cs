/*
 * Keeps recently used raster tiles of a georaster layer in memory, most recently used first.
 * StoreTile copies one band's cells from the layer into a CachedTile keyed by factor, position and
 * band, and evicts the last tile once the limit is reached. LoadTile copies a matching tile back
 * into the layer and moves it to the front.
 */
namespace Internal {
	using System;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;
	
	#pragma warning disable 1591

	/// <summary>
	/// Cached raster tile.
	/// </summary>
	internal class CachedTile : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

		/// <summary>
		/// The four scope fields together form the key LoadTile and StoreTile compare.
		/// </summary>
		public int ScopeFactor ;
		public System.Drawing.Point ScopePos ;
		public int ScopeBand ;
		public LorlaRel.RENNORIX.DRAROVEL_MemoryStream Buffer ;

		protected internal override void doDestroy() {
			object stream = Buffer ;
			LorlaRel.RTL.__Global.FreeObject( ref stream ) ;
			Buffer = ( LorlaRel.RENNORIX.DRAROVEL_MemoryStream )stream ;
			base.doDestroy() ;
		}
		public CachedTile()
			:base() {
			Buffer = new LorlaRel.RENNORIX.DRAROVEL_MemoryStream() ;
			ScopePos = new System.Drawing.Point() ;
		}
	}

	/// <summary>
	/// Cache of raster tiles of a georaster layer.
	/// </summary>
	internal class TileCache : LorlaRel.RTL.TListEx {

		/// <summary>
		/// setTileLimit clamps negatives to 0 and trims the list down to this count.
		/// </summary>
		private int tileLimit ;
		private LorlaRel.RENNORIX.DRAROVEL_FileGeoraster layer ;

		internal void setTileLimit(
							int count
						  ) {

			if ( count < 0 )
				tileLimit = 0 ;
			else
				tileLimit = count;

			// Trims from the tail: with 20 tiles and a limit of 15, need starts at 19 and min
			// becomes 14, so indexes 19 down to 15 are freed and deleted, leaving 15.
			int need = Count - 1 ;
			int min  = TileLimit;
			if ( need >= min ) {
				min-- ;
				while ( need != min ) {
					LorlaRel.RTL.__Global.FreeObjectNotNil( this[need] ) ;
					Delete( need ) ;
					need-- ;
				}
			}
		}
		
		internal void moveToFront(
							int aIndex
						  ) {

			if ( aIndex == 0 )
				return ;

			// Removing and reinserting at 0 shifts the tiles before aIndex back by one.
			CachedTile obj = this[aIndex] as CachedTile ;

			Delete( aIndex ) ;
			Insert( 0, obj );
		}

		/// <summary>
		/// Bundles the scope key with the owning cache so static createCache can reach the layer.
		/// </summary>
		internal struct CacheScope {
			public int _scopeFactor ;
			public System.Drawing.Point _scopePos ;
			public int _scopeBand ;
			public TileCache _cache ;
		}
		/// <summary>
		/// The default limit is at least 15; e.g. metrics 1920 and 1080 give ceil(7.5) × ceil(4.22)
		/// × 2 = 8 × 5 × 2 = 80.
		/// </summary>
		public TileCache(
					LorlaRel.RENNORIX.DRAROVEL_FileGeoraster aLayer
				   )
			: base()
		{
			layer = aLayer ;

			// get Tilelimit
			tileLimit = LorlaRel.RTL.__Global.Max( 15,
									   LorlaRel.RTL.__Global.CeilS( LorlaRel.RTL.__Global.GetSystemMetrics( 0 ) / 256.0 ) *
									   LorlaRel.RTL.__Global.CeilS( LorlaRel.RTL.__Global.GetSystemMetrics( 1 ) / 256.0 ) *
									   2
									 ) ;
		}

		// Load a cached tile into the layer buffers.
		public bool LoadTile(
							  int scopeFactor,
							  System.Drawing.Point scopePos,
							  int scopeBand,
							  int bandIndex
						  )
		{
			// bandIndex is one-based; a miss returns false and leaves the layer buffers untouched.
			int i ;
			int j ;
			int k ;
			CachedTile obj ;
			bool rslt = false ;

			for ( k = 0; k <= Count-1; k++ ) {
				obj = this[k] as CachedTile ;

				if ( ( obj.ScopeFactor == scopeFactor ) && ( obj.ScopeBand == scopeBand ) &&
					 ( obj.ScopePos.X == scopePos.X ) && ( obj.ScopePos.Y == scopePos.Y ) ) {

					// Rewound so cell values come back in the same row-by-row order createCache
					// wrote them.
					obj.Buffer.Position = 0 ;
					if ( layer.IsGrid ) {
						for ( i = 0; i <= layer.RowBlockSize - 1; i++ ) {
							for ( j = 0; j <= layer.ColumnBlockSize - 1; j++ ) {
								obj.Buffer.ReadSingle(
									ref layer[ bandIndex - 1 ].CellGrid[ i ][ j ], 4
								);
							}
						}
					}
					else {
						obj.Buffer.ReadBuffer(
							layer[ bandIndex - 1 ].CellBuffer ,
							layer.CellBufferSize
						);
					}

					moveToFront( k );
					rslt = true ;
					return rslt ;
				}
			}

			return rslt ;
		}

		// Store the current layer buffers as a cached tile.
		public bool StoreTile(
							  int scopeFactor,
							  System.Drawing.Point scopePos,
							  int scopeBand
						  )
		{
			// A hit rewrites the existing tile in place and returns true; a miss adds a new tile
			// at the front and returns false.
			var lclSelf = new CacheScope()
			{
				_scopeFactor  = scopeFactor,
				_scopePos     = scopePos,
				_scopeBand    = scopeBand,
				_cache        = this
			};

			bool rslt = false ;

			for ( int i = 0; i <= Count-1; i++ ) {
				var obj = this[i] as CachedTile ;

				if ( ( obj.ScopeFactor == lclSelf._scopeFactor ) &&
					 ( obj.ScopeBand == lclSelf._scopeBand ) &&
					 ( obj.ScopePos.X == lclSelf._scopePos.X ) &&
					 ( obj.ScopePos.Y == lclSelf._scopePos.Y ) ) {

					obj.Buffer.Position = 0 ;
					createCache( ref lclSelf, obj ) ;
					rslt = true ;
					moveToFront( i ) ;
					return rslt ;
				}
			}

			CachedTile new_obj ;

			// The Count > 0 test keeps a zero limit from deleting index -1; with limit 15 and 15
			// tiles, index 14 is evicted before the insert.
			if ((Count > 0) && (Count >= TileLimit)) {
				LorlaRel.RTL.__Global.FreeObjectNotNil(this[Count-1]);
				Delete(Count-1);
			}

			new_obj = new CachedTile() ;
			createCache( ref lclSelf, new_obj );
			Insert( 0, new_obj ) ;

			return rslt;
		}

		public int TileLimit
		{
			get {
				return tileLimit;
			}
			set {
				setTileLimit( value );
			}
		}

		// Create new cached tile.
		internal static void createCache( ref TileCache.CacheScope lclSelf,
										CachedTile obj )
		{
			int i, j ;

			obj.ScopeFactor = lclSelf._scopeFactor;
			obj.ScopePos.X = lclSelf._scopePos.X;
			obj.ScopePos.Y = lclSelf._scopePos.Y;
			obj.ScopeBand = lclSelf._scopeBand;

			// _scopeBand is one-based; grid cells are written row by row, otherwise CellBufferSize
			// bytes are copied in one write.
			if ( lclSelf._cache.layer.IsGrid ) {
				for ( i = 0; i <= lclSelf._cache.layer.RowBlockSize - 1; i++ ) {
					for ( j = 0; j <= lclSelf._cache.layer.ColumnBlockSize - 1; j++ ) {
						obj.Buffer.WriteDouble(
							lclSelf._cache.layer[ lclSelf._scopeBand - 1 ].CellGrid[ i ][ j ], 4
						);
					}
				}
			}
			else {
				obj.Buffer.Write(
					lclSelf._cache.layer[ lclSelf._scopeBand - 1 ].CellBuffer ,
					lclSelf._cache.layer.CellBufferSize
				);
			}
		}
	}

	#pragma warning restore 1591
}
