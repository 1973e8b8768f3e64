/*
 * Prepares imported asset data that sits in #IMP_ local temp tables, then hands each asset type to
 * its IMPORT_ stored procedure, all on the caller's SqlTransaction so the session's temp tables
 * stay visible. Culvert, driveway and guardrail imports first align the custom-field schema, then
 * fill the lookup tables and add NewID/IsDuplicate tracking columns. Interchange and intersection
 * imports instead backfill or convert columns on the staged rows. When there are no document
 * attachments, each import empties its photo, file and feature staging tables before the procedure
 * runs. ImportFileStoreData is separate: it loads staged file bytes into FS_FileStore rows that
 * still hold a placeholder value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Runtime.Remoting;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
	public static partial class ImportExportUtils
	{
		// Culvert imports: CustomFieldsNonEntityMirror, ZLK Layers, Shared ZLK Layers, Feature, FileStore, PhotoStore, DVP, Activities, Workorder, FeaWO
		private static void ImportCulvertData(SqlTransaction trans, out List<ICustomFieldHelper> dbSetsToRefresh, bool hasDocAttachments)
		{
			// Loads the add-on type by assembly and type name through reflection.
			// Activator.CreateInstance throws if that assembly or type cannot be found, so the
			// import stops before any temp table is changed.
			ObjectHandle handle = Activator.CreateInstance(AppDomain.CurrentDomain, "VELVATEC.Roadsoft.Culvert.OM.PCL", "VELVATEC.Roadsoft.Culvert.OM.PCL.CulvertCustomFieldsAddOn");
			ImportCustomFieldsNonEntityMirror("CulvertCustomFields", handle, trans, out dbSetsToRefresh);
			// Fills the culvert lookup tables under the #IMP_ prefix before the code-clamping step
			// below, because that step compares the staged codes against the zlk tables.
			ImportZLK.PopulateCulvertZLK(trans, "#IMP_", false);
			// These columns are nullable and no WITH VALUES is given, so rows already staged get
			// NULL and only rows inserted later get 0. Only #IMP_Culvert gains OldID. Running this
			// twice in one session fails because the columns already exist.
			string query = "ALTER TABLE #IMP_Culvert ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n" +
			               "ALTER TABLE #IMP_CULV_Water ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0; \r\n" +
			               "ALTER TABLE #IMP_CULV_Maint ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n" +
			               "ALTER TABLE #IMP_CULV_Ratings ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n" +
			               "ALTER TABLE #IMP_CULV_WorkOrder ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n" +
			               "ALTER TABLE #IMP_CULV_WOCulv ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n" +
			               "ALTER TABLE #IMP_TTK_Culvert_FEA ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n" +
			               "ALTER TABLE #IMP_CULV_StreamCrossingSurvey ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n" +
			               "ALTER TABLE #IMP_CULV_Inspection ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;";
			DAL.Inline.ExecuteNonQuery(trans, query);
			// Any code missing from its lookup table becomes 0. NOT IN on a NULL gives unknown, so
			// the isnull(...,99)=99 test is what catches NULLs in the CULV_Maint and WOCulv
			// updates. For example, a Maint row with Activity NULL becomes 99 in the test and is
			// set to 0. A #IMP_CULVERT row with NULL SMActivity is not changed.
			query = @"update #IMP_CULVERT SET SMActivity=0 where SMActivity not in(select code from zlkCULV_Activity);
update #IMP_CULVERT SET Shape=0 where Shape not in(select code from zlkCULV_Shape);
update #IMP_CULV_Maint SET Activity=0 where Activity not in(select code from zlkCULV_Activity) or isnull(Activity,99) = 99;
update #IMP_CULV_Maint SET ActType=0 where ActType not in(select code from zlkCULV_ActivityType) or isnull(ActType,99) = 99;
update #IMP_CULV_Maint SET Authorizat=0 where Authorizat not in(select code from zlkCULV_WorkAuthorization) or isnull(Authorizat,99) = 99;
update #IMP_CULV_WOCulv SET Activity=0 where Activity not in(select code from zlkCULV_Activity) or isnull(Activity,99) = 99;";
			DAL.Inline.ExecuteNonQuery(trans, query, 300);
			if (!hasDocAttachments)
			{
				// Emptying these tables means the procedure finds no photos, files or features to
				// copy. The stream-crossing photo table is emptied here as well.
				query = @"TRUNCATE TABLE #IMP_CULV_PhotoStore;
TRUNCATE TABLE #IMP_CULV_FileStore;
TRUNCATE TABLE #IMP_CULV_Features;
TRUNCATE TABLE #IMP_CULV_StreamCrossingPhotoStore;";
				DAL.Inline.ExecuteNonQuery(trans, query, 300);
			}
			// Runs last, once the temp tables have their extra columns and clamped codes.
			DAL.Procs.ExecuteNonQuery(trans, "IMPORT_CulvertData", 300);
		}

		/// <summary>
		/// Aligns custom-column schema in both directions. Import columns that the current database
		/// lacks are added through the set's CustomFieldHelper. Current columns that the import
		/// lacks are added to #IMP_{table} so the two column lists line up. The helper goes into
		/// dbSetsToRefresh so the caller can refresh it after the changes.
		/// </summary>
		private static void ImportCustomFieldsNonEntityMirror(string customFieldsTableName, ObjectHandle handle, SqlTransaction trans, out List<ICustomFieldHelper> dbSetsToRefresh)
		{
			// Assigned before the unwrap, so the out list exists before any later step runs.
			dbSetsToRefresh = new List<ICustomFieldHelper>();

			// crazy way to create an instance from another program

			IDatabaseEntity customFieldsPCSEntity = (IDatabaseEntity) handle.Unwrap();
			// set this to something so we know not to error out on no schema changes.
			IDBSet set = customFieldsPCSEntity.DBSet;
			// The entity is disposed right after its DBSet is read. Only that set and its
			// CustomFieldHelper are used from here on.
			customFieldsPCSEntity.Dispose();
			dbSetsToRefresh.Add(set.CustomFieldHelper);

			// This loads/updates all custom fields in our current DB
			IEnumerable<CustomColumn> currentCustomFields = CustomFieldHelperBase.CustomFields.CustomColumns.Retrieve();

			// Retrieve all the import database columns
			const string get_custom_fields_command = @"SELECT * FROM [#IMP_CustomFields.CustomColumn]
                           WHERE [Table] = @Table
                              AND [Schema] = 'dbo'";
			// Reads only the import-side definitions for this one table in the dbo schema, passing
			// the table name as the @Table parameter.
			DataTable custom_columns = DAL.Inline.GetDataTable(trans, get_custom_fields_command, "@Table", customFieldsTableName);
			// Materialised here for the Any lookups in the second loop. The first loop parses the
			// rows a second time.
			List<CustomColumn> importCustomFields =
				custom_columns.Rows.Cast<DataRow>().Select(col => ParseCustomFieldDef(col)).ToList();

			//look through import custom fields, compare to current ones
			//if any do not match - we need to add a custom column, make this import table match
			foreach (CustomColumn incCol in custom_columns.Rows.Cast<DataRow>().Select(col => ParseCustomFieldDef(col)))
			{
				//if current list does not contain the column (by name), we need to add
				if (!currentCustomFields.Where(oldCol => incCol.Name == oldCol.Name && incCol.Table == oldCol.Table && incCol.Schema == oldCol.Schema).Any())
				{
					// A match needs Name, Table and Schema to agree. The same name in another
					// table therefore still counts as missing and gets added.
					set.CustomFieldHelper.AddCustomField(incCol, true);
				}
			}

			//get all current custom fields
			foreach (CustomColumn currColumn in currentCustomFields)
			{
				// compare current ones to the import list, 
				// if anything is different we need to add it to the import table
				bool anyEqual = importCustomFields.Any(impCc => impCc.Name == currColumn.Name &&
				                                                impCc.CustomType.Guid == currColumn.CustomType.Guid);
				// Here a match needs Name and CustomType.Guid, not Table, and only columns of this
				// table are added. For example, a current GrailCustomFields column whose name is
				// absent from the import list is added to #IMP_GrailCustomFields.
				if (!anyEqual && currColumn.Table == customFieldsTableName)
				{
					string colDef = TsqlLanguageService.Current.CreateColumnDefinition(currColumn.Attribute, null);
					// The DefaultValue is placed into the DEFAULT (...) clause as raw text, so it
					// must already be a valid T-SQL expression.
					string import_command = string.Format("ALTER TABLE #IMP_{0} ADD {1} DEFAULT ({2}) ", customFieldsTableName, colDef, currColumn.CustomType.DefaultValue);

					DAL.Inline.ExecuteNonQuery(trans, import_command);
				}
			}
		}

		// Driveway imports: CustomFieldsNonEntityMirror, ZLK Layers, Feature, Dvp, Photostore, Filestore
		private static void ImportDrivewayData(SqlTransaction trans, out List<ICustomFieldHelper> dbSetsToRefresh, bool hasDocAttachments)
		{
			// Same pattern as the culvert import, but with a different assembly. No lookup-code
			// clamping follows for driveways.
			ObjectHandle handle = Activator.CreateInstance(AppDomain.CurrentDomain, "VELVATEC.Roadsoft.Driveway.OM", "VELVATEC.Roadsoft.Driveway.OM.DrivewayCustomFieldsAddOn");
			ImportCustomFieldsNonEntityMirror("DrivewayCustomFields", handle, trans, out dbSetsToRefresh);
			ImportZLK.PopulateDrivewayZLK(trans, "#IMP_", "");
			// As in the culvert import, these nullable columns start as NULL for rows already in
			// the table.
			string query = "ALTER TABLE #IMP_Driveway ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  " +
			               "ALTER TABLE #IMP_TTK_Driveway_FEA ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0 ";
			DAL.Inline.ExecuteNonQuery(trans, query);
			if (!hasDocAttachments)
			{
				query =
					"TRUNCATE TABLE #IMP_Driveway_PhotoStore; TRUNCATE TABLE #IMP_Driveway_FileStore; TRUNCATE TABLE #IMP_Driveway_Features;";
				DAL.Inline.ExecuteNonQuery(trans, query, 300);
			}
			// Called after the tracking columns exist and any document staging tables have been
			// emptied.
			DAL.Procs.ExecuteNonQuery(trans, "IMPORT_DrivewayData", 300);
		}

		/// <summary>
		/// Touches only FS_FileStore rows whose File column still equals the literal in the query.
		/// Each one is updated from a file named after its Hash. For example, stagingPath C:\stage,
		/// directory Docs and hash abc give C:\stage\Docs\abc.FSF. If directory is a rooted path,
		/// Path.Combine drops stagingPath.
		/// </summary>
		private static void ImportFileStoreData(SqlTransaction trans, string stagingPath, string directory)
		{
			const string command = @"SELECT FS_FileStore.[ID], FS_FileStore.[Hash], FS_FileStore.OriginalFilename FROM FS_FileStore
                     WHERE FS_FileStore.[File] = 0x00000001 ";
			DataTable dt = DAL.Inline.GetDataTable(trans, command);
			foreach (DataRow dr in dt.Rows)
			{
				int id = (int) dr["ID"];
				string hash = dr["Hash"].ToSafeString();

				string documentFilePath = Path.Combine(stagingPath, directory, hash + ".FSF");
				// Rows with no matching file keep their placeholder value. No error is raised.
				if (File.Exists(documentFilePath))
				{
					// The whole file is read into memory, and each row gets its own UPDATE.
					byte[] fileData = File.ReadAllBytes(documentFilePath);

					DAL.Inline.ExecuteNonQuery(trans, "UPDATE FS_FileStore SET [File]=@File FROM FS_FileStore WHERE ID=@ID", "@ID", id, "@File", fileData);
				}
			}
		}

		// Roadsoft 3.1 guardrail - generic overlay is manditory
		// Guardrail imports: CustomFieldsNonEntityMirror, ZLK Layers, Feature, Dvp, Photostore, Filestore, inspection, activity, workorder
		private static void ImportGuardrailData(SqlTransaction trans, out List<ICustomFieldHelper> dbSetsToRefresh, bool jurisdictionMatch, bool hasDocAttachments)
		{
			// Stays false unless the jurisdictions match and at least one staged generic reference
			// row equals an existing one on all four labels. A NULL label never satisfies the
			// INNER JOIN equality.
			bool overlayGeneric = false;
			if (jurisdictionMatch)
			{
				// The && short-circuits, so the count query only runs when the temp table exists.
				// Otherwise the SELECT would fail on a missing table.
				if (SharedUtils.TempTableExists(trans, "#IMP_GRAIL_GenericRef") && (int)DAL.Inline.GetScalar(trans, 
					    @"SELECT Count(*) As countOfRecs FROM #IMP_GRAIL_GenericRef tmp
                                                      INNER JOIN GRAIL_GenericRef gen ON tmp.LblGen1=gen.LblGen1 AND 
                                                      tmp.LblGen2=gen.LblGen2 AND 
                                                      tmp.LblGen3=gen.LblGen3 AND
                                                      tmp.LblGen4=gen.LblGen4") > 0)
				{
					overlayGeneric = true;
				}

				if (!SharedUtils.TempTableExists(trans, "#IMP_zlkGRAIL_Activity")) // this happens on duplicate imports, activity only 1 layer
				{
					// Creates the table empty, with Code, Description and Abbreviation. This
					// happens only on the jurisdiction-match path.
					string command = @"CREATE TABLE [#IMP_zlkGRAIL_Activity](
                     [Code] [tinyint] NOT NULL,
                     [Description] [varchar](50) NOT NULL,
                     [Abbreviation] [varchar](25) NOT NULL,
                  PRIMARY KEY CLUSTERED 
                  (
                     [Code] ASC
                  )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                  ) ON [PRIMARY]";
					DAL.Inline.ExecuteNonQuery(trans, command);
				}
			}

			ObjectHandle handle = Activator.CreateInstance(AppDomain.CurrentDomain, "VELVATEC.Roadsoft.Guardrail.OM", "VELVATEC.Roadsoft.Guardrail.OM.GuardrailCustomFieldsAddOn");
			ImportCustomFieldsNonEntityMirror("GrailCustomFields", handle, trans, out dbSetsToRefresh);
			// overlayGeneric controls both the lookup population and the procedure call at the
			// end, so the two always see the same choice.
			ImportZLK.PopulateGuardrailZLK(trans, "#IMP_", overlayGeneric);
			// Unlike the culvert import, OldID is added to the inspection, maintenance and
			// work-order tables as well as the main table.
			string query = "ALTER TABLE #IMP_Grail ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  " +
			               "ALTER TABLE #IMP_GRAIL_Inspection ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  " +
			               "ALTER TABLE #IMP_GRAIL_Maintenance ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  " +
			               "ALTER TABLE #IMP_GRAIL_WorkOrder ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  " +
			               "ALTER TABLE #IMP_TTK_Grail_FEA ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0 ";
			DAL.Inline.ExecuteNonQuery(trans, query);
			if (!hasDocAttachments)
			{
				query = @"TRUNCATE TABLE #IMP_GRAIL_PhotoStore;
TRUNCATE TABLE #IMP_GRAIL_FileStore;
TRUNCATE TABLE #IMP_GRAIL_Features;";
				DAL.Inline.ExecuteNonQuery(trans, query, 300);
			}

			// Passes the same overlay flag as @OverlayGeneric.
			DAL.Procs.ExecuteNonQuery(trans, "IMPORT_GuardrailData", 300, "@OverlayGeneric", overlayGeneric);
		}

		/// <summary>
		/// Has no custom-field or lookup step. It only backfills control-section data, adds
		/// tracking columns and runs the procedure.
		/// </summary>
		private static void ImportInterchangeData(SqlTransaction trans, bool hasDocAttachments)
		{
			string command;
			// The column check makes the backfill happen once per session, even if this method is
			// called again.
			if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_Interchange_Elements_Ramps", "ControlSection"))
			{
				// decimal(6, 3) holds values up to 999.999.
				command = @"ALTER TABLE #IMP_Interchange_Elements_Ramps ADD ControlSection Int NULL Default 0, CSBmp decimal(6, 3) NULL default 0, CSEmp decimal(6, 3) NULL default 0 ";
				DAL.Inline.ExecuteNonQuery(trans, command);

				// Copies the values from fw_fwsegmst through FWSegID. Ramps with no matching
				// segment keep NULL, because the new columns are nullable and no WITH VALUES is
				// given.
				command = @"UPDATE #IMP_Interchange_Elements_Ramps SET ControlSection = fw.ControlSection, CSBmp=fw.CSBmp, CSEmp=fw.CSEmp
               FROM #IMP_Interchange_Elements_Ramps  
                  INNER JOIN fw_fwsegmst fw on fw.ID=#IMP_Interchange_Elements_Ramps.FWSegID ";
				DAL.Inline.ExecuteNonQuery(trans, command);
			}

			if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_Interchange_Elements_Segments", "ControlSection"))
			{
				// Same backfill as for ramps, this time for segment rows.
				command = @"ALTER TABLE #IMP_Interchange_Elements_Segments ADD ControlSection Int NULL Default 0, CSBmp decimal(6, 3) NULL default 0, CSEmp decimal(6, 3) NULL default 0 ";
				DAL.Inline.ExecuteNonQuery(trans, command);

				command =
					@"UPDATE #IMP_Interchange_Elements_Segments SET ControlSection = fw.ControlSection, CSBmp=fw.CSBmp, CSEmp=fw.CSEmp
               FROM #IMP_Interchange_Elements_Segments  
                  INNER JOIN fw_fwsegmst fw on fw.ID=#IMP_Interchange_Elements_Segments.FWSegID ";
				DAL.Inline.ExecuteNonQuery(trans, command);
			}

			// Add dup columns for UI
			command =
				@"ALTER TABLE #IMP_Interchange_Elements_Ramps ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;
             ALTER TABLE #IMP_Interchange_Elements_Segments ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0 ";
			// Not guarded by a column check, so a second call in the same session fails on the
			// existing columns.
			DAL.Inline.ExecuteNonQuery(trans, command);
			if (!hasDocAttachments)
			{
				command = @"TRUNCATE TABLE #IMP_Interchange_PhotoStore;
TRUNCATE TABLE #IMP_Interchange_FileStore;
TRUNCATE TABLE #IMP_Interchange_Features;";
				DAL.Inline.ExecuteNonQuery(trans, command, 300);
			}
			DAL.Procs.ExecuteNonQuery(trans, "IMPORT_InterchangeData", 300);
		}

		private static void ImportIntersectionData(SqlTransaction trans, bool hasDocAttachments)
		{
			string command = string.Empty;

			// Temporary addition of new columns for UI to show difference B/W 4.2 and 5.0 if user wants
			if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_Intersection", "Geometry"))
			{
				// Because the columns are NOT NULL with DEFAULT (0), SQL Server fills existing
				// rows with 0. The legacy columns are renamed through tempdb.sys.sp_rename because
				// the table lives in tempdb. The Geometry check stops a rerun from renaming them
				// twice.
				command = @"ALTER TABLE #IMP_Intersection ADD Geometry tinyint NOT NULL DEFAULT (0);
ALTER TABLE #IMP_Intersection ADD TrafficControl tinyint NOT NULL DEFAULT (0);
ALTER TABLE #IMP_Intersection ADD RoundaboutID int NOT NULL DEFAULT (0);
EXEC tempdb.sys.sp_rename N'#IMP_Intersection.IntType', N'IntTypeLegacy', N'COLUMN'
EXEC tempdb.sys.sp_rename N'#IMP_Intersection.TrafCtrl', N'TrafCtrlLegacy', N'COLUMN'";
				DAL.Inline.ExecuteNonQuery(trans, command);

				// Update #IMP_Intersection.Geometry
				command = @"UPDATE #IMP_Intersection SET [Geometry]=1 WHERE IntTypeLegacy=2; -- 3-leg defaults to T-Intersection
UPDATE #IMP_Intersection SET [Geometry]=3 WHERE IntTypeLegacy=1; -- 4-leg defaults to Cross-Intersection (4 legs)
UPDATE #IMP_Intersection SET [Geometry]=4 WHERE IntTypeLegacy IN (3,4); -- 5/6-leg defaults to 5+ Legs
UPDATE #IMP_Intersection SET [Geometry]=5 WHERE RoundaboutID>0; -- Roundabouts

UPDATE #IMP_Intersection SET TrafficControl=1 WHERE TrafCtrlLegacy=1; -- Uncontrolled to No Control
UPDATE #IMP_Intersection SET TrafficControl=2 WHERE TrafCtrlLegacy=3; -- Stop Sign (Not All-way) to 2-Way Stop
UPDATE #IMP_Intersection SET TrafficControl=3 WHERE TrafCtrlLegacy=2; -- Stop Sign (All-way) to All-Way Stop
UPDATE #IMP_Intersection SET TrafficControl=4 WHERE TrafCtrlLegacy=4; -- Yield Sign to Yield Sign
UPDATE #IMP_Intersection SET TrafficControl=5 WHERE TrafCtrlLegacy=5; -- Traffic Signal to Signalized w/Ped";
				// Order matters, because the roundabout update runs last and overrides the
				// leg-based value. For example, IntTypeLegacy=1 with RoundaboutID=7 is set to 3
				// and then to 5. Legacy codes that are not listed leave the value at 0.
				// Traffic-control codes 2 and 3 swap places.
				DAL.Inline.ExecuteNonQuery(trans, command);
			}

			// updates INTERSECTION (map layer) and FW_INTERSECTION (route block) 
			// this is the only method where we will adjust these key attributes
			// update for record's PtID's in Import Table
			command = @"UPDATE INTERSECTION SET Intersection.Memo = ii.Memo, 
                                    Intersection.Name = ii.Name, 
                                    Intersection.IntTypeLegacy = ii.IntTypeLegacy, 
                                    Intersection.TrafCtrlLegacy = ii.TrafCtrlLegacy, 
                                    Intersection.Geometry = ii.Geometry, 
                                    Intersection.TrafficControl = ii.TrafficControl, 
                                    Intersection.RoundaboutID = ii.RoundaboutID, 
                                    Intersection.bMaintBy = ii.bMaintBy 
                  FROM Intersection 
                     INNER JOIN #IMP_Intersection ii ON Intersection.ID = ii.ID;

                  UPDATE FW_INTERSECTION SET FW_INTERSECTION.Name = ii.Name
                  FROM FW_INTERSECTION 
                     INNER JOIN #IMP_Intersection ii ON FW_INTERSECTION.PtID = ii.PtID";
			// Updates the live tables before the procedure runs. Intersection is matched on ID and
			// FW_INTERSECTION on PtID. Rows with no staged match are left as they are.
			DAL.Inline.ExecuteNonQuery(trans, command, 300);

			// Creates the traffic-control lookup table empty when it is missing, so it exists
			// before the lookup population step.
			if (!SharedUtils.TempTableExists(trans, "#IMP_zlkIntersection_TrafficControl"))
			{
				command = @"CREATE TABLE [#IMP_zlkIntersection_TrafficControl](
                     [Code] [tinyint] NOT NULL,
                     [Description] [varchar](50) NOT NULL,
                     [Abbreviation] [varchar](25) NOT NULL,
                  PRIMARY KEY CLUSTERED 
                  (
                     [Code] ASC
                  )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                  ) ON [PRIMARY]";
				DAL.Inline.ExecuteNonQuery(trans, command);
			}

			// Fills the intersection lookups under the #IMP_ prefix. No flag is passed here,
			// unlike the other assets.
			ImportZLK.PopulateIntersectionZLK(trans, "#IMP_");
			if (!hasDocAttachments)
			{
				command = @"TRUNCATE TABLE #IMP_Intersection_PhotoStore;
TRUNCATE TABLE #IMP_Intersection_FileStore;
TRUNCATE TABLE #IMP_Intersection_Features;";
				DAL.Inline.ExecuteNonQuery(trans, command, 300);	// timeout w/Daily_Dvp in #IMP_Intersection_Features		
			}
			// Schema-qualified, unlike the other procedure calls. It runs after the live-table
			// updates above.
			DAL.Procs.ExecuteNonQuery(trans, "dbo.IMPORT_IntersectionData", 300);
		}
	}
}
