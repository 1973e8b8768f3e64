namespace LorlaRel.RENNORIX {
    using System ;

    using LorlaRel.RTL;

    /// <summary>
    ///   Layer that reads spatial data from a database using ADO library.
    /// </summary>
    public class DRAROVEL_LayerSqlSwAdo : DRAROVEL_LayerSqlSwAbstract {

        /// <summary>
        ///   Meta object.
        /// </summary>
        new public class MetaClass : DRAROVEL_LayerSqlSwAbstract.MetaClass {

           /// <summary>
           ///   Meta object instance.
           /// </summary>
           public static readonly MetaClass Instance = new DRAROVEL_LayerSqlSwAdo.MetaClass();

           /// <summary>
           ///   Constructor.
           /// </summary>
           internal protected MetaClass(

           ) : base () {
           }

	       static MetaClass() {
	        }

           /// <summary>
           ///   ActualType() virtual constructor.
           /// </summary>
           /// <returns> instance of DRAROVEL_Layer </returns>
           override public System.Type ActualType(
             ) {
               return typeof(DRAROVEL_LayerSqlSwAdo);
             }

           /// <inheritdoc/>
           public override object @new() {
               return new DRAROVEL_LayerSqlSwAdo();
             }
        }

        /// <summary>
        ///   Shared Connection.
        /// </summary>
        public ADODB._Connection SharedConnection {
          get {
            return fget_SharedConnection();
          }
          set {
             fset_SharedConnection(value);
          }
        }


        #region privates

        /// <summary>
        ///   Shared Connection.
        /// </summary>
        protected internal void fset_SharedConnection( ADODB._Connection _obj
        ) {
          (oGisDb as DRAROVEL_DbAdo).SharedConnection = _obj;
        }
        /// <summary>
        ///   Shared Connection.
        /// </summary>
        protected internal ADODB._Connection fget_SharedConnection(
        ) {
         ADODB._Connection result = (oGisDb as DRAROVEL_DbAdo).SharedConnection ;

         return result ;
        }


        /// <summary>
        ///   Get the geometry from sql query for a specific uid.
        /// </summary>
        /// <param name="_uid">
        ///   uid of the shape
        /// </param>
        /// <param name="_shapetype">
        ///   base type of Shape subclass
        /// </param>
        /// <param name="_cursor">
        ///   number of cursor
        ///   (this method changes the current shape if cursor in not sqlCursorSPRC)
        /// </param>
        protected internal override void sqlQueryGetGeometry( long _uid,
                                                              DRAROVEL_ShapeType _shapetype,
                                                              int _cursor
                                                              ) {
        DRAROVEL_Shape shape         ;
        object     oGeo          ;
        object     oFree         ;

        shape = null       ;

        cursorSql[_cursor].currShape = null  ;

       // Column index 0 of the geometry command and index 1 of the GEOUID command select the
       // geometry and uid columns; the variant returned holds a WKB stream.
       oGeo = oGisDb.sqlQueryGetGeomVAR(getCmdGEOMETRY(0), getCmdGEOUID(1), _cursor, false) ;

       // A WKB stream that fails to parse is not an error here: the partial shape is freed, shape
       // stays null, and the cursor keeps a null current shape.
       try {
         shape = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB( oGeo, null, null, false, 0, this ) ;
       }
       catch (Exception)
       {
         oFree = shape;
         LorlaRel.RTL.__Global.FreeObject(ref oFree);
         shape = (DRAROVEL_Shape)oFree;
       }
       if (shape == null) {
         return;
       }
       // Collections are simplified first, so a single-member collection lands in one of the typed
       // branches below instead of default.
       shape = simplifyCollection(shape);

       switch (shape.ShapeType)
       {
         case DRAROVEL_ShapeType.Point:
         {
           // Recreate copies the geometry into the cursor's reusable shape of the same type. The
           // temporary shape is then freed, so the cursor object never points at freed memory.
           cursorSql[_cursor].currPoint.Recreate(shape, null, true, _uid, this);

           oFree = shape; // avoid shallow free
           LorlaRel.RTL.__Global.FreeObject(ref oFree);
           shape = (DRAROVEL_Shape)oFree;
           cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint;

           break;
         }
         case DRAROVEL_ShapeType.MultiPoint:
         {
          cursorSql[_cursor].currMultipoint.Recreate( shape, null, true, _uid, this );

          oFree = shape; // avoid shallow free
          LorlaRel.RTL.__Global.FreeObject(ref oFree);
          shape = (DRAROVEL_Shape)oFree;
          cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint;

          break;
        }
         case DRAROVEL_ShapeType.Arc:
         {
           cursorSql[_cursor].currArc.Recreate(shape, null, true, _uid, this);

           oFree = shape; // avoid shallow free
           LorlaRel.RTL.__Global.FreeObject(ref oFree);
           shape = (DRAROVEL_Shape)oFree;
           cursorSql[_cursor].currShape = cursorSql[_cursor].currArc;

           break;
         }
         case DRAROVEL_ShapeType.Polygon:
         {
           cursorSql[_cursor].currPolygon.Recreate(shape, null, true, _uid, this);

           oFree = shape; // avoid shallow free
           LorlaRel.RTL.__Global.FreeObject(ref oFree);
           shape = (DRAROVEL_Shape)oFree;
           cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon;

           break;
         }
         case DRAROVEL_ShapeType.Complex:
         {
           // Complex shapes take an extra dimension argument; Unknown leaves the dimension to be
           // taken from the source shape.
           cursorSql[_cursor].currComplex.Recreate(shape, null, true, _uid, this, DRAROVEL_DimensionType.Unknown);

           oFree = shape; // avoid shallow free
           LorlaRel.RTL.__Global.FreeObject(ref oFree);
           shape = (DRAROVEL_Shape)oFree;
           cursorSql[_cursor].currShape = cursorSql[_cursor].currComplex;

         break;
        }
         default:
           // Any other shape type leaves the cursor without a current shape, so callers must test
           // currShape for null.
           cursorSql[_cursor].currShape = null  ;
           break;
         }
       }

       /// <summary>
       ///   Determine GEOUID field name as compliant with SpatialWare recommendations.
       /// </summary>
       /// <param name="_cursor">
       ///   cursor number (values from 0 to (sqlCursorsCnt -1))
       /// </param>
       /// <returns>
       ///   actual geometry uid field compliant with SpatialWare recommendations
       /// </returns>
        protected internal override String sqlQueryNameGEOUID( int _cursor
                                                             )
        {
         // The GEOUID column choice is resolved once, on the first call, and cached in fixGEOUID;
         // every later call and cursor reuses that index without asking the database again.
         if ( fixGEOUID < 0 )
           {
             fixGEOUID = oGisDb.sqlQueryNameGEOUID( getCmdGEOUID( 0 ),
                                                     getCmdGEOUID( 1 ),
                                                     _cursor                   ) ;
          }
          return getCmdGEOUID( fixGEOUID ) ;
       }

       /// <summary>
       ///   Get value of geometry uid field for the current record compliant
       ///   with SpatialWare recommendations.
       /// </summary>
       /// <param name="_cursor">
       ///   cursor number (values from 0 to (sqlCursorsCnt -1))
       /// </param>
       /// <returns>
       ///   value of geometry uid field for the current record compliant with
       ///   SpatialWare recommendations
       /// </returns>
       protected internal override object sqlQueryGetGEOUID( int _cursor
                                                           )
       {
         return oGisDb.sqlQueryGetGEOUID( sqlQueryNameGEOUID( _cursor ), _cursor ) ;
       }

        /// <summary>
        ///   Append new record (only Attributes). You can then enter any Borland DB correct statement.
        /// </summary>
        /// <param name="_id">
        ///   number of used cursor (database)
        /// </param>
        /// <param name="_table">
        ///   table name of fields
        /// </param>
        protected internal override void sqlTableAppend( int _id,
                                                         string _table)
        {
        // A filter on uid -1 opens the table with an empty row set, so the append works on a new
        // record without loading existing rows.
        oGisDb.sqlTableAppend(_id, prepareSelectCommand(_table, prepareFilterUid(-1)));
    }

        /// <summary>
        ///   Prepare table for writing the record to cursor.
        /// </summary>
        /// <param name="_id">
        ///   number of used cursor (database)
        /// </param>
        /// <param name="_table">
        ///   table with found records according to criteria filter
        /// </param>
        /// <param name="_uidCol"></param>
        /// <param name="_uidVal"></param>
        protected internal override void sqlTableOpenWrite( int _id,
                                                            string _table,
                                                            string _uidCol,
                                                            long _uidVal)
        {
            // The write cursor is opened on the single row whose uid equals _uidVal. _uidCol is
            // not used; the filter is built from the uid value alone.
            string s = prepareSelectCommand(_table, prepareFilterUid(_uidVal));
            oGisDb.sqlTableOpenWrite(_id, s);
        }

        /// <summary>
        ///   Set the GEOMETRY field value from the shape. The Put operation has to be posted using
        ///   the table TableInsert or TableEdit.
        /// </summary>
        /// <param name="_id">
        ///   number of used cursor (database)
        /// </param>
        /// <param name="_name">
        ///   geometry field name
        /// </param>
        /// <param name="_shp">
        ///   shape from which the value will be taken
        /// </param>
        protected internal override void sqlTableSetGeometry( int _id,
                                                              String _name,
                                                              DRAROVEL_Shape _shp)
        {
            object stm = null;
            // The shape is sent to the database as a WKB stream. The local stream reference is
            // unassigned afterwards so the stream is not held after the call.
            _shp.ExportToWKB(ref stm);
            object __sqlSetGeometryStream__stm = stm;
            oGisDb.sqlTableSetGeometry(_id, _name, __sqlSetGeometryStream__stm, null);
            __sqlSetGeometryStream__stm = LorlaRel.RTL.__Global.Unassigned();

        }
       /// <summary>
       ///   Bind field value to a database field for faster access using GetBindedField.
       /// </summary>
       /// <param name="_name">
       ///   field name to be bind
       /// </param>
       /// <param name="_cursor">
       ///  associated cursor
       /// </param>
       /// <returns>
       ///   assigned database field uid
       /// </returns>
        protected internal override int bindFieldInternal( String _name,
                                                           int _cursor
                                                         )
        {
              int result = oGisDb.sqlBindField( _name, _cursor ) ;
              return result ;
        }
        /// <summary>
        ///   Read field value directly from cursor.
        ///   Internal use only.
        /// </summary>
        /// <param name="_shape">
        ///   shape from which the value will be taken
        /// </param>
        /// <param name="_field">
        ///   database field uid to be read. (0 &lt;_field&gt; NoOfFields)
        /// </param>
        /// <param name="_cursor">
        ///  associated cursor
        /// </param>
        /// <returns>
        ///   field value (string, integer or double)
        /// </returns>
        protected internal override Object getBindedFieldInternal(
                                                                            object  _shape,
                                                                            int _field,
                                                                            int _cursor
                                                                            )
        {
            DRAROVEL_Shape oShape;

            object result = LorlaRel.RTL.__Global.Unassigned();
            bool fetched;

            oShape = _shape as DRAROVEL_Shape;

            if (oShape == null)
                return result;

            // A uid of -1 marks a shape that may have been deleted; it returns Unassigned instead
            // of reading stale field values.
            if (oShape.Uid == -1)//handling possibly deleted shape
                return result;

            // For an editable shape whose record has to be fetched by macro, a field index of -1
            // only moves the cursor to that record and reads nothing.
            if (oShape.IsEditable && macroFetchRecord(oShape.Uid, _cursor))
                oGisDb.sqlGetBindedField(-1, true, _cursor); // just fetch



            // The record is fetched again only when the cursor's current shape differs from the
            // requested one, so repeated field reads on the same shape avoid a round trip. The
            // flag also tells the database layer whether its row buffer is fresh.
            fetched = (cursorSql[_cursor].currShape == null) || (cursorSql[_cursor].currShape.Uid != oShape.Uid);
            if (fetched)  // to many requests for fetching.
             cursorSql[_cursor].currShape = GetShape(((DRAROVEL_Shape) ((_shape))).Uid, _cursor);

            result = oGisDb.sqlGetBindedField(_field, fetched, _cursor);

            return result;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy() {
            // The database wrapper is freed before base.doDestroy, so the base teardown must not
            // reach oGisDb.
            object __objectToDispose__oGisDb = oGisDb;
            LorlaRel.RTL.__Global.FreeObject(ref __objectToDispose__oGisDb);
            oGisDb = (DRAROVEL_DbAbstract)(__objectToDispose__oGisDb);
            base.doDestroy();

        }
        #endregion

         #region constructors

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public DRAROVEL_LayerSqlSwAdo() : base() {
          // Every instance owns its own ADO database wrapper; SharedConnection casts oGisDb to
          // DRAROVEL_DbAdo and relies on this type.
          oGisDb = new DRAROVEL_DbAdo() ;
        }
        #endregion constructors

        #region methods

        /// <inheritdoc/>
        public override void Build(

            string                _path ,
            DRAROVEL_Extent           _extent ,
            DRAROVEL_ShapeType        _type ,
            DRAROVEL_DimensionType    _dim
        )
        {
            // base.Build runs in finally, so the layer's own build state is set up even when
            // creating the database structure throws. The exception is still passed on to the
            // caller.
            try {
                oGisDb.sqlBuild(
                    _path,
                    _extent,
                    _type,
                    "SpatialWare",
                    this.Name
                );
            }
            finally {
                base.Build(
                    _path,
                    _extent,
                    _type,
                    _dim
                );
            }
        }

        /// <inheritdoc/>
        public override bool PreRecognize(
            string  _path,
            ref string _new_path
        )
        {
            // The value 1 selects the ADO driver type; recognition is delegated to the database
            // wrapper for the SpatialWare dialect.
            bool result = oGisDb.PreRecognize(_path,"SpatialWare",1 /*dtADO*/);

            return result;
        }
        #endregion methods

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass(

           ) {
               return DRAROVEL_LayerSqlSwAdo.MetaClass.Instance;
             }
    }
 }
