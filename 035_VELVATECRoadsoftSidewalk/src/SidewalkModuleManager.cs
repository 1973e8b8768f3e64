/*
 * Runs the sidewalk module of a map-based WinForms application. It links the sidewalk map layer, a
 * dockable module form, a selection manager and a mini-map data manager to the sidewalk object
 * model. Map selection changes flow from MapLayer_SelectionChanged through BuildSelectionViewModel
 * into the selection manager. Its SelectionChanged event leads to
 * SelectCurrentSidewalkFromSelection, and the CurrentSidewalk setter then loads related records
 * and refreshes the mini map. Add, edit, split and delete go through the line editor and the
 * layer's AddOrEditShape, with a hush key that stops selection rebuilds meanwhile. Custom-field
 * definition changes rewrite filter and legend rows inside the change's transaction and then
 * refresh the open module.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using static DALRINOR.Roadsoft.Shared.PCL.SharedDAL; // SharedDAL is a class: imported as the sidewalk OM imports it
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using LorlaRel.DK.WinForms;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB.UserAndSchema;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Forms;
using VELVATEC.Roadsoft.Core.Forms.DataInterface;
using static VELVATEC.Roadsoft.Core.MapPointEdit; // MapPointEdit is a class: its nested MapPointEditConfiguration, as 014 names it
using DALRINOR.WinForms.Controls; // ClonableToolStripMenuItem
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Sidewalk.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.Reports;
// using VELVATEC.Roadsoft.Shared.SharedDAL.OM.Repository; (no part can hold it: a namespace VELVATEC.Roadsoft.Shared.SharedDAL would hide the SharedDAL class that part 037 names inside VELVATEC.Roadsoft.Shared)
// using VELVATEC.Roadsoft.Shared.SharedDAL.TSQL; (no part can hold it: a namespace VELVATEC.Roadsoft.Shared.SharedDAL would hide the SharedDAL class that part 037 names inside VELVATEC.Roadsoft.Shared)
// using VELVATEC.Roadsoft.Shared.SharedDAL.TSQL.OM.Repository; (no part can hold it: a namespace VELVATEC.Roadsoft.Shared.SharedDAL would hide the SharedDAL class that part 037 names inside VELVATEC.Roadsoft.Shared)
using VELVATEC.Roadsoft.Shared.Statics;
using VELVATEC.Tatuk;
using VELVATEC.Tatuk.Linq;
using DALRINOR.Common.DB.PCL.DALUtils;
using LinqExtensionMethods = VELVATEC.Tatuk.Linq.LinqExtensionMethods;
using Convert = System.Convert; // not VELVATEC.Tatuk.Convert
using DALRINOR.MapComponent; // LegendFieldType
using WeifenLuo.WinFormsUI.Docking; // DockState

namespace VELVATEC.Roadsoft.Sidewalk
{
	/// <summary>
	/// Holds at most one current sidewalk model plus a lazily created dock form, selection manager
	/// and data manager. The private setters of CurrentSidewalk, SidewalkDataManager and
	/// ModuleDockParentForm unhook events from the old instance before hooking the new one, so
	/// replacing an instance never leaves a handler attached twice.
	/// </summary>
	public class SidewalkModuleManager :
		ModuleManagerBase,
		IModuleGapFillingInterface<SidewalkModel>
	{
		private const string SELECTION_CHANGED_EVENT_KEY = "SidewalkModuleManager_SelectionChanged";
		/// <summary>
		/// Line offset given to the shape editor by both AddSidewalk and EditCurrentSidewalk, so
		/// new and edited sidewalks start at the same distance from the road line.
		/// </summary>
		private const double OFFSET = 1.0f;

		/// <summary>
		/// Created once in the constructor and also published as the shared static application
		/// object.
		/// </summary>
		private readonly SidewalkApp _App;
		/// <summary>
		/// Backing field of CurrentSidewalk; the setter disposes whatever model this held before
		/// taking a new one.
		/// </summary>
		private SidewalkModel _CurrentSidewalk;
		private EntityMirrorModuleDockParentForm _ModuleDockParentForm;
		private ModuleInfo _ModuleInfo;
		private SidewalkSettings _Settings;
		private EntityMirrorRoadsoftDataManager<SidewalkModel> _SidewalkDataManager;
		/// <summary>
		/// While true, the CurrentSidewalk setter skips pushing the PR and feature ID to the mini
		/// map. Callers set it around multi-step selection rebuilds, clear it afterwards and then
		/// update the mini map once themselves.
		/// </summary>
		private bool _SilenceMiniMapPopulation;
		/// <summary>
		/// Created on first use by the ModuleSelectionManager property, which also subscribes its
		/// SelectionChanged event that one time.
		/// </summary>
		private ModuleSelectionManager _ModuleSelectionManager;
		/// <summary>
		/// Overwritten with a new strip on every read of PrintContextMenuStrip.
		/// </summary>
		private ContextMenuStrip _PrintContextMenuStrip;
		private ToolStripMenuItem _PrintSingleSideItem;
		private ToolStripMenuItem _PrintDoubleSideItem;
		private ToolStripMenuItem _PrintCrossCountItem;

		#region Constructors

		/// <summary>
		/// Creates the module's object-model application, makes it the static application used by
		/// the object-model code, then resets its lookups. Map and data-access setup waits for
		/// Initialize.
		/// </summary>
		public SidewalkModuleManager()
		{
			Trace.WriteLine("Sidewalk ModuleManager Instanced");

			_App = new SidewalkApp();
			global::DALRINOR.Roadsoft.Sidewalk.OM.PCL.App.Application = _App;
			_App.OM.ResetLookups();
		}

        #endregion Constructors

        #region Methods

        /// <summary>
		/// Updates the filter and legend fields when the custom field definitions change.
		/// </summary>
		private void _DBSet_DBSetCustomFieldsDefinitionChanging(object sender, CustomFieldsDefinitionChangingEventArgs e)
		{
			//populate the RSFilterFields_Sidewalk table based on the new and removed custom columns...make sure to use the same 
			//aliases as the entitydbinitializer bulkfiltersetters
			
			//populate RSFilterFields_Sidewalk with the added fields and RSLegendFields with the added fields
			App.OM.Sidewalk.UpdateFilterFields(e);

			// Added columns become filter-field rows, and legend fields too unless they are string
			// typed; strings get only a filter field. Every write below is given e.DBTransaction,
			// so it joins the transaction of the definition change.
			var legendModels = new List<RSLegendFieldFlatModel>();
			List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> insertFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
			foreach (CustomColumn newCol in e.NewColumns)
			{
				// The custom-field DB set's entity initializer describes the custom table. Its
				// table name becomes FieldTable for non-lookup fields.
				var filterField = ParseSidewalkFilterField(newCol, (EntityDBInitializer)((IDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer, e);
				insertFields.Add(filterField);
				if (newCol.CustomType.ImitationType != typeof(string))
				{
					var legendField = ParseSidewalkLegendField(newCol, e);
					legendModels.Add(legendField);
				}
			}

			// Filter rows are written only after all added columns are parsed, so the ID counter
			// in CreateSidewalkFilterFields is read once for the whole batch.
			CreateSidewalkFilterFields(App.OM.Sidewalk, insertFields, e.DBTransaction);
			App.OM.Sidewalk.CreateLegendFields(legendModels, LayerType, e.DBTransaction);

			//removed fields
			var legendAttributeModels = new List<RSLegendFieldFlatModel>();
			// Removed columns go through the same ParseSidewalkFilterField. The DELETE therefore
			// compares against the same name, table, description and type values that the insert
			// wrote for that column.
			List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> deleteFilterFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
			foreach (CustomColumn newCol in e.RemovedColumns)
			{
				var filterField = ParseSidewalkFilterField(newCol, (EntityDBInitializer)((IDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer, e);
				deleteFilterFields.Add(filterField);
				if (newCol.CustomType.ImitationType != typeof(string))
				{
					var legendField = ParseSidewalkLegendField(newCol, e);
					legendAttributeModels.Add(legendField);
				}
			}

			DeleteSidewalkFilterFields(App.OM.Sidewalk, deleteFilterFields, e.DBTransaction);
			// Legend fields are removed by their properties. A string-typed column has no legend
			// model here, which matches it never having received one on insert.
			App.OM.Sidewalk.DeleteLegendFieldsByProperties(legendAttributeModels, e.DBTransaction);
		}

		/// <summary>
		/// Runs one parameterized DELETE per field on the given transaction. A row is removed only
		/// when all four columns match, so a row whose description or type was changed since insert
		/// stays in the table.
		/// </summary>
		private void DeleteSidewalkFilterFields(RoadsoftShapeDBSet<SidewalkModel> rsShapeDBSet, List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> deleteFields, DbTransaction transaction)
		{
			string sqlStatement = @"DELETE 
                              FROM [dbo].[zlkFILTERFields_Sidewalk] 
                           WHERE FieldName=@FieldName AND FieldTable=@FieldTable AND FieldDescription=@FieldDescription AND FieldType=@FieldType";

			foreach(var deleteField in deleteFields)
			{
				Inline.ExecuteNonQuery(transaction, sqlStatement, 
					"@FieldName", deleteField.Name,
					"@FieldTable", deleteField.Table,
					"@FieldDescription", deleteField.Description,
					"@FieldType", deleteField.Type);
			}
		}

		/// <summary>
		/// Inserts one filter-field row per entry, with IDs continuing from the current maximum.
		/// For example, a table whose MAX(ID) is 41 and two new fields gives IDs 42 and 43.
		/// </summary>
		private void CreateSidewalkFilterFields(RoadsoftShapeDBSet<SidewalkModel> rsShapeDBSet, List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> filterFields, DbTransaction transaction)
		{
			string insertStatement = @"
            INSERT INTO [dbo].[zlkFILTERFields_Sidewalk]
                       ([ID],[FieldName],[FieldTable],[FieldDescription],[FieldType],[FieldFormat],[Columns],[LimitToList],[AllowMultValues],[Operators]
                       ,[DisplayGroup],[RecordSource],[DontCacheRecordsource])
                 VALUES (@ID, @FieldName, @FieldTable, @FieldDescription, @FieldType, @FieldFormat, @Columns, @LimitToList, @AllowMultValues, @Operators, @DisplayGroup
                       ,@RecordSource, @DontCacheRecordsource)";
			// MAX(ID) is read once, on the same transaction, before the loop; later IDs come from
			// the local counter rather than from new reads.
			int nextFilterFieldKey = 1 + (int)Convert.ChangeType(Inline.GetScalar(transaction, "SELECT MAX(ID) FROM [dbo].[zlkFILTERFields_Sidewalk]"), typeof(int));
			foreach (var filterField in filterFields)
			{
				// Rows are inserted only when a transaction is supplied; with a null transaction
				// the loop writes nothing and the counter stays put.
				if (transaction != null)
				{
					Inline.ExecuteNonQuery(transaction, insertStatement,
						"@ID", nextFilterFieldKey,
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
						
					// Advanced only after a successful insert, so IDs stay consecutive within one
					// call.
					nextFilterFieldKey++;
				}
			}
		}
		
		/// <summary>
		/// Parses the CustomColumn and DBSetCustomFieldsDefinitionChangingEventArgs into a legend field.
		/// </summary>
		private RSLegendFieldFlatModel ParseSidewalkLegendField(CustomColumn newCol, CustomFieldsDefinitionChangingEventArgs e)
		{
			// Builds a legend field for one custom column. The legend name is the column attribute
			// name. The update SQL copies a value from the custom table into LegendValue of the
			// layer's feature table, and the values SQL lists the distinct values found. Each
			// supported type gets its own branch.
			EntityDBInitializer customFieldDBInitializer = (EntityDBInitializer)((IDBSet)e.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer;

			// The three pieces every branch joins on: the main sidewalk table, the custom table,
			// and the main table's key column, which matches the custom table's ID.
			TableAttribute sidewalkTable = App.OM.Sidewalk.EntityInitializer.Table;
			TableAttribute sidewalkCustomTable = customFieldDBInitializer.Table;
			ColumnAttribute sidewalkCustomRelationalKey = App.OM.Sidewalk.EntityInitializer.KeyPair.Value;
			
			// For lookup custom fields, the Description column attribute of CustomLookupValue is
			// read by reflection. First throws if that type has no property named Description.
			if (newCol.CustomType.Type == CustomFieldTypes.LookupValueCustomField)
            {
				//need to look up the lookup value description and key attribute from the lookup via newCol.CustomType.LookupInfo
				//the lookup storage table is contained within the ICustomField of newCol
				var lookupDescriptionAttribute = typeof(CustomLookupValue).GetRuntimeProperties().First(kvp => kvp.Name == "Description").GetAttribute<ColumnAttribute>();
			}

			//Basically just a switch on data types supported in this module
			string sqlLegendName = newCol.Attribute.Name;
			// The feature table is the layer name with "_FEA" added, and it is addressed in the
			// RSUser schema. A layer named Abc gives RSUser.Abc_FEA.
			string shpFeatureTableName = LayerType.TatukLayerName + "_FEA";
			LegendFieldType legendFieldType;
			DRAROVELFieldType drarovelFieldType;
			// These defaults are overwritten by every branch that does not throw.
			int featureTablelFieldLength = 0;
			int decimalPlaces = 0;
			string valuesQuery = "", legendUpdateStatement = "";
			// Dates are reduced to their year, so the legend groups features by year in an integer
			// field of length 9.
			if (newCol.CustomType.ImitationType == typeof(DateTime))
			{
				legendFieldType = LegendFieldType.NumeralOrString;
				drarovelFieldType = DRAROVELFieldType.TGISINTEGER;
				featureTablelFieldLength = 9;
				decimalPlaces = 0;

				var legendUpdateTableName = "RSUser." + shpFeatureTableName;
				// Column references in the select lists use the custom table name without its
				// schema, while the JOIN clauses use schema plus name.
				var selectValueColumn = "YEAR(" + sidewalkCustomTable.Name + "." + newCol.Name + ")";
				var valueDescriptionColumn = "YEAR(" + sidewalkCustomTable.Name + "." + newCol.Name + ") AS Value";
				var valueColumn = "YEAR(" + sidewalkCustomTable.Name + "." + newCol.Name + ")";
				var sortColumn = sidewalkCustomTable.Name + "." + newCol.Name;

				// Join chain: feature row shp.ID equals the main table's key column, and that key
				// equals the custom table's ID. Each feature therefore takes the value from its
				// own sidewalk's custom row.
				legendUpdateStatement = "UPDATE shp SET shp.LegendValue=" + selectValueColumn + " FROM " + legendUpdateTableName + " shp " + Environment.NewLine;
				legendUpdateStatement += "INNER JOIN " + sidewalkTable.Schema + "." + sidewalkTable.Name + " ON shp.ID=" + sidewalkTable.Schema + "." + sidewalkTable.Name + "." + sidewalkCustomRelationalKey.Name + Environment.NewLine;
				legendUpdateStatement += "INNER JOIN " + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + " ON " + sidewalkTable.Schema + "." + sidewalkTable.Name + "." + sidewalkCustomRelationalKey.Name + "=" + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + ".ID" + Environment.NewLine;

				// Returns each distinct year once, in ascending order.
				valuesQuery = @"SELECT DISTINCT " + valueDescriptionColumn + @" 
                                    FROM " + sidewalkTable.Schema + "." + sidewalkTable.Name + @" 
                                    INNER JOIN " + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + " ON " + sidewalkTable.Schema + "." + sidewalkTable.Name + "." + sidewalkCustomRelationalKey.Name + "=" + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + @".ID 
                                    ORDER BY " + valueColumn;
			}
			else if (newCol.CustomType.ImitationType.IsNumeric() || newCol.CustomType.ImitationType == typeof(bool))
			{
				// Numbers and booleans share one branch and are stored as doubles in the feature
				// table.
				legendFieldType = LegendFieldType.NumeralOrString;
				drarovelFieldType = DRAROVELFieldType.TGISDOUBLE;
				featureTablelFieldLength = 9;
				decimalPlaces = 0;
				
				var legendUpdateTableName = "RSUser." + shpFeatureTableName;
				var selectValueColumn = sidewalkCustomTable.Name + "." + newCol.Name;
				// ValueDescription keeps the raw value and Value is cast to DECIMAL(8,3). That
				// cast rounds to three places, so 12.3456 becomes 12.346, and it holds magnitudes
				// below 100000. A bit column casts to 0 or 1.
				var valueDescriptionColumn = sidewalkCustomTable.Name + "." + newCol.Name + @" AS ValueDescription, CAST(" + sidewalkCustomTable.Name + "." + newCol.Name + @" AS DECIMAL(8,3)) AS Value";
				var valueColumn = "ValueDescription";
				var sortColumn = sidewalkCustomTable.Name + "." + newCol.Name;

				legendUpdateStatement = "UPDATE shp SET shp.LegendValue=" + selectValueColumn + " FROM " + legendUpdateTableName + " shp ";
				legendUpdateStatement += "INNER JOIN " + sidewalkTable.Schema + "." + sidewalkTable.Name + " ON shp.ID=" + sidewalkTable.Schema + "." + sidewalkTable.Name + "." + sidewalkCustomRelationalKey.Name + Environment.NewLine;
				legendUpdateStatement += "INNER JOIN " + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + " ON " + sidewalkTable.Schema + "." + sidewalkTable.Name + "." + sidewalkCustomRelationalKey.Name + "=" + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + ".ID" + Environment.NewLine;
				
				// The distinct numeric values are ordered by their ValueDescription alias.
				valuesQuery = @"SELECT DISTINCT " + valueDescriptionColumn + @" 
                                    FROM " + sidewalkTable.Schema + "." + sidewalkTable.Name + @" 
                                    INNER JOIN " + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + " ON " + sidewalkTable.Schema + "." + sidewalkTable.Name + "." + sidewalkCustomRelationalKey.Name + "=" + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + @".ID 
                                    ORDER BY " + valueColumn;
			}
			else if (typeof(LookupValue).IsAssignableFrom(newCol.CustomType.ImitationType))
			{
				// The lookup initializer describes the lookup's own storage table, which is joined
				// in on its ID.
				var lookupEntityDBInitializer = ((CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol);
				var selectValueColumn = lookupEntityDBInitializer.Table.Name + ".ID";
				// Value is the lookup ID and ValueDescription its text. The legend therefore
				// stores IDs while showing descriptions, and the list is ordered by description.
				var valueDescriptionColumn = lookupEntityDBInitializer.Table.Name + ".Description AS ValueDescription, " + lookupEntityDBInitializer.Table.Name + ".ID AS Value";
				var valueColumn = lookupEntityDBInitializer.Table.Name + ".Description";

				legendFieldType = LegendFieldType.NumeralOrString;
				drarovelFieldType = DRAROVELFieldType.TGISDOUBLE;
				// Field length 225 here versus 9 in the date and numeric branches.
				featureTablelFieldLength = 225;
				decimalPlaces = 0;

				legendUpdateStatement = "UPDATE shp SET shp.LegendValue=" + selectValueColumn + " FROM RSUser." + shpFeatureTableName + " shp ";
				legendUpdateStatement += "INNER JOIN " + sidewalkTable.Schema + "." + sidewalkTable.Name + " ON shp.ID=" + sidewalkTable.Schema + "." + sidewalkTable.Name + "." + sidewalkCustomRelationalKey.Name + Environment.NewLine;
				legendUpdateStatement += "INNER JOIN " + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + " ON " + sidewalkTable.Schema + "." + sidewalkTable.Name + "." + sidewalkCustomRelationalKey.Name + "=" + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + ".ID" + Environment.NewLine;
				// Extra join from the custom column, which holds a lookup ID, to the lookup
				// table's ID column.
				legendUpdateStatement += "INNER JOIN " + lookupEntityDBInitializer.Table.Schema + "." + lookupEntityDBInitializer.Table.Name + " ON " + lookupEntityDBInitializer.Table.Schema + "." + lookupEntityDBInitializer.Table.Name + ".ID=" + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + "." + newCol.Name + Environment.NewLine;

				valuesQuery = @"SELECT DISTINCT " + valueDescriptionColumn + @" 
                                    FROM " + sidewalkTable.Schema + "." + sidewalkTable.Name + @" 
                                    INNER JOIN " + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + " ON " + sidewalkTable.Schema + "." + sidewalkTable.Name + "." + sidewalkCustomRelationalKey.Name + "=" + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + @".ID 
                                    INNER JOIN " + lookupEntityDBInitializer.Table.Schema + "." + lookupEntityDBInitializer.Table.Name + " ON " + lookupEntityDBInitializer.Table.Schema + "." + lookupEntityDBInitializer.Table.Name + ".ID=" + sidewalkCustomTable.Schema + "." + sidewalkCustomTable.Name + "." + newCol.Name + @"
                                    ORDER BY " + valueColumn;
			}
			else{
				// Reached for any type not covered above. The handler calls this only for
				// non-string columns.
				throw new NotSupportedException();
			}

			return new RSLegendFieldFlatModel(App.OM.Sidewalk.RoadsoftLayerType.ID, sqlLegendName, newCol.DisplayName, legendFieldType, legendUpdateStatement, valuesQuery, drarovelFieldType, featureTablelFieldLength, decimalPlaces);
		}

		/// <summary>
		/// Builds the filter-field row for one custom column: format and type come from the
		/// column's storage type, and the operator list from those two. Booleans are limited to a
		/// list, allow a single value and show two columns. Lookup fields are redirected to the
		/// lookup table's Description with a checkbox list. Other fields read their record source
		/// straight from the custom table.
		/// </summary>
		private RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField ParseSidewalkFilterField(CustomColumn newCol, EntityDBInitializer sidewalkCustom, CustomFieldsDefinitionChangingEventArgs e)
		{
			var filterFieldTable = sidewalkCustom.Table.Name;
			// Every custom field gets the same FieldDescription, and DeleteSidewalkFilterFields
			// also matches on it.
			var filterFieldDescription = "Custom -Sidewalk";

			var filterFieldFormat = RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldFormat(newCol.Attribute.Type);
			// columns comes back from GetFilterFieldType and is replaced with 2 for booleans just
			// below.
			var filterFieldType = RoadsoftDBSetFilterLegendLabelExtensions.GetFilterFieldType(newCol.CustomType.ImitationType, filterFieldFormat, out var columns);
			var operatorsString = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldOperators(filterFieldFormat, filterFieldType);
			// True for booleans and lookup types, the two cases with a fixed set of values.
			var limitToList = newCol.CustomType.ImitationType == typeof(bool) || CrudHelper.IsLookupValue(newCol.CustomType.ImitationType);
			var allowMultipleValues = true;
			var dontCacheRecordSource = true;
			if (newCol.CustomType.ImitationType == typeof(bool))
			{
				allowMultipleValues = false;
				columns = 2;
			}

			string filterFieldRecordSource;
			var filterFieldName = newCol.Name;
			//these overrides are used when the custom field is of the lookup type
			if (newCol.CustomType.Type == CustomFieldTypes.LookupValueCustomField)
            {
				// For lookups the filter points at the lookup table's Description column rather
				// than the custom table's ID column.
				filterFieldTable = ((EntityDBInitializer)((CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(newCol)).Table.Name;
				filterFieldName = "Description";
				filterFieldFormat = FilterFieldFormat.CheckboxList;
				ColumnAttribute lookupIDColumn;
				filterFieldRecordSource = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldLookupRecordSource(newCol, sidewalkCustom, out lookupIDColumn);
			}
			else
			{
				// Non-lookup fields take their record source from the custom table and the column
				// attribute.
				filterFieldRecordSource = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldRecordSource(sidewalkCustom.Table, newCol.Attribute);
			}
			return new RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField(filterFieldName, filterFieldTable, newCol.DisplayName, filterFieldType, filterFieldFormat, columns, limitToList, allowMultipleValues, operatorsString, filterFieldDescription, filterFieldRecordSource, dontCacheRecordSource);
		}
		
		/// <summary>
		/// Refreshes the legend fields, the filter builder and the selection after the custom field definitions changed.
		/// </summary>
		private void _DBSet_DBSetCustomFieldsDefinitionChanged(object sender, EventArgs e)
		{
			// Called after the definition change has completed. It first discards the legend field
			// list and the layer's filter builder so both reflect the new columns.
			var layer = (BuiltinMapLayer)MapLayer;
			layer.ResetLegendFieldList();

			layer.FilterBuilder = null;
			// InstantiateFilterBuilder sets the manager's FilterBuilder. When the layer's builder
			// is still null afterwards, the next step hands the layer that same builder.
			InstantiateFilterBuilder();

			if (layer.FilterBuilder == null)
			{
				layer.FilterBuilder = base.FilterBuilder;
			}

			// Only an open module needs its grid and selection rebuilt for the new columns.
			if (IsModuleOpen())
			{
				// Entity and PR group are captured first because BuildSelectionViewModel replaces
				// the selection view model they came from.
				SidewalkModel currentEntity = (SidewalkModel)ModuleSelectionManager.Selection.Entity;
				IShapeGroup shapeGroup = ModuleSelectionManager.Selection.PRNo;

				try
				{
					_SilenceMiniMapPopulation = true;
					// Makes the item grid rebuild its columns so added or removed custom fields
					// show up.
					ModuleDockParentForm.RefreshItemDataGridViewColumns = true;
					BuildSelectionViewModel(MapLayer.SelectedUIDs, currentEntity.UID);
				}
				finally
				{
					// Runs even when the rebuild throws, so the previous selection is restored and
					// the silence flag is always cleared. The mini map is then updated once.
					ModuleSelectionManager.SetSelection(shapeGroup, currentEntity);
					_SilenceMiniMapPopulation = false;
					SidewalkDataManager.LastBuildPRNo = EntityMirrorHelpers.GetPRNo(App.OM.Sidewalk.ShapeLayer.LinearReferenceType, CurrentSidewalk);
					SidewalkDataManager.UpdateCurrentFeature(CurrentSidewalk.ID);
				}
			}
		}

		public SidewalkModel CurrentModuleSelection
		{
			get { return CurrentSidewalk; }
		}

        /// <summary>
        /// Converts the number to PR and returns all sidewalk list items on that PR as a DataTable.
        /// </summary>
        public DataTable GetFeaturesForPRNo(int prno)
        {
            return SharedUtils.ToDataTable(App.Application.OM.ListItem.RetrieveByPR((PR)prno).ToList());
        }

		/// <summary>
		/// Reads through CurrentSidewalk, so it throws NullReferenceException when no sidewalk is
		/// current.
		/// </summary>
		public int CurrentModuleSelectionUID
		{
			get { return CurrentSidewalk.UID; }
		}

		/// <summary>
		/// Gets or sets the current selected sidewalk.
		/// </summary>
		public SidewalkModel CurrentSidewalk
		{
			get { return _CurrentSidewalk; }
			// The previous model is always unhooked and disposed first. Callers therefore pass a
			// fresh instance, as SelectCurrentSidewalkFromSelection does by retrieving one each
			// time.
			private set
			{
				if (_CurrentSidewalk != null)
				{
					_CurrentSidewalk.WorkOrderPrintRequest -= WorkOrder_RequestPrint;
					_CurrentSidewalk.WorkOrderDeleteRequest -= WorkOrder_RequestDelete;
					_CurrentSidewalk.Dispose();
				}

				_CurrentSidewalk = value;
				if (_CurrentSidewalk != null)
				{
					// Filter by RelationalID and Module
					_CurrentSidewalk.WorkOrders = new System.Collections.ObjectModel.ObservableCollection<WorkOrder>(
						App.OM.WorkOrderDBSet.Where(ins => ins.WoItems.Any(wo => wo.SidewalkID == _CurrentSidewalk.ID)));

					_CurrentSidewalk.Inspections = new System.Collections.ObjectModel.ObservableCollection<Inspection>(
						App.OM.InspectionDBSet.Where(ins => ins.SidewalkID == _CurrentSidewalk.ID));

					// Print and delete requests from the work-order views reach this manager only
					// while the model is current.
					_CurrentSidewalk.WorkOrderPrintRequest += WorkOrder_RequestPrint;
					_CurrentSidewalk.WorkOrderDeleteRequest += WorkOrder_RequestDelete;
				}

				// value.ID is read only when the module is open and not silenced. The Closed
				// handler clears the dock form before it assigns null, so this branch is skipped
				// in that case.
				if (IsModuleOpen())
				{
					ModuleDockParentForm.BindingContext = value;

					if (!_SilenceMiniMapPopulation)
					{
						SidewalkDataManager.LastBuildPRNo = EntityMirrorHelpers.GetPRNo(App.OM.Sidewalk.ShapeLayer.LinearReferenceType, CurrentSidewalk);
						SidewalkDataManager.UpdateCurrentFeature(value.ID);
					}
				}

				// Raises the property notification first, then the CurrentSidewalkChanged event.
				OnPropertyChanged("CurrentSidewalk");
				OnCurrentSidewalkChanged();
			}
		}

		/// <summary>
		/// Deletes only after a Yes answer. The work order is then removed from the current model's
		/// collection so the view drops it.
		/// </summary>
		private void WorkOrder_RequestDelete(object sender, WorkOrder e)
		{
			if (MessageBox.Show("Delete Work Order?", "Delete", MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning) != DialogResult.Yes)
			{
				return;
			}
			e.Delete();
			CurrentSidewalk.WorkOrders.Remove(e);
		}


		public event EventHandler CurrentSidewalkChanged;

		public override ILookupManager Lookups
		{
			get { return global::DALRINOR.Roadsoft.Sidewalk.OM.PCL.Lookups.CustomLookupManager; }
		}

		public override string Name
		{
			[DebuggerStepThrough]
			get { return "Sidewalk Module"; }
		}

		public override IModuleSettings Settings
		{
			get { return SidewalkSettings; }
		}

		/// <summary>
		/// The manager is created on first read and stored through the private setter, so its
		/// current-feature and mini-map button events get wired.
		/// </summary>
		public EntityMirrorRoadsoftDataManager<SidewalkModel> SidewalkDataManager
		{
			get
			{
				if (_SidewalkDataManager == null)
				{
					return SidewalkDataManager = new EntityMirrorRoadsoftDataManager<SidewalkModel>(App.OM.Sidewalk, (BuiltinMapLayer)MapLayer, this);
				}
				return _SidewalkDataManager;
			}
			// Moves the four event subscriptions from the old manager to the new one; assigning
			// null just detaches them.
			private set
			{
				if (_SidewalkDataManager != null)
				{
					_SidewalkDataManager.CurrentFeatureIDChanged -= _DataManager_CurrentFeatureIDChanged;

					_SidewalkDataManager.MiniMapAdjustClicked -= _SidewalkDataManager_MiniMapAdjustClicked;
					_SidewalkDataManager.MiniMapDeleteClicked -= _SidewalkDataManager_MiniMapDeleteClicked;
					_SidewalkDataManager.MiniMapSplitClicked -= _SidewalkDataManager_MiniMapSplitClicked;
				}

				_SidewalkDataManager = value;

				if (_SidewalkDataManager != null)
				{
					_SidewalkDataManager.CurrentFeatureIDChanged += _DataManager_CurrentFeatureIDChanged;

					_SidewalkDataManager.MiniMapAdjustClicked += _SidewalkDataManager_MiniMapAdjustClicked;
					_SidewalkDataManager.MiniMapDeleteClicked += _SidewalkDataManager_MiniMapDeleteClicked;
					_SidewalkDataManager.MiniMapSplitClicked += _SidewalkDataManager_MiniMapSplitClicked;
				}
			}
		}

		/// <summary>
		/// List items on the current sidewalk's PR as a DataTable; needs a current sidewalk.
		/// </summary>
		public DataTable SidewalkDataTable
		{
			get
			{
				return App.OM.ListItem.RetrieveByPR(CurrentSidewalk.PRNo).ToDataTable();
			}
		}

		public SidewalkSettings SidewalkSettings
		{
			// Used when InitializeSettings found nothing saved: the application's own settings
			// object is cast and cached in _Settings.
			get { return _Settings ?? (_Settings = (SidewalkSettings)_App.Settings); }
		}

		public override bool SupportsDataInterface
		{
			get { return true; }
		}

		/// <summary>
		/// Built on first use. Closing the form clears the field, so the next read creates a new
		/// one.
		/// </summary>
		protected override Form FindForm
		{
			get
			{
				if (_FindForm == null)
				{
					_FindForm = new FindSidewalkForm((BuiltinMapLayer)ModuleLayer, _Settings.FindFeatureFormSettings);
					_FindForm.FormClosed += (e, o) => { _FindForm = null; };
				}
				return _FindForm;
			}
		}

		/// <summary>
		/// Derived from ModuleType on each read rather than cached.
		/// </summary>
		private RoadsoftLayerType LayerType
		{
			get { return SharedUtils.GetLayerForModule(ModuleType); }
		}

		private ModuleSelectionManager ModuleSelectionManager
		{
			get
			{
				if (_ModuleSelectionManager == null)
				{
					// Subscribed only here, so the handler is attached once for the life of the
					// manager.
					_ModuleSelectionManager = new ModuleSelectionManager(false);
					_ModuleSelectionManager.SelectionChanged += ModuleSelectionManager_SelectedShapeChanged;
				}
				return _ModuleSelectionManager;
			}
		}

		/// <summary>
		/// Reading this property builds the form when none exists, which is why IsModuleOpen checks
		/// the field instead. The form is stored through the setter so its events get wired.
		/// </summary>
		private EntityMirrorModuleDockParentForm ModuleDockParentForm
		{
			get
			{
				if (_ModuleDockParentForm == null)
				{
					var assetDictionary = new Dictionary<string, ModelListInitializationHelper>();
					// A new obstruction form is made with each dock form, and UndoActivated
					// refreshes the one held here.
					ObstructionForm = new ObstructionForm(this);

					// Sidewalk specific Dictionary, dock state stuff goes here.
					assetDictionary.Add(ObstructionForm.PersistString,
						new ModelListInitializationHelper(ObstructionForm, DockState.DockRight));

					// The activity forms get a callback that refreshes the data manager's map
					// layer and a getter that reads CurrentSidewalk when called. They therefore
					// always work on the sidewalk current at that moment.
					var activitiesDictionary =
						SidwalkActivityBuilder.BuildSidewalkActivities(_App.OM.Sidewalk, _Settings, ModuleType, (
							() => { _SidewalkDataManager.MapLayer.DataUpdated(); }), () => { return CurrentSidewalk; },
							OnSidewalkModuleDockParentOnLookupEditRequested,
							CoreUtils.GlobalUserInfo[ModuleType], "");
					assetDictionary.AddRange(activitiesDictionary);

					ModuleDockParentForm = new EntityMirrorModuleDockParentForm(App.OM.Sidewalk,
									SidewalkSettings,
									CoreUtils.GlobalUserInfo[ModuleType],
									SidewalkDataManager,
									this,
									(BuiltinMapLayer)MapLayer,
									ViewManager,
									assetDictionary,
									this.ModuleSelectionManager)
					{
						Name = "Sidewalk",
						TabText = "Sidewalk",
						CloseButton = true,
						CloseButtonVisible = true
					};
					// Any permission other than Admin marks the tab as read only.
					if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk] != ModulePermissions.Admin)
					{
						ModuleDockParentForm.TabText = ModuleDockParentForm.TabText + " (Read Only)";
					}
					ModuleDockParentForm.Icon = Resources.Sidewalk_icon;
					ModuleDockParentForm.ShowDefaultEditButton = true;
				}
				return _ModuleDockParentForm;
			}
			// Unhooks every handler from the old form and disposes it unless it is already
			// disposed or disposing, then hooks the same handlers on the new one. Assigning null
			// just releases the old form.
			set
			{
				if (_ModuleDockParentForm != null)
				{
					_ModuleDockParentForm.Closed -= _SidewalkModuleDockParent_Closed;
					_ModuleDockParentForm.FormClosing -= Closing;
					_ModuleDockParentForm.CustomFieldLookupEditRequested -= OnSidewalkModuleDockParentOnCustomFieldLookupEditRequested;
					_ModuleDockParentForm.DeleteLocationRequested -= OnSidewalkModuleDockParentOnDeleteLocationRequested;
					_ModuleDockParentForm.EditLocationRequested -= OnSidewalkModuleDockParentOnEditLocationRequested;
					_ModuleDockParentForm.LookupEditRequested -= OnSidewalkModuleDockParentOnLookupEditRequested;
					_ModuleDockParentForm.MultiEditRequested -= OnSidewalkModuleDockParentOnMultiEditRequested;
					_ModuleDockParentForm.AddReminderRequested -= OnSidewalkModuleDockParentOnAddReminderRequested;
					_ModuleDockParentForm.AssetSaved -= ModuleDockParent_AssetSaved;
					_ModuleDockParentForm.CurrentSelectionRemoveClicked -= ModuleDockParent_CurrentSelectionRemoved;
					_ModuleDockParentForm.DockStateApplied -= ModuleDockParent_DockStateApplied;
					_ModuleDockParentForm.UndoActivated -= ModuleDockParentForm_UndoActivated;
					_ModuleDockParentForm.PrintScreenReportRequested -= ModuleDockParentForm_PrintScreenReportRequested;

					if (!_ModuleDockParentForm.IsDisposed && !_ModuleDockParentForm.Disposing)
					{
						_ModuleDockParentForm.Dispose();
					}
				}

				_ModuleDockParentForm = value;
				if (_ModuleDockParentForm != null)
				{
					_ModuleDockParentForm.UndoActivated += ModuleDockParentForm_UndoActivated;
					_ModuleDockParentForm.DockStateApplied += ModuleDockParent_DockStateApplied;
					_ModuleDockParentForm.AssetSaved += ModuleDockParent_AssetSaved;
					_ModuleDockParentForm.CurrentSelectionRemoveClicked += ModuleDockParent_CurrentSelectionRemoved;
					_ModuleDockParentForm.Closed += _SidewalkModuleDockParent_Closed;
					_ModuleDockParentForm.FormClosing += Closing;
					_ModuleDockParentForm.CustomFieldLookupEditRequested += OnSidewalkModuleDockParentOnCustomFieldLookupEditRequested;
					_ModuleDockParentForm.DeleteLocationRequested += OnSidewalkModuleDockParentOnDeleteLocationRequested;
					_ModuleDockParentForm.EditLocationRequested += OnSidewalkModuleDockParentOnEditLocationRequested;
					_ModuleDockParentForm.LookupEditRequested += OnSidewalkModuleDockParentOnLookupEditRequested;
					_ModuleDockParentForm.MultiEditRequested += OnSidewalkModuleDockParentOnMultiEditRequested;
					_ModuleDockParentForm.AddReminderRequested += OnSidewalkModuleDockParentOnAddReminderRequested;
					_ModuleDockParentForm.PrintScreenReportRequested += ModuleDockParentForm_PrintScreenReportRequested;
				}
			}
		}

		/// <summary>
		/// Shows the print menu at the mouse position.
		/// </summary>
		private void ModuleDockParentForm_PrintScreenReportRequested(object sender, EventArgs e)
		{
			PrintContextMenuStrip.Show(Cursor.Position);
		}

		/// <summary>
		/// Builds a new strip on each read. It always offers the single-side print, and adds the
		/// cross-count item only when another sidewalk on the PR shares the current one's FWSegID.
		/// </summary>
		private ContextMenuStrip PrintContextMenuStrip
		{
			get
			{
				_PrintContextMenuStrip = new ContextMenuStrip();
				_PrintContextMenuStrip.Items.Add(PrintSingleSideItem);
				if (EvaluateCurrentSidewalkSelection())
				{
					_PrintContextMenuStrip.Items.Add(PrintCrossCountItem);
				}
				return _PrintContextMenuStrip;
			}
		}

		/// <summary>
		/// Created once. A click prints the current sidewalk, and errors are shown rather than
		/// thrown out of the click handler.
		/// </summary>
		private ToolStripMenuItem PrintSingleSideItem
		{
			get
			{
				if (_PrintSingleSideItem == null)
				{
					_PrintSingleSideItem = new ToolStripMenuItem("Print Selected Sidewalk");
					_PrintSingleSideItem.Click += delegate (object sender, EventArgs args)
					{
						try
						{
							SingleSide_RequestPrint(sender, CurrentSidewalk.ID);
						}
						catch (Exception ex)
						{
							CommonUtils.DisplayException(ex);
						}
					};
				}
				return _PrintSingleSideItem;
			}
		}

		/// <summary>
		/// Prints both sides when another sidewalk on the same PR shares the FWSegID, and falls
		/// back to the single-side report otherwise.
		/// </summary>
		private ToolStripMenuItem PrintDoubleSideItem
		{
			get
			{
				if (_PrintDoubleSideItem == null)
				{
					_PrintDoubleSideItem = new ToolStripMenuItem("Print Selected Sidewalks Both Sides of Street");
					_PrintDoubleSideItem.Click += delegate (object sender, EventArgs args)
					{
						try
						{
							if (EvaluateCurrentSidewalkSelection())
							{
								DoubleSide_RequestPrint(sender, CurrentSidewalk.ID, CurrentSidewalk.FWSegID);
							}
							else
							{
								SingleSide_RequestPrint(sender, CurrentSidewalk.ID);
							}
						}
						catch (Exception ex)
						{
							CommonUtils.DisplayException(ex);
						}
					};
				}
				return _PrintDoubleSideItem;
			}
		}

		/// <summary>
		/// Created once. A click runs the cross-counties report for the current sidewalk and its
		/// FWSegID.
		/// </summary>
		private ToolStripMenuItem PrintCrossCountItem
		{
			get
			{
				if (_PrintCrossCountItem == null)
				{
					_PrintCrossCountItem = new ToolStripMenuItem("Print Selected Sidewalks Both Sides of Street");
					_PrintCrossCountItem.Click += delegate (object sender, EventArgs args)
					{
						try
						{
								CrossCounties_RequestPrint(sender, CurrentSidewalk.ID, CurrentSidewalk.FWSegID);
						}
						catch (Exception ex)
						{
							CommonUtils.DisplayException(ex);
						}
					};
				}
				return _PrintCrossCountItem;
			}
		}

		/// <summary>
		/// Replaced each time the dock form is built.
		/// </summary>
		private ObstructionForm ObstructionForm { get; set; }

		/// <summary>
		/// This property and the four below tell the base work-order logic which tables and columns
		/// hold sidewalk work orders.
		/// </summary>
		public override string WorkOrderTableName
		{
			get
			{
				return "Sidewalk_WorkOrder";
			}
		}

		public override string WorkOrderActivityTableName
		{
			get
			{
				return "zlkSidewalk_Activity";
			}
		}

		public override string WorkOrderAssetTableName
		{
			get
			{
				return "Sidewalk_WOSidewalk";
			}
		}

		public override string WorkOrderAssetColAssetIDName
		{
			get
			{
				return "SidewalkID";
			}
		}

		public override string WorkOrderAssetColActivityName
		{
			get
			{
				return "Activity";
			}
		}

		/// <summary>
		/// Opens the line editor for a new sidewalk. With a road layer present, it starts on the
		/// selected roads' extent (argument 20), or on the visible extent when no road is selected;
		/// without a road layer the extent stays Empty. Each returned line is saved as a sidewalk,
		/// the last one is selected, and the module opens on the first line's asset.
		/// </summary>
		internal void AddSidewalk()
		{
			try
			{
				Extent extent = Extent.Empty;

				if (ViewManager.CurrentView.MapLayers.Contains(RoadsoftLayerType.Road))
				{
					var roadLayer = ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];
					if (!roadLayer.IsSelectionEmpty)
					{
						extent = roadLayer.GetSelectionExtent(20);
					}
					else
					{
						extent = (Extent)ViewManager.CurrentView.Viewer.VisibleExtent;
					}
				}

				//Options available to the user when editing the line
				var templates = true;
				// The editor allows templates and both the EO and reversed offset options.
				var offsetOption = LinearReferenceOffsetOption.EOandReversed;

				//Initial shape symbology...
				// specific values we want to set
				var shape = new DRAROVEL_ParamsLine
				{
					Color = Color.Gray,
					OutlineStyle = DRAROVEL_PenStyle.Solid,
					OutlinePattern = DRAROVEL_BrushStyle.Solid,
					OutlineColor = Color.Black,
					OutlineWidth = -5,
					Style = DRAROVEL_PenStyle.Solid
				};

				//Initialization parameters for the shape editor
				var drarovelPointZControlConfiguration = new MapPointEditConfiguration(templates, offsetOption, shape)
				{
					ShapePresentationReference = LinearReferenceType.OffsetLine,
					Text = "Sidewalk Location",
					Offset = OFFSET
				};

				// The sidewalk layer becomes the active layer once the new shapes are saved.
				var layer = (BuiltinMapLayer)ViewManager.CurrentView.MapLayers[LayerType];

				//This does the actual validation and creation after the user initializes drarovelPointZControlConfiguration from the UI.
				Action<IEnumerable<LineAddEditData>> onDataComplete = datas =>
				{
					if (datas != null)
					{
						SidewalkModel lastSidewalk = null;

						// While hushed, BuildSelectionViewModel returns at once, so saving several
						// shapes does not rebuild the selection for each one.
						using (new HushHelper(REPLACE_SELECTION_SILENCER))
						{
							foreach (LineAddEditData data in datas)
							{
								lastSidewalk = SaveNewSidewalk(data, true);
							}
						}

						ViewManager.CurrentView.ActiveLayer = layer;
						// datas must hold at least one line, because lastSidewalk is used here
						// without a null check.
						lastSidewalk.IsSelected = true;
						lastSidewalk.IsSelectedOnMap = true;

						LineAddEditData firstData = datas.FirstOrDefault();

						if (firstData != null)
						{
							var lineRef = firstData.LinearReference;
							if (lineRef != null)
							{
								// SaveNewSidewalk has written the new sidewalk ID into AssetID, so
								// the module opens on the record just created.
								var info = new ModuleInfo(lineRef.AssetID, lineRef.CorridorID);
								Show(info);
							}
							else
							{
								this.Show();
							}
						}
					}
				};
				IEnumerable<LineAddEditData> drarovelParamsLines = LineAddEditForm.AddLine(ViewManager, LayerType, RoadsoftNetwork.Road, extent, drarovelPointZControlConfiguration, onDataComplete);
				onDataComplete(drarovelParamsLines);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Loads list items for the map-selected UIDs, marks them selected and groups them by PR
		/// after loading the PR names. It fills one "PR Selection" option with every PR group,
		/// selects the first group and hands the view model to the selection manager. Returns at
		/// once while REPLACE_SELECTION_SILENCER is hushed.
		/// </summary>
		private void BuildSelectionViewModel(IEnumerable<int> uids, int selectedUID)
		{
			if (HushHelper.IsKeyHushed(REPLACE_SELECTION_SILENCER))
			{
				return;
			}

			IEnumerable<SidewalkListItem> data = App.OM.ListItem.RetrieveByUIDs(uids);
			foreach (SidewalkListItem sidewalkListItem in data)
			{
				if (uids.Contains(sidewalkListItem.UID))
				{
					sidewalkListItem.IsSelectedOnMap = true;
				}
			}

			//group by PR
			var prGroups = data.GroupBy(sw => sw.PRNo);
			// Names for all PRs in the selection are loaded in one call before the groups are
			// used.
			SharedDAL.OM.PR.LoadPRNames(prGroups.Select(gr => gr.Key));

			var groupedByPrSelection = new Dictionary<PR, IEnumerable<SidewalkListItem>> ();

			foreach (var gr in prGroups)
			{
				foreach (var listItem in gr)
				{
					// Each item is given its group's key, so items and groups refer to the same PR
					// value whose name was loaded.
					listItem.PRNo = gr.Key;
				}

				groupedByPrSelection.Add(gr.Key, gr);
			}

			//initialize a bunch of options, add the available PRs to this option...
			var shapeSelectionOptions = new List<ShapeGroupSelectionOption>();
			var prShapeGroups = new ObservableCollection<IShapeGroup>();
			prShapeGroups.AddRange(groupedByPrSelection.Keys);

			var prShapeGroupOption = new ShapeGroupSelectionOption()
			{
				TabTitle = "PR Selection",
				ShapeGroups = prShapeGroups
			};
			shapeSelectionOptions.Add(prShapeGroupOption);

			//do a pass on the group list, iterate over the SidewalkModels contained within, and if it
			//displays true for selection status, add it as a selected entity to the group
			foreach (var grp in groupedByPrSelection)
			{
				var prGroup = grp.Key;

				foreach (var listItem in grp.Value)
				{
					if (uids.Contains(listItem.UID))
					{
						listItem.IsSelectedOnMap = true;
					}
					
					foreach (var selectionOption in shapeSelectionOptions)
					{
						selectionOption.AddGroupMember(prGroup, listItem);
					}
				}
			}

			foreach (var selectionOption in shapeSelectionOptions)
			{
				// The first PR group is selected in every option. With no list items ShapeGroups
				// is empty and First throws, which is why SelectionChanged_NoDelay checks for UIDs
				// first.
				selectionOption.UpdateSelection((IShapeGroup)selectionOption.ShapeGroups.First(), null);
			}

			var viewModel = new ShapeGroupSelectionViewModel(shapeSelectionOptions)
			{
				CurrentSelectionOption = shapeSelectionOptions[0]
			};

			// The false argument is passed on to UpdateShapeGroupViewModel unchanged.
			ModuleSelectionManager.UpdateShapeGroupViewModel(viewModel, false);
		}

		/// <summary>
		/// Closes only an existing form; the Closed handler then releases it and clears the current
		/// sidewalk.
		/// </summary>
		public override void Close()
		{
			if (_ModuleDockParentForm != null)
			{
				_ModuleDockParentForm.Close();
			}
		}

		/// <summary>
		/// Settings are saved whenever the dock form starts closing.
		/// </summary>
		private void Closing(object o, FormClosingEventArgs e)
		{
			SidewalkSettings.Save();
		}

		/// <summary>
		/// Copies the sidewalk row through a stored procedure with new mileposts, passing the
		/// length in feet. For example, BMP 0.100 and EMP 0.350 give 0.25 mile, which is 1320 feet.
		/// Returns the new row's ID.
		/// </summary>
		private int CopyCurrentSidewalk(DbTransaction transaction, int originalID, decimal newbmp, decimal newemp)
		{
			int newlength = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet(newemp - newbmp);
			return (int)Procs.GetScalar(transaction, "dbo.Sidewalk_CopySidewalk",
				"@ID", originalID,
				"@NewBMP", newbmp,
				"@NewEMP", newemp,
				"@NewLength", newlength);
		}

		/// <summary>
		/// After a Yes answer, deletes the current sidewalk and its shape. With other shapes
		/// selected, it rebuilds the selection and moves to a neighbour; otherwise it closes the
		/// module.
		/// </summary>
		internal void DeleteCurrentSidewalk()
		{
			try
			{
				if (MessageBox.Show("Are you sure you want to delete the selected sidewalk?", "Delete Sidewalk?",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}

				// Worked out before the delete: true when any selected UID other than the current
				// one is on the map.
				var selectionIsMultiple = MapLayer.SelectedUIDs.Any(ui => ui != CurrentSidewalk.UID);
				_SilenceMiniMapPopulation = true;

				//before deleting, store the following dataset, be able to reset the selection viewmodel
				SidewalkListItem prevSelectedEntity = null;
				IShapeGroup prevShapeGroup = null;

				// With more than one entity on the PR, another one is remembered so the selection
				// can return to it after the rebuild.
				if (ModuleSelectionManager.Selection.EntitiesOnPR.Count > 1)
				{
					prevSelectedEntity = (SidewalkListItem)ModuleSelectionManager.Selection.EntitiesOnPR.First(ob => ((SidewalkListItem)ob).ID != CurrentSidewalk.ID);
					prevShapeGroup = ModuleSelectionManager.Selection.PRNo;
				}
			
				CurrentSidewalk.Dispose();
				// The model is disposed before Delete, and its UID is still read below for the
				// shape delete.
				CurrentSidewalk.Delete();
				
				// The hush stops the layer's selection change from rebuilding the view model while
				// the shape is removed.
				using (new HushHelper(REPLACE_SELECTION_SILENCER))
				{
					((BuiltinMapLayer)MapLayer).DeleteShapeSynchronized(CurrentSidewalk.UID, true);
				}
				
				// Tells the mini map to rebuild all features on its next update.
				SidewalkDataManager.MiniMapRebuildAll = true;
				if (selectionIsMultiple)
				{
					BuildSelectionViewModel(MapLayer.SelectedUIDs, 0);

					if (prevSelectedEntity != null)
					{
						// Goes back to the remembered neighbour on the same PR, or else to the PR
						// of the current selection.
						ModuleSelectionManager.SetSelection((PR)prevShapeGroup.ID, prevSelectedEntity.ID);
					}
					else
					{
						ModuleSelectionManager.SetSelection(ModuleSelectionManager.Selection.PRNo);
					}

					SelectCurrentSidewalkFromSelection();

					// The flag is cleared only after the new current sidewalk is chosen, and then
					// the mini map is pointed at it once.
					_SilenceMiniMapPopulation = false;
					SidewalkDataManager.LastBuildPRNo = EntityMirrorHelpers.GetPRNo(App.OM.Sidewalk.ShapeLayer.LinearReferenceType, CurrentSidewalk);
					SidewalkDataManager.UpdateCurrentFeature(CurrentSidewalk.ID);
				}
				else
				{
					// With nothing else selected, the form is closed from a background task
					// through Invoke, so Close runs on the form's thread.
					Task.Run(() =>
					{
						//give it a slight pause so that the shape has a chance to complete its delete request and close
						Task.Delay(200);
						_ModuleDockParentForm?.Invoke((ThreadStart)Close);
					});
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Runs the disposing work once, under a lock object created on first use, then detaches
		/// the custom-field handlers attached in Initialize. Base disposal always runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// A second call, or a call made while disposal is already under way, skips the
				// manager-specific work.
				if (Equals(IsDisposed, true) || Equals(IsDisposing, true))
					return;

				// Instance Lock
				Interlocked.CompareExchange(ref _DisposeLock, new Object(), null);
				lock (_DisposeLock)
				{
					IsDisposing = true;
					OnDisposing();
					IsDisposing = false;
				}

				// Remove CustomField Listeners
				App.OM.Sidewalk.CustomFields.CustomFieldsDefinitionChanged -= _DBSet_DBSetCustomFieldsDefinitionChanged;
				App.OM.Sidewalk.CustomFields.CustomFieldsDefinitionChanging -= _DBSet_DBSetCustomFieldsDefinitionChanging;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Lets the user redraw the current sidewalk's line. Unsaved edits are kept when the user
		/// answers Yes and undone otherwise. The editor starts from the existing shape and a line
		/// reference built from the selected list item; a null result leaves everything unchanged.
		/// </summary>
		internal void EditCurrentSidewalk()
		{
			int originalSidewalkEntityUID = CurrentSidewalk.UID;
			try
			{
				if (CurrentSidewalk.IsDirty)
				{
					if (MessageBox.Show(HostingForm, "You have unsaved changes, would you like to keep them?", "Save changes?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{
						CurrentSidewalk.Undo();
					}
				}

				var templates = true;
				var offsetOption = LinearReferenceOffsetOption.EOandReversed;

				var drarovelStyle = new DRAROVEL_ParamsLine
				{
					// specific values we want to set
					Color = Color.Gray,
					OutlineStyle = DRAROVEL_PenStyle.Solid,
					OutlinePattern = DRAROVEL_BrushStyle.Solid,
					OutlineColor = Color.Black,
					OutlineWidth = -5,
					Style = DRAROVEL_PenStyle.Solid
				};

				var drarovelPointZControlConfiguration = new MapPointEditConfiguration(templates, offsetOption, drarovelStyle)
				{
					ShapePresentationReference = LinearReferenceType.OffsetLine,
					Text = "Sidewalk Location",
					Offset = OFFSET
				};

				drarovelPointZControlConfiguration.OffsetOptions = LinearReferenceOffsetOption.EOandReversed;

				// The shape is fetched by the UID captured before any undo, so it matches the
				// feature on the map.
				var currentSidewalkData = (DRAROVEL_ShapeArc)(ViewManager.CurrentView.MapLayers[LayerType]).GetShape(originalSidewalkEntityUID);

				var currentSidewalk = (SidewalkModel)ModuleSelectionManager.Selection.Entity;
				var sidewalkListItem = (SidewalkListItem)ModuleSelectionManager.Selection.EntitiesOnPR.First(
					ent => ((IEntityModel)ent).ID == currentSidewalk.ID);
				// The reference carries the list item's mileposts, segment, PR and side, plus the
				// current model's BPT, so the editor opens at the stored position.
				var lineRef = new LineSingleLinkReference
				{
					AssetID = sidewalkListItem.ID,
					LinkID = sidewalkListItem.FWSegID,
					CorridorID = (int)sidewalkListItem.PRNo,
					EMP = Convert.ToDouble(sidewalkListItem.EMP),
					BMP = Convert.ToDouble(sidewalkListItem.BMP),
					LayerTypeID = (int)LayerType,
					RefPointID = CurrentSidewalk.BPT,
					OffsetPosition = (short)sidewalkListItem.Side
				};

				LineAddEditData data = LineAddEditForm.EditLine(ViewManager, LayerType, RoadsoftNetwork.Road, currentSidewalkData, lineRef,
					drarovelPointZControlConfiguration);

				if (data != null)
				{
					SaveEditedSidewalk(originalSidewalkEntityUID, data, sidewalkListItem);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Builds the module's menu entries by menu type. Add, work-order and rebuild items need
		/// Admin; reports are off only for ReadOnly; import needs a power user who is not
		/// read-only. An item shown in two menus is cloned, because a WinForms ToolStripItem
		/// belongs to only one owner at a time.
		/// </summary>
		protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
		{
			var menus = new Dictionary<MenuType, List<ToolStripItem>>();

			var menuItem = new List<ToolStripItem>();
			//add Sidewalk -> Menu item for editing tools
			var addSidewalk = new ClonableToolStripMenuItem("Add Sidewalk...", Resources.sidewalk, AddFeatureMenu_Click);
			addSidewalk.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk] == ModulePermissions.Admin;
			menuItem.Add(addSidewalk);
			menus.Add(MenuType.EditTools, menuItem);

			//add Sidewalk -> Layer Properties
			var propertiesSubMenu = new List<ToolStripItem>(new ToolStripItem[] { addSidewalk.Clone() });
			menus.Add(MenuType.BaseLayer, propertiesSubMenu);

			var managementSubMenu = new List<ToolStripItem>();

			var workOrderManager = new ClonableToolStripMenuItem("Work Order Manager...", CoreResources.WorkOrderImage);
			workOrderManager.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk] == ModulePermissions.Admin;
			workOrderManager.Click += (s, e) => ShowWorkOrderManager();

			var gwoMenuItem = new ClonableToolStripMenuItem("Generate Work Orders...", CoreResources.WorkOrderImage);
			gwoMenuItem.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk] == ModulePermissions.Admin;
			gwoMenuItem.Click += (s, e) => ShowDataInterfaceForWorkOrders();

			var reportsSubMenu = new List<ToolStripItem>();
			var reportsMenuItem = new ClonableToolStripMenuItem("Sidewalk Reporting...", Resources.sidewalk_report, this.reportsMenu_Click, RoadsoftModuleType.Sidewalk.ToString());
			reportsSubMenu.Add(reportsMenuItem);
			reportsMenuItem.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk] != ModulePermissions.ReadOnly;
			menus.Add(MenuType.Reports, reportsSubMenu);

			//add Sidewalk -> Menu item for showing data interface
			var showDataInterfaceMenuItem = new ClonableToolStripMenuItem("Open Sidewalk Data Interface...", CoreResources.DataInterfaceImage);
			showDataInterfaceMenuItem.Click += (s, e) => ShowDataInterface();

			var resetModuleWindowLayout = new ClonableToolStripMenuItem("Reset Sidewalk Module Dock Window Layout...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, this.ResetModuleDockPanelSettingsMenuItem_Click);
			var resetModuleSettings = new ClonableToolStripMenuItem("Reset Sidewalk Module Settings...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, this._ResetModuleSettings_Click);

			var dashboard = new ClonableToolStripMenuItem("Sidewalk Data Dashboard Form...", CoreResources.DashboardImage);
			dashboard.Click += (s, e) => ShowDashboardForm();

			var documents = new ClonableToolStripMenuItem("Attached Documents", CoreResources.DocumentsImage, this.docsMenu_Click);

			var managementMenuItem = new ClonableToolStripMenuItem("Sidewalk Management", Resources.sidewalk, new ToolStripItem[]
				{
					showDataInterfaceMenuItem, workOrderManager, gwoMenuItem, dashboard
					, new ToolStripSeparator(), documents
				});
			managementSubMenu.Add(managementMenuItem);
			menus.Add(MenuType.Management, managementSubMenu);

			menus.Add(MenuType.DataTools, new List<ToolStripItem>() { resetModuleWindowLayout.Clone() });
			menus.Add(MenuType.MapTools, new List<ToolStripItem>() { resetModuleSettings.Clone() });

			// The Prometric menu holds one disabled item.
			var unimplemented = new[] { new ClonableToolStripMenuItem("Not Enabled") { Enabled = false } };
			menus.Add(MenuType.Prometric, new List<ToolStripItem>(unimplemented));

			var miRecreateShapes = new ClonableToolStripMenuItem("Rebuild Sidewalk Shapes...",
					Resources.sidewalk, recreateShapesMenu_Click);
			miRecreateShapes.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk] == ModulePermissions.Admin;

			var recreationSubMenu = new List<ToolStripItem>();
			var recreationMenuItem = new ClonableToolStripMenuItem("Sidewalk", null);
			recreationMenuItem.DropDownItems.Add(miRecreateShapes.Clone());
			recreationSubMenu.Add(recreationMenuItem);
			menus.Add(MenuType.ShapeManagement, recreationSubMenu);

			//create tools for data tab...
			var dataTools = new List<ToolStripItem>();
			var importData = new ClonableToolStripMenuItem("Import Sidewalk Data...", null, ImportSidewalkMenu_Click);
			
			importData.Enabled = (CoreUtils.GlobalUserInfo.IsPowerUser && !CoreUtils.GlobalUserInfo.ReadOnly);
			dataTools.Add(importData);
			menus.Add(MenuType.DataImport, dataTools);

			return menus;
		}

		/// <summary>
		/// Does the same loading, marking and PR grouping as the start of BuildSelectionViewModel,
		/// without building a view model.
		/// </summary>
		private IEnumerable<IGrouping<PR, IShape>> GetUIDSelection(IEnumerable<int> uids)
		{
			IEnumerable<SidewalkListItem> data = App.OM.ListItem.RetrieveByUIDs(uids);

			foreach (SidewalkListItem sidewalkListItem in data)
			{
				if (uids.Contains(sidewalkListItem.UID))
				{
					sidewalkListItem.IsSelectedOnMap = true;
				}
			}
			// group by PR
			var prGroups = data.GroupBy(sw => sw.PRNo);
			SharedDAL.OM.PR.LoadPRNames(prGroups.Select(gr => gr.Key));

			foreach (var gr in prGroups)
			{
				foreach (SidewalkListItem listItem in gr)
				{
					listItem.PRNo = gr.Key;
				}
			}

			return prGroups;
		}

		public override RoadsoftModuleType ImplementsModule()
		{
			return RoadsoftModuleType.Sidewalk;
		}

		/// <summary>
		/// Imports into the sidewalk DB set from any external layers in the current view. A 1x1
		/// bitmap is passed as the image argument.
		/// </summary>
		private void ImportSidewalkMenu_Click(object sender, EventArgs e)
		{
			ExternalLayerToModuleForm.Import<SidewalkModel>(ViewManager, new Bitmap(1, 1), (DBSet<SidewalkModel>)SidewalkDataManager.DBSet, ViewManager.CurrentView.MapLayers.Where(rs => rs.RSLayerType == RoadsoftLayerType.External), ModuleType, (BuiltinMapLayer)MapLayer);
		}

		/// <summary>
		/// Makes sure the DB context for work-order priority and status lookups exists, runs base
		/// initialization, then creates the data-access object and report engine. It also hooks the
		/// lookup-editor request and the custom-field definition events that Dispose later removes.
		/// </summary>
		public override void Initialize(ViewManager viewManager)
		{
			new DBContextManager("Sidewalk Extras", TsqlLanguageService.Current, new IDBSetInternal[]
			{
				new DBSet<WorkOrderPriorityLookupValue>(CoreUtils.GlobalUserInfo.ConnectionInfo, TsqlLanguageService.Current),
				new DBSet<WorkOrderStatusLookupValue>(CoreUtils.GlobalUserInfo.ConnectionInfo, TsqlLanguageService.Current)
			}).EnsureDBContextExists();

			base.Initialize(viewManager);

			// Create Data Access Object
			global::DALRINOR.Roadsoft.Sidewalk.OM.PCL.DAL.OMDAL = new global::DALRINOR.Roadsoft.Sidewalk.TSQL.PCL.OMDAL(CoreUtils.GlobalUserInfo.ConnectionInfo, SchemaDAL.Current, CoreUtils.GlobalUserInfo.SessionID);
			ReportEngine = new SidewalkReportEngine(_Settings.ReportFormSettings);

			Disposing += (o, e) => { return; };
			// Handles the two enhanced lookups by key; each is refreshed after editing so new
			// values show up. Other keys are ignored.
			global::DALRINOR.Roadsoft.Sidewalk.OM.PCL.Lookups.Instance.LookupEditorRequested += (o, e) =>
			{
				if (e == "CurbRampLookup")
				{
					EnhancedLookupTableEditForm.EditLookup(Lookups.ModuleType, (IEnhancedLookup<EnhancedLookupValue>)global::DALRINOR.Roadsoft.Sidewalk.OM.PCL.Lookups.CurbRampLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk]);
					global::DALRINOR.Roadsoft.Sidewalk.OM.PCL.Lookups.CurbRampLookup.Refresh();
				}
				else if (e == "ObstructionLookup")
				{
					EnhancedLookupTableEditForm.EditLookup(Lookups.ModuleType, (IEnhancedLookup<EnhancedLookupValue>)global::DALRINOR.Roadsoft.Sidewalk.OM.PCL.Lookups.ObstructionLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk]);
					global::DALRINOR.Roadsoft.Sidewalk.OM.PCL.Lookups.ObstructionLookup.Refresh();
				}
			};
			App.OM.Sidewalk.InitializeCustomFieldListeners();
			App.OM.Sidewalk.CustomFields.CustomFieldsDefinitionChanged += _DBSet_DBSetCustomFieldsDefinitionChanged;
			App.OM.Sidewalk.CustomFields.CustomFieldsDefinitionChanging += _DBSet_DBSetCustomFieldsDefinitionChanging;
		}

		/// <summary>
		/// Loads saved sidewalk settings, or falls back to the application's settings when nothing
		/// is stored, and then initializes whichever object was picked against this manager.
		/// </summary>
		protected override void InitializeSettings()
		{
			var settings = ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.Sidewalk, typeof(SidewalkSettings));

			if (settings == null)
			{
				Trace.WriteLine("Initializing settings to their default state.", typeof(SidewalkModuleManager).Name);

				//We need to save at least one the settings to the database to enable auto reset on error capabilities
				//in settings retrieval
				_Settings = SidewalkSettings;
			}
			else
			{
				Trace.WriteLine("Initializing settings to their saved state.", typeof(SidewalkModuleManager).Name);
				_Settings = (SidewalkSettings)settings;
			}

			_Settings.Initialize(this, RoadsoftModuleType.Sidewalk);
		}

		protected override void InstantiateFilterBuilder()
		{
			FilterBuilder = new SidewalkFilterBuilder();
		}

		/// <summary>
		/// Reads the field rather than the property, so checking never creates the dock form.
		/// </summary>
		public override bool IsModuleOpen()
		{
			if (_ModuleDockParentForm == null || _ModuleDockParentForm.Disposing || _ModuleDockParentForm.IsDisposed)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// All list items on the PR, ordered by ByLowestSortPriority.
		/// </summary>
		private IEnumerable<SidewalkListItem> LoadSidewalkListItemsOnPR(PR prr)
		{
			return App.OM.ListItem.RetrieveByPR(prr).Cast<SidewalkListItem>().ByLowestSortPriority();
		}

		/// <summary>
		/// Clears the saved dock layout and flags the form state for reset. An open module is
		/// closed and reopened after the user confirms; a closed one just gets a notice.
		/// </summary>
		private void ResetDockWindowState(bool moduleFormIsOpen)
		{
			if (moduleFormIsOpen)
			{
				if (MessageBox.Show(HostingForm, "The module will be closed and reopened. Unsaved data may be lost." + Environment.NewLine + "Continue?", "Reset Module Window Layout?",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return;
				}
			}

			Close();
			_Settings.DockPanelStateXML = string.Empty;
			_Settings.FormStateReset = true;
			_Settings.Save();
			if (moduleFormIsOpen)
			{
				Show();
			}
			else
			{
				MessageBox.Show(HostingForm, "Module window state has been reset.", "Reset Module Window Layout",
					 MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Writes the edited mileposts, side and length to the list item and the model and saves
		/// the model. It then replaces the map shape, which yields a new UID, rebuilds the
		/// selection around that UID and updates the mini map once at the end.
		/// </summary>
		private void SaveEditedSidewalk(int uid, LineAddEditData data, SidewalkListItem item)
		{
			_SilenceMiniMapPopulation = true;

			item.BMP = Convert.ToDecimal(data.LinearReference.BMP);
			item.EMP = Convert.ToDecimal(data.LinearReference.EMP);
			CurrentSidewalk.Side = data.LinearReference.OffsetPosition;
			CurrentSidewalk.BMP = item.BMP;
			CurrentSidewalk.EMP = item.EMP;
			// CalculatedLength is in miles and the stored length is in feet, so 0.1 mile becomes
			// 528.
			CurrentSidewalk.Length = (double)VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((decimal)data.LinearReference.CalculatedLength);
			CurrentSidewalk.Save();

			var originalFeature = (ViewManager.CurrentView.MapLayers[LayerType]).GetShape(uid);
			var layer = (BuiltinMapLayer)MapLayer;

			int newUID;

			using (new HushHelper(REPLACE_SELECTION_SILENCER))
			{
				// Under the hush the layer change cannot rebuild the selection before the new UID
				// is stored on the item and the model. The old feature's label is carried over.
				newUID = layer.AddOrEditShape(data.Shape.CreateCopy(), item.ID, uid, originalFeature.GetField("Label").ToSafeString());
			}

			item.UID = newUID;
			CurrentSidewalk.UID = newUID;

			// Runs after the UIDs are updated, so the rebuilt view model matches the new shape.
			BuildSelectionViewModel(MapLayer.SelectedUIDs, newUID);

			var info = new ModuleInfo(data.LinearReference.AssetID, data.LinearReference.CorridorID);
			SetCurrentModuleInfo(info);
			item.IsSelectedOnMap = true;

			_SilenceMiniMapPopulation = false;
			SidewalkDataManager.MiniMapRebuildAll = true;
			SidewalkDataManager.LastBuildPRNo = EntityMirrorHelpers.GetPRNo(App.OM.Sidewalk.ShapeLayer.LinearReferenceType, CurrentSidewalk);
			SidewalkDataManager.UpdateCurrentFeature(CurrentSidewalk.ID);
		}

		/// <summary>
		/// Saves a new sidewalk from an editor line and adds its shape. The model must be saved
		/// before the shape is added, because the shape is keyed by the new ID.
		/// </summary>
		private SidewalkModel SaveNewSidewalk(LineAddEditData line, bool select)
		{
			var layer = (BuiltinMapLayer)ViewManager.CurrentView.MapLayers[LayerType];

			var newSidewalk = new SidewalkModel
			{
				Length = (double)line.LinearReference.CalculatedLength,
				AltPRNo = line.LinearReference.CorridorID,
				IsSelectedOnMap = select
			};

			// The editor's length is in miles; it is converted to whole feet before saving.
			int newLength = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((decimal)newSidewalk.Length);
			newSidewalk.Length = newLength;

			newSidewalk.FWSegID = line.LinearReference.LinkID;
			newSidewalk.BMP = Convert.ToDecimal(line.LinearReference.BMP);
			newSidewalk.EMP = Convert.ToDecimal(line.LinearReference.EMP);
			newSidewalk.Side = line.LinearReference.OffsetPosition;
			newSidewalk.BPT = string.Empty;
			newSidewalk.EPT = string.Empty;
			// Default attribute values are applied only when the model's defaults are switched on.
			if (newSidewalk.Defaults.UseDefaults)
			{
				newSidewalk.ApplyDefaultsToModel();
			}
			newSidewalk.Save();

			var sidewalkID = newSidewalk.ID;

			// Written back into the line so the caller can open the module on this sidewalk.
			line.LinearReference.AssetID = sidewalkID;

			// UID -1 asks the layer for a new shape, which starts with the label "Undefined".
			int newUID = layer.AddOrEditShape(line.Shape, sidewalkID, -1, "Undefined");
			newSidewalk.IsSelectedOnMap = select;
			newSidewalk.UID = newUID;
			return newSidewalk;
		}

		/// <summary>
		/// Writes a split in one transaction. Piece 1 updates the current sidewalk's mileposts and
		/// length, and piece 0 becomes a copied row whose ID is returned in new0ID. Any failure
		/// rolls back and is rethrown wrapped. data must hold at least two entries; new2ID is
		/// always 0.
		/// </summary>
		private void SaveSplitToDB(List<DRAROVEL_ShapeArc> data, SidewalkListItem item, out int new0ID, out int new2ID)
		{
			new0ID = 0;
			new2ID = 0; 

			// db call
			var layer = (BuiltinMapLayer)ViewManager.CurrentView.MapLayers[LayerType];

			using (var conn = ((IDAL)SharedDAL.OM).ConnectionProvider.CreateConnection())
			{
				conn.Open();
				using (var transaction = conn.BeginTransaction())
				{
					try
					{
						if (data.ElementAt(1) != null)
						{
							CurrentSidewalk.BMP = Convert.ToDecimal(data.ElementAt(1).GetField("BMP"));
							CurrentSidewalk.EMP = Convert.ToDecimal(data.ElementAt(1).GetField("EMP"));
							// Split shapes store their length in miles, converted to feet here.
							CurrentSidewalk.Length = (double)VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet(Convert.ToDecimal(data.ElementAt(1).GetField("Length")));
							CurrentSidewalk.Save(transaction);
							item.BMP = CurrentSidewalk.BMP;
							item.EMP = CurrentSidewalk.EMP;
							// Both Save and Update run on the same transaction, so they commit or
							// roll back together with the copy below.
							App.OM.Sidewalk.Update(CurrentSidewalk, transaction);
						}

						if (data.ElementAt(0) != null)
						{
							new0ID = CopyCurrentSidewalk(transaction, item.ID, Convert.ToDecimal(data.ElementAt(0).GetField("BMP")), Convert.ToDecimal(data.ElementAt(0).GetField("EMP")));
						}

						transaction.Commit();
					}
					catch (Exception ex)
					{
						transaction.Rollback();
						throw new RSSharedException("Exception thrown trying to split a sidewalk", ex);
					}
				}
				conn.Close();
			}
		}

		/// <summary>
		/// Makes the feature in info current. The feature ID is mapped to its map UID. A shape
		/// missing from the module selection is selected on the map, or the view model is rebuilt
		/// when it is already selected. When the current entity has another UID, the selection
		/// moves to the PR group holding the wanted one.
		/// </summary>
		public override void SetCurrentModuleInfo(ModuleInfo info)
		{
			_ModuleInfo = info;
			// The scalar is unboxed straight to int, so the feature must have exactly one UID row.
			var uid = (int)Inline.GetScalar(((IDAL)SharedDAL.OM).ConnectionProvider, "select UID from rsuser.TTK_Sidewalk_FEA WHERE ID = @ID", "@ID", info.FeatureID);

			var current = MapLayer.SelectedUIDs;

			// Distinct UIDs across every PR group of the module selection.
			var desiredSelection = ModuleSelectionManager.Selection.MapSelection.SelectMany(shp => shp.Value)
				.GroupBy(group => ((SidewalkListItem)group).UID)
				.Select(v => v.Key);

			//if the desired shape is not part of the module selection, select it on the map so we can get its PR,
			//otherwise rebuild the selection view model around it
			if (!desiredSelection.Contains(uid))
			{
				if (!current.Contains(uid))
				{
					this.MapLayer.SelectShape(uid);
				}
				else
				{
					this.BuildSelectionViewModel(this.MapLayer.SelectedUIDs, uid);
				}
			}

			//if the already selection is the desired selection, no need to do anything here. otherwise, 
			//fiddle about to get the selection to where it needs to be since SetSelection requests
			//a PR, which is only given to selected objects
			if (((SidewalkModel)ModuleSelectionManager.Selection.Entity).UID != uid)
			{
				//if the calling argument_module info has a selected UID that does not equal the currently selected entity,
				//clear the module selection and change the selection to the desired UID
				Func<KeyValuePair<IShapeGroup, ObservableCollection<object>>, bool> pred = pair => pair.Value.FirstOrDefault(obj => ((SidewalkListItem)obj).UID == uid) != null;

				// FirstOrDefault on key/value pairs returns a pair with a null Value when no group
				// holds the UID, and the method then stops.
				var pr = ModuleSelectionManager.Selection.MapSelection.FirstOrDefault(pred);

				if (pr.Value == null)
					return;

				var selection = (SidewalkListItem)pr.Value.First(obj => ((SidewalkListItem)obj).UID == uid);

				ModuleSelectionManager.SetSelection(selection.PRNo, selection.ID);

				selection.IsSelectedOnMap = true;
			}
		}

		public override void Show()
		{
			Show(null);
		}

		/// <summary>
		/// Loads the layer if needed and opens or shows the dock form, then applies a ModuleInfo
		/// argument. Other argument types, including subclasses of ModuleInfo, are ignored. On
		/// first open the map must have a selection, because the first selected UID is read.
		/// </summary>
		public override void Show(object args)
		{
			if (ModuleLayer == null)
			{
				SneakyLoadLayer();
			}

			ModuleInfo info = null;
			if (args != null && args.GetType() == typeof(ModuleInfo))
			{
				info = (ModuleInfo)args;
			}

			if (!IsModuleOpen())
			{
				ModuleSelectionManager.Initialize((BuiltinMapLayer)MapLayer, App.OM.Sidewalk, false);
				BuildSelectionViewModel(MapLayer.SelectedUIDs, MapLayer.SelectedUIDs.First());
				// Map selection events are followed only while the form is open; the Closed
				// handler unsubscribes.
				MapLayer.SelectionChanged += MapLayer_SelectionChanged;

				ShowForm(ModuleDockParentForm);
				ModuleSelectionManager.SetDefaultSelection();

				if (info != null)
				{
					SetCurrentModuleInfo(info);
				}
			}
			else
			{
				ModuleDockParentForm.Show();

				if (info != null)
				{
					SetCurrentModuleInfo(info);
				}
			}
		}

		/// <summary>
		/// Splits the current sidewalk's shape at the jurisdictional layer boundaries. The database
		/// is written first, then the second piece replaces the original shape and the first piece
		/// becomes a new shape on the copied row. Attachments are copied to that row.
		/// </summary>
		internal void SplitCurrentSidewalk()
		{
			try
			{
				using (new HushHelper(IGNORE_SELECTION_CHANGE))
				{
					// prep data for method call
					var originalSidewalkEntityUID = CurrentSidewalk.UID;
					var item = App.OM.ListItem.RetrieveByUID(originalSidewalkEntityUID);

					// get original shape
					var layer = (BuiltinMapLayer)ViewManager.CurrentView.MapLayers[LayerType];
					var shapeArc = (DRAROVEL_ShapeArc)layer.GetShape(originalSidewalkEntityUID);

					var splitResult = new List<DRAROVEL_ShapeArc>();
					string label = "Undefined"; // the old shape property setter allowed for the label to not be set

					label = shapeArc.GetField("Label").ToSafeString();
					int numSplits = 0;

					// Clones of the jurisdictional layers are passed to the split as the
					// boundaries to cut along.
					var worker = new MapLayerBindingList<MapLayer>();
					foreach (MapLayer visibleLayer in ViewManager.CurrentView.MapLayers.Where(ml => ml.IsJurisdictionalLayer).ToList())
					{
						worker.Add((MapLayer) visibleLayer.Clone());
					}

					// A second hush key is held around the split itself, inside the outer
					// IGNORE_SELECTION_CHANGE hush.
					using (new HushHelper("IgnoreSelectionChanged"))
					{ 
						numSplits = layer.SplitSegmentAndShape(worker, shapeArc, CurrentSidewalk.FWSegID, (double)CurrentSidewalk.BMP, (double)CurrentSidewalk.EMP, ViewManager.HostingForm, out splitResult);
					}
					// Zero splits means the shape crossed no boundary, and nothing is saved.
					if (numSplits > 0)
					{
						SaveSplitToDB(splitResult, item, out int new0ID, out int new2ID);

						// The second piece replaces the original shape under the same ID and UID.
						// The first piece is added as a new shape under the copied row's ID.
						if (splitResult.ElementAt(1) != null)
						{
							// Keeps the original ID and UID for the second piece.
							layer.AddOrEditShape(splitResult[1], item.ID, originalSidewalkEntityUID, label);
						}
				
						if (splitResult.ElementAt(0) != null)
						{
							layer.AddOrEditShape(splitResult[0], new0ID, -1, label);
						}

						// carry the attachments over to the new sidewalk
						foreach (var fileStoreFile in FileManager.GetFiles(RoadsoftModuleType.Sidewalk, CurrentSidewalk.ID))
						{
							// Attachments are copied to the ID of the newly copied sidewalk row.
							FileManager.CopyFile(fileStoreFile, RoadsoftModuleType.Sidewalk, new0ID);
						}
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
			}
		}

		/// <summary>
		/// Finds the PR group that holds the feature and selects it through the dock form's
		/// selection manager. First throws when no group holds that ID.
		/// </summary>
		public void UpdateCurrentSidewalk(int featureID)
		{
			var oldSelection = ModuleSelectionManager.Selection.MapSelection.First(kvp
				=> kvp.Value.Any(obj => ((SidewalkListItem)obj).ID == featureID));

			ModuleDockParentForm.SelectionManager.SetSelection((PR)oldSelection.Key.ID, featureID);
		}

		/// <summary>
		/// Follows the mini map: when the data manager's feature differs from the current sidewalk,
		/// the module moves to that feature on its PR.
		/// </summary>
		private void _DataManager_CurrentFeatureIDChanged(object sender, EventArgs e)
		{
			if (SidewalkDataManager.CurrentFeatureID != this.CurrentModuleSelection.ID)
			{
				var roadInfo = App.Application.OM.Sidewalk.Retrieve(SidewalkDataManager.CurrentFeatureID);
				var info = new ModuleInfo(SidewalkDataManager.CurrentFeatureID, (int)roadInfo.PRNo);
				SetCurrentModuleInfo(info);
			}
		}

		private void _SidewalkDataManager_MiniMapAdjustClicked(object sender, EventArgs e)
		{
			this.EditCurrentSidewalk();
		}

		private void _SidewalkDataManager_MiniMapDeleteClicked(object sender, EventArgs e)
		{
			this.DeleteCurrentSidewalk();
		}

		private void _SidewalkDataManager_MiniMapSplitClicked(object sender, EventArgs e)
		{
			this.SplitCurrentSidewalk();
		}

		/// <summary>
		/// Unhooks the map selection, releases the dock form, then clears the current sidewalk. In
		/// that order the CurrentSidewalk setter sees a closed module.
		/// </summary>
		private void _SidewalkModuleDockParent_Closed(object sender, EventArgs e)
		{
			try
			{
				MapLayer.SelectionChanged -= MapLayer_SelectionChanged;
				ModuleDockParentForm = null;
				CurrentSidewalk = null;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
		}

		/// <summary>
		/// Checks the user's permission, that the active layer is roads or sidewalks, and that the
		/// sidewalk layer is loaded, then starts AddSidewalk. The cursor is always reset.
		/// </summary>
		private void AddFeatureMenu_Click(object sender, EventArgs e)
		{
			try
			{
				if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk] != ModulePermissions.Admin)
				{
					MessageBox.Show(HostingForm, "You do not have sufficient rights to add features to the Sidewalk Layer.", "Insufficient Permissions",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				if (ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road && ViewManager.CurrentView.ActiveLayer.RSLayerType != LayerType)
				{
					MessageBox.Show(HostingForm, "To add a Sidewalk your Active Layer must either be the Road Layer or the Sidewalk Layer.", "Unable to add Sidewalk",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// for some reason, first time through, Module layer was null. lazy loading bug exposed.
				if (ModuleLayer == null)
				{
					SneakyLoadLayer();
				}

				RSMapLayer workingLayer = ModuleLayer;
				if (workingLayer == null || workingLayer.IsDisposing || workingLayer.IsDisposed)
				{
					MessageBox.Show(HostingForm, "Cannot add Sidewalk...unable to load Sidewalk Layer to Map Viewer.", "Cannot Add Sidewalk",
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}

				HostingForm.Cursor = Cursors.WaitCursor;
				AddSidewalk();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
			finally
			{
				HostingForm.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Ignores selection changes that leave no entity.
		/// </summary>
		private void ModuleSelectionManager_SelectedShapeChanged(object sender, EventArgs e)
		{
			if (ModuleSelectionManager.Selection?.Entity == null) return;

			SelectCurrentSidewalkFromSelection();
		}
		/// <summary>
		/// Cancels any pending delayed select, then retrieves a fresh model for the selected entity
		/// and makes it current. The UID is copied from the selection because the map UID belongs
		/// to the list entity.
		/// </summary>
		private void SelectCurrentSidewalkFromSelection()
		{
			const string DELAYED_EVENT_KEY = "SelectCurrentSidewalkFromSelectionViewModel";
			
			//If task is running, abort the running one, deleting it if still in scheduler, otherwise start a new one that needs to wait again
			if (DelayedEventHandler.DelayedEvent(this, DELAYED_EVENT_KEY, true))
			{
				DelayedEventHandler.AbortDelayedEvent(this, DELAYED_EVENT_KEY, false);
			}

			var currentSidewalkSelection = (SidewalkModel)ModuleSelectionManager.Selection.Entity;
			var currentSidewalk = App.OM.Sidewalk.Retrieve(currentSidewalkSelection.ID);
			currentSidewalk.UID = currentSidewalkSelection.UID;
			currentSidewalk.DatabaseStateInitialized();
			CurrentSidewalk = currentSidewalk;
		}

		/// <summary>
		/// Schedules SelectCurrentSidewalkFromSelection to run 200 ms later on the current
		/// synchronization context, unless one is already pending. Repeated selection changes
		/// therefore collapse into one load.
		/// </summary>
		private void DelayedSelectCurrentSidewalkFromSelectionViewModel()
		{
			const string DELAYED_SELECT_KEY = "SelectCurrentSidewalkFromSelectionViewModel";
			
			if (!DelayedEventHandler.DelayedEvent(this, DELAYED_SELECT_KEY, true))
			{
				DelayedEventHandler.DelayedEvent(this, DELAYED_SELECT_KEY, SynchronizationContext.Current, 200,
					() =>
					{
						SelectCurrentSidewalkFromSelection();
					});
			}
		}
	
		/// <summary>
		/// True when another entity on the selected PR shares the current sidewalk's FWSegID,
		/// meaning a sidewalk on the other side of the same segment. The first lookup throws if the
		/// current sidewalk is not on the PR.
		/// </summary>
		private bool EvaluateCurrentSidewalkSelection()
		{
			var currentSelection = (SidewalkListItem)ModuleSelectionManager.Selection.EntitiesOnPR.First(it => ((SidewalkListItem)it).ID == this.CurrentModuleSelection.ID);

			var oppositeSide = (SidewalkListItem)ModuleSelectionManager.Selection.EntitiesOnPR.FirstOrDefault(it => ((SidewalkListItem)it).ID != CurrentModuleSelection.ID
				&& ((SidewalkListItem)it).FWSegID == CurrentModuleSelection.FWSegID);

			if (oppositeSide != null)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Lists attached documents for the module, with one entry per FSID.
		/// </summary>
		private void docsMenu_Click(object sender, EventArgs e)
		{
			try
			{
				using (var form = new DocAssetInfoForm(FileManager.GetFiles(ModuleType).GroupBy(q => q.FSID).Select(ret => ret.First())
								.ToList(), FileManager, ViewManager, ModuleType, LayerType))
				{
					form.ShowDialog(HostingForm);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		private void managementMenu_WorkOrderControl_Click(object sender, EventArgs e)
		{
			try
			{
				using (var frm = new WorkOrderControlForm(ViewManager, LayerType.ToString()))
				{
					frm.Show(HostingForm);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Rebuilds the selection view model at once on the form's thread. The model itself is
		/// loaded through the delayed select, and only when the selected entity differs from the
		/// current sidewalk.
		/// </summary>
		private void MapLayer_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				if (IsModuleOpen() && MapLayer.SelectedUIDs.Any())
				{
					Action action = () =>
					{
						SelectionChanged_NoDelay(MapLayer.SelectedUIDs.Last(), MapLayer.SelectedUIDs);

						if (((IEntityModel)ModuleSelectionManager.Selection.Entity).ID != CurrentSidewalk.ID)
						{
							DelayedSelectCurrentSidewalkFromSelectionViewModel();
						}
					};

					if (ModuleDockParentForm.InvokeRequired)
					{
						ModuleDockParentForm.Invoke(new ThreadStart(action));
					}
					else
					{
						action();
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
		}

		/// <summary>
		/// Refreshes the layer data and copies the saved SideOfStreet onto the matching list item
		/// so the list shows the saved value.
		/// </summary>
		private void ModuleDockParent_AssetSaved(object sender, EventArgs e)
		{
			((BuiltinMapLayer)MapLayer).DataUpdated();
			((SidewalkListItem)ModuleSelectionManager.Selection.EntitiesOnPR.First(ent => ((SidewalkListItem)ent).ID == this.CurrentModuleSelection.ID)).SideOfStreet = CurrentModuleSelection.SideOfStreet;
		}

		/// <summary>
		/// Removes the current sidewalk from the selection. If it was the only selected shape, the
		/// map selection is cleared and the module closes. Otherwise it is deselected with the map
		/// event unhooked, the view model is rebuilt by hand, and the next entity on the PR becomes
		/// current when there is one.
		/// </summary>
		private void ModuleDockParent_CurrentSelectionRemoved(object sender, EventArgs e)
		{
			// if the sidewalk is the only one in the list, deselecting it will cause the module to blow up
			if (MapLayer.SelectedUIDs.Count() == 1)
			{
				MapLayer.ClearSelections();
				this.Close();
			}
			else
			{
				var currSidewalk = (SidewalkListItem)ModuleSelectionManager.Selection.EntitiesOnPR.First(it => ((SidewalkListItem)it).ID == this.CurrentModuleSelection.ID);
				var nextSidewalk = (SidewalkListItem)ModuleSelectionManager.Selection.EntitiesOnPR.FirstOrDefault(it => ((SidewalkListItem)it).ID != CurrentModuleSelection.ID);

				var selectionPr = ModuleSelectionManager.Selection.PRNo;

				// The handler is detached around the deselect so the manual rebuild below is the
				// only one.
				MapLayer.SelectionChanged -= MapLayer_SelectionChanged;
				MapLayer.DeselectShape(currSidewalk.UID);
				MapLayer.Update();
				this.MapLayer.SelectionChanged += MapLayer_SelectionChanged;

				if (nextSidewalk != null)
				{
					this.SelectionChanged_NoDelay(this.MapLayer.SelectedUIDs.Last(), this.MapLayer.SelectedUIDs);
					ModuleSelectionManager.SetSelection(selectionPr, (IShape)nextSidewalk);
					SelectCurrentSidewalkFromSelection();
				}
				else
				{
					this.SelectionChanged_NoDelay(this.MapLayer.SelectedUIDs.Last(), this.MapLayer.SelectedUIDs);
					SelectCurrentSidewalkFromSelection();
				}
			}
		}

		/// <summary>
		/// After a dock layout is applied, the current sidewalk is reloaded and the mini map is
		/// pointed at it.
		/// </summary>
		private void ModuleDockParent_DockStateApplied(object sender, EventArgs e)
		{
			SelectCurrentSidewalkFromSelection();
			SidewalkDataManager.LastBuildPRNo = EntityMirrorHelpers.GetPRNo(App.OM.Sidewalk.ShapeLayer.LinearReferenceType, CurrentSidewalk);
			SidewalkDataManager.UpdateCurrentFeature(CurrentSidewalk.ID);
		}

		/// <summary>
		/// Undo can change obstruction data, so the obstruction form is refreshed.
		/// </summary>
		private void ModuleDockParentForm_UndoActivated(object sender, EventArgs e)
		{
			ObstructionForm.Refresh();
		}

		private void OnSidewalkModuleDockParentOnCustomFieldLookupEditRequested(object o, CustomFieldForeignEntityEditEventArgs e)
		{
			EnhancedLookupTableEditForm.EditLookup(Lookups.ModuleType, (IEnhancedLookup<EnhancedLookupValue>)e.Lookup, CoreUtils.GlobalUserInfo[ModuleType]);
		}

		private void OnSidewalkModuleDockParentOnDeleteLocationRequested(object o, EventArgs e)
		{
			this.DeleteCurrentSidewalk();
		}

		private void OnSidewalkModuleDockParentOnEditLocationRequested(object o, EventArgs e)
		{
			this.EditCurrentSidewalk();
		}

		/// <summary>
		/// Finds the lookup table behind the edited property and collects the target's other
		/// properties that use the same table. It then opens the lookup editor and rebuilds the
		/// asset view so changed descriptions show.
		/// </summary>
		private void OnSidewalkModuleDockParentOnLookupEditRequested(object o, LookupEditEventArgs e)
		{
			var relatedLookups = new Dictionary<string, EnhancedLookupValue>();
			IEnhancedLookup<EnhancedLookupValue> lookupTable;
			
			LookupPropertyAttribute propertyAttributeForLookupDisplay;

			if (e.PropertyInfo.IsLookupValueProperty(out propertyAttributeForLookupDisplay))
			{
				var selectedLookupValue = e.PropertyInfo.GetValue(e.TargetInstance);

				if (selectedLookupValue is EnhancedLookupValue)
				{
					var selecteValue = (EnhancedLookupValue)selectedLookupValue;
					relatedLookups.Add(e.PropertyInfo.DisplayName(), selecteValue);
					lookupTable = selecteValue.Values;
				}
				else if (e.PropertyInfo.IsLookupValueProperty(out propertyAttributeForLookupDisplay))
				{
					lookupTable = (IEnhancedLookup<EnhancedLookupValue>)e.TargetInstance.GetType().GetProperty(propertyAttributeForLookupDisplay.ValuesPropertyName).GetValue(e.TargetInstance);
				}
				else
				{
					throw new Exception("Failed to find method for decoding the values from the LookupEditEventArgs");
				}

				var otherPropertiesDeclaredOnLookupEnhancedValue = e.TargetInstance.BuildMappablePropertyList();
				foreach (PropertyDefinitionWrapper otherPropsOnInstance in otherPropertiesDeclaredOnLookupEnhancedValue)
				{
					if (otherPropsOnInstance.PropertyInfo.IsLookupValueProperty(out propertyAttributeForLookupDisplay))
					{
						var otherValue = otherPropsOnInstance.GetValue(e.TargetInstance);

						if (otherValue is EnhancedLookupValue)
						{
							var otherEnhancedLookupValue = (EnhancedLookupValue)otherValue;
							// Only properties backed by the same lookup table are added, and each
							// display name only once.
							if (lookupTable.Equals(otherEnhancedLookupValue.Values))
							{
								if (!relatedLookups.ContainsKey(otherPropsOnInstance.DisplayName))
								{
									relatedLookups.Add(otherPropsOnInstance.DisplayName, otherEnhancedLookupValue);
								}
							}
						}
					}
				}

				EnhancedLookupTableEditForm.EditLookup(Lookups.ModuleType, lookupTable, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk], relatedLookups);

				//reregister the view's model...this corrects the lookup display strings if something changed through
				//the lookup edit form
				ModuleDockParentForm.Forms.AssetContent.Build();
			}
		}

		/// <summary>
		/// Collects every entity selected on the map. The current model instance is reused for the
		/// current sidewalk so edits land on it, and the others are retrieved fresh. After the
		/// editor confirms, the current sidewalk is saved.
		/// </summary>
		private void OnSidewalkModuleDockParentOnMultiEditRequested(object o, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				var sidewalks = new List<SidewalkModel>();
				foreach (KeyValuePair<IShapeGroup, ObservableCollection<object>> subset in ModuleSelectionManager.Selection.MapSelection)
				{
					foreach (IShape entity in subset.Value)
					{
						if (entity.IsSelectedOnMap)
						{
							if (((IEntityModel)entity).ID == CurrentSidewalk.ID)
							{
								sidewalks.Add(CurrentSidewalk);
							}
							else
							{
								sidewalks.Add(App.OM.Sidewalk.Retrieve(((IEntityModel)entity).ID));
							}
						}
					}
				}
				Cursor.Current = Cursors.Default;

				if (!MultiEditForm<SidewalkModel>.Edit(new MultiEditableShapeCollection<SidewalkModel>(App.OM.Sidewalk, sidewalks), _Settings, OnSidewalkModuleDockParentOnLookupEditRequested, OnSidewalkModuleDockParentOnCustomFieldLookupEditRequested))
				{
					return;
				}

				CurrentSidewalk.Save();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void ShowDashboardForm()
		{
			try
			{
				using (var form = new DashboardForm(new SidewalkModuleDashboardInfo(ViewManager, ReportEngine)))
				{
					form.ShowDialog(HostingForm);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		private void OnSidewalkModuleDockParentOnAddReminderRequested(object o, EventArgs e)
		{
			try
			{
				var currentSidewalkUID = CurrentSidewalk.UID;
				using (var form = new ReminderAddForm(ViewManager, currentSidewalkUID))
				{
					form.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
		}

		/// <summary>
		/// Rebuilds all sidewalk shapes on the status form's thread after confirmation. Legend
		/// fields are reapplied and the layer updated only when the rebuild finished and the layer
		/// is loaded.
		/// </summary>
		private void recreateShapesMenu_Click(object sender, EventArgs e)
		{
			try
			{
				if (MessageBox.Show(HostingForm, "Rebuild Sidewalk Shapes?", "Rebuild Sidewalk Shapes",
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					return;
				}

				// Assigned before ShowDialog, so the status callbacks reach the form through this
				// captured variable.
				LongProcessStatusForm statusForm = null;

				bool success = false;
				var thread = new ThreadStart(delegate
				{
					var sc = new ShapeCreator();
					sc.ShapeCreatorStatusUpdated += delegate (object s, ShapeCreatorEventArgs ea)
					{
						if (!ea.Status.IsNullOrEmpty())
						{
							statusForm.SetSubStatus(ea.Status);
						}
						statusForm.UpdateProgress(ea.PctDone);
					};
					sc.CreateSidewalkShapes();
					// Set only when CreateSidewalkShapes returns without throwing.
					success = true;
				});

				statusForm = new LongProcessStatusForm(thread, "Rebuilding Sidewalk Shapes");
				HostingForm.Cursor = Cursors.WaitCursor;
				statusForm.ShowDialog(HostingForm);
				HostingForm.Cursor = Cursors.Default;

				if (success && this.ModuleLayer != null)
				{
					BuiltinMapLayer layer = (BuiltinMapLayer)this.ModuleLayer;
					layer.RSLegendManager.ReapplyLegendFieldsToLayer(layer.UserFeatureTableName);
					ModuleLayer.Update();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		private void reportsMenu_Click(object sender, EventArgs e)
		{
			try
			{
				ShowReportsForm();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		private void ResetModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ResetDockWindowState(IsModuleOpen());
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		private void _ResetModuleSettings_Click(object sender, EventArgs e)
		{
			try
			{
				ResetModuleSettings(IsModuleOpen(), Settings, RoadsoftModuleType.Sidewalk);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Rebuilds the selection view model under a wait cursor and restores the previous cursor
		/// afterwards. An empty UID list does nothing.
		/// </summary>
		private void SelectionChanged_NoDelay(int selectedUID, IEnumerable<int> uids)
		{

			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (uids.Any())
				{
					BuildSelectionViewModel(uids, selectedUID);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
			finally
			{
				Cursor.Current = currentCursor;
			}
		}

		/// <summary>
		/// When the current sidewalk's shape changes IsSelectedOnMap, the current sidewalk is
		/// cleared and its shape deselected. Shapes with UID -1 are ignored.
		/// </summary>
		private void Shape_PropertyChangedEvent(object sender, PropertyChangedEventArgs e)
		{
			IShape args = sender as IShape;
			if (e.PropertyName == "IsSelectedOnMap" && args != null && args.UID != -1)
			{
				if (_CurrentSidewalk?.ID == ((IEntityModel)args).ID)
				{
					if (_CurrentSidewalk != null)
					{
						CurrentSidewalk = null;
					}
					((BuiltinMapLayer)MapLayer).DeselectShape(args.UID);
				}
			}
		}


		/// <summary>
		/// Generates the work-order report data on the runner form's thread and shows the viewer
		/// only when data was found. The flag is read after ShowDialog returns.
		/// </summary>
		private void WorkOrder_RequestPrint(object sender, WorkOrder e)
		{
			// print work order here
			bool hasData = false;
			var thread = new ThreadStart(() => { hasData = ((SidewalkReportEngine)ReportEngine).GenerateWorkOrderData(e.ID); });

			using (var frm = new LongProcessRunnerForm(thread, "Generating report data..."))
			{
				HostingForm.Cursor = Cursors.WaitCursor;
				frm.ShowDialog(HostingForm);
				HostingForm.Cursor = Cursors.Default;
			}

			if (hasData)
			{
				ReportEngine.Options = new ReportEngineOptions() { ReportID = "SidewalkWorkOrder" };
				using (var frm = new ReportEngineReportViewerForm(ReportEngine))
				{
					frm.ShowDialog(HostingForm);
				}
			}
			else
			{
				MessageBox.Show(HostingForm, "No data found for the selected sidewalk work order.", "Print Sidewalk Work Order",
				MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}


		/// <summary>
		/// Same runner-then-viewer sequence for the single-side report of one sidewalk.
		/// </summary>
		private void SingleSide_RequestPrint(object sender, int sidewalkID)
		{
			bool hasData = false;
			var thread = new ThreadStart(() => { hasData = ((SidewalkReportEngine)ReportEngine).GenerateSingleSidePrintReport(sidewalkID); });

			using (var frm = new LongProcessRunnerForm(thread, "Generating report data..."))
			{
				HostingForm.Cursor = Cursors.WaitCursor;
				frm.ShowDialog(HostingForm);
				HostingForm.Cursor = Cursors.Default;
			}

			if (hasData)
			{
				ReportEngine.Options = new ReportEngineOptions() { ReportID = "SingleSide" };
				using (var frm = new ReportEngineReportViewerForm(ReportEngine))
				{
					frm.ShowDialog(HostingForm);
				}
			}
			else
			{
				MessageBox.Show(HostingForm, "No data found for the selected sidewalk report.", "Print Sidewalk Report",
				MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Same sequence for the report covering both sides of the segment.
		/// </summary>
		private void DoubleSide_RequestPrint(object sender, int sidewalkID, int FWSegID)
		{
			bool hasData = false;
			var thread = new ThreadStart(() => { hasData = ((SidewalkReportEngine)ReportEngine).GenerateDoubleSidePrintReport(sidewalkID, FWSegID); });

			using (var frm = new LongProcessRunnerForm(thread, "Generating report data..."))
			{
				HostingForm.Cursor = Cursors.WaitCursor;
				frm.ShowDialog(HostingForm);
				HostingForm.Cursor = Cursors.Default;
			}

			if (hasData)
			{
				ReportEngine.Options = new ReportEngineOptions() { ReportID = "DoubleSide" };
				using (var frm = new ReportEngineReportViewerForm(ReportEngine))
				{
					frm.ShowDialog(HostingForm);
				}
			}
			else
			{
				MessageBox.Show(HostingForm, "No data found for the selected sidewalk report.", "Print Sidewalk Report",
				MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Same sequence for the cross-counties report.
		/// </summary>
		private void CrossCounties_RequestPrint(object sender, int sidewalkID, int FWSegID)
		{
			bool hasData = false;
			var thread = new ThreadStart(() => { hasData = ((SidewalkReportEngine)ReportEngine).GenerateCrossCountiesPrintReport(sidewalkID, FWSegID); });

			using (var frm = new LongProcessRunnerForm(thread, "Generating report data..."))
			{
				HostingForm.Cursor = Cursors.WaitCursor;
				frm.ShowDialog(HostingForm);
				HostingForm.Cursor = Cursors.Default;
			}

			if (hasData)
			{
				ReportEngine.Options = new ReportEngineOptions() { ReportID = "CrossCounties" };
				using (var frm = new ReportEngineReportViewerForm(ReportEngine))
				{
					frm.ShowDialog(HostingForm);
				}
			}
			else
			{
				MessageBox.Show(HostingForm, "No data found for the selected sidewalk report.", "Print Sidewalk Report",
				MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
		#endregion Methods

		/// <summary>
		/// Hush key that makes BuildSelectionViewModel return at once; held while shapes are added,
		/// replaced or deleted.
		/// </summary>
		private const string REPLACE_SELECTION_SILENCER = "REPLACE_SELECTION_SILENCER";

		protected virtual void OnCurrentSidewalkChanged()
		{
			// The delegate is copied to a local first, so a handler removed during the check
			// cannot leave a null call.
			EventHandler handler = CurrentSidewalkChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Hush key held around the whole of SplitCurrentSidewalk.
		/// </summary>
		public const string IGNORE_SELECTION_CHANGE = "IGNORESELECTIONCHANGE";
	}
}
