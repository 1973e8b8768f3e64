/*
 * Writes one sign's details back to the database. Save maps the SignDetails fields onto the
 * parameters of a single update stored procedure, casting IDs and enumerations to byte or short
 * and sending the MUTCD as its Code.
 */
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

namespace VELVATEC.Roadsoft.Sign
{
	public class SignDetailsDAL : DALBase, ISignDetailsDAL
	{
		public SignDetailsDAL( IDBConnectionProvider connectionProvider )
			: base( connectionProvider )
		{
		}

		#region Sign Measurements

		public void Save( SignDetails signDetails )
		{
			// The flag here is false, while every other call in these DALs passes true. Each
			// nested object read below (both retro types, both retro products, Mutcd and
			// SubstrateMaterial) must be non-null, or a NullReferenceException is thrown before
			// the procedure runs. The byte and short casts need the IDs to fit those ranges.
			Procs.ExecuteNonQuery( ConnectionProvider, false, "SIGN_UpdateSign",
				"@ID", signDetails.ID,
				"@SupportID", signDetails.SupportID,
				"@BackgrdRetroType", (byte)signDetails.BackgroundRetroType.ID,
				"@BackgrdProduct", (short) signDetails.BackgroundRetroProduct.ID, 
				"@BackgrdLotNo", signDetails.BackgroundLotNumber,
				"@BottomHt", signDetails.BottomHeight,
				"@DateInstalled", signDetails.DateInstalled,
				"@OriginalDateInstalled", signDetails.OriginalDateInstalled,
				"@sDesc", signDetails.Description,
				"@DirFaces", (short) signDetails.DirectionFaces,
				"@Height", signDetails.Height,
				"@LegendRetroType", (byte) signDetails.LegendRetroType.ID,
				"@LegendProduct", (short) signDetails.LegendRetroProduct.ID,
				"@LegendLotNo", signDetails.LegendLotNumber,
				"@Memo", signDetails.Memo,
				"@MUTCD", signDetails.Mutcd.Code,
				"@PayCode", (short) signDetails.PayCode,
				"@RSfaces", (short) signDetails.RSfaces,
				"@SightDist", signDetails.SightDistance,
				"@sSize", signDetails.Size,
				"@SizeUnit", (byte) signDetails.WidthUnit,
				"@SubstrMat", (byte) signDetails.SubstrateMaterial.ID,
				"@UserInvNo", signDetails.InventoryNumber,
				"@Width", signDetails.Width,
                "@TCONumber", signDetails.TCONumber );
		}
        #endregion
	}
}
