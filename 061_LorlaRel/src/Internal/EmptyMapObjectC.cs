using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;


#pragma warning disable 1591

namespace Internal
{
    internal partial class EmptyMapObjectC : Internal.BEl
    {
        #region Protected
        /// <summary>
        /// Writes nothing, so the object takes up no body bytes.
        /// </summary>
        public override void lmsK(                                       // export mappings
                Internal.srX _file                                       // file where to write
            )
        {
        }

        /// <summary>
        /// Returns the shared singleton metaclass.
        /// </summary>
        public override Internal.BEl.MetaClass GetMetaClass()
        {
            return EmptyMapObjectC.MetaClass.Instance ;
        }
        #endregion // Protected
    } // eof Class EmptyMapObjectC

    partial class EmptyMapObjectC
    {
        /// <summary>
        /// Metaobject is a dynamic class representation as an object. It allows access to creatector
        /// methods etc.
        /// </summary>
        public new class MetaClass : Internal.BEl.MetaClass
        {
            // MetaClass instance
            public static readonly EmptyMapObjectC.MetaClass Instance;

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
                return typeof( EmptyMapObjectC );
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
                return new EmptyMapObjectC();
            }

        } // eof Class MetaClass
    }
}
