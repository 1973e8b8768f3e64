/*
 * Holds the public operations of the abstract OGIS SQL layer: construction, table creation in
 * Build, import and merge from other vector layers, saving edits, uid allocation, listing the
 * registered layers, dormant mode, and the table-name properties. Build, ImportLayerEx,
 * MergeLayerEx and SaveData each wrap the macro procedures between a connect and a disconnect, and
 * run inserts between macroUpdateStart and macroUpdateEnd so that uid counters and transactions
 * are set up and committed. Uids come from an in-memory counter seeded from the largest GID in
 * single-user mode, and from a row reserved in the geometry table in multi-user mode. The table
 * names are derived from the master table values read in setUp and macroConnect, prefixed with the
 * schema when one is set.
 */
namespace LorlaRel.RENNORIX
{
#pragma warning disable 1591

    using System;
    using System.Windows.Forms;
    using System.IO;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    using static LorlaRel.RTL.__Global;
    using static LorlaRel.RENNORIX.__Global;

    /// <summary>
    ///   Common SQL layers (vectors) ancestor for Sql Ogis layers.
    /// </summary>
    public abstract partial class DRAROVEL_LayerSqlOgisAbstract : DRAROVEL_LayerVectorSqlAbstract
    {
        public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_LayerVectorSqlAbstract.MetaClass
        {
            public static readonly LorlaRel.RENNORIX.DRAROVEL_LayerSqlOgisAbstract.MetaClass Instance = new LorlaRel.RENNORIX.DRAROVEL_LayerSqlOgisAbstract.MetaClass();
            protected internal MetaClass() {}
            
            public override System.Type ActualType()
            {
                return typeof( LorlaRel.RENNORIX.DRAROVEL_LayerSqlOgisAbstract );
            }
            
            public override object @new( ) // unhandled static function
            {
                throw new System.Exception( "abstract method" );
            }
            
        }
        public DRAROVEL_LayerSqlOgisAbstract()
            : base()
        {
            // The Joins and Snap sub-type flags are added to whatever the base constructor set.
            FSubType |= (int)DRAROVEL_LayerSubType.Joins | (int)DRAROVEL_LayerSubType.Snap ;
            // -1 marks the single-user uid counter as not loaded yet, so GetLastUid reads it from
            // the database on first use.
            lastNewUid = -1;
            isWkt        = false;
            isBlob       = false ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.DRAROVEL_LayerSqlOgisAbstract.MetaClass.Instance ;
        }

        /// <inheritdoc/>
        public override void  Build(       string           _path  ,
                                    DRAROVEL_Extent _extent,
                                           DRAROVEL_ShapeType   _type  ,
                                    DRAROVEL_DimensionType      _dim
                                   )
        {
            // The base build runs first, and a read-only layer then stops before any table is
            // touched.
            base.Build (_path, _extent, _type, _dim);
            if (IsReadOnly) return ;

            // With a path, a temporary layer of the same runtime type is configured from this one
            // (SQL parameters, path, execute event, CS, password handler and shared connection)
            // and creates the tables over its own connection; it is freed afterwards. Without a
            // path, this layer creates its own tables.
            if (!IsStringEmpty(_path))
            {
                DRAROVEL_LayerSqlOgisAbstract lv = Activator.CreateInstance(this.GetType()) as DRAROVEL_LayerSqlOgisAbstract ;
                lv.FSQLParameters.Assign(FSQLParameters);
                try
                {
                    lv.Path = _path ;

                    lv.oGisDb.SQLExecuteEvent = oGisDb.SQLExecuteEvent;
                    lv.CS                     = this.CS;
                    lv.FOnPassword            = this.FOnPassword;
                    macroSetSharedConnection(lv);
                    lv.macroConnect();

                    try {
                        try
                        {
                            // Errors from creating the master table and from dropping old tables
                            // are ignored; only a failure in macroTableCreate reaches the caller.
                            lv.macroMasterCreate();  // create master table (like sql 92)
                        }
                        catch (Exception) {}
                        try
                        {
                            lv.macroTableDrop();   // drop feature and geometry table (if exists)
                        }
                        catch (Exception) {}
                        lv.macroTableCreate(_extent, _type, _dim);  // create feature and geometry table
                    }
                    finally
                    {
                        // The temporary layer disconnects even when table creation fails, and it
                        // is then freed in the outer finally.
                        lv.macroDisconnect() ;
                    }
                }
                finally
                {
                    object objLayer = lv ;
                    FreeObject( ref objLayer ) ;
                    lv = objLayer as DRAROVEL_LayerSqlOgisAbstract ;
                }

            }
            else
            {
                macroConnect() ;

                try {
                    try
                    {
                        macroMasterCreate();  // create master table (like sql 92)
                    }
                    catch (Exception) {}

                    macroTableCreate (_extent, _type, _dim);  // create feature and geometry table
                }
                finally
                {
                    macroDisconnect() ;
                }

            }
        }

