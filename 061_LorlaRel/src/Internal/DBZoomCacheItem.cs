namespace Internal
{
   using System ;
   using System.Drawing ;

   using LorlaRel.RTL ;
   using LorlaRel.RENNORIX ;
   using static LorlaRel.RTL.__Global ;

   /// <summary>
   ///   DBZoomCacheItem class
   /// </summary>
   internal class DBZoomCacheItem : DRAROVEL_ObjectDisposable
   {
      /// <summary>
      ///   Zoom level
      /// </summary>
      public Int32 Level ;

      /// <summary>
      ///   Key - position in file
      /// </summary>
      public Point Position ;

      /// <summary>
      ///   Keeps the pixel store tile image
      /// </summary>
      public DRAROVEL_MemoryStream Stream ;

      /// <summary>
      ///   Initializes a new instance of the <see cref="T:Internal.DBZoomCacheItem"/> class.
      /// </summary>
      public DBZoomCacheItem(
      )
      {
         // Each item owns its stream and frees it when destroyed.
         Stream = new DRAROVEL_MemoryStream() ;
         // The position starts at the origin until an image is stored.
         Position = LorlaRel.RTL.__Global.Point( 0, 0 ) ;
      }

      /// <summary>
      ///   Destructor
      /// </summary>
      protected internal override void doDestroy(
      )
      {
         // FreeObject takes a reference of type Object, so the stream passes through a local and
         // the field receives the result.
         Object o = Stream ;
         FreeObject( ref o ) ;
         Stream = (DRAROVEL_MemoryStream)o ;
         base.doDestroy();
      }
   }
}
