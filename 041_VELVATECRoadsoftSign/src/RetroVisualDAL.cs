#region using

using DALRINOR.Common.DB.PCL;
using System.Data;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

#endregion

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Nighttime visual audit records.
    /// </summary>
    public class RetroVisualDAL : DALBase, IRetroVisualDAL
    {
        public RetroVisualDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-Spec 6.4.6.
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        /// RS:			N/A
        /// Arguments:	@retroVisualID INT
        /// Date:		August 28, 2007
        /// Return:		DataTable
        /// Description:
        /// Purpose: Get one retroreflective visual nighttime audit record.
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_GetRetroVisual]	@ID = 14
        /// 				
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// --+-->
        #endregion

        public DataTable GetRetroVisual(int retroVisualID)
        {
            // Returns zero or one row for the ID.
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_GetRetroVisual",
                                      "@ID", retroVisualID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-Spec 6.4.6.
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        /// RS:			Sign.Retro-Page3.Audit
        ///				Rs.sup.SaveAudit
        /// Arguments:	@ID INT
        ///				@Date SMALLDATETIME
        ///				@ProcedureType
        ///				@Condition INT
        ///				@Inspectors VARCHAR(50)
        ///				@Vehicle TINYINT
        ///				@SixtyYearsPlus BIT
        ///				@HeadlightsChecked BIT
        ///				@Memo VARCHAR(50)
        /// Date:		April 2, 2007
        /// Return:		void
        /// 
        /// Description:
        /// Purpose: cond.sheeting.load.nighttime.SaveAudit
        /// 
        /// Test:
        /// 		declare @RETURN_VALUE int
        ///          exec @RETURN_VALUE = SIGN_UpdateRetroVisual
        /// 			@ID = 13,
        /// 			@Date = '20001010', 
        /// 			@ProcedureType = 0, 
        /// 			@Condition = 1, 
        /// 			@Inspectors = 'Inspector', 
        /// 			@Vehicle = 2, 
        /// 			@SixtyYearsPlus = 1,
        /// 			@HeadlightsChecked = 1,
        /// 			@Memo = 'NADA'
        /// 		select	'Return Value' = @RETURN_VALUE
        /// --+-->
        #endregion
        public void Save(RetroVisual retroVisual)
        {
            // The values are passed as they are; type conversion is left to Procs and the
            // procedure.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_UpdateRetroVisual",
                                  "@ID", retroVisual.ID,
                                  "@Date", retroVisual.Date,
                                  "@ProcedureType", retroVisual.ProcedureType,
                                  "@Condition", retroVisual.Condition,
                                  "@Inspectors", retroVisual.Inspectors,
                                  "@Vehicle", retroVisual.Vehicle,
                                  "@SixtyYearsPlus", retroVisual.SixtyYearsPlus,
                                  "@HeadlightsChecked", retroVisual.HeadlightsChecked,
                                  "@Memo", retroVisual.Memo);
        }
    }
}
