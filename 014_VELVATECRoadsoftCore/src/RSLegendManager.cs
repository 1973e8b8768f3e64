/*
 * Builds, saves and applies map legends for Roadsoft layers, adding database storage and
 * scale-based conditional visibility to the Tatuk legend manager. A saved legend is one Legend row
 * plus ordered item rows. SaveLegend upserts the header and SaveLegendItems inserts the items
 * inside one transaction. Load(int) reads them back, rebuilds each query and style, then calls
 * ApplyLegendFieldToLayer, which runs each distinct field data-source SQL to fill the LegendValue
 * column that loaded data-source fields are renamed to match. Conditional visibility adds 19
 * hidden condvis items with scale thresholds, and a delayed handler on the layer's PropertyChanged
 * rebuilds them after vector parameter or transparency changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using ListSortDirection = System.ComponentModel.ListSortDirection;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Extends the Tatuk LegendManager with a saved-legend database ID and a Roadsoft layer type,
    /// and raises PropertyChanged for changes to ID, LayerType and the item list.
    /// </summary>
    public class RSLegendManager : VELVATEC.Tatuk.LegendManager, INotifyPropertyChanged
    {
        #region Class Constants
        /// <summary>
        /// Zero marks "no saved legend". ClearLegend resets ID to it, GetLegendIDForName returns it
        /// when nothing matches, DeleteLegend repoints layer rendering rows to it, and SaveLegend
        /// treats it as a request to insert a new row rather than update one.
        /// </summary>
        public const int DEFAULT_LEGENDID = 0;
        /// <summary>
        /// The saved name under which CreateBuiltInLegend stores its generated legend;
        /// GetBuiltInLegendID looks this name up per layer type before generating a new one.
        /// </summary>
        public const String BUILTIN_LEGENDNAME = "Built-In Legend";
        /// <summary>
        /// ID of the layer's legend field that CreateBuiltInLegend reads its values from; when the
        /// layer has no field with this ID, no built-in legend is made.
        /// </summary>
        private const int BUILTIN_LEGEND_FIELD_ID = 1;
        /// <summary>
        /// The four scale constants are MinVisibleScale thresholds for the conditional-visibility
        /// items and rise in order (5.5e-6 &lt; 2.70e-5 &lt; 3.77e-5 &lt; 5.77e-5), so an item
        /// given a larger constant needs a larger map scale before it shows.
        /// </summary>
        public const double MIN_COUNTYPRIMARY_SCALE = 0.0000055;
        public const double MIN_CITYMAJOR_SCALE = 2.7015484090522376e-05;
        public const double MIN_LOCAL_MINOR_SCALE = 3.774005427565102e-05;
        public const double MIN_UNDEFINED_UNCERTIFIED_SCALE = 5.774005427565102e-05; //Urban minor roads, non-public roads, undefined roads, uncertified roads

#endregion Class Constants
        #region Fields
        /// <summary>
        /// Database ID of the saved legend this instance mirrors; 0 when it is built-in, unsaved or
        /// was cleared.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Taken from the map layer in the bound constructor or from the stored row on Load; it
        /// selects which saved legends the dialogs list and is written with every save.
        /// </summary>
        private RoadsoftLayerType _LayerType;
        /// <summary>
        /// Raw switch as last set; the ConditionalVisibilityOn getter can still report false when
        /// the layer or the current items do not support conditional visibility.
        /// </summary>
        private bool _ConditionalVisibilityOn;
#endregion Fields

        #region Static Methods
        /// <summary>
        /// Generates a legend with one item per value of the layer's built-in field, styles each
        /// item by vector type, saves it under BUILTIN_LEGENDNAME and unbinds it from the layer.
        /// Because it is saved with ID 0, SaveLegend inserts a new row, so the returned object
        /// carries the new database ID. Returns null for layers that are neither jurisdictional nor
        /// linear pavement marking, or when field 1 is missing.
        /// </summary>
        public static RSLegendManager CreateBuiltInLegend(BuiltinMapLayer mapLayer)
        {
            if (!mapLayer.IsJurisdictionalLayer && mapLayer.RSLayerType != RoadsoftLayerType.LinearPavementMarking)
                return null;

            RSLegendManager legendItems = null;

            RSLegendField builtInLegendField = mapLayer.GetLegendField(BUILTIN_LEGEND_FIELD_ID);
            if (builtInLegendField == null)
                return null;

            // The value list comes from the layer, so item order follows that list.
            var legendValueList = mapLayer.GetLegendFieldValueList(builtInLegendField);

            // Built with the unbound constructor, so no layer events are hooked on this legend.
            legendItems = new RSLegendManager(mapLayer.VectorTypes);

            foreach (LegendValue value in legendValueList)
            {
                // For pavement markings the value "1" gets no item, "0" gets a zero-width line,
                // and every other value gets the fixed style below.
                if (mapLayer.RSLayerType == RoadsoftLayerType.LinearPavementMarking && value.Value == "1")
                {
                    continue; //Line Marking does not have a built-in value of 1
                }
                LegendQuery query = new LegendQuery(builtInLegendField, value);
                // AddQuery returns the new item's rendering parameters, which are then overridden
                // per vector type.
                VectorLayerLegendParameters itemParms = legendItems.AddQuery(query);
                if (mapLayer.VectorTypes == VectorType.Arc)
                {
                    if (mapLayer.RSLayerType == RoadsoftLayerType.LinearPavementMarking)
                    {
                        //No Mark
                        if (value.Value == "0")
                        {
                            //Override default yellow color
                            itemParms.Line.Width = 0;
                        }
                        else
                        {
                            // Fixed OLE colors, widths and a solid style give every marked value
                            // the same appearance; only value "0" differs.
                            itemParms.Line.ColorOle = 0x20A5DA;
                            itemParms.Line.OutlineColorOle = 0x808080;
                            itemParms.Line.Width = -2;
                            itemParms.Line.OutlineWidth = -1;
                            itemParms.Line.Style = LineStyle.Solid;
                        }
    
                    }
                    else
                    {
                        // Other line layers get a random known color per value, so two generated
                        // built-in legends can color the same value differently.
                        itemParms.Line.Color = TatukUtils.GetRandomKnownColor();
                        itemParms.Line.Width = -1;
                    }
                }
                else if (mapLayer.VectorTypes == VectorType.Point)
                {
                    itemParms.Point.Color = TatukUtils.GetRandomKnownColor();
                    itemParms.Point.Size = -1;
                }
                else if (mapLayer.VectorTypes == VectorType.Grid)
                {
                    // Polygon fills are random per value, while every polygon item shares the same
                    // dashed Firebrick outline.
                    itemParms.Polygon.Color = TatukUtils.GetRandomColor(true);
                    itemParms.Polygon.OutlineWidth = -2;
                    itemParms.Polygon.OutlineColor = Color.Firebrick;
                    itemParms.Polygon.OutlineStyle = LineStyle.Dash;
                }
            }

            // LayerType must be set before saving because SaveLegend writes it to the Legend row
            // and uses it to scope the name.
            legendItems.LayerType = mapLayer.RSLayerType;
            // ID 0 makes SaveLegend insert a new row; ID and Name are then set from the result.
            legendItems.SaveLegend(DEFAULT_LEGENDID, BUILTIN_LEGENDNAME);
            legendItems.UnbindFromMapLayer();
            return legendItems;
        }

        /// <summary>
        /// Removes a saved legend, then points every layer rendering row that used it back to
        /// built-in ID 0. Both statements run on the same transaction supplied by
        /// ExecuteDbTransaction.
        /// </summary>
        public static void DeleteLegend(int id)
        {
            DALBase.ExecuteDbTransaction(
              transaction =>
              {
                  //Deleting the legend row will initiate a cascade delete on the LEGEND_Item table via FK.
                  DALUtils.Inline.ExecuteNonQuery(transaction, "DELETE FROM dbo.Legend WHERE ID=@ID", "@ID", id);
                  //Set LegendID to 0 (default built-in legend) to avoid having legend with nonexistent id in layer rendering table.
                  DALUtils.Inline.ExecuteNonQuery(transaction, "UPDATE dbo.VIEW_LayerRendering SET LegendID=0 WHERE LegendID=@ID", "@ID", id);
              }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        /// <summary>
        /// Returns the ID of the saved built-in legend for the layer, generating and saving one on
        /// first use for jurisdictional and pavement marking layers; other layers get
        /// DEFAULT_LEGENDID. For example, a jurisdictional layer with no row named
        /// BUILTIN_LEGENDNAME gets one from CreateBuiltInLegend and receives its new ID.
        /// </summary>
        public static int GetBuiltInLegendID(BuiltinMapLayer mapLayer)
        {
            if (mapLayer == null)
                throw new ArgumentNullException("mapLayer", "Parameter 'mapLayer' can not be null.");

            // For all future built in legends follow 'GetLegendIDForName()'. For now, we are grandfathering in this way of finding built in legend as an optimization.
            if (!mapLayer.IsJurisdictionalLayer && mapLayer.RSLayerType != RoadsoftLayerType.LinearPavementMarking)
                return DEFAULT_LEGENDID;

            // If the layer type is one whose built in legend may be edited by the user, then check for it before assuming this is THE built in legend.
            int builtInID = GetLegendIDForName(mapLayer.RSLayerType, BUILTIN_LEGENDNAME);
            // A non-zero result means a saved row with the built-in name already exists for this
            // layer type, so no new one is generated.
            if (builtInID != DEFAULT_LEGENDID)
                return builtInID;

             if (mapLayer.IsJurisdictionalLayer || mapLayer.RSLayerType == RoadsoftLayerType.LinearPavementMarking)
                return CreateBuiltInLegend(mapLayer).ID;

            return DEFAULT_LEGENDID;
        }

        /// <summary>
        /// Looks up a saved legend by name within one layer type through LEGEND_GetIDForName; a
        /// null scalar becomes DEFAULT_LEGENDID, so callers read 0 as not found.
        /// </summary>
        public static int GetLegendIDForName(RoadsoftLayerType layerType, String legendName)
        {
            int legendID = DEFAULT_LEGENDID;
            DALBase.ExecuteDbTransaction(
                transaction =>
                {
                    // The layer type is sent as a short, as SaveLegend and ListSavedLegends also
                    // send it.
                    object[] paramArray = new object[] { "@LegendName", legendName, "@Layertype", (short)layerType };
                    int? retVal = (int?)DALUtils.Procs.GetScalar(transaction, "LEGEND_GetIDForName", paramArray);
                    legendID = retVal ?? DEFAULT_LEGENDID;
                }
            , CoreUtils.GlobalUserInfo.ConnectionInfo);

            return legendID;
        }

        /// <summary>
        /// Returns the saved legends of one layer type keyed by name. Keys compare ignoring case
        /// and the first row wins, so rows "Ramps" (ID 4) then "RAMPS" (ID 9) give one entry that
        /// maps to 4.
        /// </summary>
        public static Dictionary<String, int> ListSavedLegends(RoadsoftLayerType layerType)
        {
            Dictionary<String, int> legends = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            DALBase.ExecuteDbTransaction(
                transaction =>
                {
                    using (DataTable dt = DALUtils.Procs.GetDataTable(transaction, "LEGEND_List",
                         "@LayerType", (short)layerType))
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            string name = row["Name"].ToSafeString();
                            int id = (int)row["ID"];
                            if (!legends.ContainsKey(name))
                                legends.Add(name, id);
                        }
                    }
                }
            , CoreUtils.GlobalUserInfo.ConnectionInfo);
            return legends;
        }
#endregion Static Methods

        #region Constructors
        /// <summary>
        /// Creates an unbound legend with no map layer and no event handlers; LayerType keeps its
        /// default until set.
        /// </summary>
        public RSLegendManager(VectorType layerVectorType)
            :base(layerVectorType)
        {
        }

        /// <summary>
        /// Binds to an RSMapLayer, copies its layer type and hooks two events. Item list changes
        /// raise PropertyChanged("Items"), and layer property changes trigger the delayed rebuild
        /// of conditional visibility. Dispose unhooks the layer handler.
        /// </summary>
        internal RSLegendManager(VectorType layerVectorType,RSMapLayer rsMapLayer)
            :base(layerVectorType, rsMapLayer)
        {
            _LayerType = rsMapLayer.RSLayerType;
            this.ListChanged += RSLegendManager_ListChanged;
            MapLayer.PropertyChanged += MapLayer_PropertyChanged;
        }

        /// <summary>
        /// Reacts only to VectorParameters or Transparency changes. The first DelayedEvent call
        /// checks whether a request from this instance and requestor is already pending. A new one,
        /// with delay argument 500 on the captured SynchronizationContext, is scheduled only when
        /// that check returns false, so changes arriving while one is pending add no further
        /// request.
        /// </summary>
        private void MapLayer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.EqualsIgnoreCase("VectorParameters") || e.PropertyName.EqualsIgnoreCase("Transparency"))
            {
                string requestor = "RSLegendManager.MapLayer.PropertyChanged";
                //If there is a DelayedEvent in process for us that hasn't finished yet
                if (!DelayedEventHandler.DelayedEvent(this, requestor))
                {
                    //Then we set a one us DelayedEvent
                    DelayedEventHandler.DelayedEvent(this, requestor, SynchronizationContext.Current, 500,
                        () =>
                        {
                            // The layer may be disposed during the delay, and then the rebuild is
                            // skipped.
                            if (!MapLayer.IsDisposed)
                            {
                                //Reapply visibility - because setting VectorParameters resets them.
                                ApplyConditionalVisibilityToLayer(true);
                                MapLayer.Update();
                            }
                        }
                    );
                }
            }
        }
#endregion Constructors

        #region Event Handlers
        /// <summary>
        /// Forwards every add, remove or change of legend items as PropertyChanged for "Items", so
        /// property-bound listeners also see list edits.
        /// </summary>
        void RSLegendManager_ListChanged(object sender, ListChangedEventArgs e)
        {
            this.OnPropertyChanged("Items");
        }
#endregion Event Handlers
        #region Properties
        /// <summary>
        /// Reports true only when all of these hold: the flag is set, the layer type supports
        /// conditional visibility, the layer is a BuiltinMapLayer with a condvis field, and every
        /// current item uses a field named condvis (case ignored). With no items the loop passes
        /// and the flag alone decides. The setter acts only on a real change: turning on builds the
        /// condvis items, turning off removes them.
        /// </summary>
        public bool ConditionalVisibilityOn
        {
            get
            {
                //If this legend has no potential for Cond Vis, exit
                if (!_ConditionalVisibilityOn)
                    return false;

                if (!SharedUtils.LayerHasConditionalVisibility(_LayerType))
                    return false;

                BuiltinMapLayer mapLayer = MapLayer as BuiltinMapLayer;
                if (mapLayer == null)
                    return false;

                RSLegendField condVisLegendField = mapLayer.GetCondVisLegendField();
                if (condVisLegendField == null)
                    return false;

                //Look for an item that isn't in the condvis legend field range.
                foreach (var item in this)
                {
                    if (!item.Query.Field.Name.EqualsIgnoreCase("condvis"))
                        return false;
                }
                return _ConditionalVisibilityOn;
            }
            set
            {
                if (_ConditionalVisibilityOn != value)
                {
                    _ConditionalVisibilityOn = value;
                    if (_ConditionalVisibilityOn)
                    {
                        ApplyConditionalVisibilityToLayer();
                    }
                    else
                    {
                        //May not be any items (in condvis field) yet, but we want to clear any in case this was called when we delete the last condvis legend item.
                        ClearConditionalVisibility();
                    }
                }
            }
        }
        
        /// <summary>
        /// Raises PropertyChanged only on a real change; SaveLegend, Load, ClearLegend, Clone and
        /// CopyValuesTo all assign ID through this setter.
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set
            {
                if (this._ID != value)
                {
                    this._ID = value;
                    OnPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// Load assigns _LayerType directly, so a load raises no PropertyChanged for it, unlike
        /// this setter.
        /// </summary>
        public RoadsoftLayerType LayerType
        {
            get { return _LayerType; }
            set
            {
                if (_LayerType != value)
                {
                    _LayerType = value;
                    OnPropertyChanged("LayerType");
                }
            }
        }
#endregion Properties

        #region Methods
        /// <summary>
        /// Applies without forcing, which leaves existing condvis items untouched.
        /// </summary>
        internal void ApplyConditionalVisibilityToLayer()
        {
            ApplyConditionalVisibilityToLayer(false);
        }

        /// <summary>
        /// Adds the 19 condvis items with their scale ranges when conditional visibility is on and
        /// the layer supports it. It returns early if any current item uses a non-condvis field, so
        /// a legend on another field is not replaced here. With forceUpdate, the existing condvis
        /// items are removed first without a visibility refresh and then rebuilt; without it,
        /// existing condvis items are kept.
        /// </summary>
        internal void ApplyConditionalVisibilityToLayer(bool forceUpdate)
        {
            if(!_ConditionalVisibilityOn)
                return;

            // Unbound legends and unknown layer types have nothing to apply to.
            if (LayerType == RoadsoftLayerType.Unknown || MapLayer == null)
                return;

            //If this is not a layer that has conditional visibility, exit.
            if (!SharedUtils.LayerHasConditionalVisibility(this._LayerType))
                return;

            BuiltinMapLayer mapLayer = MapLayer as BuiltinMapLayer;
            if (mapLayer == null)
                return;

            RSLegendField condVisLegendField = mapLayer.GetCondVisLegendField();
            if (condVisLegendField == null)
                return;

            //Look for an item that isn't in the condvis legend field range.
            Int32 i;
            foreach (var item in this)
            {
                if (!item.Query.Field.Name.EqualsIgnoreCase("condvis"))
                    return;
            }

            // After the loop above every item is a condvis item, so this clear empties the legend
            // before the rebuild; InspectForVisibility runs at the end instead.
            if (forceUpdate)
            {
                ClearConditionalVisibility(true);
            }

            //Do we have any items that will cause conditional visibility?

            if (this.Any(vllp => vllp.Query.Field.FriendlyName.EqualsIgnoreCase("condvis")) && !forceUpdate)
            {
                //If so, we are assuming that these items were previously set up correctly and that the user hasn't intentionally (or accidently) messed with them in the legend window.
                //We don't want to overwrite what the user did unless forced to because this is called whenever the user opens the Legend dialog.
                return;
            }

            //Else, set up the items needed to show the correct labels at each range of scale
            Int32 count = 19;
            // Values 0 to 18 each get one item. Value 1 shows from scale 0, 2 from
            // MIN_COUNTYPRIMARY_SCALE, 4 from MIN_CITYMAJOR_SCALE, and 3 and 5 from
            // MIN_LOCAL_MINOR_SCALE. The other 14 values (0 and 6 to 18) use
            // MIN_UNDEFINED_UNCERTIFIED_SCALE. All share the same upper bound, so only the lower
            // bound differs.
            for (i = 0; i < count; i++)
            {
                LegendQuery query = new LegendQuery(condVisLegendField, new LegendValue(i.ToString()));
                VectorLayerLegendParameters itemParms = this.AddQuery(query);
                // Hidden is set on each item as it is added; the visibility pass runs once after
                // all 19 items exist.
                itemParms.Hidden = true;

                switch (i)
                {
                    case 1: //County Primary Route
                        itemParms.MinVisibleScale = 0;
                        // 1.79e+308 is just under double.MaxValue and acts as no upper limit; Load
                        // uses the same value when a stored MaxVisibleScale is null.
                        itemParms.MaxVisibleScale = 1.79e+308;
                        break;
                    case 2: //StateHighway
                        itemParms.MinVisibleScale = MIN_COUNTYPRIMARY_SCALE;
                        itemParms.MaxVisibleScale = 1.79e+308;
                        break;
                    case 4: //City major Route
                        itemParms.MinVisibleScale = MIN_CITYMAJOR_SCALE;
                        itemParms.MaxVisibleScale = 1.79e+308;
                        break;
                    case 3: //Interstate Highway
                    case 5: //City Minor Route
                        itemParms.MinVisibleScale = MIN_LOCAL_MINOR_SCALE;
                        itemParms.MaxVisibleScale = 1.79e+308;
                        break;
                    default: //Everything else
                        itemParms.MinVisibleScale = MIN_UNDEFINED_UNCERTIFIED_SCALE;
                        itemParms.MaxVisibleScale = 1.79e+308;
                        break;
                }
            }

            InspectForVisibility();
        }

        private void ApplyLegendDataSource(RSLegendField legendField, string userFeatureTable)
        {
            if(string.IsNullOrEmpty(legendField.DataSource))
                return;

            // apply filter to legend values.
            byte isFiltered = 0; // not filtered
            // The cast requires MapLayer to be a BuiltinMapLayer here; any positive FilterID
            // counts as filtered.
            if (((BuiltinMapLayer)MapLayer).FilterID > 0) // filter is on
            {
                isFiltered = 1;
            }
            // IsFiltered here is a 0 or 1, so it can substituted directly into a BIT expression and used in an IIF() expression.
            var legendValueBuilder = $"DECLARE @isFiltered bit={isFiltered};{Environment.NewLine}";

            string updateQuery = 
                "BEGIN TRANSACTION;" + Environment.NewLine +
                "UPDATE " + userFeatureTable + " SET LegendValue=NULL;" + Environment.NewLine +
                legendValueBuilder +
                legendField.DataSourceForUser() + Environment.NewLine +
                "COMMIT TRANSACTION;";

            // dropping the application of the value to the feature rows until they are needed, usually just for print and view in 3rd party apps.
            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, updateQuery, 300);
        }

        /// <summary>
        /// Recomputes the legend value for one feature row by adding a UID condition to the field's
        /// data-source SQL. Only the text after the last newline is searched, case-sensitively, for
        /// "WHERE". For a last line "... FROM T shp WHERE shp.X=1" and uid 42 the SQL gets " AND
        /// shp.UID=42"; otherwise it gets " WHERE shp.UID=42". The final statement must therefore
        /// use the alias shp.
        /// </summary>
        private void ApplyLegendDataSource(RSLegendField legendField, int uid)
        {
            if (string.IsNullOrEmpty(legendField.DataSource))
                return;

            string dataSourceForUser = legendField.DataSourceForUser();
            // Each pass drops everything through the first remaining newline, leaving only the
            // final line for the WHERE test.
            while (dataSourceForUser.Contains("\n"))
                dataSourceForUser = dataSourceForUser.Substring(dataSourceForUser.IndexOf("\n") + 1);

            string updateQuery = "";
            if(dataSourceForUser.Contains("WHERE"))
                updateQuery = $"{legendField.DataSourceForUser()} AND shp.UID={uid}";
            else
                updateQuery = $"{legendField.DataSourceForUser()} WHERE shp.UID={uid}";

            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, updateQuery, 30);
        }

        /// <summary>
        /// Works like the single-UID overload but limits the final statement with an IN list from
        /// uidList; for [3, 7] it appends "shp.UID IN (3,7)". Its timeout argument of 180 is larger
        /// than the single-row 30.
        /// </summary>
        private void ApplyLegendDataSource(RSLegendField legendField, List<int> uidList)
        {
            if (string.IsNullOrEmpty(legendField.DataSource))
                return;

            string dataSourceForUser = legendField.DataSourceForUser();
            while (dataSourceForUser.Contains("\n"))
                dataSourceForUser = dataSourceForUser.Substring(dataSourceForUser.IndexOf("\n") + 1);

            string updateQuery = "";
            if (dataSourceForUser.Contains("WHERE"))
                updateQuery = $"{legendField.DataSourceForUser()} AND shp.UID IN ({string.Join(",", uidList)})";
            else
                updateQuery = $"{legendField.DataSourceForUser()} WHERE shp.UID IN ({string.Join(",", uidList)})";

            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, updateQuery, 180);
        }

        /// <summary>
        /// Refills LegendValue on the user feature table for each distinct data-source field in the
        /// legend and wraps any failure in CoreException. The first pass collects one field per
        /// distinct DataSource text and builds a Mark Type script item by item, in legend order.
        /// The second pass finishes that script, stores it as the field's DataSource and runs each
        /// collected field against the table. Afterwards condvis items are removed when the last
        /// RSLegendField item seen is not named exactly "CondVis". Scratch layers are skipped.
        /// </summary>
        private void ApplyLegendFieldToLayer(string userFeatureTable)
        {
            try
            {
                // if it's a scratch layer then just return, allow user to edit legends like they want.
                if (MapLayer is ScratchMapLayer)
                    return;

                // Dormant is applied to the LorlaRel layer before the legend values are rewritten.
                MapLayer?.DRAROVELLayer.Dormant();

                List<string> dataSourcesChecked = new List<string>();
                List<RSLegendField> legendFieldsChecked = new List<RSLegendField>();
                //if we're calling ApplyLegendFieldToLayer, the user probably changed some legend values, so hide CondVis legends
                bool hideLegends = false;
                string customDataSourceQuery = string.Empty;

                bool customDataSource = false;
                //loop once first to pick up data source, cannot loop them in same order since the auto legend mark
                //type needs to be set when the update ust mark type is looped.
                foreach (VectorLayerLegendParameters items in this.Items)
                {
                    // Items on fields other than RSLegendField have no data source and are ignored
                    // in both passes.
                    if (items.Query.Field is RSLegendField)
                    {
                        RSLegendField legendField = (RSLegendField)items.Query.Field;
                        //Getting issue with both marktype (autolegend) and pl_mrkcat (line marks) legends appearing.
                        //Look for unique datasource value
                        if (!legendField.DataSource.IsNullOrEmpty() &&
                            !dataSourcesChecked.Contains(legendField.DataSource))
                        {
                            dataSourcesChecked.Add(legendField.DataSource);
                            legendFieldsChecked.Add(legendField);
                            // This is overwritten each time a new data source is seen, so its
                            // value comes from the last distinct data source.
                            customDataSource = CheckForCustomDataSource(legendField);
                        }
                        //build custom data source to produce actual values
                        if (customDataSource)
                        {
                            // Each Mark Type item appends one UPDATE for its value; see
                            // BuildCustomDataSource.
                            customDataSourceQuery = BuildCustomDataSource(customDataSourceQuery, legendField, items);
                        }
                        // Assigned on every RSLegendField item, so only the last such item
                        // decides; this comparison is exact, while the condvis checks elsewhere
                        // ignore case.
                        hideLegends = legendField.Name != "CondVis";
                    }
                }

                foreach (RSLegendField legendField in legendFieldsChecked)
                {
			         // Each Mark Type field's DataSource is replaced by the finished script, so
			         // the following ApplyLegendDataSource call runs the whole #all/#ust build.
			         // The replaced text stays on the field object afterwards.
			         if (CheckForCustomDataSource(legendField))
                    {
                        legendField.DataSource = EndCustomDataSource(customDataSourceQuery, legendField);
                    }
                    if (!legendField.DataSource.IsNullOrEmpty())
                    {
                        ApplyLegendDataSource(legendField, userFeatureTable);
                    }
                }

                if (hideLegends)
                {
                    //If this is a type that supports CondVis, clear it out
                    ClearConditionalVisibility(); 
                }

            }
            catch (System.Exception e)
            {
                throw new CoreException("Exception applying Legend Field to Layer", e);
            }
        }

        /// <summary>
        /// Removes the condvis items and then refreshes visibility.
        /// </summary>
        private void ClearConditionalVisibility()
        {
            ClearConditionalVisibility(false);
        }

        /// <summary>
        /// Removes every item whose field is named condvis, ignoring case. Matches are gathered
        /// first and removed afterwards, because removing inside the first loop would modify the
        /// collection it enumerates. dontRefresh skips InspectForVisibility for callers that
        /// rebuild items straight away.
        /// </summary>
        internal void ClearConditionalVisibility(bool dontRefresh)
        {
            List<VectorLayerLegendParameters> condVisParameters = new List<VectorLayerLegendParameters>();
            foreach (var item in this)
            {
                if (item.Query.Field.Name.EqualsIgnoreCase("condvis"))
                    condVisParameters.Add(item);
            }

            foreach (var item in condVisParameters)
            {
                Remove(item);
            }

            if(!dontRefresh)
                InspectForVisibility();
        }

        /// <summary>
        /// Records whether anything was removed, so clearing an already empty legend triggers no
        /// rebuild. After a non-empty clear, ApplyConditionalVisibilityToLayer finds no items and,
        /// when conditional visibility is on, adds the 19 condvis items again.
        /// </summary>
        protected override void ClearItems()
        {
            bool hadItems = this.Items.Count > 0;
            
            base.ClearItems();
            
            if(hadItems)
                ApplyConditionalVisibilityToLayer();
        }
        /// <summary>
        /// Also resets ID to 0, so the cleared legend no longer refers to a saved row and
        /// SaveAndOverwrite falls back to the Save dialog.
        /// </summary>
        public override void ClearLegend()
        {
            base.ClearLegend();
            ID = 0;
        }

        /// <summary>
        /// Produces an unbound clone; see Clone(MapLayer).
        /// </summary>
        public override LegendManager Clone()
        {
            return Clone(null);
        }

        /// <summary>
        /// With a null layer the clone is unbound and no events are hooked. Otherwise the layer
        /// must be an RSMapLayer. Labels are taken from this instance's layer, or from its own
        /// labels when it is unbound.
        /// </summary>
        public override LegendManager Clone(MapLayer mapLayer)
        {
            if (mapLayer != null && !(mapLayer is RSMapLayer))
                throw new ArgumentException("Map layer must be an RSMapLayer.");

            RSLegendManager clone = null;

            if (mapLayer == null)
                clone = new RSLegendManager(this.LayerVectorType);
            else
                clone = new RSLegendManager(this.LayerVectorType, (RSMapLayer)mapLayer);

            // Name, ID and layer type are copied directly, and the items through SetItems.
            clone.Name = this.Name;
            clone.ID = this._ID;
            clone.LayerType = this._LayerType;
            clone.SetItems(this);
            clone.SetLabels(this.MapLayer != null ? this.MapLayer.VectorParameters.Labels : this.Labels);

            // Visibility is inspected on the clone only after its items and labels are in place.
            clone.InspectForVisibility();

            return clone;
        }

	   /// <summary>
	   /// For a Mark Type field, builds a T-SQL script that assigns each segment one mark type. The
	   /// first call (empty input) creates #all, holding every distinct segment and mark type from
	   /// dbo.LMARK_Linear, and #ust, holding one row per segment set to 255. Each call appends an
	   /// UPDATE that gives segments still at 255 this item's mark type. Legend order therefore
	   /// sets priority: with items 2 then 5, a segment having both ends as 2, and segments having
	   /// neither stay 255. Other fields return the input unchanged.
	   /// </summary>
	   private string BuildCustomDataSource(string customDataSource, RSLegendField legendField, VectorLayerLegendParameters vllp)
        {
            if(legendField.FriendlyName == "Mark Type")
            {
                if(customDataSource == string.Empty)
                    customDataSource = "IF OBJECT_ID('tempdb..#all') IS NOT NULL DROP TABLE #all;\r\n" +
                                       "CREATE TABLE #all (ID INT NOT NULL, MarkType tinyint NOT NULL, PRIMARY KEY (ID, MarkType))\r\n" +
                                       "\t\r\n" +
                                       "INSERT INTO #all\r\n" +
                                       "SELECT DISTINCT ls.Segment, ls.MarkType\r\n" +
                                       "FROM dbo.LMARK_Linear as ls\r\n" +
                                       "         \r\n" +
                                       "IF OBJECT_ID('tempdb..#ust') IS NOT NULL DROP TABLE #ust;\r\n" +
                                       "CREATE TABLE #ust (ID INT PRIMARY KEY NOT NULL, MarkType tinyint)\r\n" +
                                       "INSERT INTO #ust (ID, MarkType) SELECT DISTINCT ID, 255 FROM #all; \r\n" +
                                       "";

                // The item's MinValue must parse as an invariant-culture integer; otherwise
                // int.Parse throws and ApplyLegendFieldToLayer wraps the error in CoreException.
                int markType = int.Parse(vllp.Query.MinValue.Value.ToSafeString(), NumberStyles.Integer, CultureInfo.InvariantCulture);
                customDataSource += Environment.NewLine + "UPDATE u set u.MarkType = a.MarkType FROM #ust u inner join #all a on u.ID=a.ID WHERE a.MarkType = "+markType.ToString(CultureInfo.InvariantCulture)+" and u.MarkType = 255; ";
            }

            return customDataSource;
        }

        /// <summary>
        /// Only fields whose FriendlyName is exactly "Mark Type" use the generated script in place
        /// of their stored data source.
        /// </summary>
        private bool CheckForCustomDataSource(RSLegendField legendField)
        {
            if (legendField.FriendlyName == "Mark Type")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends the closing UPDATE, which copies each segment's chosen mark type from #ust into
        /// LegendValue of RSUser.TTK_PMARKL_FEA, joined on ID; rows with no match in #ust are left
        /// untouched by this statement.
        /// </summary>
        private string EndCustomDataSource(string customDataSource, RSLegendField legendField)
        {
            if(legendField.FriendlyName == "Mark Type")
            {
                customDataSource += Environment.NewLine + "UPDATE shp set shp.LegendValue = u.MarkType\r\n" +
                                      "FROM RSUser.TTK_PMARKL_FEA shp INNER JOIN #ust u on shp.ID=u.ID ";
            }

            return customDataSource;
        }

        /// <summary>
        /// Copies the base values, then ID and layer type when the target is also an
        /// RSLegendManager; other targets get only the base copy.
        /// </summary>
        public override void CopyValuesTo(ref LegendManager copyTo)
        {
            base.CopyValuesTo(ref copyTo);

            RSLegendManager rsLegend = copyTo as RSLegendManager;
            if (rsLegend != null)
            {
                rsLegend.ID = this.ID;
                rsLegend.LayerType = this.LayerType;
            }
        }

        /// <summary>
        /// Lets the user pick any saved legend of this layer type to delete, not only the current
        /// one. If the deleted ID matches this legend, the legend is cleared so ID returns to 0;
        /// otherwise this legend is untouched.
        /// </summary>
        public override void Delete()
        {
            //construct new form 
            using (SavedLegendForm dialog = new SavedLegendForm(LayerType, SavedLegendForm.SavedLegendFormMode.Delete))
            {
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.Cancel) return;

                //for this type, there should never be conflicting names

                DeleteLegend(dialog.LegendID);
                if (dialog.LegendID == _ID)
                {
                    this.ClearLegend();
                }
            }
        }

        /// <summary>
        /// Unhooks the layer handler before base disposal; an exception while unhooking is written
        /// to Trace and swallowed, so base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.MapLayer != null)
                    this.MapLayer.PropertyChanged -= MapLayer_PropertyChanged;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking base.MapLayer.PropertyChanged: " + ex.ToHumanReadableString(), typeof(RSLegendManager).Name);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// copyFrom must be an RSLegendManager, because the cast throws InvalidCastException
        /// otherwise. For a BuiltinMapLayer, the imported fields' data sources are rerun against
        /// its user feature table so LegendValue matches the new items; scratch layers and unbound
        /// legends skip that step.
        /// </summary>
        public override void ImportFromLegendManager(LegendManager copyFrom, LabelParameters labels)
        {
            base.ImportFromLegendManager(copyFrom, labels);

            RSLegendManager source = (RSLegendManager)copyFrom;
            this.ID = source.ID;
            this.LayerType = source.LayerType;

            if (this.MapLayer is ScratchMapLayer)
                return;

            // Add something if this is NOT a builtin, for reapplying the field values to the layer.
            BuiltinMapLayer bml = this.MapLayer as BuiltinMapLayer;
            if (bml != null)
                ApplyLegendFieldToLayer(bml.UserFeatureTableName);
        }

        /// <summary>
        /// Shows the load dialog, then loads the chosen legend inside a ProgressHelper on the
        /// calling thread; Cancel leaves the legend unchanged.
        /// </summary>
        public override void Load()
        {
            //construct new form 
            using (SavedLegendForm dialog = new SavedLegendForm(this.LayerType, SavedLegendForm.SavedLegendFormMode.Load))
            {
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.Cancel) return;

                // Name is read before loading, so the progress text shows the previous legend's
                // name.
                using (ProgressHelper ph = new ProgressHelper("Applying Data for Legend: " + this.Name + "..."))
                {
                    this.Load(dialog.LegendID);

                    //Needed to change below line to set ID = 0 because the DALRINOR.LorlaRel.MapAreas and 
                    //DALRINOR.LorlaRel.MapLines classes don't override ListChanged event to 
                    //call MapLayer.SetMetaDirty()
                    if (dialog.LegendID != this.ID)
                        //instead of SetMetaDirty so the Save method will allow
                        //to update existing Saved Legend.  True SetMetaDirty should
                        //only be implemented from a RSLegendItems type instance
                        //for exampole MapLines.LegendItems = MapLines.LegendItems.Clone();
                        this.ID = 0;
                }
            }
        }

        /// <summary>
        /// Load a previously saved legend.  This will show the form to enter the name and also run it on 
        /// a background thread to prevent the form from locking up.  Do not call ShowDialog on the return
        /// value, this method handles the form duties and has already done so. 
        /// </summary>
        public void Load(System.Windows.Forms.Form hostForm)
        {
            // The dialog is closed and disposed before the load starts; only the chosen ID is
            // carried into the long-running call.
            int legendID = 0;
            //construct new form 
            using (SavedLegendForm dialog = new SavedLegendForm(this.LayerType, SavedLegendForm.SavedLegendFormMode.Load))
            {
                DialogResult result = dialog.ShowDialog(hostForm);
                if (result == DialogResult.Cancel)
                    return;
                legendID = dialog.LegendID;
            }

            // Load(int) runs inside LongProcessRunnerForm, shown modally over hostForm, and the
            // host keeps the wait cursor until that form closes.
            using (LongProcessRunnerForm form = new LongProcessRunnerForm(() => this.Load(legendID), "Applying Data for legend..."))
            {
                hostForm.Cursor = Cursors.WaitCursor;
                form.ShowDialog(hostForm);
                hostForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Load the legend with the specified id from the database.  
        /// </summary>
        /// <param name="id"></param>
        public void Load(int id)
        {
            // Expects the legend row in table 0 and its item rows in table 1. When either is
            // empty, the legend falls back to built-in ID 0 below but still runs the visibility
            // pass and OnLoaded.
            using (DataSet ds = DALUtils.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, true,
                "LEGEND_Select", 2, "@LegendID", id, "@LayerType", (int)LayerType))
            {
                //If we didn't get a valid dataset
                if (ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0 || ds.Tables[1].Rows.Count <= 0)
                {
                    Trace.WriteLine("Unable to load Legend with id: " + id, typeof(RSLegendManager).Name);

                    //Change the id to be 0 (Built in), but do not return.  Still need to set the legend
                    //to default.  If we return this messes up the isDirty flag because we called ResetIsDirty on ClearLegend (prior to calling load)
                    //but not on the default settings.
                    id = RSLegendManager.DEFAULT_LEGENDID;
                }
                else
                {
                    // With rows present, Name and layer type are replaced from the stored legend
                    // before the items are rebuilt.
                    DataRow legendInfoRow = ds.Tables[0].Rows[0];

                    this.Name = legendInfoRow["Name"].ToSafeString();
                    _LayerType = (RoadsoftLayerType)(short)legendInfoRow["LayerType"];

                    DataTable dt = ds.Tables[1]; //List of LEGENDItem rows (with joined LEGENDField).
                    
                    // Calls the base implementation directly, which skips this class's ClearItems
                    // override and so adds no condvis items before the stored items.
                    base.ClearItems();

                    foreach (DataRow row in dt.Rows)
                    {
                        // Each row carries both a field definition and an item, and a fresh
                        // RSLegendField is built for every row.
                        LegendFieldType fieldType = (LegendFieldType)(byte)row["LegendFieldType"];
                        string name = row["Name"].ToSafeString();
                        string friendlyName = row["FriendlyName"].ToSafeString();
                        short id1 = (short)row["LegendFieldID"];
                        string dataSource = row["DataSource"].ToSafeString();
                        string valueSource = row["ValueSource"].ToSafeString();
                        DRAROVEL_FieldType dataType = (DRAROVEL_FieldType)(byte)row["FieldType"];
                        short dataWidth = (short)row["FieldWidth"];
                        byte dataPrecision = (byte)row["FieldPrecision"];

                        // Fields with a data source are matched against the LegendValue column
                        // that ApplyLegendFieldToLayer fills, not against their stored name.
                        if (!dataSource.IsNullOrEmpty())
                        {
                            name = "LegendValue";
                        }

                        RSLegendField legendField = new RSLegendField(fieldType, name, friendlyName, id1, dataSource, valueSource, dataType, dataWidth, dataPrecision);

                        string minValue = row["MinValue"].ToSafeString();
                        string maxValue = row["MaxValue"].ToSafeString();
                        string label = row["Label"].ToSafeString();
                        LegendQuery query;
                        
                        // The label travels on the MinValue, just as SaveLegendItems writes
                        // MinValue.Description as Label.
                        LegendValue min = new LegendValue(minValue, label);

                        // An empty MaxValue gives a single-value query; otherwise the query covers
                        // the range from min to max.
                        if (!maxValue.IsNullOrEmpty())
                        {
                            LegendValue max = new LegendValue(maxValue);
                            query = new LegendQuery(legendField, min, max);
                        }
                        else
                        {
                            query = new LegendQuery(legendField, min);
                        }

                        object val = row["MinVisibleScale"];
                        // A null scale means no bound: 0 for the minimum and 1.79e+308 for the
                        // maximum.
                        double minScaleVisible = (val == null || val == DBNull.Value) ? 0 : (double)val;

                        val = row["MaxVisibleScale"];
                        double maxScaleVisible = (val == null || val == DBNull.Value) ? 1.79e+308 : (double)val;

                        VectorLayerLegendParameters itemParms = this.AddQuery(query);
                        itemParms.MinVisibleScale = minScaleVisible;
                        itemParms.MaxVisibleScale = maxScaleVisible;

                        // Every style column is read for each row but applied according to the
                        // legend's vector type; polygons ignore Style and Width.
                        int color = (int)row["Color"];
                        Pattern pattern = (Pattern)(byte)row["Pattern"];
                        byte style = (byte)row["Style"];
                        int width = (int)row["Width"];
                        int outlineColor = (int)row["OutlineColor"];
                        Pattern outlinePattern = (Pattern)(byte)row["OutlinePattern"];
                        byte outlineStyle = (byte)row["OutlineStyle"];
                        int outlineWidth = (int)row["OutlineWidth"];

                        //Should really do some validation from the layer type
                        switch (this.LayerVectorType)
                        {
                            case VectorType.Point:
                                {
                                    itemParms.Point.ColorOle = color;
                                    itemParms.Point.Pattern = pattern;
                                    itemParms.Point.Style = (PointStyle)style;
                                    itemParms.Point.Size = width;

                                    itemParms.Point.OutlineColorOle = outlineColor;
                                    itemParms.Point.OutlinePattern = outlinePattern;
                                    itemParms.Point.OutlineStyle = (LineStyle)outlineStyle;
                                    itemParms.Point.OutlineWidth = outlineWidth;
                                }
                                break;
                            case VectorType.Arc:
                                {
                                    itemParms.Line.ColorOle = color;
                                    itemParms.Line.Pattern = pattern;
                                    itemParms.Line.Style = (LineStyle)style;
                                    itemParms.Line.Width = width;

                                    itemParms.Line.OutlineColorOle = outlineColor;
                                    itemParms.Line.OutlinePattern = outlinePattern;
                                    itemParms.Line.OutlineStyle = (LineStyle)outlineStyle;
                                    itemParms.Line.OutlineWidth = outlineWidth;
                                }
                                break; 
                            case VectorType.Grid:
                                {
                                    itemParms.Polygon.ColorOle = color;
                                    itemParms.Polygon.Pattern = pattern;

                                    itemParms.Polygon.OutlineColorOle = outlineColor;
                                    itemParms.Polygon.OutlinePattern = outlinePattern;
                                    itemParms.Polygon.OutlineStyle = (LineStyle)outlineStyle;
                                    itemParms.Polygon.OutlineWidth = outlineWidth;
                                }
                                break;
                        }
                    }
                    // Data sources run only when the legend is bound to a BuiltinMapLayer;
                    // otherwise the items are kept without touching any table.
                    BuiltinMapLayer bml = this.MapLayer as BuiltinMapLayer;
                    //For some reason, the base.MapLayer is initially null in a legendmanager clone.
                    if (bml != null)
                        ApplyLegendFieldToLayer(bml.UserFeatureTableName);
                }
            }
            // Added to ensure visibility is set.
            this.ID = id;
            // Runs after ID is set, on both the success path and the fallback path.
            InspectForVisibility();
            OnLoaded(""); // Notify the App that can be that Legend changed, 
        }

        /// <summary>
        /// Reruns the field data sources when bound to a BuiltinMapLayer; otherwise does nothing.
        /// </summary>
        public override void Reapply()
        {
            BuiltinMapLayer bml = this.MapLayer as BuiltinMapLayer;

            if (bml != null)
            { 
                ApplyLegendFieldToLayer(bml.UserFeatureTableName);

            }
        }
        /// <summary>
        /// Same as Reapply but with a caller-given table name; ApplyLegendDataSource still casts
        /// MapLayer to BuiltinMapLayer.
        /// </summary>
        public void ReapplyLegendFieldsToLayer(string userFeatureTable)
        {
            ApplyLegendFieldToLayer(userFeatureTable);
        }

        /// <summary>
        /// Opens the save dialog with the current ID and Name; the dialog supplies the ID and name
        /// actually used, and Cancel saves nothing.
        /// </summary>
        public override void Save()
        {
            int legendID = this.ID;
            string legendName = string.Empty;

            //construct new form 
            using (SavedLegendForm dialog = new SavedLegendForm(this.LayerType, SavedLegendForm.SavedLegendFormMode.Save, this._ID, Name))
            {
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.Cancel) return;

                legendID = dialog.LegendID;
                legendName = dialog.LegendName;
                //for this type, there should never be conflicting names
            }

            SaveLegend(legendID, legendName);
        }

        /// <summary>
        /// Save this legend to an existing saved legend if there is one, else call SaveAs which promts the user to enter a name
        /// </summary>
        public void SaveAndOverwrite()
        {
            if (this._ID <= 0 || String.IsNullOrEmpty(Name))
            {
                this.Save();
                return;
            }

            SaveLegend(this._ID, Name);
        }

        /// <summary>
        /// Save this legend to a new saved legend item even if there is already a saved legend based on this one.
        /// If no Name has been specified, this will throw an InvalidOperationException.       
        /// </summary>
        public void SaveAsNew()
        {
            if(String.IsNullOrEmpty(Name))
                throw new InvalidOperationException("Legend Name has not been specified.");

            this.SaveAsNew(this.Name);
        }

        /// <summary>
        /// Save this legend to a new saved legend item even if there is already a saved legend based on this one.
        /// Sets the ID and the Name of this instance to match the saved legend.
        /// </summary>
        public void SaveAsNew(string name)
        {
            // ID 0 makes SaveLegend insert a new row, after which this instance takes the new ID
            // and this name.
            this.SaveLegend(0, name);
        }

        private void SaveLegend(int id,string name)
        {
            // A null or empty name throws before any database work.
            if (string.IsNullOrEmpty(name))
                throw new CoreException("Can't save a legend without a name.");

            DALBase.ExecuteDbTransaction(
                transaction =>
                {
                    //Save LEGEND row
                    SqlParameter output = new SqlParameter("@NewID", SqlDbType.Int) { Direction = ParameterDirection.Output };

                    // Slot 1 holds the @LegendID value and stays null for the default ID.
                    object[] paramArray = new object[] { "@LegendID", null,
                    "@LayerType", (short)LayerType,
                    "@LegendName",name};
                    if (id != DEFAULT_LEGENDID)
                        paramArray[1] = id;

                    DALUtils.Procs.ExecuteNonQueryWithOutput(transaction, "LEGEND_Upsert", new List<IDbDataParameter> { output }, paramArray);
                    if (id == DEFAULT_LEGENDID)
                        id = (int)output.Value;

                    SaveLegendItems(id, transaction);
                    
                    this.ID = id;
                    this.Name = name;
                }
            , CoreUtils.GlobalUserInfo.ConnectionInfo);

            this.OnAltSave(name);
        }

        /// <summary>
        /// Writes one row per legend item into the items table through a DbDataAdapter. Filling
        /// from LEGENDItems_Select gives the DataTable its columns and any existing rows. Those
        /// rows are Unchanged, so Update sends only the newly Added rows through
        /// LEGENDItems_Insert. Items get a 1-based Index in legend order, so the third item gets
        /// Index 3.
        /// </summary>
        private void SaveLegendItems(int id, DbTransaction transaction)
        {
            using (DbCommand selectCommand = transaction.CreateCommand())
            {
                selectCommand.CommandText = "dbo.LEGENDItems_Select";
                selectCommand.CommandType = CommandType.StoredProcedure;

                selectCommand.AddParameterWithValue("@LegendID", id);
                
                using (DbCommand insertCommand = transaction.CreateCommand())
                {
                    insertCommand.CommandText = "LEGENDItems_Insert";
                    insertCommand.CommandType = CommandType.StoredProcedure;
                    
                    // Each parameter is bound to the DataTable column of the same name, so its
                    // value comes from each added row; the sizes limit the string parameters to
                    // 25, 50, 50 and 255 characters.
                    insertCommand.AddParameter("@LegendID", DbType.Int32, 0, "LegendID");
                    insertCommand.AddParameter("@Index", DbType.Int16, 0, "Index");
                    insertCommand.AddParameter("@LegendFieldID", DbType.Int16, 0, "LegendFieldID");
                    insertCommand.AddParameter("@ExternalFieldName", DbType.String, 25, "ExternalFieldName");
                    insertCommand.AddParameter("@ExternalFieldType", DbType.Byte, 0, "ExternalFieldType");
                    insertCommand.AddParameter("@MinValue", DbType.String, 50, "MinValue");
                    insertCommand.AddParameter("@MaxValue", DbType.String, 50, "MaxValue");
                    insertCommand.AddParameter("@Label", DbType.String, 255, "Label");
                    insertCommand.AddParameter("@Color", DbType.Int32, 0, "Color");
                    insertCommand.AddParameter("@Pattern", DbType.Byte, 0, "Pattern");
                    insertCommand.AddParameter("@Style", DbType.Byte, 0, "Style");
                    insertCommand.AddParameter("@Width", DbType.Int32, 0, "Width");
                    insertCommand.AddParameter("@OutlineColor", DbType.Int32, 0, "OutlineColor");
                    insertCommand.AddParameter("@OutlinePattern", DbType.Byte, 0, "OutlinePattern");
                    insertCommand.AddParameter("@OutlineStyle", DbType.Byte, 0, "OutlineStyle");
                    insertCommand.AddParameter("@OutlineWidth", DbType.Int32, 0, "OutlineWidth");

                    insertCommand.AddParameter("@MinVisibleScale", DbType.Double, 0, "MinVisibleScale");
                    insertCommand.AddParameter("@MaxVisibleScale", DbType.Double, 0, "MaxVisibleScale");
                    
                    using (DbDataAdapter itemsAdapter = ((DALRINOR.Entity.Storage.TSQL.SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateDataAdapter())
                    {
                        itemsAdapter.SelectCommand = selectCommand;
                        itemsAdapter.InsertCommand = insertCommand;

                        // None stops the adapter from reading anything back into the rows after
                        // each insert.
                        itemsAdapter.InsertCommand.UpdatedRowSource = UpdateRowSource.None;

                        // A batch size of 0 lets ADO.NET send as many inserts per batch as the
                        // server allows.
                        itemsAdapter.UpdateBatchSize = 0;
                        using (DataTable itemsTable = new DataTable())
                        {
                            itemsAdapter.Fill(itemsTable);
                            
                            //For each legend item
                            #region Loop LEGENDItems
                            int legendItemIndex = 0;
                            foreach (VectorLayerLegendParameters itemParms in this)
                            {
                                int legendFieldID = 0;
                                String externalFieldName = String.Empty;
                                byte externalFieldType = 0;

                                // Legend fields are saved by ID; any other field is saved by name
                                // and type, with LegendFieldID 0.
                                if (itemParms.Query.Field is RSLegendField)
                                {
                                    legendFieldID = ((RSLegendField)itemParms.Query.Field).ID;
                                }
                                else
                                {
                                    externalFieldName = itemParms.Query.Field.Name;
                                    externalFieldType = (byte)itemParms.Query.Field.Type;
                                }
                                legendItemIndex++;

                                DataRow itemRow = itemsTable.NewRow();
                                itemRow["LegendID"] = id;
                                itemRow["Index"] = legendItemIndex;
                                itemRow["LegendFieldID"] = legendFieldID;
                                itemRow["ExternalFieldName"] = externalFieldName;
                                itemRow["ExternalFieldType"] = externalFieldType;
                                itemRow["MinValue"] = itemParms.Query.MinValue.Value;
                                // Without a MaxValue the column is left unset, which corresponds
                                // to a single-value query.
                                if (itemParms.Query.MaxValue != null)
                                    itemRow["MaxValue"] = itemParms.Query.MaxValue.Value;
                                itemRow["Label"] = itemParms.Query.MinValue.Description;

                                itemRow["MinVisibleScale"] = itemParms.MinVisibleScale;
                                itemRow["MaxVisibleScale"] = itemParms.MaxVisibleScale;

                                int color = 0;
                                byte pattern = 0;
                                byte style = 0;
                                int width = 0;

                                int outlineColor = 0;
                                // OutlinePattern defaults to 1 and the rest to 0. These defaults
                                // remain for a vector type not matched below, and Grid leaves
                                // Style and Width at 0.
                                byte outlinePattern = 1;
                                byte outlineStyle = 0;
                                int outlineWidth = 0;

                                //Should really do some validation from the layer type
                                switch (this.LayerVectorType)
                                {
                                    case VectorType.Point:
                                        {
                                            color = itemParms.Point.ColorOle;
                                            pattern = (byte)itemParms.Point.Pattern;
                                            style = (byte)itemParms.Point.Style;
                                            width = itemParms.Point.Size;

                                            outlineColor = itemParms.Point.OutlineColorOle;
                                            outlinePattern = (byte)itemParms.Point.OutlinePattern;
                                            outlineStyle = (byte)itemParms.Point.OutlineStyle;
                                            outlineWidth = itemParms.Point.OutlineWidth;
                                        }
                                        break;
                                    case VectorType.Arc:
                                        {
                                            color = itemParms.Line.ColorOle;
                                            pattern = (byte)itemParms.Line.Pattern;
                                            style = (byte)itemParms.Line.Style;
                                            width = itemParms.Line.Width;

                                            outlineColor = itemParms.Line.OutlineColorOle;
                                            outlinePattern = (byte)itemParms.Line.OutlinePattern;
                                            outlineStyle = (byte)itemParms.Line.OutlineStyle;
                                            outlineWidth = itemParms.Line.OutlineWidth;
                                        }
                                        break;
                                    case VectorType.Grid:
                                        {
                                            color = itemParms.Polygon.ColorOle;
                                            pattern = (byte)itemParms.Polygon.Pattern;

                                            outlineColor = itemParms.Polygon.OutlineColorOle;
                                            outlinePattern = (byte)itemParms.Polygon.OutlinePattern;
                                            outlineStyle = (byte)itemParms.Polygon.OutlineStyle;
                                            outlineWidth = itemParms.Polygon.OutlineWidth;
                                        }
                                        break;
                                }
                                itemRow["Color"] = color;
                                itemRow["Pattern"] = pattern;
                                itemRow["Style"] = style;
                                itemRow["Width"] = width;

                                itemRow["OutlineColor"] = outlineColor;
                                itemRow["OutlinePattern"] = outlinePattern;
                                itemRow["OutlineStyle"] = outlineStyle;
                                itemRow["OutlineWidth"] = outlineWidth;

                                itemsTable.Rows.Add(itemRow);
                            }
                            #endregion
                            // Propagate the updated Rows THE RIGHT WAY
                            itemsAdapter.Update(itemsTable);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a set of edited features, reruns each distinct field data source limited to those
        /// UIDs instead of the whole table. The layer is redrawn once if anything ran. One UID uses
        /// the equality overload; any other count uses the IN-list overload.
        /// </summary>
        public void UpdateLegendFieldData(List<int> uids)
        {
            List<string> dataSourcesChecked = new List<string>();
            bool update = false;
            foreach (VectorLayerLegendParameters items in this.Items)
            {
                if (items.Query.Field is RSLegendField)
                {
                    RSLegendField legendField = (RSLegendField)items.Query.Field;
                    //Getting issue with both marktype (autolegend) and pl_mrkcat (line marks) legends appearing.
                    //Look for unique datasource value
                    if (!legendField.DataSource.IsNullOrEmpty() &&
                        !dataSourcesChecked.Contains(legendField.DataSource))
                    {
                        dataSourcesChecked.Add(legendField.DataSource);
                        if (uids.Count() == 1)
                        {
                            ApplyLegendDataSource(legendField, uids[0]);
                        }
                        else
                        {
                            ApplyLegendDataSource(legendField, uids);
                        }
                        update = true;
                    }
                }
            }
            // Update runs once after all data sources rather than once per field.
            if (update)
                MapLayer.Update();
        }

        /// <summary>
        /// Routes a single UID through the list overload, which then picks the equality form.
        /// </summary>
        public void UpdateLegendFieldData(int uid)
        {
            UpdateLegendFieldData(new List<int>() { uid });
        }
#endregion Methods
    }
}
