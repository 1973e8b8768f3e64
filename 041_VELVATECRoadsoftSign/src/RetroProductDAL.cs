#region

using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

#endregion

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Sheeting products, each tied to a retro type.
    /// </summary>
    public class RetroProductDAL : DALBase, IRetroProductDAL
    {
        public RetroProductDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #region description

        /// <!--+
        /// DOC ID:		SB-3
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Products
        ///				Tools.Batch-Setup.RetroProductSetup
        ///				Sign.Retro-Page2.RBlanketListControl
        ///				LDC.LoadRetroProducts
        /// Arguments:	None
        /// Date:		May 9, 2007
        /// Return:		DataTable
        /// 
        /// Description:
        /// Purpose: ListRetroProductsDesktop
        /// --+--->
        #endregion

        public DataTable GetRetroProducts()
        {
            // The inner join drops any product whose RetroType has no SIGN_RetroType row. Results
            // are sorted by manufacturer, then brand, then series.
            return Inline.GetDataTable(ConnectionProvider, true,
                                          "SELECT s.ID, s.RetroType, s.Manufacturer, s.BrandName, s.SeriesNumber, s.Warranty, s.CurrentLotNumber, s.Memo " +
                                          "FROM SIGN_RetroProduct s " +
                                          "INNER JOIN SIGN_RetroType t ON t.ID=s.RetroType " +
                                          "ORDER BY s.Manufacturer, s.BrandName, s.SeriesNumber ");
        }

        #region description

        /// <!--+
        /// DOC ID:		SB-4
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Products
        ///				Tools.Batch-Setup.RetroProductSetup
        ///				Sign.Retro-Page2.RBlanketListControl
        /// Arguments:	@Id INT
        /// Date:		September 4, 2007
        /// Return:		DataTable
        /// 
        /// Description:
        /// Purpose: Gets info for editing a retro product.
        /// 
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_GetRetroProduct]
        /// 		@ID = 2
        ///
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion

        public DataTable GetRetroProduct(short retroProductID)
        {
            // The ID is a short, to match the width used for product IDs in SignDefaultDAL.
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_GetRetroProduct",
                                      "@ID", retroProductID);
        }

        #region description

        /// <!--+
        /// DOC ID:		SB-5
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        ///				ReplacementCycles.xls
        /// RS:			Setup.Sign-Retro->Products->Update
        ///				Tools.Batch-Setup.RetroProductSetup
        /// Arguments:	@Id INT
        ///				@BrandName VARCHAR
        ///				@CurrentLotNumber VARCHAR
        ///				@Manufacturer VARCHAR
        ///				@Memo VARCHAR
        ///				@RetroType JSHORT
        ///				@SeriesNumber VARCHAR
        ///				@Warranty SMALLINT
        /// Date:		September 4, 2007
        /// Return:		void
        /// 
        /// Description:
        /// Purpose: Updates a retro product record.
        /// 
        /// Test:
        /// 		DECLARE	@RETURN_VALUE int
        ///			EXEC	@RETURN_VALUE = [dbo].[SIGN_UpdateRetroProduct]
        /// 		@ID = 0, 
        /// 		@BrandName = NEXTREAD, 
        /// 		@CurrentLotNumber = 'JUNE2007', 
        /// 		@Manufacturer = 'Nextread', 
        /// 		@Memo = 'unit test', 
        /// 		@RetroType = 8, 
        /// 		@SeriesNumber = '7007', 
        /// 		@Warranty = 10
        ///
        /// 		
        /// 		SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion
        public void Save(RetroProduct retroProduct)
        {
            // RetroType is sent by ID, so it must not be null.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_UpdateRetroProduct",
                                  "@ID", retroProduct.ID,
                                  "@BrandName", retroProduct.BrandName,
                                  "@CurrentLotNumber", retroProduct.CurrentLotNumber,
                                  "@Manufacturer", retroProduct.Manufacturer,
                                  "@Memo", retroProduct.Memo,
                                  "@RetroType", retroProduct.RetroType.ID,
                                  "@SeriesNumber", retroProduct.SeriesNumber,
                                  "@Warranty", retroProduct.Warranty);
        }
    }
}
