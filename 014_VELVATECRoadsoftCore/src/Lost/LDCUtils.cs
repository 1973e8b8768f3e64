using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.SQLite;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Shared
{
	/// <summary>
	/// Builds the SQLite database that the data collector (LDC) works on from the Roadsoft
	/// database, and reads the files that come back from it. The tables of the legacy modules, the
	/// common tables and views and the layout of the LDC-to-Roadsoft files are not known any more:
	/// the members that need them raise NotSupportedException.
	/// </summary>
	public static class LDCUtils
	{
		/// <summary>
		/// How a data-collector export is collected in the field: not on a mobile device (Off), or through one of the
		/// mobile collection services.
		/// </summary>
		public enum MobileCollectionMode
		{
			Off,
			None,
			ONLINE_AND_OFFLINE,
			RALLANEX,
			TWiM
		}

		private static NotSupportedException Lost(string member, string what) =>
			new NotSupportedException("LDCUtils." + member + " is lost: " + what + " is not known.");

		#region Database and tables
		/// <summary>Creates the data-collector database file and hands back its connection.</summary>
		public static bool CreateLDCDatabase(string dbNameMinusExtension, IDBConnectionProvider roadsoftConnection, FWVersionInfo frameworkVersionInfo,
			bool exportToLDCDirectly, MobileCollectionMode collectionMode, bool entireRegion, int jurisdictionCode, string jurisdictionName,
			bool isForMobile, bool overwriteExisting, out SQLiteConnectionInfo connectionInfo)
		{
			throw Lost(nameof(CreateLDCDatabase), "where the database file is staged and what its version tables hold");
		}

		public static void CreateCommonTables(SQLiteConnectionInfo liteConnection) =>
			throw Lost(nameof(CreateCommonTables), "the schema of the common tables");

		public static void CreateCommonViews(SQLiteConnectionInfo liteConnection) =>
			throw Lost(nameof(CreateCommonViews), "the schema of the common views");

		public static void CreateModuleDBTables(SQLiteConnectionInfo liteConnection, RoadsoftModuleType moduleType) =>
			throw Lost(nameof(CreateModuleDBTables), "the schema of the " + moduleType + " tables");

		public static void CreateModuleDBViews(SQLiteConnectionInfo liteConnection, RoadsoftModuleType moduleType) =>
			throw Lost(nameof(CreateModuleDBViews), "the schema of the " + moduleType + " views");

		public static void CreateModuleDBIndexes(SQLiteConnectionInfo liteConnection, RoadsoftModuleType moduleType) =>
			throw Lost(nameof(CreateModuleDBIndexes), "the indexes of the " + moduleType + " tables");

		/// <summary>Runs the create script of each table, in the order given.</summary>
		public static void CreateModuleDBTables(SQLiteConnectionInfo liteConnection, List<LDCTable> tables)
		{
			using (var conn = (SQLiteConnection)liteConnection.CreateConnection())
			{
				conn.Open();
				using (var trans = conn.BeginTransaction())
				{
					foreach (var table in tables)
						Execute(trans, table.CreateScript);
					trans.Commit();
				}
			}
		}

		/// <summary>Runs the create script of one table.</summary>
		public static void CreateDBTable(SQLiteConnectionInfo liteConnection, string createScript, string tableName)
		{
			using (var conn = (SQLiteConnection)liteConnection.CreateConnection())
			{
				conn.Open();
				using (var trans = conn.BeginTransaction())
				{
					try
					{
						Execute(trans, createScript);
					}
					catch (Exception ex)
					{
						throw new RSSharedException("Table " + tableName + " could not be created in the LDC database.", ex);
					}
					trans.Commit();
				}
			}
		}

		/// <summary>
		/// Inserts every row of the table into the SQLite table of that name, each value as a
		/// parameter, by the column names of the data table. What the two flags did when set is
		/// lost.
		/// </summary>
		public static void InsertDataToDatabase(DataTable data, string tableName, SQLiteTransaction transaction, bool firstOption, bool secondOption)
		{
			if (firstOption || secondOption)
				throw Lost(nameof(InsertDataToDatabase), "what its flags did when set");

			var columns = data.Columns.Cast<DataColumn>().ToList();
			if (columns.Count == 0)
				return;

			string sql = "INSERT INTO " + QuoteName(tableName) + " (" + string.Join(", ", columns.Select(c => QuoteName(c.ColumnName))) +
				") VALUES (" + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")";
			using (var cmd = transaction.Connection.CreateCommand())
			{
				cmd.Transaction = transaction;
				cmd.CommandText = sql;
				var parameters = columns.Select((c, i) => new SQLiteParameter("@p" + i)).ToList();
				cmd.Parameters.AddRange(parameters.ToArray());
				foreach (DataRow row in data.Rows)
				{
					for (int i = 0; i < columns.Count; i++)
						parameters[i].Value = row[i];
					cmd.ExecuteNonQuery();
				}
			}
		}
		#endregion

		#region Populating
		/// <summary>
		/// Copies the rows of the export tables from the Roadsoft database: the select queries of
		/// the tables run on the open connection, one result set per table in the order of the table
		/// names.
		/// </summary>
		public static bool PopulateNetworkTables(SQLiteConnectionInfo liteConnection, LDCExportTables exportTables, IDBConnectionProvider roadsoftConnection,
			SqlConnection openConnection, bool isForMobile)
		{
			if (exportTables.TableNames.Count == 0 || string.IsNullOrWhiteSpace(exportTables.GetTablesQuery))
				return true;

			using (var cmd = openConnection.CreateCommand())
			{
				cmd.CommandText = exportTables.GetTablesQuery;
				cmd.CommandTimeout = 0;
				using (var reader = cmd.ExecuteReader())
				using (var lite = (SQLiteConnection)liteConnection.CreateConnection())
				{
					lite.Open();
					using (var trans = lite.BeginTransaction())
					{
						int index = 0;
						do
						{
							if (index >= exportTables.TableNames.Count)
								break;
							using (var table = new DataTable())
							{
								table.Load(reader, LoadOption.OverwriteChanges);
								InsertDataToDatabase(table, exportTables.TableNames[index], trans, false, false);
							}
							index++;
						}
						// DataTable.Load moves the reader on to the next result set itself.
						while (!reader.IsClosed && index < exportTables.TableNames.Count);
						trans.Commit();
					}
				}
			}
			return true;
		}

		public static bool PopulateEntityMirrorTablesAndShapes<T>(RoadsoftShapeDBSet<T> dbSet, SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection,
			SqlConnection openConnection, bool isFiltered, bool isForMobile, RoadsoftLayerType layerType) where T : class, IMirrorableShapeEntity, new()
		{
			throw Lost(nameof(PopulateEntityMirrorTablesAndShapes), "how the shapes of the layer are written into the LDC database");
		}

		public static bool PopulateRoadTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, string projection, bool isForMobile, SqlConnection openConnection) =>
			throw Lost(nameof(PopulateRoadTablesAndShapes), "the road tables of the LDC database");

		public static bool PopulateSignTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			throw Lost(nameof(PopulateSignTablesAndShapes), "the sign tables of the LDC database");

		public static bool PopulateCulvertTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			throw Lost(nameof(PopulateCulvertTablesAndShapes), "the culvert tables of the LDC database");

		public static bool PopulateGrailTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			throw Lost(nameof(PopulateGrailTablesAndShapes), "the guardrail tables of the LDC database");

		public static bool PopulateSidewalkTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			throw Lost(nameof(PopulateSidewalkTablesAndShapes), "the sidewalk tables of the LDC database");

		public static bool PopulatePointPavementMarkTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			throw Lost(nameof(PopulatePointPavementMarkTablesAndShapes), "the point pavement marking tables of the LDC database");

		public static bool PopulateTrafficCountTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			throw Lost(nameof(PopulateTrafficCountTablesAndShapes), "the traffic count tables of the LDC database");

		public static bool PopulateDrivewayTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered) =>
			throw Lost(nameof(PopulateDrivewayTablesAndShapes), "the driveway tables of the LDC database");

		public static bool PopulateLinearPavementMarkTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered) =>
			throw Lost(nameof(PopulateLinearPavementMarkTablesAndShapes), "the linear pavement marking tables of the LDC database");

		public static bool PopulateURCITablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered) =>
			throw Lost(nameof(PopulateURCITablesAndShapes), "the URCI sample tables of the LDC database");

		public static bool PopulateMapAnnotationData(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, bool isForMobile) =>
			throw Lost(nameof(PopulateMapAnnotationData), "the map annotation tables of the LDC database");

		public static void PopulateFWChangeTable(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection) =>
			throw Lost(nameof(PopulateFWChangeTable), "the framework change table of the LDC database");

		public static void PopulateDocAssetStoreTable(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, string documentsFolder,
			string storageConnectionString, string containerKey) =>
			throw Lost(nameof(PopulateDocAssetStoreTable), "the document table of the LDC database");

		public static void PopulateLayerDefaults(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, List<RoadsoftModuleType> addedModules = null) =>
			throw Lost(nameof(PopulateLayerDefaults), "the layer default tables of the LDC database");

		public static void PopulateRoadsoftSpecsTable(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, bool hasNetworkOptions,
			string server, string database, string databasePassword, string userName, string userPassword) =>
			throw Lost(nameof(PopulateRoadsoftSpecsTable), "the Roadsoft specs table of the LDC database");
		#endregion

		#region LDC-to-Roadsoft files
		public static bool LDCExportContainsData(string ldcFile) =>
			throw Lost(nameof(LDCExportContainsData), "the layout of an LDC-to-Roadsoft file");

		public static bool LDCExportContainsGPSLogs(string ldcFile) =>
			throw Lost(nameof(LDCExportContainsGPSLogs), "the layout of an LDC-to-Roadsoft file");

		public static void ExtractLDCExportGPSLogs(string ldcFile, string targetFolder) =>
			throw Lost(nameof(ExtractLDCExportGPSLogs), "the layout of an LDC-to-Roadsoft file");

		public static bool ImportFromLDC(string ldcFile, IDBConnectionProvider roadsoftConnection, IWin32Window owner,
			List<RoadsoftLayerType> affectedLayers, string userName) =>
			throw Lost(nameof(ImportFromLDC), "the layout of an LDC-to-Roadsoft file and its import into the legacy module tables");

		public static bool ImportFromLDC(string ldcFile, IDBConnectionProvider roadsoftConnection, IWin32Window owner, bool firstOption, bool secondOption,
			List<RoadsoftLayerType> affectedLayers, string userName) =>
			throw Lost(nameof(ImportFromLDC), "the layout of an LDC-to-Roadsoft file and its import into the legacy module tables");
		#endregion

		private static void Execute(SQLiteTransaction transaction, string sql)
		{
			using (var cmd = transaction.Connection.CreateCommand())
			{
				cmd.Transaction = transaction;
				cmd.CommandText = sql;
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>A table or column name in brackets, unless it is bracketed already (the export tables are named like [dbo.Road]).</summary>
		private static string QuoteName(string name) =>
			name.StartsWith("[") && name.EndsWith("]") ? name : "[" + name.Replace("]", "]]") + "]";
	}

	/// <summary>What a collection mode implies for the export.</summary>
	public static class CollectionModeExtensions
	{
		/// <summary>The export goes to a mobile device through the cloud.</summary>
		public static bool IsMobile(this LDCUtils.MobileCollectionMode mode) =>
			mode == LDCUtils.MobileCollectionMode.TWiM || mode == LDCUtils.MobileCollectionMode.ONLINE_AND_OFFLINE;

		/// <summary>The export is the road data collection for the asset management council.</summary>
		public static bool IsRALLANEX(this LDCUtils.MobileCollectionMode mode) => mode == LDCUtils.MobileCollectionMode.RALLANEX;
	}
}
