using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using Convert = System.Convert;

namespace VELVATEC.Roadsoft.Core
{
    // The map's start checks of the framework data in the database, and the database-wide settings of the map.
    public static partial class CoreDBUtils
    {
        /// <summary>
        /// The GlobalSettings key (SETTINGS_GetGlobalSetting/SETTINGS_ChangeGlobalSetting) of whether new filters are
        /// shared by default; "1" when they are. Name chosen: no file shows the key the map used.
        /// </summary>
        public const string FilterSharedByDefaultSettingKey = "FilterSharedByDefault";

        /// <summary>
        /// The GlobalSettings key that marks the database as the state's own crash database ("1"). Name chosen: no file
        /// shows how the map told it.
        /// </summary>
        public const string JALLETECCrashDBSettingKey = "JALLETECCrashDB";

        /// <summary>
        /// Whether the signed-in database holds a framework: its licence (a row of FW_VersionInfo) and its road network
        /// (FW_FWSegMst), which a framework build writes in one transaction.
        /// </summary>
        public static bool RSDBHasValidFramework()
        {
            IDBConnectionProvider connectionInfo = CoreUtils.GlobalUserInfo.ConnectionInfo;
            return CommonDBUtils.TableHasRows("dbo.FW_VersionInfo", connectionInfo) &&
                   CommonDBUtils.TableHasRows("dbo.FW_FWSegMst", connectionInfo);
        }

        /// <summary>
        /// Builds the signed-in database from the framework distribution of the local framework data folder (the
        /// user is asked to load one when the folder holds none). False, after the error is shown, when the user
        /// cancels or the build fails.
        /// </summary>
        public static bool LoadFrameworkData(IWin32Window owner)
        {
            try
            {
                if (GetLocalDataDistributionInfo(owner, null, FrameworkLoadType.AllFWData) == null)
                    return false;

                new DistributionBuilder(true).BuildNew();
                return true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, owner);
                return false;
            }
        }

        /// <summary>
        /// The lookup tables (zlk...) of the database's base framework files (FW_DistributionFileInfoList: required
        /// data files with a table, no shapes) that are absent or hold no rows. The framework's other tables may be
        /// empty for a jurisdiction; a lookup table never is.
        /// </summary>
        public static List<string> GetMissingRSDBBaseLookupTableNames(IDBConnectionProvider connectionInfo)
        {
            var missing = new List<string>();
            using (DataTable files = DALUtils.Procs.GetDataTable(connectionInfo, "FW_DistributionFileInfoList"))
            {
                foreach (DataRow row in files.Rows)
                {
                    var dfi = new DistributionFileInfo(Convert.ToByte(row["Index"]), row["FileName"].ToString(), row["RoadsoftTableName"].ToString(),
                                                       Convert.ToBoolean(row["Optional"]), Convert.ToBoolean(row["Migration"]),
                                                       Convert.ToInt32(row["RSLayerID"]), row["ZipFile"].ToSafeString());
                    string table = dfi.RoadsoftTableName.Split('.').Last().Trim('[', ']');
                    if (dfi.IsBaseFrameworkFile && table.StartsWith("zlk", StringComparison.OrdinalIgnoreCase) && !missing.Contains(dfi.RoadsoftTableName) &&
                        !CommonDBUtils.TableHasRows(dfi.RoadsoftTableName, connectionInfo))
                        missing.Add(dfi.RoadsoftTableName);
                }
            }

            return missing;
        }