        /// <inheritdoc/>
        public override void ImportLayerEx(       DRAROVEL_LayerVector        _layer      ,
                                           DRAROVEL_Extent _extent,
                                                  DRAROVEL_ShapeType          _type       ,
                                                  string                  _scope      ,
                                                  DRAROVEL_Shape              _shape      ,
                                                  String                  _de9im      ,
                                                  Boolean                 _truncated
                                          )
        {
            if ( IsReadOnly ) return ;

            if ( _layer == null ) return ;

            DRAROVEL_Shape shp       ;
            DRAROVEL_Shape shp2      ;
            DRAROVEL_ShapeType tstp  ;
            bool first           ;
            DRAROVEL_DimensionType dim ;
            int fldLength ;
            uint cntr     = 0 ;
            // The source's last uid is the progress total that RaiseBusyShake reports against.
            long luid     = _layer.GetLastUid() ;
            bool abortFlag= false ;


            Extent = _layer.Extent;

            tstp = _type ;

            first = true ;

            RaiseBusyPrepare  ( _layer, Format( _rsrc(GIS_RS_BUSY_SAVE), Name ) );
            // The view name is saved here and restored in the outer finally before the layer is
            // reopened.
            String _sdb = FViewFeatures ;
            try {
                try{
                    // Existing tables are dropped over a fresh connection, and failures are
                    // ignored so that the import can continue with Build.
                    macroDisconnect();
                    macroConnect();
                    macroTableDrop();  // drop feature and geometry table (if exists)
                    macroDisconnect();
                }
                catch(Exception) { }

                ViewFeatures = "";
                // Build registers the tables with a zero extent and the source dimension;
                // macroMasterUpdate later writes the actual shape type and dimension.
                Build( Path, __Global.GisExtent( 0, 0, 0, 0 ), _type, _layer.DefaultDimension ) ;
                dim     = _layer.DefaultDimension ;
                SupportedDimensions = _layer.SupportedDimensions ;

                macroConnect();

                // With ViewFeatures empty, fget_ViewFeatures returns TableFeatures, and
                // macroShapeUpdate writes attribute rows only when those two names match.
                ViewFeatures = "";
                Fields.Clear();

                ImportStructure(_layer);

                try {
                    // The column-name length limit comes from the dialect value behind command 60;
                    // when it is not an integer, 16 is used.
                    fldLength = StrToInt( getCmd( 60 ) );
                }
                catch ( System.Exception )
                {
                    fldLength = 16;
                }
                PrepareExportFieldNames( fldLength ) ;

                // macroTableAlter adds the imported fields as columns of the feature table before
                // any rows are inserted.
                macroTableAlter(this);// alter feature table

                // NOTE! textmemo fields are not saved!
                ExportStructureToFLD( ) ;

                // macroUpdateStart resets lastUid to -1, so the first imported shape takes its uid
                // from macroUidNew and each later one adds 1.
                macroUpdateStart() ; // init inserts
                macroBeginBatchMode( );
                try {
                    DRAROVEL_LayerVectorEnumerator en1 = _layer.Loop(_extent, _scope, _shape, _de9im ).GetEnumerator();
                    try {
                        while ( en1.MoveNext( ) )
                        {
                            shp = en1.GetCurrent( );
                            // PrepareExportShape may return the source object itself or a new
                            // copy, and only a copy is freed in the finally below.
                            shp2 = shp.PrepareExportShape( this.CS, _extent, _truncated, true )  ;
                            if ( shp2 != null )
                            {
                                try{
                                    // Deleted shapes are skipped, and so are shapes of another
                                    // type unless the requested type is Unknown. The first written
                                    // shape sets the extent and the dimension, and later ones only
                                    // widen the extent.
                                    if ( !shp2.IsDeleted && ( ( shp2.ShapeType == tstp ) || ( tstp == DRAROVEL_ShapeType.Unknown ) ))
                                    {
                                        if ( first )
                                        {
                                            Extent = shp2.Extent ;
                                            first    = false ;
                                            dim      = shp2.Dimension ;
                                        }
                                        else Extent = GisMaxExtent( Extent, shp2.Extent ) ;

                                        macroShapeUpdate ( shp2, true ) ;
                                    }
                                }
                                finally
                                {
                                    if ( !ReferenceEquals( shp, shp2 ) )
                                    {
                                        object objShp = shp2 ;
                                        FreeObject( ref objShp ) ;
                                        shp2 = objShp as DRAROVEL_Shape ;
                                    }
                                }
                            }

                            // cntr is tested before it is increased, so progress is reported on
                            // the 2nd, 102nd, 202nd shape and so on; an abort stops the loop, but
                            // the finally still updates the master row.
                            if ( cntr % 100 == 1 )
                            {
                                abortFlag = RaiseBusyShake( _layer, shp.Uid, luid ) ;
                                if ( abortFlag )  break ;
                            }
                            cntr ++ ;
                        }
                    }
                    finally
                    {
                         en1.Dispose();
                    }
                }
                finally
                {
                    // The master row gets the collected extent, the requested type and the first
                    // shape's dimension, even after an abort or an exception.
                    macroMasterUpdate( Extent, tstp, "", dim ) ;
                    macroUpdateEnd() ;  // end of inserts
                    macroEndBatchMode( );

                    FIsModified = false ; // niezbedne w przypadku bazy
                }
            } finally {
                 // Reconnecting and reopening happen in one try; a failure leaves the layer closed
                 // and is not reported, and the busy state is released either way.
                 try {
                    macroDisconnect();
                    Items.Clear() ;
                    Fields.Clear();
                    FIsModified = false ;
                    FIsOpened = false ;
                    ViewFeatures = _sdb ;
                    Open() ;
                }
                catch (Exception) {
                }
                RaiseBusyRelease(_layer);
            }
        }

