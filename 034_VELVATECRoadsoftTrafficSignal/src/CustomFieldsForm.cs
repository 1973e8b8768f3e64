/*
 * Shows the custom fields of the currently selected traffic signal in an editable property grid,
 * and keeps the traffic signal filter and legend tables in step when custom column definitions
 * change. Selection changes on the data manager and the form's Shown event both call PopulateData.
 * PopulateData binds the grid to the current signal's custom fields add-on and, through the
 * InstanceData setter, moves the add-on event subscriptions to that signal. While definitions are
 * changing, filter and legend rows are inserted for added columns and deleted for removed ones,
 * inside the transaction carried by the event args. Once the change is done, the model is rebuilt
 * and the grid repopulated.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using VELVATEC.Roadsoft.TrafficSignal.Properties;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TrafficSignal {
    public class CustomFieldsForm : RSLDCBaseDockableForm {
        /// <summary>
        /// Used both as the form's caption and as the category name handed to BuildModelForView.
        /// </summary>
        private const string CUSTOM_FIELDS = "Custom Fields";
        private TrafficSignalDataManager _SignalDataManager;
        /// <summary>
        /// Add-on of the signal shown in the grid; assign it only through InstanceData so its three
        /// event subscriptions stay paired with the instance.
        /// </summary>
        private TrafficSignalCustomFieldsAddOn _InstanceData;
        /// <summary>
        /// Property model built from the add-on type by BuildModel; PopulateData swaps its
        /// InstanceProperties per signal, so it must exist before the first PopulateData call.
        /// </summary>
        private DynamicPropertyListBase _LocalModel;
        private System.ComponentModel.IContainer components = null;
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;


        #region Constructor
        /// <summary>
        /// The order matters: the data manager is wired first, then the grid style is applied, then
        /// the model is built that PopulateData later fills.
        /// </summary>
        public CustomFieldsForm(TrafficSignalDataManager signalDataManager) {
            InitializeComponent();
            DataManager = signalDataManager;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            BuildModel();

            // The check is silent here (false); read-only users get a disabled grid rather than a
            // message on every open.
            if(!GetWritePermissions(false)) {
                _SmartPropertyGrid.Enabled = false;
            }

            // If no signal was ever shown, InstanceData is null and the first unsubscribe throws;
            // the empty catch lets disposal finish in that case.
            Disposed += (sender, args) => {
                try {
                    InstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
                    _InstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
                    _InstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
                } catch(Exception) { } //Events no longer required, allow the dialog to close.
            };



        }
        #endregion

        #region Properties
        /// <summary>
        /// Swapping only when the value differs avoids subscribing twice; assigning null (as
        /// Dispose does) just unhooks the selection event.
        /// </summary>
        private TrafficSignalDataManager DataManager {
            get { return _SignalDataManager; }
            set {
                if(_SignalDataManager != value) {
                    //Unwire the event from the old value
                    if(_SignalDataManager != null)
                        _SignalDataManager.TrafficSignalSelectionChanged -= _SignalDataManager_TrafficSignalSelectionChanged;
                    _SignalDataManager = value;
                    //Wire the event to the new value.
                    if(_SignalDataManager != null)
                        _SignalDataManager.TrafficSignalSelectionChanged += _SignalDataManager_TrafficSignalSelectionChanged;
                }
            }
        }

        /// <summary>
        /// PopulateData assigns this on every refresh; the equality test means re-showing the same
        /// signal keeps exactly one subscription per event.
        /// </summary>
        private TrafficSignalCustomFieldsAddOn InstanceData {
            get { return _InstanceData; }
            set {
                if(_InstanceData != value) {
                    //Unwire the event from the old value
                    if(_InstanceData != null) {
                        _InstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
                        _InstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
                        _InstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
                    }
                    _InstanceData = value;
                    //Wire the event to the new value.
                    if(_InstanceData != null) {
                        _InstanceData.EditCustomFieldLookup += InstanceData_CustomFieldLookupEditRequested;
                        _InstanceData.CustomFieldsDefinitionChanged += InstanceData_CustomFieldsDefinitionChanged;
                        _InstanceData.CustomFieldsDefinitionChanging += _InstanceData_CustomFieldsDefinitionChanging;
                    }
                }
            }
        }
        #endregion

        #region Events

        //When the custome fields are changing we need to update the data layer.  This method creates the filter and legend fields and then,
        //  once added, the data layer will query the new fields and update the legend slection and the has filter properties.
        private void _InstanceData_CustomFieldsDefinitionChanging(object sender, CustomFieldsDefinitionChangingEventArgs e) {
            //Create Legend fields for any created columns
            var fields= new List<RSLegendFieldFlatModel>();
            // Every added column gets a filter field, but only non-string columns get a legend
            // field, so the two lists can differ in length.
            var filterFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
            foreach(CustomColumn newCol in e.NewColumns) {
                // The custom fields DBSet's initializer supplies the table that the filter field
                // points at.
                var newField = ParseTrafficSignalFilterField(newCol, (EntityDBInitializer)((IDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer);
                filterFields.Add(newField);
                if(newCol.CustomType.ImitationType == typeof(string))
                    continue;
                else {//as long as it's not a string, add it as a legend field.
                    var legendField = ParseTrafficSignalLegendField(newCol, e);
                    fields.Add(legendField);
                }
            }
            // Both inserts run on e.DBTransaction, so they commit or roll back together with the
            // column definition change.
            CreateTrafficSignalFilterFields(filterFields, e.DBTransaction);
            RoadsoftDBSetFilterLegendLabelExtensions.CreateLegendFields(CoreUtils.GlobalUserInfo.ConnectionInfo, fields, RoadsoftLayerType.TrafficSignal, e.DBTransaction);

            //delete any filter or legend fields that have been removed.
            fields = new List<RSLegendFieldFlatModel>();
            filterFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
            // Removed columns are parsed with the same methods as added ones, so the rows built
            // here match the rows created earlier and can be found for deletion.
            foreach(CustomColumn removedCol in e.RemovedColumns) {
                var removedField = ParseTrafficSignalFilterField(removedCol, (EntityDBInitializer)((IDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer);
                filterFields.Add(removedField);

                if(removedCol.CustomType.ImitationType == typeof(string))
                    continue;
                else {//as long as it's not a string, add it as a legend field.
                    var removedLegendField= ParseTrafficSignalLegendField(removedCol, e);
                    fields.Add(removedLegendField);
                }
            }

            
            // Filter rows are deleted only where name, table, description and type all match the
            // parsed field.
            DeleteTrafficSignalFilterFields(filterFields, e.DBTransaction);
            RoadsoftDBSetFilterLegendLabelExtensions.DeleteLegendFieldsByProperties(RoadsoftLayerType.TrafficSignal.ID, fields, e.DBTransaction);
            
        }

        /// <summary>
        /// The grid model is built from the add-on type, so it must be rebuilt before repopulating,
        /// or new columns would not appear.
        /// </summary>
        private void InstanceData_CustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs e) {
            BuildModel(); // <- recreates the smartGrid to display the new custom fields
            PopulateData();
        }

        /// <summary>
        /// The permission check shows a message here because the user asked for the edit; any
        /// failure is displayed rather than passed back to the add-on that raised the event.
        /// </summary>
        private void InstanceData_CustomFieldLookupEditRequested(object sender, CustomFieldForeignEntityEditEventArgs e) {
            try {
                if(!GetWritePermissions(true))
                    return;
                EnhancedLookupTableEditForm.EditLookup(e.Lookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal]);
            } catch(Exception exc) {
                CommonUtils.DisplayException(exc);
            }
        }
        /// <summary>
        /// The previous signal is not needed; the grid is simply rebound to whatever signal is now
        /// current.
        /// </summary>
        private void _SignalDataManager_TrafficSignalSelectionChanged(Signal previousTrafficSignal) {
            PopulateData();
        }

        /// <summary>
        /// Fills the grid on first display, since a signal may already be selected before any
        /// selection-change event arrives.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e) {
            PopulateData();
        }
        #endregion


        #region Methods

        /// <summary>
        /// Displays a write-permission message to the user if they do not have permission,
        /// otherwise, nothing happens if they do have permission
        /// </summary>
        /// <returns>true when the user has permission, false otherwise</returns>
        private bool GetWritePermissions(bool showMessage) {
            // Only EditModule counts as write access; every other permission level returns false.
            if(CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal]!=ModulePermissions.EditModule) {
                if(showMessage)
                    MessageBox.Show("You do not have write permissions for the Traffic Count Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        public void PopulateData() {
            // With no current signal the method returns without clearing, so the grid keeps
            // whatever it last showed.
            if(DataManager.CurrentTrafficSignalData == null)
                return;

            try {
                # region SmartGrid Population
                _SmartPropertyGrid.Clear();
                // The model's properties become the current signal's custom field collection, so
                // the grid rows follow that signal's columns.
                _LocalModel.InstanceProperties = _SignalDataManager.CurrentTrafficSignalData.CustomFields.CustomData.CustomFields;
                // Moves the definition and lookup event subscriptions to the newly shown signal's
                // add-on.
                InstanceData = _SignalDataManager.CurrentTrafficSignalData.CustomFields;
                _SmartPropertyGrid.BuildFromModel(_LocalModel, _SignalDataManager.CurrentTrafficSignalData.CustomFields, true);
                // ColumnsLock is lifted briefly so AdjustLabelColumn can resize the label column,
                // then set again.
                _SmartPropertyGrid.ColumnsLock = false;
                _SmartPropertyGrid.AdjustLabelColumn();
                _SmartPropertyGrid.ColumnsLock = true;
                #endregion

            } catch(Exception exc) {
                // Errors are shown with this form as owner instead of propagating to the event
                // that triggered the refresh.
                CommonUtils.DisplayException(exc, this);
            }
        }


        /// <summary>
        /// Built from the add-on type with an empty string and the "Custom Fields" category; called
        /// at construction and after every definition change.
        /// </summary>
        private void BuildModel() {
            _LocalModel = CommonPCLTypeExtensions.BuildModelForView(typeof(TrafficSignalCustomFieldsAddOn), true, "", CUSTOM_FIELDS);
        }

        private void DeleteTrafficSignalFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> deleteFields, DbTransaction transaction) {
            var deleteFieldSQL = @"DELETE FROM [dbo].[zlkFILTERFields_TrafficSignal] 
                           WHERE FieldName=@FieldName AND FieldTable=@FieldTable AND FieldDescription=@FieldDescription AND FieldType=@FieldType";

            foreach(var deleteField in deleteFields) {
                // One DELETE runs per field, all inside the caller's transaction.
                DALUtils.Inline.ExecuteNonQuery(transaction, deleteFieldSQL, "@FieldName", deleteField.Name, "@FieldTable", deleteField.Table, "@FieldDescription", deleteField.Description,
                    "@FieldType", deleteField.Type);
            }
        }

        //Create all of the filter fields for a traffic signal layer
        private void CreateTrafficSignalFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> filterFields, DbTransaction transaction) {
            string createFilterInsertStatement = @"
            INSERT INTO [dbo].[zlkFILTERFields_TrafficSignal]
                       ([ID],[FieldName],[FieldTable],[FieldDescription],[FieldType],[FieldFormat],[Columns],[LimitToList],[AllowMultValues],[Operators]
                       ,[DisplayGroup],[RecordSource],[DontCacheRecordsource])
                 VALUES (@ID, @FieldName, @FieldTable, @FieldDescription, @FieldType, @FieldFormat, @Columns, @LimitToList, @AllowMultValues, @Operators, @DisplayGroup
                       ,@RecordSource, @DontCacheRecordsource)";
            // New IDs continue from the table's current maximum, read in the same transaction; for
            // example, with MAX(ID) = 40 and three fields, the rows get IDs 41, 42 and 43.
            int filterNewID = 1 + (int)Convert.ChangeType(DALUtils.Inline.GetScalar(transaction, "SELECT MAX(ID) FROM [dbo].[zlkFILTERFields_TrafficSignal]"), typeof(int));

            foreach(RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField filterField in filterFields) {
                DALUtils.Inline.ExecuteNonQuery(transaction, createFilterInsertStatement, "@ID", filterNewID, "@FieldName", filterField.Name, "@FieldTable", filterField.Table, 
                    "@FieldDescription", filterField.Description, "@FieldType", filterField.Type, "@FieldFormat", filterField.Format, "@Columns", filterField.Columns,
                    "@LimitToList", filterField.LimitToList, "@AllowMultValues", filterField.AllowMultipleValues, "@Operators", filterField.OperatorsString, "@DisplayGroup", filterField.DisplayGroup,
                    "@RecordSource", filterField.LookupSource, "@DontCacheRecordsource", filterField.DontCacheRecordSource);
                // The ID is advanced per inserted row, so fields inserted in one call never share
                // an ID.
                filterNewID++;
            }
        }

        /// <summary>
        /// Returns an LegendField populated with the correct SQL Query for a custom field that we want to create, 
        /// so that we can create a legend field for the new custom column.
        /// </summary>
        /// <param name="newCol">Object containing the properties for the column that we would like to create a legend field for</param>
        private RSLegendFieldFlatModel ParseTrafficSignalLegendField(CustomColumn newCol, CustomFieldsDefinitionChangingEventArgs e) {
            
            // The custom fields table name is used in every generated join back to
            // SIGNAL_Location.
            EntityDBInitializer customFieldsInitializer = (EntityDBInitializer)((IDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer;
            TableAttribute customFieldsTable = customFieldsInitializer.Table;
            
            string columnName=newCol.Attribute.Name;
            //Rationalize the query information.

            string featureTable = "TTK_TrafficSignal_FEA";
            // These are left unassigned on purpose: each supported branch sets all of them, and
            // the final else throws, so the constructor call never sees unset values.
            LegendFieldType type;
            DRAROVELFieldType format;
            int precision;
            byte scale;
            string legendQuerySQL, legendQuerySourceSQL;
            // Dates are grouped by year; for a table T and column C the legend value is YEAR(T.C).
            if(newCol.CustomType.ImitationType == typeof(DateTime)) {
                type = LegendFieldType.Register;
                format = DRAROVELFieldType.GISDate;
                precision = 9;
                scale = 0;
                string finalColExpression = string.Format(@"YEAR({0}{1}{2})", 
                    customFieldsInitializer.Table.Name, '.', newCol.Name);
                string selectColExpression = finalColExpression + " AS Value";
                string orderByColExpression = finalColExpression;

                // The update writes LegendValue on the RSUser feature table, joining feature rows
                // to SIGNAL_Location and then to the custom fields table by ID.
                legendQuerySQL = "UPDATE shp SET shp.LegendValue=" + finalColExpression + " FROM RSUser." + featureTable + @" shp " + Environment.NewLine;
                legendQuerySQL += @"INNER JOIN dbo.SIGNAL_Location s ON shp.ID=s.ID" + Environment.NewLine;
                legendQuerySQL += @"INNER JOIN dbo." + customFieldsTable.Name + " ON s.ID=dbo." + customFieldsTable.Name + ".ID" + Environment.NewLine;

                // The source query lists the distinct values found among signals, sorted, so the
                // legend can offer one entry per year.
                legendQuerySourceSQL = @"SELECT DISTINCT " + selectColExpression + @" FROM dbo.SIGNAL_Location s
                              INNER JOIN dbo." + customFieldsTable.Name + @" ON s.ID=dbo." + customFieldsTable.Name + @".ID 
                             ORDER BY " + orderByColExpression;

            } else if(newCol.CustomType.ImitationType.IsNumeric() || newCol.CustomType.ImitationType == typeof(bool)) {

                // Numbers and booleans share one branch; the raw column value is the legend value.
                type = LegendFieldType.Register;
                format = DRAROVELFieldType.Integer;
                precision = 9;
                scale = 0;
                string finalColExpression = customFieldsInitializer.Table.Name + '.' + newCol.Name;
                // The raw value is returned as ValueDescription and a DECIMAL(8,3) cast as Value,
                // and the list is ordered by the description text.
                string selectColExpression = customFieldsInitializer.Table.Name + '.' + newCol.Name + @" AS ValueDescription, CAST("
                    + customFieldsInitializer.Table.Name + '.' + newCol.Name + @" AS DECIMAL(8,3)) AS Value";
                string orderByColExpression = "ValueDescription";

                legendQuerySQL = "UPDATE shp SET shp.LegendValue=" + finalColExpression + " FROM RSUser." + featureTable + @" shp ";
                legendQuerySQL += @"INNER JOIN dbo.SIGNAL_Location s ON shp.ID=s.ID" + Environment.NewLine;
                legendQuerySQL += @"INNER JOIN dbo." + customFieldsTable.Name + " ON s.ID=dbo." + customFieldsTable.Name + ".ID" + Environment.NewLine;

                legendQuerySourceSQL = @"SELECT DISTINCT " + selectColExpression + @" FROM dbo.SIGNAL_Location s
                              INNER JOIN dbo." + customFieldsTable.Name + @" ON s.ID=dbo." + customFieldsTable.Name + @".ID 
                             ORDER BY " + orderByColExpression;

            } else if(typeof(LookupValue).GetTypeInfo().IsAssignableFrom(newCol.CustomType.ImitationType)) {
                //We could need to perform some sort of relational lookup.  We'll use LookupInitializer(CustomColumn).Table for this right now.
                var initializer = ((CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol);

                // For lookup columns the legend stores the lookup row ID, while the description
                // comes from the lookup table.
                string finalColExpression = initializer.Table.Name + @".ID";
                string selectColExpression = initializer.Table.Name + @".Description AS ValueDescription, " + initializer.Table.Name + @".ID AS Value";
                string orderByColExpression = initializer.Table.Name + @".Description";

                type = LegendFieldType.Register;
                format = DRAROVELFieldType.Integer;
                precision = 225;
                scale = 0;

                legendQuerySQL = "UPDATE shp SET shp.LegendValue=" + finalColExpression + " FROM RSUser." + featureTable + @" shp ";
                legendQuerySQL += @"INNER JOIN dbo.SIGNAL_Location s ON shp.ID=s.ID" + Environment.NewLine;
                legendQuerySQL += @"INNER JOIN dbo." + customFieldsTable.Name + " ON s.ID=dbo." + customFieldsTable.Name + ".ID" + Environment.NewLine;
                // The lookup table is joined on its ID equal to the custom column's stored value,
                // so each signal resolves to one lookup row.
                legendQuerySQL += @"INNER JOIN " + initializer.Table.Schema + '.' + initializer.Table.Name + @" 
                                    ON " + initializer.Table.Schema + '.' + initializer.Table.Name + @".ID=dbo." + customFieldsTable.Name + '.' +  newCol.Name + Environment.NewLine;
               
                legendQuerySourceSQL = @"SELECT DISTINCT " + selectColExpression + @" FROM dbo.SIGNAL_Location s 
                              INNER JOIN dbo." + customFieldsTable.Name + @" ON s.ID=dbo." + customFieldsTable.Name + @".ID 
                              INNER JOIN " + initializer.Table.Schema + '.' + initializer.Table.Name 
                                + " ON " + initializer.Table.Schema + '.' + initializer.Table.Name + @".ID=dbo." + customFieldsTable.Name + '.' + newCol.Name + @"
                             ORDER BY " + orderByColExpression;
            } else {
                // Types outside date, numeric, bool and lookup are rejected; strings never get
                // here because both callers skip them before calling.
                throw new NotSupportedException();
            }

            // The legend field is keyed by the column attribute's name, and the user sees the
            // column's display name.
            RSLegendFieldFlatModel returnObj = new RSLegendFieldFlatModel(RoadsoftLayerType.TrafficSignal.ID, columnName, newCol.DisplayName, type, legendQuerySQL, legendQuerySourceSQL, format, precision, scale);
            return returnObj;
        }

        /// <summary>
        /// Returns an DbObject with the correct columns populated with the correct SQL Query for a custom field that we want to create, 
        /// so that we can create a filter field for the new custom column.
        /// </summary>
        /// <param name="newCol">Object containing the properties for the column that we would like to create a legend field for</param>
        /// <param name="customFields">The customFields DBSet</param>
        private RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField ParseTrafficSignalFilterField(CustomColumn newCol, EntityDBInitializer customFields) {

            

            // Defaults to the custom fields table; single-entity columns replace it with their
            // lookup table below.
            string table=customFields.Table.Name;
            //Rationalize the query information.
            string display_group="Custom -Station";

            FilterFieldFormat format;
            FilterFieldType type;
            byte  columns;
            // The format comes from the column attribute's storage type; the filter type and
            // column count come from the helper, which also sets columns through the out
            // parameter.
            format = RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldFormat(newCol.Attribute.Type);

            type = RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldType(newCol.CustomType.ImitationType, format, out columns);

            string operators = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldOperators(format, type);
            // Booleans and lookup values are restricted to their listed choices in the filter.
            bool limitToList = newCol.CustomType.ImitationType == typeof(bool) || CrudHelper.IsLookupValue(newCol.CustomType.ImitationType);
            bool allowMultipleValues = true;
            bool dontCalcRecSrc = true;
            // Booleans allow only one value at a time and override the helper's column count with
            // 2.
            if (newCol.CustomType.ImitationType == typeof(bool)){
                allowMultipleValues = false;
                columns = (byte)2;
            }
            string calcRecSrc;
            string fieldName = newCol.Name;
            // Single-entity columns filter on the lookup table's Description as text; the lookup
            // table is read through the current signal's data, so a signal must be loaded when
            // this runs.
            if(newCol.CustomType.Type == CustomFieldTypes.SingleEntity) {
                table = ((CustomFieldsDBSet)_SignalDataManager.CurrentTrafficSignalData.CustomFields.DBSet.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol).Table.Name;
                fieldName="Description";
                format = FilterFieldFormat.Text;
                ColumnAttribute cAtt;
                // The column attribute returned through cAtt is not used here; only the record
                // source string is kept.
                calcRecSrc = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldLookupRecordSource(newCol, customFields, out cAtt);
            } else {
                // Plain columns take their record source straight from the custom fields table and
                // the column attribute.
                calcRecSrc = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldRecordSource(customFields.Table, newCol.Attribute);
            }

            var returnObj = new RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField(fieldName, table, newCol.DisplayName, type, format, columns, limitToList, allowMultipleValues, operators, display_group, calcRecSrc, dontCalcRecSrc);
            return returnObj;
        }
        #endregion

        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e) {
            // Any grid edit marks the current signal's data as changed, when a signal is loaded.
            if(DataManager.CurrentTrafficSignalData == null)
                return;
            // Any grid edit marks the loaded signal's data as changed.
            DataManager.CurrentTrafficSignalData.DataChanged = true;
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null)
                    components.Dispose();
                if(_SignalDataManager != null) {
                    try {
                        // Assigning null through the setter unhooks the selection event; a failure
                        // is only traced so that disposal still reaches base.Dispose.
                        DataManager = null;
                    } catch(Exception exc) {
                        Trace.WriteLine("Swallowed exception (" + exc.GetType().Name + ") unhooking _PointMarkDataManager.SelectionChanged: " + exc.ToString(), typeof(CustomFieldsForm).Name);
                    }
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the grid's PropertyChanged handler and the form's Shown
        /// handler, which drive change tracking and the first PopulateData.
        /// </summary>
        private void InitializeComponent() {
            _DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            ((ISupportInitialize)_SmartPropertyGrid).BeginInit();
            SuspendLayout();
            // 
            // _DockPanel
            // 
            _DockPanel.Dock = DockStyle.Fill;
            _DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            _DockPanel.Location = new System.Drawing.Point(0, 0);
            _DockPanel.Name = "_DockPanel";
            _DockPanel.Size = new System.Drawing.Size(468, 609);
            _DockPanel.TabIndex = 5;
            // 
            // _SmartPropertyGrid
            // 
            _SmartPropertyGrid.BorderStyle = BorderStyle.None;
            _SmartPropertyGrid.CommentsHeight = 70;
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            _SmartPropertyGrid.Dock = DockStyle.Fill;
            _SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.LabelColumnWidthRatio = 0.2;
            _SmartPropertyGrid.Location = new System.Drawing.Point(0, 0);
            _SmartPropertyGrid.Margin = new Padding(3, 4, 3, 4);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            _SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            _SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new System.Drawing.Size(468, 609);
            _SmartPropertyGrid.TabIndex = 6;
            _SmartPropertyGrid.Text = "propertyGrid1";
            _SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
            _SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(_SmartPropertyGrid_PropertyChanged);
            // 
            // CustomFieldsForm
            // 
            AutoHidePortion = 0.4;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(468, 609);
            CloseButton = false;
            CloseButtonVisible = false;
            Controls.Add(_SmartPropertyGrid);
            Controls.Add(_DockPanel);
            Icon = Resources.car1;
            Margin = new Padding(3, 4, 3, 4);
            Name = "CustomFieldsForm";
            Text = CUSTOM_FIELDS;
            Shown += new EventHandler(Form_Shown);
            ((ISupportInitialize)_SmartPropertyGrid).EndInit();
            ResumeLayout(false);
        }

    }
}
