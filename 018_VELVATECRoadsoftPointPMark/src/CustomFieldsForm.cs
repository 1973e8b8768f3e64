/*
 * Shows and edits the custom fields of the currently selected point pavement marking in a property
 * grid, and keeps the layer's filter and legend tables in step when custom columns are added or
 * removed. The data manager's selection event and the form's Shown event both call PopulateData,
 * which points a reusable model at the current mark's custom field values and rebuilds the grid.
 * The current mark's add-on raises definition events. Before a change, filter rows and legend
 * fields for the added and removed columns are written inside the change's transaction. After a
 * change, the model is rebuilt from the add-on type and the grid is refilled. Grid edits only set
 * the mark's dirty flag, and the grid is disabled without read-write permission for the module.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

using Action = System.Action;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.PointPMark.OM;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.MapComponent;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Roadsoft.Shared.PCL.Forms;
using DALRINOR.Roadsoft.Shared.PCL.CommandUndo;

namespace VELVATEC.Roadsoft.PointPMark
{
    public class CustomFieldsForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Used both as the category that groups the model's properties and as the form caption.
        /// </summary>
        const string CUSTOM_FIELDS = "Custom Fields";
        private PointMarkDataManager _PointMarkDataManager;
        private PointMarkCustomFieldsAddOn _InstanceData;
        /// <summary>
        /// Built from the add-on type by BuildModel. PopulateData swaps its InstanceProperties to
        /// the current mark's values instead of rebuilding it, so it must exist before PopulateData
        /// runs.
        /// </summary>
        private DynamicPropertyListBase _LocalModel;

        public CustomFieldsForm(PointMarkDataManager PointMarkDataManager)
        {
            InitializeComponent();

            // Assigning through the property subscribes to the manager's selection changes.
            DataManager = PointMarkDataManager;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            // Built here because PopulateData, reached from Shown or a selection change, reads
            // _LocalModel without checking it.
            BuildModel();

            // Checked once, without a message box. A user without read-write access still sees the
            // values but cannot edit anything in the grid.
            if (GetWritePermissions(false) == false)
            {
                _SmartPropertyGrid.Enabled = false;
            }

            // Removes the handlers attached to the add-on shown last. Any exception while
            // unhooking is ignored so disposal continues. Dispose separately drops the data
            // manager.
            this.Disposed += (sender, args) =>
            {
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

        /// <summary>
        /// The setter moves the PointMarkSelectionChanged subscription from the old manager to the
        /// new one. Assigning the same instance does nothing, so the handler is never attached
        /// twice, and assigning null only unhooks.
        /// </summary>
        private PointMarkDataManager DataManager
        {
            get => _PointMarkDataManager;
            set
            {
                if (_PointMarkDataManager != value)
                {
                    if (_PointMarkDataManager != null)
                    {
                        _PointMarkDataManager.PointMarkSelectionChanged -= _PointMarkDataManager_PointMarkSelectionChanged;
                    }

                    _PointMarkDataManager = value;

                    if (_PointMarkDataManager != null)
                    {
                        _PointMarkDataManager.PointMarkSelectionChanged += _PointMarkDataManager_PointMarkSelectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Tracks the current mark's add-on, since PopulateData assigns it on every refresh. The
        /// setter moves the lookup and definition handlers off the previous add-on, so only the
        /// add-on on screen reports changes to this form.
        /// </summary>
        private PointMarkCustomFieldsAddOn InstanceData
        {
            get => _InstanceData;
            set
            {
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

        /// <summary>
        /// Runs before a custom column definition change is applied. For each added column it
        /// inserts a filter field, plus a legend field unless the column's type is string. It then
        /// builds the same entries for removed columns and deletes them. Every write passes
        /// e.DBTransaction, the transaction carried by the change event.
        /// </summary>
        private void _InstanceData_CustomFieldsDefinitionChanging(object sender, CustomFieldsDefinitionChangingEventArgs e)
        {
            List<RSLegendFieldFlatModel> legendFields = new List<RSLegendFieldFlatModel>();
            List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> filterFields =
                    new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();

            foreach (CustomColumn newCol in e.NewColumns)
            {
                RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField filterField =
                    ParsePointMarkFilterField(newCol, (EntityDBInitializer)e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer);
                filterFields.Add(filterField);

                // String columns get a filter field but no legend field, because
                // ParsePointMarkLegendField handles only date, numeric, boolean and lookup types
                // and throws for anything else.
                if (newCol.CustomType.ImitationType != typeof(string))
                {
                    RSLegendFieldFlatModel legendField = ParsePointMarkLegendField(newCol, e);
                    legendFields.Add(legendField);
                }
            }

            CreatePointMarkFilterFields(filterFields, e.DBTransaction);
            RoadsoftDBSetFilterLegendLabelExtensions.CreateLegendFields(CoreUtils.GlobalUserInfo.ConnectionInfo, legendFields,
                RoadsoftLayerType.PointPavementMarking, e.DBTransaction);

            // Fresh lists for the removal pass, so entries for the added columns are not deleted
            // again.
            legendFields = new List<RSLegendFieldFlatModel>();
            filterFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();

            foreach (CustomColumn removedCol in e.RemovedColumns)
            {
                RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField filterField =
                    ParsePointMarkFilterField(removedCol, (EntityDBInitializer)e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer);
                filterFields.Add(filterField);

                if (removedCol.CustomType.ImitationType != typeof(string))
                {
                    RSLegendFieldFlatModel legendField = ParsePointMarkLegendField(removedCol, e);
                    legendFields.Add(legendField);
                }
            }

            // Filter rows are matched by name, table, description and type. A removed column is
            // therefore found only when ParsePointMarkFilterField yields the same four values it
            // gave when the column was added.
            DeletePointMarkFilterFields(filterFields, e.DBTransaction);
            RoadsoftDBSetFilterLegendLabelExtensions.DeleteLegendFieldsByProperties(RoadsoftLayerType.PointPavementMarking.ID, legendFields,
                e.DBTransaction);
        }

        /// <summary>
        /// The model describes the add-on type's columns, so after columns change it is rebuilt
        /// first and then refilled for the current mark.
        /// </summary>
        private void InstanceData_CustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs e)
        {
            BuildModel();
            PopulateData();
        }

        private void InstanceData_CustomFieldLookupEditRequested(object sender, CustomFieldForeignEntityEditEventArgs e)
        {
            try
            {
                // Users without read-write access see the permission warning, and the lookup is
                // left untouched.
                if (GetWritePermissions(true) == false)
                {
                    return;
                }

                // Any exception, including a failed cast of the lookup, is shown to the user
                // instead of propagating back to the add-on that raised the event.
                EnhancedLookupTableEditForm.EditLookup((IEnhancedLookup<EnhancedLookupValue>)e.Lookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.PointPavementMarking]);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void _PointMarkDataManager_PointMarkSelectionChanged(object sender, EventArgs e)
        {
            PopulateData();
        }

        /// <summary>
        /// The first fill happens once the form is shown, after the constructor has built the model
        /// and hooked the data manager.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            PopulateData();
        }

        /// <summary>
        /// Only ReadWrite counts as write access. Any other permission returns false, with a
        /// warning box when showMessage is true.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.PointPavementMarking] != ModulePermissions.ReadWrite)
            {
                if (showMessage) MessageBox.Show("You do not have write permissions for the Point Pavement Marking Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private void PopulateData()
        {
            // With no selected mark, the grid keeps whatever it showed last.
            if (DataManager.CurrentPointMark == null) return;
            try
            {
                _SmartPropertyGrid.Clear();

                // The shared model gets the current mark's values before the grid is built from
                // it. The add-on is then tracked so that its definition and lookup events reach
                // this form.
                this._LocalModel.InstanceProperties = ((IInstanceDataEntity)this._PointMarkDataManager.CurrentPointMark.CustomFields).CustomData.CustomFields;
                this.InstanceData = this._PointMarkDataManager.CurrentPointMark.CustomFields;

                _SmartPropertyGrid.BuildFromModel(this._LocalModel, this._PointMarkDataManager.CurrentPointMark.CustomFields);

                // Columns are unlocked just long enough to fit the label column to the new labels,
                // then locked again.
                _SmartPropertyGrid.ColumnsLock = false;
                _SmartPropertyGrid.AdjustLabelColumn();
                _SmartPropertyGrid.ColumnsLock = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void BuildModel()
        {
            // Built from the add-on type rather than an instance, so it describes the available
            // columns, grouped under the Custom Fields category.
            _LocalModel = typeof(PointMarkCustomFieldsAddOn).BuildModelForView(true, categoryString: CUSTOM_FIELDS);
        }

        /// <summary>
        /// Deletes the filter row for each field using the definition change's transaction. A field
        /// with no matching row deletes nothing.
        /// </summary>
        private void DeletePointMarkFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> deleteFields,
            System.Data.Common.DbTransaction transaction)
        {
            const string InsertQuery = @"DELETE FROM [dbo].[zlkFILTERFields_PMARK_Point] 
                           WHERE FieldName=@FieldName AND FieldTable=@FieldTable AND FieldDescription=@FieldDescription AND FieldType=@FieldType";

            foreach (RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField field in deleteFields)
            {
                DAL.Inline.ExecuteNonQuery(transaction, InsertQuery,
                    "@FieldName", field.Name,
                    "@FieldTable", field.Table,
                    "@FieldDescription", field.Description,
                    "@FieldType", field.Type);
            }
        }

        /// <summary>
        /// Inserts one filter row per field inside the given transaction. IDs continue from the
        /// table's current maximum. For example, with MAX(ID) = 40 and three fields, the rows get
        /// 41, 42 and 43.
        /// </summary>
        private void CreatePointMarkFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> filterFields,
            System.Data.Common.DbTransaction transaction)
        {
            const string InsertQuery = @"
            INSERT INTO [dbo].[zlkFILTERFields_PMARK_Point]
                       ([ID],[FieldName],[FieldTable],[FieldDescription],[FieldType],[FieldFormat],[Columns],[LimitToList],[AllowMultValues],[Operators]
                       ,[DisplayGroup],[RecordSource],[DontCacheRecordsource])
                 VALUES (@ID, @FieldName, @FieldTable, @FieldDescription, @FieldType, @FieldFormat, @Columns, @LimitToList, @AllowMultValues, @Operators, @DisplayGroup
                       ,@RecordSource, @DontCacheRecordsource)";

            const string RetreiveMaxID = @"SELECT MAX(ID) FROM [dbo].[zlkFILTERFields_PMARK_Point]";

            // The maximum is read once through the same transaction, and the loop counts up from
            // it.
            int id = 1 + (int)Convert.ChangeType(DAL.Inline.GetScalar(transaction, RetreiveMaxID), typeof(int));

            foreach (RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField field in filterFields)
            {
                // The record source is read through a cast to FilterField, using its LookupSource.
                DAL.Inline.ExecuteNonQuery(transaction, InsertQuery,
                    "@ID", id,
                    "@FieldName", field.Name,
                    "@FieldTable", field.Table,
                    "@FieldDescription", field.Description,
                    "@FieldType", field.Type,
                    "@FieldFormat", field.Format,
                    "@Columns", field.Columns,
                    "@LimitToList", field.LimitToList,
                    "@AllowMultValues", field.AllowMultipleValues,
                    "@Operators", field.OperatorsString,
                    "@DisplayGroup", field.DisplayGroup,
                    "@RecordSource", ((FilterField)field).LookupSource,
                    "@DontCacheRecordsource", field.DontCacheRecordSource);

                id++;
            }
        }

        /// <summary>
        /// Builds the legend definition for one non-string column. It produces an UPDATE that
        /// copies each feature's value into LegendValue of the shape table, joined through
        /// PMARK_Point to the custom fields table by ID. It also produces a SELECT DISTINCT that
        /// lists the values the legend can show. The column's value type picks the branch.
        /// </summary>
        private RSLegendFieldFlatModel ParsePointMarkLegendField(CustomColumn newCol, CustomFieldsDefinitionChangingEventArgs e)
        {
            EntityDBInitializer initializer = (EntityDBInitializer)e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer;
            TableAttribute customFieldVals = initializer.Table;
            string columnName = newCol.Attribute.Name;
            string RoadsoftTable = "TTK_PMarkP_FEA";

            LegendFieldType legendType;
            DRAROVELFieldType format;
            int charLength, intLength;
            string legendSelect, legendQuery;

            // Date columns are bucketed by year. For table T and column C, the legend value is
            // YEAR(T.C), and the distinct years are listed in ascending order.
            if (newCol.CustomType.ImitationType == typeof(DateTime))
            {
                legendType = LegendFieldType.Discrete;
                format = DRAROVELFieldType.Date;
                charLength = 9;
                intLength = 0;

                string eqn = @"YEAR(" + initializer.Table.Name + "." + newCol.Name + ")";
                string eqnAlias = eqn + " AS Value";
                string eqnGroupBy = @"YEAR(" + initializer.Table.Name + "." + newCol.Name + ")";

                legendQuery = $@"UPDATE shp SET shp.LegendValue={eqn} FROM RSUser.{RoadsoftTable} shp {Environment.NewLine}";
                legendQuery += @"INNER JOIN dbo.PMARK_Point s ON shp.ID=s.ID" + Environment.NewLine;
                legendQuery += @"INNER JOIN dbo." + customFieldVals.Name + $@" ON s.ID=dbo.{customFieldVals.Name}.ID" + Environment.NewLine;

                legendSelect = @"SELECT DISTINCT " + eqnAlias + @" FROM dbo.PMARK_Point s
                              INNER JOIN dbo." + customFieldVals.Name + $@" ON s.ID=dbo.{customFieldVals.Name}.ID 
                             ORDER BY " + eqnGroupBy;
            }
            else if (newCol.CustomType.ImitationType.IsNumeric() || newCol.CustomType.ImitationType == typeof(bool))
            {
                // Booleans share this branch with numbers. The raw value is the legend value, and
                // the select returns it both as ValueDescription and as a DECIMAL(8,3) Value,
                // ordered by ValueDescription.
                legendType = LegendFieldType.Discrete;
                format = DRAROVELFieldType.Number;
                charLength = 9;
                intLength = 0;

                string eqn = initializer.Table.Name + "." + newCol.Name;
                string eqnWithTable = initializer.Table.Name + "." + newCol.Name + @" AS ValueDescription, CAST("
                    + initializer.Table.Name + "." + newCol.Name + " AS DECIMAL(8,3)) AS Value";
                string eqnOrderBy = "ValueDescription";

                legendQuery = $@"UPDATE shp SET shp.LegendValue={eqn} FROM RSUser.{RoadsoftTable} shp ";
                legendQuery += $@"INNER JOIN dbo.PMARK_Point s ON shp.ID=s.ID{Environment.NewLine}";
                legendQuery += @"INNER JOIN dbo." + customFieldVals.Name + $@" ON s.ID=dbo.{customFieldVals.Name}.ID{Environment.NewLine}";

                legendSelect = @"SELECT DISTINCT " + eqnWithTable + @" FROM dbo.PMARK_Point s
                              INNER JOIN dbo." + customFieldVals.Name + $@" ON s.ID=dbo.{customFieldVals.Name}.ID 
                             ORDER BY " + eqnOrderBy;
            }
            else if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(newCol.CustomType.ImitationType))
            {
                // Lookup columns join one table further, to the lookup table. The legend value is
                // the lookup ID, the shown text is the lookup's Description, and the list is
                // ordered by that description.
                IEntityDBInitializer lookupInitializer = ((CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol);
                string eqn = lookupInitializer.Table.Name + ".ID";
                string eqnWithTable = lookupInitializer.Table.Name + ".Description AS ValueDescription, "
                    + lookupInitializer.Table.Name + ".ID AS Value";
                string eqnGroupBy = lookupInitializer.Table.Name + ".Description";

                legendType = LegendFieldType.Discrete;
                format = DRAROVELFieldType.Number;
                charLength = 225;
                intLength = 0;

                legendQuery = $@"UPDATE shp SET shp.LegendValue={eqn} FROM RSUser.{RoadsoftTable} shp ";
                legendQuery += $@"INNER JOIN dbo.PMARK_Point s ON shp.ID=s.ID{Environment.NewLine}";
                legendQuery += @"INNER JOIN dbo." + customFieldVals.Name + $@" ON s.ID=dbo.{customFieldVals.Name}.ID{Environment.NewLine}";
                legendQuery += @"INNER JOIN " + lookupInitializer.Table.Schema + "." + lookupInitializer.Table.Name + $@" 
                                    ON {lookupInitializer.Table.Schema}.{lookupInitializer.Table.Name}.ID=dbo.{customFieldVals.Name}.{newCol.Name}{Environment.NewLine}";

                legendSelect = @"SELECT DISTINCT " + eqnWithTable + @" FROM dbo.PMARK_Point s 
                              INNER JOIN dbo." + customFieldVals.Name + $@" ON s.ID=dbo.{customFieldVals.Name}.ID 
                              INNER JOIN " + lookupInitializer.Table.Schema + "." + lookupInitializer.Table.Name + " ON " + lookupInitializer.Table.Schema + "." + lookupInitializer.Table.Name 
                                + $@".ID=dbo.{customFieldVals.Name}.{newCol.Name}
                             ORDER BY " + eqnGroupBy;
            }
            else
            {
                // Any other value type is rejected. String columns never reach this point, because
                // the caller skips them.
                throw new InvalidOperationException("Unexpected column type: " + newCol.CustomType.ImitationType);
            }

            // The column's attribute name becomes the legend field name, and its display name
            // becomes the caption.
            return new RSLegendFieldFlatModel
                (RoadsoftLayerType.PointPavementMarking.ID, columnName, newCol.DisplayName, legendType, legendQuery, legendSelect, format, charLength, intLength);
        }

        /// <summary>
        /// Parses a PointMark column to create the field that will be used to filter the queries for point mark features.
        /// </summary>
        /// <param name="newCol">PointMark field info column.</param>
        /// <param name="customFields">Initializer of the PointMark custom fields table.</param>
        /// <returns>A field to filter point mark features by the given column.</returns>
        private RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField ParsePointMarkFilterField(CustomColumn newCol, EntityDBInitializer customFields)
        {
            string tableName = customFields.Table.Name;
            string displayGroup = "Custom -PointMark";
            // The format comes from the column's database attribute, while the filter type and
            // character length come from its value type.
            FilterFieldFormat format = newCol.Attribute.Type.GetFilterFieldFormat();
            byte charLength;
            FilterFieldType type = newCol.CustomType.ImitationType.GetFilterFieldType(format, out charLength);
            string operators = format.BuildFilterFieldOperators(type);
            // Booleans and lookup values can only be filtered against a fixed list of values.
            bool limitToList = (newCol.CustomType.ImitationType == typeof(bool) || newCol.CustomType.ImitationType.IsLookupValue());
            bool allowMultipleValues = true;
            bool dontCacheRecordSource = true;

            // Booleans accept a single value and use a character length of 2, replacing the length
            // returned by GetFilterFieldType.
            if (newCol.CustomType.ImitationType == typeof(bool))
            {
                allowMultipleValues = false;
                charLength = 2;
            }

            string recordSource;
            string columns = newCol.Name;
            // For lookup columns, the filter points at the lookup table's Description column and
            // uses a lookup record source instead of the custom fields table. The lookup initializer
            // is reached through the add-on that raised the definition change.
            if (newCol.CustomType.Type == CustomFieldTypes.Lookup)
            {
                tableName = ((CustomFieldsDBSet)InstanceData.DBSet.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol).Table.Name;
                columns = "Description";

                format = FilterFieldFormat.VarChar;
                ColumnAttribute valueColumn;
                recordSource = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldLookupRecordSource(newCol,
                    customFields, out valueColumn);
            }
            else
            {
                // Non-lookup columns read their values straight from the custom fields table.
                recordSource = customFields.Table.BuildFilterFieldRecordSource(newCol.Attribute);
            }

            return new RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField(columns, tableName,
                       newCol.DisplayName, type, format, charLength, limitToList, allowMultipleValues,
                       operators, displayGroup, recordSource, dontCacheRecordSource);
        }

        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            //'We don't support saving or undoable edits, but this needs to be here,
            //'to update the dirty flag for the parent point pavement mark.
            if (this._PointMarkDataManager.CurrentPointMark == null) return;
            // This is the only effect a grid edit has in this form.
            this._PointMarkDataManager.CurrentPointMark.IsDirty = true;
        }

        /// <summary>
        /// Disposes designer components, then clears DataManager so the form stops receiving
        /// selection changes. A failure there is traced and swallowed before the base disposal
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (_PointMarkDataManager != null))
            {
                try
                {
                    //'unhook events
                    if (_PointMarkDataManager != null)
                    {
                        DataManager = null;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking _PointMarkDataManager.SelectionChanged: " + ex.ToString(),
                        typeof(CustomFieldsForm).Name);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _DockPanel
            // 
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.Location = new System.Drawing.Point(0, 0);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new System.Drawing.Size(468, 609);
            this._DockPanel.TabIndex = 5;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.2D;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this._SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TreeView;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(468, 609);
            this._SmartPropertyGrid.TabIndex = 6;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.Always;
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            // 
            // CustomFieldsForm
            // 
            this.AutoHidePortion = 0.4D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(468, 609);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._SmartPropertyGrid);
            this.Controls.Add(this._DockPanel);
            this.Icon = global::VELVATEC.Roadsoft.PointPMark.Properties.Resources.point_icon;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "CustomFieldsForm";
            this.Text = CUSTOM_FIELDS;
            this.Shown += new System.EventHandler(this.Form_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        /// <summary>
        /// Filled by PopulateData. Its PropertyChanged handler, wired in InitializeComponent, marks
        /// the current mark dirty.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
    }
}