        /// <inheritdoc/>
        public override void MergeLayerEx(DRAROVEL_LayerVector    _layer ,
                                                  DRAROVEL_Extent _extent,
                                                  DRAROVEL_ShapeType      _type  ,
                                                  string              _scope ,
                                                  DRAROVEL_Shape          _shape ,
                                                  String             _de9im ,
                                                  Boolean            _truncated,
                                                  Boolean            _restrict
                                         )
        {
            if (IsReadOnly) return;

            if (_layer == null) return;

            DRAROVEL_Shape lv_shp;
            DRAROVEL_Shape ToWriteShape       ;
            DRAROVEL_ShapeType lv  ;
            bool first ;
            long luid ;
            bool abortFlag= false ;

            int fldLength ;
            uint cntr     = 0;
            string sdb = FViewFeatures;
                                     
            // Merge works over a fresh connection to the existing tables, which are not dropped or
            // rebuilt.
            macroDisconnect () ;
            macroConnect();

            luid = _layer.GetLastUid();

            this.Extent = this.Extent;
            // A whole-world extent means the layer has no real extent yet, so the first merged
            // shape replaces it; otherwise each merged shape widens the current extent.
            if (GisIsWholeWorld(this.Extent))
                first = true;
            else
                first = false ;

            cntr  = 0 ;
            lv    = _type ;

            RaiseBusyPrepare(_layer, Format(_rsrc(GIS_RS_BUSY_SAVE), Name));
            try {
                try {
                    fldLength = StrToInt( getCmd( 60 ) );
                }
                catch ( System.Exception )
                {
                    fldLength = 16;
                }

                ViewFeatures = "";

                PrepareExportFieldNames( fldLength ) ;
                // The source layer prepares its export names with the same length limit; the last
                // argument is true when the source is a different layer.
                _layer.PrepareExportFieldNames( fldLength, !ReferenceEquals( this, _layer ) ) ;

                // MergeStructure adds the source fields to this layer according to _restrict
                // before the inserts start.
                MergeStructure( _layer, _restrict, true );

                // NOTE! textmemo fields are not saved!

                macroUpdateStart() ; // init inserts

                try {
                    DRAROVEL_LayerVectorEnumerator en1 = _layer.Loop(_extent, _scope, _shape, _de9im ).GetEnumerator();
                    try {
                        while ( en1.MoveNext( ) )
                        {
                            lv_shp = en1.GetCurrent( );
                            // As in ImportLayerEx, a prepared copy is written and freed, and the
                            // source shape is never freed here.
                            ToWriteShape = lv_shp.PrepareExportShape( this.CS, _extent, _truncated, true )  ;
                            if (ToWriteShape != null)
                            {
                                try{
                                    if ( (!ToWriteShape.IsDeleted) && ((ToWriteShape.ShapeType == lv) || (lv == DRAROVEL_ShapeType.Unknown)) )
                                    {
                                        if (first)
                                        {
                                            this.Extent = ToWriteShape.Extent;
                                            first    = false ;
                                        }
                                        else
                                            this.Extent = GisMaxExtent(this.Extent, ToWriteShape.Extent) ;

                                        macroShapeUpdate (ToWriteShape, true) ;
                                    }
                                }
                                finally {
                                    if ( !ReferenceEquals( lv_shp, ToWriteShape ) )
                                    {
                                        object objShp = ToWriteShape ;
                                        FreeObject( ref objShp ) ;
                                        ToWriteShape = objShp as DRAROVEL_Shape ;
                                    }
                                }
                            }

                            // Progress is reported on the same schedule as in ImportLayerEx, on
                            // the 2nd, 102nd shape and so on.
                            if ( cntr % 100 == 1 )
                            {
                                abortFlag = RaiseBusyShake(_layer, lv_shp.Uid, luid);
                                if (abortFlag)  break ;
                            }
                            cntr ++ ;
                        }
                    }
                    finally
                    {
                         en1.Dispose();
                    }
                }
                finally
                {
                    // The master row gets the merged extent, the requested type and the layer's
                    // current default dimension.
                    macroMasterUpdate(this.Extent, lv, Table, DefaultDimension) ;
                    macroUpdateEnd();

                   FIsModified = false ; // niezbedne w przypadku bazy
                }
            } finally {
                // The view name is restored, but unlike in ImportLayerEx the layer is not
                // reopened.
                ViewFeatures = sdb ;
                RaiseBusyRelease(_layer) ;
            }
        }

