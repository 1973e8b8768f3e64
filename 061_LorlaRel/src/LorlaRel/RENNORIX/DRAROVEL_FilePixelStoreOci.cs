/*
 * Stores raster pixel data through an OCI database object. It implements the same SQL hooks as the
 * libpq store but follows a prepared-statement sequence. Opening for write starts an update from a
 * select command, opens the update command and binds the append parameters. Appending binds
 * parameters only when slot 0 has no prepared statement yet. Cells are written as byte arrays
 * copied from the blob stream. Constructors, teardown, recognition and the MetaClass factory
 * follow the libpq pattern, using DRAROVEL_DbOci and the Oci store mode.
 */
namespace LorlaRel.RENNORIX {
    using System;
    using System.Linq;
    using System.IO;

    using LorlaRel.RTL;

    /// <summary>
	///  Pixel store file based on OCI.
	/// </summary>
	public partial class DRAROVEL_FilePixelStoreOci : DRAROVEL_FilePixelStoreAbstract {

	    /// <inheritdoc/>
        protected internal override System.IO.Stream sqlQueryGetCell(
            String                              _name   
	    ) {
            System.IO.Stream result = oGisDb.sqlQueryGetBlob ( _name, 0 ) ;
            return result ;
        }

	    /// <inheritdoc/>
        protected internal override void sqlTableOpenWrite(
            String                              _table  ,
            String                              _filter
	    ) {
            // The order matters: the select command starts the update, the update command then
            // opens the table, and macroAppendParams binds the table's parameters for the rows
            // that follow.
            oGisDb.sqlUpdateStart( 0, prepareSelectCommand( _table, _filter ) ) ;
            oGisDb.sqlTableOpenWrite( 0, prepareUpdateCommand( _table, _filter ) ) ;
            macroAppendParams( _table ) ;
        }

	    /// <inheritdoc/>
        protected internal override void sqlTableAppend(
            String                              _table
	    ) {
            // Parameters are bound once per prepared statement. The first append on an unprepared
            // slot binds them after appending, and later appends reuse them.
            if ( !oGisDb.sqlTablePrepared( 0 ) ){
                oGisDb.sqlTableAppend( 0, prepareAppendParams( _table ) ) ;
                macroAppendParams( _table ) ;
            } else {
                oGisDb.sqlTableAppend( 0, prepareAppendParams( _table ) ) ;
            }
        }

	    /// <inheritdoc/>
        protected internal override void sqlTableSetCell(
            String                              _name   ,
            DRAROVEL_MemoryStream                  _blob
	    ) {
            object  o_blob ;
            byte[]  temp_buf = null ;
            o_blob = LorlaRel.RTL.__Global.VarArrayCreate( new int[] { 0, (int)_blob.Size() }, 5 ) ;

            // The array is sized to Size, and only the first Size bytes of Memory are copied. For
            // example, a Size of 1000 gives a 1000-byte array whatever the length of the backing
            // memory.
            Array.Resize( ref temp_buf, (int)_blob.Size() );
            Array.Copy( _blob.Memory, temp_buf, _blob.Size() );
            
            o_blob = temp_buf ;
            // The bytes go in as the value with a null stream, the reverse of the libpq store.
            oGisDb.sqlTableSetGeometry ( 0, _name, o_blob, null ) ;
            o_blob = LorlaRel.RTL.__Global.Unassigned() ;
        }

         /// <inheritdoc/>
        protected internal override void doDestroy(
	    ) {
            // Same by-ref release as the libpq store: the object local lets FreeObject work on the
            // reference, and whatever it leaves goes back into oGisDb.
            object oGisDb_temp = oGisDb ;
            LorlaRel.RTL.__Global.FreeObject( ref oGisDb_temp ) ;
            oGisDb = (DRAROVEL_DbAbstract)oGisDb_temp ;

		    // Base teardown runs after the database object is released.
		    base.doDestroy  (
		    ) ;
        }

	    /// <summary>
	    ///  Constructor of file.
	    /// </summary>
	    public DRAROVEL_FilePixelStoreOci(
	    )
            :
            base(
            )
	    {
            oGisDb = new DRAROVEL_DbOci(  ) ;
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
	    public DRAROVEL_FilePixelStoreOci(
                String                          _path   ,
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
		    // Assigned before doCreateForWrite, so the database object exists during write setup.
		    oGisDb = new DRAROVEL_DbOci( ) ;
            doCreateForWrite( _path, _ext, _width, _height, _subformat, _ppi, _cs ) ;
        }

	    ///<inheritdoc/>
        public  override bool Prerecognize(
            String                            _path
        ) {
		    int res = doPrerecognize( _path ) ;
		    // Only the Oci mode from doPrerecognize makes this driver claim the path.
		    return ( res == (int)DRAROVEL_PixelStoreMode.Oci ) ;
	    }

	    /// <inheritdoc />
        public override  DRAROVEL_FilePixel.MetaClass GetMetaClass(
	    ) {
            // Returns the shared singleton metaclass.
            return MetaClass.Instance;
	    }

        /// <summary>
        ///   Metaclass for DRAROVEL_FilePixelStoreOci.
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
                )
            {}

		    /// <inheritdoc/>
            public override Type ActualType() {
                return typeof( DRAROVEL_FilePixelStoreOci ) ;
            }

            /// <inheritdoc/>
            public override object @new (
            ) {
                return new DRAROVEL_FilePixelStoreOci() ;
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
                return new DRAROVEL_FilePixelStoreOci(
                            _path, _ext, _width, _height, _subformat, _ppi, _cs
                        ) ;
            }
	    }
    }
}
