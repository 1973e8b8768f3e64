namespace LorlaRel.RENNORIX
{
	using System;

/// <summary>
/// Geographic coordinate system description
/// </summary>
	internal struct T_Geogcs {

		/// <summary>
		/// Original definition in WKT
		/// </summary>
		public String    WKT;

		/// <summary>
		/// EPSG code
		/// </summary>
		public int     EPSG;

		/// <summary>
		/// Datum information
		/// </summary>
		public T_Datum  Datum;

		/// <summary>
		/// Prime meridian information
		/// </summary>
		public T_Primem  Primem;

		/// <summary>
		/// Spheroid description
		/// </summary>
		public T_Spheroid Spheroid;
		public T_Units Units;
	} //~T_Geogcs
 #region static
   #endregion

}// namespace LorlaRel.RENNORIX
