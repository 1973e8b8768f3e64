/*
 * Keeps a list of tile entries with the most recently used first, each keyed by factor, position
 * and band and holding the owner's band data in a memory stream. Store writes the owner's data for
 * a key, either over a matching entry or into a new entry at the front. Restore finds a matching
 * entry and reads its stream back into the owner. Both move a hit to index 0, so the tail is the
 * least recently touched entry and the first to be freed.
 */
using System;
using System.Drawing;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
	internal class TileCache : TListEx, 
		System.IDisposable
	{
		private int capacity ;
		private rL6 owner ;

		/// <summary>
		/// Negative values clamp to 0. Entries from the tail down to index capacity are then freed:
		/// for example, capacity 3 with 5 entries frees indices 4 and 3, leaving 3.
		/// </summary>
		internal void applyCapacity(int a)
		{

			var cape_gp = this; if (a < 0) cape_gp.capacity = 0;
			else cape_gp.capacity = a;

			int i;
			int stop;
			stop = cape_gp.GetCapacity() ;
			i = cape_gp.Count - 1;
			if (i >= stop)
			{
				--stop ;
				do
				{
					LorlaRel.RTL.__Global.FreeObjectNotNil(cape_gp[i] );
					cape_gp.Delete(i );

					i--;
				}  while (i != stop);
			}
		}

		/// <summary>
		/// Index 0 is already the front, so the list is left untouched.
		/// </summary>
		internal void MoveToFront(int a)
		{

			var cape_gp = this; if (a == 0 ) return;
			var obj = cape_gp[a] as TileCacheEntry ;
			cape_gp.Delete(a);
			cape_gp.Insert(0,obj );
		}

		internal struct StoreScope  
		{
			public int _scopeFactor;
			public System.Drawing.Point _scopePos;
			public int _scopeBand;
			public TileCache xl;
		}

		/// <summary>
		/// Frees every entry from last to first; the loop ends once i passes below index 0.
		/// </summary>
		protected internal virtual void Dispose()       
		{

			var cape_gp = this; 
			int i;
			TileCacheEntry obj;
			int stop;
			stop = 0;
			i = cape_gp.Count - 1;
			if (i >= stop)
			{
				--stop;
				do
				{
					obj = cape_gp[i] as TileCacheEntry ;
					{ object obj0 = obj; __Global.FreeObject(ref obj0 ); obj = (TileCacheEntry)obj0; }
					cape_gp.Delete(i);

					i--;
				}  while (i != stop);
			}

            GC.SuppressFinalize(this);
		}

		void System.IDisposable.Dispose()
		{
			this.Dispose();
		}

		public TileCache(rL6 a)       
		{
			owner = a;
			// Two tiles for each 256-pixel tile that covers the primary screen (metrics 0 and 1
			// are its width and height), with a minimum of 15: for example, 1920×1080 gives 8 × 5
			// × 2 = 80.
			capacity = LorlaRel.RTL.__Global.Max(15 , LorlaRel.RTL.__Global.CeilS(LorlaRel.RTL.__Global.GetSystemMetrics(0) /(double) 256 ) * LorlaRel.RTL.__Global.CeilS(LorlaRel.RTL.__Global.GetSystemMetrics(1) /(double) 256 ) * 2 );
		}

		/// <summary>
		/// Band d is 1-based. Returns false, leaving the owner untouched, when no entry matches all
		/// four key parts.
		/// </summary>
		public bool Restore(int a, System.Drawing.Point b, int c, int d)
		{

			var cape_gp = this; 
			int i;
			TileCacheEntry obj;
			bool result;
			int stop;
			result = false;
			stop = cape_gp.Count - 1;
			i = 0;
			if (i <= stop)
			{
				do
				{
					obj = cape_gp[i] as TileCacheEntry ;
					if (obj.Factor == a && obj.Position.X == b.X && obj.Position.Y == b.Y && obj.Band == c)
					{
						obj.Data.Position = 0;
						if (owner.KAgW )
						{
							int stop1;
							stop1 = owner.aAgQ - 1;

							var CNT1 = stop1 + 1;
							for (int j = 0 ; j < CNT1 ; j++)
							{
								int stop2;
								stop2 = owner.jAgV - 1;

								var CNT2 = stop2 + 1;
								for (int k = 0 ; k < CNT2 ; k++)
								{
										// Reads values in the same row-then-column order, 4 bytes
										// each, that writeEntry wrote them.
										obj.Data.ReadSingle(ref owner[d - 1].oAAA[j][k],
											4  );
								}
							
							}
						}
						else
						{
							obj.Data.ReadBuffer(owner[d - 1].gANo( ),
								owner.DAgx  );
						}

						cape_gp.MoveToFront(i);
						result = true;
						return result;
					}
					i++;
				}  
				while (i != stop+1);
			}

			return result;
		}

		/// <summary>
		/// Returns true only when an existing entry for the key was overwritten; a newly inserted
		/// entry gives false.
		/// </summary>
		public bool Store(int a, System.Drawing.Point b, int c)
		{

			var cape_gp = this;	TileCache.StoreScope scope = new StoreScope();   

			int i;
			TileCacheEntry obj;
			bool result;
			int stop;
			scope._scopePos = new System.Drawing.Point( );
			scope.xl = cape_gp;
			{ scope._scopeFactor = a; scope._scopePos.X = b.X; scope._scopePos.Y = b.Y; scope._scopeBand = c; };
			result = false;
			stop = cape_gp.Count - 1;
			i = 0;
			if (i <= stop)
			{
				do
				{
					obj = cape_gp[i] as TileCacheEntry ;
					if (obj.Factor == scope._scopeFactor && obj.Position.X == scope._scopePos.X && obj.Position.Y == scope._scopePos.Y && obj.Band == scope._scopeBand)
					{
						// Rewinding makes the new data overwrite the old data from the start of
						// the stream.
						obj.Data.Position = 0;
						 TileCache.writeEntry(ref scope,obj  );
						result = true;
						cape_gp.MoveToFront(i);
						return result;
					}
					i++;
				}  
				while (i != stop+1);
			}

			// Drops only one tail entry, and only when the list is non-empty and at or over
			// capacity.
			if (cape_gp.Count > 0 ? cape_gp.Count >= cape_gp.GetCapacity() : false)
			{
				obj = cape_gp[cape_gp.Count - 1] as TileCacheEntry ;
				{ object obj0 = obj; __Global.FreeObject(ref obj0 ); obj = (TileCacheEntry)obj0; }
				cape_gp.Delete(cape_gp.Count - 1);
			}

			obj = new TileCacheEntry(); 
			TileCache.writeEntry(ref scope,obj  );
			cape_gp.Insert(0,obj );
			return result;
		}
		
		public int GetCapacity()
		{ return capacity ; }
		
		public void SetCapacity(int a)
		{
			var cape_gp = this;
			cape_gp.applyCapacity(a);

		}

		/// <summary>
		/// Copies the key from the scope into the entry, then writes the owner's band _scopeBand -
		/// 1 into the entry's stream at the stream's current position.
		/// </summary>
		internal static void writeEntry(ref TileCache.StoreScope a, TileCacheEntry b)
		{
            
			b.Factor = a._scopeFactor;
			b.Position.X = a._scopePos.X;
			b.Position.Y = a._scopePos.Y;
			b.Band = a._scopeBand;
            
			if (a.xl.owner.KAgW )
			{
				int stop1;
				stop1 = a.xl.owner.aAgQ - 1;

				var CNT1 = stop1 + 1;
				for (int i = 0 ; i < CNT1 ; i++)
				{
					int stop2;
					stop2 = a.xl.owner.jAgV - 1;

					var CNT2 = stop2 + 1;
					for (int j = 0 ; j < CNT2 ; j++)
					{
							b.Data.WriteSingle(ref a.xl.owner[a._scopeBand - 1].oAAA[i][j],
								4  );
					}
				
				}
			}
			else
			{
					b.Data.Write(a.xl.owner[a._scopeBand - 1].yAAN,
						a.xl.owner.DAgx  );
			}
		}

	}
}
