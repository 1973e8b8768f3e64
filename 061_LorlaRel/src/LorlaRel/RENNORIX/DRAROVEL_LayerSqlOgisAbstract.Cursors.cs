/*
 * Opens an OGIS-style SQL vector layer and walks its records through numbered cursors. setUp
 * connects, reads the layer's row from the geometry-columns master table joined with the spatial
 * reference table, and takes from it the dimension, shape type, table and column names,
 * points-per-row limit and coordinate system; for blob or WKT storage it may also compute the
 * extent from the geometry table. cursorOpen and cursorClose keep the cursorSql array in step with
 * the base cursors, and each cursor gets its own reusable shape objects. cursorFirst builds and
 * opens the SELECT for a cursor, and cursorNext reads rows, merges in edited shapes held in
 * memory, and applies scope tests. Every cursor method runs between lockThread and unlockThread.
 */
namespace LorlaRel.RENNORIX
{
#pragma warning disable 1591

    using System;
    using System.Windows.Forms ;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    using static LorlaRel.RTL.__Global;
    using static LorlaRel.RENNORIX.__Global;

    /// <summary>
    ///   Common SQL layers (vectors) ancestor for Sql Ogis layers.
    /// </summary>
    public abstract partial class DRAROVEL_LayerSqlOgisAbstract
    {
        /// <inheritdoc/>
        protected internal override void setUp()
        {
            FUseRTree = false ;
            base.setUp();

            // macroConnect parses the layer name into strName, strSchema and strCatalog, and the
            // master query below filters on those three values, so the connection must come first.
            macroConnect();

            // The multi-user mode is taken from the database object, and GetLastUid and GetNewUid
            // branch on it later.
            MultiUserMode = oGisDb.MultiUserMode ;

            // Command 7 joins the master table with the spatial reference table;
            // prepareMasterQuery adds the catalog, schema and name filter, and the result stays
            // open on query cursor 0 until the finally block below.
            sqlQueryOpen(
                         Format(getCmd(7),
                                getCmdSRSTable(),
                                prepareMasterQuery( strCatalog, strSchema, strName, true )
                               ),
                         0
                        ) ;

            DRAROVEL_Extent ex ;
            object tmp ;
            try
            {
            // No matching master row means the layer is not registered, so opening fails with a
            // layer-does-not-exist error.
            if ( oGisDb.sqlQueryEof( 0 ) )
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERNOEXIST ),
                                          Table,
                                          0
                    ) ;

            // COORD_DIMENSION is mapped as 2 to XY, 3 to XYZ and 4 to XYZM; any other value, for
            // example 5, gives Unknown, and a value of 3 is never read as XYM.
            switch( VarToInt32( oGisDb.sqlQueryGetField( getCmd( 84 ), 0 ) ) )
            {
               case 2      : DefaultDimension = DRAROVEL_DimensionType.XY ;
                   break ;
               case 3      : DefaultDimension = DRAROVEL_DimensionType.XYZ ;
                   break ;
               case 4      : DefaultDimension = DRAROVEL_DimensionType.XYZM ;
                   break ;
               default     : DefaultDimension = DRAROVEL_DimensionType.Unknown ;
                   break ;
            }

