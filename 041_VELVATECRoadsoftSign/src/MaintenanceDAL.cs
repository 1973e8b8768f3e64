#region

using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

#endregion

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Maintenance work records, one call per operation, each on its own connection.
    /// </summary>
    public class MaintenanceDAL : DALBase, IMaintenanceDAL
    {
        public MaintenanceDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.7
        /// LDC Doc:    SignDevice-On-Device-Desktop-Synchronization-LLD-v03.docx
        /// RS:			N/A
        /// Arguments:	@ID INT - the maintenance unique identifier
        /// Date:		August 15, 2007
        /// Return:		void	
        /// 
        /// Description LDC:
        /// Purpose: The following stored procedure should delete a record in the Maint table based on 
        /// the unique id that is passed in the paramater.
        /// 
        /// -->
        #endregion 
        public void Delete(Maintenance maintenance)
        {
            // A null maintenance throws before any call is made. The delete is keyed only on ID.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_DeleteMaintenance",
                                  "@ID", maintenance.ID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.7
        /// LDC Doc:    SignDevice-On-Device-Desktop-Synchronization-LLD-v03.docx
        /// RS:			N/A
        /// Arguments:	@SupportID INT - support unique identifier (same as mount unique id)
        /// Date:		August 15, 2007
        /// Return:		DataTable
        /// 
        /// Description LDC:
        /// Purpose: This is a stored procedure that lists the maintenance records.
        /// 
        /// -->
        #endregion 
        public DataTable GetMaintenanceItemsDT(int supportID)
        {
            // Lists every maintenance row for one support.
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_ListMaintenance",
                                   "@SupportID", supportID);
        }

        #region description

        /// <!--+
        /// DOC ID:		
        /// Date:		nn ___ ___
        /// Return:		DataTable
        /// 
        /// Description:
        /// Purpose: Gets maintenance item applicable to the support.
        /// 
        /// Test: 
        /// 
        /// 	DECLARE	@RETURN_VALUE int
        /// 	EXEC	@RETURN_VALUE = [dbo].[SIGN_GetMaintenance]
        /// 		@ID = 0
        /// 
        /// -->
        #endregion
        public DataTable GetMaintenanceItemDT(int maintID)
        {
            // Returns an empty table when no row matches the ID.
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_GetMaintenance",
                                      "@ID", maintID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.7
        /// LDC:        LDC_Supplemental_Spec_Tables.doc
        /// RS:			Rs.sup.SaveWork
        /// Arguments:	@Id INT
        ///				@WorkDate DATETIME
        ///				@WorkType INT
        ///				@WorkReason INT
        ///				@WorkAuthorization INT
        ///				@sCrew VARCHAR
        ///				@Memo VARCHAR
        /// Date:		September 4, 2007
        /// Return:		void
        /// 
        /// Description LDC:
        /// Purpose: UPDATE MAINTENANCE
        /// 
        /// Test: 
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_UpdateMaintenance]
        /// @ID = @workID, 
        /// @WorkDate = @workDate 
        /// @WorkType = @workType 
        /// @WorkReason = @workReason 
        /// @WorkAuthorization = @workAuth 
        /// @sCrew	= @sCrew 
        /// @Memo = @memo
        /// 
        /// -->
        #endregion
        public void Save(Maintenance maintenance)
        {
            // Type and Reason are sent by ID, so both must be non-null or a NullReferenceException
            // is thrown before the call.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_UpdateMaintenance",
                                  "@ID", maintenance.ID,
                                  "@WorkDate", maintenance.Date,
                                  "@WorkType", maintenance.Type.ID,
                                  "@WorkReason", maintenance.Reason.ID,
                                  "@WorkAuthorization", maintenance.Authorization,
                                  "@sCrew", maintenance.Crew,
                                  "@Memo", maintenance.Memo);
        }
    }
}
