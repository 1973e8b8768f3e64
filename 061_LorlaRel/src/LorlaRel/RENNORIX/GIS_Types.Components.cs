/*
 * Holds one cached entry: a scope factor, position and band, plus a memory stream that is created
 * with the item and released when the item is destroyed.
 */
using System;
using System.Drawing;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    internal class T_CacheItem : DRAROVEL_ObjectDisposable
    {

        #region Protected

                protected internal override void doDestroy( ) { // override;
                    // FreeObject takes a ref object, so the stream goes through an object local
                    // and the result is written back to ObjStream.
                    object stream = ObjStream ;
                    LorlaRel.RTL.__Global.FreeObject( ref stream );
                    ObjStream = (DRAROVEL_MemoryStream)stream ;
                    base.doDestroy( );
                }
        #endregion //Protected

        #region Public

                public Int32 ScopeFactor ;
                public Point ScopePos ;
                public Int32 ScopeBand ;
                public DRAROVEL_MemoryStream ObjStream ;

                public T_CacheItem() {
                    ObjStream = new DRAROVEL_MemoryStream() ;
                    ScopePos  = LorlaRel.RTL.__Global.Point( 0, 0 ) ;
                }
        #endregion //Public
    }
}
