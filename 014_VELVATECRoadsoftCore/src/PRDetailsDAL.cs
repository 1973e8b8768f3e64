/*
 * Looks up a PR's beginning and ending milepoints and the other PRs that intersect it, all inside
 * one database transaction. GetIntersectingPRs first calls a stored procedure and copies its two
 * output parameters onto the caller's PRDetails. It then reads a second procedure's rows into
 * IntersectingPR objects. The supplied details object is therefore both the input and changed as a
 * side effect.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Provides access to the details for a PR
    /// </summary>
    public class PRDetailsDAL : DALBase, IPRDetailsDAL
    {
        #region Constructor

        /// <summary>
        /// DALBase keeps the provider, and GetIntersectingPRs passes it back to
        /// ExecuteDbTransaction as ConnectionProvider.
        /// </summary>
        public PRDetailsDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        {
            
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a list of all PR's that intersect with a set of Segments for a given owned PR.
        /// </summary>
        /// <param name="details">Shared.PRDetails model</param>
        public List<IntersectingPR> GetIntersectingPRs(PRDetails details)
        {
            var intersectingPRs = new List<IntersectingPR>();
            // Both procedure calls share the transaction handed to this lambda, and the list this
            // lambda fills is what it returns.
            return ExecuteDbTransaction(transaction =>
                {
                    using (var command = transaction.CreateCommand())
                    {
                        command.CommandText = "ROAD_GetPRMilepoints";
                        command.CommandType = CommandType.StoredProcedure;

                        // The details object must also be a PR, because the PR number is read
                        // through this cast.
                        command.AddParameterWithValue("@PRNo", ((PR)details).PRNo);

                        // Precision 6 with scale 3 holds values of up to 999.999, with three
                        // decimal places.
                        var parameter = command.AddParameter("@BMP", DbType.Decimal);
                        parameter.Precision = 6;
                        parameter.Scale = 3;
                        parameter.Direction = ParameterDirection.Output;

                        parameter = command.AddParameter("@EMP", DbType.Decimal);
                        parameter.Precision = 6;
                        parameter.Scale = 3;
                        parameter.Direction = ParameterDirection.Output;
                        
                        // The output values can only be read once the command has run, and the
                        // casts below need both of them to come back as non-null decimals.
                        command.ExecuteNonQuery();

                        details.BMP = (decimal) command.Parameters["@BMP"].Value;
                        details.EMP = (decimal)command.Parameters["@EMP"].Value;
                    }

                    var prDataTable = Procs.GetDataTable(transaction, "dbo.ROAD_GetIntersectingPRs", 
                        "@PRNo", ((PR)details).PRNo);

                    // Each row must give PRNo as an int and MP as a decimal for the casts to
                    // succeed; an empty result gives an empty list.
                    foreach (DataRow row in prDataTable.Rows)
                    {
                        var prNo = (int) row["PRNo"];
                        var fullName = row["FullName"].ToString();
                        var mp = (decimal) row["MP"];
                        var intersectingPR = new IntersectingPR(prNo, fullName, mp);
                        intersectingPRs.Add(intersectingPR);
                    }

                    return intersectingPRs;
                }
                , ConnectionProvider
                , null);
        }

        #endregion
    }
}
