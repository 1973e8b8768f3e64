/*
 * Stores raster pixel data through a libpq database object. Each SQL hook that the pixel-store
 * base calls is forwarded to oGisDb on slot 0, with update and append commands built by
 * prepareUpdateCmd and prepareAppendCmd. Both constructors create the DRAROVEL_DbLibpq object, and
 * doDestroy frees it before the base teardown. The nested MetaClass singleton reports the concrete
 * type and builds instances with either constructor.
 */
namespace LorlaRel.RENNORIX {
    using System;
    using System.Linq;
    using System.IO;

    using LorlaRel.RTL;

    ///<summary>
    ///   Pixel store file based on libpq.
    /// </summary>
    public partial class DRAROVEL_FilePixelStoreLibpq : DRAROVEL_FilePixelStoreAbstract { 

	    /// <inheritdoc/>
		protected internal  override System.IO.Stream sqlQueryGetCell(
            String                        _name   
	    ) {
            // Every hook in this class uses slot 0, so reads and writes share one database slot.
            System.IO.Stream result = oGisDb.sqlQueryGetBlob ( _name, 0 ) ;
            return result ;
        }

	    /// <inheritdoc/>
        protected internal override void sqlTableOpenWrite(
            String                              _table  ,
            String                              _filter
	    ) {
            oGisDb.sqlTableOpenWrite( 0, prepareUpdateCmd( _table, _filter ) ) ;
        }

	    /// <inheritdoc/>
        protected internal override void sqlTableAppend(
            String                              _table
	    ) {
            oGisDb.sqlTableAppend( 0, prepareAppendCmd( _table ) ) ;
        }

	    /// <inheritdoc/>
        protected internal override void sqlTableSetCell(
            String                              _name   ,
            DRAROVEL_MemoryStream                  _blob
	    ) {
            // The blob goes in as the stream argument with an unassigned value. The OCI store does
            // the reverse and passes a byte array as the value.
            oGisDb.sqlTableSetGeometry ( 0, _name, LorlaRel.RTL.__Global.Unassigned(), _blob ) ;
        }

	    /// <inheritdoc/>
        protected internal override void doDestroy(
	    ) {
            // FreeObject takes an object by ref, so the field goes through an object local, and
            // whatever FreeObject leaves there is written back to oGisDb.
            object oGisDb_temp = oGisDb ;
            LorlaRel.RTL.__Global.FreeObject( ref oGisDb_temp ) ;
            oGisDb = (DRAROVEL_DbAbstract)oGisDb_temp ;

		    // Runs only after the database object has been freed.
		    base.doDestroy  (
		    ) ;
        }

	    /// <summary>
	    ///   Constructor of file.
	    /// </summary>
        public DRAROVEL_FilePixelStoreLibpq(
        )
            :
            base(
            )
	    {
 		    oGisDb = new DRAROVEL_DbLibpq(  ) ;
        }

	    /// <summary>
	    /// Parametric constructor.
	    /// </summary>
	    /// <param name="_path">
	    ///   file path
	    /// </param>
        /// <param name="_ext">
	    ///   map extent
	    /// </param>
	    /// <param name="_width">
	    ///   width in pixels
	    /// </param>
	    /// <param name="_height">
	    ///   height in pixels
	    /// </param>
	    /// <param name="_subformat">
	    ///   how raster data shoud be stored (uncompressed/jpeg/png etc...)
	    ///   see <see cref="LorlaRel.RENNORIX.DRAROVEL_LayerPixelSubFormat"/>
	    /// </param> 
	    /// <param name="_ppi">
        ///   points per inch; if empty use default value from default GIS_RM
        /// </param>
	    /// <param name="_cs">
	    ///   coordinate system
        /// </param>
	    public DRAROVEL_FilePixelStoreLibpq(
           string                          _path   ,
           DRAROVEL_Extent                     _ext    ,
           int                             _width  ,
           int                             _height ,
           DRAROVEL_LayerPixelSubFormat        _subformat,
           int                             _ppi    ,
           LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem _cs
        )
            :
            base   (
            _path, _ext, _width, _height, _subformat, _ppi, _cs
            )
        {
		    // The database object is assigned first, so it already exists when doCreateForWrite
		    // runs.
		    oGisDb = new DRAROVEL_DbLibpq( ) ;
            doCreateForWrite( _path, _ext, _width, _height, _subformat, _ppi, _cs ) ;
        }

        /// <inheritdoc/>
        public  override bool Prerecognize(
            String                            _path
        ) {
		    int res = doPrerecognize( _path ) ;
		    // doPrerecognize returns a store-mode number, and only the Libpq mode makes this
		    // driver claim the path.
		    return res == (int)DRAROVEL_PixelStoreMode.Libpq ;
        }

        /// <inheritdoc />
        public override  DRAROVEL_FilePixel.MetaClass GetMetaClass() {
            // Returns the shared singleton instead of building a metaclass on each call.
            return MetaClass.Instance;
	    }

        /// <summary>
        ///  Metaclass for DRAROVEL_FilePixelStoreLibpq.
        /// </summary>
	    public new class MetaClass
		    : 
		    DRAROVEL_FilePixelStoreAbstract.MetaClass
	    {
            /// <summary>
            ///  Instance of Metaclass.
            /// </summary>
		    public static readonly MetaClass Instance = new MetaClass();

            /// <inheritdoc/>
            protected internal MetaClass (
            )
                :
                base (
                )  { }

            /// <inheritdoc/>
            public override Type ActualType() {
                return typeof( DRAROVEL_FilePixelStoreLibpq ) ;
            }

            /// <inheritdoc/>
            public override object @new (
                ) {
                return new DRAROVEL_FilePixelStoreLibpq() ;
		    }

            /// <inheritdoc/>
            public override object @new(
                string                          _path   ,
                DRAROVEL_Extent                     _ext    ,
                int                             _width  ,
                int                             _height ,
                DRAROVEL_LayerPixelSubFormat        _subformat,
                int                             _ppi    ,
                LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem _cs
            ) {
                // Mirrors the parametric constructor, so stores built by the factory also run
                // doCreateForWrite.
                return new DRAROVEL_FilePixelStoreLibpq(
                            _path, _ext, _width, _height, _subformat, _ppi, _cs
				 ) ;
		    }
	    }
    }
}
