/*
 * Shows the current traffic count station's custom fields in a property grid and keeps the traffic
 * count filter fields and map legend fields in step when the custom field definitions change. The
 * constructor builds the grid model, disables the grid for users who are not editors, and
 * subscribes to the station data manager. Each station change, and the form's Shown event,
 * repopulates the grid from the current station. PopulateData also makes that station's
 * custom-field add-on the InstanceData, whose setter moves the lookup-edit and definition-change
 * handlers onto it. Before a definition change, filter rows and legend fields are created for new
 * columns and deleted for removed ones inside the event's transaction; after it, the model is
 * rebuilt and the grid refilled.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls.Docking;
using DALRINOR.Common.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.MapComponent;
using System.Data.Common;
using DALRINOR.Common.DB.PCL.DALUtils;
using VELVATEC.Roadsoft.TrafficCount.Properties;
using DALRINOR.Common.DB.PCL.CustomFields;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
	public class CustomFieldsForm : Shared.RSLDCBaseDockableForm
	{
    /// <summary>
    /// Used both as the form's caption and as the last argument when building the grid model.
    /// </summary>
    private const string CUSTOM_FIELDS = "Custom Fields";

    // models / vms
    private StationDataManager _StationDataManager;
		/// <summary>
		/// Holds the add-on whose events this form listens to; assign it through InstanceData so
		/// the handlers move with it.
		/// </summary>
		private TrafficCountCustomFieldsAddOn _InstanceData;
    /// <summary>
    /// Built by BuildModel and filled in by PopulateData, so BuildModel must run before any
    /// PopulateData call or InstanceProperties is set on a null model.
    /// </summary>
    private DynamicPropertyListBase _LocalModel;

    // controls
    private System.ComponentModel.IContainer components;
    private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
    private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;


		/// <summary>
		/// Order matters: the controls exist before the grid style is set, and the model is built
		/// here, before Shown triggers the first PopulateData.
		/// </summary>
		public CustomFieldsForm(StationDataManager stationDataManager)
		{
			InitializeComponent();

			DataManager = stationDataManager;

      _SmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

      BuildModel();
			// Permission is checked once, silently; non-editors get a disabled grid for the life
			// of the form.
			if (!GetWritePermissions(false))
			{
				_SmartPropertyGrid.Enabled = false;
			}

      // Releases the add-on handlers when the form is gone; if no station was ever shown,
      // _InstanceData is null and the resulting exception is swallowed by the catch.
      this.Disposed += (object sender, EventArgs args) =>
      {
        try
        {
					var model = _InstanceData;
          // unwire custom field lookup!
					model.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;

          // messages after a change has been made
          _InstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
          _InstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
        }
        catch (Exception) { }  // swallow any errors - we unwire and InstanceData no longer exists
      };
		}

		/// <summary>
		/// The setter moves the CurrentStationChanged subscription from the old manager to the new
		/// one; assigning the same instance does nothing, so a handler is never attached twice, and
		/// assigning null only unhooks.
		/// </summary>
		private StationDataManager DataManager
		{
			get { return _StationDataManager; }
			set
			{
				if (_StationDataManager != value)
				{
					// unhook
					if (_StationDataManager != null)
					{
						_StationDataManager.CurrentStationChanged -= _DataManager_CurrentStationChanged;
					}

          _StationDataManager = value;

					// hook
					if (_StationDataManager != null)
					{
						_StationDataManager.CurrentStationChanged += _DataManager_CurrentStationChanged;
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as DataManager, for the lookup-edit and both definition-change events; the
		/// old add-on is fully unhooked before the new one is hooked.
		/// </summary>
		private TrafficCountCustomFieldsAddOn InstanceData
		{
			get { return _InstanceData; }
			set
			{
				if (_InstanceData != value)
				{
					// unhook
					if (_InstanceData != null)
					{
						var model = _InstanceData;
						// unwire custom field lookup!
						model.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;

						// messages after a change has been made
						_InstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
						_InstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
					}

					_InstanceData = value;

					// hook
					if (_InstanceData != null)
					{
						var model = _InstanceData;
						model.EditCustomFieldLookup += InstanceData_CustomFieldLookupEditRequested;

						// messages after a change has been made
						_InstanceData.CustomFieldsDefinitionChanged += InstanceData_CustomFieldsDefinitionChanged;
						_InstanceData.CustomFieldsDefinitionChanging += _InstanceData_CustomFieldsDefinitionChanging;
					}
				}
			}
		}

		/// <summary>
		/// Before changes are made to the custom dataFields, creates the dynamic filter fields and legend fields
		/// for new columns and deletes those of removed columns.
		/// </summary>
		private void _InstanceData_CustomFieldsDefinitionChanging(object sender, CustomFieldsDefinitionChangingEventArgs e)
		{
			// Adding fields.
			List<RSLegendFieldFlatModel> lglFieldList = new List<RSLegendFieldFlatModel>();
			// A filter field is built for every new column, but a legend field only for non-string
			// types, because ParseTrafficCountLegendField handles dates, numbers, bools and
			// lookups and throws NotSupportedException for anything else.
			List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> fltrFieldList = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
			foreach (CustomColumn newCol in e.NewColumns)
			{
				// Add Filter Fields.
				var filterField = ParseTrafficCountFilterField(newCol, e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer as EntityDBInitializer);
				fltrFieldList.Add(filterField);

				// Set legend fields.
				if (newCol.CustomType.ImitationType != typeof(string))
				{
					RSLegendFieldFlatModel legendField = ParseTrafficCountLegendField(newCol, e);
					lglFieldList.Add(legendField);
				}

			}

			// Both inserts run in e.DBTransaction, so they commit or roll back together with the
			// definition change itself.
			CreateTrafficCountFilterFields(fltrFieldList, e.DBTransaction);
			RoadsoftDBSetFilterLegendLabelExtensions.CreateLegendFields(CoreUtils.GlobalUserInfo.ConnectionInfo, lglFieldList, RoadsoftLayerType.TrafficCount, e.DBTransaction);

			// Removing fields.
			lglFieldList = new List<RSLegendFieldFlatModel>();
			fltrFieldList = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
			// Removed columns are parsed the same way as new ones so the produced name, table,
			// description and type match the rows that were created for them and can be found for
			// deletion.
			foreach (CustomColumn newCol in e.RemovedColumns)
			{
				// Collect Filter Fields.
				var filterField = ParseTrafficCountFilterField(newCol, e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer as EntityDBInitializer);
				fltrFieldList.Add(filterField);

				// Set legend fields.
				if (newCol.CustomType.ImitationType != typeof(string))
				{
					RSLegendFieldFlatModel legendField = ParseTrafficCountLegendField(newCol, e);
					lglFieldList.Add(legendField);
				}

			}

			// Deletion uses the same transaction as creation above; an empty removed list issues
			// no delete statements.
			DeleteTrafficCountFilterFields(fltrFieldList, e.DBTransaction);
			RoadsoftDBSetFilterLegendLabelExtensions.DeleteLegendFieldsByProperties(RoadsoftLayerType.TrafficCount.ID, lglFieldList, e.DBTransaction);
		}

		/// <summary>
		/// Called AFTER the _InstanceData... model has gotten changed to the new columns
		/// </summary>
		private void InstanceData_CustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs e)
		{
			// rebuild model grid
			BuildModel();

      // BuildModel replaced _LocalModel, so PopulateData must follow to bind the new model and
      // show the changed columns.
      PopulateData();
		}

    private void InstanceData_CustomFieldLookupEditRequested(object sender, CustomFieldForeignEntityEditEventArgs e)
    {
      try
      {
				// Unlike the constructor check, this one shows the warning box before refusing the
				// edit.
				if (!GetWritePermissions(true))
				{
					return;
				}

				// The user's traffic count module permission is passed along to the lookup editor.
				EnhancedLookupTableEditForm.EditLookup(e.Lookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficCount]);
      }
      catch (Exception ex)
      {
        // Errors from the editor are shown to the user instead of propagating back into the add-on
        // that raised the event.
        CommonUtils.DisplayException(ex);
      }     
    }
    
    private void _DataManager_CurrentStationChanged(object sender, EventArgs e)
		{
			PopulateData();
		}

    private void Form_Shown(object sender, EventArgs e)
		{
			PopulateData();
		}

		/// <summary>
		/// Returns true only when the traffic count module permission equals Editor; showMessage
		/// decides whether a refusal also pops up a warning.
		/// </summary>
		private bool GetWritePermissions(bool showMessage)
		{
			if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficCount] != ModulePermissions.Editor)
			{
				if (showMessage)
				{
          System.Windows.Forms.MessageBox.Show("You do not have write permissions for the Traffic Count Layer", "Permission Denied.",
																					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				return false;
			}
			return true;
		}

		public void PopulateData()
		{
			// With no current station the method returns before Clear, so the grid keeps whatever
			// it showed last.
			if (DataManager.CurrentStation == null)
				return;

			try
			{
				_SmartPropertyGrid.Clear();
        // The model's instance properties must point at this station's custom fields before
        // BuildFromModel reads them.
        _LocalModel.InstanceProperties = _StationDataManager.CurrentStation.CustomFields.CustomData.CustomFields;
				// Assigning here moves all add-on event handlers from the previous station's
				// add-on to this one.
				InstanceData = _StationDataManager.CurrentStation.CustomFields;

        _SmartPropertyGrid.BuildFromModel(_LocalModel, _StationDataManager.CurrentStation.CustomFields);

        // The column lock is lifted only long enough for AdjustLabelColumn to resize the label
        // column, then restored.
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
      // Produces a new property list from the add-on type; the field is replaced, not updated,
      // which is why callers repopulate afterwards.
      _LocalModel = typeof(TrafficCountCustomFieldsAddOn).BuildModelForView(true, string.Empty, CUSTOM_FIELDS);
    }

    #region - Dynamic Fields filter & legend functions 

    /// <summary>
    ///  Deletes ALL the filter fields in the parameter list Filter Field collection.
    /// </summary>
    /// <param name="deleteFields">Collection of field to remove</param>
    private void DeleteTrafficCountFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> deleteFields, DbTransaction transaction)
    {

      // A row is deleted only when all four values match the parsed field, and the values are
      // passed as parameters rather than spliced into the text.
      string sqlDeleteFilterField =
        @"DELETE FROM [dbo].[zlkFILTERFields_TrafficCount] 
                           WHERE FieldName=@FieldName AND FieldTable=@FieldTable AND FieldDescription=@FieldDescription AND FieldType=@FieldType";

      foreach (var delField in deleteFields)
        DAL.Inline.ExecuteNonQuery(transaction, sqlDeleteFilterField,
                                    "@FieldName", delField.Name, 
                                    "@FieldTable", delField.Table, 
                                    "@FieldDescription", delField.Description, 
                                    "@FieldType", delField.Type);
    }

    /// <summary>
    /// creates ALL the filter fields in the parameter list Filter Field collection.
    /// </summary>
    /// <param name="filterFields">Contains properties with which a filter field is to be created</param>
    private void CreateTrafficCountFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> filterFields, DbTransaction transaction)
    {
      var insertCommandText = @"
            INSERT INTO [dbo].[zlkFILTERFields_TrafficCount]
                       ([ID],[FieldName],[FieldTable],[FieldDescription],[FieldType],[FieldFormat],[Columns],[LimitToList],[AllowMultValues],[Operators]
                       ,[DisplayGroup],[RecordSource],[DontCacheRecordsource])
                 VALUES (@ID, @FieldName, @FieldTable, @FieldDescription, @FieldType, @FieldFormat, @Columns, @LimitToList, @AllowMultValues, @Operators, @DisplayGroup
                       ,@RecordSource, @DontCacheRecordsource)";

      // The next ID is read once as MAX(ID) + 1 inside the same transaction and then incremented
      // per row; with a maximum of 40 and three fields, the rows get IDs 41, 42 and 43. The query
      // runs even when the list is empty.
      var id = 1 + (int)Convert.ChangeType(DAL.Inline.GetScalar(transaction, "SELECT MAX(ID) FROM [dbo].[zlkFILTERFields_TrafficCount]"), typeof(int));

      // Add all filter fields
      foreach (var filterField in filterFields)
      {
        // Each insert runs in the caller's transaction; RecordSource comes from the field's
        // LookupSource through a cast to FilterField.
        DAL.Inline.ExecuteNonQuery(transaction, insertCommandText, 
                                    "@ID", id,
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
                                    "@RecordSource", ((FilterField)filterField).LookupSource, 
                                    "@DontCacheRecordsource", filterField.DontCacheRecordSource);
        ++id;
      }
    }

    /// <summary>
    /// Picks one of three branches by the column's imitation type and returns a legend field
    /// holding two SQL strings: an UPDATE that writes LegendValue on the traffic count shape layer
    /// rows joined through TCOUNT_Station to the custom-field table, and a SELECT DISTINCT that
    /// lists the values for the legend.
    /// </summary>
    private RSLegendFieldFlatModel ParseTrafficCountLegendField(CustomColumn newCol, CustomFieldsDefinitionChangingEventArgs e)
    {
      var customFieldsEntityInit = (e.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer as EntityDBInitializer);

      TableAttribute table = customFieldsEntityInit.Table;
      string field = newCol.Attribute.Name;
      string shapeLayerName = "TTK_TrafficCount_FEA";

      LegendFieldType legendFieldType;
      DRAROVELFieldType drarovelFieldType;
      int fieldFontStyle, gradientMax;
      string lookupTableSql, groupByString;

      // For dates the legend value is the year; with table T and column C, LegendValue is set to
      // YEAR(T.C) and the distinct list is ordered by that year.
      if (newCol.CustomType.ImitationType == typeof(DateTime))
      {
        legendFieldType = LegendFieldType.Value;
        drarovelFieldType = DRAROVELFieldType.ftDate;
        fieldFontStyle = 9;
        gradientMax = 0;
        string legendvalue = "YEAR(" + customFieldsEntityInit.Table.Name + "." + newCol.Name + ")";
        string val = "YEAR(" + customFieldsEntityInit.Table.Name + "." + newCol.Name + ") AS Value";
        string order = "YEAR(" + customFieldsEntityInit.Table.Name + "." + newCol.Name + ")";

        // Create Sql Update for updating all the traffic count shapes.
        lookupTableSql = "UPDATE shp SET shp.LegendValue=" + legendvalue + " FROM RSUser." + shapeLayerName + " shp " + Environment.NewLine;
        lookupTableSql += "INNER JOIN dbo.TCOUNT_Station s ON shp.ID=s.ID" + Environment.NewLine;
        lookupTableSql += "INNER JOIN dbo." + table.Name + " ON s.ID=dbo." + table.Name + ".ID" + Environment.NewLine;

        groupByString = "SELECT DISTINCT " + val + " FROM dbo.TCOUNT_Station s" +
                "\r\n                              INNER JOIN dbo." + table.Name + " ON s.ID=dbo." + table.Name + ".ID " +
                      "\r\n                             ORDER BY " + order;

      }
      else if (newCol.CustomType.ImitationType.IsNumeric() || newCol.CustomType.ImitationType == typeof(bool))
      {
        // Numbers and bools keep their raw value as ValueDescription and a DECIMAL(8,3) cast as
        // Value, and the distinct list is ordered by ValueDescription.
        legendFieldType = LegendFieldType.Value;
        drarovelFieldType = DRAROVELFieldType.ftNumber;
        fieldFontStyle = 9;
        gradientMax = 0;

        string legendvalue = customFieldsEntityInit.Table.Name + "." + newCol.Name;
        string val = customFieldsEntityInit.Table.Name + "." + newCol.Name + " AS ValueDescription, CAST(" +
                     customFieldsEntityInit.Table.Name + "." + newCol.Name + " AS DECIMAL(8,3)) AS Value";
        string desc = "ValueDescription";

        // Create Sql Update for updating all the traffic count shapes.
        lookupTableSql = "UPDATE shp SET shp.LegendValue=" + legendvalue + " FROM RSUser." + shapeLayerName + " shp ";
        lookupTableSql += "INNER JOIN dbo.TCOUNT_Station s ON shp.ID=s.ID" + Environment.NewLine;
        lookupTableSql += "INNER JOIN dbo." + table.Name + " ON s.ID=dbo." + table.Name + ".ID" + Environment.NewLine;

        groupByString = "SELECT DISTINCT " + val + " FROM dbo.TCOUNT_Station s" +
                        "\r\n                              INNER JOIN dbo." + table.Name + " ON s.ID=dbo." + table.Name + ".ID " +
                        "\r\n                             ORDER BY " + desc;

      }
      else if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(newCol.CustomType.ImitationType))
      {
        // Lookup columns join the lookup table on its ID: the legend stores the lookup row's ID as
        // the value and lists its Description, ordered by Description.
        IEntityDBInitializer lookupInit = (e.CustomFieldHelper.CustomFieldsDBSet as CustomFieldsDBSet).LookupInitializer(newCol);
        string legendvalue = lookupInit.Table.Name + ".ID";
        string val = lookupInit.Table.Name + ".Description AS ValueDescription, " + lookupInit.Table.Name + ".ID AS Value";
        string desc = lookupInit.Table.Name + ".Description";
        legendFieldType = LegendFieldType.Value;
        drarovelFieldType = DRAROVELFieldType.ftNumber;
        fieldFontStyle = 225;
        gradientMax = 0;
        // Create Sql Update for updating all the traffic count shapes.
        lookupTableSql = "UPDATE shp SET shp.LegendValue=" + legendvalue + " FROM RSUser." + shapeLayerName + " shp ";
        lookupTableSql += "INNER JOIN dbo.TCOUNT_Station s ON shp.ID=s.ID" + Environment.NewLine;
        lookupTableSql += "INNER JOIN dbo." + table.Name + " ON s.ID=dbo." + table.Name + ".ID" + Environment.NewLine;
        lookupTableSql += "INNER JOIN " + lookupInit.Table.Schema + "." + lookupInit.Table.Name + " " +
                          "\r\n                                    ON " + lookupInit.Table.Schema + "." + lookupInit.Table.Name + ".ID=dbo." + table.Name + "." + newCol.Name + Environment.NewLine;

        groupByString = "SELECT DISTINCT " + val + " FROM dbo.TCOUNT_Station s " +
                        "\r\n                              INNER JOIN dbo." + table.Name + " ON s.ID=dbo." + table.Name + ".ID " +
                        "\r\n                              INNER JOIN " + lookupInit.Table.Schema + "." + lookupInit.Table.Name + " ON " + lookupInit.Table.Schema + "." + lookupInit.Table.Name + ".ID=dbo." + table.Name + "." + newCol.Name +
                        "\r\n                             ORDER BY " + desc;
      }
      else
		  {
		    // Strings and any other type land here; the caller skips strings before calling, so
		    // only unsupported types reach this line.
		    throw new NotSupportedException();
		  }

      // The field name is the column attribute's name, while the legend label uses the column's
      // display name.
      return new RSLegendFieldFlatModel(RoadsoftLayerType.TrafficCount.ID, field, newCol.DisplayName, legendFieldType, lookupTableSql, groupByString, drarovelFieldType, fieldFontStyle, gradientMax);
    }

    /// <summary>
    /// Derives format, type, column count and operators from the column's type, then switches the
    /// source table and field when the column is a foreign entity; all fields go into the same
    /// display group.
    /// </summary>
    private RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField ParseTrafficCountFilterField(CustomColumn newCol, EntityDBInitializer customFields)
    {
      // set the default DRAROVEL filter properties 
      var tableFilterSource = customFields.Table.Name;
      var group = "Custom -Station";
      var format = newCol.Attribute.Type.GetFilterFieldFormat();
      byte columns;
      var type = newCol.CustomType.ImitationType.GetFilterFieldType(format, out columns);
      var operators = format.BuildFilterFieldOperators(type);
      // Only bools and lookup values restrict the filter to a list of choices.
      var limitToList = newCol.CustomType.ImitationType == typeof(bool) || newCol.CustomType.ImitationType.IsLookupValue();
      var allowMultipleValues = true;
      var lazyLoadIfApplicable = true;

      // Bools override the computed settings: a single value may be chosen, and columns is forced
      // to 2.
      if (newCol.CustomType.ImitationType == typeof(bool))
      {
        allowMultipleValues = false;
        columns = 2;
      }

      string lookupSource;
      var lookupSourceField = newCol.Name;
      // Foreign entities filter on the lookup table's Description as a string; the lookup table is
      // found through the current station's add-on, so DataManager.CurrentStation must be set when
      // this runs.
      if (newCol.CustomType.Type == CustomFieldTypes.ForeignEntity)
      {
        // get lookup table name as filter source
        tableFilterSource = (DataManager.CurrentStation.CustomFields.DBSet.CustomFieldHelper.CustomFieldsDBSet as CustomFieldsDBSet).LookupInitializer(newCol).Table.Name;

        lookupSourceField = "Description";
        format = FilterFieldFormat.String;
        ColumnAttribute lookupSourceAttribute;
        lookupSource = newCol.BuildFilterFieldLookupRecordSource(customFields, out lookupSourceAttribute);
      }
      else
      {
        // Other types take their record source from the custom-field table for this column's
        // attribute.
        lookupSource = customFields.Table.BuildFilterFieldRecordSource(newCol.Attribute);
      }

      return new RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField(lookupSourceField, tableFilterSource,
                                                                  newCol.DisplayName, type, format, columns, limitToList,
                                                                  allowMultipleValues, operators, group, lookupSource, lazyLoadIfApplicable);
    }

    #endregion

    private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
    {
    }

    #region Dispose

    /// <summary>
    /// Setting DataManager to null unhooks CurrentStationChanged; the add-on handlers are released
    /// separately by the Disposed handler attached in the constructor.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }

        // unhook from the data manager
        if (_StationDataManager != null)
        {
          try
          {
            DataManager = null;
          }
          catch (Exception ex)
          {
            System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking _PointMarkDataManager.SelectionChanged: " + ex.ToString(), typeof(CustomFieldsForm).Name);
          }
        }
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Designer

    /// <summary>
    /// Both the dock panel and the grid fill the form; Shown is wired to Form_Shown here, which
    /// triggers the first PopulateData.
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
      this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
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
      this.AutoHidePortion = 0.4;
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.ClientSize = new System.Drawing.Size(468, 609);
      this.CloseButton = false;
      this.CloseButtonVisible = false;
      this.Controls.Add(this._SmartPropertyGrid);
      this.Controls.Add(this._DockPanel);
      this.Icon = Resources.car1;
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