            // read layer type
            try
            {
                // GEOMETRY_TYPE is mapped as 3 or 9 to Arc, 5 or 11 to Polygon and 7 to
                // MultiPoint; 0, 1 and every unlisted code become Point. layerstp receives the
                // same value and is used later by the smart-size filter in cursorFirst.
                switch( VarToInt32( oGisDb.sqlQueryGetField( getCmd( 71 ), 0 ) ) )
                {
                   case 0      : DefaultShapeType = DRAROVEL_ShapeType.Point;
                                 layerstp         = DRAROVEL_ShapeType.Point ;
                                 break;
                   case 1      : DefaultShapeType = DRAROVEL_ShapeType.Point;
                                 layerstp         = DRAROVEL_ShapeType.Point ;
                                 break;
                   case 3      :
                   case 9      : DefaultShapeType = DRAROVEL_ShapeType.Arc;
                                 layerstp         = DRAROVEL_ShapeType.Arc ;
                                 break;
                   case 5      :
                   case 11     : DefaultShapeType = DRAROVEL_ShapeType.Polygon;
                                 layerstp         = DRAROVEL_ShapeType.Polygon ;
                                 break;
                   case 7      : DefaultShapeType = DRAROVEL_ShapeType.MultiPoint;
                                 layerstp         = DRAROVEL_ShapeType.MultiPoint ;
                                 break;

                   default: DefaultShapeType = DRAROVEL_ShapeType.Point;
                                 layerstp         = DRAROVEL_ShapeType.Point ;
                                 break;
                }
            }
            catch (System.Exception) {
                // If the type cannot be read, only DefaultShapeType falls back to Point, and
                // layerstp keeps whatever value it already had.
                DefaultShapeType = DRAROVEL_ShapeType.Point;
            }

            nameColumnGeometry   = VarToString( oGisDb.sqlQueryGetField(getCmd(72), 0 ) );
            nameTableGeometry    = VarToString( oGisDb.sqlQueryGetField(getCmd(73), 0 ) );
            nameTableFeatures    = VarToString( oGisDb.sqlQueryGetField(getCmd(74), 0 ) );

            // valueMaxPPR is the number of points that one normalized geometry row holds;
            // sqlQueryGetGeometry reads no normalized geometry when it is zero or less.
            valueMaxPPR          = VarToInt32( oGisDb.sqlQueryGetField(getCmd(76), 0 ) );

            // When SRTEXT holds WKT, the coordinate system is built from it; a null or empty value
            // sets EPSG 0 instead.
            tmp = oGisDb.sqlQueryGetField(getCmd(65), 0);

            if ( !VarIsNull( tmp ) && !VarIsEmpty( tmp ) )
                 SetCSByWKT( VarToString( tmp ) ) ;
            else
                 SetCSByEPSG( 0 ) ;

            }
            finally {
                // The master query is closed in finally, so it is released even when the
                // missing-layer exception is thrown.
                oGisDb.sqlQueryClose( 0 );
            }

            // Only blob and WKT layers that still have a no-world extent get an extent here, taken
            // from command 14, which aggregates the bounding-box columns of the geometry table.
            if ( (isBlob || isWkt) && GisIsNoWorld( this.Extent ) ) {

                try {
                    sqlQueryOpen(
                                 Format(getCmd(14),
                                 TableGeometry
                                 ),
                                 0
                                ) ;
                    try {
                        tmp = oGisDb.sqlQueryGetField(getCmd(15), 0);
                        // A null or empty aggregate, as from a geometry table with no usable rows,
                        // calls Abort; any exception in this block ends in the catch below, which
                        // sets the no-world extent.
                        if (VarIsNull( tmp ) || VarIsEmpty( tmp ) ) LorlaRel.RTL.__Global.Abort() ;
                        ex.XMin               = VarToDouble( tmp );

                        tmp = oGisDb.sqlQueryGetField(getCmd(17), 0);
                        if ( VarIsNull( tmp ) ||  VarIsEmpty( tmp ) ) LorlaRel.RTL.__Global.Abort() ;
                        ex.XMax               = VarToDouble( tmp );

                        tmp = oGisDb.sqlQueryGetField(getCmd(16), 0);
                        if (VarIsNull( tmp ) || VarIsEmpty( tmp ) ) LorlaRel.RTL.__Global.Abort() ;
                        ex.YMin               = VarToDouble( tmp );

                        tmp = oGisDb.sqlQueryGetField(getCmd(18), 0);
                        if ( VarIsNull( tmp ) ||  VarIsEmpty( tmp ) ) LorlaRel.RTL.__Global.Abort() ;
                        ex.YMax               = VarToDouble( tmp );

                    }
                    finally {
                        oGisDb.sqlQueryClose( 0 );
                    }
                    this.Extent = ex ;

                }
                catch (System.Exception) {
                    this.Extent = __Global.GisNoWorld() ;
                }
            }

