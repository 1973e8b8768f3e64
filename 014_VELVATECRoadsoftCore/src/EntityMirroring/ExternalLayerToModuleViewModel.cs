/*
 * Turns the features of a chosen external vector map layer into database entities of a given
 * module type, ready for WinForms binding. Setting SourceLayer builds the list of target
 * properties that can be paired with layer fields. BuildResultsList then reads every shape,
 * creates one instance of Type per shape and fills it from the field pairings. Each instance is
 * stored with the shape UID in EntryDataTable. ImportDataCommand runs BeginDataImport, which saves
 * each instance and attaches a point, sidewalk or link-asset network reference. It also copies
 * each shape into the builtin SQL layer, so SourceLayer and BuildResultsList must run before an
 * import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared.OM;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Data.Common;
using VELVATEC.Roadsoft.Shared.Length;

namespace VELVATEC.Roadsoft.Core.EntityMirroring {
    /// <summary>
    /// Raises PropertyChanged for its bindable properties, and the setters that gate commands also
    /// call ChangeCanExecute so bound buttons enable and disable with the state.
    /// </summary>
    internal class ExternalLayerToModuleViewModel : INotifyPropertyChanged {
        /// <summary>
        /// Target layer: its layer type names the SQL layer written to during import and supplies
        /// the coordinate system and layer type ID, and it is refreshed once the import finishes.
        /// </summary>
        readonly BuiltinMapLayer _BuiltinMapLayer;
        RSMapLayer _SourceLayer;
        DataRow _SelectedDataRow;
        /// <summary>
        /// Pairs each target property with its source field and value mapping; replaced on every
        /// BuildResultsList call and read while filling each row.
        /// </summary>
        IReadOnlyDictionary<PropertyDefinitionWrapper, MappedPropertyToField> _Results;
        /// <summary>
        /// Top-level configurable properties of Type, set by RebuildPropertyGridColumnList and used
        /// at import to merge lookup values across entities.
        /// </summary>
        IEnumerable<PropertyInfo> _PropertyList;
        bool _AreAllEntiresValid;
        string _InvalidEntryCount;
        DataTable _EntryDataTable;
        IDBSet _OmdbSet;
        IEnumerable<PropertyDefinitionWrapper> _Properties;
        /// <summary>
        /// Flattened list of mappable properties; Properties exposes this same list object, and
        /// AddCustomField appends to it.
        /// </summary>
        List<PropertyDefinitionWrapper> _MappablePropertyList;

        public RoadsoftModuleType ModuleType { get; }
        /// <summary>
        /// Replaced by a fresh column on every BuildResultsList call, because a DataColumn can
        /// belong to only one DataTable at a time.
        /// </summary>
        public DataColumn ItemColumn { get; private set; } = new DataColumn("Item", typeof(object));
        /// <summary>
        /// Holds the source shape UID so each row can be traced back to its feature during import;
        /// also recreated per build for the same one-table rule.
        /// </summary>
        public DataColumn ShapeUID { get; private set; } = new DataColumn("UID", typeof(int));
        public BindingList<RSMapLayer> SourceLayerOptions { get; }

        public Type Type { get; }
        public static readonly ContainerLookupValue<PropertyInfo> NoMapping = new ContainerLookupValue<PropertyInfo>(0, "No Mapping", null);

        /// <summary>
        /// Only stores collaborators and builds the commands; no layer is read until SourceLayer is
        /// assigned, which triggers the property list rebuild.
        /// </summary>
        public ExternalLayerToModuleViewModel(Type type, BindingList<RSMapLayer> sourceLayerOptions, BuiltinMapLayer builtinMapLayer, IDBSet omDBSet, RoadsoftModuleType moduleType, ViewManager viewManager) {
            _BuiltinMapLayer = builtinMapLayer;
            _OmdbSet = omDBSet;
            ModuleType = moduleType;
            this.SourceLayerOptions = sourceLayerOptions;
            this.Type = type;
            this.ViewManager = viewManager;
            // Enabled only while a row is selected; the SelectedDataRow setter calls
            // ChangeCanExecute so this is re-evaluated.
            this.EditCurrentRowCommand = new WinCommand(
                o => EditRowEntity(this.SelectedDataRow),
                o => SelectedDataRow != null);

            // Exceptions from the import are shown to the user instead of propagating out of the
            // command; the command is enabled only while AreAllEntiresValid is true.
            this.ImportDataCommand = new WinCommand(o => {
                try
                {
                    this.BeginDataImport();
                }
                catch (Exception ex)
                {
                    ex.DisplayException();
                }
            },
            o => AreAllEntiresValid);
        }

        /// <summary>
        /// Saves each row's entity, adds a network reference by entity kind, copies its shape into
        /// the builtin SQL layer, then refreshes the builtin layer. An exception that escapes
        /// leaves entities created so far in the database, but SaveAll is never reached.
        /// </summary>
        private void BeginDataImport() {
            DRAROVEL_LayerVector layer = this.SourceLayer.DRAROVELLayer as DRAROVEL_LayerVector;
            // The SQL-backed layer is opened by the builtin layer type's layer name and disposed
            // when the using block ends, after SaveAll has written the added shapes.
            using (SqlMapLayer mapLayer = (SqlMapLayer)VELVATEC.Tatuk.SqlMapLayer.Load(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, _BuiltinMapLayer.RSLayerType.TatukLayerName)) {
                DRAROVEL_LayerVector sqlLayer = mapLayer;
                // Copies the builtin layer's coordinate system so shapes added below are stored in
                // the same system as the layer they will appear in.
                sqlLayer.CS = _BuiltinMapLayer.DRAROVELLayer.CS;
                // Runs before any Create so rows whose lookup values hash alike share one instance
                // when saved.
                MergeCustomTypes(this.EntryDataTable.Rows.Cast<DataRow>().Select(dr => dr[ItemColumn.ColumnName]), this._PropertyList);

                // Shapes are referenced against the framework segment layer of the current view;
                // the generator is disposed after the last row.
                BuiltinMapLayer roadLayer = (BuiltinMapLayer)this.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.FrameworkSegment];

                // The same list is passed by ref to every GetReferencedPoint call in this import,
                // so it is shared across all rows and vertices.
                List<double> precisionList = new List<double>();
                for (int i = 0; i <= 12; i++) {
                    precisionList.Add(0);
                }
                using (ReferencedPointGenerator pointGenerator = new ReferencedPointGenerator(roadLayer)) {
                    foreach (DataRow dr in this.EntryDataTable.Rows) {
                        int shapeUID = (int)dr[ShapeUID.ColumnName];
                        DRAROVEL_Shape shape = layer.GetShape(shapeUID);

                        IDatabaseEntity entity = (IDatabaseEntity)dr[ItemColumn.ColumnName];
                        // The entity is saved first because the returned ID is written into every
                        // reference created below.
                        int entityID = _OmdbSet.Create(entity);
                        // Entity types carrying a linear network attribute get the builtin network
                        // with the matching ID; rsNetwork stays null without the attribute or
                        // without a match.
                        LinearNetworkComponentAttribute networkAtt = entity.GetType().GetCustomAttribute<LinearNetworkComponentAttribute>();
                        RoadsoftNetwork rsNetwork = null;
                        if (networkAtt != null) {
                            rsNetwork = RoadsoftNetwork.BuiltinNetworks.FirstOrDefault(network => network.ID == networkAtt.LinearNetworkID);
                        }

                        // Three kinds get references: points, sidewalks and link assets; any other
                        // entity is only saved and has its shape copied.
                        if (entity is IPoint) {
                            DRAROVEL_ShapePoint shapePoint = shape.AsPoint();
                            IPoint point = entity as IPoint;
                            // Latitude and longitude come from the shape's first point in the
                            // viewer reference coordinate system and are stored on the point
                            // reference.
                            GeoPosition wgs84Point = new GeoPosition(shape.GetFirstPoint(), layer.Viewer.Ref.CS);
                            // A referencing failure is shown and the loop moves on; the entity
                            // stays created without a point reference and its shape is still
                            // copied.
                            try {
                                DALRINOR.Roadsoft.Shared.PCL.PointReference pointReference = pointGenerator.GetReferencedPoint(shapePoint, ref precisionList).ToPointReference(_BuiltinMapLayer.RSLayerType, entityID, true, wgs84Point.Latitude, wgs84Point.Longitude, rsNetwork);
                                SharedDAL.OM.Network.PointReference.Create(pointReference);
                                point.PointReference = pointReference;
                                entity.Save();
                            }
                            catch (Exception ex) {
                                ex.DisplayException();
                            }
                        }
                        else if (entity is SidewalkModel) {
                            // A sidewalk is placed on the nearest road arc, using search boxes
                            // around both of its end points.
                            SidewalkModel sw = entity as SidewalkModel;
                            // Reset to 0 first, so a sidewalk with no nearby arc is saved with
                            // PRNo 0 and no segment or milepoints set here.
                            sw.PRNo = 0;
                            // Converts 5 meters into the road layer's units to get the half-width
                            // of each search box.
                            double range = TatukUtils.UnitsMeters.ToUnits(pointGenerator.RoadLayer.GetUnits(), 5);
                            DRAROVEL_Point firstPoint = shape.GetFirstPoint();
                            // A first point at (100, 200) with range 5 gives the box X 95 to 105,
                            // Y 195 to 205; shapes from both boxes go into one list, so a shape
                            // may appear twice.
                            List<DRAROVEL_Shape> shapes = pointGenerator.RoadLayer.GetShapes(new Tatuk.Extent(firstPoint.X - range, firstPoint.X + range, firstPoint.Y - range, firstPoint.Y + range));
                            DRAROVEL_Point lastPoint = shape.GetLastPoint();
                            shapes.AddRange(pointGenerator.RoadLayer.GetShapes(new Tatuk.Extent(lastPoint.X - range, lastPoint.X + range, lastPoint.Y - range, lastPoint.Y + range)));
                            double minDistance = double.MaxValue;
                            DRAROVEL_ShapeArc shortestArc = null;
                            foreach (DRAROVEL_Shape s in shapes) {
                                // Distance is always measured from the sidewalk's first point,
                                // even for shapes found near its last point.
                                double distance = s.Distance(shape.GetFirstPoint(), TatukUtils.UnitsMeters.ToUnits(pointGenerator.RoadLayer.GetUnits(), 5));
                                if (distance < minDistance) {
                                    minDistance = distance;
                                    // Tracks the closest shape; if that shape is not an arc the
                                    // cast yields null and the segment lookup below is skipped.
                                    shortestArc = s as DRAROVEL_ShapeArc;
                                }
                            }
                            if (shortestArc != null) {
                                BuiltinMapLayer intLayer = (BuiltinMapLayer)this.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Intersection];
                                // Converts the arc's layer UID into a segment ID to load the
                                // segment's begin and end point IDs.
                                FWSegment closestSegment = new FWSegment(((BuiltinMapLayer)pointGenerator.RoadLayer).GetIDForUID((int)shortestArc.Uid));
                                // Returns the segments on every intersection leg at either end
                                // point of the nearest segment.
                                string sql = @"SELECT [FWSegID]
                                          FROM [dbo].[IntersectionLegs]
                                             INNER JOIN [dbo].[Intersection] ON [ID] = [PointID]
                                          WHERE [PtID] = @BPT OR [PtID] = @EPT";
                                // Parameters are passed as alternating name and value arguments.
                                DataTable dt = DALUtils.Inline.GetDataTable(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@BPT", closestSegment.BPT, "@EPT", closestSegment.EPT);
                                // Starts at MaxValue, so the first leg whose shape is found
                                // replaces the spatially nearest segment, and later legs win only
                                // with a smaller angle gap.
                                double minAngleDifference = double.MaxValue;
                                foreach (DataRow row in dt.Rows) {
                                    FWSegment crossingSegment = new FWSegment((int)row["FWSegID"]);
                                    DRAROVEL_Shape crossingEST;
                                    crossingEST = ((DRAROVEL_LayerVector)pointGenerator.RoadLayer.DRAROVELLayer).GetShape(crossingSegment.UID);
                                    if (crossingEST != null) {
                                        // Picks the leg closest in direction to the sidewalk: a
                                        // sidewalk angle of 90 against legs at 10 and 85 gives
                                        // gaps of 80 and 5, so the 85 leg is chosen.
                                        double angle = Math.Abs(shape.GetAngle(false) - crossingEST.GetAngle(false));
                                        if (angle < minAngleDifference) {
                                            minAngleDifference = angle;
                                            closestSegment = crossingSegment;
                                            shortestArc = (DRAROVEL_ShapeArc)crossingEST;
                                        }
                                    }
                                }
                                // Segment ID and PR number come from the finally chosen segment,
                                // which is either a leg or the nearest arc when no leg shape was
                                // found.
                                sw.FWSegID = closestSegment.ID;
                                sw.PRNo = (PR)closestSegment.PRNo;
                                var forward = 1;
                                int p1 = 0;
                                int p2 = 0;
                                double x = 0;
                                // Both end points are projected onto the chosen arc; p1, p2 and x
                                // are reused as ref scratch values and not read afterwards.
                                double distance1 = shortestArc.GetDistanceOnLine(shape.GetFirstPoint(), ref p1, ref p2, ref x);
                                double distance2 = shortestArc.GetDistanceOnLine(shape.GetLastPoint(), ref p1, ref p2, ref x);
                                if (forward != 0) {
                                    // Swaps so BMP never exceeds EMP: distances 0.3 and 0.1 become
                                    // 0.1 and 0.3.
                                    if (distance1 > distance2) {
                                        var tempDistance = distance1;
                                        distance1 = distance2;
                                        distance2 = tempDistance;
                                    }
                                    // Milepoints are the segment's BMP plus the along-arc distance
                                    // converted from road units to miles, e.g. BMP 2.0 plus 0.1
                                    // miles gives 2.1.
                                    sw.BMP = closestSegment.BMP + (decimal)pointGenerator.RoadLayer.GetUnits().ToUnits(TatukUtils.UnitsMiles, distance1);
                                    sw.EMP = closestSegment.BMP + (decimal)pointGenerator.RoadLayer.GetUnits().ToUnits(TatukUtils.UnitsMiles, distance2);
                                }
                            }
                            // Saved in every case, including when no arc was found.
                            sw.Save();
                        }

                        // Added to process LinearAsset models
                        else if (entity is ILinkAsset) {
                            ILinkAsset linearAssetModel = entity as ILinkAsset;

                            // Setting the Calculated Length.
                            Length calculatedLength = Length.FromDouble(VELVATEC.Tatuk.Convert.Measurement(((DRAROVEL_Shape)(DRAROVEL_ShapeArc)shape).Length(), this.SourceLayer.GetUnits(), TatukUtils.UnitsMeters), VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Meters);
                            calculatedLength = calculatedLength.ToNewUnits((VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit)linearAssetModel.CalculatedLengthUnit.ID);
                            linearAssetModel.CalculatedLength = (double)calculatedLength.Magnitude;

                            //Setting the LineReference based of LinearAssetModels.
                            bool isLineReferenceCreated = false;
                            // Vertices are tried in order, and the first one that can be
                            // referenced supplies the whole line reference.
                            for (int pointNumber = 0; pointNumber < shape.GetNumPoints(); pointNumber++) {
                                // Each vertex is wrapped in a one-part point shape because the
                                // generator references point shapes.
                                DRAROVEL_ShapePoint singlePoint = new DRAROVEL_ShapePoint();
                                singlePoint.AddPart();
                                singlePoint.AddPoint(shape.GetPoint(0, pointNumber));
                                // The stored position always comes from the shape's first point,
                                // whichever vertex is being tried.
                                GeoPosition wgs84Point = new GeoPosition(shape.GetFirstPoint(), layer.Viewer.Ref.CS);
                                try {
                                    ReferencedPoint refPoint = pointGenerator.GetReferencedPoint(singlePoint, ref precisionList);
                                    // A null result means this vertex could not be referenced, so
                                    // the next vertex is tried.
                                    if (refPoint != null) {
                                        LineSingleLinkReference lineSingleLinkReference = new LineSingleLinkReference();
                                        lineSingleLinkReference.AssetID = entityID;
                                        lineSingleLinkReference.LinkID = refPoint.FWSegID;
                                        lineSingleLinkReference.CorridorID = refPoint.PR.ID;
                                        lineSingleLinkReference.EMP = System.Convert.ToDouble(refPoint.EMP);
                                        lineSingleLinkReference.BMP = System.Convert.ToDouble(refPoint.BMP);
                                        lineSingleLinkReference.LayerTypeID = _BuiltinMapLayer.RSLayerType.ID;
                                        lineSingleLinkReference.RefPointID = refPoint.PtID;
                                        lineSingleLinkReference.OffsetPosition = (short)refPoint.Side;
                                        lineSingleLinkReference.CalculatedLength = linearAssetModel.CalculatedLength;
                                        lineSingleLinkReference.Network = rsNetwork;
                                        LineSingleLinkReference lStLinkReference = lineSingleLinkReference;
                                        // The reference is created in the database before it is
                                        // attached, and the entity is saved with it.
                                        SharedDAL.OM.Network.LineSingleLinkReference.Create(lStLinkReference);
                                        linearAssetModel.LineReference = lStLinkReference;
                                        entity.Save();
                                        isLineReferenceCreated = true;
                                        //Breaking anyway at the first point process the first SingleLinkReference
                                        break;
                                    }
                                }
                                catch (Exception ex) {
                                    // A failure on one vertex is shown and the next vertex is
                                    // still tried.
                                    ex.DisplayException();
                                }
                            }
                            //If the creation of LineReference FAILS. In this case perform a dummy creation.
                            if (!isLineReferenceCreated) {
                                // With no vertex referenced, the asset still gets a reference
                                // whose IDs and milepoints are all -1. It is not passed to Create;
                                // it is only assigned and saved with the entity.
                                LineSingleLinkReference lineSingleLinkReference = new LineSingleLinkReference();
                                lineSingleLinkReference.AssetID = -1;
                                lineSingleLinkReference.LinkID = -1;
                                lineSingleLinkReference.CorridorID = -1;
                                lineSingleLinkReference.EMP = -1;
                                lineSingleLinkReference.BMP = -1;
                                lineSingleLinkReference.LayerTypeID = -1;
                                lineSingleLinkReference.RefPointID = "-1";
                                lineSingleLinkReference.OffsetPosition = 0;
                                lineSingleLinkReference.CalculatedLength = linearAssetModel.CalculatedLength;
                                lineSingleLinkReference.Network = rsNetwork;
                                LineSingleLinkReference lStLinkReference = lineSingleLinkReference;
                                linearAssetModel.LineReference = lStLinkReference;
                                entity.Save();
                            }
                        }




                        // Runs for every row whatever its kind; AddShape returns the copy held by
                        // the SQL layer, and that copy gets the new entity ID so the feature links
                        // to its record.
                        shape = sqlLayer.AddShape(shape, false);
                        shape.SetField("ID", entity.ID);
                        // The row's Item object is disposed once imported, so EntryDataTable still
                        // holds disposed entities afterwards.
                        entity.Dispose();
                    }
                }

                // All added shapes are persisted in one call after the loop.
                sqlLayer.SaveAll();
            }
            // The layer refresh touches the UI, so it is marshalled with a blocking Invoke when
            // the import runs off the form's thread.
            if (this.ViewManager.HostingForm.InvokeRequired) {
                this.ViewManager.HostingForm.Invoke(new System.Threading.ThreadStart(() => {
                    _BuiltinMapLayer.DataUpdated();
                    _BuiltinMapLayer.PopulateUserFeatureTable();
                }));
            }
            else {
                _BuiltinMapLayer.DataUpdated();
                _BuiltinMapLayer.PopulateUserFeatureTable();
            }
        }

        /// <summary>
        /// Only lookup value types count as configurable custom types here, in column typing,
        /// property filtering and merging alike.
        /// </summary>
        internal static bool IsConfigurableCustomType(Type type) {
            return CrudHelper.IsLookupValue(type);
        }

        /// <summary>
        /// For each lookup-typed property, entities whose values share a hash code are given the
        /// first such instance seen. Values hashing 7, 7, 9 on rows A, B, C make B reuse A's
        /// instance, while C keeps its own. Null values are skipped, and matching uses the hash
        /// code alone.
        /// </summary>
        private static void MergeCustomTypes<T>(IEnumerable<T> entities, IEnumerable<PropertyInfo> propertyList) {
            foreach (PropertyInfo property in propertyList.Where(pi => IsConfigurableCustomType(pi.PropertyType))) {
                Dictionary<int, object> entityHashes = new Dictionary<int, object>();
                foreach (T entity in entities) {
                    object value = property.GetValue(entity);
                    if (value != null) {
                        int hashCode = value.GetHashCode();
                        object hashedValue;
                        if (entityHashes.TryGetValue(hashCode, out hashedValue)) {
                            try {
                                property.SetValue(entity, hashedValue);
                                continue;
                            }
                            catch (Exception ex) {
                                // Wraps the failure with the property and type names, which aborts
                                // the merge and, through the caller, the import.
                                throw new Exception("Error setting property " + property.Name + " on type " + typeof(T).FullName, ex);
                            }
                        }
                        entityHashes.Add(hashCode, value);
                    }
                }
            }
        }

        /// <summary>
        /// Disposes each row's entity before clearing the rows; the table's columns are kept.
        /// </summary>
        public void ClearResultsList() {
            if (EntryDataTable != null) {
                foreach (DataRow dr in EntryDataTable.Rows) {
                    object item = dr[ItemColumn.ColumnName];
                    if (item is IDisposable)
                    {
                        ((IDisposable)item).Dispose();
                    }
                }
                EntryDataTable.Clear();
            }
        }

        /// <summary>
        /// Builds a new table with one row per source shape, filling each row and a new instance of
        /// Type from the field pairings. Any mapping failure throws and leaves EntryDataTable
        /// unchanged. With a live invoker, the clear and the final assignment are both posted to
        /// the UI thread in that order.
        /// </summary>
        public void BuildResultsList(FieldPairingData data, System.Windows.Forms.Control invoker) {
            if (EntryDataTable != null) {
                if (invoker != null && invoker.IsHandleCreated) {
                    // Posted before the later assignment, so it clears the previous table before
                    // the new one replaces it.
                    invoker.BeginInvoke(new System.Threading.ThreadStart(() => {
                        this.ClearResultsList();
                    }));
                }
                else {
                    this.ClearResultsList();
                }
            }

            this._Results = data.MapResults;
            ItemColumn = new DataColumn("Item", typeof(object));

            // Reads features directly from the source layer through its MapLayer conversion.
            DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)(MapLayer)this.SourceLayer;
            DataTable entryDataTable = new DataTable();
            this.ShapeUID = new DataColumn("UID", typeof(int));
            entryDataTable.Columns.Add(this.ShapeUID);
            foreach (var kvp in _Results) {
                PropertyDefinitionWrapper definition = kvp.Key;
                DataColumn definitionColumn = null;
                // Lookup-typed properties show as text columns; all others use the property's own
                // type so values display and sort natively.
                if (IsConfigurableCustomType(definition.PropertyType)) {
                    definitionColumn = new DataColumn(definition.DisplayName, typeof(string));
                }
                else {
                    definitionColumn = new DataColumn(definition.DisplayName, definition.PropertyType);
                }
                if (definitionColumn != null) {
                    entryDataTable.Columns.Add(definitionColumn);
                }
            }

            entryDataTable.Columns.Add(ItemColumn);

            // Walks every shape in the layer with a FindFirst and FindNext cursor over the
            // whole-world extent.
            DRAROVEL_Shape current = layer.FindFirst(DRAROVEL_Utils.GisWholeWorld());
            while (current != null) {
                DataRow dr = entryDataTable.NewRow();
                // Type needs a public parameterless constructor.
                object entity = Activator.CreateInstance(this.Type);
                dr[this.ShapeUID] = current.Uid; 
                foreach (KeyValuePair<PropertyDefinitionWrapper, MappedPropertyToField> kvp in _Results) {
                    PropertyDefinitionWrapper definion = kvp.Key;
                    MappedPropertyToField mapFields = kvp.Value;
                    try {
                        //Logic for not configurable Type, like integer.
                        if (!IsConfigurableCustomType(definion.PropertyType)) {
                            // The field value is turned into a string and looked up in the
                            // pairing's value map; a missing key leaves mapped null.
                            object layerValobjue = current.GetField(mapFields.FieldInfo.Name);
                            PrimitiveValueMapper primitive = (PrimitiveValueMapper)(object)mapFields.Mapping;
                            string mapped;
                            string layerValue = layerValobjue.ToSafeString();
                            primitive.Map.TryGetValue(layerValue, out mapped);

                            //If the the data Type is Enum
                            if (definion.PropertyType.IsEnum) {
                                // Parse the string to enum type for the column found.
                                Array enumData = Enum.GetValues(definion.PropertyType);
                                for (int count = 0; count < enumData.Length; count++) {
                                    if (enumData.GetValue(count).ToString().Equals(mapped)) {
                                        mapped = ((Enum)enumData.GetValue(count)).ToString("D"); //set the underlying value as the enum data.
                                        break;
                                    }
                                }
                            }
                            if (definion.PropertyType.IsEnum)
                            {
                                var enumValue = Enum.Parse(definion.PropertyType, mapped);
                                dr[definion.DisplayName] = enumValue; //sets DataTable row with Enum data .
                                definion.SetValue(entity, enumValue);
                            }
                            else
                            {
                                dr[definion.DisplayName] = mapped; //sets DataTable row with data .
                                // Converts the mapped string to the property type; a null or
                                // unconvertible value throws and is wrapped by the outer catch.
                                object mappedvalue = System.Convert.ChangeType(mapped, definion.PropertyType); // gets mapped data  with type.
                                definion.SetValue(entity, mappedvalue);
                            }
                        }
                        else {
                            if (definion.IsLookupValueProperty()) {
                                object layerAttributeUntyped = current.GetField(mapFields.FieldInfo.Name);
                                string layerAttribute = layerAttributeUntyped.ToSafeString();
                                LookupValueMapper lookupValueMapper = (LookupValueMapper)(object)mapFields.Mapping;
                                LookupValue mapValue;
                                // A layer value with no entry in the map leaves mapValue null, so
                                // the row and the property receive null.
                                lookupValueMapper.Map.TryGetValue(layerAttribute, out mapValue);
                                try {
                                    dr[definion.DisplayName] = mapValue;
                                    definion.SetValue(entity, mapValue);
                                }
                                catch (Exception ex) {
                                    throw new Exception(string.Format("Exception thrown setting LookupValue property {0} on {1}", definion.Name, definion.ReflectedType), ex);
                                }
                            }
                            else {
                                // Configurable types that are not lookup value properties cannot
                                // be mapped from a layer field.
                                throw new NotImplementedException();
                            }
                        }
                    }
                    catch (Exception ex) {
                        // Any mapping error stops the whole build and names the failing property
                        // and its type.
                        throw new Exception(string.Format("Exception thrown mapping property {0} on {1}", definion.Name, definion.ReflectedType), ex);
                    }
                }
                // The built entity travels with its row so it can be edited in place and later
                // imported.
                dr[ItemColumn] = entity;
                entryDataTable.Rows.Add(dr);
                current = layer.FindNext();
            }

            if (invoker != null && invoker.IsHandleCreated) {
                // The table is bound to UI controls, so it is assigned on the UI thread when a
                // live invoker exists.
                invoker.BeginInvoke(new System.Threading.ThreadStart(() => {
                    try {
                        this.EntryDataTable = entryDataTable;
                    }
                    catch (Exception ex) {
                        ex.DisplayException();
                    }
                }));
            }
            else {
                this.EntryDataTable = entryDataTable;
            }
        }

        public string InvalidEntryCount {
            get {
                return _InvalidEntryCount;
            }
            set {
                _InvalidEntryCount = value;
                OnPropertyChanged();
            }
        }

        public bool AreAllEntiresValid {
            get {
                return _AreAllEntiresValid;
            }
            // Set from outside; every change re-evaluates whether the import command may run.
            set {
                _AreAllEntiresValid = value;
                OnPropertyChanged();
                this.ImportDataCommand.ChangeCanExecute();
            }
        }

        public DataTable EntryDataTable {
            get {
                return _EntryDataTable;
            }
            set {
                _EntryDataTable = value;
                OnPropertyChanged();
            }
        }

        public WinCommand ImportDataCommand { get; }

        #region INotifyProperty
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters call this without
        /// arguments.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public RSMapLayer SourceLayer {
            get {
                return _SourceLayer;
            }
            // Assigning a layer immediately rebuilds the mappable property list, which reads the
            // layer's fields, so null cannot be assigned.
            set {
                _SourceLayer = value;
                OnPropertyChanged();
                this.RebuildPropertyGridColumnList();
            }
        }

        /// <summary>
        /// Keeps properties that are browsable and settable and either carry a ColumnAttribute or
        /// have a lookup value type.
        /// </summary>
        internal static IEnumerable<PropertyInfo> GetConfigurablePropertyList(Type propInfoPropertyType) {
            return propInfoPropertyType.GetRuntimeProperties().Where(pi =>
            {
                if (!pi.IsBrowsable()) {
                    return false;
                }
                if (pi.SetMethod == null) {
                    return false;
                }

                if (pi.GetCustomAttribute<ColumnAttribute>() != null) {
                    return true;
                }

                if (IsConfigurableCustomType(pi.PropertyType)) {
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Recomputes the top-level property list, the external field list and the flattened
        /// mappable list, then publishes the result through Properties.
        /// </summary>
        void RebuildPropertyGridColumnList() {
            DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)SourceLayer.DRAROVELLayer;
            this._MappablePropertyList = new List<PropertyDefinitionWrapper>();
            this._PropertyList = GetConfigurablePropertyList(this.Type);
            this.ExternalFields = GetLookupList(layer.Fields);

            // Declared as null first so the lambda can call itself for nested property types.
            Action<IEnumerable<PropertyInfo>, ObjectPropertyInstance> typePropertyListBuilder = null;
            //Build out the list of properties that we can map from and to recursively.
            typePropertyListBuilder = (infos, parent) => {
                List<PropertyInfo> customTypeList = new List<PropertyInfo>();
                // Within each level, plain properties are added in their declared order before any
                // lookup-typed ones.
                foreach (PropertyInfo pri in infos.OrderBy(pri => pri.Order())) {
                    if (!IsConfigurableCustomType(pri.PropertyType)) {
                        _MappablePropertyList.Add(new PropertyDefinitionWrapper(pri));
                    }
                    else {
                        customTypeList.Add(pri);
                    }
                }
                foreach (PropertyInfo pri in customTypeList) {
                    LookupPropertyAttribute lookupMapping;
                    // Lookup value properties are mapped whole; any other configurable property is
                    // expanded into its own type's configurable properties by the recursive call.
                    if (pri.IsLookupValueProperty(out lookupMapping)) {
                        _MappablePropertyList.Add(new PropertyDefinitionWrapper(pri));
                        continue;
                    }

                    IEnumerable<PropertyInfo> propertyInfoEnumerable = GetConfigurablePropertyList(pri.PropertyType);


                    ObjectPropertyInstance parentProperty = new ObjectPropertyInstance(pri.DisplayName(), "",
                        ViewType.MemberOrNestedModel, 0, null, 3);



                    typePropertyListBuilder(propertyInfoEnumerable, parentProperty);
                }
            };
            typePropertyListBuilder(this._PropertyList, null);

            // Types implementing IInstanceDataEntity also expose their user-defined custom
            // columns, read from a freshly created instance.
            if (this.Type.GetTypeInfo().ImplementedInterfaces.Contains(typeof(IInstanceDataEntity))) {
                foreach (CustomColumn column in ((IInstanceDataEntity)Activator.CreateInstance(this.Type)).CustomData.CustomColumns) {
                    _MappablePropertyList.Add(new PropertyDefinitionWrapper(column));
                }
            }
            this.Properties = this._MappablePropertyList;
        }

        /// <summary>
        /// Returns the distinct string values of one field in first-seen order and caches them per
        /// field in the caller's dictionary. The empty list is cached before the scan and filled in
        /// place, so later calls return the same list without rescanning.
        /// </summary>
        internal static IEnumerable<string> GetUniqueFieldValues(DRAROVEL_FieldInfo fieldInfo, RSMapLayer sourceLayer, Dictionary<DRAROVEL_FieldInfo, List<string>> externalUniqueFields) {
            List<string> valueList;
            if (externalUniqueFields.TryGetValue(fieldInfo, out valueList)) {
                return valueList;
            }
            valueList = new List<string>();
            externalUniqueFields.Add(fieldInfo, valueList);
            DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)(MapLayer)sourceLayer;
            DRAROVEL_Shape current = layer.FindFirst(DRAROVEL_Utils.GisWholeWorld());
            while (current != null) {
                string value = current.GetField(fieldInfo.Name).ToSafeString();
                // Duplicates are checked with a linear search, so the cost grows with the number
                // of shapes times the distinct values.
                if (!valueList.Contains(value)) {
                    valueList.Add(value);
                }
                current = layer.FindNext();
            }
            return valueList;
        }

        public IEnumerable<PropertyDefinitionWrapper> Properties {
            get {
                return _Properties;
            }
            set {
                _Properties = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns a separate list holding the same field objects, so later changes to the source
        /// sequence do not affect ExternalFields.
        /// </summary>
        IEnumerable<DRAROVEL_FieldInfo> GetLookupList(IEnumerable<DRAROVEL_FieldInfo> propertyList) {
            List<DRAROVEL_FieldInfo> results = new List<DRAROVEL_FieldInfo>();
            foreach (DRAROVEL_FieldInfo field in propertyList) {
                results.Add(field);
            }
            return results;
        }

        public DataRow SelectedDataRow {
            get {
                return _SelectedDataRow;
            }
            // Each selection change re-evaluates whether the edit command may run.
            set {
                _SelectedDataRow = value;
                OnPropertyChanged();
                this.EditCurrentRowCommand.ChangeCanExecute();
            }
        }

        public WinCommand EditCurrentRowCommand { get; }

        public IEnumerable<DRAROVEL_FieldInfo> ExternalFields { get; private set; }

        /// <summary>
        /// Shows a modal property grid bound directly to the row's entity, so edits change the
        /// object later imported; the dialog is disposed when closed with Done.
        /// </summary>
        void EditRowEntity(DataRow dr) {
            object entity = dr[ItemColumn];
            using (System.Windows.Forms.Form dialog = new System.Windows.Forms.Form()) {
                VisualHint.SmartPropertyGrid.PropertyGrid grid = new VisualHint.SmartPropertyGrid.PropertyGrid() { Left = 0, Top = 0, Width = 275, Height = 400 };
                System.Windows.Forms.Button complete = new System.Windows.Forms.Button() { Text = "Done", Height = 30, Width = 75, Top = 400, Left = 225 };
                complete.Click += (sender, args) => {
                    dialog.Close();
                };
                dialog.Width = 300;
                dialog.Height = 500;
                dialog.Controls.Add(grid);
                dialog.Controls.Add(complete);
                grid.BuildFromModel((PropertyListBase)CommonPCLTypeExtensions.BuildModelForView(entity.GetType()), entity);
                dialog.ShowDialog();
            }
        }
        public ViewManager ViewManager { get; }

        /// <summary>
        /// Asks a fresh instance's custom data to add a field and appends any result to the list
        /// that Properties also exposes; returns null when no field was added.
        /// </summary>
        public async Task<PropertyDefinitionWrapper> AddCustomField(string seedName = "", bool noInterface = false) {
            DALRINOR.Common.DB.PCL.CustomFields.ICustomColumn newField = await ((IInstanceDataEntity)Activator.CreateInstance(this.Type)).CustomData.AddCustomField(seedName, noInterface);
            PropertyDefinitionWrapper customPropertyField = null;
            if (newField != null) {
                customPropertyField = new PropertyDefinitionWrapper((CustomColumn)newField);
                this._MappablePropertyList.Add(customPropertyField);
            }
            return customPropertyField;
        }

        /// <summary>
        /// After the custom field editor closes, the full property list is rebuilt so added,
        /// renamed or removed columns are reflected.
        /// </summary>
        public async Task EditCustomFields() {
            await ((IInstanceDataEntity)Activator.CreateInstance(this.Type)).CustomData.EditCustomFields();
            this.RebuildPropertyGridColumnList();
        }
    }
}
