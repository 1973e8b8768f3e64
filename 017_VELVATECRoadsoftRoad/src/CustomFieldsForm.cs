/*
 * Shows the custom field values of the road data manager's current segment in a docked, editable
 * property grid, and keeps the road filter and legend tables in step when custom field definitions
 * change. The constructor builds a view model from the custom fields add-on type, disables the
 * grid without write permission and subscribes to the data manager. A segment change, an undo or
 * the form being shown reloads the grid through PopulateData, which also moves the InstanceData
 * subscriptions to the current segment's custom fields. Just before definitions change, added and
 * removed columns become filter rows and legend fields that are written or deleted inside the
 * event's transaction; afterwards the model is rebuilt and the grid reloaded.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
	/// <summary>
	/// Dockable form whose only editor is the property grid; its state is the data manager, the
	/// add-on last shown and the view model the grid is built from.
	/// </summary>
	public class CustomFieldsForm : VELVATEC.Roadsoft.Shared.RSLDCBaseDockableForm
	{
		/// <summary>
		/// Used both as the category name handed to BuildModelForView and as the form's title text.
		/// </summary>
		private const string CUSTOM_FIELDS = "Custom Fields";
			
		/// <summary>
		/// Assigned only through DataManager so that its event subscriptions always follow the
		/// current manager.
		/// </summary>
		private RoadDataManager _RoadDataManager;
		/// <summary>
		/// Custom fields add-on of the segment last shown; assigned only through InstanceData so
		/// its three events are moved along with it.
		/// </summary>
		private VELVATEC.Roadsoft.Road.OM.RoadCustomFieldsAddOn _InstanceData;
		/// <summary>
		/// View model made by BuildModel; PopulateData replaces its InstanceProperties for each
		/// segment before the grid is built from it.
		/// </summary>
		private DALRINOR.Common.PCL.DynamicPropertyListBase _LocalModel;

		private System.ComponentModel.IContainer components;
		private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

		#region General Code

		/// <summary>
		/// The order matters: controls must exist before the grid style is set, and the model must
		/// exist before any PopulateData, which writes into _LocalModel. The first load happens on
		/// Shown, not here.
		/// </summary>
		public CustomFieldsForm(RoadDataManager RoadDataManager)
		{
			InitializeComponent();

			// Going through the property subscribes to CurrentSegmentChanged and
			// SegmentChangesUndone on the manager.
			DataManager = RoadDataManager;

            // Setup SmartPropertyGrid
            this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            // Built once here and again after each definition change; PopulateData would throw on
            // a null model without it.
            this.BuildModel();

            //In derived classes permissions should be set before populating data.
            if (!this.GetWritePermissions(false))
			{
				// Permission is checked with false so no message box appears during construction;
				// a disabled grid blocks all edits.
				_SmartPropertyGrid.Enabled = false;
			}

            // Detaches the add-on's events when the form is disposed; the manager's events are
            // detached in the Dispose override instead. Any failure is swallowed so disposal
            // carries on.
            this.Disposed += (sender, args) =>
            {
                try
                {
                    if (this.InstanceData != null)
                    {
						this.InstanceData.EditCustomFieldLookup -= this.InstanceData_CustomFieldLookupEditRequested;
						this.InstanceData.CustomFieldsDefinitionChanged -= this.InstanceData_CustomFieldsDefinitionChanged;
                        this.InstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
                    }
                }
                catch (Exception exc)
                {
                    //Swallow
                }
            };
		}

		/// <summary>
		/// The setter moves both event subscriptions from the old manager to the new one. Assigning
		/// the same value does nothing, so handlers are never attached twice; assigning null only
		/// detaches, which Dispose relies on.
		/// </summary>
		private RoadDataManager DataManager
		{
			get { return _RoadDataManager; }
			set
			{
				if (_RoadDataManager != value)
				{
					if (_RoadDataManager != null)
					{
						_RoadDataManager.CurrentSegmentChanged -= _RoadDataManager_CurrentSegmentChanged;
                        _RoadDataManager.SegmentChangesUndone -= _RoadDataManager_SegmentChangesUndone;
					}
					_RoadDataManager = value;
					if (_RoadDataManager != null)
					{
						_RoadDataManager.CurrentSegmentChanged += _RoadDataManager_CurrentSegmentChanged;
                        _RoadDataManager.SegmentChangesUndone += _RoadDataManager_SegmentChangesUndone;
					}
				}
			}
		}

        /// <summary>
        /// Same pattern as DataManager for three events. PopulateData assigns it on every reload,
        /// so only the add-on of the segment on display reports into this form.
        /// </summary>
        private VELVATEC.Roadsoft.Road.OM.RoadCustomFieldsAddOn InstanceData
        {
            get { return _InstanceData; }
            set
            {
                if (this._InstanceData != value)
                {
                    if (this._InstanceData != null)
                    {
                        this._InstanceData.EditCustomFieldLookup -= this.InstanceData_CustomFieldLookupEditRequested;
                        this._InstanceData.CustomFieldsDefinitionChanged -= this.InstanceData_CustomFieldsDefinitionChanged;
                        this._InstanceData.CustomFieldsDefinitionChanging -= this._InstanceData_CustomFieldsDefinitionChanging;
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
        /// Raised before the definition change is applied, with the database transaction carried in
        /// e. Added columns are parsed into filter rows and legend fields and inserted; removed
        /// columns are parsed the same way and deleted. Every write passes e.DBTransaction, so all
        /// of them are part of the definition change's transaction.
        /// </summary>
        private void _InstanceData_CustomFieldsDefinitionChanging(object sender, DALRINOR.Common.DB.PCL.CustomFields.CustomFieldsDefinitionChangingEventArgs e)
        {
            //Determine which fields need to be added or deleted
            List<DALRINOR.Roadsoft.Shared.PCL.RSLegendFieldFlatModel> rsLegendFields = new List<DALRINOR.Roadsoft.Shared.PCL.RSLegendFieldFlatModel>();
            List<DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> roadEntityMirrorFields = new List<DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();

            //Update filter and legend fields with new additions
            foreach (DALRINOR.Entity.Storage.CustomColumn newCol in e.NewColumns)
            {
                //Determine and parse EntityMirror Road Filter field properties
                DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField entityMirrorFilterField = this.ParseRoadFilterField(newCol, ((DALRINOR.Entity.Storage.EntityDBInitializer)(((DALRINOR.Common.DB.PCL.IDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer)));
                roadEntityMirrorFields.Add(entityMirrorFilterField);

                //Determine and parse Legend Field properties (string "segment Filter" custom fields are not included as legend fields, only "Label Filter" custom fields)
				if (newCol.CustomType.ImitationType != typeof(string))
				{
					// ParseRoadLegendField throws NotImplementedException for any other type; the
					// exception leaves the handler before any row for the added columns is
					// inserted.
					DALRINOR.Roadsoft.Shared.PCL.RSLegendFieldFlatModel rsLegendField = ParseRoadLegendField(newCol, e);
					rsLegendFields.Add(rsLegendField);
				}
            }

            //Create New Road Filter Fields and Legend Field(s)
            this.CreateRoadFilterFields(roadEntityMirrorFields, e.DBTransaction);  
            // Legend fields are created for the road layer through the global connection info, in
            // the same transaction as the filter rows.
            DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.CreateLegendFields((DALRINOR.Common.DB.PCL.IDBConnectionProvider)(object)VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, rsLegendFields, DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road, e.DBTransaction);

            //Determine  Road Filter fields to be deleted
            List<DALRINOR.Roadsoft.Shared.PCL.RSLegendFieldFlatModel> rsLegendFieldsToDelete = new List<DALRINOR.Roadsoft.Shared.PCL.RSLegendFieldFlatModel>();
            List<DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> roadEntityMirrorFieldsToDelete = new List<DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
            // Rows to delete are rebuilt by the same parsing used at creation, so a match depends
            // on these calls producing the same name, table, description and type as when the row
            // was inserted.
            foreach (DALRINOR.Entity.Storage.CustomColumn rcol in e.RemovedColumns)
            {
                //Determine and parse EntityMirror Road Filter field properties
                DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField entityMirrorFilterField = this.ParseRoadFilterField(rcol, ((DALRINOR.Entity.Storage.EntityDBInitializer)(((DALRINOR.Common.DB.PCL.IDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer)));
                roadEntityMirrorFieldsToDelete.Add(entityMirrorFilterField);

                //Determine and parse Legend Field properties (string "segment Filter" custom fields are not included as legend fields, only "Label Filter" custom fields)
                if (rcol.CustomType.ImitationType != typeof(string))
                {
                    DALRINOR.Roadsoft.Shared.PCL.RSLegendFieldFlatModel rsLegendField = ParseRoadLegendField(rcol, e);
                    rsLegendFieldsToDelete.Add(rsLegendField);
                }
            }

            //Delete Road Filter Fields and Legend Field(s)
            this.DeleteRoadFilterFields(roadEntityMirrorFieldsToDelete, e.DBTransaction);  
            // Legend fields are removed by matching their properties under the road layer's ID.
            DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.DeleteLegendFieldsByProperties(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road.ID, rsLegendFieldsToDelete, e.DBTransaction);
        }

        /// <summary>
        /// The model is rebuilt first so the reload binds the grid to the new set of fields.
        /// </summary>
        void InstanceData_CustomFieldsDefinitionChanged(object sender, DALRINOR.Common.DB.PCL.CustomFields.CustomFieldsDefinitionChangedEventArgs e)
        {
            this.BuildModel();
            this.PopulateData();
		}

		/// <summary>
		/// Asks again for write permission, this time with a message, because a lookup edit can be
		/// requested even though the grid's state was set only at construction. Errors are shown to
		/// the user and not passed back to the code that raised the event.
		/// </summary>
		void InstanceData_CustomFieldLookupEditRequested(object sender, DALRINOR.Common.DB.PCL.CustomFields.CustomFieldForeignEntityEditEventArgs e)
		{
			try
			{
				if (!this.GetWritePermissions(true))
				{
					return;
				}

				// The road module's permission value is passed to the lookup editor together with
				// the lookup itself.
				VELVATEC.Roadsoft.Shared.Forms.EnhancedLookupTableEditForm.EditLookup((DALRINOR.Common.DB.PCL.IEnhancedLookup<DALRINOR.Common.DB.PCL.EnhancedLookupValue>)(object)e.Lookup, VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road]);				
			}
			catch (Exception exc)
			{
				DALRINOR.Common.Utils.CommonUtils.DisplayException(exc);
			}
		}


		/// <summary>
		/// A new current segment, an undone change and the form being shown each reload the grid
		/// from the current segment.
		/// </summary>
		void _RoadDataManager_CurrentSegmentChanged(VELVATEC.Roadsoft.Road.OM.Segment previousSegment) { this.PopulateData(); }
        void _RoadDataManager_SegmentChangesUndone(object sender, EventArgs e) { this.PopulateData(); }
		void Form_Shown(object sender, EventArgs e)
		{
			this.PopulateData();
		}
		/// <summary>
		/// Returns true only when the road module's permission equals WriteLock; any other value
		/// returns false, after a warning box when showMessage is true.
		/// </summary>
		private bool GetWritePermissions(bool showMessage)
		{
			if (VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road] != DALRINOR.Roadsoft.Shared.PCL.ModulePermissions.WriteLock)
			{
				if (showMessage) System.Windows.Forms.MessageBox.Show("You do not have write permissions for the Road Layer", "Permission Denied.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}

		#endregion

		/// <summary>
		/// With no current segment this returns at once and the grid keeps whatever it showed
		/// before.
		/// </summary>
		private void PopulateData()
		{
			if (this.DataManager.CurrentSegment == null) { return; }

			try
			{
				// Clearing first keeps rows of the previous segment's fields out of the new build.
				this._SmartPropertyGrid.Clear();

				// The cast exposes CustomData; the model must carry this segment's field list
				// before BuildFromModel reads it.
				_LocalModel.InstanceProperties = ((DALRINOR.Common.DB.PCL.IInstanceDataEntity)this._RoadDataManager.CurrentSegment.CustomFields).CustomData.CustomFields;

				// Moves the add-on subscriptions to this segment, so lookup edits and definition
				// changes from it reach this form.
				this.InstanceData = this._RoadDataManager.CurrentSegment.CustomFields;

				// The segment's add-on is the object the grid reads and edits.
				this._SmartPropertyGrid.BuildFromModel(this._LocalModel, this._RoadDataManager.CurrentSegment.CustomFields, true);
				// Columns are unlocked only while the label column is sized to its content, then
				// locked again.
				this._SmartPropertyGrid.ColumnsLock = false;
				this._SmartPropertyGrid.AdjustLabelColumn();
				this._SmartPropertyGrid.ColumnsLock = true;

			}
			catch (System.Exception exc)
			{
				// Errors are shown with this form as owner and not rethrown, so a failed load
				// leaves the grid cleared or partly built.
				DALRINOR.Common.Utils.CommonUtils.DisplayException(exc, this);
			}
		}

		private void BuildModel()
		{
			// The model is built from the add-on type itself, not from an instance, with
			// CUSTOM_FIELDS as the category.
			_LocalModel = DALRINOR.Common.PCL.CommonPCLTypeExtensions.BuildModelForView(typeof(VELVATEC.Roadsoft.Road.OM.RoadCustomFieldsAddOn), true, "", CUSTOM_FIELDS);
        }

        /// <summary>
        /// Issues one parameterized DELETE per field, matching all four of name, table, description
        /// and type; a row that differs in any one of them stays. An empty list runs no statement.
        /// </summary>
        private void DeleteRoadFilterFields(List<DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> deleteFields, System.Data.Common.DbTransaction transaction)
        {
            string sqlDelete = @"DELETE FROM [dbo].[zlkFILTERFields_Road] 
                           WHERE FieldName=@FieldName AND FieldTable=@FieldTable AND FieldDescription=@FieldDescription AND FieldType=@FieldType";

            foreach (DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField field in deleteFields)
            {
                DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(transaction, sqlDelete,
                            "@FieldName", field.Name,
                            "@FieldTable", field.Table,
                            "@FieldDescription", field.Description,
                            "@FieldType", field.Type);
            }
        }

        /// <summary>
        /// Reads the largest ID once inside the transaction and gives the fields consecutive IDs
        /// after it. Example: with a maximum of 40, three fields are inserted as 41, 42 and 43.
        /// </summary>
        private void CreateRoadFilterFields(List<DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> filterFields, System.Data.Common.DbTransaction transaction)
        {
            //look up the next ID rather than utilizing SCOPE_IDENTITY() so as to not break compatibility with Roadbase
            string sqlInsert1 = @"
            INSERT INTO [dbo].[zlkFILTERFields_Road]
                       ([ID],[FieldName],[FieldTable],[FieldDescription],[FieldType],[FieldFormat],[Columns],[LimitToList],[AllowMultValues],[Operators]
                       ,[DisplayGroup],[RecordSource],[DontCacheRecordsource])
                 VALUES (@ID, @FieldName, @FieldTable, @FieldDescription, @FieldType, @FieldFormat, @Columns, @LimitToList, @AllowMultValues, @Operators, @DisplayGroup
                       ,@RecordSource, @DontCacheRecordsource)";

            // The scalar's database type is converted to int before the increment.
            int ID = (int)(System.Convert.ChangeType(DALRINOR.Common.DB.PCL.DALUtils.Inline.GetScalar(transaction, "SELECT MAX(ID) FROM [dbo].[zlkFILTERFields_Road]"), typeof(int)));
            ID = ID + 1;
            foreach (DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField filterField in filterFields)
            {
                DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(transaction, sqlInsert1,
                                            "@ID", ID,
                                            "@FieldName", filterField.Name,
                                            "@FieldTable", filterField.Table,
                                            "@FieldDescription", filterField.Description,
                                            "@FieldType", filterField.Type,
                                            "@FieldFormat", filterField.Format,
                                            "@Columns", filterField.Columns,
                                            "@LimitToList", filterField.LimitToList,
                                            "@AllowMultValues", filterField.AllowMultipleValues,
                                            "@Operators", filterField.OperatorsString,
                                            "@DisplayGroup", filterField.DisplayGroup,
                                            "@RecordSource", filterField.LookupSource,
                                            "@DontCacheRecordsource", filterField.DontCacheRecordSource);
                ID++;
            }
        }

        /// <summary>
        /// Builds a legend field for one column. LegendSourceFields is an UPDATE that sets
        /// LegendValue on the TTK_RptSeg_FEA rows joined through ROAD_Segment to the custom table,
        /// and LegendValueSql selects the distinct values for the value list. The branch depends on
        /// the column's imitation type, and table and column names are joined straight into the SQL
        /// text.
        /// </summary>
        private DALRINOR.Roadsoft.Shared.PCL.RSLegendFieldFlatModel ParseRoadLegendField(DALRINOR.Entity.Storage.CustomColumn newCol, DALRINOR.Common.DB.PCL.CustomFields.CustomFieldsDefinitionChangingEventArgs e)
        {
            DALRINOR.Entity.Storage.EntityDBInitializer roadCustom = (DALRINOR.Entity.Storage.EntityDBInitializer)(((DALRINOR.Common.DB.PCL.IDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer);
            DALRINOR.Common.DB.PCL.TableAttribute roadCustomTable = roadCustom.Table;
            string FieldName = newCol.Attribute.Name;
            string LegendTable = "TTK_RptSeg_FEA";

            DALRINOR.MapComponent.LegendFieldType LegendFieldType;
            DALRINOR.Roadsoft.Shared.PCL.DRAROVELFieldType FieldType;
            int FieldLength;
            int AslType;
            string LegendValueSql;
            string LegendSourceFields;
            // Dates are grouped by year. Example: for custom table RoadCustom and column
            // InstallDate, LegendValue is YEAR(RoadCustom.InstallDate) and the value list selects
            // DISTINCT YEAR(RoadCustom.InstallDate) AS Value ordered by the same expression.
            if (newCol.CustomType.ImitationType == typeof(System.DateTime))
            {
                LegendFieldType = DALRINOR.MapComponent.LegendFieldType.VALUE_LIST;
                FieldType = DALRINOR.Roadsoft.Shared.PCL.DRAROVELFieldType.DateTime;
                FieldLength = 9;
                AslType = 0;
                string LegendSourceExpression = "YEAR(" + roadCustomTable.Name + "." + newCol.Name + ")";
                string LegendValuesSourceExpression = "YEAR(" + roadCustomTable.Name + "." + newCol.Name + ") AS Value";
                string ValueListOrderByExpression = "YEAR(" + roadCustomTable.Name + "." + newCol.Name + ")";

                LegendSourceFields = "UPDATE shp SET shp.LegendValue=" + LegendSourceExpression + " FROM RSUser." + LegendTable + " shp " + System.Environment.NewLine;
                LegendSourceFields = LegendSourceFields + "INNER JOIN dbo.ROAD_Segment s ON shp.ID=s.ID" + System.Environment.NewLine;
                LegendSourceFields = LegendSourceFields + "INNER JOIN dbo." + roadCustomTable.Name + " ON s.ID=dbo." + roadCustomTable.Name + ".ID" + System.Environment.NewLine;

                LegendValueSql = @"SELECT DISTINCT " + LegendValuesSourceExpression + @" FROM dbo.ROAD_Segment s
                              INNER JOIN dbo." + roadCustomTable.Name + @" ON s.ID=dbo." + roadCustomTable.Name + @".ID 
                             ORDER BY " + ValueListOrderByExpression;
            }
            else if (DALRINOR.Common.Extensions.PCL.ObjectExtensions.IsNumeric(newCol.CustomType.ImitationType) || newCol.CustomType.ImitationType == typeof(bool))
            {
                LegendFieldType = DALRINOR.MapComponent.LegendFieldType.VALUE_LIST;
                FieldType = DALRINOR.Roadsoft.Shared.PCL.DRAROVELFieldType.Number;
                FieldLength = 9;
                AslType = 0;
                string LegendSourceExpression = roadCustomTable.Name + "." + newCol.Name;
                string LegendValuesSourceExpression = roadCustomTable.Name + "." + newCol.Name + " AS ValueDescription, CAST(" + roadCustomTable.Name + "." + newCol.Name + " AS DECIMAL(8,3)) AS Value";
                string ValueListOrderByExpression = "ValueDescription";

                LegendSourceFields = "UPDATE shp SET shp.LegendValue=" + LegendSourceExpression + " FROM RSUser." + LegendTable + " shp ";
                LegendSourceFields = LegendSourceFields + "INNER JOIN dbo.ROAD_Segment s ON shp.ID=s.ID" + System.Environment.NewLine;
                LegendSourceFields = LegendSourceFields + "INNER JOIN dbo." + roadCustomTable.Name + " ON s.ID=dbo." + roadCustomTable.Name + ".ID" + System.Environment.NewLine;

                LegendValueSql = @"SELECT DISTINCT " + LegendValuesSourceExpression + @" FROM dbo.ROAD_Segment s
                              INNER JOIN dbo." + roadCustomTable.Name + @" ON s.ID=dbo." + roadCustomTable.Name + @".ID 
                             ORDER BY " + ValueListOrderByExpression;
            }
            else if (typeof(DALRINOR.Common.DB.PCL.LookupValue).GetTypeInfo().IsAssignableFrom(newCol.CustomType.ImitationType))
            {
                // The lookup table, with its schema and name, is resolved per column from the
                // custom fields set.
                DALRINOR.Common.DB.PCL.IEntityDBInitializer lkupInitializer = ((DALRINOR.Entity.Storage.CustomFieldsDBSet)(object)e.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol);
                string LegendSourceExpression = lkupInitializer.Table.Name + ".ID";
                string LegendValuesSourceExpression = lkupInitializer.Table.Name + ".Description AS ValueDescription, " + lkupInitializer.Table.Name + ".ID AS Value";
                string ValueListOrderByExpression = lkupInitializer.Table.Name + ".Description";
                
				LegendFieldType = DALRINOR.MapComponent.LegendFieldType.VALUE_LIST;
                FieldType = DALRINOR.Roadsoft.Shared.PCL.DRAROVELFieldType.Number;
                FieldLength = 225;
                AslType = 0;

                LegendSourceFields = "UPDATE shp SET shp.LegendValue=" + LegendSourceExpression + " FROM RSUser." + LegendTable + " shp ";
				LegendSourceFields = LegendSourceFields + "INNER JOIN dbo.ROAD_Segment s ON shp.ID=s.ID" + System.Environment.NewLine;
                LegendSourceFields = LegendSourceFields + "INNER JOIN dbo." + roadCustomTable.Name + " ON s.ID=dbo." + roadCustomTable.Name + ".ID" + System.Environment.NewLine;
                LegendSourceFields = LegendSourceFields + "INNER JOIN " + lkupInitializer.Table.Schema + "." + lkupInitializer.Table.Name + @" 
                                    ON " + lkupInitializer.Table.Schema + "." + lkupInitializer.Table.Name + ".ID=dbo." + roadCustomTable.Name + "." + newCol.Name + System.Environment.NewLine;

                LegendValueSql = @"SELECT DISTINCT " + LegendValuesSourceExpression + @" FROM dbo.ROAD_Segment s 
                              INNER JOIN dbo." + roadCustomTable.Name + @" ON s.ID=dbo." + roadCustomTable.Name + @".ID 
                              INNER JOIN " + lkupInitializer.Table.Schema + "." + lkupInitializer.Table.Name + " ON " + lkupInitializer.Table.Schema + "." + lkupInitializer.Table.Name + @".ID=dbo." 
                              + roadCustomTable.Name + "." + newCol.Name + @"
                             ORDER BY " + ValueListOrderByExpression;
                
            }
			else
			{
                // Any other imitation type, strings included, has no legend form; the event
                // handler never sends strings here.
                throw new NotImplementedException();
			}
            
            // The legend is keyed by the column attribute's Name and labelled with the column's
            // DisplayName, under the road layer's ID.
            return new DALRINOR.Roadsoft.Shared.PCL.RSLegendFieldFlatModel(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road.ID, FieldName, newCol.DisplayName, LegendFieldType, LegendSourceFields, LegendValueSql, FieldType, FieldLength, AslType);
        }

        /// <summary>
        /// Builds the filter row for one column. The format comes from the attribute type, the
        /// filter type and length from the imitation type, and the operators from both. Booleans
        /// and lookup values are limited to the list, and booleans also allow a single value with
        /// length 2. Lookup custom types filter on the lookup table's Description column; other
        /// types filter on the column in the custom table.
        /// </summary>
        private DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField ParseRoadFilterField(DALRINOR.Entity.Storage.CustomColumn newCol, DALRINOR.Entity.Storage.EntityDBInitializer roadCustom)
        {
            string FilterFieldTable = roadCustom.Table.Name;
            string DisplayGroup = "Custom -Road";
            DALRINOR.Roadsoft.Shared.PCL.FilterFieldFormat FieldFormat = DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldFormat(newCol.Attribute.Type);
            byte FilterFieldLength;
            DALRINOR.Roadsoft.Shared.PCL.FilterFieldType FilterFieldType = DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldType(newCol.CustomType.ImitationType, FieldFormat, out FilterFieldLength);
            string OperatorsString = DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldOperators(FieldFormat, FilterFieldType);
            // True for bool or for any imitation type the helper treats as a lookup value.
            bool LimitToList = (newCol.CustomType.ImitationType == typeof(bool) || DALRINOR.Entity.Storage.CrudHelper.IsLookupValue(newCol.CustomType.ImitationType));
            bool AllowMultipleValues = true;
            bool DontCacheRecordSource = true;
            if (newCol.CustomType.ImitationType == typeof(bool))
            {
                AllowMultipleValues = false;
                FilterFieldLength = 2;
            }

            string FilterFieldName;
            string RecordSource;
            // FilterFieldType and OperatorsString were already computed from the attribute's
            // format, so switching to Text below changes only the stored format.
            if (newCol.CustomType.Type == DALRINOR.Common.DB.PCL.CustomFields.CustomFieldTypes.Lookup)
            {
                // The lookup table is found through the current segment's custom fields set, not
                // through roadCustom.
                FilterFieldTable = ((DALRINOR.Entity.Storage.CustomFieldsDBSet)(object)this.DataManager.CurrentSegment.CustomFields.DBSet.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol).Table.Name;
                FilterFieldName = "Description";
                FieldFormat = DALRINOR.Roadsoft.Shared.PCL.FilterFieldFormat.Text;
                DALRINOR.Common.DB.PCL.ColumnAttribute descriptionColumn;
                RecordSource = DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldLookupRecordSource(newCol, roadCustom, out descriptionColumn);
            }
            else
            {
                // Non-lookup columns stay in the custom table under their own column name.
                FilterFieldName = newCol.Name;
                RecordSource = DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldRecordSource(roadCustom.Table, newCol.Attribute);
            }
            return new DALRINOR.Roadsoft.Shared.PCL.RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField(FilterFieldName, FilterFieldTable, newCol.DisplayName, FilterFieldType, FieldFormat, FilterFieldLength, LimitToList, AllowMultipleValues, OperatorsString, DisplayGroup, RecordSource, DontCacheRecordSource);
        }

        /// <summary>
        /// Any grid edit marks the current segment dirty; with no current segment nothing is
        /// marked.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            if (_RoadDataManager.CurrentSegment == null) { return; }
            _RoadDataManager.CurrentSegment.IsDirty = true;
        }

		/// <summary>
		/// Disposes the designer components, then assigns null to DataManager to detach the
		/// manager's events. A failure there is written to trace output and not rethrown, so
		/// base.Dispose still runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Clean up any resources being used.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (_RoadDataManager != null)
				{
					try
					{
						if (this._RoadDataManager != null) DataManager = null;
					}
					catch(Exception exc)
					{
						System.Diagnostics.Trace.WriteLine("Swallowed exception (" + exc.GetType().Name + ") unhooking _RoadDataManager.SelectionChanged: " + exc.ToString(), "CustomFieldsForm");
					}
				}
            }
            base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Lays out the form: the dock panel and the grid both fill the client area, the grid's
		/// PropertyChanged is hooked to mark segments dirty, and Shown is hooked for the first
		/// load.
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
			this._SmartPropertyGrid.LabelColumnWidthRatio = 0.2;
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
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
			this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
			// 
			// CustomFieldsForm
			// 
			this.AutoHidePortion = 0.4;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(468, 609);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this._SmartPropertyGrid);
			this.Controls.Add(this._DockPanel);
			this.Icon = VELVATEC.Roadsoft.Road.Properties.Resources.generic_icon;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "CustomFieldsForm";
			this.Text = CUSTOM_FIELDS;
			this.Shown += new System.EventHandler(this.Form_Shown);
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
