/*
 * Reads and writes single sign library entries keyed by MUTCD code, along with related counts and
 * priority updates. Each method makes one stored procedure call on a connection from the provider.
 * CountOfSignsUsingCode and MutcdExists share one procedure. GetMaxFunctionalCategory returns a
 * short, the same type UpdateSupportPriority takes as its category argument.
 */
using System;
using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL.Extensions;
using DALRINOR.Common.DB.PCL.Extensions.DataTable;

namespace VELVATEC.Roadsoft.Sign
{
	public class SignLibraryItemDAL : DALBase, ISignLibraryItemDAL
	{
		public SignLibraryItemDAL( IDBConnectionProvider connectionProvider )
			: base( connectionProvider )
		{

		}

		#region Public Methods

		public int CountOfSignsUsingCode( string mutcd )
		{
			// The "as int?" cast turns a null result, or any boxed type other than int, into null,
			// so such results come back as 0.
			return ( Procs.GetScalar( this.ConnectionProvider, true, "SIGN_MUTCD_Count", 
				"@MUTCD", mutcd ) as int? ).GetValueOrDefault();
		}

		public void Delete( string mutcd )
		{
			Procs.ExecuteNonQuery( this.ConnectionProvider, true, "SIGN_Mutcd_Delete",
				"@MUTCD", mutcd );
		}

		public short GetMaxFunctionalCategory( int supportID )
		{
			// Only a boxed short survives the cast. Null or any other numeric type gives 0.
			return ( Procs.GetScalar( this.ConnectionProvider, true, "SIGN_CategoryWt_Get_MaxFuncCat",
				"@SupportID", supportID ) as short? ).GetValueOrDefault();
		}

		public DataTable GetSignLibraryItem( string mutcd )
		{
			throw new NotImplementedException();
		}

		public DataTable GetSupportIDs( string mutcd )
		{
			return Procs.GetDataTable( this.ConnectionProvider, true, "SIGN_Get_SuppByMutcd",
				"@MUTCD", mutcd );
		}

		/// <summary>
		/// Uses the same procedure as CountOfSignsUsingCode and is true only when that count is
		/// above zero.
		/// </summary>
		public bool MutcdExists( string mutcd )
		{
			return ( Procs.GetScalar(this.ConnectionProvider, true, "SIGN_MUTCD_Count",
				"@MUTCD", mutcd ) as int? ).GetValueOrDefault() > 0;
		}

		/// <summary>
		/// The image is passed separately as raw bytes. Every other value comes from the item, and
		/// all fields are sent on each save.
		/// </summary>
		public void Save( SignLibraryItem signLibraryItem, byte[] imageBytes )
		{
			Procs.ExecuteNonQuery( this.ConnectionProvider, true, "SIGN_Mutcd_Update",
				"@MUTCD", signLibraryItem.MUTCDCode,
				"@Descr", signLibraryItem.MUTCDDescription,
				"@SignType", signLibraryItem.Type,
				"@FuncCat", signLibraryItem.FunctionalCategory,
				"@SignImage", imageBytes, 
				"@BackColor", signLibraryItem.BackgroundColor,
				"@LegColor", signLibraryItem.LegendColor,
				"@AuxColor1", signLibraryItem.AuxColor1,
				"@AuxColor2", signLibraryItem.AuxColor2,
				"@BoldSymbol", signLibraryItem.BoldSymbol,
				"@SheetShape", signLibraryItem.SheetShape
				);
		}

		public void UpdateNightPriority( string mutcd )
		{
			Procs.ExecuteNonQuery( this.ConnectionProvider, true, "SIGN_Update_NightPriority",
				"@MUTCD", mutcd );
		}

		public void UpdateSignPriority( string mutcd )
		{
			Procs.ExecuteNonQuery( this.ConnectionProvider, true, "SIGN_SignCond_Update_Priority",
				"@MUTCD", mutcd );
		}

		/// <summary>
		/// The category value is typically the one returned by GetMaxFunctionalCategory for the
		/// same support.
		/// </summary>
		public void UpdateSupportPriority( int supportID, short maxFunctionalCategory )
		{
			Procs.ExecuteNonQuery( this.ConnectionProvider, true, "SIGN_Inspection_Update_Priority",
				"@SupportID", supportID, 
				"MaxFuncCat", maxFunctionalCategory );
		}

		#endregion

		#region Private Methods
		#endregion
	}
}