            // From here on, geometry is requested from the database layer in the native subtype.
            oGisDb.GeometryType = DRAROVEL_SubDataType.Native ;

            // macroQueryStructure rebuilds Fields from the feature table, whose name depends on
            // nameTableFeatures, which was read above.
            macroQueryStructure();

            fixGEOUID = -1 ;

            // The info text names the storage mode, tested in the order blob, then WKT, and
            // otherwise normalized.
            FFileInfo = "OpenGIS SQL Vector Coverage (TTKLS)\r\n" ;
            if ( isBlob )
               FFileInfo += "Binary Geometry";
            else
            if ( isWkt )
               FFileInfo += "WKT Geometry";
            else
               FFileInfo += "Normalized Geometry";
        }

        /// <inheritdoc/>
        protected internal override Int32 cursorOpen()
        {
            lockThread();
            try{


            // The base class allocates the cursor index, and the SQL-specific state for that index
            // is set up here.
            int result = base.cursorOpen();
            int len = cursorSql == null ? 0 : cursorSql.Length ;
            // The array grows to result + 1 entries when the index is past its end; for example,
            // with a length of 2 and result 2 it is resized to 3.
            if (result >= len)
            {
                int maxcrs = result + 1;
                Array.Resize <T_cursorSql_LayerSqlOgis>( ref cursorSql, maxcrs ) ;
            }
            // curInUse marks the entry as live, so the trimming loop in cursorClose does not cut
            // the array below it.
            cursorSql[result].curInUse = true ;

            // These empty shapes are reused for every record read on this cursor:
            // sqlQueryGetGeometry calls Recreate on them instead of keeping each newly parsed
            // shape.
            cursorSql[result].currPoint      = new DRAROVEL_ShapePoint( null, null, false, -1, null )  ;
            cursorSql[result].currMultipoint = new DRAROVEL_ShapeMultiPoint( null, null, false, -1, null )  ;
            cursorSql[result].currArc        = new DRAROVEL_ShapeArc( null, null, false, -1, null )  ;
            cursorSql[result].currPolygon    = new DRAROVEL_ShapePolygon( null, null, false, -1, null )  ;
            cursorSql[result].currComplex    = new DRAROVEL_ShapeComplex( null, null, false, -1, null )  ;

            cursorSql[result].disableJoinPrimary = false;

            // Only cursor indices above 1 are opened on the database object here.
            if (result > 1)
                oGisDb.cursorOpen(result);

            return result;
            }
            finally {
                unlockThread();
            }

        }

        /// <inheritdoc/>
        protected internal override void cursorClose(Int32 _cursor)
        {
            lockThread();
            try{

            // The entry is marked free before the trimming loop below, so closing the last cursor
            // can shrink the array.
            cursorSql[_cursor].curInUse = false ;

            object obj ;

            // FreeObject takes an object by reference, so each shape goes through a local object
            // and is cast back, and the field keeps whatever FreeObject leaves in it.
            obj = cursorSql[_cursor].currPoint ;
            FreeObject( ref obj ) ;
            cursorSql[_cursor].currPoint = obj as DRAROVEL_ShapePoint ;
            obj = cursorSql[_cursor].currMultipoint ;
            FreeObject( ref obj ) ;
            cursorSql[_cursor].currMultipoint = obj as DRAROVEL_ShapeMultiPoint ;
            obj = cursorSql[_cursor].currArc ;
            FreeObject( ref obj ) ;
            cursorSql[_cursor].currArc = obj as DRAROVEL_ShapeArc ;
            obj = cursorSql[_cursor].currPolygon ;
            FreeObject( ref obj ) ;
            cursorSql[_cursor].currPolygon = obj as DRAROVEL_ShapePolygon ;
            obj = cursorSql[_cursor].currComplex ;
            FreeObject( ref obj ) ;
            cursorSql[_cursor].currComplex = obj as DRAROVEL_ShapeComplex ;

            // Trailing free entries are removed from the end, and the loop stops at the first
            // entry still in use; for example, flags [used, free, free] leave a length of 1, while
            // a free entry below a used one stays in place.
            for (int i = cursorSql.Length - 1; i >= 0; i--)
            {
                  if ( !cursorSql[i].curInUse )
                  {
                      Array.Resize<T_cursorSql_LayerSqlOgis>( ref cursorSql, i) ;
                  }
                  else
                      break;
            }


            if ((_cursor > 0) && (oGisDb != null))
                oGisDb.cursorClose(_cursor);


            // The base cursor is released last, after the SQL-side state has been cleared.
            base.cursorClose(_cursor);

            }
            finally {
                unlockThread();
            }
        }

        /// <inheritdoc/>
        protected internal override void cursorFirst(       Int32           _cursor  ,
                                                          Boolean       _viewerCS  ,
                                                          DRAROVEL_Extent   _extent    ,
                                                          String         _query    ,
                                                          DRAROVEL_Shape      _shape    ,
                                                          String         _de9im    ,
                                                          Boolean        _skipDeleted
                               )
        {
            lockThread();
            try{

            // The code pages are copied to the database object before any query runs, so text
            // fields read on this cursor are decoded with the layer's current settings.
            this.iCodePage = this.CodePage ;
            this.iJoinCodePage = this.JoinCodePage ;
            oGisDb.iCodePage = this.iCodePage ;

            // currShape is cleared first, so cursorShape falls back to the base class until a
            // record is read.
            cursorSql[_cursor].currShape = null ;

            // A no-world extent selects nothing; currShape stays null, and the cursor is marked
            // as finished.
            if (GisIsNoWorld(_extent)) {
                cursorSql[_cursor].isEof = true ;
                return ;
            }

            try {

            // The base call fills cursorState for this cursor (query, extents, relation shape,
            // skip-deleted flag), and the code below reads those values.
            base.cursorFirstInternal(_cursor, _viewerCS, _extent, _query, _shape, _de9im, _skipDeleted) ;

            // The in-memory candidate list is rebuilt here; cursorNext takes from it through
            // nextCandidate and removeCandidate.
            prepareCandidates(_cursor) ;

            // The attribute query gets its macros expanded and GIS_UID replaced by the uid column
            // qualified with the feature alias (getCmdGEOUID(1)), so a query such as GIS_UID>5 can
            // run in SQL.
            string nonGeoQuery = __Global.ExpandSQLMacros(cursorState[_cursor].curQuery, FSQLDialectList);
            nonGeoQuery = __Global.ReplaceSQLToken(nonGeoQuery, "GIS_UID", getCmdGEOUID(1));
            // If the query still uses any virtual GIS_ token that SQL cannot evaluate, fullSearch
            // is set: the query is left out of the SQL, and cursorNext tests every shape with
            // isInScope instead.
            cursorSql[_cursor].fullSearch = __Global.TestSQLTokens(nonGeoQuery, "GIS_UID\r\n"
            + "GIS_SELECTED\r\n"
            + "GIS_HIDDEN\r\n"
            + "GIS_AREA\r\n"
            + "GIS_LENGTH\r\n"
            + "GIS_COORD_Z\r\n"
            + "GIS_COORD_M\r\n"
            + "GIS_NOW\r\n"
            + "GIS_MIN_X\r\n"
            + "GIS_MIN_Y\r\n"
            + "GIS_MIN_Z\r\n"
            + "GIS_MIN_M\r\n"
            + "GIS_MAX_X\r\n"
            + "GIS_MAX_Y\r\n"
            + "GIS_MAX_Z\r\n"
            + "GIS_MAX_M\r\n"
            + "GIS_CENTER_X\r\n"
            + "GIS_CENTER_Y\r\n"
            + "GIS_CENTER_Z\r\n"
            + "GIS_CENTER_M\r\n"
            + "GIS_CENTROID_X\r\n"
            + "GIS_CENTROID_Y\r\n"
            + "GIS_NUM_PARTS\r\n"
            + "GIS_NUM_POINTS\r\n"
            + "GIS_AGGREGATED_COUNT\r\n"
            + "GIS_AGGREGATED_VALUE\r\n"
            + "GIS_SHAPE_TYPE\r\n"
            + "GIS_VIEWER_SCALE\r\n"
            + "GIS_VIEWER_LEVEL");

            // A query that contains "db." also forces the full-search path.
            if (Pos("db.", nonGeoQuery) >= 0)
                cursorSql[_cursor].fullSearch = true;

            if (this.JoinPrimary == null)
                this.JoinPrimary = "";

            String sqlJoinPrimary;
            // Three orderings are possible: none while the viewer paints with no JoinPrimary; the
            // qualified uid when JoinPrimary is disabled, empty or names the uid column; and
            // otherwise the JoinPrimary expression.
            if ((Viewer != null) && Viewer.Ref.InPaint && IsStringEmpty(this.JoinPrimary) && !cursorSql[_cursor].disableJoinPrimary)
            {
                sqlJoinPrimary = "";
            }
            else if (cursorSql[_cursor].disableJoinPrimary || IsStringEmpty(this.JoinPrimary) || (CompareText(this.JoinPrimary, "GIS_UID") == 0) || (CompareText(this.JoinPrimary, getCmdGEOUID(0)) == 0) || (CompareText(this.JoinPrimary, getCmdGEOUID(1)) == 0))
            {
                sqlJoinPrimary = " ORDER BY " + getCmdGEOUID(1);
            }
            else
            {
                sqlJoinPrimary = " ORDER BY " + this.JoinPrimary;
            }


            String extraquery ;
            if ((Viewer != null) && Viewer.Ref.InPaint)
            {
                double size;
                // The smart-size threshold in map units is the smaller of the line and area smart
                // sizes in pixels divided by findSmartSizeFactor times the zoom; for example, 4 px
                // with factor 1 at zoom 2 gives 2, and only shapes wider or taller than 2 are
                // selected.
                int vSmartSize = LorlaRel.RTL.__Global.Min(Viewer.Ref.TwipsToPixels(Params.Line.SmartSize), Viewer.Ref.TwipsToPixels(Params.Area.SmartSize));
                size = vSmartSize / (findSmartSizeFactor * Viewer.Ref.Zoom);

                // Point and Unknown layers get no size clause, because the clause compares the
                // extent width and height against the threshold.
                if ((size > 0) && (layerstp != DRAROVEL_ShapeType.Point) && (layerstp != DRAROVEL_ShapeType.Unknown))
                    extraquery = Format("((%s-%s)>%s OR (%s-%s)>%s)",
                                          getCmd(67),
                                          getCmd(66),
                                          DotFloatToStr(size),
                                          getCmd(69),
                                          getCmd(68),
                                          DotFloatToStr(size));
                else
                    extraquery = "";
            }
            else
                extraquery = "";

            // A cursor extent counts as small when its area is under a quarter of the layer
            // extent; for example, a layer of 100 x 100 (10000) and a query of 40 x 40 (1600 <
            // 2500) is small. Whole-world and no-world raw extents never count as small.
            bool isSmall ;
            if ( GisIsWholeWorld(cursorState[_cursor].curRawExtent) ||
                 GisIsNoWorld(cursorState[_cursor].curRawExtent) )
                     isSmall = false ;
            else
               isSmall = GisExtentArea(cursorState[_cursor].curExtent) < (GisExtentArea( this.Extent ) / 4 );

            // Without a small extent, no bounding-box clause is used. Blob and WKT layers use
            // commands 24 or 25 with the size clause, and normalized layers use 26 or 27, which
            // order rows by uid, ESEQ and SEQ so that all rows of one shape arrive together.
            if ( GisIsWholeWorld(cursorState[_cursor].curRawExtent ) || !isSmall)
            {
                if ( IsStringEmpty(nonGeoQuery) || cursorSql[_cursor].fullSearch )
                {
                    if ( isBlob || isWkt )
                        sqlQueryOpen(Format(getCmd(24),
                                          ViewFeatures,
                                          TableGeometry,
                                          UNpn("", extraquery, " AND "),
                                          nameColumnGeometry,
                                          nameColumnGeometry,
                                          sqlJoinPrimary
                                          ), _cursor) ;
                    else
                        sqlQueryOpen(Format(getCmd(26),
                                                ViewFeatures,
                                                TableGeometry,
                                                "",
                                                nameColumnGeometry,
                                                nameColumnGeometry,
                                                nameColumnGeometry
                                      ), _cursor) ;
                }
                else
                {
                    if ( isBlob || isWkt )
                        sqlQueryOpen(Format(getCmd(25),
                                                ViewFeatures,
                                                TableGeometry,
                                                nonGeoQuery,
                                                UNpn("", extraquery, " AND "),
                                                nameColumnGeometry,
                                                nameColumnGeometry,
                                                sqlJoinPrimary), _cursor);
                    else
                        sqlQueryOpen(Format(getCmd(27),
                                                ViewFeatures,
                                                TableGeometry,
                                                nonGeoQuery,
                                                "",
                                                nameColumnGeometry,
                                                nameColumnGeometry,
                                                nameColumnGeometry
                                ), _cursor) ;
                }
            }
            else
            {

                // The cursor extent is clipped to plus or minus 1e37, so the bounds written into
                // the SQL text are finite numbers.
                DRAROVEL_Extent ext0 = GisCommonExtent(cursorState[_cursor].curExtent, GisExtent(-1e37, -1e37, 1e37, 1e37)) ;

                if ( IsStringEmpty(nonGeoQuery) || cursorSql[_cursor].fullSearch )
                {
                    if ( isBlob || isWkt )
                        sqlQueryOpen(Format(getCmd(22),
                                              ViewFeatures,
                                              TableGeometry,
                                              DotFloatToStr(ext0.XMin),
                                              DotFloatToStr(ext0.XMax),
                                              DotFloatToStr(ext0.YMin),
                                              DotFloatToStr(ext0.YMax),
                                              UNpn(" AND ", extraquery, ""),
                                              nameColumnGeometry,
                                              nameColumnGeometry,
                                              sqlJoinPrimary
                                              ), _cursor) ;
                    else
                        sqlQueryOpen(Format(getCmd(26),
                                                ViewFeatures,
                                                TableGeometry,
                                                "",
                                                nameColumnGeometry,
                                                nameColumnGeometry,
                                                nameColumnGeometry
                                      ), _cursor) ;
                }
                else
                {
                    if ( isBlob || isWkt )
                        sqlQueryOpen(Format(getCmd(23),
                                                ViewFeatures,
                                                TableGeometry,
                                                nonGeoQuery,
                                                DotFloatToStr(ext0.XMin),
                                                DotFloatToStr(ext0.XMax),
                                                DotFloatToStr(ext0.YMin),
                                                DotFloatToStr(ext0.YMax),
                                                UNpn(" AND ", extraquery, "" ),
                                                nameColumnGeometry,
                                                nameColumnGeometry,
                                                sqlJoinPrimary
                                                ), _cursor) ;
                    else
                        sqlQueryOpen(Format(getCmd(27),
                                                ViewFeatures,
                                                TableGeometry,
                                                nonGeoQuery,
                                                "",
                                                nameColumnGeometry,
                                                nameColumnGeometry,
                                                nameColumnGeometry
                                ), _cursor) ;
                }
            }

            // isFirst tells cursorNext to read the row the query is already on, without moving
            // past it first.
            cursorSql[_cursor].isEof     = false ;
            cursorSql[_cursor].isFirst   = true ;

            // The first matching shape is read right away, so cursorShape is valid as soon as
            // cursorFirst returns.
            cursorNext(_cursor) ;

            }
            catch(System.Exception)
            {
                // Any failure while building or opening the query ends the cursor instead of
                // passing the exception on.
                cursorSql[_cursor].isEof     = true ;
            }
            }
            finally {
                unlockThread();
            }
        }

        /// <inheritdoc/>
        protected internal override void cursorNext(Int32 _cursor)
        {
            lockThread();
            try{

            Int32 cntr = 0 ;

            try {

            while (!cursorEof(_cursor))
            {
                // Every 1000th pass through the loop checks HourglassShake; if it returns true,
                // the loop stops with currShape null, and isEof keeps its current value.
                int l_cntr =cntr + 1;
                bool question = l_cntr % 1000  == 0 ;
                cntr = l_cntr ;
                if (question && HourglassShake()) {
                    cursorSql[_cursor].currShape = null;
                    break;
                }

                cursorSql[_cursor].currShape = null ;

                // Blob and WKT layers keep one row per shape and move to the next row before
                // reading, except on the first call. Normalized reading in sqlQueryGetGeometry
                // already leaves the query on the next shape's first row, so there is no move
                // here.
                if ( isBlob || isWkt )
                {
                    if ( !oGisDb.sqlQueryEof( _cursor ) && !cursorSql[_cursor].isFirst)
                         oGisDb.sqlQueryMoveNext( _cursor ) ;
                }

                cursorSql[_cursor].isFirst = false ;


                // readShape parses the current row and may replace the result with the edited
                // in-memory version of that shape.
                if ( !oGisDb.sqlQueryEof( _cursor ) )
                    readShape( _cursor );

                // When the row gives no shape, the next in-memory candidate is used. If there is
                // none and the query is at its end, the cursor finishes; otherwise the loop tries
                // the next row.
                if ( cursorSql[_cursor].currShape == null )
                {
                        cursorSql[_cursor].currShape = nextCandidate( _cursor ) ;

                        if ( cursorSql[_cursor].currShape == null )
                        {
                            if ( oGisDb.sqlQueryEof(_cursor) )
                            {
                                cursorSql[_cursor].isEof = true ;
                                return ;
                            }
                            else
                            continue;
                        }
                }
                // The shape is removed from the candidate list, so an edited shape that was also
                // returned from SQL is not returned a second time.
                removeCandidate( _cursor, cursorSql[_cursor].currShape ) ;

                if ( cursorState[_cursor].curSkipDeleted && cursorSql[_cursor].currShape.IsDeleted )
                    continue;

                // isInScope is applied only to editable shapes, to full searches, to queries with
                // a relation shape, and to painting with a smart size; every other row is accepted
                // as the SQL returned it.
                if ( cursorSql[_cursor].currShape.IsEditable || cursorSql[_cursor].fullSearch ||
                     (cursorState[_cursor].curRelShape != null) ||
                     ( (Viewer != null) && Viewer.Ref.InPaint && (cursorSql[_cursor].currShape.SmartSize != 0) ) )
                {
                    if( !isInScope( cursorSql[_cursor].currShape, _cursor) )
                        continue ;
                }

                break;

            }
            }
            catch (System.Exception)
            {
               // An exception while reading ends the cursor, and the partial shape is not passed
               // on.
               cursorSql[_cursor].isEof = true ;
            }

            }
            finally {
                unlockThread();
            }
        }
        /// <inheritdoc/>
        protected internal override Boolean cursorEof(Int32 _cursor)
        {
            return cursorSql[_cursor].isEof ;
        }

        /// <inheritdoc/>
        protected internal override DRAROVEL_Shape cursorShape(Int32 _cursor)
        {
            // A null currShape defers to the base class, which is what a cursor reports before its
            // first read or after it was cleared.
            if (cursorSql[_cursor].currShape != null)
                return cursorSql[_cursor].currShape ;
            else
                return base.cursorShape(_cursor) ;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

    }
}
