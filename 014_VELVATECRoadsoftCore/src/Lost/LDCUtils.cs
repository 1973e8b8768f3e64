using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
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
	/// database, and reads the files that come back from it. A legacy module's tables are the
	/// tables that the Roadsoft export lists for its data type, with the Roadsoft tables' columns;
	/// an entity-mirror layer's tables are those of its set's LDC export. The file that comes back
	/// is that database, zipped with the collector's GPS logs.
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

		/// <summary>
		/// The Roadsoft database that each data-collector database (by its file) is built from, as CreateLDCDatabase
		/// was given it: the module tables are created and filled from its schema and rows.
		/// </summary>
		private static readonly Dictionary<string, IDBConnectionProvider> _Sources = new Dictionary<string, IDBConnectionProvider>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The table of the data-collector database's own settings (LDCTable.DBInfoTableName).</summary>
		public const string DBInfoTable = LDCTable.DBInfoTableName;

		/// <summary>The table of the Roadsoft database's specs for the data collector, one Key/Value row each (name chosen: RoadsoftSpecs).</summary>
		public const string RoadsoftSpecsTable = "RoadsoftSpecs";

		/// <summary>The file links of the entity-mirror layers' features, as their LDC import reads them (#LDC_FS_Features).</summary>
		public const string FSFeaturesTable = "FS_Features";

		/// <summary>The photos of the entity-mirror layers' features (name chosen after the Roadsoft table).</summary>
		public const string PhotoStoreTable = "PS_PhotoStore";

		/// <summary>The table of the attached documents of the exported features (name chosen: DocAssetStore).</summary>
		public const string DocAssetStoreTable = "DocAssetStore";

		private static NotSupportedException Lost(string member, string what) =>
			new NotSupportedException("LDCUtils." + member + " is lost: " + what + " is not known.");

		#region Database and tables
		/// <summary>
		/// Creates the data-collector database file, staged where the export form takes it from (the LDC
		/// program's RSToLDC folder, named .ldcdb.new, for a direct export; else the export's temporary folder),
		/// with its settings table, and hands back its connection. An existing file is replaced only with
		/// overwriteExisting; else nothing is created and false comes back.
		/// </summary>
		public static bool CreateLDCDatabase(string dbNameMinusExtension, IDBConnectionProvider roadsoftConnection, FWVersionInfo frameworkVersionInfo,
			bool exportToLDCDirectly, MobileCollectionMode collectionMode, bool entireRegion, int jurisdictionCode, string jurisdictionName,
			bool isForMobile, bool overwriteExisting, out SQLiteConnectionInfo connectionInfo)
		{
			connectionInfo = null;
			string folder = exportToLDCDirectly ? SharedUtils.RSToLDCFolder : SharedUtils.CreateTempDirectoryForLDCImportsAndExports(SharedUtils.LDCImportExportStep.Export);
			System.IO.Directory.CreateDirectory(folder);
			string path = System.IO.Path.Combine(folder, dbNameMinusExtension + ".ldcdb" + (exportToLDCDirectly ? ".new" : ""));
			if (System.IO.File.Exists(path))
			{
				if (!overwriteExisting)
					return false;
				System.IO.File.Delete(path);
			}
			SQLiteConnection.CreateFile(path);
			connectionInfo = new SQLiteConnectionInfo(path);
			_Sources[path] = roadsoftConnection;

			var info = new Dictionary<string, object>
			{
				{ "CreatedDate", DateTime.Now.ToString("s") },
				{ "StateCode", frameworkVersionInfo?.StateCode },
				{ "JurisdictionCode", frameworkVersionInfo?.JurisdictionCode },
				{ "JurisdictionName", frameworkVersionInfo?.JurisdictionName },
				{ "MapVersion", frameworkVersionInfo?.MapVersion },
				{ "MapVersionGuid", frameworkVersionInfo?.MapVersionGuidString },
				{ "Projection", frameworkVersionInfo?.Projection },
				{ "IsMetric", frameworkVersionInfo?.IsMetric },
				{ "EntireRegion", entireRegion },
				{ "CountyCode", jurisdictionCode },
				{ "CountyName", jurisdictionName },
				{ "CollectionMode", collectionMode.ToString() },
				{ "IsForMobile", isForMobile }
			};
			WriteKeyValueTable(connectionInfo, DBInfoTable, info);
			return true;
		}

		/// <summary>
		/// Creates the tables that every data-collector database holds: the list of the tables copied into it
		/// (LDCTable.ExportTablesName), the Roadsoft specs, and the file links and photos of the entity-mirror
		/// layers' features (the columns their export queries give; rsFeatureID and rsFSID, the Roadsoft feature
		/// and file that a link stands for, are read by the LDC import of those layers).
		/// </summary>
		public static void CreateCommonTables(SQLiteConnectionInfo liteConnection)
		{
			ExecuteLite(liteConnection,
				"CREATE TABLE IF NOT EXISTS [" + LDCTable.ExportTablesName + "] ([ModuleID] INTEGER NOT NULL, [DataType] varchar(50) NOT NULL, [TableName] varchar(128) NOT NULL, [TableOrder] INTEGER NOT NULL)",
				"CREATE TABLE IF NOT EXISTS [" + RoadsoftSpecsTable + "] ([Key] varchar(50) NOT NULL PRIMARY KEY, [Value] TEXT NULL)",
				"CREATE TABLE IF NOT EXISTS [" + FSFeaturesTable + "] ([FSID] INTEGER NULL, [ModuleID] INTEGER NULL, [FeatureID] INTEGER NULL, [status] INTEGER NULL, [rsFeatureID] INTEGER NULL, [rsFSID] INTEGER NULL)",
				"CREATE TABLE IF NOT EXISTS [" + PhotoStoreTable + "] ([FSID] INTEGER NULL, [AlbumID] INTEGER NULL, [DateTaken] DATETIME NULL, [QueryDateTaken] DATETIME NULL, [Latitude] FLOAT NULL, [Longitude] FLOAT NULL, [Thumbnail] BLOB NULL)");
		}

		/// <summary>Creates the view of the modules and data types that the database holds, with the order of each one's first table (read by the statistics).</summary>
		public static void CreateCommonViews(SQLiteConnectionInfo liteConnection)
		{
			ExecuteLite(liteConnection,
				"CREATE VIEW IF NOT EXISTS [" + LDCTable.ExportedModulesView + "] AS SELECT [ModuleID], [DataType], MIN([TableOrder]) AS [FirstTable], COUNT(*) AS [TableCount] FROM [" +
				LDCTable.ExportTablesName + "] GROUP BY [ModuleID], [DataType]");
		}

		/// <summary>
		/// Creates the tables of a legacy module: those that the Roadsoft database lists for the module's data
		/// type in its export table list (dbo.zlk_ImportExport_&lt;data type&gt;, as the Roadsoft export reads it),
		/// each with the columns that the Roadsoft table has, named as the list names it. Each is entered in
		/// LDCTable.ExportTablesName in the list's order.
		/// </summary>
		public static void CreateModuleDBTables(SQLiteConnectionInfo liteConnection, RoadsoftModuleType moduleType)
		{
			string dataType = LegacyDataType(moduleType);
			var source = Source(liteConnection);
			using (var server = source.CreateConnection())
			{
				server.Open();
				var tableNames = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(server,
					"SELECT TableName FROM dbo.zlk_ImportExport_" + dataType + " WHERE Removed = @Removed ORDER BY DataTableOrder", "@Removed", "0.0.0")
					.Rows.Cast<DataRow>().Select(row => row[0].ToString()).ToList();
				foreach (var tableName in tableNames)
				{
					// The rows are read with the server's own name, so any bracketing stays as the list gives it.
					using (var schema = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(server, "SELECT * FROM " + tableName + " WHERE 1 = 0"))
						CreateDBTable(liteConnection, CreateTableScript(LiteTableName(tableName), schema), tableName);
				}
				RegisterTables(liteConnection, moduleType.ID, dataType, tableNames.Select(LiteTableName));
			}
		}

		/// <summary>
		/// A legacy module's data-collector database holds its tables alone: the collector reads them as they
		/// stand, and no file shows a view of them (chosen: no module view).
		/// </summary>
		public static void CreateModuleDBViews(SQLiteConnectionInfo liteConnection, RoadsoftModuleType moduleType)
		{
		}

		/// <summary>Indexes each key column (ID or a name ending in ID) of the module's tables, once they are filled.</summary>
		public static void CreateModuleDBIndexes(SQLiteConnectionInfo liteConnection, RoadsoftModuleType moduleType)
		{
			var scripts = new List<string>();
			foreach (var table in ModuleTables(liteConnection, moduleType.ID))
			{
				using (var schema = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(liteConnection, "SELECT * FROM " + QuoteName(table) + " WHERE 1 = 0"))
				{
					foreach (DataColumn column in schema.Columns)
					{
						if (column.ColumnName.EndsWith("ID", StringComparison.OrdinalIgnoreCase))
							scripts.Add("CREATE INDEX IF NOT EXISTS " + QuoteName("IX_" + table + "_" + column.ColumnName) + " ON " + QuoteName(table) + " (" + QuoteName(column.ColumnName) + ")");
					}
				}
			}
			ExecuteLite(liteConnection, scripts.ToArray());
		}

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

		/// <summary>
		/// Copies the rows of an entity-mirror layer's export tables (its set's LDC export queries, run with
		/// @isFiltered so that a filtered export takes the rows of the #Filter table alone), the file links and
		/// photos of its features that the same queries give after them (into the common FS_Features and
		/// PS_PhotoStore tables), and its shapes: the set's shape query copies the layer's feature and geometry rows
		/// into two shape tables on the server, which are read into &lt;layer&gt;_FEA and &lt;layer&gt;_GEO (as the
		/// LDC import reads them back) and then dropped. The tables are entered under the layer's name.
		/// </summary>
		public static bool PopulateEntityMirrorTablesAndShapes<T>(RoadsoftShapeDBSet<T> dbSet, SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection,
			SqlConnection openConnection, bool isFiltered, bool isForMobile, RoadsoftLayerType layerType) where T : class, IMirrorableShapeEntity, new()
		{
			var exportTables = dbSet.LDCExport;
			var tableNames = exportTables.TableNames.ToList();
			if (tableNames.Count > 0 && !string.IsNullOrWhiteSpace(exportTables.GetTablesQuery))
			{
				using (var cmd = openConnection.CreateCommand())
				{
					cmd.CommandText = exportTables.GetTablesQuery;
					cmd.CommandTimeout = 0;
					cmd.Parameters.AddWithValue("@isFiltered", isFiltered);
					using (var reader = cmd.ExecuteReader())
						CopyResultSets(liteConnection, reader, tableNames.Concat(new[] { FSFeaturesTable, PhotoStoreTable }).ToList());
				}
				// A file link that went out is the Roadsoft file of that ID.
				ExecuteLite(liteConnection, "UPDATE [" + FSFeaturesTable + "] SET [rsFSID] = [FSID] WHERE [rsFSID] IS NULL");
			}

			if (!string.IsNullOrWhiteSpace(exportTables.GetShapesQuery))
			{
				// As the export form names its shape tables: unique by the time, plain, at most 44 characters.
				string shapeTable = ("TTK_LDC_" + DateTime.Now.ToFileTimeUtc()).Replace('-', '_');
				if (shapeTable.Length > 44)
					shapeTable = shapeTable.Substring(0, 44);
				DALRINOR.Common.DB.PCL.DALUtils.Procs.ExecuteNonQuery(openConnection, "FW_DeleteShapeTables", "@ShapeTableName", shapeTable);
				try
				{
					DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(openConnection, exportTables.GetShapesQuery, 0,
						"@tatukName", shapeTable, "@layerName", layerType.TatukLayerName, "@isFiltered", isFiltered);
					foreach (var part in new[] { "_FEA", "_GEO" })
					{
						using (var data = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(openConnection, "SELECT * FROM [RSUser].[" + shapeTable + part + "]"))
						{
							CreateDBTable(liteConnection, CreateTableScript(layerType.TatukLayerName + part, data), layerType.TatukLayerName + part);
							InsertRows(liteConnection, data, layerType.TatukLayerName + part);
						}
						tableNames.Add(layerType.TatukLayerName + part);
					}
				}
				finally
				{
					DALRINOR.Common.DB.PCL.DALUtils.Procs.ExecuteNonQuery(openConnection, "FW_DeleteShapeTables", "@ShapeTableName", shapeTable);
				}
			}
			RegisterTables(liteConnection, layerType.GetModule().ID, layerType.Name, tableNames);
			return true;
		}

		/// <summary>
		/// Copies the rows of a legacy module's tables (as CreateModuleDBTables made and listed them) from the
		/// Roadsoft database on the open connection. With isFiltered the module's first table takes the rows whose
		/// ID the #Filter table holds (the filter's records), the other tables all their rows (chosen: the first
		/// table of the module's export list is the one its filter picks).
		/// </summary>
		public static bool PopulateModuleTables(SQLiteConnectionInfo liteConnection, DbConnection openConnection, RoadsoftModuleType moduleType, bool isFiltered)
		{
			var tables = ModuleTables(liteConnection, moduleType.ID);
			using (var lite = (SQLiteConnection)liteConnection.CreateConnection())
			{
				lite.Open();
				using (var trans = lite.BeginTransaction())
				{
					for (int i = 0; i < tables.Count; i++)
					{
						string sql = "SELECT * FROM " + ServerTableName(tables[i]) + (i == 0 && isFiltered ? " WHERE [ID] IN (SELECT [ID] FROM #Filter)" : "");
						using (var data = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(openConnection, sql))
							InsertDataToDatabase(data, tables[i], trans, false, false);
					}
					trans.Commit();
				}
			}
			return true;
		}

		/// <summary>The road network of the #Filter table that the export form made (a road export always has one); its shapes are the rows of the module's feature table.</summary>
		public static bool PopulateRoadTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, string projection, bool isForMobile, SqlConnection openConnection) =>
			PopulateModuleTables(liteConnection, openConnection, RoadsoftModuleType.Road, VELVATEC.Common.DB.CommonDBUtils.TempTableExists(openConnection, "#Filter"));

		public static bool PopulateSignTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			PopulateModuleTables(liteConnection, openConnection, RoadsoftModuleType.Sign, isFiltered);

		public static bool PopulateCulvertTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			PopulateModuleTables(liteConnection, openConnection, RoadsoftModuleType.Culvert, isFiltered);

		public static bool PopulateGrailTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			PopulateModuleTables(liteConnection, openConnection, RoadsoftModuleType.Guardrail, isFiltered);

		public static bool PopulateSidewalkTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			PopulateModuleTables(liteConnection, openConnection, RoadsoftModuleType.Sidewalk, isFiltered);

		public static bool PopulatePointPavementMarkTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			PopulateModuleTables(liteConnection, openConnection, RoadsoftModuleType.PointPavementMarking, isFiltered);

		public static bool PopulateTrafficCountTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered, bool isForMobile) =>
			PopulateModuleTables(liteConnection, openConnection, RoadsoftModuleType.TrafficCount, isFiltered);

		public static bool PopulateDrivewayTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered) =>
			PopulateModuleTables(liteConnection, openConnection, RoadsoftModuleType.Driveway, isFiltered);

		public static bool PopulateLinearPavementMarkTablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered) =>
			PopulateModuleTables(liteConnection, openConnection, RoadsoftModuleType.LinearPavementMarking, isFiltered);

		public static bool PopulateURCITablesAndShapes(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, SqlConnection openConnection, bool isFiltered) =>
			PopulateModuleTables(liteConnection, openConnection, RoadsoftModuleType.URCISample, isFiltered);

		/// <summary>The map annotations with their tags and shapes (the tables that the map annotation layer reads), whole.</summary>
		public static bool PopulateMapAnnotationData(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, bool isForMobile)
		{
			CopyServerTables(liteConnection, roadsoftConnection, RoadsoftModuleType.MapAnnotation.ID, "MapAnnotation",
				"dbo.MapAnnotation", "dbo.MapAnnotation_zlk_Tag", "dbo.MapAnnotation_Tags", "RSUser.TTK_MapAnnotation_FEA");
			return true;
		}

		/// <summary>The framework change requests with their contacts, whole.</summary>
		public static void PopulateFWChangeTable(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection) =>
			CopyServerTables(liteConnection, roadsoftConnection, RoadsoftModuleType.None.ID, "FWChange", "dbo.FWChange", "dbo.FWChange_ContactInfo");

		/// <summary>
		/// The documents attached to the features of the exported modules: their FS_FileStore rows (without the
		/// file) with the feature each belongs to, in DocAssetStoreTable, and each file written into the
		/// documents folder as &lt;Hash&gt;.FSF (read by EXPORT_GetFileStoreFile, as the Roadsoft export writes
		/// them). The files go with the export's folder, not to cloud storage: the storage connection string and
		/// container key are not used.
		/// </summary>
		public static void PopulateDocAssetStoreTable(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, string documentsFolder,
			string storageConnectionString, string containerKey)
		{
			var moduleIDs = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(liteConnection, "SELECT DISTINCT [ModuleID] FROM [" + LDCTable.ExportTablesName + "]")
				.Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row[0])).ToList();
			if (moduleIDs.Count == 0)
				return;
			string sql = @"SELECT fs.ID AS FSID, f.ModuleID, f.FeatureID, fs.OriginalFilename, fs.[Hash], fs.Comment, fs.[GUID], fs.AddedDate, fs.AddedByRSUser, fs.AddedByUser
				FROM dbo.FS_FileStore fs INNER JOIN dbo.FS_Features f ON f.FSID = fs.ID
				WHERE f.ModuleID IN (" + string.Join(", ", moduleIDs.Select((id, i) => "@M" + i)) + ")";
			var args = moduleIDs.SelectMany((id, i) => new object[] { "@M" + i, id }).ToArray();
			using (var server = roadsoftConnection.CreateConnection())
			{
				server.Open();
				using (var documents = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(server, sql, args))
				{
					CreateDBTable(liteConnection, CreateTableScript(DocAssetStoreTable, documents), DocAssetStoreTable);
					InsertRows(liteConnection, documents, DocAssetStoreTable);
					if (documents.Rows.Count == 0)
						return;

					var fsids = new DataTable();
					fsids.Columns.Add("ID", typeof(int));
					foreach (var id in documents.Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row["FSID"])).Distinct())
						fsids.Rows.Add(id);
					System.IO.Directory.CreateDirectory(documentsFolder);
					using (var files = DALRINOR.Common.DB.PCL.DALUtils.Procs.GetDataReader(server, "EXPORT_GetFileStoreFile", 300, "@FSIDs", fsids))
					{
						while (files.Read())
							System.IO.File.WriteAllBytes(System.IO.Path.Combine(documentsFolder, files["Hash"] + ".FSF"), (byte[])files["File"]);
					}
				}
			}
		}

		/// <summary>The map layer defaults and the module list of the Roadsoft database (as the Roadsoft export takes them), whole.</summary>
		public static void PopulateLayerDefaults(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, List<RoadsoftModuleType> addedModules = null) =>
			CopyServerTables(liteConnection, roadsoftConnection, RoadsoftModuleType.None.ID, "LayerDefaults", "dbo.zlkMAP_LayerDefaults", "dbo.zlk_Modules");

		/// <summary>
		/// Writes the Roadsoft specs: whether the export carries network options, and the server, database and
		/// user it came from. The two passwords are not written: the file travels (zipped, or to the cloud) and
		/// carries no passwords.
		/// </summary>
		public static void PopulateRoadsoftSpecsTable(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, bool hasNetworkOptions,
			string server, string database, string databasePassword, string userName, string userPassword) =>
			WriteKeyValueTable(liteConnection, RoadsoftSpecsTable, new Dictionary<string, object>
			{
				{ "HasNetworkOptions", hasNetworkOptions },
				{ "Server", server },
				{ "Database", database },
				{ "UserName", userName }
			});
		#endregion

		#region LDC-to-Roadsoft files
		/// <summary>
		/// An LDC-to-Roadsoft file (.ldc2rs, or .tamz for RALLANEX) is a zip archive that holds the data-collector
		/// database that went out (.ldcdb), coming back with the collected data, and the collector's GPS logs
		/// (*.log, *.gz). A bare database file is taken as it stands.
		/// </summary>
		public static bool LDCExportContainsData(string ldcFile) =>
			!string.IsNullOrEmpty(ldcFile) && System.IO.File.Exists(ldcFile) && (IsSQLiteFile(ldcFile) || ArchiveEntries(ldcFile).Any(IsDatabaseEntry));

		public static bool LDCExportContainsGPSLogs(string ldcFile) =>
			!string.IsNullOrEmpty(ldcFile) && System.IO.File.Exists(ldcFile) && !IsSQLiteFile(ldcFile) && ArchiveEntries(ldcFile).Any(IsGPSLogEntry);

		/// <summary>Writes the GPS logs of the file into the folder (by their names, without the archive's folders).</summary>
		public static void ExtractLDCExportGPSLogs(string ldcFile, string targetFolder)
		{
			if (IsSQLiteFile(ldcFile))
				return;
			using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(ldcFile))
			{
				foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in zip)
				{
					if (!entry.IsFile || !IsGPSLogEntry(entry.Name))
						continue;
					using (var input = zip.GetInputStream(entry))
					using (var output = System.IO.File.Create(System.IO.Path.Combine(targetFolder, System.IO.Path.GetFileName(entry.Name))))
						input.CopyTo(output);
				}
			}
		}

		public static bool ImportFromLDC(string ldcFile, IDBConnectionProvider roadsoftConnection, IWin32Window owner,
			List<RoadsoftLayerType> affectedLayers, string userName)
		{
			try
			{
				var lite = new SQLiteConnectionInfo(ExtractDatabase(ldcFile));
				ImportFromLDC(lite, roadsoftConnection, affectedLayers);
				return true;
			}
			catch (Exception ex)
			{
				DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, owner);
				return false;
			}
		}

		/// <summary>What the two flags did is not known (the RALLANEX import passes true, false); the file is imported as the other overload does.</summary>
		public static bool ImportFromLDC(string ldcFile, IDBConnectionProvider roadsoftConnection, IWin32Window owner, bool firstOption, bool secondOption,
			List<RoadsoftLayerType> affectedLayers, string userName) =>
			ImportFromLDC(ldcFile, roadsoftConnection, owner, affectedLayers, userName);

		/// <summary>
		/// Imports the data that the data-collector database holds into the Roadsoft database, in one
		/// transaction. A legacy module's tables are staged in the temp tables of a Roadsoft import
		/// (#IMP_&lt;table&gt;) and imported by that import's steps for the module's data type. An entity-mirror
		/// layer's tables, with the file links, photos and network tables that went out with them, are staged as
		/// #LDC_&lt;table&gt; and imported by the layer's set (its LDC import queries). The layer of each module
		/// imported is added to affectedLayers; map annotations, framework changes and layer defaults went out as
		/// the collector's reference data and are not imported.
		/// </summary>
		public static void ImportFromLDC(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, List<RoadsoftLayerType> affectedLayers)
		{
			var exported = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(liteConnection,
				"SELECT [ModuleID], [DataType], [TableName] FROM [" + LDCTable.ExportTablesName + "] ORDER BY [TableOrder]");
			var dataTypes = exported.Rows.Cast<DataRow>().GroupBy(row => row["DataType"].ToString())
				.Where(group => !IsReferenceData(group.Key)).ToList();
			var legacy = dataTypes.Where(group => VELVATEC.Roadsoft.Core.ImportExportUtils.DataTypeEnumDictionary.ContainsKey(group.Key)).ToList();
			var mirrored = dataTypes.Except(legacy).ToList();
			bool isForMobile = Convert.ToString(DALRINOR.Common.DB.PCL.DALUtils.Inline.GetScalar(liteConnection,
				"SELECT [Value] FROM [" + DBInfoTable + "] WHERE [Key] = @Key", "@Key", "IsForMobile")) == bool.TrueString;

			using (var conn = new SqlConnection(roadsoftConnection.ADONETConnectionString))
			{
				conn.Open();
				using (var trans = conn.BeginTransaction(IsolationLevel.Serializable))
				{
					var versionInfo = DBVersionInfo.Load((DALRINOR.Entity.Storage.TSQL.SqlDBConnectionInfo)roadsoftConnection, trans);
					versionInfo.UpdateRoadsoftDBStatus(trans, RoadsoftDBStatus.ImportInProgress);
					foreach (var dataType in legacy)
					{
						foreach (var row in dataType)
							StageTable(liteConnection, trans, row["TableName"].ToString(), VELVATEC.Roadsoft.Core.ImportExportUtils.StagedImportTableName(row["TableName"].ToString()));
						VELVATEC.Roadsoft.Core.ImportExportUtils.ImportStagedData(trans, true, dataType.Key, out _);
						var module = new RoadsoftModuleType { ID = Convert.ToInt32(dataType.First()["ModuleID"]) };
						if (module.LayerID >= 0)
							affectedLayers?.Add((RoadsoftLayerType)module.LayerID);
					}
					if (mirrored.Count > 0)
					{
						var shared = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(liteConnection,
							"SELECT [name] FROM sqlite_master WHERE [type] = 'table' AND ([name] LIKE 'Network.%' OR [name] IN (@FS, @PS))", "@FS", FSFeaturesTable, "@PS", PhotoStoreTable)
							.Rows.Cast<DataRow>().Select(row => row[0].ToString());
						foreach (var table in shared.Concat(mirrored.SelectMany(group => group.Select(row => row["TableName"].ToString()))))
							StageTable(liteConnection, trans, table, "[#LDC_" + table.Replace("]", "]]") + "]");
						foreach (var dataType in mirrored)
						{
							var layerType = RoadsoftLayerType.Modules.First(layer => layer.Name == dataType.Key);
							VELVATEC.Roadsoft.Core.EntityMirroring.GenericRoadsoftModuleUtils.PluginManager.GetShapeDBSet(layerType).ImportFromLDC(trans, roadsoftConnection, isForMobile, null);
							affectedLayers?.Add(layerType);
						}
					}
					versionInfo.UpdateRoadsoftDBStatus(trans, RoadsoftDBStatus.Valid);
					trans.Commit();
				}
			}
		}
		#endregion

		#region Helpers
		/// <summary>The Roadsoft database the data-collector database is built from (the signed-in user's where CreateLDCDatabase did not make it).</summary>
		private static IDBConnectionProvider Source(SQLiteConnectionInfo liteConnection) =>
			_Sources.TryGetValue(liteConnection.FilePath, out var source) ? source : CoreUtils.GlobalUserInfo.ConnectionInfo;

		/// <summary>The data type of a legacy module, as the Roadsoft export and import name it (ExportDataType).</summary>
		private static string LegacyDataType(RoadsoftModuleType moduleType)
		{
			switch ((RoadsoftModuleTypeLookup.RoadsoftModule)moduleType.ID)
			{
				case RoadsoftModuleTypeLookup.RoadsoftModule.Road: return "Road";
				case RoadsoftModuleTypeLookup.RoadsoftModule.Sign: return "Sign";
				case RoadsoftModuleTypeLookup.RoadsoftModule.Culvert: return "Culvert";
				case RoadsoftModuleTypeLookup.RoadsoftModule.Guardrail: return "Guardrail";
				case RoadsoftModuleTypeLookup.RoadsoftModule.Driveway: return "Driveway";
				case RoadsoftModuleTypeLookup.RoadsoftModule.Sidewalk: return "Sidewalk";
				case RoadsoftModuleTypeLookup.RoadsoftModule.TrafficCount: return "TrafficCount";
				case RoadsoftModuleTypeLookup.RoadsoftModule.LinearPavementMarking: return "PavementMarkingLinear";
				case RoadsoftModuleTypeLookup.RoadsoftModule.PointPavementMarking: return "PavementMarkingPoint";
				case RoadsoftModuleTypeLookup.RoadsoftModule.URCISample: return "URCISample";
				default: throw new RSSharedException("Module " + moduleType.Name + " has no legacy data-collector tables.");
			}
		}

		private static bool IsReferenceData(string dataType) => dataType == "MapAnnotation" || dataType == "FWChange" || dataType == "LayerDefaults";

		/// <summary>The SQLite name of a Roadsoft table: the name as the table list gives it, brackets taken off, as one name.</summary>
		private static string LiteTableName(string serverTableName) => serverTableName.Replace("[", "").Replace("]", "");

		/// <summary>The Roadsoft table of a copied table's name: schema and name bracketed apart.</summary>
		private static string ServerTableName(string liteTableName) =>
			string.Join(".", liteTableName.Split('.').Select(part => "[" + part + "]"));

		/// <summary>The tables of a module in the data-collector database, in their order.</summary>
		private static List<string> ModuleTables(SQLiteConnectionInfo liteConnection, int moduleID) =>
			DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(liteConnection,
				"SELECT [TableName] FROM [" + LDCTable.ExportTablesName + "] WHERE [ModuleID] = @ModuleID ORDER BY [TableOrder]", "@ModuleID", moduleID)
				.Rows.Cast<DataRow>().Select(row => row[0].ToString()).ToList();

		private static void RegisterTables(SQLiteConnectionInfo liteConnection, int moduleID, string dataType, IEnumerable<string> tableNames)
		{
			using (var conn = (SQLiteConnection)liteConnection.CreateConnection())
			{
				conn.Open();
				long order = Convert.ToInt64(DALRINOR.Common.DB.PCL.DALUtils.Inline.GetScalar(conn, "SELECT COUNT(*) FROM [" + LDCTable.ExportTablesName + "]"));
				foreach (var tableName in tableNames)
				{
					DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(conn,
						"INSERT INTO [" + LDCTable.ExportTablesName + "] ([ModuleID], [DataType], [TableName], [TableOrder]) VALUES (@ModuleID, @DataType, @TableName, @TableOrder)",
						"@ModuleID", moduleID, "@DataType", dataType, "@TableName", tableName.Trim('[', ']'), "@TableOrder", order++);
				}
			}
		}

		/// <summary>Copies whole Roadsoft tables into tables of their names and enters them under the data type.</summary>
		private static void CopyServerTables(SQLiteConnectionInfo liteConnection, IDBConnectionProvider roadsoftConnection, int moduleID, string dataType, params string[] tableNames)
		{
			using (var server = roadsoftConnection.CreateConnection())
			{
				server.Open();
				foreach (var tableName in tableNames)
				{
					using (var data = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(server, "SELECT * FROM " + tableName))
					{
						CreateDBTable(liteConnection, CreateTableScript(LiteTableName(tableName), data), tableName);
						InsertRows(liteConnection, data, LiteTableName(tableName));
					}
				}
			}
			RegisterTables(liteConnection, moduleID, dataType, tableNames.Select(LiteTableName));
		}

		/// <summary>Copies the result sets of a reader into the tables of the names, in their order.</summary>
		private static void CopyResultSets(SQLiteConnectionInfo liteConnection, DbDataReader reader, List<string> tableNames)
		{
			using (var lite = (SQLiteConnection)liteConnection.CreateConnection())
			{
				lite.Open();
				using (var trans = lite.BeginTransaction())
				{
					for (int index = 0; index < tableNames.Count && !reader.IsClosed; index++)
					{
						// DataTable.Load moves the reader on to the next result set itself.
						using (var table = new DataTable())
						{
							table.Load(reader, LoadOption.OverwriteChanges);
							InsertDataToDatabase(table, tableNames[index], trans, false, false);
						}
					}
					trans.Commit();
				}
			}
		}

		private static void InsertRows(SQLiteConnectionInfo liteConnection, DataTable data, string tableName)
		{
			using (var lite = (SQLiteConnection)liteConnection.CreateConnection())
			{
				lite.Open();
				using (var trans = lite.BeginTransaction())
				{
					InsertDataToDatabase(data, tableName, trans, false, false);
					trans.Commit();
				}
			}
		}

		/// <summary>The create script of a SQLite table with the columns of the data table.</summary>
		private static string CreateTableScript(string tableName, DataTable schema) =>
			"CREATE TABLE IF NOT EXISTS " + QuoteName(tableName) + " (" +
			string.Join(", ", schema.Columns.Cast<DataColumn>().Select(c => QuoteName(c.ColumnName) + " " + LiteType(c.DataType) + " NULL")) + ")";

		/// <summary>The SQLite type of a column's values, by the names that System.Data.SQLite reads back as the same type.</summary>
		private static string LiteType(Type type)
		{
			if (type == typeof(bool)) return "BIT";
			if (type == typeof(byte) || type == typeof(short) || type == typeof(int) || type == typeof(long)) return "INTEGER";
			if (type == typeof(decimal)) return "NUMERIC";
			if (type == typeof(double) || type == typeof(float)) return "FLOAT";
			if (type == typeof(DateTime)) return "DATETIME";
			if (type == typeof(Guid)) return "GUID";
			if (type == typeof(byte[])) return "BLOB";
			return "TEXT";
		}

		private static void WriteKeyValueTable(SQLiteConnectionInfo liteConnection, string tableName, Dictionary<string, object> values)
		{
			ExecuteLite(liteConnection, "CREATE TABLE IF NOT EXISTS [" + tableName + "] ([Key] varchar(50) NOT NULL PRIMARY KEY, [Value] TEXT NULL)");
			using (var conn = liteConnection.CreateConnection())
			{
				conn.Open();
				foreach (var pair in values)
					DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(conn, "INSERT OR REPLACE INTO [" + tableName + "] ([Key], [Value]) VALUES (@Key, @Value)",
						"@Key", pair.Key, "@Value", pair.Value == null ? (object)DBNull.Value : Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		private static void ExecuteLite(SQLiteConnectionInfo liteConnection, params string[] scripts)
		{
			using (var conn = (SQLiteConnection)liteConnection.CreateConnection())
			{
				conn.Open();
				using (var trans = conn.BeginTransaction())
				{
					foreach (var script in scripts)
						Execute(trans, script);
					trans.Commit();
				}
			}
		}

		/// <summary>Stages a table of the data-collector database in a temp table of the import's transaction.</summary>
		private static void StageTable(SQLiteConnectionInfo liteConnection, SqlTransaction trans, string tableName, string stagedName)
		{
			using (var data = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(liteConnection, "SELECT * FROM " + QuoteName(tableName)))
			{
				DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(trans,
					"IF OBJECT_ID('tempdb.." + stagedName.Replace("'", "''") + "') IS NOT NULL DROP TABLE " + stagedName + "; " +
					VELVATEC.Roadsoft.Core.ImportExportUtils.GetCreateFromDataTableSQL(stagedName, data));
				using (var bulkCopy = new SqlBulkCopy(trans.Connection, SqlBulkCopyOptions.Default, trans) { DestinationTableName = stagedName, BulkCopyTimeout = 300 })
					bulkCopy.WriteToServer(data);
			}
		}

		private static bool IsSQLiteFile(string path)
		{
			var header = new byte[16];
			using (var file = System.IO.File.OpenRead(path))
				return file.Read(header, 0, 16) == 16 && System.Text.Encoding.ASCII.GetString(header) == "SQLite format 3\0";
		}

		private static List<string> ArchiveEntries(string path)
		{
			using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(path))
				return zip.Cast<ICSharpCode.SharpZipLib.Zip.ZipEntry>().Where(e => e.IsFile).Select(e => e.Name).ToList();
		}

		private static bool IsDatabaseEntry(string name) =>
			name.EndsWith(".ldcdb", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".ldcdb.new", StringComparison.OrdinalIgnoreCase);

		private static bool IsGPSLogEntry(string name) =>
			name.EndsWith(".log", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".gz", StringComparison.OrdinalIgnoreCase);

		/// <summary>The data-collector database of an LDC-to-Roadsoft file: the file itself, or the database unpacked from it into a new temporary folder.</summary>
		private static string ExtractDatabase(string ldcFile)
		{
			if (IsSQLiteFile(ldcFile))
				return ldcFile;
			string folder = SharedUtils.CreateTempDirectoryForLDCImportsAndExports(SharedUtils.LDCImportExportStep.CloudImport, true);
			using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(ldcFile))
			{
				var entry = zip.Cast<ICSharpCode.SharpZipLib.Zip.ZipEntry>().FirstOrDefault(e => e.IsFile && IsDatabaseEntry(e.Name));
				if (entry == null)
					throw new RSSharedException("The file " + ldcFile + " holds no data-collector database.");
				string path = System.IO.Path.Combine(folder, System.IO.Path.GetFileName(entry.Name));
				using (var input = zip.GetInputStream(entry))
				using (var output = System.IO.File.Create(path))
					input.CopyTo(output);
				return path;
			}
		}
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
