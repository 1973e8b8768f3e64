/*
 * Runs the domain-specific parts of a data import for road, sidewalk, sign, traffic count, traffic
 * signal and URCI sample data. Each part works on the caller's SQL transaction against staging
 * temp tables with the "#IMP_" prefix. Most import methods first load the incoming custom-field
 * definitions and lookup (ZLK) data. They then add OldID, NewID and IsDuplicate bookkeeping
 * columns to the staging tables, empty the photo, file and feature staging tables when the file
 * has no document attachments, and call a stored procedure that merges the staged rows. The ALTER
 * statements add the bookkeeping columns without checking for them, so each method expects to run
 * once per set of staging tables. The utility methods check an export's versions, turn
 * custom-column rows into CustomColumn objects, extract the archive to a temp directory, and add
 * missing tables and columns to bridge staging data from older exports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using ICSharpCode.SharpZipLib.Zip;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
public static partial class ImportExportUtils
{

    #region Certain Imports



    /// <summary>
    /// Stages road data and merges it through dbo.IMPORT_RoadData. #IMP_ROAD_IBR is created empty
    /// when the import did not supply it, so the table exists before the procedure runs.
    /// </summary>
    private static void ImportRoadData(SqlTransaction trans, bool jurisdictionMatch, bool hasDocAttachments)
    {
        if (!SharedUtils.TempTableExists(trans, "#IMP_ROAD_IBR"))
        {
            string SQL3 = "CREATE TABLE[#IMP_ROAD_IBR] ([ID][int] IDENTITY(1, 1) NOT NULL,\r\n                                    [SegmentID] [int] NOT NULL,\r\n                                    [RatingDate] [smalldatetime] NOT NULL,\r\n                                    [WidthRating] [tinyint] NOT NULL DEFAULT(0),\r\n                                    [DrainageRating] [tinyint] NOT NULL DEFAULT(0),\r\n                                    [StructureRating] [tinyint] NOT NULL DEFAULT(0),\r\n                                     [EditedBy] [varchar](50) NULL,\r\n                                   [Memo] [varchar](max) NULL,\r\n                                     [Rating] [tinyint] NOT NULL,\r\n                                    [Description] [varchar](50) NOT NULL,\r\n                                    [Abbreviation] [varchar](50) NOT NULL)";
            DALUtils.Inline.ExecuteNonQuery((System.Data.Common.DbTransaction)trans, SQL3, (object[])null);
        }
        // Loads the road custom-field add-on by assembly and type name and passes its handle on,
        // so custom road columns are imported before the segment rows that use them.
        ObjectHandle objHandle = (ObjectHandle)Activator.CreateInstance(AppDomain.CurrentDomain, "VELVATEC.Roadsoft.Road.OM", "VELVATEC.Roadsoft.Road.OM.RoadCustomFieldsAddOn");
        List<ICustomFieldHelper> list;
        ImportCustomFieldsNonEntityMirror("ROAD_SegmentCustomFields", objHandle, trans, out list);
        // overlayGeneric becomes true only when the jurisdictions match, the generic-reference
        // staging table exists, and at least one staged row matches a live ROAD_GenericRef row on
        // all four InvLblGen labels. For example, 3 matching rows give countOfRecs = 3, so the
        // value is true; 0 matches leave it false.
        bool overlayGeneric = false;
        if (jurisdictionMatch && SharedUtils.TempTableExists(trans, "#IMP_ROAD_GenericRef"))
        {
            int countOfRecs = (int)DALUtils.Inline.GetScalar(trans, "SELECT Count(*) As countOfRecs FROM #IMP_ROAD_GenericRef tmp\r\n                                                  INNER JOIN ROAD_GenericRef gen ON tmp.InvLblGen1=gen.InvLblGen1 AND \r\n                                                    tmp.InvLblGen2=gen.InvLblGen2 AND \r\n                                                    tmp.InvLblGen3=gen.InvLblGen3 AND\r\n                                                    tmp.InvLblGen4=gen.InvLblGen4", (object[])null);
            if (countOfRecs > 0)
            {
                overlayGeneric = true;
            }
        }
        // The same overlayGeneric flag drives both the lookup population here and the stored
        // procedure at the end, so the two steps agree.
        ImportZLK.PopulateRoadZLK(trans, "#IMP_", overlayGeneric, "", false);
            // Adds tracking columns to the staged lookup tables. The statements fail if a column
            // already exists, so this block must not run twice on the same staging tables.
            string SQL = "ALTER TABLE #IMP_ROAD_zlk_SurfaceSubType ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0, IsUsed BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_ROAD_zlk_Treatment ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0, IsUsed BIT NULL DEFAULT 0; \r\n                  ALTER TABLE #IMP_MS_Curve ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_RoutineMaintenance_kind ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0 ";
            DALUtils.Inline.ExecuteNonQuery((System.Data.Common.DbTransaction)trans, SQL, (object[])null);
            SQL = "ALTER TABLE #IMP_ROAD_Segment ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n             ALTER TABLE #IMP_TTK_RptSeg_FEA ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n             ALTER TABLE #IMP_PROJECT ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n             ALTER TABLE #IMP_RoutineMaintenance_scheduled ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0";
            DALUtils.Inline.ExecuteNonQuery((System.Data.Common.DbTransaction)trans, SQL, (object[])null);
            // A surface subtype that is missing from the staged subtype lookup, or is NULL,
            // becomes 30. The isnull test is needed because NULL NOT IN (...) is never true; as a
            // side effect, a stored -1 is also replaced.
            SQL = "update #IMP_ROAD_Segment SET SurfaceSubType=30 where SurfaceSubType not in(select code from #IMP_ROAD_zlk_SurfaceSubType) or isnull(SurfaceSubType,-1) = -1;\r\n                  update #IMP_ROAD_History SET SurfaceSubType=30 where SurfaceSubType not in(select code from #IMP_ROAD_zlk_SurfaceSubType) or isnull(SurfaceSubType,-1) = -1";
            DALUtils.Inline.ExecuteNonQuery((System.Data.Common.DbTransaction)trans, SQL, 300, (object[])null);
            // Codes are checked against the live zlkROAD_* lookup tables, not the staged copies,
            // and any unknown code is reset to 0. A rating Purpose that is NULL, 99 or not in
            // ROAD_zlk_RatingPurpose becomes 0.
            SQL = "update #IMP_ROAD_Segment SET Act51 = 0 where Act51 not in(select code from zlkROAD_Act51);\r\n                  update #IMP_ROAD_Segment SET NFC = 0 where NFC not in(select code from zlkROAD_FunctionClass);\r\n                  update #IMP_ROAD_Segment SET RU_L = 0 where RU_L not in(select code from zlkROAD_RuralUrbanDesignation);\r\n                  update #IMP_ROAD_Segment SET RU_R = 0 where RU_R not in(select code from zlkROAD_RuralUrbanDesignation) ;\r\n                  update #IMP_ROAD_Segment SET CityTwp = 0 where CityTwp not in(select code from zlkROAD_Ownership);\r\n                  update #IMP_ROAD_History SET Purpose=0 where Purpose not in(select Code from ROAD_zlk_RatingPurpose) or isnull(Purpose,99) = 99";
            DALUtils.Inline.ExecuteNonQuery((System.Data.Common.DbTransaction)trans, SQL, 300, (object[])null);

            // With no document attachments, the photo, file and feature staging tables are
            // emptied, so the procedure imports none of those rows.
            if (!hasDocAttachments) {
                SQL = "TRUNCATE TABLE #IMP_Road_PhotoStore;\r\nTRUNCATE TABLE #IMP_Road_FileStore;\r\nTRUNCATE TABLE #IMP_Road_Features;";
                DALUtils.Inline.ExecuteNonQuery((System.Data.Common.DbTransaction)trans, SQL, 300, (object[])null);
            }
        // The procedure gets a 300-second timeout and the overlay flag as its only parameter.
        DALUtils.Procs.ExecuteNonQuery((System.Data.Common.DbTransaction)trans, "dbo.IMPORT_RoadData", 300, (object[])new object[2] { "@OverlayGeneric", overlayGeneric });
    }
    
    /// <summary>
    /// Sidewalk custom fields go through the SidewalkModel entity's DBSet rather than
    /// ImportCustomFieldsNonEntityMirror. The column reconciliation is done here, and the helper
    /// used is returned through dbSetsToRefresh.
    /// </summary>
    private static void ImportSidewalkData(SqlTransaction trans, out List<ICustomFieldHelper> dbSetsToRefresh, bool hasDocAttachments)
    {
        dbSetsToRefresh = new List<ICustomFieldHelper>();
        IDatabaseEntity mdl = (IDatabaseEntity)System.Activator.CreateInstance(AppDomain.CurrentDomain, "DALRINOR.Roadsoft.Sidewalk.OM.PCL", "DALRINOR.Roadsoft.Sidewalk.OM.PCL.SidewalkModel").Unwrap();
        IRoadsoftShapeDBSet dbset = (IRoadsoftShapeDBSet)mdl.DBSet;
        dbset.CustomFieldHelper.CustomFieldsDBSet.DisableInitialize = true;
        dbSetsToRefresh.Add(dbset.CustomFieldHelper);
        // This snapshot of existing custom columns is taken once. Columns added by the loop below
        // are not in it.
        IEnumerable<CustomColumn> existingCustomColumns = CustomFieldHelperBase.CustomFields.CustomColumns.Retrieve();
        string SQL = "SELECT * FROM [#IMP_CustomFields.CustomColumn]\r\n                           WHERE [Table] = 'SidewalkCustomFields'\r\n                              AND [Schema] = 'dbo'";
        DataTable importCustomColumns = DALUtils.Inline.GetDataTable(trans, SQL);
        // list holds the parsed incoming definitions for the second loop. The foreach below parses
        // the same rows again on its own.
        List<CustomColumn> list = ((IEnumerable)importCustomColumns.Rows).Cast<DataRow>().Select<DataRow, CustomColumn>((Func<DataRow, CustomColumn>)((DataRow col) => ParseCustomFieldDef(col))).ToList<CustomColumn>();
        // Match rule for adding a field: Table, Schema and Name must all agree.
        foreach (CustomColumn incCol in ((IEnumerable)importCustomColumns.Rows).Cast<DataRow>().Select<DataRow, CustomColumn>((Func<DataRow, CustomColumn>)((DataRow col) => ParseCustomFieldDef(col))))
        {
            // An incoming column is added only when no existing column shares its Table,
            // Schema and Name.
            if (!Enumerable.Any<CustomColumn>(Enumerable.Where<CustomColumn>((IEnumerable<CustomColumn>)existingCustomColumns, (Func<CustomColumn, bool>)((CustomColumn oldCol) =>
            {
                return incCol.Table == oldCol.Table && incCol.Schema == oldCol.Schema && incCol.Name == oldCol.Name;
            }))))
            {
                dbset.CustomFieldHelper.AddCustomField((ICustomColumn)incCol, true);
            }
        }
        // Reverse pass: a live SidewalkCustomFields column with no incoming match by Name and
        // CustomType Guid is added to the staging table. The staging table then carries every live
        // column, with the type's default value.
        foreach (CustomColumn currColumn in existingCustomColumns)
        {
            if (!((IEnumerable<CustomColumn>)list).Any<CustomColumn>((Func<CustomColumn, bool>)((CustomColumn impCc) =>
            {
                return impCc.Name == currColumn.Name && impCc.CustomType.Guid == currColumn.CustomType.Guid;
            })) && currColumn.Table == "SidewalkCustomFields")
            {
                // Example: a live column that the import lacks gets an ALTER TABLE that adds it
                // with DEFAULT (its type's DefaultValue), so existing staged rows get that value.
                SQL = "ALTER TABLE #IMP_SidewalkCustomFields ADD " + TsqlLanguageService.Current.CreateColumnDefinition(currColumn.Attribute, (PropertyInfo)null) + " DEFAULT (" + currColumn.CustomType.DefaultValue + ") ";
                DALUtils.Inline.ExecuteNonQuery(trans, SQL, Array.Empty<object>());
            }
        }
        ImportZLK.PopulateSidewalkZLK(trans, "#IMP_", "dbo", false);

        // Besides the tracking columns, a NULL ConditionYear becomes 1900, so every staged
        // sidewalk row has a year.
        SQL = "ALTER TABLE #IMP_Sidewalk ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_TTK_Sidewalk_FEA ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0 ;\r\n                  ALTER TABLE #IMP_Sidewalk_WorkOrder ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_Sidewalk_Inspection ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  UPDATE #IMP_Sidewalk SET ConditionYear = 1900 WHERE ConditionYear IS NULL; ";
        DALUtils.Inline.ExecuteNonQuery(trans, SQL, 300, (object[])null);
        if (!hasDocAttachments)
        {
            SQL = "TRUNCATE TABLE #IMP_Sidewalk_PhotoStore;\r\nTRUNCATE TABLE #IMP_Sidewalk_FileStore;\r\nTRUNCATE TABLE #IMP_Sidewalk_Features;";
            DALUtils.Inline.ExecuteNonQuery(trans, SQL, 300, (object[])null);
        }
        DALUtils.Procs.ExecuteNonQuery(trans, "IMPORT_SidewalkData", 300, (object[])null);
    }

    /// <summary>
    /// Stages sign supports and signs and merges them through IMPORT_SignData. Both custom-field
    /// calls write dbSetsToRefresh, so after the second call it holds only what that call produced.
    /// </summary>
    private static void ImportSignData(SqlTransaction trans, bool jurisdictionMatch, out List<ICustomFieldHelper> dbSetsToRefresh, bool hasDocAttachments)
    {
        ObjectHandle objHandle = (ObjectHandle)Activator.CreateInstance(AppDomain.CurrentDomain, "VELVATEC.Roadsoft.Sign.OM.PCL", "VELVATEC.Roadsoft.Sign.PCL.OM.SupportCustomFieldsAddOn");
        ImportCustomFieldsNonEntityMirror("SIGN_SupportCustomFields", objHandle, trans, out dbSetsToRefresh);
        objHandle = (ObjectHandle)Activator.CreateInstance(AppDomain.CurrentDomain, "VELVATEC.Roadsoft.Sign.OM.PCL", "VELVATEC.Roadsoft.Sign.PCL.OM.SignCustomFieldsAddOn");
        ImportCustomFieldsNonEntityMirror("SIGNCustomFields", objHandle, trans, out dbSetsToRefresh);
        ImportZLK.PopulateSignZLK(trans, "#IMP_", "", false);
        // Besides the tracking columns, #IMP_SIGN_MUTCD gets FoundMatch. All triggers on the live
        // SIGN_Support and SIGN tables are disabled while the procedure runs.
        string SQL = "ALTER TABLE #IMP_SIGN_Support ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_SIGN ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0; \r\n                  ALTER TABLE #IMP_SIGN_Maint ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_SIGN_Inspection ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_SIGN_Retro ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_SIGN_RetroProduct ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_SIGN_WorkOrder ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_TTK_Sign_FEA ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_SIGN_MUTCD ADD FoundMatch BIT NULL DEFAULT 0;\r\n                  ALTER TABLE SIGN_Support DISABLE TRIGGER ALL;\r\n                  ALTER TABLE SIGN DISABLE TRIGGER ALL ";
        DALUtils.Inline.ExecuteNonQuery(trans, SQL, (object[])null);
        if (!hasDocAttachments)
        {
            SQL = "TRUNCATE TABLE #IMP_Sign_PhotoStore;\r\nTRUNCATE TABLE #IMP_Sign_FileStore;\r\nTRUNCATE TABLE #IMP_Sign_Features;";
            DALUtils.Inline.ExecuteNonQuery(trans, SQL, 300, (object[])null);
        }
        // The trigger re-enable that follows runs only if this procedure returns without throwing.
        DALUtils.Procs.ExecuteNonQuery(trans, "IMPORT_SignData", 300, (object[])null);
        SQL = "ALTER TABLE SIGN_Support ENABLE TRIGGER ALL;\r\n             ALTER TABLE SIGN ENABLE TRIGGER ALL ";
        DALUtils.Inline.ExecuteNonQuery(trans, SQL, (object[])null);
    }

    /// <summary>
    /// Stages traffic-count stations, counts and count details, and merges them through
    /// IMPORT_TrafficCountData.
    /// </summary>
    private static void ImportTrafficCountData(SqlTransaction trans, out List<ICustomFieldHelper> dbSetsToRefresh, bool hasDocAttachments)
    {

        ObjectHandle objHandle = (ObjectHandle)Activator.CreateInstance(AppDomain.CurrentDomain, "DALRINOR.Roadsoft.TrafficCount.OM.PCL", "VELVATEC.Roadsoft.TrafficCount.OM.TrafficCountCustomFieldsAddOn");
        ImportCustomFieldsNonEntityMirror("TCOUNT_StationCustomFields", objHandle, trans, out dbSetsToRefresh);
        ImportZLK.PopulateTrafficCountZLK(trans, "#IMP_", "", false);
        // Only PeakAMCount is checked. When it is absent, all four peak columns are added together
        // with a default of 0, so older staged count rows have the same shape as newer ones.
        if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_TCOUNT_StationCount", "PeakAMCount"))
        {
            string SQL = "ALTER TABLE #IMP_TCOUNT_StationCount ADD PeakAMHour smallint NOT NULL DEFAULT (0); \r\n                                ALTER TABLE #IMP_TCOUNT_StationCount ADD PeakAMCount int NOT NULL DEFAULT (0);\r\n                                ALTER TABLE #IMP_TCOUNT_StationCount ADD PeakPMHour smallint NOT NULL DEFAULT (0); \r\n                                ALTER TABLE #IMP_TCOUNT_StationCount ADD PeakPMCount int NOT NULL DEFAULT (0); ";
            DALUtils.Inline.ExecuteNonQuery(trans, SQL, (object[])null);
        }
        // Adds OldID only to the station table. Counts, details and features get NewID and
        // IsDuplicate.
        string SQL2 = "ALTER TABLE #IMP_TCOUNT_Station ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_TCOUNT_StationCount ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0; \r\n                  ALTER TABLE #IMP_TCOUNT_StationCountDetail ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_TTK_TrafficCount_FEA ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0 ";
        DALUtils.Inline.ExecuteNonQuery(trans, SQL2, (object[])null);
        if (!hasDocAttachments)
        {
            SQL2 = "TRUNCATE TABLE #IMP_TCOUNT_PhotoStore;\r\nTRUNCATE TABLE #IMP_TCOUNT_FileStore;\r\nTRUNCATE TABLE #IMP_TCOUNT_Features;";
            DALUtils.Inline.ExecuteNonQuery(trans, SQL2, 300, (object[])null);
        }
        DALUtils.Procs.ExecuteNonQuery(trans, "IMPORT_TrafficCountData", 300, (object[])null);
    }

    /// <summary>
    /// Stages traffic signal locations, signals and their inspection, agency, face, lens, work
    /// order and feature rows, and merges them through IMPORT_TrafficSignalData.
    /// </summary>
    private static void ImportTrafficSignalData(SqlTransaction trans, out List<ICustomFieldHelper> dbSetsToRefresh, bool hasDocAttachments)
    {
        ObjectHandle objHandle = (ObjectHandle)Activator.CreateInstance(AppDomain.CurrentDomain, "VELVATEC.Roadsoft.TrafficSignal.OM", "VELVATEC.Roadsoft.TrafficSignal.OM.TrafficSignalCustomFieldsAddOn");
        ImportCustomFieldsNonEntityMirror("SIGNAL_LocationCustomFields", objHandle, trans, out dbSetsToRefresh);

        // This lookup call passes only the prefix, unlike the other Populate*ZLK calls.
        ImportZLK.PopulateTrafficSignalZLK(trans, "#IMP_");

        string SQL = "ALTER TABLE #IMP_SIGNAL_Location ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_SIGNAL ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0; \r\n                  ALTER TABLE #IMP_SIGNAL_Inspection ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_SIGNAL_ParticipationAgency ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_SIGNAL_DirectionFaces ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_SIGNAL_Lens ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_SIGNAL_WorkOrder ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_TTK_TrafficSignal_FEA ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0 ";
        DALUtils.Inline.ExecuteNonQuery(trans, SQL, (object[])null);
        if (!hasDocAttachments)
        {
            SQL = "TRUNCATE TABLE #IMP_Signal_PhotoStore;\r\nTRUNCATE TABLE #IMP_Signal_FileStore;\r\nTRUNCATE TABLE #IMP_Signal_Features;";
            DALUtils.Inline.ExecuteNonQuery(trans, SQL, 300, (object[])null);
        }
        DALUtils.Procs.ExecuteNonQuery(trans, "IMPORT_TrafficSignalData", 300, (object[])null);
    }

    /// <summary>
    /// URCI samples have no custom-field, lookup or attachment step. The method only adds tracking
    /// columns and runs the procedure.
    /// </summary>
    private static void ImportURCISampleData(SqlTransaction trans)
    {

        string SQL = "ALTER TABLE #IMP_URCI_Sample ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;\r\n                  ALTER TABLE #IMP_TTK_URCI_FEA ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0 ";
        DALUtils.Inline.ExecuteNonQuery(trans, SQL, (object[])null);
        DALUtils.Procs.ExecuteNonQuery(trans, "IMPORT_URCISampleData", 300, (object[])null);
    }

    #endregion




    #region Utility Methods
    /// <summary>
    /// Accepts an export only when its MapVersion equals the current framework map version exactly
    /// and its DatabaseVersion is at least MIN_FILE_VERSION. The map check runs first, so a file
    /// failing both reports InvalidFramework. On success importStatus stays Unknown.
    /// </summary>
    private static bool IsValidExport(ExportContents contents, ViewManager viewManager, out ImportStatus importStatus)
    {
        importStatus = ImportStatus.Unknown;
        if (contents.MapVersion != viewManager.CurrentFrameworkMapVersion)
        {
            importStatus = ImportStatus.InvalidFramework;
           
            return false;
        }
        // new Version throws on a null or malformed DatabaseVersion string instead of returning
        // false.
        if (new Version(contents.DatabaseVersion) < MIN_FILE_VERSION)
        {
            importStatus = ImportStatus.InvalidExportVersion;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Maps one row of the custom-column staging table to a CustomColumn. The direct casts throw on
    /// DBNull in any of these fields.
    /// </summary>
    private static CustomColumn ParseCustomFieldDef(System.Data.DataRow row)
    {
        return new CustomColumn() 
        {
            Name = (string)row["Name"],
            DisplayName = (string)row["DisplayName"],
            Table = (string)row["Table"],
            Schema = (string)row["Schema"],
            IsActive = (bool)row["IsActive"],
            AbbreviatedName = (string)row["AbbreviatedName"],
            Description = (string)row["Description"],
            LookupTableSchema = (string)row["LookupTableSchema"],
            LookupTableName = (string)row["LookupTableName"],
            CreatedDate = (DateTime)row["CreatedDate"],
            CustomType = CustomType.TypeValues.First<CustomType>((CustomType type) => type.ID == ((int)row["CustomTypeID"])),
            Order = (int)row["Order"],
        };        
    }

    /// <summary>
    /// Extracts the whole archive into a new temp directory. Any exception is shown to the user and
    /// turned into false. stagingPath can already hold the created directory when extraction then
    /// fails.
    /// </summary>
    private static bool UnzipRSZFile(string filePath, out string stagingPath) 
    {
        stagingPath = string.Empty;
        try
        {
            stagingPath = ImportExportUtils.CreateTempDirectoryForRoadsoftImportsAndExports("RSImport", false);
            // A null file filter extracts every entry in the archive.
            new FastZip().ExtractZip(filePath, stagingPath, null);
        }
        catch (Exception exception)
        {
            CommonUtils.DisplayException(exception);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Brings bridge staging tables from older exports up to the current shape before they are
    /// merged.
    /// </summary>
    private static void UpgradeBridgeData(SqlTransaction trans)
    {
        if (!SharedUtils.TempTableExists(trans, "#IMP_BridgeMemo"))
        {
            // SELECT INTO copies Bridge_Memo's column layout into a new temp table. Only rows with
            // StructureNumber -1 are copied.
            string Sql = "SELECT * INTO #IMP_BridgeMemo FROM dbo.Bridge_Memo WHERE StructureNumber=-1";
            DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery((System.Data.Common.DbTransaction)trans, Sql, (object[])null);
           
        }
        if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_BridgeMaintenance", "InternalUse"))
        {
            // The column is added as a nullable bit, so existing rows are then set to 0
            // explicitly.
            DALUtils.Inline.ExecuteNonQuery(trans, "ALTER TABLE #IMP_BridgeMaintenance ADD InternalUse bit", (object[])null);
            DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE #IMP_BridgeMaintenance SET InternalUse=0;", (object[])null);
        }
        if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_BridgeMaintenance", "JobNetID"))
        {
            // WITH VALUES fills existing staged rows with the defaults ('' and 0). Only JobNetID
            // is checked, and EstimatedCost is added with it.
            string ddl = "ALTER TABLE #IMP_BridgeMaintenance ADD JobNetID varchar(100) NOT NULL CONSTRAINT Default_SetMaintJobNetID DEFAULT '' WITH VALUES;\r\n                           ALTER TABLE #IMP_BridgeMaintenance ADD EstimatedCost money NOT NULL CONSTRAINT Default_SetEstimatedCost DEFAULT 0 WITH VALUES ";
            DALUtils.Inline.ExecuteNonQuery(trans, ddl, (object[])null);
        }
    }
    #endregion
}
}
