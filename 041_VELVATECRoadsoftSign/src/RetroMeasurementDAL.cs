#region

using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

#endregion

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Retroreflectivity readings for signs.
    /// </summary>
    public class RetroMeasurementDAL : DALBase, IRetroMeasurementDAL
    {
        public RetroMeasurementDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.2	
        /// LDC:		LDC_Supplemental_Spec_Tables.doc
        /// RS:			N/A
        /// Arguments:	@retroID INT
        /// Date:		August 22, 2007
        /// Return:		DataTable
        /// 
        /// Description:
        /// Purpose: Gets one retroreflectivity measurement for a sign.
        /// 
        /// Test:
        /// DECLARE	@RETURN_VALUE int
        /// EXEC	@RETURN_VALUE = [dbo].[SIGN_GetRetroMeasurement]
        /// 		@retroID = 860
        /// 				
        /// 		
        /// SELECT	'Return Value' = @RETURN_VALUE
        /// GO
        /// 
        /// -->
        #endregion

        public DataTable GetRetroMeasurement(int retroID)
        {
            // The parameter is named @retroID here, unlike the @ID used by the other getters.
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_GetRetroMeasurement",
                                      "@retroID", retroID);
        }

        #region description

        /// <!--+
        /// DOC ID:		Supp-spec 6.4.5
        /// LDC:        SignDevice-On-Device-Desktop-Synchronization-LLD-v03.docx
        /// RS:			N/A
        /// Arguments:	@ID INT - 
        ///             @Date SMALLDATETIME -
        ///             @BackgroundReading SMALLINT
        ///             @LegendReading SMALLINT
        ///             @Aux1Reading SMALLINT
        ///             @Aux2Reading SMALLINT
        ///             @Instrument VARCHAR(50)
        ///             @Memo VARCHAR(50)
        ///             @BackgroundColor VARCHAR(5)
        ///             @LegendColor VARCHAR(5)
        ///             @AuxColor1 VARCHAR(5)
        ///             @AuxColor2 VARCHAR(5)
        ///             @IsFailed BIT
        /// Date:		August 22, 2007
        /// Return:		void
        /// 
        /// Description LDC:
        /// Purpose: Updates a row in the retroreflective measurements table.
        /// 
        /// -->
        #endregion 
        public void Save(RetroMeasurement retroMeasurement)
        {
            // Sends all four readings and all four colours together. The parameter names must
            // match the procedure's exactly, since they are bound by name.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_UpdateRetroMeasurement",
                                   "@ID", retroMeasurement.ID,
                                   "@Date", retroMeasurement.Date,
                                   "@BackgroundReading", retroMeasurement.BackgroundReading,
                                   "@LegendReading", retroMeasurement.LegendReading,
                                   "@Aux1Reading", retroMeasurement.Aux1Reading,
                                   "@Aux2Reading", retroMeasurement.Aux2Reading,
                                   "@Instrument", retroMeasurement.Instrument,
                                   "@Memo", retroMeasurement.Memo,
                                   "@BackgroundColor", retroMeasurement.BackgroundColor,
                                   "@LegendColor", retroMeasurement.LegendColor,
                                   "@AuxColor1", retroMeasurement.AuxColor1,
                                   "@AuxColor2", retroMeasurement.AuxColor2,
                                   "@IsFailed", retroMeasurement.IsFailed);
        }
    }
}
