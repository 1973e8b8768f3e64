/*
 * Reads and writes crash weighting schemes in SQL Server, mostly through stored procedures. Each
 * of the two read methods runs one procedure, keyed by a weight id or a user id, and returns the
 * result as a DataTable. Save does all its work in one transaction. It clears the user's LastUsed
 * flags, inserts the weight header and reads the id back from an output parameter, then writes
 * fifty detail rows under that id, one per group item. If any step fails, the whole transaction is
 * rolled back and the error surfaces as a CrashOMException, so either all rows are written or none
 * are.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Crash.OM;

namespace VELVATEC.Roadsoft.Crash
{
    /// <summary>
    /// The connection provider given to the constructor is held by DALBase, and the two read
    /// methods use it, while Save takes its connection from a separate provider.
    /// </summary>
    public class WeightDAL : DALBase, IWeightDAL
    {
        /// <summary>
        /// Passes the provider straight to DALBase and keeps no other state of its own, so one
        /// instance can serve repeated calls.
        /// </summary>
        public WeightDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        {
        }

        #region IWeightDAL Members
        public DataTable GetWeight(int weightID)
        {
            return Procs.GetDataTable(ConnectionProvider, true, "CRASH_GetWeight", "@weightID", weightID);
        }

        public DataTable GetWeightNameList(int userID)
        {
            return Procs.GetDataTable(ConnectionProvider, true, "CRASH_GetWeightNameList", "@userID", userID);
        }

        public int Save(Weight wt)
        {
            // Starts as the caller's id so the header insert can receive it as @WtID. It is
            // overwritten with the procedure's output before any detail row is written, and that
            // output is what Save returns.
            int weightid = wt.WtID;
            // Gets its connection from the provider reached through OM.DAL.OMDAL cast to IDAL, not
            // from the provider given to this instance. If those two providers differ, Save and
            // the read methods work against different connections.
            using (var conn = ((IDAL)OM.DAL.OMDAL).ConnectionProvider.CreateConnection(true))
            {
                // The connection has to be open before BeginTransaction can be called. Every later
                // command runs through trans, so they all share this connection and this
                // transaction.
                conn.Open();
                using (var trans = conn.BeginTransaction())
                {
                    try
                    {
                        // Sets the flag only on the in-memory object. The header insert below
                        // passes a literal true for @LastUsed rather than reading this property.
                        wt.LastUsed = true;
                        //set previous weight lastused value to false
                        string sql = @"UPDATE CRASH_WeightUser
                           SET LastUsed = 0
                           WHERE UserID = @ID";
                        // Resets LastUsed to 0 on every CRASH_WeightUser row for this user, inside
                        // the transaction and before the header insert passes @LastUsed as true.
                        // If the save fails, the rollback restores the old flags.
                        Inline.ExecuteNonQuery(trans, sql,"@ID", wt.UserID);
                        // Builds the output parameter by hand because the procedure reports the
                        // header's id back through @ReturnID. ExecuteNonQueryWithOutput binds this
                        // list alongside the name/value pairs.
                        List<IDbDataParameter> outputParams = new List<IDbDataParameter>();
                        // Declared as SmallInt, so the value read back is a 16-bit number, and ids
                        // outside the Int16 range cannot pass through this parameter.
                        var returnIdParam = new SqlParameter("@ReturnID", SqlDbType.SmallInt);
                        returnIdParam.Direction = ParameterDirection.Output;
                        outputParams.Add(returnIdParam);
                        // Inserts the header row. The incoming id, name, Shared, user, Owner and a
                        // literal true for LastUsed go in as name/value pairs, and the procedure
                        // fills @ReturnID.
                        Procs.ExecuteNonQueryWithOutput(trans, "CRASH_Weight_Insert", outputParams,
                            "@WtID", weightid, "@WeightName", wt.WtName, "@Shared", wt.Shared, "@UserID",
                            wt.UserID,
                            "@Owner", wt.Owner, "@LastUsed", true);
                        // Reads the id only after the call has finished. The cast unboxes Value as
                        // Int16, so anything other than a short, including a database null, throws
                        // here; because this is inside the try, that also triggers the rollback.
                        // The value then widens to int for the detail rows and for the return
                        // value.
                        weightid = (Int16)returnIdParam.Value;



                        // The first of fifty CRASH_WeightSet_Insert calls, all keyed by the id
                        // just returned and by the weight name. Each row carries a group name, a
                        // fixed item label, a count and a weight. Every per-item row passes -999
                        // as the count; only the five "At Least x" rows pass a real threshold
                        // count taken from the object.
                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.NoVeh_GroupName, "@GroupItem",
                            "Each Vehicle", "@Count", -999, "@Weight", wt.NoVeh_EaWt);

                        // Threshold row for vehicles. With NoVeh_AtLeastCount = 3 and
                        // NoVeh_AtLeastWt = 10, the stored row has item "At Least x Vehicles",
                        // count 3 and weight 10, next to the "Each Vehicle" row with count -999.
                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.NoVeh_GroupName, "@GroupItem",
                            "At Least x Vehicles", "@Count", wt.NoVeh_AtLeastCount, "@Weight",
                            wt.NoVeh_AtLeastWt);

                        // The fatality pair follows the same each/at-least layout under
                        // K_GroupName, using the K_ weight and count fields.
                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.K_GroupName, "@GroupItem",
                            "Each Fatality", "@Count", -999, "@Weight", wt.K_EaWt);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.K_GroupName, "@GroupItem",
                            "At Least x Fatalities", "@Count", wt.K_AtLeastCount, "@Weight",
                            wt.K_AtLeastWt);

                        // Injury rows come in each/at-least pairs for A, B and C, in that order,
                        // and each pair takes its own weight and count fields.
                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.A_GroupName, "@GroupItem",
                            "Each A Injury", "@Count", -999, "@Weight", wt.A_EaWt);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.A_GroupName, "@GroupItem",
                            "At Least x A Injuries", "@Count", wt.A_AtLeastCount, "@Weight",
                            wt.A_AtLeastWt);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.A_GroupName, "@GroupItem",
                            "Each B Injury", "@Count", -999, "@Weight", wt.B_EaWt);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.A_GroupName, "@GroupItem",
                            "At Least x B Injuries", "@Count", wt.B_AtLeastCount, "@Weight",
                            wt.B_AtLeastWt);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.A_GroupName, "@GroupItem",
                            "Each C Injury", "@Count", -999, "@Weight", wt.C_EaWt);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.A_GroupName, "@GroupItem",
                            "At Least x C Injuries", "@Count", wt.C_AtLeastCount, "@Weight",
                            wt.C_AtLeastWt);

                        // Light-condition group: eight rows under Lt_GroupName, each a fixed label
                        // with count -999 and the matching Lt_ weight. Labels such as "Other",
                        // "Unknown" and "Uncoded & Errors" appear again in later groups, so only
                        // the group name tells those rows apart.
                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Lt_GroupName, "@GroupItem",
                            "Daylight", "@Count", -999, "@Weight", wt.Lt_Day);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Lt_GroupName, "@GroupItem",
                            "Dawn", "@Count", -999, "@Weight", wt.Lt_Dawn);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Lt_GroupName, "@GroupItem",
                            "Dusk", "@Count", -999, "@Weight", wt.Lt_Dusk);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Lt_GroupName, "@GroupItem",
                            "Dark, Lighted", "@Count", -999, "@Weight", wt.Lt_DarkLt);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Lt_GroupName, "@GroupItem",
                            "Dark, Unlighted", "@Count", -999, "@Weight", wt.Lt_DarkNotLt);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Lt_GroupName, "@GroupItem",
                            "Other", "@Count", -999, "@Weight", wt.Lt_Other);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Lt_GroupName, "@GroupItem",
                            "Unknown", "@Count", -999, "@Weight", wt.Lt_Unknown);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Lt_GroupName, "@GroupItem",
                            "Uncoded & Errors", "@Count", -999, "@Weight", wt.Lt_Uncoded);

                        // Weather group: twelve rows under Wthr_GroupName, one per condition
                        // label, each with count -999 and its Wthr_ weight.
                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Clear", "@Count", -999, "@Weight", wt.Wthr_Clear);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Cloudy", "@Count", -999, "@Weight", wt.Wthr_Cloud);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Fog", "@Count", -999, "@Weight", wt.Wthr_Fog);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Rain", "@Count", -999, "@Weight", wt.Wthr_Rain);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Snow", "@Count", -999, "@Weight", wt.Wthr_Snow);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Severe Crosswind", "@Count", -999, "@Weight", wt.Wthr_Wind);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Sleet or Hail", "@Count", -999, "@Weight", wt.Wthr_Hail);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Blowing Snow", "@Count", -999, "@Weight", wt.Wthr_BlwSnow);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Blowing Sand, Soil, Dirt", "@Count", -999, "@Weight", wt.Wthr_Dirt);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Smoke", "@Count", -999, "@Weight", wt.Wthr_Smoke);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Unknown", "@Count", -999, "@Weight", wt.Wthr_Unknown);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Wthr_GroupName, "@GroupItem",
                            "Uncoded & Errors", "@Count", -999, "@Weight", wt.Wthr_Uncoded);

                        // Road-surface group: thirteen rows under Srf_GroupName, each with count
                        // -999 and the matching Srf_ weight.
                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Dry", "@Count", -999, "@Weight", wt.Srf_Dry);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Wet", "@Count", -999, "@Weight", wt.Srf_Wet);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Icy", "@Count", -999, "@Weight", wt.Srf_Icy);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Snowy", "@Count", -999, "@Weight", wt.Srf_Snow);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Mud, Dirt, Gravel", "@Count", -999, "@Weight", wt.Srf_Mud);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Slush", "@Count", -999, "@Weight", wt.Srf_Slush);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Debris", "@Count", -999, "@Weight", wt.Srf_Debris);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Water", "@Count", -999, "@Weight", wt.Srf_Water);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Sand", "@Count", -999, "@Weight", wt.Srf_Sand);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Oily", "@Count", -999, "@Weight", wt.Srf_Oil);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Other", "@Count", -999, "@Weight", wt.Srf_Other);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Unknown", "@Count", -999, "@Weight", wt.Srf_Unknown);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Srf_GroupName, "@GroupItem",
                            "Uncoded & Errors", "@Count", -999, "@Weight", wt.Srf_Uncoded);

                        // Traffic-control group: six rows under Trf_GroupName, each with count
                        // -999 and the matching Trf_ weight.
                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Trf_GroupName, "@GroupItem",
                            "Signal", "@Count", -999, "@Weight", wt.Trf_Signal);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Trf_GroupName, "@GroupItem",
                            "Stop Sign", "@Count", -999, "@Weight", wt.Trf_Stop);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Trf_GroupName, "@GroupItem",
                            "Stop Sign with Flashing Beacon", "@Count", -999, "@Weight", wt.Trf_Beacon);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Trf_GroupName, "@GroupItem",
                            "Yield Sign", "@Count", -999, "@Weight", wt.Trf_Yield);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Trf_GroupName, "@GroupItem",
                            "None", "@Count", -999, "@Weight", wt.Trf_None);

                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.Trf_GroupName, "@GroupItem",
                            "Uncoded & Errors", "@Count", -999, "@Weight", wt.Trf_Uncoded);

                        // The last detail row, a single item under CC_GroupName whose weight comes
                        // from NoContribCir.
                        Procs.ExecuteNonQuery(trans, "CRASH_WeightSet_Insert",
                            "@ID", weightid, "@WeightName", wt.WtName, "@GroupName",
                            wt.CC_GroupName, "@GroupItem",
                            "No Contributing Circumstances", "@Count", -999, "@Weight", wt.NoContribCir);

                        // Commits only after all fifty detail rows succeed. Until this point none
                        // of the update, header or detail writes are permanent.
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the update, the header insert, the id cast or a
                        // detail insert lands here. Rolling back undoes the LastUsed reset as well
                        // as any partial inserts.
                        trans.Rollback();
                        // Wraps the original exception as the inner exception, so callers see a
                        // single exception type while the underlying cause stays available.
                        throw new CrashOMException("Failed inserting Crash Weights into the database.", ex);
                    }

                    // Reached only after a successful commit. On failure the throw skips this
                    // line, and the using blocks dispose the transaction and the connection
                    // instead.
                    conn.Close();
                }
            }
            // The returned id is the @ReturnID value from the header insert, which need not equal
            // the WtID the caller passed in.
            return weightid;
        }
        #endregion
    }
}
