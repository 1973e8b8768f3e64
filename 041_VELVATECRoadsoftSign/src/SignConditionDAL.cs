#region

using System;
using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

#endregion

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Per-sign condition ratings within an inspection.
    /// </summary>
    public class SignConditionDAL : DALBase, ISignConditionDAL
    {
        public SignConditionDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.4
        /// RS:			N/A
        /// Arguments:	@InspectID smallint | int | bigint = unique inspection identifier
        ///             @SupportID smallint | int | bigint = Condition weight for Sign on support
        ///             @SignID smallint | int | bigint = Condition weight for Sign
        /// Date:		Nov 5, 2008
        /// Return:		DataTable
        /// Description:
        /// Purpose:    Only available from LDC; always throws here.
        /// --+-->
        #endregion 
        public DataTable GetSignCondition(int inspectionID, int supportID, int signID)
        {
            // Always throws; no stored procedure is called for this path.
            throw new NotImplementedException(
                "GetSignCondition should only be called from LDC, unless you want to create the Stored Proc for RS.");
        }

        public DataTable GetSignConditions(int inspectionID)
        {
            // Lists every sign condition recorded for the inspection.
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_ListSignConditions",
                                   "@InspectID", inspectionID);
        }

        public void Save(SignCondition signCondition, DbTransaction transaction)
        {
            // Runs on the caller's transaction, so it commits together with the inspection write.
            Procs.ExecuteNonQuery(transaction, "SIGN_UpdateSignCondition",
                                  "@InspectID", signCondition.InspectionID,
                                  "@SignID", signCondition.SignID,
                                  "@SignCond", signCondition.Condition,
                                  "@SignPriority", signCondition.Priority);
        }
    }
}
