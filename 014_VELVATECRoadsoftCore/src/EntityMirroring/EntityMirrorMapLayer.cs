/*
 * Builds map layers that mirror a typed shape entity set and routes their selection, info, export
 * and conditional-visibility work through that set. A static registry holds one factory per layer
 * type. InitializeMapLayerLoader must run for a layer type before Load or Clone is used for it, or
 * Load throws. The generic subclass ties a layer to its DB set and settings, and builds selection
 * info tables from the set's display tables. SelectionInfo_SetupColumns builds a column
 * configuration that the populate methods later reuse. A change to custom field definitions or to
 * the asset field view setting clears the cached selection info table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Linq;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Pairs an internal property name with an external field name and records the custom field
    /// type for that pair.
    /// </summary>
    public class CustomExternalInternalFieldMap
    {
        public string InternalPropertyName { get; set; }
        public string ExternalFieldName { get; set; }
        public CustomFieldTypes CustomType { get; set; }
    }

    /// <summary>
    /// Pairs an internal property name with an external field name, with no type information.
    /// </summary>
    public class ExternalInternalFieldMap
    {
        public string InternalPropertyName { get; set; }
        public string ExternalFieldName { get; set; }
    }

    /// <summary>
    /// Non-generic base, so callers can hold mirror layers of any entity type.
    /// EntityMirrorMapLayer&lt;T&gt; supplies the abstract members.
    /// </summary>
    public abstract class EntityMirrorMapLayer 
        : BuiltinMapLayer, IEntityMirrorMapLayer
    {
        #region layer loaders

        /// <summary>
        /// Process-wide registry with one factory per layer type. It is filled by
        /// InitializeMapLayerLoader and read by Load.
        /// </summary>
        private static readonly Dictionary<RoadsoftLayerType, Func<EntityMirrorMapLayer>> _LayerLoaders = new Dictionary<RoadsoftLayerType, Func<EntityMirrorMapLayer>>();

        /// <summary>
        /// Registers a factory for the layer type. Only the first registration for a layer type
        /// takes effect, and later calls with another dbSet are ignored.
        /// </summary>
        public static void InitializeMapLayerLoader<T>(RoadsoftShapeDBSet<T> dbSet, RoadsoftLayerType layer)
            where T : class, IMirrorableShapeEntity, new()
        {
            // The name is resolved once, at registration. Every layer the factory builds starts
            // with it until Load replaces it with a non-empty shapeKey.
            var layername = layer.GetTatukLayerNameForLayer();
            //don't overwrite an existing loader
            if (!_LayerLoaders.TryGetValue(layer, out var func))
            {
                // The lambda captures dbSet, so every layer built for this type shares one DB set
                // object. The view layer ID starts at -1 and Load sets the real ID afterwards.
                // Setting RoadsoftShapeDBSetType records T so non-generic callers can find the
                // entity type.
                func = () => new EntityMirrorMapLayer<T>(dbSet, layer, layername, -1) {RoadsoftShapeDBSetType = typeof(T)};
                _LayerLoaders.Add(layer, func);
            }
        }

        /// <summary>
        /// Each call builds a new layer from the registered factory. It sets the ID, overrides the
        /// name only when shapeKey is non-empty, and loads data only for id &gt; -1. For example,
        /// Load(type, "", -1) returns an unloaded layer with the default name.
        /// </summary>
        public static EntityMirrorMapLayer Load(RoadsoftLayerType layer, string shapeKey, int id)
        {
            // An unregistered layer type has no factory to call, so Load fails here.
            if(!_LayerLoaders.TryGetValue(layer, out var loader))
                throw new Exception("Entity mirror map layers must be initialized " +
                    "before they can be retrieved using Get");
            
            var newLayer = loader();
            newLayer.ID = id;
            if (!shapeKey.IsNullOrEmpty())
                newLayer.LayerName = shapeKey;
            // -1 marks a layer with no stored view layer, so nothing is loaded for it.
            if(id > -1)
                newLayer.Load(id);
            return newLayer;
        }

        /// <summary>
        /// The copy is rebuilt through the registry from the type, name and ID rather than through
        /// the clone constructors. It is reloaded only when ID &gt; -1.
        /// </summary>
        public override object Clone()
        {
            return Load(RSLayerType, LayerName, ID);
        }

        #endregion layer loaders

        protected EntityMirrorMapLayer(RoadsoftLayerType layer, string layername, int viewLayerID, bool clone) 
            : base(layer, layername, viewLayerID, clone)
        {
        }

        protected EntityMirrorMapLayer(RoadsoftLayerType layer, string layername, int viewLayerID) 
            : base(layer, layername, viewLayerID)
        {
        }

        /// <summary>
        /// Untyped view of the entity set. The generic subclass's RoadsoftShapeDBSet setter assigns
        /// it.
        /// </summary>
        public IRoadsoftShapeDBSet DBSet { get; protected set; }

        public Type RoadsoftShapeDBSetType { get; protected set; }

        internal EntityMirrorRoadsoftModuleManager ModuleManager { get; set; }

        /// <summary>
        /// Maps the feature ID to a shape UID through the DB set, then looks that UID up on this
        /// layer seen as a vector layer.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Shape FindShapeForFeatureID(int infoFeatureID)
        {
            int uid = DBSet.FindUIDForFeatureID(infoFeatureID);
            return ((DRAROVEL_LayerVector)(VELVATEC.Tatuk.MapLayer)this).GetShape(uid);
        }

        /// <summary>
        /// Runs after a shape is added or edited. An edit (oldUID &gt; 0) carries the old shape's
        /// user feature data over to the new UID and clears selections. An add rebuilds the whole
        /// user feature table. Both cases then raise a single-shape data update for the new UID.
        /// </summary>
        protected override void AddOrEditShape_UpdateUserFeatureAndSelection(int newUID, int newID, int oldUID)
        {
            //if we know the old uid, copy it
            if (oldUID > 0)
            {
                CopyShapeUserFeatureData(oldUID, newUID);
                ClearSelections(true);
            }
            else
            {
                PopulateUserFeatureTable();
            }
            DataUpdated(LayerDataUpdatedEventArgs.UpdateType.SingleShape, newUID, true);

            // Selects the new shape for this session by finding its UID through the entity ID. {0}
            // is left for the feature table name.
            string sql = @"INSERT INTO dbo.MapSelection (UserSessionID, LayerID, UID)
SELECT @SessionID, @RSLayerType, UID
FROM {0} WHERE ID=@ID ";
            // On an edit, a DELETE runs first in the same batch. It removes this session's
            // selection rows for this layer whose UID no longer exists in the feature table, such
            // as the replaced old UID, before the new UID is inserted.
            if (oldUID > 0)
            {
                sql = @"DELETE sel FROM dbo.MapSelection sel LEFT JOIN {0} shp ON sel.UID=shp.UID
WHERE sel.UserSessionID=@SessionID AND sel.LayerID=@RSLayerType AND shp.UID IS NULL;" + Environment.NewLine + sql;
            }
            // When selection is not kept in the database, the SQL is built but never run.
            if (SynchronizeSelectionWithDatabase)
            {
                // One Format call fills {0} in both the DELETE and the INSERT.
                sql = string.Format(sql, TatukFeatureTableName);
                DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql,
                    "@SessionID", CoreUtils.GlobalUserInfo.GetSessionIDString(),
                    "@ID", newID,
                    "@RSLayerType", RSLayerType.ID
                    );
            }
        }

        public abstract DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.IExportToShapeFileDAL ExportToShapeFileDAL { get; }

        protected override string UpdateConditionalVisibilityData_GetInlineSQL(int uid)
        {
            var minMeasurePointColumnName = "";
            var entityMirroringForeignTableKey = "";
            var foreignKeyColumnName = "";
            var entityMirroringForeignTableUidColumnName = "";
            var entityMirroringForeignTableLayerTypeIdColumnName = "";

            switch (DBSet.ShapeLayer.LinearReferenceType)
            {
                // Point and line layers both store their references in the PointReference table
                // and use its MeasurePoint as the position.
                case LinearReferenceType.Point:
                case LinearReferenceType.Line:
                    entityMirroringForeignTableKey = ((DBSetInternal<PointReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PointReference).EntityInitializer.TableKey;
                    ((DBSetInternal<PointReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PointReference).EntityInitializer.TryGetColumn(typeof(PointReference).GetProperty(nameof(PointReference.MeasurePoint)), out var pointRefMeasurePointColumn);
                    minMeasurePointColumnName = pointRefMeasurePointColumn.Name;
                    ((DBSetInternal<PointReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PointReference).EntityInitializer.TryGetColumn(typeof(PointReference).GetProperty(nameof(PointReference.LinkID)), out var pointRefLinkIdColumn);
                    foreignKeyColumnName = pointRefLinkIdColumn.Name;
                    ((DBSetInternal<PointReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PointReference).EntityInitializer.TryGetColumn(typeof(PointReference).GetProperty(nameof(PointReference.AssetID)), out var pointRefAssetIdColumn);
                    entityMirroringForeignTableUidColumnName = pointRefAssetIdColumn.Name;
                    ((DBSetInternal<PointReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PointReference).EntityInitializer.TryGetColumn(typeof(PointReference).GetProperty(nameof(PointReference.LayerTypeID)), out var pointRefLayerTypeIDColumn);
                    entityMirroringForeignTableLayerTypeIdColumnName = pointRefLayerTypeIDColumn.Name;
                    break;

                // Single-link line references use BMP as the position column.
                case LinearReferenceType.LineSingleLinkReference:
                    entityMirroringForeignTableKey = ((DBSetInternal<LineSingleLinkReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.LineSingleLinkReference).EntityInitializer.TableKey;
                    ((DBSetInternal<LineSingleLinkReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.LineSingleLinkReference).EntityInitializer.TryGetColumn(typeof(LineSingleLinkReference).GetProperty(nameof(LineSingleLinkReference.BMP)), out var lineSingleLinkBmpColumn);
                    minMeasurePointColumnName = lineSingleLinkBmpColumn.Name;
                    ((DBSetInternal<LineSingleLinkReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.LineSingleLinkReference).EntityInitializer.TryGetColumn(typeof(LineSingleLinkReference).GetProperty(nameof(LineSingleLinkReference.LinkID)), out var lineSingleLinkLinkIdColumn);
                    foreignKeyColumnName = lineSingleLinkLinkIdColumn.Name;
                    ((DBSetInternal<LineSingleLinkReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.LineSingleLinkReference).EntityInitializer.TryGetColumn(typeof(LineSingleLinkReference).GetProperty(nameof(LineSingleLinkReference.AssetID)), out var lineSingleLinkAssetIdColumn);
                    entityMirroringForeignTableUidColumnName = lineSingleLinkAssetIdColumn.Name;
                    ((DBSetInternal<LineSingleLinkReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.LineSingleLinkReference).EntityInitializer.TryGetColumn(typeof(LineSingleLinkReference).GetProperty(nameof(LineSingleLinkReference.LayerTypeID)), out var lineSingleLinkLayerTypeIDColumn);
                    entityMirroringForeignTableLayerTypeIdColumnName = lineSingleLinkLayerTypeIDColumn.Name;
                    break;

                // Polygon references have their own table but use the same four roles as point
                // references.
                case LinearReferenceType.Polygon:
                    entityMirroringForeignTableKey = ((DBSetInternal<PolygonReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PolygonReference).EntityInitializer.TableKey;
                    ((DBSetInternal<PolygonReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PolygonReference).EntityInitializer.TryGetColumn(typeof(PolygonReference).GetProperty(nameof(PolygonReference.MeasurePoint)), out var polygonRefMeasurePointColumn);
                    minMeasurePointColumnName = polygonRefMeasurePointColumn.Name;
                    ((DBSetInternal<PolygonReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PolygonReference).EntityInitializer.TryGetColumn(typeof(PolygonReference).GetProperty(nameof(PolygonReference.LinkID)), out var polygonRefLinkIdColumn);
                    foreignKeyColumnName = polygonRefLinkIdColumn.Name;
                    ((DBSetInternal<PolygonReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PolygonReference).EntityInitializer.TryGetColumn(typeof(PolygonReference).GetProperty(nameof(PolygonReference.AssetID)), out var polygonRefAssetIdColumn);
                    entityMirroringForeignTableUidColumnName = polygonRefAssetIdColumn.Name;
                    ((DBSetInternal<PolygonReference>) DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PolygonReference).EntityInitializer.TryGetColumn(typeof(PolygonReference).GetProperty(nameof(PolygonReference.LayerTypeID)), out var polygonRefLayerTypeIDColumn);
                    entityMirroringForeignTableLayerTypeIdColumnName = polygonRefLayerTypeIDColumn.Name;
                    break;

                // A layer without linear references has no position to test, so no SQL can be
                // built for it.
                case LinearReferenceType.NoReferences:
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // #segs first gets one row per shape that has no CondVis yet, or per the shape
            // matching @UID when @UID > 0. Each row holds the link and position from the reference
            // table, limited to this layer type. Act51 is then taken from the ROAD_Segment row on
            // the same link whose range holds the position. The range test is bmp <= MP < emp, or
            // MP = emp for an end point: MP 1.2 matches a segment from 1.0 to 1.5. The result is
            // copied into CondVis, and shapes still NULL are set to 0. {{0}} comes out of this
            // Format as {0} for the later table-name fill.
            return string.Format("CREATE TABLE #segs (ID int NOT NULL PRIMARY KEY, FWSegID INT, MP decimal(6,3), Act51 tinyint)\r\n" +
                                 "                     INSERT INTO #segs (ID, FWSegID, MP) \r\n" +
                                 "                     SELECT DISTINCT d.{0}, d.{1}, d.{2} \r\n" +
                                 "                     FROM {3} d INNER JOIN {{0}} shp ON d.{4}=shp.ID AND d.{5}={6}\r\n" +
                                 "                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID) \r\n" +
                                 "\r\n" +
                                 "                     UPDATE c SET c.Act51=s.Act51\r\n" +
                                 "                     FROM #segs c INNER JOIN dbo.ROAD_Segment s ON c.FWSegID=s.FWSegID\r\n" +
                                 "                     WHERE (s.bmp<=c.mp AND s.emp>c.MP) or s.emp=c.MP\r\n" +
                                 "\r\n" +
                                 "                     UPDATE shp set shp.CondVis=#segs.Act51\r\n" +
                                 "                     FROM {{0}} shp INNER JOIN #segs ON shp.ID=#segs.ID\r\n" +
                                 "                     UPDATE shp set shp.CondVis=0 FROM {{0}} shp WHERE CondVis IS NULL",
                entityMirroringForeignTableUidColumnName,
                foreignKeyColumnName,
                minMeasurePointColumnName,
                entityMirroringForeignTableKey,
                entityMirroringForeignTableUidColumnName,
                entityMirroringForeignTableLayerTypeIdColumnName,
                DBSet.RoadsoftLayerType.ID);
        }

        /// <summary>
        /// Exposes the CondVis column filled above as a numeric data field for the legend.
        /// </summary>
        public override RSLegendField GetCondVisLegendField()
        {
            return new RSLegendField(LegendFieldType.Data, "CondVis", "CondVis", -1,
                null, "", DRAROVEL_FieldType.Number, 9, 0);
        }

        #region import
        public abstract void ImportDataToLayer(ViewManager viewManager, Image image, IDBSet dbSet, IEnumerable< RSMapLayer > externals, RoadsoftModuleType module);

        /// <summary>
        /// Replaces the label manager with a new one bound to this layer, dropping the previous
        /// one.
        /// </summary>
        public void RefreshLabelManager()
        {
            LabelManager = new RSLabelManager(this);
        }

        public abstract string GetAssetDescriptionForUID(int selUID);

        public abstract Dictionary<string, string> GetEntityMirrorExportSelectStatements();

        #endregion
    }

    /// <summary>
    /// Binds the mirror layer to one typed shape DB set and implements the abstract members against
    /// it.
    /// </summary>
    public class EntityMirrorMapLayer<T> : EntityMirrorMapLayer 
        where T : class, IMirrorableShapeEntity, new()
    {
        private RoadsoftShapeDBSet<T> _RoadsoftShapeDBSet;
        private IExportToShapeFileDAL _ExportToShapeFileDAL;
        private EntityMirrorModuleSettings _Settings;

        /// <summary>
        /// Assigns through the property setter so the custom-field handler and the base DBSet are
        /// set up as well.
        /// </summary>
        public EntityMirrorMapLayer(RoadsoftShapeDBSet<T> dbSet, RoadsoftLayerType layer, string layername, int viewLayerID, bool clone) 
            : base(layer, layername, viewLayerID, clone)
        {
            RoadsoftShapeDBSet = dbSet;
        }

        public EntityMirrorMapLayer(RoadsoftShapeDBSet<T> dbSet, RoadsoftLayerType layer, string layername, int viewLayerID) 
            : base(layer, layername, viewLayerID)
        {
            RoadsoftShapeDBSet = dbSet;
        }

        /// <summary>
        /// Created on first access from the typed DB set, then cached for the layer's lifetime.
        /// </summary>
        public override IExportToShapeFileDAL ExportToShapeFileDAL
        {
            get { return _ExportToShapeFileDAL ?? (_ExportToShapeFileDAL = new ExportToShapeFileDAL<T>(RoadsoftShapeDBSet)); }
        }

        /// <summary>
        /// Reads the base filter builder as the typed builder, so the cast fails if the base holds
        /// another builder type. The setter raises change notification.
        /// </summary>
        public EntityMirrorFilterBuilder<T> FilterBuilder
        {
            get { return (EntityMirrorFilterBuilder<T>) base.FilterBuilder; }
            set
            {
                base.FilterBuilder = value;
                OnPropertyChanged("FilterBuilder");
            }
        }

        /// <summary>
        /// The setter is private and used only by the constructors. Because the registry factory
        /// reuses one DB set, each layer built through Load adds its own handler to that set.
        /// </summary>
        public RoadsoftShapeDBSet<T> RoadsoftShapeDBSet
        {
            get
            {
                return _RoadsoftShapeDBSet;
            }
            private set
            {
                _RoadsoftShapeDBSet = value;
                _RoadsoftShapeDBSet.DBSetCustomFieldsDefinitionChanged += _RoadsoftShapeDBSet_DBSetCustomFieldsDefinitionChanged;
                // Keeps the untyped base property pointing at the same object.
                DBSet = value;
            }
        }

        /// <summary>
        /// Moves the PropertyChanged handler from the old settings to the new ones, so only the
        /// current settings can reset the selection table. Null is accepted and leaves no handler
        /// attached.
        /// </summary>
        public EntityMirrorModuleSettings Settings
        {
            get { return _Settings; }
            set
            {
                if (_Settings != null)
                {
                    _Settings.PropertyChanged -= _Settings_PropertyChanged;
                }
                _Settings = value;
                if (_Settings != null)
                {
                    _Settings.PropertyChanged += _Settings_PropertyChanged;
                }
                OnPropertyChanged("Settings");
            }
        }

        /// <summary>
        /// Looks the entity up by shape UID and returns its display text.
        /// </summary>
        public override string GetAssetDescriptionForUID(int selUID)
        {
            var item = RoadsoftShapeDBSet.RetrieveItemByUID(selUID);
            return item.DisplayValue;
        }

        /// <summary>
        /// Starts from the DB set's own export table list and adds three queries for file store,
        /// feature and photo store rows. Each key is the entity table name plus a suffix.
        /// Dictionary.Add throws if the base list already has one of these keys.
        /// </summary>
        public override Dictionary<string, string> GetEntityMirrorExportSelectStatements()
        {
            var result = RoadsoftShapeDBSet.BuildEntityMirrorExportTableList();

            string tableName = ((DBSetInternal<T>) RoadsoftShapeDBSet).EntityInitializer.Table.Name + "_FileStore";
            // Modules are matched by name against the layer type's enum name, so only rows
            // attached to this module are exported.
            string query = @"
            SELECT files.[GUID], files.ID, files.Hash, files.OriginalFilename, files.AddedDate, files.AddedByRSUser, files.AddedByUser, files.Comment 
            FROM FS_FileStore files
               INNER JOIN FS_Features features ON features.FSID = files.ID
               INNER JOIN zlk_Modules ON zlk_Modules.ID = features.ModuleID AND zlk_Modules.Name LIKE '" + RSLayerType.EnumName + @"'";
            result.Add(tableName, query);

            string tableName1 = ((DBSetInternal<T>)RoadsoftShapeDBSet).EntityInitializer.Table.Name + "_Features";
            string query1 = @"
            SELECT features.* 
            FROM FS_Features features
               INNER JOIN zlk_Modules ON zlk_Modules.ID = features.ModuleID AND zlk_Modules.Name LIKE '" + RSLayerType.EnumName + @"'";
            result.Add(tableName1, query1);

            string tablename2 = ((DBSetInternal<T>)RoadsoftShapeDBSet).EntityInitializer.Table.Name + "_PhotoStore";
                string query2 = @"
            SELECT photos.* FROM PS_PhotoStore photos
               INNER JOIN PS_PhotoStoreAlbums albums ON albums.ID = photos.AlbumID
               INNER JOIN FS_Features features ON features.FSID = photos.FSID 
               INNER JOIN zlk_Modules ON zlk_Modules.ID = features.ModuleID AND zlk_Modules.Name LIKE '" + RSLayerType.EnumName + @"'";
            result.Add(tablename2, query2);

            return result;
        }

        /// <summary>
        /// Returns an empty table for a non-vector layer or UID 0. Any failure in the lookup is
        /// traced and also yields the empty table, because the assignment never happened.
        /// </summary>
        public override DataTable GetInfoForUID(int shapeUID)
        {
            DataTable result = new DataTable();
            if (Type != VELVATEC.Tatuk.LayerType.Vector)
            {
                return result;
            }

            if (shapeUID == 0)
            {
                return result;
            }

            try
            {
                result = RoadsoftShapeDBSet.RetrieveSelectionInfoDisplayTable(shapeUID);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") GetInfoForUID: " + e.ToHumanReadableString(), typeof(BuiltinMapLayer).Name);
                return result;
            }
            return result;
        }

        /// <summary>
        /// The cast throws unless dbSet is the same typed set. The import itself is handed to the
        /// form, with this layer as the target.
        /// </summary>
        public override void ImportDataToLayer(ViewManager viewManager, Image image, IDBSet dbSet, IEnumerable< RSMapLayer > externals, RoadsoftModuleType module)
        {
            var typedDBSet = (RoadsoftShapeDBSet<T>) dbSet;
            ExternalLayerToModuleForm.Import(viewManager, image, typedDBSet, externals, module, this);
        }

        #region selection info logic

        /// <summary>
        /// Called when custom field definitions or the view setting change, since both can change
        /// the columns.
        /// </summary>
        private void ResetSelectionInfoDataTable()
        {
            SelectionInfoDataTable = null;
        }

        /// <summary>
        /// Built from the settings in SelectionInfo_SetupColumns. Null means display tables are
        /// used unchanged. The populate methods apply it so their rows line up with the columns set
        /// up there.
        /// </summary>
        private Dictionary<IRemodelable, DataColumn> _CurrentSelectionInfoColumnConfiguration = null;

        /// <summary>
        /// Fetches the whole selection for the session and applies the column configuration. If
        /// that fails it shows the error and falls back to the unconfigured table. It then appends
        /// only rows whose UID is not already shown.
        /// </summary>
        protected override void UpdateSelectionInfoFromSelectionTable()
        {
            DataTable fullTable = RoadsoftShapeDBSet.RetrieveSelectionInfoDisplayTable(CoreUtils.GlobalUserInfo.SessionID);
            if (_CurrentSelectionInfoColumnConfiguration != null)
            {
                try
                {
                    fullTable.ApplyColumnConfiguration(_CurrentSelectionInfoColumnConfiguration);
                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                    fullTable = RoadsoftShapeDBSet.RetrieveSelectionInfoDisplayTable(CoreUtils.GlobalUserInfo.SessionID);   
                }
            }

            // UIDs are captured before the loop, so a UID that appears twice in fullTable is added
            // twice.
            var shapesThatExist = (new List<DataRow>(SelectionInfoDataTable.Select())).Select(row => (int) row["UID"]).ToList();

            foreach (DataRow row in fullTable.Rows)
            {
                if (shapesThatExist.Contains((int) row["UID"]))
                {
                    continue;
                }

                DataRow newRow = SelectionInfoDataTable.NewRow();
                // ItemArray copies values by position, so fullTable's column order must match
                // SelectionInfoDataTable.
                newRow.ItemArray = row.ItemArray;

                ((System.Windows.Forms.Control) DRAROVELLayer.Viewer.Ref).FindForm().DoOnUIThread(() => SelectionInfoDataTable.Rows.Add(newRow), true);

                // Checked after each add, so the table stops at exactly the limit. With a limit of
                // 50 and 45 rows already shown, five are added and the loop ends.
                if (SelectionInfoLimit != ALL_SELECTION_INFO_RECORDS &&
                    SelectionInfoDataTable.Rows.Count >= SelectionInfoLimit)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Does nothing while the hush key is set. Otherwise it fetches the display rows for this
        /// one shape and reshapes them with the current configuration.
        /// </summary>
        protected override void SelectionInfo_PopulateRow(DataTable table, DRAROVEL_Shape shape, int index, DbTransaction transaction)
        {
            if (HushHelper.IsKeyHushed(SelectionInfoHushSync))
                return;

            DataTable displayTable = RoadsoftShapeDBSet.RetrieveSelectionInfoDisplayTable((int)shape.Uid);
            if (_CurrentSelectionInfoColumnConfiguration != null)
            {
                try
                {
                    displayTable.ApplyColumnConfiguration(_CurrentSelectionInfoColumnConfiguration);
                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                    displayTable = RoadsoftShapeDBSet.RetrieveSelectionInfoDisplayTable((int)shape.Uid);   
                }
            }

            foreach (DataRow row in displayTable.Rows)
            {
                DataRow newRow = table.NewRow();
                newRow.ItemArray = row.ItemArray;
                // index -1 appends. Any other index inserts there, so several rows inserted at one
                // index end up in reverse order: A then B at index 2 leaves B at 2 and A at 3.
                if(index > -1)
                    table.Rows.InsertAt(newRow, index);
                else
                    table.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Fills the table with the session's selection, reshaped the same way as in
        /// SelectionInfo_PopulateRow.
        /// </summary>
        protected override void SelectionInfo_PopulateRows(int limit, DataTable table, DRAROVEL_LayerVector layer, DbTransaction transaction)
        {
            DataTable displayTable = RoadsoftShapeDBSet.RetrieveSelectionInfoDisplayTable(CoreUtils.GlobalUserInfo.SessionID);
            if (_CurrentSelectionInfoColumnConfiguration != null)
            {
                try
                {
                    displayTable.ApplyColumnConfiguration(_CurrentSelectionInfoColumnConfiguration);
                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                    displayTable = RoadsoftShapeDBSet.RetrieveSelectionInfoDisplayTable(CoreUtils.GlobalUserInfo.SessionID);   
                }
            }
            
            foreach (DataRow row in displayTable.Rows)
            {
                // Checked before each add, so with limit 10 the table never grows past 10 rows.
                // ALL_SELECTION_INFO_RECORDS turns the cap off.
                if (limit != ALL_SELECTION_INFO_RECORDS && table.Rows.Count >= limit)
                {
                    break;
                }

                DataRow newRow = table.NewRow();
                newRow.ItemArray = row.ItemArray;
                table.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Sets up the target columns from the session's display table. When the settings hold a
        /// view setting, it also builds the column configuration that the populate methods reuse,
        /// so they reshape rows only after this has run.
        /// </summary>
        protected override void SelectionInfo_SetupColumns(DataTable table, DRAROVEL_LayerVector layer)
        {
            PR targetRoute = PR.NoPRNo;
            DataTable displayTable = RoadsoftShapeDBSet.RetrieveSelectionInfoDisplayTable(CoreUtils.GlobalUserInfo.SessionID,
                targetRoute);

            // With no settings or an empty view setting, the configuration is not touched and any
            // earlier one stays in force.
            if (Settings != null)
            {
                string viewSettings = Settings.SelectionInfoAssetFieldViewSettings;
                if (!viewSettings.IsNullOrEmpty())
                {
                    try
                    {
                        _CurrentSelectionInfoColumnConfiguration = displayTable.BuildColumnConfiguration(viewSettings);
                        displayTable.ApplyColumnConfiguration(_CurrentSelectionInfoColumnConfiguration);   
                    }
                    catch (Exception e)
                    {
                        // A view setting that cannot be built or applied is reported and dropped,
                        // and the unconfigured table is fetched again.
                        CommonUtils.DisplayException(e);
                        _CurrentSelectionInfoColumnConfiguration = null;
                        displayTable = RoadsoftShapeDBSet.RetrieveSelectionInfoDisplayTable(CoreUtils.GlobalUserInfo.SessionID,
                            targetRoute);
                    }
                    
                }
            }

            // Copies each column's name, type, expression, mapping and caption, but no rows, into
            // the target table.
            foreach (DataColumn column in displayTable.Columns)
            {
                table.Columns.Add(new DataColumn(column.ColumnName, column.DataType, column.Expression, column.ColumnMapping)
                {
                    Caption = column.Caption,
                });
            }
        }


        #endregion

        /// <summary>
        /// New or removed custom fields change the display table's columns, so the cached table is
        /// cleared.
        /// </summary>
        private void _RoadsoftShapeDBSet_DBSetCustomFieldsDefinitionChanged(object sender, EventArgs e)
        {
            ResetSelectionInfoDataTable();
        }

        private void _Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the asset field view setting affects the columns. Other settings changes are
            // ignored here.
            if (e.PropertyName == "SelectionInfoAssetFieldViewSettings")
            {
                ResetSelectionInfoDataTable();
            }
        }
    }
}
