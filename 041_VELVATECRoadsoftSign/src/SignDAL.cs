#region

using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

#endregion

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Sign rows, which are always addressed by both sign ID and support ID.
    /// </summary>
    public class SignDAL : DALBase, ISignDAL
    {
        public SignDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #region description

        /// <!--+
        /// DOC ID:		Appendix_4_-_Database_Stored_Procedure_Specifications
        /// LDC Foot:   SignDevice-On-Device-Desktop-Synchronization-LLD-v02.03.doc
        /// RS:			N/A
        /// Arguments:	@SignID INT - Sign unique identifier
        ///             @SupportID - Support unique identifier
        /// Date:		August 15, 2007
        /// Return:		void	
        /// 
        /// Description:
        /// Purpose:    Deletes a specified sign
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_DeleteSign]   @SignID = 1349, @SupportID = 197
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// --+-->
        #endregion 
        public void Delete(int signID, int supportID)
        {
            // Both IDs are required; sign IDs are paired with their support in every call in this
            // class.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_DeleteSign",
                                  "@SignID", signID,
                                  "@SupportID", supportID);
        }

        #region description

        /// <!--+
        /// DOC ID:		SIGN_ArchiveSign
        /// LDC Foot:   SignDevice-On-Device-Desktop-Synchronization-LLD-v02.03.doc
        /// RS:			Rs.sup.SignMeasurement.DeleteSign
        /// Arguments:	@SignID INT
        ///             @SupportID INT
        /// Date:		October 12,2007
        /// Return:		void	
        /// 
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_ArchiveSign]
        /// 
        /// 		@SignID = 1390, @SupportID=197
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion 
        public void Archive(int signID, int supportID)
        {
            // Archive and UnArchive are a pair, with UnArchive reversing this call.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_ArchiveSign",
                                   "@SignID", signID,
                                   "@SupportID", supportID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.4
        /// LDC Again:  SignDevice-On-Device-Desktop-Synchronization-LLD-v02.03.doc  
        /// RS:			N/A
        /// Arguments:	@SupportID smallint | int | bigint = Condition weight for Sign on support
        ///             @SignID smallint | int | bigint = Condition weight for Sign              
        /// Date:		Nov 5, 2008
        /// Return:		DataTable
        /// Description:
        /// Purpose:    Allows to get the category weight upon import
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_CategoryWt_Get_SignsFuncCatWeighting]
        /// 		@SupportID = 1,
        /// 		@SignID = 1
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// --+-->
        #endregion 
        public DataTable GetCategoryWeight(int supportID, int signID)
        {
           // Returns a table rather than a scalar, so callers read the weight from the rows.
           return Procs.GetDataTable(ConnectionProvider, true, "SIGN_CategoryWt_Get_SignsFuncCatWeighting",
                                    "@SupportID", supportID,
                                    "@SignID", signID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-Spec 6.4.5.2
        /// LDC Foot:   SignDevice-On-Device-Desktop-Synchronization-LLD-v02.03.doc 
        /// RS:			Sign.Measurement-Page3.Inspection
        /// Arguments:	@SupportID INT - Mount id
        ///             @SignID INT - Sign id
        /// Date:		September 6, 2007
        /// Return:		DataTable	
        /// 
        /// Description:
        /// Purpose:    Gets the last inspection id performed on a sign.
        /// Test:
        /// 
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_Inspection_Get_LastInspecIDForSign]
        /// 		@SupportID = 10,
        /// 		@SignID = 22
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// 
        /// GO
        /// 
        /// -->
        #endregion 
        public DataTable GetLastInspectionID(int supportID, int signID, DbTransaction transaction)
        {
            // Transactional, so an inspection inserted earlier in the same unit of work is visible
            // to this query.
            return Procs.GetDataTable(transaction, "SIGN_Inspection_Get_LastInspecIDForSign",
                                  "@SupportID", supportID,
                                  "@SignID", signID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.2	
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        /// RS:			N/A
        /// Arguments:	@ID INT
        ///             @SupportID INT
        /// Date:		August 21, 2007
        /// Return:		DataTable	
        /// 
        /// Description:
        /// Purpose: Gets one sign record.
        /// Test:
        /// 
        /// DECLARE	@RETURN_VALUE int
        /// 	EXEC	@RETURN_VALUE = [dbo].[SIGN_GetSign]
        /// 	@ID = 1225,
        /// 	@SupportID = 179 
        /// 		
        /// 	SELECT	'Return Value' = @RETURN_VALUE
        /// 
        /// 	GO
        /// 
        /// 
        /// -->
        #endregion 
        public DataTable GetSign(int signID, int supportID)
        {
            // Needs both IDs; an ID pair that does not match returns an empty table.
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_GetSign",
                                   "@ID", signID,
                                   "@SupportID", supportID);
        }

        public DataTable GetSigns(int supportID)
        {
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_ListSigns",
                                      "@SupportID", supportID);
        }

        #region description

        /// <!--+
        /// Arguments:	@SignID INT
        ///             @SupportID INT
        /// Return:		void	
        /// 
        /// Description:
        /// Purpose: Restores an archived sign.
        /// -->
        #endregion 
        public void UnArchive(int signID, int supportID)
        {
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_UnArchiveSign",
                                   "@SignID", signID,
                                   "@SupportID", supportID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.2	
        /// LDC:		Above the hood...
        /// RS:			N/A
        /// Arguments:	@SupportID INT
        ///             @SignID INT
        ///             @LastInspID INT     
        /// Date:		Nov 9, 2008
        /// Return:		void	
        /// 
        /// Description LDC:
        /// Purpose: When new Inspection has been added to a sign, lastIspectionID 
        /// should be updated.Called from DataExport and from SaveMeasurement. 
        /// -->
        #endregion 
        public void UpdateLastInspectionID(int inspectionID, int supportID, int signID, DbTransaction transaction)
        {
            // Called inside the transaction that adds the inspection, so the pointer never commits
            // without the inspection row.
            Procs.ExecuteNonQuery(transaction, "SIGN_Update_LastInspID",
                                  "@LastInspID", inspectionID,
                                  "@SupportID", supportID,
                                  "@SignID", signID);
        }

        #region description

        /// <!--+
        /// DOC ID:		SIG-1
        /// Date:		May 11, 2007
        /// Return:		void	
        /// 
        /// Description:
        /// Updates the Ordering of the Signs 
        /// 
        /// -->
        #endregion 
        public void Reorder(int supportID, int ordering = 0, int? signID = null)
        {
            // The defaults are ordering 0 and signID null, both sent to the procedure as they are.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_UpdateOrdering",
                "@SupportID", supportID,
                "@SignID", signID,
                "@NewOrder", ordering);
        }
    }
}
