/*
 * Imports one entity-mirror layer from the #IMP_ temp tables into the live database, all inside
 * the caller's transaction. The main entity table is merged first by Guid. Every exported ID that
 * other temp tables carry (reference AssetID, feature FeatureID, FEA ID) is then rewritten to the
 * live ID that shares its Guid, so each remap must run after the merge that creates the live rows
 * and before the insert that copies the remapped rows. Files, photos, linear references, custom
 * fields, settings and the FEA/GEO shape tables follow, with clashing shape UIDs renumbered.
 * Dependent entity sets and junction tables come last, and a module missing from the view
 * manager's map layer list gets a map layer added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Entity.Storage;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
	public static partial class ImportExportUtils
	{
		/// <summary>
		/// Import the entity mirror Data to the Database
		/// </summary>
		/// <param name="viewManager"></param>
		/// <param name="trans"></param>
		/// <param name="dataType">should be one of the RoadsoftLayerTypes names found in the zlk_Modules</param>
		/// <param name="jurisdictionMatch"></param>
		/// <param name="dbSetsToRefresh">an enumerable of entity lists that should be refreshed</param>
		private static void ImportEntityMirrorData( ViewManager viewManager, SqlTransaction trans,
		                                            string dataType, bool jurisdictionMatch, out List<ICustomFieldHelper> dbSetsToRefresh )
		{
			// Filled by ImportCustomFields and ImportEntityInitializer further down.
			// entityInitializerOrder records every initializer already merged, so the
			// dependent-set loops never import one twice.
			dbSetsToRefresh = new List<ICustomFieldHelper>();
			var entityInitializerOrder = new List<EntityDBInitializer>();
			// First throws InvalidOperationException when no module name equals dataType exactly,
			// so an unknown layer type stops the import before any SQL runs.
			var module = RoadsoftLayerType.Modules.First( mod => mod.Name == dataType );
			SharedUtils.GetModule( module );

			var dbSet = GenericRoadsoftModuleUtils.PluginManager.GetShapeDBSet( module );

			// The returned collection is keyed by initializer and holds its DB set as the value.
			// The main initializer is removed so the loops below handle only dependents; the main
			// table is merged explicitly instead.
			var initializers = dbSet.BuildDependentEntityInitializerList( out List<IRelationshipResolver> resolvers );
			//remove main one
			initializers.Remove( dbSet.EntityInitializer );

			//now populate the temp import tables
			var availableCustomColumns = CustomFieldHelperBase.CustomFields.CustomColumns.Retrieve();
			var entityDbInit = (EntityDBInitializer)dbSet.EntityInitializer;

			//load the ZLK semi-standard tables
			ImportZLK.PopulateEntityMirrorZLK( dbSet, trans, "#IMP_", true );
			// Deletes point-reference rows that have no matching imported entity. The layer test
			// sits in the LEFT JOIN condition, so rows of other layer types also find no match and
			// are deleted as well.
			if ( SharedUtils.TempTableExists( trans, "[#IMP_Network.PointReference]" ) )
			{
				//check data from before sign issue, was continued into signs
				var entityTempTableName = MakeTempImportTempTableName( entityDbInit.Table );
				var query         = $@"DELETE p FROM [#IMP_Network.PointReference] p
                              LEFT JOIN {entityTempTableName} d ON p.AssetID = d.ID AND p.LayerTypeID = {module.ID}
                             WHERE d.ID Is Null ";

				DALUtils.Inline.ExecuteNonQuery( trans, query );
			}

			//Merge the main table
			MergeImportTable( trans, (EntityDBInitializer)dbSet.EntityInitializer, "Guid", false );

			// Marks the main initializer as done, so the dependent loops skip it if it appears
			// among the initializers.
			entityInitializerOrder.Add( entityDbInit );

			// The Guid-bearing temp table used in every later remap is the custom-fields
			// initializer's table, not entityDbInit.Table.
			var tempEntityTableName = MakeTempImportTempTableName( ((EntityDBInitializer)dbSet.EntityInitializer.CustomFieldsInitializer).Table );
			var module_dep          = dbSet.ShapeLayer.LinearReferenceType;
			// Picks the reference set that stores this layer's linear references. Non-spatial and
			// unreferenced layers, and any other value, throw ArgumentOutOfRangeException, so only
			// point, single-line and polygon layers get this far.
			IDBSet dbSet_dep = module_dep switch
			                   {
				                   LinearReferenceType.Point       => SharedDAL.OM.Network.PointReference,
				                   LinearReferenceType.SingleLine  => SharedDAL.OM.Network.LineSingleLinkReference,
				                   LinearReferenceType.Polygon     => SharedDAL.OM.Network.PolygonReference,
				                   LinearReferenceType.NotSpatial  => throw new ArgumentOutOfRangeException(),
				                   LinearReferenceType.NoReference => throw new ArgumentOutOfRangeException(),
				                   _                               => throw new ArgumentOutOfRangeException()
			                   };
			var depTempTableName = MakeTempImportTempTableName( dbSet_dep.EntityInitializer.Table );

			//Change the AssetID on the new import list to use the correct id
			var query2 = string.Format( @"UPDATE {0} 
                        SET {1}.AssetID={2}.ID 
                        FROM {3}
                           INNER JOIN {4} ON {5}.AssetID={6}.ID AND {7}.LayerTypeID={8}
                           INNER JOIN {9} ON {10}.Guid={11}.Guid", depTempTableName, depTempTableName, entityDbInit.TableKey, depTempTableName, tempEntityTableName,
			                            depTempTableName, tempEntityTableName, depTempTableName, module.ID, entityDbInit.TableKey, entityDbInit.TableKey, tempEntityTableName );
			// Maps each reference row's exported AssetID to the live ID by matching the temp
			// entity row's ID and then its Guid. Example: AssetID 17 matches temp row 17 with Guid
			// G, and the live row with Guid G has ID 342, so AssetID becomes 342. Only rows whose
			// LayerTypeID is this module's ID are touched.
			DALUtils.Inline.ExecuteNonQuery( trans, query2 );

			//Change the AssetID on the shape importing list 
			string tempTableAttributes;
			// The main table name is the stem of the #IMP_<name>_Features, _FileStore and
			// _PhotoStore temp tables.
			var tempTableName = dbSet.EntityInitializer.Table.Name;
			tempTableAttributes = $@"
            UPDATE #IMP_{tempTableName}_Features SET #IMP_{tempTableName}_Features.FeatureID={entityDbInit.TableKey}.ID 
            FROM #IMP_{tempTableName}_Features features
               INNER JOIN zlk_Modules ON zlk_Modules.ID = features.ModuleID AND zlk_Modules.Name LIKE '{dbSet.RoadsoftLayerType.EnumName}'
               INNER JOIN {tempEntityTableName} ON features.FeatureID={tempEntityTableName}.ID
               INNER JOIN {entityDbInit.TableKey} ON {entityDbInit.TableKey}.Guid={tempEntityTableName}.Guid";
			// The same Guid remap applied to FeatureID, limited to feature rows whose module name
			// matches this layer type's enum name. It must run before the FS_Features insert in
			// query3, which copies FeatureID as it stands.
			DALUtils.Inline.ExecuteNonQuery( trans, tempTableAttributes );

			var fileStoreImportTable  = "#IMP_" + tempTableName + "_FileStore";
			var photoStoreImportTable = "#IMP_" + tempTableName + "_PhotoStore";
			var featureImportTable    = "#IMP_" + tempTableName + "_Features";
			//Change the FSID for the photoes and layers, as well as import the files from the zip export
			var query3 = @"
               --Insert new Files for filestore, along with new Photos for PhotoStore
               DECLARE @oldID INT
               DECLARE @NewID INT
               DECLARE @HASH VARCHAR(40)
               DECLARE @FN VARCHAR(255)
               DECLARE @AddDate smalldatetime
               DECLARE @RSUser varchar(25)
               DECLARE @User varchar(50)
               DECLARE @Comment varchar(max)
               DECLARE FileCursor CURSOR
                  FOR SELECT [ID], [Hash], [OriginalFileName], [AddedByRSUser], [AddedByUser], [Comment]  FROM " + fileStoreImportTable + $@"
               OPEN FileCursor
               FETCH NEXT
               FROM FileCursor INTO @oldID, @HASH, @FN, @RSUser, @User, @Comment
               WHILE @@FETCH_STATUS = 0
               BEGIN
                  IF NOT EXISTS(SELECT [Hash] FROM FS_FileStore WHERE [Hash] LIKE @Hash)
                  BEGIN
                     INSERT INTO FS_FileStore ([AddedByRSUser], [AddedByUser], [OriginalFilename], [Hash], [File], [Comment])
                     VALUES ( @RSUser, @User, @FN, @Hash, 1, @Comment);
                     SELECT @NewID = SCOPE_IDENTITY();

                     IF EXISTS(SELECT [FSID] FROM " + photoStoreImportTable + @" WHERE " + photoStoreImportTable + @".FSID = @oldID)
                     BEGIN
                        INSERT INTO PS_PhotoStore ([FSID], [AlbumID], [DateTaken], [QueryDateTaken], [Latitude], [Longitude], [Thumbnail]) 
                        SELECT DISTINCT @NewID, photo.[AlbumID], photo.[DateTaken], photo.[QueryDateTaken], photo.[Latitude], photo.[Longitude], photo.[Thumbnail]
                        FROM " + photoStoreImportTable + @" photo
                        WHERE photo.FSID = @oldID
                     END

                  END

                  SELECT @NewID = ID FROM FS_FileStore WHERE [Hash] LIKE @Hash

                  UPDATE " + featureImportTable + @" SET " + featureImportTable + @".FSID = (@NewID) FROM " + featureImportTable + $@" features
                     INNER JOIN zlk_Modules ON zlk_Modules.ID = features.ModuleID AND zlk_Modules.Name LIKE '{dbSet.RoadsoftLayerType.EnumName}'
                  WHERE features.FSID = @oldID

                  FETCH NEXT
                  FROM FileCursor INTO @oldID, @HASH, @FN, @RSUser, @User, @Comment
               END
               CLOSE FileCursor
               DEALLOCATE FileCursor

               INSERT INTO FS_Features (FSID, ModuleID, FeatureID)
               SELECT i.FSID, i.ModuleID, i.FeatureID FROM " + featureImportTable + @" i
                  LEFT JOIN FS_Features f on i.FSID=f.fsid and i.ModuleID=f.ModuleID and i.FeatureID=f.FeatureID
               WHERE f.FSID Is Null

               DELETE files FROM FS_FileStore files
                  LEFT OUTER JOIN FS_Features feat ON files.ID = feat.FSID
               WHERE feat.FSID IS NULL";

			// The cursor walks the imported files one at a time. A hash not yet in FS_FileStore
			// gets a new file row, and the photo rows of the old ID are copied to the new ID. A
			// hash already present reuses the existing row and copies no photos. Either way, the
			// FS_FileStore ID found by hash replaces the old FSID in this module's feature rows.
			// Missing FS_Features links are then inserted, and any FS_FileStore row, imported or
			// not, that no feature links to is deleted.
			DALUtils.Inline.ExecuteNonQuery( trans, query3 );

			// FEA temp table for the layer's shapes; its ID column still holds exported entity IDs
			// until query4 runs.
			var impLayerOrg = MakeTempImportTempTableName( module.TatukLayerName + "_FEA" );

			var query4 = "UPDATE " + impLayerOrg + @" 
                                 SET " + impLayerOrg + ".ID=" + entityDbInit.TableKey + @".ID 
                                 FROM " + impLayerOrg + @"
                                 INNER JOIN " + tempEntityTableName + " ON " + impLayerOrg + ".ID=" + tempEntityTableName + @".ID 
                                 INNER JOIN " + entityDbInit.TableKey + " ON " + entityDbInit.TableKey + ".Guid=" + tempEntityTableName + ".Guid";
			// Rewrites the FEA temp IDs to live entity IDs through the same ID-then-Guid join. The
			// FEA insert in checkForDupes depends on this.
			DALUtils.Inline.ExecuteNonQuery( trans, query4 );

			// The reference merge below runs only when the point-reference temp table exists,
			// whichever reference set was chosen above.
			if ( SharedUtils.TempTableExists( trans, "[#IMP_Network.PointReference]" ) )
			{
				// Adds SegmentAlias to the temp table when the export lacked it, so a MERGE that
				// names that column can read it.
				if ( !SharedUtils.TempTableColumnsExists( trans, "[#IMP_Network.PointReference]", "SegmentAlias" ) )
				{
					DALUtils.Inline.ExecuteNonQuery( trans,
					                                 "ALTER TABLE [#IMP_Network.PointReference] ADD SegmentAlias varchar(255)",
					                                 Array.Empty<object>() );
				}

				// n builds the MERGE UPDATE SET list, m the VALUES list and k the INSERT column
				// list. m and k start with the three fixed columns so that inserted rows keep the
				// remapped AssetID and the layer type.
				var n = "";
				var m = " import_data.[AssetID],\n import_data.[LayerTypeID],\n import_data.[NetworkID],\n";
				var k = "AssetID, LayerTypeID, NetworkID, ";

				foreach ( var prop in dbSet_dep.EntityInitializer.ColumnAttributes )
				{
					var colAttr = prop.Value;
					// Skips any column named like the main entity's key, and the two join columns,
					// which the MERGE matches on rather than updates.
					if ( colAttr.Name != entityDbInit.KeyPair.Key.Name &&
					     colAttr.Name != "AssetID" && colAttr.Name != "LayerTypeID" )
					{
						n += "      DB_data.[" + colAttr.Name + "] = import_data.[" + colAttr.Name + "],\n";
						m += "      import_data.[" + colAttr.Name + "],\n";
						k += colAttr.Name + ", ";
					}
				}

				// Trim strips the separators left by the loop from both ends. Example: "...
				// import_data.[X],\n" becomes "... import_data.[X]", and k "AssetID, LayerTypeID,
				// NetworkID, X, " becomes "AssetID, LayerTypeID, NetworkID, X".
				n = n.Trim( new[] { ',', '\n' } );
				m = m.Trim( new[] { ',', '\n' } );
				k = k.Trim( new[] { ',', ' ' } );


				var tableToSearch = dbSet_dep.EntityInitializer.TableKey;
				// Matches on AssetID plus LayerTypeID for this module only. Matched live rows are
				// overwritten and new ones are inserted, while live references not in the import
				// are left untouched.
				var query5 = $@"MERGE {tableToSearch} as DB_data
                  USING {depTempTableName} as import_data
                  ON import_data.AssetID=DB_data.AssetID AND import_data.LayerTypeID=DB_data.LayerTypeID AND import_data.LayerTypeID={module.ID}
                  WHEN MATCHED THEN
                     UPDATE SET 
                  {n}
                  WHEN NOT MATCHED AND import_data.LayerTypeID={module.ID} THEN 
                     INSERT ({k}) VALUES({m});";

				DALUtils.Inline.ExecuteNonQuery( trans, query5 );
				// Records the reference set as imported, so the dependent loop does not merge it
				// again through ImportEntityInitializer.
				var testInit = (EntityDBInitializer)dbSet_dep.EntityInitializer;
				entityInitializerOrder.Add( testInit );
			}

			//Import the Custom Fields table, this one will not have the SegmentAlias as it is not created and populated in the SHP file, only imported right now.
			if ( entityDbInit.CustomFieldsInitializer != null && entityDbInit.Table.IncludeCustomFieldsTable )
			{
				// Runs only when the entity has a custom-fields initializer and its table is
				// flagged to include one.
				ImportCustomFields( entityDbInit, dbSet, trans, availableCustomColumns, dbSetsToRefresh );
			}

			if ( entityDbInit.SettingsInitializer != null )
			{
				// Settings rows are matched to live rows by Guid, like the main table.
				MergeImportTable( trans, (EntityDBInitializer)entityDbInit.SettingsInitializer, "Guid", false );
			}
			//Create Tatuk FEA, GEO, and ATT tables if they don't exist
			CreateTatukTablesIfAbsent( trans, module );
			//Add new ID and IsDuplicate to temp table
			DALUtils.Inline.ExecuteNonQuery( trans,
			                                 "ALTER TABLE " + impLayerOrg + " ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;",
			                                 Array.Empty<object>() );
			var geoTableName  = MakeTempImportTempTableName( module.TatukLayerName + "_GEO" );
			// Live shape tables sit in the RSUser schema, while geoTableName and impLayerOrg are
			// the imported copies.
			var dataTableFEA  = "RSUser.[" + module.TatukLayerName + "_FEA]";
			var dataTableGEO  = "RSUser.[" + module.TatukLayerName + "_GEO]";
			// NewID starts equal to UID, and a row is a duplicate when its UID already exists in
			// the live FEA table. The next free UID is one above the larger of the live and
			// imported maxima. Example: live max 50, imported UIDs 10, 11 and 60 with 10 and 11
			// taken, so nextID is 61; 10 becomes 61 and 11 becomes 62. GEO rows are re-keyed
			// before the FEA UID is overwritten, because that join still needs the old UID. FEA
			// rows are inserted only for entities without one, and GEO rows only where the UID has
			// no live geometry.
			var checkForDupes = $@"--Find Duplicate UIDs in {module.TatukLayerName}

         UPDATE {impLayerOrg} SET NewID = UID, IsDuplicate = 0;

         UPDATE {impLayerOrg}
         SET {impLayerOrg}.IsDuplicate = 1 FROM {impLayerOrg}
            INNER JOIN {dataTableFEA} ON {impLayerOrg}.UID = {dataTableFEA}.UID

         DECLARE @ID1 INT;
         DECLARE @nextID INT;
         SET @ID1 = (SELECT COALESCE(MAX(UID), 0) As maxID from {dataTableFEA});
         SET @nextID = (SELECT COALESCE(MAX(UID), 0) As maxID from {impLayerOrg});

         if @ID1 > @nextID
         BEGIN
            SET @nextID = @ID1
         END
         SET @nextID = @nextID + 1

         DECLARE @newID Int;
         DECLARE shapeCursor CURSOR
         LOCAL  STATIC READ_ONLY
                       FOR SELECT NewID FROM {impLayerOrg}
                           WHERE IsDuplicate = 1;

         OPEN shapeCursor
                   FETCH NEXT
                   FROM shapeCursor INTO @newID
                   WHILE @@FETCH_STATUS = 0
                   BEGIN

                        UPDATE {impLayerOrg}
                        SET NewID = @nextID FROM {impLayerOrg}
                        WHERE NewID = @newID
                                      FETCH NEXT
                                      FROM shapeCursor INTO @newID
                        SET @nextID = @nextID + 1
                   END

         CLOSE shapeCursor
         DEALLOCATE shapeCursor

         UPDATE {geoTableName}
         SET {geoTableName}.UID = {impLayerOrg}.NewID FROM {geoTableName}
            INNER JOIN {impLayerOrg}
            ON {geoTableName}.UID ={impLayerOrg}.UID
         WHERE {impLayerOrg}.IsDuplicate = 1

         UPDATE {impLayerOrg}
         SET {impLayerOrg}.UID = {impLayerOrg}.NewID FROM {impLayerOrg}
         WHERE {impLayerOrg}.IsDuplicate = 1

         -- Add the new and adjusted shapes
         INSERT INTO {dataTableFEA} (UID, ID)
         SELECT {impLayerOrg}.UID, {entityDbInit.TableKey}.ID
         FROM {impLayerOrg}
            INNER JOIN {tempEntityTableName} ON {tempEntityTableName}.ID = {impLayerOrg}.ID
            INNER JOIN {entityDbInit.TableKey} ON CAST({tempEntityTableName}.Guid AS VARCHAR(36))={entityDbInit.TableKey}.Guid
            LEFT JOIN {dataTableFEA} ON {dataTableFEA}.ID = {entityDbInit.TableKey}.ID
         WHERE {dataTableFEA}.ID IS NULL 

         INSERT INTO {dataTableGEO} (UID, XMIN, XMAX, YMIN, YMAX, SHAPETYPE, GEOMETRY)
         SELECT {geoTableName}.UID,{geoTableName}.XMIN,{geoTableName}.XMAX,{geoTableName}.YMIN,{geoTableName}.YMAX,{geoTableName}.SHAPETYPE,{geoTableName}.GEOMETRY
         FROM {geoTableName}
            INNER JOIN {impLayerOrg} ON {geoTableName}.UID = {impLayerOrg}.UID
            INNER JOIN {tempEntityTableName} ON {tempEntityTableName}.ID = {impLayerOrg}.ID
            INNER JOIN {entityDbInit.TableKey} ON CAST({tempEntityTableName}.Guid AS VARCHAR(36))={entityDbInit.TableKey}.Guid
            INNER JOIN {dataTableFEA} ON {dataTableFEA}.ID = {entityDbInit.TableKey}.ID
            LEFT JOIN {dataTableGEO} ON {dataTableFEA}.UID = {dataTableGEO}.UID
         WHERE {dataTableGEO}.UID IS NULL ";

			DALUtils.Inline.ExecuteNonQuery( trans, checkForDupes );
			// Holds resolvers whose foreign table carries host columns; those sets are deferred
			// until their relationship column can be remapped.
			var mergedRels = new List<IRelationshipResolver>();
			// Walks dependents in reverse of the order BuildDependentEntityInitializerList
			// returned. A set tied by host columns is deferred, and any other set not yet imported
			// is imported at once.
			foreach ( var kv in initializers.Reverse() )
			{
				var initializer = (EntityDBInitializer)kv.Key;
				var set         = kv.Value;
				var resolver    = resolvers.FirstOrDefault( rl => rl.RelData.ForeignInitializer == initializer && rl.RelData.HasHostColumnsInForeignTable );
				if ( resolver != null )
				{
					mergedRels.Add( resolver );
				}
				else if ( !entityInitializerOrder.Contains( initializer ) )
				{
					entityInitializerOrder.Add( initializer );
					ImportEntityInitializer( trans, initializer, set, availableCustomColumns, dbSetsToRefresh, false );
				}
			}

			// ToList takes a copy, so removing from mergedRels inside the loop does not disturb
			// the enumeration.
			foreach ( var res in mergedRels.Where( rl => rl.RelData.HasHostColumnsInForeignTable ).ToList() )
			{
				mergedRels.Remove( res );

				var initializer = (EntityDBInitializer)res.ForeignInitializer;
				var set         = initializers[initializer];
				if ( !entityInitializerOrder.Contains( initializer ) )
				{
					var hostInitializer = (EntityDBInitializer)res.InputData.HostInitializer;
					var bothTableKey    = hostInitializer.TableKey;
					var hostTempTable   = MakeTempImportTempTableName( hostInitializer.Table );
					var hostTempTableCF = MakeTempImportTempTableName( hostInitializer.CustomFieldsInitializer.Table );
					var tempTableName2  = MakeTempImportTempTableName( initializer.Table );
					// Rewrites only the first relationship column. It swaps the host's temp-table
					// ID for the ID of the host custom-fields temp row with the same Guid.
					// Example: value 17 matches host temp row 17 with Guid G, and the
					// custom-fields temp row with Guid G has ID 5, so the column becomes 5.
					var query = "UPDATE " + tempTableName2 + @" 
                        SET " + tempTableName2 + "." + res.RelData.RelationshipColumns.First().Name + "=" + hostTempTableCF + ".ID " +
					            "FROM "   + tempTableName2 + @"
                        INNER JOIN " + hostTempTable + " ON " + tempTableName2 + "." + res.RelData.RelationshipColumns.First().Name + "=" + hostTempTable + ".ID " +
					            "INNER JOIN " + hostTempTableCF + " ON " + hostTempTable + ".Guid=" + hostTempTableCF + ".Guid";
					DALUtils.Inline.ExecuteNonQuery( trans, query );
					entityInitializerOrder.Add( initializer );
					ImportEntityInitializer( trans, initializer, set, availableCustomColumns, dbSetsToRefresh, false );
				}
			}

			//Import the Junction Tables
			var importedTables = new List<JunctionTableDefinition>();
			// The main entity's junction tables are imported first, then those of each dependent,
			// in the same reverse order used above.
			foreach ( var rel in entityDbInit.RelationshipResolvers )
			{
				if ( rel.RelData.HasJunctionTable )
				{
					ImportMergeForeignRelationshipJunctionTables( trans, rel );
					importedTables.Add( rel.RelData.JunctionTable );
				}
			}

			foreach ( var rel in from kv in initializers.Reverse()
			                     from rel in kv.Key.RelationshipResolvers
			                     where rel.RelData.HasJunctionTable
			                     select rel )
			{
				ImportMergeForeignRelationshipJunctionTables( trans, rel );
				importedTables.Add( rel.RelData.JunctionTable );
			}

			// Registers the layer only when the view manager's entity-mirror list lacks this
			// module. Style values come from the imported zlkMAP_LayerDefaults temp table when it
			// exists, and from the shape layer's defaults otherwise.
			if ( !viewManager.EntityMirrorMapLayerList.Contains( module ) )
			{
				// Single quotes are doubled because the name is spliced into a SQL literal; a null
				// name yields an empty literal.
				var moduleName = module.Name?.Replace( "'", "''" );
				using ( var command = trans.CreateCommand() )
				{
					command.CommandText =
						$@"IF OBJECT_ID('tempdb..[#IMP_dbo.zlkMAP_LayerDefaults]') IS NOT NULL
                                                   SELECT * 
                                                      FROM [#IMP_dbo.zlkMAP_LayerDefaults] 
                                                      WHERE [ID] = {module.LayerID}
                                               ELSE
                                                   SELECT {module.ID} as [ID], '{moduleName}' as [Name], '{moduleName}' as [DescriptiveName], {dbSet.ShapeLayer.LayerDefaults.Color} as [Color], 
                                                          {dbSet.ShapeLayer.LayerDefaults.Pattern} as [Pattern], {dbSet.ShapeLayer.LayerDefaults.Style} as [Style], 
                                                          {dbSet.ShapeLayer.LayerDefaults.Width} as [Width], {dbSet.ShapeLayer.LayerDefaults.OutlineColor} as [OutlineColor], 
                                                          {dbSet.ShapeLayer.LayerDefaults.OutlinePattern} as [OutlinePattern], {dbSet.ShapeLayer.LayerDefaults.OutlineStyle} as [OutlineStyle], 
                                                          {dbSet.ShapeLayer.LayerDefaults.OutlineWidth} as [OutlineWidth], {dbSet.ShapeLayer.LayerDefaults.Transparency} as [Transparency], 
                                                          {dbSet.ShapeLayer.LayerDefaults.SortOrder} as [SortOrder]";
					command.CommandType = CommandType.Text;
					// Rows[0] expects at least one row. With the temp table present, there must be
					// a row whose ID equals module.LayerID.
					using ( var temp = DALUtils.Inline.GetDataTable( command, command.CommandText ) )
					{
						var dName   = temp.Rows[0]["DescriptiveName"].ToString();
						// The descriptive name goes quote-doubled into inline SQL, but raw into
						// the stored-procedure parameters.
						var sqlName = dName.Replace( "'", "''" );
						//override userIcon with imported value
						DALUtils.Inline.ExecuteNonQuery( trans,
						                                 $@"IF OBJECT_ID('tempdb..[#IMP_dbo.zlkMAP_LayerDefaults]') IS NOT NULL
                                                               UPDATE [dbo].[zlk_Modules]
                                                                  SET [UserIcon] = (SELECT [UserIcon] FROM [#IMP_dbo.zlk_Modules] WHERE [ID] = {module.ID}), [DescriptiveName] = '{sqlName}'
                                                                  WHERE [ID] = {module.ID}
                                                            ELSE 
                                                               UPDATE [dbo].[zlk_Modules]
                                                                  SET [DescriptiveName] = '{sqlName}'
                                                                  WHERE [ID] = {module.ID}" );

						// Adds the layer with the resolved style to view 1; VIEW_Layers gets its
						// matching row just below.
						DALUtils.Procs.ExecuteNonQuery( trans,
						                                "CreateCustomLayer",
						                                "@ViewID",          1,
						                                "@LayerType",       module.ID,
						                                "@DisplayName",     dName,
						                                "@Color",           temp.Rows[0]["Color"],
						                                "@Pattern",         temp.Rows[0]["Pattern"],
						                                "@Style",           temp.Rows[0]["Style"],
						                                "@Width",           temp.Rows[0]["Width"],
						                                "@OutlineColor",    temp.Rows[0]["OutlineColor"],
						                                "@OutlinePattern",  temp.Rows[0]["OutlinePattern"],
						                                "@OutlineStyle",    temp.Rows[0]["OutlineStyle"],
						                                "@OutlineWidth",    temp.Rows[0]["OutlineWidth"],
						                                "@Transparency",    temp.Rows[0]["Transparency"] );

						// The new layer is placed at order 0 with saved visibility on and an empty
						// group.
						DALUtils.Inline.ExecuteNonQuery( trans,
						                                 $@"INSERT INTO [dbo].[VIEW_Layers] ([ViewID], [LayerType], [LayerOrder], [DisplayName], [Group], [SavedVisibility])
                                                                           VALUES (1, {module.LayerID}, 0, '{sqlName}', '', 1)" );

						//now for all users with a saved view
						using ( var userView = DALUtils.Procs.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, "USER_ListUsers", "@ID", 1 ) )
						{
							// The user list and each user's views are read through the global
							// connection info, not through trans, while the layer inserts run in
							// trans.
							foreach ( DataRow user in userView.Rows )
							{
								using ( var dt1 = DALUtils.Procs.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, "VIEW_ListViewInfos", "@UserID", user["ID"] ) )
								{
									// Users with no saved view are skipped; otherwise the layer is
									// added to only the first view returned for that user.
									if ( dt1 != null && dt1.Rows.Count > 0 )
									{
										DALUtils.Procs.ExecuteNonQuery( trans,
										                                "CreateCustomLayer",
										                                "@ViewID",         dt1.Rows[0]["ID"],
										                                "@LayerType",      module.ID,
										                                "@DisplayName",    dName,
										                                "@Color",          temp.Rows[0]["Color"],
										                                "@Pattern",        temp.Rows[0]["Pattern"],
										                                "@Style",          temp.Rows[0]["Style"],
										                                "@Width",          temp.Rows[0]["Width"],
										                                "@OutlineColor",   temp.Rows[0]["OutlineColor"],
										                                "@OutlinePattern", temp.Rows[0]["OutlinePattern"],
										                                "@OutlineStyle",   temp.Rows[0]["OutlineStyle"],
										                                "@OutlineWidth",   temp.Rows[0]["OutlineWidth"],
										                                "@Transparency",   temp.Rows[0]["Transparency"] );
										// Mirrors the view-1 insert for this user's first view,
										// using the same name and layer ID.
										DALUtils.Inline.ExecuteNonQuery( trans,
										                                 $@"INSERT INTO [dbo].[VIEW_Layers] ([ViewID], [LayerType], [LayerOrder], [DisplayName], [Group], [SavedVisibility])
                                                                           VALUES ({dt1.Rows[0]["ID"]}, {module.LayerID}, 0, '{sqlName}', '', 1)" );
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
