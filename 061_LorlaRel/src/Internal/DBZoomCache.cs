namespace Internal
{
   using System ;
   using System.Drawing ;

   using LorlaRel.RTL ;
   using LorlaRel.RENNORIX ;
   using static LorlaRel.RTL.__Global ;

   /// <summary>
   ///   DBZoomCache class
   /// </summary>
   internal class DBZoomCache : TList<DBZoomCacheItem>, IDisposable
   {
      #region Private

      /// <summary>
      ///   Maximum number of items: twice the number of grid tiles
      ///   covering the screen, but at least 15.
      /// </summary>
      private Int32 fMaxCount = Math.Max( 15,
                      (CeilS( (1.0 * GetSystemMetrics( 0 ) )
                      / 512.0
                      ) + 1
                    ) *
                      (CeilS( (1.0 * GetSystemMetrics( 1 ) )
                      / 512.0
                      ) + 1
                    ) * 2
                  ) ;

      /// <summary>
      ///   Parent object
      /// </summary>
      private DRAROVEL_FilePixelStoreAbstract fParent ;

      /// <summary>
      ///   Cut the cache downto AMaxCount
      /// </summary>
      /// <param name="ANewMaxCount">
      ///   New threshold
      /// </param>
      internal void CutCache(
         Int32 ANewMaxCount
      )
      {
         // local access optimization
         DBZoomCache self = this ;

         // A negative limit is taken as 0, which empties the cache.
         if( ANewMaxCount < 0 )
            self.fMaxCount = 0 ;
         else
            self.fMaxCount = ANewMaxCount ;
         Int32 I ;
         DBZoomCacheItem item ;
         Int32 limit = self.GetMaxCount();
         // Items are removed from the end, the least recently used, until Count equals the limit.
         for( I = (Int32)self.Count - 1 ; I >= limit ; I-- )
         {
            item = self[ I ] ;
            {
               Object o = item;
               FreeObject( ref o ) ;
               item = (DBZoomCacheItem)o;
            }
            self.RemoveAt( (Int32)(I) ) ;
         }
      }

      /// <summary>
      ///   Move item with index to the top of the list.
      /// </summary>
      /// <param name="A_index">
      ///   Item index
      /// </param>
      internal void MoveToTop(
         Int32 A_index
      )
      {
         // Index 0 is already the most recently used place.
         if( A_index == 0 )
            return ;  // already done

         DBZoomCacheItem item = this[ A_index ] ;
         RemoveAt( A_index ) ;
         Insert( 0, item ) ;
      }

      #endregion // Private

      #region Public

      /// <summary>
      ///   Dispose the object
      /// </summary>
      protected internal virtual void Dispose(
      )
      {
         // Items are freed from the end so that removal does not shift the indices still to visit.
         for( Int32 I = (Int32)this.Count - 1 ; I >= 0 ; I-- )
         {
            DBZoomCacheItem item ;
            item = this[ I ] ;
            {
               Object o = item;
               FreeObject( ref o ) ;
               item = (DBZoomCacheItem)o;
            }
            this.RemoveAt( (Int32)(I) ) ;
         }
         GC.SuppressFinalize( this );
      }

      void IDisposable.Dispose(
      )
      {
         this.Dispose();
      }

      /// <summary>
      ///   Initialize DBZoomCache object instance.
      /// </summary>
      /// <param name="A_parent">
      ///   DBZoomCache parent object
      /// </param>
      public DBZoomCache(
         DRAROVEL_FilePixelStoreAbstract A_parent
      ) : base()
      {
         fParent = A_parent;
      }

      /// <summary>
      ///   Load from cache.
      /// </summary>
      /// <param name="AScope2Factor">
      ///   Scope factor
      /// </param>
      /// <param name="A_position">
      ///   Bottom left corner position
      /// </param>
      /// <returns>
      ///   true if loaded.
      /// </returns>
      public Boolean LoadFromCache(
         Int32 AScope2Factor,
         Point A_position
      )
      {
         // local access optimization
         DBZoomCache self = this ;

         // Items are matched on level and both coordinates of the position.
         for( Int32 I = 0 ; I <= self.Count - 1 ; I ++ )
         {
            DBZoomCacheItem item = self[ I ] ;
            if( ( item.Level == AScope2Factor ) &&
                ( item.Position.X == A_position.X ) &&
                ( item.Position.Y == A_position.Y )
              )
            {
               // Grid layers are read back into the grid object; other layers into a new bitmap
               // that replaces the freed one.
               if( fParent.IsGrid )
               {
                  // The stream is rewound because it was last left at its end by a save.
                  item.Stream.Position = 0 ;
                  fParent.oGrid.LoadFromStream( item.Stream ) ;
               }
               else
               {
                  Object o1 = fParent.oBitmap; FreeObject( ref o1 ); fParent.oBitmap = (DRAROVEL_Bitmap)o1;
                  fParent.oBitmap = new DRAROVEL_Bitmap() ;
                  item.Stream.Position = 0 ;
                  fParent.oBitmap.LoadFromStream( item.Stream ) ;
               }
               // A hit moves the item to the front, keeping the list ordered from most to least
               // recently used.
               self.MoveToTop( I );

               return true ;
            }
         }
         return false ;
      }

      /// <summary>
      ///   Add image to cache.
      /// </summary>
      /// <param name="AScope2Factor">
      ///   Scope factor
      /// </param>
      /// <param name="A_position">
      ///   Bottom left corner position
      /// </param>
      /// <returns>
      ///   true if store.
      /// </returns>
      public Boolean AddToCache(
         Int32 AScope2Factor,
         Point A_position
      )
      {
         // local access optimization
         DBZoomCache self = this ;

         DBZoomCache.StoreArgs args = new DBZoomCache.StoreArgs() ;
         args._scopeFactor = AScope2Factor ;
         args._scopePos = A_position ;
         args.Cache = this ;

         // If an item with the same key exists, its stream is written again in place; the result
         // is true only in this case.
         for( Int32 I = 0 ; I <= self.Count - 1 ; I ++ )
         {
            DBZoomCacheItem item = self[ I ] ;
            if( (item.Level == args._scopeFactor ) &&
                (item.Position.X == args._scopePos.X ) &&
                (item.Position.Y == args._scopePos.Y )
            )
            {
               StoreItem( ref args, item ) ;
               self.MoveToTop( I ) ;
               return true ;
            }
         }

         // remove last
         if( ( self.Count > 0 ) &&
             ( self.Count >= self.GetMaxCount() )
           )
         {
            DBZoomCacheItem lst = self[ self.Count - 1 ] ;
            Object o2 = lst; FreeObject( ref o2 ); lst = (DBZoomCacheItem)o2;
            self.RemoveAt( self.Count - 1 ) ;
         }

         // New items go to the front; the return of false means a new item was added.
         DBZoomCacheItem item2 = new DBZoomCacheItem() ;
         StoreItem( ref args, item2 ) ;
         self.Insert( 0, item2 );

         return false ;
      }

      /// <summary>
      ///   Property MaxCount read accessor.
      /// </summary>
      /// <returns>
      ///   Value of Property MaxCount.
      /// </returns>
      [System.Runtime.CompilerServices.SpecialName]
      public Int32 GetMaxCount(
      )
      {
         return fMaxCount;
      }

      /// <summary>
      ///   Property MaxCount write accessor.
      /// </summary>
      /// <param name="A_value">
      ///   New value of the Property MaxCount
      /// </param>
      [System.Runtime.CompilerServices.SpecialName]
      public void SetMaxCount(
         Int32 A_value
      )
      {
         // local access optimization
         DBZoomCache self = this ;

         // Setting the limit cuts the cache at once; a negative value is stored as 0.
         self.CutCache( A_value );
         return ;
      }
      #endregion
      #region Utils

      /// <summary>
      ///   Store the value in cache
      /// </summary>
      /// <param name="AArgs">
      ///    Scope factor, position and owning cache
      /// </param>
      /// <param name="A_item">
      ///    DBZoomCacheItem item
      /// </param>
      internal static void StoreItem(ref DBZoomCache.StoreArgs AArgs, DBZoomCacheItem A_item
      )
      {
         // The stream is rewound and written from its start without clearing it first, so a reused
         // item may keep old bytes past the new image.
         A_item.Level = AArgs._scopeFactor ;
         A_item.Position.X = AArgs._scopePos.X ;
         A_item.Position.Y = AArgs._scopePos.Y ;
         A_item.Stream.Position = 0 ;

         // Grid layers are saved from the grid object, others from the current bitmap of the
         // parent.
         if( AArgs.Cache.fParent.IsGrid )
         {
            AArgs.Cache.fParent.oGrid.SaveToStream( A_item.Stream ) ;
         }
         else
         {
            AArgs.Cache.fParent.oBitmap.SaveToStream( A_item.Stream ) ;
         }
      }
      #endregion

      #region Nested class
      internal struct StoreArgs
      {
         public Int32 _scopeFactor ;
         public Point _scopePos ;
         public DBZoomCache Cache ;
      } ;
      #endregion
   }
}
