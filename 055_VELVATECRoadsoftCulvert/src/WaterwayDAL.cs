/*
 * Maintains the lookup list of waterway names: listing, duplicate and in-use checks, insert or
 * update, and delete. The checks and writes run stored procedures, while the list comes from an
 * inline SQL query sorted by name. Save picks insert or update from the ID, with 0 meaning a new
 * waterway whose database-assigned ID is returned through an output parameter. Both checks turn a
 * scalar result into a boolean in the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Data Access Layer for the Waterway Class
    /// </summary>
    public class WaterwayDAL : DALBase, IWaterwayDAL
    {
        public WaterwayDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        { }

        public void Delete(short id)
        {
            Procs.ExecuteNonQuery(ConnectionProvider, "CulvertWaterway_Delete", "@ID", id);
        }

        public bool InUse(short id)
        {
            object count = Procs.GetScalar(ConnectionProvider, "CulvertWaterway_CheckInUse", "@ID", id);
            // A null or DBNull result counts as not in use.
            if (count != null && count != DBNull.Value)
            {
                bool inUse = false;
                // The result is true only when its text parses as a boolean true, such as "True";
                // text that does not parse leaves inUse false.
                bool.TryParse(count.ToSafeString(), out inUse);
                return inUse;
            }
            return false;
        }

        public bool IsDuplicate(string name, short id)
        {
            // Handled like InUse: null, DBNull or text that is not a boolean all give false.
            object count = Procs.GetScalar(ConnectionProvider, "CulvertWaterway_CheckIsDuplicate", "@ID", id, "@Name", name);

            if (count != null && count != DBNull.Value)
            {
                bool isDupe = false;
                bool.TryParse(count.ToSafeString(), out isDupe);
                return isDupe;
            }

            return false;
        }

        public DataTable GetWaterways()
        {
            string sqlQuery;

            sqlQuery = @"SELECT s.ID,  s.Name FROM CULV_Water s  ORDER BY s.Name ";

            return Inline.GetDataTable(ConnectionProvider, true, sqlQuery);
        }

        public short Save(Waterway waterway)
        {
            if (waterway.ID == 0)
            {
                // The output parameter is declared SmallInt to match the short ID this method
                // returns.
                List<IDbDataParameter> outputParams = new List<IDbDataParameter>(new SqlParameter[]
                {
                    new SqlParameter("@ID", SqlDbType.SmallInt)
                    {
                        Direction = ParameterDirection.Output
                    }
                });

                Procs.ExecuteNonQueryWithOutput(ConnectionProvider, "CulvertWaterway_Insert", outputParams,
                    "@Name", waterway.Name);

                // The new waterway's ID is the value the insert procedure put in the output
                // parameter.
                return (short)outputParams[0].Value;
            }
            else
            {
                Procs.ExecuteNonQuery(ConnectionProvider, true, "CulvertWaterway_Update",
                    "@ID", waterway.ID,
                    "@Name", waterway.Name);
                // An update keeps the existing ID, so the caller gets an ID back from both
                // branches.
                return waterway.ID;
            }
        }
    }
}
