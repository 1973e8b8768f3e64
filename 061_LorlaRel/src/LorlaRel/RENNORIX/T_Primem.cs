namespace LorlaRel.RENNORIX
{
	using System;

/// <summary>
/// Prime meridian information
/// </summary>
	internal struct T_Primem {

		/// <summary>
		/// Original definition in WKT
		/// </summary>
		public String    WKT;

		/// <summary>
		/// EPSG code
		/// </summary>
		public int     EPSG;

		/// <summary>
		/// Prime meridian longitude in radians
		/// </summary>
		public double  Longitude;
	} //~T_Primem
 #region static
   #endregion

}// namespace LorlaRel.RENNORIX
