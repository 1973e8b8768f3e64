/*
 * Builds map shapes for road assets by placing database records on their framework segment shapes,
 * and imports bridge and crash distribution files. Most Create methods follow the same path. They
 * load the framework segment layer and query asset rows, usually only those with no feature row
 * yet, ordered by segment UID and MP. They turn each MP into a distance along the segment's arc,
 * write point, arc or offset-line shapes into the asset layer, flush in chunks, and finish with
 * SaveAll. Progress leaves through the ShapeCreatorStatusUpdated event as a percentage, as -1
 * around saves and status lines, or as text, and the layer busy handler feeds the same event. The
 * import methods unzip into a temp folder, load text files inside SQL transactions, and then build
 * shapes from the loaded rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using ICSharpCode.SharpZipLib.Zip;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Holds no state besides the event subscribers, so one instance can run several builds in
    /// turn. The database methods read their connection from CoreUtils.GlobalUserInfo.
    /// </summary>
    public class ShapeCreator
    {
        /// <summary>
        /// Raised for every progress report. The argument carries one of three things: a
        /// whole-number percentage, the value -1 that the methods send around saves and before
        /// status lines, or a status string.
        /// </summary>
        public event ShapeCreatorStatusUpdatedEventHandler ShapeCreatorStatusUpdated;

        /// <summary>
        /// Reports a percentage. The delegate is copied into a local first, so a subscriber removed
        /// on another thread between the null check and the call cannot cause a
        /// NullReferenceException.
        /// </summary>
        private void OnShapeCreatorStatusUpdated(int pctDone)
        {
            var handler = ShapeCreatorStatusUpdated;

            if (handler != null)
                handler(this, new ShapeCreatorEventArgs(pctDone));
        }

        /// <summary>
        /// Reports a status line, with the same local-copy guard as the percentage overload.
        /// </summary>
        private void OnShapeCreatorStatusUpdated(string status)
        {
            var handler = ShapeCreatorStatusUpdated;

            if (handler != null)
                handler(this, new ShapeCreatorEventArgs(status));
        }

        /// <summary>
        /// Runs a culvert build on a fresh instance that has no subscribers, so no one hears its
        /// progress. A null or empty table takes the full-layer branch. A filled table first
        /// deletes the culvert shapes on those FWSegIDs.
        /// </summary>
        public static void CreateCulvertShapes_NoStatus(DataTable fwSegIDs)
        {
            var shpCreator = new ShapeCreator();
            shpCreator.CreateCulvertShapes(fwSegIDs);
        }

        /// <summary>
        /// Passes an empty table, which sends CreateSupportShapes down its
        /// BuiltinMapLayer.CreateDBLayer branch instead of the per-segment delete.
        /// </summary>
        public static void CreateSupportShapes_NoStatus()
        {
            CreateSupportShapes_NoStatus(new DataTable());
        }

        /// <summary>
        /// Wraps the ID list in a one-column table so it can be bulk-copied into the #fwSegs temp
        /// table. An empty list gives an empty table and so the full-layer branch.
        /// </summary>
        public static void CreateSupportShapes_NoStatus(List<Int32> fwSegIDs)
        {
            var dt = new DataTable();
            // SqlBulkCopy without column mappings matches columns by ordinal, so this single
            // column lands in the single FWSegID column of #fwSegs.
            dt.Columns.Add(new DataColumn("FWSegID", typeof(Int32)));

            foreach (var id in fwSegIDs)
            {
                var dr = dt.NewRow();
                dr["FWSegID"] = id;
                dt.Rows.Add(dr);
            }

            CreateSupportShapes_NoStatus(dt);
        }

        /// <summary>
        /// Same as the culvert wrapper: a new instance with no listeners does the work silently.
        /// </summary>
        public static void CreateSupportShapes_NoStatus(DataTable fwSegIDs)
        {
            var shpCreator = new ShapeCreator();
            shpCreator.CreateSupportShapes(fwSegIDs);
        }

        /// <summary>
        /// Places a point for each bridge that has a framework segment shape but no bridge feature
        /// yet, at its MP along that segment, labelled with the structure number. It queries and
        /// saves in rounds until no pending bridge is left. Any failure is rethrown as a
        /// CoreException.
        /// </summary>
        public void CreateBridgeShapes()
        {
            try
            {
                // The framework segment layer is the geometry source for every point. It stays
                // loaded for the whole method and is disposed on exit by the using declaration.
                using var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));

                var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Bridge);

                // Creates the bridge layer on first use with two fields: a 9-digit numeric ID that
                // links each shape back to dbo.Bridge, and a 254-character Label.
                if (!SqlMapLayer.LayerExists(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
                {
                    var fields = new List<DRAROVEL_FieldInfo>();

                    var info = new DRAROVEL_FieldInfo();
                    info.Name = "ID";
                    info.FieldType = DRAROVEL_FieldType.Number;
                    info.Width = 9;
                    info.Decimal = 0;
                    fields.Add(info);

                    info = new DRAROVEL_FieldInfo();
                    info.Name = "Label";
                    info.FieldType = DRAROVEL_FieldType.String;
                    info.Width = 254;
                    info.Decimal = 0;
                    fields.Add(info);

                    // The returned layer is disposed at once, because only the table creation is
                    // wanted here. The layer is loaded again below.
                    using (SqlMapLayer.CreateDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName, DRAROVEL_ShapeType.Point, new DRAROVEL_Extent(), fields))
                    {
                    }
                }

                // Counts the same rows the main query fetches, so the count becomes the
                // denominator of the progress percentage. When it is 0, the main query also
                // returns nothing, and the method returns before any division.
                var sql = @"SELECT count(*) AS ct
FROM dbo.Bridge b INNER JOIN RSUser.TTK_FWSeg_FEA as fwShp ON b.FWSegID=fwShp.ID 
   LEFT JOIN RSUser.TTK_Bridge_FEA as bShp ON b.ID=bShp.ID WHERE bShp.ID IS NULL";

                var lastCt = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 120).ToValueOrDefault<int>();
                var ctr = 0;

                var pctDone = 0;

                OnShapeCreatorStatusUpdated("Creating Bridge Shapes");

                // Loaded after the existence check, so the layer has been created by the time it
                // is opened.
                using var bridgeLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName);

                // Rows are sorted by segment UID and then MP. This lets the loop fetch each
                // segment shape once and reuse one computed point for bridges that share an MP.
                sql = @"SELECT fwShp.UID, b.ID, 'BR #' + CAST(b.STRU AS varchar(10)) AS Label, b.MP 
FROM dbo.Bridge b INNER JOIN RSUser.TTK_FWSeg_FEA as fwShp ON b.FWSegID=fwShp.ID 
   LEFT JOIN RSUser.TTK_Bridge_FEA as bShp ON b.ID=bShp.ID WHERE bShp.ID IS NULL 
ORDER BY fwShp.UID, b.Mp";

                // Each round fetches every pending bridge, places and saves them, then queries
                // again. The loop exits only through the empty-result return. That relies on
                // SaveAll writing the new shapes into RSUser.TTK_Bridge_FEA, so the next query's
                // LEFT JOIN skips them.
                while (true)
                {
                    using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);

                    // Returning here is the normal way out. The using declarations then dispose
                    // the fetched table and both layers.
                    if (dt.Rows.Count == 0)
                        return;

                    // ctr counts all rows fetched so far, including the rest of the current round.
                    // The percentage on a round's first row is therefore already that round's
                    // final value.
                    ctr += dt.Rows.Count;

                    // Per-round segment cache. Starting at 0 makes the first row load its segment,
                    // as long as segment UIDs are non-zero.
                    var lastUid = 0;

                    // -1 forces the first MP of each segment to compute a point, as long as no MP
                    // is -1.
                    var lastMp = -1d;
                    DRAROVEL_ShapeArc route = null;
                    DRAROVEL_Point pt = default;

                    var src = (DRAROVEL_LayerVector)fwSegLayer;
                    var dest = (DRAROVEL_LayerVector)bridgeLayer;

                    var fwBpct = 0d;
                    var fwEpct = 0d;

                    var i = 0;

                    foreach (DataRow dr in dt.Rows)
                    {
                        var uid = 0;
                        // TryParse leaves 0 when the value is null or not a number, so such a row
                        // uses UID 0 or ID 0.
                        int.TryParse(dr["UID"].ToString(), out uid);

                        var id = 0;
                        int.TryParse(dr["ID"].ToString(), out id);

                        var mp = 0d;
                        double.TryParse(dr["MP"].ToString(), out mp);

                        var label = dr["Label"].ToSafeString();

                        // Rows are grouped by UID, so a new UID means a new segment. Fetch its arc
                        // and its Bmp and Emp fields, which the fraction formula below maps onto
                        // the arc's length.
                        if (uid != lastUid)
                        {
                            route = src.GetShape(uid) as DRAROVEL_ShapeArc;
                            lastUid = uid;
                            // A Bmp or Emp that fails to parse leaves 0 in fwBpct or fwEpct.
                            double.TryParse(route.GetField("Bmp")
                                                 .ToString(), out fwBpct);
                            double.TryParse(route.GetField("Emp")
                                                 .ToString(), out fwEpct);
                            // Resetting lastMp makes the first bridge on the new segment compute
                            // its point, even if its MP equals the last MP on the previous
                            // segment.
                            lastMp = -1;
                        }

                        // Bridges at the same MP on one segment share the point computed for the
                        // first of them.
                        if (mp != lastMp)
                        {
                            lastMp = mp;
                            // Maps MP linearly onto the segment. With Bmp 2.0, Emp 3.0 and MP 2.25
                            // the fraction is 0.25, and on an arc of length 800 the point lies 200
                            // along it.
                            var epct = (mp - fwBpct) / (fwEpct - fwBpct);
                            // Only values above 1 are clamped, which puts an MP past Emp at the
                            // arc's end.
                            if (epct > 1)
                                epct = 1;
                            // GetPointOnLine takes a distance along the arc, so the fraction is
                            // scaled by the arc's length.
                            pt = route.GetPointOnLine(epct * route.Length());
                        }

                        // Each bridge gets its own point shape, even when several share a
                        // location. The sequence is Lock on the extent, add one part with one
                        // point, then Unlock.
                        var shp = dest.CreateShape(DRAROVEL_ShapeType.Point);
                        shp.Lock(DRAROVEL_Lock.Extent);
                        shp.AddPart();
                        shp.AddPoint(pt);
                        shp.Unlock();

                        shp.SetField("ID", id);
                        shp.SetField("Label", label);

                        // Integer arithmetic: 30000 rows counted out of 120000 gives 25.
                        var newval = ctr * 100 / lastCt;

                        i++;

                        // An event is raised only when the whole-number percentage changes, not on
                        // every row.
                        if (newval != pctDone)
                        {
                            pctDone = newval;
                            OnShapeCreatorStatusUpdated(pctDone);
                        }

                        // Every 25000 shapes in a round, pending edits are flushed with SaveData.
                        // -1 is sent before the flush and the current percentage after it.
                        if (i % 25000 == 0)
                        {
                            OnShapeCreatorStatusUpdated(-1);
                            dest.SaveData();
                            OnShapeCreatorStatusUpdated(pctDone);
                        }
                    }

                    // At the end of a round, -1 and a status line with the running totals go out
                    // before SaveAll commits the round ahead of the next query.
                    OnShapeCreatorStatusUpdated(-1);
                    OnShapeCreatorStatusUpdated(string.Format("Saving Bridge shapes ({0} of {1})", ctr, lastCt));

                    dest.SaveAll();
                }
            }
            catch (Exception ex)
            {
                // Wraps any failure, including those from the layer library, so callers see a
                // CoreException with the original as the inner exception.
                throw new CoreException("Exception Creating Bridge Shapes.", ex);
            }
        }

        /// <summary>
        /// Uses the same round-based placement as bridges, but for crashes. It fetches at most
        /// 50000 pending crashes per round and stores crash type, GretInjSev and an animal flag on
        /// each point.
        /// </summary>
        public void CreateCrashShapes()
        {
            try
            {
                using var fwSegLayer =
                    SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                     SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));

                var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Crash);

                // A missing crash layer is created with ID, CrashType, GretInjSev, a Label string
                // and a boolean Animal field.
                if (!SqlMapLayer.LayerExists(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
                {
                    var fields = new List<DRAROVEL_FieldInfo>();

                    var info = new DRAROVEL_FieldInfo();
                    info.Name = "ID";
                    info.FieldType = DRAROVEL_FieldType.Number;
                    info.Width = 9;
                    info.Decimal = 0;
                    fields.Add(info);

                    info = new DRAROVEL_FieldInfo();
                    info.Name = "CrashType";
                    info.FieldType = DRAROVEL_FieldType.Number;
                    info.Width = 9;
                    info.Decimal = 0;
                    fields.Add(info);

                    info = new DRAROVEL_FieldInfo();
                    info.Name = "GretInjSev";
                    info.FieldType = DRAROVEL_FieldType.Number;
                    info.Width = 9;
                    info.Decimal = 0;
                    fields.Add(info);

                    info = new DRAROVEL_FieldInfo();
                    info.Name = "Label";
                    info.FieldType = DRAROVEL_FieldType.String;
                    info.Width = 254;
                    info.Decimal = 0;
                    fields.Add(info);

                    info = new DRAROVEL_FieldInfo();
                    info.Name = "Animal";
                    info.FieldType = DRAROVEL_FieldType.Boolean;
                    fields.Add(info);

                    using (SqlMapLayer.CreateDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName, DRAROVEL_ShapeType.Point, new DRAROVEL_Extent(), fields))
                    {
                    }
                }

                // Counts pending crashes, meaning those with a segment shape and without a crash
                // feature, for the progress denominator.
                var sql = @"SELECT count(*) AS ct
FROM dbo.CRASH c INNER JOIN RSUser.TTK_FWSeg_FEA as fwShp ON c.FWSegID=fwShp.ID 
   LEFT JOIN RSUser.TTK_CRASH_FEA as cShp ON c.ID=cShp.ID WHERE cShp.ID IS NULL";

                var lastCt = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 120).ToValueOrDefault<int>();
                var ctr = 0;

                var pctDone = 0;

                OnShapeCreatorStatusUpdated("Creating Crash Shapes");

                using var crashLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName);

                // TOP 50000 caps each round. Ordering by UID and MP keeps the segment cache
                // useful, and within one MP, higher GretInjSev values come first.
                sql = @"SELECT TOP 50000 fwShp.UID, c.ID, c.CrashType, c.GretInjSev, c.MP, c.CrashSever, c.Animal 
FROM dbo.CRASH c INNER JOIN RSUser.TTK_FWSeg_FEA as fwShp ON c.FWSegID=fwShp.ID 
   LEFT JOIN RSUser.TTK_CRASH_FEA as cShp ON c.ID=cShp.ID WHERE cShp.ID IS NULL 
ORDER BY fwShp.UID, c.Mp, c.GretInjSev DESC";

                // Each round's SaveAll must make its crashes visible to the LEFT JOIN in the next
                // query. Otherwise the same rows would be fetched again.
                while (true)
                {
                    using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);

                    if (dt.Rows.Count == 0)
                        return;

                    // With lastCt 120000, the first round of 50000 reports 41 throughout, the
                    // second reports 83, and a third of 20000 reports 100.
                    ctr += dt.Rows.Count;

                    var lastUid = 0;

                    var lastMp = -1d;
                    DRAROVEL_ShapeArc route = null;
                    DRAROVEL_Point pt = default;

                    var src = (DRAROVEL_LayerVector)fwSegLayer;
                    var dest = (DRAROVEL_LayerVector)crashLayer;

                    var fwBpct = 0d;
                    var fwEpct = 0d;

                    var i = 0;

                    foreach (DataRow dr in dt.Rows)
                    {
                        var uid = 0;
                        int.TryParse(dr["UID"].ToString(), out uid);

                        var id = 0;
                        int.TryParse(dr["ID"].ToString(), out id);

                        var crashType = 0;
                        int.TryParse(dr["CrashType"].ToString(), out crashType);

                        var mp = 0d;
                        double.TryParse(dr["MP"].ToString(), out mp);

                        // Animal is parsed as a byte. An empty or non-numeric value leaves 0,
                        // which counts as no animal.
                        byte temp = 0;
                        byte.TryParse(dr["Animal"].ToSafeString(), out temp);
                        // && binds tighter than ||, so the flag is set when Animal is 1 to 98, or
                        // whenever CrashType is 18. Animal 5 gives true; Animal 99 gives false
                        // unless the type is 18.
                        var animal = temp > 0 && temp < 99 || crashType == 18;

                        var gretInjSev = 9;
                        int.TryParse(dr["GretInjSev"].ToSafeString(), out gretInjSev);

                        if (uid != lastUid)
                        {
                            route = src.GetShape(uid) as DRAROVEL_ShapeArc;
                            lastUid = uid;
                            double.TryParse(route.GetField("Bmp")
                                                 .ToString(), out fwBpct);
                            double.TryParse(route.GetField("Emp")
                                                 .ToString(), out fwEpct);
                            lastMp = -1;
                        }

                        if (mp != lastMp)
                        {
                            lastMp = mp;
                            var epct = (mp - fwBpct) / (fwEpct - fwBpct);
                            if (epct > 1)
                                epct = 1;
                            pt = route.GetPointOnLine(epct * route.Length());
                        }

                        // The point is built as in the bridge method. Label is not written for
                        // crashes.
                        var shp = dest.CreateShape(DRAROVEL_ShapeType.Point);
                        shp.Lock(DRAROVEL_Lock.Extent);
                        shp.AddPart();
                        shp.AddPoint(pt);
                        shp.Unlock();

                        shp.SetField("ID", id);
                        shp.SetField("CrashType", crashType);
                        shp.SetField("Animal", animal);
                        shp.SetField("GretInjSev", gretInjSev);

                        var newval = ctr * 100 / lastCt;

                        i++;

                        if (newval != pctDone)
                        {
                            pctDone = newval;
                            OnShapeCreatorStatusUpdated(pctDone);
                        }

                        if (i % 25000 == 0)
                        {
                            OnShapeCreatorStatusUpdated(-1);
                            dest.SaveData();
                            OnShapeCreatorStatusUpdated(pctDone);
                        }
                    }

                    OnShapeCreatorStatusUpdated(-1);
                    OnShapeCreatorStatusUpdated(string.Format("Saving crash shapes ({0} of {1})", ctr, lastCt));

                    // Saves the round so that the next query no longer returns these crashes.
                    dest.SaveAll();
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("Exception Creating Crash Shapes.", ex);
            }
        }

        /// <summary>
        /// Creates crash point shapes in a staging layer, then copies them into the crash feature and geometry tables under new UIDs.
        /// </summary>
        /// <returns>False when there are no crashes without shapes; otherwise true.</returns>
        public bool CreateCrashShapesJALLETEC()
        {
            // First clears crash geometry rows whose UID has no feature row. Such rows could hold
            // UIDs above the feature table's MAX(UID), which the renumbering at the end hands out
            // to new crashes.
            try
            {
                //delete remaining crash geo
                DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DELETE g from RSUser.TTK_Crash_GEO g left join RSUser.TTK_Crash_FEA f on g.UID=f.UID where f.UID is null", 120, null);
                //query for crash data
                var sql = @"SELECT fwShp.UID, c.ID, c.CrashType, c.GretInjSev, c.MP, c.CrashSever, c.Animal 
FROM dbo.CRASH c INNER JOIN RSUser.TTK_FWSeg_FEA as fwShp ON c.FWSegID=fwShp.ID 
   LEFT JOIN RSUser.TTK_CRASH_FEA as cShp ON c.ID=cShp.ID WHERE cShp.ID IS NULL 
ORDER BY fwShp.UID, c.Mp, c.GretInjSev DESC";
                // Unlike CreateCrashShapes, all pending crashes are fetched into one table with no
                // TOP limit and placed in a single pass.
                var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
                // With no pending crashes nothing is created, and the staging tables keep whatever
                // they held.
                if (dt.Rows.Count == 0)
                    return false;
                using var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
                // The staging layer has a fixed name and is separate from the crash layer. Its
                // shapes receive staging UIDs that are mapped to new crash UIDs afterwards.
                var layerName = "TTK_CrashJALLETEC";
                // On first use, the staging layer gets the crash fields plus a numeric newUID
                // field, which the SQL below fills.
                if (!SqlMapLayer.LayerExists(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
                {
                    var fields = new List<DRAROVEL_FieldInfo>();

                    var info = new DRAROVEL_FieldInfo();
                    info.Name = "ID";
                    info.FieldType = DRAROVEL_FieldType.Number;
                    info.Width = 9;
                    info.Decimal = 0;
                    fields.Add(info);

                    info = new DRAROVEL_FieldInfo();
                    info.Name = "CrashType";
                    info.FieldType = DRAROVEL_FieldType.Number;
                    info.Width = 9;
                    info.Decimal = 0;
                    fields.Add(info);

                    info = new DRAROVEL_FieldInfo();
                    info.Name = "GretInjSev";
                    info.FieldType = DRAROVEL_FieldType.Number;
                    info.Width = 9;
                    info.Decimal = 0;
                    fields.Add(info);

                    info = new DRAROVEL_FieldInfo();
                    info.Name = "Label";
                    info.FieldType = DRAROVEL_FieldType.String;
                    info.Width = 254;
                    info.Decimal = 0;
                    fields.Add(info);

                    info = new DRAROVEL_FieldInfo();
                    info.Name = "Animal";
                    info.FieldType = DRAROVEL_FieldType.Boolean;
                    fields.Add(info);

                    info = new DRAROVEL_FieldInfo();
                    info.Name = "newUID";
                    info.FieldType = DRAROVEL_FieldType.Number;
                    info.Width = 9;
                    info.Decimal = 0;
                    fields.Add(info);

                    using (SqlMapLayer.CreateDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName, DRAROVEL_ShapeType.Point, new DRAROVEL_Extent(), fields))
                    {
                    }
                }
                else
                {
                    // An existing staging layer is emptied, both feature and geometry tables, so
                    // only this run's shapes are copied later.
                    DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TRUNCATE TABLE RSUser.TTK_CrashJALLETEC_FEA;TRUNCATE TABLE RSUser.TTK_CrashJALLETEC_GEO;");
                }
                // The using block ends before the SQL copy runs, so the staging layer is saved and
                // released first.
                using (var crashLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
                {
                    var i = 0;
                    // Progress here counts rows actually placed, so it climbs steadily across the
                    // single pass.
                    var lastctr = dt.Rows.Count;
                    var lastUid = 0;
                    var pctDone = 0;
                    var lastMp = -1d;
                    DRAROVEL_ShapeArc route = null;
                    DRAROVEL_Point pt = default;

                    var src = (DRAROVEL_LayerVector)fwSegLayer;
                    var dest = (DRAROVEL_LayerVector)crashLayer;

                    var fwBpct = 0d;
                    var fwEpct = 0d;
                    OnShapeCreatorStatusUpdated($"Creating Crash Shapes [{lastctr} shapes]");
                    foreach (DataRow dr in dt.Rows)
                    {
                        var uid = 0;
                        int.TryParse(dr["UID"].ToString(), out uid);

                        var id = 0;
                        int.TryParse(dr["ID"].ToString(), out id);

                        var crashType = 0;
                        int.TryParse(dr["CrashType"].ToString(), out crashType);

                        var mp = 0d;
                        double.TryParse(dr["MP"].ToString(), out mp);

                        byte temp = 0;
                        byte.TryParse(dr["Animal"].ToSafeString(), out temp);
                        var animal = temp > 0 && temp < 99 || crashType == 18;

                        var gretInjSev = 9;
                        int.TryParse(dr["GretInjSev"].ToSafeString(), out gretInjSev);

                        if (uid != lastUid)
                        {
                            route = src.GetShape(uid) as DRAROVEL_ShapeArc;
                            lastUid = uid;
                            double.TryParse(route.GetField("Bmp")
                                                 .ToString(), out fwBpct);
                            double.TryParse(route.GetField("Emp")
                                                 .ToString(), out fwEpct);
                            lastMp = -1;
                        }

                        if (mp != lastMp)
                        {
                            lastMp = mp;
                            var epct = (mp - fwBpct) / (fwEpct - fwBpct);
                            if (epct > 1)
                                epct = 1;
                            pt = route.GetPointOnLine(epct * route.Length());
                        }
                        var shp = dest.CreateShape(DRAROVEL_ShapeType.Point);
                        shp.Lock(DRAROVEL_Lock.Extent);
                        shp.AddPart();
                        shp.AddPoint(pt);
                        shp.Unlock();

                        shp.SetField("ID", id);
                        shp.SetField("CrashType", crashType);
                        shp.SetField("Animal", animal);
                        shp.SetField("GretInjSev", gretInjSev);

                        i++;
                        // i is incremented first, so the last row gives exactly 100; for example,
                        // 500 of 500 is 100.
                        var newval = i * 100 / lastctr;
                        if (newval != pctDone)
                        {
                            pctDone = newval;
                            OnShapeCreatorStatusUpdated(pctDone);
                        }

                        // Periodic flush every 25000 shapes, without the -1 markers the other
                        // crash method sends.
                        if (i % 25000 == 0)
                        {
                            dest.SaveData();
                        }
                    }
                    OnShapeCreatorStatusUpdated(-1);
                    OnShapeCreatorStatusUpdated("Saving crash shapes");
                    // SaveAll writes the staging feature and geometry tables that the copy step
                    // reads.
                    dest.SaveAll();
                }

                // Sets @counter to the highest existing crash UID, or 0 when the table is empty.
                // Staging rows are numbered by their UID and @counter is added: with a highest UID
                // of 1000, staging UIDs 1, 2 and 3 become 1001, 1002 and 1003. Features are copied
                // under the new UIDs, and each geometry row is joined to its feature by staging
                // UID so it follows its record.
                var jalletecSql = @"DECLARE @counter int
SET @counter = (SELECT MAX(UID) FROM RSUser.TTK_Crash_FEA);
               IF @counter IS NULL

   SET @counter = 0;

; with cte as
(SELECT NewUID, (ROW_NUMBER() OVER(ORDER BY UID))+@counter as rn from RSUser.TTK_CrashJALLETEC_FEA)
UPDATE cte SET NewUID = rn;

INSERT INTO RSUser.TTK_Crash_FEA(UID, ID, CrashType, GretInjSev, Animal) SELECT NewUID, ID, CrashType, GretInjSev, Animal FROM RSUser.TTK_CrashJALLETEC_FEA;
               INSERT INTO RSUser.TTK_Crash_GEO(UID, XMIN, XMAX, YMIN, YMAX, SHAPETYPE, GEOMETRY)
SELECT f.NewUID, g.XMIN, g.XMAX, g.YMIN, g.YMAX, g.SHAPETYPE, g.GEOMETRY FROM RSUser.TTK_CrashJALLETEC_GEO g
INNER JOIN RSUser.TTK_CrashJALLETEC_FEA f ON g.UID = f.UID; ";
                // One statement batch does the renumbering and both inserts, with a 60 * 60
                // timeout argument.
                DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, jalletecSql, 60 * 60, null);
            }
            catch (Exception ex)
            {
                throw new CoreException("Exception Creating Crash Shapes.", ex);
            }
            // Reached only when shapes were created and copied. Failures surface as CoreException
            // instead.
            return true;
           
        }

        /// <summary>
        /// Places a point for each culvert that lacks a feature, labelled with its type
        /// description. With FWSegIDs, the culvert shapes on those segments are deleted first so
        /// they get rebuilt. Without them, the layer goes through BuiltinMapLayer.CreateDBLayer
        /// instead.
        /// </summary>
        public void CreateCulvertShapes(DataTable fwSegIDs)
        {
            var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Culvert);

            // A null table and an empty table both take this branch.
            if (fwSegIDs == null || fwSegIDs.Rows.Count == 0)
                BuiltinMapLayer.CreateDBLayer(layerName);
            else
            {
                // A dedicated connection is used because the #fwSegs temp table exists only on the
                // connection that created it. The bulk copy and both deletes share that connection
                // and its transaction.
                using (var conn = new SqlConnection(((SqlServerConnectionInfo) CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    using (var trans = conn.BeginTransaction())
                    {
                        // The primary key rejects duplicate FWSegIDs, so a table with the same ID
                        // twice makes the bulk copy fail.
                        var sql = "CREATE TABLE #fwSegs (FWSegID INT NOT NULL PRIMARY KEY)";
                        DALUtils.Inline.ExecuteNonQuery(trans, sql);

                        // TableLock with batches of 500 rows, enlisted in the transaction so the
                        // copied rows are visible to the deletes that follow.
                        var bulkCopy = new SqlBulkCopy(trans.Connection, SqlBulkCopyOptions.TableLock, trans);
                        bulkCopy.BatchSize = 500;
                        bulkCopy.DestinationTableName = "#fwSegs";
                        // The table's first column is copied into FWSegID by ordinal.
                        bulkCopy.WriteToServer(fwSegIDs);

                        //delete features and geometry
                        sql = @"DELETE geo FROM RSUser.TTK_Culvert_GEO geo INNER JOIN RSUser.TTK_Culvert_FEA shp ON geo.UID=shp.UID INNER JOIN dbo.Culvert s ON shp.ID=s.ID INNER JOIN #fwSegs f ON s.FWSegID=f.FWSegID";
                        // Geometry rows are deleted first because they are found through their
                        // feature rows. Deleting features first would leave these geometry rows
                        // unreachable by this join.
                        DALUtils.Inline.ExecuteNonQuery(trans, sql);

                        // Then the feature rows of culverts on the listed segments are deleted.
                        sql = @"DELETE shp FROM RSUser.TTK_Culvert_FEA shp INNER JOIN dbo.Culvert s ON shp.ID=s.ID INNER JOIN #fwSegs f ON s.FWSegID=f.FWSegID";
                        DALUtils.Inline.ExecuteNonQuery(trans, sql);

                        // Committing before the shapes are built means the deletions stand even if
                        // the build fails afterwards.
                        trans.Commit();
                    }

                    conn.Close();
                }
            }

            using var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));

            using (var culvertLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
            {
                // Selects culverts without a feature row. The inner join to zlkCULV_Type drops
                // culverts whose Type has no lookup row, so those get no shape.
                var query = @"SELECT shp.UID, c.ID, c.MP, z.Description AS CulvertType FROM dbo.CULVERT c INNER JOIN RSUser.TTK_FWSeg_FEA shp ON c.FWSegID=shp.ID INNER JOIN dbo.zlkCULV_Type z ON c.Type=z.Code LEFT JOIN RSUser.TTK_Culvert_FEA sShp ON c.ID=sShp.ID WHERE sShp.ID IS NULL ORDER BY shp.UID, c.MP";

                using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);

                // Nothing pending: return before the layer settings below are changed.
                if (dt.Rows.Count == 0)
                    return;

                var i = 0;
                var lastctr = dt.Rows.Count;
                var pctDone = 0;

                var lastMp = -1d;

                var bPct = 0d;
                var ePct = 0d;
                DRAROVEL_Point pt = default;

                var src = (DRAROVEL_LayerVector)fwSegLayer;
                var dest = (DRAROVEL_LayerVector)culvertLayer;
                dest.Path = Path.GetTempPath(); // location where temp/scratch files are written
                // Save progress from the layer is forwarded through Viewer_Busy. The handler is
                // removed again after SaveAll.
                dest.BusyEvent += Viewer_Busy;

                // UIDs of the segments that carry at least one pending culvert. The layer scan
                // below skips every other segment.
                var fwSegUIDs = dt.AsEnumerable().Select(r => (int)r["UID"]).Distinct().ToList();


                // Walks every segment shape in layer order and places the culverts of each listed
                // segment. Each segment's geometry is read during the scan rather than looked up
                // by UID.
                using (DRAROVEL_LayerVectorEnumerator leum = src.Loop().GetEnumerator())
                {
                    while (leum.MoveNext())
                    {
                        var shp = (DRAROVEL_Shape)leum.Current;
                        var uid = (int)shp.Uid;

                        if (fwSegUIDs.Contains(uid))
                        {
                            bPct = double.Parse(shp.GetField("Bmp").ToString());
                            ePct = double.Parse(shp.GetField("Emp").ToString());

                            // DataTable.Select filters the fetched rows to this segment. The
                            // filter is built from an integer, so it needs no quoting.
                            var rows = dt.Select("UID=" + uid);

                            // Reset per segment so the first culvert on it always computes its
                            // point.
                            lastMp = -1;

                            foreach (var r in rows)
                            {
                                var id = (int)r["ID"];
                                var label = r["CulvertType"]
                                    .ToSafeString();

                                var mp = double.Parse(r["MP"]
                                                          .ToString());

                                // Culverts at the same MP share the point computed for the first
                                // of them.
                                if (mp != lastMp)
                                {
                                    lastMp = mp;
                                    // Same linear MP-to-fraction mapping as the bridge method,
                                    // clamped only above 1.
                                    var epct = (mp - bPct) / (ePct - bPct);
                                    if (epct > 1)
                                        epct = 1;
                                    pt = ((DRAROVEL_ShapeArc) shp).GetPointOnLine(epct * shp.Length());
                                }

                                var newShp = dest.CreateShape(DRAROVEL_ShapeType.Point);
                                newShp.Lock(DRAROVEL_Lock.Extent);
                                newShp.AddPart();
                                newShp.AddPoint(pt);
                                newShp.Unlock();

                                newShp.SetField("ID", id);
                                newShp.SetField("Label", label);

                                i++;
                                var newval = i * 100 / lastctr;

                                if (newval != pctDone)
                                {
                                    pctDone = newval;
                                    OnShapeCreatorStatusUpdated(pctDone);
                                }

                                // Flushes pending edits every 10000 shapes; the rest are saved by
                                // SaveAll.
                                if (i % 10000 == 0)
                                {
                                    dest.SaveData();
                                }
                            }
                        }
                    }
                }

                OnShapeCreatorStatusUpdated(-1);

                OnShapeCreatorStatusUpdated("saving culvert shapes");

                // SaveAll commits everything not yet flushed, with Viewer_Busy reporting its
                // progress.
                dest.SaveAll();
                dest.BusyEvent -= Viewer_Busy;
            }
        }

        /// <summary>
        /// Empty table: takes the full-layer branch, then places every culvert without a feature.
        /// </summary>
        public void CreateCulvertShapes()
        {
            CreateCulvertShapes(new DataTable());
        }

        /// <summary>
        /// Deletes the existing driveway shapes for the given driveway IDs, or takes the full-layer
        /// branch when none are given. It then rebuilds shapes for every driveway that lacks one.
        /// </summary>
        public void CreateDrivewayShapes(string coordinateSystem, DataTable drivewayIDs)
        {
            var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Driveway);

            // A null table and an empty table both take the CreateDBLayer branch.
            if (drivewayIDs == null || drivewayIDs.Rows.Count == 0)
                BuiltinMapLayer.CreateDBLayer(layerName);
            else
            {
                using (var conn = new SqlConnection(((SqlServerConnectionInfo) CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    using (var trans = conn.BeginTransaction())
                    {
                        // Here the temp table holds driveway IDs, not segment IDs, and is matched
                        // directly against the feature ID.
                        var sql = "CREATE TABLE #drivewayIDs (ID INT NOT NULL PRIMARY KEY)";
                        DALUtils.Inline.ExecuteNonQuery(trans, sql);

                        var bulkCopy = new SqlBulkCopy(trans.Connection, SqlBulkCopyOptions.TableLock, trans) {BatchSize = 500, DestinationTableName = "#drivewayIDs"};
                        bulkCopy.WriteToServer(drivewayIDs);

                        //delete features and geometry
                        sql = @"DELETE geo FROM RSUser.TTK_Driveway_GEO geo 
						   INNER JOIN RSUser.TTK_Driveway_FEA fea ON geo.UID=fea.UID
                     INNER JOIN #drivewayIDs f ON fea.ID=f.ID";
                        // Geometry rows are deleted before features, for the same reason as in the
                        // culvert method.
                        DALUtils.Inline.ExecuteNonQuery(trans, sql);

                        sql = @"DELETE fea FROM RSUser.TTK_Driveway_FEA fea 
                     INNER JOIN #drivewayIDs f ON fea.ID=f.ID";
                        DALUtils.Inline.ExecuteNonQuery(trans, sql);

                        trans.Commit();
                    }

                    conn.Close();
                }
            }

            // Runs after the commit, so the query inside sees the deleted shapes as missing and
            // recreates them.
            CreateDrivewayShapes(coordinateSystem);
        }

        /// <summary>
        /// Draws each pending driveway as a two-point arc from its segment out to the side given by
        /// RSside, adjusted toward its GPS position when one is stored. projection is either an
        /// EPSG code or WKT. It sets the coordinate system used to convert latitude and longitude.
        /// </summary>
        public void CreateDrivewayShapes(string projection)
        {
            // The scratch map provides a viewer whose coordinate system TatukUtils.ShapeFromLatLon
            // uses. It is disposed when the method ends.
            using (var scratchMap = new ScratchMap())
            {
                var epsg = 0;

                // A string that parses as an integer is treated as an EPSG code; anything else is
                // passed on as WKT.
                if (int.TryParse(projection, out epsg))
                    scratchMap.Viewer.SetCSByEPSG(epsg);
                else
                    scratchMap.Viewer.SetCSByWKT(projection);

                using var fwSegLayer =
                    SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                     SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));

                using var drivewayLayer =
                    SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                     SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Driveway));

                // Pending driveways only, ordered by segment UID and MP. Lat, Long and bGPS feed
                // the GPS branch below.
                var query = @"SELECT shp.UID, d.ID, d.MP, d.sDesc as Label, d.RSside, d.Lat, d.Long, d.bGPS 
FROM dbo.Driveway d INNER JOIN RSUser.TTK_FWSeg_FEA shp ON d.FWSegID=shp.ID 
   LEFT JOIN RSUser.TTK_Driveway_FEA sShp ON d.ID=sShp.ID 
WHERE sShp.ID IS NULL 
ORDER BY shp.uid, d.MP ";

                using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);

                if (dt.Rows.Count == 0)
                    return;

                var i = 0;
                var lastctr = dt.Rows.Count;
                var pctDone = 0;

                var src = (DRAROVEL_LayerVector)fwSegLayer;
                var dest = (DRAROVEL_LayerVector)drivewayLayer;
                dest.BusyEvent += Viewer_Busy;

                // -1 makes the first row load its segment.
                var curUid = -1;
                DRAROVEL_Shape fwSeg = null;
                var bmp = 0d;
                var emp = 0d;

                foreach (DataRow dr in dt.Rows)
                {
                    // The segment is cached across consecutive rows with the same UID. Here each
                    // new UID is fetched with GetShape instead of through a layer scan.
                    if (curUid != (int)dr["UID"])
                    {
                        curUid = (int)dr["UID"];
                        fwSeg = src.GetShape(curUid);
                        bmp = double.Parse(fwSeg.GetField("Bmp").ToString());
                        emp = double.Parse(fwSeg.GetField("Emp").ToString());
                    }

                    var id = (int)dr["ID"];
                    var label = dr["Label"].ToSafeString();
                    var mp = double.Parse(dr["MP"]
                                              .ToString());
                    // RSside is cast to SideOfStreetOffset. Its integer value later scales the
                    // sideways offset, so its sign picks the side and 0 gives no offset.
                    var side = (SideOfStreetOffset)short.Parse(dr["RSside"]
                                                                   .ToString());
                    // Fraction of the segment at the driveway's MP, from
                    // SharedUtils.PercentOfSegment; only values above 1 are clamped.
                    var pct = SharedUtils.PercentOfSegment(bmp, emp, mp);

                    if (pct > 1)
                        pct = 1;

                    // Start point on the segment centerline at that distance.
                    var start = ((DRAROVEL_ShapeArc)fwSeg).GetPointOnLine(pct * fwSeg.Length());
                    // End point at the same distance, offset sideways by the side value times
                    // DrivewayShapeUtils.MINIMUM_DRIVEWAY_LENGTH.
                    var end = ((DRAROVEL_ShapeArc)fwSeg).GetPointOnLine(pct * fwSeg.Length(), ((int)side) * DrivewayShapeUtils.MINIMUM_DRIVEWAY_LENGTH);

                    //Pull GPS coordinates from database and create a shape from them.
                    var sourceLatitude = 0.0;
                    var sourceLongitude = 0.0;
                    // hasGPS, Lat and Long stay false and 0 when their values are missing or do
                    // not parse.
                    var hasGPS = false;
                    bool.TryParse(dr["bGPS"].ToSafeString(), out hasGPS);
                    double.TryParse(dr["Lat"].ToSafeString(), out sourceLatitude);
                    double.TryParse(dr["Long"].ToSafeString(), out sourceLongitude);
                    var newShp = dest.CreateShape(DRAROVEL_ShapeType.Arc);
                    var endPoint = end;
                    // The GPS branch needs the flag set and both coordinates non-zero. Otherwise
                    // the arc runs from the MP point to the offset point.
                    if (hasGPS && sourceLatitude != 0 && sourceLongitude != 0)
                    {
                        // Converts the stored coordinates into a point in the scratch viewer's
                        // coordinate system.
                        var gpsCoordinate = ((DRAROVEL_Shape)TatukUtils.ShapeFromLatLon(sourceLatitude, sourceLongitude, scratchMap.Viewer.CS)).GetFirstPoint();
                        start = new DRAROVEL_Point();
                        // Distance2Part writes its result into start, so the arc begins at the
                        // point on part 0 of the segment nearest the GPS position instead of at
                        // the MP.
                        fwSeg.Distance2Part(gpsCoordinate, 0, 0, ref start); //Distance to closest point on seg.
                        // Only a driveway whose MP equals the segment's Bmp or Emp is checked
                        // further. In every other GPS case the end stays at the offset point.
                        if (mp == bmp || mp == emp)
                        {
                            // When DrivewayShapeUtils.IsOutsidePR returns true for start, end and
                            // the GPS point, the end is rebuilt from start and the GPS point by
                            // DrivewayShapeUtils.CreateEndPoint.
                            if (DrivewayShapeUtils.IsOutsidePR(start, end, gpsCoordinate))
                            {
                                endPoint = DrivewayShapeUtils.CreateEndPoint(start, gpsCoordinate);
                            }
                        }
                    }
                    // The arc has exactly two points: start and endPoint.
                    newShp.Lock(DRAROVEL_Lock.Extent);
                    newShp.AddPart();
                    newShp.AddPoint(start);
                    newShp.AddPoint(endPoint);
                    newShp.Unlock();

                    newShp.SetField("ID", id);
                    newShp.SetField("Label", label);

                    i++;
                    var newval = i * 100 / lastctr;

                    if (newval != pctDone)
                    {
                        pctDone = newval;
                        OnShapeCreatorStatusUpdated(pctDone);
                    }

                    if (i % 10000 == 0)
                    {
                        dest.SaveData();
                    }
                }

                OnShapeCreatorStatusUpdated(-1);

                OnShapeCreatorStatusUpdated("saving driveway shapes");

                // Final save for everything after the last 10000-shape flush.
                dest.SaveAll();
                dest.BusyEvent -= Viewer_Busy;
            }
        }

        /// <summary>
        /// Builds guardrail shapes in two passes, one for guardrails that lie on their own segment
        /// and one for those that span segments. It then deletes every dbo.GRAIL row that still has
        /// no shape. csWKT is an EPSG code or WKT and is used only by the multi-segment pass.
        /// </summary>
        public void CreateGuardrailShapes(string csWKT, bool rebuildAll)
        {
            //If rebuild all then delete the existing guardrail geometry and features
            if (rebuildAll)
            {
                // Both tables are emptied before either pass runs, so every guardrail becomes
                // pending again.
                var sql = @"DELETE geo FROM RSUser.TTK_Grail_GEO geo; 
						         DELETE fea FROM RSUser.TTK_Grail_FEA fea ";
                DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
            }

            // Single-segment pass first. Its query and the multi-segment query both skip
            // guardrails that already have a feature row.
            CreateGuardrailShapes_SingleSegment();
            CreateGuardrailShapes_MultiSegment(csWKT);

            // Runs after both passes. Any guardrail that either pass skipped, could not route or
            // could not offset has no feature row, and is deleted from dbo.GRAIL itself.
            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, @"DELETE g
FROM dbo.GRAIL g LEFT JOIN RSUser.TTK_Grail_FEA shp ON g.ID=shp.ID
WHERE shp.ID IS NULL");
        }

        /// <summary>
        /// Cuts each pending guardrail out of its segment between RefEndMP and DepEndMP, offsets it
        /// to one side and stores it. The absolute MP difference is written back as CalcLength.
        /// </summary>
        private void CreateGuardrailShapes_SingleSegment()
        {
            var logContext = "single -segment Guardrails";

            try
            {
                // Keeps guardrails whose DepEndMP falls inside the range of the segment named by
                // FWSegID. On the same PRNo with decreasing MP, the range is Bmp inclusive to Emp
                // exclusive. With increasing MP, and across different PRNos, it is Bmp exclusive
                // to Emp inclusive.
                var query =
                    @"SELECT g.ID, g.RefEndMP as gBMP, g.FWSegID as AppFWSeg, shp.UID AS AppFWUID, g.DepEndMP as gEMP, fw.ID as DepFWSeg, g.GrailLine, g.CalcLength 
                           FROM dbo.GRAIL g 
                              LEFT JOIN RSUser.TTK_Grail_FEA tShp ON g.ID=tShp.ID
                              INNER JOIN dbo.FW_FWSegMST fw ON g.FWSegID=fw.ID 
                              INNER JOIN RSUser.TTK_FWSeg_FEA shp ON g.FWSegID=shp.ID 
                           WHERE ((g.RefPRNo=g.DepPRNo AND g.RefEndMP>g.DepEndMP AND g.DepEndMP>=fw.Bmp AND g.DepEndMP<fw.Emp) 
                              OR (g.RefPRNo=g.DepPRNo AND g.RefEndMP<g.DepEndMP AND g.DepEndMP>fw.Bmp AND g.DepEndMP<=fw.Emp) 
                              OR (g.RefPRNo<>g.DepPRNo AND g.DepEndMP>fw.Bmp AND g.DepEndMP<=fw.Emp)) AND tShp.ID IS NULL
                           ORDER BY g.ID";

                using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);

                if (dt.Rows.Count == 0)
                    return;

                OnShapeCreatorStatusUpdated(logContext);

                var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Guardrail);
                // Makes sure the guardrail layer exists before loading it; this runs only when
                // there are pending rows.
                BuiltinMapLayer.CreateDBLayer(layerName);

                using (var fwSegLayer =
                    SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                     SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)))
                {
                    using (var guardrailLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
                    {
                        var src = (DRAROVEL_LayerVector)fwSegLayer;
                        var dest = (DRAROVEL_LayerVector)guardrailLayer;
                        dest.BusyEvent += Viewer_Busy;

                        // lastctr holds the last reported percentage here, not a count; i counts
                        // rows.
                        var lastctr = 0;
                        var i = 0;
                        var ctr = dt.Rows.Count;

                        foreach (DataRow dr in dt.Rows)
                        {
                            var startMP = double.Parse(dr["gBMP"].ToString());
                            var endMP = double.Parse(dr["gEMP"].ToString());

                            // dir is -1 when the MP increases from RefEndMP to DepEndMP and 1
                            // otherwise. Either way, the cut below starts at the smaller of the
                            // two MPs.
                            var dir = startMP < endMP ? -1 : 1;

                            var fw = (DRAROVEL_ShapeArc)src.GetShape((int)dr["AppFWUID"]);
                            var bpct = double.Parse(fw.GetField("Bmp")
                                                      .ToString());
                            var epct = double.Parse(fw.GetField("Emp")
                                                      .ToString());

                            var acts = 0d;

                            // Distance along the segment of the smaller MP.
                            if (dir == -1)
                                acts = SharedUtils.PercentOfSegment(bpct, epct, startMP) * fw.Length();
                            else
                                acts = SharedUtils.PercentOfSegment(bpct, epct, endMP) * fw.Length();

                            // The one-argument GetSegment is used here as the part of the arc from
                            // that distance onward.
                            var seg = fw.GetSegment(acts);

                            // Second cut, measured inside the remaining part. The span from the
                            // smaller MP to the larger one is taken as a fraction of the range
                            // from the smaller MP to the segment's Emp, then scaled by the
                            // remaining part's length.
                            if (dir == -1)
                                acts = SharedUtils.PercentOfSegment(startMP, epct, endMP) * seg.Length();
                            else
                                acts = SharedUtils.PercentOfSegment(endMP, epct, startMP) * seg.Length();

                            // cutSeg is the guardrail's stretch of the road centerline, before the
                            // sideways offset.
                            var cutSeg = seg.GetSegment(0, acts);

                            DRAROVEL_ShapeArc aChain = null;
                            DRAROVEL_ShapeArc aChainREV = null;
                            DRAROVEL_ShapeArc grail = null;
                            // Two parallel lines are produced at the default width. GrailLine 1
                            // takes aChain; any other value takes aChainREV.
                            TatukUtils.CreateOffsetLines(cutSeg, out aChain, out aChainREV);

                            if ((byte)dr["GrailLine"] == 1)
                                grail = (DRAROVEL_ShapeArc)aChain.CreateCopy();
                            else
                                grail = (DRAROVEL_ShapeArc)aChainREV.CreateCopy();

                            var newShp = dest.AddShape(grail);
                            newShp.SetField("ID", dr["ID"]);

                            // CalcLength becomes the absolute MP difference, so 1.2 and 1.5 give
                            // 0.3. The write also marks the row as modified for the update below.
                            dr["CalcLength"] = Math.Abs(endMP - startMP);

                            i++;
                            var newval = i * 100 / ctr;

                            // Reports only when the whole-number percentage changes.
                            if (newval != lastctr)
                            {
                                lastctr = newval;
                                OnShapeCreatorStatusUpdated(lastctr);
                            }

                            if (i % 10000 == 0)
                            {
                                dest.SaveData();
                            }
                        }

                        OnShapeCreatorStatusUpdated(-1);

                        OnShapeCreatorStatusUpdated("saving single segment shapes");

                        dest.SaveAll();
                        dest.BusyEvent -= Viewer_Busy;
                    }
                }

                // The adapter has only an UpdateCommand. Update sends one UPDATE per modified row,
                // which here is the CalcLength of each placed guardrail.
                using var updateCmd = new SqlDataAdapter();

                using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    // The updates run in one transaction on a new connection, committed after all
                    // rows are sent.
                    var trans = conn.BeginTransaction();
                    updateCmd.UpdateCommand = (SqlCommand)trans.CreateCommand();
                    updateCmd.UpdateCommand.CommandText = "UPDATE dbo.GRAIL SET CalcLength=@CalcLength WHERE ID=@ID";
                    updateCmd.UpdateCommand.Parameters.Add("@CalcLength", SqlDbType.Decimal).SourceColumn = "CalcLength";
                    updateCmd.UpdateCommand.Parameters.Add("@ID", DbType.Int32).SourceColumn = "ID";
                    // Each modified row's CalcLength and ID reach the parameters through their
                    // SourceColumn mappings.
                    updateCmd.Update(dt);

                    trans.Commit();
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                // The log context names the pass in the error message.
                throw new CoreException("An exception was thrown " + logContext + ".", ex);
            }
        }

        /// <summary>
        /// Builds guardrails whose approach and departure ends lie on different segments. It finds
        /// the chain of segments between them, trims the two end segments at the guardrail's MPs,
        /// joins the pieces, offsets the result to one side and stores it. Adjusted end MPs and the
        /// summed length are written back to dbo.GRAIL. Guardrails that cannot be joined or offset
        /// are deleted.
        /// </summary>
        private void CreateGuardrailShapes_MultiSegment(string csWKT)
        {
            var logContext = "multi-segment Guardrails";
            // Declared outside the try so the catch can report which guardrail was being
            // processed.
            var lastID = 0;

            try
            {
                // IDs whose arcs could not be joined or offset. These rows are deleted from
                // dbo.GRAIL at the end.
                var badIDs = new List<int>();

                // fw is the departure segment: on DepPRNo, with DepEndMP inside its range under
                // the same three cases as the single pass. fwApp is the approach segment from
                // FWSegID. Rows where both are the same segment are excluded, since the single
                // pass handles them.
                var query = @"SELECT g.ID, g.RefEndMP AS AppEndMP, g.FWSegID as AppFWSeg, fwApp.BPT as AppBPT, fwApp.EPT as AppEPT, g.DepEndMP,
                           fw.ID as DepFWSeg, fw.BPT as DepBPT, fw.EPT as DepEPT, g.GrailLine, shp.UID as AppFWUID, shp1.UID as DepFWUID, g.CalcLength 
                        FROM dbo.GRAIL g INNER JOIN dbo.FW_FWSegMST fw ON g.DepPRNo=fw.PRNo 
                           LEFT JOIN RSUser.TTK_Grail_FEA tShp ON g.ID=tShp.ID
                           INNER JOIN dbo.FW_FWSegMst fwApp ON g.FWSegID=fwApp.ID 
                           INNER JOIN RSUser.TTK_FWSeg_FEA shp ON g.FWSegID=shp.ID 
                           INNER JOIN RSUser.TTK_FWSeg_FEA shp1 ON fw.ID=shp1.ID 
                        WHERE ((g.RefPRNo=g.DepPRNo AND g.RefEndMP>g.DepEndMP AND g.DepEndMP>=fw.Bmp AND g.DepEndMP<fw.Emp) 
                           OR (g.RefPRNo=g.DepPRNo AND g.RefEndMP<g.DepEndMP AND g.DepEndMP>fw.Bmp AND g.DepEndMP<=fw.Emp) 
                           OR (g.RefPRNo<>g.DepPRNo AND g.DepEndMP>fw.Bmp AND g.DepEndMP<=fw.Emp)) AND g.FWSegID<>fw.ID AND tShp.ID IS NULL
                        ORDER BY g.ID";

                using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);

                if (dt.Rows.Count == 0)
                    return;

                OnShapeCreatorStatusUpdated(logContext);

                // The scratch map's viewer supplies the coordinate system and the viewer reference
                // that the shortest-path engine is built on.
                using (var scratchMap = new ScratchMap())
                {
                    var epsg = 0;

                    if (int.TryParse(csWKT, out epsg))
                        scratchMap.Viewer.SetCSByEPSG(epsg);
                    else
                        scratchMap.Viewer.SetCSByWKT(csWKT);

                    using var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));

                    // The segment layer must be in the viewer before DRAROVEL_ShortestPath is
                    // created from src.Viewer.Ref.
                    fwSegLayer.AddLayerToViewer(scratchMap.Viewer);
                    var src = (DRAROVEL_LayerVector)fwSegLayer;

                    var shortestPath = new DRAROVEL_ShortestPath(src.Viewer.Ref);
                    // The routing data is stored in a new temp file, then regenerated and loaded
                    // from the segment layer before any Find call.
                    shortestPath.StoragePath = Path.GetTempFileName();
                    shortestPath.Regenerate(src);
                    shortestPath.LoadTheData(src);
                    // Path items are named by the segment's ID field, which the loop parses back
                    // with int.Parse.
                    shortestPath.RoadName = "ID";

                    using (var guardrailLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Guardrail)))
                    {
                        var dest = (DRAROVEL_LayerVector)guardrailLayer;
                        dest.BusyEvent += Viewer_Busy;

                        var lastctr = 0;
                        var i = 0;
                        var ctr = dt.Rows.Count;

                        // Records the IDs of guardrails for which no route was found.
                        var fwSegParamsCache = new List<int>();
                        // Caches each intermediate segment's UID, BPT, EPT, BMP and EMP row by ID,
                        // so one database read serves every guardrail whose route passes through
                        // that segment.
                        var fwSegRowCache = new Dictionary<int, DataRow>();

                        foreach (DataRow dr in dt.Rows)
                        {
                            // lastID is updated first, so an exception anywhere in this row names
                            // this guardrail.
                            lastID = (int)dr["ID"];
                            var appEndMP = double.Parse(dr["AppEndMP"].ToString()); //valid dep and app mp
                            var depEndMP = double.Parse(dr["DepEndMP"].ToString());
                            var appDir = DirectionOfTravel.Unchecked; //1 guardrail to left; -1 guardrail to right
                            var depDir = appDir; // 1 guardrail to left; -1 guardrail to right
                            var appFW = (int)dr["AppFWSeg"];
                            var depFW = (int)dr["DepFWSeg"];
                            var appBPT = dr["AppBPT"].ToString();
                            var appEPT = dr["AppEPT"].ToString();
                            var depBPT = dr["DepBPT"].ToString();
                            var depEPT = dr["DepEPT"].ToString();

                            // BPT and EPT are compared as strings. Two segments count as adjacent
                            // when an endpoint of one equals an endpoint of the other.
                            var isSingleSeg = false;

                            // If the departure segment touches the approach segment's BPT, appDir
                            // becomes Forward; if it touches the EPT instead, appDir becomes
                            // Reverse.
                            if (depBPT == appBPT || depEPT == appBPT)
                            {
                                isSingleSeg = true;
                                appDir = DirectionOfTravel.Forward;
                            }
                            else if (depBPT == appEPT || depEPT == appEPT)
                            {
                                isSingleSeg = true;
                                appDir = DirectionOfTravel.Reverse;
                            }


                            // The mirror test for the departure segment: touching at its own BPT
                            // gives Reverse, at its EPT gives Forward.
                            if (appBPT == depBPT || appEPT == depBPT)
                            {
                                isSingleSeg = true;
                                depDir = DirectionOfTravel.Reverse;
                            }
                            else if (appBPT == depEPT || appEPT == depEPT)
                            {
                                isSingleSeg = true;
                                depDir = DirectionOfTravel.Forward;
                            }

                            // Copies are used so that trimming with GetSegment does not change the
                            // layer's shapes.
                            var appSegFW = (DRAROVEL_ShapeArc)(src.GetShape((int)dr["AppFWUID"])
                                                             .CreateCopy());
                            var depSegFW = (DRAROVEL_ShapeArc)(src.GetShape((int)dr["DepFWUID"])
                                                             .CreateCopy());

                            // adjSegParamsCache holds the UIDs of intermediate segments on the
                            // route. newCalcLen accumulates, in MP units, the ranges of those
                            // segments plus the trimmed ends.
                            var adjSegParamsCache = new List<int>();
                            decimal newCalcLen = default;

                            // FWSegs are lines usually with multiple points in them. Sometimes the two segments might only have one (or the very first or last) points in common. 
                            // If we are building shapes for multiple FWSegs, we need to assume that the "chain" of FWSegs are all tied one to the next.
                            // The appEdp and depDMP won't necessarily be located on the FWSegs at all. So with the FWUIDs that we're passed we'll need to create shapes, snap
                            // the appEMP and depEMP onto the the FWSeg shapes, and cut the FWSegs back if necessary.
                            // Additionally, the guardrail might not start exactly at the beginning or ending vertice of the FWSeg, but instead in the middle of a segment. 
                            // We'll need to determine the percentage where the EMP is located, and pare the segment down to that location as well.

                            if (!isSingleSeg)
                            {
                                // Not adjacent, so a route is needed. The approach MP is turned
                                // into a point and snapped to whichever end vertex of the approach
                                // segment is nearer. The same is done for the departure MP, giving
                                // the route's two endpoints.
                                var bpct = double.Parse(appSegFW.GetField("Bmp")
                                                                 .ToString());
                                var epct = double.Parse(appSegFW.GetField("Emp")
                                                                 .ToString());
                                var pt = TatukUtils.CreatePointFromMilepoint(appSegFW, bpct, epct, appEndMP);
                                var dist2Beg = DRAROVEL_Utils.GisPoint2Point(pt, appSegFW.GetFirstPoint());
                                var dist2End = DRAROVEL_Utils.GisPoint2Point(pt, appSegFW.GetLastPoint());

                                // A tie goes to the last point.
                                if (dist2Beg < dist2End)
                                    pt = appSegFW.GetFirstPoint();
                                else
                                    pt = appSegFW.GetLastPoint();

                                bpct = double.Parse(depSegFW.GetField("Bmp")
                                                            .ToString());
                                epct = double.Parse(depSegFW.GetField("Emp")
                                                            .ToString());
                                var pt1 = TatukUtils.CreatePointFromMilepoint(depSegFW, bpct, epct, depEndMP);
                                dist2Beg = DRAROVEL_Utils.GisPoint2Point(pt1, depSegFW.GetFirstPoint());
                                dist2End = DRAROVEL_Utils.GisPoint2Point(pt1, depSegFW.GetLastPoint());

                                if (dist2Beg < dist2End)
                                    pt1 = depSegFW.GetFirstPoint();
                                else
                                    pt1 = depSegFW.GetLastPoint();

                                // With no route, the row is skipped and gets no shape, so the
                                // caller's cleanup query later deletes it from dbo.GRAIL.
                                // RevertAll is called before each skip.
                                if (!shortestPath.Find(pt, pt1))
                                {
                                    src.RevertAll();
                                    fwSegParamsCache.Add(lastID);
                                    continue;
                                }

                                // A route with no items is treated the same as no route.
                                if (shortestPath.ItemsCount == 0)
                                {
                                    src.RevertAll();
                                    fwSegParamsCache.Add(lastID);
                                    continue;
                                }

                                // Each route item is a segment. The approach and departure
                                // segments themselves are skipped, which leaves the segments in
                                // between.
                                for (var j = 0; j < shortestPath.ItemsCount; j++)
                                {
                                    var id = int.Parse(shortestPath.get_Items(j).Name);

                                    if (id != appFW && id != depFW)
                                    {
                                        DataRow adjDr = null;

                                        // The row comes from the cache or from one query by ID,
                                        // and is then cached.
                                        if (fwSegRowCache.ContainsKey(id))
                                            adjDr = fwSegRowCache[id];
                                        else
                                        {
                                            adjDr = DALUtils.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                                               "SELECT shp.UID, fw.BPT, fw.EPT, fw.BMP, fw.EMP FROM dbo.FW_FWSegMst fw INNER JOIN RSUser.TTK_FWSeg_FEA shp ON fw.ID=shp.ID WHERE fw.ID=@ID",
                                                                               "@ID", id);
                                            fwSegRowCache.Add(id, adjDr);
                                        }

                                        var adjBPT = adjDr["BPT"].ToString();
                                        var adjEPT = adjDr["EPT"].ToString();

                                        // Intermediate segments set the directions the same way
                                        // the adjacent test does. Touching the approach segment's
                                        // BPT gives Forward and its EPT gives Reverse. Touching
                                        // the departure segment's BPT gives Reverse and its EPT
                                        // gives Forward. A later matching item overwrites an
                                        // earlier one.
                                        if (adjBPT == appBPT || adjEPT == appBPT)
                                            appDir = DirectionOfTravel.Forward;
                                        else if (adjBPT == appEPT || adjEPT == appEPT)
                                            appDir = DirectionOfTravel.Reverse;

                                        if (adjBPT == depBPT || adjEPT == depBPT)
                                            depDir = DirectionOfTravel.Reverse;
                                        else if (adjBPT == depEPT || adjEPT == depEPT)
                                            depDir = DirectionOfTravel.Forward;

                                        // The UID is used to fetch the segment's geometry when the
                                        // arcs are joined.
                                        adjSegParamsCache.Add((int)adjDr["UID"]);
                                        // Adds the intermediate segment's full MP range, so BMP
                                        // 1.5 and EMP 2.0 add 0.5. The casts require both columns
                                        // to hold decimals.
                                        newCalcLen += ((decimal)adjDr["EMP"] - (decimal)adjDr["BMP"]);
                                    }
                                }

                                // RevertAll is called on the segment layer after the path search,
                                // as on the skip branches.
                                src.RevertAll();
                            }

                            // NOTE: BPCT could be greater than EPCT.
                            var segBpct = double.Parse(appSegFW.GetField("Bmp")
                                                                .ToString());
                            var segEpct = double.Parse(appSegFW.GetField("Emp")
                                                                .ToString());

                            // An end MP that sits exactly on the kept end is nudged by 0.001 so
                            // the trimmed piece is not empty. Reverse keeps the part after
                            // appEndMP, so an appEndMP equal to Emp becomes Emp - 0.001. Forward
                            // keeps the part before it, so one equal to Bmp becomes Bmp + 0.001.
                            if (appDir == DirectionOfTravel.Reverse && appEndMP == segEpct)
                                appEndMP -= 0.001;
                            if (appDir == DirectionOfTravel.Forward && appEndMP == segBpct)
                                appEndMP += 0.001;

                            // The nudged value is written back and later saved as RefEndMP.
                            dr["AppEndMP"] = appEndMP;

                            // percentOfSegment holds a distance along the arc, not a fraction.
                            var percentOfSegment = SharedUtils.PercentOfSegment(segBpct, segEpct, appEndMP) * appSegFW.Length();

                            // Reverse keeps the approach segment from appEndMP to its end and adds
                            // Emp - appEndMP. Any other direction, including Unchecked, keeps the
                            // start up to appEndMP and adds appEndMP - Bmp. With Bmp 1.0, Emp 1.5
                            // and appEndMP 1.2, Reverse adds 0.3 and the other case adds 0.2.
                            if (appDir == DirectionOfTravel.Reverse)
                            {
                                appSegFW = appSegFW.GetSegment(percentOfSegment)!;
                                newCalcLen += (decimal)(segEpct - appEndMP); //add the length between mp of new end vertex and the old end vertex
                            }
                            else
                            {
                                appSegFW = appSegFW.GetSegment(0, percentOfSegment)!;
                                newCalcLen += (decimal)(appEndMP - segBpct);
                            }

                            segBpct = double.Parse(depSegFW.GetField("Bmp")
                                                            .ToString());
                            segEpct = double.Parse(depSegFW.GetField("Emp")
                                                            .ToString());

                            // Departure nudges mirror the approach ones. Reverse keeps the start,
                            // so a depEndMP equal to Bmp moves up by 0.001. Forward keeps the end,
                            // so one equal to Emp moves down by 0.001.
                            if (depDir == DirectionOfTravel.Reverse && depEndMP == segBpct)
                                depEndMP += 0.001;
                            if (depDir == DirectionOfTravel.Forward && depEndMP == segEpct)
                                depEndMP -= 0.001;

                            // The nudged value is saved later as DepEndMP.
                            dr["DepEndMP"] = depEndMP;

                            percentOfSegment = SharedUtils.PercentOfSegment(segBpct, segEpct, depEndMP) * depSegFW.Length();

                            // Forward keeps the departure segment from depEndMP to its end and
                            // adds Emp - depEndMP. Any other direction keeps the start up to
                            // depEndMP and adds depEndMP - Bmp.
                            if (depDir == DirectionOfTravel.Forward)
                            {
                                depSegFW = depSegFW.GetSegment(percentOfSegment)!;
                                newCalcLen += (decimal)(segEpct - depEndMP);
                            }
                            else
                            {
                                depSegFW = depSegFW.GetSegment(0, percentOfSegment)!;
                                newCalcLen += (decimal)(depEndMP - segBpct);
                            }

                            // Pieces go in route order: approach, intermediates, departure.
                            // Adjacent pairs have no intermediates.
                            var newSegList = new List<DRAROVEL_ShapeArc>();

                            if (isSingleSeg)
                            {
                                newSegList.Add(appSegFW);
                                newSegList.Add(depSegFW);
                            }
                            else
                            {
                                newSegList.Add(appSegFW);

                                foreach (var id in adjSegParamsCache)
                                    newSegList.Add((DRAROVEL_ShapeArc)src.GetShape(id)
                                                                     .CreateCopy());

                                newSegList.Add(depSegFW);
                            }

                            DRAROVEL_ShapeArc merged = null;

                            try
                            {
                                // Joins the pieces into one arc. If the union throws, the
                                // exception is logged, the guardrail is marked bad, and the loop
                                // moves on.
                                merged = TatukUtils.UnionArcs(newSegList);
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Creating Multi Segment Guardrail Shapes: " + ex.ToString(),
                                                "ShapeCreator");
                                badIDs.Add(lastID);
                                continue;
                            }

                            DRAROVEL_ShapeArc aChain = null;
                            DRAROVEL_ShapeArc aChainREV = null;
                            DRAROVEL_ShapeArc grail = null;

                            // Starting offset width. Each failure of CreateOffsetLines retries one
                            // unit narrower, from 10 down to 1.
                            var lineWidth = 10d;

                            // Stops as soon as either line is produced. After the attempt at width
                            // 1 fails, lineWidth reaches 0 and the loop breaks.
                            while (aChain == null && aChainREV == null)
                            {
                                try
                                {
                                    TatukUtils.CreateOffsetLines(merged, lineWidth, out aChain, out aChainREV);
                                }
                                catch (Exception)
                                {
                                    lineWidth--;

                                    if (lineWidth <= 0)
                                        break;
                                }
                            }

                            // Both lines are required; otherwise the guardrail is logged and
                            // marked bad.
                            if (aChain == null || aChainREV == null)
                            {
                                Trace.WriteLine("Could not create offset lines for Guardrail ID " + lastID, "ShapeCreator");
                                badIDs.Add(lastID);
                                continue;
                            }
                            else
                            {
                                // GrailLine 1 selects aChain; any other value selects aChainREV.
                                if ((byte)dr["GrailLine"] == 1)
                                    grail = (DRAROVEL_ShapeArc)(aChain.CreateCopy());
                                else
                                    grail = (DRAROVEL_ShapeArc)(aChainREV.CreateCopy());

                                var newShp = dest.AddShape(grail);
                                newShp.SetField("ID", lastID);

                                // The summed length of the trimmed ends and intermediates replaces
                                // CalcLength.
                                dr["CalcLength"] = newCalcLen;

                                // Here lastctr counts placed guardrails and i holds the last
                                // reported percentage. Skipped rows are not counted, so the final
                                // percentage stays below 100 when any were skipped.
                                lastctr++;
                                var newval = lastctr * 100 / ctr;

                                if (newval != i)
                                {
                                    i = newval;
                                    OnShapeCreatorStatusUpdated(i);
                                }

                                if (lastctr % 10000 == 0)
                                {
                                    dest.SaveData();
                                }
                            }
                        }

                        OnShapeCreatorStatusUpdated(-1);

                        OnShapeCreatorStatusUpdated("saving multi-segment shapes");

                        dest.SaveAll();
                        dest.BusyEvent -= Viewer_Busy;
                    }
                }

                // Sends CalcLength, RefEndMP and DepEndMP for every modified row in one
                // transaction. Rows skipped before their MPs were adjusted are unchanged and are
                // not sent. Rows that failed later are sent, then deleted below.
                using (var updateCmd = new SqlDataAdapter())
                {
                    using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                    {
                        conn.Open();

                        var trans = conn.BeginTransaction();
                        updateCmd.UpdateCommand = (SqlCommand)trans.CreateCommand();
                        updateCmd.UpdateCommand.CommandText = "UPDATE dbo.GRAIL SET CalcLength=@CalcLength, RefEndMP=@AppEndMP, DepEndMP=@DepEndMP WHERE ID=@ID";
                        updateCmd.UpdateCommand.Parameters.Add("@CalcLength", SqlDbType.Decimal).SourceColumn = "CalcLength";
                        updateCmd.UpdateCommand.Parameters.Add("@AppEndMP", SqlDbType.Decimal).SourceColumn = "AppEndMP";
                        updateCmd.UpdateCommand.Parameters.Add("@DepEndMP", SqlDbType.Decimal).SourceColumn = "DepEndMP";
                        updateCmd.UpdateCommand.Parameters.Add("@ID", DbType.Int32).SourceColumn = "ID";
                        updateCmd.Update(dt);

                        trans.Commit();
                        conn.Close();
                    }
                }

                // Each bad guardrail row is deleted separately, outside the update transaction.
                if (badIDs.Count > 0)
                {
                    foreach (var badID in badIDs)
                        DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DELETE FROM dbo.GRAIL WHERE ID=@ID", "@ID", badID);
                }
            }
            catch (Exception ex)
            {
                // The message includes lastID, the guardrail being processed when the failure
                // happened.
                throw new CoreException("An exception was thrown creating " + logContext + "." + Environment.NewLine + "Failed for Guardrail ID: " + lastID,
                                        ex);
            }
        }

        /// <summary>
        /// Draws line assets from Network.LineSingleLinkReference on their segments. Each reference
        /// gives a start and end measure and a side. The shape is the centerline between the two
        /// measures, or a line offset 10 to one side. shapeTable names the asset layer, and its
        /// feature table is RSUser.[shapeTable_FEA].
        /// </summary>
        public void CreateLinearReferencedLineShapes(string shapeTable, int layerTypeID)
        {
            using var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
            using var assetLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, shapeTable);
            // shapeTable is placed into the SQL text, so any ] in it is doubled to stay inside the
            // bracketed identifier. layerTypeID travels as a parameter.
            var query = string.Format(@"SELECT shp.UID, s.AssetID, s.RefMeasurePoint as BMP, s.EndMeasurePoint as EMP, s.OffsetPosition as Side 
                           FROM Network.LineSingleLinkReference s INNER JOIN RSUser.TTK_FWSeg_FEA shp ON s.LinkID=shp.ID 
                              LEFT JOIN RSUser.[{0}_FEA] sShp ON s.AssetID = sShp.ID
                           WHERE sShp.ID IS NULL AND s.LayerTypeID = @LayerTypeID 
                              ORDER BY shp.UID, s.RefMeasurePoint",
                shapeTable.Replace("]", "]]"));

            // Only references of the requested layer type whose asset has no feature yet.
            using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query, "@LayerTypeID", layerTypeID);
            if (dt.Rows.Count == 0)
                return;

            var assetBPct = 0d;
            var assetEPct = 0d;
            var src = (DRAROVEL_LayerVector)fwSegLayer;
            var dest = (DRAROVEL_LayerVector)assetLayer;

            // Segments that carry pending references; the layer scan below handles only these.
            var fwSegUIDs = dt.AsEnumerable().Select(r => (int)r["UID"]).Distinct().ToList();

            using (DRAROVEL_LayerVectorEnumerator leum = src.Loop().GetEnumerator())
            {
                while (leum.MoveNext())
                {
                    var shp = (DRAROVEL_Shape)leum.Current;
                    var uid = (int)shp.Uid;

                    if (fwSegUIDs.Contains(uid))
                    {
                        // These two hold the segment's own Bmp and Emp, against which the
                        // reference measures are placed.
                        assetBPct = double.Parse(shp.GetField("Bmp").ToString());
                        assetEPct = double.Parse(shp.GetField("Emp").ToString());

                        var rows = dt.Select("UID=" + uid);
                        foreach (var r in rows)
                        {
                            var assetId = (int)r["AssetID"];
                            var SegBPct = double.Parse(r["BMP"].ToString());
                            var SegEPCT = double.Parse(r["EMP"].ToString());
                            var sideOfRd = Int16.Parse(r["Side"].ToString());
                            var route = "Undefined";
                            var fwSeg = (DRAROVEL_ShapeArc)src.GetShape((int)r["UID"]);
                            // First cut: the distance of the reference's start measure along the
                            // segment. GetSegment then keeps the rest of the arc from that point.
                            double acts = SharedUtils.PercentOfSegment(assetBPct, assetEPct, SegBPct) * fwSeg.Length();
                            var crop = fwSeg.GetSegment(acts);
                            // Second cut: the start-to-end span, as a fraction of the range from
                            // the start measure to the segment's Emp, times the remaining length,
                            // keeps the asset's stretch.
                            acts = SharedUtils.PercentOfSegment(SegBPct, assetEPct, SegEPCT) * crop.Length();
                            var cropSeg = crop.GetSegment(0, acts);

                            DRAROVEL_ShapeArc newShp = null;

                            // Side 0 keeps the centerline, -1 takes aChainREV, and any other value
                            // takes aChain.
                            if (sideOfRd == 0)
                            {
                                newShp = (DRAROVEL_ShapeArc)cropSeg.CreateCopy();
                            }
                            else
                            {
                                DRAROVEL_ShapeArc aChain = null;
                                DRAROVEL_ShapeArc aChainREV = null;
                                // Offset width 10 for both parallel lines.
                                TatukUtils.CreateOffsetLines(cropSeg, 10, out aChain, out aChainREV);

                                if (sideOfRd == -1)
                                    newShp = (DRAROVEL_ShapeArc)aChainREV.CreateCopy();
                                else
                                    newShp = (DRAROVEL_ShapeArc)aChain.CreateCopy();
                            }

                            var newFea = dest.AddShape(newShp);
                            newFea.SetField("ID", assetId);

                            // Label is written only when the layer has such a field, and always
                            // with the text Undefined.
                            if (dest.FindField("Label") >= 0)
                            {
                                newFea.SetField("Label", route);
                            }
                        }
                    }
                }
            }
            
            // No periodic flush or progress events here; all shapes are saved once at the end.
            dest.SaveAll();
        }

        /// <summary>
        /// Rebuilds the linear pavement marking layer from scratch. Segments with exactly one
        /// marking get a copy of the whole segment geometry through SQL. Segments with several
        /// markings get one cut of the segment per marking.
        /// </summary>
        public void CreateLinearPMarkShapes()
        {
            // The next statement truncates both marking tables, so every run starts from empty
            // tables.
            var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.LinearPavementMarking);

            //delete features and geometry
            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TRUNCATE TABLE RSUser.TTK_PMarkL_FEA;TRUNCATE TABLE RSUser.TTK_PMarkL_GEO;");

            //This will convert all point pavement markings with matching segments
            var sql = @"CREATE TABLE #segs (ID INT NOT NULL PRIMARY KEY);
INSERT INTO #segs
SELECT FWSegID 
FROM dbo.LMARK_LinearSegment 
GROUP BY FWSegID
HAVING COUNT(*)=1;
DECLARE @maxUID INT;
SET @maxUID=(SELECT COALESCE(MAX(UID),0) As maxUID from RSUser.TTK_PMarkL_FEA);
SET @maxUID = @maxUID + 1	

-- OK, now that we have our segs, just copy the shapes
INSERT INTO RSUser.TTK_PMarkL_GEO (UID, XMIN, XMAX, YMIN, YMAX, SHAPETYPE, GEOMETRY)
SELECT geo.UID + @maxUID, geo.XMIN, geo.XMAX, geo.YMIN, geo.YMAX, geo.SHAPETYPE, geo.GEOMETRY FROM RSUser.TTK_FWSeg_GEO geo
	INNER JOIN RSUser.TTK_FWSeg_FEA fea on geo.UID=fea.UID
	INNER JOIN #segs s ON fea.ID=s.ID

-- and the features
INSERT INTO RSUser.TTK_PMarkL_FEA (UID, ID)
SELECT fea.UID + @maxUID, seg.ID
FROM RSUser.TTK_FWSeg_FEA fea
	INNER JOIN #segs s ON fea.ID=s.ID
	INNER JOIN dbo.LMARK_LinearSegment seg ON s.ID=seg.FWSegID;
DROP TABLE #segs;";

            // Collects segments with exactly one marking and sets @maxUID to the highest marking
            // UID plus 1, which is 1 after the truncate. Each such segment's geometry and feature
            // are copied under its own UID plus @maxUID, with the marking's ID, so segment UID 40
            // becomes 41.
            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 60 * 60);

            // The segment layer is loaded only after the SQL copy has run.
            using var fwSegLayer =
                SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
            var src = (DRAROVEL_LayerVector)fwSegLayer;

            using (var linearPMarkLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
            {
                var dest = (DRAROVEL_LayerVector)linearPMarkLayer;
                dest.BusyEvent += Viewer_Busy;

                // Second query: markings on segments that have more than one, with each marking's
                // BMP and EMP and the segment's BMP, EMP and UID.
                sql = @"CREATE TABLE #segs (ID INT NOT NULL PRIMARY KEY);
INSERT INTO #segs
SELECT FWSegID 
FROM dbo.LMARK_LinearSegment 
GROUP BY FWSegID
HAVING COUNT(*)>1;
DECLARE @maxUID INT;
SET @maxUID=(SELECT COALESCE(MAX(UID),0) As maxUID from RSUser.TTK_PMarkL_FEA);
SET @maxUID = @maxUID + 1	

SELECT pls.BMP AS LPMBMP, pls.EMP AS LPMEMP, pls.FWSegID, pls.ID, pls.PRNo, tff.BMP AS FWBMP, tff.EMP AS FWEMP, tff.Name, tff.UID
    FROM LMARK_LinearSegment pls
        INNER JOIN RSUser.TTK_FWSeg_FEA AS tff ON tff.ID = pls.FWSegID
        INNER JOIN #segs ON tff.ID=#segs.ID;
DROP TABLE #segs;";

                using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
                DRAROVEL_ShapeArc route = null;
                DRAROVEL_ShapeArc newfea = null;
                var i = 0;

                var lastctr = 0;
                var ctr = dt.Rows.Count;

                foreach (DataRow dr in dt.Rows)
                {
                    var id = (int)dr["ID"];
                    route = (DRAROVEL_ShapeArc)src.GetShape((int)dr["UID"]);
                    // A missing segment shape stops the whole build.
                    if (route == null)
                        throw new System.NullReferenceException("No shape found in fwSegLayer");

                    // Both marking ends are turned into fractions of the segment, then into
                    // distances along it.
                    var bpct = SharedUtils.PercentOfSegment(double.Parse(dr["FWBMP"].ToString()), double.Parse(dr["FWEMP"].ToString()), double.Parse(dr["LPMBMP"].ToString()));
                    var epct = SharedUtils.PercentOfSegment(double.Parse(dr["FWBMP"].ToString()), double.Parse(dr["FWEMP"].ToString()), double.Parse(dr["LPMEMP"].ToString()));

                    var acts =  bpct * route.Length();
                    var acte = epct * route.Length();

                    // A marking must start strictly before it ends on the segment. Otherwise the
                    // build stops, and the message carries the values involved.
                    if (bpct >= epct)
                        throw new ArgumentException($"Beginning percentage can't be greater than or equal to the ending percentage.\r\n\r\nLinear PMark BMP: {double.Parse(dr["LPMBMP"].ToString())}\r\nLinear PMark EMP: {double.Parse(dr["LPMEMP"].ToString())}\r\nFWSeg BMP: {double.Parse(dr["FWBMP"].ToString())}\r\nFWSeg EMP: {double.Parse(dr["FWEMP"].ToString())}\r\nLinear PMark ID: {id}");

                    // The two-argument GetSegment keeps the arc between the two distances.
                    newfea = route.GetSegment(acts, acte);

                    // A null cut stops the build.
                    if (newfea == null)
                        throw new Exception(@"Check the bpct and epct calculations and then determine if/why the numbers aren't lining up. 
                                          This previously occured due to migrating the old database data, then performing framework 
                                          migration(which didn't include new data) and then Executing the shape update.");

                    // The marking ID links the cut back to dbo.LMARK_LinearSegment.
                    dest.AddShape(newfea).SetField("ID", id);


                    i++;
                    var newval = i * 100 / ctr;

                    if (newval != lastctr)
                    {
                        lastctr = newval;
                        OnShapeCreatorStatusUpdated(lastctr);
                    }

                    if (i % 10000 == 0)
                    {
                        dest.SaveData();
                    }
                }


                OnShapeCreatorStatusUpdated(-1);

                OnShapeCreatorStatusUpdated("saving Linear PMark shapes");

                dest.SaveAll();
                dest.BusyEvent -= Viewer_Busy;
            }
        }

        /// <summary>
        /// Builds all curve element shapes. The single-segment pass recreates the layer and draws
        /// elements that fit inside one segment. The multi-segment pass then joins elements that
        /// span segments and still lack a shape. The order matters, since the second pass loads the
        /// layer the first one creates.
        /// </summary>
        public void CreateJALLETECCurveShapes()
        {
            CreateJALLETECCurveShapes_SingleSegment();
            CreateJALLETECCurveShapes_MultiSegment();
        }

        /// <summary>
        /// Deletes and recreates the curve layer with the fields listed by MAP_ListShapeFields. It
        /// then cuts each curve element that lies wholly inside one segment out of that segment.
        /// </summary>
        private void CreateJALLETECCurveShapes_SingleSegment()
        {
            var logContext = "Single-segment JALLETEC Curves";

            try
            {
                // Elements are matched to segments by PRNo. Only those whose BMP and EMP both fall
                // inside a segment's range are kept.
                var selCmd =
                    @"SELECT ce.CurveID, f.ID as FWSegID, f.Bmp, f.Emp, f.PRNo, ce.ID as ElementID, ce.AlignFeatureTypeDescription as Element,
	                        ce.BMP as cbmp, ce.EMP as cemp, fea.UID
                       FROM dbo.JALLETECCurveElements ce 
                           INNER JOIN dbo.FW_FWSegMst f ON ce.prno=f.PRNo
                           INNER JOIN RSUser.TTK_FWSeg_FEA fea ON f.ID=fea.ID
                       WHERE (ce.BMP >= f.Bmp and ce.EMP <= f.Emp)
                       ORDER BY ce.CurveID, ce.ID, ce.BMP, f.Bmp";

                using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, selCmd);
                // ElementID must be unique in the result, because setting the primary key throws
                // if an element matched two segments.
                dt.PrimaryKey = [dt.Columns["ElementID"]];

                // Drops the curve shape tables before recreating them, so this pass always starts
                // from an empty layer.
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables", "@ShapeTableName", SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.JALLETECCurve));

                var fields = new List<DRAROVEL_FieldInfo>();
                var indexes = new List<string>();

                var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.JALLETECCurve);
                // Field definitions come from the database for this layer type, one row per field
                // with name, type, width and decimals.
                using (var dbResults = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "MAP_ListShapeFields", "@LayerType", (short)RoadsoftLayerType.JALLETECCurve))
                {
                    foreach (DataRow dr in dbResults.Rows)
                    {
                        var info = new DRAROVEL_FieldInfo();
                        info.Name = dr["Name"].ToSafeString();
                        // FieldType is stored as a byte and cast to the field type enum.
                        info.FieldType = (DRAROVEL_FieldType)(byte)dr["FieldType"];
                        info.Width = (int)dr["Width"];
                        info.Decimal = (int)dr["Decimal"];
                        fields.Add(info);

                        // Indexed fields are collected into indexes.
                        if ((bool)dr["Indexed"])
                            indexes.Add(info.Name);
                    }
                }

                DRAROVEL_ShapeArc fwSeg = null;
                var lastFWSegUID = -1;
                using var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
                // The layer is created here even when no rows follow, so the empty check below
                // leaves an empty curve layer behind.
                using var curveLayer = SqlMapLayer.CreateDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName, DRAROVEL_ShapeType.Arc, new DRAROVEL_Extent(), fields);

                {
                    if (dt.Rows.Count == 0)
                        return;

                    ((DRAROVEL_LayerVector)curveLayer.DRAROVELLayer).BusyEvent += Viewer_Busy;

                    OnShapeCreatorStatusUpdated(logContext);

                    var oldval = 0;
                    var ctr = 0;
                    var lastctr = dt.Rows.Count;

                    foreach (DataRow dr in dt.Rows)
                    {
                        var bpct = (double)(decimal)dr["Bmp"];
                        var epct = (double)(decimal)dr["Emp"];
                        var uid = (int)dr["uid"];

                        // The segment is fetched once per run of rows with the same UID.
                        if (uid != lastFWSegUID)
                        {
                            fwSeg = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)fwSegLayer.DRAROVELLayer).GetShape(uid);
                            lastFWSegUID = uid;
                        }

                        var fLen = fwSeg.Length();
                        // Element ends as distances along the segment: the fraction from
                        // PercentOfSegment times the arc length.
                        var mBPct = fLen * SharedUtils.PercentOfSegment(bpct, epct, (double)(decimal)dr["cbmp"]);
                        var mEPct = fLen * SharedUtils.PercentOfSegment(bpct, epct, (double)(decimal)dr["cemp"]);

                        var curve = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)curveLayer.DRAROVELLayer).CreateShape(DRAROVEL_ShapeType.Arc);
                        // The new shape takes the geometry of the cut piece.
                        curve.CopyGeometry(fwSeg.GetSegment(mBPct, mEPct));

                        curve.SetField("ID", (int)dr["ElementID"]);
                        curve.SetField("CurveID", (int)dr["CurveID"]);
                        curve.SetField("Label", dr["Element"].ToSafeString());

                        ctr++;
                        var newval = ctr * 100 / lastctr;

                        if (newval != oldval)
                        {
                            oldval = newval;
                            OnShapeCreatorStatusUpdated(oldval);
                        }

                        // Flushes pending edits every 10000 shapes.
                        if (ctr % 10000 == 0)
                        {
                            ((DRAROVEL_LayerVector)curveLayer.DRAROVELLayer).SaveData();
                        }
                    }

                    OnShapeCreatorStatusUpdated(-1);

                    OnShapeCreatorStatusUpdated("Saving single-segment shapes");

                    ((DRAROVEL_LayerVector)curveLayer.DRAROVELLayer).SaveAll();
                    ((DRAROVEL_LayerVector)curveLayer.DRAROVELLayer).BusyEvent -= Viewer_Busy;
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + logContext + ".", ex);
            }
        }

        /// <summary>
        /// Joins curve elements that span several segments. Each row is one element on one
        /// overlapping segment. A piece is cut per row, and when the element ID changes, the
        /// collected pieces are unioned into one arc. The catch reports the curve being processed.
        /// </summary>
        private void CreateJALLETECCurveShapes_MultiSegment()
        {
            var logContext = "Multi-segment JALLETEC Curves";
            // Updated from each row so the catch can name the curve.
            var curID = 0;

            try
            {
                // Covers three overlap cases: the element covers the whole segment, starts inside
                // it, or ends inside it. Elements that already have a shape, such as those from
                // the single pass, are left out. Ordering by element ID keeps each element's
                // pieces together.
                var selCmd =
                    @"SELECT ce.CurveID, f.ID as FWSegID, f.Bmp, f.Emp, f.PRNo, ce.ID as ElementID, ce.AlignFeatureTypeDescription as Element,
	                           ce.BMP as cbmp, ce.EMP as cemp, fea.UID
                           FROM dbo.JALLETECCurveElements ce 
                              INNER JOIN dbo.FW_FWSegMst f ON ce.prno=f.PRNo
                              INNER JOIN RSUser.TTK_FWSeg_FEA fea ON f.ID=fea.ID
                              LEFT JOIN RSUser.TTK_JALLETECCurve_FEA mfea ON ce.ID=mfea.ID
                           WHERE ((ce.BMP <= f.Bmp and ce.EMP >= f.Emp) or (ce.BMP >= f.Bmp and ce.BMP < f.Emp) or (ce.EMP > f.Bmp and ce.EMP <= f.Emp)) AND mfea.ID is null
                           ORDER BY ce.CurveID, ce.ID, f.PRNo, f.Bmp";

                using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, selCmd);

                if (dt.Rows.Count == 0)
                    return;

                OnShapeCreatorStatusUpdated(logContext);

                DRAROVEL_ShapeArc fwSeg = null;
                var lastFWSegUID = -1;

                // -1 means no element has been seen yet, so the first row's flush check finds no
                // pieces.
                var curCurveID = -1;
                var lastElementID = -1;
                var curElementID = -1;
                // Label of the element whose pieces are being collected.
                var lastMemo = "";
                var segs = new List<DRAROVEL_ShapeArc>();

                using (var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)))
                {
                    var fwLayer = (DRAROVEL_LayerVector)fwSegLayer;

                    using (var jalletecCurveLayer =
                        SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.JALLETECCurve)))
                    {
                        var curveLayer = (DRAROVEL_LayerVector)jalletecCurveLayer;
                        curveLayer.BusyEvent += Viewer_Busy;

                        var oldval = 0;
                        var ctr = 0;
                        var lastctr = dt.Rows.Count;

                        foreach (DataRow dr in dt.Rows)
                        {
                            curElementID = (int)dr["ElementID"];

                            // A new element ID flushes the previous one. The flush runs before
                            // lastMemo and curCurveID are overwritten below, so the shape gets the
                            // previous element's label and curve.
                            if (curElementID != lastElementID)
                            {
                                // Only elements with two or more pieces become shapes; an element
                                // with one overlapping piece gets none here.
                                if (segs.Count > 1)
                                {
                                    var line = TatukUtils.UnionArcs(segs);

                                    var newSHP = curveLayer.AddShape(line);
                                    newSHP.SetField("ID", lastElementID);
                                    newSHP.SetField("CurveID", curCurveID);
                                    newSHP.SetField("Label", lastMemo);
                                }

                                lastElementID = curElementID;
                                segs = new List<DRAROVEL_ShapeArc>();
                            }

                            lastMemo = dr["Element"].ToSafeString();

                            var fBpct = (double)(decimal)dr["Bmp"];
                            var fEpct = (double)(decimal)dr["Emp"];
                            var fwsegUID = (int)dr["uid"];

                            if (fwsegUID != lastFWSegUID)
                            {
                                // A copy, so cutting does not change the layer's shape.
                                fwSeg = (DRAROVEL_ShapeArc)fwLayer.GetShape(fwsegUID)
                                                           .CreateCopy();
                                lastFWSegUID = fwsegUID;
                            }

                            curCurveID = (int)dr["CurveID"];
                            curID = curCurveID;

                            var cBPct = double.Parse(dr["cbmp"].ToString());
                            var cEPct = double.Parse(dr["cemp"].ToString());
                            var fLen = fwSeg.Length();
                            // Begin defaults to the segment start and end to the segment end; each
                            // moves only when the element's end lies strictly inside the segment.
                            // With segment 1.0 to 2.0 and element 1.4 to 3.0, the piece runs from
                            // the 1.4 point to the segment end. On the next segment, 2.0 to 3.0,
                            // the whole segment is kept.
                            var mProrationBegin = 0d;

                            if (cBPct > fBpct && cBPct < fEpct)
                            {
                                mProrationBegin = fLen * SharedUtils.PercentOfSegment(fBpct, fEpct, cBPct);
                            }

                            var mProrationEnd = fLen;

                            if (cEPct < fEpct && cEPct > fBpct)
                            {
                                mProrationEnd = fLen * SharedUtils.PercentOfSegment(fBpct, fEpct, cEPct);
                            }

                            // The cut piece is copied into the list of pieces for this element.
                            var curSeg = fwSeg.GetSegment(mProrationBegin, mProrationEnd);

                            segs.Add((DRAROVEL_ShapeArc)(curSeg.CreateCopy()));

                            ctr++;
                            var newval = ctr * 100 / lastctr;

                            if (newval != oldval)
                            {
                                oldval = newval;
                                OnShapeCreatorStatusUpdated(oldval);
                            }
                        }

                        // The last element has no following ID change, so it is flushed here.
                        if (segs.Count > 1)
                        {
                            var line = TatukUtils.UnionArcs(segs);
                            var newSHP = curveLayer.AddShape(line);
                            newSHP.SetField("ID", lastElementID);
                            newSHP.SetField("CurveID", curCurveID);
                            newSHP.SetField("Label", lastMemo);
                        }

                        OnShapeCreatorStatusUpdated(-1);

                        OnShapeCreatorStatusUpdated("Saving multi-segment shapes");

                        // This pass has no periodic SaveData, so everything is saved here.
                        curveLayer.SaveAll();
                        curveLayer.BusyEvent -= Viewer_Busy;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown creating " + logContext + "." + Environment.NewLine + "Failed for Curve ID: " + curID, ex);
            }
        }

        /// <summary>
        /// Places a point for every point pavement marking at its MP along its segment, after
        /// BuiltinMapLayer.CreateDBLayer.
        /// </summary>
        public void CreatePointPMarkShapes()
        {
            var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.PointPavementMarking);
            BuiltinMapLayer.CreateDBLayer(layerName);

            using var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
            {
                using (var pMarkLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
                {
                    // No missing-shape filter, so every marking whose MarkType has a row in
                    // dbo.PMark_PointType is placed.
                    var query =
                        @"SELECT shp.UID, p.ID, p.MP, p.MarkType, z.Description AS Label 
   FROM dbo.PMark_Point p INNER JOIN RSUser.TTK_FWSeg_FEA shp ON p.FWSegID=shp.ID 
   INNER JOIN dbo.PMark_PointType z ON p.MarkType=z.Code 
   ORDER BY shp.UID, p.MP";

                    using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);

                    if (dt.Rows.Count == 0)
                        return;

                    var i = 0;
                    var lastctr = dt.Rows.Count;
                    var pctDone = 0;

                    var src = (DRAROVEL_LayerVector)fwSegLayer;
                    var dest = (DRAROVEL_LayerVector)pMarkLayer;
                    dest.BusyEvent += Viewer_Busy;

                    var lastMp = -1d;

                    var bPct = 0d;
                    var ePct = 0d;
                    DRAROVEL_Point pt = default;

                    // Segments with markings. The scan below visits every segment shape but works
                    // only on these.
                    var fwsegUIDs = dt.AsEnumerable().Select(r => (int)r["UID"]).Distinct().ToList();

                    using (DRAROVEL_LayerVectorEnumerator leum = src.Loop().GetEnumerator())
                    {
                        while (leum.MoveNext())
                        {
                            var shp = (DRAROVEL_Shape)leum.Current;
                            var uid = (int)shp.Uid;

                            if (fwsegUIDs.Contains(uid))
                            {
                                bPct = double.Parse(shp.GetField("Bmp").ToString());
                                ePct = double.Parse(shp.GetField("Emp").ToString());

                                var rows = dt.Select("UID=" + uid);
                                lastMp = -1;

                                foreach (var r in rows)
                                {
                                    var id = (int)r["ID"];
                                    var label = r["Label"].ToSafeString();
                                    var markType = (int)r["MarkType"];
                                    var mp = double.Parse(r["MP"]
                                                              .ToString());

                                    // Markings at the same MP on one segment share a point.
                                    if (mp != lastMp)
                                    {
                                        lastMp = mp;
                                        var epct = (mp - bPct) / (ePct - bPct);
                                        if (epct > 1)
                                            epct = 1;
                                        pt = ((DRAROVEL_ShapeArc)shp).GetPointOnLine(epct * shp.Length());
                                    }

                                    var newShp = dest.CreateShape(DRAROVEL_ShapeType.Point);
                                    newShp.Lock(DRAROVEL_Lock.Extent);
                                    newShp.AddPart();
                                    newShp.AddPoint(pt);
                                    newShp.Unlock();

                                    // Only the ID is written to the shape.
                                    newShp.SetField("ID", id);

                                    i++;
                                    var newval = i * 100 / lastctr;

                                    if (newval != pctDone)
                                    {
                                        pctDone = newval;
                                        OnShapeCreatorStatusUpdated(pctDone);
                                    }

                                    if (i % 10000 == 0)
                                    {
                                        dest.SaveData();
                                    }
                                }
                            }
                        }
                    }

                    OnShapeCreatorStatusUpdated(-1);

                    OnShapeCreatorStatusUpdated("saving Point PMark shapes");

                    dest.SaveAll();
                    dest.BusyEvent -= Viewer_Busy;
                }
            }
        }

        /// <summary>
        /// Draws every sidewalk as a line offset 5 to one side of its segment between its BMP and
        /// EMP, after BuiltinMapLayer.CreateDBLayer. The label is Left or Right.
        /// </summary>
        public void CreateSidewalkShapes()
        {
            var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Sidewalk);
            BuiltinMapLayer.CreateDBLayer(layerName);

            using var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
            using (var sidewalkLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
            {
                // Every sidewalk, with no missing-shape filter, ordered by segment and BMP.
                var query =
                    "SELECT shp.UID, s.ID, s.BMP, s.EMP, s.Side FROM dbo.Sidewalk s INNER JOIN RSUser.TTK_FWSeg_FEA shp ON s.FWSegID=shp.ID ORDER BY shp.UID, s.BMP";

                using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);

                if (dt.Rows.Count == 0)
                    return;

                var i = 0;
                var lastctr = dt.Rows.Count;
                var pctDone = 0;

                var fwBpct = 0d;
                var fwEpct = 0d;

                var src = (DRAROVEL_LayerVector)fwSegLayer;
                var dest = (DRAROVEL_LayerVector)sidewalkLayer;
                dest.BusyEvent += Viewer_Busy;

                var fwsegUIDs = dt.AsEnumerable().Select(r => (int)r["UID"]).Distinct().ToList();

                using (DRAROVEL_LayerVectorEnumerator leum = src.Loop().GetEnumerator())
                {
                    while (leum.MoveNext())
                    {
                        var shp = (DRAROVEL_Shape)leum.Current;
                        var uid = (int)shp.Uid;

                        if (fwsegUIDs.Contains(uid))
                        {
                            fwBpct = double.Parse(shp.GetField("Bmp").ToString());
                            fwEpct = double.Parse(shp.GetField("Emp").ToString());

                            var rows = dt.Select("UID=" + uid);

                            foreach (var r in rows)
                            {
                                var id = (int)r["ID"];
                                var bmp = double.Parse(r["BMP"]
                                                           .ToString());
                                var emp = double.Parse(r["EMP"]
                                                           .ToString());
                                var side = short.Parse(r["Side"]
                                                           .ToString());
                                // Any side other than SideOfStreetOffset.Left is labelled Right.
                                var label = side != (int)SideOfStreetOffset.Left ? "Right" : "Left";
                                var fw = (DRAROVEL_ShapeArc)src.GetShape((int)r["UID"]);
                                // First cut: from the sidewalk's BMP to the end of the segment.
                                var pct = SharedUtils.PercentOfSegment(fwBpct, fwEpct, bmp) * fw.Length();
                                var segment = fw.GetSegment(pct);
                                // Second cut: BMP to EMP as a fraction of BMP to the segment's
                                // Emp, times the remaining length.
                                pct = SharedUtils.PercentOfSegment(bmp, fwEpct, emp) * segment.Length();
                                var cut = segment.GetSegment(0, pct);
                                DRAROVEL_ShapeArc aChain = null;
                                DRAROVEL_ShapeArc aChainREV = null;
                                DRAROVEL_ShapeArc newShp = null;
                                // Offset width 5 for both parallel lines.
                                TatukUtils.CreateOffsetLines(cut, 5, out aChain, out aChainREV);

                                // A side of 0 or below takes aChainREV and anything above takes
                                // aChain. The label uses a different test, against
                                // SideOfStreetOffset.Left.
                                if (side <= 0)
                                    newShp = (DRAROVEL_ShapeArc)(aChainREV.CreateCopy());
                                else
                                    newShp = (DRAROVEL_ShapeArc)(aChain.CreateCopy());

                                var newFea = dest.AddShape(newShp);
                                newFea.SetField("ID", id);
                                newFea.SetField("Label", label);

                                i++;
                                var newval = i * 100 / lastctr;

                                if (newval != pctDone)
                                {
                                    pctDone = newval;
                                    OnShapeCreatorStatusUpdated(pctDone);
                                }

                                // Flushes every 1000 shapes, more often than the other methods.
                                if (i % 1000 == 0)
                                {
                                    dest.SaveData();
                                }
                            }
                        }
                    }
                }

                OnShapeCreatorStatusUpdated(-1);

                OnShapeCreatorStatusUpdated("saving sidewalk shapes");

                dest.SaveAll();
                dest.BusyEvent -= Viewer_Busy;
            }
        }

        /// <summary>
        /// Places a point for each sign support lacking a feature: left of, on, or right of its
        /// segment, labelled with the MMUTCD codes of its signs. A filled fwSegIDs table first
        /// deletes shapes for supports on those segments. A null or empty one takes the full-layer
        /// branch.
        /// </summary>
        public void CreateSupportShapes(DataTable fwSegIDs)
        {
            var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Sign);

            // Same delete-then-rebuild flow as CreateCulvertShapes, against the sign tables.
            if (fwSegIDs == null || fwSegIDs.Rows.Count == 0)
                BuiltinMapLayer.CreateDBLayer(layerName);
            else
            {
                using (var conn = new SqlConnection(((SqlServerConnectionInfo) CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    using (var trans = conn.BeginTransaction())
                    {
                        var sql = "CREATE TABLE #fwSegs (FWSegID INT NOT NULL PRIMARY KEY)";
                        DALUtils.Inline.ExecuteNonQuery(trans, sql);

                        var bulkCopy = new SqlBulkCopy(trans.Connection, SqlBulkCopyOptions.TableLock, trans);
                        bulkCopy.BatchSize = 500;
                        bulkCopy.DestinationTableName = "#fwSegs";
                        bulkCopy.WriteToServer(fwSegIDs);

                        //delete features and geometry
                        sql = @"DELETE geo FROM RSUser.TTK_Sign_GEO geo INNER JOIN RSUser.TTK_Sign_FEA shp ON geo.UID=shp.UID INNER JOIN dbo.SIGN_Support s ON shp.ID=s.ID INNER JOIN #fwSegs f ON s.FWSegID=f.FWSegID";
                        DALUtils.Inline.ExecuteNonQuery(trans, sql);

                        sql = @"DELETE shp FROM RSUser.TTK_Sign_FEA shp INNER JOIN dbo.SIGN_Support s ON shp.ID=s.ID INNER JOIN #fwSegs f ON s.FWSegID=f.FWSegID";
                        DALUtils.Inline.ExecuteNonQuery(trans, sql);

                        trans.Commit();
                    }

                    conn.Close();
                }
            }

            using var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));

            using (var supportLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
            {
                // #codes holds, for each SupportID, the MMUTCD codes of its signs joined with
                // commas. FOR XML PATH builds ,A,B and STUFF drops the first character to give
                // A,B. The left join leaves the label null for supports with no signs.
                var query = @"CREATE TABLE #codes (ID INTEGER NOT NULL PRIMARY KEY, MUTCD varchar(max));
   INSERT INTO #codes 
   SELECT DISTINCT s.SupportID, stuff((SELECT CAST(',' + MMUTCD AS VARCHAR(MAX)) 
   FROM dbo.SIGN WHERE (SIGN.SupportID = s.SupportID) FOR XML PATH ('')), 1,1,'') as signsMUTCD FROM dbo.Sign s;
   SELECT shp.UID, s.ID, s.MP, s.RSside, #codes.MUTCD 
   FROM dbo.SIGN_Support s INNER JOIN RSUser.TTK_FWSeg_FEA shp ON s.FWSegID=shp.ID 
      LEFT JOIN #codes ON s.ID=#codes.ID 
      LEFT JOIN RSUser.TTK_Sign_FEA sShp ON s.ID=sShp.ID 
   WHERE sShp.ID IS NULL 
   ORDER BY shp.UID, s.MP";

                using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);

                if (dt.Rows.Count == 0)
                    return;

                var i = 0;
                var lastctr = dt.Rows.Count;
                var pctDone = 0;

                var lastMp = -1d;

                var bPct = 0d;
                var ePct = 0d;
                DRAROVEL_Point pt = default;
                DRAROVEL_Point leftPt = default;
                DRAROVEL_Point rightPt = default;

                var src = (DRAROVEL_LayerVector)fwSegLayer;
                var dest = (DRAROVEL_LayerVector)supportLayer;
                dest.BusyEvent += Viewer_Busy;

                // Segments that carry pending supports.
                var fwsegUIDs = dt.AsEnumerable().Select(r => (int)r["UID"]).Distinct().ToList();

                using (DRAROVEL_LayerVectorEnumerator leum = src.Loop().GetEnumerator())
                {
                    while (leum.MoveNext())
                    {
                        var shp = (DRAROVEL_Shape)leum.Current;
                        var uid = (int)shp.Uid;

                        if (fwsegUIDs.Contains(uid))
                        {
                            bPct = double.Parse(shp.GetField("Bmp").ToString());
                            ePct = double.Parse(shp.GetField("Emp").ToString());

                            var rows = dt.Select("UID=" + uid);
                            lastMp = -1;

                            foreach (var r in rows)
                            {
                                var id = (int)r["ID"];
                                var label = r["MUTCD"].ToSafeString();
                                var mp = double.Parse(r["MP"]
                                                          .ToString());
                                var side = short.Parse(r["RSside"]
                                                           .ToString());

                                if (mp != lastMp)
                                {
                                    lastMp = mp;
                                    var epct = (mp - bPct) / (ePct - bPct);
                                    if (epct > 1)
                                        epct = 1;
                                    // Three candidate points are computed whenever the MP changes:
                                    // on the line, 5 to the left, and 5 to the right.
                                    pt = ((DRAROVEL_ShapeArc)shp).GetPointOnLine(epct * shp.Length());
                                    leftPt = ((DRAROVEL_ShapeArc)shp).GetPointOnLine(epct * shp.Length(), -5);
                                    rightPt = ((DRAROVEL_ShapeArc)shp).GetPointOnLine(epct * shp.Length(), 5);
                                }

                                var newShp = dest.CreateShape(DRAROVEL_ShapeType.Point);
                                newShp.Lock(DRAROVEL_Lock.Extent);
                                newShp.AddPart();

                                // side minus the Left value selects the point: 0 the left point, 1
                                // the centerline point, 2 the right point. Any other value adds no
                                // point, which leaves the shape with an empty part.
                                switch (side - (int)SideOfStreetOffset.Left)
                                {
                                    case 0:
                                        newShp.AddPoint(leftPt);
                                        break;
                                    case 1:
                                        newShp.AddPoint(pt);
                                        break;
                                    case 2:
                                        newShp.AddPoint(rightPt);
                                        break;
                                }

                                newShp.Unlock();

                                newShp.SetField("ID", id);
                                // Archived is set to 0 only when the layer has that field.
                                if (dest.FindField("Archived") >= 0)
                                    newShp.SetField("Archived", 0);
                                newShp.SetField("Label", label);

                                i++;
                                var newval = i * 100 / lastctr;

                                if (newval != pctDone)
                                {
                                    pctDone = newval;
                                    OnShapeCreatorStatusUpdated(pctDone);
                                }

                                if (i % 10000 == 0)
                                {
                                    dest.SaveData();
                                }
                            }
                        }
                    }
                }

                OnShapeCreatorStatusUpdated(-1);

                OnShapeCreatorStatusUpdated("saving support shapes");

                dest.SaveAll();
                dest.BusyEvent -= Viewer_Busy;
            }
        }

        /// <summary>
        /// Empty table: takes the full-layer branch.
        /// </summary>
        public void CreateSupportShapes()
        {
            CreateSupportShapes(new DataTable());
        }

        /// <summary>
        /// Instance version of the static list wrapper, so progress reaches this instance's
        /// subscribers.
        /// </summary>
        public void CreateSupportShapes(List<int> fwSegIDs)
        {
            var dt = new DataTable();
            dt.Columns.Add(new DataColumn("FWSegID", typeof(int)));

            foreach (var id in fwSegIDs)
            {
                var dr = dt.NewRow();
                dr["FWSegID"] = id;
                dt.Rows.Add(dr);
            }

            CreateSupportShapes(dt);
        }

        /// <summary>
        /// Places a point for each traffic count station lacking a feature, labelled with
        /// UserStationID. With partial false, the layer first goes through
        /// BuiltinMapLayer.CreateDBLayer. With partial true, the layer is used as it is and only
        /// missing stations are added.
        /// </summary>
        public void CreateTrafficCountShapes(bool partial)
        {
            var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.TrafficCount);

            if (!partial)
            {
                BuiltinMapLayer.CreateDBLayer(layerName);
            }
            using var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
            {
                using (var trafficCountLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
                {
                    // Only stations with no feature row. Ordering by UID and MP lets stations at
                    // the same MP share a point.
                    var query = @"SELECT shp.UID, t.ID, t.MP, t.UserStationID AS Label 
FROM dbo.TCOUNT_Station t INNER JOIN RSUser.TTK_FWSeg_FEA shp ON t.FWSegID=shp.ID 
   LEFT JOIN RSUser.TTK_TrafficCount_FEA tcShp ON t.ID=tcShp.ID WHERE tcShp.ID IS NULL
ORDER BY shp.UID, t.MP";

                    using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);

                    if (dt.Rows.Count == 0)
                        return;

                    var i = 0;
                    var lastctr = dt.Rows.Count;
                    var pctDone = 0;

                    var lastMp = -1d;

                    var bPct = 0d;
                    var ePct = 0d;
                    DRAROVEL_Point pt = default;

                    var src = (DRAROVEL_LayerVector)fwSegLayer;
                    var dest = (DRAROVEL_LayerVector)trafficCountLayer;
                    dest.BusyEvent += Viewer_Busy;

                    var fwsegUIDs = dt.AsEnumerable().Select(r => (int)r["UID"]).Distinct().ToList();

                    using (DRAROVEL_LayerVectorEnumerator leum = src.Loop().GetEnumerator())
                    {
                        while (leum.MoveNext())
                        {
                            var shp = (DRAROVEL_Shape)leum.Current;
                            var uid = (int)shp.Uid;

                            if (fwsegUIDs.Contains(uid))
                            {
                                bPct = double.Parse(shp.GetField("Bmp").ToString());
                                ePct = double.Parse(shp.GetField("Emp").ToString());

                                var rows = dt.Select("UID=" + uid);

                                lastMp = -1;

                                foreach (var r in rows)
                                {
                                    var id = (int)r["ID"];
                                    var label = r["Label"].ToSafeString();
                                    var mp = double.Parse(r["MP"]
                                                              .ToString());

                                    // Stations at the same MP on one segment share the point of
                                    // the first.
                                    if (mp != lastMp)
                                    {
                                        lastMp = mp;
                                        var epct = (mp - bPct) / (ePct - bPct);
                                        if (epct > 1)
                                            epct = 1;
                                        pt = ((DRAROVEL_ShapeArc)shp).GetPointOnLine(epct * shp.Length());
                                    }

                                    var newShp = dest.CreateShape(DRAROVEL_ShapeType.Point);
                                    newShp.Lock(DRAROVEL_Lock.Extent);
                                    newShp.AddPart();
                                    newShp.AddPoint(pt);
                                    newShp.Unlock();

                                    newShp.SetField("ID", id);
                                    newShp.SetField("Label", label);

                                    i++;
                                    var newval = i * 100 / lastctr;

                                    if (newval != pctDone)
                                    {
                                        pctDone = newval;
                                        OnShapeCreatorStatusUpdated(pctDone);
                                    }

                                    if (i % 10000 == 0)
                                    {
                                        dest.SaveData();
                                    }
                                }
                            }
                        }
                    }

                    OnShapeCreatorStatusUpdated(-1);

                    OnShapeCreatorStatusUpdated("saving traffic count shapes");

                    // Saves everything not flushed by the 10000-shape SaveData calls.
                    dest.SaveAll();
                    dest.BusyEvent -= Viewer_Busy;
                }
            }
        }

        /// <summary>
        /// Runs the non-partial build.
        /// </summary>
        public void CreateTrafficCountShapes()
        {
            CreateTrafficCountShapes(false);
        }

        /// <summary>
        /// Places a point for every signal location at its MP on its segment, after
        /// BuiltinMapLayer.CreateDBLayer, labelled with LocationInfo.
        /// </summary>
        public void CreateTrafficSignalShapes()
        {
            var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.TrafficSignal);
            BuiltinMapLayer.CreateDBLayer(layerName);

            using var fwSegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
            {
                using (var trafficSignalLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName))
                {
                    // No missing-shape filter here, so all locations are placed.
                    var query =
                        "SELECT shp.UID, sl.ID AS ID, sl.MP AS MP, sl.LocationInfo AS Label FROM dbo.SIGNAL_Location sl INNER JOIN RSUser.TTK_FWSeg_FEA shp ON sl.FWSegID=shp.ID ORDER BY shp.UID, sl.MP";

                    using var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);

                    if (dt.Rows.Count == 0)
                        return;

                    var i = 0;
                    var lastctr = dt.Rows.Count;
                    var pctDone = 0;

                    var lastMp = -1d;

                    var bPct = 0d;
                    var ePct = 0d;
                    DRAROVEL_Point pt = default;

                    var src = (DRAROVEL_LayerVector)fwSegLayer;
                    var dest = (DRAROVEL_LayerVector)trafficSignalLayer;
                    dest.BusyEvent += Viewer_Busy;

                    var fwsegUIDs = dt.AsEnumerable().Select(r => (int)r["UID"]).Distinct().ToList();

                    using (DRAROVEL_LayerVectorEnumerator leum = src.Loop().GetEnumerator())
                    {
                        while (leum.MoveNext())
                        {
                            var shp = (DRAROVEL_Shape)leum.Current;
                            var uid = (int)shp.Uid;

                            if (fwsegUIDs.Contains(uid))
                            {
                                bPct = double.Parse(shp.GetField("Bmp").ToString());
                                ePct = double.Parse(shp.GetField("Emp").ToString());

                                var rows = dt.Select("UID=" + uid);

                                lastMp = -1;

                                foreach (var r in rows)
                                {
                                    var id = (int)r["ID"];
                                    var label = r["Label"].ToSafeString();
                                    var mp = double.Parse(r["MP"]
                                                              .ToString());

                                    // Locations at the same MP share the point of the first.
                                    if (mp != lastMp)
                                    {
                                        lastMp = mp;
                                        var epct = (mp - bPct) / (ePct - bPct);
                                        if (epct > 1)
                                            epct = 1;
                                        pt = ((DRAROVEL_ShapeArc)shp).GetPointOnLine(epct * shp.Length());
                                    }

                                    var newShp = dest.CreateShape(DRAROVEL_ShapeType.Point);
                                    newShp.Lock(DRAROVEL_Lock.Extent);
                                    newShp.AddPart();
                                    newShp.AddPoint(pt);
                                    newShp.Unlock();

                                    newShp.SetField("ID", id);
                                    newShp.SetField("Label", label);

                                    i++;
                                    var newval = i * 100 / lastctr;

                                    if (newval != pctDone)
                                    {
                                        pctDone = newval;
                                        OnShapeCreatorStatusUpdated(pctDone);
                                    }

                                    if (i % 10000 == 0)
                                    {
                                        dest.SaveData();
                                    }
                                }
                            }
                        }
                    }

                    OnShapeCreatorStatusUpdated(-1);

                    OnShapeCreatorStatusUpdated("saving traffic signal shapes");

                    dest.SaveAll();
                    dest.BusyEvent -= Viewer_Busy;
                }
            }
        }

        /// <summary>
        /// Replaces bridge data from a distribution zip. It unzips the file, empties and reloads
        /// the three bridge tables in one transaction, then imports the bridge shapefile into the
        /// bridge layer.
        /// </summary>
        public void ImportBridgeData(DistributionFileInfo bridgeFileInfo)
        {
            // Fails before anything is touched when the zip is missing.
            if (!File.Exists(bridgeFileInfo.FullFileName))
                throw new CoreException("Bridge data does not exist for the current Roadsoft Distribution");

            // Fixed temp folder, which UnzipFiles empties before extracting.
            var tempFolder = Path.Combine(Path.GetTempPath(), "RoadsoftBridgeImport");

            UnzipFiles(bridgeFileInfo.FullFileName, tempFolder);

            var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Bridge);
            // The bridge layer goes through BuiltinMapLayer.CreateDBLayer before the shapefile
            // import.
            BuiltinMapLayer.CreateDBLayer(layerName);

            using (var conn = new SqlConnection(((SqlServerConnectionInfo) CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();

                using (var trans = conn.BeginTransaction())
                {
                    // TRUNCATE runs inside the transaction, so a failure during the text imports
                    // rolls the tables back to their previous contents.
                    var sql = @"TRUNCATE TABLE dbo.Bridge_Data;
TRUNCATE TABLE dbo.Bridge_Inspections;
TRUNCATE TABLE dbo.Bridge;";

                    DALUtils.Inline.ExecuteNonQuery(trans, sql);

                    // Loads the text files and applies the text fixes on the same transaction.
                    ImportBridgeData_ImportTextFiles(trans, tempFolder);

                    trans.Commit();
                }

                conn.Close();
            }

            // The shapefile import runs after the commit, outside the transaction.
            ImportBridgeData_ImportShapefile(tempFolder);

            try
            {
                // Leftover files do not fail the import; the error is only traced.
                SharedUtils.EmptyFolder(tempFolder);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") emptying temp folder: " + ex.ToHumanReadableString(),
                                typeof(ShapeCreator).Name);
            }
        }

        /// <summary>
        /// Imports Bridge.shp from the temp folder into the bridge layer. The file layer is removed
        /// from the map even when the import fails.
        /// </summary>
        private void ImportBridgeData_ImportShapefile(string tempFolder)
        {
            var shpFileName = Path.Combine(tempFolder, "Bridge.shp");

            using (var fileLayer = FileMapLayer.Load(shpFileName))
            {
                using (var destinationLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Bridge)))
                {
                    try
                    {
                        OnShapeCreatorStatusUpdated("Loading Bridge Shapes");
                        MapLayer.ImportLayer(fileLayer, destinationLayer, true);
                    }
                    catch (Exception ex)
                    {
                        throw new CoreException("Exception Importing Bridge Layer: " + shpFileName, ex);
                    }
                    finally
                    {
                        fileLayer.RemoveLayerFromMap();
                    }
                }
            }
        }

        /// <summary>
        /// Bulk-loads Bridge.txt, Bridge_Data.txt and Bridge_Inspections.txt into their tables on
        /// the given transaction. It then turns the &amp;Pound; token in inspection comment columns
        /// into line breaks and fills DeckArea.
        /// </summary>
        private void ImportBridgeData_ImportTextFiles(SqlTransaction trans, string tempFolder)
        {
            var importer = new BulkFileImporter();

            // Forwards importer progress. A non-zero PctDone, including -1, goes out as a
            // percentage; a PctDone of 0 sends the status text instead.
            importer.BulkFileImporterStatusUpdated += delegate(object sender, BulkFileImporterEventArgs e)
            {
                if (e.PctDone > 0 || e.PctDone < 0)
                {
                    OnShapeCreatorStatusUpdated(e.PctDone);
                }
                else
                {
                    OnShapeCreatorStatusUpdated(e.Status);
                }
            };

            OnShapeCreatorStatusUpdated("loading Bridge data");
            importer.Import(trans, Path.Combine(tempFolder, "Bridge.txt"), "dbo.Bridge", true);

            OnShapeCreatorStatusUpdated("loading Inventory data");
            importer.Import(trans, Path.Combine(tempFolder, "Bridge_Data.txt"), "dbo.Bridge_Data", true);

            OnShapeCreatorStatusUpdated("loading Inspection data");
            importer.Import(trans, Path.Combine(tempFolder, "Bridge_Inspections.txt"), "dbo.Bridge_Inspections", true);

            // Each statement replaces every &Pound; in one column with CR LF, touching only rows
            // that contain it.
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET Notes=REPLACE(Notes,'&Pound;',char(13)+char(10)) WHERE Notes LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET SurfaceRatingComments=REPLACE(SurfaceRatingComments,'&Pound;',char(13)+char(10)) WHERE SurfaceRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET DeckratingComments=REPLACE(DeckratingComments,'&Pound;',char(13)+char(10)) WHERE DeckratingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET ExpansionJointsRatingComments=REPLACE(ExpansionJointsRatingComments,'&Pound;',char(13)+char(10)) WHERE ExpansionJointsRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET OtherJointsRatingComments=REPLACE(OtherJointsRatingComments,'&Pound;',char(13)+char(10)) WHERE OtherJointsRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET RailingsRatingComments=REPLACE(RailingsRatingComments,'&Pound;',char(13)+char(10)) WHERE RailingsRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET SidewalkCurbRatingComments=REPLACE(SidewalkCurbRatingComments,'&Pound;',char(13)+char(10)) WHERE SidewalkCurbRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET DeckBottomSurfaceRatingComments=REPLACE(DeckBottomSurfaceRatingComments,'&Pound;',char(13)+char(10)) WHERE DeckBottomSurfaceRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET DrainageComments=REPLACE(DrainageComments,'&Pound;',char(13)+char(10)) WHERE DrainageComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET ChannelRatingComments=REPLACE(ChannelRatingComments,'&Pound;',char(13)+char(10)) WHERE ChannelRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET ScourRatingComments=REPLACE(ScourRatingComments,'&Pound;',char(13)+char(10)) WHERE ScourRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET StringerRatingComments=REPLACE(StringerRatingComments,'&Pound;',char(13)+char(10)) WHERE StringerRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET PaintRatingComments=REPLACE(PaintRatingComments,'&Pound;',char(13)+char(10)) WHERE PaintRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET SectionLossRatingComments=REPLACE(SectionLossRatingComments,'&Pound;',char(13)+char(10)) WHERE SectionLossRatingComments LIKE '%&Pound;%'");

            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET BearingsRatingComments=REPLACE(BearingsRatingComments,'&Pound;',char(13)+char(10)) WHERE BearingsRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET AbutmentsRatingComments=REPLACE(AbutmentsRatingComments,'&Pound;',char(13)+char(10)) WHERE AbutmentsRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET PiersRatingComments=REPLACE(PiersRatingComments,'&Pound;',char(13)+char(10)) WHERE PiersRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET SlopeProtectionRatingComments=REPLACE(SlopeProtectionRatingComments,'&Pound;',char(13)+char(10)) WHERE SlopeProtectionRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET ApproachPavementRatingComments=REPLACE(ApproachPavementRatingComments,'&Pound;',char(13)+char(10)) WHERE ApproachPavementRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET ApproachShldrSWRatingComments=REPLACE(ApproachShldrSWRatingComments,'&Pound;',char(13)+char(10)) WHERE ApproachShldrSWRatingComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET ApproachSlopesComments=REPLACE(ApproachSlopesComments,'&Pound;',char(13)+char(10)) WHERE ApproachSlopesComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET UtilitiesComments=REPLACE(UtilitiesComments,'&Pound;',char(13)+char(10)) WHERE UtilitiesComments LIKE '%&Pound;%'");
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Bridge_Inspections SET DrainageCulvertsComments=REPLACE(DrainageCulvertsComments,'&Pound;',char(13)+char(10)) WHERE DrainageCulvertsComments LIKE '%&Pound;%'");

            // DeckArea is StructureLength times DeckWidth, with nulls as 0, rounded to 2 decimals.
            // Rows still at 0 are recomputed with RoadWidth. Length 30.5 with no DeckWidth and
            // RoadWidth 8 gives 0, then 244.00.
            var sql =
                @"UPDATE dbo.Bridge_Data SET DeckArea=CAST(ROUND(ISNULL([StructureLength],0) * ISNULL(DeckWidth,0),2) AS DECIMAL(10,2));

UPDATE dbo.Bridge_Data SET DeckArea=CAST(ROUND(ISNULL([StructureLength],0) * ISNULL(RoadWidth,0),2) AS DECIMAL(10,2))
WHERE DeckArea=0;";

            DALUtils.Inline.ExecuteNonQuery(trans, sql, 2 * 60);
        }

        /// <summary>
        /// Asks the user which crash years to load and imports them. Returns false when the dialog
        /// is cancelled or no new year is chosen.
        /// </summary>
        public bool ImportCrashData(DistributionFileInfo crashFileInfo, Form hostingForm)
        {
            var dataExisted = false;
            var badFiles = new List<string>();

            using (var dt = new DataTable())
            {
                dt.Columns.Add(new DataColumn("CrashYear", typeof(Int32)));
                dt.Columns.Add(new DataColumn("Import", typeof(Boolean)));
                dt.Columns.Add(new DataColumn("DataPresent", typeof(Boolean)));
                dt.Columns.Add(new DataColumn("Filename", typeof(string)));

                // Fills dt with one row per crash zip found and shows the selection grid.
                if (ImportCrashData_GetYearsToImport(dt, crashFileInfo.FullFileName, hostingForm) == DialogResult.Cancel)
                    return false;

                foreach (DataRow dr in dt.Rows)
                {
                    var dbval = (bool)dr["DataPresent"];

                    // Only years marked for import whose data is not yet loaded are passed on. An
                    // already loaded year is not reimported even if ticked.
                    if ((bool)dr["Import"] && !dbval)
                        badFiles.Add(dr["Filename"]
                                         .ToString());

                    // dataExisted records that some year was already loaded, and is passed as the
                    // second argument.
                    if (dbval)
                        dataExisted = true;
                }
            }

            if (badFiles.Count == 0)
                return false;

            // Runs the import for the chosen zip files.
            return ImportCrashData(badFiles, dataExisted);
        }

        /// <summary>
        /// Imports each crash zip in its own transaction. A further transaction then restores user
        /// edits, assigns road segments and normalises codes. Finally crash shapes are placed with
        /// CreateCrashShapes.
        /// </summary>
        public bool ImportCrashData(List<string> crashFileList, bool needToReorderCrashes)
        {
            var tempFolder = Path.Combine(Path.GetTempPath(), "RoadsoftCrashImport");
            var importer = new BulkFileImporter();
            // Reused below to hold the code-normalising SQL.
            var curFile = string.Empty;

            foreach (var crashZip in crashFileList)
            {
                // UnzipFiles empties the folder first, so each zip's files are handled on their
                // own.
                UnzipFiles(crashZip, tempFolder);

                // First throws when no file matches, so a zip without a Crash_FW or Crash_Animal
                // text file fails the import.
                var textFile = Directory.GetFiles(tempFolder, "Crash_FW*.txt")
                                        .First();
                var animalTextFile = Directory.GetFiles(tempFolder, "Crash_Animal*.txt")
                                              .First();
                // The year is the last four characters of the zip's name, so Crash_2019.zip gives
                // 2019.
                var year = Path.GetFileNameWithoutExtension(crashZip);
                year = year.Substring(year.Length - 4);

                // FirstOrDefault yields null when the zip has no .int file, and that value is
                // passed to the importer as it is.
                var intsFile = Directory.GetFiles(tempFolder, "*.int")
                                        .FirstOrDefault();

                OnShapeCreatorStatusUpdated("Loading data for crash year: " + year);

                // One connection and transaction per zip. A failure rolls back only that year;
                // years before it stay committed.
                using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    using (var trans = conn.BeginTransaction())
                    {
                        // Both tab-delimited files load into dbo.CRASH.
                        importer.Import(trans, textFile, "\t", "dbo.CRASH", true);
                        importer.Import(trans, animalTextFile, "\t", "dbo.CRASH", true);
                        importer.Import(trans, intsFile, "dbo.Crash_Intersections", true);

                        var sqlShapeFile = Directory.GetFiles(tempFolder, "*.sql")
                                                    .First();
                        // Runs the zip's SQL shape script in the same transaction, batch by batch.
                        ImportCrashData_BuildShapesFromSql(sqlShapeFile, year, trans);

                        trans.Commit();
                    }

                    conn.Close();
                }
            }

            // Post-processing runs once, after all years are committed.
            using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();

                using (var trans = conn.BeginTransaction())
                {
                    //Restore crash edits done by the user before.
                    OnShapeCreatorStatusUpdated("Restoring user edited crashes");
                    DALUtils.Procs.ExecuteNonQuery(trans, "dbo.CRASH_RestoreUserEditedCrashes", 60 * 60, "@MinYear", 2016);

                    //Associate crash to a valid road segment.
                    OnShapeCreatorStatusUpdated("Locating Edited Crashes to Road Segments");
                    DALUtils.Procs.ExecuteNonQuery(trans, "dbo.IMPORTCRASH_UpdateFWSeg", 60 * 60);

                    // Crashes that have a PRNo but no segment are marked with ImportCode E. Then
                    // null codes become empty strings.
                    var sql = @"UPDATE dbo.CRASH SET ImportCode = 'E' WHERE (FWSegID = 0 OR FWSegID IS Null) and PRNo > 0";
                    DALUtils.Inline.ExecuteNonQuery(trans, sql, 60 * 60);

                    sql = @"UPDATE dbo.CRASH SET ImportCode='' WHERE ImportCode IS NULL";
                    DALUtils.Inline.ExecuteNonQuery(trans, sql, 60 * 60);

                    // Replaces 0 with 99 or 9 in the listed columns.
                    curFile = @"UPDATE dbo.Crash SET WorkZoneWrkrsPrsnt=99 WHERE WorkZoneWrkrsPrsnt=0;
UPDATE dbo.Crash SET WorkZoneLoc=99 WHERE WorkZoneLoc=0;
UPDATE dbo.Crash SET Drugs=9 WHERE Drugs=0;
UPDATE dbo.Crash SET CntrbCircumstance1=99 WHERE CntrbCircumstance1=0;
UPDATE dbo.Crash SET CntrbCircumstance2=99 WHERE CntrbCircumstance2=0;
UPDATE dbo.Crash SET D1Drug=9 WHERE D1Drug=0;
UPDATE dbo.Crash SET D1DistractedBy=99 WHERE D1DistractedBy=0;
UPDATE dbo.Crash SET D2Drug=9 WHERE D2Drug=0;
UPDATE dbo.Crash SET D2DistractedBy=99 WHERE D2DistractedBy=0;
UPDATE dbo.Crash SET D3Drug=9 WHERE D3Drug=0;
UPDATE dbo.Crash SET D3DistractedBy=99 WHERE D3DistractedBy=0;
UPDATE dbo.Crash SET TSC=99 WHERE TSC=0;";
                    DALUtils.Inline.ExecuteNonQuery(trans, curFile, 60 * 10);

                    trans.Commit();
                }

                conn.Close();
            }

            // Shapes are placed after the post-processing commit, so the crash query sees the
            // segment assignments.
            CreateCrashShapes();

            try
            {
                SharedUtils.EmptyFolder(tempFolder);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") emptying temp folder: " + ex.ToHumanReadableString(),
                                typeof(ShapeCreator).Name);
            }

            return true;
        }

        /// <summary>
        /// Executes a SQL script as separate batches on the transaction. Lines are collected until
        /// a line that is exactly --BATCH--, which runs the collected text and starts a new batch.
        /// Text after the last marker runs at the end.
        /// </summary>
        private void ImportCrashData_BuildShapesFromSql(string crashSqlShapeFile, string year, SqlTransaction trans)
        {
            OnShapeCreatorStatusUpdated("Loading shapes for crash year: " + year);

            var lastpct = -1;
            var sb = new StringBuilder();

            var fi = new FileInfo(crashSqlShapeFile);
            var pos = 0L;
            var size = fi.Length;

            using (var stream = new StreamReader(crashSqlShapeFile))
            {
                var line = "";

                while ((line = stream.ReadLine()) != null)
                {
                    // Progress assumes one byte per character plus two for CR LF. A 98-character
                    // line in a 1000-byte file advances pos to 100, which is 10 percent.
                    pos += (line.Length + 2);

                    // Marker lines are not sent to the server, and a marker right after another
                    // runs nothing.
                    if (line == "--BATCH--")
                    {
                        if (sb.Length > 0)
                        {
                            DALUtils.Inline.ExecuteNonQuery(trans, sb.ToString(), 60 * 60);
                        }

                        sb.Clear();
                    }
                    else
                    {
                        sb.AppendLine(line);
                    }

                    // Percentage of the file read, reported when it changes.
                    var newpct = (int)(pos * 100 / size);

                    if (newpct != lastpct)
                    {
                        OnShapeCreatorStatusUpdated(newpct);
                        lastpct = newpct;
                    }
                }
            }

            // Runs the trailing batch, if any text remains after the last marker.
            if (sb.Length > 0)
            {
                DALUtils.Inline.ExecuteNonQuery(trans, sb.ToString(), 60 * 60);
            }
        }

        /// <summary>
        /// Lists the crash zips matching crashDataPath and marks which years are already loaded. It
        /// then shows an editable grid, through the hosting form, where the user ticks the years to
        /// import.
        /// </summary>
        private DialogResult ImportCrashData_GetYearsToImport(DataTable crashYearsTable, string crashDataPath, Form hostingForm)
        {
            var res = DialogResult.Cancel;

            // Years already loaded in the database.
            var loadedYears = CoreDBUtils.GetCrashYearsLoaded();

            // The file-name part of crashDataPath is used as a search pattern in its folder, so a
            // wildcard there matches every year's zip.
            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(crashDataPath), Path.GetFileName(crashDataPath), SearchOption.TopDirectoryOnly))
            {
                var fname = Path.GetFileNameWithoutExtension(file);
                var year = 0;
                // Files whose name does not end in four digits are skipped.
                if (int.TryParse(fname.Substring(fname.Length - 4, 4), out year))
                {
                    var dr = crashYearsTable.NewRow();
                    dr["CrashYear"] = year;
                    // New years are ticked by default. Loaded years are unticked and flagged as
                    // present.
                    dr["Import"] = !loadedYears.Contains(year);
                    dr["DataPresent"] = loadedYears.Contains(year);
                    dr["Filename"] = file;
                    crashYearsTable.Rows.Add(dr);
                }
            }

            // Sets up the grid when it initialises. It is made editable, with a context menu to
            // tick all years, none, or the last five. Once data is bound, the year and present
            // columns become read-only and the file name is hidden.
            GridFormInitializeEventHandler gridHandler = e =>
            {
                var grid = e.Grid;
                grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                grid.ReadOnly = false;

                var cm = new ContextMenuStrip();
                cm.Items.Add("Select All")
                  .Click += delegate
                  {
                      using (var dt = (DataTable)grid.DataSource)
                      {
                          foreach (DataGridViewColumn col in grid.Columns)
                          {
                              // Only editable boolean columns are changed, which after binding
                              // leaves just Import.
                              if (col.ValueType != typeof(bool) || col.ReadOnly)
                                  continue;

                              foreach (DataRow dr in dt.Rows)
                              {
                                  dr[col.DataPropertyName] = true;
                              }
                          }
                      }
                  };
                cm.Items.Add("Select None")
                  .Click += delegate
                  {
                      using (var dt = (DataTable)grid.DataSource)
                      {
                          foreach (DataGridViewColumn col in grid.Columns)
                          {
                              if (col.ValueType != typeof(bool) || col.ReadOnly)
                                  continue;

                              foreach (DataRow dr in dt.Rows)
                              {
                                  dr[col.DataPropertyName] = false;
                              }
                          }
                      }
                  };
                // Clears the column, then ticks the last five rows of the table in their stored
                // order, which is the order the files were listed. The return ends the handler
                // after the first editable column.
                cm.Items.Add("Select Last 5 Years")
                  .Click += delegate
                  {
                      using (var dt = (DataTable)grid.DataSource)
                      {
                          foreach (DataGridViewColumn col in grid.Columns)
                          {
                              if (col.ValueType != typeof(bool) || col.ReadOnly)
                                  continue;

                              foreach (DataRow dr in dt.Rows)
                              {
                                  dr[col.DataPropertyName] = false;
                              }

                              var ct = 0;

                              // Walks from the last row upward; reaching the sixth row returns.
                              for (var i = dt.Rows.Count - 1; i >= 0; i--)
                              {
                                  ct++;
                                  if (ct > 5)
                                      return;

                                  dt.Rows[i][col.DataPropertyName] = true;
                              }
                          }
                      }
                  };
                grid.ContextMenuStrip = cm;

                // Column settings apply only once the grid is bound to data.
                if (e.GridDataBound)
                {
                    grid.Columns["CrashYear"]
                        .ReadOnly = true;
                    grid.Columns["DataPresent"]
                        .ReadOnly = true;
                    grid.Columns["Filename"]
                        .Visible = false;
                }

                // Marks the initialisation as handled by this handler.
                e.Handled = true;
            };

            // The grid is shown through hostingForm.DoOnUIThread. res keeps Cancel unless the
            // dialog call sets it.
            hostingForm.DoOnUIThread( () => { res = SelectListForm.ShowEditableGrid(crashYearsTable, hostingForm, "Import Crash Data", "Select the crash year(s) to import:", gridHandler); }, true);

            return res;
        }

        /// <summary>
        /// Loads a comma-separated crash text file into dbo.CRASH through a DataTable. Fields map
        /// by position to the listed columns, and rows are inserted in batches of 500 by a
        /// generated INSERT command. Errors report the line number reached.
        /// </summary>
        private void ImportCrashData_ImportTextFile(string crashTextFile, SqlTransaction transaction)
        {
            var curLine = 0;

            try
            {
                using (var adap = new SqlDataAdapter())
                {
                    adap.SelectCommand = transaction.Connection.CreateCommand();
                    adap.SelectCommand.CommandType = CommandType.Text;
                    adap.SelectCommand.Transaction = transaction;

                    // TOP 0 with ID=-1 returns no rows, only the columns, so the table gets
                    // exactly these columns in this order. Field n of each line goes to column n.
                    adap.SelectCommand.CommandText =
                        "SELECT TOP 0 Region, District, PRNo, MP, CtrlSec, CtrlMP, Trunkline, AreaType, AreaCode, WhereOnRd, fNonTraf, RouteClass, RouteNo, SpeedLimit, SpdLmtPosted, CountyNo, City, CrashYear, CrashMonth, CrashDay, CrashHour, [WeekDay], NoOfVeh, CrashType, CrashSever, GretInjSev, NoOfFatals, NoOfAInjur, NoOfBInjur, NoOfCInjur, NoInjured, NoOfUninj, NoOfOccup, Weather, Lighting, SurfCond, TrfCtrlDev, WorkZoneTyp, WorkZoneLnC, WorkZoneAct, fDrinking, fTruckBus, fSnwmobile, fEmergVeh, fOffRdVeh, fPedstrian, fBicycle, fFarmEquip, fDeer, fSchoolBus, fMotorCycl, fTrain, fHitAndRun, fFleeSit, PublicProp, V1Type, V1SpecCat, V1Use, V1Trailer, V1Defect, V1WstImpPt, V1Drivable, D1Age, D1Sex, D1Drinking, D1Conditn, D1Injuries, V1Directn, D1Intent, V1HarmEvt1, V1HarmEvt2, V1HarmEvt3, V1HarmEvt4, V1MostHarm, D1HazActn, D1Violator, V2Type, V2SpecCat, V2Use, V2Trailer, V2Defect, V2WstImpPt, V2Drivable, D2Age, D2Sex, D2Drinking, D2Conditn, D2Injuries, V2Directn, D2Intent, V2HarmEvt1, V2HarmEvt2, V2HarmEvt3, V2HarmEvt4, V2MostHarm, D2HazActn, D2Violator, V3Type, V3SpecCat, V3Use, V3Trailer, V3Defect, V3WstImpPt, V3Drivable, D3Age, D3Sex, D3Drinking, D3Conditn, D3Injuries, V3Directn, D3Intent, V3HarmEvt1, V3HarmEvt2, V3HarmEvt3, V3HarmEvt4, V3MostHarm, D3HazActn, D3Violator, PRName, Distance, Direction, IntName, UD10, SerNum, MSPCrashID, ORI, Lon, Lat, NFC, LaneDepart, IntRelated, YoungDriver, ElderlyDriver, ImageNumber FROM dbo.CRASH WHERE ID=-1";

                    using (var dt = new DataTable())
                    {
                        adap.Fill(dt);
                        // FillSchema adds column types and constraints from the table.
                        adap.FillSchema(dt, SchemaType.Mapped);

                        adap.UpdateBatchSize = 500;

                        using (var builder = new SqlCommandBuilder(adap))
                        {
                            // The command builder generates the INSERT from the select. It is
                            // attached to the transaction with a timeout of 10000.
                            var insCmd = builder.GetInsertCommand(true);
                            insCmd.Transaction = transaction;
                            insCmd.CommandTimeout = 10000;

                            adap.InsertCommand = insCmd;
                        }

                        var lines = PortableUtils.ReadWeirdTextFile(crashTextFile, Environment.NewLine, Encoding.Default);
                        var maxWork = lines.Count;
                        var delim = new string[] {","};

                        var lastpct = 0;

                        foreach (var line in lines)
                        {
                            curLine++;

                            if (line.Trim() == "")
                                continue;

                            // Split on commas with empty fields kept, so field positions stay
                            // aligned with the columns.
                            var ary = line.Split(delim, StringSplitOptions.None);

                            var dr = dt.NewRow();

                            for (var icol = 0; icol < ary.Length; icol++)
                            {
                                // For boolean columns, only the exact text 0 is false; any other
                                // text, even empty, is true.
                                if (dt.Columns[icol].DataType == typeof(bool))
                                {
                                    dr[icol] = !(ary[icol] == "0");
                                }
                                else if (dt.Columns[icol].DataType == typeof(int))
                                {
                                    // Blank integer fields are left unset. Other columns go
                                    // through Convert.ChangeType, which throws on bad text and
                                    // lands in the catch.
                                    if (!ary[icol].Trim()
                                                  .IsNullOrEmpty())
                                        dr[icol] = System.Convert.ChangeType(ary[icol].Trim(), dt.Columns[icol].DataType);
                                }
                                else
                                {
                                    dr[icol] = System.Convert.ChangeType(ary[icol], dt.Columns[icol].DataType);
                                }
                            }

                            var curpct = (curLine * 100) / maxWork;

                            if (curpct != lastpct)
                            {
                                lastpct = curpct;
                                OnShapeCreatorStatusUpdated(lastpct);

                                // For files over 10000 lines, the rows gathered so far are sent at
                                // 33, 66 and 99 percent, each once.
                                if (maxWork > 10000 && lastpct % 33 == 0 && lastpct != 100)
                                {
                                    Trace.WriteLine("Saving Crash data, i=" + curLine + " | " + lastpct + "%...",
                                                    typeof(ShapeCreator).Name + ":ImportTextFileToDatabase");
                                    adap.Update(dt);
                                }
                            }

                            // The row is added after the progress check, so an intermediate save
                            // holds rows up to the previous line.
                            dt.Rows.Add(dr);
                        }

                        Trace.WriteLine("Saving Crash data...", typeof(ShapeCreator).Name + ":ImportCrashData_ImportTextFile");
                        OnShapeCreatorStatusUpdated("Saving Crash data");
                        OnShapeCreatorStatusUpdated(-1);
                        // The final Update inserts the remaining added rows.
                        adap.Update(dt);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("Exception importing Crash text file: " + Path.GetFileName(crashTextFile) + Environment.NewLine + "Bad Line#" + curLine, ex);
            }
        }

        /// <summary>
        /// For every crash year that has crashes without intersection rows, links those crashes to
        /// intersections on the same PRNo. The MP difference is scaled by 5280, and only pairs
        /// within 500 are linked.
        /// </summary>
        public void PopulateCrashIntersectionTable(SqlTransaction transaction)
        {
            var sql =
                @"SELECT DISTINCT c.CrashYear FROM dbo.Crash c 
LEFT JOIN dbo.Crash_Intersections ci ON c.ID=ci.CrashID
WHERE ci.CrashID IS NULL
ORDER BY c.CrashYear";

            using var dt = DALUtils.Inline.GetDataTable(transaction, sql);

            if (dt.Rows.Count == 0)
                return;

            foreach (DataRow thisRow in dt.Rows)
            {
                // Crashes with ImportCode E are excluded, as are intersections other than ptType 1
                // with GS 0. An MP difference of 0.05 gives 264 and is linked; 0.1 gives 528 and
                // is not.
                sql = @"INSERT INTO dbo.Crash_Intersections 
SELECT i.PtID, c.ID, Abs(c.MP - i.Mp)*5280 AS Distance 
FROM dbo.FW_Intersection i INNER JOIN dbo.Crash c ON i.PRNo=c.PRNo
	LEFT JOIN dbo.Crash_Intersections ci ON c.ID=ci.CrashID
WHERE c.CrashYear=@Year AND (Abs(c.MP - i.Mp)*5280 <= 500) AND ISNULL(c.ImportCode,'')<>'E' AND i.ptType=1 AND i.GS=0 AND ci.CrashID IS NULL;";
                var num = 0;
                // Years that do not parse as integers are skipped.
                if (int.TryParse(thisRow["CrashYear"]
                                    .ToString(), out num))
                {
                    DALUtils.Inline.ExecuteNonQuery(transaction, sql, 6 * 60, "@Year", num);
                }
            }
        }

        public void PopulateCrashMSPIntersectionRadius(SqlTransaction transaction, decimal radius)
        {
            throw new Exception("CRASH_GetIntRadiusYears has been deleted...see Alex");
        }

        /// <summary>
        /// Extracts a zip into tempFolder after creating and emptying the folder, then deletes
        /// every extracted .prj file. Any failure becomes a CoreException that names both paths.
        /// </summary>
        private void UnzipFiles(string zipFile, string tempFolder)
        {
            try
            {
                if (!Directory.Exists(tempFolder))
                    Directory.CreateDirectory(tempFolder);

                try
                {
                    // A failure to empty the folder is traced, and extraction goes on.
                    SharedUtils.EmptyFolder(tempFolder);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") emptying temp folder: " + ex.ToHumanReadableString(),
                                    typeof(ShapeCreator).Name);
                }

                var fz = new FastZip();
                // A null filter extracts every entry.
                fz.ExtractZip(zipFile, tempFolder, null);

                //remove the crs.wkt file; it causes the geometry to be unreadable
                var prjs = Directory.GetFiles(tempFolder, "*.prj");

                foreach (var p in prjs)
                    File.Delete(p);
            }
            catch (Exception ex)
            {
                throw new CoreException(string.Format("Exception unzipping bridge file: {0} to {1}.", zipFile, tempFolder), ex);
            }
        }

        /// <summary>
        /// Relays a layer's busy progress during saves. It sends -1, then the position as a
        /// percentage of EndPos, and traces it.
        /// </summary>
        private void Viewer_Busy(object _sender, DRAROVEL_BusyEventArgs _e)
        {
            OnShapeCreatorStatusUpdated(-1);

            // An EndPos of 0 or less has no percentage, and returning here also avoids dividing by
            // zero.
            if (_e.EndPos <= 0)
                return;

            // Pos 250 of EndPos 1000 gives 25.
            var pct = (int)(_e.Pos * 100 / _e.EndPos);

            OnShapeCreatorStatusUpdated(pct);
            Trace.WriteLine(string.Format("Saving Shapes...{0} of {1}: {2}%", _e.Pos, _e.EndPos, pct), typeof(ShapeCreator).Name);
        }
    }
}
