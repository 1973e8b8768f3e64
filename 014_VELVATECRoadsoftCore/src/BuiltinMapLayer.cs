using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using VELVATEC.Tatuk;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk.Linq;
using VELVATEC.Common.DB.DALUtils;
using static VELVATEC.Roadsoft.Core.CoreUtils;

namespace VELVATEC.Roadsoft.Core
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("14873320-ACA3-4c28-A07F-EBF0164B6D22")]
    [ProgId("VELVATEC.Roadsoft.Core.RSSqlMapLayer")]
    public partial class BuiltinMapLayer : RSMapLayer, IRSSqlMapLayer, ISqlMapLayer, IEquatable<VELVATEC.Tatuk.SqlMapLayer>
    {
        /// <summary>
        /// Cached legend fields available for this layer.
        /// </summary>
        private static Dictionary<RoadsoftLayerType, IEnumerable<RSLegendField>> _LegendFieldList;
        #region Create and Delete DB Layers

        /// <summary>
        /// Creates a new builtin layer
        /// </summary>
        /// <param name="tatukLayerName"></param>
        public static void CreateDBLayer(string tatukLayerName)
        {
            CreateDBLayer(tatukLayerName, Extent.Empty);
        }

        /// <summary>
        /// Creates a new builtin layer in the database using an extent
        /// </summary>
        /// <param name="tatukLayerName"></param>
        public static void CreateDBLayer(string tatukLayerName, Extent extent)
        {
            RoadsoftLayerType layerType = RoadsoftLayerType.Unknown;
            DRAROVEL_ShapeType shapeType = DRAROVEL_ShapeType.Point;

            using (DataTable dt = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, "MAP_LayerInfoFromLayerName", "@layerName", tatukLayerName))
            {
                // Throws if the layer name is unknown, because the first row is read without
                // checking the count.
                DataRow dr = dt.Rows[0];
                layerType = (RoadsoftLayerType)(short)dr["ID"];
                shapeType = (DRAROVEL_ShapeType)(byte)dr["ShapeType"];
            }

            CreateDBLayer(tatukLayerName, layerType, shapeType, extent);
        }

        /// <summary>
        /// Creates a new builtin layer
        /// </summary>
        /// <param name="tatukLayerName"></param>
        public static void CreateDBLayer(string tatukLayerName, RoadsoftLayerType layerType, DRAROVEL_ShapeType shapeType)
        {
            CreateDBLayer(tatukLayerName, layerType, shapeType, Extent.Empty);
        }

        /// <summary>
        /// Creates a new builtin layer using an extent
        /// </summary>
        /// <param name="tatukLayerName"></param>
        public static void CreateDBLayer(string tatukLayerName, RoadsoftLayerType layerType, DRAROVEL_ShapeType shapeType, Extent extent)
        {
            try
            {
                List<DRAROVEL_FieldInfo> fieldInfo = new List<DRAROVEL_FieldInfo>();
                List<string> fieldsToIndex = new List<string>();
                Extent extnt = Extent.Empty;

                using (DataTable dtFields = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, "dbo.MAP_ListShapeFields",
                    "@LayerType", (short)layerType))
                {
                    foreach (DataRow dr in dtFields.Rows)
                    {
                        DRAROVEL_FieldInfo fi = new DRAROVEL_FieldInfo();
                        fi.Name = dr["Name"].ToSafeString();
                        fi.FieldType = (DRAROVEL_FieldType)(byte)dr["FieldType"];
                        fi.Width = (int)dr["Width"];
                        fi.Decimal = (int)dr["Decimal"];

                        fieldInfo.Add(fi);

                        if ((bool)dr["Indexed"])
                        {
                            fieldsToIndex.Add(fi.Name);
                        }
                    }
                }

                if (extent != Extent.Empty)
                {
                    extnt = extent;
                }
                else
                {
                    // Without an explicit extent, the new layer gets the framework segment extent.
                    extnt = BuiltinMapLayer.GetFWSegExtent();
                }

                // Any existing tables with this name are dropped first, so creating a layer
                // replaces it and its data.
                BuiltinMapLayer.DeleteDBLayer(tatukLayerName);

                using (VELVATEC.Tatuk.SqlMapLayer.CreateDBLayer(GlobalUserInfo.ConnectionInfo, tatukLayerName, shapeType,
                    extnt,
                    fieldInfo, fieldsToIndex, true))
                {
                }
            }
            catch (Exception e)
            {
                throw new CoreException(string.Format("Exception creating built-in layer [{0}].", layerType), e);
            }
        }

        /// <summary>
        /// Deletes the built-in DB layer named <paramref name="layerName"/> 
        /// </summary>
        public static void DeleteDBLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                throw new ArgumentNullException("layerName", "Parameter 'layerName' can not be null.");
            }

            using (DbConnection connection = ((SqlServerConnectionInfo)GlobalUserInfo.ConnectionInfo).CreateConnection(true))
            {
                connection.Open();

                Procs.ExecuteNonQuery(connection, "FW_DeleteShapeTables", "@ShapeTableName", layerName);

                connection.Close();
            }
        }

        /// <summary>
        /// Gets the indexed fields in the eGIS_ file of the given map layer.
        /// </summary>
        /// <param name="mapLayer">The map layer to find the indexed fields for.</param>
        /// <returns>Enumerable collection of indexed field names.</returns>
        public static IEnumerable<string> GetIndexedFields(RSMapLayer mapLayer)
        {
            if (mapLayer == null)
            {
                throw new ArgumentNullException("mapLayer", "Parameter 'mapLayer' can not be null.");
            }

            List<string> ret = new List<string>();

            using (DataTable indexedFields = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, "MAP_ListShapeFields",
                    "@LayerType", (short)mapLayer.RSLayerType))
            {
                ret.AddRange(from row in indexedFields.AsEnumerable()
                             where (bool)row["Indexed"] == true
                             select row["Name"].ToSafeString());
            }

            return ret;
        }

        /// <summary>
        /// Gets the FWSeg extent as a DRAROVEL_Extent
        /// </summary>
        /// <returns>Extent</returns>        
        public static Extent GetFWSegExtent()
        {
            double xmin, xmax, ymin, ymax;

            using (DataTable extentTable = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, "dbo.MAP_GetFWSegExtent"))
            {
                // Assumes the procedure always returns a row; an empty result throws.
                DataRow row = extentTable.Rows[0];
                xmin = (double)row["XMIN"];
                xmax = (double)row["XMAX"];
                ymin = (double)row["YMIN"];
                ymax = (double)row["YMAX"];
            }

            return Extent.Create(xmin, xmax, ymin, ymax);
        }
        /// <summary>
        /// Returns whether or not the layer for a <see cref="RoadsoftLayerType" /> is empty in the database.
        /// </summary>
        /// <param name="layerType"></param>
        /// <returns></returns>
        public static bool IsLayerEmpty(RoadsoftLayerType layerType)
        {            
            List<IDbDataParameter> dbParameters = new List<IDbDataParameter>();
            var dbParameter = new System.Data.SqlClient.SqlParameter("@IsEmpty", SqlDbType.Bit);
            dbParameter.Direction = System.Data.ParameterDirection.Output;
            dbParameters.Add(dbParameter);
            Procs.ExecuteNonQueryWithOutput(GlobalUserInfo.ConnectionInfo, "dbo.MAP_LayerIsEmpty", dbParameters,
                "@LayerID", (short)layerType);
            // The output bit is read after the call; a NULL result would fail the cast.
            return (bool)dbParameter.Value;
        }


        public override bool IsEmpty()
        {
            return IsLayerEmpty(this.RSLayerType);
        }

        #endregion

        /// <summary>
        /// Load a new thing
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        public static BuiltinMapLayer Load(RoadsoftLayerType layer)
        {
            string layername = SharedUtils.GetTatukLayerNameForLayer(layer);
            return Load(layer, layername, -1);
        }

        /// <summary>
        /// Specialized variant of Load that takes a layername and id
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="layername"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static BuiltinMapLayer Load(RoadsoftLayerType layer, string layername, int ID)
        {
            if (layer == RoadsoftLayerType.LinearPavementMarking)
            {
                return new LinearMarkMapLayer(layername, ID);
            }
            else if (layer == RoadsoftLayerType.Sign)
            {
                return new SignMapLayer(layername, ID);
            }
            else if (layer == RoadsoftLayerType.MapAnnotation)
            {
                return new MapAnnotationMapLayer(layername, ID);
            }
            else if (layer == RoadsoftLayerType.Road)
            {
                return new RoadMapLayer(layername, ID);
            }
            else if (layer == RoadsoftLayerType.Crash)
            {
                return new CrashMapLayer(layername, ID);
            }
            else if (layer == RoadsoftLayerType.JALLETECCurve)
            {
                return new JALLETECCurveMapLayer(layername, ID);
            }
            else if (layer == RoadsoftLayerType.Intersection)
            {
                // Intersection layers are built from a view elsewhere and are never created here.
                throw new System.NotImplementedException("The Intersection layer must be loaded with the current view.");
            }
            else if (layer.IsEntityMirrorModule)
            {
                // The TTK_Storm_DrainageLine table gets its own layer class ahead of the generic
                // mirror layer.
                if (layername.Equals("TTK_Storm_DrainageLine"))
                    return DrainagePipeMapLayer.Load(layer, layername, ID);
                return EntityMirrorMapLayer.Load(layer, layername, ID);
            }
            else
            {
                return new BuiltinMapLayer(layer, layername, ID);
            }
        }

        /// <summary>
        /// Is raised when  a filter changes.
        /// </summary>
        public event EventHandler FilterChanged;

        /// <summary>
        /// Is called when a filter changes.
        /// </summary>
        protected virtual void OnFilterChanged()
        {
            // While FilterIDHushSync is hushed the event is suppressed. FilterID's setter uses
            // this to raise the event once, after the property-changed notification.
            if (HushHelper.IsKeyHushed(this.FilterIDHushSync))
            {
                Trace.WriteLine("OnFilterChanged: Not raising FilterChanged event (currently hushed.)", typeof(BuiltinMapLayer).Name);
                return;
            }

            EventHandler fc = this.FilterChanged;
            if (fc != null)
            {
                fc(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Is raised when layer data updated for download new data from the server event.
        /// </summary>
        public event LayerDataUpdatedDelegate LayerDataUpdated;

        /// <summary>
        /// Is raised layer data updated for download new data from the server event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnLayerDataUpdated(LayerDataUpdatedEventArgs e)
        {
            string sql = string.Empty;
            switch (e.Type)
            {
                case LayerDataUpdatedEventArgs.UpdateType.SingleShape:
                    {
                        using (new HushHelper(this.SelectionInfoHushSync))
                        {
                            this.UpdateSelectionInfoFromSelectionTableForUID(e.ShapeUID);
                        }

                        // Update Legend Data For Shape's Uid
                        this.RSLegendManager.UpdateLegendFieldData(e.ShapeUID);

                        // Update Label with To Label text for this Uid, try and force a refresh
                        this.RSLabelManager.UpdateLabelFieldData(e.ShapeUID);
                        // Copies the shared label into the user table for one UID so the user copy
                        // matches after an edit.
                        sql = "UPDATE uf SET uf.Label=f.Label\r\n" +
                                "                    FROM {0} uf INNER JOIN {1} f ON uf.UID=f.UID\r\n" +
                                "                    WHERE f.UID=@UID";
                        Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, 
                            string.Format(sql, UserFeatureTableName, TatukFeatureTableName),
                            "@UID", e.ShapeUID);

                        //Update Conditional Visibility Data For Shape's Uid
                        if (this.ConditionalVisibilityOn && e.ForceUpdateForCondVis)
                        {
                            this.UpdateConditionalVisibilityData(e.ShapeUID);
                        }

                        // Update for just this Uid if this layer has a filter
                        if (FilterBuilder != null && FilterBuilder.ID > 0)
                        {
                            Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo,
                                string.Format("UPDATE {0} SET Filtered=1 WHERE UID=@UID", UserFeatureTableName),
                                "@UID", e.ShapeUID);
                        }

                        break;
                    }
                case LayerDataUpdatedEventArgs.UpdateType.PR:
                    {
                        using (new HushHelper(this.SelectionInfoHushSync))
                        {
                            this.UpdateSelectionInfoFromSelectionTableForPR(e.PRNo);
                        }

                        // Update Legend Data For Shape's Uid
                        this.RSLegendManager.UpdateLegendFieldData(e.ShapeUIDs);

                        // Update Label with To Label text for this PR, try and force a refresh
                        this.RSLabelManager.UpdateLabelFieldData();

                        // Update Label with To Label text for this Shape
                        foreach (int uid in e.ShapeUIDs)
                        {
                            sql = "UPDATE uf SET uf.Label=f.Label\r\n" +
                                    "                    FROM {0} uf INNER JOIN {1} f ON uf.UID=f.UID\r\n" +
                                    "                    WHERE f.UID=@UID";
                            Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo,
                                string.Format(sql, UserFeatureTableName, TatukFeatureTableName),
                                "@UID", uid);
                        }
                        //Update Conditional Visibility Data For Shape's Uid
                        if (this.ConditionalVisibilityOn)
                        {
                            foreach (int uid in e.ShapeUIDs)
                            {
                                this.UpdateConditionalVisibilityData(uid);
                            }
                        }
                        break;
                    }
                case LayerDataUpdatedEventArgs.UpdateType.EntireSelection:
                    {
                        using (new HushHelper(this.SelectionInfoHushSync))
                        {
                            // Rows are cleared first because UpdateSelectionInfoFromSelectionTable
                            // only appends UIDs not already present. Without the clear, changed
                            // data for existing rows would be kept stale.
                            this.SelectionInfoDataTable.Rows.Clear();
                            this.UpdateSelectionInfoFromSelectionTable();
                        }

                        // A null UID list means the whole layer changed, so legend values are
                        // reapplied to the entire user table rather than per shape.
                        if (e.ShapeUIDs != null)
                        {
                            // Update Legend Data For Shape's Uid
                            this.RSLegendManager.UpdateLegendFieldData(e.ShapeUIDs);

                            // Update Label with To Label text for this Shape
                            foreach (int uid in e.ShapeUIDs)
                            {
                                sql = "UPDATE uf SET uf.Label=f.Label\r\n" +
                                        "                    FROM {0} uf INNER JOIN {1} f ON uf.UID=f.UID\r\n" +
                                        "                    WHERE f.UID=@UID";
                                Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo,
                                    string.Format(sql, UserFeatureTableName, TatukFeatureTableName),
                                    "@UID", uid);
                            }
                        }
                        else
                        {
                            // Update Legend Data
                            this.RSLegendManager.ReapplyLegendFieldsToLayer(UserFeatureTableName);
                        }

                        this.RSLabelManager.UpdateLabelFieldData();

                        //Update Conditional Visibility Data                        
                        if (this.ConditionalVisibilityOn && e.ForceUpdateForCondVis)
                        {
                            this.UpdateConditionalVisibilityData();
                        }

                        break;
                    }
            }

            LayerDataUpdatedDelegate ldu = this.LayerDataUpdated;
            if (ldu != null)
            {
                ldu(e);
            }

            // Subscribers are notified before the redraw so their own changes are included in it.
            this.Update();
        }

        /// <summary>
        /// Delegate for ShapeAddedOrEdited Event
        /// </summary>
        protected delegate void ShapeAddedOrEditedEventHandler(object sender, ShapeAddedOrEditedEventArgs e);

        /// <summary>
        /// Event raised when a new shape is added or an existing shape is edited
        /// </summary>
        [field: NonSerialized]
        protected event ShapeAddedOrEditedEventHandler ShapeAddedOrEdited;

        /// <summary>
        /// Arguments for the ShapeAddedOrEdited Event
        /// </summary>
        protected class ShapeAddedOrEditedEventArgs : EventArgs
        {
            public int ShapeUID { get; set; }

            public ShapeAddedOrEditedEventArgs(int shapeUID)
            {
                this.ShapeUID = shapeUID;
            }
        }

        /// <summary>
        /// Raises the ShapeAddedOrEdited event
        /// </summary>
        /// <param name="shapeUID"></param>
        public virtual void OnShapeAddedOrEdited(int shapeUID)
        {
            if (this.ShapeAddedOrEdited != null)
            {
                this.ShapeAddedOrEdited(this, new ShapeAddedOrEditedEventArgs(shapeUID));
            }
        }

        /// <summary>
        /// Full constructor that takes all arguments needed to build the object and a clone flag
        /// </summary>
        /// <remarks>Rewritten to no longer assign <see cref="VELVATEC.Tatuk.MapLayer.Name"/> property.</remarks>
        protected BuiltinMapLayer(RoadsoftLayerType layer, string layername, int viewLayerID, bool clone)
            : base(layer, viewLayerID)
        {
            _FilterIDHushSync = new object();
            _SelectionInfoHushSync = new object();

            _LayerName = layername;

            // Clones skip loading and table checks; Clone copies state afterwards with
            // CreateDeepCopy.
            if (!clone)
            {
                this.Load(viewLayerID);

                string reason = string.Empty;
                // If the layer cannot open and its tables are missing, they are created on the
                // fly. Road is never created this way, and Crash only when JurisdictionType is
                // nonzero. Failures are logged so construction still succeeds.
                if (!this.CanOpen(out reason))
                {
                    Trace.WriteLine("Can't open layer: " + this.ToString() + ". Reason: " + reason, typeof(BuiltinMapLayer).Name);
                    //Make sure this layer exists in the database!
                    try
                    {
                        if (!VELVATEC.Tatuk.SqlMapLayer.LayerExists(GlobalUserInfo.ConnectionInfo, this.LayerName))
                        {
                            if (layer != RoadsoftLayerType.Road)
                            {
                                if (CoreDBUtils.CurrentFWVersionInfo.JurisdictionType != 0 ||
                                    layer != RoadsoftLayerType.Crash)
                                {
                                    CreateDBLayer(layername);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(string.Format("Swallowed exception ({0}) calling BuiltinMapLayer.CreateDBLayer: {1}", ex.GetType().Name, ex.ToHumanReadableString()), "BuiltinMapLayer");
                    }
                }
            }
        }
        
        /// <summary>
        /// A constructor that takes all arguments needed to build the object
        /// </summary>
        protected BuiltinMapLayer(RoadsoftLayerType layer, string layername, int viewLayerID)
            : this(layer, layername, viewLayerID, false)
        {
        }

        /// <summary>
        /// Handles when label fields have been changed by the user.
        /// </summary>
        /// <param name="sender">Label Manager that had it's value changed.</param>
        /// <param name="lcea">Info about the event.</param>
        protected override void _LabelManager_LabelChanged(object sender, VELVATEC.Tatuk.LabelManager.LabelChangedEventArgs lcea)
        {
            base._LabelManager_LabelChanged(sender, lcea);

            // The base handler still runs while hushed; only the database save is skipped.
            if (HushHelper.IsKeyHushed(STFU))
            {
                return;
            }

            DALBase.ExecuteDbTransaction(this.SaveRendering, GlobalUserInfo.ConnectionInfo, null);
        }

        /// <summary>
        /// Handle changes to certain properties of our LegendManager.
        /// </summary>
        private void _LegendManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ID")
            {
                DALBase.ExecuteDbTransaction(this.SaveLegendID, GlobalUserInfo.ConnectionInfo, null);
            }
        }

        /// <summary>
        /// Gets or sets whether or not this layer will respect Conditional Visibility information.
        /// </summary>
        public bool ConditionalVisibilityOn
        {
            get { return this.RSLegendManager.ConditionalVisibilityOn; }
            // Recomputing CondVis happens only on an off-to-on transition, because section loading
            // sets this property often. Any failure is logged, and the flag is still stored.
            set
            {
                //ONLY UPDATE CONDVIS DATA IF CONDITIONAL VISIBILITY IS BEING
                //SET FROM OFF TO ON.  WE DO THIS BC SECTION LOADING SETS THIS PROPERTY
                //A LOT
                try
                {
                    if (value && (this.RSLegendManager.ConditionalVisibilityOn != value))
                    {
                        this.UpdateConditionalVisibilityData();
                    }
                }
                catch (Exception ex)
                {
                    //Swallow this exception
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Updating Conditional Visibility for " + this.DisplayName + ": " + ex.ToHumanReadableString(), typeof(BuiltinMapLayer).Name);
                }

                // Set after the recompute so IsShapeConditionallyVisible does not run against
                // stale CondVis values during the update.
                this.RSLegendManager.ConditionalVisibilityOn = value;
            }
        }

        /// <summary>
        /// Gets the SQL that merges the feature table ({1}) into a user feature table ({0}).
        /// </summary>
        protected virtual string CopyUserFeaturesMergeSQL
        {
            get
            {
                // Updates only rows whose ID or Label actually differs; ISNULL makes NULL and ''
                // count as equal. New feature rows are inserted with only UID, ID and Label, so
                // the user columns start at their defaults (Filtered 0, the others NULL).
                return @"MERGE {0} AS Target USING {1} AS Source ON Target.UID=Source.UID
WHEN MATCHED AND (Target.ID<>Source.ID OR ISNULL(Target.Label,'')<>ISNULL(Source.Label,''))
   THEN UPDATE SET Target.ID=Source.ID, Target.Label=Source.Label
WHEN NOT MATCHED BY TARGET
   THEN INSERT (UID, ID, Label) VALUES (Source.UID, Source.ID, Source.Label);";
            }
        }

        /// <summary>
        /// Gets the SQL that copies user feature data from one shape to others.  
        /// The inline sql should provide three parameters: @OldUID, @NewUID1, and @NewUID2
        /// </summary>
        protected virtual string UpdateUserFeaturesSQL
        {
            get
            {
                // One copy serves a two-way split: both new UIDs receive the old shape's user
                // label, filter flag, CondVis and legend value. @NewUID1 may equal @NewUID2 for a
                // plain replace.
                return @"UPDATE {0} SET UserLabel=f.UserLabel, Filtered=f.Filtered, CondVis=f.CondVis, LegendValue=f.LegendValue
FROM (SELECT UserLabel, Filtered, CondVis, LegendValue FROM {0} WHERE UID=@OldUID) f
WHERE UID=@NewUID1 OR UID=@NewUID2";
            }
        }

        /// <summary>
        /// Gets the extent for this layer from the database.
        /// </summary>
        public override Extent Extent
        {
            get
            {
                Extent layerExtent = new Extent();

                using (DataTable extentTable = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, "dbo.MAP_GetLayerExtent",
                    "@LayerName", LayerName))
                {
                    if (extentTable.Rows.Count > 0)
                    {
                        DataRow row = extentTable.Rows[0];
                        layerExtent.XMin = (double)row["XMIN"];
                        layerExtent.XMax = (double)row["XMAX"];
                        layerExtent.YMin = (double)row["YMIN"];
                        layerExtent.YMax = (double)row["YMAX"];
                    }
                }

                // An empty database extent falls back to the base extent. A zero-width or
                // zero-height extent, such as a single point, is buffered by 25 so zooming to it
                // still shows an area.
                if (layerExtent == Extent.Empty)
                {
                    layerExtent = base.Extent;
                }
                else if (layerExtent.XMin == layerExtent.XMax || layerExtent.YMin == layerExtent.YMax)
                {
                    // Buffer very small extents
                    TatukUtils.BufferExtent(ref layerExtent, 25, this.DRAROVELLayer.Viewer.Ref);
                }

                Trace.WriteLine("Base Extent: " + base.Extent, typeof(BuiltinMapLayer).Name);
                Trace.WriteLine("Layer Extent: " + layerExtent, typeof(BuiltinMapLayer).Name);

                return layerExtent;
            }
        }

        /// <summary>
        /// Handles returning the FilterBuilder.
        /// </summary>
        public override VELVATEC.Roadsoft.Core.Filter.FilterBuilder FilterBuilder
        {
            get
            {
                return base.FilterBuilder;
            }
            set
            {
                if (base.FilterBuilder != value)
                {
                    base.FilterBuilder = value;
                    if (value == null)
                    {
                        return;
                    }

                    // A nonzero _FilterID, for example read during Load(DataTable), is applied
                    // once a builder arrives. If the filter id cannot be loaded, it is reset to 0
                    // so the layer shows unfiltered.
                    if (_FilterID != 0)
                    {
                        try
                        {
                            base.FilterBuilder.Load(_FilterID);
                            this.ApplyFilter();
                        }
                        catch (Exception)
                        {
                            Trace.WriteLine(string.Format("{0} layer filter id: {1} not found.", DisplayName, _FilterID),
                                typeof(BuiltinMapLayer).Name);

                            this.FilterID = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get or sets the filter ID for use in displaying data from the "Connected" VIEW layers.
        /// 0 for unfiltered.
        /// </summary>
        public virtual short FilterID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _FilterID; }
            set
            {
                if (_FilterID != value)
                {
                    // The hush stops OnPropertyChanged handlers from triggering OnFilterChanged.
                    // The single call after the block is the only one raised.
                    using (new HushHelper(this.FilterIDHushSync))
                    {
                        _FilterID = value;
                        this.OnPropertyChanged("FilterID"); // VELVATECBindableBase
                    }

                    this.OnFilterChanged();
                }
            }
        }

        /// <summary>
        /// Gets the name of the filter used for this layer
        /// </summary>
        public virtual string FilterName
        {
            get
            {
                if ((this.FilterBuilder != null && this.FilterBuilder.ID == 0) ||
                    this.FilterBuilder == null)
                {
                    return "[None]";
                }

                return this.FilterBuilder.Name;
            }
        }

        public object FilterIDHushSync
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _FilterIDHushSync; }
        }

        /// <summary>
        /// Returns our RSLabelManager object
        /// </summary>
        public override VELVATEC.Tatuk.LabelManager LabelManager
        {
            get
            {
                if (base.LabelManagerShallow == null)
                {
                    this.LabelManager = new RSLabelManager(this);
                }

                return base.LabelManager;
            }
            protected set
            {
                if (base.LabelManagerShallow != value)
                {
                    base.LabelManager = value;
                }
            }
        }

        /// <summary>
        /// Gets the name of the layer in the database
        /// </summary>
        public string LayerName
        {
            [DebuggerStepThrough]
            get { return _LayerName; }
            [DebuggerStepThrough]
            protected set { _LayerName = value; }
        }

        /// <summary>
        /// Returns our RSLegendManager object
        /// </summary>
        public override VELVATEC.Tatuk.LegendManager LegendManager
        {
            get
            {
                if (base.LegendManagerShallow == null)
                {
                    this.LegendManager = new RSLegendManager(this.VectorTypes, this);
                }

                return base.LegendManager;
            }
            protected set
            {
                if (base.LegendManagerShallow != value)
                {
                    if (base.LegendManagerShallow != null)
                    {
                        this.RSLegendManager.PropertyChanged -= _LegendManager_PropertyChanged;
                    }

                    base.LegendManager = value;

                    if (base.LegendManagerShallow != null)
                    {
                        this.RSLegendManager.PropertyChanged += _LegendManager_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets if this layer's filter should be updated
        /// </summary>
        public bool ReapplyFilter
        {
            get;
            set;
        }        

        public RSLabelManager RSLabelManager
        {
            [DebuggerStepThrough]
            get { return (RSLabelManager)this.LabelManager; }
        }

        public RSLegendManager RSLegendManager
        {
            [DebuggerStepThrough]
            get { return (RSLegendManager)this.LegendManager; }
        }

        /// <summary>
        /// Gets the name of the stored procedure that returns the selection info for this layer's type,
        /// or an empty string if there is none.
        /// </summary>
        protected string SelectionInfo_StoredProcName
        {
            get
            {
                string sp = string.Empty;

                if (this.RSLayerType == RoadsoftLayerType.City)
                {
                    sp = "SelectionInfo_City";
                }
                else if (this.RSLayerType == RoadsoftLayerType.County)
                {
                }
                else if (this.RSLayerType == RoadsoftLayerType.Township)
                {
                    sp = "SelectionInfo_Township";
                }
                else if (this.RSLayerType == RoadsoftLayerType.Bridge)
                {
                    sp = "SelectionInfo_Bridge";
                }
                else if (this.RSLayerType == RoadsoftLayerType.Crash)
                {
                    sp = "SelectionInfo_Crash";
                }
                else if (this.RSLayerType == RoadsoftLayerType.Culvert)
                {
                    sp = "SelectionInfo_Culvert";
                }
                else if (this.RSLayerType == RoadsoftLayerType.PointPavementMarking)
                {
                    sp = "SelectionInfo_PointPMark";
                }
                else if (this.RSLayerType == RoadsoftLayerType.Sign)
                {
                    sp = "SelectionInfo_Sign";
                }
                else if (this.RSLayerType == RoadsoftLayerType.TrafficCount)
                {
                    sp = "SelectionInfo_TrafficCount";
                }
                else if (this.RSLayerType == RoadsoftLayerType.TrafficSignal)
                {
                    sp = "SelectionInfo_TrafficSignal";
                }
                else if (this.RSLayerType == RoadsoftLayerType.Guardrail)
                {
                    sp = "SelectionInfo_Guardrail";
                }
                else if (this.RSLayerType == RoadsoftLayerType.LinearPavementMarking)
                {
                    sp = "SelectionInfo_LinearPMark";
                }
                else if (this.RSLayerType == RoadsoftLayerType.Road)
                {
                    sp = "SelectionInfo_Road";
                }
                else if (this.RSLayerType == RoadsoftLayerType.Sidewalk)
                {
                    sp = "SelectionInfo_Sidewalk";
                }
                else if (this.RSLayerType == RoadsoftLayerType.URCISample)
                {
                    sp = "SelectionInfo_URCI";
                }
                else if (this.RSLayerType == RoadsoftLayerType.JALLETECCurve)
                {
                    sp = "SelectionInfo_JALLETECCurve";
                }
                else if (this.RSLayerType == RoadsoftLayerType.Driveway)
                {
                    sp = "SelectionInfo_Driveway";
                }
                else if (this.RSLayerType == RoadsoftLayerType.Intersection)
                {
                    sp = "SelectionInfo_Intersection";
                }
                else if (this.RSLayerType == RoadsoftLayerType.FrameworkSegment ||
                          this.RSLayerType == RoadsoftLayerType.InventorySegment ||
                          this.RSLayerType == RoadsoftLayerType.SurfaceSegment ||
                          this.RSLayerType == RoadsoftLayerType.RatingSegment)
                {
                    // The segment types get their selection-info procedure from another class, so
                    // reaching this branch is treated as an error.
                    throw new CoreException("RSMapLayer:" + this.RSLayerType.ToString() + " : How did you get here?");
                }

                return sp;
            }
        }

        /// <summary>
        /// Gets or sets whether or not the maximum records in this layer's
        /// selection/selectioninfo datatable.
        /// </summary>
        public override int SelectionInfoLimit
        {
            [DebuggerStepThrough]
            get { return base.SelectionInfoLimit; }
            set
            {
                // Lowering the limit only trims the limit itself. Raising it, or asking for all
                // records, re-reads the selection so the extra rows appear. A value equal to the
                // current row count does nothing.
                if (value != ALL_SELECTION_INFO_RECORDS && value < this.SelectionInfoDataTable.Rows.Count)
                {
                    base.SelectionInfoLimit = value;
                }
                else if (value > this.SelectionInfoDataTable.Rows.Count ||
                         value == ALL_SELECTION_INFO_RECORDS)
                {
                    using (new HushHelper(this.SelectionInfoHushSync))
                    {
                        base.SelectionInfoLimit = value;

                        this.UpdateSelectionInfoFromSelectionTable();
                    }
                }
            }
        }

        protected object SelectionInfoHushSync
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _SelectionInfoHushSync; }
        }

        /// <summary>
        /// Gets or sets whether or not selections are automatically/immediately synchronized with the database.
        /// </summary>
        public bool SynchronizeSelectionWithDatabase { get; set; } = true;

        /// <summary>
        /// For querying the underlying eGIS_ table.
        /// </summary>
        public string TatukFeatureTableName
        {
            get
            {
                // Tables live in the RSUser schema. Other SQL here strips "RSUser." from this name
                // when building index names.
                return string.Format("RSUser.{0}_FEA", this._LayerName);
            }
        }

        /// <summary>
        /// Returns the type of layer
        /// </summary>
        public override LayerType Type
        {
            [DebuggerStepThrough]
            get { return _Type; }
            [DebuggerStepThrough]
            protected set
            {
                if (_Type != value)
                {
                    _Type = value;
                }
            }
        }

        /// <summary>
        /// For querying the Roadsoft user-specific eGIS table.
        /// </summary>
        public string UserFeatureTableName
        {
            get
            {
                // Jurisdictional and basemap layers share the one feature table for all users.
                // Other layers get a per-user copy whose suffix is the user id padded to three
                // digits; for example, user 7 gives RSUser.TTK_X_FEA007.
                return this.IsJurisdictionalLayer || this.IsBasemapLayer ? TatukFeatureTableName ?? "" :
                    TatukFeatureTableName + GlobalUserInfo.ID.ToString("000");
            }
        }

        /// <summary>
        /// For querying the Roadsoft user-specific eGIS table.
        /// </summary>
        public string UserFeatureTableNameForUserID(int userID)
        {
            // Routed through UserFeatureTableName so the current user follows the same
            // shared-table rule for jurisdictional and basemap layers.
            if (userID == GlobalUserInfo.ID)
            {
                return UserFeatureTableName;
            }

            // Other users always get the suffixed name, even for layers whose current-user name
            // has no suffix.
            return TatukFeatureTableName + userID.ToString("000");
        }

        /// <summary>
        /// Adds a new shape to the layer or modifies an existing shape.
        /// </summary>
        /// <param name="newShape">A new shape that can be created with TatukUtils.CreateTatukShapeFromWKT with "MakeEditable" set to true.  
        /// </param>
        /// <param name="newID">The ID value of the new or existing shape.</param>
        /// <param name="oldUID">The uid of the shape to be edited if appying, or 0.</param>
        /// <param name="labelData">The equivalent of a "Label" for this new shape.</param>
        /// <param name="labelField">The field where the labelData is applied to.</param>
        /// <returns>The UID of the new shape, which reflects the change as well.</returns>
        public virtual int AddOrEditShape(DRAROVEL_Shape newShape, int newID, int oldUID, string labelData, string labelField)
        {
            // The shape is written through a separately loaded SqlMapLayer and saved there first.
            // The UID it receives is the one used for the user-table and selection updates that
            // follow.
            using (SqlMapLayer sql = SqlMapLayer.Load(GlobalUserInfo.ConnectionInfo,
                                                      SharedUtils.GetTatukLayerNameForLayer(this.RSLayerType)))
            {
                DRAROVEL_LayerVector tatukLayer = sql;

                //Existing shape needs deleted if exists
                if (oldUID > 0)
                {
                    // An edit is a delete plus an add, so the shape always gets a new UID. The old
                    // UID's user data is carried over afterwards by CopyShapeUserFeatureData.
                    tatukLayer.Delete(oldUID);
                }

                //Adds new shape and sets info
                newShape = tatukLayer.AddShape(newShape);
                newShape.SetField("ID", newID);
                newShape.SetField(labelField, labelData);

                tatukLayer.SaveAll();
            }

            // Must run after SaveAll so the new UID already exists in the feature table that the
            // merge reads.
            AddOrEditShape_UpdateUserFeatureAndSelection((int)newShape.Uid, newID, oldUID);

            // Also removes the old shape from this layer's own cached copy, which the separate
            // SqlMapLayer above does not update.
            if (oldUID > 0)
            {
                ((DRAROVEL_LayerVector)this).Delete(oldUID);
            }

            this.OnShapeAddedOrEdited((int)newShape.Uid);

            return (int)newShape.Uid;
        }

        /// <summary>
        /// Adds a new shape to the layer or modifies an existing shape into the "Label" field by default.
        /// </summary>
        /// <param name="newShape">A new shape that can be created with TatukUtils.CreateTatukShapeFromWKT with "MakeEditable" set to true.  
        /// </param>
        /// <param name="newID">The ID value of the new or existing shape.</param>
        /// <param name="oldUID">The uid of the shape to be edited if appying, or 0.</param>
        /// <param name="labelData">The equivalent of a "Label" for this new shape.</param>
        /// <returns>The UID of the new shape, which reflects the change as well.</returns>
        public virtual int AddOrEditShape(DRAROVEL_Shape newShape, int newID, int oldUID, string labelData)
        {
            return AddOrEditShape(newShape, newID, oldUID, labelData, "Label");
        }

        /// <summary>
        /// Adds a new shape to the layer or modifies an existing shape.
        /// </summary>
        /// <param name="newShape">A new shape that can be created with TatukUtils.CreateTatukShapeFromWKT with "MakeEditable" set to true.  
        /// </param>
        /// <param name="newID">The ID value of the new or existing shape.</param>
        /// <param name="labelData">The equivalent of a "Label" for this new shape.</param>
        public void AddOrEditShape(DRAROVEL_Shape newShape, int newID, string labelData)
        {
            this.AddOrEditShape(newShape, newID, 0, labelData, "Label");
        }

        /// <summary>
        /// Adds a new shape to the layer or modifies an existing shape.
        /// </summary>
        /// <param name="newShape">A new shape that can be created with TatukUtils.CreateTatukShapeFromWKT with "MakeEditable" set to true.  
        /// </param>
        /// <param name="newID">The ID value of the new or existing shape.</param>
        /// <param name="labelData">The equivalent of a "Label" for this new shape.</param>
        /// <param name="labelField">The field where the labelData is applied to.</param>
        public void AddOrEditShape(DRAROVEL_Shape newShape, int newID, string labelData, string labelField)
        {
            this.AddOrEditShape(newShape, newID, 0, labelData, labelField);
        }
        
        /// <summary>
        /// Updates the UserFeature Table and Selection Table for a shape added or edited in this layer.
        /// </summary>
        /// <param name="newUID">The UID of the shape in the current (or new) version of this layer.</param>
        /// <param name="newID">The ID value of the shape in the current (or new) version of this layer.</param>
        /// <param name="oldUID">The UID of the deleted shape in the current version of this layer.</param>
        protected virtual void AddOrEditShape_UpdateUserFeatureAndSelection(int newUID, int newID, int oldUID)
        {
            //Now copy over the user features if this is an existing edited feature
            if (oldUID > 0)
            {
                CopyShapeUserFeatureData(oldUID, newUID);
            }
            else //new edit or new feature, just repopulate from the Tatuk to make sure
            {
                //Populate the user feature table for this user
                this.PopulateUserFeatureTable();
            }

            //Refresh conditional visibility data
            this.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.SingleShape, newUID, true);

            //Update Selection table
            string sql = "INSERT INTO dbo.MapSelection (UserSessionID, LayerID, UID)\r\n"
                       + "SELECT @SessionID, @RSLayerType, UID\r\n"
                       + "FROM {0} WHERE ID=@ID ";
            // For an edit, selection rows pointing at UIDs no longer in the feature table are
            // removed first. Rows for the new shape's ID are then inserted, so a selected shape
            // stays selected under its new UID.
            if (oldUID > 0)
            {
                sql = "DELETE sel FROM dbo.MapSelection sel LEFT JOIN {0} shp ON sel.UID=shp.UID\r\n"
                    + "WHERE sel.UserSessionID=@SessionID AND sel.LayerID=@RSLayerType AND shp.UID IS NULL;"
                    + Environment.NewLine + sql;
            }
            // The SQL is built whether or not syncing is enabled, but only executed when it is.
            if (this.SynchronizeSelectionWithDatabase)
            {
                sql = string.Format(sql, this.TatukFeatureTableName);
                Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, sql,
                    "@SessionID", GlobalUserInfo.GetSessionIDString(),
                    "@ID", newID,
                    "@RSLayerType", this.RSLayerType.ID);
            }

            //Update Tatuk selection with data
            this.UpdateFromLegacySyncTable();
        }

        /// <summary>
        /// Applies the current filter to this layer
        /// </summary>
        public void ApplyFilter()
        {
            ApplyFilter(false);
        }

        /// <summary>
        /// Applies the current filter to this layer and optionally skips Updating the viewer
        /// </summary>
        /// <param name="skipUpdateViewer"></param>
        public virtual void ApplyFilter(bool skipUpdateViewer)
        {
            if (this.FilterBuilder == null ||
                this.FilterBuilder.ID == 0)
            {
                this.ScopeFilter = string.Empty;
            }
            else
            {
                // The filter result is precomputed in the user table's Filtered column; the layer
                // only shows rows marked 1.
                this.ScopeFilter = "Filtered=1";

                this.FilterID = this.FilterBuilder.ID;
            }

            if (!skipUpdateViewer && this.IsOpen && this.GetShallowDRAROVELLayer() != null)
            {
                this.Update();
            }
        }

        /// <summary>
        /// Assigns the layer type based on the layer's type
        /// </summary>
        private void AssignType()
        {
            this.Type = LayerType.Shape;

            //These layers have mifs that get loaded to display them
            switch (VectorTypes)
            {
                case VectorType.Point:
                case VectorType.Line:
                case VectorType.Polygon:
                    this.Type = LayerType.MIFLayer;
                    break;
                default:
                    // Only point, line and polygon layers become MIFLayer; many methods here
                    // return early for other types.
                    this.Type = LayerType.Unknown;
                    break;
            }
        }
        
        /// <summary>
        /// Checks if a TatukMapLayer can open without throwing an exception.
        /// </summary>
        public override bool CanOpen()
        {
            string reason = string.Empty;
            return CanOpen(out reason);
        }

        /// <summary>
        /// Checks if a TatukMapLayer can open without throwing an exception.
        /// </summary>
        public bool CanOpen(out string failureMessage)
        {
            failureMessage = string.Empty;

            // Only a positive result is cached. A failed check is retried on the next call, so a
            // layer created later can still open.
            if (this._CheckedCanOpen && this._CanOpen)
            {
                return true;
            }

            if (this.IsOpen)
            {
                this._CanOpen = true;
            }
            else
            {
                this._CanOpen = SqlMapLayer.CanOpenLayer(GlobalUserInfo.ConnectionInfo, this.LayerName, out failureMessage);
            }

            this._CheckedCanOpen = true;

            return this._CanOpen;
        }
                
        /// <summary>
        /// Clears all conditional visibility data.
        /// </summary>
        internal void ClearConditionalVisibilityData()
        {
            try
            {
                Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, 
                    "UPDATE " + this.UserFeatureTableName + " SET CondVis=NULL",
                    30);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") clearing conditional visibility: " + ex.ToHumanReadableString(), typeof(BuiltinMapLayer).Name);
            }
        }

        /// <summary>
        /// Clears the filter string for this layer, setting it to null.
        /// </summary>
        public void ClearFilter()
        {
            ClearFilter(false);
        }

        /// <summary>
        /// Clears the filter string for this layer, setting it to null.
        /// </summary>
        /// <param name="skipUpdateViewer">Whether or not to skip updating the displayed map.</param>
        public virtual void ClearFilter(bool skipUpdateViewer)
        {
            // All state is reset under the hush, then one FilterChanged is raised, so dependent
            // layers refresh once with the unfiltered result.
            using (new HushHelper(this.FilterIDHushSync))
            {
                this.ScopeFilter = string.Empty;
                if (this.FilterBuilder != null)
                {
                    this.FilterBuilder.Clear();
                }
                this.FilterID = 0;
            }

            // Update for any layer that uses us to filter against so we can display the unfiltered result.
            this.OnFilterChanged();

            if (!skipUpdateViewer && this.IsOpen && this.GetShallowDRAROVELLayer() != null)
            {
                this.Update();
            }
        }
                
        /// <summary>
        /// Clears all selections in the layer
        /// </summary>
        public override void ClearSelections(bool updateViewer)
        {
            // Hushing SelectedUIDs batches the per-shape selection notifications; one
            // OnSelectionChanged is raised after the block.
            using (new HushHelper(this.SelectedUIDs))
            {            
                base.ClearSelections(updateViewer);
                
                if (updateViewer)
                {
                    // Basemap and jurisdictional layers share one feature table across users, so
                    // its Selected column is never cleared here.
                    if (!(this.IsBasemapLayer || this.IsJurisdictionalLayer))
                    {
                        string sql = "UPDATE " + this.UserFeatureTableName + " SET Selected=NULL";
                        // The timeout is 5 minutes because clearing Selected touches every row in the
                        // user table.
                        Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, sql, 5 * 60);
                    }

                    this.UpdateMapSelectionTable();
                }
            }

            if (updateViewer)
            {
                this.OnSelectionChanged();
            }
        }       

        /// <summary>
        /// Provides a deep-copy clone of self.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            BuiltinMapLayer clone = new BuiltinMapLayer(this.RSLayerType, this.LayerName, this.ID, true);
            this.CreateDeepCopy(clone);
            return clone;
        }

        /// <summary>
        /// Creats a deep copy clone of self as a SqlMapLayer object.
        /// </summary>
        /// <returns></returns>
        public virtual SqlMapLayer CloneAsSqlMapLayer()
        {
            SqlMapLayer sml = SqlMapLayer.Load(GlobalUserInfo.ConnectionInfo, this.Name);
            this.CreateDeepCopy(sml, false);

            //HACK: Manually copy the LegendManager byvalue :(
            sml.LegendManager.ImportFromLegendManager(this.LegendManager);
            
            return sml;
        }

        /// <summary>
        /// Copy user feature data from one shape to another
        /// </summary>
        /// <remarks>Executed as a SqlTransaction, will bring the entire database to its knees if run against huge datasets</remarks>
        /// <param name="deletedUID">The UID to copy data </param>
        /// <param name="newUID1"></param>
        /// <param name="newUID2"></param>
        /// <param name="updateAllUsers"></param>
        public void CopyShapeUserFeatureData(int deletedUID, int newUID1, int newUID2, bool updateAllUsers)
        {
            // Order matters. The merge must add the new UIDs before the update can copy onto them.
            // The delete then runs last to drop the old UID and any other rows missing from the
            // feature table.
            DALBase.ExecuteDbTransaction(delegate (DbTransaction transaction)
            {
                string oldTable = UserFeatureTableName;
                string newTable = TatukFeatureTableName;
                string sqlMerge = CopyUserFeaturesMergeSQL;

                string sql = string.Format(sqlMerge, oldTable, newTable);
                Inline.ExecuteNonQuery(transaction, sql);

                string sqlUpdate = UpdateUserFeaturesSQL;
                Inline.ExecuteNonQuery(transaction, string.Format(sqlUpdate, oldTable), "@OldUID", deletedUID, "@NewUID1", newUID1, "@NewUID2", newUID2);

                //Verify that no rows were updated/missed, if there has been a "U=Uid" update we should not have to worry about cleaning this up as much
                string sqlDelete = @"DELETE target FROM {0} target LEFT JOIN {1} source ON target.UID=source.UID WHERE source.UID IS NULL";
                Inline.ExecuteNonQuery(transaction, string.Format(sqlDelete, oldTable, newTable));

                //If un-cached-layer, we need to apply the conditional visibility and/or change the existing feature data in all the databases
                if (updateAllUsers)
                {
                    // Every other logged-in user's table is updated inside the same transaction. A
                    // failure for one user, such as a missing table, is ignored so it cannot abort
                    // the rest.
                    using (DataTable usersTable = Inline.GetDataTable(transaction, "SELECT UserID FROM dbo.UserSessions WHERE UserID<>@ID", "@ID", GlobalUserInfo.ID))
                    {
                        foreach (DataRow row in usersTable.Rows)
                        {
                            int userID = (int)row[0];
                            try
                            {
                                oldTable = this.UserFeatureTableNameForUserID(userID);
                                sql = string.Format(sqlMerge, oldTable, newTable);
                                Inline.ExecuteNonQuery(transaction, sql);
                                Inline.ExecuteNonQuery(transaction, string.Format(sqlUpdate, oldTable), "@OldUID", deletedUID, "@NewUID1", newUID1, "@NewUID2", newUID2);
                                Inline.ExecuteNonQuery(transaction, string.Format(sqlDelete, oldTable, newTable));
                            }
                            catch (Exception){}
                        }
                    }
                }
            }, GlobalUserInfo.ConnectionInfo);
        }

        /// <summary>
        /// Copy user feature data from one shape to another
        /// </summary>
        /// <remarks>Executed as a SqlTransaction, will bring the entire database to its knees if run against huge datasets</remarks>
        /// <param name="deletedUID">The UID to copy data </param>
        /// <param name="newUID1"></param>
        /// <param name="newUID2"></param>
        public void CopyShapeUserFeatureData(int deletedUID, int newUID1, int newUID2)
        {
            this.CopyShapeUserFeatureData(deletedUID, newUID1, newUID2, false);
        }

        /// <summary>
        /// Copy user feature data from one shape to another
        /// </summary>
        /// <remarks>Executed as a SqlTransaction, will bring the entire database to its knees if run against huge datasets</remarks>
        /// <param name="deletedUID">The UID to copy data </param>
        /// <param name="newUID"></param>
        /// <param name="updateAllUsers"></param>
        public void CopyShapeUserFeatureData(int deletedUID, int newUID, bool updateAllUsers)
        {
            this.CopyShapeUserFeatureData(deletedUID, newUID, newUID, updateAllUsers);
        }
        
        /// <summary>
        /// Copy user feature data from one shape to another
        /// </summary>
        /// <remarks>Executed as a SqlTransaction, will bring the entire database to its knees if run against huge datasets</remarks>
        /// <param name="deletedUID">The UID to copy data </param>
        /// <param name="newUID"></param>
        public void CopyShapeUserFeatureData(int deletedUID, int newUID)
        {
            this.CopyShapeUserFeatureData(deletedUID, newUID, false);
        }

        /// <summary>
        /// Creates the user feature table for the specified user.
        /// </summary>
        /// <param name="userID"></param>
        public virtual void CreateUserFeatureTable(int userID)
        {
            //Only create if we have conditional visibility, saves space/time not to create...
            if (!this.HasConditionalVisibility)
            {
                return;
            }

            string ufName = this.UserFeatureTableNameForUserID(userID);

            StringBuilder tableHead = new StringBuilder();
            // Filtered defaults to 0, so a new row is hidden by a "Filtered=1" scope filter until
            // filtering marks it.
            tableHead.AppendLine("CREATE TABLE " + ufName + " (UID int NOT NULL PRIMARY KEY, ID int NOT NULL, Label varchar(254), UserLabel varchar(254), Filtered bit NOT NULL DEFAULT 0, CondVis int, LegendValue decimal(8,3), Selected bit);");
            tableHead.AppendLine("CREATE INDEX ix_" + ufName.Replace("RSUser.", string.Empty) + "_ID ON " + ufName + " (ID ASC);");

            Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, tableHead.ToString());
        }

        /// <summary>
        /// Creates the user feature table for the currently logged in user.
        /// </summary>
        protected void CreateUserFeatureTable()
        {
            this.CreateUserFeatureTable(GlobalUserInfo.ID);
        }

        /// <summary>
        /// Raise the LayerDataUpdated event
        /// </summary>
        public void DataUpdated()
        {
            LayerDataUpdatedEventArgs e = new LayerDataUpdatedEventArgs();
            this.OnLayerDataUpdated(e);
        }

        /// <summary>
        /// Raise the LayerDataUpdated
        /// </summary>
        /// <param name="updateType">The <see cref="LayerDataUpdatedEventArgs.UpdateType"/> of this event.</param>
        /// <param name="shapeUid">The shape's Uid that was changed/edited.</param>
        /// <param name="uids">A list of shape uids if updating multiple layers.</param>
        /// <param name="forceUpdateForCondVis">Flags whether or not to update Conditional Visibility for this event.</param>
        public void DataUpdated(LayerDataUpdatedEventArgs.UpdateType updateType, int shapeUid, List<int> uids, bool forceUpdateForCondVis)
        {
            LayerDataUpdatedEventArgs e = new LayerDataUpdatedEventArgs(updateType, shapeUid, uids, forceUpdateForCondVis);
            this.OnLayerDataUpdated(e);
        }

        /// <summary>
        /// Raise the LayerDataUpdated
        /// </summary>
        /// <param name="updateType">The <see cref="LayerDataUpdatedEventArgs.UpdateType"/> of this event.</param>
        /// <param name="shapeUid">The shape's Uid that was changed/edited.</param>
        /// <param name="uids">A list of shape uids if updating multiple layers.</param>
        public void DataUpdated(LayerDataUpdatedEventArgs.UpdateType updateType, int shapeUid, List<int> uids)
        {
            this.DataUpdated(updateType, shapeUid, uids, false);
        }

        /// <summary>
        /// Raise the LayerDataUpdated
        /// </summary>
        /// <param name="updateType">The <see cref="LayerDataUpdatedEventArgs.UpdateType"/> of this event.</param>
        /// <param name="shapeUID">The shape's Uid that was changed/edited.</param>
        /// <param name="forceUpdateForCondVis">Flags whether or not to update Conditional Visibility for this event.</param>
        public void DataUpdated(LayerDataUpdatedEventArgs.UpdateType updateType, int shapeUID, bool forceUpdateForCondVis)
        {
            this.DataUpdated(updateType, shapeUID, null, forceUpdateForCondVis);
        }

        /// <summary>
        /// Raise the LayerDataUpdated
        /// </summary>
        /// <param name="updateType">The <see cref="LayerDataUpdatedEventArgs.UpdateType"/> of this event.</param>
        /// <param name="shapeUID">The shape's Uid that was changed/edited.</param>
        public void DataUpdated(LayerDataUpdatedEventArgs.UpdateType updateType, int shapeUID)
        {
            this.DataUpdated(updateType, shapeUID, null);
        }

        /// <summary>
        /// Raise the LayerDataUpdated
        /// </summary>
        /// <param name="updateType">The <see cref="LayerDataUpdatedEventArgs.UpdateType"/> of this event.</param>
        /// <param name="shape">The DRAROVEL_Shape that was changed/edited.</param>
        public void DataUpdated(LayerDataUpdatedEventArgs.UpdateType updateType, DRAROVEL_Shape shape)
        {
            LayerDataUpdatedEventArgs e = new LayerDataUpdatedEventArgs(updateType, shape);
            this.OnLayerDataUpdated(e);
        }

        /// <summary>
        /// Deletes the shape with the specified UniqueID
        /// </summary>
        /// <param name="uid">The shape's unique ID</param>
        public override void DeleteShape(int uid, bool saveImmediately)
        {
            base.DeleteShape(uid, saveImmediately);

            string sql = @"DELETE FROM {0} WHERE UID=@UID";
            Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, string.Format(sql, UserFeatureTableName), "@UID", uid);
        }

        /// <summary>
        /// Deselect a shape for this layer.
        /// </summary>
        /// <param name="uid">The UID of the shape to deselect.</param>
        public override void DeselectShape(int uid)
        {
            Procs.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, "dbo.MapSelection_Delete", "@sessionID", GlobalUserInfo.SessionID,
                "@layerID", (short)this.RSLayerType.ID, "@uid", uid);

            base.DeselectShape(uid);
        }

        /// <summary>
        /// Deselects the given shape
        /// </summary>
        /// <param name="shape"></param>
        public override void DeselectShape(DRAROVEL_Shape shape)
        {
            using (new HushHelper(this.SelectedUIDs))
            {
                base.DeselectShape(shape);

                this.UpdateMapSelectionTable();
            }

            this.OnSelectionChanged();
        }
        
        /// <summary>
        /// Gets a legend field by <paramref name="id"/>
        /// </summary>
        /// <param name="id">The Database identifier for the LEGEND_Field table record.</param>
        /// <returns></returns>
        public RSLegendField GetLegendField(int id)
        {
            RSLegendField field = null;
            DALBase.ExecuteDbTransaction(delegate(DbTransaction transaction)
            {
                DALRINOR.MapComponent.LegendFieldType lft = DALRINOR.MapComponent.LegendFieldType.Normal;
                string valueSource = string.Empty, name = string.Empty, friendlyName = string.Empty, dataSource = string.Empty;

                object[] parameters = { 
                                        "@LayerType", this.RSLayerType.ID,
                										"@ID", id
                									  };

                using (DataTable dt = Procs.GetDataTable(transaction, "LEGENDField_Select", parameters))
                {
                    // Throws if the id has no row for this layer type.
                    DataRow dr = dt.Rows[0];

                    lft = (DALRINOR.MapComponent.LegendFieldType)(byte)dr["LegendFieldType"];
                    name = dr["Name"].ToString();
                    friendlyName = dr["FriendlyName"].ToString();
                    if (dr["DataSource"] != DBNull.Value)
                        dataSource = dr["DataSource"].ToString();
                    if (dr["ValueSource"] != DBNull.Value)
                        valueSource = dr["ValueSource"].ToString();

                    //if data source is there, we need to make the name LegendValue
                    if (!dataSource.IsNullOrEmpty())
                    {
                        name = "LegendValue";
                    }

                    LorlaRel.RENNORIX.DRAROVEL_FieldType ft = (LorlaRel.RENNORIX.DRAROVEL_FieldType)(byte)dr["FieldType"];
                    short fw = (short)dr["FieldWidth"];
                    byte fp = (byte)dr["FieldPrecision"];

                    field = new RSLegendField(lft, name, friendlyName, id, dataSource, valueSource, ft, fw, fp);
                }
            }, GlobalUserInfo.ConnectionInfo);

            return field;
        }

        /// <summary>
        /// Gets a list of fields that this layer can use, population depends on LayerType
        /// </summary>
        /// <returns></returns>
        public override BindingList<VELVATEC.Tatuk.LegendField> GetLegendFieldList()
        {
            if (this.Type != LayerType.MIFLayer)
            {
                return new BindingList<VELVATEC.Tatuk.LegendField>();
            }

            if (_LegendFieldList == null)
            {
                _LegendFieldList = new Dictionary<RoadsoftLayerType, IEnumerable<RSLegendField>>();
            }

            if (_LegendFieldList.ContainsKey(this.RSLayerType) == false)
            {
                _LegendFieldList.Add(this.RSLayerType, RSLegendField.GetFieldsList(GlobalUserInfo.ConnectionInfo, this.RSLayerType));
            }

            // Entries are cached per layer type in a static dictionary shared by all instances;
            // ResetLegendFieldList removes this type's entry so the next call reloads it.
            return new BindingList<VELVATEC.Tatuk.LegendField>(_LegendFieldList[this.RSLayerType].OrderBy(item => item.FriendlyName).Cast<VELVATEC.Tatuk.LegendField>().ToList());
        }

        /// <summary>
        /// Resets the cached legend field list to force the list to be repopulated.
        /// </summary>
        public void ResetLegendFieldList()
        {
            if (_LegendFieldList != null && _LegendFieldList.ContainsKey(this.RSLayerType))
            {
                _LegendFieldList.Remove(this.RSLayerType);
            }
        }

        /// <summary>
        /// Gets the list of possible legend values for a given <paramref name="field"/>.
        /// </summary>
        /// <param name="field"></param>
        /// <returns>The LEGENDValue_Select table rows as a BindingList of LegendFieldValues.</returns>
        public override BindingList<VELVATEC.Tatuk.LegendValue> GetLegendFieldValueList(VELVATEC.Tatuk.LegendField field)
        {
            if (this.Type != LayerType.MIFLayer)
            {
                return new BindingList<VELVATEC.Tatuk.LegendValue>();
            }

            return new BindingList<VELVATEC.Tatuk.LegendValue>(RSLegendField.GetFieldValueList(GlobalUserInfo.ConnectionInfo, field as RSLegendField).ToList());
        }

        /// <summary>
        /// Returns the LegendField to be used for conditional visibility
        /// </summary>
        /// <returns></returns>
        public virtual RSLegendField GetCondVisLegendField()
        {
            if (_LegendFieldList == null)
            {
                _LegendFieldList = new Dictionary<RoadsoftLayerType, IEnumerable<RSLegendField>>();
            }

            if (_LegendFieldList.ContainsKey(this.RSLayerType) == false)
            {
                _LegendFieldList.Add(this.RSLayerType, RSLegendField.GetFieldsList(GlobalUserInfo.ConnectionInfo, this.RSLayerType));
            }

            // Matches the field named "condvis" regardless of case; returns null if the type has
            // none.
            return _LegendFieldList[this.RSLayerType].Where(lf => lf.Name.EqualsIgnoreCase("condvis")).FirstOrDefault();
        }

        /// <summary>
        /// Gets the Owner portion of the TatukFeatureTableName.
        /// </summary>
        /// <remarks>Used for converting an older style LegendSqlExpresssion to a newer style one.</remarks>
        /// <returns></returns>
        public string GetSchema()
        {
            return ((SqlServerConnectionInfo)GlobalUserInfo.ConnectionInfo).Username;
        }

        /// <summary>
        /// Returns the shape with for the given id value.
        /// </summary>
        /// <param name="id">The value for the shapefile column ID</param>
        /// <returns></returns>
        public DRAROVEL_Shape GetShapeByAssetID(string id)
        {
            return this.DRAROVELLayer.GetShape(GetUIDForID(id));
        }

        /// <summary>
        /// Returns the <paramref name="shapeUID"/>'s info as a data table.
        /// </summary>
        /// <param name="shapeUID"></param>
        /// <returns></returns>
        public virtual System.Data.DataTable GetInfoForUID(int shapeUID)
        {
            DataTable info = new DataTable();

            if (this.Type != LayerType.MIFLayer)
            {
                return info;
            }

            if (shapeUID == 0)
            {
                return info;
            }

            string sp = this.SelectionInfo_StoredProcName;
            if (sp == string.Empty)
            {
                return info;
            }

            try
            {
                info = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, sp, "@uid", shapeUID);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") GetInfoForUID: " + e.ToHumanReadableString(), typeof(BuiltinMapLayer).Name);
                return info;
            }

            return info;
        }
        
        /// <summary>
        /// Gets the UID value for the given id.
        /// </summary>
        /// <param name="assetID">The value for the shapefile column ID</param>
        /// <returns></returns>
        public virtual int GetUIDForID(string assetID)
        {
            if (this.Type != LayerType.MIFLayer)
            {
                return -1;
            }

            if (assetID.IsNullOrEmpty())
            {
                return -1;
            }

            string sql = "SELECT UID FROM " + this.TatukFeatureTableName + " WHERE ID=@ID";

            //Currently there is only 16 bit I.D.'s as shipping from Tatuk
            return int.Parse(Inline.GetScalar(GlobalUserInfo.ConnectionInfo, sql, "@ID", assetID).ToString());
        }

        /// <summary>
        /// Returns the Uid's of the given assetID's
        /// </summary>
        /// <param name="assetIDs">The ID values for the shapefile column ID</param>
        /// <returns></returns>
        public virtual IEnumerable<int> GetUIDsForIDs(IEnumerable<int> assetIDs)
        {
            var uids = new List<int>();

            if (this.Type != LayerType.MIFLayer)
            {
                return uids;
            }

            // An empty list returns no UIDs instead of building an invalid "IN ()" clause.
            if (assetIDs.Count() <= 0)
            {
                return uids;
            }

            string commaDelimited = string.Join(",", assetIDs);
            string sql = "SELECT UID FROM " + this.TatukFeatureTableName + " WHERE ID IN (" + commaDelimited + ")";

            using (DataTable dt = Inline.GetDataTable(GlobalUserInfo.ConnectionInfo, sql))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    uids.Add((int)dr["UID"]);
                }
            }

            return uids;
        }

        /// <summary>
        /// Gets the ID values for the given UIDs.
        /// </summary>
        /// <param name="uids"></param>
        /// <returns></returns>
        public DataTable GetIDsForUIDs(IEnumerable<int> uids)
        {
            string sql = "SELECT ID AS 'ID' FROM " + this.TatukFeatureTableName + " fea WHERE fea.UID IN (" + string.Join(",", uids) + ")";

            return Inline.GetDataTable(GlobalUserInfo.ConnectionInfo, sql);
        }

        /// <summary>
        /// Gets the ID value for the given UID.
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public override int GetIDForUID(int uid)
        {
            // Throws if the UID has no row, because Rows[0] is read directly.
            return int.Parse(GetIDsForUIDs(new[] { uid }).Rows[0][0].ToString());
        }

        /// <summary>
        /// Returns true if the shape is visible at the current scale, otherwise returns false.
        /// </summary>
        /// <param name="shape">The shape to determine if it's visible at the current scale.</param>
        /// <returns>True if the shape is visible, otherwise false.</returns>
        protected override bool IsShapeConditionallyVisible(DRAROVEL_Shape shape)
        {
            //If not using conditional visibility, always return true
            if (!this.RSLegendManager.ConditionalVisibilityOn)
            {
                return true;
            }

            bool visible = false;
            string condVisValue = shape.GetField("CondVis").ToSafeString();
            // A shape whose CondVis is empty or not an integer is hidden while conditional
            // visibility is on. Such rows must be populated (see UpdateConditionalVisibilityData)
            // before they can appear.
            if (condVisValue.IsNullOrEmpty())
            {
                return false;
            }

            int condVis = 0;
            if (!int.TryParse(condVisValue, out condVis))
            {
                return false;
            }

            // CondVis 1 shows at every scale, so the viewer scale is never read.
            if (condVis == 1) //Always:(1) Visible
                return true;

            double currentScale = this.DRAROVELLayer.Viewer.Ref.ScaleAsFloat;

            switch (condVis)
            {
                case (int)Act51.Town: //TownHall:(2)
                    // Each Act51 class becomes visible once the viewer scale reaches its
                    // threshold. The upper bound 1.79e+308 is close to double.MaxValue, so in
                    // practice only the lower bound matters. A larger ScaleAsFloat shows more
                    // classes.
                    visible = currentScale >= 5.5e-06 && currentScale <= 1.79e+308;
                    break;
                case (int)Act51.CuityLimits: //CityLimits:(4)
                    visible = currentScale >= 2.7015484090522376e-05 && currentScale <= 1.79e+308;
                    break;
                case (int)Act51.County://County:(3)
                case (int)Act51.State: //State:(5)
                    visible = currentScale >= 3.774005427565102e-05 && currentScale <= 1.79e+308;
                    break;
                default:
                    visible = currentScale >= 5.774005427565102e-05 && currentScale <= 1.79e+308;
                    break;
            }

            return visible;
        }

        protected override void Load(int id)
        {
            // -1 marks a layer that is not in the view's layer list, so its settings come from the
            // lookup table instead.
            if (id == -1) //This layer is NOT in the Layers Masterlist
            {
                this.LoadFromLayersLookup();
            }
            else
            {
                base.Load(id);
            }

            // Had to move setting up labels/legends here due to problems 
            //with needed database information loaded AFTER parent instantiated
            this.AssignType();
        }

        protected override void Load(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable", "Parameter 'dataTable' can not be null.");
            }

            // STFU is hushed so that setting FilterID and the legend during load does not write
            // them straight back through SaveFilterID, SaveLegendID or the label handler.
            using (new HushHelper(STFU))
            {
                base.Load(dataTable);

                //We need to raise this event to notify of a filter change during
                //its loading through Load(DataTable) and
                //DisplayView(string, DRAROVEL_Viewer3D, ProbeForm, List<BeginEndLimits>, List<BeginEndLimits>
                DataRow dr = dataTable.Rows[0];
                using (new HushHelper(this.FilterIDHushSync))
                {
                    this.FilterID = short.Parse(dr["FilterID"].ToSafeString());
                }

                int legendID = (int)dr["LegendID"];
                SetLegendId(legendID);
            }
        }

        /// <summary>
        /// Loads the layer because there is no Layer.DataSelectSP value to load data from.
        /// Would be VIEW_MapLayer.
        /// </summary>
        protected virtual void LoadFromLayersLookup()
        {
            using (DataTable dataTable = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, "dbo.VIEW_SelectMapLayersLookupLayer",
                    "@ID", this.RSLayerType.ID))
            {
                if (dataTable == null || dataTable.Rows.Count <= 0)
                {
                    throw new VELVATEC.Tatuk.MapLayerException("Failed to load information using 'VIEW_SelectMapLayersLookupLayer' for ID#"
                        + this.RSLayerType.ID + "/" + _LayerName);
                }
                else if (dataTable.Rows.Count > 1)
                {
                    throw new VELVATEC.Tatuk.MapLayerException("More than one row returned from 'VIEW_SelectMapLayersLookupLayer' for ID#"
                        + this.RSLayerType.ID + "/" + _LayerName);
                }

                DataRow dr = dataTable.Rows[0];

                // The layer name is replaced with the ShapeTable value from the lookup row,
                // overriding the name given to the constructor.
                _LayerName = dr["ShapeTable"].ToString();
                base.DisplayName = dr["DescriptiveName"].ToString();
                base.Transparency = (int)dr["Transparency"];
                VectorType vt = this.LoadVectorParameters(dr);
                if (!DBNull.Value.Equals(dr["LabelField"]))
                {
                    this.VectorParameters.Labels.Field = dr["LabelField"].ToString();
                }
                if (vt == VectorType.Polygon)
                {
                    base.VectorParameters.Labels.Font = new Font("Arial", 10, FontStyle.Bold);
                }
                else
                {
                    base.VectorParameters.Labels.Font = new Font("Arial", 8);
                }
                base.VectorParameters.Labels.Visible = this.RSLayerType == RoadsoftLayerType.Road
                    || this.IsJurisdictionalLayer;

                if (this.RSLayerType == RoadsoftLayerType.Driveway || this.RSLayerType == RoadsoftLayerType.LinearPavementMarking
                    || this.RSLayerType == RoadsoftLayerType.Road)
                {
                    base.VectorParameters.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
                }
                if (this.RSLayerType == RoadsoftLayerType.Road)
                {
                    base.VectorParameters.Labels.Position = DRAROVEL_LabelPosition.Flow | DRAROVEL_LabelPosition.UpCenter;
                }

                if (this.IsJurisdictionalLayer)
                {
                    base.VectorParameters.Labels.Position = DRAROVEL_LabelPosition.Flow | DRAROVEL_LabelPosition.MiddleCenter;
                }


                // -1 tells SetLegendId that this layer has no stored legend and should look up its
                // built-in one.
                this._LegendID = -1;
            }
        }

        /// <summary>
        /// Populates user-specific feature columns.
        /// </summary>
        /// <param name="userID"></param>
        public void PopulateUserFeatureTable(int userID)
        {
            if (this.IsJurisdictionalLayer || this.IsBasemapLayer)
            {
                return;
            }

            // Merge and cleanup run in one server-side transaction, so readers never see new rows
            // without stale ones removed. {0} is the user table and {1} the shared feature table.
            string sql = "BEGIN TRANSACTION;" + Environment.NewLine + this.CopyUserFeaturesMergeSQL + Environment.NewLine
                       + "DELETE target FROM {0} target LEFT JOIN {1} source ON target.UID=source.UID WHERE source.UID IS NULL;" + Environment.NewLine
                       + "COMMIT TRANSACTION;";
            sql = string.Format(sql, this.UserFeatureTableNameForUserID(userID), this.TatukFeatureTableName);
            Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, sql, 10 * 60 /*Extended timeout, just in case*/);
        }

        /// <summary>
        /// Populates the user-specific (feature) table for the current user
        /// </summary>
        public void PopulateUserFeatureTable()
        {
            this.PopulateUserFeatureTable(GlobalUserInfo.ID);
        }

        /// <summary>
        /// Populates the user-specific (feature) table for the current user AND logged in users now.
        /// </summary>
        public void PopulateUserFeatureTableForAllLoggedIn()
        {
            // The current user is populated first and outside the try, so its failure propagates.
            // Failures for other sessions are ignored.
            this.PopulateUserFeatureTable();

            string sql = "SELECT UserID FROM dbo.UserSessions WHERE UserID<>@ID";
            using (DataTable userID = Inline.GetDataTable(GlobalUserInfo.ConnectionInfo, sql, "@ID", GlobalUserInfo.ID))
            {
                foreach (DataRow dr in userID.Rows)
                {
                    int ID = (int)dr[0];
                    try
                    {
                        this.PopulateUserFeatureTable(ID);
                    }
                    catch (Exception){}
                }
            }
        }

        /// <summary>
        /// Saves the filter ID, the legend ID and the rest of the layer rendering.
        /// </summary>
        /// <param name="transaction"></param>
        internal override void Save(DbTransaction transaction)
        {
            //save filterID
            this.SaveFilterID(transaction);
            //Save Legend				            
            this.SaveLegendID(transaction);
            //Saves the rest using the old legacy data properties
            base.Save(transaction);
        }
        
        /// <summary>
        /// This method updates the MAP_LayerRendering value SQLFilterID with the the current filter id in the builder
        /// </summary>
        /// <param name="transaction"></param>
        public void SaveFilterID(DbTransaction transaction)
        {
            if (this.FilterBuilder == null)
            {
                return;
            }

            // Skipped while loading (STFU hushed) so values being read in are not immediately
            // saved back.
            if (HushHelper.IsKeyHushed(STFU))
            {
                return;
            }

            Procs.ExecuteNonQuery(transaction, "VIEW_LayerRenderingUpdateFilterID",
                "@ViewLayerID", this.ID, "@FilterID", this.FilterBuilder.ID);
        }

        /// <summary>
        /// This method updates the layer rendering's legend id with the current legend manager's id
        /// </summary>
        /// <param name="transaction"></param>
        public void SaveLegendID(DbTransaction transaction)
        {
            if (HushHelper.IsKeyHushed(STFU))
            {
                return;
            }

            Procs.ExecuteNonQuery(transaction, "VIEW_LayerRenderingUpdateLegendID",
                "@ViewLayerID", this.ID, "@LegendID", this.RSLegendManager.ID);
        }
                

        /// <summary>
        /// Sets up the columns of <paramref name="table"/> from the schema of the result set of <paramref name="storedProcedure"/>.
        /// </summary>
        /// <param name="table">The table to add columns to.</param>
        /// <param name="storedProcedure">The stored procedure whose result set schema is used.</param>
        /// <param name="outerTransaction">An existing transaction to use, if any.</param>
        private void SelectionInfo_DoSetupColumns(DataTable table, string storedProcedure, DbTransaction outerTransaction)
        {
            // Wipe schema from 'table'
            table.Columns.Clear();

            DALBase.ExecuteDbTransaction(delegate (DbTransaction transaction)
            {
                using (DbCommand SCM_command = transaction.CreateCommand())
                {
                    SCM_command.CommandText = storedProcedure;
                    SCM_command.CommandType = CommandType.StoredProcedure;

                    try
                    {
                        DataTable schema;
                        using (DbDataReader SCM_reader = SCM_command.ExecuteReader(CommandBehavior.SchemaOnly))
                        {
                            schema = SCM_reader.GetSchemaTable();
                        }

                        // Setup columns in temp table based on schema of result set.
                        foreach (DataRow row in schema.Rows)
                        {
                            DataColumn col = table.Columns.Add();

                            col.ColumnName = row["ColumnName"].ToString();
                            // Column types come from the result-set schema's DataType names.
                            // CommandBehavior.SchemaOnly returns only the schema and no data.
                            col.DataType = System.Type.GetType(row["DataType"].ToString());

                            if (row["DataType"].ToString() == "System.String")
                            {
                                col.MaxLength = (int)row["ColumnSize"];
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") SelectionInfo_DoSetupColumns: " + e.ToHumanReadableString(), typeof(BuiltinMapLayer).Name);
                    }
                }
            }, GlobalUserInfo.ConnectionInfo, outerTransaction);
        }

        /// <summary>
        /// Adds a row to the end of <paramref name="table"/> populated with info from <paramref name="shape"/>.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="shape"></param>
        /// <param name="index"></param>
        /// <param name="outerTransaction"></param>
        protected override void SelectionInfo_PopulateRow(DataTable table, DRAROVEL_Shape shape, int index, DbTransaction outerTransaction = null)
        {
            if (HushHelper.IsKeyHushed(this.SelectionInfoHushSync))
            {
                return;
            }

            Trace.WriteLine("PopulateRow!!!", typeof(BuiltinMapLayer).Name);

            string sp = this.SelectionInfo_StoredProcName;
            if (sp == string.Empty)
            {
                DALBase.ExecuteDbTransaction(delegate (DbTransaction transaction)
                {
                    base.SelectionInfo_PopulateRow(table, shape, index, transaction);
                }, GlobalUserInfo.ConnectionInfo, outerTransaction);

                return;
            }

            // One call may return several rows per UID; each becomes its own row in the table.
            using (DataTable headers = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, sp, 2 * 60, "@uid", shape.Uid))
            {
                foreach (DataRow headerRow in headers.Rows)
                {
                    DataRow newRow = table.NewRow();
                    newRow.ItemArray = headerRow.ItemArray;
                    table.Rows.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Populates the given datatable with the features in <paramref name="layer"/>.
        /// </summary>
        /// <param name="limit">The specific max amount of rows to populate with.</param>
        /// <param name="table">The datatable to populate.</param>
        /// <param name="layer">The layer to populate the datatable with items from.</param>
        protected override void SelectionInfo_PopulateRows(int limit, DataTable table, DRAROVEL_LayerVector layer, DbTransaction transaction)
        {
            // Any value below ALL_SELECTION_INFO_RECORDS is treated as "all".
            if (limit < ALL_SELECTION_INFO_RECORDS)
            {
                limit = ALL_SELECTION_INFO_RECORDS;
            }

            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (string.IsNullOrEmpty(SelectionInfo_StoredProcName))
            {
                base.SelectionInfo_PopulateRows(limit, table, layer, transaction);
            }
            else
            {
                // With a stored procedure, only the columns are set up here. Rows are filled later
                // from the session's selection by UpdateSelectionInfoFromSelectionTable.
                this.SelectionInfo_DoSetupColumns(table, this.SelectionInfo_StoredProcName, transaction);
            }
        }

        /// <summary>
        /// Sets up known columns in SelectionInfoDataTable for the current layer
        /// </summary>
        /// <param name="table"></param>
        /// <param name="layer"></param>
        protected override void SelectionInfo_SetupColumns(DataTable table, DRAROVEL_LayerVector layer)
        {
            string storedProc = this.SelectionInfo_StoredProcName;
            if (storedProc == string.Empty)
            {
                base.SelectionInfo_SetupColumns(table, layer);
                return;
            }

            DALBase.ExecuteDbTransaction(delegate (DbTransaction transaction)
            {
                this.SelectionInfo_DoSetupColumns(table, storedProc, transaction);
            }, GlobalUserInfo.ConnectionInfo, null);
        }

        /// <summary>
        /// Selects the given shape homogenously
        /// </summary>
        /// <param name="shape"></param>
        public override void SelectShape(DRAROVEL_Shape shape)
        {
            using (new HushHelper(this.SelectedUIDs))
            {
                base.SelectShape(shape);

                this.UpdateMapSelectionTable();
            }

            this.OnSelectionChanged();
        }

        /// <summary>
        /// Selects the given shape homogenously
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="clearFirst"></param>
        public override void SelectShape(DRAROVEL_Shape shape, bool clearFirst)
        {
            using (new HushHelper(this.SelectedUIDs))
            {
                base.SelectShape(shape, clearFirst);

                this.UpdateMapSelectionTable();
            }

            this.OnSelectionChanged();
        }

        /// <summary>
        /// Does the actual work for a select call from the viewer.
        /// </summary>
        /// <param name="selectionMode"></param>
        public override bool SelectShapes(Extent extent, MapSelectionMode selectionMode)
        {
            //Small optimization here, don't update the SelectionInfoDataTable for 
            //Generic or Photolog layer, we don't have any information to add
            //to this data table, so we'll skip it, and still gain some performance!
            bool result = false;
            using (new HushHelper(this.SelectedUIDs))
            {
                RoadsoftLayerType rslt = this.RSLayerType;
                // Generic, Photolog and layers without a selection-info procedure skip the
                // database sync and detail refresh.
                if (rslt == RoadsoftLayerType.Generic || rslt == RoadsoftLayerType.Photolog ||
                    string.IsNullOrEmpty(this.SelectionInfo_StoredProcName))
                {
                    result = base.SelectShapes(extent, selectionMode);
                }
                else
                {
                    using (new HushHelper(this.SelectionInfoHushSync))
                    {
                        result = base.SelectShapes(extent, selectionMode);

                        this.UpdateMapSelectionTable();
                        this.UpdateSelectionInfoFromSelectionTable();
                    }
                }
            }

            // OnSelectionChanged is raised only when the base call reports a change.
            if (result)
            {
                this.OnSelectionChanged();
            }

            return result;
        }

        /// <summary>
        /// Does the actual work for a select call from the viewer.
        /// </summary>
        /// <param name="clearFirst">True to clear any existing selections on this layer first, false to perform a toggle.</param>
        public override bool SelectShapes(Extent extent, bool clearFirst, bool clearSelectionOnMiss)
        {
            return this.SelectShapes(extent, clearFirst ? MapSelectionMode.Default : MapSelectionMode.Toggle);
        }

        /// <summary>
        /// Does the actual work for a select call from the viewer.
        /// </summary>
        /// <param name="selectionMode"></param>
        public override void SelectShapes(DRAROVEL_Shape shape, MapSelectionMode selectionMode)
        {
            using (new HushHelper(this.SelectedUIDs))
            {
                using (new HushHelper(this.SelectionInfoHushSync))
                {
                    base.SelectShapes(shape, selectionMode);

                    this.UpdateMapSelectionTable();
                    this.UpdateSelectionInfoFromSelectionTable();
                }
            }
            this.OnSelectionChanged();
        }

        /// <summary>
        /// Selects the given shape with the given settings
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="clearFirst"></param>
        /// <param name="clearSelectionOnMiss"></param>
        public override void SelectShapes(DRAROVEL_Shape shape, bool clearFirst, bool clearSelectionOnMiss)
        {
            this.SelectShapes(shape, clearFirst ? MapSelectionMode.Default : MapSelectionMode.Toggle);
        }

        /// <summary>
        /// Selects the given UIDs, optionally clearing anything else first
        /// </summary>
        /// <param name="UIDs"></param>
        /// <param name="clearFirst"></param>
        public override void SelectShapes(IEnumerable<int> UIDs, bool clearFirst)
        {
            // Keeps the layer and viewer locked for the whole batch. The layer is unlocked only if
            // it was not already locked on entry, so an outer lock survives.
            Stopwatch sw = Stopwatch.StartNew();
            DRAROVEL_LayerVector shallowLayer = this.DRAROVELLayer;
            bool layerAlreadyLocked = shallowLayer.IsLocked;

            shallowLayer.Lock();
            shallowLayer.Viewer.Ref.Lock();

            try
            {
                using (new HushHelper(this.SelectedUIDs))
                {
                    using (new HushHelper(this.SelectionInfoHushSync))
                    {
                        using (var dtUid = new DataTable())
                        {
                            // Setup table to hold Uids.
                            dtUid.Columns.Add("UID", typeof(int));
                            foreach (var uid in UIDs)
                            {
                                var dr = dtUid.NewRow();
                                dr["UID"] = uid;

                                dtUid.Rows.Add(dr);
                            }

                            // Insert via bulk copy.
                            using (var sqlConnection = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                            {
                                //BECAUSE THE VIEWER LOCK DELAYS THE EXECUTION??
                                //OF THIS COMMAND WE NEED TO INCREASE THE TIMEOUT TO AT LEAST 300 SECONDS!
                                //FOR ZOOMING INTO VERY SMALL VIEWER SCALES, WHICH TYPICALLY CAUSES A LAYER
                                // TO BE COMPLETELY SELECTED
                                sqlConnection.Open();

                                using (var sqlTransaction = sqlConnection.BeginTransaction())
                                {
                                    // Clear existing selection before we start...
                                    if (clearFirst)
                                    {
                                        // ClearSelections runs on its own connection, not inside
                                        // sqlTransaction.
                                        this.ClearSelections(false);
                                    }

                                    // #UIDS is session-scoped, so it must be created and used on
                                    // this same connection and transaction, and is dropped when
                                    // the connection closes.
                                    Inline.ExecuteNonQuery(sqlTransaction, "CREATE TABLE #UIDS (UID int NOT NULL PRIMARY KEY)");

                                    var bcp = new SqlBulkCopy(sqlTransaction.Connection, SqlBulkCopyOptions.Default, sqlTransaction)
                                    {
                                        BatchSize = 500,
                                        BulkCopyTimeout = 5 * 60,
                                        DestinationTableName = "#UIDS"
                                    };

                                    bcp.WriteToServer(dtUid);

                                    //Mark rows on shape table...
                                    string sql = @"UPDATE shp 
                                           SET shp.Selected = 0
                                           FROM " + this.UserFeatureTableName + @" shp
                                           WHERE shp.Selected = 1";
                                    Inline.ExecuteNonQuery(sqlTransaction, sql, 200);

                                    sql = @"UPDATE shp 
                                    SET shp.Selected = 1
                                    FROM " + this.UserFeatureTableName + @" shp 
                                    LEFT JOIN #UIDS 
                                       ON shp.UID = #UIDS.UID
                                    WHERE #UIDS.UID IS NOT NULL";
                                    Inline.ExecuteNonQuery(sqlTransaction, sql, 200);

                                    sqlTransaction.Commit();
                                }

                                sqlConnection.Close();
                            }
                        }

                        // Now toggle shapes!
                        using (new HushHelper(MapLayer.UpdateHushSync)) //Hush update events
                        {
                            // UIDs is enumerated a second time here, so it must give the same
                            // items when enumerated again.
                            var shapes = new List<DRAROVEL_Shape>(UIDs.Count());
                            DRAROVEL_Shape shape = shallowLayer.FindFirst(shallowLayer.Extent, "Selected=1");
                            while (shape != null)
                            {
                                shapes.Add(shape.MakeEditable() as DRAROVEL_Shape);
                                shape = shallowLayer.FindNext();
                            }

                            // With clearFirst, the shapes replace the selection. Otherwise they
                            // are toggled while keeping the current selection.
                            this.ToggleShapeSelect(shapes, !clearFirst);
                        }

                        this.UpdateMapSelectionTable();
                        this.UpdateSelectionInfoFromSelectionTable();
                    }
                }
            }
            finally
            {
                if (!layerAlreadyLocked)
                {
                    shallowLayer.Unlock();
                }

                //Unlock viewer
                shallowLayer.Viewer.Ref.Unlock();
                // Runs in finally so the map redraws even if the database work fails.
                this.Update();
            }

            OnSelectionChanged();

            sw.Stop();

            Trace.WriteLine("Selection Elapsed time (seconds): " + sw.Elapsed.TotalSeconds);
        }

        /// <summary>
        /// Splits up a segments from scratch vs splitting the framework segments out of the HWY_Section
        /// </summary>
        /// <param name="mapLayersToDisplay">List of Map Layers to load into segment split form</param>
        /// <param name="shapeToBeSplit">The shape being split</param>
        /// <param name="fwSegID">id of the Framework segment</param>
        /// <param name="shapeBmp">Beginning Mile Point of the split</param>
        /// <param name="shapeEmp">End Mile Point of the split</param>
        /// <param name="hostingForm">The winform to use when displaying the dialog.</param>
        public int SplitSegmentAndShape(IEnumerable<MapLayer> mapLayersToDisplay, DRAROVEL_ShapeArc shapeToBeSplit, int fwSegID, double shapeBmp, double shapeEmp, Form hostingForm, out List<DRAROVEL_ShapeArc> listNewLines)
        {
            int shlRes = 0;
            DRAROVEL_ShapeArc resLeftShape = null;
            DRAROVEL_ShapeArc resRightShape = null;
            double returnedMP = -1;
            string returnedBearing = string.Empty;
            int userFWSegID = shapeToBeSplit.Field<int>("ID");
            listNewLines = new List<DRAROVEL_ShapeArc>();

            // Collects shapes within 40 units of the shape being split, keyed by their FWSegID
            // field, for display in the split form.
            Dictionary<DRAROVEL_Shape, int> dctIntersecting = GetIntersectingShapes(shapeToBeSplit, 40, "FWSegID");

            //Split the shape up.
            if (VELVATEC.Roadsoft.Shared.SegmentSplitForm.SplitSegment(
                shapeToBeSplit, userFWSegID,
                shapeBmp, shapeEmp, 0 /*forRate*/, 0 /*this.TotalMiles*/,
                mapLayersToDisplay, dctIntersecting, hostingForm,
                out resLeftShape, out resRightShape, out returnedBearing, out returnedMP, false) == false)
            {
                return 0;
            }

            shlRes = SharedUtils.SplitSideWalkSegment(GlobalUserInfo.ConnectionInfo, userFWSegID, shapeBmp, shapeEmp, returnedMP, fwSegID);

            // 0 means the database split failed or was cancelled; the layer and user tables are
            // left untouched.
            if (shlRes == 0)
            {
                //It already got (roughly) a save message from above!
                return 0;
            }

            //Remember the uid because we'll be refreshing the DRAROVELLayer.
            int oldUID = int.Parse(shapeToBeSplit.GetField("ID").ToString());

            // Insert new user feature data!!!
            this.CopyShapeUserFeatureData((int)shapeToBeSplit.Uid, (int)(resLeftShape as DRAROVEL_Shape).Uid, (int)(resRightShape as DRAROVEL_Shape).Uid, true);

            //Refresh our shapes ("undeletes" deleted shapes in the cache.)
            this.DRAROVELLayer.RevertAll();
            this.Update();

            listNewLines.Add(resLeftShape);
            listNewLines.Add(resRightShape);

            //Ensure SELECTED shapes are show!
            this.ToggleSelectionsVisible(true);

            return shlRes;
        }

        /// <summary>
        /// Sets the legend ID if the LegendManager for the just added field added items
        /// </summary>
        /// <param name="id"></param>
        private void SetLegendId(int id)
        {
            // The delegate runs only when the layer is on a viewer (RunOnlyIfOnViewer). Storing
            // _LegendID below before scheduling lets the delegate read the id it was given.
            ThreadStart ts = delegate
            {
                try
                {
                    // -1 is the marker set by LoadFromLayersLookup for layers with no stored
                    // legend. For those, the built-in legend id is looked up and saved back
                    // instead of being loaded directly.
                    if (this._LegendID == -1)
                    {
                        if ((this.IsJurisdictionalLayer && this.IsEmpty() == false) ||
                            this.RSLayerType == RoadsoftLayerType.LinearPavementMarking)
                        {
                            //Only update the legend if we're not in a segment section,
                            //since legends aren't stored in the database
                            this._LegendID = RSLegendManager.GetBuiltInLegendID(this);
                            // An id of 0 means no built-in legend was found, so nothing is loaded
                            // or saved.
                            if (this._LegendID != 0)
                            {
                                // Hushing STFU stops SaveLegendID and the label-change handler
                                // from writing to the database while the legend loads. The
                                // explicit save that follows then writes the id once.
                                using (new HushHelper(STFU))
                                {
                                    this.RSLegendManager.Load(this._LegendID);
                                }
                                DALBase.ExecuteDbTransaction(this.SaveLegendID, GlobalUserInfo.ConnectionInfo, null);
                            }
                        }
                    }
                    else
                    {
                        using (new HushHelper(STFU))
                        {
                            this.RSLegendManager.Load(this._LegendID);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") SettingLegendID: " + ex.ToHumanReadableString(), typeof(RSMapLayer).Name);
                    string message = "Failed to load legend #" + this._LegendID + " for '" + this.Name + "'.";
                    Trace.WriteLine("RSMapLayer.SetLegendID: " + message, typeof(RSMapLayer).Name);
                    // Falling back to 0 and clearing the legend leaves the layer with no legend
                    // instead of a partly loaded one.
                    this._LegendID = 0;
                    this.RSLegendManager.ClearLegend();
                }
            };

            this._LegendID = id;

            this.RunOnlyIfOnViewer(ts);
        }        

        /// <summary>
        /// Changes the selected state of the given collection of shapes.
        /// </summary>
        /// <param name="shapes"></param>
        public override void ToggleShapeSelect(IEnumerable<DRAROVEL_Shape> shapes, bool keepCurrentSelection = false)
        {
            using (new HushHelper(this.SelectedUIDs))
            {
                base.ToggleShapeSelect(shapes, keepCurrentSelection);

                if (!HushHelper.IsKeyHushed(this.SelectionInfoHushSync))
                {
                    this.UpdateMapSelectionTable();
                }
            }

            this.OnSelectionChanged();
        }

        /// <summary>
        /// Update Conditional Visibility data for particular shape.
        /// </summary>
        /// <param name="uid">The <paramref name="uid"/> of the shape to update.</param>
        public void UpdateConditionalVisibilityData(int uid)
        {
            string sql = UpdateConditionalVisibilityData_GetInlineSQL(uid);

            if (sql.IsNullOrEmpty())
            {
                return;
            }

            // Replace is used instead of string.Format because the SQL may contain other braces. A
            // 600-second timeout allows for a whole-table refresh when uid is 0.
            Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, sql.Replace("{0}", this.UserFeatureTableName), 600, "@UID", uid);
        }

        /// <summary>
        /// Update Conditional Visibility data for this layer.
        /// </summary>
        public void UpdateConditionalVisibilityData()
        {
            this.UpdateConditionalVisibilityData(0);
        }

        /// <summary>
        /// Gets the inline SQL that updates the conditional visibility data for this layer's type.
        /// </summary>
        /// <param name="uid">The <paramref name="uid"/> of the shape to update if desired/needed.</param>
        /// <returns></returns>
        protected virtual string UpdateConditionalVisibilityData_GetInlineSQL(int uid)
        {
            // Every branch below only touches rows whose CondVis is NULL, plus the single @UID row
            // when @UID > 0. Passing 0 therefore refreshes only unprocessed rows, never the whole
            // table. {0} is replaced with the user feature table name before execution.
            string sql = string.Empty;

            // Sorts by order that Map Annotation GIS table igis_VisibilityValues file descriptors are stated,
            // which is equiv. to its position in the TTK_Act51GIS eGIS datafile.
            // 
            //CondVis:int             0=NotProcessed,1=Always,2=Town,3=County,4=City,5=State,6=Federal,7=Unknown,8=NotApplicable(Research)
            //Generic Features:
            if (this.RSLayerType == RoadsoftLayerType.Bridge)
            {
                sql = @"CREATE TABLE #bridgeSegs (BridgeID int NOT NULL PRIMARY KEY, PRNo INT, MP decimal(6,3), Act51 tinyint)
                     INSERT INTO #bridgeSegs (BridgeID, PRNo, MP) 
                     SELECT DISTINCT c.ID, c.PRNo, c.MP 
                     FROM dbo.Bridge c INNER JOIN {0} shp ON c.ID=shp.ID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)

                     UPDATE c SET c.Act51=s.Act51
                     FROM #bridgeSegs c INNER JOIN dbo.ROAD_Segment s ON c.PRNo=s.PRNo
                     WHERE (s.bmp<=c.mp AND s.emp>c.MP) or s.emp=c.MP

                     UPDATE shp set shp.CondVis=#bridgeSegs.Act51
                     FROM {0} shp INNER JOIN #bridgeSegs ON shp.ID=#bridgeSegs.BridgeID";
            }
            else if (this.RSLayerType == RoadsoftLayerType.Crash)
            {
                sql = @"CREATE TABLE #crashSegs (CrashID int NOT NULL PRIMARY KEY, PRNo INT, MP decimal(6,3), Act51 tinyint)
                     INSERT INTO #crashSegs (CrashID, PRNo, MP) 
                     SELECT DISTINCT c.ID, c.PRNo, c.MP 
                     FROM dbo.Crash c INNER JOIN {0} shp ON c.ID=shp.ID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)

                     UPDATE c SET c.Act51=s.Act51
                     FROM #crashSegs c INNER JOIN dbo.ROAD_Segment s ON c.PRNo=s.PRNo
                     WHERE (s.bmp<=c.mp AND s.emp>c.MP) or s.emp=c.MP

                     UPDATE shp set shp.CondVis=#crashSegs.Act51
                     FROM {0} shp INNER JOIN #crashSegs ON shp.ID=#crashSegs.CrashID";
            }
            else if (this.RSLayerType == RoadsoftLayerType.Culvert)
            {
                sql = @"CREATE TABLE #culvSegs (CulvertID int NOT NULL PRIMARY KEY, FWSegID INT, MP decimal(6,3), Act51 tinyint)
                     INSERT INTO #culvSegs (CulvertID, FWSegID, MP) 
                     SELECT DISTINCT c.ID, c.FWSegID, c.MP 
                     FROM dbo.CULVERT c INNER JOIN {0} shp ON c.ID=shp.ID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)

                     UPDATE c SET c.Act51=s.Act51
                     FROM #culvSegs c INNER JOIN dbo.ROAD_Segment s ON c.FWSegID=s.FWSegID
                     WHERE (s.bmp<=c.mp AND s.emp>c.MP) or s.emp=c.MP

                     UPDATE shp set shp.CondVis=#culvSegs.Act51
                     FROM {0} shp INNER JOIN #culvSegs ON shp.ID=#culvSegs.CulvertID";
            }
            else if (this.RSLayerType == RoadsoftLayerType.Driveway)
            {
                sql = @"CREATE TABLE #segs (ID int NOT NULL PRIMARY KEY, FWSegID INT, MP decimal(6,3), Act51 tinyint)
                     INSERT INTO #segs (ID, FWSegID, MP) 
                     SELECT DISTINCT d.ID, d.FWSegID, d.MP 
                     FROM dbo.Driveway d INNER JOIN {0} shp ON d.ID=shp.ID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)

                     UPDATE c SET c.Act51=s.Act51
                     FROM #segs c INNER JOIN dbo.ROAD_Segment s ON c.FWSegID=s.FWSegID
                     WHERE (s.bmp<=c.mp AND s.emp>c.MP) or s.emp=c.MP

                     UPDATE shp set shp.CondVis=#segs.Act51
                     FROM {0} shp INNER JOIN #segs ON shp.ID=#segs.ID";
            }
            else if (this.RSLayerType == RoadsoftLayerType.Guardrail)
            {
                sql = @"UPDATE shp set shp.CondVis=seg.Act51
                     FROM {0} shp INNER JOIN dbo.GRAIL b on shp.ID=b.ID 
                     INNER JOIN dbo.ROAD_Segment as seg ON b.FWSegID=seg.FWSegID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)";
            }
            else if (this.RSLayerType == RoadsoftLayerType.Intersection)
            {
                sql = @"CREATE TABLE #missingInts (PtID varchar(40) NOT NULL, ID int NOT NULL, PRIMARY KEY (PtID, ID))
                     INSERT INTO #missingInts SELECT DISTINCT i.PtID, shp.ID FROM {0} shp INNER JOIN dbo.FW_Intersection i ON shp.ID=i.ID
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)

                     CREATE TABLE #ints (PtID varchar(40) NOT NULL PRIMARY KEY, Act51 tinyint);
                     INSERT INTO #ints SELECT DISTINCT f.BPT, 1 FROM dbo.ROAD_Segment s
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.BPT=i.PtID WHERE s.Act51=1 
                                       UNION SELECT DISTINCT f.EPT,1 FROM dbo.ROAD_Segment s
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.EPT=i.PtID WHERE s.Act51=1
                     INSERT INTO #ints SELECT DISTINCT f.BPT, 2 FROM dbo.ROAD_Segment s 
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.BPT=i.PtID 
                                       LEFT JOIN #ints ON f.BPT=#ints.PtID WHERE s.Act51=2 AND #ints.PtID IS NULL
                     INSERT INTO #ints SELECT DISTINCT f.EPT, 2 FROM dbo.ROAD_Segment s 
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.EPT=i.PtID 
                                       LEFT JOIN #ints ON f.EPT=#ints.PtID WHERE s.Act51=2 AND #ints.PtID IS NULL
                     INSERT INTO #ints SELECT DISTINCT f.BPT, 3 FROM dbo.ROAD_Segment s 
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.BPT=i.PtID 
                                       LEFT JOIN #ints ON f.BPT=#ints.PtID WHERE s.Act51=3 AND #ints.PtID IS NULL
                     INSERT INTO #ints SELECT DISTINCT f.EPT, 3 FROM dbo.ROAD_Segment s 
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.EPT=i.PtID 
                                       LEFT JOIN #ints ON f.EPT=#ints.PtID WHERE s.Act51=3 AND #ints.PtID IS NULL
                     INSERT INTO #ints SELECT DISTINCT f.BPT, 4 FROM dbo.ROAD_Segment s 
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.BPT=i.PtID 
                                       LEFT JOIN #ints ON f.BPT=#ints.PtID WHERE s.Act51=4 AND #ints.PtID IS NULL
                     INSERT INTO #ints SELECT DISTINCT f.EPT, 4 FROM dbo.ROAD_Segment s 
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.EPT=i.PtID 
                                       LEFT JOIN #ints ON f.EPT=#ints.PtID WHERE s.Act51=4 AND #ints.PtID IS NULL
                     INSERT INTO #ints SELECT DISTINCT f.BPT, 5 FROM dbo.ROAD_Segment s 
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.BPT=i.PtID 
                                       LEFT JOIN #ints ON f.BPT=#ints.PtID WHERE s.Act51=5 AND #ints.PtID IS NULL
                     INSERT INTO #ints SELECT DISTINCT f.EPT, 5 FROM dbo.ROAD_Segment s 
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.EPT=i.PtID 
                                       LEFT JOIN #ints ON f.EPT=#ints.PtID WHERE s.Act51=5 AND #ints.PtID IS NULL
                     INSERT INTO #ints SELECT DISTINCT f.BPT, 7 FROM dbo.ROAD_Segment s 
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.BPT=i.PtID 
                                       LEFT JOIN #ints ON f.BPT=#ints.PtID WHERE s.Act51=7 AND #ints.PtID IS NULL
                     INSERT INTO #ints SELECT DISTINCT f.EPT, 7 FROM dbo.ROAD_Segment s
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.EPT=i.PtID 
                                       LEFT JOIN #ints ON f.EPT=#ints.PtID WHERE s.Act51=7 AND #ints.PtID IS NULL
                     INSERT INTO #ints SELECT DISTINCT f.BPT, 9 FROM dbo.ROAD_Segment s 
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.BPT=i.PtID 
                                       LEFT JOIN #ints ON f.BPT=#ints.PtID WHERE s.Act51=9 AND #ints.PtID IS NULL
                     INSERT INTO #ints SELECT DISTINCT f.EPT, 9 FROM dbo.ROAD_Segment s 
                                       INNER JOIN dbo.FW_FWSegMst f ON f.id=s.fwsegid AND f.Bmp=s.Bmp
                                       INNER JOIN #missingInts i ON f.EPT=i.PtID 
                                       LEFT JOIN #ints ON f.EPT=#ints.PtID WHERE s.Act51=9 AND #ints.PtID IS NULL;

                     UPDATE shp SET shp.CondVis=ISNULL(#ints.Act51,0)
                     FROM {0} shp INNER JOIN dbo.FW_Intersection fw ON shp.ID=fw.ID 
						      LEFT JOIN #ints ON fw.PtID=#ints.PtID WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID);
                     UPDATE {0} SET CondVis=0 
                     WHERE CondVis IS NULL;";
            }
            else if (this.RSLayerType == RoadsoftLayerType.LinearPavementMarking)
            {
                sql = @"CREATE TABLE #segs (ID int NOT NULL, FWSegID INT, MP decimal(6,3), Act51 tinyint, PRIMARY KEY (ID, FWSegID))
                     INSERT INTO #segs (ID, FWSegID, MP) 
                     SELECT DISTINCT l.ID, l.FWSegID, l.BMP 
                     FROM dbo.LMARK_LinearSegment l INNER JOIN {0} shp ON l.ID=shp.ID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)

                     UPDATE s SET s.Act51=seg.Act51
                     FROM #segs s INNER JOIN dbo.ROAD_Segment seg ON s.FWSegID=seg.FWSegID
                     WHERE (seg.bmp<=s.mp AND seg.emp>s.MP) or seg.emp=s.MP

                     UPDATE shp set shp.CondVis=#segs.Act51
                     FROM {0} shp INNER JOIN #segs ON shp.ID=#segs.ID";
            }
            else if (this.RSLayerType == RoadsoftLayerType.PointPavementMarking)
            {
                sql = @"CREATE TABLE #segs (ID int NOT NULL PRIMARY KEY, FWSegID INT, MP decimal(6,3), Act51 tinyint)
                     INSERT INTO #segs (ID, FWSegID, MP) 
                     SELECT DISTINCT p.ID, p.FWSegID, p.MP 
                     FROM dbo.PMARK_Point p INNER JOIN {0} shp ON p.ID=shp.ID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)

                     UPDATE s SET s.Act51=seg.Act51
                     FROM #segs s INNER JOIN dbo.ROAD_Segment seg ON s.FWSegID=seg.FWSegID
                     WHERE (seg.bmp<=s.mp AND seg.emp>s.MP) or seg.emp=s.MP

                     UPDATE shp set shp.CondVis=#segs.Act51
                     FROM {0} shp INNER JOIN #segs ON shp.ID=#segs.ID";
            }
            else if (this.RSLayerType == RoadsoftLayerType.Road)
            {
                sql = @"UPDATE shp set shp.CondVis=rptseg.Act51
                     FROM {0} shp INNER JOIN dbo.ROAD_Segment rptseg on shp.ID=rptseg.ID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)";
            }
            else if (this.RSLayerType == RoadsoftLayerType.Sidewalk)
            {
                sql = @"CREATE TABLE #segs (ID int NOT NULL PRIMARY KEY, FWSegID INT, MP decimal(6,3), Act51 tinyint)
                     INSERT INTO #segs (ID, FWSegID, MP) 
                     SELECT DISTINCT s.ID, s.FWSegID, s.BMP 
                     FROM dbo.Sidewalk s INNER JOIN {0} shp ON s.ID=shp.ID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)

                     UPDATE s SET s.Act51=seg.Act51
                     FROM #segs s INNER JOIN dbo.ROAD_Segment seg ON s.FWSegID=seg.FWSegID
                     WHERE (seg.bmp<=s.mp AND seg.emp>s.MP) or seg.emp=s.MP

                     UPDATE shp set shp.CondVis=#segs.Act51
                     FROM {0} shp INNER JOIN #segs ON shp.ID=#segs.ID";
            }
            else if (this.RSLayerType == RoadsoftLayerType.Sign)
            {
                sql = @"CREATE TABLE #supSegs (SupportID int NOT NULL PRIMARY KEY, FWSegID INT, MP decimal(6,3), Act51 tinyint)
                     INSERT INTO #supSegs (SupportID, FWSegID, MP) 
                     SELECT DISTINCT s.ID, s.FWSegID, s.MP 
                     FROM dbo.SIGN_Support s INNER JOIN {0} shp ON s.ID=shp.ID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)


                     UPDATE sup SET sup.Act51=s.Act51
                     FROM #supSegs sup INNER JOIN dbo.ROAD_Segment s ON sup.FWSegID=s.FWSegID
                     WHERE (s.bmp<=sup.mp AND s.emp>sup.MP) or s.emp=sup.MP
			
                     UPDATE shp set shp.CondVis=#supSegs.Act51
                     FROM {0} shp INNER JOIN #supSegs ON shp.ID=#supSegs.SupportID";
            }
            else if (this.RSLayerType == RoadsoftLayerType.TrafficSignal)
            {
                sql = @"CREATE TABLE #tsigs (ID int NOT NULL PRIMARY KEY, FWSegID INT, MP decimal(6,3), Act51 tinyint)
                     INSERT INTO #tsigs (ID, FWSegID, MP) 
                     SELECT DISTINCT s.ID, s.FWSegID, s.MP 
                     FROM dbo.SIGNAL_Location s INNER JOIN {0} shp ON s.ID=shp.ID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)

                     UPDATE #tsigs SET #tsigs.Act51=seg.Act51
                     FROM #tsigs INNER JOIN dbo.ROAD_Segment seg ON #tsigs.FWSegID=seg.FWSegID
                     WHERE (seg.bmp<=#tsigs.mp AND seg.emp>#tsigs.MP) or seg.emp=#tsigs.mp

                     UPDATE shp set shp.CondVis=#tsigs.Act51
                     FROM {0} shp INNER JOIN #tsigs ON shp.ID=#tsigs.ID";
            }
            else if (this.RSLayerType == RoadsoftLayerType.TrafficCount)
            {
                sql = @"CREATE TABLE #tcSegs (ID int NOT NULL PRIMARY KEY, FWSegID INT, MP decimal(6,3), Act51 tinyint)
                     INSERT INTO #tcSegs (ID, FWSegID, MP) 
                     SELECT DISTINCT t.ID, t.FWSegID, t.MP 
                     FROM dbo.TCOUNT_Station t INNER JOIN {0} shp ON t.ID=shp.ID 
                     WHERE shp.CondVis IS NULL OR (@UID>0 AND shp.UID=@UID)

                     UPDATE c SET c.Act51=s.Act51
                     FROM #tcSegs c INNER JOIN dbo.ROAD_Segment s ON c.FWSegID=s.FWSegID
                     WHERE s.bmp<=c.mp AND s.emp>c.MP

                     UPDATE shp set shp.CondVis=#tcSegs.Act51
                     FROM {0} shp INNER JOIN #tcSegs ON shp.ID=#tcSegs.ID";
            }

            return sql;
        }

        /// <summary>
        /// Synchronizes this layer's Selected state with what the database sees as a user getting ready to get their info.
        /// </summary>
        internal void UpdateFromLegacySyncTable()
        {
            if (!this.IsOpen)
            {
                throw new MapLayerException("Layer not open.");
            }

            if (this.Type != LayerType.MIFLayer)
            {
                return;
            }

            using (new HushHelper(MapLayer.UpdateHushSync))
            {
                object[] parameters = { "@sessionID", GlobalUserInfo.SessionID, "@layerID", this.RSLayerType.ID };
                int[] uids = null;
                using (DataTable mapSelectionRows = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, "dbo.MapSelection_Select", parameters))
                {
                    // Rows for other layers are filtered out here as well, and UIDs are sorted so
                    // selection runs in a fixed order.
                    uids = (from row in mapSelectionRows.AsEnumerable()
                            where (RoadsoftLayerType)(short)row["LayerID"] == this.RSLayerType
                            orderby ((int)row["uid"])
                            select (int)row["uid"]).Select(uid => uid).ToArray();
                }

                // Select all rows in a short batch so its faster...
                using (new HushHelper(this.SelectionInfoHushSync))
                {
                    DataTable selTable = null;
                    try
                    {
                        selTable = this.GetSelectionInfoDataTable();
                        if (selTable != null)
                        {
                            // BeginLoadData suspends notifications and constraint checks during
                            // the batch; finally ensures EndLoadData always runs.
                            selTable.BeginLoadData();
                        }

                        // clearFirst is true, so the database selection fully replaces the
                        // in-memory one.
                        this.SelectShapes(uids, true);
                    }
                    finally
                    {
                        if (selTable != null)
                        {
                            selTable.EndLoadData();
                        }
                    }
                }
            }

            // Only visible layers are redrawn; a hidden one picks up the change when next shown.
            if (this.Visible)
            {
                base.Update();
            }
        }

        /// <summary>
        /// Updates the Guid rows in dbo.MapSelection table for the current selected shapes in this layer.
        /// </summary>
        internal void UpdateMapSelectionTable()
        {
            if (!this.SynchronizeSelectionWithDatabase)
            {
                return;
            }

            RoadsoftLayerType rslt = this.RSLayerType;
            if (rslt == RoadsoftLayerType.Unknown || rslt == RoadsoftLayerType.Photolog ||
                rslt == RoadsoftLayerType.Generic)
            {
                return;
            }

            //Only synchronize user-data to the centrally stored database table
            //used to keep track of which shapes are selected for all users.
            using (DataTable dtUid = new DataTable())
            {
                // Setup table to hold heavy loaded shapes
                DataColumn dcUserSID = dtUid.Columns.Add("UserSessionID", typeof(string));
                dcUserSID.DefaultValue = GlobalUserInfo.SessionID;
                DataColumn dcLayerID = dtUid.Columns.Add("LayerID", typeof(short));
                dcLayerID.DefaultValue = (short)rslt;
                dtUid.Columns.Add("UID", typeof(int));

                IEnumerable<int> selectedUIDs = this.SelectedUIDs.Distinct();

                // Cache UID
                foreach (int uid in selectedUIDs)
                {
                    DataRow newRow = dtUid.NewRow();
                    newRow["UID"] = uid;
                    dtUid.Rows.Add(newRow);
                }

                using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();
                    // Delete and bulk insert share one transaction, so other readers never see
                    // this session's layer selection half-replaced.
                    using (var trans = conn.BeginTransaction())
                    {
                        // Delete existing rows
                        Procs.ExecuteNonQuery(trans, "dbo.MapSelection_Delete", 4 * 60,
                            "@sessionID", GlobalUserInfo.SessionID,
                            "@layerID", (short)rslt.ID);

                        //By Bulkcopying, we inherit the UserSessionID and LayerType DataColumn defaults
                        //for every row!
                        var bcp = new SqlBulkCopy(trans.Connection, SqlBulkCopyOptions.Default, trans)
                            {
                                BatchSize = 500,
                                DestinationTableName = "dbo.MapSelection",
                            };

                        bcp.WriteToServer(dtUid);
                        trans.Commit();
                    }
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Updates the given shape's label
        /// </summary>
        /// <param name="shapeUID">The uid of the shape to be updated.</param>
        /// <param name="labelString">The new label</param>
        public void UpdateShapeLabelData(int shapeUID, string labelString)
        {
            // The label is written to both the shared table and the user copy so each stays in
            // step without a merge.
            string sql = string.Format(@"UPDATE {0} SET Label=@Label WHERE UID=@UID;{2}UPDATE {1} SET Label=@Label WHERE UID=@UID",
                this.TatukFeatureTableName, this.UserFeatureTableName, System.Environment.NewLine);
            Inline.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, sql, 
                "@Label", labelString, "@UID", shapeUID);
        }        

        /// <summary>
        /// Refreshes the selection info data table from the selection stored in the database.
        /// </summary>
        protected virtual void UpdateSelectionInfoFromSelectionTable()
        {
            if (this.Type != LayerType.MIFLayer)
            {
                return;
            }

            DALBase.ExecuteDbTransaction(delegate (DbTransaction transaction)
            {
                string sp = this.SelectionInfo_StoredProcName;
                if (sp == string.Empty)
                {
                    base.SelectionInfo_PopulateRows(
                        this.SelectionInfoLimit, this.SelectionInfoDataTable,
                        this.DRAROVELLayer as DRAROVEL_LayerVector, transaction);
                    return;
                }

                try
                {
                    using (DataTable headers = Procs.GetDataTable(transaction, sp, 2 * 60,
                        "@sessionID", GlobalUserInfo.SessionID))
                    {
                        // Miles are summed only for the TTK_RptSeg layer. A lane count of 0 is
                        // counted as 2 lanes; for example, 1.5 miles with Lanes 0 adds 3.0
                        // lane-miles.
                        if (string.Compare(_LayerName, "TTK_RptSeg") == 0 && headers.Rows.Count > 0)
                        {
                            this.RoadSelectionMiles = headers.AsEnumerable().Sum(r => r.Field<decimal>("Length"));
                            this.RoadSelectionLaneMiles = headers.AsEnumerable().Sum(r =>
                                {
                                    decimal length = r.Field<decimal>("Length");
                                    int laneCount = r.Field<byte>("Lanes") != 0 ? r.Field<byte>("Lanes") : 2;
                                    return length * laneCount;
                                });
                        }
                        else
                        {
                            this.RoadSelectionMiles = 0.0M;
                            this.RoadSelectionLaneMiles = 0.0M;
                        }

                        // Convert to List so we can remove from it when going through our rows,
                        // should be faster than searching the selectioninfodatatable with a LINQ Select on every iteration...
                        List<int> existingUIDs = new List<DataRow>(this.SelectionInfoDataTable.Select()).Select(row => (int)row["UID"]).ToList();
                        foreach (DataRow row in headers.Rows)
                        {
                            if (!existingUIDs.Contains((int)row["UID"]))
                            {
                                DataRow newRow = this.SelectionInfoDataTable.NewRow();
                                newRow.ItemArray = row.ItemArray;

                                //Need to add these on the UI Thread ?!?
                                ((System.Windows.Forms.Control)DRAROVELLayer.Viewer.Ref).FindForm().DoOnUIThread(() => this.SelectionInfoDataTable.Rows.Add(newRow));

                                // Stops once the limit is reached. Rows already present before the
                                // call count toward the limit.
                                if (this.SelectionInfoLimit != ALL_SELECTION_INFO_RECORDS &&
                                    this.SelectionInfoDataTable.Rows.Count >= this.SelectionInfoLimit)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") UpdateSelectionInfoFromSelectionTable: " + e.ToHumanReadableString(), typeof(BuiltinMapLayer).Name);
                }
            }, GlobalUserInfo.ConnectionInfo);
        }
        
        /// <summary>
        /// Updates info about the selected feature based on the PR number
        /// </summary>
        /// <param name="prNo">The PR number</param>
        private void UpdateSelectionInfoFromSelectionTableForPR(int prNo)
        {
            if (this.Type != LayerType.MIFLayer)
            {
                return;
            }

            if (prNo == 0)
            {
                return;
            }

            string sp = this.SelectionInfo_StoredProcName;
            if (sp == string.Empty)
            {
                return;
            }

            // Refreshes only rows already shown for this PR; no rows are added or removed.
            DataRow[] rows = this.SelectionInfoDataTable.Select("PRNo=" + prNo);
            if (rows == null || rows.Length == 0)
            {
                return;
            }

            //***** Updated to change SELECT SP and now passes in PR number vs a populated temp table 
            using (DataTable fields = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, sp,
                "@sessionID", GlobalUserInfo.SessionID,
                "@prNo", prNo))
            {
                foreach (DataRow row in fields.Rows)
                {
                    DataRow oldRow = rows.FirstOrDefault(r => r["UID"].ToString() == row["UID"].ToString());

                    if (oldRow != null)
                    {
                        // Values are copied column by column so UID, the row key, is never
                        // overwritten.
                        foreach (DataColumn dc in this.SelectionInfoDataTable.Columns)
                        {
                            if (dc.ColumnName != "UID")
                            {
                                oldRow[dc.ColumnName] = row[dc.ColumnName];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates for a single shape's UID
        /// </summary>
        /// <param name="shapeUID">The shape's Uid value</param>
        protected virtual void UpdateSelectionInfoFromSelectionTableForUID(int shapeUID)
        {
            if (this.Type != LayerType.MIFLayer)
            {
                return;
            }

            if (shapeUID == 0)
            {
                return;
            }

            string sp = this.SelectionInfo_StoredProcName;
            if (sp == string.Empty)
            {
                return;
            }

            DataRow oldRow = this.SelectionInfoDataTable.Select("UID=" + shapeUID).FirstOrDefault();

            if (oldRow == null)
            {
                return;
            }

            //***** Updated to change SELECT SP *****
            using (DataTable fields = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, sp, 
                "@sessionID", GlobalUserInfo.SessionID,
                "@uid", shapeUID))
            {
                DataRow row = fields.Select("UID=" + shapeUID).FirstOrDefault();

                if (row != null)
                {
                    foreach (DataColumn dc in this.SelectionInfoDataTable.Columns)
                    {
                        if (dc.ColumnName != "UID")
                        {
                            oldRow[dc.ColumnName] = row[dc.ColumnName];
                        }
                    }
                }
            }
        }                       

        public void UpdateEntityMirrorData()
        {
            this.OnSelectionChanged();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BuiltinMapLayer);
        }

        public override bool Equals(MapLayer other)
        {
            return Equals(other as BuiltinMapLayer);
        }

        public bool Equals(VELVATEC.Tatuk.SqlMapLayer other)
        {
            return CoreUtils.GlobalUserInfo.ConnectionInfo.Equals(other.ConnectionInfo) && this.Name.Equals(other.Name);
        }

        public virtual bool Equals(BuiltinMapLayer other)
        {
            // Layer names compare case-insensitively, like SQL Server object names.
            return other != (object)null && base.Equals((RSMapLayer)other) && _LayerName.Equals(other._LayerName, StringComparison.OrdinalIgnoreCase);
        }

        public static bool operator ==(BuiltinMapLayer lhs, BuiltinMapLayer rhs)
        {
            // Casting to object avoids calling this operator again recursively.
            if (lhs == (object)null)
                return rhs == (object)null;

            return lhs.Equals(rhs);
        }
        public static bool operator !=(BuiltinMapLayer lhs, BuiltinMapLayer rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            // The base hash combined with the name keeps equal layers producing equal hashes.
            return base.GetHashCode() ^ _LayerName.GetHashCode();
        }

        /// <summary>
        /// Overridden ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string database = "invalid";
            string server = "invalid";
            string login = "invalid";

            if (CoreUtils.GlobalUserInfo.ConnectionInfo != null)
            {
                database = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Database;
                server = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Server;
            }

            login = CoreUtils.GlobalUserInfo.UserName;

            return string.Format("RSSqlMapLayer : {0} ({1} on {2}, connected as {3})", DisplayName, database, server, login);
        }
        
        string ISqlMapLayer.LayerName
        {
            get { return this.LayerName; }
        }

        IDBConnectionProvider ISqlMapLayer.ConnectionInfo
        {
            get { return CoreUtils.GlobalUserInfo.ConnectionInfo; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A second or nested call while disposing, or after disposal, returns before the
                // base cleanup.
                if (object.Equals(base.IsDisposed, true) ||
                    object.Equals(base.IsDisposing, true))
                {
                    return;
                }

                // Lazily creates the dispose lock exactly once, even when two threads race here;
                // CompareExchange only stores the new object while the field is still null.
                Interlocked.CompareExchange(ref this._DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    base.IsDisposing = true;

                    base.OnDisposing();

                    //Dispose of any LegendManager that we own/are bound to
                    if (base.LegendManagerShallow != null)
                    {
                        try
                        {
                            RSLegendManager rslm = this.RSLegendManager;
                            // The manager is detached first so the setter unhooks PropertyChanged
                            // before the manager is disposed.
                            this.LegendManager = null;
                            rslm.Dispose();
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") disposing of bound LegendManager: " + ex.ToHumanReadableString(), typeof(BuiltinMapLayer).Name);
                        }
                    }

                    base.IsDisposing = false;
                }
            }

            base.Dispose(disposing);
        }

        public DRAROVEL_Shape NearestShapeWithinSearchRange(DRAROVEL_Point mapPoint, ReadOnlyCollection<double> searchIncrements)
        {
            DRAROVEL_Point outPoint = new DRAROVEL_Point(double.NaN, double.NaN);
            DRAROVEL_LayerVector shallowVectorLayer = (DRAROVEL_LayerVector)this.DRAROVELLayer;
            DRAROVEL_Shape shape = null;

            // Increments are tried in order, so list them from smallest to largest to find the
            // closest shape first.
            foreach (double searchRange in searchIncrements)
            {
                double pt = searchRange;
                int tp = 0;
                shape = shallowVectorLayer.LocateEx(mapPoint, searchRange, -1, ref pt, ref tp, ref outPoint);

                if (shape != null)
                {
                    break;
                }
            }

            return shape;
        }

        #region Private Variables
        
        /// <summary>
        /// Attribute indicating this type of layer can be opened.
        /// </summary>
        private bool _CanOpen = false;
        /// <summary>
        /// Attribute indicating if we checked whether this layer can be opened or not.
        /// </summary>
        private bool _CheckedCanOpen = false;
        /// <summary>
        /// The database layer name 
        /// </summary>
        private string _LayerName;
        /// <summary>
        /// The type of layer data required to display it
        /// </summary>
        private LayerType _Type;
        /// <summary>
        /// The identifier of the filter, if any.
        /// </summary>
        private short _FilterID;
        private object _FilterIDHushSync;
        private object _SelectionInfoHushSync;
        /// <summary>
        /// The legend ID for this map layer.
        /// </summary>
        private int _LegendID;
        /// <summary>
        /// Hush key used while loading and saving rendering information.
        /// </summary>
        private static string STFU = "STFU";
        #endregion
    }
}
