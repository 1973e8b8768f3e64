/*
 * Cached raster block: a key of scope factor, position and band, plus a memory stream with the
 * block's cell values.
 */
using System.Drawing ;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    internal class T_SDECacheItem : DRAROVEL_ObjectDisposable
    {

        public int ScopeFactor;
        public Point ScopePos;
        public int ScopeBand;
        public DRAROVEL_MemoryStream ObjStream ;

        /// <summary>
        /// FreeObject takes a ref object, so the stream goes through a local and the result is
        /// stored back before the base teardown.
        /// </summary>
        protected internal override void doDestroy()
        {
                    object obj = ObjStream;
                    FreeObject(ref obj);
                    ObjStream = (DRAROVEL_MemoryStream)obj;
                    base.doDestroy();
        }

        public T_SDECacheItem()
        {
            ObjStream = new DRAROVEL_MemoryStream () ;
            ScopePos = new Point ( 0, 0 ) ;
        }
    }

}
