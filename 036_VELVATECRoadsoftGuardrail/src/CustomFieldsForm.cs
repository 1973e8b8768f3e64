/*
 * Shows and edits the custom-field values of the guardrail currently selected in a
 * GuardrailDataManager, using a dockable form that hosts a property grid. The constructor builds a
 * property model from the GuardrailCustomFieldsAddOn type and subscribes to selection changes. The
 * form's showing and each selection change refill the grid from the current record, which also
 * moves the add-on event subscriptions to that record. When custom-field definitions change, the
 * Changing handler writes matching filter and legend rows inside the change's transaction, and the
 * Changed handler rebuilds the model and the grid. BuildModel must have run before PopulateData,
 * because PopulateData writes into the model.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Guardrail.Properties;
using VELVATEC.Roadsoft.Shared;
using CoreUtils = VELVATEC.Roadsoft.Core.CoreUtils;
using CustomFields = DALRINOR.Common.DB.PCL.CustomFields;

namespace VELVATEC.Roadsoft.Guardrail
{
    public partial class CustomFieldsForm : RSLDCBaseDockableForm
    {

        const string CUSTOM_FIELDS = "Custom Fields";

        #region Constructor

        /// <summary>
        /// Takes the manager whose current guardrail drives the grid. No values are loaded here;
        /// loading happens on Shown and on selection changes.
        /// </summary>
        public CustomFieldsForm(GuardrailDataManager guardrailDataManager)
        {
            // Must run first, because it creates the grid that the style, model and permission
            // steps below use.
            InitializeComponent();

            // Assigning through the property rather than the field is what subscribes
            // GuardrailSelectionChanged; Dispose undoes it by assigning null.
            DataManager = guardrailDataManager;
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            
            // create the property model
            BuildModel();

            // The check is silent here. Any module permission other than Enabled disables the
            // whole grid, so no value can be edited.
            if (!GetWritePermissions(false)) _SmartPropertyGrid.Enabled = false;

            // attach on disposed event
            Disposed += (sender, args) => 
            {
                // InstanceData stays null until PopulateData has run with a selected record, so
                // this access can throw; the empty catch absorbs that and any other failure while
                // unhooking.
                try
                {
                    InstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
                    InstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
                    InstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
                }
                catch (Exception)
                {
                }
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Backing field. Change it only through DataManager so that the selection subscription
        /// follows the instance.
        /// </summary>
        GuardrailDataManager _GuardrailDataManager;
        GuardrailDataManager DataManager
        {
            get { return _GuardrailDataManager; }
            set
            {
                // Assigning the same manager again is a no-op, so the handler is not subscribed
                // twice.
                if (_GuardrailDataManager != value)
                {
                    if (_GuardrailDataManager != null)
                    {
                        // Unhook from the old manager before replacing it; otherwise that manager
                        // would keep calling PopulateData on this form.
                        _GuardrailDataManager.GuardrailSelectionChanged -= _GuardrailDataManager_GuardrailSelectionChanged;
                    }
                    _GuardrailDataManager = value;
                    if (_GuardrailDataManager != null)
                    {
                        _GuardrailDataManager.GuardrailSelectionChanged += _GuardrailDataManager_GuardrailSelectionChanged;
                    }
                }
            }

        }
        /// <summary>
        /// Add-on of the record currently shown. It is set by PopulateData, so it follows the
        /// selection.
        /// </summary>
        GuardrailCustomFieldsAddOn _InstanceData;
        GuardrailCustomFieldsAddOn InstanceData
        {
            get { return _InstanceData; }
            set
            {
                // Same pattern as DataManager: the three lookup and definition events move from
                // the previous record's add-on to the new one, so only the shown record's add-on
                // reaches these handlers.
                if (_InstanceData != value)
                {
                    if (_InstanceData != null)
                    {
                        _InstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
                        _InstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
                        _InstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
                    }
                    _InstanceData = value;
                    if (_InstanceData != null)
                    {
                        _InstanceData.EditCustomFieldLookup += InstanceData_CustomFieldLookupEditRequested;
                        _InstanceData.CustomFieldsDefinitionChanged += InstanceData_CustomFieldsDefinitionChanged;
                        _InstanceData.CustomFieldsDefinitionChanging += _InstanceData_CustomFieldsDefinitionChanging;
                    }
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs inside e.DBTransaction, so the filter and legend rows written here commit or roll
        /// back together with the definition change. Added columns get rows inserted. Removed
        /// columns have their rows recomputed by the same parse methods and deleted by value, which
        /// relies on both parses giving identical values.
        /// </summary>
        void _InstanceData_CustomFieldsDefinitionChanging(object sender, CustomFields.CustomFieldsDefinitionChangingEventArgs e)
        {
            // build custom fields list for the legend table
            // and build list of custom fields for filter table
            var newLegendFields = new List<RSLegendFieldFlatModel>();
            // Added fields
            var newFilterFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
            // Every added column gets a filter field. A non-string type that is not date, numeric,
            // bool or lookup makes ParseGuardrailLegendField throw inside this loop, before any
            // row for the added columns is written.
            foreach (CustomColumn newCol in e.NewColumns)
            {
                RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField fld = ParseGuardrailFilterField(newCol, (EntityDBInitializer)e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer);
                newFilterFields.Add(fld);
                if (newCol.CustomType.ImitationType != typeof(string))
                {
                    // if free form text then don’t add legend
                    RSLegendFieldFlatModel legendField = ParseGuardrailLegendField(newCol, e);
                    newLegendFields.Add(legendField);
                }
            }

            // Create Filter field
            CreateGuardrailFilterFields(newFilterFields, e.DBTransaction);

            // Legend rows go through the same transaction and are tagged with the Guardrail layer.
            RoadsoftDBSetFilterLegendLabelExtensions.CreateLegendFields(CoreUtils.GlobalUserInfo.ConnectionInfo, newLegendFields, RoadsoftLayerType.Guardrail, e.DBTransaction);

            // Removed fields
            var oldLegendFields = new List<RSLegendFieldFlatModel>();
            var oldFilterFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();

            // Removed columns are parsed exactly like added ones, so the deletes below can match
            // the rows that were inserted earlier.
            foreach (CustomColumn oldCol in e.RemovedColumns)
            {
                RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField fld = ParseGuardrailFilterField(oldCol, (EntityDBInitializer)e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer);
                oldFilterFields.Add(fld);
                if (oldCol.CustomType.ImitationType != typeof(string))
                {
                    // if free form text then don’t add legend
                    RSLegendFieldFlatModel legendField = ParseGuardrailLegendField(oldCol, e);
                    oldLegendFields.Add(legendField);
                }
            }
            // Filter rows are removed by matching their values; legend rows are removed by layer
            // ID and field properties.
            DeleteGuardrailFilterFields(oldFilterFields, e.DBTransaction);
            RoadsoftDBSetFilterLegendLabelExtensions.DeleteLegendFieldsByProperties(RoadsoftLayerType.Guardrail.ID, oldLegendFields, e.DBTransaction);
        }

        /// <summary>
        /// The model is rebuilt before repopulating, because PopulateData assigns the current
        /// record's properties into _LocalModel and then builds the grid from it.
        /// </summary>
        void InstanceData_CustomFieldsDefinitionChanged(object sender, CustomFields.CustomFieldsDefinitionChangedEventArgs e)
        {
            BuildModel();
            PopulateData();
        }

        /// <summary>
        /// This is a user-triggered edit, so the permission check shows a message. Any failure in
        /// the lookup editor is displayed instead of being propagated back to the add-on that
        /// raised the event.
        /// </summary>
        void InstanceData_CustomFieldLookupEditRequested(object sender, CustomFields.CustomFieldForeignEntityEditEventArgs e)
        {
            try
            {
                if (!GetWritePermissions(true)) return;
                EnhancedLookupTableEditForm.EditLookup(e.Lookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail]);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex); ;
            }
        }

        /// <summary>
        /// The previous guardrail is not used; the grid is simply refilled from the new current
        /// record.
        /// </summary>
        void _GuardrailDataManager_GuardrailSelectionChanged(OM.Guardrail prevGuardrail)
        {
            PopulateData();
        }

        /// <summary>
        /// Fills the grid once the form is on screen. With no current record, PopulateData leaves
        /// the grid as it is.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            PopulateData();
        }

        /// <summary>
        /// Only ModulePermissions.Enabled grants write access for the Guardrail module. Any other
        /// value denies it, with a message box only when showMessage is true.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail] != ModulePermissions.Enabled)
            {
                if (showMessage) MessageBox.Show("You do not have write permissions for the Guardrail Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns before clearing when no guardrail is selected, so the grid keeps whatever it
        /// last showed.
        /// </summary>
        private void PopulateData()
        {
            if (DataManager.CurrentGuardrailData == null) return;

            try
            {
                _SmartPropertyGrid.Clear();

                // The model receives the record's custom-field values before the grid is built
                // from it. Assigning InstanceData here moves the add-on subscriptions to this
                // record.
                _LocalModel.InstanceProperties = _GuardrailDataManager.CurrentGuardrailData.CustomFields.CustomData.CustomFields;
                InstanceData = _GuardrailDataManager.CurrentGuardrailData.CustomFields;
                _SmartPropertyGrid.BuildFromModel(_LocalModel, _GuardrailDataManager.CurrentGuardrailData.CustomFields);
                // Unlocking the columns lets AdjustLabelColumn fit the label column to the new
                // labels; locking again keeps that width fixed afterwards.
                _SmartPropertyGrid.ColumnsLock = false;
                _SmartPropertyGrid.AdjustLabelColumn();
                _SmartPropertyGrid.ColumnsLock = true;
            }
            catch (Exception e)
            {
                // Errors are shown with this form as owner rather than escaping into the event
                // that triggered the refill.
                CommonUtils.DisplayException(e, this);
            }
        }

        #region Custom fields

        /// <summary>
        /// Shared by BuildModel, which replaces it, and PopulateData, which fills its instance
        /// properties.
        /// </summary>
        DALRINOR.Common.PCL.DynamicPropertyListBase _LocalModel;
        private void BuildModel()
        {
            // Built from the add-on type rather than an instance, so one model serves every record
            // until the definitions change.
            _LocalModel = typeof(GuardrailCustomFieldsAddOn).BuildModelForView(true, string.Empty, CUSTOM_FIELDS);
        }
        /// <summary>
        /// Issues one DELETE per field, matching name, table, description and type. A row that
        /// differs in any of these values stays, and an empty list runs no statement.
        /// </summary>
        private void DeleteGuardrailFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> deleteFields, DbTransaction transaction)
        {
            const string SQL = @"DELETE FROM [dbo].[zlkFILTERFields_Guardrail] 
                           WHERE FieldName=@FieldName AND FieldTable=@FieldTable AND FieldDescription=@FieldDescription AND FieldType=@FieldType";
            foreach (RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField fld in deleteFields)
            {
                DALUtils.Inline.ExecuteNonQuery(transaction, SQL,
                    "@FieldName", fld.Name,
                    "@FieldTable", fld.Table,
                    "@FieldDescription", fld.Description,
                    "@FieldType", fld.Type);
            }
        }

        /// <summary>
        /// Create filter fields for the new custom fields.
        /// This is used when Custom Field definition changes.
        /// </summary>
        private void CreateGuardrailFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> filterFields, DbTransaction transaction)
        {
            const string SQL = @"
            INSERT INTO [dbo].[zlkFILTERFields_Guardrail]
                       ([ID],[FieldName],[FieldTable],[FieldDescription],[FieldType],[FieldFormat],[Columns],[LimitToList],[AllowMultValues],[Operators]
                       ,[DisplayGroup],[RecordSource],[DontCacheRecordsource])
                 VALUES (@ID, @FieldName, @FieldTable, @FieldDescription, @FieldType, @FieldFormat, @Columns, @LimitToList, @AllowMultValues, @Operators, @DisplayGroup
                       ,@RecordSource, @DontCacheRecordsource)";

            // IDs are assigned in code: MAX(ID)+1 is read within the same transaction and then
            // incremented per field. For example, if the highest ID is 41 and two fields are
            // passed, they get 42 and 43.
            int newFieldID = Convert.ToInt32(DALUtils.Inline.GetScalar(transaction, $@"SELECT MAX(ID) FROM [dbo].[zlkFILTERFields_Guardrail]")) + 1;
            foreach (RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField fld in filterFields)
            {
                DALUtils.Inline.ExecuteNonQuery(transaction, SQL,
                    "@ID", newFieldID,
                    "@FieldName", fld.Name,
                    "@FieldTable", fld.Table,
                    "@FieldDescription", fld.Description,
                    "@FieldType", fld.Type,
                    "@FieldFormat", fld.Format,
                    "@Columns", fld.Columns,
                    "@LimitToList", fld.LimitToList,
                    "@AllowMultValues", fld.AllowMultipleValues,
                    "@Operators", fld.OperatorsString,
                    "@DisplayGroup", fld.DisplayGroup,
                    "@RecordSource", fld.LookupSource,
                    "@DontCacheRecordsource", fld.DontCacheRecordSource);
                newFieldID++;
            }
        }

        /// <summary>
        /// Create LegendField flatmodel for Guardrail
        /// </summary>
        /// <param name="newCol">The new custom column.</param>
        /// <param name="e">Roadsoft custom field definition changing event argument.</param>
        /// <returns>LegendField flat model to be inserted into the database.</returns>
        private RSLegendFieldFlatModel ParseGuardrailLegendField(CustomColumn newCol, CustomFieldsDefinitionChangingEventArgs e)
        {
            // The custom-fields table taken from the event's helper is the table joined in every
            // SQL statement generated below.
            EntityDBInitializer customFields = (EntityDBInitializer)e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer;
            TableAttribute tableAttribute = customFields.Table;

            string keyName = newCol.Attribute.Name;
            // Fixed target table under the RSUser schema; the generated UPDATE writes its
            // LegendValue column.
            string tableName = "TTK_Grail_FEA";

            LegendFieldType legendType;
            DRAROVELFieldType displayType;
            int keyFieldSize;
            int isNumericPrecision;

            string sqlSummaryLegendField;
            string sqlWhere;
            // Each branch sets the legend kind, display type, key size and precision, plus two SQL
            // texts. sqlWhere is an UPDATE that copies each guardrail's value into LegendValue,
            // and sqlSummaryLegendField selects the distinct values to list. For example, for a
            // DateTime column C in custom table T, LegendValue becomes YEAR(T.C) and the summary
            // returns DISTINCT YEAR(T.C) AS Value, ordered by year.
            if (newCol.CustomType.ImitationType == typeof(DateTime))
            {
                // Date Field - Year
                legendType = LegendFieldType.Exact;
                displayType = DRAROVELFieldType.Year;
                keyFieldSize = 9;
                isNumericPrecision = 0;

                string developmentValueSQL = $@"YEAR({tableAttribute.Name}.{newCol.Name})";
                string valueDescriptionSQL = $"YEAR({tableAttribute.Name}.{newCol.Name}) AS Value";
                string summaryOrderBy = $"YEAR({tableAttribute.Name}.{newCol.Name})";

                sqlWhere = $@"UPDATE shp SET shp.LegendValue={developmentValueSQL} FROM RSUser.{tableName} shp {Environment.NewLine}";
                sqlWhere += $"INNER JOIN dbo.GRAIL s ON shp.ID=s.ID{Environment.NewLine}";
                sqlWhere += $"INNER JOIN dbo.{tableAttribute.Name} ON s.ID=dbo.{tableAttribute.Name}.ID{Environment.NewLine}";
                sqlSummaryLegendField = $@"SELECT DISTINCT {valueDescriptionSQL} FROM dbo.GRAIL s
                              INNER JOIN dbo.{tableAttribute.Name} ON s.ID=dbo.{tableAttribute.Name}.ID 
                             ORDER BY {summaryOrderBy}";
            }
            else if (newCol.CustomType.ImitationType.IsNumeric() || newCol.CustomType.ImitationType == typeof(bool))
            {
                // Numeric Field
                legendType = LegendFieldType.Exact;
                displayType = DRAROVELFieldType.Numeric;
                keyFieldSize = 9;
                isNumericPrecision = 0;

                string developmentValueSQL = $@"{tableAttribute.Name}.{newCol.Name}";
                string valueDescriptionSQL = $"{tableAttribute.Name}.{newCol.Name} AS ValueDescription, CAST({tableAttribute.Name}.{newCol.Name} AS DECIMAL(8,3)) AS Value";
                string summaryOrderBy = "ValueDescription";

                sqlWhere = $"UPDATE shp SET shp.LegendValue={developmentValueSQL} FROM RSUser.{tableName} shp ";
                sqlWhere += $"INNER JOIN dbo.GRAIL s ON shp.ID=s.ID{Environment.NewLine}";
                sqlWhere += $"INNER JOIN dbo.{tableAttribute.Name} ON s.ID=dbo.{tableAttribute.Name}.ID{Environment.NewLine}";
                sqlSummaryLegendField = $@"SELECT DISTINCT {valueDescriptionSQL} FROM dbo.GRAIL s
                              INNER JOIN dbo.{tableAttribute.Name} ON s.ID=dbo.{tableAttribute.Name}.ID 
                             ORDER BY {summaryOrderBy}";
            }
            else if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(newCol.CustomType.ImitationType))
            {
                // Lookup Field
                var lookupCol = ((CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol);
                string developmentValueSQL = $@"{lookupCol.Table.Name}.ID";
                string valueDescriptionSQL = $"{lookupCol.Table.Name}.Description AS ValueDescription, {lookupCol.Table.Name}.ID AS Value";
                string summaryOrderBy = $"{lookupCol.Table.Name}.Description";
                legendType = LegendFieldType.Exact;
                displayType = DRAROVELFieldType.Numeric;
                keyFieldSize = 225;
                isNumericPrecision = 0;

                sqlWhere = $"UPDATE shp SET shp.LegendValue={developmentValueSQL} FROM RSUser.{tableName} shp ";
                sqlWhere += $"INNER JOIN dbo.GRAIL s ON shp.ID=s.ID{Environment.NewLine}";
                sqlWhere += $"INNER JOIN dbo.{tableAttribute.Name} ON s.ID=dbo.{tableAttribute.Name}.ID{Environment.NewLine}";
                sqlWhere += $"INNER JOIN {lookupCol.Table.Schema}.{lookupCol.Table.Name} " + Environment.NewLine +
                                 $"                                    ON {lookupCol.Table.Schema}.{lookupCol.Table.Name}.ID=dbo.{tableAttribute.Name}.{newCol.Name}{Environment.NewLine}";
                sqlSummaryLegendField = $@"SELECT DISTINCT {valueDescriptionSQL} FROM dbo.GRAIL s 
                              INNER JOIN dbo.{tableAttribute.Name} ON s.ID=dbo.{tableAttribute.Name}.ID 
                              INNER JOIN {lookupCol.Table.Schema}.{lookupCol.Table.Name} ON {lookupCol.Table.Schema}.{lookupCol.Table.Name}.ID=dbo.{tableAttribute.Name}.{newCol.Name}
                             ORDER BY {summaryOrderBy}";
            }
            else
            {
                // Reached by any non-string type that is neither date, numeric, bool nor
                // assignable to LookupValue; the exception leaves the Changing handler.
                throw new NotImplementedException();
            }

            // The key is the column's attribute name and the label is its display name, both tied
            // to the Guardrail layer ID.
            RSLegendFieldFlatModel record = new RSLegendFieldFlatModel
                (RoadsoftLayerType.Guardrail.ID, keyName, newCol.DisplayName,
                legendType, sqlWhere, sqlSummaryLegendField,
                displayType, keyFieldSize, isNumericPrecision);
            return record;
        }

        /// <summary>
        /// Create FilterField mirror entity object for Guardrail.
        /// </summary>
        /// <param name="newCol">The new custom column.</param>
        /// <param name="customFields">The entity initializer of the custom fields table.</param>
        /// <returns>A filterfield mirror entity object to be inserted into the database.</returns>
        private RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField ParseGuardrailFilterField(CustomColumn newCol, EntityDBInitializer customFields)
        {
            // Defaults are the custom-fields table and the column's own name; the lookup branch
            // below replaces both.
            string table = customFields.Table.Name;
            string category = "Custom -Guardrail";

            FilterFieldFormat format = RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldFormat(newCol.Attribute.Type);

            FilterFieldType type;
            byte columns;
            // The helper also sets columns through its out parameter; the bool case below
            // overrides that value to 2.
            type = RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldType(newCol.CustomType.ImitationType, format, out columns);

            string operators = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldOperators(format, type);
            // Bool and lookup-valued columns limit filter input to listed values. Bool
            // additionally allows only one value at a time.
            bool limitToList = (newCol.CustomType.ImitationType == typeof(bool) || newCol.CustomType.ImitationType.IsLookupValue());
            bool allowMultValues = true;
            bool dontCacheRecordSource = true;
            string recordsource;

            if (newCol.CustomType.ImitationType == typeof(bool))
            {
                allowMultValues = false;
                columns = 2;
            }

            // Build Record Source (lookup: actual lookup table, date, text, numeric)
            string fieldName = newCol.Name;
            // Chosen by the declared custom field type, whereas limitToList above tests the
            // imitation type. This branch reads InstanceData, which is set only after PopulateData
            // has run with a selected record.
            if (newCol.CustomType.Type == CustomFieldTypes.Lookup)
            {
                // The lookup table is resolved through the data set of the add-on instance that
                // raised the definition change.
                table = ((CustomFieldsDBSet)InstanceData.DBSet.CustomFieldHelper.CustomFieldsDBSet)
                    .LookupInitializer(newCol).Table.Name;
                // The filter then targets the lookup table's Description column with Lookup
                // format. The record source comes from the lookup builder, and its key out value
                // is not used.
                fieldName = "Description";
                format = FilterFieldFormat.Lookup;
                ColumnAttribute lookuptableKey;
                recordsource = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldLookupRecordSource(newCol, customFields, out lookuptableKey);
            }
            else
            {
                // Non-lookup columns take their record source directly from the column in the
                // custom-fields table.
                recordsource = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldRecordSource(customFields.Table, newCol.Attribute);
            }
            RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField record = 
                new RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField(fieldName, table,
                newCol.DisplayName, type, format, columns, limitToList, allowMultValues, operators, 
                category, recordsource, dontCacheRecordSource);
            return record;
        }

        #endregion

        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            // Any edit in the grid marks the selected record dirty, when a record is selected.
            if (_GuardrailDataManager.CurrentGuardrailData != null)
                _GuardrailDataManager.CurrentGuardrailData.IsDirty = true;
        }

        #endregion
    }
}
