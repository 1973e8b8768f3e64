using System;
using System.Data;
using System.Text.RegularExpressions;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Core
{
    /// This class manages the definition tables used in Roadsoft.
    public class LookupManager
    {
        //*****************************************************************
        #region Properties  
        /// Return the Layer data table.
        public DataTable Layers {
            get { return this._LayerData; }
        }

        /// Return the Definition data table.
        public DataTable Definitions {
            get { return this._DefinitionData; }
        }

        /// Return the Definition data table name.
        public string TableName {
            get { return this._DefinitionTableName; }
        }

        #endregion
        
        private DataTable _LayerData;

        private DataTable _DefinitionData;

        private DataTable _LookupTables;

        private string _DefinitionTableName;

        private string _Module;

        private string _GetLayersCommand = "SELECT Distinct Module from zlk_Tables where UserMods = 1 and TableName like 'zlk%' ";

        private string _GetModuleCommand = "SELECT Distinct Module from zlk_Tables where UserMods = 1 and TableName like '";

        private string _GetTablesCommand = "Select * from zlk_Tables where UserMods = 1 and Module like '";
               
        private string _GetTableIDCommand = "Select ID from zlk_Tables where UserMods = 1 and TableName = '";
               
        /// Constructor
        public LookupManager()
        {   
            this._LayerData = this.GetLayers();
        }

        /// Return a list of all modules in the database that have definition tables
        public DataTable GetLayers()
        {
            using (var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, this._GetLayersCommand))
            {
                // The using block disposes the table before the caller receives it; the returned
                // object is that disposed table.
                return dt;
            }
        }

        /// Return a list of lookup tables for a specific module.
        /// Param is a module name do not include the 'zlk'
        public DataTable GetLookupTables(string moduleName)
        {
            using (var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, _GetTablesCommand + QuoteLiteral(moduleName) + "'"))
            {
                // Caches the result for GetTableName and CodeInUse.
                _LookupTables = dt;
                return _LookupTables;
            }
        }

        /// For loading the definition table in the module list
        public DataTable GetDefinitions(int index)
        {
            // The index refers to the rows of the last loaded lookup list; an index out of range
            // throws.
            this._DefinitionTableName = GetTableName(index);
            return GetDefinitions();
        }

        /// Returns the definition data from the users selected data table name 
        public DataTable GetDefinitions(string tableName)
        {
            // The module must be found first, because GetLookupTables replaces the list that
            // CodeInUse and GetTableName read.
            this._Module = Convert.ToString(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, _GetModuleCommand + QuoteLiteral(tableName) + "'"));
            this._LookupTables = GetLookupTables(_Module);
            this._DefinitionTableName = tableName;
            return GetDefinitions();
        }

        /// Returns the definition data from the _DefinitionTableName member.
        private DataTable GetDefinitions()
        {
            string command = "Select * from " + this._DefinitionTableName;
            switch (_DefinitionTableName)
            {
                case "ROAD_zlk_ACType":
                case "ROAD_zlk_BaseMatl":
                case "ROAD_zlk_SurfSpec":
                case "ROAD_zlk_SubbaseMatl":
                case "ROAD_zlk_SubgrdTreat":
                case "ROAD_zlk_BaseTreat": 
                case "ROAD_zlk_SubbaseTreat":
                    // These tables show only Code and Description, sorted by Description.
                    command = "Select Code, Description FROM " + _DefinitionTableName + " WHERE Code>0 ORDER BY Description";
                    break;
                case "ROAD_zlk_SubgrdGrpCls":
                    // Replaces the soil system id with its abbreviation through an inner join, so
                    // codes with no matching soil system row are not listed.
                    command = "Select a.Code, s.Abbreviation as 'Soil System', a.Description FROM ROAD_zlk_SubgrdGrpCls a INNER JOIN ROAD_zlk_SubgrdSoilSys s ON a.SoilSysID=s.Code WHERE a.Code>0 ORDER BY s.Abbreviation";
                    break;
                case "ROAD_zlk_BaseSpec":
                    command = "Select a.Code, s.Description as 'Material', a.Description FROM ROAD_zlk_BaseSpec a INNER JOIN ROAD_zlk_BaseMatl s ON a.MatlID=s.Code WHERE a.Code>0 ORDER BY s.Description";
                    break;
                case "ROAD_zlk_SubbaseSpec":
                    command = "Select a.Code, s.Description as 'Material', a.Description FROM ROAD_zlk_SubBaseSpec a INNER JOIN ROAD_zlk_SubBaseMatl s ON a.MatlID=s.Code WHERE a.Code>0 ORDER BY s.Description";
                    break;
                case "zlkTCOUNT_Hours":
                    // Rows are ordered by interval, then by code within each interval.
                    command = "Select a.Code, s.Description as 'Interval', a.Description, a.Abbreviation FROM zlkTCOUNT_Hours a INNER JOIN zlkTCOUNT_Intervals s ON a.IntervalCode=s.Code WHERE a.Code>0 ORDER BY a.IntervalCode, a.Code";
                    break;
                case "zlkROAD_ShoulderType":
                    // Codes of 255 and above are left out of this list along with 0 and below.
                    command = "Select Code, Description, Abbreviation FROM zlkROAD_ShoulderType WHERE Code>0 AND Code<255 ORDER BY Description ";
                    break;               
                default:
                    // Code 0 and below is excluded here and in every other case above, so those
                    // rows are never shown or deleted from this list.
                    command = "Select * from " + this._DefinitionTableName + " WHERE Code>0 ";
                    break;
            }
            this._DefinitionData = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, command);
            return this._DefinitionData;
        }

        /// Gets the table name for a given index
        public string GetTableName(int index)
        {
            return (_LookupTables.Rows[index].Field<string>("TableName"));
        }

        /// Return the table ID based on the table name.
        public int GetTableID(string tableName)
        {
            return Convert.ToInt32(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, _GetTableIDCommand + QuoteLiteral(tableName) + "'"));
        }

        /// Return the maximum code used in the definition table.
        public int GetMaxCode()
        {
            // With the codes 3, 7 and 5 loaded, the result is 7.
            int maxCode = 0;
            for (int i = 0; i < _DefinitionData.Rows.Count; i++)
            {
                // Code is read from the loaded rows, so the result depends on the last
                // GetDefinitions filter; rows with Code 0 or less are already left out, and an
                // empty table gives 0.
                if (maxCode < Convert.ToInt32(this._DefinitionData.Rows[i]["Code"]))
                    maxCode = Convert.ToInt32(this._DefinitionData.Rows[i]["Code"]);
            }
            return maxCode;
        }

        /// Attempts to delete the user code.  The code can not be removed if it is in use by 
        /// a dependacy.  When removing definition records a check must be done to see if the
        /// code is in use. 
        /// Returns true if successful.
        public bool DeleteRecord(int code, int id)
        {
            //if code is not in use then remove the code from definition table.
            if (!this.CodeInUse(code, id))
            {
                // Deletes every row with this code in the table loaded by the last GetDefinitions
                // call, not the one the id names.
                DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DELETE FROM " + this._DefinitionTableName + " WHERE Code = " + code.ToString());
                return true;
            }
            return false;
        }

        /// Refresh the Definitions DataBase
        public void RefreshDefinitionsTable()
        {
            // Reloads the module's lookup list as well as the codes, so the table name must be set
            // by an earlier GetDefinitions call.
            this.GetDefinitions(this._DefinitionTableName);
        }

        /// Checks whether the code is used by any dependant field
        private bool CodeInUse(int code, int id)
        {
            //find the dependancy fields
            DataRow[] dr = _LookupTables.Select("ID = " + id.ToString());
            foreach (DataRow r in dr)
            {
                //split the string an %1.%2
                string[] s = System.Text.RegularExpressions.Regex.Split(r.Field<string>("Dependancy"), ",");

                foreach (string k in s)
                {
                    //split the string into table and field
                    string[] splitter = k.Split(new char[] { '.' });

                    // Each pair must contain a dot, or reading the field part throws
                    // IndexOutOfRangeException.
                    string tableName = splitter[0];
                    string fieldName = splitter[1];

                    //check field for code
                    string command = "select COUNT(" + fieldName + ") from dbo." + tableName + " where " + fieldName + " = " + code.ToString();
                    // A code counts as in use as soon as any one dependent field holds it; the
                    // remaining fields are not checked.
                    if (Convert.ToInt32(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, command)) > 0)
                        return true;
                }
            }
            //return code is not in use
            return false;
        }

        /// Escapes a value for use inside a quoted SQL string literal.
        private static string QuoteLiteral(string value)
        {
            // A null value becomes an empty string, and each quote is doubled so the value stays
            // inside the literal.
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
