/*
 * Supplies the drainage-structure module to the entity-mirroring host and, when the host reports
 * that the module's database was updated from an older release, runs one-time schema and
 * map-metadata upgrade steps. The constructor creates the shared App.Application if none exists,
 * hands its drainage-structure DB context to the base provider, and clears App.Application again
 * when the provider is disposed. Initialize must run before any upgrade step, because it stores
 * the host's map layer list, which several steps use to refresh label managers. The steps add
 * plain and calculated columns, insert a lookup row, rebuild a link table, and register filter,
 * legend and label fields for the affected shape DB sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DAL = DALRINOR.Common.DB.PCL.DALUtils.DAL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.Properties;
using System.Data.Common;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    /// <summary>
    /// Apart from the map layer list, every data set this class touches is reached through the
    /// static App object, so its methods act on whatever App.Application holds when they run.
    /// </summary>
    public class EntityMirrorDrainageStructureProvider : EntityMirrorModuleProvider
    {
        #region Fields
        /// <summary>
        /// Assigned in Initialize from the plugin loader and null until then; the upgrade steps
        /// that refresh label managers read it, so they must not run before Initialize.
        /// </summary>
        private EntityMirrorMapLayerList _MapLayerList;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Called inside the base-constructor argument list, so it runs before the base constructor
        /// and makes sure App.Application exists before App.DrainageStructure.DBContext is read. An
        /// App.Application that already exists is reused rather than replaced.
        /// </summary>
        private static DrainageStructureDBContext InitStormwater()
        {
            if (App.Application == null)
            {
                App.Application = new UtilityAppStandard(EntityMirrorArchitecture.DefaultLanguageService);
            }

            return App.DrainageStructure.DBContext;
        }
        /// <summary>
        /// The base provider receives the context returned by InitStormwater together with this
        /// assembly's resource manager.
        /// </summary>
        public EntityMirrorDrainageStructureProvider() : base(InitStormwater(), Resources.ResourceManager)
        {
            Disposed += EntityMirrorDrainageStructureProvider_Disposed;
        }

        /// <summary>
        /// Setting App.Application to null means the next provider created builds a fresh
        /// application in InitStormwater; any other code that reads App.Application after disposal
        /// finds null.
        /// </summary>
        private void EntityMirrorDrainageStructureProvider_Disposed(object sender, EventArgs e)
        {
            App.Application = null;
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// The base is initialized first, then the map layer list is stored, and only after that do
        /// the upgrade steps run, since some of them read the list.
        /// </summary>
        public override void Initialize(IEntityMirrorPluginLoader viewManager, IDBConnectionProvider connectionInfo, Version releaseVersion)
        {
            base.Initialize(viewManager, connectionInfo, releaseVersion);
            _MapLayerList = viewManager.EntityMirrorMapLayerList;

            // The checks are separate ifs, not an else-if chain, and run oldest first, so a
            // database updated from an old release receives every later step in order. For
            // example, UpdatedFrom 2019.6.0.0 fails the first two comparisons and runs the last
            // four steps.
            if (Updated)
            {
                // A two-part Version leaves build and revision undefined (-1), so Version(2018, 9)
                // compares lower than 2018.9.0.0; a database at exactly 2018.9.0.0 therefore skips
                // this step.
                if (UpdatedFrom < new Version(2018, 09))
                {
                    ApplyManualV201809Updates();
                }
                if (UpdatedFrom < new Version(2019, 6, 0, 0))
                {
                    ApplyManualV201906Updates();
                }
                if (UpdatedFrom < new Version(2019, 10, 0, 0))
                {
                    ApplyManualV201910Updates();
                }
                if (UpdatedFrom < new Version(2020, 1, 0, 0))
                {
                    ApplyManualV202001Updates();
                }
                if (UpdatedFrom < new Version(2020, 3, 0, 0))
                {
                    ApplyManualV202003Updates();
                }
                if (UpdatedFrom < new Version(2021, 10, 0, 0))
                {
                    ApplyManualV202110Update();
                }
            }
        }

        /// <summary>
        /// Applies one pattern to three shape DB sets in turn, namely drainage structures, pipes
        /// and basins: parse the set's filter fields, stamp each with the set's layer type, create
        /// them, then pass the stored custom columns for the set and its related tables through
        /// UpdateFilterFields.
        /// </summary>
        private void ApplyManualV202110Update()
        {
            // SCR#9077 - Filter Change for FlowStatus and FlowCondition
            var legendFields = new List<RSLegendFieldFlatModel>();
            var labelFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorLabelField>();

            var drainageStructureShapeDBSet = App.DrainageStructure.DBContext.DrainageStructure;
            var filterFields = RoadsoftDBSetFilterLegendLabelExtensions.ParseFilterFields(drainageStructureShapeDBSet, legendFields, labelFields);
            // The layer type has to be assigned after parsing and before CreateFilterFields, so
            // the created fields belong to this set's map layer.
            foreach (var filterField in filterFields)
            { filterField.RoadsoftLayerType = (int)drainageStructureShapeDBSet.RoadsoftLayerType; }
            RoadsoftDBSetFilterLegendLabelExtensions.CreateFilterFields(drainageStructureShapeDBSet, filterFields);

            // Custom columns are read once and reused for all three sets. A null result skips only
            // the custom-field updates; base filter fields are still created for every set.
            var customColumns = EntityStorageManager.CustomFieldDBContext.CustomColumns.Retrieve();
            if (customColumns != null)
            {
                // Columns are matched by exact table name. Each match is passed as added columns
                // with an empty removed list, the filter fields stay on the structure shape set,
                // and the argument manager is chosen per table.
                var drainageStructureCF = customColumns.Where(c => c.Table == "DrainageStructureCustomFields").ToList();
                // An empty match skips the call, so a table without custom columns triggers no
                // update.
                if (drainageStructureCF.Any())
                {
                    RoadsoftDBSetFilterLegendLabelExtensions.UpdateFilterFields(drainageStructureShapeDBSet, new CustomFieldsDefinitionChangingEventArgs(drainageStructureCF, new List<ICustomColumn>(), argumentManager: drainageStructureShapeDBSet.CustomFieldHelper));
                }
                var drainageStructurePipeCF = customColumns.Where(c => c.Table == "DrainageStructurePipeCustomFields").ToList();
                if (drainageStructurePipeCF.Any())
                {
                    RoadsoftDBSetFilterLegendLabelExtensions.UpdateFilterFields(drainageStructureShapeDBSet, new CustomFieldsDefinitionChangingEventArgs(drainageStructurePipeCF, new List<ICustomColumn>(), argumentManager: App.DrainageStructure.DBContext.DrainageStructureEntrance.CustomFieldHelper));
                }
                var drainageStructureInspectionCF = customColumns.Where(c => c.Table == "DrainageStructureInspectionCustomFields").ToList();
                if (drainageStructureInspectionCF.Any())
                {
                    RoadsoftDBSetFilterLegendLabelExtensions.UpdateFilterFields(drainageStructureShapeDBSet, new CustomFieldsDefinitionChangingEventArgs(drainageStructureInspectionCF, new List<ICustomColumn>(), argumentManager: App.DrainageStructure.DBContext.DrainageStructureInspection.CustomFieldHelper));
                }
                var drainageStructureWorkOrderCF = customColumns.Where(c => c.Table == "DrainageStructureWorkOrderCustomFields").ToList();
                if (drainageStructureWorkOrderCF.Any())
                {
                    RoadsoftDBSetFilterLegendLabelExtensions.UpdateFilterFields(drainageStructureShapeDBSet, new CustomFieldsDefinitionChangingEventArgs(drainageStructureWorkOrderCF, new List<ICustomColumn>(), argumentManager: App.DrainageStructure.DBContext.DrainageStructureWorkOrder.CustomFieldHelper));
                }
            }

            // Pipe filter fields follow the same parse, stamp and create sequence, reusing the
            // legend and label lists from the structure pass.
            var drainagePipeShapeDBSet = App.DrainageStructure.PipeDBContext.DrainagePipe;
            filterFields = RoadsoftDBSetFilterLegendLabelExtensions.ParseFilterFields(drainagePipeShapeDBSet, legendFields, labelFields);
            foreach (var filterField in filterFields)
            { filterField.RoadsoftLayerType = (int)drainagePipeShapeDBSet.RoadsoftLayerType; }
            RoadsoftDBSetFilterLegendLabelExtensions.CreateFilterFields(drainagePipeShapeDBSet, filterFields);

            // Pipe custom-field updates run only when the column list is non-null and non-empty.
            if (customColumns != null && customColumns.Any() && customColumns != null)
            {
                var pipeCF = customColumns.Where(c => c.Table == "DrainagePipeCustomFields").ToList();
                if (pipeCF.Any())
                {
                    RoadsoftDBSetFilterLegendLabelExtensions.UpdateFilterFields(drainagePipeShapeDBSet, new CustomFieldsDefinitionChangingEventArgs(pipeCF, new List<ICustomColumn>(), argumentManager: App.DrainageStructure.PipeDBContext.DrainagePipe.CustomFieldHelper));
                }
                var pipeInspectionCF = customColumns.Where(c => c.Table == "DrainagePipeInspectionCustomFields").ToList();
                if (pipeInspectionCF.Any())
                {
                    RoadsoftDBSetFilterLegendLabelExtensions.UpdateFilterFields(drainagePipeShapeDBSet, new CustomFieldsDefinitionChangingEventArgs(pipeInspectionCF, new List<ICustomColumn>(), argumentManager: App.DrainageStructure.PipeDBContext.DrainagePipeInspection.CustomFieldHelper));
                }
                var pipeWorkOrderCF = customColumns.Where(c => c.Table == "DrainagePipeWorkOrderCustomFields").ToList();
                if (pipeWorkOrderCF.Any())
                {
                    RoadsoftDBSetFilterLegendLabelExtensions.UpdateFilterFields(drainagePipeShapeDBSet, new CustomFieldsDefinitionChangingEventArgs(pipeWorkOrderCF, new List<ICustomColumn>(), argumentManager: App.DrainageStructure.PipeDBContext.DrainagePipeWorkOrder.CustomFieldHelper));
                }

            }

            // Basin filter fields are handled like the structure and pipe sets, with the basin
            // layer type.
            var basinShapeDBSet = App.DrainageStructure.BasinDBContext.DrainageBasin;
            filterFields = RoadsoftDBSetFilterLegendLabelExtensions.ParseFilterFields(basinShapeDBSet, legendFields, labelFields);
            foreach (var filterField in filterFields)
            { filterField.RoadsoftLayerType = (int)basinShapeDBSet.RoadsoftLayerType; }
            RoadsoftDBSetFilterLegendLabelExtensions.CreateFilterFields(basinShapeDBSet, filterFields);

            if (customColumns != null && customColumns.Any() && customColumns != null)
            {
                var basinCF = customColumns.Where(c => c.Table == "DrainageBasinCustomFields").ToList();
                if (basinCF.Any())
                {
                    RoadsoftDBSetFilterLegendLabelExtensions.UpdateFilterFields(basinShapeDBSet, new CustomFieldsDefinitionChangingEventArgs(basinCF, new List<ICustomColumn>(), argumentManager: basinShapeDBSet.CustomFieldHelper));
                }
                var basinInspectionCF = customColumns.Where(c => c.Table == "DrainageBasinInspectionCustomFields").ToList();
                if (basinInspectionCF.Any())
                {
                    RoadsoftDBSetFilterLegendLabelExtensions.UpdateFilterFields(basinShapeDBSet, new CustomFieldsDefinitionChangingEventArgs(basinInspectionCF, new List<ICustomColumn>(), argumentManager: App.DrainageStructure.BasinDBContext.DrainageBasinInspection.CustomFieldHelper));
                }
                var basinWorkOrderCF = customColumns.Where(c => c.Table == "DrainageBasinWorkOrderCustomFields").ToList();
                if (basinWorkOrderCF.Any())
                {
                    RoadsoftDBSetFilterLegendLabelExtensions.UpdateFilterFields(basinShapeDBSet, new CustomFieldsDefinitionChangingEventArgs(basinWorkOrderCF, new List<ICustomColumn>(), argumentManager: App.DrainageStructure.BasinDBContext.DrainageBasinWorkOrder.CustomFieldHelper));
                }

            }
        }

        /// <summary>
        /// Adds depth, sump and group columns to the drainage structure table, registers filter,
        /// legend and label fields for them, and then adds an IsDrainagePipeDefined column to the
        /// drainage structure pipe table.
        /// </summary>
        private void ApplyManualV202003Updates()
        {
            // This change has a Cascade Delete on the FK in the DB.  If one of the related lookup rows is deleted, then all of the DrainageStructure will be deleted as well.
            // See SCR#7445; Add Depth, Sump, and Group to drainage structure

            // Create VolumeUnit DBSet, so the lookup table etc gets created.
            var dbSetToCreate = new List<IDBSet>();
            dbSetToCreate.Add(App.DrainageStructure.DBContext.VolumeUnit);

            // This runs before the ALTER TABLE loop, so the volume-unit lookup is in place before
            // any of the new columns that may refer to it are added.
            foreach (var ourDBSet in dbSetToCreate)
            {
                ourDBSet.EntityInitializer.EnsureInitialized();
                // The initializer is registered with the set's own connection provider, the base
                // DB context and the context's type name.
                DBContextManager.InitializeEntityDBInitializer((EntityDBInitializer)ourDBSet.EntityInitializer, ourDBSet.ConnectionProvider, base.DBContext, DBContext.GetType().Name);
            }

            // Each name must match a public property on the drainage structure entity type,
            // because that property drives both the generated ALTER TABLE and the field parsing.
            var columnsToAdd = new List<string>();
            columnsToAdd.Add("StructureDepth");
            columnsToAdd.Add("StructureDepthUnit");
            columnsToAdd.Add("SumpCapacity");
            columnsToAdd.Add("SumpCapacityUnit");
            columnsToAdd.Add("GroupName");

            //AppProperties columns to database
            var columnEI = (EntityDBInitializer)App.DrainageStructure.DBContext.DrainageStructure.EntityInitializer;
            var rsShapeDBSet = App.DrainageStructure.DBContext.DrainageStructure;
            var drainageStruct = typeof(DrainageStructure).DisplayName();
            var legendFields = new List<RSLegendFieldFlatModel>();
            var labelFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorLabelField>();
            var filterFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();

            //AddColumnToDatabaseAndUpdateRow
            foreach (var colName in columnsToAdd)
            {
                var propertyInfo = columnEI.Type.GetRuntimeProperty(colName);
                var createAlterTableSQL = columnEI.CreateAlterTableToAddColumnSQL(propertyInfo);
                DAL.Inline.ExecuteNonQuery(App.DrainageStructure.DBContext.ConnectionProvider, createAlterTableSQL);


                RSLegendFieldFlatModel legendField = null;
                // Lookup-typed properties are parsed through the relationship resolver whose
                // relationship name equals the property name, and First throws if no such resolver
                // exists. This overload appends directly into the three shared lists.
                if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(propertyInfo.PropertyType))
                {
                    var relationshipResolver = App.DrainageStructure.DBContext.DrainageStructure.EntityInitializer.RelationshipResolvers
                       .First(fr => fr.InputData.RelationshipName == propertyInfo.Name);
                    rsShapeDBSet.TryParseFilterLegendLabelForLookup(relationshipResolver, null, drainageStruct, filterFields, legendFields, labelFields);
                }
                else
                {
                    // TryGetValue leaves the column attribute null when the property has none, and
                    // the parser is called either way.
                    rsShapeDBSet.EntityInitializer.ColumnAttributes.TryGetValue(propertyInfo, out var columnAttribute);

                    rsShapeDBSet.TryParseFilterLegendLabel(columnEI, propertyInfo, columnAttribute, drainageStruct, out legendField, out var filterField, out var labelField);
                    // The filter field is always added; legend and label fields are added only
                    // when the parser returned one.
                    filterFields.Add(filterField);
                    if (legendField != null)
                    {
                        legendFields.Add(legendField);
                    }
                    if (labelField != null)
                    {
                        labelFields.Add(labelField);
                    }
                }
            }
            // Every parsed field gets the shape set's layer type before creation. Legend fields
            // are created even when the list is empty, whereas label fields are created only when
            // there are some.
            foreach (var filterField in filterFields)
            { filterField.RoadsoftLayerType = (int)rsShapeDBSet.RoadsoftLayerType; }
            RoadsoftDBSetFilterLegendLabelExtensions.CreateFilterFields(rsShapeDBSet, filterFields);
            RoadsoftDBSetFilterLegendLabelExtensions.CreateLegendFields(rsShapeDBSet, legendFields, rsShapeDBSet.RoadsoftLayerType);
            if (labelFields.Any())
            {
                RoadsoftDBSetFilterLegendLabelExtensions.CreateLabelFields(rsShapeDBSet, labelFields, rsShapeDBSet.RoadsoftLayerType);
            }

            // The label manager is refreshed only when the drainage structure layer is in the
            // list, so the new label fields show up on a layer that is already present.
            if (_MapLayerList.Contains(rsShapeDBSet.RoadsoftLayerType))
            {
                _MapLayerList[rsShapeDBSet.RoadsoftLayerType].RefreshLabelManager();
            }
            // We need to update our DrainageStructurePipe, and DrainageStructureEntrance to have a 'IsDrainagePipeDefined' column that we can use.  This requires additional changes in the C#.
            var entityTypesWithIsDrainagePipeDefined = new Dictionary<Type, List<string>>();
            var isDrainagePipeDefined = new List<string>();
            isDrainagePipeDefined.Add("IsDrainagePipeDefined");
            entityTypesWithIsDrainagePipeDefined.Add(typeof(DrainageStructurePipe), isDrainagePipeDefined);

            foreach (var ourEntity in entityTypesWithIsDrainagePipeDefined)
            {
                // An instance is created only to reach its DBSet and initializer, so the type
                // needs a public parameterless constructor and must implement IDatabaseEntity.
                IDatabaseEntity ourDatabaseEntity = (IDatabaseEntity)Activator.CreateInstance(ourEntity.Key);

                foreach (var ourColumn in ourEntity.Value)
                {
                    // The column name must match a property on the entity type, since that
                    // property drives the generated SQL.
                    var propertyInfo = ourEntity.Key.GetRuntimeProperty(ourColumn);
                    var createAlterTableSQL = ((EntityDBInitializer)ourDatabaseEntity.DBSet.EntityInitializer).CreateAlterTableToAddColumnSQL(propertyInfo);

                    try
                    {
                        DAL.Inline.ExecuteNonQuery(App.DrainageStructure.DBContext.ConnectionProvider, createAlterTableSQL);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the line single-link reference set's drop script and then its create script, so the
        /// table is rebuilt from the current entity definition before its keys and relationships
        /// are recreated.
        /// </summary>
        private void ApplyManualV202001Updates()
        {
            // This change has a Cascade Delete on the FK in the DB.  If one of the related lookup rows is deleted, then all of the DrainageStructure will be deleted as well.

            var dbSet = App.DrainageStructure.DBContext.LineSingleLinkReference;

            DAL.Inline.ExecuteNonQuery(dbSet.ConnectionProvider, dbSet.EntityInitializer.DropSqlScript);
            DAL.Inline.ExecuteNonQuery(dbSet.ConnectionProvider, dbSet.EntityInitializer.CreateSqlScript);

            // Foreign keys are created after the table exists, because they are defined on it.
            foreach (var fk in dbSet.EntityInitializer.FoundForeignKeys)
            {
                DAL.Inline.ExecuteNonQuery(dbSet.ConnectionProvider, fk.Value.CreateSqlScript);
            }

            foreach (var rr in dbSet.EntityInitializer.RelationshipResolvers)
            {
                // Relationships whose foreign attribute has CreateForeignKey set to false are
                // skipped, so only the keys the attributes request are created.
                if (rr.ForeignAttribute.CreateForeignKey)
                {
                    DAL.Inline.ExecuteNonQuery(dbSet.ConnectionProvider, rr.RelData.Queries.CreateRelationship);
                }

            }
        }

        /// <summary>
        /// Gathers the manually built filter fields and a hidden ID field for the drainage
        /// structure set, ties each one to that set's layer type ID, and creates them all in one
        /// call.
        /// </summary>
        private void ApplyManualV201910Updates()
        {
            // SCR#6507 - Remove all of the Grips for Euqalizers etc

            var fields = RoadsoftDBSetFilterLegendLabelExtensions.ManuallyBuiltFilterFields(); // Create The Assests
            var manualIDX = RoadsoftDBSetFilterLegendLabelExtensions.BuildHiddenIDField(App.DrainageStructure.DBContext.DrainageStructure); // Create the IDX Field

            var allFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
            allFields.AddRange(fields);
            allFields.Add(manualIDX);

            foreach (var curField in allFields)
            {
                // Here the field is linked through LayerTypeID using the layer type's ID, whereas
                // the other steps set RoadsoftLayerType from an integer cast of the enum.
                curField.LayerTypeID = App.DrainageStructure.DBContext.DrainageStructure.RoadsoftLayerType.ID; //  SetStructure Template Layer
            }
            // This is the missing part of SCR#5747; Roadsoft Licensed Only
            InitializeRoadEMFields();

            // Road and point-reference fields are created inside InitializeRoadEMFields before
            // this call creates the manual fields.
            RoadsoftDBSetFilterLegendLabelExtensions.CreateFilterFields(App.DrainageStructure.DBContext.DrainageStructure, allFields);
        }

        /// <summary>
        /// Finds the first search list of the drainage structure set whose last link points at the
        /// Road initializer and parses filter fields starting from that link; then does the same
        /// for PointReference. First throws if no matching search list exists.
        /// </summary>
        private void InitializeRoadEMFields()
        {
            var rsShapeDBSet = App.DrainageStructure.DBContext.DrainageStructure;


            // Creates filter fields for Road, using rfo as a starting point.
            var roadLinkToLLComponent = rsShapeDBSet.SearchLists.First(ll => ll.Last.Value.ForeignInitializer == App.DrainageStructure.DBContext.Road.EntityInitializer).Last.Value;
            var filterEI = (EntityDBInitializer)roadLinkToLLComponent.ForeignInitializer;
            var drainageStruct = filterEI.Type.DisplayName();
            var legendFields = new List<RSLegendFieldFlatModel>();
            var labelFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorLabelField>();
            // The legend and label lists are shared by both parses, so both accumulate into them
            // before InitializeEMFields writes everything at once.
            var fields = RoadsoftDBSetFilterLegendLabelExtensions.ParseFilterFields(rsShapeDBSet, filterEI, roadLinkToLLComponent, drainageStruct, legendFields, labelFields);

            // Creates filter fields for PointReference, using loc as a starting point.
            var pointReferenceLinkToLLComponent = rsShapeDBSet.SearchLists.First(ll => ll.Last.Value.ForeignInitializer == App.DrainageStructure.DBContext.PointReference.EntityInitializer).Last.Value;
            filterEI = pointReferenceLinkToLLComponent.ForeignInitializer as EntityDBInitializer;
            drainageStruct = filterEI.Type.DisplayName();
            var fields2 = RoadsoftDBSetFilterLegendLabelExtensions.ParseFilterFields(rsShapeDBSet, filterEI, pointReferenceLinkToLLComponent, drainageStruct, legendFields, labelFields);
            fields.AddRange(fields2);

            InitializeEMFields(rsShapeDBSet, legendFields, labelFields, fields);
        }

        /// <summary>
        /// Creates legend, label and filter fields for the shape set, each only when its list is
        /// non-empty; filter fields receive the set's layer type just before creation.
        /// </summary>
        private void InitializeEMFields(RoadsoftShapeDBSet<DrainageStructure> rsShapeDBSet, List<RSLegendFieldFlatModel> legendFields, List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorLabelField> labelFields, List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> filterFileds)
        {
            if (legendFields.Any())
            {
                RoadsoftDBSetFilterLegendLabelExtensions.CreateLegendFields(rsShapeDBSet, legendFields, rsShapeDBSet.RoadsoftLayerType);
            }

            if (labelFields.Any())
            {
                RoadsoftDBSetFilterLegendLabelExtensions.CreateLabelFields(rsShapeDBSet, labelFields, rsShapeDBSet.RoadsoftLayerType);
            }

            if (filterFileds.Any())
            {
                foreach (var filterField in filterFileds)
                { filterField.RoadsoftLayerType = (int)rsShapeDBSet.RoadsoftLayerType; }
                RoadsoftDBSetFilterLegendLabelExtensions.CreateFilterFields(rsShapeDBSet, filterFileds);
            }

        }

        /// <summary>
        /// Adds the HasDocuments calculated column and its map fields, then inserts the Equalizer
        /// flow-direction lookup row only if no row with its ID exists, so running it again does
        /// not duplicate the row.
        /// </summary>
        private void ApplyManualV201906Updates()
        {
            //SCR#6188 Add HasDocuments calculated column.
            var propertyInfo = typeof(DrainageStructure).GetProperty("HasDocuments");
            IRoadsoftShapeDBSet dBSet = App.DrainageStructure.DBContext.DrainageStructure;
            var propertyDBInitializer = (EntityDBInitializer)dBSet.EntityInitializer;
            AddNewCalculatedField(_MapLayerList, propertyInfo, dBSet, propertyDBInitializer);

            // SCR#6048 - add the "Equalizer" pipe type to the Lookup table.
            var drnPipe = new DrainageStructurePipe();
            var equalizer = FlowDirectionLookupValue.Equalizer;

            if (!drnPipe.FlowDirectionLookup.Any(lk => lk.ID == equalizer.ID))
            {
                drnPipe.FlowDirectionLookup.Create(ref equalizer);
            }

            drnPipe.Dispose();
        }

        /// <summary>
        /// Builds the calculated-column artifact from the property's attribute, passing the shape
        /// set under the key IRoadsoftShapeDBSet. The create SQL and field registration run only
        /// when the existence check returns null, so an existing column is left untouched.
        /// </summary>
        private void AddNewCalculatedField(IEntityMirrorMapLayerList mapLayerList, PropertyInfo propertyInfo, IRoadsoftShapeDBSet shapeDBSet, EntityDBInitializer propertyDBInitializer)
        {
            // TryGetValue leaves the attribute null when the property has no calculated-column
            // entry, and the next call uses it directly, so the property must have one.
            propertyDBInitializer.ViewCalculatedColumnAttributes.TryGetValue(propertyInfo, out var calculatedColumnAttribute);
            //the DBSet might overwrite the Provider assigned DBSet here.
            var parameters = new Dictionary<string, object>() { { "IRoadsoftShapeDBSet", shapeDBSet } };
            var artifact = calculatedColumnAttribute.GetColumnCalculation(propertyDBInitializer, parameters);

            var nullableColumnExists = DAL.Inline.GetScalar(shapeDBSet.ConnectionProvider, artifact.CheckExists);
            if (nullableColumnExists == null)
            {
                DAL.Inline.ExecuteNonQuery(shapeDBSet.ConnectionProvider, artifact.CreateSQL);
                // Parses fields from the artifact rather than from a column attribute, because the
                // column is calculated and does not exist in the table.
                shapeDBSet.TryParseFilterLegendLabel(artifact, propertyInfo, propertyDBInitializer.Type.DisplayName(), out var legendField, out var filterField1, out var labelField1);
                if (labelField1 != null)
                {
                    // CreateLabelFieldIfNotExists keeps an existing label instead of adding a
                    // duplicate.
                    shapeDBSet.CreateLabelFieldIfNotExists(labelField1, shapeDBSet.RoadsoftLayerType);
                }

                if (legendField != null)
                {
                    var rsLegendFieldFlatModels = new List<RSLegendFieldFlatModel>() { legendField };
                    shapeDBSet.CreateLegendFields(rsLegendFieldFlatModels, shapeDBSet.RoadsoftLayerType);
                }

                // The filter field is always created, while label and legend fields are created
                // only when parsing produced them.
                var filterField1s = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>() { filterField1 };
                // Setting the layer type after the field is put in the list still works, because
                // the list holds a reference to the same object; the field type is a class, since
                // its members are changed inside foreach loops elsewhere in this class.
                filterField1.RoadsoftLayerType = (int)shapeDBSet.RoadsoftLayerType;
                shapeDBSet.CreateFilterFields(filterField1s);

                // The map layer's label manager is refreshed only if the layer is in the list, so
                // the new label is available on a layer that is already loaded.
                if (mapLayerList.Contains(shapeDBSet.RoadsoftLayerType))
                {
                    mapLayerList[shapeDBSet.RoadsoftLayerType].RefreshLabelManager();
                }
            }
        }

        /// <summary>
        /// Registers a label field for the drainage structure ExternalUniqueID property through
        /// AddLabelToField.
        /// </summary>
        private void ApplyManualV201809Updates()
        {
            // SCR#5757
            var propertyInfo = typeof(DrainageStructure).GetProperty("ExternalUniqueID");
            IRoadsoftShapeDBSet storageDBSet = App.DrainageStructure.DBContext.DrainageStructure;
            var dbInitializer = (EntityDBInitializer)storageDBSet.EntityInitializer;
            AddLabelToField(_MapLayerList, propertyInfo, storageDBSet, dbInitializer);
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Parses filter, legend and label fields from the property's ColumnAttribute but stores
        /// only the label, using CreateLabelFieldIfNotExists so an existing label is kept. The
        /// layer's label manager is then refreshed if the layer is in the list.
        /// </summary>
        private static void AddLabelToField(IEntityMirrorMapLayerList mapLayerList, PropertyInfo propertyInfo, IRoadsoftShapeDBSet shapeDBSet, EntityDBInitializer propertyDBInitializer)
        {
            shapeDBSet.TryParseFilterLegendLabel(propertyDBInitializer, propertyInfo, propertyInfo.GetCustomAttribute<ColumnAttribute>(), propertyDBInitializer.Type.DisplayName(), out var legendField, out var filterField, out var labelField);
            shapeDBSet.CreateLabelFieldIfNotExists(labelField, shapeDBSet.RoadsoftLayerType);

            if (mapLayerList.Contains(shapeDBSet.RoadsoftLayerType))
            {
                mapLayerList[shapeDBSet.RoadsoftLayerType].RefreshLabelManager();
            }
        }
        #endregion Private Methods
    }
}
