/*
 * Builds the SQL used to filter the crash layer: it supplies the FROM, JOIN, SELECT and WHERE
 * fragments for a query over Crash joined to the RSUser.TTK_Crash_FEA shape table, and it creates
 * session temp tables for criteria that span several drivers or vehicles. Each temp-table builder
 * flattens the numbered per-vehicle or per-driver columns of CRASH into (crash ID, value) rows,
 * and the join clause then joins those tables back to Crash.ID. Temp tables exist only on the SQL
 * connection that created them, so RetrieveRecords_PopulateTempTables must run on the same
 * connection as the query built from the join clause. The module manager's AnimalCrashesIncluded
 * flag, read at each call, decides whether rows with Animal=0 AND CrashType!=18 are the only ones
 * kept, and which caption text is shown. Saving a map selection turns the selected crashes into a
 * single UD10 criterion and saves it as a named filter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;

namespace VELVATEC.Roadsoft.Crash
{
    /// <summary>
    /// Crash-layer subclass of FilterBuilder. The base builder calls these overrides to get
    /// crash-specific SQL and temp tables. Every member that depends on whether animal crashes are
    /// shown reads the module manager at the time of the call, and none of them caches the flag.
    /// </summary>
    public class CrashFilterBuilder : FilterBuilder
    {
        #region Fields

        /// <summary>
        /// Source of the AnimalCrashesIncluded flag. The constructor sets it, and
        /// PopulateTempTable_SavedFilter passes it to the nested builder, so both builders see the
        /// same setting.
        /// </summary>
        private CrashModuleManager _CrashModuleManager;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Passes the crash layer type and the name of the field lookup table to the base builder.
        /// The manager is stored as given and is not checked for null here; a null value would fail
        /// only when a member first reads AnimalCrashesIncluded.
        /// </summary>
        public CrashFilterBuilder(CrashModuleManager crashModuleManager)
            : base(RoadsoftLayerType.Crash, "zlkFILTERFields_Crash")
        {
            this._CrashModuleManager = crashModuleManager;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Caption for the case where no criteria are set. Each read of this property runs a fresh
        /// COUNT query, so it costs one database round trip per evaluation and always reflects the
        /// current animal setting.
        /// </summary>
        public override string RetrievedRecordsCaptionForNoCriteria
        {
            get
            {
                // Both branches assign these two variables, so the starting values are never used
                // in the formatted caption.
                int countUnfilteredRecords = 0;
                string animalsMessageSuffix = string.Empty;
                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    // Counts every crash row, including crashes with no location. The NOLOCK hint
                    // lets the count proceed without waiting on writers, at the cost of possibly
                    // counting uncommitted rows. COUNT returns an int, which the cast unboxes
                    // directly.
                    countUnfilteredRecords = (int)DALUtils.Inline.GetScalar((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(ID) FROM dbo.Crash WITH (NOLOCK)", null);
                    // The leading space joins this suffix onto 'unlocated', giving '...unlocated
                    // and animal crashes'.
                    animalsMessageSuffix = " and animal crashes";
                }
                else
                {
                    // Same count, but restricted by the two conditions this class uses everywhere
                    // to leave out animal crashes: Animal=0 and CrashType other than 18.
                    countUnfilteredRecords = (int)DALUtils.Inline.GetScalar((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(ID) FROM dbo.Crash WITH (NOLOCK) WHERE Animal=0 AND CrashType!=18", null);
                    // The slash joins this suffix directly onto 'unlocated', giving
                    // '...unlocated/excluding animal crashes'.
                    animalsMessageSuffix = "/excluding animal crashes";
                }

                // Example: with 1250 rows and animals excluded, the result is '1250 Crash(es)
                // [unfiltered including unlocated/excluding animal crashes]'. With animals
                // included, the bracket ends 'including unlocated and animal crashes]'.
                return string.Format("{0} Crash(es) [unfiltered including unlocated{1}]", countUnfilteredRecords, animalsMessageSuffix);
            }
        }
        #endregion

        #region Temporary Table Population Methods

        /// <summary>
        /// Flattens both condition columns of up to three drivers into (crash ID, condition) rows,
        /// so one criterion can match a condition held by any driver. Driver 2 columns are read
        /// only when NoOfVeh&gt;1, and driver 3 columns only when NoOfVeh&gt;2. For a one-vehicle
        /// crash, only D1Conditn and D1Conditn2 contribute rows.
        /// </summary>
        private void PopulateTempTable_DriverCondition(SqlConnection connection)
        {
            // Temp tables last for the connection's session, so this check lets repeated
            // retrievals on the same connection reuse one build. An existing table is never
            // rebuilt, which means its rows keep the animal setting that applied when it was first
            // created.
            if (!CommonDBUtils.TempTableExists(connection, "#DriverCondition"))
            {
                string cmdText;
                // Create the temp table
                cmdText = "CREATE TABLE #DriverCondition (DriverConditionCrashID INTEGER NOT NULL, DriverCondition TINYINT NOT NULL)";
                // The CREATE statement runs on its own first, so the table exists before the
                // INSERT below is sent on the same connection.
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // PopulateFilters it
                cmdText = @"INSERT INTO #DriverCondition (DriverConditionCrashID, DriverCondition)
                     SELECT ID, D1Conditn AS DriverCondition FROM CRASH WITH (NOLOCK) WHERE Animal=0 AND CrashType!=18
                        UNION SELECT ID, D1Conditn2 AS DriverCondition FROM CRASH WITH (NOLOCK) WHERE Animal=0 AND CrashType!=18
                        UNION SELECT ID, D2Conditn  AS DriverCondition FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, D2Conditn2 AS DriverCondition FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, D3Conditn  AS DriverCondition FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, D3Conditn2 AS DriverCondition FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND Animal=0 AND CrashType!=18";

                // The default text excludes animal crashes. When animal crashes are included, the
                // whole statement is replaced by the same UNION without the Animal and CrashType
                // conditions, and the NoOfVeh guards are kept.
                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @"INSERT INTO #DriverCondition (DriverConditionCrashID, DriverCondition)
                     SELECT ID, D1Conditn AS DriverCondition FROM CRASH WITH (NOLOCK)
                        UNION SELECT ID, D1Conditn2 AS DriverCondition FROM CRASH WITH (NOLOCK)
                        UNION SELECT ID, D2Conditn  AS DriverCondition FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1
                        UNION SELECT ID, D2Conditn2 AS DriverCondition FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1
                        UNION SELECT ID, D3Conditn  AS DriverCondition FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2
                        UNION SELECT ID, D3Conditn2 AS DriverCondition FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 ";
                }

                // UNION (not UNION ALL) removes duplicate pairs. For example, a driver with the
                // value 4 in both D1Conditn and D1Conditn2 gives the crash a single (ID, 4) row.
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Holds one hazardous-action code per driver for up to three drivers, with the same
        /// NoOfVeh gating as the driver-condition table. A crash with NoOfVeh=2 contributes
        /// D1HazActn and D2HazActn, and never D3HazActn.
        /// </summary>
        private void PopulateTempTable_HazAct(SqlConnection connection)
        {
            // If the table already exists, the method does nothing, so calling it again in the
            // same session costs no query beyond the existence check.
            if (!CommonDBUtils.TempTableExists(connection, "#HazAct"))
            {
                string cmdText;
                // Create the temp table
                cmdText = "CREATE TABLE #HazAct (HazActCrashID INTEGER NOT NULL, HazAct TINYINT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // PopulateFilters it
                cmdText = @"INSERT INTO #HazAct (HazActCrashID, HazAct)
                     SELECT ID, D1HazActn AS HazAct FROM CRASH WITH (NOLOCK) WHERE Animal=0 AND CrashType!=18
                        UNION SELECT ID, D2HazActn AS HazAct FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, D3HazActn AS HazAct FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND Animal=0 AND CrashType!=18 ";

                // When animal crashes are shown, the animal-excluding text is replaced by an
                // unrestricted version that keeps the NoOfVeh conditions.
                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @"INSERT INTO #HazAct (HazActCrashID, HazAct)
                     SELECT ID, D1HazActn AS HazAct FROM CRASH WITH (NOLOCK)
                        UNION SELECT ID, D2HazActn AS HazAct FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1
                        UNION SELECT ID, D3HazActn AS HazAct FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 ";
                }

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Collects up to four harmful-event codes for each of up to three vehicles, giving at most
        /// twelve distinct (crash, event) rows per crash.
        /// </summary>
        private void PopulateTempTable_HarmfulEvent(SqlConnection connection)
        {
            // Each SELECT below keeps only values greater than zero. A crash whose codes are all
            // zero therefore has no row, and an INNER JOIN on this table drops that crash from the
            // results.
            if (!CommonDBUtils.TempTableExists(connection, "#HarmfulEvent"))
            {
                string cmdText;
                // Create the temp table
                cmdText = @"CREATE TABLE #HarmfulEvent (HarmfulEventCrashID INTEGER NOT NULL, HarmfulEvent TINYINT NOT NULL) ";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"INSERT INTO #HarmfulEvent (HarmfulEventCrashID, HarmfulEvent) 
                     SELECT ID, V1HarmEvt1 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE V1HarmEvt1 >0 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V1HarmEvt2 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE V1HarmEvt2 >0 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V1HarmEvt3 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE V1HarmEvt3 >0 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V1HarmEvt4 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE V1HarmEvt4 >0 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V2HarmEvt1 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND V2HarmEvt1 >0 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V2HarmEvt2 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND V2HarmEvt2 >0 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V2HarmEvt3 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND V2HarmEvt3 >0 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V2HarmEvt4 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND V2HarmEvt4>0 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V3HarmEvt1 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND V3HarmEvt1 >0 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V3HarmEvt2 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND V3HarmEvt2 >0 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V3HarmEvt3 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND V3HarmEvt3 >0 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V3HarmEvt4 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND V3HarmEvt4 >0 AND Animal=0 AND CrashType!=18 ";

                // Animal-inclusive variant. It uses the same twelve selects and the same >0 tests,
                // and only the Animal and CrashType conditions are removed.
                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @"INSERT INTO #HarmfulEvent (HarmfulEventCrashID, HarmfulEvent) 
                     SELECT ID, V1HarmEvt1 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE V1HarmEvt1 >0
                        UNION SELECT ID, V1HarmEvt2 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE V1HarmEvt2 >0
                        UNION SELECT ID, V1HarmEvt3 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE V1HarmEvt3 >0
                        UNION SELECT ID, V1HarmEvt4 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE V1HarmEvt4 >0
                        UNION SELECT ID, V2HarmEvt1 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND V2HarmEvt1 >0
                        UNION SELECT ID, V2HarmEvt2 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND V2HarmEvt2 >0
                        UNION SELECT ID, V2HarmEvt3 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND V2HarmEvt3 >0
                        UNION SELECT ID, V2HarmEvt4 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND V2HarmEvt4>0
                        UNION SELECT ID, V3HarmEvt1 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND V3HarmEvt1 >0
                        UNION SELECT ID, V3HarmEvt2 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND V3HarmEvt2 >0
                        UNION SELECT ID, V3HarmEvt3 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND V3HarmEvt3 >0
                        UNION SELECT ID, V3HarmEvt4 AS HarmfulEvent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND V3HarmEvt4 >0 ";
                }

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Holds direction values for up to three vehicles. The value column is VARCHAR(2) rather
        /// than the TINYINT used by the coded tables, so values are compared as text in criteria.
        /// </summary>
        private void PopulateTempTable_VehicleDirection(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#vehicledirection"))
            {
                string cmdText;

                // Create the temp table 
                cmdText = "CREATE TABLE #vehicledirection (VehicleDirectionCrashID INTEGER NOT NULL, VehicleDirection VARCHAR(2) NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
                // Populate it
                cmdText = @"INSERT INTO #vehicledirection(VehicleDirectionCrashID, VehicleDirection)
                     SELECT ID, V1Directn AS VehicleDirection FROM CRASH WITH (NOLOCK) WHERE Animal=0 AND CrashType!=18
                        UNION SELECT ID, V2Directn AS VehicleDirection FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V3Directn AS VehicleDirection FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND Animal=0 AND CrashType!=18 ";

                // Switches to the unrestricted statement when animal crashes are included.
                // Vehicles 2 and 3 are still limited by NoOfVeh.
                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @"INSERT INTO #vehicledirection(VehicleDirectionCrashID, VehicleDirection)
                     SELECT ID, V1Directn AS VehicleDirection FROM CRASH WITH (NOLOCK)
                        UNION SELECT ID, V2Directn AS VehicleDirection FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1
                        UNION SELECT ID, V3Directn AS VehicleDirection FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 ";
                }

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Reduces each vehicle's four harmful-event columns to the single column its V*MostHarm
        /// index points to. Example: V1MostHarm=3 selects V1HarmEvt3. A value outside 1 to 4,
        /// including NULL, falls through to ELSE and stores 99.
        /// </summary>
        private void PopulateTempTable_MostHarmfulEvent(SqlConnection connection)
        {
            // Unlike #HarmfulEvent, this table has no >0 filter, so every vehicle that passes the
            // NoOfVeh test gets a row, even when the chosen event column is zero.
            if (!CommonDBUtils.TempTableExists(connection, "#MostHarmfulEvent"))
            {
                string cmdText;
                // Create the temp table 
                cmdText = @"CREATE TABLE #MostHarmfulEvent (MostHarmfulEventCrashID INTEGER NOT NULL, MostHarmfulEvent TINYINT NOT NULL) ";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"INSERT INTO #MostHarmfulEvent (MostHarmfulEventCrashID, MostHarmfulEvent)
                        SELECT CRASH.ID, 
                           CASE WHEN V1MostHarm = 1 THEN V1HarmEvt1
			                       WHEN V1MostHarm = 2 THEN V1HarmEvt2
			                       WHEN V1MostHarm = 3 THEN V1HarmEvt3
			                       WHEN V1MostHarm = 4 THEN V1HarmEvt4
			                       ELSE 99
		                     END AS MostHarmfulEvent 
                        FROM CRASH WITH (NOLOCK) WHERE Animal=0 AND CrashType!=18
                        UNION SELECT CRASH.ID, 
                           CASE WHEN V2MostHarm = 1 THEN V2HarmEvt1
			                       WHEN V2MostHarm = 2 THEN V2HarmEvt2
			                       WHEN V2MostHarm = 3 THEN V2HarmEvt3
			                       WHEN V2MostHarm = 4 THEN V2HarmEvt4
			                       ELSE 99
		                     END AS MostHarmfulEvent
	                     FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND Animal=0 AND CrashType!=18
                        UNION SELECT CRASH.ID, 
                           CASE WHEN V3MostHarm = 1 THEN V3HarmEvt1
			                       WHEN V3MostHarm = 2 THEN V3HarmEvt2
			                       WHEN V3MostHarm = 3 THEN V3HarmEvt3
			                       WHEN V3MostHarm = 4 THEN V3HarmEvt4
			                       ELSE 99
		                     END AS MostHarmfulEvent
	                     FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND Animal=0 AND CrashType!=18 ";
                // When animal crashes are shown, the same CASE logic runs without the Animal and
                // CrashType conditions. The NoOfVeh guards still limit rows for vehicles 2 and 3.
                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @"INSERT INTO #MostHarmfulEvent (MostHarmfulEventCrashID, MostHarmfulEvent)
                        SELECT CRASH.ID, 
                           CASE WHEN V1MostHarm = 1 THEN V1HarmEvt1
			                       WHEN V1MostHarm = 2 THEN V1HarmEvt2
			                       WHEN V1MostHarm = 3 THEN V1HarmEvt3
			                       WHEN V1MostHarm = 4 THEN V1HarmEvt4
			                       ELSE 99
		                     END AS MostHarmfulEvent 
                        FROM CRASH WITH (NOLOCK)
                        UNION SELECT CRASH.ID, 
                           CASE WHEN V2MostHarm = 1 THEN V2HarmEvt1
			                       WHEN V2MostHarm = 2 THEN V2HarmEvt2
			                       WHEN V2MostHarm = 3 THEN V2HarmEvt3
			                       WHEN V2MostHarm = 4 THEN V2HarmEvt4
			                       ELSE 99
		                     END AS MostHarmfulEvent
	                     FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1
                        UNION SELECT CRASH.ID, 
                           CASE WHEN V3MostHarm = 1 THEN V3HarmEvt1
			                       WHEN V3MostHarm = 2 THEN V3HarmEvt2
			                       WHEN V3MostHarm = 3 THEN V3HarmEvt3
			                       WHEN V3MostHarm = 4 THEN V3HarmEvt4
			                       ELSE 99
		                     END AS MostHarmfulEvent
	                     FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 ";
                }

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Uses the same three-driver flattening as the other driver tables. The join clause
        /// matches DriverIntentCrashID against Crash.ID.
        /// </summary>
        private void PopulateTempTable_DriverIntent(SqlConnection connection)
        {
            // Create the Driver Intent Temp Table if necessary
            if (!CommonDBUtils.TempTableExists(connection, "#DriverIntent"))
            {
                string cmdText;
                // Create the temp table
                cmdText = "CREATE TABLE #DriverIntent (DriverIntentCrashID INTEGER NOT NULL, DriverIntent TINYINT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // PopulateFilters it
                cmdText = @"INSERT INTO #DriverIntent (DriverIntentCrashID, DriverIntent )
                     SELECT ID, D1Intent AS DriverIntent FROM CRASH WITH (NOLOCK) WHERE Animal=0 AND CrashType!=18
                        UNION SELECT ID, D2Intent AS DriverIntent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, D3Intent AS DriverIntent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND Animal=0 AND CrashType!=18 ";

                // With animal crashes included, intent rows are drawn from every crash, limited
                // only by NoOfVeh.
                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @"INSERT INTO #DriverIntent (DriverIntentCrashID, DriverIntent )
                     SELECT ID, D1Intent AS DriverIntent FROM CRASH WITH (NOLOCK)
                        UNION SELECT ID, D2Intent AS DriverIntent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1
                        UNION SELECT ID, D3Intent AS DriverIntent FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 ";
                }

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Ages are stored as SMALLINT, where the coded tables use TINYINT. Because the drivers'
        /// rows are unioned, two drivers of the same age in one crash produce one row.
        /// </summary>
        private void PopulateTempTable_DriverAge(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#DriverAge"))
            {
                // Create the temp table 
                string cmdText = "CREATE TABLE #DriverAge (DriverAgeCrashID INTEGER NOT NULL, DriverAge SMALLINT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"INSERT INTO #DriverAge(DriverAgeCrashID, DriverAge)
                     SELECT ID, D1Age AS DriverAge FROM CRASH WHERE Animal=0 AND CrashType!=18
                        UNION SELECT ID, D2Age AS DriverAge FROM CRASH WHERE NoOfVeh>1 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, D3Age AS DriverAge FROM CRASH WHERE NoOfVeh>2 AND Animal=0 AND CrashType!=18 ";

                // Replaces the animal-excluding statement when animal crashes are shown, and keeps
                // the NoOfVeh limits for drivers 2 and 3.
                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @"INSERT INTO #DriverAge(DriverAgeCrashID, DriverAge)
                     SELECT ID, D1Age AS DriverAge FROM CRASH
                        UNION SELECT ID, D2Age AS DriverAge FROM CRASH WHERE NoOfVeh>1
                        UNION SELECT ID, D3Age AS DriverAge FROM CRASH WHERE NoOfVeh>2 ";
                }

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Holds one-character sex codes for up to three drivers. As with the other driver tables,
        /// the union keeps one row per distinct (crash, code) pair, so two drivers with the same
        /// code produce one row.
        /// </summary>
        private void PopulateTempTable_DriverGender(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#DriverGender"))
            {
                // Create the temp table   
                string cmdText = "CREATE TABLE #DriverGender (DriverGenderCrashID INTEGER NOT NULL, DriverGender VARCHAR(1) NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"INSERT INTO #DriverGender(DriverGenderCrashID, DriverGender)
                     SELECT ID, D1Sex AS DriverGender FROM CRASH WITH (NOLOCK) WHERE Animal=0 AND CrashType!=18
                     UNION SELECT ID, D2Sex AS DriverGender FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND Animal=0 AND CrashType!=18
                     UNION SELECT ID, D3Sex AS DriverGender FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND Animal=0 AND CrashType!=18 ";

                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @"INSERT INTO #DriverGender(DriverGenderCrashID, DriverGender)
                     SELECT ID, D1Sex AS DriverGender FROM CRASH WITH (NOLOCK)
                     UNION SELECT ID, D2Sex AS DriverGender FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1
                     UNION SELECT ID, D3Sex AS DriverGender FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 ";
                }

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// The table is named #DriverDistraction, and its crash column is DriverDistractedCrashID.
        /// The join clause and the dispatch switch both use the lower-case name
        /// '#driverdistraction'.
        /// </summary>
        private void PopulateTempTable_DriverDistractedBy(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#DriverDistraction"))
            {
                // Create the temp table 
                string cmdText = "CREATE TABLE #DriverDistraction (DriverDistractedCrashID INTEGER NOT NULL, DriverDistractedBy TINYINT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"INSERT INTO #DriverDistraction(DriverDistractedCrashID, DriverDistractedBy)
                        SELECT ID, D1DistractedBy AS DriverDistractedBy FROM CRASH WITH (NOLOCK) WHERE Animal=0 AND CrashType!=18
                        UNION SELECT ID, D2DistractedBy AS DriverDistractedBy FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, D3DistractedBy AS DriverDistractedBy FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND Animal=0 AND CrashType!=18 ";

                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @"INSERT INTO #DriverDistraction(DriverDistractedCrashID, DriverDistractedBy)
                        SELECT ID, D1DistractedBy AS DriverDistractedBy FROM CRASH WITH (NOLOCK)
                        UNION SELECT ID, D2DistractedBy AS DriverDistractedBy FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1
                        UNION SELECT ID, D3DistractedBy AS DriverDistractedBy FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 ";
                }

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Links each crash to its nearest intersection or intersections in Crash_Intersections and
        /// copies that intersection's bMaintBy value.
        /// </summary>
        private void PopulateTempTable_IntMaintBy(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#intmaintby"))
            {
                // Create the temp table 
                string cmdText = "CREATE TABLE #intmaintby (CrashID INTEGER NOT NULL, PtID varchar(40), bMaintBy bit)";
                // Unlike the other tables, PtID and bMaintBy are nullable here, and the crash
                // column is called CrashID; this is the name the join clause uses.
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @";with cte AS (SELECT ci.CrashID, MIN(ci.Distance) as MinDist FROM dbo.Crash_Intersections ci INNER JOIN dbo.Crash c ON ci.CrashID=c.ID  WHERE c.Animal=0 AND c.CrashType!=18 GROUP BY ci.CrashID)
INSERT INTO #intmaintby
 SELECT ci.CrashID, ci.PtID, i.bMaintBy  
 FROM dbo.Crash_Intersections ci INNER JOIN cte ON ci.CrashID=cte.CrashID AND ci.Distance=cte.MinDist
	INNER JOIN dbo.Intersection i ON ci.PtID=i.PtID";

                // The CTE takes the minimum Distance per crash, and the join back on both CrashID
                // and Distance keeps every intersection tied at that minimum, so a crash equally
                // close to two intersections gets two rows. The inner join to Intersection drops a
                // crash whose nearest PtID has no Intersection row. The leading semicolon ends any
                // earlier statement, which T-SQL requires before WITH. In this animal-inclusive
                // version, the CTE reads Crash_Intersections without joining Crash.
                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @";with cte AS (SELECT CrashID, MIN(Distance) as MinDist FROM dbo.Crash_Intersections GROUP BY CrashID)
INSERT INTO #intmaintby
 SELECT ci.CrashID, ci.PtID, i.bMaintBy  
 FROM dbo.Crash_Intersections ci INNER JOIN cte ON ci.CrashID=cte.CrashID AND ci.Distance=cte.MinDist
	INNER JOIN dbo.Intersection i ON ci.PtID=i.PtID ";
                }

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Holds per-vehicle special-category codes for up to three vehicles, gated by NoOfVeh in
        /// the same way as the driver tables.
        /// </summary>
        private void PopulateTempTable_VehicleSpecialCategory(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#VehSpecialCat"))
            {
                // Create the temp table  
                string cmdText = "CREATE TABLE #VehSpecialCat (VehSpecCatCrashID INTEGER NOT NULL, VehSpecCat TINYINT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                cmdText = @"INSERT INTO #VehSpecialCat(VehSpecCatCrashID, VehSpecCat)
                        SELECT ID, V1SpecCat AS VehSpecCat FROM CRASH WITH (NOLOCK) WHERE Animal=0 AND CrashType!=18
                        UNION SELECT ID, V2SpecCat AS VehSpecCat FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V3SpecCat AS VehSpecCat FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND Animal=0 AND CrashType!=18 ";
                // The animal-inclusive statement drops the Animal and CrashType conditions and
                // keeps the NoOfVeh limits.
                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @"INSERT INTO #VehSpecialCat(VehSpecCatCrashID, VehSpecCat)
                        SELECT ID, V1SpecCat AS VehSpecCat FROM CRASH WITH (NOLOCK)
                        UNION SELECT ID, V2SpecCat AS VehSpecCat FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1
                        UNION SELECT ID, V3SpecCat AS VehSpecCat FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 ";
                }

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Holds vehicle type values for up to three vehicles as text up to 100 characters, one row
        /// per distinct (crash, type) pair.
        /// </summary>
        private void PopulateTempTable_vehicletype(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#vehicletype"))
            {
                // Create the temp table  
                string cmdText = "CREATE TABLE #vehicletype (vehicletypeCrashID INTEGER NOT NULL, VehicleType VARCHAR(100) NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"INSERT INTO #vehicletype(vehicletypeCrashID, VehicleType)
                        SELECT ID, V1Type AS VehicleType FROM CRASH WITH (NOLOCK) WHERE Animal=0 AND CrashType!=18
                        UNION SELECT ID, V2Type AS VehicleType FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1 AND Animal=0 AND CrashType!=18
                        UNION SELECT ID, V3Type AS VehicleType FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 AND Animal=0 AND CrashType!=18 ";
                if (this._CrashModuleManager.AnimalCrashesIncluded)
                {
                    cmdText = @"INSERT INTO #vehicletype(vehicletypeCrashID, VehicleType)
                        SELECT ID, V1Type AS VehicleType FROM CRASH WITH (NOLOCK)
                        UNION SELECT ID, V2Type AS VehicleType FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>1
                        UNION SELECT ID, V3Type AS VehicleType FROM CRASH WITH (NOLOCK) WHERE NoOfVeh>2 ";
                }

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Builds a fixed ten-row map from calendar year to the number of years before the current
        /// year, using the server clock at creation. Example: if the server's current year is Y,
        /// the rows are (Y,0), (Y-1,1) and so on up to (Y-9,9).
        /// </summary>
        private void PopulateTempTable_PastYears(SqlConnection connection)
        {
            // The table is built once per session. A session that stays open across a change of
            // year keeps the offsets computed at creation.
            if (!CommonDBUtils.TempTableExists(connection, "#PastYears"))
            {
                // Create the temp table   
                string cmdText = "CREATE TABLE #PastYears (CrashYear INTEGER NOT NULL, PastYears INTEGER NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"INSERT INTO #PastYears(CrashYear, PastYears)
                    VALUES (year(getdate()), 0)
	                     ,(year(getdate()) - 1, 1)
	                     ,(year(getdate()) - 2, 2)
	                     ,(year(getdate()) - 3, 3)
	                     ,(year(getdate()) - 4, 4)
	                     ,(year(getdate()) - 5, 5)
	                     ,(year(getdate()) - 6, 6)
	                     ,(year(getdate()) - 7, 7)
	                     ,(year(getdate()) - 8, 8)
	                     ,(year(getdate()) - 9, 9)";

                // The table does not depend on CRASH or on the animal setting, so the same ten
                // rows result whichever way the flag is set.
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Unlike the driver and vehicle tables above, the truck tables read all three vehicle
        /// columns for every crash, with no NoOfVeh guard and no animal condition. The
        /// AnimalCrashesIncluded flag does not change their contents, but when it is off, the WHERE
        /// clause still removes rows whose shape record has a non-zero Animal.
        /// </summary>
        private void PopulateTempTable_TruckGVWR(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#truckgvwr"))
            {
                // Create the temp table   
                string cmdText = "CREATE TABLE #truckgvwr (GVWRid INTEGER NOT NULL, GVWR TINYINT NOT NULL)";
                // The key column is named GVWRid, and the join clause matches it against Crash.ID.
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"
INSERT INTO #truckgvwr(GVWRid, GVWR)
SELECT ID, V1TrGVWR AS GVWR FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V2TrGVWR AS GVWR FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V3TrGVWR AS GVWR FROM CRASH WITH (NOLOCK)
";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Uses the same all-vehicles union as #truckgvwr, keyed on ConfigId.
        /// </summary>
        private void PopulateTempTable_TruckConfiguration(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#truckconfiguration"))
            {
                // Create the temp table   
                string cmdText = "CREATE TABLE #truckconfiguration (ConfigId INTEGER NOT NULL, TrConfig TINYINT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"
INSERT INTO #truckconfiguration(ConfigId, TrConfig)
      SELECT ID, V1TrConfig AS TrConfig FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V2TrConfig AS TrConfig FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V3TrConfig AS TrConfig FROM CRASH WITH (NOLOCK)
";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Uses the same all-vehicles union as the other truck tables, keyed on BodyId.
        /// </summary>
        private void PopulateTempTable_TruckBodyType(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#truckbodytype"))
            {
                // Create the temp table   
                string cmdText = "CREATE TABLE #truckbodytype (BodyId INTEGER NOT NULL, TrBody TINYINT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"
INSERT INTO #truckbodytype(BodyId, TrBody)
      SELECT ID, V1TrBody AS TrBody FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V2TrBody AS TrBody FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V3TrBody AS TrBody FROM CRASH WITH (NOLOCK)
";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// The value column is BIT, so each crash has at most two rows here, one for each distinct
        /// flag value found across its three vehicles.
        /// </summary>
        private void PopulateTempTable_TruckHazardousMaterial(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#truckhazardousmaterial"))
            {
                // Create the temp table   
                string cmdText = "CREATE TABLE #truckhazardousmaterial (HazMatId INTEGER NOT NULL, TrHazardousMaterial bit NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"
INSERT INTO #truckhazardousmaterial(HazMatId, TrHazardousMaterial)
      SELECT ID, V1TrHazMat AS TrHazardousMaterial FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V2TrHazMat AS TrHazardousMaterial FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V3TrHazMat AS TrHazardousMaterial FROM CRASH WITH (NOLOCK)
";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Uses a BIT value column like #truckhazardousmaterial, so each crash has at most two
        /// rows, keyed on SpillId.
        /// </summary>
        private void PopulateTempTable_TruckSpill(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#truckspill"))
            {
                // Create the temp table   
                string cmdText = "CREATE TABLE #truckspill (SpillId INTEGER NOT NULL, TrSpill BIT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"
INSERT INTO #truckspill(SpillId, TrSpill)
      SELECT ID, V1TrSpill AS TrSpill FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V2TrSpill AS TrSpill FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V3TrSpill AS TrSpill FROM CRASH WITH (NOLOCK)
";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Holds automatic-system codes from all three vehicle columns for every crash, with no
        /// vehicle-count or animal condition, keyed on AutoSysId.
        /// </summary>
        private void PopulateTempTable_AutomaticSystem(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#automaticsystem"))
            {
                // Create the temp table   
                string cmdText = "CREATE TABLE #automaticsystem (AutoSysId INTEGER NOT NULL, AutomaticSystem TINYINT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"
INSERT INTO #automaticsystem(AutoSysId, AutomaticSystem)
      SELECT ID, V1AutoSys AS AutomaticSystem FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V2AutoSys AS AutomaticSystem FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V3AutoSys AS AutomaticSystem FROM CRASH WITH (NOLOCK)
";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }
        
        /// <summary>
        /// Uses the same all-vehicles union as the other automation tables, keyed on AutoSysLvlId.
        /// </summary>
        private void PopulateTempTable_AutomaticSystemLevel(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#automaticsystemlevel"))
            {
                // Create the temp table   
                string cmdText = "CREATE TABLE #automaticsystemlevel (AutoSysLvlId INTEGER NOT NULL, AutomaticSystemLevel TINYINT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"
INSERT INTO #automaticsystemlevel(AutoSysLvlId, AutomaticSystemLevel)
      SELECT ID, V1AutoSysLevel AS AutomaticSystemLevel FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V2AutoSysLevel AS AutomaticSystemLevel FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V3AutoSysLevel AS AutomaticSystemLevel FROM CRASH WITH (NOLOCK)
";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }

        /// <summary>
        /// Builds #automaticsystemengaged from all three vehicles' V*AutoSysEngaged columns.
        /// </summary>
        private void PopulateTempTable_AutomaticSystemEngaged(SqlConnection connection)
        {
            // As with the other automation tables, neither NoOfVeh nor the animal setting limits
            // the rows, and the existence check means the first build is reused for the rest of
            // the session.
            if (!CommonDBUtils.TempTableExists(connection, "#automaticsystemengaged"))
            {
                // Create the temp table   
                string cmdText = "CREATE TABLE #automaticsystemengaged (AutoSysEngId INTEGER NOT NULL, AutomaticSystemEngaged TINYINT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // Populate it
                cmdText = @"
INSERT INTO #automaticsystemengaged(AutoSysEngId, AutomaticSystemEngaged)
      SELECT ID, V1AutoSysEngaged AS AutomaticSystemEngaged FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V2AutoSysEngaged AS AutomaticSystemEngaged FROM CRASH WITH (NOLOCK)
UNION SELECT ID, V3AutoSysEngaged AS AutomaticSystemEngaged FROM CRASH WITH (NOLOCK)
";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);
            }
        }
        
        /// <summary>
        /// Creates a separate crash builder that shares the same module manager and hands it,
        /// together with the crash table name, to the base implementation. The using block disposes
        /// the nested builder once the base call returns or throws.
        /// </summary>
        protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
        {
            using (CrashFilterBuilder builder = new CrashFilterBuilder(_CrashModuleManager))
            {
                base.PopulateTempTable_SavedFilter(connection, equals, filterIDs, builder, "dbo.CRASH");
            }
        }
        #endregion
        
        #region Retrieve Records
        /// <summary>
        /// Every retrieval starts from Crash inner-joined to the shape table on ID, so a crash
        /// without a shape row can never be retrieved. The alias shp is referenced by the SELECT
        /// and WHERE fragments below.
        /// </summary>
        protected override string RetrieveRecords_BuildFromStatement()
        {
            return "FROM Crash WITH (NOLOCK) INNER JOIN RSUser.TTK_Crash_FEA shp WITH (NOLOCK) ON Crash.ID=shp.ID";
        }

        /// <summary>
        /// Turns the tables named by the current criteria into JOIN text. Tables that several
        /// criteria can share are checked with Contains before being added, so each is joined once.
        /// Each temp table is appended every time it is listed.
        /// </summary>
        protected override string RetrieveRecords_BuildJoinClause()
        {
            string joinClause = string.Empty;
            foreach (var table in base.ListCriteriaTables())
            {
                switch (table.ToLower())
                {
                    case "crash_intersections":
                        // The check string ends with a space and matches both this branch and the
                        // 'intersection' branch, because both append the same text.
                        if (!joinClause.Contains("INNER JOIN dbo.CRASH_Intersections "))
                            joinClause += " INNER JOIN dbo.CRASH_Intersections WITH (NOLOCK) ON Crash.ID=dbo.CRASH_Intersections.CrashID ";
                        break;
                    // Intersection is reached only through CRASH_Intersections. The link table is
                    // added first if it is missing, so the PtID join condition has something to
                    // refer to.
                    case "intersection":
                        // make sure the Crash_Intersections table is already in the Join. We need it to join
                        if (!joinClause.Contains("INNER JOIN dbo.CRASH_Intersections "))
                            joinClause += " INNER JOIN dbo.CRASH_Intersections WITH (NOLOCK) ON Crash.ID=dbo.CRASH_Intersections.CrashID ";
                        if (!joinClause.Contains("INNER JOIN dbo.Intersection "))
                            joinClause += " INNER JOIN dbo.Intersection WITH (NOLOCK) ON dbo.CRASH_Intersections.PtID=dbo.Intersection.PtID ";
                        break;
                    case "#driverintent":
                        // Inner joins to the multi-row temp tables can give one crash several
                        // rows. The DISTINCT in the SELECT fragment collapses them back to one row
                        // per crash.
                        joinClause += " INNER JOIN dbo.#DriverIntent ON Crash.ID=dbo.#DriverIntent.DriverIntentCrashID ";
                        break;
                    case "#harmfulevent" :
                        joinClause += " INNER JOIN #HarmfulEvent ON Crash.ID=#HarmfulEvent.HarmfulEventCrashID ";
                        break ;
                    case "#crashinvolvement" :
                        joinClause += " INNER JOIN #CrashInvolvement ON Crash.ID=#CrashInvolvement.CrashInvolvementCrashID  ";
                        break;
                    case "#hazact":
                        joinClause += " INNER JOIN #HazAct ON Crash.ID=#HazAct.HazActCrashID  ";
                        break;
                    case "fw_fwsegmst":
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_FWSegMst "))
                            joinClause += " INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON Crash.FWSegID=dbo.FW_FWSegMst.ID ";
                        break;
                    case "fw_fwsegirrdata":
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_FWSegIRRData "))
                            joinClause += " INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) ON Crash.FWSegID=dbo.FW_FWSegIRRData.FWSegID ";
                        break;
                    // ROAD_Traffic hangs off ROAD_Segment, which matches a crash when its MP lies
                    // between BMP and EMP inclusive. The segment join is added once, and the
                    // traffic table is LEFT-joined, so segments without traffic rows still match.
                    case "road_traffic":
                        // make sure the ROAD_Segment table is already in the join. We need it to join
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON Crash.FWSegID=dbo.ROAD_Segment.FWSegID AND Crash.MP>=dbo.ROAD_Segment.BMP AND Crash.MP<=dbo.ROAD_Segment.EMP ";
                        joinClause += " LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID ";
                        break;
                    case "zlkfw_fips":
                        // make sure the ROAD_Segment table is already in the join. We need it to join
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON Crash.FWSegID=dbo.ROAD_Segment.FWSegID AND Crash.MP>=dbo.ROAD_Segment.BMP AND Crash.MP<=dbo.ROAD_Segment.EMP ";
                        // The city or township code on the matched road segment is looked up in
                        // zlkFW_FIPS. This is an inner join, so segments with no matching FIPS
                        // code drop the crash.
                        joinClause += " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON dbo.ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
                        break;

                    case "#savedfilter" :
                        // The LEFT join keeps every crash. Crashes with no #SavedFilter row get
                        // NULL in its columns, so criteria can test for either presence or
                        // absence.
                        joinClause += " LEFT JOIN #SavedFilter ON Crash.ID=#SavedFilter.ID";
                        break;
                    case "#driverage":
                        joinClause += " INNER JOIN #DriverAge ON Crash.ID=#DriverAge.DriverAgeCrashID  ";
                        break;
                    case "#driverdistraction":
                        joinClause += " INNER JOIN #DriverDistraction ON Crash.ID=#DriverDistraction.DriverDistractedCrashID  ";
                        break;
                    case "#drivergender":
                        joinClause += " INNER JOIN #DriverGender ON Crash.ID=#DriverGender.DriverGenderCrashID  ";
                        break;
                    case "#mostharmfulevent":
                        joinClause += " INNER JOIN #MostHarmfulEvent ON Crash.ID=#MostHarmfulEvent.MostHarmfulEventCrashID ";
                        break;
                    case "#vehicledirection":
                        joinClause += " INNER JOIN #vehicledirection ON Crash.ID=#vehicledirection.VehicleDirectionCrashID ";
                        break;
                    case "#vehspecialcat":
                        joinClause += " INNER JOIN #VehSpecialCat ON Crash.ID=#VehSpecialCat.VehSpecCatCrashID ";
                        break;
                    case "#vehicletype":
                        joinClause += " INNER JOIN #vehicletype ON Crash.ID=#vehicletype.vehicletypeCrashID ";
                        break;
                    case "#drivercondition":
                        joinClause += " INNER JOIN #drivercondition ON Crash.ID=#drivercondition.driverconditionCrashID ";
                        break;
                    case "#pastyears":
                        // A LEFT join, so crashes older than the ten years in #PastYears still
                        // appear, with PastYears set to NULL.
                        joinClause += " LEFT JOIN #PastYears ON #PastYears.CrashYear=Crash.CrashYear ";
                        break;
                    case "#truckgvwr":
                        joinClause += " INNER JOIN #truckgvwr ON #truckgvwr.GVWRid=Crash.ID ";
                        break;
                    case "#truckconfiguration":
                        joinClause += " INNER JOIN #truckconfiguration ON #truckconfiguration.ConfigId=Crash.ID ";
                        break;
                    case "#truckbodytype":
                        joinClause += " INNER JOIN #truckbodytype ON #truckbodytype.BodyId=Crash.ID ";
                        break;
                    case "#truckhazardousmaterial":
                        joinClause += " INNER JOIN #truckhazardousmaterial ON #truckhazardousmaterial.HazMatId=Crash.ID ";
                        break;
                    case "#truckspill":
                        joinClause += " INNER JOIN #truckspill ON #truckspill.SpillId=Crash.ID ";
                        break;
                    case "#automaticsystem":
                        joinClause += " INNER JOIN #automaticsystem ON #automaticsystem.AutoSysId=Crash.ID ";
                        break;
                    case "#automaticsystemlevel":
                        joinClause += " INNER JOIN #automaticsystemlevel ON #automaticsystemlevel.AutoSysLvlId=Crash.ID ";
                        break;
                    case "#automaticsystemengaged":
                        joinClause += " INNER JOIN #automaticsystemengaged ON #automaticsystemengaged.AutoSysEngId=Crash.ID ";
                        break;
                    case "#intmaintby":
                        joinClause += " INNER JOIN #intmaintby ON #intmaintby.CrashID=Crash.ID ";
                        break;
                    // Crash already appears in the FROM fragment, so it needs no join.
                    case "crash":
                        //Do nothing table will always be there
                        break;
                    // Any table listed in RoadFilterTempTables, as well as road_segment itself,
                    // needs the road segment join. The BETWEEN here is inclusive, the same as the
                    // >= and <= form used above, and the Contains check matches either form. Names
                    // that match no case add nothing.
                    default:
                        // make sure table isn't already in the join
                        if (table.EqualsIgnoreCase("road_segment") || base.RoadFilterTempTables.Contains(table.ToLower()))
                            if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                                joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON Crash.FWSegID=dbo.ROAD_Segment.FWSegID AND Crash.MP BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP ";
                        break;
                }
            }
            // The crash joins come first, followed by whatever the base builder adds for the
            // layer-independent criteria.
            return joinClause + base.RetrieveRecords_BuildJoinClause();
        }

        protected override string RetrieveRecords_BuildSelectStatement()
        {
            // DISTINCT returns one row per crash even when the joined temp tables produce several
            // matches for it. Example: a crash whose three drivers all match a #DriverAge
            // criterion yields a single ID/UID pair.
            return "SELECT DISTINCT shp.ID, shp.UID ";
        }

        /// <summary>
        /// Extends the base WHERE text. When animal crashes are hidden, it appends a test on the
        /// shape table's Animal column.
        /// </summary>
        protected override string RetrieveRecords_BuildWhereClause()
        {
            string animalsClause = string.Empty;
            if (!_CrashModuleManager.AnimalCrashesIncluded)
            {
                // The fragment begins with AND, so it relies on the base clause already containing
                // a condition for it to follow.
                animalsClause = " AND shp.Animal=0 ";
            }
            return base.RetrieveRecords_BuildWhereClause() + animalsClause;
        }

        protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            // The shared temp tables are built first, then the crash-specific ones, all on the
            // connection the retrieval query will use.
            base.RetrieveRecords_PopulateTempTables(connection);//populate temp tables that are common to Blackspots and roadsoft

            foreach (var table in ListCriteriaTempTables())
            {
                // Each temp-table name maps to its builder. Names without a case here, such as
                // #crashinvolvement and #savedfilter, are skipped by this loop, although the join
                // clause still refers to them.
                switch (table.ToLower())
                {
                    case "#drivercondition":
                        this.PopulateTempTable_DriverCondition(connection);
                        break;
                    case "#hazact":
                        this.PopulateTempTable_HazAct(connection);
                        break;
                    case "#driverintent":
                        this.PopulateTempTable_DriverIntent(connection);
                        break;
                    case "#harmfulevent":
                        this.PopulateTempTable_HarmfulEvent(connection);
                        break;
                    case "#driverage":
                        this.PopulateTempTable_DriverAge(connection);
                        break;
                    case "#driverdistraction":
                        this.PopulateTempTable_DriverDistractedBy(connection);
                        break;
                    case "#drivergender":
                        this.PopulateTempTable_DriverGender(connection);
                        break;
                    case "#mostharmfulevent":
                        this.PopulateTempTable_MostHarmfulEvent(connection);
                        break;
                    case "#vehicledirection":
                        this.PopulateTempTable_VehicleDirection(connection);
                        break;
                    case "#vehspecialcat":
                        this.PopulateTempTable_VehicleSpecialCategory(connection);
                        break;
                    case "#vehicletype":
                        this.PopulateTempTable_vehicletype(connection);
                        break;
                    case "#pastyears":
                        this.PopulateTempTable_PastYears(connection);
                        break;
                    case "#truckgvwr":
                        this.PopulateTempTable_TruckGVWR(connection);
                        break;
                    case "#truckconfiguration":
                        this.PopulateTempTable_TruckConfiguration(connection);
                        break;
                    case "#truckbodytype":
                        this.PopulateTempTable_TruckBodyType(connection);
                        break;
                    case "#truckhazardousmaterial":
                        this.PopulateTempTable_TruckHazardousMaterial(connection);
                        break;
                    case "#truckspill":
                        this.PopulateTempTable_TruckSpill(connection);
                        break;
                    case "#automaticsystem":
                        this.PopulateTempTable_AutomaticSystem(connection);
                        break;
                    case "#automaticsystemlevel":
                        this.PopulateTempTable_AutomaticSystemLevel(connection);
                        break;
                    case "#automaticsystemengaged":
                        this.PopulateTempTable_AutomaticSystemEngaged(connection);
                        break;
                    case "#intmaintby":
                        this.PopulateTempTable_IntMaintBy(connection);
                        break;

                }
            }
        }
        #endregion

        #region Saved Filters and Map Selection Filters

        /// <summary>
        /// Saves the crashes currently selected on the map as a named filter. It reads their UD10
        /// values for this session and layer, replaces the current criteria with a single '='
        /// criterion over that list, and calls Save.
        /// </summary>
        public override void SaveMapSelectionAsFilter(string filterName, string group, bool filterShared, short saveAsFilterID)
        {
            // The map selection is matched to crashes through the shape table's uid, and DISTINCT
            // keeps each UD10 value once.
            string sql = @"SELECT DISTINCT c.UD10 FROM dbo.MapSelection sel WITH (NOLOCK) 
   INNER JOIN RSUser.TTK_Crash_FEA shp WITH (NOLOCK) ON sel.uid=shp.uid 
   INNER JOIN Crash c WITH (NOLOCK) ON shp.ID=c.ID
WHERE UserSessionID=@SessionID AND LayerID=@LayerType";

            // The session ID and layer type go in as parameters rather than being concatenated
            // into the SQL. The DataTable is disposed when the block ends.
            using (DataTable results = DALUtils.Inline.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                           sql,
                                                           "@SessionID", CoreUtils.GlobalUserInfo.GetSessionIDString(),
                                                           "@LayerType", (short)_RSLayerType))
            {
                // ToString on a DBNull value gives an empty string, so a selected crash with no
                // UD10 adds an empty entry. An empty selection produces an empty list.
                List<string> crashNumbers = results.AsEnumerable().Select(r => r["UD10"].ToString()).ToList();

                // Create filter with field, operator, and value listed above
                base.Clear();
                // Clear runs before the field lookup, so the criteria list holds only the new
                // criterion. First throws InvalidOperationException if no property field is named
                // ud10, ignoring case.
                FilterField field = base.FilterFields.Where(ff => ff.Type == FilterFieldType.Property && ff.Name.EqualsIgnoreCase("ud10")).First();
                List<string> values = new List<string>() { string.Format("Manually Selected Items (Saved Network Name): {0}", filterName) };

                // The crash numbers become the criterion's values, and the single display string
                // records the filter name. Example: for the name 'North', the display text is
                // 'Manually Selected Items (Saved Network Name): North'.
                FilterCriteria criteria = InstantiateFilterCriteria(field, "=", crashNumbers, values, (byte)1);
                base.CriteriaList.Add(criteria);
                // The display string built above is saved as the filter description, along with
                // the caller's group, sharing flag and target filter ID.
                this.Save(filterName, values[0], filterShared, saveAsFilterID, group);
            }
           

            
        }
        #endregion

        #region Retrieved Records

        /// <summary>
        /// Sets the caption after a retrieval, using the number of rows returned and the current
        /// animal setting.
        /// </summary>
        protected override void UpdateRetrievedRecordsCaption()
        {

            // Because the SELECT is DISTINCT, the row count equals the number of distinct crashes
            // retrieved.
            int records = base.RetrievedRecords.Rows.Count;
            string animalsMessageSuffix = string.Empty;
            if (this._CrashModuleManager.AnimalCrashesIncluded)
                animalsMessageSuffix = " (animal crashes included)";
            else
                animalsMessageSuffix = " (animal crashes excluded)";
            // Example: 25 rows with animals hidden gives '25 crash(es) found (animal crashes
            // excluded)'. Zero rows gives 'No Records for criteria found. (animal crashes
            // excluded)'.
            if (records > 0)
                base.RetrievedRecordsCaption = string.Format("{0} crash(es) found{1}", records, animalsMessageSuffix);
            else
                base.RetrievedRecordsCaption = string.Format("No Records for criteria found.{0}", animalsMessageSuffix);
        }

        #endregion
    }
}
