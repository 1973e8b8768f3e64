/*
 * Shows the custom field values of the currently selected linear pavement marking in a property
 * grid, and keeps filter and legend metadata rows in step when custom field definitions change.
 * The form subscribes to the data manager's selection event and to three events on the current
 * mark's custom-fields add-on. The Shown event and each selection change repopulate the grid. A
 * definition change rebuilds the model and then repopulates. While a definition is changing, added
 * columns get filter rows inserted and legend fields created, and removed columns have theirs
 * deleted, all inside the transaction carried by the event args.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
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
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.PavementMark.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VisualHint.SmartPropertyGrid;
using static DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    /// <summary>
    /// Dockable panel that binds a property grid to the custom fields of the data manager's current
    /// linear mark and reacts to selection and definition events.
    /// </summary>
    public class CustomFieldsForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Serves as both the category name passed to the model builder and the form's title.
        /// </summary>
        private const string CUSTOM_FIELDS = "Custom Fields";
        /// <summary>
        /// Backing field for DataManager; it only holds a value while the selection event is hooked
        /// to this form.
        /// </summary>
        private LinearMarkDataManager _LinearMarkDataManager;

        /// <summary>
        /// Backing field for InstanceData, which is the add-on of the mark last shown in the grid,
        /// or null before any mark has been shown.
        /// </summary>
        private LinearMarkCustomFieldsAddOn _InstanceData;
        /// <summary>
        /// Grid model built from the add-on type by BuildModel; PopulateData sets its
        /// InstanceProperties for each mark before building the grid from it.
        /// </summary>
        private DynamicPropertyListBase _LocalModel;

        private System.ComponentModel.IContainer components;
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        /// <summary>
        /// The order matters: InitializeComponent must create the grid before it is styled,
        /// DataManager hooks the selection event, and BuildModel must set _LocalModel before any
        /// PopulateData can run. Without full module permission the grid is disabled silently, with
        /// no message box.
        /// </summary>
        public CustomFieldsForm(LinearMarkDataManager linearMarkDataManager)
        {

            InitializeComponent();

            DataManager = linearMarkDataManager;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);


            BuildModel();

            if (!GetWritePermissions(false))
            {
                _SmartPropertyGrid.Enabled = false;
            }

            // Unhooks the add-on events when the form is disposed. Any exception raised while
            // unhooking is ignored, which includes the case where no mark was ever shown and
            // _InstanceData is still null.
            Disposed += (object sender, EventArgs args) =>
            {
                try
                {
                    InstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
                    _InstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
                    _InstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
                }
                catch (Exception)
                {
                }
            };
        }

        /// <summary>
        /// The setter moves the selection subscription from the old manager to the new one.
        /// Assigning the same instance does nothing, and assigning null only unhooks, which is how
        /// Dispose detaches the form.
        /// </summary>
        private LinearMarkDataManager DataManager
        {
            get { return _LinearMarkDataManager; }
            set
            {
                if (_LinearMarkDataManager != value)
                {
                    if (_LinearMarkDataManager != null)
                    {
                        _LinearMarkDataManager.LinearMarkSelectionChanged -= _LinearMarkDataManager_LinearMarkSelectionChanged;
                    }

                    _LinearMarkDataManager = value;

                    if (_LinearMarkDataManager != null)
                    {
                        _LinearMarkDataManager.LinearMarkSelectionChanged += _LinearMarkDataManager_LinearMarkSelectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same swap pattern as DataManager, but for the three add-on events. PopulateData
        /// reassigns it each time a mark is shown, so lookup edits and definition changes are
        /// always handled for the mark currently in the grid.
        /// </summary>
        private LinearMarkCustomFieldsAddOn InstanceData
        {
            get { return _InstanceData; }
            set
            {
                if (_InstanceData != value)
                {
                    if (_InstanceData != null)
                    {
                        InstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
                        _InstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
                        _InstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
                    }

                    _InstanceData = value;

                    if (_InstanceData != null)
                    {
                        InstanceData.EditCustomFieldLookup += InstanceData_CustomFieldLookupEditRequested;
                        _InstanceData.CustomFieldsDefinitionChanged += InstanceData_CustomFieldsDefinitionChanged;
                        _InstanceData.CustomFieldsDefinitionChanging += _InstanceData_CustomFieldsDefinitionChanging;
                    }
                }
            }
        }

        /// <summary>
        /// Added columns are processed first: each one gets a filter row, and a legend field unless
        /// its type is string. Removed columns are then processed the same way for deletion. Every
        /// insert and delete uses e.DBTransaction. An unsupported column type makes
        /// ParseLinearMarkLegendField throw, and that exception leaves this handler.
        /// </summary>
        private void _InstanceData_CustomFieldsDefinitionChanging(object sender, CustomFieldsDefinitionChangingEventArgs e)
        {
            //add legend fields
            var legendFields = new List<RSLegendFieldFlatModel>();
            var filterFields = new List<EntityMirrorFilterField>();
            foreach (CustomColumn newColumn in e.NewColumns)
            {
                // The entity initializer of the custom fields set supplies the custom table that
                // the filter row points at.
                EntityMirrorFilterField filterFieldToAdd = ParseLinearMarkFilterField(newColumn, (EntityDBInitializer)e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer);
                filterFields.Add(filterFieldToAdd);

                // String columns can be filtered but have no legend entry, so they are skipped
                // before ParseLinearMarkLegendField, which has no branch for them.
                if (newColumn.CustomType.ImitationType != typeof(string))
                {
                    RSLegendFieldFlatModel legendField = ParseLinearMarkLegendField(newColumn, e);
                    legendFields.Add(legendField);
                }
            }

            CreateLinearMarkFilterFields(filterFields, e.DBTransaction);
            RoadsoftDBSetFilterLegendLabelExtensions.CreateLegendFields(CoreUtils.GlobalUserInfo.ConnectionInfo, legendFields, RoadsoftLayerType.LinearPavementMarking, e.DBTransaction);

            //remove filter and legend fields
            var deleteLegendFields = new List<RSLegendFieldFlatModel>();
            var deletedFilterFields = new List<EntityMirrorFilterField>();

            // The delete side rebuilds each field exactly as the insert side did, because
            // DeleteLinearMarkFilterFields matches rows by their stored values.
            foreach (CustomColumn columnToRemove in e.RemovedColumns)
            {
                EntityMirrorFilterField filterFieldToRemove = ParseLinearMarkFilterField(columnToRemove, (EntityDBInitializer)e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer);
                deletedFilterFields.Add(filterFieldToRemove);

                if (columnToRemove.CustomType.ImitationType != typeof(string))
                {
                    RSLegendFieldFlatModel legendField = ParseLinearMarkLegendField(columnToRemove, e);
                    deleteLegendFields.Add(legendField);
                }
            }

            DeleteLinearMarkFilterFields(deletedFilterFields, e.DBTransaction);
            RoadsoftDBSetFilterLegendLabelExtensions.DeleteLegendFieldsByProperties(RoadsoftLayerType.LinearPavementMarking.ID, deleteLegendFields, e.DBTransaction);
        }

        /// <summary>
        /// Both steps are needed and in this order: BuildModel replaces _LocalModel so it reflects
        /// the new columns, and PopulateData then gives the fresh model its instance properties and
        /// rebuilds the grid.
        /// </summary>
        private void InstanceData_CustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs e)
        {
            BuildModel();
            PopulateData();
        }

        /// <summary>
        /// Checks permission with a visible warning before opening the lookup editor. Exceptions
        /// from the editor, including a failed cast of e.Lookup, are shown to the user instead of
        /// being raised.
        /// </summary>
        private void InstanceData_CustomFieldLookupEditRequested(object sender, CustomFieldForeignEntityEditEventArgs e)
        {
            try
            {
                if (!GetWritePermissions(true))
                {
                    return;
                }

                EnhancedLookupTableEditForm.EditLookup((IEnhancedLookup<EnhancedLookupValue>)e.Lookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.LinearPavementMarking]);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void _LinearMarkDataManager_LinearMarkSelectionChanged(object sender, EventArgs e)
        {
            PopulateData();
        }

        private void Form_Shown(object sender, System.EventArgs e)
        {
            PopulateData();
        }

        /// <summary>
        /// Grants write access only when the module permission equals AllPermissions exactly; any
        /// smaller permission set counts as read-only. showMessage decides whether the denial is
        /// announced or kept silent, as it is in the constructor.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            if ((CoreUtils.GlobalUserInfo[RoadsoftModuleType.LinearPavementMarking]) != ModulePermissions.AllPermissions)
            {
                if (showMessage)
                {
                    MessageBox.Show("You do not have write permissions for the Linear Pavement Marking Layer", "Permission Denied.",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Clearing the grid first means that when no mark is selected the grid is left empty
        /// rather than showing the previous mark's values.
        /// </summary>
        private void PopulateData()
        {
            _SmartPropertyGrid.Clear();

            if (DataManager.CurrentLinearMark == null)
            {
                return;
            }


            try
            {
                // The model's instance properties must be set before BuildFromModel, and
                // InstanceData is reassigned so that the add-on event handlers move to the newly
                // shown mark.
                _LocalModel.InstanceProperties = ((IInstanceDataEntity)_LinearMarkDataManager.CurrentLinearMark.CustomFields).CustomData.CustomFields;
                InstanceData = _LinearMarkDataManager.CurrentLinearMark.CustomFields;

                _SmartPropertyGrid.BuildFromModel((PropertyListBase)_LocalModel, _LinearMarkDataManager.CurrentLinearMark.CustomFields);

                // Columns are unlocked only long enough to fit the label column to the new labels,
                // then locked again.
                _SmartPropertyGrid.ColumnsLock = false;
                _SmartPropertyGrid.AdjustLabelColumn();
                _SmartPropertyGrid.ColumnsLock = true;
            }
            catch (Exception ex)
            {
                // Errors are shown with this form as owner and leave the grid partly or fully
                // cleared.
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void BuildModel()
        {
            // Builds the model from the add-on type rather than from an instance; per-mark values
            // are attached later in PopulateData.
            _LocalModel = typeof(LinearMarkCustomFieldsAddOn).BuildModelForView(true, "", CUSTOM_FIELDS);
        }

        /// <summary>
        /// A row is deleted only when name, table, description and type all match, so a row that
        /// differs in any one of these is kept.
        /// </summary>
        private void DeleteLinearMarkFilterFields(List<EntityMirrorFilterField> deleteFields, DbTransaction transaction)
        {
            string deleteSql = @"DELETE FROM [dbo].[zlkFILTERFields_LinearMark] 
                           WHERE FieldName=@FieldName AND FieldTable=@FieldTable AND FieldDescription=@FieldDescription AND FieldType=@FieldType";

            foreach (EntityMirrorFilterField field in deleteFields)
            {
                DAL.Inline.ExecuteNonQuery(transaction, deleteSql, "@FieldName", field.Name, "@FieldTable", field.Table,
                    "@FieldDescription", field.Description, "@FieldType", field.Type);
            }
        }


        private void CreateLinearMarkFilterFields(List<EntityMirrorFilterField> filterFields, DbTransaction transaction)
        {
            var insertSql = @"
            INSERT INTO [dbo].[zlkFILTERFields_LinearMark]
                       ([ID],[FieldName],[FieldTable],[FieldDescription],[FieldType],[FieldFormat],[Columns],[LimitToList],[AllowMultValues],[Operators]
                       ,[DisplayGroup],[RecordSource],[DontCacheRecordsource])
                 VALUES (@ID, @FieldName, @FieldTable, @FieldDescription, @FieldType, @FieldFormat, @Columns, @LimitToList, @AllowMultValues, @Operators, @DisplayGroup
                       ,@RecordSource, @DontCacheRecordsource)";

            // IDs are assigned by reading MAX(ID) once inside the transaction and counting up from
            // there. For example, if MAX(ID) is 41 and there are three fields, the new rows get
            // 42, 43 and 44.
            var id = (int)Convert.ChangeType(DAL.Inline.GetScalar(transaction, "SELECT MAX(ID) FROM [dbo].[zlkFILTERFields_LinearMark]"), typeof(int)) + 1;


            foreach (EntityMirrorFilterField field in filterFields)
            {
                DAL.Inline.ExecuteNonQuery(transaction,
                    insertSql,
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
                    "@RecordSource", field.LookupSource,
                    "@DontCacheRecordsource", field.DontCacheRecordSource);

                id++;
            }
        }


        /// <summary>
        /// Builds the legend definition for one column, where gisUpdateSql copies a legend value
        /// into the RSUser.TTK_PMarkL_FEA shape rows by joining them on ID through LMARK_Linear and
        /// the custom table. legendSQL lists the distinct values. A DateTime column uses its year,
        /// for example YEAR(T.Installed) for column Installed on table T. A numeric or bool column
        /// uses its raw value, with a DECIMAL(8,3) copy as Value. A LookupValue column joins the
        /// lookup table and uses its ID, with Description as the label. Any other type throws
        /// NotSupportedException.
        /// </summary>
        private RSLegendFieldFlatModel ParseLinearMarkLegendField(CustomColumn newCol, CustomFieldsDefinitionChangingEventArgs e)
        {
            var customFields = (EntityDBInitializer)e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer;

            var customFieldTable = customFields.Table;
            var lbl = newCol.Attribute.Name;
            var tbl = "TTK_PMarkL_FEA";
            LegendFieldType legendType;
            DRAROVELFieldType fieldType;
            int fldType;
            int fldPrec;
            string gisUpdateSql;
            string legendSQL;


            // Dates are grouped by year, so every mark installed in the same year shares one
            // legend entry.
            if (newCol.CustomType.ImitationType == typeof(DateTime))
            {
                legendType = LegendFieldType.Unique;
                fieldType = DRAROVELFieldType.ftString;
                fldType = 9;
                fldPrec = 0;

                string gisDateValue = $"YEAR({customFields.Table.Name}.{newCol.Name})";
                string distinctDateValue = $"YEAR({customFields.Table.Name}.{newCol.Name}) AS Value";
                string orderBy = $"YEAR({customFields.Table.Name}.{newCol.Name})";

                gisUpdateSql = $"UPDATE shp SET shp.LegendValue={gisDateValue} FROM RSUser.{tbl} shp {Environment.NewLine}";
                gisUpdateSql += $"INNER JOIN dbo.LMARK_Linear s ON shp.ID=s.ID{Environment.NewLine}";
                gisUpdateSql += $"INNER JOIN dbo.{customFieldTable.Name} ON s.ID=dbo.{customFieldTable.Name}.ID{Environment.NewLine}";

                legendSQL = $@"SELECT DISTINCT {distinctDateValue} FROM dbo.LMARK_Linear s
                              INNER JOIN dbo.{customFieldTable.Name} ON s.ID=dbo.{customFieldTable.Name}.ID 
                             ORDER BY {orderBy}";
            }
            else if (newCol.CustomType.ImitationType.IsNumeric() || newCol.CustomType.ImitationType == typeof(bool))
            {
                legendType = LegendFieldType.Unique;
                fieldType = DRAROVELFieldType.ftNumber;
                fldType = 9;
                fldPrec = 0;

                string gisColumnValue = $"{customFields.Table.Name}.{newCol.Name}";
                string distinctColumnValue = $"{customFields.Table.Name}.{newCol.Name} AS ValueDescription, CAST({customFields.Table.Name}.{newCol.Name} AS DECIMAL(8,3)) AS Value";
                string orderBy = $"ValueDescription";

                gisUpdateSql = $"UPDATE shp SET shp.LegendValue={gisColumnValue} FROM RSUser.{tbl} shp ";
                gisUpdateSql += $"INNER JOIN dbo.LMARK_Linear s ON shp.ID=s.ID{Environment.NewLine}";
                gisUpdateSql += $"INNER JOIN dbo.{customFieldTable.Name} ON s.ID=dbo.{customFieldTable.Name}.ID{Environment.NewLine}";

                legendSQL = $@"SELECT DISTINCT {distinctColumnValue} FROM dbo.LMARK_Linear s
                              INNER JOIN dbo.{customFieldTable.Name} ON s.ID=dbo.{customFieldTable.Name}.ID 
                             ORDER BY {orderBy}";
            }
            else if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(newCol.CustomType.ImitationType))
            {
                // The lookup initializer for this column gives the lookup table's schema and name,
                // which are used for the extra join and the description text.
                IEntityDBInitializer lookup = ((CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol);

                var bindingPath = $"{lookup.Table.Name}.ID";
                var distinctValues = $"{lookup.Table.Name}.Description AS ValueDescription, {lookup.Table.Name}.ID AS Value";
                var orderBy = $"{lookup.Table.Name}.Description";

                legendType = LegendFieldType.Unique;
                fieldType = DRAROVELFieldType.ftNumber;
                fldType = 225;
                fldPrec = 0;
                gisUpdateSql = $"UPDATE shp SET shp.LegendValue={bindingPath} FROM RSUser.{tbl} shp ";
                gisUpdateSql += $"INNER JOIN dbo.LMARK_Linear s ON shp.ID=s.ID{Environment.NewLine}";
                gisUpdateSql += $"INNER JOIN dbo.{customFieldTable.Name} ON s.ID=dbo.{customFieldTable.Name}.ID{Environment.NewLine}";
                gisUpdateSql += $@"INNER JOIN {lookup.Table.Schema}.{lookup.Table.Name} 
                                    ON {lookup.Table.Schema}.{lookup.Table.Name}.ID=dbo.{customFieldTable.Name}.{newCol.Name}{Environment.NewLine}";

                legendSQL = $@"SELECT DISTINCT {distinctValues} FROM dbo.LMARK_Linear s 
                              INNER JOIN dbo.{customFieldTable.Name} ON s.ID=dbo.{customFieldTable.Name}.ID 
                              INNER JOIN {lookup.Table.Schema}.{lookup.Table.Name} ON {lookup.Table.Schema}.{lookup.Table.Name}.ID=dbo.{customFieldTable.Name}.{newCol.Name}
                             ORDER BY {orderBy}";
            }
            else
            {
                throw new NotSupportedException();
            }


            var legendField = new RSLegendFieldFlatModel(RoadsoftLayerType.LinearPavementMarking.ID, lbl, newCol.DisplayName, legendType, gisUpdateSql, legendSQL, fieldType, fldType, fldPrec);
            return legendField;
        }

        /// <summary>
        /// Builds the filter row for one column. Format, type and precision come from the shared
        /// extension helpers. Bool and lookup columns are limited to the value list, and bool
        /// columns also disallow multiple values and use precision 2. A ForiegnEntity column is
        /// redirected to the lookup table's Description column with a lookup-list format, and this
        /// path reads DataManager.CurrentLinearMark, so a current mark must be selected.
        /// </summary>
        private EntityMirrorFilterField ParseLinearMarkFilterField(CustomColumn newCol, EntityDBInitializer customFields)
        {
            string Tbl = customFields.Table.Name;
            string CatLbl = "Custom -LinearMark";
            FilterFieldFormat fieldFormat = RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldFormat(newCol.Attribute.Type);

            byte prc;
            FilterFieldType fieldType = RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldType(newCol.CustomType.ImitationType, fieldFormat, out prc);
            var filterOperators = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldOperators(fieldFormat, fieldType);

            var limitToList = newCol.CustomType.ImitationType == typeof(bool) || CrudHelper.IsLookupValue(newCol.CustomType.ImitationType);
            var allowMultipleValues = true;
            var dontCache = true;
            if (newCol.CustomType.ImitationType == typeof(bool))
            {
                allowMultipleValues = false;
                prc = 2;
            }


            string lbl;
            string recordSource;

            lbl = newCol.Name;
            // For a foreign entity the filter targets the lookup table instead of the custom
            // table, and its record source is built from the lookup.
            if (newCol.CustomType.Type == CustomFieldTypes.ForiegnEntity)
            {
                Tbl = ((EntityDBInitializer)((CustomFieldsDBSet)DataManager.CurrentLinearMark.CustomFields.DBSet
                    .CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol)).Table.Name;
                lbl = "Description";
                fieldFormat = FilterFieldFormat.ffLookupList;

                ColumnAttribute value;
                recordSource = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldLookupRecordSource(newCol, customFields, out value);
            }
            else
            {
                // For every other column type the record source is built from the custom table and
                // the column's attribute.
                recordSource = customFields.Table.BuildFilterFieldRecordSource(newCol.Attribute);
            }

            var filterField = new EntityMirrorFilterField(lbl, Tbl, newCol.DisplayName, fieldType, fieldFormat, prc, limitToList, allowMultipleValues, filterOperators, CatLbl, recordSource, dontCache);

            return filterField;
        }

        private void _SmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The designer components are disposed first. Setting DataManager to null then unhooks the
        /// selection event so the manager no longer holds this form. Any exception from that step
        /// is traced rather than thrown, so base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_LinearMarkDataManager != null)
                {
                    try
                    {
                        if (_LinearMarkDataManager != null)
                        {
                            this.DataManager = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(string.Concat("Swallowed exception (", ex.GetType().Name, ") unhooking _LinearMarkDataManager.SelectionChanged: ", ex.ToString()), typeof(CustomFieldsForm).Name);
                    }
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both the grid and the dock panel fill the client area. Form_Shown is hooked here, so the
        /// first population happens when the form is first shown and not in the constructor.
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
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(468, 609);
            this._SmartPropertyGrid.TabIndex = 6;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            // 
            // CustomFieldsForm
            // 
            this.AllowEndUserDocking = false;
            this.AutoHidePortion = 0.4D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(468, 609);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._SmartPropertyGrid);
            this.Controls.Add(this._DockPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomFieldsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = CUSTOM_FIELDS;
            this.Shown += new System.EventHandler(this.Form_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
