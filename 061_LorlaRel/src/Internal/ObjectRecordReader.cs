using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace Internal
{
    internal partial class ObjectRecordReader : Internal.prs
    {
        #region Protected
        /// <summary>
        /// The two ints must be read in this order, version first and then weight, to match the
        /// stream.
        /// </summary>
        protected internal override Internal.DataRecord amsd(   // read object info record
                            )
        {
            ObjectRecordReader this_ = this as ObjectRecordReader ;
            int _objectVersion = this_.vWEp( ) ;
            int _objectWeight  = this_.vWEp( ) ;

            Internal.DataRecord res = new Internal.ObjectInfoRecord(_objectVersion, _objectWeight)  ;
            return res ;
        }
        #endregion // Protected
        #region Constructor
        /// <summary>
        /// The file name and byte-order character are passed unchanged to the base reader.
        /// </summary>
        public ObjectRecordReader( String _file, char _byteOrder )
            :base( _file, _byteOrder )
        {
        }
        #endregion
        #region Public
        /// <summary>
        /// Reads two consecutive ints. The scale minimum comes first and the zoom second, and they
        /// are handed to urv in that order.
        /// </summary>
        public override Internal.RasterMetaRecord lmsw(          // read rast meta record
                            )
        {
            ObjectRecordReader this_ = this as ObjectRecordReader ;
            int _scaleMin   = this_.vWEp( ) ;
            int _rasterZoom = this_.vWEp( ) ;

            Internal.RasterMetaRecord res = new Internal.urv( _scaleMin, _rasterZoom ) ;
            return res ;
        }

        public override Internal.prs.MetaClass GetMetaClass()
        {
            return ObjectRecordReader.MetaClass.Instance ;
        }
        #endregion
    } // eof Class ObjectRecordReader
    partial class ObjectRecordReader
    {
        /// <summary>
        /// Metaobject is a dynamic class representation as an object. It allows access to creatector
        /// methods etc.
        /// </summary>
        public new class MetaClass :Internal.prs.MetaClass
        {
            // MetaClass instance
            public static readonly ObjectRecordReader.MetaClass Instance;

            protected internal MetaClass() {}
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
                return typeof( ObjectRecordReader );
            }
            /// <summary>
            /// Creates new instance of a class without calling the constructor.
            /// </summary>
            /// <returns>
            /// Dynamically created instance of a class.
            /// </returns>
            public override System.Object @new(
                                                 string _file, char _byteOrder
            )
            {
                // Unlike the other metaclasses, this one needs the file and the byte order.
                return new ObjectRecordReader( _file, _byteOrder );
            }

        } // eof Class MetaClass
    }
}
