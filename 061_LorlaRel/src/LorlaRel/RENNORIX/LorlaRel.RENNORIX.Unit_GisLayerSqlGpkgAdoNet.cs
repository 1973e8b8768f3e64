/*
 * Registers a GeoPackage-based SQL vector layer and implements it by passing database work to an
 * ADO.NET database object, which the constructor creates and doDestroy frees. Append and update
 * build their SQL parameter text only the first time a statement id is seen; later calls pass an
 * empty string so the database object can reuse the statement it already prepared. Build and
 * PreRecognize forward to the same object under the "Gpkg" name. A static metaclass singleton lets
 * the registry name and create instances.
 */
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Class autoregistration.
    /// </summary>
    public class Unit_GisLayerSqlGpkgAdoNet
    {
        /// <summary>
        /// Register class.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            // The operations argument is a bitmask with one bit per operation type, each shifted
            // by its enum value, so this enables Read, Write, Create and Merge.
            __Global.RegisterLayer(
                      "DK-TTKLS",
                      "SQL Layer Connector",
                      DRAROVEL_LayerSqlGpkgAdoNet.MetaClass.Instance,
                      ".ttkls;.ttklayer",
                      DRAROVEL_RegisteredLayerType.Vector,
                      DRAROVEL_RegisteredFormatType.Server,
                      ( 1 << (int)DRAROVEL_RegisteredOperationType.Read )
                      | ( 1 << (int)DRAROVEL_RegisteredOperationType.Write )
                      | ( 1 << (int)DRAROVEL_RegisteredOperationType.Create )
                      | ( 1 << (int)DRAROVEL_RegisteredOperationType.Merge ),
                      true
                    );
        }
    }

    /// <summary>
    ///   <para>
    ///     Standard SQL layer based on GeoPackage format.
    ///   </para>
    /// </summary>
    public class DRAROVEL_LayerSqlGpkgAdoNet : DRAROVEL_LayerSqlGpkgAbstract
    {
        #region Unit_GisLayerSqlAbstract

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // FreeObject takes a ref object, so the field is copied to a local and the result is
            // written back, leaving the field holding whatever FreeObject leaves in the reference.
            object db = oGisDb;
            LorlaRel.RTL.__Global.FreeObject(ref db);
            oGisDb = (DRAROVEL_DbAbstract)db;

            base.doDestroy();
        }

        /// <inheritdoc/>
        protected internal override void sqlTableAppend(
          int     _id  ,
          string  _table
        )
        {
          // Parameters and macros are built only while the statement for this id is unprepared,
          // and macroAppendParams runs after sqlTableAppend. Once the statement is prepared, an
          // empty string is passed instead of parameter text.
          if ( !oGisDb.sqlTablePrepared( _id ) ) {
            oGisDb.sqlTableAppend( _id, prepareAppendParams( _table ) );

            macroAppendParams() ;
          }
          else
            oGisDb.sqlTableAppend( _id, "" );
        }

        /// <inheritdoc/>
        protected internal override void sqlTableOpenWrite(
          int          _id  ,
          string       _table,
          DRAROVEL_Shape   _shp,
          string       _uidCol,
          long         _uidVal,
          bool         _skipGeom
        )
        {

          // This follows the same pattern as append. _skipGeom shapes both the prepared parameters
          // and the macros, so the first call for an id decides whether geometry is part of the
          // update.
          if ( !oGisDb.sqlTablePrepared( _id ) ) {
            oGisDb.sqlTableOpenWrite(
              _id,
              prepareUpdateParams( _table, _uidCol , _shp, _skipGeom)
            );
            macroUpdateParams(_skipGeom) ;
          }
          else
            oGisDb.sqlTableOpenWrite( _id, "" );
          // The uid value is set on every call, whether or not the statement was just prepared, so
          // each write targets its own record.
          oGisDb.sqlTableSetField( _id, _uidCol, _uidVal, 1 );
        }

        #endregion Unit_GisLayerSqlAbstract

        /// <summary>
        ///   Standard constructor.
        /// </summary>
        public DRAROVEL_LayerSqlGpkgAdoNet() : base()
        {
            oGisDb = new DRAROVEL_DbAdoNet() ;
        }

        /// <inheritdoc/>
        public override void Build(
          string              _path,
          DRAROVEL_Extent         _extent,
          DRAROVEL_ShapeType      _type,
          DRAROVEL_DimensionType  _dim
        ) {
          try {
            // base.Build sits in finally, so it runs even when sqlBuild throws, and the exception
            // still propagates.
            oGisDb.sqlBuild( _path, _extent, _type, "Gpkg", Name ) ;
          } finally {
            base.Build( _path, _extent, _type, _dim ) ;
          }
        }

        /// <inheritdoc/>
        public override bool PreRecognize(
          string   _path,
          ref string _new_path
        ) {
          // _new_path is never assigned here; recognition rests entirely on the database object's
          // answer.
          var val = oGisDb.PreRecognize( _path,
                                         "Gpkg",
                                         4
                                       );
          return val;
        }

        #region Metaclass

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
          return DRAROVEL_LayerSqlGpkgAdoNet.MetaClass.Instance;
        }

        /// <summary>
        ///   Metaclass declaraion.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerSqlGpkgAbstract.MetaClass
        {
            /// <summary>
            ///   Metaclass instance.
            /// </summary>
            public static readonly DRAROVEL_LayerSqlGpkgAdoNet.MetaClass
                                     Instance;

            /// <summary>
            ///   Metaclass constructor.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <summary>
            /// The static constructor creates the one shared instance that GetMetaClass and the
            /// registration return.
            /// </summary>
            static MetaClass()
            {
                Instance = new DRAROVEL_LayerSqlGpkgAdoNet.MetaClass();
            }

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof( DRAROVEL_LayerSqlGpkgAdoNet );
            }

            /// <inheritdoc/>
            public override object @new() { return new DRAROVEL_LayerSqlGpkgAdoNet();  }
        }
        #endregion Metaclass
    }
}
