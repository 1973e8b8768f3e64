using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using DALRINOR.Common.DB.PCL;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A map layer whose shapes are stored in a database.
    /// </summary>
    public partial class SqlMapLayer : MapLayer, ISqlMapLayer, IEquatable<SqlMapLayer>
    {
        /// <summary>The table in which the kernel's native SQL layers are listed with their extents and shape types.</summary>
        private const string MASTER_TABLE = "RSUser.ttkGISLayerSQL";

        /// <summary>The schema holding the layers' tables (as the program's own SQL names them: RSUser.TTK_..._FEA).</summary>
        private const string LAYER_SCHEMA = "RSUser";

        /// <summary>The ADO.NET provider the kernel opens the database with.</summary>
        private const string SQL_PROVIDER = "System.Data.SqlClient";

        private readonly IDBConnectionProvider _ConnectionInfo;
        private readonly string _LayerName;

        /// <summary>
        /// Makes no kernel layer; Load opens one, and Clone fills the copy from this layer instead.
        /// </summary>
        protected SqlMapLayer(IDBConnectionProvider connectionInfo, string layerName)
        {
            if (connectionInfo == null) throw new ArgumentNullException("connectionInfo");
            if (string.IsNullOrEmpty(layerName)) throw new ArgumentNullException("layerName");
            _ConnectionInfo = connectionInfo;
            _LayerName = layerName;
            Name = layerName;
            DisplayName = layerName;
            Type = LayerType.Vector;
        }

        public string LayerName { get { return _LayerName; } }

        public IDBConnectionProvider ConnectionInfo { get { return _ConnectionInfo; } }

        /// <summary>
        /// Opens the stored layer of that name through the kernel's native SQL layer (ADO.NET, SQL Server dialect).
        /// </summary>
        public static SqlMapLayer Load(IDBConnectionProvider connectionInfo, string layerName)
        {
            SqlMapLayer layer = new SqlMapLayer(connectionInfo, layerName);
            layer.OpenKernelLayer();
            return layer;
        }

        private void OpenKernelLayer()
        {
            DRAROVEL_LayerSqlAdoNet kernel = new DRAROVEL_LayerSqlAdoNet();
            kernel.Name = _LayerName;
            kernel["Storage"] = "Native";
            kernel["Layer"] = _LayerName;
            kernel["Dialect"] = "MSSQL";
            kernel["ADONET"] = _ConnectionInfo.ADONETConnectionString;
            kernel["Provider"] = SQL_PROVIDER;
            // The kernel layer is set with all its options before OpenLayer runs.
            base.DRAROVELLayer = kernel;
            OpenLayer();
        }

        /// <summary>
        /// True when a layer of that name is stored.
        /// </summary>
        public static bool LayerExists(IDBConnectionProvider connectionInfo, string layerName)
        {
            CheckArguments(connectionInfo, layerName);
            // The name goes in as a parameter; several rows with that name still give true.
            using (DataTable table = Query(connectionInfo, "SELECT NAME FROM " + MASTER_TABLE + " WHERE NAME=@name", "@name", layerName))
                return table.Rows.Count > 0;
        }

        /// <summary>
        /// True when the stored layer can be opened; otherwise <paramref name="failureMessage"/> tells why.
        /// </summary>
        public static bool CanOpenLayer(IDBConnectionProvider connectionInfo, string layerName, out string failureMessage)
        {
            CheckArguments(connectionInfo, layerName);
            // One round trip answers all three checks; OBJECT_ID gives NULL when no table has that
            // (bracket-quoted) name.
            string sql = "SELECT (SELECT COUNT(*) FROM " + MASTER_TABLE + " WHERE NAME=@name) AS Registered, "
                + "CASE WHEN OBJECT_ID(@geo) IS NULL THEN 0 ELSE 1 END AS HasGeometry, "
                + "CASE WHEN OBJECT_ID(@fea) IS NULL THEN 0 ELSE 1 END AS HasFeatures";
            using (DataTable table = Query(connectionInfo, sql, "@name", layerName, "@geo", GeometryTable(layerName), "@fea", FeaturesTable(layerName)))
            {
                DataRow row = table.Rows.Count > 0 ? table.Rows[0] : null;
                // Only the first failure is reported, in this order: not registered, no geometry
                // table, no features table.
                if (row == null || System.Convert.ToInt32(row["Registered"]) == 0)
                    failureMessage = "The layer '" + layerName + "' is not registered in " + MASTER_TABLE + ".";
                else if (System.Convert.ToInt32(row["HasGeometry"]) == 0)
                    failureMessage = "The geometry table " + GeometryTable(layerName) + " is missing.";
                else if (System.Convert.ToInt32(row["HasFeatures"]) == 0)
                    failureMessage = "The features table " + FeaturesTable(layerName) + " is missing.";
                else
                    failureMessage = string.Empty;
            }
            // An empty message is the only success result.
            return failureMessage.Length == 0;
        }

        /// <summary>
        /// Makes a stored layer with the fields, and opens it.
        /// </summary>
        public static SqlMapLayer CreateDBLayer(IDBConnectionProvider connectionInfo, string layerName, DRAROVEL_ShapeType shapeType, DRAROVEL_Extent extent, IEnumerable<DRAROVEL_FieldInfo> fields)
        {
            // Indexes no fields and passes true for flag.
            return CreateDBLayer(connectionInfo, layerName, shapeType, extent, fields, new string[0], true);
        }

        /// <summary>
        /// Makes a stored layer with the fields, indexes <paramref name="fieldsToIndex"/>, and opens it.
        /// </summary>
        /// <param name="flag">An option of the stored layer whose meaning no caller shows; taken as: index the
        /// geometry table's extent columns, as the kernel's own build of a native layer does (meaning chosen).</param>
        public static SqlMapLayer CreateDBLayer(IDBConnectionProvider connectionInfo, string layerName, DRAROVEL_ShapeType shapeType, DRAROVEL_Extent extent, IEnumerable<DRAROVEL_FieldInfo> fields, IEnumerable<string> fieldsToIndex, bool flag)
        {
            CheckArguments(connectionInfo, layerName);
            string geo = GeometryTable(layerName);
            string fea = FeaturesTable(layerName);
            StringBuilder sql = new StringBuilder();
            // Makes the layers' table on first use; SRTEXT is not filled here.
            sql.AppendLine("IF OBJECT_ID('" + MASTER_TABLE + "') IS NULL CREATE TABLE " + MASTER_TABLE
                + " (NAME varchar(64), XMIN float, XMAX float, YMIN float, YMAX float, SHAPETYPE smallint, SRTEXT varchar(2048))");
            // The batch fails here when the layer's geometry table already exists.
            sql.AppendLine("CREATE TABLE " + geo + " (UID int NOT NULL PRIMARY KEY, XMIN float NOT NULL, XMAX float NOT NULL,"
                + " YMIN float NOT NULL, YMAX float NOT NULL, SHAPETYPE smallint, GEOMETRY varbinary(max))");
            sql.Append("CREATE TABLE " + fea + " (UID int NOT NULL PRIMARY KEY");
            // Null fields gives a features table with only UID; field names are bracket-quoted.
            foreach (DRAROVEL_FieldInfo field in fields ?? new DRAROVEL_FieldInfo[0])
                sql.Append(", " + Quote(field.Name) + " " + ColumnType(field.FieldType, field.Width, field.Decimal));
            sql.AppendLine(")");
            if (flag)
            {
                foreach (string column in new[] { "XMIN", "XMAX", "YMIN", "YMAX" })
                    sql.AppendLine("CREATE INDEX " + Quote(layerName + "_GEO_IDX_" + column) + " ON " + geo + " (" + column + ")");
            }
            sql.AppendLine("INSERT INTO " + MASTER_TABLE + " (XMIN, XMAX, YMIN, YMAX, SHAPETYPE, NAME) VALUES (@xmin, @xmax, @ymin, @ymax, @shapeType, @name)");
            // Values go as parameters; the shape type is stored as its code from StoredShapeType.
            Execute(connectionInfo, sql.ToString(), "@xmin", extent.XMin, "@xmax", extent.XMax, "@ymin", extent.YMin, "@ymax", extent.YMax,
                "@shapeType", StoredShapeType(shapeType), "@name", layerName);
            // Each field index runs on its own connection after the tables exist; null means none.
            foreach (string fieldName in fieldsToIndex ?? new string[0])
                CreateIndex(connectionInfo, layerName, fieldName);
            // Reopened through Load, so the result has its own kernel layer.
            return Load(connectionInfo, layerName);
        }

        /// <summary>
        /// Drops the stored layer: its geometry and features tables and its row in the layers' table.
        /// </summary>
        public static void DeleteDBLayer(IDBConnectionProvider connectionInfo, string layerName)
        {
            CheckArguments(connectionInfo, layerName);
            string geo = GeometryTable(layerName);
            string fea = FeaturesTable(layerName);
            // The guarded drops let a layer whose tables are already gone still lose its row in
            // the layers' table.
            Execute(connectionInfo,
                "IF OBJECT_ID(@geo) IS NOT NULL DROP TABLE " + geo + "\r\n"
                + "IF OBJECT_ID(@fea) IS NOT NULL DROP TABLE " + fea + "\r\n"
                + "DELETE FROM " + MASTER_TABLE + " WHERE NAME=@name",
                "@geo", geo, "@fea", fea, "@name", layerName);
        }

        /// <summary>
        /// Indexes a field of the stored layer.
        /// </summary>
        public static void CreateIndexOnDBLayer(ISqlMapLayer layer, string fieldName)
        {
            if (layer == null) throw new ArgumentNullException("layer");
            CheckArguments(layer.ConnectionInfo, layer.LayerName);
            CreateIndex(layer.ConnectionInfo, layer.LayerName, fieldName);
        }

        private static void CreateIndex(IDBConnectionProvider connectionInfo, string layerName, string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) throw new ArgumentNullException("fieldName");
            // Layer Roads and field Name give index [Roads_FEA_IDX_Name] on RSUser.[Roads_FEA].
            Execute(connectionInfo, "CREATE INDEX " + Quote(layerName + "_FEA_IDX_" + fieldName) + " ON " + FeaturesTable(layerName) + " (" + Quote(fieldName) + ")");
        }

        private static void CheckArguments(IDBConnectionProvider connectionInfo, string layerName)
        {
            if (connectionInfo == null) throw new ArgumentNullException("connectionInfo");
            if (string.IsNullOrEmpty(layerName)) throw new ArgumentNullException("layerName");
        }

        /// <summary>The layer's geometry table (the kernel's "_GEO" table, in the schema the program keeps layers in).</summary>
        private static string GeometryTable(string layerName)
        {
            // Layer Roads gives RSUser.[Roads_GEO].
            return LAYER_SCHEMA + "." + Quote(layerName + "_GEO");
        }

        /// <summary>The layer's features table (the kernel's "_FEA" table).</summary>
        private static string FeaturesTable(string layerName)
        {
            return LAYER_SCHEMA + "." + Quote(layerName + "_FEA");
        }

        private static string Quote(string name)
        {
            // A closing bracket is doubled inside the brackets: a]b becomes [a]]b].
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>The code the kernel's native layer stores for a shape type (2 point ... 7 multipatch; 0 other).</summary>
        private static int StoredShapeType(DRAROVEL_ShapeType shapeType)
        {
            switch (shapeType)
            {
                case DRAROVEL_ShapeType.Point: return 2;
                case DRAROVEL_ShapeType.MultiPoint: return 3;
                case DRAROVEL_ShapeType.Arc: return 4;
                case DRAROVEL_ShapeType.Polygon: return 5;
                case DRAROVEL_ShapeType.Complex: return 6;
                case DRAROVEL_ShapeType.MultiPatch: return 7;
                default: return 0;
            }
        }

        /// <summary>The SQL Server column of a layer field (types chosen for the kernel's field kinds).</summary>
        private static string ColumnType(DRAROVEL_FieldType fieldType, int width, int decimals)
        {
            switch (fieldType)
            {
                case DRAROVEL_FieldType.Number:
                    // Scale is capped at 37 and precision kept between scale+1 and 38, SQL
                    // Server's decimal maximum: width 10, decimals 2 give decimal(10,2); width 3,
                    // decimals 5 give decimal(6,5).
                    if (decimals > 0)
                    {
                        int scale = Math.Min(decimals, 37);
                        return "decimal(" + Math.Min(Math.Max(width, scale + 1), 38) + "," + scale + ")";
                    }
                    // Whole numbers wider than 9 digits go to bigint, since int cannot hold every
                    // 10-digit value.
                    return width > 9 ? "bigint" : "int";
                case DRAROVEL_FieldType.Float: return "float";
                case DRAROVEL_FieldType.Boolean: return "bit";
                case DRAROVEL_FieldType.Date: return "datetime";
                // Widths 1 to 4000 (SQL Server's nvarchar limit) are kept; 0, negative or wider
                // give nvarchar(max).
                default: return "nvarchar(" + (width > 0 && width <= 4000 ? width.ToString(CultureInfo.InvariantCulture) : "max") + ")";
            }
        }

        private static DbCommand CreateCommand(DbConnection connection, string sql, object[] parameters)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            // Parameters come as name, value pairs; a trailing name without a value is ignored.
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = (string)parameters[i];
                // ADO.NET needs DBNull, not null, to send SQL NULL.
                parameter.Value = parameters[i + 1] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        private static void Execute(IDBConnectionProvider connectionInfo, string sql, params object[] parameters)
        {
            // Every call opens its own connection and closes it on leaving.
            using (DbConnection connection = connectionInfo.CreateConnection())
            {
                connection.Open();
                using (DbCommand command = CreateCommand(connection, sql, parameters))
                    command.ExecuteNonQuery();
            }
        }

        private static DataTable Query(IDBConnectionProvider connectionInfo, string sql, params object[] parameters)
        {
            using (DbConnection connection = connectionInfo.CreateConnection())
            {
                connection.Open();
                using (DbCommand command = CreateCommand(connection, sql, parameters))
                using (DbDataReader reader = command.ExecuteReader())
                {
                    DataTable table = new DataTable();
                    // The table is filled before the reader and connection are disposed, so it
                    // stays usable after.
                    table.Load(reader);
                    return table;
                }
            }
        }

        public override object Clone()
        {
            // The copy shares the connection provider and gets the rest from CreateDeepCopy.
            SqlMapLayer clone = new SqlMapLayer(_ConnectionInfo, _LayerName);
            CreateDeepCopy(clone, true);
            return clone;
        }

        public virtual bool Equals(SqlMapLayer other)
        {
            // Same layer name and connection string means equal; other's provider is never null,
            // as the constructor checks it.
            return !ReferenceEquals(other, null) && string.Equals(_LayerName, other._LayerName)
                && string.Equals(_ConnectionInfo.ADONETConnectionString, other._ConnectionInfo.ADONETConnectionString);
        }

        public override bool Equals(MapLayer other)
        {
            SqlMapLayer sql = other as SqlMapLayer;
            // A layer that is not a SqlMapLayer is compared by the base rules.
            return sql != null ? Equals(sql) : base.Equals(other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MapLayer);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
