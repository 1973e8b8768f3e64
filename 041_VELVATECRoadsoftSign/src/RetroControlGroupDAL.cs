#region

using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

#endregion

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Condition-based replacement groups. Same structure as the blanket groups, but keyed by
    /// Condition instead of ReplacementYear.
    /// </summary>
    public class RetroControlGroupDAL : DALBase, IRetroControlGroupDAL
    {
        public RetroControlGroupDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #region description

        /// <!--+
        /// DOC ID:		SB-9
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Replacement-Cycles.Condition->Delete
        ///				Tools.Batch-Setup.ReplacementWizardPage1
        /// Arguments:	@Id INT
        /// Date:		Septermber 12, 2007
        /// Return:		void
        /// 
        /// Description:
        /// Purpose: Deletes a retro control group
        /// 
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_DeleteRetroControlGroup]
        /// 		@ID = 1
        /// 				
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion

        public void Delete(int retroControlGroupID)
        {
            // Deletes regardless of usage. Check SignsAssigned beforehand if assigned groups must
            // be kept.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_DeleteRetroControlGroup",
                                  "@ID", retroControlGroupID);
        }

        #region description

        /// <!--+
        /// DOC ID:		SB-7
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Replacement-Cycles.Condition
        ///				Tools.Batch-Setup.ReplacementWizardPage1
        /// Arguments:	@Id INT
        /// Date:		Septermber 12, 2007
        /// Return:		DataTable
        /// 
        /// Description:
        /// Purpose: Gets one retro control group record.
        /// 
        /// Test: 
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_GetRetroControlGroup]
        /// 		@ID = 1
        ///
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion

        public DataTable GetRetroControlGroup(int retroControlGroupID)
        {
            // Returns zero or one row for the ID.
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_GetRetroControlGroup",
                                      "@ID", retroControlGroupID);
        }

        #region description

        /// <!--+
        /// DOC ID:		SB-5
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Replacement-Cycles.Condition
        ///				Tools.Batch-Setup.ReplacementWizardPage1
        ///				LDC.LoadRetroControlGroup
        /// Arguments:	None
        /// Date:		May 9, 2007
        /// Return:		DataTable
        /// 
        /// Description:
        /// Purpose: ListRetroControlGroups
        /// --+--->
        #endregion

        public DataTable GetRetroControlGroups()
        {
            // Inline SQL sorted by Description. Its column list must stay in step with the
            // SIGN_RetroControlGroup table.
            return Inline.GetDataTable(ConnectionProvider, true,
                                          "SELECT s.ID, s.Description, s.Condition, s.Memo " +
                                          "From SIGN_RetroControlGroup s " +
                                          "ORDER BY s.Description ");
        }

        #region description

        /// <!--+
        /// DOC ID:		
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Replacement-Cycles.Condition->Delete
        /// Arguments:	@Id INT
        /// Date:		Septermber 12, 2007
        /// Return:		int? 
        /// 
        /// Description:
        /// Purpose: Checks if retro control group is in use.
        /// 
        /// Test:@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_RetroControlGroupUsed]
        /// 		@ID = 1
        /// 				
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion

        public int? SignsAssigned(int retroControlGroupID)
        {
            // Null when no scalar is returned. A non-int result throws on the cast.
            return (int?) Procs.GetScalar(ConnectionProvider, true, "SIGN_RetroControlGroupUsed",
                                          "@ID", retroControlGroupID);
        }

        #region description

        /// <!--+
        /// DOC ID:		
        ///	LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Replacement-Cycles.Condition->Update
        ///				Tools.Batch-Setup.ReplacementWizardPage1
        /// Arguments:	@Id INT
        ///				@Condition SMALLINT
        ///				@Description VARCHAR
        ///				@Memo VARCHAR
        /// Date:		Septermber 12, 2007
        /// Return:		void
        /// 
        /// Description:
        /// Purpose: Updates or creates retro control group record.
        /// 
        /// Test: 
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_UpdateRetroControlGroup]
        /// 		@ID = 0, @Condition = 0, @Description = 'Poor', 	@Memo = 'unit test'
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion
        public void Save(RetroControlGroup retroControlGroup)
        {
            // Handles both insert and update through the ID, like the blanket group save.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_UpdateRetroControlGroup",
                                  "@ID", retroControlGroup.ID,
                                  "@Condition", retroControlGroup.Condition,
                                  "@Description", retroControlGroup.Description,
                                  "@Memo", retroControlGroup.Memo);
        }
    }
}
