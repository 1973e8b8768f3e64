/*
 * Turns a list of user-built criteria into SQL Server queries for one map layer type, and applies
 * the results to a map layer, to saved filter records and to session sync tables. Each criterion
 * carries a group number: conditions within a group are joined with AND, and the groups are joined
 * with OR. Every query path first calls RetrieveRecords_PopulateTempTables on an open connection
 * to build the session temp tables the criteria name. It then combines the subclass FROM text with
 * the base join and WHERE clauses, so population and query must share one connection. Load and
 * Save move criteria to and from dbo.Filter and dbo.FilterCriteria, storing value lists as
 * tab-separated text. The by-ID overloads reset the ID, call Load and go on only if an ID was set,
 * and SetMapLayer must run before any member that touches the map layer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core.Filter
{
    /// <summary>
    /// Subclasses must supply the SELECT and FROM text and the saved-filter population for their
    /// layer. They can also override how criteria objects are made, the GROUP BY, join, WHERE and
    /// temp-table steps, and the captions. The base class keeps the criteria list, persistence and
    /// map-layer actions.
    /// </summary>
    public abstract class FilterBuilder : IDisposable
    {
        #region constructors

        /// <summary>
        /// The field catalogue comes from FilterField.GetFilterFields for the given lookup table.
        /// Load later resolves each stored FieldID against this list, so a field missing from it
        /// makes Load throw.
        /// </summary>
        protected FilterBuilder(RoadsoftLayerType rsLayertype, string zlkTableName)
        {
            this._RSLayerType = rsLayertype;
            this._CriteriaList = new BindingList<FilterCriteria>();
            _FilterFields = FilterField.GetFilterFields(zlkTableName);
        }

        /// <summary>
        /// The supplied list is kept by reference, so later changes the caller makes to it show up
        /// in FilterFields and in the field lookups that Load and SaveMapSelectionAsFilter_Save
        /// perform.
        /// </summary>
        protected FilterBuilder(RoadsoftLayerType rsLayertype, List<FilterField> filterFields)
        {
            this._RSLayerType = rsLayertype;
            this._CriteriaList = new BindingList<FilterCriteria>();
            _FilterFields = filterFields;
        }
        #endregion

        #region fields

        /// <summary>
        /// Zero stands for "no saved filter loaded". The by-ID overloads set _ID to it before
        /// calling Load and treat it still being zero afterwards as failure. RetrieveRecords writes
        /// DateLastRun back only when _ID differs from it.
        /// </summary>
        public const short DEFAULT_FILTERID = 0;

        private BindingList<FilterCriteria> _CriteriaList;
        /// <summary>
        /// Both dates start at a fixed early default. Because RetrieveRecords compares _DateLastRun
        /// with today's date, the first run of a loaded filter in a builder always writes today's
        /// date to the database.
        /// </summary>
        private System.DateTime _DateLastEdited = new DateTime(1900, 1, 1);
        private System.DateTime _DateLastRun = new DateTime(1900, 1, 1);
        /// <summary>
        /// CriteriaStringForDescription appends this marker to the generated criteria text. Save
        /// treats an empty description, or one containing the marker, as generated and rebuilds it
        /// from the current criteria, so user-written descriptions without it are kept.
        /// </summary>
        public const string CRITERIA_DESCRIPTION_TAG = "=== filter criteria ===";

        /// <summary>
        /// Lowercase names of road-segment temp tables, handed to subclasses through
        /// RoadFilterTempTables. The join and populate switches compare names after ToLower, so
        /// these spellings line up with their case labels.
        /// </summary>
        private List<string> _RoadTempTables = new List<string>() { 
            "#aadt",
            "#adtlast",
            "#restriction",
            "#fedaid",
            "#boundary",
            "#nhs",
            "#rudesig",
            "#traffic",
            "#roadfilter",
            "#roadjurisdictiontype"
        };
        private List<FilterField> _FilterFields;
        private string _RecordsRetrievedCaption;

        /// <summary>
        /// Assigned only by SetMapLayer. ApplyFilter, ApplySelection, DeleteFilter,
        /// SaveMapSelectionAsFilter and RetrievedRecordsCaptionForNoCriteria all dereference it,
        /// and RetrieveRecords reads that caption first, so SetMapLayer has to be called before any
        /// of them.
        /// </summary>
        private BuiltinMapLayer _MapLayer;

        /// <summary>
        /// Stays null until RetrieveRecords runs with criteria. A later call without criteria
        /// returns null but does not clear this field, so RetrievedRecords can still return the
        /// earlier result.
        /// </summary>
        private DataTable _RetrievedRecords = null;
        private string _SQLStatement;
        /// <summary>
        /// Fixed at construction. Load and SetMapLayer reject filters and layers of any other type,
        /// and every stored procedure and inline query receives this value cast to short as the
        /// layer type or layer ID.
        /// </summary>
        protected RoadsoftLayerType _RSLayerType = null;

        private string _Group;
        private short _ID;
        private string _Name;
        private string _Description;
        private bool _Shared;
        private bool _ReadOnly;
        /// <summary>
        /// Set true by CriteriaAdd, CriteriaRemove and CriteriaClear, and set false by Load, Clear
        /// and Save once their work is done.
        /// </summary>
        private bool _DataChanged;
        private CustomFieldsDBSet _CustomFieldsDBSet;

        #endregion

        #region properties

        public bool HasCriteriaFromInterface { get; set; }

        ///// <summary>
        ///// Get current criteria values for a new filter from a user-defined source in a dataset (See CommonDataCollectionFilterForm)
        ///// </summary>
        public DataSet CriteriaFromInterface
        {
            get
            {
                // Builds a new single-row DataSet on each read in the same four-column layout as
                // CriteriaDataForReports. Code that consumes report criteria can therefore take
                // this placeholder row, which sits in group "1", the same way.
                DataSet ds = new DataSet();
                DataTable tmpTable = new DataTable();
                tmpTable.Columns.Add(new DataColumn("FldName", typeof(string)));
                tmpTable.Columns.Add(new DataColumn("FldOp", typeof(string)));
                tmpTable.Columns.Add(new DataColumn("FldVals", typeof(string)));
                tmpTable.Columns.Add(new DataColumn("FldGroup", typeof(string)));

                DataRow rw = tmpTable.NewRow();

                rw["FldName"] = "Data Interface Form"; 
                rw["FldOp"] = "=";
                rw["FldVals"] = "Custom Selection";
                rw["FldGroup"] = "1";

                tmpTable.Rows.Add(rw);
                
                ds.Tables.Add(tmpTable);
                return ds;
            }
        }
        /// <summary>
        /// This property will get current field values with operators for Data Collection to store as legacy filter criteria
        /// One Data Table per criteria group.
        /// </summary>
        public DataSet CriteriaDataForReports
        {

            get
            {
                // Produces one table per criteria group, in ascending group order, with one row
                // per criterion in list order. Example: criteria in groups 2, 1, 2 give two
                // tables: group 1 with one row, then group 2 with two rows. The number stored in
                // FldGroup is converted to text by the string column.
                DataSet ds = new DataSet();

                foreach (byte criteriaGroup in CriteriaGroupsSorted)
                {
                    List<FilterCriteria> criteriaForGroup = _CriteriaList.Where((c) => { return c.CriteriaGroup == criteriaGroup; }).ToList();
                    DataTable tmpTable = new DataTable();
                    tmpTable.Columns.Add(new DataColumn("FldName", typeof(string)));
                    tmpTable.Columns.Add(new DataColumn("FldOp", typeof(string)));
                    tmpTable.Columns.Add(new DataColumn("FldVals", typeof(string)));
                    tmpTable.Columns.Add(new DataColumn("FldGroup", typeof(string)));

                    foreach (FilterCriteria c in criteriaForGroup)
                    {
                        DataRow rw = tmpTable.NewRow();

                        rw["FldName"] = c.FieldName;
                        rw["FldOp"] = c.Operator;
                        rw["FldVals"] = c.DisplayValuesAsString;
                        rw["FldGroup"] = criteriaGroup;

                        tmpTable.Rows.Add(rw);
                    }

                    // Every group from CriteriaGroupsSorted comes from an existing criterion, so
                    // each table has rows; the check keeps an empty table out of the set in any
                    // case.
                    if (tmpTable.Rows.Count > 0)
                        ds.Tables.Add(tmpTable);

                }

                return ds;
            }
        }
        /// <summary>
        /// similar to CriteriaStringForDescription, but doesn't have the indentifying tag for comparison
        /// </summary>
        public string CriteriaString
        {
            get
            {
                // Each report table becomes a block of "name operator values" lines, and blocks
                // are separated by an OR line, matching how RetrieveRecords_BuildWhereClause joins
                // groups with OR. With no criteria the result is an empty string.
                string criteriaString = string.Empty;

                using (DataSet ds = CriteriaDataForReports)
                {
                    foreach (DataTable tmpTable in ds.Tables)
                    {
                        StringBuilder sb = new StringBuilder();

                        foreach (DataRow dr in tmpTable.Rows)
                        {
                            sb.AppendLine(string.Format("{0} {1} {2}", dr["FldName"].ToString(),dr["FldOp"].ToString(), dr["FldVals"].ToString()));
                        }

                        if (sb.Length > 0)
                        {
                            // The separator goes in only once text already exists, so the result
                            // never begins with it. Example: group 1 with two criteria and group 2
                            // with one give two lines, then "  --- OR ---", then one line.
                            if (!criteriaString.IsNullOrEmpty())
                                criteriaString += string.Format("  --- OR ---{0}", Environment.NewLine);
                            criteriaString += sb.ToString();
                        }
                    }
                }

                return criteriaString;
            }
        }
        /// <summary>
        /// This property will get current field values with operators for Data Collection,
        /// followed by the identifying tag.
        /// </summary>
        public string CriteriaStringForDescription
        {
            get
            {
                return CriteriaString + CRITERIA_DESCRIPTION_TAG;
            }
        }

        private List<byte> CriteriaGroupsSorted
        {
            get
            {
                // Distinct group numbers present in the list, in ascending order. The report
                // tables, the criteria string and the WHERE clause all walk groups in this order,
                // so the group order in saved descriptions matches the SQL.
                List<byte> groups = _CriteriaList.Select((c) => { return c.CriteriaGroup; }).Distinct().OrderBy((g) => { return g; }).ToList();
                return groups;
            }
        }

        /// <summary>
        /// Gets the list that represents the criteria.
        /// </summary>
        public BindingList<FilterCriteria> CriteriaList
        {
            // Returns the live list, so edits made directly through it do not set DataChanged;
            // CriteriaAdd and CriteriaRemove do.
            get { return _CriteriaList; }
        }

        /// <summary>
        /// Gets the CustomFieldsDBSet for the filter
        /// </summary>
        public CustomFieldsDBSet CustomFieldsDBSet
        {
            get { return _CustomFieldsDBSet; }
            set { _CustomFieldsDBSet = value; }
        }

        /// <summary>
        /// Indicates whether there are unsaved data changes
        /// </summary>
        public bool DataChanged
        {
            get { return _DataChanged; }
            set { _DataChanged = value; }
        }

        public DateTime DateLastEdited
        {
            get { return _DateLastEdited; }
            set { _DateLastEdited = value; }
        }

        public DateTime DateLastRun
        {
            get { return _DateLastRun; }
            set { _DateLastRun = value; }
        }

        /// <summary>
        /// Gets or sets the user-defined description of the filter criteria.
        /// </summary>
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public List<FilterField> FilterFields
        {
            get { return _FilterFields; }
        }

        public string Group
        {
            get { return _Group; }
            set { _Group = value; }
        }

        /// <summary>
        /// Indicates whether any criteria exist
        /// </summary>
        public bool HasCriteria
        {
            get
            {
                // Dispose sets the list to null, so this check lets HasCriteria answer false on a
                // disposed builder instead of throwing.
                if (_CriteriaList == null)
                    return false;
                else
                    return (_CriteriaList.Count > 0);
            }
        }

        /// <summary>
        /// Gets the filter ID
        /// </summary>
        public short ID
        {
            // Changed only by Load, Save, Clear, DeleteFilter and the by-ID overloads; there is no
            // public setter.
            get { return _ID; }
        }

        public BuiltinMapLayer MapLayer
        {
            get { return _MapLayer; }
        }
        /// <summary>
        /// Gets and sets the user-defined name of the filter criteria.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        protected List<string> RoadFilterTempTables
        {
            get
            {
                return _RoadTempTables;
            }
        }

        /// <summary>
        /// The SQL statement that populates _RetrievedRecords.
        /// </summary>
        public string SQLStatement
        {
            // RetrieveRecords empties this before its criteria check and fills it with the full
            // statement after a query. The other query paths build their own text and leave it
            // unchanged.
            get { return _SQLStatement; }
        }
        public bool ReadOnly
        {
            // Load sets this to true when the loaded filter's owner differs from the current user.
            // Clear resets it to false, and Save leaves it as is.
            get { return _ReadOnly; }
        }

        /// <summary>
        /// Gets the records retrieved by the filter.
        /// </summary>
        public DataTable RetrievedRecords
        {
            get { return _RetrievedRecords; }
        }

        /// <summary>
        /// Gets the default text displayed near the records retrieved after a filter is applied.
        /// </summary>
        public string RetrievedRecordsCaption
        {
            get { return _RecordsRetrievedCaption; }
            protected set
            {
                // The setter is protected, so only this class and subclasses go through it;
                // CriteriaClear writes the backing field directly.
                if (_RecordsRetrievedCaption != value)
                {
                    _RecordsRetrievedCaption = value;
                }
            }
        }

        public virtual string RetrievedRecordsCaptionForNoCriteria
        {
            get
            {
                // Counts the items of the map layer's underlying layer object and appends the
                // layer type's EnumName. Example: with 120 items the text is "120 <EnumName>(s)
                // [unfiltered]". It throws when no map layer has been set.
                return string.Format("{0} {1}(s) [unfiltered]", ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)_MapLayer.DRAROVELLayer).Items.Count, this._RSLayerType.EnumName);
            }
        }

        /// <summary>
        /// Gets and sets whether a shared filter
        /// </summary>
        public bool Shared
        {
            get { return _Shared; }
            set { _Shared = value; }
        }

        #endregion

        #region methods

        public void ApplyFilter(SynchronizationContext uiContext)
        {
            // Without criteria the layer's Filtered flags are left untouched, so an earlier filter
            // stays in effect on the map.
            if (!HasCriteria)
                return;

            // The session temp tables exist only on this connection, so building #Filter and
            // running the UPDATE that reads it must share the connection.
            using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                connection.Open();
                CreateFilterTempTable(connection);
                // Inside one transaction, every row of the layer's user feature table is reset to
                // Filtered=0, then rows whose ID appears in #Filter are set to 1. The table name
                // is formatted into both updates.
                string sqlStmt = "BEGIN TRANSACTION; UPDATE {0} SET Filtered=0; UPDATE shp SET Filtered=1 FROM #Filter fr INNER JOIN {0} shp ON fr.ID=shp.ID; COMMIT TRANSACTION";
                DAL.Inline.ExecuteNonQuery(connection, string.Format(sqlStmt, _MapLayer.UserFeatureTableName), 200);
                connection.Close();
            }
            SendOrPostCallback callback = (state) => { _MapLayer.ApplyFilter(); };

            // Send runs the callback on the UI context and blocks until it finishes, so the layer
            // refresh is complete when ApplyFilter returns.
            uiContext.Send(callback, null);
        }

        /// <summary>
        /// Applies the filter based on the criteria provided by filterID
        /// </summary>
        /// <param name="filterID"></param>
        public bool ApplyFilter(SynchronizationContext uiContext, short filterID)
        {
            // Returns false for the default ID without touching the database. Load throws
            // CoreException when the ID is not in the database or belongs to another layer type,
            // so those cases reach the caller as exceptions rather than as false.
            _ID = DEFAULT_FILTERID;
            if (filterID == DEFAULT_FILTERID)
                return false;
            Load(filterID);
            if (_ID == DEFAULT_FILTERID)
                return false;
            ApplyFilter(uiContext);
            return true;
        }

        public void ApplySelection(bool append)
        {
            // Nothing is selected or zoomed when RetrieveRecords has not run, had no criteria, or
            // found no rows.
            if (_RetrievedRecords == null || _RetrievedRecords.Rows.Count == 0)
                return;
            // Each row's UID value is cast to int, so the subclass SELECT has to return an integer
            // UID column; a missing column or a different type throws here.
            List<int> ids = _RetrievedRecords.AsEnumerable().Select((r) => { return (int)r["UID"]; }).ToList();

            _MapLayer.Update();
            // The second argument is the inverse of append, and Update runs before the selection
            // is made. Intersection layers zoom with a 60-pixel buffer; all other layer types use
            // 20.
            _MapLayer.SelectShapes(ids, !append);
            int bufferPixels = 20;
            if (_RSLayerType == RoadsoftLayerType.Intersection)
                bufferPixels = 60;
            _MapLayer.ZoomToSelection(bufferPixels);
        }
        /// <summary>
        /// Applies the selection based on the criteria provided by filterID
        /// Note: The criteria is not applied prior to the call.
        /// </summary>
        /// <param name="filterID"></param>
        public void ApplySelection(bool append, short filterID)
        {
            // Unlike the ApplyFilter overload, there is no early return for the default ID before
            // Load. After selecting, _ID is reset to the default, so the builder keeps the loaded
            // criteria but no longer reports a loaded filter ID.
            _ID = DEFAULT_FILTERID;
            Load(filterID);
            if (_ID == DEFAULT_FILTERID)
                return;
            RetrieveRecords();
            ApplySelection(append);
            _ID = DEFAULT_FILTERID;
        }

        /// <summary>
        /// Clears criteria and the filter's identifying details
        /// </summary>
        public void Clear()
        {
            // CriteriaClear sets DataChanged, which the last assignment turns back off, so a
            // cleared builder reports no unsaved changes. Group, the two dates, RetrievedRecords
            // and SQLStatement keep their values.
            CriteriaClear();
            _ID = DEFAULT_FILTERID;
            _Name = string.Empty;
            _Description = string.Empty;
            _Shared = false;
            _ReadOnly = false;
            _DataChanged = false;
        }

        /// <summary>
        /// Creates a temporary table (#Filter) containing the retrieved records (but not the shape).
        /// </summary>
        /// <param name="connection"></param>
        public void CreateFilterTempTable(SqlConnection connection)
        {
            // Temp tables are built first because the FROM, join and WHERE text refer to them. Any
            // #Filter left on the connection is dropped, since the nested saved-filter and
            // road-filter steps build #Filter repeatedly on the same connection.
            RetrieveRecords_PopulateTempTables(connection);
            DAL.Inline.ExecuteNonQuery(connection, "if (SELECT OBJECT_ID('tempdb..#Filter') ) is not null drop table #Filter");
            DAL.Inline.ExecuteNonQuery(connection, "CREATE TABLE #Filter (ID integer NOT NULL PRIMARY KEY)");

            // DISTINCT, together with the primary key, keeps each ID once even when joins multiply
            // rows, for example several #ADT rows for one segment. The statement expects the
            // subclass FROM text to alias the main table as shp.
            string insertStmt = "INSERT INTO #Filter SELECT Distinct shp.ID " + RetrieveRecords_BuildFromStatement() + " " + RetrieveRecords_BuildJoinClause() + " " + RetrieveRecords_BuildWhereClause();

            DAL.Inline.ExecuteNonQuery(connection, insertStmt, 300);
        }
      
        /// <summary>
        /// Creates a temporary table (#Filter) containing the retrieved records (but not the shape).
        /// </summary>
        /// <param name="connection"></param>
        public bool CreateFilterTempTable(SqlConnection connection, short filterID)
        {
            // Returns false only when _ID is still the default after Load; a missing filter or a
            // wrong layer type throws from Load instead.
            _ID = DEFAULT_FILTERID;
            Load(filterID);
            if (_ID == DEFAULT_FILTERID)
                return false;
            CreateFilterTempTable(connection);
            return true;
        }

        private bool CreateRoadFilterTempTable(SqlConnection connection)
        {
            // Returns true only when this call created the table. The remove path uses that to
            // choose between seeding the table and deleting from it.
            bool tableCreated = !(CommonDBUtils.TempTableExists(connection, "#RoadFilter"));

            if (tableCreated)
            {
                DAL.Inline.ExecuteNonQuery(connection, "CREATE TABLE #RoadFilter (SegmentID int NOT NULL PRIMARY KEY, Include BIT NOT NULL DEFAULT 1)");
            }

            return tableCreated;
        }

        private bool CreateSavedFilterTempTable(SqlConnection connection)
        {
            // Mirrors CreateRoadFilterTempTable for #SavedFilter: the return value says whether
            // this call created the table.
            bool exists = CommonDBUtils.TempTableExists(connection, "#SavedFilter");
            if (!exists)
            {
                DAL.Inline.ExecuteNonQuery(connection, "CREATE TABLE #SavedFilter (ID int NOT NULL PRIMARY KEY, Include BIT NOT NULL DEFAULT 1)");
            }
            return !exists;
        } 

        /// <summary>
        /// Adds or updates criteria 
        /// </summary>
        /// <param name="field"></param>
        /// <param name="op"></param>
        /// <param name="values"></param>
        public void CriteriaAdd(FilterField field, string op, List<string> values, List<string> displayValues, byte criteriaGroup)
        {
            // A criterion matches when it has the same field ID and the same group; criteria on
            // the same field in other groups are left alone.
            List<FilterCriteria> criteriaForField = _CriteriaList.Where((c) => { return (c.Field.ID == field.ID && c.CriteriaGroup == criteriaGroup); }).ToList();

            // Fields that do not allow multiple values keep one criterion per group. The first
            // match takes the new operator, values and display values, and nothing is inserted.
            if (!field.AllowMultipleValues && criteriaForField.Count > 0)
            {
                criteriaForField[0].Operator = op;
                criteriaForField[0].Values = values;
                criteriaForField[0].DisplayValues = displayValues;

                DataChanged = true;
                return;
            }

            if (criteriaForField.Count > 0)
            {
               
                // A multi-value field that already has a criterion with the same operator absorbs
                // the new values instead of gaining a second criterion.
                FilterCriteria fieldCriteria_Equal = criteriaForField.Where((c) => { return c.Operator == op; }).FirstOrDefault();
                if (fieldCriteria_Equal != null)
                {
                    // Lookup-dialog and multi-select-dialog fields replace the existing values.
                    // Other types merge with Union, which drops duplicates and keeps existing
                    // values first. Example: existing 1, 2 plus new 2, 3 becomes 1, 2, 3.
                    if (field.Type == FilterFieldType.FilterLookupWithDialog || field.Type == FilterFieldType.FilterPopupEditWithMultiSelectDialog)
                    {
                        fieldCriteria_Equal.Values = values;
                        fieldCriteria_Equal.DisplayValues = displayValues;
                        DataChanged = true;
                        return;
                    }
                    else
                    {
                        fieldCriteria_Equal.Values = fieldCriteria_Equal.Values.Union(values).ToList();
                        fieldCriteria_Equal.DisplayValues = fieldCriteria_Equal.DisplayValues.Union(displayValues).ToList();
                        DataChanged = true;
                        return;
                    }
                }
            }

            //remove any other IS NULL or IS NOT NULL criteria: those don't need anything else, and don't allow any other criteria to accompany them
            if (criteriaForField.Count > 0)
            {
                // If the new operator, or any existing one for this field and group, is EMPTY
                // (compared case-insensitively), all existing criteria for the field are removed
                // before the new one is added. Example: an existing "=" 5 followed by an EMPTY add
                // leaves only EMPTY; an existing EMPTY followed by ">" 3 leaves only ">".
                bool removedOldCriteria = (op.ToUpper() == "EMPTY");
                foreach (FilterCriteria c in criteriaForField)
                    removedOldCriteria |= c.Operator.ToUpper() == "EMPTY";

                if (removedOldCriteria)
                {
                    foreach (FilterCriteria c in criteriaForField)
                        CriteriaRemove(c);
                }
            }

            //existing criteria for the field does not have the operator; add it
            FilterCriteria fc = InstantiateFilterCriteria(field, op, values, displayValues, criteriaGroup);
            // Insertion keeps each group's criteria together in the list. A new criterion goes
            // after the last one of the same group, otherwise after the last one of the previous
            // group, otherwise at the end when the group is above 1, or at the front for group 0
            // or 1. Example: with groups [1, 1, 3], a first group-2 criterion goes in at index 2.
            FilterCriteria lastCriteriaForGroup = _CriteriaList.Where((c) => { return c.CriteriaGroup == criteriaGroup; }).LastOrDefault();
            if (lastCriteriaForGroup != null)
            {
                _CriteriaList.Insert(_CriteriaList.IndexOf(lastCriteriaForGroup) + 1, fc);
            }
            else if (criteriaGroup > 1)
            {
                //try to add it, with the previous group
                 lastCriteriaForGroup = _CriteriaList.Where((c) => { return c.CriteriaGroup == criteriaGroup - 1; }).LastOrDefault();
                if (lastCriteriaForGroup != null)
                    _CriteriaList.Insert(_CriteriaList.IndexOf(lastCriteriaForGroup) + 1, fc);
                else
                    _CriteriaList.Add(fc);
            }
            else
            {
                _CriteriaList.Insert(0, fc);
            }
            DataChanged = true;
        }

        private void CriteriaClear()
        {
            _CriteriaList.Clear();
            // The caption is cleared along with the criteria, so it no longer describes records
            // found by the old criteria.
            _RecordsRetrievedCaption = string.Empty;
            DataChanged = true;
        }

        public void CriteriaRemove(FilterCriteria criteria)
        {
            // DataChanged is set even when the criterion was not in the list and nothing was
            // removed.
            _CriteriaList.Remove(criteria);
            DataChanged = true;
        }

        public void DeleteFilter(short filterID)
        {
            // The row is deleted directly by ID, with no ownership or in-use check here;
            // FilterInUse and HasFilterOwnership are separate calls. If the deleted filter is the
            // loaded one, its ID and name are reset but its criteria stay in the list.
            DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DELETE FROM dbo.Filter WHERE ID=@ID", "@ID", filterID);
            if (_ID == filterID)
            {
                _ID = DEFAULT_FILTERID;
                _Name = string.Empty;
            }

            // Clears the map layer's filter when the layer is showing the deleted ID; this needs
            // SetMapLayer to have run.
            if (filterID == _MapLayer.FilterID)
            {
                _MapLayer.ClearFilter();
            }
        }

        /// <summary>
        /// checks to see if a filter is actually being used in DCList or RoadSegmentSet
        /// </summary>
        /// <param name="filterID"></param>
        /// <returns></returns>
        public bool FilterInUse(short filterID)
        {
            List<IDbDataParameter> returnParams = new List<IDbDataParameter>();
            // The procedure's return value comes back through a ReturnValue parameter. Only a
            // value of 1 counts as in use, and the cast expects an int.
            SqlParameter retval = new SqlParameter("@ReturnValue", SqlDbType.Int);
            retval.Direction = ParameterDirection.ReturnValue;
            returnParams.Add(retval);
            Procs.ExecuteNonQueryWithOutput(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.Filter_InUse", returnParams, "@ID", filterID, "@LayerType", (short)_RSLayerType);
            return ((int)retval.Value == 1);
        }

        /// <summary>
        /// checks to see if a filter is actually being used in DCList or RoadSegmentSet,
        /// list of objects that reference the filter
        /// </summary>
        public DataTable FilterInUseList(short filterID)
        {
            return Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.Filter_InUseList", "@FilterID", filterID, "@LayerType", (short)_RSLayerType);
        }

        /// <summary>
        /// Gets a dataview containing the filter id, name, & description of all filters excluding any specified filter id,
        /// </summary>
        public DataView GetSavedFilterList(bool excludeCurrentFilter, bool includeUnsharedFilters = false)
        {
            // When not excluding, 0 is sent, the same value as DEFAULT_FILTERID. When excluding
            // with no filter loaded, ID is also 0, so both cases send the same value.
            int excludeCurrentFilterID = 0;
            if (excludeCurrentFilter)
                excludeCurrentFilterID = this.ID;

            return new DataView(Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.Filter_GetList",
                "@LayerType", (short)_RSLayerType,
                "@UserID", CoreUtils.GlobalUserInfo.ID, "@ExcludeFilterID", excludeCurrentFilterID, "@IncludeUnsharedFilters", includeUnsharedFilters
                ));
        }

        public DataView GetSavedFilterList()
        {
            return GetSavedFilterList(false, false);
        }

        public List<string> GetSavedFilterGroupList()
        {
            // Groups come from the current user's own filters and from other users' shared filters
            // of this layer type. Null groups are removed in SQL and empty names in code.
            string sql = "SELECT DISTINCT [Group] FROM dbo.FILTER WHERE [Group] IS NOT NULL AND LayerType=@LayerType AND (UserID=@UserID OR (UserID<>@UserID AND Shared=1)) ORDER BY [Group]";
            List<String> groupList = new List<string>();
            // The list always starts with a single-space entry ahead of the sorted group names, so
            // it is never empty even when no groups exist.
            groupList.Add(" ");
            using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@LayerType", (short)_RSLayerType, "@UserID", CoreUtils.GlobalUserInfo.ID))
            {
                foreach (var row in dt.Rows)
                {
                    string gpName = ((DataRow)row)["Group"].ToSafeString();
                    if (!gpName.IsNullOrEmpty())
                        groupList.Add(gpName);
                }
            }
            return groupList;
        }

        public List<string> GetSavedFilterOwnerNameList()
        {
            // When @IsPowerUser is 0, the CASE forces Shared=1. Otherwise Shared is compared with
            // itself, so filters of this layer type qualify whether shared or not.
            string sql = "SELECT DISTINCT u.UserName\r\n" +
                "FROM dbo.Filter f INNER JOIN dbo.UserInfo u on f.UserID=u.ID\r\n" +
                "WHERE f.LayerType=@LayerType AND f.Shared=(CASE WHEN @IsPowerUser=0 THEN 1 ELSE f.Shared END)\r\n" +
                "ORDER BY u.UserName";
            List<String> userNameList = new List<string>();

            // As with the group list, a single-space entry comes first, followed by the distinct
            // non-empty user names in the query's order.
            userNameList.Add(" ");
            using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@LayerType", (short)_RSLayerType, "@IsPowerUser", CoreUtils.GlobalUserInfo.IsPowerUser))
            {
                foreach (var row in dt.Rows)
                {
                    string userName = ((DataRow)row)["UserName"].ToSafeString();
                    if (!userName.IsNullOrEmpty())
                        userNameList.Add (userName);
                }
            }

            return userNameList;
        }

        public bool HasFilterOwnership(DataGridViewSelectedRowCollection selectedRows, out List<string> notOwnedByFilters)
        {
            return HasFilterOwnership(selectedRows, out notOwnedByFilters, false);
        }

        public bool HasFilterOwnership(DataGridViewSelectedRowCollection selectedRows, out List<string> notOwnedByFilters, bool ignoreAdmin)
        {
            bool hasOwnership = true;
            notOwnedByFilters = new List<string>();

            // When the current user ID is 1 and ignoreAdmin is false, the rows are not examined
            // and true is returned with an empty list.
            if ((CoreUtils.GlobalUserInfo.ID != 1) || ignoreAdmin)
            {
                foreach (DataGridViewRow selectedRow in selectedRows)
                {
                    DataRowView row = selectedRow.DataBoundItem as DataRowView;

                    // Each selected row must be bound to a DataRowView with UserID and Name
                    // columns. Object Equals on boxed values matches only when the column value
                    // and the user ID have the same type and value. Each non-matching row's name
                    // is collected, and the result turns false.
                    if (!row["UserID"].Equals(CoreUtils.GlobalUserInfo.ID))
                    {
                        hasOwnership = false;
                        notOwnedByFilters.Add(row.Row.Field<string>("Name"));
                    }
                }
            }

            return hasOwnership;
        }

        /// <summary>
        /// Instantiates a FilterCriteria object.  Override this method for any layer type that needs custom criteria handling.
        /// </summary>
        /// <param name="field"></param>
        /// <param name="op"></param>
        /// <param name="values"></param>
        /// <param name="displayValues"></param>
        /// <returns></returns>
        protected virtual FilterCriteria InstantiateFilterCriteria(FilterField field, string op, List<string> values, List<string> displayValues, byte criteriaGroup)
        {
            // Load, CriteriaAdd and SaveMapSelectionAsFilter_Save all build criteria through this
            // method, so an override affects every path that creates criteria.
            return new FilterCriteria( field, op, values, displayValues, criteriaGroup);
        }

        public short IsDuplicate(string name, short id)
        {
            // Looks for a different filter of this user and layer type with the same name. The
            // given ID is excluded so a filter does not clash with itself.
            object retval = DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT ID FROM dbo.Filter WHERE ID<>@ID AND UserID=@UserID AND LayerType=@LayerType AND Name=@Name", "@ID", id, "@UserID", CoreUtils.GlobalUserInfo.ID, "@LayerType", (short)_RSLayerType, "@Name", name);
            short id_out = 0;
            // TryParse sets id_out to 0 when the scalar is missing or is not a short. So 0 means
            // no clash, and any other value is the clashing filter's ID.
            short.TryParse(retval.ToSafeString(), out id_out);
            return id_out;
        }
        public short IsDuplicate(string name)
        {
            return IsDuplicate(name, this._ID);
        }

        protected List<string> ListCriteriaTables()
        {
            // Distinct table names from the criteria fields, in first-seen order and including
            // non-temp tables. RetrieveRecords_BuildJoinClause emits at most one join per entry.
            return _CriteriaList.Select((c) => { return c.Field.Table; }).Distinct().ToList();
        }

        protected List<string> ListCriteriaTempTables()
        {
            // Only names beginning with "#" are kept, because these are the tables the populate
            // step creates in the session.
            return _CriteriaList.Where((c) => { return c.Field.Table.StartsWith("#"); }).Select((c) => { return c.Field.Table; }).Distinct().ToList();
        }

        public void Load(short id)
        {
            // The procedure returns two result sets: the filter header row first and its criteria
            // rows second.
            using (DataSet dataSet = Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.Filter_Select", (byte)2, "@ID", id))
            {
                if (dataSet.Tables[0].Rows.Count == 0)
                    throw new CoreException(string.Format("Saved filter with ID:{0} is no longer in the database.", id));

                DataRow dr = dataSet.Tables[0].Rows[0];
                RoadsoftLayerType layerType = (RoadsoftLayerType)(short)dr["LayerType"];
                // The header is checked before anything is assigned, so these two failures leave
                // the builder as it was.
                if (layerType != _RSLayerType)
                    throw new CoreException(string.Format("Filter with id: {0} has a different layer type ({1}) than the expected layer.", id, layerType.ToString()));

                this._ID = id;
                int ownerUserID = (int)dr["UserID"];
                // ReadOnly is true when the stored owner differs from the current user; the UserID
                // value is cast to int.
                _ReadOnly = !(ownerUserID == CoreUtils.GlobalUserInfo.ID);
                this._Name = dr["Name"].ToSafeString();
                this._Description = dr["Description"].ToSafeString();
                this._Shared = (bool)dr["Shared"];
                this._Group = dr["Group"].ToSafeString();

                // Existing criteria are discarded before the stored ones are added, so Load
                // replaces rather than merges.
                CriteriaClear();

                foreach (DataRow row in dataSet.Tables[1].Rows)
                {
                    short fieldID = (short)row["FieldID"];
                    FilterField field = _FilterFields.Where((ff) => { return ff.ID == fieldID; }).FirstOrDefault();
                    if (field == null)
                    {
                        throw new CoreException(string.Format("Filter with id: {0} has an invalid FieldID for criteria: {1}.", id, fieldID));
                    }
                    // SaveCriteria joined values and display values with tabs, so splitting on
                    // tabs restores the lists. Example: "12\t15" becomes "12" and "15", and an
                    // empty string becomes one empty value. An unknown field ID above throws after
                    // the header fields and part of the criteria have already been replaced.
                    List<string> values = row["Values"].ToString().Split(new char[] { '\t' }).ToList();
                    List<string> displayValues = row["DisplayValues"].ToString().Split(new char[] { '\t' }).ToList();
                    FilterCriteria criteria = InstantiateFilterCriteria(field, row["Operator"].ToString(), values, displayValues, (byte)row["CriteriaGroup"]);
                    _CriteriaList.Add(criteria);
                }
                // CriteriaClear set DataChanged; clearing it here marks the freshly loaded filter
                // as unchanged.
                _DataChanged = false;
            }
        }
        /// <summary>
        /// Populates the filter input tables for legacy query sync (based on the current criteria).
        /// </summary>
        public void PopulateFilter_LegacySync()
        {
            // All steps share this connection because the insert reads the session temp tables
            // built by the populate step.
            using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                connection.Open();

                // The session's earlier rows for this layer are deleted first, so each run
                // replaces the sync set rather than adding to it.
                string sqlString = "DELETE FROM dbo.FILTER_LegacySync WHERE [LayerID]=@layerID AND [UserSessionID]=@sessionID;";

                DAL.Inline.ExecuteNonQuery(connection, sqlString, "@layerID", (short)_RSLayerType, "@sessionID", CoreUtils.GlobalUserInfo.SessionID);

                RetrieveRecords_PopulateTempTables(connection);

                // Unlike RetrieveRecords, there is no HasCriteria check here. With no criteria the
                // WHERE text is empty, and every ID produced by the FROM and joins is inserted.
                sqlString = "INSERT INTO dbo.FILTER_LegacySync SELECT DISTINCT @sessionID, @layerID, shp.ID " + RetrieveRecords_BuildFromStatement() + " " + RetrieveRecords_BuildJoinClause() + " " + RetrieveRecords_BuildWhereClause();

                DAL.Inline.ExecuteNonQuery(connection, sqlString, "@layerID", (short)_RSLayerType, "@sessionID", CoreUtils.GlobalUserInfo.SessionID);

                sqlString = "DELETE FROM dbo.FILTER_LegacySyncCriteria WHERE [LayerID]=@layerID AND [UserSessionID]=@sessionID;";
                DAL.Inline.ExecuteNonQuery(connection, sqlString, "@layerID", (short)_RSLayerType, "@sessionID", CoreUtils.GlobalUserInfo.SessionID);

                // Every row in the report tables was added with Rows.Add and is in the Added
                // state, so Update runs InsertCommand once per row. Session and layer are fixed
                // values; the other four parameters read their row's column through SourceColumn.
                using (SqlDataAdapter sda = new SqlDataAdapter())
                {
                    sda.InsertCommand = new SqlCommand();
                    sda.InsertCommand.Connection = connection;
                    sda.InsertCommand.CommandType = CommandType.Text;
                    sda.InsertCommand.CommandText = "INSERT INTO dbo.FILTER_LegacySyncCriteria SELECT @UserSessionID, @LayerID, @FldName, @FldOp, @FldVals, @FldGroup";
                    sda.InsertCommand.Parameters.Add("@UserSessionID", SqlDbType.UniqueIdentifier).Value = CoreUtils.GlobalUserInfo.SessionID;
                    sda.InsertCommand.Parameters.Add("@LayerID", SqlDbType.SmallInt).Value = (short)_RSLayerType;
                    // FldName is sent as varchar(50) and FldOp as varchar(8). FldGroup, stored as
                    // text in the table, is sent as an Int32.
                    sda.InsertCommand.Parameters.Add("@FldName", SqlDbType.VarChar, 50, "FldName");
                    sda.InsertCommand.Parameters.Add("@FldOp", SqlDbType.VarChar, 8, "FldOp");
                    sda.InsertCommand.Parameters.Add("@FldVals", SqlDbType.Text).SourceColumn = "FldVals";
                    sda.InsertCommand.Parameters.Add("@FldGroup", DbType.Int32).SourceColumn = "FldGroup";

                    foreach (DataTable dt in this.CriteriaDataForReports.Tables)
                    {
                        sda.Update(dt);
                    }
                }
             
                connection.Close();  
            }

        }

        /// <summary>
        /// Populates the filter input tables for legacy query sync (based on filter with filterID).
        /// </summary>
        /// <param name="filterID"></param>
        public bool PopulateFilter_LegacySync(short filterID)
        {
            // Follows the same load-then-continue pattern as the other by-ID overloads, returning
            // false only when _ID stays at the default.
            _ID = DEFAULT_FILTERID;
            Load(filterID);
            if (_ID == DEFAULT_FILTERID)
                return false;
            PopulateFilter_LegacySync();
            return true;
        }

        private void PopulateTempTable_AADT(SqlConnection connection)
        {
            // Each populate helper is skipped when its table already exists on the connection, so
            // repeated runs in the same session reuse the first snapshot instead of re-reading the
            // base tables.
            if (!CommonDBUtils.TempTableExists(connection, "#AADT"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #AADT (SegmentID INTEGER NOT NULL PRIMARY KEY, AADT int NULL, AADT_Year smallint null, AADT_Source varchar(50) null)";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // The LEFT JOIN gives segments without AADT data a row with AADT 0, year 0 and an
                // empty source, so the INNER JOIN in the join clause keeps them.
                sqlString = "INSERT INTO #AADT SELECT s.ID, ISNULL(a.AADT, 0), ISNULL(a.AADT_Year, 0), ISNULL(a.[Source], '') FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN dbo.ROAD_AADT a WITH (NOLOCK) ON s.ID=a.SegmentID";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }
        private void PopulateTempTable_AADTLast(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#AADTLast"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #AADTLast (SegmentID INTEGER NOT NULL, AADT INT NOT NULL, AADT_Year smallint NOT NULL, AADT_Source varchar(50) NULL ,PRIMARY KEY  CLUSTERED ([SegmentID] ASC, [AADT_Year] ASC))";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // Only rows whose year equals the segment's latest AADT year are kept. Because the
                // WHERE tests a column of the joined table, segments without AADT rows get no row
                // here. The join clause uses a LEFT JOIN for this table, so those segments still
                // appear, with nulls.
                sqlString = "INSERT INTO #AADTLast (SegmentID, AADT, AADT_Year, AADT_Source) SELECT distinct s.ID, ISNULL(a.AADT, 0), ISNULL(a.AADT_Year, 0), ISNULL(a.Source, '') FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN dbo.ROAD_AADT a WITH (NOLOCK) ON s.ID=a.SegmentID WHERE a.AADT_Year = (Select Max(b.AADT_Year) from ROAD_AADT b where a.SegmentID=b.SegmentID)";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }
        private void PopulateTempTable_ADT(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#ADT"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #ADT (SegmentID INTEGER NOT NULL, ADT_Date varchar(10) NOT NULL, ADT INT NOT NULL, Actual BIT NOT NULL ,PRIMARY KEY  CLUSTERED ([SegmentID] ASC, [ADT_Date] ASC, [ADT] ASC, Actual ASC))";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // Style 126 formats the date as yyyy-mm-dd within varchar(10). Segments without
                // ADT rows get date '0', ADT 0 and Actual 0. Several dated rows per segment are
                // kept, so the INNER JOIN multiplies result rows accordingly.
                sqlString = "INSERT INTO #ADT (SegmentID, ADT_Date, ADT, Actual) SELECT distinct s.ID, ISNULL(CONVERT(varchar(10), a.ADT_Date, 126),0), ISNULL(a.ADT, 0), ISNULL(a.Actual, 0) FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN dbo.ROAD_ADT a WITH (NOLOCK) ON s.ID=a.SegmentID";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }
        private void PopulateTempTable_ADTLast(SqlConnection connection)
        {
            
            if (!CommonDBUtils.TempTableExists(connection, "#ADTLast"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #ADTLast (SegmentID INTEGER NOT NULL, ADT_Date varchar(10) NOT NULL, ADTYear smallint NOT NULL, ADT INT NOT NULL ,PRIMARY KEY  CLUSTERED ([SegmentID] ASC, [ADT_Date] ASC, [ADTYear] ASC, [ADT] ASC))";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // Reads the latest ADT per segment from the view, using the same date format and a
                // zero fallback for year and ADT when the view has no row.
                sqlString = "INSERT INTO #ADTLast (SegmentID, ADT_Date, ADTYear, ADT ) SELECT distinct s.ID, ISNULL(CONVERT(varchar(10), v.LatestADTDate, 126),0), ISNULL(v.LatestADTYear, 0), ISNULL(v.ADT, 0) FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN dbo.ROAD_LatestSegmentADT_VIEW v WITH (NOLOCK) ON s.ID=v.SegmentID";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }
        private void PopulateTempTable_Boundary(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#Boundary"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #Boundary (SegmentID INTEGER NOT NULL PRIMARY KEY, IsBoundary bit NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // Every segment starts at 0 and is set to 1 when its linked record's left and
                // right CityTwp values, or its left and right County values, differ.
                sqlString = "INSERT INTO #Boundary  SELECT ID, 0 FROM dbo.ROAD_Segment; UPDATE b SET IsBoundary=1 FROM #boundary b INNER JOIN dbo.ROAD_Segment s WITH (NOLOCK) ON b.SegmentID=s.ID INNER JOIN dbo.FW_FWSegMst f WITH (NOLOCK) ON s.FWSegID=f.ID WHERE f.CityTwpL<>f.CityTwpR OR f.CountyL<>f.CountyR";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }
        private void PopulateTempTable_History(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#hist"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #hist (SegmentID INTEGER NOT NULL, SurfaceSubtype int NOT NULL, PRIMARY KEY  CLUSTERED (SegmentID, SurfaceSubtype))";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // Holds one row per distinct surface subtype a segment has in history, plus the
                // segment's own subtype when it has no history rows. Through the INNER JOIN, a
                // segment matches a subtype criterion if any of its rows does; the DISTINCT in
                // #Filter then collapses the extra rows.
                sqlString = "INSERT INTO #hist SELECT distinct s.ID, ISNULL(h.SurfaceSubtype, 0) FROM dbo.ROAD_Segment s WITH (NOLOCK) INNER JOIN dbo.ROAD_History h WITH (NOLOCK) ON s.ID=h.SegmentID UNION SELECT s.ID, ISNULL(s.SurfaceSubtype, 0) from road_Segment s WITH (NOLOCK) left outer join road_History h WITH (NOLOCK) on h.segmentID = s.ID WHERE h.id is null";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }
        private void PopulateTempTable_ManuallySavedRoadNetwork(SqlConnection connection)
        {
            string sqlString = string.Empty;
            // Unlike the other helpers, this one inserts on every call; the LEFT JOIN test adds
            // only segments not already present.
            if (!CommonDBUtils.TempTableExists(connection, "#ManRoadNet"))
            {
                sqlString = "CREATE TABLE #ManRoadNet (SegmentID INTEGER NOT NULL PRIMARY KEY, Include BIT NOT NULL DEFAULT 1)";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }

            // Uses the loaded filter's _ID. A segment qualifies when it is on a stored PRNo and
            // lies inside the stored range. Example: a stored Bmp of 1.0 and Emp of 3.0 take a
            // segment from 1.5 to 2.0 but not one from 0.5 to 2.0.
            sqlString = "INSERT INTO #ManRoadNet (SegmentID) SELECT DISTINCT seg.ID FROM dbo.ROAD_Segment seg WITH (NOLOCK) INNER JOIN dbo.FILTER_ManualRoadSegments f WITH (NOLOCK) ON seg.PRNo=f.PRNo LEFT JOIN #ManRoadNet ON seg.ID=#ManRoadNet.SegmentID WHERE f.FilterID=@filterID AND seg.Emp<=f.Emp AND seg.Bmp>=f.Bmp AND #ManRoadNet.SegmentID IS NULL";
            DAL.Inline.ExecuteNonQuery(connection, sqlString, "@filterID", _ID);
        }
        private void PopulateTempTable_FedAid(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#FedAid"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #FedAid (SegmentID INTEGER NOT NULL PRIMARY KEY, FedAid bit NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // FedAid is 1 for NFC 1 to 5, or for NFC 6 with RU_L or RU_R above 1. It is 0 for
                // NFC 0 or 7, or for NFC 6 with both at 1 or less. Segments matching neither, such
                // as other or null NFC values, get no row and drop out through the INNER JOIN.
                sqlString = "INSERT INTO #FedAid  SELECT ID, 1 FROM dbo.ROAD_Segment WITH (NOLOCK) WHERE NFC IN (1,2,3,4,5) OR (NFC=6 AND (RU_L>1 OR RU_R>1)); INSERT INTO #FedAid  SELECT ID, 0 FROM dbo.ROAD_Segment WITH (NOLOCK) WHERE NFC IN (0,7) OR (NFC=6 AND (RU_L<=1 AND RU_R<=1))";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }
        private void PopulateTempTable_JurisdictionType(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#RoadJurisdictionType"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #RoadJurisdictionType (SegmentID INTEGER NOT NULL PRIMARY KEY, JType tinyint NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // Segments whose CityTwp has no lookup row get type 0, so the INNER JOIN in the
                // join clause still keeps them.
                sqlString = "INSERT INTO #RoadJurisdictionType  \r\n" +
                            "SELECT DISTINCT s.ID, ISNULL(f.JurisdictionType,0)\r\n" +
                            "FROM dbo.ROAD_Segment s LEFT JOIN dbo.zlkFW_FIPS f ON s.CityTwp = f.FIPSCODE";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }
        private void PopulateTempTable_NHS(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#NHS"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #NHS (SegmentID INTEGER NOT NULL PRIMARY KEY, OnNHS bit NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // OnNHS is 1 when NHS is above 0 or NFC is 1 to 3, and 0 when NHS is 0 and NFC is
                // outside 1 to 3. A segment matching neither, such as one with NHS null and NFC
                // outside 1 to 3, gets no row and drops out through the INNER JOIN.
                sqlString = "INSERT INTO #NHS  SELECT ID, 1 FROM dbo.ROAD_Segment WITH (NOLOCK) WHERE NHS>0 OR NFC IN (1,2,3); INSERT INTO #NHS  SELECT ID, 0 FROM dbo.ROAD_Segment WITH (NOLOCK) WHERE NHS=0 AND NFC NOT IN (1,2,3)";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }
        private void PopulateTempTable_Restriction(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#Restriction"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #Restriction (SegmentID INTEGER NOT NULL, RestrictType TINYINT NOT NULL, RestrictMemo varchar(max) null)";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // There is no primary key, so a segment can have several restriction rows.
                // Segments without any get type 0 and an empty memo.
                sqlString = "INSERT INTO #Restriction SELECT SegmentID, RestrictType, RestrictMemo FROM dbo.ROAD_Restriction UNION SELECT s.ID, 0, '' FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT OUTER JOIN dbo.ROAD_Restriction r WITH (NOLOCK) ON r.SegmentID=s.ID WHERE r.SegmentID Is Null";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }
        private void PopulateTempTable_RUDesig(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#RUDesig"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #RUDesig (SegmentID INTEGER NOT NULL PRIMARY KEY, RU TINYINT NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // Picks one value per segment, from either side, in priority order 4, 3, 2, 1, 0.
                // Value 4 goes in first, and each later pass adds only segments not yet present.
                // Example: RU_L 1 and RU_R 3 yield 3.
                sqlString = "INSERT INTO #RUDesig SELECT ID, RU_L AS RU FROM dbo.ROAD_Segment WITH (NOLOCK) WHERE RU_L=4 UNION SELECT ID, RU_R AS RU FROM dbo.ROAD_Segment WITH (NOLOCK) WHERE RU_R=4";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // #ru is created once and then emptied with TRUNCATE before each later pass; it
                // stays on the connection afterwards.
                sqlString = "CREATE TABLE #ru (SegmentID INTEGER NOT NULL PRIMARY KEY, RU TINYINT NOT NULL); INSERT INTO #ru (SegmentID, RU ) SELECT ID, RU_L AS RU FROM dbo.ROAD_Segment WITH (NOLOCK) Where RU_L = 3 UNION SELECT ID, RU_R AS RU FROM dbo.ROAD_Segment WITH (NOLOCK) Where RU_R = 3; INSERT INTO #RUDesig (SegmentID, RU) SELECT ru.* FROM #ru ru LEFT JOIN #RUDesig ON ru.SegmentID=#RUDesig.SegmentID WHERE #RUDesig.SegmentID IS NULL";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                sqlString = "TRUNCATE TABLE #ru; INSERT INTO #ru (SegmentID, RU ) SELECT ID, RU_L AS RU FROM dbo.ROAD_Segment WITH (NOLOCK) Where RU_L = 2 UNION SELECT ID, RU_R AS RU FROM dbo.ROAD_Segment WITH (NOLOCK) Where RU_R = 2; INSERT INTO #RUDesig (SegmentID, RU) SELECT ru.* FROM #ru ru LEFT JOIN #RUDesig ON ru.SegmentID=#RUDesig.SegmentID WHERE #RUDesig.SegmentID IS NULL";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                sqlString = "TRUNCATE TABLE #ru; INSERT INTO #ru (SegmentID, RU ) SELECT ID, RU_L AS RU FROM dbo.ROAD_Segment WITH (NOLOCK) Where RU_L = 1 UNION SELECT ID, RU_R AS RU FROM dbo.ROAD_Segment WITH (NOLOCK) Where RU_R = 1; INSERT INTO #RUDesig (SegmentID, RU) SELECT ru.* FROM #ru ru LEFT JOIN #RUDesig ON ru.SegmentID=#RUDesig.SegmentID WHERE #RUDesig.SegmentID IS NULL";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                sqlString = "TRUNCATE TABLE #ru; INSERT INTO #ru (SegmentID, RU ) SELECT ID, RU_L AS RU FROM dbo.ROAD_Segment WITH (NOLOCK) Where RU_L = 0 UNION SELECT ID, RU_R AS RU FROM dbo.ROAD_Segment WITH (NOLOCK) Where RU_R = 0; INSERT INTO #RUDesig (SegmentID, RU) SELECT ru.* FROM #ru ru LEFT JOIN #RUDesig ON ru.SegmentID=#RUDesig.SegmentID WHERE #RUDesig.SegmentID IS NULL";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }
        private void PopulateTempTable_RoadFilter(SqlConnection connection, bool equals, List<short> filterIDs)
        {
            // Each road filter ID is loaded into its own new RoadFilterBuilder. That builder's
            // result replaces #Filter on this connection and is then merged into #RoadFilter in
            // append or remove mode.
            foreach (short filterID in filterIDs)
            {
                RoadFilterBuilder rfb = new RoadFilterBuilder();
                rfb.Load(filterID);
                rfb.CreateFilterTempTable(connection);
                if (equals)
                    PopulateTempTable_RoadFilterAppend(connection);
                else
                    PopulateTempTable_RoadFilterRemove(connection);
            }
        }

        /// <summary>
        /// Subclasses decide which builder and feature table serve their saved-filter criteria; the
        /// protected overload below does the looping and merging once it is given both.
        /// </summary>
        protected abstract void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs);

        protected void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs, FilterBuilder filterBuilder, string coreDataTableName)
        {
            // One builder is reused for every ID: each Load replaces its criteria, and each
            // CreateFilterTempTable replaces #Filter before the merge. Load throws CoreException
            // for IDs no longer in the database, which the calling populate step catches.
            foreach (int filterID in filterIDs)
            {
                filterBuilder.Load((short)filterID);
                filterBuilder.CreateFilterTempTable(connection);
                if (equals)
                    PopulateTempTable_SavedFilterAppend(connection);
                else
                    PopulateTempTable_SavedFilterRemove(connection, coreDataTableName);
            }
        }

        private void PopulateTempTable_RoadFilterAppend(SqlConnection connection)
        {
            CreateRoadFilterTempTable(connection);
            // Adds each #Filter ID not yet in #RoadFilter, so several "=" road filters give the
            // union of their segments.
            string sqlString = "INSERT INTO #RoadFilter (SegmentID) SELECT #Filter.ID FROM #Filter LEFT JOIN #RoadFilter ON #Filter.ID=#RoadFilter.SegmentID WHERE #RoadFilter.SegmentID IS NULL";
            DAL.Inline.ExecuteNonQuery(connection, sqlString);
        }

        private void PopulateTempTable_RoadFilterRemove(SqlConnection connection)
        {
            bool newTableCreated = CreateRoadFilterTempTable(connection);
            string sqlString = string.Empty;
            // The first exclusion on a new table seeds it with every segment not in #Filter; later
            // exclusions delete the segments found in #Filter. Example: with segments 1 to 5,
            // excluded filter A giving 2, 3 and B giving 3, 4 leave 1 and 5. Because "=" criteria
            // run first, "=" A together with "<>" B yields A minus B.
            if (newTableCreated)
            {
                sqlString = "INSERT INTO #RoadFilter (SegmentID) SELECT dbo.ROAD_Segment.ID FROM dbo.ROAD_Segment LEFT JOIN #Filter ON dbo.ROAD_Segment.ID=#Filter.ID WHERE #Filter.ID IS NULL";
            }
            else
            {
                sqlString = "DELETE #RoadFilter FROM #RoadFilter INNER JOIN #Filter ON #RoadFilter.SegmentID=#Filter.ID";
            }
            DAL.Inline.ExecuteNonQuery(connection, sqlString);
        }

        protected void PopulateTempTable_SavedFilterAppend(SqlConnection connection)
        {
            // Applies the same union rule as the road version, keyed on ID in #SavedFilter.
            CreateSavedFilterTempTable(connection);
            string sqlString = "INSERT INTO #SavedFilter (ID) SELECT #Filter.ID FROM #Filter LEFT JOIN #SavedFilter ON #Filter.ID=#SavedFilter.ID WHERE #SavedFilter.ID IS NULL";
            DAL.Inline.ExecuteNonQuery(connection, sqlString);
        }

        protected void PopulateTempTable_SavedFilterRemove(SqlConnection connection, string featureTableName)
        {
            bool newTableCreated = CreateSavedFilterTempTable(connection);
            string sqlString = string.Empty;
            if (newTableCreated)
            {
                // The feature table name is formatted into the statement to seed every feature ID
                // not in #Filter, mirroring the road version with the layer's own table.
                sqlString = string.Format("INSERT INTO #SavedFilter (ID) SELECT {0}.ID FROM {0} LEFT JOIN #Filter ON {0}.ID=#Filter.ID WHERE #Filter.ID IS NULL", featureTableName);
            }
            else
            {
                sqlString = "DELETE #SavedFilter FROM #SavedFilter INNER JOIN #Filter ON #SavedFilter.ID=#Filter.ID";
            }
            DAL.Inline.ExecuteNonQuery(connection, sqlString);
        }

        private void PopulateTempTable_Traffic(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#Traffic"))
            {
                string sqlString;
                sqlString = "CREATE TABLE #Traffic (SegmentID INTEGER NOT NULL PRIMARY KEY, TrafVol TINYINT NOT NULL, TrafVolDesign TINYINT NOT NULL, Commercial tinyint NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
                // Segments without a traffic row get zeros for all three values, so the INNER JOIN
                // keeps them.
                sqlString = "INSERT INTO #Traffic  SELECT SegmentID, TrafVol, TrafVolDesign, Commercial FROM dbo.ROAD_Traffic WITH (NOLOCK) UNION SELECT s.ID,0,0,0 FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN dbo.ROAD_Traffic t WITH (NOLOCK) ON t.SegmentID =s.ID WHERE t.SegmentID IS NULL";
                DAL.Inline.ExecuteNonQuery(connection, sqlString);
            }
        }

        /// <summary>
        /// Replaces the current filter's criteria List with the new passed list.
        /// </summary>
        /// <param name="criteriaList"></param>
        public void ReplaceCriteriaList(BindingList<FilterCriteria> criteriaList)
        {
            // Swaps the list reference without setting DataChanged or disposing the old criteria.
            // Anything bound to the old CriteriaList instance keeps that instance.
            _CriteriaList = criteriaList;
        }

        /// <summary>
        /// Retrieves records from their respective dataset, based on the current criteria. 
        /// The records are populated into _RetrievedRecords, which is available through the RetrievedRecords property,
        /// and the SQL statement is populated into _SQLStatement, which is available through the SQLStatement property.
        /// </summary>
        /// <returns></returns>
        public DataTable RetrieveRecords()
        {
            // The unfiltered caption is set first, and it reads the map layer, so SetMapLayer must
            // already have run even when there are no criteria.
            RetrievedRecordsCaption = RetrievedRecordsCaptionForNoCriteria;
            _SQLStatement = string.Empty;
            // Without criteria, null is returned and RetrievedRecords keeps any earlier result.
            if (!HasCriteria)
            {
                return null;
            }
            using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                connection.Open();
                RetrieveRecords_PopulateTempTables(connection);
                // The five parts come in SELECT, FROM, join, WHERE, GROUP BY order on separate
                // lines, and the temp tables they use were built on this connection just before.
                _SQLStatement = RetrieveRecords_BuildSelectStatement() + Environment.NewLine +
                                RetrieveRecords_BuildFromStatement() + Environment.NewLine +
                                RetrieveRecords_BuildJoinClause() + Environment.NewLine +
                                RetrieveRecords_BuildWhereClause() + Environment.NewLine +
                                RetrieveRecords_BuildGroupByStatement();

                _RetrievedRecords = DAL.Inline.GetDataTable(connection, _SQLStatement);
                connection.Close();
            }
            // The caption uses the new row count, so it must follow the query.
            UpdateRetrievedRecordsCaption();

            DateTime today = DateTime.Now.Date;
            // DateLastRun is written back only for a loaded filter, and at most once per day per
            // builder, using the date without its time.
            if ((today != this._DateLastRun) && (this._ID != DEFAULT_FILTERID))
            {
                this._DateLastRun = today;
                DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UPDATE dbo.Filter SET DateLastRun=@DateLastRun WHERE ID=@ID", "@DateLastRun", this._DateLastRun, "@ID", this._ID);
            }

            return RetrievedRecords;
        }

        protected abstract string RetrieveRecords_BuildFromStatement();

        protected abstract string RetrieveRecords_BuildSelectStatement();

        /// <summary>
        /// No grouping by default; subclasses return GROUP BY text when their SELECT needs it.
        /// </summary>
        protected virtual string RetrieveRecords_BuildGroupByStatement()
        {
            return string.Empty;
        }
        protected virtual string RetrieveRecords_BuildJoinClause()
        {
            string joinClause = string.Empty;
            // Every case joins on dbo.ROAD_Segment.ID, so the subclass FROM has to contain that
            // table under that name whenever criteria use these tables. INNER JOIN drops segments
            // missing from the temp table, while LEFT JOIN keeps them with nulls. Names not
            // listed, including #savedfilter and non-temp tables, add no join here.
            List<string> uniqueTables = ListCriteriaTables();

            foreach (string tableName in uniqueTables)
            {
                switch (tableName.ToLower())
                {
                    #region road tables
                    case "#aadt":
                        joinClause = joinClause + " INNER JOIN #AADT on dbo.ROAD_Segment.ID=#AADT.SegmentID";
                        break;
                    case "#aadtlast":
                        joinClause = joinClause + " LEFT JOIN #AADTLast ON dbo.ROAD_Segment.ID=#AADTLast.SegmentID";
                        break;
                    case "#adt":
                        joinClause = joinClause + " INNER JOIN #ADT on dbo.ROAD_Segment.ID=#ADT.SegmentID";
                        break;
                    case "#adtlast":
                        joinClause = joinClause + " LEFT JOIN #ADTLast ON dbo.ROAD_Segment.ID=#ADTLast.SegmentID";
                        break;
                    case "#hist":
                        joinClause = joinClause + " INNER JOIN #hist on dbo.ROAD_Segment.ID=#hist.SegmentID";
                        break;
                    case "#fedaid":
                        joinClause = joinClause + " INNER JOIN #FedAid ON dbo.ROAD_Segment.ID=#FedAid.SegmentID";
                        break;
                    case "#manroadnet":
                        joinClause = joinClause + " LEFT JOIN #ManRoadNet ON dbo.ROAD_Segment.ID=#ManRoadNet.SegmentID";
                        break;
                    case "#nhs":
                        joinClause = joinClause + " INNER JOIN #NHS ON dbo.ROAD_Segment.ID=#NHS.SegmentID";
                        break;
                    case "#restriction":
                        joinClause = joinClause + " LEFT JOIN #Restriction ON dbo.ROAD_Segment.ID=#Restriction.SegmentID";
                        break;
                    case "#roadfilter":
                        joinClause = joinClause + " LEFT JOIN #RoadFilter ON dbo.ROAD_Segment.ID=#RoadFilter.SegmentID";
                        break;
                    case "#rudesig":
                        joinClause = joinClause + " INNER JOIN #RUDesig ON dbo.ROAD_Segment.ID=#RUDesig.SegmentID";
                        break;
                    case "#traffic":
                        joinClause = joinClause + " INNER JOIN #Traffic ON dbo.ROAD_Segment.ID=#Traffic.SegmentID";
                        break;
                    case "#boundary":
                        joinClause = joinClause + " INNER JOIN #Boundary ON dbo.ROAD_Segment.ID=#Boundary.SegmentID";
                        break;
                    case "#roadjurisdictiontype":
                        joinClause = joinClause + " INNER JOIN #RoadJurisdictionType ON dbo.ROAD_Segment.ID=#RoadJurisdictionType.SegmentID";
                        break;
                    #endregion
                }
            }

            return joinClause;
        }

        protected virtual string RetrieveRecords_BuildWhereClause()
        {
            string whereClause = string.Empty;



            // Conditions are ANDed within a group; each group is bracketed and ORed with the
            // others, and groups whose conditions are all empty are skipped. Example: group 1 with
            // A and B and group 2 with C give " WHERE (A AND B) OR (C)".
            foreach (byte criteriaGroup in CriteriaGroupsSorted)
            {
                IEnumerable<string> criteriaStrings = (from c in _CriteriaList
                                                       where (c.CriteriaGroup == criteriaGroup && (!c.SqlWhereString.IsNullOrEmpty()))
                                                       select c.SqlWhereString);


                string groupCriteriaString = string.Join(" AND ", criteriaStrings);
                if (!whereClause.IsNullOrEmpty() && !groupCriteriaString.IsNullOrEmpty())
                {
                    whereClause += " OR ";
                }
                if (!groupCriteriaString.IsNullOrEmpty())
                {
                    whereClause += "(" + groupCriteriaString + ")";
                }

            }


            // With no conditions the clause is empty, so the query returns every row the FROM and
            // joins produce.
            if (whereClause.IsNullOrEmpty())
            {
                return string.Empty;
            }
            return " WHERE " + whereClause;
        }
        /// <summary>
        /// Populates the temporary tables needed by the current criteria.
        /// </summary>
        /// <param name="connection"></param>
        protected virtual void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            // Each distinct temp table named by the criteria is built once through its helper.
            // Names without a case here, such as #savedfilter and #roadfilter, are handled further
            // down or not at all.
            List<string> uniqueTables = ListCriteriaTempTables();

            foreach (string tableName in uniqueTables)
            {
                switch (tableName.ToLower())
                {
                    #region road tables
                    case "#aadt":
                        PopulateTempTable_AADT(connection);
                        break;
                    case "#aadtlast":
                        PopulateTempTable_AADTLast(connection);
                        break;
                    case "#adt":
                        PopulateTempTable_ADT(connection);
                        break;
                    case "#adtlast":
                        PopulateTempTable_ADTLast(connection);
                        break;
                    case "#hist":
                        PopulateTempTable_History(connection);
                        break;
                    case "#manroadnet":
                        PopulateTempTable_ManuallySavedRoadNetwork(connection);
                        break;
                    case "#nhs":
                        PopulateTempTable_NHS(connection);
                        break;
                    case "#restriction":
                        PopulateTempTable_Restriction(connection);
                        break;
                    case "#rudesig":
                        PopulateTempTable_RUDesig(connection);
                        break;
                    case "#fedaid":
                        PopulateTempTable_FedAid(connection);
                        break;
                    case "#traffic":
                        PopulateTempTable_Traffic(connection);
                        break;
                    case "#boundary":
                        PopulateTempTable_Boundary(connection);
                        break;
                    case "#roadjurisdictiontype":
                        PopulateTempTable_JurisdictionType(connection);
                        break;
                    #endregion
                }
            }


            //SAVED FILTERS
            //SAVED FILTERS don’t use scalar comparisons of integers
            List<FilterCriteria> savedFiltersCriteria = _CriteriaList.Where((c) => { return c.Field.Table.ToLower() == "#savedfilter"; }).ToList();
            if (savedFiltersCriteria.Count > 0)
            {
                // "=" criteria run before "<>" criteria, so inclusions fill #SavedFilter before
                // exclusions delete from it.
                foreach (FilterCriteria criteria in savedFiltersCriteria.Where((c) => { return c.Operator == "="; }))
                {
                    if (criteria != null)
                    {

                        // Values are parsed with Convert.ToInt16. A non-numeric or out-of-range
                        // value throws FormatException or OverflowException, which the catch below
                        // does not handle.
                        List<short> savedFilterIDs = new List<short>(criteria.Values.ConvertAll<short>(new Converter<String, short>(System.Convert.ToInt16)));
                        try
                        {
                            PopulateTempTable_SavedFilter(connection, true, savedFilterIDs);
                        }
                        catch (CoreException ex)
                        {
                           // A CoreException whose message starts with "ID:" carries the failing
                           // ID after those three characters. That ID is matched against each
                           // value string to find the display name at the same index. Any other
                           // message, or no match, is replaced with a corrupt-filter
                           // CoreException.
                           if (ex.Message.StartsWith("ID:"))
                           {
                               string idVal=ex.Message.Substring(3);
                               int count = 0;
                               foreach (string val in criteria.Values)
                               {
                                   if (idVal == val)
                                   {
                                       MessageBox.Show("Rebuild this filter to contain valid filter criteria or delete it."
                                        + Environment.NewLine + "This filter contains a saved sub-filter [" + criteria.DisplayValues[count] + "] that was deleted or is otherwise invalid and cannot be used."
                                        , "Rebuild or Delete Filter", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                       // After the warning, an empty #SavedFilter is ensured so
                                       // the later query can still refer to it. The method then
                                       // returns at once, skipping the remaining saved-filter and
                                       // road-filter criteria.
                                       CreateSavedFilterTempTable(connection);
                                       return;
                                   }
                                   count++;
                               }
                               //if you couldn't find it in any of the display values, something went catastrophically wrong.
                               throw new CoreException("This filter appears to be corrupt and will need to be rebuilt.");
                           }
                           else
                               //something went wrong with the filter, and its ID hasn't been set right.  send the exception on a bit and force the user to rebuild their filter
                               throw new CoreException("This filter appears to be corrupt and will need to be rebuilt.");
                        }

                    }
                }

                // Exclusions go through the same catch handling, using remove mode instead of
                // append.
                foreach (FilterCriteria criteria in savedFiltersCriteria.Where((c) => { return c.Operator == "<>"; }))
                {
                    if (criteria != null)
                    {
                        List<short> savedFilterIDs = new List<short>(criteria.Values.ConvertAll<short>(new Converter<String, short>(System.Convert.ToInt16)));
                        try
                        {
                            PopulateTempTable_SavedFilter(connection, false, savedFilterIDs);
                        }
                        catch (CoreException ex)
                        {
                            if (ex.Message.StartsWith("ID:"))
                            {
                                string idVal = ex.Message.Substring(3);
                                int count = 0;
                                foreach (string val in criteria.Values)
                                {
                                    if (idVal == val)
                                    {
                                        MessageBox.Show("Rebuild this filter to contain valid filter criteria or delete it."
                                            + Environment.NewLine + "This filter contains a saved sub-filter [" + criteria.DisplayValues[count] + "] that was deleted or is otherwise invalid and cannot be used."
                                            , "Rebuild or Delete Filter", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        CreateSavedFilterTempTable(connection);
                                        return;
                                    }
                                    count++;
                                }
                                //if you couldn't find it in any of the display values, something went catastrophically wrong.
                                throw new CoreException("This filter appears to be corrupt and will need to be rebuilt.");
                            }
                            else
                                //something went wrong with the filter, and its ID hasn't been set right.  send the exception on a bit and force the user to rebuild their filter
                                throw new CoreException("This filter appears to be corrupt and will need to be rebuilt.");
                        }

                    }
                }
            }

            // Road-filter criteria follow the same include-then-exclude order but have no catch,
            // so any exception reaches the caller.
            List<FilterCriteria> roadFiltersCriteria = _CriteriaList.Where((c) => { return c.Field.Table.ToLower() == "#roadfilter"; }).ToList();
            if (roadFiltersCriteria.Count == 0)
                return;

            foreach (FilterCriteria criteria in roadFiltersCriteria.Where((c) => { return c.Operator == "="; }))
            {
                if (criteria != null)
                {
                    List<short> savedFilterIDs = new List<short>(criteria.Values.ConvertAll<short>(new Converter<String, short>(System.Convert.ToInt16)));
                    PopulateTempTable_RoadFilter(connection, true, savedFilterIDs);
                }
            }

            foreach (FilterCriteria criteria in roadFiltersCriteria.Where((c) => { return c.Operator == "<>"; }))
            {
                if (criteria != null)
                {
                    List<short> savedFilterIDs = new List<short>(criteria.Values.ConvertAll<short>(new Converter<String, short>(System.Convert.ToInt16)));
                    PopulateTempTable_RoadFilter(connection, false, savedFilterIDs);
                }
            }
        }

        /// <summary>
        /// Save the filter criteria
        /// </summary>
        /// <param name="name">Name of the filter.</param>
        /// <param name="shared">Is the filter shared.</param>
        public virtual void Save(string name, string description, bool shared, int id, string group, DbTransaction outerTransaction = null)
        {
            // The procedure's @NewID output becomes _ID once it has run.
            List<IDbDataParameter> returnParams = new List<IDbDataParameter>();
            SqlParameter retval = new SqlParameter("@NewID", SqlDbType.SmallInt);
            retval.Direction = ParameterDirection.Output;
            returnParams.Add(retval);

            // Empty descriptions, and ones still carrying the marker, are regenerated from the
            // current criteria so the stored text follows the criteria.
            if (description.IsNullOrEmpty() || description.Contains(CRITERIA_DESCRIPTION_TAG))
            {
                description = CriteriaStringForDescription;
            }
            // Saving counts as both an edit and a run, so both dates become today's date without
            // its time.
            this._DateLastEdited = DateTime.Now.Date;
            this._DateLastRun = DateTime.Now.Date;
            // The header save and SaveCriteria run in one transaction, or in outerTransaction when
            // one is given. The in-memory fields are assigned before SaveCriteria runs, so they
            // already hold the new values if it throws.
            DALBase.ExecuteDbTransaction(delegate(DbTransaction transaction)
            {
                Procs.ExecuteNonQueryWithOutput(
                    transaction, "dbo.Filter_Save", returnParams, "@ID", id, "@UserID", CoreUtils.GlobalUserInfo.ID,
                    "@LayerType", (short)_RSLayerType, "@Name", name, "@Description", description.ToSafeString(), "@Shared",
                    shared, "@Group", group.ToSafeString(), "@DateLastEdited", _DateLastEdited, "@DateLastRun", _DateLastRun);
                this._ID = (short)retval.Value;
                this._Name = name;
                this._Description = description;
                this._Shared = shared;
                this._Group = group;
                SaveCriteria(transaction);
                _DataChanged = false;
            }, CoreUtils.GlobalUserInfo.ConnectionInfo, outerTransaction);
        }
        private void SaveCriteria(DbTransaction transaction)
        {
            using (DbDataAdapter da = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateDataAdapter())
            {
                da.SelectCommand = transaction.CreateCommand();
                // FilterID=-1 is used only to get the column layout with no rows; every row added
                // afterwards is in the Added state.
                da.SelectCommand.CommandText = "SELECT FilterID, ID, FieldID, Operator, [Values], DisplayValues, CriteriaGroup FROM dbo.FilterCriteria WHERE FilterID=-1";
                da.SelectCommand.CommandType = CommandType.Text;
                da.InsertCommand = transaction.CreateCommand();
                da.InsertCommand.CommandText = "dbo.Filter_SaveCriteria";
                da.InsertCommand.CommandType = CommandType.StoredProcedure;
                da.InsertCommand.AddParameter("@FilterID", DbType.Int16, 0, "FilterID");
                da.InsertCommand.AddParameter("@ID", DbType.Int16, 0, "ID");
                da.InsertCommand.AddParameter("@FieldID", DbType.Int16, 0, "FieldID");
                da.InsertCommand.AddParameter("@Operator", DbType.String, 10, "Operator");
                da.InsertCommand.AddParameter("@Values", DbType.String, int.MaxValue, "Values");
                da.InsertCommand.AddParameter("@DisplayValues", DbType.String, int.MaxValue, "DisplayValues");
                da.InsertCommand.AddParameter("@CriteriaGroup", DbType.Byte, 0, "CriteriaGroup");
                using (DataTable dt = new DataTable())
                {
                    da.Fill(dt);
                    // Criteria get 1-based IDs in list order, so the stored order, and the order
                    // Load restores, follow the list.
                    int id = 1;
                    foreach (FilterCriteria c in _CriteriaList)
                    {
                        DataRow dr = dt.NewRow();
                        dr["FilterID"] = this._ID;
                        dr["ID"] = id;
                        dr["FieldID"] = c.Field.ID;
                        dr["Operator"] = c.Operator;
                        // Values are joined with tabs, which Load splits again, so a value that
                        // itself contains a tab comes back as two values. Example: "12" and "15"
                        // are stored as "12\t15".
                        dr["Values"] = string.Join("\t", c.Values);
                        dr["DisplayValues"] = string.Join("\t", c.DisplayValues);
                        dr["CriteriaGroup"] = c.CriteriaGroup;
                        dt.Rows.Add(dr);
                        id++;
                    }
                    // Update calls Filter_SaveCriteria once per row within the transaction.
                    da.Update(dt);
                }
            }

        }
        public virtual void SaveMapSelectionAsFilter(string filterName, string group, bool filterShared, short saveAsFilterID)
        {
            // Selected feature IDs come from this session's map selection rows for the layer,
            // matched to the layer's feature table on uid; the session ID is passed as a string.
            string sql = string.Format("SELECT shp.ID FROM dbo.MapSelection sel WITH (NOLOCK) INNER JOIN {0} shp WITH (NOLOCK) ON sel.uid=shp.uid  WHERE UserSessionID=@SessionID AND LayerID=@LayerType", _MapLayer.TatukFeatureTableName);

            using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@SessionID", CoreUtils.GlobalUserInfo.GetSessionIDString(), "@LayerType", (short)_RSLayerType))
            {
                List<string> ids = dt.AsEnumerable().Select((r) => { return r["ID"].ToString(); }).ToList();
                SaveMapSelectionAsFilter_Save(filterName, group, filterShared, saveAsFilterID, ids);
            }


        }
        protected void SaveMapSelectionAsFilter_Save(string filterName, string group, bool filterShared, short saveAsFilterID, List<string> ids)
        {
            // Clear discards the current criteria and identity, so the selection is saved as a
            // filter with one criterion and nothing else.
            Clear();
            // The first Integer field named "id" (in any case) is used; First throws when the
            // field list has none.
            FilterField idField = _FilterFields.Where(ff => ff.Type == FilterFieldType.Integer).Where((ff) => { return ff.Name.EqualsIgnoreCase("id"); }).First();
            List<string> displayValues = new List<string>() {
                string.Format("Manually Selected Items (Saved Network Name): {0}", filterName)
            };

            // All selected IDs go into one "=" criterion in group 1. The display text also serves
            // as the description, and because it does not contain the marker, Save keeps it.
            FilterCriteria filterCriteria = InstantiateFilterCriteria(idField, "=", ids, displayValues, (byte)1);
            _CriteriaList.Add(filterCriteria);

            Save(filterName, displayValues[0], filterShared, saveAsFilterID, group);
        }

        /// <summary>
        /// Set the map layer to be filtered.
        /// </summary>
        /// <param name="mapLayer"></param>
        public void SetMapLayer(BuiltinMapLayer mapLayer)
        {
            // A layer of a different type is rejected with InvalidOperationException, and the
            // current layer is kept.
            if (mapLayer.RSLayerType != this._RSLayerType)
                throw new InvalidOperationException("Invalid mapLayer: must be a " + this._RSLayerType.ToString());
            _MapLayer = mapLayer;
        }

        public List<string> ShowDialogForFilterFieldLookup(FilterField field)
        {
            List<string> retval = new List<string>();
            // The lookup is chosen by field name, ignoring case. Each lookup returns the stored
            // values first and the display text second, or an empty list when cancelled or when
            // the name is not handled. The PRMP lookup returns null when its dialog does, so
            // callers must handle null.
            if (field.Name.ToLower() == "prno")
                retval = ShowDialogForFilterFieldLookup_PRNo();
            else if (field.Name.ToLower() == "id")
            {
                //appropriately show any *saved* filter
                retval = ShowDialogForFilterFieldLookup_SavedFilter(field.Table.EqualsIgnoreCase("#roadfilter"));
            }
            else if (field.Name.ToLower() == "prmp")
                retval = ShowDialogForFilterFieldLookup_PRMP();
            else if (field.Name.ToLower() == "controlsection" || field.Name.ToLower() == "ctrlsec")
                retval = ShowDialogForFilterFieldLookup_ControlSection();
            else if (field.Name.ToLower() == "ctrlmp")
                retval = ShowDialogForFilterFieldLookup_ControlMP();

            return retval;
        }

        private List<string> ShowDialogForFilterFieldLookup_ControlSection()
        {
            List<string> retval = new List<string>();
            List<int> ctlsecs = SelectControlSectionForm.GetControlSectionList(CoreUtils.GlobalUserInfo.ConnectionInfo);
            if (ctlsecs.Count > 0)
            {
                // Both entries hold the same tab-joined list of numbers, used both as stored
                // values and as display text.
                string ids = string.Join("\t", ctlsecs.Select((cs) => { return cs.ToString(); }));
                retval.Add(ids);
                string values = string.Join("\t", ctlsecs.Select((cs) => { return cs.ToString(); }));
                retval.Add(values);
            }
            return retval;
        }

        private List<string> ShowDialogForFilterFieldLookup_ControlMP()
        {
            List<string> retval = new List<string>();
            int ctlsecID = 0;
            // Index 0 is cast to int, and indexes 1 and 2 are parsed as decimals. Example: 123,
            // 1.5 and 2 give "123~1.5~2" and "123 from 1.500 to 2.000".
            Object[] ctlsecMpRange = SelectControlSectionRangeForm.GetCtlSecMpRange(0);
            if (ctlsecMpRange != null)
            {
                ctlsecID = (int)ctlsecMpRange[0];
                decimal bmp = decimal.Parse(ctlsecMpRange[1].ToString());
                decimal emp = decimal.Parse(ctlsecMpRange[2].ToString());

                retval.Add(string.Format("{0}~{1}~{2}", ctlsecID.ToString(), bmp.ToString(), emp.ToString()));
                retval.Add(string.Format("{0} from {1} to {2}", ctlsecID.ToString(), bmp.ToString("0.000"), emp.ToString("0.000")));
            }

            return retval;
        }

        private List<string> ShowDialogForFilterFieldLookup_SavedFilter(bool useRoadFilterBuilder)
        {
            List<string> retval = new List<string>();

            FilterBuilder filterBuilder = this;
            // Road-filter fields list saved road filters through a new RoadFilterBuilder; other
            // fields use this builder's layer type. The returned entries are the chosen ID and
            // name.
            if (useRoadFilterBuilder)
                filterBuilder = new RoadFilterBuilder();
            short id = -1;
            string name = string.Empty;
            if (FilterListForm.GetFilterIDAndName(filterBuilder, true, out id, out name))
            {
                retval.Add(id.ToString());
                retval.Add(name);

            }
            return retval;
        }

        private List<string> ShowDialogForFilterFieldLookup_PRMP()
        {
            List<string> retval = new List<string>();
            Object[] prMpRange = SelectPrMpRangeForm.GetPrMpRange();
            // Returns null rather than an empty list when the dialog returns null.
            if (prMpRange == null)
            {
                return null;
            }

            PR pr = (PR)prMpRange[0];
            decimal bmp = decimal.Parse(prMpRange[1].ToString());
            decimal emp = decimal.Parse(prMpRange[2].ToString());

            // Item 0 is cast to PR. Its PRNo is stored with the two mileposts, joined by "~", and
            // the display text uses its ToString with three decimals.
            retval.Add(string.Format("{0}~{1}~{2}", pr.PRNo.ToString(), bmp.ToString(), emp.ToString()));
            retval.Add(string.Format("{0} from {1} to {2}", pr.ToString(), bmp.ToString("0.000"), emp.ToString("0.000")));

            return retval;
        }

        private List<string> ShowDialogForFilterFieldLookup_PRNo()
        {
            List<string> retval = new List<string>();
            List<PR> prList = SelectPRForm.GetPRList();
            if (prList.Count > 0)
            {
                // Stored values are the tab-joined PRNo values and display values are the
                // tab-joined ToString texts, in the same order, so Load splits them back into
                // matching positions.
                string prNos = string.Join("\t", prList.Select((pr) => { return pr.PRNo.ToString(); }));
                retval.Add(prNos);
                string prStrings = string.Join("\t", prList.Select((pr) => { return pr.ToString(); }));
                retval.Add(prStrings);
            }
            return retval;
        }

        protected virtual void UpdateRetrievedRecordsCaption()
        {
            // The found caption uses the layer type's ToString, while the unfiltered caption uses
            // EnumName. Example: 3 rows give "3 <type>(s) found". This must run only after
            // RetrieveRecords has filled RetrievedRecords.
            if (HasCriteria)
            {
                int rc = RetrievedRecords.Rows.Count;
                if (rc > 0)
                    RetrievedRecordsCaption = string.Format("{0} {1}(s) found", rc, _RSLayerType.ToString());
                else
                    RetrievedRecordsCaption = "No Records for criteria found.";
            }
            else
            {
                this.RetrievedRecordsCaption = RetrievedRecordsCaptionForNoCriteria;
            }
        }

        #endregion
        [field: NonSerialized]
        public event EventHandler Disposed;

        [field: NonSerialized]
        public event EventHandler Disposing;

        [Browsable(false)]
        public bool IsDisposed
        {
            get { return _Disposed; }
        }

        [NonSerialized]
        private bool _Disposed;

        [NonSerialized]
        private bool _IsDisposing;

        /// <summary>
        /// Gets a value indicating whether this object is in the process of being
        /// disposed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this object is in the process of being disposed; otherwise,
        /// <c>false</c>.
        /// </value>
        [Browsable(false)]
        public bool IsDisposing
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _IsDisposing; }

            [System.Diagnostics.DebuggerStepThrough]
            protected set { _IsDisposing = value; }
        }

        /// <summary>
        /// Created on the first Dispose through Interlocked.CompareExchange, so concurrent callers
        /// all lock on the same object.
        /// </summary>
        [NonSerialized]
        protected object _DisposeLock;

        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The explicit interface member forwards to the public Dispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose();
        }

        /// <summary>
        /// Dispose of resources.
        /// </summary>
        /// <param name="disposing">
        /// Whether it is safe to access other objects.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Work happens only when disposing is true; a call with false does nothing. Once
            // _Disposed is set, further calls return at once.
            if (disposing)
            {
                /* This section is executed only if this object was
                 * explicitly disposed and not just finalized.
                 * Therefore, it is safe to access any other objects
                 * here. We should dispose all managed resources first,
                 * in reverse order of their creation (order is
                 * important!), then call base.Dispose, and finally
                 * dispose all unmanaged resources (pointers, file
                 * handles, etc).
                 */

                if (System.Object.Equals(_Disposed, true))
                {
                    return;
                }

                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    _IsDisposing = true;

                    // Disposing is raised before any criteria are released, so handlers still see
                    // the full list.
                    this.OnDisposing();

                    // Each criterion is disposed separately, and any exception is traced and
                    // swallowed, so one failure does not stop the rest.
                    foreach (FilterCriteria criteria in _CriteriaList)
                    {
                        try
                        {
                            criteria.Dispose();
                        }
                        catch (Exception thrown)
                        {
                            Trace.WriteLine("Swallowed exception (" + thrown.GetType().Name + ") disposing of Filter Criteria: " + thrown.ToHumanReadableString(), typeof(FilterBuilder).Name);
                        }
                    }

                    try
                    {
                        _CriteriaList.Clear();
                        // The list is null afterwards, so HasCriteria reports false, while members
                        // that use the list without a null check fail.
                        _CriteriaList = null;
                    }
                    catch (Exception thrown)
                    {
                        Trace.WriteLine("Swallowed exception (" + thrown.GetType().Name + ") clearing _Criteria: " + thrown.ToHumanReadableString(), typeof(FilterBuilder).Name);
                    }

                    _Disposed = true;
                    _IsDisposing = false;

                    // Disposed is raised after the flags are set, so handlers see IsDisposed as
                    // true and IsDisposing as false.
                    this.OnDisposed();
                }
            }
        }

        protected virtual void OnDisposed()
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler temp = this.Disposed;
            if (temp != null)
            {
                temp(this, EventArgs.Empty);
            }
        }

        [NonSerialized]
        private bool _OnDisposingRaised;

        protected virtual void OnDisposing()
        {
            // The flag makes Disposing fire at most once per instance, even if Dispose is entered
            // again before _Disposed is set.
            if (_OnDisposingRaised)
            {
                return;
            }

            EventHandler temp = this.Disposing;
            if (temp != null)
            {
                temp(this, EventArgs.Empty);
            }

            _OnDisposingRaised = true;
        }
    }
}
