/*
 * Wraps traffic-count stored procedures behind static helpers: station and count insertion,
 * existence and UID lookups, per-shape inventory segment loading and the NTFA import calls. Each
 * helper either opens its own SqlConnection from the global user connection info or goes through
 * DAL or Procs with that same info. Each runs one procedure per call, except the segment loader,
 * which runs one per shape, and no state is shared between calls. The insert and segment helpers
 * let failures surface, while the two lookups swallow every exception and return a sentinel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LorlaRel.RENNORIX;
using Rsc = VELVATEC.Roadsoft.Core.CoreUtils.GlobalResourceHandler;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficCount.OM;

using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.TrafficCount
{
    internal static partial class Utils
    {
        public static int AddNewCount( int StationID )
        {
            int retval = -1;
            using ( SqlConnection conn =
                new SqlConnection( ( CoreUtils.GlobalUserInfo.ConnectionInfo as SqlServerConnectionInfo ).ADONETConnectionString ) )
            {
                conn.Open();

                using ( SqlCommand comm = conn.CreateCommand() )
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.CommandText = "TCOUNT_StationCountInsert";
                    comm.Parameters.Add( "@StationID", DbType.Int32 ).Value = StationID;

                    SqlParameter retId = new SqlParameter( "@ID", SqlDbType.Int );
                    retId.Direction = ParameterDirection.Output;
                    comm.Parameters.Add( retId );

                    comm.ExecuteNonQuery();

                    // Parses the string form of the output value, so a DBNull @ID becomes an empty
                    // string and int.Parse throws FormatException.
                    retval = int.Parse( comm.Parameters[ "@ID" ].Value.ToString() );
                }

                conn.Close();
            }
            return retval;
        }

        /// <summary>
        /// Reports whether the AverageCount column of the first returned row is above zero for the
        /// GUID. Every exception, including a missing column or a non-int value in the cast, is
        /// swallowed, so false means either no averages or a failed lookup.
        /// </summary>
        public static bool AverageDataExists( Guid AvgID )
        {
            bool retval = false;

            try
            {
                using ( SqlConnection conn =
                    new SqlConnection( ( CoreUtils.GlobalUserInfo.ConnectionInfo as SqlServerConnectionInfo ).ADONETConnectionString ) )
                {
                    conn.Open();

                    using ( SqlCommand comm = conn.CreateCommand() )
                    {
                        comm.CommandText = "TRAFFIC_AverageExists";
                        comm.CommandType = CommandType.StoredProcedure;

                        comm.Parameters.Add( "@AverageID", SqlDbType.UniqueIdentifier ).Value = AvgID;

                        // SingleRow lets the provider stop after the first row; only that row is
                        // read.
                        using ( SqlDataReader reader = comm.ExecuteReader( CommandBehavior.SingleRow ) )
                        {
                            if ( reader.HasRows )
                            {
                                reader.Read();
                                if ( (int)reader[ "AverageCount" ] > 0 )
                                {
                                    retval = true;
                                }
                            }
                            reader.Close();
                        }
                    }

                    conn.Close();
                }
            }
            catch ( SqlException )
            {
            }
            catch ( Exception )
            {
            }

            return retval;
        }

        /// <summary>
        /// method to create a new default station object
        /// </summary>
        /// <param name="viewManager"></param>
        /// <param name="PRNo"></param>
        /// <returns></returns>
        public static bool CreateStation( ViewManager viewManager, int PRNo, double milepoint, out int stationID )
        {
            try
            {
                // Set first because an out parameter must be assigned on every path; it stays 0
                // when the lookup finds no segment.
                stationID = 0;
                // The milepoint is rounded to three decimals here and again in the insert, so the
                // lookup and the stored station use the same value.
                using ( DataTable t = DAL.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetSegID_Ptid",
                    "@PRNO", PRNo, "@MP", Math.Round( milepoint, 3 ) ) )
                {
                    if ( t.Rows.Count > 0 )
                    {
                        int segID = (int)t.Rows[ 0 ][ "ID" ];
                        string PtID = t.Rows[ 0 ][ "BPT" ].ToString();
                        // Offset of the station from the segment's beginning milepoint: for
                        // example, 4.12345 rounds to 4.123, and with a Bmp of 4.000 this gives
                        // 0.123. The Bmp column must hold a decimal for the unboxing cast to
                        // succeed.
                        decimal refmileage = (decimal)Math.Round( milepoint, 3 ) - (decimal)t.Rows[ 0 ][ "Bmp" ];
                        int UID;
                        int.TryParse( t.Rows[ 0 ][ "UID" ].ToString(), out UID );

                        List<IDbDataParameter> ls = new List<IDbDataParameter>();
                        SqlParameter p = new SqlParameter( "@ID", SqlDbType.Int );
                        p.Direction = ParameterDirection.Output;
                        ls.Add( p );
                        Procs.ExecuteNonQueryWithOutput( CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationInsert", ls,
                            "@PRNo", PRNo, "@PtID", PtID, "@FWSegID", segID, "@MP", Math.Round( milepoint, 3 ), "@RefMiles", refmileage );
                        // Read after execution because the procedure fills the output parameter; a
                        // non-positive ID is reported as false.
                        stationID = (int)p.Value;
                        if ( stationID > 0 )
                            return true;
                        return false;
                    }
                    else
                        return false;
                }

            }
            catch ( Exception ex )
            {
                // Any failure, including a cast or database error, is rethrown as
                // TrafficCountException with the full exception text, stack trace included, as its
                // message.
                throw new TrafficCountException( ex.ToString() );
            }
        }

        /// <summary>
        /// method to get the inventory segment records for the shapes of the given layer
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        public static DataTable GetSelectedInventorySegmentData(
            LorlaRel.RENNORIX.DRAROVEL_LayerVector layer )
        {
            // One table collects the rows for every shape; with an empty layer it ends up holding
            // only the UID column.
            DataTable segmentDataTable = new DataTable();

            try
            {
                foreach ( DRAROVEL_Shape shp in layer.Loop() )
                {
                    // A fresh connection is opened and closed for each shape, so n shapes cost n
                    // connections and n procedure calls.
                    using ( SqlConnection connection = new SqlConnection(
                        ( CoreUtils.GlobalUserInfo.ConnectionInfo as SqlServerConnectionInfo ).ADONETConnectionString ) )
                    {
                        connection.Open();
                        using ( SqlCommand command = connection.CreateCommand() )
                        {
                            command.CommandText = "TCOUNT_GetInventorySegmentData";
                            command.CommandType = CommandType.StoredProcedure;
                            command.Parameters.Add( "@UID", DbType.Int32 ).Value = shp.Uid;
                            using ( SqlDataReader r = command.ExecuteReader() )
                            {
                                // Load merges this shape's rows into those already in the table,
                                // and the first reader defines its schema.
                                segmentDataTable.Load( r );
                            }
                        }
                        connection.Close();
                    }
                }
            }
            catch ( Exception ex )
            {
                // Wraps the failure with a fixed message and the original as its inner exception;
                // no partial table is returned.
                throw new TrafficCountException( "Exception trying to update the Segment Grid selection for the current station.", ex );
            }
            // Added only after all loads finish, outside the try block.
            segmentDataTable.Columns.Add( new DataColumn( "UID", typeof( int ) ) );
            return segmentDataTable;
        }



        /// <summary>
        /// Returns the UID from the first row for the counter, or -1 when no row comes back or any
        /// exception occurs.
        /// </summary>
        public static int GetUIDForCounterID( int CounterID )
        {
            try
            {
                using ( SqlConnection conn =
                    new SqlConnection( ( CoreUtils.GlobalUserInfo.ConnectionInfo as SqlServerConnectionInfo ).ADONETConnectionString ) )
                {
                    conn.Open();

                    using ( SqlCommand comm = conn.CreateCommand() )
                    {
                        comm.CommandText = "TRAFFIC_GetUIDForCounterID";
                        comm.CommandType = CommandType.StoredProcedure;

                        comm.Parameters.Add( "@CounterID", DbType.Int32 ).Value = CounterID;

                        using ( SqlDataReader reader = comm.ExecuteReader( CommandBehavior.SingleRow ) )
                        {
                            if ( reader.HasRows )
                            {
                                reader.Read();
                                // Returning from inside the using blocks still disposes the reader
                                // and the connection.
                                return (int)reader[ "UID" ];
                            }
                            reader.Close();
                        }
                    }

                    conn.Close();
                }
            }
            catch ( SqlException ) { }
            catch ( Exception ) { }

            return -1;
        }

        public static DataTable ImportConflictedData( DataTable table )
        {
            return DAL.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_NTFAImport", "@DataSet", table );
        }

        public static DataSet CheckForLocalConflictsAndImportNonConflicted( DataTable table )
        {
            // Asks DAL for the results as a table array collected in one DataSet; the table is
            // again passed as @DataSet.
            return DAL.GetDataSet( CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_NTFAPreImport", DAL.StoredProcedureReturnType.TableArray, 440, "@DataSet", table );
        }
    }
}