        /// <summary>
        /// Loads the missing base tables from the local framework distribution of the database's own framework (the
        /// user is asked to load it when the folder holds another or none). False, after the error is shown, when
        /// the user cancels or the import fails (it is rolled back).
        /// </summary>
        public static bool LoadMissingBaseLookupData(IWin32Window owner, IDBConnectionProvider connectionInfo, List<string> missingTables)
        {
            try
            {
                if (GetLocalDataDistributionInfo(owner, new FWVersionInfo(connectionInfo), FrameworkLoadType.AllFWData) == null)
                    return false;

                new DistributionBuilder(true).ImportMissingBaseLookupData(missingTables);
                return true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, owner);
                return false;
            }
        }

        /// <summary>
        /// Creates the intersection layer's shapes for a database whose framework brought none: one point per
        /// intersection of dbo.Intersection, at the start (BPT) or end (EPT) of a framework segment that the
        /// intersection's point joins. False, after the error is shown, when it fails.
        /// </summary>
        public static bool CreateIntersectionShapes()
        {
            try
            {
                IDBConnectionProvider connectionInfo = CoreUtils.GlobalUserInfo.ConnectionInfo;
                const string sql =
                    "SELECT i.ID, i.PtID, i.Name, shp.UID, CAST(CASE WHEN fw.BPT=i.PtID THEN 0 ELSE 1 END AS bit) AS AtEnd " +
                    "FROM dbo.Intersection i INNER JOIN dbo.FW_FWSegMst fw ON (fw.BPT=i.PtID OR fw.EPT=i.PtID) " +
                    "INNER JOIN RSUser.TTK_FWSeg_FEA shp ON fw.ID=shp.ID ORDER BY i.ID";

                // The first segment end found for each intersection places it.
                var ends = new Dictionary<int, List<DataRow>>();
                var placed = new HashSet<int>();
                DataTable table = DALUtils.Inline.GetDataTable(connectionInfo, sql);
                foreach (DataRow row in table.Rows)
                {
                    if (!placed.Add(Convert.ToInt32(row["ID"])))
                        continue;
                    int uid = Convert.ToInt32(row["UID"]);
                    if (!ends.ContainsKey(uid))
                        ends[uid] = new List<DataRow>();
                    ends[uid].Add(row);
                }

                string layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Intersection);
                BuiltinMapLayer.CreateDBLayer(layerName);

                using (var fwSegLayer = SqlMapLayer.Load(connectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)))
                using (var intersectionLayer = SqlMapLayer.Load(connectionInfo, layerName))
                {
                    var src = (DRAROVEL_LayerVector)fwSegLayer;
                    var dest = (DRAROVEL_LayerVector)intersectionLayer;
                    int created = 0;

                    using (DRAROVEL_LayerVectorEnumerator shapes = src.Loop().GetEnumerator())
                    {
                        while (shapes.MoveNext())
                        {
                            var shp = (DRAROVEL_Shape)shapes.Current;
                            List<DataRow> rows;
                            if (!ends.TryGetValue((int)shp.Uid, out rows))
                                continue;

                            foreach (DataRow row in rows)
                            {
                                DRAROVEL_Point pt = ((DRAROVEL_ShapeArc)shp).GetPointOnLine((bool)row["AtEnd"] ? shp.Length() : 0);

                                var newShp = dest.CreateShape(DRAROVEL_ShapeType.Point);
                                newShp.Lock(DRAROVEL_Lock.Extent);
                                newShp.AddPart();
                                newShp.AddPoint(pt);
                                newShp.Unlock();

                                newShp.SetField("ID", Convert.ToInt32(row["ID"]));
                                newShp.SetField("PtID", row["PtID"].ToSafeString());
                                newShp.SetField("Label", row["Name"].ToSafeString());

                                if (++created % 10000 == 0)
                                    dest.SaveData();
                            }
                        }
                    }

                    dest.SaveAll();
                }

                return true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
                return false;
            }
        }

        /// <summary>
        /// Records in the database's import history (dbo.DBImportHistory_Insert, as the map's imports do) that the
        /// signed-in user applied a database hotfix. The import name and data type are chosen: no file shows them.
        /// </summary>
        public static void AuditDBHotfixApplied()
        {
            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.DBImportHistory_Insert",
                                           "@ImportName", "Database Hotfix",
                                           "@DataType", "Hotfix",
                                           "@LDCData", false,
                                           "@RSUserName", CoreUtils.GlobalUserInfo.UserName);
        }

        /// <summary>
        /// Whether the crash data is the state's own crash database: the database's global setting
        /// <see cref="JALLETECCrashDBSettingKey"/> is "1".
        /// </summary>
        public static bool IsJALLETECCrashDB
        {
            get { return GlobalSettingIsOn(JALLETECCrashDBSettingKey); }
        }

        /// <summary>
        /// Whether new filters are shared by default, for every user of the database (the global setting
        /// <see cref="FilterSharedByDefaultSettingKey"/>).
        /// </summary>
        public static bool FilterSharedByDefault
        {
            get { return GlobalSettingIsOn(FilterSharedByDefaultSettingKey); }
            set
            {
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SETTINGS_ChangeGlobalSetting",
                                               "@newKey", FilterSharedByDefaultSettingKey, "@newValue", value ? 1 : 0);
            }
        }

        private static bool GlobalSettingIsOn(string key)
        {
            string value = DALUtils.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SETTINGS_GetGlobalSetting", "@newKey", key).ToSafeString();
            return value == "1" || value.Equals("True", StringComparison.OrdinalIgnoreCase);
        }
    }
}
