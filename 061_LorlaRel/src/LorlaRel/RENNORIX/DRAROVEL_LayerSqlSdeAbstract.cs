/*
 * Writes one shape and its attribute values into a SQL vector layer, keeps its grid index rows up
 * to date, and supplies helpers for uid allocation, dialect synonym lists, layer-name parsing and
 * storage-type tests. macroShapeUpdate is the entry point. Inside a database update transaction
 * with up to nine attempts, it writes either a combined features row or a separate geometry row
 * through table slot 0. For the other storages it then writes a linked features row through slot
 * 1, and it writes index rows through slot 2 via macroShapeIndexUpdate. The lastUid field is
 * shared across attempts and calls: it caches the most recent uid, and a failed attempt refreshes
 * it from GetLastUid. New uids come from macroUidLast plus one.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public abstract partial class DRAROVEL_LayerSqlSdeAbstract : DRAROVEL_LayerVectorSqlAbstract
    {
        /// <summary>
        /// _import set means the shape is written as a new record with a freshly derived uid;
        /// otherwise the existing record keyed by the shape's uid is rewritten. Only fields and
        /// geometry that the shape reports as changed are written on update.
        /// </summary>
        protected internal override void macroShapeUpdate(DRAROVEL_Shape _shp, bool _import)
        {
            // A read-only layer is left untouched, so no transaction is opened and nothing is
            // written.
            if (IsReadOnly)
                return;
            int retry;
            int i, itype;
            DRAROVEL_FieldInfo fi;
            object val;
            bool geomChanged;
            long uid;
            string tmpS;
            bool updFeatures;
            bool reserved;
            reserved = false;
            // uid keeps -1 only until the shape's own uid is read inside the loop; the later
            // features and index sections reuse whatever uid the first section settled on.
            uid = -1;

            // The commit sits in the finally block, so it runs after success, after the final
            // rethrow, and also after the early return in the update path.
            oGisDb.sqlTransactUpdateStart();
            try
            {
                // Up to nine attempts are made; retry is reset to 0 on success to leave the loop,
                // and the catch counts it down.
                retry = 9;
                while (retry > 0)
                {
                    try
                    {

                        #region geometry from MsSQL FeatWorx

                        uid = _shp.Uid;
                        // Because && binds tighter than ||, this reads as (MS SQL, not
                        // Lob/StGeometry/SdoGeometry) or (Oracle without OCI, not StGeometry) or
                        // (Oracle with OCI and storage one of Lob, OgcWkb, StGeometry,
                        // SdoGeometry). When none holds, nothing is written in slot 0 and uid
                        // stays the shape's own uid.
                        if (((oGisDb.IsMsSql && storageName != LorlaRel.RTL.__Global.UpperCase("SdeLob")
                                && storageName != LorlaRel.RTL.__Global.UpperCase("SdeStGeometry")
                                && storageName != LorlaRel.RTL.__Global.UpperCase("SdeSdoGeometry"))
                            || ((oGisDb.IsOracle) && (enabledOciProvider() == false)
                                && storageName != LorlaRel.RTL.__Global.UpperCase("SdeStGeometry")))
                            || ((oGisDb.IsOracle) && (enabledOciProvider()))
                            && ((storageName == LorlaRel.RTL.__Global.UpperCase("SdeLob"))
                            || (storageName == LorlaRel.RTL.__Global.UpperCase("SdeOgcWkb"))
                            || (storageName == LorlaRel.RTL.__Global.UpperCase("SdeStGeometry"))
                            || (storageName == LorlaRel.RTL.__Global.UpperCase("SdeSdoGeometry"))))
                        {
                            // Again && binds first: MS SQL with Geometry/Geography storage, or
                            // Oracle with OCI and StGeometry/SdoGeometry storage. These write
                            // attributes and geometry into one row of TableFeatures; all other
                            // matching cases go to the separate geometry table below.
                            if ((oGisDb.IsMsSql && (storageName == LorlaRel.RTL.__Global.UpperCase("SdeGeometry")
                                 || storageName == LorlaRel.RTL.__Global.UpperCase("SdeGeography")))
                                 || ((oGisDb.IsOracle) && (enabledOciProvider()))
                                 && ((storageName == LorlaRel.RTL.__Global.UpperCase("SdeStGeometry"))
                                 || (storageName == LorlaRel.RTL.__Global.UpperCase("SdeSdoGeometry"))))
                            {
                                #region geometry from MsSQL FeatWorx Oracle

                                if (_import)
                                {
                                    // generate and get new uid
                                    updFeatures = false;
                                    // On import the cached lastUid is incremented without a query,
                                    // so a batch of imports issues only one uid query. For
                                    // example, lastUid 41 gives uid 42, which is cached for the
                                    // next shape. A negative cache falls back to macroUidNewEx.
                                    uid = lastUid;
                                    if (uid < 0)
                                        uid = macroUidNewEx(ref reserved);
                                    else
                                        uid = uid + 1;
                                    // macroUidNewEx always clears reserved, so the new uid is
                                    // always cached here.
                                    if (!reserved)
                                        lastUid = uid;

                                    // generate new feature
                                    sqlTableAppend(0, TableFeatures);
                                    macroTableSetField(0, nameColumnFeaUid, uid);
                                }
                                else
                                {
                                    // updFeatures means only attribute values need writing,
                                    // because the geometry is unchanged and the record already
                                    // exists.
                                    updFeatures = !_shp.GeometryChanged && !_shp.IsNewShape;
                                    // If no field changed, geomChanged is true. If fields changed,
                                    // it is true only when a separate, non-empty features view
                                    // differs from the layer table.
                                    geomChanged = (_shp.FieldChanged) ? (!LorlaRel.RTL.__Global.IsStringEmpty(ViewFeatures))
                                                                        && (ViewFeatures != Table)
                                                                      : true;

                                    // With unchanged geometry and attributes handled through the
                                    // separate view, there is nothing to write in this table, so
                                    // the method returns. The finally still commits, and the
                                    // features and index sections are skipped.
                                    if (updFeatures && geomChanged)
                                        return;

                                    // Positions slot 0 on the existing features row keyed by
                                    // nameColumnFeaUid, passing both flags so the callee knows
                                    // what is being rewritten.
                                    macroTableUpdate(0, _shp, geomChanged,
                                                     updFeatures, TableFeatures,
                                                     nameColumnFeaUid);
                                }

                                // Attribute columns are written into the features row only when no
                                // separate features view name is set.
                                if (LorlaRel.RTL.__Global.IsStringEmpty(FViewFeatures))
                                {
                                    for (i = 0; i <= Fields.Count - 1; i++)
                                    {
                                        fi = FieldInfo(i);
                                        // Fields without the Saved flag are never persisted.
                                        if ((fi.Flags & LorlaRel.RENNORIX.DRAROVEL_FieldInfoFlags.Saved) == 0)
                                            continue;
                                        // On update only fields the shape marks as modified are
                                        // written; on import every saved field is written.
                                        if (!_import && !_shp.IsFieldModifiedEx(i))
                                            continue;

                                        val = _shp.GetFieldEx(fi.NewName);
                                        switch ((int)fi.FieldType)
                                        {
                                            case (int)DRAROVEL_FieldType.String:
                                                // Null string values are passed through unchanged so
                                                // the column receives a null; other values are
                                                // converted to text first.
                                                if (LorlaRel.RTL.__Global.VarIsNull(val))
                                                    macroTableSetField(0, fi.NewName, val);
                                                else
                                                {
                                                    tmpS = LorlaRel.RTL.__Global.VarToString(val);
                                                    macroTableSetField(0, fi.NewName, tmpS);
                                                }
                                                break;
                                            case (int)DRAROVEL_FieldType.Date:
                                                macroTableSetField(0, fi.NewName, val);
                                                break;
                                            case (int)DRAROVEL_FieldType.Boolean:
                                                macroTableSetField(0, fi.NewName, val);
                                                break;
                                            case (int)DRAROVEL_FieldType.Float:
                                                macroTableSetField(0, fi.NewName, val);
                                                break;
                                            case (int)DRAROVEL_FieldType.Number:
                                                macroTableSetField(0, fi.NewName, val);
                                                break;
                                            default:
                                                // An unsupported field type throws inside the retry
                                                // loop, so it is retried up to nine times before
                                                // being rethrown.
                                                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_WRONGFIELD), "", 0);
                                        }
                                    }
                                }
                                // Geometry is written only when it changed or the record is new,
                                // which keeps attribute-only edits from rewriting the geometry
                                // column.
                                if (!updFeatures)
                                    sqlTableSetGeometry(0, nameColumnGeometry, _shp);

                                #endregion
                            }
                            else
                            {
                                #region geometry from Oracle

                                if (_import)
                                {
                                    // The first import with an empty cache asks the database for
                                    // the last uid; each import then increments the cache, and the
                                    // cache becomes this shape's uid.
                                    if (lastUid < 0)
                                        lastUid = macroUidLast();

                                    // geometry uid
                                    lastUid = lastUid + 1;
                                    uid = lastUid;
                                    // retry is 9 only on the first attempt. Later attempts reuse
                                    // the row already appended in slot 0 and only overwrite its
                                    // fields, including the uid refreshed in the catch.
                                    if (retry == 9)
                                        sqlTableAppend(0, TableGeometry);
                                    // Without a configured geometry uid column, the column name is
                                    // taken from a command entry that depends on isNewVersion.
                                    if (LorlaRel.RTL.__Global.IsStringEmpty(nameColumnGeoUid))
                                    {
                                        if (isNewVersion)
                                            macroTableSetField(0, getCmd(211), uid);
                                        else
                                            macroTableSetField(0, getCmd(217), uid);
                                    }
                                    else
                                        macroTableSetField(0, nameColumnGeoUid, uid);
                                }
                                else
                                {
                                    // Updates rewrite the existing geometry row found by the
                                    // shape's uid in nameColumnGeoUid.
                                    uid = _shp.Uid;
                                    sqlTableOpenWrite(0, TableGeometry, nameColumnGeoUid, uid);
                                }

                                macroTableSetField(0, getCmd(221), _shp.GetNumPoints());
                                // The type code depends on shape type and part count. A
                                // single-part arc is 4 and a multi-part arc 260; a single-part
                                // polygon is 8 and a multi-part polygon 264; a point is 1 and a
                                // multipoint 257. Any other type is written as 0.
                                switch ((int)_shp.ShapeType)
                                {
                                    case (int)DRAROVEL_ShapeType.Point:
                                        itype = 1;
                                        break;
                                    case (int)DRAROVEL_ShapeType.MultiPoint:
                                        itype = 257;
                                        break;
                                    case (int)DRAROVEL_ShapeType.Arc:
                                        if (_shp.GetNumParts() == 1)
                                            itype = 4;
                                        else
                                            itype = 260;
                                        break;
                                    case (int)DRAROVEL_ShapeType.Polygon:
                                        if (_shp.GetNumParts() == 1)
                                            itype = 8;
                                        else
                                            itype = 264;
                                        break;
                                    default:
                                        itype = 0;
                                        break;
                                }

                                macroTableSetField(0, getCmd(222), itype);
                                macroTableSetField(0, getCmd(163), _shp.Extent.XMin);
                                macroTableSetField(0, getCmd(164), _shp.Extent.XMax);
                                macroTableSetField(0, getCmd(165), _shp.Extent.YMin);
                                macroTableSetField(0, getCmd(166), _shp.Extent.YMax);
                                // Z range columns are written only for shapes that carry Z, and M
                                // range columns only for shapes that carry M; the other columns
                                // are left as set by the append or existing row.
                                if ((_shp.Dimension == DRAROVEL_DimensionType.XYZ) ||
                                    (_shp.Dimension == DRAROVEL_DimensionType.XYZM))
                                {
                                    macroTableSetField(0, getCmd(167), _shp.PointsZMin);
                                    macroTableSetField(0, getCmd(168), _shp.PointsZMax);
                                }
                                if ((_shp.Dimension == DRAROVEL_DimensionType.XYM)
                                    || (_shp.Dimension == DRAROVEL_DimensionType.XYZM))
                                {
                                    macroTableSetField(0, getCmd(169), _shp.PointsMMin);
                                    macroTableSetField(0, getCmd(170), _shp.PointsMMax);
                                }
                                // Points and multipoints get zero length and area instead of
                                // computed values.
                                if ((_shp.ShapeType == DRAROVEL_ShapeType.Point)
                                    || (_shp.ShapeType == DRAROVEL_ShapeType.MultiPoint))
                                {
                                    macroTableSetField(0, getCmd(224), 0);
                                    macroTableSetField(0, getCmd(223), 0);
                                }
                                else
                                {
                                    macroTableSetField(0, getCmd(224), _shp.Length());
                                    macroTableSetField(0, getCmd(223), _shp.Area());
                                }
                                sqlTableSetGeometry(0, nameColumnGeometry, _shp);
                                #endregion
                            }

                            // Geometry/Geography storage without ADO.NET posts through the layer's
                            // own sqlTablePost; every other case posts through the database
                            // object.
                            if (!enabledNetProvider() && (storageName == LorlaRel.RTL.__Global.UpperCase("SdeGeometry")
                                || storageName == LorlaRel.RTL.__Global.UpperCase("SdeGeography")))
                                sqlTablePost(0);
                            else
                                oGisDb.sqlTablePost(0);

                            // With OCI or ADO.NET the slot is closed after posting, so later calls
                            // reopen it with an append or open-write.
                            if (enabledOciProvider() || enabledNetProvider())
                                oGisDb.sqlTableClose(0);
                        }

                        #endregion
                        retry = 0;
                    }
                    catch (Exception)
                    {
                        // Each failure waits a random pause from GetRandom(100) and then reloads
                        // lastUid from GetLastUid, so the next attempt derives a uid past whatever
                        // another writer stored meanwhile.
                        retry--;
                        if (retry <= 0)
                            throw;
                        LorlaRel.RTL.__Global.Sleep(LorlaRel.RTL.__Global.GetRandom(100));
                        lastUid = GetLastUid();
                    }
                }
            }
            finally
            {
                oGisDb.sqlTransactUpdateCommit();
            }

            #region geometry from Oracle or updating features table

            // This section runs after the commit, outside the transaction and the retry loop. It
            // writes the linked features row only when the features view is the features table and
            // the storage is not one of the four types whose attributes were already written with
            // the geometry.
            if ((ViewFeatures == TableFeatures)
                && (storageName != LorlaRel.RTL.__Global.UpperCase("SdeGeometry"))
                && (storageName != LorlaRel.RTL.__Global.UpperCase("SdeGeography"))
                && (storageName != LorlaRel.RTL.__Global.UpperCase("SdeStGeometry"))
                && (storageName != LorlaRel.RTL.__Global.UpperCase("SdeSdoGeometry")))
            {
                // New records get a features row whose uid column and the getCmd(213) column both
                // hold the geometry uid. For example, uid 42 is written to both columns.
                if (_import || _shp.IsNewShape)
                {
                    sqlTableAppend(1, TableFeatures);
                    if (LorlaRel.RTL.__Global.IsStringEmpty(nameColumnFeaUid))
                    {
                        if (isNewVersion)
                            macroTableSetField(1, getCmd(211), uid);
                        else
                            macroTableSetField(1, getCmd(217), uid);
                    }
                    else
                        macroTableSetField(1, nameColumnFeaUid, uid);
                    macroTableSetField(1, getCmd(213), uid);
                }
                else
                    if (enabledNetProvider() && enabledOciProvider())
                {
                    // Same rule as the first section: true when no field changed, or when fields
                    // changed and a separate non-empty view differs from the table. True here
                    // skips the whole features write and the index update.
                    geomChanged = (_shp.FieldChanged) ? (!LorlaRel.RTL.__Global.IsStringEmpty(ViewFeatures))
                                                           && (ViewFeatures != Table)
                                                      : true;
                    if (geomChanged)
                        return;

                    macroTableUpdate(1, _shp, geomChanged,
                        true, TableFeatures,
                        nameColumnFeaUid);

                }
                else
                    sqlTableOpenWrite(1, TableFeatures, nameColumnFeaUid, uid);

                for (i = 0; i <= Fields.Count - 1; i++)
                {
                    fi = FieldInfo(i);
                    if ((fi.Flags & LorlaRel.RENNORIX.DRAROVEL_FieldInfoFlags.Saved) == 0)
                        continue;
                    // The getCmd(213) column was set to the uid above, so it is not overwritten
                    // from the shape's attributes.
                    if (LorlaRel.RTL.__Global.UpperCase(fi.NewName) == getCmd(213))
                        continue;

                    val = _shp.GetFieldEx(fi.NewName);
                    // On update only modified fields are written, checked by name here rather than
                    // by index as in the first section.
                    if (!_import && !_shp.IsFieldModified(fi.NewName))
                        continue;
                    switch ((int)fi.FieldType)
                    {
                        case (int)DRAROVEL_FieldType.String:
                            if (LorlaRel.RTL.__Global.VarIsNull(val))
                                macroTableSetField(1, fi.NewName, val);
                            else
                            {
                                tmpS = LorlaRel.RTL.__Global.VarToString(val);
                                macroTableSetField(1, fi.NewName, tmpS);
                            }
                            break;
                        case (int)DRAROVEL_FieldType.Date:
                            macroTableSetField(1, fi.NewName, val);
                            break;
                        case (int)DRAROVEL_FieldType.Boolean:
                            macroTableSetField(1, fi.NewName, val);
                            break;
                        case (int)DRAROVEL_FieldType.Float:
                            macroTableSetField(1, fi.NewName, val);
                            break;
                        case (int)DRAROVEL_FieldType.Number:
                            macroTableSetField(1, fi.NewName, val);
                            break;
                        default:
                            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_WRONGFIELD), "", 0);
                    }
                }

                // Posted through the database object in every case, unlike slot 0, and closed
                // afterwards for OCI or ADO.NET.
                oGisDb.sqlTablePost(1);

                if (enabledOciProvider() || enabledNetProvider())
                    oGisDb.sqlTableClose(1);

            }

            #endregion

            // update index
            try
            {
                // Grid index rows are kept only for MS SQL outside the
                // Lob/StGeometry/Geometry/Geography/SdoGeometry storages, and for Oracle outside
                // StGeometry/SdoGeometry. Any exception in this block is swallowed, so index
                // failures never reach the caller.
                if ((oGisDb.IsMsSql && storageName != LorlaRel.RTL.__Global.UpperCase("SdeLob")
                    && storageName != LorlaRel.RTL.__Global.UpperCase("SdeStGeometry")
                    && storageName != LorlaRel.RTL.__Global.UpperCase("SdeGeometry")
                    && storageName != LorlaRel.RTL.__Global.UpperCase("SdeGeography") 
                    && storageName != LorlaRel.RTL.__Global.UpperCase("SdeSdoGeometry"))
                    || ((oGisDb.IsOracle) && (storageName != LorlaRel.RTL.__Global.UpperCase("SdeStGeometry"))
                    && (storageName != LorlaRel.RTL.__Global.UpperCase("SdeSdoGeometry"))))
                {
                   
                    // On update the old index rows for this uid are deleted first, ignoring any
                    // error, so the new cells replace rather than add to them; imports have no old
                    // rows.
                    if (!_import)
                    {
                        try
                        {
                            oGisDb.sqlExec(
                                LorlaRel.RTL.__Global.Format(
                                     getCmd(85),
                                     new object[] {
                                     TableIndex,
                                     getCmd(218),
                                     uid }));
                        }
                        catch (Exception)
                        { }
                    }

                    // The finest level whose grid covers the shape in at most 4 cells is chosen,
                    // and the last configured level is used when no finer one qualifies. For
                    // example, with grids 100 and 1000, a shape spanning 6 cells at 100 falls
                    // through to level 2.
                    if ((idxGridSize1 > 0) &&
                        ((idxGridSize2 == 0) ||
                         (idxGridSize2 > 0) && (indexRecordsCount(_shp, idxGridSize1) <= 4)))
                        // level 1 indexing
                        macroShapeIndexUpdate(uid, _shp, idxGridSize1, 0);
                    else if ((idxGridSize2 > 0) &&
                            ((idxGridSize3 == 0) ||
                             (idxGridSize3 > 0) && (indexRecordsCount(_shp, idxGridSize2) <= 4)))
                        // level 2 indexing
                        macroShapeIndexUpdate(uid, _shp, idxGridSize2, 0x01000000);
                    else if (idxGridSize3 > 0)
                        // level 3 indexing
                        macroShapeIndexUpdate(uid, _shp, idxGridSize3, 0x02000000);

                }
            }
            catch (Exception)
            { }
        }


        /// <summary>
        /// Adds one index row per grid cell that the shape's extent touches, in slot 2. Cell
        /// numbers are offset by _addition, which the caller sets to 0, 0x01000000 or 0x02000000
        /// for levels 1, 2 and 3.
        /// </summary>
        protected internal virtual void macroShapeIndexUpdate(long _uid, DRAROVEL_Shape _shp, double _gridSize, int _addition)
        {
            DRAROVEL_Extent wnd;
            int xmn, ymn, xmx, ymx, i, k;

            // Cell indices are the truncated distances from the false origin divided by the grid
            // size. For example, XMin 250, XMax 430, falseX 0 and grid 100 give columns 2 to 4; Y
            // from 120 to 180 gives row 1, so three rows are written.
            xmn = (int)(LorlaRel.RTL.__Global.TruncS((_shp.Extent.XMin - falseX) / _gridSize));
            xmx = (int)(LorlaRel.RTL.__Global.TruncS((_shp.Extent.XMax - falseX) / _gridSize));
            ymn = (int)(LorlaRel.RTL.__Global.TruncS((_shp.Extent.YMin - falseY) / _gridSize));
            ymx = (int)(LorlaRel.RTL.__Global.TruncS((_shp.Extent.YMax - falseY) / _gridSize));

            for (k = ymn; k <= ymx; k++)
                for (i = xmn; i <= xmx; i++)
                {
                    try
                    {
                        // Each cell is appended and posted separately, and a failure for one cell
                        // is ignored so the remaining cells are still written.
                        sqlTableAppend(2, TableIndex);

                        macroTableSetField(2, getCmd(218), _uid);
                        // The level offset is added to both cell coordinates.
                        macroTableSetField(2, getCmd(161), i + _addition);
                        macroTableSetField(2, getCmd(162), k + _addition);

                        // Every cell row stores the whole shape's extent, shifted by the false
                        // origin and scaled by scaleXY and truncated, not the cell's own bounds.
                        wnd.XMin = LorlaRel.RTL.__Global.TruncS((_shp.Extent.XMin - falseX) * scaleXY);
                        wnd.XMax = LorlaRel.RTL.__Global.TruncS((_shp.Extent.XMax - falseX) * scaleXY);
                        wnd.YMin = LorlaRel.RTL.__Global.TruncS((_shp.Extent.YMin - falseY) * scaleXY);
                        wnd.YMax = LorlaRel.RTL.__Global.TruncS((_shp.Extent.YMax - falseY) * scaleXY);

                        macroTableSetField(2, getCmd(163), wnd.XMin);
                        macroTableSetField(2, getCmd(164), wnd.XMax);
                        macroTableSetField(2, getCmd(165), wnd.YMin);
                        macroTableSetField(2, getCmd(166), wnd.YMax);

                        oGisDb.sqlTablePost(2);
                    }
                    catch (Exception)
                    { }
                }
            // The slot is closed once after all cells, and only for OCI or ADO.NET.
            if (enabledOciProvider() || enabledNetProvider())
                oGisDb.sqlTableClose(2);
        }

        /// <summary>
        /// Returns the last stored uid, read from TableFeatures for the four storages that keep
        /// geometry in the features table and from TableGeometry otherwise. The value is 0 when the
        /// field cannot be read or converted.
        /// </summary>
        protected internal virtual long macroUidLast()
        {
            long result;
            if ((storageName == LorlaRel.RTL.__Global.UpperCase("SdeGeometry")
                || (storageName == LorlaRel.RTL.__Global.UpperCase("SdeGeography"))
                || (storageName == LorlaRel.RTL.__Global.UpperCase("SdeStGeometry"))
                || (storageName == LorlaRel.RTL.__Global.UpperCase("SdeSdoGeometry"))))
            {
                try
                {
                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(48), new object[] { TableFeatures }), 0);
                    try
                    {
                        result = LorlaRel.RTL.__Global.VarToInt64(oGisDb.sqlQueryGetField(getCmd(211), 0));
                    }
                    catch (Exception)
                    {
                        result = 0;
                    }
                }
                finally
                {
                    // The query slot is closed even when opening or reading fails. A failure while
                    // opening the query propagates, while a read failure is mapped to 0.
                    oGisDb.sqlQueryClose(0);
                }
            }
            else
            {
                try
                {
                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(33), new object[] { TableGeometry }), 0);
                    try
                    {
                        result = LorlaRel.RTL.__Global.VarToInt64(oGisDb.sqlQueryGetField(getCmd(219), 0));
                    }
                    catch (Exception)
                    {
                        result = 0;
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose(0);
                }
            }
            return result;
        }

        protected internal virtual long macroUidNew()
        {
            // The next uid is one past the last stored one, so an empty table gives 1.
            long result = macroUidLast() + 1;
            return result;
        }

        protected internal virtual long macroUidNewEx(ref bool _guaranted)
        {
            // The new uid is never reported as reserved, so callers always cache it themselves.
            _guaranted = false;
            long result = macroUidLast() + 1;
            return result;
        }

        /// <summary>
        /// Inserts a placeholder geometry row and returns its uid, or -1 for a read-only layer. The
        /// row has zero points, the default shape type code, the GisNoWorld extent, and zero Z, M,
        /// area and length.
        /// </summary>
        protected internal virtual long macroUidReserve()
        {
            int retry;
            long uid;
            long result = -1;
            if (IsReadOnly)
                return result;

            macroUpdateStart();
            try
            {
                uid = -1;


                #region geometry in FeatWorx less version

                // The export field names are prepared from the numeric value of getCmd(155) before
                // any row is written.
                PrepareExportFieldNames(LorlaRel.RTL.__Global.StrToInt(getCmd(155)));

                retry = 9;
                while (retry > 0)
                {
                    try
                    {
                        // The first attempt derives the uid from the database. After a failure,
                        // the catch sets it to the refreshed lastUid, and this line adds one to
                        // that value.
                        if (uid < 0)
                            uid = macroUidNew();
                        else
                            uid = uid + 1;

                        // The row is appended only on the first attempt; retries rewrite the same
                        // buffered row with the new uid.
                        if (retry == 9)
                            sqlTableAppend(0, TableGeometry);
                        if (LorlaRel.RTL.__Global.IsStringEmpty(nameColumnGeoUid))
                        {
                            if (isNewVersion)
                                macroTableSetField(0, getCmd(211), uid);
                            else
                                macroTableSetField(0, getCmd(217), uid);
                        }
                        else
                            macroTableSetField(0, nameColumnGeoUid, uid);

                        macroTableSetField(0, getCmd(221), 0);
                        // Type codes match those in macroShapeUpdate for single-part shapes. Any
                        // other default type leaves the type column unset.
                        if (DefaultShapeType == DRAROVEL_ShapeType.Point)
                            macroTableSetField(0, getCmd(222), 1);
                        else if (DefaultShapeType == DRAROVEL_ShapeType.MultiPoint)
                            macroTableSetField(0, getCmd(222), 257);
                        else if (DefaultShapeType == DRAROVEL_ShapeType.Arc)
                            macroTableSetField(0, getCmd(222), 4);
                        else if (DefaultShapeType == DRAROVEL_ShapeType.Polygon)
                            macroTableSetField(0, getCmd(222), 8);

                        macroTableSetField(0, getCmd(163), __Global.GisNoWorld().XMin);
                        macroTableSetField(0, getCmd(164), __Global.GisNoWorld().XMax);
                        macroTableSetField(0, getCmd(165), __Global.GisNoWorld().YMin);
                        macroTableSetField(0, getCmd(166), __Global.GisNoWorld().YMax);
                        // Z and M range columns are filled with zeros only when the layer declares
                        // elevation or measure.
                        if (hasElevation)
                        {
                            macroTableSetField(0, getCmd(167), 0);
                            macroTableSetField(0, getCmd(168), 0);
                        }
                        if (hasMeasure)
                        {
                            macroTableSetField(0, getCmd(169), 0);
                            macroTableSetField(0, getCmd(170), 0);
                        }
                        macroTableSetField(0, getCmd(223), 0);
                        macroTableSetField(0, getCmd(224), 0);
                        if (!enabledNetProvider() && (storageName == LorlaRel.RTL.__Global.UpperCase("SdeGeometry")
                            || (storageName == LorlaRel.RTL.__Global.UpperCase("SdeGeography"))))
                            sqlTablePost(0);
                        else
                            oGisDb.sqlTablePost(0);
                        if (enabledOciProvider() || enabledNetProvider())
                            oGisDb.sqlTableClose(0);


                        retry = 0;
                    }
                    catch (Exception)
                    {
                        retry--;
                        if (retry <= 0)
                            throw;
                        LorlaRel.RTL.__Global.Sleep(LorlaRel.RTL.__Global.GetRandom(100));
                        // The refreshed last uid is also stored in the shared lastUid cache, so
                        // macroShapeUpdate continues from the same value.
                        lastUid = GetLastUid();
                        uid = lastUid;
                    }
                }

                // The uid of the last attempt, which is the one that succeeded, because a final
                // failure rethrows instead.
                result = uid;

                #endregion
            }
            finally
            {
                macroUpdateEnd();
            }

            return result;
        }


        /// <summary>
        /// Parses _synonyms as ';'-separated name=value pairs and applies to the dialect list only
        /// those whose name appears in the newline-separated _allowable list. With an empty
        /// _allowable nothing is applied.
        /// </summary>
        protected internal void updateDialectListWithSynonyms(string _allowable, string _synonyms)
        {
            DRAROVEL_Tokenizer tkn = null;
            LorlaRel.RTL.TStrings allowed = null;
            object obj;

            if (!LorlaRel.RTL.__Global.IsStringEmpty(_allowable))
            {
                allowed = new LorlaRel.RTL.TStringList();
                allowed.Text = _allowable;
            }

            tkn = new DRAROVEL_Tokenizer();
            try
            {
                tkn.Result.Text = _synonyms;
                tkn.ExecuteEx(_synonyms, ';', ' ');

                // remove not allowed patterns and update supported ones
                if (!LorlaRel.RTL.__Global.IsStringEmpty(_allowable))
                {
                    // The loop runs backwards so that deleting a disallowed entry does not shift
                    // entries still to be visited.
                    for (int i = tkn.Result.Count - 1; i >= 0; i--)
                    {
                        if (allowed.IndexOf(tkn.Result.get_Names(i)) == -1)
                            tkn.Result.Delete(tkn.Result.IndexOfName(tkn.Result.get_Names(i)));
                        else
                            updateDialectList(tkn.Result.get_Names(i), tkn.Result.get_Values(tkn.Result.get_Names(i)));
                    }
                }
            }
            finally
            {
                // Both the tokenizer and the allowed list are freed even when parsing throws;
                // allowed may still be null here.
                obj = tkn;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                obj = allowed;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// Keeps FSQLDialectList as name=value overrides. A pair whose value equals its name
        /// removes an existing override, or adds nothing when none exists. For example, TOP=LIMIT
        /// adds or replaces an entry, and TOP=TOP removes it.
        /// </summary>
        protected internal void updateDialectList(string _name, string _value)
        {
            int i;

            i = FSQLDialectList.IndexOfName(_name);
            if (i != -1)
            {
                if (_name != _value)
                    FSQLDialectList[i] = _name + "=" + _value;
                else
                    FSQLDialectList.Delete(i);
            }
            else if (_name != _value)
                FSQLDialectList.Add(_name + "=" + _value);
        }

        /// <summary>
        /// Splits Table on ';' into name, schema and catalog, uppercasing each. An empty first part
        /// or an empty result throws a bad-parameter error.
        /// </summary>
        protected internal void parseConfigLayerName()
        {
            DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
            object obj;
            try
            {
                tkn.ExecuteEx(Table, ';', ' ');
                if ((tkn.Result.Count == 0) || (LorlaRel.RTL.__Global.IsStringEmpty(tkn.Result[0])))
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "Layer", 0);
                else
                    switch (tkn.Result.Count)
                    {
                        case 1:
                            strName = LorlaRel.RTL.__Global.UpperCase(tkn.Result[0]);
                            strSchema = "";
                            strCatalog = "";
                            break;
                        case 2:
                            strName = LorlaRel.RTL.__Global.UpperCase(tkn.Result[0]);
                            strSchema = LorlaRel.RTL.__Global.UpperCase(tkn.Result[1]);
                            strCatalog = "";
                            break;
                        case 3:
                            strName = LorlaRel.RTL.__Global.UpperCase(tkn.Result[0]);
                            strSchema = LorlaRel.RTL.__Global.UpperCase(tkn.Result[1]);
                            strCatalog = LorlaRel.RTL.__Global.UpperCase(tkn.Result[2]);
                            break;
                    }

                // On MS SQL a missing catalog or schema is filled from the connection's defaults
                // via the getCmd(32) query; explicit values are kept.
                if ((oGisDb.IsMsSql) && (LorlaRel.RTL.__Global.IsStringEmpty(strCatalog)
                    || LorlaRel.RTL.__Global.IsStringEmpty(strSchema)))
                {
                    oGisDb.sqlQueryOpen(getCmd(32), 0);
                    try
                    {
                        if (LorlaRel.RTL.__Global.IsStringEmpty(strCatalog))
                            strCatalog = LorlaRel.RTL.__Global.UpperCase(LorlaRel.RTL.__Global.VarToString(
                                oGisDb.sqlQueryGetField(getCmd(173), 0)));
                        if (LorlaRel.RTL.__Global.IsStringEmpty(strSchema))
                            strSchema = LorlaRel.RTL.__Global.UpperCase(LorlaRel.RTL.__Global.VarToString(
                                oGisDb.sqlQueryGetField(getCmd(176), 0)));
                    }
                    finally
                    {
                        oGisDb.sqlQueryClose(0);
                    }
                }
            }
            finally
            {
                obj = tkn;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// The storage tests compare storageType for equality with a single flag value, so a value
        /// combining several flags matches none of them.
        /// </summary>
        protected internal bool storTypeIsBinary()
        {
            bool result = storageType == 0x01000000;
            return result;
        }

        protected internal bool storTypeIsLob()
        {
            bool result = storageType == 0x10000000;
            return result;
        }

        protected internal bool storTypeIsOgcWkb()
        {
            bool result = storageType == 0x02000000;
            return result;
        }

        /// <summary>
        /// Geometry and geography are recognised from layerConfig's exact lowercase text, not from
        /// storageType.
        /// </summary>
        protected internal bool storTypeIsGeometry()
        {
            bool result = layerConfig == "geometry";
            return result;
        }

        protected internal bool storTypeIsGeography()
        {
            bool result = layerConfig == "geography";
            return result;
        }

        protected internal bool storTypeIsStGeometry()
        {
            bool result = storageType == 0x04000000;
            return result;
        }

        protected internal bool storTypeIsSdoGeometry()
        {
            // SdoGeometry requires its storageType value and excludes layers configured as
            // geometry or geography.
            bool result = (layerConfig != "geometry") && (layerConfig != "geography")
                && (storageType == 0x08000000);
            return result;
        }

        /// <summary>
        /// OCI counts as enabled whenever the OCI parameter has any non-empty value; ADO.NET below
        /// follows the same rule.
        /// </summary>
        protected internal bool enabledOciProvider()
        {
            bool result = (FSQLParameters.get_Values("OCI") != "");
            return result;
        }

        protected internal bool enabledNetProvider()
        {
            bool result = (FSQLParameters.get_Values("ADONET") != "");
            return result;
        }
    }
}
