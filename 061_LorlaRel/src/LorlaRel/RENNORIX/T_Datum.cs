namespace LorlaRel.RENNORIX
{
	using System;

/// <summary>
/// Tranformation parameters for one datum
/// </summary>
	internal struct T_Datum {

		/// <summary>
		/// Original definition in WKT
		/// </summary>
		public String    WKT;

		/// <summary>
		/// EPSG code
		/// </summary>
		public int     EPSG;

		/// <summary>
		/// For datum definition
		/// </summary>
		public T_ToWgs84  TOWGS84;
	} //~T_Datum
 #region static
   #endregion

}// namespace LorlaRel.RENNORIX
