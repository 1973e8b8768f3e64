#region

using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

#endregion

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Blanket replacement groups, each with a replacement year. The list query is inline SQL; the
    /// other operations use stored procedures.
    /// </summary>
    public class RetroBlanketGroupDAL : DALBase, IRetroBlanketGroupDAL
    {
        public RetroBlanketGroupDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #region description

        /// <!--+
        /// DOC ID:		SB-5
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Replacement-Cycles.Blanket->Delete
        ///				Tools.Batch-Setup.ReplacementWizardPage2
        /// Arguments:	@Id INT
        /// Date:		Septermber 12, 2007
        /// Return:		void
        /// 
        /// Description:
        /// Purpose: Deletes a retro blanket group
        /// 
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_DeleteRetroBlanketGroup]
        /// 		@ID = 26
        /// 				
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion

        public void Delete(int retroBlanketGroupID)
        {
            // The delete does not check usage. Callers can consult SignsAssigned first, because
            // the delete itself does not.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_DeleteRetroBlanketGroup",
                                  "@ID", retroBlanketGroupID);
        }

        #region description

        /// <!--+
        /// DOC ID:		SB-4
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Replacement-Cycles.Blanket
        ///				Tools.Batch-Setup.ReplacementWizardPage2
        /// Arguments:	@Id INT
        /// Date:		Septermber 11, 2007
        /// Return:		DataTable
        /// 
        /// Description:
        /// Purpose: Lets the city engineer know what retro blanket group are in use.
        /// 
        /// Test: 
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_GetRetroBlanketGroup]
        /// 		@ID = 2
        ///
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion

        public DataTable GetRetroBlanketGroup(int retroBlanketGroupID)
        {
            // Returns zero or one row for the ID.
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_GetRetroBlanketGroup",
                                      "@ID", retroBlanketGroupID);
        }

        #region description

        /// <!--+
        /// DOC ID:		SB-2
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Replacement-Cycles.Blanket
        ///				Tools.Batch-Setup.ReplacementWizardPage2
        ///				LDC.LoadRetroBlanketGroup
        /// Arguments:	None
        /// Date:		May 9, 2007
        /// Return:		DataTable
        /// 
        /// Description:
        /// Purpose: ListRetroBlanketGroups
        /// --+--->
        #endregion

        public DataTable GetRetroBlanketGroups()
        {
            // Sorted by Description so lists show groups alphabetically. The column names must
            // match the SIGN_RetroBlanketGroup table.
            return Inline.GetDataTable(ConnectionProvider, true,
                                          "SELECT s.ID, s.Description, s.ReplacementYear, s.Memo " +
                                          "FROM SIGN_RetroBlanketGroup s " +
                                          "ORDER BY s.Description");
        }

        #region description

        /// <!--+
        /// DOC ID:		
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Replacement-Cycles.Blanket->Delete
        /// Arguments:	@Id INT
        /// Date:		Septermber 12, 2007
        /// Return:		int? 
        /// 
        /// Description:
        /// Purpose: Checks if retro blanket group is in use.
        /// 
        /// Test:@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_RetroBlanketGroupUsed]
        /// 		@ID = 26
        /// 				
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion

        public int? SignsAssigned(int retroBlanketGroupID)
        {
            // Returns null when the procedure returns no value. The cast throws if the scalar
            // comes back as anything other than int.
            return (int?) Procs.GetScalar(ConnectionProvider, true, "SIGN_RetroBlanketGroupUsed",
                                          "@ID", retroBlanketGroupID);
        }

        #region description

        /// <!--+
        /// DOC ID:		SB-6
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Replacement-Cycles.Blanket->Update
        ///				Tools.Batch-Setup.ReplacementWizardPage2
        /// Arguments:	@Id INT
        ///				@ReplacementYear INT
        ///				@Description VARCHAR
        ///				@Memo VARCHAR
        /// Date:		Septermber 12, 2007
        /// Return:		void
        /// 
        /// Description:
        /// Purpose: Updates or creates retro blacket group record.
        /// 
        /// Test: 
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_UpdateRetroBlanketGroup]
        /// 		@ID = 26, 
        /// 		@ReplacementYear = 25, 	
        /// 		@Description = N'%%ROADSoft%% Sign Retroreflective Blanket Replacement Group', 
        /// 		@Memo = N'Test'
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion
        public void Save(RetroBlanketGroup retroBlanketGroup)
        {
            // The same procedure both updates and creates a row, with the ID deciding which; a
            // test call in the header uses ID 0.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_UpdateRetroBlanketGroup",
                                  "@ID", retroBlanketGroup.ID,
                                  "@ReplacementYear", retroBlanketGroup.ReplacementYear,
                                  "@Description", retroBlanketGroup.Description,
                                  "@Memo", retroBlanketGroup.Memo);
        }
    }
}
