using System;
using System.Reflection;
using static VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    public class LDCTable
    {
        /// <summary>
        /// The table of the data-collector database that lists each table copied into it, with its module and
        /// data type (columns ModuleID, DataType, TableName, TableOrder; name chosen: LDC_ExportTables).
        /// </summary>
        public const string ExportTablesName = "LDC_ExportTables";

        /// <summary>
        /// The view of the modules and data types that a data-collector database holds, with the TableOrder of each
        /// one's first table (columns ModuleID, DataType, FirstTable, TableCount; name chosen: LDC_ExportedModules).
        /// </summary>
        public const string ExportedModulesView = "LDC_ExportedModules";

        /// <summary>The table of a data-collector database's own settings, one Key/Value row each (name chosen: LDC_DBInfo).</summary>
        public const string DBInfoTableName = "LDC_DBInfo";

        public LDCTable(int id, RoadsoftModuleType moduleType, string tableName, string createScript)
        { 
            _ID = id;
            _ModuleType = moduleType;
            _TableName = tableName;
            _CreateScript = createScript;
        }

        public LDCTable(int id, RoadsoftModuleType moduleType, Type enumType, string createScript)
        {
            // Non-enum types are rejected before any field is set. A null enumType throws
            // NullReferenceException here rather than this exception.
            if (!enumType.GetTypeInfo().IsEnum)
            {
                throw new Exception("Type must be an enum.");
            }
            else
            {
                _ID = id;
                _ModuleType = moduleType;
                // id is also used as the enum value. If no member has that value, GetEnumName
                // returns null and TableName is null.
                _TableName = enumType.GetEnumName(id);
                _CreateScript = createScript;
            }
        }

        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private RoadsoftModuleType _ModuleType;
        public RoadsoftModuleType ModuleType
        {
            get { return _ModuleType; }
            set { _ModuleType = value; }
        }
        private string _TableName;
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        private string _CreateScript;
        public string CreateScript
        {
            get { return _CreateScript; }
            set { _CreateScript = value; }
        }
    }
}
