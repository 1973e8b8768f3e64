/*
 * Builds and runs SQL Server batches that export one mirrored layer's features, either into new
 * shape tables or back to the caller as rows. It also keeps a per-user list of which fields to
 * export. RetrieveExportToFileFields produces the field list the caller edits, and SavedUserData
 * stores it back. The edited rows then go as selectedRows into the export methods, where they are
 * matched to the layer's filter fields. Those fields drive the join and select clauses shared by
 * BuildLayerDataTableQuery and BuildLayerShapeQuery. Features come either from a caller-supplied
 * feature table limited to Filtered=1 or from the layer's own RSUser _FEA table; when isFiltered
 * is set, they are further limited to the map selection of the given session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
	/// <summary>
	/// Works against the single RoadsoftShapeDBSet given at construction; its schema, table name,
	/// shape table and layer type feed every query built here.
	/// </summary>
	public class ExportToShapeFileDAL<T> : IExportToShapeFileDAL where T : class, IMirrorableShapeEntity, new()
	{
		private readonly RoadsoftShapeDBSet<T> _RoadsoftShapeDBSet;

		#region Internal methods

		/// <summary>
		/// Makes sure the per-user field table exists, or gains its UserSortOrder column, before
		/// any other member runs, so later reads, deletes and bulk copies find it.
		/// </summary>
		public ExportToShapeFileDAL(RoadsoftShapeDBSet<T> roadsoftShapeDBSet)
		{
			_RoadsoftShapeDBSet = roadsoftShapeDBSet;
			CreateFieldListTable(_RoadsoftShapeDBSet);
		}

        private string BuildLayerDataTableQuery(bool isFiltered, string userFeatureTable, IEnumerable<DataRow> selectedRows)
        {
            #region Build query

            // Only selected rows that match a filter field of this layer contribute columns and
            // joins; unmatched rows are dropped without notice.
            var filterFields = GetFilterFields(selectedRows);

            string fromClause = "FROM [" + _RoadsoftShapeDBSet.EntityInitializer.Table.Schema + "].[" + _RoadsoftShapeDBSet.EntityInitializer.Table.Name + "]";
            var tableAliaser = new Dictionary<FilterField, string>();
            // BuildJoinClause fills tableAliaser with the alias it gave each joined field, so
            // BuildSelect must run after it to qualify columns with those aliases.
            string joinClause = EntityMirrorFilterBuilder<T>.BuildJoinClause(_RoadsoftShapeDBSet, filterFields.Keys, JoinType.InnerJoin, tableAliaser);
            string selectClause = BuildSelect(filterFields, tableAliaser);
            // Every result starts with the feature UID and the entity ID as RoadsoftID and ends
            // with the version as Framework. With no matched fields only those three columns
            // remain, and the else branch avoids a dangling comma.
            if (!selectClause.IsNullOrEmpty())
            {
                selectClause = "fea.UID, [" + _RoadsoftShapeDBSet.EntityInitializer.Table.Name + "].[ID] AS 'RoadsoftID', " + selectClause + ", @fwVersion as Framework";
            }
            else
            {
                selectClause = "fea.UID, [" + _RoadsoftShapeDBSet.EntityInitializer.Table.Name + "].[ID] AS 'RoadsoftID', @fwVersion as Framework";
            }
            string fwVersionNum = CoreDBUtils.CurrentFWVersionInfo.DistributionVersionString;
            string shapeTableName = _RoadsoftShapeDBSet.ShapeLayer.LayerDefaults.ShapeTable;

            // @fwVersion is filled inside the batch from dbo.FW_VersionInfo, so the Framework
            // column reflects the server's MapVersion.
            string queryBuilder = @"
                  DECLARE @fwVersion varchar(10);
                  SET @fwVersion=(SELECT MapVersion FROM dbo.FW_VersionInfo);";

            #region Create Layer Type Filter When Applying Sessions
            // When a network reference table appears in the joins, its rows are limited to this
            // layer type. If both reference tables are joined, the line-reference condition
            // replaces the point one, because the second assignment wins.
            string layerTypeFilter = "";
            if (joinClause.Contains("[Network].[PointReference]"))
            {
                layerTypeFilter = " AND [Network].[PointReference].[LayerTypeID]=" + _RoadsoftShapeDBSet.RoadsoftLayerType.LayerID.ToString();
            }

            if (joinClause.Contains("[Network].[LineSingleLinkReference]"))
            {
                layerTypeFilter = " AND [Network].[LineSingleLinkReference].[LayerTypeID]=" + _RoadsoftShapeDBSet.RoadsoftLayerType.LayerID.ToString();
            }
            #endregion

            #region Build filter query

            if (!isFiltered)
            {
                if (userFeatureTable != null)
                {
                    queryBuilder += @"
                  SELECT DISTINCT " + selectClause + @"
                        " + fromClause + @"
                        INNER JOIN " + userFeatureTable + " fea ON fea.ID=[" + _RoadsoftShapeDBSet.EntityInitializer.Table.Name + @"].ID
                        " + joinClause + @"
                     WHERE
                        fea.Filtered=1 
                        " + layerTypeFilter + @" ";
                }
                else
                {
                    // This branch has no WHERE of its own, so the leading AND becomes WHERE; e.g.
                    // " AND [Network].[PointReference].[LayerTypeID]=3" turns into " WHERE
                    // [Network].[PointReference].[LayerTypeID]=3".
                    if (layerTypeFilter.Length > 0)
                    {
                        layerTypeFilter = layerTypeFilter.Replace("AND", "WHERE");
                    }
                    queryBuilder += @"
                  SELECT DISTINCT " + selectClause + @"
                     " + fromClause + @"
                     " + joinClause + @"
                     INNER JOIN RSUser." + shapeTableName + @"_FEA fea ON fea.ID=[" + _RoadsoftShapeDBSet.EntityInitializer.Table.Name + @"].ID 
                  " + layerTypeFilter + @" ";
                }
            }
            else
            {
                // The map selection comes from dbo.MapSelection rows for the session and this
                // layer's LayerID, matched to features on UID.
                if (userFeatureTable != null)
                {
                    queryBuilder += string.Format(@"
               SELECT DISTINCT {0} 
               {1}
                  INNER JOIN {2} fea ON fea.ID=[{3}].ID
                  INNER JOIN dbo.MapSelection sel ON fea.UID=sel.UID 
                  {4}
               WHERE sel.UserSessionID=@sessionID AND sel.LayerID={5} AND fea.Filtered=1
                  {6} ",
                        selectClause, fromClause, userFeatureTable, _RoadsoftShapeDBSet.EntityInitializer.Table.Name, joinClause, _RoadsoftShapeDBSet.RoadsoftLayerType.LayerID, layerTypeFilter);
                }
                else
                {
                    queryBuilder += string.Format(@"
               SELECT DISTINCT {0} 
               {1}
                  INNER JOIN RSUser.{2}_FEA fea ON fea.ID=[{3}].ID
					   INNER JOIN dbo.MapSelection sel ON fea.UID=sel.UID
                  {4}
					WHERE sel.UserSessionID=@sessionID AND sel.LayerID={5} 
                  {6} ",
                        selectClause, fromClause, shapeTableName, _RoadsoftShapeDBSet.EntityInitializer.Table.Name, joinClause, _RoadsoftShapeDBSet.RoadsoftLayerType.LayerID, layerTypeFilter);
                }
            }
            #endregion

            #endregion Build query

            return queryBuilder;
        }

        /// <summary>
        /// Maps each row's FieldTable to its FieldTableAs; Dictionary.Add throws when two rows
        /// share a FieldTable.
        /// </summary>
        private Dictionary<string, string> BuildTableAlias(IEnumerable<DataRow> selectedRows)
        {
            #region Get Table aliases

            var dict = new Dictionary<string, string>();

            foreach (var selectedRow in selectedRows)
            {
                dict.Add(selectedRow["FieldTable"].ToString(), selectedRow["FieldTableAs"].ToString());
            }

            return dict;

            #endregion
        }

		/// <summary>
		/// Returns one batch that copies the chosen fields into RSUser.&lt;loadToTableName&gt;_FEA
		/// and the geometry into RSUser.&lt;loadToTableName&gt;_GEO with SELECT INTO. It then
		/// computes an extent and registers the new layer in RSUser.ttkGISLayerSQL. SELECT INTO
		/// needs the targets to be absent, which is why LoadShapesAndFieldsToShapeFileTable drops
		/// them first.
		/// </summary>
		private string BuildLayerShapeQuery(bool isFiltered, string userFeatureTable, IEnumerable<DataRow> selectedRows, string loadToTableName)
		{
			#region Build query

			var filterFields = GetFilterFields(selectedRows);

			var tableAliaser = new Dictionary<FilterField, string>();
			// Here the feature table is the FROM source, so the entity table is joined onto fea.ID
			// and the filter joins follow it.
			string joinClause = "INNER JOIN [" + _RoadsoftShapeDBSet.EntityInitializer.Table.Schema + "].[" + _RoadsoftShapeDBSet.EntityInitializer.Table.Name + "] ON fea.ID=[" + _RoadsoftShapeDBSet.EntityInitializer.Table.Name + "].ID";
			string filterJoinClause = EntityMirrorFilterBuilder<T>.BuildJoinClause(_RoadsoftShapeDBSet, filterFields.Keys, JoinType.InnerJoin, tableAliaser);
			string selectClause = BuildSelect(filterFields, tableAliaser);
			if (!selectClause.IsNullOrEmpty())
			{
				selectClause = "fea.UID, [" + _RoadsoftShapeDBSet.EntityInitializer.Table.Name + "].[ID] AS 'RoadsoftID', " + selectClause + ", @fwVersion as Framework";
			}
			else
			{
				selectClause = "fea.UID, [" + _RoadsoftShapeDBSet.EntityInitializer.Table.Name + "].[ID] AS 'RoadsoftID', @fwVersion as Framework";
			}
			string fwVersionNum = CoreDBUtils.CurrentFWVersionInfo.DistributionVersionString;
			string shapeTableName = _RoadsoftShapeDBSet.ShapeLayer.LayerDefaults.ShapeTable;
			// Doubling ] keeps the name inside the bracketed identifiers, so a]b becomes
			// [a]]b_FEA]; the final literal uses a quote-escaped form of the same name instead.
			string loadToTableIdentifier = loadToTableName.Replace("]", "]]");

			string queryBuilder = "";
			if (!isFiltered)
			{
				if (userFeatureTable != null)
				{
					queryBuilder = @"
                     DECLARE @fwVersion varchar(10);
                     SET @fwVersion=(SELECT MapVersion FROM dbo.FW_VersionInfo);
                     SELECT DISTINCT " + selectClause + @"
                          INTO [RSUser].[" + loadToTableIdentifier + @"_FEA]
                     FROM " + userFeatureTable + @" fea
                        " + joinClause + @"
                        " + filterJoinClause + @"
                     WHERE
                        fea.Filtered=1
         
                     SELECT geo.UID, geo.XMIN, geo.XMAX, geo.YMIN, geo.YMAX, SHAPETYPE, GEOMETRY
                          INTO [RSUser].[" + loadToTableIdentifier + @"_GEO]
                     FROM RSUser." + shapeTableName + @"_GEO geo
                        INNER JOIN " + userFeatureTable + @" fea ON geo.UID=fea.UID
                     WHERE
                        fea.Filtered=1";
				}
				else
				{
					queryBuilder = @"
                     DECLARE @fwVersion varchar(10);
                     SET @fwVersion=(SELECT MapVersion FROM dbo.FW_VersionInfo);
                     SELECT DISTINCT " + selectClause + @"
                          INTO [RSUser].[" + loadToTableIdentifier + @"_FEA]
                     FROM RSUser." + shapeTableName + @"_FEA fea
                        " + joinClause + @"
                        " + filterJoinClause + @"
         
                     SELECT geo.UID, geo.XMIN, geo.XMAX, geo.YMIN, geo.YMAX, SHAPETYPE, GEOMETRY
                          INTO [RSUser].[" + loadToTableIdentifier + @"_GEO]
                     FROM RSUser." + shapeTableName + @"_GEO geo
                        INNER JOIN RSUser." + shapeTableName + @"_FEA fea ON geo.UID=fea.UID";
				}
				// Without a selection, the extent is taken over all features present in both the
				// source layer's _GEO and _FEA tables.
				queryBuilder += @"
               DECLARE @xmin float, @xmax float, @ymin float, @ymax float
               SELECT @xmin = MIN(geo.XMIN) FROM RSUser." + shapeTableName + @"_GEO geo
                  INNER JOIN RSUser." + shapeTableName + @"_FEA fea ON geo.UID=fea.UID
                     
               SELECT @xmax = MAX(geo.XMAX) FROM RSUser." + shapeTableName + @"_GEO geo
                  INNER JOIN RSUser." + shapeTableName + @"_FEA fea ON geo.UID=fea.UID
                     
               SELECT @ymin = MIN(geo.YMIN) FROM RSUser." + shapeTableName + @"_GEO geo
                  INNER JOIN RSUser." + shapeTableName + @"_FEA fea ON geo.UID=fea.UID
                     
               SELECT @ymax = MAX(geo.YMAX) FROM RSUser." + shapeTableName + @"_GEO geo
                  INNER JOIN RSUser." + shapeTableName + @"_FEA fea ON geo.UID=fea.UID";
			}
			else
			{
				// The session's selection is resolved once into #sel so each later statement joins
				// that set instead of dbo.MapSelection; this lookup matches LayerID against
				// RoadsoftLayerType.ID.
				queryBuilder = string.Format(@"
               CREATE TABLE #sel (ID INT NOT NULL PRIMARY KEY, UID INT NOT NULL);
               INSERT INTO #sel
               SELECT shp.ID, shp.UID FROM RSUser.{0}_FEA shp INNER JOIN dbo.MapSelection sel ON shp.UID=sel.UID
               WHERE sel.UserSessionID=@sessionID AND sel.LayerID={1};
               DECLARE @fwVersion varchar(10);
               SET @fwVersion=(SELECT MapVersion FROM dbo.FW_VersionInfo);", shapeTableName, _RoadsoftShapeDBSet.RoadsoftLayerType.ID);

				if (userFeatureTable != null)
				{
					queryBuilder += @"
                  SELECT DISTINCT " + selectClause + @" 
                       INTO [RSUser].[" + loadToTableIdentifier + @"_FEA]
                  FROM " + userFeatureTable + @" fea
                     " + joinClause + @"
                     " + filterJoinClause + @"
                     INNER JOIN #sel s ON fea.UID=s.UID
                  WHERE
                     fea.Filtered=1
      
                  SELECT geo.UID, geo.XMIN, geo.XMAX, geo.YMIN, geo.YMAX, SHAPETYPE, GEOMETRY
                       INTO [RSUser].[" + loadToTableIdentifier + @"_GEO]
                  FROM RSUser." + shapeTableName + @"_GEO geo
                     INNER JOIN " + userFeatureTable + @" fea ON geo.UID=fea.UID
                     INNER JOIN #sel s ON fea.UID=s.UID
                  WHERE
                     fea.Filtered=1";
				}
				else
				{
					queryBuilder += @"
                  SELECT DISTINCT " + selectClause + @"
                       INTO [RSUser].[" + loadToTableIdentifier + @"_FEA]
                  FROM RSUser." + shapeTableName + @"_FEA fea
                     " + joinClause + @"
                     " + filterJoinClause + @"
                     INNER JOIN #sel s ON fea.UID=s.UID
      
                  SELECT geo.UID, geo.XMIN, geo.XMAX, geo.YMIN, geo.YMAX, SHAPETYPE, GEOMETRY
                       INTO [RSUser].[" + loadToTableIdentifier + @"_GEO]
                  FROM RSUser." + shapeTableName + @"_GEO geo
                     INNER JOIN RSUser." + shapeTableName + @"_FEA fea ON geo.UID=fea.UID
                     INNER JOIN #sel s ON fea.UID=s.UID";
				}
				// With a selection, each bound is limited to features whose UID is in #sel.
				queryBuilder += @"
               DECLARE @xmin float, @xmax float, @ymin float, @ymax float
               SELECT @xmin = MIN(geo.XMIN) FROM RSUser." + shapeTableName + @"_GEO geo
                  INNER JOIN RSUser." + shapeTableName + @"_FEA fea ON geo.UID=fea.UID
                  INNER JOIN #sel as s ON fea.UID=s.UID

               SELECT @xmax = MAX(geo.XMAX) FROM RSUser." + shapeTableName + @"_GEO geo
                  INNER JOIN RSUser." + shapeTableName + @"_FEA fea ON geo.UID=fea.UID
                  INNER JOIN #sel as s ON fea.UID=s.UID
                           
               SELECT @ymin = MIN(geo.YMIN) FROM RSUser." + shapeTableName + @"_GEO geo
                  INNER JOIN RSUser." + shapeTableName + @"_FEA fea ON geo.UID=fea.UID
                  INNER JOIN #sel as s ON fea.UID=s.UID
                  
               SELECT @ymax = MAX(geo.YMAX) FROM RSUser." + shapeTableName + @"_GEO geo
                  INNER JOIN RSUser." + shapeTableName + @"_FEA fea ON geo.UID=fea.UID
                  INNER JOIN #sel as s ON fea.UID=s.UID";
			}
			// The shape type number written for the new layer is derived from the layer's
			// LinearReferenceType.
			int shapeType = _RoadsoftShapeDBSet.ShapeLayer.LinearReferenceType.TatukShapeType();
			// For each ttkGISLayerSQL row named as the source shape table, this inserts one row
			// with the new extent, shape type and loadToTableName; when no such row exists,
			// nothing is registered. Single quotes are doubled, so a'b is written as the literal
			// 'a''b'.
			queryBuilder += string.Format(@"
            INSERT INTO RSUser.ttkGISLayerSQL (XMIN, XMAX, YMIN, YMAX, SHAPETYPE, NAME)
            SELECT @xmin, @xmax, @ymin, @ymax, {0}, '{1}' newname 
            FROM RSUser.ttkGISLayerSQL
            WHERE NAME = '{2}' ", shapeType, loadToTableName.Replace("'", "''"), shapeTableName.Replace("'", "''"));

			return queryBuilder;
			#endregion Build query
		}

		/// <summary>
		/// A row matches a filter field only when table, column name, display group and the plain
		/// filter description all agree, and the first match wins. Rows from
		/// RetrieveExportToFileFields carry all four columns.
		/// </summary>
		private Dictionary<FilterField, DataRow> GetFilterFields(IEnumerable<DataRow> selectedRows)
		{
			#region Get the database fields that correspond to fields in the GridView

			var allFilters = _RoadsoftShapeDBSet.RetrieveFilterFields(_RoadsoftShapeDBSet.RoadsoftLayerType);
			var filterFields = new Dictionary<FilterField, DataRow>();

			foreach (DataRow row in selectedRows)
			{
				FilterField found = allFilters.Where(ff => (string)row["FieldTable"] == ff.Table && (string)row["ColumnName"] == ff.Name && ff.DisplayGroup == (string)row["DisplayGroup"] && ff.Description == ((string)row["FilterFieldDescription"])).FirstOrDefault();
				if (found != null)
				{
					// Two selected rows resolving to the same filter field make Add throw.
					filterFields.Add(found, row);
				}
			}

			return filterFields;

			#endregion Get the database fields that correspond to fields in the GridView
		}

		/// <summary>
		/// Builds table.column AS 'label' entries, preferring the join alias over the table name.
		/// E.g. table Road, column Lanes and Field Name LN give "Road.Lanes AS 'LN', ", and the
		/// final trim strips the trailing comma and space.
		/// </summary>
		private string BuildSelect(Dictionary<FilterField, DataRow> fields, Dictionary<FilterField, string> tableAlias)
		{
			#region Create the select statement

			string selectClause = "";

			foreach (var field in fields)
			{
				FilterField dbField = field.Key;
				string tableName;
				tableAlias.TryGetValue(dbField, out tableName);
				if (tableName.IsNullOrEmpty())
				{
					tableName = dbField.Table;
				}

				selectClause += string.Format("{0}.{1} AS '{2}', ", tableName, dbField.Name, Convert.ToString(field.Value["Field Name"]).Replace("'", "''"));
			}
			selectClause = selectClause.Trim(new char[] { ',', ' ' });

			return selectClause;

			#endregion Create the select statement
		}

		/// <summary>
		/// Creates dbo.LYR_Export_EntityMirror_User with all columns when it is absent; otherwise
		/// it adds UserSortOrder if the existing table lacks it. Repeated calls change nothing
		/// further, so running it from both the constructor and RetrieveExportToFileFields has no
		/// extra effect.
		/// </summary>
		private void CreateFieldListTable(RoadsoftShapeDBSet<T> dbSet)
		{

			string selectQuery = @"
               SET ANSI_NULLS ON
               SET QUOTED_IDENTIFIER ON
               CREATE TABLE [dbo].[LYR_Export_EntityMirror_User](
                  [LayerTypeID] [int] NOT NULL,
                  [UserID] [int] NOT NULL,
                  [FieldName] [varchar](10) NOT NULL,
                  [ColumnName] [varchar](127) NOT NULL,
                  [FieldTable] [varchar](127) NOT NULL,
                  [Description] [varchar](255) NOT NULL,
                  [UserFieldName] [varchar](10) NOT NULL,
                  [SortOrder] [int] NOT NULL,
                  [IsSelected] [bit] NOT NULL,
                  [UserSortOrder] [int] NULL DEFAULT 0
               ) ON [PRIMARY]

               ";
			if (!SchemaDAL.Current.TableExists(dbSet.ConnectionProvider, "dbo", "LYR_Export_EntityMirror_User"))
			{
				DALUtils.Inline.ExecuteNonQuery(dbSet.ConnectionProvider, selectQuery);
				return;
			}

			string checksAndAlters = @"IF NOT EXISTS (SELECT * FROM Information_SCHEMA.columns WHERE Table_name='LYR_Export_EntityMirror_User' AND column_name='UserSortOrder')
	ALTER TABLE dbo.LYR_Export_EntityMirror_User
	ADD UserSortOrder INT DEFAULT 0;";

			DALUtils.Inline.ExecuteNonQuery(dbSet.ConnectionProvider, checksAndAlters);

		}

		#endregion Internal methods

		#region IExportToShapeFileDAL members

		public void LoadShapesAndFieldsToShapeFileTable(IEnumerable<DataRow> selectedRows, string loadToTableName, bool isFiltered, Guid sessionID, string userFeatureTable)
		{
			DALUtils.Procs.ExecuteNonQuery(_RoadsoftShapeDBSet.ConnectionProvider, "FW_DeleteShapeTables", "@ShapeTableName", loadToTableName);

			string queryBuilder = BuildLayerShapeQuery(isFiltered, userFeatureTable, selectedRows, loadToTableName);

			DALUtils.Inline.ExecuteNonQuery(_RoadsoftShapeDBSet.ConnectionProvider, queryBuilder, 900, new object[] { "@sessionID", sessionID });
		}

		/// <summary>
		/// Lists this layer's filter fields as rows for the temporary field table, skipping fields
		/// whose table contains # or whose lookup source contains two dots. Description gets the
		/// display group prefixed unless the group is road in any letter case; e.g. group Bridge
		/// with Width gives "Bridge Width". SortOrder takes the filter field ID.
		/// </summary>
		private DataTable PopulateFieldTable()
		{
			var currTable = _RoadsoftShapeDBSet;
			var allSearchableFields = from ff in currTable.RetrieveFilterFields(currTable.RoadsoftLayerType)
									  where !ff.Table.Contains("#") && !ff.LookupSource.Contains("..")
									  select ff;
			var dt = new DataTable();
			dt.Columns.Add("FieldName", typeof(string));
			// MaxLength values match the varchar sizes of the temp table columns, so an over-long
			// value is rejected when set on the row, before any bulk copy.
			dt.Columns["FieldName"].MaxLength = 10;
			dt.Columns.Add("ColumnName", typeof(string));
			dt.Columns["ColumnName"].MaxLength = 127;
			dt.Columns.Add("FieldTable", typeof(string));
			dt.Columns["FieldTable"].MaxLength = 127;
			dt.Columns.Add("Description", typeof(string));
			dt.Columns["Description"].MaxLength = 255;
			dt.Columns.Add("FilterFieldDescription", typeof(string));
			dt.Columns["FilterFieldDescription"].MaxLength = 255;
			dt.Columns.Add("DisplayGroup", typeof(string));
			dt.Columns["DisplayGroup"].MaxLength = 255;
			dt.Columns.Add("SortOrder", typeof(int));
			dt.Columns.Add("LayerTypeID", typeof(int));
			var fieldList = new List<string>();
			foreach (var ff in allSearchableFields)
			{
				var dr = dt.NewRow();
				// fieldList is shared across iterations, so GetAbbreviatedName receives the list
				// it was given for earlier fields as well.
				var abbreviation = ModifyFields.GetAbbreviatedName(ff, fieldList);
				dr["FieldName"] = abbreviation;
				var desc = ff.Description;
				if (!ff.DisplayGroup.EqualsIgnoreCase("road"))
				{
					desc = ff.DisplayGroup + " " + ff.Description;
				}
				dr["Description"] = desc;
				dr["FilterFieldDescription"] = ff.Description;
				dr["ColumnName"] = ff.Name;
				dr["FieldTable"] = ff.Table;
				dr["DisplayGroup"] = ff.DisplayGroup;
				dr["SortOrder"] = ff.ID;
				dr["LayerTypeID"] = currTable.RoadsoftLayerType.ID;
				dt.Rows.Add(dr);
			}
			return dt;
		}

		/// <summary>
		/// Runs the same batch as the reader variant and materialises the result into a DataTable.
		/// </summary>
		public DataTable RetrieveExportToFileDataTable(IEnumerable<DataRow> selectedRows, bool isFiltered, string userFeatureTable, Guid sessionID)
		{
			string queryBuilder = BuildLayerDataTableQuery(isFiltered, userFeatureTable, selectedRows);

			return DALUtils.Inline.GetDataTable(_RoadsoftShapeDBSet.ConnectionProvider, queryBuilder, 900, new object[] { "@sessionID", sessionID });
		}

		/// <summary>
		/// Runs on the caller's connection, so that connection must stay open while the returned
		/// reader is consumed.
		/// </summary>
		public DbDataReader RetrieveExportToFileDataReader(DbConnection connection, IEnumerable<DataRow> selectedRows, bool isFiltered, string userFeatureTable, Guid sessionID)
		{
			string queryBuilder = BuildLayerDataTableQuery(isFiltered, userFeatureTable, selectedRows);

			return DALUtils.Inline.GetDataReader(connection, queryBuilder, 900, new object[] { "@sessionID", sessionID });
		}

		/// <summary>
		/// Returns one row per export field for the current user and layer type, carrying the
		/// user's saved selection and order where present. The # temp table lives only in this
		/// connection's session, so creation, bulk copy, merge and read all run on the single
		/// SqlConnection opened here.
		/// </summary>
		public DataTable RetrieveExportToFileFields()
		{
			CreateFieldListTable(_RoadsoftShapeDBSet);

			string temp = "#zlkLYR_Export_EntityMirror";
			string userTable = "LYR_Export_EntityMirror_User";

			// SortOrder is an IDENTITY column and SqlBulkCopy is built without KeepIdentity, so
			// the server numbers rows 1, 2, 3 in copy order rather than using the filter field
			// IDs.
			string createQuery = @"
               CREATE TABLE " + temp + @" ([SortOrder] [int] IDENTITY(1,1) NOT NULL,
                                                         [LayerTypeID] [int] NOT NULL,
                                                         [FieldName] [varchar](10) NOT NULL,
                                                         [ColumnName] [varchar](127) NOT NULL,
                                                         [FieldTable] [varchar](127) NOT NULL,
                                                         [DisplayGroup] [varchar](255) NOT NULL,
                                                         [FilterFieldDescription] [varchar](255) NOT NULL,
                                                         [Description] [varchar](255) NOT NULL)";

			// On a user's first visit, every field is seeded unselected. Later visits add only
			// fields whose FieldName and FieldTable pair is not yet stored for this user and layer
			// type, leaving existing choices intact.
			string insertQuery_User = @"
            IF NOT EXISTS (SELECT * FROM " + userTable + @" WHERE UserID = @UserID AND LayerTypeID=@LayerTypeID)
               BEGIN
                  INSERT INTO " + userTable + @" (UserID, FieldName, UserFieldName, ColumnName, FieldTable, [Description], SortOrder, IsSelected, LayerTypeID) 
                  SELECT @userID, FieldName, FieldName, ColumnName, FieldTable, [Description], SortOrder, 0, LayerTypeID
                  FROM " + temp + @"
               END
			   ELSE
				   BEGIN
					   -- Ensure all the fields have been added to the existing User table
					   INSERT INTO " + userTable + @" (UserID, FieldName, UserFieldName, ColumnName, FieldTable, [Description], SortOrder, IsSelected, LayerTypeID) 
					   SELECT @userID, z.FieldName, z.FieldName, z.ColumnName, z.FieldTable, z.[Description], z.SortOrder, 0, z.LayerTypeID
					   FROM " + temp + @" z LEFT JOIN " + userTable + @" u ON z.FieldName=u.FieldName AND z.FieldTable=u.FieldTable AND u.UserID=@userID AND u.LayerTypeID=@LayerTypeID 
                  WHERE u.FieldName IS NULL AND z.LayerTypeID=@LayerTypeID

				   END";

			// Coalesce fills gaps from the user table: UserID falls back to the caller, IsSelected
			// to 0, SortOrder to the temp row's value and UserSortOrder to 0. Rows sort by
			// UserSortOrder first, then SortOrder.
			string retrieveQuery = @"
            SELECT coalesce(t.UserID, @UserID) as UserID, coalesce(t.IsSelected, 0) as IsSelected, z.FieldName as [Field Name], 
					z.Description as [Field Description], coalesce(t.SortOrder, z.SortOrder) as SortOrder, z.LayerTypeID, z.ColumnName, 
               z.FieldTable, z.DisplayGroup, z.FilterFieldDescription, coalesce(t.UserSortOrder,0) AS UserSortOrder
				FROM " + temp + @" z
					LEFT OUTER JOIN " + userTable + @" t ON z.FieldName=t.FieldName AND z.FieldTable=t.FieldTable
				WHERE (t.UserID = @UserID OR t.UserID Is Null) AND t.LayerTypeID=@layerID
				ORDER BY UserSortOrder, SortOrder, t.Description";

			DataTable retTable;
			using (SqlConnection cn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				cn.Open();
				DALUtils.Inline.ExecuteNonQuery(cn, createQuery);

				DataTable fieldsDT = PopulateFieldTable();

				// Columns are mapped by name because the temp table's column order, starting with
				// its identity column, differs from fieldsDT's.
				using (SqlBulkCopy sbc = new SqlBulkCopy(cn))
				{
					sbc.ColumnMappings.Add("FieldName", "FieldName");
					sbc.ColumnMappings.Add("DisplayGroup", "DisplayGroup");
					sbc.ColumnMappings.Add("ColumnName", "ColumnName");
					sbc.ColumnMappings.Add("FieldTable", "FieldTable");
					sbc.ColumnMappings.Add("Description", "Description");
					sbc.ColumnMappings.Add("FilterFieldDescription", "FilterFieldDescription");
					sbc.ColumnMappings.Add("SortOrder", "SortOrder");
					sbc.ColumnMappings.Add("LayerTypeID", "LayerTypeID");

					sbc.BulkCopyTimeout = 600;

					sbc.DestinationTableName = temp;
					sbc.WriteToServer(fieldsDT);
				}



				// The merge must follow the bulk copy, since it reads the filled temp table.
				DALUtils.Inline.ExecuteNonQuery(cn, insertQuery_User, "@userID", CoreUtils.GlobalUserInfo.ID, "@LayerTypeID", _RoadsoftShapeDBSet.RoadsoftLayerType.ID);

				// The schema is declared before Load so reader columns land in these typed columns
				// by name. FieldTableAs has no source column and is filled below.
				retTable = new DataTable();

				retTable.Columns.Add("UserID", typeof(int));
				retTable.Columns.Add("LayerTypeID", typeof(int));
				retTable.Columns["LayerTypeID"].ColumnMapping = MappingType.Hidden;
				retTable.Columns.Add("IsSelected", typeof(bool));
				retTable.Columns.Add("Field Name", typeof(string));
				retTable.Columns.Add("FieldTable", typeof(string));
				retTable.Columns["FieldTable"].ColumnMapping = MappingType.Hidden;
				retTable.Columns.Add("FieldTableAs", typeof(string));
				retTable.Columns["FieldTableAs"].ColumnMapping = MappingType.Hidden;
				retTable.Columns.Add("DisplayGroup", typeof(string));
				retTable.Columns["DisplayGroup"].ColumnMapping = MappingType.Hidden;
				retTable.Columns.Add("FilterFieldDescription", typeof(string));
				retTable.Columns["FilterFieldDescription"].ColumnMapping = MappingType.Hidden;
				retTable.Columns.Add("ColumnName", typeof(string));
				retTable.Columns["ColumnName"].ColumnMapping = MappingType.Hidden;
				retTable.Columns.Add("Field Description", typeof(string));
				retTable.Columns.Add("SortOrder", typeof(int));
				retTable.Columns.Add("UserSortOrder", typeof(int));


				using (DbDataReader reader = DALUtils.Inline.GetDataReader(cn, retrieveQuery, "@userID", CoreUtils.GlobalUserInfo.ID, "@layerID", _RoadsoftShapeDBSet.RoadsoftLayerType.ID))
				{
					retTable.Load(reader);
				}
                // Each row gets a fresh 32-letter name. Adding 17 to each hex digit of a GUID maps
                // 0-9 to A-J and a-f to r-w, so 3f becomes Dw and no name contains a digit.
                foreach (DataRow dtRow in retTable.Rows)
                {

                    var letters = string.Concat(Guid.NewGuid().ToString("N").Select(c => (char)(c + 17))); //Add 17 to ddLetter to make it a character
                    dtRow["FieldTableAs"] = letters;
                }

                return retTable;
			}
		}

		/// <summary>
		/// Replaces the current user's saved field rows for this layer type with fieldsDT, which
		/// must carry the source columns mapped below, as RetrieveExportToFileFields returns them.
		/// Nothing is written when the user table does not exist.
		/// </summary>
		public void SavedUserData(DataTable fieldsDT)
		{
			string userTable = "LYR_Export_EntityMirror_User";
			if (DALUtils.Inline.GetDataTable(_RoadsoftShapeDBSet.ConnectionProvider, @"SELECT * 
                                                                           FROM INFORMATION_SCHEMA.TABLES
                                                                           WHERE TABLE_SCHEMA = 'dbo'
                                                                           AND TABLE_NAME = '" + userTable + "'").Rows.Count > 0)
			{
				// Removing the existing rows first means re-saving the same list leaves one copy
				// of each row, not two.
				string deleteQuery = "DELETE FROM " + userTable + " WHERE UserID=@UserID AND LayerTypeID=@LayerTypeID";

				DALUtils.Inline.ExecuteNonQuery(_RoadsoftShapeDBSet.ConnectionProvider, deleteQuery, "@UserID", CoreUtils.GlobalUserInfo.ID, "@LayerTypeID", _RoadsoftShapeDBSet.RoadsoftLayerType.ID);

				using (SqlBulkCopy sbc = new SqlBulkCopy(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
				{
					sbc.ColumnMappings.Add("IsSelected", "IsSelected");
					sbc.ColumnMappings.Add("LayerTypeID", "LayerTypeID");
					sbc.ColumnMappings.Add("FieldTable", "FieldTable");
					sbc.ColumnMappings.Add("ColumnName", "ColumnName");
					sbc.ColumnMappings.Add("Field Name", "FieldName");
					// The one Field Name value fills both FieldName and UserFieldName.
					sbc.ColumnMappings.Add("Field Name", "UserFieldName");
					sbc.ColumnMappings.Add("Field Description", "Description");
					sbc.ColumnMappings.Add("UserID", "UserID");
					sbc.ColumnMappings.Add("SortOrder", "SortOrder");
					sbc.ColumnMappings.Add("UserSortOrder", "UserSortOrder");
					sbc.BulkCopyTimeout = 600;

					sbc.DestinationTableName = userTable;
					sbc.WriteToServer(fieldsDT);
				}
			}
		}

		#endregion IExportToShapeFileDAL members
	}
}
