using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;


#pragma warning disable 1591

namespace Internal
{
    internal partial class LineMapObject : Internal.BEl
    {
        /// <summary>
        /// Both endpoints are written with the same sWpn() flag, so they always share one encoding.
        /// </summary>
        public System.Drawing.Point StartPoint  ;
        public System.Drawing.Point EndPoint  ;
        public byte PenIndex ;

        #region Protected
        public override void lmsK(                                       // export mappings
                Internal.srX _file                                       // file where to write
            )
        {
            LineMapObject this_ = this as LineMapObject ;

            // Writes the common header first, then the start point, the end point and the pen
            // index, in this fixed order.
            DWpR( _file                                                         ) ;
            _file.yWk3(StartPoint , this_.sWpn())                               ;
            _file.yWk3(EndPoint , this_.sWpn())                                 ;
            _file.fWp1(PenIndex                                                 ) ;
        }

        /// <summary>
        /// Returns the shared singleton metaclass.
        /// </summary>
        public override Internal.BEl.MetaClass GetMetaClass()
        {
            return LineMapObject.MetaClass.Instance ;
        }
        #endregion // Protected
    } // eof Class LineMapObject

    partial class LineMapObject
    {
        /// <summary>
        /// Metaobject is a dynamic class representation as an object. It allows access to creatector
        /// methods etc.
        /// </summary>
        public new class MetaClass : Internal.BEl.MetaClass
        {
            // MetaClass instance
            public static readonly LineMapObject.MetaClass Instance;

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
                return typeof( LineMapObject );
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
                return new LineMapObject();
            }

        } // eof Class MetaClass
    }
}
