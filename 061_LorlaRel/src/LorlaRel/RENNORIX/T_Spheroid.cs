namespace LorlaRel.RENNORIX
{
	using System;

/// <summary>
/// Spheroid description
/// </summary>
	internal struct T_Spheroid {

		/// <summary>
		/// Original definition in WKT
		/// </summary>
		public String    WKT;

		/// <summary>
		/// EPSG code
		/// </summary>
		public int     EPSG;

		/// <summary>
		/// Semi-major axis value in meters
		/// </summary>
		public double  SemiMajor;

		/// <summary>
		/// Inverse flattering
		/// </summary>
		public double  InverseFlattering;
	} //~T_Spheroid
 #region static
   #endregion

}// namespace LorlaRel.RENNORIX
