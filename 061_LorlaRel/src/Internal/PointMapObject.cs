using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;


#pragma warning disable 1591

namespace Internal
{
    internal partial class PointMapObject : Internal.BEl
    {
        /// <summary>
        /// Written through yWk3, which gets the same sWpn() flag as the other coordinate writes. A
        /// point record and a line record may therefore use a different coordinate encoding from
        /// one file to another.
        /// </summary>
        public System.Drawing.Point Position  ;
        public byte SymbolIndex ;

        #region Protected
        public override void lmsK(                                       // export mappings
                Internal.srX _file                                       // file where to write
            )
        {
            // The cast is an identity cast, since this is always a PointMapObject.
            PointMapObject this_ = this as PointMapObject ;

            // Writes the common header first. The fields after it must follow in this order:
            // position, then symbol index.
            DWpR( _file                                                         ) ;
            _file.yWk3(Position , this_.sWpn())                                 ;
            _file.fWp1(SymbolIndex                                              ) ;
        }

        /// <summary>
        /// Returns the shared singleton metaclass.
        /// </summary>
        public override Internal.BEl.MetaClass GetMetaClass()
        {
            return PointMapObject.MetaClass.Instance ;
        }
        #endregion // Protected
    } // eof Class PointMapObject

    partial class PointMapObject
    {
        /// <summary>
        /// Metaobject is a dynamic class representation as an object. It allows access to creatector
        /// methods etc.
        /// </summary>
        public new class MetaClass : Internal.BEl.MetaClass
        {
            // MetaClass instance
            public static readonly PointMapObject.MetaClass Instance;

            /// <summary>
            /// Protected so that callers use the single Instance.
            /// </summary>
            protected internal MetaClass() { }
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            /// <summary>
            /// Return real type of the object.
            /// </summary>
            /// <returns>
            /// Real type of the shape.
            /// </returns>
            public override Type ActualType()
            {
                return typeof( PointMapObject );
            }
            /// <summary>
            /// Creates new instance of a class without calling the constructor.
            /// </summary>
            /// <returns>
            /// Dynamically created instance of a class.
            /// </returns>
            public override System.Object @new(
            )
            {
                return new PointMapObject();
            }

        } // eof Class MetaClass
    }
}
