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
    /// Inspection data access. Some methods run on the caller's DbTransaction and others on their
    /// own connection, so the two kinds are not atomic with each other.
    /// </summary>
    public class InspectionDAL : DALBase, IInspectionDAL
    {
        public InspectionDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.2	
        /// LDC:        SignDevice-On-Device-Desktop-Synchronization-LLD-v01.docx
        /// RS:			N/A
        /// Arguments:	@Id INT - sign inspection unique identifier 
        /// Date:		August 29, 2007
        /// Return:		void
        /// 
        /// Description Asset/AssetImport LDC:
        /// Purpose:    Deletes the inspection with the given id.
        /// Note:       LDC has a corresponding DAL..
        /// 
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_DeleteInspection]
        /// 		@ID = 13
        /// --+-->
        #endregion
        public void Delete(Inspection inspection, DbTransaction transaction)
        {
            // Runs on the caller's transaction, so the delete commits or rolls back with the rest
            // of that unit of work. A null inspection throws here before any call is made.
            Procs.ExecuteNonQuery(transaction, "SIGN_DeleteInspection",
                                  "@ID", inspection.ID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec-6-3
        /// LDC Foot:   SignDevice-On-Device-Desktop-Synchronization-LLD-v02.03.doc
        /// RS:			N/A
        /// Arguments:	@supportID INT - support unique identifier (mount unique id)
        /// Date:		October 30, 2007
        /// Return:		DataTable	
        /// 
        /// Description:
        /// Purpose:    Retrieves all inspections for a given support (mount).
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_ListInspections]   @SupportID = 179
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// --+-->
        #endregion 
        public DataTable GetInspections(int supportID)
        {
            // Runs outside any transaction, so rows written by an uncommitted transaction
            // elsewhere may not be visible here.
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_ListInspections",
                                      "@SupportID", supportID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Appendix_4_-_Database_Stored_Procedure_Specifications
        /// LDC Foot:   SignDevice-On-Device-Desktop-Synchronization-LLD-v02.03.doc
        /// RS:			N/A
        /// Arguments:	@supportID INT - support unique identifier (mount unique id)
        /// Date:		December 18, 2007
        /// Return:		DataTable	
        /// 
        /// Description:
        /// Purpose:    Gets the oldest inspection
        /// Test:
        /// 
        ///DECLARE	@RETURN_VALUE int
        ///EXEC	@RETURN_VALUE = [dbo].[SIGN_Inspection_Get_OldestFirst]    @SupportID = 197
        ///SELECT	'Return Value' = @RETURN_VALUE
        /// --+-->
        #endregion 
        public DataTable GetOldestFirst(int supportID, DbTransaction transaction)
        {
            // Uses the transaction, so rows written earlier in the same unit of work are visible
            // to this query.
            return Procs.GetDataTable(transaction, "SIGN_Inspection_Get_OldestFirst",
                                      "@SupportID", supportID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.2	
        /// LDC:        SignDevice-On-Device-Desktop-Synchronization-LLD-v03.docx
        /// RS:			N/A
        /// Arguments:	@Id INT - inspection unique identifier
        /// Date:		August 15, 2007
        /// Return:		DataTable	
        /// 
        /// Description LDC:
        /// Purpose:    Retrieves the inspection with the given id.
        /// 
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_GetInspection]
        /// 		@ID = 13
        /// --+-->
        #endregion 
        public DataTable GetInspection(int inspectionID)
        {
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_GetInspection",
                                      "@ID", inspectionID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec-6-3
        /// LDC Foot:   SignDevice-On-Device-Desktop-Synchronization-LLD-v02.03.doc
        /// RS:			N/A
        /// Arguments:	@supportID INT - support unique identifier (mount unique id)
        /// Date:		August 22, 2007
        /// Return:		DataTable	
        /// 
        /// Description:
        /// Purpose:    Retrieves the last inspection for a given support (mount).
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_Inspection_GetLastInspection]   @SupportID = 179
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// --+-->
        #endregion 
        public DataTable GetLastInspection(int supportID)
        {
            // This is the only call in the class that leaves out the boolean flag, so it uses
            // whatever overload Procs picks for that signature.
            return Procs.GetDataTable(ConnectionProvider, "SIGN_Inspection_GetLastInspection",
                                      "@SupportID", supportID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.2	
        /// LDC Doc:    SignDevice-On-Device-Desktop-Synchronization-LLD-v03.docx
        /// LDC Section: 6.4.2.2
        /// RS:			Rs.sup.cnd1.ImportSubFolders
        /// Arguments:	@ConvertFrom SMALLINT - the condition or obstruction
        /// Arguments:  @cType TINYINT - the sign or support code - 1 for sign, 2 for support
        /// Date:		August 15, 2007
        /// Return:		short
        /// 
        /// Description LDC:
        /// Purpose: Gets the CondWt or ObstrWt value for a condition or obstruction for sign or 
        /// support.
        /// 
        /// @ConvertFrom is the Condition or Obstruction Value
        /// @cType is 1 for condition, 2 for obstruction.
        /// -->
        #endregion 
        public short PriorityConvert(Condition condition, byte signType)
        {
            // The scalar is cast to short? and a missing result becomes 0, so an unknown condition
            // gets weight 0 rather than an error. The cast throws if the procedure returns any
            // type other than short.
            return ((short?)Procs.GetScalar(ConnectionProvider, true, "SIGN_CondWt_ObstrWt_Get_Weighting",
                                            "@ConvertFrom", (short)condition, "@Type", signType)) ?? 0;
        }
        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.2	
        /// LDC Doc:    SignDevice-On-Device-Desktop-Synchronization-LLD-v03.docx
        /// LDC Section: 6.4.2.2
        /// RS:			Rs.sup.cnd1.ImportSubFolders
        /// Arguments:	@ConvertFrom SMALLINT - the condition or obstruction
        /// Arguments:  @cType TINYINT - the sign or support code - 1 for sign, 2 for support
        /// Date:		August 15, 2007
        /// Return:		short
        /// 
        /// Description LDC:
        /// Purpose: Gets the CondWt or ObstrWt value for a condition or obstruction for sign or 
        /// support.
        /// 
        /// -->
        #endregion 
        public short PriorityConvert(Obstruction obstruction, byte signType)
        {           
            // Same lookup as the Condition overload. The enum is cast to its short value, so the
            // condition and obstruction codes share one number space, and the type byte is what
            // tells them apart.
            return ((short?)Procs.GetScalar(ConnectionProvider, true, "SIGN_CondWt_ObstrWt_Get_Weighting",
                                            "@ConvertFrom", (short)(obstruction), "@Type", signType)) ?? 0;
        }
        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.2	
        /// LDC Doc:    SignDevice-On-Device-Desktop-Synchronization-LLD-v03.docx
        /// LDC Section: 6.4.2.2
        /// RS:			Rs.sup.cnd1.ImportSubFolders
        /// Arguments:	@ConvertFrom SMALLINT - the condition or obstruction
        /// Arguments:  @cType TINYINT - the sign or support code - 1 for sign, 2 for support
        /// Date:		August 15, 2007
        /// Return:		short
        /// 
        /// Description LDC:
        /// Purpose: Gets the CondWt or ObstrWt value for a condition or obstruction for sign or 
        /// support.
        /// 
        /// -->
        #endregion 
        public short PriorityConvert(short conditionOrObstruction, byte signType)
        {
            // Raw-value overload for callers that already hold the code as a short.
            return ((short?)Procs.GetScalar(ConnectionProvider, true, "SIGN_CondWt_ObstrWt_Get_Weighting",
                                            "@ConvertFrom", conditionOrObstruction, "@Type", signType)) ?? 0;
        }
        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.2	
        /// LDC Doc:    SignDevice-On-Device-Desktop-Synchronization-LLD-v03.docx
        /// LDC Section: 6.4.2.2
        /// RS:			Rs.sup.cnd1.ImportSubFolders
        /// Arguments:	@ConvertFrom SMALLINT - the condition or obstruction
        /// Arguments:  @cType TINYINT - the sign or support code - 1 for sign, 2 for support
        /// Date:		August 15, 2007
        /// Return:		short
        /// 
        /// Description LDC:
        /// Purpose: Gets the CondWt or ObstrWt value for a condition or obstruction for sign or 
        /// support.
        ///
        /// -->
        #endregion 
        public short PriorityConvert(short conditionOrObstruction, byte signType, DbTransaction transaction)
        {
            // Transactional variant. It must be used inside an open transaction so the lookup
            // shares that connection, and it returns 0 when no row is found.
            return ((short?)Procs.GetScalar(transaction, "SIGN_CondWt_ObstrWt_Get_Weighting",
                                            "@ConvertFrom", conditionOrObstruction, "@Type", signType)) ?? 0;
        }
        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.2	
        /// LDC:        SignDevice-On-Device-Desktop-Synchronization-LLD-v03.docx
        /// RS:			N/A
        /// Arguments:	@ID INT - inspection unique identifier
        ///             @InspecDate DATETIME - date of the inspection
        ///             @SuppCond SMALLINT - 
        ///             @Obstruct SMALLINT
        ///             @sInspectors VARCHAR(50)
        ///             @bNightInsp BIT
        ///             @Memo VARCHAR(50)
        ///             @SuppPriority SMALLINT
        ///             @ObstrPriority SMALLINT
        /// Date:		August 15, 2007
        /// Return:		void	
        /// 
        /// Description LDC:
        /// 1.    This procedure allows for the update of the following entities: Inspection
        /// 2.    Key in Inspection.ID from either ROADSoft or the Handheld, to determine AssetID on which to operate
        /// 
        /// -->
        #endregion 
        public void Save(Inspection inspection, DbTransaction transaction)
        {
            // The null check runs before any database work, so nothing is written for a null
            // argument.
            if (inspection == null) 
                throw new ArgumentNullException("inspection", "Parameter 'inspection' can not be null.");
            // Runs on the caller's transaction, so the update commits or rolls back with the rest
            // of that unit of work.
            Procs.ExecuteNonQuery(transaction, "SIGN_UpdateInspection",
                                  "@ID", inspection.ID,
                                  "@InspecDate", inspection.Date,
                                  "@SuppCond", inspection.SupportCondition,
                                  "@Obstruct", inspection.Obstruction,
                                  "@sInspectors", inspection.Inspectors,
                                  "@bNightInsp", inspection.IsNightInspection,
                                  "@Memo", inspection.Memo,
                                  "@SuppPriority", inspection.SupportPriority,
                                  "@ObstrPriority", inspection.ObstructionPriority);
        }

        /// <summary>
        /// A null priority is passed through as a null parameter; what the procedure does with null
        /// is decided there.
        /// </summary>
        public void SetPriorities(int inspectionId, int? conditionPriority, int? obstrutionPriority, DbTransaction transaction)
        {
            Procs.ExecuteNonQuery(transaction, "SIGN_Inspection_UpdatePriorities",
                                   "@inspectionID", inspectionId,
                                   "@supportPriority", conditionPriority,
                                   "@obstructionPriority", obstrutionPriority);
        }
    }
}
