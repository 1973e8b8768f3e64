using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

#pragma warning disable 1591

namespace Internal
{
    internal partial class EmptyMapObjectA : Internal.BEl
    {
        #region Protected
        /// <summary>
        /// Writes nothing at all, not even the common header. The record for this object has no
        /// body.
        /// </summary>
        public override void lmsK(                                       // export mappings
                Internal.srX _file                                       // file where to write
            )
        {
        }

        /// <summary>
        /// Returns the shared singleton, so callers can compare metaclass identity.
        /// </summary>
        public override Internal.BEl.MetaClass GetMetaClass()
        {
            return EmptyMapObjectA.MetaClass.Instance ;
        }
        #endregion // Protected
    } // eof Class EmptyMapObjectA

    partial class EmptyMapObjectA
    {
        /// <summary>
        /// Metaobject is a dynamic class representation as an object. It allows access to creatector
        /// methods etc.
        /// </summary>
        public new class MetaClass : Internal.BEl.MetaClass
        {
            // MetaClass instance
            public static readonly EmptyMapObjectA.MetaClass Instance;

            /// <summary>
            /// Protected so that callers use the single Instance created below.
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
                return typeof( EmptyMapObjectA );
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
                return new EmptyMapObjectA();
            }

        } // eof Class MetaClass
    }
}
