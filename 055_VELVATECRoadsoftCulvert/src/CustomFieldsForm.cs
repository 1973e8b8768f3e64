/*
 * Shows the custom fields of the selected culvert in an editable property grid, and keeps the
 * culvert filter and legend tables in step when custom field definitions change. The constructor
 * builds the grid model once from the add-on type and subscribes to the data manager's selection
 * event through the DataManager setter. Each selection change or showing of the form calls
 * PopulateData, which binds the current culvert's custom fields and, through the InstanceData
 * setter, moves the definition and lookup event subscriptions to that culvert's add-on. Before a
 * definition change, the changing handler inserts and deletes filter and legend rows inside the
 * event's transaction. After the change, the model is rebuilt and the grid is repopulated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Entity.Storage;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Culvert.Properties;
using DALRINOR.Common.Extensions.PCL;
using Convert = System.Convert; // System.Convert.ChangeType (VELVATEC.Tatuk has a Convert too)

namespace VELVATEC.Roadsoft.Culvert
{
    //Inherit from RSLDCBaseDockableForm class
    public class CustomFieldsForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Used both as the grid's table header title in BuildModel and as the form caption in
        /// InitializeComponent.
        /// </summary>
        private const string CUSTOM_FIELDS = "Custom Fields";
        /// <summary>
        /// Backing field for DataManager; assign it through the property so the selection event
        /// subscription follows the value.
        /// </summary>
        private CulvertDataManager _CulvertDataManager;
        /// <summary>
        /// Add-on whose events this form listens to; it stays null until PopulateData runs with a
        /// culvert selected and is replaced on every later populate.
        /// </summary>
        private CulvertCustomFieldsAddOn _InstanceData;
        /// <summary>
        /// Our "read-only" model aka property collection aka property grid contents definition.
        /// </summary>
        private DynamicPropertyListBase _LocalModel;

        public CustomFieldsForm(CulvertDataManager culvertDataManager)
        {
            // Must run first, because it creates _SmartPropertyGrid, which the following lines
            // configure.
            InitializeComponent();

            // Going through the property setter subscribes to CulvertSelectionChanged on the
            // manager.
            this.DataManager = culvertDataManager;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            // The grid is editable only when the global user info grants ReadWrite on the Culvert
            // module; any other permission disables it.
            _SmartPropertyGrid.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert].Equals(ModulePermissions.ReadWrite);
            
            // Must precede any PopulateData call, since PopulateData dereferences _LocalModel
            // without a null check.
            BuildModel();

            // Unhooks the add-on events on disposal; any exception is swallowed so disposal is not
            // interrupted. The data manager is detached separately in Dispose(bool).
            Disposed += (sender, args) =>
                            {
                                try
                                {
                                    if (this._InstanceData != null)
                                    {
                                        this._InstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
                                        this._InstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
                                        this._InstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
                                    }
                                }
                                catch (Exception) { }
                            };
        }

        private CulvertDataManager DataManager
        {
            get { return _CulvertDataManager; }

            set
            {
                // Skipping reassignment of the same manager prevents detaching and reattaching,
                // which keeps exactly one subscription per manager.
                if (this._CulvertDataManager != value)
                {
                    // Detach the event handler from the old value.
                    if (_CulvertDataManager != null)
                    {
                        _CulvertDataManager.CulvertSelectionChanged -= _CulvertDataManager_CulvertSelectionChanged;
                    }

                    _CulvertDataManager = value;

                    // Attach the event handler to the new value.
                    if (_CulvertDataManager != null)
                    {
                        _CulvertDataManager.CulvertSelectionChanged += _CulvertDataManager_CulvertSelectionChanged;
                    }
                }
            }
        }

        private CulvertCustomFieldsAddOn InstanceData
        {
            get { return this._InstanceData; }

            set
            {
                // As with DataManager, the equality check keeps handlers from being added twice
                // when PopulateData binds the same add-on again.
                if (this._InstanceData != value)
                {
                    if (this._InstanceData != null)
                    {
                        this._InstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
                        this._InstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
                        this._InstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
                    }

                    this._InstanceData = value;

                    if (this._InstanceData != null)
                    {
                        this._InstanceData.EditCustomFieldLookup += InstanceData_CustomFieldLookupEditRequested;
                        this._InstanceData.CustomFieldsDefinitionChanged += InstanceData_CustomFieldsDefinitionChanged;
                        this._InstanceData.CustomFieldsDefinitionChanging += _InstanceData_CustomFieldsDefinitionChanging;    
                    }
                }
            }
        }

        /// <summary>
        /// Runs before a definition change is applied. Every write goes through e.DBTransaction,
        /// the transaction the event carries. Each added or removed column yields one filter row,
        /// while only non-string columns yield a legend row.
        /// </summary>
        private void _InstanceData_CustomFieldsDefinitionChanging(object sender, CustomFieldsDefinitionChangingEventArgs e)
        {
            //Legend Fields
            var newColsFlatModel = new List<RSLegendFieldFlatModel>();
            //Filter Fields
            var newFilterFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();

            // Figure out which columns are new, so they can be added to the database.
            foreach (CustomColumn newCol in e.NewColumns)
            {
                // The custom-field DB set's entity initializer supplies the custom table that
                // ParseCulvertFilterField uses as the default filter table.
                var culvertCustom = (EntityDBInitializer)((CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer;
                var filterField = ParseCulvertFilterField(newCol, culvertCustom);
                newFilterFields.Add(filterField);

                //We have to create a fake model to be able to write those fields into the legends table - and translate it into something the StoredProcCommandBuilder will handle.
                //Text fields get no legend entry.
                if (newCol.CustomType.ImitationType == typeof(string))
                    continue;

                var legendField = ParseCulvertLegendField(newCol, e);
                newColsFlatModel.Add(legendField);
            }

            // Inserts happen after the loop as one batch so CreateCulvertFilterFields can number
            // the rows consecutively from a single MAX(ID) lookup.
            CreateCulvertFilterFields(newFilterFields, e.DBTransaction);
            RoadsoftDBSetFilterLegendLabelExtensions.CreateLegendFields(CoreUtils.GlobalUserInfo.ConnectionInfo, newColsFlatModel, RoadsoftLayerType.Culvert, e.DBTransaction);

            //Deleting legend and filter fields
            var deletedColsFlatModel = new List<RSLegendFieldFlatModel>();
            var filterColsForDelete = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
            // Removed columns are parsed exactly as added ones, so the delete can match the Name,
            // Table, Description and Type values that were originally inserted.
            foreach (CustomColumn deleteCol in e.RemovedColumns)
            {
                var culvertCustom = (EntityDBInitializer)((CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer;
                var filterField = ParseCulvertFilterField(deleteCol, culvertCustom);
                filterColsForDelete.Add(filterField);

                //We have to create a fake model to be able to write those fields into the legends table - and translate it into something the StoredProcCommandBuilder will handle.
                //Text fields get no legend entry.
                if (deleteCol.CustomType.ImitationType == typeof(string))
                    continue;

                // ParseCulvertLegendField throws NotImplementedException for any non-string type
                // that is not DateTime, numeric, bool or a LookupValue, and that exception escapes
                // this handler.
                var legendField = ParseCulvertLegendField(deleteCol, e);
                deletedColsFlatModel.Add(legendField);
            }

            DeleteCulvertFilterFields(filterColsForDelete, e.DBTransaction);
            RoadsoftDBSetFilterLegendLabelExtensions.DeleteLegendFieldsByProperties(RoadsoftLayerType.Culvert.ID, deletedColsFlatModel, e.DBTransaction);
        }

        /// <summary>
        /// The property set of the add-on has changed, so the model is rebuilt before repopulating.
        /// PopulateData still returns early when no culvert is selected.
        /// </summary>
        private void InstanceData_CustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs e)
        {
            //Rebuild Grid
            BuildModel();
            PopulateData();
        }

        /// <summary>
        /// Handle a request to edit a lookup value
        /// </summary>
        private void InstanceData_CustomFieldLookupEditRequested(object sender, CustomFieldForeignEntityEditEventArgs e)
        {
            try
            {
                // The lookup is cast to IEnhancedLookup<EnhancedLookupValue>, and the user's
                // Culvert permission is passed to the editor. A failed cast or editor error is
                // caught and displayed rather than propagated.
                EnhancedLookupTableEditForm.EditLookup((IEnhancedLookup<EnhancedLookupValue>)e.Lookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert]);
            }
            catch (Exception exception)
            {
                exception.DisplayException();
            }
        }

        /// <summary>
        /// DataManager's CurrentCulvertData has been updated this function handles 
        ///   view redraw.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CulvertDataManager_CulvertSelectionChanged(object sender, System.EventArgs e)
        {
            // Rebinds the grid to the newly selected culvert's custom fields.
            PopulateData();
        }

        /// <summary>
        /// When form is shown update the data view with current selected feature's data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Shown(object sender, System.EventArgs e)
        {
            // Fills the grid on first display, because a selection may have been made before the
            // form was shown.
            PopulateData();
        }

        /// <summary>
        /// Updates the data value inside the property grid.
        /// </summary>
        public void PopulateData()
        {
            // Don't do anything if there isn't any data to display.
            if ((CulvertLocation)this.DataManager.CurrentCulvertData == null) { return; }

            // When no culvert is selected, the method returns before Clear, so the grid keeps
            // whatever it showed last.
            try
            {
                //Update columns and build with new columns if neccassary
                _SmartPropertyGrid.Clear();

                // The model's instance properties are pointed at the selected culvert's custom
                // field list before building. Assigning InstanceData then moves the event
                // subscriptions, so events from the previously shown culvert's add-on no longer
                // reach this form.
                _LocalModel.InstanceProperties = ((IInstanceDataEntity)_CulvertDataManager.CurrentCulvertData.CustomFields).CustomData.CustomFields;
                this.InstanceData = _CulvertDataManager.CurrentCulvertData.CustomFields;
                _SmartPropertyGrid.BuildFromModel(_LocalModel, InstanceData);

                // Columns are unlocked only long enough for AdjustLabelColumn to resize the label
                // column, then locked again.
                _SmartPropertyGrid.ColumnsLock = false;
                _SmartPropertyGrid.AdjustLabelColumn();
                _SmartPropertyGrid.ColumnsLock = true;
            }
            catch (Exception exception)
            {
                // Errors from building the grid are displayed with this form passed along, not
                // rethrown.
                exception.DisplayException(this);
            }
        }

        #region Form Setup Functions
        private void BuildModel()
        {
            // Built from the add-on type rather than an instance, with an empty containing header
            // and "Custom Fields" as the table header. PopulateData supplies the instance
            // properties later.
            this._LocalModel = typeof(CulvertCustomFieldsAddOn).BuildModelForView(
                containingTableHeaderTitle: "",
                tableHeaderTitle: CUSTOM_FIELDS);
        }

        #endregion

        /// <summary>
        /// Deletes the filter field records that match the given field definitions.
        /// </summary>
        private void DeleteCulvertFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> deleteFields, System.Data.Common.DbTransaction transaction)
        {
            // A row is removed only when all four columns match, so a field whose description or
            // type differs from the stored row leaves that row in place. No match means nothing is
            // deleted.
            string deleteCommand = @"DELETE FROM [dbo].[zlkFILTERFields_Culvert] 
                           WHERE FieldName=@FieldName AND FieldTable=@FieldTable AND FieldDescription=@FieldDescription AND FieldType=@FieldType";

            // One DELETE per field, all in the caller's transaction; an empty list runs no
            // commands.
            foreach (var filterField in deleteFields)
            {
                DALUtils.Inline.ExecuteNonQuery(transaction, deleteCommand, "@FieldName", filterField.Name, "@FieldTable", filterField.Table,
                    "@FieldDescription", filterField.Description, "@FieldType", filterField.Type);
            }
        }

        /// <summary>
        /// Creates the new filter fields - use the exact same field definition as you'd see when creating a filter from the table viewer
        /// Only put in the culvert specific filter field.
        /// </summary>
        private void CreateCulvertFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> filterFields, System.Data.Common.DbTransaction transaction)
        {
            // Every column of the filter field record is written, including the record source
            // query that fills the filter pick list.
            string saveCommand = @"
            INSERT INTO [dbo].[zlkFILTERFields_Culvert]
                       ([ID],[FieldName],[FieldTable],[FieldDescription],[FieldType],[FieldFormat],[Columns],[LimitToList],[AllowMultValues],[Operators]
                       ,[DisplayGroup],[RecordSource],[DontCacheRecordsource])
                 VALUES (@ID, @FieldName, @FieldTable, @FieldDescription, @FieldType, @FieldFormat, @Columns, @LimitToList, @AllowMultValues, @Operators, @DisplayGroup
                       ,@RecordSource, @DontCacheRecordsource)";

            // First we need to get the next available id to use as our ID
            int id = 1 + (int)Convert.ChangeType(DALUtils.Inline.GetScalar(transaction, "SELECT MAX(ID) FROM [dbo].[zlkFILTERFields_Culvert]"), typeof(int));

            // IDs continue from the highest existing one. For example, if MAX(ID) is 40 and three
            // fields are added, they get 41, 42 and 43. The MAX query runs even when the list is
            // empty.
            foreach (var filterField in filterFields)
            {
                DALUtils.Inline.ExecuteNonQuery(transaction, saveCommand, "@ID", id, "@FieldName", filterField.Name, "@FieldTable", filterField.Table,
                    "@FieldDescription", filterField.Description, "@FieldType", filterField.Type, "@FieldFormat", filterField.Format, "@Columns", filterField.Columns, "@LimitToList", filterField.LimitToList, "@AllowMultValues", filterField.AllowMultipleValues,
                    "@Operators", filterField.OperatorsString, "@DisplayGroup", filterField.DisplayGroup,
                    "@RecordSource", filterField.LookupSource, "@DontCacheRecordsource", filterField.DontCacheRecordSource);

                // Incremented after each insert so no two rows in this batch share an ID.
                id = id + 1;
            }
        }

        /// <summary>
        /// We need to have a Legend a Filter entries
        /// Legend entries need a RSLegendFieldFlatModel to write them into the table.
        /// Filter field need EntityMirrorFilterField before writing them into the table.
        /// </summary>
        private RSLegendFieldFlatModel ParseCulvertLegendField(CustomColumn newCol, CustomFieldsDefinitionChangingEventArgs e)
        {
            // Produces two SQL strings for the legend. recSourceField is an UPDATE that copies a
            // value into LegendValue of the feature table, joined through dbo.Culvert to the
            // custom table by ID. recSource is a SELECT DISTINCT listing the values the legend
            // classifies.
            var culvertCustom = (EntityDBInitializer)((CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer;
            var table = culvertCustom.Table;
            string descriptiveName = newCol.Attribute.Name;
            // Every legend UPDATE writes into this one feature table under the RSUser schema.
            string tableName = "TTK_Culvert_FEA";

            LegendFieldType fieldType;
            DRAROVELFieldType drarovelFieldType;
            int bufferSize;
            int numDecimalPlaces;
            string recSource;
            string recSourceField;

            // Dates are classified by year. For a column ColA in table CustTbl, the UPDATE sets
            // LegendValue=YEAR(CustTbl.ColA), and recSource selects DISTINCT YEAR(CustTbl.ColA) AS
            // Value ordered by that year.
            if (newCol.CustomType.ImitationType == typeof(DateTime))
            {
                fieldType = LegendFieldType.Calculated;
                drarovelFieldType = DRAROVELFieldType.DateTime;
                bufferSize = 9; //Max number of char in a number is 9, so the year also can have 9 symbols
                numDecimalPlaces = 0; //For DateTime will be 0

                string year = $"YEAR({culvertCustom.Table.Name}.{newCol.Name})";
                string recSrcValueDateTime = $"YEAR({culvertCustom.Table.Name}.{newCol.Name}) AS Value";
                string recSrcDescDateTime = $"YEAR({culvertCustom.Table.Name}.{newCol.Name})";

                recSourceField = $"UPDATE shp SET shp.LegendValue={year} FROM RSUser.{tableName} shp " + Environment.NewLine;
                recSourceField += $"INNER JOIN dbo.Culvert ON shp.ID=dbo.Culvert.ID" + Environment.NewLine;
                recSourceField += $"INNER JOIN dbo.{table.Name} ON dbo.Culvert.ID=dbo.{table.Name}.ID" + Environment.NewLine;

                recSource = $@"SELECT DISTINCT {recSrcValueDateTime} FROM dbo.Culvert 
                              INNER JOIN dbo.{table.Name} ON dbo.Culvert.ID=dbo.{table.Name}.ID 
                             ORDER BY {recSrcDescDateTime}";

            }
            else if (newCol.CustomType.ImitationType.IsNumeric() || newCol.CustomType.ImitationType == typeof(bool))
            {
                // Numeric and bool columns use the raw column as ValueDescription and a
                // DECIMAL(8,3) cast of it as Value, ordered by the description. The UPDATE copies
                // the raw column into LegendValue.
                fieldType = LegendFieldType.Calculated;
                drarovelFieldType = DRAROVELFieldType.Number;
                bufferSize = 9;
                numDecimalPlaces = 0;

                string recSrcValueDesc = "ValueDescription";
                string recSrcDesc = $"{culvertCustom.Table.Name}.{newCol.Name} AS ValueDescription, CAST({culvertCustom.Table.Name}.{newCol.Name} AS DECIMAL(8,3)) AS Value";
                string recSrcField = $"{culvertCustom.Table.Name}.{newCol.Name}";

                recSourceField = $"UPDATE shp SET shp.LegendValue={recSrcField} FROM RSUser.{tableName} shp ";
                recSourceField +=$"INNER JOIN dbo.Culvert ON shp.ID=dbo.Culvert.ID" + Environment.NewLine;
                recSourceField += $"INNER JOIN dbo.{table.Name} ON dbo.Culvert.ID=dbo.{table.Name}.ID" + Environment.NewLine;

                recSource = $@"SELECT DISTINCT {recSrcDesc} FROM dbo.Culvert 
                              INNER JOIN dbo.{table.Name} ON dbo.Culvert.ID=dbo.{table.Name}.ID 
                             ORDER BY {recSrcValueDesc}";
            }
            else if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(newCol.CustomType.ImitationType))
            {
                // Lookup columns classify by the lookup row's ID, labelled by its Description.
                // Both queries add a join from the lookup table's ID to the custom column, and the
                // buffer size is 225 rather than 9.
                var lookupInitializer = ((CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol);
                string recSrcField = $"{lookupInitializer.Table.Name}.ID";
                string recSrcDesc = $"{lookupInitializer.Table.Name}.Description AS ValueDescription, {lookupInitializer.Table.Name}.ID AS Value";
                string recSrcValue = $"{lookupInitializer.Table.Name}.Description";

                fieldType = LegendFieldType.Calculated;
                drarovelFieldType = DRAROVELFieldType.Number;
                bufferSize = 225;
                numDecimalPlaces = 0;


                recSourceField = $"UPDATE shp SET shp.LegendValue={recSrcField} FROM RSUser.{tableName} shp ";
                recSourceField += $"INNER JOIN dbo.Culvert ON shp.ID=dbo.Culvert.ID" + Environment.NewLine;
                recSourceField += $"INNER JOIN dbo.{table.Name} ON dbo.Culvert.ID=dbo.{table.Name}.ID" + Environment.NewLine;
                recSourceField += $"INNER JOIN {lookupInitializer.Table.Schema}.{lookupInitializer.Table.Name} \r\n                                    ON {lookupInitializer.Table.Schema}.{lookupInitializer.Table.Name}.ID=dbo.{table.Name}.{newCol.Name}" + Environment.NewLine;

                recSource = $@"SELECT DISTINCT {recSrcDesc} FROM dbo.Culvert 
                              INNER JOIN dbo.{table.Name} ON dbo.Culvert.ID=dbo.{table.Name}.ID 
                              INNER JOIN {lookupInitializer.Table.Schema}.{lookupInitializer.Table.Name} ON {lookupInitializer.Table.Schema}.{lookupInitializer.Table.Name}.ID=dbo.{table.Name}.{newCol.Name}
                             ORDER BY {recSrcValue}";
            }
            else
                throw new NotImplementedException();

            // The legend is tied to the Culvert layer, named by the column attribute's Name and
            // labelled with the column's DisplayName.
            return new RSLegendFieldFlatModel(
                RoadsoftLayerType.Culvert.ID,
                descriptiveName,
                newCol.DisplayName,
                fieldType,
                recSourceField,
                recSource,
                drarovelFieldType,
                bufferSize,
                numDecimalPlaces);
        }

        /// <summary>
        /// Based on the col being added, craft an EntityMirrorFilterField for adding a record appropriate to the new col
        /// </summary>
        private RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField ParseCulvertFilterField(CustomColumn newCol, EntityDBInitializer culvertCustom)
        {
            // Defaults to filtering on the custom table itself, under the "Custom -Culvert"
            // display group; foreign keys redirect this below.
            string filterTable = culvertCustom.Table.Name;
            string displayGroup = "Custom -Culvert";

            // Format comes from the attribute's type, while filter type and column count come from
            // the imitation type. The operator string is derived from both.
            FilterFieldFormat filterFieldFormat = RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldFormat(newCol.Attribute.Type);
            FilterFieldType filterFieldType = RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldType(newCol.CustomType.ImitationType, filterFieldFormat, out byte columns);
            string operators = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldOperators(filterFieldFormat, filterFieldType);

           // Bool and LookupValue columns restrict the filter to listed values; other types allow
           // free entry.
           bool limitToList = newCol.CustomType.ImitationType == typeof(bool) || CrudHelper.IsLookupValue(newCol.CustomType.ImitationType);

            // These defaults hold for every type except bool, which overrides both values just
            // below.
            bool allowMultipleValues = true;
            bool dontCacheRecordSource = true;

            //Boolean is a special case in this Grid
            if (newCol.CustomType.ImitationType == typeof(bool))
            {
                allowMultipleValues = false; //Cannot be more than one
                columns = 2; //true or false - that's 2 columns
            }

            string lookupSource;
            string displayName = newCol.Name;
            // Foreign keys filter on the lookup table's Description instead of the stored ID. The
            // format override here comes after filterFieldType and operators were already derived
            // from the attribute's own format.
            if (newCol.CustomType.Type == CustomFieldTypes.ForeignKey)
            {
                // Reads the lookup initializer through the currently selected culvert, not the
                // event arguments, so a culvert must be selected when this runs.
                var lookupInitializer = ((CustomFieldsDBSet)this.DataManager.CurrentCulvertData.CustomFields.DBSet.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol);
                filterTable = lookupInitializer.Table.Name;         // Stored in the Lookup table
                displayName = "Description"; //filter will use the description, instead of the ID
                filterFieldFormat = FilterFieldFormat.String_LimitToList;

                //RecordSource is a sql query that will populate picklist for this field
                lookupSource = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldLookupRecordSource(newCol, culvertCustom, out var displayColumn);
            }
            else
            {
                //RecordSource is a sql query that will populate picklist for this field
                lookupSource = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldRecordSource(culvertCustom.Table, newCol.Attribute);
            }

            // The column's DisplayName becomes the filter description, which
            // DeleteCulvertFilterFields later matches on.
            return 
                new RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField(displayName, filterTable, newCol.DisplayName,
                filterFieldType, filterFieldFormat, columns, limitToList, allowMultipleValues, operators, displayGroup, lookupSource, dontCacheRecordSource);
        }

        #region Form Initialization and Disposal

        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing is true; the base Dispose always runs
            // afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_CulvertDataManager != null)
                {
                    try
                    {
                        // Detach the event handler from the old value.
                        if (_CulvertDataManager != null)
                        {
                            // The setter detaches CulvertSelectionChanged. Any exception is
                            // written to Trace with the class name as category and swallowed.
                            DataManager = null;
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") unhooking _CulvertDataManager.SelectionChanged: " + e.ToString(), typeof(CustomFieldsForm).Name);
                    }
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates a dock panel and the property grid, both filling the form. It also hooks Shown
        /// to Form_Shown, which performs the first PopulateData.
        /// </summary>
        private void InitializeComponent()
        {
            _DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(_SmartPropertyGrid)).BeginInit();
            SuspendLayout();
            // 
            // _DockPanel
            // 
            _DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            _DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            _DockPanel.Location = new System.Drawing.Point(0, 0);
            _DockPanel.Name = "_DockPanel";
            _DockPanel.Size = new System.Drawing.Size(468, 609);
            _DockPanel.TabIndex = 5;
            // 
            // _SmartPropertyGrid
            // 
            _SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _SmartPropertyGrid.CommentsHeight = 70;
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            _SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            _SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.LabelColumnWidthRatio = 0.2D;
            _SmartPropertyGrid.Location = new System.Drawing.Point(0, 0);
            _SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Enter;
            _SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            _SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new System.Drawing.Size(468, 609);
            _SmartPropertyGrid.TabIndex = 6;
            _SmartPropertyGrid.Text = "propertyGrid1";
            _SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.Comments;
            // 
            // CustomFieldsForm
            // 
            AutoHidePortion = 0.4D;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(468, 609);
            CloseButton = false;
            CloseButtonVisible = false;
            Controls.Add(_SmartPropertyGrid);
            Controls.Add(_DockPanel);
            Icon = Resources.defaults_icon;
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Name = "CustomFieldsForm";
            Text = CUSTOM_FIELDS;
            Shown += Form_Shown;
            ((System.ComponentModel.ISupportInitialize)(_SmartPropertyGrid)).EndInit();
            ResumeLayout(false);
        }

        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        /// <summary>
        /// The only control the form's logic reads or writes: cleared, bound and column-adjusted in
        /// PopulateData, and enabled by permission in the constructor.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        #endregion

    }
}
