/*
 * Builds and walks per-cursor SQL queries over a spatial layer, and creates its tables. The
 * layer's storage can be native geometry or geography, SDO geometry, ST geometry, or a table
 * searched through grid index cells. cursorFirst reads the cursor state set up by
 * cursorFirstInternal and picks an SQL template from getCmd. The choice depends on the storage
 * kind, on whether a spatial filter applies, and on whether the attribute query forces a full
 * search. It then opens the query on oGisDb and calls cursorNext to reach the first accepted
 * shape. cursorNext walks the query rows and then the leftover candidates, leaving its result in
 * cursorSql, where cursorShape and cursorEof read it. Build creates the master and feature tables,
 * using a temporary instance of the layer when a path is given.
 */
namespace LorlaRel.RENNORIX {

    /// <summary>
    /// <para>
    ///   Abstract class for SDE layer.
    /// </para>
    /// </summary>
    public abstract partial class DRAROVEL_LayerSqlSdeAbstract : DRAROVEL_LayerVectorSqlAbstract {

        /// <summary>
        /// Performs first cursor positioned to the first record.
        /// </summary>
        /// <param name="_cursor">
        /// cursor id
        /// </param>
        /// <param name="_viewerCS">
        /// if true, than _extent is in viewer CS.
        /// </param>
        /// <param name="_extent">
        /// area, which object will cover (in current coordinate system)
        /// </param>
        /// <param name="_query">
        /// query
        /// </param>
        /// <param name="_shape">
        /// spatial area, which objects will touching
        /// </param>
        /// <param name="_de9im">
        /// spatial relationship that an object must fulfill;
        /// ignored if _shape is not set
        /// </param>
        /// <param name="_skipDeleted">
        /// True if deleted shapes should be skipped
        /// </param>
        protected internal override void cursorFirst(int _cursor, bool _viewerCS, DRAROVEL_Extent _extent, string _query, DRAROVEL_Shape _shape, string _de9im, bool _skipDeleted)
        {
            DRAROVEL_LayerSqlSdeAbstract THIS = this;
            T_cursorFirstData _params;
            string cmd;
            string strWhere;
            string cmdOrderby;
            string layerCon;
            string tmpDE9IM;
            string sqlDE9IM;
            int i;
            long x1;
            long y1;
            long x2;
            long y2;
            T_cursorFirstData emptyParams;
            // _params starts from the struct's default value and then carries the filter shape and
            // this layer into the sdo helpers below, which receive it by ref.
            emptyParams = default(T_cursorFirstData);
            _params = emptyParams;
            _params._shape = _shape;
            _params.ox = this;
            cmdOrderby = null;
            strWhere = null;
            // The mask is quoted once here. The raw _de9im is still used for the emptiness tests
            // and for the padding count below, while only sqlDE9IM and strings built from it go
            // into SQL text.
            sqlDE9IM = quoteSqlLiteralText(_de9im);
            // Every exit, including the early return for a no-world extent and any caught
            // exception, passes through the finally block that calls unlockThread, so lock and
            // unlock stay paired.
            lockThread();
            try
            {
                // The code pages are refreshed from the properties and handed to oGisDb before any
                // statement is opened, so rows read by this cursor use the current settings.
                iCodePage = CodePage;
                iJoinCodePage = JoinCodePage;
                oGisDb.iCodePage = iCodePage;
                // Cleared first, so cursorShape falls back to the base implementation until
                // cursorNext reads a shape.
                cursorSql[_cursor].currShape = null;
                // When GisIsNoWorld accepts the extent, the method returns before
                // cursorFirstInternal runs and before any query is opened.
                if (__Global.GisIsNoWorld(_extent))
                {
                    return;
                }
                try
                {
                    // Must run before any cursorState entry is read: curQuery, curExtent and
                    // curRawExtent below, and the skip and shape fields used by cursorNext, are
                    // all read only after this call.
                    cursorFirstInternal(_cursor, _viewerCS, _extent, _query, _params._shape, _de9im, _skipDeleted);
                    // Candidates are prepared before the query opens; cursorNext takes them
                    // through nextCandidate once the query has no row left.
                    prepareCandidates(_cursor);
                    // The stored query is macro-expanded for this layer's SQL dialect list. Then
                    // the GIS_UID token is replaced by the getCmdGEOUID(1) text, which is also the
                    // default ORDER BY column.
                    cmd = __Global.ExpandSQLMacros(cursorState[_cursor].curQuery, FSQLDialectList);
                    cmd = __Global.ReplaceSQLToken(cmd, "GIS_UID", getCmdGEOUID(1));
                    // fullSearch is set when TestSQLTokens finds any of these tokens in the
                    // expanded query. A full search opens a statement without cmd and makes
                    // cursorNext run isInScope on each shape it reads.
                    cursorSql[_cursor].fullSearch = __Global.TestSQLTokens(cmd,
                        "GIS_UID\r\n" +
                        "GIS_SELECTED\r\n" +
                        "GIS_HIDDEN\r\n" +
                        "GIS_AREA\r\n" +
                        "GIS_LENGTH\r\n" +
                        "GIS_COORD_Z\r\n" +
                        "GIS_COORD_M\r\n" +
                        "GIS_NOW\r\n" +
                        "GIS_MIN_X\r\n" +
                        "GIS_MIN_Y\r\n" +
                        "GIS_MIN_Z\r\n" +
                        "GIS_MIN_M\r\n" +
                        "GIS_MAX_X\r\n" +
                        "GIS_MAX_Y\r\n" +
                        "GIS_MAX_Z\r\n" +
                        "GIS_MAX_M\r\n" +
                        "GIS_CENTER_X\r\n" +
                        "GIS_CENTER_Y\r\n" +
                        "GIS_CENTER_Z\r\n" +
                        "GIS_CENTER_M\r\n" +
                        "GIS_CENTROID_X\r\n" +
                        "GIS_CENTROID_Y\r\n" +
                        "GIS_NUM_PARTS\r\n" +
                        "GIS_NUM_POINTS\r\n" +
                        "GIS_AGGREGATED_COUNT\r\n" +
                        "GIS_AGGREGATED_VALUE\r\n" +
                        "GIS_SHAPE_TYPE\r\n" +
                        "GIS_VIEWER_SCALE\r\n" +
                        "GIS_VIEWER_LEVEL");
                    // Any occurrence of db. in the query text (Pos returns zero or more) also
                    // forces a full search.
                    if (LorlaRel.RTL.__Global.Pos("db.", cmd) >= 0)
                    {
                        cursorSql[_cursor].fullSearch = true;
                    }
                    // A null JoinPrimary is stored back as an empty string, so the tests below see
                    // one form.
                    if ((JoinPrimary == null))
                    {
                        JoinPrimary = "";
                    }
                    // There are three ORDER BY cases. No ordering is requested while the viewer
                    // paints, provided there is no join key, the storage is not ST geometry and
                    // join-primary use is not disabled. Otherwise a join key that differs from
                    // GIS_UID and from both getCmdGEOUID forms orders the rows. Every remaining
                    // case orders by getCmdGEOUID(1). Example: JoinPrimary = ID gives ORDER BY ID,
                    // while JoinPrimary = GIS_UID falls through to the uid column.
                    if (((Viewer != null) && Viewer.Ref.InPaint && LorlaRel.RTL.__Global.IsStringEmpty(JoinPrimary) && !storTypeIsStGeometry() && !cursorSql[_cursor].disableJoinPrimary))
                    {
                        cmdOrderby = "";
                    }
                    else if (((!cursorSql[_cursor].disableJoinPrimary && !LorlaRel.RTL.__Global.IsStringEmpty(JoinPrimary)) && (((LorlaRel.RTL.__Global.CompareText(JoinPrimary, "GIS_UID") != 0) && (LorlaRel.RTL.__Global.CompareText(JoinPrimary, getCmdGEOUID(0)) != 0)) && (LorlaRel.RTL.__Global.CompareText(JoinPrimary, getCmdGEOUID(1)) != 0))))
                    {
                        // JoinPrimary is inserted verbatim by %s, so it is used as written as the
                        // ordering expression.
                        cmdOrderby = LorlaRel.RTL.__Global.Format("ORDER BY %s", JoinPrimary);
                    }
                    else
                    {
                        // Default ordering uses the same getCmdGEOUID(1) text that replaced
                        // GIS_UID in the query.
                        cmdOrderby = LorlaRel.RTL.__Global.Format("ORDER BY %s", getCmdGEOUID(1));
                    }
                    // x1 to y2 receive real values only in the grid branch further down; every
                    // other path leaves them at zero.
                    x1 = 0;
                    y1 = 0;
                    x2 = 0;
                    y2 = 0;
                    // For geometry or geography storage with both a filter shape and a non-empty
                    // mask, an STRelate clause is built here. Without both, layerCon, tmpDE9IM and
                    // strWhere are all empty, and the templates without a WHERE part are chosen
                    // below.
                    if ((storTypeIsGeometry() || storTypeIsGeography()))
                    {
                        if (((_params._shape != null) && !LorlaRel.RTL.__Global.IsStringEmpty(_de9im)))
                        {
                            // layerConfig qualifies the STGeomFromWKB call. The shape is exported
                            // as hexadecimal WKB after the 0x marker, and csId is passed as the
                            // spatial reference argument.
                            layerCon = LorlaRel.RTL.__Global.Format("%s::STGeomFromWKB(0x%s,%d)", layerConfig, DRAROVEL_GeometryFactory.GisExportWKB2Hex(_params._shape), csId);
                            tmpDE9IM = sqlDE9IM;
                            // The loop appends _tmpInt0 + 1 asterisks to the quoted mask, where
                            // _tmpInt0 = 9 - StringLast(_de9im) is counted on the raw mask.
                            // Nothing is appended when _tmpInt0 is negative. Example: if
                            // StringLast returns 4, _tmpInt0 is 5 and six asterisks are added.
                            int _tmpInt0 = 9 - LorlaRel.RTL.__Global.StringLast(_de9im);
                            i = 0;
                            if (i <= _tmpInt0)
                            {
                                _tmpInt0++;
                                do
                                {
                                    tmpDE9IM += "*";
                                    i++;
                                }
                                while (i != _tmpInt0);
                            }
                            // STRelate's result is compared with 1, so the database keeps only
                            // rows whose geometry stands in the padded mask's relation to the
                            // filter shape.
                            strWhere = LorlaRel.RTL.__Global.Format(" %s.STRelate(%s,'%s')=1 ", getCmdGEOMETRY(), layerCon, tmpDE9IM);
                        }
                        else
                        {
                            // With no shape or no mask nothing is related, and the empty strWhere
                            // selects the templates without a relate clause.
                            layerCon = "";
                            tmpDE9IM = "";
                            strWhere = "";
                        }
                    }
                    // No spatial window is used when the raw cursor extent is the whole world. It
                    // is also skipped when the layer has no first grid level and none of the three
                    // native spatial storages. The two inner branches then differ only in whether
                    // cmd goes into the statement.
                    if (((idxGridSize1 <= 0) && !storTypeIsSdoGeometry() && !storTypeIsGeometry() && !storTypeIsGeography()) || __Global.GisIsWholeWorld(cursorState[_cursor].curRawExtent))
                    {
                        // An empty query or a full search uses templates without cmd; in a full
                        // search the attribute test is left to isInScope in cursorNext.
                        if (LorlaRel.RTL.__Global.IsStringEmpty(cmd) || cursorSql[_cursor].fullSearch)
                        {
                            // memGID is reset to zero before each statement this method opens, in
                            // every branch.
                            memGID = 0;
                            if ((storTypeIsGeometry() || storTypeIsGeography()))
                            {
                                if (!LorlaRel.RTL.__Global.IsStringEmpty(strWhere))
                                {
                                    // For geometry and geography storage, the STRelate clause is
                                    // passed only when one was built above. Both templates take
                                    // the feature table and the ORDER BY text.
                                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(73), TableFeatures, strWhere, cmdOrderby), _cursor);
                                }
                                else
                                {
                                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(74), TableFeatures, cmdOrderby), _cursor);
                                }
                            }
                            else if (storTypeIsSdoGeometry())
                            {
                                // SDO and ST storage pass columnsNames, castGeometry and
                                // TableGeometry to their templates.
                                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(67), columnsNames, castGeometry, TableGeometry, cmdOrderby), _cursor);
                            }
                            else if (storTypeIsStGeometry())
                            {
                                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(68), columnsNames, castGeometry, TableGeometry, cmdOrderby), _cursor);
                            }
                            else
                            {
                                // Other storage passes ViewFeatures, TableGeometry and
                                // nameColumnFeaJoin to its template.
                                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(69), ViewFeatures, TableGeometry, nameColumnFeaJoin, cmdOrderby), _cursor);
                            }
                        }
                        else
                        {
                            // Same storage switch as the branch above, but cmd is added to each
                            // template so the database applies the attribute query.
                            memGID = 0;
                            if ((storTypeIsGeometry() || storTypeIsGeography()))
                            {
                                if (!LorlaRel.RTL.__Global.IsStringEmpty(strWhere))
                                {
                                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(75), TableFeatures, cmd, strWhere, cmdOrderby), _cursor);
                                }
                                else
                                {
                                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(76), TableFeatures, cmd, cmdOrderby), _cursor);
                                }
                            }
                            else if (storTypeIsSdoGeometry())
                            {
                                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(70), columnsNames, castGeometry, TableGeometry, cmd, cmdOrderby), _cursor);
                            }
                            else if (storTypeIsStGeometry())
                            {
                                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(71), columnsNames, castGeometry, TableGeometry, cmd, cmdOrderby), _cursor);
                            }
                            else
                            {
                                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(72), ViewFeatures, TableGeometry, cmd, nameColumnFeaJoin, cmdOrderby), _cursor);
                            }
                        }
                    }
                    else
                    {
                        // Storage outside the three native kinds works through grid cells. The
                        // cursor extent is bounded, turned into cell ranges for each configured
                        // grid level, and then into scaled coordinates for the range test.
                        if ((!storTypeIsStGeometry() && !storTypeIsGeography() && !storTypeIsGeometry()))
                        {
                            // The cursor extent is combined with a ±1e37 box through
                            // GisCommonExtent before the divisions and multiplications below.
                            _params.ex = __Global.GisCommonExtent(cursorState[_cursor].curExtent, __Global.GisExtent(-1e+37, -1e+37, 1e+37, 1e+37));
                            // Cell numbers come from offsetting by falseX or falseY, dividing by
                            // the grid size and truncating with TruncS. Example: XMin 250, XMax
                            // 480, falseX 0 and idxGridSize1 100 give x1 = 2 and x2 = 4.
                            if (idxGridSize1 > 0)
                            {
                                x1 = (LorlaRel.RTL.__Global.TruncS((_params.ex.XMin - falseX) / idxGridSize1));
                                x2 = (LorlaRel.RTL.__Global.TruncS((_params.ex.XMax - falseX) / idxGridSize1));
                                y1 = (LorlaRel.RTL.__Global.TruncS((_params.ex.YMin - falseY) / idxGridSize1));
                                y2 = (LorlaRel.RTL.__Global.TruncS((_params.ex.YMax - falseY) / idxGridSize1));
                                // The first level fills strWhere with an empty connector; the
                                // second and third levels append their clauses with OR.
                                strWhere = LorlaRel.RTL.__Global.Format(getCmd(153), "", x1, x2, y1, y2);
                            }
                            if (idxGridSize2 > 0)
                            {
                                // Second-level cell numbers are shifted up by a fixed offset
                                // before being appended. Example: cells 2 to 4 become 16777218 to
                                // 16777220.
                                x1 = (LorlaRel.RTL.__Global.TruncS((_params.ex.XMin - falseX) / idxGridSize2)) + 16777216;
                                x2 = (LorlaRel.RTL.__Global.TruncS((_params.ex.XMax - falseX) / idxGridSize2)) + 16777216;
                                y1 = (LorlaRel.RTL.__Global.TruncS((_params.ex.YMin - falseY) / idxGridSize2)) + 16777216;
                                y2 = (LorlaRel.RTL.__Global.TruncS((_params.ex.YMax - falseY) / idxGridSize2)) + 16777216;
                                strWhere += LorlaRel.RTL.__Global.Format(getCmd(153), "OR", x1, x2, y1, y2);
                            }
                            if (idxGridSize3 > 0)
                            {
                                // The third level uses twice the second level's offset, so cells 2
                                // to 4 become 33554434 to 33554436.
                                x1 = (LorlaRel.RTL.__Global.TruncS((_params.ex.XMin - falseX) / idxGridSize3)) + 33554432;
                                x2 = (LorlaRel.RTL.__Global.TruncS((_params.ex.XMax - falseX) / idxGridSize3)) + 33554432;
                                y1 = (LorlaRel.RTL.__Global.TruncS((_params.ex.YMin - falseY) / idxGridSize3)) + 33554432;
                                y2 = (LorlaRel.RTL.__Global.TruncS((_params.ex.YMax - falseY) / idxGridSize3)) + 33554432;
                                strWhere += LorlaRel.RTL.__Global.Format(getCmd(153), "OR", x1, x2, y1, y2);
                            }
                            // x1 to y2 are overwritten with coordinates taken relative to falseX
                            // or falseY and multiplied by scaleXY. These scaled values, not the
                            // cell numbers, go into getCmd(59) and getCmd(65); the cell ranges
                            // survive only inside strWhere. Example: XMin 250, falseX 0 and
                            // scaleXY 1000 give x1 = 250000.
                            x1 = (LorlaRel.RTL.__Global.TruncS((_params.ex.XMin - falseX) * scaleXY));
                            x2 = (LorlaRel.RTL.__Global.TruncS((_params.ex.XMax - falseX) * scaleXY));
                            y1 = (LorlaRel.RTL.__Global.TruncS((_params.ex.YMin - falseY) * scaleXY));
                            y2 = (LorlaRel.RTL.__Global.TruncS((_params.ex.YMax - falseY) * scaleXY));
                        }
                        else
                        {
                            // For geometry, geography and ST storage, the cursor extent is clipped
                            // edge by edge to the layer Extent. Example: a cursor XMin of -500
                            // against a layer XMin of 0 becomes 0, while a cursor XMax of 80
                            // inside a layer XMax of 100 stays 80.
                            if (cursorState[_cursor].curExtent.XMin < Extent.XMin)
                            {
                                _params.ex.XMin = Extent.XMin;
                            }
                            else
                            {
                                _params.ex.XMin = cursorState[_cursor].curExtent.XMin;
                            }
                            if (cursorState[_cursor].curExtent.XMax > Extent.XMax)
                            {
                                _params.ex.XMax = Extent.XMax;
                            }
                            else
                            {
                                _params.ex.XMax = cursorState[_cursor].curExtent.XMax;
                            }
                            if (cursorState[_cursor].curExtent.YMin < Extent.YMin)
                            {
                                _params.ex.YMin = Extent.YMin;
                            }
                            else
                            {
                                _params.ex.YMin = cursorState[_cursor].curExtent.YMin;
                            }
                            if (cursorState[_cursor].curExtent.YMax > Extent.YMax)
                            {
                                _params.ex.YMax = Extent.YMax;
                            }
                            else
                            {
                                _params.ex.YMax = cursorState[_cursor].curExtent.YMax;
                            }
                        }
                        // For SDO storage with a filter shape and mask, strWhere is replaced
                        // outright, discarding any grid clauses built above. The new clause is an
                        // SDO_RELATE window test built from the sdoShape helpers, the SRID from
                        // getSRID and the quoted mask.
                        if ((storTypeIsSdoGeometry() && (_params._shape != null) && !LorlaRel.RTL.__Global.IsStringEmpty(_de9im)))
                        {
                            strWhere = LorlaRel.RTL.__Global.Format("SDO_RELATE(%s, MDSYS.SDO_GEOMETRY(%D, %S, %S,%S,%S),'MASK=%s QUERYTYPE=WINDOW') = 'TRUE'"
                                                ,
                                                nameColumnGeometry
                                                ,
                                                sdoShapeGType(ref _params)
                                                ,
                                                getSRID()
                                                ,
                                                sdoShapePoint(ref _params)
                                                ,
                                                sdoShapeElemInfo(ref _params)
                                                ,
                                                sdoShapeOrdinates(ref _params)
                                                ,
                                                sqlDE9IM
                                                );
                        }
                        // Same split as in the unfiltered path: an empty query or a full search
                        // omits cmd, and anything else places cmd in the template.
                        if (LorlaRel.RTL.__Global.IsStringEmpty(cmd) || cursorSql[_cursor].fullSearch)
                        {
                            memGID = 0;
                            if ((storTypeIsGeometry() || storTypeIsGeography()))
                            {
                                // layerCon is cleared because, when a relate test exists, the
                                // shape constructor is already embedded in strWhere.
                                layerCon = "";
                                if (!LorlaRel.RTL.__Global.IsStringEmpty(strWhere))
                                {
                                    // The window is passed as five corner points: (XMin,YMin),
                                    // (XMax,YMin), (XMax,YMax), (XMin,YMax), and (XMin,YMin) again
                                    // to close the ring. csId and the ORDER BY text follow.
                                    oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(getCmd(77),
                                        TableFeatures,
                                        layerCon,
                                        strWhere,
                                        getCmdGEOMETRY(),
                                        layerConfig,
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.IntToStr(csId),
                                        cmdOrderby
                                        ), _cursor);
                                }
                                else
                                {
                                    // Same closed five-point ring and csId as the branch above,
                                    // but without the STRelate clause.
                                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(78),
                                        TableFeatures,
                                        layerCon,
                                        getCmdGEOMETRY(),
                                        layerConfig,
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.IntToStr(csId),
                                        cmdOrderby
                                        ), _cursor);
                                }
                            }
                            else if (storTypeIsSdoGeometry())
                            {
                                // With a filter shape and mask, the SDO_RELATE clause built above
                                // is passed after the window. sdoExtentGType and sdoExtentGeometry
                                // are fed from the clipped _params.ex.
                                if (((_params._shape != null) && !LorlaRel.RTL.__Global.IsStringEmpty(_de9im)))
                                {
                                    oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(getCmd(56),
                                         columnsNames,
                                        castGeometry
                                        ,
                                        TableGeometry,
                                        nameColumnGeometry
                                        ,
                                        sdoExtentGType(ref _params)
                                        ,
                                        getSRID()
                                        ,
                                        sdoExtentGeometry(ref _params, _params.ex)
                                        ,
                                        strWhere
                                        ,
                                        cmdOrderby
                                        ), _cursor);
                                }
                                else
                                {
                                    oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(getCmd(55),
                                        columnsNames,
                                        castGeometry
                                        ,
                                        TableGeometry,
                                        nameColumnGeometry
                                        ,
                                        sdoExtentGType(ref _params)
                                        ,
                                        getSRID()
                                        ,
                                        sdoExtentGeometry(ref _params, _params.ex)
                                        ,
                                        cmdOrderby
                                        ), _cursor);
                                }
                            }
                            else if (storTypeIsStGeometry())
                            {
                                // ST storage passes the clipped extent as four numbers. With a
                                // filter, it also passes the shape as WKT with srId and the quoted
                                // mask.
                                if (((_params._shape != null) && !LorlaRel.RTL.__Global.IsStringEmpty(_de9im)))
                                {
                                    oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(getCmd(58),
                                         columnsNames,
                                        TableGeometry,
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax)
                                        ,
                                        _params._shape.ExportToWKT()
                                        ,
                                        srId
                                        ,
                                        sqlDE9IM
                                        ,
                                        cmdOrderby
                                        ), _cursor);
                                }
                                else
                                {
                                    oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(getCmd(57),
                                        columnsNames,
                                        TableGeometry,
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax),
                                        cmdOrderby
                                        ), _cursor);
                                }
                            }
                            else
                            {
                                // Grid storage passes TableIndex, the OR-joined cell clauses in
                                // strWhere and the scaled x1 to y2 range computed above.
                                oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(getCmd(59),
                                        ViewFeatures
                                        ,
                                        TableGeometry
                                        ,
                                        TableIndex,
                                        strWhere,
                                        x1,
                                        x2,
                                        y1,
                                        y2,
                                        nameColumnFeaJoin
                                        ,
                                        cmdOrderby
                                        ), _cursor);
                            }
                        }
                        else
                        {
                            // These branches mirror the full-search ones above, with cmd added as
                            // one more argument to each template.
                            memGID = 0;
                            if ((storTypeIsGeometry() || storTypeIsGeography()))
                            {
                                layerCon = "";
                                if (!LorlaRel.RTL.__Global.IsStringEmpty(strWhere))
                                {
                                    oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(getCmd(79),
                                        TableFeatures,
                                        layerCon,
                                        cmd,
                                        strWhere,
                                        getCmdGEOMETRY(),
                                        layerConfig,
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.IntToStr(csId),
                                        cmdOrderby
                                        ), _cursor);
                                }
                                else
                                {
                                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(80),
                                        TableFeatures,
                                        layerCon,
                                        cmd,
                                        getCmdGEOMETRY(),
                                        layerConfig,
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.IntToStr(csId),
                                        cmdOrderby
                                        ), _cursor);
                                }
                            }
                            else if (storTypeIsSdoGeometry())
                            {
                                if (((_params._shape != null) && !LorlaRel.RTL.__Global.IsStringEmpty(_de9im)))
                                {
                                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(62),
                                        columnsNames,
                                        castGeometry,
                                        TableGeometry,
                                        cmd
                                        ,
                                        nameColumnGeometry
                                        ,
                                        sdoExtentGType(ref _params)
                                        ,
                                        getSRID()
                                        ,
                                        sdoExtentGeometry(ref _params, _params.ex)
                                        ,
                                        strWhere
                                        ,
                                        cmdOrderby
                                        ), _cursor);
                                }
                                else
                                {
                                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(61),
                                        columnsNames,
                                        castGeometry,
                                        TableGeometry,
                                        cmd
                                        ,
                                        nameColumnGeometry
                                        ,
                                        sdoExtentGType(ref _params)
                                        ,
                                        getSRID()
                                        ,
                                        sdoExtentGeometry(ref _params, _params.ex)
                                        ,
                                        cmdOrderby
                                        ), _cursor);
                                }
                            }
                            else if (storTypeIsStGeometry())
                            {
                                if (((_params._shape != null) && !LorlaRel.RTL.__Global.IsStringEmpty(_de9im)))
                                {
                                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(64),
                                        columnsNames,
                                        TableGeometry,
                                        cmd,
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax)
                                        ,
                                        _params._shape.ExportToWKT()
                                        ,
                                        srId
                                        ,
                                        sqlDE9IM
                                        ,
                                        cmdOrderby
                                        ), _cursor);
                                }
                                else
                                {
                                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(63),
                                        columnsNames,
                                        TableGeometry,
                                        cmd,
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMin),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.XMax),
                                        LorlaRel.RTL.__Global.DotFloatToStr(_params.ex.YMax),
                                        cmdOrderby
                                        ), _cursor);
                                }
                            }
                            else
                            {
                                oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(getCmd(65),
                                        ViewFeatures
                                        ,
                                        TableGeometry
                                        ,
                                        TableIndex,
                                        strWhere,
                                        x1,
                                        x2,
                                        y1,
                                        y2,
                                        cmd,
                                        nameColumnFeaJoin
                                        ,
                                        cmdOrderby
                                        ), _cursor);
                            }
                        }
                    }
                    // isFirst tells cursorNext to read the row the query already stands on instead
                    // of moving past it. cursorNext then positions the cursor on the first shape
                    // that is accepted.
                    cursorSql[_cursor].isEof = false;
                    cursorSql[_cursor].isFirst = true;
                    cursorNext(_cursor);
                }
                catch (System.Exception)
                {
                    // Any failure while building or opening the statement, or while reading the
                    // first shape, marks the cursor as ended instead of propagating.
                    cursorSql[_cursor].isEof = true;
                }
            }
            finally
            {
                unlockThread();
            }
        }

        /// <summary>
        /// Doubles single quotes so the text can be placed inside an SQL string literal.
        /// </summary>
        private static string quoteSqlLiteralText(string _val)
        {
            // null passes through unchanged; otherwise each single quote is doubled, so it's
            // becomes it''s.
            if (_val == null)
            {
                return null;
            }
            return _val.Replace("'", "''");
        }

        /// <summary>
        /// Performs next cursor step.
        /// </summary>
        /// <param name="_cursor">
        /// cursor id
        /// </param>
        protected internal override void cursorNext(int _cursor = 0)
        {
            DRAROVEL_LayerSqlSdeAbstract THIS = this;
            // Takes the same lock as cursorFirst; the call from cursorFirst happens while
            // cursorFirst still holds it.
            THIS.lockThread();
            try
            {
                try
                {
                    int lCnt;
                    lCnt = 0;
                    // Each pass takes one row or one candidate and either returns with it as
                    // currShape or moves on. The loop ends by return, by isEof being set, or by a
                    // HourglassShake break.
                    while (!cursorEof(_cursor))
                    {
                        lCnt++;
                        // On every 1000th pass HourglassShake is asked. When it returns true, the
                        // walk stops with no current shape and isEof keeps its value.
                        if ((((lCnt % 1000) == 0) && THIS.HourglassShake()))
                        {
                            cursorSql[_cursor].currShape = null;
                            break;
                        }
                        cursorSql[_cursor].currShape = null;
                        // On the first pass after cursorFirst, isFirst prevents MoveNext, so the
                        // row the query opened on is not skipped. Later passes advance one row
                        // each.
                        if (!oGisDb.sqlQueryEof(_cursor) && !cursorSql[_cursor].isFirst)
                        {
                            oGisDb.sqlQueryMoveNext(_cursor);
                        }
                        cursorSql[_cursor].isFirst = false;
                        if (!oGisDb.sqlQueryEof(_cursor))
                        {
                            // When currShape is still null after readShape, the row gives no shape
                            // and the loop goes on to the next row.
                            THIS.readShape(_cursor);
                            if (cursorSql[_cursor].currShape == null)
                            {
                                continue;
                            }
                        }
                        // currShape can be null here only once the query has no row left.
                        // Candidates are then served one by one, and end of file is set only when
                        // none remain.
                        if ((cursorSql[_cursor].currShape == null))
                        {
                            cursorSql[_cursor].currShape = THIS.nextCandidate(_cursor);
                            if (cursorSql[_cursor].currShape == null)
                            {
                                if (oGisDb.sqlQueryEof(_cursor))
                                {
                                    cursorSql[_cursor].isEof = true;
                                    return;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                        // removeCandidate runs for every shape that reaches this point, whether it
                        // came from a row or from nextCandidate, before the deleted and scope
                        // tests.
                        THIS.removeCandidate(_cursor, cursorSql[_cursor].currShape);
                        // When the cursor skips deleted shapes, a deleted shape falls through to
                        // the next pass.
                        if ((cursorState[_cursor].curSkipDeleted && cursorSql[_cursor].currShape.IsDeleted))
                        {
                            // just skip deleted shapes
                        }
                        else if (!((cursorSql[_cursor].currShape.IsEditable || cursorSql[_cursor].fullSearch || (cursorState[_cursor].curShape != null) || (cursorState[_cursor].curRelShape != null) || ((Viewer != null) && Viewer.Ref.InPaint && (cursorSql[_cursor].currShape.SmartSize != 0)))
                            && !isInScope(cursorSql[_cursor].currShape, _cursor)))
                        {
                            // The shape is returned when no scope test is needed or when isInScope
                            // accepts it. isInScope is evaluated only in a few cases: an editable
                            // shape, a full search, a cursor with a filter or relation shape, or a
                            // sized shape while the viewer paints. A read-only shape outside those
                            // cases is returned directly, and rejected shapes keep the loop going.
                            return;
                        }
                    }
                }
                catch (System.Exception)
                {
                    // An exception while reading ends the cursor; the finally block still releases
                    // the lock.
                    cursorSql[_cursor].isEof = true;
                }
            }
            finally
            {
                THIS.unlockThread();
            }
        }

        /// <summary>
        /// Check for end of file.
        /// </summary>
        /// <param name="_cursor">
        /// cursor id
        /// </param>
        /// <returns>
        /// If true, than eof.
        /// </returns>
        protected internal override bool cursorEof(int _cursor = 0)
        {
            // Reads only the flag kept by cursorFirst and cursorNext; no database call is made.
            bool Result = cursorSql[_cursor].isEof;
            return Result;
        }

        /// <summary>
        /// Gets current shape at given cursor position.
        /// </summary>
        /// <param name="_cursor">
        /// cursor id
        /// </param>
        /// <returns>
        /// Shape.
        /// </returns>
        protected internal override DRAROVEL_Shape cursorShape(int _cursor = 0)
        {
            DRAROVEL_Shape Result;
            // When cursorNext has no current shape, for example after a HourglassShake break, the
            // base class answers instead.
            if ((cursorSql[_cursor].currShape != null))
            {
                Result = cursorSql[_cursor].currShape;
            }
            else
            {
                Result = base.cursorShape(_cursor);
            }
            return Result;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        // public methods


        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_LayerSqlSdeAbstract()
        {
            // Sets the two lowest bits of FSubType (2 + 1 = 3) on top of whatever the base
            // constructors set.
            FSubType |= 2 + 1;
        }

        /// <inheritdoc/>
        public override void Build(string _path,
                                   DRAROVEL_Extent _extent,
                                   DRAROVEL_ShapeType _type,
                                   DRAROVEL_DimensionType _dim
                                   )
        {
            // The base Build runs first; a read-only layer stops there without opening a
            // connection here.
            base.Build(_path, _extent, _type, _dim);
            if (IsReadOnly)
            {
                return;
            }
            // With a path, tables are created through a new instance of the same runtime type, so
            // this layer's own connection is left untouched. Activator.CreateInstance needs that
            // type to have a public parameterless constructor.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(_path))
            {
                DRAROVEL_LayerSqlSdeAbstract tmpLayer;
                tmpLayer = System.Activator.CreateInstance(this.GetType()) as DRAROVEL_LayerSqlSdeAbstract;
                // SQL parameters, the execute event, CS, the password handler and the path are all
                // copied onto the new instance before macroConnect is called.
                tmpLayer.FSQLParameters.Assign(FSQLParameters);
                tmpLayer.oGisDb.SQLExecuteEvent = oGisDb.SQLExecuteEvent;
                try
                {
                    tmpLayer.CS = CS;
                    tmpLayer.FOnPassword = FOnPassword;
                    tmpLayer.Path = _path;
                    tmpLayer.macroConnect();
                    // Storage support is checked per database. On MS SQL the storage must be
                    // SdeBinary, SdeOgcWkb, SdeGeometry or SdeGeography. On Oracle without OCI it
                    // must be SdeBinary, SdeOgcWkb or SdeLob. On Oracle with OCI it must be
                    // SdeLob, SdeOgcWkb, SdeStGeometry or SdeSdoGeometry. Other databases pass.
                    // storageName is compared by ordinal inequality with upper-cased names, so it
                    // matches only in upper case.
                    if ((tmpLayer.oGisDb.IsMsSql && (tmpLayer.storageName != LorlaRel.RTL.__Global.UpperCase("SdeBinary")) && (tmpLayer.storageName != LorlaRel.RTL.__Global.UpperCase("SdeOgcWkb")) && (tmpLayer.storageName != LorlaRel.RTL.__Global.UpperCase("SdeGeometry")) && (tmpLayer.storageName != LorlaRel.RTL.__Global.UpperCase("SdeGeography"))) || (tmpLayer.oGisDb.IsOracle && !tmpLayer.enabledOciProvider() && (tmpLayer.storageName != LorlaRel.RTL.__Global.UpperCase("SdeBinary")) && (tmpLayer.storageName != LorlaRel.RTL.__Global.UpperCase("SdeOgcWkb")) && (tmpLayer.storageName != LorlaRel.RTL.__Global.UpperCase("SdeLob"))) || (tmpLayer.oGisDb.IsOracle && tmpLayer.enabledOciProvider() && (tmpLayer.storageName != LorlaRel.RTL.__Global.UpperCase("SdeLob")) && (tmpLayer.storageName != LorlaRel.RTL.__Global.UpperCase("SdeOgcWkb")) && (tmpLayer.storageName != LorlaRel.RTL.__Global.UpperCase("SdeStGeometry"))) && (tmpLayer.storageName != LorlaRel.RTL.__Global.UpperCase("SdeSdoGeometry")))
                    {
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_UNIMPLEMENTED), "", 0);
                    }
                    // The requested dimension is added to the supported set and made the default.
                    // XYZM sets both flags, XYZ sets elevation and XYM sets measure, leaving the
                    // other flag as it was. Any other value clears both.
                    tmpLayer.SupportedDimensions = tmpLayer.SupportedDimensions | _dim;
                    tmpLayer.DefaultDimension = _dim;
                    if (_dim == DRAROVEL_DimensionType.XYZM)
                    {
                        tmpLayer.hasElevation = true;
                        tmpLayer.hasMeasure = true;
                    }
                    else if (_dim == DRAROVEL_DimensionType.XYZ)
                    {
                        tmpLayer.hasElevation = true;
                    }
                    else if (_dim == DRAROVEL_DimensionType.XYM)
                    {
                        tmpLayer.hasMeasure = true;
                    }
                    else
                    {
                        tmpLayer.hasElevation = false;
                        tmpLayer.hasMeasure = false;
                    }
                    try
                    {
                        // Errors from creating the master table are swallowed, so table creation
                        // goes on either way.
                        try
                        {
                            tmpLayer.macroMasterCreate();
                        }
                        catch (System.Exception)
                        {
                        }
                        // The feature table is dropped with its errors swallowed, so a failing
                        // drop does not stop the create. Errors from macroTableCreate are not
                        // caught and propagate after disconnect and freeing.
                        try
                        {
                            tmpLayer.macroTableDrop();
                        }
                        catch (System.Exception)
                        {
                        }
                        tmpLayer.macroTableCreate(_extent, _type);
                    }
                    finally
                    {
                        // Disconnect runs once the connect has succeeded, even when table creation
                        // throws.
                        tmpLayer.macroDisconnect();
                    }
                }
                finally
                {
                    // FreeObject takes an object by ref, so the layer goes through a local and is
                    // cast back afterwards.
                    object o=tmpLayer;
                    LorlaRel.RTL.__Global.FreeObject(ref o);
                    tmpLayer=( DRAROVEL_LayerSqlSdeAbstract)o;
                }
            }
            else
            {
                // Without a path, this layer's own connection is used. Unlike the path branch,
                // there is no storage check, no drop step and no dimension setting.
                macroConnect();
                try
                {
                    try
                    {
                        macroMasterCreate();
                    }
                    catch (System.Exception)
                    {
                    }
                    macroTableCreate(_extent, _type);
                }
                finally
                {
                    macroDisconnect();
                }
            }
        }
    }//==================================== END OF CLASS ====================================
}
