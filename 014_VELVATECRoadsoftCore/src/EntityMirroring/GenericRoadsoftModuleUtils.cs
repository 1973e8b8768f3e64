/*
 * Creates, wires up and removes the database side of plugin-defined Roadsoft modules, all driven
 * by a DBContext. InitializeModuleDatabase creates the context's database only when it is missing.
 * It then inserts each map layer's layer-default, shape-field and module-type rows, runs the
 * view-calculated-column scripts using the first layer, and builds filter, legend and label
 * fields. InstanceModuleManagersAndMapLayers later binds every layer to its RoadsoftLayerType
 * through reflection-invoked generic methods, builds a module manager and lookup manager for it,
 * and registers them with PluginManager. RemoveAllTraces reverses the setup, and the static module
 * caches are refreshed after changes so later lookups by ID or LegacyName see the new rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    internal static class GenericRoadsoftModuleUtils
    {
        /// <summary>
        /// Must be assigned before InstanceModuleManagersAndMapLayers runs, because it is
        /// dereferenced once for every map layer there.
        /// </summary>
        public static IPluginManager PluginManager { get; set; }
        private static GenericTSQLDAL<RoadsoftModuleType> _ModuleType;

        /// <summary>
        /// Created on first access against the shared connection provider and reused afterwards;
        /// RemoveAllTraces does not reset it, unlike the two lookups below.
        /// </summary>
        private static GenericTSQLDAL<RoadsoftModuleType> ModuleType => _ModuleType ?? (_ModuleType = new GenericTSQLDAL<RoadsoftModuleType>(SharedDAL.OM.ConnectionProvider));

        private static LayerDefaultLookup _LayerDefault;
        /// <summary>
        /// Lazily created; RemoveAllTraces nulls the backing field so the next access builds a new
        /// instance.
        /// </summary>
        private static LayerDefaultLookup LayerDefault => _LayerDefault ?? (_LayerDefault = new LayerDefaultLookup(SharedDAL.OM.ConnectionProvider));

        private static ShapeFieldLookup _ShapeFieldLookup;
        private static ShapeFieldLookup ShapeFieldLookup => _ShapeFieldLookup ?? (_ShapeFieldLookup = new ShapeFieldLookup(SharedDAL.OM.ConnectionProvider));

        /// <summary>
        /// Returns true only when it created the database and registered the layers; false means
        /// the database already existed and nothing was changed.
        /// </summary>
        public static bool InitializeModuleDatabase(DBContext dbContext)
        {
            if (!IsInitialized(dbContext))
            {
                Initialize(dbContext);
                return true;
            }

            return false;
        }

        // Assumes the database is not already initialized
        private static void Initialize(DBContext dbContext)
        {
            // The order matters: the database must exist before layer rows are written, and layers
            // must be registered so their IDs are in RoadsoftLayerType.Modules before views and
            // filter fields look them up. With no map layers, InitializeViews receives null, which
            // it only reads when a table has view-calculated columns.
            var dbContextManager = InitializeOMDB(dbContext);
            var mapLayerManager = InitializeMapLayers(dbContext);
            //initialize views for the first layer

            InitializeViews(dbContext, mapLayerManager.MapLayers.FirstOrDefault(), dbContextManager);
            InitializeFilterAndLegendFieldsMethod(dbContext, mapLayerManager);
        }

        /// <summary>
        /// Only tables flagged to initialize the context and not marked to skip schema changes are
        /// processed. For each of their view-calculated columns, the calculation gets the given
        /// layer's shape set under the key "IRoadsoftShapeDBSet". Its CREATE SQL then runs on the
        /// context's own connection, and the first failing script stops the run with an exception
        /// naming the column and script.
        /// </summary>
        private static void InitializeViews(DBContext dbContext, MapLayerDefinition layerDefinition, DBContextManager dbContextManager)
        {
            foreach (var referenceColumn in dbContextManager.Tables)
            {
                var table = dbContext.GetDBSet(referenceColumn);
                if (referenceColumn.Table.InitializeDBContext && !referenceColumn.TableInitAttribute.SkipSchemaChanges)
                {
                    foreach (var vccAttribute in referenceColumn.ViewCalculatedColumnAttributes)
                    {
                        var shapeDBSet = (IRoadsoftShapeDBSet)layerDefinition.PropertyInfo.GetValue(dbContext);
                        var columnCalculation = vccAttribute.Value.GetColumnCalculation(referenceColumn, new Dictionary<string, object> { { "IRoadsoftShapeDBSet", shapeDBSet } });
                        try
                        {
                            DALUtils.Inline.ExecuteNonQuery(dbContext.ConnectionProvider, columnCalculation.CreateSQL);
                        }
                        catch (Exception exception)
                        {
                            throw new Exception("Error creating the database context " + vccAttribute.Value.Name + " executing script " +
                                                columnCalculation.CreateSQL + ".", exception);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each layer type is found by the ID that InitializeMapLayers wrote into the same layer
        /// definitions; First throws if no such type is cached.
        /// </summary>
        private static void InitializeFilterAndLegendFieldsMethod(DBContext dbContext, MapLayerManager manager)
        {
            foreach (var layerDefinition in manager.MapLayers)
            {
                var shapeDBSet = (IRoadsoftShapeDBSet)layerDefinition.PropertyInfo.GetValue(dbContext);
                var layerType = RoadsoftLayerType.Modules.First(bratetor => bratetor.ID == layerDefinition.LayerDefaults.ID);
                InitializeFilterAndLegendFields(shapeDBSet, layerType, layerDefinition);
            }
        }

        /// <summary>
        /// ParseFilterFields returns the filter attributes and fills the two descriptor lists as a
        /// side effect. Each attribute is stamped with the layer type converted to int before the
        /// filter, legend and label fields are created, in that order.
        /// </summary>
        private static void InitializeFilterAndLegendFields(IRoadsoftShapeDBSet shapeDBSet, RoadsoftLayerType layerType, MapLayerDefinition layerDefinition)
        {
            var legendFormatDescriptors = new List<RSLegendFieldFlatModel>();
            var labelFormatDescriptors = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorLabelField>();

            var filterAttributes = shapeDBSet.ParseFilterFields(legendFormatDescriptors, labelFormatDescriptors);
            foreach (var filtAttr in filterAttributes)
            {
                filtAttr.RoadsoftLayerType = (int)layerType;
            }
            shapeDBSet.CreateFilterFields(filterAttributes);
            shapeDBSet.CreateLegendFields(legendFormatDescriptors, layerType);
            shapeDBSet.CreateLabelFields(labelFormatDescriptors, layerType);
        }

        /// <summary>
        /// Returns the manager so Initialize reuses the same definitions, including the IDs
        /// assigned below.
        /// </summary>
        private static MapLayerManager InitializeMapLayers(DBContext specDBContext)
        {
            var mapLayerManager = new MapLayerManager(specDBContext);
            mapLayerManager.EnsureMapLayersInitialized();
            InitializeMapLayers(mapLayerManager);
            return mapLayerManager;
        }

        /// <summary>
        /// For each layer: insert its layer defaults, refresh the layer-type cache to read back the
        /// metadata, insert its shape fields linked to that metadata, and insert a module-type row.
        /// The cache is refreshed inside the loop so each later layer sees earlier inserts.
        /// </summary>
        private static void InitializeMapLayers(MapLayerManager mapLayerManager)
        {
            foreach (var mapLayer in mapLayerManager.MapLayers)
            {
                var layerDef = mapLayer.LayerDefaults;
                var shapeFields = mapLayer.ShapeFields;
                // An ID of -1 lets the database assign the identity. It is written back into the
                // definition so the ID lookup below and the one in
                // InitializeFilterAndLegendFieldsMethod find the row; otherwise the given ID is
                // inserted as is.
                if (layerDef.ID == -1)
                {
                    int createWithIdentity = LayerDefault.CreateWithIdentity(layerDef);
                    layerDef.ID = createWithIdentity;
                }
                else
                {
                    LayerDefault.Create(layerDef);
                }

                // Without this refresh the new layer would not be in the cache and the First below
                // would throw.
                RoadsoftLayerType.Modules.Refresh();

                var metaData = RoadsoftLayerType.Modules.First(bratetor => bratetor.ID == layerDef.ID);

                foreach (var shapeField in shapeFields)
                {
                    shapeField.LayerType = metaData;
                    ShapeFieldLookup.Create(shapeField);
                }

                var module = new RoadsoftModuleType()
                {
                    LayerID = metaData.ID,
                    Name = metaData.Name,
                    LegacyName = metaData.LegacyName,
                    Description = metaData.Description,
                };
                if (layerDef.ModuleID == -1)
                {
                    // -1 asks for the next module ID, one above the highest cached one; for
                    // example, cached IDs 3, 7 and 12 give 13. The refresh after each insert keeps
                    // this correct for the next layer in the loop.
                    module.ID = RoadsoftModuleType.Modules.Max(rmt => rmt.ID) + 1;
                }
                else
                {
                    module.ID = layerDef.ModuleID;
                }
                try
                {
                    // A failed insert is rethrown with the layer's name so it is clear which
                    // module type could not be created.
                    ModuleType.Create(module);
                }
                catch (Exception e)
                {
                    throw new Exception("Error creating RoadsoftModuleType " + metaData.Name, e);
                }

                RoadsoftModuleType.Modules.Refresh();
            }

            // A final refresh of both caches and the shared module dictionaries makes every new
            // layer and module visible outside this class.
            RoadsoftLayerType.Modules.Refresh();
            RoadsoftModuleType.Modules.Refresh();
            SharedUtils.RefreshModuleDictionaries();
        }

        /// <summary>
        /// Builds layer definitions from the context and returns one manager per module. It only
        /// reads existing layer and module rows, which are matched with First, so the layers must
        /// already be registered.
        /// </summary>
        public static Dictionary<RoadsoftModuleType, EntityMirrorRoadsoftModuleManager> InstanceModuleManagersAndMapLayers(DBContext specDBContext, 
                                                                                                                                System.Resources.ResourceManager resourceManager, 
                                                                                                                                List<AssetAction> menuItems)
        {
            var mapLayerManager = new MapLayerManager(specDBContext);
            mapLayerManager.EnsureMapLayersInitialized();
            return InstanceModuleManagersAndMapLayers(specDBContext, mapLayerManager, resourceManager, menuItems);
        }

        private static Dictionary<RoadsoftModuleType, EntityMirrorRoadsoftModuleManager> InstanceModuleManagersAndMapLayers(DBContext specDBContext, 
                                                                                                                             MapLayerManager mapLayerManager,
                                                                                                                             System.Resources.ResourceManager resourceManager, 
                                                                                                                             List<AssetAction> menuItems)

        {
            var result = new Dictionary<RoadsoftModuleType, EntityMirrorRoadsoftModuleManager>();
            foreach (var layerDef in mapLayerManager.MapLayers)
            {  
                RoadsoftLayerType rsLayer;
                try
                {
                    // Layer types are matched by LegacyName; a missing name is reported in the
                    // wrapping exception.
                    rsLayer = RoadsoftLayerType.Modules.First(bratetor => bratetor.LegacyName == layerDef.LayerDefaults.LegacyName);
                }
                catch (Exception e)
                {
                    throw new Exception("Failed to find module with LegacyName: " + layerDef.LayerDefaults.LegacyName + 
                                        Environment.NewLine, e);
                }
                var shapeLayer = (IRoadsoftShapeDBSet)layerDef.PropertyInfo.GetValue(specDBContext);
                // The two-parameter InitializeMapLayerLoader is picked by name and parameter
                // count. It is closed over the layer's shape object type and invoked as a static
                // method with the shape set and layer type.
                var methodInfo = typeof(EntityMirrorMapLayer).GetMethods().First(me => me.Name == "InitializeMapLayerLoader" && me.GetParameters().Length == 2);
                var genericMethodInfo = methodInfo.MakeGenericMethod(layerDef.ShapeLayerObjectType);
                genericMethodInfo.Invoke(null, new object[]{shapeLayer, rsLayer});
            
                // The layer goes into the first property of the shape set's runtime type whose
                // type is RoadsoftLayerType; First throws if there is none.
                var layerProperty = shapeLayer.GetType().GetProperties().First(p => p.PropertyType == typeof(RoadsoftLayerType));
                layerProperty.SetValue(shapeLayer, rsLayer);

                // Each layer must have a module row with a matching LayerID, as inserted by
                // InitializeMapLayers; otherwise First throws.
                var module = RoadsoftModuleType.Modules.First(mod => mod.LayerID == rsLayer.ID);
                var manager = ConfigureModuleManager(rsLayer, module, layerDef, specDBContext, resourceManager, menuItems);
                manager.LookupManager = new EntityMirrorLookupManager(shapeLayer.LookupGetter, specDBContext, module, rsLayer);

                // The module manager and the shape set hold the same lookup manager instance.
                shapeLayer.LookupManager = manager.LookupManager;

                // Dictionary.Add throws ArgumentException if a module key comes up a second time.
                result.Add(module,manager);

                PluginManager.AddModuleManager(module,manager);
            }

            return result;
        }

        /// <summary>
        /// The seven-parameter static Load is found by name and count, closed over the layer's
        /// shape object type, and passed its arguments in that order. The shape set is read again
        /// from the context property.
        /// </summary>
        private static EntityMirrorRoadsoftModuleManager ConfigureModuleManager(RoadsoftLayerType rsLayer, RoadsoftModuleType module, MapLayerDefinition layerDef, DBContext specDBContext, System.Resources.ResourceManager resourceManager, List<AssetAction> menuItems)
        {
            var methodInfo = typeof(EntityMirrorRoadsoftModuleManager).GetMethods().First(me => me.Name == "Load" && me.GetParameters().Length == 7);
            var genericMethodInfo = methodInfo.MakeGenericMethod(layerDef.ShapeLayerObjectType);
            var manager = (EntityMirrorRoadsoftModuleManager)genericMethodInfo.Invoke(null, new object[]{specDBContext, layerDef.PropertyInfo.GetValue(specDBContext), layerDef.LayerAttribute, rsLayer, module, resourceManager, menuItems});
            return manager;
        }

        private static DBContextManager InitializeOMDB(DBContext dbContext)
        {
            // Creates the context's database through the T-SQL language service when it does not
            // exist.
            var mgr = new DBContextManager(dbContext, TsqlLanguageService.Current);
            mgr.EnsureDBContextExists();
            return mgr;
        }

        /// <summary>
        /// A context counts as initialized exactly when its database exists.
        /// </summary>
        public static bool IsInitialized(DBContext dbContext)
        {
            return dbContext.Exists();
        }

        // Assumes the database is initialized
        public static bool RemoveAllTraces(DBContext dbContext, ViewManager viewManager)
        {
            // Both lazy lookups are reset on every call. Only when the database exists are the
            // shared layer rows removed, the database deleted and the caches refreshed; the result
            // reports whether that happened.
            _ShapeFieldLookup = null;
            _LayerDefault = null;
            if (IsInitialized(dbContext))
            {
                // Shared layer and module rows are deleted before the context's own database is
                // dropped.
                RemoveMapLayerDBData(dbContext);

                var mgr = new DBContextManager(dbContext, TsqlLanguageService.Current);
                mgr.EnsureDBContextDeleted();

                RoadsoftLayerType.Modules.Refresh();
                RoadsoftModuleType.Modules.Refresh();
                SharedUtils.RefreshModuleDictionaries();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes only the rows in the shared tables and refreshes the caches; the context's
        /// database is left in place.
        /// </summary>
        public static void RemoveMapLayerDBData(DBContext dbContext)
        {
            var mapLayerManager = new MapLayerManager(dbContext);
            mapLayerManager.EnsureMapLayersInitialized();
            RemoveMapLayers(mapLayerManager);

            RoadsoftLayerType.Modules.Refresh();
            RoadsoftModuleType.Modules.Refresh();
            SharedUtils.RefreshModuleDictionaries();
        }

        /// <summary>
        /// For each definition whose layer-default row still exists, matched by LegacyName, the
        /// code deletes the legend, shape-field and view-layer rows for its layer type ID. It then
        /// deletes the module row if present, the layer default and the built-in map layer.
        /// Definitions with no matching row are skipped, so a repeated call passes over layers that
        /// are already gone.
        /// </summary>
        private static void RemoveMapLayers(MapLayerManager manager)
        {
            foreach (var definition in manager.MapLayers)
            {
                var layerDef = LayerDefault.FirstOrDefault(ldlv => ldlv.LegacyName == definition.LayerDefaults.LegacyName);
                if (layerDef == null)
                {
                    continue;
                }

                var shapeFields = definition.ShapeFields;
                // First throws if a layer-default row exists but no cached layer type shares its
                // LegacyName.
                var rsLayer = RoadsoftLayerType.Modules.First(bratetor => bratetor.LegacyName == layerDef.LegacyName);

                string zlkLegendSQL = @"DELETE FROM [dbo].[zlkLegendFields] WHERE LayerType=@LayerID";
                DALUtils.Inline.ExecuteNonQuery(SharedDAL.OM.ConnectionProvider, zlkLegendSQL, "@LayerID", rsLayer.ID);

                string zlkSQL = @"DELETE FROM dbo.zlkMAP_ShapeFields WHERE LayerType=@LayerID";
                DALUtils.Inline.ExecuteNonQuery(SharedDAL.OM.ConnectionProvider, zlkSQL, "@LayerID", rsLayer.ID);

                string vlSQL = @"DELETE FROM [dbo].[VIEW_Layers] WHERE LayerType=@LayerID";
                DALUtils.Inline.ExecuteNonQuery(SharedDAL.OM.ConnectionProvider, vlSQL, "@LayerID", rsLayer.ID);

                // A layer may have no module row, in which case only the other rows are removed.
                var module = RoadsoftModuleType.Modules.FirstOrDefault(rmt => rmt.LayerID == rsLayer.ID);
                if (module != null)
                {
                    ModuleType.Delete(module);
                }

                LayerDefault.Delete(layerDef);
                // The built-in map layer is deleted by the layer type's TatukLayerName.
                BuiltinMapLayer.DeleteDBLayer(rsLayer.TatukLayerName);
            }
        }
    }
}
