/*
 * A generic set for map-shape entities that ties type T to a map layer through
 * MapShapeLayerAttribute and to Roadsoft layer and module lookups. It uses that link to read map
 * selections, attach point, line or polygon linear references, group entities by corridor (PR)
 * into selection view models, compose T-SQL report text, and walk the relationship graph for
 * statistics, export and dependent-set lists. Several members are lazily cached and chain on each
 * other: RoadsoftLayerType needs ShapeLayer, RoadsoftModuleType needs RoadsoftLayerType, and
 * SearchLists feeds Relationships. Entities handed out by the selection builder are hooked so
 * IsSelectedOnMap changes raise ShapeSelectionChanged, and LookupManager must be set before the
 * custom field listeners fire.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.DB.PCL.DALUtils;
using Inline = DALRINOR.Common.DB.PCL.DALUtils.Inline;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// this DBSet insures there is a generated set of database entities to interact with a layers maps classes, via a custom table.
    /// the typical use contains a single table of map components (line, point, poly), with no foriegn key relationships outside of work orders and LDC entities
    /// in addition the database contains a number of attributes for the layer (joined in a view, dbo.vROAD_Layer) 
    /// </summary>
    /// <typeparam name="T">the maps class type</typeparam>
    public class RoadsoftShapeDBSet<T> : DBSet<T>, IRoadsoftShapeDBSet where T : class, IMirrorableShapeEntity, new()
    {
        /// <summary>
        /// Raised through Entity_PropertyChanged when an entity produced by
        /// BuildShapeGroupSelectionViewModel changes its IsSelectedOnMap property; the event args
        /// carry that entity.
        /// </summary>
        public event EventHandler<ShapeSelectionChangedEventArgs<T>> ShapeSelectionChanged;

        #region Statistics
        /// <summary>
        /// Appends one row to a table that must already have "Data" and "Count" columns, as created
        /// in GetRoadsoftDataStatistics; both values are stored under the table's default string
        /// column type.
        /// </summary>
        static void AddDataCount(DataTable table, string name, int count)
        {
            var dr = table.NewRow();
            dr["Data"] = name;
            dr["Count"] = count;
            table.Rows.Add(dr);
        }
        /// <summary>
        /// Produces a two-column table: first the layer's own row count, then one indented row per
        /// related activity, work order or sub-asset set with a nonzero count. If the layer itself
        /// has no rows, nothing is queried further and the table comes back with columns but no
        /// rows.
        /// </summary>
        public DataTable GetRoadsoftDataStatistics()
        {
            var statDataTable = new DataTable();
            statDataTable.Columns.Add("Data");
            statDataTable.Columns.Add("Count");

            // The name comes from RoadsoftLayerType, which resolves lazily through ShapeLayer's
            // legacy layer name.
            var parentName = RoadsoftLayerType.Name;
            var parentCount = Count();
            if (parentCount > 0)
            {
                AddDataCount(statDataTable, parentName, parentCount);

                // Each located entry exposes a resolver whose ForeignInitializer type decides
                // which of the branches below counts it.
                var workOrders = EntityInitializer.LocateActivityAndSubAssetsForAsset();
                foreach (var wo in workOrders)
                {
                    var woActivity = wo.Resolver.ForeignInitializer.Type;
                    // Work order types get a total plus an open-status count; other activity types
                    // get only a total.
                    if (woActivity.IsRoadsoftActivityTypeOrCollection())
                    {
                        if (woActivity.GetTypeInfo().IsRoadsoftWorkOrderType())
                        {
                            // The set for the related type is obtained from the shared DBContext
                            // by its initializer, so counts come from the same context as this
                            // set.
                            var woSet = DBContext.GetDBSet(wo.Resolver.ForeignInitializer);
                            var woInitalizer = wo.Resolver.ForeignInitializer;
                            var woDbInitalizer = woInitalizer;

                            var woCount = woSet.Count();
                            if (woCount > 0)
                            {
                                // Three leading spaces mark a child row under the layer row; for
                                // example a related set with 5 rows and display name X yields the
                                // row "   X(s)" with count 5.
                                AddDataCount(statDataTable, "   " + woActivity.DisplayName() + "(s)", woCount);

                                var openstatus = WorkOrderStatusLookupValue.Open;
                                var woProperty = typeof(IWorkOrder).GetRuntimeProperty(nameof(IWorkOrder.Status));
                                IRelationshipResolver junction;
                                woDbInitalizer.TryGetRelationship(woProperty, out junction);
                                // The status column is located by the relationship named "Status"
                                // on the work order initializer; First throws
                                // InvalidOperationException if no such relationship or no
                                // relationship column exists.
                                var junctionColumn = woInitalizer.RelationshipResolvers.First(fi => fi.InputData.RelationshipName == "Status").RelData.RelationshipColumns.First();
                                // Counts only rows whose status column equals the Open lookup's
                                // ID; the filter text is built from the column name and that ID.
                                var openWoStatusCount = woSet.CountWhere($"WHERE {junctionColumn.Name}={openstatus.ID}");
                                if (openWoStatusCount > 0)
                                {
                                    // Six leading spaces nest the open count one level under its
                                    // work order row.
                                    AddDataCount(statDataTable, "      Open " + woActivity.DisplayName() + "(s)", openWoStatusCount);
                                }
                            }
                        }
                        else
                        {
                            var activity = wo.Resolver.ForeignInitializer.Type;
                            var set = DBContext.GetDBSet(wo.Resolver.ForeignInitializer);

                            var woCount = set.Count();
                            if (woCount > 0)
                            {
                                AddDataCount(statDataTable, "   " + activity.DisplayName() + "(s)", woCount);
                            }
                        }                        
                    }
                    // This test is a separate if, not an else, so a type passing both the activity
                    // test and the sub-asset test adds a row in each branch.
                    if (woActivity.IsRoadsoftSubAssetType())
                    {
                        var activity = wo.Resolver.ForeignInitializer.Type;
                        var set = DBContext.GetDBSet(wo.Resolver.ForeignInitializer);

                        var woCount = set.Count();
                        if (woCount > 0)
                        {
                            AddDataCount(statDataTable, "   " + activity.DisplayName() + "(s)", woCount);
                        }
                    }
                }                
            }
            return statDataTable;
        }
        #endregion

        #region Model-Relationship Search

        /// <summary>
        /// Built once on first access from SearchLists, so the first read of Relationships also
        /// triggers the full relationship walk.
        /// </summary>
        RoadsoftShapeDBSetModelRelationshipHelper _Relationships;
        public RoadsoftShapeDBSetModelRelationshipHelper Relationships
        {
            get { return _Relationships ?? (_Relationships = new RoadsoftShapeDBSetModelRelationshipHelper(SearchLists)); }
        }
        /// <summary>
        /// Null until SearchLists is first read; then holds every relationship path found from this
        /// entity.
        /// </summary>
        private List<LinkedList<IRelationshipResolver>> _SearchLists;
        /// <summary>
        /// DB Field and FK relationships help organize mapping information from function to function
        /// </summary>
        public List<LinkedList<IRelationshipResolver>> SearchLists
        {
            // Filled on first read only; later reads return the same list instance.
            get
            {
                if (_SearchLists == null)
                {
                    InitializeRelationshipSearcher();
                }
                return _SearchLists;
            }
        }
        /// <summary>
        /// Collects every relationship path reachable from this entity. The recursive action visits
        /// each resolver of an initializer, and AddForeignRelationship calls the action again on
        /// foreign types. The shared traversed list stops a resolver's foreign type from being
        /// expanded twice, which ends the walk on cyclic relationships.
        /// </summary>
        private void InitializeRelationshipSearcher()
        {
            if (_SearchLists == null)
            {
                _SearchLists = new List<LinkedList<IRelationshipResolver>>();
                var traversed = new List<IRelationshipResolver>();

                // Declared as null first so the lambda below can refer to itself through
                // AddForeignRelationship.
                Func<IEntityDBInitializer, LinkedList<IRelationshipResolver>, LinkedList<IRelationshipResolver>> action = null;
                action = new Func<IEntityDBInitializer, LinkedList<IRelationshipResolver>, LinkedList<IRelationshipResolver>>((ini, linkedList) =>
                {
                    foreach (var f in ini.RelationshipResolvers)
                    {
                        AddForeignRelationship(f, linkedList, traversed, _SearchLists, action);
                    }

                    return linkedList;
                });
                // A null list means each root resolver starts a fresh path of its own.
                EntityInitializer.ForInheritanceChain(action, null);
            }
        }

        /// <summary>
        /// Records the path made of the incoming path plus f as a new list, so the caller's path is
        /// never modified. For example, with incoming path [A, B] and f = C, [A, B, C] is added
        /// while [A, B] stays as it was. It then expands junction relationships and, the first time
        /// f is seen, the foreign type's own relationships.
        /// </summary>
        void AddForeignRelationship(IRelationshipResolver f, LinkedList<IRelationshipResolver> linkedList, List<IRelationshipResolver> traversed, List<LinkedList<IRelationshipResolver>> searchLists, Func<IEntityDBInitializer, LinkedList<IRelationshipResolver>, LinkedList<IRelationshipResolver>> action)
        {
            LinkedList<IRelationshipResolver> newLinkedList = new LinkedList<IRelationshipResolver>();
            // At the root the new path holds only f.
            if (linkedList == null)
            {
                newLinkedList = new LinkedList<IRelationshipResolver>();
                newLinkedList.AddFirst(f);
            }
            else
            {
                // Copies every node up to but excluding Last, then adds Last after the loop; a
                // non-null incoming list must therefore have at least one node, which holds for
                // every list this method itself creates.
                var currentNode = linkedList.First;
                while (currentNode != linkedList.Last)
                {
                    newLinkedList.AddLast(currentNode.Value);
                    currentNode = currentNode.Next;
                }
                newLinkedList.AddLast(currentNode.Value);
                newLinkedList.AddLast(f);
            }

            // For a non-default junction table, the junction descriptor's own relationships are
            // expanded as continuations of this path before the path itself is recorded, so those
            // longer paths precede it in the list.
            if (f.RelData.HasJunctionTable && f.RelData.HasJunctionTable && !f.RelData.JunctionTable.IsDefaultJunctionTable)
            {
                foreach (var s in f.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers)
                {
                    AddForeignRelationship(s, newLinkedList, traversed, _SearchLists, action);
                }
            }

            // Every path is stored, including those that are prefixes of longer ones, so
            // SearchLists holds each partial route as well as the full ones.
            searchLists.Add(newLinkedList);

            // Only the first occurrence of a resolver continues into its foreign type; later
            // occurrences still record their path but do not expand it further.
            if (!traversed.Contains(f))
            {
                traversed.Add(f);
                f.ForeignInitializer.ForInheritanceChain(action, newLinkedList);
            }
        }

        #endregion
        /// <summary>
        /// This list means to track all DBsets that require watching for field changes.
        /// </summary>
        readonly List<IDBSet> _DBSetsWithCustomFields = new List<IDBSet>();

        /// <summary>
        /// Guards InitializeCustomFieldListeners so handlers are attached only on the first call; a
        /// repeat call would otherwise add a second set of handlers and raise each event twice.
        /// </summary>
        bool _DBSetCustomFieldListenersInitialized;

        /// <summary>
        /// Reads the layer attribute from T eagerly and adds this instance to
        /// RoadsoftDBContext.RoadsoftShapeDBSets, so each constructed set appears there.
        /// </summary>
        public RoadsoftShapeDBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService) : base(connectionProvider, languageService)
        {
            var typeName = typeof(T).Name;
            ShapeLayer = typeof(T).GetTypeInfo().GetCustomAttribute<MapShapeLayerAttribute>();
            RoadsoftDBContext.RoadsoftShapeDBSets.Add(this);
        }


        #region ILDCImportExport

        /// <summary>
        /// Built on first use and bound to this set; ImportFromLDC runs the queries it exposes.
        /// </summary>
        LDCLayerExportData<T> _LDCExport;
        public LDCLayerExportData<T> LDCExport => _LDCExport ?? (_LDCExport = new LDCLayerExportData<T>(this));


        /// <summary>
        /// Derived from this entity's table descriptor on every read.
        /// </summary>
        public string LDCTempTableName
        {
            get { return EntityInitializer.Table.LDCImportTempTableName(); }
        }

        private Func<IEnumerable<IEnhancedLookup>> _LookupGetter;
        /// <summary>
        /// Built once from RoadsoftModuleType and the context; the cast requires EntityInitializer
        /// to be an EntityDBInitializer or it throws InvalidCastException.
        /// </summary>
        public Func<IEnumerable<IEnhancedLookup>> LookupGetter => _LookupGetter ?? (_LookupGetter = ((EntityDBInitializer)EntityInitializer).BuildLookupGetter(RoadsoftModuleType, DBContext));


        /// <summary>
        /// Has no default value; the custom field change handler calls RefreshLookupList on it, so
        /// it must be assigned before any watched custom field definition changes.
        /// </summary>
        EntityMirrorLookupManager _LookupManager;
        public EntityMirrorLookupManager LookupManager
        {
            get => _LookupManager;
            set => _LookupManager = value;
        }
        
        IRoadsoftModuleSettings _ModuleSettings;
        public IRoadsoftModuleSettings ModuleSettings
        {
            get => _ModuleSettings;
            set => _ModuleSettings = value;
        }
        #endregion

        #region Layer
        RoadsoftLayerType _RoadsoftLayerType;
        public RoadsoftLayerType RoadsoftLayerType
        {
            // Matches a module by ShapeLayer's legacy layer name; if none matches, the null result
            // is not cached and the search runs again on every read.
            get { return _RoadsoftLayerType ?? (_RoadsoftLayerType = RoadsoftLayerType.Modules.FirstOrDefault(rs => rs.LegacyName == ShapeLayer.LayerDefaults.LegacyName)); }
            private set { _RoadsoftLayerType = value; }
        }

        public RoadsoftModuleType RoadsoftModuleType
        {
            // Not cached and evaluated on each read; First throws when no module carries this
            // layer's ID.
            get { return RoadsoftModuleType.Modules.First(mo => mo.LayerID == RoadsoftLayerType.ID); }
        }

        MapShapeLayerAttribute _ShapeLayer;
        public MapShapeLayerAttribute ShapeLayer
        {
            // The constructor sets this from T, so the fallback to the initializer's type
            // attribute only matters if the value is set back to null.
            get { return _ShapeLayer ?? (_ShapeLayer = EntityInitializer.Type.GetTypeInfo().GetCustomAttribute<MapShapeLayerAttribute>()); }
            set { _ShapeLayer = value; }
        }
        #endregion

        #region Linear Referencing
        #region ENGINES!
        #region Selection
        /// <summary>
        /// Reads the session's raw selection table, converts it to entities according to the
        /// layer's linear reference type, builds the grouped view model, and then adds each PR
        /// whose number appears in the selection as an empty container in the current option when
        /// it is not already there.
        /// </summary>
        public ShapeGroupSelectionViewModel RetrieveMapSelection(Guid session, bool allowNone = false)
        {
            var selectionInfo = this.RetrieveSelectionInfoRawTable(session);

            PropertyInfo iShapeGroupPropertyInfo;
            // The query is deferred, but its source is the original table's Rows collection, so
            // later enumeration still reads those rows even after selectionInfo is replaced below.
            var orderedResult = from DataRow dr in selectionInfo.Rows
                orderby dr["PRNo"]
                group dr by dr["PRNo"];
            // Unboxes each group key as int, so every PRNo value must be a non-null int or an
            // InvalidCastException is thrown on enumeration.
            var daPRNoQuery = orderedResult.Select(group => (int)group.Key);
        
        // With allowNone the table is cut down to the rows of the first PRNo group after ordering;
        // for example rows with PRNo 7, 3 and 3 leave only the two rows with PRNo 3.
        if(allowNone)
            {
                var firstGroup = orderedResult.FirstOrDefault();
                var foundEmtpyDataRows = firstGroup != null ? firstGroup.AsEnumerable().ToList() : new List<DataRow>();

                // Clone copies the schema only, so the kept rows are copied in one by one through
                // ItemArray.
                selectionInfo = selectionInfo.Clone();

                foreach(var item in foundEmtpyDataRows)
                {
                    var newRow = selectionInfo.NewRow();
                    newRow.ItemArray = item.ItemArray;
                    selectionInfo.Rows.Add(newRow);
                }
            }

            var shapes = ConvertToEntities(ShapeLayer.LinearReferenceType, selectionInfo, out iShapeGroupPropertyInfo);
            // An empty result throws unless allowNone is set, in which case the view model gets a
            // single blank option.
            if (!shapes.Any())
            {
                if (!allowNone)
                {
                    throw new Exception("Failed to retrieve any entities from the selection info. This is occasionally caused by duplicate entires in the zlkMAP_LayerDefaults table.");
                }
                else
                {
                    return new ShapeGroupSelectionViewModel(new List<ShapeGroupSelectionOption>
                    {
                        new ShapeGroupSelectionOption()
                    });
                }
            }

            var selectionViewModel = BuildShapeGroupSelectionViewModel(shapes, iShapeGroupPropertyInfo);

            // PR numbers come from every group of the original table, not only the rows kept
            // above, and they are distinct because they are group keys.
            var prList = SharedDAL.OM.PR.RetrivePRs(daPRNoQuery);
            foreach (var pr in prList.OrderByDescending(pr => pr.Name))
            {
                // Each missing PR is added both to ShapeContainers and, with an empty collection,
                // to ShapesInGroup so the two stay in step.
                if (!selectionViewModel.CurrentSelectionOption.ShapeContainers.Contains(pr))
                {
                    selectionViewModel.CurrentSelectionOption.ShapeContainers.Add(pr);
                    selectionViewModel.CurrentSelectionOption.ShapesInGroup.Add(pr, new ObservableCollection<object>());
                }
            }
            return selectionViewModel;
        }
        /// <summary>
        /// The table here comes from the per-type reference queries filtered by the given PR, and
        /// no extra PR containers are added afterwards.
        /// </summary>
        public ShapeGroupSelectionViewModel RetrieveMapSelection(PR prno, Guid sessionID, bool allowNone = false)
        {
            var selectionInfo = this.RetrieveSelectionInfoRawTable(prno, sessionID, allowNone);

            PropertyInfo iShapeGroupPropertyInfo;
            var shapes = ConvertToEntities(ShapeLayer.LinearReferenceType, selectionInfo, out iShapeGroupPropertyInfo);
            if (!shapes.Any())
            {
                if (!allowNone)
                {
                    throw new Exception("Failed to retrieve any entities from the selection info. This is occasionally caused by duplicate entires in the zlkMAP_LayerDefaults table.");
                }
                else
                {
                    return new ShapeGroupSelectionViewModel(new List<ShapeGroupSelectionOption>
                    {
                        new ShapeGroupSelectionOption()
                    });
                }
            }

            var selectionViewModel = BuildShapeGroupSelectionViewModel(shapes, iShapeGroupPropertyInfo);
            return selectionViewModel;
        }

        /// <summary>
        /// Builds one selection option per property in shapeGroupProperties; only the single given
        /// property is present, so the result has one option, which also becomes
        /// CurrentSelectionOption.
        /// </summary>
        private ShapeGroupSelectionViewModel BuildShapeGroupSelectionViewModel(IEnumerable<T> entities, PropertyInfo iShapeGroupPropertyInfo)
        {
            var shapeGroupProperties = new List<PropertyInfo>();
            shapeGroupProperties.Add(iShapeGroupPropertyInfo);



            var selectionOptions = new List<ShapeGroupSelectionOption>();
            foreach (var property in shapeGroupProperties)
            {
                var displayName = property.DisplayName();

                // An instance of the property's type is created only to reach its DBSet; the type
                // needs a parameterless constructor and must implement IDatabaseEntity and
                // IDisposable for the casts to succeed.
                var shapeGroupEntity = (IDatabaseEntity)Activator.CreateInstance(property.PropertyType);
                IDBSet prset = shapeGroupEntity.DBSet;
                ((IDisposable)shapeGroupEntity).Dispose();
                prset.Retrieve();

                //Those groupes that are found 
                var shapeGroups = new ObservableCollection<IShapeGroup>();


                List<PR> prList = new List<PR>();
                // Each entity maps to its corridor ID, or 0 when it has no reference, so this test
                // is true whenever entities is non-empty and the PR fetch then runs.
                if (entities.Select(t => ((LinearReference)iShapeGroupPropertyInfo.GetValue(t))?.CorridorID ?? 0).Any())
                {
                    prList = SharedDAL.OM.PR.RetrivePRs(entities.Select(t => ((LinearReference)iShapeGroupPropertyInfo.GetValue(t))?.CorridorID ?? 0).Distinct()).ToList();
                }

                // NoPRNo is always in this list.
                prList.Add(PR.NoPRNo);


                // Chooses one group per entity: the PR whose PRNo equals the reference's
                // CorridorID, otherwise NoPRNo's Default. For example corridor IDs 12, 12 and none
                // give two groups, PR 12 and NoPRNo's Default.
                foreach (var entity in entities)
                {
                    var linearRef = (LinearReference)iShapeGroupPropertyInfo.GetValue(entity);
                    IShapeGroup group;
                    if (linearRef != null)
                    {
                        group = prList.FirstOrDefault(pr => pr.PRNo == linearRef.CorridorID);
                        if (group == null)
                        {
                            group = ((IShapeGroup)PR.NoPRNo).Default;
                        }
                    }
                    else
                    {
                        group = ((IShapeGroup)PR.NoPRNo).Default;
                    }

                    if (!shapeGroups.Contains(group))
                        shapeGroups.Add(group);
                }

                // Groups are sorted by DisplayName, which decides the order the options show them
                // and which group is selected first.
                shapeGroups = new ObservableCollection<IShapeGroup>(shapeGroups.OrderBy(sh => sh.DisplayName));

                var selectionOption = new ShapeGroupSelectionOption
                {
                    TabTitle = displayName + " Selection",
                    PropertyInfo = property,
                    ShapeGroups = shapeGroups
                };

                selectionOptions.Add(selectionOption);
            }

            // Second pass: each entity gets its PropertyChanged hooked and is placed in a group.
            // Membership here is decided by ID equality with CorridorID, separately from the
            // fallback chosen in the first pass.
            foreach (var entity in entities)
            {
                entity.PropertyChanged += Entity_PropertyChanged;
                foreach (var selectionOption in selectionOptions)
                {
                    // Iterates a copy so the loop stays valid even if AddGroupMember changes
                    // ShapeGroups.
                    foreach (var shapeGroup in selectionOption.ShapeGroups.ToList())
                    {
                        var linearRef = ((LinearReference)selectionOption.PropertyInfo.GetValue(entity));
                        if (linearRef != null)
                        {
                            if (shapeGroup.ID == linearRef.CorridorID)
                            {
                                selectionOption.AddGroupMember(shapeGroup, entity);
                            }
                        }
                        else
                        {
                            // An entity without a reference goes to the first group's Default, and
                            // the break keeps it from being added once per group.
                            selectionOption.AddGroupMember(shapeGroup.Default, entity);
                            break;
                        }
                    }
                }
            }
            foreach (var selectionOption in selectionOptions)
            {
                // Each option starts with its first sorted group selected; First cannot fail here
                // because both callers return early when there are no entities.
                selectionOption.UpdateSelection(selectionOption.ShapeGroups.First(), null);
            }
            return new ShapeGroupSelectionViewModel(selectionOptions) { CurrentSelectionOption = selectionOptions[0] };
        }

        /// <summary>
        /// Dispatches on the layer's linear reference type and sets the out property to the
        /// reference property the chosen helper fills; None, SegmentSpanningLinks and any other
        /// value throw ArgumentOutOfRangeException.
        /// </summary>
        private IEnumerable<T> ConvertToEntities(LinearReferenceType shapeLayerLinearReferenceType, DataTable selectionInfo, out PropertyInfo iShapeGroupPropertyInfo)
        {
            IEnumerable<T> entities;

            switch (shapeLayerLinearReferenceType)
            {
                case LinearReferenceType.PointAsPoint:
                case LinearReferenceType.PointAsPerpendicularLine:
                    entities = GroupPointSelectionByLinearReference(selectionInfo, out iShapeGroupPropertyInfo);
                    break;
                case LinearReferenceType.SegmentWithinLink:
                    entities = GroupLineSelectionByLinearReference(selectionInfo, out iShapeGroupPropertyInfo);
                    break;
                case LinearReferenceType.Polygon:
                    entities = GroupPolygonSelectionByLinearReference(selectionInfo, out iShapeGroupPropertyInfo);
                    break;
                case LinearReferenceType.SegmentSpanningLinks:
                    throw new ArgumentOutOfRangeException();
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return entities;
        }

        /// <summary>
        /// Finds the IShapeGroup-typed property of type PolygonReference across the inheritance
        /// chain (First throws if none exists), converts the rows, then runs one reference query
        /// per entity filtered by this layer and the entity ID. T must implement IPolygonAsset for
        /// the final ordering cast.
        /// </summary>
        private IEnumerable<T> GroupPolygonSelectionByLinearReference(DataTable selectionInfo, out PropertyInfo iShapeGroupPropertyInfo)
        {
            var shapeGroupProperties = new List<PropertyInfo>();
            EntityInitializer.ForInheritanceChain(dbInitializer =>
            {
                foreach (var property in dbInitializer.Type.GetRuntimeProperties())
                {
                    if (property.PropertyType.GetTypeInfo().ImplementedInterfaces.Contains(typeof(IShapeGroup)))
                    {
                        shapeGroupProperties.Add(property);
                    }
                }
            });

            iShapeGroupPropertyInfo = shapeGroupProperties.First(pi => pi.PropertyType == typeof(PolygonReference));

            var entities = ConvertSelectionInfoToListItems(selectionInfo).ToList();
            foreach (var entity in entities)
            {
                var refo = SharedDAL.OM.Network.PolygonReference.Where(pRef => pRef.LayerTypeID == RoadsoftLayerType.ID &&
                                                pRef.AssetID == entity.ID, null).FirstOrDefault();
                if (refo != null)
                    iShapeGroupPropertyInfo.SetValue(entity, refo);
            }

            // Entities without a polygon reference keep a null property and sort ahead of the
            // others.
            return entities.OrderBy(ob => ((IPolygonAsset)ob).PolygonReference?.MeasurePoint).ToList();
        }

        /// <summary>
        /// Takes the first property of type LineSingleLinkReference, whether or not it implements
        /// IShapeGroup, and fills it per entity with one query each; entities come back in table
        /// order, unsorted.
        /// </summary>
        private IEnumerable<T> GroupLineSelectionByLinearReference(DataTable selectionInfo, out PropertyInfo iShapeGroupPropertyInfo)
        {
            var shapeGroupProperties = new List<PropertyInfo>();
            var lineRefPropertyInfos = new List<PropertyInfo>();
            EntityInitializer.ForInheritanceChain(dbInitializer =>
            {
                foreach (var property in dbInitializer.Type.GetRuntimeProperties())
                {
                    if (property.PropertyType.GetTypeInfo().ImplementedInterfaces.Contains(typeof(IShapeGroup)))
                    {
                        shapeGroupProperties.Add(property);
                    }
                    if (property.PropertyType == typeof(LineSingleLinkReference))
                    {
                        lineRefPropertyInfos.Add(property);
                    }
                }
            });

            iShapeGroupPropertyInfo = lineRefPropertyInfos.First();

            var entities = ConvertSelectionInfoToListItems(selectionInfo).ToList();
            foreach (var entity in entities)
            {
                var refo = SharedDAL.OM.Network.LineSingleLinkReference.Where(pRef => pRef.LayerTypeID == RoadsoftLayerType.ID &&
                                           pRef.AssetID == entity.ID, null).FirstOrDefault();
                if (refo != null)
                    iShapeGroupPropertyInfo.SetValue(entity, refo);
            }

            return entities;
        }

        /// <summary>
        /// Same steps as the polygon case but with PointReference; T must implement IPoint for the
        /// ordering cast, and entities sort by MeasurePoint.
        /// </summary>
        private IEnumerable<T> GroupPointSelectionByLinearReference(DataTable selectionInfo, out PropertyInfo iShapeGroupPropertyInfo)
        {
            var shapeGroupProperties = new List<PropertyInfo>();
            EntityInitializer.ForInheritanceChain(dbInitializer =>
            {
                foreach (var property in dbInitializer.Type.GetRuntimeProperties())
                {
                    if (property.PropertyType.GetTypeInfo().ImplementedInterfaces.Contains(typeof(IShapeGroup)))
                    {
                        shapeGroupProperties.Add(property);
                    }
                }
            });

            iShapeGroupPropertyInfo = shapeGroupProperties.First(pi => pi.PropertyType == typeof(PointReference));

            var entities = ConvertSelectionInfoToListItems(selectionInfo).ToList();
            foreach (var entity in entities)
            {
                var refo = SharedDAL.OM.Network.PointReference.Where(pRef => pRef.LayerTypeID == RoadsoftLayerType.ID &&
                                                pRef.AssetID == entity.ID, null).FirstOrDefault();
                if (refo != null)
                    iShapeGroupPropertyInfo.SetValue(entity, refo);
            }

            // Any entity left without a point reference sorts ahead of the others.
            return entities.OrderBy(ob => ((IPoint)ob).PointReference?.MeasurePoint).ToList();
        }

        #endregion

        #region Import
        /// <summary>
        /// Runs the pre-import query and then the import query on the caller's transaction, so both
        /// commit or roll back together and the pre-import step always runs first.
        /// </summary>
        public void ImportFromLDC(DbTransaction trans, IDBConnectionProvider connectionInfo, bool isMobile, object currentFWVersionInfo)
        {
            Inline.ExecuteNonQuery(trans, LDCExport.PreImportQuery);
            Inline.ExecuteNonQuery(trans, LDCExport.ImportQuery);
        }
        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Ran once to add listeners to custom fields sets so that the lookup manager can refresh when any mobile extension fields are modified
        /// </summary>
        public void InitializeCustomFieldListeners()
        {
            if (!_DBSetCustomFieldListenersInitialized)
            {
                // Walks the relationship graph from this entity through every foreign initializer;
                // alreadySearched records types so each is visited once and cyclic relationships
                // end.
                Action<EntityDBInitializer> searchForeignClasses = null;
                var alreadySearched = new List<Type>();
                searchForeignClasses = initializer =>
                {
                    if (alreadySearched.Contains(initializer.Type)) return;
                    alreadySearched.Add(initializer.Type);

                    // Only types implementing IInstanceDataEntity whose set reports custom fields
                    // are recorded for watching.
                    if (initializer.Type.GetTypeInfo().ImplementedInterfaces.Contains(typeof(IInstanceDataEntity)))
                    {
                        var set = DBContext.GetDBSet(initializer);
                        if (set.CustomFieldHelper.HasCustomFields)
                        {
                            _DBSetsWithCustomFields.Add(set);
                        }
                    }
                    foreach (var relationshipResolver in initializer.RelationshipResolvers)
                    {
                        // The cast requires each foreign initializer to be an EntityDBInitializer,
                        // or it throws InvalidCastException.
                        searchForeignClasses((EntityDBInitializer)relationshipResolver.ForeignInitializer);
                    }
                };
                searchForeignClasses((EntityDBInitializer)EntityInitializer);

                // Changing is forwarded unchanged, while Changed refreshes LookupManager before
                // raising DBSetCustomFieldsDefinitionChanged, so subscribers see the refreshed
                // lookup list; the handlers are anonymous and cannot be removed later.
                foreach (var set in _DBSetsWithCustomFields)
                {
                    set.CustomFieldHelper.CustomFieldsDefinitionChanging += (sender, args) => OnDBSetCustomFieldsDefinitionChanging(args);
                    set.CustomFieldHelper.CustomFieldsDefinitionChanged += (sender, args) =>
                    {
                        LookupManager.RefreshLookupList();
                        OnDBSetCustomFieldsDefinitionChanged();
                    };
                }

                _DBSetCustomFieldListenersInitialized = true;
            }
        }


        #region SHAPES!
        /// <summary>
        /// Relays a watched set's Changing notification with this set as sender.
        /// </summary>
        protected virtual void OnDBSetCustomFieldsDefinitionChanging(CustomFieldsDefinitionChangingEventArgs e)
        {
            DBSetCustomFieldsDefinitionChanging?.Invoke(this, e);
        }

        public event EventHandler<CustomFieldsDefinitionChangingEventArgs> DBSetCustomFieldsDefinitionChanging;
        public event EventHandler DBSetCustomFieldsDefinitionChanged;
        /// <summary>
        /// Relays a watched set's Changed notification, after the lookup refresh, with this set as
        /// sender.
        /// </summary>
        protected virtual void OnDBSetCustomFieldsDefinitionChanged()
        {
            DBSetCustomFieldsDefinitionChanged?.Invoke(this, EventArgs.Empty);
        }


        #region IShapeDBSet
        #region Selection
        /// <summary>
        /// Returns the session's selection as entities without attaching any linear reference.
        /// </summary>
        public IEnumerable<T> RetreiveSelection(Guid sessionID)
        {
            var selectionInfo = this.RetrieveSelectionInfoRawTable(sessionID);
            return ConvertSelectionInfoToListItems(selectionInfo);
        }

        /// <summary>
        /// First throws InvalidOperationException when no row carries the given UID.
        /// </summary>
        public T RetrieveItemByUID(int selUID)
        {
            var selectionInfo = this.RetrieveSelectionInfoRawTable(selUID);
            return ConvertSelectionInfoToListItems(selectionInfo).First();
        }

        /// <summary>
        /// Composes SELECT DISTINCT text with PRNo, MP, Between, Road Name, every entity column and
        /// the user table's UID. The text refers to a temp table #segs, which must exist in the
        /// session that runs it. Without a where term, the #segs, segment and alias joins are
        /// INNER; with a term they are LEFT, and the term is ANDed onto the filter.
        /// </summary>
        public string BuildFeaturePointLinearReferenceQuery(IEntityDBInitializer linearReferenceEntityInitializer, string userFeatureTableName, bool includeArchived, string whereClauseTerm = null)
        {
            var tsql = SQLLanguageService.GetImplementation(SqlImplementation.TSQL);
                        
            var lrEntityType = linearReferenceEntityInitializer;

            // The PRNo column name is read from the ColumnAttribute on PointReference.CorridorID,
            // so renaming that mapping changes the generated text.
            var pRefCorKey = typeof(PointReference).GetRuntimeProperty("CorridorID").GetCustomAttribute<ColumnAttribute>().Name;
            var selectColumnString = "";
            selectColumnString += lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + pRefCorKey + " AS [PRNo]";
            selectColumnString += ", " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".MeasurePoint AS [MP]";
            selectColumnString += ", fw.FromDesc + ' and '+ fw.ToDesc AS 'Between'";
            selectColumnString += ", alias.FullName as [Road Name]";
            var aliasFiledDescriptors = new Dictionary<string, string>();
            selectColumnString += ", " + tsql.BuildCommaDelimetedSelectList(EntityInitializer, false, aliasFiledDescriptors);
            selectColumnString += ", " + userFeatureTableName + ".UID " + Environment.NewLine;

            var fromAndJoinClause = tsql.BuildEntityFromAndJoins(EntityInitializer, false);
            fromAndJoinClause += Environment.NewLine;
            string joinType;
            if (whereClauseTerm.IsNullOrEmpty())
            {
                joinType = "INNER";
            }
            else
            {
                joinType = "LEFT";
            }            
            fromAndJoinClause += "INNER JOIN " + userFeatureTableName + " ON " + userFeatureTableName + ".ID=" +EntityInitializer.Table.Schema + "." + EntityInitializer.Table.Name + ".ID";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += "INNER JOIN " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + " ON " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".AssetID=" +EntityInitializer.Table.Schema + "." +EntityInitializer.Table.Name + ".ID";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += joinType + " JOIN #segs segs ON segs.FWSegID=" + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".LinkID";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += joinType + " JOIN dbo.FW_FWSegMst fw ON fw.ID=" + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".LinkID";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += joinType + " JOIN dbo.ROAD_AliasPR alias ON " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + pRefCorKey + "=alias.PRNo";

            // Keeps rows with no segment range or whose MeasurePoint lies inside it; for example
            // with Bmp 1.0 and Emp 2.5, MeasurePoint 1.7 is kept and 3.0 is dropped.
            var whereClause = "WHERE (segs.Bmp IS NULL OR (segs.Bmp<=" + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".MeasurePoint AND segs.Emp>=" + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".MeasurePoint))";
            if (!whereClauseTerm.IsNullOrEmpty())
            {
                whereClause += " AND " + whereClauseTerm;
            }
            // Rows are ordered by road name, then PR, then measure point.
            var orderByClause = "ORDER BY alias.FullName, " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name +"." + pRefCorKey + ", " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".MeasurePoint";

            var lastQuery = "SELECT DISTINCT " + selectColumnString + " " + Environment.NewLine + " " + fromAndJoinClause + " " + Environment.NewLine + " " + whereClause + " " + Environment.NewLine + " " + orderByClause;
            return lastQuery;
        }

        /// <summary>
        /// Line version of the point query: BMP and EMP come from the given column attributes, and
        /// the range filter tests only the start MP. For example, a segment spanning 0 to 5 keeps a
        /// line running from 4.2 to 6.0.
        /// </summary>
        public string BuildFeatureLineSingleLinkLinearReferenceQuery(IEntityDBInitializer linearReferenceEntityInitializer, ColumnAttribute prColAtrr, ColumnAttribute startMP, ColumnAttribute endMP, string userFeatureTableName, bool includeArchived, string whereClauseTerm = null)
        {
            var tsql = SQLLanguageService.GetImplementation(SqlImplementation.TSQL);

            var lrEntityType = linearReferenceEntityInitializer;


            var selectColumnString = "";
            selectColumnString += lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + prColAtrr.Name + " AS [PRNo]";
            selectColumnString += ", " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + startMP.Name + " AS [BMP]";
            selectColumnString += ", " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + endMP.Name + " AS [EMP]";
            selectColumnString += ", fw.FromDesc + ' and '+ fw.ToDesc AS 'Between'";
            selectColumnString += ", alias.FullName as [Road Name]";
            var aliasFiledDescriptors = new Dictionary<string, string>();
            selectColumnString += ", " + tsql.BuildCommaDelimetedSelectList(EntityInitializer, false, aliasFiledDescriptors);
            selectColumnString += ", " + userFeatureTableName + ".UID " + Environment.NewLine;

            var fromAndJoinClause = tsql.BuildEntityFromAndJoins(EntityInitializer, false);
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += "INNER JOIN " + userFeatureTableName + " ON " + userFeatureTableName + ".ID=" + EntityInitializer.Table.Schema + "." + EntityInitializer.Table.Name + ".ID";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += "INNER JOIN " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + " ON " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".AssetID=" + EntityInitializer.Table.Schema + "." + EntityInitializer.Table.Name + ".ID";
            fromAndJoinClause += Environment.NewLine;
            string joinType;
            if (whereClauseTerm.IsNullOrEmpty())
            {
                joinType = "INNER";
            }
            else
            {
                joinType = "LEFT";
            }
            fromAndJoinClause += joinType + " JOIN #segs segs ON segs.FWSegID=" + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".LinkID";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += joinType + " JOIN dbo.FW_FWSegMst fw ON fw.ID=" + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".LinkID";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += joinType + " JOIN dbo.ROAD_AliasPR alias ON " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + prColAtrr.Name + "=alias.PRNo";

            var whereClause = "WHERE (segs.Bmp IS NULL OR (segs.Bmp<=" + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + startMP.Name + " AND segs.Emp>=" + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + startMP.Name + "))";
            if (!whereClauseTerm.IsNullOrEmpty())
            {
                whereClause += " AND " + whereClauseTerm;
            }
            var orderByClause = "ORDER BY alias.FullName, " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + prColAtrr.Name + ", " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + startMP.Name;

            var lastQuery = "SELECT DISTINCT " + selectColumnString + " " + Environment.NewLine + " " + fromAndJoinClause + " " + Environment.NewLine + " " + whereClause + " " + Environment.NewLine + " " + orderByClause;
            return lastQuery;
        }
        
        public string BuildFeaturePointPRNoQuery(IEntityDBInitializer linearReferenceEntityInitializer, ColumnAttribute prColAtrr, ColumnAttribute milePointCol, string userFeatureTableName, bool includeArchived, int layerType)
        {
            var lrEntityType = linearReferenceEntityInitializer;
            var tsql = SQLLanguageService.GetImplementation(SqlImplementation.TSQL);

            var selectColumnString = "";
            var prColKey = prColAtrr.Name;
            selectColumnString += lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + prColKey + " AS [PRNo]";
            selectColumnString += ", " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + milePointCol.Name + " AS [MP]";
            selectColumnString += ", fw.FromDesc + ' and '+ fw.ToDesc AS 'Between'";
            selectColumnString += ", alias.FullName as [Road Name]";
            var aliasFiledDescriptors = new Dictionary<string, string>();
            selectColumnString += ", " + tsql.BuildCommaDelimetedSelectList(EntityInitializer, false, aliasFiledDescriptors);
            selectColumnString += ", " + userFeatureTableName + ".UID " + Environment.NewLine;

            var fromAndJoinClause = tsql.BuildEntityFromAndJoins(EntityInitializer, false);
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += "INNER JOIN " + userFeatureTableName + " ON " + userFeatureTableName + ".ID=" + EntityInitializer.Table.Schema + "." + EntityInitializer.Table.Name + ".ID";
            fromAndJoinClause += Environment.NewLine;
            // The layer type is placed into the join condition as an integer literal, so only rows
            // of that layer join.
            fromAndJoinClause += $"INNER JOIN {lrEntityType.Table.Schema}.{lrEntityType.Table.Name} ON {lrEntityType.Table.Schema}.{lrEntityType.Table.Name}.AssetID={EntityInitializer.Table.Schema}.{EntityInitializer.Table.Name}.ID\r\n                  AND {lrEntityType.Table.Schema}.{lrEntityType.Table.Name}.LayerTypeID={layerType}";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += "INNER JOIN dbo.FW_FWSegMst fw ON fw.ID=" + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".LinkID";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += "INNER JOIN dbo.ROAD_AliasPR alias ON " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + prColKey + "=alias.PRNo";
            
            var whereClause = "WHERE " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + prColKey + "=@PRNo";
            var orderByClause = "ORDER BY alias.FullName, " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + prColKey + ", " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".MeasurePoint";

            var lastQuery = "SELECT DISTINCT " + selectColumnString + " " + Environment.NewLine + " " + fromAndJoinClause + " " + Environment.NewLine + " " + whereClause + " " + Environment.NewLine + " " + orderByClause;
            return lastQuery;
        }

        /// <summary>
        /// Line version of the per-PR query: it selects BMP and EMP, orders by the start MP and has
        /// no layer type filter on the join.
        /// </summary>
        public string BuildFeatureLineSingleLinkPRNoQuery(IEntityDBInitializer linearReferenceEntityInitializer, ColumnAttribute prColAtrr, ColumnAttribute startMP, ColumnAttribute endMP, string userFeatureTableName, bool includeArchived)
        {
            var tsql = SQLLanguageService.GetImplementation(SqlImplementation.TSQL);
            var lrEntityType = linearReferenceEntityInitializer;
            
            var selectColumnString = "";
            var prColKey = prColAtrr.Name;
            selectColumnString += lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + prColKey + " AS [PRNo]";
            selectColumnString += ", " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + startMP.Name + " AS [BMP]";
            selectColumnString += ", " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + endMP.Name + " AS [EMP]";
            selectColumnString += ", fw.FromDesc + ' and '+ fw.ToDesc AS 'Between'";
            selectColumnString += ", alias.FullName as [Road Name]";
            var aliasFiledDescriptors = new Dictionary<string, string>();
            selectColumnString += ", " + tsql.BuildCommaDelimetedSelectList(EntityInitializer, false, aliasFiledDescriptors);
            selectColumnString += ", " + userFeatureTableName + ".UID " + Environment.NewLine;

            var fromAndJoinClause = tsql.BuildEntityFromAndJoins(EntityInitializer, false);
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += "INNER JOIN " + userFeatureTableName + " ON " + userFeatureTableName + ".ID=" + EntityInitializer.Table.Schema + "." + EntityInitializer.Table.Name + ".ID";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += "INNER JOIN " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + " ON " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".AssetID=" + EntityInitializer.Table.Schema + "." + EntityInitializer.Table.Name + ".ID";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += "INNER JOIN dbo.FW_FWSegMst fw ON fw.ID=" + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + ".LinkID";
            fromAndJoinClause += Environment.NewLine;
            fromAndJoinClause += "INNER JOIN dbo.ROAD_AliasPR alias ON " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + prColKey + "=alias.PRNo";
            
            var whereClause = "WHERE " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + prColKey + "=@PRNo";
            var orderByClause = "ORDER BY alias.FullName, " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + prColKey + ", " + lrEntityType.Table.Schema + "." + lrEntityType.Table.Name + "." + startMP.Name;

            var lastQuery = "SELECT DISTINCT " + selectColumnString + " " + Environment.NewLine + " " + fromAndJoinClause + " " + Environment.NewLine + " " + whereClause + " " + Environment.NewLine + " " + orderByClause;
            return lastQuery;
        }
        #endregion

        /// <summary>
        /// Turns each row into an entity: base columns through ToEntity, UID from the "UID" column,
        /// foreign items, and custom field data read from the same row. The selection flag is
        /// assigned after DatabaseStateInitialized.
        /// </summary>
        private IEnumerable<T> ConvertSelectionInfoToListItems(DataTable selectionInfo)
        {
            var results = new Dictionary<string, List<IEntityModel>>();
            var allAssets = new List<T>();
            foreach (DataRow dr in selectionInfo.Rows)
            {
                var item = ToEntity(dr, false);

                // The "UID" column must hold a non-null int, or the unboxing cast throws.
                item.UID = (int) dr["UID"];
                AddForeignItems(item, dr);
                if (CustomFields.HasCustomFields)
                {
                    // The cast to IInstanceDataEntity requires T to implement it whenever this set
                    // has custom fields.
                    var custInst = (CustomFieldTableInstance)CustomFields.CustomFieldsDBSet.ToEntity(dr, false);
                    ((IInstanceDataEntity)item).CustomData = custInst; 
                }
                item.DatabaseStateInitialized();
                // Tables without an IsSelectedOnMap column, such as those returned by the
                // selection queries here, mark every item as selected.
                if (dr.Table.Columns.Contains("IsSelectedOnMap"))
                {
                    var isSelectedOnMap = (bool)dr["IsSelectedOnMap"];
                    item.IsSelectedOnMap = isSelectedOnMap;
                }
                else
                {   
                    item.IsSelectedOnMap = true;
                }

                allAssets.Add(item);
            }
            return allAssets;
        }

        /// <summary>
        /// Looks up the shape UID for a feature ID in RSUser.&lt;ShapeTable&gt;_FEA; the scalar is
        /// parsed from its text, so any integer type converts, and non-numeric text throws
        /// FormatException.
        /// </summary>
        public int FindUIDForFeatureID(int infoFeatureID)
        {
            var shapeTable = ShapeLayer.LayerDefaults.ShapeTable;
            var query = "SELECT UID FROM RSUser." + shapeTable + "_FEA WHERE ID=@ID";
            return int.Parse(Inline.GetScalar(ConnectionProvider, query, new object[] { "@ID", infoFeatureID }).ToString());
        }

        /// <summary>
        /// Reads UID, asset ID and PRNo for this layer's features on one PR from the reference
        /// table that matches the layer's linear reference type; None and SegmentSpanningLinks
        /// throw.
        /// </summary>
        public DataTable GetFeaturesForPRNo(int getPRNo)
        {
            EntityDBInitializer referenceInitializer;
            Type referenceType;
            switch (ShapeLayer.LinearReferenceType)
            {
                case LinearReferenceType.None:
                    throw new ArgumentOutOfRangeException();
                case LinearReferenceType.Polygon:
                    referenceInitializer = (EntityDBInitializer)SharedDAL.OM.Network.PolygonReference.EntityInitializer;
                    referenceType = typeof(PolygonReference);
                    break;
                case LinearReferenceType.PointAsPoint:
                case LinearReferenceType.PointAsPerpendicularLine:
                    referenceInitializer = (EntityDBInitializer)SharedDAL.OM.Network.PointReference.EntityInitializer;
                    referenceType = typeof(PointReference);
                    break;
                case LinearReferenceType.SegmentWithinLink:
                    referenceInitializer = (EntityDBInitializer)SharedDAL.OM.Network.LineSingleLinkReference.EntityInitializer;
                    referenceType = typeof(LineSingleLinkReference);
                    break;
                case LinearReferenceType.SegmentSpanningLinks:
                    throw new ArgumentOutOfRangeException();
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Column names come from ColumnAttribute on the reference type's properties, so the
            // SQL follows the entity mapping rather than fixed names.
            var assetIDColumnName = referenceType.GetRuntimeProperty("AssetID").GetCustomAttribute<ColumnAttribute>().Name;
            var corridorColumnName = referenceType.GetRuntimeProperty("CorridorID").GetCustomAttribute<ColumnAttribute>().Name;
            var layerTypeColumnName = referenceType.GetRuntimeProperty("LayerTypeID").GetCustomAttribute<ColumnAttribute>().Name;
            var shapeTableName = ShapeLayer.LayerDefaults.ShapeTable;
            var referenceTable = referenceInitializer.Table.Schema + "." + referenceInitializer.Table.Name;

            var query = "SELECT shp.UID, " + referenceTable + "." + assetIDColumnName + ", " + referenceTable + "." + corridorColumnName + " AS [PRNo]" + Environment.NewLine;
            query += "FROM " + referenceTable + Environment.NewLine;
            query += "INNER JOIN RSUser." + shapeTableName + "_FEA AS shp WITH (NOLOCK) ON " + referenceTable + "." + assetIDColumnName + " = shp.ID " + Environment.NewLine;
            // The layer ID is written into the text while the PR number goes in as the @PRNo
            // parameter.
            query += "WHERE " + referenceTable + "." + layerTypeColumnName + "=" + RoadsoftLayerType.ID + " AND " + referenceTable + "." + corridorColumnName + "=@PRNo";

            return Inline.GetDataTable(ConnectionProvider, query, new object[] { "@PRNo", getPRNo });
        }

        /// <summary>
        /// After the base retrieve, it attaches any point, polygon or line reference property that
        /// T declares, looked up on the network named by LinearNetworkComponentAttribute or the
        /// road network by default. It then calls DatabaseStateInitialized after those values are
        /// set.
        /// </summary>
        public override T Retrieve(int id, bool populateCollections = true, DbTransaction transaction = null, IRelationshipRecursionShield recursionShield = null)
        {
            var entity = base.Retrieve(id, populateCollections, transaction, recursionShield);
            var pointReferenceProperty = EntityInitializer.Type.GetRuntimeProperties().FirstOrDefault(pr => pr.PropertyType == typeof(PointReference));
            var networkAtt = typeof(T).GetCustomAttribute<LinearNetworkComponentAttribute>();
            RoadsoftNetwork network;
            if (networkAtt != null)
            {
                // FirstOrDefault gives null when the attribute's network ID is not among the
                // built-in networks, and that null is passed on to the reference lookups.
                network = RoadsoftNetwork.BuiltinNetworks.FirstOrDefault(n => n.ID == networkAtt.LinearNetworkID);
            }
            else
            {
                network = RoadsoftNetwork.Road;
            }

            if (pointReferenceProperty != null)
            {
                // Reads the property, which resolves the layer type on first use.
                var pointReference = DBSetRoadsoftSharedExtensions.Retrieve(SharedDAL.OM.Network.PointReference, network, RoadsoftLayerType, (IShape)entity);
                // A missing reference leaves the property at whatever the base retrieve produced.
                if (pointReference != null)
                    pointReferenceProperty.SetValue(entity, pointReference);
            }

            var polygonReferenceProperty = EntityInitializer.Type.GetRuntimeProperties().FirstOrDefault(pr => pr.PropertyType == typeof(PolygonReference));
            if (polygonReferenceProperty != null)
            {
                var polygonReference = DBSetRoadsoftSharedExtensions.Retrieve(SharedDAL.OM.Network.PolygonReference, network, RoadsoftLayerType, (IShape)entity);
                if (polygonReference != null)
                    polygonReferenceProperty.SetValue(entity, polygonReference);
            }

            var lineReferenceProperty = EntityInitializer.Type.GetRuntimeProperties().FirstOrDefault(pr => pr.PropertyType == typeof(LineSingleLinkReference));
            if (lineReferenceProperty != null)
            {
                var lineReference = DBSetRoadsoftSharedExtensions.Retrieve(SharedDAL.OM.Network.LineSingleLinkReference, network, RoadsoftLayerType, (IShape)entity);
                if (lineReference != null)
                    lineReferenceProperty.SetValue(entity, lineReference);
            }

            // Runs after all reference properties have been assigned, so the recorded state
            // includes them.
            entity.DatabaseStateInitialized();
            return entity;
        }

        private void Entity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsSelectedOnMap changes are forwarded; sender must be a T for the cast.
            if (e.PropertyName == "IsSelectedOnMap")
            {
                OnShapeSelectionChanged((T)sender);
            }
        }

        protected virtual void OnShapeSelectionChanged(T e)
        {
            ShapeSelectionChanged?.Invoke(this, new ShapeSelectionChangedEventArgs<T>(e));
        }
        #endregion
        #endregion

        #region Model-Relationship Search
        /// <summary>
        /// Maps table keys to SELECT text for export. It starts at this entity and follows only
        /// relationships flagged CopyEntity, visiting each initializer once. It adds custom field,
        /// custom lookup, settings and junction tables along the way, and ends with the
        /// CustomColumn table.
        /// </summary>
        public Dictionary<string, string> BuildEntityMirrorExportTableList()
        {
            var selects = new Dictionary<string, string>();
            var alreadySearched = new List<EntityDBInitializer>();
            Action<EntityDBInitializer> searchClasses = null;
            var tsql = SQLLanguageService.GetImplementation(SqlImplementation.TSQL);
            searchClasses = (initializer) =>
            {
                if (alreadySearched.Contains(initializer)) return;
                alreadySearched.Add(initializer);

                var set = DBContext.GetDBSet(initializer);
                if (set == null)
                {
                    // An initializer with no registered set gets a plain DBSet<> built with this
                    // connection and the T-SQL service, attached to the same context.
                    set = (IDBSet)Activator.CreateInstance(typeof(DBSet<>).MakeGenericType(initializer.Type), ConnectionProvider, tsql);
                    set.DBContext = DBContext;
                }
                var excludedAttributes = new List<Type> { typeof(ExportImportDisabledAttribute) };
                // Columns marked ExportImportDisabledAttribute are left out; Add throws
                // ArgumentException if two initializers share a table key.
                selects.Add(initializer.TableKey, set.SelectStringMinusExcludes(excludedAttributes));

                if (initializer.CustomFieldsInitializer != null && initializer.Table.IncludeCustomFieldsTable)
                {
                    var customFieldsInitializer = (EntityDBInitializer)initializer.CustomFieldsInitializer;
                    if (!selects.ContainsKey(customFieldsInitializer.TableKey))
                    {
                        selects.Add(customFieldsInitializer.TableKey, ((IDBSet)set.CustomFieldHelper.CustomFieldsDBSet).SelectString);
                        IEnumerable<CustomColumn> lookupColumns = ((GenericDAL<CustomColumn>)CustomFieldHelperBase.CustomFields.CustomColumns).Retrieve();
                        // Keeps active custom columns on this custom field table whose custom type
                        // Guid equals the fixed value; each of them contributes its lookup table.
                        lookupColumns = lookupColumns.Where(cc => cc.Table == customFieldsInitializer.Table.Name && cc.Schema == customFieldsInitializer.Table.Schema && cc.IsActive && ((IDatabaseEntity)cc.CustomType).Guid == "96D26ABC-D99C-44B1-9AFE-BB017E780058");
                        if (lookupColumns.Any())
                        {
                            foreach (var column in lookupColumns)
                            {
                                var lookupTable = "[" + column.LookupTableSchema + "].[" + column.LookupTableName + "]";
                                // A lookup table shared by several columns is added once.
                                if (!selects.ContainsKey(lookupTable))
                                    selects.Add(lookupTable, "SELECT * FROM " + lookupTable);
                            }
                        }
                    }
                }

                if (initializer.SettingsInitializer != null)
                {
                    var settingsInitializer = (EntityDBInitializer)initializer.SettingsInitializer;
                    if (!selects.ContainsKey(settingsInitializer.TableKey))
                    {
                        // Settings tables are exported whole, keyed by the settings initializer's
                        // table key, and skipped if already listed.
                        selects.Add(settingsInitializer.TableKey, "SELECT * FROM " + settingsInitializer.TableKey);
                    }
                }

                foreach (var f in initializer.RelationshipResolvers)
                {
                    if (f.ForeignAttribute.Features.HasFlag(ForeignAttribute.RelationshipFeature.CopyEntity))
                    {
                        if (f.RelData.HasJunctionTable)
                        {
                            // Junction entries use Add without a key check, so reaching the same
                            // junction table twice throws ArgumentException.
                            var junctionSelect = "SELECT * FROM " + tsql.TableKey(f.RelData.JunctionTable.Table);
                            selects.Add(tsql.TableKey(f.RelData.JunctionTable.Table), junctionSelect);
                        }
                        searchClasses((EntityDBInitializer)f.ForeignInitializer);
                    }
                }
            };

            searchClasses((EntityDBInitializer)EntityInitializer);
            // Added last with Add, so this key must not already be in the dictionary.
            selects.Add("[CustomFields].[CustomColumn]", "SELECT * FROM [CustomFields].[CustomColumn]");
            return selects;
        }

        /// <summary>
        /// Walks the same CopyEntity relationships as the export list but returns the sets
        /// themselves. An initializer with no registered set is skipped and its relationships are
        /// not followed. Each followed relationship is also recorded in the out list.
        /// </summary>
        public override Dictionary<IEntityDBInitializer, IDBSet> BuildDependentEntityInitializerList(out List<IRelationshipResolver> relationships)
        {
            var rels = new List<IRelationshipResolver>();
            var selects = new Dictionary<IEntityDBInitializer, IDBSet>();
            var alreadySearched = new List<IEntityDBInitializer>();
            Action<IEntityDBInitializer> searchClasses = null;
            searchClasses = (initializer) =>
            {
                if (alreadySearched.Contains(initializer)) return;
                alreadySearched.Add(initializer);

                var set = DBContext.GetDBSet(initializer);
                if (set == null)
                    return;
                selects.Add(initializer, set);

                var foreignKeys = initializer.RelationshipResolvers;
                foreach (var f in foreignKeys)
                {
                    if (f.ForeignAttribute.Features.HasFlag(ForeignAttribute.RelationshipFeature.CopyEntity))
                    {
                        // A relationship is recorded even when its foreign initializer was already
                        // visited, since the visited check happens inside the recursive call.
                        rels.Add(f);
                        searchClasses(f.ForeignInitializer);
                    }
                }
            };

            searchClasses(EntityInitializer);
            
            relationships = rels;
            return selects;
        }
        #endregion
    }
}