        /// <summary>
        /// Force reading structure and calculate all uids.
        /// </summary>
        public void ReStructure()
        {
            macroQueryStructure();
        }

        /// <inheritdoc/>
        public override TList<DRAROVEL_LayerInfo> GetAvailableLayers()
        {
            string nm;
            int it;
            DRAROVEL_ShapeType lv = DRAROVEL_ShapeType.Unknown ;

            TList<DRAROVEL_LayerInfo> lst = new TList<DRAROVEL_LayerInfo>() ;

            try {
                macroConnect ();
                try {
                    try {

                    // The master and SRS join is opened and closed at once; if it fails, the inner
                    // catch skips the listing, and an empty list is returned.
                    sqlQueryOpen(
                                 Format(getCmd(7),
                                        getCmdSRSTable(),
                                        prepareMasterQuery( strCatalog, strSchema, strName, true )
                                       ),
                                 0
                                ) ;
                    oGisDb.sqlQueryClose(0);

                    // Command 8 reads each registered geometry table name with its geometry type
                    // code, by column position 0 and 1.
                    oGisDb.sqlQueryOpen(getCmd(8), 0) ;
                    while ( !oGisDb.sqlQueryEof(0) )
                    {
                                nm = VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) );
                                it = VarToInt32( oGisDb.sqlQueryGetFieldById( 1, 0 ) );
                                // This mapping is wider than the one in setUp: codes 2, 4, 6, 8
                                // and 10 are also listed as Point, and so is any unknown code.
                                switch (it) {
                                   case 0 :
                                   case 1 :
                                   case 2:
                                   case 4:
                                   case 6:
                                   case 8:
                                   case 10:
                                            lv = DRAROVEL_ShapeType.Point ;
                                            break;
                                   case 11 :
                                   case 5 :
                                            lv = DRAROVEL_ShapeType.Polygon ;
                                            break;
                                   case 9:
                                   case 3:
                                            lv = DRAROVEL_ShapeType.Arc ;
                                            break;
                                   case 7:
                                            lv = DRAROVEL_ShapeType.MultiPoint ;
                                            break;
                                   default:
                                            lv = DRAROVEL_ShapeType.Point ;
                                            break;

                                }
                                lst.Add( new DRAROVEL_LayerInfo( nm, DRAROVEL_RegisteredLayerType.Vector, lv ) );
                                oGisDb.sqlQueryMoveNext( 0 ) ;
                    }
                    }
                    catch (Exception){}
                }
                finally {
                    oGisDb.sqlQueryClose(0) ;
                    macroDisconnect () ;
                }
            }
            catch (EGIS_Exception ex) {
                // Only EGIS_Exception, for example from a failed macroConnect, is logged and
                // followed by the partial list; other exception types propagate.
                DRAROVEL_Logger.AsError(__Global.GetClassName(this), ex.Message);
            }
            return lst;
        }

        /// <inheritdoc/>
        public override void  RevertShapes()
        {
            base.RevertShapes();

            // The cached shapes of cursors 0 and 1 are dropped, so no reverted shape is returned
            // by cursorShape.
            for (int i = 0; i < 2; i++)
                cursorSql[i].currShape = null;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Shape GetShape(long _uid, int _cursor)
        {
            lockThread();
            try
            {

            DRAROVEL_Shape lv ;
            // Edited and in-memory shapes are served by the base class first.
            lv = base.GetShape(_uid, _cursor);
            if (lv != null)
                return lv;

            if (cursorShape(_cursor) != null && cursorShape(_cursor).Uid == _uid)
                return cursorShape(_cursor);

            // The cursor is moved forward while the uids stay below the target; this depends on
            // rows arriving in uid order, and it stops once a larger uid or no shape comes up.
            while (!cursorEof(_cursor))
            {
                cursorNext(_cursor);
                if (cursorShape(_cursor) != null)
                {
                    if (cursorShape(_cursor).Uid == _uid)
                        return cursorShape(_cursor);

                    if (cursorShape(_cursor).Uid > _uid)
                        break;
                }
                else
                    break ;
            }

            // Otherwise the cursor is requeried with a uid window from _uid to _uid + 500 (command
            // 58), with JoinPrimary disabled so that rows are ordered by uid; for example, uid
            // 1200 selects 1200 to 1700, and later requests inside that window are served by the
            // forward walk above.
            cursorSql[_cursor].disableJoinPrimary = true;
            try {
                cursorFirst(_cursor, false, GisWholeWorld(), Format(getCmd(58), "GIS_UID", _uid, "GIS_UID", _uid + 500), null, "", true);
            }
            finally {
                cursorSql[_cursor].disableJoinPrimary = false;
            }

            if (cursorShape(_cursor) != null && cursorShape(_cursor).Uid == _uid)
                return cursorShape(_cursor);

            }
            finally
            {
                unlockThread();
            }

            return null;
        }


        /// <inheritdoc/>
        public override long GetLastUid()
        {
            lockThread();
            try
            {

            // In single-user mode the largest GID is read once and cached in lastNewUid, and
            // GetNewUid increases it from there.
            if (MultiUserMode == DRAROVEL_MultiUser.SingleUser)
            {
                if (lastNewUid == -1)
                    lastNewUid = macroUidLast();

                return lastNewUid;
            }
            else
            {

                long ll1, ll2;

                // In multi-user mode the database is asked every time, and the larger of its value
                // and the base class value is returned.
                ll1 = macroUidLast();
                ll2 =  base.GetLastUid();
                if (ll1 > ll2)
                    return ll1;
                else
                    return ll2;
            }

            }
            finally
            {
                unlockThread();
            }
        }

        /// <inheritdoc/>
        public override long GetNewUid()
        {
            lockThread();
            try
            {

            if (MultiUserMode == DRAROVEL_MultiUser.SingleUser)
            {
                lastNewUid = lastNewUid + 1;
                return lastNewUid ;
            }
            else
            {
                // In multi-user mode a uid is claimed by inserting a placeholder row in the
                // database, so other users cannot take the same one.
                return macroUidReserve();
            }

            }
            finally
            {
                unlockThread();
            }
        }

        /// <inheritdoc/>
        public override void  SaveData()
        {

            // Field rules are saved before the read-only check, so they are written even for a
            // read-only layer.
            SaveFieldRules();

            if (IsReadOnly) return;

            iCodePage      = CodePage       ;
            iJoinCodePage  = JoinCodePage   ;

            int    i          ;
            DRAROVEL_Shape shp    ;
            Boolean first     ;

            UInt32 cntr       = 0 ;
            int cnt           = Items.Count ;
            bool abortFlag    = false ;

            RaiseBusyPrepare( this, Format( _rsrc(GIS_RS_BUSY_SAVE), Name ) );
            try {

            // SQLite layers keep their existing connection, and all other databases reconnect
            // before saving.
            if (!oGisDb.IsSqlite)
                macroConnect() ;

                macroTableAlter(this) ;  // Alter feature table

                first = true ;


                // NOTE! textmemo fields are not saved!
                ExportStructureToFLD( ) ;

                bool doFinally = false ;
                macroUpdateStart() ; // init inserts
                try {
                    // Only modified items are written: deleted ones are removed from both tables,
                    // and the others are updated with import=false, which keeps their own uids.
                    for (i = 0; i <= Items.Count - 1; i++)
                    {
                        shp = Items[i]  ;

                        if (! shp.IsModified)
                            continue;

                        if (shp.IsDeleted)
                        {
                            macroShapeDelete(shp.Uid);
                            continue;
                        }

                        // For the first written shape, a no-world or whole-world extent is first
                        // replaced by that shape's extent, so the extent ends up covering only
                        // real data.
                        if (first)
                        {
                            if ( GisIsNoWorld(Extent) || GisIsWholeWorld(Extent))
                                Extent = shp.Extent ;

                            first    = false ;
                        }

                        Extent = GisMaxExtent(Extent, shp.Extent) ;

                        macroShapeUpdate(shp, false);

                        ++cntr ;

                        // cntr is increased before the test here, so progress is reported on the
                        // 1st, 101st, 201st modified shape and so on.
                        if (cntr  % 100 == 1 )
                        {
                            abortFlag = RaiseBusyShake( this, i + 1, cnt ) ;
                            if ( abortFlag )  break ;
                        }
                    }

                    // doFinally is set only when the loop ends without an exception, an abort
                    // included. The master row is then updated if any shape was written, and Items
                    // is cleared; after an exception Items keeps its edits.
                    doFinally = true ;
                }
                finally
                {
                    if (doFinally)
                    {
                        if (!first)
                            macroMasterUpdate(Extent, DefaultShapeType, Table, DefaultDimension) ;

                        Items.Clear() ;

                    }

                    macroUpdateEnd();

                    // The structure is read again, and each cursor's candidate list and cached
                    // shape are reset, so that the next reads come from the saved tables.
                    macroQueryStructure();

                    FIsModified = false ;


                    for (i = 0; i < 2; i++)
                    {
                        prepareCandidates(i);

                        // cleanup cursor buffer
                        cursorSql[i].currShape = null ;
                        if (oGisDb.IsSqlite)
                            oGisDb.sqlQueryClose(i) ;
                    }
                }

            }
            finally
            {
                RaiseBusyRelease(this) ;
            }
            // The base save runs after the busy state has been released.
            base.SaveData();
        }


        /// <inheritdoc/>
        public override int DormantGain()
        {
            // The gain is 1 whenever dormant mode is on, and 0 otherwise.
            return DormantMode == DRAROVEL_LayerDormantMode.Off ? 0 : 1 ;
        }

        /// <inheritdoc/>
        public override void Dormant()
        {
        if (DormantMode == DRAROVEL_LayerDormantMode.Off)
           return;

            base.Dormant();

            // Dormant mode releases query cursor 0 and both table handles; the connection itself
            // is not closed here.
            oGisDb.sqlQueryClose(0) ;

            oGisDb.sqlTableClose(0) ;
            oGisDb.sqlTableClose(1) ;
        }

        /// <summary>
        /// Master table name.
        /// </summary>
        public string TableMaster
        {
            get
            {
                return fget_TableMaster() ;
            }	 
        }

        /// <summary>
        /// Geometry table name.
        /// </summary>
        public string TableGeometry
        {
            get 
            {
                return fget_TableGeometry() ;
            }	 
        }

        /// <summary>
        /// Feature table name.
        /// </summary>
        public string TableFeatures
        {
            get 
            {
                return fget_TableFeatures() ;
            }	 
        }

        protected internal string fget_TableMaster()  // get( )
        {
            // The master table name is the dialect value behind command 62.
            return getCmd(62);
        }

        protected internal string fget_TableGeometry()  // get( )
        {
            // The schema prefix is added except on MS Jet; for example, schema "gis" and table
            // "roads" give "gis.roads".
            if ( !IsStringEmpty( strSchema ) && !oGisDb.IsMsJet )
              return Format( "%s.%s", strSchema, nameTableGeometry );
            else
              return nameTableGeometry ;
        }
        protected internal string fget_TableFeatures()  // get( )
        {
            if ( !IsStringEmpty( strSchema ) && !oGisDb.IsMsJet )
              return Format( "%s.%s", strSchema, nameTableFeatures );
            else
              return nameTableFeatures ;
        }

        protected internal override string fget_ViewFeatures()  // get( )
        {
            // A view name that is set takes priority; otherwise reads and writes use the feature
            // table.
            return !IsStringEmpty(FViewFeatures)  ? FViewFeatures : fget_TableFeatures() ;
        }
    }
}
