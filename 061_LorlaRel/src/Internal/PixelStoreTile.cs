using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
namespace Internal
{
    using LorlaRel.RENNORIX;
    
    /// <summary>
    /// Definition of tile in cache.
    /// </summary>
    internal class PixelStoreTile : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Scope Factor;
        /// </summary>
        public int ScopeFactor;
        
        /// <summary>
        /// Key of given scope data.
        /// </summary>
        public System.Drawing.Point ScopePos;
        
        /// <summary>
        /// Image.
        /// </summary>
        public DRAROVEL_MemoryStream Image;
        
        /// <summary>
        /// Destroy an object.
        /// </summary>
        protected internal override void doDestroy()
        {
            // The stream is released through FreeObject and the field receives whatever that call
            // leaves in the reference, so the tile does not keep a pointer to a freed stream.
            System.Object obj = Image;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            Image = (LorlaRel.RENNORIX.DRAROVEL_MemoryStream) obj;
            base.doDestroy();
        }
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PixelStoreTile()
        {
            // Every tile owns its own stream from construction, so cache code can write into Image
            // without checking for null.
            Image = new LorlaRel.RENNORIX.DRAROVEL_MemoryStream();
            ScopePos = LorlaRel.RTL.__Global.Point(0, 0);
        }
    }
}
