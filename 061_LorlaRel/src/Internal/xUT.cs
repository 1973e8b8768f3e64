namespace Internal {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Compatibility;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;
	using System.Collections.Generic;

	/// <summary>
	///   Object for cached image element in memory.
	/// </summary>
	internal class T_RasterCacheItem : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{

		/// <summary>
		///   Factor in cache.
		/// </summary>
		public int Factor;

		/// <summary>
		///  Position in cache.
		/// </summary>
		public System.Drawing.Point Pos;

		/// <summary>
		///   Channel in cache.
		/// </summary>
		public int Band;

		/// <summary>
		///   Stream with cached element.
		/// </summary>
		public LorlaRel.RENNORIX.DRAROVEL_MemoryStream Stream;

		protected internal override void doDestroy( )
		{
			// FreeObject takes the field by reference and may clear it, so the result is written
			// back to Stream before the base class finishes its own destruction.
			object obj = Stream ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			Stream = (LorlaRel.RENNORIX.DRAROVEL_MemoryStream)obj ;
			base.doDestroy( ) ;
		}

		public T_RasterCacheItem( )
		{
			// Each item owns one memory stream for its whole life; the stream is released only in
			// doDestroy.
			Stream = new LorlaRel.RENNORIX.DRAROVEL_MemoryStream( ) ;
			Pos = LorlaRel.RTL.__Global.Point( 0, 0 ) ;
		}

	}



	/// <summary>
	///   List of cached image elements.
	/// </summary>
	internal class T_RasterCacheList : LorlaRel.RTL.TListEx, System.IDisposable
	{
		/// <summary>
		///   Maximal size of list.
		/// </summary>
		private int FMaxSize ;

		/// <summary>
		///   Pointer to raster design.
		/// </summary>
		private oUx FRaster ;

		/// <summary>
		///   Fix list according to current size.
		/// </summary>
		/// <param name="newlen">
		///   new list size
		/// </param>
		internal void FixSize( int newlen )
		{
			T_RasterCacheList self = this ;
			if ( newlen < 0 )
				self.FMaxSize = 0 ;
			else
				self.FMaxSize = newlen ;

			// The loop below frees and removes entries from the tail, the least recently used end,
			// until Count equals the new limit. With five entries and a limit of two, indexes 4, 3
			// and 2 are removed.
			int last = self.fget_MaxSize( ) ;
			int idx = self.Count - 1 ;
			// When the list already fits the limit nothing is freed; a negative size is clamped to
			// zero above, which empties the whole list.
			if ( idx >= last ) {
				last -- ;
				do {
					LorlaRel.RTL.__Global.FreeObjectNotNil( self[idx] ) ;
					self.Delete( idx ) ;
					idx-- ;
				}
				while( !( idx == last ) );
			}
		}

		/// <summary>
		///   Put given element to the first position on a list.
		/// </summary>
		/// <param name="idx">
		///   element index
		/// </param>
		internal void MoveToFirst( int idx )
		{
			T_RasterCacheList self = this ;
			// The head already holds the most recently used item, so it is left where it is.
			if ( idx == 0 )
				return ;

			T_RasterCacheItem item = self[idx] as T_RasterCacheItem ;
			// Delete and Insert only move the reference; the item is not freed.
			self.Delete( idx ) ;
			self.Insert( 0, item ) ;
		}

		protected internal virtual void Dispose( )
		{
			T_RasterCacheList self = this ;
			int idx ;
			T_RasterCacheItem item ;
			int last = 0 ;
			idx = self.Count - 1 ;
			// On an empty list idx is -1, so the loop is skipped. Otherwise every item is freed
			// from the tail down to index zero.
			if ( idx >= last ) {
				last-- ;
				do {
					item = self[idx] as T_RasterCacheItem ;
					object obj = item ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					item = (Internal.T_RasterCacheItem)obj ;
					self.Delete( idx ) ;
					idx-- ;
				}
				while( !( idx == last ) );
			}

			System.GC.SuppressFinalize( this ) ;
		}

		#region IDisposable Members

		void System.IDisposable.Dispose( )
		{
			Dispose( ) ;
		}

		#endregion

		public T_RasterCacheList( oUx raster )
		{
			FRaster = raster ;
			// Capacity is twice the number of 256-pixel pieces needed to cover the primary screen,
			// and never less than 15. For 1920x1080 this gives 8 * 5 * 2 = 80.
			FMaxSize = LorlaRel.RTL.__Global.Max(
				 15, LorlaRel.RTL.__Global.CeilS(
					LorlaRel.RTL.__Global.GetSystemMetrics( 0 ) /
					(double)256
				) * LorlaRel.RTL.__Global.CeilS(
					LorlaRel.RTL.__Global.GetSystemMetrics( 1 ) /
					(double)256
				) * 2
			);
		}

		/// <summary>
		///   Get internal value from cache.
		/// </summary>
		/// <param name="factor">
		///   current factor
		/// </param>
		/// <param name="pos">
		///   element position in cache
		/// </param>
		/// <param name="band">
		///   channel number
		/// </param>
		/// <returns>
		///   <c>true</c> if elment is found; otherwise returns <c>false</c>
		/// </returns>
		public bool ReadFromCache(
		  int factor ,
		  Point pos ,
		  int band ,
		  int line
		  )
		{
			T_RasterCacheList self = this ;
			int row ;
			int col ;
			int idx ;
			T_RasterCacheItem item ;
			bool res = false ;
			for ( idx = 0 ; idx <= self.Count - 1 ; idx ++ ) {
				item = self[idx] as T_RasterCacheItem ;
				if (
					( item.Factor == factor ) &&
					( item.Band == band ) &&
					( item.Pos.X == pos.X ) && ( item.Pos.Y == pos.Y )
				) {
					( (LorlaRel.RTL.DRAROVEL_BaseStream)item.Stream ).Position = 0L ;
					// The read order and item size must match StoreElement exactly: single values
					// row by row, four bytes each, or one raw buffer of eqjF bytes.
					if ( FRaster.SqjW ) {
						int rowMax = FRaster.aqjx - 1 ;
						for ( row = 0 ; row <= rowMax ; row ++ ) {
							int colMax = FRaster.qqjf - 1 ;
							for ( col = 0 ; col <= colMax ; col ++ )
								item.Stream.ReadSingle(
									ref FRaster[line - 1].Nq9Y[row][col] ,
									 4
								) ;
						}
					}
					else
						item.Stream.ReadBuffer(
						  FRaster[line - 1].Xq4i( ) ,
						  FRaster.eqjF
					  ) ;


					// A hit moves the item to the head, which keeps the list ordered from most to
					// least recently used.
					self.MoveToFirst( idx ) ;
					res = true ;
					return res ;
				}
			}

			return res ;
		}

		/// <summary>
		///   Set internal value inside cache; if inside cache return <c>
		///   true</c>
		/// </summary>
		/// <param name="factor">
		///   current factor
		/// </param>
		/// <param name="pos">
		///   element position in cache
		/// </param>
		/// <param name="band">
		///   channel number
		/// </param>
		/// <returns>
		///   <c>true</c> if elment is already cached; otherwise returns <c>false</c>
		/// </returns>
		public bool WriteToCache(
		  int factor ,
		  Point pos ,
		  int band
		  )
		{
			T_RasterCacheList self = this ;
			T_ScopeContext ctx = new T_ScopeContext( ) ;
			ctx._scopeFactor = factor ;
			ctx._scopePos = pos ;
			ctx._scopeBand = band ;
			ctx.Owner = this ;
			int idx ;
			T_RasterCacheItem item ;
			bool res = false ;
			for ( idx = 0 ; idx <= self.Count - 1 ; idx ++ ) {
				item = self[idx] as T_RasterCacheItem ;
				if (
					( item.Factor == ctx._scopeFactor ) &&
					( item.Band == ctx._scopeBand ) &&
					( item.Pos.X == ctx._scopePos.X ) && ( item.Pos.Y == ctx._scopePos.Y )
				) {
					// An existing entry with the same key is written again rather than duplicated,
					// so each key appears at most once in the list.
					( (LorlaRel.RTL.DRAROVEL_BaseStream)item.Stream ).Position = 0L ;
					StoreElement( ref ctx, item ) ;
					res = true ;
					self.MoveToFirst( idx ) ;
					return res ;
				}
			}

			// Before a new item is added at a full limit, the tail item, the least recently used
			// one, is freed. The Count > 0 guard stops a limit of zero from indexing an empty
			// list.
			if ( ( self.Count > 0 ) && ( self.Count >= self.fget_MaxSize( ) ) ) {
				item = self[self.Count - 1] as T_RasterCacheItem ;
				object obj = item ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				item = (Internal.T_RasterCacheItem)obj ;
				self.Delete( self.Count - 1 ) ;
			}

			item = new Internal.T_RasterCacheItem( ) ;
			StoreElement( ref ctx, item ) ;
			self.Insert( 0, item ) ;

			// A new insertion returns false; true means only that the key was already present.
			return res ;
		}



		[System.Runtime.CompilerServices.SpecialName]
		public int fget_MaxSize( )
		{
			return FMaxSize ;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void fset_MaxSize( int value )
		{
			T_RasterCacheList self = this ;
			self.FixSize( value ) ;
		}

		internal struct T_ScopeContext
		{
			public int _scopeFactor ;
			public System.Drawing.Point _scopePos ;
			public int _scopeBand ;
			public T_RasterCacheList Owner ;
		}

		/// <summary>
		/// Band is 1-based; band - 1 selects the band buffer in FRaster.
		/// </summary>
		internal static void StoreElement(
		  ref T_RasterCacheList.T_ScopeContext ctx ,
		  Internal.T_RasterCacheItem cacheF
		  )
		{
			cacheF.Factor = ctx._scopeFactor ;
			cacheF.Pos.X = ctx._scopePos.X ;
			cacheF.Pos.Y = ctx._scopePos.Y ;
			cacheF.Band = ctx._scopeBand ;
			// The layout written here has to match what ReadFromCache reads back.
			if ( ctx.Owner.FRaster.SqjW ) {
				int rowMax = ctx.Owner.FRaster.aqjx - 1 ;
				for ( int row = 0 ; row <= rowMax ; row++ ) {
					int colMax = ctx.Owner.FRaster.qqjf - 1 ;
					for ( int col = 0 ; col <= colMax ; col++ )
						cacheF.Stream.WriteSingle(
							ref ctx.Owner.FRaster[ctx._scopeBand - 1].Nq9Y[row][col] ,
							4
						) ;
				}
			}
			else
				cacheF.Stream.Write(
					 ctx.Owner.FRaster[ctx._scopeBand - 1].aq9E ,
					 ctx.Owner.FRaster.eqjF
				);
		}

	}

}
