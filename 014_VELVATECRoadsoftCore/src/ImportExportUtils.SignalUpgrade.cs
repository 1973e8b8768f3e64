/*
 * When an import's database version is older than 2019.1.0, UpgradeTrafficSignalData creates a set
 * of local temporary tables inside the caller's SQL transaction. They cover traffic signal
 * locations, inspections, participation agencies, signals, lenses, direction faces, defaults, work
 * orders and their code lookup tables. Each table is created only if SharedUtils.TempTableExists
 * reports it missing, so repeat calls in the same session add nothing. Any exception is handed to
 * CommonUtils.DisplayException and not rethrown, including one from a version string that cannot
 * be parsed, so the caller carries on after a partial or failed run.
 */
using System;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
	public static partial class ImportExportUtils
	{
		/// <summary>
		/// A three-part version, so it compares by major, minor and build, and its revision is
		/// undefined (-1).
		/// </summary>
		static readonly Version MIN_FILE_VERSION = new Version("2022.3.0");
		/// <summary>
		/// Starts false, and because it is static, one value is shared by every caller in the
		/// process.
		/// </summary>
		static bool _AADTFactorsImported = false;

		#region SIGNAL Import/Export - UPGRADES

		// ********** IMPORT UPGRADES **********

		static void UpgradeTrafficSignalData(SqlTransaction trans, string databaseVersion)
		{
			// The try covers the version parse as well as every CREATE, so a null or malformed
			// databaseVersion ends in the catch below instead of reaching the caller.
			try
			{
				// Version compares component by component. "2018.4.2" is less and gets the tables,
				// while "2019.1.0" or "2020.2.0" is not and the method does nothing. A two-part
				// "2019.1" has an undefined build (-1), so it also counts as less than "2019.1.0".
				if (new Version(databaseVersion) < new Version("2019.1.0"))
				{
					// One string is reused for each CREATE statement in turn, and each is assigned
					// just before it is executed.
					string query;
					#region CREATE TABLE #IMP_SIGNAL_Location

					// A #-prefixed table lasts for the connection's session, so this check keeps
					// the CREATE from failing with an already-exists error when the table survives
					// from an earlier call.
					if (!SharedUtils.TempTableExists(trans, "#IMP_SIGNAL_Location"))
					{
						// The milepoint columns are numeric(6,3) and hold values up to 999.999.
						// BillableKWH decimal(11,3) allows up to 99,999,999.999 and BillableRate
						// decimal(7,2) up to 99,999.99. No primary key is declared, so duplicate
						// IDs are not rejected by the server.
						query = @"CREATE TABLE [dbo].[#IMP_SIGNAL_Location](
	                  [ID] [int] NOT NULL,
	                  [PtID] [varchar](40) NOT NULL,
	                  [FWSegID] [int] NOT NULL,
	                  [PRNo] [int] NOT NULL,
	                  [MP] [numeric](6, 3) NOT NULL,
	                  [RefMiles] [numeric](6, 3) NOT NULL,
	                  [Latitude] [float] NULL,
	                  [Longitude] [float] NULL,
	                  [bGPS] [bit] NULL,
	                  [AgencyID] [varchar](50) NULL,
	                  [LocationInfo] [varchar](50) NULL,
	                  [IntMeterNo] [varchar] (20) NULL,
	                  [BillableKWH] [decimal] (11,3) NULL,
	                  [BillableRate] [decimal] (7,2) NULL,
	                  [UtilityCo] [tinyint] NOT NULL,
	                  [BatteryBackup] [bit] NOT NULL,
	                  [MaintainedBy] [bit] NOT NULL,
                     [CommCabPRNo] [int] NOT NULL,
	                  [CommCabMP] [numeric](6, 3) NOT NULL,
	                  [CommCabDir] [tinyint] NOT NULL,
                     [OffPeakMode] [smallint] NOT NULL,
	                  [OffPeakStart] [Time] NOT NULL,
	                  [OffPeakStop] [Time] NOT NULL,
	                  [Memo] [varchar](max) NULL)";

						// Runs on the given transaction, and DDL is transactional in SQL Server,
						// so a rollback of trans also undoes this creation.
						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion
	
					#region CREATE TABLE #IMP_SIGNAL_Inspection

					if (!SharedUtils.TempTableExists(trans, "#IMP_SIGNAL_Inspection"))
					{
						// Inspection rows point to locations through LocationID, but no foreign
						// key is declared, so the server does not check that link. WorkDate is
						// smalldatetime, which keeps only minute precision.
						query = @"CREATE TABLE [dbo].[#IMP_SIGNAL_Inspection](
	                  [ID] [int] NOT NULL,
	                  [LocationID] [int] NOT NULL,
	                  [WorkDate] [smalldatetime] NOT NULL,
	                  [Inspectors] [varchar] (50) NOT NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion

					#region CREATE TABLE #IMP_SIGNAL_InspectionActivity

					if (!SharedUtils.TempTableExists(trans, "#IMP_SIGNAL_InspectionActivity"))
					{
						// Rows link to inspections by InspectionID. TestFailed is a nullable bit,
						// so a test can be stored without a pass or fail result.
						query = @"CREATE TABLE [dbo].[#IMP_SIGNAL_InspectionActivity](
	                  [InspectionID] [int] NOT NULL,
	                  [TestType] [tinyint] NOT NULL,
	                  [TestFailed] [bit] NULL,
	                  [InspectionMemo] [varchar](max) NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion

					#region CREATE TABLE #IMP_zlkSIGNAL_UtilityCo

					if (!SharedUtils.TempTableExists(trans, "#IMP_zlkSIGNAL_UtilityCo"))
					{
						// Has the same Code, Description and Abbreviation shape as the other zlk
						// tables. The explicit collation matters because a temporary table
						// otherwise takes tempdb's default collation, which can differ from the
						// database's and cause collation conflicts in joins or comparisons.
						query = @"CREATE TABLE [dbo].[#IMP_zlkSIGNAL_UtilityCo](
	                  [Code] [tinyint] NOT NULL,
	                  [Description] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                  [Abbreviation] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion
	
					#region CREATE TABLE #IMP_SIGNAL_ParticipationAgency

					if (!SharedUtils.TempTableExists(trans, "#IMP_SIGNAL_ParticipationAgency"))
					{
						// ParticipationPct numeric(3,0) holds whole numbers up to 999, so the type
						// alone does not cap it at 100.
						query = @"CREATE TABLE [dbo].[#IMP_SIGNAL_ParticipationAgency](
	                  [ID] [int] NOT NULL,
	                  [LocationID] [int] NOT NULL,
	                  [ParticipationAgency] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                  [ParticipationPct] [numeric](3, 0) NOT NULL,
	                  [ParticipationDate] [smalldatetime] NOT NULL,
	                  [MaintBy] [bit] NULL,
	                  [ParticipationMemo] [varchar](max) NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion
	
					#region CREATE TABLE #IMP_SIGNAL

					if (!SharedUtils.TempTableExists(trans, "#IMP_SIGNAL"))
					{
						// Device is smallint to match the smallint Code of #IMP_zlkSIGNAL_Device,
						// while Manufacturer and SideOfStreet are tinyint (0 to 255). ArchiveDate
						// and ArchiveInd are NOT NULL, so every inserted signal row must carry
						// both.
						query = @"CREATE TABLE [dbo].[#IMP_SIGNAL](
	                  [ID] [int] NOT NULL,
	                  [LocationID] [int] NOT NULL,
	                  [DateIntoOpr] [smalldatetime] NOT NULL,
	                  [Device] [smallint] NOT NULL,
	                  [Manufacturer] [tinyint] NOT NULL,
	                  [ModelNo] [varchar](20) NULL,
	                  [SideOfStreet] [tinyint] NOT NULL,
	                  [Hierarchy] [tinyint] NULL,
                     [Pole1] [tinyint] NULL,
	                  [Pole2] [tinyint] NULL,
	                  [SignalMeterNo] [varchar] (20) NULL,
	                  [TrafCtlOrderNo] [varchar] (15) NULL,
	                  [Memo] [varchar](max) NULL,
	                  [ArchiveDate] [smalldatetime] NOT NULL,
	                  [ArchiveInd] [bit] NOT NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion

					#region CREATE TABLE #IMP_zlkSIGNAL_Manufacturer

					if (!SharedUtils.TempTableExists(trans, "#IMP_zlkSIGNAL_Manufacturer"))
					{
						// Its tinyint Code lines up with the Manufacturer column of #IMP_SIGNAL
						// and #IMP_SIGNAL_Defaults.
						query = @"CREATE TABLE [dbo].[#IMP_zlkSIGNAL_Manufacturer](
	                  [Code] [tinyint] NOT NULL,
	                  [Description] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                  [Abbreviation] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion

					#region CREATE TABLE #IMP_SIGNAL_Lens

					if (!SharedUtils.TempTableExists(trans, "#IMP_SIGNAL_Lens"))
					{
						// Lens rows hang off signals through SignalID, and LightStyle matches the
						// tinyint Code of #IMP_zlkSIGNAL_LightStyle.
						query = @"CREATE TABLE [dbo].[#IMP_SIGNAL_Lens](
	                  [ID] [int] NOT NULL,
	                  [SignalID] [int] NOT NULL,
	                  [LightStyle] [tinyint] NOT NULL,
	                  [EffectiveDate] [smalldatetime] NOT NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion

					#region CREATE TABLE #IMP_zlkSIGNAL_LightStyle

					if (!SharedUtils.TempTableExists(trans, "#IMP_zlkSIGNAL_LightStyle"))
					{
						query = @"CREATE TABLE [dbo].[#IMP_zlkSIGNAL_LightStyle](
	                  [Code] [tinyint] NOT NULL,
	                  [Description] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                  [Abbreviation] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion

					#region CREATE TABLE #IMP_SIGNAL_DirectionFaces

					if (!SharedUtils.TempTableExists(trans, "#IMP_SIGNAL_DirectionFaces"))
					{
						// DirFaces is a tinyint code that is looked up in #IMP_zlkSIGNAL_DirFaces.
						query = @"CREATE TABLE [dbo].[#IMP_SIGNAL_DirectionFaces](
	                  [ID] [int] NOT NULL,
	                  [SignalID] [int] NOT NULL,
	                  [DirFaces] [tinyint] NOT NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion

					#region CREATE TABLE #IMP_zlkSIGNAL_DirFaces

					if (!SharedUtils.TempTableExists(trans, "#IMP_zlkSIGNAL_DirFaces"))
					{
						query = @"CREATE TABLE [dbo].[#IMP_zlkSIGNAL_DirFaces](
	                  [Code] [tinyint] NOT NULL,
	                  [Description] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                  [Abbreviation] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion

					#region CREATE TABLE #IMP_zlkSIGNAL_Device

					if (!SharedUtils.TempTableExists(trans, "#IMP_zlkSIGNAL_Device"))
					{
						// Unlike the other lookups, Code is smallint, and the table also carries
						// category text plus three bit flags for lens, direction faces and timing.
						query = @"CREATE TABLE [dbo].[#IMP_zlkSIGNAL_Device](
	                  [Code] [smallint] NOT NULL,
	                  [DevDescription] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                  [DevAbbreviation] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                  [CatDescription] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                  [CatAbbreviation] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                  [LensApplies] [bit] NOT NULL,
	                  [DirFacesApplies] [bit] NOT NULL,
	                  [TimingApplies] [bit] NOT NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion

					#region CREATE TABLE #IMP_SIGNAL_Defaults

					if (!SharedUtils.TempTableExists(trans, "#IMP_SIGNAL_Defaults"))
					{
						// DirFacesList allows at most 19 characters and LensList at most 255, so
						// longer lists do not fit these columns.
						query = @"CREATE TABLE [dbo].[#IMP_SIGNAL_Defaults](
	                  [Device] [smallint] NOT NULL,
	                  [UseAsNewSignal] [bit] NOT NULL,
	                  [DateIntoOpr] [smalldatetime] NOT NULL,
	                  [SignalMeterNo] [varchar] (20) NULL,
	                  [Manufacturer] [tinyint] NOT NULL,
	                  [ModelNo] [varchar](20) NULL,
	                  [TrafCtlOrderNo] [varchar] (15) NULL,
	                  [DirFacesList] [varchar] (19) NULL,
	                  [LensDate] [smalldatetime] NOT NULL,
	                  [LensList] [varchar] (255) NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion

					#region CREATE TABLE #IMP_SIGNAL_WorkOrder

					if (!SharedUtils.TempTableExists(trans, "#IMP_SIGNAL_WorkOrder"))
					{
						// Status and woPriority are smallint codes. Only ShortDesc and
						// UserWorkOrderID carry an explicit collation, and the other text columns
						// take tempdb's default.
						query = @"CREATE TABLE [dbo].[#IMP_SIGNAL_WorkOrder](
   	               [ID] [int] NOT NULL,
	                  [Status] [smallint] NOT NULL,
	                  [woPriority] [smallint] NOT NULL,
	                  [EnteredDate] [smalldatetime] NOT NULL,
	                  [ComplDate] [smalldatetime] NOT NULL,
                     [ShortDesc] [varchar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NULL,
	                  [Description] [varchar](max) NULL,
	                  [WorkAuthBy] [varchar](50) NULL,
	                  [AssignedTo] [varchar](50) NULL,
	                  [WorkerComments] [varchar](max) NULL,
	                  [UserWorkOrderID] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion
	
					#region CREATE TABLE #IMP_SIGNAL_WOSignal

					if (!SharedUtils.TempTableExists(trans, "#IMP_SIGNAL_WOSignal"))
					{
						// Ties work order items to signals, with an Activity code matching the
						// tinyint Code of #IMP_zlkSIGNAL_Activity.
						query = @"CREATE TABLE [dbo].[#IMP_SIGNAL_WOSignal](
	                  [WOItemID] [int] NOT NULL,
	                  [SignalID] [int] NOT NULL,
	                  [Activity] [tinyint] NOT NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion

					#region CREATE TABLE #IMP_zlkSIGNAL_Activity

					if (!SharedUtils.TempTableExists(trans, "#IMP_zlkSIGNAL_Activity"))
					{
						query = @"CREATE TABLE [dbo].[#IMP_zlkSIGNAL_Activity](
	                  [Code] [tinyint] NOT NULL,
	                  [Description] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                  [Abbreviation] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL)";

						DALUtils.Inline.ExecuteNonQuery(trans, query);
					}
					#endregion
				}
			}
			catch (Exception ex)
			{
				// The error is only displayed and the method returns normally. Tables created
				// before the failure stay for the session unless the transaction is rolled back.
				CommonUtils.DisplayException(ex);
			}
		}
		#endregion
	}
}
